/*
 * Holds option-keyed pass and fail message texts, plus per-option results. MessageSet looks up
 * MsgContext entries by option name. OptionStatus carries one option's result, its detail text and
 * the Order that SortingResultInfo sorts by.
 */
using System.Collections.Generic;

namespace WelsaRix
{
    class MessageSet
    {
        private Dictionary<string, MsgContext> MsgSet;
        public MessageSet()
        {
            MsgSet = new Dictionary<string, MsgContext>();
        }
        public void SetContext(Dictionary<string, MsgContext> Context)
        {
            // Keeps the passed dictionary itself, so later edits by the caller are visible here
            // and the empty dictionary from the constructor is dropped.
            MsgSet = Context;
        }
        /// <summary>
        /// Both getters go through the indexer, so an option missing from the set throws
        /// KeyNotFoundException.
        /// </summary>
        public string GetFailMsg(string Option) { return MsgSet[Option].FailMsg; }
        public string GetPassMsg(string Option) { return MsgSet[Option].PassMsg; }
    }
    class MsgContext
    {
        private string Option;
        private string passMsg;
        private string failMsg;
        public string PassMsg
        {
            get { return passMsg; }
            set { passMsg = value; }
        }
        public string FailMsg
        {
            get { return failMsg; }
            set { failMsg = value; }
        }
        public MsgContext(string Op)
        {
            this.Option = Op;
        }
    }
    class OptionStatus
    {
        private string option;
        private string msg;
        private bool status;
        private int order;
        public string Option
        {
            get { return option; }
            set { option = value; }
        }
        public string Msg
        {
            get { return msg; }
            set { msg = value; }
        }
        public bool Status
        {
            get { return status; }
            set { status = value; }
        }
        public int Order
        {
            get { return order; }
            set { order = value; }
        }
        public OptionStatus(string Op)
        {
            this.Option = Op;
        }
    }
}
