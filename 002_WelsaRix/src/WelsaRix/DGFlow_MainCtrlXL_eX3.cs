/*
 * Runs one port's NAND sorting from a BackgroundWorker and then lays out blocks from the results.
 * SortingMainFunction sleeps one second per loop, polls the device status at intervals, and acts
 * on each state code. On those states it calls helpers that read pre-test ECU masks, per-block SLC
 * error counts and erase status, send TLC test blocks in batches, and decode their per-page
 * results into SortingResults. SortingResultClassification turns those page flags into block-mode
 * and page-mode deletion lists and capacities, which the fast phases use to drop TLC for SLC.
 * BuildLvlFormatParas later allocates areas through MPParameters and restores the SLC block status
 * it backed up, both on success and on most failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.IO;
using Addon;
using System.Data;
using System.Xml.Serialization;

namespace WelsaRix
{
    public class DGFlow_MainCtrlXL_eX3 : DGFlow_MainCtrlXL
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance of this class rather than one per
        /// instance.
        /// </summary>
        private static object thisLock = new object();

        public DGFlow_MainCtrlXL_eX3()
        {
            // All construction work is delegated to InitialConstructor; this class declares no
            // per-instance fields of its own.
            InitialConstructor();
        }

        #region [Functions-Common]

        /// <summary>
        /// Allocates the flash layout for one logical CE after sorting: initial firmware marks,
        /// boot block, SLC area, TLC dummy block, manufacture-info table and bad-block table. Each
        /// step goes through MPParameters[logicalCEIdx], and the shared blkStatusRemapping table is
        /// passed by ref so every step sees the marks left by the earlier ones. A failing step sets
        /// errCode and returns false. sender must be a BackgroundWorker with progress reporting
        /// enabled, or the first ReportProgress call throws.
        /// </summary>
        public override bool BuildLvlFormatParas(byte logicalCEIdx, object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GenSLCAreaBlk()]");

            // isBuildTLCArea is set true and never changed in this method, so both TLC-area steps
            // below always run and a build that reaches the end returns true.
            bool isBuildTLCArea = true;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            DGFlow_MainCtrlXL.FlowStatus flowStatus = new DGFlow_MainCtrlXL.FlowStatus();
            flowStatus.Message = "Starting Optimizing...";
            // Progress is always reported as 1 percent; only the message in flowStatus carries
            // information for the UI.
            bgWorker.ReportProgress(1, flowStatus);

            List<BlkECCStatus> slcBlkStatusBeforeBuild = new List<BlkECCStatus>();
            // The block status is captured before anything changes it, so the error branches below
            // and the normal exit can hand this copy to RestoreSLCBlkStatus.
            BackupSLCBlkStatus(out slcBlkStatusBeforeBuild);

            List<BlkECCStatus> slcBlkStatusBeforeBuildBackup = new List<BlkECCStatus>();
            BackupSLCBlkStatus(out slcBlkStatusBeforeBuildBackup);

            // A fresh empty list is installed before Build_SLCAreaPageStatus fills it through ref,
            // so entries from an earlier run cannot mix with this build's entries.
            SortingResults.slcBlkStatus = new List<BlkECCStatus>();

            // Attaches SortingResults, which now holds the emptied slcBlkStatus list, to this CE's
            // parameters ahead of every Build_ and Allocate call below.
            MPParameters[logicalCEIdx].SortingResults = SortingResults;

            byte[] eraseCntData = new byte[512];

            #region Build InitialFW Remapping Table

            // Marks blocks for the initial firmware in blkStatusRemapping, which is passed by ref
            // and reused by every later step, using the status captured before the build. A
            // failure here is reported as BAD_BLK_OVER_TH directly, whereas most later steps take
            // their code from GetErrCode.
            if (!MPParameters[logicalCEIdx].Build_InitialFWInkMode(ref MPParameters[logicalCEIdx].ftlNFBlkPageCfg.blkStatusRemapping, slcBlkStatusBeforeBuild))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH]");
                errCode = CommonSetting.ERRCode.BAD_BLK_OVER_TH;
                RestoreSLCBlkStatus(slcBlkStatusBeforeBuild);
                return false;
            }

            #endregion

            #region Build SLC Mode of Initial_FW A-WL CheckSum

            PageStatus borderPage;

            // Produces two things later steps depend on. The first is the per-block SLC status in
            // SortingResults.slcBlkStatus. The second is borderPage, which both AllocateBootBlk
            // and Build_SetupFTLNumOfSLCPage receive. The error code is whatever MPParameters
            // recorded for GetErrCode to return.
            if (!MPParameters[logicalCEIdx].Build_SLCAreaPageStatus(bgWorker, ref SortingResults.slcBlkStatus, out borderPage))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_SLCAreaPageStatus()]");
                errCode = MPParameters[logicalCEIdx].GetErrCode();
                RestoreSLCBlkStatus(slcBlkStatusBeforeBuild);
                return false;
            }
            #endregion


            #region Allocate SLC area Boot blk
            // The boot block is placed using borderPage from the previous step, so this call has
            // to stay after Build_SLCAreaPageStatus.
            if (!MPParameters[logicalCEIdx].AllocateBootBlk(borderPage))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [ALLOCATE_BOOT_BLK_FAIL] [AllocateBootBlk]");
                errCode = MPParameters[logicalCEIdx].GetErrCode();
                RestoreSLCBlkStatus(slcBlkStatusBeforeBuild);
                return false;
            }
            #endregion


            #region Allocate SLC Area Block
            // The SLC page count is configured from borderPage before the SLC area blocks are
            // allocated from it.
            MPParameters[logicalCEIdx].Build_SetupFTLNumOfSLCPage(borderPage);

            // Allocates the SLC area from slcBlkStatus and updates blkStatusRemapping through ref;
            // the error code again comes from GetErrCode.
            if (!MPParameters[logicalCEIdx].Build_AllocateSLCAreaBlk(ref SortingResults.slcBlkStatus, ref MPParameters[logicalCEIdx].ftlNFBlkPageCfg.blkStatusRemapping))
            {
                errCode = MPParameters[logicalCEIdx].GetErrCode();
                return false;
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Info] Check SLC Area Nand Flash Status...");

            // Every block chosen for the SLC area is marked true in blkStatusRemapping through
            // slcRemapTable. As a result, the TLC dummy allocation and the bad-block table built
            // below receive a table that already holds these blocks. The loop needs slcRemapTable
            // to have at least numSlcBlk entries, each a valid index into blkStatusRemapping, or
            // the indexing throws.
            for (int i = 0; i < MPParameters[logicalCEIdx].FTLParameters.numSlcBlk; i++)
            {
                MPParameters[logicalCEIdx].ftlNFBlkPageCfg.blkStatusRemapping[MPParameters[logicalCEIdx].InkDieExtPages.slcRemapTable[i]] = true;
            }
            #endregion

            #region Allocate TLC Area Dummy Block

            if (isBuildTLCArea)
            {
                // The dummy block is allocated with the block type reported by GetRemapBlkType and
                // the same remapping table; no success check is made on this step.
                MPParameters[logicalCEIdx].Build_TLC_AllocateDummyBlk(MPParameters[logicalCEIdx].GetRemapBlkType(), ref MPParameters[logicalCEIdx].ftlNFBlkPageCfg.blkStatusRemapping);
            }
            #endregion

            #region Check SLC area blk pe status
            // Runs Build_CheckSLCBlkPEStatus once the SLC area and the dummy block are in place;
            // no outcome is inspected here.
            MPParameters[logicalCEIdx].Build_CheckSLCBlkPEStatus();
            #endregion


            #region Allocate eFW Info Bad Table Blk
            // A failure to place the manufacture-info table is reported as BAD_BLK_OVER_TH
            // directly rather than through GetErrCode.
            if (!MPParameters[logicalCEIdx].AllocateManufactureInfoTableBlk())
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [AllocateManufactureInfoTable]");
                errCode = CommonSetting.ERRCode.BAD_BLK_OVER_TH;
                RestoreSLCBlkStatus(slcBlkStatusBeforeBuild);
                return (false);
            }
            #endregion

            #region Build Bad Blk Table
            // tlcBlkStart is reset to 0 just before the bad-block table is built, so the table is
            // built with that starting point whatever an earlier run left there.
            MPParameters[logicalCEIdx].FTLParameters.tlcBlkStart = 0;

            if (isBuildTLCArea)
            {
                // The bad-block table is built from the remapping table as marked by all earlier
                // steps; a failure is stored as HARDWARE_ERR.
                if (!MPParameters[logicalCEIdx].Build_BuildBadBlkTable(MPParameters[logicalCEIdx].ftlNFBlkPageCfg.blkStatusRemapping))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_OVER_TH] [Build_BuildBadBlkTable]");
                    errCode = CommonSetting.ERRCode.HARDWARE_ERR;
                    RestoreSLCBlkStatus(slcBlkStatusBeforeBuild);
                    return (false);
                }
            }
            #endregion

            // The SLC status backed up at entry is restored on the success path too, so the build
            // hands the SLC block status back as it found it.
            RestoreSLCBlkStatus(slcBlkStatusBeforeBuild);
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GenSLCAreaBlk()]");
            return isBuildTLCArea;

        }

        /// <summary>
        /// Runs the whole sorting sequence for one port and fills SortingResults. It scans, runs
        /// the pre-test flow, and then loops until the device state machine finishes or fails.
        /// Finally it classifies pages against an ECC threshold. Every error path returns false
        /// with errCode set by this method or by the helper that failed. Cancellation is checked
        /// once before the pre-test flow and then once per loop iteration. sender must be a
        /// BackgroundWorker that allows progress reports.
        /// </summary>
        public override bool SortingMainFunction(object sender)
        {
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SortingMainFunction()]");
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            DGFlow_MainCtrlXL.FlowStatus flowStatus = new DGFlow_MainCtrlXL.FlowStatus();

            #region Parameter decleration
            bool isSortingSuccess = true;

            // pollingWaitCnt counts loop iterations since the last status poll. The poll fires
            // when the count reaches SortingStsCodeMaxCountTH, which starts at 10 and drops to 4
            // once state 170 has been seen.
            byte pollingWaitCnt = 0;
            // The status codes are filled only by SortingFlow_PollingStatus. Codes 2 and 6 drive
            // the stall check below, code 2 selects the switch case, and codes 5 and 6 appear in
            // progress messages.
            byte SortingStsCode2 = 0;
            byte SortingStsCode3 = 0;
            byte SortingStsCode4 = 0;
            byte SortingStsCode5 = 0;
            int SortingStsCode6 = 0;
            bool isFinalFlowDone = false;

            byte SortingStsCodeMaxCountTH = 10;

            SortingResults.ClearParameter();

            // optiOptionIdx 1 starts the run in SLC mode and any other value in TLC mode.
            // GetPreTestResult, FastSortingPhase2 and FastSortingPhase3, the TASK_STATE_ERR case
            // and the final capacity check can all overwrite this choice later.
            if (UISetting.ManufactureOption.optiOptionIdx == 1)
            {
                SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
            }
            else
            {
                SortingResults.sortingNFOpMode = UICommVar.SORT_TLC_MODE;
            }

            #endregion

            // This method sets no errCode of its own when ScanBC or StartingPreTestFlow fails; it
            // only returns false.
            if (!ScanBC(bgWorker))
            {
                return (false);
            }

            #region precheck

            byte[] sortingObj = new byte[512];
                        
            if (bgWorker.CancellationPending == true)
            {
                errCode = CommonSetting.ERRCode.USER_ABORT;
                return (false);
            }

            if (!StartingPreTestFlow(sender))
            {
                return false;
            }

            #endregion

            #region Main Sorting

            int sortingSLCMaxCapacity = 0;

            int tlcMaxCapacity = 0;
            int sortingLastStsCode2 = -1;
            int sortingLastStsCode6 = -1;
            int sortingLastPositionCnt = 0; //當上一次目標Sorting Block table的起始位置重複次數超過30次後，中斷Sorting
            // Every block starts as a TLC test candidate. GetSLCCapacityAndSetSortingTable and
            // FastSortingPhase2 later clear entries. SendSortingBlkTableIdx and SetSRBlkPageState
            // both walk this same table, so the blocks sent and the results decoded stay in step.
            bool[] sortingTestBlkTable = new bool[NFCFG.blkNumPerDie];  //目前需要Sorting的Block Table
            for (int i = 0; i < sortingTestBlkTable.Length; i++)
            {
                sortingTestBlkTable[i] = true;
            }

            int sortingTestBlkTableIdx = 0; //目標Sorting Block table的起始位置
            int sortingGetResultBlkIdx = 0; //目前取得Sorting結果的最後一個Block Idx
            byte fastSortingStage2BlkMax = 0;
            bool isSortingTestDone = false;
            // Sets how many blocks go into one batch. The result buffer read by SetSRBlkPageState
            // is 1024 bytes with six page flags per byte, so each block needs SortingTableByteStep
            // bytes. For example, with 256 pages per block the step is 43 and a batch holds 1024 /
            // 43 = 23 blocks.
            fastSortingStage2BlkMax = (byte)(1024 / SortingTableByteStep());

            bool isFastSortingPhase2Done = false;
            bool isFastSortingPhase3Done = false;

            bool[,] isPreTestEvenOddBlkErr;

            do
            {
                // Each iteration waits one second, so the counters below count roughly in seconds.
                // A poll happens every 10 iterations, later every 4, and the stall limit is about
                // 32 iterations.
                System.Threading.Thread.Sleep(1000);

                #region UI and Time out
                if (bgWorker.CancellationPending == true)
                {
                    errCode = CommonSetting.ERRCode.USER_ABORT;
                    return (false);
                }

                // The stall check runs every iteration, but the codes change only on a poll. Once
                // SortingStsCode2 and SortingStsCode6 stop changing, the counter goes 0, 1, … 31
                // on successive iterations, and the next equal iteration fails with NF_OP_TIMEOUT.
                // So about 32 seconds with the same state and block ends the run, which is roughly
                // three polls without progress at the 10-iteration rate.
                if ((sortingLastStsCode2 == SortingStsCode2) && (sortingLastStsCode6 == SortingStsCode6))
                {
                    if (sortingLastPositionCnt > 30)
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "ERR: NF_OP_TIMEOUT");
                        errCode = CommonSetting.ERRCode.NF_OP_TIMEOUT;
                        return (false);
                    }
                    else
                    {
                        sortingLastPositionCnt++;
                    }
                }
                else
                {
                    sortingLastStsCode2 = SortingStsCode2;
                    sortingLastStsCode6 = SortingStsCode6;
                    sortingLastPositionCnt = 0;
                }
                #endregion

                // Reading Status
                if (pollingWaitCnt >= SortingStsCodeMaxCountTH)
                {
                    // The counter is reset before polling, and the increment at the end of this
                    // iteration counts toward the next poll. So the next poll comes exactly
                    // SortingStsCodeMaxCountTH iterations later: with 10, polls land on iterations
                    // 11, 21, 31 and so on.
                    pollingWaitCnt = 0;

                    // A failed poll ends the run at once; the five status bytes are only used
                    // after this returns true.
                    if (!GalnotoIO.SortingFlow_PollingStatus(out SortingStsCode2, out SortingStsCode3, out SortingStsCode4, out SortingStsCode5, out SortingStsCode6))
                    {
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        LogSystem.WriteLogFile(portMappingIdx, "ERR: DEVICE_NOT_RESPONSE");
                        return false;
                    }
                    switch (SortingStsCode2)
                    {
                        case UICommVar.TASK_STATE_BC:
                            // While the pre-test is still running only the progress text changes;
                            // the message is sent after the switch.
                            LogSystem.WriteLogFile(portMappingIdx, "[Info ] [Pre-Testing  Physical Plane:" + SortingStsCode5 + " Block:" + SortingStsCode6 + "]");
                            flowStatus.Message = "Pre-Testing \nPhysical Plane:" + SortingStsCode5 + " Block:" + SortingStsCode6;
                            break;

                        case UICommVar.TASK_STATE_SORTING_1: //Execute Sorting-1
                            // The pre-test has finished, and this case runs the whole SLC phase
                            // before the loop polls again. It reads the erase status and the
                            // pre-test ECU result, reads SLC ECC for each block, and reads the
                            // erase status again. Then it computes the SLC capacity that later TLC
                            // checks are measured against.
                            LogSystem.WriteLogFile(portMappingIdx, "[Info] [FINISHED_PRE_TEST  Physical Plane:" + SortingStsCode5 + " Block:" + SortingStsCode6 + "]");

                            #region Finished Pre-test
                            isPreTestEvenOddBlkErr = new bool[2, 2];
                            // Sorting_FinishedPretest reads the erase status and the pre-test
                            // result. The pre-test result also sets sortingNFOpMode and the
                            // even/odd error flags used to skip reading some blocks.
                            if (!Sorting_FinishedPretest(out isPreTestEvenOddBlkErr, ref sortingTestBlkTable))
                            {
                                return false;
                            }
                            #endregion

                            if (!Sorting_StartSLCModeSorting(bgWorker, isPreTestEvenOddBlkErr))
                            {
                                return (false);
                            }

                            // The erase status is read again after the SLC reads. GetNFPEStatus
                            // only ever sets entries of sortingResultBlkEraseStatus to true, so
                            // blocks flagged by either read stay flagged.
                            if (!GetNFPEStatus(sortingTestBlkTable))
                            {
                                return (false);
                            }

                            // Pages are classified from the SLC error counts, and the best
                            // capacity becomes the baseline. FastSortingPhase2, FastSortingPhase3
                            // and the final TLC-versus-SLC decision all compare against it. From
                            // speed level 1 this call also removes blocks from
                            // sortingTestBlkTable.
                            sortingSLCMaxCapacity = GetSLCCapacityAndSetSortingTable(ref sortingTestBlkTable);


                            // When the mode is SLC at this point, from optiOptionIdx 1 or from the
                            // pre-test result, no TLC sorting is started and the loop ends after
                            // this iteration.
                            if (Sorting_IsForcedSLCMode())
                            {
                                isFinalFlowDone = true;
                                break;
                            }

                            // Otherwise the device is told to start main sorting in the current
                            // mode, and the first batch of block indexes is sent from the start of
                            // the table.
                            if (!GalnotoIO.SortingFlow_StartMainSorting(SortingResults.sortingNFOpMode))
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE]");
                                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                                return (false);
                            }

                            #region Send Sorting Block table index
                            // Both cursors are reset, so the first batch is sent from block 0 and
                            // its results are decoded from block 0.
                            sortingTestBlkTableIdx = 0;
                            sortingGetResultBlkIdx = 0;

                            if (!SendSortingBlkTableIdx(sortingTestBlkTable, ref sortingGetResultBlkIdx, ref sortingTestBlkTableIdx, fastSortingStage2BlkMax, ref isSortingTestDone))
                            {
                                return (false);
                            }
                            #endregion
                            break;

                        case UICommVar.TASK_STATE_SORTING_2: //Excute Sorting-2
                            LogSystem.WriteLogFile(portMappingIdx, "[Info ] [Sorting-2  Physical Plane:" + SortingStsCode5 + " Block:" + SortingStsCode6 + "]");
                            // Sorting-2 progress is reported right away and then again after the
                            // switch, with the same message.
                            flowStatus.Message = "Sorting-2  Physical Plane: " + SortingStsCode5 + " Block: " + SortingStsCode6;
                            bgWorker.ReportProgress(1, flowStatus);
                            break;

                        case 170:
                            // When the polled state is 170, the batch sent last is decoded, the
                            // fast checks may end TLC sorting, and the next batch is sent. From
                            // here on the poll interval drops from 10 to 4 iterations.
                            SortingStsCodeMaxCountTH = 4;

                            // sortingGetResultBlkIdx still holds the first table index of the
                            // batch sent last, so the results are decoded onto the same blocks
                            // that were sent. It has to be read before SendSortingBlkTableIdx
                            // below moves it.
                            if (!SetSRBlkPageState(sortingTestBlkTable, sortingGetResultBlkIdx, fastSortingStage2BlkMax))
                            {
                                return (false);
                            }

                            // Phase 2 runs once, on the first result read whose start index
                            // reaches a third of the table; for 1000 blocks that is index 333 or
                            // more. Its result replaces isSortingTestDone. It may clear one block
                            // parity from the table. That stays consistent because the batch just
                            // decoded was handled above, and the next send and the next decode
                            // both use the changed table.
                            if (!isFastSortingPhase2Done && sortingGetResultBlkIdx >= sortingTestBlkTable.Length / 3)
                            {
                                isSortingTestDone = FastSortingPhase2(sortingGetResultBlkIdx, ref sortingTestBlkTable, sortingSLCMaxCapacity, 3);
                                isFastSortingPhase2Done = true;
                            }

                            // Phase 3 runs once, at half the table (500 of 1000 blocks), unless
                            // sorting is already finished. FastSortingPhase3 returns true on every
                            // path, so completion here depends on whether it switched
                            // sortingNFOpMode to SLC. Otherwise it only tells the device block or
                            // page mode and sorting goes on.
                            if (!isSortingTestDone && !isFastSortingPhase3Done && sortingGetResultBlkIdx >= sortingTestBlkTable.Length / 2)
                            {
                                if (FastSortingPhase3(sortingGetResultBlkIdx, sortingSLCMaxCapacity, 2) && SortingResults.sortingNFOpMode == UICommVar.SORT_SLC_MODE)
                                {
                                    isSortingTestDone = true;
                                }
                                isFastSortingPhase3Done = true;
                            }

                            // When the previous send reached the end of the table,
                            // isSortingTestDone is already true. This read of the last batch then
                            // finishes the run: the erase status is refreshed and the loop exits
                            // after this iteration.
                            if (!isSortingTestDone)
                            {
                                if (!SendSortingBlkTableIdx(sortingTestBlkTable, ref sortingGetResultBlkIdx, ref sortingTestBlkTableIdx, fastSortingStage2BlkMax, ref isSortingTestDone))
                                {
                                    return (false);
                                }
                            }
                            else
                            {
                                if (!GetNFPEStatus(sortingTestBlkTable))
                                {
                                    return (false);
                                }
                                LogSystem.WriteLogFile(portMappingIdx, "[Info ] [Sorting-2 Done!]");
                                isFinalFlowDone = true;
                            }
                            break;

                        case UICommVar.TASK_STATE_ERR:
                            // A device error in TLC mode is not fatal: the mode falls back to SLC
                            // and the loop keeps polling. The same error in SLC mode ends the run
                            // with NF_OP_TIMEOUT.
                            if (SortingResults.sortingNFOpMode == UICommVar.SORT_TLC_MODE)
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [TLC BLK ERR_NF_OP_TIMEOUT]");
                                SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                            }
                            else
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [SLC BLK ERR_NF_OP_TIMEOUT]");
                                errCode = CommonSetting.ERRCode.NF_OP_TIMEOUT;
                                return (false);
                            }
                            break;

                        default:
                            break;
                    }
                }
                // Progress is reported on every iteration with the last message set, even when no
                // poll happened, so the UI may receive the same text many times.
                bgWorker.ReportProgress(1, flowStatus);
                pollingWaitCnt++;

                // isSortingSuccess is never set false inside the loop, so the loop ends only
                // through isFinalFlowDone or one of the early returns.
                if (isFinalFlowDone || !isSortingSuccess)
                {
                    break;
                }

            } while (true);
            #endregion

            #region Sorting Result Classification
            if (isSortingSuccess)
            {
                // eccTH is the smaller of the user ECC limit and the sorting setting's maximum. A
                // limit of 40 with a maximum of 50 gives 40, and equal values give the maximum.
                byte eccTH = 0;                

                if (UISetting.ManufactureOption.eccLimit < UISetting.SortingSetting.ST19NM_TLC.sortingECCMaxValue)
                {
                    eccTH = UISetting.ManufactureOption.eccLimit;
                }
                else
                {
                    eccTH = UISetting.SortingSetting.ST19NM_TLC.sortingECCMaxValue;
                }

                // In TLC-capable runs the final check compares the best TLC capacity, block or
                // page mode, with the SLC baseline from the first phase. The classification call
                // also refreshes the deletion lists in SortingResults.
                if (UISetting.ManufactureOption.optiOptionIdx != 1)
                {
                    int tlcBlkModeCapacity = 0;
                    int tlcPageModeCapacity = 0;
                    SortingResultClassification(false, out tlcBlkModeCapacity, out tlcPageModeCapacity, out SortingResults.blkModeDelBlk, out SortingResults.blkModeDelBlkCnt, out SortingResults.pageModeDelBlk, out SortingResults.pageModeDelBlkCnt, out SortingResults.pageModeDelPage, out SortingResults.pageModeDelPageCnt);

                    LogSystem.WriteLogFile(portMappingIdx, "tlcBlkModeCapacity: " + tlcBlkModeCapacity);
                    LogSystem.WriteLogFile(portMappingIdx, "tlcPageModeCapacity: " + tlcPageModeCapacity);

                    if (tlcBlkModeCapacity < tlcPageModeCapacity)
                    {
                        tlcMaxCapacity = tlcPageModeCapacity;
                    }
                    else
                    {
                        tlcMaxCapacity = tlcBlkModeCapacity;
                    }

                    // Checking TLC Valid Good Block 是否 小於 SLC Valid Good Block => Force SLC Mode
                    if (tlcMaxCapacity <= sortingSLCMaxCapacity)
                    {
                        // TLC is kept only when it is strictly larger than SLC, so an equal
                        // capacity also falls back to SLC. The page flags are then rebuilt from
                        // SLC error counts. Every page is first marked failing, so pages past
                        // slcPageNumPerBlk stay excluded. Each SLC page is then marked failing
                        // only when its count is above eccTH: with eccTH 40, a count of 41 fails
                        // and 40 passes.
                        SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                        for (int i = 0; i < NFCFG.blkNumPerDie; i++)
                        {
                            for (int j = 0; j < NFCFG.normalPageNumPerBlk; j++)
                            {
                                SortingResults.sortingResultBlkPage[i][j] = true;
                            }
                        }

                        for (int i = 0; i < NFCFG.blkNumPerDie; i++)
                        {
                            for (int j = 0; j < NFCFG.slcPageNumPerBlk; j++)
                            {
                                if (SortingResults.slcBlkStatus[i].pageBitErrCnt[j] > eccTH)
                                {
                                    SortingResults.sortingResultBlkPage[i][j] = true;
                                }
                                else
                                {
                                    SortingResults.sortingResultBlkPage[i][j] = false;
                                }
                            }
                        }
                    }

                }
                else if (UISetting.ManufactureOption.optiOptionIdx == 1)
                {
                    // SLC-only runs use the same per-page rule. Pages past the SLC range keep the
                    // true flags set earlier by GetSLCCapacityAndSetSortingTable.
                    for (int i = 0; i < NFCFG.blkNumPerDie; i++)
                    {
                        for (int j = 0; j < NFCFG.slcPageNumPerBlk; j++)
                        {
                            if (SortingResults.slcBlkStatus[i].pageBitErrCnt[j] > eccTH)
                            {
                                SortingResults.sortingResultBlkPage[i][j] = true;
                            }
                            else
                            {
                                SortingResults.sortingResultBlkPage[i][j] = false;
                            }
                        }
                    }
                }
            }

            #endregion

            LogSystem.WriteLogFile(portMappingIdx, "[Done] [SortingMainFunction()]");
            // Every failure returned false earlier, so reaching this line means the run finished
            // and SortingResults holds the final mode and page flags.
            return isSortingSuccess;
        }
        #endregion

        #region [Functions-Sub]

        private bool FastSortingPhase2(int sortingGetResultBlkIdx, ref bool[] sortingTestBlkTable, int sortingSLCMaxCapacity, byte phase2BlkTH)
        {
            // Runs an early check on the TLC results decoded so far, for blocks below
            // sortingGetResultBlkIdx. A true result tells the caller to stop TLC sorting, and
            // every true return also sets sortingNFOpMode to SLC. False means continue, possibly
            // with one block parity removed from sortingTestBlkTable. Below speed level 2 it does
            // nothing and returns false.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] FastSortingPhase2()");

            // Stays false; only the early returns report true.
            bool isCheckTLCKeepOn = false;

            // 配合 10 nm 新增 phase 機制
            if (CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC >= UICommVar.SORT_SPEED_LVL_2)
            {
                // Index 0 counts even block numbers and index 1 odd ones.
                int[] blkErrCnt = new int[2];

                Array.Clear(blkErrCnt, 0, blkErrCnt.Length);
                LogSystem.WriteLogFile(portMappingIdx, "Fast Sorting Phase 2 Function Start");

                int pageErrCnt = 0;
                for (int blkIdx = 0; blkIdx < sortingGetResultBlkIdx; blkIdx++)
                {
                    pageErrCnt = 0;
                    for (int pageIdx = 0; pageIdx < SortingResults.sortingResultBlkPage[blkIdx].Length; pageIdx++)
                    {
                        if (SortingResults.sortingResultBlkPage[blkIdx][pageIdx])
                        {
                            pageErrCnt++;
                        }
                    }
                    // A block counts as broken when at most 50 of its pages pass; with 256 flags
                    // per block, 206 or more failing pages qualify.
                    if (pageErrCnt >= SortingResults.sortingResultBlkPage[blkIdx].Length - 50)
                    {
                        blkErrCnt[blkIdx % 2]++;
                    }
                }

                LogSystem.WriteLogFile(portMappingIdx, "blkErrCnt Even" + blkErrCnt[0]);
                LogSystem.WriteLogFile(portMappingIdx, "blkErrCnt Odd" + blkErrCnt[1]);
                // If broken blocks make up at least 80 percent of those checked, TLC is dropped;
                // with 300 blocks decoded, 240 broken blocks are enough.
                if ((blkErrCnt[0] + blkErrCnt[1]) >= (sortingGetResultBlkIdx * 0.8))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "Cancle TLC Sorting");
                    SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                    return (true);
                }
                else
                {
                    // Otherwise one parity alone can be written off. The limit is 90 percent of
                    // half the checked blocks, halved in integer arithmetic, so 301 blocks give
                    // 150 × 0.9 = 135. When both parities qualify, the even check comes first and
                    // only even blocks are removed.
                    if (blkErrCnt[0] >= ((sortingGetResultBlkIdx / 2) * 0.9) || blkErrCnt[1] >= ((sortingGetResultBlkIdx / 2) * 0.9))
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "Even or Odd TLC Block Broken");
                        byte evenOrOdd;
                        if (blkErrCnt[0] >= ((sortingGetResultBlkIdx / 2) * 0.9))
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "Even Block Broken");
                            evenOrOdd = 0;
                        }
                        else
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "Odd Block Broken");
                            evenOrOdd = 1;
                        }
                        // Blocks of the broken parity are cleared across the whole table,
                        // including blocks already sorted. Later batches skip them, and results
                        // map onto the remaining blocks in the same order.
                        for (int i = 0; i < sortingTestBlkTable.Length; i++)
                        {
                            if (i % 2 == evenOrOdd)
                            {
                                sortingTestBlkTable[i] = false;
                            }
                        }
                    }
                    else
                    {
                        int tlcBlkModeCapacity, tlcPageModeCapacity;
                        // When no parity is broken, capacity is recomputed from the current page
                        // flags. Blocks not yet sorted still carry the all-true flags set by
                        // Sorting_IsForcedSLCMode, so they count as fully failing.
                        SortingResultClassification(false, out tlcBlkModeCapacity, out tlcPageModeCapacity, out SortingResults.blkModeDelBlk, out SortingResults.blkModeDelBlkCnt, out SortingResults.pageModeDelBlk, out SortingResults.pageModeDelBlkCnt, out SortingResults.pageModeDelPage, out SortingResults.pageModeDelPageCnt);
                        LogSystem.WriteLogFile(portMappingIdx, "tlcBlkModeCapacity: " + tlcBlkModeCapacity);
                        LogSystem.WriteLogFile(portMappingIdx, "tlcPageModeCapacity: " + tlcPageModeCapacity);

                        int slcCheckCapacity;
                        // In page mode, 140 or more deleted pages end TLC at once, before the
                        // capacity check.
                        if (tlcBlkModeCapacity < tlcPageModeCapacity)
                        {
                            slcCheckCapacity = tlcPageModeCapacity;

                            if (SortingResults.pageModeDelPageCnt >= 140)
                            {
                                LogSystem.WriteLogFile(portMappingIdx, "TLC Page Delete Over TH TLC Del Page:" + SortingResults.pageModeDelPageCnt);
                                SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                                return true;
                            }
                        }
                        else
                        {
                            slcCheckCapacity = tlcBlkModeCapacity;
                        }
                        // TLC is dropped when its best capacity is no more than 1.2 times the SLC
                        // baseline divided by phase2BlkTH. The caller passes 3, so a baseline of
                        // 1000 gives a limit of 400: a TLC capacity of 400 stops sorting and 401
                        // goes on.
                        if (slcCheckCapacity <= ((sortingSLCMaxCapacity * 1.2) / phase2BlkTH))
                        {
                            LogSystem.WriteLogFile(portMappingIdx, "TLC Capacity too less");
                            SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                            return (true);
                        }
                    }
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done] FastSortingPhase2()");
            return isCheckTLCKeepOn;
        }

        private bool FastSortingPhase3(int sortingGetResultBlkIdx, int sortingSLCMaxCapacity, byte phase3BlkTH)
        {

            // Runs a second early check at half the table, active from speed level 3. It either
            // switches to SLC, with a page-deletion limit of 125 and a capacity factor of 1.1, or
            // tells the device to continue in block or page mode. Every path returns true, so the
            // caller learns the outcome from sortingNFOpMode.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] FastSortingPhase3()");
            bool isSortingSuccess = true;

            if (CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC >= UICommVar.SORT_SPEED_LVL_3)
            {
                LogSystem.WriteLogFile(portMappingIdx, "Fast Sorting Phase 3 Function Start");
                int tlcBlkModeCapacity, tlcPageModeCapacity;
                SortingResultClassification(false, out tlcBlkModeCapacity, out tlcPageModeCapacity, out SortingResults.blkModeDelBlk, out SortingResults.blkModeDelBlkCnt, out SortingResults.pageModeDelBlk, out SortingResults.pageModeDelBlkCnt, out SortingResults.pageModeDelPage, out SortingResults.pageModeDelPageCnt);

                LogSystem.WriteLogFile(portMappingIdx, "Block Mode Capacity: " + tlcBlkModeCapacity);
                LogSystem.WriteLogFile(portMappingIdx, "Page Mode Capacity: " + tlcPageModeCapacity);

            
                int slcCheckCapacity;

                if (tlcBlkModeCapacity < tlcPageModeCapacity)
                {
                    slcCheckCapacity = tlcPageModeCapacity;

                    if (SortingResults.pageModeDelPageCnt >= 125)
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "TLC Page Delete Over TH TLC Del Page:" + SortingResults.pageModeDelPageCnt);
                        SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                        return true;
                    }
                }
                else
                {
                    slcCheckCapacity = tlcBlkModeCapacity;
                }

                // The caller passes 2, so a baseline of 1000 gives 1000 × 1.1 / 2 = 550, and a TLC
                // capacity of 550 or less falls back to SLC.
                if (slcCheckCapacity <= ((sortingSLCMaxCapacity * 1.1) / phase3BlkTH))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "TLC Capacity too less");
                    SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                    return (true);
                }

                // Block mode is chosen only when it beats page mode by at least 5 percent: with
                // page capacity 1000, a block capacity of 1050 selects block mode and 1049 selects
                // page mode.
                if (tlcBlkModeCapacity >= (tlcPageModeCapacity + (tlcPageModeCapacity * 0.05)))
                {
                    LogSystem.WriteLogFile(portMappingIdx, "Confirm Block Mode");
                    GalnotoIO.SortingFlow_SetSortingBPMode(UICommVar.SORT_BP_MODE_BLOCK);
                }
                else
                {
                    LogSystem.WriteLogFile(portMappingIdx, "Confirm Page Mode");
                    // Repeats the 125-page limit for the case where block capacity was at least
                    // page capacity, so the first check was skipped, but less than 5 percent
                    // higher.
                    if (SortingResults.pageModeDelPageCnt >= 125)
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "TLC Page Delete Over TH TLC Del Page:" + SortingResults.pageModeDelPageCnt);
                        SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                        return true;
                    }
                    GalnotoIO.SortingFlow_SetSortingBPMode(UICommVar.SORT_BP_MODE_PAGE);
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done] FastSortingPhase3()");
            return (isSortingSuccess);
        }

        #region Pre-test functions
        public bool GetPreTestResult(out bool[,] isPreTestEvenOddBlkErr)
        {
            // Reads the 512-byte pre-test report and turns it into the ECU map and the starting
            // mode. Bytes 0–3 hold the read ECU mask, bytes 4–7 the write ECU mask, and bytes
            // 300–303 the four even/odd error flags. It sets sortingNFOpMode to SLC or TLC, fills
            // sortingResultECU, and sends the chosen mask back with SortingFlow_SetECUMap. The out
            // array is assigned before any return.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetPreTestResult()]");
            bool isStartSorting = true;
            byte[] readECUSwRawData = new byte[4];
            byte[] writeECUSwRawData = new byte[4];
            byte[] preTestECUInfo = new byte[512];

            isPreTestEvenOddBlkErr = new bool[2, 2];

            if (!GalnotoIO.SortingFlow_GetPreTestResult(out preTestECUInfo))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return (false);
            }

            readECUSwRawData[0] = preTestECUInfo[0];
            readECUSwRawData[1] = preTestECUInfo[1];
            readECUSwRawData[2] = preTestECUInfo[2];
            readECUSwRawData[3] = preTestECUInfo[3];

            writeECUSwRawData[0] = preTestECUInfo[4];
            writeECUSwRawData[1] = preTestECUInfo[5];
            writeECUSwRawData[2] = preTestECUInfo[6];
            writeECUSwRawData[3] = preTestECUInfo[7];

            // Only a byte value of exactly 1 sets a flag. Bytes 300, 301, 302 and 303 fill [0,0],
            // [0,1], [1,0] and [1,1] in that order.
            if (preTestECUInfo[300] == 1)
            {
                isPreTestEvenOddBlkErr[0, 0] = true;
            }
            else
            {
                isPreTestEvenOddBlkErr[0, 0] = false;
            }

            if (preTestECUInfo[301] == 1)
            {
                isPreTestEvenOddBlkErr[0, 1] = true;
            }
            else
            {
                isPreTestEvenOddBlkErr[0, 1] = false;
            }

            if (preTestECUInfo[302] == 1)
            {
                isPreTestEvenOddBlkErr[1, 0] = true;
            }
            else
            {
                isPreTestEvenOddBlkErr[1, 0] = false;
            }

            if (preTestECUInfo[303] == 1)
            {
                isPreTestEvenOddBlkErr[1, 1] = true;
            }
            else
            {
                isPreTestEvenOddBlkErr[1, 1] = false;
            }

            // Counts the set bits across the four read bytes; for example 0x0F, 0x00, 0x01, 0x00
            // gives 5.
            byte readECUVaildCnt = 0;
            byte i;
            for (i = 0; i < 4; i++)
            {
                byte j;
                for (j = 0; j < 8; j++)
                {
                    if ((readECUSwRawData[i] & (1 << j)) > 0)
                    {
                        readECUVaildCnt++;
                    }
                }
            }

            byte writeECUVaildCnt = 0;
            for (i = 0; i < 4; i++)
            {
                byte j;
                for (j = 0; j < 8; j++)
                {
                    if ((writeECUSwRawData[i] & (1 << j)) > 0)
                    {
                        writeECUVaildCnt++;
                    }
                }
            }

            List<byte> ecuSwRaw = new List<byte>();

            ecuSwRaw.Add(0);
            ecuSwRaw.Add(0);
            ecuSwRaw.Add(0);
            ecuSwRaw.Add(0);

            // With optiOptionIdx 1 the write count is zeroed. Once the read count passes the check
            // below, 0 × 3 is always smaller, so the SLC branch is taken.
            if (UISetting.ManufactureOption.optiOptionIdx == 1)
            {
                writeECUVaildCnt = 0;
            }

            try
            {
                // Fewer than four usable read ECUs fail the whole run as BAD_BLK_OVER_TH.
                if (readECUVaildCnt < 4)
                {
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [SLC BLOCK Gets NO VALID ECU IDX.]");
                    LogSystem.WriteLogFile(portMappingIdx, "[ERR] [BAD_BLK_TOO_MUCH_PRETEST]");
                    errCode = CommonSetting.ERRCode.BAD_BLK_OVER_TH;
                    return (false);
                }

                // 12 read ECUs and 3 write ECUs give 9 < 12, so only the read mask is used and the
                // mode becomes SLC. With 4 write ECUs the product is 12, which is not smaller, so
                // TLC is kept.
                if (writeECUVaildCnt * 3 < readECUVaildCnt)   //暫時性TLC ECU的最大ECU要是SLC的1/3
                {
                    LogSystem.WriteLogFile(portMappingIdx, "TLC BLOCK Gets NO VALID ECU IDX.");
                    LogSystem.WriteLogFile(portMappingIdx, "TLC BAD_BLK_TOO_MUCH_PRETEST");
                    for (i = 0; i < 4; i++)
                    {
                        ecuSwRaw[i] = readECUSwRawData[i];
                    }
                    SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
                }
                else
                {
                    for (i = 0; i < 4; i++)
                    {
                        byte j;
                        for (j = 0; j < 8; j++)
                        {
                            // A bit is added only when both masks have it set, so each byte ends
                            // up as readECUSwRawData[i] & writeECUSwRawData[i]; for example 0b1011
                            // and 0b0110 give 0b0010.
                            if ((readECUSwRawData[i] & (1 << j)) == (writeECUSwRawData[i] & (1 << j)))
                            {
                                ecuSwRaw[i] = (byte)(ecuSwRaw[i] + (writeECUSwRawData[i] & (1 << j)));
                            }
                        }
                    }
                    SortingResults.sortingNFOpMode = UICommVar.SORT_TLC_MODE;
                }
            }
            catch (Exception ce)
            {
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] [GetPreTestResult()-A]");
                return (false);
            }

            if (NFCFG.phyPlaneCountPerDie == 1)
            {           
                // Single-plane parts reuse the first plane's two bytes for the second pair, so the
                // four-byte map sent to the device is complete.
                ecuSwRaw[2] = ecuSwRaw[0];
                ecuSwRaw[3] = ecuSwRaw[1];
            }

            try
            {
                // Each plane uses two bytes: byte 2p covers ECUs 0–7 and byte 2p+1 covers ECUs
                // 8–15. A set bit becomes false in sortingResultECU, which the classification
                // counts as an available ECU; a clear bit becomes true.
                for (byte i2 = 0; i2 < NFCFG.phyPlaneCountPerDie; i2++)
                {
                    for (byte j2 = 0; j2 < 8; j2++)
                    {
                        if ((ecuSwRaw[i2 * 2] & (1 << j2)) > 0)
                        {
                            SortingResults.sortingResultECU[i2][j2] = false;
                        }
                        else
                        {
                            SortingResults.sortingResultECU[i2][j2] = true;
                        }
                        if ((ecuSwRaw[1 + i2 * 2] & (1 << j2)) > 0)
                        {
                            SortingResults.sortingResultECU[i2][j2 + 8] = false;
                        }
                        else
                        {
                            SortingResults.sortingResultECU[i2][j2 + 8] = true;
                        }
                    }
                }
            }
            catch (Exception ce)
            {
                // Index errors, such as a sortingResultECU with fewer rows than
                // phyPlaneCountPerDie, are reported as DEVICE_NOT_RESPONSE.
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] [GetPreTestResult()-B]");
                return (false);
            }


            // The merged mask goes back to the device only after sortingResultECU has been filled
            // from it.
            if (!GalnotoIO.SortingFlow_SetECUMap(ecuSwRaw))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return (false);
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done] [GetPreTestResult()]");
            return isStartSorting;
        }

        private bool Sorting_StartSLCModeSorting(object sender, bool[,] isPreTestEvenOddBlkErr)
        {
            // Reads per-page SLC bit error counts for every block and appends one BlkECCStatus per
            // block to slcBlkStatus. Later code reads slcBlkStatus[i] as block i, which holds only
            // if the list is empty when this method starts. Blocks whose pre-test group is flagged
            // are not read unless speed level 0 is set; instead all their pages get the constant
            // count 60.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [StartSLCModeSorting()]");
            bool isStartSorting = true;
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            DGFlow_MainCtrlXL.FlowStatus flowStatus = new DGFlow_MainCtrlXL.FlowStatus();
            byte[] sortingData = new byte[512];
            for (int blkIdx = 0; blkIdx < NFCFG.blkNumPerDie; blkIdx++)
            {
                flowStatus.Message = "Sorting-1  " + blkIdx;
                bgWorker.ReportProgress(1, flowStatus);
                LogSystem.WriteLogFile(portMappingIdx, "[Info] [Sorting-1  " + blkIdx + "]");
                SortingResults.slcBlkStatus.Add(new BlkECCStatus());
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].blkIdx = blkIdx;
                SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].pageBitErrCnt = new byte[NFCFG.slcPageNumPerBlk];

                bool isPreTestErr = false;
                // The flag is picked by block position: on one plane by parity alone, [0, blkIdx %
                // 2], and on more planes by [blkIdx % 2, (blkIdx / 2) % 2]. For example, block 6
                // uses [0, 1] and block 5 uses [1, 0].
                if (NFCFG.phyPlaneCountPerDie == 1)
                {
                    if (isPreTestEvenOddBlkErr[0, blkIdx % 2])
                    {
                        isPreTestErr = true;
                    }
                }
                else
                {
                    if (isPreTestEvenOddBlkErr[blkIdx % 2, ((blkIdx / 2) % 2)])
                    {
                        isPreTestErr = true;
                    }
                }

                if ((CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC) == UICommVar.SORT_SPEED_LVL_0 || !isPreTestErr)
                {
                    // Each read fills the 512-byte buffer, and one byte per SLC page is copied
                    // out, so slcPageNumPerBlk must not exceed 512. A failed read ends the SLC
                    // phase with DEVICE_NOT_RESPONSE.
                    if (GalnotoIO.SortingFlow_GetSLCBlkECC(blkIdx, ref sortingData, 1, false))
                    {

                        for (int i = 0; i < NFCFG.slcPageNumPerBlk; i++)
                        {
                            SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].pageBitErrCnt[i] = sortingData[i];
                        }
                    }
                    else
                    {
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE]");
                        errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                        return (false);
                    }
                }
                else
                {
                    // A page later fails only when its count is greater than the threshold in use,
                    // so whether 60 marks these pages failing depends on eccLimit and
                    // sortingECCMaxValue.
                    for (int i = 0; i < NFCFG.slcPageNumPerBlk; i++)
                    {
                        SortingResults.slcBlkStatus[SortingResults.slcBlkStatus.Count - 1].pageBitErrCnt[i] = 60;
                    }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [StartSLCModeSorting()]");
            return isStartSorting;
        }

        #endregion

        private bool Sorting_IsForcedSLCMode()
        {
            // Decides whether TLC sorting is skipped. optiOptionIdx 1 forces SLC; otherwise the
            // mode left by GetPreTestResult decides. When TLC goes ahead, every page flag is set
            // true, so blocks not yet sorted count as fully failing until SetSRBlkPageState
            // overwrites their flags.
            bool isForcedSLCMode = false;
            if (UISetting.ManufactureOption.optiOptionIdx == 1)
            {
                SortingResults.sortingNFOpMode = UICommVar.SORT_SLC_MODE;
            }

            if (SortingResults.sortingNFOpMode == UICommVar.SORT_SLC_MODE)
            {
                isForcedSLCMode = true;
            }
            else
            {
                for (int i = 0; i < NFCFG.blkNumPerDie; i++)
                {
                    for (int j = 0; j < NFCFG.normalPageNumPerBlk; j++)
                    {
                        SortingResults.sortingResultBlkPage[i][j] = true;
                    }
                }
            }

            return isForcedSLCMode;
        }

        private int GetSLCCapacityAndSetSortingTable(ref bool[] sortingTestBlkTable)
        {
            // Rebuilds the page flags from SLC error counts, classifies them, and returns the
            // larger of block-mode and page-mode capacity as the SLC baseline. As a side effect
            // the classification refreshes the SortingResults deletion lists. From speed level 1,
            // the blocks in the page-mode deletion list are also removed from sortingTestBlkTable,
            // so they are never sent for TLC sorting.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetSLCCapacityAndSetSortingTable()]");
            int tlcBlkModeCapacity = 0;
            int tlcPageModeCapacity = 0;
            int sortingSLCMaxCapacity = 0;

            for (int i = 0; i < NFCFG.blkNumPerDie; i++)
            for (int j = 0; j < NFCFG.normalPageNumPerBlk; j++)
            {
                SortingResults.sortingResultBlkPage[i][j] = true;
            }

            byte tlcErrThRef = 0;

            // The negated comparison still picks the smaller of the two limits, and when they are
            // equal it takes the setting's maximum, matching eccTH in SortingMainFunction.
            if (!(UISetting.ManufactureOption.eccLimit < UISetting.SortingSetting.ST19NM_TLC.sortingECCMaxValue))
            {
                tlcErrThRef = UISetting.SortingSetting.ST19NM_TLC.sortingECCMaxValue;
            }
            else
            {
                tlcErrThRef = UISetting.ManufactureOption.eccLimit;
            }


            for (int i = 0; i < NFCFG.blkNumPerDie; i++)
            {
                for (int j = 0; j < NFCFG.slcPageNumPerBlk; j++)
                {
                    if (SortingResults.slcBlkStatus[i].pageBitErrCnt[j] > tlcErrThRef)
                    {
                        SortingResults.sortingResultBlkPage[i][j] = true;
                    }
                    else
                    {
                        SortingResults.sortingResultBlkPage[i][j] = false;
                    }
                }
            }

            // Classification runs in whatever mode sortingNFOpMode holds at this point, and that
            // mode decides whether normal or SLC page counts are used as pages per block.
            SortingResultClassification(false, out tlcBlkModeCapacity, out tlcPageModeCapacity, out SortingResults.blkModeDelBlk, out SortingResults.blkModeDelBlkCnt, out SortingResults.pageModeDelBlk, out SortingResults.pageModeDelBlkCnt, out SortingResults.pageModeDelPage, out SortingResults.pageModeDelPageCnt);

            LogSystem.WriteLogFile(portMappingIdx, "SLC Mode Block Mode Capacity: " + tlcBlkModeCapacity);
            LogSystem.WriteLogFile(portMappingIdx, "SLC Mode Page Mode Capacity: " + tlcPageModeCapacity);

            if (tlcBlkModeCapacity < tlcPageModeCapacity)
            {
                sortingSLCMaxCapacity = tlcPageModeCapacity;
            }
            else
            {
                sortingSLCMaxCapacity = tlcBlkModeCapacity;
            }

            if (CommonSetting.SortingSetting.sortingSpeedLvl_TS19nmTLC >= UICommVar.SORT_SPEED_LVL_1)
            {
                for (int i = 0; i < SortingResults.pageModeDelBlk.Length; i++)
                {
                    sortingTestBlkTable[SortingResults.pageModeDelBlk[i]] = false;
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetSLCCapacityAndSetSortingTable()]");
            return sortingSLCMaxCapacity;
        }

        private bool GetNFPEStatus(bool[] sortingTestBlkTable)
        {
            // Reads a 1024-byte erase-status report and marks each flagged block true in
            // sortingResultBlkEraseStatus. Entries are only ever set, never cleared, so repeated
            // calls accumulate flags.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [GetNFPEStatus()]");
            bool isReportNFPEStatus = true;
            byte[] sortingData = new byte[1024];

            if (!GalnotoIO.SortingFlow_GetEraseStatusResult(ref sortingData))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SortingFlow_GetEraseStatusResult()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return (false);
            }

            int curBlk = 0;
            int realBlk;

            for (int i = 0; i < sortingData.Length; i++)
            {
                if (sortingData[i] != 0)
                {
                    byte eraseStatusVal;

                    // Each byte covers six consecutive blocks. Flags 0–2 use bits 0–2 (mask 1 <<
                    // j) and flags 3–5 use bits 4–6 (mask 2 << j), so bits 3 and 7 are ignored.
                    // For example, 0x11 in the first byte marks blocks 0 and 3.
                    for (byte j = 0; j < 6; j++)
                    {
                        if (j < 3)
                        {
                            eraseStatusVal = 1;
                        }
                        else
                        {
                            eraseStatusVal = 2;
                        }

                        try
                        {
                            if ((sortingData[i] & (eraseStatusVal << j)) >= 1)
                            {
                                realBlk = curBlk + j;                                
                                SortingResults.sortingResultBlkEraseStatus[realBlk] = true;
                            }
                        }
                        catch
                        {
                            // A set flag that maps past the end of sortingResultBlkEraseStatus
                            // throws, and the catch reports it as HARDWARE_ERR.
                            errCode = CommonSetting.ERRCode.HARDWARE_ERR;
                            LogSystem.WriteLogFile(portMappingIdx, "GetNFPEStatus() A ERR!");
                            return false;
                        }
                    }
                }
                curBlk += 6;

                // Reading stops once the six-block groups cover blkNumPerDie. With 1000 blocks,
                // 167 bytes are read, and the last group reaches block 1001.
                if (curBlk >= NFCFG.blkNumPerDie)
                {
                    break;
                }
            }

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [GetNFPEStatus()]");
            return (isReportNFPEStatus);
        }

        private int SortingTableByteStep()
        {
            // Returns how many six-flag bytes one block's pages need, rounding up: 256 pages give
            // 42 full bytes plus 4 flags, so 43.
            int byteStep = (byte)(NFCFG.normalPageNumPerBlk / 6);
            if ((NFCFG.normalPageNumPerBlk % 6) != 0)
            {
                byteStep = byteStep + 1;
            }
            return byteStep;
        }

        //把要sorting的block都送到device中
        private bool SendSortingBlkTableIdx(bool[] sortingTestBlkTable, ref int sortingGetResultBlkIdx, ref int sortingTestBlkTableIdx, byte maxBlk, ref bool isSortingTestDone)
        {
            // Packs the next batch of candidate blocks, starting at sortingTestBlkTableIdx, into a
            // 512-byte table and sends it. It records the batch's first index in
            // sortingGetResultBlkIdx for SetSRBlkPageState and advances sortingTestBlkTableIdx
            // past the batch. isSortingTestDone is set true only when the walk reached the end of
            // the table without filling maxBlk entries.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SendSortingBlkTableIdx()]");
            bool isSending = true;
            byte[] sortingData = new byte[512];
            int sortingBlkIdx = 0;
            int goSortingCnt = 0;
            isSortingTestDone = true;
            sortingGetResultBlkIdx = sortingTestBlkTableIdx;
            for (; sortingTestBlkTableIdx < sortingTestBlkTable.Length; sortingTestBlkTableIdx++)
            {
                if (sortingTestBlkTable[sortingTestBlkTableIdx])
                {
                    // Each block index is stored as two bytes, high byte first, so block 300
                    // becomes 0x01, 0x2C. With maxBlk at most 255, the table uses at most 510 of
                    // its 512 bytes.
                    sortingData[sortingBlkIdx++] = (byte)(sortingTestBlkTableIdx >> 8);
                    sortingData[sortingBlkIdx++] = (byte)(sortingTestBlkTableIdx & 0xff);
                    goSortingCnt++;
                }

                // The count is checked after the entry is added, so the loop stops with
                // sortingTestBlkTableIdx still on the last block packed.
                if (goSortingCnt >= maxBlk)
                {
                    isSortingTestDone = false;
                    break;
                }
            }

            //不足的Column用0xff來做Fix
            if (isSortingTestDone)
            {
                // A short final batch has the rest of the table filled with 0xFF. If the last
                // candidate exactly fills a batch, isSortingTestDone stays false. The next call
                // then finds nothing left, sends an all-0xFF table and reports done.
                for (; sortingBlkIdx < sortingData.Length; sortingBlkIdx++)
                {
                    sortingData[sortingBlkIdx] = 0xff;
                }
            }

            //要加1是因為SWBiIO.Sroting_SendSortingBlkIdxTable不會送到最後一個IDX
            sortingTestBlkTableIdx = sortingTestBlkTableIdx + 1;
            // The increment above moves the cursor past the last packed block, so the next batch
            // starts after it. After a full walk the cursor ends one past the table length, and
            // later walks add nothing.
            if (!GalnotoIO.SortingFlow_SendSortingBlkIdxTable(sortingData))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return (false);
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [SendSortingBlkTableIdx()]");
            return (isSending);
        }

        private bool SetSRBlkPageState(bool[] sortingTestBlkTable, int sortingGetResultBlkIdx, int maxBlk)
        {
            // Decodes the device's 1024-byte read-test result into sortingResultBlkPage for the
            // batch that began at sortingGetResultBlkIdx. Flags use the same six-per-byte bit
            // layout as GetNFPEStatus, and pages run on across byte boundaries. Each time a
            // block's pages are complete, the next candidate block is taken from
            // sortingTestBlkTable. Decoding stops after maxBlk blocks, when candidates run out, or
            // at the end of the buffer.
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SetSRBlkPageState()]");
            bool isSetting = true;
            int i = sortingGetResultBlkIdx;
            int blkSortingIdx = 0;
            int pageIdx = 0;
            byte[] sortingData = new byte[1024];
            int goSortingCnt = 0;

            if (!GalnotoIO.SortingFlow_GetReadTestDataResult(ref sortingData))
            {
                LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SortingFlow_GetReadTestDataResult()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return (false);
            }

            for (int j = 0; j < sortingData.Length; j++)
            {
                for (byte k = 0; k < 6; k++)
                {
                    byte eraseStatusVal;
                    if (k < 3)
                    {
                        eraseStatusVal = 1;
                    }
                    else
                    {
                        eraseStatusVal = 2;
                    }

                    // With 256 pages per block, the first block takes 42 full bytes and the first
                    // four flags of byte 42, so the next block starts at the fifth flag of that
                    // byte.
                    if (pageIdx == 0)
                    {
                        bool isFinalFlowDone = true;
                        for (; i < sortingTestBlkTable.Length; i++)
                        {
                            if (sortingTestBlkTable[i])
                            {
                                goSortingCnt++;
                                blkSortingIdx = i;
                                isFinalFlowDone = false;

                                // Finding the (maxBlk + 1)th candidate means the batch is
                                // finished, so that block is never written; with batches of 23,
                                // the 24th candidate ends decoding.
                                if (goSortingCnt >= (maxBlk + 1))
                                {
                                    isFinalFlowDone = true;
                                }

                                i++;
                                break;
                            }
                        }
                        if (isFinalFlowDone)
                        {
                            //已經全做完=>直接結束
                            return (true);
                        }
                    }

                    try
                    {
                        // A set flag stores true, which the classification counts as a failing
                        // page, and a clear flag stores false. The catch turns index errors, such
                        // as a row in sortingResultBlkPage shorter than normalPageNumPerBlk, into
                        // HARDWARE_ERR.
                        if ((sortingData[j] & (eraseStatusVal << k)) >= 1)
                        {
                            SortingResults.sortingResultBlkPage[blkSortingIdx][pageIdx] = true;
                        }
                        else
                        {
                            SortingResults.sortingResultBlkPage[blkSortingIdx][pageIdx] = false;
                        }
                    }
                    catch
                    {
                        errCode = CommonSetting.ERRCode.HARDWARE_ERR;
                        LogSystem.WriteLogFile(portMappingIdx, "[ERR] [FATAL] [SetSRBlkPageState() A ERR!]");
                        return (false);
                    }

                    if (pageIdx == (NFCFG.normalPageNumPerBlk - 1))
                    {
                        pageIdx = 0;
                    }
                    else
                    {
                        pageIdx++;
                    }
                }
            }
            LogSystem.WriteLogFile(portMappingIdx, "[Done] [SetSRBlkPageState()]");
            return (isSetting);
        }

        private bool Sorting_FinishedPretest(out bool[,] isPreTestEvenOddBlkErr, ref bool[] sortingTestBlkTable)
        {
            bool isCheck = true;
            // The out array is assigned first because C# requires it on every return, including
            // the early false returns.
            isPreTestEvenOddBlkErr = new bool[2, 2];
            if (!GetNFPEStatus(sortingTestBlkTable))
            {
                return false;
            }
            if (!GetPreTestResult(out isPreTestEvenOddBlkErr))
            {
                return false;
            }
            return isCheck;
        }

        public override bool SortingResultClassification(bool isFinalBuild, out int blkModeCapacity, out int pageModeCapacity, out int[] blkModeDelBlk, out int blkModeDelBlkCnt, out int[] pageModeDelBlk, out int pageModeDelBlkCnt, out int[] pageModeDelPage, out int pageModeDelPageCnt)
        {
            // Turns the per-page flags in sortingResultBlkPage (true means failing) and the set of
            // available ECUs into two layouts. Block mode deletes every block with any failing
            // page. Page mode deletes pages and trades blocks for pages through a search. Capacity
            // is blocks × pages × available ECUs / 1024, logged as MB. It also rewrites ecuMap in
            // the last MPParameters entry. With isFinalBuild false, as in every call in this file,
            // it returns the capacities from before the optimization.
            bool isFuncDone = true;
            LogSystem.WriteLogFile(portMappingIdx, "[Enter] [SortingResultClassification()]");

            bool hasVarCap;
            int[] varCapBlkSize = null;
            int numVar = 0;
            // userMax sums the last MPParameters entry's log-table blocks, its system blocks and a
            // constant 13. Unless optiOptionIdx is 2, it also adds 1.2 percent of the die's
            // blocks, so 1000 blocks add 12.
            int userMax = MPParameters[MPParameters.Count - 1].FTLParameters.numLogTable * MPParameters[MPParameters.Count - 1].FTLParameters.numSlcBlkPerLogTable + MPParameters[MPParameters.Count - 1].FTLParameters.numSysBlk + 3 + 10;
            if (UISetting.ManufactureOption.optiOptionIdx != 2)
            {
                userMax = userMax + (int)(NFCFG.blkNumPerDie * 0.012);
            }

            // Capacity levels are used only when sectorSetupIdx is 1. Otherwise numVar stays 0 and
            // varCapBlkSize stays null, so every loop over levels and every hasVarCap branch is
            // skipped.
            if (UISetting.ManufactureOption.sectorSetupIdx == 1)
            {
                hasVarCap = true;
                varCapBlkSize = BinClassInfo.GetUniBinClassCapacity(out numVar);
            }
            else
            {
                hasVarCap = false;
            }

            byte eccUsedValue = 0;
            byte[] eccUsedValues = new byte[2];
            for (int i = 0; i < 4; i++)
            {
                // ecuMap is cleared first because the bits below are added with + rather than OR,
                // which gives the right mask only on zeroed bytes.
                MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[i] = (byte)0;
            }
            eccUsedValues[0] = 0;
            eccUsedValues[1] = 0;

            // eccUsedValues has two entries, so this handles at most two planes; each entry counts
            // that plane's available ECUs, the false entries among 16.
            for (byte planeCnt = 0; planeCnt < NFCFG.phyPlaneCountPerDie; planeCnt++)
            {
                for (byte ecuIdx = 0; ecuIdx < 16; ecuIdx++)
                {
                    if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                    {
                        eccUsedValues[planeCnt]++;
                    }
                }
            }

            if (NFCFG.phyPlaneCountPerDie == 1)
            {
                // With one plane, ECUs 0–7 go to ecuMap[0] and ECUs 8–15 to ecuMap[1], and the
                // pair is copied into entries 2 and 3 as GetPreTestResult does.
                for (byte ecuIdx = 0; ecuIdx < 8; ecuIdx++)
                {
                    if (SortingResults.sortingResultECU[0][ecuIdx] == false)
                    {
                        MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[0] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[0] + (1 << ecuIdx));
                        eccUsedValue++;
                    }
                }

                for (byte ecuIdx = 8; ecuIdx < 16; ecuIdx++)
                {
                    if (SortingResults.sortingResultECU[0][ecuIdx] == false)
                    {
                        MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1] + (1 << (ecuIdx - 8)));
                        eccUsedValue++;
                    }
                }

                MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[2] = MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[0];
                MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[3] = MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1];
            }
            else
            {
                if (eccUsedValues[0] == eccUsedValues[1])
                {
                    // Two planes with equal counts keep every available ECU of each plane in that
                    // plane's own pair of bytes.
                    eccUsedValue = eccUsedValues[0];

                    for (byte planeCnt = 0; planeCnt < NFCFG.phyPlaneCountPerDie; planeCnt++)
                    {
                        for (byte ecuIdx = 0; ecuIdx < 8; ecuIdx++)
                        {
                            if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                            {
                                MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[planeCnt * 2] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[planeCnt * 2] + (1 << ecuIdx));
                            }
                        }
                        for (byte ecuIdx = 8; ecuIdx < 16; ecuIdx++)
                        {
                            if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                            {
                                MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1 + planeCnt * 2] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1 + planeCnt * 2] + (1 << (ecuIdx - 8)));
                            }
                        }
                    }
                }
                else
                {
                    byte smallerEccUsedValue = 0;
                    byte biggerEccUsedValue = 0;
                    byte newEccUsedValue = 0;
                    if (eccUsedValues[0] > eccUsedValues[1])
                    {
                        smallerEccUsedValue = eccUsedValues[1];
                        biggerEccUsedValue = eccUsedValues[0];
                    }
                    else
                    {
                        smallerEccUsedValue = eccUsedValues[0];
                        biggerEccUsedValue = eccUsedValues[1];
                    }

                    // When the smaller count is more than half the larger, both planes are trimmed
                    // to the smaller count, taking the lowest-numbered available ECUs first. For
                    // example, 10 and 12 give 20 > 12, so each plane keeps its first 10.
                    if (smallerEccUsedValue * 2 > biggerEccUsedValue)
                    {
                        newEccUsedValue = 0;
                        eccUsedValue = smallerEccUsedValue;
                        for (byte planeCnt = 0; planeCnt < NFCFG.phyPlaneCountPerDie; planeCnt++)
                        {
                            newEccUsedValue = 0;
                            for (byte ecuIdx = 0; ecuIdx < 8; ecuIdx++)
                            {
                                if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                                {
                                    MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[planeCnt * 2] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[planeCnt * 2] + (1 << ecuIdx));
                                    newEccUsedValue++;
                                    if (newEccUsedValue == smallerEccUsedValue)
                                    {
                                        break;
                                    }
                                }
                            }
                            for (byte ecuIdx = 8; ecuIdx < 16 && newEccUsedValue < smallerEccUsedValue; ecuIdx++)
                            {
                                if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                                {
                                    MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1 + planeCnt * 2] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1 + planeCnt * 2] + (1 << (ecuIdx - 8)));
                                    newEccUsedValue++;
                                    if (newEccUsedValue == smallerEccUsedValue)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // Otherwise the larger count is used and the weaker plane is dropped.
                        // Every block whose index has that plane's parity is marked failing on all
                        // pages, and that plane's ecuMap bytes stay zero. For example, 5 and 12
                        // give 10, which is not more than 12, so with plane 0 weaker all even
                        // blocks are removed.
                        eccUsedValue = biggerEccUsedValue;
                        for (byte planeCnt = 0; planeCnt < NFCFG.phyPlaneCountPerDie; planeCnt++)
                        {
                            if (eccUsedValues[planeCnt] == smallerEccUsedValue)
                            {
                                for (int dataIdx = planeCnt; dataIdx < NFCFG.blkNumPerDie; dataIdx = dataIdx + 2)
                                {
                                    for (int nPageIdx = 0; nPageIdx < NFCFG.normalPageNumPerBlk; nPageIdx++)
                                    {
                                        SortingResults.sortingResultBlkPage[dataIdx][nPageIdx] = true;
                                    }
                                }
                            }
                            else
                            {
                                for (byte ecuIdx = 0; ecuIdx < 8; ecuIdx++)
                                {
                                    if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                                    {
                                        MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[planeCnt * 2] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[planeCnt * 2] + (1 << ecuIdx));
                                    }
                                }
                                for (byte ecuIdx = 8; ecuIdx < 16; ecuIdx++)
                                {
                                    if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                                    {
                                        MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1 + planeCnt * 2] = (byte)(MPParameters[MPParameters.Count - 1].InkDieExtPages.ecuMap[1 + planeCnt * 2] + (1 << (ecuIdx - 8)));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            blkModeDelBlk = new int[NFCFG.blkNumPerDie];
            pageModeDelBlk = new int[NFCFG.blkNumPerDie];

            blkModeDelBlkCnt = 0;
            pageModeDelBlkCnt = 0;
            pageModeDelPageCnt = 0;

            double TCapMode;
            // checkPagePerBlk holds the number of blocks and checkSectorPerPage the number of
            // pages per block. TLC mode uses normal pages with weight 4.03; other modes use SLC
            // pages with weight 1.34.
            int checkPagePerBlk = (int)NFCFG.blkNumPerDie;
            int checkSectorPerPage;
            if (SortingResults.sortingNFOpMode == UICommVar.SORT_TLC_MODE)
            {
                checkSectorPerPage = (int)NFCFG.normalPageNumPerBlk;
                pageModeDelPage = new int[NFCFG.normalPageNumPerBlk];
                TCapMode = 4.03;
            }
            else
            {
                checkSectorPerPage = (int)NFCFG.slcPageNumPerBlk;
                pageModeDelPage = new int[NFCFG.slcPageNumPerBlk];
                TCapMode = 1.34;
            }

            #region PageModeCalCarpacity

            int _lowPageCount = 0;
            List<int> _lowPageBlkList = new List<int>();
            List<int> _HighPageBlkList = new List<int>();
            List<NewCollection> _allInfo = new List<NewCollection>();
            int Total_pages = 0;
            //建置一個PageMode初始狀態
            for (short _idx = 0; _idx < checkPagePerBlk; _idx++)
            {
                Total_pages = 0;
                // Each block gets a NewCollection whose PageStatus is true for a passing page,
                // while Total_pages counts the failing ones.
                NewCollection _acq = new NewCollection(_idx, checkSectorPerPage);
                _allInfo.Add(_acq);
                for (int _sector = 0; _sector < checkSectorPerPage; _sector++)
                {
                    _allInfo[_idx].PageStatus[_sector] = !SortingResults.sortingResultBlkPage[(int)_idx][_sector];
                    if (SortingResults.sortingResultBlkPage[(int)_idx][_sector])
                        Total_pages++;
                }
                _allInfo[_idx].BlockStatus = true;
                //檢查其Block是否有缺陷
                if (Total_pages == 0)
                {
                    // A block with no failing page is fully usable in both modes. It is listed as
                    // even or odd by its index for the capacity-level trimming below.
                    _lowPageCount++;
                    if (_idx % 2 == 0)
                    {
                        _lowPageBlkList.Add((int)_idx);
                    }
                    else
                    {
                        _HighPageBlkList.Add((int)_idx);
                    }
                }
                else if (Total_pages > checkSectorPerPage * 0.85)
                {
                    // A block failing more than 85 percent of its pages is bad in both modes; with
                    // 256 pages, 218 or more failures qualify. Blocks with fewer failures are
                    // deleted in block mode only and stay usable in page mode.
                    _allInfo[_idx].BadBlock = true;
                    _allInfo[_idx].BlockStatus = false;
                    blkModeDelBlk[blkModeDelBlkCnt] = _idx;
                    blkModeDelBlkCnt++;
                }
                else
                {
                    _allInfo[_idx].BlockStatus = false;
                    blkModeDelBlk[blkModeDelBlkCnt] = _idx;
                    blkModeDelBlkCnt++;
                }
            }

            // Block-mode capacity before trimming rests on the fully passing blocks alone: 900
            // such blocks × 256 pages × 16 ECUs / 1024 = 3600.
            int _minPageCap = _lowPageCount * checkSectorPerPage * eccUsedValue / 1024;
            Dictionary<int, List<int>> _minPageVarList = new Dictionary<int, List<int>>();
            List<int> _minPageBlkVarList = new List<int>();

            for (int k = 0; k < numVar; k++)
            {
                // Each level keeps [limit, size], where the limit adds (int)TCapMode × userMax to
                // the level size. The cast truncates 4.03 to 4 before multiplying, so a size of
                // 3000 with userMax 50 gives 3200.
                int _limitMaxVar = varCapBlkSize[k] + (int)TCapMode * userMax;

                _minPageVarList.Add(k, new List<int>());
                _minPageVarList[k].Add(_limitMaxVar);
                _minPageVarList[k].Add(varCapBlkSize[k]);
            }

            int _varLvl = -1;
            bool _sortVarBlkFound = false;

            if (hasVarCap)
            {
                _varLvl = -1;
                _sortVarBlkFound = false;
                // Level search: a capacity above level 0's limit selects level 0. Otherwise level
                // k is chosen when the capacity lies strictly between the limits of k and k − 1.
                // If the capacity is above level k − 1's size, the search stops with no level. The
                // search only works when limits shrink as k grows.
                if (_minPageCap > _minPageVarList[0][0])
                {
                    _varLvl = 0;
                    _sortVarBlkFound = true;
                }
                else
                {
                    for (int k = 1; k < numVar; k++)
                    {
                        if ((_minPageCap > _minPageVarList[k][0]) && (_minPageCap < _minPageVarList[k - 1][0]))
                        {
                            if (_minPageCap > _minPageVarList[k - 1][1])
                            {
                                _sortVarBlkFound = false;
                                break;
                            }
                            _varLvl = k;
                            _sortVarBlkFound = true;
                            break;
                        }
                    }
                }

                if (_sortVarBlkFound && _varLvl != -1)
                {
                    int[] _minLowPages = new int[2];

                    _minLowPages[0] = _lowPageBlkList.Count;
                    _minLowPages[1] = _HighPageBlkList.Count;

                    // The parity with more passing blocks is kept, and passing blocks of the other
                    // parity move to _minPageBlkVarList. That list joins the block-mode deletions
                    // only in a final build with levels.
                    if (_minLowPages[0] > _minLowPages[1])
                    {
                        int _ratio = (int)(_minPageVarList[_varLvl][1] / TCapMode) + userMax;

                        // Here the larger parity is within the ratio, so removal stops once
                        // dropping one more block would leave capacity not above the level limit
                        // plus TCapMode × 50. With 4 capacity units per block and a threshold of
                        // 3401.5, 600 even and 500 odd blocks lose odd blocks until 251 remain.
                        if (!(_minLowPages[0] > _ratio))
                        {
                            for (int k = 0; k < _HighPageBlkList.Count; k++)
                            {
                                int _maxPage = _minLowPages[0] + _minLowPages[1] - 1;
                                int _maxPageCap = _maxPage * checkSectorPerPage * eccUsedValue / 1024;

                                if (_maxPageCap > (_minPageVarList[_varLvl][0] + TCapMode * 50))
                                {
                                    _minPageBlkVarList.Add(_HighPageBlkList[k]);
                                    _minLowPages[1]--;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // When the larger parity alone exceeds the ratio, every passing block
                            // of the smaller parity is removed.
                            for (int k = 0; k < _HighPageBlkList.Count; k++)
                            {
                                _minPageBlkVarList.Add(_HighPageBlkList[k]);
                                _minLowPages[1]--;
                                if (_minLowPages[1] == 0)
                                    break;
                            }
                        }
                    }
                    else
                    {
                        int _ratio = (int)(_minPageVarList[_varLvl][1] / TCapMode) + userMax;

                        if (!(_minLowPages[1] > _ratio))
                        {
                            for (int k = 0; k < _lowPageBlkList.Count; k++)
                            {
                                int _maxPage = _minLowPages[0] + _minLowPages[1] - 1;
                                int _maxPageCap = _maxPage * checkSectorPerPage * eccUsedValue / 1024;

                                if (_maxPageCap > (_minPageVarList[_varLvl][0] + TCapMode * 50))
                                {
                                    _minPageBlkVarList.Add(_lowPageBlkList[k]);
                                    _minLowPages[0]--;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int k = 0; k < _lowPageBlkList.Count; k++)
                            {
                                _minPageBlkVarList.Add(_lowPageBlkList[k]);
                                _minLowPages[0]--;
                                if (_minLowPages[0] == 0)
                                    break;
                            }
                        }
                    }
                }
            }

            Dictionary<int, List<int>> _pageModeDataIdx = new Dictionary<int, List<int>>();
            Dictionary<int, List<int>> _pageModeDic = new Dictionary<int, List<int>>();
            Dictionary<int, List<int>> _pageDefectBlkList = new Dictionary<int, List<int>>();
            Dictionary<int, int> _blkDefectPageCnt = new Dictionary<int, int>();
            List<int> _varDelBlkList = new List<int>();
            List<int> _tmpVarDelBlkList = new List<int>();
            List<int> _selectPageList = new List<int>();
            List<int> _allInfoBlkDelBlk = new List<int>();
            // _limitChipCount holds, per page, how many kept blocks fail it in the best layout
            // found; any nonzero value means the page is deleted in page mode.
            short[] _limitChipCount = new short[checkSectorPerPage];

            // Each _pageModeDataIdx entry is [limit, fewest deleted pages, capacity, times
            // matched, deleted block count, level size]. Entry 1 starts at the page count, so any
            // real result is smaller.
            for (int k = 0; k < numVar; k++)
            {
                int _limitMaxVar = varCapBlkSize[k] + (int)TCapMode * userMax;
                _pageModeDataIdx.Add(k, new List<int>());
                _pageModeDataIdx[k].Add(_limitMaxVar);
                _pageModeDataIdx[k].Add(checkSectorPerPage);
                _pageModeDataIdx[k].Add(0);
                _pageModeDataIdx[k].Add(0);
                _pageModeDataIdx[k].Add(0);
                _pageModeDataIdx[k].Add(varCapBlkSize[k]);
            }

            int _minPageModeCap = -1;
            bool _goPass = false;

            // The search tries 8 block-count limits (0 to 350 in steps of 50) against 10 weight
            // limits (12 to 21), 80 trials in all, and keeps the layout with the largest capacity.
            // With a limit of 0 no page can qualify, so those trials give pure page deletion.
            for (int _tmp_method = 0; _tmp_method < 400; _tmp_method += 50)
            {
                for (double _tmp_Capacity = 12; _tmp_Capacity < 22; _tmp_Capacity++)
                {
                    // The new list holds the same NewCollection objects, so BadBlock marks set in
                    // one trial carry into later trials and into _allInfo. _selectPageList is also
                    // kept across trials.
                    List<NewCollection> _backUpInfo = new List<NewCollection>(_allInfo);
                    // 將Block與Page組合，並算出一個合理的Page數範圍
                    do
                    {
                        // Each pass rebuilds two tallies: for every page, the non-bad blocks
                        // failing it, and for every block, its failing page count. Bad blocks
                        // collect in _selectPageList, which becomes the page-mode block deletion
                        // list. Passes repeat until one drops no further blocks.
                        _pageDefectBlkList.Clear();
                        _blkDefectPageCnt.Clear();
                        int _realBlkSize = 0;
                        int _delPageCnt = 0;
                        pageModeDelPageCnt = 0;
                        for (int _sector = 0; _sector < checkSectorPerPage; _sector++)
                        {
                            _pageDefectBlkList.Add(_sector, new List<int>());
                        }
                        for (short _idx = 0; _idx < checkPagePerBlk; _idx++)
                        {
                            if (!_backUpInfo[_idx].BadBlock)
                            {
                                _realBlkSize++;
                                for (int _sector = 0; _sector < checkSectorPerPage; _sector++)
                                {
                                    if (!_backUpInfo[_idx].PageStatus[_sector])
                                    {
                                        _pageDefectBlkList[_sector].Add((int)_idx);
                                        if (_blkDefectPageCnt.ContainsKey((int)_idx))
                                            _blkDefectPageCnt[(int)_idx]++;
                                        else
                                            _blkDefectPageCnt.Add((int)_idx, 1);
                                    }
                                }
                            }
                            else
                            {
                                if (!_selectPageList.Contains((int)_idx))
                                {
                                    _selectPageList.Add((int)_idx);
                                }
                            }
                        }

                        _goPass = true;

                        // A page counts toward _delPageCnt unless every non-bad block fails it;
                        // when no page counts, the divisor below is forced to 1.
                        for (int _sector = 0; _sector < checkSectorPerPage; _sector++)
                        {
                            if (_pageDefectBlkList[_sector].Count != _realBlkSize)
                                _delPageCnt++;
                        }

                        #region Phase II PowerModeCalCarpacity

                        foreach (KeyValuePair<int, List<int>> _page in _pageDefectBlkList)
                        {
                            if (_delPageCnt == 0)
                                _delPageCnt = 1;
                            // _avgBlkCnt uses integer division before conversion, so 900 blocks
                            // over 200 pages give 4, not 4.5.
                            double _avgBlkCnt = _realBlkSize / _delPageCnt;
                            double _blkWeight = 0;
                            int _defectBlkCnt = _page.Value.Count;
                            foreach (int _blk in _page.Value)
                            {
                                // Blocks that fail few pages add more weight, TCapMode divided by
                                // their failing count. A page failed only by otherwise clean
                                // blocks therefore gets a high weight.
                                _blkWeight += TCapMode / _blkDefectPageCnt[_blk];
                            }
                            // A page is kept by deleting every block that fails it. This happens
                            // when at least one block fails it, fewer than _tmp_method blocks do,
                            // and either that number is below the average or the weight is below
                            // _tmp_Capacity. Any such deletion forces another pass.
                            if (_defectBlkCnt > 0 && (_defectBlkCnt < _avgBlkCnt || _blkWeight < _tmp_Capacity) && _defectBlkCnt < _tmp_method)
                            {
                                _goPass = false;
                                foreach (int _blk in _page.Value)
                                {
                                    _backUpInfo[_blk].BadBlock = true;
                                    if (!_selectPageList.Contains(_blk))
                                    {
                                        _selectPageList.Add(_blk);
                                        _realBlkSize--;
                                    }
                                }
                            }
                        }
                        #endregion

                        // Pages still failed by any kept block are the deleted pages of this
                        // layout.
                        foreach (KeyValuePair<int, List<int>> _page in _pageDefectBlkList)
                        {
                            if (_page.Value.Count != 0)
                                pageModeDelPageCnt++;
                        }

                        int _tmpCapacity;
                        if (SortingResults.sortingNFOpMode == UICommVar.SORT_TLC_MODE)
                        {
                            // Example: 800 kept blocks, 256 pages with 6 deleted, and 16 ECUs give
                            // 800 × 250 × 16 / 1024 = 3125.
                            _tmpCapacity = _realBlkSize * (int)(NFCFG.normalPageNumPerBlk - pageModeDelPageCnt) * eccUsedValue / 1024;
                        }
                        else
                        {
                            _tmpCapacity = _realBlkSize * (int)(NFCFG.slcPageNumPerBlk - pageModeDelPageCnt) * eccUsedValue / 1024;
                        }

                        // Only a strictly larger capacity replaces the best layout, so ties keep
                        // the earlier trial's layout.
                        if (_tmpCapacity > _minPageModeCap)
                        {
                            _minPageModeCap = _tmpCapacity;
                            _allInfoBlkDelBlk.Clear();
                            _allInfoBlkDelBlk.AddRange(_selectPageList);

                            foreach (KeyValuePair<int, List<int>> _page in _pageDefectBlkList)
                            {
                                _limitChipCount[_page.Key] = Convert.ToInt16(_page.Value.Count);
                            }

                            if (hasVarCap)
                            {
                                for (int k = 0; k < numVar; k++)
                                {
                                    bool _isVarLvlUpdate = false;
                                    // Level 0 is updated when capacity exceeds its limit with
                                    // fewer deleted pages than recorded. Level k > 0 needs
                                    // capacity between its own limit and level k − 1's limit, and
                                    // is skipped once any higher level has matched.
                                    if (k == 0 && _tmpCapacity > _pageModeDataIdx[k][0] && _pageModeDataIdx[k][1] > pageModeDelPageCnt)
                                    {
                                        _isVarLvlUpdate = true;
                                        _pageModeDataIdx[k][3]++;
                                    }
                                    if (k != 0 && _tmpCapacity > _pageModeDataIdx[k][0] && _tmpCapacity < _pageModeDataIdx[k - 1][0] && _pageModeDataIdx[k][1] > pageModeDelPageCnt)
                                    {
                                        _pageModeDataIdx[k][3]++;
                                        _isVarLvlUpdate = true;
                                        for (int n = k - 1; n >= 0; n--)
                                        {
                                            if (_pageModeDataIdx[n][3] != 0)
                                                _isVarLvlUpdate = false;
                                        }
                                    }
                                    if (_isVarLvlUpdate)
                                    {
                                        _pageModeDataIdx[k][1] = pageModeDelPageCnt;
                                        _pageModeDataIdx[k][2] = _tmpCapacity;
                                        _pageModeDataIdx[k][4] = _allInfoBlkDelBlk.Count;
                                        // The copied dictionary keeps this pass's page lists
                                        // intact, because each pass clears the dictionary and adds
                                        // new lists rather than emptying the old ones.
                                        Dictionary<int, List<int>> _tmp_Page = new Dictionary<int, List<int>>(_pageDefectBlkList);

                                        _pageModeDic.Clear();
                                        _pageModeDic = _tmp_Page;
                                    }
                                }
                            }
                        }
                    } while (!_goPass);
                }
            }
            #endregion

            #region preventLess256Defect

            bool[] _DevStatus = new bool[3];
            if (SortingResults.sortingNFOpMode == UICommVar.SORT_TLC_MODE)
            {
                // TLC only: pages are grouped by index modulo 3. A group with at least 86 × 0.7 =
                // 60.2, that is 61 or more, deleted pages is deleted whole. Its remaining pages
                // are marked 9999; every later check only tests for nonzero.
                ushort _blockSize = 86;
                byte[] _maxLowPage = new byte[3];
                bool _mkFUser = false;
                for (int x = 0; x < checkSectorPerPage; x++)
                {
                    if (_limitChipCount[x] != 0)
                        _maxLowPage[x % 3]++;
                }

                for (byte x = 0; x < 3; x++)
                {
                    if (_maxLowPage[x] >= _blockSize * 0.7)
                    {
                        _DevStatus[x] = true;
                        _mkFUser = true;

                        for (int a = 0; a < checkSectorPerPage; a++)
                        {
                            if ((a % 3) == x && _limitChipCount[a] == 0)
                            {
                                _limitChipCount[a] = 9999;
                            }
                        }
                    }
                }

                if (_mkFUser == true)
                {
                    // After whole groups are deleted, a block whose failing pages all lie in
                    // deleted pages no longer needs deleting. Such blocks leave the list, and
                    // capacity is recomputed from the normal page count.
                    List<int> _selectWLarrayList = new List<int>();
                    for (int a = 0; a < checkSectorPerPage; a++)
                    {
                        if (_limitChipCount[a] != 0)
                            _selectWLarrayList.Add(a);
                    }

                    // This removes items from the list while walking it by index, so it walks
                    // from the end.
                    for (int x = _allInfoBlkDelBlk.Count - 1; x >= 0; x--)
                    {
                        // PageStatus false marks a failing page, so a block stays deleted only if
                        // it fails some page that is still kept.
                        int _Check_bls = _allInfoBlkDelBlk[x];

                        bool _DelAvailBlk = true;
                        for (int z = 0; z < checkSectorPerPage; z++)
                        {
                            if (!_selectWLarrayList.Contains(z))
                            {
                                if (_allInfo[_Check_bls].PageStatus[z] == false)
                                    _DelAvailBlk = false;
                            }
                        }
                        if (_DelAvailBlk == true)
                        {
                            _allInfoBlkDelBlk.Remove(_Check_bls);
                        }
                    }
                    int _last = checkPagePerBlk - _allInfoBlkDelBlk.Count;
                    int _last2 = (int)NFCFG.normalPageNumPerBlk - _selectWLarrayList.Count;
                    // Example: 1000 blocks with 150 still deleted, 256 pages with 90 deleted, and
                    // 16 ECUs give 850 × 166 × 16 / 1024 = 2204.
                    _minPageModeCap = (_last * _last2 * eccUsedValue) / 1024;
                }
            }

            #endregion

            #region DataOutPut

            bool _hasDelPage = false;
            for (int _sector = 0; _sector < checkSectorPerPage; _sector++)
            {
                if (_limitChipCount[_sector] != 0)
                {
                    _hasDelPage = true;
                    break;
                }
            }

            // With levels and at least one deleted page, the best page-mode capacity is first
            // placed on a level, using the level size in [5] as the upper bound. A greedy pass
            // then tries to bring pages back by deleting the blocks that fail them.
            if (hasVarCap && _hasDelPage)
            {
                _varLvl = -1;
                _sortVarBlkFound = false;
                if (_minPageModeCap > _pageModeDataIdx[0][0])
                {
                    _varLvl = 0;
                    _sortVarBlkFound = true;
                }
                else
                {
                    for (int k = 1; k < numVar; k++)
                    {
                        if (_minPageModeCap > _pageModeDataIdx[k][0] && _minPageModeCap < _pageModeDataIdx[k - 1][0])
                        {
                            if (_minPageModeCap > _pageModeDataIdx[k - 1][5])
                            {
                                _sortVarBlkFound = false;
                                break;
                            }
                            _varLvl = k;
                            _sortVarBlkFound = true;
                            break;
                        }
                    }
                }

                if (_sortVarBlkFound && _varLvl != -1)
                {
                    _tmpVarDelBlkList.Clear();
                    int _pairDelPageCnt = 0;
                    // Pages in a whole deleted group stay deleted and are counted in
                    // _pairDelPageCnt. Pages that no block fails are dropped, since there is
                    // nothing to recover. _pageModeDic is left holding only candidate pages.
                    for (int _sector = 0; _sector < checkSectorPerPage; _sector++)
                    {
                        if (_DevStatus[_sector % 3])
                        {
                            _pageModeDic.Remove(_sector);
                            _pairDelPageCnt++;
                        }
                        else
                        {
                            if (_pageModeDic[_sector].Count == 0)
                            {
                                _pageModeDic.Remove(_sector);
                            }
                        }
                    }

                    if (_pageModeDic.Count != 0)
                    {
                        int[] _evenOddDelBlkCnt = new int[2];
                        bool[] _isEvenOddCheck = new bool[2];
                        // Block deletion per parity is capped at 90 percent of half the blocks,
                        // 450 for 1000; a parity already over the cap before this pass is not
                        // checked.
                        int _evenOddDelBlkTH = (int)(NFCFG.blkNumPerDie / 2u * 0.9);
                        foreach (int _blk in _allInfoBlkDelBlk)
                        {
                            _evenOddDelBlkCnt[_blk % 2]++;
                        }
                        for (int n = 0; n < 2; n++)
                        {
                            if (_evenOddDelBlkCnt[n] > _evenOddDelBlkTH)
                                _isEvenOddCheck[n] = false;
                            else
                                _isEvenOddCheck[n] = true;
                        }

                        int _varCapacity;
                        do
                        {
                            Dictionary<int, int> _blkPageCnt = new Dictionary<int, int>();
                            Dictionary<int, double> _pageWeight = new Dictionary<int, double>();
                            foreach (KeyValuePair<int, List<int>> _page in _pageModeDic)
                            {
                                foreach (int _blk in _page.Value)
                                {
                                    if (!_blkPageCnt.ContainsKey(_blk))
                                        _blkPageCnt.Add(_blk, 1);
                                    else
                                        _blkPageCnt[_blk]++;
                                }
                            }
                            foreach (KeyValuePair<int, List<int>> _page in _pageModeDic)
                            {
                                _pageWeight.Add(_page.Key, 0);
                                foreach (int _blk in _page.Value)
                                {
                                    // For each failing block, the weight adds the remaining
                                    // candidate pages divided by that block's failing count, in
                                    // integer arithmetic; 10 pages and a block failing 3 add 3.
                                    // The lowest-weight page, the first in dictionary order on
                                    // ties, is recovered next.
                                    _pageWeight[_page.Key] += _pageModeDic.Count / _blkPageCnt[_blk];
                                }
                            }

                            double MinValue = _pageWeight.Min(KVP => KVP.Value);
                            int _minPage = _pageWeight.Where(KVP => KVP.Value == MinValue).Select(KVP => KVP.Key).First();

                            foreach (int _blk in _pageModeDic[_minPage])
                            {
                                if (!_tmpVarDelBlkList.Contains(_blk))
                                {
                                    _tmpVarDelBlkList.Add(_blk);
                                }
                            }
                            _pageModeDic.Remove(_minPage);
                            // Pages left in the dictionary stay deleted, along with the grouped
                            // ones. Capacity counts only blocks deleted in neither list.
                            pageModeDelPageCnt = _pageModeDic.Count + _pairDelPageCnt;
                            int _validBlkCnt = checkPagePerBlk - _tmpVarDelBlkList.Count - _allInfoBlkDelBlk.Count;
                            _varCapacity = _validBlkCnt * (checkSectorPerPage - pageModeDelPageCnt) * eccUsedValue / 1024;

                            bool _isEvenOddPass = true;
                            for (int n = 0; n < 2; n++)
                            {
                                if (_isEvenOddCheck[n])
                                {
                                    int _delBlkCnt = _evenOddDelBlkCnt[n];
                                    foreach (int _blk in _tmpVarDelBlkList)
                                    {
                                        if (_blk % 2 == n)
                                            _delBlkCnt++;
                                    }
                                    if (_delBlkCnt > _evenOddDelBlkTH)
                                    {
                                        _isEvenOddPass = false;
                                    }
                                }
                            }

                            // A step is kept only if capacity stays above the level limit, fewer
                            // pages are deleted than the level record holds, and no checked parity
                            // exceeds its cap. Only a final build clears the page's
                            // _limitChipCount entry, so the page is output as kept.
                            if (_varCapacity > _pageModeDataIdx[_varLvl][0] && pageModeDelPageCnt < _pageModeDataIdx[_varLvl][1] && _isEvenOddPass)
                            {
                                _pageModeDataIdx[_varLvl][1] = pageModeDelPageCnt;
                                _pageModeDataIdx[_varLvl][2] = _varCapacity;
                                _varDelBlkList.Clear();
                                _varDelBlkList = new List<int>(_tmpVarDelBlkList);
                                if (isFinalBuild)
                                {
                                    _limitChipCount[_minPage] = 0;
                                }
                            }
                        } while (_pageModeDic.Count > 0 && _varCapacity > _pageModeDataIdx[_varLvl][0]);
                    }
                }
            }

            if (hasVarCap && isFinalBuild)
            {
                // In a final build with levels, the passing blocks trimmed for the capacity level
                // join the block-mode deletions in ascending order, and blkModeDelBlkCnt grows by
                // their number.
                int[] _blkModeDelBlkList = new int[blkModeDelBlkCnt + _minPageBlkVarList.Count];
                Array.Copy(blkModeDelBlk, _blkModeDelBlkList, blkModeDelBlkCnt);
                for (int k = 0; k < _minPageBlkVarList.Count; k++)
                {
                    _blkModeDelBlkList[blkModeDelBlkCnt] = _minPageBlkVarList[k];
                    blkModeDelBlkCnt++;
                }
                Array.Sort(_blkModeDelBlkList);
                for (int k = 0; k < blkModeDelBlkCnt; k++)
                {
                    blkModeDelBlk[k] = 0;
                }
                Array.Copy(_blkModeDelBlkList, blkModeDelBlk, _blkModeDelBlkList.Length);
            }

            // Example: 1000 blocks with 100 deleted, 256 pages and 16 ECUs give 900 × 256 × 16 /
            // 1024 = 3600.
            int _newBlkCapacity = (checkPagePerBlk - blkModeDelBlkCnt) * checkSectorPerPage * eccUsedValue / 1024;
            LogSystem.WriteLogFile(portMappingIdx, "  Block Mode Capacity: " + _newBlkCapacity);

            if (hasVarCap && isFinalBuild)
            {
                _allInfoBlkDelBlk.AddRange(_varDelBlkList);
            }

            // Page mode deletes the blocks of the best layout, plus the greedy pass's blocks in a
            // final build with levels, and every page with a nonzero _limitChipCount.
            pageModeDelBlk = _allInfoBlkDelBlk.ToArray();
            pageModeDelBlkCnt = _allInfoBlkDelBlk.Count;
            pageModeDelPageCnt = 0;
            for (int _sector = 0; _sector < _limitChipCount.Length; _sector++)
            {
                if (_limitChipCount[_sector] != 0)
                {
                    pageModeDelPage[pageModeDelPageCnt] = _sector;
                    pageModeDelPageCnt++;
                }
            }

            int _pageModeValidBlk = checkPagePerBlk - pageModeDelBlkCnt;
            int _newPageCapacity = _pageModeValidBlk * (checkSectorPerPage - pageModeDelPageCnt) * eccUsedValue / 1024;

            #region Choose lowest capacity mode as result
            if (UISetting.ManufactureOption.sectorSetupIdx == 1)
            {
                _varLvl = -1;
                _sortVarBlkFound = false;
                // When page mode is at least as large as block mode, its level is found: level 0
                // by limit, the others by size. If that level's limit is no more than the
                // block-mode capacity, page capacity is set to 0, so a caller taking the larger
                // value picks block mode.
                if (_newPageCapacity >= _newBlkCapacity)
                {
                    if (_newPageCapacity > _pageModeDataIdx[0][0])
                    {
                        _varLvl = 0;
                        _sortVarBlkFound = true;
                    }
                    else
                    {
                        for (int k = 1; k < numVar; k++)
                        {
                            if (_newPageCapacity > _pageModeDataIdx[k][5] && _newPageCapacity < _pageModeDataIdx[k - 1][5])
                            {
                                _varLvl = k;
                                _sortVarBlkFound = true;
                                break;
                            }
                        }
                    }

                    if (_sortVarBlkFound)
                    {
                        if (_pageModeDataIdx[_varLvl][0] <= _newBlkCapacity)
                        {
                            _newPageCapacity = 0;
                        }
                    }
                }
            }

            if (isFinalBuild)
            {
                // Final builds return the optimized values. Other calls get the block capacity
                // from fully passing blocks and the best page-mode search result, which is what
                // the fast phases and capacity checks in this file compare.
                blkModeCapacity = _newBlkCapacity;
                pageModeCapacity = _newPageCapacity;
            }
            else
            {
                blkModeCapacity = _minPageCap;
                pageModeCapacity = _minPageModeCap;
            }
            #endregion

            #endregion

            #region GenLogandSorting

            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                // The log goes to Log\PortNN under the application folder, where NN is
                // portMappingIdx + 1 in two digits, so index 0 writes to Port01; each call
                // overwrites the file.
                string dirPath = string.Format(Application.StartupPath + "\\Log\\Port{0:00}", portMappingIdx + 1);
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                string fileName = dirPath + "\\Sorting_Result_Main_Port " + (portMappingIdx + 1) + "_Type" + 0 + ".txt";


                // The threshold written to the log follows the same smaller-of-two rule as the
                // sorting code.
                byte TLecRatDef = 0;
                if (!(UISetting.ManufactureOption.eccLimit < UISetting.SortingSetting.ST19NM_TLC.sortingECCMaxValue))
                {
                    TLecRatDef = UISetting.SortingSetting.ST19NM_TLC.sortingECCMaxValue;
                }
                else
                {
                    TLecRatDef = UISetting.ManufactureOption.eccLimit;
                }

                StreamWriter outfile = new StreamWriter(fileName);
                outfile.WriteLine("Normal Block ECC Limit: " + TLecRatDef);
                outfile.WriteLine("");

                //PrintOut BlockModeValue
                outfile.WriteLine("Block mode Max Capacity: " + _minPageCap + " MB");
                outfile.WriteLine("Block mode Optimization: " + _newBlkCapacity + " MB");
                outfile.WriteLine("Block mode Out Put: " + blkModeCapacity + " MB");
                outfile.WriteLine("Total Block: " + NFCFG.blkNumPerDie + " Valid Block: " + (NFCFG.blkNumPerDie - blkModeDelBlkCnt));
                outfile.WriteLine("");

                //PrintOut PageModeValue
                outfile.WriteLine("Page mode Max Capacity: " + _minPageModeCap + " MB");
                outfile.WriteLine("Page mode Optimization: " + _newPageCapacity + " MB");
                outfile.WriteLine("Page mode Out Put: " + pageModeCapacity + " MB");
                outfile.WriteLine("Total Block: " + NFCFG.blkNumPerDie + " Valid Block: " + (NFCFG.blkNumPerDie - pageModeDelBlkCnt));
                outfile.WriteLine("Total Page: " + checkSectorPerPage + " Valid Page: " + (checkSectorPerPage - pageModeDelPageCnt));
                outfile.WriteLine("");
                outfile.WriteLine("");

                outfile.WriteLine("ECU Available Count: " + eccUsedValue);
                outfile.WriteLine("Available ECU Index");
                for (byte planeCnt = 0; planeCnt < NFCFG.phyPlaneCountPerDie; planeCnt++)
                {
                    outfile.WriteLine("Physical Plane: " + planeCnt);
                    for (byte ecuIdx = 0; ecuIdx < 16; ecuIdx++)
                    {
                        if (SortingResults.sortingResultECU[planeCnt][ecuIdx] == false)
                        {
                            outfile.Write(ecuIdx + " ");
                        }
                    }
                    outfile.WriteLine("");
                }

                outfile.WriteLine("");
                outfile.WriteLine("-----Block Mode -----");
                outfile.WriteLine("Delete Blk");
                for (int i = 0; i < blkModeDelBlkCnt; i++)
                {
                    outfile.WriteLine("Blk: " + blkModeDelBlk[i]);
                }
                outfile.WriteLine("");
                outfile.WriteLine("");

                outfile.WriteLine("------ Page Mode -----");
                outfile.WriteLine("Delete Blk");

                // The array is sorted in place, and it is the same array returned through
                // pageModeDelBlk, so callers get it in ascending order only when this log is
                // written.
                Array.Sort(pageModeDelBlk);

                for (int i = 0; i < pageModeDelBlkCnt; i++)
                {
                    outfile.WriteLine("Blk: " + pageModeDelBlk[i]);
                }

                outfile.WriteLine("\nDelete Page");
                for (int i = 0; i < pageModeDelPageCnt; i++)
                {
                    outfile.WriteLine("Page: " + pageModeDelPage[i]);
                }
                outfile.Close();
            }
            #endregion

            LogSystem.WriteLogFile(portMappingIdx, "[Done ] [SortingResultClassification()]");
            return (isFuncDone);
        }

        private void Build_PageModeCheckPairPages()
        {
            // Applies the modulo-3 grouping to the final page-mode deletions when fwNFOpMode is 2
            // and sortingNFOpMode is 0. If one group holds at least 70 percent of slcPageNumPerBlk
            // deleted pages (70 for 100), every normal page in that group is marked in
            // normalPageStatus. pageModeDelPageCnt rises only for pages not already marked.
            if (MPParameters[MPParameters.Count - 1].fwNFOpMode == 2 && SortingResults.sortingNFOpMode == 0)
            {
                byte[] pairPageDefectCnt = new byte[3];
                for (int sortingPageModeIdx = 0; sortingPageModeIdx < SortingResults.pageModeDelPageCnt; sortingPageModeIdx++)
                {
                    pairPageDefectCnt[SortingResults.pageModeDelPage[sortingPageModeIdx] % 3]++;
                }

                for (byte i = 0; i < 3; i++)
                {
                    if (pairPageDefectCnt[i] >= NFCFG.slcPageNumPerBlk * 0.7)
                    {
                        for (int blkSortingIdx = 0; blkSortingIdx < NFCFG.normalPageNumPerBlk; blkSortingIdx++)
                        {
                            if ((blkSortingIdx % 3) == i)
                            {
                                //如果該Page status 沒被Mark，則直接把該Page Mark
                                if (!MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.normalPageStatus[blkSortingIdx])
                                {
                                    MPParameters[MPParameters.Count - 1].ftlNFBlkPageCfg.normalPageStatus[blkSortingIdx] = true;
                                    SortingResults.pageModeDelPageCnt++;
                                }
                            }
                        }
                    }
                }
            }
        }


        #endregion

    }
}
