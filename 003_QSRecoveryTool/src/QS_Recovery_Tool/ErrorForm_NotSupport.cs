/*
 * Shows a "Recovering..." message, then after three seconds reports that the device is not
 * supported and enables OK. The owner's completeErrForm callback receives true when OK is clicked
 * and again when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using DeviceIO;
using System.Threading;

namespace QS_Recovery_Tool
{
    public partial class ErrorForm_NotSupport: Form
    {
        public Form1 form1;
        public CompleteErrForm completeErrForm;
        public ErrorForm_NotSupport()
        {
            InitializeComponent();
        }

        private void button_Confirm_Click(object sender, EventArgs e)
        {
            completeErrForm(true);
           
            this.Close();
        }

        private void ErrorForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// DoEvents lets the form paint before Sleep blocks the UI thread for three seconds; OK
        /// stays disabled until the failure text is shown.
        /// </summary>
        private void ErrorForm_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            Thread.Sleep((int)(3000));
            label_PortMsg00.Text = "Recovery Fail! This device is not supported by Recovery Tool R01.00.";
            label_PortMsg00.ForeColor = Color.Red;
            Application.DoEvents();

            button_Confirm.Enabled = true;
        }

        private void ErrorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            completeErrForm(true);
        }
    }
}
