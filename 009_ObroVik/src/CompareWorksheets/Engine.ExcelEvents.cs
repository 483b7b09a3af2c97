/*
 * Reacts to Excel events for a comparison of two worksheets, each shown in its own window with a
 * task pane whose ID is "1" or "2". The window and sheet activation handlers enable a pane only
 * while its window shows the sheet held in _worksheet1 or _worksheet2, and mark the other pane
 * OppositePaneMissed when a stored sheet name can't be read. Selection changes are handed to the
 * _sheetSelectionChanged action, and DoHandleSheetSelectionChange turns the selection into areas
 * relative to the compared range plus a combined diff status for the pane's controls. Closing a
 * compared workbook is canceled in WorkbookBeforeClose and finished later in
 * WorkbookClosingCallback after the user picks an option. DoSelectPrevDiff moves both windows to
 * the previous difference with events and screen updates off.
 */
using System;
using MakeDiffs;
using ObroVik.MSO;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ObroVik.AddIns.Templates;
using AdxHelper;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    internal partial class Engine : EngineBase
    {
        /// <summary>
        /// Keeps the two panes consistent when an Excel window is activated. Only the pane whose
        /// stored window handle equals the activated window is examined; the two branches are
        /// mirror images with the pane roles swapped. If the activated window belongs to neither
        /// pane, nothing changes.
        /// </summary>
        private void ExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            // A pane counts if it has the right ID and is either Visible or flagged ActualPane, so
            // a pane that is hidden but still current is found too. Either lookup may return null.
            ITaskPaneBase workPane1 = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && (x.Visible || x.ActualPane)); });
            ITaskPaneBase workPane2 = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && (x.Visible || x.ActualPane)); });
            // The handle is what ties a window to a pane, because panes store ExcelWindowHandle
            // rather than the window object.
            IntPtr windowHnd = WindowUtils.GetWindowHandle(window as Excel.Window);
            if (workPane1 != null && workPane1.ExcelWindowHandle == windowHnd)
            {
                string worksheetname = string.Empty;
                bool isWorksheet1 = false;
                // Records whether the opposite pane existed at the time of activation; it decides
                // below whether pane 1 is told that its partner is missing.
                bool oppisDocOpenOnActivate = (workPane2 != null);

                // ActiveSheet is cast with as, so a chart sheet or any non-worksheet gives null,
                // isWorksheet1 stays false, and pane 1 ends up disabled.
                Excel._Worksheet sh = (window as Excel.Window).ActiveSheet as Excel._Worksheet;
                if (sh != null)
                {
                    try
                    {
                        // Reading the name of the stored worksheet can throw; the inner catch
                        // swallows it and leaves the name empty, which then fails the comparison
                        // with the active sheet and signals the missing-pane case further down.
                        try { worksheetname = _worksheet1 != null ? _worksheet1.Name : string.Empty; } catch { }
                        // Sheets are matched by name only, within the window already known to
                        // belong to pane 1.
                        isWorksheet1 = (sh.Name == worksheetname);
                    }
                    finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(sh); }
                }
                // Pane 1 is enabled only while its window shows the compared sheet; any other
                // sheet greys it out.
                if (isWorksheet1 == false)
                {
                    workPane1.Enabled = false;
                }
                else
                {
                    workPane1.Enabled = true;
                    // Pane 1 is on the right sheet but pane 2 was not found, so pane 1 is put into
                    // the OppositePaneMissed state.
                    if (!oppisDocOpenOnActivate)
                    {
                        workPane1.State = PaneState.OppositePaneMissed;
                    }
                }
                // Whenever window 1 is active, pane 2 is disabled, so just one pane is usable at a
                // time.
                if (workPane2 != null)
                {
                    workPane2.Enabled = false;
                    // An empty name means _worksheet1 was null, its name could not be read, or the
                    // active sheet was not a worksheet (the name is only read when sh is
                    // non-null); in each case pane 2 is told its partner is missing.
                    if (string.IsNullOrEmpty(worksheetname))
                    {
                        workPane2.State = PaneState.OppositePaneMissed;
                    }
                }
            }
            else if (workPane2 != null && workPane2.ExcelWindowHandle == windowHnd)
            {
                // Same steps as the branch above with panes 1 and 2 and _worksheet1 and
                // _worksheet2 exchanged.
                string worksheetname = string.Empty;
                bool isWorksheet2 = false;
                bool oppisDocOpenOnActivate = (workPane1 != null);

                Excel._Worksheet sh = (window as Excel.Window).ActiveSheet as Excel._Worksheet;
                if (sh != null)
                {
                    try
                    {
                        // As for pane 1, a failure to read the stored sheet's name is swallowed
                        // and leaves the name empty.
                        try { worksheetname = _worksheet2 != null ? _worksheet2.Name : string.Empty; } catch { }
                        isWorksheet2 = (sh.Name == worksheetname);
                    }
                    finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(sh); }
                }
                if (isWorksheet2 == false)
                {
                    workPane2.Enabled = false;
                }
                else
                {
                    workPane2.Enabled = true;
                    if (!oppisDocOpenOnActivate)
                    {
                        workPane2.State = PaneState.OppositePaneMissed;
                    }
                }
                // Activating window 2 always disables pane 1, and an empty stored name marks pane
                // 1 as missing its partner.
                if (workPane1 != null)
                {
                    workPane1.Enabled = false;
                    if (string.IsNullOrEmpty(worksheetname))
                    {
                        workPane1.State = PaneState.OppositePaneMissed;
                    }
                }
            }
       }

        /// <summary>
        /// Only forwards the event; the work is left to the _sheetSelectionChanged action object,
        /// and nothing happens when that field is null.
        /// </summary>
        private void ExcelEvents_SheetSelectionChange(object sender, object sheet, object range)
        {
            if (_sheetSelectionChanged != null)
            {
                _sheetSelectionChanged.DoAction(null);
            }
        }
        /// <summary>
        /// Works out which compared sheet holds the active selection, then rebuilds that range's
        /// Areas and Status from the selection and passes them to the pane's controls. Any
        /// exception is logged and shown to the user instead of reaching Excel.
        /// </summary>
        private void DoHandleSheetSelectionChange()
        {
            if (IsActive == true)
            {
                try
                {
                    // ActiveSheet is cast with as, so a chart sheet yields null and the method
                    // does nothing.
                    Excel._Worksheet targetWorksheet = AddinManager.GetInstance().ExcelApp.ActiveSheet as Excel._Worksheet;
                    if (targetWorksheet != null)
                    {
                        Excel._Workbook targetWorkbook = targetWorksheet.Parent as Excel._Workbook;
                        if (targetWorkbook != null)
                        {
                            try
                            {
                                ITaskPaneBase workPane = null;
                                AppRange targetAppRange = null;
                                // When both compared sheets live in one workbook, both tests use
                                // _workbook1's full name and only the sheet name tells the sides
                                // apart; if both tests matched, the second assignment would win.
                                if (IsTheSameBook)
                                {
                                    if (targetWorkbook.FullName == _workbook1.FullName && targetWorksheet.Name == WorkbookInfo1.Sheet)
                                    {
                                        targetAppRange = AppCurrentRange1;
                                        workPane = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && ((x as ITaskPaneBase).Visible || (x as ITaskPaneBase).ActualPane)); });
                                    }
                                    if (targetWorkbook.FullName == _workbook1.FullName && targetWorksheet.Name == WorkbookInfo2.Sheet)
                                    {
                                        targetAppRange = AppCurrentRange2;
                                        workPane = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && ((x as ITaskPaneBase).Visible || (x as ITaskPaneBase).ActualPane)); });
                                    }
                                }
                                else
                                {
                                    if (targetWorkbook.FullName == _workbook1.FullName && targetWorksheet.Name == WorkbookInfo1.Sheet)
                                    {
                                        targetAppRange = AppCurrentRange1;
                                        workPane = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && ((x as ITaskPaneBase).Visible || (x as ITaskPaneBase).ActualPane)); });
                                    }
                                    if (targetWorkbook.FullName == _workbook2.FullName && targetWorksheet.Name == WorkbookInfo2.Sheet)
                                    {
                                        targetAppRange = AppCurrentRange2;
                                        workPane = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && ((x as ITaskPaneBase).Visible || (x as ITaskPaneBase).ActualPane)); });
                                    }
                                }
                                // A null targetAppRange means the selection is on neither compared
                                // sheet, so nothing is updated.
                                if (targetAppRange != null)
                                {
                                    // Selection is cast with as, so selecting a shape or chart
                                    // gives null and the update is skipped.
                                    Excel.Range sel = AddinManager.GetInstance().ExcelApp.Selection as Excel.Range;
                                    if (sel != null)
                                    {
                                        try
                                        {
                                            // GetCurrentRange returns the Excel range the compared
                                            // data occupies; it is released in the finally below.
                                            Excel.Range currentRange = targetAppRange.GetCurrentRange();
                                            if (currentRange != null)
                                            {
                                                try
                                                {
                                                    Excel.Range intersect = null;
                                                    try
                                                    {
                                                        // A failing Intersect call is treated the same as no
                                                        // overlap, sending the code into the outside-range
                                                        // branch.
                                                        intersect = AddinManager.GetInstance().ExcelApp.Intersect(sel, currentRange);
                                                    }
                                                    catch { }
                                                    if (intersect == null)
                                                    {//selection is outside range. Make as full Unchanged
                                                        // With no overlap, one area is stored that places
                                                        // the selection relative to the range: zero-based
                                                        // offsets inside it, -1 for before its first row or
                                                        // column, and CellsStatus.Rows or
                                                        // CellsStatus.Columns for past its last.
                                                        ObroVik.AddIns.XL.adxRangeUtils.TExcelRangePos selPos = ObroVik.AddIns.XL.adxRangeUtils.GetRangePos(sel);
                                                        ObroVik.AddIns.XL.adxRangeUtils.TExcelRangePos rangePos = ObroVik.AddIns.XL.adxRangeUtils.GetRangePos(currentRange);

                                                        targetAppRange.Areas.Clear();
                                                        AreaPos pos = new AreaPos();
                                                        // Example: range at rows 5 to 14. A selection
                                                        // starting on row 3 gives top = -1, one starting on
                                                        // row 8 gives 8 - 5 = 3, and one starting on row 20
                                                        // gives top = CellsStatus.Rows.
                                                        if (selPos.TopLeft.Row < rangePos.TopLeft.Row) { pos.top = -1; }
                                                        else if (selPos.TopLeft.Row > rangePos.BottomRight.Row) { pos.top = targetAppRange.CellsStatus.Rows; }
                                                        else { pos.top = selPos.TopLeft.Row - rangePos.TopLeft.Row; }

                                                        if (selPos.TopLeft.Column < rangePos.TopLeft.Column) { pos.left = -1; }
                                                        else if (selPos.TopLeft.Column > rangePos.BottomRight.Column) { pos.left = targetAppRange.CellsStatus.Columns; }
                                                        else { pos.left = selPos.TopLeft.Column - rangePos.TopLeft.Column; }

                                                        // The bottom and right edges test the far side
                                                        // first, so a selection that runs past the range's
                                                        // end gets the CellsStatus.Rows or
                                                        // CellsStatus.Columns marker even when it starts
                                                        // inside.
                                                        if (selPos.BottomRight.Row > rangePos.BottomRight.Row) { pos.bottom = targetAppRange.CellsStatus.Rows; }
                                                        else if (selPos.BottomRight.Row < rangePos.TopLeft.Row) { pos.bottom = -1; }
                                                        else { pos.bottom = selPos.BottomRight.Row - rangePos.TopLeft.Row; }

                                                        if (selPos.BottomRight.Column > rangePos.BottomRight.Column) { pos.right = targetAppRange.CellsStatus.Columns; }
                                                        else if (selPos.BottomRight.Column < rangePos.TopLeft.Column) { pos.right = -1; }
                                                        else { pos.right = selPos.BottomRight.Column - rangePos.TopLeft.Column; }

                                                        targetAppRange.Areas.Add(pos);
                                                        // A selection outside the range is reported as
                                                        // Unchanged no matter what the range contains.
                                                        targetAppRange.Status = CellDiffStatus.Unchanged;
                                                    }
                                                    else
                                                    {
                                                        // Status starts at Unchanged and has the status of
                                                        // each covered row OR-ed into it below.
                                                        targetAppRange.Status = CellDiffStatus.Unchanged;

                                                        bool hasNewData = false;
                                                        ObroVik.AddIns.XL.adxRangeUtils.TExcelRangePos rangePos = ObroVik.AddIns.XL.adxRangeUtils.GetRangePos(currentRange);

                                                        // Each area of a possibly multi-area intersection
                                                        // becomes its own AreaPos, converted to offsets from
                                                        // the range's top-left cell.
                                                        targetAppRange.Areas.Clear();
                                                        Excel.Areas areas = intersect.Areas;
                                                        if (areas != null)
                                                        {
                                                            try
                                                            {
                                                                // Excel's Areas collection is 1-based, hence i
                                                                // starts at 1 and runs to Count inclusive.
                                                                for (int i = 1; i <= areas.Count; i++)
                                                                {
                                                                    Excel.Range area = areas[i];
                                                                    if (area != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            ObroVik.AddIns.XL.adxRangeUtils.TExcelRangePos areaPos = ObroVik.AddIns.XL.adxRangeUtils.GetRangePos(area);
                                                                            // Example: range top-left at row 5, column 2, and
                                                                            // area B7:D9 (rows 7 to 9, columns 2 to 4) give top
                                                                            // 2, bottom 4, left 0, right 2.
                                                                            AreaPos pos = new AreaPos()
                                                                            {
                                                                                top = areaPos.TopLeft.Row - rangePos.TopLeft.Row,
                                                                                bottom = areaPos.TopLeft.Row - rangePos.TopLeft.Row + (areaPos.BottomRight.Row - areaPos.TopLeft.Row),
                                                                                left = areaPos.TopLeft.Column - rangePos.TopLeft.Column,
                                                                                right = areaPos.TopLeft.Column - rangePos.TopLeft.Column + (areaPos.BottomRight.Column - areaPos.TopLeft.Column),
                                                                            };

                                                                            // Walks the area's rows, merging each row's status
                                                                            // into the pane's status until the answer can no
                                                                            // longer change.
                                                                            for (int row = pos.top; row <= pos.bottom; row++)
                                                                            {
                                                                                // Once Newdata and Changed or Deleted are all
                                                                                // present, more rows add nothing that matters. The
                                                                                // break only leaves this area's row loop; later
                                                                                // areas are still added and break at once on this
                                                                                // same test.
                                                                                if ((targetAppRange.Status & CellDiffStatus.Newdata) > 0 && ((targetAppRange.Status & CellDiffStatus.Changed) > 0 || (targetAppRange.Status & CellDiffStatus.Deleted) > 0))
                                                                                {//we don't need to rip through all area. we already get answer
                                                                                    break;
                                                                                }
                                                                                // The single-index CellsStatus[row] is merged for
                                                                                // the whole row, so it can bring in Newdata from
                                                                                // columns outside the selected area.
                                                                                targetAppRange.Status |= targetAppRange.CellsStatus[row];
                                                                                // To confirm that Newdata really lies inside the
                                                                                // area, the row's cells are checked one by one
                                                                                // across just the area's columns; one hit is enough
                                                                                // for the rest of the selection.
                                                                                if (!hasNewData && (targetAppRange.CellsStatus[row] & CellDiffStatus.Newdata) > 0)
                                                                                {
                                                                                    for (int col = pos.left; col <= pos.right; col++)
                                                                                    {
                                                                                        if ((targetAppRange.CellsStatus[row, col] & CellDiffStatus.Newdata) > 0)
                                                                                        {
                                                                                            hasNewData = true;
                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                }
                                                                                // Checked again after merging so a row that
                                                                                // completes the combination stops the loop at once.
                                                                                if ((targetAppRange.Status & CellDiffStatus.Newdata) > 0 && ((targetAppRange.Status & CellDiffStatus.Changed) > 0 || (targetAppRange.Status & CellDiffStatus.Deleted) > 0))
                                                                                {//we don't need to rip through all area. we already get answer
                                                                                    break;
                                                                                }
                                                                            }

                                                                            // The area is stored even when its row loop ended
                                                                            // early, so Areas always mirrors the intersection's
                                                                            // areas.
                                                                            targetAppRange.Areas.Add(pos);
                                                                        }
                                                                        finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(area); }
                                                                    }
                                                                }
                                                            }
                                                            finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(areas); }
                                                        }
                                                        // Newdata seen only in whole-row statuses, with no
                                                        // cell of the selection holding it, is stripped, so
                                                        // the pane reports new data only when the selected
                                                        // cells contain some.
                                                        if (!hasNewData)
                                                        {//Delete Empty New value from Status
                                                            targetAppRange.Status &= ~CellDiffStatus.Newdata;
                                                        }
                                                    }
                                                    if (workPane != null)
                                                    {
                                                        // The pane's controls are updated from the final
                                                        // Status and areas; a pane without an inner control
                                                        // is skipped.
                                                        workPane.InnerControl?.EnableDisableControls(workPane, targetAppRange.Status, targetAppRange, true);
                                                    }
                                                }
                                                finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(currentRange); }
                                            }
                                        }
                                        finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(sel); }
                                    }
                                }
                            }
                            finally
                            {
                                // The workbook COM reference taken from the worksheet's Parent is
                                // released here whatever happened above.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(targetWorkbook);
                            }
                        }
                    }
                }catch (Exception ex)
                {
                    // Errors are logged under the method's name and also shown as a message box
                    // with the product's short name.
                    AddinManager.Logger.AddException("DoHandleSheetSelectionChange", ex);
                    ObroVik.AddIns.Common.Messages.ShowError(AddinImages.compare_worksheets_all_16_64, "Error: " + System.Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
                }
            }
        }

        /// <summary>
        /// On a sheet switch, enables or disables the visible pane that sits in the active window,
        /// depending on whether the newly active sheet is that pane's compared sheet.
        /// </summary>
        private void ExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (IsActive == true)
            {
                // The active window is used to find the pane, while the sheet comes from the event
                // argument; the window is released in the finally.
                Excel.Window window = AddinManager.GetInstance().ExcelApp.ActiveWindow;
                if (window != null)
                {
                    try
                    {
                        // Pane 1 is tried first and pane 2 only when no visible pane 1 sits in
                        // this window; hidden panes are ignored here, unlike in the window
                        // activation handler.
                        ITaskPaneBase workPane = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && (x as ITaskPaneBase).Visible && (x as ITaskPaneBase).ExcelWindowHandle == WindowUtils.GetWindowHandle(window)); });
                        if (workPane == null)
                        {
                            workPane = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && (x as ITaskPaneBase).Visible && (x as ITaskPaneBase).ExcelWindowHandle == WindowUtils.GetWindowHandle(window)); });
                        }
                        if (workPane != null)
                        {
                            // A non-worksheet sheet, such as a chart, gives null and nothing
                            // changes.
                            Excel._Worksheet targetWorksheet = hostObj as Excel._Worksheet;
                            if (targetWorksheet != null)
                            {
                                // A pane carries only one ID, so at most one of this block and the
                                // next one runs.
                                if (workPane.ID == "1")
                                {
                                    string worksheetname = string.Empty;
                                    // A failing name read leaves the name empty, which can't match
                                    // the activated sheet and also triggers the missing-partner
                                    // handling.
                                    try { worksheetname = _worksheet1 != null ? _worksheet1.Name : string.Empty; } catch { }
                                    if (worksheetname != targetWorksheet.Name)
                                    {
                                        workPane.Enabled = false;
                                        // When pane 1's sheet name is unavailable, the opposite
                                        // pane, visible or ActualPane, is told that its partner is
                                        // missing.
                                        if (string.IsNullOrEmpty(worksheetname))
                                        {
                                            ITaskPaneBase oppWorkPane = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && ((x as ITaskPaneBase).Visible || (x as ITaskPaneBase).ActualPane)); });
                                            if (oppWorkPane != null)
                                            {
                                                oppWorkPane.State = PaneState.OppositePaneMissed;
                                            }
                                        }
                                    }
                                    else { if (workPane.Enabled == false) { workPane.Enabled = true; } }
                                }

                                // Mirror of the pane 1 block using _worksheet2 and pane 1 as the
                                // opposite pane.
                                if (workPane.ID == "2") 
                                {
                                    string worksheetname = string.Empty;
                                    try { worksheetname = _worksheet2 != null ? _worksheet2.Name : string.Empty; } catch { }
                                    if (worksheetname != targetWorksheet.Name)
                                    {
                                        workPane.Enabled = false;
                                        if (string.IsNullOrEmpty(worksheetname))
                                        {
                                            ITaskPaneBase oppWorkPane = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && ((x as ITaskPaneBase).Visible || (x as ITaskPaneBase).ActualPane)); });
                                            if (oppWorkPane != null)
                                            {
                                                oppWorkPane.State = PaneState.OppositePaneMissed;
                                            }
                                        }
                                    }
                                    else { if (workPane.Enabled == false) { workPane.Enabled = true; } }
                                }
                            }
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
                    }
                }
            }
        }

        /// <summary>
        /// Stops the user from closing either compared workbook while the comparison is active,
        /// unless AllowCloseWorkbooks is set. The close is canceled here and replayed later through
        /// WorkbookClosingCallback, which shows the choice dialog.
        /// </summary>
        private void ExcelEvents_WorkbookBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
        {
            if (IsActive == true && AllowCloseWorkbooks == false)
            {
                if (e.HostObject is Excel._Workbook wb)
                {
                    // A workbook with an empty FullName can't match either stored path and is
                    // allowed to close.
                    if (string.IsNullOrEmpty(wb.FullName) == false)
                    {
                        // Paths are compared after ToLower, so a difference only in letter case
                        // still counts as a match; workbook 1 is tested first.
                        if (wb.FullName.ToLower() == WorkbookInfo1.WorkbookFullName.ToLower())
                        {
                            // The scroll manager is switched off before canceling;
                            // WorkbookClosingCallback turns it back on when it returns early on
                            // the no-difference path or after a Cancel in the dialog.
                            DisableScrollManager();
                            e.Cancel = true;

                            // The workbook being closed is brought to the front so the dialog that
                            // follows relates to it.
                            ObroVik.AddIns.XL.adxWorkbookUtils.ActivateIfNotActive((Excel.Workbook)_workbook1);

                            Excel._Worksheet worksheet = null;
                            // The worksheet chosen here travels in the tuple and later decides
                            // which sheet is unprotected on save and which pane the remove-marks
                            // and restore options act on.
                            if (!IsTheSameBook)
                            {//two different workbooks
                                worksheet = _worksheet1;//save changes in wb1
                            }
                            else
                            {//the same workbooks
                                // In a shared workbook the sheet of the first visible pane is
                                // used, pane 1 before pane 2; if neither is visible the worksheet
                                // stays null.
                                ITaskPaneBase workPane = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && (x as ITaskPaneBase).Visible); });
                                if (workPane != null)
                                {
                                    worksheet = _worksheet1;
                                }
                                else
                                {
                                    workPane = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && (x as ITaskPaneBase).Visible); });
                                    if (workPane != null)
                                    {
                                        worksheet = _worksheet2;
                                    }
                                }
                            }
                            // The real handling is posted to run later with a delay argument of
                            // 100 instead of inside the event, passing the workbook and chosen
                            // worksheet as a tuple.
                            AsyncDispatcher.PostCallback("ExcelEvents.BeforeWorkbookClose", WorkbookClosingCallback, new Tuple<Excel._Workbook, Excel._Worksheet> (_workbook1, worksheet),100);
                        }
                        else if (wb.FullName.ToLower() == WorkbookInfo2.WorkbookFullName.ToLower())
                        {
                            DisableScrollManager();
                            e.Cancel = true;

                            ObroVik.AddIns.XL.adxWorkbookUtils.ActivateIfNotActive((Excel.Workbook)_workbook2);

                            // For workbook 2 the tuple always carries _worksheet2, with no pane
                            // check.
                            AsyncDispatcher.PostCallback("ExcelEvents.BeforeWorkbookClose", WorkbookClosingCallback, new Tuple<Excel._Workbook, Excel._Worksheet>(_workbook2, _worksheet2), 100);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a canceled close and carries out the user's choice. With no differences left
        /// and NoMoreDiffDialogShown set, it only asks the user to close the add-in; otherwise it
        /// shows FormCloseWorkbook and then restores windows, closes the workbooks or rolls changes
        /// back, as chosen.
        /// </summary>
        private void WorkbookClosingCallback(object param)
        {
            // A second posted close request that arrives while the dialog is open returns here, so
            // only one dialog is shown.
            if (_formFormCloseWorkbookShown == true) { return; } //Prevents from double show
 
            // The parameter must be the tuple posted by ExcelEvents_WorkbookBeforeClose; Item2 may
            // be null for a shared workbook with no visible pane.
            Excel._Workbook wb = (param as Tuple<Excel._Workbook, Excel._Worksheet>).Item1;
            Excel._Worksheet worksheet = (param as Tuple<Excel._Workbook, Excel._Worksheet>).Item2;
            ObroVik.AddIns.XL.adxWorkbookUtils.ActivateIfNotActive((Excel.Workbook)wb);
            // With no differences left in either range, the workbook stays open and the user is
            // told to close the add-in, with errorMsg filled into the message.
            if (NoMoreDiffDialogShown == true && _appCurrentRange1.HasDiff() == false && _appCurrentRange2.HasDiff() == false)
            {
                ObroVik.AddIns.Common.Messages.ShowInformation(AddinImages.compare_worksheets_all_16_64,
                                                   string.Format(Localization.messages.msgPleaseCloseAddin, errorMsg),
                                                   Localization.strings.ProductNameShort);

                //Make window (or at least one of wins) with problem active
                try
                {
                    // Activating the sheet of a visible pane, pane 1 first, sends the user back to
                    // a window that still belongs to the comparison; failures here are ignored.
                    if (FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && (x as ITaskPaneBase).Visible); }) != null)
                    {
                        _worksheet1.Activate();
                    }
                    else
                    {
                        if (FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && (x as ITaskPaneBase).Visible); }) != null)
                        {
                            _worksheet2.Activate();
                        }
                    }
                }
                catch { }

                EnableScrollManager();
                return;
            }


            // Defaults used if the dialog returns nothing useful.
            DialogResult result = DialogResult.None;
            CloseWorkbookUserChoice userChoice = CloseWorkbookUserChoice.Unknown;
            // The flag is set just before the modal dialog and cleared in finally, so an exception
            // while showing it doesn't leave later close attempts blocked.
            _formFormCloseWorkbookShown = true;
            try
            {
                var frmCloseWorkbook = new FormCloseWorkbook(this);
                using (frmCloseWorkbook)
                {
                    result = frmCloseWorkbook.ShowDialogEx();
                    userChoice = frmCloseWorkbook.SelectedOption;
                }
            }finally { _formFormCloseWorkbookShown = false; }

            // Cancel keeps the comparison going; for a shared workbook the window of the side
            // whose pane is gone is opened again.
            if (result == DialogResult.Cancel)
            {
                if (IsTheSameBook == true)
                {//reopen second window
                    // Excel events are off while windows are created and activated, so the
                    // activation handlers in this file don't react to the transient states; they
                    // come back on in the finally.
                    AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                    try
                    {
                        ITaskPaneBase paneBase1 = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && (x as ITaskPaneBase).Visible); });
                        ITaskPaneBase paneBase2 = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && (x as ITaskPaneBase).Visible); });
                        // Pane 1 is gone while pane 2 is still shown, so a new window on the same
                        // workbook is opened for side 1.
                        if (paneBase1 == null && paneBase2 != null)
                        {
                            Excel.Window newWindow = wb.NewWindow();
                            if (newWindow != null)
                            {
                                try
                                {
                                    newWindow.Activate();

                                    if (_worksheet1 != null)
                                    {
                                        // The old COM reference is released and the sheet looked
                                        // up again by name, so _worksheet1 and AppCurrentRange1
                                        // point to the sheet as reached through the new window.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_worksheet1);
                                    }
                                    _worksheet1 = null;
                                    _worksheet1 = WorksheetUtils.GetWorksheet(wb, WorkbookInfo1.Sheet);
                                    AppCurrentRange1.Worksheet = _worksheet1;
                                    AppCurrentRange1.Worksheet.Activate();

                                    // The new window takes side 1's layout position unless pane 2
                                    // is swapped, in which case side 2's position is used.
                                    if (paneBase2.SwapPosition == false)
                                    {
                                        WindowUtils.LayoutWindow(newWindow, Options.Book1Position, false);
                                    }
                                    else
                                    {
                                        WindowUtils.LayoutWindow(newWindow, Options.Book2Position, false);
                                    }
                                    // Reselects the compared range so the restored window shows
                                    // the same cells as before.
                                    Excel.Range targetRange = AppCurrentRange1.GetExcelRange();
                                    if (targetRange != null)
                                    {
                                        targetRange.Select();
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(targetRange);
                                    }
                                    // The pane for the new window may not be visible yet; if so,
                                    // EnableDisableRequiredForPane1 records that its controls
                                    // still need updating.
                                    paneBase1 = FindTaskPaneInstance(TaskPaneItem1, (x) => { return ((x as ITaskPaneBase).ID == "1" && (x as ITaskPaneBase).Visible); });
                                    if (paneBase1 == null)
                                    {
                                        EnableDisableRequiredForPane1 = true;
                                    }
                                    else
                                    {
                                        paneBase1.InnerControl.EnableDisableControls(paneBase1, AppCurrentRange1.Status, AppCurrentRange1, true);
                                        // A swapped layout on pane 2 is copied to the new pane 1
                                        // so both sides agree.
                                        if (paneBase2.SwapPosition)
                                        {
                                            paneBase1.SwapPosition = true;
                                        }
                                    }
                                    // With its partner back, pane 2 leaves the OppositePaneMissed
                                    // state and is usable again.
                                    paneBase2.State = PaneState.Normal;
                                    paneBase2.Enabled = true;

                                    // Focus goes back to pane 2's window, the one the user was in.
                                    paneBase2.ExcelWindow.Activate();
                                }
                                finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(newWindow); }
                            }
                        }

                        // Mirror of the block above for a missing pane 2, using side 2's
                        // positions, worksheet and flag.
                        if (paneBase2 == null && paneBase1 != null)
                        {
                            Excel.Window newWindow = wb.NewWindow();
                            if (newWindow != null)
                            {
                                try
                                {
                                    newWindow.Activate();

                                    if (_worksheet2 != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(_worksheet2); }
                                    _worksheet2 = null;
                                    _worksheet2 = WorksheetUtils.GetWorksheet(wb, WorkbookInfo2.Sheet);
                                    AppCurrentRange2.Worksheet = _worksheet2;
                                    AppCurrentRange2.Worksheet.Activate();

                                    if (paneBase1.SwapPosition == false)
                                    {
                                        WindowUtils.LayoutWindow(newWindow, Options.Book2Position, true);
                                    }
                                    else { WindowUtils.LayoutWindow(newWindow, Options.Book1Position, true); }
                                    Excel.Range targetRange = AppCurrentRange2.GetExcelRange();
                                    if (targetRange != null)
                                    {
                                        targetRange.Select();
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(targetRange);
                                    }
                                    paneBase2 = FindTaskPaneInstance(TaskPaneItem2, (x) => { return ((x as ITaskPaneBase).ID == "2" && (x as ITaskPaneBase).Visible); });
                                    if (paneBase2 == null)
                                    {
                                        EnableDisableRequiredForPane2 = true;
                                    }
                                    else
                                    {
                                        paneBase2.InnerControl.EnableDisableControls(paneBase2, AppCurrentRange2.Status, AppCurrentRange2, true);
                                        if (paneBase1.SwapPosition)
                                        {
                                            paneBase2.SwapPosition = true;
                                        }
                                    }
                                    paneBase1.State = PaneState.Normal;
                                    paneBase1.Enabled = true;

                                    paneBase1.ExcelWindow.Activate();
                                }
                                finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(newWindow); }
                            }
                        }
                    }
                    finally { AddinManager.GetInstance().ExcelApp.EnableEvents = true; }
                }

                // Only this path and the no-difference path above turn the scroll manager back on
                // before returning.
                EnableScrollManager();
                return;
            }
            //First of all: don't wait for anything. CycleArrange code sometmes: open 2 pane then close WB. Pane1 getting Enabled=false but still not closed. All other events (ExcelEvents_WindowActivate, when we change worksheet in Pane2) do not fire, pane1 stays off.
            //It's a breaking chnage! Pausing all events here is NOT WORKING

            ((ADXBaseAppEvents)Manager.ExcelEvents).Enabled = false;
            // Both the add-in's event object and Excel's own events are turned off for the close
            // work below and turned back on in the finally, so closing workbooks doesn't set off
            // the handlers in this file.
            Manager.ExcelApp.EnableEvents = false; // Няма да може иначе
            try
            {
                // Picking Cancel in the list just returns; the finally still turns events back on.
                switch (userChoice)
                {
                    case CloseWorkbookUserChoice.Cancel:
                        return;
                    case CloseWorkbookUserChoice.SaveAndClose:
                        // Only the worksheet carried in the tuple is unprotected before the backup
                        // worksheets are deleted and the workbooks are saved and closed.
                        UnprotectWorksheets(worksheet);
                        UndoRedoList.DeleteBackupWorksheets(AddinManager.GetInstance().ExcelApp,IsTheSameBook);
                        _workbook1.Close(true);
                        if (!IsTheSameBook)
                        {
                            // When _workbook2 is unreachable, it is looked up again by path. If no
                            // workbook has that path, it is treated as already closed.
                            try
                            { _workbook2.Close(true); }
                            catch
                            {//wb2 can be closed already if window1 and 2 use diffrent excel apps
                                _workbook2 = WorkbookUtils.GetWorkbook(AddinManager.GetInstance().ExcelApp, WorkbookInfo2.WorkbookFullName);
                                if (_workbook2 != null)
                                {
                                    _workbook2.Close(true);
                                }
                            }
                        }
                        // Reset runs only after both workbooks are closed.
                        Reset();
                        // When closing the compared workbooks leaves none open, Excel itself is
                        // closed.
                        if (WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
                        {//Issue 2022/258 Check if Workbooks.Count == 0 for first(XL2010) 
                            AddinManager.GetInstance().ExcelApp.Quit();
                        }
                        break;
                    // Same as the option above but nothing is saved, unprotected or removed from
                    // backups.
                    case CloseWorkbookUserChoice.CloseWithoutSave:
                        _workbook1.Close(false);
                        if (!IsTheSameBook)
                        {
                            try
                            { _workbook2.Close(false); }
                            catch
                            {//wb2 can be closed already if window1 and 2 use diffrent excel apps
                                _workbook2 = WorkbookUtils.GetWorkbook(AddinManager.GetInstance().ExcelApp, WorkbookInfo2.WorkbookFullName);
                                if (_workbook2 != null)
                                {
                                    _workbook2.Close(false);
                                }
                            }
                        }
                        Reset();
                        if (WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
                        {//Issue 2022/258 Check if Workbooks.Count == 0 for first(XL2010) 
                            AddinManager.GetInstance().ExcelApp.Quit();
                        }
                        break;
                    case CloseWorkbookUserChoice.SaveCloseRemoveMarks:
                        // A declaration in one case section is in scope across the whole switch,
                        // which is why the next case assigns workPane without declaring it again.
                        ITaskPaneBase workPane = null;
                        // A worksheet other than _worksheet1, including null, selects pane 2.
                        if (worksheet == _worksheet1)
                        {
                            workPane = FindTaskPaneInstance(TaskPaneItem1, (x) => { return (x as ITaskPaneBase).Visible && (x as ITaskPaneBase).ID == "1"; });
                        }
                        else
                        {
                            workPane = FindTaskPaneInstance(TaskPaneItem2, (x) => { return (x as ITaskPaneBase).Visible && (x as ITaskPaneBase).ID == "2"; });
                        }
                            // The pane found here, possibly null, is passed on together with true.
                            DoSaveCloseAndRollbackChanges(workPane, true);
                        break;                            
                    case CloseWorkbookUserChoice.CloseWithoutSaveRestoreFromBackup:
                        workPane = null;
                        if (worksheet == _worksheet1)
                        {
                            workPane = FindTaskPaneInstance(TaskPaneItem1, (x) => { return (x as ITaskPaneBase).Visible && (x as ITaskPaneBase).ID == "1"; });
                        }
                        else
                        {
                            workPane = FindTaskPaneInstance(TaskPaneItem2, (x) => { return (x as ITaskPaneBase).Visible && (x as ITaskPaneBase).ID == "2"; });
                        }
                        // Same pane choice as above, followed by a restore from the backup
                        // worksheets.
                        DoRestoreFromBackup(workPane, true);
                        break;
                }
            }finally{ 
                Manager.ExcelApp.EnableEvents = true;
                ((ADXBaseAppEvents)Manager.ExcelEvents).Enabled = true;
            }
        }

        /// <summary>
        /// Moves the given pane's selection to the previous difference and selects the matching
        /// cells in the opposite pane's window.
        /// </summary>
        internal void DoSelectPrevDiff(ITaskPaneBase workPane)
        {
            ITaskPaneBase oppWorPane = null;
            AppRange appRange = null;
            AppRange oppAppRange = null;
            // Fills in the opposite pane, this pane's range and the opposite range from the pane's
            // ID.
            BuildAppRanges(workPane.ID, ref oppWorPane, ref appRange, ref oppAppRange);
            
            // GetPrevDiff searches the cell statuses and updates appRange through the ref
            // argument; an Unchanged result means nothing was found and nothing is selected.
            CellDiffStatus status = cwMath.GetPrevDiff(appRange.CellsStatus, ref appRange);
            if (status != CellDiffStatus.Unchanged)
            {
                Excel.Range currentRange = appRange.GetExcelRange();
                if (currentRange != null)
                {
                    try
                    {
                        ((ADXBaseAppEvents)AddinManager.GetInstance().ExcelEvents).Enabled = false;
                        // Screen updating, interaction, Excel events and the scroll manager are
                        // all turned off so that activating windows and selecting cells doesn't
                        // repaint or set off the selection and activation handlers; the finally
                        // turns each one back on.
                        AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        AddinManager.GetInstance().ExcelApp.Interactive = false;
                        AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                        DisableScrollManager();
                        try
                        {
                            try
                            {
                                // Selection needs this pane's window to be active first; a failure
                                // here is ignored so both panes still get updated.
                                workPane.ExcelWindow.Activate();
                                currentRange.Select();
                            }
                            catch { }
                            workPane.InnerControl.EnableDisableControls(workPane, status, appRange, true);
                            // Scrolls this pane's window so the selected difference is in view.
                            appRange.EnsureRangeVisible(workPane.ExcelWindow, currentRange);

                            // Maps the position now held in appRange onto the opposite range,
                            // giving the matching cells on the other sheet.
                            Excel.Range currentPos = oppAppRange.GetExcelRange(appRange);
                            if (currentPos != null)
                            {
                                try
                                {
                                    // The window showing the opposite worksheet is preferred; if
                                    // there is none, the opposite pane's window is used and the
                                    // opposite sheet is activated in it explicitly.
                                    Excel.Window winR = WindowUtils.GetWindow(oppAppRange.Worksheet);
                                    bool oppwinFound = false;
                                    if (winR == null)
                                    {
                                        winR = oppWorPane.ExcelWindow;
                                        oppwinFound = true;
                                    }
                                    if (winR != null)
                                    {
                                        winR.Activate();

                                        if (oppwinFound)
                                        {
                                            oppAppRange.Worksheet.Activate();
                                        }
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(winR);
                                    }
                                    try
                                    {
                                        // Failing to select the matching cells is ignored; the
                                        // opposite pane is still updated.
                                        currentPos.Select();
                                    }
                                    catch { }
                                    // The opposite pane's controls and scroll position are brought
                                    // up to date only when there is an opposite pane.
                                    if (oppWorPane != null)
                                    {
                                        oppWorPane.InnerControl.EnableDisableControls(oppWorPane, oppAppRange.Status, oppAppRange, true);
                                        oppAppRange.EnsureRangeVisible(oppWorPane.ExcelWindow, currentPos);
                                    }
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentPos);
                                }
                            }
                        }
                        finally
                        {
                            AddinManager.GetInstance().ExcelApp.Interactive = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                            ((ADXBaseAppEvents)AddinManager.GetInstance().ExcelEvents).Enabled = true;
                            EnableScrollManager();
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(currentRange);
                    }
                }
            }
        }
    }
}
