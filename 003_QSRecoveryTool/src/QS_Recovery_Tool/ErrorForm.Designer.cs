namespace QS_Recovery_Tool
{
    partial class ErrorForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label_PortMsg00 = new System.Windows.Forms.Label();
            this.button_Confirm = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label_PortMsg00);
            this.groupBox2.Controls.Add(this.button_Confirm);
            this.groupBox2.Location = new System.Drawing.Point(15, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(521, 127);
            this.groupBox2.TabIndex = 29;
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F);
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(63, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(302, 18);
            this.label1.TabIndex = 6;
            this.label1.Text = "Warning!  Please do not unplug the device.";
            // 
            // label_PortMsg00
            // 
            this.label_PortMsg00.AutoEllipsis = true;
            this.label_PortMsg00.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label_PortMsg00.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_PortMsg00.Font = new System.Drawing.Font("Arial", 12F);
            this.label_PortMsg00.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_PortMsg00.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_PortMsg00.Location = new System.Drawing.Point(15, 53);
            this.label_PortMsg00.Margin = new System.Windows.Forms.Padding(3);
            this.label_PortMsg00.Name = "label_PortMsg00";
            this.label_PortMsg00.Size = new System.Drawing.Size(388, 59);
            this.label_PortMsg00.TabIndex = 2;
            this.label_PortMsg00.Text = "Recovering...";
            this.label_PortMsg00.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_Confirm
            // 
            this.button_Confirm.Enabled = false;
            this.button_Confirm.Font = new System.Drawing.Font("Arial", 12F);
            this.button_Confirm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button_Confirm.Location = new System.Drawing.Point(429, 63);
            this.button_Confirm.Name = "button_Confirm";
            this.button_Confirm.Size = new System.Drawing.Size(75, 41);
            this.button_Confirm.TabIndex = 3;
            this.button_Confirm.Text = "OK";
            this.button_Confirm.UseVisualStyleBackColor = true;
            this.button_Confirm.Click += new System.EventHandler(this.button_Confirm_Click);
            // 
            // ErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 151);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ErrorForm";
            this.Text = "UFD Recovery Tool";
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            this.Shown += new System.EventHandler(this.ErrorForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ErrorForm_FormClosed);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label_PortMsg00;
        private System.Windows.Forms.Button button_Confirm;
        private System.Windows.Forms.Label label1;
    }
}
