using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
	internal partial class AddinManager
	{
		/// <summary>
		/// Opens the wizard over the given window on the host's workbooks; the merge runs from the wizard's finish step.
		/// The tables and workbook lists are let go when it closes.
		/// </summary>
		private void showWizard(IntPtr window)
		{
			ActionProcess.Instance.ExcelApp = this.Module.HostApplication as Excel._Application;
			try
			{
				wizard = new MtwWizard(this);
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
