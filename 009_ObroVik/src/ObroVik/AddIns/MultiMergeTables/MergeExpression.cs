/*
 * A singly linked chain of master and lookup column pairs that make up a composite match. Exec and
 * Exec2 walk the chain recursively and stop as soon as the callback returns true. Count visits
 * every link by always returning false.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.AddIns.MultiMergeTables {
    [ComVisible(false)]
    internal class MergeExpression {
        #region internal properties
        internal MergeDataColumn Master { get; private set; }
        internal MergeDataColumn Lookup { get; private set; }
        internal MergeExpression Next { get; set; }
        #endregion
        internal MergeExpression(MergeDataColumn mColumn, MergeDataColumn lColumn) {
            Master = mColumn;
            Lookup = lColumn;
            Next = null;
        }
        internal int Count() {
            int result = 0;
            Exec((a, b) => { result++; return false; });
            return result;
        }
        internal void Exec(Func<int, int, bool> action) {
            // A missing master column is passed as ID -1; the lookup column must be set.
            if (!action(Master != null ? Master.ID : -1, Lookup.ID)) {
                if (Next != null)
                    Next.Exec(action);
            }
        }
        internal void Exec2(Func<MergeDataColumn, MergeDataColumn, bool> action) {
            if (!action(Master, Lookup)) {
                if (Next != null)
                    Next.Exec2(action);
            }
        }
    }
}
