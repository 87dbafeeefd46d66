namespace QSFilters
{
    public partial class DiskFilter
    {
    }
}
