namespace CommonSetting
{
    public struct ISPCodeSetting
    {
        // 在DNI600B 共用區韌體載入的Bytes
        // 主要是First page data of PID#3(training pattern 0) 要寫0xFF 如果沒有，Shift Sorting會有問題
        public static uint IspCommonCodeAddr = 0x4000;   // InitialCode=0x4000；SetParaCode=0x7000

        /// <summary>
        /// The common area is 0x4000 bytes (16 KB) from 0x4000, so it ends at 0x8000, overlapping
        /// the bank window at 0x7000.
        /// </summary>
        public static uint IspCommonCodeLen = 0x4000;   // 16 KBytes
        /// <summary>
        /// 0x4000 / 0x0400 gives 16 packages to send the common code.
        /// </summary>
        public static uint IspCommonPackageLen = 0x0400;   // 1K Bytes

        public static uint IspBankCodeAddr = 0x7000;

        public static uint IspBankCodeLen = 0x1000;   // 4 KBytes
        /// <summary>
        /// Package length equals bank length, so each 4 KB bank goes in one package.
        /// </summary>
        public static uint IspBankPackageLen = 0x1000;   // 4 KBytes

        /// <summary>
        /// Eight 4 KB banks total 0x8000 bytes (32 KB), all loaded at the same 0x7000 address.
        /// </summary>
        public static uint IspBankNum = 8;
    }

    public struct SortingSetting
    {
        /// <summary>
        /// TS19nm的DNI600 TLC的Sorting要使用NF VCC 3.3V，這邊紀錄為0,方便做判斷
        /// </summary>
        public static byte sortingSpeedLvl_TS19nmTLC = 0;

        /// <summary>
        /// Sorting時 使用的NF Voltage, NF 為 VCC 3.1V
        /// </summary>
        public static byte IC_NF_VOLTAGE = 117;
    }

    /// <summary>
    /// Times for chips without a crystal; each field states its own unit, mixing milliseconds-style
    /// gaps, seconds and microseconds.
    /// </summary>
    public struct NonXTALSetting
    {
        /// <summary>
        /// For initial trim retry
        /// </summary>
        public static int trimRetryCnt = 30;

        /// <summary>
        /// 等待初始值用的timing 在trimRetryCnt每個retry用
        /// </summary>
        public static int trimTimingGap = 10; // 等待時間是 (trimTimingGap*trimRetryCnt)

        /// <summary>
        /// 等待NonXTAL device出現用的timing
        /// </summary>
        public static int deviceDetectTimingGap = 500;

        /// <summary>
        ///  等待第二次的NonXTAL deviceStable Library 用的timing
        /// </summary>
        public static int deviceStableTimingGap = 550;

        /// <summary>
        /// 等待第二次的NonXTAL deviceStable Library 的重試數
        /// </summary>
        public static int deviceStableCnt = 25;

        /// <summary>
        /// 重送Setting時的等待時間 單位為 sec
        /// </summary>
        public static int preTrimDeviceChangeWaitTime = 2; //時間單位 = sec
        /// <summary>
        /// 等待裝置stable的timing間隔 單位是 u sec
        /// </summary>
        public static int preTrimTimingGap = 500; //時間單位 = usec
        /// <summary>
        /// (等待裝置stable)_每次作業預定的反覆執行次數
        /// </summary>
        public static int preTrimCnt = 2;
    }

    public struct FTLVer
    {
        /// <summary>
        /// Both FTL flags sit in bits 4 and 5; AND a value with this mask before comparing it to
        /// either flag.
        /// </summary>
        public static int FTL_VER_MASK = 0x00000030;    //bit4, bit5
        public static int CITRINE_FTL_VER = 0x00000010; //bit4
        public static int LOTTERY_FTL_VER = 0x00000020; //bit5
    }
}
