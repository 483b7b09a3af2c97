/*
 * Deletes matches of the configured find strings from a cell value. With delimiters on, matches
 * are gathered for each configured delimiter, plus a last match that ends the value; otherwise
 * they are found without a delimiter. The matches are sorted, filtered with
 * PositionComparerByIntersection and removed from the highest start index down. ChangedCellsCount
 * rises once per changed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.SubstringOperations
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class OperationRemoveSubstrings : OperationCommon
    {
        public OperationRemoveSubstrings(ExecutionContext context) : base(context) { }

        public override string ProcessValue(string value)
        {
            var listWithoutDuplicates = new List<Position>();
            string retVal = value;

            var indexes = new List<Position>();
            for (int i = 0; i < context.replaceOrAddstrings.Count; i++)
            {
                if (context.WithDelimeters)
                {
                    foreach (var delimiter in context.Delimiters)
                    {
                        var idxs = Utils.AllIndexesOf(value, context.findSubstrings[i], delimiter, context.CaseSensitive, context.ReplaceWholeWordsOnly, "");
                        if (idxs.Count > 0)
                        {
                            indexes.AddRange(idxs);
                        }
                    }

                    // The end-of-value match is searched with an empty delimiter and accepted only
                    // when it runs up to value.Length.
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
            listWithoutDuplicates = indexes.Distinct(new PositionComparerByIntersection()).OrderByDescending(x => x.index).ToList();

            for (int k = 0; k < listWithoutDuplicates.Count; k++)
            {
                // Removal length adds the match's delimiter length so the separator goes too: a
                // match at 2 of "a,b,c" with length 1 and delimiter "," removes two characters,
                // giving "a,c".
                retVal = retVal.Remove(listWithoutDuplicates[k].index, listWithoutDuplicates[k].length + listWithoutDuplicates[k].delimiter.Length);
            }

            if (listWithoutDuplicates.Count > 0)
            {
                context.ChangedCellsCount++;
            }

            return retVal;
        }
    }
}
