/*
 * Wraps common Excel interop lookups: sub-ranges, single cells, the owning sheet or workbook,
 * sheet extents, selection counts and column deletion. The caller gets each COM object through a
 * callback or a return value, while the helper releases the intermediate objects with
 * Marshal.ReleaseComObject. Most methods hand a temporary Range, Worksheet or Workbook to a
 * delegate and release it once the delegate returns, so a callback must not keep that object
 * afterwards. ReduceTop and GetFirstCell instead let their Func decide: returning true lets the
 * helper release the object, and false leaves it with the caller. GetSheetMetrics builds on
 * GetMetric for its starting figures.
 */
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLDupRemover
{
    internal class ExcelHelperLocal
    {
        /// <summary>
        /// Passes the part of selection below its first count rows to getRange. Offset moves the
        /// block down count rows and Resize trims it to rows.Count - count rows. For A1:A10 with
        /// count 2, the offset block is A3:A12 and the result is A3:A10. When count is at least the
        /// row count, getRange is not called. The offset block rng1 is always released, but rng2
        /// only when getRange returns true.
        /// </summary>
        internal static void ReduceTop(Microsoft.Office.Interop.Excel.Range selection, int count, Func<Range, bool> getRange)
        {
            Microsoft.Office.Interop.Excel.Range rows = selection.Rows;
            if (rows.Count > count)
            {
                Microsoft.Office.Interop.Excel.Range rng1 = selection.Offset[count, Type.Missing];
                Microsoft.Office.Interop.Excel.Range rng2 = rng1.Resize[rows.Count - count, Type.Missing];
                if (getRange(rng2))
                {
                    Marshal.ReleaseComObject(rng2);
                }
                Marshal.ReleaseComObject(rng1);
            }
            Marshal.ReleaseComObject(rows);
        }

        internal static void GetFirstCell(Range range, Func<Range, bool> getCell)
        {
            if (range != null && getCell != null)
            {
                // A true result from getCell releases the cell here, while false hands the COM
                // reference to the callback to release.
                Microsoft.Office.Interop.Excel.Range rng = adxRangeUtils.GetCells(range, 1, 1);
                if (getCell(rng))
                {
                    Marshal.ReleaseComObject(rng);
                }
            }
        }

        /// <summary>
        /// Gives getData the rows below headerRows header rows. Resize first drops headerRows rows
        /// from the bottom, then Offset shifts the block down by the same amount. So A1:C10 with
        /// headerRows 1 becomes A1:C9 and then A2:C10. With no more rows than headers, getData is
        /// not called. Both intermediate ranges are released after getData returns.
        /// </summary>
        internal static void GetBodyRange(Range range, int headerRows, Action<Range> getData)
        {
            Microsoft.Office.Interop.Excel.Range rows = range.Rows;
            if (rows != null)
            {
                if (rows.Count > headerRows)
                {
                    Microsoft.Office.Interop.Excel.Range rng1 = range.Resize[rows.Count - headerRows, Type.Missing];
                    if (rng1 != null)
                    {
                        Microsoft.Office.Interop.Excel.Range rng2 = rng1.Offset[headerRows, Type.Missing];
                        if (rng2 != null)
                        {
                            getData(rng2);
                            Marshal.ReleaseComObject(rng2);
                        }
                        Marshal.ReleaseComObject(rng1);
                    }
                }
                Marshal.ReleaseComObject(rows);
            }
        }

        /// <summary>
        /// Looks up a cell through adxRangeUtils.GetCells with only a row index and releases it
        /// after getCell returns. Unlike the three-argument overload, range and getCell are not
        /// checked for null.
        /// </summary>
        internal static void GetCell(Range range, int rowIndex, Action<Range> getCell)
        {
            Range rng = adxRangeUtils.GetCells(range, rowIndex);
            if (rng != null)
            {
                getCell(rng);
                Marshal.ReleaseComObject(rng);
            }
        }

        internal static void ActivateRange(Range range)
        {
            if (range != null)
            {
                // The sheet is activated first because Excel will not select a range on a sheet
                // that is not active. Any exception from Select is caught and dropped, so a failed
                // selection is not reported. The passed range itself is not released here.
                _Worksheet xlSheet = range.Worksheet;
                if (xlSheet != null)
                {
                    xlSheet.Activate();
                    try
                    {
                        range.Select();
                    }
                    catch (Exception)
                    {
                    }
                    Marshal.ReleaseComObject(xlSheet);
                }
            }
        }

        /// <summary>
        /// Reports the sheet's total row and column counts, then the last used row and column.
        /// GetMetric supplies the used range's row and column counts. The two backward Find calls
        /// for "*" then replace colCount with the column number of the rightmost non-empty cell and
        /// rowCount with the row number of the lowest one. For a used range B3:D10 with data
        /// reaching D10, GetMetric gives 8 and 3, and the Finds turn them into 10 and 4.
        /// </summary>
        internal static void GetSheetMetrics(_Worksheet sheet, Action<int, int, int, int> metrics)
        {
            Range sheetRows = sheet.Rows;
            Range sheetColumns = sheet.Columns;
            Range usedRange = sheet.UsedRange;
            if (usedRange != null)
            {
                GetMetric(usedRange, (row, col, rowCount, colCount) =>
                {
                    Range rng = usedRange.Find("*", Type.Missing, Type.Missing, XlLookAt.xlPart,
                        XlSearchOrder.xlByColumns, XlSearchDirection.xlPrevious, Type.Missing, Type.Missing, Type.Missing);
                    // When Find returns null, as on a sheet with no values, the used range's own
                    // count is kept.
                    if (rng != null)
                    {
                        colCount = rng.Column;
                        Marshal.ReleaseComObject(rng);
                    }

                    rng = usedRange.Find("*", Type.Missing, Type.Missing, XlLookAt.xlPart, XlSearchOrder.xlByRows,
                        XlSearchDirection.xlPrevious, Type.Missing, Type.Missing, Type.Missing);
                    if (rng != null)
                    {
                        rowCount = rng.Row;
                        Marshal.ReleaseComObject(rng);
                    }
                    // sheetRows and sheetColumns are read inside the callback, so they are
                    // released only after GetMetric has returned.
                    metrics(sheetRows.Count, sheetColumns.Count, rowCount, colCount);
                });
                Marshal.ReleaseComObject(usedRange);
            }
            Marshal.ReleaseComObject(sheetRows);
            Marshal.ReleaseComObject(sheetColumns);
        }

        /// <summary>
        /// Returns an empty string when the range has no sheet or the sheet's parent is not a
        /// _Workbook.
        /// </summary>
        public static string GetWorkbookName(Range range)
        {
            string bookName = string.Empty;
            Worksheet xlSheet = range.Worksheet;
            if (xlSheet != null)
            {
                _Workbook xlBook = xlSheet.Parent as _Workbook;
                if (xlBook != null)
                {
                    bookName = xlBook.Name;
                    Marshal.ReleaseComObject(xlBook);
                }
                Marshal.ReleaseComObject(xlSheet);
            }
            return bookName;
        }

        public static void GetWorksheet(Range range, Action<_Worksheet> getSheet)
        {
            if (getSheet != null)
            {
                Worksheet sheet = range.Worksheet;
                if (sheet != null)
                {
                    try
                    {
                        getSheet(sheet);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(sheet);
                    }
                }
            }
        }

        /// <summary>
        /// The nested try/finally blocks release the workbook and then the sheet even when getBook
        /// throws. The callback receives both and must not hold either past its return.
        /// </summary>
        public static void GetWorkbook(Range range, Action<Workbook, Worksheet> getBook)
        {
            if (getBook != null)
            {
                Worksheet xlSheet = range.Worksheet;
                if (xlSheet != null)
                {
                    try
                    {
                        Workbook xlBook = xlSheet.Parent as Workbook;
                        if (xlBook != null)
                        {
                            try
                            {
                                getBook(xlBook, xlSheet);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(xlBook);
                            }
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(xlSheet);
                    }
                }
            }
        }

        /// <summary>
        /// Reads only ProtectContents, so a sheet protected for objects or scenarios alone reports
        /// false. False is also returned when no sheet is found.
        /// </summary>
        public static bool IsWorksheetProtected(Range range)
        {
            bool result = false;
            Worksheet xlSheet = range.Worksheet;
            if (xlSheet != null)
            {
                result = xlSheet.ProtectContents;
                Marshal.ReleaseComObject(xlSheet);
            }
            return result;
        }

        /// <summary>
        /// Calls back with the range's first row and column numbers and its row and column counts.
        /// The Rows and Columns collections are released even if the callback throws.
        /// </summary>
        public static void GetMetric(Microsoft.Office.Interop.Excel.Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                Microsoft.Office.Interop.Excel.Range columns = range.Columns;
                Microsoft.Office.Interop.Excel.Range rows = range.Rows;
                try
                {
                    callback(range.Row, range.Column, rows.Count, columns.Count);
                }
                finally
                {
                    Marshal.ReleaseComObject(rows);
                    Marshal.ReleaseComObject(columns);
                }
            }
        }

        public static void GetCell(Range range, int row, int column, Action<Range> getCell)
        {
            if (range != null && getCell != null)
            {
                Range cell = adxRangeUtils.GetCells(range, row, column);
                if (cell != null)
                {
                    try
                    {
                        getCell(cell);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(cell);
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to 1 when Areas comes back null, so a single contiguous range and a failed
        /// lookup both give 1.
        /// </summary>
        public static int GetAreasCount(Range range)
        {
            int areaCount = 1;
            Microsoft.Office.Interop.Excel.Areas areas = range.Areas;
            if (areas != null)
            {
                areaCount = areas.Count;
                Marshal.ReleaseComObject(areas);
            }
            return areaCount;
        }

        /// <summary>
        /// Delegates to the Window overload for the active window. With no application or no
        /// window, the result stays 1.
        /// </summary>
        public static int GetSelectedSheetsCount(_Application xlApp)
        {
            int result = 1;
            if (xlApp != null)
            {
                Window xlWindow = xlApp.ActiveWindow;
                if (xlWindow != null)
                {
                    result = GetSelectedSheetsCount(xlWindow);
                    Marshal.ReleaseComObject(xlWindow);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts the sheets currently selected as a group in the window, falling back to 1 if
        /// SelectedSheets is null.
        /// </summary>
        public static int GetSelectedSheetsCount(Window xlWindow)
        {
            int result = 1;
            if (xlWindow != null)
            {
                Sheets xlSelectedSheets = xlWindow.SelectedSheets;
                if (xlSelectedSheets != null)
                {
                    result = xlSelectedSheets.Count;
                    Marshal.ReleaseComObject(xlSelectedSheets);
                }
            }
            return result;
        }

        public static void GetActiveWorkbook(_Application xlApp, Action<Workbook> getWorkbook)
        {
            if (xlApp != null && getWorkbook != null)
            {
                // The workbook is released after getWorkbook returns, and nothing happens when no
                // workbook is active.
                Workbook book = xlApp.ActiveWorkbook;
                if (book != null)
                {
                    getWorkbook(book);
                    Marshal.ReleaseComObject(book);
                }
            }
        }

        /// <summary>
        /// Deletes every whole column the range touches, so B2:C5 removes columns B and C, and
        /// later columns shift left by default.
        /// </summary>
        public static void DeleteColumns(Range range, XlDeleteShiftDirection direction = XlDeleteShiftDirection.xlShiftToLeft)
        {
            if (range != null)
            {
                Microsoft.Office.Interop.Excel.Range entireColumn = range.EntireColumn;
                if (entireColumn != null)
                {
                    try
                    {
                        entireColumn.Delete(direction);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(entireColumn);
                    }
                }
            }
        }
    }
}
