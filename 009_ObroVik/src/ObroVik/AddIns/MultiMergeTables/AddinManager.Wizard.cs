using System;

namespace ObroVik.AddIns.MultiMergeTables
{
	internal partial class AddinManager
	{
		/// <summary>Opens the wizard for the scenario over the given window; its tables are let go when it closes.</summary>
		private void showWizard(ScenarioType scenarioType, IntPtr window)
		{
			ActionProcess.Instance.ExcelApp = ExcelApp;
			try
			{
				wizard = new MtwWizard(scenarioType);
				wizard.Execute(window);
			}
			finally
			{
				if (wizard != null)
					wizard.Dispose();
				wizard = null;
				ActionProcess.Instance.Dispose();
			}
		}
	}
}
