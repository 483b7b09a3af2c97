/*
 * Keeps a two-level tree of open Excel workbooks and their sheets in step with Excel through COM
 * interop, and turns the current tree selection into enabled or disabled toolbar and context-menu
 * commands. GetAppContents either rebuilds every workbook node or adds and refreshes one workbook.
 * It fills sheet children through getWorkbookSheets, then reselects a node and calls
 * RefreshToolbarButtons. Node Tags carry shared state: wbHidden marks workbooks whose first window
 * is invisible, and hidden or hiddenVery marks sheets; RefreshToolbarButtons, fillSortColumn and
 * doFocusedNodeChanged all read these markers. The COM objects these methods take from Excel are
 * released with Marshal.ReleaseComObject once used, and tree edits are bracketed by BeginLoadNodes
 * and EndLoadNodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.xlWorkbookManager.Localization;
using ObroVik.AddIns.Common;

using Microsoft.Office.Interop.Excel;


namespace ObroVik.AddIns.xlWorkbookManager
{
    internal partial class WBManagerMainForm : UserControl
    {
        /// <summary>
        /// Passing null rebuilds the whole tree from Excel's Workbooks collection; passing a
        /// workbook only adds its node if no node has its title yet, then refreshes its hidden
        /// marker. With changeSelection false, the previously selected node is looked up again by
        /// its content-column text after loading. When that text still exists the selection is
        /// restored; otherwise the active workbook's node is selected.
        /// </summary>
        internal void GetAppContents(_Workbook wb, bool changeSelection)
        {
            Cursor = Cursors.WaitCursor;

            string selectedNodeText = null;

            try
            {
                // The selection is captured as text before any clearing, because the lookup after
                // loading is by column text rather than by node object.
                if (!changeSelection)
                    selectedNodeText = tree.SelectedNode != null ? tree.SelectedNode[tableColumnContent].ToString() : null;

                tree.BeginLoadNodes();

                if (!isOpenWorkbookExists())
                    tree.Nodes.Clear();
                else
                {
                    if (wb == null)
                    {
                        tree.Nodes.Clear();

                        // getWorkbooksCount is evaluated again on each pass and opens its own
                        // Workbooks collection; workbooks are fetched by 1-based index, as Excel
                        // collections require.
                        for (int i = 1; i <= getWorkbooksCount(); i++)
                        {
                            Workbook wbc = null;
                            Windows wbWindows = null;
                            Window wbFirstWindow = null;
                            try
                            {
                                // A fresh Workbooks collection is taken for each index and
                                // released right after the item is read, so no collection
                                // reference outlives the pass.
                                Workbooks wbCollection = ((Microsoft.Office.Interop.Excel.Application)excelApp).Workbooks;
                                wbc = wbCollection[i];
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(wbCollection);

                                if (wbc == null)
                                    continue;

                                // Workbooks that have no windows, or an empty Windows collection,
                                // get no node.
                                wbWindows = ((_Workbook)wbc).Windows;

                                if (wbWindows == null)
                                    continue;

                                if (wbWindows.Count == 0)
                                    continue;

                                // Only the first window decides whether the workbook node is
                                // marked hidden.
                                wbFirstWindow = wbWindows[1];

                                string wbName = getNodeTitleFromWorkbook(wbc);

                                var node = tree.Nodes.Add(DPISprites.Workbook, wbName);
                                node.SetValue(0, wbName);

                                if (!wbFirstWindow.Visible)
                                    node.Tag = wbHidden;

                                // Sheet children are built after the node exists, because
                                // getWorkbookSheets finds its parent by scanning top-level nodes
                                // for a matching workbook name.
                                getWorkbookSheets(wbc);
                            }
                            finally
                            {
                                // Released innermost first; each release checks for null because a
                                // continue can leave the later objects unassigned.
                                if (wbFirstWindow != null)
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wbFirstWindow);

                                wbFirstWindow = null;

                                if (wbWindows != null)
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wbWindows);

                                wbWindows = null;

                                if (wbc != null)
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wbc);

                                wbc = null;
                            }
                        }
                    }
                    else
                    {
                        checkOpenedWorkbooks();

                        Windows windows = null;
                        Window wbWindow = null;
                        try
                        {
                            windows = wb.Windows;
                            // A workbook without windows is left as it is in the tree.
                            if (windows.Count != 0)
                            {
                                wbWindow = windows[1];
                                // The node is matched by title in the content column; sheets and
                                // protection info are loaded only for a newly added node, so an
                                // existing node keeps its current children.
                                var foundNode = tree.FindNode(tableColumnContent, getNodeTitleFromWorkbook(wb));
                                if (foundNode == null)
                                {
                                    foundNode = tree.Nodes.Add(DPISprites.Workbook, getNodeTitleFromWorkbook(wb));

                                    getWorkbookSheets(wb);
                                    getWorkbookProperties(wb);
                                }

                                // Unlike the full rebuild, an existing node's Tag is reset to null
                                // when its window is visible, which clears a previous hidden
                                // marker.
                                if (wbWindow != null)
                                {
                                    if (!wbWindow.Visible)
                                        foundNode.Tag = wbHidden;
                                    else
                                        foundNode.Tag = null;
                                }
                            }
                        }
                        finally
                        {
                            if (windows != null)
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(windows);

                            windows = null;

                            if (wbWindow != null)
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(wbWindow);

                            wbWindow = null;
                        }
                    }
                }

                // When the search panel is open, the current search text is applied again to the
                // reloaded nodes.
                if (panelSearch.Visible)
                    doSearchTreeList(comboBoxFind.Text, false);
            }
            finally
            {
                // Runs even if loading throws, so the tree leaves load mode, the cursor is
                // restored and the toolbar is recomputed in every case.
                tree.EndLoadNodes();

                if (string.IsNullOrEmpty(selectedNodeText))
                    selectActiveWorkbookNode();
                else
                {
                    // For example, if a sheet node's text was remembered and is still present
                    // after the reload, the old selection is cleared and that node is selected and
                    // focused again.
                    var nodeToSelect = tree.FindNode(tableColumnContent, selectedNodeText);
                    if (nodeToSelect != null)
                    {
                        tree.SelectedNodes = null;
                        nodeToSelect.Selected = true;
                        nodeToSelect.Focused = true;
                    }
                    else
                        selectActiveWorkbookNode();
                }

                Cursor = Cursors.Default;
                RefreshToolbarButtons();
            }
        }

        /// <summary>
        /// True only when getWorkbooksCount reports at least one workbook; a missing Excel
        /// application or a COM failure counts as zero.
        /// </summary>
        private bool isOpenWorkbookExists()
        {
            int wbCount = getWorkbooksCount();
            return (wbCount > 0);
        }

        /// <summary>
        /// Reads Workbooks.Count and releases the collection. Returns 0 when excelApp is null, when
        /// the collection is null, or when any call throws, so callers never see an exception from
        /// here.
        /// </summary>
        private int getWorkbooksCount()
        {
            int wbCount = 0;
            try
            {
                if (excelApp == null)
                    return wbCount;

                Microsoft.Office.Interop.Excel.Workbooks wbs = excelApp.Workbooks;
                if (wbs != null)
                {
                    try
                    {
                        wbCount = wbs.Count;
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wbs);
                    }
                }

                return wbCount;
            }
            catch
            {
                return wbCount;
            }
        }

        /// <summary>
        /// Rebuilds the sheet children of each top-level node whose workbook name equals
        /// workbook.Name. Old children are removed, then one child per sheet is added with an icon
        /// chosen by sheet kind, plus a Tag and a text suffix for hidden or very hidden sheets.
        /// Finally the node is expanded.
        /// </summary>
        private void getWorkbookSheets(_Workbook workbook)
        {
            for (int i = 0; i < tree.Nodes.Count; i++)
            {
                TableNode node = tree.Nodes[i];
                if (getWorkbookNameFromNode(node) == workbook.Name)
                {
                    int nodesCount = node.Nodes.Count;

                    try
                    {
                        // Failures while removing old children are logged under this method's name
                        // and do not stop the sheets from being added again.
                        for (int j = 0; j <= nodesCount - 1; j++)
                        {
                            tree.Nodes.Remove(node.Nodes[j]);
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("getWorkbookSheets", ex);
                    }

                    Sheets sheets = workbook.Sheets;
                    if (sheets != null)
                    {
                        try
                        {
                            // Sheets is 1-based; items are taken as object because the collection
                            // mixes worksheets, charts and dialog sheets.
                            for (int j = 1; j <= sheets.Count; j++)
                            {
                                object sheet = sheets[j];
                                if (sheet != null)
                                {
                                    try
                                    {
                                        // Name is read through late binding, so one call works for
                                        // every sheet kind without a cast.
                                        string sheetName = (string)sheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, sheet, null);

                                        TableNode sheetNode = null;

                                        // A sheet matching none of the three type checks below
                                        // gets no node. Excel 4 macro sheets arrive as _Worksheet
                                        // and are told apart by Type: xlExcel4MacroSheet gets the
                                        // Chart icon, xlExcel4IntlMacroSheet the Macros icon, and
                                        // any other non-xlWorksheet type the Workbook icon.
                                        if (sheet is _Worksheet)
                                        {
                                            sheetNode = node.Nodes.Add(sheetName);
                                            switch ((sheet as _Worksheet).Type)
                                            {
                                                case XlSheetType.xlWorksheet:
                                                    sheetNode.ImageSprite = DPISprites.Worksheet;
                                                    break;
                                                case XlSheetType.xlExcel4MacroSheet:
                                                    sheetNode.ImageSprite = DPISprites.Chart;
                                                    break;
                                                case XlSheetType.xlExcel4IntlMacroSheet:
                                                    sheetNode.ImageSprite = DPISprites.Macros;
                                                    break;
                                                default:
                                                    sheetNode.ImageSprite = DPISprites.Workbook;
                                                    break;
                                            }

                                            // Hidden and very hidden are distinct values of
                                            // Visible, so at most one of these two blocks runs.
                                            // The Tag is what the toolbar logic reads; the suffix
                                            // only changes the displayed text.
                                            if ((sheet as _Worksheet).Visible == XlSheetVisibility.xlSheetHidden)
                                            {
                                                sheetNode.Tag = hidden;
                                                sheetNode.SetValue(0, String.Concat(getSheetNameFromNode(sheetNode), " [Hidden]"));
                                            }
                                            if ((sheet as _Worksheet).Visible == XlSheetVisibility.xlSheetVeryHidden)
                                            {
                                                sheetNode.Tag = hiddenVery;
                                                sheetNode.SetValue(0, String.Concat(getSheetNameFromNode(sheetNode), " [VeryHidden]"));
                                            }
                                        }
                                        if (sheet is _Chart)
                                        {
                                            sheetNode = node.Nodes.Add(sheetName);
                                            sheetNode.ImageSprite = DPISprites.Chart;
                                            if ((sheet as _Chart).Visible == XlSheetVisibility.xlSheetHidden)
                                            {
                                                sheetNode.Tag = hidden;
                                                sheetNode.SetValue(0, String.Concat(getSheetNameFromNode(sheetNode), " [Hidden]"));
                                            }
                                            if ((sheet as _Chart).Visible == XlSheetVisibility.xlSheetVeryHidden)
                                            {
                                                sheetNode.Tag = hiddenVery;
                                                sheetNode.SetValue(0, String.Concat(getSheetNameFromNode(sheetNode), " [VeryHidden]"));
                                            }
                                        }
                                        if (sheet is DialogSheet)
                                        {
                                            sheetNode = node.Nodes.Add(sheetName);
                                            sheetNode.ImageSprite = DPISprites.Dialogbox;
                                            if ((sheet as DialogSheet).Visible == XlSheetVisibility.xlSheetHidden)
                                            {
                                                sheetNode.Tag = hidden;
                                                sheetNode.SetValue(0, String.Concat(getSheetNameFromNode(sheetNode), " [Hidden]"));
                                            }
                                            if ((sheet as DialogSheet).Visible == XlSheetVisibility.xlSheetVeryHidden)
                                            {
                                                sheetNode.Tag = hiddenVery;
                                                sheetNode.SetValue(0, String.Concat(getSheetNameFromNode(sheetNode), " [VeryHidden]"));
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // Each sheet is released even when reading its properties
                                        // throws; the exception itself still propagates.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(sheets);
                        }


                    }

                    node.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Moves the focus to the workbook node and, when the workbook's structure or windows are
        /// protected, marks it with a localized "protected" text in column 3 and a Tag of 1.
        /// </summary>
        private void getWorkbookProperties(_Workbook workbook)
        {
            // EndLoadNodes runs in finally, so the tree leaves load mode even if the protection
            // query throws.
            tree.BeginLoadNodes();

            try
            {
                TableNode foundNode = tree.FindNode(tableColumnContent, getNodeTitleFromWorkbook(workbook));

                if (foundNode != null)
                {
                    tree.FocusedNode = foundNode;

                    // Either structure protection or window protection is enough to set the
                    // marker.
                    if (workbook.ProtectStructure || workbook.ProtectWindows)
                    {
                        foundNode.SetValue(3, Localization.strings.hProtected);
                        foundNode.Tag = 1;
                    }
                }
            }
            finally
            {
                tree.EndLoadNodes();
            }
        }

        /// <summary>
        /// Enabling the panel also recomputes every button state from the current selection;
        /// disabling only turns the panel off.
        /// </summary>
        internal void EnableToolbarPanel(bool enable)
        {
            panelToolbar.Enabled = enable;
            if (enable)
                RefreshToolbarButtons();

        }

        /// <summary>
        /// Derives flags from the tree selection inside try, then applies them to buttons and
        /// context items in finally, so the controls are updated even if the derivation throws.
        /// isOpenWb gates most commands, while the hide and unhide items depend only on the sheet
        /// flags.
        /// </summary>
        internal void RefreshToolbarButtons()
        {
            bool hasHiddenSheets = false;
            bool hasVisibleSheets = false;
            bool wbIsHidden = false;

            // canAddSheet stays true unless a multi-selection spans more than one workbook.
            bool canAddSheet = true;

            bool canOneSheetSelected = false;
            bool hasSheets = false;
            bool canManyActionsSelected = false;
            bool hasWorkbook = false;
            bool canSaveAs = false;

            bool hasReadOnlyWorkbook = false;

            bool canRename = true;

            // wbsGroup maps a workbook node to the single sheet selected in it; it becomes the
            // rename controls' Tag when rename across workbooks is allowed.
            Dictionary<TableNode, TableNode> wbsGroup = new Dictionary<TableNode, TableNode>();
            List<TableNode> selectedNodes = new List<TableNode>();
            foreach (TableNode item in selectedNodes)
            {
                wbsGroup.Add(item, null);
            }

            try
            {
                // While an in-place editor is open, neither bulk actions nor rename are offered.
                if (tree.IsEditorActive)
                {
                    canManyActionsSelected = false;
                    canRename = false;
                }
                else
                    canManyActionsSelected = true;

                List<TableNode> selNodes = tree.SelectedNodes;
                // One selected node: a workbook node reports hidden and visible sheets from its
                // children, and a sheet node reports from itself. A read-only parent clears the
                // sheet flags, so Remove, Hide and Unhide stay off.
                if ((selNodes != null) && (selNodes.Count == 1))
                {
                    canRename = false;

                    canOneSheetSelected = true;
                    if (selNodes[0].Level == 0)
                    {
                        hasReadOnlyWorkbook = isReadonlyWorkbookNode(selNodes[0]);

                        foreach (TableNode sheetNode in (selNodes[0]).Nodes)
                            if ((sheetNode.Tag == hidden) || (sheetNode.Tag == hiddenVery))
                                hasHiddenSheets = true;
                            else
                                hasVisibleSheets = true;

                        if (selNodes[0].Tag == wbHidden)
                            wbIsHidden = true;
                    }
                    else
                    {
                        hasReadOnlyWorkbook = hasReadOnlyWorkbook || isReadonlyWorkbookNode(selNodes[0].ParentNode);

                        if (hasReadOnlyWorkbook)
                        {
                            canRename = false;
                            hasHiddenSheets = false;
                            hasVisibleSheets = false;
                            hasSheets = false;
                        }
                        else
                        {
                            hasSheets = true;
                            if ((selNodes[0].Tag == hidden) || (selNodes[0].Tag == hiddenVery))
                                hasHiddenSheets = true;
                            else
                                hasVisibleSheets = true;
                        }

                        if (selNodes[0].ParentNode.Tag == wbHidden)
                            wbIsHidden = true;
                    }

                    canSaveAs = true;
                    // A read-only workbook disables bulk actions for a single selection.
                    if (canManyActionsSelected && hasReadOnlyWorkbook)
                        canManyActionsSelected = false;

                    hasWorkbook = true;
                }

                // Several selected nodes: flags accumulate across the selection.
                // hasReadOnlyWorkbook never turns false again, so once a read-only workbook is
                // met, every later node clears the hidden and visible flags.
                if ((selNodes != null) && (selNodes.Count > 1))
                {
                    // Any non-empty selection, single or multiple, enables Close.
                    canOneSheetSelected = true;
                    int wbsCount = 0;
                    int wbChildsCount = 0;
                    TableNode oldParent = null;
                    for (int index = 0; index < selNodes.Count; index++)
                    {
                        if (selNodes[index].Level == 0)
                        {
                            hasReadOnlyWorkbook = hasReadOnlyWorkbook || isReadonlyWorkbookNode(selNodes[index]);
                            canRename = false;
                            wbsCount++;

                            if (hasReadOnlyWorkbook)
                            {
                                hasHiddenSheets = false;
                                hasVisibleSheets = false;
                            }
                            else
                                foreach (var sheetNode in selNodes[index].Nodes)
                                    if ((sheetNode.Tag == hidden) || (sheetNode.Tag == hiddenVery))
                                        hasHiddenSheets = true;
                                    else
                                        hasVisibleSheets = true;

                            if (selNodes[index].Tag == wbHidden)
                                wbIsHidden = true;
                        }
                        else
                        {
                            hasReadOnlyWorkbook = hasReadOnlyWorkbook || isReadonlyWorkbookNode(selNodes[index].ParentNode);
                            if (hasReadOnlyWorkbook)
                            {
                                canRename = false;
                                hasHiddenSheets = false;
                                hasVisibleSheets = false;
                                hasSheets = false;
                            }
                            else
                            {
                                hasSheets = true;
                                if ((selNodes[index].Tag == hidden) || (selNodes[index].Tag == hiddenVery))
                                    hasHiddenSheets = true;
                                else
                                    hasVisibleSheets = true;
                            }

                            // wbChildsCount counts runs of consecutive sheets with the same
                            // parent, not distinct parents: sheets selected as A1, A2, B1 give 2,
                            // while A1, B1, A2 give 3.
                            if (oldParent != selNodes[index].ParentNode)
                                wbChildsCount++;
                            oldParent = selNodes[index].ParentNode;

                            if (selNodes[index].ParentNode.Tag == wbHidden)
                                wbIsHidden = true;

                            // Rename across workbooks needs exactly one sheet per workbook. A
                            // second sheet from a workbook already in wbsGroup turns canRename
                            // off. The first sheet of a new workbook is added only if the workbook
                            // is not reported as protected.
                            if (canRename && oldParent != null)
                            {
                                if (wbsGroup.ContainsKey(oldParent))
                                {
                                    if (wbsGroup[oldParent] != null)
                                    {
                                        if (wbsGroup[oldParent] == null)
                                            wbsGroup[oldParent] = selNodes[index];
                                        else
                                            canRename = false;
                                    }
                                }
                                else
                                {
                                    bool isProtected = false;
                                    // isProtected stays false unless the callback runs and
                                    // checkIsProtectedSilent reports protection.
                                    getWorkbookByNode(oldParent, wb => { isProtected = checkIsProtectedSilent(wb); });

                                    if (isProtected)
                                        canRename = false;
                                    else
                                        wbsGroup.Add(oldParent, selNodes[index]);
                                }
                            }
                        }
                    }

                    // Adding sheets is blocked when more than one workbook node is selected or the
                    // selected sheets form more than one run of parents.
                    if ((wbsCount > 1) || (wbChildsCount > 1))
                        canAddSheet = false;
                }

                if (canRename)
                {
                    // A group with a single workbook withdraws group rename and clears the Tags; a
                    // group with more workbooks is stored in both rename controls' Tag.
                    if (wbsGroup.Count == 1)
                    {
                        buttonRename.Tag = null;
                        contextRename.Tag = null;

                        canRename = false;
                    }
                    else
                    {
                        buttonRename.Tag = wbsGroup;
                        contextRename.Tag = wbsGroup;
                    }
                }
                else
                {
                    buttonRename.Tag = null;
                    contextRename.Tag = null;
                }
            }
            finally
            {
                bool isOpenWb = isOpenWorkbookExists();
                buttonSave.Enabled = isOpenWb;
                buttonSaveMenu.Enabled = isOpenWb;

                // Close, Remove and Save follow isOpenWb, so they switch off once Excel has no
                // workbooks open.
                buttonClose.Enabled = canOneSheetSelected & isOpenWb;
                contextClose.Enabled = buttonClose.Enabled;

                buttonRemoveSheet.Enabled = hasSheets & isOpenWb;
                contextRemoveSheet.Enabled = buttonRemoveSheet.Enabled;

                buttonSortAZ.Enabled = !wbIsHidden & isOpenWb;
                contextSortAZ.Enabled = !wbIsHidden & isOpenWb;
                buttonSortZA.Enabled = !wbIsHidden & isOpenWb;
                contextSortZA.Enabled = !wbIsHidden & isOpenWb;

                // Hide, Very Hidden and Unhide are not gated by isOpenWb; with no selection both
                // sheet flags are false.
                contextVeryHidden.Enabled = hasVisibleSheets;
                contextHide.Enabled = hasVisibleSheets;
                contextUnhide.Enabled = hasHiddenSheets;

                contextChart.Enabled = !wbIsHidden & isOpenWb;
                contextWorksheet.Enabled = !wbIsHidden & isOpenWb;
                // When worksheet insertion is disabled, the real shortcut is removed so the key no
                // longer fires, while shortcutString keeps the key combination shown as menu text.
                if (!wbIsHidden & isOpenWb)
                {
                    ((ToolStripMenuItem)contextWorksheet).ShortcutKeys = shortcutKeys;
                    ((ToolStripMenuItem)contextWorksheet).ShortcutKeyDisplayString = string.Empty;
                }
                else
                {
                    ((ToolStripMenuItem)contextWorksheet).ShortcutKeys = Keys.None;
                    ((ToolStripMenuItem)contextWorksheet).ShortcutKeyDisplayString = shortcutString;
                }

                contextMacros.Enabled = !wbIsHidden & isOpenWb;
                contextMacrosSheet.Enabled = !wbIsHidden & isOpenWb;
                contextDialogBox.Enabled = !wbIsHidden & isOpenWb;

                // When bulk actions are allowed, rename follows them; otherwise rename is enabled
                // only when a multi-workbook group was built above.
                if (canManyActionsSelected)
                {
                    contextRename.Enabled = canManyActionsSelected & isOpenWb;
                    buttonRename.Enabled = canManyActionsSelected & isOpenWb;
                }
                else
                {
                    contextRename.Enabled = false;
                    buttonRename.Enabled = false;
                    if (canRename)
                    {
                        contextRename.Enabled = canRename & isOpenWb;
                        buttonRename.Enabled = canRename & isOpenWb;
                    }
                }

                contextPrint.Enabled = hasWorkbook;
                contextSaveAs.Enabled = canSaveAs;

                // Only ContextMenuItem entries after contextDialogBox in the New menu follow
                // canAddSheet; the sheet-type items before them use the hidden-workbook rule
                // above.
                for (int i = contextMenuNew.Items.IndexOf(contextDialogBox) + 1; i < contextMenuNew.Items.Count; i++)
                {
                    if (contextMenuNew.Items[i] is ContextMenuItem)
                        contextMenuNew.Items[i].Enabled = canAddSheet;
                }
            }
        }

        /// <summary>
        /// Writes each sheet's name into column 1 for workbooks touched by the selection and clears
        /// column 1 everywhere else. A selected sheet stands for its parent workbook, and hidden
        /// workbooks and their sheets are skipped. Example: selecting Sheet2 of A together with
        /// workbook B fills column 1 for every sheet of A and of B.
        /// </summary>
        private void fillSortColumn(List<TableNode> selectedNodes)
        {
            try
            {
                List<TableNode> sortWb = new List<TableNode>();
                foreach (TableNode selNode in selectedNodes)
                {
                    if (selNode.Tag == wbHidden) continue;
                    if (selNode.ParentNode != null && selNode.ParentNode.Tag == wbHidden) continue;

                    if (selNode.Level == 0)
                    {
                        if (!sortWb.Contains(selNode))
                            sortWb.Add(selNode);
                    }
                    else
                    {
                        if (selNode.Level == 1)
                            if (!sortWb.Contains(selNode.ParentNode))
                                sortWb.Add(selNode.ParentNode);
                    }
                }

                tree.BeginLoadNodes();

                foreach (var tnParent in tree.Nodes)
                {
                    tnParent.SetValue(1, null);

                    bool isSelectedParent = sortWb.Contains(tnParent);

                    foreach (var tnChild in tnParent.Nodes)
                    {
                        if (isSelectedParent)
                            tnChild.SetValue(1, getSheetNameFromNode(tnChild));
                        else
                            tnChild.SetValue(1, null);
                    }
                }
            }
            finally
            {
                tree.EndLoadNodes();
            }
        }

        /// <summary>
        /// Returns workbook nodes for the current selection, in selection order. A selected
        /// workbook node is added as is. A selected sheet adds its parent when that parent is not
        /// selected and the sheet comes first, follows a workbook node, or follows a sheet of
        /// another workbook. Example: [A.Sheet1, A.Sheet2, B.Sheet1] gives [A, B], while [A.Sheet1,
        /// B.Sheet1, A.Sheet2] gives [A, B, A]; no selection gives an empty array.
        /// </summary>
        private object[] fillMultiSelectArray()
        {
            List<TableNode> SelectedNodes = tree.SelectedNodes;

            object[] SelArray = new object[0];
            int idx = 0;


            if (SelectedNodes != null)
                for (int i = 0; i < SelectedNodes.Count; i++)
                {
                    if (SelectedNodes[i].Level == 0)
                    {
                        // The array grows by one slot for each node added.
                        Array.Resize(ref SelArray, idx + 1);
                        SelArray[idx] = SelectedNodes[i];
                        idx++;
                    }
                    else
                        if (!(SelectedNodes[i].ParentNode).Selected)
                    {
                        if (i != 0)
                        {
                            if (SelectedNodes[i - 1].Level == 0)
                            {
                                Array.Resize(ref SelArray, idx + 1);
                                SelArray[idx] = (SelectedNodes[i].ParentNode);
                                idx++;
                            }
                            else
                                if (SelectedNodes[i].ParentNode != SelectedNodes[i - 1].ParentNode)
                            {
                                Array.Resize(ref SelArray, idx + 1);
                                SelArray[idx] = (SelectedNodes[i].ParentNode);
                                idx++;
                            }
                        }
                        else
                        {
                            Array.Resize(ref SelArray, idx + 1);
                            SelArray[idx] = (SelectedNodes[i].ParentNode);
                            idx++;
                        }

                    }

                }

            return SelArray;
        }

        /// <summary>
        /// Brings the focused node's workbook forward in Excel: it restores the first window if
        /// minimized and activates the workbook. For a sheet node it also activates that sheet,
        /// then gives focus back to the tree. Nodes that are hidden, or whose workbook is hidden,
        /// are left alone.
        /// </summary>
        private void doFocusedNodeChanged()
        {
            try
            {
                if (tree.FocusedNode == null)
                    return;

                adxUtils.WriteLine("!!! doFocusedNodeChanged", null);

                try
                {
                    // dosort stays true for the whole activation, including the early return
                    // below, and is reset in the outer finally.
                    dosort = true;

                    TableNode foNode = tree.FocusedNode;
                    if (foNode.Tag == wbHidden || foNode.Tag == hidden || foNode.Tag == hiddenVery ||
                        (foNode.ParentNode != null && foNode.ParentNode.Tag == wbHidden))
                        return;

                    Workbooks wbs = null;
                    Microsoft.Office.Interop.Excel.Sheets shs = null;

                    object foSheet = null;

                    Workbook wb = null;
                    Windows wbWindows = null;
                    Window wbWindow = null;

                    // The Workbooks collection is only held here and released at the end.
                    wbs = excelApp.Workbooks;
                    if (wbs != null)
                    {
                        try
                        {
                            switch (foNode.Level)
                            {
                                case 0:
                                    wb = getWorkbookFromNode(foNode);

                                    adxUtils.WriteLine("!!! doFocusedNodeChanged. Level 0. " + wb.Name, null);

                                    wbWindows = wb.Windows;
                                    wbWindow = wbWindows[1];
                                    // A minimized window is restored before the workbook is
                                    // activated.
                                    if (wbWindow.WindowState == XlWindowState.xlMinimized)
                                        wbWindow.WindowState = XlWindowState.xlNormal;

                                    XL.adxWorkbookUtils.ActivateIfNotActive(wb);

                                    break;
                                case 1:
                                    wb = getWorkbookFromNode(foNode.ParentNode);

                                    adxUtils.WriteLine("!!! doFocusedNodeChanged. Level 1. " + wb.Name, null);

                                    wbWindows = wb.Windows;
                                    wbWindow = wbWindows[1];
                                    if (wbWindow.WindowState == XlWindowState.xlMinimized)
                                        wbWindow.WindowState = XlWindowState.xlNormal;

                                    XL.adxWorkbookUtils.ActivateIfNotActive(wb);

                                    shs = wb.Sheets;
                                    // Hidden sheets returned earlier, so only visible sheets reach
                                    // this lookup by the node's sheet name. Activate is
                                    // late-bound, so it works for worksheets, charts and dialog
                                    // sheets alike.
                                    foSheet = shs[getSheetNameFromNode(foNode)];
                                    foSheet.GetType().InvokeMember("Activate", BindingFlags.InvokeMethod, null, foSheet, null);

                                    break;
                            }

                            // Focus goes back to the tree after Excel has been activated.
                            tree.Focus();
                        }
                        finally
                        {
                            // Released innermost first; wbs is released unconditionally because
                            // this block is reached only when it is non-null.
                            if (foSheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(foSheet);

                            if (shs != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(shs);
                            if (wbWindow != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(wbWindow);
                            if (wbWindows != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(wbWindows);
                            if (wb != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(wbs);
                        }
                    }
                }
                finally
                {
                    dosort = false;
                }
            }
            catch
            {
                // Any failure calls GetAppContentsAsync with null; in GetAppContents a null
                // workbook means a full rebuild of the tree.
                GetAppContentsAsync(null);
            }
        }
    }
}
