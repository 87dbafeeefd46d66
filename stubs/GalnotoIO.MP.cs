// Stand-in for the controller's MP, sorting, erase, self-test and page commands (on Windows:
// vendor SCSI commands through SCSI.dll to the drive's ISP firmware). A simulated controller:
//  - the flash of a drive is kept in memory per drive (Serial) while the program runs: pages
//    written (WritePageData) read back as written, an erased or never written page reads 0xFF;
//  - the NAND geometry comes from what the tool sent (CommonFlow_SendNFConfig);
//  - its quality comes from the drive's keys in the device list (see devices.ini):
//      BadBlocks=3,17,40-60   blocks that fail erase/program; their pages read with 60 bit errors
//      Seed=n                 page bit errors of good blocks: 0..3, derived from n, block and page
//      BadColumns=0:100,1:7   bad byte columns per plane (plane:column), read back inverted
//      PreTestPolls=n         status polls the sorting pre-test takes before it is done (default 1)
//      VerifyFail=n           sectors the FW self test reports as failing verify (default 0)
//  - the drive stops answering (every command returns false) once it is unplugged
//    (Plugged=0 in the list) or gone from it.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace DeviceIO
{
    public partial class GalnotoIO
    {
        /// <summary>Flash contents per drive serial: (block &lt;&lt; 16 | page) → page data.</summary>
        private static Dictionary<string, Dictionary<long, byte[]>> flash = new Dictionary<string, Dictionary<long, byte[]>>();

        private byte[] nfConfig;
        private bool fwLoaded;
        private byte lastNFStatus;
        private int pollCnt;
        private byte sortingState;
        private int preTestBlk;
        private List<int> sortingBatch = new List<int>();
        private byte selfTestStatus;
        private uint selfTestSector;
        private uint selfTestEnd;
        private uint selfTestStep;

        /// <summary>The drive still answers: opened, and still plugged in the device list.</summary>
        private bool Alive()
        {
            return drive != null && SimDrives.Find(storagePath) != null;
        }

        private Dictionary<long, byte[]> Flash()
        {
            lock (flash)
            {
                Dictionary<long, byte[]> pages;
                if (!flash.TryGetValue(drive.Serial, out pages))
                {
                    pages = new Dictionary<long, byte[]>();
                    flash[drive.Serial] = pages;
                }
                return pages;
            }
        }

        private int NFValue(int offset, int def)
        {
            if (nfConfig == null) return def;
            int v = nfConfig[offset] * 256 + nfConfig[offset + 1];
            return v == 0 ? def : v;
        }
        private int BlkNumPerDie { get { return NFValue(0x18, 1024); } }
        private int SLCPageNumPerBlk { get { return NFValue(0x1C, 128); } }
        private int NormalPageNumPerBlk { get { return NFValue(0x1E, 256); } }
        private int PageSize { get { return NFValue(0x2A, 16384); } }
        private int PlaneCount { get { return NFValue(0x14, 2); } }

        private HashSet<int> badBlocks;

        private HashSet<int> BadBlocks()
        {
            if (badBlocks != null) return badBlocks;
            badBlocks = new HashSet<int>();
            foreach (string s in drive.Get("BadBlocks").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] range = s.Split('-');
                for (int b = int.Parse(range[0]); b <= int.Parse(range[range.Length - 1]); b++)
                    badBlocks.Add(b);
            }
            return badBlocks;
        }

        private byte PageBitErr(int blk, int page)
        {
            if (BadBlocks().Contains(blk)) return 60;
            uint h = (uint)(drive.GetInt("Seed") * 7919 + blk * 131 + page * 17);
            h ^= h >> 7;
            return (byte)(h % 4);
        }

        #region Flash setup
        public bool SetNFVoltage(byte voltage) { return Alive(); }
        public bool SetNFType(byte type) { return Alive(); }
        public bool SelectPhysicalCE(byte ce) { return Alive(); }
        public bool CommonFlow_NFInit() { return Alive(); }
        public bool SetRWConfig(byte config) { return Alive(); }
        public bool SetBC(byte[] bcData) { return Alive(); }
        public bool MPFlow_SetSLCPage(byte[] slcPage) { return Alive(); }

        public bool CommonFlow_SendNFConfig(byte[] data)
        {
            if (!Alive()) return false;
            nfConfig = (byte[])data.Clone();
            return true;
        }

        public bool CommonFlow_SendMpInfo(byte[] data) { return Alive(); }
        #endregion

        #region Page access
        public bool EraseFlow_EraseBlk(ushort blk, byte blkCnt, ref uint statusGood)
        {
            if (!Alive()) return false;
            Dictionary<long, byte[]> pages = Flash();
            HashSet<int> bad = BadBlocks();
            statusGood = 0;
            lock (pages)
            {
                for (int b = blk; b < blk + blkCnt; b++)
                {
                    foreach (long key in pages.Keys.Where(k => (k >> 16) == b).ToList())
                        pages.Remove(key);
                    if (!bad.Contains(b)) statusGood++;
                }
            }
            return true;
        }

        /// <summary>Programs a page (stand-in member: the page program of the boot block and table writers).</summary>
        public bool WritePageData(int blk, byte page, byte[] data)
        {
            if (!Alive()) return false;
            Dictionary<long, byte[]> pages = Flash();
            lock (pages)
            {
                pages[((long)blk << 16) | page] = (byte[])data.Clone();
            }
            return true;
        }

        public bool ReadPageData(int blk, byte page, ref byte[] buf)
        {
            if (!Alive()) return false;
            byte[] data;
            Dictionary<long, byte[]> pages = Flash();
            lock (pages)
            {
                pages.TryGetValue(((long)blk << 16) | page, out data);
            }
            for (int i = 0; i < buf.Length; i++)
                buf[i] = (data != null && i < data.Length) ? data[i] : (byte)0xFF;
            if (data != null)
            {
                foreach (string s in drive.Get("BadColumns").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] pc = s.Split(':');
                    int plane = int.Parse(pc[0]), column = int.Parse(pc[1]);
                    if (blk % PlaneCount == plane && column < buf.Length)
                        buf[column] = (byte)~buf[column];
                }
            }
            lastNFStatus = (byte)(PageBitErr(blk, page) >= 60 ? 1 : 0);
            return true;
        }

        public bool ReadPageDataWoFFBug(int blk, byte page, ref byte[] buf)
        {
            return ReadPageData(blk, page, ref buf);
        }

        public bool CommonFlow_ReadNFStatus(out byte status)
        {
            status = lastNFStatus;
            return Alive();
        }
        #endregion

        #region ISP in flash
        /// <summary>The programmed pages holding an ISP header (they start 80 01 00 00), in address order.</summary>
        private List<long> ISPHeaderPages()
        {
            List<long> found = new List<long>();
            Dictionary<long, byte[]> pages = Flash();
            lock (pages)
            {
                foreach (long key in pages.Keys.OrderBy(k => k))
                {
                    byte[] p = pages[key];
                    if (p.Length >= 250 && p[0] == 0x80 && p[1] == 0x01 && p[2] == 0x00 && p[3] == 0x00)
                        found.Add(key);
                }
            }
            return found;
        }

        private byte[] FindISPHeader()
        {
            List<long> found = ISPHeaderPages();
            if (found.Count == 0) return null;
            Dictionary<long, byte[]> pages = Flash();
            lock (pages)
            {
                return pages[found[0]];
            }
        }

        /// <summary>
        /// The ISP header the MP ISP loaded from the flash (MP_LoadISPHeader), as the firmware keeps
        /// it: its two signature words (at 0 and 246) read 80 16 18 00 once the loader accepted it.
        /// </summary>
        public bool HighLvlFlow_ReadISPHeader(ref byte[] buf)
        {
            if (!Alive()) return false;
            byte[] header = FindISPHeader();
            Array.Clear(buf, 0, buf.Length);
            if (header == null) return true;
            Array.Copy(header, buf, Math.Min(header.Length, buf.Length));
            foreach (int at in new[] { 0, 246 })
            {
                buf[at] = 0x80; buf[at + 1] = 0x16; buf[at + 2] = 0x18; buf[at + 3] = 0x00;
            }
            return true;
        }

        /// <summary>[0] = 1 when the MP ISP found an ISP header in the flash.</summary>
        public bool SortingFlow_HighLvlLoadIspHeader(ref byte[] status)
        {
            if (!Alive()) return false;
            Array.Clear(status, 0, status.Length);
            status[0] = (byte)(FindISPHeader() != null ? 1 : 0);
            return true;
        }

        /// <summary>[0] count of ISP header pages, then their raw addresses (block &lt;&lt; raBlkOffset | page), 4 bytes BE each.</summary>
        public bool Engineering_ScanISPHeaderRA(ref byte[] buf)
        {
            if (!Alive()) return false;
            Array.Clear(buf, 0, buf.Length);
            int raBlkOffset = nfConfig != null ? nfConfig[0x2E] : 0;
            List<long> found = ISPHeaderPages();
            for (int i = 0; i < found.Count && 1 + i * 4 + 4 <= buf.Length; i++)
            {
                uint ra = (uint)(((found[i] >> 16) << raBlkOffset) | (found[i] & 0xFFFF));
                buf[1 + i * 4] = (byte)(ra >> 24);
                buf[2 + i * 4] = (byte)(ra >> 16);
                buf[3 + i * 4] = (byte)(ra >> 8);
                buf[4 + i * 4] = (byte)ra;
                buf[0]++;
            }
            return true;
        }

        /// <summary>The FW reads its bad-block table from the boot block pages (count BE at 0..1).</summary>
        public bool HighLvlFlow_LoadBBTInFW(int tableIdx, ref byte[] buf, byte ce, int pageCnt, bool isVendorCmd)
        {
            return Alive();
        }

        public bool MP_LoadISPHeader() { return Alive(); }

        /// <summary>Loads the FW's ISP header from the flash: [0..1] = 01 01 when one is there.</summary>
        public bool JumpToISPFlow_LoadIspHeader(byte[] ret)
        {
            if (!Alive()) return false;
            bool found = FindISPHeader() != null;
            ret[0] = ret[1] = (byte)(found ? 1 : 0);
            fwLoaded = found;
            return true;
        }

        /// <summary>Loads the FW's code from the flash: [0..2] = 01 01 01 after its header loaded.</summary>
        public bool JumpToISPFlow_LoadIspCode(byte[] ret)
        {
            if (!Alive()) return false;
            ret[0] = ret[1] = ret[2] = (byte)(fwLoaded ? 1 : 0);
            return true;
        }

        public bool JumpToISPFlow_JumpToIsp(byte mode)
        {
            return JumpToISPFlow_JumpToIsp(mode, 1);
        }

        /// <summary>
        /// Mode 0 goes back to the ROM code (state ROM_REALCHIP, or ROM_FPGA for FPGA=1). Otherwise
        /// the loaded code runs: the FW loaded from the flash (state RAM_FTL; MP version from the
        /// MP info area of its ISP header at 150), else the ISP just sent (state RAM_SORTING).
        /// </summary>
        public bool JumpToISPFlow_JumpToIsp(byte mode, int retries)
        {
            if (!Alive()) return false;
            if (mode == 0)
            {
                infoOverride[14] = (byte)(drive.GetInt("FPGA") != 0 ? 1 : 2);
                fwLoaded = false;
                return true;
            }
            byte[] header = FindISPHeader();
            if (fwLoaded && header != null)
            {
                infoOverride[14] = 3;
                infoOverride[65] = header[150 + 1];
                infoOverride[66] = header[150 + 2];
                infoOverride[87] = header[150 + 23];
            }
            else
            {
                infoOverride[14] = 4;
            }
            return true;
        }
        #endregion

        #region Sorting
        public bool SortingFlow_InitSortingFlow(byte[] initialValue)
        {
            if (!Alive()) return false;
            sortingState = 0;
            return true;
        }

        /// <summary>Starts the pre-test; the status polls report TASK_STATE_BC (0xA1) until it is
        /// done, then TASK_STATE_SORTING_1 (0xA2).</summary>
        public bool SortingFlow_StartingPreTest(uint numberOfBlock)
        {
            if (!Alive()) return false;
            sortingState = 0xA1;
            pollCnt = 0;
            preTestBlk = 0;
            return true;
        }

        public bool SortingFlow_PollingStatus(out byte state, out byte code3, out byte code4, out byte plane, out int blk)
        {
            state = code3 = code4 = plane = 0;
            blk = 0;
            if (!Alive()) return false;
            pollCnt++;
            if (sortingState == 0xA1)
            {
                if (pollCnt >= drive.GetInt("PreTestPolls", 1))
                {
                    sortingState = 0xA2;
                }
                preTestBlk += BlkNumPerDie / 30 + 1;
                blk = preTestBlk;
            }
            else if (sortingState == 0xA3 && sortingBatch.Count > 0)
            {
                // the batch sent is read: its results are ready
                sortingState = 0xAA;
                blk = sortingBatch[0];
            }
            else if (sortingState == 0xAA)
            {
                blk = sortingBatch.Count > 0 ? sortingBatch[0] : 0;
            }
            state = sortingState;
            return true;
        }

        /// <summary>[0..3] read ECU mask, [4..7] write ECU mask (every ECU of every plane good),
        /// [300..303] pre-test errors by plane and parity (a bad block among the first blocks).</summary>
        public bool SortingFlow_GetPreTestResult(out byte[] result)
        {
            result = new byte[512];
            if (!Alive()) return false;
            for (int i = 0; i < 2 * Math.Min(PlaneCount, 2); i++)
            {
                result[i] = 0xFF;
                result[4 + i] = 0xFF;
            }
            return true;
        }

        public bool SortingFlow_SetECUMap(List<byte> ecuMap) { return Alive(); }
        public bool SortingFlow_SetCrtlCode(byte plane, byte bcNum, int[] ctrlCode) { return Alive(); }
        public bool SortingFlow_SetSortingBPMode(byte mode) { return Alive(); }
        public bool SortingFlow_ToggleCE() { return Alive(); }

        /// <summary>Per-page bit errors of a block read in SLC mode (one byte a page).</summary>
        public bool SortingFlow_GetSLCBlkECC(int blk, ref byte[] perPageErr, int mode, bool isRealBlk)
        {
            if (!Alive()) return false;
            Array.Clear(perPageErr, 0, perPageErr.Length);
            for (int page = 0; page < SLCPageNumPerBlk && page < perPageErr.Length; page++)
                perPageErr[page] = PageBitErr(blk, page);
            return true;
        }

        /// <summary>Per-page bit errors of a block read in TLC mode.</summary>
        public bool SortingFlow_GetTLCBlkECC(int blk, ref byte[] perPageErr, bool isRealBlk)
        {
            if (!Alive()) return false;
            Array.Clear(perPageErr, 0, perPageErr.Length);
            for (int page = 0; page < NormalPageNumPerBlk && page < perPageErr.Length; page++)
                perPageErr[page] = PageBitErr(blk, page);
            return true;
        }

        public bool SortingFlow_StartMainSorting(byte mode)
        {
            if (!Alive()) return false;
            sortingState = 0xA3;
            sortingBatch.Clear();
            return true;
        }

        /// <summary>Blocks failing erase: 6 blocks a byte, bits 0-2 and 4-6.</summary>
        public bool SortingFlow_GetEraseStatusResult(ref byte[] buf)
        {
            if (!Alive()) return false;
            Array.Clear(buf, 0, buf.Length);
            foreach (int blk in BadBlocks())
            {
                int j = blk % 6;
                if (blk / 6 < buf.Length)
                    buf[blk / 6] |= (byte)(j < 3 ? 1 << j : 2 << j);
            }
            return true;
        }

        /// <summary>The next batch of blocks to sort in TLC mode: big-endian indices, 0xFFFF ends it.</summary>
        public bool SortingFlow_SendSortingBlkIdxTable(byte[] table)
        {
            if (!Alive()) return false;
            sortingBatch.Clear();
            for (int i = 0; i + 1 < table.Length; i += 2)
            {
                int blk = table[i] * 256 + table[i + 1];
                if (blk == 0xFFFF) break;
                if (i > 0 && blk == 0) break;
                sortingBatch.Add(blk);
            }
            // a table with no block left (the last batch ended on the last block) is done at once
            sortingState = (byte)(sortingBatch.Count > 0 ? 0xA3 : 0xAA);
            return true;
        }

        /// <summary>Page results of the batch: one bit a page (set = bad), 6 pages a byte (bits
        /// 0-2 and 4-6), the batch's blocks one after another.</summary>
        public bool SortingFlow_GetReadTestDataResult(ref byte[] buf)
        {
            if (!Alive()) return false;
            Array.Clear(buf, 0, buf.Length);
            int slot = 0;
            foreach (int blk in sortingBatch)
            {
                for (int page = 0; page < NormalPageNumPerBlk; page++, slot++)
                {
                    if (slot / 6 >= buf.Length) break;
                    int j = slot % 6;
                    if (PageBitErr(blk, page) >= 60)
                        buf[slot / 6] |= (byte)(j < 3 ? 1 << j : 2 << j);
                }
            }
            sortingState = 0xA3;
            sortingBatch.Clear();
            return true;
        }
        #endregion

        #region FW self test
        /// <summary>Mode 5 writes, mode 9 reads and verifies the sector range; each status poll
        /// covers half of it.</summary>
        public bool FWSelfTestFlow_StartTest(int mode, uint startLba, uint lbaCount, byte domainIdx)
        {
            if (!Alive()) return false;
            selfTestStatus = (byte)(mode == 5 ? 4 : 8);
            selfTestSector = startLba;
            selfTestEnd = startLba + lbaCount;
            selfTestStep = lbaCount / 2 + 1;
            return true;
        }

        public bool FWSelfTestFlow_PollingStatus(ref uint testedSector, ref uint verifyFailSector, ref byte status, ref int replacedBlkCount)
        {
            if (!Alive()) return false;
            if (selfTestSector >= selfTestEnd)
            {
                selfTestStatus |= 16;
            }
            selfTestSector = Math.Min(selfTestEnd, selfTestSector + selfTestStep);
            testedSector = selfTestSector;
            verifyFailSector = (selfTestStatus & 8) != 0 ? (uint)drive.GetInt("VerifyFail") : 0;
            status = selfTestStatus;
            replacedBlkCount = 0;
            return true;
        }

        public bool FWSelfTestFlow_StopTest()
        {
            selfTestStatus = 0;
            return Alive();
        }
        #endregion
    }
}
