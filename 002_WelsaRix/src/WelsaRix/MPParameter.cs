/*
 * Turns the per-block sorting results for one flash port into the parameter set and byte images
 * that get written back to the device. It classifies blocks into a remapped index space, then
 * picks the SLC area, system, dummy and manufacture blocks. It places boot pages through
 * MPBootBlkConfg and derives the FTL sizes and the user capacity. FTLParameters, ftlTable,
 * InkDieExtPages, ftlNFBlkPageCfg, mpBootBlkConfig and SortingResults are shared, and each stage
 * reads and rewrites them. The expected order is InitialFTLParameter,
 * Build_LowFormatLvlParameters, BuildISPParameter and CreateUserCapacity, followed by the header
 * and page image builders, the checks and the XML or text logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

using Addon;
using NandFlashDB;
using DeviceIO;
using CommonSetting;


using ManufactureClass;
namespace WelsaRix
{
    public class MPParameter
    {
        /* Parameter Instance */
        public GalnotoIO GalnotoIO;
        /// <summary>
        /// Flash geometry and option source that most methods read. It must be assigned before
        /// InitialFTLParameter, because that method dereferences pageSize, operationFlag and the
        /// page counts at once and also hands NFCFG to the boot block config and the manufacture
        /// table.
        /// </summary>
        public NandFlashCfg NFCFG;
        /// <summary>
        /// Sorting input. Build_LowFormatLvlParameters swaps its slcBlkStatus list for a working
        /// list in remapped block order. On each of its return paths it restores a deep copy of the
        /// original, so later callers see the pre-build list again.
        /// </summary>
        public SortingResult SortingResults;
        [Serializable]
        public struct FTLParameter
        {
            /// <summary>
            /// Count of 512-byte sectors per page. InitialFTLParameter sets pageSize / 512 (8192
            /// gives 16), and AllocateBootBlk later overwrites it from the ECU bit counts. Every
            /// capacity formula multiplies by it.
            /// </summary>
            public byte numSecotrPage;
            public byte isBypassEraseStatus;
            /// <summary>
            /// Pages per block as written into the FTL area: 512 when the high nibble of
            /// operationFlag is 1, otherwise 256.
            /// </summary>
            public int numPageBlk;
            /// <summary>
            /// numPageRBlk and numPageTlc start as the raw SLC and normal page counts.
            /// Build_SetupFTLNumOfSLCPage replaces them with counts of kept pages (status false).
            /// </summary>
            public int numPageRBlk;
            public int numPageTlc;
            /// <summary>
            /// Size of the remapped block index space. Build_SetFWBlockType sets it to the length
            /// of blkStatusRemapping. BuildISPParameter may shrink it to drop trailing bad blocks
            /// or to cap the span above tlcBlkStart.
            /// </summary>
            public int numTotalBlk;
            /// <summary>
            /// numSysBlk (16) and the log-table fields below feed numSlcBlk = numLogTable ×
            /// numSlcBlkPerLogTable + numSysBlk. With the defaults that is 1 × 40 + 16 = 56, so
            /// slcRemapTable must hold at least that many entries.
            /// </summary>
            public int numSysBlk;
            public int numSlcBlk;
            /// <summary>
            /// sysBlkStart and sysBlkEnd bound the system block range. BuildISPParameter sets
            /// sysBlkEnd = sysBlkStart + numSysBlk − 1 and logBlkStart = sysBlkEnd + 1, so with
            /// start 0 the system range is 0–15 and the log blocks begin at 16.
            /// </summary>
            public int sysBlkStart;
            public int sysBlkEnd;
            public byte numLogTable;
            public byte numLogBlkPerLogTable;
            public int logBlkStart;
            public int numSlcBlkPerLogTable;
            /// <summary>
            /// First remapped block after the leading run of bad blocks, forced even by
            /// Build_BuildTlcBlkStartPara. The even/odd split and the capacity counts in
            /// BuildISPParameter only look at blocks at or above it.
            /// </summary>
            public int tlcBlkStart;
            /// <summary>
            /// Spare-block margins written into the FTL area as big-endian words. The optiOptionIdx
            /// == 2 paths of BuildISPParameter reset them to 3, 12 and 0.
            /// </summary>
            public int badBlkMarginInSys;
            public int badBlkMarginInLog;
            public int badBlkMarginInTlc;
            /// <summary>
            /// Number of blocks that back the user capacity. BuildISPParameter computes it, and
            /// CreateUserCapacity may round it to a capacity bin. A value of zero or below makes
            /// BuildISPParameter fail with D_ERR_FLASH.
            /// </summary>
            public int numTlcBlkForCapacity;

            /// <summary>
            /// numPagePerTable × numSecPerPagePerTable stays 16. AllocateBootBlk doubles the page
            /// count and recomputes 16 / pages until the sectors per table page fit into
            /// numSecotrPage. SetBootBlkAddr then places numPagePerTable bad table pages per boot
            /// set.
            /// </summary>
            public byte numPagePerTable;
            public byte numSecPerPagePerTable;

            /// <summary>
            /// Good remapped blocks above tlcBlkStart, split by parity. BuildISPParameter computes
            /// both after taking the bad blocks of each parity off.
            /// </summary>
            public int numEvenPhyBlk;
            public int numOddPhyBlk;

            /// <summary>
            /// User area size in 512-byte sectors (blocks × pages × sectors per page).
            /// CreateUserCapacity also copies it into the domain 0 LBA count and the manufacture
            /// table, and GetISPHeaderUSBDescrArea writes it at offset 192 of the USB area.
            /// </summary>
            public UInt32 usbNormalAreaCapacity;
        };
        public FTLParameter FTLParameters;
        [Serializable]
        public struct FTLTable
        {
            /// <summary>
            /// Sorted remapped indices whose blkStatusRemapping entry is true: real bad blocks plus
            /// blocks taken for the SLC area, boot pages, dummies and the manufacture table.
            /// GetFTLBadBlockTable writes the count and the entries as big-endian 16-bit words.
            /// </summary>
            public List<int> badBlkTable;
        };
        public FTLTable ftlTable;

        [Serializable]
        public struct InkDieExtPage
        {
            // Content will write into ink die ext page for FW using.
            public List<byte> badColumnNum;
            /// <summary>
            /// Bad column control codes, one row per plane for four planes, each row sized by
            /// NFInfo.GetBCNumberByNF. The ink die page and the ISP header both copy every code as
            /// a 16-bit value, so the row length limits how much of those buffers the codes take.
            /// </summary>
            public int[][] badColumnCtrlCode;

            /// <summary>
            /// Four ECU bitmaps. GetNumberOfECU counts the set bits of each entry, and those counts
            /// set the sectors per page and fill the ECU count bytes of the ink die page and the
            /// ISP header.
            /// </summary>
            public List<byte> ecuMap;
            /// <summary>
            /// Bit field of InkModeGroup flags. It holds the block type chosen in
            /// Build_SetFWBlockType (read back through SORTING_BLK_IDX_TYPE_MASK), the USE_SLC_PAGE
            /// bit tested by IsSLCMode, and the bit that SetTLCInternalMergeFlag sets and
            /// SetTLCExternalMergeFlag clears with the 0xDF mask.
            /// </summary>
            public byte nfInkMode;
            /// <summary>
            /// Remapped indices of the SLC area blocks. Entries 0 to numSysBlk − 1 are system
            /// blocks, and the next numLogTable × numSlcBlkPerLogTable entries are log-table
            /// blocks, as Build_AllocateSLCAreaBlk fills them.
            /// </summary>
            public int[] slcRemapTable;

            /// <summary>
            /// Six real block indices for dummy blocks. UInt16.MaxValue marks an unused slot, which
            /// Checking_BBT skips.
            /// </summary>
            public int[] dummyBlks;
        };
        public InkDieExtPage InkDieExtPages;
        [Serializable]
        public struct FTLNFBlkPageCfg
        {
            /// <summary>
            /// Per-page flags where false means the page is kept (the logs list the false pages as
            /// valid) and true means it is dropped. slcPageStatus covers the SLC pages and
            /// normalPageStatus the normal pages.
            /// </summary>
            public bool[] slcPageStatus;
            public bool[] normalPageStatus;
            /// <summary>
            /// Indexed by remapped block. An entry is true once the block is bad or has been
            /// claimed for boot, SLC area, dummy or manufacture use. Build_BuildBadBlkTable turns
            /// the true entries into ftlTable.badBlkTable, so every allocator must set its block
            /// here.
            /// </summary>
            public bool[] blkStatusRemapping;
        };
        public FTLNFBlkPageCfg ftlNFBlkPageCfg;

        public struct MultiDomainSetting
        {
            /// <summary>
            /// Two domains, each with an LBA sector count and four extension block/page pairs;
            /// UInt16.MaxValue and 0xff mark empty slots. Entries 2 and 3 of each domain go into
            /// the ISP header FTL area. This struct is not part of the XML clone or log.
            /// </summary>
            public UInt32[] numLBASecInDoman;
            public UInt32[][] extRealBlkInDoman;
            public UInt32[][] extRealPageInDoman;
        };
        public MultiDomainSetting MultiDomainSettings;

        //Boot Block Config
        [Serializable]
        public class MPBootBlkConfg
        {
            /// <summary>
            /// Boot blocks in order of first use, each with a page-type map of the same length.
            /// Most accessors take a position in this list as bootBlkIdx, not a physical block
            /// number. ReorderBootBlk sorts the list by physical block.
            /// </summary>
            public List<BootBlkFiles> bootBlkFiles;
            /// <summary>
            /// numOfSLCPage and slcPageIdx are kept so that each new boot block gets the same page
            /// array length and the same programmable page positions.
            /// </summary>
            private int numOfSLCPage;
            private Byte[] slcPageIdx;
            /// <summary>
            /// Page role codes stored per page. The byte value is written into the boot block
            /// setting table. DUMMY marks a programmable page with no role yet, and DO_NOT_PROGRAM
            /// marks a page outside the SLC page list.
            /// </summary>
            public enum PageTypeFormat : byte
            {
                DUMMY = 0x00,
                VALID_PAGE,
                ISP_HEADER,
                COMMON_CODE,
                BANK_CODE,
                BAD_BLK_TALBE,
                INK_DIE_EXT,
                BOOT_BLK_SETTING_TABLE,
                DO_NOT_PROGRAM = 0x99,
            }
            /// <summary>
            /// Struct held in a field of the BootBlkFiles class, so writes through
            /// bootBlkFiles[i].bootBlkInfo reach the stored copy. pageType and pageIdxOfType run in
            /// parallel; pageIdxOfType holds the ordinal of the page within its role.
            /// </summary>
            public struct BootBlkInfo
            {
                public int blkIdx;
                public PageTypeFormat[] pageType;
                public byte[] pageIdxOfType;
            }
            [Serializable]
            public class BootBlkFiles
            {
                public BootBlkInfo bootBlkInfo;
                /// <summary>
                /// Public parameterless constructor that XmlSerializer needs to rebuild
                /// BootBlkFiles when an XML log or a clone is read back.
                /// </summary>
                public BootBlkFiles()
                {
                    
                }
                public void SetBootBlkIdx(int blkIdx)
                {
                    this.bootBlkInfo.blkIdx = blkIdx;
                }
                public int GetBootBlkIdx()
                {
                    return this.bootBlkInfo.blkIdx;
                }
                /// <summary>
                /// Sizes both arrays to numOfSLCPage, marks every page DO_NOT_PROGRAM, then marks
                /// the positions listed in slcPageIdx as DUMMY so only those count as free.
                /// Example: numOfSLCPage 4 and slcPageIdx {0, 2} give DUMMY, DO_NOT_PROGRAM, DUMMY,
                /// DO_NOT_PROGRAM. Every slcPageIdx entry must be below numOfSLCPage, or the
                /// indexing throws.
                /// </summary>
                public void initialPageArray(int numOfSLCPage, byte[] slcPageIdx)
                {
                    bootBlkInfo.pageType = new PageTypeFormat[numOfSLCPage];
                    bootBlkInfo.pageIdxOfType = new byte[numOfSLCPage];
                    for (int i = 0; i < bootBlkInfo.pageType.Length; i++)
                    {
                        bootBlkInfo.pageType[i] = PageTypeFormat.DO_NOT_PROGRAM;
                    }
                    for (int i = 0; i < slcPageIdx.Length; i++)
                    {
                        bootBlkInfo.pageType[slcPageIdx[i]] = PageTypeFormat.DUMMY;
                    }
                    /* For meaningless description value */
                    for (int i = 0; i < bootBlkInfo.pageType.Length; i++)
                    {
                        bootBlkInfo.pageIdxOfType[i] = 0;
                    }
                }
                /// <summary>
                /// Overwrites the role and ordinal of one page without checking its old role, so a
                /// later AddPage for the same page replaces the earlier assignment. pageIdx must be
                /// below the page array length.
                /// </summary>
                public void SetPageType(int pageIdx, PageTypeFormat pageType, byte pageIdxOfType)
                {
                    this.bootBlkInfo.pageType[pageIdx] = pageType;
                    this.bootBlkInfo.pageIdxOfType[pageIdx] = pageIdxOfType;
                }
            }

            /// <summary>
            /// Starts with no boot blocks and a zero common code checksum. AddPage creates the
            /// block entries as they are first used.
            /// </summary>
            public MPBootBlkConfg(int numOfSLCPage, byte[] slcPageIdx)
            {
                this.numOfSLCPage = numOfSLCPage;
                this.bootBlkFiles = new List<BootBlkFiles>();
                this.slcPageIdx = slcPageIdx;
                this.commonCodeCheckSum = 0x00;
            }
            /// <summary>
            /// Assigns a page role in the entry for physical block blkIdx, creating and appending a
            /// new entry when the block is not yet listed. A blkIdx of UInt16.MaxValue is ignored,
            /// so an unset block number adds nothing. New entries go to the end, so the list is in
            /// first-use order until ReorderBootBlk runs.
            /// </summary>
            public void AddPage(int blkIdx, byte pageIdx, PageTypeFormat pageType, byte pageIdxOfType)
            {
                if (blkIdx == UInt16.MaxValue)
                {
                    return;
                }
                bool IsFoundSourceBlk = false;
                for (int i = 0; i < bootBlkFiles.Count; i++)
                {
                    if (bootBlkFiles[i].GetBootBlkIdx() == blkIdx)
                    {
                        IsFoundSourceBlk = true;
                        bootBlkFiles[i].SetPageType(pageIdx, pageType, pageIdxOfType);
                        break;
                    }
                }
                if (!IsFoundSourceBlk)
                {
                    AddNewBlk();
                    bootBlkFiles[bootBlkFiles.Count - 1].SetBootBlkIdx(blkIdx);
                    bootBlkFiles[bootBlkFiles.Count - 1].SetPageType(pageIdx, pageType, pageIdxOfType);
                }
            }
            /// <summary>
            /// Turns a page with no role yet (DUMMY) into VALID_PAGE with ordinal 0. Pages that
            /// already have a role are left unchanged. bootBlkIdx is a list position.
            /// </summary>
            public void SetBootBlkValidPage(int bootBlkIdx, int pageIdx)
            {
                PageTypeFormat tempType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                if (tempType != PageTypeFormat.DUMMY)
                {
                    return;
                }
                bootBlkFiles[bootBlkIdx].bootBlkInfo.pageType[pageIdx] = PageTypeFormat.VALID_PAGE;
                bootBlkFiles[bootBlkIdx].bootBlkInfo.pageIdxOfType[pageIdx] = 0;
            }
            /// <summary>
            /// The count is cast to byte, so it only holds for up to 255 boot blocks. Many loops
            /// here compare a byte counter against it.
            /// </summary>
            public byte GetNumOfBootBlk()
            {
                return (byte)(bootBlkFiles.Count);
            }
            public PageTypeFormat GetBootBlkPageType(int bootBlkIdx, int pageIdx)
            {
                return bootBlkFiles[bootBlkIdx].bootBlkInfo.pageType[pageIdx];
            }
            /// <summary>
            /// Returns the physical block at a list position, or UInt16.MaxValue when the position
            /// is past the end. AddPage, Checking_BBT and the image builders treat that value as no
            /// block.
            /// </summary>
            public int GetBootBlkBlkIdx(int bootBlkIdx)
            {
                if (bootBlkIdx >= GetNumOfBootBlk())
                {
                    return UInt16.MaxValue;
                }
                return bootBlkFiles[bootBlkIdx].bootBlkInfo.blkIdx;
            }
            /// <summary>
            /// Returns the stored ordinal of a page, or Byte.MaxValue for an out-of-range list
            /// position. pageIdx itself is not range-checked.
            /// </summary>
            public byte GetTypeOfPageIdx(int bootBlkIdx, int pageIdx)
            {
                if (bootBlkIdx >= GetNumOfBootBlk())
                {
                    return Byte.MaxValue;
                }
                return bootBlkFiles[bootBlkIdx].bootBlkInfo.pageIdxOfType[pageIdx];
            }
            /// <summary>
            /// Page count per boot block, taken from the last entry. Entries made by AddNewBlk all
            /// get numOfSLCPage pages, so any of them gives the same value. With no boot blocks the
            /// Count − 1 index throws, so it may only be used once pages have been added.
            /// </summary>
            public int GetBootBlkPageIndex()
            {
                return (bootBlkFiles[bootBlkFiles.Count - 1].bootBlkInfo.pageType.Length);
            }
            /// <summary>
            /// Sorts the entries by physical block number; OrderBy keeps entries with equal keys in
            /// their old order. Afterwards list positions run in ascending physical order, which
            /// the setting table, the header and the logs then read.
            /// </summary>
            public void ReorderBootBlk()
            {
                bootBlkFiles = bootBlkFiles.OrderBy(x => x.GetBootBlkIdx()).ToList();
            }
            /// <summary>
            /// RA value of the first ISP_HEADER page in the block at list position bootBlkIdx:
            /// block × 2^raBlkOffset + page. Example: block 5, raBlkOffset 8 and page 3 give 5 ×
            /// 256 + 3 = 1283. If that block has no header page, a holder is chosen by parity. An
            /// out-of-range position gives UInt32.MaxValue.
            /// </summary>
            public UInt32 GetISPHeaderRA(int bootBlkIdx, byte raBlkOffset)
            {
                UInt32 ISPHeaderRA = UInt32.MaxValue;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= GetNumOfBootBlk())
                {
                    return UInt32.MaxValue;
                }

                for (int pageIdx = 0; pageIdx < GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.ISP_HEADER)
                    {
                        continue;
                    }

                    ISPHeaderRA = (UInt32)((UInt32)GetBootBlkBlkIdx(bootBlkIdx) * (int)Math.Pow(2, raBlkOffset) + pageIdx);
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    // Fallback: bootBlkIdx % 2 picks the first (even positions) or the second (odd
                    // positions) boot block in list order that holds a header page. Example:
                    // position 3 without a header page asks for the second such block. The other
                    // getters below use the same fallback.
                    ISPHeaderRA = SearchBlkTypeRA(PageTypeFormat.ISP_HEADER, bootBlkIdx % 2, raBlkOffset);
                }
                return ISPHeaderRA;         
            }
            /// <summary>
            /// Physical block at list position bootBlkIdx if it holds an ISP_HEADER page, otherwise
            /// the first or second header-holding block chosen by parity. UInt16.MaxValue means the
            /// position is out of range or nothing matched.
            /// </summary>
            public int GetISPHeaderBlkIdx(byte bootBlkIdx)
            {
                int ISPHeaderblk = UInt16.MaxValue;
                if (bootBlkIdx >= GetNumOfBootBlk())
                {
                    return UInt16.MaxValue;
                }
                Boolean isFoundSamePageOfType = false;

                for (int pageIdx = 0; pageIdx < GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.ISP_HEADER)
                    {
                        continue;
                    }
                    ISPHeaderblk = GetBootBlkBlkIdx(bootBlkIdx);
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    ISPHeaderblk = SearchBlkOfType(PageTypeFormat.ISP_HEADER, bootBlkIdx % 2);
                }
                return ISPHeaderblk;
            }
            /// <summary>
            /// Scans the boot blocks in list order and counts once each block that holds a page of
            /// pageType; the inner loop breaks on the first match. It returns the RA value of that
            /// first page in the selectBootBlkOrder-th such block. Example: holders at positions 0,
            /// 2 and 3 with order 1 give position 2. There are fewer holders when UInt32.MaxValue
            /// comes back.
            /// </summary>
            public UInt32 SearchBlkTypeRA(PageTypeFormat pageType, int selectBootBlkOrder, byte raBlkOffset)
            {
                UInt32 BlkTypeRA = UInt32.MaxValue;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                for (byte bootBlkIdx = 0; bootBlkIdx < this.GetNumOfBootBlk(); bootBlkIdx++)
                {
                    for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                    {
                        if (GetBootBlkPageType(bootBlkIdx, pageIdx) != pageType)
                        {
                            continue;
                        }

                        if (sameAsBootBlkOrder == selectBootBlkOrder)
                        {
                            isFoundSamePageOfType = true;
                            BlkTypeRA = (UInt32)((UInt32)GetBootBlkBlkIdx(bootBlkIdx) * (int)Math.Pow(2, raBlkOffset) + pageIdx);
                        }
                        else
                        {
                            sameAsBootBlkOrder++;
                        }
                        break;
                    }
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                return BlkTypeRA;
            }
            /// <summary>
            /// Same walk as SearchBlkTypeRA, but returns the physical block of the
            /// selectBootBlkOrder-th block holding pageType, or UInt16.MaxValue when no block is
            /// that far down the list.
            /// </summary>
            public int SearchBlkOfType(PageTypeFormat pageType, int selectBootBlkOrder)
            {
                int BlkType = UInt16.MaxValue;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                for (byte bootBlkIdx = 0; bootBlkIdx < this.GetNumOfBootBlk(); bootBlkIdx++)
                {
                    for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                    {
                        if (GetBootBlkPageType(bootBlkIdx, pageIdx) != pageType)
                        {
                            continue;
                        }

                        if (sameAsBootBlkOrder == selectBootBlkOrder)
                        {
                            BlkType = GetBootBlkBlkIdx(bootBlkIdx);
                            isFoundSamePageOfType = true;
                        }
                        else
                        {
                            sameAsBootBlkOrder++;
                        }
                        break;
                    }
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                return BlkType;
            }
            /// <summary>
            /// Counts only boot blocks where the numOfTypePageIdx-th page of pageType exists, and
            /// returns that page index from the selectBootBlkOrder-th such block; 255 means no
            /// match. Example: order 1 and numOfTypePageIdx 2 skip blocks with fewer than three
            /// pages of the type and read from the second block that has three.
            /// </summary>
            public int SearchPageOfType(PageTypeFormat pageType, int selectBootBlkOrder, byte numOfTypePageIdx)
            {
                int PageType = 255;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                for (byte bootBlkIdx = 0; bootBlkIdx < this.GetNumOfBootBlk(); bootBlkIdx++)
                {
                    // GetPageIdxOfType returns 255 when the block lacks that occurrence, so a
                    // block with too few pages of the type does not count toward
                    // selectBootBlkOrder.
                    if (GetPageIdxOfType(pageType, bootBlkIdx, numOfTypePageIdx) == 255)
                    {
                        continue;
                    }
                    if (sameAsBootBlkOrder == selectBootBlkOrder)
                    {
                        isFoundSamePageOfType = true;
                        PageType = GetPageIdxOfType(pageType, bootBlkIdx, numOfTypePageIdx);
                    }
                    else
                    {
                        sameAsBootBlkOrder++;
                    }
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                return PageType;
            }
            /// <summary>
            /// List position, not physical block, of the selectBootBlkOrder-th boot block that
            /// holds pageType, or Byte.MaxValue. GetCommonCodePageCnt uses it to find a block to
            /// count in.
            /// </summary>
            public Byte SearchBootBlkIdxOfType(PageTypeFormat pageType, int selectBootBlkOrder)
            {
                Byte bootBlkIdx = Byte.MaxValue;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                for (byte iBootBlkIdx = 0; iBootBlkIdx < this.GetNumOfBootBlk(); iBootBlkIdx++)
                {
                    for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                    {
                        if (GetBootBlkPageType(iBootBlkIdx, pageIdx) != pageType)
                        {
                            continue;
                        }

                        if (sameAsBootBlkOrder == selectBootBlkOrder)
                        {
                            bootBlkIdx = iBootBlkIdx;
                            isFoundSamePageOfType = true;
                        }
                        else
                        {
                            sameAsBootBlkOrder++;
                        }
                        break;
                    }
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                return bootBlkIdx;
            }
            /// <summary>
            /// Page index of the numOfPageIdx-th page of pageType inside one boot block, counted by
            /// occurrence in page order rather than by stored ordinals. Example: types COMMON_CODE,
            /// DUMMY, COMMON_CODE, COMMON_CODE with numOfPageIdx 2 give page 3. Returns 255 for a
            /// bad position or too few occurrences.
            /// </summary>
            public int GetPageIdxOfType(PageTypeFormat pageType, byte bootBlkIdx, byte numOfPageIdx)
            {                
                int PageType = 255;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 255;
                }

                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType == pageType)
                    {
                        if (sameAsBootBlkOrder == numOfPageIdx)
                        {
                            PageType = pageIdx;
                            isFoundSamePageOfType = true;
                        }
                        sameAsBootBlkOrder++;
                    }
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                return PageType;
            }
            /// <summary>
            /// Physical block of the boot block at this position if it has COMMON_CODE pages,
            /// otherwise the first or second block with common code chosen by parity. An
            /// out-of-range position gives 65535.
            /// </summary>
            public int GetCommonCodeBlkIdx(byte bootBlkIdx)
            {
                int CommonCodeBlk = UInt16.MaxValue;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 65535;
                }
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.COMMON_CODE)
                    {
                        continue;
                    }
                    CommonCodeBlk = GetBootBlkBlkIdx(bootBlkIdx);
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    CommonCodeBlk = SearchBlkOfType(PageTypeFormat.COMMON_CODE, bootBlkIdx % 2);
                }
                return CommonCodeBlk;                
            }
            /// <summary>
            /// Address of the common code. A direct match yields block × 2^raBlkOffset with no page
            /// term (block 5 with offset 8 gives 1280). Otherwise SearchBlkTypeRA picks a holder by
            /// parity. A bad position gives UInt32.MaxValue.
            /// </summary>
            public UInt32 GetCommonCodeRA(int bootBlkIdx, byte raBlkOffset)
            {
                UInt32 CommonCodeRA = UInt32.MaxValue;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return CommonCodeRA;
                }
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.COMMON_CODE)
                    {
                        continue;
                    }
                    CommonCodeRA = (UInt32)((UInt32)GetBootBlkBlkIdx(bootBlkIdx) * (int)Math.Pow(2, raBlkOffset));
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    CommonCodeRA = SearchBlkTypeRA(PageTypeFormat.COMMON_CODE, bootBlkIdx % 2, raBlkOffset);
                }
                return CommonCodeRA;
            }
            /// <summary>
            /// Page index of the numOfCodePageIdx-th COMMON_CODE page in this block, counted by
            /// occurrence. When this block has fewer such pages, SearchPageOfType looks in the
            /// first or second holder by parity. 255 signals no page.
            /// </summary>
            public int GetCommonCodePageIdx(byte bootBlkIdx, byte numOfCodePageIdx)
            {
                int CommonCodePagIdx = 255;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 255;
                }

                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.COMMON_CODE)
                    {
                        continue;
                    }
                    if (sameAsBootBlkOrder == numOfCodePageIdx)
                    {
                        CommonCodePagIdx = pageIdx;
                        isFoundSamePageOfType = true;
                    }
                    sameAsBootBlkOrder++;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }

                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    CommonCodePagIdx = SearchPageOfType(PageTypeFormat.COMMON_CODE, bootBlkIdx % 2, numOfCodePageIdx);
                }
                return CommonCodePagIdx;
            }
            /// <summary>
            /// First COMMON_CODE page of the block, or the first common code page of the holder
            /// chosen by parity; it returns 255 when the fallback also finds nothing. bootBlkIdx
            /// must be a valid list position because it is not range-checked.
            /// </summary>
            public int GetCommonCodeStartPage(byte bootBlkIdx)
            {
                int CommonCodePagIdx = 0;
                Boolean isFoundSamePageOfType = false;
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.COMMON_CODE)
                    {
                        continue;
                    }
                    CommonCodePagIdx = pageIdx;
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                if (!isFoundSamePageOfType)
                {
                    CommonCodePagIdx = SearchPageOfType(PageTypeFormat.COMMON_CODE, bootBlkIdx % 2, 0);
                }
                return CommonCodePagIdx;
            }
            /// <summary>
            /// Counts the COMMON_CODE pages in this block. If it has none, it counts them in the
            /// first block that holds any, found through SearchBootBlkIdxOfType. Returns 0 when no
            /// block has common code. GetISPHeader passes position 0 and writes the result at
            /// offset 28.
            /// </summary>
            public byte GetCommonCodePageCnt(byte bootBlkIdx)
            {
                byte CommonCodePageCnt = 0;
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.COMMON_CODE)
                    {
                        continue;
                    }
                    CommonCodePageCnt++;
                }
                if (CommonCodePageCnt == 0)
                {
                    bootBlkIdx = SearchBootBlkIdxOfType(PageTypeFormat.COMMON_CODE, 0);
                    if (bootBlkIdx != 255)
                    {
                        for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                        {
                            PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                            if (bootBlkPageType != PageTypeFormat.COMMON_CODE)
                            {
                                continue;
                            }
                            CommonCodePageCnt++;
                        }
                    }
                }
                return CommonCodePageCnt;
            }
            /// <summary>
            /// Same lookup as GetCommonCodeBlkIdx, for BANK_CODE pages: this block if it holds bank
            /// code, otherwise the holder chosen by parity. A bad position gives 65535.
            /// </summary>
            public int GetBankCodeBlkIdx(int bootBlkIdx)
            {
                int BankCodeBlk = UInt16.MaxValue;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 65535;
                }
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.BANK_CODE)
                    {
                        continue;
                    }
                    BankCodeBlk = GetBootBlkBlkIdx(bootBlkIdx);
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    BankCodeBlk = SearchBlkOfType(PageTypeFormat.BANK_CODE, bootBlkIdx%2);
                }
                return BankCodeBlk;
            }
            /// <summary>
            /// numOfBankCodePageIdx-th BANK_CODE page of this block, counted by occurrence, with
            /// the parity fallback. Callers ask for ordinals 0 to 7, matching the eight bank code
            /// pages SetBootBlkAddr places per set.
            /// </summary>
            public int GetBankCodePageIdx(byte bootBlkIdx, byte numOfBankCodePageIdx)
            {
                int BankCodePagIdx = 255;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 255;
                }

                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.BANK_CODE)
                    {
                        continue;
                    }
                    if (sameAsBootBlkOrder == numOfBankCodePageIdx)
                    {
                        BankCodePagIdx = pageIdx;
                        isFoundSamePageOfType = true;
                    }
                    sameAsBootBlkOrder++;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    BankCodePagIdx = SearchPageOfType(PageTypeFormat.BANK_CODE, bootBlkIdx % 2, numOfBankCodePageIdx); ;
                }
                return BankCodePagIdx;
            }
            /// <summary>
            /// Block holding the bad block table pages, with the same lookup pattern as the other
            /// block getters. Its high and low bytes go to offsets 546 and 547 of the ink die page.
            /// </summary>
            public int GetBBTBlkIdx(int bootBlkIdx)
            {
                int BadBlockTableBlk = UInt16.MaxValue;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 65535;
                }
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.BAD_BLK_TALBE)
                    {
                        continue;
                    }
                    BadBlockTableBlk = GetBootBlkBlkIdx(bootBlkIdx);
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    BadBlockTableBlk = SearchBlkOfType(PageTypeFormat.BAD_BLK_TALBE, bootBlkIdx % 2);
                }
                return BadBlockTableBlk;
            }
            /// <summary>
            /// numOfPageIdx-th BAD_BLK_TALBE page of this block, with the parity fallback.
            /// GetBadBlkTableLogicalPageIdx turns ordinal 0 into a position among the kept SLC
            /// pages.
            /// </summary>
            public int GetBBTPageIdx(byte bootBlkIdx, byte numOfPageIdx)
            {
                int BadBlockTablePagIdx = 255;
                byte sameAsBootBlkOrder = 0;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 255;
                }

                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.BAD_BLK_TALBE)
                    {
                        continue;
                    }
                    if (sameAsBootBlkOrder == numOfPageIdx)
                    {
                        BadBlockTablePagIdx = pageIdx;
                        isFoundSamePageOfType = true;
                    }
                    sameAsBootBlkOrder++;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }

                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    BadBlockTablePagIdx = SearchPageOfType(PageTypeFormat.BAD_BLK_TALBE, bootBlkIdx % 2, numOfPageIdx);
                }
                return BadBlockTablePagIdx;
            }
            /// <summary>
            /// Block holding INK_DIE_EXT pages, with the parity fallback. SetBootBlkAddr also puts
            /// the BOOT_BLK_SETTING_TABLE page into this block.
            /// </summary>
            public int GetInkDieExtBlkIdx(int bootBlkIdx)
            {
                int InkDieExtblk = UInt16.MaxValue;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 65535;
                }
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.INK_DIE_EXT)
                    {
                        continue;
                    }
                    InkDieExtblk = GetBootBlkBlkIdx(bootBlkIdx);
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    InkDieExtblk = SearchBlkOfType(PageTypeFormat.INK_DIE_EXT, bootBlkIdx%2);
                }
                return InkDieExtblk;
            }
            /// <summary>
            /// Unlike the other page getters, this one matches the stored ordinal (pageIdxOfType)
            /// of each INK_DIE_EXT page instead of counting occurrences. SetBootBlkAddr stores
            /// ordinals 0 and 1 for the two ink pages, so numOfPageIdx 1 finds the second page even
            /// when page order differs. The parity fallback and the 255 result work as in the
            /// others.
            /// </summary>
            public int GetInkDieExtPageIdx(byte bootBlkIdx, byte numOfPageIdx)
            {
                int bootBlkPagIdx = 255;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 255;
                }

                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.INK_DIE_EXT)
                    {
                        continue;
                    }

                    if (this.GetTypeOfPageIdx(bootBlkIdx, pageIdx) == numOfPageIdx)
                    {
                        bootBlkPagIdx = pageIdx;
                        isFoundSamePageOfType = true;
                    }
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                // When you can't find corespoding boot block index. You must find the Boot block index you needed.
                if (!isFoundSamePageOfType)
                {
                    bootBlkPagIdx = SearchPageOfType(PageTypeFormat.INK_DIE_EXT, bootBlkIdx % 2, numOfPageIdx);
                }
                return bootBlkPagIdx;
            }
            /// <summary>
            /// 64-byte table: bytes 0–11 hold the physical pages of common code ordinals 0–11,
            /// bytes 12–19 those of bank code ordinals 0–7, and the rest stays 0. Only list
            /// positions 0 and 1 are queried (bootBlkIdx % 2), and a missing page shows as 255.
            /// </summary>
            public byte[] GetISPRemappingTable(int bootBlkIdx)
            {
                byte[] RemapTable = new byte[64];
                byte RemapTableIndex = 0;
                for (byte commonCodePageIdx = 0; commonCodePageIdx < 12; commonCodePageIdx++)
                {
                    RemapTable[RemapTableIndex++] = (byte)this.GetCommonCodePageIdx((byte)(bootBlkIdx % 2), commonCodePageIdx);
                }

                for (byte bankCodePageIdx = 0; bankCodePageIdx < 8; bankCodePageIdx++)
                {
                    RemapTable[RemapTableIndex++] = (byte)this.GetBankCodePageIdx((byte)(bootBlkIdx % 2), bankCodePageIdx);
                }

                return RemapTable;
            }
            /// <summary>
            /// Fixed page size and total size for common code. 12288 equals 12 × 1024, matching the
            /// twelve common code pages SetBootBlkAddr places per set.
            /// </summary>
            public int GetCommCodePageSize()
            {
                return 1024;
            }
            public int GetCommonCodeTotalSize()
            {
                return 12288;
            }
            /// <summary>
            /// Checksum byte written at ISP header offset 34. It stays 0 unless
            /// SetCommonCodeCheckSum is called.
            /// </summary>
            private byte commonCodeCheckSum;
            public void SetCommonCodeCheckSum(byte checkSum)
            {
                this.commonCodeCheckSum = checkSum;
            }
            public byte GetCommonCodeCheckSum()
            {
                return this.commonCodeCheckSum;
            }
            /// <summary>
            /// First VALID_PAGE page of the block, or 255 when there is none. Pages only become
            /// VALID_PAGE through SetBootBlkValidPage.
            /// </summary>
            public byte GetValidPageIdx(byte bootBlkIdx)
            {
                byte ValidPageIdx = 255;
                Boolean isFoundSamePageOfType = false;

                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    if (this.IsSameAsAssignType(bootBlkIdx, pageIdx, MPBootBlkConfg.PageTypeFormat.VALID_PAGE))
                    {
                        ValidPageIdx = (byte)pageIdx;
                        isFoundSamePageOfType = true;
                    }
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                return ValidPageIdx;
            }
            /// <summary>
            /// Builds the 1024-byte setting table for one boot block. Bytes 0–5 are fixed, byte 6
            /// is an XOR check, bytes 7–8 hold the page count big-endian, and byte 9 is a flag for
            /// manufactoryModeIdx 1. From byte 20 there is a (type, ordinal) pair per page. From
            /// byte 800 come the boot block count and three bytes per block (block high, block low,
            /// setting page).
            /// </summary>
            public byte[] GetBootBlkSettingTableData(byte bootBlkIdx)
            {
                Byte[] BootBlkSettingTableData = new byte[1024];
                BootBlkSettingTableData[0] = 0x02;
                BootBlkSettingTableData[1] = 0x27;
                BootBlkSettingTableData[2] = 0x99;
                BootBlkSettingTableData[3] = 0x60;
                BootBlkSettingTableData[4] = 0x85;
                BootBlkSettingTableData[5] = 0x01;
                BootBlkSettingTableData[6] = 0x00; // Check Sum of Bytes[7:1023] XOR result
                BootBlkSettingTableData[7] = (byte)(this.GetBootBlkPageIndex() >> 8);
                BootBlkSettingTableData[8] = (byte)(this.GetBootBlkPageIndex());
                if (UISetting.ManufactureOption.manufactoryModeIdx == 1)
                {
                    BootBlkSettingTableData[9] = 0x01;
                }
                else
                {
                    BootBlkSettingTableData[9] = 0x00;
                }
                int BootBlkSettingTableDataIndex = 20;
                // Two bytes per page from offset 20 must end before 800, so at most (800 − 20) / 2
                // = 390 pages fit. With 256 pages the pairs end at byte 531.
                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    BootBlkSettingTableData[BootBlkSettingTableDataIndex++] = (byte)this.GetBootBlkPageType(bootBlkIdx, pageIdx);
                    BootBlkSettingTableData[BootBlkSettingTableDataIndex++] = this.GetTypeOfPageIdx(bootBlkIdx, pageIdx);
                }

                BootBlkSettingTableDataIndex = 800;
                // Byte 800 holds the count and each block takes three bytes, so (1024 − 801) / 3 =
                // 74 blocks fit before the buffer ends.
                BootBlkSettingTableData[BootBlkSettingTableDataIndex++] = this.GetNumOfBootBlk();
                for (byte halfBootBlkIdx = 0; halfBootBlkIdx < (byte)this.GetNumOfBootBlk(); halfBootBlkIdx++)
                {
                    BootBlkSettingTableData[BootBlkSettingTableDataIndex++] = (byte)(this.GetBootBlkBlkIdx(halfBootBlkIdx) >> 8);
                    BootBlkSettingTableData[BootBlkSettingTableDataIndex++] = (byte)(this.GetBootBlkBlkIdx(halfBootBlkIdx));
                    BootBlkSettingTableData[BootBlkSettingTableDataIndex++] = this.GetBootBlkSettingPageIdx(halfBootBlkIdx);
                }
                // Computed last, over bytes 7–1023 including the zero padding, since any later
                // byte change would alter it. Byte 6 starts at 0, so the result is the plain XOR.
                // LoadSettingFromTable recomputes the same range to validate a table.
                for (int idx = 7; idx < BootBlkSettingTableData.Length; idx++)
                {
                    BootBlkSettingTableData[6] ^= BootBlkSettingTableData[idx];
                }
                return BootBlkSettingTableData;
            }
            /// <summary>
            /// Parses a table in the format of GetBootBlkSettingTableData. It rejects the table
            /// when bytes 0–4 differ from the fixed values or when the XOR of bytes 7 onward
            /// differs from byte 6. It then adds each page role to the entry for physical block
            /// blkIdx and loads the block list at 800 into the hlf arrays. Returns true once
            /// parsed.
            /// </summary>
            public Boolean LoadSettingFromTable(int blkIdx, byte[] tableData)
            {
                Boolean isAccpect = true;
                if (tableData[0] != 0x02 || tableData[1] != 0x27 || tableData[2] != 0x99 || tableData[3] != 0x60 || tableData[4] != 0x85)
                {
                    return false;
                }
                byte tempCheckSum = 0x00;
                for (int idx = 7; idx < tableData.Length; idx++)
                {
                    tempCheckSum ^= tableData[idx];
                }
               if (tempCheckSum != tableData[6])
               {
                   return false;
               }
                int tempIdx = tableData[7] * 0x100 + tableData[8];
                int tableDataIdx = 20;
                // The page loop counter is a byte, which can never reach 256, so the count is
                // clamped to 255 to let the loop end. Page 255 of a 256-page table is then not
                // loaded.
                if(tempIdx>=256)
                {
                    tempIdx = 255;
                }
                for (byte pageIdx = 0; pageIdx < tempIdx; pageIdx++)
                {
                    // C# evaluates arguments left to right, so the first tableDataIdx++ reads the
                    // type byte and the second reads the ordinal byte. That matches the pair order
                    // GetBootBlkSettingTableData writes.
                    this.AddPage(blkIdx, pageIdx, (PageTypeFormat)tableData[tableDataIdx++], tableData[tableDataIdx++]);
                }
                tableDataIdx = 800;
                // The block count at byte 800 sizes both arrays. Each entry then reads a 16-bit
                // big-endian block followed by one page byte.
                hlfBootBlkIdx = new int[tableData[tableDataIdx]];
                hlfBootPageIdx = new byte[tableData[tableDataIdx]];
                tableDataIdx++;
                for (byte tableIdx = 0; tableIdx < this.hlfBootBlkIdx.Length; tableIdx++)
                {
                    hlfBootBlkIdx[tableIdx] = tableData[tableDataIdx++] * 0x100 + tableData[tableDataIdx++];
                    hlfBootPageIdx[tableIdx] = tableData[tableDataIdx++];
                }
                return isAccpect;
            }
            public byte GetBootBlkSettingPageIdx(byte bootBlkIdx)
            {
                int BootBlkSettingTablePagIdx = 255;
                Boolean isFoundSamePageOfType = false;
                if (bootBlkIdx >= this.GetNumOfBootBlk())
                {
                    return 255;
                }

                for (int pageIdx = 0; pageIdx < this.GetBootBlkPageIndex(); pageIdx++)
                {
                    PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);
                    if (bootBlkPageType != PageTypeFormat.BOOT_BLK_SETTING_TABLE)
                    {
                        continue;
                    }
                    BootBlkSettingTablePagIdx = pageIdx;
                    isFoundSamePageOfType = true;
                    if (isFoundSamePageOfType)
                    {
                        break;
                    }
                }
                return (byte)BootBlkSettingTablePagIdx;
            }
            /// <summary>
            /// Only LoadSettingFromTable fills these. Until then they are null, and
            /// GetNumOfHLFBootBlkSettingTable, IsBlockRecord and the HLF getters throw.
            /// </summary>
            private int[] hlfBootBlkIdx;
            private Byte[] hlfBootPageIdx;
            public byte GetNumOfHLFBootBlkSettingTable()
            {
                return (byte)(hlfBootBlkIdx.Length);
            }
            /// <summary>
            /// Returns true when the loaded table's block at position destBlkIdx equals this
            /// config's physical block at the same position. It returns false when there are no
            /// boot blocks. destBlkIdx must lie within the loaded array.
            /// </summary>
            public bool IsBlockRecord(int destBlkIdx)
            {
                bool isBlockRecord = false;
                for (byte idx = 0; idx < this.GetNumOfBootBlk(); idx++)
                {
                    if (hlfBootBlkIdx[destBlkIdx] == this.GetBootBlkBlkIdx(destBlkIdx))
                    {
                        isBlockRecord = true;
                        break;
                    }                    
                }
                return isBlockRecord;
            }
            public int GetHLFBootBLKSettingBlkIdx(int destBlkIdx)
            {
                return hlfBootBlkIdx[destBlkIdx];
            }
            public byte GetHLFBootBLKSettingPageIdx(int destPageIdx)
            {
                return hlfBootPageIdx[destPageIdx];
            }
            /// <summary>
            /// Tests the role of one page. bootBlkIdx and pageIdx are not range-checked, so a bad
            /// position throws instead of returning false.
            /// </summary>
            public Boolean IsSameAsAssignType(int bootBlkIdx, int pageIdx, PageTypeFormat assignType)
            {
                Boolean isFoundSamePageOfType = false;
                PageTypeFormat bootBlkPageType = GetBootBlkPageType(bootBlkIdx, pageIdx);                
                if (bootBlkPageType == assignType)
                {
                    isFoundSamePageOfType = true;
                }
                else
                {
                    isFoundSamePageOfType = false;
                }
                return isFoundSamePageOfType;
            }
            /// <summary>
            /// Appends an entry set up with the shared page count and SLC page list. Entries
            /// created here therefore have page arrays of the same length, which
            /// GetBootBlkPageIndex assumes.
            /// </summary>
            private void AddNewBlk()
            {
                bootBlkFiles.Add( new BootBlkFiles() );
                bootBlkFiles[bootBlkFiles.Count - 1].initialPageArray(this.numOfSLCPage, this.slcPageIdx);
            }
        };
        /// <summary>
        /// InitialMpBootBlkConfig replaces this, and AllocateBootBlk calls that method again, so
        /// pages placed before that call are discarded.
        /// </summary>
        public MPBootBlkConfg mpBootBlkConfig;


        //InkFactory - Used [global/local] parameter when calculated!!
        public byte portMappingIdx = 0xff;
        /// <summary>
        /// Passed to the placement object in AllocateBootBlk.
        /// </summary>
        public int icVer;
        /// <summary>
        /// Copied into MPInfoTable for the USB serial number string in GetISPHeaderUSBDescrArea.
        /// </summary>
        public String serialNumberFinal;
        /// <summary>
        /// 0 takes bad blocks from the block-mode delete lists; 2 takes them from the page-mode
        /// lists and also marks deleted pages. AllocateBootBlk treats any non-zero value as page
        /// mode, while Build_InitialBlkPageStatus does nothing for values other than 0 and 2.
        /// </summary>
        public byte fwNFOpMode = 0;
        /// <summary>
        /// Written at MP info offset 22.
        /// </summary>
        public byte domainIdx = 0;
        /// <summary>
        /// Values above 1 make GetISPHeaderFTLArea fill the second extension entry from the second
        /// ink die page. Otherwise that entry is written as empty (UInt16.MaxValue, 0xFF).
        /// </summary>
        public byte numOfDomain = 0;

        /// <summary>
        /// Static, so all MPParameter instances share it. The bad block list hand-off and
        /// FindBestBootingPoint in AllocateBootBlk therefore run for one port at a time.
        /// </summary>
        private static object thisLock = new object();

        //Manufacture Table
        public ManufactureClass.ManufactureClass manufactureClass;

        /// <summary>
        /// Leaves the lists and tables unset. InitialFTLParameter must run before any build or
        /// image method, since those dereference badBlkTable, slcRemapTable and the page status
        /// arrays.
        /// </summary>
        public MPParameter()
        {
            this.InkDieExtPages.slcRemapTable = null;
            this.ftlTable.badBlkTable = null;
        }
        /// <summary>
        /// Resets FTLParameters to defaults derived from NFCFG, allocates every table with neutral
        /// contents, and creates the boot block config and the manufacture table. Running it again
        /// discards all earlier build results.
        /// </summary>
        public void InitialFTLParameter()
        {
            this.FTLParameters = default(MPParameter.FTLParameter);
            // Example: a pageSize of 8192 gives 16 sectors; the byte cast limits the result to
            // 255.
            this.FTLParameters.numSecotrPage = (byte)(NFCFG.pageSize / 512);
            this.FTLParameters.isBypassEraseStatus = 0;
            // The 0xF0 mask keeps the high nibble, so any operationFlag from 0x10 to 0x1F gives
            // 512 pages per block and 0x20–0x22 give 256.
            if ((NFCFG.operationFlag & 0xf0) == 0x10)
            {
                this.FTLParameters.numPageBlk = 512;
            }
            else
            {
                this.FTLParameters.numPageBlk = 256;
            }
            // Raw page counts for now; Build_SetupFTLNumOfSLCPage replaces them with kept-page
            // counts.
            this.FTLParameters.numPageRBlk = (int)NFCFG.slcPageNumPerBlk;//32;	
            this.FTLParameters.numPageTlc = (int)NFCFG.normalPageNumPerBlk;//256;
            this.FTLParameters.numTotalBlk = 0;
            this.fwNFOpMode = 0;
            this.FTLParameters.numSysBlk = 16;
            this.FTLParameters.numSlcBlk = 0;
            this.FTLParameters.sysBlkStart = 0;
            this.FTLParameters.sysBlkEnd = 0;
            this.FTLParameters.numLogTable = 1;
            this.FTLParameters.numLogBlkPerLogTable = 4;
            this.FTLParameters.logBlkStart = 0;
            // 40 log-table blocks per table. With one table and 16 system blocks, numSlcBlk
            // becomes 56, below the 72 entries Build_AllocateSLCAreaBlk allocates.
            this.FTLParameters.numSlcBlkPerLogTable = 24 + 16;
            this.FTLParameters.tlcBlkStart = 0;
            this.FTLParameters.badBlkMarginInSys = 3;
            this.FTLParameters.badBlkMarginInLog = 12;
            this.FTLParameters.badBlkMarginInTlc = 4;

            this.FTLParameters.numTlcBlkForCapacity = 0;
            this.FTLParameters.numPagePerTable = 0;
            this.FTLParameters.numSecPerPagePerTable = 0;
            this.FTLParameters.numOddPhyBlk = 0;
            this.FTLParameters.numEvenPhyBlk = 0;

            // Starting point of the halving loop in AllocateBootBlk: one page per table holding 16
            // sectors.
            this.FTLParameters.numPagePerTable = 1;
            this.FTLParameters.numSecPerPagePerTable = 16;
            
            this.FTLParameters.numSlcBlk = (FTLParameters.numLogTable * FTLParameters.numSlcBlkPerLogTable) + FTLParameters.numSysBlk;

            this.ftlTable.badBlkTable = new List<int>();
            
            // 256 entries here. Build_AllocateSLCAreaBlk later replaces the array with 72 entries,
            // and only the first numSlcBlk entries are read.
            this.InkDieExtPages.slcRemapTable = new int[256];

            //////////////////// Ink Die Parameter



            this.InkDieExtPages.ecuMap = new List<byte>();
            // All four ECU maps start at 0, so every count derived from them is 0 until the
            // entries change.
            this.InkDieExtPages.ecuMap.Add(0x00);
            this.InkDieExtPages.ecuMap.Add(0x00);
            this.InkDieExtPages.ecuMap.Add(0x00);
            this.InkDieExtPages.ecuMap.Add(0x00);
            this.InkDieExtPages.badColumnNum = new List<byte>();
            this.InkDieExtPages.badColumnNum.Add(0x00);
            this.InkDieExtPages.badColumnNum.Add(0x00);
            this.InkDieExtPages.badColumnNum.Add(0x00);
            this.InkDieExtPages.badColumnNum.Add(0x00);
            // One row per plane. The row length comes from the flash configuration and decides how
            // many bytes the bad-column regions of the ink die page and the ISP header take.
            this.InkDieExtPages.badColumnCtrlCode = new int[4][];
            for (byte i = 0; i < 0x04; i++)
            {
                this.InkDieExtPages.badColumnCtrlCode[i] = new int[NFInfo.GetBCNumberByNF(NFCFG)];
            }


            this.InkDieExtPages.dummyBlks = new int[6];
            // UInt16.MaxValue marks each slot unused until a dummy allocator fills it.
            this.InkDieExtPages.dummyBlks[0] = UInt16.MaxValue;
            this.InkDieExtPages.dummyBlks[1] = UInt16.MaxValue;
            this.InkDieExtPages.dummyBlks[2] = UInt16.MaxValue;
            this.InkDieExtPages.dummyBlks[3] = UInt16.MaxValue;
            this.InkDieExtPages.dummyBlks[4] = UInt16.MaxValue;
            this.InkDieExtPages.dummyBlks[5] = UInt16.MaxValue;


            // Both arrays start all false, so every page counts as kept until a build marks pages
            // dropped.
            this.ftlNFBlkPageCfg.normalPageStatus = new bool[NFCFG.normalPageNumPerBlk];
            this.ftlNFBlkPageCfg.slcPageStatus = new bool[NFCFG.slcPageNumPerBlk];


            this.MultiDomainSettings.numLBASecInDoman = new UInt32[2];

            this.MultiDomainSettings.extRealBlkInDoman = new UInt32[2][];
            this.MultiDomainSettings.extRealBlkInDoman[0] = new UInt32[4];
            this.MultiDomainSettings.extRealBlkInDoman[1] = new UInt32[4];
            this.MultiDomainSettings.extRealPageInDoman = new UInt32[2][];
            this.MultiDomainSettings.extRealPageInDoman[0] = new UInt32[4];
            this.MultiDomainSettings.extRealPageInDoman[1] = new UInt32[4];

            this.MultiDomainSettings.numLBASecInDoman[0] = 0x00;
            this.MultiDomainSettings.numLBASecInDoman[1] = 0x00;

            // Empty markers for the extension entries. Entries 2 and 3 are copied as they stand
            // into the ISP header FTL area.
            this.MultiDomainSettings.extRealBlkInDoman[0][0] = UInt16.MaxValue;
            this.MultiDomainSettings.extRealBlkInDoman[0][1] = UInt16.MaxValue;
            this.MultiDomainSettings.extRealBlkInDoman[0][2] = UInt16.MaxValue;
            this.MultiDomainSettings.extRealBlkInDoman[0][3] = UInt16.MaxValue;
            this.MultiDomainSettings.extRealBlkInDoman[1][0] = UInt16.MaxValue;
            this.MultiDomainSettings.extRealBlkInDoman[1][1] = UInt16.MaxValue;
            this.MultiDomainSettings.extRealBlkInDoman[1][2] = UInt16.MaxValue;
            this.MultiDomainSettings.extRealBlkInDoman[1][3] = UInt16.MaxValue;

            this.MultiDomainSettings.extRealPageInDoman[0][0] = 0xff;
            this.MultiDomainSettings.extRealPageInDoman[0][1] = 0xff;
            this.MultiDomainSettings.extRealPageInDoman[0][2] = 0xff;
            this.MultiDomainSettings.extRealPageInDoman[0][3] = 0xff;
            this.MultiDomainSettings.extRealPageInDoman[1][0] = 0xff;
            this.MultiDomainSettings.extRealPageInDoman[1][1] = 0xff;
            this.MultiDomainSettings.extRealPageInDoman[1][2] = 0xff;
            this.MultiDomainSettings.extRealPageInDoman[1][3] = 0xff;

            // NFCFG and GalnotoIO must be set before this call, because the boot block config and
            // the manufacture table are built from them here.
            InitialMpBootBlkConfig(true);
            // Created after the boot config with the same GalnotoIO and NFCFG.
            // AllocateManufactureInfoTableBlk and the image builders later read its block and page
            // list.
            manufactureClass = new ManufactureClass.ManufactureClass();
            manufactureClass.InitialManufactureClass(GalnotoIO, NFCFG);
        }
        /// <summary>
        /// Creates an empty boot block config. Non-TLC flash uses the normal page count with the
        /// caller's lower-page choice; TLC flash uses the SLC page count and passes true regardless
        /// of the argument.
        /// </summary>
        public void InitialMpBootBlkConfig(Boolean isUsingSLCLowerPage)
        {
            if (NFInfo.isTLCTypeNF(NFCFG) == false)
            {
                mpBootBlkConfig = new MPBootBlkConfg((int)NFCFG.normalPageNumPerBlk, NFInfo.GetSLCPageIdx(NFCFG, isUsingSLCLowerPage));
            }
            else
            {                
                mpBootBlkConfig = new MPBootBlkConfg((int)NFCFG.slcPageNumPerBlk, NFInfo.GetSLCPageIdx(NFCFG, true));
            }
        }
        /// <summary>
        /// Finishes the FTL layout after Build_LowFormatLvlParameters. It sets the system and log
        /// ranges, trims trailing bad blocks and oversized spans from numTotalBlk, and counts good
        /// blocks per parity. It then chooses numTlcBlkForCapacity, builds the manufacture page
        /// list and sorts the boot blocks. Returns false with D_ERR_FLASH when no capacity blocks
        /// remain.
        /// </summary>
        public Boolean BuildISPParameter(Boolean isFinalBuild, Boolean isHighLvlFormat)
        {
            // errCode is cleared only here, so a failure code from an earlier step stays until
            // this method runs again.
            errCode = (int)ERROR_CODE.D_NO_ERR;

            Boolean isAccpect = true;
            LogSystem.WriteLogFile(this.portMappingIdx, "[Enter] [BuildISPParameter()]");
            MemoryUsageLog.WriteLogFile(portMappingIdx, "[Enter] [BuildISPParameter()]");
            // OR keeps the block type and merge bits chosen during the low-level build and adds
            // the plane bit for this flash.
            this.InkDieExtPages.nfInkMode |= NFInfo.GetNFInkModePhyPlaneBit(NFCFG);
            //FTL Table
            FTLParameters.sysBlkEnd = (FTLParameters.sysBlkStart + FTLParameters.numSysBlk - 1);


            // sysBlkEnd has just been set to sysBlkStart + numSysBlk − 1 (0 + 16 − 1 = 15 with the
            // defaults), so the log blocks start at 16.
            FTLParameters.logBlkStart = FTLParameters.sysBlkEnd + 1;

            // The scan for trailing bad blocks walks from the end and needs ascending order.
            ftlTable.badBlkTable.Sort();
            
            SetupBootBlkSetting();
            int maxValBadBlkIdx = 0;
            int currentTotalBlkIdx = (FTLParameters.numTotalBlk - 1);
            Boolean findBlockMapping = false;
            // Walks back while the bad entries equal numTotalBlk − 1, − 2, and so on, remembering
            // the lowest one matched. Example: numTotalBlk 1000 and a table ending 997, 998, 999
            // give 997, rounded up to the even 998. numTotalBlk becomes 998, and entries 998 and
            // 999 are dropped. The scan stops at index 1, so entry 0 is never examined.
            for (int idx = ftlTable.badBlkTable.Count - 1; idx > 0; idx--)
            {
                if (ftlTable.badBlkTable[idx] == currentTotalBlkIdx)
                {
                    findBlockMapping = true;
                    maxValBadBlkIdx = ftlTable.badBlkTable[idx];
                }
                else
                {
                    break;
                }
                if (!findBlockMapping)
                {
                    break;
                }
                currentTotalBlkIdx--;
            }                       
            if (findBlockMapping)
            {
                // An odd cut point is raised by one, which keeps numTotalBlk even; the bad block
                // at that even index then falls outside the range and is dropped too.
                if (maxValBadBlkIdx % 2 != 0)
                {
                    maxValBadBlkIdx++;
                }
                FTLParameters.numTotalBlk = maxValBadBlkIdx;
                List<int> newBadBlkList = new List<int>();
                for (int i = 0; i < ftlTable.badBlkTable.Count; i++)
                {
                    if(ftlTable.badBlkTable[i]<FTLParameters.numTotalBlk)
                    {
                        newBadBlkList.Add(ftlTable.badBlkTable[i]);
                    }
                }
                ftlTable.badBlkTable = newBadBlkList;
            }


            // Caps the span above tlcBlkStart at 4094 blocks, because numTotalBlk − (span − 4094)
            // equals tlcBlkStart + 4094. Example: tlcBlkStart 2 and numTotalBlk 5000 give 5000 −
            // 904 = 4096. An odd result is lowered by one, and bad entries at or above the new end
            // are dropped.
            if ((FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart) > 4092)
            {
                FTLParameters.numTotalBlk = FTLParameters.numTotalBlk - (FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart - 4093 - 1);
                if (FTLParameters.numTotalBlk % 2 != 0)
                {
                    FTLParameters.numTotalBlk--;                            
                }

                List<int> newBadBlkList = new List<int>();
                for (int i = 0; i < ftlTable.badBlkTable.Count; i++)
                {
                    if (ftlTable.badBlkTable[i] < FTLParameters.numTotalBlk)
                    {
                        newBadBlkList.Add(ftlTable.badBlkTable[i]);
                    }
                }
                ftlTable.badBlkTable = newBadBlkList;
            }

            // Splits the span into even and odd halves, giving the even half one more block when
            // numTotalBlk is odd. tlcBlkStart is already even from Build_BuildTlcBlkStartPara, so
            // the span parity matches numTotalBlk.
            FTLParameters.numEvenPhyBlk = (FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart) / 2;
            // Parity of numTotalBlk decides which half gets the extra block.
            FTLParameters.numOddPhyBlk = (FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart) / 2;
            if (FTLParameters.numTotalBlk % 2 != 0)
            {
                FTLParameters.numEvenPhyBlk ++;
            }
            // Each bad block at or above tlcBlkStart is taken off the count for its parity.
            // Example: a span of 10 gives 5 and 5, and bad blocks 4 and 7 leave 4 even and 4 odd.
            for (int badBlkIdx = 0; badBlkIdx < ftlTable.badBlkTable.Count; badBlkIdx++)            
            {
                if (ftlTable.badBlkTable[badBlkIdx] < FTLParameters.tlcBlkStart)
                {
                    continue;
                }
                if (ftlTable.badBlkTable[badBlkIdx] % 2 == 0)
                {
                    FTLParameters.numEvenPhyBlk-- ;
                }
                else
                {
                    FTLParameters.numOddPhyBlk --;
                }       
            }            
            // The same blocks are counted again as badBlkTableCnts, so usable blocks = numTotalBlk
            // − tlcBlkStart − badBlkTableCnts.
            int badBlkTableCnts = 0;
            for (int badBlkIdx = 0; badBlkIdx < ftlTable.badBlkTable.Count; badBlkIdx++)
            {
                if(ftlTable.badBlkTable[badBlkIdx] < FTLParameters.tlcBlkStart)
                {
                    continue;
                }
                badBlkTableCnts ++;
            }

    
            // A high-level format with sectorSetupIdx 1 starts from the existing
            // numTlcBlkForCapacity. Example with 1000 usable blocks: the 99 % limit is 1000 × 99 /
            // 100 − 8 = 982. A current value of 900 fits and becomes 904. A value of 980 exceeds
            // 982 − 4, so the limit moves to 992, and 980 + 2 ≤ 992 gives 994.
            if(isHighLvlFormat && UISetting.ManufactureOption.sectorSetupIdx == 1)
            {
                int overSizeBlkCnts = (FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart - badBlkTableCnts) * 99 / 100 - 8;
                // optiOptionIdx 2 uses all usable blocks as the limit, sets the margins to 12, 3
                // and 0, and forces bypass of the erase status.
                if (UISetting.ManufactureOption.optiOptionIdx == 2)
                {
                    overSizeBlkCnts = (FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart - badBlkTableCnts);
                    FTLParameters.badBlkMarginInLog = 12;
                    FTLParameters.badBlkMarginInSys = 3;
                    FTLParameters.badBlkMarginInTlc = 0;
                    FTLParameters.isBypassEraseStatus = 1;
                }
                if ((FTLParameters.numTlcBlkForCapacity + 4) > overSizeBlkCnts)
                {
                    overSizeBlkCnts = FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart - badBlkTableCnts - 8;
                    if ((FTLParameters.numTlcBlkForCapacity + 2) > overSizeBlkCnts)
                    {
                        FTLParameters.numTlcBlkForCapacity = (int)overSizeBlkCnts;
                    }
                    else
                    {
                        FTLParameters.numTlcBlkForCapacity = (int)overSizeBlkCnts + 2;
                    }
                }
                else
                {
                    FTLParameters.numTlcBlkForCapacity += 4;
                }
            }
            else
            {
                // Other builds compute the count from scratch: all usable blocks for optiOptionIdx
                // 2, otherwise 99 % minus 8. Example: 1000 usable blocks give 982, while 8 usable
                // blocks give 7 − 8 = −1, which fails below.
                if (UISetting.ManufactureOption.optiOptionIdx == 2)
                {                    
                    FTLParameters.numTlcBlkForCapacity = (FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart - badBlkTableCnts);
                    FTLParameters.badBlkMarginInLog = 12;
                    FTLParameters.badBlkMarginInSys = 3;
                    FTLParameters.badBlkMarginInTlc = 0;
                    FTLParameters.isBypassEraseStatus = 1;
                }
                else
                {
                    FTLParameters.numTlcBlkForCapacity = (FTLParameters.numTotalBlk - FTLParameters.tlcBlkStart - badBlkTableCnts) * 99 / 100 - 8;
                }
            }

            if (FTLParameters.numTlcBlkForCapacity <= 0)
            {
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
                return false;
            }

            // Picks the manufacture table pages from the kept SLC pages, so it needs slcPageStatus
            // from the low-level build.
            AllocateMTableValidPageList();

            // Sorted here so that the image builders, which read boot blocks by list position, see
            // them in ascending physical order.
            mpBootBlkConfig.ReorderBootBlk();
            
            // The manual bypass option overrides whatever the margin and erase-status logic above
            // decided.
            if (UISetting.ManufactureOption.isBypassNFStatus)
            {
                FTLParameters.isBypassEraseStatus = 1;
            }
            LogSystem.WriteLogFile(this.portMappingIdx, "[Done ] [BuildISPParameter()]");
            MemoryUsageLog.WriteLogFile(portMappingIdx, "[Done ] [BuildISPParameter()]");
            return isAccpect;
        }
        /// <summary>
        /// Sets usbNormalAreaCapacity and the capacity, bin and usage fields of the manufacture
        /// table from numTlcBlkForCapacity. Sizes in MB come from blocks × pages × sectors / 2048,
        /// because 2048 sectors of 512 bytes make 1 MiB. On a final build with sectorSetupIdx 1,
        /// the block count is rounded to the matching capacity bin.
        /// </summary>
        public Boolean CreateUserCapacity(Boolean isFinalBuild)
        {
            Boolean isAccpext = true;
            LogSystem.WriteLogFile(this.portMappingIdx, "[Enter] [CreateUserCapacity()]");

            /* Ink Mode Info */
            InkModeGroup currentFtlInkMode;
            // GetFWNFMode fills currentFtlInkMode through out, and both the bin lookup and the
            // type/mode usage fields below depend on it.
            String modeStr;
            NFInfo.GetFWNFMode(NFCFG, InkDieExtPages.nfInkMode, GetNumberOfECU(),GetTLCDelPageCnt(), out modeStr, out currentFtlInkMode);

            if (isFinalBuild
                  && UISetting.ManufactureOption.sectorSetupIdx == 1)
            {
                int tmpNum;
                tmpNum = this.GetFTLCapacity();

                // Example: 1000 blocks × 256 pages × 16 sectors / 2048 = 2000, and the max
                // capacity byte gets 2000 / 1000 = 2.
                tmpNum = FTLParameters.numTlcBlkForCapacity * FTLParameters.numPageTlc * FTLParameters.numSecotrPage / 2048;
                manufactureClass.SetTable_MaxCapacity((byte)(tmpNum / 1000));
                // −1 means no bin fits this capacity and mode. The full block count then stays,
                // and bin 0xFF is written.
                int capacityIdx = BinClassInfo.GetBinLevelFromMaxCapacity(tmpNum,currentFtlInkMode);
                if (capacityIdx != -1)
                {
                    int numSetupCapacity = UISetting.NandFlashBinSetting.binCapacity[capacityIdx];
                    // Blocks needed for the bin size, plus one. Example: a 1900 bin with 256 pages
                    // and 16 sectors needs 1900 × 2048 / 256 / 16 + 1 = 951. With 1000 blocks
                    // available, the count becomes 951 and the capacity 1900 × 1024 × 2 = 3 891
                    // 200 sectors.
                    int tmpTlcBlkReq = (numSetupCapacity * 2048) / FTLParameters.numPageTlc / FTLParameters.numSecotrPage + 1; ;
                    if (tmpTlcBlkReq <= FTLParameters.numTlcBlkForCapacity)
                    {
                        FTLParameters.numTlcBlkForCapacity = tmpTlcBlkReq;
                        FTLParameters.usbNormalAreaCapacity = (UInt32)(numSetupCapacity * 1024 * 2);
                    }
                    else
                    {
                        // When the rounded-up requirement exceeds the available blocks, the count
                        // is set to one less than the requirement while the capacity stays at the
                        // bin size.
                        FTLParameters.numTlcBlkForCapacity = tmpTlcBlkReq - 1;
                        FTLParameters.usbNormalAreaCapacity = (UInt32)(numSetupCapacity * 1024 * 2);
                    }
                    manufactureClass.SetTable_BinNumber((byte)capacityIdx);
                }
                else
                {
                    FTLParameters.usbNormalAreaCapacity = (UInt32)(FTLParameters.numTlcBlkForCapacity * FTLParameters.numPageTlc * FTLParameters.numSecotrPage);
                    manufactureClass.SetTable_BinNumber(0xff);
                }
            }
            else
            {
                FTLParameters.usbNormalAreaCapacity = (UInt32)(FTLParameters.numTlcBlkForCapacity * FTLParameters.numPageTlc * FTLParameters.numSecotrPage);
                manufactureClass.SetTable_BinNumber(0xff);
            }

            /* Disk Capacity - KBytes */
            manufactureClass.SetTable_DiskCapacity((int)(FTLParameters.usbNormalAreaCapacity / 2 / 1024));
            // The disk capacity field gets sectors / 2 / 1024 (3 891 200 gives 1900), and the max
            // capacity byte is overwritten with that value / 1000, here 1.
            manufactureClass.SetTable_MaxCapacity((byte)(FTLParameters.usbNormalAreaCapacity / 2 / 1024 / 1000));

            // Domain 0's LBA sector count equals the user area; GetISPHeaderFTLArea writes it as
            // its first four bytes.
            MultiDomainSettings.numLBASecInDoman[0] = FTLParameters.usbNormalAreaCapacity;

            /* Fill NF type/mode Usage information*/
            SetMTableNFTypeUsage(currentFtlInkMode);
            // Both usage fields derive from the same ink mode returned by GetFWNFMode.
            SetMTableNFModeUsage(currentFtlInkMode);
            
            LogSystem.WriteLogFile(this.portMappingIdx, "[Done ] [CreateUserCapacity()]");
            return isAccpext;
        }
        
        /// <summary>
        /// Last failure code from any build or check step. Each failing method stores its
        /// ERROR_CODE value before returning false.
        /// </summary>
        private int errCode;
        public int GetErrCode()
        {
            return errCode;
        }

        /// <summary>
        /// User capacity in units of 2048 sectors, the same formula as the first estimate in
        /// CreateUserCapacity.
        /// </summary>
        public int GetFTLCapacity()
        {
            return (FTLParameters.numTlcBlkForCapacity * FTLParameters.numPageTlc * FTLParameters.numSecotrPage / 2048);
        }
        /// <summary>
        /// Counts the kept pages (false) in normalPageStatus and subtracts them from the page
        /// total, so the result is the number of dropped pages. Example: 256 normal pages with 250
        /// kept give 6. In SLC mode the total is slcPageNumPerBlk, while the count still comes from
        /// normalPageStatus.
        /// </summary>
        public int GetTLCDelPageCnt()
        {
            int delCnt = 0;
            for (uint pageIdx = 0; pageIdx < ftlNFBlkPageCfg.normalPageStatus.Length; pageIdx++)
            {
                if (ftlNFBlkPageCfg.normalPageStatus[pageIdx] == false)
                {
                    delCnt++;
                }
            }
            if (IsSLCMode())
            {
                return (int)NFCFG.slcPageNumPerBlk - delCnt;                
            }
            else
            {
                return (int)NFCFG.normalPageNumPerBlk - delCnt;
            }            
        }
        /// <summary>
        /// Counts the false entries, which are kept pages. Build_SetupFTLNumOfSLCPage stores the
        /// result as numPageTlc.
        /// </summary>
        public int GetTLCValidPageCnt()
        {
            int validCnt = 0;
            for (uint pageIdx = 0; pageIdx < ftlNFBlkPageCfg.normalPageStatus.Length; pageIdx++)
            {
                if (ftlNFBlkPageCfg.normalPageStatus[pageIdx] == false)
                {
                    validCnt++;
                }
            }
            return validCnt;
        }
        /// <summary>
        /// Same as the TLC version, for slcPageStatus against slcPageNumPerBlk. Example: 64 SLC
        /// pages with 60 kept give 4.
        /// </summary>
        public int GetSLCDelPageCnt()
        {
            int delCnt = 0;
            for (uint pageIdx = 0; pageIdx < ftlNFBlkPageCfg.slcPageStatus.Length; pageIdx++)
            {
                if (ftlNFBlkPageCfg.slcPageStatus[pageIdx] == false)
                {
                    delCnt++;
                }
            }
            return (int)NFCFG.slcPageNumPerBlk - delCnt;
        }
        /// <summary>
        /// Number of kept SLC pages, stored as numPageRBlk by Build_SetupFTLNumOfSLCPage.
        /// </summary>
        public int GetSLCValidPageCnt()
        {
            int validCnt = 0;
            for (uint pageIdx = 0; pageIdx < ftlNFBlkPageCfg.slcPageStatus.Length; pageIdx++)
            {
                if (ftlNFBlkPageCfg.slcPageStatus[pageIdx] == false)
                {
                    validCnt++;
                }
            }
            return validCnt;
        }
        /// <summary>
        /// True when the USE_SLC_PAGE bit of nfInkMode is set; the selection, dummy and ink page
        /// code branch on it.
        /// </summary>
        private Boolean IsSLCMode()
        {
            if ((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) == (byte)InkModeGroup.USE_SLC_PAGE)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the 2048-byte ink die extension page for boot set bootCodeIdx. operationFlag 0x10
        /// and the other flags use different layouts for bytes 0–511 and the tail, while bytes
        /// 512–555 hold FTLParameters as big-endian 16-bit fields in both. It must run after the
        /// builds, since it reads page status, boot pages and remap tables.
        /// </summary>
        public Byte[] GetInkDieExtPageData(byte bootCodeIdx)
        {
            Byte[] InkExtUartFolderData = new byte[2048];
            UInt16 tempIdx = 0;

            // Only exactly 0x10 takes this layout; 0x11–0x1F fall through to the other one. Codes
            // for four planes start at 0 at two bytes each, so a row longer than 40 codes (4 × 40
            // × 2 = 320) would run into the bytes written at 320.
            if (NFCFG.operationFlag == 0x10)
            {
                //TLC : BC
                for (byte planeIdx = 0; planeIdx < 4; planeIdx++)
                {
                    for (int idx = 0; idx < InkDieExtPages.badColumnCtrlCode[0].Length; idx++)
                    {
                        ByteArray.SetU16(InkExtUartFolderData, tempIdx, (ushort)InkDieExtPages.badColumnCtrlCode[planeIdx][idx]);
                        tempIdx += 2;
                    }
                }
            
                // Bytes 320–323 hold the bad column counts, 324–327 the ECU maps and 328–331 their
                // bit counts.
                InkExtUartFolderData[320] = InkDieExtPages.badColumnNum[0];
                InkExtUartFolderData[321] = InkDieExtPages.badColumnNum[1];
                InkExtUartFolderData[322] = InkDieExtPages.badColumnNum[2];
                InkExtUartFolderData[323] = InkDieExtPages.badColumnNum[3];

                //TLC : ECU
                InkExtUartFolderData[324] = InkDieExtPages.ecuMap[0];
                InkExtUartFolderData[325] = InkDieExtPages.ecuMap[1];
                InkExtUartFolderData[326] = InkDieExtPages.ecuMap[2];
                InkExtUartFolderData[327] = InkDieExtPages.ecuMap[3];
                InkExtUartFolderData[328] = GetNumberOfECU((byte)0);
                InkExtUartFolderData[329 ] = GetNumberOfECU((byte)1);
                InkExtUartFolderData[330] = GetNumberOfECU((byte)2);
                InkExtUartFolderData[331] = GetNumberOfECU((byte)3);

                // Equals the number of kept SLC pages, total − (total − kept). Example: 64 pages
                // with 60 kept give 60.
                InkExtUartFolderData[332] = (byte)(NFCFG.slcPageNumPerBlk - GetSLCDelPageCnt());
                InkExtUartFolderData[333] = InkDieExtPages.nfInkMode;
                // Indices of the kept SLC pages from 335 on, one byte each, so page numbers above
                // 255 would be truncated.
                tempIdx = 335;
                for (byte slcPageIdx = 0; slcPageIdx < NFCFG.slcPageNumPerBlk; slcPageIdx++)
                {
                    if (ftlNFBlkPageCfg.slcPageStatus[slcPageIdx] == false)
                    {
                        InkExtUartFolderData[tempIdx++] = (byte)(slcPageIdx);
                    }
                }
                if ((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) == (byte)InkModeGroup.USE_SLC_PAGE)
                {
                    // Offset 421 holds the kept page count of whichever page kind the ink mode
                    // uses.
                    ByteArray.SetU16(InkExtUartFolderData, 421, (ushort)((UInt16)NFCFG.slcPageNumPerBlk - GetSLCDelPageCnt()));
                }
                else
                {                 
                    ByteArray.SetU16(InkExtUartFolderData, 421, (ushort)((UInt16)NFCFG.normalPageNumPerBlk - GetTLCDelPageCnt()));
                }
                
                // Offset 485 holds the merge threshold, 486–487 are filled later from the
                // dropped-page list, and 488–495 hold bank code pages 0–7.
                InkExtUartFolderData[485] = UISetting.ManufactureOption.exMergeThre;
                tempIdx = 488;
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 0);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 1);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 2);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 3);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 4);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 5);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 6);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 7);
            }
            else
            {                
                // tlcLowerPageMask stays 0xFF00 unless the listing below meets page 256 or 257. It
                // is written at 258–259.
                uint tlcLowerPageMask = 0xFF00;
                Boolean isFirstFound = true;
                byte additionFlag = 0x00;

                //=========== Write 2048 Dump Data For BLK_MODE ===========
                //  32 Byte recored MLC ink and remap index

                //=========== BLK_MODE ===========
                if (NFCFG.operationFlag == 0x21 || NFCFG.operationFlag == 0x22 || NFCFG.operationFlag == 0x20)
                {
                    // For operationFlag 0x20–0x22 outside SLC mode, the bytes from 0 list the kept
                    // normal pages; in SLC mode nothing is listed.
                    tempIdx = 0;
                    if ((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) != (byte)InkModeGroup.USE_SLC_PAGE)
                    {
                        for (uint pageCntIdx = 0; pageCntIdx < NFCFG.normalPageNumPerBlk; pageCntIdx++)
                        {
                            if (ftlNFBlkPageCfg.normalPageStatus[pageCntIdx] == false)
                            {
                                InkExtUartFolderData[tempIdx++] = (Byte)(pageCntIdx);
                            }

                        }
                    }
                }
                else
                {
                    tempIdx = 0;
                    if (((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) != (byte)InkModeGroup.USE_SLC_PAGE))
                    {
                        // With at most 60 dropped pages, the dropped pages (true) are listed.
                        // Above 60, the USE_PAGE_LOW_2512_DEL bit is set and the kept pages are
                        // listed instead. The list must stay within bytes 0–255, since bytes from
                        // 256 are written afterwards.
                        if (GetTLCDelPageCnt() <= 60)
                        {
                            for (uint pageCntIdx = 0; pageCntIdx < NFCFG.normalPageNumPerBlk; pageCntIdx++)
                            {                                
                                if (ftlNFBlkPageCfg.normalPageStatus[pageCntIdx] == true)
                                {
                                    InkExtUartFolderData[tempIdx++] = (Byte)(pageCntIdx);
                                    // If the first listed page is 257 the mask becomes 0x8000;
                                    // listing page 256 sets the mask to additionFlag, which is 0.
                                    // Example: dropped pages 3 and 256 give mask 0.
                                    if ((isFirstFound == true) && (pageCntIdx == 257))
                                    {
                                        tlcLowerPageMask = 0x8000;
                                    }
                                    else if (pageCntIdx == 256)
                                    {
                                        tlcLowerPageMask = additionFlag;
                                    }
                                    if (isFirstFound == true)
                                    {
                                        isFirstFound = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            InkDieExtPages.nfInkMode |= (byte)InkModeGroup.USE_PAGE_LOW_2512_DEL;
                            for (uint pageCntIdx = 0; pageCntIdx < NFCFG.normalPageNumPerBlk; pageCntIdx++)
                            {
                                if (ftlNFBlkPageCfg.normalPageStatus[pageCntIdx] == false)
                                {
                                    InkExtUartFolderData[tempIdx++] = (Byte)(pageCntIdx);
                                }
                            }
                        }
                    }
                }
                // Total TLC Ink Page Count
                tempIdx = 256;
                // Bytes 256–257 hold the dropped-page count, big-endian.
                InkExtUartFolderData[tempIdx++] = (Byte)(GetTLCDelPageCnt() >> 8);
                InkExtUartFolderData[tempIdx++] = (Byte)(GetTLCDelPageCnt());
                // TLC Lower Page Mask To Sw whether exist upper page
                tempIdx = 258;
                InkExtUartFolderData[tempIdx++] = (Byte)(tlcLowerPageMask >> 8);
                InkExtUartFolderData[tempIdx++] = (Byte)(tlcLowerPageMask);


                //=========== COMMON ===========
                InkExtUartFolderData[324] = InkDieExtPages.ecuMap[0];
                InkExtUartFolderData[325] = InkDieExtPages.ecuMap[1];
                InkExtUartFolderData[326] = InkDieExtPages.ecuMap[2];
                InkExtUartFolderData[327] = InkDieExtPages.ecuMap[3];
                InkExtUartFolderData[328] = GetNumberOfECU((byte)0);
                InkExtUartFolderData[329] = GetNumberOfECU((byte)1);
                InkExtUartFolderData[330] = GetNumberOfECU((byte)2);
                InkExtUartFolderData[331] = GetNumberOfECU((byte)3);
                // Unlike the 0x10 layout, byte 332 here gets the dropped SLC page count, and the
                // kept SLC page list starts at 334.
                InkExtUartFolderData[332] = (byte)(GetSLCDelPageCnt());
                InkExtUartFolderData[333] = InkDieExtPages.nfInkMode;

                tempIdx = 334;
                for (uint slcPageIdx = 0; slcPageIdx < ftlNFBlkPageCfg.slcPageStatus.Length; slcPageIdx++)
                {
                    if (ftlNFBlkPageCfg.slcPageStatus[slcPageIdx] == false)
                    {
                        InkExtUartFolderData[tempIdx++] = (byte)(slcPageIdx);
                    }
                }


                // In this layout bank code pages 0–7 sit at 462–469 and dummy blocks 0 and 1 at
                // 556–559.
                tempIdx = 462;
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 0);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 1);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 2);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 3);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 4);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 5);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 6);
                InkExtUartFolderData[tempIdx++] = (byte)mpBootBlkConfig.GetBankCodePageIdx(bootCodeIdx, 7);

                InkExtUartFolderData[556] = (byte)(InkDieExtPages.dummyBlks[0] >> 8);
                InkExtUartFolderData[557] = (byte)(InkDieExtPages.dummyBlks[0]);
                InkExtUartFolderData[558] = (byte)(InkDieExtPages.dummyBlks[1] >> 8);
                InkExtUartFolderData[559] = (byte)(InkDieExtPages.dummyBlks[1]);
            }

            //=========== Skip 512-index ~ Skip 512-index ===========
            InkExtUartFolderData[512] = FTLParameters.numSecotrPage;
            // Bytes 512–555 mirror FTLParameters in the same order as the text log, with two-byte
            // fields big-endian through >> 8 and % 0x100. Bytes 546–547 hold the bad block table
            // block of this boot set and 548 its logical page.
            InkExtUartFolderData[513] = FTLParameters.isBypassEraseStatus;
            InkExtUartFolderData[514] = (byte)(FTLParameters.numPageBlk >> 8);
            InkExtUartFolderData[515] = (byte)(FTLParameters.numPageBlk % 0x100);
            InkExtUartFolderData[516] = (byte)(FTLParameters.numPageRBlk >> 8);
            InkExtUartFolderData[517] = (byte)(FTLParameters.numPageRBlk % 0x100);
            InkExtUartFolderData[518] = (byte)(FTLParameters.numPageTlc >> 8);
            InkExtUartFolderData[519] = (byte)(FTLParameters.numPageTlc % 0x100);
            InkExtUartFolderData[520] = (byte)(FTLParameters.numTotalBlk >> 8);
            InkExtUartFolderData[521] = (byte)(FTLParameters.numTotalBlk % 0x100);
            InkExtUartFolderData[522] = (byte)(FTLParameters.numSysBlk >> 8);
            InkExtUartFolderData[523] = (byte)(FTLParameters.numSysBlk % 0x100);
            InkExtUartFolderData[524] = (byte)(FTLParameters.numSlcBlk >> 8);
            InkExtUartFolderData[525] = (byte)(FTLParameters.numSlcBlk % 0x100);
            InkExtUartFolderData[526] = (byte)(FTLParameters.sysBlkStart >> 8);
            InkExtUartFolderData[527] = (byte)(FTLParameters.sysBlkStart % 0x100);
            InkExtUartFolderData[528] = (byte)(FTLParameters.sysBlkEnd >> 8);
            InkExtUartFolderData[529] = (byte)(FTLParameters.sysBlkEnd % 0x100);
            InkExtUartFolderData[530] = FTLParameters.numLogTable;
            InkExtUartFolderData[531] = FTLParameters.numLogBlkPerLogTable;
            InkExtUartFolderData[532] = (byte)(FTLParameters.logBlkStart >> 8);
            InkExtUartFolderData[533] = (byte)(FTLParameters.logBlkStart % 0x100);
            InkExtUartFolderData[534] = (byte)(FTLParameters.numSlcBlkPerLogTable >> 8);
            InkExtUartFolderData[535] = (byte)(FTLParameters.numSlcBlkPerLogTable % 0x100);
            InkExtUartFolderData[536] = (byte)(FTLParameters.tlcBlkStart >> 8);
            InkExtUartFolderData[537] = (byte)(FTLParameters.tlcBlkStart % 0x100);
            InkExtUartFolderData[538] = (byte)(FTLParameters.badBlkMarginInSys >> 8);
            InkExtUartFolderData[539] = (byte)(FTLParameters.badBlkMarginInSys % 0x100);
            InkExtUartFolderData[540] = (byte)(FTLParameters.badBlkMarginInLog >> 8);
            InkExtUartFolderData[541] = (byte)(FTLParameters.badBlkMarginInLog % 0x100);
            InkExtUartFolderData[542] = (byte)(FTLParameters.badBlkMarginInTlc >> 8);
            InkExtUartFolderData[543] = (byte)(FTLParameters.badBlkMarginInTlc % 0x100);
            InkExtUartFolderData[544] = (byte)(FTLParameters.numTlcBlkForCapacity >> 8);
            InkExtUartFolderData[545] = (byte)(FTLParameters.numTlcBlkForCapacity % 0x100);
            InkExtUartFolderData[546] = (byte)(mpBootBlkConfig.GetBBTBlkIdx(bootCodeIdx) >> 8);
            InkExtUartFolderData[547] = (byte)(mpBootBlkConfig.GetBBTBlkIdx(bootCodeIdx) % 0x100);
            // Index of the first bad table page among the kept SLC pages, or 255 if it is not
            // among them.
            InkExtUartFolderData[548] = GetBadBlkTableLogicalPageIdx(bootCodeIdx);
            InkExtUartFolderData[549] = FTLParameters.numPagePerTable;
            InkExtUartFolderData[550] = FTLParameters.numSecPerPagePerTable;
            InkExtUartFolderData[551] = 0x00;
            InkExtUartFolderData[552] = (byte)(FTLParameters.numEvenPhyBlk >> 8);
            InkExtUartFolderData[553] = (byte)(FTLParameters.numEvenPhyBlk % 0x100);
            InkExtUartFolderData[554] = (byte)(FTLParameters.numOddPhyBlk >> 8);
            InkExtUartFolderData[555] = (byte)(FTLParameters.numOddPhyBlk % 0x100);

            // 0x10 tail: the SLC remap table at 624 (56 blocks × 2 = 112 bytes, up to 735), the
            // read-retry table at 768 and the dropped normal pages from 1020.
            if (NFCFG.operationFlag == 0x10)
            {
                // FTL_SLCRemapTable
                Array.Copy(GetFTLSLCRemapTable(), 0, InkExtUartFolderData, 624, GetFTLSLCRemapTable().Length);

                //TLC : Read-Retry Table
                Array.Copy(NFInfo.GetReadRetryTable(NFCFG), 0, InkExtUartFolderData, 768, NFInfo.GetReadRetryTable(NFCFG).Length);

                //TLC_Delete_Lower_Page
                uint tlcLowerPageMask = 0xFF00;
                // Offset 486–487 gets the position within the dropped list of the first dropped
                // page at or above 256, or 0xFF00 if there is none. Example: dropped pages 3, 7
                // and 260 put 260 at list position 2, so the mask is 2.
                Boolean delLP = true;
                tempIdx = 1020;
                for (uint pageCntIdx = 0; pageCntIdx < ftlNFBlkPageCfg.normalPageStatus.Length; pageCntIdx++)
                {
                    if (ftlNFBlkPageCfg.normalPageStatus[pageCntIdx] == false)
                    {
                        InkExtUartFolderData[tempIdx++] = (Byte)(pageCntIdx);
                        if ((delLP == true) && (pageCntIdx >= 256))
                        {
                            tlcLowerPageMask = (UInt16)(tempIdx - 1020 - 1);
                            delLP = false;
                        }
                    }
                }
                tempIdx = 486;
                InkExtUartFolderData[tempIdx++] = (Byte)(tlcLowerPageMask >> 8);
                InkExtUartFolderData[tempIdx++] = (Byte)(tlcLowerPageMask);

                // All six dummy block slots, big-endian, at 556–567.
                tempIdx = 556;
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[0] >> 8);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[0]);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[1] >> 8);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[1]);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[2] >> 8);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[2]);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[3] >> 8);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[3]);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[4] >> 8);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[4]);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[5] >> 8);
                InkExtUartFolderData[tempIdx++] = (byte)(InkDieExtPages.dummyBlks[5]);                

            }
            else
            {
                // The other layouts also put the remap table at 624; only 0x21 and 0x22 add the
                // read-retry table at 1278.
                Array.Copy(GetFTLSLCRemapTable(), 0, InkExtUartFolderData, 624, GetFTLSLCRemapTable().Length);
                if (NFCFG.operationFlag == 0x21 || NFCFG.operationFlag == 0x22)
                {
                    Array.Copy(NFInfo.GetReadRetryTable(NFCFG), 0, InkExtUartFolderData, 1278, NFInfo.GetReadRetryTable(NFCFG).Length);
                }
            }

            if (NFCFG.operationFlag == 0x21 || NFCFG.operationFlag == 0x22 || NFCFG.operationFlag == 0x20)
            {
                // Bad column codes start at 762 and the counts sit at 1274–1277. 762 + 4 × row
                // length × 2 must not pass 1274, which allows 64 codes per plane.
                tempIdx = 762;
                for (byte planeIdx = 0; planeIdx < 4; planeIdx++)
                {
                    for (int idx = 0; idx < InkDieExtPages.badColumnCtrlCode[0].Length; idx++)
                    {
                        ByteArray.SetU16(InkExtUartFolderData, tempIdx, (ushort)InkDieExtPages.badColumnCtrlCode[planeIdx][idx]);
                        tempIdx += 2;
                    }
                }

                tempIdx = 1274;
                InkExtUartFolderData[tempIdx++] = InkDieExtPages.badColumnNum[0];
                InkExtUartFolderData[tempIdx++] = InkDieExtPages.badColumnNum[1];
                InkExtUartFolderData[tempIdx++] = InkDieExtPages.badColumnNum[2];
                InkExtUartFolderData[tempIdx++] = InkDieExtPages.badColumnNum[3];
            }

            // After both layouts, byte 551 is cleared again and 614–617 get fixed bytes. The
            // 352-byte USB area at 1678 ends at 2029.
            InkExtUartFolderData[551] = 0x00;
            InkExtUartFolderData[614] = 0x27;
            InkExtUartFolderData[615] = 0x99;
            InkExtUartFolderData[616] = 0x60;
            InkExtUartFolderData[617] = 0x85;
            Array.Copy(GetISPHeaderUSBDescrArea(), 0, InkExtUartFolderData, 1678, GetISPHeaderUSBDescrArea().Length);
            
            return InkExtUartFolderData;
        }
        /// <summary>
        /// 8192-byte table: a big-endian count at 0–1, then each remapped bad block as a big-endian
        /// word from 2. Fixed bytes go to 3100–3104 only when there are at most 1500 entries, since
        /// 2 + 1500 × 2 = 3002 stays below 3100. More than 4095 entries would overrun the buffer.
        /// </summary>
        public byte[] GetFTLBadBlockTable()
        {
            byte[] FTLBadBlockTable = new byte[8192];
            FTLBadBlockTable[0] = (byte)(ftlTable.badBlkTable.Count >> 8);
            FTLBadBlockTable[1] = (byte)(ftlTable.badBlkTable.Count);
            int tempIdx = 2;
            for (int idx = 0; idx < ftlTable.badBlkTable.Count; idx++)
            {
                FTLBadBlockTable[tempIdx] = (byte)(ftlTable.badBlkTable[idx] >> 8); ;
                FTLBadBlockTable[tempIdx + 1] = (byte)(ftlTable.badBlkTable[idx]);
                tempIdx += 2;
            }
            if (ftlTable.badBlkTable.Count <= 1500)
            {
                FTLBadBlockTable[3100] = 0x02;
                FTLBadBlockTable[3101] = 0x27;
                FTLBadBlockTable[3102] = 0x99;
                FTLBadBlockTable[3103] = 0x28;
                FTLBadBlockTable[3104] = 0x15;
            }            
            return FTLBadBlockTable;
        }

        /// <summary>
        /// Builds the 1024-byte ISP header. Boot sets pair up list positions: bootCodeIdx / 2
        /// selects the pair, so 2 and 3 both read positions 2 and 3 for the header and common code
        /// addresses. Layout: addresses at 8–25, common code sizes at 28–34, FTL area at 54 (64
        /// bytes), NF area at 118 (32), MP info at 150 (32), remap table at 182 (64), then bad
        /// column data.
        /// </summary>
        public Byte[] GetISPHeader(byte bootCodeIdx)
        {
            Byte[] ISPHeader = new byte[1024];
            
            Byte ispHeaderSetIdx = (Byte)(bootCodeIdx / 2);

            LogSystem.WriteLogFile(this.portMappingIdx, "[Enter] [GetISPHeader()]");
            ByteArray.SetU32(ISPHeader, 0, 0x80010000);
            ISPHeader[4] = 0x01;
            ISPHeader[6] = 0x00;
            ISPHeader[7] = 0x00;

            ByteArray.SetU32(ISPHeader, 8, mpBootBlkConfig.GetISPHeaderRA(ispHeaderSetIdx * 2, NFCFG.raBlkOffset));
            ByteArray.SetU32(ISPHeader, 12, mpBootBlkConfig.GetISPHeaderRA(ispHeaderSetIdx * 2 + 1, NFCFG.raBlkOffset));
            ISPHeader[16] = 0x01;
            ByteArray.SetU32(ISPHeader, 18, mpBootBlkConfig.GetCommonCodeRA(ispHeaderSetIdx * 2, NFCFG.raBlkOffset));
            ByteArray.SetU32(ISPHeader, 22, mpBootBlkConfig.GetCommonCodeRA(ispHeaderSetIdx * 2 + 1, NFCFG.raBlkOffset));
            ByteArray.SetU16(ISPHeader, 26, (UInt16)0x00);
            // The page count comes from list position 0 whatever bootCodeIdx is.
            ByteArray.SetU16(ISPHeader, 28, (UInt16)mpBootBlkConfig.GetCommonCodePageCnt(0));
            ByteArray.SetU16(ISPHeader, 30, (UInt16)mpBootBlkConfig.GetCommCodePageSize());
            ByteArray.SetU16(ISPHeader, 32, (UInt16)mpBootBlkConfig.GetCommonCodeTotalSize());
            ISPHeader[34] = (byte)mpBootBlkConfig.GetCommonCodeCheckSum();
            ISPHeader[35] = (byte)0x01;
            ISPHeader[36] = (byte)0x00;
            ByteArray.SetU32(ISPHeader, 37, UInt32.MaxValue);
            ByteArray.SetU32(ISPHeader, 41, UInt32.MaxValue);

            ByteArray.SetU16(ISPHeader, 45, (UInt16)0x00);
            ByteArray.SetU16(ISPHeader, 47, (UInt16)0x00);
            ByteArray.SetU16(ISPHeader, 49, (UInt16)0x00);
            ByteArray.SetU16(ISPHeader, 51, (UInt16)0x00);
            ISPHeader[53] = (byte)0x00;

            Array.Copy(GetISPHeaderFTLArea(bootCodeIdx), 0, ISPHeader, 54, GetISPHeaderFTLArea(bootCodeIdx).Length);
            Array.Copy(GetISPHeaderNFAreaData(ispHeaderSetIdx), 0, ISPHeader, 54 + GetISPHeaderFTLArea(bootCodeIdx).Length, GetISPHeaderNFAreaData(ispHeaderSetIdx).Length);
            Array.Copy(GetISPHeaderMPInfoArea(), 0, ISPHeader, 150, GetISPHeaderMPInfoArea().Length);

            int tempIdx = 182;  

            // The remap table uses bootCodeIdx % 2, while the addresses above use bootCodeIdx / 2.
            byte[] ISPRemappingTableInnerData = mpBootBlkConfig.GetISPRemappingTable(bootCodeIdx);
            for (byte idx = 0; idx < ISPRemappingTableInnerData.Length; idx++)
            {
                ISPHeader[tempIdx++] = ISPRemappingTableInnerData[idx];
            }
            ByteArray.SetU32(ISPHeader, 246, 0X80010000);
            ByteArray.SetU16(ISPHeader, 250, 0x00);
            // Bad column counts and codes go to 608 for operationFlag 0x10 and to 256 otherwise.
            // Four count bytes plus 4 × row length × 2 must end by 1024, so rows of at most 51
            // codes (from 608) or 95 codes (from 256) fit.
            if (InkDieExtPages.badColumnNum != null)
            {
                if (NFCFG.operationFlag == 0x10)
                {
                    tempIdx = 608;
                }
                else
                {
                    tempIdx = 256;
                }
                ISPHeader[tempIdx++] = InkDieExtPages.badColumnNum[0];
                ISPHeader[tempIdx++] = InkDieExtPages.badColumnNum[1];
                ISPHeader[tempIdx++] = InkDieExtPages.badColumnNum[2];
                ISPHeader[tempIdx++] = InkDieExtPages.badColumnNum[3];

                for (byte planeIdx = 0; planeIdx < 4; planeIdx++)
                {
                    for (int idx = 0; idx < InkDieExtPages.badColumnCtrlCode[planeIdx].Length; idx++)
                    {
                        ByteArray.SetU16(ISPHeader, tempIdx, (ushort)InkDieExtPages.badColumnCtrlCode[planeIdx][idx]);
                        tempIdx += 2;
                    }
                }
            }
            LogSystem.WriteLogFile(this.portMappingIdx, "[Done ] [GetISPHeader()]");
            return ISPHeader;
        }

        /// <summary>
        /// Big-endian words for the first numSlcBlk remap entries. slcRemapTable must have at least
        /// numSlcBlk entries.
        /// </summary>
        private Byte[] GetFTLSLCRemapTable()
        {
            Byte[] FTLSLCRemapTable = new Byte[FTLParameters.numSlcBlk * 2];
            for (int idx = 0; idx < this.FTLParameters.numSlcBlk; idx++)
            {
                FTLSLCRemapTable[idx * 2] = (byte)(InkDieExtPages.slcRemapTable[idx] >> 8);
                FTLSLCRemapTable[idx * 2 + 1] = (byte)(InkDieExtPages.slcRemapTable[idx]);
            }
            return FTLSLCRemapTable;
        }
        /// <summary>
        /// 64-byte area with 16 bytes per domain for two domains and the rest zero. Each domain
        /// gets a four-byte LBA count, two ink extension entries (block high, block low, page) and
        /// extension entries 2 and 3 from MultiDomainSettings. Both domains read the same ink die
        /// block.
        /// </summary>
        private Byte[] GetISPHeaderFTLArea(byte bootCodeIdx)
        {
            Byte[] GetISPHeaderFTLArea = new byte[64];
            int dataIdx = 0;

            for (byte domainIdx = 0; domainIdx < 2; domainIdx++)
            {
                UInt32 highAddr = MultiDomainSettings.numLBASecInDoman[domainIdx];
                ByteArray.SetU32(GetISPHeaderFTLArea, dataIdx, highAddr);
                dataIdx += 4;

                /* ExtPTable0 */
                int badBlkBlkIdx = mpBootBlkConfig.GetInkDieExtBlkIdx(bootCodeIdx);
                // Extension entry 0 points at the first ink die page (ordinal 0) of this boot set.
                byte badBlkIndexIdx = (byte)mpBootBlkConfig.GetInkDieExtPageIdx(bootCodeIdx, 0);

                GetISPHeaderFTLArea[dataIdx++] = (byte)(badBlkBlkIdx >> 8);
                GetISPHeaderFTLArea[dataIdx++] = (byte)(badBlkBlkIdx % 0x100);
                GetISPHeaderFTLArea[dataIdx++] = badBlkIndexIdx;

                /* ExtPTable1 */
                if (numOfDomain > 1)
                {
                    // The second entry uses ink die ordinal 1 only when more than one domain is
                    // configured.
                    badBlkBlkIdx = mpBootBlkConfig.GetInkDieExtBlkIdx(bootCodeIdx);
                    badBlkIndexIdx = (byte)mpBootBlkConfig.GetInkDieExtPageIdx(bootCodeIdx, 1);
                }
                else
                {
                    badBlkBlkIdx = UInt16.MaxValue;
                    badBlkIndexIdx = Byte.MaxValue;
                }
                GetISPHeaderFTLArea[dataIdx++] = (byte)(badBlkBlkIdx >> 8);
                GetISPHeaderFTLArea[dataIdx++] = (byte)(badBlkBlkIdx % 0x100);
                GetISPHeaderFTLArea[dataIdx++] = badBlkIndexIdx;

                /* FTL Table2 and FTL Table3 are stored in 2 separate pages */
                GetISPHeaderFTLArea[dataIdx++] = (byte)(MultiDomainSettings.extRealBlkInDoman[domainIdx][2] >> 8);
                // Entries 2 and 3 are taken as they stand, so they stay UInt16.MaxValue and 0xFF
                // unless changed after InitialFTLParameter.
                GetISPHeaderFTLArea[dataIdx++] = (byte)(MultiDomainSettings.extRealBlkInDoman[domainIdx][2]);
                GetISPHeaderFTLArea[dataIdx++] = (byte)(MultiDomainSettings.extRealPageInDoman[domainIdx][2]);
                GetISPHeaderFTLArea[dataIdx++] = (byte)(MultiDomainSettings.extRealBlkInDoman[domainIdx][3] >> 8);
                GetISPHeaderFTLArea[dataIdx++] = (byte)(MultiDomainSettings.extRealBlkInDoman[domainIdx][3]);
                GetISPHeaderFTLArea[dataIdx++] = (byte)(MultiDomainSettings.extRealPageInDoman[domainIdx][3]);
            }

            return GetISPHeaderFTLArea;
        }
        /// <summary>
        /// 32-byte flash area: ECC fields, a flag byte, clock and scramble, CE count, ECU length
        /// and maps, the bank code blocks of the set's pair, and the setting table page of the
        /// pair's even position.
        /// </summary>
        private Byte[] GetISPHeaderNFAreaData(int ispHeaderSetIdx)
        {
            Byte[] GetISPHeaderNFAreaData = new byte[32];
            GetISPHeaderNFAreaData[0] = NFCFG.eccCtrl;
            GetISPHeaderNFAreaData[1] = NFCFG.eccBitErrThr;
            if (NFCFG.enhanceDataOut == true)
            {
                // 0x80 flags enhanceDataOut.
                GetISPHeaderNFAreaData[2] = 0x80;
            }
            else
            {
                GetISPHeaderNFAreaData[2] = 0x00;
            }

            byte ConfigSetting;
            // Clock strings map to codes 0–6; any other string gets 0x01, the same as "12".
            switch (UISetting.ManufactureOption.nfIOClock)
            {
                case "6":
                    ConfigSetting = 0x00;
                    break;
                case "12":
                    ConfigSetting = 0x01;
                    break;
                case "20":
                    ConfigSetting = 0x02;
                    break;
                case "24":
                    ConfigSetting = 0x03;
                    break;
                case "30":
                    ConfigSetting = 0x04;
                    break;
                case "40":
                    ConfigSetting = 0x05;
                    break;
                case "48":
                    ConfigSetting = 0x06;
                    break;
                default:
                    ConfigSetting = 0x01;
                    break;
            }

            // Scramble goes into the high nibble and the clock code into the low one. Example:
            // scramble 1 and clock "24" give 0x13.
            GetISPHeaderNFAreaData[3] = (byte)((NFCFG.scramble << 4)|ConfigSetting);
            GetISPHeaderNFAreaData[4] = 0x08;
            GetISPHeaderNFAreaData[5] = 0x00;
            ByteArray.SetU32(GetISPHeaderNFAreaData, 6, 0x80000);
            GetISPHeaderNFAreaData[10] = NFCFG.ceCount;
            GetISPHeaderNFAreaData[11] = 0x80;
            GetISPHeaderNFAreaData[12] = 0x81;
            GetISPHeaderNFAreaData[13] = 0x82;
            GetISPHeaderNFAreaData[14] = 0x83;
            // ECU length from GetECULength, written as 16 bits at 15–16.
            ByteArray.SetU16(GetISPHeaderNFAreaData, 15, (UInt16)this.GetECULength());
            GetISPHeaderNFAreaData[17] = InkDieExtPages.ecuMap[0];
            GetISPHeaderNFAreaData[18] = InkDieExtPages.ecuMap[1];
            GetISPHeaderNFAreaData[19] = InkDieExtPages.ecuMap[2];
            GetISPHeaderNFAreaData[20] = InkDieExtPages.ecuMap[3];
            // Bank code blocks of both positions in the pair, at 21 and 23.
            ByteArray.SetU16(GetISPHeaderNFAreaData, 21, (UInt16)mpBootBlkConfig.GetBankCodeBlkIdx(ispHeaderSetIdx * 2));
            ByteArray.SetU16(GetISPHeaderNFAreaData, 23, (UInt16)mpBootBlkConfig.GetBankCodeBlkIdx((ispHeaderSetIdx * 2) + 1));
            GetISPHeaderNFAreaData[25] = GetNumberOfECU((byte)0);
            GetISPHeaderNFAreaData[26] = GetNumberOfECU((byte)1);
            GetISPHeaderNFAreaData[27] = GetNumberOfECU((byte)2);
            GetISPHeaderNFAreaData[28] = GetNumberOfECU((byte)3);
            // The setting page is read for the even position of the pair.
            GetISPHeaderNFAreaData[29] = mpBootBlkConfig.GetBootBlkSettingPageIdx((byte)(ispHeaderSetIdx * 2));
            return GetISPHeaderNFAreaData;
        }
        /// <summary>
        /// 352-byte USB area filled from MPInfoTable at fixed offsets: device descriptor 0, product
        /// 18, serial 66, manufacturer 132, inquiry 166, other 190, capacity 192, configuration
        /// descriptor 196 (128 bytes) and a serial-method flag at 324. Each fragment must fit
        /// before the next offset, or the next copy overwrites its tail.
        /// </summary>
        private Byte[] GetISPHeaderUSBDescrArea()
        {
            Byte[] GetISPHeaderUSBDescrArea = new byte[352];
            Byte[] tempData = null;
            MPInfoTable mpInfoTable = new MPInfoTable();
            mpInfoTable.GalnotoIO = GalnotoIO;
            mpInfoTable.NFCFG = NFCFG;
            mpInfoTable.serialNumberFinal = this.serialNumberFinal;
            int dataFillStartIdx = 0;
            mpInfoTable.GetUsbDeviceDescriptor(ref tempData);
            Array.Copy(tempData, 0, GetISPHeaderUSBDescrArea, dataFillStartIdx, tempData.Length);

            dataFillStartIdx = 18;
            mpInfoTable.GetUsbProductString(ref tempData);
            Array.Copy(tempData, 0, GetISPHeaderUSBDescrArea, dataFillStartIdx, tempData.Length);

            dataFillStartIdx = 66;
            mpInfoTable.GetUsbSerialNumberString(ref tempData);
            Array.Copy(tempData, 0, GetISPHeaderUSBDescrArea, dataFillStartIdx, tempData.Length);

            dataFillStartIdx = 132;
            mpInfoTable.GetUsbManufactorerString(ref tempData);
            Array.Copy(tempData, 0, GetISPHeaderUSBDescrArea, dataFillStartIdx, tempData.Length);

            dataFillStartIdx = 166;
            mpInfoTable.GetUsbInquiryData(ref tempData);
            Array.Copy(tempData, 0, GetISPHeaderUSBDescrArea, dataFillStartIdx, tempData.Length);

            dataFillStartIdx = 190;
            mpInfoTable.GetUsbOtherString(ref tempData);
            Array.Copy(tempData, 0, GetISPHeaderUSBDescrArea, dataFillStartIdx, tempData.Length);

            dataFillStartIdx = 192;
            ByteArray.SetU32(GetISPHeaderUSBDescrArea, dataFillStartIdx, FTLParameters.usbNormalAreaCapacity);

            dataFillStartIdx = 196;
            mpInfoTable.GetUSBConfigDescriptor(ref tempData);
            // Exactly 128 bytes are copied, so the descriptor must be at least 128 bytes long.
            Array.Copy(tempData, 0, GetISPHeaderUSBDescrArea, dataFillStartIdx, 128);

            dataFillStartIdx = 324;

            // The flag is 1 only for serial number method 3.
            if(UISetting.USBOption.serialNumberGenerateMethodIdx == 3)
            {                
                GetISPHeaderUSBDescrArea[dataFillStartIdx] = 0x01;
            }
            else
            {
                GetISPHeaderUSBDescrArea[dataFillStartIdx] = 0x00;
            }

            return GetISPHeaderUSBDescrArea;
        }
        /// <summary>
        /// Length = 1024 or 2048 (by bit 0x10 of eccCtrl) + an entry picked by the low nibble + 4.
        /// Example: eccCtrl 0x13 gives 2048 + 84 + 4 = 2136. A low nibble above 9 lies outside the
        /// ten-entry table and throws.
        /// </summary>
        private int GetECULength()
        {
            byte ECCSocketSize = 4;
            byte[] ECCTypeLength = new byte[10];
            int ETRSocketSize = 0;

            ECCTypeLength[0] = 60;
            ECCTypeLength[1] = 76;
            ECCTypeLength[2] = 80;
            ECCTypeLength[3] = 84;
            ECCTypeLength[4] = 90;
            ECCTypeLength[5] = 92 + 6;
            ECCTypeLength[6] = 94 + 12;
            ECCTypeLength[7] = 96 + 18;
            ECCTypeLength[8] = 118 - 2;
            ECCTypeLength[9] = 120;

            if ((NFCFG.eccCtrl & 0x10) == 0x00)
            {
                ETRSocketSize = 1024;
            }
            else
            {
                ETRSocketSize = 2048;
            }

            return (ETRSocketSize + ECCTypeLength[NFCFG.eccCtrl & 0x0F] + ECCSocketSize);
        }
        /// <summary>
        /// 32-byte MP info: version bytes, the current date as four bytes, vendor and type codes,
        /// seven ID bytes, the internal version, the domain, the manufacture table block, up to
        /// five page indices at 26–30, and raBlkOffset at 31.
        /// </summary>
        private Byte[] GetISPHeaderMPInfoArea()
        {
            Byte[] GetISPHeaderMPInfoArea = new byte[32];
            GetISPHeaderMPInfoArea[0] = CommonSetting.CommonSetting.MP_MAIN_VERSION; //MP_INFOR
            ByteArray.SetU16(GetISPHeaderMPInfoArea, 1, CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION);

            // Byte 3 gets the first two digits of the four-digit year and byte 4 the last two,
            // each parsed as a decimal number; bytes 5–6 hold month and day.
            string fullYear = System.DateTime.Now.ToString("yyyy");
            string year = String.Format("{0:d}{1:d}", fullYear[0], fullYear[1]);
            GetISPHeaderMPInfoArea[3] = byte.Parse(year);
            GetISPHeaderMPInfoArea[4] = byte.Parse(System.DateTime.Now.ToString("yy"));
            GetISPHeaderMPInfoArea[5] = byte.Parse(System.DateTime.Now.ToString("MM"));
            GetISPHeaderMPInfoArea[6] = byte.Parse(System.DateTime.Now.ToString("dd"));
            // Six known vendor strings map to 0x00–0x05, and any other string becomes 0x99.
            switch (NFCFG.vendor)
            {
                case "Sandisk":
                    GetISPHeaderMPInfoArea[7] = 0x00;
                    break;
                case "Toshiba":
                    GetISPHeaderMPInfoArea[7] = 0x01;
                    break;
                case "Intel":
                    GetISPHeaderMPInfoArea[7] = 0x02;
                    break;
                case "Micron":
                    GetISPHeaderMPInfoArea[7] = 0x03;
                    break;
                case "Samsung":
                    GetISPHeaderMPInfoArea[7] = 0x04;
                    break;
                case "Hynix":
                    GetISPHeaderMPInfoArea[7] = 0x05;
                    break;
                default:
                    GetISPHeaderMPInfoArea[7] = 0x99;
                    break;
            }
            // SLC, MLC and TLC map to 0–2, and anything else to 3.
            switch (NFCFG.type)
            {
                case "SLC":
                    GetISPHeaderMPInfoArea[8] = 0x00;
                    break;
                case "MLC":
                    GetISPHeaderMPInfoArea[8] = 0x01;
                    break;
                case "TLC":
                    GetISPHeaderMPInfoArea[8] = 0x02;
                    break;
                default:
                    GetISPHeaderMPInfoArea[8] = 0x03;
                    break;
            }
            // NFCFG.id needs at least seven bytes.
            GetISPHeaderMPInfoArea[9] = NFCFG.id[0];
            GetISPHeaderMPInfoArea[10] = NFCFG.id[1];
            GetISPHeaderMPInfoArea[11] = NFCFG.id[2];
            GetISPHeaderMPInfoArea[12] = NFCFG.id[3];
            GetISPHeaderMPInfoArea[13] = NFCFG.id[4];
            GetISPHeaderMPInfoArea[14] = NFCFG.id[5];
            GetISPHeaderMPInfoArea[15] = NFCFG.id[6];

            ByteArray.SetU16(GetISPHeaderMPInfoArea, 20, (UInt16)CommonSetting.CommonSetting.MP_VER_INTERN);
            GetISPHeaderMPInfoArea[22] = domainIdx;
            GetISPHeaderMPInfoArea[23] = CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION;
            ByteArray.SetU16(GetISPHeaderMPInfoArea, 24, (UInt16)manufactureClass.GetTableBlkIdx());
            // AllocateMTableValidPageList keeps at most five pages, which fit exactly into 26–30
            // before raBlkOffset at 31.
            List<byte> tableDestValidPageList = manufactureClass.GettableDestValidPageList();
            for (byte idx = 0; idx < tableDestValidPageList.Count; idx++)
            {
                GetISPHeaderMPInfoArea[26 + idx] = tableDestValidPageList[idx];
            }

            GetISPHeaderMPInfoArea[31] = NFCFG.raBlkOffset;
            return GetISPHeaderMPInfoArea;
        }
        private Boolean SetupBootBlkSetting()
        {
            Boolean isAccpect = true;
            if (mpBootBlkConfig.GetNumOfBootBlk() < 1)
            {
            }
            return isAccpect;
        }
        /// <summary>
        /// Consistency check run before writing. Each SLC remap entry, each boot block that maps
        /// into the remapped range, each dummy block in use and the manufacture table block must
        /// appear in ftlTable.badBlkTable. The first missing block is logged with its index, sets
        /// D_ERR_FATAL and makes the method return false.
        /// </summary>
        public Boolean Checking_BBT()
        {
            LogSystem.WriteLogFile(this.portMappingIdx, "[Enter] [Checking_BBT()]");
            Boolean Checking_BBT;
            // Linear search per entry: 56 remap entries against a table of n blocks take up to 56
            // × n comparisons.
            for (int slcIdx = 0; slcIdx < FTLParameters.numSlcBlk; slcIdx++)
            {
                Checking_BBT = false;
                for (int badBlkTableCount = 0; badBlkTableCount < ftlTable.badBlkTable.Count; badBlkTableCount++)
                {
                    if (InkDieExtPages.slcRemapTable[slcIdx] == ftlTable.badBlkTable[badBlkTableCount])
                    {
                        Checking_BBT = true;
                        break;
                    }
                }
                if (!Checking_BBT)
                {
                    LogSystem.WriteLogFile(this.portMappingIdx, "[ERR] [FATAL] [Checking_BBT()] [SLC Remap Block Idx:" + (InkDieExtPages.slcRemapTable[slcIdx]) + "] ");
                    errCode = (int)ERROR_CODE.D_ERR_FATAL;
                    return false;
                }
            }

            for (byte bootBlkIdx = 0; bootBlkIdx < mpBootBlkConfig.GetNumOfBootBlk(); bootBlkIdx++)
            {
                // Boot blocks are physical, so each is first converted to a remapped index. Blocks
                // that map to UInt16.MaxValue, or at or past numTotalBlk after trimming, are
                // skipped.
                int remapedBlkIdx = NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), mpBootBlkConfig.GetBootBlkBlkIdx(bootBlkIdx));
                if ((remapedBlkIdx != UInt16.MaxValue) && (remapedBlkIdx < FTLParameters.numTotalBlk))
                {
                    Checking_BBT = false;
                    for (int badBlkTableCount = 0; badBlkTableCount < ftlTable.badBlkTable.Count; badBlkTableCount++)
                    {
                        if (remapedBlkIdx == ftlTable.badBlkTable[badBlkTableCount])
                        {
                            Checking_BBT = true;
                            break;
                        }
                    }
                    if (!Checking_BBT)
                    {
                        LogSystem.WriteLogFile(this.portMappingIdx, "[ERR] [FATAL] [Checking_BBT()] [Boot Block Remap Idx:" + (remapedBlkIdx) + " Phy: " + (mpBootBlkConfig.GetBootBlkBlkIdx(bootBlkIdx)) + "] ");
                        errCode = (int)ERROR_CODE.D_ERR_FATAL;
                        return false;
                    }
                }
            }

            for (int dummyBlkIdx = 0; dummyBlkIdx < InkDieExtPages.dummyBlks.Length; dummyBlkIdx++)
            {
                Checking_BBT = false;
                // Slots left at UInt16.MaxValue are unused and skipped.
                if (InkDieExtPages.dummyBlks[dummyBlkIdx] != UInt16.MaxValue)
                {
                    for (int badBlkTableCount = 0; badBlkTableCount < ftlTable.badBlkTable.Count; badBlkTableCount++)
                    {
                        if (NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), InkDieExtPages.dummyBlks[dummyBlkIdx]) == ftlTable.badBlkTable[badBlkTableCount])
                        {
                            Checking_BBT = true;
                            break;
                        }
                    }
                    if (!Checking_BBT)
                    {
                        LogSystem.WriteLogFile(this.portMappingIdx, "[ERR] [FATAL] [Checking_BBT()] [Dummy Block Idx:" + (NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), InkDieExtPages.dummyBlks[dummyBlkIdx])) + " Phy: " + (InkDieExtPages.dummyBlks[dummyBlkIdx]) + "] ");
                        errCode = (int)ERROR_CODE.D_ERR_FATAL;
                        return false;
                    }
                }
            }

            // The manufacture block is checked too. It is a real index, converted like the boot
            // blocks but with no skip for out-of-range results.
            Checking_BBT = false;
            for (int badBlkTableCount = 0; badBlkTableCount < ftlTable.badBlkTable.Count; badBlkTableCount++)
            {
                if (NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), manufactureClass.GetTableBlkIdx()) == ftlTable.badBlkTable[badBlkTableCount])
                {
                    Checking_BBT = true;
                    break;
                }
            }
            if (!Checking_BBT)
            {
                LogSystem.WriteLogFile(this.portMappingIdx, "[ERR] [FATAL] [Checking_BBT()] [Manufacture Block Idx:" + (NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), manufactureClass.GetTableBlkIdx())) + " Phy: " + (manufactureClass.GetTableBlkIdx()) + "] ");
                errCode = (int)ERROR_CODE.D_ERR_FATAL;
                return false;
            }            
            LogSystem.WriteLogFile(this.portMappingIdx, "[Done] [Checking_BBT()]");
            return true;
        }
        /// <summary>
        /// Compares every pair of the first numSlcBlk remap entries and fails with D_ERR_FATAL on
        /// any repeat. With 56 entries that is 56 × 55 = 3080 comparisons.
        /// </summary>
        public Boolean Checking_SLCRemapTable()
        {
            LogSystem.WriteLogFile(this.portMappingIdx, "[Enter] [Checking_BBT()]");
            for (int preBlkIdx = 0; preBlkIdx < FTLParameters.numSlcBlk; preBlkIdx++)
            {
                for (int postBlkIdx = 0; postBlkIdx < FTLParameters.numSlcBlk; postBlkIdx++)
                {
                    if (preBlkIdx == postBlkIdx)
                    {
                        continue;
                    }
                    if (InkDieExtPages.slcRemapTable[preBlkIdx] == InkDieExtPages.slcRemapTable[postBlkIdx])
                    {
                        LogSystem.WriteLogFile(this.portMappingIdx, "[ERR] [FATAL] [Checking_SLCRemapTable()] [SLC Remap Block Idx:" + (InkDieExtPages.slcRemapTable[preBlkIdx]) + "] ");
                        errCode = (int)ERROR_CODE.D_ERR_FATAL;
                        return false;
                    }
                }
            }
            LogSystem.WriteLogFile(this.portMappingIdx, "[Done ] [Checking_BBT()]");
            return true;
        }
        /// <summary>
        /// Shape of the XML log and of the clone. XmlSerializer writes its public fields, so
        /// MultiDomainSettings and the boot config's private fields (SLC page list, checksum,
        /// loaded hlf arrays) are not saved.
        /// </summary>
        [Serializable]
        public struct XMLLogTableFormat
        {
            public byte tableVersion;
            public byte tableType;
            public FTLParameter ftlParameter;
            public FTLTable ftlTable;
            public InkDieExtPage inkDieExtPage;
            public FTLNFBlkPageCfg ftlNFBlkPageCfg;
            public List<MPBootBlkConfg.BootBlkFiles> bootBlkFiles;
            public int manufactureBlkIdx;
            public List<byte> tableDestValidPageList;
        };
        /// <summary>
        /// Struct copies keep references to the live lists and arrays, so the snapshot only becomes
        /// fixed once it is serialized.
        /// </summary>
        private XMLLogTableFormat GetXMLLogData()
        {
            byte tableVerAppend = 1;
            XMLLogTableFormat xmlTable = new XMLLogTableFormat
            {
                tableVersion = tableVerAppend,
                ftlParameter = FTLParameters,
                ftlTable = ftlTable,
                inkDieExtPage = InkDieExtPages,
                ftlNFBlkPageCfg = ftlNFBlkPageCfg,
                bootBlkFiles = mpBootBlkConfig.bootBlkFiles,
                manufactureBlkIdx = manufactureClass.GetTableBlkIdx(),
                tableDestValidPageList = manufactureClass.GettableDestValidPageList()
            };
            return xmlTable;
        }
        /// <summary>
        /// Restores the saved tables into the current object. mpBootBlkConfig and manufactureClass
        /// must already exist, and the manufacture page list is cleared before the saved pages are
        /// added back.
        /// </summary>
        private void DeXMLLogDataIntoClass(XMLLogTableFormat xmlLogTableFormat)
        {
            FTLParameters = xmlLogTableFormat.ftlParameter;
            ftlTable = xmlLogTableFormat.ftlTable;
            InkDieExtPages = xmlLogTableFormat.inkDieExtPage;
            mpBootBlkConfig.bootBlkFiles = xmlLogTableFormat.bootBlkFiles;
            ftlNFBlkPageCfg = xmlLogTableFormat.ftlNFBlkPageCfg;
            manufactureClass.SetTableBlkIdx(xmlLogTableFormat.manufactureBlkIdx);
            manufactureClass.ClearTableDestValidPageList();
            for (byte idx = 0; idx < xmlLogTableFormat.tableDestValidPageList.Count; idx++)
            {
                manufactureClass.SetTableDestValidPageList(xmlLogTableFormat.tableDestValidPageList[idx]);
            }
        }
        /// <summary>
        /// Serializes the current tables into a new memory stream left positioned at its end;
        /// DeClone rewinds it before reading.
        /// </summary>
        public MemoryStream GetClone()
        {
            XmlSerializer xmlSerle = new XmlSerializer(typeof(XMLLogTableFormat));
            XMLLogTableFormat xmlLogDataFormated = GetXMLLogData();
            MemoryStream xmlLogDataStream = new MemoryStream();
            xmlSerle.Serialize(xmlLogDataStream, xmlLogDataFormated);
            return xmlLogDataStream;
        }
        /// <summary>
        /// Restores a stream made by GetClone, rewinding it first and closing it afterwards, so
        /// each clone stream can be restored only once.
        /// </summary>
        public void DeClone(MemoryStream stream)
        {
            XmlSerializer xmlSerle = new XmlSerializer(typeof(XMLLogTableFormat));
            stream.Seek(0, SeekOrigin.Begin);
            XMLLogTableFormat readXLOFmat = (XMLLogTableFormat)xmlSerle.Deserialize(stream);
            stream.Close();
            DeXMLLogDataIntoClass(readXLOFmat);
        }

        /// <summary>
        /// Writes the same XML snapshot to a file, and only in engineering mode. Example:
        /// portMappingIdx 0 and ceIdx 1 with the port folder give Log, Port01,
        /// XML_Log_Table_Port1_CE1.xml under the application folder. Missing folders are created.
        /// </summary>
        public void WriteXMLLogFile(byte ceIdx,Boolean isPortDirectoryPath)
        {

            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                String path = (String.Format("{0}" + "\\" + "Log" + "\\", Application.StartupPath));
                if (isPortDirectoryPath)
                {
                    path += String.Format("Port{0:00}", (this.portMappingIdx + 1));
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    path = path + "\\" + "XML_Log_Table_Port" + (this.portMappingIdx + 1) + "_CE" + ceIdx + ".xml";
                }
                else
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    path = path + "\\" + "XML_Log_Table " + "_CE" + ceIdx + ".xml";
                }
                XmlSerializer xmlSerle = new XmlSerializer(typeof(XMLLogTableFormat));
                XMLLogTableFormat xmlLogDataFormated = GetXMLLogData();
                TextWriter textWriter = new StreamWriter(path);
                xmlSerle.Serialize(textWriter, xmlLogDataFormated);
                textWriter.Close();
            }

        }
        /// <summary>
        /// Loads a file written by WriteXMLLogFile into the current object. Exceptions from opening
        /// or parsing propagate, so a true result only means none was thrown.
        /// </summary>
        public Boolean Load_XMLLogFile(String sortingLogFilePath)
        {
            Boolean isAccpect = true;
            FileStream fs;
            fs = new FileStream(sortingLogFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);    // [NOTE] the FileShare parameter is important for right allocated data. Set FileShare is needed for allowing multi logger access the same File.


            XmlSerializer xmlSerle = new XmlSerializer(typeof(XMLLogTableFormat));
            XMLLogTableFormat xmlLogDataFormat = (XMLLogTableFormat)xmlSerle.Deserialize(fs);

            fs.Close();

            DeXMLLogDataIntoClass(xmlLogDataFormat);
            return isAccpect;
        }
        /// <summary>
        /// Engineering-mode text dump of capacity, flash config, FTL parameters, boot layout, bad
        /// blocks, page maps, remap tables, domains and bad columns. It writes to a per-port or
        /// shared file named with domainIdx. Any exception while writing is swallowed, so a failed
        /// dump leaves a partial file or none.
        /// </summary>
        public void WriteFTLLogFile(byte domainIdx,Boolean isPortDirectoryPath)
        {
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                string modeStr = "";
                if (isPortDirectoryPath)
                {
                    modeStr = string.Format(Application.StartupPath + "\\" + "Log" + "\\" + "Port{0:00}", (this.portMappingIdx + 1));
                    if (!System.IO.Directory.Exists(modeStr))
                    {
                        System.IO.Directory.CreateDirectory(modeStr);
                    }
                    modeStr = modeStr + "\\" + "FTLParameter_Port " + (this.portMappingIdx + 1) + "_Domain" + domainIdx + ".txt";
                }
                else
                {
                    modeStr = string.Format(Application.StartupPath + "\\" + "Log" + "\\");
                    if (!System.IO.Directory.Exists(modeStr))
                    {
                        System.IO.Directory.CreateDirectory(modeStr);
                    }
                    modeStr = modeStr + "\\" + "FTLParameter_Port_Domain" + domainIdx + ".txt";
                }

                try
                {


                    StreamWriter resultFileStream = new StreamWriter(modeStr);

                    resultFileStream.WriteLine("-----Basic Infomation-----");
                    resultFileStream.WriteLine("Sorting Tool Version=" + CommonSetting.CommonSetting.MP_VER_INTERN);
                    resultFileStream.WriteLine("Max Capacity=" + GetFTLCapacity());
                    resultFileStream.WriteLine("Disk Capacity=" + FTLParameters.usbNormalAreaCapacity);
                    resultFileStream.WriteLine("Sorting ECC Limit=" + UISetting.ManufactureOption.eccLimit);



                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----Nand Flash Config-----");
                    if (NFCFG.operationFlag == 0x10)
                    {
                        resultFileStream.WriteLine("NAND Flash Type: TLC Type");
                    }
                    else
                    {
                        resultFileStream.WriteLine("NAND Flash Type: MLC Type");
                    }
                    resultFileStream.WriteLine("CECount=" + NFCFG.ceCount);
                    resultFileStream.WriteLine("DieCountPerCE=" + NFCFG.dieCountPerCE);
                    resultFileStream.WriteLine("PhysicalPlaneCountPerDie=" + NFCFG.phyPlaneCountPerDie);
                    resultFileStream.WriteLine("BlkNumPerDie=" + NFCFG.blkNumPerDie);



                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----FTL Parameter-----");
                    resultFileStream.WriteLine("NumSecotrPage=" + FTLParameters.numSecotrPage);
                    resultFileStream.WriteLine("IsBypassEraseStatus=" + FTLParameters.isBypassEraseStatus);
                    resultFileStream.WriteLine("NumPageBlk=" + FTLParameters.numPageBlk);
                    resultFileStream.WriteLine("NumPageRBlk=" + FTLParameters.numPageRBlk);
                    resultFileStream.WriteLine("NumPageTlc=" + FTLParameters.numPageTlc);
                    resultFileStream.WriteLine("NumTotalBlk=" + FTLParameters.numTotalBlk);
                    resultFileStream.WriteLine("NumSysBlk=" + FTLParameters.numSysBlk);
                    resultFileStream.WriteLine("NumSlcBlk=" + FTLParameters.numSlcBlk);
                    resultFileStream.WriteLine("SysBlkStart=" + FTLParameters.sysBlkStart);
                    resultFileStream.WriteLine("SysBlkEnd=" + FTLParameters.sysBlkEnd);
                    resultFileStream.WriteLine("NumLogTable=" + FTLParameters.numLogTable);
                    resultFileStream.WriteLine("NumLogBlkPerLogTable=" + FTLParameters.numLogBlkPerLogTable);
                    resultFileStream.WriteLine("LogBlkStart=" + FTLParameters.logBlkStart);
                    resultFileStream.WriteLine("NumSlcBlkPerLogTable=" + FTLParameters.numSlcBlkPerLogTable);
                    resultFileStream.WriteLine("TlcBlkStart=" + FTLParameters.tlcBlkStart);
                    resultFileStream.WriteLine("BadBlkMarginInSys=" + FTLParameters.badBlkMarginInSys);
                    resultFileStream.WriteLine("BadBlkMarginInLog=" + FTLParameters.badBlkMarginInLog);
                    resultFileStream.WriteLine("BadBlkMarginInTlc=" + FTLParameters.badBlkMarginInTlc);
                    resultFileStream.WriteLine("NumTlcBlkForCapacity=" + FTLParameters.numTlcBlkForCapacity);
                    resultFileStream.WriteLine("NumPagePerTable=" + FTLParameters.numPagePerTable);
                    resultFileStream.WriteLine("NumSecPerPagePerTable=" + FTLParameters.numSecPerPagePerTable);
                    resultFileStream.WriteLine("NumEvenPhyBlk=" + FTLParameters.numEvenPhyBlk);
                    resultFileStream.WriteLine("NumOddPhyBlk=" + FTLParameters.numOddPhyBlk);



                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----MP Boot Block Settings-----");
                    // The boot block summary reads list position 0 only.
                    resultFileStream.WriteLine("BadBlkTableRealBlk[0]=" + mpBootBlkConfig.GetBBTBlkIdx(0));
                    resultFileStream.WriteLine("BadBlkTableLogicalPage=" + GetBadBlkTableLogicalPageIdx(0));
                    resultFileStream.WriteLine("InkDieExtRealBlk[0]=" + mpBootBlkConfig.GetInkDieExtBlkIdx(0));
                    resultFileStream.WriteLine("InkDieExtPhyPage[0]=" + mpBootBlkConfig.GetInkDieExtPageIdx(0, 0));


                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----Bad Block Table-----");
                    resultFileStream.WriteLine("Bad Block Count:" + ftlTable.badBlkTable.Count);
                    for (int idx = 0; idx < ftlTable.badBlkTable.Count; idx++)
                    {
                        if (idx % 16 == 0)
                        {
                            resultFileStream.WriteLine("");
                        }
                        string tmpStr = String.Format("{0:0000}", ftlTable.badBlkTable[idx]);
                        resultFileStream.Write(tmpStr + "  ");
                    }
                    resultFileStream.WriteLine("");

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----Real Bad Block Index----- ( Not Correct in Even/Odd Blk All Broken Mode)");

                    // Lists the bad blocks other than the first boot set's bad table and ink die
                    // blocks and the SLC remap entries, 16 per line.
                    Boolean writeRealBadBlkIndex = false;
                    int writeRealBadBlkIndexCount = 0;
                    for (int idx = 0; idx < ftlTable.badBlkTable.Count; idx++)
                    {
                        writeRealBadBlkIndex = true;
                        if (ftlTable.badBlkTable[idx] == mpBootBlkConfig.GetBBTBlkIdx(0))
                        {
                            writeRealBadBlkIndex = false;
                        }
                        else if (ftlTable.badBlkTable[idx] == mpBootBlkConfig.GetInkDieExtBlkIdx(0))
                        {
                            writeRealBadBlkIndex = false;
                        }
                        else
                        {
                            for (int idxInner = 0; idxInner < FTLParameters.numSlcBlk; idxInner++)
                            {
                                if (ftlTable.badBlkTable[idx] == InkDieExtPages.slcRemapTable[idxInner])
                                {
                                    writeRealBadBlkIndex = false;
                                    break;
                                }
                            }
                            if (writeRealBadBlkIndex)
                            {
                                if (writeRealBadBlkIndexCount % 16 == 0)
                                {
                                    resultFileStream.WriteLine("");
                                }
                                writeRealBadBlkIndexCount++;
                                string tmpStr = String.Format("{0:0000}", ftlTable.badBlkTable[idx]);
                                resultFileStream.Write(tmpStr + "  ");
                            }
                        }
                    }

                    resultFileStream.WriteLine("");

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("----- ISP Remapping Table -----");
                    // Same 64-byte remap table as the ISP header for list position 0, printed as
                    // decimal numbers.
                    byte[] inndData = mpBootBlkConfig.GetISPRemappingTable(0);
                    for (byte idx = 0; idx < inndData.Length; idx++)
                    {
                        if (idx % 16 == 0)
                        {
                            resultFileStream.WriteLine("");
                        }
                        string tmpStr = String.Format("{0:0000}", inndData[idx]);
                        resultFileStream.Write(tmpStr + "  ");
                    }
                    resultFileStream.WriteLine("");

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----Ink Die Extension Page-----");
                    resultFileStream.WriteLine(String.Format("gwDummyBlock[0] (Physical Idx)=" + InkDieExtPages.dummyBlks[0]));
                    resultFileStream.WriteLine(String.Format("gwDummyBlock[1] (Physical Idx)=" + InkDieExtPages.dummyBlks[1]));
                    resultFileStream.WriteLine(String.Format("gwDummyBlock[2] (Physical Idx)=" + InkDieExtPages.dummyBlks[2]));
                    resultFileStream.WriteLine(String.Format("gwDummyBlock[3] (Physical Idx)=" + InkDieExtPages.dummyBlks[3]));
                    resultFileStream.WriteLine(String.Format("gwDummyBlock[4] (Physical Idx)=" + InkDieExtPages.dummyBlks[4]));
                    resultFileStream.WriteLine(String.Format("gwDummyBlock[5] (Physical Idx)=" + InkDieExtPages.dummyBlks[5]));
                    resultFileStream.WriteLine(String.Format("ECU Map [0]= 0x{0:X}", InkDieExtPages.ecuMap[0]));
                    resultFileStream.WriteLine(String.Format("ECU Map [1]= 0x{0:X}", InkDieExtPages.ecuMap[1]));
                    resultFileStream.WriteLine(String.Format("ECU Map [2]= 0x{0:X}", InkDieExtPages.ecuMap[2]));
                    resultFileStream.WriteLine(String.Format("ECU Map [3]= 0x{0:X}", InkDieExtPages.ecuMap[3]));
                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("ECU Count [0]= " + GetNumberOfECU(0));
                    resultFileStream.WriteLine("ECU Count [1]= " + GetNumberOfECU(1));
                    resultFileStream.WriteLine("ECU Count [2]= " + GetNumberOfECU(2));
                    resultFileStream.WriteLine("ECU Count [3]= " + GetNumberOfECU(3));
                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine(String.Format("NFInkMode= 0x{0:X}", InkDieExtPages.nfInkMode));

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("");
                    // Kept SLC pages are printed as numbers, and dropped pages as blank columns to
                    // keep the 16-per-line grid.
                    resultFileStream.WriteLine("-----SLC Page Remapping (Valid Pages)-----");
                    resultFileStream.WriteLine("SLCPageCount=" + GetSLCDelPageCnt());
                    for (int idx = 0; idx < ftlNFBlkPageCfg.slcPageStatus.Length; idx++)
                    {
                        if (idx % 16 == 0)
                        {
                            resultFileStream.WriteLine("");
                        }
                        if (ftlNFBlkPageCfg.slcPageStatus[idx] == false)
                        {
                            string tmpStr = String.Format("{0:0000}", idx);
                            resultFileStream.Write(tmpStr + "  ");
                        }
                        else
                        {
                            resultFileStream.Write("      ");
                        }

                    }
                    resultFileStream.WriteLine("");

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----TLC Page Remapping (Valid Pages)-----");
                    resultFileStream.WriteLine("TLC Delete Page Count=" + GetTLCDelPageCnt());
                    UInt32 tmpValw = 0;
                    if ((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) == (byte)InkModeGroup.USE_SLC_PAGE)
                    {
                        if (NFCFG.operationFlag == 0x10)
                        {
                            tmpValw = NFCFG.slcPageNumPerBlk;
                        }
                        else
                        {
                            tmpValw = NFCFG.normalPageNumPerBlk;
                        }
                    }
                    else
                    {
                        tmpValw = NFCFG.normalPageNumPerBlk;
                    }
                    // The loop bound is slcPageNumPerBlk only for operationFlag 0x10 in SLC mode,
                    // otherwise normalPageNumPerBlk; normalPageStatus must be at least that long.
                    for (int idx = 0; idx < tmpValw; idx++)
                    {
                        if (idx % 16 == 0)
                        {
                            resultFileStream.WriteLine("");
                        }
                        if (ftlNFBlkPageCfg.normalPageStatus[idx] == false)
                        {
                            string tmpStr = String.Format("{0:0000}", idx);
                            resultFileStream.Write(tmpStr + "  ");
                        }
                        else
                        {
                            resultFileStream.Write("      ");
                        }

                    }
                    resultFileStream.WriteLine("");

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----SLC Remap Table-----");
                    for (int idx = 0; idx < FTLParameters.numSlcBlk; idx++)
                    {
                        if (idx % 16 == 0)
                        {
                            resultFileStream.WriteLine("");
                        }
                        string tmpStr = String.Format("{0:0000}", InkDieExtPages.slcRemapTable[idx]);
                        resultFileStream.Write(tmpStr + "  ");
                    }
                    resultFileStream.WriteLine("");

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----Multi-Domain Setting-----");
                    for (byte domidx = 0; domidx < MultiDomainSettings.numLBASecInDoman.Length; domidx++)
                    {
                        resultFileStream.WriteLine("numLBASecInDoman" + domidx + "= " + MultiDomainSettings.numLBASecInDoman[domidx]);
                        resultFileStream.WriteLine("gwD0ExtBlk[0]=" + MultiDomainSettings.extRealBlkInDoman[domidx][0]);
                        resultFileStream.WriteLine("gbD0ExtPage[0]=" + MultiDomainSettings.extRealPageInDoman[domidx][0]);
                        resultFileStream.WriteLine("gwD0ExtBlk[1]=" + MultiDomainSettings.extRealBlkInDoman[domidx][1]);
                        resultFileStream.WriteLine("gbD0ExtPage[1]=" + MultiDomainSettings.extRealPageInDoman[domidx][1]);
                        resultFileStream.WriteLine("gwD0ExtBlk[2]=" + MultiDomainSettings.extRealBlkInDoman[domidx][2]);
                        resultFileStream.WriteLine("gbD0ExtPage[2]=" + MultiDomainSettings.extRealPageInDoman[domidx][2]);
                        resultFileStream.WriteLine("gwD0ExtBlk[3]=" + MultiDomainSettings.extRealBlkInDoman[domidx][3]);
                        resultFileStream.WriteLine("gbD0ExtPage[3]=" + MultiDomainSettings.extRealPageInDoman[domidx][3]);
                        resultFileStream.WriteLine("");
                        resultFileStream.WriteLine("");
                    }

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----NEW MP Boot Block Settings----- (All Physical Index)");
                    resultFileStream.WriteLine("Total Number Of Boot Block= " + mpBootBlkConfig.GetNumOfBootBlk());
                    for (byte bootBlkIdx = 0; bootBlkIdx < mpBootBlkConfig.GetNumOfBootBlk(); bootBlkIdx++)
                    {
                        int tempBlkIdx = mpBootBlkConfig.GetBootBlkBlkIdx(bootBlkIdx);
                        resultFileStream.WriteLine("Boot Block Index= " + tempBlkIdx);
                    }
                    resultFileStream.WriteLine("\n");
                    for (byte bootBlkIdx = 0; bootBlkIdx < mpBootBlkConfig.GetNumOfBootBlk(); bootBlkIdx++)
                    {
                        int tempBlkIdx = mpBootBlkConfig.GetBootBlkBlkIdx(bootBlkIdx);
                        resultFileStream.WriteLine("\nBoot Block Index= " + tempBlkIdx);
                        for (int pageIdx = 0; pageIdx < mpBootBlkConfig.GetBootBlkPageIndex(); pageIdx++)
                        {
                            byte tempPageTypeIdx = mpBootBlkConfig.GetTypeOfPageIdx(bootBlkIdx, pageIdx);
                            // Only the listed roles produce a line; DUMMY, VALID_PAGE and
                            // DO_NOT_PROGRAM pages print nothing.
                            switch (mpBootBlkConfig.GetBootBlkPageType(bootBlkIdx, pageIdx))
                            {
                                case MPBootBlkConfg.PageTypeFormat.ISP_HEADER:
                                    resultFileStream.WriteLine("Page: " + pageIdx + " " + MPParameter.MPBootBlkConfg.PageTypeFormat.ISP_HEADER.ToString());
                                    break;
                                case MPBootBlkConfg.PageTypeFormat.COMMON_CODE:
                                    resultFileStream.WriteLine("Page: " + pageIdx + " " + MPParameter.MPBootBlkConfg.PageTypeFormat.COMMON_CODE.ToString() + "[" + tempPageTypeIdx + "]");
                                    break;
                                case MPBootBlkConfg.PageTypeFormat.BANK_CODE:
                                    resultFileStream.WriteLine("Page: " + pageIdx + " " + MPParameter.MPBootBlkConfg.PageTypeFormat.BANK_CODE.ToString() + "[" + tempPageTypeIdx + "]");
                                    break;
                                case MPBootBlkConfg.PageTypeFormat.BAD_BLK_TALBE:
                                    resultFileStream.WriteLine("Page: " + pageIdx + " " + MPParameter.MPBootBlkConfg.PageTypeFormat.BAD_BLK_TALBE.ToString() + "[" + tempPageTypeIdx + "]");
                                    break;
                                case MPBootBlkConfg.PageTypeFormat.INK_DIE_EXT:
                                    resultFileStream.WriteLine("Page: " + pageIdx + " " + MPParameter.MPBootBlkConfg.PageTypeFormat.INK_DIE_EXT.ToString() + "[" + tempPageTypeIdx + "]");
                                    break;
                                case MPBootBlkConfg.PageTypeFormat.BOOT_BLK_SETTING_TABLE:
                                    resultFileStream.WriteLine("Page: " + pageIdx + " " + MPParameter.MPBootBlkConfg.PageTypeFormat.BOOT_BLK_SETTING_TABLE.ToString() + "[" + tempPageTypeIdx + "]");
                                    break;
                                case MPBootBlkConfg.PageTypeFormat.DUMMY:
                                    break;
                            }
                        }
                    }


                    // Manufacture block and page list as recorded by
                    // AllocateManufactureInfoTableBlk and AllocateMTableValidPageList.
                    resultFileStream.WriteLine("\n\nManufactureTableBlk(Physical Idx)=" + manufactureClass.GetTableBlkIdx());
                    for (byte idx = 0; idx < manufactureClass.GettableDestValidPageList().Count; idx++)
                    {
                        resultFileStream.WriteLine("Page Idx=" + manufactureClass.GettableDestValidPageList()[idx]);
                    }

                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("");
                    resultFileStream.WriteLine("-----Bad Column Info-----");
                    resultFileStream.WriteLine("BadColumnNum[0]: " + InkDieExtPages.badColumnNum[0]);
                    resultFileStream.WriteLine("BadColumnNum[1]: " + InkDieExtPages.badColumnNum[1]);
                    resultFileStream.WriteLine("BadColumnNum[2]: " + InkDieExtPages.badColumnNum[2]);
                    resultFileStream.WriteLine("BadColumnNum[3]: " + InkDieExtPages.badColumnNum[3]);
                    for (int badColumnCtrlCodeIdx = 0; badColumnCtrlCodeIdx < InkDieExtPages.badColumnCtrlCode.Length; badColumnCtrlCodeIdx++)
                    {
                        resultFileStream.WriteLine("BadColumnCtrlCode Plane: " + badColumnCtrlCodeIdx);
                        for (int idx = 0; idx < InkDieExtPages.badColumnCtrlCode[0].Length; idx++)
                        {
                            if (idx % 16 == 0)
                            {
                                resultFileStream.WriteLine("");
                            }
                            resultFileStream.Write(String.Format("{0:X4}", InkDieExtPages.badColumnCtrlCode[badColumnCtrlCodeIdx][idx]) + "  ");
                        }
                        resultFileStream.WriteLine("");
                    }
                    resultFileStream.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Low-level build. It classifies blocks into a remapped index space, converts logical SLC
        /// page data to physical pages and chooses SLC area pages. It then places boot pages, picks
        /// SLC area and dummy blocks and, if enabled, the manufacture table block. Last it builds
        /// the bad block table and tlcBlkStart. Each failing step logs, restores
        /// SortingResults.slcBlkStatus from the backup and returns false.
        /// </summary>
        public Boolean Build_LowFormatLvlParameters(Object sender)
        {
            Boolean isAccept = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GenSLCAreaBlk()]");
            MemoryUsageLog.WriteLogFile(portMappingIdx, "[Enter] [Build_LowFormatLvlParameters()]");

            BackgroundWorker backgroundWorkerForSortingWork = sender as BackgroundWorker;
            DGFlow_MainCtrlXL.FlowStatus tmpMessage = new DGFlow_MainCtrlXL.FlowStatus();


            List<BlkECCStatus> slcBlkStatusOriTemp = new List<BlkECCStatus>();
            // Deep copies, so the steps below can rewrite SortingResults.slcBlkStatus and its
            // entries while slcBlkStatusOriTemp keeps the original rows, indexed by real block.
            BackupSLCBlkStatus(out slcBlkStatusOriTemp);

            List<BlkECCStatus> slcBlkStatusOri = new List<BlkECCStatus>();
            BackupSLCBlkStatus(out slcBlkStatusOri);

            // Emptied here; Build_SetFWBlockType rebuilds it in remapped order.
            SortingResults.slcBlkStatus = new List<BlkECCStatus>();



            // Rebuilds SortingResults.slcBlkStatus in remapped order from the backup and sets the
            // block type bits of nfInkMode; every later step works in that remapped space.
            if (Build_InitialFWInkMode(ref ftlNFBlkPageCfg.blkStatusRemapping, slcBlkStatusOriTemp) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_InitialFWInkMode]");
                RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                return false;
            }
            // Must follow the remapping, because it rewrites the bit error rows of the new list.
            TransSLCPageFromLogical2Phy(ref this.SortingResults);

            PageStatus SLCAreaPageStatuses = new PageStatus(NFCFG.normalPageNumPerBlk);
            // SLC mode on non-TLC flash uses its own selection; the other cases use the
            // selector-based one.
            if ((IsSLCMode() == true) && (NFInfo.isTLCTypeNF(NFCFG) == false))
            {
                if (Build_SLCAreaPageStatusForSLCMode(backgroundWorkerForSortingWork, ref this.SortingResults.slcBlkStatus, out SLCAreaPageStatuses) == false)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_SLCAreaPageStatus()]");
                    RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                    return false;
                }
            }
            else 
            {
                if (Build_SLCAreaPageStatus(backgroundWorkerForSortingWork, ref this.SortingResults.slcBlkStatus, out SLCAreaPageStatuses) == false)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_SLCAreaPageStatus()]");
                    RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                    return false;
                }                
            }
            
            // Boot pages are placed before the SLC area blocks are picked. The blocks they use are
            // marked taken in blkStatusRemapping and invalid in slcBlkStatus, so the pickers skip
            // them.
            if (AllocateBootBlk(SLCAreaPageStatuses) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [ALLOCATE_BOOT_BLK_FAIL] [AllocateBootBlk]");
                RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                return false;
            }
            // Both lists are passed by ref; the picker sorts slcBlkStatus and writes the sorted
            // list back.
            if (Build_AllocateSLCAreaBlk(ref this.SortingResults.slcBlkStatus, ref ftlNFBlkPageCfg.blkStatusRemapping) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_AllocateSLCAreaBlk_FAIL]");
                RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                return false;
            }


            /* When the SLC area block is 100% allocated, we have to Check the RealBlk status in BYAPASS status. */
            Build_CheckSLCBlkPEStatus();

            // Two dummy blocks, one even and one odd remapped block.
            if (Build_MLC_AllocateDummyBlk(ref ftlNFBlkPageCfg.blkStatusRemapping,2,true) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_MLC_AllocateDummyBlk]");
                RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                return false;
            }
            if (UISetting.SortingSetting.COMMON.isEnableManuInfoBlk)
            {
                if (AllocateManufactureInfoTableBlk() == false)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [AllocateManufactureInfoTable]");
                    RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                    return false;
                }
            }
            else
            {
                // Without a manufacture table, its block is set to UInt16.MaxValue.
                manufactureClass.SetTableBlkIdx(UInt16.MaxValue);
            }

            // Runs after every allocation above, so all taken blocks become bad table entries.
            if (Build_BuildBadBlkTable(ftlNFBlkPageCfg.blkStatusRemapping) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_BuildBadBlkTable]");
                RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                return false;
            }
            // Needs the bad table just built; tlcBlkStart is then used by BuildISPParameter.
            if (Build_BuildTlcBlkStartPara() == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [HARDWARE_ERR] [Build_BuildTlcBlkStartPara]");
                RestoreSLCBlkStatus(slcBlkStatusOriTemp);
                return false;
            }
            // Success also restores the original list. The outputs of this build live in
            // ftlNFBlkPageCfg, InkDieExtPages, FTLParameters, ftlTable and mpBootBlkConfig.
            RestoreSLCBlkStatus(slcBlkStatusOriTemp);

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GenSLCAreaBlk()]");
            MemoryUsageLog.WriteLogFile(portMappingIdx, "[Done ] [GenSLCAreaBlk()]");
            return isAccept;
        }
        /// <summary>
        /// Chooses and records the boot block pages. It recreates the boot config, derives the
        /// sectors per page and the bad table page split, and reads bit errors of the candidate
        /// blocks from the device. The placement object then picks the best booting point under the
        /// shared lock, and SetBootBlkAddr stores the result.
        /// </summary>
        public Boolean AllocateBootBlk(PageStatus SLCAreaPageStatuses)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [AllocateBootBlk()]");
            Boolean isAccpect = true;

            // sortingNFOpMode 5 selects the other SLC page set (false argument); slcPageIdxOnPhyix
            // below uses the same choice.
            InitialMpBootBlkConfig(!(SortingResults.sortingNFOpMode == 5));
            /* Claculate numSecPage - Start */
            if (NFCFG.operationFlag == 0x10 && NFCFG.phyPlaneCountPerDie == 2)
            {
                /* TLC 2 Plane can set to 4 Sector. */
                FTLParameters.numSecotrPage = (byte)(GetNumberOfECU(0) + GetNumberOfECU(1) + GetNumberOfECU(2) + GetNumberOfECU(3));
            }
            else
            {
                // For 2-plane operationFlag 0x10 the sectors per page are the sum of the four ECU
                // counts, otherwise twice the sum of the first two. Example: ECU maps 0x0F and
                // 0x0F give (4 + 4) × 2 = 16.
                FTLParameters.numSecotrPage = (byte)((GetNumberOfECU(0) + GetNumberOfECU(1)) * 2);
            }
            // Halves the sectors per table page until they fit. Example: 8 sectors per page turn 1
            // × 16 into 2 × 8, and 4 give 4 × 4. With 0, the loop ends at 32 pages of 0 sectors,
            // because 16 / 32 is 0.
            while (FTLParameters.numSecPerPagePerTable > FTLParameters.numSecotrPage)
            {
                const byte maxSecPerPage = 16;
                FTLParameters.numPagePerTable *= 2;
                FTLParameters.numSecPerPagePerTable = (byte)(maxSecPerPage / FTLParameters.numPagePerTable);
            }
            /* Claculate numSecPage - End */

            Boolean[] logicPageStatus = new Boolean[SLCAreaPageStatuses.pageStatus.Length];
            // Copy of the chosen SLC area page status, handed to the placement object.
            for (int i = 0; i < SLCAreaPageStatuses.pageStatus.Length; i++)
            {
                if (SLCAreaPageStatuses.pageStatus[i] == false)
                {
                    logicPageStatus[i] = false;
                }
                else
                {
                    logicPageStatus[i] = true;
                }
            }
            Byte[] slcPageIdxOnPhyix = NFInfo.GetSLCPageIdx(NFCFG, !(SortingResults.sortingNFOpMode == 5));
            byte ispHeaderSetNum = 0x0c, commonCodeSetNum = 0x08;

            ISPheader.SetISPHeaderAddr SelISPHeaderAddr = new ISPheader.SetISPHeaderAddr(NFCFG, 1, ispHeaderSetNum, commonCodeSetNum, FTLParameters.numPagePerTable, 2, 1);

            SelISPHeaderAddr.GetTheBlockType(InkDieExtPages.nfInkMode);
            SelISPHeaderAddr.GetSLCPhyPageIdx(slcPageIdxOnPhyix);
            SelISPHeaderAddr.GetLogicPageStatus(logicPageStatus);
            SelISPHeaderAddr.icVer = this.icVer;
            List<int> ISPHeaderBlockList = new List<int>(SelISPHeaderAddr.GetISPHeaderBlockList());
            // Each read returns up to 512 bytes and the first slcPageNumPerBlk bytes are copied,
            // so slcPageNumPerBlk must not exceed 512.
            Byte[] getBitErrTemp = new Byte[512];
            Byte[] bitErrTable = new Byte[NFCFG.slcPageNumPerBlk];
            SelISPHeaderAddr.CreateBitErrTable(ISPHeaderBlockList.Count);

            // Every failure path disposes the placement object before returning false with
            // D_ERR_FW_FAIL.
            if (GalnotoIO.SortingFlow_SetECUMap(InkDieExtPages.ecuMap) == false)
            {
                errCode = (int)ERROR_CODE.D_ERR_FW_FAIL;
                SelISPHeaderAddr.Dispose();
                return false;
            }
            if (NFInfo.isTLCTypeNF(NFCFG) == false)
            {
                if (GalnotoIO.MPFlow_SetSLCPage(slcPageIdxOnPhyix) == false)
                {
                    errCode = (int)ERROR_CODE.D_ERR_FW_FAIL;
                    SelISPHeaderAddr.Dispose();
                    return false;
                }
            }

            // One bit error read per candidate block, in the order of the list, so table row idx
            // matches block ISPHeaderBlockList[idx].
            for (int idx = 0; idx < ISPHeaderBlockList.Count; idx++)
            {
                if (GalnotoIO.SortingFlow_GetSLCBlkECC(ISPHeaderBlockList[idx], ref getBitErrTemp, 4, false) == false)
                {
                    errCode = (int)ERROR_CODE.D_ERR_FW_FAIL;
                    SelISPHeaderAddr.Dispose();
                    return false;
                }
                Array.Copy(getBitErrTemp, bitErrTable, NFCFG.slcPageNumPerBlk);
                SelISPHeaderAddr.GetBitErrInfo(idx, bitErrTable);
            }

            lock (thisLock)
            {
                List<int> badBlockList = new List<int>();
                // fwNFOpMode 0 uses the block-mode delete list; any other value uses the page-mode
                // list.
                if (fwNFOpMode == 0)
                {
                    for (int i = 0; i < SortingResults.blkModeDelBlkCnt; i++)
                    {
                        badBlockList.Add(SortingResults.blkModeDelBlk[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < SortingResults.pageModeDelBlkCnt; i++)
                    {
                        badBlockList.Add(SortingResults.pageModeDelBlk[i]);
                    }
                }

                SelISPHeaderAddr.GetBadBlockList(badBlockList);

                // Bad column info is given to the placement object only for operationFlag
                // 0x20–0x22.
                if (NFCFG.operationFlag == 0x21 || NFCFG.operationFlag == 0x22 || NFCFG.operationFlag == 0x20)
                {
                    SelISPHeaderAddr.BCEnable = true;
                    SelISPHeaderAddr.GetBCInfo(SortingResults.sortingResultBadColumnNum, SortingResults.sortingResultBadColumnCtrlCode);
                }
                SelISPHeaderAddr.FindBestBootingPoint();
            }

            // Status 0 means a booting point was found; any other value fails with
            // D_ERR_INK_BOOT_CHOSEN.
            if (SelISPHeaderAddr.Status == 0)
            {
                isAccpect = SetBootBlkAddr(SelISPHeaderAddr);
            }
            else
            {
                errCode = (int)ERROR_CODE.D_ERR_INK_BOOT_CHOSEN;
                isAccpect = false;
            }

            SelISPHeaderAddr.Dispose();

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [AllocateBootBlk()]");
            return isAccpect;
        }
        /// <summary>
        /// Copies each boot set chosen by the placement object into mpBootBlkConfig: ISP header
        /// pages, 12 common code pages, 8 bank code pages, numPagePerTable bad table pages, two ink
        /// die pages and one setting table page in the ink die block, each with its ordinal. After
        /// each group, the block at list position setIdx is converted to a remapped index and
        /// marked taken and invalid. Any exception gives false and D_ERR_INK_BOOT_CHOSEN.
        /// </summary>
        private Boolean SetBootBlkAddr(ISPheader.SetISPHeaderAddr LocatedISPHeader)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SetBootBlkAddr()]");
            Boolean isAccpect = true;
            try
            {
                int remapedBlkIdx = 0;
                for (byte setIdx = 0; setIdx < LocatedISPHeader.ISPheaderBlk.Length; setIdx++)
                {
                    // The ISP header page count of set 0 is used for every set, and each header
                    // page gets ordinal 0.
                    for (byte idx = 0; idx < LocatedISPHeader.ISPheaderPage[0].Length; idx++)
                    {
                        mpBootBlkConfig.AddPage(LocatedISPHeader.ISPheaderBlk[setIdx], (byte)LocatedISPHeader.ISPheaderPage[setIdx][idx], MPBootBlkConfg.PageTypeFormat.ISP_HEADER,0);
                    }
                    /* Set block to used */                    
                    remapedBlkIdx = NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), mpBootBlkConfig.GetISPHeaderBlkIdx(setIdx));
                    // A remapped UInt16.MaxValue means the physical block lies outside the
                    // remapped space, so nothing is marked.
                    if (remapedBlkIdx != UInt16.MaxValue)
                    {
                        SortingResults.slcBlkStatus[remapedBlkIdx].isValidBlk = false;
                        ftlNFBlkPageCfg.blkStatusRemapping[remapedBlkIdx] = true;
                    }

                    // Ordinals 0–11 match the twelve entries GetISPRemappingTable reads and the
                    // 12288-byte total size.
                    for (byte idx = 0; idx < 12; idx++)
                    {
                        mpBootBlkConfig.AddPage(LocatedISPHeader.CommonCodeBlk[setIdx], (byte)LocatedISPHeader.CommmonCodePage[setIdx][idx], MPBootBlkConfg.PageTypeFormat.COMMON_CODE, idx);
                    }
                    /* Set block to used */
                    remapedBlkIdx = NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), mpBootBlkConfig.GetCommonCodeBlkIdx(setIdx));
                    if (remapedBlkIdx != UInt16.MaxValue)
                    {
                        SortingResults.slcBlkStatus[remapedBlkIdx].isValidBlk = false;
                        ftlNFBlkPageCfg.blkStatusRemapping[remapedBlkIdx] = true;
                    }

                    // Ordinals 0–7 match the eight bank code bytes in the remap table and the ink
                    // die page.
                    for (byte idx = 0; idx < 8; idx++)
                    {
                        mpBootBlkConfig.AddPage(LocatedISPHeader.CodeBankBlk[setIdx], (byte)LocatedISPHeader.CodeBankPage[setIdx][idx], MPBootBlkConfg.PageTypeFormat.BANK_CODE, idx);
                    }
                    /* Set block to used */
                    remapedBlkIdx = NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), mpBootBlkConfig.GetBankCodeBlkIdx(setIdx));
                    if (remapedBlkIdx != UInt16.MaxValue)
                    {
                        SortingResults.slcBlkStatus[remapedBlkIdx].isValidBlk = false;
                        ftlNFBlkPageCfg.blkStatusRemapping[remapedBlkIdx] = true;
                    }

                    // As many bad table pages as numPagePerTable, which AllocateBootBlk has
                    // already fixed.
                    for (byte idx = 0; idx < FTLParameters.numPagePerTable; idx++)
                    {
                        mpBootBlkConfig.AddPage(LocatedISPHeader.BadBlkTableBlk[setIdx], (byte)(LocatedISPHeader.badBlkTableRealPage[setIdx][idx]), MPBootBlkConfg.PageTypeFormat.BAD_BLK_TALBE, idx);
                    }
                    /* Set block to used */
                    remapedBlkIdx = NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), mpBootBlkConfig.GetBBTBlkIdx(setIdx));
                    if (remapedBlkIdx != UInt16.MaxValue)
                    {
                        SortingResults.slcBlkStatus[remapedBlkIdx].isValidBlk = false;
                        ftlNFBlkPageCfg.blkStatusRemapping[remapedBlkIdx] = true;
                    }

                    mpBootBlkConfig.AddPage(LocatedISPHeader.InkExtensionBlk[setIdx], (byte)LocatedISPHeader.InkExtensionPage[setIdx][0], MPBootBlkConfg.PageTypeFormat.INK_DIE_EXT, 0);
                    mpBootBlkConfig.AddPage(LocatedISPHeader.InkExtensionBlk[setIdx], (byte)LocatedISPHeader.InkExtensionPage[setIdx][1], MPBootBlkConfg.PageTypeFormat.INK_DIE_EXT, 1);
                    /* Set block to used */
                    remapedBlkIdx = NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), mpBootBlkConfig.GetInkDieExtBlkIdx(setIdx));
                    if (remapedBlkIdx != UInt16.MaxValue)
                    {
                        SortingResults.slcBlkStatus[remapedBlkIdx].isValidBlk = false;
                        ftlNFBlkPageCfg.blkStatusRemapping[remapedBlkIdx] = true;
                    }

                    // The setting table page goes into the ink die block, which is why that block
                    // is looked up and marked again below.
                    mpBootBlkConfig.AddPage(LocatedISPHeader.InkExtensionBlk[setIdx], (byte)LocatedISPHeader.BootBlkPageTable[setIdx][0], MPBootBlkConfg.PageTypeFormat.BOOT_BLK_SETTING_TABLE, 0);
                    /* Set block to used */
                    remapedBlkIdx = NFInfo.GetRemappBlkFromRealBlk(this.GetRemapBlkType(), mpBootBlkConfig.GetInkDieExtBlkIdx(setIdx));
                    if (remapedBlkIdx != UInt16.MaxValue)
                    {
                        SortingResults.slcBlkStatus[remapedBlkIdx].isValidBlk = false;
                        ftlNFBlkPageCfg.blkStatusRemapping[remapedBlkIdx] = true;
                    }
                }
            }
            catch
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [Exception!!!]");
                errCode = (int)ERROR_CODE.D_ERR_INK_BOOT_CHOSEN;
                isAccpect = false;
            }
            return isAccpect;
        }      
        
        
        
        /// <summary>
        /// Marks the blocks from the sorting delete lists, then lets Build_SetFWBlockType choose
        /// the block type and build blkStatusRemapping. A failure sets D_ERR_FLASH.
        /// </summary>
        public Boolean Build_InitialFWInkMode(ref Boolean[] blkStatusRemapping, List<BlkECCStatus> slcBlkStatusOri)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [BlkTypeClassification()]");

            Boolean isAccpect = true;
            // One flag per real block; a true entry comes from the delete lists.
            Boolean[] blkStatusOriTmp = new bool[NFCFG.blkNumPerDie];

            Build_InitialBlkPageStatus(ref blkStatusOriTmp);
            if (Build_SetFWBlockType(blkStatusOriTmp, ref blkStatusRemapping, slcBlkStatusOri) == false)
            {
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
                return false;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [BlkTypeClassification()]");
            return isAccpect;
        }
        /// <summary>
        /// Block type bits of nfInkMode, passed to the NFInfo conversions between real and remapped
        /// indices.
        /// </summary>
        public Byte GetRemapBlkType()
        {
            return (Byte)(InkDieExtPages.nfInkMode & (byte)InkModeGroup.SORTING_BLK_IDX_TYPE_MASK);
        }
        /* Get the All of block status, and select the best bad blk index */
        public Boolean Build_SetFWBlockType(Boolean[] blkStatusOriTmp, ref Boolean[] blkStatusRemapping, List<BlkECCStatus> slcBlkStatusOri)
        {
            // Counts deleted blocks by parity and by index modulo 4, then picks a block type. It
            // keeps only the real blocks idx, idx + types, idx + 2 × types and so on, and numbers
            // them 0, 1, 2 and up as the remapped space.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_SelectFWBlockType()]");
            Boolean isAccpect = true;
            int maxBH3Blocks = 0;
            if (NFCFG.operationFlag == 0x10)
            {
                // Thresholds for blkNumPerDie 2048: operationFlag 0x10 gives 2048 / 2 × 0.9 = 921,
                // other flags give 2048 × 12 / 25 = 983, and the modulo-4 limit is 2048 / 4 × 0.9
                // = 460.
                maxBH3Blocks = (int)(NFCFG.blkNumPerDie / 2 * 0.9);
            }
            else
            {
                maxBH3Blocks = (int)(NFCFG.blkNumPerDie * 12 / 25);
            }

            int max4BlkModeBadBlocks = (int)(NFCFG.blkNumPerDie / 4 * 0.9);
            int delEvenBlkCnt = 0;
            int delBlkModeCnt = 0;
            int delBlkModeCnt0 = 0;
            int delBlkModeCnt1 = 0;
            int delBlkModeCnt2 = 0;
            int delBlkModeCnt3 = 0;

            /* check how many bad blocks is blocked out */
            for (int i = 0; i < blkStatusOriTmp.Length; i++)
            {
                // Odd deletions go to delBlkModeCnt and even ones to delEvenBlkCnt; the four
                // residue counters feed the stride-4 choices below.
                if (blkStatusOriTmp[i] == true)
                {
                    /* To Determine I need to use Even/Odd type of block */
                    if (i % 2 == 0)
                    {
                        delEvenBlkCnt++;
                    }
                    else
                    {
                        delBlkModeCnt++;
                    }
                    /* To Determin I need to use (0,4,8,12...)/(1,5,9,)/(2,6,A..)/(3,7..) type of block */
                    if (i % 4 == 0)
                    {
                        delBlkModeCnt0++;
                    }
                    else if (i % 4 == 1)
                    {
                        delBlkModeCnt1++;
                    }
                    else if (i % 4 == 2)
                    {
                        delBlkModeCnt2++;
                    }
                    else if (i % 4 == 3)
                    {
                        delBlkModeCnt3++;
                    }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Info] [delEvenBlkCnt: " + delEvenBlkCnt);
            LogSystem.WriteLogFile(portMappingIdx, "[Info] [delOddBlkCnt: " + delBlkModeCnt);
            // With every block deleted there is nothing to remap.
            if ((delBlkModeCnt + delEvenBlkCnt) == NFCFG.blkNumPerDie)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[Info] [No Any Valid Block to Use.]");
                return false;
            }

            byte idx = 0, types = 0;
            // Many odd bad blocks: keep even blocks only (stride 2 from 0). If one even residue
            // class is also largely bad, keep every fourth block (stride 4) from the other even
            // residue: idx 2 when class 0 is bad, idx 0 when class 2 is bad.
            if (delBlkModeCnt >= maxBH3Blocks)
            {
                if (delBlkModeCnt0 >= max4BlkModeBadBlocks)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Block Type: 3 - (0, 4, 8... + Odd Bad Block)]");
                    // += adds the type code, so the block type bits must still be zero; nfInkMode
                    // is not cleared here.
                    InkDieExtPages.nfInkMode += (byte)InkModeGroup.BH3_TYPE3;
                    idx = 2;
                    types = 4;
                }
                else if (delBlkModeCnt2 >= max4BlkModeBadBlocks)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Block Type: 5 - (2, 6, A... + Odd Bad Block)]");
                    InkDieExtPages.nfInkMode += (byte)InkModeGroup.BH3_TYPE5;
                    idx = 0;
                    types = 4;
                }
                else
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Block Type: 1 - Odd Bad	Block]");
                    InkDieExtPages.nfInkMode += (byte)InkModeGroup.BH3_TYPE_ODD_BLOCK;
                    idx = 0;
                    types = 2;
                }
            }
            else if (delEvenBlkCnt >= maxBH3Blocks)
            {
                // Many even bad blocks: the mirror case with odd blocks, using idx 1 or 3 with
                // stride 4, or all odd blocks with stride 2.
                if (delBlkModeCnt3 >= max4BlkModeBadBlocks)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Block Type: 4 - (3, 7, B... + Even Bad Block)]");
                    InkDieExtPages.nfInkMode += (byte)InkModeGroup.BH3_TYPE4;
                    idx = 1;
                    types = 4;
                }
                else if (delBlkModeCnt1 >= max4BlkModeBadBlocks)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Block Type: 6 - (1, 5, 9... + Even Bad Block)]");
                    InkDieExtPages.nfInkMode += (byte)InkModeGroup.BH3_TYPE6;
                    idx = 3;
                    types = 4;
                }
                else
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Block Type: 2 - Even Bad Block]");
                    InkDieExtPages.nfInkMode += (byte)InkModeGroup.BH3_TYPE_EVEN_BLOCK;
                    idx = 1;
                    types = 2;
                }
            }
            else
            {
                // Otherwise every block stays (stride 1).
                LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Block Type: 0 - Random Bad Block]");
                InkDieExtPages.nfInkMode += (byte)InkModeGroup.BH3_TYPE0;
                idx = 0;
                types = 1;
            }

            int tmpNum = 0;
            // Counts the kept blocks, ceil((length − idx) / types). Example: 2048 blocks with idx
            // 2 and types 4 give 512.
            for (int i = idx; i < blkStatusOriTmp.Length; i += types)
            {
                tmpNum++;
            }
            blkStatusRemapping = new Boolean[tmpNum];            
            SortingResults.slcBlkStatus = new List<BlkECCStatus>();
            // slcBlkStatusOri is indexed by real block i, so the backup needs an entry for each
            // real block up to blkNumPerDie. The entry appended by Build_SetSLCRemapBlockStatus
            // sits at the new remapped position Count − 1.
            for (int i = idx; i < blkStatusOriTmp.Length; i += types)
            {
                // The second argument is true for blocks not in the delete lists.
                Build_CheckIsBypassEraseStatus(i, !blkStatusOriTmp[i]);
                Build_SetSLCRemapBlockStatus(slcBlkStatusOri[i]);
                if (blkStatusOriTmp[i] == true)
                {
                    blkStatusRemapping[( SortingResults.slcBlkStatus.Count - 1)] = true;
                    SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isBadTLCBlk = true;
                }
                else
                {
                    blkStatusRemapping[(SortingResults.slcBlkStatus.Count - 1)] = false;
                    SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isBadTLCBlk = false;
                }
            }
            // numTotalBlk now counts remapped blocks, not real ones.
            FTLParameters.numTotalBlk = blkStatusRemapping.Length;
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_SelectFWBlockType()]");
            return isAccpect;
        }
        /// <summary>
        /// Once isBypassEraseStatus is 1 it stays 1. It is set by the manual option, or when the
        /// block's erase or program status is true and isBadBlk is true.
        /// </summary>
        private void Build_CheckIsBypassEraseStatus(int blkIdx,Boolean isBadBlk)
        {
            if (FTLParameters.isBypassEraseStatus == 0)
            {
                /* If manually select of Bypass NF Status is checked, the bypass status is force to trun-on. */
                if (UISetting.ManufactureOption.isBypassNFStatus)
                {
                    FTLParameters.isBypassEraseStatus = 1;
                }

                if ((SortingResults.sortingResultBlkEraseStatus[blkIdx] == true) && (isBadBlk == true))
                {
                    FTLParameters.isBypassEraseStatus = 1;
                }
                if ((SortingResults.sortingResultBlkProgramStatus[blkIdx] == true) && (isBadBlk == true))
                {
                    FTLParameters.isBypassEraseStatus = 1;
                }
            }
        }
        /// <summary>
        /// Passes false for isBadBlk, so only the manual bypass option can raise the flag here. The
        /// remap entries are converted back to real indices first.
        /// </summary>
        public void Build_CheckSLCBlkPEStatus()
        {
            for (int slcIdx = 0; slcIdx < FTLParameters.numSlcBlk; slcIdx++)
            {
                Build_CheckIsBypassEraseStatus(NFInfo.GetRealBlkFromRemappBlk(this.GetRemapBlkType(), InkDieExtPages.slcRemapTable[slcIdx]) , false);
            }
        }
        /// <summary>
        /// Marks deleted real blocks in blkStatusOriTmp. fwNFOpMode 0 takes the block-mode list and
        /// clears normalPageStatus. Mode 2 takes the page-mode list and marks deleted pages true in
        /// normalPageStatus, and also in slcPageStatus for SLC sorting. Other modes mark nothing.
        /// </summary>
        private void Build_InitialBlkPageStatus(ref Boolean[] blkStatusOriTmp)
        {
            if (fwNFOpMode == 0)
            {
                for (UInt32 i = 0; i < SortingResults.blkModeDelBlkCnt; i++)
                {
                    blkStatusOriTmp[SortingResults.blkModeDelBlk[i]] = true;
                }
                Array.Clear(ftlNFBlkPageCfg.normalPageStatus, 0, ftlNFBlkPageCfg.normalPageStatus.Length);
                if (SortingResults.sortingNFOpMode == 0)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [Select Normal(TLC or MLC) Block Mode]");
                }
                else
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Info] [SLC Block Mode]");
                }

            }
            else if (fwNFOpMode == 2)
            {
                for (int i = 0; i < SortingResults.pageModeDelBlkCnt; i++)
                {
                    blkStatusOriTmp[SortingResults.pageModeDelBlk[i]] = true;
                }
                Array.Clear(ftlNFBlkPageCfg.normalPageStatus, 0, ftlNFBlkPageCfg.normalPageStatus.Length);
                for (int i = 0; i < SortingResults.pageModeDelPageCnt; i++)
                {
                    ftlNFBlkPageCfg.normalPageStatus[SortingResults.pageModeDelPage[i]] = true;
                }
                if (SortingResults.sortingNFOpMode == 0)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "Page Mode. (Normal Block)");
                }
                else
                {
                    LogSystem.WriteLogFile(portMappingIdx, "Page Mode. (SLC Block)");
                    for (int i = 0; i < SortingResults.pageModeDelPageCnt; i++)
                    {
                        ftlNFBlkPageCfg.slcPageStatus[SortingResults.pageModeDelPage[i]] = true;
                    }
                }
            }
            // sortingNFOpMode 4 makes normalPageStatus the same array as slcPageStatus, so later
            // writes to either one show in both.
            if (SortingResults.sortingNFOpMode == 4)
            {
                ftlNFBlkPageCfg.normalPageStatus = ftlNFBlkPageCfg.slcPageStatus;
            }
        }
        /// <summary>
        /// Appends a deep copy of one real block's status. pageBitErrCnt is sized to the SLC page
        /// count for 0x10 and to the normal count otherwise, and the source row must not be longer.
        /// blkIdx is set to the new list position, making it the remapped index that later sorting
        /// uses.
        /// </summary>
        private void Build_SetSLCRemapBlockStatus(BlkECCStatus slcBlkStatusOri)
        {
            SortingResults.slcBlkStatus.Add(new BlkECCStatus());
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].blkIdx = slcBlkStatusOri.blkIdx;
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isValidBlk = slcBlkStatusOri.isValidBlk;
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isSystemBlk = slcBlkStatusOri.isSystemBlk;            
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isBadTLCBlk = slcBlkStatusOri.isBadTLCBlk;
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isBlkUsed = slcBlkStatusOri.isBlkUsed;
            if (NFCFG.operationFlag == 0x10)
            {
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].pageBitErrCnt = new Byte[NFCFG.slcPageNumPerBlk];
            }
            else
            {
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].pageBitErrCnt = new Byte[NFCFG.normalPageNumPerBlk];
            }

            for (int PIdx = 0; PIdx < slcBlkStatusOri.pageBitErrCnt.Length; PIdx++)
            {
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].pageBitErrCnt[PIdx] = slcBlkStatusOri.pageBitErrCnt[PIdx];
            }

            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].maxBitErr = slcBlkStatusOri.maxBitErr;
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].avgBitErr = slcBlkStatusOri.avgBitErr;
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].totalBitErr = slcBlkStatusOri.totalBitErr;
            SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].blkIdx = (SortingResults.slcBlkStatus.Count - 1);
        }        
        /// <summary>
        /// Rebuilds the table from scratch as the ascending indices of taken blocks, replacing
        /// earlier entries, including the one AllocateManufactureInfoTableBlk added.
        /// </summary>
        public Boolean Build_BuildBadBlkTable(Boolean[] blkStatusRemapping)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_BuildBadBlkTable()]");
            Boolean result = true;
            List<int> tmp = new List<int>();
            try
            {
                for (int i = 0; i < blkStatusRemapping.Length; i++)
                {
                    if (blkStatusRemapping[i])
                        tmp.Add(i);
                }
            }
            catch
            {
                LogSystem.WriteLogFile(portMappingIdx, "[FATAL!!!] [Build_BuildBadBlkTable()]");
                errCode = (int)ERROR_CODE.D_ERR_FATAL;
                return false;
            }
            ftlTable.badBlkTable = tmp;
            ftlTable.badBlkTable.Sort();
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_BuildBadBlkTable()]");
            return result;
        }
        /// <summary>
        /// tlcBlkStart is the last index of the leading run where table[i] == i, lowered to even.
        /// Example: 0, 1, 2, 5 gives 2, and 0, 1, 2, 3, 9 gives 3, lowered to 2. An empty table, or
        /// one not starting at 0, gives 0.
        /// </summary>
        public Boolean Build_BuildTlcBlkStartPara()
        {
            Boolean isAccpect = true;
            if (ftlTable.badBlkTable == null)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [Build_BuildTlcBlkStartPara()]");
                errCode = (int)ERROR_CODE.D_ERR_FATAL;
                return false;
            }
            this.FTLParameters.tlcBlkStart = 0;
            for (int i = 0; i < ftlTable.badBlkTable.Count; i++)
            {
                if(ftlTable.badBlkTable[i] == i)
                {
                    this.FTLParameters.tlcBlkStart = i; 
                }
                else
                {
                    break;
                }
            }

            if (FTLParameters.tlcBlkStart %2 != 0)
            {
                FTLParameters.tlcBlkStart--;
            }

            return isAccpect;
        }
        /// <summary>
        /// Picks 40 log-table blocks (one table × 40) and 16 system blocks into a new 72-entry
        /// remap table. The log-table picks go to entries 16–55 and the system picks to 0–15. Each
        /// pick marks its block taken and invalid, so the second round skips blocks the first round
        /// took.
        /// </summary>
        public Boolean Build_AllocateSLCAreaBlk(ref List<BlkECCStatus> slcBlkStatus, ref Boolean[] blkStatusRemapping)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_AllocateSLCAreaBlk()]");
            Boolean isAccpect = true;

            int numSysBlkCnt = FTLParameters.numSysBlk;
            int numSLCBlkCnt = FTLParameters.numLogTable * FTLParameters.numSlcBlkPerLogTable;

            FTLParameters.numSlcBlk = (FTLParameters.numLogTable * FTLParameters.numSlcBlkPerLogTable) + FTLParameters.numSysBlk;
            InkDieExtPages.slcRemapTable = new int[72];

            // Sorting by blkIdx makes the list position equal to the remapped index set in
            // Build_SetSLCRemapBlockStatus, which the pickers rely on. The sorted list goes back
            // to the caller through ref.
            slcBlkStatus = slcBlkStatus.OrderBy(x => x.blkIdx).ToList();
            if (slcBlkStatus.Count != blkStatusRemapping.Length)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL]");
                errCode = (int)ERROR_CODE.D_ERR_FATAL;
                return false;
            }


            // With the defaults, 16 + 40 = 56 entries fit into 72.
            if ((numSLCBlkCnt + numSysBlkCnt) > InkDieExtPages.slcRemapTable.Length)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] [SLC AREA ARRAY LENGTH ERROR!!!]");
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
                return false;
            }
                // tlcMergeSetting 1 sets the merge bit and 2 clears it before picking; the TLC
                // pickers may change it again for each block.
                if (UISetting.ManufactureOption.tlcMergeSetting == 0)
                {
                    // Default value get from BuildISPParameter
                }
                else if (UISetting.ManufactureOption.tlcMergeSetting == 1)//Auto-Decide
                {
                    SetTLCInternalMergeFlag();
                }
                else if (UISetting.ManufactureOption.tlcMergeSetting == 2)//External Merge
                {
                    SetTLCExternalMergeFlag();
                }

            int[] pickedSLCTable;
            if (NFInfo.isTLCTypeNF(NFCFG))
            {
                if (NFCFG.phyPlaneCountPerDie == 1)
                {
                    if (Build_19nmTLC_SinglePlanePickSLCBlk(numSLCBlkCnt, ref slcBlkStatus, ref blkStatusRemapping, out pickedSLCTable) == false)
                    {
                        errCode = (int)ERROR_CODE.D_ERR_FLASH;
                        return false;
                    }
                }
                else
                {
                    if (Build_19nmTLC_MultiPlanePickSLCBlk(numSLCBlkCnt, ref slcBlkStatus, ref blkStatusRemapping, out pickedSLCTable) == false)
                    {
                        errCode = (int)ERROR_CODE.D_ERR_FLASH;
                        return false;
                    }
                }
            }
            else
            {
                if (Build_PickSLCBlk(numSLCBlkCnt, ref slcBlkStatus, ref blkStatusRemapping, out pickedSLCTable) == false)
                {
                    errCode = (int)ERROR_CODE.D_ERR_FLASH;
                    return false;
                }
            }
            // Log-table picks fill the entries after the system range.
            Array.Copy(pickedSLCTable, 0, InkDieExtPages.slcRemapTable, numSysBlkCnt, pickedSLCTable.Length);
            
            // The merge state after the log-table round is saved and restored after the system
            // round, so the system picks leave it unchanged.
            byte originalNFInkMode = InkDieExtPages.nfInkMode;
            int[] cacheTable;             

            if (NFInfo.isTLCTypeNF(NFCFG))
            {
                if (NFCFG.phyPlaneCountPerDie == 1)
                {
                    if (Build_19nmTLC_SinglePlanePickSLCBlk(numSysBlkCnt, ref slcBlkStatus, ref blkStatusRemapping, out cacheTable) == false)
                    {
                        errCode = (int)ERROR_CODE.D_ERR_FLASH;
                        return false;
                    }
                }
                else
                {
                    if (Build_19nmTLC_MultiPlanePickSLCBlk(numSysBlkCnt, ref slcBlkStatus, ref blkStatusRemapping, out cacheTable) == false)
                    {
                        errCode = (int)ERROR_CODE.D_ERR_FLASH;
                        return false;
                    }
                }
            }
            else
            {
                if (Build_PickSLCBlk(numSysBlkCnt, ref slcBlkStatus, ref blkStatusRemapping, out cacheTable) == false)
                {
                    errCode = (int)ERROR_CODE.D_ERR_FLASH;
                    return false;
                }
            }
            Array.Copy(cacheTable, 0, InkDieExtPages.slcRemapTable, 0, cacheTable.Length);
            InkDieExtPages.nfInkMode = originalNFInkMode;

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_AllocateSLCAreaBlk()]");
            return isAccpect;
        }
        /// <summary>
        /// Fills the even slots of the result with even blocks and the odd slots with odd blocks,
        /// in ascending order. Example: 40 picks give 20 even blocks in slots 0, 2, …, 38 and 20
        /// odd blocks in 1, 3, …, 39. An odd count leaves its last slot at 0, unpicked.
        /// </summary>
        public Boolean Build_PickSLCBlk(int numOfPickBlk, ref List<BlkECCStatus> slcBlkStatus, ref Boolean[] blkStatusRemapping, out int[] arrayOfPickBlk)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_PickSLCBlk()]");
            Boolean isAccpect = true;

            arrayOfPickBlk = new int[numOfPickBlk];
            int evenBlkCnt = numOfPickBlk / 2;
            int oddBlkCnt = numOfPickBlk / 2;
            int idx0Cnt = 0;
            int idx1Cnt = 1;
            Boolean isWorking1st = true;
            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                if (slcBlkStatus[i].isValidBlk)
                {
                    // The first pass skips odd blocks until one even block is taken; then i = −1
                    // restarts the scan at 0, so the odd blocks before it are also considered.
                    if ((isWorking1st == true) && (i % 2 != 0))
                    {
                        continue;
                    }
                    if ((i % 2 == 0) && (evenBlkCnt > 0))
                    {
                        arrayOfPickBlk[idx0Cnt] = i;
                        blkStatusRemapping[i] = true;
                        slcBlkStatus[i].isValidBlk = false;
                        idx0Cnt += 2;
                        evenBlkCnt -= 1;
                        if (isWorking1st == true)
                        {
                            isWorking1st = false;
                            i = -1;
                        }
                    }
                    else if ((i % 2 == 1) && (oddBlkCnt > 0))
                    {
                        arrayOfPickBlk[idx1Cnt] = i;
                        blkStatusRemapping[i] = true;
                        slcBlkStatus[i].isValidBlk = false;
                        idx1Cnt += 2;
                        oddBlkCnt -= 1;
                    }
                }
                if ((evenBlkCnt == 0) && (oddBlkCnt == 0))
                {
                    break;
                }
            }
            if ((evenBlkCnt != 0) || (oddBlkCnt != 0))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[Err] [Can NOT Build_PickSLCBlk - Pick SLC Block.]");
                isAccpect = false;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_PickSLCBlk()]");
            return isAccpect;
        }
        /// <summary>
        /// Single-plane TLC: each round takes the first valid block whose kept SLC pages all stay
        /// at or below the merge threshold, and sets the merge bit. If none qualifies, it clears
        /// the bit and takes the first valid block. It stops after numOfPickBlk picks or after
        /// slcBlkStatus.Count rounds.
        /// </summary>
        public Boolean Build_19nmTLC_SinglePlanePickSLCBlk(int numOfPickBlk, ref List<BlkECCStatus> slcBlkStatus, ref Boolean[] blkStatusRemapping, out int[] arrayOfPickBlk)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_PickSLCBlk()]");
            Boolean isAccpect = true;

            arrayOfPickBlk = new int[numOfPickBlk];
            int blkIdx = numOfPickBlk;
            int arrIdx = 0;
            int pickIdx = 0;

            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                if (GetInternalMergeBlkIdx(ref slcBlkStatus) != -1)
                {
                    pickIdx = GetInternalMergeBlkIdx(ref slcBlkStatus);
                    SetTLCInternalMergeFlag();
                }
                else
                {
                    SetTLCExternalMergeFlag();
                    if (GetExternalMergeBlkIdx(ref slcBlkStatus) != -1)
                    {
                        pickIdx = GetExternalMergeBlkIdx(ref slcBlkStatus);
                    }
                    else
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[Err] [Can NOOOT Pick Any Block!!!!]");
                        isAccpect = false;
                    }

                }
                arrayOfPickBlk[arrIdx++] = pickIdx;
                blkStatusRemapping[pickIdx] = true;
                SortingResults.slcBlkStatus[pickIdx].isValidBlk = false;
                blkIdx -= 1;
                if (blkIdx == 0)
                {
                    break;
                }
            }
            if (blkIdx != 0)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[Err] [Can NOT Build_PickSLCBlk - Pick SLC Block.]");
                isAccpect = false;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_PickSLCBlk()]");
            return isAccpect;
        }
        /// <summary>
        /// Multi-plane TLC: pick i takes a block of parity i % 2, so the slots alternate even and
        /// odd. Each pick sets or clears the merge bit, so the final state follows the last pick. A
        /// pick with no candidate leaves its slot at 0 and makes the result false.
        /// </summary>
        public Boolean Build_19nmTLC_MultiPlanePickSLCBlk(int numOfPickBlk, ref List<BlkECCStatus> slcBlkStatus, ref Boolean[] blkStatusRemapping, out int[] arrayOfPickBlk)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_PickSLCBlk()]");
            Boolean isAccpect = true;

            arrayOfPickBlk = new int[numOfPickBlk];

            int gotBlkIdx;
            for (int i = 0; i < numOfPickBlk; i++)
            {
                gotBlkIdx = GetInternalMergeBlkIdxByBlkIdxType(ref slcBlkStatus, Convert.ToByte(i%2));
                if (gotBlkIdx != -1)
                {
                    SetTLCInternalMergeFlag();
                }
                else
                {
                    gotBlkIdx = GetExternalMergeBlkIdxByBlkIdxType(ref slcBlkStatus, Convert.ToByte(i % 2));
                    if (gotBlkIdx != -1)
                    {
                        SetTLCExternalMergeFlag();
                    }
                    else
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[Err] [Can NOOOT Pick Any Block!!!!]");
                        isAccpect = false;
                    }
                }
                if (gotBlkIdx == -1)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[Err] [Can NOT Build_PickSLCBlk - Pick SLC Block.] [gotBlkIdx == -1]");
                    isAccpect = false;
                }
                else
                {
                    arrayOfPickBlk[i] = gotBlkIdx;
                    blkStatusRemapping[gotBlkIdx] = true;
                    slcBlkStatus[gotBlkIdx].isValidBlk = false;
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_PickSLCBlk()]");
            return isAccpect;
        }
        /// <summary>
        /// Returns the first valid block whose bit errors exceed exMergeThre only on dropped SLC
        /// pages (status true). Example: threshold 10, errors 3 and 12, with page 1 dropped, so the
        /// block qualifies. Returns −1 when no block does.
        /// </summary>
        private int GetInternalMergeBlkIdx(ref List<BlkECCStatus> slcBlkStatus)
        {
            int blkIdx = -1;
            Boolean isGotIdx = true;
            for (int i = 0; i < SortingResults.slcBlkStatus.Count; i++)
            {
                isGotIdx = true;
                if (slcBlkStatus[i].isValidBlk == true)
                {
                    for (int pageIdx = 0; pageIdx < slcBlkStatus[i].pageBitErrCnt.Length; pageIdx++)
                    {
                        if ((slcBlkStatus[i].pageBitErrCnt[pageIdx] > UISetting.ManufactureOption.exMergeThre) && (ftlNFBlkPageCfg.slcPageStatus[pageIdx] == false))
                        {
                            isGotIdx = false;
                            break;
                        }
                    }
                    if (isGotIdx)
                    {
                        blkIdx = i;
                        break;
                    }
                }
            }
            return blkIdx;
        }
        /// <summary>
        /// Same test, limited to blocks whose list position has parity blkIdxType.
        /// </summary>
        private int GetInternalMergeBlkIdxByBlkIdxType(ref List<BlkECCStatus> slcBlkStatus, byte blkIdxType)
        {
            int blkIdx = -1;
            Boolean isGotIdx = true;
            for (int i = 0; i < SortingResults.slcBlkStatus.Count; i++)
            {
                isGotIdx = true;
                if (slcBlkStatus[i].isValidBlk == true)
                {
                    if ((i % 2) == blkIdxType)
                    {
                        for (int pageIdx = 0; pageIdx < slcBlkStatus[i].pageBitErrCnt.Length; pageIdx++)
                        {
                            if ((slcBlkStatus[i].pageBitErrCnt[pageIdx] > UISetting.ManufactureOption.exMergeThre) && (ftlNFBlkPageCfg.slcPageStatus[pageIdx] == false))
                            {
                                isGotIdx = false;
                                break;
                            }
                        }
                        if (isGotIdx)
                        {
                            blkIdx = i;
                            break;
                        }
                    }
                }
            }
            return blkIdx;
        }
        /// <summary>
        /// First valid block, or −1.
        /// </summary>
        private int GetExternalMergeBlkIdx(ref List<BlkECCStatus> slcBlkStatus)
        {
            int blkIdx = -1;
            Boolean isGotIdx = true;
            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                isGotIdx = true;
                if (slcBlkStatus[i].isValidBlk == true)
                {
                    if (isGotIdx)
                    {
                        blkIdx = i;
                        break;
                    }
                }
            }
            return blkIdx;
        }
        /// <summary>
        /// First valid block of parity blkIdxType, or −1.
        /// </summary>
        private int GetExternalMergeBlkIdxByBlkIdxType(ref List<BlkECCStatus> slcBlkStatus, byte blkIdxType)
        {
            int blkIdx = -1;
            Boolean isGotIdx = true;
            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                if ((i % 2) == blkIdxType)
                {
                    isGotIdx = true;
                    if (slcBlkStatus[i].isValidBlk == true)
                    {
                        if (isGotIdx)
                        {
                            blkIdx = i;
                            break;
                        }
                    }
                }
            }
            return blkIdx;
        }
        public void SetTLCInternalMergeFlag()
        {
            InkDieExtPages.nfInkMode = (byte)(InkDieExtPages.nfInkMode | (byte)InkModeGroup.TLC_SLC_MERGE);
        }
        /// <summary>
        /// 0xDF clears bit 0x20 of nfInkMode and keeps the others.
        /// </summary>
        public void SetTLCExternalMergeFlag()
        {
            InkDieExtPages.nfInkMode = (byte)(InkDieExtPages.nfInkMode & 0xDf);
        }
        /// <summary>
        /// Takes the first free remapped block, marks it taken, and records its real index in the
        /// bad table and in the manufacture table. Without a free block it sets D_ERR_FLASH, but
        /// the table is still marked valid.
        /// </summary>
        public Boolean AllocateManufactureInfoTableBlk()
        {
            Boolean Manufacture_Table;
            Manufacture_Table = false;

            for (int i = 0; i < ftlNFBlkPageCfg.blkStatusRemapping.Length; i++)
            {
                if (ftlNFBlkPageCfg.blkStatusRemapping[i] == false)
                {
                    int realBlk = NFInfo.GetRealBlkFromRemappBlk(this.GetRemapBlkType(),i);
                    ftlNFBlkPageCfg.blkStatusRemapping[i] = true;
                    ftlTable.badBlkTable.Add(realBlk);
                    manufactureClass.SetTableBlkIdx(realBlk);
                    Manufacture_Table = true;
                    break;
                }
            }
            if (!Manufacture_Table)
            {
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
            }
            /* When manufacture table is built up. We have to setup valid flag for this. */
            manufactureClass.SetValidManufactureTable();
            return Manufacture_Table;
        }
        /// <summary>
        /// Takes genBlkCnts free blocks into dummyBlks as real indices. With isChoiceEvenOddBlk,
        /// pick i must have parity i % 2, so two picks give one even and one odd block. It fails
        /// with D_ERR_FLASH when a pick finds nothing; genBlkCnts above 6 would overrun dummyBlks.
        /// </summary>
        public Boolean Build_MLC_AllocateDummyBlk(ref Boolean[] blkStatusRemapping, byte genBlkCnts,Boolean isChoiceEvenOddBlk)
        {
            Boolean isAccpect = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [AllocateDummyBlk()]");
            for (byte i = 0; i < genBlkCnts; i++)
            {
                isAccpect = false;
                for (int blkIdx = 0; blkIdx < blkStatusRemapping.Length; blkIdx++)
                {
                    if (blkStatusRemapping[blkIdx] == false)
                    {
                        if (isChoiceEvenOddBlk && (blkIdx % 2 != i%2))
                        {
                            continue;
                        }
                        isAccpect = true;
                        InkDieExtPages.dummyBlks[i] = NFInfo.GetRealBlkFromRemappBlk(this.GetRemapBlkType(), blkIdx);
                        blkStatusRemapping[blkIdx] = true;
                        break;
                    }
                }
                if (!isAccpect)
                {
                    errCode = (int)ERROR_CODE.D_ERR_FLASH;
                    return false;
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [AllocateDummyBlk()]");
            return isAccpect;
        }
        /// <summary>
        /// Only for page mode (fwNFOpMode 2) outside SLC mode: picks 3 dummy blocks for one plane,
        /// or 6 otherwise, the first three even and the rest odd. A pick that finds no free block
        /// leaves its slot, and the result stays true.
        /// </summary>
        public Boolean Build_TLC_AllocateDummyBlk(int remapBlkType, ref Boolean[] blkStatusRemapping)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_TLC_AllocateDummyBlk()]");
            Boolean isAccpect = true;
            byte blkCnts = 0;
            if (NFCFG.phyPlaneCountPerDie == 1)
            {
                blkCnts = 3;
            }
            else
            {
                blkCnts = 6;
            }
            /* After 3 Blk is build up. We do not have to reservered 2 Blk for copy_back, therefore we do not have to create this Dummy Blk. */
            if (((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) != (byte)InkModeGroup.USE_SLC_PAGE)
            && (fwNFOpMode == 2))
            {
                for (byte i = 0; i < blkCnts; i++)
                {
                    for (int blkIdx = 0; blkIdx < blkStatusRemapping.Length; blkIdx++)
                    {
                        if (blkStatusRemapping[blkIdx] == false)
                        {
                            if (i < 3)
                            {
                                if (blkIdx % 2 == 1)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (blkIdx % 2 == 0)
                                {
                                    continue;
                                }
                            }
                            InkDieExtPages.dummyBlks[i] = NFInfo.GetRealBlkFromRemappBlk(remapBlkType, blkIdx);
                            blkStatusRemapping[blkIdx] = true;
                            break;
                        }
                    }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_TLC_AllocateDummyBlk()]");
            return isAccpect;
        }
        /// <summary>
        /// Chooses the SLC area for non-SLC-mode or TLC flash. It asks a SelectingBlockIdx for 60
        /// even and 60 odd candidates and, for TLC lower-page use, rereads those blocks from the
        /// device to refresh their bit errors. It requires more than 108 candidates, derives the
        /// page status, then marks only the candidates valid.
        /// </summary>
        public Boolean Build_SLCAreaPageStatus(Object sender, ref List<BlkECCStatus> slcBlkStatus, out PageStatus SLCAreaPageStatuses)
        {
            Boolean isAccpect = true;

            BackgroundWorker backgroundWorkerForSortingWork = sender as BackgroundWorker;
            DGFlow_MainCtrlXL.FlowStatus tmpMessage = new DGFlow_MainCtrlXL.FlowStatus();

            if (NFInfo.isTLCTypeNF(NFCFG))
            {
                // slcPageStatus is reallocated here, so the page marks from
                // Build_InitialBlkPageStatus are dropped for SLC pages.
                ftlNFBlkPageCfg.slcPageStatus = new bool[NFCFG.slcPageNumPerBlk];
            }
            else
            {
                ftlNFBlkPageCfg.slcPageStatus = new bool[NFCFG.normalPageNumPerBlk];
            }
            if (NFInfo.isTLCTypeNF(NFCFG))
            {
                SLCAreaPageStatuses = new PageStatus(NFCFG.slcPageNumPerBlk);
            }
            else
            {
                SLCAreaPageStatuses = new PageStatus(NFCFG.normalPageNumPerBlk);
            }

            List<int> evenOddBlkList = new List<int>();
            // 120 blocks are requested, half even and half odd; 90 % of that (108) is the pass
            // limit below.
            int totalBlkReq = 120;
                    SelectingBlockIdx SelBestBlk;
                    byte[][] percentTable;
                    Boolean[][] slcBadAddressTable;
                    if (NFInfo.isTLCTypeNF(NFCFG))
                    {
                        if (NFCFG.phyPlaneCountPerDie == 1)
                        {
                            SelBestBlk = new SelectingBlockIdx(false, true);
                        }
                        else
                        {
                            SelBestBlk = new SelectingBlockIdx(false, false);
                        }
                        // TLC selection works on raw bit error counts with slcECCLimit and
                        // exMergeThre. Non-TLC flash uses a true/false table where counts at or
                        // above eccLimit count as bad.
                        percentTable = TransSlcBlkStatusOriToBitErrType(slcBlkStatus, false);
                        SelBestBlk.ChangeTableContent(percentTable, UISetting.ManufactureOption.slcECCLimit,UISetting.ManufactureOption.exMergeThre);
                        // SuggestTLC 
                        SelBestBlk.BlockModeScanByPageBitError(totalBlkReq / 2, totalBlkReq / 2);
                    }
                    else
                    {
                        SelBestBlk = new SelectingBlockIdx(false, false);
                        slcBadAddressTable = TransSlcBlkStatusOriToBoolType(slcBlkStatus, UISetting.ManufactureOption.eccLimit, false);
                        SelBestBlk.ChangeTableContent(slcBadAddressTable);
                        if (SelBestBlk.BlkRequire(totalBlkReq / 2, totalBlkReq / 2) == false)
                        {
                            errCode = (int)ERROR_CODE.D_ERR_FLASH;
                            return false;
                        }
                    }

            
            if (NFInfo.isTLCTypeNF(NFCFG))
            {
                // TLC
                if ((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) != (byte)InkModeGroup.USE_SLC_PAGE)
                {
                    // TLC : LowerPage
                    List<int> evenAndOdd = new List<int>();
                    // TLC lower-page mode rescans. All rows start at 60 so unscanned blocks look
                    // poor, and the bad column codes of the four planes are loaded first. Each
                    // candidate is read again, and its counts replace both the table row and
                    // slcBlkStatus. Then 55 even and 55 odd blocks are chosen.
                    percentTable = new Byte[slcBlkStatus.Count][];
                    for (int idx = 0; idx < slcBlkStatus.Count; idx++)
                    {
                        percentTable[idx] = new Byte[slcBlkStatus[idx].pageBitErrCnt.Length];
                    }

                    for (int pec = 0; pec < slcBlkStatus.Count; pec++)
                    {
                        for (int idx = 0; idx < slcBlkStatus[pec].pageBitErrCnt.Length; idx++)
                        {
                            percentTable[pec][idx] = 0;
                        }
                    }

                    /* Execute Set Ink Die Extension Page */
                    for (byte i = 0; i < 4; i++)
                    {
                        // Failure to load a plane's codes aborts with D_ERR_FW_FAIL.
                        if (GalnotoIO.SortingFlow_SetCrtlCode(i, SortingResults.sortingResultBadColumnNum[i], SortingResults.sortingResultBadColumnCtrlCode[i]) == false)
                        {
                            errCode = (int)ERROR_CODE.D_ERR_FW_FAIL;
                            return false;
                        }
                    }

                    for (int pec = 0; pec <  percentTable.Length; pec++)
                    {
                        for (int idx = 0; idx < percentTable[pec].Length; idx++)
                        {
                            percentTable[pec][idx] = 60; /* Default that every page not match our logical page are 60% */
                        }
                    }

                    evenAndOdd.AddRange(SelBestBlk.GetEvenBlkList());
                    evenAndOdd.AddRange(SelBestBlk.GetOddBlkList());

                    /* allPagePB - Test the all of block is avi to use. 
                    * Normally when you use SLC Mode, the BitErr result is right. But when you use TLC mode. This "eccPageBitErrCnt" is not right.
                    * Therefore to make all of block is avi, we have to set all of page read because all of block is prepared to test.
                    * Then rescan again to record the correct bitErr in slcBlkStatus[0].eccPageBitErrCnt[idx]*/
                    byte[] allPagePB = new byte[512];
                    for (int blkIdx = 0; blkIdx < evenAndOdd.Count; blkIdx++)
                    {
                        // Progress is blkIdx × 100 / candidates, so the last report shows less
                        // than 100 %.
                        tmpMessage.Message = "Sorting -3  ( " + (blkIdx * 100 / evenAndOdd.Count) + " %)";
                        backgroundWorkerForSortingWork.ReportProgress(1, tmpMessage);
                        LogSystem.WriteLogFile(portMappingIdx, "Sorting -3: " + blkIdx);
                        if (GalnotoIO.SortingFlow_GetSLCBlkECC(NFInfo.GetRealBlkFromRemappBlk(this.GetRemapBlkType(), evenAndOdd[blkIdx]), ref allPagePB, 4, false) == false)
                        {
                            errCode = (int)ERROR_CODE.D_ERR_FW_FAIL;
                            return false;
                        }

                        for (int idx = 0; idx < percentTable[blkIdx].Length; idx++)
                        {
                            percentTable[evenAndOdd[blkIdx]][idx] = allPagePB[idx];
                            slcBlkStatus[evenAndOdd[blkIdx]].pageBitErrCnt[idx] = allPagePB[idx];
                        }
                    }

                    tmpMessage.Message = "Starting Optimizing...";
                    backgroundWorkerForSortingWork.ReportProgress(1, tmpMessage);

                    SelBestBlk.ChangeTableContent(percentTable, UISetting.ManufactureOption.slcECCLimit, UISetting.ManufactureOption.exMergeThre);
                    // SuggestTLC 
                    SelBestBlk.BlockModeScanByPageBitError((totalBlkReq - 10) / 2, (totalBlkReq - 10) / 2);
                }
            }
            // Final candidate list, evens first, then odds.
            evenOddBlkList.AddRange(SelBestBlk.GetEvenBlkList());
            evenOddBlkList.AddRange(SelBestBlk.GetOddBlkList());
            // More than 108 candidates are needed; exactly 108 fails.
            if (evenOddBlkList.Count <= totalBlkReq * 0.9)
            {
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
                LogSystem.WriteLogFile(portMappingIdx, "if (evenGoodBlkCnt == 0) || (oddGoodBlkCnt == 0)");
                return false;
            }
            

            // Page status comes from the selector unless this is TLC in SLC mode, which copies
            // normalPageStatus instead.
            if (((InkDieExtPages.nfInkMode & (byte)InkModeGroup.USE_SLC_PAGE) != (byte)InkModeGroup.USE_SLC_PAGE) || (NFInfo.isTLCTypeNF(NFCFG) == false))
            {
                Boolean[] goodAndBadRange = (SelBestBlk.GetPageSatus());
                for (int i = 0; i < goodAndBadRange.Length; i++)
                {
                    if (goodAndBadRange[i])
                    {
                        SLCAreaPageStatuses.pageStatus[i] = true;
                    }
                    else
                    {
                        SLCAreaPageStatuses.pageStatus[i] = false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < ftlNFBlkPageCfg.normalPageStatus.Length; i++)
                {
                    if (ftlNFBlkPageCfg.normalPageStatus[i])
                    {
                        SLCAreaPageStatuses.pageStatus[i] = true;
                    }
                    else
                    {
                        SLCAreaPageStatuses.pageStatus[i] = false;
                    }
                }
            }
            // Only the candidates stay valid, so the later pickers choose SLC area blocks from
            // among them.
            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                slcBlkStatus[i].isValidBlk = false;
            }
            for (int i = 0; i < evenOddBlkList.Count; i++)
            {
                slcBlkStatus[evenOddBlkList[i]].isValidBlk = true;
            }

            // Writes the page status into slcPageStatus and refreshes numPageRBlk and numPageTlc.
            Build_SetupFTLNumOfSLCPage(SLCAreaPageStatuses);

            int evenGoodBlkCnt = 0;
            int oddGoodBlkCnt = 0;
            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                if (slcBlkStatus[i].isValidBlk)
                {
                    if (slcBlkStatus[i].blkIdx % 2 == 0)
                    {
                        evenGoodBlkCnt += 1;
                    }
                    else
                    {
                        oddGoodBlkCnt += 1;
                    }
                }
            }
            // Fails when no valid candidate remains.
            if ((evenGoodBlkCnt + oddGoodBlkCnt) == 0)
            {
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
                LogSystem.WriteLogFile(portMappingIdx, "if (evenGoodBlkCnt == 0) || (oddGoodBlkCnt == 0)");
                return false;
            }
            return isAccpect;
        }
        /// <summary>
        /// SLC-mode selection for non-TLC flash. It maps the logical SLC page status onto physical
        /// pages and widens slcPageStatus to the normal page count. It then keeps as valid the
        /// first 60 even and the first 60 odd remapped blocks not marked bad.
        /// </summary>
        public Boolean Build_SLCAreaPageStatusForSLCMode(Object sender, ref List<BlkECCStatus> slcBlkStatus, out PageStatus slcAreaPageStatuses)
        {
            Boolean isAccpect = true;

            BackgroundWorker backgroundWorkerForSortingWork = sender as BackgroundWorker;
            DGFlow_MainCtrlXL.FlowStatus tmpMessage = new DGFlow_MainCtrlXL.FlowStatus();

            Byte[] slcPageIdx = NFInfo.GetSLCPageIdx(NFCFG, !(SortingResults.sortingNFOpMode == 5));
            if (NFInfo.isTLCTypeNF(NFCFG))
            {
                slcAreaPageStatuses = new PageStatus(NFCFG.slcPageNumPerBlk);
            }
            else
            {
                slcAreaPageStatuses = new PageStatus(NFCFG.normalPageNumPerBlk);
            }

            // Every physical page starts dropped (true), and only the pages listed in slcPageIdx
            // take the logical SLC status. Example: slcPageIdx 0, 1, 3, 5 with logical status F,
            // F, T, F leave pages 0, 1 and 5 kept, and 2, 3, 4 and the rest dropped.
            for (int i = 0; i < NFCFG.normalPageNumPerBlk; i++)
            {
                slcAreaPageStatuses.pageStatus[i] = true;
            }

            for (int i = 0; i < NFCFG.slcPageNumPerBlk; i++)
            {
                if (ftlNFBlkPageCfg.slcPageStatus[i] == false)
                {
                    slcAreaPageStatuses.pageStatus[slcPageIdx[i]] = false;
                }
                else
                {
                    slcAreaPageStatuses.pageStatus[slcPageIdx[i]] = true;
                }
            }



            // Replaced by a normal-length array holding the physical status.
            ftlNFBlkPageCfg.slcPageStatus = new bool[NFCFG.normalPageNumPerBlk];
            for (int i = 0; i < ftlNFBlkPageCfg.slcPageStatus.Length; i++)
            {
                ftlNFBlkPageCfg.slcPageStatus[i] = slcAreaPageStatuses.pageStatus[i];//(1)
            }
            
            List<int> evenOddBlkList = new List<int>();

            int totalBlkReq = 60;
            // Blocks are taken in remapped order; isBadTLCBlk was set from the delete lists in
            // Build_SetFWBlockType.
            for (int i = 0; i < SortingResults.slcBlkStatus.Count; i++)
            {              
                if (totalBlkReq > 0)
                {
                    if (i % 2 == 0)
                    {
                        if (SortingResults.slcBlkStatus[i].isBadTLCBlk == false)
                        {
                            evenOddBlkList.Add(i);//(2)
                            totalBlkReq--;
                        }
                    }
                }
                else
                {
                    break;
                }
            }

            totalBlkReq = 60;
            for (int i = 0; i < SortingResults.slcBlkStatus.Count; i++)
            {
                if (totalBlkReq > 0)
                {
                    if (i % 2 == 1)
                    {
                        if (SortingResults.slcBlkStatus[i].isBadTLCBlk == false)
                        {
                            evenOddBlkList.Add(i);//(2)
                            totalBlkReq--;
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            if (evenOddBlkList.Count <= totalBlkReq * 0.9)
            {
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
                LogSystem.WriteLogFile(portMappingIdx, "if (evenGoodBlkCnt == 0) || (oddGoodBlkCnt == 0)");
                return false;
            }

            // Only the chosen blocks stay valid for the SLC area pickers.
            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                slcBlkStatus[i].isValidBlk = false;
            }
            for (int i = 0; i < evenOddBlkList.Count; i++)
            {
                slcBlkStatus[evenOddBlkList[i]].isValidBlk = true;
            }

            Build_SetupFTLNumOfSLCPage(slcAreaPageStatuses);

            int evenGoodBlkCnt = 0;
            int oddGoodBlkCnt = 0;
            for (int i = 0; i < slcBlkStatus.Count; i++)
            {
                if (slcBlkStatus[i].isValidBlk)
                {
                    if (slcBlkStatus[i].blkIdx % 2 == 0)
                    {
                        evenGoodBlkCnt += 1;
                    }
                    else
                    {
                        oddGoodBlkCnt += 1;
                    }
                }
            }

            if ((evenGoodBlkCnt + oddGoodBlkCnt) == 0)
            {
                errCode = (int)ERROR_CODE.D_ERR_FLASH;
                LogSystem.WriteLogFile(portMappingIdx, "if (evenGoodBlkCnt == 0) || (oddGoodBlkCnt == 0)");
                return false;
            }
            return isAccpect;
        }
        /// <summary>
        /// Copies the page status into slcPageStatus, which must be at least as long. It links
        /// normalPageStatus for sortingNFOpMode 4 and sets numPageRBlk and numPageTlc to the kept
        /// page counts.
        /// </summary>
        public void Build_SetupFTLNumOfSLCPage(PageStatus slcAreaPageStatuses)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [Build_SetupFWNumOfSLCPage]");
            for (int i = 0; i < slcAreaPageStatuses.pageStatus.Length; i++)
            {

                if (slcAreaPageStatuses.pageStatus[i])
                {
                    ftlNFBlkPageCfg.slcPageStatus[i] = true;                    
                }
                else
                {
                    ftlNFBlkPageCfg.slcPageStatus[i] = false;
                }
            }
            if (SortingResults.sortingNFOpMode == 4)
            {
                ftlNFBlkPageCfg.normalPageStatus = ftlNFBlkPageCfg.slcPageStatus;
            }
            FTLParameters.numPageRBlk = GetSLCValidPageCnt();
            FTLParameters.numPageTlc = GetTLCValidPageCnt();
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [Build_SetupFWNumOfSLCPage]");
        }
        /// <summary>
        /// Records the first five kept SLC pages as manufacture table pages, then sets the table's
        /// address.
        /// </summary>
        private void AllocateMTableValidPageList()
        {
            byte listCnt = 5;
            byte listIdx = 0;
            manufactureClass.ClearTableDestValidPageList();
            for (byte pageIdx=0;pageIdx<ftlNFBlkPageCfg.slcPageStatus.Length ;pageIdx++)
            {
                if (ftlNFBlkPageCfg.slcPageStatus[pageIdx] == false)
                {
                    manufactureClass.SetTableDestValidPageList(pageIdx);
                    listIdx++;
                    if (listIdx >= listCnt)
                    {
                        break;
                    }
                }
            }

            manufactureClass.SetManufactureTableRA(true);
        }
        /// <summary>
        /// 0x00 when the block-type bits of the mode equal NF_OP_TYPE_MASK; otherwise 0x01 for type
        /// MLC and 0x02 for anything else.
        /// </summary>
        public void SetMTableNFTypeUsage(InkModeGroup ftlInkMode)
        {
            if ((ftlInkMode & InkModeGroup.NF_BLK_TYPE_MASK) == InkModeGroup.NF_OP_TYPE_MASK)
            {
                manufactureClass.SetTable_TypeUsage(0x00);
            }
            else
            {
                if (NFCFG.type == "MLC")
                {
                    manufactureClass.SetTable_TypeUsage(0x01);
                }
                else
                {
                    manufactureClass.SetTable_TypeUsage(0x02);
                }
            }
        }
        /// <summary>
        /// Block, page and sector mode map to 0, 1 and 2; other values leave the table mode
        /// unchanged.
        /// </summary>
        public void SetMTableNFModeUsage(InkModeGroup ftlInkMode)
        {
            switch (ftlInkMode & InkModeGroup.NF_BLK_TYPE_MASK)
            {
                case InkModeGroup.BLOCK_MODE:
                    manufactureClass.SetTable_Mode(0x00);
                    break;
                case InkModeGroup.PAGE_MODE:
                    manufactureClass.SetTable_Mode(0x01);
                    break;
                case InkModeGroup.SECTOR_MODE:
                    manufactureClass.SetTable_Mode(0x02);
                    break;
            }
        }
        /// <summary>
        /// Position of the first bad table page among the kept SLC pages. Example: with pages 1, 3
        /// and 5 dropped and the table page at 4, the kept pages are 0, 2 and 4, giving position 2.
        /// Returns 255 when the page is dropped or absent.
        /// </summary>
        public Byte GetBadBlkTableLogicalPageIdx(byte bootCodeIdx)
        {
            for (byte idx = 0; idx < FTLParameters.numPagePerTable; idx++)
            {
                int realCalculateIdx = 0;
                for (int pageIdx = 0; pageIdx < ftlNFBlkPageCfg.slcPageStatus.Length; pageIdx++)
                {
                    if (ftlNFBlkPageCfg.slcPageStatus[pageIdx] == false)
                    {
                        if (mpBootBlkConfig.GetBBTPageIdx(bootCodeIdx, 0) == pageIdx)
                        {
                            return (byte)realCalculateIdx;
                        }
                        realCalculateIdx++;
                    }                    
                }
            }
            return byte.MaxValue;
        }
        /* Trans the Boolean of slcBlkStatus.eccPageBitErrCnt[][Boolean]	 */
        public Boolean[][] TransSlcBlkStatusOriToBoolType(List<BlkECCStatus> slcBlkStatus, byte slcECCBitErrTH, Boolean isUseBadMLCBlk)
        {
            // Works on a sorted copy, so the caller's list keeps its order. A page is true when
            // its bit errors reach the threshold. Example: threshold 20 with errors 5, 20 and 30
            // gives false, true, true.
            slcBlkStatus = slcBlkStatus.OrderBy(x => x.blkIdx).ToList();
            Boolean[][] slcBadAddressTable = new bool[slcBlkStatus.Count][];
            for (int blkIdx = 0; blkIdx < slcBlkStatus.Count; blkIdx++)
            {
                slcBadAddressTable[blkIdx] = new bool[slcBlkStatus[blkIdx].pageBitErrCnt.Length];
            }

            /* Change the eccPageBitErrCnt[][Byte] to slcBadAddressTable[][Boolean]*/
            for (int blkIdx = 0; blkIdx < slcBlkStatus.Count; blkIdx++)
            {
                for (int pageIdx = 0; pageIdx < slcBlkStatus[blkIdx].pageBitErrCnt.Length; pageIdx++)
                {
                    if (slcBlkStatus[blkIdx].pageBitErrCnt[pageIdx] >= slcECCBitErrTH)
                    {
                        slcBadAddressTable[blkIdx][pageIdx] = true;
                    }
                }
            }            
            return slcBadAddressTable;
        }
        /// <summary>
        /// Same sorted copy, holding the raw counts instead of flags.
        /// </summary>
        public Byte[][] TransSlcBlkStatusOriToBitErrType(List<BlkECCStatus> slcBlkStatus, Boolean isUseBadMLCBlk)
        {
            slcBlkStatus = slcBlkStatus.OrderBy(x => x.blkIdx).ToList();
            Byte[][] slcBadAddressTable = new Byte[slcBlkStatus.Count][];
            for (int blkIdx = 0; blkIdx < slcBlkStatus.Count; blkIdx++)
            {
                slcBadAddressTable[blkIdx] = new Byte[slcBlkStatus[blkIdx].pageBitErrCnt.Length];
            }

            for (int blkIdx = 0; blkIdx < slcBlkStatus.Count; blkIdx++)
            {
                for (int pageIdx = 0; pageIdx < slcBlkStatus[blkIdx].pageBitErrCnt.Length; pageIdx++)
                {
                    slcBadAddressTable[blkIdx][pageIdx] = slcBlkStatus[blkIdx].pageBitErrCnt[pageIdx];
                }
            }
            return slcBadAddressTable;
        }
        /// <summary>
        /// Moves each block's bit error entry for logical SLC page i to physical page
        /// slcPageIdx[i], and sets every other physical page to 60. A snapshot is taken first
        /// because the moves overwrite entries not yet read: with slcPageIdx 0, 2, 4, logical page
        /// 1 lands on page 2 before logical page 2 is moved. Rows must be at least
        /// normalPageNumPerBlk long.
        /// </summary>
        public void TransSLCPageFromLogical2Phy(ref SortingResult sortingResults )
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [TransSLCPageFromLogical2Phy]");
            Byte[] slcPageIdx = NFInfo.GetSLCPageIdx(NFCFG, !(sortingResults.sortingNFOpMode == 5 ));
            Byte[][] slcBlkStatus = new Byte[sortingResults.slcBlkStatus.Count][];
            for (int blkIdx = 0; blkIdx < sortingResults.slcBlkStatus.Count; blkIdx++)
            {
                // Every snapshot row is sized by block 0's row, so all rows must be the same
                // length.
                slcBlkStatus[blkIdx] = new Byte[sortingResults.slcBlkStatus[0].pageBitErrCnt.Length];
                Array.Copy(sortingResults.slcBlkStatus[blkIdx].pageBitErrCnt, slcBlkStatus[blkIdx], sortingResults.slcBlkStatus[0].pageBitErrCnt.Length);
            }

            for (int i = 0; i < slcPageIdx.Length; i++)
            {
                for (int blkIdx = 0; blkIdx < sortingResults.slcBlkStatus.Count; blkIdx++)
                {
                    sortingResults.slcBlkStatus[blkIdx].pageBitErrCnt[slcPageIdx[i]] = slcBlkStatus[blkIdx][i];
                }
            }

            for (int physicalPageIdx = 0; physicalPageIdx < NFCFG.normalPageNumPerBlk; physicalPageIdx++)
            {
                Boolean isUnusedPage = true;
                for (int pageIdx = 0; pageIdx < slcPageIdx.Length; pageIdx++)
                {
                    if (physicalPageIdx == slcPageIdx[pageIdx])
                    {
                        isUnusedPage = false;
                        break;
                    }
                }
                if (isUnusedPage)
                {
                    for (int blkIdx = 0; blkIdx < sortingResults.slcBlkStatus.Count; blkIdx++)
                    {
                        sortingResults.slcBlkStatus[blkIdx].pageBitErrCnt[physicalPageIdx] = 60;
                    }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [TransSLCPageFromLogical2Phy]");
        }
        /// <summary>
        /// Replaces the list with deep copies of the backup rows, keeping each original blkIdx.
        /// </summary>
        protected void RestoreSLCBlkStatus(List<BlkECCStatus> slcBlkStatusOri)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [RestoreSLCBlkStatus()]");
            SortingResults.slcBlkStatus = new List<BlkECCStatus>();
            for (int blkIdx = 0; blkIdx < slcBlkStatusOri.Count; blkIdx++)
            {
                SortingResults.slcBlkStatus.Add(new BlkECCStatus());
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].blkIdx = slcBlkStatusOri[blkIdx].blkIdx;
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isValidBlk = slcBlkStatusOri[blkIdx].isValidBlk;
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isSystemBlk = slcBlkStatusOri[blkIdx].isSystemBlk;

                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isBadTLCBlk = slcBlkStatusOri[blkIdx].isBadTLCBlk;
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].isBlkUsed = slcBlkStatusOri[blkIdx].isBlkUsed;
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].pageBitErrCnt = new Byte[slcBlkStatusOri[blkIdx].pageBitErrCnt.Length];

                for (int PIdx = 0; PIdx < SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].pageBitErrCnt.Length; PIdx++)
                {
                    SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].pageBitErrCnt[PIdx] = slcBlkStatusOri[blkIdx].pageBitErrCnt[PIdx];
                }

                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].maxBitErr = slcBlkStatusOri[blkIdx].maxBitErr;
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].avgBitErr = slcBlkStatusOri[blkIdx].avgBitErr;
                SortingResults.slcBlkStatus[(SortingResults.slcBlkStatus.Count - 1)].totalBitErr = slcBlkStatusOri[blkIdx].totalBitErr;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [RestoreSLCBlkStatus()]");
        }
        /// <summary>
        /// Deep copy, so the builds that flip isValidBlk and rewrite bit errors do not reach the
        /// backup.
        /// </summary>
        protected void BackupSLCBlkStatus(out List<BlkECCStatus> slcBlkStatusOri)
        {
            slcBlkStatusOri = new List<BlkECCStatus>();
            for (int blkIdx = 0; blkIdx < SortingResults.slcBlkStatus.Count; blkIdx++)
            {
                slcBlkStatusOri.Add(new BlkECCStatus());
                slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].blkIdx = SortingResults.slcBlkStatus[blkIdx].blkIdx;
                slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].isValidBlk = SortingResults.slcBlkStatus[blkIdx].isValidBlk;
                slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].isSystemBlk = SortingResults.slcBlkStatus[blkIdx].isSystemBlk;
                slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].isBadTLCBlk = SortingResults.slcBlkStatus[blkIdx].isBadTLCBlk;
                slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].isBlkUsed = SortingResults.slcBlkStatus[blkIdx].isBlkUsed;
                slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].pageBitErrCnt = new Byte[SortingResults.slcBlkStatus[blkIdx].pageBitErrCnt.Length];
                for (int PIdx = 0; PIdx < slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].pageBitErrCnt.Length; PIdx++)
                {
                    slcBlkStatusOri[(slcBlkStatusOri.Count - 1)].pageBitErrCnt[PIdx] = SortingResults.slcBlkStatus[blkIdx].pageBitErrCnt[PIdx];
                }
            }
        }
        // All functions update the ink value automatically through this method
        public byte GetNumberOfECU(byte idx)
        {
            // Counts the set bits of one ECU map. Example: 0x0F and 0xA5 both give 4.
            byte numberOfECU = 0;
            for (byte i = 0; i < 8; i++)
            {
                if ((InkDieExtPages.ecuMap[idx] & (1 << i)) > 0)
                {
                    numberOfECU++;
                }
            }
            return numberOfECU;
        }
        /// <summary>
        /// The same counts for all four maps, as a list in map order.
        /// </summary>
        public List<byte> GetNumberOfECU()
        {
            List<byte> numberOfECU = new List<byte>();
            numberOfECU.Add(0x00);
            numberOfECU.Add(0x00);
            numberOfECU.Add(0x00);
            numberOfECU.Add(0x00);
            for (byte ECUIdx = 0; ECUIdx < 4; ECUIdx++)
            {
                for (byte i = 0; i < 8; i++)
                {
                    if ((InkDieExtPages.ecuMap[ECUIdx] & (1 << i)) > 0)
                    {
                        numberOfECU[ECUIdx]++;
                    }
                }
            }
            return numberOfECU;
        }
    }
}
