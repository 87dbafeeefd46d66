namespace MelteRio
{
    partial class FormUISetting
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUISetting));
            this.comboBox_ECCLimit.Items.AddRange(new object[] {
            resources.GetString("comboBox_ECCLimit.Items"),
            resources.GetString("comboBox_ECCLimit.Items1"),
            resources.GetString("comboBox_ECCLimit.Items2"),
            resources.GetString("comboBox_ECCLimit.Items3"),
            resources.GetString("comboBox_ECCLimit.Items4"),
            resources.GetString("comboBox_ECCLimit.Items5"),
            resources.GetString("comboBox_ECCLimit.Items6"),
            resources.GetString("comboBox_ECCLimit.Items7"),
            resources.GetString("comboBox_ECCLimit.Items8"),
            resources.GetString("comboBox_ECCLimit.Items9"),
            resources.GetString("comboBox_ECCLimit.Items10"),
            resources.GetString("comboBox_ECCLimit.Items11"),
            resources.GetString("comboBox_ECCLimit.Items12"),
            resources.GetString("comboBox_ECCLimit.Items13"),
            resources.GetString("comboBox_ECCLimit.Items14"),
            resources.GetString("comboBox_ECCLimit.Items15"),
            resources.GetString("comboBox_ECCLimit.Items16"),
            resources.GetString("comboBox_ECCLimit.Items17"),
            resources.GetString("comboBox_ECCLimit.Items18"),
            resources.GetString("comboBox_ECCLimit.Items19"),
            resources.GetString("comboBox_ECCLimit.Items20"),
            resources.GetString("comboBox_ECCLimit.Items21"),
            resources.GetString("comboBox_ECCLimit.Items22"),
            resources.GetString("comboBox_ECCLimit.Items23"),
            resources.GetString("comboBox_ECCLimit.Items24"),
            resources.GetString("comboBox_ECCLimit.Items25"),
            resources.GetString("comboBox_ECCLimit.Items26"),
            resources.GetString("comboBox_ECCLimit.Items27"),
            resources.GetString("comboBox_ECCLimit.Items28"),
            resources.GetString("comboBox_ECCLimit.Items29"),
            resources.GetString("comboBox_ECCLimit.Items30"),
            resources.GetString("comboBox_ECCLimit.Items31"),
            resources.GetString("comboBox_ECCLimit.Items32"),
            resources.GetString("comboBox_ECCLimit.Items33"),
            resources.GetString("comboBox_ECCLimit.Items34"),
            resources.GetString("comboBox_ECCLimit.Items35"),
            resources.GetString("comboBox_ECCLimit.Items36"),
            resources.GetString("comboBox_ECCLimit.Items37"),
            resources.GetString("comboBox_ECCLimit.Items38"),
            resources.GetString("comboBox_ECCLimit.Items39"),
            resources.GetString("comboBox_ECCLimit.Items40"),
            resources.GetString("comboBox_ECCLimit.Items41"),
            resources.GetString("comboBox_ECCLimit.Items42"),
            resources.GetString("comboBox_ECCLimit.Items43"),
            resources.GetString("comboBox_ECCLimit.Items44"),
            resources.GetString("comboBox_ECCLimit.Items45"),
            resources.GetString("comboBox_ECCLimit.Items46"),
            resources.GetString("comboBox_ECCLimit.Items47"),
            resources.GetString("comboBox_ECCLimit.Items48"),
            resources.GetString("comboBox_ECCLimit.Items49"),
            resources.GetString("comboBox_ECCLimit.Items50"),
            resources.GetString("comboBox_ECCLimit.Items51"),
            resources.GetString("comboBox_ECCLimit.Items52"),
            resources.GetString("comboBox_ECCLimit.Items53"),
            resources.GetString("comboBox_ECCLimit.Items54"),
            resources.GetString("comboBox_ECCLimit.Items55"),
            resources.GetString("comboBox_ECCLimit.Items56"),
            resources.GetString("comboBox_ECCLimit.Items57"),
            resources.GetString("comboBox_ECCLimit.Items58"),
            resources.GetString("comboBox_ECCLimit.Items59")});
            this.comboBox_ECCLimit.Name = "comboBox_ECCLimit";
            // 
            // radioButton_LowLvlFormat
            // 
            resources.ApplyResources(this.radioButton_LowLvlFormat, "radioButton_LowLvlFormat");
            this.radioButton_LowLvlFormat.Name = "radioButton_LowLvlFormat";
            this.radioButton_LowLvlFormat.TabStop = true;
            this.radioButton_LowLvlFormat.UseVisualStyleBackColor = true;
            this.radioButton_LowLvlFormat.CheckedChanged += new System.EventHandler(this.radioButton_LowLvlFormat_CheckedChanged);
            // 
            // comboBox_OptiOption
            // 
            this.comboBox_OptiOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_OptiOption, "comboBox_OptiOption");
            this.comboBox_OptiOption.FormattingEnabled = true;
            this.comboBox_OptiOption.Items.AddRange(new object[] {
            resources.GetString("comboBox_OptiOption.Items"),
            resources.GetString("comboBox_OptiOption.Items1"),
            resources.GetString("comboBox_OptiOption.Items2")});
            this.comboBox_OptiOption.Name = "comboBox_OptiOption";
            this.comboBox_OptiOption.SelectedIndexChanged += new System.EventHandler(this.comboBox_OptiOption_SelectedIndexChanged);
            // 
            // label_OptiOption
            // 
            resources.ApplyResources(this.label_OptiOption, "label_OptiOption");
            this.label_OptiOption.Name = "label_OptiOption";
            // 
            // radioButton_HighLvlFormat
            // 
            resources.ApplyResources(this.radioButton_HighLvlFormat, "radioButton_HighLvlFormat");
            this.radioButton_HighLvlFormat.Name = "radioButton_HighLvlFormat";
            this.radioButton_HighLvlFormat.TabStop = true;
            this.radioButton_HighLvlFormat.UseVisualStyleBackColor = true;
            this.radioButton_HighLvlFormat.CheckedChanged += new System.EventHandler(this.radioButton_HighLvlFormat_CheckedChanged);
            // 
            // groupBox_scrambleSettings
            // 
            this.groupBox_scrambleSettings.Controls.Add(this.textBox_IDEPScramble);
            this.groupBox_scrambleSettings.Controls.Add(this.textBox_BBTScramble);
            this.groupBox_scrambleSettings.Controls.Add(this.label14);
            this.groupBox_scrambleSettings.Controls.Add(this.label11);
            this.groupBox_scrambleSettings.Controls.Add(this.label_ScrambleType);
            this.groupBox_scrambleSettings.Controls.Add(this.comboBox_ScrambleType);
            resources.ApplyResources(this.groupBox_scrambleSettings, "groupBox_scrambleSettings");
            this.groupBox_scrambleSettings.Name = "groupBox_scrambleSettings";
            this.groupBox_scrambleSettings.TabStop = false;
            // 
            // textBox_IDEPScramble
            // 
            resources.ApplyResources(this.textBox_IDEPScramble, "textBox_IDEPScramble");
            this.textBox_IDEPScramble.Name = "textBox_IDEPScramble";
            // 
            // textBox_BBTScramble
            // 
            resources.ApplyResources(this.textBox_BBTScramble, "textBox_BBTScramble");
            this.textBox_BBTScramble.Name = "textBox_BBTScramble";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label_ScrambleType
            // 
            resources.ApplyResources(this.label_ScrambleType, "label_ScrambleType");
            this.label_ScrambleType.Name = "label_ScrambleType";
            // 
            // comboBox_ScrambleType
            // 
            this.comboBox_ScrambleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_ScrambleType, "comboBox_ScrambleType");
            this.comboBox_ScrambleType.FormattingEnabled = true;
            this.comboBox_ScrambleType.Items.AddRange(new object[] {
            resources.GetString("comboBox_ScrambleType.Items"),
            resources.GetString("comboBox_ScrambleType.Items1"),
            resources.GetString("comboBox_ScrambleType.Items2")});
            this.comboBox_ScrambleType.Name = "comboBox_ScrambleType";
            // 
            // groupBox_LEDSetting
            // 
            this.groupBox_LEDSetting.Controls.Add(this.label_LEDSettingType);
            this.groupBox_LEDSetting.Controls.Add(this.comboBox_LEDSettingType);
            this.groupBox_LEDSetting.Controls.Add(this.label_LEDReady);
            this.groupBox_LEDSetting.Controls.Add(this.comboBox_LEDReadyState);
            this.groupBox_LEDSetting.Controls.Add(this.comboBox_LEDMPDoneState);
            this.groupBox_LEDSetting.Controls.Add(this.comboBox_LEDDuringMPState);
            this.groupBox_LEDSetting.Controls.Add(this.label1_LEDDone);
            this.groupBox_LEDSetting.Controls.Add(this.label_LEDDuring);
            resources.ApplyResources(this.groupBox_LEDSetting, "groupBox_LEDSetting");
            this.groupBox_LEDSetting.Name = "groupBox_LEDSetting";
            this.groupBox_LEDSetting.TabStop = false;
            // 
            // label_LEDSettingType
            // 
            resources.ApplyResources(this.label_LEDSettingType, "label_LEDSettingType");
            this.label_LEDSettingType.Name = "label_LEDSettingType";
            // 
            // comboBox_LEDSettingType
            // 
            this.comboBox_LEDSettingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_LEDSettingType, "comboBox_LEDSettingType");
            this.comboBox_LEDSettingType.FormattingEnabled = true;
            this.comboBox_LEDSettingType.Items.AddRange(new object[] {
            resources.GetString("comboBox_LEDSettingType.Items"),
            resources.GetString("comboBox_LEDSettingType.Items1")});
            this.comboBox_LEDSettingType.Name = "comboBox_LEDSettingType";
            this.comboBox_LEDSettingType.SelectedIndexChanged += new System.EventHandler(this.comboBox_LEDSettingType_SelectedIndexChanged);
            // 
            // label_LEDReady
            // 
            resources.ApplyResources(this.label_LEDReady, "label_LEDReady");
            this.label_LEDReady.Name = "label_LEDReady";
            // 
            // comboBox_LEDReadyState
            // 
            this.comboBox_LEDReadyState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_LEDReadyState, "comboBox_LEDReadyState");
            this.comboBox_LEDReadyState.FormattingEnabled = true;
            this.comboBox_LEDReadyState.Items.AddRange(new object[] {
            resources.GetString("comboBox_LEDReadyState.Items"),
            resources.GetString("comboBox_LEDReadyState.Items1"),
            resources.GetString("comboBox_LEDReadyState.Items2"),
            resources.GetString("comboBox_LEDReadyState.Items3"),
            resources.GetString("comboBox_LEDReadyState.Items4"),
            resources.GetString("comboBox_LEDReadyState.Items5")});
            this.comboBox_LEDReadyState.Name = "comboBox_LEDReadyState";
            // 
            // comboBox_LEDMPDoneState
            // 
            this.comboBox_LEDMPDoneState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_LEDMPDoneState, "comboBox_LEDMPDoneState");
            this.comboBox_LEDMPDoneState.FormattingEnabled = true;
            this.comboBox_LEDMPDoneState.Items.AddRange(new object[] {
            resources.GetString("comboBox_LEDMPDoneState.Items"),
            resources.GetString("comboBox_LEDMPDoneState.Items1"),
            resources.GetString("comboBox_LEDMPDoneState.Items2"),
            resources.GetString("comboBox_LEDMPDoneState.Items3"),
            resources.GetString("comboBox_LEDMPDoneState.Items4"),
            resources.GetString("comboBox_LEDMPDoneState.Items5")});
            this.comboBox_LEDMPDoneState.Name = "comboBox_LEDMPDoneState";
            // 
            // comboBox_LEDDuringMPState
            // 
            this.comboBox_LEDDuringMPState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_LEDDuringMPState, "comboBox_LEDDuringMPState");
            this.comboBox_LEDDuringMPState.FormattingEnabled = true;
            this.comboBox_LEDDuringMPState.Items.AddRange(new object[] {
            resources.GetString("comboBox_LEDDuringMPState.Items"),
            resources.GetString("comboBox_LEDDuringMPState.Items1"),
            resources.GetString("comboBox_LEDDuringMPState.Items2"),
            resources.GetString("comboBox_LEDDuringMPState.Items3"),
            resources.GetString("comboBox_LEDDuringMPState.Items4"),
            resources.GetString("comboBox_LEDDuringMPState.Items5")});
            this.comboBox_LEDDuringMPState.Name = "comboBox_LEDDuringMPState";
            // 
            // label1_LEDDone
            // 
            resources.ApplyResources(this.label1_LEDDone, "label1_LEDDone");
            this.label1_LEDDone.Name = "label1_LEDDone";
            // 
            // label_LEDDuring
            // 
            resources.ApplyResources(this.label_LEDDuring, "label_LEDDuring");
            this.label_LEDDuring.Name = "label_LEDDuring";
            // 
            // groupBox_FileSystemSetting
            // 
            this.groupBox_FileSystemSetting.Controls.Add(this.checkBox_isEnableFormatDisk);
            this.groupBox_FileSystemSetting.Controls.Add(this.button_MF_Preload);
            this.groupBox_FileSystemSetting.Controls.Add(this.textBox_PreloadPath);
            this.groupBox_FileSystemSetting.Controls.Add(this.checkBox_Preload);
            this.groupBox_FileSystemSetting.Controls.Add(this.label12);
            this.groupBox_FileSystemSetting.Controls.Add(this.textBox_DiskLabel);
            this.groupBox_FileSystemSetting.Controls.Add(this.label_FSSDiskLabel);
            this.groupBox_FileSystemSetting.Controls.Add(this.comboBox_FileSystemType);
            resources.ApplyResources(this.groupBox_FileSystemSetting, "groupBox_FileSystemSetting");
            this.groupBox_FileSystemSetting.Name = "groupBox_FileSystemSetting";
            this.groupBox_FileSystemSetting.TabStop = false;
            // 
            // checkBox_isEnableFormatDisk
            // 
            resources.ApplyResources(this.checkBox_isEnableFormatDisk, "checkBox_isEnableFormatDisk");
            this.checkBox_isEnableFormatDisk.Name = "checkBox_isEnableFormatDisk";
            this.checkBox_isEnableFormatDisk.UseVisualStyleBackColor = true;
            this.checkBox_isEnableFormatDisk.CheckedChanged += new System.EventHandler(this.checkBox_isEnableFormatDisk_CheckedChanged);
            // 
            // button_MF_Preload
            // 
            resources.ApplyResources(this.button_MF_Preload, "button_MF_Preload");
            this.button_MF_Preload.Name = "button_MF_Preload";
            this.button_MF_Preload.UseVisualStyleBackColor = true;
            this.button_MF_Preload.Click += new System.EventHandler(this.button_MF_Preload_Click);
            // 
            // textBox_PreloadPath
            // 
            resources.ApplyResources(this.textBox_PreloadPath, "textBox_PreloadPath");
            this.textBox_PreloadPath.Name = "textBox_PreloadPath";
            // 
            // checkBox_Preload
            // 
            resources.ApplyResources(this.checkBox_Preload, "checkBox_Preload");
            this.checkBox_Preload.Name = "checkBox_Preload";
            this.checkBox_Preload.UseVisualStyleBackColor = true;
            this.checkBox_Preload.CheckedChanged += new System.EventHandler(this.checkBox_MF_Preload_CheckedChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // textBox_DiskLabel
            // 
            resources.ApplyResources(this.textBox_DiskLabel, "textBox_DiskLabel");
            this.textBox_DiskLabel.Name = "textBox_DiskLabel";
            // 
            // label_FSSDiskLabel
            // 
            resources.ApplyResources(this.label_FSSDiskLabel, "label_FSSDiskLabel");
            this.label_FSSDiskLabel.Name = "label_FSSDiskLabel";
            // 
            // comboBox_FileSystemType
            // 
            this.comboBox_FileSystemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_FileSystemType, "comboBox_FileSystemType");
            this.comboBox_FileSystemType.FormattingEnabled = true;
            this.comboBox_FileSystemType.Items.AddRange(new object[] {
            resources.GetString("comboBox_FileSystemType.Items")});
            this.comboBox_FileSystemType.Name = "comboBox_FileSystemType";
            // 
            // tabPage_USB
            // 
            this.tabPage_USB.Controls.Add(this.groupBox_USBInquiry);
            this.tabPage_USB.Controls.Add(this.groupBox_USBSerialNum);
            this.tabPage_USB.Controls.Add(this.groupBox_USBDesc);
            resources.ApplyResources(this.tabPage_USB, "tabPage_USB");
            this.tabPage_USB.Name = "tabPage_USB";
            this.tabPage_USB.UseVisualStyleBackColor = true;
            // 
            // groupBox_USBInquiry
            // 
            this.groupBox_USBInquiry.Controls.Add(this.comboBox_InquiryMaxPower);
            this.groupBox_USBInquiry.Controls.Add(this.label_USB_MAXPower);
            this.groupBox_USBInquiry.Controls.Add(this.label22);
            this.groupBox_USBInquiry.Controls.Add(this.label_USB_VendorName);
            this.groupBox_USBInquiry.Controls.Add(this.textBox_InquiryVendorName);
            this.groupBox_USBInquiry.Controls.Add(this.label20);
            this.groupBox_USBInquiry.Controls.Add(this.label_USB_Inqu_ProductName);
            this.groupBox_USBInquiry.Controls.Add(this.textBox_InquiryProductName);
            resources.ApplyResources(this.groupBox_USBInquiry, "groupBox_USBInquiry");
            this.groupBox_USBInquiry.Name = "groupBox_USBInquiry";
            this.groupBox_USBInquiry.TabStop = false;
            // 
            // comboBox_InquiryMaxPower
            // 
            resources.ApplyResources(this.comboBox_InquiryMaxPower, "comboBox_InquiryMaxPower");
            this.comboBox_InquiryMaxPower.FormattingEnabled = true;
            this.comboBox_InquiryMaxPower.Items.AddRange(new object[] {
            resources.GetString("comboBox_InquiryMaxPower.Items"),
            resources.GetString("comboBox_InquiryMaxPower.Items1"),
            resources.GetString("comboBox_InquiryMaxPower.Items2"),
            resources.GetString("comboBox_InquiryMaxPower.Items3"),
            resources.GetString("comboBox_InquiryMaxPower.Items4")});
            this.comboBox_InquiryMaxPower.Name = "comboBox_InquiryMaxPower";
            // 
            // label_USB_MAXPower
            // 
            resources.ApplyResources(this.label_USB_MAXPower, "label_USB_MAXPower");
            this.label_USB_MAXPower.Name = "label_USB_MAXPower";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label_USB_VendorName
            // 
            resources.ApplyResources(this.label_USB_VendorName, "label_USB_VendorName");
            this.label_USB_VendorName.Name = "label_USB_VendorName";
            // 
            // textBox_InquiryVendorName
            // 
            resources.ApplyResources(this.textBox_InquiryVendorName, "textBox_InquiryVendorName");
            this.textBox_InquiryVendorName.Name = "textBox_InquiryVendorName";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label_USB_Inqu_ProductName
            // 
            resources.ApplyResources(this.label_USB_Inqu_ProductName, "label_USB_Inqu_ProductName");
            this.label_USB_Inqu_ProductName.Name = "label_USB_Inqu_ProductName";
            // 
            // textBox_InquiryProductName
            // 
            resources.ApplyResources(this.textBox_InquiryProductName, "textBox_InquiryProductName");
            this.textBox_InquiryProductName.Name = "textBox_InquiryProductName";
            // 
            // groupBox_USBSerialNum
            // 
            this.groupBox_USBSerialNum.Controls.Add(this.label_SNLeft);
            this.groupBox_USBSerialNum.Controls.Add(this.comboBox_SNLength);
            this.groupBox_USBSerialNum.Controls.Add(this.textBox_SNMask);
            this.groupBox_USBSerialNum.Controls.Add(this.textBox_SNEnd);
            this.groupBox_USBSerialNum.Controls.Add(this.label26);
            this.groupBox_USBSerialNum.Controls.Add(this.label_SerialNumberEnd);
            this.groupBox_USBSerialNum.Controls.Add(this.label_SerialNumberBegin);
            this.groupBox_USBSerialNum.Controls.Add(this.textBox_SNBegin);
            this.groupBox_USBSerialNum.Controls.Add(this.label_serial_number_gen_type);
            this.groupBox_USBSerialNum.Controls.Add(this.label13);
            this.groupBox_USBSerialNum.Controls.Add(this.comboBox_SNGenerateMethod);
            resources.ApplyResources(this.groupBox_USBSerialNum, "groupBox_USBSerialNum");
            this.groupBox_USBSerialNum.Name = "groupBox_USBSerialNum";
            this.groupBox_USBSerialNum.TabStop = false;
            // 
            // label_SNLeft
            // 
            resources.ApplyResources(this.label_SNLeft, "label_SNLeft");
            this.label_SNLeft.Name = "label_SNLeft";
            // 
            // comboBox_SNLength
            // 
            this.comboBox_SNLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_SNLength, "comboBox_SNLength");
            this.comboBox_SNLength.FormattingEnabled = true;
            this.comboBox_SNLength.Items.AddRange(new object[] {
            resources.GetString("comboBox_SNLength.Items"),
            resources.GetString("comboBox_SNLength.Items1"),
            resources.GetString("comboBox_SNLength.Items2"),
            resources.GetString("comboBox_SNLength.Items3"),
            resources.GetString("comboBox_SNLength.Items4"),
            resources.GetString("comboBox_SNLength.Items5"),
            resources.GetString("comboBox_SNLength.Items6"),
            resources.GetString("comboBox_SNLength.Items7"),
            resources.GetString("comboBox_SNLength.Items8"),
            resources.GetString("comboBox_SNLength.Items9"),
            resources.GetString("comboBox_SNLength.Items10"),
            resources.GetString("comboBox_SNLength.Items11"),
            resources.GetString("comboBox_SNLength.Items12"),
            resources.GetString("comboBox_SNLength.Items13"),
            resources.GetString("comboBox_SNLength.Items14"),
            resources.GetString("comboBox_SNLength.Items15"),
            resources.GetString("comboBox_SNLength.Items16"),
            resources.GetString("comboBox_SNLength.Items17"),
            resources.GetString("comboBox_SNLength.Items18"),
            resources.GetString("comboBox_SNLength.Items19")});
            this.comboBox_SNLength.Name = "comboBox_SNLength";
            this.comboBox_SNLength.SelectedIndexChanged += new System.EventHandler(this.comboBox_SNLength_SelectedIndexChanged);
            // 
            // textBox_SNMask
            // 
            this.textBox_SNMask.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBox_SNMask, "textBox_SNMask");
            this.textBox_SNMask.Name = "textBox_SNMask";
            this.textBox_SNMask.TextChanged += new System.EventHandler(this.textBox_SNMask_TextChanged);
            this.textBox_SNMask.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_SNMask_KeyPress);
            // 
            // textBox_SNEnd
            // 
            this.textBox_SNEnd.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBox_SNEnd, "textBox_SNEnd");
            this.textBox_SNEnd.Name = "textBox_SNEnd";
            this.textBox_SNEnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_SNEnd_KeyPress);
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label_SerialNumberEnd
            // 
            resources.ApplyResources(this.label_SerialNumberEnd, "label_SerialNumberEnd");
            this.label_SerialNumberEnd.Name = "label_SerialNumberEnd";
            // 
            // label_SerialNumberBegin
            // 
            resources.ApplyResources(this.label_SerialNumberBegin, "label_SerialNumberBegin");
            this.label_SerialNumberBegin.Name = "label_SerialNumberBegin";
            // 
            // textBox_SNBegin
            // 
            this.textBox_SNBegin.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBox_SNBegin, "textBox_SNBegin");
            this.textBox_SNBegin.Name = "textBox_SNBegin";
            this.textBox_SNBegin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_SNBegin_KeyPress);
            // 
            // label_serial_number_gen_type
            // 
            resources.ApplyResources(this.label_serial_number_gen_type, "label_serial_number_gen_type");
            this.label_serial_number_gen_type.Name = "label_serial_number_gen_type";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // comboBox_SNGenerateMethod
            // 
            this.comboBox_SNGenerateMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_SNGenerateMethod, "comboBox_SNGenerateMethod");
            this.comboBox_SNGenerateMethod.FormattingEnabled = true;
            this.comboBox_SNGenerateMethod.Items.AddRange(new object[] {
            resources.GetString("comboBox_SNGenerateMethod.Items"),
            resources.GetString("comboBox_SNGenerateMethod.Items1"),
            resources.GetString("comboBox_SNGenerateMethod.Items2"),
            resources.GetString("comboBox_SNGenerateMethod.Items3")});
            this.comboBox_SNGenerateMethod.Name = "comboBox_SNGenerateMethod";
            this.comboBox_SNGenerateMethod.SelectedIndexChanged += new System.EventHandler(this.comboBox_SNGenerateMethod_SelectedIndexChanged);
            // 
            // groupBox_USBDesc
            // 
            this.groupBox_USBDesc.Controls.Add(this.label21);
            this.groupBox_USBDesc.Controls.Add(this.label17);
            this.groupBox_USBDesc.Controls.Add(this.label_USB_VID);
            this.groupBox_USBDesc.Controls.Add(this.label_USB_ManufactoryName);
            this.groupBox_USBDesc.Controls.Add(this.textBox_DescManufacName);
            this.groupBox_USBDesc.Controls.Add(this.textBox_DescVID);
            this.groupBox_USBDesc.Controls.Add(this.label_USB_PID);
            this.groupBox_USBDesc.Controls.Add(this.textBox_DescPID);
            this.groupBox_USBDesc.Controls.Add(this.label_USB_Desc_ProductName);
            this.groupBox_USBDesc.Controls.Add(this.textBox_DescProductName);
            resources.ApplyResources(this.groupBox_USBDesc, "groupBox_USBDesc");
            this.groupBox_USBDesc.Name = "groupBox_USBDesc";
            this.groupBox_USBDesc.TabStop = false;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label_USB_VID
            // 
            resources.ApplyResources(this.label_USB_VID, "label_USB_VID");
            this.label_USB_VID.Name = "label_USB_VID";
            // 
            // label_USB_ManufactoryName
            // 
            resources.ApplyResources(this.label_USB_ManufactoryName, "label_USB_ManufactoryName");
            this.label_USB_ManufactoryName.Name = "label_USB_ManufactoryName";
            // 
            // textBox_DescManufacName
            // 
            resources.ApplyResources(this.textBox_DescManufacName, "textBox_DescManufacName");
            this.textBox_DescManufacName.Name = "textBox_DescManufacName";
            // 
            // textBox_DescVID
            // 
            resources.ApplyResources(this.textBox_DescVID, "textBox_DescVID");
            this.textBox_DescVID.Name = "textBox_DescVID";
            // 
            // label_USB_PID
            // 
            resources.ApplyResources(this.label_USB_PID, "label_USB_PID");
            this.label_USB_PID.Name = "label_USB_PID";
            // 
            // textBox_DescPID
            // 
            resources.ApplyResources(this.textBox_DescPID, "textBox_DescPID");
            this.textBox_DescPID.Name = "textBox_DescPID";
            // 
            // label_USB_Desc_ProductName
            // 
            resources.ApplyResources(this.label_USB_Desc_ProductName, "label_USB_Desc_ProductName");
            this.label_USB_Desc_ProductName.Name = "label_USB_Desc_ProductName";
            // 
            // textBox_DescProductName
            // 
            resources.ApplyResources(this.textBox_DescProductName, "textBox_DescProductName");
            this.textBox_DescProductName.Name = "textBox_DescProductName";
            // 
            // tabPage_PM
            // 
            this.tabPage_PM.Controls.Add(this.groupBox_PMInfo);
            this.tabPage_PM.Controls.Add(this.groupBox_PMMenu);
            this.tabPage_PM.Controls.Add(this.groupBox_PMState);
            this.tabPage_PM.Controls.Add(this.groupBox_PMBasicSetting);
            resources.ApplyResources(this.tabPage_PM, "tabPage_PM");
            this.tabPage_PM.Name = "tabPage_PM";
            this.tabPage_PM.UseVisualStyleBackColor = true;
            // 
            // groupBox_PMInfo
            // 
            this.groupBox_PMInfo.Controls.Add(this.textBox_PortMappingMainInfo);
            resources.ApplyResources(this.groupBox_PMInfo, "groupBox_PMInfo");
            this.groupBox_PMInfo.Name = "groupBox_PMInfo";
            this.groupBox_PMInfo.TabStop = false;
            // 
            // textBox_PortMappingMainInfo
            // 
            this.textBox_PortMappingMainInfo.BackColor = System.Drawing.Color.White;
            this.textBox_PortMappingMainInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBox_PortMappingMainInfo, "textBox_PortMappingMainInfo");
            this.textBox_PortMappingMainInfo.Name = "textBox_PortMappingMainInfo";
            this.textBox_PortMappingMainInfo.ReadOnly = true;
            // 
            // groupBox_PMMenu
            // 
            this.groupBox_PMMenu.Controls.Add(this.button_LoadPortMappingINI);
            this.groupBox_PMMenu.Controls.Add(this.button_AutoAssignPort);
            this.groupBox_PMMenu.Controls.Add(this.button_ManualAssignPort);
            resources.ApplyResources(this.groupBox_PMMenu, "groupBox_PMMenu");
            this.groupBox_PMMenu.Name = "groupBox_PMMenu";
            this.groupBox_PMMenu.TabStop = false;
            // 
            // button_LoadPortMappingINI
            // 
            resources.ApplyResources(this.button_LoadPortMappingINI, "button_LoadPortMappingINI");
            this.button_LoadPortMappingINI.Name = "button_LoadPortMappingINI";
            this.button_LoadPortMappingINI.UseVisualStyleBackColor = true;
            this.button_LoadPortMappingINI.Click += new System.EventHandler(this.button_LoadPortMappingIni_Click);
            // 
            // button_AutoAssignPort
            // 
            resources.ApplyResources(this.button_AutoAssignPort, "button_AutoAssignPort");
            this.button_AutoAssignPort.Name = "button_AutoAssignPort";
            this.button_AutoAssignPort.UseVisualStyleBackColor = true;
            this.button_AutoAssignPort.Click += new System.EventHandler(this.button_automation_assign_port_Click);
            // 
            // button_ManualAssignPort
            // 
            resources.ApplyResources(this.button_ManualAssignPort, "button_ManualAssignPort");
            this.button_ManualAssignPort.Name = "button_ManualAssignPort";
            this.button_ManualAssignPort.UseVisualStyleBackColor = true;
            this.button_ManualAssignPort.Click += new System.EventHandler(this.button_manual_assign_port_Click);
            // 
            // groupBox_PMState
            // 
            this.groupBox_PMState.Controls.Add(this.checkedListBox_PortMappingList);
            resources.ApplyResources(this.groupBox_PMState, "groupBox_PMState");
            this.groupBox_PMState.Name = "groupBox_PMState";
            this.groupBox_PMState.TabStop = false;
            // 
            // checkedListBox_PortMappingList
            // 
            this.checkedListBox_PortMappingList.CausesValidation = false;
            resources.ApplyResources(this.checkedListBox_PortMappingList, "checkedListBox_PortMappingList");
            this.checkedListBox_PortMappingList.FormattingEnabled = true;
            this.checkedListBox_PortMappingList.Items.AddRange(new object[] {
            resources.GetString("checkedListBox_PortMappingList.Items"),
            resources.GetString("checkedListBox_PortMappingList.Items1"),
            resources.GetString("checkedListBox_PortMappingList.Items2"),
            resources.GetString("checkedListBox_PortMappingList.Items3"),
            resources.GetString("checkedListBox_PortMappingList.Items4"),
            resources.GetString("checkedListBox_PortMappingList.Items5"),
            resources.GetString("checkedListBox_PortMappingList.Items6"),
            resources.GetString("checkedListBox_PortMappingList.Items7"),
            resources.GetString("checkedListBox_PortMappingList.Items8"),
            resources.GetString("checkedListBox_PortMappingList.Items9"),
            resources.GetString("checkedListBox_PortMappingList.Items10"),
            resources.GetString("checkedListBox_PortMappingList.Items11"),
            resources.GetString("checkedListBox_PortMappingList.Items12"),
            resources.GetString("checkedListBox_PortMappingList.Items13"),
            resources.GetString("checkedListBox_PortMappingList.Items14"),
            resources.GetString("checkedListBox_PortMappingList.Items15"),
            resources.GetString("checkedListBox_PortMappingList.Items16"),
            resources.GetString("checkedListBox_PortMappingList.Items17"),
            resources.GetString("checkedListBox_PortMappingList.Items18"),
            resources.GetString("checkedListBox_PortMappingList.Items19"),
            resources.GetString("checkedListBox_PortMappingList.Items20"),
            resources.GetString("checkedListBox_PortMappingList.Items21"),
            resources.GetString("checkedListBox_PortMappingList.Items22"),
            resources.GetString("checkedListBox_PortMappingList.Items23"),
            resources.GetString("checkedListBox_PortMappingList.Items24"),
            resources.GetString("checkedListBox_PortMappingList.Items25"),
            resources.GetString("checkedListBox_PortMappingList.Items26"),
            resources.GetString("checkedListBox_PortMappingList.Items27"),
            resources.GetString("checkedListBox_PortMappingList.Items28"),
            resources.GetString("checkedListBox_PortMappingList.Items29"),
            resources.GetString("checkedListBox_PortMappingList.Items30"),
            resources.GetString("checkedListBox_PortMappingList.Items31"),
            resources.GetString("checkedListBox_PortMappingList.Items32"),
            resources.GetString("checkedListBox_PortMappingList.Items33"),
            resources.GetString("checkedListBox_PortMappingList.Items34"),
            resources.GetString("checkedListBox_PortMappingList.Items35"),
            resources.GetString("checkedListBox_PortMappingList.Items36"),
            resources.GetString("checkedListBox_PortMappingList.Items37"),
            resources.GetString("checkedListBox_PortMappingList.Items38"),
            resources.GetString("checkedListBox_PortMappingList.Items39"),
            resources.GetString("checkedListBox_PortMappingList.Items40"),
            resources.GetString("checkedListBox_PortMappingList.Items41"),
            resources.GetString("checkedListBox_PortMappingList.Items42"),
            resources.GetString("checkedListBox_PortMappingList.Items43"),
            resources.GetString("checkedListBox_PortMappingList.Items44"),
            resources.GetString("checkedListBox_PortMappingList.Items45"),
            resources.GetString("checkedListBox_PortMappingList.Items46"),
            resources.GetString("checkedListBox_PortMappingList.Items47"),
            resources.GetString("checkedListBox_PortMappingList.Items48"),
            resources.GetString("checkedListBox_PortMappingList.Items49"),
            resources.GetString("checkedListBox_PortMappingList.Items50"),
            resources.GetString("checkedListBox_PortMappingList.Items51"),
            resources.GetString("checkedListBox_PortMappingList.Items52"),
            resources.GetString("checkedListBox_PortMappingList.Items53"),
            resources.GetString("checkedListBox_PortMappingList.Items54"),
            resources.GetString("checkedListBox_PortMappingList.Items55"),
            resources.GetString("checkedListBox_PortMappingList.Items56"),
            resources.GetString("checkedListBox_PortMappingList.Items57"),
            resources.GetString("checkedListBox_PortMappingList.Items58"),
            resources.GetString("checkedListBox_PortMappingList.Items59"),
            resources.GetString("checkedListBox_PortMappingList.Items60"),
            resources.GetString("checkedListBox_PortMappingList.Items61"),
            resources.GetString("checkedListBox_PortMappingList.Items62"),
            resources.GetString("checkedListBox_PortMappingList.Items63"),
            resources.GetString("checkedListBox_PortMappingList.Items64"),
            resources.GetString("checkedListBox_PortMappingList.Items65"),
            resources.GetString("checkedListBox_PortMappingList.Items66"),
            resources.GetString("checkedListBox_PortMappingList.Items67"),
            resources.GetString("checkedListBox_PortMappingList.Items68"),
            resources.GetString("checkedListBox_PortMappingList.Items69"),
            resources.GetString("checkedListBox_PortMappingList.Items70"),
            resources.GetString("checkedListBox_PortMappingList.Items71"),
            resources.GetString("checkedListBox_PortMappingList.Items72"),
            resources.GetString("checkedListBox_PortMappingList.Items73"),
            resources.GetString("checkedListBox_PortMappingList.Items74"),
            resources.GetString("checkedListBox_PortMappingList.Items75"),
            resources.GetString("checkedListBox_PortMappingList.Items76"),
            resources.GetString("checkedListBox_PortMappingList.Items77"),
            resources.GetString("checkedListBox_PortMappingList.Items78"),
            resources.GetString("checkedListBox_PortMappingList.Items79"),
            resources.GetString("checkedListBox_PortMappingList.Items80"),
            resources.GetString("checkedListBox_PortMappingList.Items81"),
            resources.GetString("checkedListBox_PortMappingList.Items82"),
            resources.GetString("checkedListBox_PortMappingList.Items83"),
            resources.GetString("checkedListBox_PortMappingList.Items84"),
            resources.GetString("checkedListBox_PortMappingList.Items85"),
            resources.GetString("checkedListBox_PortMappingList.Items86"),
            resources.GetString("checkedListBox_PortMappingList.Items87"),
            resources.GetString("checkedListBox_PortMappingList.Items88"),
            resources.GetString("checkedListBox_PortMappingList.Items89"),
            resources.GetString("checkedListBox_PortMappingList.Items90"),
            resources.GetString("checkedListBox_PortMappingList.Items91"),
            resources.GetString("checkedListBox_PortMappingList.Items92"),
            resources.GetString("checkedListBox_PortMappingList.Items93"),
            resources.GetString("checkedListBox_PortMappingList.Items94"),
            resources.GetString("checkedListBox_PortMappingList.Items95"),
            resources.GetString("checkedListBox_PortMappingList.Items96"),
            resources.GetString("checkedListBox_PortMappingList.Items97"),
            resources.GetString("checkedListBox_PortMappingList.Items98"),
            resources.GetString("checkedListBox_PortMappingList.Items99"),
            resources.GetString("checkedListBox_PortMappingList.Items100"),
            resources.GetString("checkedListBox_PortMappingList.Items101"),
            resources.GetString("checkedListBox_PortMappingList.Items102"),
            resources.GetString("checkedListBox_PortMappingList.Items103"),
            resources.GetString("checkedListBox_PortMappingList.Items104"),
            resources.GetString("checkedListBox_PortMappingList.Items105"),
            resources.GetString("checkedListBox_PortMappingList.Items106"),
            resources.GetString("checkedListBox_PortMappingList.Items107"),
            resources.GetString("checkedListBox_PortMappingList.Items108"),
            resources.GetString("checkedListBox_PortMappingList.Items109"),
            resources.GetString("checkedListBox_PortMappingList.Items110"),
            resources.GetString("checkedListBox_PortMappingList.Items111"),
            resources.GetString("checkedListBox_PortMappingList.Items112"),
            resources.GetString("checkedListBox_PortMappingList.Items113"),
            resources.GetString("checkedListBox_PortMappingList.Items114"),
            resources.GetString("checkedListBox_PortMappingList.Items115"),
            resources.GetString("checkedListBox_PortMappingList.Items116"),
            resources.GetString("checkedListBox_PortMappingList.Items117"),
            resources.GetString("checkedListBox_PortMappingList.Items118"),
            resources.GetString("checkedListBox_PortMappingList.Items119"),
            resources.GetString("checkedListBox_PortMappingList.Items120"),
            resources.GetString("checkedListBox_PortMappingList.Items121"),
            resources.GetString("checkedListBox_PortMappingList.Items122"),
            resources.GetString("checkedListBox_PortMappingList.Items123"),
            resources.GetString("checkedListBox_PortMappingList.Items124"),
            resources.GetString("checkedListBox_PortMappingList.Items125"),
            resources.GetString("checkedListBox_PortMappingList.Items126"),
            resources.GetString("checkedListBox_PortMappingList.Items127")});
            this.checkedListBox_PortMappingList.Name = "checkedListBox_PortMappingList";
            this.checkedListBox_PortMappingList.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.checkedListBox_PortMappingList.ThreeDCheckBoxes = true;
            // 
            // groupBox_PMBasicSetting
            // 
            this.groupBox_PMBasicSetting.Controls.Add(this.checkBox_isEnablePCBMode);
            this.groupBox_PMBasicSetting.Controls.Add(this.label15);
            this.groupBox_PMBasicSetting.Controls.Add(this.comboBox_SBPortOrder);
            this.groupBox_PMBasicSetting.Controls.Add(this.checkBox_isEnableAutoDetect);
            this.groupBox_PMBasicSetting.Controls.Add(this.label7);
            this.groupBox_PMBasicSetting.Controls.Add(this.textBox_PortMappingINIPath);
            this.groupBox_PMBasicSetting.Controls.Add(this.label1);
            this.groupBox_PMBasicSetting.Controls.Add(this.comboBox_AssignPortNumbers);
            this.groupBox_PMBasicSetting.Controls.Add(this.label27);
            this.groupBox_PMBasicSetting.Controls.Add(this.label_MaxPortNumber);
            this.groupBox_PMBasicSetting.Controls.Add(this.comboBox_PortMappingMethod);
            resources.ApplyResources(this.groupBox_PMBasicSetting, "groupBox_PMBasicSetting");
            this.groupBox_PMBasicSetting.Name = "groupBox_PMBasicSetting";
            this.groupBox_PMBasicSetting.TabStop = false;
            // 
            // checkBox_isEnablePCBMode
            // 
            resources.ApplyResources(this.checkBox_isEnablePCBMode, "checkBox_isEnablePCBMode");
            this.checkBox_isEnablePCBMode.Name = "checkBox_isEnablePCBMode";
            this.checkBox_isEnablePCBMode.UseVisualStyleBackColor = true;
            this.checkBox_isEnablePCBMode.CheckedChanged += new System.EventHandler(this.checkBox_isEnablePCBMode_CheckedChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // comboBox_SBPortOrder
            // 
            this.comboBox_SBPortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_SBPortOrder, "comboBox_SBPortOrder");
            this.comboBox_SBPortOrder.FormattingEnabled = true;
            this.comboBox_SBPortOrder.Items.AddRange(new object[] {
            resources.GetString("comboBox_SBPortOrder.Items"),
            resources.GetString("comboBox_SBPortOrder.Items1")});
            this.comboBox_SBPortOrder.Name = "comboBox_SBPortOrder";
            // 
            // checkBox_isEnableAutoDetect
            // 
            resources.ApplyResources(this.checkBox_isEnableAutoDetect, "checkBox_isEnableAutoDetect");
            this.checkBox_isEnableAutoDetect.Name = "checkBox_isEnableAutoDetect";
            this.checkBox_isEnableAutoDetect.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // textBox_PortMappingINIPath
            // 
            resources.ApplyResources(this.textBox_PortMappingINIPath, "textBox_PortMappingINIPath");
            this.textBox_PortMappingINIPath.Name = "textBox_PortMappingINIPath";
            this.textBox_PortMappingINIPath.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBox_AssignPortNumbers
            // 
            this.comboBox_AssignPortNumbers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_AssignPortNumbers, "comboBox_AssignPortNumbers");
            this.comboBox_AssignPortNumbers.FormattingEnabled = true;
            this.comboBox_AssignPortNumbers.Items.AddRange(new object[] {
            resources.GetString("comboBox_AssignPortNumbers.Items"),
            resources.GetString("comboBox_AssignPortNumbers.Items1"),
            resources.GetString("comboBox_AssignPortNumbers.Items2"),
            resources.GetString("comboBox_AssignPortNumbers.Items3"),
            resources.GetString("comboBox_AssignPortNumbers.Items4"),
            resources.GetString("comboBox_AssignPortNumbers.Items5"),
            resources.GetString("comboBox_AssignPortNumbers.Items6"),
            resources.GetString("comboBox_AssignPortNumbers.Items7"),
            resources.GetString("comboBox_AssignPortNumbers.Items8"),
            resources.GetString("comboBox_AssignPortNumbers.Items9"),
            resources.GetString("comboBox_AssignPortNumbers.Items10"),
            resources.GetString("comboBox_AssignPortNumbers.Items11"),
            resources.GetString("comboBox_AssignPortNumbers.Items12"),
            resources.GetString("comboBox_AssignPortNumbers.Items13"),
            resources.GetString("comboBox_AssignPortNumbers.Items14"),
            resources.GetString("comboBox_AssignPortNumbers.Items15"),
            resources.GetString("comboBox_AssignPortNumbers.Items16"),
            resources.GetString("comboBox_AssignPortNumbers.Items17"),
            resources.GetString("comboBox_AssignPortNumbers.Items18"),
            resources.GetString("comboBox_AssignPortNumbers.Items19"),
            resources.GetString("comboBox_AssignPortNumbers.Items20"),
            resources.GetString("comboBox_AssignPortNumbers.Items21"),
            resources.GetString("comboBox_AssignPortNumbers.Items22"),
            resources.GetString("comboBox_AssignPortNumbers.Items23"),
            resources.GetString("comboBox_AssignPortNumbers.Items24"),
            resources.GetString("comboBox_AssignPortNumbers.Items25"),
            resources.GetString("comboBox_AssignPortNumbers.Items26"),
            resources.GetString("comboBox_AssignPortNumbers.Items27"),
            resources.GetString("comboBox_AssignPortNumbers.Items28"),
            resources.GetString("comboBox_AssignPortNumbers.Items29"),
            resources.GetString("comboBox_AssignPortNumbers.Items30"),
            resources.GetString("comboBox_AssignPortNumbers.Items31"),
            resources.GetString("comboBox_AssignPortNumbers.Items32"),
            resources.GetString("comboBox_AssignPortNumbers.Items33"),
            resources.GetString("comboBox_AssignPortNumbers.Items34"),
            resources.GetString("comboBox_AssignPortNumbers.Items35"),
            resources.GetString("comboBox_AssignPortNumbers.Items36"),
            resources.GetString("comboBox_AssignPortNumbers.Items37"),
            resources.GetString("comboBox_AssignPortNumbers.Items38"),
            resources.GetString("comboBox_AssignPortNumbers.Items39"),
            resources.GetString("comboBox_AssignPortNumbers.Items40"),
            resources.GetString("comboBox_AssignPortNumbers.Items41"),
            resources.GetString("comboBox_AssignPortNumbers.Items42"),
            resources.GetString("comboBox_AssignPortNumbers.Items43"),
            resources.GetString("comboBox_AssignPortNumbers.Items44"),
            resources.GetString("comboBox_AssignPortNumbers.Items45"),
            resources.GetString("comboBox_AssignPortNumbers.Items46"),
            resources.GetString("comboBox_AssignPortNumbers.Items47"),
            resources.GetString("comboBox_AssignPortNumbers.Items48"),
            resources.GetString("comboBox_AssignPortNumbers.Items49"),
            resources.GetString("comboBox_AssignPortNumbers.Items50"),
            resources.GetString("comboBox_AssignPortNumbers.Items51"),
            resources.GetString("comboBox_AssignPortNumbers.Items52"),
            resources.GetString("comboBox_AssignPortNumbers.Items53"),
            resources.GetString("comboBox_AssignPortNumbers.Items54"),
            resources.GetString("comboBox_AssignPortNumbers.Items55"),
            resources.GetString("comboBox_AssignPortNumbers.Items56"),
            resources.GetString("comboBox_AssignPortNumbers.Items57"),
            resources.GetString("comboBox_AssignPortNumbers.Items58"),
            resources.GetString("comboBox_AssignPortNumbers.Items59"),
            resources.GetString("comboBox_AssignPortNumbers.Items60"),
            resources.GetString("comboBox_AssignPortNumbers.Items61"),
            resources.GetString("comboBox_AssignPortNumbers.Items62"),
            resources.GetString("comboBox_AssignPortNumbers.Items63"),
            resources.GetString("comboBox_AssignPortNumbers.Items64"),
            resources.GetString("comboBox_AssignPortNumbers.Items65"),
            resources.GetString("comboBox_AssignPortNumbers.Items66"),
            resources.GetString("comboBox_AssignPortNumbers.Items67"),
            resources.GetString("comboBox_AssignPortNumbers.Items68"),
            resources.GetString("comboBox_AssignPortNumbers.Items69"),
            resources.GetString("comboBox_AssignPortNumbers.Items70"),
            resources.GetString("comboBox_AssignPortNumbers.Items71"),
            resources.GetString("comboBox_AssignPortNumbers.Items72"),
            resources.GetString("comboBox_AssignPortNumbers.Items73"),
            resources.GetString("comboBox_AssignPortNumbers.Items74"),
            resources.GetString("comboBox_AssignPortNumbers.Items75"),
            resources.GetString("comboBox_AssignPortNumbers.Items76"),
            resources.GetString("comboBox_AssignPortNumbers.Items77"),
            resources.GetString("comboBox_AssignPortNumbers.Items78"),
            resources.GetString("comboBox_AssignPortNumbers.Items79"),
            resources.GetString("comboBox_AssignPortNumbers.Items80"),
            resources.GetString("comboBox_AssignPortNumbers.Items81"),
            resources.GetString("comboBox_AssignPortNumbers.Items82"),
            resources.GetString("comboBox_AssignPortNumbers.Items83"),
            resources.GetString("comboBox_AssignPortNumbers.Items84"),
            resources.GetString("comboBox_AssignPortNumbers.Items85"),
            resources.GetString("comboBox_AssignPortNumbers.Items86"),
            resources.GetString("comboBox_AssignPortNumbers.Items87"),
            resources.GetString("comboBox_AssignPortNumbers.Items88"),
            resources.GetString("comboBox_AssignPortNumbers.Items89"),
            resources.GetString("comboBox_AssignPortNumbers.Items90"),
            resources.GetString("comboBox_AssignPortNumbers.Items91"),
            resources.GetString("comboBox_AssignPortNumbers.Items92"),
            resources.GetString("comboBox_AssignPortNumbers.Items93"),
            resources.GetString("comboBox_AssignPortNumbers.Items94"),
            resources.GetString("comboBox_AssignPortNumbers.Items95"),
            resources.GetString("comboBox_AssignPortNumbers.Items96"),
            resources.GetString("comboBox_AssignPortNumbers.Items97"),
            resources.GetString("comboBox_AssignPortNumbers.Items98"),
            resources.GetString("comboBox_AssignPortNumbers.Items99"),
            resources.GetString("comboBox_AssignPortNumbers.Items100"),
            resources.GetString("comboBox_AssignPortNumbers.Items101"),
            resources.GetString("comboBox_AssignPortNumbers.Items102"),
            resources.GetString("comboBox_AssignPortNumbers.Items103"),
            resources.GetString("comboBox_AssignPortNumbers.Items104"),
            resources.GetString("comboBox_AssignPortNumbers.Items105"),
            resources.GetString("comboBox_AssignPortNumbers.Items106"),
            resources.GetString("comboBox_AssignPortNumbers.Items107"),
            resources.GetString("comboBox_AssignPortNumbers.Items108"),
            resources.GetString("comboBox_AssignPortNumbers.Items109"),
            resources.GetString("comboBox_AssignPortNumbers.Items110"),
            resources.GetString("comboBox_AssignPortNumbers.Items111"),
            resources.GetString("comboBox_AssignPortNumbers.Items112"),
            resources.GetString("comboBox_AssignPortNumbers.Items113"),
            resources.GetString("comboBox_AssignPortNumbers.Items114"),
            resources.GetString("comboBox_AssignPortNumbers.Items115"),
            resources.GetString("comboBox_AssignPortNumbers.Items116"),
            resources.GetString("comboBox_AssignPortNumbers.Items117"),
            resources.GetString("comboBox_AssignPortNumbers.Items118"),
            resources.GetString("comboBox_AssignPortNumbers.Items119"),
            resources.GetString("comboBox_AssignPortNumbers.Items120"),
            resources.GetString("comboBox_AssignPortNumbers.Items121"),
            resources.GetString("comboBox_AssignPortNumbers.Items122"),
            resources.GetString("comboBox_AssignPortNumbers.Items123"),
            resources.GetString("comboBox_AssignPortNumbers.Items124"),
            resources.GetString("comboBox_AssignPortNumbers.Items125"),
            resources.GetString("comboBox_AssignPortNumbers.Items126"),
            resources.GetString("comboBox_AssignPortNumbers.Items127")});
            this.comboBox_AssignPortNumbers.Name = "comboBox_AssignPortNumbers";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label_MaxPortNumber
            // 
            resources.ApplyResources(this.label_MaxPortNumber, "label_MaxPortNumber");
            this.label_MaxPortNumber.Name = "label_MaxPortNumber";
            // 
            // comboBox_PortMappingMethod
            // 
            this.comboBox_PortMappingMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_PortMappingMethod, "comboBox_PortMappingMethod");
            this.comboBox_PortMappingMethod.FormattingEnabled = true;
            this.comboBox_PortMappingMethod.Items.AddRange(new object[] {
            resources.GetString("comboBox_PortMappingMethod.Items"),
            resources.GetString("comboBox_PortMappingMethod.Items1"),
            resources.GetString("comboBox_PortMappingMethod.Items2")});
            this.comboBox_PortMappingMethod.Name = "comboBox_PortMappingMethod";
            this.comboBox_PortMappingMethod.SelectedIndexChanged += new System.EventHandler(this.comboBox_port_mapping_method_SelectedIndexChanged);
            this.comboBox_PortMappingMethod.DropDownClosed += new System.EventHandler(this.comboBox_PortMappingMethod_DropDownClosed);
            // 
            // tabPage_ManufactureTable
            // 
            this.tabPage_ManufactureTable.Controls.Add(this.groupBox7);
            this.tabPage_ManufactureTable.Controls.Add(this.groupBox5);
            resources.ApplyResources(this.tabPage_ManufactureTable, "tabPage_ManufactureTable");
            this.tabPage_ManufactureTable.Name = "tabPage_ManufactureTable";
            this.tabPage_ManufactureTable.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.textBox_MFCCName14);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen14);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC14);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext14);
            this.groupBox7.Controls.Add(this.textBox_MFCCName13);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen13);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC13);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext13);
            this.groupBox7.Controls.Add(this.textBox_MFCCName12);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen12);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC12);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext12);
            this.groupBox7.Controls.Add(this.textBox_MFCCName11);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen11);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC11);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext11);
            this.groupBox7.Controls.Add(this.textBox_MFCCName10);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen10);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC10);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext10);
            this.groupBox7.Controls.Add(this.textBox_MFCCName09);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen09);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC09);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext09);
            this.groupBox7.Controls.Add(this.textBox_MFCCName08);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen08);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC08);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext08);
            this.groupBox7.Controls.Add(this.textBox_MFCCName07);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen07);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC07);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext07);
            this.groupBox7.Controls.Add(this.textBox_MFCCName06);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen06);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC06);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext06);
            this.groupBox7.Controls.Add(this.textBox_MFCCName05);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen05);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC05);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext05);
            this.groupBox7.Controls.Add(this.textBox_MFCCName04);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen04);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC04);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext04);
            this.groupBox7.Controls.Add(this.textBox_MFCCName03);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen03);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC03);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext03);
            this.groupBox7.Controls.Add(this.textBox_MFCCName02);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen02);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC02);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext02);
            this.groupBox7.Controls.Add(this.textBox_MFCCName01);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen01);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC01);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext01);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.label10);
            this.groupBox7.Controls.Add(this.label8);
            this.groupBox7.Controls.Add(this.textBox_MFCCName00);
            this.groupBox7.Controls.Add(this.comboBox_MFCCLen00);
            this.groupBox7.Controls.Add(this.checkBox_IsEnableMFCC00);
            this.groupBox7.Controls.Add(this.textBox_MFCCContext00);
            this.groupBox7.Controls.Add(this.label_LeftBytes);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // textBox_MFCCName14
            // 
            resources.ApplyResources(this.textBox_MFCCName14, "textBox_MFCCName14");
            this.textBox_MFCCName14.Name = "textBox_MFCCName14";
            // 
            // comboBox_MFCCLen14
            // 
            resources.ApplyResources(this.comboBox_MFCCLen14, "comboBox_MFCCLen14");
            this.comboBox_MFCCLen14.FormattingEnabled = true;
        }

        #endregion
    }
}
