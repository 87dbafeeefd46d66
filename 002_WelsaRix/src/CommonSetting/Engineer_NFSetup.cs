/*
 * Static mutable fields shared program-wide: an enable flag that starts false, a block number that
 * starts at zero, and three empty integer lists.
 */
using System.Collections.Generic;

namespace CommonSetting
{
    public static class Engineer_NFSetup
    {
        public static bool isEnableNFSetup = false;
        public static int blkNumber = 0;
        public static List<int> delBlkIdxList = new List<int>();
        public static List<int> delPageIdxList = new List<int>();
        public static List<int> delECUIdxList = new List<int>();
    }
}
