/*
 * Codes for which config area a read or write targets, and transfer lengths in 1 KB steps numbered
 * from 1, so each value equals its kilobytes.
 */
using DiskUtil;
using CommonSetting;
using WelsaRix;
using RentaLix;

namespace MelteRio
{
    enum RW_CONFIG : byte
    {
        ISP_HEADER_CFG      = 0x00,
        COMMON_CODE_CFG     = 0x01,
        BANK_CODE_CFG       = 0x02,
        FTL_CFG             = 0x03,
    }

    enum RW_LENGTH
    {
        LENGTH_1K = 1, LENGTH_2K, LENGTH_3K, LENGTH_4K, LENGTH_5K, LENGTH_6K, LENGTH_7K, LENGTH_8K,
        LENGTH_9K, LENGTH_10K, LENGTH_11K, LENGTH_12K, LENGTH_13K, LENGTH_14K, LENGTH_15K, LENGTH_16K
    };
}
