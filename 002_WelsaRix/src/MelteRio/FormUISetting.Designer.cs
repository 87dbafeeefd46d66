using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MelteRio
{
    partial class FormUISetting
    {
        private const int USB_MAX_PORT_NUMBER = 16;

        /// <summary>
        /// Called after Save or Save As wrote the setting file; the main window reloads from it.
        /// </summary>
        public UISettingCompleteEventFunction SettingCompleteEvent;
        /// <summary>
        /// Set by the main window from the password check; false leaves the form read-only.
        /// </summary>
        public bool isPwdCorrect = false;
        /// <summary>
        /// Set once a port-mapping file was loaded from a path the user picked.
        /// </summary>
        private bool isPortMappingAbsoPath = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            InitializeComponentPart1();
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
            InitializeComponentPart7();
            InitializeComponentPart8();
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_ManufactureTable;
        private System.Windows.Forms.TabPage tabPage_MF;
        private System.Windows.Forms.TabPage tabPage_PM;
        private System.Windows.Forms.TabPage tabPage_SortingResultUISetting;
        private System.Windows.Forms.TabPage tabPage_USB;
        private System.Windows.Forms.GroupBox gpMPDetial;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.GroupBox groupBox_engineer;
        private System.Windows.Forms.GroupBox groupBox_FileSystemSetting;
        private System.Windows.Forms.GroupBox groupBox_LEDSetting;
        private System.Windows.Forms.GroupBox groupBox_PMBasicSetting;
        private System.Windows.Forms.GroupBox groupBox_PMInfo;
        private System.Windows.Forms.GroupBox groupBox_PMMenu;
        private System.Windows.Forms.GroupBox groupBox_PMState;
        private System.Windows.Forms.GroupBox groupBox_scrambleSettings;
        private System.Windows.Forms.GroupBox groupBox_USBDesc;
        private System.Windows.Forms.GroupBox groupBox_USBInquiry;
        private System.Windows.Forms.GroupBox groupBox_USBSerialNum;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button_AutoAssignPort;
        private System.Windows.Forms.Button button_DFDInstallRemove;
        private System.Windows.Forms.Button button_EnableNFSetupForm;
        private System.Windows.Forms.Button button_ExecBinUISetup;
        private System.Windows.Forms.Button button_LoadPortMappingINI;
        private System.Windows.Forms.Button button_ManualAssignPort;
        private System.Windows.Forms.Button button_MF_Preload;
        private System.Windows.Forms.Button button_ModifyPassword;
        private System.Windows.Forms.Button button_SortingAdvanceSetting;
        private System.Windows.Forms.Button button_UISettingCancel;
        private System.Windows.Forms.Button button_UISettingLoad;
        private System.Windows.Forms.Button button_UISettingSave;
        private System.Windows.Forms.Button button_UISettingSaveAs;
        private System.Windows.Forms.CheckBox cbBurnIn01;
        private System.Windows.Forms.CheckBox cbHLFormat00;
        private System.Windows.Forms.CheckBox cbMPDetial00;
        private System.Windows.Forms.CheckBox cbMPDetial01;
        private System.Windows.Forms.CheckBox cbMPDetial02;
        private System.Windows.Forms.CheckBox cbMPDetial03;
        private System.Windows.Forms.CheckBox cbMPDetial04;
        private System.Windows.Forms.CheckBox cbMPDetial05;
        private System.Windows.Forms.CheckBox cbMPDetial06;
        private System.Windows.Forms.CheckBox cbMPDetial07;
        private System.Windows.Forms.CheckBox cbMultiCE04;
        private System.Windows.Forms.CheckBox cbOnlyFormat02;
        private System.Windows.Forms.CheckBox cbSpeed03;
        private System.Windows.Forms.CheckBox checkBox_ChangeCodeMode;
        private System.Windows.Forms.CheckBox checkBox_EnableModifyFWForm;
        private System.Windows.Forms.CheckBox checkBox_HLF_Skip_WLC;
        private System.Windows.Forms.CheckBox checkBox_IsAutoFixBB;
        private System.Windows.Forms.CheckBox checkBox_IsBypassNFStatus;
        private System.Windows.Forms.CheckBox checkBox_isEnableAutoDetect;
        private System.Windows.Forms.CheckBox checkBox_isEnableFormatDisk;
        private System.Windows.Forms.CheckBox checkBox_IsEnableFWSelfTest;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC00;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC01;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC02;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC03;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC04;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC05;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC06;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC07;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC08;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC09;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC10;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC11;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC12;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC13;
        private System.Windows.Forms.CheckBox checkBox_IsEnableMFCC14;
        private System.Windows.Forms.CheckBox checkBox_IsEnableNFMultiCETesting;
        private System.Windows.Forms.CheckBox checkBox_IsEnableNFSorting;
        private System.Windows.Forms.CheckBox checkBox_isEnablePCBMode;
        private System.Windows.Forms.CheckBox checkBox_IsEnableSpeedRWTest;
        private System.Windows.Forms.CheckBox checkBox_IsVerifyFailAutoStop;
        private System.Windows.Forms.CheckBox checkBox_Preload;
        private System.Windows.Forms.CheckedListBox checkedListBox_PortMappingList;
        private System.Windows.Forms.ComboBox comboBox_AssignPortNumbers;
        private System.Windows.Forms.ComboBox comboBox_ECCLimit;
        private System.Windows.Forms.ComboBox comboBox_EraseMethod;
        private System.Windows.Forms.ComboBox comboBox_ExMergeThre;
        private System.Windows.Forms.ComboBox comboBox_FileSystemType;
        private System.Windows.Forms.ComboBox comboBox_FWSelfTestTestCapa;
        private System.Windows.Forms.ComboBox comboBox_FWSelfTestTimes;
        private System.Windows.Forms.ComboBox comboBox_FWSelfTestType;
        private System.Windows.Forms.ComboBox comboBox_InquiryMaxPower;
        private System.Windows.Forms.ComboBox comboBox_LEDDuringMPState;
        private System.Windows.Forms.ComboBox comboBox_LEDMPDoneState;
        private System.Windows.Forms.ComboBox comboBox_LEDReadyState;
        private System.Windows.Forms.ComboBox comboBox_LEDSettingType;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen00;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen01;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen02;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen03;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen04;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen05;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen06;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen07;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen08;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen09;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen10;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen11;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen12;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen13;
        private System.Windows.Forms.ComboBox comboBox_MFCCLen14;
        private System.Windows.Forms.ComboBox comboBox_MFCCPlatformNumber;
        private System.Windows.Forms.ComboBox comboBox_NFIOClock;
        private System.Windows.Forms.ComboBox comboBox_NFIODriving;
        private System.Windows.Forms.ComboBox comboBox_NFIOEDO;
        private System.Windows.Forms.ComboBox comboBox_NFMultiCETestingBlkNumber;
        private System.Windows.Forms.ComboBox comboBox_NFSelectCE;
        private System.Windows.Forms.ComboBox comboBox_NFType;
        private System.Windows.Forms.ComboBox comboBox_OptiOption;
        private System.Windows.Forms.ComboBox comboBox_PortMappingMethod;
        private System.Windows.Forms.ComboBox comboBox_RWSpeedTestingSelectTT;
        private System.Windows.Forms.ComboBox comboBox_SBPortOrder;
        private System.Windows.Forms.ComboBox comboBox_ScrambleType;
        private System.Windows.Forms.ComboBox comboBox_SLCECCLimit;
        private System.Windows.Forms.ComboBox comboBox_SNGenerateMethod;
        private System.Windows.Forms.ComboBox comboBox_SNLength;
        private System.Windows.Forms.ComboBox comboBox_TLCMergeSetting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label1_LEDDone;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label_CustomCapacityWarnWords;
        private System.Windows.Forms.Label label_DFDStatus;
        private System.Windows.Forms.Label label_EngineeringMode;
        private System.Windows.Forms.Label label_eraseMethod;
        private System.Windows.Forms.Label label_exMergeTh;
        private System.Windows.Forms.Label label_FSSDiskLabel;
        private System.Windows.Forms.Label label_FWSelfTestTestCapa;
        private System.Windows.Forms.Label label_LEDDuring;
        private System.Windows.Forms.Label label_LEDReady;
        private System.Windows.Forms.Label label_LEDSettingType;
        private System.Windows.Forms.Label label_LeftBytes;
        private System.Windows.Forms.Label label_MaxPortNumber;
        private System.Windows.Forms.Label label_OptiOption;
        private System.Windows.Forms.Label label_ScrambleType;
        private System.Windows.Forms.Label label_SectorSetupNoteMB;
        private System.Windows.Forms.Label label_serial_number_gen_type;
        private System.Windows.Forms.Label label_SerialNumberBegin;
        private System.Windows.Forms.Label label_SerialNumberEnd;
        private System.Windows.Forms.Label label_slcAreaECCSetting;
        private System.Windows.Forms.Label label_SNLeft;
        private System.Windows.Forms.Label label_tlcMergeSetting;
        private System.Windows.Forms.Label label_USB_Desc_ProductName;
        private System.Windows.Forms.Label label_USB_Inqu_ProductName;
        private System.Windows.Forms.Label label_USB_ManufactoryName;
        private System.Windows.Forms.Label label_USB_MAXPower;
        private System.Windows.Forms.Label label_USB_PID;
        private System.Windows.Forms.Label label_USB_VendorName;
        private System.Windows.Forms.Label label_USB_VID;
        private System.Windows.Forms.Label lbBgFail;
        private System.Windows.Forms.Label lbBgPass;
        private System.Windows.Forms.Label lbDetectDouble;
        private System.Windows.Forms.Label lbDetectNomal;
        private System.Windows.Forms.Label lbDetectSingle;
        private System.Windows.Forms.Label lbFontFail;
        private System.Windows.Forms.Label lbFontPass;
        private System.Windows.Forms.Label ViewMsgLable00;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.RadioButton radioButton13;
        private System.Windows.Forms.RadioButton radioButton_EraseNFOnly;
        private System.Windows.Forms.RadioButton radioButton_HighLvlFormat;
        private System.Windows.Forms.RadioButton radioButton_LoadNFTable;
        private System.Windows.Forms.RadioButton radioButton_LowLvlFormat;
        private System.Windows.Forms.RadioButton radioButton_radioButton_SectorSetupCustomCapa;
        private System.Windows.Forms.RadioButton radioButton_SectorSetupAutoCap;
        private System.Windows.Forms.RadioButton radioButton_SectorSetupBinCap;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TextBox tbLableFontSize;
        private System.Windows.Forms.TextBox tbUIMsg0;
        private System.Windows.Forms.TextBox tbUIMsg1;
        private System.Windows.Forms.TextBox tbUIMsg2;
        private System.Windows.Forms.TextBox tbUIMsg3;
        private System.Windows.Forms.TextBox tbUIMsg4;
        private System.Windows.Forms.TextBox tbUIMsg5;
        private System.Windows.Forms.TextBox tbUIMsg6;
        private System.Windows.Forms.TextBox tbUIMsg7;
        private System.Windows.Forms.TextBox tbUIMsg8;
        private System.Windows.Forms.TextBox tbUIMsg9;
        private System.Windows.Forms.TextBox textBox_BBTScramble;
        private System.Windows.Forms.TextBox textBox_DescManufacName;
        private System.Windows.Forms.TextBox textBox_DescPID;
        private System.Windows.Forms.TextBox textBox_DescProductName;
        private System.Windows.Forms.TextBox textBox_DescVID;
        private System.Windows.Forms.TextBox textBox_DiskLabel;
        private System.Windows.Forms.TextBox textBox_IDEPScramble;
        private System.Windows.Forms.TextBox textBox_InquiryProductName;
        private System.Windows.Forms.TextBox textBox_InquiryVendorName;
        private System.Windows.Forms.TextBox textBox_MFCCContext00;
        private System.Windows.Forms.TextBox textBox_MFCCContext01;
        private System.Windows.Forms.TextBox textBox_MFCCContext02;
        private System.Windows.Forms.TextBox textBox_MFCCContext03;
        private System.Windows.Forms.TextBox textBox_MFCCContext04;
        private System.Windows.Forms.TextBox textBox_MFCCContext05;
        private System.Windows.Forms.TextBox textBox_MFCCContext06;
        private System.Windows.Forms.TextBox textBox_MFCCContext07;
        private System.Windows.Forms.TextBox textBox_MFCCContext08;
        private System.Windows.Forms.TextBox textBox_MFCCContext09;
        private System.Windows.Forms.TextBox textBox_MFCCContext10;
        private System.Windows.Forms.TextBox textBox_MFCCContext11;
        private System.Windows.Forms.TextBox textBox_MFCCContext12;
        private System.Windows.Forms.TextBox textBox_MFCCContext13;
        private System.Windows.Forms.TextBox textBox_MFCCContext14;
        private System.Windows.Forms.TextBox textBox_MFCCName00;
        private System.Windows.Forms.TextBox textBox_MFCCName01;
        private System.Windows.Forms.TextBox textBox_MFCCName02;
        private System.Windows.Forms.TextBox textBox_MFCCName03;
        private System.Windows.Forms.TextBox textBox_MFCCName04;
        private System.Windows.Forms.TextBox textBox_MFCCName05;
        private System.Windows.Forms.TextBox textBox_MFCCName06;
        private System.Windows.Forms.TextBox textBox_MFCCName07;
        private System.Windows.Forms.TextBox textBox_MFCCName08;
        private System.Windows.Forms.TextBox textBox_MFCCName09;
        private System.Windows.Forms.TextBox textBox_MFCCName10;
        private System.Windows.Forms.TextBox textBox_MFCCName11;
        private System.Windows.Forms.TextBox textBox_MFCCName12;
        private System.Windows.Forms.TextBox textBox_MFCCName13;
        private System.Windows.Forms.TextBox textBox_MFCCName14;
        private System.Windows.Forms.TextBox textBox_PortMappingINIPath;
        private System.Windows.Forms.TextBox textBox_PortMappingMainInfo;
        private System.Windows.Forms.TextBox textBox_PreloadPath;
        private System.Windows.Forms.TextBox textBox_RWTestRLimit;
        private System.Windows.Forms.TextBox textBox_RWTestWLimit;
        private System.Windows.Forms.TextBox textBox_SectorSetupCustomCapacity;
        private System.Windows.Forms.TextBox textBox_SNBegin;
        private System.Windows.Forms.TextBox textBox_SNEnd;
        private System.Windows.Forms.TextBox textBox_SNMask;
        private System.Windows.Forms.Timer timer_detect_device_flow_automation;
        private System.Windows.Forms.Timer timer_detect_device_flow_manual;

        /// <summary>
        /// Redraws the preview label from the sorting-result tab: the checked steps' pass or fail
        /// messages, the checked detail names, and the pass or fail colours and font size.
        /// </summary>
        private void UpdateViewLable()
        {
            CheckBox[] steps = { cbHLFormat00, cbBurnIn01, cbOnlyFormat02, cbSpeed03, cbMultiCE04 };
            RadioButton[] passes = { radioButton1, radioButton4, radioButton8, radioButton6, radioButton10 };
            TextBox[] passMsgs = { tbUIMsg0, tbUIMsg2, tbUIMsg4, tbUIMsg6, tbUIMsg8 };
            TextBox[] failMsgs = { tbUIMsg1, tbUIMsg3, tbUIMsg5, tbUIMsg7, tbUIMsg9 };
            bool isPass = true;
            string msg = "";
            for (int i = 0; i < steps.Length; i++)
            {
                if (steps[i].Checked)
                {
                    if (passes[i].Checked)
                    {
                        msg += passMsgs[i].Text + " ";
                    }
                    else
                    {
                        msg += failMsgs[i].Text + " ";
                        isPass = false;
                    }
                }
            }
            foreach (CheckBox eachCB in gpMPDetial.Controls.OfType<CheckBox>().OrderBy(cb => cb.Name))
            {
                if (eachCB.Checked)
                {
                    msg += "\n" + Convert.ToString(eachCB.Tag);
                }
            }
            ViewMsgLable00.Text = msg.Trim();
            ViewMsgLable00.ForeColor = isPass ? lbFontPass.BackColor : lbFontFail.BackColor;
            ViewMsgLable00.BackColor = isPass ? lbBgPass.BackColor : lbBgFail.BackColor;
            float fontSize;
            if (float.TryParse(tbLableFontSize.Text, out fontSize) && fontSize > 0)
            {
                ViewMsgLable00.Font = new Font(ViewMsgLable00.Font.FontFamily, fontSize);
            }
        }

        /// <summary>
        /// Advanced sorting settings live in their own file; this reloads them from it.
        /// </summary>
        private void button_SortingAdvanceSetting_Click(object sender, EventArgs e)
        {
            UISetting.SortingSetting.LoadFile();
        }

        /// <summary>
        /// The optimisation option follows the sector-setup choice: 0 automatic capacity, 1 bin
        /// capacity.
        /// </summary>
        private void comboBox_OptiOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_OptiOption.SelectedIndex == 0)
            {
                radioButton_SectorSetupAutoCap.Checked = true;
            }
            else if (comboBox_OptiOption.SelectedIndex == 1)
            {
                radioButton_SectorSetupBinCap.Checked = true;
            }
        }

        /// <summary>
        /// A fixed port mapping (method 1) needs its ports assigned; the info box asks for it
        /// until every port is mapped.
        /// </summary>
        private void comboBox_PortMappingMethod_DropDownClosed(object sender, EventArgs e)
        {
            if (comboBox_PortMappingMethod.SelectedIndex == 1)
            {
                int fixPortCount = 0;
                for (int i = 0; i < USB_MAX_PORT_NUMBER; i++)
                {
                    if (UISetting.USBPortMappingOption.assignPortHubNumber[i] != "-1")
                    {
                        fixPortCount++;
                    }
                }
                if (fixPortCount < comboBox_AssignPortNumbers.SelectedIndex + 1)
                {
                    textBox_PortMappingMainInfo.Text = "Please Assign Port Mapping.";
                    textBox_PortMappingMainInfo.BackColor = Color.Yellow;
                }
            }
        }
    }
}
