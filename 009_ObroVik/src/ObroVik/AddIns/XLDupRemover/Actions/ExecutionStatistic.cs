/*
 * Collects the text of a run's report and shows it in the add-in's final dialog. StartLog clears
 * the log and writes a timestamp and the scenario name. Issues found during one pass go into
 * IterationIssues through the Add methods. EndIteration then moves them into the log, or writes a
 * success line if there were none, and clears them for the next pass. AllIssues keeps every issue
 * across all passes without the tab indent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Localization;
using ObroVik.Loggers;
using ObroVik.XL;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    [ComVisible(false)]
    internal class ExecutionStatistic
    {
        internal bool EnableReport = true;
        internal int TotalRows;          // total rows complared
        internal int MatchingRows;       // equal rows
        internal int UpdatedColumns;     // updated
        internal int AddedColumns;       // added
        internal int AddedRows;          // added only for CV

        internal List<string> NonMatchingColumns;    // succesful merge, but missed some key columns
        internal List<string> Errors;                // faild to merge

        /// <summary>
        /// Report lines in display order; Show writes each one on its own line.
        /// </summary>
        internal List<string> Log;
        /// <summary>
        /// Holds only the current pass's issues, each with a leading tab; EndIteration empties it.
        /// </summary>
        internal List<string> IterationIssues;
        internal List<string> AllIssues;

        internal ExecutionStatistic()
        {
            Log = new List<string>();
            IterationIssues = new List<string>();
            NonMatchingColumns = new List<string>();
            Errors = new List<string>();
            AllIssues = new List<string>();
            this.EnableReport = true;
        }

        string CurrentTime
        {
            get
            {
                // Uses the local clock and the current culture's date format, followed by a colon
                // and a space.
                return DateTime.Now.ToString() + ": ";
            }
        }

        string NewLine
        {
            get
            {
                return Environment.NewLine;
            }
        }

        internal void StartLog(string scenarioName)
        {
            this.Log.Clear();
            this.Log.Add(this.CurrentTime);
            this.Log.Add("Start " + scenarioName);
        }

        internal void EndIteration()
        {
            // A blank line separates each pass's outcome from the lines written before it.
            if (this.IterationIssues.Count == 0)
            {
                this.Log.Add(string.Empty);
                this.Log.Add("\t" + messages.scenarioOperationSuccessfullyCompleted);
            }
            else
            {
                this.Log.Add(string.Empty);
                this.Log.Add("\t" + messages.scenarioTheIssueOccurred);
                this.Log.AddRange(this.IterationIssues);
            }

            this.IterationIssues.Clear();
        }

        internal void AddLogMessage(string msg)
        {
            Log.Add(msg);
        }

        internal void AddIterationIssue(string msg)
        {
            // The tab lines the issue up under the indented outcome line that EndIteration writes.
            IterationIssues.Add("\t" + msg);
            AllIssues.Add(msg);
        }

        internal void AddNotOpenedWorkbook(string bookName)
        {
            AddIterationIssue(string.Format(messages.scenarioWorkbookNotFoundOrNotBeOpened, bookName));
        }

        internal void AddNotOpenedWorksheet(string bookName, string sheetName)
        {
            AddIterationIssue(string.Format(messages.scenarioWorksheetNotFound, sheetName, bookName));
        }

        internal void AddCanNotCreateBackup(string bookName, string sheetName)
        {
            AddIterationIssue(string.Format(messages.msgCanNotCreateBackup, sheetName, bookName));
        }

        /// <summary>
        /// Joins the log, the errors and the non-matching column notes into one text, then opens
        /// the final dialog owned by the Excel window.
        /// </summary>
        internal void Show()
        {
            var finalMsg = string.Empty;

            for (int i = 0; i < Log.Count; i++)
                finalMsg += string.Format("{0}{1}", Log[i], NewLine);

            // Each separator is added only once some text exists. For example, two log lines with
            // no errors and no column notes give the two lines, then one blank line here, one at
            // the next check and one before the "Multiple Merge result:" heading that ends the
            // text.
            if (finalMsg.Length > 0) finalMsg += NewLine;

            // The "Errors:" heading appears only when there is at least one error.
            if (Errors.Count > 0) finalMsg += string.Format("Errors:{0}{1}", NewLine, NewLine);

            for (int i = 0; i < Errors.Count; i++) finalMsg += string.Format("{0}{1}", Errors[i], NewLine);
            
            if (finalMsg.Length > 0) finalMsg += NewLine;
            
            for (int i = 0; i < NonMatchingColumns.Count; i++) finalMsg += string.Format("{0}{1}", NonMatchingColumns[i], NewLine);

            if (finalMsg.Length > 0)
            {
                finalMsg += NewLine;
                finalMsg += "Multiple Merge result:" + NewLine;
                finalMsg += "---------------------" + NewLine;
            }

            var fd = AddinManager.Instance.FinalDialog;
            var hd = adxExcelUtils.GetActiveWindowHandle(adxExcelUtils.Application.excelApp);

            // When no Excel window handle comes back, the Win32 active window becomes the dialog's
            // owner instead.
            if (hd == IntPtr.Zero)
            {
                hd = ObroVik.NativeMethods.WinAPI.GetActiveWindow();
            }

            // The whole report is passed as a single string before the dialog is shown.
            fd.SetIssues(finalMsg);
            fd.ShowDialogEx(hd, false);
        }
    }
}
