// Stand-in for the Windows volume access of DiskUtil.DiskIO: a simulated drive's volume is the
// folder its Folder key names in the device list (Stubs.SimDrives, the file named by UFD_SIM_DEVICES).
// Base members; DiskIO.Identify.cs and DiskIO.Format.cs add the others.
using System.IO;
using Stubs;

namespace DiskUtil
{
    public static partial class DiskIO
    {
        public class VolumeInfo
        {
            public string[] MountPoints;
            public string GUID;
        }

        /// <summary>The volume of the drive with this storage path: its folder (ending with a
        /// separator, as "E:\") as MountPoints[0]; null for an unknown or unplugged drive.</summary>
        public static VolumeInfo GetVolumeInfoByDeviceGUID(string storagePath)
        {
            SimDrive drive = SimDrives.Find(storagePath);
            if (drive == null) return null;
            VolumeInfo info = new VolumeInfo();
            info.MountPoints = new string[] { drive.Folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar };
            info.GUID = "\\\\?\\Volume{" + drive.Serial + "}\\";
            return info;
        }
    }
}
