using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Addon;
using NandFlashDB;
using QS_Recovery_Tool;
using Xunit;

namespace Tests
{
    // The QS Recovery Tool's jobs through Form1 as Program builds it, on device lists written here.
    [Collection("UFD_SIM_DEVICES")]
    public class QSRecoveryToolTests
    {
        const string QS1105 = "IC=4\nState=3\nMPVersion=1105\n";
        const string QS1302 = "IC=5\nState=3\nMPVersion=1301\nNandID=98 D7 94 32 76 56\n";      // flag 20h
        const string Unsupported = "IC=5\nState=3\nMPVersion=1200\nNandID=98 D7 94 32 76 56\n";
        const string InRom = "IC=5\nState=2\nMPVersion=1303\nNandID=98 D7 94 32 76 56\n";

        // Writes a device list (drives on hub 1, ports 1..n) and points UFD_SIM_DEVICES at it.
        static string Devices(params string[] drives)
        {
            string dir = Path.Combine(Path.GetTempPath(), "qsrt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string list = "";
            for (int i = 0; i < drives.Length; i++)
                list += string.Format("[Drive{0}]\nHub=1\nPort={0}\nSerial=QS{0}\n{1}", i + 1, drives[i]);
            File.WriteAllText(Path.Combine(dir, "devices.ini"), list);
            Environment.SetEnvironmentVariable(Stubs.SimDrives.Variable, Path.Combine(dir, "devices.ini"));
            return dir;
        }

        // Runs the test body on an STA thread with Form1 created and shown as Program does (Load runs),
        // started in the program's folder unless another is given.
        static void WithForm(Action<Form1> body, string folder = null)
        {
            Exception error = null;
            Thread t = new Thread(() =>
            {
                ThreadExceptionEventHandler h = (s, e) => { if (error == null) error = e.Exception; };
                Application.ThreadException += h;
                Form1 form = null;
                try
                {
                    Directory.SetCurrentDirectory(folder ?? Application.StartupPath);
                    form = new Form1();
                    form.Show();
                    Application.DoEvents();
                    if (error == null) body(form);
                }
                catch (Exception e) { error = e; }
                finally
                {
                    if (form != null) { form.Close(); form.Dispose(); }
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ErrorForm || f is ErrorForm_NotSupport).ToArray()) f.Dispose();
                    Application.ThreadException -= h;
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        static bool PumpUntil(Func<bool> done, int ms = 30000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(20); }
            return done();
        }

        static string[] Items(Form1 form)
        {
            return Get<ComboBox>(form, "comboBox_DiskDrive").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        // Started from the program's folder, or from another one (a shortcut's): the data goes to the
        // working folder and the flash list is read back from there.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Start_UnpacksDataAndListsQSDrives(bool fromOtherFolder)
        {
            string dir = Devices(QS1105, "IC=4\nState=3\nInfo0=09 0C\n");   // the second is no QS drive
            string workFolder = fromOtherFolder ? dir : Application.StartupPath;
            WithForm(form =>
            {
                Assert.True(File.Exists(Path.Combine(workFolder, "DLL", "SCSI.dll")));
                Assert.True(File.Exists(Path.Combine(workFolder, "DLL", "driver", "x64", "diskfilter.sys")));
                NandFlashCfgManager db = Get<NandFlashCfgManager>(form, "NFCfgDB");
                Assert.NotEmpty(db.gNfCfgDB);
                Assert.Equal(Directory.GetFiles(Path.Combine(workFolder, "nf")).Length, db.gNfCfgDB.Count);
                Assert.All(db.gNfCfgDB, c => Assert.True(c.vendor != "Unknown" && c.ceCount == 1 && c.id[0] == 6));
                string folder = Path.Combine(dir, "drives", "Drive1") + Path.DirectorySeparatorChar;
                Assert.Equal(new[] { folder + "     (Pendrive Device)" }, Items(form));
                Assert.True(Get<Button>(form, "button_StartRecovery").Enabled);
            }, workFolder);
        }

        [Fact]
        public void Start_NoDrive_NoDeviceDetected()
        {
            Devices();
            WithForm(form =>
            {
                Assert.Equal(new[] { "No Device Detected!" }, Items(form));
                Assert.False(Get<Button>(form, "button_StartRecovery").Enabled);
            });
        }

        [Fact]
        public void ScanButton_ScansAgain()
        {
            Devices();
            WithForm(form =>
            {
                Devices(QS1105, QS1302);
                Click(form, "button_scanDevice_Click");
                Assert.Equal(2, Items(form).Count(s => s.EndsWith("(Pendrive Device)")));
                Assert.True(Get<Button>(form, "button_StartRecovery").Enabled);
            });
        }

        [Fact]
        public void StartRecovery_RunsPackageProgram_HidesAndShowsWindow()
        {
            Devices(QS1302);
            WithForm(form =>
            {
                List<bool> visible = new List<bool>();
                form.VisibleChanged += (s, e) => visible.Add(form.Visible);
                Click(form, "button_StartRecovery_Click");
                Assert.True(PumpUntil(() => visible.Count >= 2), "window hidden and shown again");
                Assert.Equal(new[] { false, true }, visible);
                Assert.Equal(2, Get<byte>(form, "execToolVersion"));             // EXEC_TOOL_PACKAGE_1302
                Process recovery = Get<Process>(form, "recovery");
                Assert.Equal("QSRecovery.exe", Path.GetFileName(recovery.StartInfo.FileName));
                Assert.Equal(0, recovery.ExitCode);                              // found its package beside it
                Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), "QS Recovery")));
            });
        }

        // Starts recovery on the listed drive, waits for the error form, presses its OK.
        static void ErrorFormShownAndOK<TForm>(Form1 form) where TForm : Form
        {
            Click(form, "button_StartRecovery_Click");
            TForm err = null;
            Assert.True(PumpUntil(() => (err = Application.OpenForms.OfType<TForm>().FirstOrDefault()) != null
                && Get<Button>(err, "button_Confirm").Enabled), typeof(TForm).Name + " shown");
            Assert.False(form.Visible);
            Assert.StartsWith("Recovery Fail!", Get<Label>(err, "label_PortMsg00").Text);
            Click(err, "button_Confirm_Click");
            Application.DoEvents();
            Assert.True(form.Visible);
            Assert.Empty(Application.OpenForms.OfType<TForm>());
        }

        [Fact]
        public void StartRecovery_UnsupportedDrive_ShowsNotSupportForm()
        {
            Devices(Unsupported);
            WithForm(form => ErrorFormShownAndOK<ErrorForm_NotSupport>(form));
        }

        [Fact]
        public void StartRecovery_FirmwareTooOld_ShowsErrorForm()
        {
            Devices(InRom);
            WithForm(form => ErrorFormShownAndOK<ErrorForm>(form));
        }

        [Fact]
        public void StartRecovery_DriveGoneSinceScan_ShowsErrorForm()
        {
            Devices(QS1302);
            WithForm(form =>
            {
                Devices();
                ErrorFormShownAndOK<ErrorForm>(form);
                Assert.Equal("", Get<Process>(form, "recovery").StartInfo.FileName);   // nothing started
            });
        }

        [Fact]
        public void Close_DeletesNfFolder()
        {
            Devices(QS1105);
            WithForm(form =>
            {
                Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "nf")));
                form.Close();
                Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "nf")));
            });
        }

        // GetExecRecoveryToolVersion: state, controller, version and the flash's operation flag.
        [Theory]
        [InlineData(2, 5, 1303, 0x20, 144)]     // not running its FTL: firmware too old
        [InlineData(3, 4, 1099, -1, 153)]       // S1004 below 11.00: not supported
        [InlineData(3, 4, 1100, -1, 0)]         // S1004: package 1105, no flash lookup
        [InlineData(3, 5, 1105, -1, 144)]       // flash not in the NF data
        [InlineData(3, 5, 1099, 0x20, 153)]
        [InlineData(3, 5, 1105, 0x10, 3)]       // 1100..1105: ENABLE_SN → 1303
        [InlineData(3, 5, 1100, 0x21, 0)]       //             CLEAR_ON_SN → 1105
        [InlineData(3, 5, 1105, 0x22, 153)]     //             CLEAR_ON_LOCKED_SN not accepted
        [InlineData(3, 5, 1300, 0x22, 3)]       // 1300/1301
        [InlineData(3, 5, 1301, 0x20, 2)]       //             DISABLE_SN → 1302
        [InlineData(3, 5, 1302, 0x21, 3)]       // 1302
        [InlineData(3, 5, 1302, 0x20, 2)]
        [InlineData(3, 5, 1303, 0x20, 3)]       // 1303: every flag → 1303
        [InlineData(3, 5, 1303, 0x30, 153)]     //        unknown flag
        [InlineData(3, 5, 1200, 0x20, 153)]     // 1106..1299
        public void PackageChoice(int state, int ic, int version, int opFlag, int expected)
        {
            byte[] id = { 0x98, 0xD7, 0x94, 0x32, 0x76, 0x56 };
            NandFlashCfgManager db = new NandFlashCfgManager();
            if (opFlag >= 0)
            {
                NandFlashCfg nf = new NandFlashCfg { operationFlag = (byte)opFlag };
                nf.id[0] = 6;
                id.CopyTo(nf.id, 1);
                db.gNfCfgDB.Add(nf);
            }
            byte[] info = new byte[512];
            info[3] = (byte)ic;
            info[14] = (byte)state;
            info[65] = (byte)((version / 100) >> 8);
            info[66] = (byte)(version / 100);
            info[87] = (byte)(version % 100);
            info[73] = 6;
            id.CopyTo(info, 74);
            Form1 form = new Form1();
            form.GetType().GetField("NFCfgDB", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, db);
            Call(form, "GetExecRecoveryToolVersion", info);
            Assert.Equal(expected, Get<byte>(form, "execToolVersion"));
            form.Dispose();
        }

        // IniFileReader over the native GetPrivateProfileString, as the NF database reads its files.
        static string IniFile(string text, Encoding enc)
        {
            string path = Path.Combine(Path.GetTempPath(), "qsrt-" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(path, text, enc);
            return path;
        }

        [Fact]
        public void Ini_MissingKey()
        {
            IniFileReader ini = new IniFileReader(IniFile("[NandFlash]\r\nVendor=Toshiba\r\n", new UTF8Encoding(false)));
            Assert.Equal("", ini.GetString("NandFlash", "PartNumber"));
            Assert.Equal("", ini.GetString("Other", "Vendor"));
            Assert.Equal(0, ini.GetUInt8("NandFlash", "OperationFlag"));
            Assert.Equal(7u, ini.GetUInt32("NandFlash", "PageSize", 7));
            Assert.Null(ini.GetUInt8Array("NandFlash", "ID"));
        }

        [Fact]
        public void Ini_HexValues_CaseAndSpacesIgnored_BackslashPath()
        {
            string path = IniFile("; NF data\n[NandFlash]\n  operationflag = 21h \nID=6,98h,D7h,94h,32h,76h,56h\nBlkNumPerDie=4100\n", new UTF8Encoding(false));
            IniFileReader ini = new IniFileReader(path.Replace('/', '\\'));
            Assert.Equal(0x21, ini.GetUInt8("nandflash", "OperationFlag"));
            Assert.Equal(new byte[] { 6, 0x98, 0xD7, 0x94, 0x32, 0x76, 0x56 }, ini.GetUInt8Array("NandFlash", "ID"));
            Assert.Equal(4100u, ini.GetUInt32("NandFlash", "BlkNumPerDie"));
        }

        [Fact]
        public void Ini_Utf16FileWithBom_ReadAndWritten()
        {
            string path = IniFile("[MPToolConfig]\r\nFormTitle=UFD 工具\r\nICVER=5\r\n", Encoding.Unicode);
            IniFileReader ini = new IniFileReader(path);
            Assert.Equal("UFD 工具", ini.GetString("MPToolConfig", "FormTitle"));
            ini.SetString("MPToolConfig", "ICVER", "6");
            ini.SetString("MPToolConfig", "Chopper", "0");
            ini.SetString("Other", "Key", "v");
            Assert.Equal("6", ini.GetString("MPToolConfig", "ICVER"));
            Assert.Equal("[MPToolConfig]\r\nFormTitle=UFD 工具\r\nICVER=6\r\nChopper=0\r\n[Other]\r\nKey=v\r\n",
                File.ReadAllText(path, Encoding.Unicode));
            Assert.Equal(new byte[] { 0xFF, 0xFE }, File.ReadAllBytes(path).Take(2));
        }
    }
}
