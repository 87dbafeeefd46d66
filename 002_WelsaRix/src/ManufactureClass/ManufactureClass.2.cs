namespace ManufactureClass
{
    public partial class ManufactureClass
    {
    }
}
