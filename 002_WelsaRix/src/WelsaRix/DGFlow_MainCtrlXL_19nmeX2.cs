namespace WelsaRix
{
    /* Flow for NAND flash with operation flag 0x21 / 0x22 (ST19nmMLCNF, ST1YnmMLCNF) */
    public class DGFlow_MainCtrlXL_19nmeX2 : DGFlow_MainCtrlXL_eX2
    {
    }
}
