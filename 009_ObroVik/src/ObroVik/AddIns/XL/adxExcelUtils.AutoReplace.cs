using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxExcelUtils
	{
		/// <summary>Copies the sheet as a backup; the caller does not need the copy's name (owner: the window of the messages, or null).</summary>
		public static bool BackupWorksheet(Excel._Worksheet sheet, string productName, object icon, object owner)
		{
			string name;
			return BackupWorksheet(sheet, productName, icon, out name);
		}
	}

	public partial class adxRangeUtils
	{
		/// <summary>The local address in the reference style given as its number (XlReferenceStyle).</summary>
		public static string GetLocalAddress(Excel.Range range, int referenceStyle) { return GetLocalAddress(range, (Excel.XlReferenceStyle)referenceStyle); }
	}
}
