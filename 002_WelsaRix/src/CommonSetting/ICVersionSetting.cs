/*
 * Defines chip revision constants and the two-byte USB identifiers for one device family. Each
 * composite version number puts a revision value in the high byte and a build kind in the low
 * byte, where 0x01 marks FPGA and 0x02 marks real chip.
 */
namespace CommonSetting
{
    public class ICVersionSetting
    {

        public static int GALNOTO_AA001B = 2;
        public static int GALNOTO_AA001C = 3;
        public static int GALNOTO_AA001D = 4;
        public static int GALNOTO_AA001F = 6;

        /// <summary>
        /// 在調查ICVersion錯誤時使用的變數==> A後面的匯出及Driver判讀之值
        /// </summary>
        public static int IC_VERSION_NUMBER_INVALID = -1;
        /// <summary>
        /// Shift binds tighter than OR in C#, so this evaluates as (2 &lt;&lt; 8) | 1. Its high
        /// byte equals GALNOTO_AA001B above.
        /// </summary>
        public static int IC_VERSION_NUMBER_GALNOTO_AA001B_FPGA = 0x02 << 8 | 0x01;       // 513
        public static int IC_VERSION_NUMBER_GALNOTO_AA001B_REAL_CHIP = 0x02 << 8 | 0x02;  // 514
        public static int IC_VERSION_NUMBER_GALNOTO_AA001C_FPGA = 0x03 << 8 | 0x01;       // 769
        public static int IC_VERSION_NUMBER_GALNOTO_AA001C_REAL_CHIP = 0x03 << 8 | 0x02;  // 770
        public static int IC_VERSION_NUMBER_GALNOTO_AA001D_FPGA = 0x04 << 8 | 0x01;       // 1025
        public static int IC_VERSION_NUMBER_GALNOTO_AA001D_REAL_CHIP = 0x04 << 8 | 0x02;  // 1026
        public static int IC_VERSION_NUMBER_GALNOTO_AA001F_FPGA = 0x06 << 8 | 0x01;       // 1537
        public static int IC_VERSION_NUMBER_GALNOTO_AA001F_REAL_CHIP = 0x06 << 8 | 0x02;  // 1538
        public static int IC_VERSION_NUMBER_GALNOTO_AA001G_REAL_CHIP = 0x07 << 8 | 0x02;  // 1794 = (FW值(0x07) <<8) |HW值(0x02)

        // USB VID for Galnoto, {0x14 0x03}
        public static byte[] GALNOTO_USB_VID = { 0x14, 0x03 };

        // USB PID for Galnoto, {0x50 0x00}
        public static byte[] GALNOTO_USB_PID = { 0x50, 0x00 };



        /// <summary>
        /// Starts at -1, the same value as IC_VERSION_NUMBER_INVALID.
        /// </summary>
        public static int IC_VERSION_SETTING_DAT = -1;
    }

}
