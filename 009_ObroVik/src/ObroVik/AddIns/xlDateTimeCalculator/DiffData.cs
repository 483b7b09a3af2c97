/*
 * Keeps the two cells chosen for a date difference in static state and builds the Excel formula
 * text that compares them. Set stores incoming cell data in Date1 or Date2 according to the data
 * type. Formula turns each cell into a formula operand through finalValue, and for date
 * differences reorders the two operands with addIf. It then writes its options into the static
 * DiffDataItems and NegativeResult settings, picks one template and fills it with string.Format.
 * Formula reads Date1.Value and Date2.Value, so both must be set first, and each call overwrites
 * the shared settings.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DiffData
    {
        public static CellData Date1 { get; set; }
        public static CellData Date2 { get; set; }
        public static String Result { get; set; }

        /// <summary>
        /// Returns True when empty cells are selected or a cell contains negative value.
        /// </summary>
        public static bool IsInCorrect
        {
            get
            {

                // A cell counts as incorrect when Tools flags it or when its value is the text
                // "-1". Date1 is checked before Date2.
                if(Tools.IsIncorrect(Date1) || DiffData.Date1.Value == "-1")
                    return true;

                if (Tools.IsIncorrect(Date2) || DiffData.Date2.Value == "-1")
                    return true;

                return false;
            }
            // The setter ignores any assigned value, so the property is always computed from the
            // two cells.
            set
            { }
        }

        /// <summary>
        /// Replaces both cells with fresh CellData, which discards any earlier selection.
        /// </summary>
        public static void Init()
        {
            Date1 = new CellData();
            Date2 = new CellData();
        }

        public static void Set(ValueDataType dataType, CellData data)
        {
            // A missing cell gets an empty CellData, so setting only one cell still leaves the
            // other non-null for Formula.
            if (Date1 == null)
                Date1 = new CellData(string.Empty);

            if (Date2 == null)
                Date2 = new CellData(string.Empty);

            switch (dataType)
            {
                case ValueDataType.Date1:
                    Date1 = data;
                    break;
                case ValueDataType.Date2:
                    Date2 = data;
                    break;
                // DateOfBirth and Range selections share the Date1 slot. Any other data type
                // changes nothing beyond the defaults above.
                case ValueDataType.DateOfBirth:
                    Date1 = data;
                    break;
                case ValueDataType.Range:
                    Date1 = data;
                    break;
            }
        }

        public static string Formula(int formulaIndex, bool showZero, bool excludeYears
            , bool excludeMonths, bool negativeRes, bool addTextLabel, bool timeDifference, bool isFinal = false)
        {
            string result;
            string date1;
            string date2 ;

            // Operands are built with preview set to false. Plain dates therefore become DATEVALUE
            // text rather than precomputed values.
            date1 = finalValue(false, timeDifference, Date1);
            date2 = finalValue(false, timeDifference, Date2);
            List<String> tempFormulas = new List<String>();
            DiffDataItems.AddText = addTextLabel;
            // The year and month exclusions reach the formula builders only when isFinal is true.
            // The prefix chosen at the end applies them either way.
            DiffDataItems.ExcludeYears = isFinal ? excludeYears : false;
            DiffDataItems.ExcluseMonths = isFinal ? excludeMonths : false;
            NegativeResult.ExcludeYears = isFinal ? excludeYears : false;
            NegativeResult.ExcludeMonth = isFinal ? excludeMonths : false;
            DiffDataItems.DoNotShowZero = showZero;
            DiffDataItems.NegativeValues = negativeRes;
            NegativeResult.Mode = 2;// mode 2
            // NegativeResult receives the operands before addIf reorders them, so it keeps the
            // order in which the user picked the cells.
            NegativeResult.D1 = date1;
            NegativeResult.D2 = date2;
            bool d1isf = Tools.IsFunction(Date1.Value);
            bool d2isf = Tools.IsFunction(Date2.Value);

            if (!timeDifference)
                addIf(ref date1, ref date2, Date1.IsRange, Date2.IsRange, d1isf, d2isf);

            DiffDataItems.Date1 = date1;
            DiffDataItems.Date2 = date2;
            string formula = string.Empty;

            if (addTextLabel)
            {
                // The template comes from the list at formulaIndex. An index outside the list
                // throws ArgumentOutOfRangeException.
                tempFormulas = DiffDataItems.IfFormulas();

                formula = tempFormulas[formulaIndex];
            }
            else
            {
                tempFormulas = DiffDataItems.FormulasWithDelim();

                if (DiffDataItems.DoNotShowZero == false)
                    formula = tempFormulas[formulaIndex];
                else
                {
                    // A format whose string value is one character long has no zero part to hide,
                    // so the plain template is kept.
                    if (DiffDataItems.StringEnum.GetStringValue(DiffDataItems.Formats[formulaIndex]).Length == 1)
                        formula = tempFormulas[formulaIndex]; //  there is no zero value to be checked
                    else
                    {
                        // CoverResult supplies a condition. Its braces are doubled so the final
                        // string.Format treats them as literal text. For a condition C and
                        // template T, the result is IF(C,T,""), which shows an empty cell when C
                        // is false.
                        string extraForm = CoverResult.Formula(formulaIndex, false);
                        if (extraForm.Length > 0)
                        {
                            formula = "IF(" + extraForm.Replace("{", "{{").Replace("}", "}}") + "," +
                                tempFormulas[formulaIndex] + ",\"\")";
                        }
                        else
                        {
                            formula = tempFormulas[formulaIndex];
                        }
                    }
                }
            }

            string temp = string.Empty;

            // Both flags select ExcludeYM; otherwise the prefix matches whichever single flag is
            // set.
            if (excludeYears | excludeMonths)
            {
                if (excludeYears & excludeMonths)
                {
                    temp = Consts.ExcludeYM;
                }
                else if (excludeYears)
                {
                    temp = Consts.ExcludeYears;
                }
                else if (excludeMonths)
                {
                    temp = Consts.ExcludeMonths;
                }
            }

            result = temp + formula;

            // The {0} and {1} placeholders in the template and prefix receive the two operands, so
            // any other literal braces must be doubled.
            return string.Format(result, date1, date2);
        }

        internal static string finalValue(bool preview, bool timeDifference, CellData data)
        {
            string result;

            // A range cell yields its short Adress when it lies on CalcData's workbook and sheet,
            // and FullAdress otherwise.
            if (data.IsRange)
            {
                result = string.Empty;
                if (data.Data.WorkbookName == CalcData.BookName && data.Data.SheetName == CalcData.SheetName)
                {
                    result = data.Data.Adress;
                }
                else
                {
                    result = data.Data.FullAdress;
                }
            }
            else
            {
                // Both "-1" and the minimum local date become "0".
                if (data.Value == "-1")
                {
                    result = "0";
                }
                else if (Tools.IsFunction(data.Value))
                {
                    // A function value is embedded without its first character.
                    result = data.Value.Substring(1);
                }
                else
                {
                    result = string.Empty;

                    if (data.Value == Tools.excelMinLocalDate)
                    {
                        result = "0";
                    }
                    else
                    {
                        if (timeDifference)
                        {
                            // Preview mode uses the precomputed ValueDateTime and ValueDate.
                            // Time-only text always goes through TIMEVALUE.
                            if (preview)
                            {
                                if (Tools.IsOnlyTime(data.Value))
                                    result = string.Format(@"(TIMEVALUE(""{0}""))", data.Value);
                                else
                                    result = data.ValueDateTime;

                            }
                            else
                            {
                                if (Tools.IsOnlyTime(data.Value))
                                    result = string.Format(@"(TIMEVALUE(""{0}""))", data.Value);
                                else
                                    result = string.Format(@"(DATEVALUE(""{0}"")+TIMEVALUE(""{0}""))", data.Value);
                            }
                        }
                        else
                        {
                            if (preview)
                            {
                                if (Tools.IsOnlyTime(data.Value))
                                    result = string.Format(@"(TIMEVALUE(""{0}""))", data.Value);
                                else
                                    result = data.ValueDate;
                            }
                            else
                            {
                                // Outside preview, a date difference always uses DATEVALUE alone,
                                // even for time-only text, so any time part is dropped.
                                result = string.Format(@"DATEVALUE(""{0}"")", data.Value);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds IF(a&lt;b,a,b) and IF(a&gt;b,a,b), so date1 becomes the earlier value and date2
        /// the later one. For example, date1 "B1" and date2 "A1" with A1 earlier gives date1 =
        /// IF(B1&lt;A1,B1,A1), which is A1. Each operand's text appears twice in each expression.
        /// </summary>
        internal static void addIf(ref string date1, ref string date2, bool d1IsRng, bool d2IsRng, bool d1IsF, bool d2IsF)
        {
            string v1 = string.Format("IF({0}<{1},{0},{1})", date1, date2);
            string v2 = string.Format("IF({0}>{1},{0},{1})", date1, date2);

            date1 = v1;
            date2 = v2;
        }
    }
}
