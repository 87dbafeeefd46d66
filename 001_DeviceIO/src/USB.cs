/*
 * Enumerates USB hubs, the non-hub devices plugged into their ports, and storage-device interfaces
 * on Windows, using SetupAPI, configuration-manager calls and hub IOCTLs. EnumUsbHub must run
 * first: its array gives each hub's device path and port count. EnumUsbDevice then walks those
 * ports and reads each connected device's driver key. It fills in instance IDs and interface paths
 * by matching that key in two more SetupAPI passes. EnumUsbStorageDevice stands alone and pairs
 * each storage interface path with its parent device's ID. Results come back through ref array
 * parameters built from lists, and the only shared state is the static hub counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace DeviceIO
{
    public class USB
    {
        /// <summary>
        /// Counts every hub that EnumUsbHub opens, summed over all calls, because nothing in this
        /// class resets it. For example, two calls that each open three hubs leave it at 6, while
        /// hub_id restarts from 0 on each call.
        /// </summary>
        public static uint x2_cnt = 0;

        #region "Win32 and other necessary declarations"
        // --------------------------- Win32 API & constants -----------------------

        // ======================================== functions defined in setupapi.dll
        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SetupDiGetClassDevs(ref Guid ClassGuid,
            Int32 Enumerator, IntPtr hwndParent,
            Int32 Flags);

        /// <summary>
        /// Overload that takes the class GUID as a plain integer, so passing 0 sends a null GUID
        /// pointer and the string selects an enumerator instead. The first overload does the
        /// reverse: it passes the GUID by reference and uses 0 as a null enumerator.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SetupDiGetClassDevs(Int32 ClassGuid,
            String Enumerator, IntPtr hwndParent,
            Int32 Flags);

        /// <summary>
        /// Returns false once MemberIndex passes the last interface in the set, and each
        /// enumeration loop below relies on that to stop.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetupDiEnumDeviceInterfaces(IntPtr DeviceInfoSet,
            IntPtr DeviceInfoData, ref Guid InterfaceClassGuid,
            Int32 MemberIndex,
            ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData);

        /// <summary>
        /// Fills the caller's fixed-size detail struct, whose DevicePath holds BUFFER_SIZE
        /// characters, and the matching SP_DEVINFO_DATA for the same device, so one call yields
        /// both the path and the device handle used afterwards.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr DeviceInfoSet,
            ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData,
            ref SP_DEVICE_INTERFACE_DETAIL_DATA DeviceInterfaceDetailData,
            Int32 DeviceInterfaceDetailDataSize, ref Int32 RequiredSize,
            ref SP_DEVINFO_DATA DeviceInfoData);

        /// <summary>
        /// Writes the requested property into PropertyBuffer and its registry type into
        /// PropertyRegDataType, overwriting the REG_SZ value the callers pass in.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetupDiGetDeviceRegistryProperty(IntPtr DeviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData, Int32 iProperty,
            ref Int32 PropertyRegDataType, IntPtr PropertyBuffer,
            Int32 PropertyBufferSize, ref Int32 RequiredSize);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet,
            Int32 MemberIndex, ref SP_DEVINFO_DATA DeviceInfoData);

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        /// <summary>
        /// The StringBuilder capacity passed in must match DeviceInstanceIdSize, because the API
        /// writes at most that many characters.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetupDiGetDeviceInstanceId(IntPtr DeviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData, System.Text.StringBuilder DeviceInstanceId,
            Int32 DeviceInstanceIdSize, out int RequiredSize);
        #endregion

        /// <summary>
        /// Every call here passes the same unmanaged block as both input and output, so the request
        /// fields written before the call are overwritten by the driver's reply.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr hDevice, Int32 dwIoControlCode,
           IntPtr lpInBuffer, Int32 nInBufferSize,
           IntPtr lpOutBuffer, Int32 nOutBufferSize,
           out Int32 lpBytesReturned, IntPtr lpOverlapped);

        // ============================================== constants defined in windef.h
        const Int32 MAXIMUM_USB_STRING_LENGTH = 255;
        /// <summary>
        /// Serves both as the character capacity of the marshaled ByValTStr strings and as the byte
        /// size of the AllocHGlobal scratch buffers.
        /// </summary>
        const Int32 BUFFER_SIZE = 2048;

        // ================================================ API constants defined in C
        const Int32 IOCTL_GET_HCD_DRIVERKEY_NAME = 0x220424;
        const Int32 IOCTL_USB_GET_ROOT_HUB_NAME = 0x220408;
        const Int32 IOCTL_USB_GET_NODE_INFORMATION = 0x220408;
        const Int32 IOCTL_USB_GET_NODE_CONNECTION_INFORMATION_EX = 0x220448;
        const Int32 IOCTL_USB_GET_DESCRIPTOR_FROM_NODE_CONNECTION = 0x220410;
        const Int32 IOCTL_USB_GET_NODE_CONNECTION_NAME = 0x220414;
        const Int32 IOCTL_USB_GET_NODE_CONNECTION_DRIVERKEY_NAME = 0x220420;

        /// <summary>
        /// Only write access is requested when opening hub device paths; the hub queries below go
        /// through DeviceIoControl, not reads.
        /// </summary>
        const Int32 GENERIC_WRITE = unchecked((int)0x40000000);
        const Int32 FILE_SHARE_READ = 0x00000001;
        const Int32 FILE_SHARE_WRITE = 0x00000002;
        const Int32 OPEN_EXISTING = 3;
        const Int32 INVALID_HANDLE_VALUE = -1;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr CreateFile(string lpFileName, Int32 dwDesiredAccess, Int32 dwShareMode,
           IntPtr lpSecurityAttributes, Int32 dwCreationDisposition, Int32 dwFlagsAndAttributes,
           IntPtr hTemplateFile);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool CloseHandle(IntPtr hObject);

        // ========================================================= SetupAPI constants
        const Int32 DIGCF_PRESENT = 0x00000002;
        /// <summary>
        /// Makes SetupDiGetClassDevs ignore the class GUID argument, which is why the "USB"
        /// enumerator pass can pass 0 for it.
        /// </summary>
        const Int32 DIGCF_ALLCLASSES = 0x00000004;
        /// <summary>
        /// Marks the GUID as a device interface class, which the SetupDiEnumDeviceInterfaces loops
        /// need in order to return any interfaces.
        /// </summary>
        const Int32 DIGCF_DEVICEINTERFACE = 0x00000010;
        /// <summary>
        /// Registry property index for a device's driver key, the string EnumUsbDevice uses to join
        /// hub-port results with SetupAPI device records.
        /// </summary>
        const Int32 SPDRP_DRIVER = 9;
        const Int32 SPDRP_DEVICEDESC = 0;
        const Int32 REG_SZ = 1;
        #region "Win32 and other necessary declarations"

        // ================================================================== Win32 API
        enum USB_CONNECTION_STATUS : int
        {
            NoDeviceConnected,
            /// <summary>
            /// Value 1, the only status EnumUsbDevice accepts when deciding whether a port holds a
            /// device.
            /// </summary>
            DeviceConnected,
            DeviceFailedEnumeration,
            DeviceGeneralFailure,
            DeviceCausedOvercurrent,
            DeviceNotEnoughPower,
            DeviceNotEnoughBandwidth,
            DeviceHubNestedTooDeeply,
            DeviceInLegacyHub
        }

        enum USB_DEVICE_SPEED : byte
        {
            UsbLowSpeed,
            UsbFullSpeed,
            UsbHighSpeed
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct USB_HCD_DRIVERKEY_NAME
        {
            public Int32 ActualLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUFFER_SIZE)]
            public String DriverKeyName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct USB_ROOT_HUB_NAME
        {
            public Int32 ActualLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUFFER_SIZE)]
            public String RootHubName;
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct USB_STRING_DESCRIPTOR
        {
            public Byte bLength;
            public Byte bDescriptorType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXIMUM_USB_STRING_LENGTH)]
            public String bString;
        } 

        /// <summary>
        /// Pack=1 keeps the fields unpadded, so the marshaled size is 1+1+2+1+1+1+1+2+2+2+1+1+1+1 =
        /// 18 bytes, matching the USB device descriptor the hub driver copies in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        internal struct USB_DEVICE_DESCRIPTOR
        {
            public Byte bLength;
            public Byte bDescriptorType;
            public Int16 bcdUSB;
            public Byte bDeviceClass;
            public Byte bDeviceSubClass;
            public Byte bDeviceProtocol;
            public Byte bMaxPacketSize0;
            public Int16 idVendor;
            public Int16 idProduct;
            public Int16 bcdDevice;
            public Byte iManufacturer;
            public Byte iProduct;
            public Byte iSerialNumber;
            public Byte bNumConfigurations;
        };

        struct USB_SETUP_PACKET
        {
            public Byte bmRequest;
            public Byte bRequest;
            public Int16 wValue;
            public Int16 wIndex;
            public Int16 wLength;
        }

        struct USB_DESCRIPTOR_REQUEST
        {
            public Int32 ConnectionIndex;
            public USB_SETUP_PACKET SetupPacket;
        }

        /// <summary>
        /// Packed to 1 byte, so bNumberOfPorts sits at offset 2. EnumUsbHub reads it as the hub's
        /// port count.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        struct USB_HUB_DESCRIPTOR
        {
            public Byte bDescriptorLength;
            public Byte bDescriptorType;
            public Byte bNumberOfPorts;
            public Int16 wHubCharacteristics;
            public Byte bPowerOnToPowerGood;
            public Byte bHubControlCurrent;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public Byte[] bRemoveAndPowerMask;
        };

        /// <summary>
        /// HubIsBusPowered is read as a byte and turned into a bool: any non-zero value means bus
        /// powered.
        /// </summary>
        struct USB_HUB_INFORMATION
        {
            public USB_HUB_DESCRIPTOR HubDescriptor;
            public Byte HubIsBusPowered;
        };

        /// <summary>
        /// UsbHub is 0, the value EnumUsbHub stores in NodeType before sending the node-information
        /// request.
        /// </summary>
        enum USB_HUB_NODE : int
        {
            UsbHub,
            UsbMIParent
        }

        /// <summary>
        /// Marshaled whole into one unmanaged block that serves as both request and reply for
        /// IOCTL_USB_GET_NODE_INFORMATION.
        /// </summary>
        struct USB_NODE_INFORMATION
        {
            public Int32 NodeType;
            public USB_HUB_INFORMATION HubInformation;
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct USB_NODE_CONNECTION_NAME
        {
            public Int32 ConnectionIndex;
            public Int32 ActualLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUFFER_SIZE)]
            public String NodeName;
        }

        /// <summary>
        /// Packed to 1 byte so the fixed part is 4+18+1+1+1+2+4+4 = 35 bytes, and ConnectionStatus
        /// lands where the driver writes it. ConnectionIndex is the input and the rest is output.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        struct USB_NODE_CONNECTION_INFORMATION_EX
        {
            public Int32 ConnectionIndex;
            public USB_DEVICE_DESCRIPTOR DeviceDescriptor;
            public Byte CurrentConfigurationValue;
            public Byte Speed;
            public Byte DeviceIsHub;
            public Int16 DeviceAddress;
            public Int32 NumberOfOpenPipes;
            public Int32 ConnectionStatus;
        };

        /// <summary>
        /// ConnectionIndex picks the port on input; DriverKeyName comes back as the driver key of
        /// the device on that port, later matched against SPDRP_DRIVER.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct USB_NODE_CONNECTION_DRIVERKEY_NAME
        {
            public Int32 ConnectionIndex;
            public Int32 ActualLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUFFER_SIZE)]
            public String DriverKeyName;
        }

        /// <summary>
        /// cbSize must be set to Marshal.SizeOf of this struct before each enumeration call, which
        /// every loop here does on a fresh instance.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct SP_DEVICE_INTERFACE_DATA
        {
            public Int32 cbSize;
            public Guid InterfaceClassGuid;
            public Int32 Flags;
            public IntPtr Reserved;
        }

        /// <summary>
        /// cbSize describes only the fixed header, not the whole struct. On 32-bit it is 4 plus one
        /// character (6 for Unicode); on 64-bit alignment makes it 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct SP_DEVICE_INTERFACE_DETAIL_DATA
        {
            public Int32 cbSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BUFFER_SIZE)]
            public String DevicePath;
        }

        /// <summary>
        /// DevInst is the device-node handle that EnumUsbStorageDevice passes to CM_Get_Parent.
        /// </summary>
        struct SP_DEVINFO_DATA
        {
            public Int32 cbSize;
            public Guid ClassGuid;
            public Int32 DevInst;
            public IntPtr Reserved;
        }
        #endregion
        
        /// <summary>
        /// Returns the parent device node of dnDevInst through pdnDevInst.
        /// </summary>
        [DllImport("setupapi.dll")]
        private static extern int CM_Get_Parent(out IntPtr pdnDevInst, int dnDevInst, int ulFlags);
        /// <summary>
        /// Writes the device instance ID of dnDevInst into Buffer, which the caller allocates and
        /// frees.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        private static extern int CM_Get_Device_ID(IntPtr dnDevInst, IntPtr Buffer,int BufferLen, int ulFlags);
        /// <summary>
        /// Returns one usb_hub_info per device interface of the GUID below that could be opened,
        /// with hub_id equal to its index in the returned array. Interfaces whose detail lookup or
        /// open fails are skipped without error.
        /// </summary>
        public static void EnumUsbHub(ref usb_hub_info[] hub_infos)
        {
            List<usb_hub_info> temp = new List<usb_hub_info>();
            Guid guid = new Guid("f18a0e88-c30c-11d0-8815-00a0c906bed8");
            // Limits the set to present devices that expose this interface class; the same GUID is
            // passed again to SetupDiEnumDeviceInterfaces.
            IntPtr hwndUSB = SetupDiGetClassDevs(ref guid, 0, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            int host_count = 0;
            List<string> devicepaths = new List<string>();
            /* USB Controller Counting(only actual USB Controllers, This doesn't count USB Devices) */
            if (hwndUSB.ToInt64() != INVALID_HANDLE_VALUE)
            {

                bool bResult;

                Int32 MemberIndex = 0;
                // do-while so the first index is always tried. The loop ends on the first index
                // where enumeration returns false, and MemberIndex still increases after that last
                // attempt.
                do
                {
                    SP_DEVICE_INTERFACE_DATA DeviceInterfaceData = new SP_DEVICE_INTERFACE_DATA();
                    // Each pass uses a new struct with cbSize set, since the API checks cbSize on
                    // every call.
                    DeviceInterfaceData.cbSize = Marshal.SizeOf(DeviceInterfaceData);

                    bResult = SetupDiEnumDeviceInterfaces(
                        hwndUSB,
                        IntPtr.Zero,
                        ref guid,
                        MemberIndex,
                        ref DeviceInterfaceData);

                    if(bResult)
                    {

                        SP_DEVINFO_DATA DeviceInfoData =
                            new SP_DEVINFO_DATA();
                        DeviceInfoData.cbSize = Marshal.SizeOf(DeviceInfoData);
                        SP_DEVICE_INTERFACE_DETAIL_DATA DeviceInterfaceDetailData =
                            new SP_DEVICE_INTERFACE_DETAIL_DATA();
                        // Header size for the detail struct, computed by pointer width as
                        // described on SP_DEVICE_INTERFACE_DETAIL_DATA.
                        DeviceInterfaceDetailData.cbSize =
                            IntPtr.Size == 4 ? 4 + Marshal.SystemDefaultCharSize : 8;
                        Int32 RequiredSize = 0;
                        // Tells the API how large the caller's detail buffer is; it is reused
                        // below to hold the node-information size.
                        Int32 DeviceInterfaceDetailDataSize = BUFFER_SIZE;

                        if (SetupDiGetDeviceInterfaceDetail(
                            hwndUSB, ref DeviceInterfaceData,
                            ref DeviceInterfaceDetailData,
                            DeviceInterfaceDetailDataSize,
                            ref RequiredSize, ref DeviceInfoData))
                        {
                            usb_hub_info usb;
                            usb = new usb_hub_info();
                            // Opens the hub through its interface path so hub IOCTLs can be sent
                            // to it.
                            IntPtr hHubDevice = CreateFile(DeviceInterfaceDetailData.DevicePath,
                                               GENERIC_WRITE, FILE_SHARE_WRITE,
                                               IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
                            // Hubs that fail to open are not added and do not advance host_count,
                            // so hub ids stay dense. For example, if the second of three hubs
                            // fails, the results get ids 0 and 1.
                            if (hHubDevice.ToInt32() != INVALID_HANDLE_VALUE)
                            {
                                USB_NODE_INFORMATION hubInfo = new USB_NODE_INFORMATION();
                                // NodeType 0 selects UsbHub for the node-information request.
                                hubInfo.NodeType = 0;
                                DeviceInterfaceDetailDataSize = Marshal.SizeOf(hubInfo);
                                IntPtr ptrHubInfo = Marshal.AllocHGlobal(
                                                       DeviceInterfaceDetailDataSize);
                                // Copies the request into unmanaged memory, because
                                // DeviceIoControl takes the raw pointer ptrHubInfo rather than the
                                // managed struct.
                                Marshal.StructureToPtr(
                                    hubInfo, ptrHubInfo, true);
                                usb.devicePath = DeviceInterfaceDetailData.DevicePath;
                                devicepaths.Add(DeviceInterfaceDetailData.DevicePath);
                                // host_count only grows after a hub is added, so this id always
                                // equals the hub's index in temp and in the returned array.
                                usb.hub_id = host_count;
                                x2_cnt++;
                                // The "root_hub20" test must come before the plain "root_hub"
                                // test, because a path starting with "root_hub20" also starts with
                                // "root_hub" and would otherwise get type 1. Paths matching none
                                // of the three prefixes get type 4.
                                if (DeviceInterfaceDetailData.DevicePath.StartsWith("\\\\?\\usb#root_hub20"))
                                {
                                    usb.hub_type = 2;
                                }
                                else if (DeviceInterfaceDetailData.DevicePath.StartsWith("\\\\?\\usb#root_hub"))
                                {
                                    usb.hub_type = 1;
                                }
                                else if (DeviceInterfaceDetailData.DevicePath.StartsWith("\\\\?\\nusb3#root_hub"))
                                {
                                    usb.hub_type = 3;
                                }
                                else
                                {
                                    usb.hub_type = 4;
                                }
                                // Request and reply share ptrHubInfo. On failure the hub is still
                                // added, with is_bus_power and port_num left as a new usb_hub_info
                                // sets them.
                                if (DeviceIoControl(hHubDevice,
                                        IOCTL_USB_GET_NODE_INFORMATION,
                                        ptrHubInfo,
                                        DeviceInterfaceDetailDataSize,
                                        ptrHubInfo,
                                        DeviceInterfaceDetailDataSize,
                                        out RequiredSize,
                                        IntPtr.Zero))
                                {
                                    // Reads the driver's reply back out of the same block that
                                    // carried the request.
                                    hubInfo = (USB_NODE_INFORMATION)Marshal.PtrToStructure(
                                                        ptrHubInfo, typeof(USB_NODE_INFORMATION));
                                    usb.is_bus_power = Convert.ToBoolean(hubInfo.HubInformation.HubIsBusPowered);
                                    // bNumberOfPorts sets how many ports EnumUsbDevice later
                                    // queries on this hub.
                                    usb.port_num = hubInfo.HubInformation.HubDescriptor.bNumberOfPorts;
                                }
                                // Freed on both the success and failure paths of the IOCTL, before
                                // the hub is stored.
                                Marshal.FreeHGlobal(ptrHubInfo);
                                host_count++;
                                temp.Add(usb);
                            }
                            CloseHandle(hHubDevice);
                        }
                    }
                    MemberIndex++;
                } while (bResult);
                // Frees the device information set after the loop ends, once no more interface
                // detail calls need it.
                SetupDiDestroyDeviceInfoList(hwndUSB);
            }
            CloseHandle(hwndUSB);
            // Replaces the caller's array reference with a new array, even when no hubs were
            // found; an empty list gives a zero-length array.
            hub_infos = temp.ToArray();
        }
        /// <summary>
        /// Takes the hubs from EnumUsbHub and returns the connected non-hub devices found on their
        /// ports. Each entry has hubIdx (index into hub_infos), portIdx and driverKey. instanceId
        /// and devicePath start empty and are only filled when the two SetupAPI passes find a
        /// device with the same driver key.
        /// </summary>
        public static void EnumUsbDevice(usb_hub_info[] hub_infos,ref usb_dev_info[] usb_devs)
        {
            // Interface class used in the final pass to find each device's interface path.
            Guid guid_dev = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");
            List<usb_dev_info> temp = new List<usb_dev_info>();
            int i = 0;
            // i is reused by the matching loops further down; usb_devs is indexed by it there, so
            // it must stay an index into temp.
            for(i = 0;i < hub_infos.Length;i++)
            {
                IntPtr hHubDevice = CreateFile(hub_infos[i].devicePath,
                                               GENERIC_WRITE, FILE_SHARE_WRITE,
                                               IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
                // A hub that cannot be reopened adds no devices, and its ports are not queried.
                if (hHubDevice.ToInt32() != INVALID_HANDLE_VALUE)
                {
                    /*Port Loop*/
                    for (int j = 1; j <= hub_infos[i].port_num; j++)
                    {
                        USB_NODE_CONNECTION_INFORMATION_EX dev_info_ex = new USB_NODE_CONNECTION_INFORMATION_EX();
                        int nBytesEx = Marshal.SizeOf(
                                    typeof(USB_NODE_CONNECTION_INFORMATION_EX));
                        IntPtr ptrNodeEx = Marshal.AllocHGlobal(nBytesEx);
                        // Port numbers are 1-based, so a hub reporting 4 ports is queried with
                        // connection indexes 1, 2, 3 and 4; a port_num of 0 skips the loop.
                        dev_info_ex.ConnectionIndex = j;
                        Marshal.StructureToPtr(
                            dev_info_ex, ptrNodeEx, true);
                        int RequiredSize;
                        // Request and reply share ptrNodeEx. A failed query skips the port, and
                        // the block is still freed after the if.
                        if (DeviceIoControl(hHubDevice,
                                IOCTL_USB_GET_NODE_CONNECTION_INFORMATION_EX,
                                ptrNodeEx,
                                nBytesEx,
                                ptrNodeEx,
                                nBytesEx,
                                out RequiredSize,
                                IntPtr.Zero))
                        {
                            dev_info_ex = (USB_NODE_CONNECTION_INFORMATION_EX)
                                Marshal.PtrToStructure(ptrNodeEx, typeof(USB_NODE_CONNECTION_INFORMATION_EX));

                            bool is_hub = Convert.ToBoolean(dev_info_ex.DeviceIsHub);
                            // Only DeviceConnected (1) counts; ports with any other status,
                            // including failed enumeration or overcurrent, are ignored.
                            bool is_connected = (dev_info_ex.ConnectionStatus == (int)USB_CONNECTION_STATUS.DeviceConnected);
                            // Hubs attached downstream are skipped, so their ports are not walked
                            // here; only devices on the hubs in hub_infos are reported.
                            if ((!is_hub)&&is_connected)
                            {
                                // The port index goes into the request so the driver returns the
                                // driver key of the device on that port.
                                USB_NODE_CONNECTION_DRIVERKEY_NAME driver_key_name = new USB_NODE_CONNECTION_DRIVERKEY_NAME();
                                driver_key_name.ConnectionIndex = j;
                                nBytesEx = Marshal.SizeOf(driver_key_name);
                                IntPtr ptrDrivey_key = Marshal.AllocHGlobal(nBytesEx);
                                Marshal.StructureToPtr(driver_key_name, ptrDrivey_key, true);
                                // A device whose driver key cannot be read is left out of the
                                // results.
                                if (DeviceIoControl(hHubDevice,
                                        IOCTL_USB_GET_NODE_CONNECTION_DRIVERKEY_NAME,
                                        ptrDrivey_key,
                                        nBytesEx,
                                        ptrDrivey_key,
                                        nBytesEx,
                                        out RequiredSize,
                                        IntPtr.Zero))
                                {
                                    // Path and instance ID start as empty strings so entries that
                                    // no later pass matches still hold non-null strings.
                                    usb_dev_info usb = new usb_dev_info();

                                    usb.devicePath = "";
                                    usb.instanceId = "";
                                    usb.hubIdx = i;
                                    usb.portIdx = j;
                                    driver_key_name = (USB_NODE_CONNECTION_DRIVERKEY_NAME)
                                            Marshal.PtrToStructure(ptrDrivey_key,
                                            typeof(USB_NODE_CONNECTION_DRIVERKEY_NAME));
                                    usb.driverKey = driver_key_name.DriverKeyName;
                                    // Entries are appended in hub order, then port order; the
                                    // later passes write results back by this same position.
                                    temp.Add(usb);
                                }
                                Marshal.FreeHGlobal(ptrDrivey_key);
                            }

                        }
                        // Freed for every port, whether or not the connection query succeeded.
                        Marshal.FreeHGlobal(ptrNodeEx);
                    }
                    CloseHandle(hHubDevice);
                }
            }
            // Copied to the output before the SetupAPI passes, which then write into usb_devs[i]
            // using positions taken from temp. This works because both lists hold the same entries
            // in the same order.
            usb_devs = temp.ToArray();
            /*enum usb instance*/
            {
                // Lists all present devices from the "USB" enumerator across every class, so each
                // USB device record can be checked for a matching driver key.
                IntPtr hwndUSB = SetupDiGetClassDevs(0, "USB", IntPtr.Zero, DIGCF_PRESENT | DIGCF_ALLCLASSES);
                if (hwndUSB.ToInt64() != INVALID_HANDLE_VALUE)
                {
                    // One scratch buffer is shared by every property read in this pass and freed
                    // after the loop.
                    IntPtr Buffer = Marshal.AllocHGlobal(BUFFER_SIZE);

                    bool bResult;

                    Int32 MemberIndex = 0;
                    do
                    {
                        SP_DEVINFO_DATA DeviceInfoData = new SP_DEVINFO_DATA();
                        DeviceInfoData.cbSize = Marshal.SizeOf(DeviceInfoData);

                        // Walks devices rather than interfaces, stopping at the first index that
                        // returns false.
                        bResult = SetupDiEnumDeviceInfo(
                            hwndUSB,
                            MemberIndex,
                            ref DeviceInfoData);

                        if (bResult)
                        {
                            /*Get Hardware property*/
                            {
                                int RequiredSize = 0;
                                // Starts as REG_SZ, but the API overwrites it with the actual
                                // registry type of the property it returns.
                                int PropertyRegDataType = REG_SZ;
                                string driver_key = "";
                                // If the device has no driver property, driver_key stays empty,
                                // and the empty-key check below keeps it from matching anything.
                                if (SetupDiGetDeviceRegistryProperty(hwndUSB,
                                    ref DeviceInfoData, SPDRP_DRIVER, ref PropertyRegDataType,
                                    Buffer, BUFFER_SIZE, ref RequiredSize))
                                {
                                    driver_key = Marshal.PtrToStringAuto(Buffer);
                                }
                                for (i = 0; i < temp.Count; i++)
                                {
                                    // Every entry with this key gets the instance ID, so two
                                    // entries with the same key would both be updated. If several
                                    // devices share a key, the last one enumerated wins.
                                    if ((temp[i].driverKey == driver_key) && (driver_key != ""))
                                    {
                                        {
                                            int BufferSize = BUFFER_SIZE;
                                            StringBuilder InstanceId = new StringBuilder(BufferSize);
                                            // If the instance ID lookup fails, the entry keeps its
                                            // empty instanceId.
                                            if (SetupDiGetDeviceInstanceId(hwndUSB, ref DeviceInfoData, InstanceId, BufferSize, out RequiredSize))
                                                usb_devs[i].instanceId = InstanceId.ToString();
                                        }
                                    }
                                }
                            }
                        }
                        MemberIndex++;
                    } while (bResult);
                    // Buffer is freed and the set destroyed only after the loop, since both are
                    // used on every iteration.
                    Marshal.FreeHGlobal(Buffer);
                    SetupDiDestroyDeviceInfoList(hwndUSB);
                }

                /*Get Physical Device Path*/
                hwndUSB = SetupDiGetClassDevs(ref guid_dev, 0, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
                // The handle is reused for a second set, built from the interface GUID given at
                // the top of this method.
                if (hwndUSB.ToInt64() != INVALID_HANDLE_VALUE)
                {
                    IntPtr Buffer = Marshal.AllocHGlobal(BUFFER_SIZE);

                    bool bResult;

                    Int32 MemberIndex = 0;
                    do
                    {
                        SP_DEVICE_INTERFACE_DATA DeviceInterfaceData = new SP_DEVICE_INTERFACE_DATA();
                        DeviceInterfaceData.cbSize = Marshal.SizeOf(DeviceInterfaceData);

                        // Enumerates interfaces, so only devices exposing this interface class can
                        // receive a devicePath.
                        bResult = SetupDiEnumDeviceInterfaces(
                            hwndUSB,
                            IntPtr.Zero,
                            ref guid_dev,
                            MemberIndex,
                            ref DeviceInterfaceData);

                        if (bResult)
                        {

                            SP_DEVINFO_DATA DeviceInfoData =
                                new SP_DEVINFO_DATA();
                            DeviceInfoData.cbSize = Marshal.SizeOf(DeviceInfoData);
                            SP_DEVICE_INTERFACE_DETAIL_DATA DeviceInterfaceDetailData =
                                new SP_DEVICE_INTERFACE_DETAIL_DATA();
                            // Same pointer-width header size as in EnumUsbHub.
                            DeviceInterfaceDetailData.cbSize =
                                IntPtr.Size == 4 ? 4 + Marshal.SystemDefaultCharSize : 8;
                            Int32 RequiredSize = 0;
                            Int32 DeviceInterfaceDetailDataSize = BUFFER_SIZE;

                            if (SetupDiGetDeviceInterfaceDetail(
                                hwndUSB, ref DeviceInterfaceData,
                                ref DeviceInterfaceDetailData,
                                DeviceInterfaceDetailDataSize,
                                ref RequiredSize, ref DeviceInfoData))
                            {
                                /*Get Hardware property*/
                                {
                                    int PropertyRegDataType = REG_SZ;
                                    // Reads the driver key of the device that owns this interface,
                                    // so the interface path can be joined to the port entry with
                                    // the same key.
                                    if (SetupDiGetDeviceRegistryProperty(hwndUSB,
                                        ref DeviceInfoData, SPDRP_DRIVER, ref PropertyRegDataType,
                                        Buffer, BUFFER_SIZE, ref RequiredSize))
                                    {
                                        string driver_key = Marshal.PtrToStringAuto(Buffer);

                                        for(i = 0;i < temp.Count;i++)
                                        {
                                            // Empty keys never match, and every entry sharing the
                                            // key gets the interface path.
                                            if ((temp[i].driverKey == driver_key)&&driver_key != "")
                                            {
                                                usb_devs[i].devicePath = DeviceInterfaceDetailData.DevicePath;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        MemberIndex++;
                    } while (bResult);
                    Marshal.FreeHGlobal(Buffer);
                    SetupDiDestroyDeviceInfoList(hwndUSB);
                }
            }
        }
        /// <summary>
        /// Returns one usb_storage_info per interface of the GUID below whose detail lookup
        /// succeeds. Each entry holds the interface path and the device ID of that interface's
        /// parent device node.
        /// </summary>
        public static void EnumUsbStorageDevice(ref usb_storage_info[] storages)
        {
            // Interface class whose members are enumerated here; it is passed both to
            // SetupDiGetClassDevs and to each enumeration call.
            Guid guid = new Guid("53f56307-b6bf-11d0-94f2-00a0c91efb8b");
            IntPtr hwndUSB = SetupDiGetClassDevs(ref guid, 0, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            List<usb_storage_info> temp = new List<usb_storage_info>();

            if (hwndUSB.ToInt64() != INVALID_HANDLE_VALUE)
            {

                bool bResult;

                Int32 MemberIndex = 0;
                // Allocated before the loop and freed after it, once enumeration stops.
                IntPtr Buffer = Marshal.AllocHGlobal(BUFFER_SIZE);
                do
                {
                    SP_DEVICE_INTERFACE_DATA DeviceInterfaceData = new SP_DEVICE_INTERFACE_DATA();
                    DeviceInterfaceData.cbSize = Marshal.SizeOf(DeviceInterfaceData);

                    bResult = SetupDiEnumDeviceInterfaces(
                        hwndUSB,
                        IntPtr.Zero,
                        ref guid,
                        MemberIndex,
                        ref DeviceInterfaceData);

                    if (bResult)
                    {

                        SP_DEVINFO_DATA DeviceInfoData =
                            new SP_DEVINFO_DATA();
                        DeviceInfoData.cbSize = Marshal.SizeOf(DeviceInfoData);
                        SP_DEVICE_INTERFACE_DETAIL_DATA DeviceInterfaceDetailData =
                            new SP_DEVICE_INTERFACE_DETAIL_DATA();
                        DeviceInterfaceDetailData.cbSize =
                            IntPtr.Size == 4 ? 4 + Marshal.SystemDefaultCharSize : 8;
                        Int32 RequiredSize = 0;
                        Int32 DeviceInterfaceDetailDataSize = BUFFER_SIZE;

                        // Interfaces whose detail lookup fails are skipped; the others are each
                        // added once.
                        if (SetupDiGetDeviceInterfaceDetail(
                            hwndUSB, ref DeviceInterfaceData,
                            ref DeviceInterfaceDetailData,
                            DeviceInterfaceDetailDataSize,
                            ref RequiredSize, ref DeviceInfoData))
                        {

                                usb_storage_info usb;
                                IntPtr parent;
                                usb = new usb_storage_info();
                                // The interface path is stored as reported, before the parent
                                // lookup.
                                usb.storage_device_path = DeviceInterfaceDetailData.DevicePath ;
                                // Moves one level up the device tree from the device that owns the
                                // interface; the result is not checked before use.
                                CM_Get_Parent(out parent, DeviceInfoData.DevInst, 0);
                                IntPtr Buffer2 = Marshal.AllocHGlobal(DeviceInterfaceDetailDataSize);
                                // The buffer is sized by DeviceInterfaceDetailDataSize, which
                                // still holds BUFFER_SIZE here, and it is freed right after the ID
                                // is copied into a string.
                                CM_Get_Device_ID(parent, Buffer2, DeviceInterfaceDetailDataSize, 0);
                                // devicePath here holds the parent's device instance ID read from
                                // the buffer, not an interface path as in EnumUsbDevice.
                                usb.devicePath = Marshal.PtrToStringAuto(Buffer2);
                                temp.Add(usb);
                                Marshal.FreeHGlobal(Buffer2);
                        }
                    }
                    MemberIndex++;
                } while (bResult);
                Marshal.FreeHGlobal(Buffer);
                SetupDiDestroyDeviceInfoList(hwndUSB);
            }
            CloseHandle(hwndUSB);
            // Replaces the caller's array reference; if no interfaces are found, the result is a
            // zero-length array.
            storages = temp.ToArray();
        }
    }
}
