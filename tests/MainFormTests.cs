using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MelteRio;
using Xunit;

namespace Tests
{
    // The UFD MP Tool's main window as Program creates it, on the files it reads at start and on
    // device lists written here.
    [Collection("UFD_SIM_DEVICES")]
    public class MainFormTests
    {
        // A drive in ROM with a flash the NF data knows (TC58TEG6TCKTA00, 19nm TLC, flag 10h).
        const string Drive = "IC=4\nState=2\nFW=81\nNandID=98 DE 98 92 72 57\nInfo400=00 FF FF FF\nInfo410=00 F0 00 00\nSeed=7\n";
        const string Setting = "[ManufactoryOptions]\nsettingPwd=pw\noptiOptionIdx=1\n[USBPortMappingSetting]\nisEnableAutoDetect=1\n";
        const string FreeMapping = "[PortMappingUISetting]\nPortMappingMethod=0\nAssignPortNumbers=16\n";

        static string root = Application.StartupPath;
        static string devices;

        // Writes what the tool reads at start into its folder (UFD_Mptool.dat naming the test's
        // setting and port-mapping files, the NF data) and a device list with the given drives on
        // hub 1, ports 1.. ; returns the setting file.
        static string Setup(string[] drives, string setting = Setting, string mapping = FreeMapping, string dat = "")
        {
            string dir = Path.Combine(Path.GetTempPath(), "mainform-" + Guid.NewGuid().ToString("N"));
            StringBuilder list = new StringBuilder();
            for (int i = 0; i < drives.Length; i++)
            {
                Directory.CreateDirectory(Path.Combine(dir, "drives", "Drive" + (i + 1)));
                list.AppendFormat("[Drive{0}]\nHub=1\nPort={0}\nSerial=MF{1}\n{2}", i + 1, Guid.NewGuid().ToString("N").Substring(0, 8), drives[i]);
            }
            Directory.CreateDirectory(dir);
            devices = Path.Combine(dir, "devices.ini");
            File.WriteAllText(devices, list.ToString());
            Environment.SetEnvironmentVariable(Stubs.SimDrives.Variable, devices);

            File.WriteAllText(Path.Combine(root, "UFD_Mptool.dat"), "[MPToolConfig]\r\nLastMPSettingFile=MainFormTests.ini\r\nLastPortMappingSettingAbsoPath=0\r\n" +
                "LastPortMappingSettingFile=MainFormTestsPM.ini\r\nSortingSpeedLvl_TS19nmTLC=0\r\nVOLTAGE(HEX)=75h\r\n" + dat, Encoding.Unicode);
            File.WriteAllText(Path.Combine(root, "MainFormTests.ini"), setting);
            File.WriteAllText(Path.Combine(root, "MainFormTestsPM.ini"), mapping);
            string nf = Path.Combine(Path.GetDirectoryName(typeof(MainFormTests).Assembly.Location), "nf");
            Directory.CreateDirectory(Path.Combine(root, "nf"));
            foreach (string file in Directory.GetFiles(nf))
            {
                File.Copy(file, Path.Combine(root, "nf", Path.GetFileName(file)), true);
            }
            // the drive firmware the tool sends (blank, as the stand-in takes it), bin\<IC 4 real chip>
            Directory.CreateDirectory(Path.Combine(root, "bin", "1026"));
            foreach (string isp in new[] { "IdentifyISP", "MPISP_T19TLC", "SortingISP_T19TLC", "NormalISP_T19TLC", "OptimizeISP_T19TLC" })
            {
                File.WriteAllBytes(Path.Combine(root, "bin", "1026", isp + ".bin"), new byte[0]);
            }
            // an engineering log another test left open would be opened a second time
            CommonSetting.CommonSetting.enableEngineeringMode = true;
            Addon.LogSystem.CloseFile();
            CommonSetting.CommonSetting.enableEngineeringMode = false;
            return Path.Combine(root, "MainFormTests.ini");
        }

        // Runs the body on an STA thread with the main window created and shown as Program does.
        static void WithForm(Action<NormalMainForm> body)
        {
            Exception error = null;
            Thread t = new Thread(() =>
            {
                ThreadExceptionEventHandler h = (s, e) => { if (error == null) error = e.Exception; };
                Application.ThreadException += h;
                NormalMainForm form = null;
                try
                {
                    Directory.SetCurrentDirectory(root);
                    // Mono posts every BackgroundWorker report (poller, identifier, MP worker) to
                    // one control made on the first thread that used WinForms; make it on this one.
                    Control poster = new Control();
                    poster.CreateControl();
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, poster);
                    form = new NormalMainForm();
                    form.Show();
                    Application.DoEvents();
                    if (error == null) body(form);
                }
                catch (Exception e) { error = e; }
                finally
                {
                    if (form != null && !form.IsDisposed) form.Close();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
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

        static NormalMainForm.PortStateType State(NormalMainForm form, int port)
        {
            return Get<NormalMainForm.PortCtrl[]>(form, "arrayPortCtrl")[port].State;
        }

        static void Key(NormalMainForm form, Keys key)
        {
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(key) });
        }

        static bool PumpUntil(Func<bool> done, int ms = 60000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(20); }
            return done();
        }

        static void Detect(NormalMainForm form, int ports)
        {
            Get<Button>(form, "button_Detect").PerformClick();
            Assert.True(PumpUntil(() => Enumerable.Range(0, ports).All(i => State(form, i) == NormalMainForm.PortStateType.Ready)), "ports Ready: " + State(form, 0) + " " + form.portMsgArray[0].Text + " " + root);
        }

        static bool NoneSorting(NormalMainForm form)
        {
            return Enumerable.Range(0, 16).All(i => State(form, i) != NormalMainForm.PortStateType.Sorting);
        }

        static int Bins(NormalMainForm form)
        {
            return form.portBinArray.Sum(l => int.Parse(l.Text));
        }

        // The context menu as it pops up on the given port's button, then the item clicked.
        static void Menu(NormalMainForm form, int port, int item)
        {
            ContextMenu menu = Get<ContextMenu>(form, "cmPort");
            typeof(ContextMenu).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).First(f => f.FieldType == typeof(Control)).SetValue(menu, form.portButtonArray[port]);
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(menu, new object[] { EventArgs.Empty });
            Assert.True(menu.MenuItems[item].Enabled);
            menu.MenuItems[item].PerformClick();
        }

        [Fact]
        public void Start_Shows16PortsWithTheSettingLoaded()
        {
            Setup(new string[0], Setting + "[USBParameters]\nVID_HEX=ABCD\n");
            WithForm(form =>
            {
                Assert.Equal(Enumerable.Range(1, 16).Select(i => i.ToString("00")), form.portButtonArray.Select(b => b.Text));
                Assert.Equal(16, Get<GroupBox>(form, "groupBox1").Controls.OfType<Label>().Count(l => l.Name.StartsWith("TimeLabel")));
                Assert.Equal("UFD MP Tool", form.Text);
                Assert.Equal("ABCD", UISetting.USBOption.VID_HEX);
                Assert.Contains("Setting File: MainFormTests.ini", Get<RichTextBox>(form, "richTextBox_mp_info").Text);
                Assert.True(Get<Button>(form, "button_StartMP").Enabled);
            });
        }

        [Fact]
        public void Start_WithoutPortMappingFile_DisablesStart()
        {
            Setup(new string[0]);
            File.Delete(Path.Combine(root, "MainFormTestsPM.ini"));
            WithForm(form =>
            {
                Assert.False(Get<Button>(form, "button_StartMP").Enabled);
                Assert.Contains("Port Mapping INI dosen't exists.", Get<RichTextBox>(form, "richTextBox_mp_info").Text);
            });
        }

        [Fact]
        public void DetectButtonAndF5_ListDrivesOnTheirPorts()
        {
            Setup(new[] { Drive });
            WithForm(form =>
            {
                Detect(form, 1);
                Assert.Contains("TC58TEG6TCKTA00", form.portMsgArray[0].Text);
                Assert.Equal(NormalMainForm.PortStateType.Empty, State(form, 1));

                // a second drive plugged in: F5 lists both again
                File.AppendAllText(devices, "[Drive2]\nHub=1\nPort=2\nSerial=MF2" + Guid.NewGuid().ToString("N").Substring(0, 6) + "\n" + Drive);
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(devices), "drives", "Drive2"));
                Key(form, Keys.F5);
                Assert.True(PumpUntil(() => State(form, 1) == NormalMainForm.PortStateType.Ready));
                Assert.Equal(NormalMainForm.PortStateType.Ready, State(form, 0));
            });
        }

        [Fact]
        public void Detect_InPCBMode_ListsThroughTheListingFlow()
        {
            Setup(new[] { Drive }, Setting + "isEnablePCBMode=1\n");
            WithForm(form =>
            {
                Detect(form, 1);
                Assert.Contains("TC58TEG6TCKTA00", form.portMsgArray[0].Text);
            });
        }

        // Set assignment: logical port 1 is hub 1's port 2, logical port 2 its port 1.
        [Fact]
        public void Detect_WithSetAssignment_PutsEachDriveOnItsMappedPort()
        {
            Setup(new[] { Drive, Drive });
            DeviceIO.usb_hub_info[] hubs = null;
            DeviceIO.USB.EnumUsbHub(ref hubs);
            File.WriteAllText(Path.Combine(root, "MainFormTestsPM.ini"), "[PortMappingUISetting]\nPortMappingMethod=1\nAssignPortNumbers=2\n" +
                "LogicalPortHub00=" + hubs[1].devicePath + "\nLogicalPortPort00=2\nLogicalPortHub01=" + hubs[1].devicePath + "\nLogicalPortPort01=1\n");
            WithForm(form =>
            {
                Detect(form, 2);
                Assert.Equal(2, Get<NormalMainForm.PortCtrl[]>(form, "arrayPortCtrl")[0].DevInfo.devicePortId);
                Assert.Equal(1, Get<NormalMainForm.PortCtrl[]>(form, "arrayPortCtrl")[1].DevInfo.devicePortId);
            });
        }

        // Purpose assignment: hub 1 is board 1 (ports 1..4), and with the default ordering its
        // port 1 is the board's fourth slot.
        [Fact]
        public void Detect_WithPurposeAssignment_PutsTheDriveOnItsBoardSlot()
        {
            Setup(new[] { Drive }, Setting, "[PortMappingUISetting]\nPortMappingMethod=2\nAssignPortNumbers=16\n");
            WithForm(form =>
            {
                Get<Button>(form, "button_Detect").PerformClick();
                Assert.True(PumpUntil(() => State(form, 3) == NormalMainForm.PortStateType.Ready));
                Assert.Equal(NormalMainForm.PortStateType.Empty, State(form, 0));
            });
        }

        [Fact]
        public void StartButtonAndSpace_RunMPOnReadyPortsToTheirResult()
        {
            Setup(new[] { Drive, Drive });
            WithForm(form =>
            {
                Detect(form, 2);
                Key(form, Keys.Space);
                Assert.Equal(NormalMainForm.PortStateType.Sorting, State(form, 0));
                Assert.True(PumpUntil(() => form.portTimeArray[0].Text.StartsWith("00:00:")), "time label runs");
                Assert.True(PumpUntil(() => NoneSorting(form), 180000), "MP ends");
                Assert.Equal(2, Bins(form));
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(NormalMainForm.PortStateType.Done, State(form, i));
                    Assert.True(UISetting.SortingResultUI.FontColorPass == form.portMsgArray[i].ForeColor, form.portMsgArray[i].Text);
                }
            });
        }

        [Fact]
        public void StartButton_WithNoReadyPort_StartsNothing()
        {
            Setup(new string[0]);
            WithForm(form =>
            {
                Get<Button>(form, "button_StartMP").PerformClick();
                Assert.True(NoneSorting(form));
                Assert.True(Get<Button>(form, "button_Detect").Enabled);
                Assert.True(Get<Button>(form, "button_Setting").Enabled);
            });
        }

        [Fact]
        public void PortMenu_RefreshesStartsAndStopsOnePort()
        {
            Setup(new[] { Drive, Drive });
            WithForm(form =>
            {
                Detect(form, 2);
                Menu(form, 1, 0);
                Assert.True(PumpUntil(() => State(form, 1) == NormalMainForm.PortStateType.Ready));

                Menu(form, 0, 1);
                Assert.Equal(NormalMainForm.PortStateType.Sorting, State(form, 0));
                Assert.Equal(NormalMainForm.PortStateType.Ready, State(form, 1));
                Menu(form, 0, 2);
                Assert.True(PumpUntil(() => State(form, 0) == NormalMainForm.PortStateType.Done));
                Assert.Equal(NormalMainForm.PortStateType.Ready, State(form, 1));
            });
        }

        [Fact]
        public void StopButton_StopsRunningPorts()
        {
            Setup(new[] { Drive, Drive });
            WithForm(form =>
            {
                Detect(form, 2);
                Get<Button>(form, "button_StartMP").PerformClick();
                Get<Button>(form, "button_StopMP").PerformClick();
                Assert.True(PumpUntil(() => NoneSorting(form), 30000));
                Assert.Equal(UISetting.SortingResultUI.FontColorFail.ToArgb(), form.portMsgArray[0].ForeColor.ToArgb());
            });
        }

        [Fact]
        public void DriveRemovedDuringMP_FreesItsPort()
        {
            Setup(new[] { Drive });
            WithForm(form =>
            {
                Detect(form, 1);
                Get<Button>(form, "button_StartMP").PerformClick();
                File.WriteAllText(devices, File.ReadAllText(devices) + "Plugged=0\n");
                RentaLix.DevicePoller.DeviceRemoval();
                Assert.True(PumpUntil(() => State(form, 0) == NormalMainForm.PortStateType.Empty));
                Assert.Equal("01", form.portButtonArray[0].Text);
            });
        }

        [Fact]
        public void SettingButton_PasswordOpensTheSettingForm_WrongOneReadOnly()
        {
            Setup(new string[0]);
            WithForm(form =>
            {
                foreach (string pwd in new[] { "pw", "wrong" })
                {
                    Get<Button>(form, "button_Setting").PerformClick();
                    FormUIEnterPwd enter = Application.OpenForms.OfType<FormUIEnterPwd>().Single();
                    Get<TextBox>(enter, "textBox_enterPwd").Text = pwd;
                    // the wrong password's message box is closed as soon as it shows
                    System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 200 };
                    close.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Password Error!").ToArray()) f.Close(); };
                    close.Start();
                    Get<Button>(enter, "button_Confirm").PerformClick();
                    close.Stop();
                    FormUISetting setting = Application.OpenForms.OfType<FormUISetting>().Single();
                    Assert.Equal(pwd == "pw", setting.isPwdCorrect);
                    setting.Dispose();
                }
            });
        }

        [Fact]
        public void LanguageButtons_SwitchTheTexts()
        {
            Setup(new string[0]);
            WithForm(form =>
            {
                Get<RadioButton>(form, "rd_Chinese_TW").Checked = true;
                Assert.Equal("設定", Get<Button>(form, "button_Setting").Text);
                Assert.Equal(1, UISetting.SortingResultUI.CurrLanguage);
                Get<RadioButton>(form, "rd_Chinese_Cn").Checked = true;
                Assert.Equal("设置", Get<Button>(form, "button_Setting").Text);
                Get<RadioButton>(form, "rd_English").Checked = true;
                Assert.Equal("Setting", Get<Button>(form, "button_Setting").Text);
                Assert.Equal("UFD MP Tool", form.Text);
            });
        }

        [Fact]
        public void DiskFilterButton_InstallsAndRemovesTheDriver()
        {
            Setup(new string[0]);
            WithForm(form =>
            {
                Button button = Get<Button>(form, "button_DiskFilterStatus");
                bool installed = DFControl.GetDFDStatus();
                button.PerformClick();
                Assert.Equal(!installed, DFControl.GetDFDStatus());
                Assert.Equal(!installed, button.Text.Contains("ON"));
                button.PerformClick();
                Assert.Equal(installed, DFControl.GetDFDStatus());
            });
        }

        [Fact]
        public void EngineeringMode_Port1OpensNFTestAndLogs()
        {
            Setup(new[] { Drive }, Setting, FreeMapping, "Chopper=50\r\n");
            WithForm(form =>
            {
                Assert.True(File.Exists(Addon.LogSystem.fname));
                Detect(form, 1);
                form.portButtonArray[0].PerformClick();
                Assert.Equal("TC58TEG6TCKTA00", Application.OpenForms.OfType<FormEngineer_NFTest>().Single().NFCFG.partNumber);
            });
            CommonSetting.CommonSetting.enableEngineeringMode = false;
        }

        [Fact]
        public void Closing_StopsTheWorkersAndAppendsTheLanguage()
        {
            string setting = Setup(new[] { Drive });
            WithForm(form =>
            {
                Detect(form, 1);
                Get<Button>(form, "button_StartMP").PerformClick();
                System.ComponentModel.BackgroundWorker worker = Get<System.ComponentModel.BackgroundWorker>(Get<NormalMainForm.PortCtrl[]>(form, "arrayPortCtrl")[0].DGFlowWorker, "bw");
                form.Close();
                Assert.True(worker.CancellationPending);
            });
            Assert.EndsWith("[CurrLanguage]" + Environment.NewLine + "CurrLanguage=0" + Environment.NewLine, File.ReadAllText(setting));
        }
    }
}
