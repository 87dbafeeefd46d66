using System.Drawing;

namespace UISetting
{
    /// <summary>
    /// Bin setup (UIBinSetup): the user capacity in MB of each bin level and the port label's
    /// colour (ARGB) for it.
    /// </summary>
    public static class NandFlashBinSetting
    {
        /// <summary>
        /// Bin0 to Bin6, as counted on the main form.
        /// </summary>
        public const int BIN_NUMBER = 7;

        public static int[] binCapacity = new int[BIN_NUMBER];
        public static int[] binColor = new int[BIN_NUMBER];
        public static int noBinColor;

        static NandFlashBinSetting()
        {
            InitialOption();
        }

        public static void InitialOption()
        {
            // Bin0 is the largest: 64 GB down to 1 GB, in MB.
            int[] capacity = { 61440, 30720, 15360, 7680, 3840, 1920, 960 };
            Color[] color = { Color.LightGreen, Color.LightSkyBlue, Color.Yellow, Color.Orange, Color.Pink, Color.Violet, Color.Tan };
            for (int i = 0; i < BIN_NUMBER; i++)
            {
                binCapacity[i] = capacity[i];
                binColor[i] = color[i].ToArgb();
            }
            noBinColor = Color.LightGray.ToArgb();
        }
    }
}
