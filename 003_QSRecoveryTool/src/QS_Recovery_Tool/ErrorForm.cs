using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace QS_Recovery_Tool
{
    public partial class ErrorForm : Form
    {
        public CompleteErrForm completeErrForm;
        public ErrorForm()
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
        /// Shown for firmware too old, a flash not in the NF data, or a drive whose vendor info can't
        /// be read. OK stays disabled until the failure text appears.
        /// </summary>
        private void ErrorForm_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            Thread.Sleep((int)(3000));
            label_PortMsg00.Text = "Recovery Fail! Please check the device and try again.";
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
