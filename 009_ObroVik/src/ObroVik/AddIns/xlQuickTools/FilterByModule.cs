/*
 * Applies or clears an Excel AutoFilter based on the current selection, driven by two ribbon
 * buttons. setFilter expands the selection to its data range. When that matches the selection's
 * own data range with header, setAutoFilterToColumns turns on a filter with no criteria. Otherwise
 * getAutoFilterColumns collects a (region, field) entry and the distinct displayed texts for each
 * selected column, and setAutoFilterToColumns applies one value filter per entry. firstFilter and
 * filterEnabledBefore record the sheet's AutoFilterMode before the first filter, so that
 * clearFilter can put it back. COM references are released in finally blocks along the way.
 */
using System;
using System.Collections.Generic;
using ObroVik.MSO;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlQuickTools;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.xlQuickTools {
  /// <summary>
  ///   ADX Module - Filter by the values of the selected cells, the Excel worksheet
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class FilterByModule : IxneNexModule {
    /// <summary>
    /// One filter target. Column is the 1-based field index counted from Region's first column,
    /// Values holds the distinct criteria, and FilterAllData means the field is applied without
    /// criteria.
    /// </summary>
    private class FilterColumn {
      public System.Collections.Generic.List<object> Values;
      public int Column = 0;
      public Microsoft.Office.Interop.Excel.Range Region = null;
      public bool FilterAllData = false;
      
      public FilterColumn() {
        Values = new List<object>();
      }

      public FilterColumn(int ColumnIndex) {
        this.Column = ColumnIndex;
        Values = new List<object>();
      }

      /// <summary>
      /// Duplicates are dropped by List.Contains. Values arrive as cell text, so cells showing "A",
      /// "A", "B" end up as {"A", "B"}.
      /// </summary>
      public void AddValue(object value) {
        if (Values.Contains(value)) return;
        Values.Add(value);
      }

      /// <summary>
      /// Releases the held region. setFilterByAreas calls this only after the filters are applied,
      /// because Region is unusable afterwards.
      /// </summary>
      public void DisposeRegion() {
        if (Region != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(Region);
        Region = null;
      }
    }

    /// <summary>
    /// Entries are keyed by the pair (field index, region), with regions compared through
    /// adxRangeUtils.IsSameRange. Two selected areas in the same column of the same region
    /// therefore share one entry.
    /// </summary>
    private class FilterColumns {
      public System.Collections.Generic.List<FilterColumn> Columns;

      public FilterColumns() {
        Columns = new List<FilterColumn>();
      }

      public bool Contains(int columnIndex, Range region) {
        foreach (FilterColumn column in Columns) {
          if (column.Column == columnIndex) {
            if (adxRangeUtils.IsSameRange(region, column.Region)) {
              return true;
            }
          }
        }
        return false;
      }

      /// <summary>
      /// When a matching entry already exists, the passed region is not stored, and later values go
      /// to the existing entry.
      /// </summary>
      public void AddColumn(int columnIndex, Range region) {
        if (Contains(columnIndex, region)) return;
        FilterColumn column = new FilterColumn(columnIndex);
        column.Region = region;
        Columns.Add(column);
      }

      /// <summary>
      /// Adds the value to each entry matching both the index and the region. Because AddColumn
      /// prevents duplicate entries, that is at most one entry.
      /// </summary>
      public void AddValue(int columnIndex, Range region, object value) {
        foreach (FilterColumn column in Columns) {
          if (column.Column == columnIndex) {
            if (adxRangeUtils.IsSameRange(region, column.Region)) {
              column.AddValue(value);
            }
          }
        }
      }

      /// <summary>
      /// Matches on the field index only, so every entry with that index is flagged, whatever its
      /// region.
      /// </summary>
      public void SetFilterAllData(int columnIndex) {
        foreach (FilterColumn column in Columns) {
          if (column.Column == columnIndex) {
            column.FilterAllData = true;
          }
        }
      }

      public void DisposeRegions( ) {
        foreach (FilterColumn column in Columns) {
          column.DisposeRegion();
        }
      }
    }

    private string productNameQuickTools {
      get { return IxneNexModule.ModuleInstance.productNameQuickTools; }
    }

    public ObroVik.MSO.ADXRibbonButton rbAdd {
      get { return IxneNexModule.ModuleInstance.rbAdd; }
    }

    public ObroVik.MSO.ADXRibbonButton rbClearAll {
      get { return IxneNexModule.ModuleInstance.rbClearAll; }
    }

    /// <summary>
    /// Both buttons must pass LaunchConditions first; a Failed result returns before the action and
    /// before the base handler. The usage statistic is increased after either action, whether or
    /// not a filter was set.
    /// </summary>
    public override void OnRibbonButtonClick(
      object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
      if (sender == rbAdd || sender == rbClearAll) {
        if (LaunchConditions.Check(IxneNexModule.ModuleInstance.getIcon(sender), productNameQuickTools, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.ToolButton }) == LaunchConditions.CheckResult.Failed) return;
      }

      if (sender == rbAdd) {
        setFilter();
        global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.FilterBy);
      }
      else if (sender == rbClearAll) {
        clearFilter();
        global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.FilterBy);
      }
      
      base.OnRibbonButtonClick(sender, control, pressed);
    }

    public override void OnSelectionFilteredChanged(bool value) {
    }

    /// <summary>
    /// Used both as the per-column cell-count limit and as the cap on values collected across all
    /// columns.
    /// </summary>
    private int maxValuesCount {
      get {
        if (RibbonnedGUI) return Reg.MaxValuesCountToFilter;
        return 2;
      }
    }

    /// <summary>
    /// Stays true until setAutoFilterToColumns records the prior AutoFilterMode. clearFilter sets
    /// it true again, so the next filter records afresh.
    /// </summary>
    private bool firstFilter = true;

    private bool filterEnabledBefore = false;

    private const int xlAutoFilterOperator = 7;

    private const int xlAutoFilterOperatorOr = 2;

    /// <summary>
    /// ShowAllData can throw, for example when nothing is filtered. Its own catch lets the
    /// AutoFilterMode restore and the flag resets still run.
    /// </summary>
    private void clearFilter() {
      Microsoft.Office.Interop.Excel.Worksheet excelWorksheet = null;
      try {
        excelWorksheet = ExcelApp.ActiveSheet as Worksheet;
        if (excelWorksheet != null) {
          try {
            excelWorksheet.ShowAllData();
          }
          catch (System.Exception exc) {
            AddinManager.Logger.AddException(" #### FilterByModule.ClearFilter.ShowAllData", exc);
          }
          if (excelWorksheet.AutoFilterMode != filterEnabledBefore) {
            excelWorksheet.AutoFilterMode = filterEnabledBefore;
          }
          firstFilter = true;
          SelectionFiltered = false;
        }
      }
      catch (System.Exception exc) {
        AddinManager.Logger.AddException(" #### FilterByModule.ClearFilter", exc);
      }
      finally {
        if (excelWorksheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorksheet);
        excelWorksheet = null;
      }
    }

    /// <summary>
    /// Filters the field to the listed values (xlFilterValues), keeping the dropdown arrow visible.
    /// </summary>
    private void setAutoFilter(Range rng, int columnIndex, object[] criteria) {
      rng.AutoFilter(columnIndex, criteria, Microsoft.Office.Interop.Excel.XlAutoFilterOperator.xlFilterValues, Type.Missing, true);
    }

    /// <summary>
    /// Calls AutoFilter for the field with no criteria and xlAnd.
    /// </summary>
    private void setAutoFilter(Range rng, int columnIndex) {
      rng.AutoFilter(columnIndex, Type.Missing, Microsoft.Office.Interop.Excel.XlAutoFilterOperator.xlAnd, Type.Missing, Type.Missing);
    }

    /// <summary>
    /// Returns null when the whole data range was selected. Otherwise it walks each area and each
    /// column of it, taking the table range when the column belongs to a list object, else
    /// CurrentRegion.
    /// </summary>
    private FilterColumns getAutoFilterColumns(bool entireRangeSelected, Microsoft.Office.Interop.Excel.Areas excelAreas) {
      if (entireRangeSelected) return null;
      FilterColumns columns = new FilterColumns();
      int count = 0;
      System.Int32 areasCount = excelAreas.Count;
      for (int i = 1; i <= areasCount; i++) {
        Microsoft.Office.Interop.Excel.Range range = null;
        Microsoft.Office.Interop.Excel.Range entireColumn = null;
        bool previousScreenUpdating = true;
        // Screen updating is switched off per area and restored in the finally below, even after
        // an exception.
        previousScreenUpdating = ExcelApp.ScreenUpdating;
        ExcelApp.ScreenUpdating = false;
        try {
          range = excelAreas.get_Item(i);
          if (range != null) {
            entireColumn = range.Columns;
            int colCount = adxRangeUtils.ColumnsCount(range);
            bool stop = false;
            for (int j = 1; j <= colCount; j++) {
              Microsoft.Office.Interop.Excel.Range column = null;
              object listObject = null;
              Microsoft.Office.Interop.Excel.Range region = null;
              Microsoft.Office.Interop.Excel.Range cells = null;
              object currentWidth = null;
              column = entireColumn.get_Item(j, Type.Missing) as Microsoft.Office.Interop.Excel.Range;
              if (column != null) {
                try {
                  if (adxRangeUtils.HasListObject(column)) {
                    listObject = adxRangeUtils.GetListObject(column);
                    if (listObject != null) {
                      region = adxListObjectUtils.Get_Range(listObject);
                    }
                    else {
                      region = column.CurrentRegion;
                    }
                  }
                  else {
                    region = column.CurrentRegion;
                  }
                  // Converts the sheet column to a field index within the region. For example,
                  // column E (5) in a region starting at column C (3) gives 5 - 3 + 1 = 3.
                  int colIndex = column.Column - region.Column + 1;
                  columns.AddColumn(colIndex, region);
                  if (entireRangeSelected) {
                    columns.SetFilterAllData(colIndex);
                    continue;
                  }
                  // Cell.Text returns what is displayed, which can be "####" in a narrow column.
                  // AutoFit widens the column first, and the finally restores the saved width.
                  currentWidth = column.ColumnWidth;
                  column.AutoFit();
                  cells = column.Cells;
                  System.Int64 cellsCount = adxRangeUtils.CellsCount(cells);
                  // A column with more selected cells than the limit is filtered without criteria,
                  // and none of its values are collected.
                  if (cellsCount > maxValuesCount) {
                    columns.SetFilterAllData(colIndex);
                  } else {
                    for (int k = 1; k <= cellsCount; k++) {
                      Microsoft.Office.Interop.Excel.Range cell = null;
                      try {
                        cell = cells.get_Item(k, Type.Missing) as Microsoft.Office.Interop.Excel.Range;
                        if (cell != null) {
                          object value = cell.Text;
                          // An empty display text becomes "=", the AutoFilter criterion that
                          // matches blank cells.
                          if (value == null || String.IsNullOrEmpty(value.ToString())) {
                            value = "=";
                          }
                          columns.AddValue(colIndex, region, value);
                          count++;
                        }
                      }
                      finally {
                        if (cell != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                        cell = null;
                      }
                      // count is shared across columns and areas. Example with a limit of 2: a
                      // column with 2 selected cells passes the check above, collects two values,
                      // reaches count 2, and the stop flag ends this area's column loop.
                      if (count == maxValuesCount) {
                        stop = true;
                        break;
                      }
                    }
                  }
                  if (stop) break;
                }
                finally {
                  // Restores the original width before the column reference is released.
                  if (column != null && currentWidth != null) column.ColumnWidth = currentWidth;
                  if (column != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(column);
                  column = null;
                  if (listObject != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(listObject);
                  listObject = null;
                  if (cells != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(cells);
                  column = null;
                }
              }
            }
          }
        }
        catch (System.Exception exc) {
          AddinManager.Logger.AddException(" #### FilterByModule.GetAutoFilterColumns", exc);
        }
        finally {
          ExcelApp.ScreenUpdating = previousScreenUpdating;
          if (entireColumn != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(entireColumn);
          entireColumn = null;
          if (range != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
          range = null;
        }
      }
      return columns;
    }

    /// <summary>
    /// In the whole-range case it filters Application.Selection on field 1 and then forces
    /// ScreenUpdating back to true. The columns argument is not used in that case.
    /// </summary>
    private void setAutoFilterToColumns(bool entireRangeSelected, FilterColumns columns) {
      if (entireRangeSelected) {
        Microsoft.Office.Interop.Excel.Range range = adxExcelUtils.Application.Selection as Range;
        adxExcelUtils.Application.ScreenUpdating = false;
        try {
          setAutoFilter(range, 1);
        }
        finally {
          adxExcelUtils.Application.ScreenUpdating = true;
          System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
        }
        return;
      }
      if (columns == null) return;
      Microsoft.Office.Interop.Excel.Worksheet excelWorksheet = null;
      try {
        excelWorksheet = ExcelApp.ActiveSheet as Worksheet;
        if (excelWorksheet != null) {
          // The prior mode is recorded only on the first filter, because later calls would see the
          // mode this module had already switched on.
          if (firstFilter) {
            filterEnabledBefore = excelWorksheet.AutoFilterMode;
            firstFilter = false;
          }
          if (columns != null) {
            // Each entry with a region gets its own AutoFilter call, and any call marks the
            // selection as filtered.
            foreach (FilterColumn column in columns.Columns) {
              if (column.Region != null) {
                if (!column.FilterAllData)
                {
                  adxUtils.WriteLine("@@@ setAutoFilter_ " + column.Column.ToString());
                  setAutoFilter(column.Region, column.Column, column.Values.ToArray());
                  SelectionFiltered = true;
                }
                else {
                  adxUtils.WriteLine("@@@ setAutoFilter " + column.Column.ToString());
                  setAutoFilter(column.Region, column.Column);
                  SelectionFiltered = true;
                }
              }
            }
          }
        }
      }
      catch (System.Exception exc) {
        AddinManager.Logger.AddException(" #### FilterByModule.SetAutoFilterToColumns", exc);
      }
      finally {
        if (excelWorksheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorksheet);
        excelWorksheet = null;
      }
    }
    
    /// <summary>
    /// Regions are released only after every filter has been applied, since the filters need the
    /// live ranges.
    /// </summary>
    private void setFilterByAreas(bool entireRangeSelected, Microsoft.Office.Interop.Excel.Range excelSelection, Microsoft.Office.Interop.Excel.Areas excelAreas) {
      if (excelAreas == null) return;
      FilterColumns columns = getAutoFilterColumns(entireRangeSelected, excelAreas);
      setAutoFilterToColumns(entireRangeSelected, columns);
      if (columns != null) columns.DisposeRegions();
    }

    /// <summary>
    /// Tables never count as alone. Otherwise the result is true when either the range's entire
    /// columns or its entire rows test empty through IsEmptyValuesRange.
    /// </summary>
    private bool isAloneRange(Microsoft.Office.Interop.Excel.Range aRange) {
      bool isAlone = false;
      if (adxRangeUtils.HasListObject(aRange)) return false;
      bool isEntireColumnRow = adxRangeUtils.IsEmptyValuesRange(aRange.EntireColumn);
      isAlone = adxRangeUtils.IsEmptyValuesRange(aRange.EntireRow);

      if ((isEntireColumnRow || isAlone)) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Expands the range into the sheet's used range with header detection off, then returns the
    /// data range including the header row.
    /// </summary>
    private Range GetDataRange(Range range) {
      RangeWrapper rangeWrapper = new RangeWrapper(range, true);
      SelectRangeOptions options = new SelectRangeOptions();
      options.ExpandIntoSheetUsedRange = true;
      options.AutoDetectHeader = false;

      rangeWrapper.Expand(options);

      return rangeWrapper.GetDataRangeWithHeaderRow(options, true);
    }

    /// <summary>
    /// Two data ranges are built from the same selection. One is fully expanded by GetDataRange,
    /// and the other is the selection's own data range with header. When they are the same range,
    /// the whole data range counts as selected.
    /// </summary>
    private void setFilter() {
      Microsoft.Office.Interop.Excel.Range selection = null;
      Microsoft.Office.Interop.Excel.Areas excelAreas = null;
      Microsoft.Office.Interop.Excel.Range excelRange = null;
      try {
        selection = ExcelApp.Selection as Range;
        if (selection != null) {
          if (selection != null) {
            Microsoft.Office.Interop.Excel.Range parentRange = GetDataRange(selection);
            RangeWrapper selectionRangeWrapper = new RangeWrapper(selection, true);

            SelectRangeOptions options = new SelectRangeOptions();
            options.ExpandIntoSheetUsedRange = true;
            excelRange = selectionRangeWrapper.GetDataRangeWithHeaderRow(options, true);

            // An isolated range gets a warning, and no filter is applied.
            if (isAloneRange(excelRange)) {
              Messages.ShowWarning(AddinImages.apply_all_16_64, Localization.messages.WarningFilteredOutRangeCell, productNameQuickTools);
              return;
            }

            excelAreas = excelRange.Areas;

            bool entireRangeSelected = adxRangeUtils.IsSameRange(parentRange, excelRange);
            setFilterByAreas(entireRangeSelected, excelRange, excelAreas);
          }
        } else {
          Messages.ShowWarning(AddinImages.apply_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectionIsNotRange, productNameQuickTools);
        }
      }
      catch (System.Exception exc) {
        AddinManager.Logger.AddException(" #### FilterByModule.SetFilter", exc);
      }
      finally {
        if (excelRange != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelRange);
        excelRange = null;
        if (excelAreas != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelAreas);
        excelAreas = null;
        if (selection != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(selection);
        selection = null;
      }
    }
  }
}
