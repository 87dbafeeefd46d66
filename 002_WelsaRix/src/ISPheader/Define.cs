namespace ISPheader
{
    /// <summary>
    /// Values SetISPHeaderAddr works with. Status values are ISPHeaderStatus codes: 0 while the
    /// search goes well (MPParameter.AllocateBootBlk takes Status 0 as success).
    /// </summary>
    static class Define
    {
        public const byte DoingStatus           = (byte)ISPHeaderStatus.STATUS_OK;
        public const byte SettingCorrectlyError = (byte)ISPHeaderStatus.STATUS_PAGE_NOTENOUGH;
        public const byte NumberNotEnoughError  = (byte)ISPHeaderStatus.STATUS_BLK_NOTENOUGH;

        /// <summary>
        /// The block type in the ink mode byte (InkModeGroup.BH3_TYPE*): EX_1 odd blocks bad,
        /// EX_2 even blocks bad, EX_3 to EX_6_MSB one quarter and one parity bad.
        /// </summary>
        public enum BlockType
        {
            EX_1        = 0x01,
            EX_2        = 0x02,
            EX_3        = 0x03,
            EX_4        = 0x04,
            EX_5        = 0x05,
            EX_6_MSB    = 0x06,
        }

        public static class NFOperationFlag
        {
            // An MLC flash run in SLC mode only; the database's MLC (0x2X) and TLC (0x1X) flags
            // put the cell type in the high nibble.
            public const byte SLC_ONLY = 0x00;
        }
    }
}
