/*
 * A wizard step that lists each updating item from the merge settings as a table row and lets the
 * user pair a main-table column with a lookup column, either through the row checkbox or the combo
 * cell. Each row's MergeSettingsItem sits in node.Tag. Handlers write the user's choice back to
 * that item through SetLookup, then call updateNode to redraw the row from the item and
 * updateState to refresh the buttons and counter. Three raise flags mute table events while the
 * code itself sets checks or cell values. Validate copies the finished pairs into the scenario's
 * UpdatedColumns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables
{
	[ComVisible(false)]
	public partial class UpdateColumnsTab: CustomTab
	{
        /// <summary>
        /// Cleared while updateNode writes cells, so onTable_NodeValueChanged ignores values set by
        /// code.
        /// </summary>
        private bool raiseValueChanged = true;
        /// <summary>
        /// Cleared while code sets node.Checked in bulk or from a value edit, so
        /// onTable_NodeCheckedChanged does not run checkNode again for those rows.
        /// </summary>
        private bool raiseCheckedChanged = true;
        /// <summary>
        /// Keeps the header handler from re-entering itself while it checks every node.
        /// </summary>
        private bool raiseHeaderCheckedChanging = true;

        public UpdateColumnsTab(MtwWizard wizard): base(wizard, WizardTabId.UpdateColumnsTab)
        {
            this.owner = wizard;
            InitializeComponent();

            // Only these two scenarios set a tooltip sprite; any other scenario leaves it unset.
            switch(this.owner.ScenarioType)
            {
                case ScenarioType.MergeMasterFromMultipleLookupTables:
                    this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MLs.Select_columns_to_update;
                    break;

                case ScenarioType.MergeSeveralTablesFromSingleLookupTable:
                    this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MsL.Select_columns_to_update;
                    break;
            }

            this.stepsPainter.LineStep = Step;

            // The table stays hidden until initTreeList fills it; that method's finally block
            // shows it.
            SuspendLayout();
            table.Nodes.Clear();
            table.Visible = false;
            labelUpdateCount.Text = string.Empty;

            applyLanguage();
            ResumeLayout();

            // Filling is posted to the dispatcher with a delay argument of 100 instead of running
            // in the constructor.
            owner.AsyncDispatcher.PostCallback("UpdateColumnsTab.Initialize", (param) =>
            {
                Initialize();
            }, null, 100);
        }

        private void applyLanguage()
        {
            this.tableColumnMaster.Caption = Localization.ui.trColumnMasterCaption1;
            this.tableColumnLookup.Caption = Localization.ui.trColumnLookupCaption1;
            this.tableColumnAction.Caption = Localization.ui.trColumnMasterAction;
            this.wizardStepControl.CaptionText = StepCaptionText;
            this.wizardStepControl.StepText = string.Empty;

            this.buttonAutoSelect.Text = Localization.ui.btnAutoSelect;
            this.buttonUnselectAll.Text = Localization.ui.btnUnselectAll;
        }

        internal override void Initialize()
        {
			initControls();
            // From here on, each time the tab gets a parent the table is rebuilt from current
            // settings.
            this.ParentChanged += on_ParentChanged;
        }

		public override int Step
		{
			get { return 4; }
		}

		public override string StepCaptionText
		{
			get
			{
                return Localization.ui.txtSelectColumnsToUpdate;
			}
		}

		private void initControls()
		{
			initTreeList();
			updateState();
		}

		private void initTreeList()
		{
            MergeSettings settings = ActionProcess.Instance.MergeSettings;

            try
            {

                table.BeginLoadNodes();

                table.Nodes.Clear();

                MergeSettingsItems updatingSourceItems = settings.UpdatingItems;
                // Orders rows by Master.ID, and an item without a Master counts as 0, so master
                // IDs 3, none, 1 give the order none, 1, 3.
                updatingSourceItems.Sort((item1, item2) => (item1.Master != null ? item1.Master.ID : 0) - (item2.Master != null ? item2.Master.ID : 0));
                updatingSourceItems.ForEach(item =>
                {
                    // PreLookup is the lookup field the settings link to this master name; Auto
                    // Select applies it later.
                    if (item != null && item.Master != null)
                        item.PreLookup = settings.GetLookupfield(item.Master.Name);
                    // Row cells are filled from the item before Tag is set, which is why the
                    // overload that takes the item explicitly is used.
                    TableNode node = table.Nodes.Add(new object[] { string.Empty });
                    updateNode(node, item, false);
                    node.Tag = item;
                });

                // The combo offers the none entry, then each visible lookup field that no matching
                // item already uses, so columns used for matching cannot also be updated.
                tableColumnLookup.Items.Clear();
                tableColumnLookup.Items.Add(Localization.ui.NoneColumnValue);

                MergeSettingsItems items = settings.MatchingItems;

                settings.LookupFields.ForEach(f =>
                {
                    if (!f.Hidden && items.FirstOrDefault(item => item.Lookup == f) == null)
                        tableColumnLookup.Items.Add(f);
                });
            }
            finally
            {
                // Runs even if building fails, so loading is always ended, the height is capped
                // and the table is shown.
                table.EndLoadNodes();
                resizeTree(table);
                table.Visible = true;
            }
        }

        private void updatePreLookupFields()
        {
            MergeSettings settings = ActionProcess.Instance.MergeSettings;

            foreach (TableNode node in table.Nodes)
            {
                MergeSettingsItem item = node.Tag as MergeSettingsItem;
                if (item != null && item.Master != null)
                    item.PreLookup = settings.GetLookupfield(item.Master.Name);
            }
        }

        public override bool Skip()
		{
			// True when there are no updating items, so the wizard passes over this step.
			return ActionProcess.Instance.MergeSettings.UpdatingItems.Count <= 0;
		}

		private void resizeTree(Table treeList)
		{
			// Height cap is the parent's height minus the table's top and a DPI-scaled offset; for
			// example a 430 parent, top 86 and offset 40 give 304.
			treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, DPI);
		}

		private void updateNode(TableNode node, bool showList)
		{
			updateNode(node, node.Tag as MergeSettingsItem, showList);
		}

		private void updateNode(TableNode node, MergeSettingsItem item, bool showList)
		{
            if (item != null)
            {
                // Asking to show the list for a row with no lookup unchecks it and opens the
                // editor later, leaving the cells as they were.
                if ((item.Lookup == null) & showList)
                {
                	node.Checked = false;
                	owner.AsyncDispatcher.PostCallback("ShowLookupList", (param) => showLookupList(), null, 20);
                	return;
                }

				raiseValueChanged = false;

                try
                {
                    // The checkbox follows whether a lookup is set, not what the user clicked.
                    node.Checked = item.Lookup != null;

                    node.SetValue(tableColumnMaster, new MasterFieldView(item));
                    node.SetValue(tableColumnLookup, new LookupFieldView(item));
					// Checked rows get the Update image, unchecked rows whose item is Matching get
					// the faded one, and others get none.
					node.SetImageSprite(tableColumnAction, node.Checked ? DPISprites.Update : (item.Matching() ? DPISprites.UpdateWithAlpha : null));
                }
                finally
                {
					raiseValueChanged = true;
                }
            }
        }

        private void updateState()
		{
			// Posted with a delay argument of 50 so the counts are taken after the current event
			// has changed the items; for example, 2 rows with a lookup out of 5 fill the format
			// with 2 and 5.
			owner.AsyncDispatcher.PostCallback("UpdateInfo", (param) =>
			{
				int cnt = 0;
				int cntMatching = 0;

				TableNodesList nodes = table.Nodes;

				foreach (TableNode node in nodes)
				{
					MergeSettingsItem item = node.Tag as MergeSettingsItem;
					if (item != null)
					{
						cnt = cnt + (item.Lookup == null ? 0 : 1);
						cntMatching = cntMatching + (item.Matching() ? 1 : 0);
					}
				}

                buttonAutoSelect.Enabled = cntMatching > 0;
                buttonUnselectAll.Enabled = cnt > 0;

                labelUpdateCount.Text = string.Format(Templates.Localization.ui.SelectedColumnsFormat, cnt, nodes.Count);
            }, null, 50);
        }

        private void uncheckAll()
		{
			checkItems(false);
		}

        private void checkNode(MergeSettingsItem item, bool isChecked)
        {
            // With headers on both tables, checking pairs the master with the lookup column of the
            // same name. Without them, checking leaves the lookup as it is, and only unchecking
            // clears it.
            if (Options.Instance.MasterTableHasHeader && Options.Instance.LookupTableHasHeader)
            {
                item.SetLookup(isChecked ? item.Master.Name : null);
                return;
            }
            if (!isChecked)
                item.SetLookup(null);
        }

        private void checkItems(bool autoselect)
        {
            try
            {
                raiseCheckedChanged = false;

                TableNode firstNode = null;
                foreach (TableNode node in table.Nodes)
                {
                    MergeSettingsItem item = node.Tag as MergeSettingsItem;
                    if (item != null)
                    {
                        // Auto Select sets the lookup of each item that has a PreLookup and leaves
                        // the other items as they are. Unselect All clears every item.
                        if (autoselect)
                        {
                            if (item.PreLookup != null)
                            {
                                item.SetLookup(item.PreLookup.Name);
                                if (firstNode == null)
                                    firstNode = node;
                            }
                        }
                        else
                            item.SetLookup(null);

                        // Checked events are muted here, so setting node.Checked inside updateNode
                        // does not call checkNode again.
                        updateNode(node, item, false);
                    }
                }

                if ((autoselect) && (firstNode != null))
                    table.ScrollIntoNode(firstNode);

                updateState();
            }
            finally
            {
                raiseCheckedChanged = true;
            }
        }

        private void showLookupList()
		{
			// Opens the editor on whichever node has focus, which may differ from the row passed
			// to updateNode.
			table.StartEditor(table.FocusedNode);
		}

		private void setAsyncFocus(Control control)
		{
			owner.AsyncDispatcher.PostCallback("SetAsyncFocus", (param) => (param as Control).Focus(), control, 20);
		}

		internal override bool Validate()
		{
			ActionProcess.Instance.WizardScenario.UpdatedColumns.Clear();

            foreach (MergeSettingsItem item in ActionProcess.Instance.MergeSettings.UpdatingItems)
            {
                // Only items that are checked and have a lookup become entries; the list is
                // cleared first so earlier passes leave nothing behind.
                if (item.Checked && item.Lookup != null)
                {
                    ActionProcess.Instance.WizardScenario.UpdatedColumns.Add(new UpdateColumn()
                    {
                        MainTableColumn = new Column()
                        {
                            NumberInOrder = item.Master.ID,
                            Name = item.Master.Name
                        },
                        LookupTableColumn = new Column()
                        {
                            NumberInOrder = item.Lookup.ID,
                            Name = item.Lookup.Name
                        }
                    });
                }
            }

			// Always lets the wizard go on.
			return true;
		}

        private  void on_ParentChanged(object sender, EventArgs e)
        {
            // A null parent means the tab was removed, and nothing is done in that case.
            if (this.Parent != null)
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
			resizeTree(table);
		}

		private void onTable_HeaderCheckedChanging(object sender, TableCheckedChangingEventArgs e)
		{
			if (!raiseHeaderCheckedChanging) return;
			// Only checking the header is handled here; unchecking is left to the table.
			if (!e.NewValue) return;

			raiseHeaderCheckedChanging = false;
			raiseCheckedChanged = false;

			try
			{
				bool showListItem = true;
				TableNode firstUpdateLookupNode = null;
				foreach (TableNode node in table.Nodes)
				{
					node.Checked = true;
					MergeSettingsItem item = node.Tag as MergeSettingsItem;
					if (item == null)
						continue;
					// checkNode runs with true, because the node was just checked.
					if (item.Master != null)
						checkNode(item, node.Checked);

					if (item.Lookup != null)
					{
						showListItem = false;
						if (firstUpdateLookupNode == null)
							firstUpdateLookupNode = node;
					}
					updateNode(node, false);
				}

				// If no row got a lookup, for example when a table has no header, the first row is
				// unchecked and the column list is opened.
				if (showListItem)
					updateNode(table.FirstNode, true);

				// Cancels the header change itself, since the rows were already set above.
				e.Cancel = true;
				if (firstUpdateLookupNode != null)
					table.ScrollIntoNode(firstUpdateLookupNode);
			}
			finally
			{
				updateState();

				raiseHeaderCheckedChanging = true;
				raiseCheckedChanged = true;

				owner.UpdateNodesOtherTables = true;
			}
		}

		private void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
		{
			if (!raiseCheckedChanged) return;
			
			MergeSettingsItem item = e.Node.Tag as MergeSettingsItem;
			if (item == null) return;

            // showList follows the checkbox, so checking a row that is still without a lookup
            // opens the column list.
            checkNode(item, e.Node.Checked);
            updateNode(e.Node, item, e.Node.Checked);

			updateState();

            owner.UpdateNodesOtherTables = true;
        }

		private void onTable_NodeValueChanging(object sender, TableValueChangingEventArgs e)
		{	
			if (e.NewValue != null)
			{
				// Picking none or the prompt puts the prompt text in the cell.
				if ((e.NewValue.ToString() == Localization.ui.NoneColumnValue) | (e.NewValue.ToString() == Localization.ui.SelectColumn))
				{
		            e.NewValue = Localization.ui.SelectColumn;
				}
			}
		}

		private void onTable_NodeValueChanged(object sender, TableValueChangedEventArgs e)
		{
			if (!raiseValueChanged) return;

			raiseCheckedChanged = false;

			try
			{
				MergeSettingsItem item = e.Node.Tag as MergeSettingsItem;
				// Returning here still runs the finally block, which turns checked events back on.
				if (item == null) return;

                object val = e.Node[tableColumnLookup];
				// The prompt, the none entry and null clear the lookup. A string is used as a
				// column name, a MergeDataColumn is used by its Name, and any other value clears
				// it.
				if ((val == null) || (val.ToString() == Localization.ui.SelectColumn) || (val.ToString() == Localization.ui.NoneColumnValue))
					item.SetLookup(null);
				else
				if (val == null)
					item.SetLookup(null);
				else
				if (val is string)
					item.SetLookup(val.ToString());
				else
				if (val is MergeDataColumn)
					item.SetLookup((val as MergeDataColumn).Name);
				else
					item.SetLookup(null);

                updateNode(e.Node, false);

                updateState();

				owner.UpdateNodesOtherTables = true;
			}
			finally
			{
				raiseCheckedChanged = true;
			}
		}
	}
}
