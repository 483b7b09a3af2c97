/*
 * Runs one worksheet comparison session between two workbooks, and keeps the Excel COM objects,
 * backup paths, window states and error flags that its stages share. Run starts a chain inside a
 * progress dialog: RunPart1 saves, closes and backs up the books. Registered window messages that
 * arrive at this object's hidden window resume the chain, with WndProc calling RunPart2 and then
 * RunPart3, which reopens the books. RunCompleted then shows task panes, protects the sheets and
 * hooks up events, or reports the outcome. Initialize must run before Run, and Reset returns every
 * field to its idle state.
 */
using ObroVik.AddIns.Common;
using DeferredTimer = ObroVik.AddIns.SplitWorkbook.DeferredTimer;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CompareWorksheets.Localization;

namespace CompareWorksheets
{
    internal partial class Engine : EngineBase
    {
        /// <summary>
        /// The three message IDs stay zero until the constructor registers them. WndProc compares
        /// each incoming message number against them.
        /// </summary>
        private uint _windowsMessageIDStartBackup = 0;
        private uint _windowsMessageIDStartCompare = 0;
        private uint _windowsMessageIDStartRollback = 0;
        /// <summary>
        /// These strings are the names passed to RegisterWindowMessage. Win32 returns the same ID
        /// for the same name within a session, so any component that registers the same name can
        /// post these messages.
        /// </summary>
        private const string EngineMessageStrStartBackup = "AB_WM_ENGINE_MSG_START_BACKUP";
        private const string EngineMessageStrStartCompare = "AB_WM_ENGINE_MSG_START_COMPARE";
        private const string EngineMessageStrStartRollBack = "AB_WM_ENGINE_MSG_START_ROLLBACK";

        /// <summary>
        /// Set by BackupWorkbooks and read in WndProc when the backup message arrives. It is
        /// disposed there after a successful backup, or in Disposing.
        /// </summary>
        private BackupEngine _backup = null;

        private AdxHelper.xlScrollManager _scrollManager = null;
        private AdxHelper.ScrollInfo _latestScrollPositionInfoV = null;
        private AdxHelper.ScrollInfo _latestScrollPositionInfoH = null;

        /// <summary>
        /// Each workbook has its own set of COM references, saved window geometry and backup
        /// location. When both sides come from one book, _workbook2 stays null and _worksheet2 is
        /// taken from _workbook1.
        /// </summary>
        private Microsoft.Office.Interop.Excel._Workbook _workbook1 = null;
        /// <summary>
        /// Empty means no normal-state rectangle was recorded, because the window was maximized or
        /// minimized or was never measured.
        /// </summary>
        private System.Drawing.Rectangle _workbook1RectOriginal = System.Drawing.Rectangle.Empty;
        private Microsoft.Office.Interop.Excel._Worksheet _worksheet1 = null;
        internal string _workbook1BackupPath = string.Empty;
        internal string _workbook1BackupID = string.Empty;
        private WorkbookInfo _workbookInfo1 = null;
        private bool _workbook1Maximized = false;
        private bool _workbook1Minimized = false;
        private Microsoft.Office.Interop.Excel._Workbook _workbook2 = null;
        private System.Drawing.Rectangle _workbook2RectOriginal = System.Drawing.Rectangle.Empty;
        private Microsoft.Office.Interop.Excel._Worksheet _worksheet2 = null;
        internal string _workbook2BackupPath = string.Empty;
        internal string _workbook2BackupID = string.Empty;
        private WorkbookInfo _workbookInfo2 = null;
        private bool _workbook2Maximized = false;
        private bool _workbook2Minimized = false;

        /// <summary>
        /// Set by RunPart2 once the backup has finished. RunCompleted reads it to decide whether a
        /// restore from backup can be offered.
        /// </summary>
        private bool _backupCompleted = false;
        /// <summary>
        /// Error text and the cancel flag are carried from stage to stage. Each RunPart checks them
        /// and skips its real work once either one is set.
        /// </summary>
        private string errorMsg = string.Empty;
        private bool cancelByUser = false;
        internal bool _isExcelClosed = false;

        private bool _dontShowLargeOperationWarning = false;
        private bool _isWorkbookClosed = false;

        private DeferredTimer _sheetSelectionChanged = null;

        private DeferredTimer _scrollPositionChanged = null;

        private ObroVik.NativeMethods.CustomHook _shutdownHook = null;

        private AppRange _appCurrentRange1 = null;
        private AppRange _appCurrentRange2 = null;

        private UndoRedoList _undoRedoList = null;

        private DeferredTimer _oneDriveTimer = null;

        private bool _eventsConnected = false;
        private bool _skipWindowActivate = false;
        private bool _formFormCloseWorkbookShown = false;


        /// <summary>
        /// Creates a hidden native window so that background work can post messages back to this
        /// object's WndProc, then registers the three message IDs.
        /// </summary>
        internal Engine(AddinManager manager)
            : base(manager)
        {
            var createParams = new CreateParams { Caption = string.Empty }; // a caption, which Mono's window system needs
            CreateHandle(createParams);

            _windowsMessageIDStartBackup = ObroVik.NativeMethods.WinAPI.RegisterWindowMessage(EngineMessageStrStartBackup);
            _windowsMessageIDStartCompare = ObroVik.NativeMethods.WinAPI.RegisterWindowMessage(EngineMessageStrStartCompare);
            _windowsMessageIDStartRollback = ObroVik.NativeMethods.WinAPI.RegisterWindowMessage(EngineMessageStrStartRollBack);
        }

        /// <summary>
        /// The handle is destroyed first so that no further engine messages reach WndProc while the
        /// backup engine is being disposed.
        /// </summary>
        protected override void Disposing()
        {
            DestroyHandle();

            if (_backup != null)
            {
                _backup.Dispose();
                _backup = null;
            }

            base.Disposing();
        }

        // --------------------------------
        // define public access methods

        internal bool IsActive
        {
            // True only when both sides have a non-empty workbook full name, which Initialize
            // supplies and Reset clears.
            get
            {
                return ((!string.IsNullOrEmpty(_workbookInfo1?.WorkbookFullName)) && (!string.IsNullOrEmpty(_workbookInfo2?.WorkbookFullName)));
            }
        }

        internal bool IsTheSameBook
        {
            // Returns false when side 1 has no name, even if side 2 also has none. For example,
            // "C:\a.xlsx" on both sides gives true, and "C:\a.xlsx" against "C:\b.xlsx" gives
            // false.
            get
            {
                return !string.IsNullOrEmpty(_workbookInfo1?.WorkbookFullName) ? _workbookInfo1?.WorkbookFullName == _workbookInfo2?.WorkbookFullName : false;
            }
        }

        /// <summary>
        /// The setters are private. Reset clears all three flags, and CloseWorkbooks raises
        /// AllowCloseWorkbooks only while it closes the books.
        /// </summary>
        internal bool CanShowTaskpanes { get; private set; } = false;
        internal bool AllowCloseWorkbooks { get; private set; } = false;

        internal bool NoMoreDiffDialogShown { get; private set; } = false;

        internal Options Options
        {
            get { return AddinManager.GetInstance().Options; }
        }

        internal uint WindowsMessageIDStartBackup
        {
            get { return _windowsMessageIDStartBackup; }
        }

        internal uint WindowsMessageIDStartCompare
        {
            get { return _windowsMessageIDStartCompare; }
        }

        internal uint WindowsMessageIDStartRollback
        {
            get { return _windowsMessageIDStartRollback; }
        }

        internal WorkbookInfo WorkbookInfo1
        {
            get { return _workbookInfo1; }
        }

        internal WorkbookInfo WorkbookInfo2
        {
            get { return _workbookInfo2; }
        }

        internal bool HasDifferences
        {
            // True if any inserted, deleted or modified counter at index 0 is positive on either
            // side. Without a diff application it is false.
            get
            {
                if (DiffApp == null)
                    return false;

                if (DiffApp.GetInsertedCounter1(0) > 0 || DiffApp.GetDeletedCounter1(0) > 0 || DiffApp.GetModifiedCounter1(0) > 0 ||
                    DiffApp.GetInsertedCounter2(0) > 0 || DiffApp.GetDeletedCounter2(0) > 0 || DiffApp.GetModifiedCounter2(0) > 0)
                {
                    return true;
                }

                return false;
            }
        }

        internal AppRange AppCurrentRange1
        {
            get { return _appCurrentRange1; }
        }

        internal AppRange AppCurrentRange2
        {
            get { return _appCurrentRange2; }
        }

        internal UndoRedoList UndoRedoList
        {
            get { return _undoRedoList; }
        }


        /// <summary>
        /// Stores both workbook descriptions, creates a new diff application and undo/redo list,
        /// and clears the closing flags. It must run before Run, since every later stage reads
        /// WorkbookInfo1 and WorkbookInfo2.
        /// </summary>
        internal void Initialize(WorkbookInfo info1, WorkbookInfo info2)
        {
            _workbookInfo1 = info1;
            _workbookInfo2 = info2;

            DiffApp = new MakeDiffsApp(Localization.strings.ProductNameShort);

            // The undo list receives the scroll-manager disable and enable callbacks, so it can
            // switch scroll tracking off around its own operations.
            _undoRedoList = new UndoRedoList(AddinManager.GetInstance().ExcelApp, DisableScrollManager, EnableScrollManager);

            _dontShowLargeOperationWarning = false;
            _isExcelClosed = false;
            _isWorkbookClosed = false;

            EnableButtonsManager.DisableIxnenexRibbon = true;
        }

        /// <summary>
        /// Tears the session down: it stops the timer, detaches events, hides the panes, releases
        /// every COM reference and re-enables the add-in buttons. Every path that ends a session
        /// calls it, including errors, cancellation and a finished comparison that found no
        /// differences.
        /// </summary>
        internal override void Reset()
        {
            if (_oneDriveTimer != null)
            {
                _oneDriveTimer.Dispose();
                _oneDriveTimer = null;
            }

            DisconnectEvents();

            AllowCloseWorkbooks = false;

            NoMoreDiffDialogShown = false;

            CanShowTaskpanes = false;

            // Any failure while hiding panes is swallowed, so that the rest of the teardown still
            // runs.
            try
            {
                if (TaskPaneItem1 != null)
                {
                    // Every instance of the pane item is hidden and set back to Normal state
                    // before the item's docking position is reset.
                    DoForAllTaskPaneInstances(TaskPaneItem1, v =>
                    {
                        if (v.Visible)
                            v.Visible = false;

                        v.State = PaneState.Normal;
                    });

                    TaskPaneItem1.Position = (ADXExcelTaskPanePosition)3;
                }
            }
            catch { }

            try
            {
                if (TaskPaneItem2 != null)
                {
                    DoForAllTaskPaneInstances(TaskPaneItem2, v =>
                    {
                        if (v.Visible)
                            v.Visible = false;

                        v.State = PaneState.Normal;
                    });

                    TaskPaneItem2.Position = (ADXExcelTaskPanePosition)6;
                }
            }
            catch { }

            _workbookInfo1 = null;
            _workbook1Maximized = false;
            _workbook1Minimized = false;
            _workbook1RectOriginal = System.Drawing.Rectangle.Empty;
            _workbook1BackupPath = string.Empty;
            _workbook1BackupID = string.Empty;

            _workbookInfo2 = null;
            _workbook2Maximized = false;
            _workbook2Minimized = false;
            _workbook2RectOriginal = System.Drawing.Rectangle.Empty;
            _workbook2BackupPath = string.Empty;
            _workbook2BackupID = string.Empty;

            _appCurrentRange1 = null;
            _appCurrentRange2 = null;

            // Each COM wrapper is released explicitly and the field nulled, so that Excel is not
            // held by lingering references.
            if (_workbook1 != null)
                Marshal.ReleaseComObject(_workbook1);
            _workbook1 = null;

            if (_workbook2 != null)
                Marshal.ReleaseComObject(_workbook2);
            _workbook2 = null;

            if (_worksheet1 != null)
                Marshal.ReleaseComObject(_worksheet1);
            _worksheet1 = null;

            if (_worksheet2 != null)
                Marshal.ReleaseComObject(_worksheet2);
            _worksheet2 = null;

            if (_undoRedoList != null)
                _undoRedoList.Dispose();
            _undoRedoList = null;

            _backupCompleted = false;
            errorMsg = string.Empty;
            cancelByUser = false;
            _isExcelClosed = false;

            SelectDiffRequiredForPane1 = false;
            EnableDisableRequiredForPane1 = false;
            SelectDiffRequiredForPane2 = false;
            EnableDisableRequiredForPane2 = false;

            _dontShowLargeOperationWarning = false;

            AddinManager.GetInstance().EnableButtons(true);
            EnableButtonsManager.DisableIxnenexRibbon = false;

            adxExcelUtils.ReleaseMemory();

            // Clearing the clipboard can throw if another process holds it open, so the exception
            // is ignored.
            base.Reset();
            try
            {
                Clipboard.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Clears the backup flag and runs RunPart1 on the progress dialog's worker with a marquee
        /// bar. The remaining stages continue through WndProc messages.
        /// </summary>
        internal void Run()
        {
            _backupCompleted = false;
            FormProgress.DialogExecuteThread(this.RunPart1, null, Localization.strings.ProductNameShort, Localization.ui.progressTextSaving, Localization.ui.progressTextCancelling, null, ProgressBarStyle.Marquee, false);
        }

        /// <summary>
        /// Stage one: saves both books, closes them while recording their window state, and starts
        /// the backup. A cancel after saving or after closing stops before the next step.
        /// </summary>
        public void RunPart1(RunMethodArgs e)
        {
            try
            {
                e.Text = Localization.ui.progressTextSaving;
                SaveWorkbooks();

                if (e.Cancel)
                {
                    return;
                }
                // Passing true makes CloseWorkbooks record maximized, minimized or normal
                // geometry, for later use when the windows are laid out again.
                CloseWorkbooks(true);

                if (e.Cancel)
                {
                    return;
                }

                e.Text = Localization.ui.progressTextBackup;
                e.Style = ProgressBarStyle.Blocks;
                // The backup engine is only started here. On success RunPart1 returns and the
                // chain resumes when the backup message reaches WndProc.
                BackupWorkbooks(e);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunPart1()", ex);
                errorMsg = ex.Message;
            }
            finally
            {
                // On an exception or a cancel, control jumps to RunPart3. That method skips
                // opening the books, but its finally still closes the progress form and calls
                // RunCompleted to report the outcome.
                cancelByUser = e.Cancel;
                if (!string.IsNullOrEmpty(errorMsg) || e.Cancel)
                {
                    RunPart3(e);
                }
            }
        }

        /// <summary>
        /// Stage two, called from WndProc after the backup message. If the backup failed or was
        /// cancelled, the chain goes straight to RunPart3 for reporting.
        /// </summary>
        public void RunPart2(RunMethodArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(errorMsg) || e.Cancel)
                {
                    RunPart3(e);
                    return;
                }
                else
                {
                    // From this point a backup exists, so RunCompleted may offer to restore from
                    // it on a later error or cancel.
                    _backupCompleted = true;
                    e.Text = Localization.ui.progressTextPreparingData;
                    e.Style = ProgressBarStyle.Marquee;

                    FormProgress.Args = e;
                    // The args are stored on the progress form and the form is sent a command
                    // together with the compare message ID. The chain resumes when that ID arrives
                    // at this object's WndProc.
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(5), new IntPtr(WindowsMessageIDStartCompare));
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunPart2()", ex);
                errorMsg = ex.Message;
            }
            finally
            {
                cancelByUser = e.Cancel;
            }
        }

        /// <summary>
        /// Stage three reopens the workbooks, adding hidden backup sheets only when differences
        /// exist. Its finally always posts a command to the progress form and runs RunCompleted,
        /// whether the stage succeeded, failed or was skipped.
        /// </summary>
        public void RunPart3(RunMethodArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(errorMsg) || e.Cancel)
                {
                    return;
                }
                else
                {
                    e.Text = Localization.ui.progressTextOpening;
                    e.Style = ProgressBarStyle.Marquee;
                    OpenWorkbooks(HasDifferences);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunPart3()", ex);
                errorMsg = ex.Message;
            }
            finally
            {
                cancelByUser = e.Cancel;

                FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);

                RunCompleted();
            }
        }

        /// <summary>
        /// Decides what the user sees once the stages are done: an error, a cancel, "no
        /// differences" or the compare view. Every branch either sets up the compare session or
        /// ends it through Reset or a restore from backup.
        /// </summary>
        public void RunCompleted()
        {
            if (!string.IsNullOrEmpty(errorMsg))
            {
                // After a backup exists, answering Yes restores the books from it and No simply
                // resets. Before a backup exists only an error is shown, and the session is reset.
                if (_backupCompleted)
                {
                    DialogResult userAction = Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgError, errorMsg), Localization.strings.ProductNameShort, MessageBoxButtons.YesNo, string.Empty);
                    if (userAction == DialogResult.Yes)
                    {
                        DoRestoreFromBackup(null, false);
                    }
                    else
                    {
                        Reset();
                    }
                }
                else
                {
                    Messages.ShowError(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgErrorBackupIsNotReady, errorMsg), Localization.strings.ProductNameShort);
                    Reset();
                }
                return;
            }

            if (!cancelByUser)
            {
                // the user didn't cancel the action 
                new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.ShowMsgBoxModal, DisplayModeParameters.Instance, true);

                // Builds one current-range tracker per side from the per-cell statuses. In the
                // same-book case the second tracker is given _workbook1, because _workbook2 was
                // never opened.
                _appCurrentRange1 = new AppRange(DiffApp.CurrentCompareOptions.CompareDirection, DiffApp.CurrentCompareOptions.AddStatusLine, DiffApp.GetCellsStatuses1(0), _workbook1, _worksheet1, WorkbookInfo1.RangeAspose, Options);
                _appCurrentRange2 = new AppRange(DiffApp.CurrentCompareOptions.CompareDirection, DiffApp.CurrentCompareOptions.AddStatusLine, DiffApp.GetCellsStatuses2(0), IsTheSameBook ? _workbook1 : _workbook2, _worksheet2, WorkbookInfo2.RangeAspose, Options);

                // Side 1's counters take precedence. Only when side 1 has no differences does the
                // side-2 branch activate pane 2 instead.
                if ((DiffApp.GetInsertedCounter1(0) > 0) || (DiffApp.GetDeletedCounter1(0) > 0) || (DiffApp.GetModifiedCounter1(0) > 0))
                {
                    adxUtils.WriteLine("!!! ShowTaskpanes 1", null);
                    
                    ShowTaskpanes();
                    LayoutWorkbooks(true);
                    ProtectWorksheets();

                    // Looks for the visible pane instance with ID "1". If none is visible yet, the
                    // first difference is selected later, through the SelectDiffRequiredForPane1
                    // flag.
                    ITaskPaneBase pane = FindTaskPaneInstance(TaskPaneItem1, x => ((x.ID == "1") && x.Visible));
                    if (pane != null)
                    {
                        if (pane.ExcelWindow != null)
                            pane.ExcelWindow.Activate();
                        DoSelectNextDiff(pane);

                        CheckOppositePaneIfUniqueRows(pane);
                    }
                    else
                    {
                        SelectDiffRequiredForPane1 = true;
                    }

                    // The undo list is given the very hidden backup sheets that OpenWorkbooks
                    // added. Both come from _workbook1 when the two sides share one book.
                    if (IsTheSameBook)
                        UndoRedoList.Initialize(WorksheetUtils.GetWorksheet(_workbook1, Consts.BackupWorksheetName1), WorksheetUtils.GetWorksheet(_workbook1, Consts.BackupWorksheetName2));
                    else
                        UndoRedoList.Initialize(WorksheetUtils.GetWorksheet(_workbook1, Consts.BackupWorksheetName1), WorksheetUtils.GetWorksheet(_workbook2, Consts.BackupWorksheetName2));

                    // Events are connected last, after panes, layout, protection and the undo list
                    // are ready.
                    ConnectEvents();
                }
                else if ((DiffApp.GetInsertedCounter2(0) > 0) || (DiffApp.GetDeletedCounter2(0) > 0) || (DiffApp.GetModifiedCounter2(0) > 0))
                {
                    adxUtils.WriteLine("!!! ShowTaskpanes 2", null);

                    ShowTaskpanes();
                    LayoutWorkbooks(true);
                    ProtectWorksheets();

                    // Mirrors the side-1 branch, but uses the pane with ID "2" and the
                    // SelectDiffRequiredForPane2 flag.
                    ITaskPaneBase pane = FindTaskPaneInstance(TaskPaneItem2, x => ((x.ID == "2") && x.Visible));
                    if (pane != null)
                    {
                        if (pane.ExcelWindow != null)
                            pane.ExcelWindow.Activate();
                        DoSelectNextDiff(pane);
                    }
                    else
                    {
                        SelectDiffRequiredForPane2 = true;
                    }

                    if (IsTheSameBook)
                        UndoRedoList.Initialize(WorksheetUtils.GetWorksheet(_workbook1, Consts.BackupWorksheetName1), WorksheetUtils.GetWorksheet(_workbook1, Consts.BackupWorksheetName2));
                    else
                        UndoRedoList.Initialize(WorksheetUtils.GetWorksheet(_workbook1, Consts.BackupWorksheetName1), WorksheetUtils.GetWorksheet(_workbook2, Consts.BackupWorksheetName2));

                    ConnectEvents();
                }
                else
                {
                    // No differences on either side. Events stay connected only when a status
                    // column option is set. Otherwise the session ends.
                    LayoutWorkbooks(true);

                    Messages.ShowInformation(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgNoDifferences, Localization.strings.ProductNameShort, MessageBoxButtons.OK, "");

                    if (Options.AddStatusColumn)
                        ConnectEvents();
                    else
                        Reset();
                }
            }
            else
            {
                // If Excel itself is closing, the cancel is not reported. If the user cancelled
                // after a backup, a restore is offered. If the user cancelled before the backup
                // finished, the user is told and the session is reset.
                if (!_isExcelClosed)
                {
                    if (_backupCompleted)
                    {
                        DialogResult userAction = Messages.ShowInformation(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgCancelByUser, Localization.strings.ProductNameShort, MessageBoxButtons.YesNo, string.Empty);
                        if (userAction == DialogResult.Yes)
                        {
                            DoRestoreFromBackup(null, false);
                        }
                        else
                        {
                            Reset();
                        }
                    }
                    else
                    {
                        Messages.ShowInformation(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgCancelByUserBackupIsNotReady, Localization.strings.ProductNameShort, "");
                        Reset();
                    }
                }
            }
        }

        /// <summary>
        /// When side 1's current status has the ModifiedRows or DeletedRows bit, and side 2 has no
        /// status yet, side 2 takes the status of its first area's top row. The row must be within
        /// the status grid and not Normal. For example, side 1 Modified with side 2 Status 0 at top
        /// row 7: a non-Normal entry 7 in side 2's CellsStatus becomes side 2's Status.
        /// </summary>
        internal void CheckOppositePaneIfUniqueRows(ITaskPaneBase activePane)
        {
            if ((((byte)_appCurrentRange1.Status & (byte)AppRange.CellStatus.ModifiedRows) > 0) || (((byte)_appCurrentRange1.Status & (byte)AppRange.CellStatus.DeletedRows) > 0))
            {
                if (((byte)_appCurrentRange2.Status == 0) && (_appCurrentRange2.Areas[0].top >= 0) && (_appCurrentRange2.Areas[0].top < _appCurrentRange2.CellsStatus.Rows))
                {
                    if ((byte)_appCurrentRange2.CellsStatus[_appCurrentRange2.Areas[0].top] != (byte)AppRange.CellStatus.Normal)
                    {
                        _appCurrentRange2.Status = _appCurrentRange2.CellsStatus[_appCurrentRange2.Areas[0].top];
                    }
                }
            }
        }

        // --------------------------------
        // declare private methods

        private void SaveWorkbooks()
        {
            // Alerts are turned off so that Save raises no prompts. The finally turns them back on
            // even if a save throws.
            Manager.ExcelApp.DisplayAlerts = false;
            try
            {
                var workbook = WorkbookUtils.GetWorkbook(Manager.ExcelApp, WorkbookInfo1.WorkbookFullName);
                if (workbook != null)
                {
                    try
                    {
                        // Other windows of the book are closed, and the book is saved only if it
                        // has unsaved changes. Its current FullName is then stored back, because
                        // later stages open, back up and close the book by that name.
                        WindowUtils.CloseOtherWindows(workbook);
                        if (!workbook.Saved)
                        {
                            workbook.Save();
                        }

                        WorkbookInfo1.WorkbookFullName = workbook.FullName;
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(workbook);
                    }
                }

                // When both sides share one book, the second pass is skipped so the book is not
                // handled twice.
                if (!IsTheSameBook)
                {
                    workbook = WorkbookUtils.GetWorkbook(Manager.ExcelApp, WorkbookInfo2.WorkbookFullName);
                    if (workbook != null)
                    {
                        try
                        {
                            WindowUtils.CloseOtherWindows(workbook);
                            if (!workbook.Saved)
                            {
                                workbook.Save();
                            }

                            WorkbookInfo2.WorkbookFullName = workbook.FullName;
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
                Manager.ExcelApp.DisplayAlerts = true;
            }
        }

        /// <summary>
        /// Records each book's window state and closes it without prompts. AllowCloseWorkbooks is
        /// raised only while closing and is lowered in the finally. The method always returns true.
        /// </summary>
        private bool CloseWorkbooks(bool storeWindowPosition)
        {
            AllowCloseWorkbooks = true;
            try
            {
                var workbook = WorkbookUtils.GetWorkbook(Manager.ExcelApp, WorkbookInfo1.WorkbookFullName);
                if (workbook != null)
                {
                    try
                    {
                        if (storeWindowPosition)
                        {
                            Window window = WindowUtils.GetWindow(workbook);
                            if (window != null)
                            {
                                try
                                {
                                    // Maximized is checked first, through both Excel's state and
                                    // the native API. A normal window has its rectangle saved,
                                    // which leaves the Rect field Empty for maximized or minimized
                                    // windows.
                                    if (((XlWindowState)window.WindowState == XlWindowState.xlMaximized) || WindowUtils.IsWindowMaximizedAPI(window))
                                    {
                                        _workbook1Maximized = true;
                                    }
                                    else if ((XlWindowState)window.WindowState == XlWindowState.xlMinimized || WindowUtils.IsWindowMinimizedAPI(window))
                                    {
                                        _workbook1Minimized = true;
                                    }
                                    else
                                    {
                                        _workbook1RectOriginal = WindowUtils.GetWindowRect(window);
                                    }
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(window);
                                }
                            }
                        }

                        Manager.ExcelApp.DisplayAlerts = false;
                        try
                        {
                            // DisplayAlerts is off around Close so that no save prompt appears.
                            // The books were already saved by SaveWorkbooks.
                            workbook.Close(Type.Missing, Type.Missing, Type.Missing);
                        }
                        finally
                        {
                            Manager.ExcelApp.DisplayAlerts = true;
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(workbook);
                    }
                }

                if (!IsTheSameBook)
                {
                    workbook = WorkbookUtils.GetWorkbook(Manager.ExcelApp, WorkbookInfo2.WorkbookFullName);
                    if (workbook != null)
                    {
                        try
                        {
                            if (storeWindowPosition)
                            {
                                Window window = WindowUtils.GetWindow(workbook);
                                if (window != null)
                                {
                                    try
                                    {
                                        if ((XlWindowState)window.WindowState == XlWindowState.xlMaximized || WindowUtils.IsWindowMaximizedAPI(window))
                                        {
                                            _workbook2Maximized = true;
                                        }
                                        else if ((XlWindowState)window.WindowState == XlWindowState.xlMinimized || WindowUtils.IsWindowMinimizedAPI(window))
                                        {
                                            _workbook2Minimized = true;
                                        }
                                        else
                                        {
                                            _workbook2RectOriginal = WindowUtils.GetWindowRect(window);
                                        }
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(window);
                                    }
                                }
                            }

                            Manager.ExcelApp.DisplayAlerts = false;
                            try
                            {
                                workbook.Close(Type.Missing, Type.Missing, Type.Missing);
                            }
                            finally
                            {
                                Manager.ExcelApp.DisplayAlerts = true;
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
                AllowCloseWorkbooks = false;
            }

            return true;
        }

        /// <summary>
        /// Deletes backups older than the configured limit, makes sure the backup folder exists,
        /// derives a backup file name per side, and starts the BackupEngine.
        /// </summary>
        private void BackupWorkbooks(RunMethodArgs e)
        {
            Utils.DeleteFilesByDate(Options.BackupDirectory, Options.BackupLimitDays);
            if (!Directory.Exists(Options.BackupDirectory))
            {
                Directory.CreateDirectory(Options.BackupDirectory);
            }

            // OneDrive books are backed up from their local file path rather than their workbook
            // name.
            _workbook1BackupPath = Utils.GenerateBackupFileName(WorkbookInfo1.isOneDrive ? WorkbookInfo1.localWorkbookFullName : WorkbookInfo1.WorkbookFullName, Options.BackupDirectory);
            _workbook2BackupPath = Utils.GenerateBackupFileName(WorkbookInfo2.isOneDrive ? WorkbookInfo2.localWorkbookFullName : WorkbookInfo2.WorkbookFullName, Options.BackupDirectory);

            // The engine receives this window's handle and the backup message ID so that it can
            // signal WndProc when it finishes, along with the progress args for cancel checks.
            _backup = new BackupEngine(
                WorkbookInfo1.isOneDrive ? WorkbookInfo1.localWorkbookFullName : WorkbookInfo1.WorkbookFullName, _workbook1BackupPath,
                WorkbookInfo2.isOneDrive ? WorkbookInfo2.localWorkbookFullName : WorkbookInfo2.WorkbookFullName, _workbook2BackupPath,
                Handle, WindowsMessageIDStartBackup, e);
            _backup.Start();
        }

        /// <summary>
        /// The base procedure runs first. Then any of the three engine messages resumes the
        /// matching stage. The backup message leads to RunPart2, the compare message to RunPart3,
        /// and the rollback message to a rollback second part.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WindowsMessageIDStartBackup)
            {
                if (_backup != null)
                {
                    RunMethodArgs args = _backup.Args;
                    // The outcome is checked in order: cancel, then the first file's error, then
                    // the second's. Only a fully successful backup engine is disposed here.
                    if (_backup.Args.Cancel)
                    {
                        cancelByUser = true;
                    }
                    else if (_backup.Error1 != null)
                    {
                        errorMsg = _backup.Error1.Message;
                    }
                    else if (_backup.Error2 != null)
                    {
                        errorMsg = _backup.Error2.Message;
                    }
                    else
                    {
                        _backup.Dispose();
                        _backup = null;
                    }

                    RunPart2(args);
                }
            }
            if (m.Msg == WindowsMessageIDStartCompare)
            {
                if (DiffApp != null)
                {
                    // Cancel and failure are checked separately, so both can be recorded. RunPart3
                    // then sees either one and skips reopening.
                    if (DiffApp.IsCancelled)
                    {
                        cancelByUser = true;
                    }
                    if (DiffApp.IsFailed)
                    {
                        errorMsg = DiffApp.LastError.Message;
                    }

                    RunPart3(FormProgress.Args);
                    FormProgress.Args = null;
                }
            }
            if (m.Msg == WindowsMessageIDStartRollback)
            {
                if (DiffApp != null)
                {
                    if (DiffApp.IsCancelled)
                    {
                        cancelByUser = true;
                    }
                    if (DiffApp.IsFailed)
                    {
                        errorMsg = DiffApp.LastError.Message;
                    }

                    // The OneDrive rollback variant is chosen if either side is on OneDrive.
                    if (WorkbookInfo1.isOneDrive || WorkbookInfo2.isOneDrive)
                        RunRollbackChangesOneDrivePart2(FormProgress.Args);
                    else
                        RunRollbackChangesPart2(FormProgress.Args);
                    FormProgress.Args = null;
                }
            }
        }

        /// <summary>
        /// Reopens the books by name and resolves the compared sheets. When addBackupWorksheets is
        /// true, a very hidden backup sheet is added per side, and both go into _workbook1 when the
        /// sides share a book.
        /// </summary>
        private bool OpenWorkbooks(bool addBackupWorksheets = false)
        {
            _workbook1 = WorkbookUtils.OpenWorkbook(Manager.ExcelApp, WorkbookInfo1.WorkbookFullName);

            if (addBackupWorksheets)
            {
                WorksheetUtils.AddWorksheet(_workbook1, Consts.BackupWorksheetName1, XlSheetVisibility.xlSheetVeryHidden);
            }

            _worksheet1 = WorksheetUtils.GetWorksheet(_workbook1, WorkbookInfo1.Sheet);

            try
            {
                // A failed sheet selection is ignored, so that opening can still finish.
                _worksheet1?.Select(Type.Missing);
            }
            catch { }

            if (IsTheSameBook)
            {
                _worksheet2 = WorksheetUtils.GetWorksheet(_workbook1, WorkbookInfo2.Sheet);

                if (addBackupWorksheets)
                {
                    WorksheetUtils.AddWorksheet(_workbook1, Consts.BackupWorksheetName2, XlSheetVisibility.xlSheetVeryHidden);
                }
            }
            else
            {
                _workbook2 = WorkbookUtils.OpenWorkbook(Manager.ExcelApp, WorkbookInfo2.WorkbookFullName);

                if (addBackupWorksheets)
                {
                    WorksheetUtils.AddWorksheet(_workbook2, Consts.BackupWorksheetName2, XlSheetVisibility.xlSheetVeryHidden);
                }

                _worksheet2 = WorksheetUtils.GetWorksheet(_workbook2, WorkbookInfo2.Sheet);

                try
                {
                    _worksheet2?.Select(Type.Missing);
                }
                catch { }
            }
            return true;
        }

        /// <summary>
        /// Protects both compared sheets with the fixed password, after adding an allow-edit range
        /// to each. It returns false and does nothing unless both sheets are set.
        /// </summary>
        private bool ProtectWorksheets()
        {
            if (_worksheet1 != null && _worksheet2 != null)
            {
                WorksheetUtils.AddAllowEditRange(_worksheet1, Consts.EditableRange1Title);
                // Positional Protect arguments: contents protection and UserInterfaceOnly are on,
                // so code can still modify the sheet. Cell, column and row formatting are allowed,
                // and all inserting, deleting, sorting, filtering and pivot options are off.
                _worksheet1.Protect(Consts.PasswordForWorkbooks, false, true, false, true, true, true, true, false, false, false, false, false, false, false, false);
                // Leaves cell selection unrestricted on the protected sheet, so the user can still
                // move around and select cells.
                _worksheet1.EnableSelection = XlEnableSelection.xlNoRestrictions;

                WorksheetUtils.AddAllowEditRange(_worksheet2, Consts.EditableRange2Title);
                _worksheet2.Protect(Consts.PasswordForWorkbooks, false, true, false, true, true, true, true, false, false, false, false, false, false, false, false);
                _worksheet2.EnableSelection = XlEnableSelection.xlNoRestrictions;
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes protection and the allow-edit range from both sheets, starting with the sheet
        /// passed in, then reactivates that sheet. Null goes through the first branch. Failures are
        /// swallowed, and the result is true whenever both sheets exist.
        /// </summary>
        private bool UnprotectWorksheets(_Worksheet activeSheet)
        {
            if (_worksheet1 != null && _worksheet2 != null)
            {
                if (_worksheet1 == activeSheet || activeSheet == null)
                {
                    try
                    {
                        if (IsTheSameBook)
                        {
                            _worksheet1.Activate();
                            _worksheet1.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet1, Consts.EditableRange1Title);
                            _worksheet2.Activate();
                            _worksheet2.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet2, Consts.EditableRange2Title);
                            activeSheet.Activate();
                        }
                        else
                        {
                            _worksheet1.Activate();
                            _worksheet1.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet1, Consts.EditableRange1Title);
                            // With two separate books, the other book is activated before its
                            // sheet, and the first book is activated again before the original
                            // sheet is restored.
                            adxWorkbookUtils.ActivateIfNotActive((Workbook)_workbook2);
                            _worksheet2.Activate();
                            _worksheet2.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet2, Consts.EditableRange2Title);
                            adxWorkbookUtils.ActivateIfNotActive((Workbook)_workbook1);
                            activeSheet.Activate();
                        }
                    }
                    catch { }
                }

                // The same steps in the opposite order, used when the active sheet is the second
                // compared sheet.
                if (_worksheet2 == activeSheet)
                {
                    try
                    {
                        if (IsTheSameBook)
                        {
                            _worksheet2.Activate();
                            _worksheet2.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet2, Consts.EditableRange2Title);
                            _worksheet1.Activate();
                            _worksheet1.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet1, Consts.EditableRange1Title);
                            activeSheet.Activate();
                        }
                        else
                        {
                            _worksheet2.Activate();
                            _worksheet2.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet2, Consts.EditableRange2Title);
                            adxWorkbookUtils.ActivateIfNotActive((Workbook)_workbook1);
                            _worksheet1.Activate();
                            _worksheet1.Unprotect(Consts.PasswordForWorkbooks);
                            WorksheetUtils.DeleteAllowEditRange(_worksheet1, Consts.EditableRange1Title);
                            adxWorkbookUtils.ActivateIfNotActive((Workbook)_workbook2);
                            activeSheet.Activate();
                        }
                    }
                    catch { }
                }

                return true;
            }

            return false;
        }
    }
}
