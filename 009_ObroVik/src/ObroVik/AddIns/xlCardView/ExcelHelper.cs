/*
 * Wraps the Excel interop calls the card view uses: finding a range's sheet and workbook, adding
 * and naming worksheets, building ranges from row and column bounds, and staging a selection's
 * visible cells on a temporary sheet. COM objects fetched along the way are released with
 * Marshal.ReleaseComObject once used, and objects returned to the caller become the caller's to
 * release. ProcessVisibleRange chains GetWorkbook and GetNewSheet. RenameSheet relies on
 * SheetNames for numbered names and on EnumWorkSheets to detect clashes.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlCardView
{
    [ComVisibleAttribute(false)]
    class ExcelHelper
    {
        /// <summary>
        /// Process-wide counter of the sheet names handed out per workbook name, held in one static
        /// instance. Counts are never reset, and two workbooks with the same name share a counter.
        /// </summary>
        internal class SheetNames : Dictionary<string, int>
        {
            private static SheetNames instance = new SheetNames();

            /// <summary>
            /// Bumps the book's counter and appends it to sheetName, trimming the base so the
            /// result fits Excel's 31-character sheet name limit. For example, the first call for a
            /// book gives "Cards1" and the next "Cards2". A 30-character base with count 10 would
            /// be 32 characters, so the base is cut to 29 and "10" is appended.
            /// </summary>
            internal static string CreateName(string sheetName, string bookName)
            {
                int count = 1;
                if (instance.TryGetValue(bookName, out count))
                {
                    instance[bookName] = count = count + 1;
                }
                else
                {
                    // TryGetValue leaves count at 0 on a miss, so the first number for a book is
                    // set to 1 here.
                    count = 1;
                    instance.Add(bookName, count);
                }
                var countStr = count.ToString();

                if (sheetName.Length + countStr.Length > 31)
                {
                    return sheetName.Substring(0, 31 - countStr.Length) + countStr;
                }

                return sheetName + countStr;
            }
        }

        /// <summary>
        /// Returns the worksheet's row count minus one, or 0 when the range's worksheet can't be
        /// read.
        /// </summary>
        internal static int GetLimitRowsInSheet(Range range)
        {
            int res = 0;
            Worksheet worksheet = range.Worksheet;
            if (worksheet != null)
            {
                Range rows = worksheet.Rows;
                if (rows != null)
                {
                    res = rows.Count - 1;
                    Marshal.ReleaseComObject(rows);
                }
                Marshal.ReleaseComObject(worksheet);
            }
            return res;
        }


        /// <summary>
        /// Returns the range's workbook or, when createNew approves it, a new workbook added to the
        /// same application. The original reference is released before the swap. If the Workbooks
        /// collection can't be obtained, the original is returned.
        /// </summary>
        internal static _Workbook GetWorkbook(Range range, Func<_Workbook, bool> createNew)
        {
            _Workbook wb = null;
            _Worksheet worksheet = range.Worksheet;
            if (worksheet != null)
            {
                wb = worksheet.Parent as _Workbook;
                if (wb != null)
                {
                    if (createNew != null && createNew(wb))
                    {
                        var workbooks = wb.Application.Workbooks;
                        if (workbooks != null)
                        {
                            Marshal.ReleaseComObject(wb);
                            wb = workbooks.Add();
                            Marshal.ReleaseComObject(workbooks);
                        }
                    }
                }
                Marshal.ReleaseComObject(worksheet);
            }
            return wb;
        }

        /// <summary>
        /// Adds a worksheet to wb and returns it, or null if wb or its Worksheets collection is
        /// missing.
        /// </summary>
        internal static _Worksheet GetNewSheet(_Workbook wb, bool activate)
        {
            _Worksheet worksheet = null;
            if (wb != null)
            {
                Sheets worksheets = wb.Worksheets;
                if (worksheets != null)
                {
                    worksheet = worksheets.Add() as _Worksheet;
                    Marshal.ReleaseComObject(worksheets);
                }
            }
            // The workbook is made active first so Select and Activate work on a sheet of the
            // active workbook.
            if (worksheet != null && activate)
            {
                XL.adxWorkbookUtils.ActivateIfNotActive(wb as Workbook);
                worksheet.Select();
                worksheet.Activate();
            }
            return worksheet;
        }

        /// <summary>
        /// Gives the sheet a numbered name from SheetNames; the counter advances even when sheet is
        /// null. Interop errors are logged and not rethrown.
        /// </summary>
        internal static void RenameSheet(_Worksheet sheet, string sheetName, string workBookName)
        {
            string newName = ExcelHelper.SheetNames.CreateName(sheetName, workBookName);
            if (sheet != null)
            {
                bool exist = false;
                try
                {
                    Workbook wb = sheet.Parent as Workbook;
                    if (wb != null)
                    {
                        // Compares without regard to case, as Excel does for sheet names.
                        // Returning true stops the scan at the first clash.
                        ExcelHelper.EnumWorkSheets(wb, (ws) =>
                        {
                            if (ws.Name.ToUpper() == newName.ToUpper())
                            {
                                exist = true;
                            }
                            return exist;
                        });
                        Marshal.ReleaseComObject(wb);
                    }

                    // On a clash the method calls itself, which draws the next counter value and
                    // checks it again.
                    if (exist)
                    {
                        ExcelHelper.RenameSheet(sheet, sheetName, workBookName);
                    }
                    sheet.Name = newName;
                }
                catch (System.Exception ex)
                {
                    AddinManager.Logger.AddException("GetUsedRange", ex);
                }
            }
        }

        /// <summary>
        /// Calls enumSheet for each worksheet by 1-based index until it returns true. Each sheet is
        /// released right after its callback, so the callback must not keep it.
        /// </summary>
        internal static void EnumWorkSheets(Workbook wb, Func<_Worksheet, bool> enumSheet)
        {
            Sheets wss = wb.Worksheets;
            if (wss != null)
            {
                for (int i = 1; i <= wss.Count; i++)
                {
                    _Worksheet ws = wss[i] as _Worksheet;
                    if (ws != null)
                    {
                        bool breakEnum = enumSheet(ws);
                        Marshal.ReleaseComObject(ws);
                        if (breakEnum)
                            break;
                    }
                }
                Marshal.ReleaseComObject(wss);
            }
        }

        /// <summary>
        /// Returns the sheet name, or an empty string for a null range. bookName is set only when
        /// the parent workbook is found; otherwise it keeps its value.
        /// </summary>
        internal static string GetSheetName(Range range, ref string bookName)
        {
            var name = string.Empty;
            if (range != null)
            {
                Worksheet ws = range.Worksheet;
                if (ws != null)
                {
                    name = ws.Name;
                    _Workbook wb = ws.Parent as _Workbook;
                    if (wb != null)
                    {
                        bookName = wb.Name;
                        Marshal.ReleaseComObject(wb);
                    }
                    Marshal.ReleaseComObject(ws);
                }
            }
            return name;
        }

        /// <summary>
        /// Spans the cells GetCells returns for (row1, col1) and (row2, col2), or returns null if
        /// either is missing. Both corners are released either way.
        /// </summary>
        internal static Range GetNestedRange(Range range, int row1, int col1, int row2, int col2)
        {
            Range res = null;
            Range topLeft = XL.adxRangeUtils.GetCells(range, row1, col1);
            Range bottomRight = XL.adxRangeUtils.GetCells(range, row2, col2);
            if (topLeft != null && bottomRight != null)
            {
                res = range.get_Range(topLeft, bottomRight);
            }
            if (topLeft != null) Marshal.ReleaseComObject(topLeft);
            if (bottomRight != null) Marshal.ReleaseComObject(bottomRight);
            return res;
        }

        /// <summary>
        /// The block starts at (startRow, startCol) and ends at row startRow + rowsCount - 1,
        /// column columnsCount. For example, startRow 3 with rowsCount 5 ends on row 7.
        /// </summary>
        internal static Range GetSheetRange(_Worksheet sheet, int startRow, int startCol, int rowsCount, int columnsCount)
        {
            Range startLocation = XL.adxWorksheetUtils.GetCells(sheet, startRow, startCol);
            Range endLocation = XL.adxWorksheetUtils.GetCells(sheet, startRow + rowsCount - 1, columnsCount);
            Range scopeSelection = null;
            if (startLocation != null)
            {
                if (endLocation != null)
                {
                    scopeSelection = sheet.get_Range(startLocation, endLocation);
                    Marshal.ReleaseComObject(endLocation);
                }
                Marshal.ReleaseComObject(startLocation);
            }

            // When the range can't be formed, the used range is queried and a diagnostic line with
            // the requested sizes is written. Null is still returned.
            if (scopeSelection == null)
            {
                XL.adxWorksheetUtils.GetUsedRange(sheet, true);
                Common.adxUtils.WriteLine("@@@ " +
                    string.Format("GetScopeSelection is NULL. Array = [{0},{1}] StartRow = {2}", 
                                       rowsCount, columnsCount, startRow), null);
            }

            return scopeSelection;
        }

        internal static int GetRowsCount(Range range)
        {
            int res = 0;
            if (range != null)
            {
                var rows = range.Rows;
                if (rows != null)
                {
                    res = rows.Count;
                    Marshal.ReleaseComObject(rows);
                }
            }
            return res;
        }

        /// <summary>
        /// Copies the selection's visible cells to A1 of a fresh sheet, in the same workbook or a
        /// new one depending on newWorkbook, so hidden cells are dropped. It then hands that
        /// sheet's used data range to action. The sheet is deleted and the range released
        /// afterwards, so action must not keep them.
        /// </summary>
        internal static void ProcessVisibleRange(Range selection, bool newWorkbook, Action<_Workbook, Range> action)
        {
            var visibleCells = selection.SpecialCells(XlCellType.xlCellTypeVisible);

            if (visibleCells != null)
            {
                var wb = GetWorkbook(selection, (_wb) => newWorkbook);
                if (wb != null)
                {
                    _Worksheet sheet = GetNewSheet(wb, false);
                    if (sheet != null)
                    {
                        try
                        {
                            visibleCells.Copy();
                            Range destination = XL.adxWorksheetUtils.GetCells(sheet, 1, 1);

                            destination.PasteSpecial(XlPasteType.xlPasteAll,
                                                     XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                            Marshal.ReleaseComObject(destination);

                            Range toProcess = null;
                            Range cells = sheet.Cells;
                            if (cells != null)
                            {
                                try
                                {
                                    toProcess = XL.adxRangeUtils.GetUsedDataRange(cells);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(cells);
                                }
                            }
                            if (toProcess != null)
                            {
                                if (action != null)
                                {
                                    action(wb, toProcess);
                                }
                                Marshal.ReleaseComObject(toProcess);
                            }
                        }
                        finally
                        {
                            // Alerts are switched off so deleting the sheet shows no confirmation
                            // prompt, then restored.
                            XL.adxExcelUtils.Application.DisplayAlerts = false;
                            sheet.Delete();
                            XL.adxExcelUtils.Application.DisplayAlerts = true;
                            Marshal.ReleaseComObject(sheet);
                            Marshal.ReleaseComObject(wb);
                            Marshal.ReleaseComObject(visibleCells);
                        }
                    }
                }
            }
        }
    }
}
