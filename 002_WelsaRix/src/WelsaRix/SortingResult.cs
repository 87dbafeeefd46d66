/*
 * Holds one die's NAND sorting outcome: per-block and per-page fail flags, bad-column counts and
 * control codes, erase and program fail flags, and per-block SLC bit-error status. NFCFG must be
 * assigned before InitialSortingResult sizes the arrays from its block and page counts, and
 * ClearParameter and WriteBlkPageColumnInfo rely on that sizing. WriteLogFile saves the arrays in
 * a fixed order with BinaryFormatter, and LoadSortingLogFile reads them back in the same order
 * into this instance. Both log writers run only in engineering mode and place their files under
 * Log\PortNN beside the executable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Linq;


namespace WelsaRix
{
    public class SortingResult
    {
        /// <summary>
        /// Source of blkNumPerDie and normalPageNumPerBlk for every array size; the constructor
        /// leaves it null, so it must be set before InitialSortingResult or ClearParameter runs.
        /// </summary>
        public NandFlashDB.NandFlashCfg NFCFG;

        public byte sortingNFOpMode;
        /// <summary>
        /// Indexed [block][page]; a true entry is listed as a failing TLC/MLC page in the text
        /// report.
        /// </summary>
        public bool[][] sortingResultBlkPage;
        /// <summary>
        /// Two rows of 16 flags, allocated by InitialSortingResult and reset by ClearParameter.
        /// </summary>
        public bool[][] sortingResultECU;
        public byte[] sortingResultBadColumnNum;
        /// <summary>
        /// Four rows, one per bad-column section, each NFInfo.GetBCNumberByNF(NFCFG) codes long,
        /// and printed in hex by WriteBlkPageColumnInfo.
        /// </summary>
        public int[][] sortingResultBadColumnCtrlCode;

        public bool[] sortingResultBlkEraseStatus;
        public bool[] sortingResultBlkProgramStatus;

        /// <summary>
        /// These block tables get one slot per block in InitialSortingResult, while their counts
        /// are zeroed only in the constructor.
        /// </summary>
        public int[] blkModeDelBlk;
        public int blkModeDelBlkCnt;

        public int[] pageModeDelBlk;
        public int pageModeDelBlkCnt;

        public int[] pageModeDelPage;
        public int pageModeDelPageCnt;

        public int portMappingIdx;

        /// <summary>
        /// WriteBlkPageColumnInfo reads slcBlkStatus[blk] for every block up to blkNumPerDie, so it
        /// needs one entry per block in block order, which LoadSortingLogFile produces by sorting
        /// on blkIdx.
        /// </summary>
        public List<BlkECCStatus> slcBlkStatus = new List<BlkECCStatus>();
        public int[] slcValidBlkTable;
        public int slcValidBlkCnt;

        //---------------------------------------------------
        //------------       Constructor       --------------
        //---------------------------------------------------
        public SortingResult()
        {
            NFCFG = null;

            blkModeDelBlk = null;
            pageModeDelBlk = null;
            pageModeDelPage = null;

            blkModeDelBlkCnt = 0;
            pageModeDelBlkCnt = 0;
            pageModeDelPageCnt = 0;

        }

        /// <summary>
        /// Allocates every result array from NFCFG, so it throws if NFCFG is still null. A second
        /// call replaces all arrays with fresh zeroed ones and resets slcValidBlkCnt, dropping
        /// earlier results, but it leaves slcBlkStatus untouched.
        /// </summary>
        public void InitialSortingResult()
        {
            sortingResultECU = new bool[2][];
            sortingResultECU[0] = new bool[16];
            sortingResultECU[1] = new bool[16];

            sortingResultBlkPage = new bool[NFCFG.blkNumPerDie][];
            for (int blk = 0; blk < NFCFG.blkNumPerDie; blk++)
            {
                sortingResultBlkPage[blk] = new bool[NFCFG.normalPageNumPerBlk];
            }

            sortingResultBadColumnNum = new byte[4];
            sortingResultBadColumnCtrlCode = new int[4][];
            for (byte col = 0; col < 4; col++)
            {
                sortingResultBadColumnCtrlCode[col] = new int[NFInfo.GetBCNumberByNF(NFCFG)];
            }

            blkModeDelBlk = new int[NFCFG.blkNumPerDie];
            pageModeDelBlk = new int[NFCFG.blkNumPerDie];
            pageModeDelPage = new int[NFCFG.blkNumPerDie];
            slcValidBlkTable = new int[NFCFG.blkNumPerDie];
            slcValidBlkCnt = 0;

            sortingResultBlkEraseStatus = new bool[NFCFG.blkNumPerDie];
            sortingResultBlkProgramStatus = new bool[NFCFG.blkNumPerDie];

        }

        /// <summary>
        /// Sorting_Result_NFTable_Port X_CE_Y.log
        /// </summary>
        public void WriteLogFile(int ceIdx)
        {
            // Returns at once when engineering mode is off, so no file or log entry is produced.
            if (!CommonSetting.CommonSetting.enableEngineeringMode)
            {
                return;
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] WriteLogFile()");

            // The version is written first and read back first; because it is below 3,
            // LoadSortingLogFile takes the branch that reads slcBlkStatus as one serialized list.
            byte curNandSortingInfoVer = 2;

            // The port number is one-based and padded to two digits, for example portMappingIdx 0
            // gives the folder Port01.
            string logFileDirectoryPath = string.Format(Application.StartupPath + @"\Log\Port{0:00}", portMappingIdx + 1);

            if (!Directory.Exists(logFileDirectoryPath))
            {
                Directory.CreateDirectory(logFileDirectoryPath);
            }
            // The file name uses the unpadded one-based port, for example portMappingIdx 0 and
            // ceIdx 2 give "Sorting_Result_NFTable_Port 1_CE_2.log"; FileMode.Create overwrites an
            // existing file.
            string logFileName = logFileDirectoryPath + "\\" + "Sorting_Result_NFTable_" + "Port " + (portMappingIdx + 1) + "_CE_" + ceIdx + ".log";
            var bformatter = new BinaryFormatter();
            var stream = new FileStream(logFileName, FileMode.Create);
            try
            {
                // The order of these Serialize calls is the file format, and LoadSortingLogFile
                // must deserialize in exactly this order or the casts fail.
                bformatter.Serialize(stream, curNandSortingInfoVer);
                bformatter.Serialize(stream, this.sortingNFOpMode);
                bformatter.Serialize(stream, this.sortingResultBlkPage);
                bformatter.Serialize(stream, this.sortingResultECU);
                bformatter.Serialize(stream, this.sortingResultBlkEraseStatus);
                bformatter.Serialize(stream, this.sortingResultBlkProgramStatus);
                bformatter.Serialize(stream, this.sortingResultBadColumnNum);
                bformatter.Serialize(stream, this.sortingResultBadColumnCtrlCode);

                // Every in-memory entry is marked valid and non-system before saving, so these
                // flags change on the live objects as well as in the file.
                for (int blkIdx = 0; blkIdx < slcBlkStatus.Count; blkIdx++)
                {
                    slcBlkStatus[blkIdx].isValidBlk = true;
                    slcBlkStatus[blkIdx].isSystemBlk = false;
                }
                bformatter.Serialize(stream, this.slcBlkStatus);

                stream.Close();
            }
            catch
            {
                throw;
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done] WriteLogFile()");
        }


        public void WriteBlkPageColumnInfo(byte ceIdx)
        {
            if (!CommonSetting.CommonSetting.enableEngineeringMode)
            {
                return;
            }


            try
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] WriteBlkPageColumnInfo()");

                string logFileDirectoryPath = string.Format(Application.StartupPath + @"\Log\Port{0:00}", portMappingIdx + 1);

                if (!Directory.Exists(logFileDirectoryPath))
                {
                    Directory.CreateDirectory(logFileDirectoryPath);
                }

                string logFileName = logFileDirectoryPath + "\\" + "Sorting Result_BlkPageColumnInfo_" + "Port " + (portMappingIdx + 1) + "_CE_" + ceIdx + ".txt";
                TextWriter txtw = File.CreateText(logFileName);
                txtw.WriteLine("--------------Block Page Info SLC Type------------------ ");

                // Maps an SLC page position to its physical page number, and only positions inside
                // this table are reported.
                byte[] slcPage = NFInfo.GetSLCPageIdx(this.NFCFG, true);

                for (int blk = 0; blk < NFCFG.blkNumPerDie; blk++)
                {
                    // A page is listed when its bit-error count reaches
                    // UISetting.ManufactureOption.eccLimit; for example, with a limit of 40, a
                    // count of 40 at position 3 prints slcPage[3].
                    for (int pgIdx = 0; pgIdx < slcBlkStatus[blk].pageBitErrCnt.Length; pgIdx++)
                    {
                        if (pgIdx < slcPage.Length)
                        {
                            if (slcBlkStatus[blk].pageBitErrCnt[pgIdx] >= UISetting.ManufactureOption.eccLimit)
                            {
                                txtw.WriteLine("Blk: " + blk + " Page: " + slcPage[pgIdx]);
                            }
                        }
                    }
                }

                txtw.WriteLine("");
                txtw.WriteLine("");
                txtw.WriteLine("");
                txtw.WriteLine("");
                txtw.WriteLine("");
                txtw.WriteLine("");

                txtw.WriteLine("--------------Block Page Info TLC/MLC Type------------------");
                for (int blk = 0; blk < NFCFG.blkNumPerDie; blk++)
                {
                    for (int page = 0; page < NFCFG.normalPageNumPerBlk; page++)
                    {
                        if (sortingResultBlkPage[blk][page])
                        {
                            txtw.WriteLine("Blk: " + blk + " Page: " + page);
                        }
                    }
                }

                txtw.WriteLine("--------------Bad Column Info------------------");
                txtw.WriteLine("BadColumnNum[0]=" + sortingResultBadColumnNum[0]);
                txtw.WriteLine("BadColumnNum[1]=" + sortingResultBadColumnNum[1]);
                txtw.WriteLine("BadColumnNum[2]=" + sortingResultBadColumnNum[2]);
                txtw.WriteLine("BadColumnNum[3]=" + sortingResultBadColumnNum[3]);
                for (byte sec = 0; sec < 4; sec++)
                {
                    txtw.WriteLine("BadColumnCtrlCode " + sec);
                    // Every section uses the length of row 0, which matches the others because
                    // InitialSortingResult gives all four rows the same length. The codes print as
                    // four hex digits, 16 per line.
                    for (int i = 0; i < sortingResultBadColumnCtrlCode[0].Length; i++)
                    {
                        if (i % 16 == 0)
                        {
                            txtw.WriteLine("");
                        }
                        txtw.Write(String.Format("{0:X4}", sortingResultBadColumnCtrlCode[sec][i]) + "  ");
                    }
                    txtw.WriteLine("");
                }

                txtw.WriteLine("");
                txtw.WriteLine("--------------Erase Fail Block ( Physical Block)------------------");
                // The counter starts a new line before the 1st, 17th, 33rd failing block and so
                // on, so each line holds up to 16 block numbers.
                int eraseIdx = 0;
                for (int blk = 0; blk < this.NFCFG.blkNumPerDie; blk++)
                {
                    if (sortingResultBlkEraseStatus[blk])
                    {
                        if (eraseIdx % 16 == 0) txtw.WriteLine("");
                        txtw.Write(" " + blk);
                        eraseIdx++;

                    }
                }
                txtw.WriteLine("");
                txtw.WriteLine("--------------Program Fail Block ( Physical Block)------------------");
                int programIdx = 0;
                for (int blk = 0; blk < this.NFCFG.blkNumPerDie; blk++)
                {
                    if (sortingResultBlkProgramStatus[blk])
                    {
                        if (programIdx % 16 == 0) txtw.WriteLine("");
                        txtw.Write(" " + blk);
                        programIdx++;

                    }
                }


                // Any exception inside the try is swallowed, so the method still logs Done even
                // when no report was written.
                txtw.Close();
            }
            catch
            {
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done] WriteBlkPageColumnInfo()");
        }
        //---------------------------------------------------
        //------------      Load Log File      --------------
        //---------------------------------------------------

        public bool LoadSortingLogFile(string sortingLogFilePath)
        {
            bool IsSuccess = true;

            byte sortingFileVer;
            FileStream fs = new FileStream(sortingLogFilePath, FileMode.Open, FileAccess.Read);

            var bformatter = new BinaryFormatter();
            sortingFileVer = (byte)bformatter.Deserialize(fs);
            this.sortingNFOpMode = (byte)bformatter.Deserialize(fs);
            this.sortingResultBlkPage = (bool[][])bformatter.Deserialize(fs);
            this.sortingResultECU = (bool[][])bformatter.Deserialize(fs);
            this.sortingResultBlkEraseStatus = (bool[])bformatter.Deserialize(fs);
            this.sortingResultBlkProgramStatus = (bool[])bformatter.Deserialize(fs);
            this.sortingResultBadColumnNum = (byte[])bformatter.Deserialize(fs);
            this.sortingResultBadColumnCtrlCode = (int[][])bformatter.Deserialize(fs);


            // Files below version 3 store slcBlkStatus as one list that replaces the current one.
            // Version 3 and later store parallel per-field arrays indexed by entry, which are
            // rebuilt into new entries.
            if (sortingFileVer < 3)
            {
                this.slcBlkStatus = (List<BlkECCStatus>)bformatter.Deserialize(fs);
            }
            else
            {
                int[] blkIdx = (int[])bformatter.Deserialize(fs);
                bool[] isValidBlk = (bool[])bformatter.Deserialize(fs);
                bool[] isSystemBlk = (bool[])bformatter.Deserialize(fs);
                bool[] isBadTLCBlk = (bool[])bformatter.Deserialize(fs);
                bool[] isBlkUsed = (bool[])bformatter.Deserialize(fs);
                byte[][] pageBitErrCnt = (byte[][])bformatter.Deserialize(fs);
                int[] maxBitErr = (int[])bformatter.Deserialize(fs);
                int[] avgBitErr = (int[])bformatter.Deserialize(fs);
                int[] totalBitErr = (int[])bformatter.Deserialize(fs);

                // New entries are appended to the entries slcBlkStatus already holds; each takes
                // the i-th element of every array, so all arrays need at least blkIdx.Length
                // elements.
                for (int i = 0; i < blkIdx.Length; i++)
                {
                    this.slcBlkStatus.Add(new BlkECCStatus());
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].blkIdx = blkIdx[i];
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].isValidBlk = isValidBlk[i];
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].isSystemBlk = isSystemBlk[i];
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].isBadTLCBlk = isBadTLCBlk[i];
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].isBlkUsed = isBlkUsed[i];
                    for (int j = 0; j < pageBitErrCnt[0].Length; j++)
                    {
                        // Each entry shares the i-th page error array read from the file as its
                        // pageBitErrCnt.
                        this.slcBlkStatus[this.slcBlkStatus.Count - 1].pageBitErrCnt = pageBitErrCnt[i];
                    }
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].maxBitErr = maxBitErr[i];
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].avgBitErr = avgBitErr[i];
                    this.slcBlkStatus[this.slcBlkStatus.Count - 1].totalBitErr = totalBitErr[i];
                }

            }

            // Sorting by blkIdx puts the entries into the block order that WriteBlkPageColumnInfo
            // indexes by.
            this.slcBlkStatus = slcBlkStatus.OrderBy(x => x.blkIdx).ToList<BlkECCStatus>();


            fs.Close();

            return IsSuccess;
        }
        /// <summary>
        /// Resets only the page flags and the 32 ECU flags; bad-column, erase, program and SLC data
        /// are kept. It needs InitialSortingResult to have allocated the arrays.
        /// </summary>
        public void ClearParameter()
        {
            for (int blk = 0; blk < NFCFG.blkNumPerDie; blk++)
            {
                for (int page = 0; page < NFCFG.normalPageNumPerBlk; page++)
                {
                    this.sortingResultBlkPage[blk][page] = false;
                }
            }

            for (byte col = 0; col < 16; col++)
            {
                this.sortingResultECU[0][col] = false;
                this.sortingResultECU[1][col] = false;
            }
        }
        public bool IsSLCMode()
        {
            bool isSLCMode = false;
            return isSLCMode;
        }
    }
}
