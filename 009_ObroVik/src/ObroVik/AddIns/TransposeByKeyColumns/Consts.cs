using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;

using _TalraRen.Localization;
using ui = ObroVik.AddIns.Templates.Localization.ui;
using strings = _TalraRen.Localization.strings;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    [ComVisible(false)]
    static class Consts
    {
        /// <summary>
        /// This is a separate constant and is not derived from valueDelimiters, which defines 15
        /// entries.
        /// </summary>
        public const int TOTAL_DELIMITERS_COUNT = 17;

        public static readonly ReadOnlyCollection<ValueDelimiter> ValueDelimiters;
        /// <summary>
        /// Order here is OrderIndex order. Indexes 0–4 are text separators and 5–14 are aggregates.
        /// Aggregate entries store an Excel formula template with a {0} slot instead of a
        /// separator.
        /// </summary>
        static readonly ValueDelimiter[] valueDelimiters = {
          new ValueDelimiter(";", ";", 0),
          new ValueDelimiter(",", ",", 1),
          new ValueDelimiter(".", ".", 2),
          new ValueDelimiter(" ", ui.SymbolSpace, 3),
          new ValueDelimiter("\n", ui.SymbolNewLine, 4),
          new ValueDelimiter("=AVERAGE({0})", Localization.ui.delimiterAgrAverage, 5, false, AggregateFunction.AVERAGE, true),
          new ValueDelimiter("=AVERAGEA({0})", Localization.ui.delimiterAgrAverageA, 6, false, AggregateFunction.AVERAGEA, true),
          new ValueDelimiter("=COUNT({0})", Localization.ui.delimiterAgrCount, 7, false, AggregateFunction.COUNT, true),
          new ValueDelimiter("=COUNTA({0})", Localization.ui.delimiterAgrCountA, 8, false, AggregateFunction.COUNTA, true),
          new ValueDelimiter("=MAX({0})", Localization.ui.delimiterAgrMax, 9, false, AggregateFunction.MAX, true),
          new ValueDelimiter("=MIN({0})", Localization.ui.delimiterAgrMin, 10, false, AggregateFunction.MIN, true),
          new ValueDelimiter("=PRODUCT({0})", Localization.ui.delimiterAgrProduct, 11, false, AggregateFunction.PRODUCT, true),
          new ValueDelimiter("=STDEV.P({0})", Localization.ui.delimiterAgrStdevP, 12, false, AggregateFunction.STDV_P, true),
          new ValueDelimiter("=STDEV.S({0})", Localization.ui.delimiterAgrStdevS, 13, false, AggregateFunction.STDV_S, true),
          new ValueDelimiter("=SUM({0})", Localization.ui.delimiterAgrSum, 14, false, AggregateFunction.SUM, true),
        };

        /// <summary>
        /// The static constructor exposes the array only through a read-only wrapper, so callers
        /// cannot replace entries. The ValueDelimiter objects themselves are shared.
        /// </summary>
        static Consts()
        {
            ValueDelimiters = Array.AsReadOnly(valueDelimiters);
        }

        // The maximum number of columns to use a key for Option Key Range.
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        // The maximum number of columns to use a key for Option Key Range with the option enabled to ignore leading 
        // and trailing spaces in cell values.
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        // The maximum number of columns to use a key for Option Key Range.
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        // The maximum number of columns to use a key for Option Key Range with the option enabled to ignore leading 
        // and trailing spaces in cell values.
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;
        // The build of Excel for Windows with the Service Pack 2 hotfix 
        // (UPDATED Jan 2, 2009: The latest version is Excel 2003 Service Pack 3. Please note that KB 907417 is included in the Microsoft Office Excel 2003 Service Pack 3 package) 
        // The column QueryTables.PreserveColumnInfo works correctly on this build
        // and shouldn't cause the warning about a bug on runtimes below.
        public const int QUERYTABLE_WARNING_EXCEL2003_AFTER_SP2_HOTFIX_BUILD = 8000;

        // TransposeByKeyColumns consts			
        public const string KEYCOLUMN_SEPARATOR = "\t";

        // Other consts
        public const int WizardStepsCount = 4;
        /// <summary>
        /// ProgressEvent uses the same 100000 scale as its own default.
        /// </summary>
        public const int ProgressMaxValue = 100000;
        public const int TRIAL_MIN_DAYS_LEFT = 1;

        // Get thread info properties
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            // Thread info binds the add-in's thread class, both resource managers, this assembly
            // and the suite icon.
            AdxThreadInfoProperties info = new AdxThreadInfoProperties();
            Type threadClass = typeof(AdxProColThread.ProColPersonalThread25Class);
            info.Init(
                threadClass,
                Localization.strings.ResourceManager,
                _TalraRen.Localization.strings.ResourceManager,
                System.Reflection.Assembly.GetExecutingAssembly(),
                _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
            return info;
        }

        public static string msgNotSupportedVersion
        {
            get
            {
                // The running assembly's version goes into the unsupported-version message.
                string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                return adxOfficeUtils.GetNotSupportedVersionCollectionMessage(strings.ProductName, assemblyVersion);
            }
        }
    }
}
