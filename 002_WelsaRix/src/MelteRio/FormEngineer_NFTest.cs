using System;
using System.Text;
using System.Windows.Forms;

namespace MelteRio
{
    /// <summary>
    /// Engineering mode NAND flash test for the drive on port 1: shows what identification found
    /// and reads the NAND ID from the drive again to compare it with the flash table's ID.
    /// </summary>
    public class FormEngineer_NFTest : Form
    {
        public NandFlashDB.NandFlashCfg NFCFG;
        public int icVerCode;
        public DeviceIO.usb_port_device_info USBPortInfo;

        private TextBox textBox_NFInfo;
        private Button button_ReadNandID;
        private Button button_Close;

        public FormEngineer_NFTest()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBox_NFInfo = new TextBox();
            this.button_ReadNandID = new Button();
            this.button_Close = new Button();
            this.SuspendLayout();
            // 
            // textBox_NFInfo
            // 
            this.textBox_NFInfo.Location = new System.Drawing.Point(12, 12);
            this.textBox_NFInfo.Multiline = true;
            this.textBox_NFInfo.Name = "textBox_NFInfo";
            this.textBox_NFInfo.ReadOnly = true;
            this.textBox_NFInfo.ScrollBars = ScrollBars.Vertical;
            this.textBox_NFInfo.Size = new System.Drawing.Size(400, 220);
            // 
            // button_ReadNandID
            // 
            this.button_ReadNandID.Location = new System.Drawing.Point(12, 242);
            this.button_ReadNandID.Name = "button_ReadNandID";
            this.button_ReadNandID.Size = new System.Drawing.Size(120, 28);
            this.button_ReadNandID.Text = "Read NAND ID";
            this.button_ReadNandID.Click += new EventHandler(this.button_ReadNandID_Click);
            // 
            // button_Close
            // 
            this.button_Close.Location = new System.Drawing.Point(312, 242);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(100, 28);
            this.button_Close.Text = "Close";
            this.button_Close.Click += new EventHandler(this.button_Close_Click);
            // 
            // FormEngineer_NFTest
            // 
            this.ClientSize = new System.Drawing.Size(424, 282);
            this.Controls.Add(this.textBox_NFInfo);
            this.Controls.Add(this.button_ReadNandID);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormEngineer_NFTest";
            this.Text = "NF Test";
            this.Load += new EventHandler(this.FormEngineer_NFTest_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FormEngineer_NFTest_Load(object sender, EventArgs e)
        {
            StringBuilder info = new StringBuilder();
            info.AppendLine("Device: " + USBPortInfo.storagePath);
            info.AppendLine(string.Format("Hub: {0}  Port: {1}  VID: {2}  PID: {3}", USBPortInfo.deviceHubId, USBPortInfo.devicePortId, USBPortInfo.deviceVid, USBPortInfo.devicePid));
            info.AppendLine("IC Version Code: " + icVerCode);
            info.AppendLine("Flash: " + NFCFG.vendor + " " + NFCFG.partNumber + " " + NFCFG.process + " " + NFCFG.type);
            info.AppendLine("NAND ID: " + IDString(NFCFG.id, 1, NFCFG.id[0]));
            info.AppendLine(string.Format("Capacity: {0}GB  CE: {1}  Die/CE: {2}  Plane/Die: {3}", NFCFG.capacity, NFCFG.ceCount, NFCFG.dieCountPerCE, NFCFG.phyPlaneCountPerDie));
            info.AppendLine(string.Format("Block/Die: {0}  Page/Block: {1}  Page Size: {2}  Spare: {3}", NFCFG.blkNumPerDie, NFCFG.normalPageNumPerBlk, NFCFG.pageSize, NFCFG.spareSize));
            info.AppendLine(string.Format("Operation Flag: 0x{0:X2}  Sorting ISP: {1}", NFCFG.operationFlag, NFCFG.sortingISP));
            textBox_NFInfo.Text = info.ToString();
        }

        /// <summary>
        /// Reads the vendor info page (NAND ID length at 73, ID from 74) and compares the ID with
        /// the flash table's.
        /// </summary>
        private void button_ReadNandID_Click(object sender, EventArgs e)
        {
            DeviceIO.GalnotoIO galnotoIO = new DeviceIO.GalnotoIO(USBPortInfo.deviceHubId, USBPortInfo.devicePortId);
            byte[] vendorInfo = new byte[512];
            string result;
            if (galnotoIO.OpenDevice(USBPortInfo.storagePath) && galnotoIO.ROMFunction_GetDeviceVendorInfo(vendorInfo))
            {
                string deviceID = IDString(vendorInfo, 74, vendorInfo[73]);
                string tableID = IDString(NFCFG.id, 1, NFCFG.id[0]);
                result = "Device NAND ID: " + deviceID + (deviceID == tableID ? "  (OK)" : "  (Not the same as the table: " + tableID + ")");
            }
            else
            {
                result = "Device NAND ID: read fail";
            }
            galnotoIO.CloseDevice();
            textBox_NFInfo.AppendText(result + Environment.NewLine);
        }

        private static string IDString(byte[] buf, int offset, int len)
        {
            StringBuilder id = new StringBuilder();
            for (int idx = 0; idx < len && offset + idx < buf.Length; idx++)
            {
                id.AppendFormat("{0:X2} ", buf[offset + idx]);
            }
            return id.ToString().Trim();
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
