namespace UISetting
{
    /// <summary>
    /// Manufactory tab of the settings form; section "ManufactoryOptions" of the setting file.
    /// The static constructor applies InitialOption, so the tool starts with these values when no
    /// setting file is loaded.
    /// </summary>
    public static partial class ManufactureOption
    {
        public static bool isEnableModifyFWForm;
        public static bool isEnableChangeCodeMode;
        public static bool isHLFSkipFWWLTable;
        public static bool isBypassNFStatus;
        public static bool isEnableNFSorting;
        public static bool isEnableFWSelfTest;
        public static bool isVerifyFailAutoStop;
        public static bool isAutoFixBB;
        public static bool isEnableFormatDisk;
        public static bool isPreload;
        public static bool isEnableRWSpeedTest;
        public static bool isEnableNFMultiCERW;

        public static int eraseMethod;
        /// <summary>
        /// MelteRio.UFD_dFlow.MANUFACTURE_MODE
        /// </summary>
        public static int manufactoryModeIdx;
        public static int optiOptionIdx;
        public static int sectorSetupIdx;
        public static int fileSystemTypeIdx;
        public static int ledSettingTypeIdx;
        public static int ledReadyState;
        public static int ledDuringMPstate;
        public static int ledMPDoneState;
        public static int fwSelfTestTestCapa;
        public static int speedModeIdx;

        public static ushort bbtScramble;
        public static ushort idepScramble;

        public static byte scrambleType;
        public static byte nfIODriving;
        public static byte exMergeThre;
        public static byte nfSelectCE;
        public static byte fwSelfTestType;
        public static byte fwSelfTestTimes;
        public static byte eccLimit;
        public static byte slcECCLimit;
        public static byte tlcMergeSetting;
        public static byte nfIOEDO;
        public static byte rwTestTimeIdx;
        public static byte nfMultiCETestingBlkNumber;
        /// <summary>
        /// 0: MLC, 1: TLC, 2: any
        /// </summary>
        public static byte nfType;

        /// <summary>
        /// Clock text of the UI ("6" to "48"); any other text keeps the NAND flash table's clock.
        /// </summary>
        public static string nfIOClock;
        public static string diskLabel;
        public static string preloadPath;
        public static string rwTestWLimit;
        public static string rwTestRLimit;
        /// <summary>
        /// Comes only from the setting file (or the modify-password form); no built-in value.
        /// </summary>
        public static string settingPwd;

        static ManufactureOption()
        {
            InitialOption();
        }

        public static void InitialOption()
        {
            isEnableModifyFWForm = false;
            isEnableChangeCodeMode = false;
            isHLFSkipFWWLTable = false;
            isBypassNFStatus = false;
            isEnableNFSorting = true;
            isEnableFWSelfTest = false;
            isVerifyFailAutoStop = false;
            isAutoFixBB = false;
            isEnableFormatDisk = true;
            isPreload = false;
            isEnableRWSpeedTest = false;
            isEnableNFMultiCERW = false;

            eraseMethod = 0;
            manufactoryModeIdx = 0;
            optiOptionIdx = 0;
            sectorSetupIdx = 0;
            fileSystemTypeIdx = 0;
            ledSettingTypeIdx = 0;
            ledReadyState = 0;
            ledDuringMPstate = 0;
            ledMPDoneState = 0;
            fwSelfTestTestCapa = 0;
            speedModeIdx = 0;

            bbtScramble = 0;
            idepScramble = 0;

            scrambleType = 0;
            nfIODriving = 0;
            exMergeThre = 20;
            nfSelectCE = 0;
            fwSelfTestType = 0;
            fwSelfTestTimes = 1;
            eccLimit = 40;
            slcECCLimit = 40;
            tlcMergeSetting = 0;
            nfIOEDO = 0;
            rwTestTimeIdx = 0;
            nfMultiCETestingBlkNumber = 0;
            nfType = 2;

            nfIOClock = "";
            diskLabel = "USB DISK";
            preloadPath = "";
            rwTestWLimit = "0";
            rwTestRLimit = "0";
        }
    }
}
