/*
 * Records the move of a whole row between two compared ranges so it can be undone and redone. The
 * constructor stores the first row's status and, when the target row is row 0, stores and clears
 * that row's top border in the second range. Redo removes the first row's marks, inserts a blank
 * sheet row at Row2 and runs the caller-supplied action either once per cross-referenced column or
 * once for the whole row, then updates both status tables. Undo adjusts the status table, deletes
 * the sheet row at Row2, and restores the first row's status, marks and borders. Around each
 * insert or delete, the bottom border of the row above is cleared and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    /// <summary>
    /// Command object for one row moves, left to right is always Master to Detail.
    /// </summary>
    class UndoRedoMoveRow : UndoRedoBase
    {
        /// <summary>
        /// Row-level status of the first row at construction; Undo writes it back.
        /// </summary>
        MakeDiffs.CellDiffStatus _diffStatus1;
        /// <summary>
        /// When true, Redo runs the action once for each column that has a cross reference;
        /// otherwise it runs it once for the whole row.
        /// </summary>
        bool _insertCellByCell;
        /// <summary>
        /// Caller-supplied action that receives the destination range, then the source range;
        /// skipped when null.
        /// </summary>
        Action<Microsoft.Office.Interop.Excel.Range, Microsoft.Office.Interop.Excel.Range> _redoAction;

        /// <summary>
        /// Set only when the constructor cleared a top border on row 0 of the second range; Undo
        /// then puts that border back from the stored info.
        /// </summary>
        bool _isTopRowHasTopBorder = false;
        List<ExcelBorderInfo> _topRowTopBorderInfoOpposite = new List<ExcelBorderInfo>();

        /// <summary>
        /// Ctor, need both WorkbookItems, both rows, and the status of the diff.
        /// </summary>
        public UndoRedoMoveRow(ITaskPaneBase pane1, AppRange appRange1, int row1, ITaskPaneBase pane2, AppRange appRange2, int row2, bool insertCellByCell, Action<Microsoft.Office.Interop.Excel.Range, Microsoft.Office.Interop.Excel.Range> redoAction)
            : base(pane1, appRange1, row1, pane2, appRange2, row2)
        {
            // Read before any Redo changes the status table.
            _diffStatus1 = AppRange1.CellsStatus[Row1];
            _insertCellByCell = insertCellByCell;
            _redoAction = redoAction;

            // Top row is row 0
            if (row2 == 0)
            {
                // The border is cleared here at construction, not in Redo, and only Undo in this
                // class puts it back; errors in this step are swallowed.
                Excel.Range firstRowRange = AppRange2.GetExcelRange(row2);
                if (null != firstRowRange)
                {
                    try
                    {
                        _isTopRowHasTopBorder = RangeUtils.ClearBordersStoreInfo(firstRowRange, Excel.XlBordersIndex.xlEdgeTop, ref _topRowTopBorderInfoOpposite);
                    }
                    catch { }
                    finally
                    {
                        Marshal.ReleaseComObject(firstRowRange);
                    }
                }
            }
        }

        /// <summary>
        /// Tells the undo list that this command is a row move.
        /// </summary>
        internal override UndoRedoType Type { get { return UndoRedoType.MoveRow; } }

        /// <summary>
        /// Delete row 2, move back diff in row 1, redisplay the status.
        /// </summary>
        internal override void Undo()
        {
            // Ranges must be obtained for both rows; if either is null, Undo does nothing.
            Excel.Range rowRange1 = AppRange1.GetExcelRange(Row1);
            if (null != rowRange1)
            {
                try
                {
                    Excel.Range rowRange2 = AppRange2.GetExcelRange(Row2);
                    if (null != rowRange2)
                    {
                        try
                        {
                            bool isRowHasBottomBorder = false;
                            List<ExcelBorderInfo> rowBottomBorderInfo = new List<ExcelBorderInfo>();

                            //  If the rangeRow2 has a different bottom, top boder set to document between this and the next.
                            if (Row2 > 0)
                            {
                                // The bottom border of the row above Row2 is stored and cleared
                                // before the delete, then put back afterwards if one was found.
                                Excel.Range rangePreviousRow = AppRange2.GetExcelRange(Row2 - 1);
                                if (null != rangePreviousRow)
                                {
                                    try
                                    {
                                        // explicitly remove the top of the next row so that it is not deleted with the row
                                        isRowHasBottomBorder = RangeUtils.ClearBordersStoreInfo(rangePreviousRow, Excel.XlBordersIndex.xlEdgeBottom, ref rowBottomBorderInfo);
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(rangePreviousRow);
                                    }
                                }
                            }

                            // update status table
                            AppRange2.CellsStatus.ShrinkRange(Row2, 1, AppRange1.CellsStatus, Row1);

                            // delete the moved row
                            Excel.Range rangeEntireRow = rowRange2.EntireRow;
                            // ShrinkRange above is called with a count of 1, matching the single
                            // sheet row deleted here.
                            if (null != rangeEntireRow)
                            {
                                try
                                {
                                    // Deleting the entire row shifts lower rows up, so the row
                                    // that was below now sits at Row2.
                                    rangeEntireRow.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(rangeEntireRow);
                                }
                            }

                            // re-inserts the row
                            AppRange1.CellsStatus[Row1] = _diffStatus1;
                            // The first row's status and the range Status go back to the values
                            // read at construction.
                            AppRange1.Status = _diffStatus1;
                            // Row marks are drawn only when marking is not limited to the status
                            // column.
                            if (!AppRange1.Options.MarkRowsWithStatusColumnOnly)
                            {
                                RangeUtils.AddMarks(rowRange1, AppRange1.GetColorForCellsStatus(Row1), AppRange1.Options.MarkMode, AppRange1, Row1);
                            }

                            // update the status column
                            if (AppRange1.Options.AddStatusColumn)
                            {
                                RangeUtils.AddMarkToStatusColumn(rowRange1,
                                    AppRange1.GetColorForCellsStatus(Row1), AppRange1.Options.MarkMode, AppRange1.Options.AddStatusLabel);
                            }

                            // return the formatting
                            if (isRowHasBottomBorder)
                            {
                                // return border between Row2 -1 and Row2 prev
                                Excel.Range rangePreviousRow = AppRange2.GetExcelRange(Row2 - 1);
                                // Runs only if a bottom border was cleared above, so rows without
                                // one stay as they are.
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
                            // Puts back the top border that the constructor cleared on row 0.
                            // After the delete it lands on whatever row now sits at Row2, and
                            // errors are swallowed.
                            if (_isTopRowHasTopBorder)
                            {
                                Excel.Range firstRowRange = AppRange2.GetExcelRange(Row2);
                                if (null != firstRowRange)
                                {
                                    try
                                    {
                                        RangeUtils.ReturnBordersFromInfo(firstRowRange, Excel.XlBordersIndex.xlEdgeTop, _topRowTopBorderInfoOpposite);
                                    }
                                    catch { }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(firstRowRange);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Each COM range is released in its own finally, innermost first.
                            Marshal.ReleaseComObject(rowRange2);
                        }
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(rowRange1);
                }
            }
        }

        /// <summary>
        /// Remove the diff marks from row 1, redisplay the status, insert a row at row 1, mark it with the status.
        /// </summary>
        internal override void Redo()
        {
            // Ranges must be obtained for both rows; otherwise Redo does nothing.
            Excel.Range rowRange1 = AppRange1.GetExcelRange(Row1);
            if (null != rowRange1)
            {
                try
                {
                    Excel.Range rangeRow2 = AppRange2.GetExcelRange(Row2);
                    if (null != rangeRow2)
                    {
                        try
                        {
                            // clear diff marks, update the status
                            if (!AppRange1.Options.MarkRowsWithStatusColumnOnly)
                            {
                                // One old style is collected per column, index 0 to Columns - 1,
                                // so CheckAndRemoveMarks gets the prior styles for the whole row;
                                // for example Columns = 3 gives three entries.
                                List<MakeDiffs.OldStyleData> oldStyles = new List<MakeDiffs.OldStyleData>();
                                for (int col = 0; col < AppRange1.CellsStatus.Columns; col++)
                                {
                                    oldStyles.Add(AppRange1.CellsStatus.GetOldStyle(Row1, col));
                                }
                                RangeUtils.CheckAndRemoveMarks(rowRange1, AppRange1.GetColorForCellsStatus(Row1), AppRange1.Options.MarkMode, oldStyles);
                            }
                            // The first row's status column mark is removed here without checking
                            // the row status first.
                            if (AppRange1.Options.AddStatusColumn)
                            {
                                RangeUtils.CheckAndRemoveMarkInStatusColumn(rowRange1,
                                    AppRange1.GetColorForCellsStatus(Row1), AppRange1.Options.MarkMode);
                            }

                            // Both EntireRow ranges must exist before any border change or insert
                            // takes place.
                            Excel.Range rangeEntireRow = rowRange1.EntireRow;
                            if (null != rangeEntireRow)
                            {
                                try
                                {
                                    Excel.Range rangeEntireRow2 = rangeRow2.EntireRow;
                                    if (null != rangeEntireRow2)
                                    {
                                        try
                                        {
                                            List<ExcelBorderInfo> rowBottomBorderInfo = new List<ExcelBorderInfo>();
                                            bool isRowHasBottomBorder = false;
                                            // The border above the first row is handled only in
                                            // Sandbox mark mode and only when Row1 is not row 0.
                                            if (Row1 > 0 && AppRange1.Options.MarkMode == StatusMark.Sandbox)
                                            {
                                                //  If the rangeRow2 has different top and bottom, top and bottom should be are set manually.
                                                Excel.Range rangePreviousRow = AppRange1.GetExcelRange(Row1 - 1);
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

                                            List<ExcelBorderInfo> rowBottomBorderInfo2 = new List<ExcelBorderInfo>();
                                            bool isRowHasBottomBorder2 = false;
                                            //  If the rangeRow2 has different top and bottom, top and bottom should be are set manually.
                                            if (Row2 > 0)
                                            {
                                                // The border above Row2 in the second range is
                                                // handled whenever Row2 is above 0, whatever the
                                                // mark mode.
                                                Excel.Range rangePreviousRow2 = AppRange2.GetExcelRange(Row2 - 1);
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

                                            // insert a row at Row2
                                            rangeEntireRow2.Insert(Excel.XlInsertShiftDirection.xlShiftDown);

                                            // show the empty row as being underlined as a new row.
                                            Excel.Range label = rangeEntireRow2.get_Offset(-1, 0);
                                            // After the insert, the rangeEntireRow2 reference
                                            // moves down one row with its cells, so label, taken
                                            // at offset -1, is the new blank row now at Row2.
                                            if (null != label)
                                            {
                                                try
                                                {
                                                    // The new row is unlocked. When there is a status
                                                    // column, its first cell has its formats cleared,
                                                    // and a failure there is swallowed.
                                                    label.Locked = false;
                                                    if (AppRange1.Options.AddStatusColumn)
                                                    {
                                                        try
                                                        {
                                                            Excel.Range label1 = ObroVik.AddIns.XL.adxRangeUtils.GetCells(label, 1, 1);
                                                            if (null != label1)
                                                            {
                                                                label1.ClearFormats();
                                                                Marshal.ReleaseComObject(label1);
                                                            }
                                                        }
                                                        catch { }
                                                    }

                                                    // clear the bottom border it will create confusion on the insert.
                                                    RangeUtils.ClearBottomBorder(label);

                                                    // Cell by cell, each first-range column whose cross
                                                    // reference is zero or more takes its source from
                                                    // that column of Row2; for example a cross reference
                                                    // of 3 for column 1 pairs cell (Row1, 1) with (Row2,
                                                    // 3). Columns with a negative value are skipped.
                                                    if (_insertCellByCell)
                                                    {
                                                        // copy the cell contents across
                                                        for (int col = 0; col < AppRange1.CellsStatus.Columns; col++)
                                                        {
                                                            int crossReference = AppRange1.CellsStatus.GetCellCrossReference(Row1, col);
                                                            if (crossReference >= 0)
                                                            {
                                                                Excel.Range rangeDest = AppRange1.GetExcelRange(Row1, col);
                                                                Excel.Range rangeSrc = AppRange2.GetExcelRange(Row2, crossReference);

                                                                // Window switching works as in the single-cell move:
                                                                // the second pane is active during the action and
                                                                // the first pane afterwards, unless both are in the
                                                                // same book and the first pane's ID is not "2".
                                                                if (!IsTheSameBook || Pane1.ID == "2")
                                                                {
                                                                    Pane2.ExcelWindow.Activate();
                                                                }

                                                                _redoAction?.Invoke(rangeDest, rangeSrc);

                                                                if (!IsTheSameBook || Pane1.ID == "2")
                                                                {
                                                                    Pane1.ExcelWindow.Activate();
                                                                }

                                                                Marshal.ReleaseComObject(rangeDest);
                                                                Marshal.ReleaseComObject(rangeSrc);
                                                            }
                                                        }
                                                    }
                                                    else // copy the entire row
                                                    {
                                                        // The whole-row copy passes the Row1 range of the
                                                        // first range and only the first cell of Row2 in the
                                                        // second range; how far the copy reaches is decided
                                                        // by the action.
                                                        Excel.Range rangeRow1 = AppRange1.GetExcelRange(Row1);
                                                        Excel.Range rangeRowSrc = AppRange2.GetExcelRange(Row2, 0);

                                                        if (!IsTheSameBook || Pane1.ID == "2")
                                                        {
                                                            Pane2.ExcelWindow.Activate();
                                                        }

                                                        _redoAction?.Invoke(rangeRow1, rangeRowSrc);

                                                        if (!IsTheSameBook || Pane1.ID == "2")
                                                        {
                                                            Pane1.ExcelWindow.Activate();
                                                        }

                                                        Marshal.ReleaseComObject(rangeRow1);
                                                        Marshal.ReleaseComObject(rangeRowSrc);
                                                    }

                                                    // reset the status
                                                    AppRange2.CellsStatus.ExpandRange(Row2, 1, AppRange1.CellsStatus, Row1);
                                                    // Once the copy is done, ExpandRange is called with
                                                    // a count of 1 for the inserted row. Row2 is then
                                                    // cross-referenced to Row1, and the first row's
                                                    // status is zeroed.
                                                    AppRange2.CellsStatus.SetRowCrossReference(Row2, Row1);
                                                    AppRange1.CellsStatus[Row1] = (MakeDiffs.CellDiffStatus)0;

                                                    // put back the normal row's top border
                                                    if (isRowHasBottomBorder)
                                                    {
                                                        // Puts back the border above Row1 that was cleared
                                                        // before the insert.
                                                        Excel.Range rangePreviousRow = AppRange1.GetExcelRange(Row1 - 1);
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

                                                    // Puts back the border above Row2 in the second
                                                    // range; Row2 - 1 is still the same sheet row,
                                                    // because the insert only shifted Row2 and the rows
                                                    // below it.
                                                    if (isRowHasBottomBorder2)
                                                    {
                                                        Excel.Range rangePreviousRow2 = AppRange2.GetExcelRange(Row2 - 1);
                                                        if (null != rangePreviousRow2)
                                                        {
                                                            try
                                                            {
                                                                RangeUtils.ReturnBordersFromInfo(rangePreviousRow2, Excel.XlBordersIndex.xlEdgeBottom, rowBottomBorderInfo2);
                                                            }
                                                            finally
                                                            {
                                                                Marshal.ReleaseComObject(rangePreviousRow2);
                                                            }
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    // label is released even if the copy or the status
                                                    // updates throw.
                                                    Marshal.ReleaseComObject(label);
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            Marshal.ReleaseComObject(rangeEntireRow2);
                                        }
                                    }
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(rangeEntireRow);
                                }
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(rangeRow2);
                        }
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(rowRange1);
                }
            }
        }

        /// <summary>
        /// Select the transferred results
        /// </summary>
        internal override void SetExcelRegion(ITaskPaneBase activePane, bool collapseToFirstCell = false)
        {
            // Runs only when the first range's options ask for auto-selection.
            if (AppRange1.Options.AutoSelectDiff)
            {
                // Screen updating, interaction and events are off while selecting and are turned
                // back on in finally.
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                AddinManager.GetInstance().ExcelApp.Interactive = false;
                AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                try
                {
                    // With collapseToFirstCell the area is only column 0 of the row; otherwise it
                    // spans every column, for example Columns = 6 gives left = 0 and right = 5.
                    AppRange1.ResetAreas();
                    AppRange1.Areas[0].top = AppRange1.Areas[0].bottom = Row1;
                    AppRange1.Areas[0].left = 0;
                    Excel.Range selectRange = null;
                    if (collapseToFirstCell)
                    {
                        AppRange1.Areas[0].right = 0;
                        selectRange = AppRange1.GetExcelRange(Row1, 0);
                    }
                    else
                    {
                        AppRange1.Areas[0].right = AppRange1.CellsStatus.Columns - 1;
                        selectRange = AppRange1.GetExcelRange(Row1);
                    }
                    if (null != selectRange)
                    {
                        try
                        {
                            // Failures while updating controls, activating the window or selecting
                            // are swallowed, so the second pane still gets its selection.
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

                    // The second pane gets the same row area and selection, sized by its own
                    // column count.
                    AppRange2.ResetAreas();
                    AppRange2.Areas[0].top = AppRange2.Areas[0].bottom = Row2;
                    AppRange2.Areas[0].left = 0;
                    Excel.Range selectRange2 = null;
                    if (collapseToFirstCell)
                    {
                        AppRange2.Areas[0].right = 0;
                        selectRange2 = AppRange2.GetExcelRange(Row2, 0);
                    }
                    else
                    {
                        AppRange2.Areas[0].right = AppRange2.CellsStatus.Columns - 1;
                        selectRange2 = AppRange2.GetExcelRange(Row2);
                    }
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
                }
            }
        }
    }
}
