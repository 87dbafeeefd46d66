// Stand-in for the controller's vendor commands that identify a drive (DeviceIdentifier): they
// answer from the simulated drive's keys in the device list (see GalnotoIO.cs and devices.ini):
//   Trim=None|Passive|Active   what the oscillator trimming presetting reports (default None)
//   FPGA=1                     an FPGA board: SortingFlow_JumpToRomCode lands in ROM_FPGA, not ROM_REALCHIP
//   Brand=0                    the controller lacks the brand bit CheckControllerType reports (default 1)
//   NandID, NandID1..NandID3   flash IDs of CE0..CE3 as the identify ISP reads them
//   CE<n>Info<offset>=hex      vendor info bytes of CE domain n after Detect_ChangeCEDomain(n)
using System;
using System.Collections.Generic;
using System.IO;
using Stubs;

namespace DeviceIO
{
    public partial class GalnotoIO
    {
        public enum TrimmingMode
        {
            NotRequired,
            Passive,
            Active,
        }

        /// <summary>Set once the identify ISP has been sent to the drive.</summary>
        private bool identifyIspLoaded;
        /// <summary>Vendor info offsets the current CE domain changed.</summary>
        private List<int> ceDomainOffsets = new List<int>();

        /// <summary>The storage path of the drive on this hub and port, after it enumerated again.</summary>
        public string GetAndSetStoragePath(int retries)
        {
            SimDrive d = SimDrives.FindByPort(hubId, portId);
            if (d != null)
            {
                storagePath = d.StoragePath;
            }
            return storagePath;
        }

        public TrimmingMode OSCCalOp_Presetting(bool enable)
        {
            if (drive == null) return TrimmingMode.NotRequired;
            switch (drive.Get("Trim", "None").ToLowerInvariant())
            {
                case "passive": return TrimmingMode.Passive;
                case "active": return TrimmingMode.Active;
                default: return TrimmingMode.NotRequired;
            }
        }

        public bool OSCCalOp(int maxTries, out int tries, out double seconds, out ushort oscCode, out ushort otpValue)
        {
            tries = (drive == null) ? maxTries : 1;
            seconds = 0;
            oscCode = 0;
            otpValue = 0;
            return drive != null;
        }

        public bool ROMFunction_FinishBGBootScan()
        {
            return drive != null;
        }

        /// <summary>The sorting program hands the chip back to its ROM code.</summary>
        public bool SortingFlow_JumpToRomCode()
        {
            if (drive == null) return false;
            infoOverride[14] = (byte)(drive.GetInt("FPGA") != 0 ? 1 : 2);
            return true;
        }

        /// <summary>Byte 0 bit 3: the controller carries the brand bit.</summary>
        public bool CheckControllerType(ref byte[] buf)
        {
            if (drive == null) return false;
            Array.Clear(buf, 0, buf.Length);
            buf[0] = (byte)(drive.GetInt("Brand", 1) != 0 ? 0x08 : 0x00);
            return true;
        }

        /// <summary>Sends an ISP file to the drive: 0 when sent, 1 when the file or the drive is missing.</summary>
        public byte SendIsp(string path, int maxLen, byte[] buf, int readLen)
        {
            if (drive == null) return 1;
            if (!File.Exists(path)) path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path)) return 1;
            identifyIspLoaded = true;
            return 0;
        }

        /// <summary>[0] CE count, [1] CE bitmap, [5..28] four 6-byte IDs; needs the identify ISP.</summary>
        public bool IdentifyFlow_GetNandFlashInfo(ref byte[] buf)
        {
            if (drive == null || !identifyIspLoaded) return false;
            Array.Clear(buf, 0, buf.Length);
            for (int ce = 0; ce < 4; ce++)
            {
                byte[] id = drive.GetBytes(ce == 0 ? "NandID" : "NandID" + ce);
                if (id.Length == 0) continue;
                buf[0]++;
                buf[1] |= (byte)(1 << ce);
                Array.Copy(id, 0, buf, 5 + ce * 6, Math.Min(id.Length, 6));
            }
            return true;
        }

        /// <summary>Later vendor info reads show CE domain ce (its CE&lt;n&gt;Info keys).</summary>
        public bool Detect_ChangeCEDomain(byte ce)
        {
            if (drive == null) return false;
            foreach (int offset in ceDomainOffsets)
            {
                infoOverride.Remove(offset);
            }
            ceDomainOffsets.Clear();
            string prefix = "CE" + ce + "Info";
            foreach (KeyValuePair<string, string> key in drive.Keys)
            {
                int offset;
                if (key.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                    && int.TryParse(key.Key.Substring(prefix.Length), out offset))
                {
                    byte[] bytes = drive.GetBytes(key.Key);
                    for (int i = 0; i < bytes.Length && offset + i < 512; i++)
                    {
                        infoOverride[offset + i] = bytes[i];
                        ceDomainOffsets.Add(offset + i);
                    }
                }
            }
            return true;
        }

        public bool CommonFlow_LEDSetting(int state)
        {
            return drive != null;
        }

        public bool MPFlow_LEDSettingMPDoneInISP(int state)
        {
            return drive != null;
        }
    }
}
