using System;
using CommonSetting;

namespace WelsaRix
{
    /* Error codes of the flow pieces. Each one is a CommonSetting.ERRCode value, so
       CM_GetErrCodeMsg finds its message in ERRCode.errMessage. */
    public enum DGFlowErrMsg
    {
        ERROR_NONE                                      = 0,
        FAIL_UFD_ACCESS_TIMEOUT                         = ERRCode.DEVICE_NOT_RESPONSE,
        FAIL_UFD_POLL_FALL                              = ERRCode.FW_BOOTING_FAIL,
        FAIL_CALL_FW_FUNCTION_LOAD_ISP_HEADER           = ERRCode.LOAD_ISP_HEADER_FAIL,
        FAIL_CALL_FW_FUNCTION_LOAD_ISP_CODE             = ERRCode.LOAD_ISP_CODE_FAIL,
        FAIL_CALL_FW_FUNCTION_READ_PAGE_DATA_ECC_ERROR  = ERRCode.READ_ECC_FAIL,
        INTERNAL_PARAMETER_MISMATCHED                   = ERRCode.ALLOCATE_BOOT_BLK_FAIL,
        L1_FORMAT_FAIL                                  = ERRCode.FORMAT_FAIL,
        L2_FORMAT_FAIL                                  = ERRCode.FORMAT_FAIL,
        L1_2_FORMAT_FAIL                                = ERRCode.FORMAT_FAIL,
        HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE               = ERRCode.HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE,
        STOP                                            = ERRCode.USER_ABORT,
    }

    public enum ErrCode
    {
        SUCCESS                 = 0,
        EXCEPTION               = ERRCode.HARDWARE_ERR,
        ERR_WRONG_DATA          = ERRCode.HARDWARE_ERR,
        ERR_BAD_BLK_OVER_TH     = ERRCode.BAD_BLK_OVER_TH,
        DEVICE_NOT_RESPONSE     = ERRCode.DEVICE_NOT_RESPONSE,
        STATUS_NOT_VALID        = ERRCode.FW_BOOTING_FAIL,
        ERR_NF_IDENTIFIFY       = ERRCode.ISP_CODE_IS_NOT_FOUND,
        ERR_NF_CE0_NOT_EXIST    = ERRCode.CE_SELECT_NO_NF,
        ERR_NF_CE1_NOT_EXIST    = ERRCode.CE_SELECT_NO_NF,
        USER_CANCEL             = ERRCode.USER_ABORT,
    }

    public enum ERROR
    {
        ERROR_OK                                = 0,
        ERROR_DEVICE_NOT_RESPONSE               = ERRCode.DEVICE_NOT_RESPONSE,
        ERROR_WRITE_ISP_FAIL                    = ERRCode.WRITE_ISP_FAIL,
        ERROR_VERIFY_CONFIG_DATA_FAIL           = ERRCode.FORMAT_FAIL,
        ERROR_PRELOAD_CREATE_FILE_FAIL          = ERRCode.PRELOAD_CREATE_FILE_FAIL,
        ERROR_PRELOAD_CAPACITY_COMPARE_FAIL     = ERRCode.PRELOAD_COMPARE_FAIL,
        ERROR_USER_STOP                         = ERRCode.USER_ABORT,
    }

    /* Error codes of MPParameter (GetErrCode) */
    public enum ERROR_CODE
    {
        D_NO_ERR                = 0,
        D_ERR_FATAL             = ERRCode.HARDWARE_ERR,
        D_ERR_FLASH             = ERRCode.BAD_BLK_OVER_TH,
        D_ERR_INK_BOOT_CHOSEN   = ERRCode.ALLOCATE_BOOT_BLK_FAIL,
        D_ERR_FW_FAIL           = ERRCode.DEVICE_NOT_RESPONSE,
    }

    /* ManufactureOption.nfSelectCE (CommonSetting.NFSelectCE) and optiOptionIdx values */
    public enum FlowMode
    {
        ONE_CE          = NFSelectCE.DEFAULT,
        MULTI_CE        = NFSelectCE.FORCE2CE,
        SINGLE_CE_CE0   = NFSelectCE.FIXCE0,
        SINGLE_CE_CE1   = NFSelectCE.FIXCE1,
        MULTI_DOMAIN    = NFSelectCE.AUTO,
        MP_OPTI_MODE    = 1,    // optiOptionIdx 1: SLC only
    }

    /* Sorting firmware status and modes */
    public static class UICommVar
    {
        public const byte TASK_STATE_BC         = 0xA1;
        public const byte TASK_STATE_SORTING_1  = 0xA2;
        public const byte TASK_STATE_SORTING_2  = 0xA3;
        public const byte TASK_STATE_ERR        = 0xEE;

        public const byte SORT_TLC_MODE         = 0x00;
        public const byte SORT_SLC_MODE         = 0x04;

        public const byte SORT_SPEED_LVL_0      = 0;
        public const byte SORT_SPEED_LVL_1      = 1;
        public const byte SORT_SPEED_LVL_2      = 2;
        public const byte SORT_SPEED_LVL_3      = 3;

        public const byte SORT_BP_MODE_BLOCK    = 0;
        public const byte SORT_BP_MODE_PAGE     = 1;
    }

    /* Sorting NF op mode (SortingResult.sortingNFOpMode) */
    public enum NFOp : byte
    {
        BLOCK_MODE_SLC  = UICommVar.SORT_SLC_MODE,
        PAGE_MODE_SLC   = UICommVar.SORT_SLC_MODE + 1,
    }

    /* Ink mode written to the ink die extension page */
    public enum NFOpMode : byte
    {
        BLK_MODE_SLC    = InkModeGroup.USE_SLC_PAGE,     // SLC die, block type (low nibble) chosen later
    }

    /* FW logical operation mode (MPParameter.fwNFOpMode) */
    public enum FWNFOpMode : byte
    {
        FW_LOGIC_BLK_MODE   = 0,
        FW_LOGIC_WORD_MODE  = 2,
    }

    public enum SysBlk
    {
        EIGHT_BLK   = 8,
        SIXTEEN_BLK = 16,
    }

    /* ManufactureOption.manufactoryModeIdx */
    public enum ManufactoryMode
    {
        SORTING         = 0,
        HIGH_LVL_FORMAT = 1,
        LOAD_NF_TABLE   = 2,
        ERASE_NF_ONLY   = 3,
    }

    public enum EnumManufactoryMode
    {
        SORTING_FWPARA_DOWNLOAD = ManufactoryMode.LOAD_NF_TABLE,
    }

    public enum EnumSortingToolVersion
    {
        SORTING_TOOL_VERSION = 1303,    // MP_MAIN_SUB_VERSION * 100 + MP_MAIN_SUB_LAST_VERSION
    }

    /* ManufactureOption.eraseMethod */
    public enum EraseMethod
    {
        CE      = 0,
        BLOCK   = 1,
    }

    public enum VendorSetValue : byte
    {
        romGrp1st = RW_CONFIG.ISP_HEADER_CFG,
    }

    /* Offsets in the vendor info page */
    public enum VendorCommand
    {
        garbageAddrVenderReg            = 30,
        physicalDomainCfgVenderReg      = 400,
        systemConfigurationVenderReg    = 404,
    }
}
