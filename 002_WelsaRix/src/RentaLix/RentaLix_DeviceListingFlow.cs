/*
 * Runs a USB device-discovery sequence on a BackgroundWorker and sends its progress to a callback
 * supplied by the caller. Start attaches the worker's events and passes a DlParameter to the
 * DoWork handler; Stop requests cancellation and waits a bounded time. The work first polls the
 * hub, device and storage listings until they stay unchanged for a configured number of passes. It
 * then opens each USB storage path through GalnotoIO to read vendor info and counts the devices
 * whose vendor bytes match a fixed pattern. A single DlStatus struct is reused as a mutable
 * record, and each report sends a copy of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows;
using System.Collections.Concurrent;

using DeviceIO;


namespace RentaLix
{
    /// <summary>
    /// Holds one worker at a time: each Start replaces bgWorker and Stop clears it, so Stop relies
    /// on a prior Start.
    /// </summary>
    public class RentaLix_DeviceListingFlow
    {
        public BackgroundWorker bgWorker;
        /// <summary>
        /// Start sets this before the worker runs, and both the progress and completion handlers
        /// forward to it, so every status, errors included, reaches the same receiver.
        /// </summary>
        private StatusCallback CallbackFunc;
        public RentaLix_DeviceListingFlow()
        {
        }

        /// <summary>
        /// The handlers are attached before RunWorkerAsync, so no early progress report is lost;
        /// dParam reaches DoWork as e.Argument.
        /// </summary>
        public void Start(DlParameter dParam, StatusCallback ReportFunc)
        {
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += bwDlFlow_DoWork;
            bgWorker.ProgressChanged += bwDlFlow_ProgressChanged;
            bgWorker.RunWorkerCompleted += bwDlFlow_RunWorkerCompleted;
            CallbackFunc = ReportFunc;
            bgWorker.RunWorkerAsync(dParam);
        }

        /// <summary>
        /// timeout is in seconds, because ElapsedTicks divided by Stopwatch.Frequency converts
        /// ticks to seconds. With a timeout of 2.0, the loop spins until the worker finishes or
        /// about two seconds pass. The worker is disposed and cleared whether or not it stopped in
        /// time.
        /// </summary>
        public void Stop(double timeout)
        {
            Stopwatch StopWatch = new Stopwatch();
            StopWatch = new Stopwatch();

            //Cancel bgWorker
            if (bgWorker.IsBusy)
                bgWorker.CancelAsync();

            //Record the Time elapsed to abort the flow
            StopWatch.Reset();
            StopWatch.Start();
            // Polls IsBusy in a tight loop with no sleep between checks.
            while (bgWorker.IsBusy)
            {
                if ((double)StopWatch.ElapsedTicks / Stopwatch.Frequency > timeout)
                    break;
            }

            bgWorker.Dispose();
            bgWorker = null;
        }

        /// <summary>
        /// Runs on the worker thread. Every report uses percentage 1, so only the DlStatus payload
        /// carries meaning. Because DlStatus is a struct, each ReportProgress boxes a copy, so
        /// clearing LogMsg right after a report does not change what the callback receives.
        /// </summary>
        private void bwDlFlow_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            DlParameter param = (DlParameter)e.Argument;

            DlStatus dStatus = new DlStatus();
            dStatus.State = DlState.Idle;
            dStatus.ElapsedTime = 0;

            Stopwatch sw = new Stopwatch();

            dStatus.State = DlState.Idle;
            dStatus.Finished = false;

            // Sent to the callback so the HitCount reports can be shown against the stability
            // target.
            dStatus.HitCountThreshold = CommonSetting.NonXTALSetting.deviceStableCnt;
            // These arrays hold the current snapshots; the _tmp arrays below keep the previous
            // pass's snapshot for comparison.
            DeviceIO.usb_hub_info[] hub_info = null;
            DeviceIO.usb_dev_info[] usb_info = null;
            DeviceIO.usb_storage_info[] storage_info = null;
            DeviceIO.usb_port_device_info[] port_map_info = null;

            DeviceIO.usb_hub_info[] hub_info_tmp = null;
            DeviceIO.usb_dev_info[] usb_info_tmp = null;
            DeviceIO.usb_storage_info[] storage_info_tmp = null;
            int iCnt = 0;
            sw.Reset();
            sw.Start();

            dStatus.State = DlState.SysStable;
            dStatus.LogMsg = "";
            bw.ReportProgress(1, dStatus);

            // Each pass enumerates hubs, devices and storage again and compares them by devicePath
            // with the previous pass. The later stages compare only while isSame is still true,
            // but they always enumerate, so the next pass has a fresh baseline.
            while (true)
            {
                bool isSame = true;

                hub_info_tmp = hub_info;
                DeviceIO.USB.EnumUsbHub(ref hub_info);
                // On the first pass there is no previous snapshot, so a non-empty listing counts
                // as changed and an empty one counts as unchanged.
                if (hub_info_tmp != null)
                {
                    // A listing counts as unchanged when the lengths are equal and every old path
                    // is found in the new list; the check runs one way, old against new.
                    if (hub_info_tmp.Length == hub_info.Length)
                    {
                        for (int i = 0; i < hub_info_tmp.Length; i++)
                        {
                            bool exist = false;
                            for (int k = 0; k < hub_info.Length; k++)
                            {
                                if (hub_info[k].devicePath == hub_info_tmp[i].devicePath)
                                {
                                    exist = true;
                                    break;
                                }
                            }
                            isSame = isSame & exist;
                        }
                    }
                    else
                    {
                        isSame = false;
                    }
                }
                else
                {
                    if (hub_info.Length > 0)
                        isSame = false;
                }

                usb_info_tmp = usb_info;
                // Devices are enumerated from the hub list refreshed just above, so the hubs must
                // be listed first.
                DeviceIO.USB.EnumUsbDevice(hub_info, ref usb_info);
                if (isSame)
                {
                    if (usb_info_tmp != null)
                    {
                        if (usb_info_tmp.Length == usb_info.Length)
                        {
                            for (int i = 0; i < usb_info_tmp.Length; i++)
                            {
                                bool exist = false;
                                for (int k = 0; k < usb_info.Length; k++)
                                {
                                    if (usb_info[k].devicePath == usb_info_tmp[i].devicePath)
                                    {
                                        exist = true;
                                        break;
                                    }
                                }
                                isSame = isSame & exist;
                            }
                        }
                        else
                        {
                            isSame = false;
                        }
                    }
                    else
                    {
                        if (usb_info.Length > 0)
                            isSame = false;
                    }
                }

                storage_info_tmp = storage_info;
                DeviceIO.USB.EnumUsbStorageDevice(ref storage_info);
                if (isSame)
                {
                    if (storage_info_tmp != null)
                    {
                        if (storage_info_tmp.Length == storage_info.Length)
                        {
                            for (int i = 0; i < storage_info_tmp.Length; i++)
                            {
                                bool exist = false;
                                for (int k = 0; k < storage_info.Length; k++)
                                {
                                    if (storage_info[k].devicePath == storage_info_tmp[i].devicePath)
                                    {
                                        exist = true;
                                        break;
                                    }
                                }
                                isSame = isSame & exist;
                            }
                        }
                        else
                        {
                            isSame = false;
                        }
                    }
                    else
                    {
                        if (storage_info.Length > 0)
                            isSame = false;
                    }
                }

                // Example: with deviceStableCnt = 3, the counter reaches 4 on the fourth unchanged
                // pass in a row and the loop exits. Any change resets the counter to 0 and adds a
                // deviceStableTimingGap sleep on top of the usual deviceDetectTimingGap.
                if (isSame)
                {
                    iCnt++;
                    dStatus.LogMsg = String.Format("No Change in Device Listing {0}", iCnt);
                }
                else
                {
                    Thread.Sleep(CommonSetting.NonXTALSetting.deviceStableTimingGap);
                    iCnt = 0;
                    dStatus.LogMsg = "Device Listing Changed!";
                }

                dStatus.HitCount = iCnt;
                bw.ReportProgress(1, dStatus);
                dStatus.LogMsg = ""; 

                if (iCnt > CommonSetting.NonXTALSetting.deviceStableCnt)
                {
                    // The stopwatch started before the first poll, so this time includes every
                    // sleep in the loop.
                    dStatus.Msg = string.Format("System Stablized. Time = {0:0.00}s", (double)sw.ElapsedTicks / Stopwatch.Frequency);
                    dStatus.LogMsg = dStatus.Msg; 
                    break;
                }

                // Cancellation is checked only here, once per pass; once the listing is stable,
                // the remaining steps run to completion. Abort is reported from here because the
                // completion handler reports only errors.
                if (bw.CancellationPending)
                {
                    dStatus.State = DlState.Abort;
                    bw.ReportProgress(1, dStatus);
                    e.Cancel = true;
                    return;
                }
                Thread.Sleep(CommonSetting.NonXTALSetting.deviceDetectTimingGap);
            }

            bw.ReportProgress(1, dStatus);
            dStatus.LogMsg = ""; 
            // A fresh storage snapshot, separate from the loop's arrays, drives the probing below.
            DeviceIO.usb_storage_info[] init_info = null;
            DeviceIO.USB.EnumUsbStorageDevice(ref init_info);

            List<string> validQS = new List<string>();
            dStatus.LogMsg = string.Format("Looking for QS2002..."); 
            bw.ReportProgress(1, dStatus);
            dStatus.LogMsg = ""; 
            for (int i = 0; i < init_info.Length; i++)
            {
                // Only entries whose devicePath starts with usb, in any letter case, are probed.
                if (init_info[i].devicePath.ToLower().StartsWith("usb"))
                {
                    byte[] info = new byte[512];
                    bool ret = false;
                    // Makes up to five attempts, sleeping one second after each failure. A new
                    // GalnotoIO is opened and closed on every attempt, so no handle stays open
                    // between tries. If all five fail, info stays all zeros and the pattern check
                    // below rejects the device.
                    for (int cnt = 0; cnt < 5; cnt++)
                    {
                        GalnotoIO sio = new GalnotoIO(-1, -1);
                        ret = sio.OpenDevice(init_info[i].storage_device_path);

                        if (ret)
                            ret = sio.ROMFunction_GetDeviceVendorInfo(info, 1);

                        sio.CloseDevice();
                        sio = null;

                        if (ret)
                        {
                            dStatus.LogMsg = string.Format("INFO:\tGot VendorInfo from {0}", init_info[i].storage_device_path);
                            bw.ReportProgress(1, dStatus);
                            dStatus.LogMsg = ""; 
                            break;
                        }
                        
                        dStatus.LogMsg = string.Format("WARNING:\tFailed when Getting VendorInfo from {0}", init_info[i].storage_device_path);
                        bw.ReportProgress(1, dStatus);
                        dStatus.LogMsg = ""; 
                        Thread.Sleep(1000);
                    }

                    // The device is accepted only when the fixed vendor-info bytes match and
                    // info[3] is at least 4; its storage path is then added to validQS.
                    if (info[0] == 0x01 && info[1] == 0x02 && info[5] == 0x14 &&
                        info[6] == 0x03 && info[7] == 0x50 && info[8] == 0x00 && info[3] >= 4)
                    {
                        validQS.Add(init_info[i].storage_device_path);
                        dStatus.LogMsg = string.Format("INFO:\tFound QS2002 @ {0}", init_info[i].storage_device_path);
                        bw.ReportProgress(1, dStatus);
                        dStatus.LogMsg = ""; 
                    }
                }
            }

            dStatus.LogMsg = string.Format("INFO:\tFound {0} QS2002", validQS.Count); 
            bw.ReportProgress(1, dStatus);
            dStatus.LogMsg = ""; 

            // The listings are enumerated once more and passed to StoragePortMapping.Match, which
            // receives port_map_info by ref.
            DeviceIO.USB.EnumUsbHub(ref hub_info);
            DeviceIO.USB.EnumUsbDevice(hub_info, ref usb_info);
            DeviceIO.USB.EnumUsbStorageDevice(ref storage_info);
            DeviceIO.StoragePortMapping.Match(usb_info, storage_info, ref port_map_info);


            usb_port_device_info[] dev_info = new usb_port_device_info[param.MaxPortCount];

            bw.ReportProgress(1, dStatus);

            // DeviceCount is the number of storage paths that matched the vendor pattern, not the
            // number of USB devices enumerated.
            dStatus.DeviceCount = validQS.Count;
            dStatus.Finished = true;
            dStatus.Msg = string.Format("System Stablized");
            dStatus.LogMsg = "";
            dStatus.State = DlState.Done;

            bw.ReportProgress(1, dStatus);
            dStatus.LogMsg = ""; 
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context that called RunWorkerAsync,
        /// so when Start is called from the UI thread, the callback runs there.
        /// </summary>
        private void bwDlFlow_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DlStatus dStatus = (DlStatus)e.UserState;
       
            CallbackFunc(dStatus);
        }

        /// <summary>
        /// Only an exception thrown in DoWork produces a status here, as a finished Abort carrying
        /// the exception message. Normal and cancelled runs have already reported their final state
        /// from DoWork.
        /// </summary>
        private void bwDlFlow_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                DlStatus dStatus = new DlStatus();
                dStatus.State = DlState.Abort;
                dStatus.Finished = true;
                dStatus.Msg = e.Error.Message;
                dStatus.LogMsg = e.Error.Message;
                CallbackFunc(dStatus);
            }
        }

        /// <summary>
        /// During polling the flow reports SysStable, and it ends in Done or Abort.
        /// </summary>
        public enum DlState
        {
            Idle = 0,
            SysStable = 1,
            CheckDev = 2,
            Abort = 3,
            Done = 4,
        }

        public struct DlParameter
        {
            public double Timeout;
            public int QueryRetryCount;
            public int MaxPortCount;
        }

        /// <summary>
        /// A mutable record reused across reports; Finished is set true in the Done report and in
        /// the error report.
        /// </summary>
        public struct DlStatus
        {
            public string Msg;
            public string LogMsg;
            public int DeviceCount;
            public bool Finished;
            public double ElapsedTime;
            public DlState State;
            public int HitCount;
            public int HitCountThreshold;
        };
    }
}
