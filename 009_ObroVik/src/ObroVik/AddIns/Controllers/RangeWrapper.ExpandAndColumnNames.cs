using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	public partial class RangeWrapper
	{
		/// <summary>Grows the range as Expand(options) does, then selects it when asked.</summary>
		public void Expand(SelectRangeOptions options, bool select)
		{
			Expand(options);
			if (select) GetRange()?.Select();
		}

		/// <summary>The names of the range's columns: the header row's texts (a blank one by its letter), else the column letters.</summary>
		public List<string> GetColumnNames(bool useHeader, SelectRangeOptions options, bool absolute)
		{
			Excel.Range range = GetRange();
			if (range == null) return null;
			var names = new List<string>();
			for (int c = 1; c <= range.Columns.Count; c++)
			{
				Excel.Range cell = (Excel.Range)range.Cells[1, c];
				string text = useHeader && HasHeader ? System.Convert.ToString(cell.Text) : string.Empty;
				names.Add(text.Length > 0 ? text : System.Text.RegularExpressions.Regex.Replace(cell.get_Address(false, absolute, Excel.XlReferenceStyle.xlA1, false, System.Type.Missing), @"\$?\d+$", string.Empty));
			}
			return names;
		}
	}
}
