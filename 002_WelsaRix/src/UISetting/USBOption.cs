namespace UISetting
{
    /// <summary>
    /// USB tab of the settings form; section "USBParameters" of the setting file.
    /// </summary>
    public static class USBOption
    {
        public static string VID_HEX;
        public static string PID_HEX;
        /// <summary>
        /// VID_HEX and PID_HEX as numbers; OperateINIFile sets them when it saves or loads.
        /// </summary>
        public static int VID;
        public static int PID;
        public static string descManufactoryName;
        public static string descProductName;
        public static string inquiryVendorName;
        public static string inquiryProductName;
        /// <summary>
        /// 0 to 4: 100 to 500 mA
        /// </summary>
        public static int inquiryMaxPower;
        public static int serialNumberLength;
        /// <summary>
        /// 0: random digits
        /// </summary>
        public static int serialNumberGenerateMethodIdx;
        public static string serialNumberBegin;
        public static string serialNumberEnd;
        public static string serialNumberMask;

        static USBOption()
        {
            InitialOption();
        }

        public static void InitialOption()
        {
            VID_HEX = "1403";
            PID_HEX = "5000";
            VID = 0x1403;
            PID = 0x5000;
            descManufactoryName = "USB";
            descProductName = "Flash Disk";
            inquiryVendorName = "USB";
            inquiryProductName = "Flash Disk";
            inquiryMaxPower = 2;
            serialNumberLength = 16;
            serialNumberGenerateMethodIdx = 0;
            serialNumberBegin = "";
            serialNumberEnd = "";
            serialNumberMask = "";
        }
    }
}
