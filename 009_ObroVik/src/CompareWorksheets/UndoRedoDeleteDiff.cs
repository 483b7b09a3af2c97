/*
 * Makes one cell-level diff deletion undoable in both compared ranges at once. The constructor
 * reads each side's cell status and copies the cell's current content into a backup worksheet at
 * the matching position. Redo clears both cells and marks them unchanged. Undo pastes the backups
 * back, restores the saved statuses and redraws status-column marks. Each side picks its backup
 * sheet by pane ID, so the constructor and Undo must make the same choice to reach the same copy.
 * SetExcelRegion selects the two affected cells when the AutoSelectDiff option is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    internal class UndoRedoDeleteDiff : UndoRedoBase
    {
        /// <summary>
        /// Column of the affected cell on side 1, used as an index into AppRange1's grid; -1 until
        /// the constructor sets it.
        /// </summary>
        private int _column1 = -1;
        /// <summary>
        /// Cell status on side 1 before the deletion; Undo writes it back to both the grid cell and
        /// the range status.
        /// </summary>
        private MakeDiffs.CellDiffStatus _diffStatus1;
        /// <summary>
        /// Same pair for side 2, indexing AppRange2's grid.
        /// </summary>
        private int _column2 = -1;
        private MakeDiffs.CellDiffStatus _diffStatus2;

        /// <summary>
        /// Must run while range1 and range2 still hold the diff, because their content and statuses
        /// are captured here and later replayed by Undo.
        /// </summary>
        public UndoRedoDeleteDiff(ITaskPaneBase pane1, AppRange appRange1, int row1, int column1, Excel.Range range1, ITaskPaneBase pane2, AppRange appRange2, int row2, int column2, Excel.Range range2)
            : base(pane1, appRange1, row1, pane2, appRange2, row2)
        {
            _column1 = column1;
            _diffStatus1 = AppRange1.CellsStatus[Row1, column1];

            Excel.Range r = null;
            // A pane with ID "1" backs up into BackupWorkSheet1 and any other ID into
            // BackupWorkSheet2, so the backup sheet follows the pane's ID, not whether it was
            // passed as pane1 or pane2.
            if (Pane1.ID == "1")
                r = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange1, Row1, column1);
            else
                r = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange1, Row1, column1);
            if (r != null)
            {
                // Copy with a destination copies values and formatting into the backup cell, which
                // is all Undo needs to paste back; only the COM wrapper is released afterwards.
                range1.Copy(r);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(r);
            }

            _column2 = column2;
            _diffStatus2 = AppRange2.CellsStatus[Row2, column2];

            r = null;
            // Side 2 mirrors the choice: ID "2" maps to BackupWorkSheet2 and any other ID to
            // BackupWorkSheet1.
            if (Pane2.ID == "2")
                r = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange2, Row2, column2);
            else
                r = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange2, Row2, column2);
            if (r != null)
            {
                range2.Copy(r);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(r);
            }
        }

        internal override UndoRedoType Type
        {
            get { return UndoRedoType.DeleteDiff; }
        }

        /// <summary>
        /// Each side is restored independently; if one side's cell range can't be obtained, that
        /// side is skipped and the other is still restored.
        /// </summary>
        internal override void Undo()
        {
            Excel.Range rng1 = AppRange1.GetExcelRange(Row1, _column1);
            if (rng1 != null)
            {
                // The status is restored before the paste and before the status-column mark, so
                // GetColorForCellsStatus below returns the colour of the original diff.
                AppRange1.CellsStatus[Row1, _column1] = _diffStatus1;
                AppRange1.Status = _diffStatus1;
                Excel.Range backupRange = null;
                if (Pane1.ID == "1")
                    backupRange = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange1, Row1, _column1);
                else
                    backupRange = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange1, Row1, _column1);
                if (backupRange != null)
                {
                    List<ExcelBorderInfo> bordersInfo = new List<ExcelBorderInfo>();
                    bool bReturnBorders = false;
                    // Row 0 has no row above it inside the range, so there is no neighbouring
                    // border to protect.
                    if (Row1 > 0)
                    {
                        Excel.Range rBorders = AppRange1.GetExcelRange(Row1 - 1, _column1);
                        if (rBorders != null)
                        {
                            // The pasted cell's top edge is the same edge as the bottom border of
                            // the cell above, so the paste can overwrite a bottom-border mark
                            // there; that border is stored first and reapplied after the copy when
                            // ClearBordersStoreInfo reports something to keep.
                            bReturnBorders = RangeUtils.ClearBordersStoreInfo(rBorders, Excel.XlBordersIndex.xlEdgeBottom, ref bordersInfo);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rBorders);
                        }
                    }
                    backupRange.Copy(rng1);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(backupRange);
                    if (bReturnBorders)
                    {

                        Excel.Range rBorders = AppRange1.GetExcelRange(Row1 - 1, _column1);
                        if (rBorders != null)
                        {
                            RangeUtils.ReturnBordersFromInfo(rBorders, Excel.XlBordersIndex.xlEdgeBottom, bordersInfo);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rBorders);
                        }
                    }
                }
                // The cell's own formatting came back with the pasted backup, so only the
                // status-column mark still has to be redrawn.
                if (AppRange1.Options.AddStatusColumn)
                {
                    RangeUtils.AddMarkToStatusColumn(rng1, AppRange1.GetColorForCellsStatus(Row1, _column1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rng1);
            }
            // Side 2 repeats the same steps against AppRange2 and its own backup cell.
            Excel.Range rng2 = AppRange2.GetExcelRange(Row2, _column2);
            if (rng2 != null)
            {
                AppRange2.CellsStatus[Row2, _column2] = _diffStatus2;
                AppRange2.Status = _diffStatus2;
                Excel.Range backupRange = null;
                if (Pane2.ID == "2")
                    backupRange = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange2, Row2, _column2);
                else
                    backupRange = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange2, Row2, _column2);
                if (backupRange != null)
                {
                    List<ExcelBorderInfo> bordersInfo = new List<ExcelBorderInfo>();
                    bool bReturnBorders = false;
                    if (Row2 > 0)
                    {
                        Excel.Range rBorders = AppRange2.GetExcelRange(Row2 - 1, _column2);
                        if (rBorders != null)
                        {
                            bReturnBorders = RangeUtils.ClearBordersStoreInfo(rBorders, Excel.XlBordersIndex.xlEdgeBottom, ref bordersInfo);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rBorders);
                        }
                    }

                    backupRange.Copy(rng2);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(backupRange);
                    if (bReturnBorders)
                    {
                        Excel.Range rBorders = AppRange2.GetExcelRange(Row2 - 1, _column2);
                        if (rBorders != null)
                        {
                            RangeUtils.ReturnBordersFromInfo(rBorders, Excel.XlBordersIndex.xlEdgeBottom, bordersInfo);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rBorders);
                        }
                    }

                }
                if (AppRange2.Options.AddStatusColumn)
                {
                    RangeUtils.AddMarkToStatusColumn(rng2, AppRange2.GetColorForCellsStatus(Row2, _column2), AppRange2.Options.MarkMode, AppRange2.Options.AddStatusLabel);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rng2);
            }
        }

        /// <summary>
        /// Clears both cells, sets their grid status to 0 and the range status to Unchanged;
        /// nothing is saved here, because Undo uses the statuses captured in the constructor.
        /// </summary>
        internal override void Redo()
        {
            Excel.Range rng1 = AppRange1.GetExcelRange(Row1, _column1);
            if (rng1 != null)
            {
                RangeUtils.ClearRange(rng1);
                // Bottom-border marks are drawn on the cell itself only when marks are not
                // confined to the status column, so only then are they removed; GetOldStyle is
                // read before the status is reset to 0.
                if (!AppRange1.Options.MarkRowsWithStatusColumnOnly && AppRange1.Options.MarkMode == MarkModes.BottomBorder)
                {
                    RangeUtils.CheckAndRemoveMarks(rng1, AppRange1.Options.Color3, AppRange1.Options.MarkMode, AppRange1.CellsStatus.GetOldStyle(Row1, _column1));
                }
                AppRange1.CellsStatus[Row1, _column1] = 0;
                AppRange1.Status = MakeDiffs.CellDiffStatus.Unchanged;
                // The status-column mark belongs to the whole row, so it is removed only when the
                // row-level status, read through the one-argument indexer, is 0.
                if (AppRange1.Options.AddStatusColumn && AppRange1.CellsStatus[Row1] == 0)
                {
                    RangeUtils.CheckAndRemoveMarkInStatusColumn(rng1, AppRange1.Options.Color3, AppRange1.Options.MarkMode);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rng1);
            }
            Excel.Range rng2 = AppRange2.GetExcelRange(Row2, _column2);
            if (rng2 != null)
            {
                RangeUtils.ClearRange(rng2);
                if (!AppRange2.Options.MarkRowsWithStatusColumnOnly && AppRange2.Options.MarkMode == MarkModes.BottomBorder)
                {
                    RangeUtils.CheckAndRemoveMarks(rng2, AppRange2.Options.Color3, AppRange2.Options.MarkMode, AppRange2.CellsStatus.GetOldStyle(Row2, _column2));
                }
                AppRange2.CellsStatus[Row2, _column2] = 0;
                AppRange2.Status = MakeDiffs.CellDiffStatus.Unchanged;
                if (AppRange2.Options.AddStatusColumn && AppRange2.CellsStatus[Row2] == 0)
                {
                    RangeUtils.CheckAndRemoveMarkInStatusColumn(rng2, AppRange2.Options.Color3, AppRange2.Options.MarkMode);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rng2);
            }
        }

        /// <summary>
        /// The selection is driven by side 1's AutoSelectDiff option for both panes.
        /// </summary>
        internal override void SetExcelRegion(ITaskPaneBase activePane, bool collapseToFirstCell = false)
        {
            if (AppRange1.Options.AutoSelectDiff)
            {
                // Screen updating, interaction and events stay off while windows are activated and
                // cells are selected; the finally block turns all three back on even if a step
                // throws.
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                AddinManager.GetInstance().ExcelApp.Interactive = false;
                AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                try
                {

                    // Area 0 is narrowed to the single cell at Row1, _column1 after ResetAreas.
                    AppRange1.ResetAreas();
                    AppRange1.Areas[0].top = AppRange1.Areas[0].bottom = Row1;
                    AppRange1.Areas[0].left = AppRange1.Areas[0].right = _column1;
                    Excel.Range rInRow = AppRange1.GetExcelRange(Row1, _column1);
                    if (rInRow != null)
                    {
                        try
                        {
                            // Failures while enabling controls, activating the window or selecting
                            // are ignored, so the second pane is still handled and the COM release
                            // still runs.
                            Pane1.InnerControl.EnableDisableControls(Pane1, AppRange1.Status, AppRange1, true);
                            Pane1.ExcelWindow.Activate();
                            rInRow.Select();
                        }
                        catch
                        {
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rInRow);
                        }
                    }
                    AppRange2.ResetAreas();
                    AppRange2.Areas[0].top = AppRange2.Areas[0].bottom = Row2;
                    AppRange2.Areas[0].left = AppRange2.Areas[0].right = _column2;
                    Excel.Range rInRow2 = AppRange2.GetExcelRange(Row2, _column2);
                    if (rInRow2 != null)
                    {
                        try
                        {
                            Pane2.InnerControl.EnableDisableControls(Pane2, AppRange2.Status, AppRange2, true);
                            Pane2.ExcelWindow.Activate();
                            rInRow2.Select();
                        }
                        catch
                        {
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rInRow2);
                        }
                    }
                }
                finally
                {
                    AddinManager.GetInstance().ExcelApp.Interactive = true;
                    AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                    AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                }
            }
        }
    }
}
