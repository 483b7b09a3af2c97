/*
 * Drives the random-fill pane's value-generation dispatch, its tree of Excel custom lists and the
 * rules that keep its inputs valid. generateValues sends the chosen kind to a generator fed from
 * the spinners and date pickers. The custom-list handlers read a chosen range into a new Excel
 * custom list, delete a list or a single entry, or create one worksheet per entry; add and delete
 * reload the tree and, on success, notify through XlTaskPanesManager. ValueChanging handlers clamp
 * or rewrite spinner and date input before it is accepted. Show and hide pair a WorkbookAfterSave
 * subscription with loading and saving registry settings, and cell-edit events disable the whole
 * pane while Excel edits a cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;
using ObroVik.AddIns.AdxControls;
using ObroVik.XL;
using ObroVik.AddIns.Templates;
using ObroVik.MSO;

namespace ObroVik.AddIns.xlRandomFill
{
    /// <summary>
    /// Add-In Express Excel Task Pane
    /// </summary>
    [ComVisible(false)]
    public partial class TaskPaneRandomFill : ADXExcelTaskPane, ICommonTaskPane
    {
        /// <summary>
        /// Refills valuesList for the chosen kind. Integer, real and date bounds come from their
        /// spinners or date pickers, and custom values come from the custom list. The string kind
        /// builds its base string and stores the combo entries without using cellCount or unique. A
        /// kind not in the switch leaves valuesList empty.
        /// </summary>
        public void generateValues(RandomKind ATag, int cellCount, bool unique, ProgressValueArgs e)
        {
            valuesList.Clear();
            switch (ATag)
            {
                case RandomKind.RandomInteger:
                    // decimal.ToInt32 throws for values outside the Int32 range; the From/To
                    // integer ValueChanging handlers below clamp these spinners to that range
                    // beforehand.
                    generateInteger(decimal.ToInt32(spinnerFromInt.Value), decimal.ToInt32(spinnerToInt.Value),
                        cellCount, unique, e);
                    break;
                case RandomKind.RandomReal:
                    generateFloat(decimal.ToDouble(spinnerFromReal.Value), decimal.ToDouble(spinnerToReal.Value),
                        cellCount, unique, e);
                    break;
                case RandomKind.RandomDate:
                    generateDate2(Convert.ToDateTime(dateFrom.Value), Convert.ToDateTime(dateTo.Value), cellCount, unique, e);
                    break;
                case RandomKind.RandomCustom:
                    generateCustomList(unique, cellCount);
                    break;
                case RandomKind.RandomString:
                    generateBaseString();
                    storeStringComboItems();
                    break;
            }
        }

        private void onContextNew_Click(object sender, EventArgs e)
        {
            doAddToCustomList();
        }

        /// <summary>
        /// True only when LaunchConditions returns ccContinue for the NonEmptyData condition on the
        /// range, with information-type messaging; any other result makes the caller add nothing.
        /// </summary>
        bool checkIsEmptyRange(Excel.Range range)
        {
            return LaunchConditions.Check(AddinImages.random_generator_all_16_64, Localization.strings.ProductNameShort, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.NonEmptyData }, range, LaunchConditions.MessageType.Information) == LaunchConditions.CheckResult.ccContinue;
        }

        /// <summary>
        /// Lets the user pick a range and collects every non-blank cell into one new Excel custom
        /// list. It then reloads the tree, focusing an identical list if one was already shown.
        /// </summary>
        void doAddToCustomList()
        {
            Excel.Range area = null;
            Excel.Range range = null;
            Excel.Range cells = null;
            try
            {
                if (doSelectRangeButtonClick())
                {
                    int num = 0;
                    range = selectRangeControllerItem1.GetDataRange();
                    if (range != null && checkIsEmptyRange(range))
                    {
                        cells = range.Cells;
                        string[] tmpcustomList = new string[] { };

                        // Cells are read area by area, then row by row, then column by column, so
                        // a 2x2 area A1:B2 yields A1, B1, A2, B2. Each COM object is released as
                        // its loop level ends.
                        Excel.Areas areas = range.Areas;
                        try
                        {
                            for (int a = 1; a <= areas.Count; a++)
                            {
                                // The area from the previous pass is released before the next one
                                // is taken; the last one is released in the outer finally.
                                if (area != null)
                                    Marshal.ReleaseComObject(area);
                                area = areas[a];
                                Excel.Range rows = area.Rows;
                                try
                                {
                                    for (int r = 1; r <= rows.Count; r++)
                                    {
                                        Excel.Range columns = area.Columns;
                                        try
                                        {
                                            for (int c = 1; c <= columns.Count; c++)
                                            {
                                                // A cell counts as blank when its text trims to
                                                // empty, so a cell holding only spaces is skipped
                                                // while a cell showing 0 is kept.
                                                if (adxRangeUtils.GetCellText(area, r, c).ToString().Trim() != string.Empty)
                                                {
                                                    // The array grows by one slot per kept cell, so
                                                    // after the increment num always equals its length.
                                                    Array.Resize<string>(ref tmpcustomList, num + 1);
                                                    // Date values are stored as short-date strings in
                                                    // the current culture, not as their raw cell value.
                                                    if (CellValue.GetCellValue(area, r, c) is DateTime)
                                                    {
                                                        DateTime aDateTime = (DateTime)CellValue.GetCellValue(area, r, c);
                                                        tmpcustomList.SetValue(aDateTime.ToShortDateString(), num);
                                                    }
                                                    else
                                                        tmpcustomList.SetValue(CellValue.GetCellValue(area, r, c).ToString(), num);
                                                    num++;
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            if (columns != null)
                                                Marshal.ReleaseComObject(columns);
                                        }
                                    }
                                }
                                finally
                                {
                                    if (rows != null)
                                        Marshal.ReleaseComObject(rows);
                                }
                            }
                        }
                        finally
                        {
                            if (areas != null)
                                Marshal.ReleaseComObject(areas);
                        }

                        // Looked up before the list is added. If the tree already has a node whose
                        // name column equals the entries joined by ", ", that node's ID is kept to
                        // focus after the reload; otherwise 0 is passed.
                        AdxControls.TableNode addedCustomList = treeCustomList.FindNode(tableColumnName, string.Join(", ", tmpcustomList));

                        try
                        {
                            // A failure here is logged and reported as a wrong data type, and the
                            // tree is still reloaded below. Listeners are notified only after a
                            // successful add.
                            ExcelApp.AddCustomList(tmpcustomList, Type.Missing);
                            doCustomListChanged();
                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException("doAddToCustomList()", ex);
                            Messages.ShowInformation(AddinImages.random_generator_all_16_64, Localization.messages.errWrongDataType, Localization.strings.ProductNameShort, "");
                        }

                        // true tells the reload that the first argument is a node ID, unlike the
                        // entry-delete path, which passes a position with false.
                        getCustomListContent(addedCustomList != null ? (int)addedCustomList.GetValue(tableColumnID) : 0, true);
                    }
                }
            }
            finally
            {
                if (range != null)
                    Marshal.ReleaseComObject(range);
                if (area != null)
                    Marshal.ReleaseComObject(area);
                if (cells != null)
                    Marshal.ReleaseComObject(cells);
            }
        }

        /// <summary>
        /// Walks the top-level nodes in order, counting those that have entries, and stops at the
        /// node whose ID matches. The result is that node's 1-based position among lists with
        /// entries. Example: nodes A (entries), B (none), C (entries), asking for C gives 2. With
        /// no match it returns the total count of nodes with entries.
        /// </summary>
        private int getParentItem(int ItemFocus) // return parent list ID
        {
            int i = 0, id = 0;

            while (i <= treeCustomList.Nodes.Count - 1)
            {
                if (treeCustomList.Nodes[i].HasChilds)
                    id++;

                int child_id = Convert.ToInt32(treeCustomList.Nodes[i].GetValue(tableColumnID));

                if (child_id == ItemFocus)
                {
                    return id;
                }

                i++;
            }
            return id;
        }

        private void onContextDelete_Click(object sender, EventArgs e)
        {
            doDeleteCustomList();
        }

        /// <summary>
        /// Deletes the focused list or the focused single entry from Excel and from the tree, then
        /// reloads and refocuses. Listeners are notified only if the delete steps finished.
        /// </summary>
        void doDeleteCustomList()
        {
            int id;
            int itemId = 0;
            bool realId = true;
            var collapsedItem = treeCustomList.FocusedNode;
            AdxControls.TableNode FocusItem = null;
            bool _changed = false;
            try
            {
                AdxControls.TableNode parentItem = null;
                // A top-level node stands for a whole list and is deleted only after the user
                // confirms with OK.
                if (collapsedItem.Level == 0)
                {
                    if (Messages.ShowQuestion(AddinImages.random_generator_all_16_64, Localization.messages.msgConfirmDeleteCustomList, Localization.strings.ProductName,
                        MessageBoxButtons.OKCancel, "") == DialogResult.OK)
                    {
                        // The previous sibling becomes the focus target after the reload; its ID
                        // is read before the node is removed.
                        FocusItem = collapsedItem.PrevNode;
                        itemId = Convert.ToInt32(FocusItem.GetValue(tableColumnID));

                        // Excel's list index is the node's position among top-level nodes with
                        // entries, as computed by getParentItem.
                        id = getParentItem(Convert.ToInt32(collapsedItem.GetValue(tableColumnID)));

                        ExcelApp.DeleteCustomList(id);
                        treeCustomList.Nodes.Remove(collapsedItem);
                        getCustomListContent(itemId, realId);
                        _changed = true;
                    }
                }
                else
                {
                    // A child node is one entry. The code removes it by deleting the whole parent
                    // list from Excel and, when entries remain, adding the list back without that
                    // entry.
                    parentItem = collapsedItem.ParentNode;

                    id = getParentItem(Convert.ToInt32(parentItem.GetValue(tableColumnID)));

                    ExcelApp.DeleteCustomList(id);

                    // Removing the only entry would leave an empty list, so the parent node is
                    // removed too and its previous sibling gets the focus.
                    if (parentItem.Nodes.Count == 1)
                    {
                        FocusItem = parentItem.PrevNode;
                        itemId = Convert.ToInt32(FocusItem.GetValue(tableColumnID));
                        treeCustomList.Nodes.Remove(parentItem);
                    }
                    else
                    {
                        // Tells the reload below that itemId is the position of the entry to
                        // focus in the re-added list, 0 when no previous sibling exists.
                        realId = false;
                        FocusItem = collapsedItem.PrevNode;
                        if (FocusItem != null)
                        {
                            itemId = FocusItem.Index;
                        }
                        else
                        {
                            itemId = 0;
                        }

                        parentItem.Nodes.Remove(collapsedItem);
                        parentItem.CollapseAll();
                        parentItem.ExpandAll();

                        // Entries are copied from column 0 in their current tree order, so the
                        // re-added list keeps the remaining order: A, B, C minus B gives A, C.
                        object[] newArray = new object[parentItem.Nodes.Count];
                        for (int i = 0; i <= parentItem.Nodes.Count - 1; i++)
                        {
                            newArray[i] = parentItem.Nodes[i].GetValue(0).ToString();
                        }
                        ExcelApp.AddCustomList(newArray, Type.Missing);
                        // The reload focuses the entry, so the old nodes are not focused below.
                        getCustomListContent(itemId, realId);
                        FocusItem = parentItem = null;
                    }
                    _changed = true;
                    // Focuses the chosen node. If there is none but a parent is still held, it
                    // focuses the parent's first entry, or the parent itself when the parent has
                    // no entries.
                    if (FocusItem != null)
                    {
                        FocusItem.Focused = true;
                    }
                    else if (parentItem != null)
                    {
                        AdxControls.TableNode childItem = parentItem.Nodes.Count > 0 ? parentItem.Nodes[0] : null;
                        if (childItem != null)
                        {
                            childItem.Focused = true;
                        }
                        else
                        {
                            parentItem.Focused = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in the steps above, such as Excel refusing to delete a built-in
                // list, shows the built-in-list warning. Steps already done stay done, and
                // _changed keeps whatever was set before the failure.
                Messages.ShowWarning(AddinImages.random_generator_all_16_64, Localization.messages.msgBuiltinListCannotBeDeleted, Localization.strings.ProductNameShort);
            }
            // Listeners are notified only when a delete path set _changed.
            if (_changed)
            {
                doCustomListChanged();
            }
        }

        /// <summary>
        /// Reports a custom-list change through XlTaskPanesManager.Notify, passing this pane, a
        /// message value of 2 and a zero second argument.
        /// </summary>
        void doCustomListChanged()
        {
            XlTaskPanesManager.Notify(this, new IntPtr(2), IntPtr.Zero);
        }

        /// <summary>
        /// Returns RName if no worksheet has that name. Otherwise it appends a bracketed counter
        /// starting at StartNum and returns the first free name.
        /// </summary>
        string getNewSheetName(Excel._Workbook RWb, string RName, int StartNum)
        {
            Excel.Sheets ws = null;
            try
            {
                string NewName = RName;

                object refover = null;
                try
                {
                    ws = RWb.Worksheets;
                    // get_Item throws when no sheet has this name, so refover stays null and the
                    // name is returned unchanged; the same happens if reading Worksheets fails.
                    refover = ws.get_Item(NewName);
                }
                catch { }

                if (refover != null)
                {
                    while (true)
                    {
                        try
                        {
                            // Tries RName(StartNum), RName(StartNum+1) and so on until a lookup
                            // throws. With Jan and Jan(1) present and StartNum 1, the result is
                            // Jan(2).
                            NewName = RName + "(" + StartNum.ToString() + ")";
                            refover = ws.get_Item(NewName);
                            StartNum++;
                        }
                        catch
                        {
                            break;
                        }
                    }
                }
                return NewName;
            }
            finally
            {
                if (ws != null)
                    Marshal.ReleaseComObject(ws);
            }
        }

        private void onContextCreateClick(object sender, EventArgs e)
        {
            doCreateWSheets();
        }

        /// <summary>
        /// First checks every entry that would become a sheet name. Over 31 characters or
        /// containing / \ ? * [ ] : shows one message and creates nothing. Otherwise one sheet is
        /// added per entry of a focused list, or for a single focused entry.
        /// </summary>
        void doCreateWSheets()
        {
            // NameMore is set by any entry that breaks the rules. break leaves only the inner
            // loop, and the outer loop goes on with the flag still set.
            bool NameMore = false;
            AdxControls.TableNode IfocusItem = null;
            // For a focused list every entry is checked; otherwise only a focused entry inside a
            // list is checked. Creation below walks the tree with the same conditions, so the
            // names checked are the names created.
            for (int i = 0; i <= treeCustomList.Nodes.Count - 1; i++)
            {
                IfocusItem = treeCustomList.Nodes[i];
                if (IfocusItem.Focused == true)
                {
                    for (int l = 0; l <= treeCustomList.Nodes[i].Nodes.Count - 1; l++)
                    {
                        IfocusItem = treeCustomList.Nodes[i].Nodes[l];
                        string NameS = IfocusItem.GetValue(0).ToString();
                        if (NameS.Length > 31)
                        {
                            NameMore = true;
                            break;
                        }
                        else if (NameS.Contains("/") || NameS.Contains("\\") || NameS.Contains("?") || NameS.Contains("*") || NameS.Contains("[") || NameS.Contains("]") || NameS.Contains(":"))
                        {
                            NameMore = true;
                            break;
                        }
                        continue;
                    }
                }
                else
                {
                    for (int l = 0; l <= treeCustomList.Nodes[i].Nodes.Count - 1; l++)
                    {
                        IfocusItem = treeCustomList.Nodes[i].Nodes[l];
                        if (IfocusItem.Focused == true)
                        {
                            string NameS = IfocusItem.GetValue(0).ToString();
                            if (NameS.Length > 31)
                            {
                                NameMore = true;
                                break;
                            }
                            else if (NameS.Contains("/") || NameS.Contains("\\") || NameS.Contains("?") || NameS.Contains("*") || NameS.Contains("[") || NameS.Contains("]") || NameS.Contains(":"))
                            {
                                NameMore = true;
                                break;
                            }
                            continue;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }

            if (NameMore == false)
            {
                // Nothing is created without an active workbook and an active worksheet. If the
                // active sheet is not a worksheet, the cast gives null and the method returns
                // without a message.
                Excel._Workbook wb = ExcelApp.ActiveWorkbook;
                if (wb != null)
                {
                    try
                    {
                        Excel._Worksheet AwsS = ExcelApp.ActiveSheet as Excel._Worksheet;
                        if (AwsS != null)
                        {
                            try
                            {
                                Excel.Sheets wss = wb.Worksheets;
                                if (wss != null)
                                {
                                    try
                                    {
                                        for (int i = 0; i <= treeCustomList.Nodes.Count - 1; i++)
                                        {
                                            IfocusItem = treeCustomList.Nodes[i];
                                            if (IfocusItem.Focused == true)
                                            {
                                                for (int l = 0; l <= treeCustomList.Nodes[i].Nodes.Count - 1; l++)
                                                {
                                                    IfocusItem = treeCustomList.Nodes[i].Nodes[l];
                                                    // Each new sheet goes directly after the sheet that
                                                    // was active at the start, so sheets added later sit
                                                    // ahead of earlier ones. Each sheet is renamed after
                                                    // it is added, and getNewSheetName adds a suffix for
                                                    // a taken name: a second entry A becomes A(1).
                                                    Excel._Worksheet ws = wss.Add(Type.Missing, AwsS, 1, Excel.XlSheetType.xlWorksheet) as Excel._Worksheet;
                                                    if (ws != null)
                                                    {
                                                        try
                                                        {
                                                            ws.Name = getNewSheetName(wb, IfocusItem.GetValue(0).ToString(), 1);
                                                        }
                                                        finally
                                                        {
                                                            Marshal.ReleaseComObject(ws);
                                                        }
                                                    }
                                                }
                                                continue;
                                            }
                                            else
                                            {
                                                for (int l = 0; l <= treeCustomList.Nodes[i].Nodes.Count - 1; l++)
                                                {
                                                    IfocusItem = treeCustomList.Nodes[i].Nodes[l];

                                                    if (IfocusItem.Focused == true)
                                                    {
                                                        Excel._Worksheet ws = wss.Add(Type.Missing, AwsS, 1, Excel.XlSheetType.xlWorksheet) as Excel._Worksheet;
                                                        if (ws != null)
                                                        {
                                                            try
                                                            {
                                                                ws.Name = getNewSheetName(wb, IfocusItem.GetValue(0).ToString(), 1);
                                                            }
                                                            finally
                                                            {
                                                                Marshal.ReleaseComObject(ws);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                        // The returns pass through the finally blocks, which
                                        // release wss, AwsS and wb in that order.
                                        return;
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(wss);
                                    }
                                }
                                return;
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(AwsS);
                            }
                        }
                        return;
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(wb);
                    }
                }
            }
            else
                Messages.ShowInformation(AddinImages.random_generator_all_16_64, Localization.messages.errCustomList, Localization.strings.ProductNameShort, "");
        }

        private void onTreeCustomList_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            setButtonsState(e.Node);
        }

        /// <summary>
        /// Delete and Create follow whether any node is focused. enabledBtnDelete keeps that state
        /// so EnableControl can restore Delete after a cell edit.
        /// </summary>
        void setButtonsState(AdxControls.TableNode eNode)
        {
            if (eNode != null)
            {
                enabledBtnDelete = true;
                contextCreate.Enabled = true;
            }
            else
            {
                enabledBtnDelete = false;
                contextCreate.Enabled = false;
            }
            buttonDelete.Enabled = enabledBtnDelete;
            contextDelete.Enabled = enabledBtnDelete;
        }

        /// <summary>
        /// With the string panel expanded, Generate needs at least one character set; the custom
        /// set counts only when its text is non-empty. In mask mode a non-blank mask is also
        /// required, so Digits checked with a blank mask leaves Generate off. With the panel
        /// collapsed, Generate is always on.
        /// </summary>
        private void generateStringEnabled()
        {
            if (expandablePanelString.Expanded)
            {
                bool Charset = checkBoxAZ.Checked || checkBoxAZShift.Checked || (checkBoxCustom.Checked &&
                    comboBoxCustomCharSet.Text.Length > 0) || checkBoxDigits.Checked || checkBoxSpace.Checked
                   || checkBoxSymbol.Checked ||
                    checkBoxHexadecimal.Checked;
                if ((radioMask.Checked == true) && (Charset == true))
                {
                    buttonGenerate.Enabled = (comboBoxMask.Text.Trim().Length > 0);
                }
                else
                {
                    buttonGenerate.Enabled = Charset;
                }
            }
            else
            {
                buttonGenerate.Enabled = true;
            }
        }

        private void onRadio_CheckedChanged(object sender, EventArgs e)
        {
            checkedStrings();
            generateStringEnabled();
        }

        /// <summary>
        /// The custom charset box follows its checkbox, and the length spinner and mask box are
        /// enabled according to the selected radio button.
        /// </summary>
        void checkedStrings()
        {
            if (checkBoxCustom.Checked)
                comboBoxCustomCharSet.Enabled = true;
            else
                comboBoxCustomCharSet.Enabled = false;

            if (radioLength.Checked)
            {
                comboBoxMask.Enabled = false;
                spinnerLength.Enabled = true;
            }
            if (radioMask.Checked)
            {
                comboBoxMask.Enabled = true;
                spinnerLength.Enabled = false;
                // In mask mode with a blank mask, the first stored mask is selected so generation
                // has a pattern.
                if (comboBoxMask.Items.Count > 0 && comboBoxMask.Text.Trim().Length <= 0)
                    comboBoxMask.SelectedIndex = 0;
            }
        }

        private void onSpinnerFromInt_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            // Values outside Int32 are replaced by the nearest limit and the typed change is
            // cancelled, because generateValues converts this spinner with decimal.ToInt32.
            if (Convert.ToDecimal(e.NewValue) > Int32.MaxValue)
            {
                spinnerFromInt.Value = Convert.ToDecimal(Int32.MaxValue);
                e.Cancel = true;
            }
            if (Convert.ToDecimal(e.NewValue) < Int32.MinValue)
            {
                spinnerFromInt.Value = Convert.ToDecimal(Int32.MinValue);
                e.Cancel = true;
            }
        }

        private void onSpinnerToInt_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            // Same clamping as the From spinner, applied to the upper bound.
            if (Convert.ToDecimal(e.NewValue) > Int32.MaxValue)
            {
                spinnerToInt.Value = Convert.ToDecimal(Int32.MaxValue);
                e.Cancel = true;
            }
            if (Convert.ToDecimal(e.NewValue) < Int32.MinValue)
            {
                spinnerToInt.Value = Convert.ToDecimal(Int32.MinValue);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Normalizes spinner text. Empty, a lone minus or a lone separator become 0. One leading
        /// zero before a digit is dropped, so 05 becomes 5. The fraction is cut to two digits.
        /// </summary>
        string getParsedValue(object sender, string NewValue, string OldValue)
        {
            string parsedString = NewValue;
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if ((NewValue == "") || (NewValue == "-") || (NewValue == sep))
                parsedString = "0";
            else
            {
                if (NewValue.Contains("-"))
                {
                    // With a sign, a zero right after the minus is dropped when a digit follows
                    // it: -05 becomes -5, while -0.5 stays.
                    if (((NewValue.Length > 2) && (NewValue.Substring(1, 1) != sep) && (NewValue.Substring(1, 1) == "0") && (NewValue.Substring(2, 1) != sep)))
                        parsedString = NewValue.Remove(1, 1);
                }
                else
                {
                    if (((NewValue.Length > 1) && (NewValue.Substring(0, 1) != sep) && (NewValue.Substring(0, 1) == "0") && (NewValue.Substring(1, 1) != sep)))
                        parsedString = NewValue.Remove(0, 1);
                }
            }

            // The tail starting at sep is the separator plus the fraction digits, so a length over
            // 3 means more than two digits. For example, 1.2345 becomes 1.23.
            if (parsedString.Contains(sep) && (parsedString.Substring(parsedString.IndexOf(sep)).Length > 3))
                parsedString = parsedString.Substring(0, parsedString.IndexOf(sep)) + parsedString.Substring(parsedString.IndexOf(sep), 3);

            return parsedString;
        }

        /// <summary>
        /// Rewrites typed text for the real spinners, taking the spinner from sender. First it
        /// refuses a third decimal, then normalizes the text through getParsedValue, then turns
        /// empty or sign-only text into 0 or clamps to Minimum/Maximum. Each rewrite cancels the
        /// original change.
        /// </summary>
        private void onSpinnerFromReal_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (sender is ObroVik.AddIns.AdxControls.Spinner)
            {
                ObroVik.AddIns.AdxControls.Spinner spin = sender as ObroVik.AddIns.AdxControls.Spinner;
                string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                // Once the old value has two decimals, a longer fraction is refused by restoring
                // the old value: typing 1.23 into 1.234 keeps 1.23.
                if ((e.NewValue.ToString().Contains(sep))
                    && (e.OldValue.ToString().Contains(sep))
                    && (e.OldValue.ToString().Substring(e.OldValue.ToString().IndexOf(sep)).Length == 3)
                    && (e.NewValue.ToString().Substring(e.NewValue.ToString().IndexOf(sep)).Length > 3))
                {
                    e.NewValue = e.OldValue;
                    e.Cancel = true;
                }

                string S = getParsedValue(sender, e.NewValue.ToString(), e.OldValue.ToString());
                // Intermediate texts such as 0 followed by the separator, -0, and -0 followed by
                // the separator are left alone so the user can keep typing. Otherwise the
                // normalized value is written back and the caret stays where it was.
                if ((e.NewValue.ToString() != S) &&
                    (spin.Text != string.Format("0{0}", sep)) &&
                    (spin.Text != "-0") &&
                    (spin.Text != string.Format("-0{0}", sep)))
                {
                    int pos = spin.SelectionStart;
                    spin.Value = Convert.ToDecimal(S);
                    // For 0 the caret goes after the single digit.
                    if (S == "0")
                        spin.Select(1, 0);
                    else
                        spin.Select(pos, 0);
                    e.Cancel = true;
                }

                if ((e.NewValue.ToString() == "") ||
                    (e.NewValue.ToString() == "-") ||
                    (e.NewValue.ToString() == sep) ||
                    (e.NewValue.ToString() == string.Format("-{0}", sep)))
                {
                    spin.Value = Convert.ToDecimal("0");
                    spin.Select(1, 0);
                    e.Cancel = true;
                }
                else
                {
                    // Convert.ToDecimal parses with the current culture, matching the separator
                    // used above.
                    if (Convert.ToDecimal(e.NewValue) > spin.Maximum)
                    {
                        spin.Value = spin.Maximum;
                        e.Cancel = true;
                    }
                    if (Convert.ToDecimal(e.NewValue) < spin.Minimum)
                    {
                        spin.Value = spin.Minimum;
                        e.Cancel = true;
                    }
                }
            }
        }

        private void onDateFrom_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            // A date outside the picker's MinDate..MaxDate is refused by cancelling the change, so
            // the old value stays.
            if ((Convert.ToDateTime(e.NewValue) > dateFrom.MaxDate) || (Convert.ToDateTime(e.NewValue) < dateFrom.MinDate))
            {
                e.Cancel = true;
            }
        }

        private void onDateTo_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if ((Convert.ToDateTime(e.NewValue) > dateTo.MaxDate) || (Convert.ToDateTime(e.NewValue) < dateTo.MinDate))
            {
                e.Cancel = true;
            }
        }

        private void onCheckBoxWeekend_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking weekends turns workdays on, and the next handler does the reverse, so
            // unchecking one never leaves both off.
            if (!checkBoxWeekend.Checked)
            {
                checkBoxWorkday.Checked = true;
            }
        }

        private void onCheckBoxWorkday_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxWorkday.Checked)
            {
                checkBoxWeekend.Checked = true;
            }
        }

        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            // msg_set_menu_visible, posted by the show handler, makes an ExcelPaneContainer host
            // update its forms for this pane. A WParam of 1 reloads registry settings and enforces
            // the DPI-based minimum width.
            if ((e.WParam == msg_set_menu_visible) && ContainerControl != null && ContainerControl is ExcelPaneContainer)
                (ContainerControl as ExcelPaneContainer).UpdateForms(this.Handle);
            if (e.WParam == (IntPtr)1)
            {
                registryLoad();
                if (this.Width < DPIUtils.GetDefaultPanelWidth(DPI))
                    this.Width = DPIUtils.GetDefaultPanelWidth(DPI);
            }
        }

        private void on_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            // Posted rather than called, so the menu refresh runs later through
            // on_ADXPostMessageReceived.
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero); // refresh menu
            // Each show subscribes and each hide unsubscribes. Keeping the two balanced stops the
            // save handler from running more than once per save. Settings load here and are saved
            // on hide.
            AddinManager.Getinstance().events.WorkbookAfterSave += on_WorkbookAfterSave;
            registryLoad();
            if (this.Width < DPIUtils.GetDefaultPanelWidth(DPI))
                this.Width = DPIUtils.GetDefaultPanelWidth(DPI);
            this.setActiveControlAsync();
        }

        private void on_WorkbookAfterSave(object sender, object workbook, bool success)
        {
            // When the stored selection no longer resolves to a range but a selection exists, its
            // book name is set to the name of the workbook just saved.
            if (selectRangeControllerItem1.GetDataRange() == null && selectRangeControllerItem1.SelectedRange != null)
            {
                Excel._Workbook wb = workbook as Excel._Workbook;
                if (wb != null)
                {
                    selectRangeControllerItem1.SelectedRange.BookName = wb.Name;
                }
            }
        }

        private void returnFocusToHost()
        {
            if (this.HostHandle != IntPtr.Zero)
                WinAPI.SetFocus(this.HostHandle);
        }

        private void on_VisibleChanged(object sender, EventArgs e)
        {
            // When the pane region becomes visible, keyboard focus goes back to the Excel host
            // window, as it also does on hide.
            if (this.RegionState == ADXRegionState.Visible)
                returnFocusToHost();
        }

        private void on_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {
            AddinManager.Getinstance().events.WorkbookAfterSave -= on_WorkbookAfterSave;
            returnFocusToHost();
            registrySave();
        }

        void on_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            // The pane is disabled while Excel is in cell edit mode and re-enabled when the edit
            // ends.
            EnableControl(this, false);
        }

        void on_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            EnableControl(this, true);
        }

        /// <summary>
        /// Recursively enables or disables the control tree through the Win32 window state and sets
        /// the pane's buttons on each call.
        /// </summary>
        internal void EnableControl(Control control, bool enabled)
        {
            buttonCreate.Enabled = enabled;
            if (enabled)
            {
                // On enable, Delete follows enabledBtnDelete and Generate is recomputed, so
                // re-enabling does not turn on buttons that the focus or inputs keep off.
                buttonDelete.Enabled = enabledBtnDelete;
                generateStringEnabled();
            }
            else
                buttonDelete.Enabled = enabled;
            buttonNew.Enabled = enabled;

            // EnableWindow needs a window handle, so a control without one is skipped, though its
            // children are still visited.
            if (control.IsHandleCreated)
            {
                WinAPI.EnableWindow(control.Handle, enabled);
            }
            if (control.Controls.Count > 0)
            {
                foreach (Control aControl in control.Controls)
                {
                    EnableControl(aControl, enabled);
                }
            }
        }

        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            DoProcessUserClosesTaskPane();
        }

        void ICommonTaskPane.ProcessUserClosesTaskPane()
        {
            DoProcessUserClosesTaskPane();
        }

        private void DoProcessUserClosesTaskPane()
        {
            // The close button and ICommonTaskPane.ProcessUserClosesTaskPane both end here. The
            // manager's enableTaskPane flag is cleared, shownForHost is reset to zero and the
            // inner panel is hidden.
            AddinManager.Getinstance().enableTaskPane = false;
            shownForHost = IntPtr.Zero;
            mainTemplate.InnerPanel.Visible = false;
            Refresh();
        }
    }
}
