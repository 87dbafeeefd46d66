/*
 * Named constants for block, page and ECU health, where true means bad so flag arrays read true at
 * bad entries. Also byte codes for sorting and firmware block and page modes.
 */
using RentaLix;

namespace WelsaRix
{
    public static class Status
    {
        public const bool BAD_BLK = true;
        public const bool VALID_BLK = !BAD_BLK;

        public const bool BAD_PAGE = true;
        public const bool VALID_PAGE = !BAD_PAGE;

        public const bool BAD_ECU = true;
        public const bool VALID_ECU = !BAD_ECU;

        public const byte SORTING_NORMAL_BLK_MODE = 0x00;
        public const byte SORTING_SLC_BLK_MODE = 0x04;
        public const byte SORTING_SLC_UP_MODE = 0x05;
        public const byte FW_BLK_MODE = 0;
        public const byte FW_PAGE_MODE = 2;

        public const byte NF_OP_NORM_BLK_MODE = 0;
        public const byte NF_OP_SLC_BLK_MODE = 4;

    }
}
