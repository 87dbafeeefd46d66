using System;
using System.ComponentModel;
using Addon;
using DeviceIO;
using NandFlashDB;
using WelsaRix;

namespace MelteRio.DGFlowStruct
{
    /// <summary>
    /// Bad-column scan, the first step of the sorting. For each physical plane (block n sits on
    /// plane n) a block is erased, page 0 is programmed with a checker pattern and read back; a
    /// byte column that reads back wrong is a bad column and its column address becomes a control
    /// code for that plane. More bad columns than the ink page can hold fails the scan.
    /// </summary>
    public class DGFlow_ScanBCFunction_SDTLC
    {
        public GalnotoIO GalnotoIO;
        public NandFlashCfg NFCFG;
        public int PortIdx;
        public int errCode;
        private string nfType;

        public DGFlow_ScanBCFunction_SDTLC(string nfType)
        {
            this.nfType = nfType;
        }

        public bool ScanBCMainFunc(BackgroundWorker worker, ref byte[] resultBadColumnNum, ref int[][] resultBadColumnCtrlCode)
        {
            LogSystem.WriteLogFile(PortIdx, "[Enter] [ScanBCMainFunc()] [" + nfType + "]");
            errCode = 0;

            int planeCnt = (int)(NFCFG.phyPlaneCountPerDie * NFCFG.dieCountPerCE);
            if (planeCnt > resultBadColumnNum.Length)
                planeCnt = resultBadColumnNum.Length;

            byte[] pattern = new byte[NFCFG.pageSize];
            for (int i = 0; i < pattern.Length; i++)
            {
                pattern[i] = (byte)((i % 2 == 0) ? 0x55 : 0xAA);
            }

            for (byte plane = 0; plane < planeCnt; plane++)
            {
                if (worker != null && worker.CancellationPending)
                {
                    errCode = CommonSetting.ERRCode.USER_ABORT;
                    return false;
                }

                uint statusGood = 0;
                byte[] readBack = new byte[NFCFG.pageSize];
                if (!GalnotoIO.EraseFlow_EraseBlk(plane, 1, ref statusGood) ||
                    !GalnotoIO.WritePageData(plane, 0, pattern) ||
                    !GalnotoIO.ReadPageDataWoFFBug(plane, 0, ref readBack))
                {
                    LogSystem.WriteLogFile(PortIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ScanBCMainFunc()] [Plane: " + plane + "]");
                    errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                    return false;
                }

                byte bcNum = 0;
                for (int column = 0; column < pattern.Length; column++)
                {
                    if (readBack[column] == pattern[column])
                        continue;
                    if (bcNum >= resultBadColumnCtrlCode[plane].Length)
                    {
                        LogSystem.WriteLogFile(PortIdx, "[ERR] [SCAN_BAD_COLUMN_FAIL] [Plane: " + plane + "]");
                        errCode = CommonSetting.ERRCode.SCAN_BAD_COLUMN_FAIL;
                        return false;
                    }
                    resultBadColumnCtrlCode[plane][bcNum++] = column;
                }
                resultBadColumnNum[plane] = bcNum;
                LogSystem.WriteLogFile(PortIdx, "[Info] [Plane: " + plane + "] [Bad Column: " + bcNum + "]");
            }

            LogSystem.WriteLogFile(PortIdx, "[Done ] [ScanBCMainFunc()]");
            return true;
        }
    }
}
