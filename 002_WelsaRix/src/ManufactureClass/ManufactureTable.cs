using System;
using DiskUtil;
using CommonSetting;
using WelsaRix;
using RentaLix;

namespace ManufactureClass
{
    /// <summary>
    /// The byte arrays are null by default and no length is enforced here, so code that reads or
    /// writes the table must size them itself.
    /// </summary>
    public struct ManufactureTable
    {
        public int      tableVer;
        public byte[]   tableSignature;
        public byte     tableModifyNumber;
        public byte     portNumber;
        public int      boardNumber;
        public int      platformNumber;
        public long     lowLvlFormatDate;
        public long     highLvlFormatDate;
        public byte[]   sortingToolVersion;
        public byte     nfVendor;
        public byte[]   nfID;
        public byte     nfType;
        public byte     binNumber;
        public byte     mode;
        public byte     typeUsage;
        public int      diskCapacity;
        public byte     maxCapacity;
        public byte     fwBurnInTestStatus;
        public UInt32   fwBurnInTestTime;
        public byte     rwSpeedTestStatus;
        public int      rwSpeedTestWriteSpeed;
        public int      rwSpeedTestReadSpeed;
        public byte     multiCETestStatus;
        public byte[]   customColumn;
    };

    /// <summary>
    /// The block, page and shift offset are read from fixed addresses 0xAE, 0xB0 and 0xB5, and
    /// MF_TALBE_PAGE_NUMBER is 5; changing these constants changes where the record is found.
    /// </summary>
    struct MFTableRAPacket
    {
        public const int MF_TABLE_BLK_START_ADDR            = 0xAE;
        public const int MF_TABLE_PAGE_START_ADDR           = 0xB0;
        public const int MF_TABLE_BLK_RA_SHIFT_OFFSET_ADDR  = 0xB5;
        public const int MF_TALBE_PAGE_NUMBER               = 5;

        public int      manufactureInfoBlk;
        public byte[]   manufactureInfoPage;
        public byte     blkRAShiftOffset;
    }
}
