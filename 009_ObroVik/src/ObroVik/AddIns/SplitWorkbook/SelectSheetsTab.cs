/*
 * Wizard tab that lists the active workbook's worksheets as checkable rows, one per future
 * workbook, with a text filter and a running count of checked sheets. The constructor fills the
 * tree, then StartWorking and the tree and textbox handlers keep the count label, the Next button
 * and the header checkbox in step with the checks. Filter typing and Space/Enter toggling go
 * through two DeferredTimer callbacks. The shared checkedChanging flag silences per-node change
 * handling during bulk updates. PrepareActionData finally turns each checked row into a
 * NewBookInfo holding that single sheet.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLConsolidate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelHelper = ObroVik.AddIns.Common.ExcelHelper;

namespace ObroVik.AddIns.SplitWorkbook
{
    [ComVisible(false)]
    public class SelectSheetsTab : CustomTab
    {
        #region DeferredTimer actions

        /// <summary>
        /// Set only when Return goes down on the tree with a focused node, so a Return released on
        /// the tree after being pressed elsewhere does not toggle anything; cleared by
        /// DoHandleSpacePressed.
        /// </summary>
        private bool handleNextEnterUp = false;

        private void DoHandleTextChanged()
        {
            string filter = textBoxFilter.Text;

            // An empty filter becomes "", and Contains("") is true, so clearing the box shows
            // every row that carries a NewSheetInfo; matching ignores case, e.g. "sal" shows
            // "Sales".
            filter = string.IsNullOrWhiteSpace(filter) ? "" : filter.ToLower().Trim();

            foreach (var node in tree.Nodes)
            {
                var nodeInfo = node.Tag as NewSheetInfo;

                if (nodeInfo != null && nodeInfo.SheetName.ToLower().Contains(filter))
                {
                    node.Visible = true;
                }
                else
                {
                    node.Visible = false;
                }
            }

            // The header checkbox reflects only visible rows, so it must be recomputed after each
            // visibility change.
            tree.UpdateHeaderCheckBoxState();
        }

        private void DoHandleSpacePressed()
        {
            TableNode focusedNode = tree.FocusedNode;
            List<TableNode> selected = tree.SelectedNodes;

            handleNextEnterUp = false;
            // Suppresses tree_NodeCheckedChanged for each toggled node, so the count and
            // activation are done once below instead of per node.
            checkedChanging = true;

            foreach (var node in selected)
            {
                // Rows hidden by the filter are never toggled, even if still selected.
                if (node.Visible)
                {
                    UpdateCheckedState(tree, node);
                }
            }

            ActivateSheet(tree, focusedNode);

            int selectedNodes = getCheckedNodeCount(tree.Nodes);
            this.wizard.buttonNext.Enabled = selectedNodes > 0;
            this.labelSelectedKeyColumnsCount.Text = string.Format(Localization.ui.TabSelectSheetsSelectedSheetsNumberLabel, selectedNodes);

            checkedChanging = false;
        }

        #endregion

        DeferredTimer _textChanged;
        DeferredTimer _spacePressed;


        public TableNode activeNode;
        bool checkedChanging = false;

        /// <summary>
        /// Tree is hidden while it is filled. The timers are created only after populateTree, and
        /// the key handlers use ?. so keys arriving before then are ignored.
        /// </summary>
        public SelectSheetsTab(SwwWizard wizard) : base(wizard, WizardTabId.SelectSheetsTab)
        {
            Parent = wizard;
            this.Id = WizardTabId.SelectSheetsTab;
            InitializeComponent();

            this.tree.InnerView.Name = "SelectSheetsTab";

            tree.Nodes.Clear();

            applyLanguage();
            applyDefaultValues();

            try
            {
                tree.Visible = false;  
                populateTree();
                _textChanged = new DeferredTimer(250, DoHandleTextChanged);
                _spacePressed = new DeferredTimer(100, DoHandleSpacePressed);
            }
            finally
            {
                tree.Visible = true;
            }

            // The tree's own Space handling is off. Space is handled instead through tree_KeyUp
            // and DoHandleSpacePressed.
            tree.CheckNodeOnSpaceKey = false;

            tree.Select();
        }

        private void applyDefaultValues()
        {

        }

        #region Tab methods

        internal override void StartWorking()
        {
            ScrollIntoActiveSheetNode(tree);

            // Recounted here because checks may have changed since the constructor set the label
            // and Next button.
            int checkedColumns = getCheckedNodeCount(tree.Nodes);
            this.labelSelectedKeyColumnsCount.Text = string.Format(Localization.ui.TabSelectSheetsSelectedSheetsNumberLabel, checkedColumns);
            this.wizard.buttonNext.Enabled = checkedColumns > 0;

            textBoxFilter.Focus();
        }

        private void applyLanguage()
        {
            tableColumnSheetsName.Caption = Localization.ui.TabSelectSheetsSheetColumnCaption;
            lableFilter.Text = Localization.ui.TabSelectSheetsFilterSheetsLabel;
            wizardStepControl.CaptionText = this.wizard.WizardHeader(this.Id);
            this.wizard.Text = this.wizard.WizardFormCaption(this.Id);
        }



        internal override void BeforeSwitchToNext()
        {

        }

        private void populateTree()
        {
            tree.Visible = false;

            try
            {
                tree.BeginLoadNodes();

                // Screen updating is paused while worksheet names are read and restored in the
                // finally block even if reading fails.
                AddinManager.Getinstance().ExcelApp.ScreenUpdating = false;

                var worksheetNames = ExcelHelper.GetWorksheetNames(ActionProcess.Instance.ActionData.WorkbookInfo.Book, true);

                worksheetNames.ForEach(sheetName =>
                {
                    // Every node starts unchecked (isChecked defaults to false), so right after
                    // loading the count is 0 and Next stays disabled.
                    var node = addSheetNode(tree.Nodes, new NewSheetInfo(sheetName));
                    node.UpdateCheckState();
                });

            }
            finally
            {
                AddinManager.Getinstance().ExcelApp.ScreenUpdating = true;
                tree.EndLoadNodes();
                tree.Visible = true;

                int checkedColumns = getCheckedNodeCount(tree.Nodes);
                wizard.buttonNext.Enabled = checkedColumns > 0;
                this.labelSelectedKeyColumnsCount.Text = string.Format(Localization.ui.TabSelectSheetsSelectedSheetsNumberLabel, checkedColumns);
            }
        }

        private TableNode addSheetNode(TableNodesList nodes, NewSheetInfo sheetInfo, bool isChecked = false)
        {
            TableNode node = null;

            if (sheetInfo != null)
            {
                // The caption is the sheet name plus ".xlsx", e.g. sheet "Data" shows as
                // "Data.xlsx". The NewSheetInfo in Tag is what filtering, findSheetNode and
                // PrepareActionData read.
                node = nodes.Add(new object[] { sheetInfo.SheetName + ".xlsx" });
                node.Tag = sheetInfo;
            }

            node.Checked = isChecked;

            return node;
        }

        /// <summary>
        /// Returns false without calling Validate when no sheet is checked, and disables Next on
        /// the way.
        /// </summary>
        internal override bool ValidateTab()
        {
            AddinManager.Logger.AddMessage("ValidateTab");

            int checkedColumns = getCheckedNodeCount(tree.Nodes);
            this.wizard.buttonNext.Enabled = checkedColumns > 0;

            if (!this.wizard.buttonNext.Enabled)
            {
                return false;
            }

            return this.Validate();
        }

        protected override TableNode findSheetNode(TableNodesList nodes, string sheetName)
        {
            foreach (var node in nodes)
            {
                NewSheetInfo sheetInfo = node.Tag as NewSheetInfo;
                // Case-insensitive match: "sales" finds the node for "Sales". The first match in
                // tree order wins, and null is returned when none matches.
                if (sheetInfo != null && string.Compare(sheetInfo.SheetName, sheetName, true) == 0)
                {
                    return node;
                }
            }
            return null;
        }

        internal override void PrepareActionData()
        {
            // NewBooks is rebuilt from scratch each time, so repeated calls do not accumulate
            // books.
            NewBooks.Clear();

            foreach (var node in tree.Nodes)
            {
                NewSheetInfo sheetInfo = node.Tag as NewSheetInfo;
                if (sheetInfo != null)
                {
                    // Included is reset on every sheet first, so a sheet unchecked since the last
                    // call does not stay included.
                    sheetInfo.Included = false;
                }
            }

            AddinManager.Logger.AddMessage("PrepareActionData start");

            foreach (var node in tree.Nodes)
            {
                // Only Checked is tested, not Visible, so checked rows hidden by the filter are
                // still exported. With "A" and "C" checked, NewBooks gets two books, "A" then "C",
                // each holding one sheet.
                if (node.Checked)
                {
                    NewSheetInfo sheetInfo = node.Tag as NewSheetInfo;

                    if (sheetInfo != null)
                    {
                        sheetInfo.Included = true;

                        var list = new List<NewSheetInfo>();
                        list.Add(sheetInfo);

                        var newBookInfo = new NewBookInfo(sheetInfo.SheetName);
                        newBookInfo.Sheets.AddRange(list);
                        newBookInfo.Included = true;

                        NewBooks.Add(newBookInfo);
                    }
                }
            }
        }

        #endregion

        private void resizeTree(Table treeList)
        {

        }
        private void onResize(object sender, EventArgs e)
        {
            resizeTree(tree);
        }

        private void tree_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            // Bulk updates (Space/Enter toggling, header checkbox) set checkedChanging and refresh
            // the count themselves.
            if (checkedChanging)
            {
                return;
            }

            activeNode = e.Node;
            ActivateSheet(tree, activeNode);

            // The count, Next button and header checkbox are refreshed through wizard.PostCallback
            // with the node and 100 rather than inline.
            wizard.PostCallback(pm =>
            {
                int checkedColumns = getCheckedNodeCount(tree.Nodes);
                this.labelSelectedKeyColumnsCount.Text = string.Format(Localization.ui.TabSelectSheetsSelectedSheetsNumberLabel, checkedColumns);
                this.wizard.buttonNext.Enabled = checkedColumns > 0;

                tree.UpdateHeaderCheckBoxState();
            }, e.Node, 100);
        }

        private void tree_KeyDown(object sender, KeyEventArgs e)
        {
            TableNode node = tree.FocusedNode;
            if (node != null)
            {
                // F4 with no modifier keys ends handling early, before the arrow and Return cases.
                if ((e.KeyCode == Keys.F4) && (e.Modifiers == 0))
                {
                    return;
                }

                if (e.KeyCode == Keys.Left)
                {
                    // Left on a child collapses its parent, and on a top-level row collapses the
                    // row itself.
                    if (node.ParentNode != null)
                        node.ParentNode.Expanded = false;
                    else
                        node.Expanded = false;
                    return;
                }
                if (e.KeyCode == Keys.Right)
                {
                    node.Expanded = true;
                    return;
                }
                if (e.KeyCode == Keys.Return)
                {
                    // Only marks the press; the toggle itself runs on key-up in tree_KeyUp.
                    this.handleNextEnterUp = true;
                    e.Handled = true;
                    return;
                }
            }
        }

        private void tree_KeyUp(object sender, KeyEventArgs e)
        {
            // Space always toggles. Return toggles only if its key-down was seen on the tree
            // (handleNextEnterUp).
            if ((e.KeyCode == Keys.Return && handleNextEnterUp) || e.KeyCode == Keys.Space)
            {
                _spacePressed?.DoAction(null);

                return;
            }
        }

        private void tree_HeaderCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            // Stays true until tree_HeaderCheckedChanged clears it, so node events raised by the
            // loop below are ignored.
            checkedChanging = true;

            foreach (var node in tree.Nodes)
            {
                // Only rows visible under the current filter take the header's new value; hidden
                // rows keep their checks.
                if (node.Visible)
                {
                    UpdateCheckedState(tree, node, e.NewValue);
                }
            }
        }

        private void tree_HeaderCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            checkedChanging = false;

            int selectedNodes = getCheckedNodeCount(tree.Nodes);
            this.wizard.buttonNext.Enabled = selectedNodes > 0;
            this.labelSelectedKeyColumnsCount.Text = string.Format(Localization.ui.TabSelectSheetsSelectedSheetsNumberLabel, selectedNodes);
        }

        /// <summary>
        /// CheckNodeOnClick is false in InitializeComponent, so a click toggles the row only
        /// through UpdateCheckedState here.
        /// </summary>
        private void tree_NodeClick(object sender, TableNodeClickEventArgs e)
        {
            AddinManager.Logger.AddMessage("SelectSheetsTab. tree_NodeClick. " + e.Node.GetText(this.tableColumnSheetsName) + " " + DateTime.Now.ToLongTimeString());

            ActivateSheet(tree, e.Node);
            UpdateCheckedState(tree, e.Node);
        }

        private void textBoxFilter_KeyUp(object sender, KeyEventArgs e)
        {
            _textChanged?.DoAction(null);
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
        }

        private void tree_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            // Only top-level rows get the fixed RGB foreground colour.
            if (e.Node.Level == 0)
            {
                e.Style.ChangeForeColor(System.Drawing.Color.FromArgb(33, 118, 71));
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        internal MyTable tree;
        private TableColumn tableColumnSheetsName;
        internal ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
        public ObroVik.AddIns.AdxControls.TextBox textBoxFilter;
        private ObroVik.AddIns.AdxControls.Label lableFilter;
        private ObroVik.AddIns.AdxControls.Label labelSelectedKeyColumnsCount;
        internal ObroVik.AddIns.AdxControls.Button buttonTest;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoUpdateHeaderCheckbox is false, so the header state comes only from
        /// MyTable.UpdateHeaderCheckBoxState calls in this tab; MultiSelect is false.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSheetsTab));
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelSelectedKeyColumnsCount = new ObroVik.AddIns.AdxControls.Label();
            this.lableFilter = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxFilter = new ObroVik.AddIns.AdxControls.TextBox();
            this.tableColumnSheetsName = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tree = new MyTable();
            this.buttonTest = new ObroVik.AddIns.AdxControls.Button();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = AddinImages.Combine_Worksheets_Step_1;
            this.wizardStepControl.CaptionText = "TabSelectSheetsCaption";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
            this.wizardStepControl.Size = new System.Drawing.Size(570, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 0;
            this.wizardStepControl.TabStop = false;
            // 
            // labelSelectedKeyColumnsCount
            // 
            this.labelSelectedKeyColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectedKeyColumnsCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectedKeyColumnsCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSelectedKeyColumnsCount.Location = new System.Drawing.Point(359, 347);
            this.labelSelectedKeyColumnsCount.MinimumSize = new System.Drawing.Size(22, 2);
            this.labelSelectedKeyColumnsCount.Name = "labelSelectedKeyColumnsCount";
            this.labelSelectedKeyColumnsCount.Size = new System.Drawing.Size(156, 16);
            this.labelSelectedKeyColumnsCount.TabIndex = 8;
            this.labelSelectedKeyColumnsCount.Text = "Selected sheets: 0";
            this.labelSelectedKeyColumnsCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lableFilter
            // 
            this.lableFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lableFilter.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.lableFilter.Location = new System.Drawing.Point(89, 94);
            this.lableFilter.Name = "lableFilter";
            this.lableFilter.Size = new System.Drawing.Size(29, 16);
            this.lableFilter.TabIndex = 7;
            this.lableFilter.Text = "TabSelectSheetsFilterSheetsLabel";
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.AllowOnlyNumbers = false;
            this.textBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFilter.AutoResetErrorMode = true;
            this.textBoxFilter.AutoScroll = false;
            this.textBoxFilter.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxFilter.Location = new System.Drawing.Point(124, 90);
            this.textBoxFilter.MaxLength = 32767;
            this.textBoxFilter.Multiline = false;
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.NullValue = null;
            this.textBoxFilter.PasswordChar = '\0';
            this.textBoxFilter.Placeholder = null;
            this.textBoxFilter.ReadOnly = false;
            this.textBoxFilter.ShortcutsEnabled = true;
            this.textBoxFilter.ShowButtonsOnlyFocused = false;
            this.textBoxFilter.Size = new System.Drawing.Size(392, 24);
            this.textBoxFilter.TabIndex = 5;
            this.textBoxFilter.UseDefaultStyle = true;
            this.textBoxFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxFilter_KeyUp);
            // 
            // tableColumnSheetsName
            // 
            this.tableColumnSheetsName.AllowHighlightText = true;
            this.tableColumnSheetsName.AllowSort = false;
            this.tableColumnSheetsName.Caption = "TabSelectSheetsSheetColumnCaption";
            this.tableColumnSheetsName.Checked = false;
            this.tableColumnSheetsName.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnSheetsName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnSheetsName.FieldName = "fSheetsName";
            this.tableColumnSheetsName.Fixed = false;
            this.tableColumnSheetsName.FullSizeButtons = false;
            this.tableColumnSheetsName.Image = null;
            this.tableColumnSheetsName.ImageSprite = null;
            this.tableColumnSheetsName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnSheetsName.Items")));
            this.tableColumnSheetsName.MaxPopupItemsCount = 10;
            this.tableColumnSheetsName.MinimumWidth = 5;
            this.tableColumnSheetsName.NullValue = "";
            this.tableColumnSheetsName.ShowHeaderCheckBox = false;
            this.tableColumnSheetsName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnSheetsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnSheetsName.Visible = true;
            this.tableColumnSheetsName.Width = 0;
            // 
            // tree
            // 
            this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tree.AutoHeightMaxValue = 0;
            this.tree.AutoUpdateHeaderCheckbox = false;
            this.tree.CheckNodeOnClick = false;
            this.tree.ColumnHeadersVisible = true;
            this.tree.Columns.Add(this.tableColumnSheetsName);
            this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tree.HighlightCheckedNode = false;
            this.tree.HighlightedText = null;
            this.tree.Location = new System.Drawing.Point(89, 132);
            this.tree.MultiSelect = false;
            this.tree.Name = "tree";
            this.tree.ShowCheckboxes = true;
            this.tree.ShowTooltips = true;
            this.tree.Size = new System.Drawing.Size(427, 203);
            this.tree.TabIndex = 6;
            this.tree.UseDefaultStyle = true;
            this.tree.HeaderCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.tree_HeaderCheckedChanging);
            this.tree.HeaderCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.tree_HeaderCheckedChanged);
            this.tree.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.tree_NodeCheckedChanged);
            this.tree.NodeClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.tree_NodeClick);
            this.tree.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.tree_BeforeDrawNode);
            this.tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tree_KeyDown);
            this.tree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tree_KeyUp);
            // 
            // buttonTest
            // 
            this.buttonTest.Badge = -1;
            this.buttonTest.BadgeImage = null;
            this.buttonTest.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonTest.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Regular;
            this.buttonTest.DisabledBadgeImage = null;
            this.buttonTest.DisabledImage = null;
            this.buttonTest.DisabledImageSprite = null;
            this.buttonTest.DisableTableStyle = false;
            this.buttonTest.Image = null;
            this.buttonTest.ImageSprite = null;
            this.buttonTest.Location = new System.Drawing.Point(395, 61);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(78, 24);
            this.buttonTest.TabIndex = 11;
            this.buttonTest.Text = "Test";
            this.buttonTest.Visible = false;
            this.buttonTest.WithArrow = false;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // SelectSheetsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tree);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.lableFilter);
            this.Controls.Add(this.textBoxFilter);
            this.Controls.Add(this.labelSelectedKeyColumnsCount);
            this.Controls.Add(this.buttonTest);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "SelectSheetsTab";
            this.Resize += new System.EventHandler(this.onResize);
            this.ResumeLayout(false);
        }

        #endregion
    }
    /// <summary>
    /// Table subclass used by this tab to set the header checkbox from the visible rows.
    /// </summary>
    class MyTable : Table
    {
        internal void UpdateHeaderCheckBoxState()
        {
            // anyUnchecked stays true only while no visible node reports IsAnyChecked. allChecked
            // stays true only while every visible node is CheckState.Checked.
            bool anyUnchecked = true;
            bool allChecked = true;
            foreach (var node in this.Nodes)
            {
                if (node.Visible)
                {
                    if (node.CheckState != CheckState.Checked)
                    {
                        allChecked = false;
                    }

                    if (node.IsAnyChecked())
                    {
                        anyUnchecked = false;
                    }

                    // Once both flags are false the result is Indeterminate whatever follows, so
                    // the scan stops early.
                    if (allChecked == false && anyUnchecked == false)
                    {
                        break;
                    }
                }
            }

            this.raiseAutoCheck = false;
            // With no visible rows both flags stay true and the header becomes Checked. With three
            // visible rows and one checked, both are false and it becomes Indeterminate.
            if (allChecked)
            {
                this.HeaderCheckState = CheckState.Checked;
            }
            else if (anyUnchecked)
            {
                this.HeaderCheckState = CheckState.Unchecked;
            }
            else
            {
                this.HeaderCheckState = CheckState.Indeterminate;
            }
            // raiseAutoCheck is set back to true after the assignment, whatever it held before
            // this call.
            this.raiseAutoCheck = true;
        }

    }
}
