/*
 * Handles the workbook manager panel's commands that act on Excel through COM: saving, page setup
 * and printing through Excel's built-in dialogs, renaming one or several sheets, sorting the tree,
 * exporting a list of sheets with their visibility to a new workbook, closing workbooks, deleting
 * sheets and making sheets very hidden. In the tree, nodes at level 0 stand for workbooks and
 * nodes at level 1 for their sheets, and each command maps the focused or selected nodes to COM
 * objects through helpers of the same form. Commands that change many nodes run between
 * beforeAction and afterAction, so the tree's focus and selection handlers stay detached
 * meanwhile. Most commands end by calling GetAppContentsAsync to reload the tree from Excel, and
 * the COM objects they obtain are released with Marshal.ReleaseComObject in finally blocks.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlWorkbookManager.Localization;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;

namespace ObroVik.AddIns.xlWorkbookManager
{
    internal partial class WBManagerMainForm : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Opens Excel's Save As dialog when the focused node is a sheet (level 1) and the Save
        /// Workbook dialog for any other level. The tree is reloaded only when Dialog.Show reports
        /// that the user confirmed, and errors are logged, not rethrown.
        /// </summary>
        private void saveAs()
        {
            try
            {
                var node = tree.FocusedNode;

                Dialog dialog = null;
                Dialogs dialogs = null;
                // Returning from this inner try still runs the finally below but skips tree.Focus,
                // so a missing node or Dialogs collection leaves focus where it was.
                try
                {
                    dialogs = excelApp.Dialogs;
                    if (dialogs == null || node == null)
                        return;

                    if (node.Level == 1)
                    {
                        dialog = dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogSaveAs];
                        // Dialog.Show takes thirty optional arguments and none are given here, so
                        // every slot gets Type.Missing. It returns true when the dialog is
                        // confirmed, and that triggers the reload.
                        if (dialog.Show(
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing,System.Type.Missing))
                            GetAppContentsAsync(null);
                    }
                    else
                    {
                        dialog = dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogSaveWorkbook];
                        if (dialog.Show(
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                            System.Type.Missing,System.Type.Missing))
                            GetAppContentsAsync(null);
                    }
                }
                finally
                {
                    // The dialog is released before the Dialogs collection it came from. Both null
                    // checks cover the early return, where dialog is still null.
                    if (dialog != null)
                        Marshal.ReleaseComObject(dialog);
                    if (dialogs != null)
                        Marshal.ReleaseComObject(dialogs);
                }
                tree.Focus();
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("saveAs()", ex);
            }
        }

        /// <summary>
        /// The DPI values are copied onto the menu before every Show, so the menu is drawn at the
        /// panel's current scale even after a DPI change.
        /// </summary>
        private void showSaveMenu(Point point)
        {
            contextMenuSave.DPI = DPI;
            contextMenuSave.DPIFactor = DPIFactor;
            contextMenuSave.Show(point);
            contextMenuSave.Focus();
        }

        /// <summary>
        /// Starts in-place editing of the focused node's caption unless its workbook is protected
        /// or no open workbook exists.
        /// </summary>
        private void rename()
        {
            bool isProtected = false;
            // isProtected is captured by the callback and read right after getWorkbookByNode
            // returns, so only a callback made during that call can block the edit.
            getWorkbookByNode(tree.FocusedNode, (wb) =>
            {
                isProtected = checkIsProtected(wb);
            });
            if (!isProtected && isOpenWorkbookExists())
            {
                tree.StartEditor();
            }
        }

        /// <summary>
        /// Prompts for one sheet name and writes it into column 0 of every value node in the
        /// dictionary passed as tag. A null tag, a tag of another type and an empty dictionary are
        /// each logged with their own message, and each ends the method without showing a dialog.
        /// </summary>
        private void massRename(object tag)
        {
            if (tag == null)
            {
                AddinManager.Logger.AddMessage("massRename. No data!");
                return;
            }

            var massRenameData = tag as Dictionary<TableNode, TableNode>;
            if (massRenameData == null)
            {
                AddinManager.Logger.AddMessage("massRename. Invalid data provided!");
                return;
            }
            if (massRenameData.Count == 0)
            {
                AddinManager.Logger.AddMessage("massRename. No data provided!");
                return;
            }

            // Each key goes through getWorkbookByNode with an empty callback, so any work done
            // here happens inside that method itself.
            foreach (TableNode workSheetNode in massRenameData.Keys) 
                getWorkbookByNode(workSheetNode, (wb) => { });

            string defaultValue = string.Empty;
            string caption = strings.ProductNameShort;
            // The prompt is shown again until a name is accepted. Closing it with anything other
            // than OK ends the method without changing any node.
            while (true)
            {
                // The 16-pixel icon is scaled through DPIUtils for the current DPI. The dialog
                // starts with the previously rejected name, or with an empty string on the first
                // pass.
                var inputDialog = new InputDialog(defaultValue, "Please enter a new sheet name.", caption,
                    new Icon(AddinImages.workbook_manager_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI)));
                // The dialog is owned by Excel's active window; when no such handle is found, the
                // Win32 active window is used instead.
                var handle = ObroVik.AddIns.XL.adxExcelUtils.GetActiveWindowHandle(ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp);
                if (handle == System.IntPtr.Zero)
                    handle = NativeMethods.WinAPI.GetActiveWindow();
                if (inputDialog.ShowDialogEx(handle, false) != DialogResult.OK)
                    return;

                var newSheetName = inputDialog.NewName;
                // CantBeUsedAsASheetName returns the names of workbooks in the dictionary that
                // would clash with the new name. For example, if two of them already have a sheet
                // called "Data", entering "Data" lists both and reopens the prompt with "Data"
                // filled in.
                var wbNames = massRenameData.AllWorkbooks().CantBeUsedAsASheetName(newSheetName);
                if (wbNames.Count > 0)
                {
                    defaultValue = newSheetName;
                    MessageBox.Show($"The following workbooks already contain a sheet with the name '{newSheetName}':\n{string.Join("\n", wbNames)}", caption);
                    continue;
                }
                
                // Nodes are written only after the name passes the check for all workbooks, so a
                // rejected name changes none of them.
                foreach (TableNode workSheetNode in massRenameData.Keys)
                {
                    massRenameData[workSheetNode].SetValue(0, newSheetName);
                }

                break;
            }
        }

        public bool HideActiveForm
        {
            get;
            set;
        }

        /// <summary>
        /// Shows a Visual Basic InputBox, optionally placed just below aUnderControl, and returns
        /// OK for a non-empty answer and Cancel otherwise; the text comes back through result.
        /// While the box is open, Excel's cursor is set to the default pointer. Afterwards the
        /// cursor is restored, parentForm is shown again and focus goes back to the window that had
        /// it.
        /// </summary>
        public DialogResult ShowInputBox(string defaultValue, string prompt, string title, Form parentForm, Control aUnderControl, ref string result)
        {
            DialogResult res = DialogResult.Cancel;
            this.parentForm = parentForm;
            IntPtr hWndXL;
            IntPtr hFocus;

            // The focused window is saved before the box opens, so SetFocus below can return focus
            // to it afterwards.
            hWndXL = NativeMethods.WinAPI.GetFocus();

            System.Timers.Timer waitTimer = null;
#pragma warning disable IDE0068 // Use recommended dispose pattern
            try
            {
                // Excel's current cursor is saved here and put back in the finally block, even
                // when InputBox throws.
                Microsoft.Office.Interop.Excel.XlMousePointer cur = ObroVik.AddIns.XL.adxExcelUtils.Application.Cursor;
                try
                {
                    // When aUnderControl is null, both coordinates stay int.MinValue when they are
                    // passed to InputBox.
                    int x = int.MinValue;
                    int y = int.MinValue;
                    if (aUnderControl != null)
                    {
                        NativeMethods.WinAPI.RECT R = new NativeMethods.WinAPI.RECT();
                        CalcPosition(parentForm, aUnderControl, ref R);
                        x = R.Left;
                        y = R.Top;
                    }
                    ObroVik.AddIns.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;

                    // Interaction.InputBox returns an empty string when the user cancels.
                    result = Microsoft.VisualBasic.Interaction.InputBox(prompt, title, defaultValue, x, y);
                }
                finally
                {
                    ObroVik.AddIns.XL.adxExcelUtils.Application.Cursor = cur;
                    if (waitTimer != null)
                        waitTimer.Dispose();
                    if (parentForm != null)
                    {
                        // parentForm is made visible again whether or not the box was confirmed.
                        parentForm.Visible = true;

                        hFocus = NativeMethods.WinAPI.SetFocus(hWndXL);
                        // For a modal parent, EnableWindow(false) is called on each handle that
                        // EnumlWindows passes for the XLMAIN class under the desktop window, so
                        // Excel stays disabled behind the form. The callback returns true for
                        // every handle.
                        if (parentForm.Modal)
                        {
                            NativeMethods.WinAPI.EnumlWindows(NativeMethods.WinAPI.GetDesktopWindow(), "XLMAIN", xlHandle =>
                            {
                                NativeMethods.WinAPI.EnableWindow(xlHandle, false);
                                return true;
                            });
                        }

                        parentForm = null;
                    }
                }
                // An empty answer cannot be told apart from Cancel, so both give
                // DialogResult.Cancel.
                if (result == "")
                {
                    res = DialogResult.Cancel;
                }
                else
                {
                    res = DialogResult.OK;
                }
            }
            finally
            {
                if (result != null && result.GetType().IsCOMObject)
                {
                    Marshal.ReleaseComObject(result);
                    result = null;
                }
            }
#pragma warning restore IDE0068 // Use recommended dispose pattern
            return res;
        }

        /// <summary>
        /// Works out where a box should appear below control, relative to the top-left corner of
        /// form, and writes the result into R.Left and R.Top. Both rectangles come from
        /// GetWindowRect, and the pixel offsets are divided by the control's DPI over 72.
        /// </summary>
        internal static void CalcPosition(Form form, Control control, ref NativeMethods.WinAPI.RECT R)
        {
            R.Left = 0;
            R.Right = 0;
            PointF factor = new PointF(1, 1);
            IntPtr hWndForm = IntPtr.Zero;
            hWndForm = form.Handle;
            // If form has no handle, R keeps the zeroed Left and Right and whatever Top the caller
            // passed in.
            if (hWndForm != IntPtr.Zero)
                NativeMethods.WinAPI.GetWindowRect(hWndForm, out R);
            using (Graphics graphics = control.CreateGraphics())
            {
                // The factor is pixels per point: 2 at 144 DPI, 1 at 72 DPI.
                factor.X = graphics.DpiX / 72.0f;
                factor.Y = graphics.DpiY / 72.0f;
            }

            NativeMethods.WinAPI.RECT rcGridCtrl = new NativeMethods.WinAPI.RECT();
            NativeMethods.WinAPI.GetWindowRect(control.Handle, out rcGridCtrl);

            // Worked example at 144 DPI: a form at (100, 50) and a control with left edge 301 and
            // bottom edge 245 give Left = (301 - 100) / 2 = 100.5, truncated to 100, and Top =
            // (245 - 50 + 5) / 2 = 100. The 5 adds a small gap below the control before scaling.
            R.Left = (int)Math.Truncate((rcGridCtrl.Left - R.Left) / factor.X);
            R.Top = (int)Math.Truncate((rcGridCtrl.Bottom - R.Top + 5) / factor.Y);
        }

        /// <summary>
        /// Sorts the sheets under the selected nodes in the given order through the hidden sort
        /// column. The dosort and sorting flags stay true for the whole run and are reset in the
        /// finally block, which also refocuses the tree and reapplies the current search text.
        /// </summary>
        void doSort(SortOrder sortSheets)
        {
            checkOpenedWorkbooks();

            // checkOpenedWorkbooks runs before this check, so it happens even when nothing is
            // selected.
            var nodes = tree.SelectedNodes;
            if (nodes == null || nodes.Count == 0)
                return;

            try
            {
                this.dosort = true;
                this.sorting = true;
                this.tree.BeginLoadNodes();
                // Clearing the sort mark on column 1 leaves tableColumnSort, filled by
                // fillSortColumn from the selected nodes, as the key for tree.Sort.
                this.tree.Columns[1].SortOrder = SortOrder.None;

                fillSortColumn(nodes);

                tree.Sort(this.tableColumnSort, sortSheets);

                this.tree.EndLoadNodes();

                // setPosLikeInTree runs after EndLoadNodes, once the tree shows the new order. The
                // tree is reloaded from Excel only when isContentChanged reports a difference.
                setPosLikeInTree();

                if (isContentChanged())
                {
                    GetAppContentsAsync(null);
                }
            }
            finally
            {
                this.dosort = false;
                this.sorting = false;
                tree.Focus();
                doSearchTreeList(comboBoxFind.Text, false);
                
            }

            return;
        }

        /// <summary>
        /// Pauses layout and node loading and detaches the focus and selection handlers, so bulk
        /// changes to the tree do not fire them. Every call must be matched by exactly one
        /// afterAction: removing a handler twice does nothing, but adding it twice would make it
        /// run twice per event.
        /// </summary>
        void beforeAction()
        {
            this.SuspendLayout();
            tree.BeginLoadNodes();
            tree.FocusedNodeChanged -= new TableFocusedNodeChangedEventHandler(this.onTree_FocusedNodeChanged);
            tree.SelectionChanged -= new TableSelectionChangedEventHandler(this.onTree_SelectionChanged);
        }

        /// <summary>
        /// Undoes beforeAction: the handlers are attached again before EndLoadNodes, then the tree
        /// gets focus and layout resumes.
        /// </summary>
        void afterAction()
        {
            this.tree.SelectionChanged += new TableSelectionChangedEventHandler(this.onTree_SelectionChanged);
            this.tree.FocusedNodeChanged += new TableFocusedNodeChangedEventHandler(this.onTree_FocusedNodeChanged);
            tree.EndLoadNodes();
            tree.Focus();
            this.ResumeLayout();
        }

        void sortAZ()
        {
            doSort(SortOrder.Ascending);
        }

        void sortZA()
        {
            doSort(SortOrder.Descending);
        }

        /// <summary>
        /// Shows Excel's Page Setup dialog; its result is ignored and errors are logged. Unlike in
        /// saveAs, tree.Focus sits in the finally block here, so it also runs after the early
        /// return.
        /// </summary>
        void pageSetup()
        {
            try
            {
                Dialog dialog = null;
                Dialogs dialogs = null;
                try
                {
                    dialogs = excelApp.Dialogs;
                    if (dialogs == null)
                        return;

                    dialog = dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogPageSetup];
                    
                    dialog.Show(
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                }
                finally
                {
                    if (dialog != null)
                        Marshal.ReleaseComObject(dialog);
                    if (dialogs != null)
                        Marshal.ReleaseComObject(dialogs);

                    tree.Focus();
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("pageSetup()", ex);
            }
        }

        /// <summary>
        /// Shows Excel's Print dialog the same way pageSetup does. The dialog's result is ignored
        /// and the tree is not reloaded.
        /// </summary>
        void print()
        {
            try
            {
                Dialog dialog = null;
                Dialogs dialogs = null;
                try
                {
                    dialogs = excelApp.Dialogs;
                    if (dialogs == null)
                        return;

                    dialog = dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogPrint];
                    dialog.Show(
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                }
                finally
                {
                    if (dialog != null)
                        Marshal.ReleaseComObject(dialog);
                    if (dialogs != null)
                        Marshal.ReleaseComObject(dialogs);

                    tree.Focus();
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("print()", ex);
            }
        }

        /// <summary>
        /// Lists every sheet node in the tree with its workbook name and visibility, then writes
        /// the list to a sheet named Result in a new workbook. COM errors are not caught here: the
        /// finally block releases what was obtained and the exception reaches the caller.
        /// </summary>
        void export()
        {
            // exportResults is replaced on each call, so earlier exports leave no rows behind.
            exportResults = new ExportResults();

            ExportResult exportResult;


            //add results to list to export them
            for (var i = 0; i < tree.Nodes.Count; i++)
            {
                var treeWorbookNode = tree.Nodes[i];
                var workbookExportName = this.getWorkbookNameFromNode(treeWorbookNode).ToString();

                for (var j = 0; j < treeWorbookNode.Nodes.Count; j++)
                {
                    var treeWorksheetNode = treeWorbookNode.Nodes[j];

                    // Visibility comes from each node's Tag, compared by reference with the hidden
                    // and hiddenVery markers, not from Excel. A node with any other tag is
                    // exported with an empty type.
                    if (treeWorksheetNode.Tag == hidden)
                    {
                        exportResult = new ExportResult(workbookExportName, this.getSheetNameFromNode(treeWorksheetNode), "Hidden");
                    }
                    else if (treeWorksheetNode.Tag == hiddenVery)
                    {
                        exportResult = new ExportResult(workbookExportName, this.getSheetNameFromNode(treeWorksheetNode), "Very Hidden");
                    }
                    else
                        exportResult = new ExportResult(workbookExportName, this.getSheetNameFromNode(treeWorksheetNode).ToString(), "");

                    exportResults.AddResult(exportResult);
                }
            }




            //create the file to export results
            Sheets sheets = null;
            Microsoft.Office.Interop.Excel.Workbooks workbooks = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            Worksheet worksheet = null;
            Range range = null;
            object cell = null;
            Range entire = null;
            try
            {
                workbooks = excelApp.Workbooks;
                // Workbooks.Add creates the new workbook, whose first sheet (Excel indexes from 1)
                // receives the results.
                workbook = workbooks.Add(System.Type.Missing);

                sheets = workbook.Sheets;
                if (sheets.Count > 0 && sheets[1] is Worksheet)
                {
                    // If the first item of the new workbook is not a worksheet, nothing is
                    // written, but the tree is still reloaded.
                    worksheet = sheets[1] as Worksheet;
                    worksheet.Name = "Result";
                    
                    //column entete
                    range = worksheet.Cells;

                    // Row 1 holds the three bold, centred headings. The cell variable is reused
                    // for every cell written.
                    cell = range[1, 1];
                    (cell as Range).set_Value(System.Type.Missing, "Workbook");
                    (cell as Range).Font.Bold = true;
                    (cell as Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                    cell = range[1, 2];
                    (cell as Range).set_Value(System.Type.Missing, "Worksheet");
                    (cell as Range).Font.Bold = true;
                    (cell as Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                    cell = range[1, 3];
                    (cell as Range).set_Value(System.Type.Missing, "Type");
                    (cell as Range).Font.Bold = true;
                    (cell as Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                    //export line by line the result
                    int startLine = 2;
                    // Result i goes to row startLine + i, so the first result fills row 2, just
                    // below the headings.
                    for (var i = 0; i < exportResults.Count; i++)
                    {
                        cell = range[startLine + i, 1];
                        (cell as Range).set_Value(System.Type.Missing, exportResults[i].WorkbookName);

                        cell = range[startLine + i, 2];
                        (cell as Range).set_Value(System.Type.Missing, exportResults[i].SheetName);

                        //hide or very hidden
                        cell = range[startLine + i, 3];
                        (cell as Range).set_Value(System.Type.Missing, exportResults[i].Description);
                    }

                    //set the best size of columns to display data
                    entire = worksheet.UsedRange;
                    // AutoFit on the whole columns of the used range sizes each column to its
                    // longest value, headings included.
                    entire = entire.EntireColumn;
                    entire.AutoFit();
                }

                // DoEvents lets pending window messages run before the tree is reloaded, and the
                // reload brings the new workbook into the tree.
                System.Windows.Forms.Application.DoEvents();

                GetAppContentsAsync(null);
            }
            finally
            {
                if (workbooks != null)
                    Marshal.ReleaseComObject(workbooks);
                if (workbook != null)
                    Marshal.ReleaseComObject(workbook);
                if (sheets != null)
                    Marshal.ReleaseComObject(sheets);
                if (worksheet != null)
                    Marshal.ReleaseComObject(worksheet);
                if (range != null)
                    Marshal.ReleaseComObject(range);
                if (cell != null)
                    Marshal.ReleaseComObject(cell);
                if (entire != null)
                    Marshal.ReleaseComObject(entire);
            }
        }

        void expand()
        {
			tree.ExpandAll();
        }

        void collapse()
        {
            tree.CollapseAll();
        }

        /// <summary>
        /// Closes each workbook that is selected directly or through one of its sheets, then
        /// reloads the tree.
        /// </summary>
        void closeWorkbooks()
        {
            if (tree.SelectedNodes == null || tree.SelectedNodes.Count == 0)
                return;

            System.Collections.Generic.List<TableNode> selectedItems = new List<TableNode>();

            Workbooks workbooks = null;
            try
            {
                beforeAction();

                // A level-0 node adds itself and a level-1 node adds its parent, and Contains
                // keeps each workbook only once. Selecting Book1 together with two of its sheets
                // therefore closes Book1 a single time.
                foreach (TableNode node in tree.SelectedNodes)
                {
                    if (node.Level == 0 && !selectedItems.Contains(node))
                    {
                        selectedItems.Add(node);
                    }
                    else if (node.Level == 1 && !selectedItems.Contains(node.ParentNode))
                    {
                        selectedItems.Add(node.ParentNode);
                    }
                }

                // This return still runs the finally block, so afterAction restores the handlers.
                if (selectedItems.Count == 0)
                    return;

                workbooks = excelApp.Workbooks;

                foreach (TableNode node in selectedItems)
                {
                    Workbook workbook = null;
                    // A failure closing one workbook is logged and the loop goes on with the next
                    // one. Each workbook is released right after its own attempt.
                    try
                    {
                        workbook = getWorkbookFromNode(node);
                        if (workbook != null)
                        {
                            var c1 = workbooks.Count;
                            workbook.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("closeWorkbooks", ex);
                    }
                    finally
                    {
                        if (workbook != null)
                            Marshal.ReleaseComObject(workbook);
                        workbook = null;
                    }
                }
                GetAppContentsAsync(null);
            }
            finally
            {
                if (workbooks != null)
                    Marshal.ReleaseComObject(workbooks);

                workbooks = null;
                afterAction();
            }
        }

        /// <summary>
        /// Deletes the sheets of the selected level-1 nodes from their workbooks in Excel and then
        /// reloads the tree. Workbook nodes in the selection are ignored.
        /// </summary>
        void deleteWorksheets()
        {
            if (tree.SelectedNodes == null || tree.SelectedNodes.Count == 0)
                return;

            Workbooks workbooks = null;
            try
            {
                bool isProtected = false;
                beforeAction();
                workbooks = excelApp.Workbooks;
                foreach (TableNode node in tree.SelectedNodes)
                {
                    if (node.Level == 1)
                    {
                        Workbook workbook = null;
                        Sheets sheets = null;
                        object sheet = null;
                        try
                        {
                            workbook = this.getWorkbookFromNode(node.ParentNode);
                            // A protected workbook ends the whole loop, not just this node, and
                            // the tree is then not reloaded. The finally block below still
                            // releases this node's objects.
                            if (checkIsProtected(workbook))
                            {
                                isProtected = true;
                                break;
                            }

                            sheets = workbook.Sheets;
                            if (sheets == null)
                                continue;

                            // A workbook's only sheet is not deleted: the warning is shown and the
                            // loop moves on.
                            if (sheets.Count == 1)
                            {
                                Messages.ShowWarning(getMessageOwner(), AddinImages.workbook_manager_all_16_64, messages.msgLastSheet, strings.ProductNameShort);
                            }
                            else
                            {
                                // The sheet is looked up by the name read from the node. Its
                                // Visible property and Delete method are reached by late binding
                                // because the Sheets indexer returns a plain object.
                                sheet = sheets[this.getSheetNameFromNode(node)];
                                if (sheet != null)
                                {
                                    // A Visible value of 2 blocks deletion and shows the warning
                                    // about hidden sheets instead.
                                    if ((int)sheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.GetProperty, null, sheet, null) == 2)
                                    {
                                        Messages.ShowWarning(getMessageOwner(), AddinImages.workbook_manager_all_16_64, Localization.messages.msgSelectedWorksheetHiddenBeforeDeleting, strings.ProductNameShort);
                                    }
                                    else
                                    {
                                        var count1 = sheets.Count;

                                        // With auto backup enabled, the workbook is backed up
                                        // before each single deletion. If CreateBackup returns
                                        // false, the method returns at once: later selected sheets
                                        // stay in place and the reload is skipped, while the outer
                                        // finally still calls afterAction.
                                        if (AddinManager.IsAutoBackupEnabled)
                                        {
                                            var sourceBackup = ObroVik.AddIns.Common.AutoBackup.CreateBackup(null, Localization.ui.barButtonRemoveWorksheet, workbook, AddinImages.workbook_manager_all_16_64, strings.ProductNameShort, false, false);
                                            if (sourceBackup == false)
                                                return;
                                            else
                                                ObroVik.AddIns.Common.AutoBackup.ClearBackupOwnerOperation();
                                        }

                                        sheet.GetType().InvokeMember("Delete", System.Reflection.BindingFlags.InvokeMethod, null, sheet, null);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure on this node is logged and shows the last-sheet warning,
                            // and the loop continues with the next node.
                            AddinManager.Logger.AddException("deleteWorksheets", ex);
                            Messages.ShowWarning(getMessageOwner(), AddinImages.workbook_manager_all_16_64, Localization.messages.msgLastSheet, strings.ProductNameShort);
                        }
                        finally
                        {
                            if (sheet != null)
                                Marshal.ReleaseComObject(sheet);
                            sheet = null;

                            if (sheets != null)
                                Marshal.ReleaseComObject(sheets);
                            sheets = null;

                            if (workbook != null)
                                Marshal.ReleaseComObject(workbook);
                            workbook = null;
                        }
                    }
                }

                if (!isProtected)
                {
                    GetAppContentsAsync(null);
                }
            }
            finally
            {
                if (workbooks != null)
                    Marshal.ReleaseComObject(workbooks);
                workbooks = null;
                afterAction();
            }
        }
        
        /// <summary>
        /// Sets Excel's visibility to very hidden for the selected sheets, or for every sheet of a
        /// selected workbook node. Each node's tag and caption are then updated in place instead of
        /// reloading the tree, and sheets already tagged hidden or very hidden are skipped.
        /// </summary>
        void veryHidden()
        {
            if (tree.SelectedNodes == null || tree.SelectedNodes.Count == 0)
                return;

            Workbooks workbooks = null;
            try
            {
                beforeAction();
                workbooks = excelApp.Workbooks;
                foreach (TableNode node in tree.SelectedNodes)
                {
                    Workbook workbook = null;
                    Sheets sheets = null;
                    try
                    {
                        if (node.Level == 0)
                        {
                            workbook = getWorkbookFromNode(node);
                            // For a workbook node, the Sheets collection is fetched once and
                            // shared by all its sheet nodes. It and the workbook are released in
                            // the outer finally.
                            sheets = workbook.Sheets;
                            if (sheets == null)
                                continue;

                            foreach (TableNode sheetNode in node.Nodes)
                            {
                                object sheet = null;

                                try
                                {
                                    if (sheetNode.Tag != hidden && sheetNode.Tag != hiddenVery)
                                    {
                                        // The tag and caption are set after the COM call, so a
                                        // sheet Excel refuses to hide keeps them as they were.
                                        sheet = sheets[getSheetNameFromNode(sheetNode)];
                                        sheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, sheet, new object[] { Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden });
                                        sheetNode.Tag = hiddenVery;
                                        // The name is read before the suffix is written; for
                                        // example "Data" becomes "Data [VeryHidden]" in the tree.
                                        sheetNode.SetValue(0, getSheetNameFromNode(sheetNode) + " [VeryHidden]");
                                    }
                                }
                                catch (Exception)
                                {
                                    // A failed COM call shows this information message and the
                                    // loop goes on with the next sheet of the workbook.
                                    Messages.ShowInformation(getMessageOwner(), AddinImages.workbook_manager_all_16_64, Localization.messages.msgLastSheet, strings.ProductNameShort, "");
                                }
                                finally
                                {
                                    if (sheet != null)
                                        Marshal.ReleaseComObject(sheet);
                                    sheet = null;
                                }
                            }
                        }
                        else
                        {
                            // For a sheet node already tagged hidden or very hidden, no workbook
                            // is fetched and nothing changes.
                            if (node.Tag != hidden && node.Tag != hiddenVery)
                            {
                                workbook = getWorkbookFromNode(node.ParentNode);

                                object sheet = null;
                                try
                                {
                                    sheets = workbook.Sheets;
                                    if (sheets == null)
                                        continue;
                                    // The key is read before the caption gets its suffix, so the
                                    // sheets[key] lookup uses the plain sheet name; tag and caption
                                    // change only once Excel has hidden the sheet.
                                    string key = getSheetNameFromNode(node);
                                    sheet = sheets[key];
                                    sheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, sheet, new object[] { Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden });
                                    node.Tag = hiddenVery;
                                    node.SetValue(0, key + " [VeryHidden]");
                                }
                                catch (Exception)
                                {
                                    // A failure here shows the information message, and the loop
                                    // moves on to the next selected node.
                                    Messages.ShowInformation(getMessageOwner(), AddinImages.workbook_manager_all_16_64, Localization.messages.msgLastSheet, strings.ProductNameShort, "");
                                }
                                finally
                                {
                                    if (sheet != null)
                                        Marshal.ReleaseComObject(sheet);
                                    sheet = null;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (workbook != null)
                            Marshal.ReleaseComObject(workbook);
                        workbook = null;

                        if (sheets != null)
                            Marshal.ReleaseComObject(sheets);
                        sheets = null;
                    }
                }
            }
            finally
            {
                if (workbooks != null)
                    Marshal.ReleaseComObject(workbooks);
                workbooks = null;
                afterAction();
            }
        }
        
    }
}
