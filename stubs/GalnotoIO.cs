// Stand-in for the drive controller's vendor-command I/O (on Windows: SCSI pass-through through
// SCSI.dll to the USB drive). It answers from the simulated device list (Stubs.SimDrives, the file
// named by UFD_SIM_DEVICES): OpenDevice finds the drive by its storage path, the vendor info page
// is composed from the drive's keys (see stubs/devices.ini).
// Base members; GalnotoIO.Identify.cs and GalnotoIO.MP.cs add the others.
using System;
using System.Collections.Generic;
using Stubs;

namespace DeviceIO
{
    public partial class GalnotoIO
    {
        public string storagePath;
        public string gDevicePath;
        protected int hubId;
        protected int portId;
        /// <summary>The opened drive; null when nothing is open.</summary>
        protected SimDrive drive;
        /// <summary>Vendor info bytes changed by later commands on this instance (offset → value).</summary>
        protected Dictionary<int, byte> infoOverride = new Dictionary<int, byte>();

        public GalnotoIO(int hubId, int portId)
        {
            this.hubId = hubId;
            this.portId = portId;
        }

        /// <summary>False for an unknown or unplugged drive, as a failed CreateFile.</summary>
        public bool OpenDevice(string storagePath)
        {
            drive = SimDrives.Find(storagePath);
            if (drive == null) return false;
            this.storagePath = storagePath;
            gDevicePath = storagePath;
            return true;
        }

        public bool CloseDevice()
        {
            drive = null;
            return true;
        }

        public bool ROMFunction_GetDeviceVendorInfo(byte[] buf)
        {
            return ROMFunction_GetDeviceVendorInfo(buf, buf.Length);
        }

        public bool ROMFunction_GetDeviceVendorInfo(byte[] buf, int len)
        {
            if (drive == null) return false;
            Array.Copy(VendorInfo(), buf, Math.Min(buf.Length, 512));
            return true;
        }

        /// <summary>
        /// The 512-byte vendor info page: [0..1]=01 02, [5..8]=14 03 50 00, IC → [3], State → [14],
        /// FW → [16], MPVersion → [65..66] major (big-endian) and [87] minor, NandID → [73] count and
        /// [74..], Info&lt;offset&gt;=hex bytes at that offset; then infoOverride on top.
        /// </summary>
        protected byte[] VendorInfo()
        {
            byte[] info = new byte[512];
            info[0] = 0x01;
            info[1] = 0x02;
            info[5] = 0x14;
            info[6] = 0x03;
            info[7] = 0x50;
            info[8] = 0x00;
            info[3] = (byte)drive.GetInt("IC");
            info[14] = (byte)drive.GetInt("State");
            info[16] = (byte)drive.GetInt("FW");
            int version = drive.GetInt("MPVersion");
            info[65] = (byte)((version / 100) >> 8);
            info[66] = (byte)(version / 100);
            info[87] = (byte)(version % 100);
            byte[] nandId = drive.GetBytes("NandID");
            info[73] = (byte)nandId.Length;
            Array.Copy(nandId, 0, info, 74, Math.Min(nandId.Length, 6));
            foreach (KeyValuePair<string, string> key in drive.Keys)
            {
                int offset;
                if (key.Key.StartsWith("Info", StringComparison.OrdinalIgnoreCase)
                    && int.TryParse(key.Key.Substring(4), out offset))
                {
                    byte[] bytes = drive.GetBytes(key.Key);
                    Array.Copy(bytes, 0, info, offset, Math.Min(bytes.Length, 512 - offset));
                }
            }
            foreach (KeyValuePair<int, byte> b in infoOverride)
                info[b.Key] = b.Value;
            return info;
        }
    }
}
