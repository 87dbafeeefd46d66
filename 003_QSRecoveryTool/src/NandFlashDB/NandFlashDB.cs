/*
 * Loads NAND flash descriptions from INI files into an in-memory list and looks entries up by
 * vendor, part number or ID bytes. BulidDataBase reads every file in a directory through
 * NandFlashCfg.LoadNandFlashCfg and keeps only the ones that load. The lookups return a list
 * index, or -1 when nothing matches, which is then passed to the indexer or GetNFInfo. Each stored
 * ID keeps its byte count in id[0] and the ID bytes after it, and both NandFlashIDString and
 * FindNandFlashWithID depend on that layout.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace NandFlashDB
{
    public class NandFlashCfg
    {
        public string vendor;
        public string partNumber;
        /// <summary>
        /// Byte 0 is the number of valid ID bytes and bytes 1 onward are the ID itself, so the
        /// 8-byte array holds at most 7 ID bytes.
        /// </summary>
        public byte[] id;
        public string process;
        public string type;
        public byte operationFlag;

        /// <summary>
        /// The zeroed id leaves id[0] at 0, so an unloaded entry formats as an empty string and
        /// compares no bytes when matched.
        /// </summary>
        public NandFlashCfg()
        {
            vendor = "Unknown";
            partNumber = "Unknown";
            id = new byte[8];
            Array.Clear(id, 0, 8);
        }

        /// <summary>獲得IDString</summary>
        public string NandFlashIDString
        {
            get
            {
                string nf_id = "";
                // Walks id[0] bytes starting at id[1]; for example, id = {3, ECh, D3h, 51h, ...}
                // yields "ECh D3h 51h".
                for (int i = 0; i < id[0]; i++)
                {
                    if (i == 0)
                    {
                        nf_id += String.Format("{0:X02}h", id[i + 1]);
                    }
                    else
                    {
                        nf_id += String.Format(" {0:X02}h", id[i + 1]);
                    }
                }
                return nf_id;
            }
        }

        /// <summary>
        /// Returns false and leaves the default field values when both Vendor and PartNumber read
        /// as empty strings; otherwise it fills every field from the NandFlash section.
        /// </summary>
        public bool LoadNandFlashCfg(string ini_filename)
        {
            bool ret = true;
            string sec = "NandFlash";

            Addon.IniFileReader rdIT = new Addon.IniFileReader(ini_filename);
            string vendor_str;
            string partnumber_str;
            byte[] id_array = null;

            vendor_str = rdIT.GetString(sec, "Vendor");
            partnumber_str = rdIT.GetString(sec, "PartNumber");
            if ((vendor_str != "") || (partnumber_str != ""))
            {
                vendor = vendor_str;
                partNumber = partnumber_str;
                id_array = rdIT.GetUInt8Array(sec, "ID");
                int copy_length;
                // Arrays longer than 8 bytes keep only their first 8. Shorter arrays leave the
                // trailing bytes at the zeros set by the constructor, so id[0] must come from the
                // file's first ID byte.
                if (id_array.Length > 8)
                {
                    copy_length = 8;
                }
                else
                {
                    copy_length = id_array.Length;
                }
                for (int i = 0; i < copy_length; i++)
                {
                    id[i] = id_array[i];
                }
                id_array = null;
                process = rdIT.GetString(sec, "Process");
                type = rdIT.GetString(sec, "Type");
                operationFlag = rdIT.GetUInt8(sec, "OperationFlag");
            }
            else
            {
                ret = false;
            }
            return ret;
        }
    }

    public class NandFlashCfgManager
    {
        /// <summary>
        /// Indices returned by the Find methods refer to positions in this list, which follow the
        /// order the files were read.
        /// </summary>
        public List<NandFlashCfg> gNfCfgDB;

        public NandFlashCfgManager()
        {
            gNfCfgDB = new List<NandFlashCfg>();
        }

        /// <summary>
        /// Build NandFlash DataBase.
        /// </summary>
        /// <param name="dir_path">Inf directory path.</param>
        public void BulidDataBase(string dir_path)
        {
            string[] nf_directory_array = Directory.GetFiles(dir_path);
            string nf_inf_filename;
            NandFlashCfg nf_info;
            for (int i = 0; i < nf_directory_array.Length; i++)
            {
                nf_inf_filename = nf_directory_array[i].TrimStart(dir_path.ToCharArray());
                nf_info = new NandFlashCfg();
                // Entries that fail to load are skipped without error. The list is never cleared
                // here, so calling this twice adds every entry again.
                if (nf_info.LoadNandFlashCfg(nf_directory_array[i]))
                {
                    gNfCfgDB.Add(nf_info);
                }
            }
        }

        /// <summary>
        /// Return a list of NandFlash part number that 'vendor_str' make.
        /// </summary>
        /// <param name="nflist"></param>
        /// <param name="vendor_str">Target vendor. Ex. SAMSUNG.</param>
        public void GetNandFlashList(ref string[] nflist, string vendor_str)
        {
            // Vendor names are compared exactly and are case-sensitive; when nothing matches,
            // nflist becomes an empty array.
            List<string> nand_names = new List<string>();
            for (int i = 0; i < gNfCfgDB.Count; i++)
            {
                if (gNfCfgDB[i].vendor == vendor_str)
                {
                    nand_names.Add(gNfCfgDB[i].partNumber);
                }
            }
            nflist = nand_names.ToArray();
        }

        /// <summary>
        /// Find whether there's ID in database.
        /// </summary>
        /// <param name="id_array"></param>
        /// <returns></returns>
        public int FindNandFlashWithID(byte[] id_array, int ce_num)
        {
            int result = -1;
            int id_length = 0;
            bool flag = true;
            for (int i = 0; i < gNfCfgDB.Count; i++)
            {
                id_length = gNfCfgDB[i].id[0];
                flag = true;
                for (int j = 0; j < id_length; j++)
                {
                    if(id_array[j] != gNfCfgDB[i].id[j+1])
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Find NAND info by Vendor name and Part number.
        /// </summary>
        /// <param name="vendor_str">For example: SAMSUNG</param>
        /// <param name="part_number_str">For example: K9F2G08U0D</param>
        /// <returns></returns>
        public int FindNandFlashWithPartNumber(string vendor_str, string part_number_str)
        {
            int result = -1;
            for (int i = 0; i < gNfCfgDB.Count; i++)
            {
                if ((gNfCfgDB[i].vendor == vendor_str) && (gNfCfgDB[i].partNumber == part_number_str))
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Passing -1 from a failed lookup makes List throw ArgumentOutOfRangeException, so check
        /// the index first.
        /// </summary>
        public NandFlashCfg this[int idx]
        {
            get
            {
                return gNfCfgDB[idx];
            }
            set
            {
                gNfCfgDB[idx] = value;
            }
        }

        /// <summary>
        /// Same access as the indexer, with the same need to reject -1 before calling.
        /// </summary>
        public NandFlashCfg GetNFInfo(int idx)
        {
            return gNfCfgDB[idx];
        }

        /// <summary>
        /// Identify target NAND.
        /// </summary>
        /// <param name="nand_id">Nand ID length is 6-bytes.</param>
        /// <param name="is_valid_nand_id"></param>
        /// <param name="ch_num">For PackageNum == 1, please set up 1.</param>
        /// <param name="ce_num">For PackageNum == 1, it means how many CE connect to the device.
        ///                      For PackageNum == 2, it means whether is 2CE_and_U3_chip_select switch.</param>
        /// <param name="package_num">1, 2, 4.</param>
        /// <param name="nand_msg">Identified Message.</param>
        /// <returns>If ret >= 0, nand_db[ret] ...</returns>
        public int IdentifyNandFlash(byte[] nand_id, bool is_valid_nand_id, int ch_num, int ce_num, int package_num, ref string[] nand_msg)
        {
            List<string> log_message = new List<string>();
            string log_str_fmt = "{0:X02} {1:X02} {2:X02} {3:X02} {4:X02} {5:X02}";
            string nand_id_str = String.Format(log_str_fmt,
                nand_id[0], nand_id[1], nand_id[2], nand_id[3], nand_id[4], nand_id[5]);
            int db_opt = -1;
            int ce;
            uint target_mtdnum;
            if (package_num == 2)
            {
                ce = ce_num / 2;
            }
            else
            {
                ce = ce_num;
            }
            // A ce_num of zero or less skips the search and yields -1.
            if (ce_num > 0)    // ce_num: CE0 or CE1 or CE2 or CE3
            {
                db_opt = FindNandFlashWithID(nand_id, ce_num);
            }
            else
            {
                db_opt = -1;
            }
            if (db_opt != -1)   // Find nand in database.
            {
                target_mtdnum = (uint)0;
            }
            nand_msg = log_message.ToArray();
            return db_opt;
        }
    }
}
