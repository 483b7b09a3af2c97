using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxRangeUtils
	{
		/// <summary>Selects the range, its workbook and sheet brought to the front first.</summary>
		public static void RangeSelect(Excel.Range range) { SelectRange(range, true); }

		public partial struct TExcelRangePos
		{
			/// <summary>The block from (top, left) to (bottom, right).</summary>
			public TExcelRangePos(int top, int left, int bottom, int right)
			{
				TopLeft = new TExcelCellPos { Row = top, Column = left };
				BottomRight = new TExcelCellPos { Row = bottom, Column = right };
			}
		}
	}
}
