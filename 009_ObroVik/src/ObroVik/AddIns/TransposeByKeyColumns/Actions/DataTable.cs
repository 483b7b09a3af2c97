/*
 * Wraps the Excel range being transposed, together with its matching ListObject and any active
 * AutoFilter on the same sheet. Init must be called first: it records the header row count,
 * captures the range, and then detects a filter in filter mode that overlaps the table. The other
 * members use the captured range to test column room, sort by helper values, expand the filter,
 * resize the table, and release COM objects on Dispose.
 */
#pragma warning disable IDE1006
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using type = System.Type;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using static ObroVik.AddIns.XL.adxExcelUtils;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
  internal class DataTable
  {
    /// <summary>
    /// Non-null only when the sheet's AutoFilter is in filter mode and overlaps the table.
    /// </summary>
    protected ActiveRangeFilter activeFilter;
    protected int  headerRows;
    /// <summary>
    /// Set only when the ListObject covers exactly the same address as the data range; otherwise it
    /// stays null.
    /// </summary>
    protected Excel.ListObject listObject;
    protected Excel.Range tableRange;

    public Excel.Range Range
    {
      get { return tableRange; }
    }

    public int HeaderRows
    {
      get { return headerRows; }
    }

    /// <summary>
    /// Releases the filter wrapper and the table range, but not listObject.
    /// </summary>
    public void Dispose()
    {
      if(activeFilter != null)
      {
        activeFilter.Dispose();
        activeFilter = null;
      }
      if(tableRange != null)
      {
        Marshal.ReleaseComObject(tableRange);
        tableRange = null;
      }
    }

    public void Init(Excel.Range dataRange, int headerRows)
    {
      var listObject = dataRange.ListObject;
      if(listObject != null)
      {
        var range = listObject.Range;
        if(range != null)
        {
          // A ListObject that only partly overlaps the data is not adopted and is released
          // instead. This affects how SortByValues and ResizeTable later treat the table.
          if(range.get_Address() == dataRange.get_Address())
          {
            this.listObject = listObject;
          }
          else
          {
            Marshal.ReleaseComObject(listObject);
          }
          Marshal.ReleaseComObject(range);
        }
      }
      this.headerRows = headerRows;
      tableRange = dataRange.Cells;
      InitFilter();
    }

    /// <summary>
    /// Returns true when the last used cell's column plus the columns to insert reaches the sheet's
    /// column count. For example, on a sheet with 16384 columns, a last used column of 16380 plus 4
    /// gives 16384, which counts as overflow.
    /// </summary>
    public bool IsOverflow(int columnsToInsert)
    {
      var result = false;
      ExcelHelper.GetWorksheet(tableRange, (sheet) =>
      {
        var metric = ExcelHelper.GetSheetMetric(sheet);
        var cells = sheet.Cells;
        var specs = cells.SpecialCells(Excel.XlCellType.xlCellTypeLastCell);
        Marshal.ReleaseComObject(cells);
        if(specs != null)
        {
          if(specs.Column + columnsToInsert >= metric.ColumnCount)
          {
            result = true;
          }
          Marshal.ReleaseComObject(specs);
        }
      });

      return result;
    }

    /// <summary>
    /// Writes the values into the index column for the data rows below the header, then sorts by
    /// that column. A null index column leaves the sheet unchanged.
    /// </summary>
    public void SortByValues(object[,] values, Excel.Range indexColumn)
    {
      if(indexColumn != null)
      {
        ExcelHelper.GetWorksheet(tableRange, (sheet) =>
        {
          ExcelHelper.GetRange(sheet, tableRange.Row + headerRows, indexColumn.Column, adxRangeUtils.RowsCount(tableRange) - headerRows, 1, (range) =>
          {
            range.Value = values;

            if(listObject != null)
            {
              // For a matching ListObject, the whole table is sorted and its header flag follows
              // headerRows.
              ExcelHelper.SortByColumn(tableRange, range, headerRows > 0, true);
            }
            else
            {
              // Without a ListObject, only the data rows are sorted, widened by one column beyond
              // the table's right edge, and no header row is included.
              ExcelHelper.GetRange(sheet, tableRange.Row + headerRows, tableRange.Column, adxRangeUtils.RowsCount(tableRange) - headerRows,
                adxRangeUtils.ColumnsCount(tableRange) + 1, (dataRange) =>
                {
                  ExcelHelper.SortByColumn(dataRange, range, false, true);
                });
            }
          });
        });
      }
    }

    protected virtual void InitFilter(bool needSelect = false)
    {
      ExcelHelper.GetWorksheet(tableRange, (sheet) =>
      {
        var autofilter = sheet.AutoFilter;
        if(autofilter != null)
        {
          if(autofilter.FilterMode)
          {
            var autofilterRange = autofilter.Range;
            if(autofilterRange != null)
            {
              if(ExcelHelper.IsIntersected(autofilterRange, tableRange))
              {
                if(needSelect)
                {
                  autofilterRange.Select();
                }
                activeFilter = new ActiveRangeFilter(sheet, autofilterRange);
              }
              Marshal.ReleaseComObject(autofilterRange);
            }
            Marshal.ReleaseComObject(autofilter);
          }
        }
      });
    }

    /// <summary>
    /// Passes the inverse of expand to the active filter; when no filter was detected by Init,
    /// nothing happens.
    /// </summary>
    public virtual void ToggleFilter(bool expand = false)
    {
      if(activeFilter != null)
      {
        activeFilter.Set(!expand);
      }
    }

    internal void SelectFirstCell()
    {
      if(tableRange != null)
      {
        var cell = adxRangeUtils.GetCells(tableRange, 1, 1);
        if(cell != null)
        {
          cell.Select();
          Marshal.ReleaseComObject(cell);
        }
      }
    }

    /// <summary>
    /// Replaces the held range with a resized one, releases the old range, and resizes a matching
    /// ListObject to the new bounds.
    /// </summary>
    internal void ResizeTable(object rowsCount, object columnsCount)
    {
      if(tableRange != null)
      {
        var newTableRange = tableRange.Resize[rowsCount, columnsCount];
        Marshal.ReleaseComObject(tableRange);
        tableRange = newTableRange;
      }
      if(listObject != null)
      {
        listObject.Resize(tableRange);
      }
    }
  } // class DataTable
} // namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
