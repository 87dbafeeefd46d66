/*
 * Holds the pass and fail font and background colours that SortingResultInfo.SettingColor chooses
 * between.
 */
using System.Drawing;

namespace WelsaRix
{
    class ColorSet
    {
        public Color FontColorPass;
        public Color FontColorFail;
        public Color BgColorPass;
        public Color BgColorFail;
        public void GetUIParameter(Color FontPass,Color FontFail,Color BgPass,Color BgFail)
        {
            this.FontColorPass = FontPass;
            this.FontColorFail = FontFail;
            this.BgColorPass = BgPass;
            this.BgColorFail = BgFail;
        }
    }
}
