/*
 * Lists the byte offsets of fields in a table. Each offset within a group is the previous offset
 * plus the size of the previous field. The groups restart at fixed offsets 20, 50, 100, 170 and
 * 230. These are static fields rather than constants, and static initializers run in the order
 * they appear. So each field must stay below the field it is computed from, or it would read that
 * field as 0.
 */
using System;

namespace ManufactureClass
{
    public struct ColumnAddrOfTable
    {
        public static int TABLE_VERSION = 0;
        /// <summary>
        /// Version takes 2 bytes, so the signature starts at 2 and the 4-byte signature puts the
        /// modify number at 6.
        /// </summary>
        public static int TABLE_SIGNATURE = (TABLE_VERSION + sizeof(UInt16));
        public static int TABLE_MODIFY_NUMBER = (TABLE_SIGNATURE + sizeof(UInt32));
        
        public static int PORT_NUMBER         = 20;
        public static int BOARD_NUMBER        = (PORT_NUMBER                         + sizeof(byte)  );
        /// <summary>
        /// Board number takes 2 bytes: 21 plus 2 gives 23.
        /// </summary>
        public static int PLATFORM_NUMBER     = (BOARD_NUMBER                        + (sizeof(byte) * 2));
        public static int LOW_LVL_FORMAT_TIME = 50;
        /// <summary>
        /// Low-level format time spans 8 bytes, 50 to 57, so this field starts at 58.
        /// </summary>
        public static int HIGH_LVL_FORMAT_TIME = (LOW_LVL_FORMAT_TIME + (sizeof(byte) * 8));

        public static int SORTING_TOOL_VER = 100;
        /// <summary>
        /// Three bytes are left for the tool version, so the vendor is at 103. The 6-byte ID then
        /// runs from 104 to 109, and the type is at 110.
        /// </summary>
        public static int NF_VENDOR = (SORTING_TOOL_VER + 3);
        public static int NF_ID = (NF_VENDOR + sizeof(byte));
        public static int NF_TYPE = (NF_ID + (sizeof(byte) * 6));
        public static int BIN_NUMBER = (NF_TYPE + sizeof(byte));
        public static int MODE = (BIN_NUMBER + sizeof(byte));
        public static int TYPE_USAGE = (MODE + sizeof(byte));
        public static int DISK_CAPACITY = (TYPE_USAGE + sizeof(byte));
        /// <summary>
        /// Disk capacity starts at 114 and takes 2 bytes, so this field is at 116.
        /// </summary>
        public static int MAX_CAPACITY = (DISK_CAPACITY + (sizeof(byte) * 2));
        public static int BURNIN_TEST_STATUS = 170;
        public static int BURNIN_TEST_TIME = (BURNIN_TEST_STATUS + sizeof(byte));
        /// <summary>
        /// Burn-in time takes 4 bytes from 171, so the speed-test status is at 175. The write and
        /// read speeds follow at 176 and 178, and the multi-CE status is at 180.
        /// </summary>
        public static int RW_SPEED_TEST_STATUS = (BURNIN_TEST_TIME + (sizeof(byte) * 4));
        public static int RW_SPEED_TEST_WRITE_SPPED = (RW_SPEED_TEST_STATUS + sizeof(byte));
        public static int RW_SPEED_TEST_READ_SPEED = (RW_SPEED_TEST_WRITE_SPPED + (sizeof(byte) * 2));
        public static int MULTI_CE_TEST_STATUS = (RW_SPEED_TEST_READ_SPEED + (sizeof(byte) * 2));

        public static int CUSTOM_COLUMN = 230;        
    }
}
