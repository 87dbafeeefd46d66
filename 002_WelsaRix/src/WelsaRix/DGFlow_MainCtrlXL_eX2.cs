namespace WelsaRix
{
    /* Flow for NAND flash with operation flag 0x20 (ST24nmMLCNF) */
    public class DGFlow_MainCtrlXL_eX2 : DGFlow_MainCtrlXL
    {
        public DGFlow_MainCtrlXL_eX2()
        {
            InitialConstructor();
        }
    }
}
