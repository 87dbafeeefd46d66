/*
 * Copies the settings held in the UISetting option groups (ManufactureOption, USBOption,
 * USBPortMappingOption, ManufactureTableSetting and SortingResultUI) into the controls of the
 * settings form, then decides which controls are shown or usable. UpdateUIContainer does the whole
 * refresh and, partway through, calls UpdateManufactureUints to fill the platform number and the
 * fifteen manufacture table columns. Data flows from the settings into the controls, with two
 * exceptions. The settings are written back only when the CE selection index is rejected, and when
 * PCB mode forces auto-detection off. Many enable rules read checkboxes that were filled just
 * before them, so the order of the assignments matters. The refresh ends by clearing
 * isFirstTimeEnter.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Linq;


using UISetting;
using CommonSetting;

namespace MelteRio
{
    public partial class FormUISetting : Form
    {
        /// <summary>
        /// Fills every control from the current settings and derives enabled and visible states
        /// from them, so it must run on the UI thread. Many settings are used directly as
        /// SelectedIndex positions. WinForms throws when such a position is past the last item, and
        /// only the CE selection below catches that.
        /// </summary>
        public void UpdateUIContainer()
        {
            #region Tab Page
            // Engineering mode only shows or hides these five controls and does not touch their
            // Enabled state. The NF sorting block below sets Enabled for the load-NF-table radio.
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                label_EngineeringMode.Visible = true;
                radioButton_LoadNFTable.Visible = true;
                radioButton_EraseNFOnly.Visible = true;
                label_eraseMethod.Visible = true;
                comboBox_EraseMethod.Visible = true;
            }
            else
            {
                label_EngineeringMode.Visible = false;
                radioButton_LoadNFTable.Visible = false;
                radioButton_EraseNFOnly.Visible = false;
                label_eraseMethod.Visible = false;
                comboBox_EraseMethod.Visible = false;    
            }

            // The erase method index is applied even while its combo is hidden, so the stored
            // value is kept when engineering mode is off.
            checkBox_EnableModifyFWForm.Checked         = UISetting.ManufactureOption.isEnableModifyFWForm;
            checkBox_ChangeCodeMode.Checked             = UISetting.ManufactureOption.isEnableChangeCodeMode;
            checkBox_HLF_Skip_WLC.Checked               = UISetting.ManufactureOption.isHLFSkipFWWLTable;
            comboBox_EraseMethod.SelectedIndex          = UISetting.ManufactureOption.eraseMethod;

            // Scramble values are shown through ToString, so each text box shows the default text
            // form of the value's type.
            textBox_BBTScramble.Text        = UISetting.ManufactureOption.bbtScramble.ToString();
            textBox_IDEPScramble.Text       = UISetting.ManufactureOption.idepScramble.ToString();
            comboBox_ScrambleType.SelectedIndex = (int)UISetting.ManufactureOption.scrambleType;

            // nfIOClock is given to SelectedItem as is, while the next two values are turned into
            // strings first. SelectedItem selects only an existing item that equals the value, so
            // each value must match the type and text of the items in its combo.
            comboBox_NFIOClock.SelectedItem     = UISetting.ManufactureOption.nfIOClock;
            comboBox_NFIODriving.SelectedItem   = UISetting.ManufactureOption.nfIODriving.ToString();
            comboBox_ExMergeThre.SelectedItem   = UISetting.ManufactureOption.exMergeThre.ToString();



            // These flags are loaded before the enable logic below, which reads the checkboxes
            // rather than the settings.
            checkBox_IsBypassNFStatus.Checked               = UISetting.ManufactureOption.isBypassNFStatus;
            checkBox_IsEnableNFSorting.Checked              = UISetting.ManufactureOption.isEnableNFSorting;
            checkBox_IsEnableFWSelfTest.Checked             = UISetting.ManufactureOption.isEnableFWSelfTest;
            checkBox_IsVerifyFailAutoStop.Checked           = UISetting.ManufactureOption.isVerifyFailAutoStop;
            checkBox_IsAutoFixBB.Checked                    = UISetting.ManufactureOption.isAutoFixBB;
            // fwSelfTestType is cast to int and used as a position, so the order of the combo's
            // items must follow the numeric order of the setting. For example, a value of 2
            // selects the third item.
            comboBox_FWSelfTestType.SelectedIndex           = (int)UISetting.ManufactureOption.fwSelfTestType;
            comboBox_FWSelfTestTimes.SelectedItem           = UISetting.ManufactureOption.fwSelfTestTimes.ToString();
            // nfType is likewise cast to a position in the NF type list.
            comboBox_NFType.SelectedIndex                   = (int)UISetting.ManufactureOption.nfType;

            #region Multi CE Selection
            // Setting SelectedIndex past the last item throws. The catch then falls back to the
            // first item and writes 0 back into nfSelectCE, so the stored setting and the combo
            // agree afterwards.
            try
            {
                comboBox_NFSelectCE.SelectedIndex           = (int)UISetting.ManufactureOption.nfSelectCE;
            }
            catch
            {
                comboBox_NFSelectCE.SelectedIndex           = 0;
                UISetting.ManufactureOption.nfSelectCE   = 0;
            }
            #endregion

            // With NF sorting off, the two format radios, both combos and the load-table radio are
            // greyed out. With it on, all five are enabled first, and the format radios below then
            // refine the two combos.
            if (checkBox_IsEnableNFSorting.Checked)
            {
                radioButton_HighLvlFormat.Enabled           = true;
                radioButton_LowLvlFormat.Enabled            = true;
                comboBox_ECCLimit.Enabled                   = true;
                comboBox_OptiOption.Enabled                 = true;
                radioButton_LoadNFTable.Enabled             = true;
            }
            else
            {
                radioButton_HighLvlFormat.Enabled           = false;
                radioButton_LowLvlFormat.Enabled            = false;
                comboBox_ECCLimit.Enabled                   = false;
                comboBox_OptiOption.Enabled                 = false;
                radioButton_LoadNFTable.Enabled             = false;
            }

            // High-level format turns the ECC limit and optimization combos off again even when
            // sorting enabled them. Low-level format turns them on even when sorting left them
            // off. With neither radio checked, the sorting block's choice stands.
            if (radioButton_HighLvlFormat.Checked)
            {
                comboBox_ECCLimit.Enabled = false;
                comboBox_OptiOption.Enabled = false;
            }
            else if (radioButton_LowLvlFormat.Checked)
            {
                comboBox_ECCLimit.Enabled = true;
                comboBox_OptiOption.Enabled = true;
            }

            // The five self-test option controls can be used only while FW self-test is checked.
            // Their values are loaded either way.
            if (checkBox_IsEnableFWSelfTest.Checked)
            {
                comboBox_FWSelfTestTimes.Enabled            = true;
                checkBox_IsAutoFixBB.Enabled                = true;
                comboBox_FWSelfTestType.Enabled             = true;
                checkBox_IsVerifyFailAutoStop.Enabled       = true;
                comboBox_FWSelfTestTestCapa.Enabled         = true;
            }
            else
            {
                comboBox_FWSelfTestTimes.Enabled            = false;
                checkBox_IsAutoFixBB.Enabled                = false;
                comboBox_FWSelfTestType.Enabled             = false;
                checkBox_IsVerifyFailAutoStop.Enabled       = false;
                comboBox_FWSelfTestTestCapa.Enabled         = false;
            }



            // manufactoryModeIdx checks exactly one of the four mode radios: 0 for low-level
            // format, 1 for high-level, 2 for load NF table and 3 for erase NF only. Every case
            // sets all four radios, so no earlier check is left behind.
            switch (UISetting.ManufactureOption.manufactoryModeIdx)
            {
                case 0:
                    radioButton_LowLvlFormat.Checked = true;
                    radioButton_HighLvlFormat.Checked = false;
                    radioButton_LoadNFTable.Checked = false;
                    radioButton_EraseNFOnly.Checked = false;
                    break;

                case 1:
                    radioButton_LowLvlFormat.Checked = false;
                    radioButton_HighLvlFormat.Checked = true;
                    radioButton_LoadNFTable.Checked = false;
                    radioButton_EraseNFOnly.Checked = false;
                    break;

                case 2:
                    radioButton_LowLvlFormat.Checked = false;
                    radioButton_HighLvlFormat.Checked = false;
                    radioButton_LoadNFTable.Checked = true;
                    radioButton_EraseNFOnly.Checked = false;
                    break;

                case 3:
                    radioButton_LowLvlFormat.Checked = false;
                    radioButton_HighLvlFormat.Checked = false;
                    radioButton_LoadNFTable.Checked = false;
                    radioButton_EraseNFOnly.Checked = true;
                    break;

                // Any other value, for example 5 or -1, lands here and behaves like 0, checking
                // low-level format.
                default:
                    radioButton_LowLvlFormat.Checked = true;
                    radioButton_HighLvlFormat.Checked = false;
                    radioButton_LoadNFTable.Checked = false;
                    radioButton_EraseNFOnly.Checked = false;
                    break;
            }

            // optiOptionIdx 0 checks the auto-capacity radio and 1 checks the bin-capacity radio;
            // any other value changes neither.
            switch (UISetting.ManufactureOption.optiOptionIdx)
            {
                case 0:
                    radioButton_SectorSetupAutoCap.Checked = true;
                    break;

                case 1:
                    radioButton_SectorSetupBinCap.Checked = true;
                    break;
            }
            // The ECC limits are written through Text as decimal strings rather than chosen by
            // index.
            comboBox_ECCLimit.Text = UISetting.ManufactureOption.eccLimit.ToString();
            comboBox_SLCECCLimit.Text = UISetting.ManufactureOption.slcECCLimit.ToString();
            // sectorSetupIdx reassigns both sector radios when it is 0 or 1, so the radio result
            // from optiOptionIdx above stands only for other values. In both cases the custom
            // capacity box stays disabled.
            if (UISetting.ManufactureOption.sectorSetupIdx == 0)
            {
                radioButton_SectorSetupAutoCap.Checked = true;
                radioButton_SectorSetupBinCap.Checked = false;

                // For auto capacity (0) there is nothing to set up from a bin, so the setup button
                // is locked.
                button_ExecBinUISetup.Enabled = false;
                textBox_SectorSetupCustomCapacity.Enabled = false;
            }
            else if (UISetting.ManufactureOption.sectorSetupIdx == 1)
            {
                radioButton_SectorSetupAutoCap.Checked = false;
                radioButton_SectorSetupBinCap.Checked = true;

                // For bin capacity (1) the setup button becomes usable.
                button_ExecBinUISetup.Enabled = true;
                textBox_SectorSetupCustomCapacity.Enabled = false;
            }

            // The same optiOptionIdx that picked a sector radio above also selects the
            // optimization combo's item by position.
            comboBox_OptiOption.SelectedIndex = UISetting.ManufactureOption.optiOptionIdx;

            // The file system type and the LED settings below are positions in their combos' item
            // lists.
            comboBox_FileSystemType.SelectedIndex = UISetting.ManufactureOption.fileSystemTypeIdx;

            // The disk label is copied as is, even when formatting is off and its box will be
            // disabled.
            checkBox_isEnableFormatDisk.Checked     = UISetting.ManufactureOption.isEnableFormatDisk;
            textBox_DiskLabel.Text                  = UISetting.ManufactureOption.diskLabel;

            comboBox_LEDSettingType.SelectedIndex = UISetting.ManufactureOption.ledSettingTypeIdx;
            comboBox_LEDReadyState.SelectedIndex = UISetting.ManufactureOption.ledReadyState;
            comboBox_LEDDuringMPState.SelectedIndex = UISetting.ManufactureOption.ledDuringMPstate;
            comboBox_LEDMPDoneState.SelectedIndex = UISetting.ManufactureOption.ledMPDoneState;

            // Preload is loaded before the format-disk block below, because that block reads the
            // checkbox.
            checkBox_Preload.Checked = UISetting.ManufactureOption.isPreload;
            

            /// after the settings are loaded, update the UI layout
            if (checkBox_isEnableFormatDisk.Checked)
            {
                textBox_DiskLabel.Enabled = true;           /// update the UI layout by checkBox_isEnableFormatDisk's status

                // Preload can be used only while disk formatting is on.
                checkBox_Preload.Enabled = true;
                // When preload is checked, the saved path is shown and its box and button are
                // enabled.
                if (checkBox_Preload.Checked)
                {
                    textBox_PreloadPath.Text = UISetting.ManufactureOption.preloadPath;
                    textBox_PreloadPath.Enabled = true;     /// update layout by checkBox_Preload's status
                    button_MF_Preload.Enabled = true;       /// update layout by checkBox_Preload's status
                }
                else
                {
                    // When preload is unchecked, the path box is emptied and locked together with
                    // its button, so no saved path is shown for an unused option.
                    textBox_PreloadPath.Text = "";
                    textBox_PreloadPath.Enabled = false;     /// update layout by checkBox_Preload's status
                    button_MF_Preload.Enabled = false;       /// update layout by checkBox_Preload's status
                }
                
            }
            else
            {
                // With formatting off, the preload checkbox, path box, button and disk label are
                // all disabled. The path box text is not cleared here, and the preload checkbox
                // keeps its checked state.
                checkBox_Preload.Enabled = false;        
                textBox_PreloadPath.Enabled = false;        /// update layout by checkBox_isEnableFormatDisk's status
                button_MF_Preload.Enabled = false;          /// update layout by checkBox_isEnableFormatDisk's status
                textBox_DiskLabel.Enabled = false;          /// update layout by checkBox_isEnableFormatDisk's status
            }
            

            // nfIOEDO and tlcMergeSetting are cast to int and used as positions in their lists.
            comboBox_NFIOEDO.SelectedIndex       = (int)UISetting.ManufactureOption.nfIOEDO;
            comboBox_TLCMergeSetting.SelectedIndex = (int)UISetting.ManufactureOption.tlcMergeSetting;

            // The merge threshold combo is usable for index 0 or 2 and disabled for index 1. Any
            // other index, such as -1 when nothing is selected, leaves its Enabled state as it
            // was.
            if (comboBox_TLCMergeSetting.SelectedIndex == 0)
            {
                /// TLC Merge
                comboBox_ExMergeThre.Enabled = true;
            }
            else if (comboBox_TLCMergeSetting.SelectedIndex == 1)
            {
                /// TLC Prepare Merge
                comboBox_ExMergeThre.Enabled = false;
            }
            else if (comboBox_TLCMergeSetting.SelectedIndex == 2)
            {
                /// MLC Merge
                comboBox_ExMergeThre.Enabled = true;
            }


            // The test-time selector for the RW speed test is usable only while that test is
            // checked.
            checkBox_IsEnableSpeedRWTest.Checked = UISetting.ManufactureOption.isEnableRWSpeedTest;

            #region 測試UFD RW速度
            if (checkBox_IsEnableSpeedRWTest.Checked)
            {
                comboBox_RWSpeedTestingSelectTT.Enabled = true;
            }
            else
            {
                comboBox_RWSpeedTestingSelectTT.Enabled = false;
            }
            #endregion

            #region 測試UFD MultiCE是否可正確讀寫
            // The block-number combo is usable only while multi-CE read/write testing is checked.
            if (checkBox_IsEnableNFMultiCETesting.Checked)
            {
                comboBox_NFMultiCETestingBlkNumber.Enabled = true;
            }
            else
            {
                comboBox_NFMultiCETestingBlkNumber.Enabled = false;
            }
            #endregion

            #region 測試UFD的RW速度，是否落在Spec內
            // rwTestTimeIdx is cast to a position, while the write and read limits are strings
            // copied into their boxes unchanged.
            comboBox_RWSpeedTestingSelectTT.SelectedIndex   = (int)UISetting.ManufactureOption.rwTestTimeIdx;
            textBox_RWTestWLimit.Text                       = UISetting.ManufactureOption.rwTestWLimit;
            textBox_RWTestRLimit.Text                       = UISetting.ManufactureOption.rwTestRLimit;


            checkBox_IsEnableNFMultiCETesting.Checked       = UISetting.ManufactureOption.isEnableNFMultiCERW;
            // nfMultiCETestingBlkNumber is cast to a position in the block-number list.
            comboBox_NFMultiCETestingBlkNumber.SelectedIndex = (int)UISetting.ManufactureOption.nfMultiCETestingBlkNumber;
            #endregion

            comboBox_FWSelfTestTestCapa.SelectedIndex = UISetting.ManufactureOption.fwSelfTestTestCapa;


            // VID and PID come from their hex-string form, so these boxes show hex text rather
            // than a number. The descriptor and inquiry names are copied as is.
            textBox_DescVID.Text                = UISetting.USBOption.VID_HEX; 
            textBox_DescPID.Text                = UISetting.USBOption.PID_HEX;
            textBox_DescManufacName.Text        = UISetting.USBOption.descManufactoryName;
            textBox_DescProductName.Text        = UISetting.USBOption.descProductName;
            textBox_InquiryVendorName.Text      = UISetting.USBOption.inquiryVendorName;
            textBox_InquiryProductName.Text     = UISetting.USBOption.inquiryProductName;
            // inquiryMaxPower is a position in the max-power list.
            comboBox_InquiryMaxPower.SelectedIndex  = UISetting.USBOption.inquiryMaxPower;


            // The generate method is chosen by position, and the serial number length is written
            // through Text as its decimal string. Begin, end and mask are copied unchanged.
            comboBox_SNGenerateMethod.SelectedIndex = UISetting.USBOption.serialNumberGenerateMethodIdx;
            textBox_SNBegin.Text                = UISetting.USBOption.serialNumberBegin;
            textBox_SNEnd.Text                  = UISetting.USBOption.serialNumberEnd;
            textBox_SNMask.Text                 = UISetting.USBOption.serialNumberMask;
            comboBox_SNLength.Text              = UISetting.USBOption.serialNumberLength.ToString();


            // PCB mode and auto-detection cannot both be on.
            checkBox_isEnablePCBMode.Checked = UISetting.USBPortMappingOption.isEnablePCBMode;

            if (UISetting.USBPortMappingOption.isEnablePCBMode)
            {
                /// PCB mode下不可同時啟動Auto-detection
                UISetting.USBPortMappingOption.isEnableAutoDetect = false;
                // In PCB mode, auto-detect is cleared both in the setting and in the checkbox, and
                // the checkbox is locked. This means just showing the form changes the stored
                // flag.
                checkBox_isEnableAutoDetect.Checked = false;
                checkBox_isEnableAutoDetect.Enabled = false;

            }
            else
            {
                // Without PCB mode, the checkbox shows the stored auto-detect flag and can be
                // edited.
                checkBox_isEnableAutoDetect.Checked = 
                                UISetting.USBPortMappingOption.isEnableAutoDetect;
                checkBox_isEnableAutoDetect.Enabled = true;

            }

            comboBox_PortMappingMethod.SelectedIndex    = UISetting.USBPortMappingOption.portMappingMethodIdx;
            comboBox_SBPortOrder.SelectedIndex          = UISetting.USBPortMappingOption.sbPortOrdering;
            // The combo is zero-based while assignPortNumbers counts ports from 1. So 1 port
            // selects index 0 and 8 ports selects index 7, while a value of 0 gives -1, which
            // clears the selection.
            comboBox_AssignPortNumbers.SelectedIndex    = UISetting.USBPortMappingOption.assignPortNumbers - 1;

            textBox_PortMappingINIPath.Text = UISetting.USBPortMappingOption.portMappingINIPath;

            // The list is cleared first, so repeated calls rebuild it instead of appending, and
            // Insert at i then always lands at the end. One item is made per logical port up to
            // USB_MAX_PORT_NUMBER, so assignPortHubNumber must hold at least that many entries.
            checkedListBox_PortMappingList.Items.Clear();
            for (int i = 0; i < USB_MAX_PORT_NUMBER; i++)
            {
                // A hub number other than the string "-1" marks the port as mapped, so its item
                // gets an " OK!" suffix and is checked. Labels are one-based and padded to two
                // digits; for example, i = 4 gives "Logical Port 05 OK!", and an unmapped i = 9
                // gives "Logical Port 10".
                if (UISetting.USBPortMappingOption.assignPortHubNumber[i] != "-1")
                {
                    checkedListBox_PortMappingList.Items.Insert(i, "Logical Port " + string.Format("{0:D2}",i+1) + " OK!");
                    checkedListBox_PortMappingList.SetItemChecked(i, true);
                }
                else
                    checkedListBox_PortMappingList.Items.Insert(i, "Logical Port " + string.Format("{0:D2}",i+1));                
            }
            #endregion
            #region Multi Platform Setting
            // Filling the platform number and table columns from here lets one call to
            // UpdateUIContainer refresh every tab.
            UpdateManufactureUints();
            #endregion
            #region Sorting Result UI

            // Maps the current UI culture to the row used in BackLanguage: zh-TW to 1, zh-CN to 2,
            // and en-US or any other culture to 0. Only exact names match, so a culture such as
            // "zh-HK" or plain "zh" gets row 0.
            int intCultureIdx = 0;
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-TW":
                    intCultureIdx = 1;
                    break;
                case "zh-CN":
                    intCultureIdx = 2;
                    break;
                case "en-US":
                    intCultureIdx = 0;
                    break;
                default:
                    break;
            }

            // Visits only the group boxes directly inside panel1 and the text boxes directly
            // inside each of them; controls nested deeper are skipped.
            foreach (GroupBox myGpMsg in panel1.Controls.OfType<GroupBox>())
            {
                foreach (TextBox myTbMsg in myGpMsg.Controls.OfType<TextBox>())
                {
                    // The message slot is taken from the last character of the text box name,
                    // which must be a digit. So names ending "0" to "9" reach slots 0 to 9, and a
                    // name ending "4" shows BackLanguage[row][4]. A name ending in any other
                    // character makes Convert.ToInt32 throw.
                    int msgNumber = Convert.ToInt32(myTbMsg.Name.Substring(myTbMsg.Name.Length - 1, 1));
                    myTbMsg.Text = SortingResultUI.BackLanguage[intCultureIdx][msgNumber];
                }
            }
            // The font size is shown as its default string form.
            tbLableFontSize.Text = Convert.ToString(SortingResultUI.FontSize);

            // All seven swatches show their colour as the label background, including the two font
            // colours, so each label works as a colour sample.
            lbFontPass.BackColor = SortingResultUI.FontColorPass;
            lbFontFail.BackColor = SortingResultUI.FontColorFail;
            lbBgPass.BackColor = SortingResultUI.LableBgColorPass;
            lbBgFail.BackColor = SortingResultUI.LableBgColorFail;
            lbDetectNomal.BackColor = SortingResultUI.LableDetectNomal;
            lbDetectSingle.BackColor = SortingResultUI.LableDetectSingleCE;
            lbDetectDouble.BackColor = SortingResultUI.LableDetectDoubleCE;

            // Here the last two characters of the name are parsed, so these checkboxes need
            // two-digit suffixes. A name ending "07" reads MsgDetialStatus[7], and one ending "12"
            // reads index 12.
            foreach (CheckBox myCbMsgDetial in gpMPDetial.Controls.OfType<CheckBox>())
            {
                int msgNumber = Convert.ToInt32(myCbMsgDetial.Name.Substring(myCbMsgDetial.Name.Length - 2, 2));
                myCbMsgDetial.Checked = SortingResultUI.MsgDetialStatus[msgNumber];
            }
            // Cleared only after every control above has been filled, so the flag stays set for
            // the whole refresh.
            isFirstTimeEnter = false;
            #endregion
        }
        /// <summary>
        /// Update Manufacture Unit Setting
        /// </summary>
        public void UpdateManufactureUints()
        {
            #region UFD原始設定
            #region Platform Number
            // The list is rebuilt on each call with the byte values 0 through 99, so calling again
            // does not duplicate items. The stored platform number is then shown through Text as a
            // decimal string.
            comboBox_MFCCPlatformNumber.Items.Clear();
            for (byte i = 0; i < 100; i++)
            {
                comboBox_MFCCPlatformNumber.Items.Add(i);
            }
            comboBox_MFCCPlatformNumber.Text = UISetting.ManufactureTableSetting.platformNumber.ToString();
            #endregion
            #region 00 Column
            // Each of the fifteen table columns, indices 0 through 14, follows this pattern: the
            // enable flag decides whether the name, length and content controls can be edited, and
            // then the flag, name, length and content are copied in. This means every per-column
            // array in ManufactureTableSetting must hold at least fifteen entries.
            if (UISetting.ManufactureTableSetting.isEnableColumn[0])
            {
                textBox_MFCCName00.Enabled = true;
                comboBox_MFCCLen00.Enabled = true;
                textBox_MFCCContext00.Enabled = true;
            }
            else
            {
                textBox_MFCCName00.Enabled = false;
                comboBox_MFCCLen00.Enabled = false;
                textBox_MFCCContext00.Enabled = false;
            }

            // Values are loaded even for disabled columns, so a column that is switched off still
            // shows its name, length and content in greyed-out controls.
            checkBox_IsEnableMFCC00.Checked = UISetting.ManufactureTableSetting.isEnableColumn[0];
            textBox_MFCCName00.Text = UISetting.ManufactureTableSetting.columnName[0];
            // columnLen is written through Text as a decimal string rather than chosen by
            // position, so the length list's order does not matter here.
            comboBox_MFCCLen00.Text = UISetting.ManufactureTableSetting.columnLen[0].ToString();
            textBox_MFCCContext00.Text = UISetting.ManufactureTableSetting.columnContext[0];
            #endregion
            #region 01 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[1])
            {
                textBox_MFCCName01.Enabled = true;
                comboBox_MFCCLen01.Enabled = true;
                textBox_MFCCContext01.Enabled = true;
            }
            else
            {
                textBox_MFCCName01.Enabled = false;
                comboBox_MFCCLen01.Enabled = false;
                textBox_MFCCContext01.Enabled = false;
            }

            checkBox_IsEnableMFCC01.Checked = UISetting.ManufactureTableSetting.isEnableColumn[1];
            textBox_MFCCName01.Text = UISetting.ManufactureTableSetting.columnName[1];
            comboBox_MFCCLen01.Text = UISetting.ManufactureTableSetting.columnLen[1].ToString();
            textBox_MFCCContext01.Text = UISetting.ManufactureTableSetting.columnContext[1];
            #endregion
            #region 02 Column
            // Column 2 repeats the pattern with index 2 and the controls with suffix 02.
            if (UISetting.ManufactureTableSetting.isEnableColumn[2])
            {
                textBox_MFCCName02.Enabled = true;
                comboBox_MFCCLen02.Enabled = true;
                textBox_MFCCContext02.Enabled = true;
            }
            else
            {
                textBox_MFCCName02.Enabled = false;
                comboBox_MFCCLen02.Enabled = false;
                textBox_MFCCContext02.Enabled = false;
            }

            checkBox_IsEnableMFCC02.Checked = UISetting.ManufactureTableSetting.isEnableColumn[2];
            textBox_MFCCName02.Text = UISetting.ManufactureTableSetting.columnName[2];
            comboBox_MFCCLen02.Text = UISetting.ManufactureTableSetting.columnLen[2].ToString();
            textBox_MFCCContext02.Text = UISetting.ManufactureTableSetting.columnContext[2];
            #endregion
            #region 03 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[3])
            {
                textBox_MFCCName03.Enabled = true;
                comboBox_MFCCLen03.Enabled = true;
                textBox_MFCCContext03.Enabled = true;
            }
            else
            {
                textBox_MFCCName03.Enabled = false;
                comboBox_MFCCLen03.Enabled = false;
                textBox_MFCCContext03.Enabled = false;
            }

            checkBox_IsEnableMFCC03.Checked = UISetting.ManufactureTableSetting.isEnableColumn[3];
            textBox_MFCCName03.Text = UISetting.ManufactureTableSetting.columnName[3];
            comboBox_MFCCLen03.Text = UISetting.ManufactureTableSetting.columnLen[3].ToString();
            textBox_MFCCContext03.Text = UISetting.ManufactureTableSetting.columnContext[3];
            #endregion
            #region 04 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[4])
            {
                textBox_MFCCName04.Enabled = true;
                comboBox_MFCCLen04.Enabled = true;
                textBox_MFCCContext04.Enabled = true;
            }
            else
            {
                textBox_MFCCName04.Enabled = false;
                comboBox_MFCCLen04.Enabled = false;
                textBox_MFCCContext04.Enabled = false;
            }

            checkBox_IsEnableMFCC04.Checked = UISetting.ManufactureTableSetting.isEnableColumn[4];
            textBox_MFCCName04.Text = UISetting.ManufactureTableSetting.columnName[4];
            comboBox_MFCCLen04.Text = UISetting.ManufactureTableSetting.columnLen[4].ToString();
            textBox_MFCCContext04.Text = UISetting.ManufactureTableSetting.columnContext[4];
            #endregion
            #region 05 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[5])
            {
                textBox_MFCCName05.Enabled = true;
                comboBox_MFCCLen05.Enabled = true;
                textBox_MFCCContext05.Enabled = true;
            }
            else
            {
                textBox_MFCCName05.Enabled = false;
                comboBox_MFCCLen05.Enabled = false;
                textBox_MFCCContext05.Enabled = false;
            }

            checkBox_IsEnableMFCC05.Checked = UISetting.ManufactureTableSetting.isEnableColumn[5];
            textBox_MFCCName05.Text = UISetting.ManufactureTableSetting.columnName[5];
            comboBox_MFCCLen05.Text = UISetting.ManufactureTableSetting.columnLen[5].ToString();
            textBox_MFCCContext05.Text = UISetting.ManufactureTableSetting.columnContext[5];
            #endregion
            #region 06 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[6])
            {
                textBox_MFCCName06.Enabled = true;
                comboBox_MFCCLen06.Enabled = true;
                textBox_MFCCContext06.Enabled = true;
            }
            else
            {
                textBox_MFCCName06.Enabled = false;
                comboBox_MFCCLen06.Enabled = false;
                textBox_MFCCContext06.Enabled = false;
            }

            checkBox_IsEnableMFCC06.Checked = UISetting.ManufactureTableSetting.isEnableColumn[6];
            textBox_MFCCName06.Text = UISetting.ManufactureTableSetting.columnName[6];
            comboBox_MFCCLen06.Text = UISetting.ManufactureTableSetting.columnLen[6].ToString();
            textBox_MFCCContext06.Text = UISetting.ManufactureTableSetting.columnContext[6];
            #endregion
            #region 07 Column
            // Column 7 repeats the pattern with index 7 and the controls with suffix 07.
            if (UISetting.ManufactureTableSetting.isEnableColumn[7])
            {
                textBox_MFCCName07.Enabled = true;
                comboBox_MFCCLen07.Enabled = true;
                textBox_MFCCContext07.Enabled = true;
            }
            else
            {
                textBox_MFCCName07.Enabled = false;
                comboBox_MFCCLen07.Enabled = false;
                textBox_MFCCContext07.Enabled = false;
            }

            checkBox_IsEnableMFCC07.Checked = UISetting.ManufactureTableSetting.isEnableColumn[7];
            textBox_MFCCName07.Text = UISetting.ManufactureTableSetting.columnName[7];
            comboBox_MFCCLen07.Text = UISetting.ManufactureTableSetting.columnLen[7].ToString();
            textBox_MFCCContext07.Text = UISetting.ManufactureTableSetting.columnContext[7];
            #endregion
            #region 08 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[8])
            {
                textBox_MFCCName08.Enabled = true;
                comboBox_MFCCLen08.Enabled = true;
                textBox_MFCCContext08.Enabled = true;
            }
            else
            {
                textBox_MFCCName08.Enabled = false;
                comboBox_MFCCLen08.Enabled = false;
                textBox_MFCCContext08.Enabled = false;
            }

            checkBox_IsEnableMFCC08.Checked = UISetting.ManufactureTableSetting.isEnableColumn[8];
            textBox_MFCCName08.Text = UISetting.ManufactureTableSetting.columnName[8];
            comboBox_MFCCLen08.Text = UISetting.ManufactureTableSetting.columnLen[8].ToString();
            textBox_MFCCContext08.Text = UISetting.ManufactureTableSetting.columnContext[8];
            #endregion
            #region 09 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[9])
            {
                textBox_MFCCName09.Enabled = true;
                comboBox_MFCCLen09.Enabled = true;
                textBox_MFCCContext09.Enabled = true;
            }
            else
            {
                textBox_MFCCName09.Enabled = false;
                comboBox_MFCCLen09.Enabled = false;
                textBox_MFCCContext09.Enabled = false;
            }

            checkBox_IsEnableMFCC09.Checked = UISetting.ManufactureTableSetting.isEnableColumn[9];
            textBox_MFCCName09.Text = UISetting.ManufactureTableSetting.columnName[9];
            comboBox_MFCCLen09.Text = UISetting.ManufactureTableSetting.columnLen[9].ToString();
            textBox_MFCCContext09.Text = UISetting.ManufactureTableSetting.columnContext[9];
            #endregion
            #region 10 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[10])
            {
                textBox_MFCCName10.Enabled = true;
                comboBox_MFCCLen10.Enabled = true;
                textBox_MFCCContext10.Enabled = true;
            }
            else
            {
                textBox_MFCCName10.Enabled = false;
                comboBox_MFCCLen10.Enabled = false;
                textBox_MFCCContext10.Enabled = false;
            }

            checkBox_IsEnableMFCC10.Checked = UISetting.ManufactureTableSetting.isEnableColumn[10];
            textBox_MFCCName10.Text = UISetting.ManufactureTableSetting.columnName[10];
            comboBox_MFCCLen10.Text = UISetting.ManufactureTableSetting.columnLen[10].ToString();
            textBox_MFCCContext10.Text = UISetting.ManufactureTableSetting.columnContext[10];
            #endregion
            #region 11 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[11])
            {
                textBox_MFCCName11.Enabled = true;
                comboBox_MFCCLen11.Enabled = true;
                textBox_MFCCContext11.Enabled = true;
            }
            else
            {
                textBox_MFCCName11.Enabled = false;
                comboBox_MFCCLen11.Enabled = false;
                textBox_MFCCContext11.Enabled = false;
            }

            checkBox_IsEnableMFCC11.Checked = UISetting.ManufactureTableSetting.isEnableColumn[11];
            textBox_MFCCName11.Text = UISetting.ManufactureTableSetting.columnName[11];
            comboBox_MFCCLen11.Text = UISetting.ManufactureTableSetting.columnLen[11].ToString();
            textBox_MFCCContext11.Text = UISetting.ManufactureTableSetting.columnContext[11];
            #endregion
            #region 12 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[12])
            {
                textBox_MFCCName12.Enabled = true;
                comboBox_MFCCLen12.Enabled = true;
                textBox_MFCCContext12.Enabled = true;
            }
            else
            {
                textBox_MFCCName12.Enabled = false;
                comboBox_MFCCLen12.Enabled = false;
                textBox_MFCCContext12.Enabled = false;
            }

            checkBox_IsEnableMFCC12.Checked = UISetting.ManufactureTableSetting.isEnableColumn[12];
            textBox_MFCCName12.Text = UISetting.ManufactureTableSetting.columnName[12];
            comboBox_MFCCLen12.Text = UISetting.ManufactureTableSetting.columnLen[12].ToString();
            textBox_MFCCContext12.Text = UISetting.ManufactureTableSetting.columnContext[12];
            #endregion
            #region 13 Column
            if (UISetting.ManufactureTableSetting.isEnableColumn[13])
            {
                textBox_MFCCName13.Enabled = true;
                comboBox_MFCCLen13.Enabled = true;
                textBox_MFCCContext13.Enabled = true;
            }
            else
            {
                textBox_MFCCName13.Enabled = false;
                comboBox_MFCCLen13.Enabled = false;
                textBox_MFCCContext13.Enabled = false;
            }

            checkBox_IsEnableMFCC13.Checked = UISetting.ManufactureTableSetting.isEnableColumn[13];
            textBox_MFCCName13.Text = UISetting.ManufactureTableSetting.columnName[13];
            comboBox_MFCCLen13.Text = UISetting.ManufactureTableSetting.columnLen[13].ToString();
            textBox_MFCCContext13.Text = UISetting.ManufactureTableSetting.columnContext[13];
            #endregion
            #region 14 Column
            // Index 14 is the last column this form shows; any later entries in the settings
            // arrays are not displayed.
            if (UISetting.ManufactureTableSetting.isEnableColumn[14])
            {
                textBox_MFCCName14.Enabled = true;
                comboBox_MFCCLen14.Enabled = true;
                textBox_MFCCContext14.Enabled = true;
            }
            else
            {
                textBox_MFCCName14.Enabled = false;
                comboBox_MFCCLen14.Enabled = false;
                textBox_MFCCContext14.Enabled = false;
            }

            // As with the other columns, the enable flag is loaded after the Enabled states above,
            // and here it is simply copied.
            checkBox_IsEnableMFCC14.Checked = UISetting.ManufactureTableSetting.isEnableColumn[14];
            textBox_MFCCName14.Text = UISetting.ManufactureTableSetting.columnName[14];
            comboBox_MFCCLen14.Text = UISetting.ManufactureTableSetting.columnLen[14].ToString();
            textBox_MFCCContext14.Text = UISetting.ManufactureTableSetting.columnContext[14];
            #endregion
            #endregion
        }
    }
}
