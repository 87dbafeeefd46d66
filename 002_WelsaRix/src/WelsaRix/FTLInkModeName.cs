namespace WelsaRix
{
    /// <summary>
    /// Names of the ink modes NFInfo.GetFWNFMode gives, indexed by (int)InkModeGroup; callers
    /// show the first letter too (T or S).
    /// </summary>
    public class FTLInkModeName
    {
        public string[] ftlInkModeName = new string[(int)InkModeGroup.SECTOR_MODE_SLC + 1];

        public FTLInkModeName()
        {
            ftlInkModeName[(int)InkModeGroup.UNKOWN_MODE] = "Unknown";
            ftlInkModeName[(int)InkModeGroup.BLOCK_MODE] = "TLC/MLC Block";
            ftlInkModeName[(int)InkModeGroup.PAGE_MODE] = "TLC/MLC Page";
            ftlInkModeName[(int)InkModeGroup.SECTOR_MODE] = "TLC/MLC Sector";
            ftlInkModeName[(int)InkModeGroup.BLOCK_MODE_SLC] = "SLC Block";
            ftlInkModeName[(int)InkModeGroup.PAGE_MODE_SLC] = "SLC Page";
            ftlInkModeName[(int)InkModeGroup.SECTOR_MODE_SLC] = "SLC Sector";
        }
    }
}
