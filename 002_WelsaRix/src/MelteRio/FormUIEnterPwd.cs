/*
 * Password dialog. Confirm compares the typed text with UISetting.ManufactureOption.settingPwd. On
 * a match it calls uiSettingFinishPwd with true; otherwise it shows an error box and calls it with
 * false. Either way it then closes and disposes the form, and Cancel does the same without calling
 * the delegate.
 */
using System;
using System.Windows.Forms;

namespace MelteRio 
{
	public class FormUIEnterPwd : Form
	{		
		private System.ComponentModel.IContainer components = null;
		
		private TextBox textBox_enterPwd;
		private Label label1;
		private Button button_Confirm;
		private Button button_Cancle;

		/// <summary>
		/// Invoke function after pass the authority test.
		/// </summary>
		public UISettingFinshPassword uiSettingFinishPwd;
		
		#region Boilerplate code
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if ((components != null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUIEnterPwd));
            this.textBox_enterPwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_Confirm = new System.Windows.Forms.Button();
            this.button_Cancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox_enterPwd
            // 
            this.textBox_enterPwd.AccessibleDescription = null;
            this.textBox_enterPwd.AccessibleName = null;
            resources.ApplyResources(this.textBox_enterPwd, "textBox_enterPwd");
            this.textBox_enterPwd.BackgroundImage = null;
            this.textBox_enterPwd.Name = "textBox_enterPwd";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button_Confirm
            // 
            this.button_Confirm.AccessibleDescription = null;
            this.button_Confirm.AccessibleName = null;
            resources.ApplyResources(this.button_Confirm, "button_Confirm");
            this.button_Confirm.BackgroundImage = null;
            this.button_Confirm.Name = "button_Confirm";
            this.button_Confirm.UseVisualStyleBackColor = true;
            this.button_Confirm.Click += new System.EventHandler(this.button_Confirm_Click);
            // 
            // button_Cancle
            // 
            this.button_Cancle.AccessibleDescription = null;
            this.button_Cancle.AccessibleName = null;
            resources.ApplyResources(this.button_Cancle, "button_Cancle");
            this.button_Cancle.BackgroundImage = null;
            this.button_Cancle.Name = "button_Cancle";
            this.button_Cancle.UseVisualStyleBackColor = true;
            this.button_Cancle.Click += new System.EventHandler(this.button_Cancle_Click);
            // 
            // FormUIEnterPwd
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.button_Confirm);
            this.Controls.Add(this.button_Cancle);
            this.Controls.Add(this.textBox_enterPwd);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.Name = "FormUIEnterPwd";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
		#endregion

		public FormUIEnterPwd()
		{
			InitializeComponent();
		}

		private void button_Cancle_Click(object sender, EventArgs e)
		{
			this.Close();
			this.Dispose();
		}

		private void button_Confirm_Click(object sender, EventArgs e)
		{
			// The match is exact, case-sensitive string equality, and a null delegate is skipped
			// on success.
			if(textBox_enterPwd.Text == UISetting.ManufactureOption.settingPwd) {
				if(uiSettingFinishPwd != null)
					uiSettingFinishPwd.Invoke(true);
			}else{
				MessageBox.Show("密碼輸入錯誤！\r\n進入唯讀模式！", "Password Error!", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				uiSettingFinishPwd.Invoke(false);
			}
			this.Close();
			this.Dispose();
		}
	}
}
