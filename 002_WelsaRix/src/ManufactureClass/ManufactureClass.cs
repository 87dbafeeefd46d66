/*
 * Builds, writes and reads back one CE's manufacture table in NAND flash. InitialManufactureClass
 * must run first: it allocates the arrays that ParseTable and BuildTable copy into, and it sets
 * the block to the UInt16.MaxValue sentinel, which means no place is known yet. The SetTable_
 * methods store results in memory. The block and page list are either set by the caller or taken
 * from the ISP header. WriteManufactureTable stamps dates and versions, erases the block and
 * writes the 512 bytes from BuildTable to each listed page. GetMFDataFromNF goes the other way and
 * parses the first page whose signature matches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Addon;
using DeviceIO;
using NandFlashDB;

namespace ManufactureClass
{
    /// <summary>
    /// Keeps one CE's manufacture table (the drive's test record) and its place in the flash: the
    /// physical table block and up to MF_TALBE_PAGE_NUMBER pages of it. The table is packed at the
    /// ColumnAddrOfTable offsets into one page and written to each of those pages.
    /// </summary>
    public partial class ManufactureClass
    {
        /// <summary>
        /// Size of the packed table. Page buffers are never smaller than this, and the custom
        /// column fills whatever the fixed fields leave below it.
        /// </summary>
        private const int TABLE_SIZE = 512;
        /// <summary>
        /// BuildTable writes these bytes at TABLE_SIGNATURE, and on read they are checked byte by
        /// byte to pick the page to parse.
        /// </summary>
        private static readonly byte[] TABLE_SIGNATURE = { (byte)'M', (byte)'F', (byte)'T', (byte)'B' };

        private GalnotoIO GalnotoIO;
        private NandFlashCfg NFCFG;
        /// <summary>
        /// Holds field values between the SetTable_ calls, ParseTable and BuildTable.
        /// </summary>
        private ManufactureTable manufactureTable;
        /// <summary>
        /// Table block, RA shift and page bytes, as set by the caller or last read from the ISP
        /// header.
        /// </summary>
        private MFTableRAPacket mfTableRA;
        /// <summary>
        /// Pages of the table block that the table goes to on write and is searched in on read.
        /// SetTableDestValidPageList caps it at MF_TALBE_PAGE_NUMBER entries, and duplicates are
        /// allowed.
        /// </summary>
        private List<byte> tableDestValidPageList = new List<byte>();
        /// <summary>
        /// Cleared at init and at the start of each read. It is set by a successful write, a
        /// matched signature or SetValidManufactureTable.
        /// </summary>
        private bool isValidTable;

        public void InitialManufactureClass(GalnotoIO galnotoIO, NandFlashCfg nfCfg)
        {
            this.GalnotoIO = galnotoIO;
            this.NFCFG = nfCfg;
            manufactureTable = new ManufactureTable();
            manufactureTable.tableVer = 1;
            // Cloned so that changes to the table's signature array cannot touch the shared static
            // one.
            manufactureTable.tableSignature = (byte[])TABLE_SIGNATURE.Clone();
            manufactureTable.sortingToolVersion = new byte[3];
            manufactureTable.nfID = new byte[6];
            // Sized so the custom column ends exactly at byte 512 of the packed table.
            manufactureTable.customColumn = new byte[TABLE_SIZE - ColumnAddrOfTable.CUSTOM_COLUMN];
            mfTableRA = new MFTableRAPacket();
            // UInt16.MaxValue marks that no table block is known, and WriteManufactureTable
            // refuses to run while it is set.
            mfTableRA.manufactureInfoBlk = UInt16.MaxValue;
            mfTableRA.manufactureInfoPage = new byte[MFTableRAPacket.MF_TALBE_PAGE_NUMBER];
            tableDestValidPageList.Clear();
            isValidTable = false;
        }

        #region Table fields
        /// <summary>
        /// Each setter only stores the value; nothing reaches flash until WriteManufactureTable.
        /// </summary>
        public void SetTable_PortNumber(byte portNumber) { manufactureTable.portNumber = portNumber; }
        public void SetTable_BoardNumber(byte boardNumber) { manufactureTable.boardNumber = boardNumber; }
        public void SetTable_PlatformNumber(int platformNumber) { manufactureTable.platformNumber = platformNumber; }
        public void SetTable_BinNumber(byte binNumber) { manufactureTable.binNumber = binNumber; }
        public void SetTable_Mode(byte mode) { manufactureTable.mode = mode; }
        public void SetTable_TypeUsage(byte typeUsage) { manufactureTable.typeUsage = typeUsage; }
        public void SetTable_DiskCapacity(int diskCapacity) { manufactureTable.diskCapacity = diskCapacity; }
        public void SetTable_MaxCapacity(byte maxCapacity) { manufactureTable.maxCapacity = maxCapacity; }

        public void SetTable_FWBurnInTestResult(bool isPass, byte passClass, int costTime)
        {
            // Status: 0 fail, else the pass class + 1
            manufactureTable.fwBurnInTestStatus = (byte)(isPass ? passClass + 1 : 0);
            // The byte cast makes a passClass of 255 give 0, the same as a fail, so a pass needs a
            // class below 255.
            manufactureTable.fwBurnInTestTime = (UInt32)costTime;
        }

        public void SetTable_RWSpeedTestResult(bool isPassVerify, double writeSpeed, double readSpeed, bool isPassWrite, bool isPassRead)
        {
            // bit0 verify, bit1 write speed, bit2 read speed
            manufactureTable.rwSpeedTestStatus = (byte)((isPassVerify ? 1 : 0) | (isPassWrite ? 2 : 0) | (isPassRead ? 4 : 0));
            // Speeds are kept in hundredths and truncated, so 35.678 becomes 3567. BuildTable
            // keeps only 16 bits, so speeds above 655.35 do not survive packing. For the status:
            // verify and write passed with read failed gives 1|2 = 3.
            manufactureTable.rwSpeedTestWriteSpeed = (int)(writeSpeed * 100);
            manufactureTable.rwSpeedTestReadSpeed = (int)(readSpeed * 100);
        }

        public void SetTable_MultiCETestResult(bool isPass)
        {
            // 1 means pass, 0 means fail.
            manufactureTable.multiCETestStatus = (byte)(isPass ? 1 : 0);
        }

        /// <summary>
        /// The enabled custom columns of ManufactureTableSetting, each columnLen bytes of its
        /// context (ASCII, zero padded), one after another.
        /// </summary>
        public void SetTable_CustomColumn()
        {
            // Cleared first so a shorter or disabled column leaves zeros rather than bytes from an
            // earlier call.
            Array.Clear(manufactureTable.customColumn, 0, manufactureTable.customColumn.Length);
            int ofst = 0;
            for (int i = 0; i < UISetting.ManufactureTableSetting.isEnableColumn.Length; i++)
            {
                // Disabled columns take no space; the next enabled column starts where the last
                // one ended.
                if (!UISetting.ManufactureTableSetting.isEnableColumn[i])
                    continue;
                int len = UISetting.ManufactureTableSetting.columnLen[i];
                // A column that would run past the end stops the loop, so it and every later
                // column are left out. In a 20-byte area, lengths 16 then 8 keep only the first.
                if (ofst + len > manufactureTable.customColumn.Length)
                    break;
                // A null context becomes zeros. Text longer than len is cut to len bytes, and
                // shorter text is padded by the cleared array. Non-ASCII characters are encoded as
                // '?'.
                byte[] context = Encoding.ASCII.GetBytes(UISetting.ManufactureTableSetting.columnContext[i] ?? "");
                Array.Copy(context, 0, manufactureTable.customColumn, ofst, Math.Min(len, context.Length));
                ofst += len;
            }
        }
        #endregion

        #region Table place
        /// <summary>
        /// The block index and page list set here are what WriteManufactureTable checks and writes
        /// to.
        /// </summary>
        public int GetTableBlkIdx() { return mfTableRA.manufactureInfoBlk; }
        public void SetTableBlkIdx(int blkIdx) { mfTableRA.manufactureInfoBlk = blkIdx; }
        public List<byte> GettableDestValidPageList() { return tableDestValidPageList; }
        public void ClearTableDestValidPageList() { tableDestValidPageList.Clear(); }

        public void SetTableDestValidPageList(byte pageIdx)
        {
            // Entries past MF_TALBE_PAGE_NUMBER are dropped without notice, and a page added twice
            // is written twice.
            if (tableDestValidPageList.Count < MFTableRAPacket.MF_TALBE_PAGE_NUMBER)
                tableDestValidPageList.Add(pageIdx);
        }

        /// <summary>The table block is given as a remapped (RA) block: raBlkOffset is its shift.</summary>
        public void SetManufactureTableRA(bool isRA)
        {
            // When the block is not RA, 0 is stored, so a stale shift from an earlier call is not
            // kept.
            mfTableRA.blkRAShiftOffset = isRA ? NFCFG.raBlkOffset : (byte)0;
        }

        public bool GetManufactureTableStatus() { return isValidTable; }
        public void SetValidManufactureTable() { isValidTable = true; }
        public void SetInvalidManufactureTable() { isValidTable = false; }
        #endregion

        /// <summary>Packs the table at the ColumnAddrOfTable offsets (multi-byte values big-endian).</summary>
        public byte[] BuildTable()
        {
            byte[] data = new byte[TABLE_SIZE];
            // Every offset comes from ColumnAddrOfTable, and bytes no field covers stay zero.
            ByteArray.SetU16(data, ColumnAddrOfTable.TABLE_VERSION, (UInt16)manufactureTable.tableVer);
            Array.Copy(manufactureTable.tableSignature, 0, data, ColumnAddrOfTable.TABLE_SIGNATURE, 4);
            data[ColumnAddrOfTable.TABLE_MODIFY_NUMBER] = manufactureTable.tableModifyNumber;
            data[ColumnAddrOfTable.PORT_NUMBER] = manufactureTable.portNumber;
            // Int fields are cut to their low 16 bits here, so a platformNumber of 70000 is stored
            // as 4464; the same holds for the board number and disk capacity.
            ByteArray.SetU16(data, ColumnAddrOfTable.BOARD_NUMBER, (UInt16)manufactureTable.boardNumber);
            ByteArray.SetU16(data, ColumnAddrOfTable.PLATFORM_NUMBER, (UInt16)manufactureTable.platformNumber);
            ByteArray.SetI64(data, ColumnAddrOfTable.LOW_LVL_FORMAT_TIME, manufactureTable.lowLvlFormatDate);
            ByteArray.SetI64(data, ColumnAddrOfTable.HIGH_LVL_FORMAT_TIME, manufactureTable.highLvlFormatDate);
            Array.Copy(manufactureTable.sortingToolVersion, 0, data, ColumnAddrOfTable.SORTING_TOOL_VER, 3);
            data[ColumnAddrOfTable.NF_VENDOR] = manufactureTable.nfVendor;
            Array.Copy(manufactureTable.nfID, 0, data, ColumnAddrOfTable.NF_ID, 6);
            data[ColumnAddrOfTable.NF_TYPE] = manufactureTable.nfType;
            data[ColumnAddrOfTable.BIN_NUMBER] = manufactureTable.binNumber;
            data[ColumnAddrOfTable.MODE] = manufactureTable.mode;
            data[ColumnAddrOfTable.TYPE_USAGE] = manufactureTable.typeUsage;
            ByteArray.SetU16(data, ColumnAddrOfTable.DISK_CAPACITY, (UInt16)manufactureTable.diskCapacity);
            data[ColumnAddrOfTable.MAX_CAPACITY] = manufactureTable.maxCapacity;
            data[ColumnAddrOfTable.BURNIN_TEST_STATUS] = manufactureTable.fwBurnInTestStatus;
            ByteArray.SetU32(data, ColumnAddrOfTable.BURNIN_TEST_TIME, manufactureTable.fwBurnInTestTime);
            data[ColumnAddrOfTable.RW_SPEED_TEST_STATUS] = manufactureTable.rwSpeedTestStatus;
            ByteArray.SetU16(data, ColumnAddrOfTable.RW_SPEED_TEST_WRITE_SPPED, (UInt16)manufactureTable.rwSpeedTestWriteSpeed);
            ByteArray.SetU16(data, ColumnAddrOfTable.RW_SPEED_TEST_READ_SPEED, (UInt16)manufactureTable.rwSpeedTestReadSpeed);
            data[ColumnAddrOfTable.MULTI_CE_TEST_STATUS] = manufactureTable.multiCETestStatus;
            // The custom column comes last and fills the table up to byte 512.
            Array.Copy(manufactureTable.customColumn, 0, data, ColumnAddrOfTable.CUSTOM_COLUMN, manufactureTable.customColumn.Length);
            return data;
        }

        private void ParseTable(byte[] data)
        {
            // 16-bit fields are rebuilt by hand, high byte first, so bytes 0x01 and 0x2C give 300.
            manufactureTable.tableVer = data[ColumnAddrOfTable.TABLE_VERSION] * 256 + data[ColumnAddrOfTable.TABLE_VERSION + 1];
            // The signature is not parsed, because the caller has already matched it before
            // calling.
            manufactureTable.tableModifyNumber = data[ColumnAddrOfTable.TABLE_MODIFY_NUMBER];
            manufactureTable.portNumber = data[ColumnAddrOfTable.PORT_NUMBER];
            manufactureTable.boardNumber = data[ColumnAddrOfTable.BOARD_NUMBER] * 256 + data[ColumnAddrOfTable.BOARD_NUMBER + 1];
            manufactureTable.platformNumber = data[ColumnAddrOfTable.PLATFORM_NUMBER] * 256 + data[ColumnAddrOfTable.PLATFORM_NUMBER + 1];
            manufactureTable.lowLvlFormatDate = ByteArray.ByteArrayToLong(data, ColumnAddrOfTable.LOW_LVL_FORMAT_TIME);
            manufactureTable.highLvlFormatDate = ByteArray.ByteArrayToLong(data, ColumnAddrOfTable.HIGH_LVL_FORMAT_TIME);
            // These copies need the arrays allocated in InitialManufactureClass, so that must run
            // before any read.
            Array.Copy(data, ColumnAddrOfTable.SORTING_TOOL_VER, manufactureTable.sortingToolVersion, 0, 3);
            manufactureTable.nfVendor = data[ColumnAddrOfTable.NF_VENDOR];
            Array.Copy(data, ColumnAddrOfTable.NF_ID, manufactureTable.nfID, 0, 6);
            manufactureTable.nfType = data[ColumnAddrOfTable.NF_TYPE];
            manufactureTable.binNumber = data[ColumnAddrOfTable.BIN_NUMBER];
            manufactureTable.mode = data[ColumnAddrOfTable.MODE];
            manufactureTable.typeUsage = data[ColumnAddrOfTable.TYPE_USAGE];
            manufactureTable.diskCapacity = data[ColumnAddrOfTable.DISK_CAPACITY] * 256 + data[ColumnAddrOfTable.DISK_CAPACITY + 1];
            manufactureTable.maxCapacity = data[ColumnAddrOfTable.MAX_CAPACITY];
            manufactureTable.fwBurnInTestStatus = data[ColumnAddrOfTable.BURNIN_TEST_STATUS];
            manufactureTable.fwBurnInTestTime = ByteArray.GetUInt32FromByteArray(data, ColumnAddrOfTable.BURNIN_TEST_TIME);
            manufactureTable.rwSpeedTestStatus = data[ColumnAddrOfTable.RW_SPEED_TEST_STATUS];
            manufactureTable.rwSpeedTestWriteSpeed = data[ColumnAddrOfTable.RW_SPEED_TEST_WRITE_SPPED] * 256 + data[ColumnAddrOfTable.RW_SPEED_TEST_WRITE_SPPED + 1];
            manufactureTable.rwSpeedTestReadSpeed = data[ColumnAddrOfTable.RW_SPEED_TEST_READ_SPEED] * 256 + data[ColumnAddrOfTable.RW_SPEED_TEST_READ_SPEED + 1];
            manufactureTable.multiCETestStatus = data[ColumnAddrOfTable.MULTI_CE_TEST_STATUS];
            Array.Copy(data, ColumnAddrOfTable.CUSTOM_COLUMN, manufactureTable.customColumn, 0, manufactureTable.customColumn.Length);
        }

        /// <summary>
        /// Writes the table to its block: the block is erased, then the packed table goes to every
        /// listed page. A new write stamps the format dates and counts the modify number up.
        /// </summary>
        public bool WriteManufactureTable(out int errCode)
        {
            errCode = 0;
            // Both a block and at least one page must be set, either through SetTableBlkIdx and
            // SetTableDestValidPageList or by an earlier GetMFDataFromNF.
            if (mfTableRA.manufactureInfoBlk == UInt16.MaxValue || tableDestValidPageList.Count == 0)
            {
                errCode = CommonSetting.ERRCode.WRITE_MANUFACTURE_FAIL;
                return false;
            }

            // The local clock as a number whose digits run year, month, day, hour, minute, second,
            // so later times give larger values.
            long now = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The low-level date is kept from the first write. The high-level date and the modify
            // number change on every write, and the byte counter wraps from 255 to 0. These
            // updates stay in memory even if the erase or a page write below fails.
            if (manufactureTable.lowLvlFormatDate == 0)
                manufactureTable.lowLvlFormatDate = now;
            manufactureTable.highLvlFormatDate = now;
            manufactureTable.tableModifyNumber++;
            if (NFCFG != null)
            {
                // The vendor is the second ID byte, and nfID holds ID bytes 1 through 6, so the
                // vendor byte also opens nfID. A type of "MLC" gives 1 and any other type string
                // gives 2.
                manufactureTable.nfVendor = NFCFG.id[1];
                Array.Copy(NFCFG.id, 1, manufactureTable.nfID, 0, 6);
                manufactureTable.nfType = (byte)(NFCFG.type == "MLC" ? 1 : 2);
            }
            manufactureTable.sortingToolVersion[0] = CommonSetting.CommonSetting.MP_MAIN_VERSION;
            manufactureTable.sortingToolVersion[1] = CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION;
            manufactureTable.sortingToolVersion[2] = CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION;

            uint statusGood = 0;
            // NAND pages cannot be programmed again without an erase, so the block is erased
            // first. An erase that reports failure ends the write before any page is written.
            if (!GalnotoIO.EraseFlow_EraseBlk((ushort)mfTableRA.manufactureInfoBlk, 1, ref statusGood))
            {
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            // The buffer is a full page when pages are larger than the table, and bytes after 512
            // stay zero.
            byte[] page = new byte[NFCFG.pageSize > TABLE_SIZE ? NFCFG.pageSize : TABLE_SIZE];
            Array.Copy(BuildTable(), page, TABLE_SIZE);
            // The first failing page ends the write. Pages written before it hold the new table,
            // and the rest of the block stays erased.
            foreach (byte pageIdx in tableDestValidPageList)
            {
                if (!GalnotoIO.WritePageData(mfTableRA.manufactureInfoBlk, pageIdx, page))
                {
                    errCode = CommonSetting.ERRCode.WRITE_MANUFACTURE_FAIL;
                    return false;
                }
            }
            isValidTable = true;
            return true;
        }

        /// <summary>
        /// Finds the table through the MP info area of the ISP header (block at 0xAE, pages from
        /// 0xB0, shift at 0xB5) and reads it back. A table that is not there leaves it invalid and
        /// still returns true; only a device that does not answer gives false.
        /// </summary>
        public bool GetMFDataFromNF()
        {
            // Cleared first so that every return path without a matched signature leaves the table
            // marked invalid.
            isValidTable = false;
            byte[] ispHeader = new byte[NFCFG.pageSize > TABLE_SIZE ? NFCFG.pageSize : TABLE_SIZE];
            if (!GalnotoIO.HighLvlFlow_ReadISPHeader(ref ispHeader))
                return false;

            // The block index is read high byte first, so bytes 0x00 and 0x10 give block 16.
            mfTableRA.manufactureInfoBlk = ispHeader[MFTableRAPacket.MF_TABLE_BLK_START_ADDR] * 256 + ispHeader[MFTableRAPacket.MF_TABLE_BLK_START_ADDR + 1];
            mfTableRA.blkRAShiftOffset = ispHeader[MFTableRAPacket.MF_TABLE_BLK_RA_SHIFT_OFFSET_ADDR];
            // The page list is replaced by all MF_TALBE_PAGE_NUMBER header bytes, without going
            // through SetTableDestValidPageList, so a later write goes to these same pages.
            tableDestValidPageList.Clear();
            for (int i = 0; i < MFTableRAPacket.MF_TALBE_PAGE_NUMBER; i++)
            {
                mfTableRA.manufactureInfoPage[i] = ispHeader[MFTableRAPacket.MF_TABLE_PAGE_START_ADDR + i];
                tableDestValidPageList.Add(mfTableRA.manufactureInfoPage[i]);
            }
            // Block 0 or 0xFFFF means the header names no table, and the read succeeds with the
            // table invalid. The block field keeps that value, and a write is refused only for
            // 0xFFFF.
            if (mfTableRA.manufactureInfoBlk == UInt16.MaxValue || mfTableRA.manufactureInfoBlk == 0)
                return true;

            // Sized like the ISP header buffer, which is at least one page.
            byte[] page = new byte[ispHeader.Length];
            foreach (byte pageIdx in tableDestValidPageList)
            {
                // A read failure returns false at once, even if the block still has pages left to
                // try.
                if (!GalnotoIO.ReadPageData(mfTableRA.manufactureInfoBlk, pageIdx, ref page))
                    return false;
                bool isSignature = true;
                for (int i = 0; i < TABLE_SIGNATURE.Length; i++)
                    isSignature &= page[ColumnAddrOfTable.TABLE_SIGNATURE + i] == TABLE_SIGNATURE[i];
                // Only the four signature bytes are compared. The first matching page is parsed,
                // and later pages are not read.
                if (isSignature)
                {
                    ParseTable(page);
                    isValidTable = true;
                    break;
                }
            }
            return true;
        }
    }
}
