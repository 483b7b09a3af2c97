/*
 * Keeps the two date inputs of an age calculation in static state and turns them into one Excel
 * formula string. Callers fill Date1 and Date2 through Set or Init, then call Formula. Formula
 * renders both inputs as formula text, hands them to the static NegativeResult and AgeDataItems
 * settings, and wraps them so the earlier date comes first. It then picks one template by index
 * and substitutes the dates into its {0}/{1} placeholders.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AgeData
    {
        /// <summary>
        /// Static, so every caller in the process shares one pair of inputs and the last result;
        /// each Set or Init replaces them for all callers.
        /// </summary>
        public static CellData Date1 { get; set; }
        public static CellData Date2 { get; set; }
        public static string Result { get; set;}

        /// <summary>
        /// True when either date fails Tools.IsIncorrect or holds the "-1" value; assigning to this
        /// property has no effect.
        /// </summary>
        public static bool IsInCorrect
        {
            get
            {
                if (Tools.IsIncorrect(Date1) || Date1.Value == "-1") return true;
                if (Tools.IsIncorrect(Date2) || Date2.Value == "-1") return true;
                return false;
            }
            set { }
        }

        public static void Init()
        {
            Date1 = new CellData();
            Date2 = new CellData();
        }

        /// <summary>
        /// DateOfBirth, Date1 and Range all fill Date1, and SpecificDate fills Date2. Any other
        /// data type leaves both dates unchanged, apart from the empty placeholders created for a
        /// null slot.
        /// </summary>
        public static void Set(ValueDataType dataType, CellData data)
        {
            if (Date1 == null)
                Date1 = new CellData(String.Empty);
            if (Date2 == null)
                Date2 = new CellData(String.Empty);
                switch (dataType)
                {
                    case ValueDataType.DateOfBirth:
                        Date1 = data;
                        break;
                    case ValueDataType.Date1:
                        Date1 = data;
                        break;
                    case ValueDataType.Range:
                        Date1 = data;
                        break;
                    case ValueDataType.SpecificDate:
                        Date2 = data;
                        break;
                }
        }

        public static string Formula(int formulaIndex, bool showZero, bool addTextLabel)
        {
            // Both inputs are turned into formula operands by CalcData.FinalValue before any
            // template is chosen; the YMD format argument is the same for both.
            string date1 = CalcData.FinalValue(false, AgeDataItems.EnumFormats.YMD, Date1, true);
            string date2 = CalcData.FinalValue(false, AgeDataItems.EnumFormats.YMD, Date2, true);
            List<string> outputFormulas = new List<string>();

            // These static settings must be assigned before IfFormulas or FormulasWithDelim run,
            // because both builders read them while building. showZero is stored in DoNotShowZero
            // unchanged.
            AgeDataItems.AddText = addTextLabel;
            AgeDataItems.DoNotShowZero = showZero;

            NegativeResult.Mode = 3;
            
            // NegativeResult receives the date texts before addIf rewrites them, so it sees the
            // caller's order rather than the min/max order.
            NegativeResult.D1 = date1;
            NegativeResult.D2 = date2;
            bool d1IsRange = Date1.IsRange;
            bool d2IsRange = Date2.IsRange;
            bool d1isF = Tools.IsFunction(Date1.Value);
            bool d2isF = Tools.IsFunction(Date2.Value);
            addIf(ref date1, ref date2, d1IsRange, d2IsRange, d1isF, d2isF);
            AgeDataItems.Date1 = date1;
            AgeDataItems.Date2 = date2;
            string output = string.Empty;
            // Both builders return five templates in Formats order, so formulaIndex must be 0 to
            // 4, or the list indexer throws.
            if (addTextLabel)
            {
                outputFormulas = AgeDataItems.IfFormulas();
                output = outputFormulas[formulaIndex];
            }
            else
            {
                outputFormulas = AgeDataItems.FormulasWithDelim();
                if (!showZero)
                {
                    output = outputFormulas[formulaIndex];
                }
                else
                {
                    // Only a format whose string value is longer than one character, which among
                    // Formats is YMD ("Y + M + D"), gets the CoverResult IF wrapper. Braces in the
                    // cover text are doubled so the final string.Format treats them as literal
                    // text and not as placeholders.
                    if (AgeDataItems.StringEnum.GetStringValue(AgeDataItems.Formats[formulaIndex]).Length != 1)
                    {
                        string covered = CoverResult.Formula(formulaIndex, false).Replace("{", "{{").Replace("}", "}}");
                        if (covered.Length > 0)
                            output = "IF(" + covered + "," + outputFormulas[formulaIndex] + ",\"\")";
                        else
                            output = outputFormulas[formulaIndex];
                    }
                    else
                    {
                        output = outputFormulas[formulaIndex];
                    }
                }
            }
            // Placeholders become the min/max expressions. For example, "DATEDIF({0},{1},\"y\")"
            // with inputs A1 and B1 becomes DATEDIF(IF(A1<B1,A1,B1),IF(A1>B1,A1,B1),"y").
            return string.Format(output, date1, date2);
        }

        /// <summary>
        /// Builds a formula operand from one input. A range gives its address, bare when it is in
        /// CalcData's book and sheet and fully qualified otherwise. "-1" gives "0", and a function
        /// value has its first character removed ("=TODAY()" becomes "TODAY()"). The minimum local
        /// date gives "0". Any other value is quoted inside TIMEVALUE or DATEVALUE depending on
        /// isTime.
        /// </summary>
        private static string finalValue(CellData data, bool isTime)
        {
            if (data.IsRange)
            {
                string formula = String.Empty;
                if ((data.Data.WorkbookName == CalcData.BookName) && (data.Data.SheetName == CalcData.SheetName))
                    formula = data.Data.Adress;
                else
                    formula = data.Data.FullAdress;
                return formula;
            }

            if (data.Value == "-1")
            {
                return "0";
            }

            if (Tools.IsFunction(data.Value))
            {
                return data.Value.Substring(1); ;
            }
                
            string value = string.Empty;

            if (data.Value == Tools.excelMinLocalDate)
            {
                value = "0";
            }
            else if(isTime)
            {
                value = string.Format("TIMEVALUE(\"{0}\")", data.Value);
            }
            else
            {
                value = string.Format("DATEVALUE(\"{0}\")", data.Value);
            }
                
            return value;                
        }//end final

        /// <summary>
        /// Same steps as the private overload with isTime false, so a plain value such as
        /// 01/02/2020 becomes DATEVALUE("01/02/2020").
        /// </summary>
        internal static string finalValue(CellData data)
        {
            if (data.IsRange)
            {
                string formula = String.Empty;
                if ((data.Data.WorkbookName == CalcData.BookName) && (data.Data.SheetName == CalcData.SheetName))
                    formula = data.Data.Adress;
                else
                    formula = data.Data.FullAdress;
                return formula;
            }

            if (data.Value == "-1")
            {
                return "0";
            }

            if (Tools.IsFunction(data.Value))
            {
                return data.Value.Substring(1);
            }

            string value = string.Empty;

            if (data.Value == Tools.excelMinLocalDate)
            {
                value = "0";
            }
            else
            {
                value = string.Format("DATEVALUE(\"{0}\")", data.Value);
            }

            return value;

        }//end final

        /// <summary>
        /// Replaces the pair with min and max expressions, so DATEDIF always receives the earlier
        /// date first; equal dates give the same value twice. The four flag arguments do not affect
        /// the result.
        /// </summary>
        private static void addIf(ref string date1, ref string date2, bool d1IsRng, bool d2IsRng, bool d1IsF, bool d2IsF)
        {
            string if1 = String.Format("IF({0}<{1},{0},{1})", date1, date2);
            string if2 = String.Format("IF({0}>{1},{0},{1})", date1, date2);
            date1 = if1;
            date2 = if2;
        }
    }
}
