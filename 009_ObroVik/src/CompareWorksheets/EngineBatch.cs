/*
 * Runs a batch comparison of one master workbook against a list of worksheets and marks the
 * modified cells in them. Initialize stores the master and the list and creates the diff
 * application. Run shows the progress dialog, reads per-sheet modified counts and cell statuses
 * from that application by list index, marks each sheet's modified cells and selects the first
 * marked range. Reset clears the stored inputs at the end of every Run path and on disposal, so
 * Initialize must set them again before another Run. SaveWorkbooks reads the same stored inputs
 * and saves the master and each compared workbook once if it has unsaved changes.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ObroVik.XL;
using ObroVik.MSO.XL;
using System.Runtime.InteropServices;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;

using CompareWorksheets.Localization;

namespace CompareWorksheets
{
    /// <summary>
    /// Keeps the batch inputs between Initialize and Reset; Manager, DiffApp and the base reset and
    /// disposal come from the base class.
    /// </summary>
    internal class EngineBatch : EngineBase
    {
        #region private fields

        private WorkbookInfo _master;

        /// <summary>
        /// Run passes each position i to GetModifiedCounter2 and GetCellsStatuses2, so entry i and
        /// the diff results for index i are treated as the same sheet.
        /// </summary>
        private List<WorkbookInfo> _sheetsToCompare;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EngineBatch"/> class.
        /// </summary>
        /// <param name="manager">The add-in manager.</param>
        internal EngineBatch(AddinManager manager) : base(manager) { }

        #endregion

        #region internal properties

        internal WorkbookInfo Master { get => _master; }

        internal List<WorkbookInfo> SheetsToCompare { get => _sheetsToCompare; }

        internal OptionsBatch OptionsBatch { get => Manager.OptionsBatch; }

        internal bool IsActive
        {
            get
            {
                // False when the master is null or has an empty full name, or when the list is
                // null or empty; a master with a full name and an empty list, for example, is not
                // active.
                return !String.IsNullOrEmpty(_master?.WorkbookFullName) && _sheetsToCompare != null && _sheetsToCompare.Count > 0;
            }
        }

        #endregion

        #region Method: Initialization

        internal void Initialize(WorkbookInfo master, List<WorkbookInfo> sheetsToCompare)
        {
            _master = master;
            _sheetsToCompare = sheetsToCompare;
            // A fresh diff application is created on every Initialize, so results from an earlier
            // batch are not carried over.
            DiffApp = new MakeDiffsApp(Localization.strings.ProductNameShortBatch);
        }

        #endregion

        #region Method: Disposing

        protected override void Disposing()
        {
            // The stored inputs are cleared first, and then the base disposal runs.
            Reset();
            base.Disposing();
        }

        internal override void Reset()
        {
            _master = null;
            _sheetsToCompare = null;
            adxExcelUtils.ReleaseMemory();
            base.Reset();
        }

        #endregion

        #region Method: ProcessWorkbooks

        internal void Run()
        {
            // The dialog result decides the flow: Cancel and Abort end the run here, and any other
            // result goes on to marking; Abort takes its error text from
            // DiffApp.LastError.Message.
            DialogResult result = FormProgress.DialogExecute(null);

            if (result == DialogResult.Cancel)
            {
                Messages.ShowInformation(AddinImages.compare_worksheets_batch_all_16_64, messages.msgCancelByUserBackupIsNotReady, Localization.strings.ProductNameShortBatch);
                // These branches sit outside the try below, so they call Reset themselves.
                Reset();
                return;
            }
            else if (result == DialogResult.Abort)
            {
                Messages.ShowError(AddinImages.compare_worksheets_batch_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, DiffApp.LastError.Message), Localization.strings.ProductNameShortBatch);
                Reset();
                return;
            }

            try
            {
                // The counts are summed first so that nothing is marked and no hook is installed
                // when there is nothing to show: counts 0, 3, 0 give 3 and the run continues,
                // while all zeros show the no-differences message and return, with the outer
                // finally still calling Reset.
                int modifiedTotalCounter = 0;
                for (int i = 0; i < SheetsToCompare.Count; i++)
                {
                    modifiedTotalCounter += DiffApp.GetModifiedCounter2(i);
                }
                if (modifiedTotalCounter == 0)
                {
                    Messages.ShowInformation(AddinImages.compare_worksheets_batch_all_16_64, messages.msgNoDifferences, Localization.strings.ProductNameShortBatch, MessageBoxButtons.OK);
                    return;
                }

                // While Excel is not interactive, this keyboard hook marks Escape, Control and
                // Cancel as handled through KeyboardHookHandler.
                CustomHookEx hook = new CustomHookEx(HookTypes.Keyboard);
                hook.OnCallback += KeyboardHookHandler;

                // Screen updating, interactivity and events stay off for the marking loop and are
                // restored in the inner finally, even if marking throws.
                Manager.ExcelApp.ScreenUpdating = false;
                Manager.ExcelApp.Interactive = false;
                Manager.ExcelApp.EnableEvents = false;
                try
                {
                    RangeWrapper firstTarget = null;
                    Range rangeDiff = null;
                    for (int i = 0; i < SheetsToCompare.Count; i++)
                    {
                        // Sheets with no modified cells are skipped; the count goes to BuildRange
                        // along with the statuses.
                        int modifiedCount = DiffApp.GetModifiedCounter2(i);
                        if (modifiedCount > 0)
                        {
                            CellsStatus cellsStatuses = DiffApp.GetCellsStatuses2(i);

                            _Worksheet sheetToCompare = SheetsToCompare[i].RangeWrapper.GetWorksheet();
                            if (sheetToCompare != null)
                            {
                                try
                                {
                                    // BuildRange may return null, and then the sheet is left
                                    // unmarked and cannot become the selection target.
                                    Range diff = RangeUtils.BuildRange(Manager.ExcelApp, sheetToCompare, cellsStatuses, MakeDiffs.CellDiffStatus.Modified, SheetsToCompare[i], modifiedCount);
                                    if (diff != null)
                                    {
                                        RangeUtils.AddMarksBatch(diff, OptionsBatch.Color3, OptionsBatch.MarkMode);

                                        // Only the first marked sheet is kept, its wrapper for
                                        // activation and its range for selection, while ranges
                                        // from later sheets are released right after marking; both
                                        // are taken at the same index, so the kept range lies on
                                        // the sheet that gets activated.
                                        if (firstTarget == null)
                                            firstTarget = SheetsToCompare[i].RangeWrapper;

                                        if (rangeDiff == null)
                                            rangeDiff = diff;
                                        else
                                            Marshal.ReleaseComObject(diff);
                                    }
                                }
                                finally
                                {
                                    // The worksheet is released whether or not marking succeeded.
                                    Marshal.ReleaseComObject(sheetToCompare);
                                }
                            }
                        }
                    }

                    if (firstTarget != null)
                    {
                        // The workbook and sheet are activated before Select because Excel selects
                        // a range only on the active sheet.
                        firstTarget.ActivateWorkbookAndSheet();
                        if (rangeDiff != null)
                        {
                            try
                            {
                                rangeDiff.Select();
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(rangeDiff);
                            }
                        }
                    }
                }
                finally
                {
                    // The hook is detached and disposed before the Excel flags are restored, so
                    // key handling ends with the marking.
                    hook.OnCallback -= KeyboardHookHandler;
                    hook.Dispose();

                    Manager.ExcelApp.EnableEvents = true;
                    Manager.ExcelApp.Interactive = true;
                    Manager.ExcelApp.ScreenUpdating = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure while counting or marking is logged and shown with the same message
                // text as an aborted dialog, and the finally still resets.
                AddinManager.Logger.AddException("EngineBatch.Run()", ex);

                Messages.ShowError(AddinImages.compare_worksheets_batch_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, ex.Message), Localization.strings.ProductNameShortBatch);
                return;
            }
            finally
            {
                Reset();
            }
        }

        private int KeyboardHookHandler(int code, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // wParam is read as a virtual-key code; returning 1 with handled set marks the key as
            // handled, and 0 passes it on.
            Keys vkCode = (Keys)wParam.ToInt32();
            if (vkCode == Keys.Escape || vkCode == Keys.Control || vkCode == Keys.Cancel)
            {
                handled = true;
                return 1;
            }
            return 0;
        }

        #endregion

        #region Method: SaveWorkbooks

        internal void SaveWorkbooks()
        {
            // Alerts stay off so that Save does not stop on Excel prompts, and they come back on
            // in the finally even if a save throws.
            Manager.ExcelApp.DisplayAlerts = false;
            try
            {
                // Holds the full names already processed, so a workbook that appears several
                // times, or the master that also appears among the compared sheets, is saved once;
                // names are compared as exact strings.
                List<string> workbookNames = new List<string>();
                _Workbook workbook = WorkbookUtils.GetWorkbook(Manager.ExcelApp, _master.WorkbookFullName);
                // A null result skips the workbook and does not record its name.
                if (workbook != null)
                {
                    try
                    {
                        workbookNames.Add(_master.WorkbookFullName);
                        // Only workbooks with unsaved changes are saved; an already saved workbook
                        // is just recorded.
                        if (!workbook.Saved)
                            workbook.Save();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(workbook);
                    }
                }

                foreach (WorkbookInfo info in _sheetsToCompare)
                {
                    // A name is recorded only after its workbook was found, so a name that was not
                    // found earlier is looked up again.
                    if (!workbookNames.Contains(info.WorkbookFullName))
                    {
                        workbook = WorkbookUtils.GetWorkbook(Manager.ExcelApp, info.WorkbookFullName);
                        if (workbook != null)
                        {
                            try
                            {
                                workbookNames.Add(info.WorkbookFullName);
                                if (!workbook.Saved)
                                    workbook.Save();
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(workbook);
                            }
                        }
                    }
                }
            }
            finally
            {
                Manager.ExcelApp.DisplayAlerts = true;
            }
        }

        #endregion
    }
}
