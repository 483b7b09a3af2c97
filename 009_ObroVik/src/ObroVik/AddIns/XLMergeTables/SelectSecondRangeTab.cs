/*
 * Implements the wizard step where the user picks the lookup table. It fills a two-level tree with
 * the visible workbooks and their visible worksheets, then focuses a default sheet other than the
 * master's. When a node gets focus, that workbook or sheet is activated in Excel through the async
 * dispatcher and handed to ActionProcess as the lookup table. ActionProcess selection events then
 * re-sync the tree and show or hide the hidden-rows note. Two flags stop the tree and Excel from
 * echoing each other's changes. Validate checks the chosen range, its header rows and its overlap
 * with the master table before the wizard can advance.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    public class SelectSecondRangeTab : CustomTab
    {
        /// <summary>
        /// The wizard that owns this step; it supplies the DPI, the async dispatcher, the lookup
        /// range controller and the Next button.
        /// </summary>
        private MtwWizard owner;
        private IContainer components;
        private Table tree;
        private TableColumn tableColumnSheets;
        private ObroVik.AddIns.AdxControls.Label labelSelectSecondRange;
        public ObroVik.AddIns.AdxControls.TextBox textBoxRange;
        private ObroVik.AddIns.AdxControls.Panel groupBox;
        private ObroVik.AddIns.AdxControls.Label labelProcessFilteredOnly;
        /// <summary>
        /// While false, onTreeFocusedNodeChanged ignores events, so selectSheetNode can move the
        /// focus without activating a sheet again.
        /// </summary>
        private bool raiseFocusedNodeChanged = true;
        /// <summary>
        /// While false, onSelectionChanged leaves the tree focus alone. It is cleared when the user
        /// focuses a node and set back in activateTable's finally blocks, so the selection change
        /// caused by that activation does not move the tree.
        /// </summary>
        private bool raiseSelectionChanged = true;
        
        public SelectSecondRangeTab(MtwWizard wizard)
            : base(wizard)
        {
            owner = wizard;
            // ID 2 marks this as the second wizard step, and the steps painter highlights that
            // step.
            ID = 2;
            this.stepsPainter.LineStep = this.ID;

            this.InitializeComponent();
            this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Select_second_table;
            // The tree stays empty until Initialize runs from the posted callback rather than
            // inside the constructor.
            this.tree.Nodes.Clear();
            owner.AsyncDispatcher.PostCallback("SelectSecondRangeTab.Initialize", param => { this.Initialize(); }, null, 50);

            this.applyLanguage();
        }

        protected override void OnDPIChanged()
        {
            base.OnDPIChanged();

            // Uses the same height formula as showFilterInfo: the tree fills the space down to the
            // range text box, minus an 18-pixel gap scaled for DPI.
            this.tree.Height = this.textBoxRange.Top - this.tree.Top - DPIUtils.GetDPISize(18, this.DPI);
            // After a DPI change the layout is reset to the note-hidden position.
            showFilterInfo(false);
        }

        /// <summary>
        /// Scales a size given for 96 DPI to the owner's DPI. For example, 60 at 120 DPI gives 75,
        /// and 135 at 144 DPI gives 202.5, which Math.Round's default to-even rounding turns into
        /// 202.
        /// </summary>
        private int getDPISize(int source)
        {
            if (owner.DPI == 96)
                return source;

            return (int)Math.Round(source * (owner.DPI / 96f));
        }

        /// <summary>
        /// Builds the tree, then subscribes to ParentChanged and raises it once, so onParentChanged
        /// also runs for the parent the tab already has.
        /// </summary>
        override internal void Initialize() 
        {
            initTree();
            this.ParentChanged += this.onParentChanged;
            OnParentChanged(new EventArgs());
        }
        private void applyLanguage()
        {
            this.tableColumnSheets.Caption = ui.sheetsTreeColumnCaption;
            this.labelSelectSecondRange.Text = ui.lblSelectSecondRangeText;
            this.groupBox.Text = ui.groupBoxText2;
            this.labelProcessFilteredOnly.Text = ui.labelProcessVisibleOnlyText2;
            this.wizardStepControl.CaptionText = ui.txtSelectSecondRangeTab;
            this.wizardStepControl.StepText = String.Empty;
        }
        private void initTree()
        {
            // The master sheet is read before the rebuild so that setSelectedSheetNode can steer
            // the default choice away from it.
            SheetInfo masterSheet = ActionProcess.Instance.MasterTable.SheetInfo;
            this.tree.BeginLoadNodes();
            this.tree.Nodes.Clear();
            ActionProcess.Instance.Workbooks.ForEach(
                bi => {
                // Hidden workbooks and hidden sheets get no nodes, so the user can only pick
                // visible targets.
                if (ExcelHelper.IsWorkbookVisible(bi.Workbook))
                {
                    TableNode bookNode = this.tree.Nodes.Add(new object[] { });
                    bookNode.SetValue(0, bi.Workbook.Name);
                    bookNode.ImageSprite = DPISprites.Workbook;
                    // Tags hold the info objects themselves; activateNode casts them back, and
                    // selectSheetNode matches them by reference.
                    bookNode.Tag = bi;
                    bi.WorkSheets.ForEach(si =>
                    {
                        if (ExcelHelper.IsWorksheetVisible(si.WorkSheet))
                        {
                            TableNode node = bookNode.Nodes.Add(new object[] { });
                            node.SetValue(0, si.WorkSheet.Name);
                            node.ImageSprite = DPISprites.Worksheet;
                            node.Tag = si;
                        }
                    });
                    // A workbook with no visible sheet is dropped, so every remaining level-0 node
                    // has at least one child.
                    if (bookNode.Nodes.Count <= 0)
                    {
                        this.tree.Nodes.Remove(bookNode);
                    }
                }
            });
            this.tree.EndLoadNodes();
            setSelectedSheetNode(masterSheet);
        }
        /// <summary>
        /// With show true, the text box sits 135 scaled pixels above the bottom, leaving room for
        /// the note panel; otherwise it sits 60 above. The tree height then follows the new text
        /// box position.
        /// </summary>
        private void showFilterInfo( bool show )
        {
            this.groupBox.Visible = show;
            int offset = show ? getDPISize(135) : getDPISize(60);
            
            int tbRangeTop = this.textBoxRange.Top;
            int treeTableBottom = this.tree.Bottom;
            this.textBoxRange.Location = new System.Drawing.Point(this.textBoxRange.Left, this.Height - offset);
            this.tree.Height = this.textBoxRange.Top - this.tree.Top - DPIUtils.GetDPISize(18, this.DPI);
        }
        /// <summary>
        /// Returns false when there is no lookup table. Otherwise it runs the checks in order: data
        /// range, selection, range launch conditions, rows beyond the header, then overlap with the
        /// master. The first failing check stops the rest.
        /// </summary>
        override internal bool Validate()
        {
            bool result = false;
            var lookupTable = ActionProcess.Instance.LookupTable;
            if (lookupTable != null)
            {
                var range = owner.selectRangeControllerItemLookup.GetDataRange();
                if (range == null)
                {
                    Messages.ShowWarning(AddinImages.merge_tables_all_16_64, messages.msgSelectValidRange, strings.ProductNameShort);
                    return result;
                }
                // The range is only tested for null, so its COM reference is released at once.
                Marshal.ReleaseComObject(range);

                if (lookupTable.Selection == null)
                {
                    Messages.ShowWarning(AddinImages.merge_tables_all_16_64, messages.msgSelectValidRange, strings.ProductNameShort);
                    return result;
                }

                result = LaunchConditions.CheckBool(AddinImages.merge_tables_all_16_64, strings.ProductNameShort,
                    new[] {
                        LaunchConditions.lcKind.MergeTablesConsiderRangeError,
                        LaunchConditions.lcKind.MergeTablesSelectFullWorksheetConsiderRangeError },
                    lookupTable.Selection);

                if (result)
                {
                    // The header row count counts only when the table has a header; otherwise the
                    // check uses zero.
                    result = LaunchConditions.CheckRowsMoreHeaderRowsCountBool(AddinImages.merge_tables_all_16_64,
                        strings.ProductNameShort,
                        lookupTable.Selection,
                        LaunchConditions.lcKind.MergeTablesMoreRowsThanHeaders,
                        (lookupTable.HasHeader ? lookupTable.headerRowsCount : 0),
                        String.Format(messages.msgTableContainsOnlyHeader, messages.msgTableContainsOnlyHeaderLookup));
                }

                if (result)
                {
                    result = this.validateIntersect();
                }
            }
            return result;
        }

        /// <summary>
        /// Intentionally does nothing for this step.
        /// </summary>
        override internal void SetRangeAddress(String address)
        {
        }

        /// <summary>
        /// Runs only when both tables are on the same SheetInfo instance; tables on different
        /// sheets pass without prompting.
        /// </summary>
        private bool validateIntersect()
        {
            bool result = true;
            var lookupTable = ActionProcess.Instance.LookupTable;
            var masterTable = ActionProcess.Instance.MasterTable;
            if (!ReferenceEquals(lookupTable.SheetInfo, masterTable.SheetInfo))
            {
                return result;
            }
            ExcelHelper.GetMetric(masterTable.Selection, (row1, col1, rowCount1, colCount1)
                =>
                {
                    ExcelHelper.GetMetric(lookupTable.Selection, (row2, col2, rowCount2, colCount2) =>
                    {
                        //intersects without touch
                        if (row2 < (row1 + rowCount1) && row1 < (row2 + rowCount2) && col2 < (col1 + colCount1) && col1 < (col2 + colCount2))
                        {
                            // Example: master A1:C10 (row 1, col 1, 10 rows, 3 cols) and lookup
                            // B5:D8. Rows 5<11 and 1<9, columns 2<4 and 1<5, so the ranges overlap
                            // and validation fails.
                            Messages.ShowInformation(AddinImages.merge_tables_all_16_64, messages.msgMasterIntersectsWithLookup, strings.ProductNameShort);
                            result = false;
                            // This return only leaves the inner lambda; the caller reads result
                            // after both GetMetric calls finish.
                            return;
                        }
                        // intersects with touch
                        var c1 = col1 + colCount1;
                        var r1 = row1 + rowCount1;
                        var c2 = col2 + colCount2;
                        var r2 = row2 + rowCount2;
                        // True when the ranges share any rows or any columns. Example: master
                        // A1:C10 and lookup E1:F10 share rows 1 to 10, so the user is asked to
                        // confirm.
                        if ((col2 < c1 && c2 > col1) || (row2 < r1 && r2 > row1))
                        {
                            // Any answer other than OK makes validation fail; OK keeps it true.
                            if (Messages.ShowInformation(this, AddinImages.merge_tables_all_16_64, messages.msgLookupTouchWithMaster,
                                strings.ProductNameShort, MessageBoxButtons.OKCancel) != DialogResult.OK)
                            {
                                result = false;
                            }
                        }
                    });
                });

            return result;
        }
        /// <summary>
        /// Reports whether the current lookup table has hidden rows, which decides whether the note
        /// is shown. With no lookup table it returns false.
        /// </summary>
        private bool checkHiddenRows()
        {
            var lookupTable = ActionProcess.Instance.LookupTable;
            if (lookupTable == null)
            {
                return false;
            }
            return lookupTable.CheckHiddenRows();
        }
        /// <summary>
        /// Example: the master is on Book1, whose only sheet is Sheet1, and Book2 is also open. The
        /// choice moves to Book2, whose first sheet other than the master is picked. The master
        /// sheet is the last fallback.
        /// </summary>
        private void setSelectedSheetNode(SheetInfo masterSheet)
        {
            WorkbookInfo wbInfo = masterSheet.BookInfo;
            SheetInfo si = masterSheet;
            if (wbInfo.WorkSheets.Count <= 1)
            {
                var lstWorkbooks = ActionProcess.Instance.Workbooks;
                if (lstWorkbooks.Count > 1)
                {
                    wbInfo = lstWorkbooks.FirstOrDefault(bi => !ReferenceEquals(bi, wbInfo));
                }
            }
            if (wbInfo != null)
            {
                si = wbInfo.WorkSheets.FirstOrDefault(itmsi => !ReferenceEquals(itmsi, masterSheet));
            }
            if (si == null)
            {
                si = masterSheet;
            }

            this.selectSheetNode(si);
        }
        /// <summary>
        /// If no book node matches, the loop leaves hitBook on the last node. If no sheet node
        /// matches, the first child is used, so a sheet hidden from the tree still focuses
        /// something.
        /// </summary>
        private void selectSheetNode(SheetInfo sheetInfo)
        {
            TableNode hitBook = null;
            WorkbookInfo wb = sheetInfo.BookInfo;
            foreach (TableNode node in this.tree.Nodes)
            {
                hitBook = node;
                if (wb != null && ReferenceEquals(wb, node.Tag) )
                {
                    break;
                }
            }
            if (hitBook != null)
            {
                TableNode hitSheet = hitBook.FirstNode;
                if (sheetInfo != null)
                {
                    foreach (TableNode node in hitBook.Nodes)
                    {
                        if (ReferenceEquals(node.Tag, sheetInfo) )
                        {
                            hitSheet = node;
                            break;
                        }
                    }
                }
                if (hitSheet != null)
                {
                    // Suppresses the handler so this programmatic focus change does not activate
                    // the sheet again.
                    raiseFocusedNodeChanged = false;
                    this.tree.FocusedNode = hitSheet;
                    raiseFocusedNodeChanged = true;
                }
            }
        }
        /// <summary>
        /// Activates the workbook, then its selected sheet through the SheetInfo overload. Screen
        /// updating is off until both steps finish.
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
                    si.Activate();
                    // Focus returns to the tree after Excel activation. SetLookupTable then
                    // records this sheet as the lookup table through the wizard's range
                    // controller.
                    this.tree.Focus();
                    ActionProcess.Instance.SetLookupTable(si, owner.selectRangeControllerItemLookup);
                }
                finally
                {
                    raiseSelectionChanged = true;
                    ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
                }
            }
        }
        /// <summary>
        /// Level 0 holds workbooks and level 1 holds sheets; other levels activate nothing but
        /// still refocus the tree. Both activation and focus are posted, so they run after the
        /// current event returns.
        /// </summary>
        private void activateNode(TableNode node)
        {
            if (node is null)
            {
                return;
            }
            switch (node.Level)
            {
                case (0):
                    var wbInfo = node.Tag as WorkbookInfo;
                    if (wbInfo != null)
                    {
                        owner.AsyncDispatcher.PostCallback("WorkbookInfo.Activate", bi => activateTable(bi as WorkbookInfo), wbInfo, 20);
                    }
                    break;
                case (1):
                    var si = node.Tag as SheetInfo;
                    if (si != null)
                    {
                        owner.AsyncDispatcher.PostCallback("WorksheetInfo.Activate", s => activateTable(s as SheetInfo), si, 20);
                    }
                    break;
            }
            this.setAsyncFocus(this.tree);
        }

        private void setAsyncFocus(Control control)
        {
            owner.AsyncDispatcher.PostCallback("SetAsyncFocus", param => {
                var ctrl = param as Control;
                ctrl.Focus();
            }, control, 30);
        }

        private void onTreeFocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            if (!raiseFocusedNodeChanged)
            {
                return;
            }
            // Cleared so that selection events raised by the coming activation do not move the
            // tree focus back; activateTable sets it again.
            raiseSelectionChanged = false;
            activateNode(e.Node);
        }
        /// <summary>
        /// When the tab is attached, it subscribes to selection events, then in a later callback
        /// either re-selects the stored lookup range and updates the note, or activates the focused
        /// node when there is no lookup table yet. When the tab is detached, it unsubscribes and
        /// re-selects the stored range.
        /// </summary>
        private void onParentChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                raiseSelectionChanged = true;
                owner.AsyncDispatcher.PostCallback(String.Empty,
                    p => {
                        var ai = ActionProcess.Instance;
                        // The lookup table is read here, so the inner callback uses this value
                        // even if it changes before the callback runs.
                        var lookupTable = ai.LookupTable;
                        ai.SelectionChanged += new Action<MergeTable>(onSelectionChanged);
                        owner.AsyncDispatcher.PostCallback(String.Empty, param => 
                        {
                            if (lookupTable != null)
                            {
                                if (!owner.selectRangeControllerItemLookup.IsEmptyRange())
                                {
                                    owner.selectRangeControllerItemLookup.SelectedRange.Select(false);
                                }
                                showFilterInfo(checkHiddenRows());
                            }
                            else 
                            {
                                activateNode(this.tree.FocusedNode);
                            }
                        }, null, 20);
                        this.owner.buttonNext.Focus();
                    }, null, 100);
            }
            else
            {
                // A new delegate for the same instance and method is equal to the one added
                // earlier, so this removes the subscription.
                ActionProcess.Instance.SelectionChanged -= new Action<MergeTable>(onSelectionChanged);
                if (!owner.selectRangeControllerItemLookup.IsEmptyRange())
                {
                    owner.selectRangeControllerItemLookup.SelectedRange.Select(false);
                }
            }
        }
        /// <summary>
        /// The tree follows the table's sheet unless an activation started from the tree is in
        /// progress. The note and the sheet's selection are updated in either case.
        /// </summary>
        private void onSelectionChanged(MergeTable table)
        {
            if (raiseSelectionChanged)
            {
                selectSheetNode(table.SheetInfo);
            }
            showFilterInfo(checkHiddenRows());
            table.SheetInfo.EnableSelection();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout given at 96 DPI and scaled by AutoScaleMode.Dpi. The note panel starts
        /// hidden, and applyLanguage later replaces the literal captions.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObroVik.AddIns.XLMergeTables.SelectSecondRangeTab));
            this.tree = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnSheets = new ObroVik.AddIns.AdxControls.TableColumn();
            this.labelSelectSecondRange = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.groupBox = new ObroVik.AddIns.AdxControls.Panel();
            this.labelProcessFilteredOnly = new ObroVik.AddIns.AdxControls.Label();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = ((System.Drawing.Image)(AddinImages.mtw_2));
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.StepText = " ";
            // 
            // tree
            // 
            this.tree.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this.tree.AutoHeightMaxValue = 0;
            this.tree.ColumnHeadersVisible = false;
            this.tree.Columns.Add(this.tableColumnSheets);
            this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tree.HighlightedText = null;
            this.tree.Location = new System.Drawing.Point(137, 116);
            this.tree.MultiSelect = false;
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(329, 167);
            this.tree.TabIndex = 15;
            this.tree.UseDefaultStyle = true;
            this.tree.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTreeFocusedNodeChanged);
            // 
            // tableColumnSheets
            // 
            this.tableColumnSheets.AllowHighlightText = true;
            this.tableColumnSheets.AllowSort = false;
            this.tableColumnSheets.Caption = "Select worksheet";
            this.tableColumnSheets.Checked = false;
            this.tableColumnSheets.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnSheets.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Normal;
            this.tableColumnSheets.FieldName = "treeListColumn2";
            this.tableColumnSheets.Fixed = false;
            this.tableColumnSheets.FullSizeButtons = false;
            this.tableColumnSheets.Image = null;
            this.tableColumnSheets.ImageSprite = null;
            this.tableColumnSheets.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnSheets.Items")));
            this.tableColumnSheets.MaxPopupItemsCount = 10;
            this.tableColumnSheets.MinimumWidth = 5;
            this.tableColumnSheets.NullValue = "";
            this.tableColumnSheets.ShowHeaderCheckBox = false;
            this.tableColumnSheets.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnSheets.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnSheets.Visible = true;
            this.tableColumnSheets.Width = 93;
            // 
            // labelSelectSecondRange
            // 
            this.labelSelectSecondRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectSecondRange.AutoSize = true;
            this.labelSelectSecondRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSelectSecondRange.Location = new System.Drawing.Point(137, 88);
            this.labelSelectSecondRange.Name = "labelSelectSecondRange";
            this.labelSelectSecondRange.Size = new System.Drawing.Size(130, 15);
            this.labelSelectSecondRange.TabIndex = 16;
            this.labelSelectSecondRange.Text = "Select your lookup table:";
            // 
            // textBoxSelection
            //
            this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxRange.Location = new System.Drawing.Point(137, 301);
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxSelection";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(329, 24);
            this.textBoxRange.TabIndex = 17;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.groupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox.Controls.Add(this.labelProcessFilteredOnly);
            this.groupBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox.ForeColor = System.Drawing.Color.Gray;
            this.groupBox.Location = new System.Drawing.Point(137, 341);
            this.groupBox.Name = "groupBox";
            this.groupBox.PanelType = ObroVik.AddIns.AdxControls.PanelType.Group;
            this.groupBox.Size = new System.Drawing.Size(329, 65);
            this.groupBox.TabIndex = 23;
            this.groupBox.Visible = false;
            // 
            // labelProcessFilteredOnly
            // 
            this.labelProcessFilteredOnly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelProcessFilteredOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProcessFilteredOnly.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelProcessFilteredOnly.Location = new System.Drawing.Point(0, 0);
            this.labelProcessFilteredOnly.Name = "labelProcessFilteredOnly";
            this.labelProcessFilteredOnly.Padding = new System.Windows.Forms.Padding(6, 18, 6, 0);
            this.labelProcessFilteredOnly.Size = new System.Drawing.Size(329, 65);
            this.labelProcessFilteredOnly.TabIndex = 0;
            this.labelProcessFilteredOnly.Text = "Please note that the add-in will check only the visible rows of the lookup table." +
    "";
            // 
            // SelectSecondRangeTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.textBoxRange);
            this.Controls.Add(this.tree);
            this.Controls.Add(this.labelSelectSecondRange);
            this.Name = "SelectSecondRangeTab";
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.Controls.SetChildIndex(this.labelSelectSecondRange, 0);
            this.Controls.SetChildIndex(this.tree, 0);
            this.Controls.SetChildIndex(this.textBoxRange, 0);
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
