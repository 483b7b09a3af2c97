/*
 * Handles the sheet and workbook operations of the workbook manager tree: copying or moving sheets
 * by drag and drop, reordering sheets in Excel to match the tree, adding workbooks and sheets of
 * several types, opening workbooks from a dialog or a path, and saving the selected workbooks.
 * Tree nodes at level 0 stand for workbooks and their children for sheets, and the helpers
 * getWorkbookFromNode and getSheetNameFromNode turn a node into the matching Excel object. Each
 * method takes COM references from the shared excelApp and releases them in finally blocks, so
 * early returns do not skip cleanup. Open and save set the shared closeExcelEvent flag for the
 * duration of the Excel call, and most paths then refresh the tree through GetAppContentsAsync or
 * hand focus back to it.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Cryptography;

using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using ObroVik.XL;

using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlWorkbookManager
{
    internal partial class WBManagerMainForm : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Copies or moves the sheet behind dragNode (its parent is the workbook node) next to
        /// targetNode, following e.Copy and e.Position. Sheets are handled as plain objects and
        /// driven through late-bound InvokeMember, so worksheets, chart sheets and other sheet
        /// kinds all go through the same code.
        /// </summary>
        private void doCopyMove(ObroVik.AddIns.AdxControls.TableNodesDragDropEventArgs e, ObroVik.AddIns.AdxControls.TableNode dragNode, ObroVik.AddIns.AdxControls.TableNode targetNode, Excel.Workbooks workbooks)
        {
            // Every COM reference starts as null outside the try, so the finally block can release
            // whatever was acquired before a return or exception.
            Excel.Sheets sheetsSource = null;
            Excel.Sheets sheetsTarget = null;
            object sourceSheet = null;
            object rightSheet = null;
            object leftSheet = null;
            Excel.Workbook destinationWorkbook = null;
            object worksheet = null;
            Excel.Workbook wbSource = null;
            try
            {
                wbSource = getWorkbookFromNode(dragNode.ParentNode);
                if (wbSource == null) return;

                // A non-null status string marks the source workbook as restricted in some way.
                var wbStatusSource = getWorkbookStatusFromNode(dragNode.ParentNode);

                // A restricted source refuses a move but still lets a copy go ahead, since Copy
                // leaves the source workbook's sheets in place.
                if (wbStatusSource != null && !e.Copy)
                {
                    // Setting e.Cancel tells the tree control the drop did not happen, so it does
                    // not rearrange its own nodes.
                    e.Cancel = true;
                    MessageBox.Show(string.Format(xlWorkbookManager.Localization.messages.msgOperationCancelled,
                        "source", wbStatusSource, xlWorkbookManager.Localization.strings.ProductNameShort));
                    return;
                }

                sheetsSource = wbSource.Sheets;
                // The sheet is looked up by the name stored on the dragged node.
                sourceSheet = sheetsSource[getSheetNameFromNode(dragNode)];
                // A very hidden sheet is made visible for the Copy/Move call; it is set back to
                // very hidden at 71 on cancellation or at 142 after the operation.
                if (dragNode.Tag == hiddenVery)
                {
                    sourceSheet.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sourceSheet, new object[] { true });
                }

                // A level-1 target takes its workbook from its parent node; any other level takes
                // it from the target node itself.
                if (targetNode.Level == 1)
                {
                    // Target node is Workbook
                    destinationWorkbook = getWorkbookFromNode(targetNode.ParentNode);
                }
                else
                {
                    // Target node is Sheet
                    destinationWorkbook = getWorkbookFromNode(targetNode);
                }

                // Unlike the source check, any status on the destination cancels both copy and
                // move.
                var wbStatusTarget = getWorkbookStatusFromWorkbook(destinationWorkbook);
                if (wbStatusTarget != null)
                {
                    e.Cancel = true;
                    // Undoes the unhiding done at 51 so a cancelled drop leaves the source sheet
                    // as it was.
                    if (dragNode.Tag == hiddenVery)
                        sourceSheet.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sourceSheet,
                            new object[] { (Excel.XlSheetVisibility)Excel.XlSheetVisibility.xlSheetVeryHidden });

                    MessageBox.Show(string.Format(xlWorkbookManager.Localization.messages.msgOperationCancelled,
                        "destination", wbStatusTarget, xlWorkbookManager.Localization.strings.ProductNameShort));

                    return;
                }

                // The active window caption is read only for the log line and released at once.
                Excel.Window activeWindow = excelApp.ActiveWindow;
                adxUtils.WriteLine("!!! doCopyMove. " + activeWindow.Caption);
                adxUtils.ReleaseComObject(activeWindow);

                sheetsTarget = destinationWorkbook.Sheets;

                // BetweenNodes
                if (e.Position == ObroVik.AddIns.AdxControls.DragPosition.Between)
                {
                    // Left
                    leftSheet = sheetsTarget[getSheetNameFromNode(targetNode)];
                    // Between: the target sheet is passed as the After argument of
                    // Sheet.Copy/Move, so the source lands just right of the target.
                    if (e.Copy)
                    {
                        sourceSheet.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod,
                        null, sourceSheet,
                        new object[] { Missing.Value, leftSheet });
                    }
                    else
                    {
                        sourceSheet.GetType().InvokeMember("Move", BindingFlags.InvokeMethod,
                        null, sourceSheet,
                        new object[] { Missing.Value, leftSheet });
                    }
                }

                // AtLeft
                if (e.Position == ObroVik.AddIns.AdxControls.DragPosition.AtLeft)
                {
                    // AtLeft: the target sheet is passed as the Before argument, so the source
                    // lands just left of the target.
                    rightSheet = sheetsTarget[getSheetNameFromNode(targetNode)];
                    if (e.Copy)
                    {
                        sourceSheet.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod,
                        null, sourceSheet,
                        new object[] { rightSheet, Missing.Value });
                    }
                    else
                    {
                        sourceSheet.GetType().InvokeMember("Move", BindingFlags.InvokeMethod,
                        null, sourceSheet,
                        new object[] { rightSheet, Missing.Value });
                    }
                }

                // Over
                if (e.Position == ObroVik.AddIns.AdxControls.DragPosition.Over) // its impossible when target is sheet.
                {
                    // Over: the target is a workbook node, so its first child names the first
                    // sheet; placing the source before it makes it the new first sheet. A workbook
                    // node without children would make Nodes[0] fail. For any position other than
                    // these three nothing is copied or moved.
                    rightSheet = sheetsTarget[getSheetNameFromNode(targetNode.Nodes[0])];
                    if (e.Copy)
                    {
                        sourceSheet.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod,
                        null, sourceSheet,
                        new object[] { rightSheet, Missing.Value });
                    }
                    else
                    {
                        sourceSheet.GetType().InvokeMember("Move", BindingFlags.InvokeMethod,
                        null, sourceSheet,
                        new object[] { rightSheet, Missing.Value });
                    }
                }

                // After Copy/Move, Excel leaves the new or moved sheet active in the destination,
                // so ActiveSheet is the sheet to hide again.
                if (dragNode.Tag == hiddenVery)
                {
                    worksheet = destinationWorkbook.ActiveSheet;
                    worksheet.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, worksheet,
                        new object[] { (Excel.XlSheetVisibility)Excel.XlSheetVisibility.xlSheetVeryHidden });
                }

                // A cross-workbook operation posts a deferred callback that passes the destination
                // workbook to wbSet.
                if (!adxWorkbookUtils.SameWorkbook(destinationWorkbook, wbSource))
                {
                    // The dispatcher is created on first use and kept in the field for later
                    // drops.
                    if (asyncDispatcher == null)
                        asyncDispatcher = new AdxHelper.AsyncDispatcher();

                    // A separate reference is taken because destinationWorkbook is released in the
                    // finally block as soon as this method returns, while the posted callback runs
                    // later (delay argument 100).
                    var destWb = adxUtils.NewComObjReference(destinationWorkbook);
                    asyncDispatcher.PostCallback(wbObj =>
                    {
                        wbSet(wbObj as Excel.Workbook);

                    }, destWb, 100);
                }
            }
            finally
            {
                // Releases run roughly in reverse order of acquisition; each is null-checked
                // because an early return leaves the later references unset.
                if (worksheet != null)
                {
                    Marshal.ReleaseComObject(worksheet);
                    worksheet = null;
                }
                if (rightSheet != null)
                {
                    Marshal.ReleaseComObject(rightSheet);
                    rightSheet = null;
                }
                if (leftSheet != null)
                {
                    Marshal.ReleaseComObject(leftSheet);
                    leftSheet = null;
                }
                if (sourceSheet != null)
                {
                    Marshal.ReleaseComObject(sourceSheet);
                    sourceSheet = null;
                }
                if (sheetsTarget != null)
                {
                    Marshal.ReleaseComObject(sheetsTarget);
                    sheetsTarget = null;
                }
                if (sheetsSource != null)
                {
                    Marshal.ReleaseComObject(sheetsSource);
                    sheetsSource = null;
                }
                if (destinationWorkbook != null)
                {
                    Marshal.ReleaseComObject(destinationWorkbook);
                    destinationWorkbook = null;
                }
                if (wbSource != null)
                {
                    Marshal.ReleaseComObject(wbSource);
                    wbSource = null;
                }
            }
        }

        /// <summary>
        /// Reorders the sheets of every workbook whose first window is visible so Excel's tab order
        /// matches the child order in the tree. The first child is moved to the front, then each
        /// child in turn is moved after the previous one. Example: tree order C, A, B with Excel
        /// order A, B, C gives C, A, B, C after the first move, then A after C and B after A,
        /// giving C, A, B.
        /// </summary>
        private void setPosLikeInTree()
        {
            Excel.Worksheet activeSheet = null;
            string activeSheetName = string.Empty;
            Excel.Workbook activeWorkBook = null;
            Excel.Workbooks workbooks = null;

            try
            {
                // Either early return still reaches the finally block, which sets ScreenUpdating
                // back to true.
                workbooks = excelApp.Workbooks;
                if (workbooks == null) return;
                activeWorkBook = excelApp.ActiveWorkbook;
                if (activeWorkBook == null) return;

                // Screen updating is off during the many moves and activations and is turned back
                // on in the finally block.
                excelApp.ScreenUpdating = false;

                // save active sheet
                activeSheet = excelApp.ActiveSheet as Excel.Worksheet;
                if (activeSheet != null)
                {
                    activeSheetName = activeSheet.Name;
                    Marshal.ReleaseComObject(activeSheet);
                    activeSheet = null;
                }

                ObroVik.AddIns.AdxControls.TableNode node;
                ObroVik.AddIns.AdxControls.TableNode nodeSheet;
                // Each top-level node is one workbook; its child nodes give the wanted sheet
                // order.
                for (int k = 0; k < tree.Nodes.Count; k++)
                {
                    node = tree.Nodes[k];

                    Excel.Workbook wb = null;
                    Excel.Sheets sheets = null;
                    object sheet = null;
                    object sheetLeft = null;
                    try
                    {
                        wb = this.getWorkbookFromNode(node);

                        Excel.Window window = null;
                        object ws = null;
                        try
                        {
                            // Workbooks whose first window is hidden are skipped entirely.
                            window = wb.Windows[1];
                            if (window.Visible)
                            {
                                sheets = wb.Sheets;
                                // The workbook's own active sheet is remembered so it can be
                                // re-activated at 293 after the moves.
                                ws = wb.ActiveSheet;
                                // sheets[1] is the current leftmost sheet, the anchor for placing
                                // the first tree child.
                                sheetLeft = sheets[1];

                                // The workbook is activated before its sheets are moved.
                                adxWorkbookUtils.ActivateIfNotActive(wb);

                                sheet = sheets[getSheetNameFromNode(node.Nodes[0])];
                                // A very hidden sheet is made visible only for the Move and then
                                // set back to very hidden.
                                if (node.Nodes[0].Tag == hiddenVery)
                                {
                                    sheet.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheet, new object[] { true });
                                    sheet.GetType().InvokeMember("Move", BindingFlags.InvokeMethod, null, sheet, new object[] { sheetLeft, Missing.Value });
                                    sheet.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheet,
                                        new object[] { (Excel.XlSheetVisibility)Excel.XlSheetVisibility.xlSheetVeryHidden });
                                }
                                else
                                {
                                    sheet.GetType().InvokeMember("Move", BindingFlags.InvokeMethod, null, sheet, new object[] { sheetLeft, Missing.Value });
                                }

                                // sheetLeft now tracks the last placed sheet; each next sheet is
                                // moved to its right through the After argument.
                                sheetLeft = sheet;

                                // The loop starts at index 0, so the first child is placed again
                                // after itself, which leaves it at the front.
                                for (int i = 0; i < node.Nodes.Count; i++)
                                {
                                    nodeSheet = node.Nodes[i];
                                    sheet = sheets[getSheetNameFromNode(nodeSheet)];

                                    if (nodeSheet.Tag == hiddenVery)
                                    {
                                        sheet.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheet, new object[] { true });
                                        sheet.GetType().InvokeMember("Move", BindingFlags.InvokeMethod, null, sheet, new object[] { Missing.Value, sheetLeft });
                                        sheet.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheet,
                                            new object[] { (Excel.XlSheetVisibility)Excel.XlSheetVisibility.xlSheetVeryHidden });
                                    }
                                    else
                                    {
                                        sheet.GetType().InvokeMember("Move", BindingFlags.InvokeMethod, null, sheet, new object[] { Missing.Value, sheetLeft });
                                    }
                                    sheetLeft = sheet;
                                }

                                // Re-activates the sheet that was active in this workbook before
                                // the reordering.
                                if (ws != null)
                                    ws.GetType().InvokeMember("Activate", BindingFlags.GetProperty, null, ws, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error in one workbook is logged and the loop goes on with the
                            // next workbook.
                            AddinManager.Logger.AddException("WBManagerMainForm.setPosLikeInTree", ex);
                        }
                        finally
                        {
                            if (window != null)
                                Marshal.ReleaseComObject(window);
                            window = null;
                        }
                    }
                    finally
                    {
                        // Per-workbook cleanup runs whether or not the inner block failed.
                        if (sheet != null) Marshal.ReleaseComObject(sheet);
                        if (sheetLeft != null) Marshal.ReleaseComObject(sheetLeft);
                        if (sheets != null) Marshal.ReleaseComObject(sheets);
                        if (wb != null) Marshal.ReleaseComObject(wb);
                    }
                }
                // An empty name means no worksheet was active at the start, so there is nothing to
                // re-activate.
                if (activeSheetName.Length > 0)
                {
                    // The sheet is looked up by name in the workbook that was active at the start
                    // and activated together with that workbook.
                    activeSheet = adxWorksheetUtils.GetWorksheet(activeWorkBook, activeSheetName);
                    if (activeSheet != null)
                        adxWorksheetUtils.ActivateWorkbookAndWorkSheet(activeSheet);
                }
            }
            finally
            {
                if (activeSheet != null) Marshal.ReleaseComObject(activeSheet);
                activeSheet = null;

                if (activeWorkBook != null) Marshal.ReleaseComObject(activeWorkBook);
                activeWorkBook = null;

                if (workbooks != null) Marshal.ReleaseComObject(workbooks);
                workbooks = null;

                excelApp.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Adds a new default workbook to Excel and releases the returned reference straight away;
        /// focus goes back to the tree on every path.
        /// </summary>
        private void createNewWorkbook()
        {
            Excel.Workbook wb = null;
            Excel.Workbooks workbooks = null;
            try
            {
                workbooks = excelApp.Workbooks;
                if (workbooks == null) return;

                wb = workbooks.Add(Missing.Value);
            }
            finally
            {
                if (wb != null) Marshal.ReleaseComObject(wb);
                if (workbooks != null) Marshal.ReleaseComObject(workbooks);

                this.tree.Focus();
            }
        }

        private void showNewMenu(Point point)
        {
            // DPI values are copied before Show so the menu is sized for the current display.
            contextMenuNew.DPI = DPI;
            contextMenuNew.DPIFactor = DPIFactor;
            contextMenuNew.Show(point);
            contextMenuNew.Focus();
        }

        /// <summary>
        /// Returns true when the operation must be blocked, after showing the reason. Structure
        /// protection is checked first, then the marked-as-final state, so a workbook that is both
        /// gets only the protection message. Only CheckResult.False blocks; any other result lets
        /// the operation go ahead.
        /// </summary>
        private bool checkIsProtected(Excel.Range range)
        {
            LaunchConditions.CheckResult cr = LaunchConditions.Check(AddinImages.workbook_manager_all_16_64, xlWorkbookManager.Localization.strings.ProductNameShort, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.StructureNotProtected }, range);
            if (cr == LaunchConditions.CheckResult.False)
            {
                Common.Messages.ShowInformation(
                        this.getMessageOwner(), AddinImages.workbook_manager_all_16_64,
                        ObroVik.AddIns.Templates.Localization.messages.ProtectedWorkbookOperation,
                        xlWorkbookManager.Localization.strings.ProductNameShort);
                return true;
            }

            cr = LaunchConditions.Check(AddinImages.workbook_manager_all_16_64, xlWorkbookManager.Localization.strings.ProductNameShort, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.NotMarkedAsFinal }, range);
            if (cr == LaunchConditions.CheckResult.False)
            {
                Common.Messages.ShowInformation(
                        this.getMessageOwner(), AddinImages.workbook_manager_all_16_64,
                        ObroVik.AddIns.Templates.Localization.messages.FinalWorkbookOperation,
                        xlWorkbookManager.Localization.strings.ProductNameShort);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Same blocking rule as the range overload, read straight from the workbook: protected
        /// structure or windows gives the protection message, otherwise a final workbook gives the
        /// final message.
        /// </summary>
        private bool checkIsProtected(Excel._Workbook wb)
        {
            if (wb.ProtectStructure || wb.ProtectWindows)
            {
                Common.Messages.ShowInformation(
                        this.getMessageOwner(), AddinImages.workbook_manager_all_16_64,
                        ObroVik.AddIns.Templates.Localization.messages.ProtectedWorkbookOperation,
                        xlWorkbookManager.Localization.strings.ProductNameShort);
                return true;
            }
            if (wb.Final)
            {
                Common.Messages.ShowInformation(
                        this.getMessageOwner(), AddinImages.workbook_manager_all_16_64,
                        ObroVik.AddIns.Templates.Localization.messages.FinalWorkbookOperation,
                        xlWorkbookManager.Localization.strings.ProductNameShort);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as checkIsProtected(Excel._Workbook) without any message, for callers that
        /// only need the answer.
        /// </summary>
        private bool checkIsProtectedSilent(Excel._Workbook wb)
        {
            if (wb.ProtectStructure || wb.ProtectWindows || wb.Final)
                return true;
            return false;
        }

        /// <summary>
        /// Adds a new sheet of the kind given by tag next to the focused tree node. A focused sheet
        /// node gets the new sheet placed before it; a focused workbook node uses its last sheet,
        /// and the new sheet goes after it. No focused node shows the empty-item message and
        /// returns.
        /// </summary>
        private void createNewDocument(Operation tag)
        {
            ObroVik.AddIns.AdxControls.TableNode dataNode = null;
            ObroVik.AddIns.AdxControls.TableNode node = tree.FocusedNode;
            if (node == null)
            {
                Common.Messages.ShowInformation(
                    this.getMessageOwner(), AddinImages.workbook_manager_all_16_64,
                    xlWorkbookManager.Localization.messages.msgEmptyItem,
                    xlWorkbookManager.Localization.strings.ProductNameShort);
                this.tree.Focus();
                return;
            }
            try
            {
                // dataNode is always a sheet node from here on, so its ParentNode is the workbook
                // node.
                if (node.Level > 0)
                    dataNode = node;
                else
                    dataNode = node.LastNode;

                Excel.Workbooks wbs = null;
                Excel.Workbook workbook = null;
                Excel.Sheets worksheets = null;
                Excel.Worksheet worksheet = null;
                Excel.Range rngCells = null;
                try
                {
                    wbs = excelApp.Workbooks;
                    if (wbs == null) return;

                    workbook = this.getWorkbookFromNode(dataNode.ParentNode);
                    if (workbook == null) return;

                    worksheets = workbook.Sheets;
                    if (worksheets == null) return;

                    // The as-cast gives null for chart, macro or dialog sheets; in that case no
                    // protection check runs and the new sheet is added without an anchor.
                    if ((worksheet = worksheets.get_Item(this.getSheetNameFromNode(dataNode)) as Microsoft.Office.Interop.Excel.Worksheet) != null)
                    {
                        rngCells = worksheet.Cells;
                        // A protected or final workbook stops the operation; the finally block
                        // still releases the references taken so far.
                        if (this.checkIsProtected(rngCells))
                            return;
                    }

                    switch (tag)
                    {
                        // The two Add calls differ only in which slot gets the anchor: Before when
                        // a sheet node was focused, After when a workbook node was focused.
                        // Type.Missing fills the anchor slot when worksheet is null.
                        case Operation.NewWorksheet:
                            object sheetNewWorksheet = null;
                            Excel.Sheets item = excelApp.Worksheets;
                            if (item != null)
                            {
                                try
                                {
                                    // 	New workbook sheet
                                    if (node.Level > 0)
                                        sheetNewWorksheet = item.Add(worksheet ?? (object)Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlWorksheet);
                                    else
                                        sheetNewWorksheet = item.Add(Type.Missing, worksheet ?? (object)Type.Missing, 1, Excel.XlSheetType.xlWorksheet);
                                }
                                finally
                                {
                                    if (sheetNewWorksheet != null) Marshal.ReleaseComObject(sheetNewWorksheet);

                                    Marshal.ReleaseComObject(item);
                                }
                            }
                            break;
                        // The chart sheet is added the same way and then Excel's chart wizard
                        // dialog is shown; any error in either step is logged instead of thrown.
                        case Operation.NewChart:
                            object sheetNewChart = null;
                            Excel.Dialogs dialogsNewChart = null;
                            Excel.Dialog dialogChart = null;
                            Excel.Sheets itemNewChart = excelApp.Sheets;
                            if (itemNewChart != null)
                            {
                                try
                                {
                                    if (node.Level > 0)
                                        sheetNewChart = itemNewChart.Add(worksheet ?? (object)Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlChart);
                                    else
                                        sheetNewChart = itemNewChart.Add(Type.Missing, worksheet ?? (object)Type.Missing, 1, Excel.XlSheetType.xlChart);

                                    dialogsNewChart = excelApp.Dialogs;
                                    dialogChart = dialogsNewChart[Excel.XlBuiltInDialog.xlDialogChartWizard];
                                    dialogChart.Show(Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                }
                                catch (Exception ex)
                                {
                                    AddinManager.Logger.AddException("createNewDocument", ex);
                                }
                                finally
                                {
                                    if (sheetNewChart != null) Marshal.ReleaseComObject(sheetNewChart);
                                    if (dialogChart != null) Marshal.ReleaseComObject(dialogChart);
                                    if (dialogsNewChart != null) Marshal.ReleaseComObject(dialogsNewChart);

                                    Marshal.ReleaseComObject(itemNewChart);
                                }
                            }
                            break;
                        // Adds an Excel 4 macro sheet using the same Before/After placement.
                        case Operation.NewMacros:
                            object sheetNewMacro = null;
                            Excel.Sheets itemNewMacro = excelApp.Excel4MacroSheets;
                            if (itemNewMacro != null)
                            {
                                try
                                {
                                    // 	New workbook sheet
                                    if (node.Level > 0)
                                        sheetNewMacro = itemNewMacro.Add(worksheet ?? (object)Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlExcel4MacroSheet);
                                    else
                                        sheetNewMacro = itemNewMacro.Add(Type.Missing, worksheet ?? (object)Type.Missing, 1, Excel.XlSheetType.xlExcel4MacroSheet);
                                }
                                finally
                                {
                                    if (sheetNewMacro != null) Marshal.ReleaseComObject(sheetNewMacro);

                                    Marshal.ReleaseComObject(itemNewMacro);
                                }
                            }
                            break;
                        // Adds an international Excel 4 macro sheet using the same Before/After
                        // placement.
                        case Operation.NewMacrosSheet:
                            object sheetNewMacroSheet = null;
                            Excel.Sheets itemNewMacroSheet = excelApp.Excel4IntlMacroSheets;
                            if (itemNewMacroSheet != null)
                            {
                                try
                                {
                                    // 	New workbook sheet
                                    if (node.Level > 0)
                                        sheetNewMacroSheet = itemNewMacroSheet.Add(worksheet ?? (object)Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlExcel4IntlMacroSheet);
                                    else
                                        sheetNewMacroSheet = itemNewMacroSheet.Add(Type.Missing, worksheet ?? (object)Type.Missing, 1, Excel.XlSheetType.xlExcel4IntlMacroSheet);
                                }
                                finally
                                {
                                    if (sheetNewMacroSheet != null) Marshal.ReleaseComObject(sheetNewMacroSheet);

                                    Marshal.ReleaseComObject(itemNewMacroSheet);
                                }
                            }
                            break;
                        // Adds a dialog sheet using the same Before/After placement.
                        case Operation.NewDialogBox:
                            object sheetNewDialogBox = null;
                            Excel.Sheets itemNewDialogBox = excelApp.Sheets;
                            if (itemNewDialogBox != null)
                            {
                                try
                                {
                                    if (node.Level > 0)
                                        sheetNewDialogBox = itemNewDialogBox.Add(worksheet ?? (object)Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlDialogSheet);
                                    else
                                        sheetNewDialogBox = itemNewDialogBox.Add(Type.Missing, worksheet ?? (object)Type.Missing, 1, Excel.XlSheetType.xlDialogSheet);
                                }
                                finally
                                {
                                    if (sheetNewDialogBox != null) Marshal.ReleaseComObject(sheetNewDialogBox);

                                    Marshal.ReleaseComObject(itemNewDialogBox);
                                }
                            }
                            break;
                        // An unknown operation returns without adding anything; both finally
                        // blocks still run.
                        default:
                            return;
                    }
                }
                finally
                {
                    // Releases every reference this method took, including the Cells range used
                    // for the protection check.
                    if (worksheet != null) Marshal.ReleaseComObject(worksheet);
                    if (worksheets != null) Marshal.ReleaseComObject(worksheets);
                    if (workbook != null) Marshal.ReleaseComObject(workbook);
                    if (wbs != null) Marshal.ReleaseComObject(wbs);
                    if (rngCells != null) Marshal.ReleaseComObject(rngCells);
                }
            }
            finally
            {
                // Focus goes back to the tree on every exit path, including the early returns.
                this.tree.Focus();
            }
        }

        /// <summary>
        /// Shows Excel's built-in Open dialog and refreshes the tree only when Show returns true,
        /// which means the user confirmed a file. closeExcelEvent is true only while the dialog is
        /// up and is reset in the finally block. updateRecentFiles runs after the finally block, so
        /// an exception escaping GetExcelDialog skips it.
        /// </summary>
        private void openWorkbook()
        {
            this.closeExcelEvent = true;
            try
            {
                ExcelHelper.GetExcelDialog(excelApp, Excel.XlBuiltInDialog.xlDialogOpen, new Action<Excel.Dialog>((dialog) =>
                {
                    try
                    {
                        if (dialog.Show(Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing))
                            GetAppContentsAsync();
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("open", ex);
                        Common.Messages.ShowWarning(this.getMessageOwner(), AddinImages.workbook_manager_all_16_64,
                            ex.Message,
                            xlWorkbookManager.Localization.strings.ProductNameShort);                        
                    }
                }));
            }
            finally
            {
                this.closeExcelEvent = false;
                this.tree.Focus();
            }
            updateRecentFiles();
        }

        /// <summary>
        /// Opens the file at filePath with closeExcelEvent set; the tree is refreshed from the
        /// callback, so that runs only when Open returned a workbook.
        /// </summary>
        private void openWorkbook(string filePath)
        {
            try
            {
                this.closeExcelEvent = true;
                openWorkbook(filePath, new Action<Excel.Workbook>(wb =>
                {
                    GetAppContentsAsync();
                }));
            }
            finally
            {
                this.closeExcelEvent = false;
            }
            updateRecentFiles();
        }

        /// <summary>
        /// Opens filePath through late-bound Workbooks.Open, passing only the file name, then hands
        /// the workbook to action before releasing it. Any exception from Open or from action is
        /// logged and shown as a warning. A null Workbooks collection skips everything silently.
        /// </summary>
        private void openWorkbook(string filePath, Action<Excel.Workbook> action)
        {
            Excel.Workbooks workbooks = excelApp.Workbooks;
            if (workbooks != null)
            {
                try
                {
                    object wb = workbooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, workbooks, new object[] { filePath });
                    if (wb != null)
                    {
                        if (action != null)
                            action(wb as Excel.Workbook);

                        Marshal.ReleaseComObject(wb);
                    }
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("open()", ex);
                    Common.Messages.ShowWarning(this.getMessageOwner(),
                        AddinImages.workbook_manager_all_16_64,
                        xlWorkbookManager.Localization.messages.msgFileExsistsFormat,
                        xlWorkbookManager.Localization.strings.ProductNameShort);
                }

                Marshal.ReleaseComObject(workbooks);
            }
        }

        /// <summary>
        /// Picks the owner window for message boxes: Excel's main window handle for Excel 2010 and
        /// earlier, the parent control's handle for later versions.
        /// </summary>
        private NativeMethods.WindowWrapper getMessageOwner()
        {
            if (ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion <= ExcelVersion.Excel2010)
            {
                return new NativeMethods.WindowWrapper((IntPtr)ExcelApp.Hwnd);
            }

            return new NativeMethods.WindowWrapper(Parent.Handle);
        }

        /// <summary>
        /// Walks up from any node to its level-0 workbook node, then resolves the workbook by name
        /// through ExcelHelper and passes it to action. A null node or a node without a workbook
        /// name does nothing.
        /// </summary>
        private void getWorkbookByNode(ObroVik.AddIns.AdxControls.TableNode node, Action<Excel._Workbook> action)
        {
            ObroVik.AddIns.AdxControls.TableNode curNode = node;
            while (curNode != null && curNode.Level > 0)
                curNode = curNode.ParentNode;

            if (curNode != null)
            {
                var wbName = getWorkbookNameFromNode(curNode);

                if (wbName != null)
                {
                    ExcelHelper.GetWorkbook(excelApp, wbName, new Action<Excel._Workbook>(wb =>
                    {
                        if (action != null)
                            action(wb);
                    }));
                }
            }
        }
        private void showOpenMenu(Point point)
        {
            // DPI values are copied before Show so the menu is sized for the current display.
            contextMenuOpen.DPI = DPI;
            contextMenuOpen.DPIFactor = DPIFactor;

            contextMenuOpen.Show(point);
            contextMenuOpen.Focus();
        }

        /// <summary>
        /// Saves each workbook node in the current multi-selection, then returns focus to the tree
        /// and refreshes it. Items that are not TableNode instances are skipped. Each continue
        /// inside the try still runs the finally block, so closeExcelEvent is reset and the
        /// references are released for every item.
        /// </summary>
        private void save()
        {
            foreach (var item in fillMultiSelectArray())
            {
                ObroVik.AddIns.AdxControls.TableNode node = item as ObroVik.AddIns.AdxControls.TableNode;
                if (node != null)
                {
                    Excel.Workbook wb = null;
                    Excel.Workbooks workbooks = null;
                    try
                    {
                        workbooks = excelApp.Workbooks;

                        if (workbooks == null) continue;

                        this.closeExcelEvent = true;

                        wb = this.getWorkbookFromNode(node);

                        var status = getWorkbookStatusFromNode(node);
                        // The status strings are matched exactly. Final and read-only or protected
                        // workbooks get a warning and are not saved.
                        switch (status)
                        {
                            case "[Marked as Final]":
                                XL.adxExcelWarnings.ShowFinalWarning(AddinImages.workbook_manager_all_16_64,
                                    xlWorkbookManager.Localization.strings.ProductNameShort);
                                continue;
                            case "[ReadOnly]":
                            case "[Protected]":
                                XL.adxExcelWarnings.ShowReadOnlyOrProtectedWarning(AddinImages.workbook_manager_all_16_64,
                                    xlWorkbookManager.Localization.strings.ProductNameShort);
                                continue;
                            default:
                                // A workbook whose FullName is not an existing file, such as a new
                                // unsaved one, goes to saveAs; otherwise it is saved in place.
                                if (File.Exists(wb.FullName))
                                {
                                    wb.Save();
                                    continue;
                                }
                                else
                                {
                                    saveAs();
                                    continue;
                                }
                        }
                    }
                    finally
                    {
                        this.closeExcelEvent = false;

                        if (workbooks != null)
                            Marshal.ReleaseComObject(workbooks);

                        if (wb != null)
                            Marshal.ReleaseComObject(wb);
                    }
                }
            }

            this.tree.Focus();
            GetAppContentsAsync();
        }
    }
}
