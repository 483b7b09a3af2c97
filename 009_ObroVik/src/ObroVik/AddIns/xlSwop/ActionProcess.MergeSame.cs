using System;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
	partial class ActionProcess
	{
		private readonly Excel._Application xlApp;

		public ActionProcess(Excel._Application xlApp)
		{
			this.xlApp = xlApp;
		}

		/// <summary>
		/// Merges, column by column, the runs of adjacent cells with the same value in the range of the
		/// MergeSameParams (e.DataObj); a whole row or column is cut to the sheet's used range.
		/// </summary>
		internal void MergeSameExecute(ProgressValueArgs e)
		{
			MergeSameParams p = e.DataObj as MergeSameParams;
			if (p == null || p.range == null)
				return;
			if (p.CreateBackup && !AutoBackup.CreateBackup(e.ProgressFormWindow, "Merge cells with same values", p.sheetOfRange, _TalraRen.Swop.AddinImages.MergeSame16x16, "Merge Same"))
				return;
			Excel.Range range = UsedPart(p);
			if (range == null)
				return;
			e.maxValue = p.ProgressCount;
			e.position = 0;
			using (MergeSameProcessor processor = new MergeSameProcessor(range, e))
				processor.Process();
		}

		/// <summary>
		/// Splits every merged block in the range of the MergeSameParams (e.DataObj), each of its cells getting the
		/// block's value; a whole row or column is cut to the sheet's used range.
		/// </summary>
		internal void UnmergeSameExecute(ProgressValueArgs e)
		{
			MergeSameParams p = e.DataObj as MergeSameParams;
			Excel.Range range = p == null || p.range == null ? null : UsedPart(p);
			if (range == null)
				return;
			using (UnMergeSameProcessor processor = new UnMergeSameProcessor(range, e))
				processor.Process();
		}

		private Excel.Range UsedPart(MergeSameParams p)
		{
			return (p.isEntireColumn || p.isEntireRow) ? xlApp.Intersect(p.range, p.sheetOfRange.UsedRange) : p.range.Cells;
		}
	}
}
