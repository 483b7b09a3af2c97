using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools
{
    /// <summary>
    ///   Deletes the blank rows or columns of the selection and the empty sheets of the active workbook.
    /// </summary>
    public class DeleteBlankModule : IxneNexModule
    {
        private string productNameQuickTools { get { return ModuleInstance.productNameQuickTools; } }

        public ObroVik.MSO.ADXRibbonButton rbDeleteBlankRows { get { return ModuleInstance.rbDeleteBlankRows; } }

        public ObroVik.MSO.ADXRibbonButton rbDeleteBlankColumns { get { return ModuleInstance.rbDeleteBlankColumns; } }

        public ObroVik.MSO.ADXRibbonButton rbDeleteEmptySheets { get { return ModuleInstance.rbDeleteEmptySheets; } }

        public override void OnRibbonButtonClick(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            // Other buttons go straight to the base handler.
            if (sender == rbDeleteBlankRows || sender == rbDeleteBlankColumns || sender == rbDeleteEmptySheets)
            {
                // A failed launch check returns before the base handler runs.
                if (LaunchConditions.Check(ModuleInstance.getIcon(sender), productNameQuickTools, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.ToolButton }) == LaunchConditions.CheckResult.Failed) return;
                if (sender == rbDeleteEmptySheets) DeleteEmptySheets(ExcelApp.ActiveWorkbook as Excel.Workbook, true);
                else DeleteBlank(ExcelApp.Selection as Excel.Range, sender == rbDeleteBlankRows, true);
            }
            base.OnRibbonButtonClick(sender, control, pressed);
        }

        /// <summary>
        /// With rows true, this scans the second dimension at a fixed row index; with false, the
        /// first dimension at a fixed column. A value counts only if its text is non-empty, so a
        /// formula that gives an empty string leaves its line blank.
        /// </summary>
        private static bool isBlank(object[,] values, int index, bool rows)
        {
            int lo = rows ? values.GetLowerBound(1) : values.GetLowerBound(0), hi = rows ? values.GetUpperBound(1) : values.GetUpperBound(0);
            for (int k = lo; k <= hi; k++)
            {
                object v = rows ? values[index, k] : values[k, index];
                if (v != null && v.ToString().Length > 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the rows (or columns) of the range that hold no value; a single cell stands for the
        /// used range of its sheet once the user agrees. Gives the number deleted, -1 when nothing was asked.
        /// </summary>
        internal int DeleteBlank(Excel.Range selection, bool rows, bool ask)
        {
            System.Drawing.Icon icon = rows ? Properties.Resources.empty_rows : Properties.Resources.empty_columns;
            if (selection == null)
            {
                Messages.ShowWarning(icon, Localization.messages.msgErrorWrongSelection, productNameQuickTools);
                return -1;
            }
            Excel.Range range = selection;
            // A single cell widens to the whole used range. With ask false this happens without a
            // question.
            if (selection.Count == 1)
            {
                if (ask && Messages.ShowQuestion(icon, rows ? Localization.messages.QuestionsSingleCellRows : Localization.messages.QuestionsSingleCellColumns, productNameQuickTools) != DialogResult.Yes) return -1;
                range = selection.Worksheet.UsedRange;
            }
            // Value2 of one cell is a scalar, not an array, so it is wrapped in a 0-based 1x1
            // array; the bounds below work either way.
            object[,] values = range.Count == 1 ? new object[1, 1] { { range.Value2 } } : (object[,])range.Value2;
            List<int> blank = new List<int>();
            int first = rows ? values.GetLowerBound(0) : values.GetLowerBound(1), last = rows ? values.GetUpperBound(0) : values.GetUpperBound(1);
            for (int i = first; i <= last; i++)
                if (isBlank(values, i, rows)) blank.Add(i - first);
            if (blank.Count == 0)
            {
                if (ask) Messages.ShowInformation(icon, rows ? Localization.messages.msgNoEmptyRows : Localization.messages.msgNoEmptyColumns, productNameQuickTools);
                return 0;
            }
            // From the last one up, so the indexes of those still to go stay as they are.
            for (int i = blank.Count - 1; i >= 0; i--)
            {
                // Rows and Columns are 1-based. The whole sheet row or column is deleted, not only
                // the part inside the range.
                Excel.Range line = rows ? range.Rows[blank[i] + 1] as Excel.Range : range.Columns[blank[i] + 1] as Excel.Range;
                (rows ? line.EntireRow : line.EntireColumn).Delete(rows ? Excel.XlDeleteShiftDirection.xlShiftUp : Excel.XlDeleteShiftDirection.xlShiftToLeft);
            }
            // The last format argument picks has or have by the count.
            if (ask) Messages.ShowInformation(icon, string.Format(rows ? Localization.messages.DeleteRowsResultFormat : Localization.messages.DeleteColumnsResultFormat, blank.Count,
                blank.Count == 1 ? Localization.messages.DeleteResultHas : Localization.messages.DeleteResultHave), productNameQuickTools);
            return blank.Count;
        }

        /// <summary>
        /// Deletes the sheets of the workbook that hold no value; a workbook keeps at least one sheet.
        /// </summary>
        internal int DeleteEmptySheets(Excel.Workbook workbook, bool ask)
        {
            System.Drawing.Icon icon = Properties.Resources.empty_sheets;
            if (workbook == null) return -1;
            List<Excel.Worksheet> empty = new List<Excel.Worksheet>();
            // Empty sheets are collected first and deleted after the loop, so the Worksheets
            // collection is not changed while it is enumerated.
            foreach (Excel.Worksheet sheet in workbook.Worksheets)
            {
                Excel.Range used = sheet.UsedRange;
                object v = used.Value2;
                object[,] values = v as object[,];
                // A scalar Value2 means a one-cell used range, empty when null or blank text. An
                // array starts as empty until a non-empty value turns up.
                bool isEmpty = values == null ? v == null || v.ToString().Length == 0 : true;
                if (values != null)
                    foreach (object o in values)
                        if (o != null && o.ToString().Length > 0) { isEmpty = false; break; }
                if (isEmpty) empty.Add(sheet);
            }
            if (empty.Count == 0)
            {
                if (ask) Messages.ShowInformation(icon, Localization.messages.NotificationNotExistEmptySheets, productNameQuickTools);
                return 0;
            }
            // Deleting every worksheet would leave the workbook without one, so nothing is
            // deleted.
            if (empty.Count == workbook.Worksheets.Count)
            {
                if (ask) Messages.ShowWarning(icon, Localization.messages.NotificationNotAllowToDeleteSingleSheet, productNameQuickTools);
                return 0;
            }
            if (ask && Messages.ShowQuestion(icon, string.Format(Localization.messages.QuestionsBlankSheets, empty.Count), productNameQuickTools) != DialogResult.Yes) return -1;
            // Alerts are off so Excel does not ask before each sheet. The previous setting comes
            // back in finally, even if a delete throws.
            bool alerts = ExcelApp.DisplayAlerts;
            ExcelApp.DisplayAlerts = false;
            try
            {
                foreach (Excel.Worksheet sheet in empty) sheet.Delete();
            }
            finally { ExcelApp.DisplayAlerts = alerts; }
            return empty.Count;
        }
    }
}
