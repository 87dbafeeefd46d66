namespace MelteRio
{
    public static class UFD_dFlow
    {
        /// <summary>
        /// Values stored in UISetting.ManufactureOption.manufactoryModeIdx.
        /// </summary>
        public enum MANUFACTURE_MODE
        {
            LOW_LVL_FW_MODE = 0,
            HIGH_LVL_FW_MODE = 1,
            LOAD_NF_MODE = 2,
            ERASE_NF_ONLY_MODE = 3
        }
    }
}
