using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    /// <summary>The tool's walks over Excel: sheets, hyperlinks, windows, and the sheet names of a workbook file.</summary>
    internal static class ExcelHelper
    {
        public static void SetCurrentCultureToExcelCulture()
        {
            Common.ExcelHelper.SetCurrentCultureToExcelCulture();
        }

        public static void EnumSheets(_Workbook book, Action<_Worksheet> action)
        {
            foreach (_Worksheet sheet in book.Worksheets)
                action(sheet);
        }

        /// <summary>A hyperlink on a shape has no cell: its range is null.</summary>
        public static void EnumHyperlinks(_Worksheet sheet, Action<Hyperlink, Range> action)
        {
            foreach (Hyperlink hl in sheet.Hyperlinks)
            {
                Range range = null;
                // Reading Range can throw for a hyperlink with no cell; the error is dropped so
                // the walk goes on.
                try { range = hl.Range; }
                catch (Exception) { }
                action(hl, range);
            }
        }

        public static void GetHyperlink(Range range, Action<Hyperlink, Range> action)
        {
            foreach (Hyperlink hl in range.Hyperlinks)
                action(hl, range);
        }

        public static bool HasHyperlinks(_Workbook book)
        {
            bool found = false;
            // Once found is true it stays true, but every sheet is still visited.
            EnumSheets(book, sheet => found = found || sheet.Hyperlinks.Count > 0);
            return found;
        }

        public static void EnumWindows(_Application app, Action<Window> action)
        {
            foreach (Window w in app.Windows)
                action(w);
        }

        /// <summary>Excel keeps one open workbook per file name, so the name decides.</summary>
        public static bool IsWorkbookOpen(_Application app, string fileName)
        {
            return FindOpen(app, fileName, false) != null;
        }

        internal static _Workbook FindOpen(_Application app, string fileName, bool fullName)
        {
            foreach (_Workbook book in app.Workbooks)
                if (string.Equals(fullName ? book.FullName : book.Name, fullName ? fileName : Path.GetFileName(fileName), StringComparison.OrdinalIgnoreCase))
                    return book;
            return null;
        }

        public static void GetSheet(_Workbook book, string sheetName, Action<_Worksheet> action)
        {
            // Quotes around a sheet name are stripped ("'Q1 Data'" becomes "Q1 Data"), and null is
            // treated as empty.
            string name = (sheetName ?? string.Empty).Trim('\'');
            EnumSheets(book, sheet => { if (string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase)) action(sheet); });
        }

        public static void GetRange(_Workbook book, string sheetName, string address, Action<_Worksheet, Range> action)
        {
            // The action does not run when no sheet has that name.
            GetSheet(book, sheetName, sheet => action(sheet, sheet.get_Range(address, Type.Missing)));
        }

        public static List<string> GetActiveBookSheetNames(_Application app)
        {
            _Workbook book = app.ActiveWorkbook;
            // Null when no workbook is active.
            return book != null ? Common.ExcelHelper.GetWorksheetNames(book, false) : null;
        }

        /// <summary>
        /// The sheet names of a workbook file: from the open workbook, else from the file opened
        /// read-only without alerts and closed again. Null when the file can't be read.
        /// </summary>
        public static List<string> GetSheetNames(_Application app, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            _Workbook book = FindOpen(app, fileName, true);
            if (book != null)
                return Common.ExcelHelper.GetWorksheetNames(book, false);
            if (!File.Exists(fileName))
                return null;
            // Opening a file changes the active workbook and depends on the alerts setting, so
            // both are kept for restoring.
            _Workbook active = app.ActiveWorkbook;
            bool alerts = app.DisplayAlerts;
            try
            {
                app.DisplayAlerts = false;
                // UpdateLinks 0 leaves external references un-updated; true opens the file
                // read-only.
                book = app.Workbooks.Open(fileName, 0, true);
                return Common.ExcelHelper.GetWorksheetNames(book, false);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Only a book opened here reaches this; it closes without saving.
                if (book != null)
                    book.Close(false);
                if (active != null)
                    active.Activate();
                app.DisplayAlerts = alerts;
            }
        }
    }
}
