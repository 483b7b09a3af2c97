/*
 * Wraps Excel interop calls that read, locate, reshape, insert and enumerate ranges, sheets,
 * workbooks, tables and filters. Most methods hand a COM object to a callback and then release it
 * with Marshal.ReleaseComObject, so callers must not keep such references past the callback unless
 * a Func return value or a note below says otherwise. Range geometry comes from GetMetric, which
 * supplies the top-left row and column and the row and column counts to several other methods.
 * Many Excel failures are caught and turned into null results, empty strings, error callbacks or
 * log entries instead of being thrown.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.XL;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Excel helper
    /// </summary>
    [ComVisible(false)]
    internal class ExcelHelper
    {
        /// <summary>
        /// Passes the top-left cell of range to getCell. Returning true lets this method release
        /// the cell, while false leaves the COM reference with the callback. A null range or null
        /// callback does nothing.
        /// </summary>
        internal static void GetFirstCell(Range range, Func<Range, bool> getCell)
        {
            if (range != null && getCell != null)
            {
                var cell = adxRangeUtils.GetCells(range, 1, 1);
                if (getCell(cell))
                {
                    Marshal.ReleaseComObject(cell);
                    cell = null;
                }
            }
        }

        /// <summary>
        /// Resolves an address through the add-in utilities' local-address parser. A blank address
        /// calls errorHandler with null, and a parse failure calls it with the exception message,
        /// so the handler can tell missing input from bad input. Both cases return null.
        /// </summary>
        internal static Range GetRangeByAddress(string address, Action<string> errorHandler)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                if (errorHandler != null)
                {
                    errorHandler(null);
                }
                return null;
            }

            Range result = null;
            try
            {
                result = adxRangeUtils.GetRangeByAddressLocal(address);
            }
            catch (Exception ex)
            {
                result = null;
                if (errorHandler != null)
                {
                    errorHandler(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// In A1 mode the address is resolved on the given sheet. In R1C1 mode it is first
        /// converted to A1 and then resolved on the same sheet. Any failure returns null and
        /// passes the message to errorHandler.
        /// </summary>
        internal static Range GetRangeByAddress(_Application xlApp, _Worksheet sheet, string address, Action<string> errorHandler)
        {
            Range result = null;
            try
            {
                if (xlApp.ReferenceStyle == XlReferenceStyle.xlA1)
                {
                    result = sheet.Range[address];
                }
                else
                {
                    // Missing arguments leave the absolute-reference and relative-to settings of
                    // ConvertFormulaLocal at their defaults.
                    var converted = adxExcelUtils.Application.ConvertFormulaLocal(
                        address, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
                    result = sheet.Range[converted];
                }
            }
            catch (Exception ex)
            {
                result = null;
                if (errorHandler != null)
                {
                    errorHandler(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Reports, through metrics, the whole sheet's row and column counts plus the row and
        /// column of the last non-empty cell. UsedRange can reach past real content, for example
        /// into formatted empty cells, so two backward wildcard Finds locate the last cell that
        /// holds anything. If a Find returns null, the UsedRange's own row or column count is kept.
        /// </summary>
        internal static void GetSheetMetrics(_Worksheet sheet, Action<int, int, int, int> metrics)
        {
            var sheetRows = sheet.Rows;
            var sheetColumns = sheet.Columns;
            var usedRange = sheet.UsedRange;
            if (usedRange != null)
            {
                GetMetric(usedRange, (row, col, rowCount, colCount) => {
                    // Searching by columns from the end returns a cell in the rightmost used
                    // column. Its absolute sheet column number becomes colCount, not a count
                    // relative to UsedRange: content ending in column F gives 6 even if UsedRange
                    // starts at column C.
                    var firstColumn = usedRange.Find(
                        "*", // What:=
                        Missing.Value, // After:=Missing.Value
                        Missing.Value, // LookIn:=Missing.Value
                        XlLookAt.xlPart, // LookAt: XlLookAt.xlPart                  
                        XlSearchOrder.xlByColumns, // SearchOrder: XlSearchOrder.xlByColumns
                        XlSearchDirection.xlPrevious, // SearchDirection: XlSearchDirection.xlPrevious
                        Missing.Value, // MatchCase:=Missing.Value
                        Missing.Value, // MatchByte:=Missing.Value
                        Missing.Value // SearchFormat:=Missing.Value
                    );
                    if (firstColumn != null)
                    {
                        colCount = firstColumn.Column;
                        Marshal.ReleaseComObject(firstColumn);
                    }

                    // The same backward search by rows yields the last used row number, e.g. 40
                    // when content ends on row 40.
                    var firstRow = usedRange.Find(
                        "*", // What:=
                        Missing.Value, // After:=Missing.Value
                        Missing.Value, // LookIn:=Missing.Value
                        XlLookAt.xlPart, // LookAt: XlLookAt.xlPart
                        XlSearchOrder.xlByRows, // SearchOrder: XlSearchOrder.xlByRows
                            XlSearchDirection.xlPrevious, // SearchDirection: XlSearchDirection.xlPrevious
                            Missing.Value, // MatchCase:=Missing.Value
                            Missing.Value, // MatchByte:=Missing.Value
                            Missing.Value // SearchFormat:=Missing.Value
                    );
                    if (firstRow != null)
                    {
                        rowCount = firstRow.Row;
                        Marshal.ReleaseComObject(firstRow);
                    }

                    // sheetRows.Count and sheetColumns.Count are the dimensions of the entire
                    // sheet, not of the used area.
                    metrics(sheetRows.Count, sheetColumns.Count, rowCount, colCount);
                });
                // UsedRange is released only after GetMetric has run the callback, because both
                // Finds inside it still use UsedRange.
                Marshal.ReleaseComObject(usedRange);
            }
            Marshal.ReleaseComObject(sheetRows);
            Marshal.ReleaseComObject(sheetColumns);
        }

        /// <summary>
        /// Returns range values as a 1-based 2-D array. Excel returns a bare scalar for a single
        /// cell, so the cell count is checked and a lone value is wrapped in a 1x1 array with lower
        /// bounds 1. Callers can then index every result the same way. A null range yields null.
        /// </summary>
        internal static object[,] GetValues(Range range)
        {
            object[,] result = null;
            if (range != null)
            {
                // Starts at 1 so that a null Cells collection takes the single-value path.
                var count = 1;
                var cells = range.Cells;
                if (cells != null)
                {
                    count = cells.Count;
                    Marshal.ReleaseComObject(cells);
                }

                var range_value = CellValue.GetValue(range);
                if (count > 1)
                {
                    result = (object[,])range_value;
                }
                else
                {
                    result = (object[,])Array.CreateInstance(typeof(object),
                                 new int[] { 1, 1 }, new int[] { 1, 1 });
                    result.SetValue(range_value, 1, 1);
                }
            }

            return result;
        }

        internal static bool IsEmptyRange(Range range)
        {
            return adxRangeUtils.IsEmptyValuesRange(range);
        }

        /// <summary>
        /// Clears contents. If ClearContents throws, it falls back to writing an all-null array
        /// sized by GetMetric, which empties the values the same way. Exceptions raised by the
        /// fallback are not caught here.
        /// </summary>
        internal static void ClearContent(Range range)
        {
            var success = false;
            try
            {
                range.ClearContents();
                success = true;
            }
            catch (Exception)
            {
            }

            if (!success)
            {
                GetMetric(range, (row, col, rowCount, colCount) =>
                {
                    // For a 3x2 range this builds a 1-based 3x2 array of nulls.
                    var vals = (object[,])Array.CreateInstance(typeof(object),
                        new int[] { rowCount, colCount }, new int[] { 1, 1 });
                    range.Value = vals;
                });
            }
        }

        /// <summary>
        /// Writes all values in one call. A failure is logged and written to debug output but not
        /// rethrown, so the caller carries on as if the write succeeded.
        /// </summary>
        internal static void SetValues(Range destRange, object[,] values)
        {
            try
            {
                destRange.Value = values;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("SetValues", ex);
                adxUtils.WriteLine("!!! SetValues error: " + ex.Message, null);
            }
        }

        /// <summary>
        /// Sets the locale-specific number format. Failures are logged and not rethrown, as in
        /// SetValues.
        /// </summary>
        internal static void SetNumberFormat(Range range, string format)
        {
            try
            {
                range.NumberFormatLocal = format;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("SetNumberFormat", ex);
                adxUtils.WriteLine("!!! SetNumberFormat error: " + ex.Message, null);
            }
        }

        /// <summary>
        /// Passes the cells of the given special type to getSpecial, then releases them. For
        /// constants only numbers, text and logicals are requested, so error constants are left
        /// out. Excel throws when no cells match; the catch absorbs that, and the callback is then
        /// not called.
        /// </summary>
        internal static void GetSpecialCells(Range range, XlCellType cellType, Action<Range> getSpecial)
        {
            Range special = null;
            try
            {
                if (cellType == XlCellType.xlCellTypeConstants)
                {
                    special = range.SpecialCells(cellType, XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues |
                        XlSpecialCellsValue.xlLogical);
                }
                else
                {
                    special = range.SpecialCells(cellType);
                }

                if (special != null)
                {
                    getSpecial(special);
                    Marshal.ReleaseComObject(special);
                    special = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gives getData the range minus its first headerRows rows. It resizes to the shorter
        /// height, then shifts down by headerRows. For a 10-row range with 2 header rows that is
        /// rows 3-10. If the range has no more rows than headerRows, getData is not called.
        /// </summary>
        internal static void GetBodyRange(Range range, int headerRows, Action<Range> getData)
        {
            var rows = range.Rows;
            if (rows != null)
            {
                if (rows.Count > headerRows)
                {
                    var resize = range.Resize[rows.Count - headerRows];
                    if (resize != null)
                    {
                        var offset = resize.Offset[headerRows];
                        if (offset != null)
                        {
                            getData(offset);
                            Marshal.ReleaseComObject(offset);
                            offset = null;
                        }
                        Marshal.ReleaseComObject(resize);
                        resize = null;
                    }
                }
                Marshal.ReleaseComObject(rows);
                rows = null;
            }
        }

        /// <summary>
        /// Reads the displayed, formatted text of the cell at row and column relative to range. Any
        /// failure or null text yields an empty string.
        /// </summary>
        internal static string GetCellText(Range range, int row, int column)
        {
            var result = string.Empty;
            try
            {
                var top_left = adxRangeUtils.GetCells(range, row, column);
                if (top_left != null)
                {
                    var text = top_left.Text;
                    if (text != null)
                    {
                        result = text.ToString();
                    }

                    Marshal.ReleaseComObject(top_left);
                    top_left = null;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Wraps an error code in ErrorWrapper so that assigning it through COM produces an Excel
        /// error value rather than a number.
        /// </summary>
        internal static ErrorWrapper CreateCVErr(int cvErr = unchecked((int)0x800A07DF))
        {
            return new ErrorWrapper(cvErr);
        }
        /// <summary>
        /// Selects which part of a table GetListObjectRange returns.
        /// </summary>
        internal enum ListObjectRange
        {
            Entire,
            Header,
            Body,
            InsertRow,
            Totals
        }

        /// <summary>
        /// Passes the chosen table part to getRange and releases it afterwards. When Excel reports
        /// that part as null, such as an absent totals or insert row, the callback is skipped.
        /// </summary>
        internal static void GetListObjectRange(ListObject lObj, ListObjectRange kind, Action<Range> getRange)
        {
            if (lObj != null)
            {
                Range range = null;
                switch (kind)
                {
                    case ListObjectRange.Entire:
                        range = lObj.Range;
                        break;
                    case ListObjectRange.Header:
                        range = lObj.HeaderRowRange;
                        break;
                    case ListObjectRange.Body:
                        range = lObj.DataBodyRange;
                        break;
                    case ListObjectRange.InsertRow:
                        range = lObj.InsertRowRange;
                        break;
                    case ListObjectRange.Totals:
                        range = lObj.TotalsRowRange;
                        break;
                }
                if (range != null)
                {
                    getRange(range);
                    Marshal.ReleaseComObject(range);
                    range = null;
                }
            }
        }

        /// <summary>
        /// Passes the cell in column 1 of range at rowIndex to getCell, then releases it, so the
        /// callback must not keep it.
        /// </summary>
        internal static void GetCell(Range range, int rowIndex, Action<Range> getCell)
        {
            var cell = adxRangeUtils.GetCells(range, rowIndex, 1);
            if (cell != null)
            {
                getCell(cell);
                Marshal.ReleaseComObject(cell);
                cell = null;
            }
        }

        /// <summary>
        /// Visits each area in 1-based order. getArea returns true to continue and false to stop;
        /// the area is released before the loop stops. Null areas are skipped.
        /// </summary>
        internal static void EnumAreas(Areas areas, Func<Range, int, bool> getArea)
        {
            for (var idx = 1; idx <= areas.Count; idx++)
            {
                var area = areas[idx];
                if (area != null)
                {
                    var stop = !getArea(area, idx);
                    Marshal.ReleaseComObject(area);
                    area = null;
                    if (stop)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Calls callback for every open workbook, using 1-based indexing. The workbook objects are
        /// not released here, so the callback owns them; only the Workbooks collection is released.
        /// </summary>
        internal static void EnumWorkbooks(_Application xlApp, Action<_Workbook> callback)
        {
            var workbooks = xlApp.Workbooks;
            if (workbooks != null)
            {
                if (workbooks.Count > 0)
                {
                    for (var idx = 1; idx <= workbooks.Count; idx++)
                    {
                        if (callback != null)
                        {
                            callback(workbooks[idx]);
                        }
                    }
                }
                Marshal.ReleaseComObject(workbooks);
                workbooks = null;
            }
        }

        /// <summary>
        /// Passes each worksheet that casts to _Worksheet to callback, which then owns it. Items
        /// that fail the cast are released here. Nothing is fetched when callback is null.
        /// </summary>
        internal static void EnumWorksheets(_Workbook wb, Action<_Worksheet> callback)
        {
            var worksheets = wb.Worksheets;
            if (worksheets != null)
            {
                if (worksheets.Count > 0)
                {
                    for (var idx = 1; idx <= worksheets.Count; idx++)
                    {
                        if (callback != null)
                        {
                            var worksheet = worksheets[idx];
                            if (worksheet != null)
                            {
                                var _sheet = worksheet as _Worksheet;
                                if (_sheet != null)
                                {
                                    callback(_sheet);
                                }
                                else
                                {
                                    Marshal.ReleaseComObject(worksheet);
                                }
                                worksheet = null;
                            }
                        }
                    }
                }
                Marshal.ReleaseComObject(worksheets);
                worksheets = null;
            }
        }

        /// <summary>
        /// Passes each AutoFilter filter to getFilter with its 1-based position, releasing every
        /// filter afterwards. A null sheet or a null AutoFilter does nothing.
        /// </summary>
        internal static void EnumFilters(_Worksheet sheet, Action<Filter, int> getFilter)
        {
            if (sheet != null)
            {
                var autoFilter = sheet.AutoFilter;
                if (autoFilter != null)
                {
                    var filters = autoFilter.Filters;
                    if (filters != null)
                    {
                        if (filters.Count > 0)
                        {
                            for (var idx = 1; idx <= filters.Count; idx++)
                            {
                                var filter = filters[idx];
                                if (filter != null)
                                {
                                    getFilter(filter, idx);
                                    Marshal.ReleaseComObject(filter);
                                    filter = null;
                                }
                            }
                        }
                        Marshal.ReleaseComObject(filters);
                        filters = null;
                    }
                    Marshal.ReleaseComObject(autoFilter);
                    autoFilter = null;
                }
            }
        }

        /// <summary>
        /// Judges visibility by the workbook's first window. A null window or any COM error counts
        /// as hidden.
        /// </summary>
        internal static bool IsWorkbookVisible(_Workbook book)
        {
            var result = false;
            try
            {
                var window = book.Windows[1];
                if (window != null)
                {
                    result = window.Visible;
                    Marshal.ReleaseComObject(window);
                    window = null;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Hidden and very-hidden sheets both return false, because only xlSheetVisible passes.
        /// </summary>
        internal static bool IsWorksheetVisible(_Worksheet sheet)
        {
            return sheet != null && sheet.Visible == XlSheetVisibility.xlSheetVisible;
        }

        /// <summary>
        /// Two ranges overlap when each starts before the other ends, on both axes. Example: rows
        /// 1-3 (row1 1, count 3) and rows 3-4 (row2 3, count 2) pass 3&lt;4 and 1&lt;5, so with
        /// overlapping columns the result is true. Ranges that only touch, like rows 1-3 and 4-5,
        /// fail 4&lt;4.
        /// </summary>
        internal static bool IsIntersected(Range range1, Range range2)
        {
            var result = false;
            GetMetric(range1, (row1, col1, rowCount1, colCount1) =>
            {
                GetMetric(range2, (row2, col2, rowCount2, colCount2) =>
                {
                    result = ((row2 < row1 + rowCount1) && (row1 < row2 + rowCount2) && (col2 < col1 + colCount1) && (col1 < col2 + colCount2));
                });
            });
            return result;
        }

        /// <summary>
        /// Returns a block count columns wide, as tall as range, starting just right of it. It
        /// resizes first, then shifts by the original column count. B2:D5 with count 2 gives E2:F5.
        /// </summary>
        internal static Range GetResizeRight(Range range, int count)
        {
            Range result = null;
            var cols = range.Columns;
            if (cols != null)
            {
                var tmp = range.Resize[Missing.Value, count];
                result = tmp.Offset[Missing.Value, cols.Count];
                Marshal.ReleaseComObject(tmp);
                tmp = null;
                Marshal.ReleaseComObject(cols);
                cols = null;
            }

            return result;
        }

        /// <summary>
        /// Returns count rows of range's width, starting start rows below range's top row. A start
        /// that is not positive or exceeds the row count becomes the row count, which means just
        /// below the range. For A1:C10 with count 3 this gives A11:C13, and with start 4 it gives
        /// A5:C7.
        /// </summary>
        internal static Range GetResizeBottom(Range range, int count, int start = -1)
        {
            Range result = null;
            var rows = range.Rows;
            if (rows != null)
            {
                if ((start <= 0) || (start > rows.Count))
                {
                    start = rows.Count;
                }
                var tmp = range.Resize[count];
                result = tmp.Offset[start];
                Marshal.ReleaseComObject(tmp);
                tmp = null;
                Marshal.ReleaseComObject(rows);
                rows = null;
            }

            return result;
        }

        /// <summary>
        /// Hands getResize the range minus its first count rows, not rows below it: 10 rows with
        /// count 2 gives rows 3-10. Returning true keeps the offset range with the callback; false
        /// releases it here. Nothing is passed when the range has count rows or fewer.
        /// </summary>
        internal static void GetResizeBottom(Range range, int count, Func<Range, bool> getResize)
        {
            var rows = range.Rows;
            if (rows != null && rows.Count > count)
            {
                var resize = range.Resize[rows.Count - count];
                var offset = resize.Offset[count];
                if (offset != null)
                {
                    if (!getResize(offset))
                    {
                        Marshal.ReleaseComObject(offset);
                        offset = null;
                    }
                    Marshal.ReleaseComObject(resize);
                    resize = null;
                }
                Marshal.ReleaseComObject(rows);
                rows = null;
            }
        }

        /// <summary>
        /// Resizes range to rowsCount by columnsColunt and shifts it by a 0-based offset derived
        /// from the 1-based row and column, clamped to the last row or column. A non-positive row
        /// or column passes Missing, so that axis is not shifted. With 10 rows, row 3 gives offset
        /// 2 and row 12 gives offset 9.
        /// </summary>
        internal static Range GetResize(Range range, int row, int column, int rowsCount, int columnsColunt)
        {
            Range result = null;
            var rowArg = row <= 0 ? (object)Missing.Value : row;
            // The reference comparison with the Missing singleton detects the "not given" case,
            // since a boxed int never equals it.
            if (rowArg != Missing.Value)
            {
                var rows = range.Rows;
                if (rows != null)
                {
                    rowArg = row >= rows.Count ? rows.Count - 1 : row - 1;
                    Marshal.ReleaseComObject(rows);
                    rows = null;
                }
            }
            var colArg = column <= 0 ? (object)Missing.Value : column;
            if (colArg != Missing.Value)
            {
                var cols = range.Columns;
                if (cols != null)
                {
                    colArg = column >= cols.Count ? cols.Count - 1 : column - 1;
                    Marshal.ReleaseComObject(cols);
                    cols = null;
                }
            }
            var tmp = range.Resize[rowsCount, columnsColunt];
            result = tmp.Offset[rowArg, colArg];
            Marshal.ReleaseComObject(tmp);
            tmp = null;

            return result;
        }

        /// <summary>
        /// Extends selection upward by count rows while keeping its bottom edge. This happens only
        /// when at least count rows exist above it: a selection at row 5 with count 2 then starts
        /// at row 3 and gains two rows. Returning true from getRange lets this method release the
        /// new range; false leaves it with the callback.
        /// </summary>
        internal static void GrowTop(Range selection, int count, Func<Range, bool> getRange)
        {
            var rows = selection.Rows;
            if (selection.Row > count)
            {
                var tmp = selection.Offset[-count];
                var range = tmp.Resize[rows.Count + count];
                if (getRange(range))
                {
                    Marshal.ReleaseComObject(range);
                    range = null;
                }
                Marshal.ReleaseComObject(tmp);
                tmp = null;
            }
            Marshal.ReleaseComObject(rows);
            rows = null;
        }

        /// <summary>
        /// Removes the top count rows from selection, but only when it has more rows than count; a
        /// 5-row selection with count 2 yields its last 3 rows. The getRange return value sets
        /// ownership the same way as in GrowTop.
        /// </summary>
        internal static void ReduceTop(Range selection, int count, Func<Range, bool> getRange)
        {
            var rows = selection.Rows;
            if (rows.Count > count)
            {
                var tmp = selection.Offset[count];
                var range = tmp.Resize[rows.Count - count];
                if (getRange(range))
                {
                    Marshal.ReleaseComObject(range);
                    range = null;
                }
                Marshal.ReleaseComObject(tmp);
                tmp = null;
            }
            Marshal.ReleaseComObject(rows);
            rows = null;
        }

        /// <summary>
        /// Inserts count whole columns to the right of range, shifting existing columns right. It
        /// then recomputes the block to the right, so the returned range covers the new empty
        /// columns. If insertion fails, the exception goes to getError and the method returns null.
        /// </summary>
        internal static Range InsertColumnsAfter(Range range, int count, Action<Exception> getError = null)
        {
            Range result = null;
            var tmp = GetResizeRight(range, count);
            if (tmp != null)
            {
                var entireCol = tmp.EntireColumn;
                if (entireCol != null)
                {
                    try
                    {
                        entireCol.Insert(XlInsertShiftDirection.xlShiftToRight);
                        result = GetResizeRight(range, count);
                    }
                    catch (Exception ex)
                    {
                        if (getError != null)
                        {
                            getError(ex);
                        }
                    }
                    Marshal.ReleaseComObject(entireCol);
                    entireCol = null;
                }
                Marshal.ReleaseComObject(tmp);
                tmp = null;
            }
            return result;
        }

        /// <summary>
        /// Inserts cells below range, or at start as GetResizeBottom computes it, shifting cells
        /// down within those columns only. It then recomputes the same block, so the result covers
        /// the new empty cells. A failure yields null and passes the exception to getError.
        /// </summary>
        internal static Range InsertRowsAfter(Range range, int count, int start = -1, Action<Exception> getError = null)
        {
            Range result = null;
            var tmp = GetResizeBottom(range, count, start);
            if (tmp != null)
            {
                var entireCol = tmp.EntireRow;
                if (entireCol != null)
                {
                    try
                    {
                        tmp.Insert(XlInsertShiftDirection.xlShiftDown);
                        result = GetResizeBottom(range, count, start);
                    }
                    catch (Exception ex)
                    {
                        result = null;
                        if (getError != null)
                        {
                            getError(ex);
                        }
                    }
                    Marshal.ReleaseComObject(entireCol);
                    entireCol = null;
                }
                Marshal.ReleaseComObject(tmp);
                tmp = null;
            }
            return result;
        }

        /// <summary>
        /// Calls callback with range's top row, left column, row count and column count, then
        /// releases the Rows and Columns collections. A null range skips the callback.
        /// </summary>
        internal static void GetMetric(Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                var cols = range.Columns;
                var rows = range.Rows;
                callback(range.Row, range.Column, rows.Count, cols.Count);
                Marshal.ReleaseComObject(rows);
                rows = null;
                Marshal.ReleaseComObject(cols);
                cols = null;
            }
        }

        /// <summary>
        /// Builds a range between two corner cells fetched from the sheet. The corner cells are
        /// released once the combined range exists.
        /// </summary>
        internal static Range GetRange(_Worksheet sheet, int row, int col, int rowCount, int colCount)
        {
            var topLeft = adxWorksheetUtils.GetCells(sheet, row, col);
            var botRight = adxWorksheetUtils.GetCells(sheet, row + rowCount, col + colCount);
            var result = sheet.Range[topLeft, botRight];
            Marshal.ReleaseComObject(topLeft);
            Marshal.ReleaseComObject(botRight);

            return result;
        }

        /// <summary>
        /// Gives callback the range's sheet and its parent workbook, releasing both afterwards, so
        /// the callback may keep neither. If the parent is not a workbook, the callback is skipped.
        /// </summary>
        internal static void GetWorkbook(Range range, Action<_Workbook, _Worksheet> callback)
        {
            if (range != null)
            {
                var sheet = range.Worksheet;
                if (sheet != null)
                {
                    var wb = sheet.Parent as _Workbook;
                    if (wb != null)
                    {
                        if (callback != null)
                        {
                            callback(wb, sheet);
                        }
                        Marshal.ReleaseComObject(wb);
                        wb = null;
                    }
                    Marshal.ReleaseComObject(sheet);
                    sheet = null;
                }
            }
        }

        /// <summary>
        /// Calls callback with the active sheet only when it is a worksheet; a chart sheet casts to
        /// null and is skipped. The sheet is released afterwards.
        /// </summary>
        internal static void GetActiveSheet(_Workbook wb, Action<_Worksheet> callback)
        {
            if (wb != null)
            {
                var sheet = wb.ActiveSheet as _Worksheet;
                if (sheet != null)
                {
                    if (callback != null)
                    {
                        callback(sheet);
                    }

                    Marshal.ReleaseComObject(sheet);
                    sheet = null;
                }
            }
        }

        /// <summary>
        /// Activates the owning sheet before selecting, because Excel's Select fails on a range
        /// whose sheet is not active. A Select failure is still swallowed.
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
                    catch (Exception)
                    {
                    }
                    Marshal.ReleaseComObject(sheet);
                    sheet = null;
                }
            }
        }

        /// <summary>
        /// Visits columns in 1-based order, releasing each column after the call. Unlike EnumAreas,
        /// action returns true to stop.
        /// </summary>
        internal static void EnumColumns(Range range, Func<Range, int, bool> action)
        {
            var cols = range.Columns;
            if (cols != null)
            {
                for (var idx = 1; idx <= cols.Count; ++idx)
                {
                    var result = cols[idx] as Range;
                    if (result != null)
                    {
                        var stop = action(result, idx);
                        Marshal.ReleaseComObject(result);
                        result = null;
                        if (stop) break;
                    }
                }
                Marshal.ReleaseComObject(cols);
                cols = null;
            }
        }

        /// <summary>
        /// Returns the address text from the add-in utilities. Unless full is set, everything
        /// through the last '!' is dropped, so Sheet1!$A$1:$B$2 becomes $A$1:$B$2. A null range
        /// yields an empty string.
        /// </summary>
        internal static string GetAddressLocal(_Application xlApp, Range range, bool full = false)
        {
            if (range == null)
            {
                return string.Empty;
            }

            var result = adxRangeUtils.GetLocalAddress(range, true);
            if (!full)
            {
                var bang = result.LastIndexOf('!');
                // A string that begins with '!' is left unchanged, because bang must be above 0.
                if (bang > 0)
                {
                    result = result.Remove(0, bang + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26; subtracting 1 before
        /// taking the remainder makes 26 map to Z instead of carrying. For 28: modulo 1 gives B and
        /// dividend (28-1)/26 = 1; then modulo 0 gives A and dividend 0, so the result is AB.
        /// </summary>
        internal static string GetColumnLetter(int colNumber)
        {
            var dividend = colNumber;
            string columnLetter = string.Empty;
            int modulo;

            do
            {
                modulo = (dividend - 1) % 26;
                columnLetter = Convert.ToChar(65 + modulo).ToString() + columnLetter;
                dividend = ((dividend - modulo) / 26);
            }
            while (dividend > 0);

            return columnLetter;
        }

        /// <summary>
        /// An empty color removes the fill pattern. Any other color sets a solid pattern and the
        /// OLE color value that Interior.Color expects, converted with ColorTranslator.ToOle.
        /// </summary>
        internal static void FillBackground(Range range, System.Drawing.Color color)
        {
            var interior = range.Interior;
            if (color == System.Drawing.Color.Empty)
            {
                interior.Pattern = XlPattern.xlPatternNone;
            }
            else
            {
                interior.Pattern = XlPattern.xlPatternSolid;
                interior.Color = System.Drawing.ColorTranslator.ToOle(color);
            }
            Marshal.ReleaseComObject(interior);
            interior = null;
        }
    }
}
