/*
 * Orders rows by Key with string.Compare, which uses the current culture and sorts null keys
 * before any non-null key.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeDataRowComparer : IComparer<MergeDataRow>
    {
        public int Compare(MergeDataRow x, MergeDataRow y)
        {
            return string.Compare(x.Key, y.Key); 
        }
    }
}
