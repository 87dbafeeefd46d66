using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace WelsaRix
{
    /// <summary>
    /// Engineering mode: shows the FW parameters and bad-block tables built for each domain
    /// before they are written, and lets the engineer take them (opFlag 0), keep the originals
    /// (1), stop the flow (2) or have the user capacity allocated again (99; the caller answers
    /// with 255 after redrawing).
    /// </summary>
    public class FormEngineer_ModifyFWParas : Form
    {
        public List<MPParameter> oriMPParameter;
        public List<MPParameter> newMPParameter;
        public int opFlag = 255;

        private TextBox textBox_FTLParas;
        private TextBox textBox_FTLTable;
        private Button button_Apply;
        private Button button_Keep;
        private Button button_ReAlloc;
        private Button button_Stop;

        public FormEngineer_ModifyFWParas()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBox_FTLParas = new TextBox();
            this.textBox_FTLTable = new TextBox();
            this.button_Apply = new Button();
            this.button_Keep = new Button();
            this.button_ReAlloc = new Button();
            this.button_Stop = new Button();
            this.SuspendLayout();
            // 
            // textBox_FTLParas
            // 
            this.textBox_FTLParas.Location = new System.Drawing.Point(12, 12);
            this.textBox_FTLParas.Multiline = true;
            this.textBox_FTLParas.Name = "textBox_FTLParas";
            this.textBox_FTLParas.ReadOnly = true;
            this.textBox_FTLParas.ScrollBars = ScrollBars.Vertical;
            this.textBox_FTLParas.Size = new System.Drawing.Size(300, 360);
            // 
            // textBox_FTLTable
            // 
            this.textBox_FTLTable.Location = new System.Drawing.Point(324, 12);
            this.textBox_FTLTable.Multiline = true;
            this.textBox_FTLTable.Name = "textBox_FTLTable";
            this.textBox_FTLTable.ReadOnly = true;
            this.textBox_FTLTable.ScrollBars = ScrollBars.Vertical;
            this.textBox_FTLTable.Size = new System.Drawing.Size(200, 360);
            // 
            // button_Apply
            // 
            this.button_Apply.Location = new System.Drawing.Point(12, 384);
            this.button_Apply.Name = "button_Apply";
            this.button_Apply.Size = new System.Drawing.Size(120, 28);
            this.button_Apply.Text = "Apply";
            this.button_Apply.Click += new EventHandler(this.button_Apply_Click);
            // 
            // button_Keep
            // 
            this.button_Keep.Location = new System.Drawing.Point(142, 384);
            this.button_Keep.Name = "button_Keep";
            this.button_Keep.Size = new System.Drawing.Size(120, 28);
            this.button_Keep.Text = "Keep Default";
            this.button_Keep.Click += new EventHandler(this.button_Keep_Click);
            // 
            // button_ReAlloc
            // 
            this.button_ReAlloc.Location = new System.Drawing.Point(272, 384);
            this.button_ReAlloc.Name = "button_ReAlloc";
            this.button_ReAlloc.Size = new System.Drawing.Size(120, 28);
            this.button_ReAlloc.Text = "Re-Alloc";
            this.button_ReAlloc.Click += new EventHandler(this.button_ReAlloc_Click);
            // 
            // button_Stop
            // 
            this.button_Stop.Location = new System.Drawing.Point(404, 384);
            this.button_Stop.Name = "button_Stop";
            this.button_Stop.Size = new System.Drawing.Size(120, 28);
            this.button_Stop.Text = "Stop";
            this.button_Stop.Click += new EventHandler(this.button_Stop_Click);
            // 
            // FormEngineer_ModifyFWParas
            // 
            this.ClientSize = new System.Drawing.Size(536, 424);
            this.Controls.Add(this.textBox_FTLParas);
            this.Controls.Add(this.textBox_FTLTable);
            this.Controls.Add(this.button_Apply);
            this.Controls.Add(this.button_Keep);
            this.Controls.Add(this.button_ReAlloc);
            this.Controls.Add(this.button_Stop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormEngineer_ModifyFWParas";
            this.Text = "Modify FW Parameters";
            this.Load += new EventHandler(this.FormEngineer_ModifyFWParas_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FormEngineer_ModifyFWParas_Load(object sender, EventArgs e)
        {
            newMPParameter = oriMPParameter;
            ShowFTLParas();
            ShowFTLTable();
        }

        public void ShowFTLParas()
        {
            StringBuilder text = new StringBuilder();
            for (int domainIdx = 0; domainIdx < newMPParameter.Count; domainIdx++)
            {
                text.AppendLine("[Domain " + domainIdx + "]");
                object ftlParameters = newMPParameter[domainIdx].FTLParameters;
                foreach (FieldInfo field in typeof(MPParameter.FTLParameter).GetFields())
                {
                    text.AppendLine(field.Name + "=" + field.GetValue(ftlParameters));
                }
                text.AppendLine("fwNFOpMode=" + newMPParameter[domainIdx].fwNFOpMode);
                text.AppendLine("nfInkMode=0x" + newMPParameter[domainIdx].InkDieExtPages.nfInkMode.ToString("X2"));
            }
            textBox_FTLParas.Text = text.ToString();
        }

        public void ShowFTLTable()
        {
            StringBuilder text = new StringBuilder();
            for (int domainIdx = 0; domainIdx < newMPParameter.Count; domainIdx++)
            {
                text.AppendLine("[Domain " + domainIdx + "] Bad Blk Table");
                foreach (int blk in newMPParameter[domainIdx].ftlTable.badBlkTable)
                {
                    text.AppendLine(blk.ToString());
                }
            }
            textBox_FTLTable.Text = text.ToString();
        }

        private void button_Apply_Click(object sender, EventArgs e)
        {
            oriMPParameter = newMPParameter;
            opFlag = 0;
            this.Close();
        }

        private void button_Keep_Click(object sender, EventArgs e)
        {
            opFlag = 1;
            this.Close();
        }

        private void button_ReAlloc_Click(object sender, EventArgs e)
        {
            opFlag = 99;
        }

        private void button_Stop_Click(object sender, EventArgs e)
        {
            opFlag = 2;
            this.Close();
        }
    }
}
