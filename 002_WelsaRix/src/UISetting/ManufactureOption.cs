namespace UISetting
{
    public static partial class ManufactureOption
    {
    }
}
