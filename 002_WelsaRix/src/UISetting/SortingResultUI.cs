using System.Drawing;

namespace UISetting
{
    /// <summary>
    /// Sorting result UI tab of the settings form: the port label's texts, colours and detail items.
    /// </summary>
    public static class SortingResultUI
    {
        public const int LANGUAGE_NUMBER = 3;
        public const int MESSAGE_NUMBER = 10;
        public const int DETAIL_NUMBER = 8;

        /// <summary>
        /// [language: 0 en-US, 1 zh-TW, 2 zh-CN][message: tbUIMsg0..9, the pass/fail texts below in order]
        /// </summary>
        public static string[][] BackLanguage = new string[LANGUAGE_NUMBER][];

        public static string HLForamtPass;
        public static string HLForamtFail;
        public static string BurnInPass;
        public static string BurnInFail;
        public static string ForamtPass;
        public static string ForamtFail;
        public static string SpeedPass;
        public static string SpeedFail;
        public static string MultiCEPass;
        public static string MultiCEFail;

        public static byte FontSize;
        public static Color FontColorPass;
        public static Color FontColorFail;
        public static Color LableBgColorPass;
        public static Color LableBgColorFail;
        public static Color LableDetectNomal;
        public static Color LableDetectSingleCE;
        public static Color LableDetectDoubleCE;

        /// <summary>
        /// Detail items (cbMPDetial00..07) shown on the port label, by the name in MsgDetialName.
        /// </summary>
        public static bool[] MsgDetialStatus = new bool[DETAIL_NUMBER];
        public static string[] MsgDetialName = new string[DETAIL_NUMBER];

        /// <summary>
        /// TabIndex of the main form's language radio button.
        /// </summary>
        public static int CurrLanguage;

        static SortingResultUI()
        {
            InitialOption();
        }

        public static void InitialOption()
        {
            BackLanguage[0] = new string[] { "HLF Pass", "HLF Fail", "Burn In Pass", "Burn In Fail", "Format Pass", "Format Fail", "Speed Pass", "Speed Fail", "Multi CE Pass", "Multi CE Fail" };
            BackLanguage[1] = new string[] { "高階格式化成功", "高階格式化失敗", "燒機測試成功", "燒機測試失敗", "格式化成功", "格式化失敗", "速度測試成功", "速度測試失敗", "多CE測試成功", "多CE測試失敗" };
            BackLanguage[2] = new string[] { "高阶格式化成功", "高阶格式化失败", "烧机测试成功", "烧机测试失败", "格式化成功", "格式化失败", "速度测试成功", "速度测试失败", "多CE测试成功", "多CE测试失败" };

            HLForamtPass = BackLanguage[0][0];
            HLForamtFail = BackLanguage[0][1];
            BurnInPass = BackLanguage[0][2];
            BurnInFail = BackLanguage[0][3];
            ForamtPass = BackLanguage[0][4];
            ForamtFail = BackLanguage[0][5];
            SpeedPass = BackLanguage[0][6];
            SpeedFail = BackLanguage[0][7];
            MultiCEPass = BackLanguage[0][8];
            MultiCEFail = BackLanguage[0][9];

            FontSize = 12;
            FontColorPass = Color.Black;
            FontColorFail = Color.Red;
            LableBgColorPass = Color.FromArgb(255, 255, 192);
            LableBgColorFail = Color.FromArgb(224, 224, 224);
            LableDetectNomal = Color.Black;
            LableDetectSingleCE = Color.Red;
            LableDetectDoubleCE = Color.Red;

            string[] detialName = { "NFMode", "BinLevel", "Capacity", "NFType", "CE", "Speed", "Plane", "SN" };
            for (int i = 0; i < DETAIL_NUMBER; i++)
            {
                MsgDetialStatus[i] = true;
                MsgDetialName[i] = detialName[i];
            }

            CurrLanguage = 0;
        }
    }
}
