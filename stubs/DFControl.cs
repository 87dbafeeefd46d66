// Stand-in for the disk-filter driver control (MelteRio.DFControl: installs/removes diskfilter.sys
// and sets its state per drive). As with QSFilters.DiskFilter, the driver is not installed at start;
// InstallDFDriver installs it for the rest of the run, RemoveDFDriver removes it, and
// SetDeviceStatus records the state asked for a drive ("" = all drives) while it is installed.
using System.Collections.Generic;
using QSFilters;

namespace MelteRio
{
    public static class DFControl
    {
        private const string DriverVersion = "1.0.0.0";
        private static bool installed;
        private static Dictionary<string, DiskFilter.DriverState> deviceStatus = new Dictionary<string, DiskFilter.DriverState>();

        /// <summary>False (version empty) when the driver is not installed.</summary>
        public static bool GetVersion(out string version)
        {
            version = installed ? DriverVersion : "";
            return installed;
        }

        public static bool InstallDFDriver()
        {
            installed = true;
            return true;
        }

        public static bool RemoveDFDriver()
        {
            installed = false;
            lock (deviceStatus)
            {
                deviceStatus.Clear();
            }
            return true;
        }

        public static bool GetDFDStatus()
        {
            return installed;
        }

        public static bool SetDeviceStatus(string storagePath, DiskFilter.DriverState state)
        {
            if (!installed) return false;
            lock (deviceStatus)
            {
                deviceStatus[storagePath ?? ""] = state;
            }
            return true;
        }
    }
}
