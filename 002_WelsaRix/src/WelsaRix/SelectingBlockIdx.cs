using System;
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix
{
    /// <summary>
    /// Chooses the SLC area blocks from a per-block, per-page table (index = remapped block).
    /// The SLC area uses one page set for all of its blocks, so a page that is bad in any chosen
    /// block is dropped from every block (GetPageSatus). Blocks with the fewest bad pages, then the
    /// fewest bit errors, are taken first, split by parity: even blocks sit on plane 0 and odd
    /// blocks on plane 1. With one plane the parity does not matter and the chosen blocks are
    /// dealt to the two lists in turn.
    /// </summary>
    public class SelectingBlockIdx
    {
        private bool isUseBadMLCBlk;
        private bool isOnePlane;
        private bool[][] badPageTable;
        private int[][] bitErrTable;
        private int maxBadPagePerBlk;
        private List<block> evenBlkList = new List<block>();
        private List<block> oddBlkList = new List<block>();
        private bool[] pageStatus = new bool[0];

        public SelectingBlockIdx(bool isUseBadMLCBlk, bool isOnePlane)
        {
            this.isUseBadMLCBlk = isUseBadMLCBlk;
            this.isOnePlane = isOnePlane;
        }

        /// <summary>Table of bad pages (true = the page is bad).</summary>
        public void ChangeTableContent(bool[][] badAddressTable)
        {
            badPageTable = badAddressTable;
            bitErrTable = new int[badAddressTable.Length][];
            for (int blk = 0; blk < badAddressTable.Length; blk++)
            {
                bitErrTable[blk] = new int[badAddressTable[blk].Length];
            }
            maxBadPagePerBlk = int.MaxValue;
        }

        /// <summary>
        /// Table of page bit errors: a page above eccLimit is bad, and a block with more than
        /// mergeThre bad pages is not taken into the SLC area.
        /// </summary>
        public void ChangeTableContent(byte[][] pageBitErrTable, byte eccLimit, byte mergeThre)
        {
            badPageTable = new bool[pageBitErrTable.Length][];
            bitErrTable = new int[pageBitErrTable.Length][];
            for (int blk = 0; blk < pageBitErrTable.Length; blk++)
            {
                badPageTable[blk] = new bool[pageBitErrTable[blk].Length];
                bitErrTable[blk] = new int[pageBitErrTable[blk].Length];
                for (int page = 0; page < pageBitErrTable[blk].Length; page++)
                {
                    badPageTable[blk][page] = pageBitErrTable[blk][page] > eccLimit;
                    bitErrTable[blk][page] = pageBitErrTable[blk][page];
                }
            }
            maxBadPagePerBlk = mergeThre;
        }

        /// <summary>Chooses up to evenReq even and oddReq odd blocks.</summary>
        public void BlockModeScanByPageBitError(int evenReq, int oddReq)
        {
            SelectBlk(evenReq, oddReq);
        }

        /// <summary>As BlockModeScanByPageBitError; false when fewer blocks than required are found.</summary>
        public bool BlkRequire(int evenReq, int oddReq)
        {
            SelectBlk(evenReq, oddReq);
            return evenBlkList.Count >= evenReq && oddBlkList.Count >= oddReq;
        }

        public List<int> GetEvenBlkList()
        {
            return evenBlkList.Select(x => x.Blockidx).ToList();
        }

        public List<int> GetOddBlkList()
        {
            return oddBlkList.Select(x => x.Blockidx).ToList();
        }

        /// <summary>One entry per page: true = the page is bad in one of the chosen blocks.</summary>
        public bool[] GetPageSatus()
        {
            return pageStatus;
        }

        private void SelectBlk(int evenReq, int oddReq)
        {
            evenBlkList = new List<block>();
            oddBlkList = new List<block>();
            int pageCnt = badPageTable.Length > 0 ? badPageTable[0].Length : 0;
            pageStatus = new bool[pageCnt];

            List<int> candidates = new List<int>();
            for (int blk = 0; blk < badPageTable.Length; blk++)
            {
                int badCnt = badPageTable[blk].Count(x => x);
                if (badCnt > maxBadPagePerBlk)
                    continue;
                if (badCnt == badPageTable[blk].Length && !isUseBadMLCBlk)
                    continue;
                candidates.Add(blk);
            }
            candidates = candidates.OrderBy(blk => badPageTable[blk].Count(x => x))
                                   .ThenBy(blk => bitErrTable[blk].Sum())
                                   .ThenBy(blk => blk).ToList();

            foreach (int blk in candidates)
            {
                block chosen = new block(blk);
                chosen.BlockStatus = true;
                chosen.BadBlock = false;
                bool isEven = isOnePlane ? evenBlkList.Count <= oddBlkList.Count : (blk % 2) == 0;
                if (isEven && evenBlkList.Count < evenReq)
                    evenBlkList.Add(chosen);
                else if (!isEven && oddBlkList.Count < oddReq)
                    oddBlkList.Add(chosen);
                else if (isOnePlane && evenBlkList.Count < evenReq)
                    evenBlkList.Add(chosen);
                else
                    continue;

                for (int page = 0; page < pageCnt; page++)
                {
                    pageStatus[page] |= badPageTable[blk][page];
                }
                if (evenBlkList.Count >= evenReq && oddBlkList.Count >= oddReq)
                    break;
            }
            evenBlkList = evenBlkList.OrderBy(x => x.Blockidx).ToList();
            oddBlkList = oddBlkList.OrderBy(x => x.Blockidx).ToList();
        }
    }
}
