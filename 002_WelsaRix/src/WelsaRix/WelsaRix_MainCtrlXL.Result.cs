/*
 * Turns the end of a sorting run on one USB port into a displayed result, and reads or writes the
 * manufacture table on the NAND flash. The IsDo… predicates read the UI manufacture options to
 * decide which flows apply. CompleteMsg stops the sorting timer and builds a SortingResultInfo
 * through ProcessMessage and MsgContextSetting, using the CM_ accessors over this controller's
 * result fields; it then paints the port label through ShowMsg and fires the owner's callbacks.
 * The read and write MFTFlow methods map CE slots to physical CEs from the device vendor info,
 * send ink-die and NF configuration, then select each physical CE in turn for its entry in
 * MPParameters. DirectoryCopy and DirectoryCompare copy and then verify a preload directory tree
 * recursively, reporting each step through a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Reflection;
using MelteRio.Language;

using NandFlashDB;
using DeviceIO;
using ManufactureClass;
using Addon;
using CommonSetting;

namespace WelsaRix
{
    public partial class DGFlow_MainCtrlXL
    {
        /// <summary>
        /// High level format flow 5.2.X versions and before 5.2.X versions are not compatible. Therefore, HLFAPI needs to make special handle in the flow.
        /// FW release 5.2.X version, HLFAPI have to update MT for dummy block. Due to FW didn't does not update MT for dummy block. When SortingTool reading back 
        /// MT, if the dummy block is defines as SLC block in FW, SortingTool has to turn into MLC block to make the flow normal
        /// </summary>
        /// <param name="fwInterVersion"></param>
        private void HLF_CompatibilityWithOldVersion(int fwInterVersion)
        {
            // peCycle is the byte index into MPParameters in both loops below.
            byte peCycle;

            // Only MLC configurations with a firmware internal version under 64 get the
            // dummy-block handling; for example, version 60 with MLC runs this block and also the
            // next one, since 60 is also at most 67.
            if ((fwInterVersion < 64) && (NFCFG.type == "MLC"))
            {
                peCycle = 0;
                for (; peCycle < MPParameters.Count; peCycle++)
                {
                    // In the very beginning, the dummy block will be defined as SLC in FW. The SortingTool need to defines it as MLC.
                    MPParameters[peCycle].Build_MLC_AllocateDummyBlk(ref MPParameters[peCycle].ftlNFBlkPageCfg.blkStatusRemapping, 2, true);

                    // The two dummy blocks, held as real block numbers in
                    // InkDieExtPages.dummyBlks, are converted to remapped numbers for this entry's
                    // remap type before they are added to the bad block table.
                    MPParameters[peCycle].ftlTable.badBlkTable.Add(NFInfo.GetRemappBlkFromRealBlk(MPParameters[peCycle].GetRemapBlkType(), MPParameters[peCycle].InkDieExtPages.dummyBlks[0]));
                    MPParameters[peCycle].ftlTable.badBlkTable.Add(NFInfo.GetRemappBlkFromRealBlk(MPParameters[peCycle].GetRemapBlkType(), MPParameters[peCycle].InkDieExtPages.dummyBlks[1]));
                }
            }

            // Versions up to and including 67 get a manufacture-info table block allocated and
            // marked valid for every entry; version 65 runs only this block, and version 70 runs
            // neither.
            if (fwInterVersion <= 67)
            {
                peCycle = 0;
                for (; peCycle < MPParameters.Count; peCycle++)
                {
                    MPParameters[peCycle].AllocateManufactureInfoTableBlk();
                    MPParameters[peCycle].manufactureClass.SetValidManufactureTable();
                }
            }
        }

        // MP SortingFlow relative main function
        private bool IsEnableNFSorting()
        {
            // This is the master switch, and the format, erase and load-table predicates below
            // each also require it.
            return UISetting.ManufactureOption.isEnableNFSorting;
        }
        private bool IsDoLowLvlFormatFlow()
        {
            bool retVal = false;
            // Mode index 0 or 2 selects the low-level format; index 2 also makes IsDoLoadTableFlow
            // true, so both predicates report true in that mode.
            if ((UISetting.ManufactureOption.isEnableNFSorting) &&
                ((UISetting.ManufactureOption.manufactoryModeIdx == 0) ||
                 (UISetting.ManufactureOption.manufactoryModeIdx == 2)
                ))
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }
            return retVal;
        }
        private bool IsDoHighLvlFormatFlow()
        {
            bool retVal = false;
            // Mode index 1 is the high-level format flow; like the other mode checks, it is false
            // whenever NF sorting is off, whatever the mode index.
            if ((UISetting.ManufactureOption.isEnableNFSorting) &&
                 (UISetting.ManufactureOption.manufactoryModeIdx == 1))
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }
            return retVal;
        }
        private bool IsDoEraseFlow()
        {
            bool retVal = false;
            // Mode index 3 is the erase flow.
            if ((UISetting.ManufactureOption.isEnableNFSorting) &&
                 (UISetting.ManufactureOption.manufactoryModeIdx == 3))
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }
            return retVal;
        }
        private bool IsDoLoadTableFlow()
        {
            bool retVal = false;
            // Only mode index 2 qualifies; there is no else branch because retVal already starts
            // false.
            if ((UISetting.ManufactureOption.isEnableNFSorting) &&
                    (UISetting.ManufactureOption.manufactoryModeIdx == 2))
            {
                retVal = true;
            }
            return retVal;
        }
        private bool IsDoFWSelfTest()
        {
            // FW self-test, like the speed, multi-CE and disk-format checks below, depends only on
            // its own option and not on the NF sorting switch.
            if (UISetting.ManufactureOption.isEnableFWSelfTest)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsDoRWSpeedTest()
        {
            if (UISetting.ManufactureOption.isEnableRWSpeedTest)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsDoMultiCETest()
        {
            if (UISetting.ManufactureOption.isEnableNFMultiCERW)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsDoFormatFlow()
        {
            if (UISetting.ManufactureOption.isEnableFormatDisk)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsChagngeCodeMode()
        {
            return UISetting.ManufactureOption.isEnableChangeCodeMode;
        }

        // MP SortingTime display
        private ColorSet GetUIColorParameter()
        {
            // The pass and fail font and background colors from the sorting-result UI settings are
            // packed into one ColorSet for SortingResultInfo.SettingColor.
            ColorSet cs = new ColorSet();
            cs.GetUIParameter(UISetting.SortingResultUI.FontColorPass,
                              UISetting.SortingResultUI.FontColorFail,
                              UISetting.SortingResultUI.LableBgColorPass,
                              UISetting.SortingResultUI.LableBgColorFail);
            return cs;
        }
        /// <summary>
        /// Ends a run: stops the timer, builds and shows the result text and colors, then reports
        /// to the owner through SortingFlowCompleteFunction, UpDateDelegate and
        /// StopTimeLabelDelegate, each only if it is set, and finally logs capacity and elapsed
        /// time. It expects sortingTime to be running, and errCode, the pass flags and testResult
        /// to be filled by the flows.
        /// </summary>
        protected void CompleteMsg()
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [CompleteMsg()]");
            this.sortingTime.Stop();
            TimeSpan ts = TimeSpan.FromMilliseconds(this.sortingTime.ElapsedMilliseconds);

            // Parsing pre-sorting status for display
            SortingResultInfo myResultSet = new SortingResultInfo();
            // The result object calls back into this controller for the error text and error
            // number through these two delegates.
            myResultSet.GetErrMsg += new SpecialErrMsgOutSide(this.CM_GetErrCodeMsg);
            myResultSet.GetErrCode += new SpecialErrCodeOutSide(this.CM_GetErrCodeNumber);
            myResultSet.isEnableRomUSB = this.CM_GetIsRomUSBStatus();
            // ProcessMessage fills myResultSet and returns the error text on a running error,
            // otherwise an empty string; that value prefixes the processing-time log line.
            string myPrefix = ProcessMessage(ref myResultSet);

            // Parsing return color parameter
            bool isMixMode = false;
            // sectorSetupIdx 1 means mix mode here; the same index is also what lets CM_GetBinLvl
            // compute a real bin instead of 255.
            if (UISetting.ManufactureOption.sectorSetupIdx == 1)
                isMixMode = true;
            else
                isMixMode = false;

            // Colors are chosen from the pass/fail palette using the bin level of CE 0.
            myResultSet.SettingColor(this.GetUIColorParameter(), CM_GetBinLvl(0), isMixMode);
            ShowMsg(myResultSet); // ShowUITimeRecord
            // Any nonzero errCode marks the run as failed; the flag is only set here, never
            // cleared, and is the value SortingFlowCompleteFunction receives.
            if (this.errCode != 0)
            {
                this.isMpProgressError = 1;
            }

            if (this.SortingFlowCompleteFunction != null)
            {
                this.SortingFlowCompleteFunction(this.portMappingIdx, this.isMpProgressError);
            }

            if (this.UpDateDelegate != null)
            {
                // A running error reports 255 in place of a bin level; outside sector setup 1,
                // CM_GetBinLvl also yields 255, so the owner sees the same value in both cases.
                if (CM_IsRunningError())
                {
                    this.UpDateDelegate(255);
                }
                else
                {
                    this.UpDateDelegate(CM_GetBinLvl(0));
                }
            }

            if (this.StopTimeLabelDelegate != null)
            {
                this.StopTimeLabelDelegate(this.portMappingIdx);
            }

            // diskCapacity is divided by 1024 twice to log megabytes; for example, 8,589,934,592
            // becomes 8192.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[完成 ] [容量:" + (this.diskCapacity / 1024 / 1024).ToString() + "MB]");
            // Elapsed time is truncated to whole seconds by integer division, so 12,345 ms is
            // logged as 12.
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[" + myPrefix + "Processing Time: " + (this.sortingTime.ElapsedMilliseconds / 1000).ToString() + " Seconds]");
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [CompleteMsg()]");
        }
        /// <summary>
        /// Builds the overall verdict. On a running error it sets only the error message and
        /// returns that text. Otherwise it records a pass/fail OptionStatus with a fixed Order from
        /// 0 to 4, plus pass and fail texts, for each enabled check; it adds the detail fields from
        /// MsgContextSetting, hands everything to _ResultSet, calls CombineMsg, and returns an
        /// empty string.
        /// </summary>
        private string ProcessMessage(ref SortingResultInfo _ResultSet)
        {
            string retValue = string.Empty;
            Dictionary<string, OptionStatus> myOptStatus = new Dictionary<string, OptionStatus>();
            Dictionary<string, OptionStatus> myMsgSet = new Dictionary<string, OptionStatus>();
            Dictionary<string, MsgContext> myMsgContxet = new Dictionary<string, MsgContext>();
            MessageSet myMsgSet_ = new MessageSet();

            string myKey;
            // This starts as passed and only the running-error branch sets it false; failures of
            // individual checks are carried in the OptionStatus entries instead.
            _ResultSet.SortingProcessStatus = true;

            if (CM_IsRunningError())
            {
                _ResultSet.SortingProcessStatus = false;
                // The error number is shown as three hex digits; for example, errCode 26 gives
                // "Error Code(0x01A)".
                _ResultSet.Message = CM_GetErrCodeMsg() + "\nError Code(0x" + CM_GetErrCodeNumber().ToString("X3") + ")";
                return CM_GetErrCodeMsg();
            }

            if (UISetting.ManufactureOption.isEnableNFSorting)
            {
                myKey = "高低格";
                myOptStatus.Add(myKey, new OptionStatus(myKey));
                // With one CE only CE 0 counts; with more, the format check fails only when both
                // CE 0 and CE 1 failed, so one passing CE is enough.
                if (CM_GetCECnt() == 1)
                {
                    myOptStatus[myKey].Status = CM_IsPassLowHighLvlFormat(0);
                }
                else
                {
                    if ((!CM_IsPassLowHighLvlFormat(0)) && (!CM_IsPassLowHighLvlFormat(1)))
                        myOptStatus[myKey].Status = false;
                    else
                        myOptStatus[myKey].Status = true;

                }
                myOptStatus[myKey].Order = 0;
                myMsgContxet.Add(myKey, new MsgContext(myKey));
                myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.HLForamtPass;
                myMsgContxet[myKey].FailMsg = UISetting.SortingResultUI.HLForamtFail;
            }

            if (UISetting.ManufactureOption.isEnableFWSelfTest)
            {
                myKey = "燒機";
                myOptStatus.Add(myKey, new OptionStatus(myKey));
                myOptStatus[myKey].Order = 1;

                myMsgContxet.Add(myKey, new MsgContext(myKey));
                myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.BurnInPass;
                myMsgContxet[myKey].FailMsg = UISetting.SortingResultUI.BurnInFail;

                // Burn-in is stricter: with several CEs both must pass, and a single failing CE is
                // named by appending (CE0 Fail) or (CE1 Fail) to the fail text.
                if (CM_GetCECnt() == 1)
                {
                    myOptStatus[myKey].Status = CM_IsPassBurnInTest(0);
                }
                else
                {
                    if ((CM_IsPassBurnInTest(0)) && (CM_IsPassBurnInTest(1)))
                    {
                        myOptStatus[myKey].Status = true;
                    }
                    else if ((!CM_IsPassBurnInTest(0)) && (!CM_IsPassBurnInTest(1)))
                    {
                        myOptStatus[myKey].Status = false;
                        // When both CEs fail, the fail text is kept as it is, with null turned
                        // into an empty string.
                        myMsgContxet[myKey].FailMsg = myMsgContxet[myKey].FailMsg ?? "";
                    }
                    else if ((!CM_IsPassBurnInTest(0)) && (CM_IsPassBurnInTest(1)))
                    {
                        myOptStatus[myKey].Status = false;
                        myMsgContxet[myKey].FailMsg += "(CE0 Fail)";
                    }
                    else
                    {
                        myOptStatus[myKey].Status = false;
                        myMsgContxet[myKey].FailMsg += "(CE1 Fail)";
                    }
                }
            }

            if (UISetting.ManufactureOption.isEnableRWSpeedTest)
            {
                myKey = "測速";
                myOptStatus.Add(myKey, new OptionStatus(myKey));
                myOptStatus[myKey].Order = 2;
                myOptStatus[myKey].Status = CM_IsPassRWSpeedTest();

                myMsgContxet.Add(myKey, new MsgContext(myKey));
                myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.SpeedPass;
                myMsgContxet[myKey].FailMsg = UISetting.SortingResultUI.SpeedFail;
            }

            if (UISetting.ManufactureOption.isEnableNFMultiCERW)
            {
                myKey = "測試單雙貼";
                myOptStatus.Add(myKey, new OptionStatus(myKey));
                myOptStatus[myKey].Order = 3;
                myOptStatus[myKey].Status = CM_IsPassMultiCE();

                myMsgContxet.Add(myKey, new MsgContext(myKey));
                myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.MultiCEPass;
                myMsgContxet[myKey].FailMsg = UISetting.SortingResultUI.MultiCEFail;
            }

            if (UISetting.ManufactureOption.isEnableFormatDisk)
            {
                myKey = "格式化";
                myOptStatus.Add(myKey, new OptionStatus(myKey));
                myOptStatus[myKey].Order = 4;
                myOptStatus[myKey].Status = CM_IsPassDiskFormat();

                myMsgContxet.Add(myKey, new MsgContext(myKey));
                // The disk-format pass text reuses an earlier check's pass text, in this order:
                // the HL-format text, then the burn-in text, then the speed text when speed or
                // multi-CE testing is on. If none of these applies, PassMsg stays as MsgContext
                // created it.
                if (myOptStatus.Keys.Contains("高低格"))
                    myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.HLForamtPass;
                else if (myOptStatus.Keys.Contains("燒機"))
                    myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.BurnInPass;
                else if ((!myOptStatus.Keys.Contains("高低格")) &&
                         (!myOptStatus.Keys.Contains("燒機")))
                {
                    if ((UISetting.ManufactureOption.isEnableRWSpeedTest) || (UISetting.ManufactureOption.isEnableNFMultiCERW))
                        myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.SpeedPass;
                }
                else
                    myMsgContxet[myKey].PassMsg = UISetting.SortingResultUI.ForamtPass;

                myMsgContxet[myKey].FailMsg = UISetting.SortingResultUI.ForamtFail;
            }

            // myMsgSet collects the detail fields, myMsgSet_ the pass and fail texts, and
            // myOptStatus the verdicts; all three are handed to _ResultSet before CombineMsg is
            // called.
            MsgContextSetting(myMsgSet);
            myMsgSet_.SetContext(myMsgContxet);
            _ResultSet.GetConditionSet(myOptStatus);
            _ResultSet.GetMPDetial(myMsgSet);
            _ResultSet.ChangeMsgSet(myMsgSet_);
            _ResultSet.CombineMsg();

            return retValue;
        }
        /// <summary>
        /// Copies the composed message, and the colors chosen by SettingColor, onto this port's
        /// main-form label, always in 12 pt Arial, centered.
        /// </summary>
        private void ShowMsg(SortingResultInfo ResultSet)
        {
            this.mainFormPortLabel.Text = ResultSet.Message;
            this.mainFormPortLabel.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular);
            this.mainFormPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mainFormPortLabel.BackColor = ResultSet.BgColor;
            this.mainFormPortLabel.ForeColor = ResultSet.FontColor;
        }
        /// <summary>
        /// Adds one OptionStatus for each enabled entry of MsgDetialStatus, keyed by the
        /// MsgDetialName entry at the same index and ordered by that index, so MsgDetialName must
        /// be at least as long. Status is always true because only enabled entries reach this
        /// point. A name repeated among enabled entries makes Dictionary.Add throw, and a name not
        /// matched by the switch gets an entry with no Msg set.
        /// </summary>
        private void MsgContextSetting(Dictionary<string, OptionStatus> MsgFormObj)
        {
            for (int myCnt = 0; myCnt < UISetting.SortingResultUI.MsgDetialStatus.Length; myCnt++)
            {
                if (UISetting.SortingResultUI.MsgDetialStatus[myCnt])
                {
                    string myKey = UISetting.SortingResultUI.MsgDetialName[myCnt];
                    MsgFormObj.Add(myKey, new OptionStatus(myKey));
                    MsgFormObj[myKey].Order = myCnt;
                    MsgFormObj[myKey].Status = UISetting.SortingResultUI.MsgDetialStatus[myCnt];
                    switch (myKey)
                    {
                        case "Speed":
                            if (UISetting.ManufactureOption.isEnableRWSpeedTest)
                                MsgFormObj[myKey].Msg = " W: " + CM_GetWSpeed().ToString("f2") + ", R: " + CM_GetRSpeed().ToString("f2");
                            break;
                        case "CE":
                            MsgFormObj[myKey].Msg = Convert.ToString(CM_GetCECnt()) + " CE";
                            break;
                        case "SN":
                            // The serial number starts on a new line of the label.
                            MsgFormObj[myKey].Msg = "\n" + CM_GetUSBSerialNumber();
                            break;
                        case "BinLevel":
                            // The bin is shown only for real levels; -1, and the 255 that
                            // CM_GetBinLvl returns outside sector setup 1, are skipped.
                            if ((CM_GetBinLvl(0) != -1) && (CM_GetBinLvl(0) != 255))
                                MsgFormObj[myKey].Msg = "_Bin" + CM_GetBinLvl(0) + ", ";
                            break;
                        case "Capacity":
                            if (CM_GetCECnt() == 1)
                            {
                                MsgFormObj[myKey].Msg = CM_GetCapacity(0) + "MB, ";
                            }
                            else
                            {
                                // The two ints are added before the string is joined, because +
                                // binds left to right: 4096 and 4096 give "8192MB, ". Only CE 0
                                // and CE 1 are summed.
                                MsgFormObj[myKey].Msg = CM_GetCapacity(0) + CM_GetCapacity(1) + "MB, ";
                            }
                            break;
                        case "NFMode":
                            MsgFormObj[myKey].Msg = GetNFModeString();
                            break;
                        case "NFType":
                            MsgFormObj[myKey].Msg = CM_GetNFType() + ", ";
                            break;
                    }
                }
            }
        }

        // Common function for Sorting/Tester
        private bool CM_IsRunningError()
        {
            return this.isRunningError;
        }

        private bool CM_IsPassLowHighLvlFormat(byte ceIdx)
        {
            // Callers in this code pass only CE index 0 or 1.
            bool retValue = this.isPassLowHighLvlFormat[ceIdx];
            return retValue;
        }
        private bool CM_IsPassDiskFormat()
        {
            return this.isPassDiskFormat;
        }
        private bool CM_IsPassBurnInTest(byte ceIdx)
        {
            // This is the per-CE verify-data flag from the FW burn-in test.
            bool retValue = this.testResult.fwBurnInTestIsPassVerifyData[ceIdx];
            return retValue;
        }
        private bool CM_IsPassMultiCE()
        {
            return this.testResult.isPassMultiCETesting;
        }
        /// <summary>
        /// The speed test passes only when both the read flag and the write flag are true; either
        /// one false gives false.
        /// </summary>
        private bool CM_IsPassRWSpeedTest()
        {
            bool retValue = true;
            if (!this.testResult.rwSpeedTestIsPassReadSpeed || !this.testResult.rwSpeedTestIsPassWriteSpeed)
            {
                retValue = false;
            }
            return retValue;
        }
        private bool CM_IsPassRSpeedTest()
        {
            return this.testResult.rwSpeedTestIsPassReadSpeed;
        }
        private bool CM_IsPassWSpeedTest()
        {
            return this.testResult.rwSpeedTestIsPassWriteSpeed;
        }
        private string CM_GetUSBSerialNumber()
        {
            return this.serialNumberFinal;
        }
        private string CM_GetNFType()
        {
            return this.NFCFG.type;
        }
        private byte CM_GetCECnt()
        {
            return this.numOfCE;
        }
        private int CM_GetCapacity(byte ceIdx)
        {
            return this.ceCapacity[ceIdx];
        }
        /// <summary>
        /// Maps a CE's ink mode to its display name by the enum's integer value in
        /// FTLInkModeName.ftlInkModeName, or to "X" when the mode is UNKOWN_MODE.
        /// </summary>
        private string CM_GetNFOpMode(byte ceIdx)
        {
            FTLInkModeName fn = new FTLInkModeName();
            if (this.ceInkMode[ceIdx] == InkModeGroup.UNKOWN_MODE)
            {
                return "X";
            }
            else
                return fn.ftlInkModeName[(int)this.ceInkMode[ceIdx]];
        }
        /// <summary>
        /// Returns 255 unless sectorSetupIdx is 1. In that case the bin comes from
        /// BinClassInfo.GetBinLevel, using the total disk capacity in MB (diskCapacity / 1024 /
        /// 1024, truncated) and this CE's ink mode.
        /// </summary>
        private int CM_GetBinLvl(byte ceIdx)
        {
            int NF_OPMODE = 255;
            int CAPACITY = (int)(this.diskCapacity / 1024 / 1024);

            if (UISetting.ManufactureOption.sectorSetupIdx == 1)
            {
                NF_OPMODE = BinClassInfo.GetBinLevel(CAPACITY, this.ceInkMode[ceIdx]);
            }

            return NF_OPMODE;
        }
        private double CM_GetRSpeed()
        {
            return this.testResult.rwSpeedTestReadSpeed;
        }
        private double CM_GetWSpeed()
        {
            return this.testResult.rwSpeedTestWriteSpeed;
        }
        private int CM_GetErrCodeNumber()
        {
            return this.errCode;
        }
        /// <summary>
        /// The errMessage entry for errCode is used as a resource name in the
        /// MelteRio.Language.MessagePack resources of the executing assembly to get the localized
        /// text. If that lookup throws, the raw entry itself is returned.
        /// </summary>
        private string CM_GetErrCodeMsg()
        {
            try
            {
                ResourceManager rm = new ResourceManager("MelteRio.Language.MessagePack", Assembly.GetExecutingAssembly());
                return rm.GetString(ERRCode.errMessage[this.errCode]);
            }
            catch
            {
                return ERRCode.errMessage[this.errCode];
            }
        }
        private byte CM_GetPlaneNumber()
        {
            return (byte)this.NFCFG.phyPlaneCountPerDie;
        }
        private bool CM_GetIsRomUSBStatus()
        {
            return this.isEnableRomUSB;
        }
        /// <summary>
        /// Writes the manufacture table of every entry in MPParameters back to the flash. It
        /// enables the disk, maps CE slots to physical CEs from the vendor info, and sends ink-die
        /// and NF configuration; it then selects each physical CE and writes that entry's table
        /// when isEnableManuInfoBlk is on. A failed vendor-info read is logged and makes the result
        /// false, but the remaining steps still run.
        /// </summary>
        public bool MFTFlow_WriteManufactureTable(object sender) // Write back manufacture table part.
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [MFTFlow_WriteManufactureTable()]");
            bool retVal = true;
            BackgroundWorker bw = sender as BackgroundWorker;
            // Enable disk
            if (EnableDiskFlow(bw) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [EnableDiskFlow()]");
                return false;
            }

            // Vendor info is read into a 512-byte buffer; only byte 16 and bytes 400 to 403 are
            // used below.
            byte[] deviceInfo = new byte[512];

            if (GalnotoIO.ROMFunction_GetDeviceVendorInfo(deviceInfo) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ROMFunction_GetDeviceVendorInfo!!!]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                retVal = false;
            }

            // When byte 16 is 81 or more, bytes 400 to 403 give the physical index for CE slots 0
            // to 3 directly. Below 81, byte 400 equal to 1 maps slot 0 to physical 0, and byte 401
            // equal to 1 maps slot 1 to physical 2; all other slots keep whatever physicalCEIdxMap
            // held before.
            if (deviceInfo[16] >= 81)
            {
                physicalCEIdxMap[0] = deviceInfo[400];
                physicalCEIdxMap[1] = deviceInfo[401];
                physicalCEIdxMap[2] = deviceInfo[402];
                physicalCEIdxMap[3] = deviceInfo[403];
            }
            else
            {
                if (deviceInfo[400] == 1)
                {
                    physicalCEIdxMap[0] = 0;
                }
                if (deviceInfo[401] == 1)
                {
                    physicalCEIdxMap[1] = 2;
                }
            }

            // Set NF config to nand chip
            if (SendInkDieMPISP() == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SendInkDieMPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            if (SendNFCfg2MPISP(0) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [SendNFCfg2MPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            // Entry myCnt is written on physical CE physicalCEIdxMap[myCnt], so MPParameters and
            // the map share indices. A failed selection returns false without logging or setting
            // errCode here.
            for (byte myCnt = 0; myCnt < this.MPParameters.Count; myCnt++)
            {
                if (SelectPhysicalCE(physicalCEIdxMap[myCnt]) == false)
                {
                    return false;
                }
                if (UISetting.SortingSetting.COMMON.isEnableManuInfoBlk)
                {
                    // WriteManufactureTable reports its own error code through errCode.
                    if (MPParameters[myCnt].manufactureClass.WriteManufactureTable(out errCode) == false)
                    {
                        Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [WriteManufactureTable()]");
                        return false;
                    }
                }
            }
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [MFTFlow_WriteManufactureTable()]");
            return retVal;
        }
        /// <summary>
        /// Full write-back. If any entry reports no manufacture table, it returns true without
        /// touching the device. Otherwise it sends the configuration, copies test results into the
        /// in-memory tables, writes them, and enables the disk again.
        /// </summary>
        public bool MFTFlow_WriteMainFlow(object sender)
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [MFTFlow_WriteMainFlow()]");
            bool retVal = true;
            BackgroundWorker bw = sender as BackgroundWorker;

            for (byte myCnt = 0; myCnt < this.MPParameters.Count; myCnt++)
            {
                // Check manufacture table status , makesure manufacture table exist
                if (MPParameters[myCnt].manufactureClass.GetManufactureTableStatus() == false)
                {
                    // If manufacture table does not exist , no need to wirte back
                    return true;
                }
            }

            // Set NF config to nand chip
            if (SendInkDieMPISP() == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [SendInkDieMPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            if (SendNFCfg2MPISP(0) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [SendNFCfg2MPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            // Update Manufacture Table
            MFTFlow_UpdateMT();
            // Test results were copied into the tables on the line above, so this write stores
            // this run's results; it also enables the disk and re-sends the configuration itself
            // before writing.
            if (MFTFlow_WriteManufactureTable(bw) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [MFTFlow_WriteManufactureTable()]");
                return false;
            }

            if (EnableDiskFlow(bw) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [EnableDiskFlow()]");
                return false;
            }

            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [MFTFlow_WriteMainFlow()]");
            return retVal;
        }
        /// <summary>
        /// Reads each entry's manufacture table from the flash. After the FW info is fetched, all
        /// tables are marked invalid, so any later early return leaves them invalid. A sorting-tool
        /// version below 1200 returns true at that point, without touching the device or enabling
        /// the disk. Otherwise it maps CEs, sends configuration, reads each table on its physical
        /// CE, and enables the disk only if the vendor-info read also succeeded.
        /// </summary>
        public bool MFTFlow_ReadMainFlow()
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [MFTFlow_ReadMainFlow()]");
            bool retVal = true;
            HLF_Info mpInfo;

            // Get version information
            if (this.GetFWRunningInfo(out mpInfo) == false) return false;

            for (byte myCnt = 0; myCnt < this.MPParameters.Count; myCnt++)
            {
                // Set manufacture table to invalid , prevent from reading error
                MPParameters[myCnt].manufactureClass.SetInvalidManufactureTable();
            }

            if (mpInfo.sortingToolVersion < 1200) return true;

            byte[] deviceInfo = new byte[512];
            if (GalnotoIO.ROMFunction_GetDeviceVendorInfo(deviceInfo) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ROMFunction_GetDeviceVendorInfo!!!]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                retVal = false;
            }

            if (deviceInfo[16] >= 81)
            {
                physicalCEIdxMap[0] = deviceInfo[400];
                physicalCEIdxMap[1] = deviceInfo[401];
                physicalCEIdxMap[2] = deviceInfo[402];
                physicalCEIdxMap[3] = deviceInfo[403];
            }
            else
            {
                if (deviceInfo[400] == 1)
                {
                    physicalCEIdxMap[0] = 0;
                }
                if (deviceInfo[401] == 1)
                {
                    physicalCEIdxMap[1] = 2;
                }
            }

            // Set NF config to nand chip
            if (SendInkDieMPISP() == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [SendInkDieMPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            if (SendNFCfg2MPISP(0) == false)
            {
                Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [SendNFCfg2MPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            for (byte myCnt = 0; myCnt < this.MPParameters.Count; myCnt++)
            {
                if (SelectPhysicalCE(physicalCEIdxMap[myCnt]) == false)
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [InitialEraseMPFlow()]");
                    return false;
                }

                if (MPParameters[myCnt].manufactureClass.GetMFDataFromNF() == false)
                {
                    Addon.LogSystem.WriteLogFile(portMappingIdx, "[ERR] [GetMFDataFromNF()]");
                    return false;
                }
                // If the manufacture table cannot found , it still need to mount disk , since the manufacture table does not affect the main flow
            }
            if (retVal == true)
            {
                // EnableDiskFlow receives null as its sender here, whereas the write flows pass
                // their BackgroundWorker.
                retVal = EnableDiskFlow(null);
            }
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [MFTFlow_ReadMainFlow()]");
            return retVal;
        }
        /// <summary>
        /// Copies this run's results into each entry's in-memory manufacture table, for the enabled
        /// tests only, then calls SetTable_CustomColumn on every entry; nothing is written to the
        /// device. Burn-in uses the per-CE flag at the entry's own index, while the speed and
        /// multi-CE results are the same for every entry.
        /// </summary>
        public void MFTFlow_UpdateMT()
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [MFTFlow_UpdateMT()]");
            for (byte myCnt = 0; myCnt < this.MPParameters.Count; myCnt++)
            {
                if (UISetting.ManufactureOption.isEnableFWSelfTest)
                {
                    MPParameters[myCnt].manufactureClass.SetTable_FWBurnInTestResult(this.testResult.fwBurnInTestIsPassVerifyData[myCnt],
                                                                    this.testResult.fwBurnInTestPassClass,
                                                                    this.testResult.fwBurnInCostTime);
                }
                if (UISetting.ManufactureOption.isEnableRWSpeedTest)
                {
                    MPParameters[myCnt].manufactureClass.SetTable_RWSpeedTestResult(this.testResult.rwSpeedTestIsPassVerifyData,
                                                                   this.testResult.rwSpeedTestWriteSpeed,
                                                                   this.testResult.rwSpeedTestReadSpeed,
                                                                   this.testResult.rwSpeedTestIsPassWriteSpeed,
                                                                   this.testResult.rwSpeedTestIsPassReadSpeed);
                }
                if (UISetting.ManufactureOption.isEnableNFMultiCERW)
                {
                    MPParameters[myCnt].manufactureClass.SetTable_MultiCETestResult(this.testResult.isPassMultiCETesting);
                }
                MPParameters[myCnt].manufactureClass.SetTable_CustomColumn();
            }
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [MFTFlow_UpdateMT()]");
        }
        /// <summary>
        /// Sets the port, board and platform numbers only on the last entry of MPParameters; with
        /// an empty list, Count - 1 is -1 and the indexer throws.
        /// </summary>
        public void MFTFlow_UpdatePlatformInfo()
        {
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Enter] [MFTFlow_UpdatePlatformInfo()]");
            // The port number runs from 1 to 4, taken from the port index modulo 4; for example,
            // portMappingIdx 6 gives 6 % 4 + 1 = 3.
            this.MPParameters[this.MPParameters.Count - 1].manufactureClass.SetTable_PortNumber((byte)((this.portMappingIdx % 4) + 1));
            if (UISetting.USBPortMappingOption.portMappingMethodIdx == 2)
            {
                this.MPParameters[this.MPParameters.Count - 1].manufactureClass.SetTable_BoardNumber((byte)(this.boardNumber));
            }
            else // Cannot get the board number for solution0
            {
                this.MPParameters[this.MPParameters.Count - 1].manufactureClass.SetTable_BoardNumber(255);
            }
            this.MPParameters[this.MPParameters.Count - 1].manufactureClass.SetTable_PlatformNumber(UISetting.ManufactureTableSetting.platformNumber);
            Addon.LogSystem.WriteLogFile(portMappingIdx, "[Done ] [MFTFlow_UpdatePlatformInfo()]");
        }
        /// <summary>
        /// Copies sourceDirName into destDirName, recursing into subdirectories when copySubDirs is
        /// set. Each created directory and each copied file is reported through sender, cast to
        /// BackgroundWorker, which must therefore have progress reporting enabled. Any failure sets
        /// errCode and makes the result false.
        /// </summary>
        private bool DirectoryCopy(object sender, string sourceDirName, string destDirName, bool copySubDirs)
        {
            bool retVal = true;
            BackgroundWorker bw = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();
            
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                retVal = false;
                errCode = CommonSetting.ERRCode.PRELOAD_SOURCE_FAIL;
            }

            // A missing source directory sets errCode PRELOAD_SOURCE_FAIL and returns false, and nothing is
            // created.
            if (retVal == true)
            {
                DirectoryInfo[] dirs = dir.GetDirectories();

                // If the destination directory doesn't exist, create it. 
                if (!Directory.Exists(destDirName))
                {
                    try
                    {
                        fs.Message = "Preload - Create Directory : " + dir.Name;
                        bw.ReportProgress(1, fs);

                        Directory.CreateDirectory(destDirName);
                    }
                    catch (Exception e)
                    {
                        // A failed create only marks the result as failed; the file loop below
                        // still runs, and any file copy into the missing directory then fails too.
                        retVal = false;
                        errCode = CommonSetting.ERRCode.PRELOAD_CREATE_FILE_FAIL;
                    }
                }

                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo file in files)
                {
                    fs.Message = "Preload - Copy File : " + file.Name;
                    bw.ReportProgress(1, fs);

                    string temppath = Path.Combine(destDirName, file.Name);
                    // After a failure, copyFileName still holds the name of the file that failed,
                    // because the loop breaks right after this assignment.
                    copyFileName = file.Name;
                    try
                    {
                        // Existing destination files are never overwritten: CopyTo with overwrite
                        // set to false fails, which ends the copy with errCode PRELOAD_CREATE_FILE_FAIL.
                        file.CopyTo(temppath, false);
                    }
                    catch (Exception e)
                    {
                        retVal = false;
                        errCode = CommonSetting.ERRCode.PRELOAD_CREATE_FILE_FAIL;
                        break;
                    }
                }

                // If copying subdirectories, copy them and their contents to new location. 
                if (copySubDirs)
                {
                    // Subdirectories are handled only if every file at this level copied. Each
                    // recursive call passes the same worker, and the first failing subtree stops
                    // the loop.
                    if (retVal == true)
                    {
                        foreach (DirectoryInfo subdir in dirs)
                        {
                            string temppath = Path.Combine(destDirName, subdir.Name);
                            retVal &= DirectoryCopy(bw, subdir.FullName, temppath, copySubDirs);
                            if (retVal == false)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Checks that every file under sourceDirName has an identical copy under destDirName,
        /// recursing the same way DirectoryCopy does. It compares lengths, then 2048-byte chunks.
        /// Files that exist only in the destination are not looked at.
        /// </summary>
        private bool DirectoryCompare(object sender, string sourceDirName, string destDirName, bool copySubDirs)
        {
            bool retVal = true;
            int bufferLen = 2048;
            byte[] arrayRev = new byte[bufferLen];
            byte[] arraySend = new byte[bufferLen];
            
            BackgroundWorker bw = sender as BackgroundWorker;
            FlowStatus fs = new FlowStatus();

            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                retVal = false;
                errCode = CommonSetting.ERRCode.PRELOAD_SOURCE_FAIL;
            }

            if (retVal == true)
            {
                FileInfo[] files = dir.GetFiles();
                DirectoryInfo[] dirs = dir.GetDirectories();

                foreach (FileInfo file in files)
                {
                    fs.Message = "Preload - Compare File : " + file.Name;
                    bw.ReportProgress(1, fs);

                    string temppath = Path.Combine(destDirName, file.Name);
                    copyFileName = file.Name;
                    FileStream CheckFile = null;

                    // A destination file that is missing sets errCode PRELOAD_COMPARE_FAIL but does not break the
                    // loop. The remaining files are still compared.
                    if (!File.Exists(temppath))
                    {
                        retVal = false;
                        errCode = CommonSetting.ERRCode.PRELOAD_COMPARE_FAIL;
                    }
                    else
                    {
                        // Opening the source is tried up to 10 times, 1 second apart, roughly 10
                        // seconds in all, with FileShare.ReadWrite so another process may still
                        // have the file open. If every attempt fails, CheckFile stays null.
                        for (Int32 retry = 10; retry > 0; retry--)
                        {
                            try
                            {
                                CheckFile = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            }
                            catch (Exception e)
                            {
                                Thread.Sleep(1000);
                                continue;
                            }
                            break;
                        }

                        if (CheckFile == null)
                        {
                            retVal = false;
                            errCode = CommonSetting.ERRCode.PRELOAD_COMPARE_FAIL;
                            // This break leaves the file loop, so no later file or subdirectory is
                            // checked.
                            break;
                        }

                        FileStream CheckFile2 = new FileStream(temppath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                        // A length mismatch marks failure, but the chunk comparison still runs
                        // before the loop stops on this file.
                        if (CheckFile.Length != CheckFile2.Length)
                        {
                            retVal = false;
                            errCode = CommonSetting.ERRCode.PRELOAD_COMPARE_FAIL;
                        }

                        // The loop runs Length / 2048 + 1 times; for example, a 5000-byte file
                        // gives 5000 / 2048 = 2, so three reads of up to 2048 bytes each, with the
                        // whole buffers compared every time.
                        for (int i = 0; i <= CheckFile.Length / bufferLen; i++)
                        {
                            CheckFile.Read(arrayRev, 0, bufferLen);

                            try
                            {
                                CheckFile2.Read(arraySend, 0, bufferLen);
                            }
                            catch (Exception e)
                            {
                                retVal = false;
                                errCode = CommonSetting.ERRCode.PRELOAD_COMPARE_FAIL;
                                break;
                            }

                            if (Enumerable.SequenceEqual(arrayRev, arraySend) == false)
                            {
                                retVal = false;
                                errCode = CommonSetting.ERRCode.PRELOAD_COMPARE_FAIL;
                                break;
                            }
                        }

                        CheckFile.Close();
                        CheckFile2.Close();

                        // Apart from a missing destination file, the first failing file ends the
                        // comparison.
                        if (retVal == false)
                        {
                            break;
                        }
                    }
                }
                // If copying subdirectories, compare them and their contents with the new location. 
                if (copySubDirs)
                {
                    if (retVal == true)
                    {
                        foreach (DirectoryInfo subdir in dirs)
                        {
                            string temppath = Path.Combine(destDirName, subdir.Name);
                            // A failure in any subdirectory is reported as PRELOAD_COMPARE_FAIL, the
                            // compare-mismatch code.
                            retVal &= DirectoryCompare(bw, subdir.FullName, temppath, copySubDirs);
                            if (retVal == false)
                            {
                                errCode = CommonSetting.ERRCode.PRELOAD_COMPARE_FAIL;
                                break;
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        public bool OpenDevice()
        {
            // A new GalnotoIO is bound to this port's hub and port IDs every time. CloseDevice
            // uses whichever instance was opened last.
            this.GalnotoIO = new DeviceIO.GalnotoIO(this.USBPortInfo.deviceHubId, this.USBPortInfo.devicePortId);
            return this.GalnotoIO.OpenDevice(this.USBPortInfo.storagePath);
        }
        public bool CloseDevice()
        {
            return this.GalnotoIO.CloseDevice();
        }

        /// <summary>
        /// There is one entry per CE slot; the flows above index physicalCEIdxMap,
        /// fwBurnInTestIsPassVerifyData and the CE selection at the same position.
        /// </summary>
        protected List<MPParameter> MPParameters = new List<MPParameter>();
        private string previousMessage = "Initial Sorting...";

        /// <summary>
        /// This is static, so every instance of DGFlow_MainCtrlXL shares this one lock object.
        /// </summary>
        protected static Object lockStart = new Object();

        /// <summary>
        /// Carries the text passed as user state to ReportProgress by the preload copy and compare.
        /// </summary>
        public struct FlowStatus
        {
            public string Message;
        }
    }
}
