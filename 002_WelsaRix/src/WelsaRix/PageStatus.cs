/*
 * Tracks per-page state for a block: one flag per page, plus two rows each of ECC average values
 * and bit-error counts. getMaxBitErrIdx and getValidPageCnt use only pages whose flag is false.
 */
namespace WelsaRix
{
    public class PageStatus
    {
        public bool[] pageStatus;
        public int[][] eccAvgValue;
        public int[][] pageBitErrCnt;

        public PageStatus(uint slcPageNumber)
        {
            // All five arrays get slcPageNumber entries, so one page offset indexes every one of
            // them.
            pageStatus = new bool[slcPageNumber];
            eccAvgValue = new int[2][];
            eccAvgValue[0] = new int[slcPageNumber];
            eccAvgValue[1] = new int[slcPageNumber];
            pageBitErrCnt = new int[2][];
            pageBitErrCnt[0] = new int[slcPageNumber];
            pageBitErrCnt[1] = new int[slcPageNumber];
        }

        /// <summary>
        /// Return most erroneous page within a block when sorting based on Page Quality Problem (SLC page offset is returned).
        /// </summary>
        public int getMaxBitErrIdx(byte evenOddBlk)
        {
            int errCntMax = 0;
            int maxBitErrPgOff = 0;

            // evenOddBlk picks row 0 or 1; any other value throws IndexOutOfRangeException.
            for (int pgOff = 0; pgOff < eccAvgValue[evenOddBlk].Length; pgOff++)
            {
                // Strict > keeps the earliest page on ties, and a value of 0 or less never wins;
                // e.g. unflagged values {3,7,7} give offset 1.
                if (eccAvgValue[evenOddBlk][pgOff] > errCntMax && pageStatus[pgOff] == false)
                {
                    errCntMax = eccAvgValue[evenOddBlk][pgOff];
                    maxBitErrPgOff = pgOff;
                }
            }
            // Gives 0 when no unflagged page has a value above 0, the same result as when offset 0
            // holds the maximum.
            return maxBitErrPgOff;
        }

        public int getValidPageCnt()
        {
            int validPgCnt = 0;
            for (int pgIdx = 0; pgIdx < pageStatus.Length; pgIdx++)
            {
                // A new object returns slcPageNumber, since bool arrays start out false.
                if (!pageStatus[pgIdx])
                {
                    validPgCnt++;
                }
            }
            return validPgCnt;
        }
    }
}
