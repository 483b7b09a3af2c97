/*
 * Orders merge rows by their keys using culture-sensitive string comparison, with a null key
 * sorting before any non-null key.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.AddIns.MultiMergeTables {
    [ComVisible(false)]
    internal class MergeDataRowComparer : IComparer<MergeDataRow> {
        public int Compare(MergeDataRow x, MergeDataRow y) {
            return string.Compare(x.Key, y.Key);
        }
    }
}
