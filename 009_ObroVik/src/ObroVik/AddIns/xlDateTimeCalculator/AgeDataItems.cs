/*
 * Builds Excel DATEDIF formula templates with {0}/{1} placeholders for five age results (years,
 * months, weeks, days, and years+months+days), and can also evaluate them directly. The
 * EnumFormats members carry string, format-type, cell-format and wrapper attributes, which the
 * nested StringEnum reads by reflection. All builders read the static settings Date1, Date2,
 * AddText, CommonPluralLabels and DoNotShowZero, so these must be set before any list is
 * requested. IfFormulas and FormulasWithDelim return templates prefixed with NegativeResult text.
 * EvaluatedFormulas and EvaluatedFormulasWithDelim send each template through FormulaListItem,
 * which evaluates it and counts positions with the shared formulaIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Design;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AgeDataItems
    {
        /// <summary>
        /// The order here must match the order in which every builder adds its five entries. An
        /// index into a builder's list is read as an index into Formats, so reordering one without
        /// the other pairs formulas with the wrong format.
        /// </summary>
        public static List<EnumFormats> Formats = new List<EnumFormats>() 
        { 
            EnumFormats.Y, EnumFormats.M, EnumFormats.W, EnumFormats.D, EnumFormats.YMD
        };

        public static class StringEnum
        {
            /// <summary>
            /// The field is found by the value's ToString name, so the value must be a named member
            /// of its enum. Returns null when the member has no StringValue; for example,
            /// EnumFormats.YMD gives "Y + M + D".
            /// </summary>
            public static string GetStringValue(Enum value)
            {
                string output = null;
                Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString());
                StringValue[] attrs = fi.GetCustomAttributes(typeof(StringValue), false) as StringValue[];
                if (attrs.Length > 0)
                    output = attrs[0].Value;

                return output;
            }

            /// <summary>
            /// Compares each member's StringValue with str exactly and case-sensitively, and
            /// returns the first match, for example "H + M" gives HM. When nothing matches, ignore
            /// is set to true and D is returned, so callers must check ignore to tell a real D from
            /// a miss.
            /// </summary>
            public static EnumFormats GetEnumFormatFromString(string str, out bool ignore) 
            {
                ignore = false;
                EnumFormats[] vals = GetAllValues<EnumFormats>().ToArray();
                for (int i = 0, m = vals.Length; i < m; i++)
                {
                    if (GetStringValue(vals[i]) == str)
                        return vals[i];
                }
                ignore = true;
                return EnumFormats.D;
            }

            private static IEnumerable<TEnum> GetAllValues<TEnum>() where TEnum : struct, IConvertible, IComparable, IFormattable
            {
                // Enum.GetValues orders members by underlying value, which for EnumFormats is
                // declaration order.
                return Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
            }

            /// <summary>
            /// Returns null when the member has no FormatType attribute, which the Is...Format
            /// checks below treat as false.
            /// </summary>
            private static string getFormatType(Enum value)
            {
                string output = null;
                Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString());
                FormatType[] attrs = fi.GetCustomAttributes(typeof(FormatType), false) as FormatType[];
                if (attrs.Length > 0)
                    output = attrs[0].Value;

                return output;
            }

            /// <summary>
            /// Among EnumFormats, only YMD is marked "text", so only it passes this check.
            /// </summary>
            public static bool IsTextFormat(Enum value)
            {
                string strValue = getFormatType(value);
                if (strValue == null)
                    return false;

                return strValue == C_FormatTypeTextOnly;
            }

            /// <summary>
            /// True for Y, M, W, D, Hour, Min and Sec, which are all marked "number".
            /// </summary>
            public static bool IsNumberFormat(Enum value)
            {
                string strValue = getFormatType(value);
                if (strValue == null)
                    return false;

                return strValue == C_FormatTypeNumberOrText;
            }

            /// <summary>
            /// True only for HM and HMS, which are marked "elapsedTime".
            /// </summary>
            public static bool IsElapsedTimeFormat(Enum value)
            {
                string strValue = getFormatType(value);
                if (strValue == null)
                    return false;

                return strValue == C_FormatTypeElapsedTimeOrText;
            }

            public static bool IsIntWrapperFunction(string wrapperFunction)
            {
                return wrapperFunction == C_WrapperFunctionInt;
            }

            public static bool IsDateTimeWrapperFunction(string wrapperFunction)
            {
                return wrapperFunction == C_WrapperFunctionDateTime;
            }

            /// <summary>
            /// Falls back to "General" when the member has no CellFormat; HM and HMS give "[h]:mm"
            /// and "[h]:mm:ss".
            /// </summary>
            public static string GetCellFormat(Enum value)
            {
                string output = C_CellFormatGeneral;
                Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString());
                CellFormat[] attrs = fi.GetCustomAttributes(typeof(CellFormat), false) as CellFormat[];
                if (attrs.Length > 0)
                    output = attrs[0].Value;

                return output;
            }

            /// <summary>
            /// When returnAsChecked is false, returns null without reading attributes. Otherwise
            /// YMD gives null because it has no wrapper, HM and HMS give "DateTime", and the other
            /// members give "Int".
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
                    output = attrs[0].Value;

                return output;
            }
        }

        /// <summary>
        /// Each attribute class below holds a single string that the StringEnum helpers read back
        /// through Value.
        /// </summary>
        public class StringValue : System.Attribute
        {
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

        public class WrapperFunction : System.Attribute
        {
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
        /// Only the first five members appear in Formats; Hour, Min, Sec, HM and HMS are never
        /// produced by the list builders in this class.
        /// </summary>
        public enum EnumFormats
        {
            [StringValue("Y")]
            [FormatType("number")]
            [CellFormat("General")]
            [WrapperFunction("Int")] Y,

            [StringValue("M")]
            [FormatType("number")]
            [CellFormat("General")]
            [WrapperFunction("Int")] M,

            [StringValue("W")]
            [FormatType("number")]
            [CellFormat("General")]
            [WrapperFunction("Int")] W,

            [StringValue("D")]
            [FormatType("number")]
            [CellFormat("General")]
            [WrapperFunction("Int")] D,

            [StringValue("Y + M + D")]
            [FormatType("text")]
            [CellFormat("General")] YMD,

            [StringValue("Hour")]
            [FormatType("number")]
            [CellFormat("General")]
            [WrapperFunction("Int")] Hour,

            [StringValue("Min")]
            [FormatType("number")]
            [CellFormat("General")]
            [WrapperFunction("Int")] Min,

            [StringValue("Sec")]
            [FormatType("number")]
            [CellFormat("General")]
            [WrapperFunction("Int")] Sec,

            [StringValue("H + M")]
            [FormatType("elapsedTime")]
            [CellFormat("[h]:mm")]
            [WrapperFunction("DateTime")] HM,

            [StringValue("H + M + S")]
            [FormatType("elapsedTime")]
            [CellFormat("[h]:mm:ss")]
            [WrapperFunction("DateTime")] HMS
        }

        /// <summary>
        /// These strings must match the attribute texts on EnumFormats exactly, since the Is...
        /// checks compare them by string equality.
        /// </summary>
        private const string C_FormatTypeTextOnly = "text";
        private const string C_FormatTypeNumberOrText = "number";
        private const string C_FormatTypeElapsedTimeOrText = "elapsedTime";
        private const string C_CellFormatGeneral = "General";
        private const string C_CellFormatElapsedTimeHM = "[h]:mm";
        private const string C_CellFormatElapsedTimeHMS = "[h]:mm:ss";
        private const string C_WrapperFunctionInt = "Int";
        private const string C_WrapperFunctionDateTime = "DateTime";
 
        /// <summary>
        /// EvaluatedFormulas and EvaluatedFormulasWithDelim reset this counter to 0, and each
        /// FormulaListItem call takes the current value and increments it. The five calls therefore
        /// map to Formats[0] to Formats[4] only if they run in that order.
        /// </summary>
        static private int formulaIndex { get; set; }
        /// <summary>
        /// Records which evaluated builder is running; FormulaListItem applies the CoverResult
        /// wrapper only when this is true.
        /// </summary>
        static private bool isDelim { get; set; }

        /// <summary>
        /// Date expressions passed to Tools.Evaluate by FormulaListItem; AgeData.Formula sets them
        /// to the min/max IF expressions.
        /// </summary>
        public static string Date1 { get; set; }
        public static string Date2 { get; set; }
        public static bool AddText { get; set; }
        public static bool CommonPluralLabels { get; set; }
        public static bool DoNotShowZero { get; set; }

        /// <summary>
        /// Builds the text-label templates without separators. Each entry starts with
        /// NegativeResult.Formula for its index 0 to 4. DoNotShowZero switches to the if-builders,
        /// which blank a zero component together with its label.
        /// </summary>
        public static List<string> IfFormulas()
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ IfFormulas", null);
            List<string> formulas = new List<string>();

            int i = 0;
            List<string> formulas01 = new List<string>();
            if (DoNotShowZero)
            {
                formulas01 = new List<string>();
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Year, false, "y", false));
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Month, false, "m", false));
                formulas01.Add(NegativeResult.Formula(i++, false) + ifWeeks(Labels.Week, false, "d", false));
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Day, false, "d", false));
                // The combined entry joins three DATEDIF parts with &: whole years ("y"),
                // remaining months ("ym") and remaining days ("md").
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Year, false, "y", false) + "&" + ifYearsMonthsDays(Labels.Month, false, "ym", false) + "&" + ifYearsMonthsDays(Labels.Day, false, "md", false));
                formulas = formulas01;
            }
            else
            {
                formulas01 = new List<string>();
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Year, false, "y", false));
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Month, false, "m", false));
                formulas01.Add(NegativeResult.Formula(i++, false) + weeks(Labels.Week, false, "d", false));
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Day, false, "d", false));
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Year, false, "y", false) + "&" + years_month_days(Labels.Month, false, "ym", false) + "&" + years_month_days(Labels.Day, false, "md", false));
                formulas = formulas01;
            }

            return formulas;
        }

        /// <summary>
        /// Same five entries as IfFormulas, but built with separator true. finalVal is true for the
        /// single-part entries and for the days part of the combined entry, so the last component
        /// gets no trailing separator.
        /// </summary>
        public static List<string> FormulasWithDelim()
        {
            string delim = Consts.Separator;
            string[] final = new String[]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
            List<string> formulas = new List<string>();

            int i = 0;
            List<string> formulas01 = new List<string>();
            if (DoNotShowZero)
            {
                formulas01 = new List<string>();
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Year, true, "y", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Month, true, "m", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + ifWeeks(Labels.Week, true, "d", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Day, true, "d", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + ifYearsMonthsDays(Labels.Year, true, "y", false) + "&" + ifYearsMonthsDays(Labels.Month, true, "ym", false) + "&" + ifYearsMonthsDays(Labels.Day, true, "md", true));
                formulas = formulas01;
            }
            else
            {
                formulas01 = new List<string>();
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Year, true, "y", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Month, true, "m", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + weeks(Labels.Week, true, "d", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Day, true, "d", true));
                formulas01.Add(NegativeResult.Formula(i++, false) + years_month_days(Labels.Year, true, "y", false) + "&" + years_month_days(Labels.Month, true, "ym", false) + "&" + years_month_days(Labels.Day, true, "md", true));
                formulas = formulas01;
            }

            return formulas;
        }

        /// <summary>
        /// Builds a DATEDIF component that shows "" when the value is 0. The suffix is label text
        /// when AddText is set: either OnePlural, or an IF that picks One when the value is 1 and
        /// Plural otherwise. Without AddText, the suffix is the quoted Consts.Separator when
        /// separator is set, and empty otherwise. A suffix is added only when finalVal is false and
        /// label.Plural is not empty.
        /// </summary>
        private static string ifYearsMonthsDays(CommonPluralLabel label, bool separator, string dateDifParam, bool finalVal = false)
        {
            string delim = string.Empty;
            if (AddText)
            {
                if (CommonPluralLabels)
                {
                    delim = "\"" + label.OnePlural() + "\"";
                }
                else
                {
                    delim = "IF(DATEDIF({0},{1},\"" + dateDifParam + "\")=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
                }
            }
            else if (separator)
            {
                delim = "\"" + Consts.Separator + "\"";
            }

            string d = finalVal ? 
                    string.Empty 
                        : 
                        !string.IsNullOrEmpty(label.Plural()) ? "&" + delim : string.Empty;
            // With a separator and no text, the suffix sits outside the IF, so the separator stays
            // even when the component is blank. For example, with "/" this gives
            // IF(DATEDIF({0},{1},"ym")=0,"",DATEDIF({0},{1},"ym"))&"/". In every other case the
            // suffix is inside the IF and disappears with the zero.
            if (!AddText & separator)
                return "IF(DATEDIF({0},{1},\"" + dateDifParam + "\")=0,\"\",DATEDIF({0},{1},\"" + dateDifParam + "\"))" + d;
            else
                return "IF(DATEDIF({0},{1},\"" + dateDifParam + "\")=0,\"\",DATEDIF({0},{1},\"" + dateDifParam + "\")"+ d + ")";
        }

        /// <summary>
        /// Same layout as ifYearsMonthsDays, but the value is whole weeks from a day count,
        /// INT(DATEDIF(...,"d")/7). For example, 20 days gives INT(20/7) = 2, and 6 days gives 0,
        /// which is blanked.
        /// </summary>
        private static string ifWeeks(CommonPluralLabel label, bool separator, string dateDifParam, bool finalVal = false)
        {
            string delim = string.Empty;
            if (AddText)
            {
                if (CommonPluralLabels)
                {
                    delim = "\"" + label.OnePlural() + "\"";
                }
                else 
                {
                    delim = "IF(INT(DATEDIF({0},{1},\"" + dateDifParam + "\")/7)=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
                }
            }
            else if (separator)
            {
                delim = "\"" + Consts.Separator + "\"";
            }

            string d = finalVal ?
                    string.Empty
                        :
                        !string.IsNullOrEmpty(label.Plural()) ? "&" + delim : string.Empty;
            if (!AddText & separator)
                return "IF(INT(DATEDIF({0},{1},\"" + dateDifParam + "\")/7)=0,\"\",INT(DATEDIF({0},{1},\"" + dateDifParam + "\")/7))" + d;
            else
                return "IF(INT(DATEDIF({0},{1},\"" + dateDifParam + "\")/7)=0,\"\",INT(DATEDIF({0},{1},\"" + dateDifParam + "\")/7)" + d + ")";
        }

        /// <param name="separator">use Separator or not</param>
        private static string years_month_days(CommonPluralLabel label, bool separator, string dateDifParam, bool finalVal = false)
        {
            // Same suffix rules as ifYearsMonthsDays but with no IF wrapper, so a zero component
            // still shows 0 and its label. For example, Year with AddText and separate labels
            // gives DATEDIF({0},{1},"y")&IF(DATEDIF({0},{1},"y")=1,"<One>","<Plural>").
            string delim = string.Empty;
            if (AddText)
            {
                if (CommonPluralLabels)
                {
                    delim = "\"" + label.OnePlural() + "\"";
                }
                else
                {
                    delim = "IF(DATEDIF({0},{1},\"" + dateDifParam + "\")=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
                }
            }
            else if (separator)
            {
                delim = "\"" + Consts.Separator + "\"";
            }

            string d = finalVal ?
                    string.Empty
                        :
                        !string.IsNullOrEmpty(label.Plural()) ? "&" + delim : string.Empty;
            return "DATEDIF({0},{1},\"" + dateDifParam + "\")" + d;
        }

        /// <param name="separator">use Separator or not</param>
        private static string weeks(CommonPluralLabel label, bool separator, string dateDifParam, bool finalVal = false)
        {
            // Week count as whole weeks, INT(days/7), with the same unconditional suffix rules as
            // years_month_days.
            string delim = string.Empty;
            if (AddText)
            {
                if (CommonPluralLabels)
                {
                    delim = "\"" + label.OnePlural() + "\"";
                }
                else 
                {
                    delim = "IF(INT(DATEDIF({0},{1},\"" + dateDifParam + "\")/7)=1,\"" + label.One() + "\",\"" + label.Plural() + "\")";
                }
            }
            else if (separator)
            {
                delim = "\"" + Consts.Separator + "\"";
            }

            string d = finalVal ?
                    string.Empty
                        :
                        !string.IsNullOrEmpty(label.Plural()) ? "&" + delim : string.Empty;
            return "INT(DATEDIF({0},{1},\"" + dateDifParam + "\")/7)" + d;
        }

        /// <summary>
        /// Evaluates the separator variant instead of returning templates. formulaIndex is reset
        /// and isDelim is set before the five FormulaListItem calls, so Date1 and Date2 must
        /// already hold the date expressions. The combined entry passes its three parts separately,
        /// so each is evaluated on its own and joined afterwards.
        /// </summary>
        public static List<string> EvaluatedFormulasWithDelim()
        {
            string delim = Consts.Separator;

            string[] final = new String[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
            List<string> formulas = new List<string>();
            formulaIndex = 0;
            isDelim = true;

            List<string> formulas01 = new List<string>();
            if (DoNotShowZero)
            {
                formulas01 = new List<string>();
                formulas01.Add(FormulaListItem(EnumFormats.Y, new string[] { ifYearsMonthsDays(Labels.Year, true, "y", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.M, new string[] { ifYearsMonthsDays(Labels.Month, true, "m", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.W, new string[] { ifWeeks(Labels.Week, true, "d", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.D, new string[] { ifYearsMonthsDays(Labels.Day, true, "d", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.YMD, new string[] { ifYearsMonthsDays(Labels.Year, true, "y", false), ifYearsMonthsDays(Labels.Month, true, "ym", false), ifYearsMonthsDays(Labels.Day, true, "md", true) }));
                formulas = formulas01;
            }
            else
            {
                formulas01 = new List<string>();
                formulas01.Add(FormulaListItem(EnumFormats.Y, new string[] { years_month_days(Labels.Year, true, "y", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.M, new string[] { years_month_days(Labels.Month, true, "m", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.W, new string[] { weeks(Labels.Week, true, "d", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.D, new string[] { years_month_days(Labels.Day, true, "d", true) }));
                formulas01.Add(FormulaListItem(EnumFormats.YMD, new string[] { years_month_days(Labels.Year, true, "y", false), years_month_days(Labels.Month, true, "ym", false), years_month_days(Labels.Day, true, "md", true) }));
                formulas = formulas01;
            }

            return formulas;
        }

        /// <summary>
        /// isDelim is false here, so FormulaListItem returns each evaluated result without the
        /// CoverResult condition.
        /// </summary>
        public static List<string> EvaluatedFormulas()
        {
            formulaIndex = 0;
            isDelim = false;
            List<string> formulas = new List<string>();
            List<string> formulas01 = new List<string>();
            if (DoNotShowZero)
            {
                formulas01 = new List<string>();
                formulas01.Add(FormulaListItem(EnumFormats.Y, new string[] { ifYearsMonthsDays(Labels.Year, false, "y", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.M, new string[] { ifYearsMonthsDays(Labels.Month, false, "m", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.W, new string[] { ifWeeks(Labels.Week, false, "d", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.D, new string[] { ifYearsMonthsDays(Labels.Day, false, "d", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.YMD, new string[] { ifYearsMonthsDays(Labels.Year, false, "y", false), ifYearsMonthsDays(Labels.Month, false, "ym", false), ifYearsMonthsDays(Labels.Day, false, "md", false) }));
                formulas = formulas01;
            }
            else
            {
                formulas01 = new List<string>();
                formulas01.Add(FormulaListItem(EnumFormats.Y, new string[] { years_month_days(Labels.Year, false, "y", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.M, new string[] { years_month_days(Labels.Month, false, "m", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.W, new string[] { weeks(Labels.Week, false, "d", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.D, new string[] { years_month_days(Labels.Day, false, "d", false) }));
                formulas01.Add(FormulaListItem(EnumFormats.YMD, new string[] { years_month_days(Labels.Year, false, "y", false), years_month_days(Labels.Month, false, "ym", false), years_month_days(Labels.Day, false, "md", false) }));
                formulas = formulas01;
            }
            return formulas;
        }

        /// <summary>
        /// Evaluates the formulas of one result item.
        /// </summary>
        /// <param name="format">The format of the result item.</param>
        /// <param name="array">Array of not evaluated formulas for one item. More results are combined.</param>
        /// <returns></returns>
        private static string FormulaListItem(EnumFormats format, string[] array)
        {
            int fCount = 0;
            // The position comes from the shared counter, so calls must follow Formats order; see
            // formulaIndex.
            int index = formulaIndex++;

            int i = index;
            int m = array.Length;

            string val = string.Empty;
            string res = string.Empty;

            // The evaluated NegativeResult text for this position is the prefix of the result.
            res = NegativeResult.Result(i);

            // Each part is evaluated separately with the current Date1 and Date2 and appended. A
            // part that evaluates to #NUM! or #VALUE! ends the item with that error alone,
            // discarding the prefix and any earlier parts.
            for (i = 0; i < m; i++)
            {
                val = Tools.Evaluate(format, array[i], Date1, Date2);
                if (val == Consts.UI_ERR_DATA_DIFF)
                    return Consts.UI_ERR_DATA_DIFF;
                if (val == Consts.UI_ERR_VALUE)
                    return Consts.UI_ERR_VALUE;
                res += val;
            }
            res = res.Trim();      

            // The wrapper is applied only in separator mode, with DoNotShowZero set, and for a
            // multi-character format, which here means YMD at index 4. In that case Excel
            // evaluates IF(cover condition,"result","") and may return an empty string.
            if (!isDelim)
                return res;
            if (!DoNotShowZero)
                return res;
            if (AgeDataItems.StringEnum.GetStringValue(Formats[index]).Length == 1)
                return res;
            return Tools.Evaluate("IF(" + CoverResult.Result(index) + ",\"" + res + "\",\"\")");
        }
    }
}
