using System;
using System.IO;
using System.Linq;
using DeviceIO;
using Xunit;

namespace Tests
{
    // The DeviceIO library's mapping of storage drives to hub ports, over the simulated USB tree.
    [Collection("UFD_SIM_DEVICES")]
    public class DeviceIOTests
    {
        static usb_port_device_info[] Mapped(string list, out usb_storage_info[] storages)
        {
            string path = Path.Combine(Path.GetTempPath(), "deviceio-" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(path, list);
            Environment.SetEnvironmentVariable(Stubs.SimDrives.Variable, path);
            usb_hub_info[] hubs = null;
            usb_dev_info[] devs = null;
            usb_port_device_info[] ports = null;
            storages = null;
            USB.EnumUsbHub(ref hubs);
            USB.EnumUsbDevice(hubs, ref devs);
            USB.EnumUsbStorageDevice(ref storages);
            StoragePortMapping.Match(devs, storages, ref ports);
            return ports;
        }

        [Fact]
        public void DriveOnHubPort_Mapped()
        {
            usb_storage_info[] storages;
            usb_port_device_info[] ports = Mapped("[Drive1]\nHub=2\nPort=3\nVID=0781\nPID=5567\nSerial=AB12\n", out storages);
            usb_port_device_info p = Assert.Single(ports);
            Assert.Equal(2, p.deviceHubId);
            Assert.Equal(3, p.devicePortId);
            Assert.Equal("0781", p.deviceVid);
            Assert.Equal("5567", p.devicePid);
            Assert.Equal(Stubs.SimDrives.Load()[0].StoragePath, p.storagePath);
        }

        [Fact]
        public void StorageWithoutUsbParent_LeftOut()
        {
            usb_storage_info[] storages;
            usb_port_device_info[] ports = Mapped("[Drive1]\nHub=1\nPort=1\n[Drive2]\nPort=0\n[Drive3]\nHub=1\nPort=2\nPlugged=0\n", out storages);
            Assert.Equal(2, storages.Length);
            Assert.Equal(Stubs.SimDrives.Load()[0].StoragePath, Assert.Single(ports).storagePath);
        }
    }
}
