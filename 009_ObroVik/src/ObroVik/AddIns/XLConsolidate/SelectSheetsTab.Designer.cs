namespace ObroVik.AddIns.XLConsolidate
{
  partial class SelectSheetsTab
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSheetsTab));
      this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
      this.tree = new ObroVik.AddIns.AdxControls.Table();
      this.tableColumnSheetsName = new ObroVik.AddIns.AdxControls.TableColumn();
      this.tableColumnSheetsRange = new ObroVik.AddIns.AdxControls.TableColumn();
      this.buttonSelectRange = new ObroVik.AddIns.AdxControls.Button();
      this.buttonAutoExpand = new ObroVik.AddIns.AdxControls.Button();
      this.buttonRemoveFile = new ObroVik.AddIns.AdxControls.Button();
      this.buttonAddFile = new ObroVik.AddIns.AdxControls.Button();
      this.addFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.lableTabDescription = new ObroVik.AddIns.AdxControls.Label();
      this.buttonExpandAll = new ObroVik.AddIns.AdxControls.Button();
      this.panelBottom = new ObroVik.AddIns.AdxControls.Panel();
      this.checkBoxSelectColumn = new ObroVik.AddIns.AdxControls.CheckBox();
      this.panelSecond = new ObroVik.AddIns.AdxControls.Panel();
      this.cbUseTheSameRange = new ObroVik.AddIns.AdxControls.CheckBox();
      this.cbUseTheSameSheets = new ObroVik.AddIns.AdxControls.CheckBox();
      this.infoTipUseTheSameSheet = new ObroVik.AddIns.AdxControls.InfoTip();
      this.panelBottom.SuspendLayout();
      this.panelSecond.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizardStepControl
      // 
      this.wizardStepControl.CaptionSuperToolTipImage = ((System.Drawing.Image)(AddinImages.Combine_Worksheets_Step_1));
      this.wizardStepControl.CaptionText = "Select worksheets for consolidation";
      this.wizardStepControl.CaptionToolTipVisible = true;
      this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
      this.wizardStepControl.Name = "wizardStepControl";
      this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Blank;
      this.wizardStepControl.Size = new System.Drawing.Size(570, 28);
      this.wizardStepControl.StepText = "";
      this.wizardStepControl.TabIndex = 0;
      this.wizardStepControl.TabStop = false;
      // 
      // tree
      // 
      this.tree.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
      this.tree.AutoHeightMaxValue = 0;
      this.tree.CheckNodeOnClick = false;
      this.tree.ColumnHeadersVisible = true;
      this.tree.Columns.Add(this.tableColumnSheetsName);
      this.tree.Columns.Add(this.tableColumnSheetsRange);
      this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
      this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
      this.tree.HighlightCheckedNode = false;
      this.tree.HighlightedText = null;
      this.tree.Location = new System.Drawing.Point(18, 116);
      this.tree.MultiSelect = false;
      this.tree.Name = "tree";
      this.tree.ShowCheckboxes = true;
      this.tree.ShowTooltips = true;
      this.tree.Size = new System.Drawing.Size(570, 202);
      this.tree.TabIndex = 3;
      this.tree.UseDefaultStyle = true;
      this.tree.HeaderCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.onTree_HeaderCheckedChanging);
      this.tree.HeaderCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTree_HeaderCheckedChanged);
      this.tree.NodeExpandedChanged += new ObroVik.AddIns.AdxControls.TableExpandedChangedEventHandler(this.onTree_NodeExpandedChanged);
      this.tree.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTree_NodeCheckedChanged);
      this.tree.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTree_FocusedNodeChanged);
      this.tree.NodeClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.onTree_NodeClick);
      this.tree.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.onTree_ColumnButtonClick);
      this.tree.NeedShowButtonsForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.onTree_NeedShowButtonsForNode);
      this.tree.NodeCheckClick += new System.Windows.Forms.MouseEventHandler(this.onTree_NodeCheckClick);
      this.tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onTree_KeyDown);
      this.tree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.onTree_KeyUp);
      // 
      // tableColumnSheetsName
      // 
      this.tableColumnSheetsName.AllowHighlightText = true;
      this.tableColumnSheetsName.AllowSort = false;
      this.tableColumnSheetsName.Caption = "Worksheet";
      this.tableColumnSheetsName.Checked = false;
      this.tableColumnSheetsName.CheckState = System.Windows.Forms.CheckState.Unchecked;
      this.tableColumnSheetsName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Static;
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
      this.tableColumnSheetsName.Width = 316;
      // 
      // tableColumnSheetsRange
      // 
      this.tableColumnSheetsRange.AllowHighlightText = true;
      this.tableColumnSheetsRange.AllowSort = false;
      this.tableColumnSheetsRange.Buttons.Add(this.buttonSelectRange);
      this.tableColumnSheetsRange.Buttons.Add(this.buttonAutoExpand);
      this.tableColumnSheetsRange.Caption = "Range";
      this.tableColumnSheetsRange.Checked = false;
      this.tableColumnSheetsRange.CheckState = System.Windows.Forms.CheckState.Unchecked;
      this.tableColumnSheetsRange.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Static;
      this.tableColumnSheetsRange.FieldName = "Range";
      this.tableColumnSheetsRange.Fixed = false;
      this.tableColumnSheetsRange.FullSizeButtons = false;
      this.tableColumnSheetsRange.Image = null;
      this.tableColumnSheetsRange.ImageSprite = null;
      this.tableColumnSheetsRange.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnSheetsRange.Items")));
      this.tableColumnSheetsRange.MaxPopupItemsCount = 10;
      this.tableColumnSheetsRange.MinimumWidth = 160;
      this.tableColumnSheetsRange.NullValue = "";
      this.tableColumnSheetsRange.ShowHeaderCheckBox = false;
      this.tableColumnSheetsRange.SortOrder = System.Windows.Forms.SortOrder.None;
      this.tableColumnSheetsRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.tableColumnSheetsRange.Visible = true;
      this.tableColumnSheetsRange.Width = 160;
      // 
      // buttonSelectRange
      // 
      this.buttonSelectRange.Badge = -1;
      this.buttonSelectRange.BadgeImage = null;
      this.buttonSelectRange.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonSelectRange.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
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
      // buttonAutoExpand
      // 
      this.buttonAutoExpand.Badge = -1;
      this.buttonAutoExpand.BadgeImage = null;
      this.buttonAutoExpand.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonAutoExpand.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
      this.buttonAutoExpand.DisabledBadgeImage = null;
      this.buttonAutoExpand.DisabledImage = null;
      this.buttonAutoExpand.DisabledImageSprite = null;
      this.buttonAutoExpand.DisableTableStyle = false;
      this.buttonAutoExpand.Image = null;
      this.buttonAutoExpand.ImageSprite = null;
      this.buttonAutoExpand.Location = new System.Drawing.Point(0, 0);
      this.buttonAutoExpand.Name = "buttonAutoExpand";
      this.buttonAutoExpand.Size = new System.Drawing.Size(24, 24);
      this.buttonAutoExpand.TabIndex = 0;
      this.buttonAutoExpand.Text = null;
      this.buttonAutoExpand.UseVisualStyleBackColor = true;
      this.buttonAutoExpand.WithArrow = false;
      // 
      // buttonRemoveFile
      // 
      this.buttonRemoveFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonRemoveFile.Badge = -1;
      this.buttonRemoveFile.BadgeImage = null;
      this.buttonRemoveFile.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonRemoveFile.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
      this.buttonRemoveFile.DisabledBadgeImage = null;
      this.buttonRemoveFile.DisabledImage = null;
      this.buttonRemoveFile.DisabledImageSprite = null;
      this.buttonRemoveFile.DisableTableStyle = false;
      this.buttonRemoveFile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonRemoveFile.Image = null;
      this.buttonRemoveFile.ImageSprite = null;
      this.buttonRemoveFile.Location = new System.Drawing.Point(126, 359);
      this.buttonRemoveFile.Name = "buttonRemoveFile";
      this.buttonRemoveFile.Size = new System.Drawing.Size(84, 24);
      this.buttonRemoveFile.TabIndex = 5;
      this.buttonRemoveFile.Text = "Exclude";
      this.buttonRemoveFile.WithArrow = false;
      this.buttonRemoveFile.Click += new System.EventHandler(this.onButtonRemove_Click);
      // 
      // buttonAddFile
      // 
      this.buttonAddFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonAddFile.Badge = -1;
      this.buttonAddFile.BadgeImage = null;
      this.buttonAddFile.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonAddFile.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
      this.buttonAddFile.DisabledBadgeImage = null;
      this.buttonAddFile.DisabledImage = null;
      this.buttonAddFile.DisabledImageSprite = null;
      this.buttonAddFile.DisableTableStyle = false;
      this.buttonAddFile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonAddFile.Image = null;
      this.buttonAddFile.ImageSprite = null;
      this.buttonAddFile.Location = new System.Drawing.Point(216, 359);
      this.buttonAddFile.Name = "buttonAddFile";
      this.buttonAddFile.Size = new System.Drawing.Size(96, 24);
      this.buttonAddFile.TabIndex = 6;
      this.buttonAddFile.Text = "Add &files...";
      this.buttonAddFile.WithArrow = false;
      this.buttonAddFile.Click += new System.EventHandler(this.onButtonAddFile_Click);
      // 
      // addFileDialog
      // 
      this.addFileDialog.AutoUpgradeEnabled = false;
      this.addFileDialog.Filter = "Excel files|*.xlsx;*.xlsm;*.xlsb;*.xls;*.csv|Excel 2007-2016 Workbook (*.xlsx;*.x" +
    "lsm;*.xlsb)|*.xlsx;*.xlsm;*.xlsb|Excel 97-2003 Workbook (*.xls)|*.xls";
      this.addFileDialog.Multiselect = true;
      this.addFileDialog.Title = "Select files";
      // 
      // lableTabDescription
      // 
      this.lableTabDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lableTabDescription.AutoSize = true;
      this.lableTabDescription.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.lableTabDescription.LabelType = ObroVik.AddIns.AdxControls.LabelType.HelpText;
      this.lableTabDescription.Location = new System.Drawing.Point(18, 327);
      this.lableTabDescription.Name = "lableTabDescription";
      this.lableTabDescription.Size = new System.Drawing.Size(499, 15);
      this.lableTabDescription.TabIndex = 1;
      this.lableTabDescription.Text = "The add-in will process only visible rows if your tables contain filtered, groupe" +
          "d, or hidden data";
      // 
      // buttonExpandAll
      // 
      this.buttonExpandAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonExpandAll.Badge = -1;
      this.buttonExpandAll.BadgeImage = null;
      this.buttonExpandAll.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonExpandAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
      this.buttonExpandAll.DisabledBadgeImage = null;
      this.buttonExpandAll.DisabledImage = null;
      this.buttonExpandAll.DisabledImageSprite = null;
      this.buttonExpandAll.DisableTableStyle = false;
      this.buttonExpandAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonExpandAll.Image = null;
      this.buttonExpandAll.ImageSprite = null;
      this.buttonExpandAll.Location = new System.Drawing.Point(18, 359);
      this.buttonExpandAll.Name = "buttonExpandAll";
      this.buttonExpandAll.Size = new System.Drawing.Size(96, 24);
      this.buttonExpandAll.TabIndex = 4;
      this.buttonExpandAll.Text = "Expand all";
      this.buttonExpandAll.WithArrow = false;
      this.buttonExpandAll.Click += new System.EventHandler(this.onButtonExpandAll_Click);
      // 
      // panelBottom
      // 
      this.panelBottom.Controls.Add(this.checkBoxSelectColumn);
      this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelBottom.Location = new System.Drawing.Point(0, 399);
      this.panelBottom.Name = "panelBottom";
      this.panelBottom.PanelType = ObroVik.AddIns.AdxControls.PanelType.Blank;
      this.panelBottom.Size = new System.Drawing.Size(606, 36);
      this.panelBottom.TabIndex = 1;
      // 
      // checkBoxSelectColumn
      // 
      this.checkBoxSelectColumn.AutoSize = true;
      this.checkBoxSelectColumn.Location = new System.Drawing.Point(18, 2);
      this.checkBoxSelectColumn.Name = "checkBoxSelectColumn";
      this.checkBoxSelectColumn.Size = new System.Drawing.Size(189, 19);
      this.checkBoxSelectColumn.TabIndex = 0;
      this.checkBoxSelectColumn.Text = "Select columns on the next step";
      this.checkBoxSelectColumn.UseDefaultStyle = true;
      this.checkBoxSelectColumn.CheckedChanged += new System.EventHandler(this.onCheckBoxSelectColumn_CheckedChanged);
      // 
      // panelSecond
      // 
      this.panelSecond.Controls.Add(this.buttonExpandAll);
      this.panelSecond.Controls.Add(this.buttonRemoveFile);
      this.panelSecond.Controls.Add(this.buttonAddFile);
      this.panelSecond.Controls.Add(this.tree);
      this.panelSecond.Controls.Add(this.cbUseTheSameRange);
      this.panelSecond.Controls.Add(this.cbUseTheSameSheets);
      this.panelSecond.Controls.Add(this.infoTipUseTheSameSheet);
      this.panelSecond.Controls.Add(this.wizardStepControl);
      this.panelSecond.Controls.Add(this.lableTabDescription);
      this.panelSecond.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelSecond.Location = new System.Drawing.Point(0, 0);
      this.panelSecond.Name = "panelSecond";
      this.panelSecond.PanelType = ObroVik.AddIns.AdxControls.PanelType.Blank;
      this.panelSecond.Size = new System.Drawing.Size(606, 399);
      this.panelSecond.TabIndex = 0;
      this.panelSecond.Paint += new System.Windows.Forms.PaintEventHandler(this.onPanelSecond_Paint);
      // 
      // cbUseTheSameRange
      // 
      this.cbUseTheSameRange.AutoSize = true;
      this.cbUseTheSameRange.Location = new System.Drawing.Point(18, 78);
      this.cbUseTheSameRange.Name = "cbUseTheSameRange";
      this.cbUseTheSameRange.Size = new System.Drawing.Size(238, 19);
      this.cbUseTheSameRange.TabIndex = 4;
      this.cbUseTheSameRange.Text = "Use the same range on all selected sheets";
      this.cbUseTheSameRange.UseDefaultStyle = true;
      this.cbUseTheSameRange.CheckedChanged += new System.EventHandler(this.onCheckboxUseTheSameRange_CheckedChanged);
      // 
      // cbUseTheSameSheets
      // 
      this.cbUseTheSameSheets.AutoSize = true;
      this.cbUseTheSameSheets.Location = new System.Drawing.Point(279, 78);
      this.cbUseTheSameSheets.Name = "cbUseTheSameSheets";
      this.cbUseTheSameSheets.Size = new System.Drawing.Size(265, 19);
      this.cbUseTheSameSheets.TabIndex = 3;
      this.cbUseTheSameSheets.Text = "Select sheets with the same name in all workbooks";
      this.cbUseTheSameSheets.UseDefaultStyle = true;
      this.cbUseTheSameSheets.CheckedChanged += new System.EventHandler(this.onCheckboxUseTheSameSheets_CheckedChanged);
      // 
      // infoTipUseTheSameSheet
      // 
      this.infoTipUseTheSameSheet.AutoSize = true;
      this.infoTipUseTheSameSheet.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Information;
      this.infoTipUseTheSameSheet.Location = new System.Drawing.Point(550, 80);
      this.infoTipUseTheSameSheet.Name = "infoTipUseTheSameSheet";
      this.infoTipUseTheSameSheet.ShowTopLeft = false;
      this.infoTipUseTheSameSheet.Size = new System.Drawing.Size(16, 16);
      this.infoTipUseTheSameSheet.TabIndex = 56;
      this.infoTipUseTheSameSheet.TabStop = false;
      // 
      // tabSelectSheets
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.panelSecond);
      this.Controls.Add(this.panelBottom);
      this.Name = "SelectSheetsTab";
      this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
      this.Resize += new System.EventHandler(this.onResize);
      this.panelBottom.ResumeLayout(false);
      this.panelBottom.PerformLayout();
      this.panelSecond.ResumeLayout(false);
      this.panelSecond.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    internal ObroVik.AddIns.AdxControls.Table tree;
    private ObroVik.AddIns.AdxControls.TableColumn tableColumnSheetsName;
    private ObroVik.AddIns.AdxControls.TableColumn tableColumnSheetsRange;
    private ObroVik.AddIns.AdxControls.Button buttonRemoveFile;
    private ObroVik.AddIns.AdxControls.Button buttonAddFile;
    private System.Windows.Forms.OpenFileDialog addFileDialog;
    private ObroVik.AddIns.AdxControls.Label lableTabDescription;
    internal ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
    private ObroVik.AddIns.AdxControls.Button buttonExpandAll;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxSelectColumn;
    private ObroVik.AddIns.AdxControls.Panel panelBottom;
    private ObroVik.AddIns.AdxControls.Panel panelSecond;
    private ObroVik.AddIns.AdxControls.Button buttonSelectRange;
    private ObroVik.AddIns.AdxControls.Button buttonAutoExpand;
    private ObroVik.AddIns.AdxControls.CheckBox cbUseTheSameSheets;
    private ObroVik.AddIns.AdxControls.CheckBox cbUseTheSameRange;
    private ObroVik.AddIns.AdxControls.InfoTip infoTipUseTheSameSheet;
  }
}
