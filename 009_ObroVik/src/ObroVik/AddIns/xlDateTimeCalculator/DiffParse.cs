/*
 * Reads an existing worksheet formula back into the settings of the date-difference dialog. There
 * are two entry points. DiffCheck handles formulas built from DATEDIF calls, and
 * LambdaDateDiffCheck handles a call to the lambda date-difference function. Each one sets the
 * operation, resets the static state and strips an outer INT(...) or DATEVALUE(x)+TIMEVALUE(x)
 * wrapper. It then extracts the two dates and the option flags and copies the dates into DiffData,
 * CalcData and AgeData. All working state lives in static members shared by the helpers: any
 * helper that fails sets isError, and the entry points check it. setReturnAsParsed runs last on
 * both paths because it reads DiffIn, the exclude flags and the wrapper flags that the earlier
 * steps fill.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.xlDateTimeCalculator.Localization;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    /// <summary>
    /// Hidden from COM. Every member is static, so the class holds the result of one parse at a
    /// time, and the public properties reflect the most recent check call.
    /// </summary>
    [ComVisible(false)]
    public static class DiffParse
    {
        /// <summary>
        /// Working copy of the formula. The unwrap steps rewrite it and re-add a leading "=", and
        /// every later substring test runs on the rewritten text.
        /// </summary>
        private static string input { get; set; }
        /// <summary>
        /// Set by any helper that fails or catches an exception and never cleared by them. The
        /// entry points reset it at the start and return false when it is set.
        /// </summary>
        private static bool isError { get; set; }
        /// <summary>
        /// Its length, 8, is also how far getAllDDParam jumps past each match to land on the first
        /// argument.
        /// </summary>
        private static string datedif
        {
            get { return "DATEDIF("; }
        }
        private static string LambdaDateDiffFunctionName
        {
            get { return string.Format("{0}(", LambdaFunction.abDateDiff.Name); }
        }
        /// <summary>
        /// One entry per DATEDIF call, in formula order. checkParam fills it, and getParam reads
        /// only the first entry.
        /// </summary>
        private static List<DDParams> paramList { get; set; }
        /// <summary>
        /// Start and end dates. getParam or getParamLambdaDateDiff fills them, and the entry points
        /// copy them into the shared data objects.
        /// </summary>
        private static CellData date1 { get; set; }
        private static CellData date2 { get; set; }
        /// <summary>
        /// Format string such as "Y + M + D". The DATEDIF path derives it from unit codes and the
        /// lambda path from the first argument; setReturnAsParsed converts it to an enum value.
        /// </summary>
        public static string DiffIn { get; set; }
        public static bool AddTextLabelCheck { get; set; }
        public static bool CommonPluralLabelsCheck { get; set; }
        public static bool DoNotShowZeroCheck { get; set; }
        public static bool NegativeResultCheck { get; set; }
        public static bool ExcludeYearsCheck { get; set; }
        public static bool ExcludeMonthCheck { get; set; }
        public static bool UseLambdas { get; set; }
        /// <summary>
        /// The two flags below record whether the formula arrived wrapped in
        /// DATEVALUE(x)+TIMEVALUE(x) or in INT(x). setReturnAsParsed requires the parsed format to
        /// agree with them.
        /// </summary>
        public static bool UseElapsedTimeCheck { get; set; }
        public static bool UseNumberCheck { get; set; }
        /// <summary>
        /// These three drive the return-as option: whether it can be used, whether it is ticked,
        /// and its caption.
        /// </summary>
        public static bool ReturnAsEnabled { get; set; }
        public static bool ReturnAsChecked { get; set; }
        public static string ReturnAsCaption { get; set; }

        /// <summary>
        /// Returns true only when the call has at least nine arguments and setReturnAsParsed
        /// accepts the format. On false, DiffData, CalcData and AgeData are left untouched.
        /// ReturnAsChecked is not reset here, so it keeps its earlier value unless a wrapper flag
        /// sets it.
        /// </summary>
        public static bool LambdaDateDiffCheck(string formula)
        {
            // Must be set before parsing, because setReturnAsParsed does nothing for any other
            // operation.
            Parse.StartOperation = Parse.Operations.Difference;
            input = formula;
            isError = false;
            // Attention!!! item.ValidateOptions.AllowDates must be true to replace all value to range address. It is important for copying results across
            item.ValidateOptions.AllowDates = true;
            if (!getParamLambdaDateDiff())
            {
                return false;
            }
            DiffData.Date1 = date1;
            DiffData.Date2 = date2;
            CalcData.Init();
            CalcData.StartDate = date1;
            CalcData.EndDate = date2;
            AgeData.Date1 = date1;
            // Age is measured from the start date to the formula =TODAY(), whatever the end date
            // was.
            AgeData.Date2 = new CellData("=TODAY()");
            return true;
        }

        /// <summary>
        /// Order matters: checkParam fills paramList, which getParam reads. The flag tests after
        /// that run on the unwrapped input, and getDiffInState must set DiffIn before
        /// setReturnAsParsed converts it.
        /// </summary>
        public static bool DiffCheck(string formula)
        {
            Parse.StartOperation = Parse.Operations.Difference;
            input = formula;
            isError = false;
            // Attention!!! item.ValidateOptions.AllowDates must be true to replace all value to range address. It is important for copying results across
            item.ValidateOptions.AllowDates = true;
            // Defaults that stay in place when any step below returns false early.
            ReturnAsEnabled = false;
            ReturnAsChecked = false;
            ReturnAsCaption = ui.frmcbReturnAsNumberText;
            if (!checkParam())
            {
                return false;
            }
            if (!getParam())
            {
                return false;
            }
            // Sets both exclude flags. setReturnAsParsed passes them to GetActualFormat.
            getExcludeYMState();
            // Detects the hide-zero wrapper, which appears in the formula as the fragment =0,"",
            // inside an IF.
            DoNotShowZeroCheck = input.Contains("=0,\"\",");
            NegativeResultCheck = input.Contains(",\"-\",\"\")");
            AddTextLabelCheck = getDiffAddTextLabelState();
            CommonPluralLabelsCheck = getCommonPluralLabelsState();
            // Of the steps from here on, this is the one that can set isError, when a weeks
            // fragment lacks its matching /7 or ,7 part.
            getDiffInState();
            if (isError)
            {
                return false;
            }
            DiffData.Date1 = date1;
            DiffData.Date2 = date2;
            CalcData.Init();
            CalcData.StartDate = date1;
            CalcData.EndDate = date2;
            AgeData.Date1 = date1;
            AgeData.Date2 = new CellData("=TODAY()");
            // Marks the formula as the DATEDIF form; the lambda path sets this to true instead.
            UseLambdas = false;
            setReturnAsParsed(Parse.StartOperation);
            return !isError;
        }

        /// <summary>
        /// Does nothing unless the operation is Difference. It converts DiffIn to a format, applies
        /// the exclude flags and then decides the return-as state. Label output disables the option
        /// and unticks it. Elapsed-time output combined with hide-zero or a negative sign also
        /// disables it. A formula that came wrapped in INT or DATEVALUE/TIMEVALUE leaves it ticked.
        /// </summary>
        private static void setReturnAsParsed(Parse.Operations startOperation)
        {
            if (startOperation != Parse.Operations.Difference)
            {
                return;
            }
            var addTextLabelCheck = false;
            var useNumberCheck = false;
            var useElapsedTimeCheck = false;
            bool formatError;
            // A DiffIn string that matches no format value sets formatError. This covers a DiffIn
            // left unchanged from an earlier call on the lambda path.
            var enumFormat = DiffDataItems.StringEnum.GetEnumFormatFromString(DiffIn, out formatError);
            if (formatError)
            {
                AddinManager.Logger.AddMessage("Incorrect format in DiffParse.setReturnAsParsed. startOperation=" +
                                               startOperation.ToString());
                isError = true;
                return;
            }
            // The format actually shown once excluded years or months are taken out. The three
            // kinds below are read from it.
            var actualFormat = DiffDataItems.StringEnum.GetActualFormat(enumFormat, ExcludeYearsCheck, ExcludeMonthCheck);
            addTextLabelCheck = DiffDataItems.StringEnum.IsTextFormat(actualFormat);
            useNumberCheck = DiffDataItems.StringEnum.IsNumberFormat(actualFormat);
            useElapsedTimeCheck = DiffDataItems.StringEnum.IsElapsedTimeFormat(actualFormat);

            // A formula that came wrapped in INT must map to a number format, or the parse is
            // refused.
            if (UseNumberCheck && !useNumberCheck)
            {
                AddinManager.Logger.AddMessage("Programming ERROR #1 in DiffParse.setReturnAsParsed. startOperation=" +
                                               startOperation.ToString());
                isError = true;
                return;
            }
            // Likewise, the DATEVALUE/TIMEVALUE wrapper must map to an elapsed-time format.
            if (UseElapsedTimeCheck && !useElapsedTimeCheck)
            {
                AddinManager.Logger.AddMessage("Programming ERROR #2 in DiffParse.setReturnAsParsed. startOperation=" +
                                               startOperation.ToString());
                isError = true;
                return;
            }
            // Return as attached (showed).
            if (addTextLabelCheck || AddTextLabelCheck)
            {
                addTextLabelCheck = true;
            }
            else
            {
                addTextLabelCheck = false;
            }
            if (useElapsedTimeCheck)
            {
                ReturnAsCaption = ui.frmcbReturnAsElapsedTimeText;
            }
            else
            {
                ReturnAsCaption = ui.frmcbReturnAsNumberText;
            }
            if (addTextLabelCheck)
            {
                ReturnAsEnabled = false;
            }
            else
            {
                if (useElapsedTimeCheck && (NegativeResultCheck || DoNotShowZeroCheck)) // A bit hack, because elapsed time format return not correct value if the result is negative value
                {
                    ReturnAsEnabled = false;
                }
                else
                {
                    ReturnAsEnabled = true;
                }
            }
            // When neither wrapper flag is set and there is no label, ReturnAsChecked keeps
            // whatever value it already had.
            if (addTextLabelCheck)
            {
                ReturnAsChecked = false;
            }
            else
            {
                if (UseNumberCheck)
                {
                    ReturnAsChecked = true;
                }
                if (UseElapsedTimeCheck)
                {
                    ReturnAsChecked = true;
                }
            }
        }

        /// <summary>
        /// Unwraps the formula, collects the argument list of every DATEDIF call and accepts only
        /// when all calls share the same start and end arguments.
        /// </summary>
        private static bool checkParam()
        {
            UseElapsedTimeCheck = false; // Unfortunetly. If any kind value found in formula, it set ElapsedTime button enable even this number 
            UseNumberCheck = false; // Unfortunetly. Number button busy by Elapsed time. Can use only if no elapsed time in input formula
            // For example, =DATEVALUE(X)+TIMEVALUE(X) with the same X in both becomes X. If the
            // two inner texts differ, input keeps the wrapper and the flag stays false.
            var tryElapsedMatch = Regex.Match(input, "^=DATEVALUE\\((.*?)\\)\\+TIMEVALUE\\((.*?)\\)$");
            if (tryElapsedMatch.Success)
            {
                var date1 = tryElapsedMatch.Groups[1].Value;
                var date2 = tryElapsedMatch.Groups[2].Value;
                if (date1 == date2)
                {
                    input = date1;
                    UseElapsedTimeCheck = true;
                }
            }
            else
            {
                // Anchored at both ends, so =INT(IF(...)) becomes IF(...) only when the INT call
                // spans the whole formula.
                var tryNumberMatch = Regex.Match(input, "^=INT\\((.*?)\\)$");
                if (tryNumberMatch.Success)
                {
                    input = tryNumberMatch.Groups[1].Value;
                    UseNumberCheck = true;
                }
            }
            // Restores the "=" that the unwrap removed, so the rest of the parse sees the same
            // shape as an unwrapped formula.
            if (input.Substring(0, 1) != "=")
            {
                input = "=" + input;
            }
            var prms = new List<string>();
            prms = getAllDDParam(datedif);
            if (isError)
            {
                return false;
            }
            paramList = convertDDParam(prms);
            if (isError)
            {
                return false;
            }
            return checkDDParams(paramList);
        }

        /// <summary>
        /// For each occurrence of the function, scans forward from its opening parenthesis until
        /// the parentheses balance. It records the text between them. For example,
        /// DATEDIF(A1,B1,"y") yields A1,B1,"y". An unbalanced formula runs past the end of the
        /// string; the exception then sets isError and the list holds only the calls read so far.
        /// </summary>
        private static List<string> getAllDDParam(string functionName)
        {
            var prms = new List<string>();
            try
            {
                // Counts the name without its parenthesis. The name has no regex metacharacters,
                // so this is a plain text count.
                var count = Regex.Matches(input, functionName.Replace("(", ""), RegexOptions.None).Count;
                var fnLen = datedif.Length;
                var k = 0;
                var countL = 0;
                var countR = 0;
                for (var i = 0; i < count; i++)
                {
                    // Starts at 1 because the opening parenthesis of the call is already behind k.
                    countL = 1;
                    countR = 0;
                    k = input.IndexOf(functionName, k);
                    var j = k += fnLen;
                    var canCount = 0;
                    do
                    {
                        // Text between single quotes, such as quoted sheet names in references, is
                        // skipped so that parentheses inside it are not counted.
                        if (canCount == 0 && input[j] == '\'') // opening ' in date
                        {
                            ++canCount;
                        }
                        else if (canCount == 1 && input[j] == '\'') // end ' in date, when skip skip inside token
                        {
                            --canCount;
                        }
                        if (canCount == 0)
                        {
                            if (input[j] == ')')
                            {
                                countR++;
                            }
                            if (input[j] == '(')
                            {
                                countL++;
                            }
                        }
                        j++;
                    }
                    while (countL != countR);
                    // Length j - k - 1 leaves out the closing parenthesis. k then moves past it so
                    // the next IndexOf finds the following call.
                    prms.Add(input.Substring(k, j - k - 1));
                    k = j;
                }
            }
            catch
            {
                isError = true;
            }
            return prms;
        }

        /// <summary>
        /// The first string that fails stops the loop. The partial list is returned with isError
        /// set.
        /// </summary>
        private static List<DDParams> convertDDParam(List<string> prms)
        {
            var ddps = new List<DDParams>();
            try
            {
                foreach (var str in prms)
                {
                    ddps.Add(str2DDP(str));
                }
            }
            catch
            {
                isError = true;
            }
            return ddps;
        }

        /// <summary>
        /// Splits one DATEDIF argument list into start, end and unit. For example,
        /// IF(A1&lt;B1,A1,B1),IF(A1&lt;B1,B1,A1),"y" splits into the two IF expressions and "y"
        /// with its quotes.
        /// </summary>
        private static DDParams str2DDP(string str)
        {
            var ss = new string[2];
            var startIndex = 0;
            var ss3 = string.Empty;
            try
            {
                int i = 0;
                int len = str.Length;
                int countL = 0, countR = 0;
                var countQuote = 0;
                for (var j = 0; j < len; j++)
                {
                    if (countQuote == 0 && str[j] == '\'') // opening ' in date
                    {
                        ++countQuote;
                    }
                    else if (countQuote == 1 && str[j] == '\'') // end ' in date, when skip skip inside token
                    {
                        --countQuote;
                    }
                    if (countQuote == 0)
                    {
                        if (str[j] == ')')
                        {
                            countR++;
                        }
                        if (str[j] == '(')
                        {
                            countL++;
                        }
                    }
                    // A comma splits only after at least one parenthesised group has opened and
                    // closed since the last split. Commas inside IF(...) are therefore kept, and
                    // start or end arguments without parentheses are not split off.
                    if (str[j] == ',' && countR == countL && countR != 0 && countL != 0)
                    {
                        // A third such split overflows the two-element array. The exception is
                        // caught, isError is set and the pieces collected so far are returned.
                        ss[i++] = str.Substring(startIndex, j - startIndex);
                        startIndex = j + 1;
                        countL = 0;
                        countR = 0;
                    }
                }
                // Everything after the last split becomes the third piece, normally the quoted
                // unit code.
                ss3 = str.Substring(startIndex);
            }
            catch
            {
                isError = true;
            }
            return new DDParams(ss[0], ss[1], ss3);
        }

        /// <summary>
        /// Compares every call's start and end arguments to the first call's, ignoring case. An
        /// empty list passes here, and getParam then fails on it.
        /// </summary>
        private static bool checkDDParams(List<DDParams> prms)
        {
            var sd = prms.Select(x => x.StartDate).ToArray();
            var fEqual = sd.Skip(1).All(s => string.Equals(sd[0], s, System.StringComparison.InvariantCultureIgnoreCase));
            var ed = prms.Select(x => x.EndDate).ToArray();
            var fLess = ed.Skip(1).All(s => string.Equals(ed[0], s, System.StringComparison.InvariantCultureIgnoreCase));
            return fEqual && fLess;
        }


        /// <summary>
        /// Parses a lambda call. Positional arguments are format, start date, end date and six
        /// TRUE/FALSE flags. It returns false when fewer than nine pieces are found, before any
        /// date or flag is set.
        /// </summary>
        private static bool getParamLambdaDateDiff()
        {
            UseElapsedTimeCheck = false; // Unfortunately. If any kind value found in formula, it set ElapsedTime button enable even this number 
            UseNumberCheck = false; // Unfortunately. Number button busy by Elapsed time. Can use only if no elapsed time in input formula
            var tryElapsedMatch = Regex.Match(input, "^=DATEVALUE\\((.*?)\\)\\+TIMEVALUE\\((.*?)\\)$");
            if (tryElapsedMatch.Success)
            {
                var date1 = tryElapsedMatch.Groups[1].Value;
                var date2 = tryElapsedMatch.Groups[2].Value;
                if (date1 == date2)
                {
                    input = date1;
                    UseElapsedTimeCheck = true;
                }
            }
            else
            {
                var tryNumberMatch = Regex.Match(input, "^=INT\\((.*?)\\)$");
                if (tryNumberMatch.Success)
                {
                    input = tryNumberMatch.Groups[1].Value;
                    UseNumberCheck = true;
                }
            }
            if (input.Substring(0, 1) != "=")
            {
                input = "=" + input;
            }
            // Greedy match from the first "(" to the last ")", so =name(...) yields the whole
            // argument list.
            var mathcGroup = Regex.Match(input, @"\((.*)\)").Groups[1].Value;
            // Commas are not checked for nesting, so each comma starts a new piece.
            var prms = mathcGroup.Split(',');
            for (var i = 0; i < prms.Length; i++)
            {
                prms[i] = prms[i].Trim();
            }
            if (prms.Length < 9)
            {
                return false;
            }
            // The format argument is a quoted string; the quotes are removed before matching.
            prms[0] = prms[0].Replace("\"", "");
            // find request enum value in Enum.
            var enumFormats = (DiffDataItems.EnumFormats[]) System.Enum.GetValues(typeof (DiffDataItems.EnumFormats));
            foreach (var format in enumFormats)
            {
                var stringFormat = DiffDataItems.StringEnum.GetStringValue(format);
                // Accepts the format value as written or with its spaces removed; for example,
                // Y+M+D matches "Y + M + D". If nothing matches, DiffIn keeps its previous value.
                if (string.Compare(stringFormat.Trim(), prms[0]) == 0 || string.Compare(stringFormat.Trim().Replace(" ", ""), prms[0]) == 0)
                {
                    DiffIn = stringFormat;
                    break;
                }
            }
            var r1 = new CellData();
            // The returned type is ignored. An unrecognised argument yields an empty CellData.
            isValidParam(prms[1], out r1);
            date1 = r1;
            var r2 = new CellData();
            isValidParam(prms[2], out r2);
            date2 = r2;
            // Positions 3 to 8 are fixed: label, hide zero, negative, common plural, exclude
            // years, exclude months. A call with fewer than nine arguments was refused above.
            AddTextLabelCheck = (string.Compare(prms[3].Trim().ToUpper(), "TRUE", true) == 0);
            DoNotShowZeroCheck = (string.Compare(prms[4].Trim().ToUpper(), "TRUE", true) == 0);
            NegativeResultCheck = (string.Compare(prms[5].Trim().ToUpper(), "TRUE", true) == 0);
            CommonPluralLabelsCheck = (string.Compare(prms[6].Trim().ToUpper(), "TRUE", true) == 0);
            ExcludeYearsCheck = (string.Compare(prms[7].Trim().ToUpper(), "TRUE", true) == 0);
            ExcludeMonthCheck = (string.Compare(prms[8].Trim().ToUpper(), "TRUE", true) == 0);
            UseLambdas = true;
            setReturnAsParsed(Parse.StartOperation);
            return !isError;
        }

        /// <summary>
        /// The first DATEDIF's start argument must be an IF whose condition compares the two dates.
        /// In IF(A1&lt;B1,A1,B1), the text before the first comma is A1&lt;B1. It splits at the
        /// comparison sign into A1 and B1. The result is true only when both sides are recognised.
        /// </summary>
        private static bool getParam()
        {
            try
            {
                var s = paramList[0].StartDate;
                if (s.Substring(0, 3) != "IF(")
                {
                    return false;
                }
                var i = s.IndexOf(",");
                s = s.Substring(3, i - 3);
                var i1 = s.IndexOf("<");
                var i2 = s.IndexOf(">");
                // Takes the larger index of '<' and '>'. Only one usually occurs, and a missing
                // one is -1. In A1<B1, i1=2 and i2=-1, so the split falls at 2. With neither sign,
                // Substring throws and the catch sets isError.
                i = i2 < i1 ? i1 : i2;
                var ss = s.Substring(0, i);
                var r1 = new CellData();
                var p1 = isValidParam(ss, out r1);
                date1 = r1;
                var ss2 = s.Substring(i + 1);
                var r2 = new CellData();
                var p2 = isValidParam(ss2, out r2);
                date2 = r2;
                return p1 != ParamType.None && p2 != ParamType.None;
            }
            catch
            {
                isError = true;
                return false;
            }
        }

        /// <summary>
        /// Tries, in order, a function call, a range reference and a DATEVALUE text date. The first
        /// that fits decides both the type and the CellData; with no fit it returns None and an
        /// empty CellData.
        /// </summary>
        private static ParamType isValidParam(string param, out CellData data)
        {
            var r = new CellData();
            if (Tools.IsFunction("=" + param))
            {
                data = new CellData("=" + param);
                return ParamType.Function;
            }
            var valId = string.Empty;
            if (Tools.IsRange(param, out valId))
            {
                // A range keeps its text, its current value read through the shared item and its
                // address data.
                data = new CellData(true, param, Tools.ValueByRange(item, valId), Tools.GetAdresDataFromRange(valId));
                return ParamType.Range;
            }
            if (param.Contains("DATEVALUE("))
            {
                // Takes the first parenthesised text and drops its first and last characters, the
                // quotes. DATEVALUE("text") thus gives text.
                var re = new Regex(@"\((?<val>.*?)\)",
                                   RegexOptions.Compiled | RegexOptions.Singleline);
                var value = re.Matches(param)[0].Groups["val"].Value;
                data = new CellData(value.Substring(1, value.Length - 2));
                return ParamType.DateValue;
            }
            data = r;
            return ParamType.None;
        }

        /// <summary>
        /// With a weeks part, the number of DATEDIF calls picks the format: three calls give Y + M
        /// + W and four give Y + M + W + D. Other counts leave DiffIn unchanged.
        /// </summary>
        private static void getStateIfExcludeYearsAndExcludeMonth()
        {
            if (input.Contains("INT(DATEDIF("))
            {
                if (!input.Contains(")/7)"))
                {
                    isError = true;
                    return;
                }
                int count;
                count = paramList.Count;
                if (count == 3)
                {
                    DiffIn = "Y + M + W";
                }
                else if (count == 4)
                {
                    DiffIn = "Y + M + W + D";
                }
            }
            else
            {
                DiffIn = "Y + M + D";
            }
        }

        /// <summary>
        /// Maps unit codes to a format when years are excluded: "yd" leads to the year-plus-weeks
        /// or year-plus-days forms, "md" to the month forms, "ym" to Y + M, and none of these to Y.
        /// </summary>
        private static void getStateIfExcludeYearsOnly()
        {
            if (input.Contains(",\"yd\")"))
            {
                if (input.Contains("INT(DATEDIF("))
                {
                    if (!input.Contains(")/7)"))
                    {
                        isError = true;
                        return;
                    }
                    if (input.Contains("MOD(DATEDIF("))
                    {
                        if (!input.Contains("),7)"))
                        {
                            isError = true;
                            return;
                        }
                        DiffIn = "Y + W + D";
                    }
                    else
                    {
                        DiffIn = "Y + W";
                    }
                }
                else
                {
                    DiffIn = "Y + D";
                }
            }
            else if (input.Contains("\"md\")"))
            {
                if (input.Contains("INT(DATEDIF("))
                {
                    if (!input.Contains(")/7)"))
                    {
                        isError = true;
                        return;
                    }
                    if (input.Contains("MOD(DATEDIF("))
                    {
                        if (!input.Contains("),7)"))
                        {
                            isError = true;
                            return;
                        }
                        DiffIn = "Y + M + W + D";
                    }
                    else
                    {
                        DiffIn = "Y + M + W";
                    }
                }
                else
                {
                    DiffIn = "Y + M + D";
                }
            }
            else if (input.Contains("\"ym\")"))
            {
                DiffIn = "Y + M";
            }
            else
            {
                DiffIn = "Y";
            }
        }

        /// <summary>
        /// When months are excluded, a "y" unit selects the year forms and its absence the month
        /// forms. "md" and the weeks fragments refine each case.
        /// </summary>
        private static void getStateIfExcludeMonthOnly()
        {
            if (input.Contains("\"y\")"))
            {
                if (input.Contains("\"md\")"))
                {
                    if (input.Contains("INT(DATEDIF("))
                    {
                        if (!input.Contains(")/7)"))
                        {
                            isError = true;
                            return;
                        }
                        if (input.Contains("MOD(DATEDIF("))
                        {
                            if (!input.Contains("),7)"))
                            {
                                isError = true;
                                return;
                            }
                            DiffIn = "Y + M + W + D";
                        }
                        else
                        {
                            DiffIn = "Y + M + W";
                        }
                    }
                    else
                    {
                        DiffIn = "Y + M + D";
                    }
                }
                else
                {
                    DiffIn = "Y + M";
                }
            }
            else
            {
                if (input.Contains("INT(DATEDIF("))
                {
                    if (!input.Contains(")/7)"))
                    {
                        isError = true;
                        return;
                    }
                    if (input.Contains("MOD(DATEDIF("))
                    {
                        if (!input.Contains("),7)"))
                        {
                            isError = true;
                            return;
                        }
                        DiffIn = "M + W + D";
                    }
                    else
                    {
                        DiffIn = "M + W";
                    }
                }
                else
                {
                    DiffIn = "M + D";
                }
            }
        }

        /// <summary>
        /// Used when a "y" unit is present. A "ym" unit adds months and "yd" adds weeks or days
        /// without months. INT(DATEDIF(...)/7) marks a weeks part, and MOD(DATEDIF(...),7) a days
        /// remainder. For example, "ym" with both fragments gives Y + M + W + D, and "ym" with
        /// neither gives Y + M + D if "md" is present, else Y + M.
        /// </summary>
        private static void getStateWithYears()
        {
            if (input.Contains("\"ym\")"))
            {
                if (input.Contains("INT(DATEDIF("))
                {
                    if (!input.Contains(")/7)"))
                    {
                        isError = true;
                        return;
                    }
                    if (input.Contains("MOD(DATEDIF("))
                    {
                        if (!input.Contains("),7)"))
                        {
                            isError = true;
                            return;
                        }
                        DiffIn = "Y + M + W + D";
                    }
                    else
                    {
                        DiffIn = "Y + M + W";
                    }
                }
                else
                {
                    DiffIn = input.Contains("\"md\")") ? "Y + M + D" : "Y + M";
                }
            }
            else if (input.Contains("\"yd\")"))
            {
                if (input.Contains("INT(DATEDIF("))
                {
                    if (!input.Contains(")/7)"))
                    {
                        isError = true;
                        return;
                    }
                    if (input.Contains("MOD(DATEDIF("))
                    {
                        if (!input.Contains("),7)"))
                        {
                            isError = true;
                            return;
                        }
                        DiffIn = "Y + W + D";
                    }
                    else
                    {
                        DiffIn = "Y + W";
                    }
                }
                else
                {
                    DiffIn = "Y + D";
                }
            }
            else
            {
                DiffIn = "Y";
            }
        }

        /// <summary>
        /// Used when a "m" unit is present and "y" is not. "md" adds weeks or days to months.
        /// Otherwise the result is months only.
        /// </summary>
        private static void getStateWithMonths()
        {
            if (input.Contains("\"md\")"))
            {
                if (input.Contains("INT(DATEDIF("))
                {
                    if (!input.Contains(")/7)"))
                    {
                        isError = true;
                        return;
                    }
                    if (input.Contains("MOD(DATEDIF("))
                    {
                        if (!input.Contains("),7)"))
                        {
                            isError = true;
                            return;
                        }
                        DiffIn = "M + W + D";
                    }
                    else
                    {
                        DiffIn = "M + W";
                    }
                }
                else
                {
                    DiffIn = "M + D";
                }
            }
            else
            {
                DiffIn = "M";
            }
        }

        /// <summary>
        /// Used when neither "y" nor "m" units occur. The INT and MOD week fragments choose between
        /// W + D, W and D.
        /// </summary>
        private static void getStateWithDays()
        {
            if (input.Contains("INT(DATEDIF("))
            {
                if (!input.Contains(")/7)"))
                {
                    isError = true;
                    return;
                }
                if (input.Contains("MOD(DATEDIF("))
                {
                    if (!input.Contains("),7)"))
                    {
                        isError = true;
                        return;
                    }
                    DiffIn = "W + D";
                }
                else
                {
                    DiffIn = "W";
                }
            }
            else
            {
                DiffIn = "D";
            }
        }

        /// <summary>
        /// Dispatches on the unit codes. The quote before y or m means "ym", "yd" and "md" never
        /// match these two tests. An exception in any branch sets isError.
        /// </summary>
        private static void getDiffInState()
        {
            try
            {
                if (input.Contains("\"y\")"))
                {
                    getStateWithYears();
                }
                else if (input.Contains("\"m\")"))
                {
                    getStateWithMonths();
                }
                else
                {
                    getStateWithDays();
                }
            }
            catch
            {
                isError = true;
            }
            return;
        }

        private static void getExcludeYMState()
        {
            // The combined constant is tested first, so a formula matching it sets both flags,
            // whichever single constants it also contains.
            if (input.Contains("=" + Consts.ExcludeYM))
            {
                ExcludeYearsCheck = true;
                ExcludeMonthCheck = true;
            }
            else if (input.Contains("=" + Consts.ExcludeYears))
            {
                ExcludeYearsCheck = true;
                ExcludeMonthCheck = false;
            }
            else if (input.Contains("=" + Consts.ExcludeMonths))
            {
                ExcludeYearsCheck = false;
                ExcludeMonthCheck = true;
            }
            else
            {
                ExcludeYearsCheck = false;
                ExcludeMonthCheck = false;
            }
        }

        /// <summary>
        /// Any localised singular or plural label for years, months, weeks or days in the formula
        /// means text labels are on.
        /// </summary>
        private static bool getDiffAddTextLabelState()
        {
            return
                input.Contains(ui.dateDiffParamYearMany) ||
                input.Contains(ui.dateDiffParamYearOne) ||
                input.Contains(ui.dateDiffParamMonthMany) ||
                input.Contains(ui.dateDiffParamMonthOne) ||
                input.Contains(ui.dateDiffParamWeekMany) ||
                input.Contains(ui.dateDiffParamWeekOne) ||
                input.Contains(ui.dateDiffParamDayMany) ||
                input.Contains(ui.dateDiffParamDayOne);
        }

        private static bool getCommonPluralLabelsState()
        {
            // The literal (s) suffix marks shared singular/plural labels.
            return input.Contains("(s)");
        }

        /// <summary>
        /// Shared by every parse. Its AllowDates option is set at each entry point, and
        /// isValidParam reads range values through it.
        /// </summary>
        private static SelectRangeControllerItem item = new SelectRangeControllerItem();
    }
}
