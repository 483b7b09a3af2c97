namespace ObroVik.AddIns.TransposeByKeyColumns
{
    partial class TransposedColumnsTab
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransposedColumnsTab));
            this.buttonUnselectAll = new ObroVik.AddIns.AdxControls.Button();
            this.buttonSelectAll = new ObroVik.AddIns.AdxControls.Button();
            this.table = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnNames = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnFirstRowContent = new ObroVik.AddIns.AdxControls.TableColumn();
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelSelectedKeyColumnsCount = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxRemoveDuplicates = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxColumnsNonEmptyValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.SuspendLayout();
            // 
            // buttonUnselectAll
            // 
            this.buttonUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUnselectAll.Badge = -1;
            this.buttonUnselectAll.BadgeImage = null;
            this.buttonUnselectAll.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonUnselectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
            this.buttonUnselectAll.DisabledBadgeImage = null;
            this.buttonUnselectAll.DisabledImage = null;
            this.buttonUnselectAll.DisabledImageSprite = null;
            this.buttonUnselectAll.DisableTableStyle = false;
            this.buttonUnselectAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonUnselectAll.Image = null;
            this.buttonUnselectAll.ImageSprite = null;
            this.buttonUnselectAll.Location = new System.Drawing.Point(124, 348);
            this.buttonUnselectAll.Name = "buttonUnselectAll";
            this.buttonUnselectAll.Size = new System.Drawing.Size(100, 24);
            this.buttonUnselectAll.TabIndex = 11;
            this.buttonUnselectAll.Text = "Unselect All";
            this.buttonUnselectAll.WithArrow = false;
            this.buttonUnselectAll.Click += new System.EventHandler(this.buttonUnselectAll_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSelectAll.Badge = -1;
            this.buttonSelectAll.BadgeImage = null;
            this.buttonSelectAll.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSelectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
            this.buttonSelectAll.DisabledBadgeImage = null;
            this.buttonSelectAll.DisabledImage = null;
            this.buttonSelectAll.DisabledImageSprite = null;
            this.buttonSelectAll.DisableTableStyle = false;
            this.buttonSelectAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonSelectAll.Image = null;
            this.buttonSelectAll.ImageSprite = null;
            this.buttonSelectAll.Location = new System.Drawing.Point(18, 348);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(100, 24);
            this.buttonSelectAll.TabIndex = 10;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.WithArrow = false;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // table
            // 
            this.table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.table.AutoHeight = true;
            this.table.AutoHeightMaxValue = 0;
            this.table.ColumnHeadersVisible = true;
            this.table.Columns.Add(this.tableColumnNames);
            this.table.Columns.Add(this.tableColumnFirstRowContent);
            this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
            this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.table.HighlightedText = null;
            this.table.Location = new System.Drawing.Point(18, 132);
            this.table.MultiSelect = false;
            this.table.Name = "table";
            this.table.ShowCheckboxes = true;
            this.table.Size = new System.Drawing.Size(538, 26);
            this.table.TabIndex = 8;
            this.table.UseDefaultStyle = true;
            this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.ontable_NodeCheckedChanged);
            // 
            // tableColumnNames
            // 
            this.tableColumnNames.AllowHighlightText = true;
            this.tableColumnNames.AllowSort = false;
            this.tableColumnNames.Caption = "Columns";
            this.tableColumnNames.Checked = false;
            this.tableColumnNames.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnNames.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.TextBox;
            this.tableColumnNames.FieldName = "Columns";
            this.tableColumnNames.Fixed = false;
            this.tableColumnNames.FullSizeButtons = false;
            this.tableColumnNames.Image = null;
            this.tableColumnNames.ImageSprite = null;
            this.tableColumnNames.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnNames.Items")));
            this.tableColumnNames.MaxPopupItemsCount = 10;
            this.tableColumnNames.MinimumWidth = 5;
            this.tableColumnNames.NullValue = "";
            this.tableColumnNames.ShowHeaderCheckBox = false;
            this.tableColumnNames.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnNames.Visible = true;
            this.tableColumnNames.Width = 55;
            // 
            // tableColumnFirstRowContent
            // 
            this.tableColumnFirstRowContent.AllowHighlightText = true;
            this.tableColumnFirstRowContent.AllowSort = false;
            this.tableColumnFirstRowContent.Caption = "1st row content";
            this.tableColumnFirstRowContent.Checked = false;
            this.tableColumnFirstRowContent.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnFirstRowContent.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.TextBox;
            this.tableColumnFirstRowContent.FieldName = "1st row content";
            this.tableColumnFirstRowContent.Fixed = false;
            this.tableColumnFirstRowContent.FullSizeButtons = false;
            this.tableColumnFirstRowContent.Image = null;
            this.tableColumnFirstRowContent.ImageSprite = null;
            this.tableColumnFirstRowContent.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnFirstRowContent.Items")));
            this.tableColumnFirstRowContent.MaxPopupItemsCount = 10;
            this.tableColumnFirstRowContent.MinimumWidth = 5;
            this.tableColumnFirstRowContent.NullValue = "";
            this.tableColumnFirstRowContent.ShowHeaderCheckBox = false;
            this.tableColumnFirstRowContent.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnFirstRowContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnFirstRowContent.Visible = true;
            this.tableColumnFirstRowContent.Width = 75;
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = ObroVik.AddIns.XLCombineRows.AddinImages.combine_rows_step_2;
            this.wizardStepControl.CaptionText = "Select columns to transpose";
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.StandardForm;
            this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 9;
            this.wizardStepControl.TabStop = false;
            // 
            // labelSelectedKeyColumnsCount
            // 
            this.labelSelectedKeyColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectedKeyColumnsCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectedKeyColumnsCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.StandardLabel;
            this.labelSelectedKeyColumnsCount.Location = new System.Drawing.Point(335, 352);
            this.labelSelectedKeyColumnsCount.MinimumSize = new System.Drawing.Size(22, 0);
            this.labelSelectedKeyColumnsCount.Name = "labelSelectedKeyColumnsCount";
            this.labelSelectedKeyColumnsCount.Size = new System.Drawing.Size(221, 15);
            this.labelSelectedKeyColumnsCount.TabIndex = 12;
            this.labelSelectedKeyColumnsCount.Text = "Selected columns: 0";
            this.labelSelectedKeyColumnsCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxRemoveDuplicates
            // 
            this.checkBoxRemoveDuplicates.AutoSize = true;
            this.checkBoxRemoveDuplicates.Location = new System.Drawing.Point(18, 90);
            this.checkBoxRemoveDuplicates.Name = "checkBoxRemoveDuplicates";
            this.checkBoxRemoveDuplicates.Size = new System.Drawing.Size(121, 19);
            this.checkBoxRemoveDuplicates.TabIndex = 0;
            this.checkBoxRemoveDuplicates.Text = "Remove duplicates";
            this.checkBoxRemoveDuplicates.UseDefaultStyle = true;
            this.checkBoxRemoveDuplicates.CheckedChanged += new System.EventHandler(this.checkBoxRemoveDuplicates_CheckedChanged);
            // 
            // checkBoxColumnsNonEmptyValues
            // 
            this.checkBoxColumnsNonEmptyValues.AutoSize = true;
            this.checkBoxColumnsNonEmptyValues.Location = new System.Drawing.Point(205, 90);
            this.checkBoxColumnsNonEmptyValues.Name = "checkBoxColumnsNonEmptyValues";
            this.checkBoxColumnsNonEmptyValues.Size = new System.Drawing.Size(106, 19);
            this.checkBoxColumnsNonEmptyValues.TabIndex = 1;
            this.checkBoxColumnsNonEmptyValues.Text = "Skip empty cells";
            this.checkBoxColumnsNonEmptyValues.UseDefaultStyle = true;
            this.checkBoxColumnsNonEmptyValues.CheckedChanged += new System.EventHandler(this.checkBoxColumnsNonEmptyValues_CheckedChanged);
            // 
            // TransposedColumnsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.checkBoxColumnsNonEmptyValues);
            this.Controls.Add(this.checkBoxRemoveDuplicates);
            this.Controls.Add(this.buttonUnselectAll);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.table);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.labelSelectedKeyColumnsCount);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "TransposedColumnsTab";
            this.Resize += new System.EventHandler(this.on_Resize);
            this.ParentChanged += new System.EventHandler(this.on_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
