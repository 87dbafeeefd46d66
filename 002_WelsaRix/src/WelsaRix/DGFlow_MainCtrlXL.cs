/*
 * Runs one device's manufacturing sort on a BackgroundWorker: WorkStart starts the worker and a
 * timer, and MainCtrlFlow chains, as the settings select, low-level format, high-level format or
 * erase, disk enable, firmware burn-in, read/write speed and multi-CE tests, manufacture-info
 * writes and a final format. The steps share state through fields of this partial class, above all
 * the per-CE pass flags, errCode, isRunningError, testResult and the GalnotoIO device handle. The
 * burn-in and speed tests drive the same device self-test commands: start a write, poll status
 * until the write ends, start a read over the written range, poll again, then stop. Progress text
 * reaches the UI through worker.ReportProgress, and WorkStop only requests cancellation, which the
 * burn-in and speed polling loops check between polls.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

using DeviceIO;
using static QSFilters.DiskFilter;
using MelteRio;
using Addon;
using DiskUtil;
using NandFlashDB;
using ManufactureClass;

namespace WelsaRix
{
    public partial class DGFlow_MainCtrlXL
    {
        /// <summary>
        /// Worker that runs the flow; WorkStart starts it and WorkStop cancels it. MainCtrlFlow
        /// casts its sender to BackgroundWorker and hands it to the steps, which call
        /// ReportProgress and read CancellationPending on it.
        /// </summary>
        protected BackgroundWorker bw;
        public usb_port_device_info USBPortInfo;
        public int portMappingIdx;
        public int boardNumber;
        public int icVer;
        public NandFlashCfg NFCFG;
        public System.Windows.Forms.Label mainFormPortLabel;
        /// <summary>
        /// Set in bytes by the burn-in and speed tests from the sector count times 512;
        /// DoHighLvlFormatFlow sets it from the parameterless GetDiskCapacity() instead.
        /// </summary>
        public long diskCapacity;
        protected bool isDoneBG;
        protected ManufactureClass.ManufactureClass manufactureClass;
        protected TestResult testResult;
        public string serialNumberFinal;
        protected string copyFileName;
        protected int isMpProgressError;
        public DeviceIO.GalnotoIO GalnotoIO;
        public SortingResult SortingResults;
        /// <summary>
        /// Reset and restarted by each WorkStart, so it times one run of the flow.
        /// </summary>
        protected Stopwatch sortingTime;
        public string[] sortingLogFilePath;
        /// <summary>
        /// Error code for the run; the flows here set a CommonSetting.ERRCode value just before
        /// they fail, and a burn-in verify failure sets it without failing the flow.
        /// </summary>
        protected int errCode;
        /// <summary>
        /// Pass flag per CE, indexed by the logical CE index: the low- and high-level formats set
        /// it, and a failed final format in manufactory modes 0 to 2 clears it for every CE.
        /// </summary>
        protected bool[] isPassLowHighLvlFormat;
        /// <summary>
        /// Capacity per CE; burn-in multiplies it by 1024 * 2 to get 512-byte sectors, so one unit
        /// is 1 MiB, e.g. 4096 gives 8,388,608 sectors.
        /// </summary>
        protected int[] ceCapacity;
        protected InkModeGroup[] ceInkMode;
        /// <summary>
        /// Set true when a step fails on a device or disk error, and cleared again by each CE that
        /// passes low-level format.
        /// </summary>
        protected bool isRunningError;
        protected bool isPassDiskFormat;
        /// <summary>
        /// Bounds the loops over isPassLowHighLvlFormat in the main and high-level flows; burn-in
        /// splits its range across two domains only when this is 2 or more.
        /// </summary>
        protected byte numOfCE;
        /// <summary>
        /// Maps a logical CE index to the index passed to InitialEraseMPFlow; the low-level format
        /// itself is given sortingCE entries instead.
        /// </summary>
        protected byte[] physicalCEIdxMap;
        public SortingFlowCompleteFunction SortingFlowCompleteFunction;
        public UpDateUIBinRecord UpDateDelegate;
        public StopTimeLabel StopTimeLabelDelegate;
        private bool isEnableRomUSB;

        public ulong serialNumberOffset { get; set; }

        /// <summary>
        /// Resets and restarts the run timer before starting the worker. RunWorkerAsync throws
        /// InvalidOperationException while the worker is still busy, so a new run needs the
        /// previous one to have finished.
        /// </summary>
        public void WorkStart()
        {
            if (sortingTime == null)
            {
                sortingTime = new Stopwatch();
            }
            sortingTime.Reset();
            sortingTime.Start();
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Only asks the worker to stop; the running step sees CancellationPending at its next
        /// check, after its current sleep and poll, and ends with errCode USER_ABORT.
        /// </summary>
        public void WorkStop()
        {
            if (bw != null && bw.IsBusy)
            {
                bw.CancelAsync();
            }
        }

        /// <summary>
        /// Runs the whole sort for one device in a fixed order, each step gated by an Is... check
        /// or a setting. When a step fails, ExitFlow runs and the method returns at once, except
        /// for the IC version check, which returns without ExitFlow, and the final format, whose
        /// failure only clears pass flags. GalnotoIO is closed only when the method reaches its
        /// end.
        /// </summary>
        protected void MainCtrlFlow(object sender)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            InitialSortingPara();

            if (!CheckICVersion())
            {
                return;
            }

            // Low-level format also enables the disk and reads the ink mode, so the burn-in and
            // speed tests skip their own ink-mode read when this step is enabled.
            if (IsDoLowLvlFormatFlow())
            {
                if (!DoLowLvlFormatFlow(worker))
                {
                    ExitFlow();
                    return;
                }
            }

            // With NF sorting on, the disk is prepared by a high-level format or, when that is not
            // selected, by an erase if erase is selected, and possibly by neither; with it off,
            // the disk is only enabled and the manufacture-info block may be read.
            if (IsEnableNFSorting())
            {
                if (IsDoHighLvlFormatFlow())
                {
                    if (!DoHighLvlFormatFlow(worker))
                    {
                        ExitFlow();
                        return;
                    }
                }
                else if (IsDoEraseFlow())
                {
                    if (!DoUIEraseFlow(worker))
                    {
                        ExitFlow();
                        return;
                    }
                }
            }
            else
            {
                if (!EnableDiskFlow(worker))
                {
                    ExitFlow();
                    return;
                }

                // The manufacture-info block is read only on this path, right after the disk is
                // enabled; the NF sorting path never reads it.
                if (UISetting.SortingSetting.COMMON.isEnableManuInfoBlk)
                {
                    if (!MFTFlow_ReadMainFlow())
                    {
                        ExitFlow();
                        return;
                    }
                }
            }

            // Burn-in, speed and multi-CE tests each run only if selected, always in this order,
            // and a failure in any of them ends the flow.
            if (IsDoFWSelfTest())
            {
                if (!FWBurnInTestFlow(worker))
                {
                    ExitFlow();
                    return;
                }
            }

            if (IsDoRWSpeedTest())
            {
                if (!RWSpeedTestingFlow(worker))
                {
                    ExitFlow();
                    return;
                }
            }

            if (IsDoMultiCETest())
            {
                if (!MultiCETestingFlow(worker))
                {
                    ExitFlow();
                    return;
                }
            }

            // Writes the manufacture-info block after the tests; FWBurnInTestFlow also calls
            // MFTFlow_WriteMainFlow under the same setting when it runs.
            if (UISetting.SortingSetting.COMMON.isEnableManuInfoBlk)
            {
                if (!MFTFlow_WriteMainFlow(worker))
                {
                    ExitFlow();
                    return;
                }
            }

            if (IsDoFormatFlow())
            {
                if (!DoFormatFlow(worker))
                {
                    // A failed final format does not stop the flow; in manufactory modes 0, 1 and
                    // 2 it marks every CE as failed, and in any other mode the pass flags stay as
                    // the earlier steps left them.
                    if (UISetting.ManufactureOption.manufactoryModeIdx == 0 ||
                        UISetting.ManufactureOption.manufactoryModeIdx == 2 ||
                        UISetting.ManufactureOption.manufactoryModeIdx == 1)
                    {
                        for (byte ceIdx = 0; ceIdx < numOfCE; ceIdx++)
                        {
                            isPassLowHighLvlFormat[ceIdx] = false;
                        }
                    }
                }
            }

            // The device handle is released and cleared, so GalnotoIO is null once the flow ends
            // normally.
            GalnotoIO.CloseDevice();
            GalnotoIO = null;
        }

        /// <summary>
        /// Erases each selected CE and then low-level formats it. Returns false on the first erase
        /// failure, when no CE passes, or when the disk or ink mode cannot be brought up. With an
        /// empty sortingCE both loops do nothing and the flow fails with errCode BAD_BLK_OVER_TH.
        /// </summary>
        private bool DoLowLvlFormatFlow(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [DoLowLvlFormatFlow]");
            bool bPass = true;
            byte[] sortingCE = null;
            BackgroundWorker worker = sender as BackgroundWorker;

            // GetSortingNumOfCE supplies the list of CEs to format; its length bounds all three
            // loops below, and isExecCE and isPassLowHighLvlFormat are indexed by the same ceIdx.
            if (!GetSortingNumOfCE(out sortingCE))
            {
                return false;
            }

            bool[] isExecCE;
            SetExecCESortingCEIdx(out isExecCE);

            // First pass prepares each selected CE and erases it only when erase-all-CE is on and
            // eraseMethod is 0; any failure here returns false at once, before any CE is
            // formatted.
            for (byte ceIdx = 0; ceIdx < sortingCE.Length; ceIdx++)
            {
                if (bPass && isExecCE[ceIdx])
                {
                    if (!InitialEraseMPFlow(worker, physicalCEIdxMap[ceIdx]))
                    {
                        return false;
                    }

                    if (UISetting.SortingSetting.COMMON.isEnableEraseAllCE)
                    {
                        if (UISetting.ManufactureOption.eraseMethod == 0)
                        {
                            if (!DoErase(worker))
                            {
                                isPassLowHighLvlFormat[ceIdx] = false;
                                return false;
                            }
                        }
                    }
                }
            }

            // MPParameters is rebuilt from empty, with one HLF_AddMPParameters call for every CE
            // in the list, selected or not.
            MPParameters = new List<MPParameter>();

            for (byte ceIdx = 0; ceIdx < sortingCE.Length; ceIdx++)
            {
                HLF_AddMPParameters();
                // Ink mode is reset to unknown for every CE; GetInkModeFromNF at the end reads it
                // again.
                ceInkMode[ceIdx] = InkModeGroup.UNKOWN_MODE;

                if (bPass && IsDoLoadTableFlow())
                {
                    LoadLogTable(ceIdx);
                }

                // Once bPass is false, later CEs skip both table load and format and go straight
                // to the else branch.
                if (bPass && isExecCE[ceIdx])
                {
                    if (!StartLowLvlFormatFlow(worker, sortingCE[ceIdx]))
                    {
                        bPass = false;
                    }
                }

                if (bPass)
                {
                    isRunningError = false;
                    isPassLowHighLvlFormat[ceIdx] = true;
                }
                else
                {
                    // The return value of SetLowHighLvlFormatFlagToFalse becomes bPass, so it
                    // decides whether later CEs are still formatted. With two CEs where CE 0 fails
                    // and the call returns true, CE 1 still formats and, if it passes, the flow
                    // goes on with CE 1 alone.
                    bPass = SetLowHighLvlFormatFlagToFalse(ceIdx);
                }
            }

            // If bPass ended false, this any-pass check, the disk enable and the ink-mode read are
            // all skipped and the method returns false.
            if (bPass)
            {
                bool isAnyCEPass = false;
                for (byte ceIdx = 0; ceIdx < sortingCE.Length; ceIdx++)
                {
                    if (isPassLowHighLvlFormat[ceIdx])
                    {
                        isAnyCEPass = true;
                        break;
                    }
                }

                // The flow continues if at least one CE formatted. Only an all-failed result sets
                // errCode BAD_BLK_OVER_TH.
                if (!isAnyCEPass)
                {
                    errCode = CommonSetting.ERRCode.BAD_BLK_OVER_TH;
                    return false;
                }
            }

            if (bPass)
            {
                // A failed disk enable sets isRunningError; a failed ink-mode read below returns
                // false without setting it.
                if (!EnableDiskFlow(worker))
                {
                    isRunningError = true;
                    return false;
                }
            }

            if (bPass)
            {
                if (!GetInkModeFromNF())
                {
                    return false;
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [DoLowLvlFormatFlow]");
            return bPass;
        }

        /// <summary>
        /// High-level format covers all CEs in one call, so its result sets every pass flag from 0
        /// to numOfCE - 1 to the same value; only on success is diskCapacity refreshed.
        /// </summary>
        private bool DoHighLvlFormatFlow(object sender)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            if (!StartHighLvlFormatFlow(worker))
            {
                for (byte ceIdx = 0; ceIdx < numOfCE; ceIdx++)
                {
                    isPassLowHighLvlFormat[ceIdx] = false;
                }
                return false;
            }

            for (byte ceIdx = 0; ceIdx < numOfCE; ceIdx++)
            {
                isPassLowHighLvlFormat[ceIdx] = true;
            }

            diskCapacity = GetDiskCapacity();
            return true;
        }

        /// <summary>
        /// Runs the device's firmware write/read self-test over a chosen range, fwSelfTestTimes
        /// passes in a row, and records speeds, a replaced-block class and per-domain verify
        /// results in testResult. Each round writes with test mode 5, polls every five seconds
        /// until write done, reads the same range with mode 9 and polls until read done. When the
        /// range exceeds the first CE and there are two or more CEs, a second round tests the
        /// second CE as domain 1. Apart from setup and device errors, cancellation and an unknown
        /// status, it fails only when both domain verify flags end false.
        /// </summary>
        private bool FWBurnInTestFlow(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [FWBurnInTestFlow()]");
            BackgroundWorker worker = sender as BackgroundWorker;
            bool bPass = true;
            uint testedSector = 0;
            uint numFailSector = 0;
            uint verifyFailSector = 0;
            byte burnInTestStatus = 0;
            bool isFirstWrite = true;
            FlowStatus flowStatus = new FlowStatus();
            Stopwatch speedTimer = new Stopwatch();
            Stopwatch totalTimer = new Stopwatch();
            double testedMB = 0;
            double totalMB = 0;
            uint startLba = 0;
            int totalReplacedBlkCount = 0;
            int replacedBlkCount = 0;
            uint testLbaCount = 0;

            // Results start cleared, so a return before the test runs leaves zero speeds and pass
            // class 0.
            testResult.fwBurnInTestPassClass = 0;
            testResult.fwBurnInTestWriteSpeed = 0;
            testResult.fwBurnInTestReadSpeed = 0;

            flowStatus.Message = "Starting Write/Read Test...";
            worker.ReportProgress(1, flowStatus);

            // When the low-level format ran it has already read the ink mode; otherwise it is read
            // here before the test starts.
            if (!IsDoLowLvlFormatFlow())
            {
                if (!GetInkModeFromNF())
                {
                    isRunningError = true;
                    return false;
                }
            }

            long diskSectors = 0;
            if (!GetDiskCapacity(out diskSectors))
            {
                isRunningError = true;
                return false;
            }
            // Sectors are taken as 512 bytes, e.g. 15,728,640 sectors give 8,053,063,680 bytes.
            diskCapacity = diskSectors * 512;

            if (bPass)
            {
                // Both verify flags are false while the manufacture-info block is written, so a
                // failed write returns with them false; afterwards they are true until the round
                // for each domain clears its own flag.
                testResult.fwBurnInTestIsPassVerifyData[0] = false;
                testResult.fwBurnInTestIsPassVerifyData[1] = false;

                if (UISetting.SortingSetting.COMMON.isEnableManuInfoBlk)
                {
                    if (!MFTFlow_WriteMainFlow(worker))
                    {
                        return false;
                    }
                }

                testResult.fwBurnInTestIsPassVerifyData[0] = true;
                testResult.fwBurnInTestIsPassVerifyData[1] = true;
            }

            // The disk is locked through DFControl while the self-test writes it. Unlock and
            // StopTest below run only when the loops finish; the early returns inside the loops
            // skip both.
            DFControl.SetDeviceStatus(USBPortInfo.storagePath, DriverState.Lock);

            flowStatus.Message = "Initial Write Test...";
            worker.ReportProgress(1, flowStatus);

            totalTimer.Reset();
            totalTimer.Start();

            // Two rounds by default: round 0 tests domain 0 and round 1 breaks out. It becomes 3
            // when the range is split across two CEs, giving a domain-1 round before the break,
            // and it is not reset for later passes of the outer loop.
            byte testRoundCount = 2;
            byte domainIdx = 0;

            for (byte testTimes = 0; testTimes < UISetting.ManufactureOption.fwSelfTestTimes; testTimes++)
            {
                numFailSector = 0;
                LogSystem.WriteLogFile(portMappingIdx, "TestTimes:" + testTimes);

                for (byte reTestTimes = 0; reTestTimes < testRoundCount; reTestTimes++)
                {
                    isFirstWrite = true;
                    LogSystem.WriteLogFile(portMappingIdx, "reTestTimes:" + reTestTimes);

                    if (reTestTimes == 0)
                    {
                        numFailSector = 0;
                        // Picks the sector count: whole disk, half disk, or 204,800, 409,600,
                        // 1,024,000 or 2,048,000 sectors, that is 100, 200, 500 or 1000 MB. Any
                        // other index leaves testLbaCount as it was, which is 0 on the first pass.
                        switch (UISetting.ManufactureOption.fwSelfTestTestCapa)
                        {
                            case 0:
                                testLbaCount = (uint)diskSectors;
                                break;
                            case 1:
                                testLbaCount = (uint)(diskSectors / 2);
                                break;
                            case 2:
                                testLbaCount = 204800;
                                break;
                            case 3:
                                testLbaCount = 409600;
                                break;
                            case 4:
                                testLbaCount = 1024000;
                                break;
                            case 5:
                                testLbaCount = 2048000;
                                break;
                        }
                        // Integer MB before conversion to double: 2,048,000 / 2 / 1024 = 1000. It
                        // is computed before the CE split below, so the shown total stays the full
                        // requested size.
                        totalMB = testLbaCount / 2 / 1024;

                        // First CE size in sectors, computed in int, e.g. ceCapacity[0] = 4096
                        // gives 8,388,608. If the requested count is larger and there are at least
                        // two CEs, domain 0 is cut to the first CE and a round for the second CE
                        // is allowed.
                        uint firstCELbaCount = (uint)(ceCapacity[0] * 1024 * 2);
                        if (numOfCE >= 2 && testLbaCount > firstCELbaCount)
                        {
                            testRoundCount = 3;
                            testLbaCount = firstCELbaCount;
                        }

                        startLba = 0;
                        domainIdx = 0;
                        testResult.fwBurnInTestIsPassVerifyData[0] = false;
                    }
                    else if (reTestTimes == 1 && testRoundCount == 3)
                    {
                        numFailSector = 0;
                        // Domain 1 starts where domain 0 ended and covers the second CE, e.g. with
                        // capacities 4096 and 2048 it starts at LBA 8,388,608 and tests 4,194,304
                        // sectors.
                        startLba = testLbaCount;
                        testLbaCount = (uint)(ceCapacity[1] * 1024 * 2);
                        domainIdx = 1;
                        testResult.fwBurnInTestIsPassVerifyData[1] = false;
                    }
                    else
                    {
                        // Any further round ends the inner loop: round 1 when the range was not
                        // split, round 2 when it was.
                        break;
                    }

                    LogSystem.WriteLogFile(portMappingIdx, "[Start BurnIn Test] Start LBA: " + startLba + "  Total Test LBA: " + testLbaCount + "  On DomainIdx: " + domainIdx);

                    // Mode 5 starts the write phase; the read phase is started later with mode 9
                    // on the same start, count and domain.
                    if (!GalnotoIO.FWSelfTestFlow_StartTest(5, startLba, testLbaCount, domainIdx))
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE]");
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        isRunningError = true;
                        return false;
                    }

                    if (bPass)
                    {
                        while (true)
                        {
                            if (worker.CancellationPending)
                            {
                                errCode = CommonSetting.ERRCode.USER_ABORT;
                                CloseLED_ERRStatus();
                                return false;
                            }

                            Thread.Sleep(5000);

                            LogSystem.WriteLogFile(portMappingIdx, "[SEND] [FWSelfTestFlow_PollingStatus]");
                            if (!GalnotoIO.FWSelfTestFlow_PollingStatus(ref testedSector, ref verifyFailSector, ref burnInTestStatus, ref replacedBlkCount))
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FWSelfTestFlow_PollingStatus]");
                                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                                isRunningError = true;
                                return false;
                            }

                            // Status values 4, 8 and 16 are tested in this order: 4 without 16 is
                            // writing, 4 with 16 is write done, 8 without 16 is reading, 8 with 16
                            // is read done. Order matters: status 28 has all three and counts as
                            // write done, while 16 or 0 falls to the bad-status branch.
                            if ((burnInTestStatus & 20) == 4)
                            {
                                // Writing
                                if (isFirstWrite)
                                {
                                    // The write timer starts at the first poll that reports
                                    // writing, not when the write command was sent.
                                    isFirstWrite = false;
                                    speedTimer.Reset();
                                    speedTimer.Start();
                                }

                                // Shifting right by 11 divides by 2048, turning sectors into whole
                                // MB: 3,072,000 sectors show as 1500.
                                testedMB = testedSector >> 11;
                                if (testedMB != 0)
                                {
                                    if (speedTimer.ElapsedMilliseconds >= 1000)
                                    {
                                        // Whole MB written since startLba over whole elapsed
                                        // seconds; the 1000 ms guard keeps the divisor at 1 or
                                        // more. Example: 3,072,000 sectors in 12,500 ms gives 1500
                                        // / 12 = 125 MB/s.
                                        testResult.fwBurnInTestWriteSpeed = (double)((testedSector - startLba) / 2 / 1024) / (double)(speedTimer.ElapsedMilliseconds / 1000);
                                    }
                                    else
                                    {
                                        testResult.fwBurnInTestWriteSpeed = 0;
                                    }

                                    // numFailSector is not increased in this method, so fail
                                    // counts shown come from verifyFailSector during reads.
                                    flowStatus.Message = "Write: " + testedMB + " / " + totalMB + "MB   Fail Sectors: " + numFailSector;
                                    flowStatus.Message = flowStatus.Message + "\r\nWrite Speed: " + string.Format("{0:N}", testResult.fwBurnInTestWriteSpeed) + "MB/s";
                                    flowStatus.Message = flowStatus.Message + "\r\nRead Speed: " + string.Format("{0:N}", testResult.fwBurnInTestReadSpeed) + "MB/s";

                                    LogSystem.WriteLogFile(portMappingIdx, "Write: " + testedMB + " / " + totalMB + "MB  Write Speed: " + testResult.fwBurnInTestWriteSpeed);
                                }
                            }
                            else if ((burnInTestStatus & 20) == 20)
                            {
                                // Write done, start reading
                                if (!GalnotoIO.FWSelfTestFlow_StartTest(9, startLba, testLbaCount, domainIdx))
                                {
                                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [FWSelfTestFlow_StartTest-Read]");
                                    errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                                    return false;
                                }
                                // The same timer now measures the read phase, starting at the read
                                // command.
                                speedTimer.Reset();
                                speedTimer.Start();
                            }
                            else if ((burnInTestStatus & 24) == 8)
                            {
                                // Reading
                                testedMB = testedSector >> 11;
                                if (testedMB != 0)
                                {
                                    if (speedTimer.ElapsedMilliseconds >= 1000)
                                    {
                                        testResult.fwBurnInTestReadSpeed = (double)((testedSector - startLba) / 2 / 1024) / (double)(speedTimer.ElapsedMilliseconds / 1000);
                                    }
                                    else
                                    {
                                        testResult.fwBurnInTestReadSpeed = 0;
                                    }

                                    byte readSpeedUp = 0;
                                    // The read speed gets a percentage added from the settings
                                    // group picked by NFCFG.operationFlag: 33 or 34, 32, or any
                                    // other value.
                                    if (NFCFG.operationFlag == 33 || NFCFG.operationFlag == 34)
                                    {
                                        readSpeedUp = UISetting.SortingSetting.ST19NM_MLC.rTestSpeedUp;
                                    }
                                    else if (NFCFG.operationFlag == 32)
                                    {
                                        readSpeedUp = UISetting.SortingSetting.ST24NM_MLC.rTestSpeedUp;
                                    }
                                    else
                                    {
                                        readSpeedUp = UISetting.SortingSetting.ST19NM_TLC.rTestSpeedUp;
                                    }
                                    // Adds readSpeedUp percent: 100 MB/s with readSpeedUp 10
                                    // becomes 110 MB/s.
                                    testResult.fwBurnInTestReadSpeed = testResult.fwBurnInTestReadSpeed + testResult.fwBurnInTestReadSpeed * (readSpeedUp * 0.01);

                                    flowStatus.Message = "Read: " + testedMB + " / " + totalMB + "MB   Fail Sectors: " + (numFailSector + verifyFailSector);
                                    flowStatus.Message = flowStatus.Message + "\r\nWrite Speed: " + string.Format("{0:N}", testResult.fwBurnInTestWriteSpeed) + "MB/s";
                                    flowStatus.Message = flowStatus.Message + "\r\nRead Speed: " + string.Format("{0:N}", testResult.fwBurnInTestReadSpeed) + "MB/s";
                                }

                                // With auto stop on, the first failed sector ends polling for this
                                // domain; its verify flag stays false as set at the start of the
                                // round, and the next round or pass begins.
                                if (UISetting.ManufactureOption.isVerifyFailAutoStop)
                                {
                                    if (numFailSector + verifyFailSector != 0)
                                    {
                                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [isVerifyFailAutoStop- Verify Fail!]");
                                        break;
                                    }
                                }

                                LogSystem.WriteLogFile(portMappingIdx, "  Read: " + testedMB + " / " + totalMB + "MB  Read Speed: " + testResult.fwBurnInTestReadSpeed + " numFailSector: " + (numFailSector + verifyFailSector));
                            }
                            else if ((burnInTestStatus & 24) == 24)
                            {
                                // Read done
                                LogSystem.WriteLogFile(portMappingIdx, "Finish Firmware Burning Test.");

                                flowStatus.Message = "Read: " + (testedSector / 2 / 1024) + " / " + (testLbaCount / 2 / 1024) + "MB   Fail Sectors: " + (numFailSector + verifyFailSector);
                                flowStatus.Message = flowStatus.Message + "\r\nWrite Speed: " + string.Format("{0:N}", testResult.fwBurnInTestWriteSpeed) + "MB/s";
                                flowStatus.Message = flowStatus.Message + "\r\nRead Speed: " + string.Format("{0:N}", testResult.fwBurnInTestReadSpeed) + "MB/s";

                                // Replaced blocks are summed over all rounds and passes.
                                totalReplacedBlkCount += replacedBlkCount;
                                LogSystem.WriteLogFile(portMappingIdx, "This R/W Replaced Blk Count: " + replacedBlkCount);
                                LogSystem.WriteLogFile(portMappingIdx, "Total Replaced Block Count: " + totalReplacedBlkCount);

                                // Pass class is 0 only while no block has been replaced; once it
                                // is 1 it stays 1 for later rounds, since the first condition also
                                // needs the class to be 0.
                                if (totalReplacedBlkCount == 0 && testResult.fwBurnInTestPassClass == 0)
                                {
                                    testResult.fwBurnInTestPassClass = 0;
                                }
                                else
                                {
                                    testResult.fwBurnInTestPassClass = 1;
                                }

                                // Verify results are kept per domain. One failing domain sets
                                // errCode BURNIN_TEST_VERIFY_FAIL but does not fail the flow on its own.
                                if (verifyFailSector != 0)
                                {
                                    errCode = CommonSetting.ERRCode.BURNIN_TEST_VERIFY_FAIL;
                                    testResult.fwBurnInTestIsPassVerifyData[domainIdx] = false;
                                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [Data Verify Fail! On Domain Idx: " + domainIdx + "]");
                                }
                                else
                                {
                                    testResult.fwBurnInTestIsPassVerifyData[domainIdx] = true;
                                }
                                break;
                            }
                            else
                            {
                                // Any other status ends the test with both domains marked failed.
                                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD Status burnInTestStatus: " + burnInTestStatus + "]");
                                errCode = CommonSetting.ERRCode.BURNIN_TEST_VERIFY_FAIL;
                                testResult.fwBurnInTestIsPassVerifyData[0] = false;
                                testResult.fwBurnInTestIsPassVerifyData[1] = false;
                                return false;
                            }

                            worker.ReportProgress(1, flowStatus);
                        }
                    }
                }

                if (!bPass)
                {
                    break;
                }
            }

            totalTimer.Stop();
            // Cost time is whole seconds from just before the first round to the end of the last
            // one.
            testResult.fwBurnInCostTime = (int)(totalTimer.ElapsedMilliseconds / 1000);

            DFControl.SetDeviceStatus(USBPortInfo.storagePath, DriverState.Unlock);

            // The self-test is stopped once after all rounds; a failure here fails the flow even
            // if every round passed.
            if (!GalnotoIO.FWSelfTestFlow_StopTest())
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [FWSelfTestFlow_StartTest-Read]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                isRunningError = true;
                return false;
            }

            if (bPass)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[Result] Is CE  0 Pass: " + testResult.fwBurnInTestIsPassVerifyData[0]);
                LogSystem.WriteLogFile(portMappingIdx, "[Result] Is CE  1 Pass: " + testResult.fwBurnInTestIsPassVerifyData[1]);

                // The flow fails only when both domain flags are false.
                if (!testResult.fwBurnInTestIsPassVerifyData[0] && !testResult.fwBurnInTestIsPassVerifyData[1])
                {
                    bPass = false;
                }
            }

            flowStatus.Message = "Write/Read Test Done";
            worker.ReportProgress(1, flowStatus);

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [FWBurnInTestFlow()]");
            return bPass;
        }

        /// <summary>
        /// Measures write and read speed with the same self-test commands, bounded by time rather
        /// than size. It writes from LBA 0 across the disk, switches to reading what was written
        /// once 80% of the chosen time has passed or the write finishes, and stops reading after
        /// 20% of the time, counted from the read start, or when the read finishes. Verify and
        /// speed outcomes are stored in testResult and do not change the return value.
        /// </summary>
        private bool RWSpeedTestingFlow(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [RWSpeedTestingFlow()]");
            BackgroundWorker worker = sender as BackgroundWorker;
            bool bPass = true;
            uint testedSector = 0;
            uint numFailSector = 0;
            uint verifyFailSector = 0;
            byte testStatus = 0;
            uint testTimeSec = 0;
            int replacedBlkCount = 0;
            FlowStatus flowStatus = new FlowStatus();
            Stopwatch speedTimer = new Stopwatch();
            uint startLba = 0;
            byte domainIdx = 0;

            testResult.rwSpeedTestWriteSpeed = 0;
            testResult.rwSpeedTestReadSpeed = 0;

            flowStatus.Message = "Starting Write/Read Speed Test...";
            worker.ReportProgress(1, flowStatus);

            uint testLbaCount = 0;

            if (!IsDoLowLvlFormatFlow())
            {
                if (!GetInkModeFromNF())
                {
                    isRunningError = true;
                    return false;
                }
            }

            long diskSectors = 0;
            if (!GetDiskCapacity(out diskSectors))
            {
                isRunningError = true;
                return false;
            }
            diskCapacity = diskSectors * 512;

            // Test time in seconds from the setting index; unknown indices use 60. With 300 s the
            // write phase runs up to 240 s and the read phase up to 60 s.
            switch (UISetting.ManufactureOption.rwTestTimeIdx)
            {
                case 0:
                    testTimeSec = 60;
                    break;
                case 1:
                    testTimeSec = 120;
                    break;
                case 2:
                    testTimeSec = 180;
                    break;
                case 3:
                    testTimeSec = 300;
                    break;
                case 4:
                    testTimeSec = 600;
                    break;
                case 5:
                    testTimeSec = 1200;
                    break;
                case 6:
                    testTimeSec = 1800;
                    break;
                default:
                    testTimeSec = 60;
                    break;
            }

            DFControl.SetDeviceStatus(USBPortInfo.storagePath, DriverState.Lock);

            numFailSector = 0;
            domainIdx = 0;
            // The write range is the whole disk; the phase may end earlier on time.
            testLbaCount = (uint)diskSectors;

            if (!GalnotoIO.FWSelfTestFlow_StartTest(5, startLba, testLbaCount, domainIdx))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                isRunningError = true;
                return false;
            }

            speedTimer.Reset();
            speedTimer.Start();

            if (bPass)
            {
                while (true)
                {
                    if (worker.CancellationPending)
                    {
                        errCode = CommonSetting.ERRCode.USER_ABORT;
                        return false;
                    }

                    // Polls once a second.
                    Thread.Sleep(1000);

                    if (!GalnotoIO.FWSelfTestFlow_PollingStatus(ref testedSector, ref verifyFailSector, ref testStatus, ref replacedBlkCount))
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FWSelfTestFlow_PollingStatus]");
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        isRunningError = true;
                        return false;
                    }

                    // The write branch also takes status 20 (write done), so a finished write goes
                    // straight to the switch to reading below; status 28 lands here too.
                    if ((testStatus & 20) == 4 || (testStatus & 20) == 20)
                    {
                        // Writing
                        if (speedTimer.ElapsedMilliseconds != 0)
                        {
                            // Elapsed time is in whole seconds, e.g. 1,536,000 sectors after 6,400
                            // ms give 750 / 6 = 125 MB/s.
                            testResult.rwSpeedTestWriteSpeed = (double)((testedSector - startLba) / 2 / 1024) / (double)(speedTimer.ElapsedMilliseconds / 1000);

                            // Elapsed seconds are integer, so with a 60 s test the switch comes at
                            // the first poll showing 48 s or more, or at once on write done.
                            if (speedTimer.ElapsedMilliseconds / 1000 >= testTimeSec * 0.8 || (testStatus & 20) == 20)
                            {
                                if (!GalnotoIO.FWSelfTestFlow_StopTest())
                                {
                                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [FWSelfTestFlow_StartTest-Read]");
                                    errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                                    isRunningError = true;
                                    return false;
                                }

                                // The read covers LBA 0 up to the count written so far, which is
                                // testedSector because startLba is 0.
                                if (!GalnotoIO.FWSelfTestFlow_StartTest(9, startLba, testedSector, domainIdx))
                                {
                                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [FWSelfTestFlow_StartTest-Read]");
                                    errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                                    isRunningError = true;
                                    return false;
                                }

                                speedTimer.Reset();
                                speedTimer.Start();
                            }
                        }
                    }
                    else if ((testStatus & 24) == 8 || (testStatus & 24) == 24)
                    {
                        // Reading
                        if (speedTimer.ElapsedMilliseconds != 0)
                        {
                            testResult.rwSpeedTestReadSpeed = (double)((testedSector - startLba) / 2 / 1024) / (double)(speedTimer.ElapsedMilliseconds / 1000);

                            byte readSpeedUp = 0;
                            if (NFCFG.operationFlag == 33 || NFCFG.operationFlag == 34)
                            {
                                readSpeedUp = UISetting.SortingSetting.ST19NM_MLC.rTestSpeedUp;
                            }
                            else if (NFCFG.operationFlag == 32)
                            {
                                readSpeedUp = UISetting.SortingSetting.ST24NM_MLC.rTestSpeedUp;
                            }
                            else
                            {
                                readSpeedUp = UISetting.SortingSetting.ST19NM_TLC.rTestSpeedUp;
                            }
                            testResult.rwSpeedTestReadSpeed = testResult.rwSpeedTestReadSpeed + testResult.rwSpeedTestReadSpeed * (readSpeedUp * 0.01);

                            // Reading ends at 20% of the test time from the read command, or on
                            // read done; StopTest is sent and the loop ends.
                            if (speedTimer.ElapsedMilliseconds / 1000 >= testTimeSec * 0.2 || (testStatus & 24) == 24)
                            {
                                if (!GalnotoIO.FWSelfTestFlow_StopTest())
                                {
                                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [FWSelfTestFlow_StartTest-Read]");
                                    errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                                    isRunningError = true;
                                    return false;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A status that is neither writing nor reading is treated as the device
                        // not responding.
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        isRunningError = true;
                        return false;
                    }

                    flowStatus.Message = "Write Speed: " + string.Format("{0:N}", testResult.rwSpeedTestWriteSpeed) + "MB/s\n";
                    flowStatus.Message = flowStatus.Message + "  Read Speed : " + string.Format("{0:N}", testResult.rwSpeedTestReadSpeed) + "MB/s";
                    worker.ReportProgress(1, flowStatus);
                }

                // Only the verify count from the last poll is kept, since each poll overwrites
                // verifyFailSector.
                numFailSector += verifyFailSector;
            }

            DFControl.SetDeviceStatus(USBPortInfo.storagePath, DriverState.Unlock);
            Thread.Sleep(1000);

            // StopTest is skipped when a device error was already recorded. Within this method,
            // every path that sets DEVICE_NOT_RESPONSE has already returned, so this check depends on errCode as
            // it stood on entry.
            if (errCode != CommonSetting.ERRCode.DEVICE_NOT_RESPONSE)
            {
                if (!GalnotoIO.FWSelfTestFlow_StopTest())
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [FWSelfTestFlow_StartTest-Read]");
                    errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                    isRunningError = true;
                    return false;
                }
            }

            if (bPass)
            {
                if (numFailSector != 0)
                {
                    testResult.rwSpeedTestIsPassVerifyData = false;
                    LogSystem.WriteLogFile(portMappingIdx, "OOps !!! ERR !!! Data Verify Fail!");
                }
                else
                {
                    testResult.rwSpeedTestIsPassVerifyData = true;
                }

                // Limits are settings text parsed each time with double.Parse, which throws on
                // text that is not a number in the current culture. A limit of 0 turns its check
                // off. Example: read limit 20, write limit 0, read 18 MB/s: the first branch needs
                // both limits, so the second marks read failed and write passed.
                if (double.Parse(UISetting.ManufactureOption.rwTestRLimit) != 0 && testResult.rwSpeedTestReadSpeed < double.Parse(UISetting.ManufactureOption.rwTestRLimit) &&
                    double.Parse(UISetting.ManufactureOption.rwTestWLimit) != 0 && testResult.rwSpeedTestWriteSpeed < double.Parse(UISetting.ManufactureOption.rwTestWLimit))
                {
                    testResult.rwSpeedTestIsPassReadSpeed = false;
                    testResult.rwSpeedTestIsPassWriteSpeed = false;
                }
                else if (double.Parse(UISetting.ManufactureOption.rwTestRLimit) != 0 && testResult.rwSpeedTestReadSpeed < double.Parse(UISetting.ManufactureOption.rwTestRLimit))
                {
                    testResult.rwSpeedTestIsPassReadSpeed = false;
                    testResult.rwSpeedTestIsPassWriteSpeed = true;
                }
                else if (double.Parse(UISetting.ManufactureOption.rwTestWLimit) != 0 && testResult.rwSpeedTestWriteSpeed < double.Parse(UISetting.ManufactureOption.rwTestWLimit))
                {
                    testResult.rwSpeedTestIsPassReadSpeed = true;
                    testResult.rwSpeedTestIsPassWriteSpeed = false;
                }
                else
                {
                    testResult.rwSpeedTestIsPassReadSpeed = true;
                    testResult.rwSpeedTestIsPassWriteSpeed = true;
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [RWSpeedTestingFlow()]");
            return bPass;
        }
    }
}
