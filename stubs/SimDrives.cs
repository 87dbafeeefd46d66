// Stand-in for the USB flash drives plugged into this machine: reads the plain device-list file
// (INI) that the environment variable UFD_SIM_DEVICES names (sample: stubs/devices.ini).
// The native Windows stand-in (SetupAPI/hub tree), GalnotoIO and DiskIO all answer from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Stubs
{
    public class SimDrive
    {
        public string Section;
        public Dictionary<string, string> Keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Get(string key, string def = "")
        {
            string v;
            return Keys.TryGetValue(key, out v) ? v : def;
        }

        public int GetInt(string key, int def = 0)
        {
            string v = Get(key, null);
            if (string.IsNullOrEmpty(v)) return def;
            if (v.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.Parse(v.Substring(2), NumberStyles.HexNumber);
            return int.Parse(v, CultureInfo.InvariantCulture);
        }

        /// <summary>Hex bytes separated by spaces or commas ("98 DE 94 93").</summary>
        public byte[] GetBytes(string key)
        {
            List<byte> list = new List<byte>();
            foreach (string s in Get(key).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                list.Add(byte.Parse(s, NumberStyles.HexNumber));
            return list.ToArray();
        }

        public int Hub { get { return GetInt("Hub"); } }
        public int Port { get { return GetInt("Port"); } }
        public bool Plugged { get { return GetInt("Plugged", 1) != 0; } }
        public string Serial { get { return Get("Serial", Section); } }
        public string VID { get { return Get("VID", "13FE").ToUpperInvariant(); } }
        public string PID { get { return Get("PID", "4300").ToUpperInvariant(); } }
        /// <summary>USB device instance id, as SetupDiGetDeviceInstanceId gives it.</summary>
        public string InstanceId { get { return "USB\\VID_" + VID + "&PID_" + PID + "\\" + Serial; } }
        /// <summary>Disk interface path, as EnumUsbStorageDevice gives it.</summary>
        public string StoragePath
        {
            get { return "\\\\?\\usbstor#disk&ven_sim&prod_ufd&rev_1.00#" + Serial.ToLowerInvariant() + "&0#{53f56307-b6bf-11d0-94f2-00a0c91efb8b}"; }
        }
        /// <summary>Absolute folder standing for the drive's mounted volume.</summary>
        public string Folder;
    }

    public static class SimDrives
    {
        public const string Variable = "UFD_SIM_DEVICES";

        public static string ListPath { get { return Environment.GetEnvironmentVariable(Variable); } }

        /// <summary>Every [Drive*] section of the list, plugged or not; empty without a list.</summary>
        public static List<SimDrive> Load()
        {
            List<SimDrive> drives = new List<SimDrive>();
            string path = ListPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return drives;
            SimDrive cur = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
                if (line[0] == '[')
                {
                    string name = line.Trim('[', ']').Trim();
                    cur = name.StartsWith("Drive", StringComparison.OrdinalIgnoreCase) ? new SimDrive { Section = name } : null;
                    if (cur != null) drives.Add(cur);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (cur == null || eq < 0) continue;
                string val = line.Substring(eq + 1);
                int sc = val.IndexOf(';');
                if (sc >= 0) val = val.Substring(0, sc);
                cur.Keys[line.Substring(0, eq).Trim()] = val.Trim();
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            foreach (SimDrive d in drives)
                d.Folder = Path.GetFullPath(Path.Combine(dir, d.Get("Folder", "drives/" + d.Section)));
            return drives;
        }

        /// <summary>The plugged drive whose storage path (or instance id) is the given one; null when none.</summary>
        public static SimDrive Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            foreach (SimDrive d in Load())
                if (d.Plugged && (string.Equals(d.StoragePath, path, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(d.InstanceId, path, StringComparison.OrdinalIgnoreCase)))
                    return d;
            return null;
        }

        /// <summary>The plugged drive on the given hub and port; null when none.</summary>
        public static SimDrive FindByPort(int hub, int port)
        {
            foreach (SimDrive d in Load())
                if (d.Plugged && d.Hub == hub && d.Port == port) return d;
            return null;
        }
    }
}
