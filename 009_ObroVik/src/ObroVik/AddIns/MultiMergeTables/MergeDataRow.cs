/*
 * A row of a merge table, identified by its row ID and a sort key computed once at construction.
 * JoinID links the row to a master row, with -1 meaning unjoined. State tracks whether the row is
 * duplicated or joined, and Next collects further rows linked to this one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.AddIns.MultiMergeTables {
    [ComVisible(false)]
    internal class MergeDataRow {
        /// <summary>
        /// Stays null until the first AddNext, so callers reading Next must allow for null.
        /// </summary>
        private List<MergeDataRow> next;

        #region Internal properties
        internal string Key {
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
        internal DataRowState State {
            get;
            set;
        }
        internal List<MergeDataRow> Next
        {
            get
            {
                return next;
            }
        }
        #endregion
        internal MergeDataRow(int id, Func<string> getIKey) {
            ID = id;
            JoinID = -1;
            // The key is computed once here; later changes to the underlying cells do not update
            // it.
            Key = getIKey();
        }

        internal void AddNext(MergeDataRow linkRow)
        {
            if (next == null)
                next = new List<MergeDataRow>();

            next.Add(linkRow);
        }
    }
}
