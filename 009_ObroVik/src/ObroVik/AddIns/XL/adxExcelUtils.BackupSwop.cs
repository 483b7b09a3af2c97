using ObroVik.AddIns.xlSwop.Swop;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxExcelUtils
	{
		/// <summary>Backs the sheet up (a copy in its workbook); bk, when given, keeps the sheet and its copy for Swap's undo.</summary>
		public static bool BackupWorksheet(Excel._Worksheet sheet, string productName, object icon, Backup bk)
		{
			string name;
			if (!BackupWorksheet(sheet, productName, icon, out name))
				return false;
			if (bk != null)
			{
				bk.Sheet = sheet;
				bk.Copy = (Excel._Worksheet)((Excel._Workbook)sheet.Parent).Worksheets[name];
			}
			return true;
		}
	}
}
