using System;
using System.Drawing;

namespace UISetting
{
    /// <summary>
    /// Reads and writes the settings classes. The main setting file has a section per class and a
    /// key per field (array items get a two-digit index); the port-mapping file has the section
    /// [PortMappingUISetting] that the settings form loads. On load, a key that is missing or empty
    /// keeps the field's current value.
    /// </summary>
    public static class OperateINIFile
    {
        private const string PORT_MAPPING_SECTION = "PortMappingUISetting";

        public static void LoadMainINI2Class(string filePath)
        {
            MainINI(new Addon.IniFileReader(filePath), false);
        }

        public static void SaveMainClass2INI(string filePath)
        {
            MainINI(new Addon.IniFileReader(filePath), true);
        }

        public static void LoadPortMappingINI2Class(string filePath)
        {
            Addon.IniFileReader ini = new Addon.IniFileReader(filePath);
            USBPortMappingOption.portMappingINIPath = filePath;
            USBPortMappingOption.portMappingMethodIdx = ini.GetUInt8(PORT_MAPPING_SECTION, "PortMappingMethod");
            USBPortMappingOption.assignPortNumbers = ini.GetUInt8(PORT_MAPPING_SECTION, "AssignPortNumbers");
            for (int i = 0; i < USBPortMappingOption.MAX_PORT_NUMBER; i++)
            {
                USBPortMappingOption.assignPortHubNumber[i] = ini.GetString(PORT_MAPPING_SECTION, "LogicalPortHub" + String.Format("{0:D2}", i));
                USBPortMappingOption.assignPortPortNumber[i] = ini.GetInt32(PORT_MAPPING_SECTION, "LogicalPortPort" + String.Format("{0:D2}", i));
            }
        }

        public static void SavePortMappingClass2INI(string filePath)
        {
            Addon.IniFileReader ini = new Addon.IniFileReader(filePath);
            ini.SetString(PORT_MAPPING_SECTION, "PortMappingMethod", USBPortMappingOption.portMappingMethodIdx.ToString());
            ini.SetString(PORT_MAPPING_SECTION, "AssignPortNumbers", USBPortMappingOption.assignPortNumbers.ToString());
            for (int i = 0; i < USBPortMappingOption.MAX_PORT_NUMBER; i++)
            {
                ini.SetString(PORT_MAPPING_SECTION, "LogicalPortHub" + String.Format("{0:D2}", i), USBPortMappingOption.assignPortHubNumber[i]);
                ini.SetString(PORT_MAPPING_SECTION, "LogicalPortPort" + String.Format("{0:D2}", i), USBPortMappingOption.assignPortPortNumber[i].ToString());
            }
        }

        /// <summary>
        /// One list of the main file's keys, used both to save (isSave) and to load.
        /// </summary>
        private static void MainINI(Addon.IniFileReader ini, bool isSave)
        {
            string sec = "ManufactoryOptions";
            Item(ini, isSave, sec, "isEnableModifyFWForm", ref ManufactureOption.isEnableModifyFWForm);
            Item(ini, isSave, sec, "isEnableChangeCodeMode", ref ManufactureOption.isEnableChangeCodeMode);
            Item(ini, isSave, sec, "isHLFSkipFWWLTable", ref ManufactureOption.isHLFSkipFWWLTable);
            Item(ini, isSave, sec, "isBypassNFStatus", ref ManufactureOption.isBypassNFStatus);
            Item(ini, isSave, sec, "isEnableNFSorting", ref ManufactureOption.isEnableNFSorting);
            Item(ini, isSave, sec, "isEnableFWSelfTest", ref ManufactureOption.isEnableFWSelfTest);
            Item(ini, isSave, sec, "isVerifyFailAutoStop", ref ManufactureOption.isVerifyFailAutoStop);
            Item(ini, isSave, sec, "isAutoFixBB", ref ManufactureOption.isAutoFixBB);
            Item(ini, isSave, sec, "isEnableFormatDisk", ref ManufactureOption.isEnableFormatDisk);
            Item(ini, isSave, sec, "isPreload", ref ManufactureOption.isPreload);
            Item(ini, isSave, sec, "isEnableRWSpeedTest", ref ManufactureOption.isEnableRWSpeedTest);
            Item(ini, isSave, sec, "isEnableNFMultiCERW", ref ManufactureOption.isEnableNFMultiCERW);
            Item(ini, isSave, sec, "eraseMethod", ref ManufactureOption.eraseMethod);
            Item(ini, isSave, sec, "manufactoryModeIdx", ref ManufactureOption.manufactoryModeIdx);
            Item(ini, isSave, sec, "optiOptionIdx", ref ManufactureOption.optiOptionIdx);
            Item(ini, isSave, sec, "sectorSetupIdx", ref ManufactureOption.sectorSetupIdx);
            Item(ini, isSave, sec, "fileSystemTypeIdx", ref ManufactureOption.fileSystemTypeIdx);
            Item(ini, isSave, sec, "ledSettingTypeIdx", ref ManufactureOption.ledSettingTypeIdx);
            Item(ini, isSave, sec, "ledReadyState", ref ManufactureOption.ledReadyState);
            Item(ini, isSave, sec, "ledDuringMPstate", ref ManufactureOption.ledDuringMPstate);
            Item(ini, isSave, sec, "ledMPDoneState", ref ManufactureOption.ledMPDoneState);
            Item(ini, isSave, sec, "fwSelfTestTestCapa", ref ManufactureOption.fwSelfTestTestCapa);
            Item(ini, isSave, sec, "speedModeIdx", ref ManufactureOption.speedModeIdx);
            Item(ini, isSave, sec, "bbtScramble", ref ManufactureOption.bbtScramble);
            Item(ini, isSave, sec, "idepScramble", ref ManufactureOption.idepScramble);
            Item(ini, isSave, sec, "scrambleType", ref ManufactureOption.scrambleType);
            Item(ini, isSave, sec, "nfIODriving", ref ManufactureOption.nfIODriving);
            Item(ini, isSave, sec, "exMergeThre", ref ManufactureOption.exMergeThre);
            Item(ini, isSave, sec, "nfSelectCE", ref ManufactureOption.nfSelectCE);
            Item(ini, isSave, sec, "fwSelfTestType", ref ManufactureOption.fwSelfTestType);
            Item(ini, isSave, sec, "fwSelfTestTimes", ref ManufactureOption.fwSelfTestTimes);
            Item(ini, isSave, sec, "eccLimit", ref ManufactureOption.eccLimit);
            Item(ini, isSave, sec, "slcECCLimit", ref ManufactureOption.slcECCLimit);
            Item(ini, isSave, sec, "tlcMergeSetting", ref ManufactureOption.tlcMergeSetting);
            Item(ini, isSave, sec, "nfIOEDO", ref ManufactureOption.nfIOEDO);
            Item(ini, isSave, sec, "rwTestTimeIdx", ref ManufactureOption.rwTestTimeIdx);
            Item(ini, isSave, sec, "nfMultiCETestingBlkNumber", ref ManufactureOption.nfMultiCETestingBlkNumber);
            Item(ini, isSave, sec, "nfType", ref ManufactureOption.nfType);
            Item(ini, isSave, sec, "nfIOClock", ref ManufactureOption.nfIOClock);
            Item(ini, isSave, sec, "diskLabel", ref ManufactureOption.diskLabel);
            Item(ini, isSave, sec, "preloadPath", ref ManufactureOption.preloadPath);
            Item(ini, isSave, sec, "rwTestWLimit", ref ManufactureOption.rwTestWLimit);
            Item(ini, isSave, sec, "rwTestRLimit", ref ManufactureOption.rwTestRLimit);
            Item(ini, isSave, sec, "settingPwd", ref ManufactureOption.settingPwd);

            sec = "USBParameters";
            Item(ini, isSave, sec, "VID_HEX", ref USBOption.VID_HEX);
            Item(ini, isSave, sec, "PID_HEX", ref USBOption.PID_HEX);
            Item(ini, isSave, sec, "descManufactoryName", ref USBOption.descManufactoryName);
            Item(ini, isSave, sec, "descProductName", ref USBOption.descProductName);
            Item(ini, isSave, sec, "inquiryVendorName", ref USBOption.inquiryVendorName);
            Item(ini, isSave, sec, "inquiryProductName", ref USBOption.inquiryProductName);
            Item(ini, isSave, sec, "inquiryMaxPower", ref USBOption.inquiryMaxPower);
            Item(ini, isSave, sec, "serialNumberLength", ref USBOption.serialNumberLength);
            Item(ini, isSave, sec, "serialNumberGenerateMethodIdx", ref USBOption.serialNumberGenerateMethodIdx);
            Item(ini, isSave, sec, "serialNumberBegin", ref USBOption.serialNumberBegin);
            Item(ini, isSave, sec, "serialNumberEnd", ref USBOption.serialNumberEnd);
            Item(ini, isSave, sec, "serialNumberMask", ref USBOption.serialNumberMask);
            USBOption.VID = Convert.ToInt32(USBOption.VID_HEX, 16);
            USBOption.PID = Convert.ToInt32(USBOption.PID_HEX, 16);

            sec = "USBPortMappingSetting";
            Item(ini, isSave, sec, "isEnableAutoDetect", ref USBPortMappingOption.isEnableAutoDetect);
            Item(ini, isSave, sec, "isEnablePCBMode", ref USBPortMappingOption.isEnablePCBMode);
            Item(ini, isSave, sec, "portMappingMethodIdx", ref USBPortMappingOption.portMappingMethodIdx);
            Item(ini, isSave, sec, "sbPortOrdering", ref USBPortMappingOption.sbPortOrdering);
            Item(ini, isSave, sec, "assignPortNumbers", ref USBPortMappingOption.assignPortNumbers);

            sec = "ManufactureTableSetting";
            Item(ini, isSave, sec, "platformNumber", ref ManufactureTableSetting.platformNumber);
            for (int i = 0; i < ManufactureTableSetting.COLUMN_NUMBER; i++)
            {
                string idx = String.Format("{0:D2}", i);
                Item(ini, isSave, sec, "isEnableColumn" + idx, ref ManufactureTableSetting.isEnableColumn[i]);
                Item(ini, isSave, sec, "columnName" + idx, ref ManufactureTableSetting.columnName[i]);
                Item(ini, isSave, sec, "columnLen" + idx, ref ManufactureTableSetting.columnLen[i]);
                Item(ini, isSave, sec, "columnContext" + idx, ref ManufactureTableSetting.columnContext[i]);
            }

            sec = "NandFlashBinSetting";
            for (int i = 0; i < NandFlashBinSetting.BIN_NUMBER; i++)
            {
                string idx = String.Format("{0:D2}", i);
                Item(ini, isSave, sec, "binCapacity" + idx, ref NandFlashBinSetting.binCapacity[i]);
                Item(ini, isSave, sec, "binColor" + idx, ref NandFlashBinSetting.binColor[i]);
            }
            Item(ini, isSave, sec, "noBinColor", ref NandFlashBinSetting.noBinColor);

            sec = "SortingResultUI";
            for (int lang = 0; lang < SortingResultUI.LANGUAGE_NUMBER; lang++)
            {
                for (int i = 0; i < SortingResultUI.MESSAGE_NUMBER; i++)
                {
                    Item(ini, isSave, sec, "BackLanguage" + lang + String.Format("{0:D2}", i), ref SortingResultUI.BackLanguage[lang][i]);
                }
            }
            Item(ini, isSave, sec, "HLForamtPass", ref SortingResultUI.HLForamtPass);
            Item(ini, isSave, sec, "HLForamtFail", ref SortingResultUI.HLForamtFail);
            Item(ini, isSave, sec, "BurnInPass", ref SortingResultUI.BurnInPass);
            Item(ini, isSave, sec, "BurnInFail", ref SortingResultUI.BurnInFail);
            Item(ini, isSave, sec, "ForamtPass", ref SortingResultUI.ForamtPass);
            Item(ini, isSave, sec, "ForamtFail", ref SortingResultUI.ForamtFail);
            Item(ini, isSave, sec, "SpeedPass", ref SortingResultUI.SpeedPass);
            Item(ini, isSave, sec, "SpeedFail", ref SortingResultUI.SpeedFail);
            Item(ini, isSave, sec, "MultiCEPass", ref SortingResultUI.MultiCEPass);
            Item(ini, isSave, sec, "MultiCEFail", ref SortingResultUI.MultiCEFail);
            Item(ini, isSave, sec, "FontSize", ref SortingResultUI.FontSize);
            Item(ini, isSave, sec, "FontColorPass", ref SortingResultUI.FontColorPass);
            Item(ini, isSave, sec, "FontColorFail", ref SortingResultUI.FontColorFail);
            Item(ini, isSave, sec, "LableBgColorPass", ref SortingResultUI.LableBgColorPass);
            Item(ini, isSave, sec, "LableBgColorFail", ref SortingResultUI.LableBgColorFail);
            Item(ini, isSave, sec, "LableDetectNomal", ref SortingResultUI.LableDetectNomal);
            Item(ini, isSave, sec, "LableDetectSingleCE", ref SortingResultUI.LableDetectSingleCE);
            Item(ini, isSave, sec, "LableDetectDoubleCE", ref SortingResultUI.LableDetectDoubleCE);
            for (int i = 0; i < SortingResultUI.DETAIL_NUMBER; i++)
            {
                string idx = String.Format("{0:D2}", i);
                Item(ini, isSave, sec, "MsgDetialStatus" + idx, ref SortingResultUI.MsgDetialStatus[i]);
                Item(ini, isSave, sec, "MsgDetialName" + idx, ref SortingResultUI.MsgDetialName[i]);
            }

            // The main form also appends this section when it closes.
            Item(ini, isSave, "CurrLanguage", "CurrLanguage", ref SortingResultUI.CurrLanguage);
        }

        internal static void Item(Addon.IniFileReader ini, bool isSave, string section, string key, ref string value)
        {
            if (isSave)
            {
                ini.SetString(section, key, value);
            }
            else if (ini.GetString(section, key) != "")
            {
                value = ini.GetString(section, key);
            }
        }

        internal static void Item(Addon.IniFileReader ini, bool isSave, string section, string key, ref bool value)
        {
            if (isSave)
            {
                ini.SetString(section, key, value ? "1" : "0");
            }
            else if (ini.GetString(section, key) != "")
            {
                value = ini.GetBool(section, key);
            }
        }

        internal static void Item(Addon.IniFileReader ini, bool isSave, string section, string key, ref int value)
        {
            if (isSave)
            {
                ini.SetString(section, key, value.ToString());
            }
            else if (ini.GetString(section, key) != "")
            {
                value = ini.GetInt32(section, key);
            }
        }

        internal static void Item(Addon.IniFileReader ini, bool isSave, string section, string key, ref byte value)
        {
            if (isSave)
            {
                ini.SetString(section, key, value.ToString());
            }
            else if (ini.GetString(section, key) != "")
            {
                value = ini.GetUInt8(section, key);
            }
        }

        internal static void Item(Addon.IniFileReader ini, bool isSave, string section, string key, ref ushort value)
        {
            if (isSave)
            {
                ini.SetString(section, key, value.ToString());
            }
            else if (ini.GetString(section, key) != "")
            {
                value = (ushort)ini.GetUInt32(section, key);
            }
        }

        /// <summary>
        /// A colour is kept as its ARGB value.
        /// </summary>
        internal static void Item(Addon.IniFileReader ini, bool isSave, string section, string key, ref Color value)
        {
            int argb = value.ToArgb();
            Item(ini, isSave, section, key, ref argb);
            if (!isSave)
            {
                value = Color.FromArgb(argb);
            }
        }
    }
}
