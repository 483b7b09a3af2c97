/*
 * Column list for a table range. Each item holds a name, a key flag and a 1-based index. The list
 * keeps its items, a separate public KeyColumns list and the parent xlRange. Most IList members
 * forward to the inner List, and lookups by name ignore case.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.xlSplitTableWizard.Actions
{
    public sealed class xlColumnListItem
    {
        private string columnName;
        private bool isKeyColumn = false;
        /// <summary>
        /// -1 marks an item that has not been added through xlColumnList.Add.
        /// </summary>
        private int columnIndex = -1;

        public xlColumnListItem(string AColumnName)
        {
            ColumnName = AColumnName;
        }

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public bool IsKeyColumn
        {
            get { return isKeyColumn; }
            set { isKeyColumn = value; }
        }

        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        public override string ToString()
        {
            return ColumnName;
        }
    }

    public sealed class xlColumnList : IList<xlColumnListItem>
    {
        private readonly List<xlColumnListItem> list;
        public readonly List<xlColumnListItem> KeyColumns;
        private xlRange parent;

        public xlColumnList(xlRange AParent)
        {
            parent = AParent;
            list = new List<xlColumnListItem>();
            KeyColumns = new List<xlColumnListItem>();
        }
        public xlRange Parent
        {
            get { return parent; }
        }
        /// <summary>
        /// Returns the first item whose name matches under a current-culture, case-insensitive
        /// comparison, or null when none does. For example, "ID" and "id" find the same item.
        /// </summary>
        public xlColumnListItem this[string index]
        {
            get {
                return list.Find
                (
                    delegate(xlColumnListItem item) { return item.ColumnName.Equals(index, StringComparison.CurrentCultureIgnoreCase); }
                );
            }
        }
        /// <summary>
        /// ColumnIndex is set after adding, so it equals the new count: the third column added gets
        /// 3.
        /// </summary>
        public void Add(string AColumnName)
        {
            xlColumnListItem item = new xlColumnListItem(AColumnName);
            list.Add(item);
            item.ColumnIndex = list.Count;
        }
        public string[] GetColumnNames()
        {
            // Names come back in list order, which is not necessarily ColumnIndex order.
            string[] columnNames = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                columnNames[i] = list[i].ColumnName;
            }
            return columnNames;
        }
        public int IndexOf(xlColumnListItem item)
        {
            return list.IndexOf(item);
        }
        /// <summary>
        /// Insert, RemoveAt and the indexer setter do not renumber ColumnIndex, so an index
        /// reflects the position at the time of Add only. After inserting at 0, the old first item
        /// still holds 1.
        /// </summary>
        public void Insert(int index, xlColumnListItem item)
        {
            list.Insert(index, item);
        }
        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
        }
        public xlColumnListItem this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                list[index] = value;
            }
        }
        public void Add(xlColumnListItem item)
        {
            list.Add(item);
            item.ColumnIndex = list.Count;
        }
        /// <summary>
        /// Clearing also empties KeyColumns, so it no longer refers to items that have left the
        /// list.
        /// </summary>
        public void Clear()
        {
            list.Clear();
            KeyColumns.Clear();
        }
        public bool Contains(xlColumnListItem item)
        {
            return list.Contains(item);
        }
        public void CopyTo(xlColumnListItem[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }
        public int Count
        {
            get { return list.Count; }
        }
        public bool IsReadOnly
        {
            get { return false; }
        }
        public bool Remove(xlColumnListItem item)
        {
            // The key flag is reset before removal, even when the item is not in the list and
            // false is returned.
            item.IsKeyColumn = false;
            return list.Remove(item);
        }
        #region IEnumerable<xlColumnListItem> Members

        public IEnumerator<xlColumnListItem> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion
    }
}
