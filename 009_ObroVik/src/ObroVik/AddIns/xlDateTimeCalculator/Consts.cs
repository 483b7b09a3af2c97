using System;
using System.Linq;
using System.Globalization;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using _TalraRen.Localization;
using ObroVik.AddIns.xlDateTimeCalculator.Localization;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    /// <summary>
    /// Constants
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    static public class Consts
    {
        /// <summary>
        /// Lowest Excel builds that offer LET, dynamic array functions and LAMBDA; callers compare
        /// the running build against these before emitting such formulas.
        /// </summary>
        public const int MIN_EXCEL_BUILD_SUPPORTING_LET_FUNCTION = 13231;
        public const int MIN_EXCEL_BUILD_SUPPORTING_DynamicArrayFunctions = 15601;
        public const int MIN_EXCEL_BUILD_SUPPORTING_LAMBDA = 14228;

        /// <summary>
        /// The display string for an invalid value.
        /// </summary>
        public const string UI_ERR_VALUE = "#VALUE!";

        /// <summary>
        /// The display string for the date difference which cannot be computed in positive time elapsed.
        /// </summary>
        public const string UI_ERR_DATA_DIFF = "#NUM!";

        /// <summary>
        /// Shown in place of a preview when the built formula is too long to display.
        /// </summary>
        public const string NO_PREVIEW = "too long formula for preview";
        public const string FUNC_TODAY = "=TODAY()";
        public const string FUNC_NOW = "=NOW()";
        public const string FUNC_YEAR = "=YEAR(";
        public const string FUNC_MONTH = "=MONTH(";
        public const string FUNC_DAY = "=DAY(";
        public const string FUNC_HOUR = "=HOUR(";
        public const string FUNC_MINUTE = "=MINUTE(";
        public const string FUNC_SECOND = "=SECOND(";

        /// <summary>
        /// COM error codes that Excel returns for cell error values such as #DIV/0!, #N/A and
        /// #VALUE!, so a read cell value can be matched against them.
        /// </summary>
        public enum XlErrors
        {
            ErrDiv0 = -2146826281,
            ErrNA = -2146826246,
            ErrName = -2146826259,
            ErrNull = -2146826288,
            ErrNum = -2146826252,
            ErrRef = -2146826265,
            ErrValue = -2146826273,
        }

        /// <summary>
        /// 1904 date system of the Excel workbook
        /// </summary>
        static public bool Is1904DateSystem { get; set; }

        /// <summary>
        /// The count of days for the Date system 1904 in comparison with a date system 1900.
        /// </summary>
        static public int Date1904DaysCount
        {
            // Day offset between the 1900 and 1904 date systems, to be added or removed when a
            // serial number moves from one system to the other.
            get
            {
                return 1462;
            }
        }

        /// <summary>
        /// The minimum date for time only (for an empty input cell).
        /// </summary>
        static public DateTime ExcelMinDateForTimeOnly
        {
            // Always the 1900-system day before serial 1, whatever Is1904DateSystem holds; the
            // setter ignores its value.
            get
            {
                DateTime dt = DateTime.MinValue;
                dt = new DateTime(1899, 12, 31, 0, 0, 0);
                return dt;
            }
            set
            {
            }
        }

        /// <summary>
        /// The minimum date in the Excel.
        /// </summary>
        static public DateTime ExcelMinDate
        {
            // Depends on Is1904DateSystem, so the workbook's date system must be set before
            // reading this; the setter ignores its value.
            get
            {
                DateTime dt = DateTime.MinValue;
                if (Is1904DateSystem == false)
                {
                    dt = new DateTime(1899, 12, 31, 0, 0, 0);// Change the lowest limit of date system of Excel without 1904 switcher 
                }
                else
                {
                    dt = new DateTime(1903, 12, 31, 0, 0, 0); // Change the lowest limit of date system of Excel with 1904 switcher on
                }

                return dt;
            }
            set { }
        }

        /// <summary>
        /// The maximum date in the Excel. 
        /// </summary>
        static public DateTime ExcelMaxDate
        {
            // Upper bound kept at the last second of 9999-12-31; assignments are ignored.
            get
            {
                DateTime dt = new DateTime(9999, 12, 31, 23, 59, 59);// Change the largest limit of date system of Excel
                return dt;
            }
            set { }
        }

        /// <summary>
        /// The initial date according to the date system of Excel. 
        /// </summary>
        static public DateTime StartDate
        {
            // Same dates as ExcelMinDate but without a time part; it follows Is1904DateSystem in
            // the same way.
            get
            {
                DateTime dt = DateTime.MinValue;
                if (Is1904DateSystem == false)
                {
                    dt = new DateTime(1899, 12, 31);
                }
                else
                {
                    dt = new DateTime(1903, 12, 31);
                }
                return dt;
            }
            set { }
        }

        /// <summary>
        /// The culture in which Excel is running. 
        /// </summary>
        static public CultureInfo ExcelCulture
        {
            // Read afresh on each access, so every format property below follows Excel's startup
            // culture rather than the thread culture.
            get
            {
                return adxExcelUtils.Application.SystemStartupCulture;
            }
            set { }
        }

        /// <summary>
        /// The short Date format.
        /// </summary>
        static public string ShortDateFormat
        {
            get
            {
                return ExcelCulture.DateTimeFormat.ShortDatePattern;
            }
            set { }
        }

        /// <summary>
        /// The short Time format.
        /// </summary>
        static public string ShortTimeFormat
        {
            get
            {
                return ExcelCulture.DateTimeFormat.ShortTimePattern;
            }
            set { }
        }

        /// <summary>
        /// The long Time format.
        /// </summary>
        static public string LongTimeFormat
        {
            get
            {
                return ExcelCulture.DateTimeFormat.LongTimePattern;
            }
            set { }
        }

        /// <summary>
        /// The long Date format.
        /// </summary>
        static public string LongDateFormat
        {
            get
            {
                // Pairs the short date with the long time, so "long" here means date plus time and
                // not the culture's LongDatePattern.
                DateTimeFormatInfo format = ExcelCulture.DateTimeFormat;
                return String.Format("{0} {1}", format.ShortDatePattern, format.LongTimePattern);
            }
            set 
            {
            }
        }

        /// <summary>
        /// The separator from the DateTimeFormatInfo for the current culture.
        /// </summary>
        static public string Separator
        {
            // Also used by AgeDataItems to join the year, month and day parts in formulas without
            // text labels.
            get
            {
                return ExcelCulture.DateTimeFormat.DateSeparator;
            }
            set { }
        }

        /// <summary>
        /// The black color of the text.
        /// </summary>
        static public Color BlackTextColor
        {
            get
            {
                return Color.FromArgb(50, 50, 50);
            }
            set {}
        }

        /// <summary>
        /// The color of the text containing error value.
        /// </summary>
        static public Color ErrorTextColor
        {
            // Color.FromArgb(int) takes the value as ARGB; with the alpha byte zero this colour is
            // fully transparent unless the caller sets alpha.
            get
            { 
                return Color.FromArgb(0xF35847);
            }
            set {}
        }

        /// <summary>
        /// The color of the text filling the cells in the Result block.
        /// </summary>
        static public Color TextColor
        {
            get
            {
                return Color.FromArgb(0x6D6D6D);
            }
            set {}
        }

        /// <summary>
        /// The color of the text with a formula.
        /// </summary>
        static public Color FuncTextColor
        {
            get
            {
                return Color.FromArgb(0x6EB065);
            }
            set { }
        }

        /// <summary>
        /// Returns the input unchanged.
        /// </summary>
        internal static string FixDateTimeString(string inputString)
        {
           return inputString;
       }

        /// <summary>
        /// NOW()&gt;0 always holds, so these fragments evaluate to "" in the cell; the letter stays
        /// in the formula text only.
        /// </summary>
        static public string ExcludeYears
        {
            get { return "IF(NOW()>0,\"\",\"Y\")&";}
        }
        static public string ExcludeMonths
        {
            get { return "IF(NOW()>0,\"\",\"M\")&"; }
        }
        static public string ExcludeYM
        {
            get { return "IF(NOW()>0,\"\",\"YM\")&"; }
        }

        /// <summary>
        /// Builds the thread info from this assembly's resources and the shared collection
        /// resources, with the default buy-now code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
            Type type = typeof(AdxProColThread.ProColPersonalThread25Class);
            properties.Init(type, ObroVik.AddIns.xlDateTimeCalculator.Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager,
                System.Reflection.Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite,
                default(ObroVik.AddIns.Common.IxnenexAddinBuyNowUrlCode));
            return properties;
        }
    }
}
