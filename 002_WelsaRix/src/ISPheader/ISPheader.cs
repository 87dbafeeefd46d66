/*
 * Byte-sized codes for the flash cell type and for the result of ISP header work, where zero means
 * MLC and success.
 */
namespace ISPheader
{
    public enum NFTYPE : byte
    {
        MLC = 0x00,
        TLC = 0x01,
    }

    public enum ISPHeaderStatus : byte
    {
        STATUS_OK               = 0x00,
        STATUS_PAGE_NOTENOUGH   = 0x01,
        STATUS_BLK_NOTENOUGH    = 0x02,
        STATUS_BOOTING_FAIL     = 0x03,
        STATUS_CODE_ERROR       = 0x04,
        STATUS_BOOTPOINT_NOTENOUGH  = 0x05,
        STATUS_FINDBLK_FAIL     = 0x06
    }
}
