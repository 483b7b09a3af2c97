using System;
using System.Linq;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>A page made of a list of choices (radio buttons or check boxes) under the step caption.</summary>
	[System.ComponentModel.ToolboxItem(false), System.Runtime.InteropServices.ComVisible(false)]
	public class ChoiceTab : CustomTab
	{
		/// <summary>
		/// Top-down flow keeps the caption and the choices in one column, in the order they are
		/// added; the padding keeps them off the tab's edge.
		/// </summary>
		protected readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };

		public ChoiceTab(CwwWizard wizard, WizardTabId id) : base(wizard, id)
		{
			Controls.Add(panel);
			// The caption is added first, so every radio button or check box added later goes
			// under it.
			panel.Controls.Add(new Label { AutoSize = true, Text = wizard.CaptionText(id) });
		}

		protected RadioButton AddRadio(string text, bool isChecked)
		{
			// All radio buttons of a tab share this one panel, so WinForms lets only one of them
			// be checked at a time.
			var radio = new RadioButton { AutoSize = true, Text = text, Checked = isChecked };
			panel.Controls.Add(radio);
			return radio;
		}

		protected CheckBox AddCheck(string text, bool isChecked)
		{
			var check = new CheckBox { AutoSize = true, Text = text, Checked = isChecked };
			panel.Controls.Add(check);
			return check;
		}
	}

	/// <summary>Copy Several, step 1: what to copy where.</summary>
	public class CopySeveralTypeTab : ChoiceTab
	{
		private readonly RadioButton[] modes;
		/// <summary>
		/// The order of this array is the order of the radio buttons, and Validate maps the checked
		/// index back into it, so the two must stay in step.
		/// </summary>
		private static readonly ConsolidationMode[] Modes = { ConsolidationMode.CopySheetsToOneBook, ConsolidationMode.CopyToOneSheet, ConsolidationMode.CopyToOneSheetPerBook, ConsolidationMode.CopyAndGroupSameNameSheet };

		public CopySeveralTypeTab(CwwWizard wizard) : base(wizard, WizardTabId.CopySeveralTypeTab)
		{
			// A stored mode that is not in the list leaves every radio button unchecked, and
			// Validate then keeps the user on this step.
			modes = Modes.Select(m => AddRadio(m.ToString(), wizard.Options.DataCopySeveralMode == m)).ToArray();
		}

		internal override bool Validate()
		{
			int index = Array.FindIndex(modes, r => r.Checked);
			if (index < 0) return false;
			owner.SetConsolidationMode(owner.Options.DataCopySeveralMode = Modes[index]);
			return true;
		}
	}

	/// <summary>Combine and Copy Several: how the cells are pasted.</summary>
	public class AdvCopyOptionsTab : ChoiceTab
	{
		private readonly RadioButton[] pasteModes;
		private readonly CheckBox copyFormats, sourceInfo;

		public AdvCopyOptionsTab(CwwWizard wizard) : base(wizard, WizardTabId.AdvCopyOptionsTab)
		{
			pasteModes = Enum.GetValues(typeof(CopyPasteMode)).Cast<CopyPasteMode>().Select(m => AddRadio(m.ToString(), wizard.Options.DataCopyMode == m)).ToArray();
			copyFormats = AddCheck("CopyFormats", wizard.Options.CopyFormats);
			sourceInfo = AddCheck("AddSourceInfoColumn", wizard.Options.AddSourceInfoColumn);
		}

		internal override bool Validate()
		{
			// The index is cast straight to the enum, which holds while CopyPasteMode's values run
			// 0, 1, 2 in declaration order; with none checked, -1 becomes 0.
			owner.Options.DataCopyMode = (CopyPasteMode)Math.Max(0, Array.FindIndex(pasteModes, r => r.Checked));
			owner.Options.CopyFormats = copyFormats.Checked;
			owner.Options.AddSourceInfoColumn = sourceInfo.Checked;
			return true;
		}
	}

	/// <summary>Consolidate, step 2: the function, and the labels that match the data (none: by position).</summary>
	public class ConsolidateOptionsTab : ChoiceTab
	{
		private readonly ComboBox function = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly CheckBox topRow, leftColumn;

		public ConsolidateOptionsTab(CwwWizard wizard) : base(wizard, WizardTabId.ConsolidateOptionsTab)
		{
			function.Items.AddRange(Enum.GetNames(typeof(ConsolidateFunction)));
			// The enum value is used as the list index, so ConsolidateFunction's names and values
			// must line up in the same way.
			function.SelectedIndex = (int)wizard.Options.Function;
			panel.Controls.Add(function);
			topRow = AddCheck("UseTopRowLabels", wizard.Options.UseTopRowLabels);
			leftColumn = AddCheck("UseLeftColumnLabels", wizard.Options.UseLeftColumnLabels);
		}

		internal override bool Validate()
		{
			owner.Options.Function = (ConsolidateFunction)function.SelectedIndex;
			owner.Options.UseTopRowLabels = topRow.Checked;
			owner.Options.UseLeftColumnLabels = leftColumn.Checked;
			return true;
		}
	}

	/// <summary>Combine, step 2: the columns (by header) to combine.</summary>
	public class SelectColumnsTab : ChoiceTab
	{
		private readonly CheckedListBox list = new CheckedListBox { Width = 400, Height = 260, CheckOnClick = true };

		public SelectColumnsTab(CwwWizard wizard) : base(wizard, WizardTabId.SelectColumnsTab) { panel.Controls.Add(list); }

		internal override void Initialize()
		{
			var data = ActionProcess.Instance.ActionData;
			owner.GetSelectSheetsTab().PrepareActionData();
			// Columns are built only when the list is empty, so the checks from an earlier visit
			// survive going back and forth.
			if (data.CombineColumns.Count == 0)
				foreach (var name in ActionProcess.HeaderNames(ActionProcess.Instance.GetSourceRanges().Select(s => s.Value)))
					data.CombineColumns.Add(new ColumnInfo(name) { Checked = true });
			// Cleared first so that a second visit does not list the columns twice.
			list.Items.Clear();
			foreach (var column in data.CombineColumns)
				list.Items.Add(column, column.Checked);
		}

		internal override bool Validate()
		{
			// The check states go back into the ColumnInfo objects, which the next Initialize
			// shows again.
			for (int i = 0; i < list.Items.Count; i++)
				((ColumnInfo)list.Items[i]).Checked = list.GetItemChecked(i);
			if (list.CheckedItems.Count > 0) return true;
			Common.Messages.ShowWarning(owner.getIcon(), Localization.messages.WarningSelectValidRange, AddinManager.CurrentMessageCaption);
			return false;
		}
	}
}
