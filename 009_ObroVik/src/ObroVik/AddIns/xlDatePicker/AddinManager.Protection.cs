using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDatePicker
{
	internal partial class AddinManager
	{
		/// <summary>A cell the picker cannot write: locked on a protected sheet.</summary>
		private bool CheckIsProtected(Range cell)
		{
			var sheet = cell.Worksheet as _Worksheet;
			return sheet != null && sheet.ProtectContents && true.Equals(cell.Locked);
		}
	}
}
