using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxWorksheetUtils
	{
		/// <summary>True when the sheet's workbook is marked as final; with warn, tells the user so.</summary>
		public static bool IsFinal(Excel._Worksheet sheet, bool warn, string productName, object icon)
		{
			bool result = IsFinal(sheet);
			if (result && warn) ObroVik.AddIns.Common.Messages.ShowWarning(icon, ObroVik.AddIns.Templates.Localization.messages.MarkedAsFinal, productName);
			return result;
		}
	}
}
