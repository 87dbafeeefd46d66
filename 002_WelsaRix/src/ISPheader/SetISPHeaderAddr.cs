/*
 * Chooses the boot blocks of one NAND die and the page slots inside them that hold the ISP header,
 * common code, code bank, bad-block table, ink extension and boot-block page table. The main path
 * is FindBestBootingPoint. FindBootingBlkList filters the candidates from GetISPHeaderBlockList by
 * nearby bad blocks, per-page error counts in SrcStatusBEC, block parity and mean error.
 * SettingIspHeaderPages, SettingPageStatus and the Setting*Pages helpers then pick pages in SLC
 * order and store their physical indices. Before that path runs, callers have to fill its shared
 * state: CreateBitErrTable, GetBitErrInfo for each candidate, GetSLCPhyPageIdx before
 * GetLogicPageStatus, GetBadBlockList, GetTheBlockType, and GetBCInfo for MLC parts outside
 * SLC-only mode. GetThe_eX2_Addr and GetThe_eX3_Addr are a separate page search over PageStatus,
 * BlkStatus and SrcStatus that uses a neighbour margin.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ISPheader
{
    /// <summary>
    /// Results are left in public arrays for the caller to read after a call, and the outcome code
    /// goes into Status; IDisposable here only drops array references.
    /// </summary>
    class SetISPHeaderAddr : IDisposable
    {
        #region Define

        /// <summary>
        /// Target count of boot blocks, loaded from UISetting at the start of FindBestBootingPoint;
        /// RegionCheck and FindBootingBlkList compare candidate counts against it.
        /// </summary>
        private int NeededBlockNumbers;

        private byte[] sortingResultBadColumnNum;
        /// <summary>
        /// Bad-column control codes by row; FindBootingBlkList reads rows 0 and 2 only, keeping
        /// values in the range 1 to 1147 as block indices for each side.
        /// </summary>
        private int[][] sortingResultBadColumnCtrlCode;



        /// <summary>
        /// SLC page index to physical page index and back, built together by GetSLCPhyPageIdx; the
        /// stored page results are physical indices, while the status masks in the
        /// FindBestBootingPoint path are indexed by SLC index.
        /// </summary>
        private Dictionary<int, int> SLC2PhyPageIdx;
        private Dictionary<int, int> Phy2SLCPageIdx;




        public int icVer;

        /// <summary>
        /// Outcome code: set to Define.DoingStatus at the start and overwritten with
        /// Define.SettingCorrectlyError, Define.NumberNotEnoughError or the literal 5 when a step
        /// fails; callers get it as the return value or from ChkTheStatus.
        /// </summary>
        public byte Status;




        public bool BCEnable;

        /// <summary>
        /// Page slots collected by the margin search, sized MinPageNumber and filled in order
        /// through RecordIdx; -1 marks a slot not yet filled.
        /// </summary>
        public int[] MostSecurityPageIdx;

        /// <summary>
        /// Block chosen for each region; FindBestBootingPoint gives all five the contents of
        /// ISPHeaderBlkList, each as its own array made by ToArray.
        /// </summary>
        public int[] ISPheaderBlk;
        public int[] CommonCodeBlk;
        public int[] CodeBankBlk;
        public int[] BadBlkTableBlk;
        public int[] InkExtensionBlk;

        /// <summary>
        /// Jagged [boot block][slot] arrays of physical page indices; after a successful
        /// FindBestBootingPoint, every row refers to the same array as row 0.
        /// </summary>
        public int[][] ISPheaderPage;
        public int[][] CommmonCodePage;
        public int[][] CodeBankPage;
        public int[][] badBlkTableRealPage;
        public int[][] InkExtensionPage;
        public int[][] BootBlkPageTable;




        /// <summary>
        /// TLC or MLC, fixed in the constructor; it selects the error thresholds and the TLC
        /// address skip.
        /// </summary>
        private byte NFType;
        /// <summary>
        /// Set through GetTheBlockType; FindBootingBlkList maps it to the block parity that is
        /// protected or excluded.
        /// </summary>
        private byte BlockType;

        private int TheNumbersOfPlane;
        /// <summary>
        /// Total page count of every region except the ISP header, which gets its own page from
        /// SettingIspHeaderPages; both page searches need at least this many usable pages.
        /// </summary>
        private int MinPageNumber;
        private int MinCommonCodePageNumber;
        /// <summary>
        /// Right shift that turns a combined bank and page address into a block index.
        /// </summary>
        private int RAShift;
        /// <summary>
        /// Current neighbour margin for FindThePageAvaibleNumbers; the searches lower it from 2
        /// toward 0.
        /// </summary>
        private int PageEdge;
        /// <summary>
        /// Next free slot in MostSecurityPageIdx; HighPriorityPageChk resets it and
        /// FindThePageAvaibleNumbers advances it.
        /// </summary>
        private int RecordIdx;

        private int CommonCodePageNumbers;
        private int BandCodePageNumbers;

        private int badBlkTableRealPageNumbers;
        private int InkExtensionPageNumbers;
        private int BootBlkPageTableNumbers;



        private int TotalBlockNumbers;
        /// <summary>
        /// SLC pages per block, and the length of every per-page mask and error row.
        /// </summary>
        private int TotalPageNumbers;        

        /// <summary>
        /// Error values [candidate position][SLC page]; FindBootingBlkList reads the row as the
        /// block's position in GetISPHeaderBlockList, not its block number, so lookups go through
        /// TransferIdx.
        /// </summary>
        private byte[][] SrcStatusBEC;


        /// <summary>
        /// Good/bad masks read by GetThe_eX2_Addr, GetThe_eX3_Addr and ISPheaderFinding: PageStatus
        /// per page, BlkStatus per block, SrcStatus per [block][page].
        /// </summary>
        private bool[] PageStatus;
        private bool[] BlkStatus;
        /// <summary>
        /// True for SLC pages the logic page mode allows; SettingPageStatus and
        /// SettingBadBlockTable exclude pages marked false.
        /// </summary>
        private bool[] LogicPageModeStatus;
        private bool[][] SrcStatus;


        /// <summary>
        /// Boot blocks picked by FindBootingBlkList, stored as block numbers rather than candidate
        /// positions.
        /// </summary>
        private List<int> ISPHeaderBlkList;

        /// <summary>
        /// SLC indices already taken (the ISP header page); SettingPageStatus clears them from
        /// every mask it builds.
        /// </summary>
        private List<int> UsedPage;
        

        /// <summary>
        /// Block numbers treated as bad; RegionCheck rejects a candidate if any of them lies in its
        /// neighbourhood.
        /// </summary>
        private List<int> BadBlockList;
        
        public NandFlashDB.NandFlashCfg NFCFG;

        #endregion

        #region Funcion

        /// <summary>
        /// Only for the block lists (GetISPHeaderBlockList): no pages to place.
        /// </summary>
        public SetISPHeaderAddr(NandFlashDB.NandFlashCfg NFCFG)
            : this(NFCFG, 1, 0, 0, 0, 0, 0)
        {
        }

        /// <summary>
        /// Stores the region page counts and die geometry and sets Status to DoingStatus;
        /// MostSecurityPageIdx gets one slot per non-header page. With the one-argument constructor
        /// all region counts are 0, so MinPageNumber is 0 and the slot array is empty.
        /// </summary>
        public SetISPHeaderAddr(NandFlashDB.NandFlashCfg NFCFG,
                                int ISPHeaderPageNumb,
                                int CommonCodePageNumb,
                                int BandCodePageNumb,
                                int badBlkTableRealPageNumb,
                                int InkExtensionPageNumb,
                                int BootBlkPageTableNumb)
        {
            this.NFCFG = NFCFG;
            

            BlockType = 0;

            CommonCodePageNumbers = CommonCodePageNumb;
            BandCodePageNumbers = BandCodePageNumb;
            badBlkTableRealPageNumbers = badBlkTableRealPageNumb;
            InkExtensionPageNumbers = InkExtensionPageNumb;
            BootBlkPageTableNumbers = BootBlkPageTableNumb;

            TotalBlockNumbers = Convert.ToInt32(this.NFCFG.blkNumPerDie);
            TotalPageNumbers = Convert.ToInt32(this.NFCFG.slcPageNumPerBlk);


            isDisposed = false;
            Status = Define.DoingStatus;

            TheNumbersOfPlane = (int)this.NFCFG.phyPlaneCountPerDie;
            RAShift = this.NFCFG.raBlkOffset;

            RecordIdx = 0;
            PageEdge = 2;
            // The ISP header page count is not part of this sum, because SettingIspHeaderPages
            // places that page on its own.
            MinPageNumber = CommonCodePageNumb +
                            BandCodePageNumb +
                            badBlkTableRealPageNumb +
                            InkExtensionPageNumb +
                            BootBlkPageTableNumb;

            MinCommonCodePageNumber = CommonCodePageNumb;
            MostSecurityPageIdx = new int[MinPageNumber];
            // -1 can never equal a scanned page, since every scan range starts at 0 or above, so
            // the Contains test in FindThePageAvaibleNumbers treats these slots as empty.
            for (int i = 0; i < MinPageNumber; i++) MostSecurityPageIdx[i] = -1;

            // Any part NFInfo does not report as TLC is handled as MLC.
            if (WelsaRix.NFInfo.isTLCTypeNF(this.NFCFG))
            {
                NFType = (byte)NFTYPE.TLC;
            }
            else
            {
                NFType = (byte)NFTYPE.MLC;
            }
        }



        public byte ChkTheStatus()
        {
            return Status;
        }


        #endregion

        #region IDisposable Support
        /// <summary>
        /// Clears the array references; after this call the public result arrays read as null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        bool isDisposed;



        /// <summary>
        /// isDisposed turns repeated calls into no-ops; isDisposing is not consulted because only
        /// managed references are cleared.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (!isDisposed)
            {
                MostSecurityPageIdx = null;

                ISPheaderBlk = null;
                CommonCodeBlk = null;
                CodeBankBlk = null;
           
                BadBlkTableBlk = null;
                InkExtensionBlk = null;

                ISPheaderPage = null;
                CommmonCodePage = null;
                CodeBankPage = null;
                badBlkTableRealPage = null;
                InkExtensionPage = null;
                BootBlkPageTable = null;

                SrcStatus = null;

                PageStatus = null;
                BlkStatus = null;

                isDisposed = true;
            }
        }

        /// <summary>
        /// The finalizer does the same reference clearing; Dispose suppresses it once it has run.
        /// </summary>
        ~SetISPHeaderAddr()
        {
            Dispose(true);
        }
     #endregion

        #region Private



        /// <summary>
        /// Picks two header blocks with ISPheaderFinding, then fills MostSecurityPageIdx by
        /// scanning each entry of the first page list as a one-page range at margin 2, then 1, then
        /// 0. If no margin fills every slot, it repeats this with the second list. RecordIdx is not
        /// reset between margins, so pages found at a stricter margin stay first and looser passes
        /// only append to them.
        /// </summary>
        public byte GetThe_eX2_Addr()
        {
            ISPheaderFinding();

            if (Status == Define.DoingStatus)
            {
                #region Sorting Page Region
                List<int> PageAddrList_SLC_TLC_Mode = new List<int>();
                List<int> PageAddrList_SLC_Mode = new List<int>();

                // Both page lists come from NFInfo.GetSLCPageIdx, with the flag true and then
                // false, and are copied into int lists.
                byte[] SLCIdx = WelsaRix.NFInfo.GetSLCPageIdx(NFCFG, true);
                for(int i=0; i<SLCIdx.Length; i++)
                {
                    PageAddrList_SLC_TLC_Mode.Add(SLCIdx[i]);
                }
                SLCIdx = WelsaRix.NFInfo.GetSLCPageIdx(NFCFG, false);
                for (int i = 0; i < SLCIdx.Length; i++)
                {
                    PageAddrList_SLC_Mode.Add(SLCIdx[i]);
                }
                #endregion

                #region Find Max Edge Length
                bool IfFindMax = false;
                // Stops at the first margin that fills all MinPageNumber slots. With margin m, a
                // page p also needs pages p-m through p+m-1 to be good, so margin 2 around page 20
                // checks pages 18 to 21.
                for (int m = 2; m >= 0; m--)
                {
                    int PagaAvaibleNumbers = 0;

                    PageEdge = m;
                    for(int j=0; j< PageAddrList_SLC_TLC_Mode.Count; j++)
                    {
                        PagaAvaibleNumbers += FindThePageAvaibleNumbers(PageAddrList_SLC_TLC_Mode[j], PageAddrList_SLC_TLC_Mode[j]);
                    }

                    if (RecordIdx >= MinPageNumber)
                    {
                        IfFindMax = true;
                        break;
                    }
                }

                // The second list is tried only when the first list could not fill every slot at
                // any margin.
                if (IfFindMax == false)
                {
                    for (int m = 2; m >= 0; m--)
                    {
                        int PagaAvaibleNumbers = 0;

                        PageEdge = m;
                        for (int j = 0; j < PageAddrList_SLC_Mode.Count; j++)
                        {
                            PagaAvaibleNumbers += FindThePageAvaibleNumbers(PageAddrList_SLC_Mode[j], PageAddrList_SLC_Mode[j]);
                        }

                        if (RecordIdx >= MinPageNumber)
                        {
                            IfFindMax = true;
                            break;
                        }
                    }
                }


                //using this PageEdge to found common code page

                List<int> TempPageNumb;
                if (MostSecurityPageIdx != null)
                {
                    // Sorted ascending so the regions get pages in page order; any slot still at
                    // -1 sorts to the front and is dealt out first.
                    TempPageNumb = new List<int>(MostSecurityPageIdx);
                    TempPageNumb.Sort();
                    for (int i = 0; i < MostSecurityPageIdx.Length; i++)
                    {
                        MostSecurityPageIdx[i] = TempPageNumb[i];
                    }                    
                }
                #endregion
                //****************************************************************************
                #region Setting the page need by collecting seq and transferring dictionary
                for (int i = 0; i < 2; i++)
                {
                    TempPageNumb = new List<int>(MostSecurityPageIdx);

                    for (int j = 0; j < CodeBankPage[i].Length; j++)
                    {
                        CodeBankPage[i][j] = TempPageNumb[0];
                        // Remove drops the first element equal to the given value, which here is
                        // the front element itself.
                        TempPageNumb.Remove(TempPageNumb[0]);
                    }

                    for (int j = 0; j < badBlkTableRealPage[i].Length; j++)
                    {
                        badBlkTableRealPage[i][j] = TempPageNumb[0];
                        TempPageNumb.Remove(TempPageNumb[0]);
                    }


            
                    for (int j = 0; j < InkExtensionPage[i].Length; j++)
                    {
                        InkExtensionPage[i][j] = TempPageNumb[0];
                        TempPageNumb.Remove(TempPageNumb[0]);
                    }
                }

                // The common code check compares the slot count with CommmonCodePage.Length, which
                // is the number of rows in that jagged array, and sets SettingCorrectlyError when
                // the slots are fewer.
                for (int i = 0; i < 2; i++)
                {
                    TempPageNumb = new List<int>(MostSecurityPageIdx);

                    if (TempPageNumb.Count < CommmonCodePage.Length)
                    {
                        Status = Define.SettingCorrectlyError;
                    }
                    else
                    {

         
                    }
                }
                #endregion
            }
            return Status;
        }

        /// <summary>
        /// Uses the same two-block setup as GetThe_eX2_Addr but fixed page ranges. For margin 2, 1
        /// and 0 it restarts the list with pages 0 and 1 and the ranges 10–16 and 23–31, tops it up
        /// from 32–83, and at margin 0 also scans 0–85. The list is dealt to the regions in the
        /// order pages were found, without sorting.
        /// </summary>
        public byte GetThe_eX3_Addr()
        {
            ISPheaderFinding();
            
            if (Status == Define.DoingStatus)
            {
                #region Sorting Page Region
                for (int m = 2; m >= 0; m--)
                {
                    int HighPriorityPageNumber;
                    // HighPriorityPageChk clears MostSecurityPageIdx and RecordIdx, so each margin
                    // starts from an empty list.
                    HighPriorityPageNumber = HighPriorityPageChk(m);

                    if (HighPriorityPageNumber < MinPageNumber)
                    {
                        // l is the number of slots still missing and n is how many of them pages
                        // 32 to 83 filled. Example: MinPageNumber 12 with 8 high-priority pages
                        // gives l = 4; n = 3 leaves the margin too strict and moves on, while n =
                        // 4 ends the search. Appending stops at MinPageNumber, so n never exceeds
                        // l.
                        int l = MinPageNumber - HighPriorityPageNumber;
                        int n = FindThePageAvaibleNumbers(32, 83);

                        if (l > n)
                        {
                            if (m == 0)
                            {
                                // At margin 0 this is the last pass: it rescans pages 0 to 85,
                                // skipping pages already held; whatever it finds is kept even if
                                // slots remain empty.
                                FindThePageAvaibleNumbers(0, 85);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                #endregion
                //****************************************************************************
                #region Setting the page need by collecting seq and transferring dictionary
                List<int> TempPageNumb;
                // Dealt to both rows exactly as in GetThe_eX2_Addr, from a fresh copy of the list
                // each time.
                for (int j = 0; j < 2; j++)
                {
                    TempPageNumb = new List<int>(MostSecurityPageIdx);

                    for (int jj = 0; jj < CodeBankPage[j].Length; jj++)
                    {
                        CodeBankPage[j][jj] = TempPageNumb[0];
                        TempPageNumb.Remove(TempPageNumb[0]);
                    }

                    for (int jj = 0; jj < badBlkTableRealPage[j].Length; jj++)
                    {
                        badBlkTableRealPage[j][jj] = TempPageNumb[0];
                        TempPageNumb.Remove(TempPageNumb[0]);
                    }


                    for (int jj = 0; jj < InkExtensionPage[j].Length; jj++)
                    {
                        InkExtensionPage[j][jj] = TempPageNumb[0];
                        TempPageNumb.Remove(TempPageNumb[0]);
                    }
                }
                //*************************************************************************************************
                for (int j = 0; j < 2; j++)
                {
                    TempPageNumb = new List<int>(MostSecurityPageIdx);
                    if (TempPageNumb.Count < CommmonCodePage.Length)
                    {
                        Status = Define.SettingCorrectlyError;
                    }
                    else
                    {

                    }
                }
                #endregion
            }
            return Status;
        }

        /// <summary>
        /// Scans StartAddr to EndAddr inclusive, appends each qualifying page at RecordIdx, and
        /// returns how many pages it added. A page qualifies when PageStatus marks it good and
        /// every in-range page from i-PageEdge up to i+PageEdge-1 is good; neighbours outside the
        /// array are ignored. At PageEdge 0 the window is empty, so only the page itself counts.
        /// Pages already in the list are skipped, and nothing is added once RecordIdx reaches
        /// MinPageNumber.
        /// </summary>
        private int FindThePageAvaibleNumbers(int StartAddr, int EndAddr)
        {
            int Numbers = 0;
            int TotalPageNumb = EndAddr - StartAddr + 1;
            bool MakeSure = false;

            for (int i = StartAddr; i < EndAddr + 1; i++)
            {
                if (PageStatus[i] == false)
                {
                    MakeSure = false;
                }
                else
                {
                    int Edge = PageEdge;

                    if (Edge == 0) Edge++;
                    MakeSure = true;

                    for (int j = i - PageEdge; j < i + PageEdge; j++)
                    {
                        if (j < 0 || j >= PageStatus.Length)
                        {

                        }
                        else
                        {
                            if (PageStatus[j] == false)
                            {
                                MakeSure = false;
                                break;
                            }
                        }
                    }
                }
                // The list is copied again for every page, so the Contains test also sees pages
                // added earlier in this same scan.
                List<int> TempPageNumb = new List<int>(MostSecurityPageIdx);
                if (MakeSure == true && RecordIdx < MinPageNumber && !TempPageNumb.Contains(i))
                {
                    MostSecurityPageIdx[RecordIdx] = i;
                    RecordIdx++;
                    Numbers++;
                }
            }
            return Numbers;
        }

        /// <summary>
        /// Resets the collection and sets the margin. It then adds pages 0 and 1 whenever they are
        /// good, without the neighbour test, followed by qualifying pages from 10–16 and 23–31. The
        /// returned count equals RecordIdx afterwards.
        /// </summary>
        private int HighPriorityPageChk(int __Edge)
        {
            int HighPriorityPageNumber = 0;

            RecordIdx = 0;
            PageEdge = __Edge;
            for (int i = 0; i < MostSecurityPageIdx.Length; i++)
            {
                MostSecurityPageIdx[i] = -1;
            }

            if (PageStatus[0] == true)
            {
                MostSecurityPageIdx[RecordIdx] = 0;
                RecordIdx++;
                HighPriorityPageNumber++;
            }
            if (PageStatus[1] == true)
            {
                MostSecurityPageIdx[RecordIdx] = 1;
                RecordIdx++;
                HighPriorityPageNumber++;
            }
            
            HighPriorityPageNumber += FindThePageAvaibleNumbers(10, 16);
            HighPriorityPageNumber += FindThePageAvaibleNumbers(23, 31);
            
            return HighPriorityPageNumber;
        }

        private int GetTheAvaibleNumbers(bool[] _Array)
        {
            int TempNumbers = 0;
            for(int i=0; i<_Array.Length; i++)
            {
                if (_Array[i] == true) TempNumbers++;
            }
            return TempNumbers;
        }

        /// <summary>
        /// Returns the largest radius r such that, at every distance from 1 to r, the blocks at
        /// Idx-d and Idx+d that lie inside the array are good; Idx's own status is not checked.
        /// Example: BlkStatus {T,T,T,F,T} with Idx 1: distance 1 checks blocks 0 and 2, both good;
        /// distance 2 has no left neighbour and block 3 is bad, so the result is 1.
        /// </summary>
        private int FindTheMaxEdge(int Idx)
        {
            int Edge = 0;
            for (int i = 1; i < BlkStatus.Length; i++)
            {
                int TempStart = Idx - i;
                int TempEnd = Idx + i;

                if (TempStart >= 0)
                {
                    if (BlkStatus[TempStart] == false)
                    {
                        break;
                    }
                }
                if (TempEnd < BlkStatus.Length)
                {
                    if (BlkStatus[TempEnd] == false)
                    {
                        break;
                    }
                }

                Edge = i;
            }

            return Edge;
        }

        /// <summary>
        /// Same radius search as the overload above, run over a caller-supplied array.
        /// </summary>
        private int FindTheMaxEdge(int Idx, bool[] StatusArray)
        {
            int Edge = 0;
            for (int i = 1; i < StatusArray.Length; i++)
            {
                int TempStart = Idx - i;
                int TempEnd = Idx + i;

                if (TempStart >= 0)
                {
                    if (StatusArray[TempStart] == false)
                    {
                        break;
                    }
                }
                if (TempEnd < StatusArray.Length)
                {
                    if (StatusArray[TempEnd] == false)
                    {
                        break;
                    }
                }

                Edge = i;
            }

            return Edge;
        }


        /// <summary>
        /// Same radius search, run over PageStatus around page Idx.
        /// </summary>
        private int FindTheInterval(int Idx)
        {
            int TempNumbers = 0;
            for (int i = 1; i < PageStatus.Length; i++)
            {
                int TempStart = Idx - i;
                int TempEnd = Idx + i;

                if (TempStart >= 0)
                {
                    if (PageStatus[TempStart] == false)
                    {
                        break;
                    }
                }
                if (TempEnd < PageStatus.Length)
                {
                    if (PageStatus[TempEnd] == false)
                    {
                        break;
                    }
                }

                TempNumbers = i;
            }

            return TempNumbers;
        }
     #endregion

        #region Trying Use New Method to Find ISPHeader Block
        /// <summary>
        /// Walks each bank and page address pair, turns it into a block with RAShift, and takes the
        /// first plane offset whose SrcStatus entry is true. It records that block once, with its
        /// FindTheMaxEdge radius as a score when both the block and the page are good, otherwise 0.
        /// Best scores then fill ISPheaderBlk and ISPheaderPage[slot][0], where slot is the block's
        /// parity, so the two header blocks differ in parity. Fewer than two recorded blocks sets
        /// Status 5, and both arrays need two slots allocated beforehand.
        /// </summary>
        private void ISPheaderFinding()
        {  
            int[] BankAddr = { 0x000000, 0x010000, 0x020000 };
            int[] PageAddr = { 0x000, 0x100, 0x200, 0x3000, 0x4000 };
            int[] PlaneAddr = { 0x00, 0x40, 0x80 };

            // One IC version constant switches to longer address and plane tables.
            if (icVer == CommonSetting.ICVersionSetting.IC_VERSION_NUMBER_GALNOTO_AA001G_REAL_CHIP)
            {
                BankAddr = new int[] { 0x000000, 0x010000, 0x020000, 0x040000, 0x080000 };
                PageAddr = new int[] { 0x000, 0x100, 0x3A00, 0x3F00, 0x6400, 0x8E00, 0xC500, 0xDB00 };
                PlaneAddr = new int[] { 0x00, 0x01, 0x27, 0x3F, 0x7A, 0xB6 };
            }

            Dictionary<int, int> SeqTransferIdx = new Dictionary<int, int>();

            Dictionary<int, int> RecordPageValueTransferIdx = new Dictionary<int, int>();

            int _PageAddr = -1;
            int InsertNumber = 0;
            bool[] MakeSure = { false, false };


            for (int iBank = 0; iBank < BankAddr.Length; iBank++)
                for (int iPage = 0; iPage < PageAddr.Length; iPage++)
                {
                    _PageAddr = BankAddr[iBank] + PageAddr[iPage];

                    // Example: with RAShift 8, bank 0x010000 plus page 0x100 gives 0x10100, which
                    // is block 0x101.
                    int TempBlockidx = _PageAddr >> RAShift;

                    // Blocks beyond BlkStatus are dropped; for TLC, addresses with bit 8 set are
                    // skipped.
                    if (TempBlockidx >= BlkStatus.Length ||
                        (NFType == (int)NFTYPE.TLC && (_PageAddr >> 8) % 2 != 0))
                        continue;

                    for (int iPlane = 0; iPlane < PlaneAddr.Length; iPlane++)
                    {
                        // The plane table entry is used directly as a page index into PageStatus
                        // and SrcStatus.
                        int TempPageidx = PlaneAddr[iPlane];

                        if (TempPageidx >= PageStatus.Length) continue;

                        // Only the first qualifying plane counts for each block, and the
                        // ContainsKey check stops a block reached from two addresses from being
                        // scored twice.
                        if (SrcStatus[TempBlockidx][TempPageidx] == true && !SeqTransferIdx.ContainsKey(TempBlockidx))
                        {
                            if (BlkStatus[TempBlockidx] == true && PageStatus[TempPageidx] == true)
                            {
                                int Edge = FindTheMaxEdge(TempBlockidx);
                                SeqTransferIdx.Add(TempBlockidx, Edge);

                                RecordPageValueTransferIdx.Add(TempBlockidx, TempPageidx);

                                InsertNumber++;
                                break;
                            }
                            else
                            {
                                SeqTransferIdx.Add(TempBlockidx, 0);

                                RecordPageValueTransferIdx.Add(TempBlockidx, TempPageidx);

                                InsertNumber++;
                                break;
                            }
                        }

                    }
                }


            if (InsertNumber < 2)
            {
                Status = 5;
            }
            else
            {
                //Seq Dictionary Chcek Avaible ISPHader Number
                Dictionary<int, int> FinalCheckSeqTransferIdx = new Dictionary<int, int>(SeqTransferIdx);

                // Greedy pass: take the highest score (the comparison is strict, so the first one
                // enumerated wins a tie), claim its parity slot if that slot is still free, and
                // drop it. Stop once both slots are set or the candidates run out.
                bool ckBit = true;
                do
                {
                    int MaxValue = -1;                   
                    int MaxKey = 0;
                    foreach (KeyValuePair<int, int> entry in FinalCheckSeqTransferIdx)
                    {                        
                        if (entry.Value > MaxValue)
                        {
                            MaxValue = entry.Value;
                            MaxKey = entry.Key;
                        }
                    }                   

                    if (MakeSure[MaxKey % 2] == false)
                    {
                        MakeSure[MaxKey % 2] = true;
                        ISPheaderBlk[MaxKey % 2] = MaxKey;
                        ISPheaderPage[MaxKey % 2][0] = RecordPageValueTransferIdx[MaxKey];
                    }

                    FinalCheckSeqTransferIdx.Remove(MaxKey);
                    if (MakeSure[0] == true && MakeSure[1] == true) break;
                    if (FinalCheckSeqTransferIdx.Count == 0)
                    {
                        MakeSure[0] = false;
                        MakeSure[1] = false;
                        ckBit = false;
                        break;
                    }

                } while (true);


                // Fallback when one parity never appeared: both slots are overwritten with the two
                // highest-scoring blocks from the full set, whatever their parity. At least two
                // entries exist here because InsertNumber counts every Add.
                if (ckBit == false)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        int MaxValue = -1;
                        int MaxKey = 0;
                        foreach (KeyValuePair<int, int> entry in SeqTransferIdx)
                        {                            
                            if (entry.Value > MaxValue)
                            {
                                MaxValue = entry.Value;
                                MaxKey = entry.Key;
                            }
                        }

                        MakeSure[i] = true;
                        ISPheaderBlk[i] = MaxKey;
                        ISPheaderPage[i][0] = RecordPageValueTransferIdx[MaxKey];
                        SeqTransferIdx.Remove(MaxKey);
                    }
                }
            }
        }

        # endregion

        #region Trying Use New Method to Find Booting Block Point
        /// <summary>
        /// Founding the best booting point..
        /// </summary>
        public byte FindBestBootingPoint()
        {
            // Reset so that only a failure in this run changes the returned code, since each later
            // step reports a failure by overwriting Status.
            Status = Define.DoingStatus;

            NeededBlockNumbers = UISetting.SortingSetting.COMMON.numOfBootBlk;
            // TransferIdx maps each candidate block number to its row in SrcStatusBEC; the call
            // also fills ISPHeaderBlkList.
            Dictionary<int, int> TransferIdx = FindBootingBlkList();

            if (Status != Define.NumberNotEnoughError)
            {                
                // One row per chosen block for each region; ISPheaderPage rows are left null for
                // SettingIspHeaderPages to fill.
                SettingInit(ISPHeaderBlkList.Count);

                ISPheaderBlk = ISPHeaderBlkList.ToArray();
                CommonCodeBlk = ISPHeaderBlkList.ToArray();
                CodeBankBlk = ISPHeaderBlkList.ToArray();
                BadBlkTableBlk = ISPHeaderBlkList.ToArray();
                InkExtensionBlk = ISPHeaderBlkList.ToArray();

                SettingIspHeaderPages(TransferIdx);

                // Row 0 is still null when no probe page maps to an SLC index; Status 5 is then
                // returned before any other region is placed.
                if (ISPheaderPage[0] == null)
                {
                    Status = 5;
                    return Status;
                }

                // Scratch mask indexed by SLC page: SettingPageStatus fills it, and each placement
                // step clears the pages it takes.
                bool[] TempPageStatus = new bool[TotalPageNumbers];

                bool IfFindAddr = SettingPageStatus(TransferIdx, ref TempPageStatus);

                if (IfFindAddr == false)
                {
                    Status = Define.SettingCorrectlyError;
                }
                else
                {                    

                    // The bad-block table is placed first, and each later region takes the lowest
                    // SLC pages still free, so this call order decides which region lands on lower
                    // pages. A shortage sets SettingCorrectlyError, but the remaining placements
                    // still run.
                    SettingBadBlockTable(ref TempPageStatus, ref badBlkTableRealPage, badBlkTableRealPageNumbers);
                    SettingOtherPages(ref TempPageStatus, ref CommmonCodePage);
                    SettingOtherPages(ref TempPageStatus, ref CodeBankPage);
                    SettingOtherPages(ref TempPageStatus, ref InkExtensionPage);

                    SettingOtherPages(ref TempPageStatus, ref BootBlkPageTable);

                    #region copy other block isp page
                    // Rows 1 onward get a reference to row 0's array, not a copy, so every boot
                    // block shares one page list and a write to one row shows in all of them.
                    for (int i = 1; i < ISPHeaderBlkList.Count; i++)
                    {
                        ISPheaderPage[i] = ISPheaderPage[0];
                        CommmonCodePage[i] = CommmonCodePage[0];
                        CodeBankPage[i] = CodeBankPage[0];
                        badBlkTableRealPage[i] = badBlkTableRealPage[0];
                        InkExtensionPage[i] = InkExtensionPage[0];
                        BootBlkPageTable[i] = BootBlkPageTable[0];
                    }
                    #endregion
                }
            }

            return Status;
        }

        /// <summary>
        /// TempPageStatusRecord refers to the caller's array, so clearing pages outside the logic
        /// mode clears them in the caller's mask too. mmR, the start of the first longest run, only
        /// offsets the write index: each pass takes the lowest page still true, stores its physical
        /// index in _Array[0] and clears it. Example: mask {F,T,T,F,T} with SeqPageNumb 2 gives SLC
        /// pages 1 and 2. If the mask ran out, IndexOf would return -1 and the lookup would throw,
        /// but SettingPageStatus already requires MinPageNumber free pages.
        /// </summary>
        private void SettingBadBlockTable(ref bool[] _PageStatusRecord, ref int[][] _Array, int SeqPageNumb)
        {
            bool[] TempPageStatusRecord = new bool[TotalPageNumbers];
            TempPageStatusRecord = _PageStatusRecord;


            for (int i = 0; i < TotalPageNumbers; i++)
            {
                if (LogicPageModeStatus[i] == false)
                    TempPageStatusRecord[i] = false;
            }


            int[] TempLength = new int[TotalPageNumbers];
            int MaxIntervalLength = GetTheMaxIntervalList(TempPageStatusRecord, ref TempLength);

            int MaxAmount = TempLength.Max();

            int mmR = Array.IndexOf(TempLength, MaxAmount) - (MaxAmount - 1);

            for (int i = mmR; i < mmR + SeqPageNumb; i++)
            {
                int IdxStatus = Array.IndexOf(TempPageStatusRecord, true);
                _Array[0][i - mmR] = SLC2PhyPageIdx[IdxStatus];
                _PageStatusRecord[IdxStatus] = false;
            }
        }

        /// <summary>
        /// Fills row 0 with the lowest free SLC pages as physical indices, clearing each one in the
        /// mask. If fewer pages are free than the row length, nothing is written and Status becomes
        /// SettingCorrectlyError; an empty row always passes.
        /// </summary>
        private void SettingOtherPages(ref bool[] _PageStatusRecord, ref int[][] _Array)
        {
            if (Array.FindAll(_PageStatusRecord, delegate(bool PageStatus) { return PageStatus; }).Count() >= _Array[0].Length)
            {
                for (int i = 0; i < _Array[0].Length; i++)
                {
                    int IdxStatus = Array.IndexOf(_PageStatusRecord, true);
                    _Array[0][i] = SLC2PhyPageIdx[IdxStatus];
                    _PageStatusRecord[IdxStatus] = false;
                }
            }
            else
            {
                Status = Define.SettingCorrectlyError;
            }
        }

        /// <summary>
        /// Places the common code pages from the start of the first longest free run. Example: mask
        /// {F,T,T,T,F} gives run lengths {0,1,2,3,0}; the maximum 3 is at index 3, so mmR = 1 and
        /// two pages land on SLC 1 and 2. Unlike SettingOtherPages, it writes by position without
        /// re-reading the mask at each index.
        /// </summary>
        private void SettingCommonCodePages(ref bool[] ThePageStatusRecord)
        {
            int[] TempLength = new int[TotalPageNumbers];
            int MaxIntervalLength = GetTheMaxIntervalList(ThePageStatusRecord, ref TempLength);

            int MaxAmount = TempLength.Max();

            int mmR = Array.IndexOf(TempLength, MaxAmount) - (MaxAmount - 1);

            for (int i = mmR; i < mmR + CommmonCodePage[0].Length; i++)
            {
                CommmonCodePage[0][i - mmR] = SLC2PhyPageIdx[i];
                ThePageStatusRecord[i] = false;
            }
        }

        /// <summary>
        /// Candidate boot blocks: every bank base plus page offset, shifted right by RAShift and
        /// kept if below TotalBlockNumbers; for TLC, offsets with bit 0x100 set are skipped.
        /// Duplicates are dropped and the list is sorted. FindBootingBlkList treats a block's
        /// position in this list as its row in SrcStatusBEC.
        /// </summary>
        public List<int> GetISPHeaderBlockList()
        {
            List<int> ISPHeaderBlkList = new List<int>();
            int BlkIdx = -1;
            int[] BankAddr = { 0x000000, 0x010000, 0x020000 };
            int[] PageAddr = { 0x000, 0x100, 0x200, 0x3000, 0x4000 };

            if (icVer == CommonSetting.ICVersionSetting.IC_VERSION_NUMBER_GALNOTO_AA001G_REAL_CHIP)
            {
                BankAddr = new int[] { 0x000000, 0x010000, 0x020000, 0x040000, 0x080000 };
                PageAddr = new int[] { 0x000, 0x100, 0x3A00, 0x3F00, 0x6400, 0x8E00, 0xC500, 0xDB00 };
            }

            for (int iBank = 0; iBank < BankAddr.Length; iBank++)
                for (int iPage = 0; iPage < PageAddr.Length; iPage++)
                {
                    if (NFType == (int)NFTYPE.TLC && (PageAddr[iPage] & 0x100) != 0) continue;

                    BlkIdx = (BankAddr[iBank] + PageAddr[iPage]) >> RAShift;

                    if (BlkIdx >= TotalBlockNumbers) continue;

                    if (!ISPHeaderBlkList.Contains(BlkIdx))
                    {
                        ISPHeaderBlkList.Add(BlkIdx);
                    }
                }

            ISPHeaderBlkList.Sort();

            return ISPHeaderBlkList;
        }

        /// <summary>
        /// Copies one block's per-page values into row Idx, which is the block's position in the
        /// candidate list; CreateBitErrTable has to run first, and CopyTo throws if the source is
        /// longer than the row.
        /// </summary>
        public void GetBitErrInfo(int Idx, byte[] BitErrInfo)
        {
            BitErrInfo.CopyTo(SrcStatusBEC[Idx], 0);
        }

        /// <summary>
        /// Allocates BlkNumbers rows of TotalPageNumbers zeros; a row never filled reads as
        /// error-free and passes every threshold.
        /// </summary>
        public void CreateBitErrTable(int BlkNumbers)
        {
            SrcStatusBEC = new byte[BlkNumbers][];
            for (int i = 0; i < BlkNumbers; i++)
            {
                SrcStatusBEC[i] = new byte[TotalPageNumbers];
            }
        }

        public void GetTheBlockType(byte _blktype)
        {
            BlockType = _blktype;
        }

        /// <summary>
        /// Builds both directions of the page map from the first TotalPageNumbers entries; a
        /// repeated physical index makes Dictionary.Add throw. This has to run before
        /// GetLogicPageStatus, which reads Phy2SLCPageIdx.
        /// </summary>
        public void GetSLCPhyPageIdx(byte[] SLCPagePhyIdx)
        {
            SLC2PhyPageIdx = new Dictionary<int, int>();
            Phy2SLCPageIdx = new Dictionary<int, int>();

            for (int i = 0; i < TotalPageNumbers; i++)
            {
                SLC2PhyPageIdx.Add(i, SLCPagePhyIdx[i]);
                Phy2SLCPageIdx.Add(SLCPagePhyIdx[i], i);
            }
        }

        /// <summary>
        /// Converts a per-physical-page flag into LogicPageModeStatus per SLC page, inverted: a
        /// true input marks the page unusable. Physical pages with no SLC index are ignored, and
        /// SLC pages never reached stay false, which also means unusable.
        /// </summary>
        public void GetLogicPageStatus(bool[] _LogicPageStatus)
        {
            LogicPageModeStatus = new bool[TotalPageNumbers];
            

            for(int i=0; i<_LogicPageStatus.Length; i++)
            {
                if (Phy2SLCPageIdx.ContainsKey(i) == false)
                {

                }
                else
                {
                    if (_LogicPageStatus[i] == true)
                    {
                        LogicPageModeStatus[Phy2SLCPageIdx[i]] = false;
                    }
                    else
                    {
                        LogicPageModeStatus[Phy2SLCPageIdx[i]] = true;
                    }
                }

                
            }
        }

        /// <summary>
        /// Keeps the caller's list by reference for RegionCheck to read.
        /// </summary>
        public void GetBadBlockList(List<int> MPBadBlockList)
        {
            BadBlockList = MPBadBlockList;
        }

        /// <summary>
        /// Keeps both arrays by reference; of CtrlCode, only rows 0 and 2 are read.
        /// </summary>
        public void GetBCInfo(byte[] BadColumnNum, int[][] CtrlCode)
        {
            this.sortingResultBadColumnNum = BadColumnNum;
            this.sortingResultBadColumnCtrlCode = CtrlCode;
        }

        /// <summary>
        /// Replaces the caller's array with a new one holding the physical index of each SLC index;
        /// an entry without a mapping throws.
        /// </summary>
        private void ChangeSLCtoPhyPageIdx(ref int[] _Array)
        {
            int[] TempArry = new int[_Array.Length];
            for (int i = 0; i < _Array.Length; i++)
            {
                TempArry[i] = SLC2PhyPageIdx[_Array[i]];
            }
            _Array = TempArry;
        }

        /// <summary>
        /// Returns, in row order, the SrcStatusBEC rows in which every page is below
        /// GetBitErrThreshold; the result holds candidate positions, not block numbers.
        /// </summary>
        private List<int> OrderByBestBlockMode()
        {
            List<int> BlockList = new List<int>();

            int ThresHold = GetBitErrThreshold();
            for (int i = 0; i < this.SrcStatusBEC.Length; i++)
            {
                bool IsAvaible = true;

                for (int j = 0; j < TotalPageNumbers; j++)
                {
                    if (SrcStatusBEC[i][j] >= ThresHold)
                    {
                        IsAvaible = false;
                        break;
                    }
                }

                if (IsAvaible == true)
                {
                    BlockList.Add(i);
                }
            }
            return BlockList;
        }

        //使用BlockList，計算平均錯誤數
        private List<int> OrderByAvgErrorCount(List<int> BlkIdxList)
        {
            // Computes the mean value per page for each row and sorts rows by it in ascending
            // order; OrderBy is stable, so equal means keep their input order. Example with 4
            // pages {1,3,0,4}: the sum is 8 and the mean 2.0. A repeated row in BlkIdxList makes
            // Dictionary.Add throw.
            Dictionary<int, double> ErrCountList = new Dictionary<int, double>();
            for (int i = 0; i < BlkIdxList.Count; i++)
            {
                int TempAvg = 0;
                for (int j = 0; j < TotalPageNumbers; j++)
                {
                    TempAvg += SrcStatusBEC[BlkIdxList[i]][j];
                }

                double AvgCount = (double)TempAvg / (double)TotalPageNumbers;
                ErrCountList.Add(BlkIdxList[i], AvgCount);
            }
            IEnumerable<int> ResultList = ErrCountList.OrderBy(entry => entry.Value).Select(entry => entry.Key);
            List<int> Result = new List<int>(ResultList);
            return Result;
        }

        /// <summary>
        /// Keeps candidates with no BadBlockList entry nearby, trying radius RegionScr first and
        /// shrinking by one until more than NeededBlockNumbers pass. The last pass's list is
        /// returned even if it is short, and radius 0 is never tried. The window is lbound to
        /// ubound-1, so block 10 at radius 3 checks blocks 7 to 12. A candidate whose every page is
        /// at or above the threshold is skipped.
        /// </summary>
        private List<int> RegionCheck(List<int> BlkIdxList, int RegionScr)
        {
            
            List<int> temp = new List<int>();


            int ThresHold = GetBitErrThreshold();

            for (int i = RegionScr; i > 0; i--)
            {
                temp.Clear();

                for (int j = 0; j < BlkIdxList.Count; j++)
                {
                    int outc = 0;
                    for (int ii = 0; ii < TotalPageNumbers; ii++)
                    {
                        // Rows are read by the loop position j, which matches the candidate order
                        // of GetISPHeaderBlockList.
                        if (SrcStatusBEC[j][ii] >= ThresHold)
                        {
                            outc++;
                        }
                    }


                    if (outc == TotalPageNumbers)
                    {
                        continue;
                    }

                    int lbound = lbound = BlkIdxList[j] - i;
                    if (BlkIdxList[j] - i < 0)
                    {
                        lbound = 0;
                    }
                    int ubound = ubound = BlkIdxList[j] + i;
                    if (BlkIdxList[j] + i > TotalBlockNumbers)
                    {
                        ubound = TotalBlockNumbers;
                    }

                    bool InRegionBadBlk = false;

                    for (int k = lbound; k < ubound; k++)
                    {
                        if (this.BadBlockList.Contains(k))
                        {
                            InRegionBadBlk = true;
                            break;
                        }
                    }

                    if (InRegionBadBlk == false)
                        temp.Add(BlkIdxList[j]);
                }

                // Strictly more than needed is required, so exactly NeededBlockNumbers survivors
                // still leads to a smaller radius.
                if (temp.Count > this.NeededBlockNumbers)
                {
                    break;
                }
            }
            return temp;
        }

        /// <summary>
        /// Looks for the strictest page mask that still fits every region. The outer loop is the
        /// neighbour margin i = 2, 1, 0; the inner loop raises the error limit j from 3 in steps of
        /// 3. A page survives if the logic mode allows it and every chosen block's value is below
        /// j. Pages within i of a failed page, and used pages, are then cleared. The first mask
        /// with MinPageNumber free pages and a run of at least badBlkTableRealPageNumbers wins, and
        /// PageStatusRecord keeps the last mask tried.
        /// </summary>
        private bool SettingPageStatus(Dictionary<int, int> TransferIdx, ref bool[] PageStatusRecord)
        {
            bool IfCheckedOK = false;
            int ThresHold;

            if (NFType == (int)NFTYPE.MLC)
            {
                ThresHold = 24;
            }
            else
            {
                ThresHold = 36;
            }

            for (int i = 2; i >= 0; i--)
            {
                // Example for MLC: margins 2 and 1 try j = 3, 6, ..., 21; margin 0 tries j = 3, 6,
                // ..., 30 against the raised limit of 32. For TLC the steps run to 33, then to 57.
                for (int j = 3; j < ThresHold; j += 3)
                {
                    for (int k = 0; k < TotalPageNumbers; k++)
                    {
                        if (LogicPageModeStatus[k] == true)
                            PageStatusRecord[k] = true;
                        else
                        {
                            PageStatusRecord[k] = false;
                            continue;
                        }
                        for (int kk = 0; kk < ISPHeaderBlkList.Count; kk++)
                        {
                            int BlkIdx = TransferIdx[ISPHeaderBlkList[kk]];
                            if (this.SrcStatusBEC[BlkIdx][k] >= j)
                            {
                                PageStatusRecord[k] = false;
                            }
                        }
                    }

                    // The margin is taken around the pages found bad above, not around pages it
                    // clears itself.
                    bool[] BadPageCheck = (bool[])PageStatusRecord.Clone();
                    for (int kk = 0; kk < TotalPageNumbers; kk++)
                    {
                        if (BadPageCheck[kk] == false)
                        {
                            // Example: with i = 1, a failed page 5 clears pages 4, 5 and 6,
                            // clipped to the array.
                            for (int kkk = kk - i; kkk < kk + i + 1; kkk++)
                            {
                                if (kkk < 0) continue;

                                if (kkk >= PageStatusRecord.Length) break;
                                    PageStatusRecord[kkk] = false;
                            }
                        }
                        // UsedPage holds SLC indices, which matches how the mask is indexed.
                        if (UsedPage.Contains(kk))
                            PageStatusRecord[kk] = false;
                    }

                    int[] TempLength = new int[PageStatusRecord.Length];
                    int MaxInterval = GetTheMaxIntervalList(PageStatusRecord, ref TempLength);
                    int incP = CheckSubIntervalIncreasePages(TempLength) + MinCommonCodePageNumber;
                    int availiblePage = Array.FindAll(PageStatusRecord, delegate (bool PageStatus) { return PageStatus; }).Count();

                    if (availiblePage >= MinPageNumber)
                    {
                        if (MaxInterval >= badBlkTableRealPageNumbers)
                        {
                            IfCheckedOK = true;
                            break;
                        }
                    }
                }

                if (IfCheckedOK == true)
                    break;
                // After the margin-1 pass fails, the limit is raised for the final margin-0 pass.
                if (i == 1)
                    ThresHold = GetBitErrThreshold();
            }
            return IfCheckedOK;
        }

        /// <summary>
        /// Marks a page usable when no chosen block's value exceeds GetBitErrThreshold; unlike
        /// SettingPageStatus, a value equal to the threshold still passes and the logic mode is not
        /// consulted.
        /// </summary>
        private void FindISPHeaderPageIdx(Dictionary<int, int> TransferIdx, ref bool[] PageStatusRecord)
        {
            int ThresHold = GetBitErrThreshold();

            for (int i = 0; i < TotalPageNumbers; i++)
            {
                PageStatusRecord[i] = true;
                for (int j = 0; j < ISPHeaderBlkList.Count; j++)
                {
                    int BlkIdx = TransferIdx[ISPHeaderBlkList[j]];
                    if (this.SrcStatusBEC[BlkIdx][i] > ThresHold)
                    {
                        PageStatusRecord[i] = false;
                    }
                }
            }
        }

        /// <summary>
        /// 32 for MLC and 60 for any other type; used by the block filter, RegionCheck and the last
        /// SettingPageStatus pass.
        /// </summary>
        private int GetBitErrThreshold()
        {
            int ThresHold = 0;
            if (NFType == (int)NFTYPE.MLC)
            {
                ThresHold = 32;
            }
            else
            {
                ThresHold = 60;
            }

            return ThresHold;
        }

        /// <summary>
        /// Maps the fixed physical probe pages to SLC indices and counts how many lie from the
        /// longest run's start mmR up to, but not including, the value MaxAmount.
        /// </summary>
        private int CheckSubIntervalIncreasePages(int[] IntervalLength)
        {
            List<int> CheckIdx = new List<int>();
            int[] TestIdx = { 0x00, 0x01, 0x27, 0x3F, 0x7A, 0xB6 };
            for (int i = 0; i < TestIdx.Length; i++)
            {
                if (Phy2SLCPageIdx.ContainsKey(TestIdx[i]) == false)
                {
                    continue;
                }
                int TempV = Phy2SLCPageIdx[TestIdx[i]];

                if (!CheckIdx.Contains(TempV)) CheckIdx.Add(TempV);
            }

            int MaxAmount = IntervalLength.Max();

            int mmR = Array.IndexOf(IntervalLength, MaxAmount) - (MaxAmount - 1);

            int AddingNumber = 0;

            for (int i = mmR; i < MaxAmount; i++)
            {
                if (CheckIdx.Contains(i))
                {
                    AddingNumber++;
                }
            }


            return AddingNumber;
        }

        /// <summary>
        /// Fills ISPHeaderBlkList and returns TransferIdx (block number to candidate position);
        /// TransferIdxR is the reverse map. It runs RegionCheck at radius 3, then a bad-column
        /// parity filter for MLC outside SLC-only mode. The result is intersected with blocks whose
        /// pages all stay below the threshold. Blocks are then chosen by mean error, one even and
        /// one odd first; if too few survive, the list is topped up from the other candidates.
        /// </summary>
        private Dictionary<int, int> FindBootingBlkList()
        {
            ISPHeaderBlkList = new List<int>();
            Dictionary<int, int> TransferIdx = new Dictionary<int, int>();
            Dictionary<int, int> TransferIdxR = new Dictionary<int, int>();

            List<int> AvaibleBlkList = GetISPHeaderBlockList();

            for (int i = 0; i < AvaibleBlkList.Count; i++)
            {
                TransferIdx.Add(AvaibleBlkList[i], i);
                TransferIdxR.Add(i, AvaibleBlkList[i]);
            }

            List<int> minimum = new List<int>(RegionCheck(AvaibleBlkList, 3));

            // chipType marks the parity this block type protects: EX_1 protects odd blocks, EX_2
            // even blocks, EX_3 to EX_6_MSB both, and any other type neither.
            if (this.NFType == (int)NFTYPE.MLC && this.NFCFG.operationFlag != Define.NFOperationFlag.SLC_ONLY)
            {
                #region MLC : Forcibly saving a SLC block on the front of the region.

                List<int> eX0Block = new List<int>();
                List<int> eX1Block = new List<int>();

                bool[] chipType = { false, false };
                switch (this.BlockType)
                {
                    case (int)Define.BlockType.EX_1:
                        chipType[1] = true;
                        break;
                    case (int)Define.BlockType.EX_2:
                        chipType[0] = true;
                        break;
                    case (int)Define.BlockType.EX_3:
                    case (int)Define.BlockType.EX_4:
                    case (int)Define.BlockType.EX_5:
                    case (int)Define.BlockType.EX_6_MSB:
                        chipType[0] = true;
                        chipType[1] = true;
                        break;
                }

                #region eX0 Bad Column : Block Index
                foreach (int badCol in this.sortingResultBadColumnCtrlCode[0])
                {
                    int badColVal = badCol;
                    if (badColVal > 0 && badColVal <= 1147)
                    {
                        eX0Block.Add(badColVal);
                    }
                }
                #endregion

                #region eX1 Bad Column : Block Index
                foreach (int badCol in this.sortingResultBadColumnCtrlCode[2])
                {
                    int badColVal = badCol;
                    if (badColVal > 0 && badColVal <= 1147)
                    {
                        eX1Block.Add(badColVal);
                    }
                }
                #endregion

                // Example: 4 codes in row 0 and 1 in row 2 with BlockType EX_2. eX0 is larger and
                // above 2, and chipType[1] is false, so every even block is removed from minimum.
                if (eX0Block.Count >= 1 && eX1Block.Count >= 1)
                {
                    #region Remove eX0/eX1 Bad Column : Block Index (> 2) by opposite side chip (establish first block in Booting Block region for eX0/eX1)
                    if (eX0Block.Count > eX1Block.Count && eX0Block.Count > 2)
                    {
                        // Walking backwards means RemoveAt never shifts an entry that has not been
                        // visited yet.
                        for (int i = minimum.Count - 1; i >= 0; i--)
                        {
                            if (minimum[i] % 2 == 0 && !chipType[1])
                                minimum.RemoveAt(i);
                        }
                    }

                    if (eX1Block.Count > eX0Block.Count && eX1Block.Count > 2)
                    {
                        for (int i = minimum.Count - 1; i >= 0; i--)
                        {
                            if (minimum[i] % 2 == 1 && !chipType[0])
                                minimum.RemoveAt(i);
                        }
                    }
                    #endregion
                }
                #endregion
            }

            // _T holds candidate positions, so the block numbers in minimum go through TransferIdx
            // before being compared.
            List<int> _T = new List<int>(OrderByBestBlockMode());
            List<int> minimum2 = new List<int>();
            // If RegionCheck kept enough blocks, those that also pass the error filter are
            // preferred, with a fallback to all of them rather than a short list. Otherwise the
            // error filter alone decides and the region check is dropped.
            if (minimum.Count >= NeededBlockNumbers)
            {
                foreach (int t in minimum)
                {
                    int idx = t;
                    int inde = TransferIdx[idx];
                    if (_T.Contains(inde)) minimum2.Add(inde);
                }

                if (minimum2.Count < NeededBlockNumbers)
                {
                    minimum2.Clear();
                    foreach (int t in minimum)
                    {
                        int idx = t;
                        int inde = TransferIdx[idx];
                        minimum2.Add(inde);
                    }
                }
            }
            else
            {
                minimum2 = _T;
            }

            // Sorts by mean error, picks the best even block and then the best odd block by block
            // number, and fills the rest from the front of what remains. Each pick removes one
            // entry, so at least RemainingBlk entries are left. Example: needing 3, with blocks
            // sorted 8, 12, 5, 9, the result is 8, 5, 12.
            if (minimum2.Count >= NeededBlockNumbers)
            {
                List<int> systemDevideRegion = new List<int>(OrderByAvgErrorCount(minimum2));

                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < systemDevideRegion.Count; j++)
                    {
                        if (TransferIdxR[systemDevideRegion[j]] % 2 == i)
                        {
                            ISPHeaderBlkList.Add(TransferIdxR[systemDevideRegion[j]]);
                            systemDevideRegion.RemoveAt(j);
                            break;
                        }
                    }
                }

                int RemainingBlk = NeededBlockNumbers - ISPHeaderBlkList.Count;
                for (int i = 0; i < RemainingBlk; i++)
                {
                    ISPHeaderBlkList.Add(TransferIdxR[systemDevideRegion[i]]);
                }
            }
            else
            {
                // oriCount is the survivor count before any parity exclusion, so excluded
                // survivors still count toward RemainingBlk.
                int oriCount = minimum2.Count;

                bool[] chkTyp = { false, false };
                // Only for MLC in SLC-only mode, chkTyp marks a parity to exclude: EX_1 drops odd
                // blocks and EX_2 even blocks; otherwise nothing is excluded.
                if (this.NFType == (int)NFTYPE.MLC && this.NFCFG.operationFlag == Define.NFOperationFlag.SLC_ONLY)
                {
                    #region MLC : Forcibly saving a SLC block on the front of the region for SLC Only.
                    switch (this.BlockType)
                    {
                        case (int)Define.BlockType.EX_1:
                            chkTyp[1] = true;
                            break;

                        case (int)Define.BlockType.EX_2:
                            chkTyp[0] = true;
                            break;
                    }
                    #endregion
                }

                if (minimum2.Count == 0)
                {

                }
                else
                {
                    for (int i = 0; i < minimum2.Count; i++)
                    {
                        if (chkTyp[TransferIdxR[minimum2[i]] % 2] == false)
                            ISPHeaderBlkList.Add(TransferIdxR[minimum2[i]]);
                    }
                }

                // Others is every SrcStatusBEC row that is not already a survivor, sorted by mean
                // error.
                List<int> Others = new List<int>();
                for (int ii = 0; ii < SrcStatusBEC.Length; ii++)
                {
                    if (!minimum2.Contains(ii))
                        Others.Add(ii);
                }
                List<int> systemDevideRegion = new List<int>(OrderByAvgErrorCount(Others));

                int RemainingBlk = NeededBlockNumbers - oriCount;
                // With more others than missing slots, it walks the sorted list, skipping excluded
                // parities, until the list reaches NeededBlockNumbers. Otherwise only the first
                // RemainingBlk entries are tried, so an excluded entry leaves its slot empty.
                if (systemDevideRegion.Count > RemainingBlk)
                {
                    for (int i = 0; i < systemDevideRegion.Count; i++)
                    {
                        if (i >= systemDevideRegion.Count) continue;
                        if (chkTyp[TransferIdxR[systemDevideRegion[i]] % 2] == true)
                        {
                            continue;
                        }
                        else
                        {
                            ISPHeaderBlkList.Add(TransferIdxR[systemDevideRegion[i]]);
                        }

                        if (ISPHeaderBlkList.Count >= NeededBlockNumbers)
                            break;
                    }
                }
                else
                {
                    for (int i = 0; i < RemainingBlk; i++)
                    {
                        if (i >= systemDevideRegion.Count) continue;
                        if (chkTyp[TransferIdxR[systemDevideRegion[i]] % 2] == true)
                        {
                            continue;
                        }
                        else
                        {
                            ISPHeaderBlkList.Add(TransferIdxR[systemDevideRegion[i]]);
                        }
                    }
                }
            }

            // Only an empty list is an error; a list shorter than NeededBlockNumbers is returned
            // as it is.
            if (ISPHeaderBlkList.Count < 1)
            {
                Status = Define.NumberNotEnoughError;
            }

            return TransferIdx;
        }

        /// <summary>
        /// Writes into TempLenght the length of the run of true entries ending at each index and
        /// leaves other entries untouched, so callers pass a freshly zeroed array. Example:
        /// {T,T,F,T} gives {1,2,0,1} and returns 2. The returned maximum starts at index 1, so a
        /// run made only of index 0 returns 0 while TempLenght[0] is 1.
        /// </summary>
        private int GetTheMaxIntervalList(bool[] Array, ref int[] TempLenght)
        {
            int TheMaxIntervalLength = 0;
            if (Array[0] == true) TempLenght[0] = 1;

            for (int i = 1; i < Array.Length; i++)
            {
                if (Array[i] == true)
                {
                    TempLenght[i] = TempLenght[i - 1] + 1;
                    if (TempLenght[i] > TheMaxIntervalLength)
                    {
                        TheMaxIntervalLength = TempLenght[i];
                    }
                }
            }

            return TheMaxIntervalLength;
        }

        /// <summary>
        /// Allocates one row per boot block for each region, sized by the constructor counts;
        /// ISPheaderPage rows stay null here.
        /// </summary>
        private void SettingInit(int BootingBlkNumbers)
        {
            ISPheaderPage = new int[BootingBlkNumbers][];
            CommmonCodePage = new int[BootingBlkNumbers][];
            CodeBankPage = new int[BootingBlkNumbers][];
            badBlkTableRealPage = new int[BootingBlkNumbers][];
            InkExtensionPage = new int[BootingBlkNumbers][];
            BootBlkPageTable = new int[BootingBlkNumbers][];

            for (int i = 0; i < BootingBlkNumbers; i++)
            {
                CommmonCodePage[i] = new int[CommonCodePageNumbers];
                CodeBankPage[i] = new int[BandCodePageNumbers];
                badBlkTableRealPage[i] = new int[badBlkTableRealPageNumbers];
                InkExtensionPage[i] = new int[InkExtensionPageNumbers];
                BootBlkPageTable[i] = new int[BootBlkPageTableNumbers];
            }
        }
        /// <summary>
        /// Picks the ISP header page from fixed physical probe pages. Each probe that has an SLC
        /// index gets its worst value across the chosen blocks, and the lowest worst value wins.
        /// Example: SLC 0 with values 4 and 9 scores 9, while SLC 20 with 6 and 2 scores 6, so SLC
        /// 20 wins. Its physical index goes to ISPheaderPage[0][0] and its SLC index to UsedPage;
        /// with no mappable probe, Status becomes 5.
        /// </summary>
        private void SettingIspHeaderPages(Dictionary<int, int> TransferIdx)
        {
            UsedPage = new List<int>();
            List<int> PagePhyAddr = new List<int>();

            Dictionary<int, int> CheckBitV = new Dictionary<int, int>();
            int[] TestIdx = { 0x00, 0x01, 0x27, 0x3F, 0x7A, 0xB6 };
            for (int i = 0; i < TestIdx.Length; i++)
            {
                if (Phy2SLCPageIdx.ContainsKey(TestIdx[i]) == false)
                {
                    continue;
                }

                for (int j = 0; j < ISPHeaderBlkList.Count; j++)
                {
                    int InxB = TransferIdx[ISPHeaderBlkList[j]];
                    int InxV = Phy2SLCPageIdx[TestIdx[i]];

                    if (!CheckBitV.ContainsKey(InxV))
                    {
                        CheckBitV.Add(InxV, (int)this.SrcStatusBEC[InxB][InxV]);
                    }
                    else
                    {
                        if (CheckBitV[InxV] < this.SrcStatusBEC[InxB][InxV]) CheckBitV[InxV] = (int)this.SrcStatusBEC[InxB][InxV];
                    }
                }
            }

            if (CheckBitV.Count != 0)
            {
                var first = CheckBitV.OrderBy(kvp => kvp.Value).First();

                ISPheaderPage[0] = new int[1];
                ISPheaderPage[0][0] = SLC2PhyPageIdx[first.Key];

                UsedPage.Add(first.Key);
            }
            else
            {
                Status = 5;
                return;
            }
        }
        #endregion
    }
}
