/*
 * Combines the values of a group of cells into one result, either by joining their texts with a
 * delimiter text or by computing an aggregate such as a sum, average or standard deviation.
 * ApplyDelimiter picks the path from Function: NONE joins strings, and any other value turns the
 * cells into doubles first. Aggregate errors come back as an ErrorWrapper built by CVErr. Find,
 * Equals and ToString let a delimiter be searched, matched against a plain string and shown in
 * lists by its DisplayValue.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    /// <summary>
    /// delemiter for combaine of values
    /// </summary>
    [ComVisible(false)]
    public partial class ValueDelimiter
    {
        private string processCellText = string.Empty;

        /// <summary>
        /// json constructor
        /// </summary>
        /// <param name="delimiterText">value delimiter</param>
        /// <param name="delimiterDisplayValue"></param>
        /// <param name="orderIndex"></param>
        public ValueDelimiter(string delimiterText, string delimiterDisplayValue, int orderIndex, bool isUserDefined = false, AggregateFunction fun = AggregateFunction.NONE, bool isAgregateFunction = false)
        {
            // Function alone decides IsAgregateFunction, so passing any value other than NONE
            // makes this delimiter aggregate instead of joining text.
            Function = fun;
            DisplayValue = delimiterDisplayValue;
            ProcessCellText = delimiterText;
            OrderIndex = orderIndex;
            IsUserDefinedDelimiter = isUserDefined;

        }


        /// <summary>
        /// return text value of processed cell
        /// if delimiter is simple text.
        /// or value of simple operation 
        /// if delimiter is formula
        /// </summary>
        [JsonProperty("text value", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ProcessCellText { get; private set; }

        /// <summary>
        /// JsonIgnore keeps this display-only value out of the JSON form; ProcessCellText and
        /// Function are the persisted fields.
        /// </summary>
        [JsonIgnore]
        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }

        [JsonIgnore]
        [JsonProperty("OrderIndex")]
        public int OrderIndex { get; set; }

        [JsonIgnore]
        [JsonProperty("IsUserDefinedDelimiter")]
        public bool IsUserDefinedDelimiter { get; set; }

        /// <summary>
        /// true if delimiter is aggregate function
        /// </summary>
        [JsonIgnore]
        [JsonProperty("IsAgregateFunctionDelimiter")]
        public bool IsAgregateFunction
        {
            get { return Function != AggregateFunction.NONE; }
        }

        /// <summary>
        /// aggregate function of delimiter
        /// </summary>
        [DefaultValue(AggregateFunction.NONE)]
        [JsonProperty("function", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AggregateFunction Function { get; set; }

        /// <summary>
        /// combine values of current process area and return result as 
        /// text or value of aggregate function
        /// </summary>
        /// <param name="values"></param>
        /// <param name="uniqueOnly"></param>
        /// <param name="skipEmpty"></param>
        /// <returns></returns>
        public object ApplyDelimiter(List<object> values, bool uniqueOnly, bool skipEmpty)
        {
            // Null or empty input gives null for both joining and aggregate delimiters.
            if (values == null || values.Count <= 0)
            {
                return null;
            }
            IEnumerable<string> _values = null;
            // Builds the string view of the cells lazily and caches it in _values, so the query is
            // only set up when text joining or COUNTA needs it. Null cells become "" through
            // Convert.ToString, and skipEmpty drops them. uniqueOnly keeps one copy of each text
            // in first-seen order.
            var getStr = new Func<IEnumerable<string>>(() =>
            {
                if (_values == null)
                {
                    _values = values.Select(s => Convert.ToString(s)).Where(s => skipEmpty ? !string.IsNullOrEmpty(s) : true);
                    if (uniqueOnly)
                    {
                        _values = from s in _values
                                  group s by s into g
                                  select g.Key;
                    }
                }
                return _values;
            });
            object result = null;
            if (IsAgregateFunction)
            {
                var error = 0;
                var hasStrings = false;
                // Maps each cell to a double or to null; nulls are filtered out below. A null cell
                // counts as 0 unless skipEmpty is set, so for 2, null, 4 AVERAGE gives 2 without
                // skipEmpty and 3 with it. Dates become OLE Automation numbers. An int is taken as
                // an error code: it is kept in error and left out of the numbers.
                var nums = from e in values.Select(e =>
               {
                   if (e == null)
                   {
                       return skipEmpty ? (double?)(null) : 0d;
                   }
                   if (e is double)
                   {
                       return (double)e;
                   }
                   else if (e is DateTime)
                   {
                       return Convert.ToDateTime(e).ToOADate();
                   }
                   else if (!(e is DateTime || e is TimeSpan))
                   {
                       if (e is decimal)
                       {
                           return Convert.ToDouble(e);
                       }
                       else if (e is int)
                       {
                           error = Convert.ToInt32(e);
                           return (double?)(null);
                       }
                       else
                       {
                           // Only AVERAGEA counts text as 0 and booleans as 1 or 0; other
                           // functions drop them, and text sets hasStrings.
                           if (Function == AggregateFunction.AVERAGEA)
                           {
                               if (e is string)
                               {
                                   return 0d;
                               }
                               else if (e is bool)
                               {
                                   return ((bool)e ? 1d : 0d);
                               }
                           }
                           else if (e is string)
                           {
                               hasStrings = true;
                           }
                           return (double?)null;
                       }
                   }
                   return (double?)null;
               })
                              where e.HasValue
                              select e;
                // uniqueOnly keeps each distinct number once, so 3, 3, 5 sums to 8 instead of 11.
                var valuesArr = uniqueOnly ? (from d in nums
                                              group d by d.Value into v
                                              select v.Key).ToArray() : nums.Select(s => s.Value).ToArray();
                // With skipEmpty and no text cells, a group with no numbers gives null instead of
                // a zero or an error.
                if (valuesArr.Length == 0 & skipEmpty && !hasStrings)
                {
                    return null;
                }

                switch (Function)
                {
                    case AggregateFunction.AVERAGE:
                    case AggregateFunction.AVERAGEA:
                        {
                            // A pending int error code is returned as an error value before any
                            // arithmetic, and this check repeats in every case below except COUNT
                            // and COUNTA.
                            if (error != 0)
                            {
                                return CVErr(error);
                            }
                            if (valuesArr.Length == 0)
                            {
                                return CVErr((int)xlCVError.Div0);
                            }
                            result = valuesArr.Average();
                            break;
                        }
                    case AggregateFunction.COUNT:
                        {
                            result = valuesArr.Length;
                            break;
                        }
                    case AggregateFunction.COUNTA:
                        {
                            // COUNTA counts non-empty texts of all cells, numbers and text alike,
                            // taken from the string view instead of valuesArr.
                            result = getStr().Where(e => !string.IsNullOrEmpty(Convert.ToString(e))).Count();
                            break;
                        }
                    case AggregateFunction.MAX:
                        {
                            if (error != 0)
                            {
                                return CVErr(error);
                            }
                            if (valuesArr.Length == 0)
                            {
                                // MAX, MIN, PRODUCT and SUM return the text "0" for an empty set,
                                // not the number 0 and not an error.
                                return $"0";
                            }
                            result = valuesArr.Max();
                            break;
                        }
                    case AggregateFunction.MIN:
                        {
                            if (error != 0)
                            {
                                return CVErr(error);
                            }
                            if (valuesArr.Length == 0)
                            {
                                return $"0";
                            }
                            result = valuesArr.Min();
                            break;
                        }
                    case AggregateFunction.PRODUCT:
                        {
                            if (error != 0)
                            {
                                return CVErr(error);
                            }
                            if (valuesArr.Length == 0)
                            {
                                return "0";
                            }
                            result = valuesArr.Aggregate((a, b) => a * b);
                            break;
                        }
                    case AggregateFunction.STDV_P:
                        {
                            if (error != 0)
                            {
                                return CVErr(error);
                            }

                            if (valuesArr.Length == 0)
                            {
                                return CVErr((int)xlCVError.Div0);
                            }
                            // Population deviation divides by n: for 2 and 4 the mean is 3, the
                            // squared deviations average 1, and the result is 1.
                            var avg = valuesArr.Average();

                            return Math.Sqrt(valuesArr.Average(x => Math.Pow(x - avg, 2)));
                        }
                    case AggregateFunction.STDV_S:
                        {
                            if (error != 0)
                            {
                                return CVErr(error);
                            }
                            var cnt = valuesArr.Length;
                            // Sample deviation divides by n - 1, so fewer than two numbers give
                            // the Div0 error; for 2 and 4 the squared deviations sum to 2, divided
                            // by 1, giving about 1.414.
                            if (cnt <= 1)
                            {
                                return CVErr((int)xlCVError.Div0);
                            }

                            var avg = valuesArr.Average();

                            return Math.Sqrt((valuesArr.Sum(x => Math.Pow(x - avg, 2)) / (cnt - 1)));
                        }
                    case AggregateFunction.SUM:
                        {
                            if (error != 0)
                            {
                                return CVErr(error);
                            }
                            if (valuesArr.Length == 0)
                            {
                                return "0";
                            }
                            result = valuesArr.Sum();
                            break;
                        }
                    default:
                        break;
                }
            }
            else
            {
                // The join uses ProcessCellText as the separator: with ", " and skipEmpty, the
                // cells "a", null, "b" give "a, b", and without skipEmpty they give "a, , b".
                result = string.Join(ProcessCellText, getStr());
            }
            return result;
        }
        /// <summary>
        /// visible value of delemiter. for grid, unic list of delimiters, panels, etc.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Lists and panels show the delimiter by this text, which may be null if no display
            // value was given.
            return DisplayValue;
        }

        public bool Find(string text)
        {
            // Only the stored texts are lower-cased; text is searched as given, so a match depends
            // on its case.
            if (!string.IsNullOrEmpty(ProcessCellText))
            {
                if (ProcessCellText.ToLower().Contains(text))
                {
                    return true;
                }
            }
            if (!string.IsNullOrEmpty(DisplayValue))
            {
                if (DisplayValue.ToLower().Contains(text))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            // A string matches when it equals either the delimiter text or the display text, so a
            // delimiter can be found by what the user sees.
            if (obj is string)
            {
                if (ProcessCellText == obj.ToString()
                    || this.DisplayValue == obj.ToString())
                {
                    return true;
                }

            }
            // Two delimiters are equal when their delimiter texts match; DisplayValue, OrderIndex
            // and Function are not compared.
            if (obj is ValueDelimiter && this.ProcessCellText == (obj as ValueDelimiter).ProcessCellText)
            {
                return true;
            }

            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
