using System;
using Microsoft.Office.Interop.Excel;
#if DEBUG
#endif
using ObroVik.XL;
using ObroVik.MSO;
using ObroVik.ControlAutomation;
using CompareWorksheets.Localization;
using Range = Microsoft.Office.Interop.Excel.Range;
using Ixnenex.Common.Model;
using System.Security.Policy;
using Ixnenex.Common.Telemetry;
using Ixnenex.Common.Updater;
using System.Collections.Generic;

namespace CompareWorksheets
{
    internal partial class Engine : EngineBase
    {
        internal void DoSelectNextDiff(ITaskPaneBase workPane)
        {
            ITaskPaneBase oppositePane = null;
            AppRange activeRange = null;
            AppRange oppositeRange = null;
            BuildAppRanges(workPane.ID, ref oppositePane, ref activeRange, ref oppositeRange);


            MakeDiffs.CellDiffStatus diffExists = MakeDiffs.CellDiffStatus.None;
            diffExists = cwMath.GetNextDiff(activeRange.CellsStatus, ref activeRange);
            if (diffExists != MakeDiffs.CellDiffStatus.None)
            {
                Range activeExRange = activeRange.GetExcelRange();
                if (activeExRange != null)
                {
                    try
                    {
                        try
                        {
                            AddinManager.GetInstance().ExcelEvents.Enabled = false;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                            AddinManager.GetInstance().ExcelApp.Interactive = false;
                            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                            DisableScrollManager();

                            try
                            {
                                workPane.ExcelWindow.Activate();
                                activeExRange.Select();
                            }
                            catch
                            {
                            }
                            workPane.InnerControl.EnableDisableControls(workPane, diffExists, activeRange, true);
                            activeRange.EnsureRangeVisible(workPane.ExcelWindow, activeExRange);

                            Range oppositeExRange = oppositeRange.GetExcelRange(activeRange);
                            if (oppositeExRange != null)
                            {
                                try
                                {
                                    Window oppositeWindow = WindowUtils.GetWindow(oppositeRange.Worksheet);
                                    bool useFirstPaneWindow = false;

                                    if (oppositeWindow == null)
                                    {
                                        oppositeWindow = oppositePane.ExcelWindow;
                                        useFirstPaneWindow = true;
                                    }
                                    if (oppositeWindow != null)
                                    {
                                        oppositeWindow.Activate();
                                        if (useFirstPaneWindow)
                                        {
                                            oppositeRange.Worksheet.Activate();
                                        }
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeWindow);
                                        oppositeWindow = null;
                                    }

                                    try { oppositeExRange.Select(); } catch { }

                                    if (oppositePane != null)
                                    {
                                        oppositePane.InnerControl.EnableDisableControls(oppositePane, oppositeRange.Status, oppositeRange, true);
                                        oppositeRange.EnsureRangeVisible(oppositePane.ExcelWindow, oppositeExRange);
                                    }
                                    else
                                    {
                                        if (workPane.ID == "1")
                                        {
                                            EnableDisableRequiredForPane2 = true;
                                        }
                                        else
                                        {
                                            EnableDisableRequiredForPane1 = true;
                                        }

                                        oppositeWindow = WindowUtils.GetWindow(oppositeRange.Worksheet);
                                        oppositeRange.EnsureRangeVisible(oppositeWindow, oppositeExRange);
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeWindow);
                                    }
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeExRange);
                                }
                            }
                        }
                        finally
                        {
                            AddinManager.GetInstance().ExcelApp.Interactive = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                            AddinManager.GetInstance().ExcelEvents.Enabled = true;
                            EnableScrollManager();
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(activeExRange);
                    }
                }
            }
        }

        internal bool DoInsertSelectedDiffs(ITaskPaneBase workPane)
        {
            ITaskPaneBase oppositePane = null;
            AppRange activeRange = null;
            AppRange oppositeRange = null;
            BuildAppRanges(workPane.ID, ref oppositePane, ref activeRange, ref oppositeRange);
            

            EnsureOppositeWorksheetVisible(oppositeRange, oppositePane, workPane.ExcelWindow);

            bool hasHiddenOrBlankRows = false;
            if (Options.IgnoreHidden && (activeRange.CellsStatus.HasHiddenColumns || oppositeRange.CellsStatus.HasHiddenColumns) || Options.IgnoreEmpty && (activeRange.CellsStatus.HasEmptyColumns || oppositeRange.CellsStatus.HasEmptyColumns))
            {
                hasHiddenOrBlankRows = true;
            }

            RunMethodArgs args = null;
            UndoRedoList.ClearRedo();

            UndoRedoBlock undoRedoBlock = UndoRedoList.StartBlock(workPane, oppositePane, activeRange, oppositeRange);

            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
            try
            {
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = false;
            }
            catch
            {
            }
            DisableScrollManager();

            string prevSelection = string.Empty;
            try
            {
                if (this.CheckCountBeforeOperation(activeRange, MakeDiffs.CellDiffStatus.Insert | MakeDiffs.CellDiffStatus.Replace, ref args))
                {
                    return true;
                }

                // Analyze used range here to avoid check while loop
                Range oppositeUsedRange = oppositeRange.Worksheet.UsedRange;
                if (oppositeUsedRange != null)
                {
                    try
                    {
                        int listRowsCount = 0;
                        Microsoft.Office.Interop.Excel.ListObject listObjectInOpposite = null;

                        try { listObjectInOpposite = oppositeUsedRange.ListObject; }
                        catch { }

                        if (listObjectInOpposite != null)
                        {
                            try
                            {
                                Range listObjectInOppositeData = listObjectInOpposite.Range;
                                if (listObjectInOppositeData != null)
                                {
                                    try
                                    {
                                        listRowsCount = ObroVik.AddIns.XL.adxRangeUtils.RowsCount(listObjectInOppositeData);
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(listObjectInOppositeData);
                                    }
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(listObjectInOpposite);
                            }
                        }
                        int usedRange = Math.Max(ObroVik.AddIns.XL.adxRangeUtils.RowsCount(oppositeUsedRange), listRowsCount);

                        if (activeRange.CalcAffectedRows(MakeDiffs.CellDiffStatus.Imaginary) + oppositeUsedRange.Row + usedRange > Consts.MaxRowsCount)
                        {
                            throw new Exception(messages.msgErrorExcelRow);
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeUsedRange);
                    }
                }

                if (!this.IsTheSameBook || workPane.ID == "2")
                {
                    // Remember current selection in opposite sheet
                    Range currRange = oppositePane.ExcelWindow.RangeSelection;
                    try
                    {
                        prevSelection = currRange.get_AddressLocal(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(currRange);
                    }
                }


                foreach (AreaPos area in activeRange.Areas)
                {
                    for (int row = area.top; row <= area.bottom; row++)
                    {
                        if (args != null && args.Cancel) break;
                        if ((row >= 0) && (row < activeRange.CellsStatus.Rows))
                        {
                            if ((row > 0) && (row % 5 == 0))
                            {
                                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                                AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                            }

                            // There is insert or replace
                            if (activeRange.CellsStatus[row] == MakeDiffs.CellDiffStatus.Insert || activeRange.CellsStatus[row] == MakeDiffs.CellDiffStatus.Replace)
                            {
                                if (args != null)
                                {
                                    args.Position += 1;
                                }
                                int xlCrossRef = activeRange.CellsStatus.GetRowCrossReference(row);
                                if (xlCrossRef < 0)
                                {
                                    continue;  //  We can't find cross row in opposite range.
                                }

                                if (xlCrossRef >= 0)
                                {
                                    Range activeExRange = activeRange.GetExcelRange(row);
                                    if (activeExRange != null)
                                    {
                                        try
                                        {
                                            Range oppositeExRange = oppositeRange.GetExcelRange(xlCrossRef);
                                            if (oppositeExRange != null)
                                            {
                                                try
                                                {
                                                    bool isArray = false;
                                                    try
                                                    {
                                                        isArray = Convert.ToBoolean(activeExRange.HasArray) || Convert.ToBoolean(oppositeExRange.HasArray);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    if (isArray)
                                                    {
                                                        throw new Exception(messages.msgErrorExcelArray);
                                                    }

                                                    undoRedoBlock.Insert(0, new UndoRedoMoveRow(
                                                            workPane, activeRange, row,
                                                            oppositePane, oppositeRange, xlCrossRef,
                                                            hasHiddenOrBlankRows,
                                                            DoMoveData
                                                            )
                                                        );
                                                    if (!Options.MarkRowsWithStatusColumnOnly)
                                                    {
                                                        var format = new List<MakeDiffs.OldStyleData>();
                                                        for (int i = 0; i < activeRange.CellsStatus.Columns; ++i)
                                                            format.Add(activeRange.CellsStatus.GetOldStyle(row, i));

                                                        RangeUtils.CheckAndRemoveMarks(activeExRange, activeRange.GetColorForCellsStatus(row), Options.MarkMode, format);
                                                    }
                                                    if (Options.AddStatusColumn)
                                                    {
                                                        // We have to check if there are previously marked cells
                                                        RangeUtils.CheckAndRemoveMarkInStatusColumn(activeExRange, activeRange.GetColorForCellsStatus(row), Options.MarkMode);
                                                    }

                                                    // Entire active row, including hidden columns
                                                    Range rowRange = activeExRange.EntireRow;
                                                    if (rowRange != null)
                                                    {
                                                        try
                                                        {
                                                            // Entire opposite row, including hidden columns
                                                            Range xlRowCopy = oppositeExRange.EntireRow;
                                                            if (xlRowCopy != null)
                                                            {
                                                                try
                                                                {
                                                                    List<ExcelBorderInfo> borderSaveRow1 = new List<ExcelBorderInfo>();
                                                                    bool isBorderSaved1 = false;

                                                                    if (row > 0 && Options.MarkMode == MakeDiffs.MarkModeFlags.TextColor)
                                                                    {
                                                                        Range rangeOverlap = activeRange.GetExcelRange(row - 1);
                                                                        if (rangeOverlap != null)
                                                                        {
                                                                            try
                                                                            {
                                                                                isBorderSaved1 = RangeUtils.ClearBordersStoreInfo(rangeOverlap, XlBordersIndex.xlEdgeBottom, ref borderSaveRow1);
                                                                            }
                                                                            finally
                                                                            {
                                                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeOverlap);
                                                                            }
                                                                        }
                                                                    }

                                                                    bool isBorderSaved2 = false;
                                                                    List<ExcelBorderInfo> borderSaveRow2 = new List<ExcelBorderInfo>();

                                                                    if (xlCrossRef > 0)
                                                                    {
                                                                        Range rangeOverlap = oppositeRange.GetExcelRange(xlCrossRef - 1);
                                                                        if (rangeOverlap != null)
                                                                        {
                                                                            try
                                                                            {
                                                                                isBorderSaved2 = RangeUtils.ClearBordersStoreInfo(rangeOverlap, XlBordersIndex.xlEdgeBottom, ref borderSaveRow2);
                                                                            }
                                                                            finally
                                                                            {
                                                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeOverlap);
                                                                            }
                                                                        }
                                                                    }

                                                                    xlRowCopy.Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing);

                                                                    Range previousRow = xlRowCopy.get_Offset(-1, 0);
                                                                    if (previousRow != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            previousRow.Locked = false;
                                                                            if (Options.AddStatusColumn)
                                                                            {
                                                                                try
                                                                                {
                                                                                    Range previousRowFirstCell = ObroVik.AddIns.XL.adxRangeUtils.GetCells(previousRow, 1, 1);
                                                                                    if (previousRowFirstCell != null)
                                                                                    {
                                                                                        previousRowFirstCell.ClearFormats();
                                                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(previousRowFirstCell);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                }
                                                                            }
                                                                            RangeUtils.ClearBottomBorder(previousRow);

                                                                            if (hasHiddenOrBlankRows)
                                                                            {
                                                                                for (int col = 0; col < activeRange.CellsStatus.Columns; col++)
                                                                                {
                                                                                    int xlCrossCol = activeRange.CellsStatus.GetCellCrossReference(row, col);
                                                                                    if (xlCrossCol >= 0)
                                                                                    {
                                                                                        // Copy an active cell to the opposite
                                                                                        Range destRange = activeRange.GetExcelRange(row, col);
                                                                                        // Obtain an opposite cell range
                                                                                        Range oppositeCell = oppositeRange.GetExcelRange(xlCrossRef, xlCrossCol);

                                                                                        // Check window before insert
                                                                                        if (!this.IsTheSameBook || workPane.ID == "2")
												                                        {
                                                                                            oppositePane.ExcelWindow.Activate();
                                                                                        }
                                                                                        // Copy destRange To oppositeRange
                                                                                        DoMoveData(destRange, oppositeCell);
                                                                                        // Activate active worksheet window
                                                                                        if (!this.IsTheSameBook || workPane.ID == "2")
                                                                                        {
                                                                                            workPane.ExcelWindow.Activate();
                                                                                        }

                                                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(destRange);
                                                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeCell);
                                                                                    }
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                Range destRange = activeRange.GetExcelRange(row);
                                                                                // Obtain an opposite cell range
                                                                                Range oppositeCell = oppositeRange.GetExcelRange(xlCrossRef, 0);

                                                                                // Check window before insert
                                                                                if (!this.IsTheSameBook || workPane.ID == "2")
												                                {
                                                                                    oppositePane.ExcelWindow.Activate();
                                                                                }
                                                                                // Copy destRange To oppositeRange
                                                                                DoMoveData(destRange, oppositeCell);
                                                                                // Activate active worksheet window
                                                                                if (!this.IsTheSameBook || workPane.ID == "2")
                                                                                {
                                                                                    workPane.ExcelWindow.Activate();
                                                                                }

                                                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(destRange);
                                                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeCell);
                                                                            }

                                                                            // Expand status range
                                                                            oppositeRange.CellsStatus.ExpandRange(xlCrossRef, 1, activeRange.CellsStatus, row);
                                                                            // Refresh line cross reference
                                                                            oppositeRange.CellsStatus.SetRowCrossReference(xlCrossRef, row);
                                                                            // Clear status in row
                                                                            activeRange.CellsStatus[row] = MakeDiffs.CellDiffStatus.None;

                                                                            if (isBorderSaved1)
                                                                            {
                                                                                Range destTopBorder = activeRange.GetExcelRange(row - 1);
                                                                                if (destTopBorder != null)
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        RangeUtils.ReturnBordersFromInfo(destTopBorder, XlBordersIndex.xlEdgeBottom, borderSaveRow1);
                                                                                    }
                                                                                    finally
                                                                                    {
                                                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(destTopBorder);
                                                                                    }
                                                                                }
                                                                            }
                                                                            if (isBorderSaved2)
                                                                            {
                                                                                Range oppositeTopBorder = oppositeRange.GetExcelRange(xlCrossRef - 1);
                                                                                if (oppositeTopBorder != null)
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        RangeUtils.ReturnBordersFromInfo(oppositeTopBorder, XlBordersIndex.xlEdgeBottom, borderSaveRow2);
                                                                                    }
                                                                                    finally
                                                                                    {
                                                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeTopBorder);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        finally
                                                                        {
                                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(previousRow);
                                                                        }
                                                                    }
                                                                }
                                                                finally
                                                                {
                                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlRowCopy);
                                                                }
                                                            }
                                                        }
                                                        finally
                                                        {
                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rowRange);
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeExRange);
                                                }

                                            }
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(activeExRange);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (args != null && args.Cancel)
                    {
                        break;
                    }
                }
            }
            finally
            {
                if (args != null)
                {
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);
                }

                if (!string.IsNullOrEmpty(prevSelection))
                {
                    try
                    {
                        oppositePane.ExcelWindow.Activate();
                        Range currRange = oppositeRange.Worksheet.get_Range(prevSelection, Type.Missing);
                        if (currRange != null)
                        {
                            try
                            {
                                currRange.Select();
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(currRange);
                            }
                        }
                        workPane.ExcelWindow.Activate();
                    }
                    catch
                    {
                    }
                }

                if (!Options.AutoSelectDiff)
                {
                    try
                    {
                        Range undoRedoBlockDataRange = activeRange.Worksheet.get_Range(undoRedoBlock.ActiveWindowRange, Type.Missing);
                        if (undoRedoBlockDataRange != null)
                        {
                            try
                            {
                                undoRedoBlockDataRange.Select();
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(undoRedoBlockDataRange);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (undoRedoBlock.Count > 0)
                {
                    UndoRedoList.CommitBlock(undoRedoBlock);
                }

                AddinManager.GetInstance().ExcelApp.DisplayAlerts = true;
                AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                EnableScrollManager();
            }
            return DoTrySelectAnotherDiffAfterAction(workPane, oppositePane, activeRange, oppositeRange);
        }

        internal bool DoReplaceSelectedDiffs(ITaskPaneBase workPane)
        {
            ITaskPaneBase oppositePane = null;
            AppRange activeRange = null;
            AppRange oppositeRange = null;
            BuildAppRanges(workPane.ID, ref oppositePane, ref activeRange, ref oppositeRange);

            EnsureOppositeWorksheetVisible(oppositeRange, oppositePane, workPane.ExcelWindow);

            RunMethodArgs args = null;
            UndoRedoList.ClearRedo();

            UndoRedoBlock undoRedoBlock = UndoRedoList.StartBlock(workPane, oppositePane, activeRange, oppositeRange);

            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
            AddinManager.GetInstance().ExcelApp.EnableEvents = false;
            try
            {
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = false;
            }
            catch
            {
            }
            DisableScrollManager();

            string prevSelection = string.Empty;
            try
            {
                if (this.CheckCountBeforeOperation(activeRange, MakeDiffs.CellDiffStatus.Update, ref args))
                {
                    return true;
                }

                if (!this.IsTheSameBook || workPane.ID == "2")
                {
                    // Remember current selection in opposite sheet
                    Range currRange = oppositePane.ExcelWindow.RangeSelection;
                    try
                    {
                        prevSelection = currRange.get_AddressLocal(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(currRange);
                    }
                }

                foreach (AreaPos area in activeRange.Areas)
                {
                    for (int row = area.top; row <= area.bottom; row++)
                    {
                        if (args != null && args.Cancel) break;
                        if ((row >= 0) && (row < activeRange.CellsStatus.Rows))
                        {
                            if ((row > 0) && (row % 5 == 0))
                            {
                                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                                AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                            }

                            // There is update
                            if (activeRange.CellsStatus[row] == MakeDiffs.CellDiffStatus.Update)
                            {
                                if (args != null)
                                {
                                    args.Position += 1;
                                }
                                int xlCrossRef = activeRange.CellsStatus.GetRowCrossReference(row);
                                if (xlCrossRef >= 0)
                                {
                                    for (int col = area.left; col <= area.right; ++col)
                                    {
                                        if (activeRange.CellsStatus[row, col] == MakeDiffs.CellDiffStatus.Update)
                                        {
                                            int xlCrossCol = oppositeRange.FindIndexBySequenceNumber(activeRange, row, col, MakeDiffs.CellDiffStatus.Update, xlCrossRef);
                                            if (xlCrossCol < 0)
                                            {
                                                if (args != null)
                                                {
                                                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);
                                                    args = null;
                                                }

                                                Range cellRange = activeRange.GetExcelRange(row, col);
                                                if (cellRange != null)
                                                {
                                                    try
                                                    {
                                                        cellRange.Select();
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cellRange);
                                                    }

                                                }
                                                ObroVik.AddIns.Common.Messages.ShowError(
                                                    AddinImages.compare_worksheets_all_16_64,
                                                    Localization.messages.msgCannotFindRefCellUpdate,
                                                    Localization.strings.ProductNameShort);
                                                return true;

                                            }

                                            // Replace an active cell in oppRange
                                            bool isBorderSaved1 = false;
                                            List<ExcelBorderInfo> borderSaveRow1 = new List<ExcelBorderInfo>();

                                            if (row > 0)
                                            {
                                                Range rangeOverlap = activeRange.GetExcelRange(row - 1, col);
                                                if (rangeOverlap != null)
                                                {
                                                    try
                                                    {
                                                        isBorderSaved1 = RangeUtils.ClearBordersStoreInfo(rangeOverlap, XlBordersIndex.xlEdgeBottom, ref borderSaveRow1);
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeOverlap);
                                                    }
                                                }
                                            }

                                            bool isBorderSaved2 = false;
                                            List<ExcelBorderInfo> borderSaveRow2 = new List<ExcelBorderInfo>();

                                            if (xlCrossRef > 0)
                                            {
                                                Range rangeOverlap = oppositeRange.GetExcelRange(xlCrossRef - 1, xlCrossCol);
                                                if (rangeOverlap != null)
                                                {
                                                    try
                                                    {
                                                        isBorderSaved2 = RangeUtils.ClearBordersStoreInfo(rangeOverlap, XlBordersIndex.xlEdgeBottom, ref borderSaveRow2);
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeOverlap);
                                                    }
                                                }
                                            }

                                            Range xlDestRange = activeRange.GetExcelRange(row, col);
                                            if (xlDestRange != null)
                                            {
                                                try
                                                {
                                                    Range xlOppRange = oppositeRange.GetExcelRange(xlCrossRef, xlCrossCol);
                                                    if (xlOppRange != null)
                                                    {
                                                        try
                                                        {
                                                            UndoRedoMoveDiff moveDiff = new UndoRedoMoveDiff(workPane, activeRange, row, col, xlDestRange,
                                                                                               oppositePane, oppositeRange, xlCrossRef, xlCrossCol, xlOppRange,
                                                                                               DoMoveData
                                                                                               );
                                                            if (!Options.MarkRowsWithStatusColumnOnly)
                                                            {
                                                                RangeUtils.CheckAndRemoveMarks(xlDestRange, Options.Color3, Options.MarkMode, activeRange.CellsStatus.GetOldStyle(row, col));
                                                                RangeUtils.CheckAndRemoveMarks(xlOppRange, Options.Color3, Options.MarkMode, oppositeRange.CellsStatus.GetOldStyle(xlCrossRef, xlCrossCol));
                                                            }
                                                            try
                                                            {
                                                                // Check window before insert
                                                                if (!this.IsTheSameBook || workPane.ID == "2")
												                {
                                                                    oppositePane.ExcelWindow.Activate();
                                                                }
                                                                // Copy destRange To oppositeRange
                                                                DoMoveData(xlDestRange, xlOppRange);
                                                                // Activate active worksheet window
                                                                if (!this.IsTheSameBook || workPane.ID == "2")
                                                                {
                                                                    workPane.ExcelWindow.Activate();
                                                                }

                                                                undoRedoBlock.Add(moveDiff);
                                                            }
                                                            catch
                                                            {
                                                                if (!Options.MarkRowsWithStatusColumnOnly)
                                                                {
                                                                    RangeUtils.AddMarks(xlDestRange, Options.Color3, Options.MarkMode);
                                                                    RangeUtils.AddMarks(xlOppRange, Options.Color3, Options.MarkMode);
                                                                }
                                                                if (isBorderSaved1)
                                                                {
                                                                    Range destTopBorder = activeRange.GetExcelRange(row - 1, col);
                                                                    if (destTopBorder != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            RangeUtils.ReturnBordersFromInfo(destTopBorder, XlBordersIndex.xlEdgeBottom, borderSaveRow1);
                                                                        }
                                                                        finally
                                                                        {
                                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(destTopBorder);
                                                                        }
                                                                    }
                                                                }
                                                                throw;
                                                            }
                                                        }
                                                        finally
                                                        {
                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(xlOppRange);
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlDestRange);
                                                }
                                            }

                                            // Clear status for cell
                                            activeRange.CellsStatus[row, col] = MakeDiffs.CellDiffStatus.None;
                                            oppositeRange.CellsStatus[xlCrossRef, xlCrossCol] = MakeDiffs.CellDiffStatus.None;

                                            if (isBorderSaved1)
                                            {
                                                Range destTopBorder = activeRange.GetExcelRange(row - 1, col);
                                                if (destTopBorder != null)
                                                {
                                                    try
                                                    {
                                                        RangeUtils.ReturnBordersFromInfo(destTopBorder, XlBordersIndex.xlEdgeBottom, borderSaveRow1);
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(destTopBorder);
                                                    }
                                                }
                                            }
                                            if (isBorderSaved2)
                                            {
                                                Range oppositeTopBorder = oppositeRange.GetExcelRange(xlCrossRef - 1, xlCrossCol);
                                                if (oppositeTopBorder != null)
                                                {
                                                    try
                                                    {
                                                        RangeUtils.ReturnBordersFromInfo(oppositeTopBorder, XlBordersIndex.xlEdgeBottom, borderSaveRow2);
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oppositeTopBorder);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Clean status column
                                    activeRange.CleanStatusColumn(row);
                                    oppositeRange.CleanStatusColumn(xlCrossRef);
                                }
                            }
                        }
                    }
                    if (args != null && args.Cancel)
                    {
                        break;
                    }
                }
            }
            finally
            {
                if (args != null)
                {
                    FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)2, IntPtr.Zero);
                }

                if (!string.IsNullOrEmpty(prevSelection))
                {
                    try
                    {
                        oppositePane.ExcelWindow.Activate();
                        Range currRange = oppositeRange.Worksheet.get_Range(prevSelection, Type.Missing);
                        if (currRange != null)
                        {
                            try
                            {
                                currRange.Select();
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(currRange);
                            }
                        }
                        workPane.ExcelWindow.Activate();
                    }
                    catch
                    {
                    }
                }

                if (!Options.AutoSelectDiff)
                {
                    try
                    {
                        Range undoRedoBlockDataRange = activeRange.Worksheet.get_Range(undoRedoBlock.ActiveWindowRange, Type.Missing);
                        if (undoRedoBlockDataRange != null)
                        {
                            try
                            {
                                undoRedoBlockDataRange.Select();
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(undoRedoBlockDataRange);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (undoRedoBlock.Count > 0)
                {
                    UndoRedoList.CommitBlock(undoRedoBlock);
                }

                AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                AddinManager.GetInstance().ExcelApp.DisplayAlerts = true;
                AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                EnableScrollManager();
            }
            return DoTrySelectAnotherDiffAfterAction(workPane, oppositePane, activeRange, oppositeRange);
        }
    }
}
