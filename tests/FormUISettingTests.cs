using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MelteRio;
using UISetting;
using Xunit;

namespace Tests
{
    // The settings form as the main window opens it: Setting button, password, FormUISetting.
    // The main window reads UFD_Mptool.dat from the program folder; each test writes its own and
    // puts the original back afterwards.
    [Collection("UFD_SIM_DEVICES")]
    public class FormUISettingTests : IDisposable
    {
        readonly string app = Application.StartupPath;
        readonly string dir = Path.Combine(Path.GetTempPath(), "uisetting-" + Guid.NewGuid().ToString("N"));
        readonly string setting, portMap, devices, mpDat;
        readonly byte[] mpDatBackup;
        NormalMainForm main;
        public List<string> Boxes = new List<string>();

        public FormUISettingTests()
        {
            Directory.CreateDirectory(dir);
            setting = Path.Combine(app, "h6-setting.ini");
            portMap = Path.Combine(app, "h6-portmap.ini");
            devices = Path.Combine(dir, "devices.ini");
            mpDat = Path.Combine(app, "UFD_Mptool.dat");
            mpDatBackup = File.Exists(mpDat) ? File.ReadAllBytes(mpDat) : null;
            Plug();
            Environment.SetEnvironmentVariable(Stubs.SimDrives.Variable, devices);
            ManufactureOption.InitialOption();
            USBOption.InitialOption();
            USBPortMappingOption.InitialOption();
            ManufactureTableSetting.InitialOption();
            SortingResultUI.InitialOption();
            NandFlashBinSetting.InitialOption();
            ManufactureOption.settingPwd = "Pw1";
            USBPortMappingOption.isEnableAutoDetect = false;
            OperateINIFile.SaveMainClass2INI(setting);
            OperateINIFile.SavePortMappingClass2INI(portMap);
            File.WriteAllText(mpDat, "[MPToolConfig]\r\nLastMPSettingFile=h6-setting.ini\r\nLastPortMappingSettingAbsoPath=0\r\n" +
                "LastPortMappingSettingFile=h6-portmap.ini\r\n", Encoding.Unicode);
            File.Delete(Path.Combine(app, "PortMapping.ini"));
        }

        public void Dispose()
        {
            if (mpDatBackup != null) File.WriteAllBytes(mpDat, mpDatBackup);
            else File.Delete(mpDat);
            File.Delete(setting);
            File.Delete(portMap);
            Directory.Delete(dir, true);
        }

        // Simulated drives on hub 1, ports 1 and 2; the listed ports are plugged.
        void Plug(params int[] ports)
        {
            string list = "";
            for (int p = 1; p <= 2; p++)
                list += string.Format("[Drive{0}]\nHub=1\nPort={0}\nSerial=PM{0}\nPlugged={1}\n", p, ports.Contains(p) ? 1 : 0);
            File.WriteAllText(devices, list);
        }

        static T C<T>(object form, string name)
        {
            for (Type t = form.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(form);
            }
        }

        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        // Runs the test body on an STA thread with the main window open; message boxes are
        // answered with OK and their texts collected in Boxes.
        void Run(Action body)
        {
            Exception error = null;
            Thread t = new Thread(() =>
            {
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            Boxes.Add(C<string>(f, "msgbox_text"));
                            f.Close();
                        }
                };
                closer.Start();
                try
                {
                    main = new NormalMainForm();
                    main.Show();
                    body();
                }
                catch (Exception e) { error = e; }
                finally
                {
                    closer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw new Exception("in STA thread", error);
        }

        static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(done(), string.Join("|", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Text)) + " info=" + Application.OpenForms.OfType<FormUISetting>().Select(f => C<TextBox>(f, "textBox_PortMappingMainInfo").Text).FirstOrDefault());
        }

        // Main window: Setting, then the password form.
        FormUISetting Open(string pwd)
        {
            C<Button>(main, "button_Setting").PerformClick();
            Form enter = Application.OpenForms.OfType<FormUIEnterPwd>().Single();
            C<TextBox>(enter, "textBox_enterPwd").Text = pwd;
            C<Button>(enter, "button_Confirm").PerformClick();
            Pump(() => Application.OpenForms.OfType<FormUISetting>().Any());
            return Application.OpenForms.OfType<FormUISetting>().Single();
        }

        // Answers the next file dialog of the form with the given file.
        static void AnswerFileDialog(FileDialog dialog, string file)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form f = C<Form>(dialog, "form");
                if (f == null || !f.Visible) return;
                t.Stop();
                C<ComboBox>(dialog, "fileNameComboBox").Text = file;
                C<Button>(dialog, "openSaveButton").PerformClick();
            };
            t.Start();
        }

        // The settings tab a control sits on must be the one shown for its buttons to click.
        static void Tab(FormUISetting f, string page)
        {
            C<TabControl>(f, "tabControl1").SelectedTab = C<TabPage>(f, page);
        }

        string MainInfo()
        {
            return C<RichTextBox>(main, "richTextBox_mp_info").Text;
        }

        [Fact]
        public void RightPasswordShowsTheCurrentSettings()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                Assert.Equal("USB DISK", C<TextBox>(f, "textBox_DiskLabel").Text);
                Assert.True(C<TextBox>(f, "textBox_DiskLabel").Enabled);
                Assert.True(C<Button>(f, "button_UISettingSave").Enabled);
            });
        }

        [Fact]
        public void WrongPasswordShowsTheSameSettingsReadOnly()
        {
            Run(() =>
            {
                FormUISetting f = Open("pw1");
                Assert.Single(Boxes);
                Assert.Equal("USB DISK", C<TextBox>(f, "textBox_DiskLabel").Text);
                foreach (string name in new[] { "textBox_DiskLabel", "comboBox_ECCLimit", "textBox_DescVID", "textBox_SNBegin",
                    "comboBox_PortMappingMethod", "button_AutoAssignPort", "textBox_MFCCName00", "tbUIMsg0", "lbBgPass",
                    "button_UISettingSave", "button_UISettingSaveAs", "button_UISettingLoad", "button_ModifyPassword", "button_DFDInstallRemove" })
                    Assert.False(C<Control>(f, name).Enabled, name);
                Assert.True(C<Button>(f, "button_UISettingCancel").Enabled);
            });
        }

        [Fact]
        public void SaveWritesTheFilesAndTheMainWindowShowsThem()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<TextBox>(f, "textBox_DiskLabel").Text = "LINE 7";
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Empty(Boxes);
                Assert.False(f.Visible);
                Assert.Contains("diskLabel=LINE 7", File.ReadAllText(setting));
                Assert.Contains("Format: Enable (LINE 7)", MainInfo());
                Assert.Contains("LastMPSettingFile=h6-setting.ini", File.ReadAllText(mpDat, Encoding.Unicode));
                Assert.Contains("[PortMappingUISetting]", File.ReadAllText(portMap));
            });
        }

        [Fact]
        public void SaveRefusesABadEntryWithItsMessage()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<TextBox>(f, "textBox_DiskLabel").Text = "LINE 7";
                C<TextBox>(f, "textBox_DescVID").Text = "";
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Contains(Boxes, b => b.Contains("VID is Empty"));
                Assert.True(f.Visible);
                Assert.DoesNotContain("LINE 7", File.ReadAllText(setting));
            });
        }

        [Fact]
        public void SaveAsWritesTheChosenFileAndLoadFillsTheForm()
        {
            string other = Path.Combine(dir, "other.ini");
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<TextBox>(f, "textBox_DiskLabel").Text = "SAVED AS";
                AnswerFileDialog(C<SaveFileDialog>(f, "saveFileDialog1"), other);
                C<Button>(f, "button_UISettingSaveAs").PerformClick();
                Assert.Contains("diskLabel=SAVED AS", File.ReadAllText(other));
                Assert.Contains("other.ini", MainInfo());

                ManufactureOption.diskLabel = "X";
                f = Open("Pw1");
                C<TextBox>(f, "textBox_DiskLabel").Text = "";
                AnswerFileDialog(C<OpenFileDialog>(f, "openFileDialog1"), other);
                C<Button>(f, "button_UISettingLoad").PerformClick();
                Assert.Equal("SAVED AS", C<TextBox>(f, "textBox_DiskLabel").Text);
            });
        }

        [Fact]
        public void CancelClosesWithoutWriting()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<TextBox>(f, "textBox_DiskLabel").Text = "LINE 7";
                C<Button>(f, "button_UISettingCancel").PerformClick();
                Assert.True(f.IsDisposed);
                Assert.DoesNotContain("LINE 7", File.ReadAllText(setting));
                Assert.Equal("USB DISK", ManufactureOption.diskLabel);
            });
        }

        // Automatic assignment fills logical ports in order, one drive plugged and removed at a
        // time; a port already assigned is refused; the finished map is saved at once.
        [Fact]
        public void AutomaticPortMappingFollowsThePluggingOrder()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                Tab(f, "tabPage_PM");
                TextBox info = C<TextBox>(f, "textBox_PortMappingMainInfo");
                C<ComboBox>(f, "comboBox_PortMappingMethod").SelectedIndex = 1;
                C<ComboBox>(f, "comboBox_AssignPortNumbers").SelectedIndex = 1;
                C<Button>(f, "button_AutoAssignPort").PerformClick();
                Assert.Equal("-1", USBPortMappingOption.assignPortHubNumber[0]);
                Plug(2);
                Pump(() => info.Text == "Please Remove USB Device.");
                Plug();
                Pump(() => info.Text.StartsWith("Please Insert USB Device For Next Port"));
                Plug(2);
                Pump(() => info.Text.StartsWith("The port was assignd"));
                Plug();
                Pump(() => info.Text.StartsWith("Please Insert USB Device For Next Port"));
                Plug(1);
                Pump(() => info.Text.StartsWith("Port Mapping Assignment Done!"));
                Assert.Equal(new[] { 2, 1 }, USBPortMappingOption.assignPortPortNumber.Take(2));
                Assert.Equal("Logical Port 01 Hub:1 Port:2", C<CheckedListBox>(f, "checkedListBox_PortMappingList").Items[0]);
                Assert.Contains("LogicalPortPort00=2", File.ReadAllText(portMap));
            });
        }

        [Fact]
        public void ManualPortMappingFillsTheChosenLogicalPort()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                Tab(f, "tabPage_PM");
                TextBox info = C<TextBox>(f, "textBox_PortMappingMainInfo");
                CheckedListBox list = C<CheckedListBox>(f, "checkedListBox_PortMappingList");
                C<ComboBox>(f, "comboBox_PortMappingMethod").SelectedIndex = 1;
                C<ComboBox>(f, "comboBox_AssignPortNumbers").SelectedIndex = 0;
                C<Button>(f, "button_ManualAssignPort").PerformClick();
                Pump(() => info.Text.StartsWith("Please Select A Logic Port"));
                list.SelectedIndex = 5;
                Pump(() => info.Text == "Please Insert USB Device For Port Mapping.");
                Plug(1);
                Pump(() => info.Text.StartsWith("Port Mapping Assignment Done!"));
                Assert.Equal(1, USBPortMappingOption.assignPortPortNumber[5]);
                Assert.Equal("-1", USBPortMappingOption.assignPortHubNumber[0]);
            });
        }

        [Fact]
        public void LoadingAPortMappingFileFillsTheMap()
        {
            string pm = Path.Combine(dir, "pm.ini");
            File.WriteAllText(pm, "[PortMappingUISetting]\nPortMappingMethod=1\nAssignPortNumbers=1\nLogicalPortHub00=HUBPATH\nLogicalPortPort00=3\n" +
                string.Concat(Enumerable.Range(1, 15).Select(i => string.Format("LogicalPortHub{0:D2}=-1\n", i))));
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                Tab(f, "tabPage_PM");
                C<ComboBox>(f, "comboBox_PortMappingMethod").SelectedIndex = 1;
                AnswerFileDialog(C<OpenFileDialog>(f, "openFileDialog1"), pm);
                C<Button>(f, "button_LoadPortMappingINI").PerformClick();
                Assert.Equal("HUBPATH", USBPortMappingOption.assignPortHubNumber[0]);
                Assert.Equal(3, USBPortMappingOption.assignPortPortNumber[0]);
                Assert.Equal("Logical Port 01 OK!", C<CheckedListBox>(f, "checkedListBox_PortMappingList").Items[0]);
                Assert.Equal(pm, CommonSetting.CommonSetting.settingPortMappingFilePath);
            });
        }

        [Fact]
        public void BinSetupChangesTheBinCapacities()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<RadioButton>(f, "radioButton_SectorSetupBinCap").Checked = true;
                C<Button>(f, "button_ExecBinUISetup").PerformClick();
                UIBinSetup bin = Application.OpenForms.OfType<UIBinSetup>().Single();
                C<TextBox[]>(bin, "textBox_BinCapacity")[1].Text = "x";
                C<Button>(bin, "button_OK").PerformClick();
                Assert.Contains(Boxes, b => b.Contains("Bin 1"));
                C<TextBox[]>(bin, "textBox_BinCapacity")[1].Text = "3900";
                C<Button>(bin, "button_OK").PerformClick();
                Assert.Equal(3900, NandFlashBinSetting.binCapacity[1]);
            });
        }

        [Fact]
        public void ChangingThePasswordNeedsTheOldOne()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<Button>(f, "button_ModifyPassword").PerformClick();
                Form_SettingPwd pwd = Application.OpenForms.OfType<Form_SettingPwd>().Single();
                C<TextBox>(pwd, "textBox_NewPwd").Text = "New2";
                C<TextBox>(pwd, "textBox_ConfirmPwd").Text = "New2";
                C<TextBox>(pwd, "textBox_OldPwd").Text = "wrong";
                C<Button>(pwd, "button_Confirm").PerformClick();
                Assert.Equal("Pw1", ManufactureOption.settingPwd);
                C<TextBox>(pwd, "textBox_OldPwd").Text = "Pw1";
                C<Button>(pwd, "button_Confirm").PerformClick();
                Assert.Equal("New2", ManufactureOption.settingPwd);
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Contains("settingPwd=New2", File.ReadAllText(setting));
            });
        }

        [Fact]
        public void EngineeringNFSetupOverridesTheBlockCount()
        {
            CommonSetting.CommonSetting.enableEngineeringMode = true;
            try
            {
                Run(() =>
                {
                    FormUISetting f = Open("Pw1");
                    Assert.True(C<Button>(f, "button_EnableNFSetupForm").Visible);
                    C<Button>(f, "button_EnableNFSetupForm").PerformClick();
                    FormEngineer_NFSetup nf = Application.OpenForms.OfType<FormEngineer_NFSetup>().Single();
                    C<TextBox>(nf, "textBox_BlkNumber").Text = "512";
                    C<TextBox>(nf, "textBox_DelBlk").Text = "3,7";
                    C<Button>(nf, "button_OK").PerformClick();
                    Assert.Equal(512, CommonSetting.Engineer_NFSetup.blkNumber);
                    Assert.Equal(new[] { 3, 7 }, CommonSetting.Engineer_NFSetup.delBlkIdxList);
                });
            }
            finally
            {
                CommonSetting.CommonSetting.enableEngineeringMode = false;
                CommonSetting.Engineer_NFSetup.blkNumber = 0;
                CommonSetting.Engineer_NFSetup.delBlkIdxList.Clear();
            }
        }

        [Fact]
        public void PreloadFolderIsRequiredWhenPreloadIsOn()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<CheckBox>(f, "checkBox_Preload").Checked = true;
                Assert.True(C<Button>(f, "button_MF_Preload").Enabled);
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Contains(Boxes, b => b.Contains("Preload Path is Empty"));
                C<TextBox>(f, "textBox_PreloadPath").Text = dir;
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Contains("preloadPath=" + dir, File.ReadAllText(setting));
            });
        }

        [Fact]
        public void DiskFilterDriverInstallAndRemove()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                Button b = C<Button>(f, "button_DFDInstallRemove");
                Assert.Equal("Install Driver", b.Text);
                b.PerformClick();
                Assert.Equal("Remove Driver", b.Text);
                Assert.Contains("Driver Status: OK", C<Label>(f, "label_DFDStatus").Text);
                b.PerformClick();
                Assert.Equal("Install Driver", b.Text);
            });
        }

        // The preview follows the step messages, pass or fail, and the chosen colours; Save keeps
        // the colours.
        [Fact]
        public void ResultColoursAndPreview()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                Label preview = C<Label>(f, "ViewMsgLable00");
                C<Label>(f, "lbBgFail").BackColor = System.Drawing.Color.Orange;
                C<TextBox>(f, "tbUIMsg1").Text = "HLF BAD";
                C<CheckBox>(f, "cbHLFormat00").Checked = true;
                C<RadioButton>(f, "radioButton2").Checked = true;
                Assert.StartsWith("HLF BAD", preview.Text);
                Assert.Equal(System.Drawing.Color.Orange.ToArgb(), preview.BackColor.ToArgb());
                C<RadioButton>(f, "radioButton1").Checked = true;
                Assert.Equal(SortingResultUI.LableBgColorPass.ToArgb(), preview.BackColor.ToArgb());
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Equal(System.Drawing.Color.Orange.ToArgb(), SortingResultUI.LableBgColorFail.ToArgb());
            });
        }

        [Fact]
        public void ManufactureTableColumnsCountTheBytesLeft()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<CheckBox>(f, "checkBox_IsEnableMFCC04").Checked = true;
                C<TextBox>(f, "textBox_MFCCName04").Text = "Lot";
                C<ComboBox>(f, "comboBox_MFCCLen04").SelectedIndex = 200;
                C<CheckBox>(f, "checkBox_IsEnableMFCC05").Checked = true;
                C<ComboBox>(f, "comboBox_MFCCLen05").SelectedIndex = 100;
                Assert.Equal(System.Drawing.Color.Red, C<Label>(f, "label_LeftBytes").ForeColor);
                Assert.Contains("-44", C<Label>(f, "label_LeftBytes").Text);
                C<ComboBox>(f, "comboBox_MFCCLen05").SelectedIndex = 50;
                Assert.Contains(" 6 Bytes", C<Label>(f, "label_LeftBytes").Text);
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.True(ManufactureTableSetting.isEnableColumn[4]);
                Assert.Equal("Lot", ManufactureTableSetting.columnName[4]);
                Assert.Equal(200, ManufactureTableSetting.columnLen[4]);
            });
        }

        // Serial numbers: the mask gives begin (# -> 0) and end (# -> 9 decimal, F hex); a decimal
        // begin loses its letters; begin, end and mask must all have the set length.
        [Fact]
        public void SerialNumberBeginEndAndMaskRules()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                ComboBox method = C<ComboBox>(f, "comboBox_SNGenerateMethod");
                TextBox begin = C<TextBox>(f, "textBox_SNBegin"), end = C<TextBox>(f, "textBox_SNEnd"), mask = C<TextBox>(f, "textBox_SNMask");
                C<ComboBox>(f, "comboBox_SNLength").SelectedItem = "6";
                method.SelectedIndex = 1;
                // an End typed past a shorter mask keeps its own characters there, and a cleared
                // End survives a length change
                mask.Text = "12##";
                end.Text = "129999";
                method.SelectedIndex = 2;
                Assert.Equal("12FF99", end.Text);
                end.Text = "";
                C<ComboBox>(f, "comboBox_SNLength").SelectedItem = "8";
                C<ComboBox>(f, "comboBox_SNLength").SelectedItem = "6";
                method.SelectedIndex = 1;
                mask.Text = "12##A#";
                Assert.Equal("1200A0", begin.Text);
                Assert.Equal("1299A9", end.Text);
                method.SelectedIndex = 2;
                mask.Text = "12##A#";
                Assert.Equal("12FFAF", end.Text);
                method.SelectedIndex = 1;
                Assert.Equal("120000", begin.Text);
                end.Text = "12999";
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Contains(Boxes, b => b.Contains("\"Serial Number End Length\"'s is not the same"));
                end.Text = "129999";
                Boxes.Clear();
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Empty(Boxes);
                Assert.Equal("120000", USBOption.serialNumberBegin);
            });
        }

        // A fixed port mapping can't be saved until every port is assigned.
        [Fact]
        public void FixedPortMappingMustBeFinishedToSave()
        {
            Run(() =>
            {
                FormUISetting f = Open("Pw1");
                C<ComboBox>(f, "comboBox_PortMappingMethod").SelectedIndex = 1;
                C<ComboBox>(f, "comboBox_AssignPortNumbers").SelectedIndex = 0;
                C<Button>(f, "button_UISettingSave").PerformClick();
                Assert.Contains("Port Mapping is not Finished!", Boxes);
                Assert.True(f.Visible);
            });
        }
    }
}
