using System;
using System.Collections.Generic;

namespace WelsaRix
{
    /// <summary>
    /// Bin levels: the index into UISetting.NandFlashBinSetting.binCapacity (MB) of the largest
    /// bin a capacity reaches; -1 when it reaches none. Bins of capacity 0 are unused.
    /// </summary>
    public static class BinClassInfo
    {
        public static int GetBinLevelFromMaxCapacity(int capacity)
        {
            int[] binCapacity = UISetting.NandFlashBinSetting.binCapacity;
            int binLevel = -1;

            for (int i = 0; i < binCapacity.Length; i++)
            {
                if (binCapacity[i] > 0 && binCapacity[i] <= capacity)
                {
                    if (binLevel == -1 || binCapacity[i] > binCapacity[binLevel])
                    {
                        binLevel = i;
                    }
                }
            }

            return binLevel;
        }

        // The bins hold no per-mode capacities, so the ink mode doesn't change the level.
        public static int GetBinLevelFromMaxCapacity(int capacity, InkModeGroup inkMode)
        {
            return GetBinLevelFromMaxCapacity(capacity);
        }

        public static int GetBinLevel(int capacity)
        {
            return GetBinLevelFromMaxCapacity(capacity);
        }

        public static int GetBinLevel(int capacity, InkModeGroup inkMode)
        {
            return GetBinLevelFromMaxCapacity(capacity, inkMode);
        }

        /// <summary>
        /// The distinct bin capacities, largest first.
        /// </summary>
        public static int[] GetUniBinClassCapacity(out int numOfBin)
        {
            List<int> capacity = new List<int>();

            foreach (int binCapacity in UISetting.NandFlashBinSetting.binCapacity)
            {
                if (binCapacity > 0 && !capacity.Contains(binCapacity))
                {
                    capacity.Add(binCapacity);
                }
            }
            capacity.Sort();
            capacity.Reverse();

            numOfBin = capacity.Count;
            return capacity.ToArray();
        }
    }
}
