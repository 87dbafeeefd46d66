/*
 * Drives a pendrive recovery window. On load it clears the temp "QS Recovery" folder and writes a
 * SCSI DLL and disk filter drivers under .\DLL. It then unpacks the NFDB resource into .\nf,
 * builds the nand-flash config database from it, and lists the attached USB storage devices whose
 * vendor info carries the expected VID bytes. Start Recovery reads the selected device's vendor
 * info and picks one of three embedded packages from its driver id, controller id, firmware
 * version and flash operation flag. It then parses that package's header into fileList, filePoint
 * and startProgram. The one-shot timer time unpacks the package into the temp folder and runs
 * startProgram, and time1 polls for that process and shows the form again once it is gone.
 * CreateNFDB also writes fileList and filePoint, so the click handler must parse the current
 * package before time_Tick uses them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Security;
using DeviceIO;
namespace QS_Recovery_Tool
{
    public partial class Form1 : Form
    {
        //執行工具版本
        private const byte EXEC_TOOL_PACKAGE_1105 = 0;
        /// <summary>
        /// Values stored in execToolVersion. The three package values pick an embedded resource,
        /// and the last two pick an error form instead.
        /// </summary>
        private const byte EXEC_TOOL_PACKAGE_1302 = 2;
        private const byte EXEC_TOOL_PACKAGE_1303 = 3;
        private const byte EXEC_TOOL_FW_TOO_OLD = 144;
        private const byte EXEC_TOOL_NOT_SUPPORT = 153;
        //nand flash operation flag
        private const int NF_OPFLAG_ENABLE_SN = 16;
        private const int NF_OPFLAG_DISABLE_SN = 32;
        private const int NF_OPFLAG_CLEAR_ON_SN = 33;
        private const int NF_OPFLAG_CLEAR_ON_LOCKED_SN = 34;
        //device info offsets
        private const int DEVINFO_VID = 0;
        /// <summary>
        /// Byte offsets into the 512-byte vendor info block filled by
        /// ROMFunction_GetDeviceVendorInfo. The VID spans two bytes, 0 and 1.
        /// </summary>
        private const int DEVINFO_PTCID = 3;
        private const int DEVINFO_DRV_ID = 14;
        private const int DEVINFO_PRODUCT_ID = 16;
        private const int DEVINFO_CODE_VER_MAJ = 65;
        /// <summary>
        /// The byte at 73 counts how many flash ID bytes follow from offset 74.
        /// </summary>
        private const int DEVINFO_ID_LENGTH = 73;
        private const int DEVINFO_ID_ARRAY = 74;
        private const int DEVINFO_CODE_VER_MINOR = 87;
        //device info values
        private const byte DEV_VID_LOW = 1;
        /// <summary>
        /// A device is listed only when byte 0 equals DEV_VID_LOW and byte 1 equals DEV_VID_HIGH.
        /// </summary>
        private const byte DEV_VID_HIGH = 2;
        private const byte DEV_USB_DRV_ID = 3;
        private const byte DEV_PTCID_S1004 = 4;
        /// <summary>
        /// Size of the ID buffer passed to FindNandFlashWithID. Bytes past the copied count stay
        /// zero.
        /// </summary>
        private const int NF_ID_CHECK_CODE_LEN = 6;

        /// <summary>
        /// Alternating name and decimal length items from the most recently parsed header, e.g.
        /// {"a.exe","1024","b.dll","512"}.
        /// </summary>
        private string[] fileList;
        private string startProgram;
        private Timer time = new Timer();           //計時器(延遲啟動用)
        private Timer time1 = new Timer();          //計時器(偵測stop tool用)
        private Process recovery = new Process();   //偵測start recovery tool
        private string targetFolder;
        /// <summary>
        /// Offset where file data starts in the most recently parsed resource, read from the int32
        /// at 0x10.
        /// </summary>
        private int filePoint;
        private string recoveryName;
        /// <summary>
        /// Name and id of the launched program, compared by time1_Tick to detect its exit.
        /// </summary>
        private int recoveryID;
        /// <summary>
        /// Set by GetExecRecoveryToolVersion and read by the Start Recovery switch.
        /// </summary>
        private byte execToolVersion;
        private NandFlashDB.NandFlashCfgManager NFCfgDB;
        private NandFlashDB.NandFlashCfg NFCFG;
        private byte[] execResource;
        /// <summary>
        /// One entry per listed device, in combo box order, so SelectedIndex maps straight to an
        /// entry. It is null when the last scan found no device.
        /// </summary>
        private List<UFDDevInfo> ufdDevInfo;
        public Form1()
        {
            //timer初始化
            InitializeComponent();
            // Both timers tick every 500 ms. time stops itself on its first tick, so it acts as a
            // one-shot delay.
            time.Interval = 500;
            time.Tick += new EventHandler(time_Tick);

            time1.Interval = 500;
            time1.Tick += new EventHandler(time1_Tick);
        }
        //Load System Library of DLL 
        private void Form1_Load(object sender, EventArgs e)
        {
            labelMessage.Visible = true;
            targetFolder = System.IO.Path.GetTempPath();//取得temp路徑
            targetFolder = System.IO.Path.Combine(targetFolder, "QS Recovery");//建立存取QS recovery tool檔案的資料夾名稱
            //remove temp folder
            if (System.IO.Directory.Exists(targetFolder) == true)
            {
                // Removes files left in the temp folder by an earlier run, including all
                // subfolders.
                System.IO.Directory.Delete(targetFolder, true);
            }
            //create DLL folder
            createFolder(targetFolder);
            // Relative paths resolve against the current working directory, not necessarily the
            // executable's folder.
            createFolder(".\\DLL");
            System.IO.File.WriteAllBytes(@".\DLL\SCSI.dll", global::QS_Recovery_Tool.Properties.Resources.SCSI);
            createFolder(@".\DLL\driver\");
            createFolder(@".\DLL\driver\x64");
            createFolder(@".\DLL\driver\x86");
            System.IO.File.WriteAllBytes(@".\DLL\driver\x64\diskfilter.sys", global::QS_Recovery_Tool.Properties.Resources.diskfilter_x64);
            System.IO.File.WriteAllBytes(@".\DLL\driver\x86\diskfilter.sys", global::QS_Recovery_Tool.Properties.Resources.diskfilter_x86);
            // CreateNFDB must run before BulidDataBase, which reads the files it writes to .\nf.
            CreateNFDB();
            NFCfgDB = new NandFlashDB.NandFlashCfgManager();
            NFCfgDB.BulidDataBase(".\\nf");
            // Fills the device list so a device can be chosen straight away.
            ScanDev();

        }
        /// <summary>
        /// Walks the same hub, device and storage enumeration as ScanDev, but stops at the first
        /// device with the expected VID and leaves its vendor info in devInfo. ret turns false when
        /// any device checked before it fails to answer or has another VID, and also when none
        /// matches.
        /// </summary>
        private bool GetQSDevInfo(out byte[] devInfo)
        {
            bool ret = true;
            devInfo = new byte[512];
           
            DeviceIO.usb_hub_info[] hubInfo = null;
            DeviceIO.usb_dev_info[] usbDevInfo = null;
            DeviceIO.usb_storage_info[] storageInfo = null;
            DeviceIO.usb_port_device_info[] portDeviceInfo = null;
            USB.EnumUsbHub(ref hubInfo);
            USB.EnumUsbDevice(hubInfo, ref usbDevInfo);
            USB.EnumUsbStorageDevice(ref storageInfo);
            StoragePortMapping.Match(usbDevInfo, storageInfo, ref portDeviceInfo); 
            //--- Find Target Devices ---//
            GalnotoIO siIO;
            bool devFounded = false;
            for (int x = 0; x < portDeviceInfo.Length; x++) 
            {
                siIO = new GalnotoIO(portDeviceInfo[x].deviceHubId, portDeviceInfo[x].devicePortId);
                siIO.OpenDevice(portDeviceInfo[x].storagePath);
                if (siIO.ROMFunction_GetDeviceVendorInfo(devInfo) ==false ){
                    ret = false;
                }
                else
                {
                    if (devInfo[DEVINFO_VID + 0] != DEV_VID_LOW ||
                        devInfo[DEVINFO_VID + 1] != DEV_VID_HIGH)
                    {
                        ret = false;
                    }
                    else
                    {
                        devFounded = true;
                        break;
                    }
                    
                }
                siIO.CloseDevice();
            }
            if (!devFounded)
            {
                ret = false;
            }
            siIO = null;
            return ret;
        }
        private int GetDevSortingToolVersion(byte[] devInfo)
        {
            int ret = devInfo[DEVINFO_PRODUCT_ID];
            // The major version is big-endian across bytes 65 and 66, and the minor byte at 87 is
            // appended as two decimal digits. Bytes 0, 11 and 5 give (0*256+11)*100+5 = 1105.
            int location=devInfo[DEVINFO_CODE_VER_MAJ]*256+devInfo[DEVINFO_CODE_VER_MAJ+1];
            location = location * 100 + devInfo[DEVINFO_CODE_VER_MINOR];
            return location;
         }
        /// <summary>
        /// Chooses execToolVersion from vendor info. A wrong driver id gives FW_TOO_OLD, and an
        /// S1004 controller depends on firmware version alone. Other controllers need a flash
        /// config matching the device's ID bytes, and the firmware version and that config's
        /// operationFlag then choose the package.
        /// </summary>
        private void GetExecRecoveryToolVersion(byte[] devInfo)
        {
            
            int devToolVer = GetDevSortingToolVersion(devInfo);//fw version
            //match firmware&PTCID
            if (devInfo[DEVINFO_DRV_ID] != DEV_USB_DRV_ID)
            {
                execToolVersion = EXEC_TOOL_FW_TOO_OLD;
            }
            else
            {
                if (devInfo[DEVINFO_PTCID] == DEV_PTCID_S1004)//S1004
                {
                    // For S1004, any firmware from 1100 upward gets the 1105 package, with no
                    // flash lookup.
                    if (devToolVer < 1100)
                    {
                        execToolVersion = EXEC_TOOL_NOT_SUPPORT;
                    }
                    else
                    {
                        execToolVersion = EXEC_TOOL_PACKAGE_1105;
                    }
                }
                else
                {
                    //Find Match NandFlashDB
                    byte[] ConfigID = new byte[NF_ID_CHECK_CODE_LEN];
                    byte i = 0;
                    // Copies as many ID bytes as the length byte at 73 gives, e.g. a length of 4
                    // fills ConfigID[0..3] and leaves [4..5] zero.
                    for (; i < devInfo[DEVINFO_ID_LENGTH]; i++)
                    {
                        ConfigID[i] = devInfo[DEVINFO_ID_ARRAY + i];
                    }
                    int id2 = NFCfgDB.FindNandFlashWithID(ConfigID, 1);
                    // No config matches these ID bytes, which is reported through the
                    // firmware-too-old error form.
                    if (id2 == -1)
                    {
                        execToolVersion = EXEC_TOOL_FW_TOO_OLD;
                    }
                    else
                    {
                        NFCFG = NFCfgDB.GetNFInfo(id2);

                        if (devToolVer < 1100)
                        {
                            execToolVersion = EXEC_TOOL_NOT_SUPPORT;
                        }

                        else if (devToolVer >= 1100 
                                    && devToolVer <= 1105)//fw 1100 ~ 1105
                                
                        {
                            switch (NFCFG.operationFlag)
                            {
                                case NF_OPFLAG_ENABLE_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1303;
                                    break;
                                case NF_OPFLAG_DISABLE_SN:
                                case NF_OPFLAG_CLEAR_ON_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1105;
                                    break;
                                default:
                                   
                                   execToolVersion = EXEC_TOOL_NOT_SUPPORT;
                                    break;
                            }
                        }
                        else if ((devToolVer == 1300) || (devToolVer == 1301))
                        {
                            // Firmware 1300 and 1301 map DISABLE_SN to 1302 and the other three
                            // known flags to 1303.
                            switch (NFCFG.operationFlag)
                            {
                                case NF_OPFLAG_ENABLE_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1303;
                                    break;
                                case NF_OPFLAG_CLEAR_ON_SN:
                                case NF_OPFLAG_CLEAR_ON_LOCKED_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1303;
                                    break;
                                case NF_OPFLAG_DISABLE_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1302;
                                    break;
                                default:
                                    execToolVersion = EXEC_TOOL_NOT_SUPPORT;
                                    break;
                            }
                            
                        }
                        else if (devToolVer == 1302)
                        {
                            // Firmware 1302 maps flags the same way as 1300 and 1301.
                            switch (NFCFG.operationFlag)
                            {
                                case NF_OPFLAG_ENABLE_SN:
                                case NF_OPFLAG_CLEAR_ON_SN:
                                case NF_OPFLAG_CLEAR_ON_LOCKED_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1303;
                                    break;
                                case NF_OPFLAG_DISABLE_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1302;
                                    break;
                                default:
                                    execToolVersion = EXEC_TOOL_NOT_SUPPORT;
                                    break;
                            }
                        }
                        else if (devToolVer == 1303)
                        {
                            // Firmware 1303 takes the 1303 package for all four known flags.
                            switch (NFCFG.operationFlag)
                            {
                                case NF_OPFLAG_ENABLE_SN:
                                case NF_OPFLAG_DISABLE_SN:
                                case NF_OPFLAG_CLEAR_ON_SN:
                                case NF_OPFLAG_CLEAR_ON_LOCKED_SN:
                                    execToolVersion = EXEC_TOOL_PACKAGE_1303;
                                    break;
                                default:
                                    execToolVersion = EXEC_TOOL_NOT_SUPPORT;
                                    break;
                            }
                        }
                        else
                        {
                            // Versions between the listed ranges, such as 1106 to 1299, and
                            // anything above 1303 are unsupported.
                            execToolVersion = EXEC_TOOL_NOT_SUPPORT;
                        }
                    }
                }
               
            }
        }
        /// <summary>
        /// Reads vendor info from the device selected in the combo box. With no device listed it
        /// shows a message and returns false. When the read fails it shows ErrorForm and returns
        /// false, so the click handler stops.
        /// </summary>
        private bool GetDevVerstion() 
        {
            bool ret = true;
            byte[] devInfo = new byte[512];

            if (ufdDevInfo == null)
            {
                MessageBox.Show("Error!!!\r\nPlease select  a pendrive device!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }


            GalnotoIO siIO = new GalnotoIO(0, 0);
            siIO.OpenDevice(ufdDevInfo[comboBox_DiskDrive.SelectedIndex].stroagePath);
            if (siIO.ROMFunction_GetDeviceVendorInfo(devInfo) == false)
            {
                ret = false;
            }
            siIO.CloseDevice();
            siIO = null;
            if (!ret)
            {
                RecoveryFail();
            }
            GetExecRecoveryToolVersion(devInfo);
            return ret;
        }
        /// <summary>
        /// Decodes ASCII from execResource starting at start, ending at the first zero byte or at
        /// stop. Bytes "run.exe\0" at 0x20 give "run.exe", and a zero at start gives "".
        /// </summary>
        private string readStringFromBuf(int start, int stop)
        {
            string str = "";
            ASCIIEncoding asen = new ASCIIEncoding();
            int i = start;
            for (; i < stop; i++)
            {
                if (execResource[i] == 0)//find 0x00 end
                {
                    break;
                }
            }
            if (i - start != 0) str = asen.GetString(execResource, start, i - start);
            return str;
        }
        /// <summary>
        /// Scans every running process for the recorded id and name. If the loop finishes without a
        /// match, j equals processes.Length and the program is treated as exited. Comparing the
        /// name as well keeps a new process reusing that id from counting.
        /// </summary>
        private void time1_Tick(object sender, EventArgs e)
        {
            Process[] processes = Process.GetProcesses();
            int j = 0;
            for (; j < processes.Length; j++)
            {
                if (processes[j].Id == recoveryID &&
                    processes[j].ProcessName == recoveryName)
                {
                    break;
                }
            }
            if (j == processes.Length)
            {
                time1.Stop();
                button_StartRecovery.Text = "Start Recovery";
                this.Show();
            }
        }
        /// <summary>
        /// Unpacks the NFDB resource into .\nf. The layout is shared with the recovery packages.
        /// Bytes 0x00–0x0F hold the tag, and an int32 at 0x10 gives filePoint. The comma list
        /// "name,length,..." runs from 0x220 up to filePoint. File data follows from filePoint,
        /// back to back in list order.
        /// </summary>
        private bool CreateNFDB()
        {
            bool ret = true;
            ASCIIEncoding asen = new ASCIIEncoding();
            string hastag = asen.GetString(QS_Recovery_Tool.Properties.Resources.NFDB, 0, 0x10);
            if (hastag == "QS Recovery Data")
            {
                filePoint = BitConverter.ToInt32(QS_Recovery_Tool.Properties.Resources.NFDB, 0x10);
                // The list length is filePoint - 0x220, so a filePoint of 0x400 reads 0x1E0
                // characters.
                string tmp = asen.GetString(QS_Recovery_Tool.Properties.Resources.NFDB, 0x220, filePoint - 0x20 - 0x200);
                if (tmp.Length != 0) fileList = tmp.Split(',');
               
                int offset = filePoint;
                
                // Only whole name/length pairs are written. A trailing comma in "a,10,b,20," makes
                // five items, and 5/2 = 2 files.
                for (int i = 0; i < fileList.Length / 2; i++)
                {
                    string path = Path.Combine(".\\nf", fileList[i * 2]);
                    
                    if (createFolder(".\\nf"))
                    {
                        FileStream fs = File.Create(path);
                        if (fs != null)
                        {
                            // Lengths are decimal text. Each file takes the next lenght bytes
                            // after the previous one, so list order must match data order.
                            int lenght = Convert.ToInt32(fileList[i * 2 + 1]);
                            BinaryWriter bw = new BinaryWriter(fs);
                            bw.Write(QS_Recovery_Tool.Properties.Resources.NFDB, offset, lenght);
                            bw.Close();
                            fs.Close();
                            offset += lenght;
                        }
                    }
                }
            }
            return ret;
        }
        private void time_Tick(object sender, EventArgs e)
        {

            // Stopping first makes this run once for each Start Recovery click.
            time.Stop();
            targetFolder = System.IO.Path.GetTempPath();
            targetFolder = System.IO.Path.Combine(targetFolder, "QS Recovery");

            if (createFolder(targetFolder ))
            {
                bool error = false;
                // Unpacks execResource with the layout CreateNFDB reads, starting at the filePoint
                // parsed in the click handler.
                int textOffset = filePoint;

                for (int i = 0; i < fileList.Length / 2; i++)
                {
                    string path = Path.Combine(targetFolder, fileList[i * 2]);
                    // Each file's own directory is created, so list names may include subfolders.
                    if (createFolder(Path.GetDirectoryName(path)) )
                    {
                        FileStream fs = File.Create(path);
                        if (fs != null)
                        {
                            int lenght = Convert.ToInt32(fileList[i * 2 + 1]);
                            BinaryWriter bw = new BinaryWriter(fs);
                            bw.Write(execResource, textOffset, lenght);
                            bw.Close();
                            fs.Close();
                            textOffset += lenght;
                        }
                        else
                        {
                            error = true;
                            break;
                            
                        }
                    }
                    else
                    {
                        error = true;
                        break;
                    }
                }
                if (error)
                {
                    // A failed file removes everything unpacked so far instead of launching a
                    // partial package.
                    System.IO.Directory.Delete(targetFolder, true);
                }
                else
                {
                    // Lets pending UI messages run before the launch.
                    Application.DoEvents();
                    recovery.StartInfo.FileName = Path.Combine(targetFolder, startProgram);
                    recovery.StartInfo.UseShellExecute = false;
                    // The program runs from the unpacked folder, so relative paths inside it
                    // resolve there.
                    recovery.StartInfo.WorkingDirectory = targetFolder;

                    if (recovery.Start() == true)
                    {
                        // Recorded for time1_Tick before the form hides. The call then blocks
                        // until the program exits and deletes the unpacked folder.
                        recoveryName = recovery.ProcessName;
                        recoveryID = recovery.Id;
                        time1.Start();
                        this.Hide();
                        recovery.WaitForExit();
                        System.IO.Directory.Delete(targetFolder, true);
                    }
                }
            }
                
        }
        /// <summary>
        /// Returns true when the folder already exists or was created. Directory.CreateDirectory
        /// also creates any missing parent folders.
        /// </summary>
        private bool createFolder(string path)
        {
            bool ret = false;
            ret = System.IO.Directory.Exists(path);
            if (!ret) {
                DirectoryInfo folder = Directory.CreateDirectory(path);
                ret = folder.Exists;
            }
            return ret;
        }
        /// <summary>
        /// Callback handed to both error forms. It restores the button text and shows this form
        /// again only when isClicked is true.
        /// </summary>
        public void CompleteErrForm(bool isClicked)
        {
            if (isClicked == true)
            {
                button_StartRecovery.Text = "Start Recovery";
                this.Show();
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Hides this form and shows ErrorForm centered over it. On an axis where the error form is
        /// not smaller, it aligns with this form's left or top edge instead.
        /// </summary>
        private void RecoveryFail()
        {
            this.Hide();
            Application.DoEvents();
            ErrorForm errForm = new ErrorForm();
            System.Drawing.Point mLocation = new System.Drawing.Point();
            errForm.Show();

            if (errForm.Size.Width < this.Size.Width)
            {
                // For example, a 567-wide form at X=100 and a 400-wide error form give (567-400)/2
                // = 83, then 83+100 = 183.
                mLocation.X = (this.Size.Width - errForm.Size.Width) / 2;        //  calculate the start X point
                mLocation.X = mLocation.X + this.Location.X;

            }
            else
            {
                mLocation.X = this.Location.X;
            }

            if (errForm.Size.Height < this.Size.Height)
            {
                mLocation.Y = (this.Size.Height - errForm.Size.Height) / 2;       //  calculate the start Y point
                mLocation.Y = mLocation.Y + this.Location.Y;
            }
            else
            {
                mLocation.Y = this.Location.Y;
            }
            errForm.Location = mLocation;                                                 //  write the location to form2
            errForm.completeErrForm = new CompleteErrForm(this.CompleteErrForm); 
        }
        /// <summary>
        /// Same placement and callback as RecoveryFail, using ErrorForm_NotSupport.
        /// </summary>
        private void RecoveryFail_NotSupported()
        {
            this.Hide();
            Application.DoEvents();
            ErrorForm_NotSupport errForm = new ErrorForm_NotSupport();
            System.Drawing.Point mLocation = new System.Drawing.Point();
            errForm.Show();

            if (errForm.Size.Width < this.Size.Width)
            {
                mLocation.X = (this.Size.Width - errForm.Size.Width) / 2;        //  calculate the start X point
                mLocation.X = mLocation.X + this.Location.X;
            }
            else
            {
                mLocation.X = this.Location.X;
            }

            if (errForm.Size.Height < this.Size.Height)
            {
                mLocation.Y = (this.Size.Height - errForm.Size.Height) / 2;       //  calculate the start Y point
                mLocation.Y = mLocation.Y + this.Location.Y;
            }
            else
            {
                mLocation.Y = this.Location.Y;
            }
            errForm.Location = mLocation;                                                 //  write the location to form2
            errForm.completeErrForm = new CompleteErrForm(this.CompleteErrForm); 
        }
        private void button_StartRecovery_Click(object sender, EventArgs e)
        {
             // Disabled until a rescan or a completed run. The error paths below return without
             // re-enabling it.
             button_StartRecovery.Enabled = false;
             if (GetDevVerstion()== false)
             {
                 return;
             }
            switch (execToolVersion)
            {
                case EXEC_TOOL_NOT_SUPPORT:
                    RecoveryFail_NotSupported();
                    return;
                // The firmware-too-old value also covers a wrong driver id and an unknown flash
                // ID.
                case EXEC_TOOL_FW_TOO_OLD:
                    RecoveryFail();
                    return;

                case EXEC_TOOL_PACKAGE_1105:
                    execResource = QS_Recovery_Tool.Properties.Resources.packageData_1105;
                    break;
                
                case EXEC_TOOL_PACKAGE_1302:
                    execResource = QS_Recovery_Tool.Properties.Resources.packageData_1302;
                    break;

                case EXEC_TOOL_PACKAGE_1303:
                    execResource = QS_Recovery_Tool.Properties.Resources.packageData_1303;
                    break;
                // Any other value falls back to the 1303 package.
                default:
                     execResource = QS_Recovery_Tool.Properties.Resources.packageData_1303;
                     break;
           }
            ASCIIEncoding asen = new ASCIIEncoding();
            string hastag = asen.GetString(execResource, 0, 0x10);
            if (hastag == "QS Recovery Data")
            {
                filePoint = BitConverter.ToInt32(execResource, 0x10);
                // Same header layout that CreateNFDB reads. The parsed fileList and filePoint
                // replace the NFDB values for time_Tick.
                string tmp = asen.GetString(execResource, 0x220, filePoint - 0x20 - 0x200);
                if (tmp.Length != 0)
                {
                    fileList = tmp.Split(',');

                    // Needs more than two list items, so a package with a single name,length pair
                    // is not started.
                    if (fileList.Length > 2)
                    {
                        // The start program name is zero-terminated ASCII between 0x20 and 0x200.
                        startProgram = readStringFromBuf(0x0020, 0x200);

                        if (startProgram.Length != 0)
                        {
                            int i = 0;
                            // Steps by two so only name items are compared, never length items.
                            for (; i < fileList.Length; i += 2)
                            {
                                if (fileList[i] == startProgram)
                                {
                                    break;
                                }
                            }
                            // The timer starts only when startProgram appears among the listed
                            // names. time_Tick then does the unpacking and launch.
                            if (i != fileList.Length)
                            {
                                time.Start();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the device's first mount point. It returns null when storagePath is empty or the
        /// volume has no mount points.
        /// </summary>
        private string GetDriveLetter(string storagePath)
        {
            string[] mountpoints = null;
            string ret = null;
            if (storagePath != "")
            {
                mountpoints = DiskUtil.DiskIO.GetVolumeInfoByDeviceGUID(storagePath).MountPoints;
            }

            if (mountpoints != null && mountpoints.Length > 0)
            {
                ret = "";
                for (byte i = 0; i < 1; i++) {//max only 1 mount point for each device
                    ret+=(mountpoints[i]);
                }
            }
            return ret;
        }
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            System.IO.DirectoryInfo path = new System.IO.DirectoryInfo(@".\DLL");
            Process proc = Process.GetCurrentProcess();
            // Removes the flash database files unpacked at load. Any delete error is swallowed so
            // closing still completes.
            if (System.IO.Directory.Exists(@".\nf")) {
                try
                {
                    System.IO.Directory.Delete(@".\nf",true);
                }
                catch
                {

                }
            }
        }

        private void button_scanDevice_Click(object sender, EventArgs e)
        {
            ScanDev();
        }
        /// <summary>
        /// Rebuilds the device list from scratch. Hubs, USB devices and storage volumes are
        /// enumerated and matched into port devices. Each one is opened and its vendor info read,
        /// and those with the expected VID are listed by path and drive letter. ret ends false if
        /// any device fails or mismatches, even when others are found.
        /// </summary>
        private bool ScanDev() 
        {
            bool ret = true;
            comboBox_DiskDrive.Items.Clear();
            ufdDevInfo = new List<UFDDevInfo>();
            byte[] devInfo = new byte[512];

            DeviceIO.usb_hub_info[] hubInfo = null;
            DeviceIO.usb_dev_info[] usbDevInfo = null;
            DeviceIO.usb_storage_info[] storageInfo = null;
            DeviceIO.usb_port_device_info[] portDeviceInfo = null;
            USB.EnumUsbHub(ref hubInfo);
            USB.EnumUsbDevice(hubInfo, ref usbDevInfo);
            USB.EnumUsbStorageDevice(ref storageInfo);
            StoragePortMapping.Match(usbDevInfo, storageInfo, ref portDeviceInfo); 
            //--- Find Target Devices ---//
            GalnotoIO siIO;
            bool devFounded = false;
            int i = 0;
            for (; i < portDeviceInfo.Length; i++)
            {
                siIO = new GalnotoIO(portDeviceInfo[i].deviceHubId, portDeviceInfo[i].devicePortId);
                siIO.OpenDevice(portDeviceInfo[i].storagePath);
                if (siIO.ROMFunction_GetDeviceVendorInfo(devInfo) == false)
                {
                    ret = false;
                }
                else
                {
                    if (devInfo[DEVINFO_VID + 0] != DEV_VID_LOW ||
                        devInfo[DEVINFO_VID + 1] != DEV_VID_HIGH)
                    {
                        ret = false;
                    }
                    else
                    {
                        ufdDevInfo.Add(new UFDDevInfo());
                        ufdDevInfo[ufdDevInfo.Count - 1].stroagePath = portDeviceInfo[i].storagePath;
                        // A null drive letter shows as an empty string in the combo text, because
                        // string concatenation treats null as "".
                        ufdDevInfo[ufdDevInfo.Count - 1].devDiskLetter = GetDriveLetter(portDeviceInfo[i].storagePath);
                        devFounded = true;
                    }

                }
                siIO.CloseDevice();
            }
            comboBox_DiskDrive.Items.Clear();
            if (!devFounded)
            {
                // A placeholder item keeps index 0 valid for the selection below. With ufdDevInfo
                // set to null, GetDevVerstion refuses to run.
                comboBox_DiskDrive.Items.Add("No Device Detected!");
                ufdDevInfo = null;
                ret = false;
                button_StartRecovery.Enabled = false;
            }
            else
            {
                i = 0;
                for (; i < ufdDevInfo.Count; i++)
                {
                    comboBox_DiskDrive.Items.Add(ufdDevInfo[i].devDiskLetter + "     (Pendrive Device)");
                }
                button_StartRecovery.Enabled = true;
            }
            // Selects the first entry in both cases, which is the placeholder when nothing was
            // found.
            comboBox_DiskDrive.SelectedIndex = 0;
            siIO = null;
            return ret;
        }
    }

    /// <summary>
    /// One listed pendrive: its storage path, passed to OpenDevice, and its drive letter, shown in
    /// the combo box.
    /// </summary>
    class UFDDevInfo
    {
        public string devDiskLetter;
        public string stroagePath;
        public UFDDevInfo() { }
    }
}
