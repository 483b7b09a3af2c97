/*
 * Carries out the task-pane commands that act on the selected differences between two compared
 * worksheets, along with undo, redo, exit and the save or rollback endings. Each command uses
 * BuildAppRanges to get the AppRange for its own pane and for the opposite pane. The delete,
 * ignore, undo and redo commands switch off Excel screen updating and events, do their work, and
 * turn those settings back on in a finally block. Delete and ignore write their edits into one
 * UndoRedoBlock started on UndoRedoList, commit it only if it holds entries, and usually finish
 * through DoTrySelectAnotherDiffAfterAction. The save-and-close and exit paths unprotect the
 * sheets, remove the backup worksheets kept by UndoRedoList, save the workbooks, restore window
 * layouts and call Reset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using Exception = System.Exception;

namespace CompareWorksheets
{
    internal partial class Engine : EngineBase
    {
        /// <summary>
        /// Deletes the selected differences. Rows marked Added are cell-level differences: matching
        /// cells are cleared on both sheets and set to Unchanged. Rows marked Deleted, or marked
        /// changed with neither flag, are removed from the work sheet with a shift up. The method
        /// returns true or false directly when it stops early on a count check, a missing reference
        /// cell or a header. Those returns, and any exception, skip
        /// DoTrySelectAnotherDiffAfterAction. The finally block still commits any undo entries
        /// gathered and restores Excel settings.
        /// </summary>
        internal bool DoDeleteSelectedDiffs(ITaskPaneBase workPane)
        {
            ITaskPaneBase oppositePane = null;
            AppRange workAppRange = null;
            AppRange oppositeAppRange = null;
            // oppositePane stays null when no visible pane with the other ID is found. Several
            // later lines call members on it without checking for null.
            BuildAppRanges(workPane.ID, ref oppositePane, ref workAppRange, ref oppositeAppRange);
            this.EnsureOppositeWorksheetVisible(oppositeAppRange, oppositePane, workPane.ExcelWindow);

            RunMethodArgs args = null;

            List<Microsoft.Office.Interop.Excel.Range> headersHigh = null;
            List<Microsoft.Office.Interop.Excel.Range> headersLow = null;

            // The redo history is cleared before a new undo block opens, so a redo cannot replay
            // over the edits made below.
            UndoRedoList.ClearRedo();
            UndoRedoBlock block = UndoRedoList.StartBlock(workPane, oppositePane, workAppRange, oppositeAppRange);
            int shifts = 0;
            bool allDeletedAreRows = false;
            bool operationFailed = false;
            // These settings are restored in the outer finally, so they are turned back on even
            // after an early return or a thrown exception.
            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
            try
            {
                // Any failure setting DisplayAlerts is swallowed. The assignment at the end of the
                // method is not guarded in the same way.
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = false;
            }
            catch { }
            // Paired with EnableScrollManager in the outer finally.
            DisableScrollManager();
            try
            {
                // The flag mask sets which statuses CheckCountBeforeOperation considers. When it
                // returns true the method returns at once, but the finally block below still runs.
                // CheckCountBeforeOperation may also set args through the ref parameter; args is
                // non-null only when it does.
                if (CheckCountBeforeOperation(workAppRange, MakeDiffs.CellDiffStatus.Deleted | MakeDiffs.CellDiffStatus.Added | MakeDiffs.CellDiffStatus.Mask |  MakeDiffs.CellDiffStatus.AddedLow | MakeDiffs.CellDiffStatus.DeletedLow, ref args))
                    return true;

                // The ListObject header ranges on both sheets are read once, used for the
                // intersection checks, and released in the outer finally.
                headersHigh = WorksheetUtils.GetListObjectsHeaders(workAppRange.Worksheet);
                headersLow = WorksheetUtils.GetListObjectsHeaders(oppositeAppRange.Worksheet);
                // Areas are ordered by bottom row, highest first. Row deletions in a lower area
                // therefore never shift the rows of an area still waiting to be processed.
                workAppRange.Areas.Sort(delegate(AreaPos x, AreaPos y) { return y.bottom.CompareTo(x.bottom); });  //need for deleting rows when there is more than one selected diff
                foreach (AreaPos area in workAppRange.Areas)
                {
                    // Rows run from bottom to top for the same reason: deleting row r leaves rows
                    // r-1 and above at their indexes, so the loop can go on using r.
                    for (int r = area.bottom; r >= area.top; r--)
                    {
                        // A Cancel requested from the progress dialog ends this row loop. The
                        // check at the end of the area loop then ends the outer loop.
                        if (args != null)
                        {
                            if (args.Cancel)
                                break;
                            args.Position++;
                        }

                        // Rows outside the status grid are skipped. This can happen because the
                        // grid shrinks as rows are deleted.
                        if (r < 0 || r >= workAppRange.CellsStatus.Rows)
                            continue;

                        // The screen is repainted briefly when the row index is a multiple of 5,
                        // not every fifth processed row. For rows 12 down to 3, the repaint
                        // happens at rows 10 and 5.
                        if (r > 0 && (r % 5) == 0)
                        {
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        }                        

                        // Cell-level branch: an Added flag on the row means single cells differ,
                        // so cells are cleared instead of deleting the row. allDeletedAreRows is
                        // reset here, so it ends up showing only the kind of the last row
                        // processed.
                        if ((workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Added) > 0)
                        {
                            allDeletedAreRows = false;
                            // When the row has no counterpart on the opposite sheet (r2 < 0), the
                            // whole row is skipped without any change.
                            int r2 = workAppRange.CellsStatus.GetRowCrossReference(r);
                            if (r2 >= 0)
                            {
                                // Undo entries for this row are gathered here and moved into the
                                // block by the finally below, even if the row stops partway.
                                List<UndoRedoDeleteDiff> undoRedoList = new List<UndoRedoDeleteDiff>();
                                try
                                {
                                for (int c = area.left; c <= area.right; c++)
                                {
                                    if ((workAppRange.CellsStatus[r, c] & MakeDiffs.CellDiffStatus.Added) > 0)
                                    {
                                        // Finds the opposite-sheet column that pairs with cell (r,
                                        // c), searching row r2. A negative result means no partner
                                        // exists.
                                        int c2 = oppositeAppRange.FindIndexBySequenceNumber(workAppRange, r, c, MakeDiffs.CellDiffStatus.AddedLow, r2);
                                        // With no partner cell the operation stops. The work cell
                                        // is selected so the user sees it, and an error is shown.
                                        // Entries already gathered for this row still reach the
                                        // block through the row's finally.
                                        if (c2 < 0)
                                        {
                                            if (args != null)
                                            {
                                                // Posts the progress-form command and sets args to
                                                // null, so the outer finally does not post it again.
                                                FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                                                args = null;
                                            }

                                            Range rngSel = workAppRange.GetExcelRange(r, c);
                                            if (rngSel != null)
                                            {
                                                try
                                                {
                                                    rngSel.Select();
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(rngSel);
                                                }
                                            }

                                            operationFailed = true;
                                            Messages.ShowError(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgCannotFindRefCellDelete, Localization.strings.ProductNameShort);
                                            return true;
                                        }

                                        Range rng1 = workAppRange.GetExcelRange(r, c);
                                        if (rng1 != null)
                                        {
                                            try
                                            {
                                                Range rng2 = oppositeAppRange.GetExcelRange(r2, c2);
                                                if (rng2 != null)
                                                {
                                                    try
                                                    {
                                                        // Cells that are part of an array formula are
                                                        // refused. Any failure reading HasArray leaves
                                                        // hasArrays false.
                                                        bool hasArrays = false;
                                                        try
                                                        {
                                                            hasArrays = (Convert.ToBoolean(rng1.HasArray) || Convert.ToBoolean(rng2.HasArray));
                                                        }
                                                        catch { }
                                                        if (hasArrays)
                                                        {
                                                            operationFailed = true;
                                                            // Throwing here leaves through the outer finally.
                                                            // Undo entries already gathered for this row in
                                                            // undoRedoList are still inserted into block by
                                                            // the row's finally, so they are committed along
                                                            // with entries from earlier rows.
                                                            throw new Exception(Localization.messages.msgErrorExcelArray);
                                                        }
                                                        // A work cell inside a ListObject header cannot be
                                                        // cleared. The offending cell is selected, an error
                                                        // is shown, and the method returns true.
                                                        if (headersHigh != null && headersHigh.Count > 0)
                                                        {
                                                            for (int i = 0; i < headersHigh.Count; i++)
                                                            {
                                                                if (adxRangeUtils.IsIntersected(rng1, headersHigh[i]))
                                                                {
                                                                    if (args != null)
                                                                    {
                                                                        FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                                                                        args = null;
                                                                    }

                                                                    rng1.Select();
                                                                    operationFailed = true;
                                                                    Messages.ShowError(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgCannotDeleteCellInHeader, Localization.strings.ProductNameShort);
                                                                    return true;
                                                                }
                                                            }
                                                        }
                                                        // The same check runs for the opposite cell. Its
                                                        // window is activated first, because Range.Select
                                                        // only works on the active sheet.
                                                        if (headersLow != null && headersLow.Count > 0)
                                                        {
                                                            for (int i = 0; i < headersLow.Count; i++)
                                                            {
                                                                if (adxRangeUtils.IsIntersected(rng2, headersLow[i]))
                                                                {
                                                                    if (args != null)
                                                                    {
                                                                        FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                                                                        args = null;
                                                                    }

                                                                    oppositePane.ExcelWindow.Activate();
                                                                    rng2.Select();
                                                                    operationFailed = true;
                                                                    Messages.ShowError(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgCannotDeleteCellInHeader, Localization.strings.ProductNameShort);
                                                                    // This path returns false, while the work-side
                                                                    // header check above returns true.
                                                                    return false;
                                                                }
                                                            }
                                                        }
                                                       
                                                        // The undo item is created before ClearRange, so it
                                                        // receives both cells while they still hold their
                                                        // contents.
                                                        UndoRedoDeleteDiff undoRedoItem = new UndoRedoDeleteDiff(workPane, workAppRange, r, c, rng1, oppositePane, oppositeAppRange, r2, c2, rng2);
                                                        RangeUtils.ClearRange(rng1);
                                                        RangeUtils.ClearRange(rng2);
                                                        undoRedoList.Add(undoRedoItem);
                                                        // Marks are removed cell by cell only when
                                                        // whole-cell marking is in use and the mark mode is
                                                        // 24-bit color. In other modes the cells keep their
                                                        // marks.
                                                        if(!Options.MarkRowsWithStatusColumnOnly && (Options.MarkMode == MarkMode.Mode24bitColor))
                                                        {
                                                            RangeUtils.CheckAndRemoveMarks(rng1, Options.Color3, Options.MarkMode, workAppRange.CellsStatus.GetOldStyle(r, c));
                                                            RangeUtils.CheckAndRemoveMarks(rng2, Options.Color3, Options.MarkMode, oppositeAppRange.CellsStatus.GetOldStyle(r2, c2));
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        Marshal.ReleaseComObject(rng2);
                                                    }
                                                }
                                            }
                                            finally
                                            {
                                                Marshal.ReleaseComObject(rng1);
                                            }
                                        }
                                        // Both statuses are reset even when GetExcelRange returned
                                        // null for rng1 and nothing was cleared.
                                        workAppRange.CellsStatus[r , c]  = MakeDiffs.CellDiffStatus.Unchanged;
                                        oppositeAppRange.CellsStatus[r2, c2] = MakeDiffs.CellDiffStatus.Unchanged;
                                    }
                                }
                                }
                                finally
                                {
                                // Reversing and then inserting each entry at index 0 keeps the
                                // row's own order and places it ahead of earlier entries. For
                                // example, [a,b,c] reversed is [c,b,a], and the inserts produce
                                // [a,b,c,…previous].
                                undoRedoList.Reverse();
                                for (int i = 0; i < undoRedoList.Count; i++)
                                    block.Insert(0, undoRedoList[i]);
                                }

                                // Runs only after every column in the area has been handled, so
                                // the status column is updated once for each row on both sheets.
                                workAppRange.CleanStatusColumn(r);
                                oppositeAppRange.CleanStatusColumn(r2);
                            }
                        }
                        else if (((workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Deleted) > 0) ||
                                 (workAppRange.CellsStatus[r] != MakeDiffs.CellDiffStatus.Unchanged && (workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Added) == 0 && (workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Deleted) == 0))
                        {
                            // Row branch: the row has a Deleted flag, or is changed without an
                            // Added or Deleted flag. shifts counts each deleted row so the
                            // selection can be moved afterwards.
                            shifts++;
                            allDeletedAreRows = true;
                            int r2 = workAppRange.CellsStatus.GetRowCrossReference(r);
                            // A missing cross-reference is clamped to 0, so the row is still
                            // deleted and the undo item receives r2 = 0. The check that follows is
                            // therefore always true.
                            if (r2 < 0) r2 = 0;

                            if (r2 >= 0)
                            {
                                // rng1 is the range for row r. Its EntireRow is what gets deleted
                                // below.
                                Range rng1 = workAppRange.GetExcelRange(r);
                                if (rng1 != null)
                                {
                                    try
                                    {
                                        bool hasArrays = false;
                                        try
                                        {
                                            hasArrays = Convert.ToBoolean(rng1.HasArray);
                                        }
                                        catch { }
                                        if (hasArrays)
                                        {
                                            operationFailed = true;
                                            throw new Exception(Localization.messages.msgErrorExcelArray);
                                        }

                                        // Only work-sheet headers are checked here. A row touching
                                        // a ListObject header stops the operation and returns
                                        // true.
                                        if (headersHigh != null && headersHigh.Count > 0)
                                        {
                                            for (int i = 0; i < headersHigh.Count; i++)
                                            {
                                                if (adxRangeUtils.IsIntersected(rng1, headersHigh[i]))
                                                {
                                                    if (args != null)
                                                    {
                                                        FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                                                        args = null;
                                                    }

                                                    operationFailed = true;
                                                    Messages.ShowError(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgCannotDeleteHeaderRow, Localization.strings.ProductNameShort);
                                                    return true;
                                                }
                                            }
                                        }

                                        // Created before the row is deleted, so the item is given
                                        // the range while its cells still exist.
                                        UndoRedoDeleteRow undoRedoItem = new UndoRedoDeleteRow(workPane, workAppRange, r, rng1, oppositePane, oppositeAppRange, r2);

                                        //delete border above
                                        List<ExcelBorderInfo> borderInfoList = new List<ExcelBorderInfo>();
                                        // When there is a row above, its bottom border is recorded
                                        // and cleared before the delete. If ClearBordersStoreInfo
                                        // reports true, the border is put back afterwards.
                                        bool overridePrevRowBorders = false;
                                        if (r > 0)
                                        {
                                            Range rngTop = workAppRange.GetExcelRange(r - 1);
                                            if (rngTop != null)
                                            {
                                                try
                                                {
                                                    overridePrevRowBorders = RangeUtils.ClearBordersStoreInfo(rngTop, XlBordersIndex.xlEdgeBottom, ref borderInfoList);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(rngTop);
                                                }
                                            }
                                        }

                                        Range rng1e = rng1.EntireRow;
                                        if (rng1e != null)
                                        {
                                            try
                                            {
                                                // The whole sheet row is removed and the cells below
                                                // move up one row.
                                                rng1e.Delete(XlDeleteShiftDirection.xlShiftUp);
                                                // Called right after the Excel delete with row r and
                                                // count 1. The CellsStatus it returns is stored on
                                                // the undo item through SetCopiedRange.
                                                CellsStatus workStatusCopied = workAppRange.CellsStatus.ShrinkAndCopyRange(r, 1, oppositeAppRange.CellsStatus, -1);
                                                // Inserting at index 0 while rows run bottom-up
                                                // leaves row entries in the block in ascending row
                                                // order, ahead of everything added before.
                                                block.Insert(0, undoRedoItem); //don't use block.AddUndoEntry
                                                undoRedoItem.SetCopiedRange(workStatusCopied);
                                                // The range status is set to Unchanged after each
                                                // row. It is recomputed with CalcActualStatus in the
                                                // finally only when operationFailed is set.
                                                workAppRange.Status = MakeDiffs.CellDiffStatus.Unchanged;
                                            }
                                            finally
                                            {
                                                Marshal.ReleaseComObject(rng1e);
                                            }
                                        }

                                        //return borders
                                        if (overridePrevRowBorders)
                                        {
                                            // Row r-1 lies above the deleted row, so its index is
                                            // unchanged, and the stored bottom border goes back
                                            // onto the same row.
                                            Range rngTop = workAppRange.GetExcelRange(r - 1);
                                            if (rngTop != null)
                                            {
                                                try
                                                {
                                                    RangeUtils.ReturnBordersFromInfo(rngTop, XlBordersIndex.xlEdgeBottom, borderInfoList);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(rngTop);
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(rng1);
                                    }
                                }
                            }
                        }
                    }
                    // Ends the area loop when Cancel was requested inside the row loop.
                    if (args != null && args.Cancel)
                        break;
                }
            }
            finally
            {
                // Closes the progress form unless an error path already did so and set args to
                // null.
                if (args != null)
                {
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                }

                // An empty block is not committed, so a run that changed nothing adds no undo
                // step.
                if (block != null && block.Count > 0)
                {
                    UndoRedoList.CommitBlock(block);
                }

                // Releases the header COM objects gathered at the start, on every exit path.
                if (headersHigh != null && headersHigh.Count > 0)
                {
                    for (int i = 0; i < headersHigh.Count; i++)
                        Marshal.ReleaseComObject(headersHigh[i]);
                    headersHigh.Clear();
                }
                if (headersLow != null && headersLow.Count > 0)
                {
                    for (int i = 0; i < headersLow.Count; i++)
                        Marshal.ReleaseComObject(headersLow[i]);
                    headersLow.Clear();
                }


                // Restores what was switched off before the try. DisplayAlerts is set here without
                // the guard used when it was turned off.
                AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = true;

                EnableScrollManager();

                // Adjusts the first area, which after the sort is the lowest one, so later
                // selection logic starts from valid rows.
                if (Options.AutoSelectDiff)
                {
                    if (shifts > 0)
                    {
                        // The area's bottom is moved up by shifts - 1. If the bottom was row 10
                        // and 3 rows were deleted, it becomes 8. shifts counts deletions from all
                        // areas, but only this area is adjusted.
                        workAppRange.Areas[0].bottom = workAppRange.Areas[0].bottom - shifts + 1;
                    }

                    // When the last processed row was a deleted row, the area's columns collapse
                    // to column 0.
                    if (allDeletedAreRows)
                    {
                        if(workAppRange.Areas.Count > 0)
                            workAppRange.Areas[0].left = workAppRange.Areas[0].right = 0;
                    }
                }
                else
                {
                    if (shifts > 0)
                    {
                        // Without auto-selection, the window's current selection is selected again
                        // after row deletions. Any failure is ignored and the COM reference is
                        // released.
                        Range prngSel = workPane.ExcelWindow.RangeSelection;
                        if (prngSel != null)
                        {
                            try
                            {
                                prngSel.Select();
                            }
                            catch { }
                            finally
                            {
                                Marshal.ReleaseComObject(prngSel);
                            }
                        }
                    }
                }
                
                // After a failure the range status is recomputed from the grid, and the pane's
                // controls are refreshed to match.
                if (operationFailed)
                {
                    workAppRange.Status = workAppRange.CalcActualStatus();
                    workPane.InnerControl.EnableDisableControls(workPane, workAppRange.Status, workAppRange, true);
                }
            }

            // Reached only when the try block finished without an early return or an exception.
            return DoTrySelectAnotherDiffAfterAction(workPane, oppositePane, workAppRange, oppositeAppRange);
        }


        /// <summary>
        /// Marks the selected differences as ignored. Their highlight marks are removed and their
        /// status becomes Unchanged, but no cell contents or rows change. Returns true when
        /// CheckCountBeforeOperation stops the operation; otherwise returns the result of
        /// DoTrySelectAnotherDiffAfterAction.
        /// </summary>
        internal  bool DoIgnoreSelectedDiffs(ITaskPaneBase workPane)
        {
            ITaskPaneBase oppositePane = null;
            AppRange workAppRange = null;
            AppRange oppositeAppRange = null;
            BuildAppRanges(workPane.ID, ref oppositePane, ref workAppRange, ref oppositeAppRange);
            this.EnsureOppositeWorksheetVisible(oppositeAppRange, oppositePane, workPane.ExcelWindow);

            RunMethodArgs args = null;

            // Same setup as delete, except that DisplayAlerts is left unchanged.
            UndoRedoList.ClearRedo();
            UndoRedoBlock block = UndoRedoList.StartBlock(workPane, oppositePane, workAppRange, oppositeAppRange);
            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
            DisableScrollManager();

            try
            {
                if (CheckCountBeforeOperation(workAppRange, MakeDiffs.CellDiffStatus.Deleted | MakeDiffs.CellDiffStatus.Added | MakeDiffs.CellDiffStatus.Mask | MakeDiffs.CellDiffStatus.DeletedLow | MakeDiffs.CellDiffStatus.AddedLow, ref args))
                    return true;

                foreach (AreaPos area in workAppRange.Areas)
                {
                    // Rows are walked top to bottom. Ignoring deletes nothing, so row indexes stay
                    // fixed and the areas are not sorted.
                    for (int r = area.top; r <= area.bottom; r++)
                    {
                        if (args != null)
                        {
                            if (args.Cancel)
                                break;
                            args.Position++;
                        }

                        // Rows out of range and rows already Unchanged are skipped, so only real
                        // differences are counted and recorded.
                        if (r < 0 || r >= workAppRange.CellsStatus.Rows || workAppRange.CellsStatus[r] == MakeDiffs.CellDiffStatus.Unchanged)
                            continue;

                        if (r > 0 && (r % 5) == 0)
                        {
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        }

                        // Row-level difference: Deleted, or changed without an Added or Deleted
                        // flag. Unchanged rows never reach this point because of the skip above.
                        if (((workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Deleted) > 0) ||
                            ((workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Added) == 0 && (workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Deleted) == 0))
                        {
                            Range rng1 = workAppRange.GetExcelRange(r);
                            if (rng1 != null)
                            {
                                try
                                {
                                    // Whole-cell marks are removed across every column of the
                                    // grid, not just the selected columns. The old style of each
                                    // cell is passed so it can be restored.
                                    if (!Options.MarkRowsWithStatusColumnOnly)
                                    {
                                        List<MakeDiffs.OldStyleData> oldStyleData = new List<MakeDiffs.OldStyleData>();
                                        for (int c = 0; c < workAppRange.CellsStatus.Columns; c++)
                                            oldStyleData.Add(workAppRange.CellsStatus.GetOldStyle(r, c));
                                        RangeUtils.CheckAndRemoveMarks(rng1, workAppRange.GetColorForCellsStatus(r), Options.MarkMode, oldStyleData);
                                    }
                                    // The mark in the status column is removed separately when
                                    // that column is enabled.
                                    if (Options.AddStatusColumn)
                                    {
                                        RangeUtils.CheckAndRemoveMarkInStatusColumn(rng1, workAppRange.GetColorForCellsStatus(r), Options.MarkMode);
                                    }
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(rng1);
                                }
                            }

                            // The undo entry is added before the row status is reset, so it is
                            // created while the row still has its old status.
                            block.AddUndoEntry(new UndoRedoIgnoreRow(workPane, workAppRange, r));
                            workAppRange.CellsStatus[r] = MakeDiffs.CellDiffStatus.Unchanged;                           
                        }
                        else if (((workAppRange.CellsStatus[r] & MakeDiffs.CellDiffStatus.Added) > 0))
                        {
                            // When the row has no counterpart on the opposite sheet (r2 < 0), its
                            // cells are left untouched.
                            int r2 = workAppRange.CellsStatus.GetRowCrossReference(r);
                            if (r2 >= 0)
                            {
                                for (int c = area.left; c <= area.right; c++)
                                {
                                    if ((workAppRange.CellsStatus[r, c] & MakeDiffs.CellDiffStatus.Added) > 0)
                                    {
                                        // A negative c2 is not an error here. The work cell is
                                        // still ignored, and only the opposite cell is skipped.
                                        int c2 = oppositeAppRange.FindIndexBySequenceNumber(workAppRange, r, c, MakeDiffs.CellDiffStatus.AddedLow, r2);

                                        if (!Options.MarkRowsWithStatusColumnOnly)
                                        {
                                            Range oneRng = workAppRange.GetExcelRange(r, c);
                                            if (oneRng != null)
                                            {
                                                try
                                                {
                                                    RangeUtils.CheckAndRemoveMarks(oneRng, Options.Color3, Options.MarkMode, workAppRange.CellsStatus.GetOldStyle(r, c));
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(oneRng);
                                                }
                                            }

                                            // The opposite cell's marks are removed only when a
                                            // partner column was found.
                                            if (c2 >= 0)
                                            {
                                                Range oneRng1 = oppositeAppRange.GetExcelRange(r2, c2);
                                                if (oneRng1 != null)
                                                {
                                                    try
                                                    {
                                                        RangeUtils.CheckAndRemoveMarks(oneRng1, Options.Color3, Options.MarkMode, oppositeAppRange.CellsStatus.GetOldStyle(r2, c2));
                                                    }
                                                    finally
                                                    {
                                                        Marshal.ReleaseComObject(oneRng1);
                                                    }
                                                }
                                            }
                                        }

                                        // Each ignored cell gets its own undo entry, which holds
                                        // both sides, including a possibly negative c2.
                                        block.AddUndoEntry(new UndoRedoIgnoreDiff(workPane, workAppRange, r, c, oppositePane,
                                            oppositeAppRange, r2, c2));

                                        workAppRange.CellsStatus[r , c ] = MakeDiffs.CellDiffStatus.Unchanged;
                                        if (c2 >= 0)
                                            oppositeAppRange.CellsStatus[r2, c2] = MakeDiffs.CellDiffStatus.Unchanged;
                                    }
                                }

                                // Runs after every column in the area is processed, so both status
                                // columns reflect the row's final state.
                                workAppRange.CleanStatusColumn(r);
                                oppositeAppRange.CleanStatusColumn(r2);
                            }
                        }
                    }

                    if (args != null && args.Cancel)
                        break;
                }

                
            }
            finally
            {
                if (args != null)
                {
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                }

                // As with delete, an empty block is dropped so a no-op run adds no undo step.
                if (block != null && block.Count > 0)
                {
                    UndoRedoList.CommitBlock(block);
                }

                AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;

                EnableScrollManager();
            }

            return DoTrySelectAnotherDiffAfterAction(workPane, oppositePane, workAppRange, oppositeAppRange);
        }
       
        /// <summary>
        /// Pane "1" works on AppCurrentRange1 against AppCurrentRange2. Any other ID is treated as
        /// pane "2" with the ranges swapped. The opposite pane is the visible instance with the
        /// other ID, or null when there is none.
        /// </summary>
        private void BuildAppRanges(string workPaneID, ref ITaskPaneBase oppositePane, ref AppRange workAppRange, ref AppRange oppositeAppRange)
        {
            if (workPaneID == "1")
            {
                // Only a visible instance with ID "2" is accepted as the opposite pane.
                oppositePane = FindTaskPaneInstance(TaskPaneItem2, delegate(ITaskPaneBase x)
                {
                    return x.Visible && (x.ID == "2");
                });

                workAppRange = this.AppCurrentRange1;
                oppositeAppRange = this.AppCurrentRange2;
            }
            else
            {
                oppositePane = FindTaskPaneInstance(TaskPaneItem1, delegate(ITaskPaneBase x)
                {
                    return x.Visible && (x.ID == "1");
                });

                workAppRange = this.AppCurrentRange2;
                oppositeAppRange = this.AppCurrentRange1;
            }
        }

        /// <summary>
        /// Undoes the last committed block on UndoRedoList and returns whether it succeeded. Both
        /// panes' controls are refreshed afterwards. When undo fails, focus moves to the opposite
        /// pane's window.
        /// </summary>
        internal bool DoUndo(ITaskPaneBase workPane)
        {
            bool result = false;
            RunMethodArgs args = null;

            ITaskPaneBase oppositePane = null;
            AppRange workAppRange = null;
            AppRange oppositeAppRange = null;
            BuildAppRanges(workPane.ID, ref oppositePane, ref workAppRange, ref oppositeAppRange);
            EnsureOppositeWorksheetVisible(oppositeAppRange, oppositePane, workPane.ExcelWindow);

            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
            try
            {
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = false;
            }
            catch { }
            try
            {
                // The progress dialog that may be set up here is closed in the finally by posting
                // the progress-form command when args is non-null.
                CheckCountBeforeOperation(UndoRedoList, ref args, true);
                result = UndoRedoList.Undo(workPane, args);
                // The work pane is refreshed with its current Status without recomputing it, while
                // the opposite range's status is recomputed from its grid.
                workPane.InnerControl.EnableDisableControls(workPane, workAppRange.Status, workAppRange, true);
                
                if (oppositePane != null)
                {
                    oppositeAppRange.Status = oppositeAppRange.CalcActualStatus();
                    oppositePane.InnerControl.EnableDisableControls(oppositePane, oppositeAppRange.Status, oppositeAppRange, true);
                }
            }
            finally
            {
                if (args != null)
                {
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                }

                AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = true;
 
            }

            
            
            // Runs after Excel events are turned back on. The engine's window-activation handler
            // is also called directly with the opposite window.
            if (!result && (oppositePane != null)) //in case undo is not possible activate the opposite window
            {
                oppositePane.ExcelWindow.Activate();
                ExcelEvents_WindowActivate(this, null, oppositePane.ExcelWindow);
            }

            return result;
        }

        /// <summary>
        /// Mirror of DoUndo for the redo history. It passes false to CheckCountBeforeOperation
        /// where DoUndo passes true.
        /// </summary>
        internal bool DoRedo(ITaskPaneBase workPane)
        {
            bool result = false;
            RunMethodArgs args = null;

            ITaskPaneBase oppositePane = null;
            AppRange workAppRange = null;
            AppRange oppositeAppRange = null;
            BuildAppRanges(workPane.ID, ref oppositePane, ref workAppRange, ref oppositeAppRange);
            EnsureOppositeWorksheetVisible(oppositeAppRange, oppositePane, workPane.ExcelWindow);

            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
            try
            {
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = false;
            }
            catch { }
            try
            {
                CheckCountBeforeOperation(UndoRedoList, ref args, false);
                result = UndoRedoList.Redo(workPane, args);
                workPane.InnerControl.EnableDisableControls(workPane, workAppRange.Status, workAppRange, true);
                
                if (oppositePane != null)
                {
                    oppositeAppRange.Status = oppositeAppRange.CalcActualStatus();
                    oppositePane.InnerControl.EnableDisableControls(oppositePane, oppositeAppRange.Status, oppositeAppRange, true);
                }
            }
            finally
            {
                if (args != null)
                {
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
                }

                AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = true;
            }

            if (!result && (oppositePane != null)) //in case redo is not possible activate the opposite window
            {
                oppositePane.ExcelWindow.Activate();
                ExcelEvents_WindowActivate(this, null, oppositePane.ExcelWindow);
            }

            return result;
        }

        
        /// <summary>
        /// Ends the comparison and keeps the edits. Every visible pane of both kinds is hidden, the
        /// backup worksheets are deleted before saving so the saved files do not contain them,
        /// window layouts are saved and restored around the save, and the engine is reset.
        /// </summary>
        internal void DoSaveCloseAndRemainChanges(ITaskPaneBase parentTaskPane, bool isWorkbookClosed = false)
        {
            DisableScrollManager();
            _isWorkbookClosed = isWorkbookClosed;

            // Visible instances of both pane kinds are hidden before any workbook is changed.
            DoForAllTaskPaneInstances(TaskPaneItem1, delegate(ITaskPaneBase item)
            {
                if (item.Visible)
                    item.Visible = false;
            });
            DoForAllTaskPaneInstances(TaskPaneItem2, delegate(ITaskPaneBase item)
            {
                if (item.Visible)
                    item.Visible = false;
            });
            // Cleared after hiding the panes.
            this.CanShowTaskpanes = false;

            // The layout is recorded here and restored by RestoreWindowsLayouts after the saves.
            SaveWindowsLayout(this.IsTheSameBook);
            Microsoft.Office.Interop.Excel._Worksheet wsBelongsToTaskPane = null;
            // The worksheet of the pane that started the exit is passed to UnprotectWorksheets.
            // With no parent pane, null is passed.
            if (parentTaskPane != null)
            {
                if (parentTaskPane.ID == "1")
                    wsBelongsToTaskPane = this._worksheet1;
                else
                    wsBelongsToTaskPane = this._worksheet2;
            }
            UnprotectWorksheets(wsBelongsToTaskPane);
            UndoRedoList.DeleteBackupWorksheets(AddinManager.GetInstance().ExcelApp, IsTheSameBook);
            // The null-conditional calls skip a workbook that is not set. When both sheets are in
            // one book, it is saved only once.
            _workbook1?.Save();
            if (!IsTheSameBook)
                _workbook2?.Save();
            RestoreWindowsLayouts();

            Reset();
        }
        /// <summary>
        /// Ends the comparison and discards the edits. The rollback runs on a progress dialog
        /// thread, using the OneDrive variant when either workbook is flagged as OneDrive.
        /// parentTaskPane is passed through to the rollback method.
        /// </summary>
        internal void DoSaveCloseAndRollbackChanges(ITaskPaneBase parentTaskPane, bool isWorkbookClosed = false)
        {
            DisableScrollManager();
            _isWorkbookClosed = isWorkbookClosed;

            if (this.WorkbookInfo1.isOneDrive || this.WorkbookInfo2.isOneDrive)
                FormProgress.DialogExecuteThread(RunRollbackChangesOneDrive, parentTaskPane, Localization.strings.ProductNameShort, Localization.ui.progressTextSaving, Localization.ui.progressTextCancelling, null, ProgressBarStyle.Marquee, false);
            else
                FormProgress.DialogExecuteThread(RunRollbackChanges, parentTaskPane, Localization.strings.ProductNameShort, Localization.ui.progressTextSaving, Localization.ui.progressTextCancelling, null, ProgressBarStyle.Marquee, false);
        }
        /// <summary>
        /// Restores the workbooks from their backup files, but only once a backup has completed;
        /// otherwise nothing happens. Every backup path that is needed must exist before any
        /// restore starts.
        /// </summary>
        internal void DoRestoreFromBackup(ITaskPaneBase parentTaskPane, bool isWorkbookClosed = false)
        {
            if (_backupCompleted)
            {
                // The closed-workbook flag is set before the file checks, so it stays set even
                // when a missing file ends the call.
                _isWorkbookClosed = isWorkbookClosed;
                if (!File.Exists(_workbook1BackupPath))
                {
                    Messages.ShowError(AddinImages.compare_worksheets_all_16_64, "Error: " + Environment.NewLine + Localization.messages.msgFileNotFound + " - " + _workbook1BackupPath, Localization.strings.ProductNameShort);
                    return;
                }
                // The second backup is required only when the sheets come from two different
                // workbooks.
                if (!IsTheSameBook)
                {
                    if (!File.Exists(_workbook2BackupPath))
                    {
                        Messages.ShowError(AddinImages.compare_worksheets_all_16_64, "Error: " + Environment.NewLine + Localization.messages.msgFileNotFound + " - " + _workbook2BackupPath, Localization.strings.ProductNameShort);
                        return;
                    }
                }

                // The scroll manager is turned off only after both file checks pass. Unlike
                // rollback, the restore method receives null instead of the pane.
                DisableScrollManager();
                if (this.WorkbookInfo1.isOneDrive || this.WorkbookInfo2.isOneDrive)
                    FormProgress.DialogExecuteThread(RunRestoreFromBackupOneDrive, null, Localization.strings.ProductNameShort, Localization.ui.progressTextRestoring, Localization.ui.progressTextCancelling, null, ProgressBarStyle.Marquee, false);
                else
                    FormProgress.DialogExecuteThread(RunRestoreFromBackup, null, Localization.strings.ProductNameShort, Localization.ui.progressTextRestoring, Localization.ui.progressTextCancelling, null, ProgressBarStyle.Marquee, false);
            }
        }
        /// <summary>
        /// Shows the about form. When the product is both registered and activated afterwards, the
        /// trial buttons are hidden. The thread info object is disposed when the block exits.
        /// </summary>
        internal void DoTrialAbout(ITaskPaneBase parentTaskPane)
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                // An Abort result ends the call without checking registration.
                if (threadInfo.ShowAboutForm(false) == DialogResult.Abort) return;
                if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion)
                    HideTrialButtons(parentTaskPane);
            }
        }

        /// <summary>
        /// Hides the trial controls on both compare panes. Nothing happens unless the engine is
        /// active.
        /// </summary>
        internal void HideTrialButtons(ITaskPaneBase parentTaskPane)
        {
            if (!this.IsActive)
                return;

            // With no pane given, the visible pane "1" is used, then the visible pane "2". If
            // neither is visible, nothing is hidden.
            if (parentTaskPane == null)
            {
                parentTaskPane = FindTaskPaneInstance(TaskPaneItem1, delegate(ITaskPaneBase x)
                {
                    return x.Visible && (x.ID == "1");
                });
                if (parentTaskPane == null)
                {
                    parentTaskPane = FindTaskPaneInstance(TaskPaneItem2, delegate(ITaskPaneBase x)
                    {
                        return x.Visible && (x.ID == "2");
                    });
                }
            }
            // The chosen pane is updated first, then the visible pane with the other ID, if there
            // is one.
            if (parentTaskPane != null)
            {
                parentTaskPane.InnerControl.HideTrial();
                if (parentTaskPane.ID == "1")
                {
                    ITaskPaneBase pane2 = FindTaskPaneInstance(TaskPaneItem2, delegate(ITaskPaneBase x)
                    {
                        return x.Visible && (x.ID == "2");
                    });
                    if (pane2 != null)
                        pane2.InnerControl.HideTrial();
                }
                else
                {
                    ITaskPaneBase pane1 = FindTaskPaneInstance(TaskPaneItem1, delegate(ITaskPaneBase x)
                    {
                        return x.Visible && (x.ID == "1");
                    });
                    if (pane1 != null)
                        pane1.InnerControl.HideTrial();
                }
            }
        }
        
        /// <summary>
        /// Leaves the comparison. Status columns are deleted when enabled, sheets are unprotected,
        /// backup worksheets are removed, extra windows are closed for a single book, the workbooks
        /// are saved, window layouts are restored, and the engine is reset. Excel events stay off
        /// throughout and are switched back on in the finally, even if a step throws.
        /// </summary>
        internal void DoExit(ITaskPaneBase parentTaskPane)
        {
            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
            try
            {
                DisableScrollManager();

                // With the status-column option on, the entire column A of each compared worksheet
                // is deleted. Each COM range is released in its own finally.
                if (this.Options.AddStatusColumn)
                {
                    Range wsRange = _worksheet1.get_Range("A1", System.Reflection.Missing.Value);
                    if (wsRange != null)
                    {
                        try
                        {
                            Range entireColumn = wsRange.EntireColumn;
                            if (entireColumn != null)
                            {
                                try
                                {
                                    entireColumn.Delete(System.Reflection.Missing.Value);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(entireColumn);
                                }
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(wsRange);
                        }
                    }
                    // The second worksheet gets the same deletion. When both worksheets are in one
                    // book, each sheet still loses its own column A.
                    wsRange = _worksheet2.get_Range("A1", System.Reflection.Missing.Value);
                    if (wsRange != null)
                    {
                        try
                        {
                            Range entireColumn = wsRange.EntireColumn;
                            if (entireColumn != null)
                            {
                                try
                                {
                                    entireColumn.Delete(System.Reflection.Missing.Value);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(entireColumn);
                                }
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(wsRange);
                        }
                    }
                }

                // The worksheet of the pane that started the exit is passed when there is a pane;
                // otherwise null is passed.
                if (parentTaskPane != null)
                    UnprotectWorksheets((parentTaskPane.ID == "1") ? _worksheet1 : _worksheet2);
                else
                    UnprotectWorksheets(null);

                UndoRedoList.DeleteBackupWorksheets(AddinManager.GetInstance().ExcelApp, IsTheSameBook);
                // When both sheets share one workbook, other windows of that workbook are closed
                // before saving.
                if (IsTheSameBook)
                    WindowUtils.CloseOtherWindows(_workbook1);

                // Backup worksheets were deleted before this point, so they are not saved. The
                // second workbook is saved only when it is a different book.
                _workbook1?.Save();
                if (!IsTheSameBook)
                    _workbook2?.Save();

                RestoreWindowsLayouts();

                Reset();
            }
            finally
            {
                AddinManager.GetInstance().ExcelApp.EnableEvents = true;
            }

        }
    }
}
