/*
 * Turns the per-option results of one sorting run into a display message and a font and background
 * colour pair. ChangeMsgSet, GetConditionSet and GetMPDetial must run first, because CombineMsg
 * and SettingColor read those references without null checks. CombineMsg joins a headline built
 * from the conditions in Order sequence with a detail block built from the detail entries. A
 * failed condition can replace that block with text supplied through the two error events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelsaRix
{
    class SortingResultInfo
    {
        public event SpecialErrMsgOutSide GetErrMsg;
        public event SpecialErrCodeOutSide GetErrCode;
        public string Message;
        public bool SortingProcessStatus;
        public bool isEnableRomUSB=false;
        private MessageSet MsgSet;

        private Dictionary<string, OptionStatus> ConditionStatus;
        private Dictionary<string, OptionStatus> MPMsgDetail;
        public Color FontColor;
        public Color BgColor;
        public void ChangeMsgSet(MessageSet _MsgSet)
        {
            this.MsgSet = _MsgSet;
        }
        public void CombineMsg()
        {
            Message = GetTitle() + GetMidMsg();
        }
        public void GetConditionSet(Dictionary<string,OptionStatus> ConditionSet)
        {
            this.ConditionStatus = ConditionSet;
        }
        public void GetMPDetial( Dictionary<string, OptionStatus> _MPDetial)
        {
            MPMsgDetail = _MPDetial;
        }

        /// <summary>
        /// The background comes from the bin table and the font starts as pass. Then every enabled
        /// manufacture option whose condition entry failed overrides both with the fail colours.
        /// </summary>
        public void SettingColor(ColorSet _ColorSet, int BinIdx, bool Optimization)
        {
            if (SortingProcessStatus)
            {
                if (Optimization)
                {
                    // Only an index inside the bin table picks a bin colour; -1 or an index past
                    // the end falls back to noBinColor. With four bin colours, BinIdx 2 uses
                    // binColor[2] and BinIdx 4 uses noBinColor.
                    if(BinIdx>= UISetting.NandFlashBinSetting.binColor.Length||BinIdx==-1)
                    {
                        BgColor = Color.FromArgb(UISetting.NandFlashBinSetting.noBinColor);
                    }
                    else
                    {
                        BgColor = Color.FromArgb(UISetting.NandFlashBinSetting.binColor[BinIdx]);
                    }
                }
                else
                {
                    BgColor = Color.FromArgb(UISetting.NandFlashBinSetting.noBinColor);
                }
                FontColor = _ColorSet.FontColorPass;
                var t = new Dictionary<string, OptionStatus>(ConditionStatus);
                if (t.ContainsKey("測試單雙貼")) t.Remove("測試單雙貼");
                if(UISetting.ManufactureOption.isEnableNFSorting)
                {
                    if (!t["高低格"].Status)
                    {
                        FontColor = _ColorSet.FontColorFail;
                        BgColor = _ColorSet.BgColorFail;
                    }
                }
                if (UISetting.ManufactureOption.isEnableFWSelfTest)
                {
                    if (!t["燒機"].Status)
                    {
                        FontColor = _ColorSet.FontColorFail;
                        BgColor = _ColorSet.BgColorFail;
                    }
                }
                if (UISetting.ManufactureOption.isEnableFormatDisk)
                {
                    if (!t["格式化"].Status)
                    {
                        FontColor = _ColorSet.FontColorFail;
                        BgColor = _ColorSet.BgColorFail;
                    }
                }
                if (UISetting.ManufactureOption.isEnableRWSpeedTest)
                {
                    if (!t["測速"].Status)
                    {
                        FontColor = _ColorSet.FontColorFail;
                        BgColor = _ColorSet.BgColorFail;
                    }
                }
            }
            else
            {
                FontColor = _ColorSet.FontColorFail;
                BgColor = _ColorSet.BgColorFail;
            }
        }
        /// <summary>
        /// Walks the conditions in ascending Order. Entries with Order 1 or below act as gates: a
        /// pass replaces the title with that entry's pass message, and a fail returns its fail
        /// message at once. The first entry with a higher Order decides the tail and returns. If no
        /// such entry exists, the last gate's title is returned, or null for an empty set.
        /// </summary>
        private string GetTitle()
        {
            string Title=null;
            var MsgOrder = from x in ConditionStatus
                           orderby x.Value.Order
                           select x;
            foreach (var t in MsgOrder)
            {
                if (t.Value.Order > 1)
                {
                    // When the "格式化" key exists it decides the tail, whichever entry reached this
                    // branch. The higher-Order entry's own pass message is used only in the else
                    // branch.
                    if (this.ConditionStatus.ContainsKey("格式化"))
                    {
                        if (this.ConditionStatus.ContainsKey("測試單雙貼"))
                        {
                            if (!ConditionStatus["測試單雙貼"].Status)
                            {
                                Title = Title + CheckMsg("測速") + MsgSet.GetFailMsg("測試單雙貼");
                                return Title;
                            }
                        }

                        if (ConditionStatus["格式化"].Status)
                        {
                            Title = MsgSet.GetPassMsg("格式化")+CheckMsg("測速")+ CheckMsg("測試單雙貼");
                        }
                        else
                        {
                            Title = MsgSet.GetFailMsg("格式化");
                            return Title;
                        }
                    }
                    else
                    {
                        if (Title==null)
                        {
                            Title = MsgSet.GetPassMsg(t.Key)+CheckMsg("測速")+ CheckMsg("測試單雙貼");
                        }
                        else
                        {
                            Title = Title + CheckMsg("測速")+ CheckMsg("測試單雙貼");
                        }
                    }     
                    return Title;
                }
                else
                {
                    if (t.Value.Status)
                    {
                        Title = MsgSet.GetPassMsg(t.Key);
                    }
                    else
                    {
                        Title = MsgSet.GetFailMsg(t.Key);
                        return Title;
                    }
                }
            }
            return Title;
        }
        /// <summary>
        /// Starts with a newline and appends the text of each detail entry whose Status is true, in
        /// ascending Order. Failing checks may then replace the result.
        /// </summary>
        private string GetMidMsg()
        {
            string midMsg="\n";
            var MsgOrder = from x in MPMsgDetail
                           orderby x.Value.Order
                           select x;
            if (this.isEnableRomUSB)
            {
                // Changes the shared OptionStatus object, so the caller also sees SN as failed
                // afterwards. The indexer throws if there is no SN entry.
                MPMsgDetail["SN"].Status = false;
            }
            foreach (var t in MsgOrder)
            {              
                if (t.Value.Option == "Speed")
                {
                    // When "測速" is the only condition, the Speed entry alone forms the block: its
                    // text if it passes, otherwise empty. In any other case Speed is appended like
                    // every other entry.
                    if (ConditionStatus.ContainsKey("測速")&&ConditionStatus.Count==1)
                    {
                        if (t.Value.Status)
                        {
                            midMsg = Convert.ToString(t.Value.Msg);
                            break;
                        }
                        else midMsg = "";
                        break;
                    }
                }
                if (t.Value.Status)
                    midMsg += Convert.ToString(t.Value.Msg);
            }
            // The first failing key in this order wins. A failing "測試單雙貼" returns before the "格式化"
            // check, keeping the collected text.
            if (!MidMsgCheckStatus("高低格",ref midMsg)) return midMsg;
            if (!MidMsgCheckStatus("燒機", ref midMsg)) return midMsg;
            if (ConditionStatus.ContainsKey("測試單雙貼"))
            {
                if (!ConditionStatus["測試單雙貼"].Status)
                {
                    return midMsg;
                }
            }
            if (!MidMsgCheckStatus("格式化", ref midMsg)) return midMsg;
            return midMsg;
        }
        /// <summary>
        /// Returns true when the key is absent or passing, leaving Msg as it is. On failure Msg is
        /// cleared and, if GetErrMsg has a handler, is set to that text plus the code in at least
        /// three uppercase hex digits. For example, code 26 gives "Error Code(0x01A)". GetErrCode
        /// is then invoked without its own check.
        /// </summary>
        private bool MidMsgCheckStatus(string Option,ref string Msg)
        {
            bool status = true;
            if (ConditionStatus.ContainsKey(Option))
            {
                if (ConditionStatus[Option].Status) Msg = Msg + "";
                else
                {
                    Msg = "";
                    if (GetErrMsg != null)
                    {Msg = Msg + "\n" + this.GetErrMsg() + "\nError Code(0x" + GetErrCode().ToString("X3") + ")";}
                    status = false;
                }
            }
            return status;
        }
        /// <summary>
        /// Returns the key's fail message only when the key is present and failing, and otherwise
        /// an empty string, so callers can always append the result.
        /// </summary>
        private string CheckMsg(string Option)
        {
            string msg = "";
            if (ConditionStatus.ContainsKey(Option) && !ConditionStatus[Option].Status) msg = MsgSet.GetFailMsg(Option);
            return msg;
        }
    }
}
