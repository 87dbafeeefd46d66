using System;
using System.Drawing;
using System.IO;
using UISetting;
using Xunit;

namespace Tests
{
    // The settings classes are static: run in the one collection the other tests that use them share.
    [Collection("UFD_SIM_DEVICES")]
    public class UISettingTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "UISettingTests_" + Guid.NewGuid().ToString("N"));

        public UISettingTests()
        {
            Directory.CreateDirectory(dir);
            ManufactureOption.InitialOption();
            USBOption.InitialOption();
            USBPortMappingOption.InitialOption();
            ManufactureTableSetting.InitialOption();
            SortingResultUI.InitialOption();
            NandFlashBinSetting.InitialOption();
            ManufactureOption.settingPwd = null;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MainSettingFileSavedThenLoadedGivesBackEveryClass()
        {
            string file = Path.Combine(dir, "setting.ini");
            ManufactureOption.eccLimit = 33;
            ManufactureOption.diskLabel = "MY DISK";
            ManufactureOption.settingPwd = "pw";
            USBOption.VID_HEX = "ABCD";
            USBPortMappingOption.portMappingMethodIdx = 1;
            ManufactureTableSetting.columnName[14] = "Lot";
            ManufactureTableSetting.isEnableColumn[3] = true;
            NandFlashBinSetting.binCapacity[6] = 123;
            SortingResultUI.BackLanguage[2][9] = "失败";
            SortingResultUI.LableBgColorFail = Color.Blue;
            SortingResultUI.MsgDetialStatus[7] = false;
            SortingResultUI.CurrLanguage = 2;
            OperateINIFile.SaveMainClass2INI(file);

            ManufactureOption.InitialOption();
            USBOption.InitialOption();
            USBPortMappingOption.InitialOption();
            ManufactureTableSetting.InitialOption();
            SortingResultUI.InitialOption();
            NandFlashBinSetting.InitialOption();
            ManufactureOption.settingPwd = null;
            OperateINIFile.LoadMainINI2Class(file);

            Assert.Equal(33, ManufactureOption.eccLimit);
            Assert.Equal("MY DISK", ManufactureOption.diskLabel);
            Assert.Equal("pw", ManufactureOption.settingPwd);
            Assert.Equal(0xABCD, USBOption.VID);
            Assert.Equal(1, USBPortMappingOption.portMappingMethodIdx);
            Assert.Equal("Lot", ManufactureTableSetting.columnName[14]);
            Assert.True(ManufactureTableSetting.isEnableColumn[3]);
            Assert.Equal(123, NandFlashBinSetting.binCapacity[6]);
            Assert.Equal("失败", SortingResultUI.BackLanguage[2][9]);
            Assert.Equal(Color.Blue.ToArgb(), SortingResultUI.LableBgColorFail.ToArgb());
            Assert.False(SortingResultUI.MsgDetialStatus[7]);
            Assert.Equal(2, SortingResultUI.CurrLanguage);
        }

        [Fact]
        public void PortMappingFileHoldsWhatTheSettingsFormReads()
        {
            string file = Path.Combine(dir, "PortMapping.ini");
            USBPortMappingOption.portMappingMethodIdx = 1;
            USBPortMappingOption.assignPortNumbers = 2;
            USBPortMappingOption.assignPortHubNumber[1] = @"\\?\usb#root_hub#1";
            USBPortMappingOption.assignPortPortNumber[1] = 3;
            OperateINIFile.SavePortMappingClass2INI(file);

            // As FormUISetting's "Load Port Mapping" button reads it.
            Addon.IniFileReader ckReadINI = new Addon.IniFileReader(file);
            Assert.Equal(1, ckReadINI.GetUInt8("PortMappingUISetting", "PortMappingMethod"));
            Assert.Equal(2, ckReadINI.GetUInt8("PortMappingUISetting", "AssignPortNumbers"));
            Assert.Equal(@"\\?\usb#root_hub#1", ckReadINI.GetString("PortMappingUISetting", "LogicalPortHub01"));
            Assert.Equal(3, ckReadINI.GetInt32("PortMappingUISetting", "LogicalPortPort01"));
            Assert.Equal("-1", ckReadINI.GetString("PortMappingUISetting", "LogicalPortHub15"));
            Assert.Equal(-1, ckReadINI.GetInt32("PortMappingUISetting", "LogicalPortPort15"));
        }

        [Fact]
        public void KeysMissingFromTheFileKeepTheDefaultsAndNoPassword()
        {
            string file = Path.Combine(dir, "old.ini");
            File.WriteAllText(file, "[ManufactoryOptions]\r\neccLimit=30\r\n");

            OperateINIFile.LoadMainINI2Class(file);

            Assert.Equal(30, ManufactureOption.eccLimit);
            Assert.Equal("0", ManufactureOption.rwTestRLimit);
            Assert.Equal("-1", USBPortMappingOption.assignPortHubNumber[0]);
            Assert.Null(ManufactureOption.settingPwd);
        }
    }
}
