/*
 * Holds the column names of an xlRange as items with a key-column flag, a same-column flag and a
 * position index. Adding through either Add overload numbers the item from 1 by the list count
 * after insertion, so the first column gets 1 and the third gets 3. Lookup by name is
 * case-insensitive, while IndexOf, Contains and Remove compare items by reference. KeyColumns is a
 * separate public list that only Clear touches here.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions {
    /// <summary>
    /// ToString returns the column name, so the item shows as that name wherever it is converted to
    /// text.
    /// </summary>
    internal sealed class xlColumnListItem {
        private string columnName;
        private bool hasSameColumn;
        private bool isKeyColumn;
        /// <summary>
        /// Stays -1 until the item is added through Add; Insert and the int indexer setter leave it
        /// unchanged, so it can then differ from the item's position.
        /// </summary>
        private int columnIndex = -1;

        public xlColumnListItem(string AColumnName) {
            ColumnName = AColumnName;
        }

        public string ColumnName {
            get { return columnName; }
            set { columnName = value; }
        }

        public bool IsKeyColumn {
            get { return isKeyColumn; }
            set { isKeyColumn = value; }
        }

        public bool HasSameColumn {
            get { return hasSameColumn; }
            set { hasSameColumn = value; }
        }


        public int ColumnIndex {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        public override string ToString() {
            return ColumnName;
        }
    }

    internal sealed class xlColumnList : IList<xlColumnListItem> {
        private readonly List<xlColumnListItem> list;
        public readonly List<xlColumnListItem> KeyColumns;
        private xlRange parent;

        public xlColumnList(xlRange AParent) {
            parent = AParent;
            list = new List<xlColumnListItem>();
            KeyColumns = new List<xlColumnListItem>();
        }

        public xlRange Parent {
            get { return parent; }
        }

        /// <summary>
        /// Returns the first item whose name matches under the current culture ignoring case, or
        /// null when none matches.
        /// </summary>
        public xlColumnListItem this[string index] {
            get
            {
                return list.Find(delegate(xlColumnListItem item) {
                    return item.ColumnName.Equals(index, StringComparison.CurrentCultureIgnoreCase);
                });
            }
        }

        /// <summary>
        /// With two columns already present, the new item gets ColumnIndex 3.
        /// </summary>
        public void Add(string AColumnName) {
            var item = new xlColumnListItem(AColumnName);
            list.Add(item);
            item.ColumnIndex = list.Count;
        }

        /// <summary>
        /// Copies the names in list order; an empty list gives an empty array.
        /// </summary>
        public string[] GetColumnNames() {
            var result = new string[list.Count];
            for (var i = 0; i < list.Count; i++) {
                result[i] = list[i].ColumnName;
            }

            return result;
        }

        #region IList<xlColumnListItem> Members

        public int IndexOf(xlColumnListItem item) {
            return list.IndexOf(item);
        }

        public void Insert(int index, xlColumnListItem item) {
            list.Insert(index, item);
        }

        public void RemoveAt(int index) {
            list.RemoveAt(index);
        }

        public xlColumnListItem this[int index]
        {
            get { return list[index]; }
            set { list[index] = value; }
        }

        #endregion

        #region ICollection<xlColumnListItem> Members

        public void Add(xlColumnListItem item) {
            list.Add(item);
            item.ColumnIndex = list.Count;
        }

        /// <summary>
        /// Empties KeyColumns as well, so no key columns remain once all columns are gone.
        /// </summary>
        public void Clear() {
            list.Clear();
            KeyColumns.Clear();
        }

        public bool Contains(xlColumnListItem item) {
            return list.Contains(item);
        }

        public void CopyTo(xlColumnListItem[] array, int arrayIndex) {
            list.CopyTo(array, arrayIndex);
        }

        public int Count {
            get { return list.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Clears the key flag before removal, even when the item is not in the list and false is
        /// returned.
        /// </summary>
        public bool Remove(xlColumnListItem item) {
            item.IsKeyColumn = false;
            return list.Remove(item);
        }

        #endregion

        #region IEnumerable<xlColumnListItem> Members

        public System.Collections.Generic.IEnumerator<xlColumnListItem> GetEnumerator() {
            return list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return list.GetEnumerator();
        }

        #endregion
    }
}
