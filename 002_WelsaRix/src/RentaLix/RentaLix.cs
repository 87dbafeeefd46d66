using DiskUtil;

namespace RentaLix
{
    public delegate void StatusCallback(object msg);
    
    /// <summary>
    /// Members after OpenFail are numbered implicitly, so inserting one renumbers every later
    /// result, and default(IdentificationResult) is OpenFail.
    /// </summary>
    public enum IdentificationResult
    {
        OpenFail = 0,
        IOFail,
        Abort,
        IdentIspFail,
        Ready,
        NonQS,
        NoFlash,
        WrongFlashTypeOnMLCMode,
        WrongFlashTypeOnTLCMode,
        UnknownFlash,
        LostSystemInfo,
        LostSystemInfoOnCE0,
        LostSystemInfoOnCE1,
        IncompatibleFirmware,
    }

    /// <summary>
    /// UNKNOWN is 0, so an unset ICStateType reads as UNKNOWN.
    /// </summary>
    public enum ICStateType
    {
        UNKNOWN,
        ROM_FPGA,//ROM FPGA : we need to write Manufacture program then reboot to Sorting program(download code).
        ROM_REALCHIP,//ROM Real Chip : directly to Sorting program(download code).
        RAM_FTL,//RAM FTL_NAND_INIT : we need to reset to reload Sorting program(download code).
        RAM_SORTING//RAM is Sorting program(download code) + FTL_NAND_INIT : it is ready, 
    }
}
