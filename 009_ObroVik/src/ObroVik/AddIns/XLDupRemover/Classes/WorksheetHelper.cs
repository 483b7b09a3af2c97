using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
	internal static class WorksheetHelper
	{
		/// <summary>A protected sheet cannot be processed: the warning says so.</summary>
		public static void CheckWorksheetIsProtected(Excel.Worksheet worksheet)
		{
			// A null sheet passes; Excel 2007 and later get one message, older versions another.
			if (worksheet != null && worksheet.ProtectContents)
				throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2007 ? Templates.Localization.messages.ProtectedSheet : Templates.Localization.messages.ProtectedSheetExcel2000);
		}
	}
}
