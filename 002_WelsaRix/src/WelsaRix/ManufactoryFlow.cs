using System;
using System.Collections.Generic;
using System.IO;
using Addon;
using DeviceIO;
using NandFlashDB;
using PageTypeFormat = WelsaRix.MPParameter.MPBootBlkConfg.PageTypeFormat;

namespace WelsaRix
{
    /// <summary>
    /// Burns one CE's boot blocks: every boot block MPParameter allocated is erased, then each of
    /// its pages gets what the boot block configuration names for it (ISP header, common or bank
    /// code from the ISP file, bad-block table, ink die extension page, boot block setting table).
    /// </summary>
    public class ManufactoryFlow
    {
        public int portMappingIdx;
        public ulong serialNumberOffset;
        public GalnotoIO GalnotoIO;
        public NandFlashCfg NFCFG;
        public string ispBinFileName;
        public List<MPParameter> MPParameters;
        public string serialNumberFinal;
        public bool[] isPassLowHighLvlFormat;
        public int errCode;

        public bool WriteBootBlock(byte ceIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [WriteBootBlock()] [CE Index: " + ceIdx + "]");
            errCode = 0;

            MPParameter mpParameter = MPParameters[ceIdx];
            MPParameter.MPBootBlkConfg bootBlkConfig = mpParameter.mpBootBlkConfig;
            mpParameter.serialNumberFinal = serialNumberFinal;

            byte[] ispCode = File.ReadAllBytes(ispBinFileName);
            int codePageSize = bootBlkConfig.GetCommCodePageSize();
            int commonCodeSize = bootBlkConfig.GetCommonCodeTotalSize();

            // Check Sum of the common code: XOR of its bytes
            byte checkSum = 0;
            for (int i = 0; i < commonCodeSize && i < ispCode.Length; i++)
            {
                checkSum ^= ispCode[i];
            }
            bootBlkConfig.SetCommonCodeCheckSum(checkSum);

            byte[] badBlkTable = mpParameter.GetFTLBadBlockTable();
            int pageSize = (int)NFCFG.pageSize;

            for (byte bootBlkIdx = 0; bootBlkIdx < bootBlkConfig.GetNumOfBootBlk(); bootBlkIdx++)
            {
                int blkIdx = bootBlkConfig.GetBootBlkBlkIdx(bootBlkIdx);
                uint statusGood = 0;
                if (!GalnotoIO.EraseFlow_EraseBlk((ushort)blkIdx, 1, ref statusGood))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [EraseFlow_EraseBlk()] [Blk: " + blkIdx + "]");
                    errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                    return false;
                }

                for (int pageIdx = 0; pageIdx < bootBlkConfig.GetBootBlkPageIndex(); pageIdx++)
                {
                    byte pageIdxOfType = bootBlkConfig.GetTypeOfPageIdx(bootBlkIdx, pageIdx);
                    byte[] pageData;
                    switch (bootBlkConfig.GetBootBlkPageType(bootBlkIdx, pageIdx))
                    {
                        case PageTypeFormat.ISP_HEADER:
                            pageData = mpParameter.GetISPHeader(bootBlkIdx);
                            break;
                        case PageTypeFormat.COMMON_CODE:
                            pageData = GetPart(ispCode, pageIdxOfType * codePageSize, codePageSize);
                            break;
                        case PageTypeFormat.BANK_CODE:
                            pageData = GetPart(ispCode, commonCodeSize + pageIdxOfType * codePageSize, codePageSize);
                            break;
                        case PageTypeFormat.BAD_BLK_TALBE:
                            pageData = GetPart(badBlkTable, pageIdxOfType * pageSize, pageSize);
                            break;
                        case PageTypeFormat.INK_DIE_EXT:
                            pageData = mpParameter.GetInkDieExtPageData(bootBlkIdx);
                            break;
                        case PageTypeFormat.BOOT_BLK_SETTING_TABLE:
                            pageData = bootBlkConfig.GetBootBlkSettingTableData(bootBlkIdx);
                            break;
                        default:
                            // DUMMY, VALID_PAGE and DO_NOT_PROGRAM pages stay erased.
                            continue;
                    }

                    if (!GalnotoIO.WritePageData(blkIdx, (byte)pageIdx, pageData))
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [WRITE_ISP_FAIL] [Blk: " + blkIdx + " Page: " + pageIdx + "]");
                        errCode = CommonSetting.ERRCode.WRITE_ISP_FAIL;
                        return false;
                    }
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [WriteBootBlock()]");
            return true;
        }

        private static byte[] GetPart(byte[] source, int offset, int length)
        {
            byte[] part = new byte[length];
            if (offset < source.Length)
            {
                Array.Copy(source, offset, part, 0, Math.Min(length, source.Length - offset));
            }
            return part;
        }
    }
}
