using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.SplitWorkbook
{
    /// <summary>
    /// The split, one shared instance: the wizard's tabs fill ActionData (the source workbook, the new
    /// books with their sheets, the folder, how to save), Run copies the included sheets of each
    /// included book into a new workbook and saves it in the folder, ActionResult tells what was made.
    /// </summary>
    [ComVisible(false)]
    internal class ActionProcess
    {
        internal static ActionProcess Instance { get; } = new ActionProcess();

        internal ActionData ActionData { get; private set; }

        internal ActionResult ActionResult { get; private set; }

        private TimeSpan operationTime;

        /// <summary>A new run on the workbook; its sheets are known by name.</summary>
        internal void Initialize(Excel._Workbook workbook)
        {
            ActionData = new ActionData(WorkbookInfo.GetNew(workbook)) { AutoRename = AppOptions.Instance.AutoRename, AutoOpen = AppOptions.Instance.AutoOpen };
            foreach (string name in ExcelHelper.GetWorksheetNames(workbook, false))
                ActionData.WorkbookInfo.AppendSheet(name);
            ActionResult = new ActionResult();
        }

        /// <summary>
        /// Runs in the progress window's thread. Books that are not included or are set to Skip are
        /// left out; an error stops the run and goes to the caller's Wrapper&lt;Exception&gt;.
        /// </summary>
        internal void Run(ProgressValueArgs e)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Excel._Application app = ActionData.WorkbookInfo.Book.Application;
            bool displayAlerts = app.DisplayAlerts;
            List<NewBookInfo> books = ActionData.NewBooks.Where(b => b.Included && b.SaveMode != NewBookInfo.SaveModes.Skip).ToList();
            ActionResult.Clear();
            ActionResult.CreatedWorkbooksCount = 0;
            ActionResult.Path = ActionData.TargetFolder;
            ActionResult.SourceSheetsCount = ActionData.WorkbookInfo.Sheets.Count;
            e.MaxValue = books.Count;
            try
            {
                // An existing file set to Overwrite is replaced without the host's question.
                app.DisplayAlerts = false;
                foreach (NewBookInfo book in books)
                {
                    if (e.Cancel)
                        break;
                    e.Text = book.filename;
                    saveBook(app, book);
                    e.UpdatePosition();
                }
            }
            catch (Exception ex)
            {
                if (!(e.DataObj is Wrapper<Exception> error))
                    throw;
                error.Value = ex;
            }
            finally
            {
                app.DisplayAlerts = displayAlerts;
                operationTime = watch.Elapsed;
            }
        }

        private void saveBook(Excel._Application app, NewBookInfo book)
        {
            List<NewSheetInfo> sheets = book.Sheets.Where(s => s.Included && s.Parent != null).ToList();
            if (sheets.Count == 0)
                return;
            Excel._Workbook newBook = null;
            foreach (NewSheetInfo sheet in sheets)
            {
                Excel._Worksheet source = (Excel._Worksheet)sheet.Parent.Sheet;
                if (newBook == null)
                {
                    // Copy without a place makes a new workbook that holds the copy and is active.
                    source.Copy();
                    newBook = app.ActiveWorkbook;
                }
                else
                {
                    Excel.Sheets newSheets = newBook.Sheets;
                    source.Copy(Type.Missing, newSheets[newSheets.Count]);
                }
            }
            string name = book.filename;
            string path = ActionData.TargetFolder + name + "." + book.extension;
            // Auto-rename: the first name_N that is neither a file there nor an open workbook.
            for (int n = 1; book.SaveMode == NewBookInfo.SaveModes.AutoRename && (File.Exists(path) || adxExcelUtils.IsWorkbookOpen(Path.GetFileName(path), false)); n++)
                path = ActionData.TargetFolder + name + "_" + n + "." + book.extension;
            newBook.SaveAs(path, Excel.XlFileFormat.xlOpenXMLWorkbook);
            newBook.Close(false);
            ActionResult.CreatedWorkbooksCount++;
            ActionResult.ProcessedSheetsCount += sheets.Count;
        }

        /// <summary>The message after the run: the number of workbooks made (or one per sheet) and the time it took.</summary>
        internal string GetFinalMessage(SplitScenario scenario)
        {
            string time = operationTime.ToString(@"hh\:mm\:ss");
            if (scenario == SplitScenario.selectSheets)
                return string.Format(Localization.messages.ResultMessage_Part1Single, time);
            return string.Format(Localization.messages.ResultMessage_Part1Multiple, ActionResult.CreatedWorkbooksCount, time);
        }

        /// <summary>Lets the source workbook go; the result stays for the message and the folder.</summary>
        internal void Dispose()
        {
            if (ActionData == null)
                return;
            ActionData.NewBooks?.ForEach(b => b.Dispose());
            ActionData.WorkbookInfo?.Sheets.ForEach(s => s.Dispose());
            ActionData.Clear();
        }
    }
}
