namespace ObroVik.AddIns.MultiMergeTables
{
	partial class UpdateColumnsTab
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateColumnsTab));
			this.buttonAutoSelect = new ObroVik.AddIns.AdxControls.Button();
			this.table = new ObroVik.AddIns.AdxControls.Table();
			this.tableColumnMaster = new ObroVik.AddIns.AdxControls.TableColumn();
			this.tableColumnAction = new ObroVik.AddIns.AdxControls.TableColumn();
			this.tableColumnLookup = new ObroVik.AddIns.AdxControls.TableColumn();
			this.buttonUnselectAll = new ObroVik.AddIns.AdxControls.Button();
			this.labelUpdateCount = new ObroVik.AddIns.AdxControls.Label();
			this.SuspendLayout();
			// 
			// wizardStepControl
			// 
			this.wizardStepControl.CaptionSuperToolTipImage = AddinImages.mtw_single_table_sev_lookup_4;
			this.wizardStepControl.CaptionToolTipVisible = true;
			this.wizardStepControl.StepText = " ";
			this.wizardStepControl.TabIndex = 0;
			// 
			// buttonAutoSelect
			// 
			this.buttonAutoSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonAutoSelect.Badge = -1;
			this.buttonAutoSelect.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
			this.buttonAutoSelect.Enabled = false;
			this.buttonAutoSelect.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonAutoSelect.Image = null;
			this.buttonAutoSelect.Location = new System.Drawing.Point(18, 390);
			this.buttonAutoSelect.Name = "btnAutoSelect";
			this.buttonAutoSelect.Size = new System.Drawing.Size(100, 24);
			this.buttonAutoSelect.TabIndex = 6;
			this.buttonAutoSelect.Text = "Auto Select";
			this.buttonAutoSelect.WithArrow = false;
			this.buttonAutoSelect.Click += new System.EventHandler(this.onButtonAutoSelect_Click);
			// 
			// table
			// 
			this.table.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.table.AutoHeight = true;
			this.table.AutoHeightMaxValue = 240;
			this.table.ColumnHeadersVisible = true;
			this.table.Columns.Add(this.tableColumnMaster);
			this.table.Columns.Add(this.tableColumnAction);
			this.table.Columns.Add(this.tableColumnLookup);
			this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
			this.table.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.table.HighlightedText = null;
			this.table.Location = new System.Drawing.Point(18, 86);
			this.table.MultiSelect = false;
			this.table.Name = "trUpdateColumns";
			this.table.ShowCheckboxes = true;
			this.table.Size = new System.Drawing.Size(568, 26);
			this.table.TabIndex = 5;
			this.table.UseDefaultStyle = true;
			this.table.HeaderCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.onTable_HeaderCheckedChanging);
			this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
			this.table.NodeValueChanging += new ObroVik.AddIns.AdxControls.TableValueChangingEventHandler(this.onTable_NodeValueChanging);
			this.table.NodeValueChanged += new ObroVik.AddIns.AdxControls.TableValueChangedEventHandler(this.onTable_NodeValueChanged);
			// 
			// tableColumnMaster
			// 
			this.tableColumnMaster.AllowHighlightText = true;
			this.tableColumnMaster.AllowSort = false;
			this.tableColumnMaster.Caption = "Main table columns";
			this.tableColumnMaster.Checked = false;
			this.tableColumnMaster.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnMaster.FieldName = "Master columns";
			this.tableColumnMaster.Fixed = false;
			this.tableColumnMaster.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("trColumnMaster.Items")));
			this.tableColumnMaster.MaxPopupItemsCount = 10;
			this.tableColumnMaster.MinimumWidth = 5;
			this.tableColumnMaster.NullValue = "";
			this.tableColumnMaster.ShowHeaderCheckBox = false;
			this.tableColumnMaster.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnMaster.Visible = true;
			this.tableColumnMaster.Width = 129;
			// 
			// tableColumnAction
			// 
			this.tableColumnAction.AllowHighlightText = true;
			this.tableColumnAction.AllowSort = false;
			this.tableColumnAction.Caption = "Action";
			this.tableColumnAction.Checked = false;
			this.tableColumnAction.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Image;
			this.tableColumnAction.FieldName = "Action";
			this.tableColumnAction.Fixed = false;
			this.tableColumnAction.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("trColumnAction.Items")));
			this.tableColumnAction.MaxPopupItemsCount = 10;
			this.tableColumnAction.MinimumWidth = 5;
			this.tableColumnAction.NullValue = "";
			this.tableColumnAction.ShowHeaderCheckBox = false;
			this.tableColumnAction.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnAction.Visible = true;
			this.tableColumnAction.Width = 50;
			// 
			// tableColumnLookup
			// 
			this.tableColumnLookup.AllowHighlightText = true;
			this.tableColumnLookup.AllowSort = false;
			this.tableColumnLookup.Caption = "Lookup table columns";
			this.tableColumnLookup.Checked = false;
			this.tableColumnLookup.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.ComboBox;
			this.tableColumnLookup.FieldName = "Lookup columns";
			this.tableColumnLookup.Fixed = false;
			this.tableColumnLookup.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("trColumnLookup.Items")));
			this.tableColumnLookup.MaxPopupItemsCount = 10;
			this.tableColumnLookup.MinimumWidth = 5;
			this.tableColumnLookup.NullValue = "";
			this.tableColumnLookup.ShowHeaderCheckBox = false;
			this.tableColumnLookup.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnLookup.Visible = true;
			this.tableColumnLookup.Width = 138;
			// 
			// buttonUnselectAll
			// 
			this.buttonUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonUnselectAll.Badge = -1;
			this.buttonUnselectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
			this.buttonUnselectAll.Enabled = false;
			this.buttonUnselectAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonUnselectAll.Image = null;
			this.buttonUnselectAll.Location = new System.Drawing.Point(124, 390);
			this.buttonUnselectAll.Name = "btnUnselectAll";
			this.buttonUnselectAll.Size = new System.Drawing.Size(100, 24);
			this.buttonUnselectAll.TabIndex = 7;
			this.buttonUnselectAll.Text = "Unselect All";
			this.buttonUnselectAll.WithArrow = false;
			this.buttonUnselectAll.Click += new System.EventHandler(this.onButtonUnselectAll_Click);
			// 
			// labelUpdateCount
			// 
			this.labelUpdateCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelUpdateCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelUpdateCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Description;
			this.labelUpdateCount.Location = new System.Drawing.Point(372, 392);
			this.labelUpdateCount.Name = "labelUpdateCount";
			this.labelUpdateCount.Size = new System.Drawing.Size(214, 19);
			this.labelUpdateCount.TabIndex = 8;
			this.labelUpdateCount.Text = "Update:";
			this.labelUpdateCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// UpdateColumnsTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelUpdateCount);
			this.Controls.Add(this.buttonUnselectAll);
			this.Controls.Add(this.table);
			this.Controls.Add(this.buttonAutoSelect);
			this.Name = "UpdateColumnsTab";
			this.Resize += new System.EventHandler(this.on_Resize);
			this.Controls.SetChildIndex(this.wizardStepControl, 0);
			this.Controls.SetChildIndex(this.buttonAutoSelect, 0);
			this.Controls.SetChildIndex(this.table, 0);
			this.Controls.SetChildIndex(this.buttonUnselectAll, 0);
			this.Controls.SetChildIndex(this.labelUpdateCount, 0);
			this.ResumeLayout(false);
		}

		private ObroVik.AddIns.AdxControls.Button buttonAutoSelect;
		private ObroVik.AddIns.AdxControls.Button buttonUnselectAll;
		private ObroVik.AddIns.AdxControls.Table table;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnMaster;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnAction;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnLookup;
		private ObroVik.AddIns.AdxControls.Label labelUpdateCount;
	}
}
