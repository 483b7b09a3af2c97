/*
 * Wraps Excel interop lookups so that a fetched COM object (sheet, cell, range, table, window, row
 * or column) is passed to a caller-supplied Action and then released with Marshal.ReleaseComObject
 * once the callback returns. Callers therefore must not keep those references beyond their
 * callback. Intermediate collections such as Sheets, Rows and Columns are released as soon as the
 * needed object or count is read. GetNewWorkBook instead returns its workbook, which the caller
 * then owns, and CreateArray builds plain arrays without touching Excel.
 */
using Ixnenex.Common.Win32API;
using ObroVik.AddIns.XL;
using Microsoft.Win32;
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.FindAndReplace
{
    internal class ExcelHelper
    {
        internal static void SetCurrentCultureToExcelCulture()
        {
            ObroVik.AddIns.Common.ExcelHelper.SetCurrentCultureToExcelCulture();
        }

        // workbooks

        internal static Excel._Workbook GetNewWorkBook(Excel._Application xlApp)
        {
            // Stays null when xlApp or its Workbooks collection is null, so callers must check the
            // result.
            Excel._Workbook newBook = null;
            if (xlApp != null)
            {
                Excel.Workbooks books = xlApp.Workbooks;
                if (books != null)
                {
                    // Type.Missing leaves the template argument unspecified; only the Workbooks
                    // collection is released here, the new workbook is not.
                    newBook = books.Add(Type.Missing);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(books);
                }
            }
            return newBook;
        }

        // sheets

        internal static void GetWorksheet(Excel._Workbook book, object index, Action<Excel._Worksheet> getSheet)
        {
            Excel._Worksheet sheet = null;
            // Every exception is swallowed, whether from a bad index or from getSheet itself, so a
            // failure just means the callback may not run and nothing is reported.
            try
            {
                Excel.Sheets sheets = book.Worksheets;
                // The index goes straight to the COM indexer, which accepts a 1-based position or
                // a sheet name.
                sheet = sheets[index] as Excel._Worksheet;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(sheets);

                if (sheet != null)
                {
                    getSheet(sheet);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
                }
            }
            catch (Exception) { }
        }

        internal static void GetActiveSheet(Excel._Workbook book, Action<Excel._Worksheet> getSheet)
        {
            if (book != null && getSheet != null)
            {
                // ActiveSheet can be a chart sheet; the cast then yields null and the callback is
                // skipped.
                Excel._Worksheet sheet = book.ActiveSheet as Excel._Worksheet;
                if (sheet != null)
                {
                    getSheet(sheet);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
                }
            }
        }

        internal static void GetCell(Excel._Worksheet sheet, object rowIndex, object colIndex, Action<Excel.Range> getCell)
        {
            if (sheet != null && getCell != null)
            {
                Excel.Range cell = adxWorksheetUtils.GetCells(sheet, rowIndex, colIndex);
                if (cell != null)
                {
                    getCell(cell);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                }
            }
        }

        internal static void GetTable(Excel.Range range, Action<Excel.ListObject> getTable)
        {
            if (range != null && getTable != null)
            {
                // ListObject is null when the range is not inside a table, in which case getTable
                // is not called.
                Excel.ListObject table = range.ListObject;
                if (table != null)
                {
                    getTable(table);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(table);
                }
            }
        }

        /// <summary>
        /// Builds an array with non-zero lower bounds so indices can match sheet coordinates; for
        /// example row 3, col 2, rowCount 4, columnCount 5 gives indices [3..6, 2..6].
        /// </summary>
        internal static object[,] CreateArray(int row, int col, int rowCount, int columnCount)
        {
            var result = (object[,])Array.CreateInstance(typeof(object),
                new int[] { rowCount, columnCount },
                new int[] { row, col });
            return result;
        }

        internal static void GetRange(Excel._Worksheet sheet, int row, int col, int rowCount, int columnCount, Action<Excel.Range> getRange)
        {
            if (sheet != null && getRange != null)
            {
                Excel.Range cell = adxWorksheetUtils.GetCells(sheet, row, col);
                if (cell != null)
                {
                    // Resizes from the anchor cell; row 2, col 3, rowCount 4, columnCount 2 yields
                    // C2:D5. The resized range is released before the anchor cell.
                    Excel.Range range = cell.get_Resize(rowCount, columnCount);
                    if (range != null)
                    {
                        getRange(range);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                }
            }
        }

        internal static void GetUsedRange(Excel._Worksheet sheet, Action<Excel.Range> getRange)
        {
            if (sheet != null && getRange != null)
            {
                Excel.Range range = sheet.UsedRange;
                if (range != null)
                {
                    getRange(range);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                }
            }
        }

        internal static void GetMetric(Excel.Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                Excel.Range columns = range.Columns;
                Excel.Range rows = range.Rows;

                // Reports the top-left row and column plus the size; for B3:D7 the callback
                // receives 3, 2, 5, 3.
                callback(range.Row, range.Column, rows.Count, columns.Count);

                System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
            }
        }

        internal static int GetRowsCount(Excel.Range range)
        {
            // Returns 0 for a null range, which a caller cannot tell apart from an empty count.
            int rowsCount = 0;
            if (range != null)
            {
                Excel.Range rows = range.Rows;
                rowsCount = rows.Count;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
            }
            return rowsCount;
        }

        internal static int GetColumnsCount(Excel.Range range)
        {
            // Same pattern as GetRowsCount: 0 when the range is null, otherwise the Columns count
            // after releasing the collection.
            int columnsCount = 0;
            if (range != null)
            {
                Excel.Range columns = range.Columns;
                columnsCount = columns.Count;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
            }
            return columnsCount;
        }

        // windows

        internal static void GetWindow(Excel._Workbook book, object index, Action<Excel.Window> getWindow)
        {
            if (book != null)
            {
                // An invalid index makes this indexer throw, and unlike GetWorksheet nothing here
                // catches it.
                Excel.Window window = book.Windows[index];
                if (window != null)
                {
                    getWindow(window);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
                }
            }
        }

        // ranges

        internal static void GetRow(Excel._Worksheet sheet, object rowIndex, Action<Excel.Range> getRow)
        {
            // Without a callback the method returns before any Excel object is created.
            if (getRow == null) return;

            Excel.Range entireCol = sheet.Cells;
            Excel.Range entireRow = entireCol.EntireRow;
            var firstRow = entireRow[rowIndex, Type.Missing] as Excel.Range;
            // The intermediate Cells and EntireRow ranges are released before the callback, so
            // only the indexed range stays alive while getRow runs.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(entireRow);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(entireCol);

            if (firstRow != null)
            {
                getRow(firstRow);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(firstRow);
            }
        }

        internal static void GetColumn(Excel._Worksheet sheet, object colIndex, Action<Excel.Range> getColumn)
        {
            // Without a callback the method returns before any Excel object is created.
            if (getColumn == null) return;

            Excel.Range entireCol = sheet.Cells;
            Excel.Range column = entireCol.EntireColumn;
            var firstCol = column[colIndex, Type.Missing] as Excel.Range;
            // Mirrors GetRow: the intermediate ranges are released first and only the indexed
            // range is passed to getColumn and released after it.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(column);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(entireCol);

            if (firstCol != null)
            {
                getColumn(firstCol);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(firstCol);
            }
        }
    }
}
