/*
 * Walks Excel workbook and sheet collections by their 1-based COM indexes to list, find, add and
 * delete sheets by name. It also locks or unlocks every cell of a worksheet and gathers table
 * header ranges. EnumSheets is the shared loop: it hands each sheet to a callback and releases it
 * once the callback returns, so a callback must not keep the object. The lookup methods instead
 * return the matched COM object unreleased, and the caller must release it. Most methods return
 * quietly on null input and swallow Excel errors.
 */
using ObroVik.AddIns.Common;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CompareWorksheets
{
    [ComVisible(false)]
    internal class WorksheetUtils
    {
        /// <summary>
        /// Calls back only for sheets that are worksheets and skips chart sheets and other sheet
        /// types; as in EnumSheets, the worksheet is released after the callback returns.
        /// </summary>
        static internal void EnumWorksheets(Microsoft.Office.Interop.Excel._Workbook workbook, Action<Microsoft.Office.Interop.Excel._Worksheet> callback)
        {
            EnumSheets(workbook, (sheetObj) =>
            {
                if (sheetObj is _Worksheet)
                    callback(sheetObj as _Worksheet);
            });
        }

        /// <summary>
        /// Visits every non-null item of workbook.Sheets in order. Each item is released in a
        /// finally block, even when the callback throws. In that case the exception still reaches
        /// the caller, after the Sheets collection is released too.
        /// </summary>
        static internal void EnumSheets(Microsoft.Office.Interop.Excel._Workbook workbook, Action<object> callback)
        {
            if (workbook == null)
                return;

            Sheets sheets = workbook.Sheets;
            if (sheets == null)
                return;

            try
            {
                if (sheets.Count > 0)
                {
                    // sheets.Count is read again on each pass, so the loop bound follows the
                    // collection's current size.
                    for (int sheetIndex = 1; sheetIndex <= sheets.Count; ++sheetIndex)
                    {
                        object sheetObj = sheets[sheetIndex];
                        if (sheetObj == null)
                            continue;

                        try
                        {
                            callback(sheetObj);
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(sheetObj);
                        }
                    }
                }
            }
            finally
            {
                Marshal.ReleaseComObject(sheets);
            }
        }

        /// <summary>
        /// Finds the open workbook whose FullName equals workbookFullName exactly and returns its
        /// sheet named sheetName. The search stops at the first matching workbook and returns null
        /// if that workbook lacks the sheet, without looking at later workbooks. Each visited
        /// workbook and the Workbooks collection are released, also on the return path; only the
        /// returned worksheet stays with the caller.
        /// </summary>
        static internal Microsoft.Office.Interop.Excel._Worksheet GetWorksheet(Microsoft.Office.Interop.Excel._Application app, string workbookFullName, string sheetName)
        {
            if (app == null)
                return null;

            Workbooks workbooks = app.Workbooks;
            if (workbooks == null)
                return null;

            try
            {
                if (workbooks.Count > 0)
                {
                    for (int i = 1; i <= workbooks.Count; ++i)
                    {
                        Microsoft.Office.Interop.Excel._Workbook workbook = workbooks[i];
                        if (workbook == null)
                            continue;

                        try
                        {
                            if (workbook.FullName == workbookFullName)
                            {
                                return GetWorksheet(workbook, sheetName);
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(workbook);
                        }
                    }
                }
            }
            finally
            {
                Marshal.ReleaseComObject(workbooks);
            }
            return null;
        }

        /// <summary>
        /// Returns the first worksheet whose name equals sheetName, case-sensitively since ==
        /// compares ordinally, or null. Non-matching sheet objects are released as the loop passes
        /// them, the matched one is returned unreleased, and the Sheets collection is released in
        /// every case.
        /// </summary>
        static internal Microsoft.Office.Interop.Excel._Worksheet GetWorksheet(Microsoft.Office.Interop.Excel._Workbook workbook, string sheetName)
        {
            if (workbook == null)
                return null;

            Microsoft.Office.Interop.Excel.Sheets sheets = workbook.Sheets;
            if (sheets == null)
                return null;

            try
            {
                if (sheets.Count > 0)
                {
                    for (int sheetIndex = 1; sheetIndex <= sheets.Count; ++sheetIndex)
                    {
                        object sheetObj = sheets[sheetIndex];
                        if(sheetObj != null)
                        {
                            Microsoft.Office.Interop.Excel._Worksheet worksheet = sheetObj as Microsoft.Office.Interop.Excel._Worksheet;
                            // A chart sheet with the right name fails the cast and is skipped, so
                            // only a worksheet can be returned.
                            if (worksheet != null && worksheet.Name == sheetName)
                                return worksheet;
                            Marshal.ReleaseComObject(sheetObj);
                        }
                    }
                }
            }
            finally
            {
                Marshal.ReleaseComObject(sheets);
            }

            return null;
        }

        /// <summary>
        /// Deletes the named worksheet if it exists; a missing name, a non-worksheet entry or a
        /// failed Delete all end quietly.
        /// </summary>
        static internal void DeleteWorksheet(Microsoft.Office.Interop.Excel._Workbook workbook, string sheetName)
        {
            if (workbook == null)
                return;

            Microsoft.Office.Interop.Excel.Sheets sheets = workbook.Worksheets;
            if (sheets == null)
                return;

            try
            {
                object worksheetObj = null;

                try
                {
                    // Looking up a name that is not in the collection throws. The exception is
                    // caught and leaves worksheetObj null, which ends the method.
                    worksheetObj = sheets[sheetName];
                }
                catch { }

                if (worksheetObj == null)
                    return;

                try
                {
                    if (worksheetObj is _Worksheet)
                    {
                        try
                        {
                            (worksheetObj as _Worksheet).Delete();
                        }
                        catch
                        {
                            // Returning from inside the catch still runs both outer finally
                            // blocks, so the sheet and the collection are released on this path
                            // too.
                            return;
                        }
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(worksheetObj);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(sheets);
            }
        }

        /// <summary>
        /// Clears the Locked flag on every cell of the worksheet, so those cells stay editable once
        /// the sheet is protected. Any error from Excel is ignored, and the Cells range is released
        /// in every case. DeleteAllowEditRange sets the flag back.
        /// </summary>
        static internal void AddAllowEditRange(_Worksheet worksheet, string title)
        {
            if (worksheet == null)
                return;
            Range cell = worksheet.Cells;

            if (cell == null)
                return;

            try
            {
                cell.Locked = false;
            }
            catch { }
            finally
            {
                Marshal.ReleaseComObject(cell);
            }
        }

        /// <summary>
        /// Counterpart of AddAllowEditRange: sets Locked on all cells of the worksheet, again
        /// ignoring Excel errors and releasing the Cells range.
        /// </summary>
        static internal void DeleteAllowEditRange(_Worksheet worksheet, string title)
        {
            if (worksheet == null)
                return;
            Range cell = worksheet.Cells;

            if (cell == null)
                return;

            try
            {
                cell.Locked = true;
            }
            catch { }
            finally
            {
                Marshal.ReleaseComObject(cell);
            }
        }

        /// <summary>
        /// Returns the header row range of each table (ListObject) on the worksheet and skips
        /// tables whose header range is null. The ranges are not released here and belong to the
        /// caller. A null worksheet, or one without tables, gives an empty list. If Excel throws
        /// partway through, the list holds the headers gathered before the failure.
        /// </summary>
        static internal List<Microsoft.Office.Interop.Excel.Range> GetListObjectsHeaders(_Worksheet worksheet)
        {
            List<Microsoft.Office.Interop.Excel.Range> headers = new List<Microsoft.Office.Interop.Excel.Range>();
            if (worksheet != null)
            {
                try
                {
                    Microsoft.Office.Interop.Excel.ListObjects listObjects = worksheet.ListObjects;
                    if (listObjects != null)
                    {
                        try
                        {
                            for (int loIndex = 1; loIndex <= listObjects.Count; loIndex++)
                            {
                                Microsoft.Office.Interop.Excel.ListObject listObject = listObjects[loIndex];
                                if (listObject != null)
                                {
                                    try
                                    {
                                        Microsoft.Office.Interop.Excel.Range headersRange = listObject.HeaderRowRange;
                                        if (headersRange != null)
                                        {
                                            headers.Add(headersRange);
                                        }
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(listObject);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(listObjects);
                        }
                    }
                }
                catch { }
            }
            return headers;
        }

        /// <summary>
        /// Adds a worksheet named worksheetName with the given visibility, unless a worksheet of
        /// that exact name already exists. In that case nothing changes, not even the existing
        /// sheet's visibility. book must not be null: the lookup returns null for it, and reading
        /// book.Worksheets then throws.
        /// </summary>
        internal static void AddWorksheet(_Workbook book, string worksheetName, XlSheetVisibility visible)
        {
            object worksheetObj = GetWorksheet(book, worksheetName);
            if (worksheetObj != null)
            {
                Marshal.ReleaseComObject(worksheetObj);
                worksheetObj = null;
                return;
            }

            Sheets sheets = book.Worksheets;
            if (sheets == null)
                return;

            try
            {
                // Type.Missing for Before, After and Count lets Excel add one sheet at its default
                // position. The name is set before the visibility. If Excel rejects the name, the
                // exception propagates after the finally blocks release the new sheet and the
                // collection.
                worksheetObj = sheets.Add(Type.Missing, Type.Missing, Type.Missing, XlSheetType.xlWorksheet);
                if (worksheetObj != null)
                {
                    try
                    {
                        _Worksheet worksheet = worksheetObj as _Worksheet;
                        if (worksheet != null)
                        {
                            try
                            {
                                worksheet.Name = worksheetName;
                                worksheet.Visible = visible;
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(worksheet);
                            }
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(worksheetObj);
                    }
                }
            }
            finally
            {
                Marshal.ReleaseComObject(sheets);
            }
        }
    }
}
