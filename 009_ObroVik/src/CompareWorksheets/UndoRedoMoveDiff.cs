/*
 * Records one cell-level move between two compared ranges so it can be undone and redone. The
 * constructor stores each cell's diff status and copies the second cell's current contents into a
 * backup worksheet, chosen by the second pane's ID. Undo copies that backup back and restores both
 * statuses and marks. Redo clears the marks and zeroes both statuses, then runs the
 * caller-supplied action on the two cells, clearing the bottom border of the row above each cell
 * before the action and putting it back afterwards. SetExcelRegion then selects both cells in
 * their panes while screen updating, interaction and events are switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ixnenex.Common.Win;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    /// <summary>
    /// Command object for one diff move, left to right is always Master to Detail.
    /// </summary>
    class UndoRedoMoveDiff : UndoRedoBase
    {
        /// <summary>
        /// Column of the first cell; its row comes from the base class as Row1.
        /// </summary>
        int _column1;
        /// <summary>
        /// Status of the first cell, read at construction and written back by Undo.
        /// </summary>
        MakeDiffs.CellDiffStatus _diffStatus1;
        int _column2;
        /// <summary>
        /// Status of the second cell, read at construction and written back by Undo.
        /// </summary>
        MakeDiffs.CellDiffStatus _diffStatus2;
        /// <summary>
        /// Caller-supplied action that Redo runs with the first cell's range, then the second's;
        /// Redo skips it when null.
        /// </summary>
        Action<Microsoft.Office.Interop.Excel.Range, Microsoft.Office.Interop.Excel.Range> _redoAction;

        /// <summary>
        /// Ctor, need both WorkbookItems, both cells, the formulae and values, and the status of the diff.
        /// </summary>
        public UndoRedoMoveDiff(ITaskPaneBase pane1, AppRange appRange1, int row1, int column1, Excel.Range range1,
            ITaskPaneBase pane2, AppRange appRange2, int row2, int column2, Excel.Range range2, Action<Microsoft.Office.Interop.Excel.Range, Microsoft.Office.Interop.Excel.Range> redoAction)
            : base(pane1, appRange1, row1, pane2, appRange2, row2)
        {
            _column1 = column1;
            // Read before any Redo runs, so these hold the statuses from before the move, which
            // Undo restores.
            _diffStatus1 = AppRange1.CellsStatus[row1, column1];
            _column2 = column2;
            _diffStatus2 = AppRange2.CellsStatus[row2, column2];
            _redoAction = redoAction;

            // Store future column values for redo
            Excel.Range backupRange;

            // The backup sheet is chosen by the second pane's ID: ID "2" uses BackupWorkSheet2 and
            // any other ID uses BackupWorkSheet1. Undo repeats the same choice, so the two must
            // stay in step.
            if (Pane2.ID == "2")
            {
                backupRange = this.GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange2, Row2, _column2);
            }
            else
            {
                backupRange = this.GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange2, Row2, _column2);
            }

            // When no backup range is returned nothing is copied, and Undo then leaves the second
            // cell's contents as they are.
            if (backupRange != null)
            {
                // The second cell's contents at construction are what Undo later copies back from
                // this backup range.
                range2.Copy(backupRange);
                Marshal.ReleaseComObject(backupRange);
            }
        }

        /// <summary>
        /// Tells the undo list that this command is a single-cell move rather than a row move.
        /// </summary>
        internal override UndoRedoType Type { get { return UndoRedoType.MoveDiff; } }

        /// <summary>
        /// Copy back existing diff formula and value, redisplay the status.
        /// </summary>
        internal override void Undo()
        {
            // For the first cell, Undo restores only the status and the marks.
            Excel.Range range1 = AppRange1.GetExcelRange(Row1, _column1);
            if (null != range1)
            {
                try
                {
                    AppRange1.CellsStatus[Row1, _column1] = _diffStatus1;
                    // The range-level Status also takes the cell's restored status.
                    AppRange1.Status = _diffStatus1;
                    // Cell marks are skipped when the options mark rows through the status column
                    // only; the status column mark is handled separately below.
                    if (!AppRange1.Options.MarkRowsWithStatusColumnOnly)
                    {
                        RangeUtils.AddMarks(range1, AppRange1.GetColorForCellsStatus(Row1, _column1), AppRange1.Options.MarkMode, AppRange1, Row1, _column1);
                    }

                    // update the status column
                    if (AppRange1.Options.AddStatusColumn)
                    {
                        RangeUtils.AddMarkToStatusColumn(range1,
                            AppRange1.GetColorForCellsStatus(Row1, _column1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                    }
                }
                finally
                {
                    // The COM range is released in finally, so a mark call that throws does not
                    // leave the reference held.
                    Marshal.ReleaseComObject(range1);
                }
            }

            // The second cell is handled even when no range could be obtained for the first cell.
            Excel.Range range2 = AppRange2.GetExcelRange(Row2, _column2);
            if (null != range2)
            {
                try
                {
                    Excel.Range backupRange;

                    // Same pane-ID choice of backup sheet as in the constructor, so the copy made
                    // there is found again.
                    if (Pane2.ID == "2")
                    {
                        backupRange = this.GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange2, Row2, _column2);
                    }
                    else
                    {
                        backupRange = this.GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange2, Row2, _column2);
                    }

                    if (backupRange != null)
                    {
                        // Copying the backup over the second cell puts back the contents it had
                        // when this command was built.
                        backupRange.Copy(range2);
                        Marshal.ReleaseComObject(backupRange);
                    }

                    AppRange2.CellsStatus[Row2, _column2] = _diffStatus2;
                    AppRange2.Status = _diffStatus2;
                    if (!AppRange2.Options.MarkRowsWithStatusColumnOnly)
                    {
                        RangeUtils.AddMarks(range2, AppRange2.GetColorForCellsStatus(Row2, _column2), AppRange2.Options.MarkMode, AppRange2, Row2, _column2);
                    }

                    // update the status column
                    if (AppRange2.Options.AddStatusColumn)
                    {
                        RangeUtils.AddMarkToStatusColumn(range2,
                            AppRange2.GetColorForCellsStatus(Row2, _column2), AppRange2.Options.MarkMode, AppRange2.Options.AddStatusLabel);
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(range2);
                }
            }
        }

        /// <summary>
        /// Remove the diff, redisplay the status, copy in the diff formula and value, insert a mark.
        /// </summary>
        internal override void Redo()
        {
            // If no range can be obtained for the first cell, Redo does nothing, because the
            // second cell is processed only inside this block.
            Excel.Range range1 = AppRange1.GetExcelRange(Row1, _column1);
            if (null != range1)
            {
                try
                {
                    bool isRowHasBottomBorder = false;
                    List<ExcelBorderInfo> rowBottomBorderInfo = new List<ExcelBorderInfo>();
                    // Row 0 has no row above it, so the border step is skipped there.
                    if (Row1 > 0)
                    {
                        // The bottom border of the row above is stored and cleared. It is put back
                        // after the redo action, and only if ClearBordersStoreInfo reported a
                        // border.
                        Excel.Range rangePreviousRow = AppRange1.GetExcelRange(Row1 - 1, _column1);
                        if (null != rangePreviousRow)
                        {
                            try
                            {
                                // explicitly remove the top border of the next row so that it is not copied to the moved row
                                isRowHasBottomBorder = RangeUtils.ClearBordersStoreInfo(rangePreviousRow, Excel.XlBordersIndex.xlEdgeBottom, ref rowBottomBorderInfo);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(rangePreviousRow);
                            }
                        }
                    }

                    bool isRowHasBottomBorder2 = false;
                    List<ExcelBorderInfo> rowBottomBorderInfo2 = new List<ExcelBorderInfo>();
                    //  If the rangeRow2 has different top and bottom, top and bottom should be are set manually.
                    if (Row2 > 0)
                    {
                        // Same border step for the cell above the second cell.
                        Excel.Range rangePreviousRow2 = AppRange2.GetExcelRange(Row2 - 1, _column2);
                        if (null != rangePreviousRow2)
                        {
                            try
                            {
                                // explicitly remove the top border of the next row so that it is not copied to the moved row
                                isRowHasBottomBorder2 = RangeUtils.ClearBordersStoreInfo(rangePreviousRow2, Excel.XlBordersIndex.xlEdgeBottom, ref rowBottomBorderInfo2);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(rangePreviousRow2);
                            }
                        }
                    }

                    // clear out diff marks, update the status
                    StatusColor statusColor1 = AppRange1.GetColorForCellsStatus(Row1);
                    // The color was taken before the status is zeroed, so mark removal uses the
                    // color of the status from before this move.
                    if (!AppRange1.Options.MarkRowsWithStatusColumnOnly)
                    {
                        RangeUtils.CheckAndRemoveMarks(range1, statusColor1, AppRange1.Options.MarkMode, AppRange1.CellsStatus.GetOldStyle(Row1, _column1));
                    }
                    // Zero means the cell has no diff; the range Status is set to Unchanged to
                    // match.
                    AppRange1.CellsStatus[Row1, _column1] = (MakeDiffs.CellDiffStatus)0;
                    AppRange1.Status = MakeDiffs.CellDiffStatus.Unchanged;

                    if (AppRange1.Options.AddStatusColumn)
                    {
                        // The status column mark is removed only when the row-level status, read
                        // as a byte, is zero after this cell was cleared; a nonzero row status
                        // keeps the mark.
                        if ((byte)AppRange1.CellsStatus[Row1] == 0)
                        {
                            RangeUtils.CheckAndRemoveMarkInStatusColumn(range1,
                                statusColor1, AppRange1.Options.MarkMode);
                        }
                    }

                    // The second cell is reached only when a range exists for the first cell,
                    // since this block runs inside the first cell's try.
                    Excel.Range range2 = AppRange2.GetExcelRange(Row2, _column2);
                    if (null != range2)
                    {
                        try
                        {
                            // clear Diff marks, update the status
                            StatusColor statusColor2 = AppRange2.GetColorForCellsStatus(Row2);
                            if (!AppRange2.Options.MarkRowsWithStatusColumnOnly)
                            {
                                RangeUtils.CheckAndRemoveMarks(range2, statusColor2, AppRange2.Options.MarkMode, AppRange2.CellsStatus.GetOldStyle(Row2, _column2));
                            }
                            // When the books differ or the first pane's ID is "2", the second
                            // pane's window is active while the action runs and the first pane's
                            // window is activated afterwards. In the same book with any other ID,
                            // the active window is left as it is.
                            if (!IsTheSameBook || Pane1.ID == "2")
                            {
                                Pane2.ExcelWindow.Activate();
                            }

                            // The action receives the first cell, then the second; what it copies
                            // is decided by the caller.
                            _redoAction?.Invoke(range1, range2);

                            if (!IsTheSameBook || Pane1.ID == "2")
                            {
                                Pane1.ExcelWindow.Activate();
                            }

                            // Zeroed after the action, so the second cell also ends with no diff
                            // status.
                            AppRange2.CellsStatus[Row2, _column2] = (MakeDiffs.CellDiffStatus)0;
                            AppRange2.Status = MakeDiffs.CellDiffStatus.Unchanged;

                            // put back the normal row's top border
                            if (isRowHasBottomBorder)
                            {
                                // Puts the stored bottom border back on the row above the first
                                // cell now that the action has run.
                                Excel.Range rangePreviousRow = AppRange1.GetExcelRange(Row1 - 1, _column1);
                                if (null != rangePreviousRow)
                                {
                                    try
                                    {
                                        RangeUtils.ReturnBordersFromInfo(rangePreviousRow, Excel.XlBordersIndex.xlEdgeBottom, rowBottomBorderInfo);
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(rangePreviousRow);
                                    }
                                }
                            }

                            // Same border restore for the row above the second cell.
                            if (isRowHasBottomBorder2)
                            {
                                Excel.Range rangePreviousRow = AppRange2.GetExcelRange(Row2 - 1, _column2);
                                if (null != rangePreviousRow)
                                {
                                    try
                                    {
                                        RangeUtils.ReturnBordersFromInfo(rangePreviousRow, Excel.XlBordersIndex.xlEdgeBottom, rowBottomBorderInfo2);
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(rangePreviousRow);
                                    }
                                }
                            }

                            if (AppRange2.Options.AddStatusColumn)
                            {
                                // As for the first cell, the status column mark is removed only
                                // when the whole row's status is zero.
                                if ((byte)AppRange2.CellsStatus[Row2] == 0)
                                {
                                    RangeUtils.CheckAndRemoveMarkInStatusColumn(range2,
                                        statusColor2, AppRange2.Options.MarkMode);
                                }
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(range2);
                        }
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(range1);
                }
            }
        }

        /// <summary>
        /// Select the transferred results
        /// </summary>
        internal override void SetExcelRegion(ITaskPaneBase activePane, bool collapseToFirstCell = false)
        {
            // Nothing is selected unless the first range's options ask for auto-selection; the
            // second range's option is not checked.
            if (AppRange1.Options.AutoSelectDiff)
            {
                // Screen updating, interaction and events are switched off while windows are
                // activated and cells selected. They are switched back on in finally, even if
                // something throws.
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                AddinManager.GetInstance().ExcelApp.Interactive = false;
                AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                try
                {
                    // Areas is reset and its first area shrunk to the single moved cell; for
                    // example Row1 = 4 and _column1 = 2 give top = bottom = 4 and left = right =
                    // 2.
                    AppRange1.ResetAreas();
                    AppRange1.Areas[0].top = AppRange1.Areas[0].bottom = Row1;
                    AppRange1.Areas[0].left = AppRange1.Areas[0].right = _column1;
                    Excel.Range selectRange = AppRange1.GetExcelRange(Row1, _column1);
                    if (null != selectRange)
                    {
                        try
                        {
                            // Controls are updated for the pane's current status before its window
                            // is activated and the cell selected. Any failure here is swallowed,
                            // so the second pane is still handled.
                            Pane1.InnerControl.EnableDisableControls(Pane1, AppRange1.Status, AppRange1, true);
                            Pane1.ExcelWindow.Activate();
                            selectRange.Select();
                        }
                        catch { }
                        finally
                        {
                            Marshal.ReleaseComObject(selectRange);
                        }
                    }

                    // Same single-cell area and selection for the second pane.
                    AppRange2.ResetAreas();
                    AppRange2.Areas[0].top = AppRange2.Areas[0].bottom = Row2;
                    AppRange2.Areas[0].left = AppRange2.Areas[0].right = _column2;
                    Excel.Range selectRange2 = AppRange2.GetExcelRange(Row2, _column2);
                    if (null != selectRange2)
                    {
                        try
                        {
                            Pane2.InnerControl.EnableDisableControls(Pane2, AppRange2.Status, AppRange2, true);
                            Pane2.ExcelWindow.Activate();
                            selectRange2.Select();
                        }
                        catch { }
                        finally
                        {
                            Marshal.ReleaseComObject(selectRange2);
                        }
                    }
                }
                finally
                {
                    AddinManager.GetInstance().ExcelApp.Interactive = true;
                    AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                    AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                    // Also sets the add-in manager's ExcelEvents to enabled.
                    AddinManager.GetInstance().ExcelEvents.Enabled = true;
                }
            }
        }
    }
}
