using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Localization;

namespace ObroVik.AddIns.XLDupRemover
{
	/// <summary>A wizard step: its caption over a column of controls.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ChoiceTab : CustomTab
	{
		/// <summary>
		/// Docked at the top with a fixed height of 60, leaving the rest of the tab to the choices
		/// panel.
		/// </summary>
		protected readonly WizardStepControl wizardStepControl = new WizardStepControl { Dock = DockStyle.Top, Height = 60 };
		/// <summary>
		/// No wrapping and auto-scroll keep a single column that scrolls when the choices outgrow
		/// the tab.
		/// </summary>
		protected readonly FlowLayoutPanel panelChoices = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(20, 0, 0, 0) };

		internal ChoiceTab(DrwWizard wizard, TabKind kind, int step, int steps, string caption) : base(true, step, steps)
		{
			owner = wizard;
			TabKindID = kind;
			wizardStepControl.CaptionText = caption;
			// WinForms docks the last-added control first, so the step control takes the top
			// before the Fill panel takes the rest; swapping these two lines would let the panel
			// cover it.
			Controls.Add(panelChoices);
			Controls.Add(wizardStepControl);
		}

		protected T Add<T>(T control, string text) where T : Control
		{
			// AutoSize is always turned on here, whatever the control's initializer set.
			control.Text = text;
			control.AutoSize = true;
			panelChoices.Controls.Add(control);
			return control;
		}

		/// <summary>One radio button per value; the checked one gives the value.</summary>
		protected Dictionary<System.Windows.Forms.RadioButton, TValue> AddChoices<TValue>(Control parent, params KeyValuePair<string, TValue>[] choices)
		{
			// The buttons are the keys, so two buttons may carry the same value.
			var buttons = new Dictionary<System.Windows.Forms.RadioButton, TValue>();
			foreach (var choice in choices)
			{
				var button = new AdxControls.RadioButton { Text = choice.Key, AutoSize = true };
				// Buttons with the same parent form one group; choices given different parents can
				// be checked independently.
				parent.Controls.Add(button);
				buttons.Add(button, choice.Value);
			}
			return buttons;
		}

		protected static KeyValuePair<string, TValue> Choice<TValue>(string text, TValue value) { return new KeyValuePair<string, TValue>(text, value); }

		protected static void Check<TValue>(Dictionary<System.Windows.Forms.RadioButton, TValue> buttons, TValue value)
		{
			foreach (var pair in buttons)
				pair.Key.Checked = EqualityComparer<TValue>.Default.Equals(pair.Value, value);
		}

		protected static TValue Checked<TValue>(Dictionary<System.Windows.Forms.RadioButton, TValue> buttons, TValue otherwise)
		{
			// The first checked button wins; with none checked, the caller's fallback comes back.
			foreach (var pair in buttons)
				if (pair.Key.Checked) return pair.Value;
			return otherwise;
		}
	}

	/// <summary>Duplicate Remover's step 2: what to find in the table.</summary>
	public class SelectDuplicateModeDRTab : ChoiceTab
	{
		private readonly Dictionary<System.Windows.Forms.RadioButton, FindDataTypeSSR> modes;

		internal SelectDuplicateModeDRTab(DrwWizard wizard) : base(wizard, TabKind.SelectDuplicateModeDRTab, 2, 4, ui.txtSelectDuplicateModeDR)
		{
			// fds1stOneOfDuplicates is not offered here; if the options hold it, nothing is
			// checked and Validate keeps the stored value.
			modes = AddChoices(panelChoices, Choice(ui.rbFindDuplicatesSSR, FindDataTypeSSR.fdsDuplicates), Choice(ui.rbFindDuplicatesAnd1stOccurencesSSR, FindDataTypeSSR.fdsDuplicatesAnd1stOne),
				Choice(ui.rbFindUniquesSSR, FindDataTypeSSR.fdsUniques), Choice(ui.rbFindUniquesAnd1stOccurencesSSR, FindDataTypeSSR.fdsUniquesAnd1stOne));
			Check(modes, owner.Options.FindDataTypeSSR);
		}

		internal override bool Validate()
		{
			owner.Options.FindDataTypeSSR = Checked(modes, owner.Options.FindDataTypeSSR);
			return true;
		}
	}

	/// <summary>Compare Tables' step 3: rows of the first table found in the second, or not.</summary>
	public class SelectDuplicateModeCTTTab : ChoiceTab
	{
		private readonly Dictionary<System.Windows.Forms.RadioButton, FindDataTypeCTR> modes;

		internal SelectDuplicateModeCTTTab(DrwWizard wizard) : base(wizard, TabKind.SelectDuplicateModeCTTTab, 2, 5, ui.txtSelectDuplicateModeCTT)
		{
			modes = AddChoices(panelChoices, Choice(ui.rbFindDuplicatesCTR, FindDataTypeCTR.fdCTRDuplicates), Choice(ui.rbFindUniquesCTR, FindDataTypeCTR.fdCTRUniques));
			Check(modes, owner.Options.FindDataTypeCTR);
		}

		internal override bool Validate()
		{
			owner.Options.FindDataTypeCTR = Checked(modes, owner.Options.FindDataTypeCTR);
			return true;
		}
	}

	/// <summary>Compare Tables' step 2: the second table.</summary>
	public class SelectRangesCTTTab : ChoiceTab
	{
		public AdxControls.TextBox textBoxRange;

		internal SelectRangesCTTTab(DrwWizard wizard) : base(wizard, TabKind.SelectRangesCTTTab, 2, 5, ui.txtSelectRangesCTT)
		{
			Add(new AdxControls.Label(), ui.lblSelectSecondRange);
			textBoxRange = Add(new AdxControls.TextBox { AutoSize = false, Width = 400 }, string.Empty);
		}

		internal void TrySetFocusedNode()
		{
			textBoxRange.Focus();
		}

		/// <summary>The second table must be a range holding data, on a sheet of its own.</summary>
		internal override bool Validate()
		{
			// A missing or invalid second range stops the step with a warning.
			Microsoft.Office.Interop.Excel.Range second = owner.selectRangeControllerItemLookup.GetRange();
			if (second == null || !owner.selectRangeControllerItemLookup.Valid)
				throw new EAdxExcelAddinWarning(messages.msgWarningSecondRangeIsNotValid);
			owner.ActionProcess.ValidateSourceRange(second);
			// The master range is the first table, and the two tables may not overlap.
			owner.ActionProcess.ValidateRangeIntersected(owner.selectRangeControllerItemMaster.GetRange(), second, messages.msgWarningRangesIntersected);
			return true;
		}
	}

	/// <summary>Compare Tables' step 4: the columns to compare, the first table's checked columns paired in order with the second's.</summary>
	public class KeyColumnsCTTTab : ChoiceTab
	{
		internal CheckBoxHeaderRows checkBoxFirstHeader;
		internal CheckBoxHeaderRows checkBoxSecondHeader;
		private readonly CheckedListBox listFirst = new CheckedListBox { Width = 260, Height = 160, CheckOnClick = true };
		private readonly CheckedListBox listSecond = new CheckedListBox { Width = 260, Height = 160, CheckOnClick = true };
		private readonly AdxControls.CheckBox checkBoxCaseSensitive, checkBoxIgnoreExtraSpaces, checkBoxIgnoreEmptyValues;

		internal KeyColumnsCTTTab(DrwWizard wizard) : base(wizard, TabKind.KeyColumnsCTTTab, 3, 5, ui.txtKeyColumnsCTT)
		{
			checkBoxFirstHeader = Add(new CheckBoxHeaderRows(), ui.cbFirstRangeHasHeaderCTR);
			panelChoices.Controls.Add(listFirst);
			checkBoxSecondHeader = Add(new CheckBoxHeaderRows(), ui.cbSecondRangeHasHeaderCTR);
			panelChoices.Controls.Add(listSecond);
			checkBoxIgnoreEmptyValues = Add(new AdxControls.CheckBox { Checked = owner.Options.SkipEmptyCells }, ui.cbIgnoreEmptyValuesCTR);
			checkBoxIgnoreExtraSpaces = Add(new AdxControls.CheckBox { Checked = owner.Options.IgnoreExtraSpaces }, ui.cbIgnoreExtraSpaces);
			checkBoxCaseSensitive = Add(new AdxControls.CheckBox { Checked = owner.Options.CaseSensitiveMatch }, ui.cbCaseSensitive);
		}

		private static void fill(CheckedListBox list, List<ColumnData> columns)
		{
			// Checks carry over by column name: with "ID" and "Name" checked and new columns "ID"
			// and "Date", only "ID" stays checked.
			var checkedNames = list.CheckedItems.Cast<ColumnData>().Select(c => c.Name).ToList();
			list.Items.Clear();
			// The items are ColumnData objects, and the list shows their Name.
			list.DisplayMember = "Name";
			foreach (ColumnData column in columns)
				list.Items.Add(column, checkedNames.Contains(column.Name));
		}

		internal void FillColumns(bool onlyRefreshText) { fill(listFirst, owner.ActionProcess.FirstSourceCTR.RangeColumns); }
		internal void FillSecondRangeColumnCombobox(bool onlyRefreshText) { fill(listSecond, owner.ActionProcess.SecondSourceCTR.RangeColumns); }

		/// <summary>Columns of the same name are checked in both tables.</summary>
		internal void RefreshAutoDetectButtonState()
		{
			// This only sets checks and never clears one the user made.
			foreach (string name in owner.sameNameColumns.Columns.Keys)
				for (int i = 0; i < listFirst.Items.Count; i++)
					if (((ColumnData)listFirst.Items[i]).Name == name)
						listFirst.SetItemChecked(i, true);
		}

		internal override bool Validate()
		{
			// CheckedItems follow list order, so the i-th checked column of each table forms a
			// pair: checking A, C against B, D compares A with B and C with D.
			List<ColumnData> first = listFirst.CheckedItems.Cast<ColumnData>().ToList(), second = listSecond.CheckedItems.Cast<ColumnData>().ToList();
			// No checked columns, or unequal counts, cannot be paired and stop the step.
			if (first.Count == 0 || first.Count != second.Count)
				throw new EAdxExcelAddinWarning(messages.msgWarningNoKeyColumnsForComparison);
			// Cleared before adding, so going back and forth does not pile up key columns.
			owner.ActionProcess.FirstSourceCTR.KeyColumns.Clear();
			owner.ActionProcess.FirstSourceCTR.KeyColumns.AddRange(first);
			owner.ActionProcess.SecondSourceCTR.KeyColumns.Clear();
			owner.ActionProcess.SecondSourceCTR.KeyColumns.AddRange(second);
			owner.Options.SkipEmptyCells = checkBoxIgnoreEmptyValues.Checked;
			owner.Options.IgnoreExtraSpaces = checkBoxIgnoreExtraSpaces.Checked;
			owner.Options.CaseSensitiveMatch = checkBoxCaseSensitive.Checked;
			return true;
		}
	}

	/// <summary>The last step: what to do with the rows found, and where copies go.</summary>
	public class ActionsTab : ChoiceTab
	{
		public AdxControls.TextBox textBoxRange;
		internal FlowLayoutPanel panelCopyEntries = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(20, 0, 0, 0) };
		private readonly Dictionary<System.Windows.Forms.RadioButton, ProcessAction> actions;
		private readonly Dictionary<System.Windows.Forms.RadioButton, CopyOption> copyOptions;
		private readonly ColorPicker colorPicker = new ColorPicker { Size = new Size(60, 20) };

		internal ActionsTab(DrwWizard wizard, int steps) : base(wizard, TabKind.ActionsTab, steps, steps, ui.txtActions)
		{
			// A panel of their own makes the action buttons a separate group from the copy
			// targets.
			var panelActions = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
			panelChoices.Controls.Add(panelActions);
			actions = AddChoices(panelActions, Choice(ui.rbActSelectDuplicates, ProcessAction.daSelect), Choice(ui.rbActColorDuplicates, ProcessAction.daColor), Choice(ui.rbActCopyDuplicates, ProcessAction.daCopy),
				Choice(ui.rbActMoveDuplicates, ProcessAction.daMove), Choice(ui.rbActDeleteDuplicates, ProcessAction.daDelete), Choice(ui.rbActAddStatusColumn, ProcessAction.daAddStatusColumn));
			panelChoices.Controls.Add(colorPicker);
			panelChoices.Controls.Add(panelCopyEntries);
			copyOptions = AddChoices(panelCopyEntries, Choice(ui.rbCopyToNewSheet, CopyOption.coNewWorksheet), Choice(ui.rbCopyToNewWorkbook, CopyOption.coNewWorkbook), Choice(ui.rbCopyToExistingSheet, CopyOption.coExistingWorksheet));
			textBoxRange = new AdxControls.TextBox { Width = 300 };
			panelCopyEntries.Controls.Add(textBoxRange);
			Check(actions, owner.Options.ProcessAction);
			Check(copyOptions, owner.Options.CopyOption);
			colorPicker.Color = owner.Options.Color;
			foreach (var button in actions.Keys.Concat(copyOptions.Keys))
				button.CheckedChanged += (s, e) => updateState();
			// Sets the first state from the stored options.
			updateState();
		}

		/// <summary>The copy targets show for copy and move, the destination box for an existing sheet, the colour for highlighting.</summary>
		private void updateState()
		{
			// Falls back to the stored choice when no button is checked.
			ProcessAction action = Checked(actions, owner.Options.ProcessAction);
			panelCopyEntries.Visible = action == ProcessAction.daCopy || action == ProcessAction.daMove;
			textBoxRange.Enabled = Checked(copyOptions, owner.Options.CopyOption) == CopyOption.coExistingWorksheet;
			colorPicker.Visible = action == ProcessAction.daColor;
		}

		/// <summary>Puts the tab's choices into the options.</summary>
		internal void OnSelectedChanging()
		{
			// Validate does not copy the choices into the options; this method does.
			owner.Options.ProcessAction = Checked(actions, owner.Options.ProcessAction);
			owner.Options.CopyOption = Checked(copyOptions, owner.Options.CopyOption);
			owner.Options.Color = colorPicker.Color;
		}

		internal override bool Validate()
		{
			owner.ActionProcess.ValidateCopyDestRange(owner.WizardType, owner.ActionProcess.GetIcon());
			return true;
		}
	}
}
