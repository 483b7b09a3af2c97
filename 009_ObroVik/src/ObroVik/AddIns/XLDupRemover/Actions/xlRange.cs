using System.Collections.Generic;
using ObroVik.AddIns.Controllers;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
	/// <summary>
	/// One table of a run: the range the wizard chose, its columns, the key columns chosen, and the Saved flag its workbook had before the run.
	/// </summary>
	internal sealed class xlRange
	{
		private bool? savedState;

		public RangeWrapper Item { get; set; } = new RangeWrapper();
		public List<ColumnData> RangeColumns { get; set; } = new List<ColumnData>();
		public List<ColumnData> KeyColumns { get; } = new List<ColumnData>();

		public void SaveWorkbookSavedState()
		{
			Excel.Workbook book = Item == null ? null : Item.GetWorkbook();
			savedState = book == null ? (bool?)null : book.Saved;
		}

		/// <summary>Gives the workbook back the Saved flag it had, so a run that changed nothing leaves it unchanged.</summary>
		public void RestoreWorkbookSavedState()
		{
			Excel.Workbook book = Item == null ? null : Item.GetWorkbook();
			if (book != null && savedState.HasValue)
				book.Saved = savedState.Value;
		}

		/// <summary>
		/// Columns inserted or deleted left of the table move it: the key columns take their addresses again from the table as it now stands.
		/// </summary>
		public void UpdateInfoIfRangeIsMoved(Excel.Range changedColumn, int columnsCount)
		{
			if (Item == null || changedColumn == null || columnsCount == 0)
				return;
			List<ColumnData> columns = Item.GetColumnsData(true);
			foreach (ColumnData key in KeyColumns)
			{
				ColumnData now = columns.Find(c => c.Index == key.Index);
				if (now != null)
				{
					key.Column = now.Column;
					key.FullAddress = now.FullAddress;
				}
			}
		}
	}
}
