/*
 * Adds each configured add-string to a cell value at a chosen place relative to matches of its
 * paired find string. ProcessValue gathers the matches of every find string and sorts them. It
 * drops entries that PositionComparerByIntersection treats as equal and orders the rest by
 * descending start index. It then inserts text before or after each match, or at the start or end
 * of the value. It raises the shared ChangedCellsCount by one when any match was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.SubstringOperations
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class OperationAddSubstrings : OperationCommon
    {
        /// <summary>
        /// Keeps the filtered, descending match list from the latest ProcessValue call.
        /// </summary>
        List<Position> indexes = new List<Position>();

        public OperationAddSubstrings(ExecutionContext context) : base(context) { }

        public override string ProcessValue(string value)
        {
            string retVal = value;

            var indexes = new List<Position>();
            // Loops replaceOrAddstrings.Count times and indexes findSubstrings with the same i, so
            // findSubstrings needs at least that many entries.
            for (int i = 0; i < context.replaceOrAddstrings.Count; i++)
            {
                var idxs = Utils.AllIndexesOf(value, context.findSubstrings[i], string.Empty, context.CaseSensitive, context.ReplaceWholeWordsOnly, context.replaceOrAddstrings[i]);
                if (idxs.Count > 0)
                {
                    indexes.AddRange(idxs);
                }
            }
            indexes.Sort();
            // Descending start order means each insert shifts only text after the positions still
            // to be handled.
            this.indexes = indexes.Distinct(new PositionComparerByIntersection()).OrderByDescending(x => x.index).ToList();
            var addedAtEdges = new HashSet<string>();
            for (int i = 0; i < this.indexes.Count; i++)
            {
                switch (context.addPlace)
                {
                    case AddPlace.Before:
                        retVal = retVal.Insert(this.indexes[i].index, this.indexes[i].replace);
                        break;
                    case AddPlace.After:
                        retVal = retVal.Insert(this.indexes[i].index + this.indexes[i].length, this.indexes[i].replace);
                        break;
                    case AddPlace.AtTheBeginning:
                        // The start and end placements insert each find string's text once per
                        // cell, however many times it matches.
                        if (addedAtEdges.Add(this.indexes[i].value))
                            retVal = retVal.Insert(0, this.indexes[i].replace);
                        break;
                    case AddPlace.AtTheEnd:
                        if (addedAtEdges.Add(this.indexes[i].value))
                            retVal = retVal.Insert(retVal.Length, this.indexes[i].replace);
                        break;
                }
            }

            if (this.indexes.Count > 0)
            {
                context.ChangedCellsCount++;
            }

            return retVal;
        }
    }
}
