/*
 * Links USB devices to the storage volumes behind them and gives USB hubs a display label by type.
 * Match pairs each USB device record with the first storage record whose devicePath equals its
 * instanceId. For each pair it builds a port record holding the hub index, port index and storage
 * path, plus the vendor and product IDs parsed from the instance ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DeviceIO
{
    #region common type defination

    public struct usb_hub_info
    {
        /// <summary>
        /// Maps hub_type to a display label; the four hub labels are each 13 characters wide, and
        /// any other type reads "Other".
        /// </summary>
        public string HubName
        {
            get
            {
                string val = "";
                if (hub_type == (int)HubType.RootHub)
                {
                    val = "USB RootHub  ";
                }
                else if (hub_type == (int)HubType.RootHub20)
                {
                    val = "USB RootHub20";
                }
                else if (hub_type == (int)HubType.RootHub30)
                {
                    val = "USB RootHub30";
                }
                else if (hub_type == (int)HubType.ExternalHub)
                {
                    val = "External Hub ";
                }
                else
                {
                    val = "Other";
                }
                return val;
            }
        }
        public string connectFromHubDevPath;
        public string devicePath;
        public int hub_id;
        public int hub_type;
        public int port_num;
        public bool is_bus_power;
    }

    #endregion
    public class StoragePortMapping
    {
        /// <summary>
        /// Replaces port_devs with a new array, which is empty when nothing matches. USB devices
        /// with no storage match are left out, and the break means each device yields at most one
        /// record.
        /// </summary>
        public static void Match(usb_dev_info[] usbdevs, usb_storage_info[] storages, ref usb_port_device_info[] port_devs)
        {
            List<usb_port_device_info> lstDevs = new List<usb_port_device_info>();
            for (int i = 0; i < usbdevs.Length; i++)
            {
                for (int j = 0; j < storages.Length; j++)
                {
                    if (usbdevs[i].instanceId == storages[j].devicePath)
                    {
                        usb_port_device_info port_dev = new usb_port_device_info();
                        port_dev.deviceHubId = usbdevs[i].hubIdx;
                        port_dev.devicePortId = usbdevs[i].portIdx;
                        port_dev.storagePath = storages[j].storage_device_path;
                        // Parses an ID such as USB\VID_1234&PID_5678\SERIAL: the second backslash
                        // part splits on '_' into VID, 1234&PID and 5678, giving vendor 1234 and
                        // product 5678.
                        string[] arr = usbdevs[i].instanceId.Trim().Split(new char[] { '\\' });
                        string[] infos = arr[1].Trim().Split(new char[] { '_' });
                        port_dev.deviceVid = infos[1].Substring(0, 4);
                        port_dev.devicePid = infos[2];
                        lstDevs.Add(port_dev);
                        break;
                    }
                }
            }

            port_devs = lstDevs.ToArray();
        }

        public static void GetDetialInfo(usb_port_device_info[] port_devs)
        {
            int count = 0;
            int total = 0;
            if (port_devs == null)
            {
                total = 0;
            }
            else
            {
                total = port_devs.Length;
            }
            while (count < total)
            {
                count++;
            }
        }
    }
}
