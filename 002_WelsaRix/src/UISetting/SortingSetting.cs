using System.Windows.Forms;

namespace UISetting
{
    /// <summary>
    /// Sorting parameters per NAND flash family. LoadFile reads SortingSetting.ini in the program
    /// folder (a section per group, a key per field) when it exists; missing keys keep these values.
    /// </summary>
    public static class SortingSetting
    {
        // The defaults are given here as well as in InitialOption: the flows read only these nested
        // classes, and reading them never runs a static constructor of SortingSetting.
        public static class COMMON
        {
            public static bool isEnableManuInfoBlk = true;
            public static bool IsEnableEraseAllBlkBe4MP = false;
            public static bool isEnableEraseAllCE = false;
            public static int numOfBootBlk = 4;
        }

        public static class ST19NM_TLC
        {
            /// <summary>
            /// Percentage added to the measured read speed.
            /// </summary>
            public static byte rTestSpeedUp = 0;
            /// <summary>
            /// Upper bound of the sorting ECC threshold; ManufactureOption.eccLimit can only lower it.
            /// </summary>
            public static byte sortingECCMaxValue = 40;
        }

        public static class ST19NM_MLC
        {
            public static byte rTestSpeedUp = 0;
            public static byte sortingECCMaxValue = 40;
        }

        public static class ST24NM_MLC
        {
            public static byte rTestSpeedUp = 0;
            public static byte sortingECCMaxValue = 40;
        }

        public static void InitialOption()
        {
            COMMON.isEnableManuInfoBlk = true;
            COMMON.IsEnableEraseAllBlkBe4MP = false;
            COMMON.isEnableEraseAllCE = false;
            COMMON.numOfBootBlk = 4;
            ST19NM_TLC.rTestSpeedUp = 0;
            ST19NM_TLC.sortingECCMaxValue = 40;
            ST19NM_MLC.rTestSpeedUp = 0;
            ST19NM_MLC.sortingECCMaxValue = 40;
            ST24NM_MLC.rTestSpeedUp = 0;
            ST24NM_MLC.sortingECCMaxValue = 40;
        }

        public static void LoadFile()
        {
            string filePath = Application.StartupPath + "\\SortingSetting.ini";
            if (!System.IO.File.Exists(filePath))
            {
                return;
            }
            Addon.IniFileReader ini = new Addon.IniFileReader(filePath);
            OperateINIFile.Item(ini, false, "COMMON", "isEnableManuInfoBlk", ref COMMON.isEnableManuInfoBlk);
            OperateINIFile.Item(ini, false, "COMMON", "IsEnableEraseAllBlkBe4MP", ref COMMON.IsEnableEraseAllBlkBe4MP);
            OperateINIFile.Item(ini, false, "COMMON", "isEnableEraseAllCE", ref COMMON.isEnableEraseAllCE);
            OperateINIFile.Item(ini, false, "COMMON", "numOfBootBlk", ref COMMON.numOfBootBlk);
            OperateINIFile.Item(ini, false, "ST19NM_TLC", "rTestSpeedUp", ref ST19NM_TLC.rTestSpeedUp);
            OperateINIFile.Item(ini, false, "ST19NM_TLC", "sortingECCMaxValue", ref ST19NM_TLC.sortingECCMaxValue);
            OperateINIFile.Item(ini, false, "ST19NM_MLC", "rTestSpeedUp", ref ST19NM_MLC.rTestSpeedUp);
            OperateINIFile.Item(ini, false, "ST19NM_MLC", "sortingECCMaxValue", ref ST19NM_MLC.sortingECCMaxValue);
            OperateINIFile.Item(ini, false, "ST24NM_MLC", "rTestSpeedUp", ref ST24NM_MLC.rTestSpeedUp);
            OperateINIFile.Item(ini, false, "ST24NM_MLC", "sortingECCMaxValue", ref ST24NM_MLC.sortingECCMaxValue);
        }
    }
}
