/*
 * Tracks changes to attached USB storage devices. Callers queue a timestamp for each device
 * arrival or removal event, and a BackgroundWorker loop checks every 250 ms whether the newest
 * event is older than the settle window. Once it is, or when Trigger requests a manual poll, the
 * bus is re-enumerated through DeviceIO. The new storage listing is then compared with the
 * previous one by storagePath, and the arrival and removal arrays are passed through
 * ProgressChanged to the StatusCallback given to StartDevicePoller. All state is static, and the
 * event queue and the pause/trigger flags each have their own lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;

namespace RentaLix
{
    //**********************************************************************
    // Class: DevicePoller
    // Description:
    //   Polls for USB device change events in a background worker.  Once the
    //   change events have settled (or a manual poll is triggered) the USB bus
    //   is enumerated and the arrived and removed storage devices are reported
    //   through the status callback.
    //**********************************************************************
    public class DevicePoller
    {
        /// <summary>
        /// Settle windows in milliseconds for change events; StableTime below starts at the 500 ms
        /// value.
        /// </summary>
        private const int StableTimeXtal = 500;
        private const int StableTimeXtalless = 1500;

        // Device change events
        private static object lockDeviceChangeQ = new object();
        /// <summary>
        /// Holds boxed DateTime stamps of change events. Only the newest stamp decides when the bus
        /// counts as settled, and the whole queue is cleared at once.
        /// </summary>
        private static Queue qDeviceChangeEvents = new Queue();
        /// <summary>
        /// Milliseconds that must pass after the newest queued event before TestAndClearEventQueue
        /// reports the bus as stable.
        /// </summary>
        private static int StableTime = StableTimeXtal;

        // This background worker polls for device interrupt events
        private static BackgroundWorker bwDevicePoller = null;

        // Define private data used for pausing/triggering the poller
        private static bool fPausePolling = false;
        /// <summary>
        /// One-shot manual poll request set by Trigger. The worker reads and resets it inside the
        /// same lock, so each Trigger gives at most one forced enumeration.
        /// </summary>
        private static bool fSoftEvent = false;

        // Implement a lock for protecting the poller signals
        private static object PollerLock = new object();

        // Define external hooks to the discovery services
        private static DeviceIO.usb_hub_info[] pcUSBHubInfo = null;
        /// <summary>
        /// Results of the hub, device and storage enumerations, kept between polls and passed back
        /// in by ref on the next enumeration.
        /// </summary>
        private static DeviceIO.usb_dev_info[] pcUSBPortInfo = null;
        private static DeviceIO.usb_storage_info[] pcUSBPortStorage = null;
        /// <summary>
        /// Current storage listing matched to ports. GetDeviceChangeList compares against it, and
        /// ClearDeviceListing and RemoveFromDeviceListing edit it.
        /// </summary>
        private static DeviceIO.usb_port_device_info[] pcMSDPortInfo = null;
        /// <summary>
        /// Listing from before the latest enumeration; it is used only for the comparison in
        /// GetDeviceChangeList.
        /// </summary>
        private static DeviceIO.usb_port_device_info[] pcPrevMSDPortInfo = null;

        // Prototype callback for status for poller
        private static StatusCallback cbfDevicePoller;

        /// <summary>
        /// Payload handed to the status callback. GetDeviceChangeList always assigns both arrays,
        /// which are empty rather than null when nothing changed.
        /// </summary>
        public struct DevicePollerStatus
        {
            public string Msg;
            public DeviceIO.usb_port_device_info[] deviceArrival;
            public DeviceIO.usb_port_device_info[] deviceRemoval;
        };

        //**********************************************************************************************
        public static void ClearDeviceListing()
        {
            // With no previous listing, the next enumeration reports every storage device it finds
            // as an arrival.
            pcMSDPortInfo = null;
        }

        //**********************************************************************************************
        public static void RemoveFromDeviceListing(string DevicePath)
        {
            // Rebuilds the listing without every entry whose storagePath equals DevicePath. If
            // that device is still attached, the next enumeration reports it again as an arrival.
            // A null listing is left as it is.
            List<DeviceIO.usb_port_device_info> listMSDPortInfo = new List<DeviceIO.usb_port_device_info>();

            if (pcMSDPortInfo != null)
            {
                for (int i = 0; i < pcMSDPortInfo.Length; i++)
                {
                    if (pcMSDPortInfo[i].storagePath != DevicePath)
                    {
                        listMSDPortInfo.Add(pcMSDPortInfo[i]);
                    }
                }

                pcMSDPortInfo = listMSDPortInfo.ToArray();
            }
        }

        //**********************************************************************************************
        // Control change signals
        //**********************************************************************************************
        public static void DeviceArrival()
        {
            lock(lockDeviceChangeQ)
            {
                qDeviceChangeEvents.Enqueue(DateTime.Now);
            }
        }
        //**********************************************************************************************
        public static void DeviceArrival(Boolean SetOnEmpty)
        {
            lock(lockDeviceChangeQ)
            {
                // With SetOnEmpty true, a stamp is added only when nothing is pending, so the call
                // cannot push back the settle point of queued events. For example, events at 0 ms
                // plus a SetOnEmpty call at 400 ms still settle just after 500 ms.
                if (!SetOnEmpty || qDeviceChangeEvents.Count == 0)
                {
                    qDeviceChangeEvents.Enqueue(DateTime.Now);
                }
            }
        }
        //**********************************************************************************************
        public static void DeviceRemoval()
        {
            lock(lockDeviceChangeQ)
            {
                qDeviceChangeEvents.Enqueue(DateTime.Now);
            }
        }
        //**********************************************************************************************
        private static Boolean TestAndClearEventQueue()
        {
            Boolean rc = false;
            DateTime lastchange;

            lock(lockDeviceChangeQ)
            {
                if (qDeviceChangeEvents.Count > 0)
                {
                    // Copies the queue to read its newest stamp; if more than StableTime ms have
                    // passed, the queue is cleared and true returned. With events at 0 and 300 ms,
                    // a check at 700 ms sees 400 ms and waits, while a check at 850 ms sees 550 ms
                    // and reports stable. An empty queue gives false.
                    lastchange = (DateTime)qDeviceChangeEvents.ToArray()[qDeviceChangeEvents.Count - 1];
                    if ((DateTime.Now - lastchange).TotalMilliseconds > StableTime)
                    {
                        // Stable
                        qDeviceChangeEvents.Clear();
                        rc = true;
                    }
                }
            }
            return rc;
        }
        //**********************************************************************************************
        public static void Pause(Boolean pause)
        {
            lock(PollerLock)
            {
                // While paused, queued events stay queued and are evaluated once polling resumes;
                // Trigger still forces a poll.
                fPausePolling = pause;
            }
        }
        //**********************************************************************************************
        public static void Trigger()
        {
            lock(PollerLock)
            {
                fSoftEvent = true;
            }
        }
        //**********************************************************************************************
        // Device Poller / device enumeration code
        //**********************************************************************************************
        public static void StartDevicePoller(StatusCallback ReportFunc)
        {
            // Cancel if already running
            if (bwDevicePoller != null && bwDevicePoller.IsBusy)
            {
                // CancelAsync only sets CancellationPending. The old loop ends at its next check,
                // after its current sleep or enumeration finishes.
                bwDevicePoller.CancelAsync();
                bwDevicePoller.Dispose();
            }

            bwDevicePoller = null;
            bwDevicePoller = new BackgroundWorker();
            bwDevicePoller.WorkerReportsProgress = true;
            bwDevicePoller.WorkerSupportsCancellation = true;
            bwDevicePoller.DoWork += new DoWorkEventHandler(bwDevicePoller_DoWork);
            bwDevicePoller.ProgressChanged += new ProgressChangedEventHandler(bwDevicePoller_ProgressChanged);
            bwDevicePoller.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwDevicePoller_RunWorkerCompleted);

            // Stored before RunWorkerAsync so the first report has a target. ProgressChanged is
            // raised through the synchronization context current at RunWorkerAsync, so when
            // started from a UI thread the callback runs there.
            cbfDevicePoller = ReportFunc;

            bwDevicePoller.RunWorkerAsync();
        }
        //**********************************************************************************************
        //**********************************************************************************************
        private static void bwDevicePoller_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // Reused on every pass; ReportProgress boxes the struct, so each report carries its
            // own copy of the two array references.
            DevicePollerStatus pDPS = new DevicePollerStatus();

            while (!worker.CancellationPending)
            {
                Boolean state;
                Boolean manual;

                lock(PollerLock)
                {
                    state = fPausePolling;

                    manual = fSoftEvent;
                    fSoftEvent = false;
                }

                // A manual request goes ahead even while paused.
                if (!state || manual) // Always allow manual poll
                {
                    // TestAndClearEventQueue runs first, so a settled queue is cleared even on a
                    // manual poll. A manual poll enumerates without waiting for the events to
                    // settle.
                    if (TestAndClearEventQueue() || (manual))
                    {
                        GetDeviceChangeList(out pDPS.deviceArrival, out pDPS.deviceRemoval);

                        // Both arrays are always assigned, so this holds after every enumeration,
                        // and a report follows even when nothing differs.
                        if (pDPS.deviceRemoval != null || pDPS.deviceArrival != null || manual)
                        {
                            worker.ReportProgress(1, pDPS);
                        }
                    }
                }

                // The sleep sets the detection step: a change is picked up between 500 and about
                // 750 ms after its last event, plus enumeration time.
                Thread.Sleep(250); // Poll the change queue
            }
        }
        //**********************************************************************************************
        private static void bwDevicePoller_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Unboxes the payload the worker gave to ReportProgress.
            DevicePollerStatus DPS = (DevicePollerStatus)e.UserState;

            // Invoke Callback to report progress of background worker to GUI control
            cbfDevicePoller(DPS);
        }
        //**********************************************************************************************
        private static void bwDevicePoller_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        //**********************************************************************************************
        private static void GetDeviceChangeList(out DeviceIO.usb_port_device_info[] ArrivalDevices, out DeviceIO.usb_port_device_info[] RemovalDevices)
        {
            List<DeviceIO.usb_port_device_info> DeviceArrival = new List<DeviceIO.usb_port_device_info>();
            List<DeviceIO.usb_port_device_info> DeviceRemove = new List<DeviceIO.usb_port_device_info>();
            // Devices present in both the previous and the current listing
            List<DeviceIO.usb_port_device_info> Common = new List<DeviceIO.usb_port_device_info>();

            // Keeps a reference to the listing as it stood before the enumeration calls below,
            // which receive pcMSDPortInfo by ref.
            pcPrevMSDPortInfo = pcMSDPortInfo;

            // Enumerates hubs, then the devices on those hubs, then storage devices. Match pairs
            // port devices with storage devices into pcMSDPortInfo.
            DeviceIO.USB.EnumUsbHub(ref pcUSBHubInfo);
            DeviceIO.USB.EnumUsbDevice(pcUSBHubInfo, ref pcUSBPortInfo);
            DeviceIO.USB.EnumUsbStorageDevice(ref pcUSBPortStorage);
            DeviceIO.StoragePortMapping.Match(pcUSBPortInfo, pcUSBPortStorage, ref pcMSDPortInfo);

            // Compares by storagePath. Common gets entries present in both listings; previous
            // entries missing from Common are removals, and current entries missing from it are
            // arrivals. Example: previous {E, F} and current {F, G} give Common {F}, removal {E}
            // and arrival {G}.
            if (pcPrevMSDPortInfo != null && pcMSDPortInfo != null)
            {
                for (int i = 0; i < pcPrevMSDPortInfo.Length; i++)
                {
                    for (int j = 0; j < pcMSDPortInfo.Length; j++)
                    {
                        if (pcPrevMSDPortInfo[i].storagePath == pcMSDPortInfo[j].storagePath)
                        {
                            Common.Add(pcPrevMSDPortInfo[i]);
                        }
                    }
                }

                for (int i = 0; i < pcPrevMSDPortInfo.Length; i++)
                {
                    Boolean found = false;
                    for (int j = 0; j < Common.Count; j++)
                    {
                        if (pcPrevMSDPortInfo[i].storagePath == Common[j].storagePath)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        DeviceRemove.Add(pcPrevMSDPortInfo[i]);
                    }
                }

                for (int i = 0; i < pcMSDPortInfo.Length; i++)
                {
                    Boolean found = false;
                    for (int j = 0; j < Common.Count; j++)
                    {
                        if (pcMSDPortInfo[i].storagePath == Common[j].storagePath)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        DeviceArrival.Add(pcMSDPortInfo[i]);
                    }
                }
            }
            else if (pcPrevMSDPortInfo == null && pcMSDPortInfo != null)
            {
                DeviceArrival.AddRange(pcMSDPortInfo);
            }
            else if (pcPrevMSDPortInfo != null && pcMSDPortInfo == null)
            {
                DeviceRemove.AddRange(pcPrevMSDPortInfo);
            }

            // When both listings are null, both outputs are empty arrays.
            ArrivalDevices = DeviceArrival.ToArray();
            RemovalDevices = DeviceRemove.ToArray();
        }
    }
}
