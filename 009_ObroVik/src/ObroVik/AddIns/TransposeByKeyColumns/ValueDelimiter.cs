/*
 * Describes one way of combining the cell values merged into a row: either joining their text with
 * a separator, or computing an aggregate such as SUM or AVERAGE over their numbers. ApplyDelimiter
 * takes the collected values plus the unique-only and skip-empty options. It returns a joined
 * string, a number, the string "0", null for an empty result, or an Excel error value built by
 * CVErr. ParseDelimiters maps a display value back to an entry of Consts.ValueDelimiters, or to a
 * new user-defined text delimiter, using the Replace helpers for the visible space and new-line
 * symbols.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObroVik.AddIns.Templates.Localization;
using _TalraRen.Localization;
using ui = ObroVik.AddIns.Templates.Localization.ui;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    internal class ValueDelimiter
    {
        /// <summary>
        /// The separator used by string.Join for text delimiters; for aggregates it holds a formula
        /// pattern that ApplyDelimiter does not read.
        /// </summary>
        public string ProcessCellText { get; private set; }

        // The DisplayValue here is supposed to be stored and represnted in controls in ui.
        public string DisplayValue { get; private set; }

        // We need the index to know in what sequence delimiters should be appended to each other.
        public int OrderIndex { get; private set; }

        public bool IsUserDefined { get; set; }
        public bool IsAggregateFunction { get; set; }

        public AggregateFunction func { get; set; }

        public ValueDelimiter(
          string delimiterText, string delimiterDisplayValue, int orderIndex,
          bool isUserDefined = false, AggregateFunction fun = AggregateFunction.NONE, bool isAgregateFunction=false)
        {
            this.func = fun;
            this.DisplayValue = delimiterDisplayValue;
            this.ProcessCellText = delimiterText;
            this.OrderIndex = orderIndex;
            this.IsUserDefined = isUserDefined;
            this.IsAggregateFunction = isAgregateFunction;
        }

        public object ApplyDelimiter(List<object> values, bool uniqueOnly, bool skipEmpty)
        {
            if (values == null || values.Count < 1) return null;
            // Builds the text view on demand: each value becomes a string (null becomes empty),
            // empties are dropped when skipEmpty is set, and uniqueOnly keeps the first of each
            // equal string in order. Example with separator ";": ["a", null, "a", "b"] gives
            // "a;;a;b", or "a;b" with both options on.
            var enumeratedValues = new Func<IEnumerable<string>>(() =>
            {
                IEnumerable<string> _values = values.Select(s => Convert.ToString(s)).Where((s) => skipEmpty ? !string.IsNullOrEmpty(s) : true);
                if (uniqueOnly)
                {
                    _values = _values.GroupBy(s => s).Select(g => g.Key);
                }
                return _values;
            });

            object result = null;

            if (this.IsAggregateFunction)
            {
                int error = 0;
                bool hasStrings = false;
                // Maps each value to a number or null: null to 0 unless skipEmpty, doubles as they
                // are, dates as OLE Automation dates, decimals converted, and for AVERAGEA text as
                // 0 and booleans as 1 or 0. Ints are taken as Excel error codes, stored in error
                // (the last one read wins) and dropped; any other text only sets hasStrings.
                var difValues = values.Select<object, double?>(e =>
                {
                    if (e is null)
                    {
                        if (skipEmpty) return null;
                        return 0;
                    }

                    if (e is double)
                        return (double)e;

                    if (e is DateTime)
                        return Convert.ToDateTime(e).ToOADate();

                    if (e is Decimal)
                        return Convert.ToDouble(e);

                    if (e is int)
                    {
                        error = Convert.ToInt32(e);
                        return null;
                    }

                    if (func == AggregateFunction.AVERAGEA)
                    {
                        if (e is string)
                            return 0;

                        if (e is bool)
                            return ((bool)e) ? 1 : 0;
                    }
                    else
                    {
                        if (e is string)
                        {
                            hasStrings = true;
                        }
                    }

                    return null;
                }).Where(d => d != null);

                // ToArray runs the lazy Select above, so error and hasStrings are set only from
                // here on; checks that read them must stay after this line.
                var arr = uniqueOnly ? difValues.GroupBy(d => d.Value).Select(v => v.Key).ToArray() : difValues.Select(s => (double)s).ToArray();

                //Skip empty option
                if (arr.Length == 0 && skipEmpty && !hasStrings)
                {
                    return null;
                }

                switch (func)
                {
                    case AggregateFunction.AVERAGE:
                    case AggregateFunction.AVERAGEA:
                        // A collected error code wins over any result; with no numbers, AVERAGE
                        // gives #DIV/0 while MAX, MIN, PRODUCT and SUM give the string "0".
                        if (error != 0)
                        {
                            return CVErr(error);
                        }

                        if (arr.Length == 0)
                        {
                            return CVErr((int)xlCVError.Div0);
                        }

                        result = arr.Average();
                        break;
                    case AggregateFunction.COUNT:
                        result = arr.Count();
                        break;
                    case AggregateFunction.COUNTA:
                        // COUNTA counts the non-empty strings of the text view, so text and
                        // error-code ints count too: [1.0, "x", null] gives 2.
                        result = enumeratedValues().Where(e => !string.IsNullOrEmpty(Convert.ToString(e))).Count();
                        break;
                    case AggregateFunction.MAX:
                        if (error != 0)
                        {
                            return CVErr(error);
                        }

                        if (arr.Length == 0)
                        {
                            return "0";
                        }

                        result = arr.Max();
                        break;
                    case AggregateFunction.MIN:
                        if (error != 0)
                        {
                            return CVErr(error);
                        }

                        if (arr.Length == 0)
                        {
                            return "0";
                        }

                        result = arr.Min();
                        break;
                    case AggregateFunction.PRODUCT:
                        if (error != 0)
                        {
                            return CVErr(error);
                        }

                        if (arr.Length == 0)
                        {
                            return "0";
                        }

                        result = arr.Aggregate((a, b) => a * b);
                        break;
                    case AggregateFunction.STDV_P:
                        if (error != 0)
                        {
                            return CVErr(error);
                        }

                        if (arr.Length == 0)
                        {
                            return CVErr((int)xlCVError.Div0);
                        }

                        // Population deviation divides by n: [2, 4] has mean 3 and squared
                        // deviations 1 and 1, so the result is 1. It returns here rather than
                        // through result.
                        double avg = arr.Average();
                        return Math.Sqrt(arr.Average(x => Math.Pow(x - avg, 2)));
                    case AggregateFunction.STDV_S:
                        if (error != 0)
                        {
                            return CVErr(error);
                        }

                        // Sample deviation divides by n - 1, so fewer than two numbers give
                        // #DIV/0; [2, 4] gives the square root of 2, about 1.414.
                        var cnt = arr.Count();
                        if (cnt <= 1)
                        {
                            return CVErr((int)xlCVError.Div0);
                        }

                        double avgp = arr.Average();
                        return Math.Sqrt(arr.Sum(x => Math.Pow(x - avgp, 2)) / (cnt - 1));
                    case AggregateFunction.SUM:
                        if (error != 0)
                        {
                            return CVErr(error);
                        }

                        if (arr.Length == 0)
                        {
                            return "0";
                        }

                        result = arr.Sum();
                        break;
                }
            }
            else
            {
                result = string.Join(this.ProcessCellText, enumeratedValues());
            }

            return result;
        }

        public override string ToString()
        {
            return this.DisplayValue;
        }

        /// <summary>
        /// Substring match against either text; only this side is lowered, so text must already be
        /// lower case to match without regard to case.
        /// </summary>
        public bool Find(string text)
        {
            if (!string.IsNullOrEmpty(ProcessCellText) && ProcessCellText.ToLower().Contains(text)) return true;
            if (!string.IsNullOrEmpty(DisplayValue) && DisplayValue.ToLower().Contains(text)) return true;
            return false;
        }

        /// <summary>
        /// A string equals this delimiter when it matches either its text or its display value;
        /// another delimiter equals it when the text alone matches, whatever its display value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is string)
            {
                if (this.ProcessCellText == obj.ToString() || this.DisplayValue == obj.ToString()) return true;
            }
            if (obj is ValueDelimiter && this.ProcessCellText == ((ValueDelimiter)obj).ProcessCellText) return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Let's try to find the corresponodig ValueDelimiter in collection
        // or create the new one for user-defined values.
        // The user-defined values will be alwyas interpreted as text, so no need to add delimiters
        // to DisplayValue for them.
        public static ValueDelimiter ParseDelimiters(String delimiterDisplayValue, bool isUserDelimiter = false)
        {
            // Only predefined entries are searched, by exact display value; anything else becomes
            // a user-defined delimiter with OrderIndex 0 whose text has the display symbols
            // replaced by real characters.
            foreach (var d in Consts.ValueDelimiters)
            {
                if (d.DisplayValue == delimiterDisplayValue)
                {
                    return d;
                }
            }

            return new ValueDelimiter(ReplaceSpecificDisplaySymbolsToText(delimiterDisplayValue), delimiterDisplayValue, 0, true);
        }

        public static string ReplaceSpecificDisplaySymbolsToText(string delimiterDisplayValue)
        {
            return delimiterDisplayValue.Replace(ui.SymbolSpace, " ").Replace(ui.SymbolNewLine, "\n");
        }

        public static string ReplaceSpecificTextSymbolsToDisplay(string delimiterTextValue)
        {
            return delimiterTextValue.Replace(" ", ui.SymbolSpace).Replace("\n", ui.SymbolNewLine);
        }

        enum xlCVError
        {
            Div0 = 2007,
            NA = 2042,
            Name = 2029,
            Null = 2000,
            Num = 2036,
            Ref = 2023,
            Value = 2015
        }

        /// <summary>
        /// Combines the code with 0x800A0000 by bitwise OR and wraps it in ErrorWrapper, which COM
        /// interop passes to Excel as an error value rather than a number.
        /// </summary>
        private static object CVErr(int xlError)
        {
            return new System.Runtime.InteropServices.ErrorWrapper(unchecked((int)0x800A0000) | xlError);
        }
    }
}
