using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Range helpers: addresses, sizes, positions and the checks the tools run before they change a range.
	/// </summary>
	[ComVisible(false)]
	public partial class adxRangeUtils
	{
		protected adxRangeUtils() { }

		/// <summary>
		/// 1 is A, 26 is Z, 27 is AA, 16384 is XFD.
		/// </summary>
		public static string ColumnNumberToName(int column)
		{
			StringBuilder sb = new StringBuilder();
			for (; column > 0; column = (column - 1) / 26)
				sb.Insert(0, (char)('A' + (column - 1) % 26));
			return sb.ToString();
		}

		/// <summary>
		/// A sheet name as a formula writes it: quoted, with its apostrophes doubled, unless it is
		/// letters, digits and underscores that do not start with a digit.
		/// </summary>
		public static string QuoteSheetName(string name)
		{
			bool plain = name.Length > 0 && !char.IsDigit(name[0]);
			foreach (char c in name)
				if (!char.IsLetterOrDigit(c) && c != '_') plain = false;
			return plain ? name : "'" + name.Replace("'", "''") + "'";
		}

		/// <summary>
		/// The address of a block of cells in A1 ($A$1:$B$2) or R1C1 (R1C1:R2C2) style; one cell gives a one-cell address.
		/// </summary>
		public static string GetRangeAddress(bool r1c1, int row, int column, int rows, int columns)
		{
			Func<int, int, string> cell = (r, c) => r1c1
				? "R" + r + "C" + c : "$" + ColumnNumberToName(c) + "$" + r;
			string first = cell(row, column);
			return rows == 1 && columns == 1 ? first : first + ":" + cell(row + rows - 1, column + columns - 1);
		}
	}
}
