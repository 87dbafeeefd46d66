using System;
using System.Drawing;
using System.Windows.Forms;
using UISetting;

namespace MelteRio
{
    /// <summary>
    /// Main form helpers: the setting summary in the info box, the sorting time limit, the serial
    /// number counter and the disk filter button.
    /// </summary>
    public static class MainFormFunc
    {
        /// <summary>
        /// Sets the form title and lists the loaded setting in the info box, replacing what it
        /// showed before.
        /// </summary>
        public static void UpdateMainFormInfo(RichTextBox infoBox, NormalMainForm mainForm)
        {
            mainForm.Text = CommonSetting.CommonSetting.defaultFormTitle;

            infoBox.Clear();
            infoBox.SelectionColor = Color.Black;
            infoBox.AppendText("Setting File: " + FileNameOf(CommonSetting.CommonSetting.settingFilePath) + Environment.NewLine);
            infoBox.AppendText("Port Mapping File: " + FileNameOf(CommonSetting.CommonSetting.settingPortMappingFilePath) + Environment.NewLine);
            infoBox.AppendText("Manufacture Mode: " + (UFD_dFlow.MANUFACTURE_MODE)ManufactureOption.manufactoryModeIdx
                               + ", NF Sorting: " + (ManufactureOption.isEnableNFSorting ? "Enable" : "Disable")
                               + ", Format: " + (ManufactureOption.isEnableFormatDisk ? "Enable (" + ManufactureOption.diskLabel + ")" : "Disable") + Environment.NewLine);
            infoBox.AppendText("VID: " + USBOption.VID_HEX + ", PID: " + USBOption.PID_HEX
                               + ", " + USBOption.descManufactoryName + " " + USBOption.descProductName + Environment.NewLine);

            string serialNumber;
            switch (USBOption.serialNumberGenerateMethodIdx)
            {
                case 0:
                    serialNumber = "Random, " + USBOption.serialNumberLength + " digits";
                    break;
                case 3:
                    serialNumber = "From Device";
                    break;
                default:
                    serialNumber = "Next " + USBOption.serialNumberBegin + " (End " + USBOption.serialNumberEnd + ")";
                    break;
            }
            infoBox.AppendText("Serial Number: " + serialNumber + Environment.NewLine);

            string portMapping;
            switch (USBPortMappingOption.portMappingMethodIdx)
            {
                case 0:
                    portMapping = "Free Assignment";
                    break;
                case 1:
                    portMapping = "Set Assignment, " + USBPortMappingOption.assignPortNumbers + " Ports";
                    break;
                default:
                    portMapping = "Purpose Assignment";
                    break;
            }
            infoBox.AppendText("Port Mapping: " + portMapping
                               + ", Auto Detect: " + (USBPortMappingOption.isEnableAutoDetect ? "On" : "Off")
                               + ", PCB Mode: " + (USBPortMappingOption.isEnablePCBMode ? "On" : "Off"));
        }

        // Paths are built with backslashes; the part after the last one is the file name.
        private static string FileNameOf(string path)
        {
            if (path == null) return "";
            string[] parts = path.Trim().Split('\\');
            return parts[parts.Length - 1];
        }

        /// <summary>
        /// Time limit in seconds for one port: a fixed part for firmware loading and format, and a
        /// part per GB of flash that grows with the bits per cell the flow sorts (0x10 TLC eX3,
        /// 0x21/0x22 19nm eX2, else eX2).
        /// </summary>
        public static void SetupSortingTime(out double timeout, byte capacity, byte operationFlag)
        {
            double secondsPerGB;
            if (operationFlag == 0x10)
            {
                secondsPerGB = 180;
            }
            else if (operationFlag == 0x21 || operationFlag == 0x22)
            {
                secondsPerGB = 120;
            }
            else
            {
                secondsPerGB = 90;
            }
            timeout = 300 + secondsPerGB * capacity;
        }

        /// <summary>
        /// Advances the next serial number by one. Only the positions marked '#' in the mask count,
        /// in decimal (method 1) or hex (method 2), the last one first; for example "AB19" with
        /// mask "AB##" becomes "AB20". Random (0) and device (3) serial numbers have no counter.
        /// </summary>
        public static void IncreaseUsbSerialNumber()
        {
            int radix;
            if (USBOption.serialNumberGenerateMethodIdx == 1)
            {
                radix = 10;
            }
            else if (USBOption.serialNumberGenerateMethodIdx == 2)
            {
                radix = 16;
            }
            else
            {
                return;
            }

            char[] serialChars = USBOption.serialNumberBegin.ToCharArray();
            string mask = USBOption.serialNumberMask;
            for (int idx = serialChars.Length - 1; idx >= 0; idx--)
            {
                if (idx >= mask.Length || mask[idx] != '#') continue;

                int digit = Convert.ToInt32(serialChars[idx].ToString(), radix) + 1;
                if (digit < radix)
                {
                    serialChars[idx] = digit.ToString("X")[0];
                    break;
                }
                // Carry into the next counted position on the left.
                serialChars[idx] = '0';
            }
            USBOption.serialNumberBegin = new string(serialChars);
        }

        /// <summary>
        /// Disk filter button: installs the driver, or removes it when it is installed (as the
        /// settings form's Install/Remove Driver button).
        /// </summary>
        public static void ClickMainFormDFDButton(Button dfdButton)
        {
            string version;
            if (DFControl.GetVersion(out version) == true)
            {
                DFControl.RemoveDFDriver();
            }
            else
            {
                DFControl.InstallDFDriver();
            }
            GetAndSetDFDStatus(dfdButton);
        }

        /// <summary>
        /// Shows on the button whether the disk filter driver is installed, with its version.
        /// </summary>
        public static void GetAndSetDFDStatus(Button dfdButton)
        {
            string version;
            if (DFControl.GetVersion(out version) == true)
            {
                dfdButton.Text = "Disk Filter: ON (" + version + ")";
                dfdButton.BackColor = Color.LightGreen;
            }
            else
            {
                dfdButton.Text = "Disk Filter: OFF";
                dfdButton.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// On load: an installed disk filter passes all drives through while the tool runs, as the
        /// constructor set it through the driver.
        /// </summary>
        public static void InitialMainForm()
        {
            if (DFControl.GetDFDStatus())
            {
                DFControl.SetDeviceStatus("", QSFilters.DiskFilter.DriverState.PassthroughEnabled);
            }
        }

        /// <summary>
        /// On close: the disk filter is enabled again and the engineering logs are closed.
        /// </summary>
        public static void CloseMainForm()
        {
            if (DFControl.GetDFDStatus())
            {
                DFControl.SetDeviceStatus("", QSFilters.DiskFilter.DriverState.Enabled);
            }

            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                Addon.LogSystem.CloseFile();
                Addon.MemoryUsageLog.CloseFile();
            }
        }
    }
}
