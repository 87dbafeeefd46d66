/*
 * Holds one block's bit-error totals and status flags. It is marked Serializable so instances can
 * be serialized. pageBitErrCnt stays null until assigned, and each entry holds only 0 to 255.
 */
using System;

namespace WelsaRix
{
    [Serializable]
    public class BlkECCStatus
    {
        public int blkIdx=0;
        public bool isValidBlk=true;
        public bool isSystemBlk=false;
        public bool isBadTLCBlk=false;
        public bool isBlkUsed=false;
        public int maxBitErr=0;
        public int avgBitErr = 0;
        public int totalBitErr = 0;
        public byte []pageBitErrCnt;
    }
}
