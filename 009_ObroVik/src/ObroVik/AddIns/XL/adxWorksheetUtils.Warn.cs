using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxWorksheetUtils
	{
		/// <summary>True when the sheet is protected; with warn, tells the user so.</summary>
		public static bool IsProtected(Excel._Worksheet sheet, bool warn, string productName, object icon)
		{
			bool result = IsProtected(sheet);
			if (result && warn) ObroVik.AddIns.Common.Messages.ShowWarning(icon, ObroVik.AddIns.Templates.Localization.messages.ProtectedSheet, productName);
			return result;
		}
	}
}
