/*
 * Wizard tab that plans new workbooks from a list of substrings typed one per line: each substring
 * that occurs in some sheet names of the source workbook becomes a book node, with the matching
 * sheets as its children. The list text is loaded from AppOptions in the constructor and written
 * back in SaveUserData. Text edits go through a DeferredTimer to DoHandleTextChanged, which
 * rebuilds both the tree and the inherited NewBooks list. Check changes, clicks and keys keep the
 * Next button enabled only while some node is checked, and the it_s_Me and checkedChanging flags
 * mark programmatic updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.SplitWorkbook.Localization;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates.CustomControls;
using Microsoft.Office.Interop.Excel;
using ListSelectionMode = ObroVik.AddIns.AdxControls.ListSelectionMode;
using TextBox = ObroVik.AddIns.AdxControls.TextBox;

namespace ObroVik.AddIns.SplitWorkbook
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class SplitByFilterTab : CustomTab
    {
        /// <summary>
        /// True only while the constructor runs, so the TextChanged raised by applyDefaultValues
        /// does not schedule a second rebuild on top of the direct populateTree call.
        /// </summary>
        private bool it_s_Me;
        private bool checkedChanging;
        /// <summary>
        /// Created with 250 and DoHandleTextChanged; TextChanged calls DoAction on it instead of
        /// rebuilding the tree on each keystroke.
        /// </summary>
        private DeferredTimer _textChanged;

        public SplitByFilterTab(SwwWizard wizard)
            : base(wizard, WizardTabId.SelectSheetsTab)
        {
            Parent = wizard;
            // The base constructor receives SelectSheetsTab, and Id is then reassigned here;
            // header and caption lookups in applyLanguage use this value.
            Id = WizardTabId.SplitByFilterTab;
            it_s_Me = true;
            InitializeComponent();

            tree.InnerView.Name = nameof(SplitByFilterTab);

            // MyLabel.OnPaint draws a 1-pixel grey frame from the border width and color of the
            // current state; the label is disabled below, so the Disabled values are the ones
            // used.
            labelEmpty.Style = Styles.StyleSet.Instance.Label;
            labelEmpty.Style.Normal.BorderWidth = 1;
            labelEmpty.Style.Disabled.BorderWidth = 1;
            labelEmpty.Style.Normal.BorderColor = Color.FromArgb(173, 173, 173);
            labelEmpty.Style.Disabled.BorderColor = Color.FromArgb(173, 173, 173);
            labelEmpty.Enabled = false;

            // Order matters: the saved text is set first, then the tree is built from it, and the
            // timer is created last, so any earlier TextChanged finds _textChanged null.
            applyDefaultValues();
            populateTree();
            applyLanguage();
            _textChanged = new DeferredTimer(250, DoHandleTextChanged);

            // Turns off the table's own Space handling; tree_KeyUp toggles the focused node on
            // Space instead.
            tree.CheckNodeOnSpaceKey = false;
            it_s_Me = false;
        }

        private void DoHandleTextChanged()
        {
            // populateTree appends to tree.Nodes, so the old nodes are cleared first.
            tree.Nodes.Clear();
            populateTree();
        }

        #region Implementation details

        private void applyDefaultValues()
        {
            textBoxFilterList.Text = AppOptions.Instance.FilterList;
        }

        internal override void SaveUserData()
        {
            AppOptions.Instance.FilterList = textBoxFilterList.Text;
        }

        internal override void StartWorking()
        {
            ScrollIntoActiveSheetNode(tree);
            int selectedSheetWorkbooksCount = getCheckedNodeCount(tree.Nodes);
            wizard.buttonNext.Enabled = selectedSheetWorkbooksCount > 0;

            // Calls a non-public method by name through reflection; if TextBox has no such member,
            // InvokeMember throws at runtime.
            textBoxFilterList.GetType().InvokeMember("updateAutoScroll", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, textBoxFilterList, null);
            textBoxFilterList.Focus();

            // Puts the caret after the restored text so typing continues the list.
            if (!string.IsNullOrEmpty(textBoxFilterList.Text))
            {
                textBoxFilterList.SelectionStart = textBoxFilterList.Text.Length;
            }
        }

        internal override void BeforeSwitchToNext()
        {
            MarkTreeNodes(tree);
        }

        /// <summary>
        /// Gets list of worksheets and displays in grid
        /// </summary>
        private void populateTree()
        {
            // Cleared so NewBooks holds only the books of the tree built below.
            NewBooks.Clear();

            List<string> filterList = getListOfFilters();

            try
            {
                tree.BeginLoadNodes();

                var sourceSheets = ExcelHelper.GetWorksheetNames(ActionProcess.Instance.ActionData.WorkbookInfo.Book, true);

                // A sheet matches when the filter occurs anywhere in its name, ignoring case; a
                // sheet can fall under several books, e.g. filters "jan" and "an" both take
                // "Jan_Sales".
                foreach (var filter in filterList)
                {
                    List<string> tempsheets = new List<string>();

                    foreach (var sheet in sourceSheets)
                    {
                        if (sheet.ToLower().Contains(filter.ToLower()))
                        {
                            tempsheets.Add(sheet);
                        }
                    }

                    // Filters that match no sheet get no node and no NewBookInfo.
                    if (tempsheets.Count > 0)
                    {
                        NewBookInfo bookInfo = new NewBookInfo(filter);
                        TableNode bookNode = addBookNode(tree.Nodes, $"{filter}.{bookInfo.extension}", true);
                        foreach (var sheetName in tempsheets)
                        {
                            var sheetInfo = new NewSheetInfo(sheetName);
                            addSheetNode(bookNode.Nodes, sheetInfo, true).UpdateCheckState();
                            bookInfo.Sheets.Add(sheetInfo);
                        }

                        // When the file name was fixed, the index is one more than the largest
                        // index among earlier fixed books with the same filename; earlier books
                        // fixed with indices 1 and 2 give this one 3. Only earlier books count,
                        // because this one is added at 429.
                        Common.ensureFileNameIsValid(bookInfo);
                        if (bookInfo.FileNameFixed)
                        {
                            int maxIndex = 0;
                            foreach (NewBookInfo otherBook in NewBooks)
                            {
                                if (otherBook.ID != bookInfo.ID && otherBook.FileNameFixed && otherBook.filename == bookInfo.filename && otherBook.FileNameIndex > maxIndex)
                                {
                                    maxIndex = otherBook.FileNameIndex;
                                }
                            }
                            bookInfo.FileNameIndex = maxIndex + 1;
                        }

                        NewBooks.Add(bookInfo);
                        // The Tag links the node to its NewBookInfo.
                        bookNode.Tag = bookInfo;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Any exception while building is swallowed; the nodes added before it stay, and
                // EndLoadNodes still runs.
                tree.EndLoadNodes();
            }

            int selectedSheetWorkbooksCount = getCheckedNodeCount(tree.Nodes);
            wizard.buttonNext.Enabled = selectedSheetWorkbooksCount > 0;

            // An empty list or a list with no matches shows the framed labelEmpty in place of the
            // tree.
            if (tree.Nodes.Count == 0)
            {
                tree.Visible = false;
                labelEmpty.Visible = true;
            }
            else
            {
                tree.Visible = true;
                labelEmpty.Visible = false;
            }
        }

        /// <summary>
        /// Splits only on CRLF, drops blank lines and removes later duplicates, ignoring case but
        /// not trimming: "Jan\r\njan\r\n\r\nFeb" gives ["Jan", "Feb"], while " Jan" stays distinct
        /// from "Jan".
        /// </summary>
        List<string> getListOfFilters()
        {
            // Возвращаем пустой лист, если текст пустой
            if (string.IsNullOrWhiteSpace(textBoxFilterList.Text))
            {
                return new List<string>();
            }

            string[] temp = textBoxFilterList.Text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < temp.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(temp[i]))
                {
                    for (int j = i + 1; j < temp.Length; j++)
                    {
                        if (temp[i].ToLower() == temp[j].ToLower())
                        {
                            // A blanked duplicate is skipped by the whitespace checks in both
                            // loops.
                            temp[j] = "";
                        }
                    }
                }
            }

            List<string> filterlist = new List<string>();
            foreach (var filter in temp)
            {
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    filterlist.Add(filter);
                }
            }

            return filterlist;
        }

        void applyLanguage()
        {
            AddinManager.Logger.AddMessage("SplitByFilterTab.applyLanguage");

            // Replaces the resource-key placeholders the designer set with localized text from ui.
            labelSubstrings.Text = ui.TabSplitByFilterSustringListLabel;
            labelTreeCaption.Text = ui.TabSplitByFilterTreeCaptionLabel;
            wizardStepControl.CaptionText = wizard.WizardHeader(Id);
            wizard.Text = wizard.WizardFormCaption(Id);

            tableColumnNewWorkbooks.Caption = ui.TabSplitByFilterNewWorkbooksColumnCaption;
            labelEmpty.Text = ui.TabSplitByFilterEmpty;

            textBoxFilterList.Placeholder = ui.TabSplitByFilterSustringListPlaceholder;
            wizardStepControl.CaptionSuperToolTipText = ui.TabSplitByFilterTooltipText;
        }

        internal override bool ValidateTab()
        {
            AddinManager.Logger.AddMessage("SplitByFilterTab.ValidateTab");

            // Next is recomputed from the checked count; with nothing checked the tab is invalid
            // without running Validate().
            int selectedSheetWorkbooksCount = getCheckedNodeCount(tree.Nodes);
            wizard.buttonNext.Enabled = selectedSheetWorkbooksCount > 0;

            if (!wizard.buttonNext.Enabled)
                return false;

            return Validate();
        }

        internal override void PrepareActionData()
        {
        }
        #endregion

        private void textBoxFilterList_TextChanged(object sender, EventArgs e)
        {
            // Ignores the change made while loading saved text; the null-conditional also covers
            // calls before the timer exists.
            if (it_s_Me)
                return;

            _textChanged?.DoAction(null);
        }

        private void tree_NodeClick(object sender, TableNodeClickEventArgs e)
        {
            AddinManager.Logger.AddMessage($"{nameof(SplitByFilterTab)}. tree_NodeClick. {e.Node.GetText(tableColumnNewWorkbooks)} {DateTime.Now.ToLongTimeString()}");

            // Marks the activation and check update below as programmatic while they run.
            this.checkedChanging = true;
            ActivateSheet(tree, e.Node);
            UpdateCheckedState(tree, e.Node);
            this.checkedChanging = false;
        }

        private void tree_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            checkedChanging = true;
        }

        private void tree_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            checkedChanging = false;
            if (checkedChanging)
                return;

            TableNode node = e.Node;
            ActivateSheet(tree, node);

            // The recount of checked nodes runs in a callback posted through the wizard with the
            // node and 30, not inline in this handler.
            wizard.PostCallback(delegate(object param)
            {
                AddinManager.Logger.AddMessage(
                    $"SelectSheetsTab. tree_NodeCheckedChanged. {e.Node.GetText(tableColumnNewWorkbooks)}");
                int selectedSheetWorkbooksCount = getCheckedNodeCount(tree.Nodes);
                wizard.buttonNext.Enabled = selectedSheetWorkbooksCount > 0;
            }, node, 30);
        }

        /// <summary>
        /// Set on Enter KeyDown so KeyUp toggles only for an Enter pressed while the tree had
        /// focus.
        /// </summary>
        private bool handleNextEnterUp = false;

        private void tree_KeyDown(object sender, KeyEventArgs e)
        {
            TableNode focusedNode = tree.FocusedNode;
            if (focusedNode == null)
                return;

            // F4 without modifiers is left to the table.
            if (e.KeyCode == Keys.F4 && e.Modifiers == Keys.None)
                return;

            if (e.KeyCode == Keys.Left)
            {
                // Left on a child collapses its parent; on a top-level node it collapses the node
                // itself.
                if (focusedNode.ParentNode != null)
                    focusedNode.ParentNode.Expanded = false;
                else
                    focusedNode.Expanded = false;
            }
            else if (e.KeyCode == Keys.Right)
            {
                focusedNode.Expanded = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                handleNextEnterUp = true;
                // Marked handled so the Enter press is not processed further; the check toggle
                // happens on KeyUp.
                e.Handled = true;
            }
        }

        private void tree_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter (when its press was seen) or Space activates the focused node's sheet and
            // updates its check state.
            if ((e.KeyCode == Keys.Return && handleNextEnterUp) || e.KeyCode == Keys.Space)
            {
                TableNode node = tree.FocusedNode;
                handleNextEnterUp = false;
                this.checkedChanging = true;
                ActivateSheet(tree, node);
                UpdateCheckedState(tree, node);
                this.checkedChanging = false;
            }
        }

        private void tree_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            // Level 0 nodes are the planned workbooks; they are drawn in green to set them apart
            // from sheet rows.
            if (e.Node.Level == 0)
            {
                e.Style.ChangeForeColor(Color.FromArgb(33, 118, 71));
            }
        }
    }
}
