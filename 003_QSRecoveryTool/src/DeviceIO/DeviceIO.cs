/*
 * Plain data structs for USB devices: hub and port indices, vendor and product IDs, device and
 * storage paths, and, for a port entry, a sorting-board index. They hold fields only and have no
 * behaviour.
 */
namespace DeviceIO
{
    public struct usb_dev_info
    {
        public string connectFromHubDevPath;
        public string devicePath;           // ex. \\.\PhysicalDrive1
        public string instanceId;
        public string driverKey;
        public int hubIdx;
        public int portIdx;
        public string devVID;
        public string devPID;
    }

    public struct usb_port_device_info
    {
        public string connectFromHubDevPath;
        public int deviceSortingBoardIdx;
        public int deviceHubId;
        public int devicePortId;
        public string storagePath;
        public string deviceVid;
        public string devicePid;
    }

    public struct usb_storage_info
    {
        public string storage_device_path;
        public string devicePath;
    }
}
