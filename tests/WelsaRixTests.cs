using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DeviceIO;
using NandFlashDB;
using WelsaRix;
using Xunit;

namespace Tests
{
    // The per-port MP / sorting flow of the UFD MP Tool on simulated drives, set up as
    // NormalMainForm.StartMP sets up its workers.
    [Collection("UFD_SIM_DEVICES")]
    public class WelsaRixTests
    {
        const string NF = "[NandFlash]\nVendor=Toshiba\nPartNumber=SIM-TLC\nID=6,98h,DEh,98h,92h,72h,D7h\nProcess=19nm\nType=TLC\nCapacity=8\nCECount=1\n" +
            "DieCountPerCE=1\nPhyPlaneCountPerDie=2\nBlkNumPerDie=1024\nPageSize=16384\nSpareSize=1280\nOperationFlag=10h\nRABlkOffset=9\nPlaneMask=1h\n" +
            "SLCPageNumPerBlk=86\nNormalPageNumPerBlk=258\nEccCtrl=C9h\nEccBitErrThr=40\nECUSize=1024\nNFClock=40\nEnhanceDataOut=1\nScramble=1\n" +
            "SortingISP=SortingISP_T19TLC.bin\nMPISPName=MPISP_T19TLC.bin\nOptimizeISPName=OptimizeISP_T19TLC.bin\nNormalISPName=NormalISP_T19TLC.bin\n";
        // A fresh drive in ROM: IC 5, one CE
        const string ROM = "IC=5\nState=2\nFW=81\nNandID=98 DE 98 92 72 D7\nInfo400=00 FF FF FF\nInfo410=00 F0 00 00\nSeed=7\nBadBlocks=5,6,300\n";
        const string MLCNF = "[NandFlash]\nVendor=Toshiba\nPartNumber=SIM-MLC\nID=6,98h,D7h,94h,32h,76h,56h\nProcess=24nm\nType=MLC\nCapacity=4\nCECount=1\n" +
            "DieCountPerCE=1\nPhyPlaneCountPerDie=2\nBlkNumPerDie=512\nPageSize=8192\nSpareSize=640\nOperationFlag=20h\nRABlkOffset=4\nPlaneMask=1h\n" +
            "SLCPageNumPerBlk=128\nNormalPageNumPerBlk=256\nEccCtrl=C9h\nEccBitErrThr=59h\nECUSize=1024\nNFClock=40\nEnhanceDataOut=1\nScramble=1\n" +
            "SortingISP=SortingISP_T24MLC.bin\nMPISPName=MPISP_T24MLC.bin\nNormalISPName=NormalISP_T24MLC.bin\n";
        const string MLC = "IC=5\nState=2\nFW=81\nNandID=98 D7 94 32 76 56\nInfo400=00 FF FF FF\nInfo410=00 F0 00 00\nSeed=7\n";
        const int BinCode = 5 * 256 + 2;

        static string dir;
        static string nf;

        static string Setup(string drive, string nfData = NF)
        {
            nf = nfData;
            dir = Path.Combine(Path.GetTempPath(), "welsarix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "drives", "Drive1"));
            string devices = Path.Combine(dir, "devices.ini");
            File.WriteAllText(devices, "[Drive1]\nHub=1\nPort=1\nSerial=WR" + Guid.NewGuid().ToString("N").Substring(0, 8) + "\n" + drive);
            Environment.SetEnvironmentVariable(Stubs.SimDrives.Variable, devices);
            foreach (string key in new[] { "SortingISP=", "MPISPName=", "NormalISPName=" })
            {
                string name = nf.Split('\n').First(l => l.StartsWith(key)).Substring(key.Length);
                string isp = Path.Combine(Application.StartupPath, "bin", BinCode.ToString(), name);
                Directory.CreateDirectory(Path.GetDirectoryName(isp));
                File.WriteAllBytes(isp, new byte[0]);
            }
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "nf"));
            File.WriteAllText(Path.Combine(Application.StartupPath, "nf", "SIM-TLC.ini"), nf);
            UISetting.ManufactureOption.InitialOption();
            UISetting.NandFlashBinSetting.InitialOption();
            UISetting.SortingResultUI.InitialOption();
            UISetting.USBOption.InitialOption();
            UISetting.ManufactureTableSetting.InitialOption();
            CommonSetting.ERRCode.BuildErrMessage();
            UISetting.ManufactureOption.isEnableNFSorting = true;
            UISetting.ManufactureOption.optiOptionIdx = 1;
            UISetting.ManufactureOption.sectorSetupIdx = 1;
            CommonSetting.CommonSetting.enableEngineeringMode = false;
            CommonSetting.CommonSetting.isEnablePreLoadDataCompare = false;
            return Stubs.SimDrives.Load()[0].StoragePath;
        }

        class Result
        {
            public int isMpProgressError = -1;
            public int binLevel = -1;
            public string message;
        }

        static NandFlashCfg LoadNF()
        {
            NandFlashCfg nfcfg = new NandFlashCfg();
            string nfFile = Path.Combine(dir, "SIM-TLC.ini");
            File.WriteAllText(nfFile, nf);
            Assert.True(nfcfg.LoadNandFlashCfg(nfFile));
            return nfcfg;
        }

        // The worker as StartMP creates and sets it up, run to its completion callback.
        static Result Run(string storagePath, Action<DGFlow_MainCtrlXL> whileRunning = null, string[] sortingLogFilePath = null, DGFlow_MainCtrlXL worker = null)
        {
            NandFlashCfg nfcfg = LoadNF();
            worker = worker ?? new DGFlow_MainCtrlXL_eX3();
            usb_port_device_info port = new usb_port_device_info();
            port.storagePath = storagePath;
            port.deviceHubId = 1;
            port.devicePortId = 1;
            Result result = new Result();
            ManualResetEvent done = new ManualResetEvent(false);
            Label label = new Label();
            worker.icVer = BinCode;
            worker.NFCFG = nfcfg;
            worker.USBPortInfo = port;
            worker.boardNumber = 0;
            worker.portMappingIdx = 0;
            worker.SortingFlowCompleteFunction = new SortingFlowCompleteFunction((idx, err) => result.isMpProgressError = err);
            worker.UpDateDelegate += new UpDateUIBinRecord(bin => result.binLevel = bin);
            worker.StopTimeLabelDelegate += new StopTimeLabel(idx => { result.message = label.Text; done.Set(); });
            worker.serialNumberFinal = UISetting.USBOption.serialNumberBegin;
            worker.mainFormPortLabel = label;
            worker.sortingLogFilePath = sortingLogFilePath;
            // Started from a thread of its own: without the test runner's synchronization context the
            // worker reports progress and completion on pool threads (in the tool: on the UI thread).
            Thread start = new Thread(() => worker.WorkStart());
            start.Start();
            start.Join();
            if (whileRunning != null) whileRunning(worker);
            Assert.True(done.WaitOne(180000), "flow completed");
            return result;
        }

        static readonly string Fail = "Error Code(0x";

        [Fact]
        public void LowLevelFormatWithSorting_PassesWithBinLevel()
        {
            Result r = Run(Setup(ROM));
            Assert.True(r.isMpProgressError == 0, r.message);
            Assert.Contains("7680MB, TLC, 1 CE", r.message);
            Assert.Equal(3, r.binLevel);    // the 7680 MB bin
        }

        // MLC drives: the flows NormalMainForm.StartMP creates for operation flags 20h and 21h/22h
        [Fact]
        public void LowLevelFormatWithSorting_24nmMLC_Passes()
        {
            Result r = Run(Setup(MLC, MLCNF), null, null, new DGFlow_MainCtrlXL_eX2());
            Assert.True(r.isMpProgressError == 0, r.message);
            Assert.Contains("MLC, 1 CE", r.message);
        }

        [Fact]
        public void LowLevelFormatWithSorting_19nmMLC_Passes()
        {
            Result r = Run(Setup(MLC, MLCNF.Replace("=20h", "=21h")), null, null, new DGFlow_MainCtrlXL_19nmeX2());
            Assert.True(r.isMpProgressError == 0, r.message);
            Assert.Contains("MLC, 1 CE", r.message);
        }

        [Fact]
        public void LowLevelFormat_WithOptions_DoesEachPart()
        {
            string path = Setup(ROM);
            string preload = Path.Combine(dir, "preload");
            Directory.CreateDirectory(preload);
            File.WriteAllText(Path.Combine(preload, "readme.txt"), "preloaded");
            UISetting.ManufactureOption.isEnableFormatDisk = true;
            UISetting.ManufactureOption.isPreload = true;
            UISetting.ManufactureOption.preloadPath = preload;
            CommonSetting.CommonSetting.isEnablePreLoadDataCompare = true;
            UISetting.ManufactureOption.isEnableRWSpeedTest = true;
            UISetting.ManufactureOption.isEnableFWSelfTest = true;
            Result r = Run(path);
            Assert.True(r.isMpProgressError == 0, r.message);
            // failed options are named; the speed test shows its speeds
            Assert.DoesNotContain(UISetting.SortingResultUI.BurnInFail, r.message);
            Assert.DoesNotContain(UISetting.SortingResultUI.ForamtFail, r.message);
            Assert.Contains(" W: ", r.message);
            Assert.Equal("preloaded", File.ReadAllText(Path.Combine(dir, "drives", "Drive1", "readme.txt")));
            // the manufacture table the MP wrote is found again through the ISP header
            GalnotoIO io = new GalnotoIO(1, 1);
            Assert.True(io.OpenDevice(path));
            ManufactureClass.ManufactureClass table = new ManufactureClass.ManufactureClass();
            table.InitialManufactureClass(io, LoadNF());
            Assert.True(table.GetMFDataFromNF());
            Assert.True(table.GetManufactureTableStatus());
        }

        [Fact]
        public void HighLevelFormat_AfterLowLevelFormat_Passes()
        {
            string path = Setup(ROM);
            Assert.Equal(0, Run(path).isMpProgressError);
            UISetting.ManufactureOption.manufactoryModeIdx = 1;
            Result r = Run(path);
            Assert.True(r.isMpProgressError == 0, r.message);
        }

        [Fact]
        public void LoadNFTable_FromSortingLog_Passes()
        {
            string path = Setup(ROM);
            // the sorting result log is written in engineering mode
            CommonSetting.CommonSetting.enableEngineeringMode = true;
            if (Addon.LogSystem.logFileWriter == null) Addon.LogSystem.OpenFile();
            try
            {
                Assert.Equal(0, Run(path).isMpProgressError);
                UISetting.ManufactureOption.manufactoryModeIdx = 2;
                Result r = Run(path, null, new[] { Path.Combine(Application.StartupPath, "Log", "Port01", "Sorting_Result_NFTable_Port 1_CE_0.log") });
                Assert.True(r.isMpProgressError == 0, r.message);
            }
            finally
            {
                CommonSetting.CommonSetting.enableEngineeringMode = false;
            }
        }

        [Fact]
        public void EraseOnly_Passes()
        {
            string path = Setup(ROM);
            UISetting.ManufactureOption.manufactoryModeIdx = 3;
            // a blank drive has no firmware to format a disk with
            UISetting.ManufactureOption.isEnableFormatDisk = false;
            Result r = Run(path);
            Assert.True(r.isMpProgressError == 0, r.message);
        }

        // Sorting leaves too little capacity in both block and page mode: the drive is rejected.
        [Fact]
        public void TooManyBadBlocks_FailsAsBadBlockOverThreshold()
        {
            Result r = Run(Setup(ROM.Replace("BadBlocks=5,6,300", "BadBlocks=40-1023")));
            Assert.Equal(1, r.isMpProgressError);
            Assert.Contains(Fail + CommonSetting.ERRCode.BAD_BLK_OVER_TH.ToString("X3"), r.message);
        }

        [Fact]
        public void WorkStop_EndsAsUserAbort()
        {
            Result r = Run(Setup(ROM), w => { Thread.Sleep(3000); w.WorkStop(); });
            Assert.Equal(1, r.isMpProgressError);
            Assert.Contains(Fail + CommonSetting.ERRCode.USER_ABORT.ToString("X3"), r.message);
        }

        [Fact]
        public void DriveStopsAnswering_EndsAsDeviceNotResponse()
        {
            string path = Setup(ROM);
            string devices = Environment.GetEnvironmentVariable(Stubs.SimDrives.Variable);
            Result r = Run(path, w => { Thread.Sleep(4000); File.WriteAllText(devices, File.ReadAllText(devices) + "Plugged=0\n"); });
            Assert.Equal(1, r.isMpProgressError);
            Assert.Contains(Fail + CommonSetting.ERRCode.DEVICE_NOT_RESPONSE.ToString("X3"), r.message);
        }

        // SelectingBlockIdx: blocks with the fewest bad pages are taken per parity, and a page bad
        // in any chosen block is dropped for all of them.
        [Fact]
        public void SelectingBlockIdx_TakesCleanestBlocksPerParity()
        {
            bool[][] bad = new bool[6][];
            for (int b = 0; b < 6; b++) bad[b] = new bool[4];
            bad[0][1] = true; bad[0][2] = true;     // even, 2 bad pages
            bad[3][3] = true;                       // odd, 1 bad page
            bad[5] = new[] { true, true, true, true }; // odd, wholly bad
            SelectingBlockIdx sel = new SelectingBlockIdx(false, false);
            sel.ChangeTableContent(bad);
            Assert.True(sel.BlkRequire(2, 2));
            Assert.Equal(new List<int> { 2, 4 }, sel.GetEvenBlkList());
            Assert.Equal(new List<int> { 1, 3 }, sel.GetOddBlkList());
            Assert.Equal(new[] { false, false, false, true }, sel.GetPageSatus());
            Assert.False(sel.BlkRequire(2, 3));
        }

        [Fact]
        public void SelectingBlockIdx_BitErrorTable_SkipsBlocksOverMergeThreshold()
        {
            byte[][] bitErr = { new byte[] { 1, 50, 50 }, new byte[] { 2, 2, 2 }, new byte[] { 0, 0, 30 }, new byte[] { 0, 0, 0 } };
            SelectingBlockIdx sel = new SelectingBlockIdx(false, true);
            sel.ChangeTableContent(bitErr, 20, 1);
            sel.BlockModeScanByPageBitError(1, 1);
            // block 0 has 2 pages over the limit (> 1 allowed); one plane: parity does not matter
            Assert.Equal(new List<int> { 3 }, sel.GetEvenBlkList());
            Assert.Equal(new List<int> { 1 }, sel.GetOddBlkList());
            Assert.Equal(new[] { false, false, false }, sel.GetPageSatus());
        }

        // SetISPHeaderAddr: a page with too many bit errors is kept out with its neighbours, at the
        // widest margin (2) that still leaves enough boot pages.
        [Fact]
        public void SetISPHeaderAddr_BadPage_KeepsOnlyItsNeighboursOut()
        {
            Setup(ROM);
            Type type = typeof(MPParameter).Assembly.GetType("ISPheader.SetISPHeaderAddr");   // internal, as MPParameter uses it
            object isp = Activator.CreateInstance(type, LoadNF(), 1, 12, 8, 1, 2, 1);
            Func<string, object[], object> call = (name, args) => type.GetMethod(name).Invoke(isp, args);
            call("GetSLCPhyPageIdx", new object[] { Enumerable.Range(0, 86).Select(i => (byte)i).ToArray() });
            call("GetLogicPageStatus", new object[] { new bool[86] });
            int blocks = ((List<int>)call("GetISPHeaderBlockList", null)).Count;
            call("CreateBitErrTable", new object[] { blocks });
            byte[] bitErr = new byte[86];
            bitErr[20] = 100;
            for (int b = 0; b < blocks; b++) call("GetBitErrInfo", new object[] { b, bitErr });
            call("GetBadBlockList", new object[] { new List<int>() });
            Assert.Equal((byte)0, call("FindBestBootingPoint", null));
            int[] pages = new[] { "badBlkTableRealPage", "CommmonCodePage", "CodeBankPage", "InkExtensionPage", "BootBlkPageTable" }
                .SelectMany(f => ((int[][])type.GetField(f).GetValue(isp))[0]).ToArray();
            Assert.Equal(24, pages.Length);
            Assert.Empty(pages.Intersect(new[] { 18, 19, 20, 21, 22 }));
            Assert.Contains(23, pages);
        }

        // The manufacture table is packed at the ColumnAddrOfTable offsets, big-endian.
        [Fact]
        public void ManufactureTable_PacksFieldsAtTheirColumns()
        {
            UISetting.ManufactureTableSetting.InitialOption();
            UISetting.ManufactureTableSetting.isEnableColumn[1] = true;
            UISetting.ManufactureTableSetting.columnLen[1] = 4;
            UISetting.ManufactureTableSetting.columnContext[1] = "LOT12345";
            ManufactureClass.ManufactureClass table = new ManufactureClass.ManufactureClass();
            table.InitialManufactureClass(null, new NandFlashCfg());
            table.SetTable_PortNumber(3);
            table.SetTable_BoardNumber(2);
            table.SetTable_PlatformNumber(7);
            table.SetTable_BinNumber(1);
            table.SetTable_DiskCapacity(7600);
            table.SetTable_MaxCapacity(7);
            table.SetTable_MultiCETestResult(true);
            table.SetTable_CustomColumn();
            byte[] data = table.BuildTable();
            Assert.Equal((byte)'M', data[2]);
            Assert.Equal(3, data[20]);
            Assert.Equal(new byte[] { 0, 2, 0, 7 }, new[] { data[21], data[22], data[23], data[24] });
            Assert.Equal(1, data[ManufactureClass.ColumnAddrOfTable.BIN_NUMBER]);
            Assert.Equal(new byte[] { 0x1D, 0xB0, 7 }, new[] { data[114], data[115], data[116] });
            Assert.Equal(1, data[180]);
            Assert.Equal("LOT1", System.Text.Encoding.ASCII.GetString(data, 230, 4));
            Assert.Equal(0, data[234]);
        }
    }
}
