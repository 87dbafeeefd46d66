using System;

namespace WelsaRix
{
    /* struct HLF_Info is to restore information in pendrive HLF*/
    public struct HLF_Info
    {
        public byte   pendriveCECnt;
        public Int32  fwInterVersion;
        public Int32  sortingToolVersion;
        public bool   isFWRunning;
    }

    //enum CE Type
    public enum NFType : Byte
    {
        ST1924nmTLCNF   = 0x10,
        ST24nmMLCNF     = 0x20,//5280
        ST19nmMLCNF     = 0x21,//5280
        ST1YnmMLCNF     = 0x22,
    }

    /// <summary>
    /// Several names share one value: NF_OP_TYPE_SLC, NF_OP_TYPE_MASK and FW_OP_SLC_MODE are all
    /// 0x10, and NF_OP_TYPE_MLCTLC equals UNKOWN_MODE at 0, so ToString on these values may return
    /// any of the matching names.
    /// </summary>
    public enum InkModeGroup
    {
        UNKOWN_MODE             = 0,
        NF_OP_TYPE_SLC          = 0x10,
        NF_OP_TYPE_MLCTLC       = 0x00,
        /// <summary>
        /// Example: BLOCK_MODE_SLC 0x14 masked with 0xF gives 0x4 and with 0x10 gives 0x10, which
        /// is the SLC op type.
        /// </summary>
        NF_BLK_TYPE_MASK        = 0xF,       // Define last four Bit of InkModeTable is block type MASK
        NF_OP_TYPE_MASK         = 0x10,       // Define five Bit of InkModeTable is OP type MASK
        FW_OP_SLC_MODE          = 0x10,
        BLOCK_MODE              = 0x01,
        PAGE_MODE               = 0x02,
        SECTOR_MODE             = 0x03,
        BLOCK_MODE_SLC          = 0x14,
        PAGE_MODE_SLC           = 0x15,
        SECTOR_MODE_SLC         = 0x16,

        // Bits of the ink mode byte (InkDieExtPages.nfInkMode, vendor info byte 30)
        SORTING_BLK_IDX_TYPE_MASK   = 0x0F,     // block type of the remapping (BH3_TYPE*)
        BH3_TYPE0                   = 0x00,     // random bad blocks: every block
        BH3_TYPE_ODD_BLOCK          = 0x01,     // odd blocks bad: 0, 2, 4...
        BH3_TYPE_EVEN_BLOCK         = 0x02,     // even blocks bad: 1, 3, 5...
        BH3_TYPE3                   = 0x03,     // (0, 4, 8...) and odd blocks bad: 2, 6, A...
        BH3_TYPE4                   = 0x04,     // (3, 7, B...) and even blocks bad: 1, 5, 9...
        BH3_TYPE5                   = 0x05,     // (2, 6, A...) and odd blocks bad: 0, 4, 8...
        BH3_TYPE6                   = 0x06,     // (1, 5, 9...) and even blocks bad: 3, 7, B...
        USE_SLC_PAGE                = 0x10,     // the die is used in SLC mode
        TLC_SLC_MERGE               = 0x20,
        USE_PAGE_LOW_2512_DEL       = 0x40,     // the page list holds the kept pages, not the deleted ones
    }

    /// <summary>
    /// The MelteRio namespace has its own RW_CONFIG without DUMMY_CFG; the two types are
    /// distinct and do not convert to each other.
    /// </summary>
    enum RW_CONFIG : byte
    {
        ISP_HEADER_CFG      = 0x00,
        COMMON_CODE_CFG     = 0x01,
        BANK_CODE_CFG       = 0x02,
        FTL_CFG             = 0x03,
        DUMMY_CFG           = 0x04,
    }
}
