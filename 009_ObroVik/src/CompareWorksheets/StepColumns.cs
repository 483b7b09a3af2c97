/*
 * Wizard step where the user picks key columns for comparing two sheets. InitializeControls fills
 * a two-column table that pairs the column names of the first and second ranges by position, and
 * it does so only when either range has changed since the last fill. Ticking rows posts an update
 * of the count label. Validate requires at least one ticked row. When the owner's diff mode
 * includes customized keys, it also stores the ticked row indexes as a comma-separated list in
 * both workbook infos.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Controllers;
using System.ComponentModel;



namespace CompareWorksheets
{
    public class StepColumns : StepBase
    {
        private CompareTwoSheets owner;
        private IContainer components;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxLookupHasHeader;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxMasterHasHeader;
        private Table tableKeyColumns;
        private TableColumn tableColumn1;
        private TableColumn tableColumn2;
        private ObroVik.AddIns.AdxControls.Label labelMatchCount;

        public StepColumns() => this.InitializeComponent();

        /// <summary>
        /// Passes the header-line flag and step 3 of 4 to the base painter. ID is set separately to
        /// 4.
        /// </summary>
        public StepColumns(CompareTwoSheets wizard, bool isPreviousStepSkipped)
          : base(true, 3, 4)
        {
            this.owner = wizard;
            this.ID = 4;
            this.InitializeComponent();
            applyLanguage();
            this.initialize();
        }

        private void applyLanguage()
        {
            this.HeaderText = Localization.ui.stepColumnsHeader;
            this.checkBoxMasterHasHeader.Text = Localization.ui.stepColumnsSheet1Header;
            this.checkBoxLookupHasHeader.Text = Localization.ui.stepColumnsSheet2Header;
            this.tableColumn1.Caption = Localization.ui.stepColumnsColumn1;
            this.tableColumn2.Caption = Localization.ui.stepColumnsColumn2;
            // Shows zero counts until UpdateState posts the real ones.
            this.labelMatchCount.Text = labelMatchCount.Text = string.Format(Localization.ui.stepColumnsMatchCountText, 0, 0);
        }

        /// <summary>
        /// Rescales the design-time positions and sizes of the table and count label for the
        /// current DPI through DPIUtils.GetDPISize.
        /// </summary>
        private void initialize()
        {
            this.tableKeyColumns.Width -= 1;
            this.tableKeyColumns.Location = new System.Drawing.Point(DPIUtils.GetDPISize(6, DPI), DPIUtils.GetDPISize(74, DPI));
            this.tableKeyColumns.Size = new System.Drawing.Size(DPIUtils.GetDPISize(576, DPI), DPIUtils.GetDPISize(337, DPI));
            this.labelMatchCount.Location = new System.Drawing.Point(DPIUtils.GetDPISize(364, DPI), DPIUtils.GetDPISize(414, DPI));
            this.labelMatchCount.Size = new System.Drawing.Size(DPIUtils.GetDPISize(214, DPI), DPIUtils.GetDPISize(19, DPI));
        }

        internal override void InitializeControls()
        {
            // The table is rebuilt only after a range change. Because both flags are cleared
            // first, a later visit reuses the existing rows and their ticks.
            if (this.owner.Workbook1Info.RangeChanged || this.owner.Workbook2Info.RangeChanged)
            {
                this.owner.Workbook1Info.RangeChanged = this.owner.Workbook2Info.RangeChanged = false;
                this.tableKeyColumns.BeginLoadNodes();
                try
                {
                    this.owner.Cursor = Cursors.WaitCursor;
                    this.tableKeyColumns.Nodes.Clear();
                    // A null RangeWrapper yields null, and the table is then left empty.
                    List<string> columnNames1 = this.owner.Workbook1Info.RangeWrapper?.GetColumnNames(true, (SelectRangeOptions)null, false);
                    List<string> columnNames2 = this.owner.Workbook2Info.RangeWrapper?.GetColumnNames(true, (SelectRangeOptions)null, false);
                    if (columnNames1 != null && columnNames2 != null)
                    {
                        for (int index = 0; index < columnNames1.Count; ++index)
                        {
                            TableNode node = this.tableKeyColumns.Nodes.Add((object)string.Empty);
                            node.SetValue((object)this.tableColumn1, (object)columnNames1[index]);
                            node.SetValue((object)this.tableColumn2, (object)columnNames2[index]);
                            // The loop stops after the last name of the second list, so the row
                            // count is the shorter of the two lists. For example, with 5 and 3
                            // names it adds rows 0, 1 and 2, then breaks at index 2 because 2 >= 3
                            // - 1.
                            if (index >= columnNames2.Count - 1)
                                break;
                        }
                    }
                }
                finally
                {
                    // This runs even if reading the column names throws, so the cursor and the
                    // table's load state are always restored.
                    this.owner.Cursor = Cursors.Default;
                    this.tableKeyColumns.EndLoadNodes();
                }
            }
            this.UpdateState();
            // Focus moves to the table only when no row is ticked yet.
            if (this.tableKeyColumns.CheckedNodesCount != 0)
                return;
            this.tableKeyColumns.Focus();
        }

        internal override bool Validate()
        {
            // Both index strings are cleared first, so they stay empty unless customized keys are
            // in effect.
            this.owner.Workbook1Info.RangeKeyColumnIndexes = string.Empty;
            this.owner.Workbook2Info.RangeKeyColumnIndexes = string.Empty;
            int num = 0;
            foreach (TableNode node in this.tableKeyColumns.Nodes)
            {
                if (node.Checked)
                    ++num;
            }
            if (num <= 0)
            {
                Messages.ShowInformation((IWin32Window)this, AddinImages.compare_worksheets_all_16_64, Localization.messages.msgNoColumnsSelected, Localization.strings.ProductNameShort, "");
                return false;
            }
            // The masked value is compared with Default to test whether the CustomizedKeys flag is
            // set.
            if ((this.owner.Options.DiffMode & DiffMode.CustomizedKeys) > DiffMode.Default)
            {
                List<int> intList = new List<int>();
                for (int index = 0; index < this.tableKeyColumns.Nodes.Count; ++index)
                {
                    if (this.tableKeyColumns.Nodes[index].Checked)
                        intList.Add(index);
                }
                // Ticked rows 0, 2 and 3 give "0,2,3". The same string goes to both workbooks
                // because row i pairs column i of each range.
                this.owner.Workbook1Info.RangeKeyColumnIndexes = this.owner.Workbook2Info.RangeKeyColumnIndexes = string.Join<int>(",", (IEnumerable<int>)intList);
            }
            return true;
        }

        private void tableKeyColumns_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e) => this.UpdateState();

        private void UpdateState()
        {
            // The update is deferred through the owner's dispatcher with 50 as the delay argument.
            // With no dispatcher, the label is not updated.
            this.owner.AsyncDispatcher?.PostCallback("UpdateState", (AdxHelper.AsyncHandler)(param =>
            {
               int num = 0;
               foreach (TableNode node in this.tableKeyColumns.Nodes)
               {
                   if (node.Checked)
                       ++num;
               }
               // With 2 of 7 rows ticked, the format receives "2" and "7".
               this.labelMatchCount.Text = string.Format(Localization.ui.stepColumnsMatchCountText, (object)num.ToString(), (object)this.tableKeyColumns.Nodes.Count.ToString());
            }), (object)null, 50);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareWorksheets.StepColumns));
            this.checkBoxLookupHasHeader = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxMasterHasHeader = new ObroVik.AddIns.AdxControls.CheckBox();
            this.tableKeyColumns = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumn1 = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumn2 = new ObroVik.AddIns.AdxControls.TableColumn();
            this.labelMatchCount = new ObroVik.AddIns.AdxControls.Label();
            this.SuspendLayout();
            // 
            // checkBoxLookupHasHeader
            // 
            this.checkBoxLookupHasHeader.AutoSize = true;
            this.checkBoxLookupHasHeader.Location = new System.Drawing.Point(169, 74);
            this.checkBoxLookupHasHeader.Name = "checkBoxLookupHasHeader";
            this.checkBoxLookupHasHeader.Size = new System.Drawing.Size(119, 19);
            this.checkBoxLookupHasHeader.TabIndex = 15;
            this.checkBoxLookupHasHeader.Text = "Sheet 2 has header";
            this.checkBoxLookupHasHeader.UseDefaultStyle = true;
            this.checkBoxLookupHasHeader.Visible = false;
            // 
            // checkBoxMasterHasHeader
            // 
            this.checkBoxMasterHasHeader.AutoSize = true;
            this.checkBoxMasterHasHeader.Location = new System.Drawing.Point(11, 74);
            this.checkBoxMasterHasHeader.Name = "checkBoxMasterHasHeader";
            this.checkBoxMasterHasHeader.Size = new System.Drawing.Size(119, 19);
            this.checkBoxMasterHasHeader.TabIndex = 14;
            this.checkBoxMasterHasHeader.Text = "Sheet 1 has header";
            this.checkBoxMasterHasHeader.UseDefaultStyle = true;
            this.checkBoxMasterHasHeader.Visible = false;
            // 
            // tableKeyColumns
            // 
            this.tableKeyColumns.AutoHeightMaxValue = 0;
            this.tableKeyColumns.ColumnHeadersVisible = true;
            this.tableKeyColumns.Columns.Add(this.tableColumn1);
            this.tableKeyColumns.Columns.Add(this.tableColumn2);
            this.tableKeyColumns.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
            this.tableKeyColumns.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tableKeyColumns.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableKeyColumns.HighlightedText = null;
            this.tableKeyColumns.Location = new System.Drawing.Point(6, 74);
            this.tableKeyColumns.MultiSelect = false;
            this.tableKeyColumns.Name = "tableKeyColumns";
            this.tableKeyColumns.ShowCheckboxes = true;
            this.tableKeyColumns.ShowHeaderCheckBox = false;
            this.tableKeyColumns.Size = new System.Drawing.Size(576, 337);
            this.tableKeyColumns.TabIndex = 16;
            this.tableKeyColumns.UseDefaultStyle = true;
            this.tableKeyColumns.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.tableKeyColumns_NodeCheckedChanged);
            // 
            // tableColumn1
            // 
            this.tableColumn1.AllowHighlightText = true;
            this.tableColumn1.AllowSort = false;
            this.tableColumn1.Caption = "Sheet 1 columns";
            this.tableColumn1.Checked = false;
            this.tableColumn1.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumn1.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumn1.FieldName = "tableColumn1";
            this.tableColumn1.Fixed = false;
            this.tableColumn1.FullSizeButtons = false;
            this.tableColumn1.Image = null;
            this.tableColumn1.ImageSprite = null;
            this.tableColumn1.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumn1.Items")));
            this.tableColumn1.MaxPopupItemsCount = 10;
            this.tableColumn1.MinimumWidth = 5;
            this.tableColumn1.NullValue = "";
            this.tableColumn1.ShowHeaderCheckBox = false;
            this.tableColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumn1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumn1.Visible = true;
            this.tableColumn1.Width = 50;
            // 
            // tableColumn2
            // 
            this.tableColumn2.AllowHighlightText = true;
            this.tableColumn2.AllowSort = false;
            this.tableColumn2.Caption = "Sheet 2 columns";
            this.tableColumn2.Checked = false;
            this.tableColumn2.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumn2.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumn2.FieldName = "tableColumn2";
            this.tableColumn2.Fixed = false;
            this.tableColumn2.FullSizeButtons = false;
            this.tableColumn2.Image = null;
            this.tableColumn2.ImageSprite = null;
            this.tableColumn2.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumn2.Items")));
            this.tableColumn2.MaxPopupItemsCount = 10;
            this.tableColumn2.MinimumWidth = 5;
            this.tableColumn2.NullValue = "";
            this.tableColumn2.ShowHeaderCheckBox = false;
            this.tableColumn2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumn2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumn2.Visible = true;
            this.tableColumn2.Width = 50;
            // 
            // labelMatchCount
            // 
            this.labelMatchCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelMatchCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.EditLabel;
            this.labelMatchCount.Location = new System.Drawing.Point(364, 414);
            this.labelMatchCount.Name = "labelMatchCount";
            this.labelMatchCount.Size = new System.Drawing.Size(214, 19);
            this.labelMatchCount.TabIndex = 17;
            this.labelMatchCount.Text = "Matching columns: 0 of 0";
            this.labelMatchCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StepColumns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelMatchCount);
            this.Controls.Add(this.tableKeyColumns);
            this.Controls.Add(this.checkBoxLookupHasHeader);
            this.Controls.Add(this.checkBoxMasterHasHeader);
            this.Name = "StepColumns";
            this.Controls.SetChildIndex(this.checkBoxMasterHasHeader, 0);
            this.Controls.SetChildIndex(this.checkBoxLookupHasHeader, 0);
            this.Controls.SetChildIndex(this.tableKeyColumns, 0);
            this.Controls.SetChildIndex(this.labelMatchCount, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
