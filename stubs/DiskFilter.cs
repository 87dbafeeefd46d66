// Stand-in for the disk-filter driver (diskfilter.sys) as QSFilters.DiskFilter opens it. The driver
// is not installed here, so Open fails; every caller goes on without it.
namespace QSFilters
{
    public partial class DiskFilter
    {
        public enum DriverState
        {
            Disable,
            DisableKeepAllLog,
            PassthroughEnabled,
            Disabled,
            Enabled,
            FormatStart,
            Idle,
            DataMode,
            Lock,
            Unlock,
        }

        private string devicePath;
        private bool opened;

        public DiskFilter()
        {
        }

        public DiskFilter(string devicePath)
        {
            this.devicePath = devicePath;
        }

        /// <summary>False: no filter driver to open.</summary>
        public bool Open()
        {
            opened = false;
            return opened;
        }

        /// <summary>The state the driver is left in: unchanged (Disabled) when it isn't open.</summary>
        public DriverState SetDriverState(DriverState state)
        {
            return opened ? state : DriverState.Disabled;
        }

        public void Close()
        {
            opened = false;
        }
    }
}
