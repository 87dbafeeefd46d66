namespace UISetting
{
    /// <summary>
    /// Manufacture table tab of the settings form: the platform number and 15 custom columns.
    /// </summary>
    public static class ManufactureTableSetting
    {
        public const int COLUMN_NUMBER = 15;

        public static int platformNumber;
        public static bool[] isEnableColumn = new bool[COLUMN_NUMBER];
        public static string[] columnName = new string[COLUMN_NUMBER];
        public static int[] columnLen = new int[COLUMN_NUMBER];
        public static string[] columnContext = new string[COLUMN_NUMBER];

        static ManufactureTableSetting()
        {
            InitialOption();
        }

        public static void InitialOption()
        {
            platformNumber = 0;
            for (int i = 0; i < COLUMN_NUMBER; i++)
            {
                isEnableColumn[i] = false;
                columnName[i] = "";
                columnLen[i] = 0;
                columnContext[i] = "";
            }
        }
    }
}
