using System;
using System.Windows.Forms;

namespace CommonSetting
{
    /// <summary>
    /// Global settings shared as mutable statics, so a change made anywhere is seen by every user.
    /// </summary>
    public class CommonSetting
    {
        public static byte MP_MAIN_VERSION = 1;
        public static byte MP_MAIN_SUB_VERSION = 13;
        public static byte MP_MAIN_SUB_LAST_VERSION = 3;
        public static uint MP_VER_INTERN = 73;
        public static uint MP_VER_INTERN_LAST = 0;
        // USBSpecialATARetryTimes control the number retry init medium.
        public static byte USBSpecialATARetryTimes = 7;
        public static byte FW_CITRINE = 0;
        public static byte FW_R03 = 1;
        public static bool isLocked = false;
        /// <summary>
        /// Units are set by whatever consumes this value.
        /// </summary>
        public static Int32 USB_TIMEOUT_LEN = 200;
        public static bool enableEngineeringMode = false;

        /// <summary>
        /// These stay false or null until assigned elsewhere.
        /// </summary>
        public static bool isEnablePreLoadDataCompare;
        public static string settingFilePath;
        /// <summary>
        /// "" until a port-mapping file is named: the settings form then saves to PortMapping.ini
        /// in the program folder.
        /// </summary>
        public static string settingPortMappingFilePath = "";
        public static string defaultFormTitle;
    }
}
