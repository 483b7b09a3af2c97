using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>The two ranges of a swap, their sheets and books, and the options of the form.</summary>
	internal class SwopParams : IDisposable
	{
		internal Excel.Range firstRange, secondRange;
		internal Excel._Worksheet sheetOfFirstRange, sheetOfSecondRange;
		internal Excel._Workbook bookOfFirstRange, bookOfSecondRange;
		internal FormulaBehaviour Behaviour;
		internal bool BackupChecked, PreserveFormatting;
		internal AutoBackupActions BackupAction;
		internal int CellsCount;

		internal SwopParams(Excel.Range first, Excel.Range second, FormulaBehaviour behaviour, bool backupChecked, AutoBackupActions backupAction, bool preserveFormatting)
		{
			firstRange = first;
			secondRange = second;
			Behaviour = behaviour;
			BackupChecked = backupChecked;
			BackupAction = backupAction;
			PreserveFormatting = preserveFormatting;
			// With either range null, the sheets and books stay null and CellsCount stays 0.
			if (first == null || second == null)
				return;
			sheetOfFirstRange = first.Worksheet;
			sheetOfSecondRange = second.Worksheet;
			bookOfFirstRange = (Excel._Workbook)sheetOfFirstRange.Parent;
			bookOfSecondRange = (Excel._Workbook)sheetOfSecondRange.Parent;
			// The sum is clamped to int.MaxValue before the cast to int.
			CellsCount = (int)Math.Min(int.MaxValue, adxRangeUtils.CellsCount(first) + adxRangeUtils.CellsCount(second));
		}

		internal bool rangesOnTheSame_BOOK { get { return bookOfFirstRange == bookOfSecondRange; } }
		/// <summary>
		/// Sheets are compared only when the books match.
		/// </summary>
		internal bool rangesOnTheSameSheet { get { return rangesOnTheSame_BOOK && sheetOfFirstRange == sheetOfSecondRange; } }

		public void Dispose()
		{
			// Releases every COM reference held, including the two ranges passed in, so callers
			// must not use those ranges after Dispose.
			foreach (object o in new object[] { firstRange, secondRange, sheetOfFirstRange, sheetOfSecondRange, bookOfFirstRange, bookOfSecondRange })
				if (o != null)
					Marshal.ReleaseComObject(o);
		}
	}
}

namespace ObroVik.AddIns.xlSwop.Flip
{
	/// <summary>The range of a flip, its sheet, the direction and the options of the form.</summary>
	internal class FlipParams : IDisposable
	{
		internal Excel.Range range;
		internal Excel._Worksheet sheetOfRange;
		internal FormulaBehaviour Behaviour;
		internal bool BackupChecked, PreserveFormatting;
		internal AutoBackupActions BackupAction;
		internal FlipFormType flipFormType;

		internal FlipParams(Excel.Range range, FormulaBehaviour behaviour, bool backupChecked, AutoBackupActions backupAction, bool preserveFormatting, FlipFormType formType)
		{
			this.range = range;
			Behaviour = behaviour;
			BackupChecked = backupChecked;
			BackupAction = backupAction;
			PreserveFormatting = preserveFormatting;
			flipFormType = formType;
			// With a null range, sheetOfRange stays null and ProgressCount is 0.
			if (range != null)
				sheetOfRange = range.Worksheet;
		}

		/// <summary>One progress step a row (vertical) or a column (horizontal).</summary>
		internal int ProgressCount { get { return range == null ? 0 : flipFormType == FlipFormType.Vertical ? swpExcelUtils.RowsCount(range) : swpExcelUtils.ColumnsCount(range); } }

		public void Dispose()
		{
			// The range handed to the constructor is released here too; the caller must not use it
			// after Dispose.
			if (range != null)
				Marshal.ReleaseComObject(range);
			if (sheetOfRange != null)
				Marshal.ReleaseComObject(sheetOfRange);
		}
	}
}
