namespace MelteRio
{
    partial class NormalMainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NormalMainForm));
            this.label_PortMsg15 = new System.Windows.Forms.Label();
            this.label_PortMsg07 = new System.Windows.Forms.Label();
            this.label_PortMsg14 = new System.Windows.Forms.Label();
            this.label_PortMsg06 = new System.Windows.Forms.Label();
            this.label_PortMsg13 = new System.Windows.Forms.Label();
            this.label_PortMsg05 = new System.Windows.Forms.Label();
            this.label_PortMsg12 = new System.Windows.Forms.Label();
            this.label_PortMsg04 = new System.Windows.Forms.Label();
            this.label_PortMsg11 = new System.Windows.Forms.Label();
            this.label_PortMsg03 = new System.Windows.Forms.Label();
            this.label_PortMsg10 = new System.Windows.Forms.Label();
            this.label_PortMsg02 = new System.Windows.Forms.Label();
            this.label_PortMsg09 = new System.Windows.Forms.Label();
            this.label_PortMsg01 = new System.Windows.Forms.Label();
            this.label_PortMsg00 = new System.Windows.Forms.Label();
            this.label_PortMsg08 = new System.Windows.Forms.Label();
            this.button_Detect = new System.Windows.Forms.Button();
            this.button_Setting = new System.Windows.Forms.Button();
            this.button_StartMP = new System.Windows.Forms.Button();
            this.button_StopMP = new System.Windows.Forms.Button();
            this.richTextBox_mp_info = new System.Windows.Forms.RichTextBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.button_MainPort00 = new System.Windows.Forms.Button();
            this.button_MainPort01 = new System.Windows.Forms.Button();
            this.button_MainPort02 = new System.Windows.Forms.Button();
            this.button_MainPort03 = new System.Windows.Forms.Button();
            this.button_MainPort04 = new System.Windows.Forms.Button();
            this.button_MainPort05 = new System.Windows.Forms.Button();
            this.button_MainPort06 = new System.Windows.Forms.Button();
            this.button_MainPort07 = new System.Windows.Forms.Button();
            this.button_MainPort08 = new System.Windows.Forms.Button();
            this.button_MainPort09 = new System.Windows.Forms.Button();
            this.button_MainPort10 = new System.Windows.Forms.Button();
            this.button_MainPort11 = new System.Windows.Forms.Button();
            this.button_MainPort12 = new System.Windows.Forms.Button();
            this.button_MainPort13 = new System.Windows.Forms.Button();
            this.button_MainPort14 = new System.Windows.Forms.Button();
            this.button_MainPort15 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label_MPVersion = new System.Windows.Forms.Label();
            this.timer_detect_unplug_device_flow = new System.Windows.Forms.Timer(this.components);
            this.buttonUSBTest = new System.Windows.Forms.Button();
            this.label_EngineeringMode = new System.Windows.Forms.Label();
            this.button_ResetUSBPort = new System.Windows.Forms.Button();
            this.label_InternalVer = new System.Windows.Forms.Label();
            this.button_DiskFilterStatus = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rd_Chinese_Cn = new System.Windows.Forms.RadioButton();
            this.rd_English = new System.Windows.Forms.RadioButton();
            this.rd_Chinese_TW = new System.Windows.Forms.RadioButton();
            this.gpResultStatistics = new System.Windows.Forms.GroupBox();
            this.UISortingTime = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gpResultStatistics.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_PortMsg15
            // 
            this.label_PortMsg15.AutoEllipsis = true;
            this.label_PortMsg15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg15, "label_PortMsg15");
            this.label_PortMsg15.Name = "label_PortMsg15";
            // 
            // label_PortMsg07
            // 
            this.label_PortMsg07.AutoEllipsis = true;
            this.label_PortMsg07.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg07, "label_PortMsg07");
            this.label_PortMsg07.Name = "label_PortMsg07";
            // 
            // label_PortMsg14
            // 
            this.label_PortMsg14.AutoEllipsis = true;
            this.label_PortMsg14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg14, "label_PortMsg14");
            this.label_PortMsg14.Name = "label_PortMsg14";
            // 
            // label_PortMsg06
            // 
            this.label_PortMsg06.AutoEllipsis = true;
            this.label_PortMsg06.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg06, "label_PortMsg06");
            this.label_PortMsg06.Name = "label_PortMsg06";
            // 
            // label_PortMsg13
            // 
            this.label_PortMsg13.AutoEllipsis = true;
            this.label_PortMsg13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg13, "label_PortMsg13");
            this.label_PortMsg13.Name = "label_PortMsg13";
            // 
            // label_PortMsg05
            // 
            this.label_PortMsg05.AutoEllipsis = true;
            this.label_PortMsg05.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg05, "label_PortMsg05");
            this.label_PortMsg05.Name = "label_PortMsg05";
            // 
            // label_PortMsg12
            // 
            this.label_PortMsg12.AutoEllipsis = true;
            this.label_PortMsg12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg12, "label_PortMsg12");
            this.label_PortMsg12.Name = "label_PortMsg12";
            // 
            // label_PortMsg04
            // 
            this.label_PortMsg04.AutoEllipsis = true;
            this.label_PortMsg04.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg04, "label_PortMsg04");
            this.label_PortMsg04.Name = "label_PortMsg04";
            // 
            // label_PortMsg11
            // 
            this.label_PortMsg11.AutoEllipsis = true;
            this.label_PortMsg11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg11, "label_PortMsg11");
            this.label_PortMsg11.Name = "label_PortMsg11";
            // 
            // label_PortMsg03
            // 
            this.label_PortMsg03.AutoEllipsis = true;
            this.label_PortMsg03.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg03, "label_PortMsg03");
            this.label_PortMsg03.Name = "label_PortMsg03";
            // 
            // label_PortMsg10
            // 
            this.label_PortMsg10.AutoEllipsis = true;
            this.label_PortMsg10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg10, "label_PortMsg10");
            this.label_PortMsg10.Name = "label_PortMsg10";
            // 
            // label_PortMsg02
            // 
            this.label_PortMsg02.AutoEllipsis = true;
            this.label_PortMsg02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg02, "label_PortMsg02");
            this.label_PortMsg02.Name = "label_PortMsg02";
            // 
            // label_PortMsg09
            // 
            this.label_PortMsg09.AutoEllipsis = true;
            this.label_PortMsg09.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg09, "label_PortMsg09");
            this.label_PortMsg09.Name = "label_PortMsg09";
            // 
            // label_PortMsg01
            // 
            this.label_PortMsg01.AutoEllipsis = true;
            this.label_PortMsg01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg01, "label_PortMsg01");
            this.label_PortMsg01.Name = "label_PortMsg01";
            // 
            // label_PortMsg00
            // 
            this.label_PortMsg00.AutoEllipsis = true;
            this.label_PortMsg00.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label_PortMsg00.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg00, "label_PortMsg00");
            this.label_PortMsg00.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_PortMsg00.Name = "label_PortMsg00";
            // 
            // label_PortMsg08
            // 
            this.label_PortMsg08.AutoEllipsis = true;
            this.label_PortMsg08.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg08, "label_PortMsg08");
            this.label_PortMsg08.Name = "label_PortMsg08";
            // 
            // button_Detect
            // 
            resources.ApplyResources(this.button_Detect, "button_Detect");
            this.button_Detect.Name = "button_Detect";
            this.button_Detect.UseVisualStyleBackColor = true;
            this.button_Detect.Click += new System.EventHandler(this.button_redetect_Click);
            // 
            // button_Setting
            // 
            resources.ApplyResources(this.button_Setting, "button_Setting");
            this.button_Setting.Name = "button_Setting";
            this.button_Setting.UseVisualStyleBackColor = true;
            this.button_Setting.Click += new System.EventHandler(this.button_setting_Click);
            // 
            // button_StartMP
            // 
            resources.ApplyResources(this.button_StartMP, "button_StartMP");
            this.button_StartMP.Name = "button_StartMP";
            this.button_StartMP.UseVisualStyleBackColor = true;
            this.button_StartMP.Click += new System.EventHandler(this.button_start_mp_Click);
            // 
            // button_StopMP
            // 
            resources.ApplyResources(this.button_StopMP, "button_StopMP");
            this.button_StopMP.Name = "button_StopMP";
            this.button_StopMP.UseVisualStyleBackColor = true;
            this.button_StopMP.Click += new System.EventHandler(this.button_stop_mp_Click);
            // 
            // richTextBox_mp_info
            // 
            this.richTextBox_mp_info.BackColor = System.Drawing.Color.White;
            this.richTextBox_mp_info.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.richTextBox_mp_info, "richTextBox_mp_info");
            this.richTextBox_mp_info.Name = "richTextBox_mp_info";
            this.richTextBox_mp_info.ReadOnly = true;
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Name = "numericUpDown1";
            // 
            // button_MainPort00
            // 
            resources.ApplyResources(this.button_MainPort00, "button_MainPort00");
            this.button_MainPort00.Name = "button_MainPort00";
            this.button_MainPort00.UseVisualStyleBackColor = true;
            this.button_MainPort00.Click += new System.EventHandler(this.button_USBPort01_Click);
            // 
            // button_MainPort01
            // 
            resources.ApplyResources(this.button_MainPort01, "button_MainPort01");
            this.button_MainPort01.Name = "button_MainPort01";
            this.button_MainPort01.UseVisualStyleBackColor = true;
            this.button_MainPort01.Click += new System.EventHandler(this.button_USBPort02_Click);
            // 
            // button_MainPort02
            // 
            resources.ApplyResources(this.button_MainPort02, "button_MainPort02");
            this.button_MainPort02.Name = "button_MainPort02";
            this.button_MainPort02.UseVisualStyleBackColor = true;
            this.button_MainPort02.Click += new System.EventHandler(this.button_USBPort03_Click);
            // 
            // button_MainPort03
            // 
            resources.ApplyResources(this.button_MainPort03, "button_MainPort03");
            this.button_MainPort03.Name = "button_MainPort03";
            this.button_MainPort03.UseVisualStyleBackColor = true;
            this.button_MainPort03.Click += new System.EventHandler(this.button_USBPort04_Click);
            // 
            // button_MainPort04
            // 
            resources.ApplyResources(this.button_MainPort04, "button_MainPort04");
            this.button_MainPort04.Name = "button_MainPort04";
            this.button_MainPort04.UseVisualStyleBackColor = true;
            this.button_MainPort04.Click += new System.EventHandler(this.button_USBPort05_Click);
            // 
            // button_MainPort05
            // 
            resources.ApplyResources(this.button_MainPort05, "button_MainPort05");
            this.button_MainPort05.Name = "button_MainPort05";
            this.button_MainPort05.UseVisualStyleBackColor = true;
            this.button_MainPort05.Click += new System.EventHandler(this.button_USBPort06_Click);
            // 
            // button_MainPort06
            // 
            resources.ApplyResources(this.button_MainPort06, "button_MainPort06");
            this.button_MainPort06.Name = "button_MainPort06";
            this.button_MainPort06.UseVisualStyleBackColor = true;
            this.button_MainPort06.Click += new System.EventHandler(this.button_USBPort07_Click);
            // 
            // button_MainPort07
            // 
            resources.ApplyResources(this.button_MainPort07, "button_MainPort07");
            this.button_MainPort07.Name = "button_MainPort07";
            this.button_MainPort07.UseVisualStyleBackColor = true;
            this.button_MainPort07.Click += new System.EventHandler(this.button_USBPort08_Click);
            // 
            // button_MainPort08
            // 
            resources.ApplyResources(this.button_MainPort08, "button_MainPort08");
            this.button_MainPort08.Name = "button_MainPort08";
            this.button_MainPort08.UseVisualStyleBackColor = true;
            this.button_MainPort08.Click += new System.EventHandler(this.button_USBPort09_Click);
            // 
            // button_MainPort09
            // 
            resources.ApplyResources(this.button_MainPort09, "button_MainPort09");
            this.button_MainPort09.Name = "button_MainPort09";
            this.button_MainPort09.UseVisualStyleBackColor = true;
            this.button_MainPort09.Click += new System.EventHandler(this.button_USBPort10_Click);
            // 
            // button_MainPort10
            // 
            resources.ApplyResources(this.button_MainPort10, "button_MainPort10");
            this.button_MainPort10.Name = "button_MainPort10";
            this.button_MainPort10.UseVisualStyleBackColor = true;
            this.button_MainPort10.Click += new System.EventHandler(this.button_USBPort11_Click);
            // 
            // button_MainPort11
            // 
            resources.ApplyResources(this.button_MainPort11, "button_MainPort11");
            this.button_MainPort11.Name = "button_MainPort11";
            this.button_MainPort11.UseVisualStyleBackColor = true;
            this.button_MainPort11.Click += new System.EventHandler(this.button_USBPort12_Click);
            // 
            // button_MainPort12
            // 
            resources.ApplyResources(this.button_MainPort12, "button_MainPort12");
            this.button_MainPort12.Name = "button_MainPort12";
            this.button_MainPort12.UseVisualStyleBackColor = true;
            this.button_MainPort12.Click += new System.EventHandler(this.button_USBPort13_Click);
            // 
            // button_MainPort13
            // 
            resources.ApplyResources(this.button_MainPort13, "button_MainPort13");
            this.button_MainPort13.Name = "button_MainPort13";
            this.button_MainPort13.UseVisualStyleBackColor = true;
            this.button_MainPort13.Click += new System.EventHandler(this.button_USBPort14_Click);
            // 
            // button_MainPort14
            // 
            resources.ApplyResources(this.button_MainPort14, "button_MainPort14");
            this.button_MainPort14.Name = "button_MainPort14";
            this.button_MainPort14.UseVisualStyleBackColor = true;
            this.button_MainPort14.Click += new System.EventHandler(this.button_USBPort15_Click);
            // 
            // button_MainPort15
            // 
            resources.ApplyResources(this.button_MainPort15, "button_MainPort15");
            this.button_MainPort15.Name = "button_MainPort15";
            this.button_MainPort15.UseVisualStyleBackColor = true;
            this.button_MainPort15.Click += new System.EventHandler(this.button_USBPort16_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.button_MainPort00);
            this.groupBox1.Controls.Add(this.button_MainPort15);
            this.groupBox1.Controls.Add(this.label_PortMsg01);
            this.groupBox1.Controls.Add(this.button_MainPort14);
            this.groupBox1.Controls.Add(this.label_PortMsg00);
            this.groupBox1.Controls.Add(this.button_MainPort13);
            this.groupBox1.Controls.Add(this.label_PortMsg02);
            this.groupBox1.Controls.Add(this.button_MainPort12);
            this.groupBox1.Controls.Add(this.label_PortMsg03);
            this.groupBox1.Controls.Add(this.button_MainPort11);
            this.groupBox1.Controls.Add(this.button_MainPort10);
            this.groupBox1.Controls.Add(this.label_PortMsg04);
            this.groupBox1.Controls.Add(this.button_MainPort09);
            this.groupBox1.Controls.Add(this.button_MainPort08);
            this.groupBox1.Controls.Add(this.label_PortMsg05);
            this.groupBox1.Controls.Add(this.label_PortMsg15);
            this.groupBox1.Controls.Add(this.button_MainPort01);
            this.groupBox1.Controls.Add(this.button_MainPort07);
            this.groupBox1.Controls.Add(this.label_PortMsg06);
            this.groupBox1.Controls.Add(this.label_PortMsg14);
            this.groupBox1.Controls.Add(this.label_PortMsg08);
            this.groupBox1.Controls.Add(this.button_MainPort06);
            this.groupBox1.Controls.Add(this.button_MainPort02);
            this.groupBox1.Controls.Add(this.label_PortMsg13);
            this.groupBox1.Controls.Add(this.label_PortMsg09);
            this.groupBox1.Controls.Add(this.button_MainPort05);
            this.groupBox1.Controls.Add(this.button_MainPort03);
            this.groupBox1.Controls.Add(this.label_PortMsg12);
            this.groupBox1.Controls.Add(this.label_PortMsg10);
            this.groupBox1.Controls.Add(this.button_MainPort04);
            this.groupBox1.Controls.Add(this.label_PortMsg07);
            this.groupBox1.Controls.Add(this.label_PortMsg11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button_StartMP);
            this.groupBox2.Controls.Add(this.numericUpDown1);
            this.groupBox2.Controls.Add(this.button_Detect);
            this.groupBox2.Controls.Add(this.button_Setting);
            this.groupBox2.Controls.Add(this.button_StopMP);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.richTextBox_mp_info);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // label_MPVersion
            // 
            resources.ApplyResources(this.label_MPVersion, "label_MPVersion");
            this.label_MPVersion.Name = "label_MPVersion";
            // 
            // timer_detect_unplug_device_flow
            // 
            this.timer_detect_unplug_device_flow.Interval = 1000;
            this.timer_detect_unplug_device_flow.Tick += new System.EventHandler(this.timer_detect_unplug_device_flow_Tick);
            // 
            // buttonUSBTest
            // 
            resources.ApplyResources(this.buttonUSBTest, "buttonUSBTest");
            this.buttonUSBTest.Name = "buttonUSBTest";
            this.buttonUSBTest.UseVisualStyleBackColor = true;
            this.buttonUSBTest.Click += new System.EventHandler(this.buttonUSBTest_Click);
            // 
            // label_EngineeringMode
            // 
            resources.ApplyResources(this.label_EngineeringMode, "label_EngineeringMode");
            this.label_EngineeringMode.ForeColor = System.Drawing.Color.Red;
            this.label_EngineeringMode.Name = "label_EngineeringMode";
            // 
            // button_ResetUSBPort
            // 
            resources.ApplyResources(this.button_ResetUSBPort, "button_ResetUSBPort");
            this.button_ResetUSBPort.Name = "button_ResetUSBPort";
            this.button_ResetUSBPort.UseVisualStyleBackColor = true;
            this.button_ResetUSBPort.Click += new System.EventHandler(this.button_ResetUSBPort_Click);
            // 
            // label_InternalVer
            // 
            resources.ApplyResources(this.label_InternalVer, "label_InternalVer");
            this.label_InternalVer.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label_InternalVer.Name = "label_InternalVer";
            // 
            // button_DiskFilterStatus
            // 
            resources.ApplyResources(this.button_DiskFilterStatus, "button_DiskFilterStatus");
            this.button_DiskFilterStatus.Name = "button_DiskFilterStatus";
            this.button_DiskFilterStatus.UseVisualStyleBackColor = true;
            this.button_DiskFilterStatus.Click += new System.EventHandler(this.button_DiskFilterStatus_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rd_Chinese_Cn);
            this.panel1.Controls.Add(this.rd_English);
            this.panel1.Controls.Add(this.rd_Chinese_TW);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // rd_Chinese_Cn
            // 
            resources.ApplyResources(this.rd_Chinese_Cn, "rd_Chinese_Cn");
            this.rd_Chinese_Cn.Name = "rd_Chinese_Cn";
            this.rd_Chinese_Cn.UseVisualStyleBackColor = true;
            this.rd_Chinese_Cn.CheckedChanged += new System.EventHandler(this.LanguageChange_CheckedChanged);
            // 
            // rd_English
            // 
            resources.ApplyResources(this.rd_English, "rd_English");
            this.rd_English.Name = "rd_English";
            this.rd_English.UseVisualStyleBackColor = true;
            this.rd_English.CheckedChanged += new System.EventHandler(this.LanguageChange_CheckedChanged);
            // 
            // rd_Chinese_TW
            // 
            resources.ApplyResources(this.rd_Chinese_TW, "rd_Chinese_TW");
            this.rd_Chinese_TW.Name = "rd_Chinese_TW";
            this.rd_Chinese_TW.UseVisualStyleBackColor = true;
            this.rd_Chinese_TW.CheckedChanged += new System.EventHandler(this.LanguageChange_CheckedChanged);
            // 
            // gpResultStatistics
            // 
            this.gpResultStatistics.Controls.Add(this.buttonUSBTest);
            resources.ApplyResources(this.gpResultStatistics, "gpResultStatistics");
            this.gpResultStatistics.Name = "gpResultStatistics";
            this.gpResultStatistics.TabStop = false;
            // 
            // UISortingTime
            // 
            this.UISortingTime.Interval = 1000;
            this.UISortingTime.Tick += new System.EventHandler(this.UISortingTime_Tick);
            // 
            // NormalMainForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpResultStatistics);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button_DiskFilterStatus);
            this.Controls.Add(this.label_InternalVer);
            this.Controls.Add(this.button_ResetUSBPort);
            this.Controls.Add(this.label_EngineeringMode);
            this.Controls.Add(this.label_MPVersion);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "NormalMainForm";
            this.Load += new System.EventHandler(this.NormalMainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NormalMainForm_FormClosed);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainFormHotKey);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CloseProgram);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gpResultStatistics.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_Detect;
        private System.Windows.Forms.Label label_PortMsg08;
        private System.Windows.Forms.Label label_PortMsg15;
        private System.Windows.Forms.Label label_PortMsg07;
        private System.Windows.Forms.Label label_PortMsg14;
        private System.Windows.Forms.Label label_PortMsg06;
        private System.Windows.Forms.Label label_PortMsg13;
        private System.Windows.Forms.Label label_PortMsg05;
        private System.Windows.Forms.Label label_PortMsg12;
        private System.Windows.Forms.Label label_PortMsg04;
        private System.Windows.Forms.Label label_PortMsg11;
        private System.Windows.Forms.Label label_PortMsg03;
        private System.Windows.Forms.Label label_PortMsg10;
        private System.Windows.Forms.Label label_PortMsg02;
        private System.Windows.Forms.Label label_PortMsg09;
        private System.Windows.Forms.Label label_PortMsg01;
        private System.Windows.Forms.Button button_Setting;
        private System.Windows.Forms.Button button_StartMP;
        private System.Windows.Forms.Button button_StopMP;
        private System.Windows.Forms.RichTextBox richTextBox_mp_info;
        private System.Windows.Forms.Label label_PortMsg00;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Button button_MainPort00;
        private System.Windows.Forms.Button button_MainPort01;
        private System.Windows.Forms.Button button_MainPort02;
        private System.Windows.Forms.Button button_MainPort03;
        private System.Windows.Forms.Button button_MainPort04;
        private System.Windows.Forms.Button button_MainPort05;
        private System.Windows.Forms.Button button_MainPort06;
        private System.Windows.Forms.Button button_MainPort07;
        private System.Windows.Forms.Button button_MainPort08;
        private System.Windows.Forms.Button button_MainPort09;
        private System.Windows.Forms.Button button_MainPort10;
        private System.Windows.Forms.Button button_MainPort11;
        private System.Windows.Forms.Button button_MainPort12;
        private System.Windows.Forms.Button button_MainPort13;
        private System.Windows.Forms.Button button_MainPort14;
        private System.Windows.Forms.Button button_MainPort15;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label_MPVersion;
        private System.Windows.Forms.Timer timer_detect_unplug_device_flow;
        private System.Windows.Forms.Button buttonUSBTest;
        private System.Windows.Forms.Label label_EngineeringMode;
        private System.Windows.Forms.Button button_ResetUSBPort;
        private System.Windows.Forms.Label label_InternalVer;
        private System.Windows.Forms.Button button_DiskFilterStatus;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rd_Chinese_Cn;
        private System.Windows.Forms.RadioButton rd_English;
        private System.Windows.Forms.RadioButton rd_Chinese_TW;
        private System.Windows.Forms.GroupBox gpResultStatistics;
        private System.Windows.Forms.Timer UISortingTime;
    }
}
