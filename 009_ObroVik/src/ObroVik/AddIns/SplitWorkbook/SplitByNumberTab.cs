/*
 * A wizard step that splits the active workbook's visible sheets into groups of N, where N is the
 * spinner value, and shows each group as a planned new workbook in a checkable tree.
 * PrepareActionDataLocal builds the NewBooks plan, and populateTree then turns that plan into book
 * and sheet nodes. The constructor fills the tree once while it_s_Me is set, and later spinner
 * changes rebuild it through a 250 ms deferred timer. The Next button stays enabled only while at
 * least one node is checked; this is recomputed after each rebuild, on StartWorking, and after
 * check changes. ValidateTab stores the chunk size in ActionData, and SaveUserData later copies it
 * into AppOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.AdxControls;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using System.Reflection;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.SplitWorkbook 
{
    [ComVisible(false)]
    public class SplitByNumberTab : CustomTab 
    {
        // Neither the lopp, nor execution of node.Visible=false/true set checkedChanging=true
        // Therefore do not use this property in this case
        private bool it_s_Me;
        /// <summary>
        /// Set around click and keyboard toggles and by NodeCheckedChanging; NodeCheckedChanged
        /// clears it on entry.
        /// </summary>
        private bool checkedChanging;
        /// <summary>
        /// Created only after the first populateTree, so the ValueChanged handler checks it for
        /// null.
        /// </summary>
        private DeferredTimer _numberChanged;
        /// <summary>
        /// Set when Return is pressed down inside the tree, so only that same key press toggles a
        /// node when the key comes back up.
        /// </summary>
        private bool handleNextEnterUp;

        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
        private ObroVik.AddIns.AdxControls.Label label1;
        private ObroVik.AddIns.xlPictureToCells.SpinnerEx spinnerEx1;
        private ObroVik.AddIns.AdxControls.Label label1Part2;
        internal ObroVik.AddIns.AdxControls.Table tree;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnNewWorkbooks;

        public SplitByNumberTab(SwwWizard wizard)
            : base(wizard, WizardTabId.SplitByNumberTab) {

            Id = WizardTabId.SplitByNumberTab;
            InitializeComponent();
            
            tree.InnerView.Name = "SplitByNumberTab";
            // Space is handled in tree_KeyUp instead, so the tree must not also toggle the node on
            // its own.
            tree.CheckNodeOnSpaceKey = false;

            // While this is true, spinnerEx1_ValueChanged ignores the change raised by
            // applyDefaultValues; the tree is filled by the explicit populateTree call below.
            it_s_Me = true;

            this.applyLanguage();
            applyDefaultValues();
            this.populateTree();

            _numberChanged = new DeferredTimer(250, DoHandleNumberChanged);

            it_s_Me = false;
        }

        private void DoHandleNumberChanged()
        {
            populateTree();
        }

        private void applyDefaultValues() {
            spinnerEx1.Value = AppOptions.Instance.ChunkSize;
        }

        internal override void SaveUserData() {
            // Reads the value ValidateTab stored, so the saved option reflects the last chunk size
            // that passed validation.
            AppOptions.Instance.ChunkSize = ActionProcess.Instance.ActionData.ChunkSize;
        }

        internal override bool ValidateTab() {

            AddinManager.Logger.AddMessage("ValidateTab (checkTheChunkSize)");
             // The spinner only allows whole numbers from 1 to 4096, but AppOptions.MaxChunkSize
             // can narrow the accepted upper bound further.
             int ch = (int)spinnerEx1.Value;
            
            // For example, with MaxChunkSize 100 a value of 150 shows the warning and keeps the
            // wizard on this tab.
            if (ch < 1 || ch > AppOptions.Instance.MaxChunkSize) {
                Messages.ShowWarning(wizard.getIcon(), Localization.messages.TabSplitByNumber_ProvideValidChunkSize, Localization.strings.ProductNameShort);
                return false;
            }

            int nod_num = getCheckedNodeCount(this.tree.Nodes);
            // With no checked node this returns false without a message; the disabled Next button
            // is the only feedback.
            wizard.buttonNext.Enabled = nod_num > 0;
            if (!wizard.buttonNext.Enabled)
                return false;


            // The chunk size is stored only after both checks pass.
            ActionProcess.Instance.ActionData.ChunkSize = ch;


            AddinManager.Logger.AddMessage("Validate (base.Validate)");
            return Validate();
        }

        internal override void PrepareActionData()
        {
        }

        private void applyLanguage() {
            this.label1.Text = Localization.ui.TabSplitByNumberLabelText;
            this.label1Part2.Text = Localization.ui.TabSplitByNumberLabelTextPart2;
            this.wizardStepControl.CaptionText = wizard.WizardHeader(Id);
            wizard.Text = wizard.WizardFormCaption(Id);
            tableColumnNewWorkbooks.Caption = Localization.ui.TabSplitByNumberNewWorkbooksColumnCaption;  
        }

        internal override void StartWorking()
        {
            ScrollIntoActiveSheetNode(this.tree);
            int nod_num = getCheckedNodeCount(this.tree.Nodes);
            wizard.buttonNext.Enabled = nod_num > 0;
            spinnerEx1.Focus();
        }

        internal override void BeforeSwitchToNext() { 
            MarkTreeNodes(tree);
        }
               
        /// <summary>
        /// Rebuilds the plan first and then the tree. The tree stays hidden and Excel screen
        /// updating stays off while nodes load, and the finally block restores both even if loading
        /// throws.
        /// </summary>
        private void populateTree()
        {
            PrepareActionDataLocal();
            tree.Visible = false;
            tree.Nodes.Clear();
            try {
                tree.BeginLoadNodes();
                
                AddinManager.Getinstance().ExcelApp.ScreenUpdating = false;

                foreach (NewBookInfo newBook in NewBooks)
                {
                    TableNode bookNode = addBookNode(tree.Nodes, newBook.filename + "." + newBook.@extension, true);
                    // The Tag maps each book node back to its NewBookInfo.
                    bookNode.Tag = newBook;

                    foreach (NewSheetInfo newSheet in newBook.Sheets)
                        addSheetNode(bookNode.Nodes, newSheet, true);  
                }
                
            }
            finally {
                AddinManager.Getinstance().ExcelApp.ScreenUpdating = true;
                tree.EndLoadNodes();
                tree.Visible = true;
                int nod_num = getCheckedNodeCount(tree.Nodes);
                wizard.buttonNext.Enabled = nod_num > 0;
            }
        }

        /// <summary>
        /// Walks the Sheets collection, which is 1-based, and groups visible sheets in order into
        /// bundles of the spinner value. For example, 7 visible sheets with a value of 3 give Book1
        /// and Book2 with 3 sheets each, and Book3 with the single leftover sheet. Hidden sheets
        /// are skipped and do not count toward any bundle.
        /// </summary>
        private void PrepareActionDataLocal() { 
			AddinManager.Logger.AddMessage("SplitByNumberTab.PrepareActionDataLocal start");
            var actionProcess = ActionProcess.Instance;

            var wb = adxExcelUtils.Application.ActiveWorkbook;
            var sheets = wb.Sheets;
            var shBundle = new List<NewSheetInfo>();
            var i = 0;

            NewBooks = new List<NewBookInfo>();

            for (var k = 1; k <= sheets.Count; k++)
            {
                var sh = sheets[k];
                // Visible and Name are read through late binding, so no cast to a specific interop
                // sheet type is needed.
                var xlSheetVisibility = (int)sh.GetType().InvokeMember("Visible", BindingFlags.GetProperty, null, sh, null);
                var sh_name = sh.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, sh, null) as string;
                // Each sheet's COM reference is released right after its two properties are read.
                Marshal.ReleaseComObject(sh);

                if (xlSheetVisibility == -1) // -1 = visible, 0 = hidden, 2 = very hidden
                {
                    var newSheetInfo = new NewSheetInfo(sh_name);
                    shBundle.Add(newSheetInfo);
                }

                // This check runs after every sheet, but the bundle only grows on visible ones. A
                // hidden sheet arriving after a bundle closes cannot create an empty book, because
                // the count is then 0 and the spinner minimum is 1.
                if (shBundle.Count == spinnerEx1.Value)
                {
                    i++;
                    // Book names get consecutive numbers starting from 1.
                    var newBookInfo = new NewBookInfo(Localization.ui.TabSplitByNumberDefaultBookNameConstantPart + i);
                    NewBooks.Add(newBookInfo);
                    newBookInfo.Sheets.AddRange(shBundle);
                    shBundle = new List<NewSheetInfo>();
                }
            }
			AddinManager.Logger.AddMessage("SplitByNumberTab.PrepareActionDataLocal NewBooks.Count=" + NewBooks.Count);

            // The leftover bundle, which is smaller than the chunk size. With no visible sheets at
            // all, NewBooks stays empty and Next remains disabled.
            if (shBundle.Count > 0)
            {
                i++;
                var newBookInfo = new NewBookInfo(Localization.ui.TabSplitByNumberDefaultBookNameConstantPart + i);
                NewBooks.Add(newBookInfo);
                newBookInfo.Sheets.AddRange(shBundle);
				AddinManager.Logger.AddMessage("SplitByNumberTab.PrepareActionDataLocal NewBooks.Count=" + NewBooks.Count);
            }

            // The collection and workbook references are released after the loop, since every
            // sheet has already been read.
            Marshal.ReleaseComObject(sheets);
            Marshal.ReleaseComObject(wb);
        }

        private void spinnerEx1_ValueChanged(object sender, EventArgs e)
        {
            if (it_s_Me)
                return;

            // The rebuild runs through the 250 ms timer instead of once for every spin step.
            if (_numberChanged != null)
                _numberChanged.DoAction(null);
        }

        private void tree_NodeClick(object sender, TableNodeClickEventArgs e) {
            AddinManager.Logger.AddMessage("SplitByFilterTab. tree_NodeClick. " + e.Node.GetText(tableColumnNewWorkbooks) + " " + DateTime.Now.ToLongTimeString());

            // if user clicks in the tree, within the node, not on it's icons
            checkedChanging = true;
            // Activate sheet last/current node
            ActivateSheet(tree, e.Node);

            // change check state, if it's not single selected present yet
            UpdateCheckedState(tree, e.Node, null);
            checkedChanging = false;
        }

        private void tree_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e) {
            checkedChanging = true;
        }

        private void tree_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e) {
            checkedChanging = false;
            if (checkedChanging) {
                return;
            }

            // if node is checked it's also selected
            TableNode last_node = e.Node;
            ActivateSheet(tree, last_node);

            // Schedule update of the Next button state
            wizard.PostCallback(delegate(object param) 
            {
                AddinManager.Logger.AddMessage("SelectSheetsTab. tree_NodeCheckedChanged. " + e.Node.GetText(tableColumnNewWorkbooks));

                int num = getCheckedNodeCount(tree.Nodes);
                wizard.buttonNext.Enabled = num > 0;  

            }, e.Node, 30);
        }

        private void tree_KeyDown(object sender, KeyEventArgs e) { 
            TableNode last_node = tree.FocusedNode;

            if(last_node != null) {
                if (e.KeyCode == Keys.F4 && e.Modifiers == Keys.None ) {
                    // F4 without modifiers is ignored
                } else if (e.KeyCode == Keys.Left) {
                    // On a child node Left collapses the parent book; on a top-level node it
                    // collapses that node.
                    if(last_node.ParentNode != null)
                        last_node.ParentNode.Expanded = false;
                    else
                        last_node.Expanded = false;
                } else if (e.KeyCode == Keys.Right) {
                    last_node.Expanded = true;
                } else if (e.KeyCode == Keys.Return) {
                    // Fix #2502. By some reason KeyUp occurs unpredictably,
                    // sometimed pushing enter while in treeView does not lead
                    // to KeyUp
                    handleNextEnterUp = true;
                    // Marks the key as handled so the control's default Return processing does not
                    // also run.
                    e.Handled = true;
                }
            }
        }
        private void tree_KeyUp(object sender, KeyEventArgs e) { 
            // Space always toggles a node, but Return toggles one only if its KeyDown was seen by
            // the tree.
            if ((e.KeyCode == Keys.Return && handleNextEnterUp) ||
                    e.KeyCode == Keys.Space) {
                TableNode last_node = tree.FocusedNode;

                // The flag is cleared first, so a single Return press toggles a node at most once.
                handleNextEnterUp = false;
                // if user clicks in the tree, within the node, not on it's icons
                checkedChanging = true;
                // Activate sheet last/current node
                ActivateSheet(tree, last_node);

                // change check state, if it's not single selected present yet
                UpdateCheckedState(tree, last_node, null);
                checkedChanging = false;
            }
        }

        private void tree_BeforeDrawNode(object sender, TableDrawNodeEventArgs e) {
            if (e.Node.Level == 0) {
                // Level-0 nodes are the book nodes and are drawn in green (33, 118, 71); sheet
                // nodes keep the default color.
                e.Style.ChangeForeColor(System.Drawing.Color.FromArgb(33, 118, 71));
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Captions and texts hold resource-key placeholders that applyLanguage
        /// replaces; the spinner allows whole numbers from 1 to 4096.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitByNumberTab));
            this.tree = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnNewWorkbooks = new ObroVik.AddIns.AdxControls.TableColumn();
            this.label1 = new ObroVik.AddIns.AdxControls.Label();
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.label1Part2 = new ObroVik.AddIns.AdxControls.Label();
            this.spinnerEx1 = new ObroVik.AddIns.xlPictureToCells.SpinnerEx();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tree.AutoHeightMaxValue = 0;
            this.tree.CheckNodeOnClick = false;
            this.tree.ColumnHeadersVisible = true;
            this.tree.Columns.Add(this.tableColumnNewWorkbooks);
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
            this.tree.Size = new System.Drawing.Size(427, 224);
            this.tree.TabIndex = 10;
            this.tree.UseDefaultStyle = true;
            this.tree.NodeCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.tree_NodeCheckedChanging);
            this.tree.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.tree_NodeCheckedChanged);
            this.tree.NodeClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.tree_NodeClick);
            this.tree.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.tree_BeforeDrawNode);
            this.tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tree_KeyDown);
            this.tree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tree_KeyUp);
            // 
            // tableColumnNewWorkbooks
            // 
            this.tableColumnNewWorkbooks.AllowHighlightText = true;
            this.tableColumnNewWorkbooks.AllowSort = false;
            this.tableColumnNewWorkbooks.Caption = "TabSplitByNumberNewWorkbooksColumnCaption";
            this.tableColumnNewWorkbooks.Checked = false;
            this.tableColumnNewWorkbooks.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnNewWorkbooks.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnNewWorkbooks.FieldName = "fSheetsName";
            this.tableColumnNewWorkbooks.Fixed = false;
            this.tableColumnNewWorkbooks.FullSizeButtons = false;
            this.tableColumnNewWorkbooks.Image = null;
            this.tableColumnNewWorkbooks.ImageSprite = null;
            this.tableColumnNewWorkbooks.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnNewWorkbooks.Items")));
            this.tableColumnNewWorkbooks.MaxPopupItemsCount = 10;
            this.tableColumnNewWorkbooks.MinimumWidth = 5;
            this.tableColumnNewWorkbooks.NullValue = "";
            this.tableColumnNewWorkbooks.ShowHeaderCheckBox = false;
            this.tableColumnNewWorkbooks.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnNewWorkbooks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnNewWorkbooks.Visible = true;
            this.tableColumnNewWorkbooks.Width = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.label1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
            this.label1.Location = new System.Drawing.Point(89, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "TabSplitByNumberLabelText";
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipText = "";
            this.wizardStepControl.CaptionText = "TabSplitByNumberCaption";
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
            this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 0;
            this.wizardStepControl.TabStop = false;
            // 
            // label1Part2
            // 
            this.label1Part2.AutoSize = true;
            this.label1Part2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.label1Part2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
            this.label1Part2.Location = new System.Drawing.Point(226, 94);
            this.label1Part2.Name = "label1Part2";
            this.label1Part2.Size = new System.Drawing.Size(174, 15);
            this.label1Part2.TabIndex = 9;
            this.label1Part2.Text = "TabSplitByNumberLabelTextPart2";
            // 
            // spinnerEx1
            // 
            this.spinnerEx1.AllowDecimalValues = false;
            this.spinnerEx1.DecimalPlaces = 0;
            this.spinnerEx1.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinnerEx1.IsValid = true;
            this.spinnerEx1.Location = new System.Drawing.Point(166, 90);
            this.spinnerEx1.Maximum = new decimal(new int[] { 4096, 0, 0, 0 });
            this.spinnerEx1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinnerEx1.Name = "spinnerEx1";
            this.spinnerEx1.SelectAllOnFocus = false;
            this.spinnerEx1.Size = new System.Drawing.Size(54, 24);
            this.spinnerEx1.TabIndex = 8;
            this.spinnerEx1.Text = "1";
            this.spinnerEx1.ThousandsSeparator = false;
            this.spinnerEx1.UseDefaultStyle = true;
            this.spinnerEx1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinnerEx1.ValueChanged += new System.EventHandler(this.spinnerEx1_ValueChanged);
            // 
            // SplitByNumberTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tree);
            this.Controls.Add(this.spinnerEx1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.label1Part2);
            this.Name = "SplitByNumberTab";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
