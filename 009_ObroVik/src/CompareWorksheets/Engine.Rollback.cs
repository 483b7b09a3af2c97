/*
 * Finishes a comparison session in the Engine. After an action on a difference, it decides which
 * difference to select next. It copies cell data between the two compared ranges using the chosen
 * paste option. It also rolls back or restores the two workbooks. Rollback closes the workbooks
 * with their changes, waits for OneDrive sync where needed, then posts
 * WindowsMessageIDStartRollback to the progress form so that a second stage reopens them. Restore
 * from backup runs in order as Part1 (close without saving), Part2 (put the backup files in place)
 * and Part3 (reopen). Errors pass between the rollback stages in the shared errorMsg field.
 */
using System;
using DeferredTimer = ObroVik.AddIns.SplitWorkbook.DeferredTimer;
using OneDriveAPI = ObroVik.AddIns.SplitWorkbook.OneDriveAPI;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.Helpers;
using ObroVik.XL;
using CompareWorksheets.Localization;
using Ixnenex.Common.ExcelTaskPane;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ADXExcelTaskPanesCollectionItem = ObroVik.XL.ADXExcelTaskPanesCollectionItem;
using Consts = CompareWorksheets.Consts;
using Window = Microsoft.Office.Interop.Excel.Window;

namespace CompareWorksheets
{
    internal partial class Engine : EngineBase
    {
        /// <summary>
        /// Makes the opposite range's worksheet the active sheet of a window when that worksheet
        /// has no window of its own, then gives focus back to the current window. When WindowUtils
        /// finds a window already showing the worksheet, nothing is activated and only the COM
        /// reference is released. When neither lookup yields a window, the method does nothing.
        /// </summary>
        private void EnsureOppositeWorksheetVisible(AppRange oppositeAppRange, ITaskPaneBase oppositePane, Window activeWindow)
        {
            var oppositeWindow = WindowUtils.GetWindow(oppositeAppRange.Worksheet);
            bool windowIsTemporary = false;
            if (oppositeWindow.IsNull())
            {
                // Fallback is the pane's own Excel window. Switching sheets in it changes what
                // that window shows, hence the flag below.
                oppositeWindow = oppositePane.ExcelWindow;
                windowIsTemporary = true;
            }
            if (!oppositeWindow.IsNull())
            {
                try
                {
                    if (windowIsTemporary)
                    {
                        // Add-in event handling, screen redraw, user input and Excel events are
                        // all turned off around the activation sequence, so the temporary window
                        // switches do not fire handlers or flicker. They are turned back on in the
                        // same order afterwards.
                        AddinManager.GetInstance().ExcelEvents.Enabled = false;
                        AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        AddinManager.GetInstance().ExcelApp.Interactive = false;
                        AddinManager.GetInstance().ExcelApp.EnableEvents = false;

                        // The scroll manager is paused too, so the activations below do not reach
                        // it; EnableScrollManager resumes it once the original window is active
                        // again.
                        DisableScrollManager();
                        oppositeWindow.Activate(); //Always activate CW Window
                        // Activating the sheet while its window is active makes that window
                        // display it.
                        oppositeAppRange.Worksheet.Activate();                                                                       
                        if (!activeWindow.IsNull())
                        {
                            activeWindow.Activate(); //Always activate CW Window
                        }

                        AddinManager.GetInstance().ExcelEvents.Enabled = true;
                        AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                        AddinManager.GetInstance().ExcelApp.Interactive = true;
                        AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                        EnableScrollManager();
                    }
                }
                finally
                {
                    // Runs whether the window came from the lookup or from the pane, so the
                    // reference held here is always released.
                    Marshal.ReleaseComObject(oppositeWindow);
                }
            }
        }

        /// <summary>
        /// Decides what follows an action on the current difference. Returns true when the active
        /// pane keeps its state or the user chooses to stay in review. Returns false after leaving
        /// through DoExit, after moving the selection to the opposite pane, or when the dialog
        /// returns any other option. With AutoSelectDiff off it only refreshes statuses and
        /// controls; with it on it searches the active range first and then the opposite range.
        /// </summary>
        private bool DoTrySelectAnotherDiffAfterAction(ITaskPaneBase activePane, ITaskPaneBase oppositePane, AppRange activeAppRange, AppRange oppositeAppRange)
        {
            if (!Options.AutoSelectDiff)
            {
                // Statuses are recalculated from the cells, so EnableDisableControls on both panes
                // reflects the result of the action just done.
                activeAppRange.Status = activeAppRange.CalcActualStatus();
                oppositeAppRange.Status = oppositeAppRange.CalcActualStatus();
                activePane.InnerControl.EnableDisableControls(activePane, activeAppRange.Status, activeAppRange, true);
                oppositePane.InnerControl.EnableDisableControls(oppositePane, oppositeAppRange.Status, oppositeAppRange, true);
                if (!activeAppRange.HasDiff() && !oppositeAppRange.HasDiff())
                {
                    // Once NoMoreDiffDialogShown is true, later calls act as if the user picked
                    // StayInReviewDiff and the dialog is not shown again.
                    NoMoreDiffUserChoice userChoice = NoMoreDiffDialogShown
                        ? NoMoreDiffUserChoice.StayInReviewDiff
                        : NoMoreDiffUserChoice.Unassigned;
                    if (userChoice == NoMoreDiffUserChoice.Unassigned)
                    {
                        using (var f = new FormNoMoreDiff())
                        {
                            f.ShowDialogEx();
                            userChoice = f.SelectedOption;
                            NoMoreDiffDialogShown = true;
                        }
                    }
                    
                    // SwitchToNormal leaves review mode through DoExit and reports false, so the
                    // caller selects nothing further.
                    if (userChoice == NoMoreDiffUserChoice.SwitchToNormal)
                    {
                        DoExit(activePane);
                        return false;
                    }
                    if (userChoice == NoMoreDiffUserChoice.StayInReviewDiff)
                    {
                        return true;
                    }
                    // Reached when the dialog closes with neither handled option, for example if
                    // SelectedOption is still Unassigned.
                    return false;
                }
                else
                {
                    return true;//we unselect current diff by last wrong action - we shouldn't select the next 
                }
            }
            else
            {
                // When the whole range is selected its areas are reset first, and only then is the
                // next difference searched.
                if (activeAppRange.FullySelected)
                    activeAppRange.ResetAreas();

                // found next in phase 1
                if (activeAppRange.HasNextDiff())
                {
                    DoSelectNextDiff(activePane);
                    return true;
                }

                // found next in phase 2 - cycled
                if (activeAppRange.HasPrevDiff() || activeAppRange.HasPrevDiff(true))
                {
                    DoSelectPrevDiff(activePane);
                    return true;
                }

                // No difference is left in the active range, so it is marked Unchanged and its
                // pane's controls are refreshed before the opposite range is searched in the same
                // two phases.
                activeAppRange.Status = MakeDiffs.CellDiffStatus.Unchanged;
                activePane.InnerControl.EnableDisableControls(activePane, activeAppRange.Status, activeAppRange, true);


                if (oppositeAppRange.FullySelected)
                    oppositeAppRange.ResetAreas();

                // found next in phase 1 - opposite
                if (oppositeAppRange.HasNextDiff())
                {
                    // The opposite window is activated before selecting, so the selection happens
                    // in the window that holds that range. False tells the caller that focus moved
                    // away from the active pane.
                    oppositePane.ExcelWindow.Activate();
                    DoSelectNextDiff(oppositePane);
                    return false;
                }
                // found next in phase 2 - cycled - opposite
                if (oppositeAppRange.HasPrevDiff() || oppositeAppRange.HasPrevDiff(true))
                {
                    oppositePane.ExcelWindow.Activate();
                    DoSelectPrevDiff(oppositePane);
                    return false;
                }

                oppositeAppRange.Status = MakeDiffs.CellDiffStatus.Unchanged;
                oppositePane.InnerControl.EnableDisableControls(oppositePane, oppositeAppRange.Status, oppositeAppRange, true);

                // Neither range has differences left; the same one-time dialog logic as the manual
                // branch decides whether to stay, exit or report false.
                NoMoreDiffUserChoice userChoice = NoMoreDiffDialogShown
                        ? NoMoreDiffUserChoice.StayInReviewDiff
                        : NoMoreDiffUserChoice.Unassigned;
                if (userChoice == NoMoreDiffUserChoice.Unassigned)
                {
                    using (var f = new FormNoMoreDiff())
                    {
                        f.ShowDialogEx();
                        userChoice = f.SelectedOption;
                        NoMoreDiffDialogShown = true;
                    }
                }

                if (userChoice == NoMoreDiffUserChoice.SwitchToNormal)
                {
                    DoExit(activePane);
                    return false;
                }
                if (userChoice == NoMoreDiffUserChoice.StayInReviewDiff)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Copies rangeSource to the clipboard and pastes it into rangeTarget using the type chosen
        /// in Options.PasteOptions. The two KeepSourceFormatting options paste twice. First they
        /// paste everything with the source theme to bring over the formatting, then only formulas
        /// or only values on top of it. An option not listed in the switch copies but pastes
        /// nothing.
        /// </summary>
        private void DoMoveData(Microsoft.Office.Interop.Excel.Range rangeSource, Microsoft.Office.Interop.Excel.Range rangeTarget)
        {
            rangeSource.Copy(Missing.Value);
            try
            {
                switch (Options.PasteOptions)
                {
                    case PasteOptions.PasteAll:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                    case PasteOptions.PasteFormulas:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteFormulas, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                    case PasteOptions.PasteFormulasAndNumberFormatting:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteFormulasAndNumberFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                    case PasteOptions.PasteFormulasKeepSourceFormatting:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteAllUsingSourceTheme, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteFormulas, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                    case PasteOptions.PasteValues:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                    case PasteOptions.PasteValuesAndNumberFormatting:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                    case PasteOptions.PasteValuesKeepSourceFormatting:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteAllUsingSourceTheme, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                    case PasteOptions.PasteFormatting:
                        rangeTarget.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        break;
                }
            }
            finally
            {
                // Setting CutCopyMode to 0 ends Excel's copy mode for the copied source range, and
                // it runs even when a paste throws.
                AddinManager.GetInstance().ExcelApp.CutCopyMode = 0;
            }
        }

        /// <summary>
        /// Gate run before an action on a range; returns true when the user cancels and false to go
        /// ahead. The range's cell Count decides the warning dialog. The affected row count from
        /// CalcAffectedRows decides whether a progress form is started. When args is replaced, the
        /// caller gets Blocks-style progress with Maximum set to that row count.
        /// </summary>
        private bool CheckCountBeforeOperation(AppRange workAppRange, MakeDiffs.CellDiffStatus actionStatus, ref RunMethodArgs args)
        {
            var count = workAppRange.CalcAffectedRows(actionStatus);
            // note: cells can't be counted with range.Count == totalrows * totalcolumns, even if !UsedRange.
            // because there can be merged cells with count = 1 in each, despite the range covering a lot of rows!
            // however, such a check represents the worst case scenario
            if (workAppRange.Count >= Consts.CellCountForLargeOperationWarning)
            {
                // The && stops before ShowQuestion once _dontShowLargeOperationWarning is true.
                // The dialog's checkbox writes back into that field through ref, so ticking it
                // suppresses later warnings. Only Cancel aborts; OK continues.
                if (    !_dontShowLargeOperationWarning &&
                        Messages.ShowQuestion(AddinImages.compare_worksheets_all_16_64, messages.msgLargeOperation, strings.ProductNameShort, MessageBoxButtons.OKCancel,
                            messages.msgLargeOperationCheckbox, ref _dontShowLargeOperationWarning) == DialogResult.Cancel)
                {
                    return true;
                }
            }
            // The test is strictly greater, so a count equal to the constant runs without a
            // progress form.
            if (count > Consts.RowCountForProgressForm)
            {
                FormProgress.DialogExecuteThread(null, null, strings.ProductNameShort, ui.progressTextCancelling, ui.progressTextCancelling,
                    null, ProgressBarStyle.Blocks, true);
                args = new RunMethodArgs {Style = ProgressBarStyle.Blocks, Position = 0, Maximum = count};
            }
            return false;
        }

        /// <summary>
        /// Undo/redo variant. It counts the actions in the current block for the requested
        /// direction. When that count exceeds the same constant, it starts the progress form with
        /// the count as Maximum. It shows no warning and has no cancel result.
        /// </summary>
        private void CheckCountBeforeOperation(UndoRedoList list, ref RunMethodArgs args, bool isUndoOperation )
        {
            int count = isUndoOperation ? list.CurrentBlockUndoActionsCount : list.CurrentBlockRedoActionsCount;
            if (count > Consts.RowCountForProgressForm)
            {
                FormProgress.DialogExecuteThread(null, null, strings.ProductNameShort, ui.progressTextCancelling, ui.progressTextCancelling,
                    null, ProgressBarStyle.Blocks, true);
                args = new RunMethodArgs { Style = ProgressBarStyle.Blocks, Position = 0, Maximum = count };
            }
        }

        /// <summary>
        /// First stage of a rollback. It hides every instance of both task panes and saves the
        /// window layout. It then unprotects the sheets and removes the backup sheets. Last, it
        /// closes the compared workbooks with their changes saved and releases their COM objects.
        /// The cancel button is disabled for all of this.
        /// </summary>
        private void RunRollbackChangesCore_Part1(RunMethodArgs e)
        {
            e.CancelButtonEnabled = false;
            e.Style = ProgressBarStyle.Marquee;
            DoForAllTaskPaneInstances(TaskPaneItem1, v =>
            {
                if (v.Visible)
                    v.Visible = false;
            });
            DoForAllTaskPaneInstances(TaskPaneItem2, v =>
            {
                if (v.Visible)
                    v.Visible = false;
            });
            CanShowTaskpanes = false;

            // save manual icons placement - if workbooks disapper, we'll lost it
            SaveWindowsLayout(IsTheSameBook);

            // unprotect workbook1, workbook2 - otherwise cutting sheets may be restricted
            // we also need to delete the CW* backup sheets when this happens.
            Microsoft.Office.Interop.Excel._Worksheet activeWorksheet = null;
            // The pane passed in DataObj picks the worksheet handed to UnprotectWorksheets. ID "1"
            // maps to _worksheet1, any other ID to _worksheet2, and a non-pane DataObj leaves it
            // null.
            if (e.DataObj is ITaskPaneBase)
            {
                if ((e.DataObj as ITaskPaneBase).ID == "1")
                    activeWorksheet = _worksheet1;
                else
                    activeWorksheet = _worksheet2;
            }
            UnprotectWorksheets(activeWorksheet);

            // delete CW* hidden backup worksheets
            UndoRedoList.DeleteBackupWorksheets(AddinManager.GetInstance().ExcelApp, IsTheSameBook);

            // AllowCloseWorkbooks is raised only while closing; the finally sets it back to false
            // even if a Close throws.
            AllowCloseWorkbooks = true;
            try
            {
                // Close(true) saves the workbook before closing it.
                _workbook1.Close(true);
                Marshal.ReleaseComObject(_workbook1);
                _workbook1 = null;

                // With both ranges in one book, closing _workbook1 has already closed it, so the
                // second close is skipped.
                if (!IsTheSameBook)
                {
                    try
                    {
                        _workbook2.Close(true);
                        Marshal.ReleaseComObject(_workbook2);
                        _workbook2 = null;

                    }
                    catch//a hack for OneDrive only - sometimes one is already closed by _workbook1.Close() above
                    {
                        // The second workbook is found again by its full name. If it is still open
                        // it is closed with saving and released; if the lookup finds nothing, the
                        // close is skipped.
                        _workbook2 = WorkbookUtils.GetWorkbook(AddinManager.GetInstance().ExcelApp, WorkbookInfo2.WorkbookFullName);
                        if (!_workbook2.IsNull())
                        {
                            _workbook2.Close(true);
                            Marshal.ReleaseComObject(_workbook2);
                            _workbook2 = null;
                        }
                    }
                }
                
                // Both worksheet references are released and cleared after the workbooks close, so
                // later steps see null.
                Marshal.ReleaseComObject(_worksheet1);
                _worksheet1 = null;
                Marshal.ReleaseComObject(_worksheet2);
                _worksheet2 = null;
            }
            finally
            {
                AllowCloseWorkbooks = false;
            }
            // The text is set for the next stage, which starts after this method returns.
            e.Text = ui.progressTextPreparingData;
            e.Style = ProgressBarStyle.Marquee;

        }

        /// <summary>
        /// OneDrive-aware rollback entry. After the common first stage it defers the second stage
        /// with a DeferredTimer. When the sync client API answers, RunRollbackChangesOneDriveAPI2
        /// polls file status after getOneDriveDelay. Otherwise it waits once for
        /// getFallbackOneDriveDelay and then posts the start message without any check. Errors
        /// raised here are handled in the finally block and do not reach the caller.
        /// </summary>
        private void RunRollbackChangesOneDrive(RunMethodArgs e)
        {
            AddinManager.Logger.AddMessage("CW - RunRollbackChangesOneDrive()");

            try
            {
                RunRollbackChangesCore_Part1(e);

                if (checkOneDriveAPI())
                {
                    AddinManager.Logger.AddMessage("CW - RunRollbackChangesOneDrive() Use API");

                    // The timer is kept in _oneDriveTimer so the polling callback can re-arm it
                    // with DoAction while it keeps waiting.
                    _oneDriveTimer = new DeferredTimer(getOneDriveDelay(), RunRollbackChangesOneDriveAPI2);
                    _oneDriveTimer.DoAction(e);
                    
                }
                else
                {
                    AddinManager.Logger.AddMessage("CW - RunRollbackChangesOneDrive() Use fallback way");

                    // we are obviously ready to roll anytime soon as possible
                    _oneDriveTimer = new DeferredTimer(getFallbackOneDriveDelay(),
                    () => {
                        // if all is okay, post a message to the form to run RunRollbackChangesOneDrivePart2
                        // the method is executed asynchronously within the thread - see: FormProgress.pbProgress_ValueChanged handler
                        FormProgress.Args = e;
                        // Args is set before posting because the form reads it when it handles
                        // WindowsMessageIDStartRollback.
                        FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)6, (IntPtr)WindowsMessageIDStartRollback);
                    }
                    );
                    _oneDriveTimer.DoAction(e);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunRollbackChangesOneDrive()", ex);
                // The message is kept in the shared errorMsg field; the finally below and the
                // Part2 methods test it before going on.
                errorMsg = ex.Message;
            }
            finally
            {
                if (!String.IsNullOrEmpty(errorMsg))
                {
                    //if there is an error in this thread, cancel the other thread in form progress
                    //if there is no error here, this thread finishes soon and the backup thread proceeds in a similar manner
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);

                    // Dialogs appear only while the workbook and Excel are still open. With a
                    // finished backup, the user is asked Yes/No to restore it through
                    // DoRestoreFromBackup. Without one, only an error saying the backup is not
                    // ready is shown.
                    if (!_isWorkbookClosed && !_isExcelClosed)
                    {
                        if (_backupCompleted)
                        {
                            if (Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64,
                                    String.Format(messages.msgError, errorMsg), strings.ProductNameShort,
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                DoRestoreFromBackup(null, _isWorkbookClosed);
                            }
                        }
                        else
                        {
                            Messages.ShowError(AddinImages.compare_worksheets_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, errorMsg), strings.ProductNameShort);
                        }
                    }
                    Reset();
                    // After Reset, Excel itself is quit when the workbook was closed and no
                    // workbooks remain open.
                    if (_isWorkbookClosed && WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
                        AddinManager.GetInstance().ExcelApp.Quit();
                }
            }
        }

        /// <summary>
        /// Timer callback that waits for the OneDrive files before the rollback's second stage; its
        /// argument is the RunMethodArgs given to DoAction. A combined status of 0 posts the start
        /// message and 2 raises OwnOneDriveError. Any other value re-arms the timer with the same
        /// args, so the check repeats after another delay. If the API no longer answers, the start
        /// message is posted straight away.
        /// </summary>
        private void RunRollbackChangesOneDriveAPI2(object e0)
        {
            AddinManager.Logger.AddMessage("CW - RunRestoreFromBackupOneDriveAPI2()");

            RunMethodArgs e = e0 as RunMethodArgs;
            try
            {
                if (checkOneDriveAPI())
                {

                    int key = checkOneDriveFilesStatus();
                    if (key == 0)
                    {
                        AddinManager.Logger.AddMessage("CW - RunRollbackChangesOneDriveAPI2() OK, lets go ahead!");

// okay, all local copies should be present now.  
// We can post a message to the form to run RunRestoreFromBackupOneDrivePart2
// the method is executed asynchronously within the thread - see: FormProgress.pbProgress_ValueChanged handler
                        FormProgress.Args = e;
                        FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)6, (IntPtr)WindowsMessageIDStartRollback);
                    }
                    else
                    {
                        if (key == 2 )
                        {
                            AddinManager.Logger.AddMessage("CW - RunRollbackChangesOneDriveAPI2() ERROR in OneDrive");
                            throw new Exception(Localization.strings.OwnOneDriveError);
                        }
                        else
                        {
                            AddinManager.Logger.AddMessage("CW - RunRollbackChangesOneDriveAPI2() == " + key.ToString() + ", continue waiting...");
                            // Polling continues until the status becomes 0 or 2 or an exception is
                            // thrown.
                            _oneDriveTimer.DoAction(e);
                        }
                    }
                }
                else
                {
                    FormProgress.Args = e;
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)6, (IntPtr)WindowsMessageIDStartRollback);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunRestoreFromBackupOneDriveAPI2()", ex);
                errorMsg = ex.Message;

                // The progress form is sent the cancel message before any dialog is shown.
                FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);

                if (!String.IsNullOrEmpty(errorMsg))
                {
                    // The exception is identified by its message text. Only the one thrown above
                    // for status 2 matches OwnOneDriveError, and it gets an HTML warning linking
                    // to the backup folder.
                    if (errorMsg == Localization.strings.OwnOneDriveError)
                    {
                        Messages.ShowWarningHTML(AddinImages.compare_worksheets_all_16_64, String.Format(messages.msgOwnOneDriveError, getBackupFolderURI()), strings.ProductNameShort, MessageBoxButtons.OK, true);
                    }
                    else
                    {
                        Messages.ShowError(AddinImages.compare_worksheets_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, errorMsg), strings.ProductNameShort);
                    }
                }
                // Unlike RunRollbackChangesOneDrive, this path has no restore offer and does not
                // quit Excel; it only resets.
                Reset();
            }
        }

        /// <summary>
        /// Rollback entry with no sync wait: runs the common first stage, then posts the start
        /// message to the progress form at once. Its finally does the same as
        /// RunRollbackChangesOneDrive: cancel message, optional restore offer, Reset and possibly
        /// quitting Excel.
        /// </summary>
        private void RunRollbackChanges(RunMethodArgs e)
        {
            try
            {
                RunRollbackChangesCore_Part1(e);

                // we can post a message to the form to run RunRollbackChangesPart2
                // the method is executed asynchronously within the thread - see: FormProgress.pbProgress_ValueChanged handler
                FormProgress.Args = e;
                FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)6, (IntPtr)WindowsMessageIDStartRollback);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunRollbackChanges()", ex);
                errorMsg = ex.Message;
            }
            finally
            {
                if (!String.IsNullOrEmpty(errorMsg))
                {
                    //if there is an error in this thread, cancel the other thread in form progress
                    //if there is no error here, this thread finishes soon and the backup thread proceeds in a similar manner
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);

                    if (!_isWorkbookClosed && !_isExcelClosed)
                    {
                        if (_backupCompleted)
                        {
                            if (Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64,
                                    String.Format(messages.msgError, errorMsg), strings.ProductNameShort,
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                DoRestoreFromBackup(null, _isWorkbookClosed);
                            }
                        }
                        else
                        {
                            Messages.ShowError(AddinImages.compare_worksheets_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, errorMsg), strings.ProductNameShort);
                        }
                    }
                    Reset();
                    if (_isWorkbookClosed && WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
                        AddinManager.GetInstance().ExcelApp.Quit();
                }
            }
        }

        /// <summary>
        /// Second stage of a OneDrive rollback, run from the progress form. Unless the workbook was
        /// closed, it reopens the workbooks, restores the saved window layout and resets. On either
        /// path it then re-enables the add-in buttons. Its body and error handling match
        /// RunRollbackChangesPart2.
        /// </summary>
        private void RunRollbackChangesOneDrivePart2(RunMethodArgs e)
        {
            try
            {
                if (!_isWorkbookClosed)
                {
                    e.Text = ui.progressTextOpening;

                    // A pending errorMsg or a cancelled progress stops here before reopening. The
                    // return still passes through the finally, so the progress message, the error
                    // dialogs and Reset all still run.
                    if (!String.IsNullOrEmpty(errorMsg) || e.Cancel)
                        return;
                    OpenWorkbooks(false);
                    RestoreWindowsLayouts();
                    Reset();
                }
                else
                    e.Text = ui.progressTextDone;
                AddinManager.GetInstance().EnableButtons(true);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunRollbackChangesOneDrivePart2()", ex);
                errorMsg = ex.Message;
            }
            finally
            {
                // Posted on every outcome, including success and the early return above.
                FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);
                if (!String.IsNullOrEmpty(errorMsg) && !_isWorkbookClosed && !_isExcelClosed)
                {
                    if (_backupCompleted)
                    {
                        if (Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64,
                                String.Format(messages.msgError, errorMsg), strings.ProductNameShort,
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            DoRestoreFromBackup(null, _isWorkbookClosed);
                        }
                    }
                    else
                    {
                        Messages.ShowError(AddinImages.compare_worksheets_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, errorMsg), strings.ProductNameShort);
                    }
                }


                // Runs on every path; on success it follows the Reset already done in the try
                // block.
                Reset();

                if (_isWorkbookClosed && WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
                    AddinManager.GetInstance().ExcelApp.Quit();
            }
        }

        /// <summary>
        /// Second stage of a plain rollback; same steps as RunRollbackChangesOneDrivePart2, with
        /// exceptions logged under this method's name.
        /// </summary>
        private void RunRollbackChangesPart2(RunMethodArgs e)
        {
            try
            {
                if (!_isWorkbookClosed)
                {
                    e.Text = ui.progressTextOpening;

                    if (!String.IsNullOrEmpty(errorMsg) || e.Cancel)
                        return;
                    // The workbooks must be open again before RestoreWindowsLayouts can apply the
                    // layout saved in the first stage.
                    OpenWorkbooks(false);
                    RestoreWindowsLayouts();
                    Reset();
                }
                else
                    e.Text = ui.progressTextDone;
                AddinManager.GetInstance().EnableButtons(true);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("RunRollbackChangesPart2()", ex);
                errorMsg = ex.Message;
            }
            finally
            {
                FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);
                if (!String.IsNullOrEmpty(errorMsg) && !_isWorkbookClosed && !_isExcelClosed)
                {
                    if (_backupCompleted)
                    {
                        if (Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64,
                                String.Format(messages.msgError, errorMsg), strings.ProductNameShort,
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            DoRestoreFromBackup(null, _isWorkbookClosed);
                        }
                    }
                    else
                    {
                        Messages.ShowError(AddinImages.compare_worksheets_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, errorMsg), strings.ProductNameShort);
                    }
                }


                Reset();

                if (_isWorkbookClosed && WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
                    AddinManager.GetInstance().ExcelApp.Quit();
            }
        }


        /// <summary>
        /// First restore step. It hides the task panes, saves the layout and closes the workbooks
        /// without saving, so Part2 can put the backup files in their place. DisplayAlerts is off
        /// while closing so Excel does not prompt; the finally turns it back on and clears
        /// AllowCloseWorkbooks.
        /// </summary>
        private void RunRestoreFromBackup_Part1(RunMethodArgs e)
        {
            e.CancelButtonEnabled = false;
            e.Text = ui.progressTextRestoring;
            e.Style = ProgressBarStyle.Marquee;
            DoForAllTaskPaneInstances(TaskPaneItem1, v =>
            {
                if (v.Visible)
                    v.Visible = false;
            });
            DoForAllTaskPaneInstances(TaskPaneItem2, v =>
            {
                if (v.Visible)
                    v.Visible = false;
            });

            CanShowTaskpanes = false;
            // save manual icons placement - if workbooks disapper, we'll lost it
            SaveWindowsLayout(false);

            AllowCloseWorkbooks = true;
            try
            {
                Manager.ExcelApp.DisplayAlerts = false;
                // The null checks let this run after a rollback's first stage has already closed
                // the books and cleared _workbook1.
                if (_workbook1 != null)
                    _workbook1.Close( false );

                if (!IsTheSameBook && _workbook2 != null)
                {
                    try
                    {
                        _workbook2.Close(false);
                    }
                    catch//a hack for OneDrive only - sometimes one is already closed by _workbook1.Close() above
                    {
                        // Same lookup as in the rollback: the workbook is found again by name and
                        // closed if still open, here without saving.
                        _workbook2 = WorkbookUtils.GetWorkbook(AddinManager.GetInstance().ExcelApp, WorkbookInfo2.WorkbookFullName);
                        if (!_workbook2.IsNull())
                        {
                            _workbook2.Close(false);
                        }
                    }
                }

                if (_worksheet1 != null)
                    Marshal.ReleaseComObject(_worksheet1);
                _worksheet1 = null;

                if (_worksheet2 != null)
                    Marshal.ReleaseComObject(_worksheet2);
                _worksheet2 = null;

            }
            finally
            {
                Manager.ExcelApp.DisplayAlerts = true;
                AllowCloseWorkbooks = false;
            }

        }

        /// <summary>
        /// Second restore step. Restore is called on a BackupEngine that pairs each backup path
        /// with its workbook's path. For a OneDrive workbook it uses the local file name, otherwise
        /// the full name. It must run after Part1 has closed the books and before Part3 reopens
        /// them.
        /// </summary>
        private void RunRestoreFromBackup_Part2(RunMethodArgs e)
        {
            // copy the backup contents
            BackupEngine backupEngine = new BackupEngine(_workbook1BackupPath, WorkbookInfo1.isOneDrive ? WorkbookInfo1.localWorkbookFullName : WorkbookInfo1.WorkbookFullName, _workbook2BackupPath, WorkbookInfo2.isOneDrive ? WorkbookInfo2.localWorkbookFullName : WorkbookInfo2.WorkbookFullName);
            backupEngine.Restore();
            backupEngine.Dispose();
        }

        /// <summary>
        /// Third restore step: reopens the workbooks, restores the layout and resets, or only marks
        /// progress as done when the workbook was closed.
        /// </summary>
        private void RunRestoreFromBackup_Part3(RunMethodArgs e)
        {
            if (!_isWorkbookClosed)
            {
                e.Text = ui.progressTextOpening;
                e.Style = ProgressBarStyle.Marquee;
                OpenWorkbooks(false);
                RestoreWindowsLayouts();
                Reset();
            }
            else
                e.Text = ui.progressTextDone;
        }

        private string getBackupFolderURI()
        {
            try
            {
                System.Uri u = new Uri(Options.BackupDirectory);
                return u.AbsoluteUri;
            }
            catch
            {
                return Options.BackupDirectory;
            }
        }

        /// <summary>
        /// Wait before the fallback start. The longer value is used only for two separate OneDrive
        /// books, otherwise the shorter one. The two values are four and two times
        /// getOneDriveDelay.
        /// </summary>
        private int getFallbackOneDriveDelay()
        {
            if (WorkbookInfo1.isOneDrive && WorkbookInfo2.isOneDrive && !IsTheSameBook) 
                return 40000;
            else 
                return 20000;
        }

        /// <summary>
        /// The timer is created with this delay and re-armed by the polling callback.
        /// </summary>
        private int getOneDriveDelay()
        {
            // we don't need such a long wait.
            return 10000;
        }


        /// <summary>
        /// Reports whether the sync client API answers for the compared workbooks on OneDrive. Two
        /// separate OneDrive books need both checks to pass, while one shared book needs a single
        /// check. When only one book is on OneDrive, its check alone decides. When neither is, the
        /// result is false, which sends the rollback down the fallback path.
        /// </summary>
        private bool checkOneDriveAPI()
        {
            bool APIOk = false;
            if (WorkbookInfo1.isOneDrive && WorkbookInfo2.isOneDrive)
            {
                if (IsTheSameBook)
                {
                    APIOk = OneDriveAPI.checkFileSyncClientAPI(WorkbookInfo1.WorkbookFullName, WorkbookInfo1.localWorkbookFullName);
                }
                else
                {
                    APIOk = (OneDriveAPI.checkFileSyncClientAPI(WorkbookInfo1.WorkbookFullName, WorkbookInfo1.localWorkbookFullName) &&
                            OneDriveAPI.checkFileSyncClientAPI(WorkbookInfo2.WorkbookFullName, WorkbookInfo2.localWorkbookFullName));
                }
            }
            else
            {
                // In this branch at most one of the two books is on OneDrive, so at most one
                // assignment below runs.
                if (WorkbookInfo1.isOneDrive)
                {
                    APIOk = OneDriveAPI.checkFileSyncClientAPI(WorkbookInfo1.WorkbookFullName, WorkbookInfo1.localWorkbookFullName);
                }
                if (WorkbookInfo2.isOneDrive)
                {
                    APIOk = OneDriveAPI.checkFileSyncClientAPI(WorkbookInfo2.WorkbookFullName, WorkbookInfo2.localWorkbookFullName);
                }
            }

            return APIOk;
        }

        /// <summary>
        /// Merges the file status of the OneDrive workbooks into one key for the polling callback.
        /// For two separate books, matching keys of 0 or 9 pass through and a 2 from either wins.
        /// Anything else gives -1; for example, 0 and 9 give -1, so the caller keeps waiting. With
        /// no OneDrive book the key stays -1.
        /// </summary>
        private int checkOneDriveFilesStatus()
        {
            int key = -1;
            if (WorkbookInfo1.isOneDrive && WorkbookInfo2.isOneDrive)
            {
                if (IsTheSameBook)
                {
                    key = OneDriveAPI.checkFileSyncClientAPIFileStatus(WorkbookInfo1.WorkbookFullName, WorkbookInfo1.localWorkbookFullName);
                }
                else
                {
                    int key1 = OneDriveAPI.checkFileSyncClientAPIFileStatus(WorkbookInfo1.WorkbookFullName, WorkbookInfo1.localWorkbookFullName);
                    int key2 = OneDriveAPI.checkFileSyncClientAPIFileStatus(WorkbookInfo2.WorkbookFullName, WorkbookInfo2.localWorkbookFullName);

                    if ((key1 == key2) && key1 == 0)
                    {
                        key = 0;
                    }
                    else
                    if ((key1 == key2) && key1 == 9)
                    {
                        key = 9;
                    }
                    else 
                    if (key1 == 2 || key2 == 2)
                    {
                        key = 2;
                    }
                    else
                    {
                        key = -1;
                    }
                }
            }
            else
            {
                if (WorkbookInfo1.isOneDrive)
                {
                    key = OneDriveAPI.checkFileSyncClientAPIFileStatus(WorkbookInfo1.WorkbookFullName, WorkbookInfo1.localWorkbookFullName);
                }
                if (WorkbookInfo2.isOneDrive)
                {
                    key = OneDriveAPI.checkFileSyncClientAPIFileStatus(WorkbookInfo2.WorkbookFullName, WorkbookInfo2.localWorkbookFullName);
                }
            }

            if (key == 9) key = 0; //lets try to continue assuming file uploaded

            return key;
        }
    }
}
