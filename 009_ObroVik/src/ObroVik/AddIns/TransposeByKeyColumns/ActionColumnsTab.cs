/*
 * Builds the wizard step where the user picks which visible range columns to merge and which
 * delimiter each one uses. Rows come from owner.ActionProcess.RangeColumns once the tab gets a
 * parent. Ticking a row writes ColumnSet.Merge or null into that column's Tag. A row's delimiter
 * is kept in the column's Tag2. The shared delimiter combo edits owner.Options.LastDelimiter and
 * copies it to every checked row. Validation counts the Merge and Transpose tags and saves the
 * options, while raiseCheckEvent and detached handlers stop programmatic changes from re-entering
 * the event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.TransposeByKeyColumns.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows;
using ObroVik.AddIns.Templates.Core;
using ObroVik.AddIns.Templates.CustomControls;

using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using Label = ObroVik.AddIns.AdxControls.Label;
using Button = ObroVik.AddIns.AdxControls.Button;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ActionColumnsTab : CustomTab
    {
        /// <summary>
        /// Returns the first built-in delimiter from Consts.ValueDelimiters, typed as object.
        /// </summary>
        private object tblCombineColumns_DefaultDelimiter
        { get { return Consts.ValueDelimiters[0]; } }

        /// <summary>
        /// The wizard hosting this step; its Options hold the persisted delimiter and merge
        /// settings, and its ActionProcess holds the column list whose tags this tab edits.
        /// </summary>
        private trnsWizard owner;
        /// <summary>
        /// The in-cell combo editor of the delimiter column while it is open; kept so
        /// AfterEditorHide can detach exactly the handlers BeforeEditorShown attached.
        /// </summary>
        private ComboBox comboTreeEditor;
        /// <summary>
        /// Set false by checkNode around a programmatic check so onTable_NodeCheckedChanged skips
        /// rewriting ColumnData.Tag and the count label; checkNode restores it in a finally block.
        /// </summary>
        private bool raiseCheckEvent = true;
        /// <summary>
        /// When true, both node-value handlers return at once without converting or storing the
        /// edited value.
        /// </summary>
        private bool valueChanging = false;

        /// <summary>
        /// InitializeComponent must run before every other step because each one touches
        /// designer-created controls; rows are not loaded here but later in on_ParentChanged.
        /// </summary>
        public ActionColumnsTab(trnsWizard wizard)
            : base(true, 4, 4)
        {
            owner = wizard;
            ID = 4;

            InitializeComponent();

            // Assigns DPI-aware sprite images to the step caption tooltip and the duplicates info
            // tip.
            this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.columns_to_merge_hint;

            this.infoTipDuplicates.SuperTipImageSprite = AddinDPISprites.merged_rows_delete_duplicates_hint;

            this.ParentChanged += on_ParentChanged;
            this.Resize += on_Resize;

            this.table.BeforeDrawNode += onTable_BeforeDrawNode;

            // Seeds both delimiter lists with the built-ins followed by the user delimiters saved
            // in options.
            fillDelimiterTypeComboBox(Consts.ValueDelimiters, owner.Options.UserValueDelimiters);

            applyLanguage();

            UpdateDPI();

            // No rows exist yet at this point, so this only syncs the two option checkboxes and
            // shows a zero count.
            this.doSelectedChange();
        }

        /// <summary>
        /// Greys the delimiter cell of a row whose ColumnData has no Tag2, that is, no delimiter
        /// has been stored for it through setDelimiter; rows whose Tag is not ColumnData are drawn
        /// unchanged.
        /// </summary>
        private void onTable_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            if (e.Column == tableColumnDelimiter)
            {
                ColumnData data = e.Node.Tag as ColumnData;
                if (data != null && data.Tag2 == null)
                {
                    e.Style.ChangeForeColor(Color.Gray);
                }
            }
        }

        private void applyLanguage()
        {
            checkBoxMergeNonEmptyValues.Text = Localization.ui.cbMergeNonEmptyValuesPropertiesCaption;
            checkBoxMergeUniqueValues.Text = Localization.ui.cbMergeUniqueValuesPropertiesCaption;
            labelCombinedColumnSelectedCount.Text = Localization.ui.lblCombinedColumnSelectedCountText;
            tableColumnName.Caption = Localization.ui.colCombineColumnColumnNameCaption;
            tableColumnDelimiter.Caption = Localization.ui.colCombineColumnDelimiterCaption;

            this.wizardStepControl.CaptionText = Localization.ui.txtActionColumnsTab;
            this.buttonSelectAll.Text = Localization.ui.btnSelectAll;
            this.buttonUnselectAll.Text = Localization.ui.btnUnselectAll;
            this.infoTipDelimiter.SetTooltip(Localization.ui.superTipDelimiters);

            this.checkBoxAutoFitColumns.Text = Localization.ui.AutoFitColumnsCheckboxText;
            this.infoTipAutoFitColumns.SetTooltip(null, Localization.ui.AutoFitTooltipText, null, 30000);
        }

        /// <summary>
        /// Checked follows hasStandardtDelimiters: it is checked when some checked row holds a
        /// non-aggregate delimiter and unchecked otherwise, and both branches leave it disabled.
        /// validateTable later copies Checked into ActionProcess.AutoFitColumns.
        /// </summary>
        private void setCheckBoxAutoFitColumns()
        {
            if (hasStandardtDelimiters())
            {
                checkBoxAutoFitColumns.Checked = true;
                checkBoxAutoFitColumns.Enabled = false;
            }
            else
            {
                checkBoxAutoFitColumns.Checked = false;
                checkBoxAutoFitColumns.Enabled = false;
            }
        }

        /// <summary>
        /// Walks the rows in order and returns true at the first checked row whose delimiter cell
        /// holds a ValueDelimiter, bare or inside a ValueDelimiterWrapper, that is not an aggregate
        /// function. Unchecked rows, empty cells and aggregate delimiters are skipped, so an empty
        /// table yields false.
        /// </summary>
        private Boolean hasStandardtDelimiters()
        {
            foreach (TableNode node in table.Nodes)
            {
                if (node.Checked)
                {
                    // Safely unwrap
                    object value = node.GetValue(tableColumnDelimiter);
                    ValueDelimiter delimiter = null;

                    // Handle ValueDelimiterWrapper or direct ValueDelimiter
                    if (value is ValueDelimiterWrapper wrapper)
                    {
                        delimiter = wrapper.ValueDelimiter;
                    }
                    else if (value is ValueDelimiter directDelimiter)
                    {
                        delimiter = directDelimiter;
                    }

                    // If we have a valid delimiter, check its type
                    if (delimiter != null && !delimiter.IsAggregateFunction)
                    {
                        return true; // At least one "regular" delimiter found
                    }
                }
            }

            return false; // No checked nodes with "regular" delimiters found
        }
        // ========================================================
        // MAIN WIZARD LOGIC METHODS
        // ========================================================

        internal override bool Validate()
        {
            // validateTable throws a warning instead of returning false, so base validation runs
            // only after at least one column is marked.
            if (!validateTable())
                return false;

            return base.Validate();
        }

        internal override void Initialize()
        {
            base.Initialize();
            // Saves the user-defined entries now in the shared combo into options when the step is
            // initialized.
            owner.Options.UserValueDelimiters = getUserValueDelimiters();
        }

        /// <summary>
        /// Rebuilds the rows from the visible range columns, keeping only untagged columns and
        /// those tagged Merge. Columns carrying any other ColumnSet tag, such as Transpose, get no
        /// row here. Each row's Tag is its ColumnData and its delimiter cell starts as a wrapper.
        /// When onlyRefreshText is true, only the Begin/End load pair runs.
        /// </summary>
        private void fillColumns(bool onlyRefreshText = false)
        {
            List<ColumnData> res = owner.ActionProcess.RangeColumns.Where((c) => c.Visible).ToList();
            table.BeginLoadNodes();
            try
            {
                if (!onlyRefreshText)
                {
                    table.Nodes.Clear();

                    foreach (ColumnData column in res)
                    {
                        // The as-cast yields null both when Tag is null and when it is not a
                        // ColumnSet, so both cases count as untagged.
                        ColumnSet? tag = column.Tag as ColumnSet?;
                        if (tag == null || tag.Value == ColumnSet.Merge)
                        {
                            TableNode node = table.Nodes.Add(false, column.Name, null);
                            node.SetValue(tableColumnDelimiter, new ValueDelimiterWrapper(node, owner.Options));
                            node.Tag = column;
                            // Untagged columns stay unchecked. A Merge-tagged column is checked
                            // silently through checkNode, and setColumnChecked writes the same
                            // Merge tag back.
                            if (tag != null)
                            {
                                checkNode(node, tag.Value == ColumnSet.Merge);
                                setColumnChecked(node, tag.Value == ColumnSet.Merge);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Ending the load in finally keeps the table from staying in load mode if adding a
                // row throws.
                table.EndLoadNodes();
            }
        }

        /// <summary>
        /// Copies the merge options into their checkboxes, whose CheckedChanged handlers write the
        /// same values back. It then refreshes the count, focuses the first row if none is focused
        /// and moves keyboard focus to the wizard's Next button.
        /// </summary>
        private void doSelectedChange()
        {
            checkBoxMergeUniqueValues.Checked = owner.Options.MergeUniqueValues;
            checkBoxMergeNonEmptyValues.Checked = owner.Options.MergeNonEmptyValues;

            refreshCountLabel();

            if (table.FocusedNode == null && table.Nodes.Count > 0 && table.FirstNode != null)
                table.FirstNode.Focused = true;

            owner.buttonNext.Focus();

            setCheckBoxAutoFitColumns();
        }

        /// <summary>
        /// The checked-changed handler is detached for the loop, so no row gets its delimiter cell
        /// set to LastDelimiter or cleared here. Tag and check state are written directly, and the
        /// label and auto-fit box are refreshed once afterwards.
        /// </summary>
        private void setAllColumnsChecked(bool checkedValue)
        {
            table.BeginLoadNodes();
            table.NodeCheckedChanged -= onTable_NodeCheckedChanged;
            try
            {
                foreach (TableNode node in table.Nodes)
                {
                    checkNode(node, checkedValue);
                    setColumnChecked(node, checkedValue);
                }
            }
            finally
            {
                table.EndLoadNodes();
                table.NodeCheckedChanged += onTable_NodeCheckedChanged;
            }

            refreshCountLabel();

            setCheckBoxAutoFitColumns();
        }

        /// <summary>
        /// Clears both delimiter lists and refills them with the built-ins and then the user
        /// entries, skipping any value the column list already Contains. Both lists receive the
        /// same additions in the same order. A null userDelimiters gives the built-ins only, and
        /// the final call shows LastDelimiter in the shared combo.
        /// </summary>
        private void fillDelimiterTypeComboBox(IEnumerable<ValueDelimiter> values, IEnumerable<ValueDelimiter> userDelimiters = null)
        {
            tableColumnDelimiter.Items.Clear();
            comboBoxDelimiters.Items.Clear();
            foreach (ValueDelimiter valD in values)
            {
                if (!tableColumnDelimiter.Items.Contains(valD))
                {
                    tableColumnDelimiter.Items.Add(valD);
                    comboBoxDelimiters.Items.Add(valD);
                }
            }
            if (userDelimiters != null)
            {
                foreach (ValueDelimiter valD in userDelimiters)
                {
                    if (!tableColumnDelimiter.Items.Contains(valD))
                    {
                        tableColumnDelimiter.Items.Add(valD);
                        comboBoxDelimiters.Items.Add(valD);
                    }
                }
            }

            updateComboBoxDelimiters();
        }

        /// <summary>
        /// Collects the shared combo's entries flagged IsUserDefined in list order, dropping
        /// repeats by ValueDelimiter equality.
        /// </summary>
        private ValueDelimiter[] getUserValueDelimiters()
        {
            List<object> items = comboBoxDelimiters.Items;
            List<ValueDelimiter> userDelimiters = new List<ValueDelimiter>();

            foreach (ValueDelimiter item in items)
            {
                if (item.IsUserDefined && !userDelimiters.Contains(item))
                    userDelimiters.Add(item);
            }

            return userDelimiters.ToArray();
        }

        /// <summary>
        /// Adds a delimiter only when no entry's ToString matches its DisplayValue ignoring case.
        /// In that case it marks the passed object as user-defined, mutating the caller's instance.
        /// It returns true only when something was added, and false for null or a duplicate.
        /// </summary>
        private bool addValueToDelimiterItems(ValueDelimiter value)
        {
            if (value == null)
                return false;

            bool changed = false;

            List<object> source = comboBoxDelimiters.Items;

            List<string> itemTexts = new List<string>();

            foreach (object item in source)
            {
                itemTexts.Add(item.ToString().ToLowerInvariant());
            }

            string text = value.DisplayValue.ToLowerInvariant();

            if (!itemTexts.Contains(text))
            {
                // Trims the list once it holds more than 17 entries and more than the built-ins,
                // removing the first entry after the built-ins. With 10 built-ins and 18 entries,
                // index 10 goes, leaving 17 before the new value is appended.
                if (source.Count > 17 && (Consts.ValueDelimiters.Count < source.Count))
                {
                    source.RemoveAt(Consts.ValueDelimiters.Count);
                }
                value.IsUserDefined = true;

                if (!source.Contains(value))
                {
                    source.Add(value);
                }

                if (!tableColumnDelimiter.Items.Contains(value))
                {
                    tableColumnDelimiter.Items.Add(value);
                }

                changed = true;
            }

            return changed;
        }

        private bool validateTable()
        {
            // Counts columns tagged Transpose, a tag this tab never writes, and those tagged
            // Merge. The warning is thrown only when both counts are zero, so 0 Merge with 2
            // Transpose still passes.
            int selectedTranspose = owner.ActionProcess.RangeColumns.Count((c) => (c.Tag as ColumnSet?) != null && (c.Tag as ColumnSet?).Value == ColumnSet.Transpose);

            int selectedCount = owner.ActionProcess.RangeColumns.Count((c) => (c.Tag as ColumnSet?) != null && (c.Tag as ColumnSet?).Value == ColumnSet.Merge);

            if (selectedCount < 1 && selectedTranspose < 1)
                throw new EAdxExcelAddinWarning(Localization.messages.msgWarningCombineColumnsNoColumnsSelected);

            // Runs only after the count check passes, so a failed check leaves options unsaved.
            owner.ActionProcess.AutoFitColumns = checkBoxAutoFitColumns.Checked;
            // The combo Tag normally equals LastDelimiter through updateComboBoxDelimiters; a Tag
            // that is not a ValueDelimiter stores null.
            owner.Options.LastDelimiter = comboBoxDelimiters.Tag as ValueDelimiter;
            owner.Options.Save();

            return true;
        }

        /// <summary>
        /// Writes ColumnSet.Merge into the column's Tag when checked and null otherwise; the node's
        /// Tag must be a ColumnData or the cast throws.
        /// </summary>
        private void setColumnChecked(TableNode node, bool checkedValue)
        {
            ColumnData column = (ColumnData)node.Tag;
            column.Tag = checkedValue ? ColumnSet.Merge : (ColumnSet?)null;
        }

        /// <summary>
        /// Only the Tag and count part of onTable_NodeCheckedChanged is skipped while the flag is
        /// false. The delimiter-cell update and the auto-fit refresh in that handler still run if
        /// the table raises the event.
        /// </summary>
        private void checkNode(TableNode node, bool checkState)
        {
            raiseCheckEvent = false;
            try
            {
                node.Checked = checkState;
            }
            finally
            {
                raiseCheckEvent = true;
            }
        }

        /// <summary>
        /// Counts visible rows, used as the total in the selection label.
        /// </summary>
        private int getVisibleNodesCount()
        {
            int count = 0;
            foreach (TableNode node in table.Nodes)
            {
                if (node.Visible)
                    count++;
            }
            return count;
        }

        private void refreshCountLabel()
        {
            // Fills the shared format with the checked-row count as the first argument and the
            // visible-row count as the second.
            labelCombinedColumnSelectedCount.Text = string.Format(Templates.Localization.ui.SelectedColumnsFormat, table.CheckedNodesCount, getVisibleNodesCount());
        }

        /// <summary>
        /// Gives every checked row the passed delimiter and clears the cell of every unchecked row,
        /// inside one load batch.
        /// </summary>
        private void selectDelimiterToCheckedNodes(ValueDelimiter delimiter)
        {
            table.BeginLoadNodes();
            try
            {
                foreach (TableNode node in table.Nodes)
                {
                    if (node.Checked)
                    {
                        node.SetValue(tableColumnDelimiter, delimiter);
                    }
                    else
                    {
                        node.SetValue(tableColumnDelimiter, null);
                    }
                }
            }
            finally
            {
                table.EndLoadNodes();
            }
        }

        /// <summary>
        /// Stores the delimiter in ColumnData.Tag2; a null delimiter clears it, which makes
        /// onTable_BeforeDrawNode grey the cell. A null node or a non-ColumnData tag is ignored.
        /// </summary>
        private void setDelimiter(TableNode node, ValueDelimiter delimiter)
        {
            if (node == null)
                return;
            ColumnData data = node.Tag as ColumnData;
            if (data != null)
            {
                data.Tag2 = delimiter;
            }
        }

        private void updateComboBoxDelimiters()
        {
            // Text and Value change events are detached first because both handlers call this
            // method, and setting Text and Value here would otherwise re-enter them.
            comboBoxDelimiters.ValueChanged -= onComboBoxDelimiters_ValueChanged;
            comboBoxDelimiters.TextChanged -= onComboBoxDelimiters_TextChanged;
            // Text, Tag and Value all come from LastDelimiter, which must not be null here;
            // validateTable later reads the Tag.
            comboBoxDelimiters.Text = owner.Options.LastDelimiter.DisplayValue;
            comboBoxDelimiters.Tag = owner.Options.LastDelimiter;
            comboBoxDelimiters.Value = owner.Options.LastDelimiter;
            comboBoxDelimiters.TextChanged += onComboBoxDelimiters_TextChanged;
            comboBoxDelimiters.ValueChanged += onComboBoxDelimiters_ValueChanged;
        }

        /// <summary>
        /// Caps the table's auto-height so it ends a DPI-scaled offset above the parent's bottom
        /// edge; Parent must already be set.
        /// </summary>
        private void resizeTree(Table treeList)
        {
            treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset112, DPI);
        }

        // ========================================================
        // EVENT HANDLERS
        // ========================================================

        void on_Resize(object sender, EventArgs e)
        {
            resizeTree(this.table);

            // Keeps the count label 20 DPI-scaled pixels from the right edge and stretches the
            // delimiter combo to end where the table ends.
            labelCombinedColumnSelectedCount.Left = this.Width - labelCombinedColumnSelectedCount.Width - DPIUtils.GetDPISize(20, DPI);

            comboBoxDelimiters.Width = this.table.Right - comboBoxDelimiters.Left;
        }

        void on_ParentChanged(object sender, EventArgs e)
        {
            // Detaching from a parent does nothing; rows are built only while the tab has a
            // parent.
            if (this.Parent == null)
                return;

            // Loading is posted through the wizard's callback queue with a value of 10 rather than
            // run inline. The callback rebuilds the rows before syncing checkboxes, count and
            // auto-fit, because those read the new rows.
            owner.PostCallback(
                (param) =>
                {
                    this.fillColumns();
                    doSelectedChange();

                    this.setCheckBoxAutoFitColumns();
                },
                null,
                10
            );
        }

        private void onCheckBoxMergeNonEmpty_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the checkbox state straight into options; doSelectedChange also fires this
            // when it copies options into the box.
            owner.Options.MergeNonEmptyValues = (sender as CheckBox).Checked;
        }

        private void onCheckBoxMergeUnique_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.MergeUniqueValues = (sender as CheckBox).Checked;
        }

        /// <summary>
        /// Turns typed text in a delimiter cell into a delimiter object before it is stored; values
        /// that are not strings pass through unchanged. Empty text becomes a fresh wrapper. Text
        /// equal to a built-in display value, ignoring case, becomes that built-in instance. Any
        /// other text becomes a new user-defined delimiter built from the converted text and the
        /// raw typed text.
        /// </summary>
        private void onTable_NodeValueChanging(object sender, TableValueChangingEventArgs e)
        {
            if (valueChanging)
                return;

            bool founded = false;

            if (e.NewValue != null && e.NewValue is string)
            {
                // An identical reference for old and new value cancels the edit, so nothing is
                // stored.
                if (e.NewValue == e.OldValue)
                {
                    e.Cancel = true;
                    return;
                }

                string str = e.NewValue.ToString();

                if (string.IsNullOrEmpty(str))
                {
                    e.NewValue = new ValueDelimiterWrapper(e.Node, owner.Options);
                    return;
                }

                foreach (ValueDelimiter valDelim in Consts.ValueDelimiters)
                {
                    if (string.Compare(e.NewValue.ToString(), valDelim.DisplayValue, true) == 0)
                    {
                        e.NewValue = valDelim;
                        founded = true;
                        break;
                    }
                }

                if (!founded)
                {
                    string tval = ValueDelimiter.ReplaceSpecificDisplaySymbolsToText(str);

                    e.NewValue = new ValueDelimiter(tval, str, 0, true, AggregateFunction.NONE);
                }
            }
        }

        /// <summary>
        /// When the stored value is a ValueDelimiter, it resyncs the shared combo, adds the value
        /// to the lists if its display text is new and saves the user list. It also checks the row,
        /// which runs onTable_NodeCheckedChanged. Tag2 then receives the value, or null for
        /// anything that is not a ValueDelimiter, which greys the cell.
        /// </summary>
        private void onTable_NodeValueChanged(object sender, TableValueChangedEventArgs e)
        {
            if (valueChanging)
                return;

            ValueDelimiter newValueDelimiter = e.NewValue as ValueDelimiter;

            if (newValueDelimiter != null)
            {
                updateComboBoxDelimiters();

                addValueToDelimiterItems(newValueDelimiter);

                owner.Options.UserValueDelimiters = getUserValueDelimiters();

                if (!e.Node.Checked)
                    e.Node.Checked = true;
            }

            setDelimiter(e.Node, newValueDelimiter);

            setCheckBoxAutoFitColumns();
        }

        /// <summary>
        /// Hidden rows cannot change their check state.
        /// </summary>
        private void onTable_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            if (!e.Node.Visible)
                e.Cancel = true;
        }

        private void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            // User-driven checks also sync ColumnData.Tag and the count; programmatic checks
            // through checkNode skip this block.
            if (raiseCheckEvent)
            {
                setColumnChecked(e.Node, e.Node.Checked);
                refreshCountLabel();
            }

            // Runs regardless of raiseCheckEvent: checking gives the row LastDelimiter and
            // unchecking empties its delimiter cell.
            if (e.Checked)
            {
                e.Node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
            }
            else
            {
                e.Node.SetValue(tableColumnDelimiter, null);
            }

            setCheckBoxAutoFitColumns();
        }

        /// <summary>
        /// Only combo-box editors are handled. Popup-on-typing is turned off, and an empty editor
        /// is filled with LastDelimiter in both the cell and the text. Filter and key handlers are
        /// attached for the life of this editor.
        /// </summary>
        private void onTable_BeforeEditorShown(object sender, TableEditorEventArgs e)
        {
            if (e.EditControl == null)
                return;

            if (!(e.EditControl is ComboBox))
                return;

            comboTreeEditor = e.EditControl as ComboBox;
            if (comboTreeEditor != null)
            {
                comboTreeEditor.AllowPopupWhenTextChanged = false;
                if (comboTreeEditor.Text == String.Empty)
                {
                    e.Node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
                    comboTreeEditor.Text = owner.Options.LastDelimiter.DisplayValue;
                }

                comboTreeEditor.FilterItem += onComboBoxDelimiters_FilterItem;
                comboTreeEditor.KeyDown += onComboBoxDelimiters_KeyDown;
            }
        }

        /// <summary>
        /// Detaches the handlers from the editor saved in BeforeEditorShown and forgets it, so
        /// reopening an editor cannot attach them twice.
        /// </summary>
        private void onTable_AfterEditorHide(object sender, EventArgs e)
        {
            if (comboTreeEditor != null)
            {
                comboTreeEditor.FilterItem -= onComboBoxDelimiters_FilterItem;
                comboTreeEditor.KeyDown -= onComboBoxDelimiters_KeyDown;
                comboTreeEditor = null;
            }
        }

        /// <summary>
        /// Handles keys for both the shared combo and the in-cell editor.
        /// </summary>
        private void onComboBoxDelimiters_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            // Handle new line with Alt+Return
            if (combo != null)
            {
                // Alt+Enter sets Tag and Value to the new-line delimiter, two separate instances,
                // and swallows the key.
                if (e.Alt && e.KeyCode == Keys.Return)
                {
                    combo.Tag = new ValueDelimiter(Templates.Localization.ui.SymbolNewLine, "\n", 4, false, AggregateFunction.NONE);
                    combo.Value = new ValueDelimiter(Templates.Localization.ui.SymbolNewLine, "\n", 4, false, AggregateFunction.NONE);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }

                string insertText = null;

                // Space is replaced by the localized space symbol text; any other key leaves
                // insertText null and is handled normally.
                if (e.KeyCode == Keys.Space)
                {
                    insertText = Templates.Localization.ui.SymbolSpace;
                }

                if (!string.IsNullOrEmpty(insertText))
                {
                    // Replaces the selection with the inserted text and puts the caret after it.
                    // With text "ab" and "b" selected, selStart is 1, "b" is removed, the symbol
                    // goes in at 1 and the caret lands at 1 plus its length.
                    string currentText = combo.Text;
                    int selStart = combo.InnerTextBox.SelectionStart;

                    if (combo.InnerTextBox.SelectionLength > 0)
                    {
                        currentText = currentText.Remove(combo.InnerTextBox.SelectionStart, combo.InnerTextBox.SelectionLength);
                    }

                    combo.Text = currentText.Insert(selStart, insertText);
                    combo.InnerTextBox.SelectionStart = selStart + insertText.Length;

                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Nothing happens without an owner or options.
        /// </summary>
        private void onComboBoxDelimiters_Leave(object sender, EventArgs e)
        {
            if (owner == null)
                return;

            if (owner.Options == null)
                return;

            string text = comboBoxDelimiters.Text;

            // Only text that differs from LastDelimiter's display is re-parsed. Empty text falls
            // back to the first list entry, a built-in. The parsed delimiter becomes LastDelimiter
            // and is added to the lists, and the combo is resynced.
            if (text != owner.Options.LastDelimiter.DisplayValue)
            {
                if (String.IsNullOrEmpty(text))
                {
                    text = comboBoxDelimiters.Items[0].ToString();
                }

                ValueDelimiter.ReplaceSpecificDisplaySymbolsToText(text);

                owner.Options.LastDelimiter = ValueDelimiter.ParseDelimiters(text);

                addValueToDelimiterItems(owner.Options.LastDelimiter);

                owner.Options.UserValueDelimiters = getUserValueDelimiters();

                updateComboBoxDelimiters();
            }

            // Runs even when the text is unchanged, so leaving the combo always copies
            // LastDelimiter to checked rows and clears unchecked ones.
            selectDelimiterToCheckedNodes(owner.Options.LastDelimiter);

            setCheckBoxAutoFitColumns();
        }

        /// <summary>
        /// Follows the same path as the Leave handler, but only when the text differs and with no
        /// empty-text fallback; it also applies the delimiter to the rows and redraws the table.
        /// </summary>
        private void onComboBoxDelimiters_ValueChanged(object sender, EventArgs e)
        {
            string text = comboBoxDelimiters.Text;

            if (text != owner.Options.LastDelimiter.DisplayValue)
            {
                ValueDelimiter.ReplaceSpecificDisplaySymbolsToText(text);

                owner.Options.LastDelimiter = ValueDelimiter.ParseDelimiters(text);

                addValueToDelimiterItems(owner.Options.LastDelimiter);

                owner.Options.UserValueDelimiters = getUserValueDelimiters();

                updateComboBoxDelimiters();

                selectDelimiterToCheckedNodes(owner.Options.LastDelimiter);

                this.table.Refresh();
            }

            setCheckBoxAutoFitColumns();
        }

        /// <summary>
        /// Same steps as the value handler, so each text change that differs from LastDelimiter
        /// reparses it. updateComboBoxDelimiters detaches this handler while it rewrites the text,
        /// which stops the loop.
        /// </summary>
        private void onComboBoxDelimiters_TextChanged(object sender, EventArgs e)
        {
            string text = comboBoxDelimiters.Text;

            if (text != owner.Options.LastDelimiter.DisplayValue)
            {
                ValueDelimiter.ReplaceSpecificDisplaySymbolsToText(text);

                owner.Options.LastDelimiter = ValueDelimiter.ParseDelimiters(text);

                addValueToDelimiterItems(owner.Options.LastDelimiter);

                owner.Options.UserValueDelimiters = getUserValueDelimiters();

                updateComboBoxDelimiters();

                selectDelimiterToCheckedNodes(owner.Options.LastDelimiter);

                this.table.Refresh();
            }

            setCheckBoxAutoFitColumns();
        }

        /// <summary>
        /// Hides a list entry when its ValueDelimiter.Find rejects the typed search text; null
        /// entries and entries that are not delimiters are left visible.
        /// </summary>
        private void onComboBoxDelimiters_FilterItem(Object sender, FitlerItemEventArgs e)
        {
            if (e.Item == null)
                return;
            if (!(e.Item is ValueDelimiter))
                return;
            e.Cancel = !(e.Item as ValueDelimiter).Find(e.SearchText);
        }

        /// <summary>
        /// Both buttons go through setAllColumnsChecked, which batches the changes with the checked
        /// handler detached.
        /// </summary>
        private void onButtonSelectAll_Click(Object sender, EventArgs e)
        {
            setAllColumnsChecked(true);
        }

        private void onButtonUnselectAll_Click(Object sender, EventArgs e)
        {
            setAllColumnsChecked(false);
        }

        /// <summary>
        /// Designer component container; InitializeComponent here never assigns it, so Dispose
        /// skips it while it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private WizardStepControl wizardStepControl;
        private CheckBox checkBoxMergeNonEmptyValues;
        private CheckBox checkBoxMergeUniqueValues;
        private Label labelCombinedColumnSelectedCount;
        private Label labelDelimiders;
        private Table table;
        private TableColumn tableColumnName;
        private TableColumn tableColumnDelimiter;
        private Button buttonUnselectAll;
        private Button buttonSelectAll;
        private ComboBox comboBoxDelimiters;
        private InfoTip infoTipDuplicates;
        private InfoTip infoTipDelimiter;
        private CheckBox checkBoxAutoFitColumns;
        private InfoTip infoTipAutoFitColumns;

        /// <summary>
        /// Disposes the designer container when one exists, then the base tab.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the captions, tooltips and tip images set here are overridden after it
        /// runs by applyLanguage and the constructor's sprite assignments.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionColumnsTab));
            this.wizardStepControl = new WizardStepControl();
            this.checkBoxMergeNonEmptyValues = new CheckBox();
            this.checkBoxMergeUniqueValues = new CheckBox();
            this.labelCombinedColumnSelectedCount = new Label();
            this.table = new Table();
            this.tableColumnName = new TableColumn();
            this.tableColumnDelimiter = new TableColumn();
            this.buttonUnselectAll = new Button();
            this.buttonSelectAll = new Button();
            this.infoTipDuplicates = new InfoTip();
            this.labelDelimiders = new Label();
            this.comboBoxDelimiters = new ComboBox();
            this.infoTipDelimiter = new InfoTip();
            this.checkBoxAutoFitColumns = new CheckBox();
            this.infoTipAutoFitColumns = new InfoTip();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = XLCombineRows.AddinImages.combine_rows_step_3;
            this.wizardStepControl.CaptionText = "Choose columns with the values to merge";
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.ForeColor = Color.FromArgb(51, 51, 51);
            this.wizardStepControl.Location = new Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = PanelType.Header;
            this.wizardStepControl.Size = new Size(538, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 2;
            this.wizardStepControl.TabStop = false;
            // 
            // checkBoxMergeNonEmptyValues
            // 
            this.checkBoxMergeNonEmptyValues.AutoSize = true;
            this.checkBoxMergeNonEmptyValues.Location = new Point(205, 90);
            this.checkBoxMergeNonEmptyValues.Name = "checkBoxMergeNonEmptyValues";
            this.checkBoxMergeNonEmptyValues.Size = new Size(106, 19);
            this.checkBoxMergeNonEmptyValues.TabIndex = 1;
            this.checkBoxMergeNonEmptyValues.Text = "Skip empty cells";
            this.checkBoxMergeNonEmptyValues.UseDefaultStyle = true;
            this.checkBoxMergeNonEmptyValues.CheckedChanged += new EventHandler(this.onCheckBoxMergeNonEmpty_CheckedChanged);
            // 
            // checkBoxMergeUniqueValues
            // 
            this.checkBoxMergeUniqueValues.AutoSize = true;
            this.checkBoxMergeUniqueValues.Location = new Point(18, 90);
            this.checkBoxMergeUniqueValues.Name = "checkBoxMergeUniqueValues";
            this.checkBoxMergeUniqueValues.Size = new Size(142, 19);
            this.checkBoxMergeUniqueValues.TabIndex = 0;
            this.checkBoxMergeUniqueValues.Text = "Delete duplicate values";
            this.checkBoxMergeUniqueValues.UseDefaultStyle = true;
            this.checkBoxMergeUniqueValues.CheckedChanged += new EventHandler(this.onCheckBoxMergeUnique_CheckedChanged);
            // 
            // labelCombinedColumnSelectedCount
            // 
            this.labelCombinedColumnSelectedCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelCombinedColumnSelectedCount.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelCombinedColumnSelectedCount.LabelType = LabelType.Description;
            this.labelCombinedColumnSelectedCount.Location = new Point(337, 351);
            this.labelCombinedColumnSelectedCount.MinimumSize = new Size(22, 0);
            this.labelCombinedColumnSelectedCount.Name = "labelCombinedColumnSelectedCount";
            this.labelCombinedColumnSelectedCount.Size = new Size(219, 15);
            this.labelCombinedColumnSelectedCount.TabIndex = 48;
            this.labelCombinedColumnSelectedCount.Text = "Selected columns: 0";
            this.labelCombinedColumnSelectedCount.TextAlign = ContentAlignment.MiddleRight;
            // 
            // table
            // 
            this.table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.table.AutoHeight = true;
            this.table.AutoHeightMaxValue = 0;
            this.table.CancellActiveEditorOnLeave = false;
            this.table.ColumnHeadersVisible = true;
            this.table.Columns.Add(this.tableColumnName);
            this.table.Columns.Add(this.tableColumnDelimiter);
            this.table.EditorBehavior = TableEditorBehavior.Default;
            this.table.HeaderCheckState = CheckState.Unchecked;
            this.table.HighlightedText = null;
            this.table.Location = new Point(18, 134);
            this.table.MultiSelect = false;
            this.table.Name = "table";
            this.table.ShowCheckboxes = true;
            this.table.Size = new Size(538, 26);
            this.table.TabIndex = 3;
            this.table.UseDefaultStyle = true;
            this.table.NodeCheckedChanging += new TableCheckedChangingEventHandler(this.onTable_NodeCheckedChanging);
            this.table.NodeCheckedChanged += new TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
            this.table.NodeValueChanging += new TableValueChangingEventHandler(this.onTable_NodeValueChanging);
            this.table.NodeValueChanged += new TableValueChangedEventHandler(this.onTable_NodeValueChanged);
            this.table.BeforeEditorShown += new TableEditorEventHandler(this.onTable_BeforeEditorShown);
            this.table.AfterEditorHide += new EventHandler(this.onTable_AfterEditorHide);
            // 
            // tableColumnName
            // 
            this.tableColumnName.AllowHighlightText = true;
            this.tableColumnName.AllowSort = false;
            this.tableColumnName.Caption = "Column Name";
            this.tableColumnName.Checked = false;
            this.tableColumnName.CheckState = CheckState.Unchecked;
            this.tableColumnName.ColumnType = TableColumnType.Text;
            this.tableColumnName.FieldName = "Column Name";
            this.tableColumnName.Fixed = false;
            this.tableColumnName.FullSizeButtons = false;
            this.tableColumnName.Image = null;
            this.tableColumnName.ImageSprite = null;
            this.tableColumnName.Items = ((List<object>)(resources.GetObject("tableColumnName.Items")));
            this.tableColumnName.MaxPopupItemsCount = 10;
            this.tableColumnName.MinimumWidth = 5;
            this.tableColumnName.NullValue = "";
            this.tableColumnName.ShowHeaderCheckBox = false;
            this.tableColumnName.SortOrder = SortOrder.None;
            this.tableColumnName.TextAlign = ContentAlignment.MiddleLeft;
            this.tableColumnName.Visible = true;
            this.tableColumnName.Width = 160;
            // 
            // tableColumnDelimiter
            // 
            this.tableColumnDelimiter.AllowHighlightText = true;
            this.tableColumnDelimiter.AllowSort = false;
            this.tableColumnDelimiter.Caption = "Delimiter";
            this.tableColumnDelimiter.Checked = false;
            this.tableColumnDelimiter.CheckState = CheckState.Unchecked;
            this.tableColumnDelimiter.ColumnType = TableColumnType.ComboBox;
            this.tableColumnDelimiter.FieldName = "Delimiter";
            this.tableColumnDelimiter.Fixed = false;
            this.tableColumnDelimiter.FullSizeButtons = false;
            this.tableColumnDelimiter.Image = null;
            this.tableColumnDelimiter.ImageSprite = null;
            this.tableColumnDelimiter.Items = ((List<object>)(resources.GetObject("tableColumnDelimiter.Items")));
            this.tableColumnDelimiter.MaxPopupItemsCount = 10;
            this.tableColumnDelimiter.MinimumWidth = 5;
            this.tableColumnDelimiter.NullValue = "";
            this.tableColumnDelimiter.ShowHeaderCheckBox = false;
            this.tableColumnDelimiter.SortOrder = SortOrder.None;
            this.tableColumnDelimiter.TextAlign = ContentAlignment.MiddleLeft;
            this.tableColumnDelimiter.Visible = true;
            this.tableColumnDelimiter.Width = 122;
            // 
            // buttonUnselectAll
            // 
            this.buttonUnselectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonUnselectAll.Badge = -1;
            this.buttonUnselectAll.BadgeImage = null;
            this.buttonUnselectAll.BadgePaddings = new Padding(0);
            this.buttonUnselectAll.ButtonType = ButtonType.Secondary;
            this.buttonUnselectAll.DisabledBadgeImage = null;
            this.buttonUnselectAll.DisabledImage = null;
            this.buttonUnselectAll.DisabledImageSprite = null;
            this.buttonUnselectAll.DisableTableStyle = false;
            this.buttonUnselectAll.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonUnselectAll.Image = null;
            this.buttonUnselectAll.ImageSprite = null;
            this.buttonUnselectAll.Location = new Point(124, 348);
            this.buttonUnselectAll.Name = "buttonUnselectAll";
            this.buttonUnselectAll.Size = new Size(100, 24);
            this.buttonUnselectAll.TabIndex = 5;
            this.buttonUnselectAll.Text = "Unselect All";
            this.buttonUnselectAll.WithArrow = false;
            this.buttonUnselectAll.Click += new EventHandler(this.onButtonUnselectAll_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSelectAll.Badge = -1;
            this.buttonSelectAll.BadgeImage = null;
            this.buttonSelectAll.BadgePaddings = new Padding(0);
            this.buttonSelectAll.ButtonType = ButtonType.Secondary;
            this.buttonSelectAll.DisabledBadgeImage = null;
            this.buttonSelectAll.DisabledImage = null;
            this.buttonSelectAll.DisabledImageSprite = null;
            this.buttonSelectAll.DisableTableStyle = false;
            this.buttonSelectAll.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonSelectAll.Image = null;
            this.buttonSelectAll.ImageSprite = null;
            this.buttonSelectAll.Location = new Point(18, 348);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new Size(100, 24);
            this.buttonSelectAll.TabIndex = 4;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.WithArrow = false;
            this.buttonSelectAll.Click += new EventHandler(this.onButtonSelectAll_Click);
            // 
            // infoTipDuplicates
            // 
            this.infoTipDuplicates.AutoSize = true;
            this.infoTipDuplicates.BindControl = this.checkBoxMergeUniqueValues;
            this.infoTipDuplicates.InfoTipType = InfoTipType.Info;
            this.infoTipDuplicates.Location = new Point(160, 92);
            this.infoTipDuplicates.Name = "infoTipDuplicates";
            this.infoTipDuplicates.ShowTopLeft = false;
            this.infoTipDuplicates.Size = new Size(16, 16);
            this.infoTipDuplicates.SuperTipImage = XLCombineRows.AddinImages.combine_rows_del_dupl_values;
            this.infoTipDuplicates.TabIndex = 51;
            this.infoTipDuplicates.TabStop = false;
            this.infoTipDuplicates.Visible = false;
            // 
            // labelDelimiders
            // 
            this.labelDelimiders.AutoSize = true;
            this.labelDelimiders.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelDelimiders.LabelType = LabelType.Description;
            this.labelDelimiders.Location = new Point(351, 93);
            this.labelDelimiders.MinimumSize = new Size(22, 0);
            this.labelDelimiders.Name = "labelDelimiders";
            this.labelDelimiders.Size = new Size(93, 15);
            this.labelDelimiders.TabIndex = 52;
            this.labelDelimiders.Text = "Choose delimiter:";
            // 
            // comboBoxDelimiters
            // 
            this.comboBoxDelimiters.AllowOnlyNumbers = false;
            this.comboBoxDelimiters.AllowPopupWhenTextChanged = false;
            this.comboBoxDelimiters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxDelimiters.AutoResetErrorMode = true;
            this.comboBoxDelimiters.DescriptionWidthPercent = 65;
            this.comboBoxDelimiters.ErrorMode = TextBoxErrorMode.None;
            this.comboBoxDelimiters.IsDropDown = false;
            this.comboBoxDelimiters.IsSymbolsTyping = false;
            this.comboBoxDelimiters.Items = ((List<object>)(resources.GetObject("comboBoxDelimiters.Items")));
            this.comboBoxDelimiters.Location = new Point(468, 88);
            this.comboBoxDelimiters.MaxLength = 32767;
            this.comboBoxDelimiters.MaxPopupItemsCount = 10;
            this.comboBoxDelimiters.Name = "comboBoxDelimiters";
            this.comboBoxDelimiters.PasswordChar = '\0';
            this.comboBoxDelimiters.Placeholder = null;
            this.comboBoxDelimiters.SelectedIndex = -1;
            this.comboBoxDelimiters.ShowDropButton = true;
            this.comboBoxDelimiters.Size = new Size(88, 24);
            this.comboBoxDelimiters.TabIndex = 2;
            this.comboBoxDelimiters.UseDefaultStyle = true;
            this.comboBoxDelimiters.Value = "";
            this.comboBoxDelimiters.ValueChanged += new EventHandler(this.onComboBoxDelimiters_ValueChanged);
            this.comboBoxDelimiters.FilterItem += new FitlerItemsEventHandler(this.onComboBoxDelimiters_FilterItem);
            this.comboBoxDelimiters.TextChanged += new EventHandler(this.onComboBoxDelimiters_TextChanged);
            this.comboBoxDelimiters.KeyDown += new KeyEventHandler(this.onComboBoxDelimiters_KeyDown);
            this.comboBoxDelimiters.Leave += new EventHandler(this.onComboBoxDelimiters_Leave);
            // 
            // infoTipDelimiter
            // 
            this.infoTipDelimiter.AutoSize = true;
            this.infoTipDelimiter.BindControl = this.labelDelimiders;
            this.infoTipDelimiter.InfoTipType = InfoTipType.Info;
            this.infoTipDelimiter.Location = new Point(448, 93);
            this.infoTipDelimiter.Name = "infoTipDelimiter";
            this.infoTipDelimiter.ShowTopLeft = false;
            this.infoTipDelimiter.Size = new Size(16, 16);
            this.infoTipDelimiter.TabIndex = 53;
            this.infoTipDelimiter.TabStop = false;
            // 
            // checkBoxAutoFitColumns
            // 
            this.checkBoxAutoFitColumns.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBoxAutoFitColumns.AutoSize = true;
            this.checkBoxAutoFitColumns.Location = new Point(18, 313);
            this.checkBoxAutoFitColumns.Name = "checkBoxAutoFitColumns";
            this.checkBoxAutoFitColumns.Size = new Size(135, 19);
            this.checkBoxAutoFitColumns.TabIndex = 158;
            this.checkBoxAutoFitColumns.Text = "Avoid ##### issues";
            this.checkBoxAutoFitColumns.UseDefaultStyle = true;
            // 
            // infoTipAutoFitColumns
            // 
            this.infoTipAutoFitColumns.AutoSize = true;
            this.infoTipAutoFitColumns.BindControl = this.checkBoxAutoFitColumns;
            this.infoTipAutoFitColumns.InfoTipType = InfoTipType.Info;
            this.infoTipAutoFitColumns.Location = new Point(153, 315);
            this.infoTipAutoFitColumns.Name = "infoTipAutoFitColumns";
            this.infoTipAutoFitColumns.ShowTopLeft = false;
            this.infoTipAutoFitColumns.Size = new Size(16, 16);
            this.infoTipAutoFitColumns.TabIndex = 159;
            this.infoTipAutoFitColumns.TabStop = false;
            // 
            // ActionColumnsTab
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.checkBoxAutoFitColumns);
            this.Controls.Add(this.infoTipAutoFitColumns);
            this.Controls.Add(this.infoTipDelimiter);
            this.Controls.Add(this.comboBoxDelimiters);
            this.Controls.Add(this.labelDelimiders);
            this.Controls.Add(this.infoTipDuplicates);
            this.Controls.Add(this.buttonUnselectAll);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.table);
            this.Controls.Add(this.checkBoxMergeNonEmptyValues);
            this.Controls.Add(this.checkBoxMergeUniqueValues);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.labelCombinedColumnSelectedCount);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(5);
            this.Name = "ActionColumnsTab";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
