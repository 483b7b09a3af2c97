using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    /// <summary>
    /// The workbooks that one scan looks at, read once: Init starts each scan afresh. A workbook
    /// is taken from Excel when it is open there; else, unless openOnly, from its file.
    /// </summary>
    internal static class ExcelCache
    {
        internal class BookInfo
        {
            public List<string> SheetNames;
        }

        static _Application app;
        static readonly Dictionary<string, BookInfo> books = new Dictionary<string, BookInfo>(StringComparer.OrdinalIgnoreCase);

        public static void Init(_Application application)
        {
            app = application;
            books.Clear();
        }

        public static BookInfo GetWorkbook(string fullName, bool openOnly)
        {
            BookInfo info;
            if (!books.TryGetValue(fullName ?? string.Empty, out info))
            {
                info = new BookInfo { SheetNames = openOnly && !IsWorkbookOpen(fullName) ? null : ExcelHelper.GetSheetNames(app, fullName) };
                if (info.SheetNames != null)
                    books[fullName] = info;
            }
            return info;
        }

        public static bool CheckSheetExists(string sheetName, string fullName, bool openOnly)
        {
            List<string> names = GetWorkbook(fullName, openOnly).SheetNames;
            return names != null && names.Exists(n => string.Equals(n, sheetName, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsWorkbookOpen(string fullName)
        {
            return app != null && !string.IsNullOrEmpty(fullName) && ExcelHelper.FindOpen(app, fullName, true) != null;
        }

        /// <summary>Whether a workbook of this name is open; path gets its folder (with the separator), empty for an unsaved one.</summary>
        public static bool IsWorkbookOpen(ref string path, string name)
        {
            _Workbook book = app != null ? ExcelHelper.FindOpen(app, name, false) : null;
            if (book != null)
                path = string.IsNullOrEmpty(book.Path) ? string.Empty : book.Path + Path.DirectorySeparatorChar;
            return book != null;
        }
    }
}
