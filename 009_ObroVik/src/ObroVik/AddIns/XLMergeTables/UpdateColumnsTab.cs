/*
 * Shows the main-table columns queued for updating and lets the user pair each one with a
 * lookup-table column, using row checkboxes, a combo box, a header checkbox and two buttons. Rows
 * are built from the shared merge settings' updating items, and each row's Tag holds its item.
 * Every edit path writes the item's lookup through SetLookup and then redraws the row with
 * updateNode. Three boolean flags stop the table's own events from re-entering while code changes
 * checks or values. The first build, the counts and the focus are all posted to the wizard's async
 * dispatcher rather than run inline.
 */
using System;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>
	///  CustomTab class for step 4: Select columns to update
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class UpdateColumnsTab : CustomTab
	{
		/// <summary>
		/// Wizard that supplies the async dispatcher and the Next button focused when the page is
		/// attached.
		/// </summary>
		MtwWizard owner;
		private System.ComponentModel.IContainer components;
		private AdxControls.Button buttonAutoSelect;
		private AdxControls.Button buttonUnselectAll;
		private AdxControls.Table table;
		private AdxControls.TableColumn tableColumnMaster;
		private AdxControls.TableColumn tableColumnAction;
		private AdxControls.TableColumn tableColumnLookup;
		private AdxControls.Label labelUpdateCount;

		public UpdateColumnsTab(MtwWizard wizard):base(wizard)
		{
			owner = wizard;
			InitializeComponent();
			this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Select_columns_to_update;
			ID = 4;
			stepsPainter.LineStep = ID;
			this.SuspendLayout();
			this.table.Nodes.Clear();
			this.table.Visible = false;
			this.labelUpdateCount.Text = String.Empty;
			applyLanguage(); 
			this.ResumeLayout();
			// The table stays hidden and empty until this delayed build runs; the finally block of
			// initTreeList shows it.
			owner.AsyncDispatcher.PostCallback("UpdateColumnsTab.Initialize", (param) => Initialize(), null, 100);
		}

		void applyLanguage()
		{
			this.tableColumnMaster.Caption = ui.trColumnMasterCaption1;
			this.tableColumnLookup.Caption = ui.trColumnLookupCaption1;
			this.tableColumnAction.Caption = ui.trColumnMasterAction;
			this.wizardStepControl.CaptionText = ui.txtSelectColumnsToUpdate;
			this.wizardStepControl.StepText = String.Empty;
			this.buttonAutoSelect.Text = ui.btnAutoSelect;
			this.buttonUnselectAll.Text = ui.btnUnselectAll;
		}

		/// <summary>
		/// Builds once, then subscribes to ParentChanged so the list is rebuilt each time the page
		/// gets a parent.
		/// </summary>
		internal override void Initialize()
		{
			initControls();
			this.ParentChanged += new EventHandler(on_ParentChanged);
		}

		void initControls()
		{
			initTreeList();
			updateState();
		}

		/// <summary>
		/// Rebuilds every row and refreshes each item's PreLookup, the candidate that Auto Select
		/// applies later. The combo offers the "none" entry plus each non-hidden lookup field not
		/// already used by a matching item; with fields A, B and C, where B is matched and C is
		/// hidden, it lists none and A.
		/// </summary>
		void initTreeList()
		{
			MergeSettings mergeSettings = ActionProcess.Instance.MergeSettings;
			try
			{
				this.table.BeginLoadNodes();
				this.table.Nodes.Clear();
				MergeSettingsItems matchingItems = mergeSettings.UpdatingItems;
				// Sorts the list in place by master ID, with a null master counted as 0; for IDs 3
				// and 1 the difference is 2, so ID 1 comes first.
				matchingItems.Sort((item1, item2) => (item1.Master != null ? item1.Master.ID : 0) - (item2.Master != null ? item2.Master.ID : 0));
				matchingItems.ForEach((item) => 
					{ 
						if(item != null && item.Master != null)
						{ 
							item.PreLookup = mergeSettings.GetLookupfield(item.Master.Name); 
						}
						// A row is added even for a null item; updateNode ignores it, so the row
						// stays blank but is still counted by updateState.
						var node = table.Nodes.Add(new object[] { string.Empty }); 
						updateNode(node, item, false);
						node.Tag = item;
					});
				tableColumnLookup.Items.Clear();
				tableColumnLookup.Items.Add(ui.NoneColumnValue);
				var lookupItems = mergeSettings.MatchingItems;
				mergeSettings.LookupFields.ForEach((f) =>
				{
					if(!f.Hidden)
					{
						var item = lookupItems.FirstOrDefault(i => i.Lookup == f);
						if(item == null)
							tableColumnLookup.Items.Add(f);
					}
				});
			}
			finally
			{
				// Runs even if building throws, so loading is always ended and the table made
				// visible.
				this.table.EndLoadNodes();
				resizeTree(this.table);
				this.table.Visible = true;
			}
		}

		/// <summary>
		/// Recomputes PreLookup for existing rows without rebuilding them.
		/// </summary>
		private void updatePreLookupFields()
		{
			var mergeSettings = ActionProcess.Instance.MergeSettings;
			foreach(TableNode node in this.table.Nodes)
			{
				MergeSettingsItem item = node.Tag as MergeSettingsItem;
				if(item != null && item.Master != null)
				{ 
					item.PreLookup = mergeSettings.GetLookupfield(item.Master.Name); 
				}
			}
		}

		/// <summary>
		/// The wizard passes over this step when no columns are queued for updating.
		/// </summary>
		public override bool Skip()
		{
			MergeSettings mergeSettings = ActionProcess.Instance.MergeSettings;
			return mergeSettings.UpdatingItems.Count <= 0;
		}

		/// <summary>
		/// Caps the auto-height so the table's bottom stays a DPI-scaled offset above the parent's
		/// bottom; it needs Parent to be set.
		/// </summary>
		void resizeTree(AdxControls.Table treeList)
		{
			treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top
				- DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, DPI);
		}

		void updateNode(TableNode node, bool showList)
		{
			updateNode(node, node.Tag as MergeSettingsItem, showList);
		}

		/// <summary>
		/// When showList is set and the item has no lookup, unchecks the row and posts opening the
		/// combo editor on the focused node instead of redrawing. Otherwise it writes the check,
		/// views and icon with raiseValueChanged off, so SetValue does not re-enter
		/// onTable_NodeValueChanged. The icon is Update when checked, the faded version when
		/// Matching() holds, and none otherwise.
		/// </summary>
		void updateNode(TableNode node, MergeSettingsItem item, bool showList)
		{
			if(item != null)
			{
				if(item.Lookup == null & showList)
				{
					node.Checked = false;
					owner.AsyncDispatcher.PostCallback("ShowLookupList", (param) => showLookupList(), null, 20);
					return;
				}
				raiseValueChanged = false;
				try
				{
					node.Checked = item.Lookup != null ; 
					node.SetValue(tableColumnMaster, new MasterFieldView(item));
					node.SetValue(tableColumnLookup, new LookupFieldView(item));
					node.SetImageSprite(tableColumnAction, node.Checked ? DPISprites.Update : (item.Matching() ? DPISprites.UpdateWithAlpha : null));
				}
				finally
				{
					raiseValueChanged = true;
				}
			}
		}

		void updateState()
		{
			// Counts are taken later on the dispatcher: selected is the number of rows with a
			// lookup, and autoselected the number whose item is Matching(). With 5 rows, 2 of them
			// holding lookups and 3 matching, both buttons are enabled and the label is formatted
			// with 2 and 5.
			owner.AsyncDispatcher.PostCallback("UpdateInfo", (param) => 
			{
				int selected = 0;
                int autoselected = 0;
                var nodes = table.Nodes;
                foreach (TableNode node in nodes)
                {
                    MergeSettingsItem item = node.Tag as MergeSettingsItem;
                    if (item != null)
                    {
                        selected += item.Lookup == null ? 0 : 1;
                        autoselected += item.Matching() ? 1 : 0;
                    }
                }
                buttonAutoSelect.Enabled = autoselected > 0;
                buttonUnselectAll.Enabled = selected > 0;
                this.labelUpdateCount.Text = String.Format(Templates.Localization.ui.SelectedColumnsFormat, selected, nodes.Count);
			}, 
			null, 50);
		}

		void uncheckAll()
		{
			checkItems(false);
		}

		/// <summary>
		/// With headers in both tables, checking sets the lookup to the column of the same name as
		/// the master column. Without headers, checking changes nothing and only unchecking clears
		/// the lookup.
		/// </summary>
		void checkNode(MergeSettingsItem item, bool isChecked)
		{
			if(Options.Instance.MasterTableHasHeader && Options.Instance.LookupTableHasHeader)
				item.SetLookup(isChecked ? item.Master.Name : null);
			else 
			if(!isChecked)
				item.SetLookup(null);
		}

		/// <summary>
		/// Auto Select applies PreLookup where one exists and leaves other rows as they are;
		/// unselecting clears every lookup. raiseCheckedChanged is off so the Checked writes in
		/// updateNode do not trigger onTable_NodeCheckedChanged. The view scrolls to the first row
		/// that was given a lookup.
		/// </summary>
		void checkItems(bool autoselect)
		{
			try
			{
				raiseCheckedChanged = false;
				TableNode firstMatchedNode = null;
				foreach(TableNode node in table.Nodes)
				{
					MergeSettingsItem item = node.Tag as MergeSettingsItem;
					if(item != null)
					{
						if(autoselect)
						{
							if(item.PreLookup != null)
							{
								item.SetLookup(item.PreLookup.Name);
								if(firstMatchedNode == null)
									firstMatchedNode = node;
							}
						}
						else 
							item.SetLookup(null);
						updateNode(node, item, false);
					}

				}
				if(autoselect && firstMatchedNode != null)
				{
					this.table.ScrollIntoNode(firstMatchedNode);
				}
				updateState();
			}
			finally
			{
				raiseCheckedChanged = true;
			}
		}

		void showLookupList()
		{
			this.table.StartEditor(this.table.FocusedNode);
		}


		void setAsyncFocus(System.Windows.Forms.Control control)
		{
			// If doNotSetFocus is set when the callback runs, it is cleared and this one focus
			// request is dropped.
			owner.AsyncDispatcher.PostCallback("SetAsyncFocus", (param) => 
			{
				if(doNotSetFocus)
				{
					doNotSetFocus = false;
					return;
				}
				(param as System.Windows.Forms.Control).Focus();
			}, 
			control, 150);
		}

		#region Event handlers

		private void on_ParentChanged(object sender, EventArgs e)
		{
			if(this.Parent != null)
			{
				initControls();
				setAsyncFocus(owner.buttonNext);
			}
		}

		private void onButtonAutoSelect_Click(object sender, EventArgs e)
		{
			checkItems(true);
		}

		private void onButtonUnselectAll_Click(object sender, EventArgs e)
		{
			checkItems(false);
		}

		private void on_Resize(object sender, EventArgs e)
		{
			resizeTree(this.table);
		}


		bool raiseHeaderCheckedChanging = true;
		bool raiseCheckedChanged = true;
		/// <summary>
		/// Acts only when the header is being checked. It checks every row, applies checkNode and
		/// notes the first row that got a lookup. If no row did, the first row goes through
		/// updateNode with showList, which unchecks it and opens the editor. Setting e.Cancel keeps
		/// the header itself from taking the new value.
		/// </summary>
		private void onTable_HeaderCheckedChanging(object sender, TableCheckedChangingEventArgs e)
		{ 
			if(!raiseHeaderCheckedChanging)
				return;
    		if(!e.NewValue)
				return;
			raiseHeaderCheckedChanging = false;
			raiseCheckedChanged = false;
				try
				{
					bool allNotChecked = true;
					TableNode selectedNode = null;
					foreach(TableNode node in table.Nodes)
					{
						node.Checked = true;
						MergeSettingsItem item = node.Tag as MergeSettingsItem;
						if(item == null)
							continue;
						if(item.Master != null)
							checkNode(item, node.Checked);
						if(item.Lookup != null)
						{
							allNotChecked = false;
							if(selectedNode == null)
								selectedNode = node;
						}
						updateNode(node, false);
					}
					if(allNotChecked)
						updateNode(this.table.FirstNode, true);
					e.Cancel = true;
					if(selectedNode != null)
					{
						this.table.ScrollIntoNode(selectedNode);
					}
				}
				finally
				{
					updateState();
					raiseHeaderCheckedChanging = true;
					raiseCheckedChanged = true;
				}
		}

		/// <summary>
		/// Redraws with showList equal to the new check state, so checking a row that received no
		/// lookup opens the lookup editor.
		/// </summary>
		private void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
		{ 
			if(!raiseCheckedChanged)
				return;
			MergeSettingsItem item = e.Node.Tag as MergeSettingsItem;
			if(item == null) 
				return;
			checkNode(item, e.Node.Checked);
			updateNode(e.Node, item, e.Node.Checked);
			updateState();
		}

		bool raiseValueChanged = true;
		/// <summary>
		/// Maps the combo's value to a lookup name: null, the placeholder or the "none" entry
		/// clears it, a string is used as is, and a MergeDataColumn gives its Name.
		/// raiseCheckedChanged is off because updateNode rewrites Checked.
		/// </summary>
		private void onTable_NodeValueChanged(object sender, TableValueChangedEventArgs e)
		{ 
			if(!raiseValueChanged)
				return;
			raiseCheckedChanged = false;
			try
			{
				MergeSettingsItem item = e.Node.Tag as MergeSettingsItem;
				if(item == null) 
					return;
				object lookup = e.Node[tableColumnLookup];
				if(lookup == null || lookup.ToString() == ui.SelectColumn || lookup.ToString() == ui.NoneColumnValue)
					item.SetLookup(null);
				else if(lookup == null)
					item.SetLookup(null);
				else if(lookup is string)
					item.SetLookup(lookup.ToString());
				else if(lookup is MergeDataColumn)
					item.SetLookup(((MergeDataColumn)lookup).Name);
				else
					item.SetLookup(null);
				updateNode(e.Node, false);
				updateState();
			}
			finally
			{
				raiseCheckedChanged = true;
			}
		}

		private void Table_AfterEditorHide(object sender, EventArgs e)
		{
			onTable_AfterEditorHide(sender, e);
		}

		private void Table_BeforeEditorShown(object sender, TableEditorEventArgs e)
		{
			onTable_BeforeEditorShown(sender, e);
		}

		private void Table_NodeValueChanging(object sender, TableValueChangingEventArgs e)
		{
			onTable_NodeValueChanging(sender, e);
		}

		#endregion Event handlers

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateColumnsTab));
			this.buttonAutoSelect = new AdxControls.Button();
			this.table = new AdxControls.Table();
			this.tableColumnMaster = new AdxControls.TableColumn();
			this.tableColumnAction = new AdxControls.TableColumn();
			this.tableColumnLookup = new AdxControls.TableColumn();
			this.buttonUnselectAll = new AdxControls.Button();
			this.labelUpdateCount = new AdxControls.Label();
			this.SuspendLayout();
			// 
			// wizardStepControl
			// 
			this.wizardStepControl.CaptionSuperToolTipImage = AddinImages.mtw_4;
			this.wizardStepControl.CaptionToolTipVisible = true;
			this.wizardStepControl.StepText = " ";
			this.wizardStepControl.TabIndex = 0;
			// 
			// buttonAutoSelect
			// 
			this.buttonAutoSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonAutoSelect.Badge = -1;
			this.buttonAutoSelect.ButtonType = AdxControls.ButtonType.Secondary;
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
			this.table.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.table.AutoHeight = true;
			this.table.AutoHeightMaxValue = 240;
			this.table.ColumnHeadersVisible = true;
			this.table.Columns.Add(this.tableColumnMaster);
			this.table.Columns.Add(this.tableColumnAction);
			this.table.Columns.Add(this.tableColumnLookup);
			this.table.EditorBehavior = AdxControls.TableEditorBehavior.Default;
			this.table.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.table.HighlightedText = null;
			this.table.Location = new System.Drawing.Point(18, 86);
			this.table.MultiSelect = false;
			this.table.Name = "trUpdateColumns";
			this.table.ShowCheckboxes = true;
			this.table.Size = new System.Drawing.Size(568, 26);
			this.table.TabIndex = 5;
			this.table.UseDefaultStyle = true;
			this.table.HeaderCheckedChanging += new AdxControls.TableCheckedChangingEventHandler(this.onTable_HeaderCheckedChanging);
			this.table.NodeCheckedChanged += new AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
			this.table.NodeValueChanging += new AdxControls.TableValueChangingEventHandler(this.Table_NodeValueChanging);
			this.table.NodeValueChanged += new AdxControls.TableValueChangedEventHandler(this.onTable_NodeValueChanged);
			this.table.BeforeEditorShown += new AdxControls.TableEditorEventHandler(this.Table_BeforeEditorShown);
			this.table.AfterEditorHide += new System.EventHandler(this.Table_AfterEditorHide);
			// 
			// tableColumnMaster
			// 
			this.tableColumnMaster.AllowHighlightText = true;
			this.tableColumnMaster.AllowSort = false;
			this.tableColumnMaster.Caption = "Main table columns";
			this.tableColumnMaster.Checked = false;
			this.tableColumnMaster.ColumnType = AdxControls.TableColumnType.Text;
			this.tableColumnMaster.FieldName = "Master columns";
			this.tableColumnMaster.Fixed = false;
			this.tableColumnMaster.Items = ((List<object>)(resources.GetObject("trColumnMaster.Items")));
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
			this.tableColumnAction.ColumnType = AdxControls.TableColumnType.Image;
			this.tableColumnAction.FieldName = "Action";
			this.tableColumnAction.Fixed = false;
			this.tableColumnAction.Items = ((List<object>)(resources.GetObject("trColumnAction.Items")));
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
			this.tableColumnLookup.ColumnType = AdxControls.TableColumnType.ComboBox;
			this.tableColumnLookup.FieldName = "Lookup columns";
			this.tableColumnLookup.Fixed = false;
			this.tableColumnLookup.Items = ((List<object>)(resources.GetObject("trColumnLookup.Items")));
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
			this.buttonUnselectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonUnselectAll.Badge = -1;
			this.buttonUnselectAll.ButtonType = AdxControls.ButtonType.Secondary;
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
			this.labelUpdateCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.labelUpdateCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelUpdateCount.LabelType = AdxControls.LabelType.Secondary;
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
	}
}
