namespace CompareWorksheets
{
    partial class StepWorkbooks
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepWorkbooks));
            this.buttonOpenWorkbook = new ObroVik.AddIns.AdxControls.Button();
            this.tableWorkbooks = new ObroVik.AddIns.AdxControls.Table();
            this.tcWorksheet = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tcRange = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonSelectRange = new ObroVik.AddIns.AdxControls.Button();
            this.buttonExpandRange = new ObroVik.AddIns.AdxControls.Button();
            this.panelSheets = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.buttonSwapSheets = new ObroVik.AddIns.AdxControls.Button();
            this.labelSheet2Text = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet2Name = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet1Name = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet1Text = new ObroVik.AddIns.AdxControls.Label();
            this.panelSheets.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOpenWorkbook
            // 
            this.buttonOpenWorkbook.Badge = -1;
            this.buttonOpenWorkbook.BadgeImage = null;
            this.buttonOpenWorkbook.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonOpenWorkbook.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
            this.buttonOpenWorkbook.DisabledBadgeImage = null;
            this.buttonOpenWorkbook.DisabledImage = null;
            this.buttonOpenWorkbook.DisabledImageSprite = null;
            this.buttonOpenWorkbook.DisableTableStyle = false;
            this.buttonOpenWorkbook.Image = AddinImages.open_workbook_16;
            this.buttonOpenWorkbook.ImageSprite = null;
            this.buttonOpenWorkbook.Location = new System.Drawing.Point(12, 74);
            this.buttonOpenWorkbook.Name = "buttonOpenWorkbook";
            this.buttonOpenWorkbook.Size = new System.Drawing.Size(120, 24);
            this.buttonOpenWorkbook.TabIndex = 0;
            this.buttonOpenWorkbook.Text = "Open Workbook";
            this.buttonOpenWorkbook.UseVisualStyleBackColor = true;
            this.buttonOpenWorkbook.WithArrow = false;
            this.buttonOpenWorkbook.Click += new System.EventHandler(this.buttonOpenWorkbook_Click);
            // 
            // tableWorkbooks
            // 
            this.tableWorkbooks.AutoCheckChildNodes = false;
            this.tableWorkbooks.AutoHeightMaxValue = 0;
            this.tableWorkbooks.CheckNodeOnClick = false;
            this.tableWorkbooks.ColumnHeadersVisible = false;
            this.tableWorkbooks.Columns.Add(this.tcWorksheet);
            this.tableWorkbooks.Columns.Add(this.tcRange);
            this.tableWorkbooks.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
            this.tableWorkbooks.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableWorkbooks.HighlightCheckedNode = false;
            this.tableWorkbooks.HighlightedText = null;
            this.tableWorkbooks.Location = new System.Drawing.Point(6, 108);
            this.tableWorkbooks.MultiSelect = false;
            this.tableWorkbooks.Name = "tableWorkbooks";
            this.tableWorkbooks.ShowButtonsForAllStates = true;
            this.tableWorkbooks.ShowCheckboxes = true;
            this.tableWorkbooks.ShowHeaderCheckBox = false;
            this.tableWorkbooks.ShowRowBorders = false;
            this.tableWorkbooks.ShowTooltips = true;
            this.tableWorkbooks.Size = new System.Drawing.Size(576, 256);
            this.tableWorkbooks.TabIndex = 2;
            this.tableWorkbooks.UseDefaultStyle = true;
            this.tableWorkbooks.NodeExpandedChanged += new ObroVik.AddIns.AdxControls.TableExpandedChangedEventHandler(this.tableWorkbooks_NodeExpandedChanged);
            this.tableWorkbooks.NodeCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.tableWorkbooks_NodeCheckedChanging);
            this.tableWorkbooks.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.tableWorkbooks_NodeCheckedChanged);
            this.tableWorkbooks.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.tableWorkbooks_FocusedNodeChanged);
            this.tableWorkbooks.NodeClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.tableWorkbooks_NodeClick);
            this.tableWorkbooks.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.tableWorkbooks_BeforeDrawNode);
            this.tableWorkbooks.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.tableWorkbooks_ColumnButtonClick);
            this.tableWorkbooks.NeedShowButtonsForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.tableWorkbooks_NeedShowButtonsForNode);
            this.tableWorkbooks.NeedShowCheckBoxForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.tableWorkbooks_NeedShowCheckBoxForNode);
            this.tableWorkbooks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tableWorkbooks_KeyDown);
            // 
            // tcWorksheet
            // 
            this.tcWorksheet.AllowHighlightText = true;
            this.tcWorksheet.AllowSort = false;
            this.tcWorksheet.Caption = "Worksheet";
            this.tcWorksheet.Checked = false;
            this.tcWorksheet.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tcWorksheet.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tcWorksheet.FieldName = "fWorksheet";
            this.tcWorksheet.Fixed = false;
            this.tcWorksheet.FullSizeButtons = false;
            this.tcWorksheet.Image = null;
            this.tcWorksheet.ImageSprite = null;
            this.tcWorksheet.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tcWorksheet.Items")));
            this.tcWorksheet.MaxPopupItemsCount = 10;
            this.tcWorksheet.MinimumWidth = 5;
            this.tcWorksheet.NullValue = "";
            this.tcWorksheet.ShowHeaderCheckBox = false;
            this.tcWorksheet.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcWorksheet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tcWorksheet.Visible = true;
            this.tcWorksheet.Width = 70;
            // 
            // tcRange
            // 
            this.tcRange.AllowHighlightText = true;
            this.tcRange.AllowSort = false;
            this.tcRange.Buttons.Add(this.buttonSelectRange);
            this.tcRange.Buttons.Add(this.buttonExpandRange);
            this.tcRange.Caption = "Range";
            this.tcRange.Checked = false;
            this.tcRange.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tcRange.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tcRange.FieldName = "fRange";
            this.tcRange.Fixed = false;
            this.tcRange.FullSizeButtons = false;
            this.tcRange.Image = null;
            this.tcRange.ImageSprite = null;
            this.tcRange.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tcRange.Items")));
            this.tcRange.MaxPopupItemsCount = 10;
            this.tcRange.MinimumWidth = 5;
            this.tcRange.NullValue = "";
            this.tcRange.ShowHeaderCheckBox = false;
            this.tcRange.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tcRange.Visible = true;
            this.tcRange.Width = 30;
            // 
            // buttonSelectRange
            // 
            this.buttonSelectRange.Badge = -1;
            this.buttonSelectRange.BadgeImage = null;
            this.buttonSelectRange.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSelectRange.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
            this.buttonSelectRange.DisabledBadgeImage = null;
            this.buttonSelectRange.DisabledImage = null;
            this.buttonSelectRange.DisabledImageSprite = null;
            this.buttonSelectRange.DisableTableStyle = false;
            this.buttonSelectRange.Image = null;
            this.buttonSelectRange.ImageSprite = null;
            this.buttonSelectRange.Location = new System.Drawing.Point(0, 0);
            this.buttonSelectRange.Name = "buttonSelectRange";
            this.buttonSelectRange.Size = new System.Drawing.Size(24, 24);
            this.buttonSelectRange.TabIndex = 0;
            this.buttonSelectRange.Text = null;
            this.buttonSelectRange.UseVisualStyleBackColor = true;
            this.buttonSelectRange.WithArrow = false;
            // 
            // buttonExpandRange
            // 
            this.buttonExpandRange.Badge = -1;
            this.buttonExpandRange.BadgeImage = null;
            this.buttonExpandRange.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonExpandRange.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
            this.buttonExpandRange.DisabledBadgeImage = null;
            this.buttonExpandRange.DisabledImage = null;
            this.buttonExpandRange.DisabledImageSprite = null;
            this.buttonExpandRange.DisableTableStyle = false;
            this.buttonExpandRange.Image = null;
            this.buttonExpandRange.ImageSprite = null;
            this.buttonExpandRange.Location = new System.Drawing.Point(0, 0);
            this.buttonExpandRange.Name = "buttonExpandRange";
            this.buttonExpandRange.Size = new System.Drawing.Size(24, 24);
            this.buttonExpandRange.TabIndex = 0;
            this.buttonExpandRange.Text = null;
            this.buttonExpandRange.UseVisualStyleBackColor = true;
            this.buttonExpandRange.WithArrow = false;
            // 
            // panelSheets
            // 
            this.panelSheets.ColumnCount = 4;
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.panelSheets.Controls.Add(this.buttonSwapSheets, 3, 0);
            this.panelSheets.Controls.Add(this.labelSheet2Text, 2, 2);
            this.panelSheets.Controls.Add(this.labelSheet2Name, 1, 2);
            this.panelSheets.Controls.Add(this.labelSheet1Name, 1, 0);
            this.panelSheets.Controls.Add(this.labelSheet1Text, 2, 0);
            this.panelSheets.Location = new System.Drawing.Point(6, 375);
            this.panelSheets.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.panelSheets.Name = "panelSheets";
            this.panelSheets.RowCount = 3;
            this.panelSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.panelSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelSheets.Size = new System.Drawing.Size(576, 62);
            this.panelSheets.TabIndex = 16;
            // 
            // buttonSwapSheets
            // 
            this.buttonSwapSheets.Badge = -1;
            this.buttonSwapSheets.BadgeImage = null;
            this.buttonSwapSheets.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSwapSheets.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
            this.buttonSwapSheets.DisabledBadgeImage = null;
            this.buttonSwapSheets.DisabledImage = AddinImages.cs_swap_disable_16;
            this.buttonSwapSheets.DisabledImageSprite = null;
            this.buttonSwapSheets.DisableTableStyle = false;
            this.buttonSwapSheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSwapSheets.Enabled = false;
            this.buttonSwapSheets.Image = AddinImages.cs_swap_enable_16;
            this.buttonSwapSheets.ImageSprite = null;
            this.buttonSwapSheets.Location = new System.Drawing.Point(544, 14);
            this.buttonSwapSheets.Margin = new System.Windows.Forms.Padding(0, 14, 0, 16);
            this.buttonSwapSheets.Name = "buttonSwapSheets";
            this.panelSheets.SetRowSpan(this.buttonSwapSheets, 3);
            this.buttonSwapSheets.Size = new System.Drawing.Size(32, 32);
            this.buttonSwapSheets.TabIndex = 4;
            this.buttonSwapSheets.Text = null;
            this.buttonSwapSheets.UseVisualStyleBackColor = true;
            this.buttonSwapSheets.Visible = false;
            this.buttonSwapSheets.WithArrow = false;
            this.buttonSwapSheets.Click += new System.EventHandler(this.buttonSwapSheets_Click);
            // 
            // labelSheet2Text
            // 
            this.labelSheet2Text.AutoEllipsis = true;
            this.labelSheet2Text.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSheet2Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSheet2Text.Location = new System.Drawing.Point(51, 32);
            this.labelSheet2Text.Name = "labelSheet2Text";
            this.labelSheet2Text.Size = new System.Drawing.Size(490, 30);
            this.labelSheet2Text.TabIndex = 3;
            this.labelSheet2Text.Text = "?";
            // 
            // labelSheet2Name
            // 
            this.labelSheet2Name.AutoSize = true;
            this.labelSheet2Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSheet2Name.Location = new System.Drawing.Point(12, 32);
            this.labelSheet2Name.Margin = new System.Windows.Forms.Padding(0);
            this.labelSheet2Name.Name = "labelSheet2Name";
            this.labelSheet2Name.Size = new System.Drawing.Size(36, 15);
            this.labelSheet2Name.TabIndex = 2;
            this.labelSheet2Name.Text = "Book2:";
            // 
            // labelSheet1Name
            // 
            this.labelSheet1Name.AutoSize = true;
            this.labelSheet1Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSheet1Name.Location = new System.Drawing.Point(12, 0);
            this.labelSheet1Name.Margin = new System.Windows.Forms.Padding(0);
            this.labelSheet1Name.Name = "labelSheet1Name";
            this.labelSheet1Name.Size = new System.Drawing.Size(36, 15);
            this.labelSheet1Name.TabIndex = 0;
            this.labelSheet1Name.Text = "Book1:";
            // 
            // labelSheet1Text
            // 
            this.labelSheet1Text.AutoEllipsis = true;
            this.labelSheet1Text.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSheet1Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSheet1Text.Location = new System.Drawing.Point(51, 0);
            this.labelSheet1Text.Name = "labelSheet1Text";
            this.labelSheet1Text.Size = new System.Drawing.Size(490, 30);
            this.labelSheet1Text.TabIndex = 1;
            this.labelSheet1Text.Text = "?";
            // 
            // StepWorkbooks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelSheets);
            this.Controls.Add(this.tableWorkbooks);
            this.Controls.Add(this.buttonOpenWorkbook);
            this.Name = "StepWorkbooks";
            this.Controls.SetChildIndex(this.buttonOpenWorkbook, 0);
            this.Controls.SetChildIndex(this.tableWorkbooks, 0);
            this.Controls.SetChildIndex(this.panelSheets, 0);
            this.panelSheets.ResumeLayout(false);
            this.panelSheets.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ObroVik.AddIns.AdxControls.Button buttonOpenWorkbook;
        private ObroVik.AddIns.AdxControls.Table tableWorkbooks;
        private ObroVik.AddIns.AdxControls.TableColumn tcWorksheet;
        private ObroVik.AddIns.AdxControls.TableColumn tcRange;
        private ObroVik.AddIns.AdxControls.Button buttonSelectRange;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelSheets;
        private ObroVik.AddIns.AdxControls.Label labelSheet2Text;
        private ObroVik.AddIns.AdxControls.Label labelSheet2Name;
        private ObroVik.AddIns.AdxControls.Label labelSheet1Name;
        private ObroVik.AddIns.AdxControls.Label labelSheet1Text;
        private ObroVik.AddIns.AdxControls.Button buttonExpandRange;
        private ObroVik.AddIns.AdxControls.Button buttonSwapSheets;
    }
}
