// Stand-in for the raw-disk access of DiskUtil.DiskIO used while identifying a drive: the size of a
// simulated drive is the user area its firmware reports (vendor info [410..425], four big-endian
// sector counts per CE; see GalnotoIO.cs), and its sectors read back as zeros.
using DeviceIO;

namespace DiskUtil
{
    public static partial class DiskIO
    {
        /// <summary>Log file name prefix; the programs set it at start.</summary>
        public static string DefaultFilenameForLogging = "";

        /// <summary>Disk size in bytes; false for an unknown or unplugged drive. A drive in ROM
        /// (no firmware user area) has size 0.</summary>
        public static bool GetDeviceSize(string devicePath, ref long size)
        {
            GalnotoIO io = new GalnotoIO(-1, -1);
            byte[] info = new byte[512];
            if (!io.OpenDevice(devicePath) || !io.ROMFunction_GetDeviceVendorInfo(info))
            {
                return false;
            }
            io.CloseDevice();
            long sectors = 0;
            for (int i = 410; i < 426; i += 4)
            {
                sectors += ((long)info[i] << 24) | ((long)info[i + 1] << 16) | ((long)info[i + 2] << 8) | info[i + 3];
            }
            size = sectors * 512;
            return true;
        }

        /// <summary>The bytes at offset; null when the drive is gone or the range lies past its end.</summary>
        public static byte[] ReadFromDevice(string devicePath, long offset, int length, int retries)
        {
            long size = 0;
            if (!GetDeviceSize(devicePath, ref size) || offset + length > size)
            {
                return null;
            }
            return new byte[length];
        }
    }
}
