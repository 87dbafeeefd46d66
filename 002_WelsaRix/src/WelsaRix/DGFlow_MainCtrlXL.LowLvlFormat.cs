/*
 * Runs a low-level format of flash devices one CE index at a time, talking to the device through
 * GalnotoIO commands. StartLowLvlFormatFlow either runs StartNFSorting and builds ISP and capacity
 * parameters, or carries over a capacity loaded from an XML log table; it then writes FTL and XML
 * logs, sends modified firmware parameters and runs StartMPFlow. Sorting results collect in the
 * shared SortingResults object and are assigned to the matching MPParameters entry.
 * GetSortingNumOfCE must run before StartMPFlow, because it fills numOfCE and physicalCEIdxMap,
 * which turn logical CE indices into physical ones. Each step records a code in errCode and
 * returns false on failure, and callers stop at the first false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using DeviceIO;
using ManufactureClass;
using Addon;
using DiskUtil;

namespace WelsaRix
{
    public partial class DGFlow_MainCtrlXL
    {
        //Function
        #region   Constructor

        protected void InitialConstructor()
        {
            // The worker reports progress and supports cancellation; StartNFSorting reads its
            // CancellationPending, so the flow methods expect this worker as their sender.
            bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bwDoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bwProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwRunWorkerCompleted);

            this.SortingFlowCompleteFunction = null;
            // Seeds MPParameters with one entry so index 0 exists before any CE count is known;
            // SetExecCESortingCEIdx may later replace the whole list.
            MPParameters.Add(new MPParameter());
            SortingResults = new SortingResult();
            sortingTime = new Stopwatch();
            manufactureClass = new ManufactureClass.ManufactureClass();
        }

        #endregion
        /// <summary>
        /// ceIdx must index MPParameters, and sender must be the BackgroundWorker, since
        /// StartNFSorting reads its CancellationPending. Returns false at the first step that
        /// fails. After a CreateUserCapacity exception, the later steps still run and the method
        /// then returns false.
        /// </summary>
        protected bool StartLowLvlFormatFlow(object sender, byte ceIdx)
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [LowLvlFormatFlow()] [Start Sorting On CE Index: " + ceIdx + "]");
            bool b_result = true;
            BackgroundWorker worker = sender as BackgroundWorker;

            // When a stored table is loaded for this CE, sorting and the ISP and capacity builds
            // are skipped; only domain 0's sector count is taken from the loaded
            // usbNormalAreaCapacity.
            if (!IsLoadXMLLogTable(ceIdx))
            {
                // Sorting fills SortingResults and assigns it to MPParameters[ceIdx] before the
                // parameter builds below run.
                if (!StartNFSorting(worker, ceIdx))
                    return false;

                //Build ISP parameter
                if (b_result && errCode == (int)ErrCode.SUCCESS)
                {
                    // BuildISPParameter must run before CreateUserCapacity, and both run only when
                    // sorting left errCode at SUCCESS. An exception here clears b_result and ends
                    // the flow.
                    try
                    {
                        // BuildISPParameter must run before CreateUserCapacity, and both only when
                        // sorting left errCode at SUCCESS. An exception here clears b_result and
                        // ends the flow.
                        if (!(MPParameters[ceIdx].BuildISPParameter(true, false)))
                        {
                            // Takes the parameter object's own error code, so the caller sees the
                            // specific reason instead of a generic one.
                            errCode = MPParameters[ceIdx].GetErrCode();
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        b_result = false;
                        errCode = (int)ErrCode.EXCEPTION;
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] BuildISPParameter()");
                        return false;
                    }

                    //Create User Capacity
                    try
                    {
                        if (!(MPParameters[ceIdx].CreateUserCapacity(true)))
                        {
                            errCode = MPParameters[ceIdx].GetErrCode();
                            return false;
                        }
                        // A freshly built capacity is treated as a single domain; the stored-table
                        // branch writes its capacity into domain slot 0 instead.
                        MPParameters[ceIdx].numOfDomain = 1;
                    }
                    catch (Exception ex)
                    {
                        WriteLog();
                        b_result = false;
                        errCode = (int)ErrCode.EXCEPTION;
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] CreateUserCapacity()");
                    }
                    // Runs even if CreateUserCapacity threw, since that catch block does
                    // not return.
                    MFTFlow_UpdatePlatformInfo();
                }
            }
            else
            {
                //Carry Over LowLvlBeforeMP
                MPParameters[ceIdx].MultiDomainSettings.numLBASecInDoman[0] = MPParameters[ceIdx].FTLParameters.usbNormalAreaCapacity;
            }

            // Stops here only when errCode holds ERR_BAD_BLK_OVER_TH and IsDoLowLvlFormatFlow
            // returns true; any other errCode value lets the flow go on to logging and MP.
            if (errCode == (int)ErrCode.ERR_BAD_BLK_OVER_TH && IsDoLowLvlFormatFlow())
                return false;

            //Record FTL parametes.
            bool isFinalBuild = true;
            // Both logs are written with isFinalBuild set, on the fresh and the carried-over paths
            // alike, before the capacity read and the firmware update.
            MPParameters[ceIdx].WriteFTLLogFile(ceIdx, isFinalBuild);
            MPParameters[ceIdx].WriteXMLLogFile(ceIdx,  isFinalBuild);

            // diskCapacity is read only while b_result is still true; after a CreateUserCapacity
            // exception the field keeps its previous value.
            if (b_result)
                diskCapacity = GetDiskCapacity();

            //SEND Modified FW
            if (!Engi_ModifyFWParas())
                return false;
            else
            {
                // The MP pass runs only after Engi_ModifyFWParas succeeds; a false result from it
                // is returned as is.
                if (!StartMPFlow(worker, ceIdx))
                    return false;

                Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [LowLvlFormatFlow()]");

                return b_result;
            }
        }

        /// <summary>
        /// Reloads the MP ISP, sets the flash voltage from the sorting settings, erases, and runs
        /// DoMPFlow for one CE. The erase is given physicalCEIdxMap[ceIdx], so GetSortingNumOfCE
        /// must have filled that map first. DoMPFlow gets the logical index and may update errCode
        /// through its ref parameter.
        /// </summary>
        private bool StartMPFlow(object sender, byte ceIdx)
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [LowLvlFormatFlow()] [Start Sorting On CE Index: " + ceIdx + "]");
            bool b_result = true;
            BackgroundWorker worker = sender as BackgroundWorker;

            //For padding to NF_SORT_ISP
            if (!SendInkDieMPISP())
                return false;

            // The MP ISP is sent before this voltage command; a failed voltage set is reported as
            // DEVICE_NOT_RESPONSE.
            if (!GalnotoIO.SetNFVoltage(CommonSetting.SortingSetting.IC_NF_VOLTAGE))
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetNFVoltage()]");
                errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            //MP Erase
            if (!InitialEraseMPFlow(worker, physicalCEIdxMap[ceIdx]))
                return false;

            // The extra erase of all blocks runs only when the erase method is CE and the sorting
            // setting enables erasing every block before MP; otherwise InitialEraseMPFlow is the
            // only erase.
            if (UISetting.ManufactureOption.eraseMethod == (int)EraseMethod.CE)
            {
                if (UISetting.SortingSetting.COMMON.IsEnableEraseAllBlkBe4MP)
                {
                    if (!DoErase(worker))
                        return false;
                }
            }

            //Start MP Flow
            if (!DoMPFlow(worker, ref errCode, ceIdx))
                return false;

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [LowLvlFormatFlow()] [Start Sorting On CE Index: " + ceIdx + "]");

            return b_result;
        }

        /// <summary>
        /// Runs the sorting half for one CE in this order: initial setup, the scan in SORTING mode,
        /// log output, optional engineering fault injection, classification into block-mode and
        /// page-mode capacities, mode selection, and level-format parameter building. Cancellation
        /// is checked only once, after all steps, so a cancel request during sorting still lets the
        /// remaining steps finish first.
        /// </summary>
        protected bool StartNFSorting(object sender, byte ceIdx)
        {
            bool b_result = true;
            BackgroundWorker worker = sender as BackgroundWorker;

            // The initial flow receives the op mode already held in SortingResults;
            // NFModeSelection may change that mode later in the same run.
            if (!InitialSortingFlow(0, SortingResults.sortingNFOpMode, ceIdx))
                return false;
            //USB AP: Build ATE Sorting Command.

            if (b_result && UISetting.ManufactureOption.manufactoryModeIdx == (int)ManufactoryMode.SORTING)
            {
                // The scan runs only in SORTING manufactory mode; in other modes the existing
                // SortingResults content goes straight to logging and classification.
                try
                {
                    if (!SortingMainFunction(worker))
                        return false;
                }
                catch (Exception ex)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] SortingMainFunction()");
                    errCode = (int)ErrCode.EXCEPTION;
                    return false;
                }
            }

            if (b_result)
            {
                // Results are logged before engineering injection, so the files show the scan as
                // read and not the injected bad blocks, pages and ECUs.
                SortingResults.WriteLogFile(ceIdx);
                SortingResults.WriteBlkPageColumnInfo(ceIdx);
            }

            //Engineering Mode to corrupt specified Blk/Page/ECU
            if (CommonSetting.CommonSetting.enableEngineeringMode == true)
                Engineer_NFSetup();

            //Result Classification
            int blkModeCapacity = 0;
            int pageModeCapacity = 0;
            if (b_result)
            {
                try
                {
                    // Writes the deleted block and page lists and their counts straight into
                    // SortingResults fields, and returns the two capacities that NFModeSelection
                    // compares. The base version leaves both at 0, which makes NFModeSelection
                    // fail with ERR_BAD_BLK_OVER_TH.
                    SortingResultClassification(true,
                        out blkModeCapacity, out pageModeCapacity,
                        out SortingResults.blkModeDelBlk, out SortingResults.blkModeDelBlkCnt,
                        out SortingResults.pageModeDelBlk, out SortingResults.pageModeDelBlkCnt,
                        out SortingResults.pageModeDelPage, out SortingResults.pageModeDelPageCnt);
                }
                catch (Exception ex)
                {
                    WriteLog();
                    errCode = (int)ErrCode.EXCEPTION;
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] SortingResultClassification()");
                    return false;
                }
            }

            // Assigned after classification and any engineering injection, so the CE's parameter
            // entry holds the final results.
            MPParameters[ceIdx].SortingResults = SortingResults;

            // Runs even when both capacities are zero; 100 or less in both modes fails here.
            if (!NFModeSelection(blkModeCapacity, pageModeCapacity))
                return false;

            if (b_result)
            {
                try
                {
                    if (!BuildLvlFormatParas(ceIdx, worker))
                        return false;
                }
                catch (Exception ex)
                {
                    WriteLog();
                    errCode = (int)ErrCode.EXCEPTION;
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] BuildLvlFormatParas()");
                    return false;
                }
            }

            // A cancel request is reported as USER_CANCEL only after every step above has run.
            if (worker.CancellationPending == true)
            {
                errCode = (int)ErrCode.USER_CANCEL;
                return false;
            }

            return b_result;
        }

        #region SortingFlow
        /// <summary>
        /// Virtual hook for the sorting scan; this base version does no work and reports success.
        /// </summary>
        public virtual bool SortingMainFunction(object sender)
        {
            bool b_result = true;
            return b_result;
        }
        /// <summary>
        /// Base version sets every capacity and count to 0 and every list to null to meet the out
        /// contract; a derived class can override it with real classification.
        /// </summary>
        public virtual bool SortingResultClassification(bool isFinalBuild,
            out int blkModeCapacity, out int pageModeCapacity, out int[] blkModeDelBlk,
            out int blkModeDelBlkCnt, out int[] pageModeDelBlk,
            out int pageModeDelBlkCnt, out int[] pageModeDelPage, out int pageModeDelPageCnt)
        {
            bool b_result = true;

            blkModeCapacity = 0;
            pageModeCapacity = 0;
            blkModeDelBlk = null;
            blkModeDelBlkCnt = 0;
            pageModeDelBlk = null;
            pageModeDelBlkCnt = 0;
            pageModeDelPage = null;
            pageModeDelPageCnt = 0;
            return b_result;
        }
        /// <summary>
        /// Base version builds nothing and reports success.
        /// </summary>
        public virtual bool BuildLvlFormatParas(byte logicalCEIdx, object sender)
        {
            bool b_result = true;
            return b_result;
        }
        #endregion
        /// <summary>
        /// Reads a 1024-byte erase-status bitmap in which bit j of byte i stands for block 8*i+j,
        /// and sets sortingResultBlkEraseStatus to true for each set bit. Entries for clear bits
        /// are left untouched, so true values from earlier calls persist.
        /// </summary>
        protected bool GetPEStatus()
        {
            bool b_result = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Info] Get P/Erase Status.");
            byte[] tData = new byte[1024];
            if (!GalnotoIO.SortingFlow_GetEraseStatusResult(ref tData))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] SortingFlow_GetEraseStatusResult()");
                errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            int pos = 0;
            for (int i = 0; i < tData.Length; i++)
            {
                if (tData[i] != 0)
                {
                    int blk;
                    for (byte j = 0; j < 8; j++)
                    {
                        // For example, tData[1] = 0x81 gives pos 8 with bits 0 and 7 set, which
                        // marks blocks 8 and 15.
                        if (((tData[i] & (1 << j)) >= 1))
                        {
                            blk = pos + j;
                            // An index past the status array records ERR_WRONG_DATA. The remaining
                            // bits of this byte are still examined, and the loop ends after the
                            // pos update.
                            if (blk >= SortingResults.sortingResultBlkEraseStatus.Length)
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "Get Erase Status ERR!");
                                errCode = (int)ErrCode.ERR_WRONG_DATA;
                                b_result = false;
                            }
                            else
                            {
                                SortingResults.sortingResultBlkEraseStatus[blk] = true;
                            }
                        }
                    }
                }
                pos += 8;
                // Scanning stops once pos reaches blkNumPerDie; with 1024 blocks only the first
                // 128 bytes are read.
                if (pos >= NFCFG.blkNumPerDie || b_result == false)
                    break;
            }
            return b_result;
        }

        /// <summary>
        /// In engineering mode, writes the final-build FTL log for every MPParameters entry, with
        /// the list position as the CE index. An exception is rethrown, so when this is called from
        /// a catch block a write failure propagates out of that block.
        /// </summary>
        public void WriteLog()
        {
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                try
                {
                    bool isFinalBuild = true;
                    for (byte i = 0; i < MPParameters.Count; i++)
                        MPParameters[i].WriteFTLLogFile(i, isFinalBuild);
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Performs the same writes as WriteLog(), for every entry.
        /// </summary>
        public void WriteLog(int DomainIndex)
        {
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                try
                {
                    bool isFinalBuild = true;
                    for (byte i = 0; i < MPParameters.Count; i++)
                        MPParameters[i].WriteFTLLogFile(i, isFinalBuild);
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Loads the sorting ISP. It needs a non-empty storage path, waits for the device, runs
        /// JumpToRomCodeFlow, sends the file with SendIsp, then calls JumpToISPFlow_JumpToIsp(1).
        /// An empty storage path returns false without setting errCode.
        /// </summary>
        public bool SendSortingISP()
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SendSortingISP()]");
            bool b_result = true;
            FlowStatus tFlowStatus = new FlowStatus();
            tFlowStatus.Message = "Initial Sorting Flow...";

            if (USBPortInfo.storagePath != "")
            {
                DiskIO.PollForDeviceReady(USBPortInfo.storagePath, false, 1.0);

                //Jump to Rom of ISP code
                if (!JumpToRomCodeFlow())
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] JumpToRomCodeFlow()");
                    errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                    b_result = false;
                    return false;
                }

                //Send ISP
                if (b_result)
                {
                    // The image is read from bin\<icVer>\ under the startup folder, so each IC
                    // version needs its own file there; a missing file is reported as
                    // ERR_NF_IDENTIFIFY.
                    string filePath = Application.StartupPath + @"\bin\" + (icVer) + @"\" + NFCFG.sortingISP;
                    if (!File.Exists(filePath))
                    {
                        errCode = (int)ErrCode.ERR_NF_IDENTIFIFY;
                        b_result = false;
                        return false;
                    }

                    byte[] tdata = new byte[16 * 1024];
                    // SendIsp signals failure with a return above 0; zero or a negative value
                    // continues.
                    if (GalnotoIO.SendIsp(filePath, 16 * 1024, tdata, tdata.Length) > 0)
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] SendIsp()");
                        errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                        b_result = false;
                        return false;
                    }
                    if (b_result)
                    {
                        GalnotoIO.JumpToISPFlow_JumpToIsp(1);
                    }
                    else
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] JumpToISPFlow_JumpToIsp()");
                        errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                        b_result = false;
                        return false;
                    }
                }
            }
            else
                return false;
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [SendSortingISP()]");
            return b_result;
        }
        /// <summary>
        /// Runs the same ROM jump and file send as SendSortingISP, but with NFCFG.mpISPName, no
        /// storage-path check and no jump into the ISP afterwards. StartMPFlow and
        /// GetSortingNumOfCE call it before any other device command.
        /// </summary>
        public bool SendInkDieMPISP()
        {
            bool b_result = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SendInkDieMPISP()]");
            //Jump to Rom of MP-ISP code
            if (!JumpToRomCodeFlow())
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SendInkDieMPISP()]");
                errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            //Send MP-ISP of Ink Die
            if (b_result)
            {
                string filePath = Application.StartupPath + @"\bin\" + (icVer) + @"\" + NFCFG.mpISPName;
                if (!File.Exists(filePath))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "ERR: Ink Die MP-ISP is not existed ");
                    errCode = (int)ErrCode.ERR_NF_IDENTIFIFY;
                    return false;
                }

                if (b_result)
                {
                    byte[] tdata = new byte[16 * 1024];
                    int tdataLen = 0;
                    if (GalnotoIO.SendIsp(filePath, 16 * 1024, tdata, tdataLen) > 0)
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SendIsp()]");
                        errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                        return false;
                    }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [SendInkDieMPISP()]");
            return b_result;
        }
        /// <summary>
        /// Reads vendor info and, when byte 14 is 3 or more, issues up to two jump commands,
        /// pausing one second after each and re-reading byte 14. A value of 2, marked in the code
        /// as BG MP mode, is cleared with ROMFunction_FinishBGBootScan. Returns true at once when
        /// the first read is already below 3. Failures are logged, but errCode is left for the
        /// caller to set.
        /// </summary>
        protected bool JumpToRomCodeFlow()
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [JumpToRomCodeFlow()]");
            bool b_result = true;
            byte[] tData = new byte[512];
            if (!GalnotoIO.ROMFunction_GetDeviceVendorInfo(tData, 1))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] ROMFunction_GetDeviceVendorInfo()");
                return false;
            }
            if (tData[14] >= 3)
            {
                if (!GalnotoIO.JumpToISPFlow_JumpToIsp(0, 5))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] JumpToISPFlow_JumpToIsp()");
                    return false;
                }
                Thread.Sleep(1000);
                //Device Info
                if (!GalnotoIO.ROMFunction_GetDeviceVendorInfo(tData))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] ROMFunction_GetDeviceVendorInfo()");
                    return false;
                }
                if (tData[14] == 2)//In BG MP Mode
                {
                    if (!GalnotoIO.ROMFunction_FinishBGBootScan())
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] ROMFunction_FinishBGBootScan()");
                        return false;
                    }
                }
                // A second jump is tried only if the first one left byte 14 at 3 or more.
                if (tData[14] >= 3)
                {  //jump to burn-isp-rom code
                    if (!GalnotoIO.JumpToISPFlow_JumpToIsp(0, 5))
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] JumpToISPFlow_JumpToIsp()");
                        return false;
                    }
                }
                Thread.Sleep(1000);
                if (!GalnotoIO.ROMFunction_GetDeviceVendorInfo(tData))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] ROMFunction_GetDeviceVendorInfo()");
                    return false;
                }
                // A value still at 3 or more after both jumps fails the flow.
                if (tData[14] >= 3)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [Jump ISP Code Fail! (A1)]");
                    return false;
                }
                if (tData[14] == 2)//In BG MP Mode
                {
                    if (!GalnotoIO.ROMFunction_FinishBGBootScan())
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] ROMFunction_FinishBGBootScan()");
                        return false;
                    }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [JumpToRomCodeFlow()]");
            return b_result;
        }

        #region Sorting Num CE
        /// <summary>
        /// Returns one flag per CE (numOfCE entries, all false at first) marking which CEs to sort.
        /// ONE_CE and MULTI_CE mark every CE and rebuild MPParameters from an empty list, with one
        /// HLF_AddMPParameters call per CE. The single-CE modes keep MPParameters as it is.
        /// MULTI_DOMAIN and unknown modes mark nothing and still return true.
        /// </summary>
        protected bool SetExecCESortingCEIdx(out bool[] isExecCESorting)
        {
            bool b_result = true;
            isExecCESorting = new bool[numOfCE];
            for (byte i = 0; i < isExecCESorting.Length; i++)
            {
                isExecCESorting[i] = false;
            }

            switch (UISetting.ManufactureOption.nfSelectCE)
            {
                //ONE_CE && MULTI_CE
                case (int)FlowMode.ONE_CE:
                case (int)FlowMode.MULTI_CE:
                    MPParameters = new List<MPParameter>();
                    for (byte i = 0; i < isExecCESorting.Length; i++)
                    {
                        HLF_AddMPParameters();
                        isExecCESorting[i] = true;
                    }
                    break;
                //SINGLE_CE_CE0
                case (int)FlowMode.SINGLE_CE_CE0:
                    isExecCESorting[0] = true;
                    break;
                //SINGLE_CE_CE1
                case (int)FlowMode.SINGLE_CE_CE1:
                    // CE1 needs at least two CEs; with fewer, the flag array has no slot 1, so
                    // ERR_NF_CE1_NOT_EXIST is returned.
                    if (numOfCE >= 2)
                    {
                        isExecCESorting[1] = true;
                    }
                    else
                    {
                        errCode = (int)ErrCode.ERR_NF_CE1_NOT_EXIST;
                        return false;
                    }
                    break;
                case (int)FlowMode.MULTI_DOMAIN:
                    break;
                default:
                    break;
            }

            return b_result;
        }
        /// <summary>
        /// Always returns 0.
        /// </summary>
        protected byte GetNumOfValidECU()
        {
            return 0;
        }
        /// <summary>
        /// Sends the MP ISP, reads the flash info and counts usable CEs. A CE counts only when the
        /// first byte of its six-byte identify record is one of the listed values and
        /// IdentifyNandFlash does not return -1. Sets numOfCE, rebuilds physicalCEIdxMap so entry k
        /// holds the physical slot of the k-th identified CE, and returns sortingCEIdx as 0 to
        /// numOfCE-1.
        /// </summary>
        protected bool GetSortingNumOfCE(out byte[] sortingCEIdx)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetSortingNumOfCE]");
            bool b_result = true;
            byte[] tData = new byte[512];
            sortingCEIdx = null;

            //For padding to NF_SORT_ISP
            if (!SendInkDieMPISP())
                return false;
            //Get NandFlash info
            if (!GalnotoIO.IdentifyFlow_GetNandFlashInfo(ref tData))
            {
                errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            // Reset before counting, so every failure below leaves numOfCE at 0.
            numOfCE = 0;

            //Count num of CE
            byte numOfPhysicalCE = 0;
            physicalCEIdxMap = new byte[4];
            for (byte i = 0; i < physicalCEIdxMap.Length; i++)
            {
                // Bits 0 to 3 of byte 1 mark present CEs; for example, 0x05 gives physicalCEIdxMap
                // {0, 2, 0, 0} and numOfPhysicalCE 2. This map only feeds the zero check below,
                // because the identify loop rewrites it.
                if ((tData[1] >> i & 0x01) >= 1)
                {
                    physicalCEIdxMap[numOfPhysicalCE++] = i;
                }
            }
            if (numOfPhysicalCE == 0)
            {
                errCode = (int)ErrCode.ERR_NF_CE0_NOT_EXIST;
                return false;
            }

            // Return NandFlash 0~3 identify data of IndentifyNandFlashDB
            byte strIndex = 5;
            // Identify records start at offset 5 and are six bytes each: CE0 at 5-10, CE1 at
            // 11-16, CE2 at 17-22 and CE3 at 23-28.
            byte[][] byteArrayIndentify = new byte[4][];
            for (int i = 0; i < byteArrayIndentify.Length; i++)
            {
                byteArrayIndentify[i] = new byte[6];
            }
            for (byte i = 0; i < byteArrayIndentify.Length; i++)
            {
                for (byte j = 0; j < byteArrayIndentify[i].Length; j++)
                {
                    byteArrayIndentify[i][j] = tData[strIndex + j];
                }
                strIndex = (byte)(strIndex + 6);
            }

            NandFlashDB.NandFlashCfgManager NFCFGManager = new NandFlashDB.NandFlashCfgManager();
            // The configuration database is rebuilt from the nf folder under the startup path on
            // every call.
            NFCFGManager.BulidDataBase(Application.StartupPath + "\\\\nf");
            //Identify whether NF is supported
            byte[] temp = null;
            byte actualNandNum = 0;
            byte chipNum = 0;
            for (byte i = 0; i < byteArrayIndentify.Length; i++)
            {
                // Clearing slot i does not erase earlier results, because they were written at
                // actualNandNum, which never exceeds i. For example, identified CEs 0 and 2 leave
                // the map as {0, 2, 0, 0}.
                physicalCEIdxMap[i] = 0;//initial
                temp = new byte[byteArrayIndentify[i].Length];
                System.Array.Copy(byteArrayIndentify[i], temp, byteArrayIndentify[i].Length);
                // Only records whose first byte matches one of these values reach the database;
                // all others are skipped and not counted.
                switch (byteArrayIndentify[i][0])
                {
                    case 0x45:
                    case 0x98:
                    case 0x89:
                    case 0xAD:
                    case 0x2C:
                    case 0xEC:
                        {
                            string[] str = new string[2];
                            int capacity = NFCFGManager.IdentifyNandFlash(
                                temp,
                                true,
                                1,
                                1,
                                1,
                                ref str);
                            // A return of -1 means no database match; that CE is left out of
                            // numOfCE and the map, though chipNum still rises.
                            if (capacity == -1)
                            {
                            }
                            else
                            {
                                physicalCEIdxMap[actualNandNum] = i;
                                actualNandNum++;
                                numOfCE++;
                            }
                            chipNum++;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            if (numOfCE == 0)
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [NF_IDENTIFY] [GetSortingNumOfCE]");
                errCode = (int)ErrCode.ERR_NF_IDENTIFIFY;
                return false;
            }
            // Logical indices run from 0 with no gaps, whichever physical slots matched;
            // physicalCEIdxMap maps them back.
            sortingCEIdx = new byte[numOfCE];
            for (byte i = 0; i < sortingCEIdx.Length; i++)
            {
                sortingCEIdx[i] = i;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetSortingNumOfCE]");
            return b_result;
        }

        /// <summary>
        /// Replaces SortingResults.slcBlkStatus with a new list of new entries, copied field by
        /// field from the backup with a fresh pageBitErrCnt array each. Later changes to the
        /// restored list therefore leave the backup unchanged, and the same backup can be restored
        /// again.
        /// </summary>
        protected void RestoreSLCBlkStatus(List<BlkECCStatus> slcBlkStatusOri)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [RestoreSLCBlkStatus()]");
            SortingResults.slcBlkStatus = new List<BlkECCStatus>();
            for (int i = 0; i < slcBlkStatusOri.Count; i++)
            {
                SortingResults.slcBlkStatus.Add(new BlkECCStatus());
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].blkIdx = slcBlkStatusOri[i].blkIdx;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].isValidBlk = slcBlkStatusOri[i].isValidBlk;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].isSystemBlk = slcBlkStatusOri[i].isSystemBlk;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].isBadTLCBlk = slcBlkStatusOri[i].isBadTLCBlk;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].isBlkUsed = slcBlkStatusOri[i].isBlkUsed;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].pageBitErrCnt = new byte[slcBlkStatusOri[i].pageBitErrCnt.Length];
                for (int j = 0; j < SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].pageBitErrCnt.Length; j++)
                {
                    SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].pageBitErrCnt[j] = slcBlkStatusOri[i].pageBitErrCnt[j];
                }
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].maxBitErr = slcBlkStatusOri[i].maxBitErr;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].avgBitErr = slcBlkStatusOri[i].avgBitErr;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].totalBitErr = slcBlkStatusOri[i].totalBitErr;
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [RestoreSLCBlkStatus()]");
        }
        /// <summary>
        /// Deep-copies the SLC block status so the sorting can change it and then be undone with
        /// RestoreSLCBlkStatus. The max, average and total bit error fields are copied as well.
        /// </summary>
        protected void BackupSLCBlkStatus(out List<BlkECCStatus> slcBlkStatusOri)
        {
            // An empty status list gives an empty backup. Each entry's pageBitErrCnt must be
            // non-null, since its length sizes the copy.
            slcBlkStatusOri = new List<BlkECCStatus>();
            for (int i = 0; i < SortingResults.slcBlkStatus.Count; i++)
            {
                slcBlkStatusOri.Add(new BlkECCStatus());
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].blkIdx = SortingResults.slcBlkStatus[i].blkIdx;
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].isValidBlk = SortingResults.slcBlkStatus[i].isValidBlk;
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].isSystemBlk = SortingResults.slcBlkStatus[i].isSystemBlk;
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].isBadTLCBlk = SortingResults.slcBlkStatus[i].isBadTLCBlk;
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].isBlkUsed = SortingResults.slcBlkStatus[i].isBlkUsed;
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].pageBitErrCnt = new byte[SortingResults.slcBlkStatus[i].pageBitErrCnt.Length];
                for (int j = 0; j < slcBlkStatusOri[slcBlkStatusOri.Count - 1].pageBitErrCnt.Length; j++)
                {
                    slcBlkStatusOri[slcBlkStatusOri.Count - 1].pageBitErrCnt[j] = SortingResults.slcBlkStatus[i].pageBitErrCnt[j];
                }
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].maxBitErr = SortingResults.slcBlkStatus[i].maxBitErr;
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].avgBitErr = SortingResults.slcBlkStatus[i].avgBitErr;
                slcBlkStatusOri[slcBlkStatusOri.Count - 1].totalBitErr = SortingResults.slcBlkStatus[i].totalBitErr;
            }
        }
        /// <summary>
        /// Uses the larger of the block-mode and page-mode capacities, with ties going to block
        /// mode, to choose the system block count. It then sets the firmware and ink modes on the
        /// last MPParameters entry, not on a given CE index. When both capacities are 100 or less
        /// it fails with ERR_BAD_BLK_OVER_TH, after numSysBlk has already been set.
        /// </summary>
        protected bool NFModeSelection(int blkModeCapacity, int pageModeCapacity)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [NFModeSelection()]");
            bool b_result = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Info] Block Mode Capacity: " + blkModeCapacity);
            LogSystem.WriteLogFile(portMappingIdx, "[Info] Page Mode Capacity: " + pageModeCapacity);

            int selectedNFOpModeCapacity = 0;
            //Select the higher capacity one in blk-mode and page-mode
            if (blkModeCapacity >= pageModeCapacity)
            {
                selectedNFOpModeCapacity = blkModeCapacity;
            }
            else
            {
                selectedNFOpModeCapacity = pageModeCapacity;
            }

            #region NFCFG SYSBOLK
            // For example, block 20000 and page 18000 select 20000, which is above 15000, so
            // SIXTEEN_BLK; a value of 15000 or less gives EIGHT_BLK.
            if (selectedNFOpModeCapacity <= 15000)
                MPParameters[MPParameters.Count - 1].FTLParameters.numSysBlk = (int)SysBlk.EIGHT_BLK;
            else
                MPParameters[MPParameters.Count - 1].FTLParameters.numSysBlk = (int)SysBlk.SIXTEEN_BLK;
            #endregion

            #region Sorting and Mass Production NF mode detection.
            // Either capacity above 100 is enough to go on; for example, block 90 and page 120
            // pass and select word mode.
            if (blkModeCapacity > 100 || pageModeCapacity > 100)
            {
                switch (UISetting.ManufactureOption.optiOptionIdx)
                {
                    //MP Mode
                    case (byte)FlowMode.MP_OPTI_MODE:
                        {
                            // In MP_OPTI_MODE the sorting op mode is forced to SLC block mode and
                            // the ink mode follows it, whichever capacity is larger.
                            LogSystem.WriteLogFile(portMappingIdx, "[Info] Select NF_OP_SLC_BLK_MODE");
                            SortingResults.sortingNFOpMode = (int)NFOp.BLOCK_MODE_SLC;
                            MPParameters[MPParameters.Count - 1].InkDieExtPages.nfInkMode = (byte)NFOpMode.BLK_MODE_SLC;
                            //Select FW_NF_OP_MODE interleave
                            if (blkModeCapacity >= pageModeCapacity)
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "[Info] Select NF_BLK_MODE");
                                MPParameters[MPParameters.Count - 1].fwNFOpMode = (byte)FWNFOpMode.FW_LOGIC_BLK_MODE;
                            }
                            else
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "Select FW_PAGE_MODE");
                                MPParameters[MPParameters.Count - 1].fwNFOpMode = (byte)FWNFOpMode.FW_LOGIC_WORD_MODE;
                            }
                        }
                        break;
                    default:
                        if (blkModeCapacity >= pageModeCapacity)
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "[Info] Select NF_BLK_MODE");
                            MPParameters[MPParameters.Count - 1].fwNFOpMode = (byte)FWNFOpMode.FW_LOGIC_BLK_MODE;
                        }
                        else
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "[Info] Select FW_PAGE_MODE");
                            MPParameters[MPParameters.Count - 1].fwNFOpMode = (byte)FWNFOpMode.FW_LOGIC_WORD_MODE;
                        }
                        // Outside MP_OPTI_MODE the ink mode changes only when sorting already ran
                        // in an SLC block or page mode; otherwise the entry keeps its previous
                        // value.
                        if (SortingResults.sortingNFOpMode == (byte)NFOp.BLOCK_MODE_SLC ||
                                SortingResults.sortingNFOpMode == (byte)NFOp.PAGE_MODE_SLC)
                        {
                            MPParameters[MPParameters.Count - 1].InkDieExtPages.nfInkMode = (byte)NFOpMode.BLK_MODE_SLC;
                        }
                        break;
                }
            }
            else
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [NFModeSelection]");
                errCode = (int)ErrCode.ERR_BAD_BLK_OVER_TH;
                b_result = false;
            }
            #endregion
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [NFModeSelection()]");
            return b_result;
        }
        //This function is to select which CE to do ECUtest / sorting when NandNum == 2
        protected byte SelectNFCE()
        {
            // CE1 is chosen only in SINGLE_CE_CE1; every other mode, MULTI_CE included, selects
            // CE0.
            byte NFCEIdx = 0;
            switch (UISetting.ManufactureOption.nfSelectCE)
            {
                case (int)FlowMode.ONE_CE:
                    {
                        NFCEIdx = 0;
                        break;
                    }
                case (int)FlowMode.SINGLE_CE_CE0:
                    {
                        NFCEIdx = 0;
                        break;
                    }
                case (int)FlowMode.SINGLE_CE_CE1:
                    {
                        NFCEIdx = 1;
                        break;
                    }
                default:
                    NFCEIdx = 0;
                    break;
            }
            return NFCEIdx;
        }
        protected byte SelectNFCE(int Index)
        {
            // Convert.ToByte throws OverflowException for an index below 0 or above 255.
            byte NFCEIdx = Convert.ToByte(Index);
            return NFCEIdx;
        }
        #endregion
        #region Engineering Setup
        /// <summary>
        /// When the engineering NF setup is enabled, marks configured blocks, pages and ECUs as bad
        /// in SortingResults before classification. Listed blocks get every page flag set and every
        /// page bit-error count forced to 60. Listed pages get the same treatment across all
        /// blocks, and listed ECUs are flagged in both rows of sortingResultECU. Each part has its
        /// own try, so an exception in one shows a message box and the other parts still run.
        /// </summary>
        protected void Engineer_NFSetup()
        {
            if (CommonSetting.Engineer_NFSetup.isEnableNFSetup == true)
            {
                try
                {
                    for (int i = 0; i < CommonSetting.Engineer_NFSetup.delBlkIdxList.Count; i++)
                    {
                        // A block index at or past the array length skips this marking step
                        // instead of indexing out of range.
                        if (CommonSetting.Engineer_NFSetup.delBlkIdxList[i] < SortingResults.sortingResultBlkPage.Length)
                            for (int j = 0; j < SortingResults.sortingResultBlkPage[i].Length; j++)
                            {
                                SortingResults.sortingResultBlkPage[CommonSetting.Engineer_NFSetup.delBlkIdxList[i]][j] = true;
                            }
                        if (CommonSetting.Engineer_NFSetup.delBlkIdxList[i] < SortingResults.slcBlkStatus.Count)
                            for (int j = 0; j < SortingResults.slcBlkStatus[CommonSetting.Engineer_NFSetup.delBlkIdxList[i]].pageBitErrCnt.Length; j++)
                            {
                                SortingResults.slcBlkStatus[CommonSetting.Engineer_NFSetup.delBlkIdxList[i]].pageBitErrCnt[j] = 60;
                            }
                    }
                }
                catch
                {
                    MessageBox.Show("ERR When Setup Bad Block!");
                }
                try
                {
                    for (int i = 0; i < CommonSetting.Engineer_NFSetup.delPageIdxList.Count; i++)
                    {
                        if (CommonSetting.Engineer_NFSetup.delPageIdxList[i] < SortingResults.sortingResultBlkPage[0].Length)
                            for (int j = 0; j < SortingResults.sortingResultBlkPage.Length; j++)
                            {
                                SortingResults.sortingResultBlkPage[j][CommonSetting.Engineer_NFSetup.delPageIdxList[i]] = true;
                            }
                        if (CommonSetting.Engineer_NFSetup.delPageIdxList[i] < SortingResults.slcBlkStatus[0].pageBitErrCnt.Length)
                            for (int j = 0; j < SortingResults.sortingResultBlkPage.Length; j++)
                            {
                                SortingResults.slcBlkStatus[j].pageBitErrCnt[CommonSetting.Engineer_NFSetup.delPageIdxList[i]] = 60;
                            }
                    }
                }
                catch
                {
                    MessageBox.Show("ERR When Setup Bad Page!");
                }
                try
                {
                    for (int i = 0; i < CommonSetting.Engineer_NFSetup.delECUIdxList.Count; i++)
                    {
                        if (CommonSetting.Engineer_NFSetup.delECUIdxList[i] < SortingResults.sortingResultECU[0].Length)
                        {
                            SortingResults.sortingResultECU[0][CommonSetting.Engineer_NFSetup.delECUIdxList[i]] = true;
                            SortingResults.sortingResultECU[1][CommonSetting.Engineer_NFSetup.delECUIdxList[i]] = true;
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("ERR When Setup Bad ECU!");
                }
            }
        }

        #endregion
        #region Disk Capacity
        /// <summary>
        /// Reads vendor info and takes the CE count, the CE0 and CE1 capacities and the total LBA
        /// count from fixed offsets. Byte 14 must equal 3, or the call fails with STATUS_NOT_VALID;
        /// diskLba stays 0 on any failure.
        /// </summary>
        protected bool GetDiskCapacity(out long diskLba)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetDiskCapacity()]");

            bool b_result = true;
            byte[] tData = new byte[512];

            diskLba = 0;

            if (!GalnotoIO.ROMFunction_GetDeviceVendorInfo(tData))
            {
                errCode = (int)ErrCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            if (tData[14] != 3)			//Crash detection for scenario: Send New FW while MP ROM code is currently running at BG
            {
                errCode = (int)ErrCode.STATUS_NOT_VALID;
                return false;
            }
            // When byte 16 is 81 or more, each of bytes 400-403 below 16 counts as one CE, so 0,
            // 1, 255, 255 gives 2. Otherwise the four bytes are summed, so 1, 1, 0, 0 also gives
            // 2.
            if (tData[16] >= 81)
            {
                numOfCE = 0;
                for (int i = 0; i < 4; i++)
                {
                    if (tData[400 + i] >= 0 && tData[400 + i] < 16)
                    {
                        numOfCE++;
                    }
                }
            }
            else
            {
                numOfCE = (byte)(tData[400] + tData[401] + tData[402] + tData[403]);
            }
            byte[] temp = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Each count is four bytes at 410, 414, 418 or 422, stored high byte first and
                // reversed so BitConverter reads it correctly on a little-endian machine.
                System.Array.Copy(tData, 410 + i * 4, temp, 0, 4);
                Array.Reverse(temp);
                if (i < 2)  //Only check the CE0/CE1 capacity. Note: LBA in Block = 512 * 1024/ 2 = 1 MByte 
                {
                    // For example, bytes 00 10 00 00 give 1048576, which is stored as 1048576 / 2
                    // / 1024 = 512. All four counts are still added to diskLba.
                    ceCapacity[i] = (int)(System.BitConverter.ToUInt32(temp, 0) / 2 / 1024);
                }
                diskLba += System.BitConverter.ToUInt32(temp, 0);
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetDiskCapacity()]");
            return b_result;
        }
        #endregion
    }
}
