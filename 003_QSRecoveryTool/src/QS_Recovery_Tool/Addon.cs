/*
 * Shared declarations: a callback delegate taking a click flag, NAND flash type codes, and sorting
 * tool version codes counting up from 0, plus 0x90 and 0x99.
 */
namespace  QS_Recovery_Tool
{
    public delegate void CompleteErrForm(bool isClicked);

    public enum NFType : byte
    {
        ST1924nmTLCNF = 0x10,
        ST24nmMLCNF = 0x20,
        ST19nmMLCNF = 0x21,
        ST1YnmMLCNF = 0x22
    }

    public enum SortingToolVersion : int
    {
        VERSION_NO_FW_INSIDE = 0x90,
        VERSION_NOTSUPPORT_NOTVALIDFW = 0x99,
        VERSION_R1105 = 0,
        VERSION_R1200,
        VERSION_R1302,
        VERSION_R1303
    }
}
