/*
 * Describes one output block: its start column and column count, its duplicate-removal and
 * skip-empty flags, and its items in chunks shaped like SplitByUnique's result.
 */
using System.Collections.Generic;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    internal class TransposedPart
    {
        public int StartColumn;
        public int ColumnsCount;
        public bool RemoveDuplicates;
        public bool SkipEmpty;
        public List<List<SearchItem>> ItemsGroup;
    }
}
