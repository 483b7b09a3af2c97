using System.Windows.Forms;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>Step 6: the merge options (Options.Instance), one check box each.</summary>
	public class OptionsTab : CustomTab
	{
		public OptionsTab(MtwWizard wizard) : base(wizard)
		{
			ID = 6;
			stepsPainter.LineStep = ID;
			SetCaption(ui.txtOptionsTab);
			Options o = Options.Instance;
			// The first box sits at 60, and each next one is 28 lower: the last of the five is at
			// 172.
			int y = 60;
			add(ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup, o.BackupChecked, v => o.BackupChecked = v, ref y);
			add(ui.chkAddNewRows, o.AddNewRowsToTheEnd, v => o.AddNewRowsToTheEnd = v, ref y);
			add(ui.chkAddDuplicateRows, o.AddDuplicateRows, v => o.AddDuplicateRows = v, ref y);
			add(ui.chkAddStatusColumn, o.AddStatusColumn, v => o.AddStatusColumn = v, ref y);
			add(ui.chkColorUpdatedCells, o.SetColorOfUpdatedCells, v => o.SetColorOfUpdatedCells = v, ref y);
		}

		private void add(string text, bool value, System.Action<bool> set, ref int y)
		{
			var box = new ObroVik.AddIns.AdxControls.CheckBox { Text = text, Checked = value, AutoSize = true, Location = new System.Drawing.Point(18, y) };
			// Each click writes straight to Options.Instance. Nothing on this tab puts the old
			// value back.
			box.CheckedChanged += (s, e) => set(box.Checked);
			Controls.Add(box);
			y += 28;
		}
	}
}
