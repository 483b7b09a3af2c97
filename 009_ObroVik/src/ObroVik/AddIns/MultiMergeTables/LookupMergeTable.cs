/*
 * Represents the lookup side of a merge. It builds a sorted search index of its unfiltered rows by
 * key, which the master table's Join queries through FindEquals, and it maps expression pairs to
 * its own columns through the lookup ID.
 */
using System;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class LookupMergeTable : MergeTable
    {
        internal override string Prefix
        {
            get { return "L"; }
        }

        internal LookupMergeTable(SheetInfo sheet) : base(sheet)
        {
            searchIndex = new FastSearch<MergeDataRow>();
        }

        /// <summary>
        /// Filtered rows are left out, so Join can never match them. Sort runs after all adds, so
        /// the index is ordered before any search.
        /// </summary>
        protected override void CreateIndex()
        {
            adxUtils.WriteLine("!!! Create index");
            foreach (var row in dataRows)
            {
                if (row.State != DataRowState.Filtered)
                    searchIndex.Add(row.Key, row);
            }
            searchIndex.Sort();
        }

        internal override void ToggleFilter(bool expand = false)
        {
            if (autoFilter != null)
            {
                adxUtils.WriteLine(String.Format("!!! Before {0}.ToggleFilter: {1}", ToString(), expand.ToString()));
                autoFilter.InitFilter();
                adxUtils.WriteLine(String.Format("!!! After  {0}.ToggleFilter: {1}", ToString(), expand.ToString()));
            }
        }

        public override string ToString()
        {
            return "Lookup Table";
        }

        /// <summary>
        /// Only the lookup half of each pair is used, as a 1-based column number: lookupID 2 gives
        /// columns[1]. IDs above the column count are skipped.
        /// </summary>
        internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
            if (exp != null)
            {
                exp.Exec((masterID, lookupID) =>
                {
                    if (lookupID <= columns.Count)
                    {
                        var col = columns[lookupID - 1];
                        action(col);
                    }
                    return false;
                });
            }
        }
    }
}
