/*
 * Reads a date add or subtract formula back into the calculator's inputs: a start date and signed
 * amounts of years, months, weeks, days, hours, minutes and seconds. AddSubCheckLambda handles a
 * call of the add or subtract lambda with eight arguments. AddSubCheck handles a plain formula and
 * picks one of three paths: EDATE, DATE(YEAR(..),MONTH(..),DAY(..)) or, failing both,
 * HOUR/MINUTE/SECOND time terms. Each path fills shared static fields and sets isError when a
 * piece does not match, though malformed bracket nesting can still throw. On success the entry
 * point copies the fields into CalcData and sets the start date on DiffData and AgeData. All state
 * is static, so each call overwrites the previous call's results.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using ObroVik.AddIns.xlDateTimeCalculator.Localization;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    [ComVisible(false)]
    public static class AddSubParse
    {
        /// <summary>
        /// Range reader for the start date; both entry points set AllowDates on it before any range
        /// is read.
        /// </summary>
        static SelectRangeControllerItem dateitem = new SelectRangeControllerItem();
        /// <summary>
        /// Range reader for amount arguments; both entry points set AllowIntegers on it.
        /// </summary>
        static SelectRangeControllerItem paramitem = new SelectRangeControllerItem();

        /// <summary>
        /// Formula being parsed. Every scanning helper reads it rather than taking a parameter, so
        /// it must be set before any of them runs.
        /// </summary>
        private static string input { get; set; }
        /// <summary>
        /// Reset to false at the start of each check; once a step sets it, the following steps
        /// return early and the entry point returns false.
        /// </summary>
        private static bool isError { get; set; }


        /// <summary>
        /// Parsed pieces of the formula. initLocals resets them on the plain path, and an empty
        /// CellData also stands for an amount of zero.
        /// </summary>
        private static CellData startdate { get; set; }
        private static CellData years { get; set; }
        private static CellData month { get; set; }
        private static CellData weeks { get; set; }
        private static CellData days { get; set; }
        private static CellData hours { get; set; }
        private static CellData minutes { get; set; }
        private static CellData seconds { get; set; }

        /// <summary>
        /// Sign joining the start date and the amounts, "+" or "-". The plain paths read it from
        /// the formula, and dateArgsCheck and checkTime build it into their search patterns, so it
        /// must be set before they run.
        /// </summary>
        public static string Symb { get; set; }

        /// <summary>
        /// True when the DATE formula carries a weeks term ending in "*7)". dateArgsCheck then ends
        /// the day amount at that term rather than at the end of the call.
        /// </summary>
        private static bool isWeek { get; set; }
        /// <summary>
        /// Week amount text exactly as found, kept so dateArgsCheck can rebuild the weeks pattern.
        /// </summary>
        private static string tmpStrWeek { get; set; }

        public static bool UseLambdas { get; set; }

        /// <summary>
        /// Splits the text between the first "(" and the last ")" on commas outside nested
        /// parentheses and quoted text. Eight arguments are expected: start
        /// date, then years, months, weeks, days, hours, minutes and seconds. Fewer throws
        /// IndexOutOfRangeException. Validation results are ignored, so this always returns true.
        /// </summary>
        private static bool getParamLambdaDateAddSub()
        {
            // The greedy group runs from the first "(" to the last ")", so the outer lambda call
            // yields its whole argument list.
            string[] prm = Tools.SplitTopLevelArgs(Regex.Match(input, @"\((.*)\)").Groups[1].Value);
            for (int i = 0; i < prm.Length; i++) prm[i] = prm[i].Trim();

            CellData data = new CellData();
            // isValidValueParam falls back to keeping the raw text, so every amount argument
            // yields some CellData; only an unrecognised start date is left empty.
            isValidDateTimeParam(prm[0], out data);
            startdate = data;

            CellData data1 = new CellData();
            isValidValueParam(prm[1], out data1);
            years = data1;

            CellData data2 = new CellData();
            isValidValueParam(prm[2], out data2);
            month = data2;

            CellData data3 = new CellData();
            isValidValueParam(prm[3], out data3);
            weeks = data3;

            CellData data4 = new CellData();
            isValidValueParam(prm[4], out data4);
            days = data4;

            CellData data5 = new CellData();
            isValidValueParam(prm[5], out data5);
            hours = data5;

            CellData data6 = new CellData();
            isValidValueParam(prm[6], out data6);
            minutes = data6;

            CellData data7 = new CellData();
            isValidValueParam(prm[7], out data7);
            seconds = data7;

            return true;
        }

        public static bool AddSubCheckLambda(string formula)
        {
            // input is set first because getParamLambdaDateAddSub reads it instead of taking the
            // formula as a parameter.
            input = formula;
            dateitem.ValidateOptions.AllowDates = true;
            paramitem.ValidateOptions.AllowIntegers = true;
            isError = false;
            CalcData.Init();

            // initLocals is not called on this path because the lambda parser assigns all eight
            // fields itself.
            if (!getParamLambdaDateAddSub()) return false;
            if (isError) return false;

            // The operation is chosen from Parse.InputFormula, not from the formula argument. The
            // add name is tested first, so text holding both names counts as an add.
            if (Parse.InputFormula.Contains(LambdaFunction.abDateAdd.Name))
            {
                Parse.StartOperation = Parse.Operations.Add;
                Symb = "+";
            }
            else if (Parse.InputFormula.Contains(LambdaFunction.abDateSub.Name))
            {
                Parse.StartOperation = Parse.Operations.Subtract;
                Symb = "-";
            }
            else
            {
                // Neither lambda name was found: the parsed fields stay set, but nothing is copied
                // into CalcData.
                return false;
            }

            // Symb is set above from the lambda name that was found.
            CalcData.Sign = Symb;
            CalcData.Result = "0";
            CalcData.StartDate = startdate;
            DiffData.Date1 = startdate;
            AgeData.Date1 = startdate;
            CalcData.Years = years;
            CalcData.Months = month;
            CalcData.Weeks = weeks;
            CalcData.Days = days;
            CalcData.Hours = hours;
            CalcData.Minutes = minutes;
            CalcData.Seconds = seconds;
            CalcData.UseLambdas = true;

            return true;
        }

        public static bool AddSubCheck(string formula)
        {
            input = formula;
            dateitem.ValidateOptions.AllowDates = true;
            paramitem.ValidateOptions.AllowIntegers = true;
            isError = false;
            CalcData.Init();
            initLocals();

            // EDATE is tested first, so a formula containing both names is parsed as EDATE.
            if (formula.Contains(Parse.EdateFunc))
            {
                edateCheck();
            }
            else if (formula.Contains(Parse.DateFunc))
            {
                dateCheck();
            }
            else
            {
                // Any other formula is taken to be the time-only pattern; timeCheck sets isError
                // when its markers are missing.
                timeCheck();
            }

            if (isError) return false;

            // On success every path has set Symb. The EDATE path writes "+" for any months
            // argument that does not start with "-".
            Parse.StartOperation = Symb == "-" ? Parse.Operations.Subtract : Parse.Operations.Add;
            CalcData.Sign = Symb;
            CalcData.Result = "0";
            CalcData.StartDate = startdate;
            DiffData.Date1 = startdate;
            AgeData.Date1 = startdate;
            CalcData.Years = years;
            CalcData.Months = month;
            CalcData.Weeks = weeks;
            CalcData.Days = days;
            CalcData.Hours = hours;
            CalcData.Minutes = minutes;
            CalcData.Seconds = seconds;
            CalcData.UseLambdas = false;

            return true;
        }

        /// <summary>
        /// Clears every parsed field so values from an earlier call cannot leak into a formula that
        /// lacks them. For example, an EDATE formula without a time part leaves years, days and the
        /// time fields empty.
        /// </summary>
        private static void initLocals()
        {
            startdate = new CellData();
            years = new CellData();
            month = new CellData();
            weeks = new CellData();
            days = new CellData();
            hours = new CellData();
            minutes = new CellData();
            seconds = new CellData();
        }

        /// <summary>
        /// Classifies the lambda's start-date argument, trying in order: literal 0, a function
        /// call, a cell range, a DATEVALUE or TIMEVALUE call, then quoted text. Literal 0 becomes
        /// Tools.excelMinLocalDate. Unlike isValidDateParam, this also accepts a quoted literal and
        /// reports a TIMEVALUE call as DateValue.
        /// </summary>
        private static ParamType isValidDateTimeParam(string param, out CellData data)
        {
            if (param == "0")
            {
                data = new CellData(Tools.excelMinLocalDate);
                return ParamType.Int;
            }

            string val;
            CellData tmpData = new CellData();

            if (Tools.IsFunction("=" + param))
            {
                data = new CellData("=" + param);
                return ParamType.Function;
            }

            string range = string.Empty;
            if (Tools.IsRange(param, out range))
            {
                data = new CellData(true, param, Tools.ValueByRange(dateitem, range), Tools.GetAdresDataFromRange(range));
                return ParamType.Range;
            }

            // Removes one pair of wrapping brackets when the first "))" is the last two
            // characters, so (DATEVALUE(x)) becomes DATEVALUE(x).
            if (param[0] == '(' && param.IndexOf("))") == param.Length - 2)
            {
                val = param.Substring(1, param.Length - 2);
            }
            else
            {
                val = param;
            }

            if (val.Contains("DATEVALUE("))
            {
                // The lazy group takes the text inside the first bracket pair, then cuts its first
                // and last characters, the quotes, so DATEVALUE("t") yields t.
                const string matchpattern = @"\((?<val>.*?)\)";
                var reg = new Regex(matchpattern,
                    RegexOptions.Compiled | RegexOptions.Singleline);
                var matches = reg.Matches(val);
                var dateval = matches[0].Groups["val"].Value;
                data = new CellData(dateval.Substring(1, dateval.Length - 2));
                return ParamType.DateValue;
            }

            if (val.Contains("TIMEVALUE("))
            {
                const string matchpattern = @"\((?<val>.*?)\)";
                var reg = new Regex(matchpattern,
                    RegexOptions.Compiled | RegexOptions.Singleline);
                var matches = reg.Matches(val);
                var dateval = matches[0].Groups["val"].Value;
                data = new CellData(dateval.Substring(1, dateval.Length - 2));
                return ParamType.DateValue;
            }

            // A quoted literal keeps only the text between its quotes.
            if (val.Trim().Substring(0, 1) == "\"" && val.Substring(val.Trim().Length - 1, 1) == "\"")
            {
                data = new CellData(val.Trim().Substring(1, val.Length - 2));
                return ParamType.DateValue;
            }

            data = tmpData;
            return ParamType.None;
        }

        /// <summary>
        /// Classifies a lambda amount argument: a function call, a cell range read through
        /// paramitem, or otherwise the text itself with one wrapping bracket pair removed. It never
        /// returns None, so any text is accepted as an amount.
        /// </summary>
        private static ParamType isValidValueParam(string param, out CellData data)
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
                data = new CellData(true, param, Tools.ValueByRange(paramitem, range), Tools.GetAdresDataFromRange(range));
                return ParamType.Range;
            }

            string val;
            if (param[0] == '(' && param.IndexOf("))") == param.Length - 2)
            {
                val = param.Substring(1, param.Length - 2);
            }
            else
            {
                val = param;
            }

            data = new CellData(val);
            return ParamType.DateValue;
        }

        /// <summary>
        /// Parses an EDATE call at the start of input, plus an optional time part after it. Bracket
        /// counting starts at one, so the scan treats the bracket that ends the matched name as
        /// already open. The loop stops when the brackets balance, leaving startIndex one past the
        /// closing bracket; an unbalanced formula runs off the end and throws. For the argument
        /// text A1,-3, Symb becomes "-" and the month amount is 3.
        /// </summary>
        private static void edateCheck()
        {
            int paramLen = input.Trim().Length;

            int len = Parse.EdateFunc.Length;

            int brCountFirst = 1;
            int brCountSecond = 0;
            int startIndex = len;

            do
            {
                if (input[startIndex] == ')') brCountSecond++;
                if (input[startIndex] == '(') brCountFirst++;
                startIndex++;
            } while (brCountFirst != brCountSecond);

            int str_end = startIndex;

            string str = input.Substring(len, str_end - len - 1);
            int iFirst = str.IndexOf(",");
            string param2 = str.Substring(iFirst + 1).Trim();
            // The sign of the months argument becomes the sign of the whole formula, including the
            // time part; a missing sign means "+".
            if (param2[0] == '-') Symb = "-"; else Symb = "+";
            if (param2[0] == '+' || param2[0] == '-') param2 = param2.Substring(1);

            string param1 = str.Substring(0, iFirst).Trim();

            CellData data1 = new CellData();
            if (isValidDateParam(param1, out data1) == ParamType.None)
            {
                isError = true;
                return;
            }
            startdate = data1;

            CellData data2 = new CellData();
            if (isValidArgsParam(param2, out data2) == ParamType.None)
            {
                isError = true;
                return;
            }
            month = data2;

            // Text after the call means there is a time part. The one character right after the
            // closing bracket, the joining operator, is skipped.
            if (str_end != paramLen)
            {
                string time = input.Substring(str_end + 1);
                checkTime(time, param1);
            }
        }

        /// <summary>
        /// Parses DATE(YEAR(d)+y,MONTH(d)+m,DAY(d)+n) or the same with "-". It may also have a
        /// weeks term added to the day and a time part after the call. The year, month and day
        /// terms must share one date text and one sign. For
        /// DATE(YEAR(A1)+1,MONTH(A1)+2,DAY(A1)+3+2*7), the date is A1, Symb is "+" and weeks is 2;
        /// dateArgsCheck then finds years 1, months 2 and days 3.
        /// </summary>
        private static void dateCheck()
        {
            string[] param = new string[3];
            string[] symb = new string[3];
            isWeek = false;

            int len = input.IndexOf(Parse.DateFunc) + Parse.DateFunc.Length;

            int brCountFirst = 1;
            int brCountSecond = 0;
            int startIndex = len;

            do
            {
                if (input[startIndex] == ')') brCountSecond++;
                if (input[startIndex] == '(') brCountFirst++;
                startIndex++;
            } while (brCountFirst != brCountSecond);

            // str starts one character early, at the last character of Parse.DateFunc, and ends at
            // the matching closing bracket. The patterns in dateArgsCheck expect it to begin with
            // "(YEAR(".
            string str = input.Substring(len - 1, startIndex - len + 1);

            string year = "(YEAR(";
            // This local shadows the month field, which is why dateArgsCheck writes
            // AddSubParse.month.
            string month = ",MONTH(";
            string day = ",DAY(";
            string week = "*7)";

            string symbol = string.Empty;

            // getDate searches the whole input, not str, and uses the first match of each pattern.
            param[0] = getDate(year, out symbol);
            symb[0] = symbol;
            param[1] = getDate(month, out symbol);
            symb[1] = symbol;
            param[2] = getDate(day, out symbol);
            symb[2] = symbol;

            // The month and day terms must repeat the year term's date text and sign, compared
            // ignoring case; otherwise the formula is rejected.
            bool allDatesAreEqual =
                param.Skip(1).
                All(s => string.Equals(param[0], s, StringComparison.InvariantCultureIgnoreCase));

            bool allSymbolsAreEqual =
                symb.Skip(1).
                All(s => string.Equals(symb[0], s, StringComparison.InvariantCultureIgnoreCase));

            if (!allDatesAreEqual || !allSymbolsAreEqual)
            {
                isError = true;
                return;
            }

            string param_1 = param[0];

            CellData data1 = new CellData();
            if (isValidDateParam(param_1, out data1) == ParamType.None)
            {
                isError = true;
                return;
            }
            startdate = data1;

            Symb = symb[0];
            if (Symb != "+" && Symb != "-")
            {
                isError = true;
                return;
            }

            // The weeks amount sits between the sign after DAY(date) and "*7)". For
            // ,DAY(A1)+3+2*7), the slice is 3+2, and the text from its first sign onward, minus
            // that sign, is 2.
            if (str.Contains(week))
            {
                string s = day + param_1 + ")" + Symb;
                int i = str.IndexOf(s) + s.Length;
                int j = str.IndexOf(week);
                string tmpW = str.Substring(i, j - i);
                if (!tmpW.Contains(Symb))
                {
                    isError = true;
                    return;
                }
                string val = tmpW.Substring(tmpW.IndexOf(Symb));
                if (val[0].ToString() != Symb)
                {
                    isError = true;
                    return;
                }
                val = val.Substring(1);

                CellData data2 = new CellData();
                if (isValidArgsParam(val, out data2) == ParamType.None)
                {
                    isError = true;
                    return;
                }
                weeks = data2;

                isWeek = true;
                tmpStrWeek = val;
            }

            dateArgsCheck(str, param_1);

            if (isError) return;

            // When the DATE call starts at index zero, strEnd is the index right after its closing
            // bracket. One more character, the joining operator, is skipped before the time part.
            int strEnd = str.Length + Parse.DateFunc.Length - 1;
            if (input.Length > strEnd)
            {
                str = input.Substring(strEnd + 1);
                checkTime(str, param_1);
            }
        }

        /// <summary>
        /// Cuts the year, month and day amounts out of the DATE call text, using patterns built
        /// from the shared date text and Symb. Each amount lies between its own pattern and the
        /// next one. The day amount ends at the weeks pattern when isWeek is set, otherwise at the
        /// end of the call. An amount of "0" becomes an empty CellData, and an unrecognised one
        /// sets isError.
        /// </summary>
        private static void dateArgsCheck(string tmp, string date1)
        {
            string year = string.Format(@"(YEAR({0}){1}", date1, Symb);
            string month = string.Format(@",MONTH({0}){1}", date1, Symb);
            string day = string.Format(@",DAY({0}){1}", date1, Symb);
            string week = string.Format(@"{0}{1}*7)", Symb, tmpStrWeek);

            //years
            CellData data1 = getCellDataParam(tmp, year.Length, year, month);
            if (isError) return;
            years = data1;

            //month
            CellData data2 = getCellDataParam(tmp, month.Length, month, day);
            if (isError) return;
            AddSubParse.month = data2;

            //days
            CellData data3 = new CellData();
            if (isWeek) 
            {
                data3 = getCellDataParam(tmp, day.Length, day, week); 
            }
            else
            {
                int defStrStart = tmp.IndexOf(day);
                string days = tmp.Substring(defStrStart + day.Length);
                // Drops the DATE call's closing bracket, so 3) gives 3.
                days = days.Substring(0, days.Length - 1);
                if (days == "0") 
                {
                    data3 = new CellData();
                }
                else if (isValidArgsParam(days, out data3) == ParamType.None)
                {
                    isError = true;
                    return;
                }
            }
            if (isError) return;
            AddSubParse.days = data3;
        }

        /// <summary>
        /// Returns the bracketed argument after the first occurrence of param in input, and outputs
        /// the single character after its closing bracket as the sign. For "(YEAR(" in
        /// (YEAR(A1)+1,... it returns A1 with sign "+". Counting starts at one open bracket, so
        /// param must end with "(".
        /// </summary>
        private static string getDate(string param, out string symb)
        {
            symb = string.Empty;
            int len = input.IndexOf(param) + param.Length;

            int brCountFirst = 1;
            int brCountSecond = 0;
            int startIndex = len;

            do
            {
                if (input[startIndex] == ')') brCountSecond++;
                if (input[startIndex] == '(') brCountFirst++;
                startIndex++;
            } while (brCountFirst != brCountSecond);

            symb = input[startIndex].ToString();
            string resData = input.Substring(len, startIndex - len - 1);

            return resData;
        }

        /// <summary>
        /// Parses a time-only formula whose hour, minute and second terms refer to the same start
        /// date and use one sign. The six fixed markers are checked first so getDate has text to
        /// scan. The start date comes from the HOUR argument, and checkTime then reads the three
        /// amounts.
        /// </summary>
        private static void timeCheck()
        {
            string[] param = new string[3];
            string[] symb = new string[3];

            string hour = "(HOUR(";
            string hour_minute = ")/24+";

            string minute = "(MINUTE(";
            string minute_sec = ")/1440+";

            string sec = "(SECOND(";
            string sec_end = ")/86400";

            if (!input.Contains(hour) || !input.Contains(hour_minute) ||
                !input.Contains(minute) || !input.Contains(minute_sec) ||
                !input.Contains(sec) || !input.Contains(sec_end))
            {
                isError = true;
                return;
            }

            string symbol = string.Empty;

            param[0] = getDate(hour, out symbol);
            symb[0] = symbol;
            param[1] = getDate(minute, out symbol);
            symb[1] = symbol;
            param[2] = getDate(sec, out symbol);
            symb[2] = symbol;

            bool allDatesAreEqual =
                param.Skip(1).
                All(s => string.Equals(param[0], s, StringComparison.InvariantCultureIgnoreCase));

            bool allSymbolsAreEqual =
                symb.Skip(1).
                All(s => string.Equals(symb[0], s, StringComparison.InvariantCultureIgnoreCase));

            if (!allDatesAreEqual || !allSymbolsAreEqual)
            {
                isError = true;
                return;
            }

            Symb = symb[0];
            if (Symb != "+" && Symb != "-")
            {
                isError = true;
                return;
            }

            string param_6 = param[0];
            CellData data1 = new CellData();
            if (isValidDateParam(param_6, out data1) == ParamType.None)
            {
                isError = true;
                return;
            }
            startdate = data1;

            // The first character of input is dropped before the time patterns are searched.
            checkTime(input.Substring(1), param_6);
        }

        /// <summary>
        /// Reads hour, minute and second amounts from
        /// (HOUR(d)+h)/24+(MINUTE(d)+m)/1440+(SECOND(d)+s)/86400, where d is the date text and "+"
        /// before each amount is Symb. DATEVALUE in the date text is replaced by TIMEVALUE, so a
        /// start date written with DATEVALUE is looked for as TIMEVALUE in these terms. For
        /// (HOUR(A1)+5)/24+(MINUTE(A1)+30)/1440+(SECOND(A1)+0)/86400 it gives hours 5, minutes 30
        /// and an empty seconds value.
        /// </summary>
        private static void checkTime(string tmp, string date1)
        {
            string timewithouthDATEVALUE = date1;
            timewithouthDATEVALUE = timewithouthDATEVALUE.Replace("DATEVALUE", "TIMEVALUE");
            string hour = string.Format(@"(HOUR({0}){1}", timewithouthDATEVALUE, Symb);

            string hour_minute = @")/24+";

            string minute = string.Format(@"(MINUTE({0}){1}", timewithouthDATEVALUE, Symb);

            string minute_sec = @")/1440+";

            string sec = string.Format(@"(SECOND({0}){1}", timewithouthDATEVALUE, Symb);

            string sec_end = @")/86400";

            if (!tmp.Contains(hour) || !tmp.Contains(hour_minute) ||
                !tmp.Contains(minute) || !tmp.Contains(minute_sec) ||
                !tmp.Contains(sec) || !tmp.Contains(sec_end))
            {
                isError = true;
                return;
            }

            // The expression must end with the seconds term; any text after ")/86400" is rejected.
            if (tmp.IndexOf(sec_end) + sec_end.Length < tmp.Length)
            {
                isError = true;
                return;
            }

            CellData data1 = getCellDataParam(tmp, hour.Length, hour, hour_minute);
            if (isError) return;
            hours = data1;

            CellData data2 = getCellDataParam(tmp, minute.Length, minute, minute_sec);
            if (isError) return;
            AddSubParse.minutes = data2;

            CellData data3 = getCellDataParam(tmp, sec.Length, sec, sec_end);
            if (isError) return;
            AddSubParse.seconds = data3;
        }

        /// <summary>
        /// Returns the text between the first occurrence of param and the first occurrence of
        /// param1, skipping paramLen characters. "0" gives an empty CellData. An unrecognised
        /// amount sets isError and returns null, which callers never store because they check
        /// isError first.
        /// </summary>
        private static CellData getCellDataParam(string tmp, int paramLen, string param, string param1)
        {
            CellData data1 = new CellData();
            int defStrStart = tmp.IndexOf(param);
            int defStrEnd = tmp.IndexOf(param1);
            string tmp2 = tmp.Substring(defStrStart + paramLen, defStrEnd - defStrStart - paramLen);

            if (tmp2 == "0") { return new CellData(); }

            if (isValidArgsParam(tmp2, out data1) == ParamType.None)
            {
                isError = true;
                return null;
            }

            return data1;
        }

        /// <summary>
        /// Classifies a start date for the plain formula paths. Literal 0 becomes
        /// Tools.excelMinLocalDate; otherwise it tries a function call, a cell range, then a
        /// DATEVALUE or TIMEVALUE call. Anything else is None, which the callers turn into isError.
        /// </summary>
        private static ParamType isValidDateParam(string param, out CellData data)
        {
            CellData tmpData = new CellData();

            if (param == "0")
            {
                data = new CellData(Tools.excelMinLocalDate);
                return ParamType.Int;
            }

            if (Tools.IsFunction("=" + param))
            {
                data = new CellData("=" + param);
                return ParamType.Function;
            }

            string range = string.Empty;
            if (Tools.IsRange(param, out range))
            {
                // A range start date also records the range's number format in CalcData. In
                // AddSubCheck, CalcData.Init() has already run by this point.
                CalcData.StartDateFormat = Tools.GetNumberFormatFromRange(range);
                data = new CellData(true, param, Tools.ValueByRange(dateitem, range), Tools.GetAdresDataFromRange(range));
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

            if (param.Contains("TIMEVALUE("))
            {
                const string matchpattern = @"\((?<val>.*?)\)";
                var reg = new Regex(matchpattern,
                    RegexOptions.Compiled | RegexOptions.Singleline);
                var matches = reg.Matches(param);
                var dateval = matches[0].Groups["val"].Value;
                data = new CellData(dateval.Substring(1, dateval.Length - 2));

                return ParamType.TimeValue;
            }

            data = tmpData;
            return ParamType.None;
        }

        /// <summary>
        /// Classifies an amount on the plain paths as one of: a function call (tested with
        /// IsParamFunction), a cell range read through paramitem, or an integer. "0" becomes an
        /// empty CellData, the same as a missing amount. Any other text is None.
        /// </summary>
        private static ParamType isValidArgsParam(string param, out CellData data)
        {
            CellData tmpData = new CellData();

            if (Tools.IsParamFunction("=" + param))
            {
                data = new CellData("=" + param);
                return ParamType.Function;
            }

            string range = string.Empty;
            if (Tools.IsRange(param, out range))
            {
                data = new CellData(true, param, Tools.ValueByRange(paramitem, range), Tools.GetAdresDataFromRange(range));
                return ParamType.Range;
            }

            if (Tools.IsInt(param))
            {
                data = (param == "0") ? new CellData() : new CellData(param);
                return ParamType.Int;
            }

            data = tmpData;
            return ParamType.None;
        }
    }
}
