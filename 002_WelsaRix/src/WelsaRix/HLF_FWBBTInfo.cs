/*
 * Groups four byte-array fields of block-table data, each null until a caller assigns it.
 */
using WelsaRix;
namespace WelsaRix
{
    class HLF_FWBBTInfo
    {
        public byte[] basicBBTInfo;
        public byte[] bbtInFW;
        public byte[] bbtSlcDataInFw;
        public byte[] bbtTlcDataInFw;

        public HLF_FWBBTInfo()
        {

        }
    }
}
