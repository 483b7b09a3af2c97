/*
 * Makes the deletion of a whole row on side 1 undoable. The constructor copies the row into a
 * backup worksheet and records the cells outside the row whose formulas depend on it. Redo deletes
 * the Excel row and shrinks side 1's status grid, keeping the removed statuses in _copiedRange.
 * Undo inserts a blank row, expands the grid again from _copiedRange, pastes the backup into the
 * new row and writes the saved formulas back. For this reason Undo needs a preceding Redo or
 * SetCopiedRange call. Side 2 is passed to the grid operations as the partner grid and is
 * reselected at Row2 by SetExcelRegion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    class UndoRedoDeleteRow : UndoRedoBase
    {
        /// <summary>
        /// Address and formula of each cell outside the row that depended on it when the
        /// constructor ran; Undo writes these formulas back.
        /// </summary>
        private List<DependentData> _dependents = null;
        /// <summary>
        /// Row-level status of side 1 before the deletion, restored as the range status by Undo.
        /// </summary>
        private MakeDiffs.CellDiffStatus _diffStatus1;
        /// <summary>
        /// Block of statuses removed from the grid by Redo. This object owns it: it is disposed
        /// when replaced, after Undo merges it back, and in Dispose.
        /// </summary>
        private CellsStatus _copiedRange = null;

        /// <summary>
        /// range1 must still be the live row, because its content is backed up and its dependents
        /// are read here; only side 1's row is backed up, and row2 is kept for reselection.
        /// </summary>
        public UndoRedoDeleteRow(ITaskPaneBase pane1, AppRange appRange1, int row1, Excel.Range range1, ITaskPaneBase pane2, AppRange appRange2, int row2)
            : base(pane1, appRange1, row1, pane2, appRange2, row2)
        {
            _diffStatus1 = AppRange1.CellsStatus[Row1];

            Excel.Range r = null;
            // The backup sheet follows the pane ID: "1" uses BackupWorkSheet1 and any other ID
            // uses BackupWorkSheet2.
            if (Pane1.ID == "1")
                r = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange1, Row1);
            else
                r = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange1, Row1);
            if (r != null)
            {
                range1.Copy(r);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(r);
            }

            // We store the dependents here so we can restore the dependent formulas.
            _dependents = GetDependents(range1);
        }

        /// <summary>
        /// Both fields are nulled after being released, so a second call finds nothing left to
        /// free.
        /// </summary>
        public override void Dispose()
        {
            if (_copiedRange != null)
            {
                _copiedRange.Dispose();
            }
            _copiedRange = null;

            if (_dependents != null)
            {
                _dependents.Clear();
            }
            _dependents = null;
        }

        internal override UndoRedoType Type
        {
            get { return UndoRedoType.DeleteRow; }
        }

        /// <summary>
        /// Any block held before is disposed before the new one is adopted, so the caller hands
        /// over ownership of range and must not dispose it.
        /// </summary>
        internal void SetCopiedRange(CellsStatus range)
        {
            if (_copiedRange != null)
            {
                _copiedRange.Dispose();
            }
            _copiedRange = range;
        }
        /// <summary>
        /// Expects _copiedRange to be set by Redo or SetCopiedRange, because the status grid is
        /// rebuilt from it and it is disposed here.
        /// </summary>
        internal override void Undo()
        {
            // Get the Range item for the corresponding row.
            Excel.Range rr = AppRange1.GetExcelRange(Row1);
            if (rr != null)
            {
                // col is the sheet column where the compared range starts; it positions the pasted
                // backup inside the inserted full-width row.
                int col = rr.Column;
                // Set Status corresponding to the added row in the CellsStatus.
                AppRange1.CellsStatus.ExpandRange(_copiedRange, AppRange2.CellsStatus, -1);
                // Once merged back, the block is no longer needed; nulling it leaves the field
                // free for the block the next Redo returns.
                _copiedRange.Dispose();
                _copiedRange = null;
                AppRange1.Status = _diffStatus1;
                // Get a backup range corresponding to this undeleted row.
                Excel.Range rrb = null; 
                // The backup is fetched from column 0 of the range and spans CellsStatus.Columns
                // cells.
                if (Pane1.ID == "1")
                    rrb = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet1, AppRange1, Row1, 0, AppRange1.CellsStatus.Columns);
                else
                    rrb = GetBackupRange(UndoRedoList.Instance.BackupWorkSheet2, AppRange1, Row1, 0, AppRange1.CellsStatus.Columns);
                if (rrb != null)
                {
                    // Insert a blank row above the current row.
                    Excel.Range rErow = rr.EntireRow;
                    if (rErow != null)
                    {
                        //inserting a row should force Excel to recalculate all dependent rows.
                        try
                        {
                            rErow.Insert(Excel.XlInsertShiftDirection.xlShiftDown);

                            // Clear the formats of the blank row.
                            Excel.Range rPrevious = rErow.Offset[-1, 0];
                            // After inserting with shift-down, rErow points at the row that moved
                            // down, so Offset[-1, 0] is the new blank row. Formatting it inherited
                            // from a neighbour is cleared, and it is unlocked and loses its bottom
                            // border before the backup is pasted.
                            if (rPrevious != null)
                            {
                                rPrevious.ClearFormats();
                                rPrevious.Locked = false;
                                RangeUtils.ClearBottomBorder(rPrevious);
                                // The paste starts at column col of the blank row and is resized
                                // to the grid width; for example, a range starting in column C
                                // with 5 columns fills C:G.
                                Excel.Range rBlankCol = adxRangeUtils.GetCells(rPrevious, 1, col);
                                if (rBlankCol != null)
                                {
                                    // Copy the backup range into this blank row.
                                    Excel.Range rBlank = rBlankCol.Resize[1, AppRange1.CellsStatus.Columns];
                                    rrb.Copy(rBlank);
                                    // We know it's an insert so add the mark appropriately based on the user's choice
                                    if (AppRange1.Options.AddStatusColumn)
                                    {
                                        RangeUtils.AddMarkToStatusColumn(rBlank, AppRange1.GetColorForCellsStatus(Row1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                                    }
                                    // Bottom-border marks go on the cells themselves only when
                                    // marks are not confined to the status column.
                                    if(!AppRange1.Options.MarkRowsWithStatusColumnOnly && AppRange1.Options.MarkMode == MarkModes.BottomBorder)
                                    {
                                        RangeUtils.AddMarks(rBlank, AppRange1.GetColorForCellsStatus(Row1), MarkModes.BottomBorder);
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rBlank);
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rBlankCol);
                                }
                                // Background-colour mode is left alone. In the other modes the row
                                // above is re-marked whenever its status has Non_Null, Left or
                                // Right set, because both branches below make the same call.
                                if (AppRange1.Options.AddStatusColumn && AppRange1.Options.MarkMode != MarkModes.BackgroundColor)
                                {
                                    if (Row1 > 0)
                                    {
                                        MakeDiffs.CellDiffStatus cdsPrevious = AppRange1.CellsStatus[Row1-1];
                                        // since the status column always gives precedence to unchanged, we need to check the previous row 
                                        // make sure the marks in that column are properly highlighted
                                        if ((cdsPrevious & MakeDiffs.CellDiffStatus.Non_Null) > 0 || (cdsPrevious & MakeDiffs.CellDiffStatus.Left) > 0)
                                        {
                                            Excel.Range rPreviousExcel = AppRange1.GetExcelRange(Row1 - 1);
                                            if (rPreviousExcel != null)
                                            {
                                                RangeUtils.AddMarkToStatusColumn(rPreviousExcel, AppRange1.GetColorForCellsStatus(Row1 - 1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rPreviousExcel);
                                            }
                                        }
                                        else if ((cdsPrevious & MakeDiffs.CellDiffStatus.Right) > 0)
                                        {
                                            Excel.Range rPreviousExcel = AppRange1.GetExcelRange(Row1 - 1);
                                            if (rPreviousExcel != null)
                                            {
                                                RangeUtils.AddMarkToStatusColumn(rPreviousExcel, AppRange1.GetColorForCellsStatus(Row1 - 1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rPreviousExcel);
                                            }
                                        }
                                    }
                                }
                                // Deleting the row turned these formulas' references to it into
                                // #REF! errors, and inserting a row does not bring them back, so
                                // each saved formula is written again once the row and its content
                                // are in place.
                                if (_dependents != null)
                                {
                                    // Now restore the dependent formulas.
                                    foreach (DependentData dat in _dependents)
                                    {
                                        Excel.Range rngCell = AppRange1.Worksheet.get_Range(dat.Address);
                                        if (rngCell != null)
                                        {
                                            // Addresses are resolved on AppRange1's worksheet; a
                                            // formula that can't be set is skipped without
                                            // stopping the rest.
                                            try
                                            {
                                                rngCell.Formula = dat.Formula;
                                            }
                                            catch
                                            {
                                            }
                                            finally
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rngCell);
                                            }
                                        }
                                    }
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rPrevious);
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rrb);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rErow);
                        }
                    }
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rr);
            }
        }

        /// <summary>
        /// Deletes the entire sheet row holding Row1, so cells outside the compared range on that
        /// row go too. It then removes one grid row and keeps the removed statuses for Undo.
        /// </summary>
        internal override void Redo()
        {
            Excel.Range rng = AppRange1.GetExcelRange(Row1);
            if (rng != null)
            {
                Excel.Range erow = rng.EntireRow;
                if (erow != null)
                {
                    try
                    {
                        List<ExcelBorderInfo> bordersInfo = new List<ExcelBorderInfo>();
                        bool bReturnBorders = false;
                        // The bottom border of the row above is only saved in bottom-border mode
                        // and only when a row above exists inside the range.
                        if (Row1 > 0 && AppRange1.Options.MarkMode == MarkModes.BottomBorder)
                        {
                            Excel.Range prevRow = AppRange1.GetExcelRange(Row1 - 1);
                            if (prevRow != null)
                            {
                                bReturnBorders = RangeUtils.ClearBordersStoreInfo(prevRow, Excel.XlBordersIndex.xlEdgeBottom, ref bordersInfo);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prevRow);
                            }
                        }
                        // After the delete, the row that shifts up into Row1 brings its own top
                        // edge, which is the same edge as the bottom of the row above, so the
                        // saved border is put back afterwards.
                        erow.Delete();
                        // Set Status corresponding to the deleted row in the CellsStatus.
                        _copiedRange = AppRange1.CellsStatus.ShrinkAndCopyRange(Row1, 1, AppRange2.CellsStatus, -1);
                        // The deleted row's diff no longer exists on the sheet, so the range
                        // status becomes Unchanged.
                        AppRange1.Status = MakeDiffs.CellDiffStatus.Unchanged;
                        if (bReturnBorders)
                        {
                            Excel.Range prevRow = AppRange1.GetExcelRange(Row1 - 1);
                            if (prevRow != null)
                            {
                                RangeUtils.ReturnBordersFromInfo(prevRow, Excel.XlBordersIndex.xlEdgeBottom, bordersInfo);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prevRow);
                            }
                        }
                        // Once the rows below have shifted up, the row above is re-marked in the
                        // status column by the same rule Undo uses.
                        if (AppRange1.Options.AddStatusColumn && AppRange1.Options.MarkMode != MarkModes.BackgroundColor)
                        {
                            if (Row1 > 0)
                            {
                                MakeDiffs.CellDiffStatus cdsPrevious = AppRange1.CellsStatus[Row1 - 1];
                                if ((cdsPrevious & MakeDiffs.CellDiffStatus.Non_Null) > 0 || (cdsPrevious & MakeDiffs.CellDiffStatus.Left) > 0)
                                {
                                    Excel.Range rPreviousExcel = AppRange1.GetExcelRange(Row1 - 1);
                                    if (rPreviousExcel != null)
                                    {
                                        RangeUtils.AddMarkToStatusColumn(rPreviousExcel, AppRange1.GetColorForCellsStatus(Row1 - 1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rPreviousExcel);
                                    }
                                }
                                else if ((cdsPrevious & MakeDiffs.CellDiffStatus.Right) > 0)
                                {
                                    Excel.Range rPreviousExcel = AppRange1.GetExcelRange(Row1 - 1);
                                    if (rPreviousExcel != null)
                                    {
                                        RangeUtils.AddMarkToStatusColumn(rPreviousExcel, AppRange1.GetColorForCellsStatus(Row1 - 1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rPreviousExcel);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(erow);
                    }
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
            }
        }

        /// <summary>
        /// collapseToFirstCell narrows each area and selection to column 0 of the row; otherwise
        /// the area runs from 0 to Columns - 1, for example 0 to 4 for a 5-column grid.
        /// </summary>
        internal override void SetExcelRegion(ITaskPaneBase activePane, bool collapseToFirstCell=false) 
        {
            if (AppRange1.Options.AutoSelectDiff)
            {
                // All three switches go off while windows are activated and rows selected, and the
                // finally block switches them back on even if something throws.
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                AddinManager.GetInstance().ExcelApp.Interactive = false;
                AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                try
                {
                    // Area 0 is pointed at the single row Row1 after ResetAreas.
                    AppRange1.ResetAreas();
                    AppRange1.Areas[0].top = AppRange1.Areas[0].bottom = Row1;
                    AppRange1.Areas[0].left = 0;


                    Excel.Range rInRow = null;
                    if (collapseToFirstCell)
                    {
                                    AppRange1.Areas[0].right = 0;
                        rInRow = AppRange1.GetExcelRange(Row1, 0);
                    }
                    else
                    {
                        AppRange1.Areas[0].right = AppRange1.CellsStatus.Columns - 1;
                        rInRow = AppRange1.GetExcelRange(Row1);
                    }
                    if (rInRow != null)
                    {
                        try
                        {
                            // Errors from enabling controls, activating the window or selecting
                            // are swallowed, so side 2 is still reached and the COM release in
                            // finally still runs.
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
                    // Side 2 is selected at Row2 in the same way, with its width taken from its
                    // own grid.
                    AppRange2.ResetAreas();
                    AppRange2.Areas[0].top = AppRange2.Areas[0].bottom = Row2;
                    AppRange2.Areas[0].left = 0;
                    Excel.Range rInRow2 = null;
                    if (collapseToFirstCell)
                    {
                                    AppRange2.Areas[0].right = 0;
                        rInRow2 = AppRange2.GetExcelRange(Row2, 0);
                    }
                    else
                    {
                        AppRange2.Areas[0].right = AppRange2.CellsStatus.Columns - 1;
                        rInRow2 = AppRange2.GetExcelRange(Row2);
                    }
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

        // Storing the dependents manually lets the dependent formulas be restored
        // when the deletion of the row is undone.
        private List<DependentData> GetDependents(Excel.Range range) {
            List<DependentData> dependents = new List<DependentData>();
            Excel.Range rowRange = range.EntireRow;
            if (rowRange != null)
            {
                try
                {
                    // Range.Dependents raises an error when nothing depends on the row; the error
                    // is swallowed, r stays null and an empty list is returned.
                    Excel.Range r = null;
                    try
                    {
                        r = rowRange.Dependents;
                    }
                    catch
                    {
                    }
                    if (r != null)
                    {
                        try
                        {
                            // The dependents can form a multi-area range, so each area is walked
                            // cell by cell with 1-based row and column indices.
                            Excel.Areas areas = r.Areas;
                            if (areas != null)
                            {
                                try
                                {
                                    for (int j = 1; j <= areas.Count; j++)
                                    {
                                        Excel.Range textBoundedRange = areas[j] as Excel.Range;
                                        if (textBoundedRange != null)
                                        {
                                            try
                                            {
                                                int tmpRowCount = adxRangeUtils.RowsCount(textBoundedRange);
                                                int tmpColCount = adxRangeUtils.ColumnsCount(textBoundedRange);

                                                for (int tmpRowIndex = 1; tmpRowIndex <= tmpRowCount; tmpRowIndex++)
                                                {
                                                    for (int tmpColIndex = 1; tmpColIndex <= tmpColCount; tmpColIndex++)
                                                    {
                                                        Excel.Range cell = textBoundedRange[tmpRowIndex, tmpColIndex] as Excel.Range;
                                                        // We don't care about dependents within the row itself.
                                                        if (cell.Row != rowRange.Row)
                                                        {
                                                            // An entry is added only when no stored address
                                                            // equals the cell's A1 address. The formula is
                                                            // captured now, while it still refers to the row,
                                                            // before Redo deletes it.
                                                            if (dependents.Find(x => x.Address == cell.get_Address(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value)) == null)
                                                            {
                                                                dependents.Add(new DependentData { Address = cell.get_AddressLocal(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value), Formula = cell.Formula });
                                                            }
                                                        }
                                                        // release
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                                    }
                                                }
                                            }
                                            finally
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(textBoundedRange);
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(areas);
                                }
                            }
                        }
                        finally
                        {
                            // release
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(r);
                        }
                    }
                }
                finally
                {
                    // release
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rowRange);
                }

            }
            // Returns an empty list rather than null when the row has no dependents.
            return dependents;
        }
    }
}
