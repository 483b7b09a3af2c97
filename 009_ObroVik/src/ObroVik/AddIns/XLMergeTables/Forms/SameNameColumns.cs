/*
 * Collects the master-table column names also found in the lookup table, ignoring case, and keeps
 * the lookup item for each; UpdateNames rebuilds the set, and the other members query it.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.XLMergeTables.Actions;

namespace ObroVik.AddIns.XLMergeTables.Forms {

  internal class SameNameColumns {
    public readonly Dictionary<string, xlColumnListItem> Columns;
    
    public bool IsEmpty {
      get { return Columns.Count == 0; }
    }

    public SameNameColumns() {
      Columns = new Dictionary<string, xlColumnListItem>(StringComparer.OrdinalIgnoreCase);
    }

    public bool NameExists(string columnName) {
      return Columns.ContainsKey(columnName);
    }

    public void UpdateNames(xlColumnList masterColumns, xlColumnList lookupColumNames) {
      Columns.Clear();
      foreach (xlColumnListItem col in masterColumns) {
        string columnName = col.ColumnName;
        // Keyed by the master column's name, but stores the lookup table's item.
        xlColumnListItem ccol = lookupColumNames[columnName];
        if (ccol != null)
          Columns.Add(columnName, ccol);
      }
    }
  }
}
