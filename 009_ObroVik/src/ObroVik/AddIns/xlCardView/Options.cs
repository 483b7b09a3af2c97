/*
 * Holds the card view settings in one shared instance built when the type is initialised. The
 * constructor fills them with defaults overlaid by registry values under AddinManager.OptionsKey,
 * and the finalizer writes them back. Unless Save is called directly, changes reach the registry
 * only when the runtime finalizes the instance.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlCardView
{
    [ComVisibleAttribute(false)]
    class Options
    {
        private Options()
        {
            Load();
        }

        ~Options()
        {
            Save();
        }

        internal bool RowSeparator { get; set; }

        internal bool ColumnSeparator { get; set; }

        internal bool AddHeader { get; set; }

        internal int ColumnsCount { get; set; }

        internal bool PreserveFormats { get; set; }


        private static Options instance = new Options();

        internal static Options Instance
        { 
            get { return Options.instance; }
        }

        /// <summary>
        /// Sets built-in defaults first, then reads each value with its default as the fallback for
        /// a missing entry. AddHeader is stored under the name TableHasHeader.
        /// </summary>
        public void Load()
        {
            RowSeparator = true;
            ColumnSeparator = true;
            AddHeader = true;
            ColumnsCount = 2;
            PreserveFormats = true;

            ColumnsCount = ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "ColumnsCount", ColumnsCount);
            AddHeader = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "TableHasHeader", AddHeader);
            ColumnSeparator = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ColumnSeparator", ColumnSeparator);
            RowSeparator = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "RowSeparator", RowSeparator);
            PreserveFormats = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "PreserveFormats", PreserveFormats);
        }

        /// <summary>
        /// Writes all five values back under the same names Load reads.
        /// </summary>
        public void Save()
        {
            ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TableHasHeader", AddHeader);
            ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ColumnSeparator", ColumnSeparator);
            ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "RowSeparator", RowSeparator);
            ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "PreserveFormats", PreserveFormats);
            ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "ColumnsCount", ColumnsCount);
        }

    }
}
