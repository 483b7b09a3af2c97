/*
 * Wraps Excel interop calls for the add-in. It reads cell values and formulas into 1-based
 * two-dimensional arrays, finds workbooks, worksheets, names, filters, tables and panes, measures
 * ranges as row and column bounds, and splits or masks ranges by visibility. Many enumerators
 * follow one pattern: fetch a COM collection, hand each item to a caller's callback, then call
 * Marshal.ReleaseComObject on the item and the collection. Callbacks therefore must not keep those
 * references unless a release flag lets them opt out. Methods that return a Range leave releasing
 * it to the caller. Sheet deletion and merging briefly turn off DisplayAlerts on the shared
 * adxExcelUtils.Application and restore the old value in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using ObroVik.AddIns.XL;
using ExcelApp = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// ComVisible(false) keeps this static helper out of the COM type information the add-in
    /// assembly exposes, so it is reachable from managed code only.
    /// </summary>
    [ComVisible(false)]
    internal static class ExcelHelper
    {
        /// <summary>
        /// Replaces the thread culture with a clone of itself. A cloned CultureInfo is writable
        /// even when the original was read-only, so later code can assign NumberFormat properties
        /// on CurrentCulture without an InvalidOperationException.
        /// </summary>
        public static void SetCurrentCultureToExcelCulture()
        {
            CultureInfo clone = Thread.CurrentThread.CurrentCulture.Clone() as CultureInfo;
            Thread.CurrentThread.CurrentCulture = clone;
        }

        /// <summary>
        /// Sets the Current Culture NumberDecimalSeparator for the current thread based on the excel application culture NumberDecimalSeparator.
        /// </summary>
        public static void SetCurrentCultureNumberDecimalSeparator()
        {
            // The first attempt writes straight into CurrentCulture.NumberFormat. That throws when
            // the current culture is read-only, and the catch block then retries the same
            // assignment on a writable clone.
            try
            {
                // Excel's own DecimalSeparator applies only when the user turned off system
                // separators. Otherwise the separator captured in SystemStartupCulture is used.
                // For example, Excel set to ',' with UseSystemSeparators false makes the thread
                // treat "1,5" as one and a half.
                if (!adxExcelUtils.Application.excelApp.UseSystemSeparators)
                {
                    CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator =
                    adxExcelUtils.Application.excelApp.DecimalSeparator;
                }
                else
                {
                    CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator =
                        adxExcelUtils.Application.SystemStartupCulture.NumberFormat.NumberDecimalSeparator;
                }
            }
            catch (Exception ex)
            {
                // The failure is recorded in the add-in log and in the adxUtils trace before the
                // fallback runs, so a culture that keeps failing can still be seen.
                Logger.Instance.AddException("SetCurrentCultureNumberDecimalSeparator", ex);
                adxUtils.WriteLine("@@@ SetCurrentCultureNumberDecimalSeparator " + ex.Message, null);
                // The clone is writable, so the same separator choice as in the try block can be
                // applied to it without throwing.
                CultureInfo clone = Thread.CurrentThread.CurrentCulture.Clone() as CultureInfo;
                if (!adxExcelUtils.Application.excelApp.UseSystemSeparators)
                {
                    clone.NumberFormat.NumberDecimalSeparator =
                    adxExcelUtils.Application.excelApp.DecimalSeparator;
                }
                else
                {
                    clone.NumberFormat.NumberDecimalSeparator =
                        adxExcelUtils.Application.SystemStartupCulture.NumberFormat.NumberDecimalSeparator;
                }
                // Installing the clone as the thread culture makes the new separator take effect.
                // Later calls then find a writable culture and succeed on the direct path.
                Thread.CurrentThread.CurrentCulture = clone;
            }
        }

        /// <summary>
        /// Resolves a textual address on the given sheet and returns the Range, which the caller
        /// owns. Any failure, such as a malformed address, yields null, and the exception message
        /// goes to errorHandler when one is supplied.
        /// </summary>
        public static ExcelApp.Range GetRangeByAddress(ExcelApp._Application xlApp, ExcelApp._Worksheet sheet, string address,
            Action<string> errorHandler)
        {
            ExcelApp.Range range = null;
            try
            {
                // In R1C1 mode the address is converted to A1 before lookup. The result is
                // resolved on the given sheet.
                if (xlApp.ReferenceStyle == ExcelApp.XlReferenceStyle.xlA1)
                {
                    // In A1 mode the text goes to get_Range unchanged, so it must already be a
                    // valid A1 reference such as "B2:D5".
                    range = sheet.get_Range(address);
                }
                else
                {
                    // The conversion is done by the ConvertFormulaLocal of
                    // adxExcelUtils.Application, not by xlApp. get_Range only accepts A1 text,
                    // hence the conversion.
                    range = sheet.get_Range(adxExcelUtils.Application.ConvertFormulaLocal(address,
                        ExcelApp.XlReferenceStyle.xlR1C1, ExcelApp.XlReferenceStyle.xlA1));
                }
            }
            catch (Exception ex)
            {
                // The range stays null on any failure, so callers need only a null check and do
                // not have to catch exceptions.
                range = null;
                if (errorHandler != null)
                    errorHandler(ex.Message);
            }
            return range;
        }

        /// <summary>
        /// Returns the cell values of a range as a 2D object array, or null for a null range. A
        /// multi-cell range already yields an Array, which is cast to object[,]. A single cell
        /// yields a scalar, which is wrapped so callers can always index [row, column] starting at
        /// 1.
        /// </summary>
        public static object[,] GetValues(this ExcelApp.Range range)
        {
            object[,] values = null;
            if (range != null)
            {
                object value = CellValue.GetValue(range);
                if (value is Array values_array)
                    values = (object[,])values_array;
                else
                {
                    // Array.CreateInstance with lower bounds {1, 1} builds a 1x1 array indexed
                    // from 1, matching the layout Excel returns for multi-cell ranges. A plain new
                    // object[1,1] would be indexed from 0, and values[1, 1] would then fail.
                    values = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
                    values[1, 1] = value;
                }
            }
            return values;
        }

        /// <summary>
        /// Same normalisation as GetValues, but reads Range.Formula. Cells without a formula return
        /// their constant, and a single cell is wrapped in a 1x1 array indexed from 1.
        /// </summary>
        public static object[,] GetFormulas(ExcelApp.Range range)
        {
            object[,] values = null;
            if (range != null)
            {
                object value = range.Formula;
                if (value is Array values_array)
                    values = (object[,])values_array;
                else
                {
                    // Wraps the single formula or value so both the multi-cell and single-cell
                    // paths hand back an array indexed from 1.
                    values = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
                    values[1, 1] = value;
                }
            }
            return values;
        }

        /// <summary>
        /// Returns the displayed Text of the cell at row and column relative to the range, for
        /// example (1,1) is the range's top-left cell. The result is an empty string if the cell or
        /// its text is null, or if any call throws.
        /// </summary>
        public static string GetCellText(ExcelApp.Range range, int row, int column)
        {
            string result = string.Empty;
            try
            {
                var cell = range.GetCells(row, column);
                if (cell != null)
                {
                    var value = cell.Text;
                    if (value != null)
                        result = value.ToString();

                    // Only the cell reference is released here; the passed range stays owned by
                    // the caller.
                    Marshal.ReleaseComObject(cell);
                }
            }
            catch (Exception ) { }
            return result;
        }

        /// <summary>
        /// Collapses a 2D array into one row where each column holds the first non-null value,
        /// scanning top to bottom, that satisfies predicate. A column with no match stays null. For
        /// example, a column {null, "", "A", "B"} with a non-empty-string predicate yields "A". The
        /// result is null for null input.
        /// </summary>
        public static object[,] GroupRows(object[,] values, Func<object, bool> predicate)
        {
            object[,] result = null;
            if (values != null)
            {
                var lowerBoundRow = values.GetLowerBound(0);
                var lowerBoundColumn = values.GetLowerBound(1);
                var totalRows = values.GetLength(0);
                var totalColumns = values.GetLength(1);
                // The result has one row and the same column count, and keeps the source lower
                // bounds. Writes use row index 1, which matches an input indexed from 1 as Excel
                // returns.
                result = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, totalColumns }, new int[] { lowerBoundRow, lowerBoundColumn });
                object value = null;
                for (int column = lowerBoundColumn; column < lowerBoundColumn + totalColumns; column++)
                {
                    result[1, column] = null;
                    for (int row = lowerBoundRow; row < lowerBoundRow + totalRows; row++)
                    {
                        value = values[row, column];
                        // The null check runs before predicate, so predicate never receives null.
                        if ((value != null) && predicate(value))
                        {
                            result[1, column] = value;
                            // Stops at the first match, so later rows cannot overwrite the chosen
                            // value.
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the cells of the requested SpecialCells type, or null when Excel raises an
        /// error. Excel does that when no cells of that type exist. For constants, the filter
        /// combines numbers, text and logicals, so constant error values are left out.
        /// </summary>
        public static ExcelApp.Range GetSpecialCells(ExcelApp.Range range,
            ExcelApp.XlCellType cellType)
        {
            ExcelApp.Range specialRange = null;
            try
            {
                if (cellType == ExcelApp.XlCellType.xlCellTypeConstants)
                    specialRange = range.SpecialCells(cellType, ExcelApp.XlSpecialCellsValue.xlNumbers | ExcelApp.XlSpecialCellsValue.xlTextValues | ExcelApp.XlSpecialCellsValue.xlLogical);
                else
                    specialRange = range.SpecialCells(cellType);
            }
            catch (Exception)
            {
                specialRange = null;
            }
            return specialRange;
        }

        /// <summary>
        /// Callback form of GetSpecialCells. The special range is released after getSpecial
        /// returns, so the callback must not keep it. Any exception, whether from Excel or from the
        /// callback, is swallowed, and the callback is skipped when nothing matches.
        /// </summary>
        public static void GetSpecialCells(ExcelApp.Range range, ExcelApp.XlCellType cellType, Action<ExcelApp.Range> getSpecial)
        {
            ExcelApp.Range specialRange = null;
            try
            {
                if (cellType == ExcelApp.XlCellType.xlCellTypeConstants)
                    specialRange = range.SpecialCells(cellType, ExcelApp.XlSpecialCellsValue.xlNumbers | ExcelApp.XlSpecialCellsValue.xlTextValues | ExcelApp.XlSpecialCellsValue.xlLogical);
                else
                    specialRange = range.SpecialCells(cellType);

                if (specialRange != null)
                {
                    getSpecial(specialRange);
                    Marshal.ReleaseComObject(specialRange);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds one worksheet to the workbook and returns it for the caller to release. Before and
        /// After are passed as Type.Missing, so Excel places it before the active sheet. Null is
        /// returned when wb or its Sheets collection is null.
        /// </summary>
        public static ExcelApp.Worksheet AddSheet(ExcelApp._Workbook wb)
        {
            ExcelApp.Worksheet newWorksheet = null;
            if (wb != null)
            {
                var sheets = wb.Sheets;
                if (sheets != null)
                {
                    newWorksheet = (ExcelApp.Worksheet)(sheets.Add(Type.Missing, Type.Missing, 1, ExcelApp.XlSheetType.xlWorksheet));
                    Marshal.ReleaseComObject(sheets);
                }
            }
            return newWorksheet;
        }

        /// <summary>
        /// Walks from the source range to its worksheet and then to the workbook (the worksheet's
        /// Parent). It adds a new sheet to that workbook and gives it to callback. The new sheet,
        /// the workbook and the source sheet are released afterwards, so callback must finish its
        /// work before returning.
        /// </summary>
        public static void GetNewSheet(ExcelApp.Range sourceRange, Action<ExcelApp.Worksheet> callback)
        {
            if (sourceRange != null)
            {
                var sheet = sourceRange.Worksheet;
                if (sheet != null)
                {
                    // A worksheet's Parent is its workbook; the cast yields null for any other
                    // parent, and the new-sheet step is then skipped.
                    var wb = sheet.Parent as ExcelApp._Workbook;
                    if (wb != null)
                    {
                        var newworksheet = AddSheet(wb);
                        if (newworksheet != null)
                        {
                            callback(newworksheet);
                            Marshal.ReleaseComObject(newworksheet);
                        }
                        Marshal.ReleaseComObject(wb);
                    }
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }

        /// <summary>
        /// Copies the visible cells of sourceRange, with their column widths, to the top-left
        /// corner of a new sheet in the same workbook. It then passes the new sheet and its used
        /// range to callback.
        /// </summary>
        public static void CopyVisibleToNewSheet(ExcelApp.Range sourceRange, Action<ExcelApp.Worksheet, ExcelApp.Range> callback)
        {
            GetNewSheet(sourceRange, (ExcelApp.Worksheet newsheet) => {

                // When SpecialCells fails, for example because no cell is visible, this is null
                // and the whole source range is copied instead.
                var sourceRangeVisible = ExcelHelper.GetSpecialCells(sourceRange, ExcelApp.XlCellType.xlCellTypeVisible);
                // The cell at index 1 of the new sheet serves as the paste anchor.
                var newCell = newsheet.GetCells(1);
                if (newCell != null)
                {
                    var source = sourceRangeVisible != null ? sourceRangeVisible : sourceRange;

                    // The clipboard copy followed by a PasteSpecial of column widths carries
                    // widths across. The direct Copy(destination) on the next step does not
                    // transfer widths, so both steps are needed.
                    source.Copy();
                    newCell.PasteSpecial(ExcelApp.XlPasteType.xlPasteColumnWidths, ExcelApp.XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                    // Copy with a destination pastes values, formulas and formats straight into
                    // the anchor. With filtered source cells, only the visible cells are pasted as
                    // a packed block.
                    source.Copy(newCell);

                    // The new sheet was empty, so its UsedRange is exactly the pasted block that
                    // callback receives.
                    var resultRange = newsheet.UsedRange;
                    if (resultRange != null)
                    {
                        callback(newsheet, resultRange);
                        Marshal.ReleaseComObject(newsheet);
                    }
                    Marshal.ReleaseComObject(newCell);
                }
                // The visible-cells range exists only when SpecialCells succeeded, so it is
                // released only in that case.
                if (sourceRangeVisible != null)
                    Marshal.ReleaseComObject(sourceRangeVisible);
            });
        }

        /// <summary>
        /// Deletes a worksheet without Excel's confirmation prompt. Any exception from Delete is
        /// swallowed, for example when Excel refuses to remove the last visible sheet. The earlier
        /// DisplayAlerts value is restored in finally whether or not the delete worked.
        /// </summary>
        public static void RemoveSheet(ExcelApp.Worksheet sheet)
        {
            if (sheet.Application != null)
            {
                // Don't show a confirmation to user.
                var dispAlerts = adxExcelUtils.Application.DisplayAlerts;
                // Alerts are switched off on the shared adxExcelUtils.Application, not on
                // sheet.Application.
                adxExcelUtils.Application.DisplayAlerts = false;
                try
                {
                    sheet.Delete();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Restoring in finally keeps an error in Delete from leaving alerts off for
                    // the whole Excel session.
                    adxExcelUtils.Application.DisplayAlerts = dispAlerts;
                }
            }
        }

        /// <summary>
        /// Calls callback for each open workbook by 1-based index. The workbook objects are not
        /// released here, so the callback owns each reference it receives. Only the Workbooks
        /// collection is released at the end.
        /// </summary>
        public static void EnumWorkbooks(ExcelApp._Application xlApp, Action<ExcelApp._Workbook> callback)
        {
            var books = xlApp.Workbooks;
            if (books != null)
            {
                if (books.Count > 0)
                {
                    for (int i = 1; i <= books.Count; i++)
                    {
                        if (callback != null)
                            callback((ExcelApp._Workbook)(books[i]));
                    }
                }
                Marshal.ReleaseComObject(books);
            }
        }

        /// <summary>
        /// Visits each worksheet by 1-based index. Callback's return value decides whether this
        /// helper releases the sheet: returning false keeps the COM reference alive, and the caller
        /// must release it later. Sheet items that are not worksheets are released without a
        /// callback.
        /// </summary>
        public static void EnumWorksheets(ExcelApp._Workbook wb, Func<ExcelApp._Worksheet, bool> callback)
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
                            // The Worksheets collection is indexed from 1; the item comes back as
                            // object and is type-tested before use.
                            var obj = sheets[i];
                            if (obj != null)
                            {
                                bool release = true;
                                if (obj is ExcelApp._Worksheet sheet)
                                    release = callback(sheet);

                                if (release)
                                    Marshal.ReleaseComObject(obj);
                            }
                        }
                    }
                }
                Marshal.ReleaseComObject(sheets);
            }
        }

        /// <summary>
        /// Lends the application's Workbooks collection to getWorkbooks and releases it after the
        /// callback returns, so the callback must not store it.
        /// </summary>
        public static void GetWorkbooks(ExcelApp._Application xlApp, Action<ExcelApp.Workbooks> getWorkbooks)
        {
            var books = xlApp.Workbooks;
            if (books != null)
            {
                if (getWorkbooks != null)
                    getWorkbooks(books);

                Marshal.ReleaseComObject(books);
            }
        }

        /// <summary>
        /// Opens bookFileName through Workbooks.Open with UpdateLinks false, ReadOnly true,
        /// IgnoreReadOnlyRecommended true, AddToMru false and Local true. It then passes each
        /// worksheet to callback. Every sheet is released after its callback. Only the workbook
        /// reference is released; the workbook itself is not closed here.
        /// </summary>
        public static void EnumWorksheets(ExcelApp.Workbooks books, string bookFileName, Action<ExcelApp._Worksheet> callback)
        {
            var book = books.Open(bookFileName, false, true, Missing.Value, Missing.Value, Missing.Value, true, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, false, true, Missing.Value);
            if (book != null)
            {
                // The lambda always returns true, so EnumWorksheets releases each sheet and
                // callback cannot keep one.
                ExcelHelper.EnumWorksheets(book, (ExcelApp._Worksheet sheet) => {
                    callback(sheet);
                    return true;
                });

                Marshal.ReleaseComObject(book);
            }
        }

        /// <summary>
        /// Passes each column filter of the sheet's AutoFilter to getFilter with its 1-based
        /// position inside the filtered range. Nothing happens when the sheet has no AutoFilter.
        /// Each filter, the Filters collection and the AutoFilter are released after use.
        /// </summary>
        public static void EnumFilters(ExcelApp._Worksheet sheet, Action<ExcelApp.Filter, int> getFilter)
        {
            if (sheet != null)
            {
                var autofilter = sheet.AutoFilter;
                if (autofilter != null)
                {
                    var filters = autofilter.Filters;
                    if (filters != null)
                    {
                        if (filters.Count > 0)
                        {
                            for (int i = 1; i <= filters.Count; i++)
                            {
                                var filter = filters[i];
                                if (filter != null)
                                {
                                    getFilter(filter, i);
                                    Marshal.ReleaseComObject(filter);
                                }
                            }
                        }
                        Marshal.ReleaseComObject(filters);
                    }
                    Marshal.ReleaseComObject(autofilter);
                }
            }
        }

        /// <summary>
        /// Collects worksheet names in workbook order. With visibleOnly set, only sheets whose
        /// Visible equals xlSheetVisible are kept, so both hidden and very hidden sheets are
        /// skipped. Every sheet reference is released because the lambda returns true.
        /// </summary>
        public static List<string> GetWorksheetNames(ExcelApp._Workbook wb, bool visibleOnly)
        {
            List<string> result = new List<string>();
            ExcelHelper.EnumWorksheets(wb, (ExcelApp._Worksheet sheet) =>
            {
                if (!visibleOnly || visibleOnly && sheet.Visible == ExcelApp.XlSheetVisibility.xlSheetVisible)
                    result.Add(sheet.Name);

                return true;
            });
            return result;
        }

        /// <summary>
        /// Column callback for EnumColumns: returning true stops the enumeration, and setting
        /// release to false keeps the column reference alive for the callee to release.
        /// </summary>
        public delegate bool GetColumnAction(ExcelApp.Range column, int index, ref bool release);

        /// <summary>
        /// Generic callback shape that receives a COM object together with a release flag it can
        /// clear to take ownership of the object.
        /// </summary>
        public delegate void GetComObjectAction<T>(T obj, ref bool release);

        /// <summary>
        /// Enumerates the application's Names collection by 1-based position, passes each Name to
        /// getName, and releases it after the callback returns.
        /// </summary>
        public static void EnumNames(ExcelApp._Application xlApp, Action<ExcelApp.Name> getName)
        {
            var names = xlApp.Names;
            if (names != null)
            {
                for (int i = 1; i <= names.Count; i++)
                {
                    // Names.Item is called with a positional index rather than a name, so the loop
                    // visits entries in collection order.
                    var name = names.Item(i);
                    if (name != null)
                    {
                        getName(name);
                        Marshal.ReleaseComObject(name);
                    }
                }
                Marshal.ReleaseComObject(names);
            }
        }

        /// <summary>
        /// Same walk as the application overload but over the workbook's Names collection; each
        /// Name is released after getName returns.
        /// </summary>
        public static void EnumNames(ExcelApp._Workbook wb, Action<ExcelApp.Name> getName)
        {
            var names = wb.Names;
            if (names != null)
            {
                for (int i = 1; i <= names.Count; i++)
                {
                    var name = names.Item(i);
                    if (name != null)
                    {
                        getName(name);
                        Marshal.ReleaseComObject(name);
                    }
                }
                Marshal.ReleaseComObject(names);
            }
        }

        /// <summary>
        /// Returns true as soon as one window of the workbook is visible. A workbook with zero
        /// windows, or with only hidden windows, yields false.
        /// </summary>
        public static bool IsWorkbookVisible(ExcelApp._Workbook wb)
        {
            bool result = false;
            var wins = wb.Windows;
            if (wins != null)
            {
                if (wins.Count == 0)
                    return false;

                for (int i = 1; i <= wins.Count; i++)
                {
                    var win = wins[i];
                    if (win != null)
                    {
                        if (win.Visible)
                            result = true;

                        Marshal.ReleaseComObject(win);

                        // The break comes after the release, so the window reference is freed
                        // before the loop stops early.
                        if (result)
                            break;
                    }
                }
                Marshal.ReleaseComObject(wins);
            }
            return result;
        }

        /// <summary>
        /// Checks whether two ranges overlap, using the top-left cell and row and column counts
        /// GetMetric reports for each. On each axis, one start must lie before the other's end, and
        /// the ends are exclusive. For example, A1:B2 (1,1,2,2) and B2:C3 (2,2,2,2) give 2&lt;3,
        /// 1&lt;4, 2&lt;3, 1&lt;4, so true. A1:B2 and C1 fail 3&lt;3, so false. A null range leaves
        /// the result false.
        /// </summary>
        public static bool IsIntersected(ExcelApp.Range range1, ExcelApp.Range range2)
        {
            bool result = false;
            ExcelHelper.GetMetric(range1, (int row1, int col1, int rowCount1, int colCount1) =>
            {
                ExcelHelper.GetMetric(range2, (int row2, int col2, int rowCount2, int colCount2) =>
                {
                    result = ((row2 < row1 + rowCount1) && (row1 < row2 + rowCount2) &&
                        (col2 < col1 + colCount1) && (col1 < col2 + colCount2));
                });
            });
            return result;
        }

        /// <summary>
        /// Deletes every worksheet except the first with confirmation prompts off. The loop always
        /// deletes index 2 because each deletion shifts later sheets down by one, and it stops once
        /// one sheet remains.
        /// </summary>
        public static void DeleteAllWorkSheet(ExcelApp._Application xlApp, ExcelApp._Workbook wb)
        {
            // Don't show a confirmation to user.
            var dispAlerts = adxExcelUtils.Application.DisplayAlerts;
            adxExcelUtils.Application.DisplayAlerts = false;
            try
            {
                var sheets = wb.Worksheets;
                if (sheets != null)
                {
                    while (sheets.Count > 1)
                    {
                        var sheet = sheets[2] as ExcelApp.Worksheet;
                        if (sheet != null)
                        {
                            sheet.Delete();
                            Marshal.ReleaseComObject(sheet);
                        }
                    }
                    Marshal.ReleaseComObject(sheets);
                }
            }
            finally
            {
                // DisplayAlerts is restored in finally, so a failing Delete does not leave prompts
                // disabled.
                adxExcelUtils.Application.DisplayAlerts = dispAlerts;
            }
        }

        /// <summary>
        /// Returns the range shrunk by top rows and left columns at its start. For example, A1:D10
        /// with left 1 and top 1 gives rows 9 and cols 3; Resize[9,3] is A1:C9, and Offset[1,1] is
        /// B2:D10. The caller owns the result.
        /// </summary>
        public static ExcelApp.Range GetResizeRange(ExcelApp.Range range, int left, int top)
        {
            int rows = 0;
            int cols = 0;

            ExcelApp.Range resize = null;
            if (top != 0)
            {
                var allRows = range.Rows;
                if (allRows != null)
                {
                    // When the range has no more rows than top, rows falls back to count minus 1.
                    // A single-row range then gets rows 0, and its height is left alone.
                    rows = allRows.Count - top;
                    if (allRows.Count <= top)
                    {
                        rows = allRows.Count - 1;
                    }
                    Marshal.ReleaseComObject(allRows);
                }
            }

            if (left != 0)
            {
                var allColumns = range.Columns;
                if (allColumns != null)
                {
                    cols = allColumns.Count - left;
                    if (allColumns.Count <= cols)
                    {
                        cols = allColumns.Count - 1;
                    }
                    Marshal.ReleaseComObject(allColumns);
                }
            }

            // A zero count is passed as Missing.Value, which tells Resize to keep that dimension
            // unchanged.
            var tempRange = range.Resize[rows != 0 ? (object)rows : Missing.Value, cols != 0 ? (object)cols : Missing.Value];

            if (tempRange != null)
            {
                try
                {
                    if (cols == 0)
                    {
                        // With no column change, only the row offset is applied; a zero top
                        // becomes Missing.Value, so the offset is none.
                        resize = tempRange.Offset[top != 0 ? (object)top : Missing.Value];
                    }
                    else
                    {
                        resize = tempRange.Offset[top != 0 ? (object)top : Missing.Value, left != 0 ? (object)left : Missing.Value];
                    }
                }
                catch (Exception)
                {
                    // If Offset fails, for example by running past the sheet edge, the resized but
                    // unshifted range is returned as a new reference from
                    // adxUtils.NewComObjReference.
                    return adxUtils.NewComObjReference(tempRange) as ExcelApp.Range;
                }
                Marshal.ReleaseComObject(tempRange);
            }

            return resize;
        }

        /// <summary>
        /// Resolves the worksheet and workbook of a range and passes both to callback. The workbook
        /// and the sheet are both released afterwards, so callback must not keep them.
        /// </summary>
        public static void GetWorkbook(ExcelApp.Range range, Action<ExcelApp._Workbook, ExcelApp._Worksheet> callback)
        {
            if (range != null)
            {
                var sheet = range.Worksheet;
                if (sheet != null)
                {
                    var book = sheet.Parent as ExcelApp._Workbook;
                    if (book != null)
                    {
                        if (callback != null)
                        {
                            callback(book, sheet);
                        }
                        Marshal.ReleaseComObject(book);
                    }
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }

        /// <summary>
        /// Creates a workbook through Workbooks.Add with no template argument and returns it for
        /// the caller to release. The result is null when Workbooks is null.
        /// </summary>
        public static ExcelApp._Workbook GetNewWorkbook(ExcelApp._Application xlApp)
        {
            ExcelApp._Workbook result = null;
            var books = xlApp.Workbooks;
            if (books != null)
            {
                result = books.Add(Missing.Value);
                Marshal.ReleaseComObject(books);
            }
            return result;
        }

        /// <summary>
        /// Reports range.Row, range.Column, Rows.Count and Columns.Count to callback in that order,
        /// as sheet coordinates counted from 1. For a range made of several areas these describe
        /// the first area. Nothing is reported for a null range.
        /// </summary>
        public static void GetMetric(ExcelApp.Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                var allColumns = range.Columns;
                var allRows = range.Rows;
                callback(range.Row, range.Column, allRows.Count, allColumns.Count);
                Marshal.ReleaseComObject(allRows);
                Marshal.ReleaseComObject(allColumns);
            }
        }

        /// <summary>
        /// Same measurements as the callback form, packed into a RangeBounds for use with RangeMask
        /// and the Split helpers. The result is null for a null range.
        /// </summary>
        public static RangeBounds GetMetric(this ExcelApp.Range range)
        {
            RangeBounds rb = null;
            if (range != null)
            {
                var allColumns = range.Columns;
                var allRows = range.Rows;
                rb = new RangeBounds(range.Row, range.Column, allRows.Count, allColumns.Count);
                Marshal.ReleaseComObject(allRows);
                Marshal.ReleaseComObject(allColumns);
            }
            return rb;
        }

        /// <summary>
        /// Bounds of the whole sheet grid: starting at row 1, column 1, with the sheet's total row
        /// and column counts. The result is null for a null sheet or missing collections.
        /// </summary>
        public static RangeBounds GetSheetMetric(ExcelApp._Worksheet sheet)
        {
            if (sheet == null)
                return null;

            RangeBounds rb = null;
            var columns = sheet.Columns;
            if (columns != null)
            {
                var rows = sheet.Rows;
                if (rows != null)
                {
                    rb = new RangeBounds(1, 1, rows.Count, columns.Count);
                    Marshal.ReleaseComObject(rows);
                }
                Marshal.ReleaseComObject(columns);
            }
            return rb;
        }

        /// <summary>
        /// Builds a RangeMask of the visible parts of a range and passes it, with the counts
        /// RangeMask.AddArea accumulates, to action. A protected sheet counts as one area covering
        /// the whole range, without calling SpecialCells. A single cell counts as one 1x1 area.
        /// Otherwise each visible area is added, and action gets the visible range instead of the
        /// original.
        /// </summary>
        public static void GetVisibleCells(ExcelApp.Range range, Action<ExcelApp.Range, RangeMask, int, int> action)
        {
            bool bProtectedSheet = ExcelHelper.IsProtectedSheet(range);
            RangeMask mask = null;
            RangeBounds sourceBounds = null;
            int a_rowsCount = 0;
            int a_columnsCount = 0;

            // The mask and source bounds are filled inside this callback. All three branches below
            // depend on it having run, so a null range is not supported.
            ExcelHelper.GetMetric(range, (int row, int col, int rowsCount, int colsCount) =>
            {
                sourceBounds = new RangeBounds(row, col, rowsCount, colsCount);
                mask = new RangeMask(sourceBounds);
            });

            if (bProtectedSheet)
            {
                // On a protected sheet the whole source bounds count as visible; hidden rows and
                // columns are not examined.
                mask.AddArea(sourceBounds, ref a_rowsCount, ref a_columnsCount);

                if (action != null)
                    action(range, mask, a_rowsCount, a_columnsCount);
            }
            else if (sourceBounds.RowCount == 1 && sourceBounds.ColumnCount == 1)
            {
                mask.AddArea(new RangeBounds(sourceBounds.Row, sourceBounds.Column, 1, 1), ref a_rowsCount, ref a_columnsCount);
                if (action != null)
                    action(range, mask, a_rowsCount, a_columnsCount);
            }
            else
            {
                // If SpecialCells fails here, for example because every cell is hidden,
                // visibleRange is null and action is not called at all.
                var visibleRange = ExcelHelper.GetSpecialCells(range, ExcelApp.XlCellType.xlCellTypeVisible);
                if (visibleRange != null)
                {
                    var areas = visibleRange.Areas;
                    if (areas != null)
                    {
                        for (int i = 1; i <= areas.Count; i++)
                        {
                            var visibleArea = areas[i];
                            if (visibleArea != null)
                            {
                                // Each visible area is measured in sheet coordinates and added, so
                                // the mask lists the separate visible blocks. For example, rows
                                // 1-3 and 6-10 form two areas when rows 4-5 are hidden.
                                ExcelHelper.GetMetric(visibleArea, (int row, int col, int rowsCount, int colsCount) =>
                                {
                                    mask.AddArea(new RangeBounds(row, col, rowsCount, colsCount), ref a_rowsCount, ref a_columnsCount);
                                });
                                Marshal.ReleaseComObject(visibleArea);
                            }
                        }
                        Marshal.ReleaseComObject(areas);
                    }
                    if (action != null)
                        action(visibleRange, mask, a_rowsCount, a_columnsCount);

                    // visibleRange is released after action returns, so action must not keep the
                    // range it was given.
                    Marshal.ReleaseComObject(visibleRange);
                }
            }
        }

        /// <summary>
        /// Sorts the rows of range in ascending order by keyColumn only; the second and third keys
        /// are omitted. hasHeader maps to xlYes or xlNo, so Excel does not guess. OrderCustom is 1,
        /// and matchCase controls case sensitivity. The orientation sorts top to bottom, and the
        /// PinYin method only affects Chinese text ordering.
        /// </summary>
        public static void SortByColumn(ExcelApp.Range range, ExcelApp.Range keyColumn, bool hasHeader, bool matchCase)
        {
            range.Sort(keyColumn, ExcelApp.XlSortOrder.xlAscending, Missing.Value, Missing.Value, ExcelApp.XlSortOrder.xlAscending,
                Missing.Value, ExcelApp.XlSortOrder.xlAscending, hasHeader ? ExcelApp.XlYesNoGuess.xlYes : ExcelApp.XlYesNoGuess.xlNo, 1,
                matchCase, ExcelApp.XlSortOrientation.xlSortColumns, ExcelApp.XlSortMethod.xlPinYin,
                ExcelApp.XlSortDataOption.xlSortNormal, ExcelApp.XlSortDataOption.xlSortNormal, ExcelApp.XlSortDataOption.xlSortNormal);
        }

        /// <summary>
        /// True when the range measures at most one row and one column. The lambda's first two
        /// parameters receive the row and column, and only the counts are used. A null range gives
        /// false.
        /// </summary>
        public static bool IsSingleCell(ExcelApp.Range range)
        {
            bool result = false;
            if (range != null)
            {
                ExcelHelper.GetMetric(range, new Action<int, int, int, int>((left, top, rows, cols) => {
                    result = rows <= 1 && !(cols > 1);
                }));
            }
            return result;
        }

        /// <summary>
        /// Reports the worksheet's ProtectContents flag for the sheet holding the range; a null
        /// range or sheet counts as unprotected.
        /// </summary>
        public static bool IsProtectedSheet(ExcelApp.Range range)
        {
            bool isProtected = false;
            if (range != null)
            {
                var sheet = range.Worksheet;
                if (sheet != null)
                {
                    isProtected = sheet.ProtectContents;
                    Marshal.ReleaseComObject(sheet);
                }
            }
            return isProtected;
        }

        /// <summary>
        /// Returns the top rows of the range that ListHeaderRows reports as headers, at least one.
        /// The count is passed back through headerRows. For example, a list with a one-row header
        /// gives headerRows 1 and the range's first row.
        /// </summary>
        public static ExcelApp.Range GetHeaderRange(ExcelApp.Range range, ref int headerRows)
        {
            headerRows = range.ListHeaderRows;
            if (headerRows <= 0)
                headerRows = 1;

            return range.Resize[headerRows];
        }

        /// <summary>
        /// Returns the first row after the headers. For example, A1:C10 with headerRows 1 gives
        /// Resize[1] as A1:C1 and Offset[1] as A2:C2. The result is null when headerRows is not
        /// positive or when the range has no rows beyond the headers.
        /// </summary>
        public static ExcelApp.Range GetFirstDataRow(ExcelApp.Range range, int headerRows)
        {
            ExcelApp.Range result = null;
            if (headerRows > 0)
            {
                var rows = range.Rows;
                if (rows != null)
                {
                    if (rows.Count > headerRows)
                    {
                        var resizeRange = range.Resize[1];
                        if (resizeRange != null)
                        {
                            result = resizeRange.Offset[headerRows];
                            Marshal.ReleaseComObject(resizeRange);
                        }
                    }
                    Marshal.ReleaseComObject(rows);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every row below the headers. For example, A1:C10 with headerRows 1 gives
        /// Resize[9] as A1:C9 and Offset[1] as A2:C10. The result is null when headerRows is not
        /// positive or when no data rows exist.
        /// </summary>
        public static ExcelApp.Range GetDataRange(ExcelApp.Range range, int headerRows)
        {
            ExcelApp.Range result = null;
            if (headerRows > 0)
            {
                var rows = range.Rows;
                if (rows != null)
                {
                    if (rows.Count > headerRows)
                    {
                        var resizeRange = range.Resize[rows.Count - headerRows];
                        if (resizeRange != null)
                        {
                            result = resizeRange.Offset[headerRows];
                            Marshal.ReleaseComObject(resizeRange);
                        }
                    }
                    Marshal.ReleaseComObject(rows);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns row number row of the range, counting from 1 within the range, after checking it
        /// lies between 1 and the row count. Out-of-range values give null.
        /// </summary>
        public static ExcelApp.Range GetRow(ExcelApp.Range range, int row)
        {
            ExcelApp.Range result = null;
            if (range != null && row > 0)
            {
                var rows = range.Rows;
                if (rows != null)
                {
                    if (row <= rows.Count)
                        result = range.GetRows(row);

                    Marshal.ReleaseComObject(rows);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the rectangle spanned by two cells given relative to range. For example, range
        /// B2:E10 with (1,1) and (2,3) yields B2:D3. Both corner cells are released, and the result
        /// is null if either corner cannot be obtained.
        /// </summary>
        public static ExcelApp.Range GetNestedRange(ExcelApp.Range range, int row1, int col1, int row2, int col2)
        {
            ExcelApp.Range result = null;
            var range1 = range.GetCells(row1, col1);
            var range2 = range.GetCells(row2, col2);
            if (range1 != null && range2 != null)
                result = range.get_Range(range1, range2);

            if (range1 != null)
                Marshal.ReleaseComObject(range1);

            if (range2 != null)
                Marshal.ReleaseComObject(range2);

            return result;
        }

        /// <summary>
        /// Passes the workbook's active sheet to callback when it is a worksheet. A chart sheet
        /// fails the cast, and callback is skipped. The sheet is released in finally, even if
        /// callback throws.
        /// </summary>
        public static void GetActiveSheet(ExcelApp._Workbook wb, Action<ExcelApp._Worksheet> callback)
        {
            if (wb != null)
            {
                var sheet = (wb.ActiveSheet as ExcelApp._Worksheet);
                if (sheet != null)
                {
                    try
                    {
                        if (callback != null)
                            callback(sheet);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(sheet);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the workbook overload, but reads the application's ActiveSheet, which belongs to
        /// whichever workbook is active.
        /// </summary>
        public static void GetActiveSheet(ExcelApp._Application xlApp, Action<ExcelApp._Worksheet> callback)
        {
            if (xlApp != null)
            {
                var sheet = (xlApp.ActiveSheet as ExcelApp._Worksheet);
                if (sheet != null)
                {
                    try
                    {
                        if (callback != null)
                            callback(sheet);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(sheet);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the active workbook to callBack and releases it afterwards. Nothing happens when
        /// no workbook is open.
        /// </summary>
        public static void GetActiveWorkbook(ExcelApp._Application xlApp, Action<ExcelApp._Workbook> callBack)
        {
            if (xlApp != null)
            {
                var wb = xlApp.ActiveWorkbook;
                if (wb != null)
                {
                    if (callBack != null)
                        callBack(wb);

                    Marshal.ReleaseComObject(wb);
                }
            }
        }

        /// <summary>
        /// Lends the active window to callBack and releases it afterwards. Unlike the other
        /// active-object helpers, xlApp is not null-checked here.
        /// </summary>
        public static void GetActiveWindow(ExcelApp._Application xlApp, Action<ExcelApp.Window> callBack)
        {
            var activeWindow = xlApp.ActiveWindow;
            if (activeWindow != null)
            {
                if (callBack != null)
                    callBack(activeWindow);
                Marshal.ReleaseComObject(activeWindow);
            }
        }

        /// <summary>
        /// Counts the sheets selected in the active window, which is more than one when sheets are
        /// grouped. The result is 0 when there is no application or no active window.
        /// </summary>
        public static int GetSelectedSheetsCount(ExcelApp._Application xlApp)
        {
            if (xlApp == null)
                return 0;

            int result = 0;
            var activeWindow = xlApp.ActiveWindow;
            if (activeWindow != null)
            {
                var sheets = activeWindow.SelectedSheets;
                if (sheets != null)
                {
                    result = sheets.Count;
                    Marshal.ReleaseComObject(sheets);
                }
                Marshal.ReleaseComObject(activeWindow);
            }
            return result;
        }

        /// <summary>
        /// Passes each pane of the window to callBack, with a flag that is true when its Index
        /// matches the active pane's Index. Returning false from callBack stops the loop. When the
        /// window reports no panes, the active pane alone is passed with true, and its return value
        /// is ignored.
        /// </summary>
        public static void EnumPanes(ExcelApp.Window window, Func<ExcelApp.Pane, bool, bool> callBack)
        {
            if (window == null || callBack == null)
                return;

            var activePane = window.ActivePane;
            var allPanes = window.Panes;
            if (allPanes != null)
            {
                if (allPanes.Count > 0)
                {
                    for (int i = 1; i <= allPanes.Count; i++)
                    {
                        var pane = allPanes[i];
                        if (pane != null)
                        {
                            // The exit decision is taken before the pane is released, so the pane
                            // is freed even when the loop stops.
                            bool exit = !callBack(pane, activePane != null ? activePane.Index == pane.Index : false);
                            Marshal.ReleaseComObject(pane);
                            if (exit)
                                break;
                        }
                    }
                }
                else
                {
                    if (activePane != null)
                        callBack(activePane, true);
                }
                Marshal.ReleaseComObject(allPanes);
            }
            if (activePane != null)
                Marshal.ReleaseComObject(activePane);
        }

        /// <summary>
        /// Passes each column of the range to action with its 1-based position. The column is
        /// released unless action cleared release, and the loop stops when action returns true.
        /// </summary>
        public static void EnumColumns(ExcelApp.Range range, ExcelHelper.GetColumnAction action)
        {
            if (range == null)
                return;

            var columns = range.Columns;
            if (columns != null)
            {
                for (int c = 1; c <= columns.Count; c++)
                {
                    var column = columns[c, Missing.Value] as ExcelApp.Range;
                    if (column != null)
                    {
                        bool release = true;
                        var cancel = action(column, c, ref release);
                        if (release)
                            Marshal.ReleaseComObject(column);

                        if (cancel)
                            break;
                    }
                }
                Marshal.ReleaseComObject(columns);
            }
        }

        /// <summary>
        /// Reads the text in row row of a single-column range, usually a header, and normalises it
        /// through GetCellValue. For example, a cell holding "Unit\nPrice" returns "Unit Price".
        /// </summary>
        public static string GetColumnName(ExcelApp.Range column, int row = 1)
        {
            string fieldname = string.Empty;
            var cell = column.GetCells(row, 1);
            if (cell != null)
            {
                fieldname = ExcelHelper.GetCellValue(CellValue.GetValue(cell));
                Marshal.ReleaseComObject(cell);
            }
            return fieldname;
        }

        /// <summary>
        /// Converts a value to text with line feeds turned into spaces and outer whitespace
        /// trimmed, for example " Total\nSales " to "Total Sales". Null becomes an empty string.
        /// </summary>
        public static string GetCellValue(object value)
        {
            if (value != null)
                return value.ToString().Replace("\n", " ").Trim();

            return string.Empty;
        }

        /// <summary>
        /// Builds a column label in the application's reference style. R1C1 uses the plain number,
        /// so prefix "C" with index 3 gives "C3". A1 uses the letters ColumnIndex.ToLetter
        /// produces.
        /// </summary>
        public static string GetColumnName(ExcelApp.Application xlApp, int columnIndex, string prefix)
        {
            return string.Format("{0}{1}", prefix, xlApp.ReferenceStyle == ExcelApp.XlReferenceStyle.xlR1C1 ?
                columnIndex.ToString() : ColumnIndex.ToLetter(columnIndex));
        }

        /// <summary>
        /// Activates the selection's workbook and sheet, then selects either the whole selection or
        /// the part left after dropping the first row (useHeader) and/or the first column
        /// (useLeftColumn). The trimmed range comes from GetResizeRange.
        /// </summary>
        public static void ActivateRange(ExcelApp.Range selection, bool useHeader, bool useLeftColumn)
        {
            if (selection != null)
            {
                ExcelHelper.GetWorkbook(selection, (ExcelApp._Workbook book, ExcelApp._Worksheet sheet) => {
                    adxWorkbookUtils.ActivateIfNotActive((ExcelApp.Workbook)book);
                    sheet.Activate();
                });

                if (useHeader || useLeftColumn)
                {
                    // The flags become counts of 1 or 0, which GetResizeRange treats as "trim this
                    // many" and "leave unchanged".
                    int left = useLeftColumn ? 1 : 0;
                    int top = useHeader ? 1 : 0;
                    var resizeRange = ExcelHelper.GetResizeRange(selection, left, top);
                    if (resizeRange != null)
                    {
                        adxRangeUtils.SelectRange(resizeRange);
                        Marshal.ReleaseComObject(resizeRange);
                    }
                }
                else
                    adxRangeUtils.SelectRange(selection);
            }
        }

        /// <summary>
        /// Opens a workbook read-only by default; see the next overload for reuse of already open
        /// books.
        /// </summary>
        public static ExcelApp._Workbook OpenWorkbook(ExcelApp._Application xlApp, string fileName, Action<string> getError = null)
        {
            return OpenWorkbook(xlApp, fileName, true, getError);
        }

        /// <summary>
        /// Returns the already open workbook whose FullName matches fileName, ignoring case, in
        /// which case readOnly has no effect. Otherwise it opens the file with UpdateLinks false,
        /// IgnoreReadOnlyRecommended true, AddToMru false and Local true. Any exception goes to
        /// getError and leaves the result null. The caller owns the returned workbook.
        /// </summary>
        public static ExcelApp._Workbook OpenWorkbook(ExcelApp._Application xlApp, string fileName, bool readOnly, Action<string> getError = null)
        {
            ExcelApp._Workbook result = null;
            var allBooks = xlApp.Workbooks;
            if (allBooks != null)
            {
                try
                {
                    for (int i = 1; i <= allBooks.Count; i++)
                    {
                        ExcelApp.Workbook book = null;
                        bool release = true;
                        try
                        {
                            book = allBooks[i];
                            if (book == null)
                                continue;

                            if (book.FullName.ToLower() == fileName.ToLower())
                            {
                                // Clearing release stops the finally block from freeing the
                                // workbook being handed back to the caller.
                                release = false;
                                return book;
                            }
                        }
                        finally
                        {
                            // Every non-matching workbook is released as soon as it has been
                            // compared, including on the continue path.
                            if (book != null && release)
                            {
                                Marshal.ReleaseComObject(book);
                                book = null;
                            }
                        }
                    }

                    result = allBooks.Open(fileName, false, readOnly, Missing.Value, Missing.Value,
                        Missing.Value, true, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                        Missing.Value, false, true, Missing.Value);
                }
                catch (Exception error)
                {
                    if (getError != null)
                        getError(error.Message);
                }
                Marshal.ReleaseComObject(allBooks);
            }
            return result;
        }

        /// <summary>
        /// Returns the absolute local address of the range in the application's reference style.
        /// With full, the workbook and sheet prefix is kept. Otherwise everything up to the last
        /// '!' is removed, so "[Book1]Sheet1!$A$1:$B$2" becomes "$A$1:$B$2". A null range yields an
        /// empty string.
        /// </summary>
        public static string GetAddressLocal(ExcelApp._Application xlApp, ExcelApp.Range range, bool full = false)
        {
            if (range == null)
                return string.Empty;

            // The fourth argument asks for the external form, so the text always carries a
            // workbook and sheet prefix that the trimming below can cut at '!'.
            string result = range.get_AddressLocal(true, true, xlApp.ReferenceStyle, true);
            if (!full)
            {
                int index = result.LastIndexOf('!');
                if (index > 0)
                    result = result.Remove(0, index + 1);
            }
            return result;
        }

        /// <summary>
        /// When the range lies in a table, passes the ListObject and its whole Range, including the
        /// header row, to getTable. Both are released afterwards.
        /// </summary>
        public static void GetListObject(ExcelApp.Range range, Action<ExcelApp.ListObject, ExcelApp.Range> getTable)
        {
            if (range != null)
            {
                var table = range.ListObject;
                if (table != null)
                {
                    var tableRange = table.Range;
                    if (tableRange != null)
                    {
                        getTable(table, tableRange);
                        Marshal.ReleaseComObject(tableRange);
                    }
                    Marshal.ReleaseComObject(table);
                }
            }
        }

        /// <summary>
        /// Visits each table on the sheet with its full range. Table and range are released after
        /// getTable returns, so neither may be kept.
        /// </summary>
        public static void EnumListObjects(ExcelApp._Worksheet sheet, Action<ExcelApp.ListObject, ExcelApp.Range> getTable)
        {
            if (sheet == null)
                return;

            var tables = sheet.ListObjects;
            if (tables != null)
            {
                for (int i = 1; i <= tables.Count; i++)
                {
                    var table = tables[i];
                    if (table != null)
                    {
                        var range = table.Range;
                        if (range != null)
                        {
                            getTable(table, range);
                            Marshal.ReleaseComObject(range);
                        }
                        Marshal.ReleaseComObject(table);
                    }
                }
                Marshal.ReleaseComObject(tables);
            }
        }

        /// <summary>
        /// Reports whether a filter with active criteria affects the range. A table's AutoFilter is
        /// checked when the range is inside a table; otherwise the sheet's AutoFilter is checked.
        /// With checkIntersect the range must also overlap the filtered range: an Intersect of null
        /// turns the result back to false.
        /// </summary>
        public static bool CheckActiveFilter(ExcelApp._Application xlApp, ExcelApp.Range range, bool checkIntersect)
        {
            bool result = false;
            var table = range.ListObject;
            if (table != null)
            {
                // The table's AutoFilter is read through late-bound InvokeMember; a missing filter
                // comes back as null, and the result stays false.
                var afilter = table.GetType().InvokeMember("AutoFilter",
                    BindingFlags.Instance | BindingFlags.GetProperty, null, table, null) as ExcelApp.AutoFilter;

                if (afilter != null)
                {
                    // FilterMode is true only while some criteria are applied; a result that is
                    // not a bool is treated as false.
                    result = afilter.GetType().InvokeMember("FilterMode",
                        BindingFlags.Instance | BindingFlags.GetProperty, null, afilter, null) as bool? ?? false;
                    if (result && checkIntersect)
                    {
                        var filterRange = afilter.Range;
                        // Intersect returns null when the two ranges share no cell, which is what
                        // switches the result off below.
                        var intersectRange = xlApp.Intersect(range, filterRange, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value,Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        adxUtils.ReleaseComObject(filterRange);
                        if (intersectRange != null)
                            Marshal.ReleaseComObject(intersectRange);
                        else
                            result = false;

                    }
                    Marshal.ReleaseComObject(afilter);
                }
                Marshal.ReleaseComObject(table);
            }
            else
            {
                var sheet = range.Worksheet;
                if (sheet != null)
                {
                    var afilter = sheet.AutoFilter;
                    if (afilter != null)
                    {
                        // The sheet-level path mirrors the table path: FilterMode read late-bound,
                        // then an optional overlap test against the filter's range.
                        result = afilter.GetType().InvokeMember("FilterMode",
                            BindingFlags.Instance | BindingFlags.GetProperty, null, afilter, null) as bool? ?? false;

                        if (result && checkIntersect)
                        {
                            var filterRange = afilter.Range;
                            var intersectRange = xlApp.Intersect(range, filterRange, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                            adxUtils.ReleaseComObject(filterRange);
                            if (intersectRange != null)
                                Marshal.ReleaseComObject(intersectRange);
                            else
                                result = false;
                        }

                        Marshal.ReleaseComObject(afilter);
                    }
                    Marshal.ReleaseComObject(sheet);
                }
            }
            return result;
        }

        /// <summary>
        /// Passes each area of an Areas collection to getArea and releases it afterwards. The Areas
        /// collection itself stays owned by the caller.
        /// </summary>
        public static void EnumAreas(ExcelApp.Areas areas, Action<ExcelApp.Range> getArea)
        {
            if (areas != null && areas.Count > 0)
            {
                for (int i = 1; i <= areas.Count; i++)
                {
                    var area = areas[i];
                    if (area != null)
                    {
                        if (getArea != null)
                            getArea(area);

                        Marshal.ReleaseComObject(area);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the top-left cell of the range and its worksheet to getCell, and releases both
        /// after the callback returns.
        /// </summary>
        public static void GetFirstCell(ExcelApp.Range range, Action<ExcelApp.Range, ExcelApp._Worksheet> getCell)
        {
            if (range != null)
            {
                var sheet = range.Worksheet;
                if (sheet != null)
                {
                    var cell = range.GetCells(1, 1);
                    if (cell != null)
                    {
                        if (getCell != null)
                            getCell(cell, sheet);

                        Marshal.ReleaseComObject(cell);
                    }
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }

        /// <summary>
        /// Builds a relative R1C1 link formula on the range's sheet. The absolute prefix up to and
        /// including '!' is kept, and R[n]C[m] is appended, with zero offsets written as bare R or
        /// C. For example, rowOffset -1 and columnOffset 0 give "=[Book1]Sheet1!R[-1]C". The result
        /// is null when the address is empty.
        /// </summary>
        public static string GetLinkR1C1(ExcelApp.Range range, int rowOffset, int columnOffset)
        {
            string link = range.get_Address(false, false, adxExcelUtils.Application.ReferenceStyle, true);
            if (!string.IsNullOrEmpty(link))
            {
                int index = link.IndexOf('!');
                // Only the workbook and sheet prefix is kept; the cell part of the address is
                // replaced by the relative reference built below.
                if (index >= 0)
                    link = link.Substring(0, index + 1);

                return string.Concat("=", link, rowOffset != 0 ? (string.Format("R[{0}]", rowOffset)) : "R",
                     columnOffset != 0 ? (string.Format("C[{0}]", columnOffset)) : "C");
            }
            return null;
        }

        /// <summary>
        /// Copies a source made of several visible areas so the pieces land packed together at
        /// dstRange. Each area is shifted left and up by the hidden rows and columns the mask
        /// counts before it. Otherwise the whole source is passed to actionCopy once. With
        /// checkMerged, the area-by-area path runs only when MergeCells is not exactly false.
        /// </summary>
        public static void CopyRangeByAreas(ExcelApp.Range srcRange, RangeMask srcMask, ExcelApp.Range dstRange, bool checkMerged,
            Action<ExcelApp.Range, ExcelApp.Range> actionCopy = null)
        {
            // MergeCells is true, false or null for a mix, and object.Equals(..., false) matches
            // only an exact false. A single-area mask always takes the direct copy.
            if ((!checkMerged || checkMerged && !object.Equals(srcRange.MergeCells, false)) &&
                srcMask != null && srcMask.Areas != null && srcMask.Areas.Count > 1)
            {
                var dstSheet = dstRange.Worksheet;
                var srcSheet = srcRange.Worksheet;
                if (dstSheet != null && srcSheet != null)
                {
                    srcMask.Areas.ForEach((RangeBounds area) => {

                        // These counts come from RangeMask and are subtracted from the destination
                        // offset, closing the gaps left by hidden rows and columns.
                        int srcRows = srcMask.GetRowsBefore(area.Row, false);
                        int srcCols = srcMask.GetColumnsBefore(area.Column, false);
                        var xlReferenceStyle = adxExcelUtils.Application.ReferenceStyle;
                        var srcAddress = adxRangeUtils.GetRangeAddress(xlReferenceStyle, area.Row, area.Column, area.RowCount, area.ColumnCount);
                        // Example: mask bounds start at row 1, an area starts at row 5,
                        // GetRowsBefore gives 2 and dstRange.Row is 10. The destination row is
                        // then 10 + 5 - 1 - 2 = 12; columns are computed the same way.
                        var dstAddress = adxRangeUtils.GetRangeAddress(xlReferenceStyle,
                            dstRange.Row + area.Row - srcMask.Bounds.Row - srcRows, dstRange.Column + area.Column - srcMask.Bounds.Column - srcCols,
                            area.RowCount, area.ColumnCount);

                        if (dstAddress != null)
                        {
                            var destRange = dstSheet.get_Range(dstAddress);
                            if (destRange != null)
                            {
                                var sourceRange = srcSheet.get_Range(srcAddress);
                                if (sourceRange != null)
                                {
                                    // The helper only resolves matching source and destination
                                    // ranges. The actual copy, paste or formula step is left to
                                    // actionCopy.
                                    if (actionCopy != null)
                                        actionCopy(sourceRange, destRange);

                                    Marshal.ReleaseComObject(sourceRange);
                                }
                                Marshal.ReleaseComObject(destRange);
                            }
                        }
                    });
                }
                if (dstSheet != null)
                    Marshal.ReleaseComObject(dstSheet);

                if (srcSheet != null)
                    Marshal.ReleaseComObject(srcSheet);
            }
            else
            {
                if (actionCopy != null)
                    actionCopy(srcRange, dstRange);
            }

        }

        /// <summary>
        /// Returns "=" followed by the text AddressR1C1 gives for the source top-left cell relative
        /// to the destination top-left cell. absoluteLink sets both the row and the column flags.
        /// Both corner cells are released in finally, even when building the string throws.
        /// </summary>
        public static string GetRelativeLinkFormulaR1C1(ExcelApp.Range srcRange, ExcelApp.Range destRange, bool absoluteLink = false)
        {
            ExcelApp.Range rangeCellDest = null;
            ExcelApp.Range rangeCellSrc = null;
            try
            {
                rangeCellDest = destRange.GetCells(1, 1);
                rangeCellSrc = srcRange.GetCells(1, 1);
                return string.Format("={0}", rangeCellSrc.AddressR1C1(absoluteLink, absoluteLink, true, rangeCellDest));
            }
            finally
            {
                adxUtils.ReleaseComObject(rangeCellSrc);
                rangeCellSrc = null;
                adxUtils.ReleaseComObject(rangeCellDest);
                rangeCellDest = null;
            }
        }

        /// <summary>
        /// Returns the "[Book]Sheet!" prefix of the range's external R1C1 address, including the
        /// '!', or an empty string when no '!' appears after position 0.
        /// </summary>
        public static string GetSheetAddress(ExcelApp.Range range)
        {
            string address = range.get_Address(true, false, ExcelApp.XlReferenceStyle.xlR1C1, true);
            int index = address.IndexOf('!');
            if (index > 0)
                return address.Substring(0, index + 1);
            else
                return string.Empty;
        }

        /// <summary>
        /// Lends the range's worksheet to action and releases it afterwards; range is not
        /// null-checked.
        /// </summary>
        public static void GetWorksheet(ExcelApp.Range range, Action<ExcelApp.Worksheet> action)
        {
            var sheet = range.Worksheet;
            if (sheet != null)
            {
                action(sheet);
                Marshal.ReleaseComObject(sheet);
            }
        }

        /// <summary>
        /// Passes the sheet's last cell, the bottom-right corner Excel tracks for the used area, to
        /// getLastCell. SpecialCells is not wrapped in a try here, so its errors reach the caller.
        /// </summary>
        public static void FindLastCell(ExcelApp.Range range, Action<ExcelApp.Range> getLastCell)
        {
            var cell = range.SpecialCells(ExcelApp.XlCellType.xlCellTypeLastCell);
            if (cell != null)
            {
                if (getLastCell != null)
                    getLastCell(cell);

                Marshal.ReleaseComObject(cell);
            }
        }

        /// <summary>
        /// Last sheet row covered by the range: first row plus row count minus one. For example,
        /// B5:B12 gives 5 + 8 - 1 = 12. For a range made of several areas this follows the first
        /// area.
        /// </summary>
        public static int GetLastRow(ExcelApp.Range range)
        {
            int result = 0;
            var rows = range.Rows;
            if (rows != null)
            {
                result = range.Row + rows.Count - 1;
                Marshal.ReleaseComObject(rows);
            }
            return result;
        }

        /// <summary>
        /// Passes whole sheet columns starting at startColumn to action. For example, startColumn 3
        /// with columnsCount 2 gives columns C:D. A count of 1 or less passes the single column,
        /// and every reference made here is released afterwards.
        /// </summary>
        public static void GetEntireColumn(this ExcelApp._Worksheet sheet,
            int startColumn, int columnsCount, Action<ExcelApp.Range> action)
        {
            var columns = sheet.Columns;
            var column1 = columns[startColumn, Missing.Value] as ExcelApp.Range;
            adxUtils.ReleaseComObject(columns);
            if (column1 != null)
            {
                if (columnsCount > 1)
                {
                    // Resize with rows Missing keeps the full column height and only widens to
                    // columnsCount columns.
                    var column = column1.Resize[Missing.Value, columnsCount];
                    if (column != null)
                    {
                        action(column);
                        Marshal.ReleaseComObject(column);
                    }
                }
                else
                {
                    action(column1);
                }
                Marshal.ReleaseComObject(column1);
            }
        }

        /// <summary>
        /// Selects the range without switching workbooks; only its sheet is activated first.
        /// </summary>
        public static void RangeSelect(ExcelApp.Range range)
        {
            ExcelHelper.RangeSelect(range, false);
        }

        /// <summary>
        /// Selects the range after activating its sheet, and first its workbook when
        /// workbookActivate is set, because Range.Select fails when the range's sheet is not the
        /// active one. Sheet and book references are released in finally, so a failing Select
        /// leaves nothing held.
        /// </summary>
        public static void RangeSelect(ExcelApp.Range range, bool workbookActivate)
        {
            ExcelApp._Worksheet sheet = null;
            ExcelApp._Workbook book = null;
            try
            {
                sheet = range.Worksheet;
                if (workbookActivate)
                {
                    book = sheet.Parent as ExcelApp._Workbook;
                    if (book != null)
                        adxWorkbookUtils.ActivateIfNotActive((ExcelApp.Workbook)book);
                }
                sheet.Activate();
                range.Select();
            }
            finally
            {
                if (sheet != null)
                    Marshal.ReleaseComObject(sheet);

                if (book != null)
                    Marshal.ReleaseComObject(book);
            }
        }

        /// <summary>
        /// Returns the used range of the sheet that holds range; the caller owns the result.
        /// </summary>
        public static ExcelApp.Range GetSheetUsedRange(ExcelApp.Range range)
        {
            ExcelApp.Range result = null;
            var sheet = range.Worksheet;
            if (sheet != null)
            {
                result = ExcelHelper.GetSheetUsedRange(sheet);
                Marshal.ReleaseComObject(sheet);
            }
            return result;
        }

        /// <summary>
        /// UsedRange spans from the first to the last cell Excel considers used, which can include
        /// formatted but empty cells.
        /// </summary>
        public static ExcelApp.Range GetSheetUsedRange(ExcelApp.Worksheet sheet)
        {
            if (sheet == null)
                return null;

            return sheet.UsedRange;
        }

        /// <summary>
        /// Resolves the range's worksheet and delegates to the sheet overload, so row and col are
        /// sheet coordinates, not offsets within baseRange.
        /// </summary>
        public static bool GetRange(ExcelApp.Range baseRange, int row, int col, int rowCount,
            int columnCount, Action<ExcelApp.Range> getRange)
        {
            bool result = false;
            if (baseRange == null || getRange == null)
                return result;

            var sheet = baseRange.Worksheet;
            if (sheet != null)
            {
                result = ExcelHelper.GetRange(sheet, row, col, rowCount, columnCount, getRange);
                Marshal.ReleaseComObject(sheet);
            }
            return result;
        }

        /// <summary>
        /// Builds a block of rowCount by columnCount cells whose top-left is (row, col) on the
        /// sheet and lends it to getRange. Returns true only when the block was created and the
        /// callback ran. The block is released afterwards.
        /// </summary>
        public static bool GetRange(this ExcelApp.Worksheet sheet, int row, int col, int rowCount,
            int columnCount, Action<ExcelApp.Range> getRange)
        {
            bool result = false;
            if (sheet == null || getRange == null)
                return result;

            var baseCell = sheet.GetCells(row, col);
            if (baseCell != null)
            {
                var range = baseCell.Resize[rowCount, columnCount];
                if (range != null)
                {
                    if (getRange != null)
                        getRange(range);
                    result = true;
                    Marshal.ReleaseComObject(range);
                }
                Marshal.ReleaseComObject(baseCell);
            }
            return result;
        }

        /// <summary>
        /// Lends the sheet cell at (row, col) to getCell and releases it afterwards.
        /// </summary>
        public static void GetCell(ExcelApp.Worksheet sheet, int row, int col, Action<ExcelApp.Range> getCell)
        {
            if (sheet != null)
            {
                var cell = sheet.GetCells(row, col);
                if (cell != null)
                {
                    getCell(cell);
                    Marshal.ReleaseComObject(cell);
                }
            }
        }

        /// <summary>
        /// Unites a list of addresses into one Range. The addresses are joined in chunks because an
        /// address string given to get_Range is limited to 255 characters. isCancel gets the
        /// running number of addresses before each chunk and can stop the build; the union so far
        /// is returned, or null if nothing was built.
        /// </summary>
        public static ExcelApp.Range GetUnionRange(ExcelApp.Worksheet sheet, List<string> addrList,
            string separator, Func<int, bool> isCancel)
        {
            ExcelApp.Range range = null;
            ExcelApp.Application app = sheet.Application;
            int addrLen = 0;
            List<List<string>> collect = new List<List<string>>();
            List<string> addrPart = new List<string>();
            foreach (string addr in addrList)
            {
                // Each address costs its length plus one for a separator. With 10-character
                // addresses, 23 fit, since 22*11 + 11 = 253 is under 255. The 24th gives 264 and
                // opens a new chunk, so each joined chunk is 252 characters with one-character
                // separators.
                if (addrLen + addr.Length + 1 >= 255)
                {
                    collect.Add(addrPart);
                    addrPart = new List<string>();
                    addrLen = 0;
                }
                addrLen += addr.Length + 1;
                addrPart.Add(addr);
            }
            if (addrPart != null && addrPart.Count > 0)
            {
                collect.Add(addrPart);
            }
            int addressCount = 0;
            foreach (List<string> strList in collect)
            {
                addressCount += strList.Count();
                // The cancel check runs before the chunk is resolved, so a true answer leaves that
                // chunk and all later ones out.
                if (isCancel(addressCount))
                    break;

                string addr = string.Join(separator, strList);
                if (range == null)
                {
                    range = sheet.get_Range(addr);
                }
                else
                {
                    ExcelApp.Range rUnion = range;
                    ExcelApp.Range rUnionPart = sheet.get_Range(addr);
                    // Application.Union merges the range built so far with the new chunk; both
                    // inputs are released once the combined range exists.
                    range = app.Union(rUnion, rUnionPart, Missing.Value, Missing.Value, Missing.Value,
                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                        Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                    Marshal.ReleaseComObject(rUnion);
                    Marshal.ReleaseComObject(rUnionPart);
                }
            }
            return range;
        }

        /// <summary>
        /// True when the range's last column reaches or passes the sheet's last column, so nothing
        /// can be added to its right. A null range or sheet gives false.
        /// </summary>
        public static bool CheckColumnsLimit(ExcelApp.Range range)
        {
            bool result = false;
            var sheet = range != null ? range.Worksheet : null;
            if (sheet != null)
            {
                var columns = sheet.Columns;
                var rangeColumns = range.Columns;
                result = ((range.Column + rangeColumns.Count - 1) >= columns.Count);
                Marshal.ReleaseComObject(columns);
                Marshal.ReleaseComObject(rangeColumns);
                Marshal.ReleaseComObject(sheet);
            }
            return result;
        }

        /// <summary>
        /// CountLarge is used because Range.Count overflows on ranges with more cells than an int
        /// can hold.
        /// </summary>
        public static bool CheckIsEmpty(ExcelApp.Range range)
        {
            bool result = false;
            try
            {
                var specials = range.SpecialCells(ExcelApp.XlCellType.xlCellTypeBlanks);
                if (specials != null)
                {
                    // The range is treated as empty when the blanks cover every cell.
                    // When no blanks exist, SpecialCells throws and the result is false.
                    result = Convert.ToDouble(specials.CountLarge) == Convert.ToDouble(range.CountLarge);
                    Marshal.ReleaseComObject(specials);
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Number of separate areas in the range: 1 for a plain rectangle, 0 for null.
        /// </summary>
        public static int GetAreasCount(ExcelApp.Range range)
        {
            int result = 0;
            if (range != null)
            {
                var areas = range.Areas;
                if (areas != null)
                {
                    result = areas.Count;
                    Marshal.ReleaseComObject(areas);
                }
            }
            return result;
        }

        /// <summary>
        /// Passes each area of the range to getArea and releases it afterwards; when Areas is null,
        /// the range itself is passed instead.
        /// </summary>
        public static void EnumAreas(ExcelApp.Range range, Action<ExcelApp.Range> getArea)
        {
            if (range != null && getArea != null)
            {
                var areas = range.Areas;
                if (areas != null)
                {
                    if (areas.Count >= 0)
                    {
                        for (int i = 1; i <= areas.Count; i++)
                        {
                            var area = areas[i];
                            if (area != null)
                            {
                                getArea(area);
                                Marshal.ReleaseComObject(area);
                            }
                        }
                    }
                    else
                        getArea(range);

                    Marshal.ReleaseComObject(areas);
                }
                else
                    getArea(range);
            }
        }

        /// <summary>
        /// Passes each column with its 1-based position to getColumn and stops when it returns
        /// false. Every column is released by this helper, so getColumn cannot keep one.
        /// </summary>
        public static void EnumColumns(ExcelApp.Range range, Func<ExcelApp.Range, int, bool> getColumn)
        {
            if (range != null && getColumn != null)
            {
                var columns = range.Columns;
                if (columns != null)
                {
                    bool result = false;
                    for (int c = 1; c <= columns.Count; c++)
                    {
                        var column = columns[c, Missing.Value] as ExcelApp.Range;
                        if (column != null)
                        {
                            result = getColumn(column, c);
                            Marshal.ReleaseComObject(column);
                        }
                        if (!result)
                            break;
                    }
                    Marshal.ReleaseComObject(columns);
                }
            }
        }

        /// <summary>
        /// Returns the block from the range's first cell to the furthest row and column end over
        /// all areas, reporting each area's size to getArea. For example, areas A1:B2 and D5:D6
        /// give lastRow max(3, 7) = 7 and lastColumn max(3, 5) = 5. Resize[6, 4] from A1 is then
        /// A1:D6.
        /// </summary>
        public static ExcelApp.Range GetUnionRange(ExcelApp.Range range, Action<ExcelApp.Range, int, int> getArea = null)
        {
            if (range == null)
                return null;

            int lastRow = 0;
            int lastColumn = 0;
            int countCells = 0;

            ExcelHelper.EnumAreas(range, (ExcelApp.Range area) => {
                ExcelHelper.GetMetric(area, (int row, int column, int rowCount, int columnCount) => {
                    // Row plus count is the exclusive end row, so subtracting range.Row later
                    // gives the height directly.
                    if (row + rowCount > lastRow)
                        lastRow = row + rowCount;

                    if (column + columnCount > lastColumn)
                        lastColumn = column + columnCount;

                    countCells += rowCount * columnCount;

                    if (getArea != null)
                        getArea(area, rowCount, columnCount);
                });
            });

            if (countCells > 0)
            {
                ExcelApp.Range result = null;
                var baseRange = range.GetCells(1, 1);
                if (baseRange != null)
                {
                    result = baseRange.Resize[lastRow - range.Row, lastColumn - range.Column];
                    Marshal.ReleaseComObject(baseRange);
                }
                return result;
            }
            else
            {
                // When no cells were counted, getArea is told the range's own size and its Cells
                // are returned unchanged.
                ExcelHelper.GetMetric(range, (int row, int column, int rowCount, int columnCount) => {
                    if (getArea != null)
                        getArea(range, rowCount, columnCount);
                });
                return range.Cells;
            }
        }

        /// <summary>
        /// Returns true when a wildcard search over cell values finds at least one non-empty value.
        /// The found cell is released at once because only its existence matters.
        /// </summary>
        public static bool HasData(ExcelApp.Range range)
        {
            if (range == null)
                return false;

            Microsoft.Office.Interop.Excel.Range nextRange = range.Find(
                "*",                                                                      // What        // String: Cells with what should be found.
                Type.Missing,                                                       // After       [Range]   An object to specify the caching order of this function. Can be omitted. Default value - the last cell of range.
                ExcelApp.XlFindLookIn.xlValues,                                           // LookIn      [Enum]    Specifies where should be searched: values, comments, formulas, cell types
                ExcelApp.XlLookAt.xlPart,                                                 // LookAt      [Enum]    Specifies how must match with (look at what and what to ignore in content: register, spaces, etc.)
                ExcelApp.XlSearchOrder.xlByRows,                                          // SearchOrder [Enum]    Order of search
                ExcelApp.XlSearchDirection.xlNext,                                        // SearchDirection [Enum]Sometimes needed to specify the direction of search
                Type.Missing,                                                       // MatchCase   [Boolean, bool] Full coincidence of the register. Can be omitted. Default values - false
                Type.Missing,                                                       // MatchByte   [Boolean, bool] Can be omitted. Default value - false
                Type.Missing);                                                      // SearchFormat [Boolean, bool] Can be omitted. Default value - false

            if (nextRange != null)
            {
                Marshal.ReleaseComObject(nextRange);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Range.PivotTable raises an error when the range is not in a pivot table, so the catch
        /// turns that case into false. The pivot reference is released in finally.
        /// </summary>
        public static bool HasPivotTable(ExcelApp.Range range)
        {
            ExcelApp.PivotTable pivot = null;
            try
            {
                pivot = range.PivotTable;
                return pivot != null;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (pivot != null)
                    Marshal.ReleaseComObject(pivot);
            }
        }

        /// <summary>
        /// Tests only the first column: its visible cells form more than one area when hidden rows
        /// split them. For example, rows 1-10 with 4-5 hidden give areas 1-3 and 6-10, so true. If
        /// SpecialCells fails, for example when every row is hidden, the result is false.
        /// </summary>
        public static bool HasHiddenRows(ExcelApp.Range range)
        {
            bool result = false;
            var columns = range.Columns;
            var column = columns[1, Missing.Value] as ExcelApp.Range;
            adxUtils.ReleaseComObject(columns);
            if (column != null)
            {
                ExcelApp.Range visibleColumn = null;
                try
                {
                    visibleColumn = column.SpecialCells(ExcelApp.XlCellType.xlCellTypeVisible);
                }
                catch (Exception)
                {
                    visibleColumn = null;
                }

                if (visibleColumn != null)
                {
                    result = GetAreasCount(visibleColumn) > 1;
                    Marshal.ReleaseComObject(visibleColumn);
                }

                Marshal.ReleaseComObject(column);
            }
            return result;
        }

        /// <summary>
        /// Builds a rowCount by columnCount array indexed from 1 with every cell set to
        /// defaultValue, the same layout Excel uses for Range values.
        /// </summary>
        public static object[,] CreateEmptyExcelValues(int rowCount, int columnCount, object defaultValue)
        {
            object[,] result = ExcelHelper.CreateArray(1, 1, rowCount, columnCount);
            int totalRows = result.GetLength(0);
            int totalColumns = result.GetLength(1);
            for (int row = 1; row <= totalRows; row++)
            {
                for (int column = 1; column <= totalColumns; column++)
                {
                    result[row, column] = defaultValue;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds an object array whose first row and column indices are row and col rather than 0.
        /// For example, (1, 1, 3, 2) allows indices [1..3, 1..2].
        /// </summary>
        public static object[,] CreateArray(int row, int col, int rowCount, int columnCount)
        {
            return (object[,])Array.CreateInstance(typeof(object), new int[] { rowCount, columnCount }, new int[] { row, col });
        }

        /// <summary>
        /// Returns an array indexed from 0 by column offset from the range's left edge. Visible
        /// columns get flag and hidden ones keep default(T). For example, B:F with D hidden has
        /// visible areas B:C and E:F, giving offsets 0,1,3,4 and, for bool,
        /// {true,true,false,true,true}. A single column is marked without a check.
        /// </summary>
        public static T[] GetColumnVisibleMask<T>(ExcelApp.Range range, T flag)
        {
            T[] mask = null;
            if (range != null)
            {
                // Column visibility is read on the first visible row, because SpecialCells on a
                // hidden row would find no visible cells. If every row is hidden, the mask is
                // null.
                var baseRow = ExcelHelper.GetFirstVisibleRow(range);
                if (baseRow != null)
                {
                    int totalColumns = ExcelHelper.GetColumnsCount(baseRow);
                    mask = new T[totalColumns];

                    if (totalColumns > 1)
                    {
                        ExcelApp.Range visibleRow = null;
                        try
                        {
                            visibleRow = baseRow.SpecialCells(ExcelApp.XlCellType.xlCellTypeVisible);
                        }
                        catch
                        {
                            visibleRow = null;
                        }

                        if (visibleRow != null)
                        {
                            ExcelHelper.EnumAreas(visibleRow, (ExcelApp.Range area) =>
                            {
                                // The area's column minus the base column gives the mask index,
                                // and the bounds check keeps areas outside the row from writing
                                // past the array.
                                int offset = area.Column - baseRow.Column;
                                int areaColumns = ExcelHelper.GetColumnsCount(area);
                                for (int i = offset; i < offset + areaColumns; i++)
                                {
                                    if (i < totalColumns)
                                        mask[i] = flag;
                                }
                            });
                            Marshal.ReleaseComObject(visibleRow);
                        }
                    }
                    else
                        mask[0] = flag;

                    Marshal.ReleaseComObject(baseRow);
                }
            }
            return mask;
        }

        /// <summary>
        /// Returns the first row of the range whose Hidden is not true, scanning down from row 1. A
        /// Hidden value that is not a bool counts as visible. If every row is hidden the result is
        /// null; otherwise the caller owns the returned row.
        /// </summary>
        public static ExcelApp.Range GetFirstVisibleRow(ExcelApp.Range range)
        {
            ExcelApp.Range result = null;
            if (range != null)
            {
                result = range.GetRows(1);
                bool? hidden = result.Hidden as bool?;
                if (hidden == null || !hidden.Value)
                    return result;

                int totalRows = ExcelHelper.GetRowsCount(range);
                for (int row = 2; row <= totalRows; row++)
                {
                    // The previous candidate is released before fetching the next, so at most one
                    // row reference is held at a time.
                    if (result != null)
                        Marshal.ReleaseComObject(result);

                    result = range.GetRows(row);
                    hidden = result.Hidden as bool?;
                    if (hidden == null || !hidden.Value)
                        return result;
                }

                if (result != null)
                {
                    Marshal.ReleaseComObject(result);
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Column counterpart of GetFirstVisibleRow, scanning left to right through the Columns
        /// collection and returning the first column whose Hidden is not true, or null.
        /// </summary>
        public static ExcelApp.Range GetFirstVisibleColumn(ExcelApp.Range range)
        {
            if (range != null)
            {
                var columns = range.Columns;
                var result = columns[1, Missing.Value] as ExcelApp.Range;
                var hidden = result.Hidden as bool?;
                if (hidden == null || !hidden.Value)
                {
                    adxUtils.ReleaseComObject(columns);
                    return result;
                }
                adxUtils.ReleaseComObject(result);
                int totalColumns = ExcelHelper.GetColumnsCount(range);
                for (int column = 2; column <= totalColumns; column++)
                {
                    result = columns[column, Missing.Value] as ExcelApp.Range;
                    hidden = result.Hidden as bool?;
                    if (hidden == null || !hidden.Value)
                    {
                        adxUtils.ReleaseComObject(columns);
                        return result;
                    }
                    adxUtils.ReleaseComObject(result);
                }
                adxUtils.ReleaseComObject(columns);
            }
            return null;
        }

        /// <summary>
        /// Bool shortcut: true marks a visible column and false a hidden one.
        /// </summary>
        public static bool[] GetColumnVisibleMask(ExcelApp.Range range)
        {
            return GetColumnVisibleMask<bool>(range, true);
        }

        /// <summary>
        /// Row counterpart of GetColumnVisibleMask. The array is indexed by row offset from the top
        /// of the first visible column. For example, rows 1-5 with row 3 hidden yield
        /// {true,true,false,true,true}, and a single row is marked without a check.
        /// </summary>
        public static T[] GetRowVisibleMask<T>(ExcelApp.Range range, T flag)
        {
            T[] mask = null;
            if (range != null)
            {
                var baseColumn = ExcelHelper.GetFirstVisibleColumn(range);
                if (baseColumn != null)
                {
                    int totalRows = ExcelHelper.GetRowsCount(baseColumn);
                    mask = new T[totalRows];

                    if (totalRows > 1)
                    {
                        ExcelApp.Range visibleRow = null;
                        try
                        {
                            visibleRow = baseColumn.SpecialCells(ExcelApp.XlCellType.xlCellTypeVisible);
                        }
                        catch
                        {
                            visibleRow = null;
                        }

                        if (visibleRow != null)
                        {
                            ExcelHelper.EnumAreas(visibleRow, (ExcelApp.Range area) =>
                            {
                                // The offset is measured from the base column's top row, which
                                // equals the range's top row because the whole column is used.
                                int offset = area.Row - baseColumn.Row;
                                int areaRows = ExcelHelper.GetRowsCount(area);
                                for (int i = offset; i < offset + areaRows; i++)
                                {
                                    if (i < totalRows)
                                        mask[i] = flag;
                                }
                            });
                            Marshal.ReleaseComObject(visibleRow);
                        }
                    }
                    else
                        mask[0] = flag;

                    Marshal.ReleaseComObject(baseColumn);
                }
            }
            return mask;
        }

        /// <summary>
        /// Bool shortcut: true marks a visible row and false a hidden one.
        /// </summary>
        public static bool[] GetRowVisibleMask(ExcelApp.Range range)
        {
            return GetRowVisibleMask<bool>(range, true);
        }

        /// <summary>
        /// Row count of the range (the first area when it has several); 1 is returned when Rows is
        /// null.
        /// </summary>
        public static int GetRowsCount(ExcelApp.Range range)
        {
            var rows = range.Rows;
            if (rows != null)
            {
                int result = rows.Count;
                Marshal.ReleaseComObject(rows);
                return result;
            }
            return 1;
        }

        /// <summary>
        /// Column count of the range (the first area when it has several); 1 is returned when
        /// Columns is null.
        /// </summary>
        public static int GetColumnsCount(ExcelApp.Range range)
        {
            var columns = range.Columns;
            if (columns != null)
            {
                int result = columns.Count;
                Marshal.ReleaseComObject(columns);
                return result;
            }
            return 1;
        }

        /// <summary>
        /// Splits the range into pieces through RangeBounds.SplitByParts. columnSize below 1 means
        /// the full width. A single piece gets the original range with its bounds; otherwise each
        /// piece is lent to getPart in turn.
        /// </summary>
        public static void SplitByParts(ExcelApp.Range range, int maxCellsinPart, int columnSize,
            Func<ExcelApp.Range, RangeBounds, bool> getPart)
        {
            if (range != null && getPart != null)
            {
                var boundsParent = ExcelHelper.GetMetric(range);
                var splitedBoundsParts = boundsParent.SplitByParts(maxCellsinPart, columnSize < 1 ? boundsParent.ColumnCount : columnSize);
                if (splitedBoundsParts.Count <= 1)
                    getPart(range, boundsParent);
                else
                    ExcelHelper.SplitByParts(range, splitedBoundsParts, getPart);
            }
        }

        /// <summary>
        /// Turns each RangeBounds into a sheet range, skipping empty parts, and lends it to
        /// getPart. The walk stops when getPart returns false. With a null or single-entry list,
        /// the whole range goes to getPart once instead.
        /// </summary>
        public static void SplitByParts(ExcelApp.Range range, List<RangeBounds> parts,
            Func<ExcelApp.Range, RangeBounds, bool> getPart)
        {
            if (range != null && getPart != null)
            {
                if (parts == null || parts.Count <= 1)
                {
                    var boundsParent = ExcelHelper.GetMetric(range);
                    getPart(range, boundsParent);
                    return;
                }

                bool interrupt = false;
                var sheet = range.Worksheet;
                if (sheet != null)
                {
                    foreach (var part in parts)
                    {
                        if (part.RowCount > 0 && part.ColumnCount > 0)
                        {
                            // Part bounds are sheet coordinates, so the sheet's cell is used as
                            // the origin, not the parent range's first cell.
                            var cell = sheet.GetCells(part.Row, part.Column);
                            if (cell != null)
                            {
                                var cellPart = cell.Resize[part.RowCount, part.ColumnCount];
                                if (cellPart != null)
                                {
                                    interrupt = !getPart(cellPart, part);
                                    Marshal.ReleaseComObject(cellPart);
                                }
                                Marshal.ReleaseComObject(cell);
                            }
                            if (interrupt)
                                break;
                        }
                    }
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }

        /// <summary>
        /// Cuts the range into row bands via RangeBounds.SplitByRows with maxRows, falling back to
        /// a single call with the whole range when only one band results.
        /// </summary>
        public static void SplitByRows(ExcelApp.Range range, int maxRows,
            Func<ExcelApp.Range, RangeBounds, bool> getPart)
        {
            if (range != null && getPart != null)
            {
                var bounds = ExcelHelper.GetMetric(range);
                var bps = bounds.SplitByRows(maxRows);
                if (bps.Count <= 1)
                    getPart(range, bounds);
                else
                    ExcelHelper.SplitByParts(range, bps, getPart);
            }
        }

        /// <summary>
        /// Cuts the range into column bands via RangeBounds.SplitByColumns with maxColumns, and
        /// likewise calls getPart once with the whole range when only one band results.
        /// </summary>
        public static void SplitByColumns(ExcelApp.Range range, int maxColumns,
            Func<ExcelApp.Range, RangeBounds, bool> getPart)
        {
            if (range != null && getPart != null)
            {
                var bounds = ExcelHelper.GetMetric(range);
                var bps = bounds.SplitByColumns(maxColumns);
                if (bps.Count <= 1)
                    getPart(range, bounds);
                else
                    ExcelHelper.SplitByParts(range, bps, getPart);
            }
        }

        /// <summary>
        /// Merges the range, or each row separately when across is true, with prompts off. Merging
        /// cells that hold several values would otherwise ask the user to confirm keeping only the
        /// top-left value. The old DisplayAlerts is restored in finally.
        /// </summary>
        public static void MergeCells(ExcelApp.Range range, bool across)
        {
            if (range == null)
                return;

            var app = range.Application;

            // Do not display confirmation dialog box.
            var dispAlerts = adxExcelUtils.Application.DisplayAlerts;
            adxExcelUtils.Application.DisplayAlerts = false;
            try
            {
                range.Merge(across);
            }
            finally
            {
                adxExcelUtils.Application.DisplayAlerts = dispAlerts;
            }
        }

        /// <summary>
        /// Passes each conditional format on the range, typed as object because the collection can
        /// return several condition kinds, to action with its AppliesTo range. The range is read
        /// late-bound and may be null. Both are released after action returns.
        /// </summary>
        public static void EnumFormatConditions(ExcelApp.Range range, Action<object, ExcelApp.Range> action)
        {
            var formatConditions = range.FormatConditions;
            if (formatConditions != null)
            {
                int count = formatConditions.Count;
                if (count > 0)
                {
                    for (int i = 1; i <= count; i++)
                    {
                        var formatCondition = formatConditions[i];
                        if (formatCondition != null)
                        {
                            var appliesTo = formatCondition.GetType().InvokeMember("AppliesTo",
                                BindingFlags.Instance | BindingFlags.GetProperty, null, formatCondition, null) as ExcelApp.Range;

                            action(formatCondition, appliesTo);
                            if (appliesTo != null)
                                Marshal.ReleaseComObject(appliesTo);

                            Marshal.ReleaseComObject(formatCondition);
                        }
                    }
                }
                Marshal.ReleaseComObject(formatConditions);
            }
        }

        /// <summary>
        /// Sets a solid background fill in the given color, or clears the fill when color is
        /// Color.Empty. ColorTranslator.ToOle supplies the BGR integer Excel expects; for example,
        /// Color.Red becomes 255.
        /// </summary>
        public static void FillBackground(ExcelApp.Range range, Color color)
        {
            var interior = range.Interior;
            if (color == Color.Empty)
            {
                interior.Pattern = ExcelApp.Constants.xlNone;
            }
            else
            {
                interior.Pattern = ExcelApp.XlPattern.xlPatternSolid;
                interior.Color = ColorTranslator.ToOle(color);
            }
            Marshal.ReleaseComObject(interior);
        }
    }
}
