using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelteRio
{
    /// <summary>
    /// Engineering NF setup (CommonSetting.Engineer_NFSetup): a block count per die that
    /// overrides the NF table's (0 keeps the table's), and the blocks, pages and ECUs the sorting
    /// marks bad when the setup is enabled. The values last for this run of the program.
    /// </summary>
    public class FormEngineer_NFSetup : Form
    {
        private System.ComponentModel.IContainer components = null;

        private CheckBox checkBox_EnableNFSetup;
        private Label label_BlkNumber;
        private TextBox textBox_BlkNumber;
        private Label label_DelBlk;
        private TextBox textBox_DelBlk;
        private Label label_DelPage;
        private TextBox textBox_DelPage;
        private Label label_DelECU;
        private TextBox textBox_DelECU;
        private Button button_OK;
        private Button button_Cancel;

        #region Boilerplate code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkBox_EnableNFSetup = new System.Windows.Forms.CheckBox();
            this.label_BlkNumber = new System.Windows.Forms.Label();
            this.textBox_BlkNumber = new System.Windows.Forms.TextBox();
            this.label_DelBlk = new System.Windows.Forms.Label();
            this.textBox_DelBlk = new System.Windows.Forms.TextBox();
            this.label_DelPage = new System.Windows.Forms.Label();
            this.textBox_DelPage = new System.Windows.Forms.TextBox();
            this.label_DelECU = new System.Windows.Forms.Label();
            this.textBox_DelECU = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox_EnableNFSetup
            // 
            this.checkBox_EnableNFSetup.Location = new System.Drawing.Point(12, 10);
            this.checkBox_EnableNFSetup.Name = "checkBox_EnableNFSetup";
            this.checkBox_EnableNFSetup.Size = new System.Drawing.Size(300, 22);
            this.checkBox_EnableNFSetup.Text = "Enable bad block / page / ECU setup";
            this.checkBox_EnableNFSetup.UseVisualStyleBackColor = true;
            // 
            // label_BlkNumber
            // 
            this.label_BlkNumber.Location = new System.Drawing.Point(12, 43);
            this.label_BlkNumber.Name = "label_BlkNumber";
            this.label_BlkNumber.Size = new System.Drawing.Size(170, 20);
            this.label_BlkNumber.Text = "Blocks per die (0 = NF table):";
            // 
            // textBox_BlkNumber
            // 
            this.textBox_BlkNumber.Location = new System.Drawing.Point(190, 40);
            this.textBox_BlkNumber.Name = "textBox_BlkNumber";
            this.textBox_BlkNumber.Size = new System.Drawing.Size(120, 20);
            // 
            // label_DelBlk
            // 
            this.label_DelBlk.Location = new System.Drawing.Point(12, 73);
            this.label_DelBlk.Name = "label_DelBlk";
            this.label_DelBlk.Size = new System.Drawing.Size(170, 20);
            this.label_DelBlk.Text = "Bad blocks (e.g. 1,5,9):";
            // 
            // textBox_DelBlk
            // 
            this.textBox_DelBlk.Location = new System.Drawing.Point(190, 70);
            this.textBox_DelBlk.Name = "textBox_DelBlk";
            this.textBox_DelBlk.Size = new System.Drawing.Size(120, 20);
            // 
            // label_DelPage
            // 
            this.label_DelPage.Location = new System.Drawing.Point(12, 103);
            this.label_DelPage.Name = "label_DelPage";
            this.label_DelPage.Size = new System.Drawing.Size(170, 20);
            this.label_DelPage.Text = "Bad pages:";
            // 
            // textBox_DelPage
            // 
            this.textBox_DelPage.Location = new System.Drawing.Point(190, 100);
            this.textBox_DelPage.Name = "textBox_DelPage";
            this.textBox_DelPage.Size = new System.Drawing.Size(120, 20);
            // 
            // label_DelECU
            // 
            this.label_DelECU.Location = new System.Drawing.Point(12, 133);
            this.label_DelECU.Name = "label_DelECU";
            this.label_DelECU.Size = new System.Drawing.Size(170, 20);
            this.label_DelECU.Text = "Bad ECUs:";
            // 
            // textBox_DelECU
            // 
            this.textBox_DelECU.Location = new System.Drawing.Point(190, 130);
            this.textBox_DelECU.Name = "textBox_DelECU";
            this.textBox_DelECU.Size = new System.Drawing.Size(120, 20);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(70, 170);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(90, 28);
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(170, 170);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(90, 28);
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // FormEngineer_NFSetup
            // 
            this.ClientSize = new System.Drawing.Size(325, 210);
            this.Controls.Add(this.checkBox_EnableNFSetup);
            this.Controls.Add(this.label_BlkNumber);
            this.Controls.Add(this.textBox_BlkNumber);
            this.Controls.Add(this.label_DelBlk);
            this.Controls.Add(this.textBox_DelBlk);
            this.Controls.Add(this.label_DelPage);
            this.Controls.Add(this.textBox_DelPage);
            this.Controls.Add(this.label_DelECU);
            this.Controls.Add(this.textBox_DelECU);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEngineer_NFSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Engineer NF Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public FormEngineer_NFSetup()
        {
            InitializeComponent();
            checkBox_EnableNFSetup.Checked = CommonSetting.Engineer_NFSetup.isEnableNFSetup;
            textBox_BlkNumber.Text = CommonSetting.Engineer_NFSetup.blkNumber.ToString();
            textBox_DelBlk.Text = string.Join(",", CommonSetting.Engineer_NFSetup.delBlkIdxList);
            textBox_DelPage.Text = string.Join(",", CommonSetting.Engineer_NFSetup.delPageIdxList);
            textBox_DelECU.Text = string.Join(",", CommonSetting.Engineer_NFSetup.delECUIdxList);
        }

        /// <summary>
        /// Reads a comma-separated list of indexes; false when any entry is not a number.
        /// </summary>
        private static bool ParseIdxList(string text, List<int> list)
        {
            foreach (string item in text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int idx;
                if (!int.TryParse(item, out idx))
                {
                    return false;
                }
                list.Add(idx);
            }
            return true;
        }

        /// <summary>
        /// Nothing is written unless every entry reads; the three lists are replaced, not added to.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            int blkNumber;
            List<int> delBlk = new List<int>();
            List<int> delPage = new List<int>();
            List<int> delECU = new List<int>();
            if (!int.TryParse(textBox_BlkNumber.Text.Trim(), out blkNumber) ||
                !ParseIdxList(textBox_DelBlk.Text, delBlk) ||
                !ParseIdxList(textBox_DelPage.Text, delPage) ||
                !ParseIdxList(textBox_DelECU.Text, delECU))
            {
                MessageBox.Show("Please enter numbers only (lists separated by commas).", "NF Setup Error!",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CommonSetting.Engineer_NFSetup.isEnableNFSetup = checkBox_EnableNFSetup.Checked;
            CommonSetting.Engineer_NFSetup.blkNumber = blkNumber;
            CommonSetting.Engineer_NFSetup.delBlkIdxList.Clear();
            CommonSetting.Engineer_NFSetup.delBlkIdxList.AddRange(delBlk);
            CommonSetting.Engineer_NFSetup.delPageIdxList.Clear();
            CommonSetting.Engineer_NFSetup.delPageIdxList.AddRange(delPage);
            CommonSetting.Engineer_NFSetup.delECUIdxList.Clear();
            CommonSetting.Engineer_NFSetup.delECUIdxList.AddRange(delECU);
            this.Close();
            this.Dispose();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
    }
}
