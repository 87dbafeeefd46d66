/*
 * Maps integer error codes to display strings through a static 65536-entry array indexed directly
 * by the code value. Codes are grouped by category in blocks of 0x1000, and every defined code is
 * below 0x10000, so each one is a valid index. BuildErrMessage fills the table and, for several
 * codes, picks detailed text or a shorter user-facing message based on the engineering-mode flag
 * at the moment it runs. It must therefore run before any lookup, and again if that flag changes
 * afterwards.
 */
namespace CommonSetting
{
    public static class ERRCode
    {
       //=============================================================================
       public const int HARDWARE_ERR = 0x00001000;
       /// <summary>
       /// Each category's first code is its block base, and later codes in that category count up
       /// by one from the base.
       /// </summary>
       public const int BAD_BLK_OVER_TH = 0x00002000;
       public const int ALLOCATE_BOOT_BLK_FAIL = 0x00002001;
       public const int NF_OP_TIMEOUT = 0x00002002;
       //=============================================================================
       public const int DEVICE_NOT_RESPONSE = 0x00003000;
       public const int SCAN_BAD_COLUMN_FAIL = 0x00003001;
       //=============================================================================
       public const int WRITE_ISP_FAIL = 0x00004000;
       public const int WRITE_MANUFACTURE_FAIL = 0x00004001;
       public const int READ_ECC_FAIL = 0x00004002;
       //=============================================================================
       public const int FW_BOOTING_FAIL = 0x00005000;
       public const int LOAD_ISP_HEADER_FAIL = 0x00005001;
       public const int LOAD_ISP_CODE_FAIL = 0x00005002;
       public const int JUMP_ISP_CODE_FAIL = 0x00005003;
       //=============================================================================
       public const int BURNIN_TEST_VERIFY_FAIL = 0x00006000;          
       public const int PRELOAD_SOURCE_FAIL = 0x00006001;
       public const int PRELOAD_COMPARE_FAIL = 0x00006002;
       public const int PRELOAD_CREATE_FILE_FAIL = 0x00006003;
       public const int FORMAT_FAIL = 0x00006004;
       //=============================================================================
       public const int ISP_CODE_IS_NOT_FOUND = 0x00007000;
       public const int MP_ISP_NOT_FOUND = 0x00007001;
       //=============================================================================
       public const int USER_ABORT = 0x00008000;
       public const int CE_SELECT_NO_NF = 0x00008001;//選到的CE沒有NF
       public const int HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE = 0x00008002;

       /// <summary>
       /// 初始化errMessage
       /// </summary>
       public static void BuildErrMessage()
       {
           // Index 0 stands for success, so a zero result still finds a string instead of null.
           errMessage[0] = "ERR_0";//OK沒有ERR
           
           // The flag is read only while this method runs. Outside engineering mode, the header,
           // code, jump, ECC-read and booting failures all show the same message, so the user
           // cannot tell which loading step failed.
           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[LOAD_ISP_HEADER_FAIL] = "ERR_Load ISP Header Fail! (韌體載入失敗)";
           }
           else
           {
               errMessage[LOAD_ISP_HEADER_FAIL] = "ERR_韌體載入失敗";
           }
           errMessage[CE_SELECT_NO_NF] = "ERR_選擇的CE沒有NF";

           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[LOAD_ISP_CODE_FAIL] = "ERR_Load ISP Code Fail";
           }
           else
           {
               errMessage[LOAD_ISP_CODE_FAIL] = "ERR_韌體載入失敗";
           }

           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[JUMP_ISP_CODE_FAIL] = "ERR_Jump ISP Code Fail";
           }
           else
           {
               errMessage[JUMP_ISP_CODE_FAIL] = "ERR_韌體載入失敗";
           }

           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[READ_ECC_FAIL] = "ERR_READ_ECC_FAIL";
           }
           else
           {
               errMessage[READ_ECC_FAIL] = "ERR_韌體載入失敗";
           }

           //=============================================================================
           errMessage[BAD_BLK_OVER_TH] = "ERR_壞塊過多";
           
           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[NF_OP_TIMEOUT] = "NF_OP_TIMEOUT";
           }
           else
           {
               errMessage[NF_OP_TIMEOUT] = "ERR_壞塊過多";
           }

           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[ALLOCATE_BOOT_BLK_FAIL] = "ERR_Allocate ISP Header Fail";
           }
           else
           {
               errMessage[ALLOCATE_BOOT_BLK_FAIL] = "ERR_壞塊過多";
           }

           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[WRITE_MANUFACTURE_FAIL] = "ERR_WRITE_MANUFACTURE_FAIL";
           }
           else
           {
               errMessage[WRITE_MANUFACTURE_FAIL] = "ERR_韌體寫入失敗";
           }

           errMessage[WRITE_ISP_FAIL] = "ERR_WRITE_ISP_FAIL";
           errMessage[DEVICE_NOT_RESPONSE] = "ERR_裝置操作逾時";
           errMessage[ISP_CODE_IS_NOT_FOUND] = "ERR_ISP_CODE_IS_NOT_FOUND!";
           errMessage[MP_ISP_NOT_FOUND] = "ERR_MP_ISP_NOT_FOUND!";
           // Outside engineering mode, SCAN_BAD_COLUMN_FAIL also falls back to this same text.
           errMessage[HARDWARE_ERR] = "ERR_系統忙錄, 請重試";

           errMessage[PRELOAD_SOURCE_FAIL] = "ERR_找不到Preload來源資料夾,請檢查Preload的路徑設定";
           errMessage[PRELOAD_COMPARE_FAIL] = "ERR_Preload 資料比對錯誤";
           errMessage[PRELOAD_CREATE_FILE_FAIL] = "ERR_Preload Fail, 復製檔案失敗";
           errMessage[HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE] = "ERR_高格失敗, 版本不相容";
           errMessage[FORMAT_FAIL] = "ERR_FORMAT_FAIL";

           if (CommonSetting.enableEngineeringMode)
           {
               errMessage[SCAN_BAD_COLUMN_FAIL] = "ERR_Scan Bad Column Fail";
           }
           else
           {
               errMessage[SCAN_BAD_COLUMN_FAIL] = "ERR_系統忙錄, 請重試";
           }

           errMessage[FW_BOOTING_FAIL] = "ERR_韌體載入失敗";
           errMessage[USER_ABORT] = "ERR_用戶強制停止";
           errMessage[BURNIN_TEST_VERIFY_FAIL] = "ERR_檔案比對失敗";
       }

       /// <summary>
       /// The static initializer creates the array before BuildErrMessage first runs. Any code up
       /// to 0xFFFF indexes it directly; for example, HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE is 0x8002,
       /// which is index 32770. Any slot that BuildErrMessage never assigns stays null.
       /// </summary>
       public static string[] errMessage = new string[0x00010000];//大小65536
    }
}
