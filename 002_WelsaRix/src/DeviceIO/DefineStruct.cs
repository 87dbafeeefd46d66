/*
 * Plain data records for USB device discovery: a device with its hub and port position, IDs and
 * driver key; a device on a sorting board port with its storage path; and a pair linking a storage
 * path to a device path.
 */
namespace DeviceIO
{
    public struct usb_dev_info
    {
        public string  connectFromHubDevPath;
        public string  devicePath;
        public string  instanceId;
        public string driverKey;
        public int     hubIdx;
        public int     portIdx;
        public string  devVID;
        public string  devPID;
    };

    public struct usb_port_device_info
    {
        public string    connectFromHubDevPath;
        public int       deviceSortingBoardIdx;
        public int       deviceHubId;
        public int       devicePortId;
        public string    storagePath;
        public string    deviceVid;
        public string    devicePid;
    };

    public struct usb_storage_info
    {
        public string    storage_device_path;
        public string    devicePath;
    };
}
