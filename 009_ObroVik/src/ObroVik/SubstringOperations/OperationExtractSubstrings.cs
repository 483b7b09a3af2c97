/*
 * Pulls the matched parts out of a cell value and joins them with context.Delimeter, returning an
 * empty string when nothing matches. With delimiters on, it collects matches found with each
 * configured delimiter, plus a final match that ends exactly at the value's end. Otherwise it
 * searches without a delimiter. ChangedCellsCount rises by one for a value with any match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.SubstringOperations
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class OperationExtractSubstrings : OperationCommon
    {
        List<Position> indexes = new List<Position>();

        public OperationExtractSubstrings(ExecutionContext context) : base(context) { }

        public override string ProcessValue(string value)
        {
            string result = string.Empty;
            var indexes = new List<Position>();

            for (int i = 0; i < context.replaceOrAddstrings.Count; i++)
            {
                if (context.WithDelimeters)
                {
                    foreach (var delimeter in context.Delimiters)
                    {
                        List<Position> idxs = Utils.AllIndexesOf(value, context.findSubstrings[i], delimeter, context.CaseSensitive, context.ReplaceWholeWordsOnly, "");
                        if (idxs.Count >= 0)
                        {
                            indexes.AddRange(idxs);
                        }
                    }

                    // A match that ends the value has no delimiter after it, so it is looked up
                    // separately and kept only if it reaches value.Length.
                    var idx = Utils.LastIndexOf(value, context.findSubstrings[i], string.Empty, context.CaseSensitive, "");
                    if (idx != null && idx.index + idx.length == value.Length)
                    {
                        indexes.Add(idx);
                    }
                }
                else
                {
                    var idxs = Utils.AllIndexesOf(value, context.findSubstrings[i], string.Empty, context.CaseSensitive, context.ReplaceWholeWordsOnly, "");
                    if (idxs.Count > 0)
                    {
                        indexes.AddRange(idxs);
                    }
                }
            }

            indexes.Sort();
            this.indexes = indexes.Distinct(new PositionComparerByIntersection()).OrderByDescending(x => x.index).ToList();

            for (int i = 0; i < this.indexes.Count; i++)
            {
                // Prepending while walking descending positions leaves pieces in ascending order:
                // matches "ab" at 0 and "cd" at 5 with ";" give "cd", then "ab;cd".
                result = value.Substring(this.indexes[i].index, this.indexes[i].length) + (i > 0 ? context.Delimeter : string.Empty) + result;
            }

            if (this.indexes.Count > 0)
            {
                context.ChangedCellsCount++;
            }

            return result;
        }
    }
}
