using System;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>The cell walk's state: the range, the current and prior cell and the run of equal cells to merge.</summary>
	internal partial class MergeSameProcessor
	{
		internal Range Range, CurrentCell, PriorCell, UnionRange;

		/// <summary>Adds a cell (or merged block) of the run; the run starts with the prior cell's area.</summary>
		private void AddRangeToUnionRange(Range range)
		{
			UnionRange = adxExcelUtils.Application.Union(UnionRange ?? PriorCell.MergeArea, range);
		}
	}

	internal partial class UnMergeSameProcessor
	{
		internal Range Range, CurrentCell, PriorCell, UnionRange;
	}

	internal partial class CellsIterator
	{
		private Range Range;
		private Action<Range> CellProcessor;
	}
}
