/*
 * Defines integer error codes as public static fields, grouped by their leading hex digit: 0x1000,
 * 0x2000, 0x3000 and 0x4000, with a further group starting at 0x4050. Callers read them as
 * ErrorCode.NAME, and the empty constructor adds nothing.
 */
using WelsaRix;
namespace MelteRio
{
    public class ErrorCode
    {
        public ErrorCode()
        {
        }
        /// <summary>
        /// These fields are static but neither const nor readonly, so any code can reassign one at
        /// runtime and every later reader sees the new value.
        /// </summary>
        public static int MP_ISP_BIN_FILE_NOT_FOUND	= 0x1000;
        public static int ISP_BIN_FILE_NOT_FOUND		= 0x1001;
        public static int LOAD_ISP_CODE_FAIL			    = 0x1002;

        public static int IDENTIFY_TIMEOUT			        = 0x2000;
        public static int NAND_FLASH_NOT_EXISTED			= 0x2001;
        public static int NOT_SUPPORT_NANDFLSH			    = 0x2002;
        public static int NOT_SITRONIX_DEVICE			    = 0x2003;
        public static int HARDWARE_ERROR				    = 0x2004;
        public static int NAND_FLASH_ID_IS_NOT_THE_SAME	= 0x2005;
        public static int DEVICE_IDENTIFY_FAIL			    = 0x2006;

        public static int ERASE_FAIL					    = 0x3000;
        public static int SCANDEFEAT_FAIL				    = 0x3001;

        public static int BAD_BLOCK_OVER_THRESHOLD 		= 0x4000;
        public static int WRITE_ISP_FAIL 				    = 0x4001;	
        public static int LOAD_ISP_FAIL 				    = 0x4002;	
        public static int JUMP_ISP_FAIL 				    = 0x4003;	
        public static int FORMAT_FAIL 					    = 0x4004;	

        /// <summary>
        /// This group starts at 0x4050 inside the 0x4000 range, so 0x4005 through 0x404F are left
        /// unassigned.
        /// </summary>
        public static int PRELOAD_SOURCE_FAIL 			    = 0x4050;
        public static int PRELOAD_CREATE_FILE_FAIL 		= 0x4051;
        public static int PRELOAD_COMPARE_FAIL 			= 0x4052;
    }
}
