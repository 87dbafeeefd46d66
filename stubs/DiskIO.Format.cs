// Stand-in for the Windows volume and format calls of DiskUtil.DiskIO: a simulated drive's volume
// is its folder (Folder key in the device list, see DiskIO.cs). Formatting empties the folder, a
// fresh file system; mount points are folders that stand for the same volume.
using System;
using System.IO;
using System.Threading;
using Stubs;

namespace DiskUtil
{
    public static partial class DiskIO
    {
        public enum Status
        {
            OK,
            VerifyFail,
            Fail,
        }

        /// <summary>True once the drive answers (is plugged) within the given seconds.</summary>
        public static bool PollForDeviceReady(string storagePath, bool waitForVolume, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                SimDrive drive = SimDrives.Find(storagePath);
                if (drive != null && (!waitForVolume || Directory.Exists(drive.Folder))) return true;
                if (DateTime.Now >= end) return false;
                Thread.Sleep(100);
            }
        }

        /// <summary>Takes the volume offline before a format; false for an unknown drive.</summary>
        public static bool RemoveVolumeInfoByDeviceGUID(string storagePath)
        {
            return SimDrives.Find(storagePath) != null;
        }

        /// <summary>Formats the drive's volume: its folder is emptied (and created when missing).
        /// fileSystemType is DiskUtil.FileSystem.FileSystemType of the caller's assembly.</summary>
        public static Status FormatDevice(string storagePath, Enum fileSystemType, string volumeLabel, int clusterSize, int alignment, bool quickFormat)
        {
            SimDrive drive = SimDrives.Find(storagePath);
            if (drive == null) return Status.Fail;
            try
            {
                Directory.CreateDirectory(drive.Folder);
                foreach (string file in Directory.GetFiles(drive.Folder))
                    File.Delete(file);
                foreach (string dir in Directory.GetDirectories(drive.Folder))
                    Directory.Delete(dir, true);
            }
            catch (IOException)
            {
                return Status.VerifyFail;
            }
            return Status.OK;
        }

        /// <summary>The volume is reachable through the given folders as well: they are its folder.</summary>
        public static bool AddVolumeMountPoints(string volumeGUID, string[] mountPoints)
        {
            foreach (string mountPoint in mountPoints)
                Directory.CreateDirectory(mountPoint);
            return true;
        }

        public static bool RemoveDeviceMountPoints(string mountPoint)
        {
            return true;
        }
    }
}
