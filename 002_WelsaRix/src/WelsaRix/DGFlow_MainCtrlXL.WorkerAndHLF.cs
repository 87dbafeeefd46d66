/*
 * Runs one port's device-sorting flow on a BackgroundWorker and prepares per-domain flash layout
 * and capacity data for the high-level format. bwDoWork hands the worker to MainCtrlFlow. Progress
 * reports carry a FlowStatus whose message is kept in previousMessage and shown on the port label,
 * and completion calls CompleteMsg. InitialSortingPara opens GalnotoIO and sets up the last
 * MPParameters entry, and the HLF_ helpers then read and write MPParameters, NFCFG, GalnotoIO and
 * errCode. Most helpers set errCode before returning false, and callers read errCode to tell a
 * silent device from a bad page or header.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using DeviceIO;
using Addon;
using ManufactureClass;

namespace WelsaRix
{
    public partial class DGFlow_MainCtrlXL
    {
        #region ReportProgress & Work_Complete

        /// <summary>
        /// ProgressChanged is raised through the worker's synchronization context, so when the
        /// worker was created on the UI thread the label can be set directly here. A report without
        /// UserState, or with a null Message, leaves previousMessage as it was, so the label keeps
        /// the last real message instead of going blank.
        /// </summary>
        private void bwProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // get update status
            if (e.UserState != null)
            {
                // A direct cast, so a report that passes any other object type as UserState throws
                // InvalidCastException here.
                DGFlow_MainCtrlXL.FlowStatus fs = (DGFlow_MainCtrlXL.FlowStatus)e.UserState;

                    if (fs.Message != null)
                    { 
                        previousMessage = fs.Message;
                    }
            }

            TimeSpan ts = TimeSpan.FromMilliseconds(sortingTime.ElapsedMilliseconds);

                // The label is optional; without one the message is still kept in previousMessage
                // for the next report.
                if (mainFormPortLabel != null)
                {
                    // update status
                    mainFormPortLabel.Text = previousMessage;
                    mainFormPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                }

        }

        /// <summary>
        /// Raised after bwDoWork ends, whether MainCtrlFlow returned or threw; e is not inspected,
        /// so CompleteMsg runs in both cases.
        /// </summary>
        private void bwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CompleteMsg();
        }


        #region bwWorker

        /// <summary>
        /// Runs on a thread-pool thread. The whole sorting flow happens inside MainCtrlFlow, which
        /// receives the worker so it can report progress; the Enter and Done lines bracket it in
        /// both the system log and the memory log for this port.
        /// </summary>
        private void bwDoWork(object sender, DoWorkEventArgs e)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [bwDoWork()]");
            MemoryUsageLog.WriteLogFile(portMappingIdx, "[Enter] [bwDoWork()]");


            // The as-cast yields null when the sender is not a BackgroundWorker, and MainCtrlFlow
            // then receives null.
            BackgroundWorker worker = sender as BackgroundWorker;

            // proc
            MainCtrlFlow(worker);


            // Written only when MainCtrlFlow returns normally; an exception skips both Done lines.
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [bwDoWork()]");
            MemoryUsageLog.WriteLogFile(portMappingIdx, "[Done ] [bwDoWork()]");
        }

        #endregion

        #endregion


        /// <summary>
        /// Skips the ink-die and LED steps when errCode is DEVICE_NOT_RESPONSE, the code this file sets when the
        /// device does not respond. Returns false only when one of those steps fails.
        /// </summary>
        public bool CloseLED_ERRStatus()
        {
            bool completeFlag = true;
            if (errCode != CommonSetting.ERRCode.DEVICE_NOT_RESPONSE)
            {
                // SendInkDieMPISP and the LED call may overwrite errCode, so the code that led
                // here is saved and restored afterwards; the caller still sees the first error,
                // not one raised by this cleanup.
                int localErrCode = errCode;
                if (SendInkDieMPISP())
                {
                    // LED setting 5 is sent only after the ink-die ISP send succeeds, and its
                    // result becomes the return value.
                    completeFlag = GalnotoIO.CommonFlow_LEDSetting(5);
                }
                else
                {
                    completeFlag = false;
                }
                errCode = localErrCode;
            }
            return completeFlag;
        }

        public void InitialSortingPara()
        {
            // Threads that lock the same lockStart object pass here one at a time, each holding it
            // for a second, so their device opens below are spaced at least a second apart.
            lock (lockStart)
            {
                Thread.Sleep(1000);
            }

            // A new GalnotoIO is created for this port's hub and port ids and opened on its
            // storage path; the same object is handed to the last MPParameters entry below, so
            // both use one device object.
            GalnotoIO = new DeviceIO.GalnotoIO(USBPortInfo.deviceHubId, USBPortInfo.devicePortId);
            GalnotoIO.OpenDevice(USBPortInfo.storagePath);

            // Fresh four-entry arrays, indexed per CE, so results from an earlier run on this
            // controller are dropped.
            isPassLowHighLvlFormat = new bool[4];
            ceCapacity = new int[4];
            ceInkMode = new InkModeGroup[4];

            testResult.fwBurnInTestIsPassVerifyData = new bool[4];
            isRunningError = false;
            isPassDiskFormat = false;
            // Reset then Start, so elapsed time counts from this call; bwProgressChanged reads
            // this stopwatch.
            sortingTime.Reset();
            sortingTime.Start();

             //init MPParameters, for low level test
                MPParameters[MPParameters.Count - 1].NFCFG = NFCFG;
                // Only the last entry of MPParameters is set up here; with an empty list the index
                // is -1 and the access throws.
                MPParameters[MPParameters.Count - 1].portMappingIdx = (byte)portMappingIdx;
                MPParameters[MPParameters.Count -1].GalnotoIO = GalnotoIO;
                MPParameters[MPParameters.Count -1].icVer = icVer;
                MPParameters[MPParameters.Count -1].InitialFTLParameter();
           
            //init sorting result
            SortingResults.NFCFG = NFCFG;
            SortingResults.portMappingIdx = portMappingIdx;
            SortingResults.InitialSortingResult();

            // errCode is cleared last, so the sorting flow starts with no error code left from
            // before.
            errCode = 0;
        }

        /// <summary>
        /// Uses only the first entry of the list: builds its ISP parameters, then its user
        /// capacity, and marks it as a one-domain layout. On either failure that entry's own error
        /// code is copied into errCode and logged, numOfDomain is left unset, and the Done line is
        /// not written.
        /// </summary>
        private bool HLF_SetSingleDomainUserCapactiy(ref List<MPParameter> mpParameter)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HLF_SetSingleDomainUserCapactiy()]");
            bool ret = true;

            if (!mpParameter[0].BuildISPParameter(true, true))
            {
                errCode = mpParameter[0].GetErrCode();
                WriteLog();
                return false;
            }

            if (!mpParameter[0].CreateUserCapacity(true))
            {
                errCode = mpParameter[0].GetErrCode();
                WriteLog();
                return false;
            }

            mpParameter[0].numOfDomain = 1;

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HLF_SetSingleDomainUserCapactiy()]");
            return ret;
        }

        /// <summary>
        /// Builds ISP parameters for every domain, sums their FTL capacities, then divides a user
        /// capacity among them. With sectorSetupIdx 1 the total is matched to a bin; otherwise each
        /// domain's capacity comes from its existing block count. A build failure returns false
        /// with that domain's error code, before any capacity is written.
        /// </summary>
        private bool HLF_SetMultiDomainUserCapactiy(ref List<MPParameter> mpParameter)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SetMultiDomainUserCapactiy()]");
            bool ret = true;

            int capacityInMB = 0;
            byte paraCnt = (byte)mpParameter.Count;
            int[] multiDomainCapacity = new int[paraCnt];

            for (byte domainIdx = 0; domainIdx < paraCnt; domainIdx++)
            {
                if (!mpParameter[domainIdx].BuildISPParameter(true, true))
                {
                    errCode = mpParameter[domainIdx].GetErrCode();
                    return false;
                }

                // Count all domain capacity 
                capacityInMB += mpParameter[domainIdx].GetFTLCapacity();

                //Set the manufaturer class 
                InkModeGroup nfMode;
                string mlcTLCModeName;


                // The NF mode is chosen from the domain's ink mode, ECU count and TLC delete-page
                // count, and is then written into both the type and mode usage of its manufacture
                // table.
                NFInfo.GetFWNFMode(NFCFG, mpParameter[domainIdx].InkDieExtPages.nfInkMode, mpParameter[domainIdx].GetNumberOfECU(),mpParameter[domainIdx].GetTLCDelPageCnt(), out mlcTLCModeName, out nfMode);

                // Max capacity is divided by 1000, truncated and cast to a byte: 31500 gives 31.
                mpParameter[domainIdx].manufactureClass.SetTable_MaxCapacity((byte)(mpParameter[domainIdx].GetFTLCapacity() / 1000));
                mpParameter[domainIdx].SetMTableNFTypeUsage(nfMode);
                mpParameter[domainIdx].SetMTableNFModeUsage(nfMode);
            }

            //Compute each domain capacity using in user disk 
            int userCapacitySizeInMB = 0;

            // Option 1 sizes the domains from the bin table; any other value keeps the capacities
            // that follow from the block counts.
            if (UISetting.ManufactureOption.sectorSetupIdx == 1)
            {
                //Bin turning
                int currentBinLevel = BinClassInfo.GetBinLevelFromMaxCapacity(capacityInMB);
                // When the summed capacity matches no bin, the full sum is used as the user total
                // and the bin number written to every domain becomes 0xFF.
                if (currentBinLevel != -1)
                    userCapacitySizeInMB = UISetting.NandFlashBinSetting.binCapacity[currentBinLevel];
                else
                {
                    userCapacitySizeInMB = capacityInMB;
                    currentBinLevel = (int)0xFF;
                }

                // Every domain but the last keeps its whole FTL capacity, which is taken off the
                // user total; the last domain gets what remains. Example: bin capacity 30000 and a
                // first domain of 2000 leave 28000 for the second.
                for (byte domainIdx = 0; domainIdx < paraCnt - 1; domainIdx++)
                {
                    multiDomainCapacity[domainIdx] = mpParameter[domainIdx].GetFTLCapacity();
                    userCapacitySizeInMB -= multiDomainCapacity[domainIdx];
                }

                // The remainder is used only when it is positive and fits within the last domain's
                // own FTL capacity; otherwise the last domain gets 0.
                if (userCapacitySizeInMB > 0 && userCapacitySizeInMB <= mpParameter[paraCnt - 1].GetFTLCapacity())
                    multiDomainCapacity[paraCnt - 1] = userCapacitySizeInMB;
                else
                    multiDomainCapacity[paraCnt - 1] = 0;

                for (byte domainIdx = 0; domainIdx < paraCnt; domainIdx++)
                {
                    mpParameter[domainIdx].manufactureClass.SetTable_BinNumber((byte)currentBinLevel);
                    // Capacity is turned into a sector count at 2048 per unit: 28000 gives
                    // 57,344,000.
                    mpParameter[domainIdx].FTLParameters.usbNormalAreaCapacity = (uint)(multiDomainCapacity[domainIdx] * 1024 * 2);

                    // Each integer division truncates, then one is added. Example: 28000, 384
                    // pages per block, 32 sectors per page: 57,344,000 / 384 = 149,333, / 32 =
                    // 4,666, + 1 = 4,667 blocks.
                    mpParameter[domainIdx].FTLParameters.numTlcBlkForCapacity = multiDomainCapacity[domainIdx] * 2048 / mpParameter[domainIdx].FTLParameters.numPageTlc / mpParameter[domainIdx].FTLParameters.numSecotrPage + 1;
                    // The sector count is converted back by dividing by 2 and 1024, so the table
                    // holds the bin-adjusted size: 57,344,000 gives 28000.
                    mpParameter[domainIdx].manufactureClass.SetTable_DiskCapacity((int)(mpParameter[domainIdx].FTLParameters.usbNormalAreaCapacity / 2 / 1024));
                }
            }
            else
            {
                //Test mode
                for (byte domainIdx = 0; domainIdx < paraCnt; domainIdx++)
                {
                    // Test mode multiplies the existing block count by pages per block and sectors
                    // per page; no bin lookup happens and no bin number is written.
                    mpParameter[domainIdx].FTLParameters.usbNormalAreaCapacity = (uint)(mpParameter[domainIdx].FTLParameters.numTlcBlkForCapacity * mpParameter[domainIdx].FTLParameters.numPageTlc * mpParameter[domainIdx].FTLParameters.numSecotrPage);
                }
            }

            for (byte domainIdx = 0; domainIdx < paraCnt; domainIdx++)
            {
                // Every domain records the total domain count and stores its own sector count in
                // slot 0 of numLBASecInDoman.
                mpParameter[domainIdx].numOfDomain = (byte)mpParameter.Count;
                mpParameter[domainIdx].MultiDomainSettings.numLBASecInDoman[0] = mpParameter[domainIdx].FTLParameters.usbNormalAreaCapacity;
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [SetMultiDomainUserCapactiy()]");
            return ret;
        }

        /// <summary>
        /// Runs SetBootBlkValidPage, then the BBT page allocation, then the ink-ext page
        /// allocation, and stops at the first allocation that returns false.
        /// </summary>
        private bool HLF_AlocateBBTAndExtPage()
        {
            bool ret = true;

            SetBootBlkValidPage();

            if (!HLF_AllocateBBTPage())
            {
                return false;
            }

            if (!HLF_AllocateInkExtPage())
            {
                return false;
            }
            return ret; 
        }

        /// <summary>
        /// For each domain and boot block, finds the first run of numPagePerTable consecutive
        /// entries in the usable SLC page list that are all VALID_PAGE in that boot block, and
        /// marks the run as BAD_BLK_TALBE pages numbered from 0. A boot block with no long enough
        /// run gets no table, and the method still returns true.
        /// </summary>
        private bool HLF_AllocateBBTPage()
        {
            bool ret = true;
            int physicalBlkIdx, physicalPageIdx;
            byte tmpPageStartIdx = 255;
            bool existTotalHeader = false;

            for (byte domainIdx = 0; domainIdx < MPParameters.Count; domainIdx++)
            {
                // Positions of SLC pages whose status is false; neighbouring list entries need not
                // be neighbouring physical pages.
                List<int> validpageIdx = new List<int>();
                for (int i = 0; i < MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus.Length; i++)
                {
                    if (MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus[i] == false)
                    {
                        validpageIdx.Add(i);
                    }
                }

                for (byte extPageRead = 0; extPageRead < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfBootBlk(); extPageRead++)
                {
                    existTotalHeader = false;
                    tmpPageStartIdx = 255;
                    for (int i = 0; i < validpageIdx.Count; i++)
                    {
                        if (MPParameters[domainIdx].mpBootBlkConfig.IsSameAsAssignType(extPageRead, validpageIdx[i], MPParameter.MPBootBlkConfg.PageTypeFormat.VALID_PAGE))
                        {
                            // 255 means no run is open: the first valid page opens a run, and any
                            // page that is not valid closes it.
                            if (tmpPageStartIdx == 255)
                                tmpPageStartIdx = (byte)i;

                            // Run length is i - start + 1. Example: numPagePerTable 4 and valid
                            // entries at list positions 3 to 6 give 6 - 3 + 1 = 4 at i = 6, so
                            // positions 3 to 6 are taken.
                            if (i - tmpPageStartIdx + 1 >= MPParameters[domainIdx].FTLParameters.numPagePerTable)
                                existTotalHeader = true;
                        }
                        else
                            tmpPageStartIdx = 255;

                        if (existTotalHeader)
                        {
                            for (byte pageCount = 0; pageCount < MPParameters[domainIdx].FTLParameters.numPagePerTable; pageCount++)
                            {
                                // All pages of the run go to this boot block's block, each at list
                                // position start + pageCount.
                                physicalBlkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetBootBlkBlkIdx(extPageRead);
                                physicalPageIdx = MPParameters[domainIdx].mpBootBlkConfig.GetValidPageIdx(extPageRead);
                                if (i != 255)
                                    MPParameters[domainIdx].mpBootBlkConfig.AddPage(physicalBlkIdx, (byte)validpageIdx[tmpPageStartIdx + pageCount], MPParameter.MPBootBlkConfg.PageTypeFormat.BAD_BLK_TALBE, pageCount);                            
                            }
                            tmpPageStartIdx = 255;
                            // Leaving the page scan once a table is placed means each boot block
                            // gets at most one table.
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds an INK_DIE_EXT page to each boot block at the page GetValidPageIdx returns, where
        /// 255 is treated as no page and skipped. With one domain every entry gets index 0; with
        /// several, each domain's boot blocks get one entry per domain, indexed by domainIdxCnt, so
        /// with two domains indexes 0 and 1 are added to each boot block.
        /// </summary>
        private bool HLF_AllocateInkExtPage()
        {
            bool ret = true;
            byte domainIdx, domainIdxCnt, pageIdx;
            int physicalBlkIdx;
            byte physicalPageIdx;

            // Single domain
            if (MPParameters.Count == 1)
            {
                domainIdx = 0;
                for (domainIdx = 0; domainIdx < MPParameters.Count; domainIdx++)
                {
                    pageIdx = 0;
                    for (pageIdx = 0; pageIdx < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfBootBlk(); pageIdx++)
                    {
                        physicalBlkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetBootBlkBlkIdx(pageIdx);
                        physicalPageIdx = MPParameters[domainIdx].mpBootBlkConfig.GetValidPageIdx(pageIdx);
                        if (physicalPageIdx != 255)
                        {
                            MPParameters[domainIdx].mpBootBlkConfig.AddPage(physicalBlkIdx, physicalPageIdx, MPParameter.MPBootBlkConfg.PageTypeFormat.INK_DIE_EXT, 0);
                        }
                    }
                }
            }
            // Multi domains
            else
            {
                domainIdx = 0;
                for (domainIdx = 0; domainIdx < MPParameters.Count; domainIdx++)
                {
                    for (domainIdxCnt = 0; domainIdxCnt < MPParameters.Count; domainIdxCnt++)
                    {
                        pageIdx = 0;
                        for (pageIdx = 0; pageIdx < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfBootBlk(); pageIdx++)
                        {
                            physicalBlkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetBootBlkBlkIdx(pageIdx);
                            physicalPageIdx = MPParameters[domainIdx].mpBootBlkConfig.GetValidPageIdx(pageIdx);
                            if (physicalPageIdx != 255)
                            {
                                MPParameters[domainIdx].mpBootBlkConfig.AddPage(physicalBlkIdx, physicalPageIdx, MPParameter.MPBootBlkConfg.PageTypeFormat.INK_DIE_EXT, domainIdxCnt);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same pattern as the single-domain ink-ext case, applied to every domain: each boot block
        /// with a page available gets a BOOT_BLK_SETTING_TABLE entry with index 0.
        /// </summary>
        private bool HLF_AllocateBootBlkSettingTablePage()
        {
            bool ret = true;
            byte domainIdx;
            domainIdx = 0;            
            byte bootSlcBlkIdx;
            int physicalBlkIdx;
            byte physicalPageIdx;
           
            for (domainIdx = 0; domainIdx < MPParameters.Count; domainIdx++)
            {                    
               for (bootSlcBlkIdx = 0; bootSlcBlkIdx < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfBootBlk(); bootSlcBlkIdx++)
               {
                   physicalBlkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetBootBlkBlkIdx(bootSlcBlkIdx);
                   physicalPageIdx = MPParameters[domainIdx].mpBootBlkConfig.GetValidPageIdx(bootSlcBlkIdx);
                   if (physicalPageIdx != 255)
                   {
                       MPParameters[domainIdx].mpBootBlkConfig.AddPage(physicalBlkIdx, physicalPageIdx, MPParameter.MPBootBlkConfg.PageTypeFormat.BOOT_BLK_SETTING_TABLE, 0);
                   }
                }
            }
            return ret;
        }

        /// <summary>
        /// Loads four 8192-byte tables per CE from the running firmware into a new HLF_FWBBTInfo
        /// for each CE. Returns false at once when the firmware is not running, without setting
        /// errCode. Firmware internal version 53 or later takes the vendor-command path.
        /// </summary>
        private bool HLF_GetWLTInFTL(ref List<HLF_FWBBTInfo> fwBBTInfo, HLF_Info hlfInfo)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HLF_ReadWLTInFTL()]");

            bool ret = true;
            bool isNeedVendorCmd = false;

            if (!hlfInfo.isFWRunning)
                return false;

            if (hlfInfo.fwInterVersion >= 53)
                isNeedVendorCmd = true;

            for (byte ceIdx = 0; ceIdx < hlfInfo.pendriveCECnt; ceIdx++)
            {
                // Entries are appended, so fwBBTInfo[ceIdx] is the new entry only when the list
                // starts empty.
                fwBBTInfo.Add(new HLF_FWBBTInfo());

                fwBBTInfo[ceIdx].basicBBTInfo = new byte[8192];
                fwBBTInfo[ceIdx].bbtInFW = new byte[8192];
                fwBBTInfo[ceIdx].bbtSlcDataInFw = new byte[8192];
                fwBBTInfo[ceIdx].bbtTlcDataInFw = new byte[8192];
                if (ret)
                {
                    // Table selectors 0 to 3 fill the four buffers in turn, the first with
                    // argument 1 and the rest with 2. Any failed load counts as a silent device
                    // and ends the method, leaving the entries added so far in the list.
                    if (!GalnotoIO.HighLvlFlow_LoadBBTInFW(0, ref fwBBTInfo[ceIdx].basicBBTInfo, ceIdx, 1,isNeedVendorCmd))
                    {
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        return false;
                    }
                    if (!GalnotoIO.HighLvlFlow_LoadBBTInFW(1, ref fwBBTInfo[ceIdx].bbtInFW, ceIdx, 2, isNeedVendorCmd))
                    {
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        return false;
                    }
                    if (!GalnotoIO.HighLvlFlow_LoadBBTInFW(2, ref fwBBTInfo[ceIdx].bbtSlcDataInFw, ceIdx, 2, isNeedVendorCmd))
                    {
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        return false;
                    }
                    if (!GalnotoIO.HighLvlFlow_LoadBBTInFW(3, ref fwBBTInfo[ceIdx].bbtTlcDataInFw, ceIdx, 2, isNeedVendorCmd))
                    {
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        return false;
                    }
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HLF_ReadWLTInFTL()]");

            return ret;
        }

        /// <summary>
        /// Reads one raw page into a 1024-byte buffer using read config 0. An ECC error gives
        /// WRITE_ISP_FAIL, not the no-response code, so callers can tell a bad page from a silent device.
        /// </summary>
        private bool HLF_ReadISPHeader(int blkIdx, byte pageIdx, out byte[] ispHeaderData)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HLF_ReadISPHeader()]");
            bool ret = true;

            // The buffer is allocated before any device call, so the out parameter is set even
            // when the method fails.
            ispHeaderData = new byte[1024];

            if (!GalnotoIO.SetRWConfig(0))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetRWConfig)]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (!GalnotoIO.ReadPageDataWoFFBug(blkIdx, pageIdx, ref ispHeaderData))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ReadPageData)]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            byte eccStatus;

            // The status is read after the page read; only a non-zero value counts as an ECC
            // failure.
            if (!GalnotoIO.CommonFlow_ReadNFStatus(out eccStatus))
            {
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (eccStatus != 0)
            {
                LogSystem.WriteLogFile(portMappingIdx, "ECC Fail! ISPHeader Block Index: " + blkIdx + " Page Index: " + pageIdx);
                errCode = CommonSetting.ERRCode.WRITE_ISP_FAIL;
                return false;
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HLF_ReadISPHeader()]");
            return ret;
        }

        /// <summary>
        /// Sends the ink-die and NF config ISPs, selects the domain's physical CE through
        /// physicalCEIdxMap, initialises NF, loads the ISP header, then reads a 0x200-byte status.
        /// The two send steps return false without setting errCode here. Only a first status byte
        /// of 0x01 counts as loaded; any other value gives LOAD_ISP_HEADER_FAIL.
        /// </summary>
        private bool HLF_CheckISPHeaderStatus(byte domainIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HLF_CheckISPHeaderStatus()]");

            bool ret = true;
            byte[] loadISPStatus = new byte[0x200];

            if (!SendInkDieMPISP())
                return false;

            if (!SendNFCfg2MPISP(domainIdx))
                return false;

            //Select PE and read LoadISP Status
            if (!GalnotoIO.SelectPhysicalCE(physicalCEIdxMap[domainIdx]))
            {
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (!GalnotoIO.CommonFlow_NFInit())
            {
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (!GalnotoIO.MP_LoadISPHeader())
            {
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [MP_LoadISPHeader()]");
                return false;
            }

            if (!GalnotoIO.SortingFlow_HighLvlLoadIspHeader(ref loadISPStatus))
            {
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (loadISPStatus[0] == 0x01)
            {
                ret = true;
            }
            else
            {
                LogSystem.WriteLogFile(portMappingIdx, "Load ISP Header Fail!.");
                ret = false;
                errCode = CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL;
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HLF_CheckISPHeaderStatus()]");
            return ret;
        }

        /// <summary>
        /// Reads the header kept by the firmware, not a flash page. The four signature bytes at 0
        /// must repeat at 246, or the header is rejected with LOAD_ISP_HEADER_FAIL.
        /// </summary>
        private bool HLF_GetFWParaFromISPHeader_1103(byte domainIdx, HLF_Info hlfInfo)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HLF_GetISPHeaderPara2()]");
            bool ret = true;

            byte[] ispheaderData = new byte[1024];

            if (!GalnotoIO.HighLvlFlow_ReadISPHeader(ref ispheaderData))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [HighLvlFlow_ReadISPHeader()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            {
                if (!((ret &&
                   (ispheaderData[0] == 0x80 &&
                    ispheaderData[1] == 0x16 &&
                    ispheaderData[2] == 0x18 &&
                    ispheaderData[3] == 0x00 &&
                    ispheaderData[246] == 0x80 &&
                    ispheaderData[247] == 0x16 &&
                    ispheaderData[248] == 0x18 &&
                    ispheaderData[249] == 0x00))))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [LOAD_ISP_HEADER_FAIL] [HLF_GetFWParaFromISPHeader()]");
                    errCode = CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL;
                    return false;
                }
            }

            // Bad-column data is taken from this header only when NFCFG enables it.
            if (NFInfo.IsEnableBC(NFCFG))
            {
                HLF_GetBCFromISPHeader(domainIdx, ispheaderData, hlfInfo);
            }

            // The 32-bit value at offset 54 is copied into both the domain's LBA sector count and
            // its normal-area capacity, in whatever byte order ByteArray.GetUInt32FromByteArray
            // uses.
            int userDiskACapacityIdx = 54;

            MPParameters[domainIdx].MultiDomainSettings.numLBASecInDoman[0] = (uint)(ByteArray.GetUInt32FromByteArray(ispheaderData, userDiskACapacityIdx));
            MPParameters[domainIdx].FTLParameters.usbNormalAreaCapacity = (uint)(ByteArray.GetUInt32FromByteArray(ispheaderData, userDiskACapacityIdx));


            // The ink-ext scan runs last; its failure is this method's failure and keeps the
            // errCode the scan left.
            if (!HLF_ScanInkDieExtPage(domainIdx, ispheaderData, hlfInfo))
            {
                return false;
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HLF_GetISPHeaderPara2()]");
            return ret;
        }

        /// <summary>
        /// Tries the ink-ext page in each boot block in turn until one parses. An ECC failure
        /// (LOAD_ISP_HEADER_FAIL) moves on to the next copy, and any other error stops the scan. Returns false
        /// when every copy fails.
        /// </summary>
        private bool HLF_ScanInkDieExtPage(byte domainIdx, byte[] ispheaderData, HLF_Info hlfInfo)
        {
            bool ret = true;
            bool isExtPageReadSuccess = false;
            const int userDiskACapacityIdx = 54;

            int blkIdx; int pageIdx;
            for (byte extPageRead = 0; extPageRead < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfBootBlk(); extPageRead++)
            {
                // Domain 0 reads ink-ext index 0 of each boot block. Other domains look at offsets
                // 61 to 63: a block of 65535 or a page of 255 selects index 0, anything else index
                // 1. The header's block and page only choose the index; the read itself always
                // uses the boot-block configuration.
                if (domainIdx == 0)
                {
                    blkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetInkDieExtBlkIdx(extPageRead);
                    pageIdx = MPParameters[domainIdx].mpBootBlkConfig.GetInkDieExtPageIdx(extPageRead, 0);
                }
                else
                {
                    blkIdx = ispheaderData[userDiskACapacityIdx + 4 + 3 + 0] * 256 + ispheaderData[userDiskACapacityIdx + 4 + 3 + 1];
                    pageIdx = ispheaderData[userDiskACapacityIdx + 4 + 3 + 2];
                    if (blkIdx == 65535 || pageIdx == 255)
                    {
                        blkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetInkDieExtBlkIdx(extPageRead);
                        pageIdx = MPParameters[domainIdx].mpBootBlkConfig.GetInkDieExtPageIdx(extPageRead, 0);
                    }
                    else
                    {
                        blkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetInkDieExtBlkIdx(extPageRead);
                        pageIdx = MPParameters[domainIdx].mpBootBlkConfig.GetInkDieExtPageIdx(extPageRead, 1);
                    }
                }

                if (!HLF_SetFTLParaFromInkExtPageData(domainIdx, blkIdx, (byte)pageIdx, hlfInfo))
                {
                    if (errCode != CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL)
                    {
                        return false;
                    }
                }
                else
                {
                    isExtPageReadSuccess = true;
                }

                if (isExtPageReadSuccess)
                {
                    // errCode is cleared on success, so ECC codes left by earlier copies do not
                    // reach the caller.
                    errCode = 0;
                    break;
                }
            }

            // When every copy failed with ECC, errCode stays LOAD_ISP_HEADER_FAIL from the last
            // try. With no boot blocks the loop never runs, and false is returned with errCode
            // unchanged.
            if (!isExtPageReadSuccess)
            {
                ret = false;
            }

            return ret;
        }

        private bool HLF_ScanBBTPage(byte domainIdx, byte[] ispheaderData)
        {
            bool ret = true;
            bool isReadSuccess = false;
            int physicalBlkIdx, physicalPageIdx;

            for (byte readCount = 0; readCount < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfBootBlk(); readCount++)
            {
                if (isReadSuccess)
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Fills the domain's bad-column counts and codes. With operationFlag 32 on firmware older
        /// than internal version 122, fixed values are used and the header is not read: counts 1,
        /// 1, 0, 0 and one fixed code for each of the first two groups. Otherwise four count bytes
        /// are read from an offset that depends on version and flag, followed by 16-bit codes for
        /// four groups.
        /// </summary>
        private void HLF_GetBCFromISPHeader(byte domainIdx, byte[] ispheaderData, HLF_Info hlfInfo)
        {
            if (NFCFG.operationFlag == 32 && hlfInfo.fwInterVersion < 122)
            {
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[0] = 1;
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[1] = 1;
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[2] = 0;
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[3] = 0;

                MPParameters[domainIdx].InkDieExtPages.badColumnCtrlCode[0][0] = 0x2280;
                MPParameters[domainIdx].InkDieExtPages.badColumnCtrlCode[1][0] = 0x2280;
            }
            else
            {
                // Offset 0x100 for version 122 or later, else 0x260; operationFlag 16 forces 0x260
                // whatever the version.
                int usbParaSettingOffset = 0x100;
                if (hlfInfo.fwInterVersion >= 122)
                {
                    usbParaSettingOffset = 0x100;
                }
                else
                {
                    usbParaSettingOffset = 0x260;
                }

                if (NFCFG.operationFlag == 16)
                {
                    usbParaSettingOffset = 0x260;
                }

                // The post-increment walks the offset forward: counts at offset to offset + 3,
                // then codes from offset + 4.
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[0] = ispheaderData[usbParaSettingOffset++];
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[1] = ispheaderData[usbParaSettingOffset++];
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[2] = ispheaderData[usbParaSettingOffset++];
                MPParameters[domainIdx].InkDieExtPages.badColumnNum[3] = ispheaderData[usbParaSettingOffset++];

                for (byte dcmCnt = 0; dcmCnt < 4; dcmCnt++)
                {
                    for (byte bcGroupCnt = 0; bcGroupCnt < NFInfo.GetBCNumberByNF(NFCFG); bcGroupCnt++)
                    {
                        // C# evaluates operands left to right, so the first byte read is the high
                        // byte: 0x12 then 0x34 give 0x1234.
                        MPParameters[domainIdx].InkDieExtPages.badColumnCtrlCode[dcmCnt][bcGroupCnt] = ispheaderData[usbParaSettingOffset++] * 256 + ispheaderData[usbParaSettingOffset++];

                        if ((NFCFG.operationFlag != 16) && (hlfInfo.fwInterVersion < 122))
                        {
                            // On older firmware without operationFlag 16, each group stops after
                            // 50 codes, indices 0 to 49, so when GetBCNumberByNF is above 50 the
                            // next group starts 100 bytes later.
                            if (bcGroupCnt >= 49)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the firmware-held ISP header, checks the same eight signature bytes as
        /// HLF_GetFWParaFromISPHeader_1103, then registers boot-block pages from it: ISP header
        /// copies, common-code pages and bank-code pages. It finally reads the single ink-ext
        /// location given in the header to set FTL parameters, without trying other copies.
        /// </summary>
        private bool HLF_GetAndSetFWParaFromISPHeader(HLF_Info hlfInfo, byte domainIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HLF_GetISPHeaderPara2()]");
            bool ret = true;

            byte[] ispheaderData = new byte[1024];

            byte cePerPendrive = hlfInfo.pendriveCECnt;

            if (!GalnotoIO.HighLvlFlow_ReadISPHeader(ref ispheaderData))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [HighLvlFlow_ReadISPHeader()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            long tmp1 = 0;
            uint physicalBlkIdx = 0;
            if (ret)
            {
                if (!((ret
                    && (ispheaderData[0] == 0x80)
                    && (ispheaderData[1] == 0x16)
                    && (ispheaderData[2] == 0x18)
                    && (ispheaderData[3] == 0x00)
                    && (ispheaderData[246] == 0x80)
                    && (ispheaderData[247] == 0x16)
                    && (ispheaderData[248] == 0x18)
                    && (ispheaderData[249] == 0x00))))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [LOAD_ISP_HEADER_FAIL] [HLF_GetFWParaFromISPHeader()]");
                    errCode = CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL;
                    return false;
                }
            }

            int userDiskACapacityIdx = 54;
            if (ret)
            {
                // Bytes 8 to 11 form a big-endian 32-bit address; shifted right by raBlkOffset it
                // gives the block, and its low byte gives the page. Example: 0x00012305 with
                // raBlkOffset 8 gives block 0x123 and page 5.
                physicalBlkIdx = (uint)(ispheaderData[8] * Math.Pow(2, 24) + ispheaderData[9] * Math.Pow(2, 16) + ispheaderData[10] * Math.Pow(2, 8) + ispheaderData[11]);
                MPParameters[domainIdx].mpBootBlkConfig.AddPage((int)(physicalBlkIdx >> NFCFG.raBlkOffset), (byte)(physicalBlkIdx & 0xFF), MPParameter.MPBootBlkConfg.PageTypeFormat.ISP_HEADER, 0);
                physicalBlkIdx = (uint)(ispheaderData[12] * Math.Pow(2, 24) + ispheaderData[13] * Math.Pow(2, 16) + ispheaderData[14] * Math.Pow(2, 8) + ispheaderData[15]);
                // The second copy at bytes 12 to 15 is added only when those four bytes are not
                // all 0xFF.
                if (physicalBlkIdx != 0xFFFFFFFF)
                    MPParameters[domainIdx].mpBootBlkConfig.AddPage((int)(physicalBlkIdx >> NFCFG.raBlkOffset), (byte)(physicalBlkIdx & 0xFF), MPParameter.MPBootBlkConfg.PageTypeFormat.ISP_HEADER, 0);

                // Page numbers for the code pages are read one byte each, starting at offset 182.
                tmp1 = 182;
                // Big-endian count at bytes 28 and 29; the loop adds eight bank-code entries after
                // the common-code ones, so it reads commonCodeCnt + 8 page bytes.
                int commonCodeCnt = ispheaderData[28] * 256 + ispheaderData[29];

                for (byte commonCodeRead = 0; commonCodeRead < commonCodeCnt + 8; commonCodeRead++)
                {
                    if (commonCodeRead < commonCodeCnt)
                    {
                        // Every common-code page uses the block at bytes 18 to 21, plus the block
                        // at 22 to 25 unless all 0xFF; only the page byte changes from one index
                        // to the next.
                        physicalBlkIdx = (uint)(ispheaderData[18] * Math.Pow(2, 24) + ispheaderData[19] * Math.Pow(2, 16) + ispheaderData[20] * Math.Pow(2, 8) + ispheaderData[21]);
                        MPParameters[domainIdx].mpBootBlkConfig.AddPage((int)physicalBlkIdx >> NFCFG.raBlkOffset, ispheaderData[tmp1], MPParameter.MPBootBlkConfg.PageTypeFormat.COMMON_CODE, commonCodeRead);
                        physicalBlkIdx = (uint)(ispheaderData[22] * Math.Pow(2, 24) + ispheaderData[23] * Math.Pow(2, 16) + ispheaderData[24] * Math.Pow(2, 8) + ispheaderData[25]);
                        if (physicalBlkIdx != 0xFFFFFFFF)
                            MPParameters[domainIdx].mpBootBlkConfig.AddPage((int)physicalBlkIdx >> NFCFG.raBlkOffset, ispheaderData[tmp1], MPParameter.MPBootBlkConfg.PageTypeFormat.COMMON_CODE, commonCodeRead);
                    }
                    else
                    {
                        // Bank-code blocks are 16-bit big-endian values at 139 to 140 and 141 to
                        // 142, are not shifted by raBlkOffset, and the entries are numbered 0 to
                        // 7.
                        MPParameters[domainIdx].mpBootBlkConfig.AddPage(ispheaderData[139] * 256 + ispheaderData[140], ispheaderData[tmp1], MPParameter.MPBootBlkConfg.PageTypeFormat.BANK_CODE, (byte)(commonCodeRead - commonCodeCnt));
                        MPParameters[domainIdx].mpBootBlkConfig.AddPage(ispheaderData[141] * 256 + ispheaderData[142], ispheaderData[tmp1], MPParameter.MPBootBlkConfg.PageTypeFormat.BANK_CODE, (byte)(commonCodeRead - commonCodeCnt));
                    }
                    tmp1++;
                }
            }

            int blkIdx = 0;
            byte pageIdx = 0;
            if (ret)
            {
                // Domain 0 takes its ink-ext block from bytes 58 and 59 and its page from 60.
                // Other domains use 61 to 63, falling back to 58 to 60 when that block is 65535 or
                // the page is 255.
                if (domainIdx == 0)
                {
                    blkIdx = ispheaderData[userDiskACapacityIdx + 4 + 0] * 256 + ispheaderData[userDiskACapacityIdx + 4 + 1];
                    pageIdx = ispheaderData[userDiskACapacityIdx + 4 + 2];
                }
                else
                {
                    blkIdx = ispheaderData[userDiskACapacityIdx + 4 + 3 + 0] * 256 + ispheaderData[userDiskACapacityIdx + 4 + 3 + 1];
                    pageIdx = ispheaderData[userDiskACapacityIdx + 4 + 3 + 2];
                    if (blkIdx == 65535 || pageIdx == 255)
                    {
                        blkIdx = ispheaderData[userDiskACapacityIdx + 4 + 0] * 256 + ispheaderData[userDiskACapacityIdx + 4 + 1];
                        pageIdx = ispheaderData[userDiskACapacityIdx + 4 + 2];
                    }
                }

                // Bad columns are read from the header before the ink-ext page read, in which
                // SetNewBC runs when the same NFCFG check passes.
                if (NFInfo.IsEnableBC(NFCFG))
                {
                    HLF_GetBCFromISPHeader(domainIdx, ispheaderData, hlfInfo);
                }

                if (!HLF_SetFTLParaFromInkExtPageData(domainIdx, blkIdx, (byte)pageIdx, hlfInfo))
                {
                    return false;
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HLF_GetISPHeaderPara2()]");
            return ret;
        }

        /// <summary>
        /// Reads one ink-ext page into the caller's buffer with read config 3, after applying the
        /// domain's bad-column setting when NFCFG enables it. Device errors give
        /// DEVICE_NOT_RESPONSE, and a SetNewBC failure returns false with whatever errCode it left.
        /// </summary>
        private bool HLF_GetInkDieExtPageData(byte domainIdx, int blkIdx, int pageIdx, ref byte[] data)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HLF_GetInkDieExtPageData()]");
            bool ret = true;
            byte eccStatus = 0;

            if (NFInfo.IsEnableBC(NFCFG))
            {
                if (!SetNewBC(domainIdx))
                    return false;
            }

            if (!GalnotoIO.SetRWConfig(3))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetRWConfig)]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (!GalnotoIO.ReadPageDataWoFFBug(blkIdx, (byte)pageIdx, ref data))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ReadPageData)]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (!GalnotoIO.CommonFlow_ReadNFStatus(out eccStatus))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE][CommonFlow_ReadNFStatus()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (ret)
            {
                if (eccStatus != 0)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [ECCFAIL][ReadInkDieExtPage()]");
                    // ECC failure sets LOAD_ISP_HEADER_FAIL, the code HLF_ScanInkDieExtPage checks for before it
                    // tries the next boot-block copy.
                    errCode = CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL;
                    return false;
                }              
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HLF_GetInkDieExtPageData()]");
            return ret;

        }
    }
}
