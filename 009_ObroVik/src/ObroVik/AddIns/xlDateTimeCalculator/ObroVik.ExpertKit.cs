/*
 * Builds Excel formula text that decides whether a date difference should be shown with a leading
 * minus sign. It also holds small helpers for the date calculator: a formula list item compared by
 * text, localized unit labels, conversion of Excel's local date-format codes to en-US letters, and
 * lazily built arrow sprite sets. NegativeResult keeps all its inputs in static properties (D1,
 * D2, Mode, ExcludeYears, ExcludeMonth), so callers must set them before calling Formula or
 * Result. Formula picks one DATEDIF-based condition by index from a list chosen by Mode, and wraps
 * it in an IF that yields "-" only when the first value is greater and the condition holds. Result
 * takes the same path with each DATEDIF replaced by the text Tools.Evaluate returns for it, then
 * evaluates the final IF. International.Init must run before ConvertLocalToEnUS so that the local
 * codes are set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    /// <summary>
    /// Pairs a formula text with a description. Identity is the Text alone, compared ordinally and
    /// ignoring case, so "Abc" and "ABC" are equal whatever their descriptions.
    /// </summary>
    public class FormulaItems : IEquatable<FormulaItems>
    {
        public string Text { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Both Equals and GetHashCode go through this one comparer, so items that are equal also
        /// share a hash code, as dictionaries and hash sets require.
        /// </summary>
        readonly StringComparer comparer =
                  StringComparer.OrdinalIgnoreCase;

        public FormulaItems(string text, string description)
        {
            this.Text = text;
            this.Description = description;
        }

        /// <summary>
        /// Both branches return a non-null string, so a null Text displays as empty rather than as
        /// null.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Text))
            {
                return string.Empty;
            }
            else
            {
                return Text;
            }
        }

        /// <summary>
        /// Any object that is not a FormulaItems becomes null through the as cast and so compares
        /// unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return this.Equals(other as FormulaItems);
        }

        public override int GetHashCode()
        {
            return this.comparer.GetHashCode(this.Text);
        }

        /// <summary>
        /// Description takes no part in the comparison; only Text, ignoring case, decides equality.
        /// </summary>
        public bool Equals(FormulaItems other)
        {
            if (other == null)
            {
                return false;
            }

            return this.comparer.Equals(this.Text, other.Text);
        }
    }

    /// <summary>
    /// The four text forms of one time unit: short, singular, plural and OnePlural. Each
    /// implementation pads the word with one space on each side, so it can be placed directly
    /// between numbers in a result string.
    /// </summary>
    internal abstract class CommonPluralLabel
    {
        public abstract string Short();
        public abstract string One();
        public abstract string Plural();
        public abstract string OnePlural();
    }

    /// <summary>
    /// One shared label object per unit, from years down to seconds, so callers pick a unit by
    /// field instead of creating label objects.
    /// </summary>
    internal static class Labels
    {
        public static CommonPluralLabel Year = new YearLabel();
        public static CommonPluralLabel Month = new MonthLabel();
        public static CommonPluralLabel Week = new WeekLabel();
        public static CommonPluralLabel Day = new DayLabel();
        public static CommonPluralLabel Hour = new HourLabel();
        public static CommonPluralLabel Minute = new MinuteLabel();
        public static CommonPluralLabel Second = new SecondLabel();
    }

    /// <summary>
    /// Reads each word from Localization.ui on every call instead of caching it. For example, a
    /// resource value "year" comes back as " year ".
    /// </summary>
    internal class YearLabel : CommonPluralLabel
    {
        public override string Short()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamYearShort);
        }

        public override string One()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamYearOne);
        }

        public override string Plural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamYearMany);
        }

        public override string OnePlural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamYearOnePlural);
        }
    }

    /// <summary>
    /// Same pattern as YearLabel, using the month resource strings.
    /// </summary>
    internal class MonthLabel : CommonPluralLabel
    {
        public override string Short()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMonthShort);
        }

        public override string One()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMonthOne);
        }

        public override string Plural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMonthMany);
        }

        public override string OnePlural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMonthOnePlural);
        }
    }

    /// <summary>
    /// Same pattern as YearLabel, using the week resource strings.
    /// </summary>
    internal class WeekLabel : CommonPluralLabel
    {
        public override string Short()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamWeekShort);
        }

        public override string One()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamWeekOne);
        }

        public override string Plural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamWeekMany);
        }

        public override string OnePlural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamWeekOnePlural);
        }
    }

    /// <summary>
    /// Same pattern as YearLabel, using the day resource strings.
    /// </summary>
    internal class DayLabel : CommonPluralLabel
    {
        public override string Short()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamDayShort);
        }

        public override string One()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamDayOne);
        }

        public override string Plural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamDayMany);
        }

        public override string OnePlural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamDayOnePlural);
        }
    }

    /// <summary>
    /// Same pattern as YearLabel, using the hour resource strings.
    /// </summary>
    internal class HourLabel : CommonPluralLabel
    {
        public override string Short()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamHourShort);
        }

        public override string One()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamHourOne);
        }

        public override string Plural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamHourMany);
        }

        public override string OnePlural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamHourOnePlural);
        }
    }

    /// <summary>
    /// Same pattern as YearLabel, using the minute resource strings.
    /// </summary>
    internal class MinuteLabel : CommonPluralLabel
    {
        public override string Short()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMinuteShort);
        }

        public override string One()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMinuteOne);
        }

        public override string Plural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMinuteMany);
        }

        public override string OnePlural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamMinuteOnePlural);
        }
    }

    /// <summary>
    /// Same pattern as YearLabel, using the second resource strings.
    /// </summary>
    internal class SecondLabel : CommonPluralLabel
    {
        public override string Short()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamSecondShort);
        }

        public override string One()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamSecondOne);
        }

        public override string Plural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamSecondMany);
        }

        public override string OnePlural()
        {
            return string.Format(" {0} ", Localization.ui.dateDiffParamSecondOnePlural);
        }
    }

    /// <summary>
    /// Maps the date and time code letters that Excel reports for the current locale onto the en-US
    /// letters used in number formats.
    /// </summary>
    [ComVisible(false)]
    public static class International
    {
        /// <summary>
        /// Target en-US letters. Month and minute both map to "m"; Excel number formats tell them
        /// apart by position next to hour or second codes.
        /// </summary>
        static string year { get { return "y"; } }
        static string month { get { return "m"; } }
        static string day { get { return "d"; } }
        static string hour { get { return "h"; } }
        static string minute { get { return "m"; } }
        static string second { get { return "s"; } }

        /// <summary>
        /// Local codes as reported by Excel. They stay null until Init assigns them.
        /// </summary>
        public static string LocalYear { get; set; }
        public static string LocalMonth { get; set; }
        public static string LocalDay { get; set; }
        public static string LocalHour { get; set; }
        public static string LocalMinute { get; set; }
        public static string LocalSecond { get; set; }

        /// <summary>
        /// Rewrites a local format string into en-US letters by plain substring replacement. For
        /// example, with LocalYear "J", LocalMonth "M" and LocalDay "T", the string "TT.MM.JJJJ"
        /// becomes "TT.MM.yyyy", then "TT.mm.yyyy", then "dd.mm.yyyy". The local codes must be
        /// non-empty, because string.Replace throws on a null or empty old value.
        /// </summary>
        public static string ConvertLocalToEnUS(string localDateFormat)
        {
            string format = string.Empty;
            // Replace is case-sensitive, and each call works on the result of the previous one, so
            // the order year, month, day, then time matters.
            format = localDateFormat.Replace(LocalYear, year);
            format = format.Replace(LocalMonth, month);
            format = format.Replace(LocalDay, day);
            // Time codes are replaced only when the format contains a colon, so a date-only format
            // keeps any characters that match the local hour, minute or second codes.
            if (localDateFormat.Contains(":"))
            {
                format = format.Replace(LocalHour, hour);
                format = format.Replace(LocalMinute, minute);
                format = format.Replace(LocalSecond, second);
            }
            return format;
        }

        /// <summary>
        /// Reads the six local codes from Excel's international settings. get_International returns
        /// an object, so each value is turned into a string.
        /// </summary>
        public static void Init(Microsoft.Office.Interop.Excel._Application app)
        {
            // A single try covers all six reads. If one read throws, the codes after it keep their
            // earlier values, which may be null, and no error reaches the caller.
            try
            {
                LocalYear = app.get_International(Microsoft.Office.Interop.Excel.XlApplicationInternational.xlYearCode).ToString();
                LocalMonth = app.get_International(Microsoft.Office.Interop.Excel.XlApplicationInternational.xlMonthCode).ToString();
                LocalDay = app.get_International(Microsoft.Office.Interop.Excel.XlApplicationInternational.xlDayCode).ToString();
                LocalHour = app.get_International(Microsoft.Office.Interop.Excel.XlApplicationInternational.xlHourCode).ToString();
                LocalMinute = app.get_International(Microsoft.Office.Interop.Excel.XlApplicationInternational.xlMinuteCode).ToString();
                LocalSecond = app.get_International(Microsoft.Office.Interop.Excel.XlApplicationInternational.xlSecondCode).ToString();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Builds the sign prefix for a date difference. Each builder either returns formula text with
    /// {0} and {1} placeholders for the two dates, or, in result mode, inlines the text
    /// Tools.Evaluate returns for each DATEDIF part.
    /// </summary>
    [ComVisible(false)]
    public static class NegativeResult
    {
        /// <summary>
        /// Excel expression for the first date, such as a cell reference or formula text. It fills
        /// the {0} placeholders, and Formula and Result may overwrite it with "0".
        /// </summary>
        public static string D1 { get; set; }

        /// <summary>
        /// Excel expression for the second date. It fills the {1} placeholders and is normalised in
        /// the same way as D1.
        /// </summary>
        public static string D2 { get; set; }

        /// <summary>
        /// DateTime1 and DateTime2 are read only by SECS, which uses them in place of D1 and D2.
        /// </summary>
        public static string DateTime1 { get; set; }

        public static string DateTime2 { get; set; }

        /// <summary>
        /// When true, the combined builders leave the whole-years test out of their OR.
        /// </summary>
        public static bool ExcludeYears { get; set; }

        /// <summary>
        /// When true, the combined builders leave the months test out of their OR.
        /// </summary>
        public static bool ExcludeMonth { get; set; }

        /// <summary>
        /// A value of 2 makes Formula index DiffList; any other value makes it index AgeList.
        /// </summary>
        public static int Mode { get; set; }

        /// <summary>
        /// Whole years between the two dates. With isResult false, the returned template still
        /// holds {0} and {1}.
        /// </summary>
        public static string YEARS(bool isResult = false)
        {
            // The two IFs pass the smaller value as start and the larger as end, so DATEDIF gets
            // them in order whichever date comes first. DATEDIF returns #NUM! when the start is
            // after the end.
            string format = "DATEDIF(IF({0}<{1},{0},{1}),IF({0}>{1},{0},{1}),\"y\")";
            // In result mode the string returned is the text from Tools.Evaluate, for example "3",
            // not a formula.
            if (isResult)
            {
                format = Tools.Evaluate(string.Format(format, D1, D2));
            }

            return format;
        }

        /// <summary>
        /// The DATEDIF unit is inserted verbatim: "m" counts total whole months, and "ym" counts
        /// months left over after whole years.
        /// </summary>
        public static string MONTHS(string param, bool isResult = false)
        {
            string format = "DATEDIF(IF({0}<{1},{0},{1}),IF({0}>{1},{0},{1}),\"" + param + "\")";
            if (isResult)
            {
                format = Tools.Evaluate(string.Format(format, D1, D2));
            }

            return format;
        }

        /// <summary>
        /// Whole weeks, as INT of a day count divided by 7. With unit "d" and serial values 30 and
        /// 45, DATEDIF gives 15 and INT(15/7) gives 2.
        /// </summary>
        public static string WEEKS(string param, bool isResult = false)
        {
            string format = "INT(DATEDIF(IF({0}<{1},{0},{1}),IF({0}>{1},{0},{1}),\"" + param + "\")/7)";
            if (isResult)
            {
                format = Tools.Evaluate(string.Format(format, D1, D2));
            }

            return format;
        }

        /// <summary>
        /// Absolute difference of D1 and D2. It uses the same template as SECS, but result mode
        /// returns the bare evaluated value with no comparison.
        /// </summary>
        public static string SECS_EvaluateValue(bool isResult = false)
        {
            string format = "(ABS({0}-{1}))";
            if (isResult)
            {
                format = Tools.Evaluate(string.Format(format, D1, D2));
            }

            return format;
        }

        /// <summary>
        /// Absolute difference of DateTime1 and DateTime2. Only in result mode is the evaluated
        /// value wrapped as "(value&gt;0)". Template mode returns the ABS expression without any
        /// comparison.
        /// </summary>
        public static string SECS(bool isResult = false)
        {
            string format = "(ABS({0}-{1}))";
            if (isResult)
            {
                format = Tools.Evaluate(string.Format(format, DateTime1, DateTime2));
                format = string.Format("({0}>0)", format);
            }

            return format;
        }

        /// <summary>
        /// Day count for the given unit: "d" counts total days, "md" counts days after whole
        /// months, and "yd" counts days after whole years.
        /// </summary>
        public static string DAYS(string param, bool isResult = false)
        {
            string format = "DATEDIF(IF({0}<{1},{0},{1}),IF({0}>{1},{0},{1}),\"" + param + "\")";
            if (isResult)
            {
                format = Tools.Evaluate(string.Format(format, D1, D2));
            }

            return format;
        }

        /// <summary>
        /// Days left over after whole weeks. For serial values 30 and 45 with unit "d": 15 days,
        /// MOD(15,7) = 1, which pairs with the 2 weeks from WEEKS.
        /// </summary>
        public static string DAYS_MOD(string param, bool isResult = false)
        {
            string format = "MOD(DATEDIF(IF({0}<{1},{0},{1}),IF({0}>{1},{0},{1}),\"" + param + "\"),7)";
            if (isResult)
            {
                format = Tools.Evaluate(string.Format(format, D1, D2));
            }

            return format;
        }

        /// <summary>
        /// True when any of years, leftover months ("ym") or leftover days ("md") is above zero,
        /// meaning the dates differ in at least one displayed part.
        /// </summary>
        public static string YEAR_MONTH_DAY_AGE(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                // Takes the template with false, fills in D1 and D2 here, then evaluates it. This
                // gives the same text as calling the builder with true.
                string yearsCount = Tools.Evaluate(string.Format(NegativeResult.YEARS(false), D1, D2));
                string monthCount = Tools.Evaluate(string.Format(NegativeResult.MONTHS("ym", false), D1, D2));
                string daysCount = Tools.Evaluate(string.Format(NegativeResult.DAYS("md", false), D1, D2));

                format = "OR(" + yearsCount + ">0," + monthCount + ">0," + daysCount + ">0)";
            }
            else
            {
                format = "OR(" + NegativeResult.YEARS(false) + ">0," +
                         NegativeResult.MONTHS("ym", false) + ">0," +
                         NegativeResult.DAYS("md", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Conditions for the age calculator, in index order: 0 years, 1 total months, 2 total
        /// weeks, 3 total days, 4 any of years, months or days. Every entry is built on each call,
        /// so in result mode every entry is evaluated even though Formula uses only one.
        /// </summary>
        private static List<string> AgeList(bool isResult = false)
        {
            var list = new List<string>();
            list.Add(YEARS(isResult) + ">0");
            list.Add(MONTHS("m", isResult) + ">0");
            list.Add(WEEKS("d", isResult) + ">0");
            list.Add(DAYS("d", isResult) + ">0");
            list.Add(YEAR_MONTH_DAY_AGE(isResult));

            return list;
        }

        /// <summary>
        /// OR of the years and leftover-months tests, each left out by its Exclude flag. Both
        /// branches follow the same pattern: result mode inlines evaluated numbers, and template
        /// mode keeps the placeholders.
        /// </summary>
        public static string YEAR_MONTH(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var YEARS1 = string.Empty;
                var YEARS3 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS1 = string.Format(NegativeResult.YEARS(false), D1, D2);
                    YEARS3 = Tools.Evaluate(YEARS1) + ">0";
                }

                var MONTH4 = string.Empty;
                var MONTH5 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH4 = string.Format(NegativeResult.MONTHS("ym", false), D1, D2);
                    MONTH5 = Tools.Evaluate(MONTH4) + ">0";
                }

                // The comma is added only when both tests are present. With ExcludeYears true and
                // ExcludeMonth false, the text is "OR(" + monthTest + ")" and has no stray comma.
                string sp = !ExcludeMonth && !ExcludeYears ? "," : string.Empty;
                format = "OR(" + YEARS3 + sp + MONTH5 + ")";
            }
            else
            {
                var YEARS6 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS6 = NegativeResult.YEARS(false) + ">0";
                }

                var MONTH7 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH7 = NegativeResult.MONTHS("ym", false) + ">0";
                }

                string sp = !ExcludeYears && !ExcludeMonth ? "," : string.Empty;
                format = "OR(" + YEARS6 + sp + MONTH7 + ")";
            }

            return format;
        }

        /// <summary>
        /// Years combined with weeks taken from days after whole years ("yd"). The week test is
        /// always present, so only ExcludeYears decides the separator.
        /// </summary>
        public static string YEAR_WEEK(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var YEARS1 = string.Empty;
                var YEARS3 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS1 = string.Format(NegativeResult.YEARS(false), D1, D2);
                    YEARS3 = Tools.Evaluate(YEARS1) + ">0";
                }

                var WS4 = string.Format(NegativeResult.WEEKS("yd", false), D1, D2);
                var WEEK5 = Tools.Evaluate(WS4) + ">0";

                string sp = !ExcludeYears ? "," : string.Empty;
                format = "OR(" + YEARS3 + sp + WEEK5 + ")";
            }
            else
            {
                var YEARS6 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS6 = NegativeResult.YEARS(false) + ">0";
                }

                string sp = !ExcludeYears ? "," : string.Empty;
                format = "OR(" + YEARS6 + sp +
                NegativeResult.WEEKS("yd", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Years combined with days after whole years ("yd"). The separator depends only on
        /// ExcludeYears, since the day test is always present.
        /// </summary>
        public static string YEAR_DAY(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var YEARS1 = string.Empty;
                var YEARS3 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS1 = string.Format(NegativeResult.YEARS(false), D1, D2);
                    YEARS3 = Tools.Evaluate(YEARS1) + ">0";
                }

                var DS4 = string.Format(NegativeResult.DAYS("yd", false), D1, D2);
                var DAY5 = Tools.Evaluate(DS4) + ">0";

                string sp = !ExcludeYears ? "," : string.Empty;
                format = "OR(" + YEARS3 + sp + DAY5 + ")";
            }
            else
            {
                var YEARS6 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS6 = NegativeResult.YEARS(false) + ">0";
                }
             
                string sp = !ExcludeYears ? "," : string.Empty;
                format = "OR(" + YEARS6 + sp +
                NegativeResult.DAYS("yd", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Years, leftover months, and weeks counted from days after whole months ("md"). Each
        /// present optional part brings its own trailing comma, so the always-present week test
        /// closes the list cleanly.
        /// </summary>
        public static string YEAR_MONTH_WEEK(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var YEARS1 = string.Empty;
                var YEARS3 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS1 = string.Format(NegativeResult.YEARS(false), D1, D2);
                    YEARS3 = Tools.Evaluate(YEARS1) + ">0";
                }

                var MONTH4 = string.Empty;
                var MONTH5 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH4 = string.Format(NegativeResult.MONTHS("ym", false), D1, D2);
                    MONTH5 = Tools.Evaluate(MONTH4) + ">0";
                }

                var WS6 = string.Format(NegativeResult.WEEKS("md", false), D1, D2);
                var WEEK7 = Tools.Evaluate(WS6) + ">0";
                // With years excluded and months kept, this yields "OR(" + monthTest + "," +
                // weekTest + ")". With both excluded it yields "OR(" + weekTest + ")".
                string spYEARS = !ExcludeYears ? "," : string.Empty;
                string spMONTH = !ExcludeMonth ? "," : string.Empty;
                format = "OR(" + YEARS3 + spYEARS + MONTH5 + spMONTH + WEEK7 + ")";
            }
            else
            {
                var YEARS8 = string.Empty;                
                if (!ExcludeYears)
                {
                    YEARS8 = NegativeResult.YEARS(false) + ">0";
                }

                var MONTH9 = string.Empty;                
                if (!ExcludeMonth)
                {
                    MONTH9 = NegativeResult.MONTHS("ym", false) + ">0";
                }
                string spYEARS = !ExcludeYears ? "," : string.Empty;
                string spMONTH = !ExcludeMonth ? "," : string.Empty;

                format = "OR(" + YEARS8 + spYEARS + MONTH9 + spMONTH +
                NegativeResult.WEEKS("md", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Same layout as YEAR_MONTH_WEEK, but the last test counts days after whole months ("md").
        /// The variables WS6 and WEEK7 hold that day test.
        /// </summary>
        public static string YEAR_MONTH_DAY(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var YEARS1 = string.Empty;
                var YEARS3 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS1 = string.Format(NegativeResult.YEARS(false), D1, D2);
                    YEARS3 = Tools.Evaluate(YEARS1) + ">0";
                }

                var MONTH4 = string.Empty;
                var MONTH5 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH4 = string.Format(NegativeResult.MONTHS("ym", false), D1, D2);
                    MONTH5 = Tools.Evaluate(MONTH4) + ">0";
                }

                var WS6 =
                    string.Format(NegativeResult.DAYS("md", false), D1, D2);
                var WEEK7 = Tools.Evaluate(WS6) + ">0";
                string spYEARS = !ExcludeYears ? "," : string.Empty;
                string spMONTH = !ExcludeMonth ? "," : string.Empty;
                format = "OR(" + YEARS3 + spYEARS + MONTH5 + spMONTH + WEEK7 + ")";
            }
            else
            {
                var YEARS8 = string.Empty;                
                if (!ExcludeYears)
                {
                    YEARS8 = NegativeResult.YEARS(false) + ">0";
                }

                var MONTH9 = string.Empty;                
                if (!ExcludeMonth)
                {
                    MONTH9 = NegativeResult.MONTHS("ym", false) + ">0";
                }
                string spYEARS = !ExcludeYears ? "," : string.Empty;
                string spMONTH = !ExcludeMonth ? "," : string.Empty;

                format = "OR(" + YEARS8 + spYEARS + MONTH9 + spMONTH +
                         NegativeResult.DAYS("md", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Years, weeks after whole years, and leftover days after those weeks, both from the "yd"
        /// day count. The comma between weeks and days is fixed because both tests are always
        /// present.
        /// </summary>
        public static string YEAR_WEEK_DAY(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var YEARS1 = string.Empty;
                var YEARS3 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS1 = string.Format(NegativeResult.YEARS(false), D1, D2);
                    YEARS3 = Tools.Evaluate(YEARS1) + ">0";
                }

                var WS4 =
                    string.Format(NegativeResult.WEEKS("yd", false), D1, D2);
                var WEEK5 = Tools.Evaluate(WS4) + ">0";

                var DS6 = string.Format(NegativeResult.DAYS_MOD("yd", false), D1, D2);
                var DAY7 = Tools.Evaluate(DS6) + ">0";
                string spYEARS = !ExcludeYears ? "," : string.Empty;
                string spWEEK7 = ",";
                format = "OR(" + YEARS3 + spYEARS + WEEK5 + spWEEK7 + DAY7 + ")";
            }
            else
            {
                var YEARS8 = string.Empty;                
                if (!ExcludeYears)
                {
                    YEARS8 = NegativeResult.YEARS(false) + ">0";
                }
                string spYEARS = !ExcludeYears ? "," : string.Empty;

                format = "OR(" + YEARS8 + spYEARS +
                         NegativeResult.WEEKS("yd", false) + ">0," +
                         NegativeResult.DAYS_MOD("yd", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// All four parts. Weeks and leftover days come from the "md" day count, so they split the
        /// days remaining after whole years and months.
        /// </summary>
        public static string YEAR_MONTH_WEEK_DAY(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var YEARS1 = string.Empty;
                var YEARS3 = string.Empty;
                if (!ExcludeYears)
                {
                    YEARS1 = string.Format(NegativeResult.YEARS(false), D1, D2);
                    YEARS3 = Tools.Evaluate(YEARS1) + ">0";
                }

                var MONTH4 = string.Empty;
                var MONTH5 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH4 = string.Format(NegativeResult.MONTHS("ym", false), D1, D2);
                    MONTH5 = Tools.Evaluate(MONTH4) + ">0";
                }

                var WS6 =
                    string.Format(NegativeResult.WEEKS("md", false), D1, D2);
                var WEEK7 = Tools.Evaluate(WS6) + ">0";

                var DS8 =
                    string.Format(NegativeResult.DAYS_MOD("md", false), D1, D2);
                var DAY9 = Tools.Evaluate(DS8) + ">0";
                string spYEARS = !ExcludeYears ? "," : string.Empty;
                string spMONTH = !ExcludeMonth ? "," : string.Empty;
                // The comma between the week and day tests is written literally because neither of
                // them can be excluded.
                format = "OR(" + YEARS3 + spYEARS + MONTH5 + spMONTH + WEEK7 + "," + DAY9 + ")";
            }
            else
            {
                var YEARS10 = string.Empty;                
                if (!ExcludeYears)
                {
                    YEARS10 = NegativeResult.YEARS(false) + ">0";
                }

                var MONTH11 = string.Empty;                
                if (!ExcludeMonth)
                {
                    MONTH11 = NegativeResult.MONTHS("ym", false) + ">0";
                }
                string spYEARS = !ExcludeYears ? "," : string.Empty;
                string spMONTH = !ExcludeMonth ? "," : string.Empty;

                format = "OR(" + YEARS10 + spYEARS + MONTH11 + spMONTH +
                         NegativeResult.WEEKS("md", false) + ">0," +
                         NegativeResult.DAYS_MOD("md", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Total months ("m", since no years part takes them) and weeks from days after whole
        /// months. Only ExcludeMonth can drop a part here.
        /// </summary>
        public static string MONTH_WEEK(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var MONTH1 = string.Empty;
                var MONTH3 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH1 = string.Format(NegativeResult.MONTHS("m", false), D1, D2);
                    MONTH3 = Tools.Evaluate(MONTH1) + ">0";
                }

                var WS4 =
                    string.Format(NegativeResult.WEEKS("md", false), D1, D2);
                var WEEK5 = Tools.Evaluate(WS4) + ">0";
                string spMONTH = !ExcludeMonth ? "," : string.Empty;
                format = "OR(" + MONTH3 + spMONTH + WEEK5 + ")";
            }
            else
            {
                var MONTH6 = string.Empty;                
                if (!ExcludeMonth)
                {
                    MONTH6 = NegativeResult.MONTHS("m", false) + ">0";
                }
                string spMONTH = !ExcludeMonth ? "," : string.Empty;

                format = "OR(" + MONTH6 + spMONTH +
                NegativeResult.WEEKS("md", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Total months with days after whole months ("md"). WS4 and WEEK5 hold the day test.
        /// </summary>
        public static string MONTH_DAY(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var MONTH1 = string.Empty;
                var MONTH3 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH1 = string.Format(NegativeResult.MONTHS("m", false), D1, D2);
                    MONTH3 = Tools.Evaluate(MONTH1) + ">0";
                }

                var WS4 =
                    string.Format(NegativeResult.DAYS("md", false), D1, D2);
                var WEEK5 = Tools.Evaluate(WS4) + ">0";
                string spMONTH = !ExcludeMonth ? "," : string.Empty;
                format = "OR(" + MONTH3 + spMONTH + WEEK5 + ")";
            }
            else
            {
                var MONTH6 = string.Empty;                
                if (!ExcludeMonth)
                {
                    MONTH6 = NegativeResult.MONTHS("m", false) + ">0";
                }
                string spMONTH = !ExcludeMonth ? "," : string.Empty;

                format = "OR(" + MONTH6 + spMONTH +
                         NegativeResult.DAYS("md", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Total months, then weeks and leftover days, both from the "md" day count.
        /// </summary>
        public static string MONTH_WEEK_DAY(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var MONTH1 = string.Empty;
                var MONTH3 = string.Empty;
                if (!ExcludeMonth)
                {
                    MONTH1 = string.Format(NegativeResult.MONTHS("m", false), D1, D2);
                    MONTH3 = Tools.Evaluate(MONTH1) + ">0";
                }

                var WS4 =
                    string.Format(NegativeResult.WEEKS("md", false), D1, D2);
                var WEEK5 = Tools.Evaluate(WS4) + ">0";

                var DS6 =
                    string.Format(NegativeResult.DAYS_MOD("md", false), D1, D2);
                var DAY7 = Tools.Evaluate(DS6) + ">0";
                string spMONTH = !ExcludeMonth ? "," : string.Empty;
                string spWEEK = ",";
                format = "OR(" + MONTH3 + spMONTH + WEEK5 + spWEEK + DAY7 + ")";
            }
            else
            {
                var MONTH8 = string.Empty;
                
                if (!ExcludeMonth)
                {
                    MONTH8 = NegativeResult.MONTHS("m", false) + ">0";
                }
                string spMONTH = !ExcludeMonth ? "," : string.Empty;

                format = "OR(" + MONTH8 + spMONTH +
                NegativeResult.WEEKS("md", false) + ">0," +
                NegativeResult.DAYS_MOD("md", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Total weeks and leftover days from the total day count. No Exclude flag applies, so both
        /// tests are always present.
        /// </summary>
        public static string WEEK_DAY(bool isResult)
        {
            string format = string.Empty;
            if (isResult)
            {
                var WS1 =
                    string.Format(NegativeResult.WEEKS("d", false), D1, D2);
                var WEEK2 = Tools.Evaluate(WS1) + ">0";

                var DS3 = string.Format(NegativeResult.DAYS_MOD("d", false), D1, D2);
                var DAY4 = Tools.Evaluate(DS3) + ">0";

                format = "OR(" + WEEK2 + "," + DAY4 + ")";
            }
            else
            {
                format = "OR(" + NegativeResult.WEEKS("d", false) + ">0," +
                    NegativeResult.DAYS_MOD("d", false) + ">0)";
            }

            return format;
        }

        /// <summary>
        /// Conditions for the difference calculator, by index: 0 days, 1 to 6 empty, 7 weeks and
        /// days, 8 weeks, 9 months, weeks and days, 10 months and days, 11 months and weeks, 12
        /// months, 13 years, months, weeks and days, 14 years, weeks and days, 15 years, months and
        /// days, 16 years, months and weeks, 17 years and days, 18 years and weeks, 19 years and
        /// months, 20 years. Each entry is built on every call.
        /// </summary>
        private static List<string> DiffList(bool isResult = false)
        {
            var l = new List<string>();
            l.Add(DAYS("d", isResult) + ">0");    //day
            // Indexes 1 to 6 hold empty strings, which send Formula to its plain comparison
            // branch.
            l.Add(string.Empty);

            l.Add(string.Empty);

            l.Add(string.Empty);

            l.Add(string.Empty);

            l.Add(string.Empty);

            l.Add(string.Empty);

            l.Add(WEEK_DAY(isResult));    //week day

            l.Add(WEEKS("d", isResult) + ">0");    //week

            l.Add(MONTH_WEEK_DAY(isResult));//month week day

            l.Add(MONTH_DAY(isResult));

            l.Add(MONTH_WEEK(isResult));

            l.Add(MONTHS("m", isResult) + ">0");  //month

            l.Add(YEAR_MONTH_WEEK_DAY(isResult));

            l.Add(YEAR_WEEK_DAY(isResult));

            l.Add(YEAR_MONTH_DAY(isResult));

            l.Add(YEAR_MONTH_WEEK(isResult));

            l.Add(YEAR_DAY(isResult));

            l.Add(YEAR_WEEK(isResult));

            l.Add(YEAR_MONTH(isResult)); //year and month

            l.Add(YEARS(isResult) + ">0");  //year

            return l;
        }

        /// <summary>
        /// Returns an IF prefix ending in "&amp;", so the caller can join it to the formula that
        /// shows the difference. The index must be valid for the list chosen by Mode; the List
        /// indexer throws otherwise.
        /// </summary>
        public static string Formula(int index, bool isResult = false)
        {
            // A date given as DATEVALUE of Tools.excelMinLocalDate is replaced by the serial value
            // 0.
            string d1 = D1 == "DATEVALUE(\"" + Tools.excelMinLocalDate + "\")" ? "0" : D1;
            string d2 = D2 == "DATEVALUE(\"" + Tools.excelMinLocalDate + "\")" ? "0" : D2;

            // The replacements are written back before the lists are built, because every builder
            // reads D1 and D2 directly.
            D1 = d1;
            D2 = d2;

            string frmla = string.Empty;

            frmla = Mode == 2 ? DiffList(isResult)[index] : AgeList(isResult)[index];

            string formula;
            // In template mode the condition's own {0} and {1} are filled by the same
            // string.Format as the outer IF. For example, with D1 "A1", D2 "B1", Mode 2 and index
            // 20, the result is
            // IF(AND(A1>B1,DATEDIF(IF(A1<B1,A1,B1),IF(A1>B1,A1,B1),"y")>0),"-","")&.
            if (frmla.Length > 0)
            {
                formula = string.Format("IF(AND({0}>{1}," + frmla + "),\"-\",\"\")&", d1, d2);
                if (!isResult)
                {
                    // Braces are doubled so the returned text survives a later string.Format by
                    // the caller and comes out unchanged.
                    formula = formula.Replace("{", "{{").Replace("}", "}}");
                }

                return formula;
            }

            // For an empty condition the sign depends only on whether the first value is greater
            // than the second.
            string errorFormula = string.Format("IF({0}>{1},\"-\",\"\")&", d1, d2);
            if (!isResult)
            {
                errorFormula = errorFormula.Replace("{", "{{").Replace("}", "}}");
            }

            return errorFormula;
        }

        /// <summary>
        /// Evaluates the sign prefix and returns "-" or an empty string as text.
        /// </summary>
        public static string Result(int index)
        {
            // A date given as the quoted text "0" becomes the number 0, and is stored back for
            // Formula to use.
            string d1 = D1 == "\"0\"" ? "0" : D1;
            string d2 = D2 == "\"0\"" ? "0" : D2;
            D1 = d1;
            D2 = d2;

            var formula = Formula(index, true);
            // Drops the trailing "&", because that concatenation is only meaningful when the
            // prefix is embedded in a longer formula.
            var formula2 = formula.Substring(0, formula.Length - 1);
            string result = string.Empty;
            // Any exception from evaluation is swallowed, and the result stays empty.
            try
            {
                result = Tools.Evaluate(formula2);
            }
            catch (Exception)
            {
            }

            // An Excel #VALUE! error is reported as no sign.
            if (result == "#VALUE!")
            {
                return string.Empty;
            }

            return result;
        }
    }

    /// <summary>
    /// Arrow images at three display scalings, for drawing at different DPI settings.
    /// </summary>
    [ComVisible(false)]
    public static class DPISprites
    {
        private static ObroVik.AddIns.Styles.SpriteSet leftArrow;
        public static ObroVik.AddIns.Styles.SpriteSet LeftArrow
        {
            get
            {
                // Built on first access and cached, so every later call returns the same SpriteSet
                // instance.
                if (leftArrow == null)
                {
                    leftArrow = new ObroVik.AddIns.Styles.SpriteSet();
                    leftArrow.Sprite100 = AddinImages.double_arrow_left_100;
                    leftArrow.Sprite125 = AddinImages.double_arrow_left_150;
                    leftArrow.Sprite175 = AddinImages.double_arrow_left_200;
                }
                return leftArrow;
            }
        }

        private static ObroVik.AddIns.Styles.SpriteSet rightArrow;
        public static ObroVik.AddIns.Styles.SpriteSet RightArrow
        {
            get
            {
                // Same lazy pattern as LeftArrow, using the right-arrow images.
                if (rightArrow == null)
                {
                    rightArrow = new ObroVik.AddIns.Styles.SpriteSet();
                    rightArrow.Sprite100 = AddinImages.double_arrow_right_100;
                    rightArrow.Sprite125 = AddinImages.double_arrow_right_150;
                    rightArrow.Sprite175 = AddinImages.double_arrow_right_200;
                }
                return rightArrow;
            }
        }
    }
}
