/*
 * Reads an age formula back into the age calculator's dates and options. LambdaDateAgeCheck
 * handles a lambda call whose arguments are a format name, two dates and three TRUE/FALSE flags.
 * AgeCheck handles a plain formula built from DATEDIF calls whose first argument is an IF that
 * compares the two dates. Both strip an outer =INT(...) and record it in UseNumberCheck, then copy
 * the dates into the shared data classes. Both finish with setReturnAsParsed, which derives the
 * ReturnAs options from AgeIn and the label flag. All state is static and is overwritten by each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using ObroVik.AddIns.xlDateTimeCalculator.Localization;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    [ComVisible(false)]
    public static class AgeParser
    {
        /// <summary>
        /// Range reader for date arguments; both entry points set AllowDates on it.
        /// </summary>
        static SelectRangeControllerItem item = new SelectRangeControllerItem();

        private static string input { get; set; }
        private static bool isError { get; set; }
        /// <summary>
        /// Name and opening bracket of each DATEDIF call to locate.
        /// </summary>
        private static string datedif { get { return "DATEDIF("; } }
        /// <summary>
        /// Argument triples of every DATEDIF call, in formula order; getParam reads only the first.
        /// </summary>
        private static List<DDParams> paramList { get; set; }

        private static CellData dob { get; set; }
        private static CellData sd { get; set; }

        /// <summary>
        /// Format string. It keeps its previous value when no format matches, so it can carry over
        /// from an earlier call.
        /// </summary>
        public static string AgeIn { get; set; }
        public static bool AddTextLabelCheck { get; set; }
        public static bool CommonPluralLabelsCheck { get; set; }
        public static bool DoNotShowZeroCheck { get; set; }
        public static bool UseNumberCheck { get; set; }
        public static bool ReturnAsEnabled { get; set; }
        public static bool ReturnAsChecked { get; set; }
        public static string ReturnAsCaption { get; set; }
        public static bool UseLambdas = false;

        public static bool LambdaDateAgeCheck(string formula)
        {
            // Set before parsing because setReturnAsParsed receives it and writes it into its log
            // messages.
            Parse.StartOperation = Parse.Operations.Age;
            input = formula;
            isError = false;

            item.ValidateOptions.AllowDates = true;
            // getParamLambdaDateAge returns true whenever it completes. isError set in
            // setReturnAsParsed is not consulted here, so this method also returns true.
            if (!getParamLambdaDateAge()) return false;

            DiffData.Date1 = AgeData.Date1;
            DiffData.Date2 = AgeData.Date2;
            // Init runs after the dates are parsed and before they are copied into CalcData.
            CalcData.Init();
            CalcData.StartDate = AgeData.Date1;
            CalcData.EndDate = AgeData.Date2;

            return true;
        }

        private static bool getParamLambdaDateAge()
        {
            UseNumberCheck = false;
            // Anchored at both ends, so only a formula wholly wrapped in =INT(...) is unwrapped;
            // the inner text also loses the leading "=".
            Match m = Regex.Match(input, @"^=INT\((.*?)\)$");
            if (m.Success)
            {
                input = m.Groups[1].Value;
                UseNumberCheck = true;
            }

            // Arguments are split only at commas outside nested parentheses and quotes. At least six
            // arguments are needed, or indexing throws.
            string[] prm = Tools.SplitTopLevelArgs(Regex.Match(input, @"\((.*)\)").Groups[1].Value);
            for (int i = 0; i < prm.Length; i++) prm[i] = prm[i].Trim();
            // Quotes are removed so the format name can be compared with the enum strings.
            prm[0] = prm[0].Replace("\"", "");

            // Compares the name with each DiffDataItems string, either trimmed or with spaces
            // removed, so a value written "Y + M + D" is also matched by Y+M+D. The comparison is
            // case-sensitive.
            foreach (DiffDataItems.EnumFormats en in (DiffDataItems.EnumFormats[])Enum.GetValues(typeof(DiffDataItems.EnumFormats)))
            {
                string tmpstr = DiffDataItems.StringEnum.GetStringValue(en);
                if (string.Compare(tmpstr.Trim(), prm[0]) == 0 || string.Compare(tmpstr.Trim().Replace(" ", ""), prm[0]) == 0)
                {
                    AgeIn = tmpstr;
                    break;
                }
            }

            CellData data1 = new CellData();
            // Validation results are ignored; an unrecognised date leaves an empty CellData.
            isValidParam(prm[1], out data1);
            AgeData.Date1 = data1;

            CellData data2 = new CellData();
            isValidParam(prm[2], out data2);
            AgeData.Date2 = data2;

            // The flags are positional: prm[3] adds text labels, prm[4] hides zeros and prm[5]
            // uses common plural labels. Any text other than TRUE, in any case, gives false.
            AddTextLabelCheck = string.Compare(prm[3].Trim().ToUpper(), "TRUE", true) == 0 ? true : false;
            DoNotShowZeroCheck = string.Compare(prm[4].Trim().ToUpper(), "TRUE", true) == 0 ? true : false;
            CommonPluralLabelsCheck = string.Compare(prm[5].Trim().ToUpper(), "TRUE", true) == 0 ? true : false;
            UseLambdas = true;

            setReturnAsParsed(Parse.StartOperation);

            return true;
        }

        /// <summary>
        /// Parses a DATEDIF-based formula. checkParam collects and splits the DATEDIF calls, and
        /// getParam takes the two dates from the IF condition. The remaining options are detected
        /// by searching the input text.
        /// </summary>
        public static bool AgeCheck(string formula)
        {
            Parse.StartOperation = Parse.Operations.Age;
            input = formula;
            isError = false;

            item.ValidateOptions.AllowDates = true;

            // Reset here so a false return leaves the ReturnAs options at their defaults.
            ReturnAsEnabled = false;
            ReturnAsChecked = false;
            ReturnAsCaption = ObroVik.AddIns.xlDateTimeCalculator.Localization.ui.frmcbReturnAsNumberText;


            if (!checkParam()) return false;
            if (!getParam()) return false;

            getAgeInState();
            AddTextLabelCheck = getAgeAddTextLabelState();
            CommonPluralLabelsCheck = getCommonPluralLabelsState();
            // Hiding zeros is recognised by an IF test of the form ...=0,"",.
            DoNotShowZeroCheck = input.Contains("=0,\"\",");

            AgeData.Date1 = dob;
            AgeData.Date2 = sd;
            CalcData.Init();
            CalcData.StartDate = dob;
            DiffData.Date1 = dob;
            // DiffData gets dob and Tools.excelMinLocalDate as its second date, while AgeData
            // keeps sd.
            DiffData.Date2 = new CellData(Tools.excelMinLocalDate);
            UseLambdas = false;

            setReturnAsParsed(Parse.StartOperation);

            return true;
        }

        /// <summary>
        /// Derives the ReturnAs options. A text format or an added text label disables and unchecks
        /// the option. Otherwise it is enabled and checked only when an INT wrapper was found, and
        /// the caption is always the return-as-number text. An unknown AgeIn, or an INT wrapper
        /// with a non-number format, is logged, sets isError and keeps the defaults. For example, a
        /// number format with no label inside =INT(...) ends enabled and checked.
        /// </summary>
        private static void setReturnAsParsed(Parse.Operations startOperation)
        {
            ReturnAsEnabled = false;
            ReturnAsChecked = false;
            ReturnAsCaption = ObroVik.AddIns.xlDateTimeCalculator.Localization.ui.frmcbReturnAsNumberText;

            bool addPostfix = false;
            bool printFormatNarrow = false;

            bool hasError = false;
            AgeDataItems.EnumFormats enumFormat;
            enumFormat = AgeDataItems.StringEnum.GetEnumFormatFromString(AgeIn, out hasError);
            if (hasError) {
                AddinManager.Logger.AddMessage("Incorrect format in AgeParser.setReturnAsParsed. startOperation=" + startOperation.ToString());
                isError = true; 
                return; 
            }

            addPostfix = AgeDataItems.StringEnum.IsTextFormat(enumFormat);
            printFormatNarrow = AgeDataItems.StringEnum.IsNumberFormat(enumFormat);

            if (UseNumberCheck && printFormatNarrow == false)
            {
                AddinManager.Logger.AddMessage("Programming ERROR #1 in AgeParser.setReturnAsParsed. startOperation=" + startOperation.ToString());
                isError = true; 
                return;
            }

            if (addPostfix || AddTextLabelCheck)
            {
                addPostfix = true;
            }
            else
            {
                addPostfix = false;
            }

            ReturnAsCaption = ObroVik.AddIns.xlDateTimeCalculator.Localization.ui.frmcbReturnAsNumberText;

            if (addPostfix)
            {
                ReturnAsEnabled = false;
            }
            else
            {
                ReturnAsEnabled = true;
            }

            if (addPostfix)
            {
                ReturnAsChecked = false;
            }
            else
            {
                if (UseNumberCheck) ReturnAsChecked = true;
            }

            if (addPostfix)
            {
                ReturnAsEnabled = false;
                ReturnAsChecked = false;
                ReturnAsCaption = ObroVik.AddIns.xlDateTimeCalculator.Localization.ui.frmcbReturnAsNumberText;
            }
            else
            {
                ReturnAsEnabled = true;
                if (UseNumberCheck) ReturnAsChecked = true;
                if (printFormatNarrow) ReturnAsCaption = ObroVik.AddIns.xlDateTimeCalculator.Localization.ui.frmcbReturnAsNumberText;
            }
        }

        /// <summary>
        /// Unwraps an outer =INT(...) and restores a leading "=" so both forms have the same shape,
        /// then gathers the DATEDIF arguments. checkDDParams always returns true, so only a parsing
        /// failure makes this return false.
        /// </summary>
        private static bool checkParam()
        {
            UseNumberCheck = false;
            Match m = Regex.Match(input, @"^=INT\((.*?)\)$");
            if (m.Success)
            {
                input = m.Groups[1].Value;
                UseNumberCheck = true;
            }

            if (input.Substring(0, 1) != "=") input = "=" + input;

            List<string> str = new List<string>();
            str = getAllDDParam();
            if (isError) return false;
            paramList = convertDDParam(str);
            if (isError) return false;

            return checkDDParams(paramList);
        }

        private static List<string> getAllDDParam()
        {
            List<string> param = new List<string>();
            try
            {
                // The bracket is removed for counting because "(" is a regex metacharacter. Each
                // counted occurrence is then found with IndexOf, starting where the previous call
                // ended.
                int count = Regex.Matches(input, datedif.Replace("(", ""), RegexOptions.None).Count;
                int len = datedif.Length;
                int start = 0;
                int br_count_frst = 0;
                int br_count_secnd = 0;
                int tmpStart = 0;

                for (int i = 0; i < count; i++)
                {
                    // Counting starts at one open bracket, the one in the matched name. The loop
                    // ends one past the matching close, and the text between is the call's
                    // argument list; for =DATEDIF(A1,B1,"y") that is A1,B1,"y".
                    br_count_frst = 1;
                    br_count_secnd = 0;
                    start = input.IndexOf(datedif, start);
                    tmpStart = start = start + len;

                    do
                    {
                        if (input[tmpStart] == ')') br_count_secnd++;
                        if (input[tmpStart] == '(') br_count_frst++;
                        tmpStart++;
                    } while (br_count_frst != br_count_secnd);

                    param.Add(input.Substring(start, tmpStart - start - 1));
                    start = tmpStart;
                }
            }
            catch
            {
                // Any out-of-range scan, such as a call with no closing bracket, marks the input
                // as an error instead of throwing.
                isError = true;
            }

            return param;
        }

        private static List<DDParams> convertDDParam(List<string> prms)
        {
            List<DDParams> rezParams = new List<DDParams>();
            try
            {
                foreach (string s in prms)
                {
                    rezParams.Add(str2DDP(s));
                }
            }
            catch
            {
                isError = true;
            }
            return rezParams;
        }

        /// <summary>
        /// Splits one DATEDIF argument list into at most three parts. A comma splits only when the
        /// open and close counts are equal and non-zero, that is, after a bracketed group has
        /// closed, and the counts then restart. IF(A1&lt;B1,A1,B1),IF(A1&lt;B1,B1,A1),"m" gives the
        /// two IF calls and "m". A1,B1,"y" has no brackets and is not split at all. A third split
        /// overflows param and sets isError.
        /// </summary>
        private static DDParams str2DDP(string str)
        {
            string[] param = new string[2];
            int istart = 0;
            string datedif = string.Empty;

            try
            {

                int i = 0;
                int len = str.Length;
                int br_count_frst = 0;
                int br_count_secnd = 0;
                for (int j = 0; j < len; j++)
                {
                    if (str[j] == ')') br_count_secnd++;
                    if (str[j] == '(') br_count_frst++;
                    if (str[j] == ',' && br_count_secnd == br_count_frst && br_count_secnd != 0 && br_count_frst != 0)
                    {
                        param[i++] = str.Substring(istart, j - istart);
                        istart = j + 1;
                        br_count_frst = 0;
                        br_count_secnd = 0;
                    }
                }
                datedif = str.Substring(istart);
            }
            catch
            {
                isError = true;
            }

            return new DDParams(param[0], param[1], datedif);
        }

        private static bool checkDDParams(List<DDParams> prms)
        {
            return true;
        }

        /// <summary>
        /// Takes the two dates from the IF that forms the first DATEDIF's first part: the text
        /// between "IF(" and the first comma is split at its &lt; or &gt;. For IF(A1&lt;B1,A1,B1),
        /// the condition A1&lt;B1 gives dob A1 and sd B1. Both parts must be recognised by
        /// isValidParam.
        /// </summary>
        private static bool getParam()
        {
            try
            {                           

                string tmp = paramList[0].StartDate;               

                // A first part not built as an IF is rejected without setting isError.
                if (tmp.Substring(0, 3) != "IF(") { 
                    return false; 
                }

                int paramstart = tmp.IndexOf(",");
                tmp = tmp.Substring(3, paramstart - 3);

                int brs = tmp.IndexOf("<");
                int brl = tmp.IndexOf(">");

                // IndexOf gives -1 for an absent operator, so the larger index picks the one
                // present. With neither present, Substring throws and the catch returns false.
                paramstart = brl < brs ? brs : brl;
                string p1 = tmp.Substring(0, paramstart);
                CellData data = new CellData();
                ParamType ptype1 = isValidParam(p1, out data);
                dob = data;

                string p2 = tmp.Substring(paramstart + 1);
                CellData data1 = new CellData();
                ParamType ptype2 = isValidParam(p2, out data1);
                sd = data1;

                return (ptype1 != ParamType.None && ptype2 != ParamType.None);

            }
            catch
            {
                isError = true;
                return false;
            }
        }

        /// <summary>
        /// Accepts a function call, a cell range read through item, or a DATEVALUE call whose
        /// quoted text is kept without the quotes; anything else is None.
        /// </summary>
        private static ParamType isValidParam(string param, out CellData data)
        {
            CellData tmpData = new CellData();

            if (Tools.IsFunction("=" + param))
            {
                data = new CellData("=" + param);
                return ParamType.Function;
            }

            string range = string.Empty;
            if (Tools.IsRange(param, out range))
            {
                data = new CellData(true, param, Tools.ValueByRange(item, range), Tools.GetAdresDataFromRange(range));
                return ParamType.Range;
            }

            if (param.Contains("DATEVALUE("))
            {
                const string matchpattern = @"\((?<val>.*?)\)";
                var reg = new Regex(matchpattern,
                    RegexOptions.Compiled | RegexOptions.Singleline);
                var matches = reg.Matches(param);
                var dateval = matches[0].Groups["val"].Value;
                data = new CellData(dateval.Substring(1, dateval.Length - 2));                
                return ParamType.DateValue;
            }

            data = tmpData;
            return ParamType.None;
        }

        /// <summary>
        /// Order matters. The three-code check must come before the single "y" test, which it also
        /// satisfies, and "d" together with INT( gives "W" before plain "D" is tried. Any INT( seen
        /// here is inside the formula, since an outer =INT(...) was already stripped. If no code
        /// matches, AgeIn keeps its previous value.
        /// </summary>
        private static void getAgeInState()
        {
            if (input.Contains("\"y\"") &&
                input.Contains("\"ym\"") &&
                input.Contains("\"md\""))
            {
                AgeIn = "Y + M + D";
            }
            else if (input.Contains("\"y\""))
            {
                AgeIn = "Y";
            }
            else if (input.Contains("\"m\""))
            {
                AgeIn = "M";
            }
            else if (input.Contains("\"d\"") && input.Contains("INT("))
            {
                AgeIn = "W";
            }
            else if (input.Contains("\"d\""))
            {
                AgeIn = "D";
            }
        }

        /// <summary>
        /// True when any of the year, month, week or day label strings from ui appears anywhere in
        /// the formula.
        /// </summary>
        private static bool getAgeAddTextLabelState()
        {
            return (
                input.Contains(ui.dateDiffParamYearMany) ||
                input.Contains(ui.dateDiffParamYearOne) ||
                input.Contains(ui.dateDiffParamMonthMany) ||
                input.Contains(ui.dateDiffParamMonthOne) ||
                input.Contains(ui.dateDiffParamWeekMany) ||
                input.Contains(ui.dateDiffParamWeekOne) ||
                input.Contains(ui.dateDiffParamDayMany) ||
                input.Contains(ui.dateDiffParamDayOne)
                );
        }

        private static bool getCommonPluralLabelsState()
        {
            // Common plural labels are recognised by the text "(s)" anywhere in the formula.
            return input.Contains("(s)");
        }
    }
}
