using DiskUtil;

namespace CommonSetting
{
    /* Define for select CE to Burn RW */
    public struct NFSelectCE
    {
        /// <summary>
        /// These are plain byte constants, not an enum, so no range check limits a value to 0x00
        /// through 0x04.
        /// </summary>
        public const byte    DEFAULT    = 0x00;
        public const byte    FORCE2CE   = 0x01;
        public const byte    FIXCE0     = 0x02;
        public const byte    FIXCE1     = 0x03;
        public const byte    AUTO       = 0x04;
    }
}
