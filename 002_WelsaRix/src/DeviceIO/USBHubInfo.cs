/*
 * Holds a USB hub record whose type code maps to a display label, and pairs USB device records
 * with storage records. Match compares each device's instance ID with each storage's device path,
 * then copies the hub index, port index, storage path and the vendor and product IDs parsed from
 * the instance ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DeviceIO
{
    public struct usb_hub_info
    {
        public int hub_type;
        public string connectFromHubDevPath;
        public string devicePath;

        public int hub_id;
        public int port_num;

        public bool is_bus_power;
        public string HubName
        {
            get
            {
                string sName = "";
                // Codes 1 to 4 give labels padded to 13 characters; any other code, including 0 in
                // a default struct, gives Other.
                if (hub_type == 1) sName = "USB RootHub  ";
                else if (hub_type == 2) sName = "USB RootHub20";
                else if (hub_type == 3) sName = "USB RootHub30";
                else if (hub_type == 4) sName = "External Hub ";
                else sName = "Other";
                return sName;

            }
        }

    }

    public class StoragePortMapping
    {
        public static void Match(usb_dev_info[] usbdevs, usb_storage_info[] storages, ref usb_port_device_info[] port_devs)
        {
            List<usb_port_device_info> sPortMapping = new List<usb_port_device_info>();

            for (int i = 0; i < usbdevs.Length; i++)
            {
                for (int j = 0; j < storages.Length; j++)
                {
                    if (usbdevs[i].instanceId == storages[j].devicePath)
                    {
                        usb_port_device_info sPortDev = new usb_port_device_info();
                        sPortDev.deviceHubId = usbdevs[i].hubIdx;
                        sPortDev.devicePortId = usbdevs[i].portIdx;
                        sPortDev.storagePath = storages[j].storage_device_path;

                        // For "USB\VID_1234&PID_5678\x", the second segment splits on '_' into
                        // "VID", "1234&PID" and "5678", giving VID "1234" and PID "5678".
                        string[] VidPid = usbdevs[i].instanceId.Trim().Split('\\');
                        string[] DP = VidPid[1].Trim().Split('_');
                        sPortDev.deviceVid = DP[1].Substring(0, 4);
                        sPortDev.devicePid = DP[2];
                        sPortMapping.Add(sPortDev);
                        // Only the first matching storage is used, so each device yields at most
                        // one entry.
                        break;
                    }
                }
            }
            // The caller's array is replaced, and is empty when nothing matched.
            port_devs = sPortMapping.ToArray();
        }
        public static void GetDetialInfo(usb_port_device_info[] port_devs)
        {
            int i;
            int devCnt = 0;
            // A null array counts as zero devices.
            if (port_devs == null)
            {
                devCnt = 0;
            }
            else
            {
                devCnt = port_devs.Length;
            }

            for (i = 0; i < devCnt; i++)
            {
            }
        }

    }
}
