/*
 * Shows a wizard step that lists the visible non-key columns of the owner's ActionProcess in a
 * checkable table and records each check as a Transpose tag on that column's ColumnData. The
 * column tags are the shared state: fillColumns reads them to restore checks, and user clicks and
 * Select All/Unselect All write them. Checks set by code go through checkNode, which mutes the
 * table's check event, so only real user toggles reach setColumnChecked. When the tab gains a
 * parent it subscribes to the owner's RefreshColumns and posts a deferred fill, height fit and
 * focus step; losing the parent unsubscribes. Two check boxes mirror flags in owner.Options.
 */
using System;
using System.Linq;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.Wizard;
using ObroVik.AddIns.TransposeByKeyColumns.Actions;
using ObroVik.AddIns.TransposeByKeyColumns.Localization;
using ObroVik.AddIns.XLCombineRows;

using AdxHelper = ObroVik.AddIns.Templates.Globalization.AdxHelper;
using ui = ObroVik.AddIns.Templates.Localization.ui;
using uiLocal = ObroVik.AddIns.TransposeByKeyColumns.Localization.ui;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class TransposedColumnsTab : CustomTab
    {
        trnsWizard owner;
        private System.ComponentModel.IContainer components;
        private AdxControls.Button buttonUnselectAll;
        private AdxControls.Button buttonSelectAll;
        private AdxControls.Table table;
        private Templates.CustomControls.WizardStepControl wizardStepControl;
        private Label labelSelectedKeyColumnsCount;
        private AdxControls.TableColumn tableColumnNames;
        private AdxControls.TableColumn tableColumnFirstRowContent;
        private AdxControls.CheckBox checkBoxRemoveDuplicates;
        private AdxControls.CheckBox checkBoxColumnsNonEmptyValues;

        /// <summary>
        /// While false, ontable_NodeCheckedChanged ignores events; only checkNode clears it, and
        /// only around its own assignment.
        /// </summary>
        private bool raiseCheckEvent = true;

        public TransposedColumnsTab(trnsWizard wizard)
            : base(true, 2, 4)
        {
            owner = wizard;
            ID = 3;
            InitializeComponent();

            wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.columns_to_transpose_hint;
            // When the value changes, the handler wired in InitializeComponent runs and writes
            // this same value back to owner.Options, so the box and the option stay equal.
            checkBoxRemoveDuplicates.Checked = owner.Options.RemoveDuplicates;

            this.applyLanguage();

            this.UpdateDPI();
        }

        private void applyLanguage()
        {
            checkBoxColumnsNonEmptyValues.Text = uiLocal.cbTransposeNonEmptyValuesPropertiesCaption;
        }

        /// <summary>
        /// With onlyRefreshText true, the nodes are kept and only the count label is recomputed;
        /// otherwise the table is rebuilt from the column tags. EndLoadNodes sits in finally so the
        /// table does not stay in load mode if adding a node throws.
        /// </summary>
        private void fillColumns(bool onlyRefreshText = false)
        {
            ActionProcess process = owner.ActionProcess;

            this.table.BeginLoadNodes();
            try
            {
                var columns = process.RangeColumns.Where(c => c.Visible).ToList();
                if (!onlyRefreshText)
                {
                    this.table.Nodes.Clear();

                    for (int col = 0; col < columns.Count; col++)
                    {
                        ColumnData column = columns[col];
                        ColumnSet? currentSel = column.Tag as ColumnSet?;
                        // Columns tagged Key are key columns and never appear here; untagged
                        // columns and columns with any other tag get a node.
                        if (!currentSel.HasValue || currentSel != ColumnSet.Key)
                        {
                            TableNode row = this.table.Nodes.Add(false, column.Name, column.FirstCellContent);
                            row.Tag = column;
                            // Untagged columns stay unchecked, and a tagged column is checked only
                            // when its tag is Transpose. checkNode mutes the change event so this
                            // restore does not write the tag back.
                            if (currentSel.HasValue)
                            {
                                this.checkNode(row, currentSel == ColumnSet.Transpose);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.table.EndLoadNodes();
            }
            this.refreshCheckedCountLabel();
        }

        private void refreshCheckedCountLabel()
        {
            this.labelSelectedKeyColumnsCount.Text =
                $"{string.Format(ui.SelectedColumnsFormat, this.table.CheckedNodesCount.ToString(), this.table.Nodes.Count)}";
        }

        /// <summary>
        /// Unchecking sets the tag to null rather than restoring an earlier value, so a column with
        /// another non-Key tag becomes untagged after a check and an uncheck. node.Tag must be the
        /// ColumnData set in fillColumns.
        /// </summary>
        private void setColumnChecked(TableNode node, bool checkedValue)
        {
            ColumnData column = node.Tag as ColumnData;

            ColumnSet? val = checkedValue ? ColumnSet.Transpose : (ColumnSet?)null;

            column.Tag = val;
        }

        /// <summary>
        /// checkNode mutes the event, so each tag is written here directly, and the label is
        /// refreshed once after the loop rather than once per node.
        /// </summary>
        private void setAllColumnsChecked(bool checkedValue)
        {
            this.table.BeginLoadNodes();
            foreach (TableNode node in this.table.Nodes)
            {
                this.checkNode(node, checkedValue);
                this.setColumnChecked(node, checkedValue);
            }
            this.table.EndLoadNodes();

            this.refreshCheckedCountLabel();
        }

        /// <summary>
        /// Syncs the skip-empty box from Options and updates the count. It focuses the first node
        /// if none has focus, then moves keyboard focus to the wizard's Next button.
        /// </summary>
        private void doSelectedChange()
        {
            this.checkBoxColumnsNonEmptyValues.Checked = owner.Options.ColumnsNonEmptyValues;

            this.refreshCheckedCountLabel();

            if (this.table.FocusedNode == null && this.table.Nodes.Count > 0 && this.table.FirstNode != null)
                this.table.FirstNode.Focused = true;

            owner.buttonNext.Focus();
        }

        /// <summary>
        /// The finally block restores the flag even if setting Checked throws, so later user clicks
        /// are still handled.
        /// </summary>
        private void checkNode(TableNode node, bool checkState)
        {
            this.raiseCheckEvent = false;
            try
            {
                node.Checked = checkState;
            }
            finally
            {
                this.raiseCheckEvent = true;
            }
        }

        private void on_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
            {
                owner.RefreshColumns -= onOwner_RefreshColumns;
                return;
            }
            owner.RefreshColumns += onOwner_RefreshColumns;

            // The work is posted instead of run inline, so the parent's height is read when the
            // fill actually happens. The maximum height leaves a DPI-scaled bottom offset below
            // the table.
            owner.PostCallback(param =>
            {
                this.fillColumns();
                this.table.AutoHeightMaxValue = this.table.Parent.Height - this.table.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, this.DPI);
                this.doSelectedChange();
            }, null, 10);
        }

        /// <summary>
        /// textOnly is not passed on, so every refresh rebuilds the nodes from the current tags.
        /// </summary>
        private void onOwner_RefreshColumns(bool textOnly)
        {
            this.fillColumns();
        }

        private void ontable_NodeCheckedChanged(object sender, AdxControls.TableCheckedChangedEventArgs e)
        {
            // Skipped while checkNode is applying a state set by code.
            if (this.raiseCheckEvent)
            {
                this.setColumnChecked(e.Node, e.Node.Checked);
                this.refreshCheckedCountLabel();
            }
        }

        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            this.setAllColumnsChecked(true);
        }

        private void buttonUnselectAll_Click(object sender, EventArgs e)
        {
            this.setAllColumnsChecked(false);
        }

        private void on_Resize(object sender, EventArgs e)
        {
            this.table.AutoHeightMaxValue = this.table.Parent.Height - this.table.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, this.DPI);

            // Keeps the label right-aligned with a DPI-scaled margin. For example, a width of 574,
            // a label width of 221 and a scaled margin of 20 give Left = 333.
            this.labelSelectedKeyColumnsCount.Left = this.Width - this.labelSelectedKeyColumnsCount.Width - DPIUtils.GetDPISize(20, this.DPI);
        }

        private void checkBoxRemoveDuplicates_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.RemoveDuplicates = this.checkBoxRemoveDuplicates.Checked;
        }

        private void checkBoxColumnsNonEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.ColumnsNonEmptyValues = (sender as AdxControls.CheckBox).Checked;
        }
    }
}
