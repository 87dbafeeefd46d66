/*
 * Loads NAND flash part descriptions from INI files and matches a probed ID and chip-enable count
 * against them. NandFlashCfg fills itself from one file through IniFileReader. NandFlashCfgManager
 * keeps the loaded parts in one list, so BulidDataBase has to run before any lookup finds
 * anything. The lookups return an index into that list, or -1, and callers pass it to the indexer
 * or GetNFInfo. In the id array, the first byte holds how many ID bytes follow, and both the ID
 * string and the ID match depend on that layout.
 */
using System;
using System.IO;
using Addon;
using System.Collections.Generic;

namespace NandFlashDB
{
    /// <summary>
    /// Describes one part. The constructor's defaults stay in place until LoadNandFlashCfg succeeds
    /// and overwrites them with values from the file.
    /// </summary>
    public class NandFlashCfg
    {
        public string vendor = "Unknown";
        public string partNumber = "Unknown";
        /// <summary>
        /// id[0] is the count of valid ID bytes and id[1..] are the bytes themselves, so the 8-byte
        /// array holds a count plus at most seven ID bytes.
        /// </summary>
        public byte[] id = new byte[8];
        public string process;
        public string type;

        public byte capacity;  // (NFLASH_TYPE_DEF)
        public byte ceCount;    // Chip Enable 1, 2, 4
        public uint dieCountPerCE; // Die number
        public uint phyPlaneCountPerDie;
        public uint blkNumPerDie;
        public uint blkNumPerDieFor1P; // the number of blocks to be used for 1 plane (unit: block)
        public uint blkNumPerDieFor2P; // the number of blocks to be used for 2 planes (unit: block)
        public byte raBlkOffset; // reseve block offset for pba (unit: block)
        public byte planeMask;
        public uint slcPageNumPerBlk;
        public uint normalPageNumPerBlk;
        public uint pageSize; // (unit: byte)
        public uint spareSize; // (unit: byte)
        public byte eccCtrl;
        public byte eccBitErrThr;
        public uint ecuSize; // the unit of ECU (for ONFI Nand Flash)
        /// <summary>
        /// After a successful load this holds an index from 0 to 8 chosen from the MHz value in the
        /// file, not the MHz value itself.
        /// </summary>
        public byte nfIOClock; // (NF_CLOCK_TYPE_DEF)
        public bool enhanceDataOut;
        public byte scramble;
        public byte operationFlag;

        public string sortingISP;

        public string mpISPName = "N/A";
        public string optimizeISPName = "N/A";
        public string normalISPName = "N/A";

        public byte domainCount = 0; // shared memory number

        public NandFlashCfg()
        {
            // Zeroing id makes id[0] zero, so a config that is never loaded has an empty
            // NandFlashIDString.
            Array.Clear(id, 0, 8);
            capacity = 4;  // (4GB)
            ceCount = 1;
            dieCountPerCE = (uint)1;
            blkNumPerDie = (uint)4096;
            normalPageNumPerBlk = 256;
            slcPageNumPerBlk = (uint)256;
            eccCtrl = (byte)0xC9;
            eccBitErrThr = (byte)0x59;
            nfIOClock = (byte)20;
            enhanceDataOut = true;
        }


        /// <summary>
        /// Joins id[1] through id[id[0]] as two-digit hex with an "h" suffix and single spaces,
        /// e.g. id {3, 0x11, 0x22, 0x33, ...} gives "11h 22h 33h".
        /// </summary>
        public string NandFlashIDString
        {
            get
            {
                string nfid_str = "";
                for (int i = 0; i < id[0]; i++)
                {
                    if (i == 0)
                    {
                        nfid_str += string.Format("{0:X02}h", id[i + 1]);
                    }
                    else
                    {
                        nfid_str += string.Format(" {0:X02}h", id[i + 1]);
                    }
                }

                return nfid_str;
            }
        }

        /// <summary>
        /// Example: 2 CE x 2 dies per CE x 4096 blocks per die = 16384 blocks.
        /// </summary>
        public uint totalBlockNumber
        {
            get
            {
                return ((uint)ceCount  * dieCountPerCE * blkNumPerDie); // (unit : block)
            }
        }

        /// <summary>
        /// Returns false only when both Vendor and PartNumber read as empty strings; in that case
        /// nothing is assigned and every field keeps its constructor default. No other key is
        /// checked, so a file with only a vendor still counts as loaded.
        /// </summary>
        public bool LoadNandFlashCfg(string ini_filename)
        {
            bool ret = true;
            string section = "NandFlash";

            IniFileReader ini = new IniFileReader(ini_filename);

            string vendor_str;
            string part_number_str;
            byte[] temp_arry = null;

            vendor_str = ini.GetString(section, "Vendor");
            part_number_str = ini.GetString(section, "PartNumber");
            if ((vendor_str != "") || (part_number_str != ""))
            {
                vendor = vendor_str;
                partNumber = part_number_str;
                temp_arry = ini.GetUInt8Array(section, "ID");
                int idx;
                int count;
                // Copies at most 8 bytes. A shorter array fills only the front of id, e.g. 5 bytes
                // set id[0..4] and leave id[5..7] at zero.
                if (temp_arry.Length > 8)
                {
                    count = 8;
                }
                else
                {
                    count = temp_arry.Length;
                }
                for (idx = 0; idx < count; idx++)
                {
                    id[idx] = temp_arry[idx];
                }
                temp_arry = null;
                
                process = ini.GetString(section, "Process");
                type = ini.GetString(section, "Type");
                capacity = ini.GetUInt8(section, "Capacity"); //unit : GB
                ceCount = ini.GetUInt8(section, "CECount");  // Chip Enable Count (1, 2)
                dieCountPerCE = ini.GetUInt32(section, "DieCountPerCE"); //(unit : 1)
                phyPlaneCountPerDie = ini.GetUInt32(section, "PhyPlaneCountPerDie"); //(unit : 1)
                blkNumPerDie = ini.GetUInt32(section, "BlkNumPerDie"); // (unit : block)
                // The two-plane count is half the per-die count, rounded down, e.g. 4096 gives
                // 4096 and 2048, and 4097 gives 4097 and 2048.
                blkNumPerDieFor1P = blkNumPerDie; // (unit : block)
                blkNumPerDieFor2P = blkNumPerDie / 2; // (unit : block)
                pageSize = ini.GetUInt32(section, "PageSize");  // (unit : Byte)
                spareSize = ini.GetUInt32(section, "SpareSize");  // (unit : Byte)
                operationFlag = ini.GetUInt8(section, "OperationFlag");
                raBlkOffset = ini.GetUInt8(section, "RABlkOffset"); // RA(RAW, PBA, Reserve) Block offset (unit: block)
                planeMask = ini.GetUInt8(section, "PlaneMask"); // Plane Mask for MakeKerel
                slcPageNumPerBlk = ini.GetUInt32(section, "SLCPageNumPerBlk");  // (unit : page)
                normalPageNumPerBlk = ini.GetUInt32(section, "NormalPageNumPerBlk"); // (unit : page)
                eccCtrl = ini.GetUInt8(section, "EccCtrl");
                eccBitErrThr = ini.GetUInt8(section, "EccBitErrThr");
                ecuSize = ini.GetUInt32(section, "ECUSize"); // (Unit : Byte)

                sortingISP = ini.GetString(section, "SortingISP");
                mpISPName = ini.GetString(section, "MPISPName");
                optimizeISPName = ini.GetString(section, "OptimizeISPName");
                normalISPName = ini.GetString(section, "NormalISPName");

                // Maps the MHz value in the file to a clock index, e.g. NFClock=40 stores 5. Any
                // unlisted value, such as 50, falls to 0, the same index as 6 MHz.
                switch (ini.GetUInt32(section, "NFClock"))
                {
                    case 6: nfIOClock = (byte)0; break;  //(unit:Mhz)
                    case 12: nfIOClock = 1; break;
                    case 20: nfIOClock = 2; break;
                    case 24: nfIOClock = 3; break;
                    case 30: nfIOClock = 4; break;
                    case 40: nfIOClock = 5; break;
                    case 48: nfIOClock = 6; break;
                    case 60: nfIOClock = 7; break;
                    case 80: nfIOClock = 8; break;
                    default: nfIOClock = 0; break; // (6MHz)
                }

                enhanceDataOut = ini.GetBool(section, "EnhanceDataOut");
                scramble = ini.GetUInt8(section, "Scramble");
            }
            else
            {
                ret = false;
            }

            return ret;
        }
    }

    /// <summary>
    /// Owns the list of loaded parts. Indexes handed out by the Find methods stay meaningful only
    /// while the list is not reordered or shrunk.
    /// </summary>
    public class NandFlashCfgManager
    {
        public List<NandFlashCfg> gNfCfgDB;

        public NandFlashCfgManager()
        {
            gNfCfgDB = new List<NandFlashCfg>();
        }

        /// <summary>
        /// Every file in the folder that loads successfully becomes an entry. Files that returned
        /// false are not added.
        /// </summary>
        public void BulidDataBase(string dir_path)
        {
            // Takes every file in the folder with no extension filter. Each file is tried as an
            // INI, and only files that return true are kept.
            string[] filePaths = Directory.GetFiles(dir_path);
            string ini_filename;
            NandFlashCfg nf_cfg;

            for (int idx = 0; idx < filePaths.Length; idx++)
            {
                ini_filename = filePaths[idx].TrimStart(dir_path.ToCharArray());
                nf_cfg = new NandFlashCfg();
                if (nf_cfg.LoadNandFlashCfg(filePaths[idx]))
                {
                    gNfCfgDB.Add(nf_cfg);
                }
            }
        }

        /// <summary>
        /// Vendor comparison is exact and case-sensitive. Part numbers come out in database order,
        /// and nflist is replaced with a new array, which is empty when no entry matches.
        /// </summary>
        public void GetNandFlashList(ref string[] nflist, string vendor_str)
        {
            List<string> nf_list = new List<string>();
            for (int idx = 0; idx < gNfCfgDB.Count; idx++)
            {
                if (gNfCfgDB[idx].vendor == vendor_str)
                {
                    nf_list.Add(gNfCfgDB[idx].partNumber);
                }
            }

            nflist = nf_list.ToArray();
        }

        /// <summary>
        /// For each entry, compares the first id[0] bytes of id_array against id[1..], so
        /// id_array[0] lines up with id[1]. The first entry whose bytes and ceCount both match
        /// wins, and -1 means none did. Example: an entry with id {2, 0x11, 0x22} and ceCount 2
        /// matches a probe starting 0x11 0x22 only when ce_num is 2. An entry whose id[0] is 0
        /// compares no bytes and matches on CE count alone.
        /// </summary>
        public int FindNandFlashWithID(byte[] id_array, int ce_num)
        {
            int index = -1;
            int idx;
            int tmp0;
            int jdx;
            bool is_found = true;

            for (idx = 0; idx < gNfCfgDB.Count; idx++)
            {
                tmp0 = gNfCfgDB[idx].id[0];
                // Reset for each entry so a mismatch on an earlier entry does not carry over.
                is_found = true;

                for (jdx = 0; jdx < tmp0; jdx++)
                {
                    if (id_array[jdx] != gNfCfgDB[idx].id[jdx + 1])
                    {
                        is_found = false;
                        break;
                    }
                }

                // hit 은 되는데 ce 개수가 안 맞으면 unhit 로 판단한다.

                if (is_found)
                {
                    if (gNfCfgDB[idx].ceCount != ce_num)
                    {
                        is_found = false;
                    }
                }

                if (is_found)
                {
                    index = idx;
                    break;
                }
            }

            return index;
        }
        
        /// <summary>
        /// Both strings must match exactly. The first such entry is returned, so later duplicates
        /// are never reached.
        /// </summary>
        public int FindNandFlashWithPartNumber(string vendor_str, string part_number_str)
        {
            int index = -1;
            for (int idx = 0; idx < gNfCfgDB.Count; idx++)
            {
                if (gNfCfgDB[idx].vendor == vendor_str && gNfCfgDB[idx].partNumber == part_number_str)
                {
                    index = idx;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Uses the List indexer directly, so passing the -1 from a failed lookup throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public NandFlashCfg this[int idx]
        {
            get { return gNfCfgDB[idx]; }
            set { gNfCfgDB[idx] = value; }
        }

        public NandFlashCfg GetNFInfo(int idx)
        {
            return gNfCfgDB[idx];
        }

        /// <summary>
        /// Looks up the probed ID and builds display lines for nand_msg, returning the found index
        /// or -1. nand_id must hold at least six bytes, because the first six are formatted before
        /// the lookup.
        /// </summary>
        public int IdentifyNandFlash(byte[] nand_id, bool is_valid_nand_id, int ch_num, int ce_num, int package_num, ref string[] nand_msg)
        {
            List<string> nand_msg_list = new List<string>();
            string nand_id_msg = string.Format("{0:X02} {1:X02} {2:X02} {3:X02} {4:X02} {5:X02}", nand_id[0], nand_id[1], nand_id[2], nand_id[3], nand_id[4], nand_id[5]);

            int foundIdx;
            int nf_ce_count = 1;

            if (package_num == 2)
            {
                nf_ce_count = ce_num / 2;
            }
            else
            {
                nf_ce_count = ce_num;
            }

            // A ce_num of zero or below skips the lookup and is reported as unknown.
            if (ce_num > 0)
            {
                foundIdx = FindNandFlashWithID(nand_id, ce_num);
            }
            else
            {
                foundIdx = -1;
            }

            if (foundIdx != -1)
            {
                UInt32 capacity = 0;

                nand_msg_list.Add(string.Format("{0} {1}\r\n{2}", gNfCfgDB[foundIdx].vendor, gNfCfgDB[foundIdx].partNumber, gNfCfgDB[foundIdx].NandFlashIDString));
                capacity = (uint)gNfCfgDB[foundIdx].capacity;

                // Printing ce_num here shows the same value as the entry's ceCount, because the
                // lookup only succeeds when the two are equal.
                nand_msg_list.Add(string.Format("Capacity:{0}GB  CE:{1} Die:{2} Physical Plane:{3}", capacity, ce_num, gNfCfgDB[foundIdx].dieCountPerCE, gNfCfgDB[foundIdx].phyPlaneCountPerDie));
            }
            else
            {
                // An unknown part is described as single-channel when ch_num is 1 and as
                // dual-channel otherwise. In the dual-channel case, a false is_valid_nand_id adds
                // a note that the channels carry different flash.
                if (ch_num == 1)
                {
                    nand_msg_list.Add(string.Format("Unknown ( {0} ) SingleChannel, (CE#:{1})", nand_id_msg, ce_num));
                }
                else
                {
                    if (is_valid_nand_id)
                    {
                        nand_msg_list.Add(string.Format("Unknown ( {0} ) DualChannel (CE#:{1}) ", nand_id_msg, ce_num));
                    }
                    else
                    {
                        nand_msg_list.Add(string.Format("Unknown ( {0} ) DualChannel (CE#:{1}) \n(Different Nand Flash On Device)", nand_id_msg, ce_num));
                    }
                }
            }

            // Holds one line when the part is unknown and two lines (name plus ID, then geometry)
            // when it is found.
            nand_msg = nand_msg_list.ToArray();

            return foundIdx;
        }
    }
}
