/*
 * Lets the user pick the lookup table in step 2 of the merge wizard. A tree lists each visible
 * workbook and its visible worksheets, and the master sheet is shown checked. Focusing a node
 * activates that sheet in Excel and makes it the lookup table through ActionProcess.
 * ActionProcess.SelectionChanged moves the tree back to the sheet that holds the new selection and
 * shows or hides the visible-rows notice. Validate checks the lookup range and stores the master
 * and lookup ranges in the wizard scenario. Work that touches Excel or focus is queued on the
 * owner's AsyncDispatcher rather than run inside the event that triggers it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.MultiMergeTables.Localization;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.MultiMergeTables
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class SelectSecondRangeTab : CustomTab
    {
        /// <summary>
        /// Builds the designer controls and then replaces the designer texts with localized ones.
        /// The tree is filled later by the queued Initialize call, not here.
        /// </summary>
        public SelectSecondRangeTab(MtwWizard wizard)
            : base(wizard, WizardTabId.SelectSecondRangeTab)
        {
            owner = wizard;
            stepsPainter.LineStep = Step;
            InitializeComponent();
            // Only the two listed scenarios swap the tooltip sprite; any other scenario keeps the
            // image set by the designer.
            switch (owner.ScenarioType)
            {
                case ScenarioType.MergeMasterFromMultipleLookupTables:
                    wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MLs.Select_second_table;
                    break;
                case ScenarioType.MergeSeveralTablesFromSingleLookupTable:
                    wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MsL.Select_second_table;
                    break;
            }
            tree.Nodes.Clear();
            owner.AsyncDispatcher.PostCallback(
                "SelectSecondRangeTab.Initialize",
                (param) =>
                {
                    Initialize();
                },
                null, 50);

            applyLanguage();
        }

        public override int Step { get { return 2; } }

        public override string StepCaptionText
        {
            get { return ui.txtSelectSecondRangeTab; }
        }

        protected override void OnDPIChanged()
        {
            base.OnDPIChanged();
            // The tree stretches down to the range box and keeps a DPI-scaled gap of 18 above it.
            // After a DPI change the notice is hidden and the layout is rebuilt for that hidden
            // state.
            tree.Height = textBoxRange.Top - tree.Top - DPIUtils.GetDPISize(18, this.DPI);
            showFilterInfo(false);
        }

        /// <summary>
        /// Scales a 96-DPI pixel value to the wizard's DPI and rounds to the nearest pixel, for
        /// example 135 at 120 DPI gives 168.75 and rounds to 169. It uses owner.DPI, while the
        /// other layout code uses this control's DPI.
        /// </summary>
        private int getDPISize(int source)
        {
            if (owner.DPI == 96)
                return source;
            else
                return (int)Math.Round(source * (owner.DPI / 96f));
        }

        /// <summary>
        /// Runs only once until Initialized is set back to false, and that setter also removes the
        /// ParentChanged handler. OnParentChanged is raised by hand so the handler also runs for
        /// the parent the tab already has, not only for later changes.
        /// </summary>
        internal override void Initialize()
        {
            if (!Initialized)
            {
                initTree();
                this.ParentChanged += onParentChanged;
                this.OnParentChanged(new EventArgs());
                Initialized = true;
            }
        }

        private void applyLanguage()
        {
            tableColumnSheets.Caption = ui.sheetsTreeColumnCaption;
            labelSelectSecondRange.Text = ui.lblSelectSecondRangeText;
            groupBox.Text = ui.groupBoxText2;
            labelProcessFilteredOnly.Text = ui.labelProcessVisibleOnlyText2;
            wizardStepControl.CaptionText = StepCaptionText;
            // StepText is emptied, which overrides the single space set by the designer.
            wizardStepControl.StepText = string.Empty;
        }

        /// <summary>
        /// Requires at least one master table, because MasterTables[0] is read before anything
        /// else. Workbooks with a null Workbook or that are not visible, and worksheets that are
        /// not visible, get no node. A workbook node whose sheets are all hidden is removed again.
        /// </summary>
        private void initTree()
        {
            var masterSheet = ActionProcess.Instance.MasterTables[0].SheetInfo;

            tree.BeginLoadNodes();
            tree.Nodes.Clear();
            ActionProcess.Instance.Books.ForEach(bi =>
            {
                if (bi.Workbook != null && ExcelHelper.IsWorkbookVisible(bi.Workbook))
                {
                    var bookNode = tree.Nodes.Add();
                    bookNode.SetValue(0, bi.Workbook.Name);
                    bookNode.ImageSprite = DPISprites.Workbook;
                    bookNode.Tag = bi;
                    bi.Sheets.ForEach(si =>
                    {
                        if (ExcelHelperLocal.IsWorksheetVisible(si.Worksheet))
                        {
                            var node = bookNode.Nodes.Add();
                            node.SetValue(0, si.Worksheet.Name);
                            node.ImageSprite = DPISprites.Worksheet;
                            node.Tag = si;
                            // Both flags are cleared on every listed sheet, and the check mark
                            // then comes only from ActionProcess.IsMaster.
                            si.IsMasterTable = false;
                            si.IsLookupTable = false;
                            node.State = ActionProcess.Instance.IsMaster(si)
                                ? ControlState.Checked
                                : ControlState.Default;
                        }
                    });
                    if (bookNode.Nodes.Count <= 0)
                        tree.Nodes.Remove(bookNode);
                }
            });
            tree.EndLoadNodes();
            // The default node is focused only after EndLoadNodes, once the tree is fully built.
            setSelectedSheetNode(masterSheet);
        }

        /// <summary>
        /// Walks the node tree recursively. Only nodes tagged with a SheetInfo get a new state,
        /// while workbook nodes are only passed through to reach their children.
        /// </summary>
        private void UpdateSheetNodeStates(TableNodesList nodes)
        {
            if (nodes != null)
            {
                foreach (TableNode node in nodes)
                {
                    SheetInfo si = node.Tag as SheetInfo;
                    if (si != null)
                        node.State = ActionProcess.Instance.IsMaster(si) ? ControlState.Checked : ControlState.Default;
                    UpdateSheetNodeStates(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Places the range box at Height minus 135 scaled pixels when the notice is shown, and
        /// minus 60 when it is hidden. This leaves room for the 65-pixel group box below the box.
        /// The tree height is then recalculated from the new box position.
        /// </summary>
        private void showFilterInfo(bool show)
        {
            groupBox.Visible = show;
            var diff = show ? getDPISize(135) : getDPISize(60);
            textBoxRange.Location = new System.Drawing.Point(textBoxRange.Left, Height - diff);
            tree.Height = textBoxRange.Top - tree.Top - DPIUtils.GetDPISize(18, this.DPI);
        }

        /// <summary>
        /// Returns false with no message when there is no lookup table. Otherwise each check stops
        /// at the first failure: a data range, a selection, more than one row and one column, more
        /// rows than header rows, and no overlap with the master. The scenario is changed only
        /// after all of them pass.
        /// </summary>
        internal override bool Validate()
        {
            bool result = false;
            if (ActionProcess.Instance.LookupTables.Count == 0)
                return result;

            var table = ActionProcess.Instance.LookupTables[0];
            if (table != null)
            {
                // The COM range is needed only to test for null, so it is released right after the
                // test.
                var rangeAddress = owner.selectRangeControllerItemLookup.GetDataRange();
                if (rangeAddress == null)
                {
                    Messages.ShowWarning(AddinManager.Instance.Icon,
                                        messages.msgSelectValidRange, AddinManager.Instance.WizardCaption);
                    return result;
                }
                Marshal.ReleaseComObject(rangeAddress);
                if (table.Selection == null)
                {
                    Messages.ShowWarning(AddinManager.Instance.Icon,
                                        messages.msgSelectValidRange, AddinManager.Instance.WizardCaption);
                    return result;
                }

                result = LaunchConditions.CheckBool(AddinManager.Instance.Icon,
                                                     AddinManager.Instance.WizardCaption,
                                                     new LaunchConditions.lcKind[] {
                                                         LaunchConditions.lcKind.TableRowsMoreThanOne,
                                                         LaunchConditions.lcKind.TableColumnsMoreThanOne },
                                                     table.Selection);

                // The header row count is used only when the table has a header. Otherwise it is
                // 0, and then the rule only needs some rows.
                if (result)
                    result = LaunchConditions.CheckRowsMoreHeaderRowsCountBool(AddinManager.Instance.Icon, AddinManager.Instance.WizardCaption,
                        table.Selection, LaunchConditions.lcKind.TableRowsMoreThanHeaderRowsCount,
                        table.HasHeader ? table.headerRowsCount : 0, string.Format(messages.msgTableContainsOnlyHeader, messages.msgTableContainsOnlyHeaderLookup));

                if (result)
                    result = validateIntersect();
                if (result)
                {
                    // The main table and this lookup table are the scenario's first tables (the other tables' step adds
                    // the rest): the merge reads its tables from the scenario, in the workbook open now (one not saved
                    // yet has no path to be found by).
                    Scenario scenario = ActionProcess.Instance.WizardScenario;
                    // Clearing both book lists first keeps a later Validate call from adding the
                    // same ranges twice.
                    scenario.MasterBooks.Clear();
                    scenario.LookupBooks.Clear();
                    scenario.AddMaster(owner.selectRangeControllerItemMaster.SelectedRange);
                    scenario.AddLookup(owner.selectRangeControllerItemLookup.SelectedRange);
                    scenario.UseCurrentWorkbook = true;
                }
            }
            return result;
        }

        internal override void SetRangeAddress(string address)
        {
        }

        /// <summary>
        /// Returns true unless the master and lookup ranges are on the same sheet (same book name
        /// and sheet name) and either overlap or touch and the user presses Cancel. GetMetric
        /// reports start row, start column, row count and column count.
        /// </summary>
        private bool validateIntersect()
        {
            bool result = true;
            var table = ActionProcess.Instance.LookupTables[0];
            var masterTable = ActionProcess.Instance.MasterTables[0];
            if (table.SheetInfo.BookInfo.Name == masterTable.SheetInfo.BookInfo.Name
                && table.SheetInfo.SheetName == masterTable.SheetInfo.SheetName)
            {
                ExcelHelper.GetMetric(masterTable.Selection, (row1, col1, rowCount1, colCount1) =>
                {
                    ExcelHelper.GetMetric(table.Selection, (row2, col2, rowCount2, colCount2) =>
                    {
                        // Each range covers start up to start plus count, with the end not
                        // included. Master rows 1 and 10 give rows 1 to 10, and lookup rows 5 and
                        // 4 give rows 5 to 8. These overlap, so the ranges conflict only if their
                        // column spans overlap as well.
                        if (row2 < row1 + rowCount1 && row1 < row2 + rowCount2 && col2 < col1 + colCount1 && col1 < col2 + colCount2)
                        {
                            Messages.ShowInformation(AddinManager.Instance.Icon,
                                messages.msgMasterIntersectsWithLookup,
                                AddinManager.Instance.WizardCaption,
                                "");
                            result = false;
                        }
                        else
                        {
                            int masterRight = col1 + colCount1;
                            int masterBottom = row1 + rowCount1;
                            int slave_right = col2 + colCount2;
                            int slave_bottom = row2 + rowCount2;
                            // Without overlap, a lookup that shares columns or rows with the master
                            // only needs confirmation. Cancel rejects the range, OK keeps it.
                            if (col2 < masterRight && slave_right > col1
                                || row2 < masterBottom && slave_bottom > row1)
                            {
                                DialogResult dr = Messages.ShowInformation(this,
                                    AddinManager.Instance.Icon,
                                    messages.msgLookupTouchWithMaster,
                                    AddinManager.Instance.WizardCaption,
                                    MessageBoxButtons.OKCancel,
                                    "");
                                if (dr != DialogResult.OK)
                                {
                                    result = false;
                                }
                            }
                        }
                    });
                });
            }
            return result;
        }

        private bool checkHiddenRows()
        {
            // A missing or empty lookup list counts as having no hidden rows, so the notice stays
            // hidden.
            var lookup = ActionProcess.Instance.LookupTables != null && ActionProcess.Instance.LookupTables.Count > 0
                                    ? ActionProcess.Instance.LookupTables[0] : null;

            if (lookup == null)
                return false;

            return lookup.CheckHiddenRows();
        }

        /// <summary>
        /// Picks the default sheet to suggest. If the master's workbook has at most one sheet and
        /// another workbook is loaded, it switches to the first other workbook. It then takes that
        /// workbook's first sheet that is not the master. If there is none, it falls back to the
        /// master sheet itself.
        /// </summary>
        private void setSelectedSheetNode(SheetInfo masterSheet)
        {
            WorkbookInfo wbInfo = masterSheet.BookInfo;
            SheetInfo siInfo = masterSheet;

            if (wbInfo.Sheets.Count <= 1)
            {
                var wbs = ActionProcess.Instance.Books;
                if (wbs.Count > 1)
                {
                    wbInfo = wbs.FirstOrDefault(bi => bi != wbInfo);
                }
            }

            if (wbInfo != null)
            {
                siInfo = wbInfo.Sheets.FirstOrDefault(si => si != masterSheet);
            }
            if (siInfo == null)
                siInfo = masterSheet;

            selectSheetNode(siInfo);
        }

        /// <summary>
        /// Searches the workbook nodes for the sheet's workbook. If none matches, the loop leaves
        /// nodeForSelection on the last workbook node. Inside that workbook the matching sheet node
        /// is chosen, or the first sheet node if the sheet has no node.
        /// </summary>
        private void selectSheetNode(SheetInfo sheetInfo)
        {
            TableNode nodeForSelection = null;
            WorkbookInfo currBook = sheetInfo.BookInfo;
            foreach (TableNode wbNode in tree.Nodes)
            {
                nodeForSelection = wbNode;
                if (currBook != null && currBook == wbNode.Tag)
                    break;
            }
            if (nodeForSelection != null)
            {
                TableNode nodeForSelect = nodeForSelection.FirstNode;
                if (sheetInfo != null)
                {
                    foreach (TableNode node in nodeForSelection.Nodes)
                    {
                        if (node.Tag == sheetInfo)
                        {
                            nodeForSelect = node;
                            break;
                        }
                    }
                }
                if (nodeForSelect != null)
                {
                    // The flag is cleared while focus is set from code, so
                    // onTreeFocusedNodeChanged returns at once. This keeps an automatic selection
                    // from activating the sheet or changing the lookup table.
                    raiseFocusedNodeChanged = false;
                    tree.FocusedNode = nodeForSelect;
                    raiseFocusedNodeChanged = true;
                }
            }
        }

        /// <summary>
        /// Activates the workbook and then its selected sheet, which also sets the lookup table.
        /// Screen updating is turned off for this and turned back on in finally even if activation
        /// throws.
        /// </summary>
        private void activateTable(WorkbookInfo bi)
        {
            ActionProcess.Instance.ExcelApp.ScreenUpdating = false;
            try
            {
                bi.Activate();
                activateTable(bi.GetSelectedSheet());
            }

            finally
            {
                // Turns SelectionChanged syncing back on, which onTreeFocusedNodeChanged turned
                // off before it queued this activation.
                raiseSelectionChanged = true;
                ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
            }
        }

        private void activateTable(SheetInfo si)
        {
            if (si != null)
            {
                ActionProcess.Instance.ExcelApp.ScreenUpdating = false;
                try
                {
                    si.ActivateWorksheet();
                    // Keyboard focus goes back to the tree after the worksheet is activated. The
                    // lookup range is then taken from that sheet through the lookup range
                    // controller.
                    tree.Focus();
                    ActionProcess.Instance.SetLookupTable(si, owner.selectRangeControllerItemLookup);
                }
                finally
                {
                    raiseSelectionChanged = true;
                    ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
                }

            }
        }

        private void activateNode(TableNode node)
        {
            if (node == null)
                return;

            // Level 0 holds WorkbookInfo nodes and level 1 holds SheetInfo nodes, as built by
            // initTree. Activation is queued, so it runs after the focus-change event has
            // returned.
            switch (node.Level)
            {
                case 0:
                    var wbInfo = node.Tag as WorkbookInfo;
                    if (wbInfo != null)
                        owner.AsyncDispatcher.PostCallback("WorkbookInfo.Activate", (bi) =>
                        {
                            activateTable(bi as WorkbookInfo);
                        }, wbInfo, 20);
                    break;
                case 1:
                    var si = node.Tag as SheetInfo;
                    if (si != null)
                        owner.AsyncDispatcher.PostCallback("WorksheetInfo.Activate", (s) =>
                        {
                            activateTable(s as SheetInfo);
                        }, si, 20);
                    break;
            }
            setAsyncFocus(tree);
        }

        /// <summary>
        /// Queues the focus call only when the control does not already have focus, which avoids
        /// extra posts on repeated activations.
        /// </summary>
        private void setAsyncFocus(Control control)
        {
            if (!control.Focused)
            {
                owner.AsyncDispatcher.PostCallback("SetAsyncFocus", (param) =>
                {
                    (param as Control).Focus();
                }, control, 30);
            }
        }

        /// <summary>
        /// When false, focus changes made from code are ignored. selectSheetNode clears it only
        /// around its own FocusedNode assignment.
        /// </summary>
        private bool raiseFocusedNodeChanged = true;
        private void onTreeFocusedNodeChanged(object sender, ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventArgs e)
        {
            if (!raiseFocusedNodeChanged)
                return;
            // Turns off tree syncing from SelectionChanged while the sheet is being activated.
            // Without this, the selection change caused by the activation would move the tree
            // again. activateTable turns it back on.
            raiseSelectionChanged = false;
            activateNode(e.Node);
            owner.UpdateNodesOtherTables = true;
        }

        /// <summary>
        /// When false, ActionProcess.SelectionChanged events do not move the tree's focused node,
        /// but the notice and EnableSelection still run.
        /// </summary>
        private bool raiseSelectionChanged = true;
        private void onParentChanged(object sender, EventArgs e)
        {
            // When the tab gets a parent, SelectionChanged is subscribed in a queued callback.
            // When it loses its parent, the handler is removed at once and the lookup range is
            // selected again in Excel.
            if (this.Parent != null)
            {
                raiseSelectionChanged = true;
                owner.AsyncDispatcher.PostCallback(
                      string.Empty,
                       (p) =>
                       {
                           ActionProcess ap = ActionProcess.Instance;
                           // The lookup table is read before the inner callback is queued. This
                           // tells whether the tab is being shown again with a lookup already
                           // chosen.
                           var oldLookupTable = ap.LookupTables.Count > 0 ? ap.LookupTables[0] : null;

                           ap.SelectionChanged += onSelectionChanged;
                           owner.AsyncDispatcher.PostCallback(
                               string.Empty, (param) =>
                               {
                                   // With a lookup already chosen, its range is selected again and
                                   // the visible-rows notice is refreshed. Without one, the node
                                   // focused by initTree is activated so its sheet becomes the
                                   // lookup table.
                                   if (oldLookupTable != null)
                                   {
                                       if (!owner.selectRangeControllerItemLookup.IsEmptyRange())
                                           owner.selectRangeControllerItemLookup.SelectedRange.Select(false);

                                       showFilterInfo(checkHiddenRows());
                                   }
                                   else
                                       activateNode(tree.FocusedNode);
                               }, null, 20);
                           owner.buttonNext.Focus();
                       },
                       null, 100);
            }
            else
            {
                ActionProcess.Instance.SelectionChanged -= onSelectionChanged;
                if (!owner.selectRangeControllerItemLookup.IsEmptyRange())
                    owner.selectRangeControllerItemLookup.SelectedRange.Select(false);
            }
        }

        private void onSelectionChanged(MergeTable table)
        {
            // Moves the tree to the sheet that holds the new selection unless that selection came
            // from the tab's own activation.
            if (raiseSelectionChanged)
                selectSheetNode(table.SheetInfo);

            showFilterInfo(checkHiddenRows());
            // The notice is updated on every selection change, even while tree syncing is turned
            // off.
            table.SheetInfo.EnableSelection();
        }
    }
}
