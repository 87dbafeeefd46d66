namespace DeviceIO
{
    public partial class GalnotoIO
    {
    }
}
