/*
 * Builds the wizard step where the user picks which sheet columns to merge and which delimiter
 * each one gets, and turns that choice into the ActionProcess's CombinedColumns list. FillColumns
 * loads one table row per range column, and rows whose ColumnData.Tag is set stay hidden and
 * cannot be checked. Checking a row gives it the shared LastDelimiter from the options. Editing a
 * row's delimiter, or the separator combo box, updates LastDelimiter and the saved user delimiter
 * list. The auto-fit check box follows whether any checked row uses a non-aggregate delimiter.
 * validateTable runs when the wizard validates the step; it rejects bad input with warning
 * exceptions, fills CombinedColumns and saves the options.
 */
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Classes;
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;
using Label = ObroVik.AddIns.AdxControls.Label;
using DataGridViewAutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode;
using DataGridViewCellStyle = System.Windows.Forms.DataGridViewCellStyle;
using DataGridViewTextBoxColumn = System.Windows.Forms.DataGridViewTextBoxColumn;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	public class ActionColumnsTab : CustomTab
	{
		/// <summary>
		/// Editor combo box the table has open for a delimiter cell. It is set in
		/// onTable_BeforeEditorShown and cleared in onTable_AfterEditorHide, so the key and filter
		/// handlers are detached from the same control they were attached to.
		/// </summary>
		private ComboBox comboTreeEditor;

		/// <summary>
		/// Disposed in Dispose only when it is not null.
		/// </summary>
		private IContainer components;
		WizardStepControl wizardStepControl;
		CheckBox checkBoxMergeNonEmptyValues;
		CheckBox checkBoxMergeUniqueValues;
		Label labelCombinedColumnSelectedCount;
		AdxControls.Table table;
		TableColumn tableColumnName;
		ComboBox comboBoxSeparator;
		InfoTip infoTipDuplicates;
		TableColumn tableColumnDelimiter;
		AdxControls.InfoTip infoTipDelimiter;
		AdxControls.Label labelKeepRowsMode;
		AdxControls.CheckBox checkBoxSortMerged;
		AdxControls.ComboBox comboBoxKeepRows;
		AdxControls.CheckBox checkBoxAutoFitColumns;
		AdxControls.InfoTip infoTipAutoFitColumns;
		/// <summary>
		/// First entry of the built-in delimiter list.
		/// </summary>
		private ValueDelimiter tblCombineColumns_DefaultDelimiter => Consts.ValueDelimiters[0];
		public ActionColumnsTab(crwWizard wizard) : base(true, 3, 3)
		{
			TabKindID = TabKind.ActionsTab;
			owner = wizard;
			ID = 3;

			InitializeComponent();
			wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Combine_rows_step_3;
			infoTipDuplicates.SuperTipImageSprite = AddinDPISprites.Combine_rows_del_dupl_values;
			// Initialize is posted to the owner's dispatcher rather than called here, so the
			// ParentChanged subscription is made after construction has finished.
			owner.AsyncDispatcher.PostCallback(nameof(ActionColumnsTab) + '.' + nameof(Initialize), (param) => { Initialize(); }, null, 50);
			Resize += on_Resize;
			// The delimiter lists are filled before the options are applied. The last step of the
			// fill writes Options.LastDelimiter.DisplayValue into the separator box, so
			// LastDelimiter must not be null at this point.
			fillDelimiterTypeComboBox(Consts.ValueDelimiters, owner.Options.UserValueDelimiters);
			// The item order must match KeepRowsMode, because the option is cast straight to
			// SelectedIndex and read back from it.
			comboBoxKeepRows.Items.AddRange(new[]
			{
				Localization.ui.cbKeepFirstRowsData,
				Localization.ui.cbKeepLastRowsData,
			});
			comboBoxKeepRows.SelectedIndex = (int)owner.Options.KeepRows;
			checkBoxSortMerged.Checked = owner.Options.SortMerged;
			applyLanguage();

			setCheckBoxAutoFitColumns();

			UpdateDPI();
			doSelectedChange();
		}

		void applyLanguage()
		{
			checkBoxMergeNonEmptyValues.Text = Localization.ui.cbMergeNonEmptyValuesPropertiesCaption;
			checkBoxMergeUniqueValues.Text = Localization.ui.cbMergeUniqueValuesPropertiesCaption;

			labelCombinedColumnSelectedCount.Text = Localization.ui.lblCombinedColumnSelectedCountText;
			tableColumnName.Caption = Localization.ui.colCombineColumnColumnNameCaption;
			tableColumnDelimiter.Caption = Localization.ui.colCombineColumnDelimiterCaption;
			wizardStepControl.CaptionText = Localization.ui.txtActionColumnsTab;
			labelKeepRowsMode.Text = Localization.ui.lblForUnprocessedColumns;
			checkBoxSortMerged.Text = Localization.ui.lblSortMerged;
			AdxControls.Utils.SetTooltip(infoTipDelimiter, Localization.ui.superTipDelimiters);
			checkBoxAutoFitColumns.Text = Localization.ui.AutoFitColumnsCheckboxText;
			AdxControls.Utils.SetTooltip(infoTipAutoFitColumns, null, Localization.ui.AutoFitTooltipText, null, 30000);
		}

		/// <summary>
		/// The box is ticked when hasStandardtDelimiters finds a checked row with a non-aggregate
		/// delimiter, and unticked otherwise. In both branches it stays disabled, so the user
		/// cannot change it.
		/// </summary>
		void setCheckBoxAutoFitColumns()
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
		/// Returns true at the first checked row whose delimiter is not an aggregate function.
		/// Returns false when no row is checked or every checked row uses an aggregate.
		/// </summary>
		bool hasStandardtDelimiters()
		{
			foreach (TableNode node in table.Nodes)
			{
				if (node.Checked)
				{
					var delimiter = (ValueDelimiter)node.GetValue(tableColumnDelimiter);
					if (delimiter != null && !(delimiter.IsAgregateFunction))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal override void Initialize()
		{
			ParentChanged += on_ParentChanged;
		}

		internal override bool Validate()
		{
			if (!validateTable())
				return false;

			return base.Validate();
		}

		/// <summary>
		/// When onlyRefreshText is true and rows already exist, the rows are kept and only their
		/// Tag is pointed at the current ColumnData by index. This assumes the table still has at
		/// least as many rows as RangeColumns, in the same order. Otherwise the rows are rebuilt
		/// unchecked. Either way, each row's name cell is then rewritten from RangeColumns.
		/// </summary>
		internal void FillColumns(bool onlyRefreshText)
		{
			ActionProcess action = owner.ActionProcess;
			table.BeginLoadNodes();
			try
			{
				if (onlyRefreshText && table.Nodes.Count > 0)
				{
					for (int j = 0; j < action.RangeColumns.Count; j++)
					{
						table.Nodes[j].Tag = action.RangeColumns[j];
					}
				}
				else
				{
					table.Nodes.Clear();

					foreach (ColumnData data in action.RangeColumns)
					{
						// Columns whose ColumnData.Tag is already set get a hidden row here.
						if (data.Tag == null)
						{
							table.Nodes.Add(false, data, null).Tag = data;
						}
						else
						{
							var hiddenNode = table.Nodes.Add(false, data, null);
							hiddenNode.Tag = data;
							hiddenNode.Visible = false;
						}
					}
				}
				for (int i = 0; i < action.RangeColumns.Count; i++)
				{
					table.Nodes[i].SetValue(tableColumnName, action.RangeColumns[i].Name);
				}
			}
			finally
			{
				// In finally, so the table leaves load mode even if a row update throws.
				table.EndLoadNodes();
			}
			setCheckBoxAutoFitColumns();
		}

		void doSelectedChange()
		{
			updateNodes();
			checkBoxMergeUniqueValues.Checked = owner.Options.MergeUniqueValues;
			checkBoxMergeNonEmptyValues.Checked = owner.Options.MergeNonEmptyValues;

			owner.buttonNext.Focus();
		}

		/// <summary>
		/// A row is visible only while its ColumnData.Tag is null. A row that becomes hidden is
		/// also unchecked, so it cannot reach CombinedColumns. The count label and auto-fit box are
		/// then refreshed from the new state.
		/// </summary>
		void updateNodes()
		{
			try
			{
				table.BeginLoadNodes();
				foreach (TableNode node in table.Nodes)
				{
					if (node.Tag != null)
					{
						node.Visible = (node.Tag as ColumnData).Tag == null;
						if (!node.Visible)
						{
							node.Checked = false;
						}
					}
				}
			}
			finally
			{
				table.EndLoadNodes();
			}

			refreshCountLabels();
			setCheckBoxAutoFitColumns();
		}

		#region Delimiter

		/// <summary>
		/// Looks for an exact, case-sensitive match on DisplayValue among the built-in delimiters.
		/// Any other text becomes a new user delimiter whose real text has the display symbols
		/// converted back, so display text containing ui.SymbolSpace yields a delimiter holding a
		/// real space.
		/// </summary>
		public static ValueDelimiter parseDelimiters(string delimiterDisplayValue, bool isUserDelimiter = false)
		{
			foreach (ValueDelimiter delimiter in Consts.ValueDelimiters)
			{
				if (delimiter.DisplayValue == delimiterDisplayValue)
				{
					return delimiter;
				}
			}

			// create user delimiter
			return new ValueDelimiter(ReplaceSpecificDisplaySymbolsToText(delimiterDisplayValue), delimiterDisplayValue, 0, true, AggregateFunction.NONE, false);
		}

		/// <summary>
		/// Inverse of ReplaceSpecificTextSymbolsToDisplay. Space and new line are shown as visible
		/// symbols in the UI and stored as real characters.
		/// </summary>
		public static string ReplaceSpecificDisplaySymbolsToText(string delimiterDisplayValue)
		{
			return delimiterDisplayValue.Replace(ui.SymbolSpace, " ").Replace(ui.SymbolNewLine, "\n");
		}

		public static string ReplaceSpecificTextSymbolsToDisplay(string delimiterTextValue)
		{
			return delimiterTextValue.Replace(" ", ui.SymbolSpace).Replace("\n", ui.SymbolNewLine);
		}

		#endregion

		#region Columns

		/// <summary>
		/// NodeCheckedChanged is detached during the loop. Otherwise its handler would run once per
		/// row, overwrite every row's delimiter with LastDelimiter and refresh the labels each
		/// time. setNodeChecked keeps any delimiter a row already has. Hidden rows are skipped.
		/// </summary>
		void setAllColumnsChecked(bool checkedValue)
		{
			table.BeginLoadNodes();
			table.NodeCheckedChanged -= onTable_NodeCheckedChanged;
			try
			{
				foreach (TableNode node in table.Nodes)
				{
					if (node.Visible)
					{
						setNodeChecked(node, checkedValue);
					}
				}
			}
			finally
			{
				table.EndLoadNodes();
				table.NodeCheckedChanged += onTable_NodeCheckedChanged;
			}
			refreshCountLabels();
			setCheckBoxAutoFitColumns();
		}

		#endregion

		#region delimiter

		/// <summary>
		/// Built-in delimiters come first, then user delimiters, and an item is skipped if it is
		/// already in the table column's list. Each accepted item goes to both lists, so the two
		/// lists start with the same contents.
		/// </summary>
		void fillDelimiterTypeComboBox(System.Collections.Generic.IEnumerable<ValueDelimiter> values, System.Collections.Generic.IEnumerable<ValueDelimiter> userDelimiters = null)
		{
			tableColumnDelimiter.Items.Clear();
			comboBoxSeparator.Items.Clear();
			
			foreach (var valueDelimiter in values)
			{
				if (!tableColumnDelimiter.Items.Contains(valueDelimiter))
				{
					tableColumnDelimiter.Items.Add(valueDelimiter);
					comboBoxSeparator.Items.Add(valueDelimiter);
				}
			}

			if (userDelimiters != null)
			{
				foreach (var userDelimiter in userDelimiters)
				{
					if (!tableColumnDelimiter.Items.Contains(userDelimiter))
					{
						tableColumnDelimiter.Items.Add(userDelimiter);
						comboBoxSeparator.Items.Add(userDelimiter);
					}
				}
			}

			UpdateComboBoxSeparator();
		}

		/// <summary>
		/// Collects the user-defined delimiters from the separator list, without repeats as judged
		/// by List.Contains. The result is what gets stored in Options.UserValueDelimiters.
		/// </summary>
		ValueDelimiter[] getUserValueDelimiters()
		{
			System.Collections.Generic.List<object> separators = comboBoxSeparator.Items;
			System.Collections.Generic.List<ValueDelimiter> result = new System.Collections.Generic.List<ValueDelimiter>();
			foreach (ValueDelimiter delimiter in separators)
			{
				if (delimiter.IsUserDefinedDelimiter && !result.Contains(delimiter))
					result.Add(delimiter);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Compares the lowercased ToString of each existing item with the lowercased DisplayValue
		/// of the new one. A case-only variant of an existing entry is therefore not added, and the
		/// method returns false. It returns true only when the value is new.
		/// </summary>
		bool addValueToDelimiterItems(ValueDelimiter value)
		{
			if (value == null)
				return false;

			bool result = false;
			System.Collections.Generic.List<object> separators = comboBoxSeparator.Items;
			System.Collections.Generic.List<string> lowerStrings = new System.Collections.Generic.List<string>();
			foreach (var item in separators)
			{
				lowerStrings.Add(item.ToString().ToLowerInvariant());
			}
			string lowerString = value.DisplayValue.ToLowerInvariant();

			if (!lowerStrings.Contains(lowerString))
			{
				// Once the list holds more than 17 items, the first user-added entry is removed
				// before the new one is added. That entry sits right after the built-ins, at index
				// Consts.ValueDelimiters.Count. For example, 18 items drop to 17 and return to 18.
				// The table column's list is not trimmed.
				if (separators.Count > 17 && Consts.ValueDelimiters.Count < separators.Count)
					separators.RemoveAt(Consts.ValueDelimiters.Count);
				value.IsUserDefinedDelimiter = true;
				if (!separators.Contains(value))
					separators.Add(value);
				if (!tableColumnDelimiter.Items.Contains(value))
					tableColumnDelimiter.Items.Add(value);
				result = true;
			}

			return result;
		}
		#endregion

		/// <summary>
		/// The first pass throws a warning at the first checked row with no delimiter, and focuses
		/// that row. A second warning is thrown when nothing is checked. Only after both checks
		/// pass is CombinedColumns cleared and rebuilt, so a rejected step leaves the previous list
		/// untouched.
		/// </summary>
		bool validateTable()
		{
			ActionProcess action = owner.ActionProcess;

			int checkedCount = 0;
			foreach (TableNode node in table.Nodes)
			{
				if (node.Checked)
				{
					checkedCount++;
					object val = node.GetValue(tableColumnDelimiter);
					if (val == null || val is string && string.IsNullOrEmpty(val as string))
					{
						node.Focused = true;
						throw new EAdxExcelAddinWarning(Localization.messages.msgWarningCombineColumnsFillDelimiter);
					}
				}
			}

			if (checkedCount < 1)
			{
				throw new EAdxExcelAddinWarning(Localization.messages.msgWarningCombineColumnsNoColumnsSelected);
			}

			action.CombinedColumns.Clear();
			var AddAggregateFunctions = false;
			foreach (TableNode node in table.Nodes)
			{
				if (node.Checked)
				{
					ValueDelimiter delimiter = node.GetValue(tableColumnDelimiter) as ValueDelimiter;
					// Set to true when any checked row uses a non-aggregate delimiter, even though
					// the variable name says otherwise.
					if (!delimiter.IsAgregateFunction) { AddAggregateFunctions = true; }
					action.CombinedColumns.Add(new CombinedColumnsItem(node.Tag as ColumnData, delimiter));
				}
			}
			// Auto-fit is requested only when the check box is ticked and at least one
			// non-aggregate delimiter is present.
			action.AutoFitColumns = AddAggregateFunctions && checkBoxAutoFitColumns.Checked;

			owner.Options.LastDelimiter = comboBoxSeparator.Tag as ValueDelimiter;
			owner.Options.Save();

			return true;
		}

		/// <summary>
		/// Checking a row fills its delimiter only if it has none, so an existing choice survives.
		/// Unchecking clears the delimiter, which keeps the rule that only checked rows carry one.
		/// </summary>
		void setNodeChecked(TableNode node, bool checkedValue)
		{
			node.Checked = checkedValue;
			if (checkedValue)
			{
				if (node.GetValue(tableColumnDelimiter) == null)
				{
					node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
				}
			}
			else
			{
				node.SetValue(tableColumnDelimiter, null);
			}
		}

		int getVisibleNodesCount()
		{
			int count = 0;
			foreach (TableNode node in table.Nodes)
			{
				if (node.Visible)
					count++;
			}
			return count;
		}

		void refreshCountLabels()
		{
			// Shows the checked count against the visible count, so hidden rows are not included
			// in the total.
			labelCombinedColumnSelectedCount.Text = string.Format(ui.SelectedColumnsFormat, table.CheckedNodesCount, getVisibleNodesCount());
		}

		void selectDelimiterToCheckedNodes(ValueDelimiter delimiter)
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
				}
			}
			finally
			{
				table.EndLoadNodes();
			}
		}

		void resizeTree(AdxControls.Table treeList)
		{
			// The table may grow down to its parent's height, less its own top and a bottom margin
			// scaled to the current DPI.
			treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset112, DPI);
		}

		#region Event handlers
		void on_Resize(object sender, EventArgs e)
		{
			resizeTree(table);
		}

		void on_ParentChanged(object sender, EventArgs e)
		{
			if (Parent == null)
				return;
			doSelectedChange();
		}

		/// <summary>
		/// These handlers write check box and combo box states straight into owner.Options.
		/// </summary>
		void onCheckBoxMergeNonEmpty_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.MergeNonEmptyValues = (sender as CheckBox).Checked;
		}

		void onCheckBoxMergeUnique_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.MergeUniqueValues = (sender as CheckBox).Checked;
		}

		/// <summary>
		/// A typed string is turned into a ValueDelimiter before it is stored, so the delimiter
		/// column holds delimiter objects. Unchanged text cancels the edit. A built-in whose
		/// DisplayValue matches, ignoring case, is reused; otherwise a new user delimiter is built
		/// from the text with its display symbols converted.
		/// </summary>
		void onTable_NodeValueChanging(object sender, TableValueChangingEventArgs e)
		{
			bool found = false;
			if (e.NewValue != null && e.NewValue is string)
			{
				if (e.NewValue.ToString() == e.OldValue.ToString())
				{
					e.Cancel = true;
					return;
				}
				foreach (ValueDelimiter delimiter in Consts.ValueDelimiters)
				{
					if (string.Compare(e.NewValue.ToString(), delimiter.DisplayValue, true) == 0)
					{
						e.NewValue = delimiter;
						found = true;
						break;
					}
				}
				if (!found)
				{
					string textDelim = ReplaceSpecificDisplaySymbolsToText(e.NewValue.ToString());
					e.NewValue = new ValueDelimiter(textDelim, e.NewValue.ToString(), 0, true, AggregateFunction.NONE, false);
				}
			}
		}

		void UpdateComboBoxSeparator()
		{
			// The handlers are detached while Text and Value are set in code. Otherwise
			// onComboBoxSeparator_ValueChanged and onComboBoxSeparator_TextChanged would fire and
			// call back into this method.
			comboBoxSeparator.ValueChanged -= onComboBoxSeparator_ValueChanged;
			comboBoxSeparator.TextChanged -= onComboBoxSeparator_TextChanged;
			comboBoxSeparator.Text = owner.Options.LastDelimiter.DisplayValue;
			comboBoxSeparator.Tag = owner.Options.LastDelimiter;
			comboBoxSeparator.Value = owner.Options.LastDelimiter;
			comboBoxSeparator.TextChanged += onComboBoxSeparator_TextChanged;
			comboBoxSeparator.ValueChanged += onComboBoxSeparator_ValueChanged;
		}

		/// <summary>
		/// A delimiter picked in a row becomes the shared LastDelimiter, is shown in the separator
		/// box, and is added to both lists and saved as a user delimiter. LastDelimiter is updated
		/// before the row is checked, so when onTable_NodeCheckedChanged writes LastDelimiter into
		/// the newly checked row, it writes this same delimiter.
		/// </summary>
		void onTable_NodeValueChanged(object sender, TableValueChangedEventArgs e)
		{
			ValueDelimiter delimiter = e.Node.GetValue(tableColumnDelimiter) as ValueDelimiter;
			if (delimiter != null)
			{
				owner.Options.LastDelimiter = delimiter;
				UpdateComboBoxSeparator();

				// add value to delimiter items
				addValueToDelimiterItems(owner.Options.LastDelimiter);
				owner.Options.UserValueDelimiters = getUserValueDelimiters();

				// set checked
				if (!e.Node.Checked)
				{
					e.Node.Checked = true;
				}
			}
			setCheckBoxAutoFitColumns();
		}

		void onTable_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
		{
			// Hidden rows belong to columns whose ColumnData.Tag is set, and they cannot be
			// checked.
			if (!e.Node.Visible)
			{
				e.Cancel = true;
			}
		}

		void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
		{
			// Header clicks are left to onTable_HeaderCheckedChanged, which updates all rows in
			// one batch.
			if (e.CheckedFromHeader)
				return;
			owner.Options.UserValueDelimiters = getUserValueDelimiters();
			// Unlike setNodeChecked, this handler always overwrites the row's delimiter with
			// LastDelimiter.
			if (e.Node.Checked)
			{
				e.Node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
			}
			else
			{
				e.Node.SetValue(tableColumnDelimiter, null);
			}

			refreshCountLabels();
			setCheckBoxAutoFitColumns();
		}

		void onTable_HeaderCheckedChanged(object sender, TableCheckedChangedEventArgs e)
		{
			table.BeginLoadNodes();
			try
			{
				foreach (TableNode node in table.Nodes)
				{
					if (node.Visible)
					{
						if (node.Checked)
						{
							node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
						}
						else
						{
							node.SetValue(tableColumnDelimiter, null);
						}
					}
				}
			}
			finally
			{
				table.EndLoadNodes();
			}
			refreshCountLabels();
			setCheckBoxAutoFitColumns();
		}

		/// <summary>
		/// An empty editor is pre-filled with LastDelimiter. The editor also gets the same filter
		/// and key handlers as the separator box, so typed spaces and Alt+Enter behave the same in
		/// the cell.
		/// </summary>
		void onTable_BeforeEditorShown(object sender, TableEditorEventArgs e)
		{
			if (e.EditControl == null)
				return;

			if (!(e.EditControl is ComboBox))
				return;

			comboTreeEditor = e.EditControl as ComboBox;
			if (comboTreeEditor != null)
			{
				comboTreeEditor.AllowPopupWhenTextChanged = false;
				if (comboTreeEditor.Text == string.Empty)
				{
					e.Node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
					comboTreeEditor.Text = owner.Options.LastDelimiter.DisplayValue;
				}
				comboTreeEditor.FilterItem += onComboBoxSeparator_FilterItem;
				comboTreeEditor.KeyDown += onComboBoxSeparator_KeyDown;
			}

		}

		void onTable_AfterEditorHide(object sender, EventArgs e)
		{
			if (comboTreeEditor != null)
			{
				comboTreeEditor.FilterItem -= onComboBoxSeparator_FilterItem;
				comboTreeEditor.KeyDown -= onComboBoxSeparator_KeyDown;
				comboTreeEditor = null;
			}
		}

		/// <summary>
		/// Alt+Enter selects a new-line delimiter. A space press inserts ui.SymbolSpace at the
		/// caret instead, replacing any selected text. For example, text "ab" with the caret at 1
		/// becomes "a" + SymbolSpace + "b", and the caret moves past the inserted symbol.
		/// </summary>
		void onComboBoxSeparator_KeyDown(object sender, KeyEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox != null)
			{
				if (e.Alt && e.KeyCode == Keys.Return)
				{
					comboBox.Tag = new ValueDelimiter(ui.SymbolNewLine, "\n", 4, false, AggregateFunction.NONE, false);
					comboBox.Value = new ValueDelimiter(ui.SymbolNewLine, "\n", 4, false, AggregateFunction.NONE, false);
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
				string newText = null;
				switch (e.KeyCode)
				{
					case Keys.Space:
						newText = ui.SymbolSpace;
						break;
				}
				if (!string.IsNullOrEmpty(newText))
				{
					string oldText = comboBox.Text;
					int oldPos = comboBox.InnerTextBox.SelectionStart;
					if (comboBox.InnerTextBox.SelectionLength > 0)
						oldText = oldText.Remove(comboBox.InnerTextBox.SelectionStart, comboBox.InnerTextBox.SelectionLength);
					comboBox.Text = oldText.Insert(oldPos, newText);
					comboBox.InnerTextBox.SelectionStart = oldPos + newText.Length;
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
			}
		}

		/// <summary>
		/// When the text differs from LastDelimiter, it is parsed, stored, added to the lists and
		/// applied to every checked row. Empty text falls back to the first item in the list.
		/// </summary>
		void onComboBoxSeparator_Leave(object sender, EventArgs e)
		{
			if (owner == null)
				return;
			if (owner.Options == null)
				return;

			string text = comboBoxSeparator.Text;
			if (text != owner.Options.LastDelimiter.DisplayValue)
			{
				if (string.IsNullOrEmpty(text))
				{
					text = comboBoxSeparator.Items[0].ToString();
				}
				ReplaceSpecificDisplaySymbolsToText(text);
				owner.Options.LastDelimiter = parseDelimiters(text);
				addValueToDelimiterItems(owner.Options.LastDelimiter);
				owner.Options.UserValueDelimiters = getUserValueDelimiters();
				UpdateComboBoxSeparator();

				selectDelimiterToCheckedNodes(owner.Options.LastDelimiter);
			}
			setCheckBoxAutoFitColumns();
		}

		/// <summary>
		/// Same steps as onComboBoxSeparator_Leave, but without the fallback for empty text.
		/// </summary>
		void onComboBoxSeparator_ValueChanged(object sender, EventArgs e)
		{
			string text = comboBoxSeparator.Text;
			if (text != owner.Options.LastDelimiter.DisplayValue)
			{
				ReplaceSpecificDisplaySymbolsToText(text);
				owner.Options.LastDelimiter = parseDelimiters(text);
				addValueToDelimiterItems(owner.Options.LastDelimiter);
				owner.Options.UserValueDelimiters = getUserValueDelimiters();
				UpdateComboBoxSeparator();

				selectDelimiterToCheckedNodes(owner.Options.LastDelimiter);
			}
			setCheckBoxAutoFitColumns();
		}

		/// <summary>
		/// Applies the delimiter parsed from the live text to the checked rows without changing
		/// LastDelimiter or the lists. Empty text is ignored.
		/// </summary>
		void onComboBoxSeparator_TextChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(comboBoxSeparator.Text))
				return;

			string text = comboBoxSeparator.Text;

			ReplaceSpecificDisplaySymbolsToText(text);
			selectDelimiterToCheckedNodes(parseDelimiters(text));
			setCheckBoxAutoFitColumns();
		}

		/// <summary>
		/// Items that are not delimiters always stay in the list. A delimiter is hidden when its
		/// Find returns false for the search text.
		/// </summary>
		void onComboBoxSeparator_FilterItem(object sender, FitlerItemEventArgs e)
		{
			if (e.Item == null)
				return;
			if (!(e.Item is ValueDelimiter))
				return;

			e.Cancel = !(e.Item as ValueDelimiter).Find(e.SearchText);
		}

		void onButtonSelectAll_Click(object sender, EventArgs e)
		{
			setAllColumnsChecked(true);
		}

		void onButtonUnselectAll_Click(object sender, EventArgs e)
		{
			setAllColumnsChecked(false);
		}

		void onCheckBoxSortMerged_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.SortMerged = checkBoxSortMerged.Checked;
		}

		void onComboBoxKeepRows_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The index is reduced modulo 2 before it is cast, so with the two items added in the
			// constructor, index 0 and 1 map directly to KeepRowsMode.
			owner.Options.KeepRows = (KeepRowsMode)(comboBoxKeepRows.SelectedIndex % 2);
		}

		void comboBoxSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			setCheckBoxAutoFitColumns();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, places them and wires their events. The Items of the name column,
		/// the delimiter column and both combo boxes are loaded from the resources. The
		/// NodeCheckedChanged subscription made here is the one setAllColumnsChecked removes and
		/// restores.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionColumnsTab));
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.checkBoxMergeNonEmptyValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxMergeUniqueValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelCombinedColumnSelectedCount = new ObroVik.AddIns.AdxControls.Label();
            this.table = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnDelimiter = new ObroVik.AddIns.AdxControls.TableColumn();
            this.infoTipDuplicates = new ObroVik.AddIns.AdxControls.InfoTip();
            this.comboBoxSeparator = new ObroVik.AddIns.AdxControls.ComboBox();
            this.infoTipDelimiter = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelKeepRowsMode = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxSortMerged = new ObroVik.AddIns.AdxControls.CheckBox();
            this.comboBoxKeepRows = new ObroVik.AddIns.AdxControls.ComboBox();
            this.checkBoxAutoFitColumns = new ObroVik.AddIns.AdxControls.CheckBox();
            this.infoTipAutoFitColumns = new ObroVik.AddIns.AdxControls.InfoTip();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = AddinImages.combine_rows_step_3;
            this.wizardStepControl.CaptionText = "Choose columns with the values to merge";
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ((ObroVik.AddIns.AdxControls.PanelType)(1));
            this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 2;
            this.wizardStepControl.TabStop = false;
            // 
            // checkBoxMergeNonEmptyValues
            // 
            this.checkBoxMergeNonEmptyValues.AutoSize = true;
            this.checkBoxMergeNonEmptyValues.Location = new System.Drawing.Point(185, 88);
            this.checkBoxMergeNonEmptyValues.Name = "checkBoxMergeNonEmptyValues";
            this.checkBoxMergeNonEmptyValues.Size = new System.Drawing.Size(106, 19);
            this.checkBoxMergeNonEmptyValues.TabIndex = 1;
            this.checkBoxMergeNonEmptyValues.Text = "Skip empty cells";
            this.checkBoxMergeNonEmptyValues.UseDefaultStyle = true;
            this.checkBoxMergeNonEmptyValues.CheckedChanged += new System.EventHandler(this.onCheckBoxMergeNonEmpty_CheckedChanged);
            // 
            // checkBoxMergeUniqueValues
            // 
            this.checkBoxMergeUniqueValues.AutoSize = true;
            this.checkBoxMergeUniqueValues.Location = new System.Drawing.Point(17, 88);
            this.checkBoxMergeUniqueValues.Name = "checkBoxMergeUniqueValues";
            this.checkBoxMergeUniqueValues.Size = new System.Drawing.Size(142, 19);
            this.checkBoxMergeUniqueValues.TabIndex = 0;
            this.checkBoxMergeUniqueValues.Text = "Delete duplicate values";
            this.checkBoxMergeUniqueValues.UseDefaultStyle = true;
            this.checkBoxMergeUniqueValues.CheckedChanged += new System.EventHandler(this.onCheckBoxMergeUnique_CheckedChanged);
            // 
            // labelCombinedColumnSelectedCount
            // 
            this.labelCombinedColumnSelectedCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCombinedColumnSelectedCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelCombinedColumnSelectedCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.FormItem;
            this.labelCombinedColumnSelectedCount.Location = new System.Drawing.Point(448, 351);
            this.labelCombinedColumnSelectedCount.MinimumSize = new System.Drawing.Size(22, 0);
            this.labelCombinedColumnSelectedCount.Name = "labelCombinedColumnSelectedCount";
            this.labelCombinedColumnSelectedCount.Size = new System.Drawing.Size(108, 15);
            this.labelCombinedColumnSelectedCount.TabIndex = 48;
            this.labelCombinedColumnSelectedCount.Text = "Selected columns: 0";
            this.labelCombinedColumnSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // table
            // 
            this.table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.table.AutoHeight = true;
            this.table.AutoHeightMaxValue = 0;
            this.table.CancellActiveEditorOnLeave = false;
            this.table.ColumnHeadersVisible = true;
            this.table.Columns.Add(this.tableColumnName);
            this.table.Columns.Add(this.tableColumnDelimiter);
            this.table.EditorBehavior = ((ObroVik.AddIns.AdxControls.TableEditorBehavior)(0));
            this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.table.HighlightedText = null;
            this.table.Location = new System.Drawing.Point(18, 132);
            this.table.MultiSelect = false;
            this.table.Name = "table";
            this.table.ShowCheckboxes = true;
            this.table.Size = new System.Drawing.Size(538, 26);
            this.table.TabIndex = 3;
            this.table.UseDefaultStyle = true;
            this.table.HeaderCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_HeaderCheckedChanged);
            this.table.NodeCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.onTable_NodeCheckedChanging);
            this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
            this.table.NodeValueChanging += new ObroVik.AddIns.AdxControls.TableValueChangingEventHandler(this.onTable_NodeValueChanging);
            this.table.NodeValueChanged += new ObroVik.AddIns.AdxControls.TableValueChangedEventHandler(this.onTable_NodeValueChanged);
            this.table.BeforeEditorShown += new ObroVik.AddIns.AdxControls.TableEditorEventHandler(this.onTable_BeforeEditorShown);
            this.table.AfterEditorHide += new System.EventHandler(this.onTable_AfterEditorHide);
            // 
            // tableColumnName
            // 
            this.tableColumnName.AllowHighlightText = true;
            this.tableColumnName.AllowSort = false;
            this.tableColumnName.Caption = "Column Name";
            this.tableColumnName.Checked = false;
            this.tableColumnName.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnName.ColumnType = ((ObroVik.AddIns.AdxControls.TableColumnType)(0));
            this.tableColumnName.FieldName = "Column Name";
            this.tableColumnName.Fixed = false;
            this.tableColumnName.FullSizeButtons = false;
            this.tableColumnName.Image = null;
            this.tableColumnName.ImageSprite = null;
            this.tableColumnName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnName.Items")));
            this.tableColumnName.MaxPopupItemsCount = 10;
            this.tableColumnName.MinimumWidth = 5;
            this.tableColumnName.NullValue = "";
            this.tableColumnName.ShowHeaderCheckBox = false;
            this.tableColumnName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnName.Visible = true;
            this.tableColumnName.Width = 160;
            // 
            // tableColumnDelimiter
            // 
            this.tableColumnDelimiter.AllowHighlightText = true;
            this.tableColumnDelimiter.AllowSort = false;
            this.tableColumnDelimiter.Caption = "Delimiter";
            this.tableColumnDelimiter.Checked = false;
            this.tableColumnDelimiter.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnDelimiter.ColumnType = ((ObroVik.AddIns.AdxControls.TableColumnType)(4));
            this.tableColumnDelimiter.FieldName = "Delimiter";
            this.tableColumnDelimiter.Fixed = false;
            this.tableColumnDelimiter.FullSizeButtons = false;
            this.tableColumnDelimiter.Image = null;
            this.tableColumnDelimiter.ImageSprite = null;
            this.tableColumnDelimiter.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnDelimiter.Items")));
            this.tableColumnDelimiter.MaxPopupItemsCount = 10;
            this.tableColumnDelimiter.MinimumWidth = 5;
            this.tableColumnDelimiter.NullValue = "";
            this.tableColumnDelimiter.ShowHeaderCheckBox = false;
            this.tableColumnDelimiter.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnDelimiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnDelimiter.Visible = true;
            this.tableColumnDelimiter.Width = 122;
            // 
            // infoTipDuplicates
            // 
            this.infoTipDuplicates.AutoSize = true;
            this.infoTipDuplicates.BindControl = this.checkBoxMergeUniqueValues;
            this.infoTipDuplicates.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Helpicon;
            this.infoTipDuplicates.Location = new System.Drawing.Point(159, 90);
            this.infoTipDuplicates.Name = "infoTipDuplicates";
            this.infoTipDuplicates.ShowTopLeft = false;
            this.infoTipDuplicates.Size = new System.Drawing.Size(16, 16);
            this.infoTipDuplicates.SuperTipImage = AddinImages.combine_rows_del_dupl_values;
            this.infoTipDuplicates.TabIndex = 51;
            this.infoTipDuplicates.TabStop = false;
            // 
            // comboBoxSeparator
            // 
            this.comboBoxSeparator.AllowOnlyNumbers = false;
            this.comboBoxSeparator.AllowPopupWhenTextChanged = false;
            this.comboBoxSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSeparator.AutoResetErrorMode = true;
            this.comboBoxSeparator.DescriptionWidthPercent = 65;
            this.comboBoxSeparator.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.comboBoxSeparator.IsDropDown = false;
            this.comboBoxSeparator.IsSymbolsTyping = false;
            this.comboBoxSeparator.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxSeparator.Items")));
            this.comboBoxSeparator.Location = new System.Drawing.Point(468, 86);
            this.comboBoxSeparator.MaxLength = 32767;
            this.comboBoxSeparator.MaxPopupItemsCount = 10;
            this.comboBoxSeparator.Name = "comboBoxSeparator";
            this.comboBoxSeparator.PasswordChar = '\0';
            this.comboBoxSeparator.Placeholder = null;
            this.comboBoxSeparator.SelectedIndex = -1;
            this.comboBoxSeparator.ShowDropButton = true;
            this.comboBoxSeparator.Size = new System.Drawing.Size(88, 24);
            this.comboBoxSeparator.TabIndex = 2;
            this.comboBoxSeparator.UseDefaultStyle = true;
            this.comboBoxSeparator.Value = "";
            this.comboBoxSeparator.ValueChanged += new System.EventHandler(this.onComboBoxSeparator_ValueChanged);
            this.comboBoxSeparator.SelectedIndexChanged += new System.EventHandler(this.comboBoxSeparator_SelectedIndexChanged);
            this.comboBoxSeparator.FilterItem += new ObroVik.AddIns.AdxControls.FitlerItemsEventHandler(this.onComboBoxSeparator_FilterItem);
            this.comboBoxSeparator.TextChanged += new System.EventHandler(this.onComboBoxSeparator_TextChanged);
            this.comboBoxSeparator.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onComboBoxSeparator_KeyDown);
            this.comboBoxSeparator.Leave += new System.EventHandler(this.onComboBoxSeparator_Leave);
            // 
            // infoTipDelimiter
            // 
            this.infoTipDelimiter.AutoSize = true;
            this.infoTipDelimiter.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Helpicon;
            this.infoTipDelimiter.Location = new System.Drawing.Point(448, 90);
            this.infoTipDelimiter.Name = "infoTipDelimiter";
            this.infoTipDelimiter.ShowTopLeft = false;
            this.infoTipDelimiter.Size = new System.Drawing.Size(16, 16);
            this.infoTipDelimiter.TabIndex = 53;
            this.infoTipDelimiter.TabStop = false;
            // 
            // labelKeepRowsMode
            // 
            this.labelKeepRowsMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelKeepRowsMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelKeepRowsMode.LabelType = ObroVik.AddIns.AdxControls.LabelType.FormItem;
            this.labelKeepRowsMode.Location = new System.Drawing.Point(17, 351);
            this.labelKeepRowsMode.MinimumSize = new System.Drawing.Size(22, 0);
            this.labelKeepRowsMode.Name = "labelKeepRowsMode";
            this.labelKeepRowsMode.Size = new System.Drawing.Size(147, 15);
            this.labelKeepRowsMode.TabIndex = 54;
            this.labelKeepRowsMode.Text = "For unprocessed columns:";
            this.labelKeepRowsMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxSortMerged
            // 
            this.checkBoxSortMerged.AutoSize = true;
            this.checkBoxSortMerged.Location = new System.Drawing.Point(317, 88);
            this.checkBoxSortMerged.Name = "checkBoxSortMerged";
            this.checkBoxSortMerged.Size = new System.Drawing.Size(122, 19);
            this.checkBoxSortMerged.TabIndex = 55;
            this.checkBoxSortMerged.Text = "Sort merged values";
            this.checkBoxSortMerged.UseDefaultStyle = true;
            this.checkBoxSortMerged.CheckedChanged += new System.EventHandler(this.onCheckBoxSortMerged_CheckedChanged);
            // 
            // comboBoxKeepRows
            // 
            this.comboBoxKeepRows.AllowOnlyNumbers = false;
            this.comboBoxKeepRows.AllowPopupWhenTextChanged = false;
            this.comboBoxKeepRows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxKeepRows.AutoResetErrorMode = true;
            this.comboBoxKeepRows.DescriptionWidthPercent = 65;
            this.comboBoxKeepRows.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.comboBoxKeepRows.IsDropDown = true;
            this.comboBoxKeepRows.IsSymbolsTyping = false;
            this.comboBoxKeepRows.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxKeepRows.Items")));
            this.comboBoxKeepRows.Location = new System.Drawing.Point(166, 348);
            this.comboBoxKeepRows.MaxLength = 32767;
            this.comboBoxKeepRows.MaxPopupItemsCount = 10;
            this.comboBoxKeepRows.Name = "comboBoxKeepRows";
            this.comboBoxKeepRows.PasswordChar = '\0';
            this.comboBoxKeepRows.Placeholder = null;
            this.comboBoxKeepRows.SelectedIndex = -1;
            this.comboBoxKeepRows.ShowDropButton = true;
            this.comboBoxKeepRows.Size = new System.Drawing.Size(136, 24);
            this.comboBoxKeepRows.TabIndex = 56;
            this.comboBoxKeepRows.UseDefaultStyle = true;
            this.comboBoxKeepRows.Value = "";
            this.comboBoxKeepRows.SelectedIndexChanged += new System.EventHandler(this.onComboBoxKeepRows_SelectedIndexChanged);
            // 
            // checkBoxAutoFitColumns
            // 
            this.checkBoxAutoFitColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxAutoFitColumns.AutoSize = true;
            this.checkBoxAutoFitColumns.Location = new System.Drawing.Point(17, 317);
            this.checkBoxAutoFitColumns.Name = "checkBoxAutoFitColumns";
            this.checkBoxAutoFitColumns.Size = new System.Drawing.Size(135, 19);
            this.checkBoxAutoFitColumns.TabIndex = 156;
            this.checkBoxAutoFitColumns.Text = "Avoid ##### issues";
            this.checkBoxAutoFitColumns.UseDefaultStyle = true;
            // 
            // infoTipAutoFitColumns
            // 
            this.infoTipAutoFitColumns.AutoSize = true;
            this.infoTipAutoFitColumns.BindControl = this.checkBoxAutoFitColumns;
            this.infoTipAutoFitColumns.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Helpicon;
            this.infoTipAutoFitColumns.Location = new System.Drawing.Point(152, 319);
            this.infoTipAutoFitColumns.Name = "infoTipAutoFitColumns";
            this.infoTipAutoFitColumns.ShowTopLeft = false;
            this.infoTipAutoFitColumns.Size = new System.Drawing.Size(16, 16);
            this.infoTipAutoFitColumns.TabIndex = 157;
            this.infoTipAutoFitColumns.TabStop = false;
            // 
            // ActionColumnsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.checkBoxAutoFitColumns);
            this.Controls.Add(this.infoTipAutoFitColumns);
            this.Controls.Add(this.comboBoxKeepRows);
            this.Controls.Add(this.checkBoxSortMerged);
            this.Controls.Add(this.labelKeepRowsMode);
            this.Controls.Add(this.infoTipDelimiter);
            this.Controls.Add(this.comboBoxSeparator);
            this.Controls.Add(this.infoTipDuplicates);
            this.Controls.Add(this.table);
            this.Controls.Add(this.checkBoxMergeNonEmptyValues);
            this.Controls.Add(this.checkBoxMergeUniqueValues);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.labelCombinedColumnSelectedCount);
            this.Name = "ActionColumnsTab";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
