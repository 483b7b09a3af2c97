namespace ObroVik.AddIns.xlDateTimeCalculator
{
    using Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Hidden from COM clients by ComVisible(false), so the static members here are reached from
    /// managed code in the add-in.
    /// </summary>
    [ComVisible(false)]
    public static class DiffDataItems
    {
        /// <summary>
        /// Each member has four attributes that StringEnum reads. StringValue is the display label
        /// that GetEnumFormatFromString matches, FormatType sorts the member into text, number or
        /// elapsed-time output, CellFormat gives the Excel number format, and WrapperFunction names
        /// a wrapper where there is one. Members take the default values 0 to 20 in declaration
        /// order, the same order as the Formats list, so an index into Formats and the enum value
        /// line up.
        /// </summary>
        public enum EnumFormats
        {
            /// <summary>
            /// Total days from DATEDIF unit "d". The single-unit formats are typed number-or-text
            /// and carry the Int wrapper, so GetWrapperFunction returns "Int" for them when asked;
            /// the other such members are hr, min, W, M and Y.
            /// </summary>
            [StringValue("D")]
            [FormatType(C_FormatTypeNumberOrText)]
            [CellFormat(C_CellFormatGeneral)]
            [WrapperFunction(C_WrapperFunctionInt)]
            D,
            /// <summary>
            /// Composite day, hour and minute output is text only and has no WrapperFunction, so
            /// GetWrapperFunction returns null for it even when returnAsChecked is true.
            /// </summary>
            [StringValue("D + h + m")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            Dhm,
            [StringValue("D + h + m + s")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            Dhms,
            /// <summary>
            /// Total hours with whole days folded in, built by hours(); number-typed with the Int
            /// wrapper.
            /// </summary>
            [StringValue("h")]
            [FormatType(C_FormatTypeNumberOrText)]
            [CellFormat(C_CellFormatGeneral)]
            [WrapperFunction(C_WrapperFunctionInt)]
            hr,
            /// <summary>
            /// Total minutes with days and hours converted to minutes, built by the min builder.
            /// </summary>
            [StringValue("m")]
            [FormatType(C_FormatTypeNumberOrText)]
            [CellFormat(C_CellFormatGeneral)]
            [WrapperFunction(C_WrapperFunctionInt)]
            min,
            /// <summary>
            /// Only hm and hms are typed as elapsed time. Their cell formats use bracketed hours so
            /// totals above 24 show in full, and they carry the DateTime wrapper instead of Int;
            /// hms differs only by adding seconds.
            /// </summary>
            [StringValue("h + m")]
            [FormatType(C_FormatTypeElapsedTimeOrText)]
            [CellFormat(C_CellFormatElapsedTimeHM)]
            [WrapperFunction(C_WrapperFunctionDateTime)]
            hm,
            [StringValue("h + m + s")]
            [FormatType(C_FormatTypeElapsedTimeOrText)]
            [CellFormat(C_CellFormatElapsedTimeHMS)]
            [WrapperFunction(C_WrapperFunctionDateTime)]
            hms,
            /// <summary>
            /// Week-based formats pass the DATEDIF result through INT(x/7) for weeks and MOD(x,7)
            /// for leftover days in the builders further down.
            /// </summary>
            [StringValue("W + D")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            WD,
            /// <summary>
            /// Total whole weeks, INT of DATEDIF "d" divided by 7.
            /// </summary>
            [StringValue("W")]
            [FormatType(C_FormatTypeNumberOrText)]
            [CellFormat(C_CellFormatGeneral)]
            [WrapperFunction(C_WrapperFunctionInt)]
            W,
            /// <summary>
            /// The M-prefixed composites take whole months from DATEDIF unit "m" and the remainder
            /// from "md", so their weeks and days never reach a full month.
            /// </summary>
            [StringValue("M + W + D")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            MWD,
            /// <summary>
            /// Months followed by leftover days from "md", with no split into weeks.
            /// </summary>
            [StringValue("M + D")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            MD,
            [StringValue("M + W")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            MW,
            /// <summary>
            /// Whole months from DATEDIF unit "m".
            /// </summary>
            [StringValue("M")]
            [FormatType(C_FormatTypeNumberOrText)]
            [CellFormat(C_CellFormatGeneral)]
            [WrapperFunction(C_WrapperFunctionInt)]
            M,
            /// <summary>
            /// Full breakdown: years from unit "y", months from "ym", then weeks and days from the
            /// "md" remainder. For 2020-01-01 to 2021-03-18 that is 1 year, 2 months, INT(17/7)=2
            /// weeks and MOD(17,7)=3 days.
            /// </summary>
            [StringValue("Y + M + W + D")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            YMWD,
            /// <summary>
            /// Uses "yd" as the remainder, so weeks and days cover everything past the last whole
            /// year and no months are split out.
            /// </summary>
            [StringValue("Y + W + D")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            YWD,
            [StringValue("Y + M + D")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            YMD,
            [StringValue("Y + M + W")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            YMW,
            /// <summary>
            /// Years, then the days past the last whole year from unit "yd".
            /// </summary>
            [StringValue("Y + D")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            YD,
            [StringValue("Y + W")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            YW,
            [StringValue("Y + M")]
            [FormatType(C_FormatTypeTextOnly)]
            [CellFormat(C_CellFormatGeneral)]
            YM,
            /// <summary>
            /// Whole years from DATEDIF unit "y". GetActualFormat returns this member unchanged
            /// even when years are excluded.
            /// </summary>
            [StringValue("Y")]
            [FormatType(C_FormatTypeNumberOrText)]
            [CellFormat(C_CellFormatGeneral)]
            [WrapperFunction(C_WrapperFunctionInt)]
            Y
        }

        /// <summary>
        /// Picks which piece a time builder returns on one call. The builders are called once per
        /// piece and the pieces are joined with &amp;. Unknown matches no case, so each builder
        /// returns an empty string for it.
        /// </summary>
        public enum TimeParts
        {
            Unknown,
            Days,
            Hours,
            Minutes,
            Seconds
        }

        /// <summary>
        /// FormatType markers; IsTextFormat, IsNumberFormat and IsElapsedTimeFormat each compare a
        /// member's FormatType value against exactly one of these.
        /// </summary>
        private const string C_FormatTypeTextOnly = "text";
        private const string C_FormatTypeNumberOrText = "number";
        private const string C_FormatTypeElapsedTimeOrText = "elapsedTime";
        /// <summary>
        /// CellFormat values. General is also what GetCellFormat returns when a member has no
        /// CellFormat attribute.
        /// </summary>
        private const string C_CellFormatGeneral = "General";
        /// <summary>
        /// Excel elapsed-time formats. The square brackets let hours run past 23, so a 30-hour span
        /// shows as 30:00 and not 6:00.
        /// </summary>
        private const string C_CellFormatElapsedTimeHM = "[h]:mm";
        private const string C_CellFormatElapsedTimeHMS = "[h]:mm:ss";
        /// <summary>
        /// WrapperFunction markers, tested by IsIntWrapperFunction and IsDateTimeWrapperFunction
        /// with plain string equality.
        /// </summary>
        private const string C_WrapperFunctionInt = "Int";
        private const string C_WrapperFunctionDateTime = "DateTime";

        /// <summary>
        /// Reflection helpers over the attributes on enum members. Each lookup finds the member's
        /// field by the member's name, so the argument must be a declared member; a numeric value
        /// with no name has no field to read.
        /// </summary>
        public static class StringEnum
        {
            /// <summary>
            /// Returns a member's StringValue text, or null when it has none. Example:
            /// EnumFormats.YM gives field "YM", whose label is "Y + M".
            /// </summary>
            public static string GetStringValue(Enum value)
            {
                string output = null;
                Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString());
                StringValue[] attrs = fi.GetCustomAttributes(typeof(StringValue), false) as StringValue[];
                
                // Only the first attribute is used; an empty array leaves output null.
                if (attrs.Length > 0)
                {
                    output = attrs[0].Value;
                }
                return output;
            }

            /// <summary>
            /// Same lookup as GetStringValue, but for FormatType. Null means the member is
            /// untagged, and all three Is...Format checks treat that as false.
            /// </summary>
            private static string getFormatType(Enum value)
            {
                string output = null;
                Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString());
                FormatType[] attrs = fi.GetCustomAttributes(typeof(FormatType), false) as FormatType[];

                if (attrs.Length > 0)
                {
                    output = attrs[0].Value;
                }
                return output;
            }

            /// <summary>
            /// Maps a display label back to its EnumFormats member. It scans every member in value
            /// order and compares labels with case-sensitive string equality, so "m" (minutes) and
            /// "M" (months) stay distinct. A null or unknown label matches nothing and yields D
            /// with ignore set to true. Callers need to check ignore, because D is also a real
            /// match for "D".
            /// </summary>
            public static EnumFormats GetEnumFormatFromString(string str, out bool ignore)
            {
                // Cleared first, so a successful match leaves ignore false.
                ignore = false;
                foreach (var enumValue in GetAllValues<EnumFormats>())
                {
                    if (GetStringValue(enumValue) == str)
                    {
                        return enumValue;
                    }
                }
                // No label matched, so ignore marks D as a default and not a match.
                ignore = true;
                return EnumFormats.D;
            }

            /// <summary>
            /// Typed view of Enum.GetValues. The constraints only narrow TEnum to value types
            /// shaped like enums; they do not require an enum.
            /// </summary>
            private static IEnumerable<TEnum> GetAllValues<TEnum>()
                where TEnum : struct, IComparable, IFormattable, IConvertible
            {
                // Enum.GetValues orders members by their underlying value, which here is
                // declaration order.
                return Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
            }

            /// <summary>
            /// True only for members tagged "text", the composite formats such as Dhm, WD and YMWD.
            /// A null FormatType gives false.
            /// </summary>
            public static bool IsTextFormat(Enum value)
            {
                string formatType = getFormatType(value);
                return (formatType == null) ? false : formatType == C_FormatTypeTextOnly;
            }

            /// <summary>
            /// True for the single-unit members D, hr, min, W, M and Y, whose FormatType is
            /// "number".
            /// </summary>
            public static bool IsNumberFormat(Enum value)
            {
                string formatType = getFormatType(value);
                return (formatType == null) ? false : formatType == C_FormatTypeNumberOrText;
            }

            /// <summary>
            /// True only for hm and hms, the members tagged "elapsedTime".
            /// </summary>
            public static bool IsElapsedTimeFormat(Enum value)
            {
                string formatType = getFormatType(value);
                return (formatType == null) ? false : formatType == C_FormatTypeElapsedTimeOrText;
            }

            /// <summary>
            /// Returns the Excel number format for a member. It starts from General so an untagged
            /// member still gets a usable format; in this enum only hm and hms have a non-General
            /// CellFormat.
            /// </summary>
            public static string GetCellFormat(Enum value)
            {
                string output = C_CellFormatGeneral;
                Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString());
                CellFormat[] attrs = fi.GetCustomAttributes(typeof(CellFormat), false) as CellFormat[];

                if (attrs.Length > 0)
                {
                    output = attrs[0].Value;
                }
                return output;
            }

            /// <summary>
            /// Returns a member's wrapper name, or null when returnAsChecked is false or the member
            /// has no WrapperFunction. Examples: (hms, true) gives "DateTime", (YMD, true) gives
            /// null, and (D, false) gives null without any reflection.
            /// </summary>
            public static string GetWrapperFunction(Enum value, bool returnAsChecked)
            {
                if (!returnAsChecked)
                    return null;
                
                string output = null;
                Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString());
                WrapperFunction[] attrs = fi.GetCustomAttributes(typeof(WrapperFunction), false) as WrapperFunction[];

                if (attrs.Length > 0)
                {
                    output = attrs[0].Value;
                }
                return output;
            }

            /// <summary>
            /// Plain equality against "Int"; null or any other text gives false.
            /// </summary>
            public static bool IsIntWrapperFunction(string wrapperFunction)
            {
                return wrapperFunction == C_WrapperFunctionInt;
            }

            /// <summary>
            /// Plain equality against "DateTime"; null or any other text gives false.
            /// </summary>
            public static bool IsDateTimeWrapperFunction(string wrapperFunction)
            {
                return wrapperFunction == C_WrapperFunctionDateTime;
            }

            /// <summary>
            /// Return the format with exclusion of the year or / and month.
            /// </summary>
            /// <param name="sourceFormat">The source format to be converted to the corresponding one with the year or / and month exclusion.</param>
            /// <param name="excludeYears">Determine if years are excluded or not.</param>
            /// <param name="excludeMonths">Determine if months are excluded or not.</param>
            /// <returns>The adjusted format.</returns>
            internal static EnumFormats GetActualFormat(EnumFormats sourceFormat, bool excludeYears, bool excludeMonths)
            {
                // Nothing to strip, so the source format comes back unchanged, Y and M included.
                if (!(excludeYears || excludeMonths))
                {
                    return sourceFormat;
                }

                var resultFormat = sourceFormat;
                // Year stage: each Y-prefixed composite loses its year part. Formats without a
                // year, and Y itself, match no case and pass through.
                if (excludeYears)
                {
                    switch (sourceFormat)
                    {
                        case EnumFormats.YMWD:
                            resultFormat = EnumFormats.MWD;
                            break;
                        case EnumFormats.YWD:
                            resultFormat = EnumFormats.WD;
                            break;
                        case EnumFormats.YMD:
                            resultFormat = EnumFormats.MD;
                            break;
                        case EnumFormats.YMW:
                            resultFormat = EnumFormats.MW;
                            break;
                        case EnumFormats.YD:
                            // With years dropped, a years-plus-days result becomes plain total
                            // days.
                            resultFormat = EnumFormats.D;
                            break;
                        case EnumFormats.YW:
                            resultFormat = EnumFormats.W;
                            break;
                        case EnumFormats.YM:
                            resultFormat = EnumFormats.M;
                            break;
                    }
                }

                // The month stage works on the output of the year stage, so the two flags chain:
                // YMWD becomes MWD and then WD, and YMD becomes MD and then D. M on its own, like
                // Y above, is left alone.
                if (excludeMonths)
                {
                    switch (resultFormat)
                    {
                        case EnumFormats.MWD:
                            resultFormat = EnumFormats.WD;
                            break;
                        case EnumFormats.MD:
                            resultFormat = EnumFormats.D;
                            break;
                        case EnumFormats.MW:
                            resultFormat = EnumFormats.W;
                            break;
                        // The Y-prefixed cases here are reached only when excludeYears is false,
                        // because the year stage has already mapped every Y composite to a form
                        // without a year. Example: (YMW, false, true) gives YW.
                        case EnumFormats.YMWD:
                            resultFormat = EnumFormats.YWD;
                            break;
                        case EnumFormats.YMD:
                            resultFormat = EnumFormats.YD;
                            break;
                        case EnumFormats.YMW:
                            resultFormat = EnumFormats.YW;
                            break;
                        case EnumFormats.YM:
                            resultFormat = EnumFormats.Y;
                            break;
                    }
                }

                // Example: (YM, true, true) becomes M in the year stage; the month stage has no
                // case for M, so M is returned.
                return resultFormat;
            }
        }

        // A custom atribute
        public class StringValue : System.Attribute
        {
            /// <summary>
            /// Label text, fixed at construction and read through Value by GetStringValue.
            /// </summary>
            private readonly string _value;

            public StringValue(string value)
            {
                _value = value;
            }

            public string Value
            {
                get { return _value; }
            }
        }

        public class FormatType : System.Attribute
        {
            /// <summary>
            /// Holds one of the C_FormatType constants; read by getFormatType.
            /// </summary>
            private readonly string _value;

            public FormatType(string value)
            {
                _value = value;
            }

            public string Value
            {
                get { return _value; }
            }
        }

        public class CellFormat : System.Attribute
        {
            /// <summary>
            /// Holds an Excel number-format string; read by GetCellFormat.
            /// </summary>
            private readonly string _value;

            public CellFormat(string value)
            {
                _value = value;
            }

            public string Value
            {
                get { return _value; }
            }
        }

        public class WrapperFunction: System.Attribute
        {
            /// <summary>
            /// Holds one of the C_WrapperFunction names; read by GetWrapperFunction.
            /// </summary>
            private readonly string _value;

            public WrapperFunction(string value)
            {
                _value = value;
            }

            public string Value
            {
                get { return _value; }
            }
        }
        

        /// <summary>
        /// Canonical order of the 21 formats. Every formula list in this class is built in this
        /// same order, and FormulaListItem looks up Formats[fIdx] by its running index. Adding,
        /// removing or reordering an entry here must be matched in all four list builders.
        /// </summary>
        public static List<EnumFormats> Formats = new List<EnumFormats>()
                                                {
                                                    EnumFormats.D,
                                                    EnumFormats.Dhm,
                                                    EnumFormats.Dhms,
                                                    EnumFormats.hr,
                                                    EnumFormats.min,
                                                    EnumFormats.hm,
                                                    EnumFormats.hms,
                                                    EnumFormats.WD,
                                                    EnumFormats.W,
                                                    EnumFormats.MWD,
                                                    EnumFormats.MD,
                                                    EnumFormats.MW,
                                                    EnumFormats.M,
                                                    EnumFormats.YMWD,
                                                    EnumFormats.YWD,
                                                    EnumFormats.YMD,
                                                    EnumFormats.YMW,
                                                    EnumFormats.YD,
                                                    EnumFormats.YW,
                                                    EnumFormats.YM,
                                                    EnumFormats.Y
                                                };

        /// <summary>
        /// Running index shared by the evaluated-list builders. Each builder resets it to 0, and
        /// each FormulaListItem call takes the current value and then increments it, so the n-th
        /// item built gets index n. Because it is static, it keeps its value between calls, which
        /// is why every builder resets it first.
        /// </summary>
        private static int formulaIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Set by EvaluatedFormulasWithDelim (true) and EvaluatedFormulas (false) before their
        /// items are built. FormulaListItem reads it to decide whether to apply the cover wrapper.
        /// </summary>
        private static bool isDelim
        {
            get;
            set;
        }

        /// <summary>
        /// Each of these twelve label properties pads a localized resource string with one space on
        /// each side, and reads the resource on every access instead of caching it.
        /// </summary>
        private static string YearLong
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamYearMany);
            }
        }

        private static string YearLongS
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamYearOne);
            }
        }

        private static string YearShort
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamYearShort);
            }
        }

        private static string MonthLong
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamMonthMany);
            }
        }

        private static string MonthLongS
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamMonthOne);
            }
        }

        private static string MonthShort
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamMonthShort);
            }
        }

        private static string WeekLong
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamWeekMany);
            }
        }

        private static string WeekLongS
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamWeekOne);
            }
        }

        private static string WeekShort
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamWeekShort);
            }
        }

        private static string DayLong
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamDayMany);
            }
        }

        private static string DayLongS
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamDayOne);
            }
        }

        private static string DayShort
        {
            get
            {
                return string.Format(" {0} ", xlDateTimeCalculator.Localization.ui.dateDiffParamDayShort);
            }
        }

        /// <summary>
        /// Gets or sets the date1.
        /// </summary>
        /// <value>
        /// The date1.
        /// </value>
        public static string Date1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date2.
        /// </summary>
        /// <value>
        /// The date2.
        /// </value>
        public static string Date2
        {
            get;
            set;
        }

        /// <summary>
        /// Static string slots kept alongside Date1 and Date2. Like every setting here, they are
        /// shared by all callers and keep their value until reassigned.
        /// </summary>
        public static string DateTime1
        {
            get;
            set;
        }

        public static string DateTime2
        {
            get;
            set;
        }

        public static string Time1
        {
            get;
            set;
        }

        public static string Time2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [add text].
        /// </summary>
        /// <value>
        /// <c>true</c> if [add text]; otherwise, <c>false</c>.
        /// </value>
        public static bool AddText
        {
            // When true, builders append unit labels instead of colons and separators. When false,
            // time parts come out as two-digit TEXT values joined by colons, and date parts use
            // Consts.Separator when a separator is requested.
            get;
            set;
        }

        /// <summary>
        /// Backing field for CommonPluralLabels, read by every builder that emits a unit label.
        /// </summary>
        private static bool _commonPluralLabels;
        /// <summary>
        /// Gets or sets a value indicating whether [common plural labels].
        /// </summary>
        /// <value>
        /// <c>true</c> if [common plural labels]; otherwise, <c>false</c>.
        /// </value>
        public static bool CommonPluralLabels
        {
            // When true, a single OnePlural() label is emitted as fixed text. When false, each
            // part carries an Excel IF that picks One() for a value of 1 and Plural() otherwise,
            // so the choice is made when the sheet calculates.
            get
            {
                return _commonPluralLabels;
            }
            set
            {
                _commonPluralLabels = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [exclude years].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exclude years]; otherwise, <c>false</c>.
        /// </value>
        public static bool ExcludeYears
        {
            // Read only by IfFormulas and FormulasWithDelim; the evaluated lists take their own
            // exclusion flags as arguments.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [exclude months].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exclude months]; otherwise, <c>false</c>.
        /// </value>
        public static bool ExcluseMonths
        {
            // Paired with ExcludeYears. Its value becomes the exclude argument for the month part
            // of the composite formats; a standalone M always passes false.
            get;
            set;
        }


        /// <summary>
        /// Gets or sets a value indicating whether [do not show zero].
        /// </summary>
        /// <value>
        /// <c>true</c> if [do not show zero]; otherwise, <c>false</c>.
        /// </value>
        public static bool DoNotShowZero
        {
            // Chooses between the if-prefixed builders, which wrap each part in IF(value=0,"",...)
            // so zero parts vanish, and the plain builders, which always print every part.
            get;
            set;
        }

        /// <summary>
        /// Returns the negative-result prefix from NegativeResult.Formula for index fIdx when
        /// NegativeValues is set, and an empty string otherwise, so callers can prepend it without
        /// checking.
        /// </summary>
        private static string addNegative(int fIdx)
        {
            if (NegativeValues)
            {
                return NegativeResult.Formula(fIdx, false);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [negative values].
        /// </summary>
        /// <value>
        /// <c>true</c> if [negative values]; otherwise, <c>false</c>.
        /// </value>
        public static bool NegativeValues
        {
            // Read by addNegative for formula templates and by FormulaListItem for previews.
            get;
            set;
        }

        /// <summary>
        /// Ifs the formulas.
        /// </summary>
        /// <returns></returns>
        public static List<string> IfFormulas()
        {
            adxUtils.WriteLine("@@@ IfFormulas", null);

            // The exclusion settings are read once into locals, so every entry in the list uses
            // the same flags.
            var exclYears = DiffDataItems.ExcludeYears;
            var exclMonth = DiffDataItems.ExcluseMonths;

            var result = new List<string>();

            // Both branches build 21 entries in Formats order, with entry n prefixed by
            // addNegative(n). separator is false throughout, so parts are joined by & alone and
            // only AddText labels sit between the numbers.
            if (DoNotShowZero)
            {
                // Zero-hiding variant. Time formats call their if* builder once per TimePart, and
                // date formats join DATEDIF parts, passing exclMonth or exclYears as exclude only
                // to the month and year parts of composites. Example, entry 13 (YMWD): years "y" &
                // months "ym" & weeks INT(md/7) & days MOD(md,7).
                result = new List<string>
                {
                    addNegative(0) + ifYearsMonthsDays(false, Labels.Day, false, "d", false),
                    addNegative(1) + ifDaysHoursMins(false, false, DiffDataItems.TimeParts.Days) + "&" + ifDaysHoursMins(false, false, DiffDataItems.TimeParts.Hours) + "&" + ifDaysHoursMins(false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(2) + ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Days)
                                 + "&" + ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Hours)
                                 + "&" + ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Minutes)
                                 + "&" + ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Seconds),

                    addNegative(3) + ifHours(false, false, DiffDataItems.TimeParts.Hours),
                    addNegative(4) + ifMins(false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(5) + ifHoursMins(false, false, DiffDataItems.TimeParts.Hours) + "&" + ifHoursMins(false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(6) + ifHoursMinsSecs(false, false, DiffDataItems.TimeParts.Hours) + "&" + ifHoursMinsSecs(false, false, DiffDataItems.TimeParts.Minutes) + "&" + ifHoursMinsSecs(false, false, DiffDataItems.TimeParts.Seconds),
                    addNegative(7) + ifWeeks(Labels.Week, false, "d", false) + "&" + ifDays_mod(Labels.Day, false, "d", false),
                    addNegative(8) + ifWeeks(Labels.Week, false, "d", false),
                    addNegative(9) + ifYearsMonthsDays(exclMonth, Labels.Month, false, "m", false) + "&" + ifWeeks(Labels.Week, false, "md", false) + "&" + ifDays_mod(Labels.Day, false, "md", false),
                    addNegative(10) + ifYearsMonthsDays(exclMonth, Labels.Month, false, "m", false) + "&" + ifYearsMonthsDays(false, Labels.Day, false, "md", false),
                    addNegative(11) + ifYearsMonthsDays(exclMonth, Labels.Month, false, "m", false) + "&" + ifWeeks(Labels.Week, false, "md", false),
                    addNegative(12) + ifYearsMonthsDays(false, Labels.Month, false, "m", false),
                    addNegative(13) + ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false) + "&" + ifWeeks(Labels.Week, false, "md", false) + "&" + ifDays_mod(Labels.Day, false, "md", false),
                    addNegative(14) + ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false) + "&" + ifWeeks(Labels.Week, false, "yd", false) + "&" + ifDays_mod(Labels.Day, false, "yd", false),
                    addNegative(15) + ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false) + "&" + ifYearsMonthsDays(false, Labels.Day, false, "md", false),
                    addNegative(16) + ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false) + "&" + ifWeeks(Labels.Week, false, "md", false),
                    addNegative(17) + ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false) + "&" + ifYearsMonthsDays(false, Labels.Day, false, "yd", false),
                    addNegative(18) + ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false) + "&" + ifWeeks(Labels.Week, false, "yd", false),
                    addNegative(19) + ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false),
                    addNegative(20) + ifYearsMonthsDays(false, Labels.Year, false, "y", false)
                };
            }
            else
            {
                // Same layout built with the plain builders, which print zero parts. The time
                // builders get emptyIfZezo false here, so a span under an hour still shows 00: for
                // the hour piece.
                result = new List<string>
                {
                    addNegative(0) + years_month_days(false, Labels.Day, false, "d", false),
                    addNegative(1) + days_hours_min(false, false, false, DiffDataItems.TimeParts.Days) + "&" + days_hours_min(false, false, false, DiffDataItems.TimeParts.Hours) + "&" + days_hours_min(false, false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(2) + days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Days, false)
                                 + "&" + days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Hours, false)
                                 + "&" + days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Minutes, false)
                                 + "&" + days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Seconds, false),
                    addNegative(3) + hours(false, false, false, DiffDataItems.TimeParts.Hours),
                    addNegative(4) + min(false, false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(5) + hours_min(false, false, false, DiffDataItems.TimeParts.Hours) + "&" + hours_min(false, false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(6) + hours_min_secs(false, false, false, DiffDataItems.TimeParts.Hours, false, false) + "&" + hours_min_secs(false, false, false, DiffDataItems.TimeParts.Minutes, false, false) + "&" + hours_min_secs(false, false, false, DiffDataItems.TimeParts.Seconds, false, false),
                    addNegative(7) + weeks(Labels.Week, false, "d", false) + "&" + days_mod(Labels.Day, false, "d", false),
                    addNegative(8) + weeks(Labels.Week, false, "d", false),
                    addNegative(9) + years_month_days(exclMonth, Labels.Month, false, "m", false) + "&" + weeks(Labels.Week, false, "md", false) + "&" + days_mod(Labels.Day, false, "md", false),
                    addNegative(10) + years_month_days(exclMonth, Labels.Month, false, "m", false) + "&" + years_month_days(false, Labels.Day, false, "md", false),
                    addNegative(11) + years_month_days(exclMonth, Labels.Month, false, "m", false) + "&" + weeks(Labels.Week, false, "md", false),
                    addNegative(12) + years_month_days(false, Labels.Month, false, "m", false),
                    addNegative(13) + years_month_days(exclYears, Labels.Year, false, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, false, "ym", false) + "&" + weeks(Labels.Week, false, "md", false) + "&" + days_mod(Labels.Day, false, "md", false),
                    addNegative(14) + years_month_days(exclYears, Labels.Year, false, "y", false) + "&" + weeks(Labels.Week, false, "yd", false) + "&" + days_mod(Labels.Day, false, "yd", false),
                    addNegative(15) + years_month_days(exclYears, Labels.Year, false, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, false, "ym", false) + "&" + years_month_days(false, Labels.Day, false, "md", false),
                    addNegative(16) + years_month_days(exclYears, Labels.Year, false, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, false, "ym", false) + "&" + weeks(Labels.Week, false, "md", false),
                    addNegative(17) + years_month_days(exclYears, Labels.Year, false, "y", false) + "&" + years_month_days(false, Labels.Day, false, "yd", false),
                    addNegative(18) + years_month_days(exclYears, Labels.Year, false, "y", false) + "&" + weeks(Labels.Week, false, "yd", false),
                    addNegative(19) + years_month_days(exclYears, Labels.Year, false, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, false, "ym", false),
                    addNegative(20) + years_month_days(false, Labels.Year, false, "y", false)
                };
            }
            // Returns templates only: {0} and {1} are still in every DATEDIF and ABS slot.
            return result;
        }

        /// <summary>
        /// Counterpart of IfFormulas with separator true on every part and finalVal true on the
        /// last part of each format, so separators go between parts but not after the final one.
        /// Entry order and addNegative indexes match Formats.
        /// </summary>
        public static List<string> FormulasWithDelim()
        {
            var exclYears = DiffDataItems.ExcludeYears;
            var exclMonth = DiffDataItems.ExcluseMonths;

            var result = new List<string>();

            // DoNotShowZero again picks the if-prefixed builders over the plain ones.
            if (DoNotShowZero)
            {
                // Example, entry 19 (YM) with neither exclusion and AddText off:
                // IF(DATEDIF(y)=0,"",DATEDIF(y))&sep&IF(DATEDIF(ym)=0,"",DATEDIF(ym)). The month
                // part has finalVal true and so no trailing separator.
                result = new List<string>
                {
                    addNegative(0) + ifYearsMonthsDays(false, Labels.Day, true, "d", true),
                    addNegative(1) + ifDaysHoursMins(true, false, DiffDataItems.TimeParts.Days) + "&" + ifDaysHoursMins(true, false, DiffDataItems.TimeParts.Hours) + "&" + ifDaysHoursMins(true, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(2) + ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Days)
                                + "&" + ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Hours)
                                + "&" + ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Minutes)
                                + "&" + ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Seconds),
                    addNegative(3) + ifHours(true, false, DiffDataItems.TimeParts.Hours),
                    addNegative(4) + ifMins(true, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(5) + ifHoursMins(true, false, DiffDataItems.TimeParts.Hours) + "&" + ifHoursMins(true, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(6) + ifHoursMinsSecs(true, false, DiffDataItems.TimeParts.Hours) + "&" + ifHoursMinsSecs(true, false, DiffDataItems.TimeParts.Minutes) + "&" + ifHoursMinsSecs(true, false, DiffDataItems.TimeParts.Seconds),
                    addNegative(7) + ifWeeks(Labels.Week, true, "d", false) + "&" + ifDays_mod(Labels.Day, true, "d", true),
                    addNegative(8) + ifWeeks(Labels.Week, true, "d", true),
                    addNegative(9) + ifYearsMonthsDays(exclMonth, Labels.Month, true, "m", false) + "&" + ifWeeks(Labels.Week, true, "md", false) + "&" + ifDays_mod(Labels.Day, false, "md", true),
                    addNegative(10) + ifYearsMonthsDays(exclMonth, Labels.Month, true, "m", false) + "&" + ifYearsMonthsDays(false, Labels.Day, true, "md", true),
                    addNegative(11) + ifYearsMonthsDays(exclMonth, Labels.Month, true, "m", false) + "&" + ifWeeks(Labels.Week, true, "md", true),
                    addNegative(12) + ifYearsMonthsDays(false, Labels.Month, true, "m", true),
                    addNegative(13) + ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", false) + "&" + ifWeeks(Labels.Week, true, "md", false) + "&" + ifDays_mod(Labels.Day, true, "md", true),
                    addNegative(14) + ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false) + "&" + ifWeeks(Labels.Week, true, "yd", false) + "&" + ifDays_mod(Labels.Day, true, "yd", true),
                    addNegative(15) + ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", false) + "&" + ifYearsMonthsDays(false, Labels.Day, true, "md", true),
                    addNegative(16) + ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", false) + "&" + ifWeeks(Labels.Week, true, "md", true),
                    addNegative(17) + ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false) + "&" + ifYearsMonthsDays(false, Labels.Day, true, "yd", true),
                    addNegative(18) + ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false) + "&" + ifWeeks(Labels.Week, true, "yd", true),
                    addNegative(19) + ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false) + "&" + ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", true),
                    addNegative(20) + ifYearsMonthsDays(false, Labels.Year, true, "y", true)
                };
            }
            else
            {
                // Plain variant: every part is printed, and separators are still placed between
                // parts.
                result = new List<string>
                {
                    addNegative(0) + years_month_days(false, Labels.Day, true, "d", true),
                    addNegative(1) + days_hours_min(true, false, false, DiffDataItems.TimeParts.Days) + "&" + days_hours_min(true, false, false, DiffDataItems.TimeParts.Hours) + "&" + days_hours_min(true, false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(2) + days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Days, false)
                                + "&" + days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Hours, false)
                                + "&" + days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Minutes, false)
                                + "&" + days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Seconds, false),
                    addNegative(3) + hours(true, false, false, DiffDataItems.TimeParts.Hours),
                    addNegative(4) + min(true, false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(5) + hours_min(true, false, false, DiffDataItems.TimeParts.Hours) + "&" + hours_min(true, false, false, DiffDataItems.TimeParts.Minutes),
                    addNegative(6) + hours_min_secs(true, false, false, DiffDataItems.TimeParts.Hours, false, false) + "&" + hours_min_secs(true, false, false, DiffDataItems.TimeParts.Minutes, false, false) + "&" + hours_min_secs(true, false, false, DiffDataItems.TimeParts.Seconds, false, false),
                    addNegative(7) + weeks(Labels.Week, true, "d", false) + "&" + days_mod(Labels.Day, true, "d", true),
                    addNegative(8) + weeks(Labels.Week, true, "d", true),
                    addNegative(9) + years_month_days(exclMonth, Labels.Month, true, "m", false) + "&" + weeks(Labels.Week, true, "md", false) + "&" + days_mod(Labels.Day, true, "md", true),
                    addNegative(10) + years_month_days(exclMonth, Labels.Month, true, "m", false) + "&" + years_month_days(false, Labels.Day, true, "md", true),
                    addNegative(11) + years_month_days(exclMonth, Labels.Month, true, "m", false) + "&" + weeks(Labels.Week, true, "md", true),
                    addNegative(12) + years_month_days(false, Labels.Month, true, "m", true),
                    addNegative(13) + years_month_days(exclYears, Labels.Year, true, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, true, "ym", false) + "&" + weeks(Labels.Week, true, "md", false) + "&" + days_mod(Labels.Day, true, "md", true),
                    addNegative(14) + years_month_days(exclYears, Labels.Year, true, "y", false) + "&" + weeks(Labels.Week, true, "yd", false) + "&" + days_mod(Labels.Day, true, "yd", true),
                    addNegative(15) + years_month_days(exclYears, Labels.Year, true, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, true, "ym", false) + "&" + years_month_days(false, Labels.Day, true, "md", true),
                    addNegative(16) + years_month_days(exclYears, Labels.Year, true, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, true, "ym", false) + "&" + weeks(Labels.Week, true, "md", true),
                    addNegative(17) + years_month_days(exclYears, Labels.Year, true, "y", false) + "&" + years_month_days(false, Labels.Day, true, "yd", true),
                    addNegative(18) + years_month_days(exclYears, Labels.Year, true, "y", false) + "&" + weeks(Labels.Week, true, "yd", true),
                    addNegative(19) + years_month_days(exclYears, Labels.Year, true, "y", false) + "&" + years_month_days(exclMonth, Labels.Month, true, "ym", true),
                    addNegative(20) + years_month_days(false, Labels.Year, true, "y", true)
                };
            }
            return result;
        }

        /// <summary>
        /// If days
        /// </summary>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="finalVal">if set to <c>true</c> [final val].</param>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        private static string ifDaysHoursMins(bool separator, bool finalVal, DiffDataItems.TimeParts part)
        {
            // Zero-hiding wrapper that forces emptyIfZezo true. days_hours_min then sets
            // lastMinutes, so the minutes piece ends the text with no trailing colon.
            return days_hours_min(separator, true, finalVal, part);
        }

        /// <summary>
        /// If days
        /// </summary>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="finalVal">if set to <c>true</c> [final val].</param>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        private static string ifDaysHoursMinsSecs(bool separator, bool finalVal, DiffDataItems.TimeParts part)
        {
            // Zero-hiding wrapper for the day-to-second breakdown. lastMinutes keeps its default
            // of false, so minutes end in a colon ahead of the seconds.
            return days_hours_min_secs(separator, true, finalVal, part);
        }

        /// <summary>
        /// If hours
        /// </summary>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="finalVal">if set to <c>true</c> [final val].</param>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        private static string ifHoursMins(bool separator, bool finalVal, DiffDataItems.TimeParts part)
        {
            // Zero-hiding wrapper. hours_min passes lastHours false and lastMinutes true, giving
            // an hours piece that ends in a colon and a minutes piece that does not.
            return hours_min(separator, true, finalVal, part);
        }

        /// <summary>
        /// If hours
        /// </summary>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="finalVal">if set to <c>true</c> [final val].</param>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        private static string ifHoursMinsSecs(bool separator, bool finalVal, DiffDataItems.TimeParts part)
        {
            // Zero-hiding wrapper that calls hours_min_secs directly with both last flags false,
            // so hours and minutes each end in a colon ahead of the seconds.
            return hours_min_secs(separator, true, finalVal, part, false, false);
        }


        /// <summary>
        /// If hours.
        /// </summary>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="finalVal">if set to <c>true</c> [final val].</param>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        private static string ifHours(bool separator, bool finalVal, DiffDataItems.TimeParts part)
        {
            // Zero-hiding wrapper. hours sets both last flags, so the total-hours piece has no
            // trailing colon.
            return hours(separator, true, finalVal, part);
        }

        /// <summary>
        /// If mins.
        /// </summary>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="finalVal">if set to <c>true</c> [final val].</param>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        private static string ifMins(bool separator, bool finalVal, DiffDataItems.TimeParts part)
        {
            // Zero-hiding wrapper that goes straight to the six-argument min overload with
            // lastMinutes true, so the total-minutes piece ends without a colon.
            return min(separator, true, finalVal, part, false, true);
        }

        /// <summary>
        /// If years months days.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="dateIfParam">The date if param.</param>
        /// <returns></returns>
        private static string ifYearsMonthsDays(bool exclude, CommonPluralLabel label, bool separator, string dateIfParam, bool finalVal = false)
        {
            // Fixed to true, so the optional &"" suffix below is never added and a zero value
            // always turns into an empty string through the IF wrapper.
            var emptyIfZezo = true;
            var pluralityExtentionText = string.Empty;
            var pluralityExtention = string.Empty;

            // Label text takes precedence over separator text: with AddText on, the part is
            // followed by its unit label even when separator is also true.
            if (AddText)
            {
                // With common labels the label is a quoted literal. Otherwise it is an Excel IF on
                // the same DATEDIF expression, with the same {0} and {1} placeholders, picking
                // One() at exactly 1 and Plural() for any other value.
                pluralityExtentionText = CommonPluralLabels ? '"' + label.OnePlural() + '"' : "IF(DATEDIF({0},{1},\"" + dateIfParam + "\")=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
            }
            else if (separator)
            {
                // Without labels the separator is Consts.Separator, quoted as an Excel string
                // literal.
                pluralityExtentionText = '"' + Consts.Separator + '"';
            }

            // finalVal drops the trailing label or separator for the last part of a format. An
            // empty text also gives nothing, so no dangling & is produced here.
            pluralityExtention = finalVal ? string.Empty : (!string.IsNullOrEmpty(pluralityExtentionText) ? '&' + pluralityExtentionText : string.Empty);

            // An excluded part is wrapped in IF(TRUE,"",...), which Excel always evaluates to an
            // empty string; the inner expression stays in the formula.
            if (exclude)
            {
                // Separator case, without labels: the separator sits after the zero test, so it is
                // still appended when the number is hidden. Inside the exclusion wrapper it lies
                // within IF(TRUE,...) and is dropped with the part.
                return (!AddText & separator)
                    ? "IF(" + (exclude ? "TRUE" : "FALSE") + ",\"\",IF(DATEDIF({0},{1},\"" + dateIfParam + "\")=0,\"\",DATEDIF({0},{1},\"" + dateIfParam + "\")" + (emptyIfZezo ? "" : "&\"\"") + ")" + pluralityExtention + ")"
                    : "IF(" + (exclude ? "TRUE" : "FALSE") + ",\"\",IF(DATEDIF({0},{1},\"" + dateIfParam + "\")=0,\"\",DATEDIF({0},{1},\"" + dateIfParam + "\")" + pluralityExtention + (emptyIfZezo ? "" : "&\"\"") + "))";
            }
            else
            {
                // Label case: the label sits inside the zero test, so a hidden value takes its
                // label with it. Example for 3 years with the One()/Plural() choice:
                // IF(DATEDIF(...,"y")=0,"",DATEDIF(...,"y")&IF(DATEDIF(...,"y")=1,One,Plural))
                // shows 3 followed by the Plural() text.
                return (!AddText & separator)
                    ? "IF(DATEDIF({0},{1},\"" + dateIfParam + "\")=0,\"\",DATEDIF({0},{1},\"" + dateIfParam + "\")" + (emptyIfZezo ? "" : "&\"\"") + ")" + pluralityExtention
                    : "IF(DATEDIF({0},{1},\"" + dateIfParam + "\")=0,\"\",DATEDIF({0},{1},\"" + dateIfParam + "\")" + pluralityExtention + (emptyIfZezo ? "" : "&\"\"") + ")";
            }
        }

        /// <summary>
        /// If weeks.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <returns></returns>
        private static string ifWeeks(CommonPluralLabel label, bool separator, string dateIfParam, bool finalVal = false)
        {
            // Same structure as ifYearsMonthsDays but on whole weeks, INT(DATEDIF/7). It takes no
            // exclude flag.
            var emptyIfZezo = true;
            var pluralityExtentionText = string.Empty;
            var pluralityExtention = string.Empty;

            if (AddText)
            {
                // The singular test is on the week count itself, so 7 to 13 days give One() and 14
                // or more give Plural().
                pluralityExtentionText = CommonPluralLabels ? '"' + label.OnePlural() + '"' : "IF(INT(DATEDIF({0},{1},\"" + dateIfParam + "\")/7)=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
            }
            else if (separator)
            {
                pluralityExtentionText = '"' + Consts.Separator + '"';
            }

            // The & and text are added whenever finalVal is false and label.Plural() is non-empty.
            pluralityExtention = finalVal ? string.Empty : (!string.IsNullOrEmpty(label.Plural()) ? '&' + pluralityExtentionText : string.Empty);

            // Example with separator and no labels, unit "md": 17 days give INT(17/7)=2, which
            // passes the zero test, followed by the separator. For 5 days, INT(5/7)=0 gives an
            // empty string, but the separator is still appended.
            return (!AddText & separator)
                ? "IF(INT(DATEDIF({0},{1},\"" + dateIfParam + "\")/7)=0,\"\",INT(DATEDIF({0},{1},\"" + dateIfParam + "\")/7)" + (emptyIfZezo ? "" : "&\"\"") + ")" + pluralityExtention
                : "IF(INT(DATEDIF({0},{1},\"" + dateIfParam + "\")/7)=0,\"\",INT(DATEDIF({0},{1},\"" + dateIfParam + "\")/7)" + pluralityExtention + (emptyIfZezo ? "" : "&\"\"") + ")";
        }

        /// <summary>
        /// If days mod.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <returns></returns>
        private static string ifDays_mod(CommonPluralLabel label, bool separator, string dateIfParam, bool finalVal = false)
        {
            // Leftover days after whole weeks, MOD(DATEDIF,7), hidden when zero. Unlike the week
            // and year builders, the shown value always gets &"" here, which forces text.
            var pluralityExtentionText = string.Empty;
            var pluralityExtention = string.Empty;

            if (AddText)
            {
                // Singular when exactly one day remains; for example, 8 days give MOD(8,7)=1 and
                // the One() label.
                pluralityExtentionText = CommonPluralLabels ? '"' + label.OnePlural() + '"' : "IF(MOD(DATEDIF({0},{1},\"" + dateIfParam + "\"),7)=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
            }
            else if (separator)
            {
                pluralityExtentionText = '"' + Consts.Separator + '"';
            }

            pluralityExtention = finalVal ? string.Empty : (!string.IsNullOrEmpty(label.Plural()) ? '&' + pluralityExtentionText : string.Empty);

            // As in ifWeeks, the separator falls outside the zero test and the label inside it.
            // Example: 14 days give MOD(14,7)=0, so the value and any label both vanish.
            return (!AddText & separator)
                ? "IF(MOD(DATEDIF({0},{1},\"" + dateIfParam + "\"),7)=0,\"\",MOD(DATEDIF({0},{1},\"" + dateIfParam + "\"),7)&\"\")" + pluralityExtention
                : "IF(MOD(DATEDIF({0},{1},\"" + dateIfParam + "\"),7)=0,\"\",MOD(DATEDIF({0},{1},\"" + dateIfParam + "\"),7)" + pluralityExtention + "&\"\")";
        }

        /// <summary>
        /// Daayses the hours min secs.
        /// </summary>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="emptyIfZezo">if set to <c>true</c> [empty if zezo].</param>
        /// <param name="finalVal">if set to <c>true</c> [final value].</param>
        /// <param name="lastMinutes"></param>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        private static string days_hours_min_secs(bool separator, bool emptyIfZezo, bool finalVal, DiffDataItems.TimeParts part, bool lastMinutes = false)
        {
            // Builds one piece of a days-plus-clock breakdown from ABS({0}-{1}), so operand order
            // does not matter. Days come from INT of the difference, and the other pieces from
            // HOUR, MINUTE and SECOND of it. The text depends on AddText, CommonPluralLabels,
            // emptyIfZezo, part and lastMinutes.
            var strTime = string.Empty;

            string pluralityExtentionText1 = string.Empty;
            if (AddText)
            {
                if (CommonPluralLabels)
                {
                    // Zero-hiding pieces take the form IF(value=0,"",value&label), so the value
                    // and the label disappear together.
                    if (emptyIfZezo)
                    {
                        switch (part)
                        {
                            // HOUR, MINUTE and SECOND read the clock part of the absolute
                            // difference, so hours here run 0 to 23; whole days are reported
                            // separately by the Days piece.
                            case DiffDataItems.TimeParts.Hours: strTime = "IF(HOUR(ABS({0}-{1}))=0,\"\",HOUR(ABS({0}-{1}))&\"" + Labels.Hour.OnePlural() + "\"" + pluralityExtentionText1 + ")"; break;
                            case DiffDataItems.TimeParts.Minutes: strTime = "IF(MINUTE(ABS({0}-{1}))=0,\"\",MINUTE(ABS({0}-{1}))&\"" + Labels.Minute.OnePlural() + "\"" + pluralityExtentionText1 + ")"; break;
                            case DiffDataItems.TimeParts.Seconds: strTime = "IF(SECOND(ABS({0}-{1}))=0,\"\",SECOND(ABS({0}-{1}))&\"" + Labels.Second.OnePlural() + "\"" + pluralityExtentionText1 + ")"; break;
                        }
                    }
                    else
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: strTime = "HOUR(ABS({0}-{1}))&\"" + Labels.Hour.OnePlural() + "\"" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Minutes: strTime = "MINUTE(ABS({0}-{1}))&\"" + Labels.Minute.OnePlural() + "\"" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: strTime = "SECOND(ABS({0}-{1}))&\"" + Labels.Second.OnePlural() + "\"" + pluralityExtentionText1; break;
                        }
                    }
                }
                else
                {
                    if (emptyIfZezo)
                    {
                        switch (part)
                        {
                            // Per-piece singular test: exactly 1 hour, minute or second takes
                            // One(), and any other value takes Plural().
                            case DiffDataItems.TimeParts.Hours: strTime = "IF(HOUR(ABS({0}-{1}))=0,\"\",HOUR(ABS({0}-{1}))&IF(HOUR(ABS({0}-{1}))=1,\"" + Labels.Hour.One() + "\",\"" + Labels.Hour.Plural() + "\"))" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Minutes: strTime = "IF(MINUTE(ABS({0}-{1}))=0,\"\",MINUTE(ABS({0}-{1}))&IF(MINUTE(ABS({0}-{1}))=1,\"" + Labels.Minute.One() + "\",\"" + Labels.Minute.Plural() + "\"))" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: strTime = "IF(SECOND(ABS({0}-{1}))=0,\"\",SECOND(ABS({0}-{1}))&IF(SECOND(ABS({0}-{1}))=1,\"" + Labels.Second.One() + "\",\"" + Labels.Second.Plural() + "\"))" + pluralityExtentionText1; break;
                        }
                    }
                    else
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: strTime = "HOUR(ABS({0}-{1}))&IF(HOUR(ABS({0}-{1}))=1,\"" + Labels.Hour.One() + "\",\"" + Labels.Hour.Plural() + "\")" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Minutes: strTime = "MINUTE(ABS({0}-{1}))&IF(MINUTE(ABS({0}-{1}))=1,\"" + Labels.Minute.One() + "\",\"" + Labels.Minute.Plural() + "\")" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: strTime = "SECOND(ABS({0}-{1}))&IF(SECOND(ABS({0}-{1}))=1,\"" + Labels.Second.One() + "\",\"" + Labels.Second.Plural() + "\")" + pluralityExtentionText1; break;
                        }
                    }
                }
            }
            else
            {
                // Without labels the clock pieces are two-digit TEXT values. The hour's colon sits
                // outside the zero test, so a zero hour still leaves a colon: with these
                // zero-hiding pieces, 0 h 5 min 9 s under Dhms comes out as ":05:09" after an
                // empty days piece.
                if (emptyIfZezo)
                {
                    switch (part)
                    {
                        case DiffDataItems.TimeParts.Hours: strTime = "IF(HOUR(ABS({0}-{1}))=0,\"\",TEXT(HOUR(ABS({0}-{1})),\"00\"))&\":\""; break;
                        // lastMinutes true drops the trailing colon so Dhm ends on minutes; Dhms
                        // leaves it false so the seconds follow.
                        case DiffDataItems.TimeParts.Minutes: strTime = "IF(MINUTE(ABS({0}-{1}))=0,\"\",TEXT(MINUTE(ABS({0}-{1})),\"00\"))" + (lastMinutes ? "" : "&\":\""); break;
                        case DiffDataItems.TimeParts.Seconds: strTime = "IF(SECOND(ABS({0}-{1}))=0,\"\",TEXT(SECOND(ABS({0}-{1})),\"00\"))"; break;
                    }
                }
                else
                {
                    // Plain pieces print every part padded to two digits. For example, 1.5 days
                    // plus 2 min 5 s give 12:, 02: and 05 for hours, minutes and seconds.
                    switch (part)
                    {
                        case DiffDataItems.TimeParts.Hours: strTime = "TEXT(HOUR(ABS({0}-{1})),\"00\")&\":\""; break;
                        case DiffDataItems.TimeParts.Minutes: strTime = "TEXT(MINUTE(ABS({0}-{1})),\"00\")" + (lastMinutes ? "" : "&\":\""); break;
                        case DiffDataItems.TimeParts.Seconds: strTime = "TEXT(SECOND(ABS({0}-{1})),\"00\")"; break;
                    }
                }
            }

            // Whole days of the absolute difference. INT floors the non-negative value, so 1.99
            // days count as 1.
            var strDays = "INT(ABS({0}-{1}))";
            
            if (AddText)
            {
                if (emptyIfZezo)
                {
                    // The day label test is INT(...)<2, unlike the =1 tests elsewhere, so both 0
                    // and 1 days take One(). The empty-string concatenations force text and add no
                    // characters.
                    strDays = CommonPluralLabels
                                ? strDays + "&\"\"&\"" + Labels.Day.OnePlural() + "\"&\"\""
                                : strDays + "&\"\"&IF(INT(ABS({0}-{1}))<2,\"" + Labels.Day.One() + "\",\"" + Labels.Day.Plural() + "\")&\"\"";
                }
                else
                {
                    strDays = CommonPluralLabels
                        ? strDays + "&\"\"&\"" + Labels.Day.OnePlural() + "\"&\"\""
                        : strDays + "&\"\"&IF(INT(ABS({0}-{1}))<2,\"" + Labels.Day.One() + "\",\"" + Labels.Day.Plural() + "\")&\"\"";
                }
            }
            else
            {
                // Without labels, days end in a single space that sets them off from the hour
                // piece, e.g. "1 12:02:05".
                strDays = strDays + "&\" \"";
            }

            // Zero hiding applies to the finished days text, label or space included, so a span
            // under a day starts directly with the hour piece.
            if (emptyIfZezo)
            {
                strDays = "IF(INT(ABS({0}-{1}))=0,\"\"," + strDays + ")";
            }

            // Only the requested piece is returned; the other text built above is discarded.
            switch (part)
            {
                case DiffDataItems.TimeParts.Days:
                    return strDays;
                case DiffDataItems.TimeParts.Hours:
                    return strTime;
                case DiffDataItems.TimeParts.Minutes:
                    return strTime;
                case DiffDataItems.TimeParts.Seconds:
                    return strTime;
            }

            // Reached for TimeParts.Unknown.
            return string.Empty;
        }

        /// <summary>
        /// Day, hour and minute breakdown. It forwards with lastMinutes true, so the minutes piece
        /// ends the text without a colon.
        /// </summary>
        private static string days_hours_min(bool separator, bool emptyIfZezo, bool finalVal, DiffDataItems.TimeParts part)
        {
            return days_hours_min_secs(separator, emptyIfZezo, finalVal, part, true);
        }

        /// <summary>
        /// Total hours and minutes via hours_min_secs with lastHours false, so hours end in a
        /// colon, and lastMinutes true.
        /// </summary>
        private static string hours_min(bool separator, bool emptyIfZezo, bool finalVal, DiffDataItems.TimeParts part)
        {
            return hours_min_secs(separator, emptyIfZezo, finalVal, part, false, true);
        }

        /// <summary>
        /// Total hours only: both last flags are true, so no colon follows the hours piece.
        /// </summary>
        private static string hours(bool separator, bool emptyIfZezo, bool finalVal, DiffDataItems.TimeParts part)
        {
            return hours_min_secs(separator, emptyIfZezo, finalVal, part, true, true);
        }

        /// <summary>
        /// Total minutes only; forwards to the six-argument overload with both last flags true.
        /// </summary>
        private static string min(bool separator, bool emptyIfZezo, bool finalVal, DiffDataItems.TimeParts part)
        {
            return min(separator, emptyIfZezo, finalVal, part, true, true);
        }

        /// <summary>
        /// Builds the total-minutes piece. Only TimeParts.Minutes yields text; Hours and Seconds
        /// return an empty string. The total is INT(days)*24*60 + HOUR*60 + MINUTE of the absolute
        /// difference, so 1 day 2 h 3 min give 1440+120+3 = 1563.
        /// </summary>
        private static string min(bool separator, bool emptyIfZezo, bool finalVal, DiffDataItems.TimeParts part, bool lastHours, bool lastMinutes)
        {
            // Trace line recording the arguments of each call.
            adxUtils.WriteLine("@@@" + string.Format("min: part={0} lastHours={1} lastMinutes={2} finalVal={3}", part, lastHours, lastMinutes, finalVal), null);

            var strMins = string.Empty;

            var pluralityExtentionText1 = string.Empty;

            if (AddText)
            {
                if (CommonPluralLabels)
                {
                    if (emptyIfZezo)
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: strMins = ""; break;
                            // With common labels the total gets the fixed OnePlural() label, and
                            // zero minutes give an empty string.
                            case DiffDataItems.TimeParts.Minutes: strMins = "IF(INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))=0,\"\",INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))&\"" + Labels.Minute.OnePlural() + "\"" + pluralityExtentionText1 + ")"; break;
                            case DiffDataItems.TimeParts.Seconds: strMins = ""; break;
                        }
                    }
                    else
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: strMins = ""; break;
                            case DiffDataItems.TimeParts.Minutes: strMins = "INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))&\"" + Labels.Minute.OnePlural() + "\"" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: strMins = ""; break;
                        }
                    }
                }
                else
                {
                    if (emptyIfZezo)
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: strMins = ""; break;
                            // The singular test is on the total, so only exactly 1 minute takes
                            // One().
                            case DiffDataItems.TimeParts.Minutes: strMins = "IF(INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))=0,\"\",INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))&IF(INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))=1,\"" + Labels.Minute.One() + "\",\"" + Labels.Minute.Plural() + "\"))" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: strMins = ""; break;
                        }
                    }
                    else
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: strMins = ""; break;
                            case DiffDataItems.TimeParts.Minutes: strMins = "INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))&IF(INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))=1,\"" + Labels.Minute.One() + "\",\"" + Labels.Minute.Plural() + "\")" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: strMins = ""; break;
                        }
                    }
                }
            }
            else
            {
                if (emptyIfZezo)
                {
                    switch (part)
                    {
                        case DiffDataItems.TimeParts.Hours: strMins = ""; break;
                        // Without labels the total goes through TEXT(total,"00"), which pads only
                        // values below 10: 5 becomes 05, while 1563 stays 1563.
                        case DiffDataItems.TimeParts.Minutes: strMins = "IF(INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1}))=0,\"\",TEXT(INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1})),\"00\"))" + (lastMinutes ? "" : "&\":\""); break;
                        case DiffDataItems.TimeParts.Seconds: strMins = ""; break;
                    }
                }
                else
                {
                    switch (part)
                    {
                        case DiffDataItems.TimeParts.Hours: strMins = ""; break;
                        case DiffDataItems.TimeParts.Minutes: strMins = "TEXT(INT(ABS({0}-{1}))*24*60+HOUR(ABS({0}-{1}))*60+MINUTE(ABS({0}-{1})),\"00\")" + (lastMinutes ? "" : "&\":\""); break;
                        case DiffDataItems.TimeParts.Seconds: strMins = ""; break;
                    }
                }
            }
            
            // All three parts return the same variable; for Hours and Seconds it was set to an
            // empty string above.
            switch (part)
            {
                case DiffDataItems.TimeParts.Hours:
                    return strMins;
                case DiffDataItems.TimeParts.Minutes:
                    return strMins;
                case DiffDataItems.TimeParts.Seconds:
                    return strMins;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds one piece of an hours-minutes-seconds breakdown in which hours include the whole
        /// days: INT(days)*24 + HOUR. For example, 2 days 5 h 7 min 9 s give 53 hours, then MINUTE
        /// 7 and SECOND 9. Without labels, lastHours and lastMinutes decide whether hours and
        /// minutes end in a colon.
        /// </summary>
        private static string hours_min_secs(bool separator, bool emptyIfZezo, bool finalVal, DiffDataItems.TimeParts part, bool lastHours, bool lastMinutes)
        {
            adxUtils.WriteLine("@@@" + string.Format("hours_min_secs: part={0} lastHours={1} lastMinutes={2} finalVal={3}", part, lastHours, lastMinutes, finalVal), null);

            var result = string.Empty;

            var pluralityExtentionText1 = string.Empty;

            if (AddText)
            {
                if (CommonPluralLabels)
                {
                    if (emptyIfZezo)
                    {
                        switch (part)
                        {
                            // Zero-hiding total hours with the common label. The zero test is on
                            // the total, so a span of exactly 24 h still shows 24.
                            case DiffDataItems.TimeParts.Hours: result = "IF(INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))=0,\"\",INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))&\"" + Labels.Hour.OnePlural() + "\"" + pluralityExtentionText1 + ")"; break;
                            case DiffDataItems.TimeParts.Minutes: result = "IF(MINUTE(ABS({0}-{1}))=0,\"\",MINUTE(ABS({0}-{1}))&\"" + Labels.Minute.OnePlural() + "\"" + pluralityExtentionText1 + ")"; break;
                            case DiffDataItems.TimeParts.Seconds: result = "IF(SECOND(ABS({0}-{1}))=0,\"\",SECOND(ABS({0}-{1}))&\"" + Labels.Second.OnePlural() + "\"" + pluralityExtentionText1 + ")"; break;
                        }
                    }
                    else
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: result = "INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))&\"" + Labels.Hour.OnePlural() + "\"" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Minutes: result = "MINUTE(ABS({0}-{1}))&\"" + Labels.Minute.OnePlural() + "\"" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: result = "SECOND(ABS({0}-{1}))&\"" + Labels.Second.OnePlural() + "\"" + pluralityExtentionText1; break;
                        }
                    }
                }
                else
                {
                    if (emptyIfZezo)
                    {
                        switch (part)
                        {
                            // Each piece's singular test is on its own value: a total of 1 hour
                            // takes One(), and 25 hours take Plural().
                            case DiffDataItems.TimeParts.Hours: result = "IF(INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))=0,\"\",INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))&IF(INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))=1,\"" + Labels.Hour.One() + "\",\"" + Labels.Hour.Plural() + "\"))" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Minutes: result = "IF(MINUTE(ABS({0}-{1}))=0,\"\",MINUTE(ABS({0}-{1}))&IF(MINUTE(ABS({0}-{1}))=1,\"" + Labels.Minute.One() + "\",\"" + Labels.Minute.Plural() + "\"))" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: result = "IF(SECOND(ABS({0}-{1}))=0,\"\",SECOND(ABS({0}-{1}))&IF(SECOND(ABS({0}-{1}))=1,\"" + Labels.Second.One() + "\",\"" + Labels.Second.Plural() + "\"))" + pluralityExtentionText1; break;
                        }
                    }
                    else
                    {
                        switch (part)
                        {
                            case DiffDataItems.TimeParts.Hours: result = "INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))&IF(INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))=1,\"" + Labels.Hour.One() + "\",\"" + Labels.Hour.Plural() + "\")" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Minutes: result = "MINUTE(ABS({0}-{1}))&IF(MINUTE(ABS({0}-{1}))=1,\"" + Labels.Minute.One() + "\",\"" + Labels.Minute.Plural() + "\")" + pluralityExtentionText1; break;
                            case DiffDataItems.TimeParts.Seconds: result = "SECOND(ABS({0}-{1}))&IF(SECOND(ABS({0}-{1}))=1,\"" + Labels.Second.One() + "\",\"" + Labels.Second.Plural() + "\")" + pluralityExtentionText1; break;
                        }
                    }
                }
            }
            else
            {
                if (emptyIfZezo)
                {
                    switch (part)
                    {
                        // A colon follows the total hours unless lastHours is set. It sits outside
                        // the zero test, so with zero hours this piece is just the colon.
                        case DiffDataItems.TimeParts.Hours: result = "IF(INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1}))=0,\"\",TEXT(INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1})),\"00\"))" + (lastHours ? "" : " &\":\""); break;
                        case DiffDataItems.TimeParts.Minutes: result = "IF(MINUTE(ABS({0}-{1}))=0,\"\",TEXT(MINUTE(ABS({0}-{1})),\"00\"))" + (lastMinutes ? "" : "&\":\""); break;
                        case DiffDataItems.TimeParts.Seconds: result = "IF(SECOND(ABS({0}-{1}))=0,\"\",TEXT(SECOND(ABS({0}-{1})),\"00\"))"; break;
                    }
                }
                else
                {
                    switch (part)
                    {
                        // Plain form: 53 hours give 53 and 2 hours give 02; with lastHours false
                        // the piece reads 53: ready for the minutes.
                        case DiffDataItems.TimeParts.Hours: result = "TEXT(INT(ABS({0}-{1}))*24+HOUR(ABS({0}-{1})),\"00\")" + (lastHours ? "" : " &\":\""); break;
                        // Minutes are MINUTE of the difference, 0 to 59, because whole hours
                        // already went into the hours piece.
                        case DiffDataItems.TimeParts.Minutes: result = "TEXT(MINUTE(ABS({0}-{1})),\"00\")" + (lastMinutes ? "" : "&\":\""); break;
                        case DiffDataItems.TimeParts.Seconds: result = "TEXT(SECOND(ABS({0}-{1})),\"00\")"; break;
                    }
                }
            }

            // Unknown falls through to the empty string below.
            switch (part)
            {
                case DiffDataItems.TimeParts.Hours:
                    return result;
                case DiffDataItems.TimeParts.Minutes:
                    return result;
                case DiffDataItems.TimeParts.Seconds:
                    return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// Years the months days.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <param name="dateIfParam">The d if param.</param>
        /// <returns></returns>
        private static string years_month_days(bool exclude, CommonPluralLabel label, bool separator, string dateIfParam, bool finalVal = false)
        {
            // Plain year, month or day part with no zero test: DATEDIF with the given unit, then
            // the label or separator. Example for 2020-01-01 to 2021-03-18: "y" gives 1, "ym" 2,
            // "md" 17, "m" 14, "yd" 76 and "d" 442.
            var emptyIfZezo = true;
            var pluralityExtentionText = string.Empty;
            var pluralityExtention = string.Empty;

            if (AddText)
            {
                pluralityExtentionText = CommonPluralLabels ? '"' + label.OnePlural() + '"' : "IF(DATEDIF({0},{1},\"" + dateIfParam + "\")=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
            }
            else if (separator)
            {
                pluralityExtentionText = '"' + Consts.Separator + '"';
            }

            // The separator or label is added unless finalVal is set, on the condition that
            // label.Plural() is non-empty.
            pluralityExtention = finalVal ? string.Empty : (!string.IsNullOrEmpty(label.Plural()) ? '&' + pluralityExtentionText : string.Empty);

            // An excluded part becomes IF(TRUE,"",...), which is always empty, with any separator
            // or label inside the wrapper.
            if (exclude)
            {
                return "IF(" + (exclude ? "TRUE" : "FALSE") + ",\"\",DATEDIF({0},{1},\"" + dateIfParam + "\")" + (emptyIfZezo ? "" : "&\"\"") + pluralityExtention + ")";
            }
            else
            {
                // Zero values print as 0, e.g. 0 for the year part of a span under one year.
                return "DATEDIF({0},{1},\"" + dateIfParam + "\")" + (emptyIfZezo ? "" : "&\"\"") + pluralityExtention;
            }
        }

        /// <summary>
        /// Weekses the specified label.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <returns></returns>
        private static string weeks(CommonPluralLabel label, bool separator, string dateIfParam, bool finalVal = false)
        {
            // Plain whole-week part, INT(DATEDIF/7), with no zero test, so 6 days print as 0
            // weeks.
            var emptyIfZezo = true;
            var pluralityExtentionText = string.Empty;
            var pluralityExtention = string.Empty;

            if (AddText)
            {
                pluralityExtentionText = CommonPluralLabels ? '"' + label.OnePlural() + '"' : "IF(INT(DATEDIF({0},{1},\"" + dateIfParam + "\")/7)=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
            }
            else if (separator)
            {
                pluralityExtentionText = '"' + Consts.Separator + '"';
            }

            pluralityExtention = finalVal ? string.Empty : (!string.IsNullOrEmpty(label.Plural()) ? '&' + pluralityExtentionText : string.Empty);

            // Example: unit "yd" with 76 days gives INT(76/7) = 10 weeks, and days_mod then gives
            // MOD(76,7) = 6.
            return "INT(DATEDIF({0},{1},\"" + dateIfParam + "\")/7)" + (emptyIfZezo ? "" : "&\"\"") + pluralityExtention;
        }

        /// <summary>
        /// Dayses the mod.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="separator">if set to <c>true</c> [separator].</param>
        /// <returns></returns>
        private static string days_mod(CommonPluralLabel label, bool separator, string dateIfParam, bool finalVal = false)
        {
            // Plain leftover-day part, MOD(DATEDIF,7), always forced to text with &"" and printed
            // even when 0.
            var pluralityExtentionText = string.Empty;
            var pluralityExtention = string.Empty;

            if (AddText)
            {
                pluralityExtentionText = CommonPluralLabels ? '"' + label.OnePlural() + '"' : "IF(MOD(DATEDIF({0},{1},\"" + dateIfParam + "\"),7)=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
            }
            else if (separator)
            {
                pluralityExtentionText = '"' + Consts.Separator + '"';
            }

            pluralityExtention = finalVal ? string.Empty : (!string.IsNullOrEmpty(label.Plural()) ? '&' + pluralityExtentionText : string.Empty);

            // Example: unit "d" over 442 days gives MOD(442,7) = 1, which picks One() when labels
            // use the IF form; weeks() gives 63 for the same span.
            return "MOD(DATEDIF({0},{1},\"" + dateIfParam + "\"),7)&\"\"" + pluralityExtention;
        }
        /// <summary>
        /// evaluateds the formulas list of strings.
        /// </summary>
        /// <returns></returns>
        public static List<string> EvaluatedFormulasWithDelim(bool exclYears, bool exclMonth)
        {
            // Trace line marking entry to this builder.
            adxUtils.WriteLine("@@@ EvaluatedFormulasWithDelim", null);

            var del = Consts.Separator;
            var res = string.Empty;
            // Reset before any FormulaListItem call so the first item gets index 0 and the indexes
            // run in step with Formats.
            formulaIndex = 0;
            // Marks these previews as using separators, which turns on the cover wrapper in
            // FormulaListItem for composite formats when DoNotShowZero is set.
            isDelim = true;
            var result = new List<string>();

            // Items are evaluated in initializer order, D first and Y last, and this order keeps
            // formulaIndex aligned with Formats.
            if (DoNotShowZero)
            {
                // Only the six time formats pass TimeParts arrays, one entry per fragment, because
                // FormulaListItem reads parts[i] for those formats; the date formats pass empty
                // arrays.
                result = new List<string>
                {
                    FormulaListItem(EnumFormats.D, new string[] { ifYearsMonthsDays(false, Labels.Day, true, "d", true) }, new DiffDataItems.TimeParts[] {  }),
                    FormulaListItem(EnumFormats.Dhm, new string[] { ifDaysHoursMins(true, false, DiffDataItems.TimeParts.Days), ifDaysHoursMins(true, false, DiffDataItems.TimeParts.Hours), ifDaysHoursMins(true, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                    FormulaListItem(EnumFormats.Dhms, new string[] { ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Days), ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Hours), ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Minutes), ifDaysHoursMinsSecs(true, false, DiffDataItems.TimeParts.Seconds) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                    FormulaListItem(EnumFormats.hr, new string[] { ifHours(true, false, DiffDataItems.TimeParts.Hours) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours }),
                    FormulaListItem(EnumFormats.min, new string[] { ifMins(true, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Minutes }),
                    FormulaListItem(EnumFormats.hm, new string[] { ifHoursMins(true, false, DiffDataItems.TimeParts.Hours), ifHoursMins(true, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                    FormulaListItem(EnumFormats.hms, new string[] { ifHoursMinsSecs(true, false, DiffDataItems.TimeParts.Hours), ifHoursMinsSecs(true, false, DiffDataItems.TimeParts.Minutes), ifHoursMinsSecs(true, false, DiffDataItems.TimeParts.Seconds) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                    FormulaListItem(EnumFormats.WD, new string[] { ifWeeks(Labels.Week, true, "d", false), ifDays_mod(Labels.Day, true, "d", true) }, new DiffDataItems.TimeParts[] {  }),
                    FormulaListItem(EnumFormats.W, new string[] { ifWeeks(Labels.Week, true, "d", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.MWD, new string[] { ifYearsMonthsDays(exclMonth, Labels.Month, true, "m", false), ifWeeks(Labels.Week, true, "md", false), ifDays_mod(Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.MD, new string[] { ifYearsMonthsDays(exclMonth, Labels.Month, true, "m", false), ifYearsMonthsDays(false, Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.MW, new string[] { ifYearsMonthsDays(exclMonth, Labels.Month, true, "m", false), ifWeeks(Labels.Week, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.M, new string[] { ifYearsMonthsDays(false, Labels.Month, true, "m", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YMWD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", false), ifWeeks(Labels.Week, true, "md", false), ifDays_mod(Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YWD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false), ifWeeks(Labels.Week, true, "yd", false), ifDays_mod(Labels.Day, true, "yd", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YMD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", false), ifYearsMonthsDays(false, Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YMW, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", false), ifWeeks(Labels.Week, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false), ifYearsMonthsDays(false, Labels.Day, true, "yd", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YW, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false), ifWeeks(Labels.Week, true, "yd", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YM, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, true, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, true, "ym", true) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.Y, new string[] { ifYearsMonthsDays(false, Labels.Year, true, "y", true) }, new DiffDataItems.TimeParts[] { }),
                };
            }
            else
            {
                // Plain counterpart with the same order and parts, where every value is printed.
                result = new List<string>
                                {
                                    FormulaListItem(EnumFormats.D, new string[] { years_month_days(false, Labels.Day, true, "d", true)}, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.Dhm, new string[] { days_hours_min(true, false, false, DiffDataItems.TimeParts.Days), days_hours_min(true, false, false, DiffDataItems.TimeParts.Hours), days_hours_min(true, false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                                    FormulaListItem(EnumFormats.Dhms, new string[] { days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Days, false), days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Hours, false), days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Minutes, false), days_hours_min_secs(true, false, false, DiffDataItems.TimeParts.Seconds, false) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                                    FormulaListItem(EnumFormats.hr, new string[] { hours(true, false, false, DiffDataItems.TimeParts.Hours) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours }),
                                    FormulaListItem(EnumFormats.min, new string[] { min(true, false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Minutes }),
                                    FormulaListItem(EnumFormats.hm, new string[] { hours_min(true, false, false, DiffDataItems.TimeParts.Hours), hours_min(true, false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                                    FormulaListItem(EnumFormats.hms, new string[] { hours_min_secs(true, false, false, DiffDataItems.TimeParts.Hours, false,false), hours_min_secs(true, false, false, DiffDataItems.TimeParts.Minutes, false,false), hours_min_secs(true, false, false, DiffDataItems.TimeParts.Seconds, false,false)}, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                                    FormulaListItem(EnumFormats.WD, new string[] { weeks(Labels.Week, true, "d", false), days_mod(Labels.Day, true, "d", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.W, new string[] { weeks(Labels.Week, true, "d", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.MWD, new string[] { years_month_days(exclMonth, Labels.Month, true, "m", false), weeks(Labels.Week, true, "md", false), days_mod(Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.MD, new string[] { years_month_days(exclMonth, Labels.Month, true, "m", false), years_month_days(false, Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.MW, new string[] { years_month_days(exclMonth, Labels.Month, true, "m", false), weeks(Labels.Week, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.M, new string[] { years_month_days(false, Labels.Month, true, "m", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YMWD, new string[] { years_month_days(exclYears, Labels.Year, true, "y", false), years_month_days(exclMonth, Labels.Month, true, "ym", false), weeks(Labels.Week, true, "md", false), days_mod(Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YWD, new string[] { years_month_days(exclYears, Labels.Year, true, "y", false), weeks(Labels.Week, true, "yd", false), days_mod(Labels.Day, true, "yd", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YMD, new string[] { years_month_days(exclYears, Labels.Year, true, "y", false), years_month_days(exclMonth, Labels.Month, true, "ym", false), years_month_days(false, Labels.Day, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YMW, new string[] { years_month_days(exclYears, Labels.Year, true, "y", false), years_month_days(exclMonth, Labels.Month, true, "ym", false), weeks(Labels.Week, true, "md", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YD, new string[] { years_month_days(exclYears, Labels.Year, true, "y", false), years_month_days(false, Labels.Day, true, "yd", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YW, new string[] { years_month_days(exclYears, Labels.Year, true, "y", false), weeks(Labels.Week, true, "yd", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YM, new string[] { years_month_days(exclYears, Labels.Year, true, "y", false), years_month_days(exclMonth, Labels.Month, true, "ym", true) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.Y, new string[] { years_month_days(false, Labels.Year, true, "y", true) }, new DiffDataItems.TimeParts[] { }),
                                };
            }

            // Each string is a finished preview or an error text from FormulaListItem, not a
            // formula template.
            return result;
        }

        /// <summary>
        /// Preview list without separators: the same 21 items in Formats order, with isDelim false
        /// so FormulaListItem skips the cover wrapper. The exclusions come from the arguments, not
        /// from ExcludeYears and ExcluseMonths.
        /// </summary>
        public static List<string> EvaluatedFormulas(bool exclYears, bool exclMonth)
        {
            var _yearLong = YearLong;
            var _monthLong = MonthLong;
            var _weekLong = WeekLong;
            var _dayLong = DayLong;
            var _yearLongS = YearLongS;
            var _monthLongS = MonthLongS;
            var _weekLongS = WeekLongS;
            var _dayLongS = DayLongS;

            // The counter reset and the delimiter flag must be in place before the list
            // initializer runs, because FormulaListItem reads both.
            formulaIndex = 0;
            isDelim = false;
            var result = new List<string>();
            if (DoNotShowZero)
            {
                // In the hms item the seconds piece comes from ifDaysHoursMinsSecs. Both builders
                // emit the same SECOND(...) text, so the output matches the other time items.
                result = new List<string>
                {
                    FormulaListItem(EnumFormats.D, new string[] { ifYearsMonthsDays(false, Labels.Day, false, "d", false)}, new DiffDataItems.TimeParts[] {  }),
                    FormulaListItem(EnumFormats.Dhm, new string[] { ifDaysHoursMins(false, false, DiffDataItems.TimeParts.Days), ifDaysHoursMins(false, false, DiffDataItems.TimeParts.Hours), ifDaysHoursMins(false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                    FormulaListItem(EnumFormats.Dhms, new string[] { ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Days), ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Hours), ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Minutes), ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Seconds) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                    FormulaListItem(EnumFormats.hr, new string[] { ifHours(false, false, DiffDataItems.TimeParts.Hours) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours }),
                    FormulaListItem(EnumFormats.min, new string[] { ifMins(false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Minutes }),
                    FormulaListItem(EnumFormats.hm, new string[] { ifHoursMins(false, false, DiffDataItems.TimeParts.Hours), ifHoursMins(false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                    FormulaListItem(EnumFormats.hms, new string[] { ifHoursMinsSecs(false, false, DiffDataItems.TimeParts.Hours), ifHoursMinsSecs(false, false, DiffDataItems.TimeParts.Minutes), ifDaysHoursMinsSecs(false, false, DiffDataItems.TimeParts.Seconds) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                    FormulaListItem(EnumFormats.WD, new string[] { ifWeeks(Labels.Week, false, "d", false), ifDays_mod(Labels.Day, false, "d", false) }, new DiffDataItems.TimeParts[] {  }),
                    FormulaListItem(EnumFormats.W, new string[] { ifWeeks(Labels.Week, false, "d", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.MWD, new string[] { ifYearsMonthsDays(exclMonth, Labels.Month, false, "m", false), ifWeeks(Labels.Week, false, "md", false), ifDays_mod(Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.MD, new string[] { ifYearsMonthsDays(exclMonth, Labels.Month, false, "m", false), ifYearsMonthsDays(false, Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.MW, new string[] { ifYearsMonthsDays(exclMonth, Labels.Month, false, "m", false), ifWeeks(Labels.Week, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.M, new string[] { ifYearsMonthsDays(false, Labels.Month, false, "m", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YMWD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false), ifWeeks(Labels.Week, false, "md", false), ifDays_mod(Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YWD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false), ifWeeks(Labels.Week, false, "yd", false), ifDays_mod(Labels.Day, false, "yd", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YMD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false), ifYearsMonthsDays(false, Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YMW, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false), ifWeeks(Labels.Week, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YD, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false), ifYearsMonthsDays(false, Labels.Day, false, "yd", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YW, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false), ifWeeks(Labels.Week, false, "yd", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.YM, new string[] { ifYearsMonthsDays(exclYears, Labels.Year, false, "y", false), ifYearsMonthsDays(exclMonth, Labels.Month, false, "ym", false) }, new DiffDataItems.TimeParts[] { }),
                    FormulaListItem(EnumFormats.Y, new string[] { ifYearsMonthsDays(false, Labels.Year, false, "y", false) }, new DiffDataItems.TimeParts[] { })
                };
            }
            else
            {
                // Plain pieces with no separators; the date parts print zeros.
                result = new List<string>
                                {
                                    FormulaListItem(EnumFormats.D, new string[] { years_month_days(false, Labels.Day, false, "d", false)}, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.Dhm, new string[] { days_hours_min(false, false, false, DiffDataItems.TimeParts.Days), days_hours_min(false, false, false, DiffDataItems.TimeParts.Hours), days_hours_min(false, false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                                    FormulaListItem(EnumFormats.Dhms, new string[] { days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Days, false), days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Hours, false), days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Minutes, false), days_hours_min_secs(false, false, false, DiffDataItems.TimeParts.Seconds, false) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Days, DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                                    FormulaListItem(EnumFormats.hr, new string[] { hours(false, false, false, DiffDataItems.TimeParts.Hours) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours }),
                                    FormulaListItem(EnumFormats.min, new string[] { min(false, false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Minutes }),
                                    FormulaListItem(EnumFormats.hm, new string[] { hours_min(false, false, false, DiffDataItems.TimeParts.Hours), hours_min(false, false, false, DiffDataItems.TimeParts.Minutes) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes }),
                                    FormulaListItem(EnumFormats.hms, new string[] { hours_min_secs(false, false, false, DiffDataItems.TimeParts.Hours, false,false), hours_min_secs(false, false, false, DiffDataItems.TimeParts.Minutes, false,false), hours_min_secs(false, false, false, DiffDataItems.TimeParts.Seconds, false,false) }, new DiffDataItems.TimeParts[] { DiffDataItems.TimeParts.Hours, DiffDataItems.TimeParts.Minutes, DiffDataItems.TimeParts.Seconds }),
                                    FormulaListItem(EnumFormats.WD, new string[] { weeks(Labels.Week, false, "d", false), days_mod(Labels.Day, false, "d", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.W, new string[] { weeks(Labels.Week, false, "d", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.MWD, new string[] { years_month_days(exclMonth, Labels.Month, false, "m", false), weeks(Labels.Week, false, "md", false), days_mod(Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.MD, new string[] { years_month_days(exclMonth, Labels.Month, false, "m", false), years_month_days(false, Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.MW, new string[] { years_month_days(exclMonth, Labels.Month, false, "m", false), weeks(Labels.Week, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.M, new string[] { years_month_days(false, Labels.Month, false, "m", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YMWD, new string[] { years_month_days(exclYears, Labels.Year, false, "y", false), years_month_days(exclMonth, Labels.Month, false, "ym", false), weeks(Labels.Week, false, "md", false), days_mod(Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YWD, new string[] { years_month_days(exclYears, Labels.Year, false, "y", false), weeks(Labels.Week, false, "yd", false), days_mod(Labels.Day, false, "yd", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YMD, new string[] { years_month_days(exclYears, Labels.Year, false, "y", false), years_month_days(exclMonth, Labels.Month, false, "ym", false), years_month_days(false, Labels.Day, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YMW, new string[] { years_month_days(exclYears, Labels.Year, false, "y", false), years_month_days(exclMonth, Labels.Month, false, "ym", false), weeks(Labels.Week, false, "md", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YD, new string[] { years_month_days(exclYears, Labels.Year, false, "y", false), years_month_days(false, Labels.Day, false, "yd", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YW, new string[] { years_month_days(exclYears, Labels.Year, false, "y", false), weeks(Labels.Week, false, "yd", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.YM, new string[] { years_month_days(exclYears, Labels.Year, false, "y", false), years_month_days(exclMonth, Labels.Month, false, "ym", false) }, new DiffDataItems.TimeParts[] { }),
                                    FormulaListItem(EnumFormats.Y, new string[] { years_month_days(false, Labels.Year, false, "y", false) }, new DiffDataItems.TimeParts[] { })
                                };
            }
            return result;
        }

        /// <summary>
        /// Evaluates one format's fragments into a preview string. It takes the next formulaIndex,
        /// optionally starts with NegativeResult.Result for that index, evaluates each fragment
        /// with Tools.Evaluate against the current DiffData dates, and appends the results in
        /// order. Error texts end the work early. When isDelim and DoNotShowZero are both on,
        /// multi-part formats then go through CoverResult for their index.
        /// </summary>
        private static string FormulaListItem(EnumFormats format, string[] array, DiffDataItems.TimeParts[] parts)
        {
            // Post-increment: this item uses the current value and the next call gets one more, so
            // the order of calls fixes each item's index.
            var fIdx = formulaIndex++;
            var len = array.Length;
            var resStr = string.Empty;
            var result = string.Empty;
            // The negative prefix comes first, so it stays ahead of every part appended below.
            result = NegativeValues ? NegativeResult.Result(fIdx) : string.Empty;
            for (int i = 0; i < len; i++)
            {
                // The time formats, Dhm through hms, get their operands from finalValue(true,
                // true, ...); the date formats in the else branch use finalValue(true, false, ...)
                // plus addIf.
                if (format == EnumFormats.Dhm || format == EnumFormats.Dhms || format == EnumFormats.hr || format == EnumFormats.min || format == EnumFormats.hm || format == EnumFormats.hms)
                {
                    // The operands are fetched again on every pass of the loop.
                    var date1 = DiffData.finalValue(true, true, DiffData.Date1);
                    var date2 = DiffData.finalValue(true, true, DiffData.Date2);
                    // For these formats parts must have at least as many entries as array.
                    DiffDataItems.TimeParts part = parts[i];

                    // Days and clock parts are evaluated the same way; the switch only routes by
                    // part.
                    switch (part)
                    {
                        case DiffDataItems.TimeParts.Days:
                            resStr = Tools.Evaluate(format, array[i], date1, date2);
                            break;
                        case DiffDataItems.TimeParts.Hours:
                        case DiffDataItems.TimeParts.Minutes:
                        case DiffDataItems.TimeParts.Seconds:
                            resStr = Tools.Evaluate(format, array[i], date1, date2);
                            break;
                    }

                    // An over-long preview aborts the whole item with that message, dropping the
                    // negative prefix and any parts already built.
                    if (resStr == "too long formula for preview")
                    {
                        result = "too long formula for preview";
                        return result;
                    }
                    else if (resStr == "#NUM!")
                    {
                        // #NUM! and #VALUE! replace the result and stop the loop. Unlike the date
                        // branch, they still go through the trim and cover steps below.
                        result = "#NUM!";
                        break;
                    }
                    else if (resStr == "#VALUE!")
                    {
                        result = "#VALUE!";
                        break;
                    }
                }
                else
                {
                    // Date formats take their operands from finalValue(true, false, ...).
                    string date1 = DiffData.finalValue(true, false, DiffData.Date1);
                    string date2 = DiffData.finalValue(true, false, DiffData.Date2);
                    var isFunctione1 = Tools.IsFunction(date1);
                    var isFunctione2 = Tools.IsFunction(date2);
                    // addIf may rewrite date1 and date2 through ref. It is told whether each
                    // DiffData date is a range and whether its value is a function, as found by
                    // Tools.IsFunction.
                    DiffData.addIf(ref date1, ref date2, DiffData.Date1.IsRange, DiffData.Date2.IsRange, isFunctione1, isFunctione2);
                    resStr = Tools.Evaluate(format, array[i], date1, date2);
                    // Each of the three error texts returns at once, without the negative prefix
                    // and without the cover step.
                    if (resStr == "too long formula for preview")
                        return "too long formula for preview";
                    if (resStr == "#NUM!")
                        return "#NUM!";
                    if (resStr == "#VALUE!")
                        return "#VALUE!";
                }

                // Successful parts are concatenated directly; any separators come from inside the
                // evaluated fragments.
                result += resStr;
            }

            // Trims white space at both ends of the assembled preview.
            result = result.Trim();

            // The cover wrapper applies only to separator previews with zero hiding on.
            if (isDelim)
            {
                if (DoNotShowZero)
                {
                    // Single-character labels (D, h, m, W, M, Y) are skipped, and every composite
                    // label is longer. Example: fIdx 19 gives Formats[19] = YM with label "Y + M"
                    // of length 5, so that preview is wrapped.
                    if (StringEnum.GetStringValue(DiffDataItems.Formats[fIdx]).Length != 1)
                    {
                        // The preview is placed as an Excel string literal inside
                        // IF(cover,"preview","") and evaluated, so the shown text becomes empty
                        // when the CoverResult expression for this index is false.
                        result = Tools.Evaluate("IF(" + CoverResult.Result(fIdx) + ",\"" + result + "\",\"\")");
                    }
                }
            }

            return result;
        }
    }
}
