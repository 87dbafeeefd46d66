/*
 * Identifies one USB storage device on a background worker and reports what it finds. Each attempt
 * opens the device and, in PCB mode, first runs oscillator trimming under a lock that is shared by
 * every instance. It then reads the controller's 512-byte vendor info to get the IC version and
 * state, and takes the NAND flash IDs either from an identify ISP (ROM states) or from the FTL
 * info block (RAM_FTL). Those IDs are matched against the static flash config database, and for
 * FTL devices the firmware version, capacity, ink modes and bin level are also derived.
 * InitNandFlashDatabase must fill the database and InitDeviceIdentifier must run before
 * StartDeviceIdentifier. Every status reaches the caller through the StatusCallback, from
 * ProgressChanged and RunWorkerCompleted.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using System.Collections.Generic;

using NandFlashDB;
using CommonSetting;
using Addon;
using WelsaRix;

namespace RentaLix
{
    /// <summary>
    /// Holds per-port state that the worker method and its helpers share (DevIO, nfIDArray,
    /// icXtalTrimmingDone), so one instance should run only one identification at a time.
    /// </summary>
    public class DeviceIdentifier
    {
        #region Declaration
        /// <summary>
        /// Stays null until InitDeviceIdentifier creates it, so StartDeviceIdentifier and Stop
        /// depend on that call having been made first.
        /// </summary>
        private BackgroundWorker bwDeviceIdentifier = null;

        /// <summary>
        /// Invoked for every progress report and once on completion; BackgroundWorker raises those
        /// events on the context that started it, which is the UI thread when started from a form.
        /// </summary>
        private StatusCallback cbfDeviceIdentifier;
        /// <summary>
        /// Copied into the worker argument by StartDeviceIdentifier and reused as DeviceInfo when a
        /// cancelled or failed run is reported.
        /// </summary>
        private DeviceIO.usb_port_device_info devInfo;
        /// <summary>
        /// Created anew for each attempt in bwDeviceIdentifier_DoWork, then closed and set to null
        /// after it; SendMPIsp, GetNandFlashInfo_IdentIsp and GetCEInkMode use it only while an
        /// attempt is running.
        /// </summary>
        private DeviceIO.GalnotoIO DevIO;
        /// <summary>
        /// Static, so every instance matches flash IDs against the same database built by
        /// InitNandFlashDatabase; VerifyNandFlashConfig indexes it with the returned entry number.
        /// </summary>
        private static NandFlashCfgManager NFCfgDB;
        /// <summary>
        /// Recreated at the start of each run and used only for the 50 to 149 ms pause before a
        /// retry.
        /// </summary>
        private Random rand;
        /// <summary>
        /// Set by ParseICState from byte 486 of the vendor info and cleared by
        /// InitInternalVariables at the start of each attempt.
        /// </summary>
        private bool icXtalTrimmingDone;
        /// <summary>
        /// Four 6-byte ID slots, indexed by CE. GetNandFlashInfo_IdentIsp or GetNandFlashInfo_FTL
        /// fill them, and VerifyNandFlashConfig reads all four.
        /// </summary>
        private byte[][] nfIDArray;

        /// <summary>
        /// Static, so trimming on any port blocks trimming on every other port, including the
        /// up-to-50-second passive wait.
        /// </summary>
        static private object oXtallessModeLock = new object();

        /// <summary>
        /// Boxed into RunWorkerAsync and unboxed in bwDeviceIdentifier_DoWork; it carries only the
        /// port info.
        /// </summary>
        public struct DeviceIdentifierParam
        {
            public DeviceIO.usb_port_device_info DeviceInfo;
        }

        /// <summary>
        /// A value type, so each ReportProgress call boxes a snapshot and later edits in the worker
        /// do not change what the callback already received; the InkMode and CapacityInDm arrays
        /// are the exception, because their references are shared with each snapshot.
        /// </summary>
        public struct DeviceIdentifierStatus
        {
            public bool IdentFinished;
            public IdentificationResult IdentResult;
            public string Msg;
            /// <summary>
            /// Taken from byte 3 of the vendor info; values below 4 give a BinCode of 0.
            /// </summary>
            public int IcVer;
            /// <summary>
            /// Taken from byte 14 of the vendor info and accepted only in the range 1 to 4; it
            /// stays UNKNOWN when the signature bytes do not match.
            /// </summary>
            public ICStateType IcState;
            public DeviceIO.usb_port_device_info DeviceInfo;
            public string DiskPath;
            public NandFlashCfg NFCFG;
            public byte[] NandFlashId;
            /// <summary>
            /// First holds the count reported by the ISP or FTL data, then VerifyNandFlashConfig
            /// overwrites it with the number of ID slots that matched a database entry.
            /// </summary>
            public int NandFlashCeCount;
            /// <summary>
            /// Equal to IcVer * 256 plus 1 for ROM_FPGA or 2 for the other known states, e.g.
            /// version 5 on ROM_REALCHIP gives 1282; 0 or less ends the attempt as
            /// IncompatibleFirmware.
            /// </summary>
            public int BinCode;
            /// <summary>
            /// Four per-CE values from the FTL block, each the 32-bit big-endian field divided by
            /// 2048.
            /// </summary>
            public int[] CapacityInDm;
            public string FwVer;
            public byte fwInterVer;
            /// <summary>
            /// Set to -1 for each attempt and left there unless sector setup option 1 finds a bin.
            /// </summary>
            public int DiskBinLevel;
            public int DiskBinCapacity;
            /// <summary>
            /// In MiB: the summed 512-byte sector counts from ParseFTLConfig.
            /// </summary>
            public int DiskCapacity;
            /// <summary>
            /// Four entries start as UNKOWN_MODE; ParseFTLConfig fills at most entries 0 and 1.
            /// </summary>
            public InkModeGroup[] InkMode;
            public int InkPageDeleteCount;
            public string nfFWVer;
            public byte nfMPVer;
            public byte nfMPSubLastVer;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only signals cancellation; the worker stops at its next CancellationPending check, so an
        /// OSCCalOp call or the passive wait already in progress finishes first.
        /// </summary>
        public void Stop()
        {
            if (bwDeviceIdentifier != null)
            {
                if (bwDeviceIdentifier.IsBusy)
                {
                    bwDeviceIdentifier.CancelAsync();
                }
                bwDeviceIdentifier.Dispose();
            }
        }

        /// <summary>
        /// Replaces the worker with a fresh one wired to this instance's handlers; a busy worker is
        /// first asked to cancel. The callback and port info stored here are the ones that
        /// StartDeviceIdentifier and the event handlers use.
        /// </summary>
        public void InitDeviceIdentifier(DeviceIO.usb_port_device_info DeviceInfo, StatusCallback ReportFunc)
        {
            if (bwDeviceIdentifier != null && bwDeviceIdentifier.IsBusy)
            {
                bwDeviceIdentifier.CancelAsync();
                bwDeviceIdentifier.Dispose();
            }

            bwDeviceIdentifier = null;

            bwDeviceIdentifier = new BackgroundWorker();
            bwDeviceIdentifier.WorkerReportsProgress = true;
            bwDeviceIdentifier.WorkerSupportsCancellation = true;
            bwDeviceIdentifier.DoWork += new DoWorkEventHandler(bwDeviceIdentifier_DoWork);
            bwDeviceIdentifier.ProgressChanged += new ProgressChangedEventHandler(bwDeviceIdnetifier_ProgressChanged);
            bwDeviceIdentifier.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwDeviceIdentifier_RunWorkerCompleted);

            cbfDeviceIdentifier = ReportFunc;
            devInfo = DeviceInfo;
            
        }

        /// <summary>
        /// Starts the worker with a copy of the stored port info; BackgroundWorker throws
        /// InvalidOperationException if the worker is still busy.
        /// </summary>
        public void StartDeviceIdentifier()
        {
            DeviceIdentifierParam pDI;
            pDI = new DeviceIdentifierParam();
            pDI.DeviceInfo = devInfo;

            bwDeviceIdentifier.RunWorkerAsync(pDI);
        }

        /// <summary>
        /// Builds the static database shared by all instances; any exception is swallowed and
        /// turned into false, and NFCfgDB still refers to the newly created manager.
        /// </summary>
        public static bool InitNandFlashDatabase(string DatabasePath)
        {
            bool bRC = true;

            try
            {
                NFCfgDB = new NandFlashCfgManager();
                NFCfgDB.BulidDataBase(DatabasePath);
            }
            catch
            {
                bRC = false;
            }

            return bRC;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on a thread-pool thread and makes up to three attempts. Each attempt builds a fresh
        /// status and runs a single-pass while(true) in which every failure sets IdentResult and
        /// breaks. The device is closed after that loop, and the result decides whether to try
        /// again. The last attempt's status becomes e.Result.
        /// </summary>
        private void bwDeviceIdentifier_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            DeviceIdentifierParam DI = (DeviceIdentifierParam)e.Argument;

            DeviceIdentifierStatus IdentStatus = new DeviceIdentifierStatus();

            rand = new Random();

            // Three attempts in total; results that are not in the stop list below (OpenFail,
            // IOFail, IdentIspFail and both wrong-flash-type results) go on to the next attempt.
            for (int RetryCount = 0; RetryCount < 3; RetryCount++)
            {
                // A fresh status per attempt keeps IDs, configs and results from a failed attempt
                // out of the next one.
                IdentStatus = new DeviceIdentifierStatus();
                IdentStatus.IdentFinished = false;
                IdentStatus.IcState = ICStateType.UNKNOWN;
                IdentStatus.DiskBinLevel = -1;
                IdentStatus.InkMode = new InkModeGroup[4];
                IdentStatus.InkMode[0] = InkModeGroup.UNKOWN_MODE;
                IdentStatus.InkMode[1] = InkModeGroup.UNKOWN_MODE;
                IdentStatus.InkMode[2] = InkModeGroup.UNKOWN_MODE;
                IdentStatus.InkMode[3] = InkModeGroup.UNKOWN_MODE;
                IdentStatus.DeviceInfo = DI.DeviceInfo;
                IdentStatus.Msg = "Identifying...";

                IdentStatus.CapacityInDm = new int[4];
                // The first report of each attempt carries "Identifying..." with progress value 1,
                // and the caller gets the port's DeviceInfo with it.
                worker.ReportProgress(1, IdentStatus);

                // Combined with &= below, so once false it stays false for the rest of the
                // attempt.
                bool bRC = true;

                // 512 bytes matches the length that ParseICState, GetNandFlashInfo_FTL and
                // ParseFTLConfig require; the same buffer is shared across those calls.
                byte[] deviceICInfo = new byte[512];
                // Resets the ID slots so IDs read in an earlier attempt cannot be matched again.
                InitInternalVariables();

                // Null when the storage path is empty or the volume has no mount point.
                IdentStatus.DiskPath = GetDriveLetter(DI.DeviceInfo.storagePath);
                DevIO = new DeviceIO.GalnotoIO(DI.DeviceInfo.deviceHubId, DI.DeviceInfo.devicePortId);
                DevIO.storagePath = DI.DeviceInfo.storagePath;

                while (true)
                {
                    if (worker.CancellationPending)
                    {
                        IdentStatus.IdentResult = IdentificationResult.Abort;
                        bRC = false;

                        break;
                    }

                    // An open failure ends the attempt as OpenFail, which is retried.
                    bRC &= DevIO.OpenDevice(DI.DeviceInfo.storagePath);

                    if (bRC == false)
                    {
                        IdentStatus.IdentResult = IdentificationResult.OpenFail;

                        break;
                    }

                    //磁碟濾鏡
                    QSFilters.DiskFilter drv_Filter = new QSFilters.DiskFilter(DevIO.gDevicePath);
                    // The filter is set to Disable only when it can be opened; if Open fails,
                    // identification carries on without it.
                    if (drv_Filter.Open())
                    {
                        drv_Filter.SetDriverState(QSFilters.DiskFilter.DriverState.Disable);
                        drv_Filter.Close();
                    }

                    #region Xtalless Trimming
                    //Oscillator Trimming
                    if (bRC && UISetting.USBPortMappingOption.isEnablePCBMode)
                    {
                        // Trimming runs only in PCB mode and only after the device opened.
                        ushort otpCode = 0, otpValue = 0;
                        int omcTimes = 0;
                        double omcTime = 0;

                        int triTimes = 0;
                        double omcTimeTotal = 0.0;

                        lock (oXtallessModeLock)
                        {
                            omcTimeTotal = 0;
                            triTimes = 0;
                            // One stopwatch times the whole trimming step, so the 50-second
                            // passive limit and the 20-second active limit both count from its
                            // start.
                            Stopwatch sw = new Stopwatch();

                            LogSystem.WriteLogFile(string.Format("Start Trimming {0}:{1}", DI.DeviceInfo.deviceHubId, DI.DeviceInfo.devicePortId));

                            sw.Reset();
                            sw.Start();
                            // The returned mode decides the path: Passive waits for the device to
                            // become readable, NotRequired skips trimming, and any other mode
                            // enters the OSCCalOp loop.
                            DeviceIO.GalnotoIO.TrimmingMode tm = DevIO.OSCCalOp_Presetting(true);
                            if(tm==DeviceIO.GalnotoIO.TrimmingMode.Passive)
                            {
                                // パッシブトリマ
                                drv_Filter = new QSFilters.DiskFilter(DevIO.gDevicePath);
                                // When the filter accepts DisableKeepAllLog, the code waits one
                                // second before polling the device.
                                if (drv_Filter.Open())
                                {
                                    if (drv_Filter.SetDriverState(QSFilters.DiskFilter.DriverState.DisableKeepAllLog) == QSFilters.DiskFilter.DriverState.DisableKeepAllLog)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    drv_Filter.Close();
                                }
                                
                                IdentStatus.Msg = string.Format("Identifying...");
                                worker.ReportProgress(1, IdentStatus);
                                // wait until the device answers reads again
                                long size = 0;
                                // Counts consecutive successful 4096-byte reads from offset 0; a
                                // failed read resets it, so the loop ends only after 21 reads in a
                                // row succeed.
                                int rpc = 0;
                                // First polls every 550 ms until the device reports a non-zero
                                // size, then switches to the read loop; ElapsedTicks divided by
                                // Stopwatch.Frequency gives seconds for the 50-second limit.
                                while (bRC)
                                {
                                    if (size == 0)
                                    {
                                        DiskUtil.DiskIO.GetDeviceSize(DevIO.gDevicePath, ref size);
                                        if (size == 0)
                                            System.Threading.Thread.Sleep(550);
                                    }
                                    else
                                    {
                                        var buf = DiskUtil.DiskIO.ReadFromDevice(DevIO.gDevicePath, 0, 4096, 10);
                                        if (buf == null)
                                        {
                                            rpc = 0;
                                        }
                                        else
                                        {
                                            rpc++;
                                        }
                                        if (rpc > 20)
                                            break;
                                    }
                                    if ((double)sw.ElapsedTicks / (double)Stopwatch.Frequency > 50)
                                    {
                                        LogSystem.WriteLogFile("FATAL: Timeout during trimming");
                                        bRC = false;
                                        break;
                                    }
                                }
                                // Marks trimming as done so the active loop below is skipped.
                                tm = DeviceIO.GalnotoIO.TrimmingMode.NotRequired;
                            }

                            // Each pass calls OSCCalOp with 10 and adds its count and time to the
                            // logged totals. Success breaks out of the loop; otherwise the code
                            // checks for cancellation and the 20-second limit, closes the device,
                            // reports the seconds left (12.3 s elapsed shows "Identifying...7.7"),
                            // waits 150 ms and reopens.
                            while (tm != DeviceIO.GalnotoIO.TrimmingMode.NotRequired)
                            {
                                LogSystem.WriteLogFile(string.Format("Cal {0} @ {1}:{2}...", triTimes, DI.DeviceInfo.deviceHubId, DI.DeviceInfo.devicePortId));

                                bRC = DevIO.OSCCalOp(10, out omcTimes, out omcTime, out otpCode, out otpValue);

                                triTimes += omcTimes;
                                omcTimeTotal += omcTime;

                                LogSystem.WriteLogFile(string.Format("Trimming...{0} - {1:0.00}s / {2:0.00}s @ {3}:{4}",
                                    triTimes, omcTimeTotal, (double)sw.ElapsedTicks / (double)Stopwatch.Frequency,
                                    DI.DeviceInfo.deviceHubId, DI.DeviceInfo.devicePortId));

                                if (bRC)
                                {
                                    LogSystem.WriteLogFile(string.Format("INFO:\tTrimming Done in {0:0.00}s. OSC={1:X4}h, OTP={2:X4}h @ {3}:{4}",
                                        (double)sw.ElapsedTicks / (double)Stopwatch.Frequency, otpCode, otpValue,
                                        DI.DeviceInfo.deviceHubId, DI.DeviceInfo.devicePortId));
                                    break;
                                }

                                if (worker.CancellationPending)
                                {
                                    e.Cancel = true;

                                    IdentStatus.IdentResult = IdentificationResult.Abort;
                                    bRC = false;

                                    break;
                                }
                                if ((double)sw.ElapsedTicks / (double)Stopwatch.Frequency > 20)
                                {
                                    LogSystem.WriteLogFile("FATAL: Timeout during trimming");
                                    bRC = false;
                                    break;
                                }
                                DevIO.CloseDevice();
                                IdentStatus.Msg = string.Format("Identifying...{0:0.0}", 20 - (double)sw.ElapsedTicks / (double)Stopwatch.Frequency);
                                worker.ReportProgress(1, IdentStatus);
                                System.Threading.Thread.Sleep(150);
                                // Reopens on the path from GetAndSetStoragePath(1) rather than the
                                // original storagePath; the return value is not checked, so the
                                // next OSCCalOp result decides the outcome.
                                DevIO.OpenDevice(DevIO.GetAndSetStoragePath(1));
                            }
                            sw.Stop();
                            // A timeout leaves IdentResult unset here; the next vendor-info read
                            // keeps bRC false and reports IOFail, so the attempt is retried.
                            if (!bRC)
                            {
                                LogSystem.WriteLogFile(string.Format("FATAL:\tTrimming FAILED in {0:0.00}s @ {1}:{2}",
                                    (double)sw.ElapsedTicks / (double)Stopwatch.Frequency,
                                    DI.DeviceInfo.deviceHubId, DI.DeviceInfo.devicePortId));
                            }

                            sw = null;
                        }

                        // Checked again after the lock is released, so a cancel seen inside the
                        // trimming loop also ends the attempt here as Abort.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;

                            IdentStatus.IdentResult = IdentificationResult.Abort;
                            bRC = false;

                            break;
                        }
                    }

                    #endregion

                    // At most two passes. A ROM or FTL state finishes the boot scan and breaks on
                    // the first pass. RAM_SORTING jumps to ROM code and loops to re-read the
                    // state, which the second pass then handles. If the second pass still sees
                    // RAM_SORTING, the loop ends with that state, and the switch below maps it to
                    // IOFail.
                    for (int i = 0; i < 2; i++)
                    {
                        if (worker.CancellationPending)
                        {
                            IdentStatus.IdentResult = IdentificationResult.Abort;
                            bRC = false;

                            break;
                        }
                        bRC &= DevIO.ROMFunction_GetDeviceVendorInfo(deviceICInfo);

                        if (bRC == false)
                        {
                            LogSystem.WriteLogFile(99, "[ERR] [ROMFunction_GetDeviceVendorInfo() 1 No Respone]");
                            IdentStatus.IdentResult = IdentificationResult.IOFail;
                            break;
                        }

                        // False only for a wrong-length buffer or a state byte outside 1 to 4, and
                        // that ends the attempt as NonQS without retry.
                        bRC &= ParseICState(deviceICInfo, ref IdentStatus);

                        if (bRC == false)
                        {
                            LogSystem.WriteLogFile(99, "[ERR] [ParseICState() No Respone]");
                            IdentStatus.IdentResult = IdentificationResult.NonQS;
                            break;
                        }

                        if (IdentStatus.IcState == ICStateType.RAM_SORTING)
                        {
                            if (worker.CancellationPending)
                            {
                                IdentStatus.IdentResult = IdentificationResult.Abort;
                                bRC = false;

                                break;
                            }
                            //Ship and Handle Failed flow is RAM-based
                            bRC &= DevIO.SortingFlow_JumpToRomCode();
                            if (!bRC)
                            {
                                LogSystem.WriteLogFile(99, "[ERR] [SortingFlow_JumpToRomCode() No Respone]");
                                IdentStatus.IdentResult = IdentificationResult.IOFail;
                                break;
                            }
                        }
                        else
                        {
                            //ROM-based
                            bRC &= DevIO.ROMFunction_FinishBGBootScan();
                            if (!bRC)
                            {
                                LogSystem.WriteLogFile(99, "[ERR] [ROMFunction_FinishBGBootScan() No Respone]");
                                IdentStatus.IdentResult = IdentificationResult.IOFail;
                                break;
                            }
                            break;
                        }
                    }

                    if (!bRC)
                    {
                        break;
                    }

                    // If the signature in ParseICState did not match, IcVer is still 0, so this
                    // yields 0 and the device ends as IncompatibleFirmware.
                    IdentStatus.BinCode = GetIspBinCode(IdentStatus.IcVer, IdentStatus.IcState);

                    if (IdentStatus.BinCode <= 0)
                    {
                        LogSystem.WriteLogFile(99, "[ERR] [GetIspBinCode() No Respone]");
                        IdentStatus.IdentResult = IdentificationResult.IncompatibleFirmware;
                        bRC = false;
                        break;
                    }

                    if (worker.CancellationPending)
                    {
                        IdentStatus.IdentResult = IdentificationResult.Abort;
                        bRC = false;

                        break;
                    }

                    switch (IdentStatus.IcState)
                    {
                        case ICStateType.ROM_FPGA:
                        case ICStateType.ROM_REALCHIP:
                            /*
                             * 1. Send MP ISP to Identify
                             * 2. Read NF ID from dram
                             * */
                            bRC &= SendMPIsp(IdentStatus.IcVer, IdentStatus.IcState);
                            if (!bRC)
                            {
                                IdentStatus.IdentResult = IdentificationResult.IdentIspFail;
                            }
                            else
                            {
                                byte[] deviceVendorInfo = new byte[512];
                                bRC &= DevIO.CheckControllerType(ref deviceVendorInfo);
                                if (!bRC)
                                {
                                    IdentStatus.IdentResult = IdentificationResult.IOFail;
                                    break;
                                }

                                // Bit 3 of the first vendor byte marks a BRAVEBEX controller;
                                // without it identification stops unless engineering mode is on.
                                if ((deviceVendorInfo[0] & 8) == 8)
                                {
                                }
                                else
                                {
                                    if (CommonSetting.CommonSetting.enableEngineeringMode == false)
                                    {
                                        bRC = false;
                                        IdentStatus.IdentResult = IdentificationResult.NonQS;

                                        break;
                                    }
                                }

                                // Reads the CE count and the four ID slots that the identify ISP
                                // left on the device.
                                bRC &= GetNandFlashInfo_IdentIsp(ref IdentStatus);

                                if (!bRC)
                                {
                                    IdentStatus.IdentResult = IdentificationResult.IOFail;
                                    break;
                                }
                            }

                            break;
                        case ICStateType.RAM_FTL:
                            // In FTL state the IDs come from the vendor info already read, not
                            // from an ISP; a false result with NonQS comes from the vendor-bit
                            // check inside.
                            bRC &= GetNandFlashInfo_FTL(deviceICInfo, ref IdentStatus);

                            /*Solve one time FCT flow doesnt execute cell backup scan*/
                            if (IdentStatus.NandFlashCeCount < 1)
                            {
                                IdentStatus.IdentResult = IdentificationResult.IncompatibleFirmware;
                                bRC = false;
                                break;
                            }

                            break;
                        // Any other state, including RAM_SORTING left after both passes, counts as
                        // an I/O failure.
                        default:
                            IdentStatus.IdentResult = IdentificationResult.IOFail;
                            bRC = false;
                            break;
                    }

                    if (worker.CancellationPending)
                    {
                        IdentStatus.IdentResult = IdentificationResult.Abort;
                        bRC = false;

                        break;
                    }

                    if (!bRC)
                    {
                        break;
                    }


                    // Only Ready continues to FTL parsing; in that case NFCFG holds the config of
                    // the last slot that matched.
                    IdentStatus.IdentResult = VerifyNandFlashConfig(ref IdentStatus);

                    if ((IdentStatus.IdentResult == IdentificationResult.Ready) && (IdentStatus.IcState == ICStateType.RAM_FTL))
                    {
                        // Failures here leave a LostSystemInfo result or IOFail from
                        // ParseFTLConfig, which decide the retry.
                        bRC &= ParseFTLConfig(deviceICInfo, ref IdentStatus);

                        if (!bRC)
                        {
                            break;
                        }
                    }

                    if (IdentStatus.IdentResult == IdentificationResult.Ready)
                    {
                        // The LED command differs by state: FTL devices use the MP-done-in-ISP
                        // variant, and ROM-state devices use the common flow.
                        if (IdentStatus.IcState == ICStateType.RAM_FTL)
                            DevIO.MPFlow_LEDSettingMPDoneInISP(UISetting.ManufactureOption.ledReadyState);
                        else
                            DevIO.CommonFlow_LEDSetting(UISetting.ManufactureOption.ledReadyState);
                    }
                    break;
                }//while(true)

                // Runs on every exit from the single-pass loop, so each attempt releases the
                // device before a retry or completion.
                DevIO.CloseDevice();
                DevIO = null;

                bool stopRetry = false;
                // These results are final; any other result, including both wrong-flash-type
                // results, is retried after a short random pause.
                switch (IdentStatus.IdentResult)
                {
                    case IdentificationResult.Abort:
                    case IdentificationResult.Ready:
                    case IdentificationResult.NonQS:
                    case IdentificationResult.NoFlash:
                    case IdentificationResult.UnknownFlash:
                    case IdentificationResult.LostSystemInfo:
                    case IdentificationResult.LostSystemInfoOnCE0:
                    case IdentificationResult.LostSystemInfoOnCE1:
                    case IdentificationResult.IncompatibleFirmware:
                        stopRetry = true;
                        break;
                    default:
                        // Random.Next excludes the upper bound, so the pause is 50 to 149 ms.
                        System.Threading.Thread.Sleep(rand.Next(50, 150));
                        stopRetry = false;
                        break;
                }
                if (stopRetry)
                    break;
            }

            // Marks the last attempt's status as final; RunWorkerCompleted forwards it to the
            // callback.
            IdentStatus.IdentFinished = true;
            // With e.Cancel set on the trimming cancel path, BackgroundWorker reports Cancelled
            // and the completed handler reports Abort; the other abort paths leave e.Cancel false.
            e.Result = IdentStatus;
        }

        /// <summary>
        /// Returns the volume's first mount point, or null when storagePath is empty or the volume
        /// has no mount points.
        /// </summary>
        private string GetDriveLetter(string storagePath)
        {
            DiskUtil.DiskIO.VolumeInfo volumeInfo;

            volumeInfo = new DiskUtil.DiskIO.VolumeInfo();
            string[] drives = null;
            string driveletter = null;

            if (storagePath != "")
            {
                volumeInfo = DiskUtil.DiskIO.GetVolumeInfoByDeviceGUID(storagePath);
                drives = volumeInfo.MountPoints;
            }

            if (drives != null && drives.Length > 0)
            {
                driveletter = "";
                // Runs once, so only drives[0] is used even when the volume has several mount
                // points.
                for (byte i = 0; i < 1; i++)
                {
                    driveletter += drives[i];
                }
            }
            return driveletter;
        }

        /// <summary>
        /// Clears the trimming flag and allocates four zeroed 6-byte ID slots; zeroed slots fail
        /// the vendor-code test in VerifyNandFlashConfig and are skipped.
        /// </summary>
        private void InitInternalVariables()
        {
            icXtalTrimmingDone = false;

            nfIDArray = new byte[4][];
            for (int i = 0; i < nfIDArray.Length; i++)
            {
                nfIDArray[i] = new byte[6];
            }
        }

        /// <summary>
        /// Single-pass while so each check can break to the shared return. It returns false only
        /// for a missing or wrong-length buffer, or when the signature matches but the state byte
        /// is outside 1 to 4. A reply whose byte 0 and VID/PID bytes 5 to 8 do not match returns
        /// true and leaves IcVer and IcState unchanged.
        /// </summary>
        private bool ParseICState(byte[] deviceICInfo, ref DeviceIdentifierStatus IdentStatus)
        {
            bool bRC = true;

            while(true)
            {
                if (deviceICInfo == null || deviceICInfo.Length != 512)
                {
                    bRC = false;

                    break;
                }

                if (
                    (deviceICInfo[0]== 0x01) &&
                    (deviceICInfo[5] == ICVersionSetting.GALNOTO_USB_VID[0]) &&
                    (deviceICInfo[6] == ICVersionSetting.GALNOTO_USB_VID[1]) &&
                    (deviceICInfo[7] == ICVersionSetting.GALNOTO_USB_PID[0]) &&
                    (deviceICInfo[8] == ICVersionSetting.GALNOTO_USB_PID[1])
                   )
                {
                    IdentStatus.IcVer = deviceICInfo[3];

                    // States outside 1 to 4 would not map onto a known ICStateType, so the reply
                    // counts as non-BRAVEBEX.
                    if (deviceICInfo[14] < 1 || deviceICInfo[14] > 4)
                    {
                        bRC = false;

                        break;
                    }

                    IdentStatus.IcState = (ICStateType)deviceICInfo[14];

                    // A value of 5 or more in byte 486 sets the trimming-done flag; anything lower
                    // clears it.
                    if (deviceICInfo[486] >= 5)
                    {
                        icXtalTrimmingDone = true;
                    }
                    else
                    {
                        icXtalTrimmingDone = false;
                    }
                }

                break;
            }

            return bRC;
        }

        /// <summary>
        /// Gives IcVer * 256 plus a state offset: version 4 on ROM_FPGA gives 1025, and version 4
        /// in any RAM state or ROM_REALCHIP gives 1026. Versions below 4 and unknown states give 0.
        /// </summary>
        private static int GetIspBinCode(int icVer, ICStateType icState)
        {
            int rc = 0;

            if (icVer >= 4)
            {
                rc = icVer * 256;

                switch(icState)
                {
                    case ICStateType.ROM_FPGA:
                        rc += 1;
                        break;
                    case ICStateType.ROM_REALCHIP:
                    case ICStateType.RAM_FTL:
                    case ICStateType.RAM_SORTING:
                        rc += 2;
                        break;
                    default:
                        rc = 0;
                        break;
                }
            }

            return rc;
        }

        /// <summary>
        /// Computes the same bin code as GetIspBinCode but accepts only the two ROM states, then
        /// sends StartupPath\bin\&lt;code&gt;\IdentifyISP.bin through DevIO. A non-zero result from
        /// SendIsp counts as failure.
        /// </summary>
        private bool SendMPIsp(int icVer, ICStateType icState)
        {
            bool bRC = true;
            byte[] ispData = new byte[16384];
            int readLen = 0;
            int binCode = 0;

            if (icVer < 4 || DevIO == null)
            {
                bRC = false;
            }

            if (bRC)
            {
                binCode = icVer * 256;

                switch (icState)
                {
                    case ICStateType.ROM_FPGA:
                        binCode += 1;
                        break;
                    case ICStateType.ROM_REALCHIP:
                        binCode += 2;
                        break;
                    default:
                        bRC = false;
                        break;
                }
            }

            // Built even when bRC is already false, but used only when it is true; e.g. code 1282
            // gives bin\1282\IdentifyISP.bin under the startup folder.
            string BinPath = Application.StartupPath + @"\bin\" + string.Format("{0}", binCode) + @"\IdentifyISP.bin";

            if (bRC)
            {
                byte ispResult = DevIO.SendIsp(BinPath, 16384, ispData, readLen);

                if (ispResult > 0)
                {
                    bRC = false;
                }
            }

            return bRC;
        }

        /// <summary>
        /// Byte 0 of the reply is the CE count. When it is above zero, four 6-byte IDs are copied
        /// from offsets 5 to 10, 11 to 16, 17 to 22 and 23 to 28 into slots 0 to 3. A count of 0
        /// leaves the slots zeroed, and VerifyNandFlashConfig then returns NoFlash.
        /// </summary>
        private bool GetNandFlashInfo_IdentIsp(ref DeviceIdentifierStatus IdentStatus)
        {
            bool bRC = true;
            byte[] ispBefE1 = new byte[512];

            bRC &= DevIO.IdentifyFlow_GetNandFlashInfo(ref ispBefE1);
            if (bRC)
            {
                IdentStatus.NandFlashCeCount = ispBefE1[0];

                if (IdentStatus.NandFlashCeCount > 0)
                {
                    byte hintIndex = 5;

                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            nfIDArray[i][j] = ispBefE1[hintIndex + j];
                        }

                        hintIndex += 6;
                    }
                }
            }

            return bRC;
        }

        /// <summary>
        /// Reads everything from the FTL vendor info. Byte 73 gives the length of the ID copied
        /// from byte 74 into slot 0, and bytes 500 to 505 give the firmware string. The MP version
        /// sets how the CE count and the per-CE capacities are read, and internal version 75 or
        /// later adds the vendor-bit check.
        /// </summary>
        private bool GetNandFlashInfo_FTL(byte[] deviceICInfo, ref DeviceIdentifierStatus IdentStatus)
        {
            bool bRC = true;

            if (deviceICInfo == null || deviceICInfo.Length != 512)
            {
                bRC = false;

                return bRC;
            }

            byte i = 0;
            for (i = 0; i < deviceICInfo[73]; i++)
            {
                nfIDArray[0][i] = deviceICInfo[74 + i];
            }
            // Low nibble of byte 500, then big-endian words at 501 to 502 and 504 to 505; e.g.
            // 0x13, 0x00 0x2A, 0x01 0x00 gives "R03.0042.0256".
            IdentStatus.nfFWVer = string.Format("R{0:00}.{1:0000}.{2:0000}",
                (deviceICInfo[500] & 0x0F),
                deviceICInfo[501] * 256 + deviceICInfo[502],
                deviceICInfo[504] * 256 + deviceICInfo[505]);
            // The byte cast keeps only the low 8 bits, so the stored value equals byte 66.
            IdentStatus.nfMPVer = (byte)(deviceICInfo[65] * 256 + deviceICInfo[66]);
            IdentStatus.nfMPSubLastVer = (byte)deviceICInfo[87];
            IdentStatus.fwInterVer = deviceICInfo[16];

            if (IdentStatus.nfMPVer >= 10)
            {
                IdentStatus.NandFlashCeCount = 0;

                if (IdentStatus.fwInterVer >= 81)
                {
                    // From internal version 81, each of bytes 400 to 403 below 16 counts as one
                    // CE; older firmware sums the four bytes instead. A zero result is then raised
                    // to 1.
                    for (i = 0; i < 4 /*NAND_CE_NUMBER*/; i++)
                    {
                        if (deviceICInfo[400 + i] >= 0 && deviceICInfo[400 + i] < 16)
                        {
                            IdentStatus.NandFlashCeCount += 1;
                        }
                    }
                }
                else
                {
                    IdentStatus.NandFlashCeCount = (byte)(deviceICInfo[400] + deviceICInfo[401] + deviceICInfo[402] + deviceICInfo[403]);
                }

                if (IdentStatus.NandFlashCeCount == 0)
                {
                    IdentStatus.NandFlashCeCount = 1;
                }

                // Each CE has a 32-bit big-endian value at 410 + 4 * CE, divided by 2 and then
                // 1024; e.g. 0x00400000 (4194304) gives 2048.
                IdentStatus.CapacityInDm[0] = (int)((deviceICInfo[410] * Math.Pow(2, 24) + deviceICInfo[411] * Math.Pow(2, 16) + deviceICInfo[412] * Math.Pow(2, 8) + deviceICInfo[413]) / 2 / 1024);
                IdentStatus.CapacityInDm[1] = (int)((deviceICInfo[414] * Math.Pow(2, 24) + deviceICInfo[415] * Math.Pow(2, 16) + deviceICInfo[416] * Math.Pow(2, 8) + deviceICInfo[417]) / 2 / 1024);
                IdentStatus.CapacityInDm[2] = (int)((deviceICInfo[418] * Math.Pow(2, 24) + deviceICInfo[419] * Math.Pow(2, 16) + deviceICInfo[420] * Math.Pow(2, 8) + deviceICInfo[421]) / 2 / 1024);
                IdentStatus.CapacityInDm[3] = (int)((deviceICInfo[422] * Math.Pow(2, 24) + deviceICInfo[423] * Math.Pow(2, 16) + deviceICInfo[424] * Math.Pow(2, 8) + deviceICInfo[425]) / 2 / 1024);

                // A non-zero CE1 value copies the CE0 ID into slot 1, so VerifyNandFlashConfig
                // matches two slots with the same ID.
                if (IdentStatus.CapacityInDm[1] != 0)
                {
                    for (i = 0; i < nfIDArray[1].Length; i++)
                    {
                        nfIDArray[1][i] = nfIDArray[0][i];
                    }
                }

            }
            else
            {
                // MP versions below 10 are treated as a single CE with no capacity data.
                IdentStatus.NandFlashCeCount = 1; 
            }

            if (IdentStatus.fwInterVer >= 75)
            {
                // Same BRAVEBEX check as in ROM mode, here on byte 17 and only for internal
                // version 75 or later.
                if ((deviceICInfo[17] & 8) == 8)
                {
                }
                else
                {
                    if (CommonSetting.CommonSetting.enableEngineeringMode == false)
                    {
                        // bRC is returned false with NonQS, so bwDeviceIdentifier_DoWork ends the
                        // attempt without retry.
                        bRC = false;
                        IdentStatus.IdentResult = IdentificationResult.NonQS;
                    }
                }
            }

            return bRC;
        }

        /// <summary>
        /// Checks the four ID slots and skips those whose first byte is not in the accepted list.
        /// Each accepted slot is copied into NandFlashId and looked up in the database. The last
        /// accepted slot sets the result to Ready, UnknownFlash or a wrong-type result. With no CE
        /// count or no accepted slot the result stays NoFlash. NandFlashCeCount is replaced by the
        /// number of slots that matched.
        /// </summary>
        private IdentificationResult VerifyNandFlashConfig(ref DeviceIdentifierStatus IdentStatus)
        {
            byte[] nfID = null;
            int IdentRC = -1;
            IdentificationResult identRet = IdentificationResult.NoFlash;
            byte i = 0;
            byte identCeCount = 0;

            if (IdentStatus.NandFlashCeCount > 0)
            {
                for (i = 0; i < 4; i++)
                {
                    byte flashVendorCode = nfIDArray[i][0];
                    bool isValidHitach = ((flashVendorCode == 0x45) || (flashVendorCode == 0x98) || (flashVendorCode == 0x89) || (flashVendorCode == 0x2C) || (flashVendorCode == 0xEC));
                    // This is an exception for different product vendors using SPANSION flash:
                    bool isSpansion = (flashVendorCode == 0xAD);

                    if (isValidHitach || isSpansion)
                    {
                        nfID = new byte[nfIDArray[i].Length];
                        System.Array.Copy(nfIDArray[i], nfID, nfIDArray[i].Length);
                    }
                    else
                    {
                        continue;
                    }

                    if (nfID != null)
                    {
                        IdentStatus.NandFlashId = nfID;
                        string[] resultString = new string[2];

                        if (IdentStatus.IcState == ICStateType.RAM_FTL)
                        {
                            // In FTL state the lookup always passes a CE count of 1; in ROM states
                            // it passes the count that the ISP reported.
                            IdentRC = NFCfgDB.IdentifyNandFlash(nfID, true, 1, 1, 1, ref resultString);
                        }
                        else
                        {
                            IdentRC = NFCfgDB.IdentifyNandFlash(nfID, true, 1, 1, IdentStatus.NandFlashCeCount, ref resultString);
                        }

                        if (IdentRC != -1)
                        {
                            // Counted even when the flash type is rejected below; e.g. two slots
                            // with the same matching ID give a final count of 2.
                            identCeCount++;
                            IdentStatus.NFCFG = NFCfgDB[IdentRC];

                            if (identRet != IdentificationResult.Ready)
                            {
                                identRet = IdentificationResult.Ready;
                            }

                            // nfType 2 accepts any type. nfType 0 accepts only MLC, otherwise the
                            // result is WrongFlashTypeOnMLCMode, and nfType 1 accepts only
                            // non-MLC, otherwise WrongFlashTypeOnTLCMode; a rejected type also
                            // clears NFCFG.
                            if (UISetting.ManufactureOption.nfType != 2)
                            {
                                if (IdentStatus.NFCFG.type == "MLC")
                                {
                                    if (UISetting.ManufactureOption.nfType == 0)
                                    {
                                    }
                                    else
                                    {
                                        IdentStatus.NFCFG = null;
                                        identRet = IdentificationResult.WrongFlashTypeOnTLCMode;
                                    }
                                }
                                else
                                {
                                    if (UISetting.ManufactureOption.nfType == 1)
                                    {
                                    }
                                    else
                                    {
                                        IdentStatus.NFCFG = null;
                                        identRet = IdentificationResult.WrongFlashTypeOnMLCMode;
                                    }
                                }
                            }
                        }
                        else
                        {
                            IdentStatus.NFCFG = null;

                            identRet = IdentificationResult.UnknownFlash;
                        }
                    }
                }
            }

            IdentStatus.NandFlashCeCount = identCeCount;
            return identRet;
        }

        /// <summary>
        /// Derives the firmware string, the total capacity, the delete-page count, the ink mode per
        /// CE and the bin level. It expects NFCFG to be set, which a Ready result from
        /// VerifyNandFlashConfig ensures.
        /// </summary>
        private bool ParseFTLConfig(byte[] deviceICInfo, ref DeviceIdentifierStatus IdentStatus)
        {
            bool bRC = true;

            if (deviceICInfo == null || deviceICInfo.Length != 512)
            {
                IdentStatus.IdentResult = IdentificationResult.IOFail;
                bRC = false;

                return bRC;
            }

            if (bRC)
            {
                uint mainVer = (uint)(deviceICInfo[500] & 0x0F);
                uint majorVer = (uint)(deviceICInfo[501] * 256);
                majorVer += deviceICInfo[501 + 1];
                uint modVer = (uint)(deviceICInfo[504] * 256);
                modVer += deviceICInfo[504 + 1];

                IdentStatus.FwVer = string.Format("R{0:00}.{1:0000}.{2:0000}",
                    mainVer,
                    majorVer,
                    modVer);

                long userDataSectors = 0;
                byte[] secBytes = new byte[4];

                // Sums the four big-endian 32-bit sector counts at 410 to 425; e.g. a total of
                // 15,269,888 sectors * 512 bytes / 1024 / 1024 gives 7456 MiB.
                for (int ceCount = 0; ceCount < 4; ceCount++)
                {
                    Array.Copy(deviceICInfo, 410 + (ceCount * 4), secBytes, 0, 4);
                    Array.Reverse(secBytes);

                    userDataSectors += BitConverter.ToUInt32(secBytes, 0);
                }

                IdentStatus.DiskCapacity = (int)(userDataSectors * 512 / 1024 / 1024);

                if (bRC)
                {
                    byte[] blockCount = new byte[4];
                    byte ftlFinishedFlag = deviceICInfo[30];

                    blockCount[0] = deviceICInfo[32 + 0];
                    blockCount[1] = deviceICInfo[32 + 1];
                    blockCount[2] = deviceICInfo[32 + 2];
                    blockCount[3] = deviceICInfo[32 + 3];

                    // With operation flag 0x10 the count is pages per block minus the big-endian
                    // word at 23 to 24, using the SLC page count when bit 4 of byte 30 is set;
                    // e.g. 256 - 240 gives 16. Other flags take byte 31 directly.
                    if (IdentStatus.NFCFG.operationFlag == 0x10)
                    {
                        if ((ftlFinishedFlag & 0x10) == 0x10)
                        {
                            IdentStatus.InkPageDeleteCount = (int)(IdentStatus.NFCFG.slcPageNumPerBlk - (deviceICInfo[23] * 256 + deviceICInfo[23 + 1]));
                        }
                        else
                        {
                            IdentStatus.InkPageDeleteCount = (int)(IdentStatus.NFCFG.normalPageNumPerBlk - (deviceICInfo[23] * 256 + deviceICInfo[23 + 1]));
                        }
                    }
                    else
                    {
                        IdentStatus.InkPageDeleteCount = deviceICInfo[31];
                    }

                    //only for CE0 and CE1
                    if (IdentStatus.NandFlashCeCount == 1)
                    {
                        if (GetCEInkMode(ref IdentStatus, out IdentStatus.InkMode[0], 0) == false)
                        {
                            IdentStatus.IdentResult = IdentificationResult.LostSystemInfo;
                            return false;
                        }
                    }
                    else
                    {
                        if (GetCEInkMode(ref IdentStatus, out IdentStatus.InkMode[0], 0) == false)
                        {
                            IdentStatus.IdentResult = IdentificationResult.LostSystemInfoOnCE0;
                            return false;
                        }

                        // From internal version 81, CE1 is queried unless isHLFSkipFWWLTable is
                        // set; otherwise, and for older firmware, CE0 is queried again to fill the
                        // second entry.
                        if (IdentStatus.fwInterVer >= 81)
                        {
                            if (!UISetting.ManufactureOption.isHLFSkipFWWLTable)
                            {
                                if (GetCEInkMode(ref IdentStatus, out IdentStatus.InkMode[1], 1) == false)
                                {
                                    IdentStatus.IdentResult = IdentificationResult.LostSystemInfoOnCE1;
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetCEInkMode(ref IdentStatus, out IdentStatus.InkMode[1], 0) == false)
                                {
                                    IdentStatus.IdentResult = IdentificationResult.LostSystemInfoOnCE0;
                                    return false;
                                }
                            }

                        }
                        else
                        {
                            if (GetCEInkMode(ref IdentStatus, out IdentStatus.InkMode[1], 0) == false)
                            {
                                IdentStatus.IdentResult = IdentificationResult.LostSystemInfoOnCE0;
                                return false;
                            }
                        }
                    }

                    if (bRC)
                    {
                        // A bin is looked up only when sector setup option 1 is selected. A single
                        // CE uses the capacity plus its ink mode, more CEs use the capacity alone,
                        // and -1 means no bin, so DiskBinCapacity is left unset.
                        if (UISetting.ManufactureOption.sectorSetupIdx == 1)
                        {
                            if (IdentStatus.NandFlashCeCount == 1)
                            {
                                IdentStatus.DiskBinLevel = BinClassInfo.GetBinLevel(IdentStatus.DiskCapacity, IdentStatus.InkMode[0]);
                            }
                            else
                            {
                                IdentStatus.DiskBinLevel = BinClassInfo.GetBinLevel(IdentStatus.DiskCapacity);
                            }

                            if (IdentStatus.DiskBinLevel != -1)
                            {
                                IdentStatus.DiskBinCapacity = UISetting.NandFlashBinSetting.binCapacity[IdentStatus.DiskBinLevel];
                            }
                        }
                    }
                }
            }

            return bRC;
        }

        /// <summary>
        /// Builds the text shown for a port. Wrong-type results print a prompt plus the hex ID,
        /// e.g. " ( 01h 02h )". Ready, NoFlash and UnknownFlash print either an error with the ID
        /// or the part number and ID string. FTL devices add ink modes, bin, MB, type and CE count,
        /// plus a version warning. Other results print the enum name.
        /// </summary>
        public static string GenerateDeviceInfoString(DeviceIdentifierStatus status, bool fEngineeringMode)
        {
            string d = "";
            int i;

            switch (status.IdentResult)
            {
                case IdentificationResult.WrongFlashTypeOnMLCMode:
                    d += string.Format("請改用TLC模式!\r");
                    if (status.NandFlashId != null)
                    {
                        d += " (";
                        for (i = 0; i < status.NandFlashId.Length; i++)
                        {
                            d += string.Format(" {0:X2}h", status.NandFlashId[i]);
                        }
                        d += " )";
                    }
                    break;
                case IdentificationResult.WrongFlashTypeOnTLCMode:
                    d += string.Format("請改用MLC模式!\r");
                    if (status.NandFlashId != null)
                    {
                        d += " (";
                        for (i = 0; i < status.NandFlashId.Length; i++)
                        {
                            d += string.Format(" {0:X2}h", status.NandFlashId[i]);
                        }
                        d += " )";
                    }
                    break;
                case IdentificationResult.Ready:
                case IdentificationResult.NoFlash:
                case IdentificationResult.UnknownFlash:
                    if (status.NFCFG == null)
                    {
                        d += Environment.NewLine + string.Format("No Flash or Flash Error");
                        if (status.NandFlashId != null)
                        {
                            d += " (";
                            for (i = 0; i < status.NandFlashId.Length; i++)
                            {
                                d += string.Format(" {0:X2}h", status.NandFlashId[i]);
                            }
                            d += " )";
                        }
                    }
                    else
                    {
                        d = status.NFCFG.partNumber + Environment.NewLine + "( " + status.NFCFG.NandFlashIDString + " )";

                        if (status.IcState == ICStateType.RAM_FTL)
                        {
                            if (status.DiskCapacity != -1)
                            {
                                // Ink modes index the name table by their enum value; two or more
                                // CEs print both entries, e.g. "(A+B) _Bin2, 7456MB, MLC, 2 CE".
                                FTLInkModeName ftlInkName = new FTLInkModeName();

                                d += Environment.NewLine;
                                if (status.NandFlashCeCount == 1)
                                {
                                    d += String.Format("({0})",
                                        ftlInkName.ftlInkModeName[(int)status.InkMode[0]]);
                                }
                                else
                                {
                                    d += String.Format("({0}+{1}) ",
                                        ftlInkName.ftlInkModeName[(int)status.InkMode[0]],
                                        ftlInkName.ftlInkModeName[(int)status.InkMode[1]]);
                                }

                                if (status.DiskBinLevel < 0)
                                {
                                }
                                else
                                {
                                    d += string.Format("_Bin{0}, ", status.DiskBinLevel);
                                }

                                d += string.Format("{0}MB, ", status.DiskCapacity);
                                d += string.Format("{0}, {1} CE", status.NFCFG.type, status.NandFlashCeCount);
                            }

                            // The warning appears when the stored MP version is below 10 or above
                            // MP_MAIN_SUB_VERSION.
                            if ((status.nfMPVer < 10) || (status.nfMPVer > CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION))
                            {
                                d += "\r警告！ 版本不相容！ Device Version: R" +
                               string.Format("{0:0000}.{1:00}", status.nfMPVer, status.nfMPSubLastVer);
                            }
                        }
                        else
                        {
                            // Non-FTL capacity comes from the database entry times 1024, with no
                            // bin or ink mode.
                            d += Environment.NewLine + string.Format("{0}MB, {1} , {2} CE", (status.NFCFG.capacity * 1024), status.NFCFG.type, status.NandFlashCeCount);
                        }
                    }
                    break;
                default:
                    d = status.IdentResult.ToString();
                    break;
            }
            return d;
        }

        /// <summary>
        /// Switches the device to the given CE, re-reads the vendor info for that CE and computes
        /// the delete-page count as ParseFTLConfig does. It then lets NFInfo.GetFWNFMode map the
        /// FTL flag, slot bytes 32 to 35 and that count to an ink mode. It returns false only on an
        /// I/O failure, and the caller then replaces IOFail with a LostSystemInfo result.
        /// </summary>
        private bool GetCEInkMode(ref DeviceIdentifierStatus IdentStatus, out InkModeGroup inkModeName, byte ceIdx)
        {
            bool bRC = true;
            byte[] deviceICInfo = new byte[512];

            inkModeName = InkModeGroup.UNKOWN_MODE;

            byte[] ispBefE1 = new byte[8192];


            if (DevIO.Detect_ChangeCEDomain(ceIdx) == false)
            {
                LogSystem.WriteLogFile(99, "[ERR] [Detect_ChangeCEDomain() No Respone]");
                IdentStatus.IdentResult = IdentificationResult.IOFail;
                return false;
            }

            if (DevIO.ROMFunction_GetDeviceVendorInfo(deviceICInfo) == false)
            {
                LogSystem.WriteLogFile(99, "[ERR] [ROMFunction_GetDeviceVendorInfo() No Respone]");

                IdentStatus.IdentResult = IdentificationResult.IOFail;
                return false;
            }

            byte ftlFinishedFlag = deviceICInfo[30];

            List<Byte> slcNodeList = new List<byte>() { 0x00, 0x00, 0x00, 0x00 };

            slcNodeList[0] = deviceICInfo[32 + 0];
            slcNodeList[1] = deviceICInfo[32 + 1];
            slcNodeList[2] = deviceICInfo[32 + 2];
            slcNodeList[3] = deviceICInfo[32 + 3];

            int inkPageDeleteCount = 0;

            if (IdentStatus.NFCFG.operationFlag == 0x10)
            {
                if ((ftlFinishedFlag & 0x10) == 0x10)
                {
                    inkPageDeleteCount = (int)(IdentStatus.NFCFG.slcPageNumPerBlk - (deviceICInfo[23 + 0] * 256 + deviceICInfo[23 + 1]));
                }
                else
                {
                    inkPageDeleteCount = (int)(IdentStatus.NFCFG.normalPageNumPerBlk - (deviceICInfo[23 + 0] * 256 + deviceICInfo[23 + 1]));
                }
            }
            else
            {
                inkPageDeleteCount = deviceICInfo[31];
            }

            string inkModeString;
            // Only the enum ink mode is kept; the mode string from the same call is not used.
            NFInfo.GetFWNFMode(
                IdentStatus.NFCFG,
                ftlFinishedFlag,
                slcNodeList,
                inkPageDeleteCount,
                out inkModeString,
                out inkModeName);

            return bRC;
        }
        #endregion

        #region Events
        /// <summary>
        /// Unboxes the snapshot boxed by ReportProgress and passes it to the caller.
        /// </summary>
        private void bwDeviceIdnetifier_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            cbfDeviceIdentifier((DeviceIdentifierStatus)e.UserState);
        }

        private void bwDeviceIdentifier_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result cannot be read on a cancelled or failed run: the port then reports Abort
            // or IOFail.
            if (e.Cancelled || e.Error != null)
            {
                DeviceIdentifierStatus IdentStatus = new DeviceIdentifierStatus();
                IdentStatus.IdentFinished = true;
                IdentStatus.IdentResult = e.Cancelled ? IdentificationResult.Abort : IdentificationResult.IOFail;
                IdentStatus.DiskBinLevel = -1;
                IdentStatus.DeviceInfo = devInfo;
                cbfDeviceIdentifier(IdentStatus);
                return;
            }
            // A normal finish forwards the final status from bwDeviceIdentifier_DoWork, with
            // IdentFinished set.
            cbfDeviceIdentifier((DeviceIdentifierStatus)e.Result);
        }

        #endregion


    }
}
