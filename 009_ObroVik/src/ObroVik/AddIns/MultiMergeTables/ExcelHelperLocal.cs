/*
 * Wraps Excel interop calls: turning addresses into ranges, measuring sheets and ranges, reading
 * and writing values and formats, deriving neighbouring or trimmed ranges, inserting rows and
 * columns, and enumerating workbooks, worksheets, areas, columns and filters. Many helpers get a
 * temporary COM object, pass it to a callback, and release it with Marshal.ReleaseComObject once
 * the callback returns, so the callback must finish with that object before returning. Some
 * callbacks return bool to control release or early stop, and what true means differs from method
 * to method. Shape helpers either build on GetMetric's first row, first column, row count and
 * column count, or combine Resize and Offset from the range's top-left cell. Several methods catch
 * exceptions and report them through an error delegate, the add-in logger, or not at all, and
 * return null, empty or false instead.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.MultiMergeTables
{
    /// <summary>
    /// ComVisible(false) keeps this helper class out of the types exposed to COM.
    /// </summary>
    [ComVisible(false)]
    internal class ExcelHelperLocal
    {
        /// <summary>
        /// Passes the range's GetCells(1, 1) result to getCell. The callback returns true to let
        /// this method release that cell, or false to keep it for its own use. Nothing happens when
        /// either argument is null.
        /// </summary>
        internal static void GetFirstCell(
        Microsoft.Office.Interop.Excel.Range range,
        Func<Microsoft.Office.Interop.Excel.Range, bool> getCell)
        {
            if (range != null && getCell != null)
            {
                var rg = range.GetCells(1, 1);
                if (getCell(rg))
                    Marshal.ReleaseComObject(rg);
            }
        }

        /// <summary>
        /// Integer error codes that CreateCVErr wraps in an ErrorWrapper, so a value written to a
        /// cell is treated by Excel as the matching error rather than as a number.
        /// </summary>
        internal enum ExcelError
        {
            ErrDiv0 = -2146826281,
            ErrNA = -2146826246,
            ErrName = -2146826259,
            ErrNull = -2146826288,
            ErrNum = -2146826252,
            ErrRef = -2146826265,
            ErrValue = -2146826273
        }

        /// <summary>
        /// Resolves an address through adxRangeUtils.GetRangeByAddressLocal. A null, empty or
        /// whitespace address calls errorHandler with null. A failed lookup calls it with the
        /// exception message. Both cases return null, and errorHandler may itself be null.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range GetRangeByAddress(
        string address, Action<string> errorHandler)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                if (errorHandler != null)
                    errorHandler(null);
                return null;
            }

            Microsoft.Office.Interop.Excel.Range range = null;
            try
            {
                range = adxRangeUtils.GetRangeByAddressLocal(address);
            }
            catch (Exception ex)
            {
                range = null;
                if (errorHandler != null)
                    errorHandler(ex.Message);
            }
            return range;
        }

        /// <summary>
        /// Resolves the address against a given sheet. Any exception, whether from the conversion
        /// or from get_Range, returns null and passes its message to errorHandler when one is
        /// given. Unlike the one-argument overload, there is no separate blank-address check.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range GetRangeByAddress(
        Microsoft.Office.Interop.Excel._Application xlApp,
        Microsoft.Office.Interop.Excel._Worksheet sheet, string address, Action<string> errorHandler)
        {
            Microsoft.Office.Interop.Excel.Range range = null;
            try
            {
                // In A1 mode the address is resolved against the given sheet. In R1C1 mode it is
                // first converted to A1 and then resolved against the same sheet.
                if (xlApp.ReferenceStyle == Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1)
                {
                    range = sheet.get_Range(address);
                }
                else
                {
                    // The conversion goes through adxExcelUtils.Application, not the xlApp
                    // argument, which is only read for its ReferenceStyle.
                    var localAddress = adxExcelUtils.Application.ConvertFormulaLocal(address,
                        Microsoft.Office.Interop.Excel.XlReferenceStyle.xlR1C1, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1);
                    range = sheet.get_Range(localAddress);
                }
            }
            catch (Exception ex)
            {
                range = null;
                if (errorHandler != null)
                    errorHandler(ex.Message);
            }
            return range;
        }

        /// <summary>
        /// Reports four numbers to metrics: the sheet's total rows and total columns, then the last
        /// used row and the last used column. The last two come from searching the used range
        /// backwards for any content ('*'): by columns to find the column, and by rows to find the
        /// row. They are therefore absolute sheet numbers, not counts inside the used range.
        /// </summary>
        internal static void GetSheetMetrics(
        Microsoft.Office.Interop.Excel._Worksheet sheet, Action<int, int, int, int> metrics)
        {
            var sheetRows = sheet.Rows;
            var sheetColumns = sheet.Columns;
            var usedRange = sheet.UsedRange;

            if (usedRange != null)
            {
                // GetMetric seeds rowCount and colCount with the used range's own row and column
                // counts. They keep those values when Find returns null because no cell has
                // content.
                GetMetric(usedRange, (row, col, rowCount, colCount) =>
                {
                    var fcell = usedRange.Find("*", Type.Missing, Type.Missing,
                        LookAt: Microsoft.Office.Interop.Excel.XlLookAt.xlPart,
                        SearchOrder: Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                        SearchDirection: Microsoft.Office.Interop.Excel.XlSearchDirection.xlPrevious);
                    if (fcell != null)
                    {
                        colCount = fcell.Column;
                        Marshal.ReleaseComObject(fcell);
                    }

                    var lcell = usedRange.Find("*", Type.Missing, Type.Missing,
                        LookAt: Microsoft.Office.Interop.Excel.XlLookAt.xlPart,
                        SearchOrder: Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows,
                        SearchDirection: Microsoft.Office.Interop.Excel.XlSearchDirection.xlPrevious);
                    if (lcell != null)
                    {
                        rowCount = lcell.Row;
                        Marshal.ReleaseComObject(lcell);
                    }

                    // metrics runs inside the GetMetric callback, before usedRange, sheetRows and
                    // sheetColumns are released below, so reading sheetRows.Count and
                    // sheetColumns.Count is still valid here.
                    metrics(sheetRows.Count, sheetColumns.Count, rowCount, colCount);
                });

                Marshal.ReleaseComObject(usedRange);
            }

            Marshal.ReleaseComObject(sheetRows);
            Marshal.ReleaseComObject(sheetColumns);
        }

        /// <summary>
        /// Returns the range's values as a 2-D array indexed from [1,1], or null for a null range.
        /// The cell count decides the shape. More than one cell casts the value read by
        /// CellValue.GetValue to object[,]. One cell, or a null Cells that leaves count at 1, puts
        /// the single value into a new 1×1 array with lower bounds 1, so callers index both cases
        /// the same way.
        /// </summary>
        internal static object[,] GetValues(Microsoft.Office.Interop.Excel.Range range)
        {
            object[,] values = null;
            if (range != null)
            {
                int count = 1;
                var cells = range.Cells;
                if (cells != null)
                {
                    count = cells.Count;
                    Marshal.ReleaseComObject(cells);
                }

                var value = CellValue.GetValue(range);
                if (count > 1)
                {
                    values = (object[,])value;
                }
                else
                {
                    values = (object[,])Array.CreateInstance(
                        typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
                    values.SetValue(value, 1, 1);
                }
            }
            return values;
        }
        internal static bool IsEmptyRange(Microsoft.Office.Interop.Excel.Range range)
        {
            return adxRangeUtils.IsEmptyValuesRange(range);
        }

        /// <summary>
        /// Clears the range's contents. If ClearContents throws, it instead writes an array of
        /// nulls sized to the range's rows and columns through set_Value, which also empties the
        /// cells. An exception from that fallback is not caught.
        /// </summary>
        internal static void ClearContent(Microsoft.Office.Interop.Excel.Range range)
        {
            var destRg = range;
            bool done = false;
            try
            {
                destRg.ClearContents();
                done = true;
            }
            catch (Exception) { }
            if (!done)
            {
                ExcelHelperLocal.GetMetric(destRg, (row, col, rowCount, colCount) =>
                {
                    object[,] values = (object[,])Array.CreateInstance(
                        typeof(object), new int[] { rowCount, colCount }, new int[] { 1, 1 });
                    destRg.set_Value(Type.Missing, values);
                });
            }
        }
        
        /// <summary>
        /// Writes the whole array to destRange in one set_Value call. Failures are logged through
        /// AddinManager.Logger and adxUtils.WriteLine and then swallowed, so callers get no signal.
        /// </summary>
        internal static void SetValues(
        Microsoft.Office.Interop.Excel.Range destRange, object[,] values)
        {
            try
            {
                destRange.set_Value(Type.Missing, values);
            }
            catch (Exception x)
            {
                AddinManager.Logger.AddException("SetValues", x);
                adxUtils.WriteLine("!!! SetValues error: " + x.Message);
            }
        }

        /// <summary>
        /// Sets NumberFormatLocal, so format is read using the user's locale conventions. Errors
        /// are logged the same way as in SetValues and are not rethrown.
        /// </summary>
        internal static void SetNumberFormat(
        Microsoft.Office.Interop.Excel.Range range, string format)
        {
            try
            {
                range.NumberFormatLocal = format;
            }
            catch (Exception x)
            {
                AddinManager.Logger.AddException("SetNumberFormat", x);
                adxUtils.WriteLine("!!! SetNumberFormat error: " + x.Message);
            }
        }

        /// <summary>
        /// Passes the matching special cells of range to getSpecial, then releases them. For
        /// constants the selection is limited to numbers, text and logicals, which leaves constant
        /// error values out. SpecialCells throws when nothing matches. That exception, like any
        /// other here including one from getSpecial, is swallowed, and getSpecial is then not
        /// called or not completed.
        /// </summary>
        internal static void GetSpecialCells(Microsoft.Office.Interop.Excel.Range range,
            Microsoft.Office.Interop.Excel.XlCellType cellType, Action<Microsoft.Office.Interop.Excel.Range> getSpecial)
        {
            Microsoft.Office.Interop.Excel.Range er = null;
            try
            {
                if(cellType == XlCellType.xlCellTypeConstants)
                    er = range.SpecialCells(cellType,
                        XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues | XlSpecialCellsValue.xlLogical);
                else
                    er = range.SpecialCells(cellType, Type.Missing);
                if (er != null)
                {
                    getSpecial(er);
                    Marshal.ReleaseComObject(er);
                }
            }
            catch (Exception)
            {}
        }
        /// <summary>
        /// Passes the part of range below its first headerRows rows. Resize keeps the top-left cell
        /// and shortens the height, then Offset moves the block down. For example, A1:C10 with
        /// headerRows 2 becomes A1:C8, then A3:C10. When the range has headerRows rows or fewer,
        /// getData is not called.
        /// </summary>
        internal static void GetBodyRange(Microsoft.Office.Interop.Excel.Range range, int headerRows,
            Action<Microsoft.Office.Interop.Excel.Range> getData)
        {
            var rows = range.Rows;
            if (rows != null)
            {
                if (rows.Count > headerRows)
                {
                    var rg = range.get_Resize(rows.Count - headerRows, Type.Missing);
                    if (rg != null)
                    {
                        var brg = rg.get_Offset(headerRows, Type.Missing);
                        if (brg != null)
                        {
                            getData(brg);
                            Marshal.ReleaseComObject(brg);
                        }
                        Marshal.ReleaseComObject(rg);
                    }
                }
                Marshal.ReleaseComObject(rows);
            }
        }
        /// <summary>
        /// Returns the displayed Text of the cell from GetCells(row, column), which can differ from
        /// the stored value when a number format applies. Any exception gives an empty string.
        /// </summary>
        internal static string GetCellText(Microsoft.Office.Interop.Excel.Range range, int row, int column)
        {
            string res = string.Empty;
            try
            {
                var cl = range.GetCells(row, column);
                if (cl != null)
                {
                    var txt = cl.Text;
                    if (txt != null)
                        res = txt.ToString(); 
                    Marshal.ReleaseComObject(cl);
                }
            }
            catch (Exception)
            {
            }
            return res;
        }
        /// <summary>
        /// Builds an ErrorWrapper for one of the ExcelError codes. With no argument it uses
        /// ErrValue.
        /// </summary>
        internal static ErrorWrapper CreateCVErr(int cvErr = (int)ExcelError.ErrValue)
        {
            return new ErrorWrapper(cvErr);
        }
        internal enum ListObjectRange
        {
            Entire,
            Header,
            Body,
            InsertRow,
            Totals
        }
        /// <summary>
        /// Picks one part of a table by kind, passes it to getRange, and releases it afterwards. A
        /// part the table doesn't currently have comes back null, such as the totals row when it is
        /// hidden, and then getRange is not called. A null lObj does nothing.
        /// </summary>
        internal static void GetListObjectRange(Microsoft.Office.Interop.Excel.ListObject lObj, 
            ListObjectRange kind, Action<Microsoft.Office.Interop.Excel.Range> getRange)
        {
            if (lObj != null)
            {
                Microsoft.Office.Interop.Excel.Range rg = null;
                switch (kind)
                {
                    case ListObjectRange.Entire:
                        rg = lObj.Range;
                        break;
                    case ListObjectRange.Header:
                        rg = lObj.HeaderRowRange;
                        break;
                    case ListObjectRange.Body:
                        rg = lObj.DataBodyRange;
                        break;
                    case ListObjectRange.InsertRow:
                        rg = lObj.InsertRowRange;
                        break;
                    case ListObjectRange.Totals:
                        rg = lObj.TotalsRowRange;
                        break;
                }
                if (rg != null)
                {
                    getRange(rg);
                    Marshal.ReleaseComObject(rg);
                }
            }
        }
        /// <summary>
        /// Passes the result of GetCells(rowIndex) on range to getCell and releases it after the
        /// callback returns.
        /// </summary>
        internal static void GetCell(Microsoft.Office.Interop.Excel.Range range,
           int rowIndex, Action<Microsoft.Office.Interop.Excel.Range> getCell)
        {
            var rg = range.GetCells(rowIndex);
            if (rg != null)
            {
                getCell(rg);
                Marshal.ReleaseComObject(rg);
            }
        }
        /// <summary>
        /// Walks the areas from 1 to Count, passing each area with its 1-based index. getArea
        /// returns true to continue and false to stop. Each area is released before the loop checks
        /// whether to stop.
        /// </summary>
        internal static void EnumAreas(Microsoft.Office.Interop.Excel.Areas areas,
          Func<Microsoft.Office.Interop.Excel.Range, int, bool> getArea)
        {
            for (int i = 1; i <= areas.Count; i++)
            {
                var rg = areas[i];
                if (rg != null)
                {
                    bool done = !getArea(rg, i);
                    Marshal.ReleaseComObject(rg);
                    if (done)
                        break;
                }
            }
        }
        /// <summary>
        /// Calls callback with each open workbook, from 1 to Count. The workbook objects are not
        /// released here, so the callback owns them. A null callback makes the loop do nothing, and
        /// Count is read again on every pass.
        /// </summary>
        internal static void EnumWorkbooks(
            _Application xlApp, Action<_Workbook> callback)
        {
            var books = xlApp.Workbooks;
            if(books != null)
            {
                if(books.Count > 0)
                {
                    for(int i = 1; i <= books.Count; i++)
                    {
                        if (callback != null)
                            callback(books.get_Item(i));
                    }
                }
                Marshal.ReleaseComObject(books);
            }
        }

        /// <summary>
        /// Calls callback with each item of the workbook's Worksheets collection that casts to
        /// _Worksheet. Items passed on are left for the callback to release; items that don't cast
        /// are released here.
        /// </summary>
        internal static void EnumWorksheets(
            _Workbook wb, Action<_Worksheet> callback)
        {
            var sheets = wb.Worksheets;
            if (sheets != null)
            {
                if (sheets.Count > 0)
                {
                    for (int i = 1; i <= sheets.Count; i++)
                    {
                        if (callback != null)
                        {
                            var sheet = sheets.get_Item(i);
                            if (sheet != null)
                            {
                                var wsh = sheet as _Worksheet;
                                if (wsh != null)
                                    callback(wsh);
                                else
                                    Marshal.ReleaseComObject(sheet);
                            }
                        }
                    }
                }
                Marshal.ReleaseComObject(sheets);
            }
        }

        /// <summary>
        /// Calls getFilter with each Filter of the sheet's AutoFilter and its 1-based position,
        /// which follows the columns of the filtered range. A sheet without an AutoFilter returns
        /// null from AutoFilter, so nothing is called. Each filter is released after its callback.
        /// </summary>
        internal static void EnumFilters(_Worksheet sheet, Action<Filter, int> getFilter)
        {
            if(sheet != null)
            {
                var autoFilter = sheet.AutoFilter;
                if(autoFilter != null)
                {
                    var fs = autoFilter.Filters;
                    if(fs != null)
                    {
                        if(fs.Count > 0)
                        {
                            for(int i = 1; i <= fs.Count; i++)
                            {
                                var f = fs[i];
                                if(f != null)
                                {
                                    getFilter(f, i);
                                    Marshal.ReleaseComObject(f);
                                }
                            }
                        }
                        Marshal.ReleaseComObject(fs);
                    }                    
                    Marshal.ReleaseComObject(autoFilter);
                }
            }
        }
        /// <summary>
        /// Reads Visible of the workbook's first window. Any exception, such as a workbook with no
        /// windows, returns false.
        /// </summary>
        internal static bool IsWorkbookVisible(_Workbook book)
        {
            bool visible = false;
            try
            {
                var window = book.Windows[1];
                if (window != null)
                {
                    visible = window.Visible;
                    Marshal.ReleaseComObject(window);
                }
            }
            catch(Exception)
            {
                return false;
            }
            return visible;
        }
        /// <summary>
        /// Only xlSheetVisible counts. Hidden sheets, very hidden sheets and a null sheet all give
        /// false.
        /// </summary>
        internal static bool IsWorksheetVisible(_Worksheet sheet)
        {
            return sheet != null && sheet.Visible == XlSheetVisibility.xlSheetVisible;
        }
        /// <summary>
        /// Tests whether two rectangles overlap, using GetMetric's first row, first column and
        /// counts, with each axis treated as covering [start, start + count). A1:B2 (1,1,2,2) and
        /// B2:C3 (2,2,2,2) overlap, since 2 &lt; 3 and 1 &lt; 4 on both axes. A1:B2 and C1:C5
        /// don't, since column 3 is not below 1 + 2. A null range leaves the result false.
        /// </summary>
        internal static bool IsIntersected(Microsoft.Office.Interop.Excel.Range range1, Microsoft.Office.Interop.Excel.Range range2)
        {
            bool res = false;
            GetMetric(range1, (row1, col1, rowCount1, colCount1) =>
            {
                GetMetric(range2, (row2, col2, rowCount2, colCount2) =>
                {
                    res = (row2 < row1 + rowCount1) && (row1 < row2 + rowCount2)
                    && (col2 < col1 + colCount1) && (col1 < col2 + colCount2);
                });
            });
            return res;
        }
        /// <summary>
        /// Returns a block of count columns directly to the right of range, with the same rows. The
        /// range is resized to count columns at its top-left cell, then shifted right by its own
        /// column count. For example, B2:D5 with count 2 becomes B2:C5, then E2:F5. The caller
        /// releases the result.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range GetResizeRight(
            Microsoft.Office.Interop.Excel.Range range, int count)
        {
            Microsoft.Office.Interop.Excel.Range rg = null;
            var columns = range.Columns;
            if(columns != null)
            {
                var rg1 = range.get_Resize(Type.Missing, count);
                rg = rg1.get_Offset(Type.Missing, columns.Count);
                Marshal.ReleaseComObject(rg1);
                Marshal.ReleaseComObject(columns);
            }
            return rg;
        }
        /// <summary>
        /// Returns a block of count rows with the range's columns, placed start rows below the
        /// range's top row. A start of 0 or less, or beyond the row count, becomes the row count,
        /// so by default the block sits just below the range. For example, A1:C10 with count 3
        /// gives A1:C3 moved down 10 rows, which is A11:C13. With start 4 the result is A5:C7,
        /// inside the range.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range GetResizeBottom(Microsoft.Office.Interop.Excel.Range range, 
            int count, int start = -1)
        {
            Microsoft.Office.Interop.Excel.Range rg = null;
            var rows = range.Rows;
            if (rows != null)
            {
                if (start <= 0 || start > rows.Count )
                    start = rows.Count;
                var rg1 = range.get_Resize(count, Type.Missing);
                rg = rg1.get_Offset(start, Type.Missing);
                Marshal.ReleaseComObject(rg1);
                Marshal.ReleaseComObject(rows);
            }
            return rg;
        }
        /// <summary>
        /// Passes the range without its first count rows, so A1:C10 with count 1 gives A2:C10.
        /// getResize returns false to let this method release that range, or true to keep it.
        /// Nothing is called unless the range has more than count rows.
        /// </summary>
        internal static void GetResizeBottom(Microsoft.Office.Interop.Excel.Range range, int count,
            Func<Microsoft.Office.Interop.Excel.Range, bool> getResize)
        {
            var rows = range.Rows;
            if(rows != null && rows.Count > count)
            {
                var rg1 = range.get_Resize(rows.Count - count, Type.Missing);
                var rg2 = rg1.get_Offset(count, Type.Missing);
                if(rg2 != null)
                {
                    if (!getResize(rg2))
                        Marshal.ReleaseComObject(rg2);
                    Marshal.ReleaseComObject(rg1);
                }
                Marshal.ReleaseComObject(rows);
            }
        }
        /// <summary>
        /// Returns a rowsCount by columnsColunt block whose top-left is at the 1-based row and
        /// column inside range. A row or column of 0 or less means no offset on that axis, and a
        /// value past the range's last row or column is clamped to it. For example, A1:J10 with row
        /// 3, column 2, 4 rows and 5 columns resizes to A1:E4, then offsets by 2 and 1, giving
        /// B3:F6. Row 15 would be clamped to an offset of 9.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range GetResize(Microsoft.Office.Interop.Excel.Range range,
            int row, int column, int rowsCount, int columnsColunt)
        {
            Microsoft.Office.Interop.Excel.Range rg = null;
            
            object rowOffset = row > 0 ? row : Type.Missing;
            // Type.Missing is one shared object, so this reference comparison tells whether a row
            // offset was requested.
            if (rowOffset != Type.Missing)
            {
                var rows = range.Rows;
                if (rows != null)
                {
                    rowOffset = row < rows.Count ? row - 1 : rows.Count - 1;
                    Marshal.ReleaseComObject(rows);
                }
            }

            object colOffset = column > 0 ? column : Type.Missing;
            if (colOffset != Type.Missing)
            {
                var columns = range.Columns;
                if (columns != null)
                {
                    colOffset = column < columns.Count ? column - 1 : columns.Count - 1;
                    Marshal.ReleaseComObject(columns);
                }
            }
            
            var rg1 = range.get_Resize(rowsCount, columnsColunt);
            rg = rg1.get_Offset(rowOffset, colOffset);
            Marshal.ReleaseComObject(rg1);

            return rg;
        }

        /// <summary>
        /// Extends selection upward by count rows and keeps its bottom edge. For example, A5:C8
        /// with count 2 is offset to A3:C6, then resized to 6 rows, giving A3:C8. It only runs when
        /// the top row is greater than count, so the new top row is at least 1. getRange returns
        /// true to let this method release the new range.
        /// </summary>
        internal static void GrowTop(Microsoft.Office.Interop.Excel.Range selection, int count,
            Func<Microsoft.Office.Interop.Excel.Range, bool> getRange)
        {
            var rows = selection.Rows;
            if (selection.Row > count)
            {
                var rg1 = selection.get_Offset(-count);
                var rg = rg1.get_Resize(rows.Count + count);
                if (getRange(rg))
                    Marshal.ReleaseComObject(rg);
                Marshal.ReleaseComObject(rg1);
            }
            Marshal.ReleaseComObject(rows);
        }
        /// <summary>
        /// Drops count rows from the top of selection, so A5:C8 with count 1 becomes A6:C8. Nothing
        /// is called unless the selection has more than count rows. getRange returns true to let
        /// this method release the result.
        /// </summary>
        internal static void ReduceTop(Microsoft.Office.Interop.Excel.Range selection, int count,
            Func<Microsoft.Office.Interop.Excel.Range, bool> getRange)
        {
            var rows = selection.Rows;
            if (rows.Count > count)
            {
                var rg1 = selection.get_Offset(count);
                var rg = rg1.get_Resize(rows.Count - count);
                if (getRange(rg))
                    Marshal.ReleaseComObject(rg);
                Marshal.ReleaseComObject(rg1);
            }
            Marshal.ReleaseComObject(rows);
        }

        /// <summary>
        /// Inserts count whole columns directly to the right of range and returns the new columns
        /// limited to range's rows, or null on failure. The target block from GetResizeRight is
        /// widened to entire columns and shifted right. The block is then computed again from
        /// range, which now sits beside the inserted empty columns. An exception from Insert goes
        /// to getError when one is given.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range InsertColumnsAfter(
            Microsoft.Office.Interop.Excel.Range range, int count, Action<Exception> getError = null)
        {
            Microsoft.Office.Interop.Excel.Range outRg = null;
            var rg = GetResizeRight(range, count);
            if(rg != null)
            {
                var cols = rg.EntireColumn;
                if (cols != null)
                {
                    try
                    {
                        cols.Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);
                        outRg = GetResizeRight(range, count);
                    }
                    catch (Exception x)
                    {
                        if (getError != null)
                            getError(x);
                    }
                    Marshal.ReleaseComObject(cols);
                }
                Marshal.ReleaseComObject(rg);
            }
            return outRg;
        }

        /// <summary>
        /// Inserts count rows of cells where GetResizeBottom places them for start, and returns the
        /// new block. On failure it returns null and passes the exception to getError.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range InsertRowsAfter(
            Microsoft.Office.Interop.Excel.Range range, int count, int start = -1, Action<Exception> getError = null)
        {
            Microsoft.Office.Interop.Excel.Range outRg = null;
            var rg = GetResizeBottom(range, count, start);
            if (rg != null)
            {
                var rows = rg.EntireRow;
                if (rows != null)
                {
                    try
                    {
                        // Insert is called on the block itself, not on its EntireRow, so only
                        // cells in the range's columns shift down; cells in other columns stay
                        // where they are.
                        rg.Insert(XlInsertShiftDirection.xlShiftDown);
                        outRg = GetResizeBottom(range, count, start);
                    }
                    catch (Exception x)
                    {
                        outRg = null;
                        if (getError != null)
                            getError(x);
                    }
                    Marshal.ReleaseComObject(rows);
                }
                Marshal.ReleaseComObject(rg);
            }
            return outRg;
        }

        /// <summary>
        /// Calls callback with the range's first row, first column, row count and column count,
        /// then releases the Rows and Columns objects. For example, A2:C5 gives 2, 1, 4, 3. A null
        /// range does nothing.
        /// </summary>
        internal static void GetMetric(Microsoft.Office.Interop.Excel.Range range, Action<int,int,int,int> callback)
        {
            if (range != null)
            {
                var columns = range.Columns;
                var rows = range.Rows;
                callback(range.Row, range.Column, rows.Count, columns.Count);
                Marshal.ReleaseComObject(rows);
                Marshal.ReleaseComObject(columns);
            }
        }
        /// <summary>
        /// Returns the sheet range between two corner cells from the sheet's GetCells: (row, col)
        /// and (row + rowCount, col + colCount). The counts are added to the start directly,
        /// without subtracting one.
        /// </summary>
        internal static Microsoft.Office.Interop.Excel.Range GetRange(Microsoft.Office.Interop.Excel._Worksheet sheet, int row, int col, int rowCount, int colCount)
        {
            var first = sheet.GetCells(row, col);
            var last = sheet.GetCells(row + rowCount, col + colCount);
            var rg = sheet.get_Range(first, last);
            Marshal.ReleaseComObject(first);
            Marshal.ReleaseComObject(last);
            return rg;
        }
        /// <summary>
        /// Passes the range's worksheet, and the workbook that is its Parent, to callback, then
        /// releases both, so callback must not keep them. Nothing is called when range is null or
        /// the parent doesn't cast to _Workbook.
        /// </summary>
        internal static void GetWorkbook(Microsoft.Office.Interop.Excel.Range range, Action<_Workbook, _Worksheet> callback)
        {
            if (range != null)
            {
                _Worksheet sheet = range.Worksheet;
                if (sheet != null)
                {
                    var wb = sheet.Parent as _Workbook;
                    if (wb != null)
                    {
                        if (callback != null)
                            callback(wb, sheet);
                        Marshal.ReleaseComObject(wb);
                    }
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }
        /// <summary>
        /// Passes the workbook's active sheet only when it is a worksheet; a chart sheet fails the
        /// cast, and callback is skipped. The sheet is released after the callback.
        /// </summary>
        internal static void GetActiveSheet(_Workbook wb, Action<_Worksheet> callback)
        {
            if (wb != null)
            {
                var sheet = wb.ActiveSheet as _Worksheet;
                if (sheet != null)
                {
                    if (callback != null)
                        callback(sheet);
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }
        /// <summary>
        /// Activates the range's worksheet before selecting the range, because Select fails on a
        /// sheet that isn't active. A failing Select is ignored, while a failing Activate
        /// propagates.
        /// </summary>
        internal static void ActivateRange(Microsoft.Office.Interop.Excel.Range range)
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
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }
        /// <summary>
        /// Passes each column of range with its 1-based index. Here action returns true to stop,
        /// the opposite of EnumAreas. Each column is released before the check.
        /// </summary>
        internal static void EnumColumns(Microsoft.Office.Interop.Excel.Range range, Func<Microsoft.Office.Interop.Excel.Range, int,bool> action)
        {
            var cols = range.Columns;
            if (cols != null)
            {
                for(int i = 1; i <= cols.Count; i++)
                {
                    var colRg = cols[i, Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                    if (colRg != null)
                    {
                        var done = action(colRg, i);
                        Marshal.ReleaseComObject(colRg);
                        if (done)
                            break;
                    }
                }
                Marshal.ReleaseComObject(cols);
            }
        }
        /// <summary>
        /// Returns the address from GetLocalAddress(true), or an empty string for a null range.
        /// Unless full is set, everything up to and including the last '!' is removed, so
        /// 'Sheet1!$A$1' becomes '$A$1'. An address without '!' is returned unchanged. xlApp is not
        /// read.
        /// </summary>
        internal static string GetAddressLocal(_Application xlApp, Microsoft.Office.Interop.Excel.Range range, bool full = false)
        {
            if (range == null)
                return string.Empty;

            string address = range.GetLocalAddress(true);
            if (!full)
            {
                int index = address.LastIndexOf('!');
                if (index > 0)
                {
                    address = address.Remove(0, index + 1);
                }
            }
            return address;
        }

        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26. For 28, modulo (27 %
        /// 26) = 1 gives 'B' and dividend (28 - 1) / 26 = 1. The next pass gives modulo 0, so 'A',
        /// and dividend 0, so the result is 'AB'. For 26, a single pass gives 'Z'.
        /// </summary>
        internal static string GetColumnLetter(int colNumber)
        {
            int dividend = colNumber;
            int modulo;
            string columnName = String.Empty;
            do
            {
                modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = ((dividend - modulo) / 26);
            } while (dividend > 0);
            return columnName;
        }
        /// <summary>
        /// Color.Empty removes the fill by setting no pattern. Any other color sets a solid pattern
        /// and the OLE form of the color, which Interior.Color expects.
        /// </summary>
        internal static void FillBackground(Microsoft.Office.Interop.Excel.Range range, Color color)
        {
            var interior = range.Interior;
            if (color == Color.Empty)
            {
                interior.Pattern = XlPattern.xlPatternNone;
            }
            else
            {
                interior.Pattern = XlPattern.xlPatternSolid;
                interior.Color = ColorTranslator.ToOle(color);
            }
            Marshal.ReleaseComObject(interior);
        }
    }
}
