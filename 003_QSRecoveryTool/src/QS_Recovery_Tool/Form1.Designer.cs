using System;
using System.Windows.Forms;
namespace QS_Recovery_Tool
{
    partial class Form1 
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.labelMessage = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button_StartRecovery = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_DiskDrive = new System.Windows.Forms.ComboBox();
            this.button_scanDevice = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font("Arial", 12F);
            this.labelMessage.Location = new System.Drawing.Point(41, 65);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(253, 50);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "           ";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(450, 205);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "Version R01.00";
            // 
            // button_StartRecovery
            // 
            this.button_StartRecovery.Font = new System.Drawing.Font("Arial", 12F);
            this.button_StartRecovery.Location = new System.Drawing.Point(326, 79);
            this.button_StartRecovery.Name = "button_StartRecovery";
            this.button_StartRecovery.Size = new System.Drawing.Size(183, 30);
            this.button_StartRecovery.TabIndex = 2;
            this.button_StartRecovery.Text = "Start Recovery";
            this.button_StartRecovery.UseVisualStyleBackColor = true;
            this.button_StartRecovery.Click += new System.EventHandler(this.button_StartRecovery_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.button_StartRecovery);
            this.groupBox1.Controls.Add(this.comboBox_DiskDrive);
            this.groupBox1.Controls.Add(this.button_scanDevice);
            this.groupBox1.Controls.Add(this.labelMessage);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 12F);
            this.groupBox1.Location = new System.Drawing.Point(15, 75);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(519, 127);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 18);
            this.label4.TabIndex = 10;
            this.label4.Text = "Target Device:";
            // 
            // comboBox_DiskDrive
            // 
            this.comboBox_DiskDrive.Font = new System.Drawing.Font("Arial", 12F);
            this.comboBox_DiskDrive.FormattingEnabled = true;
            this.comboBox_DiskDrive.Location = new System.Drawing.Point(116, 23);
            this.comboBox_DiskDrive.Name = "comboBox_DiskDrive";
            this.comboBox_DiskDrive.Size = new System.Drawing.Size(202, 26);
            this.comboBox_DiskDrive.TabIndex = 8;
            // 
            // button_scanDevice
            // 
            this.button_scanDevice.Font = new System.Drawing.Font("Arial", 12F);
            this.button_scanDevice.Location = new System.Drawing.Point(326, 21);
            this.button_scanDevice.Name = "button_scanDevice";
            this.button_scanDevice.Size = new System.Drawing.Size(183, 30);
            this.button_scanDevice.TabIndex = 9;
            this.button_scanDevice.Text = "Scan Pendrive Device";
            this.button_scanDevice.UseVisualStyleBackColor = true;
            this.button_scanDevice.Click += new System.EventHandler(this.button_scanDevice_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 12F);
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(12, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(522, 18);
            this.label2.TabIndex = 6;
            this.label2.Text = "Warning! All data on this device will be destroyed.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 12F);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(12, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(522, 18);
            this.label3.TabIndex = 7;
            this.label3.Text = "Please backup your data before continue.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 220);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UFD  Recovery Tool";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_StartRecovery;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_DiskDrive;
        private System.Windows.Forms.Button button_scanDevice;
        private System.Windows.Forms.Label label4;
    }
}
