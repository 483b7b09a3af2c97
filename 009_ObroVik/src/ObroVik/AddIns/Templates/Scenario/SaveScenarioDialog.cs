using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates.Scenario
{
	/// <summary>Saves the wizard's settings under a name: true when they were saved.</summary>
	public delegate bool SaveScenarioSettingsFunction(string name);

	/// <summary>Asks for the scenario's name and hands it to the wizard's save function.</summary>
	public class SaveScenarioDialog : AdxHelper.FloatingForm
	{
		private readonly TextBox textName = new TextBox { Left = 12, Top = 12, Width = 260 };
		private readonly SaveScenarioSettingsFunction save;

		public SaveScenarioDialog(CommonScenario scenario, Icon icon, string caption, string helpLink, AdxThreadInfoProperties threadInfoProperties, SaveScenarioSettingsFunction save)
		{
			this.save = save;
			Icon = icon;
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(284, 78);
			textName.Text = scenario.Name;
			var ok = new Button { Text = Localization.ui.buttonOK, Left = 197, Top = 44 };
			ok.Click += onOk_Click;
			Controls.AddRange(new Control[] { textName, ok });
			AcceptButton = ok;
		}

		private void onOk_Click(object sender, EventArgs e)
		{
			if (textName.Text.Trim().Length > 0 && save(textName.Text.Trim()))
				DialogResult = DialogResult.OK;
		}
	}
}
