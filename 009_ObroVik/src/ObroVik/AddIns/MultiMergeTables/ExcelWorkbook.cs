using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace ObroVik.AddIns.MultiMergeTables
{
    internal enum SheetVisibility { Visible, Hidden, VeryHidden }

    internal interface IWorkSheet
    {
        string Name { get; }
        SheetVisibility VisibleState { get; }
    }

    internal interface IWorkbook : IDisposable
    {
        List<IWorkSheet> Sheets { get; }
    }

    /// <summary>
    /// A closed workbook file read without Excel (ExcelDataReader): the names and visibility of its sheets, so the
    /// wizard can list them before the file is opened.
    /// </summary>
    internal sealed class ExcelWorkbook : IWorkbook
    {
        private sealed class Sheet : IWorkSheet
        {
            public string Name { get; set; }
            public SheetVisibility VisibleState { get; set; }
        }

        public List<IWorkSheet> Sheets { get; } = new List<IWorkSheet>();

        /// <summary>Reads the file's sheet list; log tells what was read.</summary>
        internal static IWorkbook Open(string fileName, out string log)
        {
            var book = new ExcelWorkbook();
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    string state = reader.VisibleState ?? "visible";
                    book.Sheets.Add(new Sheet { Name = reader.Name, VisibleState = state == "hidden" ? SheetVisibility.Hidden : state == "veryhidden" ? SheetVisibility.VeryHidden : SheetVisibility.Visible });
                } while (reader.NextResult());
            }
            log = book.Sheets.Count + " sheet(s) in " + fileName;
            return book;
        }

        public void Dispose() { }
    }
}
