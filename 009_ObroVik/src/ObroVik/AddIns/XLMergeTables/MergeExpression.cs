/*
 * Forms a singly linked chain of master/lookup column pairs. Exec and Exec2 walk the chain,
 * calling the action on each pair until it returns true. Exec passes column IDs, with -1 for an
 * absent master, and needs every Lookup to be set. Count visits the whole chain by always
 * returning false.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeExpression
    {
        internal MergeDataColumn Master
        {
            get;
            private set;
        }

        internal MergeDataColumn Lookup
        {
            get;
            private set;
        }

        internal MergeExpression Next
        {
            get;
            set;
        }

        internal MergeExpression(MergeDataColumn mColumn, MergeDataColumn lColumn)
        {
            Master = mColumn;
            Lookup = lColumn;
            Next = null;
        }

        internal int Count()
        {
            int result = 0;
            Exec(delegate(int a, int b)
            {
                result++;
                return false;
            });
            return result;
        }

        internal void Exec(Func<int, int, bool> action)
        {
            // The walk is recursive, so stack depth equals the chain length.
            if (!action(Master != null ? Master.ID : -1, Lookup.ID) && Next != null)
            {
                Next.Exec(action);
            }
        }

        internal void Exec2(Func<MergeDataColumn, MergeDataColumn, bool> action)
        {
            if (!action(Master, Lookup) && Next != null)
            {
                Next.Exec2(action);
            }
        }
    }
}
