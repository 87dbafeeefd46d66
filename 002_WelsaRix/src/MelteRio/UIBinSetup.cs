using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelteRio
{
    /// <summary>
    /// Bin setup: the capacity (MB) each bin level is formatted to and the colour the main
    /// window shows for it (UISetting.NandFlashBinSetting). OK writes the values back; they are
    /// stored with the next Save of the settings.
    /// </summary>
    public class UIBinSetup : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label label_BinTitle;
        private Label label_CapacityTitle;
        private Label label_ColorTitle;
        private Label[] label_Bin;
        private TextBox[] textBox_BinCapacity;
        private Label[] label_BinColor;
        private Label label_NoBin;
        private Label label_NoBinColor;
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
            int binCount = UISetting.NandFlashBinSetting.binCapacity.Length;
            this.label_BinTitle = new System.Windows.Forms.Label();
            this.label_CapacityTitle = new System.Windows.Forms.Label();
            this.label_ColorTitle = new System.Windows.Forms.Label();
            this.label_Bin = new Label[binCount];
            this.textBox_BinCapacity = new TextBox[binCount];
            this.label_BinColor = new Label[binCount];
            this.label_NoBin = new System.Windows.Forms.Label();
            this.label_NoBinColor = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_BinTitle, label_CapacityTitle, label_ColorTitle
            // 
            this.label_BinTitle.Location = new System.Drawing.Point(12, 10);
            this.label_BinTitle.Size = new System.Drawing.Size(60, 20);
            this.label_BinTitle.Text = "Bin";
            this.label_CapacityTitle.Location = new System.Drawing.Point(80, 10);
            this.label_CapacityTitle.Size = new System.Drawing.Size(100, 20);
            this.label_CapacityTitle.Text = "Capacity (MB)";
            this.label_ColorTitle.Location = new System.Drawing.Point(190, 10);
            this.label_ColorTitle.Size = new System.Drawing.Size(100, 20);
            this.label_ColorTitle.Text = "Color";
            this.Controls.Add(this.label_BinTitle);
            this.Controls.Add(this.label_CapacityTitle);
            this.Controls.Add(this.label_ColorTitle);
            // 
            // one row per bin level
            // 
            for (int i = 0; i < binCount; i++)
            {
                int y = 35 + i * 28;
                this.label_Bin[i] = new System.Windows.Forms.Label();
                this.label_Bin[i].Location = new System.Drawing.Point(12, y + 3);
                this.label_Bin[i].Size = new System.Drawing.Size(60, 20);
                this.label_Bin[i].Text = "Bin " + i;
                this.textBox_BinCapacity[i] = new System.Windows.Forms.TextBox();
                this.textBox_BinCapacity[i].Location = new System.Drawing.Point(80, y);
                this.textBox_BinCapacity[i].Name = "textBox_BinCapacity" + i;
                this.textBox_BinCapacity[i].Size = new System.Drawing.Size(100, 20);
                this.label_BinColor[i] = new System.Windows.Forms.Label();
                this.label_BinColor[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.label_BinColor[i].Location = new System.Drawing.Point(190, y);
                this.label_BinColor[i].Name = "label_BinColor" + i;
                this.label_BinColor[i].Size = new System.Drawing.Size(100, 22);
                this.label_BinColor[i].DoubleClick += new System.EventHandler(this.ColorChanged);
                this.Controls.Add(this.label_Bin[i]);
                this.Controls.Add(this.textBox_BinCapacity[i]);
                this.Controls.Add(this.label_BinColor[i]);
            }
            int rowY = 35 + binCount * 28;
            // 
            // label_NoBin, label_NoBinColor
            // 
            this.label_NoBin.Location = new System.Drawing.Point(12, rowY + 3);
            this.label_NoBin.Size = new System.Drawing.Size(170, 20);
            this.label_NoBin.Text = "No Bin";
            this.label_NoBinColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_NoBinColor.Location = new System.Drawing.Point(190, rowY);
            this.label_NoBinColor.Name = "label_NoBinColor";
            this.label_NoBinColor.Size = new System.Drawing.Size(100, 22);
            this.label_NoBinColor.DoubleClick += new System.EventHandler(this.ColorChanged);
            this.Controls.Add(this.label_NoBin);
            this.Controls.Add(this.label_NoBinColor);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(60, rowY + 40);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(90, 28);
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(160, rowY + 40);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(90, 28);
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            // 
            // UIBinSetup
            // 
            this.ClientSize = new System.Drawing.Size(305, rowY + 80);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIBinSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Bin Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public UIBinSetup()
        {
            InitializeComponent();
            for (int i = 0; i < textBox_BinCapacity.Length; i++)
            {
                textBox_BinCapacity[i].Text = UISetting.NandFlashBinSetting.binCapacity[i].ToString();
                if (i < UISetting.NandFlashBinSetting.binColor.Length)
                {
                    label_BinColor[i].BackColor = Color.FromArgb(UISetting.NandFlashBinSetting.binColor[i]);
                }
            }
            label_NoBinColor.BackColor = Color.FromArgb(UISetting.NandFlashBinSetting.noBinColor);
        }

        private void ColorChanged(object sender, EventArgs e)
        {
            Label object_Label = (Label)sender;
            ColorDialog dialog = new ColorDialog();
            dialog.Color = object_Label.BackColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                object_Label.BackColor = dialog.Color;
            }
        }

        /// <summary>
        /// Every capacity must be a whole number of MB; a bad one is refused with its bin named
        /// and nothing is written.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            int[] capacity = new int[textBox_BinCapacity.Length];
            for (int i = 0; i < textBox_BinCapacity.Length; i++)
            {
                if (!int.TryParse(textBox_BinCapacity[i].Text.Trim(), out capacity[i]))
                {
                    MessageBox.Show("Bin " + i + " capacity is not a valid number of MB.", "Bin Setup Error!",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            for (int i = 0; i < capacity.Length; i++)
            {
                UISetting.NandFlashBinSetting.binCapacity[i] = capacity[i];
                if (i < UISetting.NandFlashBinSetting.binColor.Length)
                {
                    UISetting.NandFlashBinSetting.binColor[i] = label_BinColor[i].BackColor.ToArgb();
                }
            }
            UISetting.NandFlashBinSetting.noBinColor = label_NoBinColor.BackColor.ToArgb();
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
