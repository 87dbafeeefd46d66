/*
 * Records one block's index, its bad-block and status flags, and a per-page flag array sized at
 * construction whose entries all start false.
 */
using System;

namespace WelsaRix
{
    class NewCollection
    {
        public bool[] PageStatus;
        private short blockidx;

        private bool badblock;
        private bool blockstatus;
        public short Blockidx { get => blockidx; set => blockidx = value; }
        public bool BadBlock { get => badblock; set => badblock = value; }
        public bool BlockStatus { get => blockstatus; set => blockstatus = value; }
        public NewCollection(Int16 BlkIndx,int PageNumbers)
        {
            Blockidx = BlkIndx;
            this.PageStatus = new bool[PageNumbers];
        }
    }   
}
