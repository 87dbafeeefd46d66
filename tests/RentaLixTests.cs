using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DeviceIO;
using RentaLix;
using WelsaRix;
using Xunit;

namespace Tests
{
    // Device detection and identification of the UFD MP Tool on simulated drives.
    [Collection("UFD_SIM_DEVICES")]
    public class RentaLixTests
    {
        const string NF = "[NandFlash]\nVendor=Toshiba\nPartNumber=SIM-TLC\nID=6,98h,DEh,98h,92h,72h,D7h\nType=TLC\nCapacity=8\nCECount=1\n" +
            "DieCountPerCE=1\nPhyPlaneCountPerDie=2\nBlkNumPerDie=1024\nPageSize=16384\nOperationFlag=10h\nSLCPageNumPerBlk=86\nNormalPageNumPerBlk=258\nECUSize=1024\n";
        const string TLC = "NandID=98 DE 98 92 72 D7\n";
        // FTL: 1 CE, 0x00F00000 sectors = 7680 MB, 250 of 258 pages kept, full ECU map
        const string FTL = "IC=5\nState=3\nFW=81\nMPVersion=1302\nInfo17=08\nInfo23=00 FA\nInfo30=00 00 08 08 08 08\nInfo400=00 FF FF FF\nInfo410=00 F0 00 00\n";

        static string devices;

        static List<string> Setup(params string[] drives)
        {
            string dir = Path.Combine(Path.GetTempPath(), "rentalix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "nf"));
            File.WriteAllText(Path.Combine(dir, "nf", "SIM-TLC.ini"), NF);
            devices = Path.Combine(dir, "devices.ini");
            string list = "";
            for (int i = 0; i < drives.Length; i++)
                list += string.Format("[Drive{0}]\nHub=1\nPort={0}\nSerial=RL{0}\n{1}", i + 1, drives[i]);
            File.WriteAllText(devices, list);
            Environment.SetEnvironmentVariable(Stubs.SimDrives.Variable, devices);
            DeviceIdentifier.InitNandFlashDatabase(Path.Combine(dir, "nf"));
            string isp = Path.Combine(Application.StartupPath, "bin", "1282", "IdentifyISP.bin");
            Directory.CreateDirectory(Path.GetDirectoryName(isp));
            File.WriteAllBytes(isp, new byte[0]);
            UISetting.ManufactureOption.nfType = 2;
            UISetting.ManufactureOption.sectorSetupIdx = 1;
            UISetting.USBPortMappingOption.isEnablePCBMode = false;
            UISetting.NandFlashBinSetting.InitialOption();
            return Stubs.SimDrives.Load().Select(d => d.StoragePath).ToList();
        }

        // The storage devices as DevicePoller lists them.
        static usb_port_device_info[] Ports()
        {
            usb_hub_info[] hubs = null;
            usb_dev_info[] devs = null;
            usb_storage_info[] storages = null;
            usb_port_device_info[] ports = null;
            USB.EnumUsbHub(ref hubs);
            USB.EnumUsbDevice(hubs, ref devs);
            USB.EnumUsbStorageDevice(ref storages);
            StoragePortMapping.Match(devs, storages, ref ports);
            return ports;
        }

        static DeviceIdentifier.DeviceIdentifierStatus Identify(string storagePath)
        {
            DeviceIdentifier.DeviceIdentifierStatus result = new DeviceIdentifier.DeviceIdentifierStatus();
            ManualResetEvent done = new ManualResetEvent(false);
            DeviceIdentifier identifier = new DeviceIdentifier();
            identifier.InitDeviceIdentifier(Ports().Single(p => p.storagePath == storagePath), msg =>
            {
                DeviceIdentifier.DeviceIdentifierStatus s = (DeviceIdentifier.DeviceIdentifierStatus)msg;
                if (s.IdentFinished) { result = s; done.Set(); }
            });
            identifier.StartDeviceIdentifier();
            Assert.True(done.WaitOne(30000), "identification finished");
            return result;
        }

        [Fact]
        public void DevicePoller_ReportsArrivalAndRemoval()
        {
            string path = Setup(TLC + FTL)[0];
            List<DevicePoller.DevicePollerStatus> reports = new List<DevicePoller.DevicePollerStatus>();
            DevicePoller.ClearDeviceListing();
            DevicePoller.Pause(false);
            // Started off xunit's synchronization context, which would wait for the never-ending poller.
            Thread start = new Thread(() => DevicePoller.StartDevicePoller(msg => { lock (reports) reports.Add((DevicePoller.DevicePollerStatus)msg); }));
            start.Start();
            start.Join();
            Func<Func<DevicePoller.DevicePollerStatus, bool>, bool> seen = f =>
                SpinWait.SpinUntil(() => { lock (reports) return reports.Any(f); }, 10000);

            DevicePoller.Trigger();
            Assert.True(seen(r => r.deviceArrival.Any(d => d.storagePath == path && d.devicePortId == 1)));
            File.WriteAllText(devices, File.ReadAllText(devices) + "Plugged=0\n");
            DevicePoller.DeviceRemoval();
            Assert.True(seen(r => r.deviceRemoval.Any(d => d.storagePath == path)));
            DevicePoller.Pause(true);
        }

        [Fact]
        public void DeviceIdentifier_IdentifiesFtlRomAndSortingDrives()
        {
            List<string> paths = Setup(TLC + FTL, TLC + "IC=5\nState=2\n", TLC + "IC=5\nState=4\n");

            DeviceIdentifier.DeviceIdentifierStatus ftl = Identify(paths[0]);
            Assert.Equal(IdentificationResult.Ready, ftl.IdentResult);
            Assert.Equal(ICStateType.RAM_FTL, ftl.IcState);
            Assert.Equal(7680, ftl.DiskCapacity);
            Assert.Equal(InkModeGroup.PAGE_MODE, ftl.InkMode[0]);
            Assert.Equal(3, ftl.DiskBinLevel);
            Assert.Equal("SIM-TLC" + Environment.NewLine + "( 98h DEh 98h 92h 72h D7h )" + Environment.NewLine + "(TLC/MLC Page)_Bin3, 7680MB, TLC, 1 CE",
                DeviceIdentifier.GenerateDeviceInfoString(ftl, false));

            DeviceIdentifier.DeviceIdentifierStatus rom = Identify(paths[1]);
            Assert.Equal(IdentificationResult.Ready, rom.IdentResult);
            Assert.Equal(1282, rom.BinCode);
            Assert.EndsWith(Environment.NewLine + "8192MB, TLC , 1 CE", DeviceIdentifier.GenerateDeviceInfoString(rom, false));

            DeviceIdentifier.DeviceIdentifierStatus sorting = Identify(paths[2]);
            Assert.Equal(IdentificationResult.Ready, sorting.IdentResult);
            Assert.Equal(ICStateType.ROM_REALCHIP, sorting.IcState);
            Assert.Equal("SIM-TLC", sorting.NFCFG.partNumber);
        }

        [Fact]
        public void DeviceListingFlow_CountsQSDrivesOnceStable()
        {
            Setup(TLC + FTL, TLC + "IC=5\nState=2\n", "IC=3\nState=2\n");
            CommonSetting.NonXTALSetting.deviceStableCnt = 1;
            CommonSetting.NonXTALSetting.deviceDetectTimingGap = 50;
            CommonSetting.NonXTALSetting.deviceStableTimingGap = 50;
            RentaLix_DeviceListingFlow.DlStatus last = new RentaLix_DeviceListingFlow.DlStatus();
            ManualResetEvent done = new ManualResetEvent(false);
            RentaLix_DeviceListingFlow flow = new RentaLix_DeviceListingFlow();
            RentaLix_DeviceListingFlow.DlParameter param = new RentaLix_DeviceListingFlow.DlParameter();
            param.MaxPortCount = 16;
            flow.Start(param, msg =>
            {
                RentaLix_DeviceListingFlow.DlStatus s = (RentaLix_DeviceListingFlow.DlStatus)msg;
                if (s.Finished) { last = s; done.Set(); }
            });
            Assert.True(done.WaitOne(30000));
            Assert.Equal(2, last.DeviceCount);
            Assert.Equal(RentaLix_DeviceListingFlow.DlState.Done, last.State);
        }

        [Fact]
        public void DeviceIdentifier_RejectsOtherBrandUnknownFlashAndWrongFlashType()
        {
            List<string> paths = Setup(TLC + "IC=5\nState=2\nBrand=0\n", "NandID=98 11 22 33 44 55\nIC=5\nState=2\n", TLC + "IC=5\nState=2\n");

            Assert.Equal(IdentificationResult.NonQS, Identify(paths[0]).IdentResult);
            // a file in the nf folder that holds no flash entry matches no flash
            string nf = Path.Combine(Path.GetDirectoryName(devices), "nf");
            File.WriteAllText(Path.Combine(nf, "notes.txt"), "");
            DeviceIdentifier.InitNandFlashDatabase(nf);
            DeviceIdentifier.DeviceIdentifierStatus unknown = Identify(paths[1]);
            Assert.Equal(IdentificationResult.UnknownFlash, unknown.IdentResult);
            Assert.Equal(Environment.NewLine + "No Flash or Flash Error ( 98h 11h 22h 33h 44h 55h )", DeviceIdentifier.GenerateDeviceInfoString(unknown, false));
            UISetting.ManufactureOption.nfType = 0;
            Assert.Equal(IdentificationResult.WrongFlashTypeOnMLCMode, Identify(paths[2]).IdentResult);
            UISetting.ManufactureOption.nfType = 2;
        }

        [Fact]
        public void BinLevel_IsTheLargestBinTheCapacityReaches()
        {
            UISetting.NandFlashBinSetting.InitialOption();  // 61440, 30720, ... 960 MB

            Assert.Equal(3, BinClassInfo.GetBinLevel(7680, InkModeGroup.PAGE_MODE));
            Assert.Equal(4, BinClassInfo.GetBinLevel(7679));
            Assert.Equal(0, BinClassInfo.GetBinLevelFromMaxCapacity(100000));
            Assert.Equal(-1, BinClassInfo.GetBinLevelFromMaxCapacity(959));
            int count;
            Assert.Equal(new[] { 61440, 30720, 15360, 7680, 3840, 1920, 960 }, BinClassInfo.GetUniBinClassCapacity(out count));
            Assert.Equal(7, count);
        }

        [Theory]
        [InlineData(0x00, 8, 0, InkModeGroup.BLOCK_MODE)]
        [InlineData(0x80, 8, 3, InkModeGroup.PAGE_MODE)]
        [InlineData(0x00, 7, 3, InkModeGroup.SECTOR_MODE)]
        [InlineData(0x13, 8, 0, InkModeGroup.BLOCK_MODE_SLC)]
        public void FWNFMode_DecodesInkMode(byte nfInkMode, byte ecuPerByte, int delPages, InkModeGroup expected)
        {
            NandFlashDB.NandFlashCfg cfg = new NandFlashDB.NandFlashCfg { type = "TLC", pageSize = 16384, ecuSize = 1024 };
            string text;
            InkModeGroup mode;
            NFInfo.GetFWNFMode(cfg, nfInkMode, new List<byte> { 8, ecuPerByte, 8, 8 }, delPages, out text, out mode);
            Assert.Equal(expected, mode);
        }

        [Fact]
        public void NFInfo_RemapsBlocksAndPlacesSLCPages()
        {
            Assert.Equal(10, NFInfo.GetRealBlkFromRemappBlk((byte)InkModeGroup.BH3_TYPE3, 2));
            Assert.Equal(2, NFInfo.GetRemappBlkFromRealBlk((byte)InkModeGroup.BH3_TYPE3, 10));
            Assert.Equal(5, NFInfo.GetRealBlkFromRemappBlk((byte)InkModeGroup.BH3_TYPE_EVEN_BLOCK, 2));
            Assert.Equal(7, NFInfo.GetRealBlkFromRemappBlk((byte)InkModeGroup.BH3_TYPE0, 7));

            NandFlashDB.NandFlashCfg mlc = new NandFlashDB.NandFlashCfg { type = "MLC", slcPageNumPerBlk = 4 };
            Assert.Equal(new byte[] { 0, 1, 3, 5 }, NFInfo.GetSLCPageIdx(mlc, true));
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, NFInfo.GetSLCPageIdx(mlc, false));
            NandFlashDB.NandFlashCfg tlc = new NandFlashDB.NandFlashCfg { type = "TLC", slcPageNumPerBlk = 4 };
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, NFInfo.GetSLCPageIdx(tlc, true));
        }
    }
}
