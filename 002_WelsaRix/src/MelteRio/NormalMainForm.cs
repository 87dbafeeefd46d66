/*
 * Main window of a 16-slot USB drive tool: it detects plugged-in drives, identifies each one and
 * runs one sorting worker per slot, showing progress in the slot labels. WndProc or the Detect
 * button drives a poller, which was handed DevicePollerCallback at startup; that callback maps
 * each device to a slot and starts a DeviceIdentifier. DeviceIdentifierCallback moves each
 * finished device from listPortCtrl into arrayPortCtrl with a state. StartMP builds and starts
 * workers for Ready slots and wires their callbacks back here. UpdateUIButtons recomputes the
 * Detect and Setting buttons from both collections after each change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Globalization;
using UISetting;
using MelteRio.Language;

namespace MelteRio
{
    public partial class NormalMainForm : Form
    {
        #region Global Variables

        /// <summary>
        /// Slot count shared by the per-slot arrays; the designer defines exactly 16 label/button
        /// pairs, so a larger value needs matching controls.
        /// </summary>
        private const int MAX_NUM_PORT = 16;

        // Device change event
        private const int WM_DEVICECHANGE = 0x0219;
        /// <summary>
        /// WParam values of WM_DEVICECHANGE that WndProc handles: a device arrived, or its removal
        /// completed.
        /// </summary>
        private const int DBT_DEVICEARRIVAL = 0x8000;
	    private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// Executable folder with a trailing backslash; configuration and database paths are built
        /// by appending to it.
        /// </summary>
        public string appRootPath;
        /// <summary>
        /// Status labels indexed by slot 0..15, filled in the constructor; each Tag holds its slot
        /// index, which the context-menu handlers read back.
        /// </summary>
        public System.Windows.Forms.Label[] portMsgArray;
        /// <summary>
        /// Slot buttons with the same indexing; the text shows the two-digit slot number until
        /// identification replaces it with the disk path.
        /// </summary>
        public System.Windows.Forms.Button[] portButtonArray;
        /// <summary>
        /// Elapsed-time labels created in InitializeUI; each Tag is a bool that UISortingTime_Tick
        /// checks to decide whether that slot's clock text still updates.
        /// </summary>
        public System.Windows.Forms.Label[] portTimeArray;
        /// <summary>
        /// Eight bin counters built by CreatStatisticsUI; index 7 collects every bin level outside
        /// 0..6.
        /// </summary>
        public System.Windows.Forms.Label[] portBinArray;
        /// <summary>
        /// Flash configuration database built from the nf folder in the constructor.
        /// </summary>
        public NandFlashDB.NandFlashCfgManager NFCfgDB;
        /// <summary>
        /// Devices still being identified, matched by storagePath; an entry is removed when
        /// identification finishes or the device is unplugged, and its result is copied into
        /// arrayPortCtrl.
        /// </summary>
        public List<PortCtrl> listPortCtrl;
        // port control information
        public enum PortStateType
        {
            /// <summary>
            /// Slot has no device; in free mapping mode AssignPortIndex hands out the first slot in
            /// this state.
            /// </summary>
            Empty = 0,
            /// <summary>
            /// Removed, NonQSDevice and Zombie are not assigned in this class; Refresh_SinglePort
            /// treats them like Empty.
            /// </summary>
            Removed = 1,
            /// <summary>
            /// Held by listPortCtrl entries while their DeviceIdentifier runs; UpdateUIButtons
            /// disables Detect while any entry is in this state.
            /// </summary>
            Identifying = 2,
            NonQSDevice = 3,
            /// <summary>
            /// NoFlash and UnknownFlash identification results are stored as Done, not as these
            /// states.
            /// </summary>
            NoFlash = 4,
            UnknownFlash = 5,
            /// <summary>
            /// Identified and startable; StartMP and the context-menu Start item only pick up slots
            /// in this state.
            /// </summary>
            Ready = 6,
            /// <summary>
            /// A worker is running; while any slot is here Detect and Setting stay disabled and the
            /// timeout check watches the slot.
            /// </summary>
            Sorting = 7,
            /// <summary>
            /// Set when identification ends without Ready, and by SortingFlowCompleteFunctionXL
            /// when a worker finishes.
            /// </summary>
            Done = 8,
            Zombie = 9
        }
        /// <summary>
        /// Per-device record. It is a struct, so reading it from the array, the list or a foreach
        /// gives a copy: changes must be written through arrayPortCtrl[idx] or stored back,
        /// otherwise they are lost.
        /// </summary>
        public struct PortCtrl
        {
            /// <summary>
            /// Board number taken from arrayPortMap, or -1 when nothing matched.
            /// </summary>
            public int boardIdx;
            /// <summary>
            /// Slot index 0..15 once assigned, -1 while the device only lives in listPortCtrl.
            /// </summary>
            public int PortIndex;
            public PortStateType State;

            /// <summary>
            /// Hub id, port id and storagePath of the device; storagePath is the key for list
            /// lookups, hub and port ids are the key for freeing a slot on removal.
            /// </summary>
            public DeviceIO.usb_port_device_info DevInfo;

            /// <summary>
            /// Runs identification for a list entry; stopped when the device is removed.
            /// </summary>
            public RentaLix.DeviceIdentifier DevIdentifier;
            /// <summary>
            /// Sorting worker created by StartMP from the flash operation flag; null until then.
            /// </summary>
            public WelsaRix.DGFlow_MainCtrlXL DGFlowWorker;

            /// <summary>
            /// Flash configuration reported by identification; its operationFlag picks the worker
            /// type and, with capacity, the timeout.
            /// </summary>
            public NandFlashDB.NandFlashCfg NFCFG;
            public string DiskPath;
            /// <summary>
            /// Value reported by identification, -1 before that; StartMP hands it to the worker as
            /// icVer.
            /// </summary>
            public int BinCode;

            /// <summary>
            /// Restarted when sorting starts; read by the timeout check and the elapsed-time
            /// display.
            /// </summary>
            public Stopwatch Timer;
            /// <summary>
            /// Seconds allowed for sorting, set by MainFormFunc.SetupSortingTime; -1 or 0 keeps the
            /// timeout check off for the slot.
            /// </summary>
            public double Timeout;
        }

        /// <summary>
        /// Fixed per-slot state indexed like portMsgArray; the constructor initialises every entry
        /// to Empty with -1 markers and its own Stopwatch.
        /// </summary>
        private PortCtrl[] arrayPortCtrl;

        /// <summary>
        /// Links a slot to a physical hub and hub port for the fixed mapping mode
        /// (portMappingMethodIdx 2).
        /// </summary>
        public struct LogicalPortMap
        {
            /// <summary>
            /// One-based board number; -1 after UpdateLogicalPortMap resets a slot no hub filled.
            /// </summary>
            public int boardIdx;
	        /// <summary>
	        /// Port number on the hub, 1..4, in an order chosen by sbPortOrdering.
	        /// </summary>
	        public int portId;
	        /// <summary>
	        /// Hub id from EnumUsbHub, compared with a device's deviceHubId.
	        /// </summary>
	        public int hubId;
        }
        /// <summary>
        /// Indexed by slot: a hub for zero-based board b fills slots b*4 to b*4+3, written by
        /// UpdateLogicalPortMap.
        /// </summary>
        private LogicalPortMap[] arrayPortMap;

        public delegate void DelegateUpdateUIPro();

        // Label colors
        private Color LabelDefaultColor = SystemColors.ButtonFace;
        private Color LabelDeviceReadyColor = SystemColors.ControlDarkDark;
        private Color LabelDeviceMPOK = Color.Green;
        /// <summary>
        /// Red foreground marks failed identification, a sorting timeout or a sorting error.
        /// </summary>
        private Color LabelDeviceMPFail = Color.Red;
        private Color LabelDuringMP = Color.Khaki;
        private Color LablelDefaultTextColor = Color.Black;

        // USB Device Information
        private DeviceIO.usb_port_device_info[] portMappingUSBInfo = new DeviceIO.usb_port_device_info[MAX_NUM_PORT];

        // Device event detection flow
        private RentaLix.RentaLix_DeviceListingFlow DLFlowCtrl = new RentaLix.RentaLix_DeviceListingFlow();

        // Right button popup menu
	    private ContextMenu cmPort;
        /// <summary>
        /// Created in InitializeUI; every 1.8 s it checks Sorting slots against their timeout.
        /// </summary>
        private Timer tmPort;

        /// <summary>
        /// Restarted each time a slot starts sorting.
        /// </summary>
        private Stopwatch UISortingTimeObj = new Stopwatch();

        /// <summary>
        /// Message id of QueryCancelAutoPlay, registered on the first WndProc call; 0 means not yet
        /// registered.
        /// </summary>
        private uint queryCancelAutoPlay = 0;

        #endregion
        #region Windows CROSS-PLATFORM WIN32 STRUCT
        /// <summary>
        /// Win32 device broadcast header; WndProc only reads dbch_DeviceType to keep volume events.
        /// Sequential layout makes Marshal.PtrToStructure map the fields in declaration order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
		private struct DEV_BROADCAST_HDR
		{
			public uint  dbch_Size;
			public uint  dbch_DeviceType;
			public uint  dbch_Reserved;
		}

		/// <summary>
		/// Layout of a volume broadcast: the header fields followed by a drive-letter bitmask and
		/// flags.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct DEV_BROADCAST_VOLUME
		{
			public uint  dbch_Size;
			public uint  dbch_Devicetype;
			public uint  dbch_Reserved;
			public uint  dbch_Unitmask;
            public UInt16 dbch_Flags;
		}

        /// <summary>
        /// Returns the system-wide message id for a name, the same id for every caller that passes
        /// that name; used for QueryCancelAutoPlay.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);
        #endregion

        #region Purpose Port Mapping

        /// <summary>
        /// Recomputes Detect and Setting from current state. A Sorting slot disables both;
        /// otherwise Setting is on and Detect is on only when no list entry is Identifying.
        /// Example: slot 3 Sorting gives both off; no slot sorting but one device still identifying
        /// gives Setting on, Detect off. Start and Stop are left alone here.
        /// </summary>
        private void UpdateUIButtons()
        {
            bool isSortingForPorts = false;
            bool isIdentifyingForDevices = false;

            for (int idx = 0; idx < arrayPortCtrl.Length; idx++)
            {
                if (arrayPortCtrl[idx].State == PortStateType.Sorting)
                {
                    isSortingForPorts = true;
                    break;
                }
            }
            // Identifying only appears on listPortCtrl entries, so this second scan goes over the
            // list, not the slot array.
            foreach (PortCtrl dev in listPortCtrl)
            {
                if (dev.State == PortStateType.Identifying)
                {
                    isIdentifyingForDevices = true;
                    break;
                }
            }

            if (isSortingForPorts)
            {
                // 若有燒錄中端口，無論如何都得關閉重新整理、設定功能
                button_Detect.Enabled = false;
                button_Setting.Enabled = false;
            }
            else
            {
                // 沒有燒錄中端口，則無論如何都得啟動設定功能
                if (isIdentifyingForDevices)
                {
                    button_Detect.Enabled = false;
                }
                else
                {
                    button_Detect.Enabled = true;
                }
                button_Setting.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Builds the controls, reads configuration and databases, resets per-slot state and then
        /// starts the device poller. The order matters: InitializeUI creates cmPort before the
        /// loops below attach it to every slot, and LoadMPConfigFile can switch engineering mode on
        /// before the mode is checked further down.
        /// </summary>
        public NormalMainForm()
        {
            // Form header
            CommonSetting.CommonSetting.defaultFormTitle = "UFD MP Tool";
            // Empty default log file name for DiskIO.
            DiskUtil.DiskIO.DefaultFilenameForLogging = "";

            InitializeComponent();

            // Creates cmPort, the timeout timer and the time labels; it must run before the loops
            // below that use cmPort.
            InitializeUI();

            appRootPath = System.Windows.Forms.Application.StartupPath + "\\";

            // Initial USB slots Label
            portMsgArray = new Label[MAX_NUM_PORT];
            // Slot i maps to label_PortMsg i; this index order, not the screen layout, decides
            // which label a slot number updates.
            portMsgArray[0] = label_PortMsg00;		// local USB slot-1
            portMsgArray[1] = label_PortMsg01;		// local USB slot-2
            portMsgArray[2] = label_PortMsg02;		// local USB slot-3
            portMsgArray[3] = label_PortMsg03;		// local USB slot-4
            portMsgArray[4] = label_PortMsg04;		// local USB slot-5
            portMsgArray[5] = label_PortMsg05;		// local USB slot-6
            portMsgArray[6] = label_PortMsg06;		// local USB slot-7
            portMsgArray[7] = label_PortMsg07;		// local USB slot-8
            portMsgArray[8] = label_PortMsg08;		// local USB slot-9
            portMsgArray[9] = label_PortMsg09;		// local USB slot-10
            portMsgArray[10] = label_PortMsg10;		// local USB slot-11
            portMsgArray[11] = label_PortMsg11;		// local USB slot-12
            portMsgArray[12] = label_PortMsg12;		// local USB slot-13
            portMsgArray[13] = label_PortMsg13;		// local USB slot-14
            portMsgArray[14] = label_PortMsg14;		// local USB slot-15
            portMsgArray[15] = label_PortMsg15;		// local USB slot-16
            // Tag carries the slot index so the shared context menu can tell which slot was
            // right-clicked.
            for (int idx = 0; idx < MAX_NUM_PORT; idx++)
            {
                portMsgArray[idx].BackColor = this.LabelDefaultColor;
                portMsgArray[idx].Tag = idx;
                portMsgArray[idx].ContextMenu = cmPort;
            }

            portButtonArray = new Button[MAX_NUM_PORT];
            portButtonArray[0] = button_MainPort00;
            portButtonArray[1] = button_MainPort01;
            portButtonArray[2] = button_MainPort02;
            portButtonArray[3] = button_MainPort03;
            portButtonArray[4] = button_MainPort04;
            portButtonArray[5] = button_MainPort05;
            portButtonArray[6] = button_MainPort06;
            portButtonArray[7] = button_MainPort07;
            portButtonArray[8] = button_MainPort08;
            portButtonArray[9] = button_MainPort09;
            portButtonArray[10] = button_MainPort10;
            portButtonArray[11] = button_MainPort11;
            portButtonArray[12] = button_MainPort12;
            portButtonArray[13] = button_MainPort13;
            portButtonArray[14] = button_MainPort14;
            portButtonArray[15] = button_MainPort15;
            for (int idx = 0; idx < MAX_NUM_PORT; idx++)
            {
                // Buttons show one-based two-digit numbers: slot 0 shows "01", slot 15 shows "16".
                portButtonArray[idx].Text = string.Format("{0:00}", idx + 1);
                portButtonArray[idx].Tag = (int)idx;
                portButtonArray[idx].ContextMenu = cmPort;
            }

            // show version of MP Tool on mainform
            label_MPVersion.Text = "Release Version: R" + string.Format("{0:00}", CommonSetting.CommonSetting.MP_MAIN_VERSION) + "." + string.Format("{0:0000}", CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION);
            if (CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION != 0)
            {
                label_MPVersion.Text += ".0" + CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION;
            }

            // Stop stays off until StartMP has started workers.
            button_StopMP.Enabled = false;

            NFCfgDB = new NandFlashDB.NandFlashCfgManager();
            // Builds the flash database from the nf folder under the executable.
            NFCfgDB.BulidDataBase(appRootPath + "\\nf");

            // Reads UFD_Mptool.dat and the files it names; it can turn engineering mode on and
            // disables Start when a file is missing.
            LoadMPConfigFile();
            
            CommonSetting.ERRCode.BuildErrMessage();

            // Show on mainform if enable engineering mode
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                this.label_InternalVer.Visible = true;
                this.label_InternalVer.Text = "Internal Version: R" + string.Format("{0:00}", CommonSetting.CommonSetting.MP_MAIN_VERSION) + "." + string.Format("{0:0000}", CommonSetting.CommonSetting.MP_VER_INTERN);
                if (CommonSetting.CommonSetting.MP_VER_INTERN_LAST != 0)
                {
                    label_InternalVer.Text += ".0" + CommonSetting.CommonSetting.MP_VER_INTERN_LAST;
                }
                this.label_EngineeringMode.Visible = true;
                Addon.LogSystem.OpenFile();
                Addon.MemoryUsageLog.OpenFile();
            }
            else
            {
                this.label_EngineeringMode.Visible = false;
                this.label_InternalVer.Visible = false;
            }

            // Initialize Port Info   
            arrayPortCtrl = new PortCtrl[MAX_NUM_PORT];
            arrayPortMap = new LogicalPortMap[MAX_NUM_PORT];
            for (int boardIdx = 0; boardIdx < arrayPortCtrl.Length; boardIdx++)
            {
                arrayPortCtrl[boardIdx].boardIdx = -1;
                arrayPortCtrl[boardIdx].State = PortStateType.Empty;
                arrayPortCtrl[boardIdx].PortIndex = -1;
                arrayPortCtrl[boardIdx].BinCode = -1;
                arrayPortCtrl[boardIdx].Timer = new Stopwatch();
                arrayPortCtrl[boardIdx].Timeout = -1;

                // boardIdx keeps the struct default 0 here; UpdateLogicalPortMap sets it to -1 on
                // its first reset.
                arrayPortMap[boardIdx].hubId = -1;
                arrayPortMap[boardIdx].portId = -1;
            }

            listPortCtrl = new List<PortCtrl>();
            listPortCtrl.Clear();

            // Load DataBase File of NandFlash Config
            if (!RentaLix.DeviceIdentifier.InitNandFlashDatabase(appRootPath + "\\nf"))//build nand db
            {
                MessageBox.Show("Failed when initializing Nand Flash Database!");
            }

            // Sets the disk filter driver to pass-through when it can be opened; if Open fails
            // nothing is changed.
            QSFilters.DiskFilter diskFilter = new QSFilters.DiskFilter();
            if (diskFilter.Open())
            {
                diskFilter.SetDriverState(QSFilters.DiskFilter.DriverState.PassthroughEnabled);
                diskFilter.Close();
            } 

            // Start auto event detection flow, or allow manual manipulation detection flow
            RentaLix.DevicePoller.Pause(UISetting.USBPortMappingOption.isEnableAutoDetect == false);
            RentaLix.DevicePoller.StartDevicePoller(DevicePollerCallback);

            CommonSetting.CommonSetting.USB_TIMEOUT_LEN = 100; // assume all timeout protocol must on assign config, this is only USB layer callback

            //處理主畫面分選統計
            CreatStatisticsUI();

        }

        //産生分選統計視窗
        private void CreatStatisticsUI()
        {
            // Builds eight rows in gpResultStatistics: a title at x=28 and a count at x=96, rows
            // 20 px apart from y=15. Example: row 2 sits at y=55 with the title "Bin2 --- "; the
            // last row is titled "Others --- ".
            Label[] BinNumberLabel = new Label[8];
            Label[] LabelTitle = new Label[8];
            // Only the count labels are kept; UpDateBinRecord parses and rewrites their text, so
            // each starts as "0".
            this.portBinArray = new Label[8];

            for (int i = 0; i < BinNumberLabel.Length; i++)
            {

                BinNumberLabel[i] = new Label();
                BinNumberLabel[i].Name = "lbBinNumber" + i;
                BinNumberLabel[i].AutoSize = false;
                // 18 px high: a 10 pt line needs 17 px with the fonts Mono uses, and a line that
                // does not fit is not drawn at all.
                BinNumberLabel[i].Size = new Size(40, 18);
                BinNumberLabel[i].TextAlign = ContentAlignment.MiddleLeft;
                BinNumberLabel[i].Font = new Font(BinNumberLabel[i].Font.FontFamily, 10, FontStyle.Regular);
                BinNumberLabel[i].Text = Convert.ToString(0);
                BinNumberLabel[i].Location = new System.Drawing.Point(96, 15 + (i * 20));
                //number
                this.portBinArray[i] = BinNumberLabel[i];
                this.gpResultStatistics.Controls.Add(BinNumberLabel[i]);



                LabelTitle[i] = new Label();
                LabelTitle[i].Name = "lbTitle" + i;
                LabelTitle[i].AutoSize = false;
                LabelTitle[i].Size = new Size(65, 18);
                LabelTitle[i].Font = new Font(LabelTitle[i].Font.FontFamily, 10, FontStyle.Regular);
                if (i == LabelTitle.Length - 1) LabelTitle[i].Text = "Others --- ";
                else LabelTitle[i].Text = "Bin" + i.ToString() + " --- ";
                LabelTitle[i].Location = new System.Drawing.Point(28, 15 + (i * 20));
                this.gpResultStatistics.Controls.Add(LabelTitle[i]);
            }
        }

        /// <summary>
        /// Creates the shared right-click menu, the timeout timer and sixteen elapsed-time labels.
        /// cmPort_Popup refers to the menu items by position (0 Refresh, 1 Start, 2 Stop), so their
        /// order here must stay.
        /// </summary>
        private void InitializeUI()
        {
            // Right button popup menu
            cmPort = new ContextMenu();
            cmPort.MenuItems.Add("Refresh", new EventHandler(Refresh_SinglePort));
            cmPort.MenuItems.Add("Start", new EventHandler(StartMP_SinglePort));
            cmPort.MenuItems.Add("Stop", new EventHandler(StopMP_SinglePort));
            cmPort.Popup += new EventHandler(cmPort_Popup);

            // MP timeout detection
            tmPort = new Timer();
            tmPort.Tick += new EventHandler(tmPort_CheckPortElapsedTime);
            // 1800 ms between timeout checks, so a timeout shows up to 1.8 s after it passes.
            tmPort.Interval = 1800;
            tmPort.Enabled = true;

            // The literal 16 equals MAX_NUM_PORT and must stay in step with it.
            this.portTimeArray = new Label[16];
            for (int i = 0; i < 16; i++)
            {
                Label ii = new Label();
                ii.Name = "TimeLabel" + i;
                ii.AutoSize = false;
                // 18 px high, as the statistics labels
                ii.Size = new Size(70, 18);
                ii.Font = new Font(ii.Font.FontFamily, 10, FontStyle.Regular);
                ii.Text = "";
                // Tag false: this slot's clock is idle until StartMP sets it true.
                ii.Tag = false;
                ii.TextAlign = ContentAlignment.TopCenter;


                // Finds the slot button with the matching name and places the time label 8 px left
                // of and 35 px below it; with no match the label keeps location (0,0).
                foreach (var portButton in groupBox1.Controls.OfType<Button>())
                {
                    String NT = "button_MainPort" + i.ToString("D2");
                    if (portButton.Name == NT)
                    {
                        ii.Location = new System.Drawing.Point(portButton.Location.X -8, portButton.Location.Y +35);
                    }
                }

                this.portTimeArray[i] = ii;
                this.groupBox1.Controls.Add(ii);
            }
            
        }

        /// <summary>
        /// Marks any Sorting slot whose elapsed time exceeds its timeout. Seconds are timer ticks
        /// divided by Stopwatch.Frequency; example: Timeout 600 with 700 s elapsed writes the
        /// timeout text in red. Only the label changes: the state stays Sorting and the worker
        /// keeps running.
        /// </summary>
        private void tmPort_CheckPortElapsedTime(object sender, EventArgs e)
        {
            // The timer is started inside InitializeUI, before the constructor creates
            // arrayPortCtrl, so a tick can arrive while the array is still null.
            if (arrayPortCtrl != null)
            {
                for (int idx = 0; idx < arrayPortCtrl.Length; idx++)
                {
                    if (arrayPortCtrl[idx].State == PortStateType.Sorting && arrayPortCtrl[idx].Timeout > 0 && arrayPortCtrl[idx].Timer != null)
                    {
                        double tt = (double)(arrayPortCtrl[idx].Timer.ElapsedTicks) / (double)Stopwatch.Frequency;
                        if (tt > arrayPortCtrl[idx].Timeout)
                        {
                            portMsgArray[idx].Text = "工作逾時!";
                            portMsgArray[idx].ForeColor = LabelDeviceMPFail;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables menu items from the clicked slot's state: Sorting allows only Stop, Ready allows
        /// Refresh and Start, every other state allows only Refresh.
        /// </summary>
        private void cmPort_Popup(object sender, EventArgs e)
        {
            // SourceControl is the label or button that opened the menu; its Tag is the slot index
            // set in the constructor.
            int idx = (int)cmPort.SourceControl.Tag;
            // Set menu item status according port's state
            switch (arrayPortCtrl[idx].State)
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

        // Right-Button Menu Item: Single Port Refresh
        private void Refresh_SinglePort(object sender, EventArgs e)
        {
            // Slots with an identified device are identified again as a fresh device: a new list
            // entry copies DevInfo and gets a new DeviceIdentifier, and the slot goes Empty until
            // the callback fills it. Slots without a usable device are set Empty and the poller is
            // asked to scan again.
            int idx = (int)cmPort.SourceControl.Tag;
            switch (arrayPortCtrl[idx].State)
            {
                case PortStateType.NoFlash:
                case PortStateType.UnknownFlash:
                case PortStateType.Ready:
                case PortStateType.Done:
                    PortCtrl newPortCtrl;
                    // Treat as a new device
                    newPortCtrl = new PortCtrl();
                    newPortCtrl.DevInfo = arrayPortCtrl[idx].DevInfo;
                    newPortCtrl.PortIndex = -1;
                    newPortCtrl.State = PortStateType.Identifying;
                    
                    newPortCtrl.DGFlowWorker = null;
                    newPortCtrl.DevIdentifier = new RentaLix.DeviceIdentifier();
                    newPortCtrl.DevIdentifier.InitDeviceIdentifier(newPortCtrl.DevInfo, new RentaLix.StatusCallback(DeviceIdentifierCallback));

                    // DevInfo is left in the slot, so free-mode AssignPortIndex finds this slot
                    // again by storagePath when the result comes back.
                    arrayPortCtrl[idx].State = PortStateType.Empty;
                    // The entry must be in the list before StartDeviceIdentifier, because the
                    // callback looks it up there by storagePath.
                    listPortCtrl.Add(newPortCtrl);

                    newPortCtrl.DevIdentifier.StartDeviceIdentifier();
                    break;

                case PortStateType.Empty:
                case PortStateType.Removed:
                case PortStateType.NonQSDevice:
                case PortStateType.Zombie:
                    arrayPortCtrl[idx].State = PortStateType.Empty;
                    RentaLix.DevicePoller.Trigger();
                    break;
            }
            UpdateUIButtons();
        }

        // Right-Button Menu Item: Single Port Start MP
        private void StartMP_SinglePort(object sender, EventArgs e)
        {
            // Starts only this slot; StartMP skips it unless it is Ready.
            int idx = (int)cmPort.SourceControl.Tag;
            StartMP(idx);
            
        }

        // Right-Button Menu Item: Single Port Stop MP
        private void StopMP_SinglePort(object sender, EventArgs e)
        {
            // The menu only enables Stop for Sorting slots, which StartMP has given a worker.
            int idx = (int)cmPort.SourceControl.Tag;
            arrayPortCtrl[idx].DGFlowWorker.WorkStop();
        }

        /// <summary>
        /// Handles one poller report, removals first and arrivals second. A removed device is
        /// stopped and dropped from listPortCtrl by storagePath, and its slot is cleared by hub and
        /// port id. An arriving device that already has a list entry or maps to no slot is skipped;
        /// the rest get a list entry and a DeviceIdentifier.
        /// </summary>
        private void DevicePollerCallback(object msg)
        {
            RentaLix.DevicePoller.DevicePollerStatus DevPollerSts = (RentaLix.DevicePoller.DevicePollerStatus)msg;
            int idx;
            int pidx;


            // 处理移除设备
            if (DevPollerSts.deviceRemoval != null)
            {
                for (idx = 0; idx < DevPollerSts.deviceRemoval.Length; idx++)
                {
                    // fetch PortCtrl by storagePath in DevPollerSts.deviceRemoval[idx]
                    for (pidx = 0; pidx < listPortCtrl.Count; pidx++)
                    {
                        // Only the first entry with this storagePath is removed.
                        if (listPortCtrl[pidx].DevInfo.storagePath == DevPollerSts.deviceRemoval[idx].storagePath)
                        {
                            // FIX CRASH: if MP is running, user execute detection, and found unplug event.
                            if (listPortCtrl[pidx].DGFlowWorker != null)
                            {
                                // Errors from WorkStop are swallowed so the removal still goes
                                // through.
                                try
                                {
                                    listPortCtrl[pidx].DGFlowWorker.WorkStop();
                                }
                                catch
                                {
                                }
                            }
                            if (listPortCtrl[pidx].DevIdentifier != null)
                            {
                                listPortCtrl[pidx].DevIdentifier.Stop();
                            }
                            // RemoveAt inside the loop is harmless because the loop breaks right
                            // after.
                            listPortCtrl.RemoveAt(pidx);
                            break;
                        }
                    }

                    // Slots are matched by hub and port id, not storagePath, so a slot is freed
                    // even when no list entry existed for the device.
                    for (pidx = 0; pidx < arrayPortCtrl.Length; pidx++)
                    {
                        if (arrayPortCtrl[pidx].DevInfo.deviceHubId == DevPollerSts.deviceRemoval[idx].deviceHubId &&
                            arrayPortCtrl[pidx].DevInfo.devicePortId == DevPollerSts.deviceRemoval[idx].devicePortId)
                        {
                            // FIX CRASH: if MP is running, user execute detection, and found unplug event.
                            if (arrayPortCtrl[pidx].State == PortStateType.Sorting)
                            {
                                if (arrayPortCtrl[pidx].DGFlowWorker != null)
                                {
                                    arrayPortCtrl[pidx].DGFlowWorker.WorkStop();
                                    // Only a Sorting slot's worker is stopped and cleared; in
                                    // other states DGFlowWorker keeps its value.
                                    arrayPortCtrl[pidx].DGFlowWorker = null;
                                }
                            }

                            arrayPortCtrl[pidx].State = PortStateType.Empty;
                            // A default DevInfo stops this slot from matching the old device's ids
                            // or path.
                            arrayPortCtrl[pidx].DevInfo = new DeviceIO.usb_port_device_info();
                            arrayPortCtrl[pidx].PortIndex = -1;
                            portMsgArray[pidx].Text = "";
                            portMsgArray[pidx].BackColor = LabelDefaultColor;
                            portMsgArray[pidx].ForeColor = LablelDefaultTextColor;
                            portButtonArray[pidx].Text = string.Format("{0:00}", pidx + 1);
                            break;
                        }
                    }

                }
            }

            // 處理到來设备
            if (DevPollerSts.deviceArrival != null)
            {
                // Identifiers are collected and started after the loop, so every new entry is
                // already in listPortCtrl before any callback looks for it.
                List<RentaLix.DeviceIdentifier> DIObjsToIdent = new List<RentaLix.DeviceIdentifier>();
                // 更新端口與装置的关系
                if (UISetting.USBPortMappingOption.portMappingMethodIdx == 2)
                {
                    // In fixed mapping mode the hub table is rebuilt for each arrival batch, so
                    // AssignPortIndex compares against the hubs present now.
                    this.UpdateLogicalPortMap();
                }

                // 遍列後到设备
                for (idx = 0; idx < DevPollerSts.deviceArrival.Length; idx++)
                {
                    // 若已存在，则直接跳过
                    bool isExisted = false;
                    for (pidx = 0; pidx < listPortCtrl.Count; pidx++)
                    {
                        if (listPortCtrl[pidx].DevInfo.storagePath == DevPollerSts.deviceArrival[idx].storagePath)
                        {
                            isExisted = true;
                            break;
                        }
                    }
                    if (isExisted == true)
                    {
                        MessageBox.Show("XX");
                        continue;
                    }

                    // 若无法对应端口，则直接跳过
                    if (this.AssignPortIndex(DevPollerSts.deviceArrival[idx]) < 0)
                    {
                        // A device that maps to no slot gets no entry, so it is ignored until a
                        // later scan reports it again.
                        continue;
                    }

                    // 创建识别流程专用cookie
                    PortCtrl newPortCtrl = new PortCtrl();
                    newPortCtrl.DevInfo = DevPollerSts.deviceArrival[idx];
                    // PortIndex is worked out again in DeviceIdentifierCallback; -1 here only
                    // marks the entry as not yet placed.
                    newPortCtrl.PortIndex = -1;
                    newPortCtrl.State = PortStateType.Identifying;

                    newPortCtrl.DGFlowWorker = null;
                    newPortCtrl.DevIdentifier = new RentaLix.DeviceIdentifier();
                    newPortCtrl.DevIdentifier.InitDeviceIdentifier(newPortCtrl.DevInfo, new RentaLix.StatusCallback(DeviceIdentifierCallback));
                    DIObjsToIdent.Add(newPortCtrl.DevIdentifier);

                    listPortCtrl.Add(newPortCtrl);
                }

                // 分批启动識别流程
                foreach (RentaLix.DeviceIdentifier DIObj in DIObjsToIdent)
                {
                    DIObj.StartDeviceIdentifier();
                }
            }

            // 更新按键状态
            UpdateUIButtons();
        }

        /// <summary>
        /// Rebuilds arrayPortMap from the connected hubs. A hub whose path carries one of two fixed
        /// ID prefixes and a numeric third '#' field N from 1 to 4 fills slots (N-1)*4 to (N-1)*4+3
        /// with board N, its hub id and ports 4..1 or 1..4 by sbPortOrdering. Example: N=2 with
        /// sbPortOrdering 0 gives slots 4..7 with ports 4,3,2,1. It returns true on every path.
        /// </summary>
        private bool UpdateLogicalPortMap()
        {
            bool isSuccess = true;

            DeviceIO.usb_hub_info[] hubInfoList = null;
            DeviceIO.USB.EnumUsbHub(ref hubInfoList);

            // Reset All Items
            for (int idx = 0; idx < arrayPortMap.Length; idx++)
            {
                arrayPortMap[idx].boardIdx = -1;
                arrayPortMap[idx].hubId = -1;
                arrayPortMap[idx].portId = -1;
            }

            // 利用Hub's devicePath中的HubNum來判別
            for (int hIdx = 0; hIdx < hubInfoList.Length; hIdx++)
            {
                // Device path split on '#': field 1 holds the ID prefix, field 2 the board number.
                string[] hLoc = hubInfoList[hIdx].devicePath.ToString().Trim().Split('#');
                // A field shorter than 17 characters cannot hold the prefix, so the hub is
                // skipped.
                if (hLoc[1].Length < 17) continue;
                if (hLoc[1].Substring(0, 17) != "vid_05e3&pid_0610" && hLoc[1].Substring(0, 17) != "vid_05e3&pid_0608") continue;

                int boardIdx = 0;
                try
                {
                    try
                    {
                        // A non-numeric or missing field skips the hub; boards are one-based in
                        // the path and zero-based here.
                        boardIdx = int.Parse(hLoc[2]) - 1;
                    }
                    catch
                    {
                        continue; // Skip if convert error
                    }
                    // Only boards 1..4 fit the 16 slots; a field of 0 or less gives a negative
                    // array index, which the outer catch turns into a skip.
                    if (boardIdx >= 4) continue;

                    for (int pIdx = 0; pIdx < 4; pIdx++)
                    {
                        arrayPortMap[(boardIdx * 4 + pIdx)].boardIdx = boardIdx + 1;
                        arrayPortMap[(boardIdx * 4 + pIdx)].hubId = hubInfoList[hIdx].hub_id;
                        if (UISetting.USBPortMappingOption.sbPortOrdering == 0)
                        {
                            // Reversed order: position 0 maps to port 4 and position 3 to port 1.
                            arrayPortMap[(boardIdx * 4 + pIdx)].portId = 4 - pIdx;   // PortId: From USB view; 1, 2, 3, 4
                        }
                        else
                        {
                            arrayPortMap[(boardIdx * 4 + pIdx)].portId = pIdx + 1;   // PortId: From USB view; 1, 2, 3, 4
                        }
                    }
                }
                catch
                {
                    continue; // Skip if the board index is out of range
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Maps a device to a slot index, or -1, by the configured method. Mode 0 reuses the slot
        /// already holding the same storagePath, else takes the first Empty slot; mode 1 matches
        /// each slot's configured hub device path and port; any other mode matches arrayPortMap's
        /// hub and port ids. It only reads state and changes nothing.
        /// </summary>
        private int AssignPortIndex(DeviceIO.usb_port_device_info DevInfo)
        {
            int PortIndex = -1;
            if (UISetting.USBPortMappingOption.portMappingMethodIdx == 0)
            {
                bool isExist = false;
                // Free Assignment; check if the device is existed in PortCtrl
                for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                {
                    // The first pass only decides whether a slot holds this storagePath; the
                    // second finds its index.
                    if (DevInfo.storagePath == arrayPortCtrl[idx].DevInfo.storagePath)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (isExist)
                {
                    for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                    {
                        if (DevInfo.storagePath == arrayPortCtrl[idx].DevInfo.storagePath)
                        {
                            PortIndex = idx;
                            break;
                        }
                    }
                }
                else
                {
                    for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                    {
                        // First Empty slot in index order; -1 when all 16 are taken.
                        if (arrayPortCtrl[idx].State == PortStateType.Empty)
                        {
                            PortIndex = idx;
                            break;
                        }
                    }
                }
            }
            else if (UISetting.USBPortMappingOption.portMappingMethodIdx == 1)
            {
                // Enumerates hubs on every call; deviceHubId is used as an index into the hub list
                // to get that hub's device path.
                DeviceIO.usb_hub_info[] hubInfoList = null;
                DeviceIO.usb_dev_info[] usbInfoList = null;
                DeviceIO.USB.EnumUsbHub(ref hubInfoList);
                DeviceIO.USB.EnumUsbDevice(hubInfoList, ref usbInfoList);

                // Set Assignment 
                for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                {
                    if (UISetting.USBPortMappingOption.assignPortHubNumber[idx] == (hubInfoList[DevInfo.deviceHubId]).devicePath &&
                        UISetting.USBPortMappingOption.assignPortPortNumber[idx] == DevInfo.devicePortId)
                    {
                        PortIndex = idx;
                        break;
                    }
                }
            }
            else
            {
                // Purpose Assignment
                for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                {
                    if (arrayPortMap[idx].hubId == DevInfo.deviceHubId &&
                        arrayPortMap[idx].portId == DevInfo.devicePortId)
                    {
                        PortIndex = idx;
                        break;
                    }
                }
            }
            return PortIndex;
        }

        // return -1 == error; 
        private int AssignBoardIndex(DeviceIO.usb_port_device_info DevInfo)
        {
            // Follows the three modes of AssignPortIndex. For a new device in mode 0 and in the
            // other modes it returns arrayPortMap's board number for the matching slot; for a
            // device already placed in mode 0 it returns that slot index; with no match it returns
            // -1.
            int BoardIdx = -1;
            if (UISetting.USBPortMappingOption.portMappingMethodIdx == 0)
            {
                bool isExist = false;
                // Free Assignment; check if the device is existed in PortCtrl
                for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                {
                    if (DevInfo.storagePath == arrayPortCtrl[idx].DevInfo.storagePath)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (isExist)
                {
                    for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                    {
                        if (DevInfo.storagePath == arrayPortCtrl[idx].DevInfo.storagePath)
                        {
                            BoardIdx = idx;
                            break;
                        }
                    }
                }
                else
                {
                    for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                    {
                        if (arrayPortCtrl[idx].State == PortStateType.Empty)
                        {
                            BoardIdx = arrayPortMap[idx].boardIdx;
                            break;
                        }
                    }
                }
            }
            else if (UISetting.USBPortMappingOption.portMappingMethodIdx == 1)
            {
                // Set Assignment 
                for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                {
                    if (UISetting.USBPortMappingOption.assignPortHubNumber[idx] == DevInfo.storagePath &&
                        UISetting.USBPortMappingOption.assignPortPortNumber[idx] == DevInfo.devicePortId)
                    {
                        BoardIdx = arrayPortMap[idx].boardIdx;
                        break;
                    }
                }
            }
            else
            {
                // Purpose Assignment
                for (int idx = 0; idx < MAX_NUM_PORT; idx++)
                {
                    if (arrayPortMap[idx].hubId == DevInfo.deviceHubId &&
                        arrayPortMap[idx].portId == DevInfo.devicePortId)
                    {
                        
                        BoardIdx = arrayPortMap[idx].boardIdx;
                        break;
                    }
                }
            }
            return BoardIdx;
        }

        /// <summary>
        /// Receives progress and results from a DeviceIdentifier. It finds the list entry with the
        /// same storagePath, removing it on the final status, recomputes slot and board, and only
        /// for an Identifying entry with a slot shows progress or turns the result into a slot
        /// state. A status for a device no longer in the list leaves portCtrl Empty, so nothing on
        /// screen changes.
        /// </summary>
        private void DeviceIdentifierCallback(object msg)
        {
            RentaLix.DeviceIdentifier.DeviceIdentifierStatus DevIdentStatus = (RentaLix.DeviceIdentifier.DeviceIdentifierStatus)msg;
            PortCtrl portCtrl;
            // Fallback when no list entry matches; its Empty state fails the Identifying check
            // below.
            portCtrl = new PortCtrl();
            portCtrl.State = PortStateType.Empty;
            for (int i = 0; i < listPortCtrl.Count; i++)
            {
                if (listPortCtrl[i].DevInfo.storagePath == DevIdentStatus.DeviceInfo.storagePath)
                {
                    portCtrl = listPortCtrl[i];
                    if (DevIdentStatus.IdentFinished == true)
                    {
                        // Removed only on the final status, so progress updates keep finding the
                        // entry.
                        listPortCtrl.RemoveAt(i);
                    }
                    break;
                }
            }


            // Slot and board are looked up again here because mapping and free slots are read at
            // the time of this status, not at arrival.
            portCtrl.PortIndex = AssignPortIndex(portCtrl.DevInfo);
            portCtrl.boardIdx = AssignBoardIndex(portCtrl.DevInfo);


            if (portCtrl.State == PortStateType.Identifying && portCtrl.PortIndex >= 0)
            {
                portCtrl.DiskPath = DevIdentStatus.DiskPath;

                // Default background color for ports:
                portMsgArray[portCtrl.PortIndex].ForeColor = LablelDefaultTextColor;
                portMsgArray[portCtrl.PortIndex].BackColor = LabelDefaultColor;
                portMsgArray[portCtrl.PortIndex].Text = "";
                // Font reset to 12 pt Arial with the given charset byte on every status.
                portMsgArray[portCtrl.PortIndex].Font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));

                if (DevIdentStatus.IdentFinished == true)
                {
                    // 识别结束 (成功、失敗)
                    switch (DevIdentStatus.IdentResult)
                    {
                        // In this case the result is never Ready, so the slot ends Done with the
                        // device info text in red, and the slot record is filled as for a normal
                        // result.
                        case RentaLix.IdentificationResult.WrongFlashTypeOnMLCMode:
                            portMsgArray[portCtrl.PortIndex].ForeColor = LabelDeviceMPFail;
                            if (portCtrl.PortIndex != -1)
                            {
                                if (DevIdentStatus.IdentResult == RentaLix.IdentificationResult.Ready)
                                {
                                    arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Ready;
                                    portMsgArray[portCtrl.PortIndex].BackColor = LabelDefaultColor;
                                }
                                else
                                {

                                    arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Done;
                                }
                                portMsgArray[portCtrl.PortIndex].Text = RentaLix.DeviceIdentifier.GenerateDeviceInfoString(DevIdentStatus, CommonSetting.CommonSetting.enableEngineeringMode);
                                if (portCtrl.DiskPath != null && portCtrl.DiskPath.Trim().Length > 0)
                                {
                                    portButtonArray[portCtrl.PortIndex].Text = portCtrl.DiskPath;
                                }
                                arrayPortCtrl[portCtrl.PortIndex].boardIdx = portCtrl.boardIdx;
                                arrayPortCtrl[portCtrl.PortIndex].DevInfo = portCtrl.DevInfo;
                                arrayPortCtrl[portCtrl.PortIndex].PortIndex = portCtrl.PortIndex;
                                arrayPortCtrl[portCtrl.PortIndex].NFCFG = DevIdentStatus.NFCFG;
                                arrayPortCtrl[portCtrl.PortIndex].BinCode = DevIdentStatus.BinCode;
                            }
                            break;
                        // Handled the same way as the case above.
                        case RentaLix.IdentificationResult.WrongFlashTypeOnTLCMode:
                            portMsgArray[portCtrl.PortIndex].ForeColor = LabelDeviceMPFail;
                            if (portCtrl.PortIndex != -1)
                            {
                                if (DevIdentStatus.IdentResult == RentaLix.IdentificationResult.Ready)
                                {
                                    arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Ready;
                                    portMsgArray[portCtrl.PortIndex].BackColor = LabelDefaultColor;
                                }
                                else
                                {

                                    arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Done;
                                }
                                portMsgArray[portCtrl.PortIndex].Text = RentaLix.DeviceIdentifier.GenerateDeviceInfoString(DevIdentStatus, CommonSetting.CommonSetting.enableEngineeringMode);
                                if (portCtrl.DiskPath != null && portCtrl.DiskPath.Trim().Length > 0)
                                {
                                    portButtonArray[portCtrl.PortIndex].Text = portCtrl.DiskPath;
                                }
                                arrayPortCtrl[portCtrl.PortIndex].boardIdx = portCtrl.boardIdx;
                                arrayPortCtrl[portCtrl.PortIndex].DevInfo = portCtrl.DevInfo;
                                arrayPortCtrl[portCtrl.PortIndex].PortIndex = portCtrl.PortIndex;
                                arrayPortCtrl[portCtrl.PortIndex].NFCFG = DevIdentStatus.NFCFG;
                                arrayPortCtrl[portCtrl.PortIndex].BinCode = DevIdentStatus.BinCode;
                            }
                            break;
                        // Ready makes the slot startable; NoFlash and UnknownFlash are stored as
                        // Done and turned red below. The slot record (board, DevInfo, slot, flash
                        // config, bin code) is copied only in this group and the two above, and
                        // StartMP reads it from there.
                        case RentaLix.IdentificationResult.Ready:
                        case RentaLix.IdentificationResult.NoFlash:
                        case RentaLix.IdentificationResult.UnknownFlash:
                            if (portCtrl.PortIndex != -1)
                            {
                                if (DevIdentStatus.IdentResult == RentaLix.IdentificationResult.Ready)
                                {
                                    arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Ready;
                                    portMsgArray[portCtrl.PortIndex].BackColor = LabelDefaultColor;
                                }
                                else
                                {
                                    arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Done;
                                }

                                portMsgArray[portCtrl.PortIndex].Text = RentaLix.DeviceIdentifier.GenerateDeviceInfoString(DevIdentStatus, CommonSetting.CommonSetting.enableEngineeringMode);
                                // The button shows the disk path instead of the slot number when
                                // identification reported one.
                                if (portCtrl.DiskPath != null && portCtrl.DiskPath.Trim().Length > 0)
                                {
                                    portButtonArray[portCtrl.PortIndex].Text = portCtrl.DiskPath;
                                }
                                arrayPortCtrl[portCtrl.PortIndex].boardIdx = portCtrl.boardIdx;
                                arrayPortCtrl[portCtrl.PortIndex].DevInfo = portCtrl.DevInfo;
                                arrayPortCtrl[portCtrl.PortIndex].PortIndex = portCtrl.PortIndex;
                                arrayPortCtrl[portCtrl.PortIndex].NFCFG = DevIdentStatus.NFCFG;
                                arrayPortCtrl[portCtrl.PortIndex].BinCode = DevIdentStatus.BinCode;
                            }
                            break;
                        // Abort frees the slot and clears its text.
                        case RentaLix.IdentificationResult.Abort:
                            arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Empty;
                            portMsgArray[portCtrl.PortIndex].Text = "";
                            break;
                        // These failures show the result name and mark the slot Done; only this
                        // group also stores the reported DeviceInfo in the slot.
                        case RentaLix.IdentificationResult.IdentIspFail:
                        case RentaLix.IdentificationResult.LostSystemInfo:
                        case RentaLix.IdentificationResult.LostSystemInfoOnCE0:
                        case RentaLix.IdentificationResult.LostSystemInfoOnCE1:
                        case RentaLix.IdentificationResult.IncompatibleFirmware:
                            portMsgArray[portCtrl.PortIndex].Text = DevIdentStatus.IdentResult.ToString();
                            arrayPortCtrl[portCtrl.PortIndex].DevInfo = DevIdentStatus.DeviceInfo;
                            arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Done;
                            break;
                        // Open and IO failures show the result name and end Done without storing
                        // device info in the slot.
                        case RentaLix.IdentificationResult.OpenFail:
                        case RentaLix.IdentificationResult.IOFail:
                            portMsgArray[portCtrl.PortIndex].Text = DevIdentStatus.IdentResult.ToString();
                            arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Done;
                            break;
                        // Any other result frees the slot.
                        default:
                            arrayPortCtrl[portCtrl.PortIndex].State = PortStateType.Empty;
                            portMsgArray[portCtrl.PortIndex].Text = "";
                            break;
                    }

                    //發現任何異常均更改portMsg的字體顏色為紅色
                    if (arrayPortCtrl[portCtrl.PortIndex].State != PortStateType.Ready && arrayPortCtrl[portCtrl.PortIndex].State != PortStateType.Empty)
                    {
                        portMsgArray[portCtrl.PortIndex].ForeColor = LabelDeviceMPFail;
                    }
                }
                else
                {
                    // Update message for porcess not finished
                    portMsgArray[portCtrl.PortIndex].Text = DevIdentStatus.Msg;
                }
            }

            // Runs for every status, including ones that changed nothing, so Detect comes back
            // once the last identification finishes.
            UpdateUIButtons();
        }

        ///////////////////////////////////////////////////////////////
        //										ini檔讀寫                         
        ///////////////////////////////////////////////////////////////

        /// <summary>
        /// 讀取MP設定檔
        /// </summary>
        private void LoadMPConfigFile()
        {
            // Reads UFD_Mptool.dat from the executable folder. It names the last setting file
            // (always relative) and the port mapping file (relative or absolute by a flag), and
            // holds title, IC version, engineering flag and timing values. The setting file is
            // then loaded into the option classes and the mapping file after it; each missing file
            // writes a red warning to the info box and disables Start.
            string cfgPath= appRootPath + "UFD_Mptool.dat";
            if (File.Exists(cfgPath))
            {
                const string INI_SECTION = "MPToolConfig";
                bool hasAbsoPath;
                Addon.IniFileReader iniReader = new Addon.IniFileReader(cfgPath);

                // cfgPath now names the setting file, joined to appRootPath.
                cfgPath = appRootPath + iniReader.GetString(INI_SECTION, "LastMPSettingFile");

                // When false the mapping file name is joined to appRootPath; when true it is used
                // as given.
                hasAbsoPath = iniReader.GetBool(INI_SECTION, "LastPortMappingSettingAbsoPath");
                if (hasAbsoPath == false)
                {
                    
                    CommonSetting.CommonSetting.settingPortMappingFilePath = appRootPath + iniReader.GetString(INI_SECTION, "LastPortMappingSettingFile");
                }
                else
                {
                    CommonSetting.CommonSetting.settingPortMappingFilePath = iniReader.GetString(INI_SECTION, "LastPortMappingSettingFile");
                }
                
                if (iniReader.GetString(INI_SECTION, "FormTitle") != "")
                {
                    CommonSetting.CommonSetting.defaultFormTitle = iniReader.GetString(INI_SECTION, "FormTitle");
                }

                // ICVER "UD2001" selects 1 and any other non-empty value selects 2; the value is
                // also appended to the title, e.g. "UFD MP Tool UD2001".
                if(iniReader.GetString(INI_SECTION, "ICVER") != "")
                {
                   string Icver_S= iniReader.GetString(INI_SECTION, "ICVER");

                   if (Icver_S == "UD2001")
                   {
                       CommonSetting.ICVersionSetting.IC_VERSION_SETTING_DAT = 1;
                   }
                   else// 2002
                   {
                       CommonSetting.ICVersionSetting.IC_VERSION_SETTING_DAT = 2;
                   }
                   CommonSetting.CommonSetting.defaultFormTitle = CommonSetting.CommonSetting.defaultFormTitle + " " + Icver_S;
                }

                // Chopper=50 turns engineering mode on; any other value leaves it as it was.
                // SaveMPConfigFile writes this key back only while the mode is on.
                if (iniReader.GetString(INI_SECTION, "Chopper") == "50")
                {
                    CommonSetting.CommonSetting.enableEngineeringMode = true;
                }

                // Each of these reads passes the current value as the fallback, so a missing key
                // keeps it.
                CommonSetting.NonXTALSetting.trimRetryCnt = (int)iniReader.GetUInt32(INI_SECTION, "TrimRetryCount", (uint)CommonSetting.NonXTALSetting.trimRetryCnt);
                CommonSetting.NonXTALSetting.trimTimingGap = (int)iniReader.GetUInt32(INI_SECTION, "TrimTimingGap", (uint)CommonSetting.NonXTALSetting.trimTimingGap);
                CommonSetting.NonXTALSetting.deviceDetectTimingGap = (int)iniReader.GetUInt32(INI_SECTION, "DeviceDetectTimingGap", (uint)CommonSetting.NonXTALSetting.deviceDetectTimingGap);
                CommonSetting.NonXTALSetting.deviceStableTimingGap = (int)iniReader.GetUInt32(INI_SECTION, "DeviceStableTimingGap", (uint)CommonSetting.NonXTALSetting.deviceStableTimingGap);
                CommonSetting.NonXTALSetting.deviceStableCnt = (int)iniReader.GetUInt32(INI_SECTION, "DeviceStableCount", (uint)CommonSetting.NonXTALSetting.deviceStableCnt);
                CommonSetting.NonXTALSetting.preTrimDeviceChangeWaitTime = (int)iniReader.GetUInt32(INI_SECTION, "PreTrimDeviceChangeWaitTime", (uint)CommonSetting.NonXTALSetting.preTrimDeviceChangeWaitTime);
                CommonSetting.NonXTALSetting.preTrimTimingGap = (int)iniReader.GetUInt32(INI_SECTION, "PreTrimTimingGap", (uint)CommonSetting.NonXTALSetting.preTrimTimingGap);
                CommonSetting.NonXTALSetting.preTrimCnt = (int)iniReader.GetUInt32(INI_SECTION, "PreTrimCnt", (uint)CommonSetting.NonXTALSetting.preTrimCnt);
                // These two reads pass no fallback argument.
                CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC = iniReader.GetUInt8(INI_SECTION, "SortingSpeedLvl_TS19nmTLC");

                CommonSetting.SortingSetting.IC_NF_VOLTAGE = iniReader.GetUInt8(INI_SECTION, "VOLTAGE(HEX)");

                CommonSetting.CommonSetting.isEnablePreLoadDataCompare = iniReader.GetBool(INI_SECTION, "EnablePreLoadDataCompare");
                
                
                
                // Default value setting for other settings
                ManufactureOption.InitialOption();     // "ManufactoryOptions" section
                NandFlashBinSetting.InitialOption();
                USBOption.InitialOption();             // "USBParameters" section
                USBPortMappingOption.InitialOption();  // "USBPortMappingSetting" section
                ManufactureTableSetting.InitialOption();
                SortingResultUI.InitialOption();

                Addon.IniFileReader iniReader_port;
                if (File.Exists(cfgPath))
                {
                        iniReader_port = new Addon.IniFileReader(cfgPath);
                        CommonSetting.CommonSetting.settingFilePath = cfgPath;
                        OperateINIFile.LoadMainINI2Class(CommonSetting.CommonSetting.settingFilePath);
                        // Checking the radio button whose TabIndex equals the stored language
                        // fires LanguageChange_CheckedChanged, which applies that language.
                        foreach (var button in panel1.Controls.OfType<RadioButton>())
                        {
                            if (button.TabIndex == SortingResultUI.CurrLanguage) button.Checked = true;
                        }
                        //load
                        if (File.Exists(CommonSetting.CommonSetting.settingPortMappingFilePath))
                        {
                            OperateINIFile.LoadPortMappingINI2Class(CommonSetting.CommonSetting.settingPortMappingFilePath);
                                            // update main form
                            MainFormFunc.UpdateMainFormInfo(this.richTextBox_mp_info, this);
                        }
                        else
                        {
                            hasAbsoPath = false;
                            // Falls back to a default mapping file name while Start stays
                            // disabled.
                            CommonSetting.CommonSetting.settingPortMappingFilePath = "Port Mapping.ini";
                            richTextBox_mp_info.SelectionColor = Color.Red;
                            richTextBox_mp_info.AppendText("Warning!!!" + Environment.NewLine);
                            richTextBox_mp_info.SelectionColor = Color.Red;
                            richTextBox_mp_info.AppendText("Port Mapping INI dosen't exists." + Environment.NewLine);
                            richTextBox_mp_info.SelectionColor = Color.Red;
                            richTextBox_mp_info.AppendText("Please Go to \"Setting\"-> \"Port Mapping Tab \"  then assign port or load a Port Mapping INI file.");
                            button_StartMP.Enabled = false;
                            // [warning]load config fail
                        }
                    }
                else
                {
                    richTextBox_mp_info.SelectionColor = Color.Red;
                    richTextBox_mp_info.AppendText("Warning!!!" + Environment.NewLine);
                    richTextBox_mp_info.SelectionColor = Color.Red;

                    // Only the part after the last backslash is shown.
                    string[] lastSettingFileName = cfgPath.Trim().Split('\\');

                    richTextBox_mp_info.AppendText("Last Setting File: " + lastSettingFileName[lastSettingFileName.Length - 1] + " dosen't exists." + Environment.NewLine);
                    richTextBox_mp_info.SelectionColor = Color.Red;
                    richTextBox_mp_info.AppendText("Please Click \"Setting\" Button then create or load a setting file.");
                    button_StartMP.Enabled = false;                    
                    // [warning]show settting form
                }

            }
            else
            {
                richTextBox_mp_info.SelectionColor = Color.Red;
                richTextBox_mp_info.AppendText("Warning!!!" + Environment.NewLine);
                richTextBox_mp_info.SelectionColor = Color.Red;
                richTextBox_mp_info.AppendText("MP Config File dosen't exists." + Environment.NewLine);
                richTextBox_mp_info.SelectionColor = Color.Red;
                richTextBox_mp_info.AppendText("Please Click \"Setting\" Button then create or load a setting file.");
                button_StartMP.Enabled = false;
                // [warning]show setting form
            }
        }

        /// <summary>
        /// Rewrites UFD_Mptool.dat in UTF-16 with the keys LoadMPConfigFile reads. The setting file
        /// is stored by name only, since loading joins it to appRootPath. The mapping file is
        /// stored by name with flag 0 when its folder equals appRootPath, else by full path with
        /// flag 1; example: appRootPath "D:\\Tool\\" and mapping "D:\\Tool\\a.ini" give flag 0 and
        /// "a.ini".
        /// </summary>
        private void SaveMPConfigFile()
        {
            string CFGPath = appRootPath + "UFD_Mptool.dat";
            StreamWriter srw = new StreamWriter(CFGPath, false, Encoding.Unicode);
            srw.WriteLine("[MPToolConfig]");

            String fullpath = CommonSetting.CommonSetting.settingFilePath.Trim();
            string[] SettingFileName;
            SettingFileName = fullpath.Split('\\');            

            srw.WriteLine("LastMPSettingFile=" + SettingFileName[SettingFileName.Length - 1]);

            String portMappingPath = "";
            String fullpathMapping = CommonSetting.CommonSetting.settingPortMappingFilePath.Trim();
            string[] portMappingFileName;
            portMappingFileName = fullpathMapping.Split('\\');

            // Rebuilds the folder part with a trailing backslash so it compares equal to
            // appRootPath.
            for (byte i = 0; i < portMappingFileName.Length - 1; ++i)
            {
                portMappingPath = portMappingPath + portMappingFileName[i] + "\\";
            }

            
            if (appRootPath == portMappingPath)
            {
                srw.WriteLine("LastPortMappingSettingAbsoPath=0");
                srw.WriteLine("LastPortMappingSettingFile=" + portMappingFileName[portMappingFileName.Length - 1]);
            }
            else
            {
                srw.WriteLine("LastPortMappingSettingAbsoPath=1");
                srw.WriteLine("LastPortMappingSettingFile=" + CommonSetting.CommonSetting.settingPortMappingFilePath);
            }

            srw.WriteLine("FormTitle=" + CommonSetting.CommonSetting.defaultFormTitle);

            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                srw.WriteLine("Chopper=50");
            }

            srw.WriteLine("TrimRetryCount=" + CommonSetting.NonXTALSetting.trimRetryCnt);
            srw.WriteLine("TrimTimingGap=" + CommonSetting.NonXTALSetting.trimTimingGap);
            srw.WriteLine("DeviceDetectTimingGap=" + CommonSetting.NonXTALSetting.deviceDetectTimingGap);
            srw.WriteLine("DeviceStableTimingGap=" + CommonSetting.NonXTALSetting.deviceStableTimingGap);
            srw.WriteLine("DeviceStableCount=" + CommonSetting.NonXTALSetting.deviceStableCnt);
            srw.WriteLine("PreTrimDeviceChangeWaitTime=" + CommonSetting.NonXTALSetting.preTrimDeviceChangeWaitTime);
            srw.WriteLine("PreTrimTimingGap=" + CommonSetting.NonXTALSetting.preTrimTimingGap);
            srw.WriteLine("PreTrimCnt=" + CommonSetting.NonXTALSetting.preTrimCnt);
            srw.WriteLine("SortingSpeedLvl_TS19nmTLC=" + CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC);
            // Voltage is written in hex with an "h" suffix, e.g. 26 as "1Ah".
            srw.WriteLine("VOLTAGE(HEX)=" + string.Format("{0:X}", CommonSetting.SortingSetting.IC_NF_VOLTAGE) + "h");
            srw.WriteLine("EnablePreLoadDataCompare=" + (CommonSetting.CommonSetting.isEnablePreLoadDataCompare ? 1 : 0));

            srw.WriteLine("FormType=0");
            srw.Close();
            srw = null;

            MainFormFunc.UpdateMainFormInfo(this.richTextBox_mp_info, this);
        }

        /////////////////////////////////////////////////////////////////////
        //										EVENT FUNC.					   //
        /////////////////////////////////////////////////////////////////////

        // define the SettingCompleteEventFun for triggered by instance of MpSettingTool.cs
        public void SettingCompleteEventFun()
        {
            // Called by the settings form through SettingCompleteEvent; saving also refreshes the
            // info box.
            SaveMPConfigFile();

            
            MainFormFunc.UpdateMainFormInfo(this.richTextBox_mp_info, this);
        }
        public void MpFlowCompleteEventFunction(int portIdx, int isMpProgessError)
        {
        }
        // SortingFlowCompleteFunction
        private static int mpUsingPortNumber = 0;
        /// <summary>
        /// Static, so shared by every form instance; SortingFlowCompleteFunction compares the two
        /// to re-enable Detect and Setting.
        /// </summary>
        private static int mpDonePortNumber = 0;
        private void timer_detect_unplug_device_flow_Tick(object sender, EventArgs e)
        {
        }

        private void checkBox_isAutoStart_CheckedChanged(object sender, EventArgs e)
        {
        }

        public void UpDateBinRecord(int BinLevel)
        {
            // Adds one to a bin counter; any level outside 0..6 counts in row 7 ("Others").
            // Example: level 9 adds to Others, and level 3 turns "4" into "5". The text is parsed
            // back to a number, so these labels must only hold digits.
            if (BinLevel > 6 || BinLevel < 0)  BinLevel = 7;

            int iBinCount = System.Convert.ToInt32(portBinArray[BinLevel].Text);
            iBinCount++;
            portBinArray[BinLevel].Text = iBinCount.ToString();
        }

        public void StopTimeLabel(int PortIdx)
        {
            // Freezes the slot's clock text; once no slot is marked, UISortingTime_Tick turns
            // itself off.
            portTimeArray[PortIdx].Tag = false;
        }

        public void SortingFlowCompleteFunction(int portIdx, int isSortingProcessErr)
        {
            // Processes pending window messages first, then marks errors 1 and 2 in red; 0 leaves
            // the label as is. Once mpDonePortNumber reaches mpUsingPortNumber, Detect and Setting
            // are enabled again.
            System.Windows.Forms.Application.DoEvents();
            if (isSortingProcessErr == 0)
            {
            
            }
            else if (isSortingProcessErr == 1)
            {
                portMsgArray[portIdx].ForeColor = LabelDeviceMPFail;
            }
            else if (isSortingProcessErr == 2)
            {
                portMsgArray[portIdx].ForeColor = LabelDeviceMPFail;
            }


            mpDonePortNumber++;
            if (mpDonePortNumber >= mpUsingPortNumber)
            { 
                //Enable Detected Button
                button_Detect.Enabled = true;
                button_Setting.Enabled = true;
            }
        }

        public void SortingFlowCompleteFunctionXL(int portIdx, int isSortingProcessErr)
        {
            // Completion callback wired by StartMP: the slot becomes Done, errors 1 and 2 turn its
            // label red, and UpdateUIButtons re-enables Detect and Setting once no slot is
            // Sorting.
            this.arrayPortCtrl[portIdx].State = PortStateType.Done;
            if (isSortingProcessErr == 0)
            {

            }
            else if (isSortingProcessErr == 1)
            {
                portMsgArray[portIdx].ForeColor = LabelDeviceMPFail;
            }
            else if (isSortingProcessErr == 2)
            {
                portMsgArray[portIdx].ForeColor = LabelDeviceMPFail;
            }
            UpdateUIButtons();
        }

        public void EnableCheckUISettingPwd()
        {
            // Shows the password form without blocking and centres it over this form; the answer
            // arrives later through SettingFinishPassword. Example: main form 800 wide at x=100
            // with a child 400 wide gives x=100+200=300; a child at least as wide is aligned to
            // the main form's left edge, and height works the same way.
            FormUIEnterPwd UILogoutForm = new FormUIEnterPwd();
            UILogoutForm.uiSettingFinishPwd = new UISettingFinshPassword(SettingFinishPassword);
            UILogoutForm.Show();
            Point startPoint;
            startPoint = new Point();
            if (UILogoutForm.Size.Width < this.Size.Width)
            {
                startPoint.X = (int)((this.Size.Width - UILogoutForm.Size.Width) / 2);
                startPoint.X = startPoint.X + this.Location.X;
            }
            else
            {
                startPoint.X = this.Location.X;
            }

            if (UILogoutForm.Size.Height < this.Size.Height)
            {
                startPoint.Y = (int)((this.Size.Height - UILogoutForm.Size.Height) / 2);
                startPoint.Y = startPoint.Y + this.Location.Y;
            }
            else
            {
                startPoint.Y = this.Location.Y;
            }
            UILogoutForm.Location = startPoint;
            
            
        }
        public void SettingFinishPassword(bool isPwdCorrect)
        {
            // The settings form opens either way; a wrong password makes it call DisableUIUnits.
            InitialSettingForm(isPwdCorrect);

        }
        private void InitialSettingForm(bool isPwdCorrect)
        {
            // Builds the settings form, wires completion to SettingCompleteEventFun, shows it and
            // then centres it with the same rule as the password form.
            FormUISetting uiSettingForm = new FormUISetting();
            Point startPoint = new Point();
            uiSettingForm.UpdateUIContainer();

            uiSettingForm.SettingCompleteEvent = new UISettingCompleteEventFunction(SettingCompleteEventFun);
            if (isPwdCorrect == false)
            {
                uiSettingForm.isPwdCorrect = false;
                uiSettingForm.DisableUIUnits();
            }
            else
            {
                uiSettingForm.isPwdCorrect = true;
            }
            uiSettingForm.Show();

            if (uiSettingForm.Size.Width < this.Size.Width)
            {
                startPoint.X = (int)((this.Size.Width - uiSettingForm.Size.Width) / 2);
                startPoint.X = startPoint.X + this.Location.X;
            }
            else
            {
                startPoint.X = this.Location.X;
            }

            if (uiSettingForm.Size.Height < this.Size.Height)
            {
                startPoint.Y = (int)((this.Size.Height - uiSettingForm.Size.Height) / 2);
                startPoint.Y = startPoint.Y + this.Location.Y;
            }
            else
            {
                startPoint.Y = this.Location.Y;
            }
            uiSettingForm.Location = startPoint;

        }

        private void StartEngineeringUI(int portIdx)
        {
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {              
            }
        }
        /////////////////////////////////////////////////////
        // Event Function Definition
        /////////////////////////////////////////////////////

        private void button_start_mp_Click(object sender, EventArgs e)
        {
            // Starts every Ready slot.
            StartMP();
        }
        
        private void button_setting_Click(object sender, EventArgs e)
        {
            // Polling is paused before the password and settings forms open.
            RentaLix.DevicePoller.Pause(true);
            EnableCheckUISettingPwd();
        }

        private void button_stop_mp_Click(object sender, EventArgs e)
        {
            // Stops every Sorting slot's worker. tempPortCtrl is a struct copy, but DGFlowWorker
            // is a class reference, so WorkStop reaches the real worker.
            PortCtrl PortTemp;
            foreach (PortCtrl tempPortCtrl in this.arrayPortCtrl)
            {
                if (tempPortCtrl.State == PortStateType.Sorting)
                {                    
                    PortTemp = tempPortCtrl;
                    PortTemp.DGFlowWorker.WorkStop();
                }
            }
        }

        private void button_redetect_Click(object sender, EventArgs e)
        {
            // Runs only when no device is mid-identification. It clears all slots, then in PCB
            // mode starts the listing flow (16 ports, 20 s timeout, 10 retries) whose callback
            // triggers the poller; otherwise it triggers the poller directly.
            if (listPortCtrl.Count == 0)
            {
                button_Detect.Enabled = false;
                // RefreshPortStatus also clears the poller's listing and signals an arrival, so
                // every present device is reported again.
                RefreshPortStatus();
                for (int idx = 0; idx < arrayPortCtrl.Length; idx++)
                {
                    this.portMsgArray[idx].TextAlign = ContentAlignment.TopCenter;
                    this.portTimeArray[idx].Text = "";
                }
                if (UISetting.USBPortMappingOption.isEnablePCBMode)
                {
                    RentaLix.RentaLix_DeviceListingFlow.DlParameter dlPara = new RentaLix.RentaLix_DeviceListingFlow.DlParameter();
                    dlPara.MaxPortCount = 16;
                    dlPara.Timeout = 20.0;
                    dlPara.QueryRetryCount = 10;
                    for (int idx = 0; idx < arrayPortCtrl.Length; idx++)
                    {
                        portMsgArray[idx].Text = "Looking for Devices..." ;
                    }
                    DLFlowCtrl.Start(dlPara, new RentaLix.StatusCallback(DeviceListingCallBack));
                }
                else
                {
                    RentaLix.DevicePoller.Trigger();
                }
            }
        }

        private void DeviceListingCallBack(object msg)
        {
            // Progress from the listing flow: each log message is logged and the percent shown is
            // HitCount / (HitCountThreshold + 1) * 100, e.g. 3 hits with threshold 9 show 30.0%.
            // When finished it clears the labels, stops the flow and triggers the poller if
            // devices were found, else only restores the buttons.
            RentaLix.RentaLix_DeviceListingFlow.DlStatus DlStatus = (RentaLix.RentaLix_DeviceListingFlow.DlStatus)msg;
    
            int idx;
            if (DlStatus.LogMsg != "")
            {
                Addon.LogSystem.WriteLogFile(string.Format("DeviceLister\t{0}", DlStatus.LogMsg));
                for (idx = 0; idx < arrayPortCtrl.Length; idx++)
                {
                    portMsgArray[idx].Text = string.Format("Looking for Devices...({0:0.0}%)", (double)DlStatus.HitCount / (DlStatus.HitCountThreshold + 1) * 100.0);
                }
            }
            if (DlStatus.Finished)
            {
                for (idx = 0; idx < arrayPortCtrl.Length; idx++)
                {
                    portMsgArray[idx].Text = "";
                }
                DLFlowCtrl.Stop(0);
                if (DlStatus.DeviceCount > 0)
                {
                    RentaLix.DevicePoller.Trigger();
                }
                else
                {
                    UpdateUIButtons();
                }
            }
        }

        /////////////////////////////////////////////////////
        // Main Window Items
        /////////////////////////////////////////////////////
        private void button_USBPort01_Click(object sender, EventArgs e)
        {
            // ENGINEERING MODEMAIN FRAME [USB Port Row 01]
            if (CommonSetting.CommonSetting.enableEngineeringMode == false) return;
            // Engineering mode only: a Ready slot 0 opens the flash test form with its flash
            // config, bin code and device info, centred like the other child forms. The other slot
            // buttons have empty handlers.
            if (arrayPortCtrl[0].State == PortStateType.Ready)
            {
                FormEngineer_NFTest formNFTest = new FormEngineer_NFTest();
                formNFTest.NFCFG = arrayPortCtrl[0].NFCFG;
                formNFTest.icVerCode = arrayPortCtrl[0].BinCode;
                formNFTest.USBPortInfo = arrayPortCtrl[0].DevInfo;
                
                
                Point startPoint;
                startPoint = new Point();
                formNFTest.Show();
                    
                if (formNFTest.Size.Width < this.Size.Width)
                {
                    startPoint.X = (int)((this.Size.Width - formNFTest.Size.Width) / 2);
                    startPoint.X = startPoint.X + this.Location.X;
                }
                else
                {
                    startPoint.X = this.Location.X;
                }

                if (formNFTest.Size.Height < this.Size.Height)
                {
                    startPoint.Y = (int)((this.Size.Height - formNFTest.Size.Height) / 2);
                    startPoint.Y = startPoint.Y + this.Location.Y;
                }
                else
                {
                    startPoint.Y = this.Location.Y;
                }
                formNFTest.Location = startPoint;
            }
        }
        private void button_USBPort02_Click(object sender, EventArgs e) { }
        private void button_USBPort03_Click(object sender, EventArgs e) { }
        private void button_USBPort04_Click(object sender, EventArgs e) { }
        private void button_USBPort05_Click(object sender, EventArgs e) { }
        private void button_USBPort06_Click(object sender, EventArgs e) { }
        private void button_USBPort07_Click(object sender, EventArgs e) { }
        private void button_USBPort08_Click(object sender, EventArgs e) { }
        private void button_USBPort09_Click(object sender, EventArgs e) { }
        private void button_USBPort10_Click(object sender, EventArgs e) { }
        private void button_USBPort11_Click(object sender, EventArgs e) { }
        private void button_USBPort12_Click(object sender, EventArgs e) { }
        private void button_USBPort13_Click(object sender, EventArgs e) { }
        private void button_USBPort14_Click(object sender, EventArgs e) { }
        private void button_USBPort15_Click(object sender, EventArgs e) { }
        private void button_USBPort16_Click(object sender, EventArgs e) { }


        private void button_KillAll_Click(object sender, EventArgs e) { }

        //用來捕獲設備的插拔
        protected override void WndProc(ref Message m)
        {
	        // The base form handles the message first. Then QueryCancelAutoPlay is answered with
	        // 1, which tells the shell to cancel AutoPlay while this window is in the foreground,
	        // and with auto-detect on, volume arrivals and removals are passed to the poller.
	        base.WndProc (ref m);

            // RegisterWindowMessage returns the same id for the same name, so one lookup is
            // enough.
            if (queryCancelAutoPlay == 0)
            {
                queryCancelAutoPlay = RegisterWindowMessage("QueryCancelAutoPlay");
            }
            if (m.Msg == queryCancelAutoPlay)
	        {
		        m.Result = (IntPtr)1;
	        }

            if (m.Msg == WM_DEVICECHANGE)
            {
                if (UISetting.USBPortMappingOption.isEnableAutoDetect)
                {
                    IntPtr ptr = m.WParam;
                    DEV_BROADCAST_HDR dHeader;
                    switch (ptr.ToInt32())
                    {
                        // A device has been inserted and is now available.
                        case DBT_DEVICEARRIVAL:
                            dHeader = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

                            // Header type 2 is the Win32 volume broadcast type; other device
                            // classes are ignored.
                            if (dHeader.dbch_DeviceType == 0x00000002)
                            {
                                RentaLix.DevicePoller.DeviceArrival();
                            }
                            break;

                        // A device has been removed.
                        case DBT_DEVICEREMOVECOMPLETE:
                            dHeader = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

                            if (dHeader.dbch_DeviceType == 0x00000002)
                            {
                                RentaLix.DevicePoller.DeviceRemoval();
                            }
                            break;
                    }
                
                }
            }

        }

        private void comboBox_AutoDetectNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// KeyPreview lets these keys reach the form before the focused control. F5 acts like
        /// Detect only while that button is enabled; Space starts all Ready slots without checking
        /// any button state.
        /// </summary>
        private void MainFormHotKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (button_Detect.Enabled)
                {
                    button_redetect_Click(sender, e);
                }
            }
            else if (e.KeyCode == Keys.Space)
            {
                StartMP();
            }
        }

        private void buttonUSBTest_Click(object sender, EventArgs e)
        {
        }

        private void auto_detect_timer_Tick(object sender, EventArgs e)
        {
        }

        private void button_ResetUSBPort_Click(object sender, EventArgs e)
        {
            // Runs the devcon tool from the Utility folder to restart every device whose id starts
            // with USB\, if the tool exists; the process is not waited for.
            String DevNodePath = System.Windows.Forms.Application.StartupPath+ "\\Utility\\devcon.exe";
            if (File.Exists(DevNodePath))
            {
                Process.Start(DevNodePath, "restart @USB\\*");
            }
        }

        private void CloseProgram(object sender, FormClosingEventArgs e)
        {
            // MainFormFunc does its closing work first, then every running worker is stopped and
            // cleared.
            MainFormFunc.CloseMainForm();

            // stop all running sorting flows
            for (int idx = 0; idx < arrayPortCtrl.Length; idx++)
            {
                if (this.arrayPortCtrl[idx].State == PortStateType.Sorting)
                {
                    if (this.arrayPortCtrl[idx].DGFlowWorker != null)
                    {
                        this.arrayPortCtrl[idx].DGFlowWorker.WorkStop();
                        this.arrayPortCtrl[idx].DGFlowWorker = null;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every slot to Empty with default label text, colours and numbering, leaving
        /// workers, timers and listPortCtrl as they are; then resets the poller's listing and
        /// signals an arrival.
        /// </summary>
        private void RefreshPortStatus()
        {
            
            for (int idx = 0; idx < arrayPortCtrl.Length; idx++)
            {
                arrayPortCtrl[idx].State = PortStateType.Empty;
                arrayPortCtrl[idx].DevInfo = new DeviceIO.usb_port_device_info();
                portMsgArray[idx].Text = "";
                portMsgArray[idx].BackColor = LabelDefaultColor;
                portMsgArray[idx].ForeColor = LablelDefaultTextColor;
                portButtonArray[idx].Text = string.Format("{0:00}", idx + 1);
            }
            RentaLix.DevicePoller.ClearDeviceListing();
            RentaLix.DevicePoller.DeviceArrival();
        }

        /////////////////////////////////////////////
        // Sorting Operation
        /////////////////////////////////////////////

        private void StartMP()
        {
            // -1 selects all slots.
            StartMP(-1);
        }

        // PortIndex < 0: start all ready ports
        private void StartMP(int PortIndex)
        {
            // Disables the buttons, builds a worker for each Ready slot (or only the given one),
            // configures it and starts all workers after the loop. A slot whose operationFlag
            // matches none of the known values is skipped and stays Ready. At the end Start and
            // Stop are enabled, and Detect and Setting follow UpdateUIButtons.
            button_StartMP.Enabled = false;
            button_Detect.Enabled = false;
            button_Setting.Enabled = false;
            // Drives the elapsed-time labels; it turns itself off when no slot is marked.
            UISortingTime.Enabled = true;

            List<WelsaRix.DGFlow_MainCtrlXL> workersToStart = new List<WelsaRix.DGFlow_MainCtrlXL>();
            for (int idx = 0; idx < arrayPortCtrl.Length; idx++)
            {
                // With a given index every other slot is skipped.
                if (PortIndex >= 0 && PortIndex != idx) continue;
                if (arrayPortCtrl[idx].State != PortStateType.Ready) continue;

                CreatTimeLable(idx);
                portTimeArray[idx].Tag = true;

                // Select sorting flow by operation flag
                if (arrayPortCtrl[idx].NFCFG.operationFlag == 0x10)
                {
                    // Each operation flag selects a worker subclass: 0x10, the pair 0x21 and 0x22,
                    // and 0x20 each have their own.
                    arrayPortCtrl[idx].DGFlowWorker = new WelsaRix.DGFlow_MainCtrlXL_eX3();
                }
                else if (arrayPortCtrl[idx].NFCFG.operationFlag == 0x21 || arrayPortCtrl[idx].NFCFG.operationFlag == 0x22)
                {
                    arrayPortCtrl[idx].DGFlowWorker = new WelsaRix.DGFlow_MainCtrlXL_19nmeX2();
                }
                else if (arrayPortCtrl[idx].NFCFG.operationFlag == 0x20)
                {
                    arrayPortCtrl[idx].DGFlowWorker = new WelsaRix.DGFlow_MainCtrlXL_eX2();
                }
                else
                {
                    // Unsupported flag: the clock mark is undone and the slot stays Ready.
                    portTimeArray[idx].Tag = false;
                    continue;
                }

                // Timeout seconds come from capacity and operation flag; tmPort compares the
                // slot's elapsed time against this value.
                MainFormFunc.SetupSortingTime(out arrayPortCtrl[idx].Timeout, arrayPortCtrl[idx].NFCFG.capacity, arrayPortCtrl[idx].NFCFG.operationFlag);
                arrayPortCtrl[idx].DGFlowWorker.icVer = arrayPortCtrl[idx].BinCode;
                arrayPortCtrl[idx].DGFlowWorker.NFCFG = arrayPortCtrl[idx].NFCFG;
                arrayPortCtrl[idx].DGFlowWorker.USBPortInfo = arrayPortCtrl[idx].DevInfo;
                if (CommonSetting.Engineer_NFSetup.isEnableNFSetup && CommonSetting.CommonSetting.enableEngineeringMode)
                {
                    if (CommonSetting.Engineer_NFSetup.blkNumber != 0)
                    {
                        // The engineering override of blocks per die applies only when non-zero
                        // and is set on the worker's NFCFG after it was assigned above.
                        arrayPortCtrl[idx].DGFlowWorker.NFCFG.blkNumPerDie = (uint)CommonSetting.Engineer_NFSetup.blkNumber;
                    }
                }
                Addon.LogSystem.WriteLogFile(idx, "Assign Device  Path: " + arrayPortCtrl[idx].DevInfo.storagePath);
                arrayPortCtrl[idx].DGFlowWorker.USBPortInfo = arrayPortCtrl[idx].DevInfo;
                arrayPortCtrl[idx].DGFlowWorker.boardNumber = (byte)arrayPortCtrl[idx].boardIdx;
                arrayPortCtrl[idx].DGFlowWorker.portMappingIdx = idx;
                // Completion, bin and clock callbacks point back to this form; each new worker
                // gets one handler of each.
                arrayPortCtrl[idx].DGFlowWorker.SortingFlowCompleteFunction = new WelsaRix.SortingFlowCompleteFunction(SortingFlowCompleteFunctionXL);
                arrayPortCtrl[idx].DGFlowWorker.UpDateDelegate += new WelsaRix.UpDateUIBinRecord(UpDateBinRecord);
                arrayPortCtrl[idx].DGFlowWorker.StopTimeLabelDelegate += new WelsaRix.StopTimeLabel(StopTimeLabel);

                // Serial number
                arrayPortCtrl[idx].DGFlowWorker.serialNumberFinal = UISetting.USBOption.serialNumberBegin;
                if (UISetting.USBOption.serialNumberGenerateMethodIdx == 0)
                {
                    // Per-slot seed: a random base plus idx, so slots started in the same loop get
                    // different digit streams. Example: length 8 gives eight characters, each '0'
                    // to '9'.
                    Random seedRandom = new Random();
                    Random digitRandom = new Random(seedRandom.Next(0, 999999) + idx);
                    char[] serialChars = new char[UISetting.USBOption.serialNumberLength];
                    for (int cIdx = 0; cIdx < UISetting.USBOption.serialNumberLength; cIdx++)
                    {
                        // Next('0', '9' + 1) returns codes 48..57, the digit characters, because
                        // the upper bound is exclusive.
                        serialChars[cIdx] = (char)digitRandom.Next('0', '9' + 1);
                    }
                    arrayPortCtrl[idx].DGFlowWorker.serialNumberFinal = new string(serialChars);
                }
                if (UISetting.ManufactureOption.isEnableNFSorting)
                {
                    // With sorting enabled the stored serial counter advances once per started
                    // slot.
                    MainFormFunc.IncreaseUsbSerialNumber();
                }

                // The worker writes its progress straight to this slot's label.
                arrayPortCtrl[idx].DGFlowWorker.mainFormPortLabel = portMsgArray[idx];
                portMsgArray[idx].Text = "Initial Sorting ...";
                portMsgArray[idx].BackColor = LabelDefaultColor;

                // Load sorting log files
                if (UISetting.ManufactureOption.isEnableNFSorting && UISetting.ManufactureOption.manufactoryModeIdx == 2)
                {
                    // In manufacturing mode 2 the user picks one log file per CE, two when
                    // nfSelectCE is 1; a cancelled dialog leaves that entry null.
                    byte ceCount;
                    if (UISetting.ManufactureOption.nfSelectCE == 1)
                    {
                        ceCount = 2;
                    }
                    else
                    {
                        ceCount = 1;
                    }
                    arrayPortCtrl[idx].DGFlowWorker.sortingLogFilePath = new string[ceCount];
                    OpenFileDialog logFileDialog = new OpenFileDialog();
                    for (byte ceIdx = 0; ceIdx < ceCount; ceIdx++)
                    {
                        logFileDialog.Title = "Load Log File on Port: " + idx + " CE: " + ceIdx;
                        logFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Log\\";
                        logFileDialog.RestoreDirectory = true;
                        logFileDialog.ShowReadOnly = true;
                        logFileDialog.Filter = "Sorting Log File/ XML Log (.log/.xml)|*.log;*.xml";
                        if (logFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            arrayPortCtrl[idx].DGFlowWorker.sortingLogFilePath[ceIdx] = logFileDialog.FileName;
                        }
                    }
                }

                // The slot timer restarts from zero, and the shared UI stopwatch restarts with
                // each started slot.
                arrayPortCtrl[idx].Timer = new Stopwatch();
                arrayPortCtrl[idx].Timer.Stop();
                arrayPortCtrl[idx].Timer.Reset();
                arrayPortCtrl[idx].Timer.Start();
                UISortingTimeObj = new Stopwatch();
                UISortingTimeObj.Start();

                // The state becomes Sorting before WorkStart, so UpdateUIButtons and the timeout
                // check already see the slot as running.
                arrayPortCtrl[idx].State = PortStateType.Sorting;
                portMsgArray[idx].ForeColor = LablelDefaultTextColor;
                workersToStart.Add(arrayPortCtrl[idx].DGFlowWorker);
            }

            if (UISetting.ManufactureOption.isEnableNFSorting)
            {
                // The option classes are written back to the setting file before any worker
                // starts.
                OperateINIFile.SaveMainClass2INI(CommonSetting.CommonSetting.settingFilePath);
            }

            // Workers start only after every slot is set up, so the file dialogs above do not run
            // while some ports are already sorting.
            foreach (WelsaRix.DGFlow_MainCtrlXL worker in workersToStart)
            {
                worker.WorkStart();
            }

            UpdateUIButtons();
            button_StartMP.Enabled = true;
            button_StopMP.Enabled = true;
        }

        private void CreatTimeLable(int idx)
        {
        }

        private void button_DiskFilterStatus_Click(object sender, EventArgs e)
        {
            // The disk filter button is handled entirely by MainFormFunc.
            MainFormFunc.ClickMainFormDFDButton(this.button_DiskFilterStatus);
        }

        private void LanguageChange_CheckedChanged(object sender, EventArgs e)
        {
            
            // Both the button being unchecked and the one being checked raise this event; only the
            // one turning checked does work. It sets the UI culture from the button text,
            // re-applies texts, rebuilds the version labels, reloads the setting file and stores
            // the language by TabIndex.
            RadioButton checkedButton = sender as RadioButton;
            if (checkedButton.Checked)
            {
                // Matching on Text relies on the radio buttons showing exactly these strings.
                switch (checkedButton.Text)
                {
                    case "English":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                        Language.LanguageChange.Apply(this, "en-US");
                        break;
                        
                    case "繁體中文":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
                        Language.LanguageChange.Apply(this, "zh-TW");
                        break;
                        
                    case "简体中文":
                        // The thread culture uses zh-CHS while the language resources are applied
                        // as zh-CN.
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                        Language.LanguageChange.Apply(this, "zh-CN");
                        break;
                        
                }
                MainFormFunc.UpdateMainFormInfo(this.richTextBox_mp_info, this);
                MainFormFunc.GetAndSetDFDStatus(this.button_DiskFilterStatus);
                if (CommonSetting.CommonSetting.enableEngineeringMode)
                {
                    this.label_InternalVer.Visible = true;
                    this.label_InternalVer.Text = "Internal Version: R" + string.Format("{0:00}", CommonSetting.CommonSetting.MP_MAIN_VERSION) + "." + string.Format("{0:0000}", CommonSetting.CommonSetting.MP_VER_INTERN);
                    if (CommonSetting.CommonSetting.MP_VER_INTERN_LAST != 0)
                    {
                        label_InternalVer.Text += ".0" + CommonSetting.CommonSetting.MP_VER_INTERN_LAST;
                    }
                    this.label_EngineeringMode.Visible = true;
                }
                else
                {
                    this.label_EngineeringMode.Visible = false;
                    this.label_InternalVer.Visible = false;
                }
                this.label_MPVersion.Text = "Release Version: R" + string.Format("{0:00}", CommonSetting.CommonSetting.MP_MAIN_VERSION) + "." + string.Format("{0:0000}", CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION);
                if (CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION != 0)
                {
                    label_MPVersion.Text += ".0" + CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION;
                }
                OperateINIFile.LoadMainINI2Class(CommonSetting.CommonSetting.settingFilePath);
                // TabIndex is the stored language code; LoadMPConfigFile checks the button with
                // the same TabIndex.
                SortingResultUI.CurrLanguage = checkedButton.TabIndex;
            }
            
        }

        private void NormalMainForm_Load(object sender, EventArgs e)
        {
            // Disk filter status and main-form setup run once the window loads, after
            // construction.
            MainFormFunc.GetAndSetDFDStatus(this.button_DiskFilterStatus);
            MainFormFunc.InitialMainForm();
        }

        private void NormalMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Appends a [CurrLanguage] section with the chosen language to the end of the setting
            // file, encoded with code page 950.
            string Filename = CommonSetting.CommonSetting.settingFilePath;
            FileStream fs = File.Open(Filename, FileMode.Append);
            StreamWriter srw = new StreamWriter(fs, Encoding.GetEncoding(950));
            srw.WriteLine("[CurrLanguage]");
            srw.WriteLine("CurrLanguage=" + SortingResultUI.CurrLanguage);
            srw.Close();
        }

        private void UISortingTime_Tick(object sender, EventArgs e)
        {
            // Each second, every slot whose time label Tag is true shows its Stopwatch as
            // hh:mm:ss; example: 3,725,000 ms shows 01:02:05. The Tag is compared through its
            // string form, so only a bool true counts. When no slot is marked the timer disables
            // itself.
            bool runFlag = false;
            for (int portNo = 0; portNo < this.portTimeArray.Length; portNo++)
            {
                TimeSpan AA = TimeSpan.FromMilliseconds((double)this.arrayPortCtrl[portNo].Timer.ElapsedMilliseconds);
                string tempStrs = this.portTimeArray[portNo].Tag.ToString();
                if (tempStrs == "True")
                {
                    this.portTimeArray[portNo].Text = string.Format("{0:D2}:{1:D2}:{2:D2}", AA.Hours, AA.Minutes, AA.Seconds);
                    runFlag = true;
                }
            }

            if (runFlag == false)
            {
                this.UISortingTime.Enabled = false;
            }
        }
    }
}
