using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop.Swop
{
	/// <summary>A sheet and its backup copy: Restore writes the copy's cells back onto the sheet and drops the copy.</summary>
	public class Backup
	{
		internal Excel._Worksheet Sheet, Copy;

		public void Restore(Excel._Application app)
		{
			Excel.Range used = Copy.UsedRange;
			used.Copy(Sheet.get_Range(used.get_Address(), System.Type.Missing));
			app.DisplayAlerts = false;
			Copy.Delete();
			app.DisplayAlerts = true;
		}
	}
}
