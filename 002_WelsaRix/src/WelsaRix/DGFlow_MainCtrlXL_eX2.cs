namespace WelsaRix
{
    /* Flow for NAND flash with operation flag 0x20 (ST24nmMLCNF) */
    public class DGFlow_MainCtrlXL_eX2 : DGFlow_MainCtrlXL_eX3
    {
        /// <summary>
        /// Sorting and classification are the eX3 flow's; the format parameters are the non-TLC
        /// build of MPParameter.
        /// </summary>
        public override bool BuildLvlFormatParas(byte logicalCEIdx, object sender)
        {
            if (!MPParameters[logicalCEIdx].Build_LowFormatLvlParameters(sender))
            {
                errCode = MPParameters[logicalCEIdx].GetErrCode();
                return false;
            }
            return true;
        }
    }
}
