namespace MelteRio
{
    partial class FormUISetting
    {
        private void InitializeComponentPart1()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUISetting));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_ManufactureTable = new System.Windows.Forms.TabPage();
            this.tabPage_MF = new System.Windows.Forms.TabPage();
            this.tabPage_PM = new System.Windows.Forms.TabPage();
            this.tabPage_SortingResultUISetting = new System.Windows.Forms.TabPage();
            this.tabPage_USB = new System.Windows.Forms.TabPage();
            this.gpMPDetial = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.groupBox_engineer = new System.Windows.Forms.GroupBox();
            this.groupBox_FileSystemSetting = new System.Windows.Forms.GroupBox();
            this.groupBox_LEDSetting = new System.Windows.Forms.GroupBox();
            this.groupBox_PMBasicSetting = new System.Windows.Forms.GroupBox();
            this.groupBox_PMInfo = new System.Windows.Forms.GroupBox();
            this.groupBox_PMMenu = new System.Windows.Forms.GroupBox();
            this.groupBox_PMState = new System.Windows.Forms.GroupBox();
            this.groupBox_scrambleSettings = new System.Windows.Forms.GroupBox();
            this.groupBox_USBDesc = new System.Windows.Forms.GroupBox();
            this.groupBox_USBInquiry = new System.Windows.Forms.GroupBox();
            this.groupBox_USBSerialNum = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button_AutoAssignPort = new System.Windows.Forms.Button();
            this.button_DFDInstallRemove = new System.Windows.Forms.Button();
            this.button_EnableNFSetupForm = new System.Windows.Forms.Button();
            this.button_ExecBinUISetup = new System.Windows.Forms.Button();
            this.button_LoadPortMappingINI = new System.Windows.Forms.Button();
            this.button_ManualAssignPort = new System.Windows.Forms.Button();
            this.button_MF_Preload = new System.Windows.Forms.Button();
            this.button_ModifyPassword = new System.Windows.Forms.Button();
            this.button_SortingAdvanceSetting = new System.Windows.Forms.Button();
            this.button_UISettingCancel = new System.Windows.Forms.Button();
            this.button_UISettingLoad = new System.Windows.Forms.Button();
            this.button_UISettingSave = new System.Windows.Forms.Button();
            this.button_UISettingSaveAs = new System.Windows.Forms.Button();
            this.cbBurnIn01 = new System.Windows.Forms.CheckBox();
            this.cbHLFormat00 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial00 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial01 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial02 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial03 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial04 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial05 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial06 = new System.Windows.Forms.CheckBox();
            this.cbMPDetial07 = new System.Windows.Forms.CheckBox();
            this.cbMultiCE04 = new System.Windows.Forms.CheckBox();
            this.cbOnlyFormat02 = new System.Windows.Forms.CheckBox();
            this.cbSpeed03 = new System.Windows.Forms.CheckBox();
            this.checkBox_ChangeCodeMode = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableModifyFWForm = new System.Windows.Forms.CheckBox();
            this.checkBox_HLF_Skip_WLC = new System.Windows.Forms.CheckBox();
            this.checkBox_IsAutoFixBB = new System.Windows.Forms.CheckBox();
            this.checkBox_IsBypassNFStatus = new System.Windows.Forms.CheckBox();
            this.checkBox_isEnableAutoDetect = new System.Windows.Forms.CheckBox();
            this.checkBox_isEnableFormatDisk = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableFWSelfTest = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC00 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC01 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC02 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC03 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC04 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC05 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC06 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC07 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC08 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC09 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC10 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC11 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC12 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC13 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableMFCC14 = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableNFMultiCETesting = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableNFSorting = new System.Windows.Forms.CheckBox();
            this.checkBox_isEnablePCBMode = new System.Windows.Forms.CheckBox();
            this.checkBox_IsEnableSpeedRWTest = new System.Windows.Forms.CheckBox();
            this.checkBox_IsVerifyFailAutoStop = new System.Windows.Forms.CheckBox();
            this.checkBox_Preload = new System.Windows.Forms.CheckBox();
            this.checkedListBox_PortMappingList = new System.Windows.Forms.CheckedListBox();
            this.comboBox_AssignPortNumbers = new System.Windows.Forms.ComboBox();
            this.comboBox_ECCLimit = new System.Windows.Forms.ComboBox();
            this.comboBox_EraseMethod = new System.Windows.Forms.ComboBox();
            this.comboBox_ExMergeThre = new System.Windows.Forms.ComboBox();
            this.comboBox_FileSystemType = new System.Windows.Forms.ComboBox();
            this.comboBox_FWSelfTestTestCapa = new System.Windows.Forms.ComboBox();
            this.comboBox_FWSelfTestTimes = new System.Windows.Forms.ComboBox();
            this.comboBox_FWSelfTestType = new System.Windows.Forms.ComboBox();
            this.comboBox_InquiryMaxPower = new System.Windows.Forms.ComboBox();
            this.comboBox_LEDDuringMPState = new System.Windows.Forms.ComboBox();
            this.comboBox_LEDMPDoneState = new System.Windows.Forms.ComboBox();
            this.comboBox_LEDReadyState = new System.Windows.Forms.ComboBox();
            this.comboBox_LEDSettingType = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen00 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen01 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen02 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen03 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen04 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen05 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen06 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen07 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen08 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen09 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen10 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen11 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen12 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen13 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCLen14 = new System.Windows.Forms.ComboBox();
            this.comboBox_MFCCPlatformNumber = new System.Windows.Forms.ComboBox();
            this.comboBox_NFIOClock = new System.Windows.Forms.ComboBox();
            this.comboBox_NFIODriving = new System.Windows.Forms.ComboBox();
            this.comboBox_NFIOEDO = new System.Windows.Forms.ComboBox();
            this.comboBox_NFMultiCETestingBlkNumber = new System.Windows.Forms.ComboBox();
            this.comboBox_NFSelectCE = new System.Windows.Forms.ComboBox();
            this.comboBox_NFType = new System.Windows.Forms.ComboBox();
            this.comboBox_OptiOption = new System.Windows.Forms.ComboBox();
            this.comboBox_PortMappingMethod = new System.Windows.Forms.ComboBox();
            this.comboBox_RWSpeedTestingSelectTT = new System.Windows.Forms.ComboBox();
            this.comboBox_SBPortOrder = new System.Windows.Forms.ComboBox();
            this.comboBox_ScrambleType = new System.Windows.Forms.ComboBox();
            this.comboBox_SLCECCLimit = new System.Windows.Forms.ComboBox();
            this.comboBox_SNGenerateMethod = new System.Windows.Forms.ComboBox();
            this.comboBox_SNLength = new System.Windows.Forms.ComboBox();
            this.comboBox_TLCMergeSetting = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label1_LEDDone = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label_CustomCapacityWarnWords = new System.Windows.Forms.Label();
            this.label_DFDStatus = new System.Windows.Forms.Label();
            this.label_EngineeringMode = new System.Windows.Forms.Label();
            this.label_eraseMethod = new System.Windows.Forms.Label();
            this.label_exMergeTh = new System.Windows.Forms.Label();
            this.label_FSSDiskLabel = new System.Windows.Forms.Label();
            this.label_FWSelfTestTestCapa = new System.Windows.Forms.Label();
            this.label_LEDDuring = new System.Windows.Forms.Label();
            this.label_LEDReady = new System.Windows.Forms.Label();
            this.label_LEDSettingType = new System.Windows.Forms.Label();
            this.label_LeftBytes = new System.Windows.Forms.Label();
            this.label_MaxPortNumber = new System.Windows.Forms.Label();
            this.label_OptiOption = new System.Windows.Forms.Label();
            this.label_ScrambleType = new System.Windows.Forms.Label();
            this.label_SectorSetupNoteMB = new System.Windows.Forms.Label();
            this.label_serial_number_gen_type = new System.Windows.Forms.Label();
            this.label_SerialNumberBegin = new System.Windows.Forms.Label();
            this.label_SerialNumberEnd = new System.Windows.Forms.Label();
            this.label_slcAreaECCSetting = new System.Windows.Forms.Label();
            this.label_SNLeft = new System.Windows.Forms.Label();
            this.label_tlcMergeSetting = new System.Windows.Forms.Label();
            this.label_USB_Desc_ProductName = new System.Windows.Forms.Label();
            this.label_USB_Inqu_ProductName = new System.Windows.Forms.Label();
            this.label_USB_ManufactoryName = new System.Windows.Forms.Label();
            this.label_USB_MAXPower = new System.Windows.Forms.Label();
            this.label_USB_PID = new System.Windows.Forms.Label();
            this.label_USB_VendorName = new System.Windows.Forms.Label();
            this.label_USB_VID = new System.Windows.Forms.Label();
            this.lbBgFail = new System.Windows.Forms.Label();
            this.lbBgPass = new System.Windows.Forms.Label();
            this.lbDetectDouble = new System.Windows.Forms.Label();
            this.lbDetectNomal = new System.Windows.Forms.Label();
            this.lbDetectSingle = new System.Windows.Forms.Label();
            this.lbFontFail = new System.Windows.Forms.Label();
            this.lbFontPass = new System.Windows.Forms.Label();
            this.ViewMsgLable00 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.radioButton13 = new System.Windows.Forms.RadioButton();
            this.radioButton_EraseNFOnly = new System.Windows.Forms.RadioButton();
            this.radioButton_HighLvlFormat = new System.Windows.Forms.RadioButton();
            this.radioButton_LoadNFTable = new System.Windows.Forms.RadioButton();
            this.radioButton_LowLvlFormat = new System.Windows.Forms.RadioButton();
            this.radioButton_radioButton_SectorSetupCustomCapa = new System.Windows.Forms.RadioButton();
            this.radioButton_SectorSetupAutoCap = new System.Windows.Forms.RadioButton();
            this.radioButton_SectorSetupBinCap = new System.Windows.Forms.RadioButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tbLableFontSize = new System.Windows.Forms.TextBox();
            this.tbUIMsg0 = new System.Windows.Forms.TextBox();
            this.tbUIMsg1 = new System.Windows.Forms.TextBox();
            this.tbUIMsg2 = new System.Windows.Forms.TextBox();
            this.tbUIMsg3 = new System.Windows.Forms.TextBox();
            this.tbUIMsg4 = new System.Windows.Forms.TextBox();
            this.tbUIMsg5 = new System.Windows.Forms.TextBox();
            this.tbUIMsg6 = new System.Windows.Forms.TextBox();
            this.tbUIMsg7 = new System.Windows.Forms.TextBox();
            this.tbUIMsg8 = new System.Windows.Forms.TextBox();
            this.tbUIMsg9 = new System.Windows.Forms.TextBox();
            this.textBox_BBTScramble = new System.Windows.Forms.TextBox();
            this.textBox_DescManufacName = new System.Windows.Forms.TextBox();
            this.textBox_DescPID = new System.Windows.Forms.TextBox();
            this.textBox_DescProductName = new System.Windows.Forms.TextBox();
            this.textBox_DescVID = new System.Windows.Forms.TextBox();
            this.textBox_DiskLabel = new System.Windows.Forms.TextBox();
            this.textBox_IDEPScramble = new System.Windows.Forms.TextBox();
            this.textBox_InquiryProductName = new System.Windows.Forms.TextBox();
            this.textBox_InquiryVendorName = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext00 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext01 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext02 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext03 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext04 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext05 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext06 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext07 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext08 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext09 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext10 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext11 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext12 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext13 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCContext14 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName00 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName01 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName02 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName03 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName04 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName05 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName06 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName07 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName08 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName09 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName10 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName11 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName12 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName13 = new System.Windows.Forms.TextBox();
            this.textBox_MFCCName14 = new System.Windows.Forms.TextBox();
            this.textBox_PortMappingINIPath = new System.Windows.Forms.TextBox();
            this.textBox_PortMappingMainInfo = new System.Windows.Forms.TextBox();
            this.textBox_PreloadPath = new System.Windows.Forms.TextBox();
            this.textBox_RWTestRLimit = new System.Windows.Forms.TextBox();
            this.textBox_RWTestWLimit = new System.Windows.Forms.TextBox();
            this.textBox_SectorSetupCustomCapacity = new System.Windows.Forms.TextBox();
            this.textBox_SNBegin = new System.Windows.Forms.TextBox();
            this.textBox_SNEnd = new System.Windows.Forms.TextBox();
            this.textBox_SNMask = new System.Windows.Forms.TextBox();
            this.timer_detect_device_flow_automation = new System.Windows.Forms.Timer(this.components);
            this.timer_detect_device_flow_manual = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage_MF.SuspendLayout();
            this.groupBox_engineer.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_scrambleSettings.SuspendLayout();
            this.groupBox_LEDSetting.SuspendLayout();
            this.groupBox_FileSystemSetting.SuspendLayout();
            this.tabPage_USB.SuspendLayout();
            this.groupBox_USBInquiry.SuspendLayout();
            this.groupBox_USBSerialNum.SuspendLayout();
            this.groupBox_USBDesc.SuspendLayout();
            this.tabPage_PM.SuspendLayout();
            this.groupBox_PMInfo.SuspendLayout();
            this.groupBox_PMMenu.SuspendLayout();
            this.groupBox_PMState.SuspendLayout();
            this.groupBox_PMBasicSetting.SuspendLayout();
            this.tabPage_ManufactureTable.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage_SortingResultUISetting.SuspendLayout();
            this.gpMPDetial.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_MF);
            this.tabControl1.Controls.Add(this.tabPage_USB);
            this.tabControl1.Controls.Add(this.tabPage_PM);
            this.tabControl1.Controls.Add(this.tabPage_ManufactureTable);
            this.tabControl1.Controls.Add(this.tabPage_SortingResultUISetting);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage_MF
            // 
            this.tabPage_MF.Controls.Add(this.label_DFDStatus);
            this.tabPage_MF.Controls.Add(this.button_DFDInstallRemove);
            this.tabPage_MF.Controls.Add(this.groupBox_engineer);
            this.tabPage_MF.Controls.Add(this.groupBox6);
            this.tabPage_MF.Controls.Add(this.groupBox4);
            this.tabPage_MF.Controls.Add(this.groupBox3);
            this.tabPage_MF.Controls.Add(this.groupBox2);
            this.tabPage_MF.Controls.Add(this.groupBox1);
            this.tabPage_MF.Controls.Add(this.groupBox_scrambleSettings);
            this.tabPage_MF.Controls.Add(this.groupBox_LEDSetting);
            this.tabPage_MF.Controls.Add(this.groupBox_FileSystemSetting);
            resources.ApplyResources(this.tabPage_MF, "tabPage_MF");
            this.tabPage_MF.Name = "tabPage_MF";
            this.tabPage_MF.UseVisualStyleBackColor = true;
            // 
            // label_DFDStatus
            // 
            resources.ApplyResources(this.label_DFDStatus, "label_DFDStatus");
            this.label_DFDStatus.Name = "label_DFDStatus";
            // 
            // button_DFDInstallRemove
            // 
            resources.ApplyResources(this.button_DFDInstallRemove, "button_DFDInstallRemove");
            this.button_DFDInstallRemove.Name = "button_DFDInstallRemove";
            this.button_DFDInstallRemove.UseVisualStyleBackColor = true;
            this.button_DFDInstallRemove.Click += new System.EventHandler(this.button_DFDInstallRemove_Click);
            // 
            // groupBox_engineer
            // 
            this.groupBox_engineer.Controls.Add(this.checkBox_EnableModifyFWForm);
            this.groupBox_engineer.Controls.Add(this.button_EnableNFSetupForm);
            this.groupBox_engineer.Controls.Add(this.label_slcAreaECCSetting);
            this.groupBox_engineer.Controls.Add(this.comboBox_SLCECCLimit);
            this.groupBox_engineer.Controls.Add(this.label_tlcMergeSetting);
            this.groupBox_engineer.Controls.Add(this.comboBox_TLCMergeSetting);
            this.groupBox_engineer.Controls.Add(this.label_exMergeTh);
            this.groupBox_engineer.Controls.Add(this.comboBox_ExMergeThre);
            this.groupBox_engineer.Controls.Add(this.label16);
            this.groupBox_engineer.Controls.Add(this.comboBox_NFIODriving);
            this.groupBox_engineer.Controls.Add(this.label19);
            this.groupBox_engineer.Controls.Add(this.comboBox_NFIOEDO);
            resources.ApplyResources(this.groupBox_engineer, "groupBox_engineer");
            this.groupBox_engineer.Name = "groupBox_engineer";
            this.groupBox_engineer.TabStop = false;
            // 
            // checkBox_EnableModifyFWForm
            // 
            resources.ApplyResources(this.checkBox_EnableModifyFWForm, "checkBox_EnableModifyFWForm");
            this.checkBox_EnableModifyFWForm.Name = "checkBox_EnableModifyFWForm";
            this.checkBox_EnableModifyFWForm.UseVisualStyleBackColor = true;
            // 
            // button_EnableNFSetupForm
            // 
            resources.ApplyResources(this.button_EnableNFSetupForm, "button_EnableNFSetupForm");
            this.button_EnableNFSetupForm.Name = "button_EnableNFSetupForm";
            this.button_EnableNFSetupForm.UseVisualStyleBackColor = true;
            this.button_EnableNFSetupForm.Click += new System.EventHandler(this.button_EnableNFSetupForm_Click);
            // 
            // label_slcAreaECCSetting
            // 
            resources.ApplyResources(this.label_slcAreaECCSetting, "label_slcAreaECCSetting");
            this.label_slcAreaECCSetting.Name = "label_slcAreaECCSetting";
            // 
            // comboBox_SLCECCLimit
            // 
            resources.ApplyResources(this.comboBox_SLCECCLimit, "comboBox_SLCECCLimit");
            this.comboBox_SLCECCLimit.FormattingEnabled = true;
            this.comboBox_SLCECCLimit.Items.AddRange(new object[] {
            resources.GetString("comboBox_SLCECCLimit.Items"),
            resources.GetString("comboBox_SLCECCLimit.Items1"),
            resources.GetString("comboBox_SLCECCLimit.Items2"),
            resources.GetString("comboBox_SLCECCLimit.Items3"),
            resources.GetString("comboBox_SLCECCLimit.Items4"),
            resources.GetString("comboBox_SLCECCLimit.Items5"),
            resources.GetString("comboBox_SLCECCLimit.Items6"),
            resources.GetString("comboBox_SLCECCLimit.Items7"),
            resources.GetString("comboBox_SLCECCLimit.Items8"),
            resources.GetString("comboBox_SLCECCLimit.Items9"),
            resources.GetString("comboBox_SLCECCLimit.Items10"),
            resources.GetString("comboBox_SLCECCLimit.Items11"),
            resources.GetString("comboBox_SLCECCLimit.Items12"),
            resources.GetString("comboBox_SLCECCLimit.Items13"),
            resources.GetString("comboBox_SLCECCLimit.Items14"),
            resources.GetString("comboBox_SLCECCLimit.Items15"),
            resources.GetString("comboBox_SLCECCLimit.Items16"),
            resources.GetString("comboBox_SLCECCLimit.Items17"),
            resources.GetString("comboBox_SLCECCLimit.Items18"),
            resources.GetString("comboBox_SLCECCLimit.Items19"),
            resources.GetString("comboBox_SLCECCLimit.Items20"),
            resources.GetString("comboBox_SLCECCLimit.Items21"),
            resources.GetString("comboBox_SLCECCLimit.Items22"),
            resources.GetString("comboBox_SLCECCLimit.Items23"),
            resources.GetString("comboBox_SLCECCLimit.Items24"),
            resources.GetString("comboBox_SLCECCLimit.Items25"),
            resources.GetString("comboBox_SLCECCLimit.Items26"),
            resources.GetString("comboBox_SLCECCLimit.Items27"),
            resources.GetString("comboBox_SLCECCLimit.Items28"),
            resources.GetString("comboBox_SLCECCLimit.Items29"),
            resources.GetString("comboBox_SLCECCLimit.Items30"),
            resources.GetString("comboBox_SLCECCLimit.Items31"),
            resources.GetString("comboBox_SLCECCLimit.Items32"),
            resources.GetString("comboBox_SLCECCLimit.Items33"),
            resources.GetString("comboBox_SLCECCLimit.Items34"),
            resources.GetString("comboBox_SLCECCLimit.Items35"),
            resources.GetString("comboBox_SLCECCLimit.Items36"),
            resources.GetString("comboBox_SLCECCLimit.Items37"),
            resources.GetString("comboBox_SLCECCLimit.Items38"),
            resources.GetString("comboBox_SLCECCLimit.Items39"),
            resources.GetString("comboBox_SLCECCLimit.Items40"),
            resources.GetString("comboBox_SLCECCLimit.Items41"),
            resources.GetString("comboBox_SLCECCLimit.Items42"),
            resources.GetString("comboBox_SLCECCLimit.Items43"),
            resources.GetString("comboBox_SLCECCLimit.Items44"),
            resources.GetString("comboBox_SLCECCLimit.Items45"),
            resources.GetString("comboBox_SLCECCLimit.Items46"),
            resources.GetString("comboBox_SLCECCLimit.Items47"),
            resources.GetString("comboBox_SLCECCLimit.Items48"),
            resources.GetString("comboBox_SLCECCLimit.Items49"),
            resources.GetString("comboBox_SLCECCLimit.Items50"),
            resources.GetString("comboBox_SLCECCLimit.Items51"),
            resources.GetString("comboBox_SLCECCLimit.Items52"),
            resources.GetString("comboBox_SLCECCLimit.Items53"),
            resources.GetString("comboBox_SLCECCLimit.Items54"),
            resources.GetString("comboBox_SLCECCLimit.Items55"),
            resources.GetString("comboBox_SLCECCLimit.Items56"),
            resources.GetString("comboBox_SLCECCLimit.Items57"),
            resources.GetString("comboBox_SLCECCLimit.Items58"),
            resources.GetString("comboBox_SLCECCLimit.Items59")});
            this.comboBox_SLCECCLimit.Name = "comboBox_SLCECCLimit";
            // 
            // label_tlcMergeSetting
            // 
            resources.ApplyResources(this.label_tlcMergeSetting, "label_tlcMergeSetting");
            this.label_tlcMergeSetting.Name = "label_tlcMergeSetting";
            // 
            // comboBox_TLCMergeSetting
            // 
            this.comboBox_TLCMergeSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_TLCMergeSetting, "comboBox_TLCMergeSetting");
            this.comboBox_TLCMergeSetting.FormattingEnabled = true;
            this.comboBox_TLCMergeSetting.Items.AddRange(new object[] {
            resources.GetString("comboBox_TLCMergeSetting.Items"),
            resources.GetString("comboBox_TLCMergeSetting.Items1"),
            resources.GetString("comboBox_TLCMergeSetting.Items2")});
            this.comboBox_TLCMergeSetting.Name = "comboBox_TLCMergeSetting";
            this.comboBox_TLCMergeSetting.SelectedIndexChanged += new System.EventHandler(this.comboBox_TLCMergeSetting_SelectedIndexChanged);
            // 
            // label_exMergeTh
            // 
            resources.ApplyResources(this.label_exMergeTh, "label_exMergeTh");
            this.label_exMergeTh.Name = "label_exMergeTh";
            // 
            // comboBox_ExMergeThre
            // 
            this.comboBox_ExMergeThre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_ExMergeThre, "comboBox_ExMergeThre");
            this.comboBox_ExMergeThre.FormattingEnabled = true;
            this.comboBox_ExMergeThre.Items.AddRange(new object[] {
            resources.GetString("comboBox_ExMergeThre.Items"),
            resources.GetString("comboBox_ExMergeThre.Items1"),
            resources.GetString("comboBox_ExMergeThre.Items2"),
            resources.GetString("comboBox_ExMergeThre.Items3"),
            resources.GetString("comboBox_ExMergeThre.Items4"),
            resources.GetString("comboBox_ExMergeThre.Items5"),
            resources.GetString("comboBox_ExMergeThre.Items6"),
            resources.GetString("comboBox_ExMergeThre.Items7"),
            resources.GetString("comboBox_ExMergeThre.Items8"),
            resources.GetString("comboBox_ExMergeThre.Items9"),
            resources.GetString("comboBox_ExMergeThre.Items10"),
            resources.GetString("comboBox_ExMergeThre.Items11"),
            resources.GetString("comboBox_ExMergeThre.Items12"),
            resources.GetString("comboBox_ExMergeThre.Items13"),
            resources.GetString("comboBox_ExMergeThre.Items14"),
            resources.GetString("comboBox_ExMergeThre.Items15"),
            resources.GetString("comboBox_ExMergeThre.Items16"),
            resources.GetString("comboBox_ExMergeThre.Items17"),
            resources.GetString("comboBox_ExMergeThre.Items18"),
            resources.GetString("comboBox_ExMergeThre.Items19"),
            resources.GetString("comboBox_ExMergeThre.Items20"),
            resources.GetString("comboBox_ExMergeThre.Items21"),
            resources.GetString("comboBox_ExMergeThre.Items22"),
            resources.GetString("comboBox_ExMergeThre.Items23"),
            resources.GetString("comboBox_ExMergeThre.Items24"),
            resources.GetString("comboBox_ExMergeThre.Items25"),
            resources.GetString("comboBox_ExMergeThre.Items26"),
            resources.GetString("comboBox_ExMergeThre.Items27"),
            resources.GetString("comboBox_ExMergeThre.Items28"),
            resources.GetString("comboBox_ExMergeThre.Items29"),
            resources.GetString("comboBox_ExMergeThre.Items30"),
            resources.GetString("comboBox_ExMergeThre.Items31"),
            resources.GetString("comboBox_ExMergeThre.Items32"),
            resources.GetString("comboBox_ExMergeThre.Items33"),
            resources.GetString("comboBox_ExMergeThre.Items34"),
            resources.GetString("comboBox_ExMergeThre.Items35"),
            resources.GetString("comboBox_ExMergeThre.Items36"),
            resources.GetString("comboBox_ExMergeThre.Items37"),
            resources.GetString("comboBox_ExMergeThre.Items38"),
            resources.GetString("comboBox_ExMergeThre.Items39"),
            resources.GetString("comboBox_ExMergeThre.Items40"),
            resources.GetString("comboBox_ExMergeThre.Items41"),
            resources.GetString("comboBox_ExMergeThre.Items42"),
            resources.GetString("comboBox_ExMergeThre.Items43"),
            resources.GetString("comboBox_ExMergeThre.Items44"),
            resources.GetString("comboBox_ExMergeThre.Items45"),
            resources.GetString("comboBox_ExMergeThre.Items46"),
            resources.GetString("comboBox_ExMergeThre.Items47"),
            resources.GetString("comboBox_ExMergeThre.Items48"),
            resources.GetString("comboBox_ExMergeThre.Items49"),
            resources.GetString("comboBox_ExMergeThre.Items50"),
            resources.GetString("comboBox_ExMergeThre.Items51"),
            resources.GetString("comboBox_ExMergeThre.Items52"),
            resources.GetString("comboBox_ExMergeThre.Items53"),
            resources.GetString("comboBox_ExMergeThre.Items54"),
            resources.GetString("comboBox_ExMergeThre.Items55"),
            resources.GetString("comboBox_ExMergeThre.Items56"),
            resources.GetString("comboBox_ExMergeThre.Items57"),
            resources.GetString("comboBox_ExMergeThre.Items58"),
            resources.GetString("comboBox_ExMergeThre.Items59"),
            resources.GetString("comboBox_ExMergeThre.Items60"),
            resources.GetString("comboBox_ExMergeThre.Items61"),
            resources.GetString("comboBox_ExMergeThre.Items62"),
            resources.GetString("comboBox_ExMergeThre.Items63"),
            resources.GetString("comboBox_ExMergeThre.Items64"),
            resources.GetString("comboBox_ExMergeThre.Items65"),
            resources.GetString("comboBox_ExMergeThre.Items66"),
            resources.GetString("comboBox_ExMergeThre.Items67"),
            resources.GetString("comboBox_ExMergeThre.Items68"),
            resources.GetString("comboBox_ExMergeThre.Items69"),
            resources.GetString("comboBox_ExMergeThre.Items70"),
            resources.GetString("comboBox_ExMergeThre.Items71"),
            resources.GetString("comboBox_ExMergeThre.Items72"),
            resources.GetString("comboBox_ExMergeThre.Items73"),
            resources.GetString("comboBox_ExMergeThre.Items74"),
            resources.GetString("comboBox_ExMergeThre.Items75"),
            resources.GetString("comboBox_ExMergeThre.Items76"),
            resources.GetString("comboBox_ExMergeThre.Items77"),
            resources.GetString("comboBox_ExMergeThre.Items78"),
            resources.GetString("comboBox_ExMergeThre.Items79"),
            resources.GetString("comboBox_ExMergeThre.Items80"),
            resources.GetString("comboBox_ExMergeThre.Items81"),
            resources.GetString("comboBox_ExMergeThre.Items82"),
            resources.GetString("comboBox_ExMergeThre.Items83"),
            resources.GetString("comboBox_ExMergeThre.Items84"),
            resources.GetString("comboBox_ExMergeThre.Items85"),
            resources.GetString("comboBox_ExMergeThre.Items86"),
            resources.GetString("comboBox_ExMergeThre.Items87"),
            resources.GetString("comboBox_ExMergeThre.Items88"),
            resources.GetString("comboBox_ExMergeThre.Items89"),
            resources.GetString("comboBox_ExMergeThre.Items90"),
            resources.GetString("comboBox_ExMergeThre.Items91"),
            resources.GetString("comboBox_ExMergeThre.Items92"),
            resources.GetString("comboBox_ExMergeThre.Items93"),
            resources.GetString("comboBox_ExMergeThre.Items94"),
            resources.GetString("comboBox_ExMergeThre.Items95"),
            resources.GetString("comboBox_ExMergeThre.Items96"),
            resources.GetString("comboBox_ExMergeThre.Items97"),
            resources.GetString("comboBox_ExMergeThre.Items98"),
            resources.GetString("comboBox_ExMergeThre.Items99"),
            resources.GetString("comboBox_ExMergeThre.Items100")});
            this.comboBox_ExMergeThre.Name = "comboBox_ExMergeThre";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // comboBox_NFIODriving
            // 
            this.comboBox_NFIODriving.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_NFIODriving, "comboBox_NFIODriving");
            this.comboBox_NFIODriving.FormattingEnabled = true;
            this.comboBox_NFIODriving.Items.AddRange(new object[] {
            resources.GetString("comboBox_NFIODriving.Items"),
            resources.GetString("comboBox_NFIODriving.Items1"),
            resources.GetString("comboBox_NFIODriving.Items2"),
            resources.GetString("comboBox_NFIODriving.Items3"),
            resources.GetString("comboBox_NFIODriving.Items4"),
            resources.GetString("comboBox_NFIODriving.Items5"),
            resources.GetString("comboBox_NFIODriving.Items6"),
            resources.GetString("comboBox_NFIODriving.Items7"),
            resources.GetString("comboBox_NFIODriving.Items8"),
            resources.GetString("comboBox_NFIODriving.Items9"),
            resources.GetString("comboBox_NFIODriving.Items10"),
            resources.GetString("comboBox_NFIODriving.Items11"),
            resources.GetString("comboBox_NFIODriving.Items12"),
            resources.GetString("comboBox_NFIODriving.Items13"),
            resources.GetString("comboBox_NFIODriving.Items14"),
            resources.GetString("comboBox_NFIODriving.Items15")});
            this.comboBox_NFIODriving.Name = "comboBox_NFIODriving";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // comboBox_NFIOEDO
            // 
            this.comboBox_NFIOEDO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_NFIOEDO, "comboBox_NFIOEDO");
            this.comboBox_NFIOEDO.FormattingEnabled = true;
            this.comboBox_NFIOEDO.Items.AddRange(new object[] {
            resources.GetString("comboBox_NFIOEDO.Items"),
            resources.GetString("comboBox_NFIOEDO.Items1")});
            this.comboBox_NFIOEDO.Name = "comboBox_NFIOEDO";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.checkBox_IsEnableSpeedRWTest);
            this.groupBox6.Controls.Add(this.label28);
            this.groupBox6.Controls.Add(this.comboBox_RWSpeedTestingSelectTT);
            this.groupBox6.Controls.Add(this.label29);
            this.groupBox6.Controls.Add(this.textBox_RWTestWLimit);
            this.groupBox6.Controls.Add(this.label30);
            this.groupBox6.Controls.Add(this.textBox_RWTestRLimit);
            this.groupBox6.Controls.Add(this.checkBox_IsEnableNFMultiCETesting);
            this.groupBox6.Controls.Add(this.label31);
            this.groupBox6.Controls.Add(this.comboBox_NFMultiCETestingBlkNumber);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // checkBox_IsEnableSpeedRWTest
            // 
            resources.ApplyResources(this.checkBox_IsEnableSpeedRWTest, "checkBox_IsEnableSpeedRWTest");
            this.checkBox_IsEnableSpeedRWTest.Name = "checkBox_IsEnableSpeedRWTest";
            this.checkBox_IsEnableSpeedRWTest.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableSpeedRWTest.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableSpeedRWTest_CheckedChanged);
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // comboBox_RWSpeedTestingSelectTT
            // 
            this.comboBox_RWSpeedTestingSelectTT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_RWSpeedTestingSelectTT, "comboBox_RWSpeedTestingSelectTT");
            this.comboBox_RWSpeedTestingSelectTT.FormattingEnabled = true;
            this.comboBox_RWSpeedTestingSelectTT.Items.AddRange(new object[] {
            resources.GetString("comboBox_RWSpeedTestingSelectTT.Items"),
            resources.GetString("comboBox_RWSpeedTestingSelectTT.Items1"),
            resources.GetString("comboBox_RWSpeedTestingSelectTT.Items2"),
            resources.GetString("comboBox_RWSpeedTestingSelectTT.Items3"),
            resources.GetString("comboBox_RWSpeedTestingSelectTT.Items4"),
            resources.GetString("comboBox_RWSpeedTestingSelectTT.Items5"),
            resources.GetString("comboBox_RWSpeedTestingSelectTT.Items6")});
            this.comboBox_RWSpeedTestingSelectTT.Name = "comboBox_RWSpeedTestingSelectTT";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // textBox_RWTestWLimit
            // 
            resources.ApplyResources(this.textBox_RWTestWLimit, "textBox_RWTestWLimit");
            this.textBox_RWTestWLimit.Name = "textBox_RWTestWLimit";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // textBox_RWTestRLimit
            // 
            resources.ApplyResources(this.textBox_RWTestRLimit, "textBox_RWTestRLimit");
            this.textBox_RWTestRLimit.Name = "textBox_RWTestRLimit";
            // 
            // checkBox_IsEnableNFMultiCETesting
            // 
            resources.ApplyResources(this.checkBox_IsEnableNFMultiCETesting, "checkBox_IsEnableNFMultiCETesting");
            this.checkBox_IsEnableNFMultiCETesting.Name = "checkBox_IsEnableNFMultiCETesting";
            this.checkBox_IsEnableNFMultiCETesting.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableNFMultiCETesting.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableNFMultiCETesting_CheckedChanged);
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // comboBox_NFMultiCETestingBlkNumber
            // 
            this.comboBox_NFMultiCETestingBlkNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_NFMultiCETestingBlkNumber, "comboBox_NFMultiCETestingBlkNumber");
            this.comboBox_NFMultiCETestingBlkNumber.FormattingEnabled = true;
            this.comboBox_NFMultiCETestingBlkNumber.Items.AddRange(new object[] {
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items1"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items2"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items3"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items4"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items5"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items6"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items7"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items8"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items9"),
            resources.GetString("comboBox_NFMultiCETestingBlkNumber.Items10")});
            this.comboBox_NFMultiCETestingBlkNumber.Name = "comboBox_NFMultiCETestingBlkNumber";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBox_IsEnableFWSelfTest);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.comboBox_FWSelfTestType);
            this.groupBox4.Controls.Add(this.label25);
            this.groupBox4.Controls.Add(this.comboBox_FWSelfTestTimes);
            this.groupBox4.Controls.Add(this.label_FWSelfTestTestCapa);
            this.groupBox4.Controls.Add(this.comboBox_FWSelfTestTestCapa);
            this.groupBox4.Controls.Add(this.checkBox_IsAutoFixBB);
            this.groupBox4.Controls.Add(this.checkBox_IsVerifyFailAutoStop);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // checkBox_IsEnableFWSelfTest
            // 
            resources.ApplyResources(this.checkBox_IsEnableFWSelfTest, "checkBox_IsEnableFWSelfTest");
            this.checkBox_IsEnableFWSelfTest.Name = "checkBox_IsEnableFWSelfTest";
            this.checkBox_IsEnableFWSelfTest.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableFWSelfTest.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableFWSelfTest_CheckedChanged);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // comboBox_FWSelfTestType
            // 
            this.comboBox_FWSelfTestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_FWSelfTestType, "comboBox_FWSelfTestType");
            this.comboBox_FWSelfTestType.FormattingEnabled = true;
            this.comboBox_FWSelfTestType.Items.AddRange(new object[] {
            resources.GetString("comboBox_FWSelfTestType.Items"),
            resources.GetString("comboBox_FWSelfTestType.Items1")});
            this.comboBox_FWSelfTestType.Name = "comboBox_FWSelfTestType";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // comboBox_FWSelfTestTimes
            // 
            this.comboBox_FWSelfTestTimes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_FWSelfTestTimes, "comboBox_FWSelfTestTimes");
            this.comboBox_FWSelfTestTimes.FormattingEnabled = true;
            this.comboBox_FWSelfTestTimes.Items.AddRange(new object[] {
            resources.GetString("comboBox_FWSelfTestTimes.Items"),
            resources.GetString("comboBox_FWSelfTestTimes.Items1"),
            resources.GetString("comboBox_FWSelfTestTimes.Items2"),
            resources.GetString("comboBox_FWSelfTestTimes.Items3"),
            resources.GetString("comboBox_FWSelfTestTimes.Items4"),
            resources.GetString("comboBox_FWSelfTestTimes.Items5"),
            resources.GetString("comboBox_FWSelfTestTimes.Items6"),
            resources.GetString("comboBox_FWSelfTestTimes.Items7"),
            resources.GetString("comboBox_FWSelfTestTimes.Items8"),
            resources.GetString("comboBox_FWSelfTestTimes.Items9"),
            resources.GetString("comboBox_FWSelfTestTimes.Items10"),
            resources.GetString("comboBox_FWSelfTestTimes.Items11"),
            resources.GetString("comboBox_FWSelfTestTimes.Items12"),
            resources.GetString("comboBox_FWSelfTestTimes.Items13"),
            resources.GetString("comboBox_FWSelfTestTimes.Items14"),
            resources.GetString("comboBox_FWSelfTestTimes.Items15"),
            resources.GetString("comboBox_FWSelfTestTimes.Items16"),
            resources.GetString("comboBox_FWSelfTestTimes.Items17"),
            resources.GetString("comboBox_FWSelfTestTimes.Items18"),
            resources.GetString("comboBox_FWSelfTestTimes.Items19"),
            resources.GetString("comboBox_FWSelfTestTimes.Items20")});
            this.comboBox_FWSelfTestTimes.Name = "comboBox_FWSelfTestTimes";
            // 
            // label_FWSelfTestTestCapa
            // 
            resources.ApplyResources(this.label_FWSelfTestTestCapa, "label_FWSelfTestTestCapa");
            this.label_FWSelfTestTestCapa.Name = "label_FWSelfTestTestCapa";
            // 
            // comboBox_FWSelfTestTestCapa
            // 
            this.comboBox_FWSelfTestTestCapa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_FWSelfTestTestCapa, "comboBox_FWSelfTestTestCapa");
            this.comboBox_FWSelfTestTestCapa.FormattingEnabled = true;
            this.comboBox_FWSelfTestTestCapa.Items.AddRange(new object[] {
            resources.GetString("comboBox_FWSelfTestTestCapa.Items"),
            resources.GetString("comboBox_FWSelfTestTestCapa.Items1"),
            resources.GetString("comboBox_FWSelfTestTestCapa.Items2"),
            resources.GetString("comboBox_FWSelfTestTestCapa.Items3"),
            resources.GetString("comboBox_FWSelfTestTestCapa.Items4"),
            resources.GetString("comboBox_FWSelfTestTestCapa.Items5")});
            this.comboBox_FWSelfTestTestCapa.Name = "comboBox_FWSelfTestTestCapa";
            // 
            // checkBox_IsAutoFixBB
            // 
            resources.ApplyResources(this.checkBox_IsAutoFixBB, "checkBox_IsAutoFixBB");
            this.checkBox_IsAutoFixBB.Name = "checkBox_IsAutoFixBB";
            this.checkBox_IsAutoFixBB.UseVisualStyleBackColor = true;
            this.checkBox_IsAutoFixBB.CheckedChanged += new System.EventHandler(this.checkBox_IsAutoFixBB_CheckedChanged);
            // 
            // checkBox_IsVerifyFailAutoStop
            // 
            resources.ApplyResources(this.checkBox_IsVerifyFailAutoStop, "checkBox_IsVerifyFailAutoStop");
            this.checkBox_IsVerifyFailAutoStop.Name = "checkBox_IsVerifyFailAutoStop";
            this.checkBox_IsVerifyFailAutoStop.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.comboBox_NFType);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.comboBox_NFIOClock);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.comboBox_NFSelectCE);
            this.groupBox3.Controls.Add(this.checkBox_IsBypassNFStatus);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBox_NFType
            // 
            this.comboBox_NFType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_NFType, "comboBox_NFType");
            this.comboBox_NFType.FormattingEnabled = true;
            this.comboBox_NFType.Items.AddRange(new object[] {
            resources.GetString("comboBox_NFType.Items"),
            resources.GetString("comboBox_NFType.Items1"),
            resources.GetString("comboBox_NFType.Items2")});
            this.comboBox_NFType.Name = "comboBox_NFType";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboBox_NFIOClock
            // 
            this.comboBox_NFIOClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_NFIOClock, "comboBox_NFIOClock");
            this.comboBox_NFIOClock.FormattingEnabled = true;
            this.comboBox_NFIOClock.Items.AddRange(new object[] {
            resources.GetString("comboBox_NFIOClock.Items"),
            resources.GetString("comboBox_NFIOClock.Items1"),
            resources.GetString("comboBox_NFIOClock.Items2"),
            resources.GetString("comboBox_NFIOClock.Items3"),
            resources.GetString("comboBox_NFIOClock.Items4"),
            resources.GetString("comboBox_NFIOClock.Items5"),
            resources.GetString("comboBox_NFIOClock.Items6"),
            resources.GetString("comboBox_NFIOClock.Items7"),
            resources.GetString("comboBox_NFIOClock.Items8")});
            this.comboBox_NFIOClock.Name = "comboBox_NFIOClock";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // comboBox_NFSelectCE
            // 
            this.comboBox_NFSelectCE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_NFSelectCE, "comboBox_NFSelectCE");
            this.comboBox_NFSelectCE.FormattingEnabled = true;
            this.comboBox_NFSelectCE.Items.AddRange(new object[] {
            resources.GetString("comboBox_NFSelectCE.Items"),
            resources.GetString("comboBox_NFSelectCE.Items1"),
            resources.GetString("comboBox_NFSelectCE.Items2"),
            resources.GetString("comboBox_NFSelectCE.Items3"),
            resources.GetString("comboBox_NFSelectCE.Items4")});
            this.comboBox_NFSelectCE.Name = "comboBox_NFSelectCE";
            // 
            // checkBox_IsBypassNFStatus
            // 
            resources.ApplyResources(this.checkBox_IsBypassNFStatus, "checkBox_IsBypassNFStatus");
            this.checkBox_IsBypassNFStatus.Name = "checkBox_IsBypassNFStatus";
            this.checkBox_IsBypassNFStatus.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButton_SectorSetupAutoCap);
            this.groupBox2.Controls.Add(this.radioButton_SectorSetupBinCap);
            this.groupBox2.Controls.Add(this.button_ExecBinUISetup);
            this.groupBox2.Controls.Add(this.radioButton_radioButton_SectorSetupCustomCapa);
            this.groupBox2.Controls.Add(this.textBox_SectorSetupCustomCapacity);
            this.groupBox2.Controls.Add(this.label_SectorSetupNoteMB);
            this.groupBox2.Controls.Add(this.label_CustomCapacityWarnWords);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // radioButton_SectorSetupAutoCap
            // 
            resources.ApplyResources(this.radioButton_SectorSetupAutoCap, "radioButton_SectorSetupAutoCap");
            this.radioButton_SectorSetupAutoCap.Name = "radioButton_SectorSetupAutoCap";
            this.radioButton_SectorSetupAutoCap.TabStop = true;
            this.radioButton_SectorSetupAutoCap.UseVisualStyleBackColor = true;
            this.radioButton_SectorSetupAutoCap.CheckedChanged += new System.EventHandler(this.radioButton_BadSectorSetupAutoCap_CheckedChanged);
            // 
            // radioButton_SectorSetupBinCap
            // 
            resources.ApplyResources(this.radioButton_SectorSetupBinCap, "radioButton_SectorSetupBinCap");
            this.radioButton_SectorSetupBinCap.Name = "radioButton_SectorSetupBinCap";
            this.radioButton_SectorSetupBinCap.TabStop = true;
            this.radioButton_SectorSetupBinCap.UseVisualStyleBackColor = true;
            this.radioButton_SectorSetupBinCap.CheckedChanged += new System.EventHandler(this.radioButton_BadSectorSetupBinCap_CheckedChanged);
            // 
            // button_ExecBinUISetup
            // 
            resources.ApplyResources(this.button_ExecBinUISetup, "button_ExecBinUISetup");
            this.button_ExecBinUISetup.Name = "button_ExecBinUISetup";
            this.button_ExecBinUISetup.UseVisualStyleBackColor = true;
            this.button_ExecBinUISetup.Click += new System.EventHandler(this.button_ExecBinUISetup_Click);
            // 
            // radioButton_radioButton_SectorSetupCustomCapa
            // 
            resources.ApplyResources(this.radioButton_radioButton_SectorSetupCustomCapa, "radioButton_radioButton_SectorSetupCustomCapa");
            this.radioButton_radioButton_SectorSetupCustomCapa.Name = "radioButton_radioButton_SectorSetupCustomCapa";
            this.radioButton_radioButton_SectorSetupCustomCapa.TabStop = true;
            this.radioButton_radioButton_SectorSetupCustomCapa.UseVisualStyleBackColor = true;
            // 
            // textBox_SectorSetupCustomCapacity
            // 
            resources.ApplyResources(this.textBox_SectorSetupCustomCapacity, "textBox_SectorSetupCustomCapacity");
            this.textBox_SectorSetupCustomCapacity.Name = "textBox_SectorSetupCustomCapacity";
            // 
            // label_SectorSetupNoteMB
            // 
            resources.ApplyResources(this.label_SectorSetupNoteMB, "label_SectorSetupNoteMB");
            this.label_SectorSetupNoteMB.Name = "label_SectorSetupNoteMB";
            // 
            // label_CustomCapacityWarnWords
            // 
            resources.ApplyResources(this.label_CustomCapacityWarnWords, "label_CustomCapacityWarnWords");
            this.label_CustomCapacityWarnWords.ForeColor = System.Drawing.Color.Red;
            this.label_CustomCapacityWarnWords.Name = "label_CustomCapacityWarnWords";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBox_IsEnableNFSorting);
            this.groupBox1.Controls.Add(this.label_EngineeringMode);
            this.groupBox1.Controls.Add(this.radioButton_LoadNFTable);
            this.groupBox1.Controls.Add(this.radioButton_EraseNFOnly);
            this.groupBox1.Controls.Add(this.label_eraseMethod);
            this.groupBox1.Controls.Add(this.comboBox_EraseMethod);
            this.groupBox1.Controls.Add(this.checkBox_ChangeCodeMode);
            this.groupBox1.Controls.Add(this.checkBox_HLF_Skip_WLC);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBox_ECCLimit);
            this.groupBox1.Controls.Add(this.radioButton_LowLvlFormat);
            this.groupBox1.Controls.Add(this.comboBox_OptiOption);
            this.groupBox1.Controls.Add(this.label_OptiOption);
            this.groupBox1.Controls.Add(this.radioButton_HighLvlFormat);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBox_IsEnableNFSorting
            // 
            resources.ApplyResources(this.checkBox_IsEnableNFSorting, "checkBox_IsEnableNFSorting");
            this.checkBox_IsEnableNFSorting.Name = "checkBox_IsEnableNFSorting";
            this.checkBox_IsEnableNFSorting.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableNFSorting.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableSorting_CheckedChanged);
            // 
            // label_EngineeringMode
            // 
            resources.ApplyResources(this.label_EngineeringMode, "label_EngineeringMode");
            this.label_EngineeringMode.ForeColor = System.Drawing.Color.Red;
            this.label_EngineeringMode.Name = "label_EngineeringMode";
            // 
            // radioButton_LoadNFTable
            // 
            resources.ApplyResources(this.radioButton_LoadNFTable, "radioButton_LoadNFTable");
            this.radioButton_LoadNFTable.Name = "radioButton_LoadNFTable";
            this.radioButton_LoadNFTable.TabStop = true;
            this.radioButton_LoadNFTable.UseVisualStyleBackColor = true;
            // 
            // radioButton_EraseNFOnly
            // 
            resources.ApplyResources(this.radioButton_EraseNFOnly, "radioButton_EraseNFOnly");
            this.radioButton_EraseNFOnly.Name = "radioButton_EraseNFOnly";
            this.radioButton_EraseNFOnly.TabStop = true;
            this.radioButton_EraseNFOnly.UseVisualStyleBackColor = true;
            // 
            // label_eraseMethod
            // 
            resources.ApplyResources(this.label_eraseMethod, "label_eraseMethod");
            this.label_eraseMethod.Name = "label_eraseMethod";
            // 
            // comboBox_EraseMethod
            // 
            this.comboBox_EraseMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_EraseMethod, "comboBox_EraseMethod");
            this.comboBox_EraseMethod.FormattingEnabled = true;
            this.comboBox_EraseMethod.Items.AddRange(new object[] {
            resources.GetString("comboBox_EraseMethod.Items"),
            resources.GetString("comboBox_EraseMethod.Items1")});
            this.comboBox_EraseMethod.Name = "comboBox_EraseMethod";
            // 
            // checkBox_ChangeCodeMode
            // 
            resources.ApplyResources(this.checkBox_ChangeCodeMode, "checkBox_ChangeCodeMode");
            this.checkBox_ChangeCodeMode.Name = "checkBox_ChangeCodeMode";
            this.checkBox_ChangeCodeMode.UseVisualStyleBackColor = true;
            // 
            // checkBox_HLF_Skip_WLC
            // 
            resources.ApplyResources(this.checkBox_HLF_Skip_WLC, "checkBox_HLF_Skip_WLC");
            this.checkBox_HLF_Skip_WLC.Name = "checkBox_HLF_Skip_WLC";
            this.checkBox_HLF_Skip_WLC.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBox_ECCLimit
            // 
            resources.ApplyResources(this.comboBox_ECCLimit, "comboBox_ECCLimit");
            this.comboBox_ECCLimit.FormattingEnabled = true;
        }
    }
}
