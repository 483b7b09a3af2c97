using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using ADXCommon = ObroVik.AddIns.Common.adxUtils;
using ADXXLUtils = ObroVik.AddIns.XL.adxExcelUtils;
using ADXXLRangeUtils = ObroVik.AddIns.XL.adxRangeUtils;
using ADXXLWorkbookUtils = ObroVik.AddIns.XL.adxWorkbookUtils;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLConsolidate
{
    [ComVisible(false)]
    internal partial class ExcelHelper
    {
        #region static methods
        /// <summary>
        /// In R1C1 mode the address is first converted to A1 and then resolved on the given
        /// sheet, whether or not that sheet is active. Failures return null and are passed to
        /// errorHandler.
        /// </summary>
        internal static Excel.Range GetRangeByAddress(Excel._Application xlApp, Excel._Worksheet sheet, string address, Action<string> errorHandler)
        {
            Excel.Range range = null;
            try
            {
                if (xlApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                {
                    range = sheet.get_Range(address, System.Type.Missing);
                }
                else
                {
                    range = sheet.get_Range(ADXXLUtils.Application.ConvertFormulaLocal(address,
                        Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing), System.Type.Missing);
                }
            }
            catch (Exception ex)
            {
                range = null;
                if (errorHandler != null)
                {
                    errorHandler(ex.Message);
                }
            }
            return range;
        }

        /// <summary>
        /// Always returns a 1-based 2-D array, even for a single cell, whose scalar value is
        /// wrapped in a 1x1 array. A null range gives null.
        /// </summary>
        internal static object[,] GetValues(Excel.Range range)
        {
            object[,] values = null;
            if (range != null)
            {
                object cellsValue = ObroVik.AddIns.XL.CellValue.GetValue(range);
                if (cellsValue is System.Array)
                    values = (object[,])cellsValue;
                else
                {
                    values = (object[,])Array.CreateInstance(typeof(object), new int[2] { 1, 1 },
                                new int[2] { 1, 1 });
                    values[1, 1] = cellsValue;
                }
            }
            return values;
        }

        internal static string GetCellText(Excel.Range range, int row, int column)
        {
            string result = String.Empty;
            try
            {
                Excel.Range cell = range.Cells[row, column] as Excel.Range;
                if (cell != null)
                {
                    object text = cell.Text;
                    if (text != null)
                        result = text.ToString();
                    Marshal.ReleaseComObject(cell);
                }
            }
            catch (System.Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Builds one row that keeps each column's first non-null value for which predicate returns
        /// true, scanning top to bottom. Columns with no match stay null.
        /// </summary>
        internal static object[,] GroupRows(object[,] values, Func<object, bool> predicate)
        {
            object[,] result = null;
            if (values != null)
            {
                int lowerRows = values.GetLowerBound(0);
                int lowerColumns = values.GetLowerBound(1);
                int rows = values.GetLength(0);
                int columns = values.GetLength(1);
                // The result row is created with lower bound lowerRows but written at index 1, so
                // it only works for 1-based input such as values from GetValues.
                result = (object[,])Array.CreateInstance(typeof(object), new int[2] { 1, columns },
                    new int[2] { lowerRows, lowerColumns });
                object value = null;
                for (int col = lowerColumns; col < lowerColumns + columns; col++)
                {
                    result[1, col] = null;
                    for (int row = lowerRows; row < lowerRows + rows; row++)
                    {
                        value = values[row, col];
                        if (value != null)
                        {
                            if (predicate(value))
                            {
                                result[1, col] = value;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        internal static Excel.Range GetSpecialCells(Excel.Range range, Excel.XlCellType cellType)
        {
            Excel.Range result = null;
            try
            {
                if (cellType == Excel.XlCellType.xlCellTypeConstants)
                    result = range.SpecialCells(cellType, 7);
                else
                    result = range.SpecialCells(cellType, System.Type.Missing);
            }
            catch (System.Exception)
            {
                result = null;
            }
            return result;
        }

        internal static Excel.Worksheet AddSheet(Excel._Workbook wb)
        {
            Excel.Worksheet result = null;
            if (wb != null)
            {
                Excel.Sheets sheets = wb.Sheets;
                if (sheets != null)
                {
                    // The value 1 passed as Count adds one sheet; with no Before or After given,
                    // the sheet is added before the active one.
                    result = (Excel.Worksheet)sheets.Add(Missing.Value, Missing.Value,
                        1, Excel.XlSheetType.xlWorksheet);
                    Marshal.ReleaseComObject(sheets);
                }
            }
            return result;
        }

        /// <summary>
        /// DisplayAlerts is turned off so Delete does not show a confirmation, and it is restored
        /// even if the delete fails. Delete errors are ignored.
        /// </summary>
        internal static void RemoveSheet(Excel.Worksheet sheet)
        {
            Excel.Application app = sheet.Application;
            if (app != null)
            {
                bool saveDisplayAlerts = app.DisplayAlerts;
                app.DisplayAlerts = false;
                try
                {
                    sheet.Delete();
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    app.DisplayAlerts = saveDisplayAlerts;
                }
            }
        }

        internal static void EnumWorkbooks(Excel._Application xlApp, Action<Excel._Workbook> callback)
        {
            Excel.Workbooks workbooks = xlApp.Workbooks;
            if (workbooks != null)
            {
                if (workbooks.Count > 0)
                {
                    for (int index = 1; index <= workbooks.Count; index++)
                    {
                        if (callback != null)
                        {
                            // The workbooks passed to the callback are not released here; the
                            // callback owns them.
                            callback(workbooks.Item[index] as Excel._Workbook);
                        }
                    }
                }
                Marshal.ReleaseComObject(workbooks);
            }
        }

        /// <summary>
        /// The callback returns whether the sheet may be released after the call. It returns false
        /// to keep the COM reference alive past the loop.
        /// </summary>
        internal static void EnumWorksheets(Excel._Workbook wb, Func<Excel._Worksheet, bool> callback)
        {
            Excel.Sheets sheets = wb.Worksheets;
            if (sheets != null)
            {
                if (sheets.Count > 0)
                {
                    for (int index = 1; index <= sheets.Count; index++)
                    {
                        if (callback != null)
                        {
                            object sheet = sheets[index];
                            if (sheet != null)
                            {
                                bool release = true;
                                Excel._Worksheet ws = sheet as Excel._Worksheet;
                                if (ws != null)
                                {
                                    release = callback(ws);
                                }
                                if (release)
                                    Marshal.ReleaseComObject(sheet);
                            }
                        }
                    }
                }
                Marshal.ReleaseComObject(sheets);
            }
        }

        internal static void GetWorkbooks(Excel._Application xlApp, Action<Excel.Workbooks> getWorkbooks)
        {
            Excel.Workbooks books = xlApp.Workbooks;
            if (books != null)
            {
                if (getWorkbooks != null)
                {
                    getWorkbooks(books);
                }
                Marshal.ReleaseComObject(books);
            }
        }

        internal static void EnumWorksheets(Excel.Workbooks books, string bookFileName, Action<Excel._Worksheet> callback)
        {
            // The file is opened read-only without an MRU entry and is never closed here, so it
            // stays open in Excel.
            Excel._Workbook wb = books.Open(bookFileName, false, ReadOnly: true, IgnoreReadOnlyRecommended: true, AddToMru: false, Local: true);
            if (wb != null)
            {
                ExcelHelper.EnumWorksheets(wb, delegate(Excel._Worksheet sheet)
                {
                    callback(sheet);
                    return true;
                });
                Marshal.ReleaseComObject(wb);
            }
        }

        internal static System.Collections.Generic.List<string> GetWorksheetNames(Excel._Workbook wb, bool visibleOnly)
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            ExcelHelper.EnumWorksheets(wb, sheet =>
                {
                    // Hidden and very hidden sheets are both left out when visibleOnly is true.
                    if (!visibleOnly || visibleOnly && (sheet.Visible == Excel.XlSheetVisibility.xlSheetVisible))
                        result.Add(sheet.Name);
                    return true;
                });
            return result;
        }

        internal static bool IsWorkbookVisible(Excel._Workbook wb)
        {
            bool result = false;
            Excel.Windows wins = wb.Windows;
            if (wins != null)
            {
                // A workbook with no windows counts as not visible.
                if (wins.Count == 0)
                    return false;
                for (int index = 1; index <= wins.Count; index++)
                {
                    Excel.Window win = wins[index] as Excel.Window;
                    if (win != null)
                    {
                        if (win.Visible)
                            result = true;
                        Marshal.ReleaseComObject(win);
                        if (result)
                            break;
                    }
                }
                Marshal.ReleaseComObject(wins);
            }
            return result;
        }

        /// <summary>
        /// Deletes all sheets except the first. A workbook needs at least one sheet, so item 2 is
        /// deleted repeatedly until one sheet is left.
        /// </summary>
        internal static void DeleteAllWorkSheet(Excel._Application xlApp, Excel._Workbook wb)
        {
            bool displayAlerts = xlApp.DisplayAlerts;
            xlApp.DisplayAlerts = false;
            try
            {
                Excel.Sheets wss = wb.Worksheets;
                if (wss != null)
                {
                    while (wss.Count > 1)
                    {
                        // If item 2 is not a Worksheet, the count never drops and the loop does
                        // not end.
                        Excel.Worksheet sheet = wss.Item[2] as Excel.Worksheet;
                        if (sheet != null)
                        {
                            sheet.Delete();
                            Marshal.ReleaseComObject(sheet);
                        }
                    }
                    Marshal.ReleaseComObject(wss);
                }
            }
            finally
            {
                xlApp.DisplayAlerts = displayAlerts;
            }
        }

        /// <summary>
        /// Shrinks the range by top rows and left columns and moves it down and right by the same
        /// amount, as when a header row or label column is skipped. If the offset fails, a new
        /// reference to the unshifted resized range is returned; the caller owns the result in both
        /// cases.
        /// </summary>
        internal static Excel.Range GetResizeRange(Excel.Range range, int left, int top)
        {
            int rows = 0;
            int columns = 0;
            Excel.Range resizeRange = null;
            Excel.Range offsetRange = null;
            if (top != 0)
            {
                Excel.Range rowsRange = range.Rows;
                if (rowsRange != null)
                {
                    rows = rowsRange.Count - top;
                    // When top is at least the row count, at least one row is kept so the resize
                    // never gets zero or a negative size.
                    if (rowsRange.Count <= top)
                        rows = rowsRange.Count - 1;
                    Marshal.ReleaseComObject(rowsRange);
                    rowsRange = null;
                }
            }
            if (left != 0)
            {
                Excel.Range colsRange = range.Columns;
                if (colsRange != null)
                {
                    columns = colsRange.Count - left;
                    // This test compares the count with columns, not with left, so it does not act
                    // like the row clamp above and a left of at least the column count is not held
                    // to one column.
                    if (colsRange.Count <= columns)
                        columns = colsRange.Count - 1;
                    Marshal.ReleaseComObject(colsRange);
                    colsRange = null;
                }
            }
            // Missing keeps the current size in that direction.
            resizeRange = range.get_Resize(rows != 0 ? rows : Missing.Value, columns != 0 ? columns : Missing.Value);

            if (resizeRange != null)
            {
                try
                {
                    if (columns == 0)
                    {
                        offsetRange = resizeRange.get_Offset(top != 0 ? top : Missing.Value, Missing.Value);
                    }
                    else
                    {
                        offsetRange = resizeRange.get_Offset(top != 0 ? top : Missing.Value, left != 0 ? left : Missing.Value);
                    }
                }
                catch (System.Exception)
                {
                    return ADXCommon.NewRefObj(resizeRange) as Excel.Range;
                }
                Marshal.ReleaseComObject(resizeRange);
                resizeRange = null;
            }
            return offsetRange;
        }

        internal static void GetWorkbook(Excel.Range range, Action<Excel._Workbook, Excel._Worksheet> callback)
        {
            if (range != null)
            {
                Excel.Worksheet sheet = range.Worksheet;
                if (sheet != null)
                {
                    Excel._Workbook wb = ((Excel._Worksheet)sheet).Parent as Excel._Workbook;
                    if (wb != null)
                    {
                        if (callback != null)
                        {
                            callback(wb, sheet);
                        }
                        Marshal.ReleaseComObject(wb);
                    }
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }

        internal static Excel._Workbook GetNewWorkbook(Excel._Application xlApp)
        {
            Excel._Workbook result = null;
            Excel.Workbooks wbs = xlApp.Workbooks;
            if (wbs != null)
            {
                result = wbs.Add(Missing.Value);
                Marshal.ReleaseComObject(wbs);
            }
            return result;
        }

        /// <summary>
        /// Arguments passed to the callback are top row, left column, row count, column count.
        /// </summary>
        internal static void GetMetric(Excel.Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                Excel.Range cols = range.Columns;
                Excel.Range rows = range.Rows;
                callback(range.Row, range.Column, rows.Count, cols.Count);

                Marshal.ReleaseComObject(rows);
                Marshal.ReleaseComObject(cols);
            }
        }

        /// <summary>
        /// Builds a mask of the visible part of the range and passes the range, the mask, and the
        /// counts of distinct visible rows and columns to the action. On a protected sheet, or for
        /// a single cell, the whole range is treated as visible and SpecialCells is not called.
        /// </summary>
        internal static void GetVisibleCells(Excel.Range range, Action<Excel.Range, RangeMask, int, int> action)
        {
            bool sheetProtected = IsProtectedSheet(range);
            int a_columnsCount = 0;
            int a_rowsCount = 0;
            RangeMask mask = null;
            RangeBounds sourceBounds = null;
            GetMetric(range, (row, col, rowsCount, colsCount) =>
                {
                    sourceBounds = new RangeBounds(row, col, rowsCount, colsCount);
                    mask = new RangeMask(sourceBounds);
                });
            if (sheetProtected)
            {
                mask.AddArea(sourceBounds, ref a_rowsCount, ref a_columnsCount);
                if (action != null)
                {
                    action(range, mask, a_rowsCount, a_columnsCount);
                }
            }
            else if (sourceBounds.RowCount == 1 && sourceBounds.ColumnCount == 1)
            {
                mask.AddArea(new RangeBounds(sourceBounds.Row, sourceBounds.Column, 1, 1),
                    ref a_rowsCount, ref a_columnsCount);
                if (action != null)
                {
                    action(range, mask, a_rowsCount, a_columnsCount);
                }
            }
            else
            {
                // SpecialCells fails when no cell is visible, and GetSpecialCells returns null in
                // that case. Nothing is then reported, so the action is not called at all.
                Excel.Range filteredRange = GetSpecialCells(range, Excel.XlCellType.xlCellTypeVisible);
                if (filteredRange != null)
                {
                    Excel.Areas areas = filteredRange.Areas;
                    if (areas != null)
                    {
                        for (var areaIndex = 1; areaIndex <= areas.Count; areaIndex++)
                        {
                            Excel.Range area = areas[areaIndex];
                            if (area != null)
                            {
                                GetMetric(area, (row, col, rowsCount, colsCount) =>
                                    {
                                        mask.AddArea(new RangeBounds(row, col, rowsCount, colsCount), ref a_rowsCount, ref a_columnsCount);
                                    });
                                Marshal.ReleaseComObject(area);
                            }
                        }
                        Marshal.ReleaseComObject(areas);
                    }
                    if (action != null)
                    {
                        // The action receives the multi-area visible range here, not the original
                        // range, and it must not keep that range, because it is released right
                        // after the call.
                        action(filteredRange, mask, a_rowsCount, a_columnsCount);
                    }
                    Marshal.ReleaseComObject(filteredRange);
                }
            }
        }

        internal static bool IsSingleCell(Excel.Range range)
        {
            bool result = false;
            if (range != null)
            {
                // The lambda names are left and top, but they hold row and column. Only rows and
                // cols are used.
                GetMetric(range, (left, top, rows, cols) =>
                    {
                        result = rows <= 1 && cols <= 1;
                    });
            }
            return result;
        }

        internal static bool IsProtectedSheet(Excel.Range range)
        {
            bool result = false;
            if (range != null)
            {
                Excel.Worksheet sheet = range.Worksheet;
                if (sheet != null)
                {
                    result = sheet.ProtectContents;
                    Marshal.ReleaseComObject(sheet);
                }
            }
            return result;
        }

        /// <summary>
        /// ListHeaderRows can be 0 when Excel finds no header, and it is forced to at least 1, so
        /// the first row is always treated as the header.
        /// </summary>
        internal static Excel.Range GetHeaderRange(Excel.Range range, ref int headerRows)
        {
            headerRows = range.ListHeaderRows;
            if (headerRows <= 0)
                headerRows = 1;

            return range.get_Resize(headerRows, Missing.Value);
        }

        internal static Excel.Range GetFirstDataRow(Excel.Range range, int headerRows)
        {
            Excel.Range row1 = null;
            if (headerRows > 0)
            {
                Excel.Range rows = range.Rows;
                if (rows != null)
                {
                    // A range with no rows below the header gives null.
                    if (rows.Count > headerRows)
                    {
                        Excel.Range row = range.get_Resize(1, Missing.Value);
                        if (row != null)
                        {
                            row1 = row.get_Offset(headerRows, Missing.Value);

                            Marshal.ReleaseComObject(row);
                        }
                    }
                    Marshal.ReleaseComObject(rows);
                }
            }
            return row1;
        }

        internal static Excel.Range GetDataRange(Excel.Range range, int headerRows)
        {
            Excel.Range dataRange = null;
            if (headerRows > 0)
            {
                Excel.Range rows = range.Rows;
                if (rows != null)
                {
                    if (rows.Count > headerRows)
                    {
                        Excel.Range tmpRange = range.get_Resize(rows.Count - headerRows, Missing.Value);
                        if (tmpRange != null)
                        {
                            dataRange = tmpRange.get_Offset(headerRows, Missing.Value);

                            Marshal.ReleaseComObject(tmpRange);
                        }
                    }
                    Marshal.ReleaseComObject(rows);
                }
            }
            return dataRange;
        }

        internal static Excel.Range GetRow(Excel.Range range, int row)
        {
            Excel.Range rowRange = null;
            if (range != null && row > 0)
            {
                Excel.Range rows = range.Rows;
                if (rows != null)
                {
                    if (row <= rows.Count)
                    {
                        rowRange = range.Rows[row, Missing.Value] as Excel.Range;
                    }
                    Marshal.ReleaseComObject(rows);
                }
            }
            return rowRange;
        }

        internal static Excel.Range GetNestedRange(Excel.Range range, int row1, int col1, int row2, int col2)
        {
            Excel.Range part = null;
            Excel.Range tl = range.Cells[row1, col1] as Excel.Range;
            Excel.Range br = range.Cells[row2, col2] as Excel.Range;
            if (tl != null && br != null)
            {
                part = range.get_Range(tl, br);
            }
            if (tl != null)
                Marshal.ReleaseComObject(tl);
            if (br != null)
                Marshal.ReleaseComObject(br);
            return part;
        }

        internal static void GetActiveSheet(Excel._Workbook wb, Action<Excel._Worksheet> callback)
        {
            if (wb != null)
            {
                Excel._Worksheet activeSheet = wb.ActiveSheet as Excel._Worksheet;
                if (activeSheet != null)
                {
                    try
                    {
                        if (callback != null)
                        {
                            callback(activeSheet);
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(activeSheet);
                    }
                }
            }
        }

        internal static void GetActiveSheet(Excel._Application xlApp, Action<Excel._Worksheet> callback)
        {
            if (xlApp != null)
            {
                Excel._Worksheet activeSheet = xlApp.ActiveSheet as Excel._Worksheet;
                if (activeSheet != null)
                {
                    try
                    {
                        if (callback != null)
                        {
                            callback(activeSheet);
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(activeSheet);
                    }
                }
            }
        }

        internal static void GetActiveWorkbook(Excel._Application xlApp, Action<Excel._Workbook> callBack)
        {
            if (xlApp != null)
            {
                Excel._Workbook book = xlApp.ActiveWorkbook;
                if (book != null)
                {
                    if (callBack != null)
                    {
                        callBack(book);
                    }
                    Marshal.ReleaseComObject(book);
                }
            }
        }

        /// <summary>
        /// The action returns true to stop the loop and can set release to false to keep the
        /// column.
        /// </summary>
        internal static void EnumColumns(Excel.Range range, GetColumnAction action)
        {
            if (range == null)
                return;
            Excel.Range cols = range.Columns;
            if (cols != null)
            {
                for (int index = 1; index <= cols.Count; index++)
                {
                    Excel.Range col = cols[index, Missing.Value] as Excel.Range;
                    if (col != null)
                    {
                        bool release = true;
                        bool res = action(col, index, ref release);
                        if (release)
                        {
                            Marshal.ReleaseComObject(col);
                        }
                        if (res)
                            break;
                    }
                }
                Marshal.ReleaseComObject(cols);
            }
        }

        internal static string GetColumnName(Excel.Range column, int row = 1)
        {
            string result = String.Empty;
            Excel.Range headRange = column.Cells[row, 1] as Excel.Range;
            if (headRange != null)
            {
                result = GetCellValue(ObroVik.AddIns.XL.CellValue.GetValue(headRange));

                Marshal.ReleaseComObject(headRange);
            }
            return result;
        }

        internal static string GetCellValue(object value)
        {
            if (value != null)
            {
                return value.ToString().Replace("\n", " ").Trim();
            }
            return string.Empty;
        }

        internal static void ActivateRange(Excel.Range selection, bool useHeader, bool useLeftColumn)
        {
            if (selection != null)
            {
                ExcelHelper.GetWorkbook(selection, (book, sheet) =>
                    {
                        ADXXLWorkbookUtils.ActivateIfNotActive((Excel.Workbook)book);
                        sheet.Activate();
                    });
                if (useHeader || useLeftColumn)
                {
                    int left = useLeftColumn ? 1 : 0;
                    int top = useHeader ? 1 : 0;
                    Excel.Range resizeRange = ExcelHelper.GetResizeRange(selection, left, top);
                    if (resizeRange != null)
                    {
                        ADXXLRangeUtils.RangeSelect(resizeRange);
                        Marshal.ReleaseComObject(resizeRange);
                    }
                }
                else
                {
                    ADXXLRangeUtils.RangeSelect(selection);
                }
            }
        }

        /// <summary>
        /// Opens a workbook specified by fileName.
        /// </summary>
        internal static Excel._Workbook OpenWorkbook(Excel._Application xlApp, string fileName,
            Action<string> getError = null)
        {
            // An already open workbook whose full path matches, ignoring case, is returned without
            // being reopened. Otherwise the file is opened read-only. Only the returned reference
            // is left unreleased.
            Excel._Workbook workbook = null;
            Excel.Workbooks wbs = xlApp.Workbooks;
            if (wbs != null)
            {
                try
                {
                    for (int i = 1; i <= wbs.Count; i++)
                    {
                        Excel.Workbook wb = null;
                        bool release = true;
                        try
                        {
                            wb = wbs[i];
                            if (wb == null)
                                continue;
                            if (((Excel._Workbook)wb).FullName.ToLower() == fileName.ToLower())
                            {
                                release = false;
                                return wb;
                            }
                        }
                        finally
                        {
                            if (wb != null && release)
                            {
                                Marshal.ReleaseComObject(wb);
                                wb = null;
                            }
                        }
                    }
                    workbook = wbs.Open(fileName, false, true, IgnoreReadOnlyRecommended: true, AddToMru: false, Local: true);
                }
                catch (Exception ex)
                {
                    if (getError != null)
                    {
                        getError(ex.Message);
                    }
                }
                Marshal.ReleaseComObject(wbs);
            }
            return workbook;
        }

        /// <summary>
        /// Gets the range address including the sheet name, if full = true,
        /// or just returns the range address otherwise
        /// </summary>
        internal static string GetAddressLocal(Excel._Application xlApp, Excel.Range range, bool full = false)
        {
            if (range == null)
                return String.Empty;
            string result = range.get_AddressLocal(true, true, xlApp.ReferenceStyle, true, null);
            if (!full)
            {
                // Keeps the text after the last '!' so a sheet name that contains '!' does not
                // split the address early.
                int i = result.LastIndexOf('!');
                if (i > 0)
                    result = result.Remove(0, i + 1);
            }
            return result;
        }

        /// <summary>
        /// Whether or not the range is in the filtered state
        /// </summary>
        internal static bool CheckActiveFilter(Excel._Application xlApp, Excel.Range range, bool checkIntersect)
        {
            bool result = false;
            Excel.ListObject loObject = range.ListObject;
            if (loObject != null)
            {
                // AutoFilter and FilterMode are read by late binding, and a missing or non-bool
                // result is taken as not filtered.
                Excel.AutoFilter listAutoFilter = Extensions.GetPropertyA(loObject, "AutoFilter",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty) as Excel.AutoFilter;
                if (listAutoFilter != null)
                {
                    bool? filterMode = Extensions.GetPropertyA(listAutoFilter, "FilterMode",
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty) as bool?;
                    result = filterMode.HasValue ? filterMode.Value : false;
                    if (result && checkIntersect)
                    {
                        // With checkIntersect, the filter only counts if the filter range overlaps
                        // the given range.
                        Excel.Range rIntersect = xlApp.Intersect(range, listAutoFilter.Range);
                        if (rIntersect != null)
                            Marshal.ReleaseComObject(rIntersect);
                        else
                            result = false;
                    }
                    Marshal.ReleaseComObject(listAutoFilter);
                }
                Marshal.ReleaseComObject(loObject);
            }
            else
            {
                Excel.Worksheet sheet = range.Worksheet;
                {
                    if (sheet != null)
                    {
                        Excel.AutoFilter ws2 = sheet.AutoFilter;
                        if (ws2 != null)
                        {
                            bool? filterMode = Extensions.GetPropertyA(ws2, "FilterMode",
                                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty) as bool?;
                            result = filterMode.HasValue ? filterMode.Value : false;
                            if (result && checkIntersect)
                            {
                                Excel.Range rIntersect = xlApp.Intersect(range, ws2.Range);
                                if (rIntersect != null)
                                    Marshal.ReleaseComObject(rIntersect);
                                else
                                    result = false;
                            }
                            Marshal.ReleaseComObject(ws2);
                        }
                        Marshal.ReleaseComObject(sheet);
                    }
                }
            }
            return result;
        }

        internal static void EnumAreas(Excel.Areas areas, Action<Excel.Range> getArea)
        {
            if (areas != null && areas.Count > 0)
            {
                for (int i = 1; i <= areas.Count; i++)
                {
                    Excel.Range area = areas[i];
                    if (area != null)
                    {
                        if (getArea != null)
                        {
                            getArea(area);
                        }
                        Marshal.ReleaseComObject(area);
                    }
                }
            }
        }

        internal static void GetFirstCell(Excel.Range range, Action<Excel.Range, Excel._Worksheet> getCell)
        {
            if (range != null)
            {
                Excel.Worksheet ws = range.Worksheet;
                if (ws != null)
                {
                    Excel.Range fCell = range.Cells[1, 1] as Excel.Range;
                    if (fCell != null)
                    {
                        if (getCell != null)
                        {
                            getCell(fCell, ws);
                        }
                        Marshal.ReleaseComObject(fCell);
                    }
                    Marshal.ReleaseComObject(ws);
                }
            }
        }

        /// <summary>
        /// Builds a link formula "=Sheet!R[r]C[c]". A zero offset becomes a plain R or C, which is
        /// the same row or column as the cell that holds the formula.
        /// </summary>
        internal static string GetLinkR1C1(Excel.Range range, int rowOffset, int columnOffset)
        {
            string sheetRange = range.get_Address(false, false, ADXXLUtils.Application.ReferenceStyle, true);
            if (!String.IsNullOrEmpty(sheetRange))
            {
                int i = sheetRange.IndexOf('!');
                if (i >= 0)
                {
                    sheetRange = sheetRange.Substring(0, i + 1);
                }
                return "=" + sheetRange
                    + (rowOffset != 0 ? String.Format("R[{0}]", rowOffset) : "R")
                    + (columnOffset != 0 ? String.Format("C[{0}]", columnOffset) : "C");
            }
            return null;
        }

        /// <summary>
        /// When the source has more than one visible area, each area is copied to a spot moved up
        /// and left by the number of hidden rows and columns before it, so the destination has no
        /// gaps. Otherwise the whole range is copied in a single call.
        /// </summary>
        internal static void CopyRangeByAreas(Excel.Range srcRange, RangeMask srcMask, Excel.Range dstRange, bool checkMerged, Action<Excel.Range, Excel.Range> actionCopy = null)
        {
            // With checkMerged set, a range whose MergeCells is exactly false goes through the
            // single-call path. A mixed result, which is not false, keeps the per-area copy.
            if ((checkMerged ? !Object.Equals(srcRange.MergeCells, false) : true) && srcMask != null && srcMask.Areas != null && srcMask.Areas.Count > 1)
            {
                Excel.Worksheet dstSheet = dstRange.Worksheet;
                Excel.Worksheet srcSheet = srcRange.Worksheet;
                if (dstSheet != null && srcSheet != null)
                {
                    srcMask.Areas.ForEach((area) =>
                    {
                        // Areas in front of this one are visible, so the count of hidden rows
                        // before it equals the gap to close. Example: main area starts at row 1,
                        // the area starts at row 6, and rows 4 and 5 are hidden, so the area lands
                        // 2 rows higher than its offset.
                        int rowsBefore = srcMask.GetRowsBefore(area.Row, false);
                        int columnsBefore = srcMask.GetColumnsBefore(area.Column, false);

                        XlReferenceStyle refStyle = ADXXLUtils.Application.ReferenceStyle;

                        // The source address is the area's own sheet position, resolved on the
                        // source sheet.
                        string sourceRange = ADXXLRangeUtils.GetRangeAddress(refStyle, area.Row,
                            area.Column, area.RowCount, area.ColumnCount);
                        string destRange = ADXXLRangeUtils.GetRangeAddress(refStyle, dstRange.Row + area.Row - srcMask.MainArea.Row - rowsBefore,
                            dstRange.Column + area.Column - srcMask.MainArea.Column - columnsBefore, area.RowCount, area.ColumnCount);

                        if (destRange != null)
                        {
                            Excel.Range destArea = dstSheet.get_Range(destRange, Type.Missing);
                            if (destArea != null)
                            {
                                Excel.Range srcArea = srcSheet.get_Range(sourceRange, Type.Missing);
                                if (srcArea != null)
                                {
                                    if (actionCopy != null)
                                    {
                                        actionCopy(srcArea, destArea);
                                    }

                                    Marshal.ReleaseComObject(srcArea);
                                }

                                Marshal.ReleaseComObject(destArea);
                            }
                        }
                    });
                }
                if (dstSheet != null)
                    Marshal.ReleaseComObject(dstSheet);
                if (srcSheet != null)
                    Marshal.ReleaseComObject(srcSheet);
            }
            else if (actionCopy != null)
            {
                actionCopy(srcRange, dstRange);
            }
        }

        internal static void CopyRange(Excel.Range srcRange, RangeMask srcMask, Excel.Range dstRange, CopyRangeOption copyOption)
        {
            switch (copyOption.DataCopyMode)
            {
                case CopyPasteMode.PasteAll:
                    {
                        ExcelHelper.CopyRangeByAreas(srcRange, srcMask, dstRange, true,
                            (srcArea, dstArea) =>
                            {
                                // Direct Copy with a destination is used only when formats are
                                // wanted and the CopyRangeOption.AddinCrashed flag is clear.
                                // Otherwise the clipboard and PasteSpecial are used, pasting only
                                // formulas and number formats when formats are not wanted.
                                if (copyOption.CopyFormats && !CopyRangeOption.AddinCrashed)
                                {
                                    srcArea.Copy(dstArea);
                                }
                                else
                                {
                                    srcArea.Copy((Type.Missing));
                                    Excel.XlPasteType pasteType = copyOption.CopyFormats ?
                                        Excel.XlPasteType.xlPasteAll : Excel.XlPasteType.xlPasteFormulasAndNumberFormats;
                                    dstArea.PasteSpecial(pasteType, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                    System.Type.Missing, System.Type.Missing);
                                }
                            });
                    }
                    break;
                case CopyPasteMode.PasteValues:
                    {
                        ExcelHelper.CopyRangeByAreas(srcRange, srcMask, dstRange, true,
                            (srcArea, dstArea) =>
                            {
                                srcArea.Copy((Type.Missing));
                                // Values are pasted first and formats second, so the formats pass
                                // only changes appearance and leaves the values in place.
                                dstArea.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                    false, false);
                                if (copyOption.CopyFormats)
                                {
                                    dstArea.PasteSpecial(Excel.XlPasteType.xlPasteFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                        false, false);
                                }
                            });
                    }
                    break;
                case CopyPasteMode.PasteLinks:
                    {
                        Excel.Areas areas = srcRange.Areas;
                        if (areas != null)
                        {
                            if (areas.Count > 1)
                            {
                                Excel.Worksheet sheet = dstRange.Worksheet;
                                if (sheet != null)
                                {
                                    srcMask.Areas.ForEach((area) =>
                                    {
                                        int rowsBefore = srcMask.GetRowsBefore(area.Row, false);
                                        int columnsBefore = srcMask.GetColumnsBefore(area.Column, false);

                                        string destRange = ADXXLRangeUtils.GetRangeAddress(ADXXLUtils.Application.ReferenceStyle, dstRange.Row + area.Row - srcMask.MainArea.Row - rowsBefore,
                                            dstRange.Column + area.Column - srcMask.MainArea.Column - columnsBefore, area.RowCount, area.ColumnCount);

                                        if (destRange != null)
                                        {
                                            Excel.Range destArea = sheet.get_Range(destRange, Type.Missing);
                                            if (destArea != null)
                                            {
                                                // Each compacted destination area gets an R1C1
                                                // formula relative to itself. The offsets are the
                                                // source area position minus the destination
                                                // position, so the formula points back at the same
                                                // source cells.
                                                destArea.FormulaR1C1 = ExcelHelper.GetLinkR1C1(srcRange, area.Row - destArea.Row, area.Column - destArea.Column);
                                                Marshal.ReleaseComObject(destArea);
                                            }
                                        }
                                    });

                                    Marshal.ReleaseComObject(sheet);
                                }
                            }
                            else
                            {
                                string linkFormulaR1C1 = ExcelHelper.GetRelativeLinkFormulaR1C1(srcRange, dstRange, copyOption.AbsoluteLink);
                                ADXXLRangeUtils.set_FormulaR1C1(dstRange, linkFormulaR1C1);
                            }
                            Marshal.ReleaseComObject(areas);
                        }
                        // Formats for links come through the clipboard as one block over the whole
                        // source, which is not compacted like the per-area links above.
                        if (copyOption.CopyFormats)
                        {
                            srcRange.Copy((System.Type.Missing));
                            dstRange.PasteSpecial(Excel.XlPasteType.xlPasteFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                System.Type.Missing, System.Type.Missing);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Link from the destination's top-left cell to the source's top-left cell. absoluteLink
        /// controls whether the row and column parts are absolute or relative to the destination.
        /// </summary>
        internal static string GetRelativeLinkFormulaR1C1(Excel.Range srcRange, Excel.Range destRange, bool absoluteLink = false)
        {
            Excel.Range d = null;
            Excel.Range s = null;
            try
            {
                d = destRange.Cells[1, 1] as Excel.Range;
                s = srcRange.Cells[1, 1] as Excel.Range;

                return String.Format("={0}", ADXXLRangeUtils.AddressR1C1(s, absoluteLink, absoluteLink, true, d));
            }
            finally
            {
                ADXCommon.ReleaseComObject(s);
                s = null;
                ADXCommon.ReleaseComObject(d);
                d = null;
            }
        }

        internal static string GetSheetAddress(Excel.Range range)
        {
            string result = range.get_Address(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlR1C1, true);
            int i = result.IndexOf('!');
            // An address with no sheet part gives an empty string.
            if (i <= 0)
                return String.Empty;
            return result.Substring(0, i + 1);
        }

        internal static void FindLastCell(Excel.Range range, Action<Excel.Range> getLastCell)
        {
            // SpecialCells with LastCell gives the sheet's last used cell, whatever the range's
            // own extent.
            Excel.Range lastCell = range.SpecialCells(Excel.XlCellType.xlCellTypeLastCell, Type.Missing);
            if (lastCell != null)
            {
                if (getLastCell != null)
                {
                    getLastCell(lastCell);
                }
                Marshal.ReleaseComObject(lastCell);
            }
        }

        internal static void RangeSelect(Excel.Range range)
        {
            RangeSelect(range, false);
        }

        /// <summary>
        /// The sheet is activated before Select, because Excel only selects ranges on the active
        /// sheet.
        /// </summary>
        internal static void RangeSelect(Excel.Range range, bool workbookActivate)
        {
            Excel._Worksheet sheet = null;
            Excel._Workbook book = null;
            try
            {
                sheet = range.Worksheet;
                if (workbookActivate)
                {
                    book = sheet.Parent as Excel._Workbook;
                    if (book != null)
                    {
                        ADXXLWorkbookUtils.ActivateIfNotActive((Excel.Workbook)book);
                    }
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
        #endregion
        #region class RangeMask
        /// <summary>
        /// Bitmap of which rows and columns of MainArea are covered by added areas. A row or column
        /// counts as covered when its slot equals the flag value; slots start at zero, so nothing
        /// is covered until AddArea marks it. The arrays use the sheet's own row and column numbers
        /// as indices, so callers index with absolute coordinates, not offsets into the range.
        /// </summary>
        public class RangeMask
        {
            public RangeBounds MainArea;
            public List<RangeBounds> Areas { get; private set; }
            private byte[,] v_rows;
            private byte[,] v_columns;
            private byte flag = 127;

            public RangeMask(RangeBounds area)
            {
                Areas = new List<RangeBounds>();
                MainArea = area;
                // Row slots are indexed from MainArea.Row, so for a range starting at row 5 with 3
                // rows the valid indices are 5..7. Indexing outside that span throws
                // IndexOutOfRangeException.
                v_rows = (byte[, ])Array.CreateInstance(typeof(byte), new int[] { area.RowCount, 1 }, new int[] { area.Row, 1 });
                v_columns = (byte[, ])Array.CreateInstance(typeof(byte), new int[] { 1, area.ColumnCount }, new int[] { 1, area.Column });
            }

            public int StartRow
            {
                get
                {
                    return v_rows.GetLowerBound(0);
                }
            }

            public int StartColumn
            {
                get
                {
                    return v_columns.GetLowerBound(1);
                }
            }

            /// <summary>
            /// Counts rows from MainArea.Row up to and including the given row, clamped to
            /// BottomRow. With visible false it counts the rows not covered by any area, which is
            /// how far a block shifts up once gaps are closed. Example: main rows 1..10 with areas
            /// 1..3 and 6..10 gives GetRowsBefore(6, false) = 2 (rows 4 and 5).
            /// </summary>
            public int GetRowsBefore(int row, bool visible)
            {
                int c = 0;
                // A row below MainArea.Row gives an empty loop and returns 0. A row past the
                // bottom is clamped, so the lookup never leaves the array.
                for (int i = MainArea.Row, l = (row > MainArea.BottomRow ? MainArea.BottomRow : row); i <= l; i++)
                {
                    if (visible)
                    {
                        if (v_rows[i, 1] == flag)
                            c = c + 1;
                    }
                    else
                    {
                        if (v_rows[i, 1] != flag)
                            c = c + 1;
                    }
                }
                return c;
            }

            /// <summary>
            /// Column counterpart of GetRowsBefore, with the same clamping and the same meaning of
            /// the visible flag.
            /// </summary>
            public int GetColumnsBefore(int col, bool visible)
            {
                int c = 0;
                for (int i = MainArea.Column, l = (col > MainArea.BottomColumn ? MainArea.BottomColumn : col); i <= l; i++)
                {
                    if (visible)
                    {
                        if (v_columns[1, i] == flag)
                            c = c + 1;
                    }
                    else
                    {
                        if (v_columns[1, i] != flag)
                            c = c + 1;
                    }
                }
                return c;
            }

            /// <summary>
            /// Marks every row and column of the area that falls inside MainArea, and increases the
            /// counters only for rows or columns not marked before. Overlapping or repeated areas
            /// therefore leave the totals unchanged, while the Areas list still grows by one each
            /// time.
            /// </summary>
            public void AddArea(RangeBounds area, ref int visibleRows, ref int visibleColumns)
            {
                Areas.Add(area);
                int lb = v_rows.GetLowerBound(0);
                int lb2 = v_rows.GetLength(0) + lb;
                for (int i = area.Row, l = area.Row + area.RowCount; i < l; i++)
                {
                    // Parts of the area outside MainArea are ignored rather than indexed, since
                    // the arrays only span MainArea.
                    if (i >= lb && i < lb2)
                    {
                        if (v_rows[i, 1] != flag)
                            visibleRows = visibleRows + 1;
                        v_rows[i, 1] = flag;
                    }
                }

                lb = v_columns.GetLowerBound(1);
                lb2 = v_columns.GetLength(1) + lb;
                for (int i = area.Column, l = area.Column + area.ColumnCount; i < l; i++)
                {
                    if (i >= lb && i < lb2)
                    {
                        if (v_columns[1, i] != flag)
                            visibleColumns = visibleColumns + 1;
                        v_columns[1, i] = flag;
                    }
                }
            }

            /// <summary>
            /// Returns the sheet row number of the first covered row at or after StartRow +
            /// skipRows, or 0 when there is none. 0 can be used as the "not found" value because
            /// sheet rows start at 1.
            /// </summary>
            public int GetFirstVisibleRow(int skipRows)
            {
                int result = 0;
                if (v_rows != null)
                {
                    int lb = v_rows.GetLowerBound(0);
                    int lb2 = lb + v_rows.GetLength(0);
                    for (int i = lb + skipRows; i < lb2; i++)
                        if (v_rows[i, 1] == flag)
                        {
                            result = i;
                            break;
                        }
                }
                return result;
            }

            public bool IsColumnVisible(int col)
            {
                if (v_columns == null)
                    return true;
                // col must be an absolute sheet column inside MainArea, otherwise the lookup
                // throws.
                return v_columns[1, col] == flag;
            }
        }
        #endregion
        #region class RangeBounds
        internal class RangeBounds
        {
            public int Row { get; set; }
            public int Column { get; set; }
            public int RowCount { get; set; }
            public int ColumnCount { get; set; }
            /// <summary>
            /// Inclusive last row. Example: Row 4 with RowCount 3 gives 6.
            /// </summary>
            public int BottomRow { get { return Row + RowCount - 1; } }
            public int BottomColumn { get { return Column + ColumnCount - 1; } }

            public RangeBounds(int row, int column, int rowCount, int columnCount)
            {
                Row = row;
                Column = column;
                RowCount = rowCount;
                ColumnCount = columnCount;
            }

            public bool EqualsTo(RangeBounds b)
            {
                return b.Row == Row && b.Column == Column &&
                    b.RowCount == RowCount && b.ColumnCount == ColumnCount;
            }
        }
        #endregion
        #region delegates
        internal delegate bool GetColumnAction(Excel.Range column, int index, ref bool release);
        internal delegate void GetComObjectAction<T>(T obj, ref bool release);
        #endregion
    }
}
