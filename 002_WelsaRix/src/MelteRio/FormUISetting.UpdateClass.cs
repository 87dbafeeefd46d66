/*
 * Copies the values shown on the settings form's controls into the UISetting object graph, and
 * locks the form's editors against input. DisableUIUnits sets Enabled to false on a long fixed
 * list of controls and leaves their values as they are. UpdateClassInformation reads check boxes,
 * combo boxes, radio groups and text boxes into the ManufactureOption, USBOption and
 * USBPortMappingOption members, then calls UpdateManufactureClass and UpdateSortingUIClass in that
 * order. UpdateManufactureClass fills the fifteen ManufactureTableSetting columns, and sets each
 * column's editors' Enabled from that column's flag as it stood before the call. Many values are
 * parsed from control text, so one blank or non-numeric entry throws and stops the copy part way
 * through.
 */
using System;
using System.Windows.Forms;

namespace MelteRio
{
    public partial class FormUISetting : Form
    {
        /// <summary>
        /// Turns off input on every control it names by setting Enabled to false, and never sets
        /// Enabled to true. Text, Checked and SelectedIndex are left alone, and WinForms still lets
        /// code read them from a disabled control. UpdateClassInformation can therefore copy the
        /// same values afterwards. Disabled controls also stop raising mouse-driven events such as
        /// Click, so their handlers cannot run from user input while locked.
        /// </summary>
        public void DisableUIUnits()
        {
            //disable state when not on the home:0
            //manufacture setup ui timeout <<<-+-+-+-------------------->>>
            textBox_BBTScramble.Enabled          = false;
            textBox_IDEPScramble.Enabled         = false;
            comboBox_ScrambleType.Enabled        = false;
            comboBox_NFIOClock.Enabled           = false;
            comboBox_ExMergeThre.Enabled         = false;
            //sorting setup ui timeout <<<-+-+->>> start       
            checkBox_IsBypassNFStatus.Enabled    = false;
            // Locking the sorting check boxes keeps their Checked state. The isBypassNFStatus,
            // isEnableNFSorting and related flags copied later therefore reflect whatever was
            // ticked before this call.
            checkBox_IsEnableNFSorting.Enabled   = false;
            checkBox_IsEnableFWSelfTest.Enabled  = false;
            checkBox_IsVerifyFailAutoStop.Enabled     = false; 
            checkBox_IsAutoFixBB.Enabled         = false;
            comboBox_FWSelfTestType.Enabled    = false;
            comboBox_FWSelfTestTimes.Enabled    = false;
            comboBox_NFSelectCE.Enabled    = false;
            checkBox_IsEnableNFSorting.Enabled   = false;
            // Disabling a radio button does not clear it. The one already checked among
            // LowLvlFormat, HighLvlFormat, LoadNFTable and EraseNFOnly still decides
            // manufactoryModeIdx in UpdateClassInformation.
            radioButton_HighLvlFormat.Enabled    = false;
            radioButton_LowLvlFormat.Enabled     = false;
            comboBox_ECCLimit.Enabled      = false;
            comboBox_OptiOption.Enabled    = false;
            radioButton_LoadNFTable.Enabled      = false;
            radioButton_EraseNFOnly.Enabled      = false;
            comboBox_FWSelfTestTimes.Enabled          = false;
            checkBox_IsAutoFixBB.Enabled         = false;
            comboBox_FWSelfTestType.Enabled      = false;
            checkBox_IsVerifyFailAutoStop.Enabled     = false;
            comboBox_FWSelfTestTestCapa.Enabled       = false;
            comboBox_ECCLimit.Enabled      = false;
            comboBox_SLCECCLimit.Enabled     = false;
            // The two sector setup radio buttons feed sectorSetupIdx, which is 0 for AutoCap and 1
            // for BinCap; disabling both keeps the current choice fixed.
            radioButton_SectorSetupAutoCap.Enabled     = false;
            radioButton_SectorSetupBinCap.Enabled      = false;
            // A disabled button raises no Click from the mouse or keyboard, so the bin setup
            // action cannot be started while the form is locked.
            button_ExecBinUISetup.Enabled              = false;
            comboBox_OptiOption.Enabled    = false;
            //Application setup ui timeout <<<-+-+->>> start
            comboBox_FileSystemType.Enabled          = false;
            checkBox_isEnableFormatDisk.Enabled      = false;
            textBox_DiskLabel.Enabled                = false;
            comboBox_LEDSettingType.Enabled          = false;
            comboBox_LEDReadyState.Enabled           = false;
            comboBox_LEDDuringMPState.Enabled        = false;
            comboBox_LEDMPDoneState.Enabled          = false;

            checkBox_Preload.Enabled                 = false;
            checkBox_isEnableFormatDisk.Enabled      = false;
            checkBox_Preload.Enabled                 = false;
            textBox_PreloadPath.Enabled              = false;
            button_MF_Preload.Enabled                = false;
            textBox_DiskLabel.Enabled                = false;
            //Speed Test Item<<<-+-+---+<----+
            comboBox_NFIODriving.Enabled             = false;
            comboBox_TLCMergeSetting.Enabled         = false;
            comboBox_ExMergeThre.Enabled             = false;
            checkBox_IsEnableSpeedRWTest.Enabled     = false;
            comboBox_RWSpeedTestingSelectTT.Enabled  = false;
            textBox_RWTestWLimit.Enabled             = false;
            textBox_RWTestRLimit.Enabled             = false;            
            checkBox_IsEnableNFMultiCETesting.Enabled = false;
            comboBox_NFMultiCETestingBlkNumber.Enabled = false;
            textBox_RWTestWLimit.Enabled = false;
            textBox_RWTestRLimit.Enabled = false;
            checkBox_IsEnableNFMultiCETesting.Enabled = false;
            comboBox_NFMultiCETestingBlkNumber.Enabled = false;

            //fw setup
            comboBox_FWSelfTestTestCapa.Enabled      = false;
            //USB driver UI timeout <<<-+-+->>> start
            textBox_DescVID.Enabled                  = false;
            textBox_DescPID.Enabled                  = false;
            textBox_DescManufacName.Enabled          = false;
            textBox_DescProductName.Enabled          = false;
            textBox_InquiryVendorName.Enabled        = false;
            textBox_InquiryProductName.Enabled       = false;
            comboBox_InquiryMaxPower.Enabled         = false;
            comboBox_SNGenerateMethod.Enabled        = false;
            textBox_SNBegin.Enabled                  = false;
            textBox_SNEnd.Enabled                    = false;
            textBox_SNMask.Enabled                   = false;
            comboBox_SNLength.Enabled                = false;

            // Port mapping controls that feed UISetting.USBPortMappingOption. Several of them are
            // disabled again further down, together with the auto and manual assign buttons.
            checkBox_isEnablePCBMode.Enabled         = false;
            checkBox_isEnableAutoDetect.Enabled      = false;
            button_DFDInstallRemove.Enabled          = false;
            comboBox_PortMappingMethod.Enabled       = false;
            comboBox_SBPortOrder.Enabled             = false;
            textBox_PortMappingINIPath.Enabled       = false;
            button_LoadPortMappingINI.Enabled        = false;
            button_EnableNFSetupForm.Enabled         = false;
            comboBox_AssignPortNumbers.Enabled       = false;


            // With these buttons disabled, settings cannot be saved, loaded or saved under a new
            // name, and the password cannot be changed from this form until code sets Enabled back
            // to true.
            button_UISettingSave.Enabled             = false;
            button_UISettingLoad.Enabled             = false;
            button_UISettingSaveAs.Enabled           = false;
            button_ModifyPassword.Enabled            = false;
            button_EnableNFSetupForm.Enabled         = false;
            // The platform number combo supplies the text that UpdateManufactureClass parses with
            // int.Parse before it touches any column.
            comboBox_MFCCPlatformNumber.Enabled       = false;
            //column0
            checkBox_IsEnableMFCC00.Enabled          = false;
            textBox_MFCCName00.Enabled               = false;
            comboBox_MFCCLen00.Enabled               = false;
            textBox_MFCCContext00.Enabled            = false;
            //column1
            checkBox_IsEnableMFCC01.Enabled          = false;
            textBox_MFCCName01.Enabled               = false;
            comboBox_MFCCLen01.Enabled               = false;
            textBox_MFCCContext01.Enabled            = false;
            //column2
            checkBox_IsEnableMFCC02.Enabled          = false;
            textBox_MFCCName02.Enabled               = false;
            comboBox_MFCCLen02.Enabled               = false;
            textBox_MFCCContext02.Enabled            = false;
            //column3
            checkBox_IsEnableMFCC03.Enabled          = false;
            textBox_MFCCName03.Enabled               = false;
            comboBox_MFCCLen03.Enabled               = false;
            textBox_MFCCContext03.Enabled            = false;
            //column4
            checkBox_IsEnableMFCC04.Enabled          = false;
            textBox_MFCCName04.Enabled               = false;
            comboBox_MFCCLen04.Enabled               = false;
            textBox_MFCCContext04.Enabled            = false;
            //column5
            checkBox_IsEnableMFCC05.Enabled          = false;
            textBox_MFCCName05.Enabled               = false;
            comboBox_MFCCLen05.Enabled               = false;
            textBox_MFCCContext05.Enabled            = false;
            //column6
            checkBox_IsEnableMFCC06.Enabled          = false;
            textBox_MFCCName06.Enabled               = false;
            comboBox_MFCCLen06.Enabled               = false;
            textBox_MFCCContext06.Enabled            = false;
            //column7
            checkBox_IsEnableMFCC07.Enabled          = false;
            textBox_MFCCName07.Enabled               = false;
            comboBox_MFCCLen07.Enabled               = false;
            textBox_MFCCContext07.Enabled            = false;
            //column8
            checkBox_IsEnableMFCC08.Enabled          = false;
            textBox_MFCCName08.Enabled               = false;
            comboBox_MFCCLen08.Enabled               = false;
            textBox_MFCCContext08.Enabled            = false;
            //column9
            checkBox_IsEnableMFCC09.Enabled          = false;
            textBox_MFCCName09.Enabled               = false;
            comboBox_MFCCLen09.Enabled               = false;
            textBox_MFCCContext09.Enabled            = false;
            //column10
            checkBox_IsEnableMFCC10.Enabled          = false;
            textBox_MFCCName10.Enabled               = false;
            comboBox_MFCCLen10.Enabled               = false;
            textBox_MFCCContext10.Enabled            = false;
            //column11
            checkBox_IsEnableMFCC11.Enabled          = false;
            textBox_MFCCName11.Enabled               = false;
            comboBox_MFCCLen11.Enabled               = false;
            textBox_MFCCContext11.Enabled            = false;
            //column12
            checkBox_IsEnableMFCC12.Enabled          = false;
            textBox_MFCCName12.Enabled               = false;
            comboBox_MFCCLen12.Enabled               = false;
            textBox_MFCCContext12.Enabled            = false;
            //column13
            checkBox_IsEnableMFCC13.Enabled          = false;
            textBox_MFCCName13.Enabled               = false;
            comboBox_MFCCLen13.Enabled               = false;
            textBox_MFCCContext13.Enabled            = false;
            //column14
            checkBox_IsEnableMFCC14.Enabled          = false;
            textBox_MFCCName14.Enabled               = false;
            comboBox_MFCCLen14.Enabled               = false;
            textBox_MFCCContext14.Enabled            = false;
            //UI
            cbHLFormat00.Enabled = false;
            radioButton1.Enabled = false;
            radioButton2.Enabled = false;
            tbUIMsg0.Enabled = false;
            tbUIMsg1.Enabled = false;

            cbBurnIn01.Enabled = false;
            radioButton4.Enabled = false;
            radioButton3.Enabled = false;
            tbUIMsg2.Enabled = false;
            tbUIMsg3.Enabled = false;

            cbOnlyFormat02.Enabled = false;
            radioButton8.Enabled = false;
            radioButton8.Enabled = false;
            tbUIMsg4.Enabled = false;
            tbUIMsg3.Enabled = false;


            cbSpeed03.Enabled = false;
            radioButton6.Enabled = false;
            radioButton5.Enabled = false;
            tbUIMsg6.Enabled = false;
            tbUIMsg7.Enabled = false;

            cbMultiCE04.Enabled = false;
            radioButton10.Enabled = false;
            radioButton9.Enabled = false;
            tbUIMsg8.Enabled = false;
            tbUIMsg9.Enabled = false;

            // Controls without a descriptive name are disabled here only; nothing else shown reads
            // them.
            button1.Enabled = false;
            radioButton11.Enabled = false;
            radioButton12.Enabled = false;
            radioButton13.Enabled = false;
            cbMPDetial00.Enabled = false;
            cbMPDetial01.Enabled = false;
            cbMPDetial02.Enabled = false;
            cbMPDetial03.Enabled = false;
            cbMPDetial04.Enabled = false;
            cbMPDetial05.Enabled = false;
            cbMPDetial06.Enabled = false;
            cbMPDetial07.Enabled = false;
            // Disabling a Label only greys its text and stops its mouse events, so any colour or
            // font choice that is made by clicking these labels is blocked.
            lbBgPass.Enabled = false;
            lbBgFail.Enabled = false;
            lbFontPass.Enabled = false;
            lbFontFail.Enabled = false;
            tbLableFontSize.Enabled = false;
            lbDetectNomal.Enabled = false;
            lbDetectSingle.Enabled = false;
            lbDetectDouble.Enabled = false;

            radioButton7.Enabled = false;
            tbUIMsg5.Enabled = false;

            // Port mapping controls again, now including the auto and manual assign buttons, so no
            // port assignment can be started while the form is locked.
            checkBox_isEnableAutoDetect.Enabled = false;
            comboBox_PortMappingMethod.Enabled = false;
            comboBox_SBPortOrder.Enabled = false;
            checkBox_isEnablePCBMode.Enabled = false;
            comboBox_AssignPortNumbers.Enabled = false;
            button_AutoAssignPort.Enabled = false;
            button_ManualAssignPort.Enabled = false;
            button_LoadPortMappingINI.Enabled = false;
        }


        /// <summary>
        /// Pulls the current control values into UISetting in this order: ManufactureOption,
        /// USBOption, USBPortMappingOption, the manufacture table, then the sorting settings.
        /// Nothing is validated first. Each Parse throws FormatException on non-numeric text and
        /// OverflowException when the number does not fit the target type. Fields after the failing
        /// line keep their previous values, so a failure leaves UISetting partly updated. A combo
        /// box with nothing selected gives SelectedIndex -1.
        /// </summary>
        public void UpdateClassInformation()
        {
            #region ManufactureOption class
            // Check box states are copied as plain bools; these three controls are not among those
            // locked by DisableUIUnits.
            UISetting.ManufactureOption.isEnableModifyFWForm = checkBox_EnableModifyFWForm.Checked;
            UISetting.ManufactureOption.isEnableChangeCodeMode = checkBox_ChangeCodeMode.Checked;
            UISetting.ManufactureOption.isHLFSkipFWWLTable = checkBox_HLF_Skip_WLC.Checked;
            // The erase method is stored as the raw list position, so reordering
            // comboBox_EraseMethod's items changes the meaning of saved values.
            UISetting.ManufactureOption.eraseMethod = comboBox_EraseMethod.SelectedIndex;
            // UInt16.Parse accepts 0 to 65535. For example "70000" throws OverflowException and an
            // empty box throws FormatException, and in both cases nothing after this line is
            // copied.
            UISetting.ManufactureOption.bbtScramble = UInt16.Parse(textBox_BBTScramble.Text);
            UISetting.ManufactureOption.idepScramble = UInt16.Parse(textBox_IDEPScramble.Text);
            // Casting SelectedIndex to byte under default unchecked arithmetic turns -1, which
            // means no selection, into 255. It does not throw.
            UISetting.ManufactureOption.scrambleType = (byte)comboBox_ScrambleType.SelectedIndex;
            // The value comes from the selected item's text, not its position, so the items must
            // be whole numbers from 0 to 255. If no item is selected, SelectedItem is null and
            // ToString throws NullReferenceException.
            UISetting.ManufactureOption.nfIODriving = byte.Parse(comboBox_NFIODriving.SelectedItem.ToString());
            // The clock is kept as raw text with no parsing, so whatever the combo shows is stored
            // unchanged.
            UISetting.ManufactureOption.nfIOClock = comboBox_NFIOClock.Text;
            // Same rule as nfIODriving: the item text must parse as a byte and an item must be
            // selected.
            UISetting.ManufactureOption.exMergeThre = byte.Parse(comboBox_ExMergeThre.SelectedItem.ToString());
            // The chip-enable choice is stored as its list position cast to byte.
            UISetting.ManufactureOption.nfSelectCE = (byte) comboBox_NFSelectCE.SelectedIndex;
            // sorting setup
            UISetting.ManufactureOption.isBypassNFStatus = checkBox_IsBypassNFStatus.Checked;
            UISetting.ManufactureOption.isEnableNFSorting = checkBox_IsEnableNFSorting.Checked;
            UISetting.ManufactureOption.isVerifyFailAutoStop = checkBox_IsVerifyFailAutoStop.Checked;
            UISetting.ManufactureOption.isEnableFWSelfTest = checkBox_IsEnableFWSelfTest.Checked;
            UISetting.ManufactureOption.isAutoFixBB = checkBox_IsAutoFixBB.Checked;
            // The self-test type is stored as an index, while the test count on the next line is
            // parsed from the item text. For example, an item "3" stores 3 whatever its position
            // in the list.
            UISetting.ManufactureOption.fwSelfTestType = (byte)comboBox_FWSelfTestType.SelectedIndex;
            UISetting.ManufactureOption.fwSelfTestTimes = byte.Parse(comboBox_FWSelfTestTimes.SelectedItem.ToString());

            // The first checked radio button wins, giving Low 0, High 1, LoadNFTable 2 and
            // EraseNFOnly 3. If HighLvlFormat is checked the index becomes 1. If none of the four
            // is checked, manufactoryModeIdx keeps the value it had before this call.
            if (radioButton_LowLvlFormat.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = 0;
            }
            else if (radioButton_HighLvlFormat.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = 1;
            }
            else if (radioButton_LoadNFTable.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = 2;
            }
            else if (radioButton_EraseNFOnly.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = 3;
            }

            // nf timing setup
            if (radioButton_SectorSetupAutoCap.Checked)
            {
                UISetting.ManufactureOption.optiOptionIdx = 0;
            }
            else if (radioButton_SectorSetupBinCap.Checked)
            {
                UISetting.ManufactureOption.optiOptionIdx = 1;
            }

            // AutoCap gives 0 and BinCap gives 1; with neither checked, sectorSetupIdx is left as
            // it was.
            if (radioButton_SectorSetupAutoCap.Checked)
            {
                UISetting.ManufactureOption.sectorSetupIdx = 0;
            }
            else if (radioButton_SectorSetupBinCap.Checked)
            {
                UISetting.ManufactureOption.sectorSetupIdx = 1;
            }

            // Parsed from Text, which for a combo box is the selected item's text or the typed
            // text in an editable box. It must be 0 to 255, so "300" throws OverflowException.
            UISetting.ManufactureOption.eccLimit = byte.Parse(comboBox_ECCLimit.Text);
            UISetting.ManufactureOption.slcECCLimit = byte.Parse(comboBox_SLCECCLimit.Text);
            UISetting.ManufactureOption.optiOptionIdx = comboBox_OptiOption.SelectedIndex;
            // The file system type is stored as a list position, so its meaning follows the order
            // of items in comboBox_FileSystemType.
            UISetting.ManufactureOption.fileSystemTypeIdx = comboBox_FileSystemType.SelectedIndex;
            UISetting.ManufactureOption.isEnableFormatDisk = checkBox_isEnableFormatDisk.Checked;
            // The disk label is stored untrimmed, so leading or trailing spaces typed into the box
            // are kept.
            UISetting.ManufactureOption.diskLabel  = textBox_DiskLabel.Text;
            // The four LED settings are list positions; -1 is stored when a combo has no
            // selection, because these fields take the int directly.
            UISetting.ManufactureOption.ledSettingTypeIdx = comboBox_LEDSettingType.SelectedIndex;
            UISetting.ManufactureOption.ledReadyState = comboBox_LEDReadyState.SelectedIndex;
            UISetting.ManufactureOption.ledDuringMPstate = comboBox_LEDDuringMPState.SelectedIndex;
            UISetting.ManufactureOption.ledMPDoneState = comboBox_LEDMPDoneState.SelectedIndex;
            // The preload flag and path are copied separately; a path is stored even when preload
            // is unticked.
            UISetting.ManufactureOption.isPreload = checkBox_Preload.Checked;
            UISetting.ManufactureOption.preloadPath = textBox_PreloadPath.Text;
            // Unlike exMergeThre, which parses the item text, the TLC merge setting stores the
            // list position cast to byte.
            UISetting.ManufactureOption.tlcMergeSetting = (byte)comboBox_TLCMergeSetting.SelectedIndex;
            // comboBox_NFIOEDO is not among the controls DisableUIUnits locks, but it is still
            // read here like the others.
            UISetting.ManufactureOption.nfIOEDO = (byte) comboBox_NFIOEDO.SelectedIndex;
            UISetting.ManufactureOption.isEnableRWSpeedTest = checkBox_IsEnableSpeedRWTest.Checked;
            UISetting.ManufactureOption.rwTestTimeIdx = (byte)comboBox_RWSpeedTestingSelectTT.SelectedIndex;
            UISetting.ManufactureOption.isEnableNFMultiCERW = checkBox_IsEnableNFMultiCETesting.Checked;
            // Stores the position in the block-number list rather than parsing the item text, so
            // the first item always maps to 0.
            UISetting.ManufactureOption.nfMultiCETestingBlkNumber = (byte) comboBox_NFMultiCETestingBlkNumber.SelectedIndex;


            //fw config
            UISetting.ManufactureOption.fwSelfTestTestCapa = comboBox_FWSelfTestTestCapa.SelectedIndex;
            // Trim removes surrounding whitespace, so "  50 " is stored as "50". The limits remain
            // strings, and nothing here checks that they are numeric.
            UISetting.ManufactureOption.rwTestWLimit = textBox_RWTestWLimit.Text.Trim();
            UISetting.ManufactureOption.rwTestRLimit = textBox_RWTestRLimit.Text.Trim();
            // comboBox_NFType is another control read here but not locked by DisableUIUnits.
            UISetting.ManufactureOption.nfType = (byte) comboBox_NFType.SelectedIndex;
            #endregion

            #region USBOption class
            // VID and PID are stored exactly as typed; no hexadecimal check or length check
            // happens here.
            UISetting.USBOption.VID_HEX = textBox_DescVID.Text;
            UISetting.USBOption.PID_HEX = textBox_DescPID.Text;
            UISetting.USBOption.descManufactoryName = textBox_DescManufacName.Text;
            UISetting.USBOption.descProductName = textBox_DescProductName.Text;
            UISetting.USBOption.inquiryVendorName = textBox_InquiryVendorName.Text;
            UISetting.USBOption.inquiryProductName = textBox_InquiryProductName.Text;
            // The maximum power setting is a list position, not a parsed number of milliamps or
            // units.
            UISetting.USBOption.inquiryMaxPower = comboBox_InquiryMaxPower.SelectedIndex;
            // The serial number length must parse as an int; a blank combo throws FormatException,
            // and the serial number range below is then not copied.
            UISetting.USBOption.serialNumberLength = int.Parse(comboBox_SNLength.Text);
            // Generation method, begin, end and mask are stored as given; nothing here checks that
            // begin comes before end or that the mask matches the length.
            UISetting.USBOption.serialNumberGenerateMethodIdx = comboBox_SNGenerateMethod.SelectedIndex;
            UISetting.USBOption.serialNumberBegin = textBox_SNBegin.Text;
            UISetting.USBOption.serialNumberEnd = textBox_SNEnd.Text;
            UISetting.USBOption.serialNumberMask = textBox_SNMask.Text;
            #endregion

            #region USBPortMappingOption class
            // Port mapping flags and indices copied as they stand on the form.
            UISetting.USBPortMappingOption.isEnableAutoDetect = checkBox_isEnableAutoDetect.Checked;
            UISetting.USBPortMappingOption.isEnablePCBMode = checkBox_isEnablePCBMode.Checked;
            UISetting.USBPortMappingOption.portMappingMethodIdx = comboBox_PortMappingMethod.SelectedIndex;
            UISetting.USBPortMappingOption.sbPortOrdering = comboBox_SBPortOrder.SelectedIndex;
            // Adds one to the list position, so the first item stores 1 and the third stores 3.
            // With no selection, -1 + 1 stores 0.
            UISetting.USBPortMappingOption.assignPortNumbers = comboBox_AssignPortNumbers.SelectedIndex + 1;
            #endregion

            // The manufacture table is filled first and the sorting settings second. An exception
            // in either leaves the sections above already updated.
            UpdateManufactureClass();
            UpdateSortingUIClass();
        }

        /// <summary>
        /// Copies the fifteen manufacture-table columns, indices 0 to 14, from their controls into
        /// ManufactureTableSetting's parallel arrays. Each array must hold at least fifteen
        /// entries, otherwise IndexOutOfRangeException is thrown. For each column the editors'
        /// Enabled is set from isEnableColumn before that flag is overwritten by the column's check
        /// box. A check box change therefore reaches the editors on the next call.
        /// </summary>
        public void UpdateManufactureClass()
        {
            #region 
            // Parsed before any column is touched, so a bad platform number leaves every column
            // unchanged.
            UISetting.ManufactureTableSetting.platformNumber          = int.Parse(comboBox_MFCCPlatformNumber.Text);
            //column0
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[0])
            {
                // Trace for column 0 with the stored flag true: the name, length and context
                // editors become enabled, even if DisableUIUnits has just turned them off.
                textBox_MFCCName00.Enabled               = true;
                comboBox_MFCCLen00.Enabled               = true;
                textBox_MFCCContext00.Enabled            = true;
            }
            else
            {
                // With the stored flag false the editors are disabled, but their values are still
                // copied below, so a disabled column keeps carrying its text into the settings.
                textBox_MFCCName00.Enabled               = false;
                comboBox_MFCCLen00.Enabled               = false;
                textBox_MFCCContext00.Enabled            = false;
            }
            // The flag is written only after the editors' state is decided. If the stored value is
            // false and the check box has just been ticked, this call leaves the editors disabled
            // and stores true. The next call then enables them.
            UISetting.ManufactureTableSetting.isEnableColumn[0]      = checkBox_IsEnableMFCC00.Checked;
            // Name and context are copied as raw text whether or not the column is enabled.
            UISetting.ManufactureTableSetting.columnName[0]          = textBox_MFCCName00.Text;
            // A blank or non-numeric length throws FormatException here, and columns 1 to 14 are
            // not copied during this call.
            UISetting.ManufactureTableSetting.columnLen[0]           = int.Parse(comboBox_MFCCLen00.Text);
            UISetting.ManufactureTableSetting.columnContext[0]       = textBox_MFCCContext00.Text;
            //column1
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[1])
            {
                textBox_MFCCName01.Enabled               = true;
                comboBox_MFCCLen01.Enabled               = true;
                textBox_MFCCContext01.Enabled            = true;
            }
            else
            {
                textBox_MFCCName01.Enabled               = false;
                comboBox_MFCCLen01.Enabled               = false;
                textBox_MFCCContext01.Enabled            = false;
            }
            // If the length parse on the next lines fails, isEnableColumn[1] and columnName[1]
            // have already changed but columnContext[1] has not.
            UISetting.ManufactureTableSetting.isEnableColumn[1]      = checkBox_IsEnableMFCC01.Checked;
            UISetting.ManufactureTableSetting.columnName[1]          = textBox_MFCCName01.Text;
            UISetting.ManufactureTableSetting.columnLen[1]           = int.Parse(comboBox_MFCCLen01.Text);
            UISetting.ManufactureTableSetting.columnContext[1]       = textBox_MFCCContext01.Text;
            //column2
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[2])
            {
                textBox_MFCCName02.Enabled               = true;
                comboBox_MFCCLen02.Enabled               = true;
                textBox_MFCCContext02.Enabled            = true;
            }
            else
            {
                textBox_MFCCName02.Enabled               = false;
                comboBox_MFCCLen02.Enabled               = false;
                textBox_MFCCContext02.Enabled            = false;
            }
            // Each column block touches only its own controls and array index, so the blocks do
            // not depend on one another except through this shared failure path.
            UISetting.ManufactureTableSetting.isEnableColumn[2]      = checkBox_IsEnableMFCC02.Checked;
            UISetting.ManufactureTableSetting.columnName[2]          = textBox_MFCCName02.Text;
            UISetting.ManufactureTableSetting.columnLen[2]           = int.Parse(comboBox_MFCCLen02.Text);
            UISetting.ManufactureTableSetting.columnContext[2]       = textBox_MFCCContext02.Text;
            //column3
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[3])
            {
                textBox_MFCCName03.Enabled               = true;
                comboBox_MFCCLen03.Enabled               = true;
                textBox_MFCCContext03.Enabled            = true;
            }
            else
            {
                textBox_MFCCName03.Enabled               = false;
                comboBox_MFCCLen03.Enabled               = false;
                textBox_MFCCContext03.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[3]      = checkBox_IsEnableMFCC03.Checked;
            UISetting.ManufactureTableSetting.columnName[3]          = textBox_MFCCName03.Text;
            UISetting.ManufactureTableSetting.columnLen[3]           = int.Parse(comboBox_MFCCLen03.Text);
            UISetting.ManufactureTableSetting.columnContext[3]       = textBox_MFCCContext03.Text;
            //column4
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[4])
            {
                textBox_MFCCName04.Enabled               = true;
                comboBox_MFCCLen04.Enabled               = true;
                textBox_MFCCContext04.Enabled            = true;
            }
            else
            {
                textBox_MFCCName04.Enabled               = false;
                comboBox_MFCCLen04.Enabled               = false;
                textBox_MFCCContext04.Enabled            = false;
            }
            // The same pattern holds for every column: set the editors from the old flag, then
            // store the check box, name, parsed length and context.
            UISetting.ManufactureTableSetting.isEnableColumn[4]      = checkBox_IsEnableMFCC04.Checked;
            UISetting.ManufactureTableSetting.columnName[4]          = textBox_MFCCName04.Text;
            UISetting.ManufactureTableSetting.columnLen[4]           = int.Parse(comboBox_MFCCLen04.Text);
            UISetting.ManufactureTableSetting.columnContext[4]       = textBox_MFCCContext04.Text;
            //column5
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[5])
            {
                textBox_MFCCName05.Enabled               = true;
                comboBox_MFCCLen05.Enabled               = true;
                textBox_MFCCContext05.Enabled            = true;
            }
            else
            {
                textBox_MFCCName05.Enabled               = false;
                comboBox_MFCCLen05.Enabled               = false;
                textBox_MFCCContext05.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[5]      = checkBox_IsEnableMFCC05.Checked;
            UISetting.ManufactureTableSetting.columnName[5]          = textBox_MFCCName05.Text;
            UISetting.ManufactureTableSetting.columnLen[5]           = int.Parse(comboBox_MFCCLen05.Text);
            UISetting.ManufactureTableSetting.columnContext[5]       = textBox_MFCCContext05.Text;
            //column6
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[6])
            {
                textBox_MFCCName06.Enabled               = true;
                comboBox_MFCCLen06.Enabled               = true;
                textBox_MFCCContext06.Enabled            = true;
            }
            else
            {
                textBox_MFCCName06.Enabled               = false;
                comboBox_MFCCLen06.Enabled               = false;
                textBox_MFCCContext06.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[6]      = checkBox_IsEnableMFCC06.Checked;
            UISetting.ManufactureTableSetting.columnName[6]          = textBox_MFCCName06.Text;
            UISetting.ManufactureTableSetting.columnLen[6]           = int.Parse(comboBox_MFCCLen06.Text);
            UISetting.ManufactureTableSetting.columnContext[6]       = textBox_MFCCContext06.Text;
            //column7
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[7])
            {
                textBox_MFCCName07.Enabled               = true;
                comboBox_MFCCLen07.Enabled               = true;
                textBox_MFCCContext07.Enabled            = true;
            }
            else
            {
                textBox_MFCCName07.Enabled               = false;
                comboBox_MFCCLen07.Enabled               = false;
                textBox_MFCCContext07.Enabled            = false;
            }
            // Index 7 is the midpoint of the fifteen columns. A failure here leaves columns 0 to 6
            // fully updated and columns 8 to 14 untouched.
            UISetting.ManufactureTableSetting.isEnableColumn[7]      = checkBox_IsEnableMFCC07.Checked;
            UISetting.ManufactureTableSetting.columnName[7]          = textBox_MFCCName07.Text;
            UISetting.ManufactureTableSetting.columnLen[7]           = int.Parse(comboBox_MFCCLen07.Text);
            UISetting.ManufactureTableSetting.columnContext[7]       = textBox_MFCCContext07.Text;
            //column8
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[8])
            {
                textBox_MFCCName08.Enabled               = true;
                comboBox_MFCCLen08.Enabled               = true;
                textBox_MFCCContext08.Enabled            = true;
            }
            else
            {
                textBox_MFCCName08.Enabled               = false;
                comboBox_MFCCLen08.Enabled               = false;
                textBox_MFCCContext08.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[8]      = checkBox_IsEnableMFCC08.Checked;
            UISetting.ManufactureTableSetting.columnName[8]          = textBox_MFCCName08.Text;
            UISetting.ManufactureTableSetting.columnLen[8]           = int.Parse(comboBox_MFCCLen08.Text);
            UISetting.ManufactureTableSetting.columnContext[8]       = textBox_MFCCContext08.Text;
            //column9
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[9])
            {
                textBox_MFCCName09.Enabled               = true;
                comboBox_MFCCLen09.Enabled               = true;
                textBox_MFCCContext09.Enabled            = true;
            }
            else
            {
                textBox_MFCCName09.Enabled               = false;
                comboBox_MFCCLen09.Enabled               = false;
                textBox_MFCCContext09.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[9]      = checkBox_IsEnableMFCC09.Checked;
            UISetting.ManufactureTableSetting.columnName[9]          = textBox_MFCCName09.Text;
            UISetting.ManufactureTableSetting.columnLen[9]           = int.Parse(comboBox_MFCCLen09.Text);
            UISetting.ManufactureTableSetting.columnContext[9]       = textBox_MFCCContext09.Text;
            //column10
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[10])
            {
                textBox_MFCCName10.Enabled               = true;
                comboBox_MFCCLen10.Enabled               = true;
                textBox_MFCCContext10.Enabled            = true;
            }
            else
            {
                textBox_MFCCName10.Enabled               = false;
                comboBox_MFCCLen10.Enabled               = false;
                textBox_MFCCContext10.Enabled            = false;
            }
            // From column 10 onward the control names use two digits without a leading zero, still
            // matching the array index.
            UISetting.ManufactureTableSetting.isEnableColumn[10]      = checkBox_IsEnableMFCC10.Checked;
            UISetting.ManufactureTableSetting.columnName[10]          = textBox_MFCCName10.Text;
            UISetting.ManufactureTableSetting.columnLen[10]           = int.Parse(comboBox_MFCCLen10.Text);
            UISetting.ManufactureTableSetting.columnContext[10]       = textBox_MFCCContext10.Text;
            //column11
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[11])
            {
                textBox_MFCCName11.Enabled               = true;
                comboBox_MFCCLen11.Enabled               = true;
                textBox_MFCCContext11.Enabled            = true;
            }
            else
            {
                textBox_MFCCName11.Enabled               = false;
                comboBox_MFCCLen11.Enabled               = false;
                textBox_MFCCContext11.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[11]      = checkBox_IsEnableMFCC11.Checked;
            UISetting.ManufactureTableSetting.columnName[11]          = textBox_MFCCName11.Text;
            UISetting.ManufactureTableSetting.columnLen[11]           = int.Parse(comboBox_MFCCLen11.Text);
            UISetting.ManufactureTableSetting.columnContext[11]       = textBox_MFCCContext11.Text;
            //column12
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[12])
            {
                textBox_MFCCName12.Enabled               = true;
                comboBox_MFCCLen12.Enabled               = true;
                textBox_MFCCContext12.Enabled            = true;
            }
            else
            {
                textBox_MFCCName12.Enabled               = false;
                comboBox_MFCCLen12.Enabled               = false;
                textBox_MFCCContext12.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[12]      = checkBox_IsEnableMFCC12.Checked;
            UISetting.ManufactureTableSetting.columnName[12]          = textBox_MFCCName12.Text;
            UISetting.ManufactureTableSetting.columnLen[12]           = int.Parse(comboBox_MFCCLen12.Text);
            UISetting.ManufactureTableSetting.columnContext[12]       = textBox_MFCCContext12.Text;
            //column13
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[13])
            {
                textBox_MFCCName13.Enabled               = true;
                comboBox_MFCCLen13.Enabled               = true;
                textBox_MFCCContext13.Enabled            = true;
            }
            else
            {
                textBox_MFCCName13.Enabled               = false;
                comboBox_MFCCLen13.Enabled               = false;
                textBox_MFCCContext13.Enabled            = false;
            }
            UISetting.ManufactureTableSetting.isEnableColumn[13]      = checkBox_IsEnableMFCC13.Checked;
            UISetting.ManufactureTableSetting.columnName[13]          = textBox_MFCCName13.Text;
            UISetting.ManufactureTableSetting.columnLen[13]           = int.Parse(comboBox_MFCCLen13.Text);
            UISetting.ManufactureTableSetting.columnContext[13]       = textBox_MFCCContext13.Text;
            //column14
            if(true == UISetting.ManufactureTableSetting.isEnableColumn[14])
            {
                textBox_MFCCName14.Enabled               = true;
                comboBox_MFCCLen14.Enabled               = true;
                textBox_MFCCContext14.Enabled            = true;
            }
            else
            {
                textBox_MFCCName14.Enabled               = false;
                comboBox_MFCCLen14.Enabled               = false;
                textBox_MFCCContext14.Enabled            = false;
            }
            // Index 14 is the last column, so each array needs a length of at least fifteen for
            // this line to succeed.
            UISetting.ManufactureTableSetting.isEnableColumn[14]      = checkBox_IsEnableMFCC14.Checked;
            UISetting.ManufactureTableSetting.columnName[14]          = textBox_MFCCName14.Text;
            UISetting.ManufactureTableSetting.columnLen[14]           = int.Parse(comboBox_MFCCLen14.Text);
            // After the last column nothing else happens here; control returns to
            // UpdateClassInformation, which calls UpdateSortingUIClass next.
            UISetting.ManufactureTableSetting.columnContext[14]       = textBox_MFCCContext14.Text;
            #endregion
            
        }
 


    }
}
