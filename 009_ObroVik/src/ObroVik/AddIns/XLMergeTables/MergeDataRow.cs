/*
 * Represents one table row by its ID and a key string that is computed once at construction from
 * the supplied delegate. JoinID starts at -1 until the row is joined, and Next collects rows
 * linked to this one, with the list created on the first AddNext.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeDataRow
    {
        private List<MergeDataRow> next;

        internal string Key
        {
            get;
            set;
        }

        internal DataRowState State
        {
            get;
            set;
        }

        internal int ID
        {
            get;
            private set;
        }

        internal int JoinID
        {
            get;
            set;
        }

        internal List<MergeDataRow> Next
        {
            get { return next; }
        }

        internal MergeDataRow(int id, Func<string> getIKey)
        {
            ID = id;
            JoinID = -1;
            // getIKey is invoked only here, so later key changes must go through the Key setter.
            Key = getIKey();
        }

        internal void AddNext(MergeDataRow linkRow)
        {
            if (next == null)
            {
                next = new List<MergeDataRow>();
            }
            next.Add(linkRow);
        }
    }
}
