/*
 * Runs one USB port's device through its manufacturing steps: formatting to FAT32 with an optional
 * preload copy, a two-pass multi-CE ECC read test, sorting-flow setup, block erase, boot-block
 * writing, and loading or saving firmware parameters. Most flows log enter and done markers keyed
 * by portMappingIdx and report progress text through the BackgroundWorker passed in as sender. On
 * a device or file failure they usually set errCode to an ERROR value and return false. The flows
 * share instance state: MPParameters (whose last entry is the current parameter set in the test
 * flow), NFCFG, GalnotoIO, DFControl, USBPortInfo.storagePath and testResult. Several steps switch
 * the disk filter's driver state and sleep before they send device commands.
 */
using System;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Addon;
using DiskUtil;
using QSFilters;
using DeviceIO;
using MelteRio;

namespace WelsaRix
{
    public partial class DGFlow_MainCtrlXL
    {
        /*--------------------------------------------*\
         * Format Flow
        \*--------------------------------------------*/
        private bool DoFormatFlow(Object sender)
        {
            // Formats the device as FAT32, checks that its size can be read, then runs the preload
            // step; isPassDiskFormat ends true only if all of these succeed. Sender must be a
            // BackgroundWorker, because the result of the cast is used without a null check.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [DoFormatFlow()]");
            bool bstatus = true;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();

            fs.Message = "Formatting Disk...";
            bgWorker.ReportProgress(1, fs);
            // Cleared first, so any early return below leaves the format marked as not passed.
            isPassDiskFormat = false;
            // On failure only isRunningError is set here; errCode is not changed by this method.
            if (!EnableDiskFlow(bgWorker))
            {
                isRunningError = true;
                return false;
            }
            
            // Tells the disk filter that a format is starting, then polls for the device to become
            // ready with the arguments true and 10; a false result is treated as the device not
            // responding.
            DFControl.SetDeviceStatus(this.USBPortInfo.storagePath, QSFilters.DiskFilter.DriverState.FormatStart);
            if (!DiskIO.PollForDeviceReady(this.USBPortInfo.storagePath, true, 10))
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DoFormatFlow()] [DiskUtil.DiskIO.PollForDeviceReady]");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                isRunningError = true;
                return false;
            }

            /*--------------------------------------------*\ 
            * Format disk
            \*--------------------------------------------*/
            if (bstatus)
            {
                // Existing volume information for the device is removed before formatting; a
                // failure aborts with ERROR_DEVICE_NOT_RESPONSE.
                if (!DiskUtil.DiskIO.RemoveVolumeInfoByDeviceGUID(this.USBPortInfo.storagePath))
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DoFormatFlow()] [DiskUtil.DiskIO.RemoveVolumeInfoByDeviceGUID]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    isRunningError = true;
                    return false;
                }

                DiskIO.Status statusFormatDisk = DiskIO.Status.OK;
                // Up to three attempts. OK sets ERROR_OK and leaves the loop. VerifyFail records
                // the verify error and tries again. Any other status returns false at once with no
                // retry. Example: VerifyFail, VerifyFail, OK passes on the third try, while three
                // VerifyFail results fall through to the check after the loop.
                for (byte retryCount = 0; retryCount < 3; retryCount++)
                {
                     // Formats as FAT32 with the configured disk label; the two 16384 values and
                     // the final true are passed through unchanged.
                     statusFormatDisk = DiskIO.FormatDevice(this.USBPortInfo.storagePath, FileSystem.FileSystemType.FAT32, UISetting.ManufactureOption.diskLabel, 16384, 16384, true);
                    if (statusFormatDisk == DiskIO.Status.OK)
                    {
                        Addon.LogSystem.WriteLogFile(portMappingIdx, "[DiskUtil.DiskIO.Status.OK]");
                        this.errCode = (int)ERROR.ERROR_OK;
                        isPassDiskFormat = true;
                        break;
                    }
                    else if(statusFormatDisk == DiskIO.Status.VerifyFail)
                    {
                        Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DoFormatFlow()] [VerifyFail or ReadFail]");
                        this.errCode = (int)ERROR.ERROR_VERIFY_CONFIG_DATA_FAIL;
                        isPassDiskFormat = false;
                    }
                    else
                    {
                        Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DoFormatFlow()] [DiskUtil.DiskIO.FormatDevice]");
                        this.errCode = (int)ERROR.ERROR_VERIFY_CONFIG_DATA_FAIL;
                        isPassDiskFormat = false;
                        return false;
                    }
                }
                // Only reached with a non-OK status when all three attempts returned VerifyFail;
                // errCode already holds ERROR_VERIFY_CONFIG_DATA_FAIL.
                if (statusFormatDisk != DiskIO.Status.OK)
                {
                    return false;
                }
        
            }

            if (bstatus)
            {
                Int64 capacity = 0;
                // The size read acts only as a check that the formatted device answers; the
                // capacity value is not kept, and a failure is recorded as
                // ERROR_VERIFY_CONFIG_DATA_FAIL.
                if (!DiskUtil.DiskIO.GetDeviceSize(this.USBPortInfo.storagePath, ref capacity))
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DoFormatFlow()] [DiskUtil.DiskIO.GetDeviceSize]");
                    this.errCode = (int)ERROR.ERROR_VERIFY_CONFIG_DATA_FAIL;
                    isPassDiskFormat = false;
                    return false;
                }
            }

            if (bstatus)
            {
                // Preload runs only after a successful format. On failure, whatever errCode the
                // preload step set is kept.
                if (!DoPreloadFlow(bgWorker))
                {
                    isPassDiskFormat = false;
                    return false;
                }
            }

            if(bstatus)
            {
                // The format flow counts as passed only after preload has also returned true.
                isPassDiskFormat = true;
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [DoFormatFlow()]");
            return bstatus;

        }

        private bool DoPreloadFlow(Object sender)
        {
            // Copies the configured preload folder onto the device volume when isPreload is set,
            // and compares the copy afterwards if that is enabled; otherwise it only reports
            // progress and returns true. A volume with no mount point gets a temporary per-port
            // folder mount, which is removed at the end.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [DoPreload()]");
            bool bstatus = true;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();

            fs.Message = "Do Preload...";
            bgWorker.ReportProgress(1, fs);

            if (bstatus && UISetting.ManufactureOption.isPreload)
            {
                // Only the first mount point is used; when it is an empty string the volume is
                // treated as unmounted and a temporary mount is made.
                string[] mountPoints = DiskIO.GetVolumeInfoByDeviceGUID(this.USBPortInfo.storagePath).MountPoints;
                string[] mountPoint = new string[1];

                if (mountPoints[0] == "")
                {
                    // The folder name is portMappingIdx padded to two digits, so port 3 uses a
                    // folder ending in "03"; each port gets its own mount folder under the temp
                    // path.
                    mountPoint[0] = string.Format(Path.GetTempPath() + "\\BRAVEBEX\\" + "\\mnt\\{0:00}\\", portMappingIdx);
                    // A leftover folder from an earlier run is deleted first. Directory.Delete
                    // without the recursive flag needs the folder to be empty, and this call sits
                    // outside the try block.
                    if (Directory.Exists(mountPoint[0]))
                    {
                        Directory.Delete(mountPoint[0]);
                    }

                    try
                    {
                        Directory.CreateDirectory(mountPoint[0]);
                    }
                    catch
                    {
                        this.errCode = (int)ERROR.ERROR_PRELOAD_CREATE_FILE_FAIL;
                        Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [CreateDirectory]");
                        return false;
                    }

                    // The volume GUID is looked up again and the new folder is added as its mount
                    // point, so the copy below can reach the volume through a plain path.
                    string volumeGUID = DiskUtil.DiskIO.GetVolumeInfoByDeviceGUID(this.USBPortInfo.storagePath).GUID;
                    DiskIO.AddVolumeMountPoints(volumeGUID, mountPoint);
                }
                else
                {
                    mountPoint[0] = mountPoints[0];
                }

                // A false result from the copy is mapped to ERROR_PRELOAD_CREATE_FILE_FAIL, and
                // the compare is then skipped.
                bstatus &= DirectoryCopy(bgWorker, UISetting.ManufactureOption.preloadPath, mountPoint[0], true);
                if (!bstatus)
                {
                    this.errCode = (int)ERROR.ERROR_PRELOAD_CREATE_FILE_FAIL;
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [PRELOAD_CREATE_FILE_FAIL]");
                    bstatus = false;
                }

                // The compare runs only after a successful copy and when the common setting
                // enables it; a mismatch sets ERROR_PRELOAD_CAPACITY_COMPARE_FAIL.
                if (bstatus && CommonSetting.CommonSetting.isEnablePreLoadDataCompare)
                {
                    bstatus &= DirectoryCompare(bgWorker, UISetting.ManufactureOption.preloadPath, mountPoint[0], true);
                    if (!bstatus)
                    {
                        this.errCode = (int)ERROR.ERROR_PRELOAD_CAPACITY_COMPARE_FAIL;
                        Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [PRELOAD_COMPARE_FAIL]");
                        bstatus = false;
                    }
                }


                // Only the temporary mount made above is removed, along with its folder; a mount
                // point that already existed is left in place. This cleanup also runs after a copy
                // or compare failure, because those failures only clear bstatus.
                if (mountPoints[0] == "")
                {
                    DiskIO.RemoveDeviceMountPoints(mountPoint[0]);
                    Directory.Delete(mountPoint[0]);
                }
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [DoPreload()]");
            return bstatus;
        }

        /*--------------------------------------------*\
         * Multi CE
        \*--------------------------------------------*/
        private bool MultiCETestingFlow(Object sender)
        {
            // When firmware self-test is enabled and the first verify-data flag is false, the
            // whole test is skipped and reported as passed without touching isPassMultiCETesting.
            if (UISetting.ManufactureOption.isEnableFWSelfTest)
            {
                if (!testResult.fwBurnInTestIsPassVerifyData[0])
                {
                    return true;
                }
            }
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [MultiCETestingFlow()]");
            bool bstatus = true;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();

            fs.Message = "Starting Multi-CE R/W Testing...";
            bgWorker.ReportProgress(1, fs);

            // The ink mode is read from NAND only when the low-level format flow is not selected;
            // a failure sets isRunningError.
            if (!IsDoLowLvlFormatFlow())
            {
                if (!GetInkModeFromNF())
                {
                    this.isRunningError = true;
                    return false;
                }
            }
            // The filter is set to Idle with a 1 s wait before the manufacture info block is
            // optionally written.
            DFControl.SetDeviceStatus(this.USBPortInfo.storagePath, QSFilters.DiskFilter.DriverState.Idle);
            System.Threading.Thread.Sleep(1000);

            if (bstatus)
            {
                // Cleared here so that every early return below leaves the multi-CE test marked as
                // failed; it is set true only at the end.
                testResult.isPassMultiCETesting = false;
                if (UISetting.SortingSetting.COMMON.isEnableManuInfoBlk)
                {
                    MFTFlow_WriteMainFlow(bgWorker);
                }
            }

            // Refreshes the shared diskCapacity field, then switches to DataMode and waits 1.5 s
            // before the firmware queries.
            DiskIO.GetDeviceSize(this.USBPortInfo.storagePath, ref diskCapacity);
            DFControl.SetDeviceStatus(this.USBPortInfo.storagePath, QSFilters.DiskFilter.DriverState.DataMode);
            System.Threading.Thread.Sleep(1500);

            HLF_Info InitialInfo;
            // Reads the running firmware info, loads firmware parameters from NAND, then
            // initialises sorting with flow, block mode and CE index all zero, so CE selection
            // uses physicalCEIdxMap[0].
            if (!GetFWRunningInfo(out InitialInfo))
            {
                return false;
            }

            if (!HLF_SetFWParasFromNF(InitialInfo))
            {
                return false;
            }
            if (!InitialSortingFlow(0x00, 0x00, 0x00))
            {
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }

            // When bad-column handling is enabled for NFCFG, the bad-column count and control code
            // for each of four planes are sent from the last parameter set.
            if (NFInfo.IsEnableBC(NFCFG))
            {
                for (byte planeIdx = 0; planeIdx < 4; planeIdx++)
                {
                    if (!GalnotoIO.SortingFlow_SetCrtlCode(planeIdx, MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[planeIdx], MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnCtrlCode[planeIdx]))
                    {
                        this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                        return false;
                    }
                }
            }

            // The ECU map from the last parameter set is sent before any ECC reads.
            if (!GalnotoIO.SortingFlow_SetECUMap(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap))
            {
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }

            // slcMapTable[i] stays true only if the page at slcReadPageIdx[i] is marked true in
            // slcPageStatus. Pages with a true entry are exempt from the ECC threshold in pass 1,
            // and pages with a false entry fail the test at the threshold. slcReadPageIdx must
            // have at least slcPageNumPerBlk entries.
            bool[] slcMapTable = new bool[NFCFG.slcPageNumPerBlk];
            for (int idx = 0; idx < slcMapTable.Length; idx++)
            {
                slcMapTable[idx] = true;
            }

            byte[] slcReadPageIdx = NFInfo.GetSLCPageIdx(NFCFG, true);
            for (int idx = 0; idx < slcMapTable.Length; idx++)
            {
                if (!MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.slcPageStatus[slcReadPageIdx[idx]])
                {
                    slcMapTable[idx] = false;
                }
            }

            fs.Message = "Multi-CE R/W Start Testing-1...";
            bgWorker.ReportProgress(1, fs);

            // The CE is toggled once, followed by a 10 s wait, before pass 1 starts.
            GalnotoIO.SortingFlow_ToggleCE();
            System.Threading.Thread.Sleep(10000);

            byte[] retEccStatus = new byte[512];
            // Pass 1 reads each of the numSlcBlk SLC blocks listed in slcRemapTable, converting
            // each remapped number to a real block. Progress example: with 20 SLC blocks, index 5
            // shows 5*100/20 = 25%.
            for (int idxSlcBlk = 0; idxSlcBlk < MPParameters[MPParameters.Count - 1].FTLParameters.numSlcBlk; idxSlcBlk++)
            {

                fs.Message = "Multi-CE R/W Testing...";
                fs.Message += "\n" + (Object)("Testing - 1 (" + (Object)(idxSlcBlk * 100 / MPParameters[MPParameters.Count - 1].FTLParameters.numSlcBlk) + ("%)"));
                bgWorker.ReportProgress(1, fs);

                if (bgWorker.CancellationPending)
                {
                    this.errCode = (int)ERROR.ERROR_USER_STOP;
                    return false;
                }

                // Before each block read the CE is toggled and the code waits 1 s.
                GalnotoIO.SortingFlow_ToggleCE();
                System.Threading.Thread.Sleep(1000);

                // retEccStatus is filled with one ECC bit-error count per page; the arguments 1
                // and true are passed through unchanged.
                if (!GalnotoIO.SortingFlow_GetSLCBlkECC(NFInfo.GetRealBlkFromRemappBlk(MPParameters[MPParameters.Count - 1].GetRemapBlkType(), MPParameters[MPParameters.Count - 1].InkDieExtPages.slcRemapTable[idxSlcBlk]), ref retEccStatus, 1, true))
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SortingFlow_GetSLCBlkECC()]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    return false;
                }

                for (int idxSlcPage = 0; idxSlcPage < NFCFG.slcPageNumPerBlk; idxSlcPage++)
                {
                    // Any page at or above eccBitErrThr whose slcMapTable entry is false ends the
                    // test at once, after logging the real block, the page and the error count.
                    if ((retEccStatus[idxSlcPage] >= NFCFG.eccBitErrThr) && (!slcMapTable[idxSlcPage]))
                    {
                        this.testResult.isPassMultiCETesting = false;

                        Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [MultiCETestingFlow Test Fail!] [SLC Mode Blk:" + NFInfo.GetRealBlkFromRemappBlk(MPParameters[MPParameters.Count - 1].GetRemapBlkType(), MPParameters[MPParameters.Count - 1].InkDieExtPages.slcRemapTable[idxSlcBlk]) + "Page: " + idxSlcPage + " ECC Bit Err: " + retEccStatus[idxSlcPage] + " ]");

                        return false;

                    }
                }
            }


            // Pass 2 sample size: a setting of 0 tests 5% of numTotalBlk, and any other setting N
            // tests N times 10%. Example: with 2000 blocks, setting 0 gives 100 blocks and setting
            // 2 gives 400.
            int tempTestingNumbers;
            if (UISetting.ManufactureOption.nfMultiCETestingBlkNumber == 0)
            {
                tempTestingNumbers = (int)(MPParameters[MPParameters.Count - 1].FTLParameters.numTotalBlk * 0.05);
            }
            else
            {
                tempTestingNumbers = (int)(MPParameters[MPParameters.Count - 1].FTLParameters.numTotalBlk * UISetting.ManufactureOption.nfMultiCETestingBlkNumber * 0.1);
            }
            // blkStatusRemapping is rebuilt so that only the block indices in badBlkTable are
            // true, and pass 2 skips those blocks. Each bad-block index must be below numTotalBlk.
            MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.blkStatusRemapping = new bool[MPParameters[MPParameters.Count - 1].FTLParameters.numTotalBlk];
            for (int idxBadBlk = 0; idxBadBlk < MPParameters[MPParameters.Count - 1].ftlTable.badBlkTable.Count; idxBadBlk++)
            {
                MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.blkStatusRemapping[MPParameters[MPParameters.Count - 1].ftlTable.badBlkTable[idxBadBlk]] = true;
            }

            int testCount = 0;
            // Skip distance is numTotalBlk / (tempTestingNumbers / 5), bumped to the next even
            // number when odd. Example: 1010 blocks at 5% gives 50 tested, 50/5 = 10, 1010/10 =
            // 101, so the interval becomes 102.
            int BlkMapInterval = MPParameters[MPParameters.Count - 1].FTLParameters.numTotalBlk / (tempTestingNumbers / 5);
            fs.Message = "Multi-CE R/W Start Testing-2...";
            bgWorker.ReportProgress(1, fs);

            if ((BlkMapInterval % 2) == 1)
            {
                BlkMapInterval = BlkMapInterval + 1;
            }

            // Walks the block indices and skips bad ones. Each tested block increments testCount,
            // and the loop ends once testCount reaches the sample size. In the second half of the
            // sample, an odd-indexed block also jumps ahead by BlkMapInterval. Example: with an
            // interval of 102, after block 51 the next index is 51+102+1 = 154.
            for (int idxMultiCeBlk = 0; idxMultiCeBlk < MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.blkStatusRemapping.Length; idxMultiCeBlk++)
            {
                fs.Message = "Multi-CE R/W Testing...";
                fs.Message += "\n" + (Object)("Testing - 2 (" + (Object)(testCount * 100 / tempTestingNumbers) + ("%)"));
                bgWorker.ReportProgress(1, fs);
                // The CE toggle and 500 ms wait happen for every index, including bad blocks that
                // are then skipped.
                GalnotoIO.SortingFlow_ToggleCE();
                System.Threading.Thread.Sleep(500);

                if (bgWorker.CancellationPending)
                {
                    this.errCode = (int)ERROR.ERROR_USER_STOP;
                    return false;
                }
                if (!MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.blkStatusRemapping[idxMultiCeBlk])
                {
                    // TLC ECC Check
                    if ((MPParameters[MPParameters.Count - 1].InkDieExtPages.nfInkMode & 0x10) == 0x00)
                    {
                        if (!GalnotoIO.SortingFlow_GetTLCBlkECC(NFInfo.GetRealBlkFromRemappBlk(MPParameters[MPParameters.Count - 1].GetRemapBlkType(), idxMultiCeBlk), ref retEccStatus, true))
                        {
                            Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SortingFlow_GetTLCBlkECC()]");
                            this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                            return false;
                        }
                    }
                    else
                    {
                        if (!GalnotoIO.SortingFlow_GetSLCBlkECC(NFInfo.GetRealBlkFromRemappBlk(MPParameters[MPParameters.Count - 1].GetRemapBlkType(), idxMultiCeBlk), ref retEccStatus, 1, true))
                        {
                            Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SortingFlow_GetSLCBlkECC()]");
                            this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                            return false;
                        }
                    }

                    // Checks normalPageNumPerBlk counts against normalPageStatus. Pages marked
                    // true are exempt; a false page at or above eccBitErrThr fails the test. The
                    // 512-entry buffer bounds the page count.
                    for (int idxPage = 0; idxPage < NFCFG.normalPageNumPerBlk; idxPage++)
                    {
                        if ((retEccStatus[idxPage] >= NFCFG.eccBitErrThr) && (!MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.normalPageStatus[idxPage]))
                        {
                            Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [ECCFAIL] [NORMAL] [MultiCETestingFlow()]");
                            this.testResult.isPassMultiCETesting = false;
                            Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [MultiCETestingFlow Test Fail!] [TLC/MLC Mode Blk:" + NFInfo.GetRealBlkFromRemappBlk(MPParameters[MPParameters.Count - 1].GetRemapBlkType(), idxMultiCeBlk) + "Page: " + idxPage + " ECC Bit Err: " + retEccStatus[idxPage] + " ]");

                            return false;
                        }
                    }


                    testCount++;
                    if (testCount >= tempTestingNumbers / 2)
                    {
                        if ((idxMultiCeBlk % 2) == 1)
                        {
                            idxMultiCeBlk += BlkMapInterval;
                        }
                    }
                }

                // The walk stops as soon as the sample count is reached, which may be well before
                // the end of the block array.
                if (testCount >= tempTestingNumbers)
                {
                    break;
                }
            }

            if (bstatus)
            {
                // The disk is re-enabled after the test, and only then is the multi-CE result
                // marked as passed.
                if (!EnableDiskFlow(bgWorker))
                {
                    return false;
                }
            }
            testResult.isPassMultiCETesting = true;
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [MultiCETestingFlow()]");

            return bstatus;
        }

        public bool CheckICVersion()
        {
            // Returns true whether or not engineering mode is enabled; no IC version is actually
            // read.
            bool bstatus = true;
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                return true;
            }
            return bstatus;
        }

        public bool InitialSortingFlow(byte sortingFlow, byte sortingBlkMode, byte ceIdx)
        {
            // Prepares the device for sorting in a fixed order: DataMode with a 1.5 s wait,
            // sorting ISP, NAND voltage, physical CE selection through physicalCEIdxMap[ceIdx],
            // LED state, NAND configuration, and finally the sorting init command. Each device
            // failure returns false with ERROR_DEVICE_NOT_RESPONSE.
            bool bstatus = true;
            byte[] InitialValue = new byte[512];


            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [InitialSortingFlow()]");

            DFControl.SetDeviceStatus(this.USBPortInfo.storagePath, QSFilters.DiskFilter.DriverState.DataMode);
            System.Threading.Thread.Sleep(1500);

            if (!SendSortingISP())
            {
                return false;
            }

            if (!GalnotoIO.SetNFVoltage(CommonSetting.SortingSetting.IC_NF_VOLTAGE))
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetNFVoltage()]");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }
            if (!GalnotoIO.SelectPhysicalCE(physicalCEIdxMap[ceIdx]))
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SortingFlow_SelectCE()]");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }

            if (!GalnotoIO.CommonFlow_LEDSetting((byte)UISetting.ManufactureOption.ledDuringMPstate))
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] CommonFlow_LEDSetting()");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;

            }

            // A fresh MPInfoTable holding only NFCFG and GalnotoIO sends the NAND configuration;
            // no MPParameters are attached to it here.
            MPInfoTable MPInfoTable = new MPInfoTable();
            MPInfoTable.NFCFG = NFCFG;
            MPInfoTable.GalnotoIO = GalnotoIO;
            if (!MPInfoTable.SendNFConfig())
            {

                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] CommonFlow_LEDSetting()");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }


            // The ECC strength is the sortingECCMaxValue chosen by operationFlag: 0x10 selects
            // ST19NM_TLC, 0x21 or 0x22 selects ST19NM_MLC, and anything else selects ST24NM_MLC.
            // It is then capped by eccLimit. Example: a maximum of 40 with eccLimit 30 sends 30.
            byte tempNFStrength = 0;

            if (NFCFG.operationFlag == 0x10)
            {
                tempNFStrength = UISetting.SortingSetting.ST19NM_TLC.sortingECCMaxValue;
            }
            else if (NFCFG.operationFlag == 0x21 || NFCFG.operationFlag == 0x22)
            {
                tempNFStrength = UISetting.SortingSetting.ST19NM_MLC.sortingECCMaxValue;
            }
            else
            {
                tempNFStrength = UISetting.SortingSetting.ST24NM_MLC.sortingECCMaxValue;
            }

            if (UISetting.ManufactureOption.eccLimit < tempNFStrength)
            {
                tempNFStrength = UISetting.ManufactureOption.eccLimit;
            }

            // Only the first three bytes carry values (flow, block mode, strength); the other 509
            // stay zero.
            InitialValue[0] = sortingFlow;
            InitialValue[1] = sortingBlkMode;
            InitialValue[2] = tempNFStrength;
            if (!GalnotoIO.SortingFlow_InitSortingFlow(InitialValue))
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] SortingFlow_InitSortingFlow()");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }


        
        
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [InitialSortingFlow()]");
            return bstatus;
           
        }

        public bool StartingPreTestFlow(Object sender)
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [StartingPreTestFlow()]");
            bool bstatus = true;

            BackgroundWorker bgWorker = sender as BackgroundWorker;
            // Block count is 3% of the blocks per die divided by the plane count, truncated.
            // Example: 2048 blocks and 2 planes gives 61.44/2 = 30.72, which becomes 30.
            uint numberOfBlock = (uint)((NFCFG.blkNumPerDie * 0.03) / NFCFG.phyPlaneCountPerDie); // Read 3% Blk
            FlowStatus fs = new FlowStatus();

            fs.Message = "Starting PreTest...";
            bgWorker.ReportProgress(1, fs);
            
            if (!GalnotoIO.SortingFlow_StartingPreTest(numberOfBlock))
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] SortingFlow_StartingPreTest()");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done] [StartingPreTestFlow()]");
            return bstatus;
        }

        protected bool SelectPhysicalCE(byte ceIdx)
        {
            // Selects the CE index as given, without mapping through physicalCEIdxMap, and then
            // initialises the NAND.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SelectPhysicalCE()]");
            bool bstatus = true;

            if (bstatus)
            {
                if (!GalnotoIO.SelectPhysicalCE(ceIdx))
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [CommonFlow_SelectCE()]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    return false;
                }
            }

            if (bstatus)
            {
                if (!GalnotoIO.CommonFlow_NFInit())
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [CommonFlow_NFInit()]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    return false;
                }
            }
            return bstatus;
        }

        protected bool InitialEraseMPFlow(object sender, byte ceIdx)
        {
            // Sends the NAND configuration with the parameter set for ceIdx, then reads NAND
            // identification, selects the raw CE, initialises the NAND and sets the LED state,
            // checking for cancellation between the steps.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [InitialEraseMPFlow()]");
            bool bstatus = true;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();

            fs.Message = "Initialization... ";
            bgWorker.ReportProgress(1, fs);

            MPInfoTable MPInfoTable = new MPInfoTable();
            MPInfoTable.GalnotoIO = GalnotoIO;
            MPInfoTable.NFCFG = NFCFG;

            // Falls back to the last parameter set when ceIdx is past the end of the list.
            // Example: with 2 sets and ceIdx 3, Count-1 = 1 is less than 3, so entry 1 is used.
            if (MPParameters.Count - 1 < ceIdx)
            {
                MPInfoTable.MPParameters = MPParameters[MPParameters.Count - 1];
            }
            else
            {
                MPInfoTable.MPParameters = MPParameters[ceIdx];
            }

            if (!MPInfoTable.SendNFConfig())
            {
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] SendNFConfig()");
                bstatus = false;
                return bstatus;
            }

            // On cancellation errCode is set to ERROR_USER_STOP, but the current bstatus is
            // returned, which is true at this point, so the stop shows only through errCode.
            if (bgWorker.CancellationPending)
            {
                this.errCode = (int)ERROR.ERROR_USER_STOP;
                return bstatus;
            }

            if (bstatus)
            {
                // NAND identification is read into a 512-byte buffer; a failed read aborts with
                // ERROR_DEVICE_NOT_RESPONSE.
                byte[] idStatus = new byte[512];
                if (!GalnotoIO.IdentifyFlow_GetNandFlashInfo(ref idStatus))
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [IdentifyFlow_GetNandFlashInfo()]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    bstatus = false;
                    return bstatus;
                }
            }

            if (bgWorker.CancellationPending)
            {
                this.errCode = (int)ERROR.ERROR_USER_STOP;
                return bstatus;
            }

            if (bstatus)
            {
                if (!GalnotoIO.SelectPhysicalCE(ceIdx))
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [CommonFlow_SelectCE()]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    bstatus = false;
                    return bstatus;
                }
            }

            if (bstatus)
            {
                if (!GalnotoIO.CommonFlow_NFInit())
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [CommonFlow_NFInit()]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    bstatus = false;
                    return bstatus;
                }
                
            }

            if (bgWorker.CancellationPending)
            {
                this.errCode = (int)ERROR.ERROR_USER_STOP;
                return bstatus;
            }


            if (bstatus)
            {
                if (!GalnotoIO.CommonFlow_LEDSetting((byte)UISetting.ManufactureOption.ledDuringMPstate))
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [CommonFlow_LEDSetting()]");
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    bstatus = false;
                    return bstatus;
                }
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [InitialEraseMPFlow()]");
            return bstatus;
        }


        protected bool DoErase(object sender)
        {
            // Erases every block of one die in batches of up to 32, adding each batch's statusGood
            // value into id, and reports progress against totalBlockNumber. A cancellation is
            // checked before and after each batch.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [DoEraseFlow()]");
            bool bstatus = true;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();

            uint id = 0;
            uint statusGood = 0;

            byte numblocks = 32;

            for (ushort block = 0; block < NFCFG.blkNumPerDie; )
            {
                if (bgWorker.CancellationPending)
                {
                    this.errCode = (int)ERROR.ERROR_USER_STOP;
                    return false;
                }
                // The last batch is shortened to blkNumPerDie % 32. Example: with 1000 blocks,
                // batches run up to block 992; 992+32 exceeds 1000, so 1000 % 32 = 8 blocks are
                // erased and block becomes 1000.
                if (block + numblocks > NFCFG.blkNumPerDie)
                {
                    numblocks = (byte)(NFCFG.blkNumPerDie % numblocks);
                }
                
                // Erases numblocks blocks starting at block; a failed call aborts the whole erase
                // with ERROR_DEVICE_NOT_RESPONSE.
                if (!GalnotoIO.EraseFlow_EraseBlk(block, numblocks, ref statusGood))
                {
                    this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] EraseFlow_EraseBlk()");
                    bstatus = false;
                    return false;
                }
                
                
                id += statusGood;
                fs.Message = "Erase  Block: " + block + "/" + NFCFG.totalBlockNumber;
                bgWorker.ReportProgress(1, fs);
                block += numblocks;

                if (bgWorker.CancellationPending)
                {
                    this.errCode = (int)ERROR.ERROR_USER_STOP;
                    return false;
                }
                if (!bstatus)
                {
                    break;
                }
            }

            if (bstatus)
            {
                // After a full pass the final message shows totalBlockNumber out of
                // totalBlockNumber.
                fs.Message = "Erase  Block: " + NFCFG.totalBlockNumber + "/" + NFCFG.totalBlockNumber;
                bgWorker.ReportProgress(1, fs);
            }
            else
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] EraseFlow_EraseBlk()");
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                return false;
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done] [DoEraseFlow()]");
            return bstatus;
        }
        protected bool DoMPFlow(object sender, ref int errCode, byte ceIdx)
        {
            // The ref errCode argument is set to ERROR_OK at entry; the failure codes below are
            // written to the instance errCode field instead.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [DoMPFlow()]");
            bool bstatus = true;

            errCode = (int)ERROR.ERROR_OK;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();

            fs.Message = string.Format("Writie ISP...");
            bgWorker.ReportProgress(1, fs);

            MPInfoTable MPInfoTable = new MPInfoTable();
            MPInfoTable.GalnotoIO = GalnotoIO;
            MPInfoTable.NFCFG = NFCFG;
            // MPParameters is indexed by ceIdx directly, so ceIdx must be less than
            // MPParameters.Count.
            MPInfoTable.MPParameters = MPParameters[ceIdx];
            if (!MPInfoTable.SendNFConfig())
            {
                this.errCode = (int)ERROR.ERROR_DEVICE_NOT_RESPONSE;
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] SendNFConfig()");
                bstatus = false;
                return false;
            }

            /* Manufactory Flow */
            ManufactoryFlow ManufactoryFlow = new ManufactoryFlow();
            ManufactoryFlow.portMappingIdx = portMappingIdx;
            ManufactoryFlow.serialNumberOffset = this.serialNumberOffset;
            // The ISP binary is taken from the bin folder under the startup path, in a subfolder
            // named by icVer; a missing file sets ERROR_WRITE_ISP_FAIL.
            string ispBinFileName = Application.StartupPath + "\\bin\\" + this.icVer + "\\" + NFCFG.normalISPName;
            if (bstatus)
            {
                if (!File.Exists(ispBinFileName))
                {
                    this.errCode = (int)ERROR.ERROR_WRITE_ISP_FAIL;
                    return false;
                }
            }

            if (bstatus)
            {

                // ManufactoryFlow receives the whole MPParameters list and the serial number and
                // format state before WriteBootBlock(ceIdx) runs; on failure its errCode is copied
                // here.
                ManufactoryFlow.GalnotoIO = GalnotoIO;
                ManufactoryFlow.NFCFG = NFCFG;
                ManufactoryFlow.ispBinFileName = ispBinFileName;
                ManufactoryFlow.serialNumberOffset = this.serialNumberOffset;
                ManufactoryFlow.MPParameters = MPParameters;
                ManufactoryFlow.serialNumberFinal = this.serialNumberFinal;
                ManufactoryFlow.isPassLowHighLvlFormat = this.isPassLowHighLvlFormat;
                if (bgWorker.CancellationPending)
                {
                    this.errCode = (int)ERROR.ERROR_USER_STOP;
                    return false;
                }
                if (bstatus && !ManufactoryFlow.WriteBootBlock(ceIdx))
                {
                    bstatus = false;
                    this.errCode = ManufactoryFlow.errCode;
                    return false;
                }
            }


            bgWorker.ReportProgress(1, fs);
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [DoMPFlow()]");
            return bstatus;
        }

        public bool LoadLogTable(byte ceIdx)
        {
            // Chooses the sorting log for ceIdx, falling back to entry 0 when ceIdx is past the
            // end of the path array; MPParameters is still indexed by ceIdx. A .log file fills
            // bad-column data, a .xml file is loaded by the parameter set, and any other extension
            // leaves the parameters unchanged and returns true.
            bool bstatus = true;

            byte tempCEIdx = ceIdx;
            if (ceIdx >= sortingLogFilePath.Length)
            {
                tempCEIdx = 0;
            }
            

            if (sortingLogFilePath[tempCEIdx].EndsWith(".log"))
            {
                
                if (!SortingResults.LoadSortingLogFile(sortingLogFilePath[tempCEIdx]))
                {
                    bstatus = false;
                    
                }
                else
                {
                   
                    // Bad-column counts for the four planes are copied from the loaded sorting
                    // result.
                    MPParameters[ceIdx].InkDieExtPages.badColumnNum[0] = SortingResults.sortingResultBadColumnNum[0];
                    MPParameters[ceIdx].InkDieExtPages.badColumnNum[1] = SortingResults.sortingResultBadColumnNum[1];
                    MPParameters[ceIdx].InkDieExtPages.badColumnNum[2] = SortingResults.sortingResultBadColumnNum[2];
                    MPParameters[ceIdx].InkDieExtPages.badColumnNum[3] = SortingResults.sortingResultBadColumnNum[3];

                    for (byte planeIdx = 0; planeIdx < 4; planeIdx++)
                    {
                        for (byte sortingIdx = 0; sortingIdx < SortingResults.sortingResultBadColumnCtrlCode[planeIdx].Length; sortingIdx++)
                        {
                            // Each plane's control codes are copied over the length of the sorting
                            // result's array, so the target arrays must be at least that long.
                            MPParameters[ceIdx].InkDieExtPages.badColumnCtrlCode[planeIdx][sortingIdx] = SortingResults.sortingResultBadColumnCtrlCode[planeIdx][sortingIdx];
                        }
                    }
                }
            }
            else if (sortingLogFilePath[tempCEIdx].EndsWith(".xml"))
            {
                MPParameters[ceIdx].Load_XMLLogFile(sortingLogFilePath[tempCEIdx]);
            }

            return bstatus;
        }

        public bool IsLoadXMLLogTable(byte ceIdx)
        {
            // Returns true only in SORTING_FWPARA_DOWNLOAD mode when the chosen log path ends in
            // .xml, using the same fallback to entry 0 as LoadLogTable.
            if (UISetting.ManufactureOption.manufactoryModeIdx == (int)(EnumManufactoryMode.SORTING_FWPARA_DOWNLOAD))
            {
                byte tempCEIdx = ceIdx;
                if (ceIdx >= sortingLogFilePath.Length)
                {
                    tempCEIdx = 0;
                }


                if (sortingLogFilePath[tempCEIdx].EndsWith(".xml"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /*
         * Engineering Mode Flow 
         */
        public bool Engi_SaveFWParas()
        {
            // Writes an XML log and an FTL log for each parameter set, passing its index and
            // false, and always returns true.
            bool bstatus = false;
            for (byte ceIdx = 0; ceIdx < MPParameters.Count; ceIdx++)
            {
                MPParameters[ceIdx].WriteXMLLogFile(ceIdx, bstatus);
                MPParameters[ceIdx].WriteFTLLogFile(ceIdx, bstatus);
            }

            return true;
        }

        public bool Engi_LoadFWParasFromNF()
        {
            // Resets the per-device state for four CEs and rebuilds MPParameters, then queries the
            // CE count, reads firmware info, loads parameters from NAND and reads the main flow.
            // Any false result returns false.
            bool bstatus = true;

            this.isPassLowHighLvlFormat = new bool[4];
            this.ceCapacity = new int[4];
            this.ceInkMode = new InkModeGroup[4];
            testResult.fwBurnInTestIsPassVerifyData = new bool[4];

            isRunningError = false;
            isPassDiskFormat = false;
            MPParameters = new System.Collections.Generic.List<MPParameter>();

            // Prepare For Parameters Not Defined At This Phase
            HLF_AddMPParameters();

            // physicalCEIdxMap is reset to four zero entries before the CE count query.
            physicalCEIdxMap = new byte[4];
            byte[] physicalCEMapCount = null;
            if (!GetSortingNumOfCE(out physicalCEMapCount))
            {
                return false;
            }

            HLF_Info InitialInfo;
            if (!GetFWRunningInfo(out InitialInfo))
            {
                return false;
            }
            // Unlike the multi-CE test, the firmware info is altered before loading: the firmware
            // is marked as not running and the sorting tool version is set.
            InitialInfo.isFWRunning = false;
            InitialInfo.sortingToolVersion = (int)EnumSortingToolVersion.SORTING_TOOL_VERSION;


            if (!HLF_SetFWParasFromNF(InitialInfo))
            {
                return false;
            }
            // The main flow is read only after the parameters from NAND have been loaded
            // successfully.
            if (!Engi_ReadMainFlow())
            {
                return false;
            }
            return bstatus;
        }
    }
}
