/*
 * Wraps common Excel COM lookups on ranges, sheets, workbooks and windows, and releases each
 * intermediate COM object with Marshal.ReleaseComObject once it has been used. Most helpers pass
 * the object to a callback and release it after the callback returns, so a callback must not keep
 * it. ReduceTop and GetFirstCell instead let the callback's bool result decide, releasing the
 * object only when it returns true. GetSheetMetrics builds on GetMetric and refines its counts by
 * searching for the last filled cell.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Ixnenex.NativeAPI;

namespace ObroVik.AddIns.xlSplitTableWizard
{
  #region ExcelHelper class

  internal class ExcelHelperLocal
  {
    /// <summary>
    /// Passes the callback the selection without its top count rows. It shifts the selection down
    /// count rows, then trims it to rows.Count - count rows, so 10 rows with count 2 give the last
    /// 8 rows at full width. When the selection has count rows or fewer, the callback is not
    /// called. A true result makes this method release the range; false leaves that to the caller.
    /// </summary>
    internal static void ReduceTop(Range selection, int count, Func<Range, bool> getRange)
    {
      var rows = selection.Rows;
      if (rows.Count > count)
      {
        var offsetRange = selection.Offset[count];
        var rangeToRemove = offsetRange.Resize[rows.Count - count];

        if (getRange(rangeToRemove))
          System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeToRemove);
        // The shifted range is only a step toward the trimmed one, so it is released either way.
        System.Runtime.InteropServices.Marshal.ReleaseComObject(offsetRange);
      }
      System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
    }

    internal static void GetFirstCell(Range range, Func<Range, bool> getCell)
    {
        if (range != null && getCell != null)
        {
            var cell = range.GetCells(1, 1);
            if (getCell(cell))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
        }
    }

    /// <summary>
    /// Gives the callback the rows below the first headerRows rows. Resizing to Count - headerRows
    /// rows before offsetting by headerRows keeps the range within the original block, so 12 rows
    /// with 2 header rows yield 10 rows starting at the third. Nothing is passed when the header
    /// covers every row, and the range is released after the callback.
    /// </summary>
    internal static void GetBodyRange(Range range, int headerRows, Action<Range> getData)
    {
      //if header plus body are selected
      var bodySelection = range.Rows;
      if (bodySelection != null)
      {
        if (bodySelection.Count > headerRows)
        {
          //select body only
          var resizedRange = range.Resize[bodySelection.Count - headerRows];
          if (resizedRange != null)
          {
            var offsetRange1 = resizedRange.Offset[headerRows];
            if (offsetRange1 != null)
            {
	              getData(offsetRange1);
              System.Runtime.InteropServices.Marshal.ReleaseComObject(offsetRange1);
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(resizedRange);
          }
        }
        System.Runtime.InteropServices.Marshal.ReleaseComObject(bodySelection);
      }
    }

    internal static void GetCell(Range range, int rowIndex, Action<Range> getCell)
    {
      var cell = range.GetCells(rowIndex);
      if (cell != null)
      {
        getCell(cell);
        System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);   
      }
    }

    /// <summary>
    /// Activating the sheet first allows Select on a range that is not on the active sheet. A
    /// failing Select is ignored and leaves the sheet active.
    /// </summary>
    internal static void ActivateRange(Range range)
    {
      if (range != null)
      {
        _Worksheet sheet = range.Worksheet;
        if (sheet != null)
        {
          sheet.Activate();

          try
          {
            range.Select();
          }
          catch (Exception) { }

          System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
        }
      }
    }

    /// <summary>
    /// Reports the sheet-wide row and column totals together with the last filled cell. The first
    /// two callback values are sheet.Rows.Count and sheet.Columns.Count, not the used range's
    /// origin. rowCount and colCount start as the used range's own counts from GetMetric. When a
    /// filled cell is found, they are replaced by its absolute row and column.
    /// </summary>
    internal static void GetSheetMetrics(_Worksheet sheet, Action<int, int, int, int> metrics)
    {
      var sheetRows = sheet.Rows;
      var sheetColumns = sheet.Columns;
      var usedRange = sheet.UsedRange;
      if (usedRange != null)
      {
        GetMetric(usedRange, (row, col, rowCount, colCount) =>
        {
          // A backward search for "*" with partial match stops on the last non-empty cell.
          // Searching by columns gives the rightmost filled column, e.g. 4 when the last value is
          // in column D.
          var cell = usedRange.Find(
            "*", 
            Type.Missing, 
            Type.Missing, 
            LookAt: XlLookAt.xlPart, 
            SearchOrder: XlSearchOrder.xlByColumns, 
            SearchDirection: XlSearchDirection.xlPrevious,
            Type.Missing,
            Type.Missing,
            Type.Missing);
          if (cell != null)
          {
            colCount = cell.Column;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
          }

          // The same search by rows gives the lowest filled row. When nothing is found, the used
          // range's row count is kept.
          var lastCell = usedRange.Find(
            "*",
            Type.Missing,
            Type.Missing,
            LookAt: XlLookAt.xlPart,
            SearchOrder: XlSearchOrder.xlByRows,
            SearchDirection: XlSearchDirection.xlPrevious,
            Type.Missing,
            Type.Missing,
            Type.Missing);
          if (lastCell != null)
          {
            rowCount = lastCell.Row;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(lastCell);
          }

          metrics(sheetRows.Count, sheetColumns.Count, rowCount, colCount);
        });

        System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
      }

      System.Runtime.InteropServices.Marshal.ReleaseComObject(sheetRows);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(sheetColumns);
    }

    public static string GetWorkbookName(Range range)
    {
      var res = string.Empty;
      var sheet = range.Worksheet;
      if (sheet != null)
      {
        var workbook = sheet.Parent as Workbook;
        if (workbook != null)
        {
          res = workbook.Name;
          System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
        }
        System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
      }
      return res;
    }

    public static void GetWorksheet(Range range, Action<_Worksheet> getSheet)
    {
        if (getSheet == null)
            return;
        var sheet = range.Worksheet;
        if (sheet != null)
        {
            try
            {
                getSheet(sheet);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
            }
        }
    }
    
    /// <summary>
    /// The workbook is released before the sheet, each in its own finally block, so a throwing
    /// callback still frees both. When the sheet's Parent is not a Workbook, the callback is
    /// skipped.
    /// </summary>
    public static void GetWorkbook(Range range, Action<Workbook, Worksheet> getBook)
    {
        if (getBook == null)
            return;
        var sheet = range.Worksheet;
        if (sheet != null)
        {
            try
            {
                var workbook = sheet.Parent as Workbook;
                if (workbook != null)
                {
                    try
                    {
                        getBook(workbook, sheet);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                    }
                }
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
            }
        }
    }
    
    /// <summary>
    /// Reads ProtectContents, so only cell protection counts. The result is also false when no
    /// sheet is found.
    /// </summary>
    public static bool IsWorksheetProtected(Range range)
    {
      var res = false;
      var sheet = range.Worksheet;
      if (sheet != null)
      {
        res = sheet.ProtectContents;
        System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
      }
      return res;
    }

    /// <summary>
    /// Passes the top-left row and column plus the row and column counts, so B3:E10 gives 3, 2, 8,
    /// 4.
    /// </summary>
    public static void GetMetric(Range range, Action<int, int, int, int> callback)
    {
      if (range != null)
      {
        var columns = range.Columns;
        var rows = range.Rows;
        try
        {
          callback(range.Row, range.Column, rows.Count, columns.Count);
        }
        finally
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
          System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
        }
      }
    }

    public static void GetCell(Range range, int row, int column, Action<Range> getCell)
    {
      if (range != null && getCell != null)
      {
        var cell = range.GetCells(row, column);
        if (cell != null)
        {
          try
          {
            getCell(cell);
          }
          finally
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
          }
        }
      }
    }
    
    /// <summary>
    /// Defaults to 1 when Areas is null.
    /// </summary>
    public static int GetAreasCount(Range range)
    {
      var res = 1;
      var areas = range.Areas;
      if (areas != null)
      {
        res = areas.Count; // if <selection> has multiple areas (for example 2)
        System.Runtime.InteropServices.Marshal.ReleaseComObject(areas);
      }
      return res;
    }

    /// <summary>
    /// Falls back to 1 when there is no application or no active window.
    /// </summary>
    public static int GetSelectedSheetsCount(_Application xlApp)
    {
      var count = 1;
      if (xlApp != null)
      {
        var window = xlApp.ActiveWindow;
        if (window != null)
        {
          count = GetSelectedSheetsCount(window);
          System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
        }
      }
      return count;
    }

    public static int GetSelectedSheetsCount(Window xlWindow)
    {
      var count = 1;
      if (xlWindow != null)
      {
        var sheets = xlWindow.SelectedSheets;
        if (sheets != null)
        {
          count = sheets.Count;
          System.Runtime.InteropServices.Marshal.ReleaseComObject(sheets);
        }
      }
      return count;
    }

    public static void GetActiveWorkbook(_Application xlApp, Action<Workbook> getWorkbook)
    {
      if (xlApp != null && getWorkbook != null)
      {
        var wb = xlApp.ActiveWorkbook;
        if (wb != null)
        {
            getWorkbook(wb);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
        }
      }
    }

    /// <summary>
    /// Deletes every entire column the range touches, not just its cells. With the default
    /// direction, the columns to the right shift left.
    /// </summary>
    public static void DeleteColumns(Range range, XlDeleteShiftDirection direction = XlDeleteShiftDirection.xlShiftToLeft)
    {
      if (range != null)
      {
        var eColumn = range.EntireColumn;
        if (eColumn != null)
        {
          try
          {
            eColumn.Delete(direction);
          }
          finally
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(eColumn);
          }
        }
      }
    }
    
  }
  #endregion
}
