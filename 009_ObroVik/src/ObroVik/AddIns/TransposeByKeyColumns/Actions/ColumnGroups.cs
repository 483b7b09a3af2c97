using System.Collections.Generic;
using System.Linq;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    internal static class ColumnGroups
    {
        /// <summary>
        /// Splits the columns into runs of adjacent columns, each keyed by its first column, in
        /// column order: 2, 3, 5 gives {2: [2, 3]} and {5: [5]}.
        /// </summary>
        public static SortedDictionary<int, List<int>> GroupNear(this List<int> columns)
        {
            var groups = new SortedDictionary<int, List<int>>();
            List<int> run = null;
            foreach (int column in columns.Distinct().OrderBy(c => c))
            {
                if (run == null || run[run.Count - 1] != column - 1)
                    groups.Add(column, run = new List<int>());
                run.Add(column);
            }
            return groups;
        }
    }
}
