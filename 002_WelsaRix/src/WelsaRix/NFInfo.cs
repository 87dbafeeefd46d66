using System;
using System.Collections.Generic;

using NandFlashDB;

namespace WelsaRix
{
    /// <summary>
    /// Flash geometry rules taken from the flash's database entry (NandFlashCfg), and the decoding
    /// of the ink mode the firmware keeps (vendor info byte 30 = InkDieExtPages.nfInkMode).
    /// </summary>
    public static class NFInfo
    {
        public static bool isTLCTypeNF(NandFlashCfg NFCFG)
        {
            return (NFCFG.type == "TLC");
        }

        /// <summary>
        /// Physical page of each SLC page of a block. A TLC die numbers its SLC pages 0, 1, 2...;
        /// an MLC die keeps SLC data on its lower pages 0, 1, 3, 5... (isUsingLowerPage), or on
        /// pages 0, 1, 2... when it runs in SLC mode.
        /// </summary>
        public static byte[] GetSLCPageIdx(NandFlashCfg NFCFG, bool isUsingLowerPage)
        {
            byte[] slcPageIdx = new byte[NFCFG.slcPageNumPerBlk];

            for (int i = 0; i < slcPageIdx.Length; i++)
            {
                if (isTLCTypeNF(NFCFG) || !isUsingLowerPage || i == 0)
                {
                    slcPageIdx[i] = (byte)i;
                }
                else
                {
                    slcPageIdx[i] = (byte)(i * 2 - 1);
                }
            }

            return slcPageIdx;
        }

        /// <summary>
        /// Remapped block i is physical block first + i * stride, by the block type that
        /// MPParameter.Build_SetFWBlockType adds to the ink mode.
        /// </summary>
        private static void GetRemapBlkStep(int blkType, out int first, out int stride)
        {
            switch (blkType)
            {
                case (int)InkModeGroup.BH3_TYPE_ODD_BLOCK:
                    first = 0;
                    stride = 2;
                    break;
                case (int)InkModeGroup.BH3_TYPE_EVEN_BLOCK:
                    first = 1;
                    stride = 2;
                    break;
                case (int)InkModeGroup.BH3_TYPE3:
                    first = 2;
                    stride = 4;
                    break;
                case (int)InkModeGroup.BH3_TYPE4:
                    first = 1;
                    stride = 4;
                    break;
                case (int)InkModeGroup.BH3_TYPE5:
                    first = 0;
                    stride = 4;
                    break;
                case (int)InkModeGroup.BH3_TYPE6:
                    first = 3;
                    stride = 4;
                    break;
                default:
                    first = 0;
                    stride = 1;
                    break;
            }
        }

        public static int GetRealBlkFromRemappBlk(int blkType, int remappBlk)
        {
            int first, stride;
            GetRemapBlkStep(blkType, out first, out stride);

            return first + remappBlk * stride;
        }

        public static int GetRemappBlkFromRealBlk(int blkType, int realBlk)
        {
            int first, stride;
            GetRemapBlkStep(blkType, out first, out stride);

            return (realBlk - first) / stride;
        }

        /// <summary>
        /// Bad-column control codes per plane: the 0x10 ink page holds 4 x 40 codes before its
        /// counts at 320, the others 4 x 64 codes between 762 and 1274.
        /// </summary>
        public static int GetBCNumberByNF(NandFlashCfg NFCFG)
        {
            if (NFCFG.operationFlag == (byte)NFType.ST1924nmTLCNF)
            {
                return 40;
            }
            else
            {
                return 64;
            }
        }

        public static bool IsEnableBC(NandFlashCfg NFCFG)
        {
            switch (NFCFG.operationFlag)
            {
                case (byte)NFType.ST1924nmTLCNF:
                case (byte)NFType.ST24nmMLCNF:
                case (byte)NFType.ST19nmMLCNF:
                case (byte)NFType.ST1YnmMLCNF:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The flash database holds no read-retry steps, so the table written to the ink page is
        /// empty.
        /// </summary>
        public static byte[] GetReadRetryTable(NandFlashCfg NFCFG)
        {
            return new byte[0];
        }

        // Operation flag 0x10 uses a 2 KB ink extension page; the others 1 KB.
        public static int GetInkDieExtPageSizeByNF(NandFlashCfg NFCFG)
        {
            if (NFCFG.operationFlag == (byte)NFType.ST1924nmTLCNF)
            {
                return 1024 * 2;
            }
            else
            {
                return 1024;
            }
        }

        // Bit 7 of the ink mode marks a die with two physical planes.
        public static byte GetNFInkModePhyPlaneBit(NandFlashCfg NFCFG)
        {
            if (NFCFG.phyPlaneCountPerDie == 2)
            {
                return 0x80;
            }
            else
            {
                return 0x00;
            }
        }

        /// <summary>
        /// The ink mode of a die as the firmware runs it: SLC when USE_SLC_PAGE is set, else the
        /// flash's own cell type; sector mode when ECUs of a page are given up (ecuCount: used
        /// ECUs per byte of the ECU map, two bytes per plane, a single plane copied into both),
        /// page mode when pages of every block are deleted, else block mode.
        /// </summary>
        public static void GetFWNFMode(NandFlashCfg NFCFG, byte nfInkMode, List<byte> ecuCount, int inkPageDelCnt, out string infoTable, out InkModeGroup inkMode)
        {
            int ecuPerPage = 0;
            int ecuUsed = 0;
            string modeName;

            if (NFCFG.ecuSize != 0)
            {
                ecuPerPage = (int)(NFCFG.pageSize / NFCFG.ecuSize);
            }
            for (int i = 0; i < ecuCount.Count; i++)
            {
                ecuUsed += ecuCount[i];
            }

            if (ecuUsed < ecuPerPage * 2)
            {
                inkMode = InkModeGroup.SECTOR_MODE;
                modeName = "Sector";
            }
            else if (inkPageDelCnt > 0)
            {
                inkMode = InkModeGroup.PAGE_MODE;
                modeName = "Page";
            }
            else
            {
                inkMode = InkModeGroup.BLOCK_MODE;
                modeName = "Block";
            }

            if ((nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) == (byte)InkModeGroup.USE_SLC_PAGE)
            {
                // BLOCK_MODE_SLC, PAGE_MODE_SLC, SECTOR_MODE_SLC
                inkMode = (InkModeGroup)((int)InkModeGroup.NF_OP_TYPE_SLC | ((int)inkMode + 3));
                infoTable = string.Format("SLC {0} Mode", modeName);
            }
            else
            {
                infoTable = string.Format("{0} {1} Mode", NFCFG.type, modeName);
            }

            infoTable += string.Format(" (Del Page: {0}, ECU: {1}/{2})", inkPageDelCnt, ecuUsed, ecuPerPage * 2);
        }
    }
}
