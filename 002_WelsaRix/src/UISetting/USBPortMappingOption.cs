namespace UISetting
{
    /// <summary>
    /// Port mapping tab of the settings form. The switches are in section "USBPortMappingSetting"
    /// of the setting file; the logical port table is in the port-mapping file.
    /// </summary>
    public static class USBPortMappingOption
    {
        public const int MAX_PORT_NUMBER = 16;

        public static bool isEnableAutoDetect;
        public static bool isEnablePCBMode;
        public static int portMappingMethodIdx;
        public static int sbPortOrdering;
        public static int assignPortNumbers;
        /// <summary>
        /// Hub device path of each logical port; "-1" = not assigned.
        /// </summary>
        public static string[] assignPortHubNumber = new string[MAX_PORT_NUMBER];
        public static int[] assignPortPortNumber = new int[MAX_PORT_NUMBER];
        public static string portMappingINIPath;

        static USBPortMappingOption()
        {
            InitialOption();
        }

        public static void InitialOption()
        {
            isEnableAutoDetect = true;
            isEnablePCBMode = false;
            portMappingMethodIdx = 0;
            sbPortOrdering = 0;
            assignPortNumbers = MAX_PORT_NUMBER;
            portMappingINIPath = "";
            ResetPortingTable();
        }

        public static void ResetPortingTable()
        {
            for (int i = 0; i < MAX_PORT_NUMBER; i++)
            {
                assignPortHubNumber[i] = "-1";
                assignPortPortNumber[i] = -1;
            }
        }
    }
}
