using System;
using System.Windows.Forms;

namespace MelteRio
{
    /// <summary>
    /// Changes the settings password (UISetting.ManufactureOption.settingPwd). The old password
    /// must be given; the new one is kept in memory and written with the next Save of the settings.
    /// </summary>
    public class Form_SettingPwd : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label label_OldPwd;
        private Label label_NewPwd;
        private Label label_ConfirmPwd;
        private TextBox textBox_OldPwd;
        private TextBox textBox_NewPwd;
        private TextBox textBox_ConfirmPwd;
        private Button button_Confirm;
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
            this.label_OldPwd = new System.Windows.Forms.Label();
            this.label_NewPwd = new System.Windows.Forms.Label();
            this.label_ConfirmPwd = new System.Windows.Forms.Label();
            this.textBox_OldPwd = new System.Windows.Forms.TextBox();
            this.textBox_NewPwd = new System.Windows.Forms.TextBox();
            this.textBox_ConfirmPwd = new System.Windows.Forms.TextBox();
            this.button_Confirm = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_OldPwd
            // 
            this.label_OldPwd.Location = new System.Drawing.Point(12, 15);
            this.label_OldPwd.Name = "label_OldPwd";
            this.label_OldPwd.Size = new System.Drawing.Size(120, 20);
            this.label_OldPwd.Text = "Old Password:";
            // 
            // label_NewPwd
            // 
            this.label_NewPwd.Location = new System.Drawing.Point(12, 45);
            this.label_NewPwd.Name = "label_NewPwd";
            this.label_NewPwd.Size = new System.Drawing.Size(120, 20);
            this.label_NewPwd.Text = "New Password:";
            // 
            // label_ConfirmPwd
            // 
            this.label_ConfirmPwd.Location = new System.Drawing.Point(12, 75);
            this.label_ConfirmPwd.Name = "label_ConfirmPwd";
            this.label_ConfirmPwd.Size = new System.Drawing.Size(120, 20);
            this.label_ConfirmPwd.Text = "Confirm Password:";
            // 
            // textBox_OldPwd
            // 
            this.textBox_OldPwd.Location = new System.Drawing.Point(140, 12);
            this.textBox_OldPwd.Name = "textBox_OldPwd";
            this.textBox_OldPwd.PasswordChar = '*';
            this.textBox_OldPwd.Size = new System.Drawing.Size(150, 20);
            // 
            // textBox_NewPwd
            // 
            this.textBox_NewPwd.Location = new System.Drawing.Point(140, 42);
            this.textBox_NewPwd.Name = "textBox_NewPwd";
            this.textBox_NewPwd.PasswordChar = '*';
            this.textBox_NewPwd.Size = new System.Drawing.Size(150, 20);
            // 
            // textBox_ConfirmPwd
            // 
            this.textBox_ConfirmPwd.Location = new System.Drawing.Point(140, 72);
            this.textBox_ConfirmPwd.Name = "textBox_ConfirmPwd";
            this.textBox_ConfirmPwd.PasswordChar = '*';
            this.textBox_ConfirmPwd.Size = new System.Drawing.Size(150, 20);
            // 
            // button_Confirm
            // 
            this.button_Confirm.Location = new System.Drawing.Point(60, 110);
            this.button_Confirm.Name = "button_Confirm";
            this.button_Confirm.Size = new System.Drawing.Size(90, 28);
            this.button_Confirm.Text = "Confirm";
            this.button_Confirm.UseVisualStyleBackColor = true;
            this.button_Confirm.Click += new System.EventHandler(this.button_Confirm_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(160, 110);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(90, 28);
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // Form_SettingPwd
            // 
            this.AcceptButton = this.button_Confirm;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(310, 150);
            this.Controls.Add(this.label_OldPwd);
            this.Controls.Add(this.label_NewPwd);
            this.Controls.Add(this.label_ConfirmPwd);
            this.Controls.Add(this.textBox_OldPwd);
            this.Controls.Add(this.textBox_NewPwd);
            this.Controls.Add(this.textBox_ConfirmPwd);
            this.Controls.Add(this.button_Confirm);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_SettingPwd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Modify Setting Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public Form_SettingPwd()
        {
            InitializeComponent();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// The old password must match the stored one exactly, and the new one must be typed
        /// twice the same; otherwise nothing changes and the form stays open.
        /// </summary>
        private void button_Confirm_Click(object sender, EventArgs e)
        {
            if (textBox_OldPwd.Text != UISetting.ManufactureOption.settingPwd)
            {
                MessageBox.Show("Old password is wrong!", "Password Error!",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (textBox_NewPwd.Text != textBox_ConfirmPwd.Text)
            {
                MessageBox.Show("The new passwords do not match!", "Password Error!",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            UISetting.ManufactureOption.settingPwd = textBox_NewPwd.Text;
            this.Close();
            this.Dispose();
        }
    }
}
