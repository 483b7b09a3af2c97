/*
 * Replaces each match of a find string in a cell value with its paired replacement text. Matches
 * are sorted, filtered with PositionComparerByIntersection and ordered by descending start, and
 * ChangedCellsCount rises once per value with any match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.SubstringOperations
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class OperationReplaceSubstrings : OperationCommon
    {
        List<Position> indexes = new List<Position>();

        public OperationReplaceSubstrings(ExecutionContext context) : base(context) { }

        public override string ProcessValue(string value)
        {
            string retVal = value;

            var indexes = new List<Position>();
            for (int i = 0; i < context.replaceOrAddstrings.Count; i++)
            {
                var idxs = Utils.AllIndexesOf(value, context.findSubstrings[i], string.Empty, context.CaseSensitive, context.ReplaceWholeWordsOnly, context.replaceOrAddstrings[i]);
                if (idxs.Count > 0)
                {
                    indexes.AddRange(idxs);
                }
            }
            indexes.Sort();
            this.indexes = indexes.Distinct(new PositionComparerByIntersection()).OrderByDescending(x => x.index).ToList();

            for (int i = 0; i < this.indexes.Count; i++)
            {
                // Working from the back keeps earlier indexes valid: replacing X with "YY" in
                // "aXbX" handles index 3 first, giving "aXbYY", then index 1, giving "aYYbYY".
                retVal = retVal.Remove(this.indexes[i].index, this.indexes[i].length);
                retVal = retVal.Insert(this.indexes[i].index, this.indexes[i].replace);
            }

            if (this.indexes.Count > 0)
            {
                context.ChangedCellsCount++;
            }

            return retVal;
        }
    }
}
