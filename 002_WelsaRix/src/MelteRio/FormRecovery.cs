/*
 * Runs a one-slot recovery window for USB flash devices. On load it lists the attached devices. A
 * device poller then reports arrivals and removals, each arriving device is identified in the
 * background, and a Ready device on slot 0 is handed straight to a sorting worker. Devices still
 * being identified live in listPortCtrl, keyed by storage path. arrayPortCtrl holds the per-slot
 * state that the callbacks, the timeout timer, the context menu and the close handlers all read
 * and write. Settings come from UFD_Mptool.dat and the INI files it names, and are loaded in the
 * constructor before polling starts; they are written back when the settings form completes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MelteRio.Language;

namespace MelteRio
{
    /// <summary>
    /// The constructor must finish loading settings before the device poller starts, because the
    /// poller's initial pause and the port-mapping method used for every arriving device both come
    /// from those settings.
    /// </summary>
    public class FormRecovery : Form
    {
        public delegate void DelegateUpdateUIPro();

        static int mpUsingPortNumber = 0;
        static int mpDonePortNumber = 0;

        /// <summary>
        /// Sets the number of slots. arrayPortCtrl, arrayPortMap and portMappingUSBInfo are sized
        /// from it, and every slot loop stops at it. Those loops also index portMsgArray, which
        /// must therefore hold at least this many labels.
        /// </summary>
        const int MAX_NUM_PORT = 1;

        /// <summary>
        /// Life of a slot. List entries are Identifying while a DeviceIdentifier runs. A final
        /// identification result moves the slot to Ready, Done or Empty. StartMP moves Ready to
        /// Sorting, the sorting completion callback moves Sorting to Done, and a device removal
        /// resets the slot to Empty. Removed, NonQSDevice, NoFlash, UnknownFlash and Zombie are
        /// tested by Refresh_SinglePort but are never assigned in this form.
        /// </summary>
        public enum PortStateType
        {
            Empty = 0,
            Removed,
            Identifying,
            NonQSDevice,
            NoFlash,
            UnknownFlash,
            Ready,
            Sorting,
            Done,
            Zombie
        };
        /// <summary>
        /// Per-device record. Because it is a struct, reading listPortCtrl[i] or a foreach variable
        /// yields a copy, so changes must be written back through arrayPortCtrl[index].field. The
        /// reference members (worker, identifier, stopwatch) still point at the same objects in
        /// every copy. PortIndex and boardIdx are -1 while unassigned. Timeout is in seconds, with
        /// -1 meaning none.
        /// </summary>
        public struct PortCtrl
        {
            public int boardIdx;
            public int PortIndex;
            public PortStateType State;
            public DeviceIO.usb_port_device_info DevInfo;
            public RentaLix.DeviceIdentifier DevIdentifier;
            public WelsaRix.DGFlow_MainCtrlXL DGFlowWorker;
            public NandFlashDB.NandFlashCfg NFCFG;
            public string DiskPath;
            public int BinCode;
            public System.Diagnostics.Stopwatch Timer;
            public double Timeout;
        };
        /// <summary>
        /// Links a slot to a physical hub id and port number for mapping method 2. It is filled
        /// only by UpdateLogicalPortMap, and every field is -1 for a slot that no recognised hub
        /// covers.
        /// </summary>
        public struct LogicalPortMap
        {
            public int boardIdx;
            public int portId;
            public int hubId;
        };
        /// <summary>
        /// Common header of a WM_DEVICECHANGE broadcast. WndProc marshals only this header from
        /// LParam, to read the device type.
        /// </summary>
        struct DEV_BROADCAST_HDR
        {
            public uint dbch_Size;
            public uint dbch_DeviceType;
            public uint dbch_Reserved;
        };
        /// <summary>
        /// Layout of the volume form of that broadcast, whose unit mask carries one bit per drive
        /// letter. WndProc does not read past the header.
        /// </summary>
        struct DEV_BROADCAST_VOLUME
        {
            public uint dbch_Size;
            public uint dbch_Devicetype;
            public uint dbch_Reserved;
            public uint dbch_Unitmask;
            public UInt16 dbch_Flags;
        };

        // for detect unplug or plug in device device
        const int WM_DEVICECHANGE = 0x0219;
        /// <summary>
        /// wParam codes of WM_DEVICECHANGE for a device that has arrived and for a removal that has
        /// completed.
        /// </summary>
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// Gives WndProc the message id the shell uses to ask whether AutoPlay should be cancelled.
        /// The same string always returns the same id within a session.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern UInt32 RegisterWindowMessage(string lpString);

        /// <summary>
        /// Stays zero until WndProc registers the AutoPlay query message on its first call. After
        /// that the id is cached and reused.
        /// </summary>
        uint queryCancelAutoPlay = 0;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label_PortMsg08;
        private System.Windows.Forms.Label label_PortMsg15;
        private System.Windows.Forms.Label label_PortMsg07;
        private System.Windows.Forms.Label label_PortMsg14;
        private System.Windows.Forms.Label label_PortMsg06;
        private System.Windows.Forms.Label label_PortMsg13;
        private System.Windows.Forms.Label label_PortMsg05;
        private System.Windows.Forms.Label label_PortMsg12;
        private System.Windows.Forms.Label label_PortMsg04;
        private System.Windows.Forms.Label label_PortMsg11;
        private System.Windows.Forms.Label label_PortMsg03;
        private System.Windows.Forms.Label label_PortMsg10;
        private System.Windows.Forms.Label label_PortMsg02;
        private System.Windows.Forms.Label label_PortMsg09;
        private System.Windows.Forms.Label label_PortMsg01;
        private System.Windows.Forms.Timer timer_detect_unplug_device_flow;
        private System.Windows.Forms.Timer UISortingTime;
        private System.Windows.Forms.Button button_Confirm;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_PortMsg00;
        private System.Windows.Forms.Timer closeWindowsTimer;

        public string appRootPath;

        /// <summary>
        /// One label per slot, indexed by slot number. Each label's Tag holds its slot index so the
        /// context menu handlers can find the clicked slot.
        /// </summary>
        public Label[] portMsgArray;
        /// <summary>
        /// This class never assigns portButtonArray, so each place that uses it checks for null
        /// first.
        /// </summary>
        public Button[] portButtonArray;
        public Label[] portTimeArray;
        public Label[] portBinArray;

        /// <summary>
        /// NAND flash configuration database, built in the constructor from the nf folder under the
        /// application folder.
        /// </summary>
        public NandFlashDB.NandFlashCfgManager NFCfgDB;

        /// <summary>
        /// Runs the device-listing pass started in NormalMainForm_Load. Its progress arrives in
        /// DeviceListingCallBack, which stops the flow once it reports Finished.
        /// </summary>
        private RentaLix.RentaLix_DeviceListingFlow DLFlowCtrl = new RentaLix.RentaLix_DeviceListingFlow();

        /// <summary>
        /// Devices currently being identified, matched by DevInfo.storagePath. An entry is added
        /// before its identifier starts. It is removed when identification finishes or the device
        /// is unplugged, and a finished entry's data is copied into arrayPortCtrl.
        /// </summary>
        public List<PortCtrl> listPortCtrl;
        /// <summary>
        /// Per-slot state, indexed by slot number. StartMP, the timers, the context menu and both
        /// callbacks act on this array.
        /// </summary>
        PortCtrl[] arrayPortCtrl;
        /// <summary>
        /// Written only by UpdateLogicalPortMap and read by AssignPortIndex and AssignBoardIndex.
        /// </summary>
        LogicalPortMap[] arrayPortMap;

        /// <summary>
        /// Label colours used below: a neutral background, red text for failures and timeouts, and
        /// black as the normal text colour.
        /// </summary>
        Color LabelDefaultColor = SystemColors.ButtonFace;
        Color LabelDeviceReadyColor = SystemColors.ControlDarkDark;
        Color LabelDeviceMPOK = Color.Green;
        Color LabelDeviceMPFail = Color.Red;
        Color LabelDuringMP = Color.Khaki;
        Color LablelDefaultTextColor = Color.Black;

        DeviceIO.usb_port_device_info[] portMappingUSBInfo = new DeviceIO.usb_port_device_info[MAX_NUM_PORT];

        System.Diagnostics.Stopwatch UISortingTimeObj = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Right-click menu shared by every slot label. Items 0, 1 and 2 are Refresh, Start and
        /// Stop, and cmPort_Popup relies on that order.
        /// </summary>
        ContextMenu cmPort;
        /// <summary>
        /// Checks sorting timeouts every 1.8 s. It is created and enabled in InitializeUI.
        /// </summary>
        System.Windows.Forms.Timer tmPort;

        /// <summary>
        /// Disposes the designer container, which owns the two designer timers. tmPort and cmPort
        /// are created outside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. Besides placing the labels, it wires the Confirm button to
        /// button_Exit_Click, which ends the application. It also hooks Load, FormClosed, KeyUp and
        /// FormClosing to this form's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRecovery));
            this.label_PortMsg15 = new System.Windows.Forms.Label();
            this.label_PortMsg07 = new System.Windows.Forms.Label();
            this.label_PortMsg14 = new System.Windows.Forms.Label();
            this.label_PortMsg06 = new System.Windows.Forms.Label();
            this.label_PortMsg13 = new System.Windows.Forms.Label();
            this.label_PortMsg05 = new System.Windows.Forms.Label();
            this.label_PortMsg12 = new System.Windows.Forms.Label();
            this.label_PortMsg04 = new System.Windows.Forms.Label();
            this.label_PortMsg11 = new System.Windows.Forms.Label();
            this.label_PortMsg03 = new System.Windows.Forms.Label();
            this.label_PortMsg10 = new System.Windows.Forms.Label();
            this.label_PortMsg02 = new System.Windows.Forms.Label();
            this.label_PortMsg09 = new System.Windows.Forms.Label();
            this.label_PortMsg01 = new System.Windows.Forms.Label();
            this.label_PortMsg08 = new System.Windows.Forms.Label();
            this.button_Confirm = new System.Windows.Forms.Button();
            this.timer_detect_unplug_device_flow = new System.Windows.Forms.Timer(this.components);
            this.UISortingTime = new System.Windows.Forms.Timer(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label_PortMsg00 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_PortMsg15
            // 
            this.label_PortMsg15.AutoEllipsis = true;
            this.label_PortMsg15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg15, "label_PortMsg15");
            this.label_PortMsg15.Name = "label_PortMsg15";
            // 
            // label_PortMsg07
            // 
            this.label_PortMsg07.AutoEllipsis = true;
            this.label_PortMsg07.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg07, "label_PortMsg07");
            this.label_PortMsg07.Name = "label_PortMsg07";
            // 
            // label_PortMsg14
            // 
            this.label_PortMsg14.AutoEllipsis = true;
            this.label_PortMsg14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg14, "label_PortMsg14");
            this.label_PortMsg14.Name = "label_PortMsg14";
            // 
            // label_PortMsg06
            // 
            this.label_PortMsg06.AutoEllipsis = true;
            this.label_PortMsg06.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg06, "label_PortMsg06");
            this.label_PortMsg06.Name = "label_PortMsg06";
            // 
            // label_PortMsg13
            // 
            this.label_PortMsg13.AutoEllipsis = true;
            this.label_PortMsg13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg13, "label_PortMsg13");
            this.label_PortMsg13.Name = "label_PortMsg13";
            // 
            // label_PortMsg05
            // 
            this.label_PortMsg05.AutoEllipsis = true;
            this.label_PortMsg05.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg05, "label_PortMsg05");
            this.label_PortMsg05.Name = "label_PortMsg05";
            // 
            // label_PortMsg12
            // 
            this.label_PortMsg12.AutoEllipsis = true;
            this.label_PortMsg12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg12, "label_PortMsg12");
            this.label_PortMsg12.Name = "label_PortMsg12";
            // 
            // label_PortMsg04
            // 
            this.label_PortMsg04.AutoEllipsis = true;
            this.label_PortMsg04.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg04, "label_PortMsg04");
            this.label_PortMsg04.Name = "label_PortMsg04";
            // 
            // label_PortMsg11
            // 
            this.label_PortMsg11.AutoEllipsis = true;
            this.label_PortMsg11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg11, "label_PortMsg11");
            this.label_PortMsg11.Name = "label_PortMsg11";
            // 
            // label_PortMsg03
            // 
            this.label_PortMsg03.AutoEllipsis = true;
            this.label_PortMsg03.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg03, "label_PortMsg03");
            this.label_PortMsg03.Name = "label_PortMsg03";
            // 
            // label_PortMsg10
            // 
            this.label_PortMsg10.AutoEllipsis = true;
            this.label_PortMsg10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg10, "label_PortMsg10");
            this.label_PortMsg10.Name = "label_PortMsg10";
            // 
            // label_PortMsg02
            // 
            this.label_PortMsg02.AutoEllipsis = true;
            this.label_PortMsg02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg02, "label_PortMsg02");
            this.label_PortMsg02.Name = "label_PortMsg02";
            // 
            // label_PortMsg09
            // 
            this.label_PortMsg09.AutoEllipsis = true;
            this.label_PortMsg09.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg09, "label_PortMsg09");
            this.label_PortMsg09.Name = "label_PortMsg09";
            // 
            // label_PortMsg01
            // 
            this.label_PortMsg01.AutoEllipsis = true;
            this.label_PortMsg01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg01, "label_PortMsg01");
            this.label_PortMsg01.Name = "label_PortMsg01";
            // 
            // label_PortMsg08
            // 
            this.label_PortMsg08.AutoEllipsis = true;
            this.label_PortMsg08.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg08, "label_PortMsg08");
            this.label_PortMsg08.Name = "label_PortMsg08";
            // 
            // button_Confirm
            // 
            resources.ApplyResources(this.button_Confirm, "button_Confirm");
            this.button_Confirm.Name = "button_Confirm";
            this.button_Confirm.UseVisualStyleBackColor = true;
            this.button_Confirm.Click += new System.EventHandler(this.button_Exit_Click);
            // 
            // timer_detect_unplug_device_flow
            // 
            this.timer_detect_unplug_device_flow.Interval = 1000;
            this.timer_detect_unplug_device_flow.Tick += new System.EventHandler(this.timer_detect_unplug_device_flow_Tick);
            // 
            // UISortingTime
            // 
            this.UISortingTime.Interval = 1000;
            this.UISortingTime.Tick += new System.EventHandler(this.UISortingTime_Tick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label_PortMsg00);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.button_Confirm);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label_PortMsg00
            // 
            this.label_PortMsg00.AutoEllipsis = true;
            this.label_PortMsg00.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label_PortMsg00.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_PortMsg00, "label_PortMsg00");
            this.label_PortMsg00.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_PortMsg00.Name = "label_PortMsg00";
            // 
            // FormRecovery
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label_PortMsg01);
            this.Controls.Add(this.label_PortMsg08);
            this.Controls.Add(this.label_PortMsg02);
            this.Controls.Add(this.label_PortMsg11);
            this.Controls.Add(this.label_PortMsg03);
            this.Controls.Add(this.label_PortMsg07);
            this.Controls.Add(this.label_PortMsg04);
            this.Controls.Add(this.label_PortMsg10);
            this.Controls.Add(this.label_PortMsg05);
            this.Controls.Add(this.label_PortMsg12);
            this.Controls.Add(this.label_PortMsg15);
            this.Controls.Add(this.label_PortMsg09);
            this.Controls.Add(this.label_PortMsg06);
            this.Controls.Add(this.label_PortMsg13);
            this.Controls.Add(this.label_PortMsg14);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormRecovery";
            this.Load += new System.EventHandler(this.NormalMainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NormalMainForm_FormClosed);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainFormHotKey);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CloseProgram);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the UI, loads settings and databases, switches off the disk filter, then starts
        /// device polling. The order matters because each later step reads what an earlier one set
        /// up.
        /// </summary>
        public FormRecovery()
        {
            // Default title, replaced by LoadMPConfigFile when UFD_Mptool.dat supplies FormTitle
            // or ICVER.
            CommonSetting.CommonSetting.defaultFormTitle = "UFD MP Tool";
            DiskUtil.DiskIO.DefaultFilenameForLogging = "";

            InitializeComponent();
            // InitializeUI must run before the label loop below, because it creates cmPort, which
            // each label's ContextMenu is set to.
            InitializeUI();

            // appRootPath ends with a backslash, so a file name such as UFD_Mptool.dat can be
            // appended directly.
            appRootPath = Application.StartupPath + "\\";
            portMsgArray = new Label[1] 
            {
                label_PortMsg00
            };

            for (int i = 0; i < MAX_NUM_PORT; i++)
            {
                portMsgArray[i].BackColor = LabelDefaultColor;
                // The menu handlers cast SourceControl.Tag back to int to pick the slot, so this
                // Tag must stay an int slot index.
                portMsgArray[i].Tag = i;
                portMsgArray[i].ContextMenu = cmPort;
            }

            NFCfgDB = new NandFlashDB.NandFlashCfgManager();
            NFCfgDB.BulidDataBase(appRootPath + "\\nf");

            // Settings must load before the engineering-mode test below, because the .dat file can
            // switch that mode on. They must also load before the poller starts, because the
            // auto-detect flag comes from the port-mapping INI loaded there.
            LoadMPConfigFile();
            CommonSetting.ERRCode.BuildErrMessage();
                        
            // The log files open only in engineering mode. CloseProgram closes them under the same
            // test.
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                Addon.LogSystem.OpenFile();
                Addon.MemoryUsageLog.OpenFile();
            }

            // Every slot starts Empty with -1 indexes, bin code and timeout. That lets
            // AssignPortIndex under method 0 take the first Empty slot, and makes tmPort skip the
            // slot until StartMP sets a real timeout.
            arrayPortCtrl = new PortCtrl[MAX_NUM_PORT];
            arrayPortMap = new LogicalPortMap[MAX_NUM_PORT];

            for (int i = 0; i < arrayPortCtrl.Length; i++)
            {
                arrayPortCtrl[i].boardIdx = -1;
                arrayPortCtrl[i].State = PortStateType.Empty;
                arrayPortCtrl[i].PortIndex = -1;
                arrayPortCtrl[i].BinCode = -1;
                // Each slot gets its own stopwatch. tmPort_CheckPortElapsedTime reads it while the
                // slot is Sorting.
                arrayPortCtrl[i].Timer = new System.Diagnostics.Stopwatch();
                arrayPortCtrl[i].Timeout = -1.0;
                arrayPortMap[i].hubId = -1;
                arrayPortMap[i].portId = -1;
            }
            listPortCtrl = new List<PortCtrl>();
            listPortCtrl.Clear();

            // A failure here is only reported in a message box, and construction carries on.
            if (false == RentaLix.DeviceIdentifier.InitNandFlashDatabase(appRootPath + "\\nf"))
            {
                MessageBox.Show("Failed when initializing Nand Flash Database!");
            }

            // Disables the disk filter driver while this form runs, but only if the filter can be
            // opened. CloseProgram re-enables it through DFControl when the form closes.
            QSFilters.DiskFilter DF = new QSFilters.DiskFilter();
            if (DF.Open())
            {
                DF.SetDriverState(QSFilters.DiskFilter.DriverState.Disabled);
                DF.Close();
            }

            // Polling starts paused when auto-detect is off. DevicePollerCallback receives each
            // batch of arrivals and removals.
            RentaLix.DevicePoller.Pause(!UISetting.USBPortMappingOption.isEnableAutoDetect);
            RentaLix.DevicePoller.StartDevicePoller(DevicePollerCallback);

            CommonSetting.CommonSetting.USB_TIMEOUT_LEN = 100;
        }
        
        /// <summary>
        /// Creates the slot context menu and the timeout-check timer, and builds a time label for
        /// each slot. This must run before the constructor assigns cmPort to the slot labels.
        /// </summary>
        void InitializeUI()
        {

            cmPort = new ContextMenu();

            // The order of these Add calls fixes the item indexes that cmPort_Popup enables and
            // disables.
            cmPort.MenuItems.Add("Refresh", Refresh_SinglePort);
            cmPort.MenuItems.Add("Start", StartMP_SinglePort);
            cmPort.MenuItems.Add("Stop", StopMP_SinglePort);

            cmPort.Popup += new EventHandler(cmPort_Popup);
            tmPort = new System.Windows.Forms.Timer();
            tmPort.Tick += new EventHandler(tmPort_CheckPortElapsedTime);
            tmPort.Interval = 1800;
            tmPort.Enabled = true;

            portTimeArray = new Label[MAX_NUM_PORT];
            for (int i = 0; i < MAX_NUM_PORT; i++)
            {
                Label lbtime = new Label();
                lbtime.Name = "TimeLabel" + i;
                lbtime.AutoSize = false;
                lbtime.Size = new Size(70, 16);
                lbtime.Font = new Font(lbtime.Font.FontFamily, 10, FontStyle.Regular);
                lbtime.Text = "";
                lbtime.Tag = false;
                lbtime.TextAlign = ContentAlignment.TopCenter;
            }
        }

        /// <summary>
        /// Flags a slot as timed out when it is Sorting, has a positive Timeout, and its stopwatch
        /// has run longer than that. Elapsed seconds are ElapsedTicks divided by
        /// Stopwatch.Frequency; for example, 36,000,000,000 ticks at 10,000,000 per second give
        /// 3600 s, which trips a 3000 s timeout. Only the label's text and colour change. The state
        /// stays Sorting and the worker is not stopped.
        /// </summary>
        void tmPort_CheckPortElapsedTime(object sender, EventArgs e)
        {
            if (arrayPortCtrl != null)
            {
                for (int portIdx = 0; portIdx < arrayPortCtrl.Length; portIdx++)
                {
                    if (arrayPortCtrl[portIdx].State == PortStateType.Sorting)
                    {
                        // A Timeout of -1 (the initial value) or 0 turns the check off for that
                        // slot.
                        if (arrayPortCtrl[portIdx].Timeout > 0.0 && arrayPortCtrl[portIdx].Timer != null)
                        {
                            double TimeSpan = (double)arrayPortCtrl[portIdx].Timer.ElapsedTicks / System.Diagnostics.Stopwatch.Frequency;
                            if (TimeSpan > arrayPortCtrl[portIdx].Timeout)
                            {
                                portMsgArray[portIdx].Text = "工作逾時!";
                                portMsgArray[portIdx].ForeColor = LabelDeviceMPFail;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables menu items by the clicked slot's state. Sorting allows only Stop, Ready allows
        /// Refresh and Start, and any other state allows only Refresh. Keeping Stop disabled
        /// outside Sorting means StopMP_SinglePort only runs when StartMP has given the slot a
        /// worker.
        /// </summary>
        void cmPort_Popup(object sender, EventArgs e)
        {
            // SourceControl is the label that was right-clicked, and its Tag is the slot index set
            // in the constructor.
            int selectedPortIdx = (int)cmPort.SourceControl.Tag;
            switch (arrayPortCtrl[selectedPortIdx].State)
            {
                case PortStateType.Sorting:
                    cmPort.MenuItems[0].Enabled = false;
                    cmPort.MenuItems[1].Enabled = false;
                    cmPort.MenuItems[2].Enabled = true;
                    break;
                case PortStateType.Ready:
                    cmPort.MenuItems[0].Enabled = true;
                    cmPort.MenuItems[1].Enabled = true;
                    cmPort.MenuItems[2].Enabled = false;
                    break;
                default:
                    cmPort.MenuItems[0].Enabled = true;
                    cmPort.MenuItems[1].Enabled = false;
                    cmPort.MenuItems[2].Enabled = false;
                    break;
            }
            
        }

        /// <summary>
        /// Re-runs identification for one slot. For a slot holding an identified device, it queues
        /// a fresh list entry with the same DevInfo and marks the slot Empty, so
        /// DeviceIdentifierCallback can place the device again. For an empty or unusable slot, it
        /// only clears the state and asks the poller to poll again.
        /// </summary>
        void Refresh_SinglePort(object sender, EventArgs e)
        {
            int selectedPortIdx = (int)cmPort.SourceControl.Tag;
            PortCtrl ts;
  
            switch (arrayPortCtrl[selectedPortIdx].State)
            {
                case PortStateType.NoFlash:
                case PortStateType.UnknownFlash:
                case PortStateType.Ready:
                case PortStateType.Done:
                    ts = new PortCtrl();
                    ts.DevInfo = arrayPortCtrl[selectedPortIdx].DevInfo;
                    ts.PortIndex = -1;
                    ts.State = PortStateType.Identifying;
                    ts.DGFlowWorker = null;
                    ts.DevIdentifier = new RentaLix.DeviceIdentifier();
                    ts.DevIdentifier.InitDeviceIdentifier(ts.DevInfo, DeviceIdentifierCallback);

                    // Empty lets AssignPortIndex under method 0 pick this slot again. The
                    // storage-path match there also finds it, because the slot keeps its DevInfo.
                    arrayPortCtrl[selectedPortIdx].State = PortStateType.Empty;

                    // The entry is added before the identifier starts, so DeviceIdentifierCallback
                    // finds it by storage path when the first report comes in.
                    listPortCtrl.Add(ts);
                    ts.DevIdentifier.StartDeviceIdentifier();
                    
                    break;
                case PortStateType.Empty:
                case PortStateType.Removed:
                case PortStateType.NonQSDevice:
                case PortStateType.Zombie:
                    arrayPortCtrl[selectedPortIdx].State = PortStateType.Empty;
                    RentaLix.DevicePoller.Trigger();
                    break;
            }

            UpdateUIButtons();
        }

        /// <summary>
        /// Starts only the clicked slot. StartMP ignores the slot unless it is Ready.
        /// </summary>
        void StartMP_SinglePort(object sender, EventArgs e)
        {
            int selectedPortIdx = (int)cmPort.SourceControl.Tag;

            StartMP(selectedPortIdx);
        }

        /// <summary>
        /// Reachable only while the slot is Sorting (see cmPort_Popup), when StartMP has set
        /// DGFlowWorker.
        /// </summary>
        void StopMP_SinglePort(object sender, EventArgs e)
        {
            int selectedPortIdx = (int)cmPort.SourceControl.Tag;

            arrayPortCtrl[selectedPortIdx].DGFlowWorker.WorkStop();
        }

        /// <summary>
        /// Handles one poll result, removals first and then arrivals. A removed device is stopped
        /// and dropped from the identification list by storage path, and its slot is reset by hub
        /// and port id. Each arriving device that is not already listed and maps to a slot gets a
        /// list entry and an identifier.
        /// </summary>
        void DevicePollerCallback(object msg)
        {
            RentaLix.DevicePoller.DevicePollerStatus PollResult = (RentaLix.DevicePoller.DevicePollerStatus)msg;

            // Process removal
            if (PollResult.deviceRemoval != null)
            {
                // Each removed device is looked up in two places: in listPortCtrl by storage path,
                // and in arrayPortCtrl by hub and port id. Each loop breaks at its first match, so
                // at most one entry per place is handled.
                for (int i = 0; i < PollResult.deviceRemoval.Length; i++)
                {
                    // Check if the device is identifying
                    for (int j = 0; j < listPortCtrl.Count; j++)
                    {
                        if (listPortCtrl[j].DevInfo.storagePath == PollResult.deviceRemoval[i].storagePath)
                        {
                            if (listPortCtrl[j].DGFlowWorker != null)
                            {
                                // Errors from stopping the worker are ignored, so the identifier
                                // is still stopped and the entry still removed.
                                try
                                {
                                    listPortCtrl[j].DGFlowWorker.WorkStop();
                                }
                                catch
                                {

                                }
                            }
                            if (listPortCtrl[j].DevIdentifier != null)
                            {
                                listPortCtrl[j].DevIdentifier.Stop();
                            }
                            // Removing at j and breaking straight away keeps the loop index valid.
                            listPortCtrl.RemoveAt(j);
                            break;
                        }
                    }

                    for (int j = 0; j < arrayPortCtrl.Length; j++)
                    {
                        if (arrayPortCtrl[j].DevInfo.deviceHubId == PollResult.deviceRemoval[i].deviceHubId && arrayPortCtrl[j].DevInfo.devicePortId == PollResult.deviceRemoval[i].devicePortId)
                        {

                            // The worker is stopped and released only when the slot is Sorting. In
                            // other states the slot has no running sort to end.
                            if (arrayPortCtrl[j].State == PortStateType.Sorting)
                            {
                                if (arrayPortCtrl[j].DGFlowWorker != null)
                                {
                                    arrayPortCtrl[j].DGFlowWorker.WorkStop();
                                    arrayPortCtrl[j].DGFlowWorker = null;
                                }
                            }
                            arrayPortCtrl[j].State = PortStateType.Empty;
                            // A blank DevInfo means the slot no longer matches the removed
                            // device's storage path in AssignPortIndex or AssignBoardIndex.
                            arrayPortCtrl[j].DevInfo = new DeviceIO.usb_port_device_info();
                            arrayPortCtrl[j].PortIndex = -1;
                            portMsgArray[j].Text = "";
                            portMsgArray[j].BackColor = LabelDefaultColor;
                            portMsgArray[j].ForeColor = LablelDefaultTextColor;
                            if (portButtonArray != null)
                            {
                                // The button reverts to the one-based slot number in two digits;
                                // for example, slot 0 shows 01.
                                portButtonArray[j].Text = String.Format("{0:00}", j+1);
                            }
                            break;
                        }
                    }
                }

            }

            if (PollResult.deviceArrival != null)
            {
                List<RentaLix.DeviceIdentifier> ListDevIdentifier = new List<RentaLix.DeviceIdentifier>();
                // Method 2 places devices through arrayPortMap, so the hub layout is enumerated
                // again before any arriving device is assigned.
                if (UISetting.USBPortMappingOption.portMappingMethodIdx == 2)
                {
                    UpdateLogicalPortMap();
                }

                for (int i = 0; i < PollResult.deviceArrival.Length; i++)
                {
                    bool isExist = false;

                    for (int j = 0; j < listPortCtrl.Count; j++)
                    {
                        if (listPortCtrl[j].DevInfo.storagePath == PollResult.deviceArrival[i].storagePath)
                        {
                            isExist = true;
                            break;
                        }
                    }

                    // A device whose storage path is already being identified is reported and
                    // skipped, so it never gets a second identifier.
                    if(isExist)
                    {
                        MessageBox.Show("XX");
                        continue;
                    }

                    // A device that maps to no slot is ignored and gets no identifier or list
                    // entry.
                    if (AssignPortIndex(PollResult.deviceArrival[i]) < 0)
                    {
                        continue;
                    }

                    PortCtrl ts = new PortCtrl();
                    ts.DevInfo = PollResult.deviceArrival[i];
                    ts.PortIndex = -1;
                    ts.State = PortStateType.Identifying;
                    ts.DGFlowWorker = null;
                    ts.DevIdentifier = new RentaLix.DeviceIdentifier();
                    ts.DevIdentifier.InitDeviceIdentifier(ts.DevInfo, DeviceIdentifierCallback);

                    ListDevIdentifier.Add(ts.DevIdentifier);

                    listPortCtrl.Add(ts);                    
                    
                }

                // Identifiers start only after every arrival has its list entry, so a report from
                // any of them finds its entry.
                foreach (RentaLix.DeviceIdentifier dev in ListDevIdentifier)
                {
                    dev.StartDeviceIdentifier();
                }
            }
        }

        void UpdateUIButtons()
        {
            bool isSorting = false;
            bool isIdentifying = false;

            for (int i = 0; i < arrayPortCtrl.Length; i++)
            {
                if (arrayPortCtrl[i].State == PortStateType.Sorting)
                {
                    isSorting = true;
                    break;
                }
            }
            foreach (PortCtrl tmPortCtrl in listPortCtrl)
            {
                if (tmPortCtrl.State == PortStateType.Identifying)
                {
                    isIdentifying = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Receives progress and final results from a DeviceIdentifier. It copies the matching list
        /// entry, removing it once identification has finished, and recomputes the slot and board.
        /// For an entry still in Identifying, it updates that slot's label, and a final result also
        /// sets the slot's state and copies the device's data into arrayPortCtrl. Afterwards, if
        /// slot 0 is Ready, sorting starts at once.
        /// </summary>
        void DeviceIdentifierCallback(object msg)
        {
            RentaLix.DeviceIdentifier.DeviceIdentifierStatus IdentResult = (RentaLix.DeviceIdentifier.DeviceIdentifierStatus)msg;
            // Starts as Empty, so when no list entry matches the storage path the Identifying
            // branch below is skipped.
            PortCtrl tmPortCtrl = new PortCtrl();
            tmPortCtrl.State = PortStateType.Empty;

            for (int i = 0; i < listPortCtrl.Count; i++)
            {
                if (listPortCtrl[i].DevInfo.storagePath == IdentResult.DeviceInfo.storagePath)
                {
                    tmPortCtrl = listPortCtrl[i];
                    if (IdentResult.IdentFinished)
                    {
                        // Only a finished result drops the entry. Progress reports leave it in
                        // place for later callbacks.
                        listPortCtrl.RemoveAt(i);
                    }
                    break;
                }
            }

            // Both indexes are recomputed from the current slot state at every report. A PortIndex
            // of -1 leaves all labels and slots untouched.
            tmPortCtrl.PortIndex = AssignPortIndex(tmPortCtrl.DevInfo);
            tmPortCtrl.boardIdx = AssignBoardIndex(tmPortCtrl.DevInfo);

            if (tmPortCtrl.State == PortStateType.Identifying)
            {
                if (tmPortCtrl.PortIndex >= 0)
                {
                    // The disk path reported by the identifier is shown on the slot's button when
                    // a button array exists and the path is not blank.
                    tmPortCtrl.DiskPath = IdentResult.DiskPath;

                    portMsgArray[tmPortCtrl.PortIndex].ForeColor = LablelDefaultTextColor;
                    portMsgArray[tmPortCtrl.PortIndex].BackColor = LabelDefaultColor;
                    portMsgArray[tmPortCtrl.PortIndex].Text = "";
                    // Resets the label's colours, text and font before the result is written, so
                    // nothing from an earlier device remains.
                    portMsgArray[tmPortCtrl.PortIndex].Font = new Font("Arial", 12, FontStyle.Regular);
                    if (IdentResult.IdentFinished)
                    {
                        switch (IdentResult.IdentResult)
                        {

                            // This result is not Ready, so the slot ends in Done. The info string,
                            // board, device data, configuration and bin code are still copied into
                            // the slot.
                            case RentaLix.IdentificationResult.WrongFlashTypeOnMLCMode:
                                portMsgArray[tmPortCtrl.PortIndex].ForeColor = LabelDeviceMPFail;
                                if (tmPortCtrl.PortIndex != -1)
                                {
                                    if (IdentResult.IdentResult == RentaLix.IdentificationResult.Ready)
                                    {
                                        arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Ready;
                                        portMsgArray[tmPortCtrl.PortIndex].BackColor = LabelDefaultColor;
                                    }
                                    else
                                    {
                                        arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Done;
                                    }

                                    portMsgArray[tmPortCtrl.PortIndex].Text = RentaLix.DeviceIdentifier.GenerateDeviceInfoString(IdentResult, CommonSetting.CommonSetting.enableEngineeringMode);
                                    if (portButtonArray != null && tmPortCtrl.DiskPath != null && tmPortCtrl.DiskPath.Trim().Length > 0)
                                    {
                                        portButtonArray[tmPortCtrl.PortIndex].Text = tmPortCtrl.DiskPath;
                                    }
                                    arrayPortCtrl[tmPortCtrl.PortIndex].boardIdx = tmPortCtrl.boardIdx;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].DevInfo = tmPortCtrl.DevInfo;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].PortIndex = tmPortCtrl.PortIndex;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].NFCFG = IdentResult.NFCFG;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].BinCode = IdentResult.BinCode;
                                }
                                break;

                            // Handled the same way as the MLC-mode result: red text, slot set to
                            // Done, and the device data copied in.
                            case RentaLix.IdentificationResult.WrongFlashTypeOnTLCMode:
                                portMsgArray[tmPortCtrl.PortIndex].ForeColor = LabelDeviceMPFail;
                                if (tmPortCtrl.PortIndex != -1)
                                {
                                    if (IdentResult.IdentResult == RentaLix.IdentificationResult.Ready)
                                    {
                                        arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Ready;
                                        portMsgArray[tmPortCtrl.PortIndex].BackColor = LabelDefaultColor;
                                    }
                                    else
                                    {
                                        arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Done;
                                    }

                                    portMsgArray[tmPortCtrl.PortIndex].Text = RentaLix.DeviceIdentifier.GenerateDeviceInfoString(IdentResult, CommonSetting.CommonSetting.enableEngineeringMode);
                                    if (portButtonArray != null && tmPortCtrl.DiskPath != null && tmPortCtrl.DiskPath.Trim().Length > 0)
                                    {
                                        portButtonArray[tmPortCtrl.PortIndex].Text = tmPortCtrl.DiskPath;
                                    }
                                    arrayPortCtrl[tmPortCtrl.PortIndex].boardIdx = tmPortCtrl.boardIdx;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].DevInfo = tmPortCtrl.DevInfo;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].PortIndex = tmPortCtrl.PortIndex;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].NFCFG = IdentResult.NFCFG;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].BinCode = IdentResult.BinCode;
                                }
                                break;

                            // Ready makes the slot Ready, while NoFlash and UnknownFlash end in
                            // Done. In each case the identified configuration is copied into the
                            // slot for StartMP: NFCFG chooses the worker class and BinCode becomes
                            // its icVer.
                            case RentaLix.IdentificationResult.Ready:
                            case RentaLix.IdentificationResult.NoFlash:
                            case RentaLix.IdentificationResult.UnknownFlash:

                                if (tmPortCtrl.PortIndex != -1)
                                {
                                    if (IdentResult.IdentResult == RentaLix.IdentificationResult.Ready)
                                    {
                                        arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Ready;
                                        portMsgArray[tmPortCtrl.PortIndex].BackColor = LabelDefaultColor;
                                    }
                                    else
                                    {
                                        arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Done;
                                    }

                                    portMsgArray[tmPortCtrl.PortIndex].Text = RentaLix.DeviceIdentifier.GenerateDeviceInfoString(IdentResult, CommonSetting.CommonSetting.enableEngineeringMode);
                                    arrayPortCtrl[tmPortCtrl.PortIndex].boardIdx = tmPortCtrl.boardIdx;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].DevInfo = tmPortCtrl.DevInfo;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].PortIndex = tmPortCtrl.PortIndex;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].NFCFG = IdentResult.NFCFG;
                                    arrayPortCtrl[tmPortCtrl.PortIndex].BinCode = IdentResult.BinCode;
                                }

                                break;

                            // An aborted identification clears the slot back to Empty with a blank
                            // label.
                            case RentaLix.IdentificationResult.Abort:
                                arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Empty;
                                portMsgArray[tmPortCtrl.PortIndex].Text = "";
                                break;

                            // These failures show the result's name, keep the reported DeviceInfo
                            // on the slot, and end in Done.
                            case RentaLix.IdentificationResult.IdentIspFail:
                            case RentaLix.IdentificationResult.LostSystemInfo:
                            case RentaLix.IdentificationResult.LostSystemInfoOnCE0:
                            case RentaLix.IdentificationResult.LostSystemInfoOnCE1:
                            case RentaLix.IdentificationResult.IncompatibleFirmware:

                                portMsgArray[tmPortCtrl.PortIndex].Text = IdentResult.IdentResult.ToString();
                                arrayPortCtrl[tmPortCtrl.PortIndex].DevInfo = IdentResult.DeviceInfo;
                                arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Done;
                                break;
                            // Open and I/O failures show the result's name and end in Done without
                            // updating the slot's DevInfo.
                            case RentaLix.IdentificationResult.OpenFail:
                            case RentaLix.IdentificationResult.IOFail:
                                portMsgArray[tmPortCtrl.PortIndex].Text = IdentResult.IdentResult.ToString();
                                arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Done;
                                break;

                            // Any other result clears the slot back to Empty.
                            default:
                                arrayPortCtrl[tmPortCtrl.PortIndex].State = PortStateType.Empty;
                                portMsgArray[tmPortCtrl.PortIndex].Text = "";
                                break;
                        }

                        // A finished slot in any state other than Ready or Empty needs no more
                        // work in this window. Its text turns red and Confirm, which exits the
                        // application, is enabled.
                        if (arrayPortCtrl[tmPortCtrl.PortIndex].State != PortStateType.Ready && arrayPortCtrl[tmPortCtrl.PortIndex].State != PortStateType.Empty)
                        {
                            portMsgArray[tmPortCtrl.PortIndex].ForeColor = LabelDeviceMPFail;
                            button_Confirm.Enabled = true;                            
                        }
                    }
                    else
                    {
                        // Not finished yet: the identifier's progress message is shown on the slot
                        // label.
                        portMsgArray[tmPortCtrl.PortIndex].Text = IdentResult.Msg;
                    }
                }
            }

            // There is only slot 0, so a Ready device there starts sorting without any user
            // action. Confirm is disabled for the run, and SortingFlowCompleteFunctionXL enables
            // it again.
            if(arrayPortCtrl[0].State == PortStateType.Ready)
            {
                button_Confirm.Enabled = false;
                StartMP(0);
            }
        }

        /// <summary>
        /// Rebuilds arrayPortMap from the current USB hubs. Every entry is reset to -1. Then each
        /// hub whose device path carries one of two fixed vendor/product ID texts claims four
        /// consecutive entries, setting board to hub number and hubId to that hub's id. Port
        /// numbers run 4, 3, 2, 1 when sbPortOrdering is 0, and 1, 2, 3, 4 otherwise. The method
        /// always returns true.
        /// </summary>
        bool UpdateLogicalPortMap()
        {
            bool isUpdateSuccess = true;

            DeviceIO.usb_hub_info[] dev = null;

            // Init LogicalPortMap
            DeviceIO.USB.EnumUsbHub(ref dev);
            for (int i = 0; i < arrayPortMap.Length; i++)
            {
                arrayPortMap[i].boardIdx = -1;
                arrayPortMap[i].hubId = -1;
                arrayPortMap[i].portId = -1;
            }
            for (int i = 0; i < dev.Length; i++)
            {
                // The device path is split on '#'. Part 1 is compared with the ID texts, and part
                // 2 is parsed as the hub number. For example, a part 2 of "3" gives HubIndex 2, so
                // entries 8 to 11 get board 3.
                string[] hubName = dev[i].devicePath.ToString().Trim().Split('#');
                // IDs shorter than 17 characters are skipped, so Substring(0, 17) below cannot
                // throw.
                if (hubName[1].Length >= 17)
                {
                    int HubIndex = 0;
                    if (hubName[1].Substring(0, 17) == "vid_05e3&pid_0610" || hubName[1].Substring(0, 17) == "vid_05e3&pid_0608")
                    {
                        // Any exception while parsing the hub number or filling entries is
                        // swallowed, and the loop moves on to the next hub.
                        try
                        {
                            HubIndex = Int32.Parse(hubName[2]) - 1;

                            // Hub numbers above 4 are skipped.
                            if (HubIndex < 4)
                            {
                                for (int j = 0; j < 4; j++)
                                {
                                    arrayPortMap[HubIndex * 4 + j].boardIdx = HubIndex + 1;
                                    arrayPortMap[HubIndex * 4 + j].hubId = dev[i].hub_id;

                                    if (UISetting.USBPortMappingOption.sbPortOrdering == 0)
                                    {
                                        arrayPortMap[HubIndex * 4 + j].portId = 4 - j;
                                    }
                                    else
                                    {
                                        arrayPortMap[HubIndex * 4 + j].portId = j + 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                    }
                }
            }

            return isUpdateSuccess;
        }

        /// <summary>
        /// Chooses the slot for a device under the configured mapping method, and returns -1 when
        /// none fits. Method 0 reuses the slot that already holds the same storage path, or else
        /// takes the first Empty slot. Methods 1, 3 and 4 compare each slot's configured hub path
        /// and port number with the device's hub and port. Any other method, including 2, looks up
        /// the hub and port id in arrayPortMap.
        /// </summary>
        int AssignPortIndex(DeviceIO.usb_port_device_info DevInfo)
        {
            int portIdx=-1;
            // With the single slot, a device whose path is already in slot 0 gets 0. Any other
            // device gets 0 only while slot 0 is Empty, and -1 otherwise.
            if (UISetting.USBPortMappingOption.portMappingMethodIdx == 0)
            {
                bool bFind = false;
                int i;

                for (i = 0; i < MAX_NUM_PORT; i++)
                {
                    if (DevInfo.storagePath == arrayPortCtrl[i].DevInfo.storagePath)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (bFind)
                {
                    portIdx = i;
                }
                else
                {
                    for (i = 0; i < MAX_NUM_PORT; i++)
                    {
                        if (arrayPortCtrl[i].State == PortStateType.Empty)
                        {
                            portIdx = i;
                            break;
                        }
                    }
                }
            }
            else if (UISetting.USBPortMappingOption.portMappingMethodIdx == 1 || UISetting.USBPortMappingOption.portMappingMethodIdx == 3 || UISetting.USBPortMappingOption.portMappingMethodIdx == 4)
            {
                DeviceIO.usb_hub_info[] tusb_hub_info = null;
                DeviceIO.usb_dev_info[] tusb_dev_info = null;

                // The device's deviceHubId is used directly as an index into this fresh hub
                // enumeration, so it must be a valid index for that array.
                DeviceIO.USB.EnumUsbHub(ref tusb_hub_info);
                DeviceIO.USB.EnumUsbDevice(tusb_hub_info, ref tusb_dev_info);

                for (int i = 0; i < MAX_NUM_PORT; i++)
                {
                    if (UISetting.USBPortMappingOption.assignPortHubNumber[i] == tusb_hub_info[DevInfo.deviceHubId].devicePath
                        && UISetting.USBPortMappingOption.assignPortPortNumber[i] == DevInfo.devicePortId)
                    {
                        portIdx = i;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < MAX_NUM_PORT; i++)
                {
                    if (arrayPortMap[i].hubId == DevInfo.deviceHubId && arrayPortMap[i].portId == DevInfo.devicePortId)
                    {
                        portIdx = i;
                        break;
                    }
                }
            }

            return portIdx;
        }

        /// <summary>
        /// Returns a board number by the same method selection as AssignPortIndex. Under method 0,
        /// a path match returns that slot's index; otherwise it returns arrayPortMap.boardIdx of
        /// the first Empty slot or of the matched slot. The result is -1 when nothing matches, and
        /// StartMP later casts it to a byte for the worker.
        /// </summary>
        int AssignBoardIndex(DeviceIO.usb_port_device_info DevInfo)
        {
            int Boardidx = -1;
            if (UISetting.USBPortMappingOption.portMappingMethodIdx == 0)
            {
                bool bFind = false;
                int i;

                for (i = 0; i < MAX_NUM_PORT; i++)
                {
                    if (DevInfo.storagePath == arrayPortCtrl[i].DevInfo.storagePath)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (bFind)
                {
                    Boardidx = i;
                }
                else
                {
                    for (i = 0; i < MAX_NUM_PORT; i++)
                    {
                        if (arrayPortCtrl[i].State == PortStateType.Empty)
                        {
                            Boardidx = arrayPortMap[i].boardIdx;
                            break;
                        }
                    }
                }
            }
            else if (UISetting.USBPortMappingOption.portMappingMethodIdx == 1 || UISetting.USBPortMappingOption.portMappingMethodIdx == 4 || UISetting.USBPortMappingOption.portMappingMethodIdx == 3)
            {
                for (int i = 0; i < MAX_NUM_PORT; i++)
                {
                    if (UISetting.USBPortMappingOption.assignPortHubNumber[i] == DevInfo.storagePath
                        && UISetting.USBPortMappingOption.assignPortPortNumber[i] == DevInfo.devicePortId)
                    {
                        Boardidx = arrayPortMap[i].boardIdx;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < MAX_NUM_PORT; i++)
                {
                    if (arrayPortMap[i].hubId == DevInfo.deviceHubId && arrayPortMap[i].portId == DevInfo.devicePortId)
                    {
                        Boardidx = arrayPortMap[i].boardIdx;
                        break;
                    }
                }
            }

            return Boardidx;
        }

        /// <summary>
        /// Reads UFD_Mptool.dat from the application folder as an INI file, section MPToolConfig,
        /// into the static setting classes. If the file is absent, nothing here runs and every
        /// setting keeps its default. Otherwise it initialises the option classes, then loads the
        /// main setting file it names and the port-mapping file over them.
        /// </summary>
        void LoadMPConfigFile()
        {
            String UIConfigPath = appRootPath + "UFD_Mptool.dat";
            if (File.Exists(UIConfigPath))
            {
                String section = "MPToolConfig";
                Addon.IniFileReader ir = new Addon.IniFileReader(UIConfigPath);

                string settingFileName = ir.GetString(section, "LastMPSettingFile");
                bool pathIsAbsolute = ir.GetBool(section, "LastPortMappingSettingAbsoPath");
                // LastMPSettingFile is always taken as relative to the application folder; for
                // example, Main.ini becomes appRootPath followed by Main.ini.
                UIConfigPath = appRootPath + settingFileName;

                // A false LastPortMappingSettingAbsoPath means the stored name is prefixed with
                // appRootPath, and true means it is used exactly as written. SaveMPConfigFile
                // writes both keys in this form.
                if (pathIsAbsolute == false)
                {
                    CommonSetting.CommonSetting.settingPortMappingFilePath = appRootPath + ir.GetString(section, "LastPortMappingSettingFile");
                }
                else
                {
                    CommonSetting.CommonSetting.settingPortMappingFilePath = ir.GetString(section, "LastPortMappingSettingFile");
                }

                // A value of "%null" is treated as a missing key, so only a FormTitle that is
                // present replaces the default title.
                if (ir.GetString(section, "FormTitle") != "%null")
                {
                    CommonSetting.CommonSetting.defaultFormTitle = ir.GetString(section, "FormTitle");
                }

                // An ICVER of UD2001 selects IC version 1, and any other present value selects 2.
                // The value is also appended to the title; for example, UFD MP Tool becomes UFD MP
                // Tool UD2001.
                if(ir.GetString(section, "ICVER") != "%null")
                {
                    string ICVER = ir.GetString(section, "ICVER");
                    if(ICVER == "UD2001")
                    {
                        CommonSetting.ICVersionSetting.IC_VERSION_SETTING_DAT = 1;                        
                    }
                    else
                    {
                        CommonSetting.ICVersionSetting.IC_VERSION_SETTING_DAT = 2;                        
                    }
                    CommonSetting.CommonSetting.defaultFormTitle += " " + ICVER;
                }

                // Only the value 50 turns engineering mode on; a missing or different value leaves
                // the mode as it was. SaveMPConfigFile writes Chopper=50 only while the mode is
                // on, so the setting survives a save and reload.
                if(ir.GetString(section, "Chopper") == "50")
                {
                    CommonSetting.CommonSetting.enableEngineeringMode = true;
                }

                // Each read is given the setting's current value along with the key, and its
                // UInt32 result is cast to int before it is stored.
                CommonSetting.NonXTALSetting.trimRetryCnt = (int)ir.GetUInt32(section, "TrimRetryCount", (UInt32)CommonSetting.NonXTALSetting.trimRetryCnt);
                CommonSetting.NonXTALSetting.trimTimingGap = (int)ir.GetUInt32(section, "TrimTimingGap", (UInt32)CommonSetting.NonXTALSetting.trimTimingGap);
                CommonSetting.NonXTALSetting.deviceDetectTimingGap = (int)ir.GetUInt32(section, "DeviceDetectTimingGap", (UInt32)CommonSetting.NonXTALSetting.deviceDetectTimingGap);
                CommonSetting.NonXTALSetting.deviceStableTimingGap = (int)ir.GetUInt32(section, "DeviceStableTimingGap", (UInt32)CommonSetting.NonXTALSetting.deviceStableTimingGap);
                CommonSetting.NonXTALSetting.deviceStableCnt = (int)ir.GetUInt32(section, "DeviceStableCount", (UInt32)CommonSetting.NonXTALSetting.deviceStableCnt);
                CommonSetting.NonXTALSetting.preTrimDeviceChangeWaitTime = (int)ir.GetUInt32(section, "PreTrimDeviceChangeWaitTime", (UInt32)CommonSetting.NonXTALSetting.preTrimDeviceChangeWaitTime);
                CommonSetting.NonXTALSetting.preTrimTimingGap = (int)ir.GetUInt32(section, "PreTrimTimingGap", (UInt32)CommonSetting.NonXTALSetting.preTrimTimingGap);
                CommonSetting.NonXTALSetting.preTrimCnt = (int)ir.GetUInt32(section, "PreTrimCnt", (UInt32)CommonSetting.NonXTALSetting.preTrimCnt);

                CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC = ir.GetUInt8(section, "SortingSpeedLvl_TS19nmTLC");

                CommonSetting.SortingSetting.IC_NF_VOLTAGE = ir.GetUInt8(section, "VOLTAGE(HEX)");

                CommonSetting.CommonSetting.isEnablePreLoadDataCompare = ir.GetBool(section, "EnablePreLoadDataCompare");

                // Each option class is initialised here, before the main INI is loaded over it,
                // and only when UFD_Mptool.dat exists.
                UISetting.ManufactureOption.InitialOption();
                UISetting.NandFlashBinSetting.InitialOption();
                UISetting.USBOption.InitialOption();
                UISetting.USBPortMappingOption.InitialOption();
                UISetting.ManufactureTableSetting.InitialOption();
                UISetting.SortingResultUI.InitialOption();

                if (File.Exists(UIConfigPath))
                {
                    Addon.IniFileReader reader = new Addon.IniFileReader(UIConfigPath);

                    // settingFilePath records the main INI. StartMP, SaveMPConfigFile and
                    // NormalMainForm_FormClosed later read or write it.
                    CommonSetting.CommonSetting.settingFilePath = UIConfigPath;
                    UISetting.OperateINIFile.LoadMainINI2Class(CommonSetting.CommonSetting.settingFilePath);

                    // If the port-mapping file is missing, the path falls back to the relative
                    // name Port Mapping.ini and no mapping is loaded.
                    if (File.Exists(CommonSetting.CommonSetting.settingPortMappingFilePath))
                    {
                        UISetting.OperateINIFile.LoadPortMappingINI2Class(CommonSetting.CommonSetting.settingPortMappingFilePath);
                    }
                    else
                    {
                        pathIsAbsolute = false;
                        CommonSetting.CommonSetting.settingPortMappingFilePath = "Port Mapping.ini";
                    }


                }
            }


        }

        /// <summary>
        /// Rewrites UFD_Mptool.dat in UTF-16 (Encoding.Unicode), replacing the whole file, with the
        /// keys that LoadMPConfigFile reads. The next start therefore finds the same settings
        /// files, title and tuning values.
        /// </summary>
        void SaveMPConfigFile()
        {
            string FilePath = appRootPath + "UFD_Mptool.dat";
            System.IO.StreamWriter sr = new System.IO.StreamWriter(FilePath, false, Encoding.Unicode);

            sr.WriteLine("[MPToolConfig]");

            string[] StrBrk;
            string tmpStr, tmpPath;
            char[] split = new char[1] { '\\' };

            // rewrite setting ini filename, probably changed.

            tmpStr = CommonSetting.CommonSetting.settingFilePath.Trim();
            StrBrk = tmpStr.Split(split);
            // Only the file name of the main setting file is written, because LoadMPConfigFile
            // always prefixes it with appRootPath.
            sr.WriteLine("LastMPSettingFile=" + StrBrk[StrBrk.Length - 1]);
            
            // Port Mapping Setting.
            tmpPath = "";

            tmpStr = CommonSetting.CommonSetting.settingPortMappingFilePath.Trim();
            split = new char[1] { '\\' };
            StrBrk = tmpStr.Split(split);
            // Joins every segment except the last, each followed by a backslash, to get the
            // folder. For example, C:\Tool\Port Mapping.ini gives C:\Tool\.
            for (Byte cnt = 0; cnt < (StrBrk.Length - 1); cnt++)
            {
                tmpPath += StrBrk[cnt] + "\\";
            }
            // A mapping file inside the application folder is stored by name with AbsoPath=0. A
            // file in any other folder is stored by full path with AbsoPath=1, matching how
            // LoadMPConfigFile rebuilds the path.
            if (appRootPath == tmpPath)
            {
                sr.WriteLine("LastPortMappingSettingAbsoPath=0");
                sr.WriteLine("LastPortMappingSettingFile=" + StrBrk[StrBrk.Length - 1]);
            }
            else
            {
                sr.WriteLine("LastPortMappingSettingAbsoPath=1");
                sr.WriteLine("LastPortMappingSettingFile=" + CommonSetting.CommonSetting.settingPortMappingFilePath);
            }   
            // Port Mapping Setting.
                        
            sr.WriteLine("FormTitle=" + CommonSetting.CommonSetting.defaultFormTitle);

            if(CommonSetting.CommonSetting.enableEngineeringMode)
            {
                sr.WriteLine("Chopper=50");
            }

            sr.WriteLine("TrimRetryCount=" + CommonSetting.NonXTALSetting.trimRetryCnt);
            sr.WriteLine("TrimTimingGap=" + CommonSetting.NonXTALSetting.trimTimingGap);
            sr.WriteLine("DeviceDetectTimingGap=" + CommonSetting.NonXTALSetting.deviceDetectTimingGap);
            sr.WriteLine("DeviceStableTimingGap=" + CommonSetting.NonXTALSetting.deviceStableTimingGap);
            sr.WriteLine("DeviceStableCount=" + CommonSetting.NonXTALSetting.deviceStableCnt);
            sr.WriteLine("PreTrimDeviceChangeWaitTime=" + CommonSetting.NonXTALSetting.preTrimDeviceChangeWaitTime);
            sr.WriteLine("PreTrimTimingGap=" + CommonSetting.NonXTALSetting.preTrimTimingGap);
            sr.WriteLine("PreTrimCnt=" + CommonSetting.NonXTALSetting.preTrimCnt);

            sr.WriteLine("SortingSpeedLvl_TS19nmTLC=" + CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC);
            // The voltage is written in hexadecimal with an h suffix; for example, 51 is written
            // as 33h.
            sr.WriteLine("VOLTAGE(HEX)=" + String.Format("{0:X}", CommonSetting.SortingSetting.IC_NF_VOLTAGE) + "h");
            // The flag is written as 1 or 0.
            sr.WriteLine("EnablePreLoadDataCompare=" + (CommonSetting.CommonSetting.isEnablePreLoadDataCompare ? 1 : 0));

            sr.WriteLine("FormType=0");

            sr.Close();
            sr = null;
        }

        /// <summary>
        /// Given to the settings form as its SettingCompleteEvent, so finishing there saves
        /// UFD_Mptool.dat.
        /// </summary>
        public void SettingCompleteEventFun()
        {
            SaveMPConfigFile();
        }

        private void timer_detect_unplug_device_flow_Tick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Registered on each worker's UpDateDelegate in StartMP. It has an empty body in this
        /// form.
        /// </summary>
        public void UpDateBinRecord(int BinLevel)
        {
        }

        /// <summary>
        /// Registered on each worker's StopTimeLabelDelegate in StartMP. It has an empty body in
        /// this form.
        /// </summary>
        public void StopTimeLabel(int PortIdx)
        {
      
        }

        /// <summary>
        /// Called by the worker when sorting ends; StartMP passes it as
        /// SortingFlowCompleteFunction. It marks the slot Done and shows success or failure. It
        /// also asks for the device to be replugged and enables Confirm again, which StartMP's
        /// caller had disabled.
        /// </summary>
        public void SortingFlowCompleteFunctionXL(int portIdx, int isSortingProcessErr)
        {
            arrayPortCtrl[portIdx].State = PortStateType.Done;

            portMsgArray[portIdx].Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);

            // An error code of 0 means success, and any other value is shown as a failure.
            if (isSortingProcessErr == 0)
            {
                portMsgArray[portIdx].Text = "Recovery Finish";
                portMsgArray[portIdx].ForeColor = System.Drawing.Color.Green;
                portMsgArray[portIdx].BackColor = System.Drawing.SystemColors.ButtonFace;
                portMsgArray[portIdx].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
            else
            {
                portMsgArray[portIdx].Text = "Recovery Fail!";
                portMsgArray[portIdx].ForeColor = System.Drawing.Color.Red;
                portMsgArray[portIdx].BackColor = System.Drawing.SystemColors.ButtonFace;
                portMsgArray[portIdx].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }

            label1.Text = "Please replug device before use.";

            button_Confirm.Enabled = true;           
        }

        /// <summary>
        /// Opens the password form without blocking and centres it over this window. The password
        /// result comes back through SettingFinishPassword.
        /// </summary>
        public void EnableCheckUISettingPwd()
        {
            FormUIEnterPwd UIEnterPwd = new FormUIEnterPwd();

            UIEnterPwd.uiSettingFinishPwd = SettingFinishPassword;

            UIEnterPwd.Show();
            Point frmPT = new Point();
            
            // For example, with this window 800 wide at X 100 and a 300-wide form, (800 - 300) / 2
            // = 250, so X becomes 350. A form as wide as this window or wider is aligned with its
            // left edge instead. The vertical position below is worked out the same way.
            if (UIEnterPwd.Size.Width < this.Size.Width)
            {
                frmPT.X = (this.Size.Width - UIEnterPwd.Size.Width) / 2; 
                frmPT.X = frmPT.X + this.Location.X;
            }
            else
            {
                frmPT.X = this.Location.X;
            }

            if (UIEnterPwd.Size.Height < this.Size.Height)
            {
                frmPT.Y = (this.Size.Height - UIEnterPwd.Size.Height) / 2;
                frmPT.Y = frmPT.Y + this.Location.Y;
            }
            else
            {
                frmPT.Y = this.Location.Y;
            }

            UIEnterPwd.Location = frmPT;

        }

        /// <summary>
        /// Called by the password form once entry ends. It opens the settings form, restricted if
        /// the password was wrong.
        /// </summary>
        public void SettingFinishPassword(bool isPwdCorrect)
        {
            InitialSettingForm(isPwdCorrect);
        }

        /// <summary>
        /// Opens the settings form and centres it like the password form. When the password was
        /// wrong, its units are disabled. Completing it triggers SaveMPConfigFile through
        /// SettingCompleteEvent.
        /// </summary>
        private void InitialSettingForm(bool isPwdCorrect)
        {
            FormUISetting SetF = new FormUISetting();
            Point frmPT = new Point();

            SetF.UpdateUIContainer();

            SetF.SettingCompleteEvent = SettingCompleteEventFun;

            if (!isPwdCorrect)
            {
                SetF.isPwdCorrect = false;
                SetF.DisableUIUnits();
            }
            else
            {
                SetF.isPwdCorrect = true;
            }
            
            SetF.Show();

            if (SetF.Size.Width < this.Size.Width)
            {
                frmPT.X = (this.Size.Width - SetF.Size.Width) / 2;
                frmPT.X = frmPT.X + this.Location.X;
            }
            else
            {
                frmPT.X = this.Location.X;
            }

            if (SetF.Size.Height < this.Size.Height)
            {
                frmPT.Y = (this.Size.Height - SetF.Size.Height) / 2;
                frmPT.Y = frmPT.Y + this.Location.Y;
            }
            else
            {
                frmPT.Y = this.Location.Y;
            }

            SetF.Location = frmPT;
        }

        /// <summary>
        /// Starts every slot that is Ready.
        /// </summary>
        private void button_start_mp_Click(object sender, EventArgs e)
        {
      
            StartMP();

        }

        /// <summary>
        /// Pauses device polling before the password prompt opens, so no arrivals or removals are
        /// handled while settings are edited.
        /// </summary>
        private void button_setting_Click(object sender, EventArgs e)
        {
            RentaLix.DevicePoller.Pause(true);
            EnableCheckUISettingPwd();
        }

        /// <summary>
        /// foreach yields copies of the structs, but DGFlowWorker is a reference, so WorkStop
        /// reaches the running worker. Every Sorting slot has a worker set by StartMP.
        /// </summary>
        private void button_stop_mp_Click(object sender, EventArgs e)
        {
            foreach (PortCtrl portCtrl in arrayPortCtrl)
            {
                if (portCtrl.State == PortStateType.Sorting)
                {
                    portCtrl.DGFlowWorker.WorkStop();
                }
            }
        }

        /// <summary>
        /// Reports the startup device-listing pass. While it runs, each non-empty log message is
        /// logged and progress is shown on every slot as HitCount / (HitCountThreshold + 1)
        /// percent; for example, 4 hits with threshold 9 show 40.0%. When finished, it stops the
        /// flow. If devices were found it triggers the poller to place them; otherwise it asks for
        /// a device and enables Confirm.
        /// </summary>
        private void DeviceListingCallBack(object msg)
        {
            RentaLix.RentaLix_DeviceListingFlow.DlStatus DlResult = (RentaLix.RentaLix_DeviceListingFlow.DlStatus)msg;

            if (DlResult.LogMsg != "")
            {
                Addon.LogSystem.WriteLogFile(String.Format("DeviceLister\t{0}", DlResult.LogMsg));
                for (int i = 0; i < arrayPortCtrl.Length; i++)
                {
                    portMsgArray[i].Text = String.Format("Looking for Devices...({0:0.0}%)", (double)DlResult.HitCount / (double)(DlResult.HitCountThreshold+1) * 100);

                }   
            }

            if (DlResult.Finished)
            {
                for (int i = 0; i < arrayPortCtrl.Length; i++)
                {
                    portMsgArray[i].Text = "";
                }

                DLFlowCtrl.Stop(0);
                if (DlResult.DeviceCount > 0)
                {
                    RentaLix.DevicePoller.Trigger();
                }
                else
                {
                    portMsgArray[0].Text = "Please insert and check your pendrive device on your computer";

                    portMsgArray[0].ForeColor = LabelDeviceMPFail;

                    // Lets the form repaint the message before Confirm is enabled.
                    Application.DoEvents();
                    button_Confirm.Enabled = true;

                }

            }
        }

        private void button_KillAll_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lets the base form handle the message first. It then cancels shell AutoPlay by answering
        /// the registered query with 1. When auto-detect is enabled, it forwards volume arrival and
        /// removal notices to the poller.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            DEV_BROADCAST_HDR HDR;

            bool bStopPolling = false;

            if (queryCancelAutoPlay == 0)
            {
                queryCancelAutoPlay = RegisterWindowMessage("QueryCancelAutoPlay");
            }

            if (m.Msg == queryCancelAutoPlay)
            {
                // A result of 1 tells the shell to cancel AutoPlay for the inserted media.
                m.Result = (IntPtr)1;
            }

            if (m.Msg == WM_DEVICECHANGE)
            {
                if (UISetting.USBPortMappingOption.isEnableAutoDetect)
                {
                    IntPtr WParam = m.WParam;
                    switch (WParam.ToInt32())
                    {
                        // New Device
                        case DBT_DEVICEARRIVAL:
                            HDR = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));
                            // Device type 2 is the volume type, and it is the only type passed to
                            // the poller. Other device classes are ignored here.
                            if (HDR.dbch_DeviceType == 2)
                            {
                                RentaLix.DevicePoller.DeviceArrival();
                            }
                            break;
                        case DBT_DEVICEREMOVECOMPLETE:
                            HDR = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));
                            if (HDR.dbch_DeviceType == 2)
                            {
                                RentaLix.DevicePoller.DeviceRemoval();
                            }
                            break;
                    }
                
                }
            }
        }

        private void MainFormHotKey(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Runs as the form closes. It turns the disk filter back on when DFControl.GetDFDStatus
        /// returns true, closes the engineering logs opened in the constructor, and stops any
        /// worker still Sorting.
        /// </summary>
        private void CloseProgram(object sender, FormClosingEventArgs e)
        {            
            if (DFControl.GetDFDStatus())
            {
                DFControl.SetDeviceStatus("", QSFilters.DiskFilter.DriverState.Enabled);
            }

            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                Addon.LogSystem.CloseFile();
                Addon.MemoryUsageLog.CloseFile();
            }

            for (int i = 0; i < arrayPortCtrl.Length; i++)
            {

                if (arrayPortCtrl[i].State == PortStateType.Sorting)
                {
                    if (arrayPortCtrl[i].DGFlowWorker != null)
                    {
                        arrayPortCtrl[i].DGFlowWorker.WorkStop();
                        arrayPortCtrl[i].DGFlowWorker = null;
                    }
                }
            }
        }

        private void RefreshPortStatus()
        {
        }

        /// <summary>
        /// A negative index tells StartMP to process every slot.
        /// </summary>
        private void StartMP()
        {
            StartMP(-1);
        }
        /// <summary>
        /// For each selected Ready slot, builds a sorting worker, configures it from the slot,
        /// marks the slot Sorting and collects the worker. Workers start only after the loop, once
        /// every slot is set up and any log-file prompts are answered. When NF sorting is on, the
        /// advanced serial number is also saved to the main INI before they start.
        /// </summary>
        private void StartMP(int PortIndex)
        {
            List<WelsaRix.DGFlow_MainCtrlXL> tmpPortCtrl = new List<WelsaRix.DGFlow_MainCtrlXL>();
            for (int portIdx = 0; portIdx < MAX_NUM_PORT; portIdx++)
            {
                // A negative PortIndex selects every slot; otherwise only the matching slot is
                // considered.
                if(PortIndex < 0 || PortIndex == portIdx)
                {
                    // The identified configuration's operationFlag chooses the worker class: 0x10,
                    // 0x21 or 0x22, and 0x20 each map to a subclass. Any other value leaves the
                    // slot Ready, enables Confirm and skips the slot.
                    if (arrayPortCtrl[portIdx].State == PortStateType.Ready)
                    {

                        // Setup Sorting Flow.
                        if (arrayPortCtrl[portIdx].NFCFG.operationFlag == 0x10)
                        {
                            arrayPortCtrl[portIdx].DGFlowWorker = new WelsaRix.DGFlow_MainCtrlXL_eX3();
                        }
                        else if (arrayPortCtrl[portIdx].NFCFG.operationFlag == 0x21 || arrayPortCtrl[portIdx].NFCFG.operationFlag == 0x22)
                        {
                            arrayPortCtrl[portIdx].DGFlowWorker = new WelsaRix.DGFlow_MainCtrlXL_19nmeX2();
                        }
                        else if (arrayPortCtrl[portIdx].NFCFG.operationFlag == 0x20)
                        {
                            arrayPortCtrl[portIdx].DGFlowWorker = new WelsaRix.DGFlow_MainCtrlXL_eX2();
                        }
                        else
                        {
                            button_Confirm.Enabled = true;
                            continue;
                        }


                        // Sets the slot's Timeout from capacity and operationFlag.
                        // tmPort_CheckPortElapsedTime compares elapsed time against this value.
                        MainFormFunc.SetupSortingTime(out arrayPortCtrl[portIdx].Timeout, arrayPortCtrl[portIdx].NFCFG.capacity, arrayPortCtrl[portIdx].NFCFG.operationFlag);
                        arrayPortCtrl[portIdx].DGFlowWorker.icVer = arrayPortCtrl[portIdx].BinCode;
                        arrayPortCtrl[portIdx].DGFlowWorker.NFCFG = arrayPortCtrl[portIdx].NFCFG;
                        arrayPortCtrl[portIdx].DGFlowWorker.USBPortInfo = arrayPortCtrl[portIdx].DevInfo;

                        if (CommonSetting.Engineer_NFSetup.isEnableNFSetup && CommonSetting.CommonSetting.enableEngineeringMode)
                        {
                            // In engineering mode with NF setup enabled, a non-zero block number
                            // overrides the worker's blocks per die.
                            if (CommonSetting.Engineer_NFSetup.blkNumber != 0)
                            {
                                arrayPortCtrl[portIdx].DGFlowWorker.NFCFG.blkNumPerDie = (uint)CommonSetting.Engineer_NFSetup.blkNumber;
                            }
                        }


                        Addon.LogSystem.WriteLogFile(portIdx, "Assign Device  Path: " + arrayPortCtrl[portIdx].DevInfo.storagePath);
                        arrayPortCtrl[portIdx].DGFlowWorker.USBPortInfo = arrayPortCtrl[portIdx].DevInfo;

                        // The cast to Byte turns an unassigned board index of -1 into 255.
                        arrayPortCtrl[portIdx].DGFlowWorker.boardNumber = (Byte)arrayPortCtrl[portIdx].boardIdx;

                        arrayPortCtrl[portIdx].DGFlowWorker.portMappingIdx = portIdx;

                         
                        // Connects the worker's completion callback and UI delegates to this form,
                        // so SortingFlowCompleteFunctionXL runs when the sort ends.
                        arrayPortCtrl[portIdx].DGFlowWorker.SortingFlowCompleteFunction = SortingFlowCompleteFunctionXL;
                        arrayPortCtrl[portIdx].DGFlowWorker.UpDateDelegate += new WelsaRix.UpDateUIBinRecord(UpDateBinRecord);
                        arrayPortCtrl[portIdx].DGFlowWorker.StopTimeLabelDelegate += new WelsaRix.StopTimeLabel(StopTimeLabel);

                        // Starts from the configured first serial number. Generation method 0
                        // replaces it with random digits.
                        arrayPortCtrl[portIdx].DGFlowWorker.serialNumberFinal = UISetting.USBOption.serialNumberBegin;
                        if (UISetting.USBOption.serialNumberGenerateMethodIdx == 0)
                        {
                            Random rdm = new Random();
                            // The seed is a random value from 0 to 999,998 plus the slot index.
                            // Adding the index gives each slot its own seed within one run.
                            int seed = rdm.Next(0, 0x0F423F) + portIdx;
                            Random rdm_des = new Random(seed);
                            char[] serial_number = new char[UISetting.USBOption.serialNumberLength];

                            //  48 -  57: 0-9
                            // Generate a random string as serial number.

                            for (int i = 0; i < UISetting.USBOption.serialNumberLength; i++)
                            {
                                // Next(48, 58) returns 48 to 57, the character codes of 0 to 9, so
                                // a length of 8 gives eight decimal digits.
                                serial_number[i] = (char)rdm_des.Next(48, 58);
                            }
                            arrayPortCtrl[portIdx].DGFlowWorker.serialNumberFinal = new string(serial_number);
                        }


                        if (UISetting.ManufactureOption.isEnableNFSorting)
                        {
                            // Advances the shared serial number once for each started slot.
                            MainFormFunc.IncreaseUsbSerialNumber();
                        }

                        arrayPortCtrl[portIdx].DGFlowWorker.mainFormPortLabel = portMsgArray[portIdx];
                        portMsgArray[portIdx].Text = "Initial Sorting ...";
                        portMsgArray[portIdx].BackColor = LabelDefaultColor;

                        // In manufacturing mode 2 with NF sorting on, the user picks a sorting log
                        // file for each CE of this slot.
                        if (UISetting.ManufactureOption.isEnableNFSorting
                            && UISetting.ManufactureOption.manufactoryModeIdx == 2)
                        {
                            byte ceNum;

                            if (UISetting.ManufactureOption.nfSelectCE == 1) //nfSelectCE = 0: CE0, nfSelectCE = 1: CE0&1
                            {
                                ceNum = 2;
                            }
                            else
                            {
                                ceNum = 1;
                            }
                            arrayPortCtrl[portIdx].DGFlowWorker.sortingLogFilePath = new string[ceNum];

                            OpenFileDialog tmpdlg = new OpenFileDialog();


                            for (byte i = 0; i < ceNum; i++)
                            {
                                tmpdlg.Title = "Load Log File on Port: " + portIdx + " CE: " + i;
                                tmpdlg.InitialDirectory = Application.StartupPath + @"\Log\";
                                tmpdlg.RestoreDirectory = true;
                                tmpdlg.ShowReadOnly = true;
                                tmpdlg.Filter = "Sorting Log File/ XML Log (.log/.xml)|*.log;*.xml";
                                // A cancelled dialog leaves that path entry null.
                                if (tmpdlg.ShowDialog() == DialogResult.OK)
                                {
                                    arrayPortCtrl[portIdx].DGFlowWorker.sortingLogFilePath[i] = tmpdlg.FileName;
                                }
                            }
                        }


                        // Sorting is what enables the menu's Stop item and the timeout check for
                        // this slot.
                        arrayPortCtrl[portIdx].State = PortStateType.Sorting;

                        portMsgArray[portIdx].ForeColor = LablelDefaultTextColor;

                        tmpPortCtrl.Add(arrayPortCtrl[portIdx].DGFlowWorker);
                    }
                }

                
            }

            if (UISetting.ManufactureOption.isEnableNFSorting)
            {
                // Saves the main settings, including the advanced serial number, before any worker
                // starts.
                UISetting.OperateINIFile.SaveMainClass2INI(CommonSetting.CommonSetting.settingFilePath);
            }

            foreach (WelsaRix.DGFlow_MainCtrlXL Worker in tmpPortCtrl)
            {
                // Each worker is started only after all slots are configured.
                Worker.WorkStart();
            }

        }

        /// <summary>
        /// Forces en-US resources, loads the sorting settings, and disables Confirm until a run
        /// ends or no device is found. If nothing is being identified yet, it starts the
        /// device-listing pass, whose results go to DeviceListingCallBack. That pass runs for up to
        /// 20 s with 10 query retries across MAX_NUM_PORT ports.
        /// </summary>
        private void NormalMainForm_Load(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            MelteRio.Language.LanguageChange.Apply(this, "en-US");
                       
            UISetting.SortingSetting.LoadFile();

            button_Confirm.Enabled = false;

            if (listPortCtrl.Count == 0)
            {
                RefreshPortStatus();

                RentaLix.RentaLix_DeviceListingFlow.DlParameter dlPara = new RentaLix.RentaLix_DeviceListingFlow.DlParameter();
                dlPara.MaxPortCount = MAX_NUM_PORT;
                dlPara.Timeout = 20.0;
                dlPara.QueryRetryCount = 10;
                label_PortMsg00.Text = "Looking for Devices...";
                label_PortMsg00.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular);
                // Paints the message before the listing flow starts.
                Application.DoEvents();
                DLFlowCtrl.Start(dlPara, DeviceListingCallBack);
            }
            bool isSorting = false;
            bool isIdentifying = false;

            for (int i = 0; i < arrayPortCtrl.Length; i++)
            {
                if (arrayPortCtrl[i].State == PortStateType.Sorting)
                {
                    isSorting = true;
                    break;
                }
            }
            foreach (PortCtrl tmPortCtrl in listPortCtrl)
            {
                if (tmPortCtrl.State == PortStateType.Identifying)
                {
                    isIdentifying = true;
                    break;
                }
            }

        }

         /// <summary>
         /// Appends a [CurrLanguage] section with the current language to the end of the main
         /// setting file named by settingFilePath. It writes with the code page 950 encoding.
         /// </summary>
         private void NormalMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            String UIConfigPath=CommonSetting.CommonSetting.settingFilePath;
            FileStream f = File.Open(UIConfigPath, FileMode.Append);
            StreamWriter sw = new StreamWriter(f, Encoding.GetEncoding(950));
            sw.WriteLine("[CurrLanguage]");
            sw.WriteLine("CurrLanguage=" + UISetting.SortingResultUI.CurrLanguage);
            sw.Close();
        }

        private void UISortingTime_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Bound to the Confirm button in InitializeComponent, so Confirm ends the application.
        /// </summary>
        private void button_Exit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }

}
