/*
 * Runs the per-port production steps against the attached device: scanning bad columns, high-level
 * format, switching the device into running firmware, reading back CE layout and ink modes,
 * erasing, and summing capacity. All device traffic goes through GalnotoIO. Most steps return
 * false on failure after putting a DGFlowErrMsg code in the shared errCode field, so callers chain
 * them and stop at the first false. Fields shared across steps carry results forward:
 * physicalCEIdxMap is filled in EnableDiskFlow before DoUIEraseFlow indexes it, and numOfCE is
 * reset by StartHighLvlFormatFlow and recomputed by GetInkModeFromNF. Progress goes to a
 * BackgroundWorker when one is passed, and log lines are written per port through LogSystem.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using QSFilters;
using System.ComponentModel;
using Addon;


namespace WelsaRix
{
    public partial class DGFlow_MainCtrlXL
    {
        /// <summary>
        /// BackgroundWorker DoWork handler for the bad-column scan. It hands the scan object the
        /// device handle, config and port, and lets it fill four per-die result rows. On success it
        /// publishes the results to SortingResults and to the last MPParameters entry, so that list
        /// needs at least one entry. errCode and isDoneBG are set whether or not the scan passed,
        /// so a caller waiting on isDoneBG always sees the outcome.
        /// </summary>
        protected void SBCBG_DoWork(object sender, DoWorkEventArgs e)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SBCBG_DoWork()]");

            MelteRio.DGFlowStruct.DGFlow_ScanBCFunction_SDTLC DGFlowSBCFunc = new MelteRio.DGFlowStruct.DGFlow_ScanBCFunction_SDTLC(NFCFG.type);
            BackgroundWorker worker = sender as BackgroundWorker;

            DGFlowSBCFunc.GalnotoIO = this.GalnotoIO;
            DGFlowSBCFunc.NFCFG = this.NFCFG;
            bool DGFlowResult;
            // Four rows, one per die index 0 to 3; each row of codes is sized by the per-config
            // bad-column count from NFInfo, which bounds how many codes the scan can store.
            byte[] resultBadColumnNum = new byte[4];
            int[][] resultBadColumnCtrlCode = new int[4][];
            for (byte x = 0; x < 4; x++)
            {
                resultBadColumnCtrlCode[x] = new int[NFInfo.GetBCNumberByNF(NFCFG)];
            }

            DGFlowSBCFunc.PortIdx = portMappingIdx;
            // The arrays are passed by ref, so the scan may fill them in place or replace them;
            // the locals are read only after this call.
            DGFlowResult = DGFlowSBCFunc.ScanBCMainFunc(worker, ref resultBadColumnNum, ref resultBadColumnCtrlCode);

            if (DGFlowResult == true)
            {
                SortingResults.sortingResultBadColumnNum = resultBadColumnNum;
                SortingResults.sortingResultBadColumnCtrlCode = resultBadColumnCtrlCode;

                // Counts are copied one by one into the existing badColumnNum array, while the
                // code array below is assigned as a whole.
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[0] = SortingResults.sortingResultBadColumnNum[0];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[1] = SortingResults.sortingResultBadColumnNum[1];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[2] = SortingResults.sortingResultBadColumnNum[2];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[3] = SortingResults.sortingResultBadColumnNum[3];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnCtrlCode = SortingResults.sortingResultBadColumnCtrlCode;
            }
            // Copied even on failure, so the scan's own error code reaches the flow.
            errCode = DGFlowSBCFunc.errCode;

            // Completion flag read by whoever started the background worker; it is set on both
            // success and failure.
            isDoneBG = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Done] [SBCBG_DoWork()]");
        }

        /// <summary>
        /// Runs the same bad-column scan as SBCBG_DoWork inline on the calling worker, after first
        /// reporting a start message, and returns the scan result. sender must be a
        /// BackgroundWorker, because ReportProgress is called on it without a null check.
        /// </summary>
        protected bool ScanBC(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [ScanBC()]");

            FlowStatus DGFlowStatusScanBC = new FlowStatus();
            BackgroundWorker worker = sender as BackgroundWorker;
            DGFlowStatusScanBC.Message = "Starting Scan Bad Column...";
            worker.ReportProgress(1, DGFlowStatusScanBC);




            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SBCBG_DoWork()]");

            MelteRio.DGFlowStruct.DGFlow_ScanBCFunction_SDTLC DGFlowSBCFunc = new MelteRio.DGFlowStruct.DGFlow_ScanBCFunction_SDTLC(NFCFG.type);
            BackgroundWorker _worker = sender as BackgroundWorker;

            DGFlowSBCFunc.GalnotoIO = this.GalnotoIO;
            DGFlowSBCFunc.NFCFG = this.NFCFG;
            bool DGFlowResult;
            byte[] resultBadColumnNum = new byte[4];
            int[][] resultBadColumnCtrlCode = new int[4][];
            for (byte x = 0; x < 4; x++)
            {
                resultBadColumnCtrlCode[x] = new int[NFInfo.GetBCNumberByNF(NFCFG)];
            }

            DGFlowSBCFunc.PortIdx = portMappingIdx;
            DGFlowResult = DGFlowSBCFunc.ScanBCMainFunc(_worker, ref resultBadColumnNum, ref resultBadColumnCtrlCode);

            if (DGFlowResult == true)
            {
                SortingResults.sortingResultBadColumnNum = resultBadColumnNum;
                SortingResults.sortingResultBadColumnCtrlCode = resultBadColumnCtrlCode;

                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[0] = SortingResults.sortingResultBadColumnNum[0];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[1] = SortingResults.sortingResultBadColumnNum[1];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[2] = SortingResults.sortingResultBadColumnNum[2];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnNum[3] = SortingResults.sortingResultBadColumnNum[3];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.badColumnCtrlCode = SortingResults.sortingResultBadColumnCtrlCode;
            }
            errCode = DGFlowSBCFunc.errCode;

            // Also sets isDoneBG, so code that polls that flag sees this inline path as finished
            // too.
            isDoneBG = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Done] [SBCBG_DoWork()]");

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [ScanBC()]");
            return DGFlowResult;
        }

        /// <summary>
        /// High-level format sequence. It reads firmware info, applies config-derived parameters,
        /// allocates pages and user capacity unless in change-code mode, lets engineering mode edit
        /// parameters, logs them, runs StartMPFlow once per CE, re-enables the disk, and reloads
        /// ink modes and capacity. Each step must succeed for the next to run. retFlag is never
        /// cleared, so a false result always comes from an early return.
        /// </summary>
        protected bool StartHighLvlFormatFlow(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [HighLvlFormat()]");

            bool retFlag = true;
            BackgroundWorker worker = sender as BackgroundWorker;
            // Cleared here because GetInkModeFromNF, the last step, recounts it from the device.
            numOfCE = 0;
            HLF_Info hlfInfo;

            // Also switches the device into running firmware through EnableDiskFlow; hlfInfo then
            // drives the version checks and the CE loop below.
            if (GetFWRunningInfo(out hlfInfo) == false)
                return false;

            if (HLF_SetFWParasFromNF(hlfInfo) == false)
                return false;


            if (IsChagngeCodeMode() == false)
            {
                HLF_CompatibilityWithOldVersion(hlfInfo.fwInterVersion);

                // sortingToolVersion is built as (byte65*256 + byte66)*100 + byte87; for example,
                // bytes 0, 11 and 3 give 1103, which skips these allocations, while 1102 or lower
                // runs them.
                if (hlfInfo.sortingToolVersion < 1103)
                {
                    SetBootBlkValidPage();
                    if (HLF_AllocateBBTPage() == false)
                    {
                        errCode = (int)DGFlowErrMsg.INTERNAL_PARAMETER_MISMATCHED;
                        return false;
                    }

                    if (HLF_AllocateInkExtPage() == false)
                    {
                        errCode = (int)DGFlowErrMsg.INTERNAL_PARAMETER_MISMATCHED;
                        return false;
                    }

                    if (HLF_AllocateBootBlkSettingTablePage() == false)
                    {
                        errCode = (int)DGFlowErrMsg.INTERNAL_PARAMETER_MISMATCHED;
                        return false;
                    }
                }

                // Allocate diskCapacity (User Capacity)
                if (HLF_AllocateUserCapacity(ref MPParameters) == false)
                    return false;
            }

            // Runs after the allocations so the engineering form shows, and can change, the
            // parameters that will actually be written.
            if (Engi_ModifyFWParas() == false)
                return false;


            //send FW log to log file.
            for (byte y = 0; y < MPParameters.Count; y++)
            {
                bool meetIssue = true;
                MPParameters[y].WriteFTLLogFile(y, meetIssue);
                MPParameters[y].WriteXMLLogFile(y, meetIssue);
            }

            //Do FW High Level Format.....Step[1]~[7]
            for (byte ceIdx = 0; ceIdx < hlfInfo.pendriveCECnt; ceIdx++)
            {
                // One pass per CE reported by the firmware, with indexes 0 to pendriveCECnt-1; the
                // first failing CE ends the whole format.
                if (!StartMPFlow(worker, ceIdx))
                {
                    return false;
                }
            }
            // Passing the worker lets the enable step report progress; it also reads ink modes on
            // success.
            if (EnableDiskFlow(worker) == false)
                return false;

            // Called again after EnableDiskFlow so numOfCE, ceInkMode, the serial number and
            // diskCapacity reflect the freshly formatted device.
            if (GetInkModeFromNF() == false)
                return false;


            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [HighLvlFormat()]");
            return retFlag;
        }

        /// <summary>
        /// Returns true at once unless engineering mode and the modify-FW form are both enabled.
        /// Otherwise it shows the form without blocking and polls it every 50 ms, pumping UI
        /// messages with DoEvents so the form stays responsive on this thread. opFlag 0 adopts the
        /// form's oriMPParameter, 1 keeps the current parameters, and 2 stops the flow with STOP
        /// and returns false. 99 reallocates user capacity on the form's newMPParameter, parks
        /// opFlag at 255 and refreshes the form's tables. Any other value keeps the loop waiting.
        /// </summary>
        private bool Engi_ModifyFWParas()
        {
            if (CommonSetting.CommonSetting.enableEngineeringMode == false || UISetting.ManufactureOption.isEnableModifyFWForm == false)
            {
                return true;
            }
            else
            {
                bool retFlag = true;
                FormEngineer_ModifyFWParas EngFWParaForm = new FormEngineer_ModifyFWParas();
                EngFWParaForm.oriMPParameter = MPParameters;
                EngFWParaForm.Show();
                // This loop has no timeout; it ends only when the form sets opFlag to 0, 1 or 2.
                while (true)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);

                    if (EngFWParaForm.opFlag == 0)//keep default Setting
                    {
                        MPParameters = EngFWParaForm.oriMPParameter;
                        break;
                    }
                    else if (EngFWParaForm.opFlag == 1)//block change in seeting.
                    {
                        break;
                    }
                    else if (EngFWParaForm.opFlag == 2)
                    {
                        retFlag = false;
                        errCode = (int)DGFlowErrMsg.STOP;
                        break;
                    }
                    else if (EngFWParaForm.opFlag == 99)//Re-Alloc.
                    {
                        if (HLF_AllocateUserCapacity(ref EngFWParaForm.newMPParameter) == false)
                        {
                            errCode = (int)DGFlowErrMsg.ERROR_NONE;
                        }
                        // 255 matches none of the handled values, so the loop goes back to waiting
                        // instead of reallocating again on the next poll.
                        EngFWParaForm.opFlag = 255;
                        EngFWParaForm.ShowFTLTable();
                        EngFWParaForm.ShowFTLParas();
                    }
                }
                return retFlag;
            }
        }

        /// <summary>
        /// For every CE and every boot block, marks as valid each page index whose slcPageStatus
        /// entry is false; pages whose status is true are left as they are.
        /// </summary>
        private void SetBootBlkValidPage()
        {
            for (byte ceIdx = 0; ceIdx < MPParameters.Count; ceIdx++)
            {
                for (byte i = 0; i < MPParameters[ceIdx].mpBootBlkConfig.GetNumOfBootBlk(); i++)
                {
                    for (int x = 0; x < MPParameters[ceIdx].ftlNFBlkPageCfg.slcPageStatus.Length; x++)
                    {
                        if (MPParameters[ceIdx].ftlNFBlkPageCfg.slcPageStatus[x] == false)
                            MPParameters[ceIdx].mpBootBlkConfig.SetBootBlkValidPage(i, x);
                    }
                }
            }
        }

        /// <summary>
        /// Tells the device its flash type: config type exactly "TLC" sends 0, and any other string
        /// sends 1. A device failure maps to FAIL_UFD_ACCESS_TIMEOUT.
        /// </summary>
        public bool SetNFType()
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SetNFType()]");
            bool retFlag = true;
            if ((NFCFG.type == "TLC"))
            {
                if (GalnotoIO.SetNFType(0) == false)
                {
                    errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetNFType()]");
                    retFlag = false;
                }
            }
            else
            {
                if (GalnotoIO.SetNFType(1) == false)
                {
                    errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetNFType()]");
                    retFlag = false;
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [SetNFType()]");
            return retFlag;
        }

        /// <summary>
        /// Turns off the error LED state and closes the device, then drops the handle. Any later
        /// call on GalnotoIO in this flow would throw, and GetInkModeFromNF calls this when the
        /// capacity read fails.
        /// </summary>
        public void ExitFlow()
        {
            CloseLED_ERRStatus();
            GalnotoIO.CloseDevice();
            GalnotoIO = null;
        }

        /// <summary>
        /// Counts the CEs whose isPassLowHighLvlFormat entry is true; for example {true, false,
        /// true} gives 2.
        /// </summary>
        private byte GetValidNumOfMPCE()
        {
            byte ceCnt = 0;
            for (byte i = 0; i < isPassLowHighLvlFormat.Length; i++)
            {
                if (isPassLowHighLvlFormat[i] == true)
                    ceCnt++;
            }
            return ceCnt;
        }

        /// <summary>
        /// Classifies a CE after formatting. A zero ceCapacity with no error yet is treated as
        /// L1_FORMAT_FAIL. Any of the three format-fail codes marks the CE failed and returns true,
        /// and with more than one CE it also clears errCode so the remaining CE can carry on. Any
        /// other code, including ERROR_NONE with nonzero capacity, sets isRunningError and returns
        /// false.
        /// </summary>
        private bool SetLowHighLvlFormatFlagToFalse(byte ceIdx)
        {
            bool ret = true;
            if (ceCapacity[ceIdx] == 0 && errCode == (int)DGFlowErrMsg.ERROR_NONE) //If ceCapacity == 0, It mean diskinfo update fail, us error mapping.
                errCode = (int)DGFlowErrMsg.L1_FORMAT_FAIL;

            if (errCode == (int)DGFlowErrMsg.L1_FORMAT_FAIL ||
                errCode == (int)DGFlowErrMsg.L2_FORMAT_FAIL||
                errCode == (int)DGFlowErrMsg.L1_2_FORMAT_FAIL)
            {
                isPassLowHighLvlFormat[ceIdx] = false;

                // With a single CE the format-fail code is kept in errCode, so the caller still
                // sees the failure although this returns true.
                if (this.numOfCE > 1)// Dual CE OK.
                {
                    ret = true;
                    errCode = (int)DGFlowErrMsg.ERROR_NONE;
                }
            }
            else
            {
                isRunningError = true;
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Brings the device into running firmware and rebuilds physicalCEIdxMap from the vendor
        /// info. If byte 14 already reads 3, the same value GetFWRunningInfo treats as firmware
        /// running, it only rebuilds the map and returns true. Otherwise it makes up to four
        /// attempts: send the ISP, select the first physical CE, load and check the ISP header and
        /// code, jump to the ISP with the disk driver disabled, wait for the device, re-read vendor
        /// info and require byte 14 to be 3, then reload ink modes. sender may be null, in which
        /// case no progress is reported.
        /// </summary>
        protected bool EnableDiskFlow(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [EnableDiskFlow()]");

            bool retFlag = true;
            byte retryTimes = 0;
            // Shared 512-byte buffer: it holds vendor info, then the header and code load replies,
            // then vendor info again.
            byte[] vendorReturnBuff = new byte[512];

            BackgroundWorker worker = null;
            if (sender != null)
                worker = sender as BackgroundWorker;

            FlowStatus status = new FlowStatus();


            // Reset so a failed vendor read leaves an all-zero map rather than the previous one.
            physicalCEIdxMap = new byte[4];

            if (this.GalnotoIO.ROMFunction_GetDeviceVendorInfo(vendorReturnBuff) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ROMFunction_GetDeviceVendorInfo!!!]");
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                retFlag = false;
            }

            // retFlag guards the buffer check so an unread buffer is not taken as firmware
            // running.
            if (retFlag == true && vendorReturnBuff[14] == 3)
            {
                physicalCEIdxMap = new byte[4];
                // From version byte 81 up, bytes 400 to 403 are the physical CE indexes
                // themselves. Below that, only bytes 400 and 401 are flags: flag 1 in 401 maps
                // slot 1 to physical CE 2, and all other slots stay 0.
                if (vendorReturnBuff[16] >= 81)
                {
                    physicalCEIdxMap[0] = vendorReturnBuff[400 + 0];
                    physicalCEIdxMap[1] = vendorReturnBuff[400 + 1];
                    physicalCEIdxMap[2] = vendorReturnBuff[400 + 2];
                    physicalCEIdxMap[3] = vendorReturnBuff[400 + 3];
                }
                else
                {
                    if (vendorReturnBuff[400] == 1)
                        physicalCEIdxMap[0] = 0;
                    if (vendorReturnBuff[401] == 1)
                        physicalCEIdxMap[1] = 2;
                }
                LogSystem.WriteLogFile(portMappingIdx, "[Done ] [EnableDiskFlow()] [Coding Running!]");
                return true;
            }
            else
            {
                // A header or code reply with bad bytes uses continue and so skips the break
                // checks below, giving another attempt. A FAIL_UFD_ACCESS_TIMEOUT ends the loop at
                // once. After four failed attempts the last errCode is returned with false.
                while (retryTimes < 4)
                {
                    Thread.Sleep(100);
                    LogSystem.WriteLogFile(portMappingIdx, "[Info ] [retryTimes: " + retryTimes.ToString() + "]");
                    retryTimes += 1;
                    // Each attempt starts clean so an error from the previous attempt does not
                    // decide this one.
                    retFlag = true;
                    errCode = (int)DGFlowErrMsg.ERROR_NONE;
                    if (retFlag == true)
                    {
                        if (sender != null)
                        {
                            status.Message = "Enabling Disk...";
                            worker.ReportProgress(1, status);
                        }
                        if (SendInkDieMPISP() == false)
                        {
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SendInkDieMPISP()]");
                            return false;
                        }

                        byte[] sortingCntPerCE = null;
                        // Called for its device query and its false-on-failure; the counts
                        // themselves are not used here.
                        if ((GetSortingNumOfCE(out sortingCntPerCE) == false))
                            return false;

                        // Later failures in this block only set retFlag and errCode; the remaining
                        // calls still run before the checks after the block.
                        if (this.GalnotoIO.SelectPhysicalCE(physicalCEIdxMap[0]) == false)
                        {
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SelectPhysicalCE()]");
                            retFlag = false;
                        }
                        if (this.GalnotoIO.MP_LoadISPHeader() == false)
                        {
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [MP_LoadISPHeader()]");
                            retFlag = false;
                        }
                        if (this.GalnotoIO.JumpToISPFlow_LoadIspHeader(vendorReturnBuff) == false)
                        {
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [JumpToISPFlow_LoadIspHeader()]");
                            retFlag = false;
                        }
                        else
                        {
                            // The header load counts as good only when reply bytes 0 and 1 are
                            // both 0x01; otherwise the attempt is retried with
                            // FAIL_CALL_FW_FUNCTION_LOAD_ISP_HEADER.
                            if (vendorReturnBuff[0] != 0x01 || vendorReturnBuff[1] != 0x01)
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [Load ISP Header Fail - Parameter Err!]");
                                errCode = (int)DGFlowErrMsg.FAIL_CALL_FW_FUNCTION_LOAD_ISP_HEADER;
                                retFlag = false;
                                continue;
                            }
                        }
                    }
                    if (retFlag == true)
                    {
                        if (this.GalnotoIO.JumpToISPFlow_LoadIspCode(vendorReturnBuff) == false)
                        {
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [JumpToISPFlow_LoadIspHeader]");
                            retFlag = false;
                        }
                        // Checked even when the call above failed; a bad reply here replaces the
                        // timeout code with FAIL_CALL_FW_FUNCTION_LOAD_ISP_CODE and retries, so a
                        // failed code load does not end the loop.
                        if (vendorReturnBuff[0] != 0x01 || vendorReturnBuff[1] != 0x01 || vendorReturnBuff[2] != 0x01)
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [LoadIspCode Fail - Parameter Err!]");
                            errCode = (int)DGFlowErrMsg.FAIL_CALL_FW_FUNCTION_LOAD_ISP_CODE;
                            retFlag = false;
                            continue;
                        }
                    }

                    if (retFlag == true)
                    {
                        // The disk driver is disabled before the jump, while the device switches
                        // firmware; PollForDeviceReady then waits, with a limit of 60, for the
                        // device at storagePath to come back.
                        MelteRio.DFControl.SetDeviceStatus(this.USBPortInfo.storagePath, QSFilters.DiskFilter.DriverState.Disable);
                        if (this.GalnotoIO.JumpToISPFlow_JumpToIsp(0x01) == false)
                        {
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [JumpToISPFlow_JumpToIsp()]");
                            retFlag = false;
                        }
                        if (DiskUtil.DiskIO.PollForDeviceReady(this.USBPortInfo.storagePath, true, 60) == false)
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [PollForDeviceReady Fail!!!]");
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_POLL_FALL;
                            retFlag = false;
                        }
                        if (this.GalnotoIO.ROMFunction_GetDeviceVendorInfo(vendorReturnBuff) == false)
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ROMFunction_GetDeviceVendorInfo!!!]");
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                            retFlag = false;
                        }

                        // The map is rebuilt from the re-read buffer using the same rule as the
                        // firmware-running branch above.
                        physicalCEIdxMap = new byte[4];
                        if (vendorReturnBuff[16] >= 81)
                        {
                            physicalCEIdxMap[0] = vendorReturnBuff[400 + 0];
                            physicalCEIdxMap[1] = vendorReturnBuff[400 + 1];
                            physicalCEIdxMap[2] = vendorReturnBuff[400 + 2];
                            physicalCEIdxMap[3] = vendorReturnBuff[400 + 3];
                        }
                        else
                        {
                            if (vendorReturnBuff[400] == 1)
                                physicalCEIdxMap[0] = 0;
                            if (vendorReturnBuff[401] == 1)
                                physicalCEIdxMap[1] = 2;
                        }

                        // Even after all calls succeed, the device must now report 3 in byte 14;
                        // otherwise the attempt fails with FAIL_UFD_POLL_FALL and is retried.
                        if(retFlag == true && vendorReturnBuff[14] !=3)
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "[ERR] [ROMFunction_GetDeviceVendorInfo Parameter Err!!!!]");
                            errCode = (int)DGFlowErrMsg.FAIL_UFD_POLL_FALL;
                            retFlag = false;
                        }
                    }

                    if (retFlag == true)
                    {
                        // On success this also recounts CEs, reloads ceInkMode and diskCapacity,
                        // and can close the device if the capacity read fails.
                        if (GetInkModeFromNF() == false)
                            retFlag = false;
                    }
                    if (retFlag == true)
                    {//flow end
                        break;
                    }
                    else if (errCode == (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT)
                    {
                        // A timeout is not retried; other failures such as a poll failure go round
                        // again while attempts remain.
                        break;
                    }
                }
                LogSystem.WriteLogFile(portMappingIdx, "[Done ] [EnableDiskFlow()]");
                return retFlag;
            }
        }

        /// <summary>
        /// Maps the FTL ink mode to a firmware flash-type code: any bit set under NF_OP_TYPE_MASK
        /// gives 1; otherwise config type "MLC" gives 2 and any other type gives 3.
        /// </summary>
        private byte GetFWNFType(InkModeGroup ftlInkMode)
        {
            byte nfModeIdx = 0;

            if ((ftlInkMode & InkModeGroup.NF_OP_TYPE_MASK)== 0)
            {
                if (NFCFG.type  == "MLC")
                    return 2;
                else
                    return 3;
            }
            else
                return 1;
        }

        /// <summary>
        /// Builds a short tag from the first letter of each CE's op-mode string: one CE gives for
        /// example "(S)", any other count uses CE 0 and CE 1, such as "(S+T)".
        /// </summary>
        private string GetNFModeString()
        {
            string str = "";
            if (CM_GetCECnt() == 1)
                str = "(" + CM_GetNFOpMode(0).Substring(0, 1) + ")";
            else
            {
                str = "(" + CM_GetNFOpMode(0).Substring(0, 1) + "+" + CM_GetNFOpMode(1).Substring(0, 1) + ")";
            }
            return str;
        }

        /// <summary>
        /// Reads one CE's ink mode. It switches the device to that CE's domain, reads vendor info,
        /// takes the mode byte at garbageAddrVenderReg, the four bytes at offsets +2 to +5 and a
        /// garbage index, and lets NFInfo.GetFWNFMode turn these into the mode. Device failures
        /// return false with FAIL_UFD_ACCESS_TIMEOUT.
        /// </summary>
        private bool GetCEInkMode(out InkModeGroup inkModeIdx, byte ceIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetCEInkMode()]");

            bool retFlag = true;
            byte[] blk0Page0Content = new byte[512];
            byte[] cmInfo = new byte[8 * 1024];
            string infoTable;
            // Assigned first so the out value is defined on the early returns.
            inkModeIdx = InkModeGroup.UNKOWN_MODE;

            // The domain switch must come first so the vendor read below describes this CE and not
            // the previous one.
            if (GalnotoIO.Detect_ChangeCEDomain(ceIdx) == false)
            {
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [Detect_ChangeCEDomain]");
                return false;
            }
            if (GalnotoIO.ROMFunction_GetDeviceVendorInfo(blk0Page0Content) == false)
            {
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [ROMFunction_GetDeviceVendorInfo]");
                return false;
            }

            byte nfModeVendorValue = blk0Page0Content[(int)VendorCommand.garbageAddrVenderReg];
            List<byte> garbageAddr = new List<byte>();
            garbageAddr.Add(0);
            garbageAddr.Add(0);
            garbageAddr.Add(0);
            garbageAddr.Add(0);
            garbageAddr[0] = blk0Page0Content[(int)VendorCommand.garbageAddrVenderReg + 2];
            garbageAddr[1] = blk0Page0Content[(int)VendorCommand.garbageAddrVenderReg + 3];
            garbageAddr[2] = blk0Page0Content[(int)VendorCommand.garbageAddrVenderReg + 4];
            garbageAddr[3] = blk0Page0Content[(int)VendorCommand.garbageAddrVenderReg + 5];

            int garbageIdx ;
            // With operationFlag 16 the index is a page count minus the 16-bit big-endian value in
            // bytes 23 and 24. Bit 0x10 of the mode byte picks slcPageNumPerBlk over
            // normalPageNumPerBlk; for example 256 pages with bytes 0x00 and 0x10 give 256 - 16 =
            // 240. Otherwise the index is the byte at offset +1.
            if (NFCFG.operationFlag == 16)
            {
                if ((nfModeVendorValue & 0x10) == 0x10)// all SLC mode
                    garbageIdx = (int)(NFCFG.slcPageNumPerBlk - (blk0Page0Content[23] * 256 + blk0Page0Content[24]));
                else
                    garbageIdx = (int)(NFCFG.normalPageNumPerBlk - (blk0Page0Content[23] * 256 + blk0Page0Content[24]));
            }
            else
                garbageIdx = blk0Page0Content[(int)VendorCommand.garbageAddrVenderReg + 1];
            // infoTable is filled but not used here; only inkModeIdx leaves this method.
            NFInfo.GetFWNFMode(NFCFG, nfModeVendorValue, garbageAddr, garbageIdx, out infoTable, out inkModeIdx);

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetCEInkMode()]");
            return retFlag;
        }

        /// <summary>
        /// Reads vendor info once and derives the ROM USB flag, the CE count, each CE's ink mode,
        /// the serial number when NF sorting is off, and diskCapacity. It returns false with an
        /// error code on any device failure. A failed capacity read also closes the device through
        /// ExitFlow.
        /// </summary>
        protected bool GetInkModeFromNF()
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetInkModeFromNF()]");

            bool retFlag = true;
            byte[] blk0Page0Content = new byte[512];

            if (this.GalnotoIO.ROMFunction_GetDeviceVendorInfo(blk0Page0Content) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ROMFunction_GetDeviceVendorInfo()]");
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                return false;
            }

            // Byte 16 is the firmware version used as a threshold below: 115 for the ROM USB flag,
            // 81 for the CE layout and 80 for reading CE 1 separately.
            byte ftlVer = blk0Page0Content[16];

            if (ftlVer >= 115)
            {
                if (blk0Page0Content[(int)VendorCommand.systemConfigurationVenderReg] == 0x00)
                    isEnableRomUSB = false;
                else
                    isEnableRomUSB = true;
            }
            else
                isEnableRomUSB = false;

            // From version 81 up, a CE counts when its layout byte is below 16; for example 0, 2,
            // 0xFF, 0xFF gives 2. Below 81 the four bytes are flags and are summed, so 1, 1, 0, 0
            // also gives 2.
            numOfCE = 0;
            if (ftlVer >= 81)
            {
                for (int i = 0; i < 4; i++)
                {
                    if ((blk0Page0Content[(int)VendorCommand.physicalDomainCfgVenderReg + i] >= 0) && (blk0Page0Content[(int)VendorCommand.physicalDomainCfgVenderReg + i] < 16))
                        numOfCE++;
                }
            }
            else
            {
                numOfCE = (byte)(blk0Page0Content[(int)VendorCommand.physicalDomainCfgVenderReg] + blk0Page0Content[(int)VendorCommand.physicalDomainCfgVenderReg + 1] + blk0Page0Content[(int)VendorCommand.physicalDomainCfgVenderReg + 2] + blk0Page0Content[(int)VendorCommand.physicalDomainCfgVenderReg + 3]);
            }

            // Any count other than 1, including 0, takes the two-CE branch; below version 80, CE
            // 1's mode is read from domain 0, so both entries get CE 0's mode.
            if (numOfCE == 1)
            {
                if (GetCEInkMode(out ceInkMode[0], 0) == false)
                    return false;
            }
            else
            {
                if (GetCEInkMode(out ceInkMode[0], 0) == false)
                    return false;
                if (ftlVer >= 80)
                {
                    if (GetCEInkMode(out ceInkMode[1], 1) == false)
                        return false;
                }
                else
                {
                    if (GetCEInkMode(out ceInkMode[1], 0) == false)
                        return false;
                }
            }

            if (UISetting.ManufactureOption.isEnableNFSorting == false)
            {
                int blk0page0SNCount = blk0Page0Content[162];
                serialNumberFinal = "";
                // The serial length sits at byte 162 and digits are taken at every second byte
                // from 164 while the offset stays below that length; each byte has 0x30 subtracted
                // and is written in hex. For example, length 6 reads bytes 164 and 166, and 0x35
                // and 0x37 give "57".
                for (int readoutSN = 2; readoutSN < blk0page0SNCount; readoutSN += 2)
                {
                    byte blk0page0SN = blk0Page0Content[162 + readoutSN];
                    serialNumberFinal += string.Format("{0:X}", blk0Page0Content[162 + readoutSN] - 0x30);
                }
            }

            // The out value is multiplied by 512 before being stored in the diskCapacity field,
            // while the log line below prints the unscaled value.
            long diskCapacity = 0;
            if (GetDiskCapacity(out diskCapacity) == false)
            {
                isRunningError = true;
                ExitFlow();
                return false;
            }
            else
                this.diskCapacity = diskCapacity * 512;

            LogSystem.WriteLogFile(portMappingIdx, "[Info] [GetInkModeFromNF()] [CE 0 Mode:" + ceInkMode[0].ToString() + "]" +
                                                                               "[CE 1 Mode:" + ceInkMode[1].ToString() + "]" +
                                                                               "[DiskLba : " + diskCapacity + "]");

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetInkModeFromNF()]");
            return retFlag;
        }

        /// <summary>
        /// Fills ceInkMode for the first numOfCE CEs without reading the device. Each CE that
        /// passed formatting gets a mode computed from its stored MPParameters (ink mode, ECU count
        /// and TLC delete-page count); each failed CE gets UNKOWN_MODE. numOfCE must not exceed the
        /// lengths of isPassLowHighLvlFormat, MPParameters and ceInkMode.
        /// </summary>
        protected bool GetInkModeWhenLowLvlFormat()
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetInkModeWhenLowLvlFormat()]");

            bool retFlag = true;

            for (byte ceIdx = 0; ceIdx < numOfCE; ceIdx++)
            {
                if (isPassLowHighLvlFormat[ceIdx] == true)
                {
                    InkModeGroup ftlInkModeIdx;
                    string infoTble = "";
                    NFInfo.GetFWNFMode(NFCFG,
                                                MPParameters[ceIdx].InkDieExtPages.nfInkMode,
                                                MPParameters[ceIdx].GetNumberOfECU(),
                                                MPParameters[ceIdx].GetTLCDelPageCnt(),
                                                out infoTble,
                                                out ftlInkModeIdx);
                    FTLInkModeName ftlInfotbl = new FTLInkModeName();

                    ceInkMode[ceIdx] = ftlInkModeIdx;
                }
                else
                    ceInkMode[ceIdx] = InkModeGroup.UNKOWN_MODE;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetInkModeWhenLowLvlFormat()]");
            return retFlag;
        }

        /// <summary>
        /// Gathers what the high-level format needs: whether firmware is running, its version, the
        /// sorting tool version and the CE count. It first tries EnableDiskFlow without progress
        /// reporting, then re-reads vendor info. With firmware running the values come from that
        /// buffer and the tool version must lie within the allowed range. Otherwise it sends the
        /// ISP and takes the CE count from the flash info.
        /// </summary>
        protected bool GetFWRunningInfo(out HLF_Info hlfInfo)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetFWRunningInfo()]");
            bool retFlag = true;
            byte[] blk0page0Buffer = new byte[512];

            // Setting these fields up front gives the out struct a value on every early return.
            hlfInfo.fwInterVersion = 0;
            hlfInfo.pendriveCECnt = 0;
            hlfInfo.sortingToolVersion = 0;
            hlfInfo.isFWRunning = false;

            // Only a timeout aborts here; any other enable failure is cleared so the branch below
            // can fall back to the ISP path.
            if (EnableDiskFlow(null) == false)
            {
                if (errCode == (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT)
                    return false;
                errCode = (int)DGFlowErrMsg.ERROR_NONE;
            }

            if (GalnotoIO.ROMFunction_GetDeviceVendorInfo(blk0page0Buffer) == false)
            {
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                return false;
            }

            if (blk0page0Buffer[14] == 0x03)// Firmware is running!
            {
                hlfInfo.isFWRunning = true;
                hlfInfo.fwInterVersion = blk0page0Buffer[16];
                // Worked example: bytes 65 and 66 of 4 and 0 give 1024, and byte 87 of 5 then
                // gives 1024*100 + 5 = 102405.
                hlfInfo.sortingToolVersion = blk0page0Buffer[65] * 256 + blk0page0Buffer[66];
                hlfInfo.sortingToolVersion = hlfInfo.sortingToolVersion * 100 + blk0page0Buffer[87];
                hlfInfo.pendriveCECnt = 0;

                // Same CE counting rule as GetInkModeFromNF: from version 81 up, count layout
                // bytes below 16; otherwise sum the four flag bytes, with the sum cast to byte.
                if (hlfInfo.fwInterVersion >= 81)
                {
                    for (byte ceIdx = 0; ceIdx < 4; ceIdx++)
                    {
                        if ((blk0page0Buffer[400 + ceIdx] >= 0) && (blk0page0Buffer[400 + ceIdx] < 16))
                            hlfInfo.pendriveCECnt++;
                    }
                }
                else
                    hlfInfo.pendriveCECnt = (byte)(blk0page0Buffer[400] + blk0page0Buffer[401] +
                                            blk0page0Buffer[402] + blk0page0Buffer[403]);

                // The version must be at least 1000 and no higher than MP_MAIN_SUB_VERSION*100 +
                // MP_MAIN_SUB_LAST_VERSION; otherwise the format stops with
                // HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE.
                if (hlfInfo.sortingToolVersion < 1000 || hlfInfo.sortingToolVersion > (CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION * 100 + CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION))
                {
                    retFlag = false;
                    LogSystem.WriteLogFile(portMappingIdx, "HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE");
                    errCode = (int)DGFlowErrMsg.HIGH_LVL_FORMAT_FAIL_FW_VER_ISSUE;
                    return false;
                }
            }
            else
            {
                hlfInfo.isFWRunning = false;
                byte[] nf_info = new byte[512];

                if (SendInkDieMPISP() == false)
                    return false;

                if (GalnotoIO.IdentifyFlow_GetNandFlashInfo(ref nf_info) == false)
                {
                    errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                    return false;
                }

                // On this path only the CE count is filled; both versions stay 0, so
                // StartHighLvlFormatFlow sees a tool version below 1103.
                hlfInfo.pendriveCECnt = nf_info[0];// numOfCE.
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done] [GetFWRunningInfo()]");
            return retFlag;
        }

        /// <summary>
        /// Sends the flash config for one domain through an MPInfoTable built from the device
        /// handle, config, that domain's MPParameters entry and serialNumberOffset. A send failure
        /// is mapped to FAIL_UFD_ACCESS_TIMEOUT. domainIdx must index MPParameters.
        /// </summary>
        private bool SendNFCfg2MPISP(byte domainIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetBookBlkSetting()]");

            bool retFlag = true;
            var mpInfoTable = new MPInfoTable()
            {
                GalnotoIO = this.GalnotoIO,
                NFCFG = NFCFG,
                MPParameters = MPParameters[domainIdx],
                serialNumberOffset = this.serialNumberOffset
            };

            if (mpInfoTable.SendNFConfig() == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SendNFConfig()]");
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                return false;
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetBookBlkSetting()]");
            return retFlag;
        }

        /// <summary>
        /// Reads one page in the romGrp1st read/write config and loads it as the boot-block setting
        /// table for the given block into that domain's mpBootBlkConfig. A nonzero flash status
        /// after the read fails with FAIL_CALL_FW_FUNCTION_READ_PAGE_DATA_ECC_ERROR, and a table
        /// that will not load gets the same code.
        /// </summary>
        private bool GetBookBlkSetting(byte domainIdx,int blkIdx, byte pageIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetBookBlkSetting()]");

            bool retFlag = true;
            byte[] readBuff = new byte[1024];

            if (GalnotoIO.SetRWConfig((byte)VendorSetValue.romGrp1st) == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetRWConfig)]");
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                return false;
            }
            if (GalnotoIO.ReadPageDataWoFFBug(blkIdx, pageIdx, ref readBuff)
                == false)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ReadPageData)]");
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                return false;
            }

            byte retNFStatus = 0;
            // Status is read right after the page read so it reflects that read; the buffer is
            // used only when the status is 0.
            if (GalnotoIO.CommonFlow_ReadNFStatus(out retNFStatus) == false)
            {
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                return false;
            }
            else if (retNFStatus != 0)
            {
                LogSystem.WriteLogFile(portMappingIdx, "Read ECC Fail! GetBookBlkSetting " + "Block Index: " + blkIdx + " Page Index: " + pageIdx);
                errCode = (int)DGFlowErrMsg.FAIL_CALL_FW_FUNCTION_READ_PAGE_DATA_ECC_ERROR;
                return false;
            }
            else if (MPParameters[domainIdx].mpBootBlkConfig.LoadSettingFromTable(blkIdx, readBuff) == false)
            {

                errCode = (int)DGFlowErrMsg.FAIL_CALL_FW_FUNCTION_READ_PAGE_DATA_ECC_ERROR;
                return false;
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetBookBlkSetting()]");
            return retFlag;
        }

        /// <summary>
        /// Packs one domain's bad columns into a 1024-byte buffer and sends it with SetBC. Bytes 0
        /// to 3 hold the count for each of the four dies. Each die's codes follow from offset 4,
        /// two bytes per code with the high byte first, and each die's region is as long as two
        /// bytes times that die's code-array length.
        /// </summary>
        private bool SetNewBC(byte domainIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SetNewBC()]");
            bool retFlag = true;

            byte[] inkBCBuff = new byte[1024];
            for (byte bcDieIdx = 0; bcDieIdx < 4; bcDieIdx++)
            {
                inkBCBuff[bcDieIdx] = MPParameters[domainIdx].InkDieExtPages.badColumnNum[bcDieIdx];
                for (byte j = 0; j < MPParameters[domainIdx].InkDieExtPages.badColumnNum[bcDieIdx]; j++)
                {
                    // Example: with code arrays of length 8, die 1, entry 2 goes to 4 + 1*8*2 +
                    // 2*2 = 24 and 25, and code 0x1234 is written as 0x12 then 0x34.
                    inkBCBuff[j * 2 + bcDieIdx * MPParameters[domainIdx].InkDieExtPages.badColumnCtrlCode[bcDieIdx].Length * 2 + 4] =
                        (byte)(MPParameters[domainIdx].InkDieExtPages.badColumnCtrlCode[bcDieIdx][j] >> 8);
                    inkBCBuff[j * 2 + bcDieIdx * MPParameters[domainIdx].InkDieExtPages.badColumnCtrlCode[bcDieIdx].Length * 2 + 4 + 1] =
                        (byte)(MPParameters[domainIdx].InkDieExtPages.badColumnCtrlCode[bcDieIdx][j] & 0xff);
                }
            }

            if (GalnotoIO.SetBC(inkBCBuff) == false)//including send inkDie Erase Flow command
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetNewBC()]");
                errCode = (int)DGFlowErrMsg.FAIL_UFD_ACCESS_TIMEOUT;
                return false;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [SetNewBC()]");
            return retFlag;
        }

        /// <summary>
        /// Erases each CE that SetExecCESortingCEIdx selects, addressing it through
        /// physicalCEIdxMap, so EnableDiskFlow must have filled that map first. A failed erase
        /// setup aborts the whole flow; a failed erase only marks that CE as not passed in
        /// isPassLowHighLvlFormat and goes on to the next CE.
        /// </summary>
        private bool DoUIEraseFlow(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [DoUIEraseFlow()]");
            bool retFlag = true;

            byte[] sortingCntPerCE = null;

            BackgroundWorker worker = sender as BackgroundWorker;

            if ((GetSortingNumOfCE(out sortingCntPerCE) == false))
                return false;

            bool[] isExecCESorting = new bool[sortingCntPerCE.Length];
            // The selection array replaces the one allocated above and must be at least as long as
            // sortingCntPerCE, which bounds the loop.
            if (SetExecCESortingCEIdx(out isExecCESorting) == false)
                return false;


            for (byte ceIdx = 0; ceIdx < sortingCntPerCE.Length; ceIdx++)
            {
                if (isExecCESorting[ceIdx] == true)
                {


                        if (InitialEraseMPFlow(worker, physicalCEIdxMap[ceIdx]) == false)
                            return false;

                        if(DoErase(worker))
                        {
                            isPassLowHighLvlFormat[ceIdx] = true;
                        }
                        else
                        {
                            isPassLowHighLvlFormat[ceIdx] = false;
                        }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [DoUIEraseFlow()]");
            return retFlag;
        }

        /// <summary>
        /// Returns true with an all-false array of numOfCE entries, so no CE is marked for sorting
        /// here.
        /// </summary>
        public bool SmartSorting_CheckCEFWStatus(out bool[] isExecCESorting)
        {
            bool retFlag = true;
            isExecCESorting = new bool[numOfCE];
            return retFlag;
        }

        /// <summary>
        /// Sums usbNormalAreaCapacity over all MPParameters entries and multiplies by 512. It also
        /// stores each entry's value divided by 2048 in ceCapacity, which must be at least as long
        /// as MPParameters. For example, 2,097,152 gives a ceCapacity of 1024 and adds
        /// 1,073,741,824 to the result.
        /// </summary>
        protected long GetDiskCapacity()
        {
            long ret = 0;
            for (byte ceIdx = 0; ceIdx < MPParameters.Count; ceIdx++)
            {
                ret += MPParameters[ceIdx].FTLParameters.usbNormalAreaCapacity;
                ceCapacity[ceIdx] = (int)(MPParameters[ceIdx].FTLParameters.usbNormalAreaCapacity / (2 * 1024));
            }
            ret *= 512;
            return ret;
        }
    }
}
