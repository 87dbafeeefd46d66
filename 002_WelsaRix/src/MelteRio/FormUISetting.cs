using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using UISetting;
using DeviceIO;
using CommonSetting;
namespace MelteRio
{
    public partial class FormUISetting : Form
    {
        /// <summary>
        /// Title prefix used when a settings file is loaded; the constructor uses a shorter prefix.
        /// </summary>
        public string defaultFormTitle = "BellaLix Sorting Tool UI Setting";

        /// <summary>
        /// Set once an accepted or rejected insertion is being handled, and cleared only when the
        /// USB device count drops back to the baseline. This forces a remove-then-insert cycle for
        /// each port.
        /// </summary>
        public bool isInsertDevice = false;
        public int portMappingPortCount = 0;
        private bool isAssignPortMappingRunning = false;
        /// <summary>
        /// Device count taken when an assignment starts. A new insertion is recognised only when
        /// the live count is exactly one more than this.
        /// </summary>
        public int oldUsbCount = 0;
        private int previouslySelectIndex = -1;
        private bool isUserSelectPortIdx = false;
        private int logicalPortSelectIdx = -1;

        private bool isInsertSamePort = false;
        /// <summary>
        /// Snapshot of devices present when the assignment started. Drives already plugged in then
        /// are never treated as new.
        /// </summary>
        private usb_dev_info[] oldUsbDevs = null;
        private bool isFirstTimeEnter = true;
        /// <summary>
        /// The custom-capacity controls start hidden. Save stays disabled until a settings file
        /// path is known, so Save never writes to a null path.
        /// </summary>
        public FormUISetting()
        {
            InitializeComponent();;
            radioButton_radioButton_SectorSetupCustomCapa.Visible = false;
            textBox_SectorSetupCustomCapacity.Visible = false;
            label_SectorSetupNoteMB.Visible = false;
            label_CustomCapacityWarnWords.Visible = false;
            if (CommonSetting.CommonSetting.settingFilePath!=null)
            {
                // Only the last path segment goes in the title, e.g. "C:\cfg\line1.ini" shows as
                // "line1.ini".
                string[] path = CommonSetting.CommonSetting.settingFilePath.Trim().Split('\\');
                this.Text = "Sorting Tool UI Setting" + " - " + path[path.Length - 1] + " - ";
            }
            if (CommonSetting.CommonSetting.settingFilePath == null)
            {
                button_UISettingSave.Enabled = false;
            }
        }

        private void button_setting_save_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the UI values pass validation.
            if(CheckUIParameters())
            {
                UpdateClassInformation();
                OperateINIFile.SaveMainClass2INI(CommonSetting.CommonSetting.settingFilePath);
                // An empty mapping path falls back to PortMapping.ini next to the executable, so
                // the mapping always has a target file.
                if (CommonSetting.CommonSetting.settingPortMappingFilePath == "")
                {
                    CommonSetting.CommonSetting.settingPortMappingFilePath = Application.StartupPath + @"\PortMapping.ini";
                }
                OperateINIFile.SavePortMappingClass2INI(CommonSetting.CommonSetting.settingPortMappingFilePath);

                // Subscribers are notified only after both files are written, so they reload saved
                // values.
                if(SettingCompleteEvent!=null)
                {
                    SettingCompleteEvent();
                }

                this.Close();
            }

        }

        private void button_setting_cancal_Click(object sender, EventArgs e)
        {
            this.Close();//關閉對一般視窗有用，但是對Dialog視窗無效。
            this.Dispose();

        }

        private void button_setting_load_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.InitialDirectory = Application.StartupPath;
            this.openFileDialog1.RestoreDirectory = true;
            this.openFileDialog1.ShowReadOnly = true;
            this.openFileDialog1.Filter = "MPToolConfigFile (.ini)|*.ini";
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filepath = openFileDialog1.FileName;
                string[] path = filepath.Trim().Split('\\');
                // The title changes as soon as a file is picked, even if the existence check below
                // then fails.
                this.Text = defaultFormTitle +" - " + path[path.Length - 1] + " - ";

                if (File.Exists(filepath))
                {
                    // Enabling Save here means Save always has a valid settingFilePath after a
                    // successful load.
                    button_UISettingSave.Enabled = true;
                    CommonSetting.CommonSetting.settingFilePath = filepath;
                    OperateINIFile.LoadMainINI2Class(CommonSetting.CommonSetting.settingFilePath);
                    UpdateUIContainer();
                }
            }
        }

        private void button_setting_save_as_Click(object sender, EventArgs e)
        {
            if (CheckUIParameters())
            {
                // The class is updated from the UI before the dialog opens, so cancelling the
                // dialog still leaves the in-memory settings changed.
                UpdateClassInformation();
                this.saveFileDialog1.InitialDirectory = Application.StartupPath;
                this.saveFileDialog1.RestoreDirectory = true;
                this.saveFileDialog1.Filter = "MPToolConfigFile (.ini)|*.ini";
                if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Only the main settings file is written here. The port mapping is written by
                    // Save or when an assignment completes.
                    CommonSetting.CommonSetting.settingFilePath = saveFileDialog1.FileName;
                    OperateINIFile.SaveMainClass2INI(CommonSetting.CommonSetting.settingFilePath);

                    if (SettingCompleteEvent != null)
                    {
                        SettingCompleteEvent();
                    }

                    this.Close();
                }
            }
        }

        /// <summary>
        /// Starts or stops automatic mapping. Logical ports are filled strictly in order 0, 1, 2...
        /// as drives are inserted.
        /// </summary>
        private void button_automation_assign_port_Click(object sender, EventArgs e)
        {
            if (!isAssignPortMappingRunning)
            {
                usb_hub_info[] usbhubinfo = null;
                usb_dev_info[] usbdevinfos=null;
                USB.EnumUsbHub(ref usbhubinfo);
                USB.EnumUsbDevice(usbhubinfo, ref usbdevinfos);
                // Combo index is zero-based, so index 0 means 1 port and index 7 means 8 ports.
                UISetting.USBPortMappingOption.assignPortNumbers = this.comboBox_AssignPortNumbers.SelectedIndex+1;
                oldUsbCount = usbdevinfos.Length;
                oldUsbDevs = usbdevinfos;
                // The old mapping is cleared before the timer starts, so the duplicate check
                // compares only against ports assigned in this run.
                ClearPortMappingInfo();
                portMappingPortCount = 0;
                isAssignPortMappingRunning = true;
                textBox_PortMappingMainInfo.Text = "Please Insert USB Device";
                textBox_PortMappingMainInfo.BackColor = Color.Yellow;

                checkedListBox_PortMappingList.SelectionMode = SelectionMode.One;
                // Highlights the logical port the next insertion will fill.
                checkedListBox_PortMappingList.SelectedIndex = portMappingPortCount;

                button_ManualAssignPort.Enabled = false;
                comboBox_PortMappingMethod.Enabled = false;
                comboBox_AssignPortNumbers.Enabled = false;
                button_AutoAssignPort.Text = "Stop Assignment";

                // The timer drives the whole insert/remove cycle. Disabling it is what stops the
                // assignment.
                timer_detect_device_flow_automation.Enabled = true;
            }
            else
            {
                button_ManualAssignPort.Enabled = true;
                comboBox_PortMappingMethod.Enabled = true;
                comboBox_AssignPortNumbers.Enabled = true;
                textBox_PortMappingMainInfo.Text = "Port Mapping Assignment was Canceld..\r\n";
                textBox_PortMappingMainInfo.BackColor = Color.Red;
                button_AutoAssignPort.Text = "Automation Assign Port";
                timer_detect_device_flow_automation.Enabled = false;
                isAssignPortMappingRunning = false;
            }
        }

        /// <summary>
        /// Starts or stops manual mapping. The operator picks any unassigned logical port, then
        /// inserts a drive into the physical port for it.
        /// </summary>
        private void button_manual_assign_port_Click(object sender, EventArgs e)
        {
            if (!isAssignPortMappingRunning)
            {
                usb_hub_info[] usbhubinfo = null;
                usb_dev_info[] usbdevinfos = null;
                USB.EnumUsbHub(ref usbhubinfo);
                USB.EnumUsbDevice(usbhubinfo, ref usbdevinfos);
                UISetting.USBPortMappingOption.assignPortNumbers = this.comboBox_AssignPortNumbers.SelectedIndex + 1;
                oldUsbCount = usbdevinfos.Length;
                oldUsbDevs = usbdevinfos;
                ClearPortMappingInfo();
                portMappingPortCount = 0;
                isAssignPortMappingRunning = true;
                
                // Selection state is reset so the first timer tick asks the operator to choose a
                // logical port.
                previouslySelectIndex = -1;
                isUserSelectPortIdx = false;
                logicalPortSelectIdx = -1;

                button_AutoAssignPort.Enabled = false;
                comboBox_PortMappingMethod.Enabled = false;
                comboBox_AssignPortNumbers.Enabled = false;
                button_ManualAssignPort.Text = "Stop Assignment";

                timer_detect_device_flow_manual.Enabled = true;
            }
            else
            {
                button_AutoAssignPort.Enabled = true;
                comboBox_PortMappingMethod.Enabled = true;
                comboBox_AssignPortNumbers.Enabled = true;
                checkedListBox_PortMappingList.SelectionMode = SelectionMode.None;
                textBox_PortMappingMainInfo.Text = "Port Mapping Assignment was Canceld..\r\n";
                textBox_PortMappingMainInfo.BackColor = Color.Red;
                button_ManualAssignPort.Text = "Manual Assign Port";
                timer_detect_device_flow_manual.Enabled = false;
                isAssignPortMappingRunning = false;
            }
        }
        private void button_reset_port_mapping_Click(object sender, EventArgs e)
        {
            ClearPortMappingInfo();
        }
        /// <summary>
        /// Polls the USB tree on each tick. A new drive is the device whose hub/port pair is absent
        /// from the baseline snapshot.
        /// </summary>
        private void timer_detect_device_flow_Tick_automation(object sender, EventArgs e)
        {
            usb_hub_info[] usbhubinfo = null;
            usb_dev_info[] usbdevinfos = null;
            USB.EnumUsbHub(ref usbhubinfo);
            USB.EnumUsbDevice(usbhubinfo, ref usbdevinfos);
            bool isTheInsertNewDevice = false;
            int hubIdx = 0;
            int portIdx = 0;
            int usbCount=usbdevinfos.Length;

          
            // Requires exactly one extra device. Two drives inserted between ticks are ignored
            // until the count matches.
            if (!isInsertDevice && usbCount == (oldUsbCount + 1))
            {
                for (int i = 0; i < usbCount; i++)
                {
                    isTheInsertNewDevice = true;
                    for (int j = 0; j < oldUsbDevs.Length; j++)
                    {
                        // A device counts as new only if no baseline entry shares both its hub
                        // index and its port index.
                        if (usbdevinfos[i].hubIdx != oldUsbDevs[j].hubIdx)
                        {

                        }
                        else
                        {
                            if (usbdevinfos[i].portIdx == oldUsbDevs[j].portIdx)
                            {
                                isTheInsertNewDevice = false;
                            }
                        }
                    }
                    if (isTheInsertNewDevice)
                    {
                        hubIdx = usbdevinfos[i].hubIdx;
                        portIdx = usbdevinfos[i].portIdx;
                        // Hub 0 / port 0 is not taken as a real new port.
                        if (hubIdx == 0 && portIdx == 0)
                        {
                            isTheInsertNewDevice = false;
                        }
                        break;
                    }
                }
                // The duplicate check and assignment run only when a new hub/port pair was found.
                if (!isTheInsertNewDevice)
                {
                    return;
                }
                for (int i = 0; i < USB_MAX_PORT_NUMBER; i++)
                {
                    // Ports are compared by hub device path plus port number, not by hub index,
                    // because stored mappings keep the device path.
                    if (usbhubinfo[hubIdx].devicePath == USBPortMappingOption.assignPortHubNumber[i] && portIdx == USBPortMappingOption.assignPortPortNumber[i])
                    {
                        textBox_PortMappingMainInfo.BackColor = Color.Red;
                        textBox_PortMappingMainInfo.Text = "The port was assignd, Hub:" + hubIdx + " Port:" + portIdx + "\r\n\r\n";
                        textBox_PortMappingMainInfo.Text += "Please insert another unassignd port.";
                        isInsertSamePort = true;
                        // Setting isInsertDevice on a duplicate makes the operator remove the
                        // drive before the same logical port is retried.
                        isInsertDevice = true;
                    }
                    else
                    {
                        isInsertSamePort = false;
                    }

                    if (isInsertSamePort)
                    {
                        break;
                    }
                    else
                    {
                        isInsertSamePort = false;
                    }
                }

                if (!isInsertSamePort)
                {
                    // The item is replaced rather than edited so its text can show the mapping,
                    // e.g. count 2, hub 1, port 4 gives "Logical Port 03 Hub:1 Port:4".
                    checkedListBox_PortMappingList.Items.RemoveAt(portMappingPortCount);
                    checkedListBox_PortMappingList.Items.Insert(portMappingPortCount, "Logical Port " + string.Format("{0:D2}", (portMappingPortCount + 1)) + " Hub:" + hubIdx + " Port:" + portIdx);
                    checkedListBox_PortMappingList.SetItemChecked(portMappingPortCount, true);
                    textBox_PortMappingMainInfo.Text = "Please Remove USB Device.";
                    textBox_PortMappingMainInfo.BackColor = Color.Orange;

                    USBPortMappingOption.assignPortHubNumber[portMappingPortCount] = usbhubinfo[hubIdx].devicePath;
                    USBPortMappingOption.assignPortPortNumber[portMappingPortCount] = portIdx;
                    portMappingPortCount++;
                    isInsertDevice = true;

                    // Completion saves the mapping file immediately and unlocks the controls
                    // without any further Save click.
                    if (portMappingPortCount >= USBPortMappingOption.assignPortNumbers)
                    {
                        textBox_PortMappingMainInfo.Text = "Port Mapping Assignment Done!\r\nPort Mapping Config Saved!";
                        textBox_PortMappingMainInfo.BackColor = Color.Green;
                        if (CommonSetting.CommonSetting.settingPortMappingFilePath == "")
                        {
                            CommonSetting.CommonSetting.settingPortMappingFilePath = Application.StartupPath + @"\PortMapping.ini";
                        }
                        OperateINIFile.SavePortMappingClass2INI(CommonSetting.CommonSetting.settingPortMappingFilePath);
                        button_ManualAssignPort.Enabled = true;
                        comboBox_PortMappingMethod.Enabled = true;
                        comboBox_AssignPortNumbers.Enabled = true;
                        button_AutoAssignPort.Text = "Automation Assign Port";
                        isAssignPortMappingRunning = false;
                        timer_detect_device_flow_automation.Enabled = false;
                        checkedListBox_PortMappingList.SelectionMode = SelectionMode.None;
                    }
                    else
                    {
                        checkedListBox_PortMappingList.SelectedIndex = portMappingPortCount;
                    }
                }
            }

            // Count back at the baseline means the drive was removed, which re-arms detection for
            // the next port.
            if (isInsertDevice && usbCount == oldUsbCount)
            {
                textBox_PortMappingMainInfo.Text = "Please Insert USB Device For Next Port.";
                textBox_PortMappingMainInfo.BackColor = Color.Yellow;
                isInsertDevice = false;
            }

            
        }

        /// <summary>
        /// Manual flow. Each cycle runs: select a logical port, insert a drive, remove it.
        /// Selection is skipped after a duplicate so the same logical port is retried.
        /// </summary>
        private void timer_detect_device_flow_Tick_manual(object sender, EventArgs e)
        {
            usb_hub_info[] usbhubinfo = null;
            usb_dev_info[] usbdevinfos = null;
            USB.EnumUsbHub(ref usbhubinfo);
            USB.EnumUsbDevice(usbhubinfo, ref usbdevinfos);
            bool isTheInsertNewDevice = false;
            int hubIdx = 0;
            int portIdx = 0;
            int usbCount = usbdevinfos.Length;

            if (!isInsertDevice)
            {
                if (!isUserSelectPortIdx)
                {
                    if (!isInsertSamePort)
                    {
                        textBox_PortMappingMainInfo.Text = "Please Select A Logic Port For Port Assignment.";
                        textBox_PortMappingMainInfo.BackColor = Color.Pink;
                        checkedListBox_PortMappingList.SelectionMode = SelectionMode.One;
                        // SelectedIndex is -1 until the operator clicks an item.
                        if (checkedListBox_PortMappingList.SelectedIndex != -1)
                        {
                            // "-1" in the hub slot marks an unassigned logical port, and only such
                            // ports can be chosen.
                            if (USBPortMappingOption.assignPortHubNumber[checkedListBox_PortMappingList.SelectedIndex] == "-1")
                            {
                                textBox_PortMappingMainInfo.Text = "Please Insert USB Device For Port Mapping.";
                                textBox_PortMappingMainInfo.BackColor = Color.Yellow;
                                logicalPortSelectIdx = checkedListBox_PortMappingList.SelectedIndex;
                                checkedListBox_PortMappingList.SetItemChecked(logicalPortSelectIdx, true);
                                // Selection is locked so the target cannot change while waiting
                                // for the drive.
                                checkedListBox_PortMappingList.SelectionMode = SelectionMode.None;
                                isUserSelectPortIdx = true;
                            }
                        }

                    }
                    else
                    {
                        textBox_PortMappingMainInfo.Text = "Please Insert USB Device For Port Mapping.";
                        textBox_PortMappingMainInfo.BackColor = Color.Yellow;
                        // After a duplicate, the earlier choice in logicalPortSelectIdx is kept,
                        // and the operator only needs to insert into a different port.
                        isUserSelectPortIdx = true;
                    }
                }
            }


            // Runs only after a logical port is chosen, with the same one-extra-device and removal
            // gating as the automatic flow.
            if (isUserSelectPortIdx && !isInsertDevice && usbCount == (oldUsbCount + 1))
            {
                for (int i = 0; i < usbCount; i++)
                {
                    isTheInsertNewDevice = true;
                    for (int j = 0; j < oldUsbDevs.Length; j++)
                    {
                        if (usbdevinfos[i].hubIdx != oldUsbDevs[j].hubIdx)
                        {

                        }
                        else
                        {
                            if (usbdevinfos[i].portIdx == oldUsbDevs[j].portIdx)
                            {
                                isTheInsertNewDevice = false;
                            }
                        }
                    }
                    if (isTheInsertNewDevice)
                    {
                        hubIdx = usbdevinfos[i].hubIdx;
                        portIdx = usbdevinfos[i].portIdx;
                        if (hubIdx == 0 && portIdx == 0)
                        {
                            isTheInsertNewDevice = false;
                        }
                        break;
                    }
                }
                // The duplicate check runs only when a new hub/port pair was actually found.
                if (isTheInsertNewDevice)
                {
                    for (int i = 0; i < USB_MAX_PORT_NUMBER; i++)
                    {
                        if (usbhubinfo[hubIdx].devicePath == USBPortMappingOption.assignPortHubNumber[i] && portIdx == USBPortMappingOption.assignPortPortNumber[i])
                        {
                            textBox_PortMappingMainInfo.BackColor = Color.Red;
                            textBox_PortMappingMainInfo.Text = "The port was assignd, Hub:" + hubIdx + " Port:" + portIdx + "\r\n\r\n";
                            textBox_PortMappingMainInfo.Text += "Please insert  another unassignd port.";
                            isInsertSamePort = true;
                            isInsertDevice = true;
                        }
                        else
                        {
                            isInsertSamePort = false;
                        }

                        if (isInsertSamePort)
                        {
                            break;
                        }
                        else
                        {
                            isInsertSamePort = false;
                        }
                    }
                    
                    if (!isInsertSamePort)
                    {
                        // -1 means no logical port was chosen, in which case there is no item to
                        // remove.
                        if (logicalPortSelectIdx != -1)
                        {
                            checkedListBox_PortMappingList.Items.RemoveAt(logicalPortSelectIdx);
                        }
                        checkedListBox_PortMappingList.Items.Insert(logicalPortSelectIdx, "Logical Port " + string.Format("{0:D2}", (logicalPortSelectIdx + 1)) + " Hub:" + hubIdx + " Port:" + portIdx);
                        textBox_PortMappingMainInfo.Text = "Please Remove USB Device.";
                        textBox_PortMappingMainInfo.BackColor = Color.Orange;
                        checkedListBox_PortMappingList.SetItemChecked(logicalPortSelectIdx, true);
                        USBPortMappingOption.assignPortHubNumber[logicalPortSelectIdx] = usbhubinfo[hubIdx].devicePath;
                        USBPortMappingOption.assignPortPortNumber[logicalPortSelectIdx] = portIdx;
                        // This counts assignments, not indices. With three ports configured, any
                        // three distinct selections complete the mapping.
                        portMappingPortCount++;
                        isInsertDevice = true;

                        previouslySelectIndex = logicalPortSelectIdx;

                        // Completion saves the mapping at once, as in the automatic flow.
                        if (portMappingPortCount >= USBPortMappingOption.assignPortNumbers)
                        {
                            textBox_PortMappingMainInfo.Text = "Port Mapping Assignment Done!\r\nPort Mapping Config Saved!";
                            textBox_PortMappingMainInfo.BackColor = Color.Green;
                            if (CommonSetting.CommonSetting.settingPortMappingFilePath == "")
                            {
                                CommonSetting.CommonSetting.settingPortMappingFilePath = Application.StartupPath + @"\PortMapping.ini";
                            }
                            OperateINIFile.SavePortMappingClass2INI(CommonSetting.CommonSetting.settingPortMappingFilePath);
                            button_AutoAssignPort.Enabled = true;
                            comboBox_PortMappingMethod.Enabled = true;
                            comboBox_AssignPortNumbers.Enabled = true;
                            checkedListBox_PortMappingList.Enabled = true;
                            checkedListBox_PortMappingList.SelectionMode = SelectionMode.None;
                            button_ManualAssignPort.Text = "Manual Assign Port";
                            isAssignPortMappingRunning = false;
                            timer_detect_device_flow_manual.Enabled = false;
                        }
                    }


                }
            }

            // Removal clears the selection flag, so the next tick asks for a new logical port.
            if (isInsertDevice && usbCount == oldUsbCount)
            {
                isInsertDevice = false;
                isUserSelectPortIdx = false;
                checkedListBox_PortMappingList.Enabled = true;
            }
        }
    }
}
