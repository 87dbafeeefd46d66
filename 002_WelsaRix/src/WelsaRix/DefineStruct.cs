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
        SECTOR_MODE_SLC         = 0x16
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
