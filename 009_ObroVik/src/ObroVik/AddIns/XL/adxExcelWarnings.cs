using System.Drawing;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XL
{
	/// <summary>The warnings the tools show before they leave a workbook unchanged.</summary>
	public static partial class adxExcelWarnings
	{
		public static void ShowFinalWarning(Icon icon, string productName)
		{
			Messages.ShowWarning(icon, Templates.Localization.messages.FinalWorkbookOperation, productName);
		}

		public static void ShowReadOnlyOrProtectedWarning(Icon icon, string productName)
		{
			Messages.ShowWarning(icon, Templates.Localization.messages.ProtectedWorkbookOperation, productName);
		}
	}
}
