/*
 * Declares P/Invoke bindings to native routines in DLLs under a relative DLL folder. Every binding
 * uses the StdCall convention and ANSI string marshalling. The three SCSI_CMD overloads bind one
 * export and differ only in how the command and reply buffers are marshalled: as byte arrays, as a
 * StringBuilder the callee fills, or as raw pointers the caller manages.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WelsaRix;

namespace MelteRio
{
    class USBDeviceIO
    {
        #region const

        /// <summary>
        /// This path is relative, so the loader resolves it from the process's current directory
        /// when an imported function is first called.
        /// </summary>
        private const string dllLocation = @".\DLL\SCSI.dll";//scsi main dll

        public string devicePath;          //Device path

        #endregion

        #region import scsi dll

        [DllImport(dllLocation, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "A_add_B")]
        public static extern int A_add_B(IntPtr ptr);

        //SCSI_CMD for passing byte array type parameter
        [DllImport(dllLocation, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "SCSI_CMD")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int SCSI_CMD(string Device_Name, bool R_W_falg, [In]byte[] CMD, Byte[] returnDataTmpx, int length);

        //SCSI_CMD for passing StringBuilder type parameter
        [DllImport(dllLocation, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "SCSI_CMD")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int SCSI_CMD(string Device_Name, bool R_W_falg, [In]byte[] CMD, [Out]System.Text.StringBuilder returnDataTmpx, int length);

        //SCSI_CMD for passing IntPtr type parameter
        [DllImport(dllLocation, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "SCSI_CMD")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int SCSI_CMD(string Device_Name, bool R_W_falg, IntPtr CMD, IntPtr returnDataTmpx, int length);

        [DllImport(@".\DLL\DllTest.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "A_B")]
        public static extern int A_B(int a, int b);

        /// <summary>
        /// Returns a bare pointer, and reading any data behind it is left to the caller.
        /// </summary>
        [DllImport(@".\DLL\DllTest.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "test")]
        public static extern IntPtr test();

        /// <summary>
        /// The array is passed as a pointer to its first element with no length, so the native side
        /// must already know how many values to read.
        /// </summary>
        [DllImport(@".\DLL\DllTest.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "ABCDE")]
        public static extern int ABCDE(Int32[] x);

        [DllImport(@".\DLL\DllTest.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "JustTest")]
        public static extern int JustTest();

        /// <summary>
        /// This binds the same export as the overload above. Under StdCall the callee removes its
        /// own arguments, so only the declaration that matches the native parameter list keeps the
        /// stack balanced.
        /// </summary>
        [DllImport(@".\DLL\DllTest.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "JustTest")]
        public static extern int JustTest(string devpath, byte[] cdb, byte transferType, byte[] data);

    #endregion

        public bool SendSpecialATACommand(UInt32 io_direction, Byte[] cdb_buffer, UInt32 cdb_length, Byte[] io_data_buffer, UInt32 io_data_length)
        {
            bool flag = false;
            if (io_direction == 0)
            {
            }
            else if (io_direction == 1)
            {
            }
            return flag;
        }
    }
}
