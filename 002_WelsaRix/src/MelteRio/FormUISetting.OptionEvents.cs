/*
 * Event handlers for the settings window. Most handlers turn groups of dependent controls on or
 * off from a checkbox, radio button or combo selection. Others open secondary windows centred over
 * this form, toggle and report the driver state through DFControl, and set the device poller's
 * pause state when the window closes. The MFCC slot handlers and the key-up handlers all call
 * UpdateValidBytes, so the byte count is recomputed after every enable, length or text change.
 * FormUISetting_Load repeats the enable rules of several CheckedChanged handlers so the controls
 * start out consistent with their values, which means each such rule lives in two places and must
 * be changed in both.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using MelteRio;
using CommonSetting;
namespace MelteRio
{
    public partial class FormUISetting : Form
    {

        /// <summary>
        /// Records the selected format mode in the shared UISetting.ManufactureOption, then opens a
        /// non-modal UIBinSetup window and centres it over this form. The radios are tested in a
        /// fixed order and the first checked one wins; the enum value is stored as an int index.
        /// </summary>
        private void button_ExecBinUISetup_Click(object sender, EventArgs e)
        {
            // If none of these four radios is checked, manufactoryModeIdx is not assigned here and
            // keeps whatever value it already had, so the bin setup window works with the previous
            // mode.
            if (radioButton_LowLvlFormat.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = (int)UFD_dFlow.MANUFACTURE_MODE.LOW_LVL_FW_MODE;
            }
            else if(radioButton_HighLvlFormat.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = (int)UFD_dFlow.MANUFACTURE_MODE.HIGH_LVL_FW_MODE;
            }
            else if (radioButton_LoadNFTable.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = (int)UFD_dFlow.MANUFACTURE_MODE.LOAD_NF_MODE;
            }
            else if (radioButton_EraseNFOnly.Checked)
            {
                UISetting.ManufactureOption.manufactoryModeIdx = (int)UFD_dFlow.MANUFACTURE_MODE.ERASE_NF_ONLY_MODE;
            }
            // Show is non-modal, so this handler returns at once and both windows stay usable. The
            // window is placed after Show, so it appears first at its default position and is then
            // moved.
            UIBinSetup uIBinSetup = new UIBinSetup();
            Point m_DisplayOnMe = default(Point);
            uIBinSetup.Show();
            // Horizontal centring, for example: this form is 800 wide at X=100 and the child is
            // 400 wide, so X = (800-400)/2 + 100 = 300. A child as wide as this form or wider is
            // aligned to this form's left edge, which avoids a negative offset.
            if (uIBinSetup.Size.Width < this.Size.Width)
            {
                m_DisplayOnMe.X = (this.Size.Width - uIBinSetup.Size.Width) / 2;
                m_DisplayOnMe.X += this.Location.X;
            }
            else
            {
                m_DisplayOnMe.X = this.Location.X;
            }
            // Vertical rule, for example: a 300-high child over a 600-high form at Y=50 gets Y =
            // (600-300)/2 + 50 = 200. A child as tall or taller is aligned to this form's top.
            if (uIBinSetup.Size.Height < this.Size.Height)
            {
                m_DisplayOnMe.Y = (this.Size.Height - uIBinSetup.Size.Height) / 2;
                m_DisplayOnMe.Y += this.Location.Y;
            }
            else
            {
                m_DisplayOnMe.Y = this.Location.Y;
            }
            uIBinSetup.Location = m_DisplayOnMe;
        }

        /// <summary>
        /// Acts only when the auto-capacity radio becomes checked. It disables the bin setup button
        /// and the custom capacity box and clears the box. When the radio is unchecked this handler
        /// does nothing; checkBox_IsEnableSorting_CheckedChanged and Load turn these controls back
        /// on when sorting is checked.
        /// </summary>
        private void radioButton_BadSectorSetupAutoCap_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton_SectorSetupAutoCap.Checked == true)
            {
                this.button_ExecBinUISetup.Enabled = false;
                this.textBox_SectorSetupCustomCapacity.Enabled = false;
                // Clearing the text means a custom capacity typed earlier is lost when auto
                // capacity is chosen, so it cannot be read back later.
                this.textBox_SectorSetupCustomCapacity.Text = "";
            }
        }
        /// <summary>
        /// Enables or disables the whole sorting option group from checkBox_IsEnableNFSorting.
        /// Enabling sets every listed control to true without looking at which format or capacity
        /// radio is selected, so the custom capacity box is enabled even when auto capacity is
        /// chosen. Only Enabled changes here: checked states and combo selections are kept while
        /// the group is disabled.
        /// </summary>
        private void checkBox_IsEnableSorting_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableNFSorting.Checked == true)
            {
                this.radioButton_HighLvlFormat.Enabled = true;
                this.radioButton_LowLvlFormat.Enabled = true;
                this.comboBox_ECCLimit.Enabled = true;
                this.comboBox_OptiOption.Enabled = true;
                this.radioButton_LoadNFTable.Enabled = true;
                this.radioButton_SectorSetupAutoCap.Enabled = true;
                this.radioButton_SectorSetupBinCap.Enabled = true;
                this.button_ExecBinUISetup.Enabled = true;
                this.radioButton_radioButton_SectorSetupCustomCapa.Enabled = true;
                this.textBox_SectorSetupCustomCapacity.Enabled = true;
            }
            else
            {
                this.radioButton_HighLvlFormat.Enabled = false;
                this.radioButton_LowLvlFormat.Enabled = false;
                this.comboBox_ECCLimit.Enabled = false;
                this.comboBox_OptiOption.Enabled = false;
                this.radioButton_LoadNFTable.Enabled = false;
                this.radioButton_SectorSetupAutoCap.Enabled = false;
                this.radioButton_SectorSetupBinCap.Enabled = false;
                this.button_ExecBinUISetup.Enabled = false;
                this.radioButton_radioButton_SectorSetupCustomCapa.Enabled = false;
                this.textBox_SectorSetupCustomCapacity.Enabled = false;
            }
        }

        /// <summary>
        /// The self-test sub-options follow checkBox_IsEnableFWSelfTest. Only Enabled is changed,
        /// so counts, types and checkbox values chosen earlier survive being disabled and come back
        /// unchanged when the test is re-enabled.
        /// </summary>
        private void checkBox_IsEnableFWSelfTest_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableFWSelfTest.Checked == true)
            {
                comboBox_FWSelfTestTimes.Enabled = true;
                checkBox_IsAutoFixBB.Enabled = true;
                checkBox_IsVerifyFailAutoStop.Enabled = true;
                comboBox_FWSelfTestType.Enabled = true;
                comboBox_FWSelfTestTestCapa.Enabled = true;
            }
            else
            {
                comboBox_FWSelfTestTimes.Enabled = false;
                checkBox_IsAutoFixBB.Enabled = false;
                checkBox_IsVerifyFailAutoStop.Enabled = false;
                comboBox_FWSelfTestType.Enabled = false;
                comboBox_FWSelfTestTestCapa.Enabled = false;
            }
        }

        private void checkBox_IsAutoFixBB_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the device poller's pause state from the stored auto-detect option: Pause(false)
        /// when it is on and Pause(true) otherwise. It reads UISetting.USBPortMappingOption, not
        /// the checkbox, so the result depends on what has been written to UISetting by the time
        /// the window closes.
        /// </summary>
        private void FormUISetting_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (UISetting.USBPortMappingOption.isEnableAutoDetect == true)
            {
                RentaLix.DevicePoller.Pause(false);
            }
            else
            {
                RentaLix.DevicePoller.Pause(true);
            }

        }

        /// <summary>
        /// PCB mode and auto-detect exclude each other. Checking PCB mode forces auto-detect off
        /// and locks it. Unchecking PCB mode only unlocks auto-detect and leaves it unchecked, so
        /// the user must switch it back on.
        /// </summary>
        private void checkBox_isEnablePCBMode_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_isEnablePCBMode.Checked)
            {
                // Unchecking comes before disabling so the locked checkbox cannot keep a true
                // value. If auto-detect was checked, this assignment also raises its own
                // CheckedChanged event.
                checkBox_isEnableAutoDetect.Checked = false;
                checkBox_isEnableAutoDetect.Enabled = false;
            }
            else
            {
                checkBox_isEnableAutoDetect.Enabled = true;
            }
        }

        /// <summary>
        /// Opens FormEngineer_NFSetup non-modally and centres it with the same rule as the bin
        /// setup window.
        /// </summary>
        private void button_EnableNFSetupForm_Click(object sender, EventArgs e)
        {
            FormEngineer_NFSetup frmNFSetup = new FormEngineer_NFSetup();
            Point m_DisplayOnMe = default(Point);
            frmNFSetup.Show();
            if (frmNFSetup.Size.Width < this.Size.Width)
            {
                m_DisplayOnMe.X = (this.Size.Width - frmNFSetup.Size.Width) / 2;
                m_DisplayOnMe.X += this.Location.X;
            }
            else
            {
                m_DisplayOnMe.X = this.Location.X;
            }
            if (frmNFSetup.Size.Height < this.Size.Height)
            {
                m_DisplayOnMe.Y = (this.Size.Height - frmNFSetup.Size.Height) / 2;
                m_DisplayOnMe.Y += this.Location.Y;
            }
            else
            {
                m_DisplayOnMe.Y = this.Location.Y;
            }
            frmNFSetup.Location = m_DisplayOnMe;
        }

        /// <summary>
        /// Refreshes the driver status first. Only when isPwdCorrect is true does it apply the
        /// engineering-mode visibility and the initial enable rules. When it is false, the controls
        /// keep their designer state, and only the small-screen size adjustment below still
        /// applies.
        /// </summary>
        private void FormUISetting_Load(object sender, EventArgs e)
        {
            // Runs whatever the password state is, so the driver label and the install/remove
            // button text are correct as soon as the window appears.
            SetFormDFDStatus();
            if (isPwdCorrect)
            {
                // The static CommonSetting.enableEngineeringMode flag decides whether
                // engineer-only buttons and settings are shown or hidden.
                if (CommonSetting.CommonSetting.enableEngineeringMode)
                {
                    button_EnableNFSetupForm.Visible = true;
                    button_EnableNFSetupForm.Enabled = true;

                    button_SortingAdvanceSetting.Visible = true;
                    button_SortingAdvanceSetting.Enabled = true;
                }
                else
                {
                    button_SortingAdvanceSetting.Visible = false;
                    button_SortingAdvanceSetting.Enabled = false;
                    // Three RemoveAt(2) calls remove the items that were at indexes 2, 3 and 4,
                    // because each removal shifts the later items down by one. For example,
                    // [a,b,c,d,e,f] becomes [a,b,f]. The combo box must hold at least five items
                    // here, otherwise RemoveAt throws ArgumentOutOfRangeException.
                    comboBox_NFSelectCE.Items.RemoveAt(2);
                    comboBox_NFSelectCE.Items.RemoveAt(2);
                    comboBox_NFSelectCE.Items.RemoveAt(2);
                    // The checkbox is hidden, unchecked and disabled together, so a hidden control
                    // cannot carry a true value into the settings.
                    checkBox_EnableModifyFWForm.Visible = false;
                    checkBox_EnableModifyFWForm.Checked = false;
                    checkBox_EnableModifyFWForm.Enabled = false;
                    button_EnableNFSetupForm.Visible = false;
                    button_EnableNFSetupForm.Enabled = false;
                    groupBox_scrambleSettings.Visible = false;

                    // These engineer-only controls are only hidden, not disabled or reset, so they
                    // keep whatever values the form loaded with.
                    label_slcAreaECCSetting.Visible = false;
                    comboBox_SLCECCLimit.Visible = false;
                    label_tlcMergeSetting.Visible = false;
                    comboBox_TLCMergeSetting.Visible = false;
                    label_exMergeTh.Visible = false;
                    comboBox_ExMergeThre.Visible = false;
                    groupBox_engineer.Visible = false;
                    label_FWSelfTestTestCapa.Visible = false;
                    comboBox_FWSelfTestTestCapa.Visible = false;
                    checkBox_ChangeCodeMode.Visible = false;
                    checkBox_HLF_Skip_WLC.Visible = false;
                }

                // Same rule as checkBox_IsEnableSorting_CheckedChanged, applied here so the first
                // display matches the sorting checkbox's initial value; a change to that rule must
                // be made in both places.
                if (checkBox_IsEnableNFSorting.Checked == true)
                {
                    this.radioButton_HighLvlFormat.Enabled = true;
                    this.radioButton_LowLvlFormat.Enabled = true;
                    this.comboBox_ECCLimit.Enabled = true;
                    this.comboBox_OptiOption.Enabled = true;
                    this.radioButton_LoadNFTable.Enabled = true;
                    this.radioButton_SectorSetupAutoCap.Enabled = true;
                    this.radioButton_SectorSetupBinCap.Enabled = true;
                    this.button_ExecBinUISetup.Enabled = true;
                    this.radioButton_radioButton_SectorSetupCustomCapa.Enabled = true;
                    this.textBox_SectorSetupCustomCapacity.Enabled = true;
                }
                else
                {
                    this.radioButton_HighLvlFormat.Enabled = false;
                    this.radioButton_LowLvlFormat.Enabled = false;
                    this.comboBox_ECCLimit.Enabled = false;
                    this.comboBox_OptiOption.Enabled = false;
                    this.radioButton_LoadNFTable.Enabled = false;
                    this.radioButton_SectorSetupAutoCap.Enabled = false;
                    this.radioButton_SectorSetupBinCap.Enabled = false;
                    this.button_ExecBinUISetup.Enabled = false;
                    this.radioButton_radioButton_SectorSetupCustomCapa.Enabled = false;
                    this.textBox_SectorSetupCustomCapacity.Enabled = false;
                }
                // Mirrors checkBox_IsEnableSpeedRWTest_CheckedChanged so the speed test limits
                // start enabled or disabled to match the checkbox.
                if (checkBox_IsEnableSpeedRWTest.Checked == true)
                {
                    this.comboBox_RWSpeedTestingSelectTT.Enabled = true;
                    this.textBox_RWTestWLimit.Enabled = true;
                    this.textBox_RWTestRLimit.Enabled = true;
                }
                else
                {
                    this.comboBox_RWSpeedTestingSelectTT.Enabled = false;
                    this.textBox_RWTestWLimit.Enabled = false;
                    this.textBox_RWTestRLimit.Enabled = false;
                }
                // High-level format enables the code-mode and skip options. Any other mode
                // disables and unchecks them, the same way radioButton_LowLvlFormat_CheckedChanged
                // does. Here the ECC and optimisation combos follow only the sorting checkbox
                // above, not the selected format.
                if (radioButton_HighLvlFormat.Checked == true)
                {
                    this.checkBox_ChangeCodeMode.Enabled = true;
                    this.checkBox_HLF_Skip_WLC.Enabled = true;
                }
                else
                {
                    this.checkBox_ChangeCodeMode.Enabled = false;
                    this.checkBox_HLF_Skip_WLC.Enabled = false;
                    this.checkBox_ChangeCodeMode.Checked = false;
                    this.checkBox_HLF_Skip_WLC.Checked = false;
                }
            }
            // This runs even when the password check failed. The test is "not greater than 800",
            // so a screen exactly 800 high is also resized: for example, a 768 or 800 high screen
            // gives a 650 high window that is 20 pixels wider.
            if (!(Screen.PrimaryScreen.Bounds.Height > 800)) //低分辨率屏幕适配
            {
                this.Size = new System.Drawing.Size(this.Size.Width + 20, 650);
            }
        }

        /// <summary>
        /// Index 1 disables the threshold combo, and indexes 0 and 2 enable it. Any other index,
        /// including -1 when nothing is selected, leaves its Enabled state as it was.
        /// </summary>
        private void comboBox_TLCMergeSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox_TLCMergeSetting.SelectedIndex == 0)
            {
                this.comboBox_ExMergeThre.Enabled = true;
            }
            else if (this.comboBox_TLCMergeSetting.SelectedIndex == 1)
            {
                this.comboBox_ExMergeThre.Enabled = false;
            }
            else if (this.comboBox_TLCMergeSetting.SelectedIndex == 2)
            {
                this.comboBox_ExMergeThre.Enabled = true;
            }
        }

        /// <summary>
        /// Toggles the driver: a successful GetVersion counts as installed, so the driver is
        /// removed; otherwise it is installed. The display is then refreshed by querying GetVersion
        /// again, so label and button show the driver's real state after the attempt, not the
        /// result of the attempt.
        /// </summary>
        private void button_DFDInstallRemove_Click(object sender, EventArgs e)
        {
            bool ret = true;
            string version = "";
            if (DFControl.GetVersion(out version) == true)
            {
                ret = DFControl.RemoveDFDriver();
            }
            else
            {
                ret = DFControl.InstallDFDriver();
            }
            SetFormDFDStatus();
        }

        /// <summary>
        /// A true result from GetVersion is treated as installed. The "\n" puts status and version
        /// on separate lines of the label. The button text names the action the next click of
        /// button_DFDInstallRemove will take.
        /// </summary>
        private void SetFormDFDStatus()
        {
            string version;
            bool ret = DFControl.GetVersion(out version);
            if (ret == true)
            {
                label_DFDStatus.Text = "Driver Status: OK \nDriver Version: " + version;
                button_DFDInstallRemove.Text = "Remove Driver";
            }
            else
            {
                label_DFDStatus.Text = "Driver Status: Non-Install!";
                button_DFDInstallRemove.Text = "Install Driver";
            }
        }
        /// <summary>
        /// The same enable rule is repeated in FormUISetting_Load for the initial state; keep the
        /// two in step.
        /// </summary>
        private void checkBox_IsEnableSpeedRWTest_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableSpeedRWTest.Checked == true)
            {
                this.comboBox_RWSpeedTestingSelectTT.Enabled = true;
                this.textBox_RWTestWLimit.Enabled = true;
                this.textBox_RWTestRLimit.Enabled = true;
            }
            else
            {
                this.comboBox_RWSpeedTestingSelectTT.Enabled = false;
                this.textBox_RWTestWLimit.Enabled = false;
                this.textBox_RWTestRLimit.Enabled = false;
            }
        }

        /// <summary>
        /// The block-count combo is usable only while multi-CE testing is checked. Its selection is
        /// kept when it is disabled.
        /// </summary>
        private void checkBox_IsEnableNFMultiCETesting_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableNFMultiCETesting.Checked == true)
            {
                this.comboBox_NFMultiCETestingBlkNumber.Enabled = true;
            }
            else
            {
                this.comboBox_NFMultiCETestingBlkNumber.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the password-change window non-modally and centres it over this form with the same
        /// width and height rule as the other child windows.
        /// </summary>
        private void button_ModifyPassword_Click(object sender, EventArgs e)
        {
            Form_SettingPwd frmSettingPwd = new Form_SettingPwd();
            frmSettingPwd.Show();
            Point m_DisplayOnMe = default(Point);
            if (frmSettingPwd.Size.Width < this.Size.Width)
            {
                m_DisplayOnMe.X = (this.Size.Width - frmSettingPwd.Size.Width) / 2;
                m_DisplayOnMe.X += this.Location.X;
            }
            else
            {
                m_DisplayOnMe.X = this.Location.X;
            }
            if (frmSettingPwd.Size.Height < this.Size.Height)
            {
                m_DisplayOnMe.Y = (this.Size.Height - frmSettingPwd.Size.Height) / 2;
                m_DisplayOnMe.Y += this.Location.Y;
            }
            else
            {
                m_DisplayOnMe.Y = this.Location.Y;
            }
            frmSettingPwd.Location = m_DisplayOnMe;
        }

        /// <summary>
        /// It does not test Checked, so it applies the high-level state both when this radio
        /// becomes checked and when it becomes unchecked.
        /// </summary>
        private void radioButton_HighLvlFormat_CheckedChanged(object sender, EventArgs e)
        {
            // The ECC limit and optimisation combos are locked in high-level mode. The low-level
            // handler, the sorting checkbox handler and Load can turn them back on.
            this.comboBox_ECCLimit.Enabled = false;
            this.comboBox_OptiOption.Enabled = false;
            this.checkBox_ChangeCodeMode.Enabled = true;
            this.checkBox_HLF_Skip_WLC.Enabled = true;
        }

        /// <summary>
        /// Enables the ECC and optimisation combos. It also disables and unchecks the two
        /// high-level-only checkboxes, so a code-mode or skip choice made in high-level mode is not
        /// kept in low-level mode.
        /// </summary>
        private void radioButton_LowLvlFormat_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBox_ECCLimit.Enabled = true;
            this.comboBox_OptiOption.Enabled = true;
            this.checkBox_ChangeCodeMode.Enabled = false;
            this.checkBox_HLF_Skip_WLC.Enabled = false;
            this.checkBox_ChangeCodeMode.Checked = false;
            this.checkBox_HLF_Skip_WLC.Checked = false;
        }

        /// <summary>
        /// The fifteen slot handlers, 00 to 14, are identical except for the slot number. Each
        /// turns its slot's name, length and content controls on or off together, then recounts
        /// with UpdateValidBytes. A change to one slot's handler should be copied to all of them.
        /// </summary>
        private void checkBox_IsEnableMFCC00_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC00.Checked == true)
            {
                this.textBox_MFCCName00.Enabled = true;
                this.comboBox_MFCCLen00.Enabled = true;
                this.textBox_MFCCContext00.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName00.Enabled = false;
                this.comboBox_MFCCLen00.Enabled = false;
                this.textBox_MFCCContext00.Enabled = false;
            }
            // Called in both branches, so disabling a slot triggers a recount just as enabling one
            // does.
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC01_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC01.Checked == true)
            {
                this.textBox_MFCCName01.Enabled = true;
                this.comboBox_MFCCLen01.Enabled = true;
                this.textBox_MFCCContext01.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName01.Enabled = false;
                this.comboBox_MFCCLen01.Enabled = false;
                this.textBox_MFCCContext01.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC02_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC02.Checked == true)
            {
                this.textBox_MFCCName02.Enabled = true;
                this.comboBox_MFCCLen02.Enabled = true;
                this.textBox_MFCCContext02.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName02.Enabled = false;
                this.comboBox_MFCCLen02.Enabled = false;
                this.textBox_MFCCContext02.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC03_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC03.Checked == true)
            {
                this.textBox_MFCCName03.Enabled = true;
                this.comboBox_MFCCLen03.Enabled = true;
                this.textBox_MFCCContext03.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName03.Enabled = false;
                this.comboBox_MFCCLen03.Enabled = false;
                this.textBox_MFCCContext03.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC04_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC04.Checked == true)
            {
                this.textBox_MFCCName04.Enabled = true;
                this.comboBox_MFCCLen04.Enabled = true;
                this.textBox_MFCCContext04.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName04.Enabled = false;
                this.comboBox_MFCCLen04.Enabled = false;
                this.textBox_MFCCContext04.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC05_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC05.Checked == true)
            {
                this.textBox_MFCCName05.Enabled = true;
                this.comboBox_MFCCLen05.Enabled = true;
                this.textBox_MFCCContext05.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName05.Enabled = false;
                this.comboBox_MFCCLen05.Enabled = false;
                this.textBox_MFCCContext05.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC06_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC06.Checked == true)
            {
                this.textBox_MFCCName06.Enabled = true;
                this.comboBox_MFCCLen06.Enabled = true;
                this.textBox_MFCCContext06.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName06.Enabled = false;
                this.comboBox_MFCCLen06.Enabled = false;
                this.textBox_MFCCContext06.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC07_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC07.Checked == true)
            {
                this.textBox_MFCCName07.Enabled = true;
                this.comboBox_MFCCLen07.Enabled = true;
                this.textBox_MFCCContext07.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName07.Enabled = false;
                this.comboBox_MFCCLen07.Enabled = false;
                this.textBox_MFCCContext07.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC08_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC08.Checked == true)
            {
                this.textBox_MFCCName08.Enabled = true;
                this.comboBox_MFCCLen08.Enabled = true;
                this.textBox_MFCCContext08.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName08.Enabled = false;
                this.comboBox_MFCCLen08.Enabled = false;
                this.textBox_MFCCContext08.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC09_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC09.Checked == true)
            {
                this.textBox_MFCCName09.Enabled = true;
                this.comboBox_MFCCLen09.Enabled = true;
                this.textBox_MFCCContext09.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName09.Enabled = false;
                this.comboBox_MFCCLen09.Enabled = false;
                this.textBox_MFCCContext09.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC10_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC10.Checked == true)
            {
                this.textBox_MFCCName10.Enabled = true;
                this.comboBox_MFCCLen10.Enabled = true;
                this.textBox_MFCCContext10.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName10.Enabled = false;
                this.comboBox_MFCCLen10.Enabled = false;
                this.textBox_MFCCContext10.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC11_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC11.Checked == true)
            {
                this.textBox_MFCCName11.Enabled = true;
                this.comboBox_MFCCLen11.Enabled = true;
                this.textBox_MFCCContext11.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName11.Enabled = false;
                this.comboBox_MFCCLen11.Enabled = false;
                this.textBox_MFCCContext11.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC12_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC12.Checked == true)
            {
                this.textBox_MFCCName12.Enabled = true;
                this.comboBox_MFCCLen12.Enabled = true;
                this.textBox_MFCCContext12.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName12.Enabled = false;
                this.comboBox_MFCCLen12.Enabled = false;
                this.textBox_MFCCContext12.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC13_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC13.Checked == true)
            {
                this.textBox_MFCCName13.Enabled = true;
                this.comboBox_MFCCLen13.Enabled = true;
                this.textBox_MFCCContext13.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName13.Enabled = false;
                this.comboBox_MFCCLen13.Enabled = false;
                this.textBox_MFCCContext13.Enabled = false;
            }
            UpdateValidBytes();
        }

        private void checkBox_IsEnableMFCC14_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsEnableMFCC14.Checked == true)
            {
                this.textBox_MFCCName14.Enabled = true;
                this.comboBox_MFCCLen14.Enabled = true;
                this.textBox_MFCCContext14.Enabled = true;
            }
            else
            {
                this.textBox_MFCCName14.Enabled = false;
                this.comboBox_MFCCLen14.Enabled = false;
                this.textBox_MFCCContext14.Enabled = false;
            }
            UpdateValidBytes();
        }

        /// <summary>
        /// Recounts first, then limits the content box to the length chosen in the combo. For
        /// example, text "8" gives MaxLength 8, which caps further typing at 8 characters. Setting
        /// MaxLength does not shorten text that is already longer.
        /// </summary>
        private void comboBox_MFCCLen00_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            // int.Parse throws FormatException if the combo text is not a plain integer, so the
            // length combo is expected to hold only numeric entries.
            if (this.comboBox_MFCCLen00.Text != "")
            {
                this.textBox_MFCCContext00.MaxLength = int.Parse(comboBox_MFCCLen00.Text);
            }
            else
            {
                // With no length chosen, MaxLength 0 on a WinForms TextBox means no specific
                // limit. An empty length therefore removes the cap rather than blocking input; the
                // same holds for every slot below.
                this.textBox_MFCCContext00.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen01_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen01.Text != "")
            {
                this.textBox_MFCCContext01.MaxLength = int.Parse(comboBox_MFCCLen01.Text);
            }
            else
            {
                this.textBox_MFCCContext01.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen02_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen02.Text != "")
            {
                this.textBox_MFCCContext02.MaxLength = int.Parse(comboBox_MFCCLen02.Text);
            }
            else
            {
                this.textBox_MFCCContext02.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen03_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen03.Text != "")
            {
                this.textBox_MFCCContext03.MaxLength = int.Parse(comboBox_MFCCLen03.Text);
            }
            else
            {
                this.textBox_MFCCContext03.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen04_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen04.Text != "")
            {
                this.textBox_MFCCContext04.MaxLength = int.Parse(comboBox_MFCCLen04.Text);
            }
            else
            {
                this.textBox_MFCCContext04.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen05_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen05.Text != "")
            {
                this.textBox_MFCCContext05.MaxLength = int.Parse(comboBox_MFCCLen05.Text);
            }
            else
            {
                this.textBox_MFCCContext05.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen06_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen06.Text != "")
            {
                this.textBox_MFCCContext06.MaxLength = int.Parse(comboBox_MFCCLen06.Text);
            }
            else
            {
                this.textBox_MFCCContext06.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen07_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen07.Text != "")
            {
                this.textBox_MFCCContext07.MaxLength = int.Parse(comboBox_MFCCLen07.Text);
            }
            else
            {
                this.textBox_MFCCContext07.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen08_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen08.Text != "")
            {
                this.textBox_MFCCContext08.MaxLength = int.Parse(comboBox_MFCCLen08.Text);
            }
            else
            {
                this.textBox_MFCCContext08.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen09_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen09.Text != "")
            {
                this.textBox_MFCCContext09.MaxLength = int.Parse(comboBox_MFCCLen09.Text);
            }
            else
            {
                this.textBox_MFCCContext09.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen10_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen10.Text != "")
            {
                this.textBox_MFCCContext10.MaxLength = int.Parse(comboBox_MFCCLen10.Text);
            }
            else
            {
                this.textBox_MFCCContext10.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen11_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen11.Text != "")
            {
                this.textBox_MFCCContext11.MaxLength = int.Parse(comboBox_MFCCLen11.Text);
            }
            else
            {
                this.textBox_MFCCContext11.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen12_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen12.Text != "")
            {
                this.textBox_MFCCContext12.MaxLength = int.Parse(comboBox_MFCCLen12.Text);
            }
            else
            {
                this.textBox_MFCCContext12.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen13_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen13.Text != "")
            {
                this.textBox_MFCCContext13.MaxLength = int.Parse(comboBox_MFCCLen13.Text);
            }
            else
            {
                this.textBox_MFCCContext13.MaxLength = 0;
            }
        }

        private void comboBox_MFCCLen14_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidBytes();
            if (this.comboBox_MFCCLen14.Text != "")
            {
                this.textBox_MFCCContext14.MaxLength = int.Parse(comboBox_MFCCLen14.Text);
            }
            else
            {
                this.textBox_MFCCContext14.MaxLength = 0;
            }
        }

        /// <summary>
        /// Each key-up handler only recounts, so the byte count tracks every key released in the
        /// controls wired to that slot, not just changes of selection.
        /// </summary>
        private void KeyUpMFCCColumn00(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn01(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn02(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn03(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn04(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn05(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn06(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn07(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn08(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn09(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn10(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn11(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn12(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn13(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        private void KeyUpMFCCColumn14(object sender, KeyEventArgs e)
        {
            UpdateValidBytes();
        }

        /// <summary>
        /// Any control wired to this handler refreshes the preview label through UpdateViewLable
        /// whenever its message changes.
        /// </summary>
        private void PreViewTheMsgChanged(object sender, EventArgs e)
        {
            UpdateViewLable();
        }

        /// <summary>
        /// Shared by the colour labels: the sender must be a Label, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        private void ColorChanged(object sender, EventArgs e)
        {
            Label object_Label = (Label)sender;
            // A new dialog is created each time, so it opens at its default colour rather than the
            // label's current background colour.
            ColorDialog dialog = new ColorDialog();
            // Cancelling the dialog leaves the label's colour unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                object_Label.BackColor = dialog.Color;
            }
            // The preview is refreshed whether or not a colour was picked.
            UpdateViewLable();
        }


    }
}
