/*
 * Merges and unmerges runs of equal cells in an Excel range. MergeSameProcessor walks each column
 * from top to bottom and compares each cell with the one above through CompareValues. It passes
 * equal neighbours to AddRangeToUnionRange and merges the collected block with MergeUnionRange
 * once a different value or the last row is reached. UnMergeSameProcessor visits every cell row by
 * row, splits each merge area it meets and writes the cell's formula into the whole former area,
 * using CellsIterator for the per-cell walk. The three classes release the Range COM objects they
 * obtain once they are done with them, and the two processors report progress and react to
 * cancellation through a ProgressValueArgs.
 */
using System.Windows.Forms;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common.IO;
using System;


namespace ObroVik.AddIns.xlSwop
{
	/// <summary>
	/// Processing of "Merge"
	/// </summary>
	/// <remarks>Merge process for text and figures</remarks>
	internal partial class MergeSameProcessor : IDisposable
	{

		/// <summary>
		/// May be null for MergeSameProcessor, whose Process checks it before each use.
		/// </summary>
		internal ProgressValueArgs ProgressArgs;

		public MergeSameProcessor(Range range, ProgressValueArgs pa)
		{
			Range = range;
			ProgressArgs = pa;
		}

		public void Process()
		{
			using (ExcelRangeWrapper wrapper_outer = new ExcelRangeWrapper(Range.Columns))
			{
				int colCount = wrapper_outer.Obj.Count;
				for (int i = 1; i <= colCount; ++i)
				{
					using (ExcelRangeWrapper wrapper_inner = new ExcelRangeWrapper(wrapper_outer.Obj[i, Type.Missing] as Range))
					{

						using (ExcelRangeWrapper wrapper_inner2 = new ExcelRangeWrapper(wrapper_inner.Obj.Rows))
						{
							int rowCount = wrapper_inner2.Obj.Count;
							// Each column starts with no prior cell and no pending union, so a run
							// never spans two columns.
							this.PriorCell = null;
							this.UnionRange = null;
							this.CurrentCell = null;

							for (int j = 1; j <= rowCount; ++j)
							{
								// Cancel breaks only the row loop: later columns still start, but
								// each stops at its first row, and a union already collected in
								// the current column is not merged here.
								if (ProgressArgs != null && ProgressArgs.Cancel)
								{
									break;
								}

								// Releases the old prior cell before the current one takes its
								// place.
								this.ResetPriorCell();
								this.PriorCell = CurrentCell;
								this.CurrentCell = wrapper_inner2.Obj[j, Type.Missing] as Range;

								// A prior cell inside a merge area wider than one column is
								// dropped, so no comparison happens this row and the current cell
								// only becomes the prior for the next row.
								if ((PriorCell != null))
								{
									if (PriorCell.MergeArea.Columns.Count > 1)
									{
										ResetPriorCell();

									}
								}

								if ((PriorCell != null) && (CurrentCell != null))
								{
									// A merged current cell is handled through its merge area: a
									// single-column area is compared and then skipped as a block,
									// and a wider area closes the run.
									if (swpExcelUtils.IsMergedCells(CurrentCell))
									{
										if (CurrentCell.MergeArea.Columns.Count == 1)
										{
											if (CompareValues(CurrentCell, PriorCell))
											{
												this.AddRangeToUnionRange(CurrentCell.MergeArea);
												// Skips the rest of the merge area. Example:
												// CurrentCell on sheet row 5 in an area starting at
												// row 5 and spanning 3 rows gives j += 5 + 3 - 5 - 1
												// = 2, and the loop's ++j then lands on the first
												// row after the area.
												j += CurrentCell.MergeArea.Row + CurrentCell.MergeArea.Rows.Count - CurrentCell.Row - 1;
												// Closes the run now, since there is no later row
												// whose different value would trigger it.
												if (j == rowCount)
												// Итерация последней строки
												{
													this.MergeUnionRange();

												}

											}
											else
											{
												j += CurrentCell.MergeArea.Row + CurrentCell.MergeArea.Rows.Count - CurrentCell.Row - 1;
												if (UnionRange != null)
													this.MergeUnionRange();
											}
										}
										else
										{
											// A multi-column area ends any run, and the current
											// cell is released so that the next row starts without
											// a prior cell.
											if (UnionRange != null)
												this.MergeUnionRange();
											ResetCurrentCell();
										}

									}
									else
									{
										if (CompareValues(CurrentCell, PriorCell))
										{
											this.AddRangeToUnionRange(CurrentCell);
											if (j == rowCount)
											// Итерация последней строки
											{
												this.MergeUnionRange();

											}

										}
										else
										{
											// A different value closes the run above; the current
											// cell stays as the prior for the next row and may
											// begin a new run.
											if (UnionRange != null)
												this.MergeUnionRange();
										}
									}

								}

								if (ProgressArgs != null)
								{

									// Advances one step per loop pass, so rows skipped inside a
									// merge area are not counted.
									ProgressArgs.UpdatePosition(ProgressArgs.position + 1);

								}
								DebugWriteLineCurrentCell();
							}

						}
						// Releases the column's last two cells before the next column is taken.
						ResetPriorCell();
						ResetCurrentCell();
					}

				}
			}

		}

		private void DebugWriteLineCurrentCell()
		{
			if (CurrentCell != null)
			{
			}
		}

		private void MergeUnionRange()
		{
			// Alerts are switched off so that Excel does not stop on its prompt that merging keeps
			// only the upper-left value, and switched back on afterwards; UnionRange is then
			// released and nulled so the next run starts empty.
			adxExcelUtils.Application.DisplayAlerts = false;
			UnionRange.Merge(Type.Missing);
			adxExcelUtils.Application.DisplayAlerts = true;
			System.Runtime.InteropServices.Marshal.ReleaseComObject(UnionRange);
			UnionRange = null;
		}

		private void ResetCurrentCell()
		{
			if (CurrentCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(CurrentCell);

				CurrentCell = null;
			}

		}

		private void ResetPriorCell()
		{
			if (PriorCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(PriorCell);
				PriorCell = null;
			}

		}
		/// <summary>
		/// Text cells match only on an ordinal, case-sensitive comparison of their values as
		/// strings, so "abc" differs from "ABC"; a text cell never matches a non-text cell; numbers
		/// match when they differ by less than 1e-7, so 1.00000001 equals 1.
		/// </summary>
		private bool CompareValues(Range cell1, Range cell2)
		{
			string txt1, txt2;
			bool isText1 = swpExcelUtils.IsText(cell1, out txt1);
			bool isText2 = swpExcelUtils.IsText(cell2, out txt2);

			if ((isText1) && (isText2))
			{

				if (
				  string.CompareOrdinal(cell1.get_Value(Type.Missing).ToString(),
					cell2.get_Value(Type.Missing).ToString()) == 0)
					return true;
				else
					return false;
			}
			if (isText1 != isText2)
				return false;


			double number1, number2;
			bool isNumber1 = swpExcelUtils.IsNumber(cell1, out number1);
			bool isNumber2 = swpExcelUtils.IsNumber(cell2, out number2);
			if (isNumber1 != isNumber2)
				return false;

			if (Math.Abs(number1 - number2) < .0000001)
				return true;


			return false;

		}


		#region IDisposable Members

		/// <summary>
		/// Releases the range given to the constructor and any cell or union left over, for example
		/// after a cancelled run.
		/// </summary>
		public void Dispose()
		{
			if (this.Range != null)
			{

				System.Runtime.InteropServices.Marshal.ReleaseComObject(Range);
				this.Range = null;
			}
			if (this.CurrentCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(CurrentCell);
				CurrentCell = null;
			}

			if (this.PriorCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(PriorCell);
				PriorCell = null;
			}
			if (this.UnionRange != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(UnionRange);
				UnionRange = null;
			}


		}
		#endregion
	}
	/// <summary>
	/// Processing of "UnMerge"
	/// </summary>
	/// <remarks>Unmerge process for text and figures </remarks>
	internal partial class UnMergeSameProcessor : IDisposable
	{

		internal ProgressValueArgs ProgressArgs;
		public UnMergeSameProcessor(Range range, ProgressValueArgs pa)
		{
			Range = range;
			ProgressArgs = pa;
		}

		public void Process()
		{
			Range rows = this.Range.Rows;
			Range cols = this.Range.Columns;
			int rowsCount = rows.Count;
			int colsCount = cols.Count;
			int cellsCount = rowsCount * colsCount;
			// ProgressArgs must not be null here, unlike in MergeSameProcessor.
			this.ProgressArgs.MaxValue = cellsCount;
			int processedCount = 0;
			int processedPercent = 1;
			bool cancel = false;


			try
			{

				for (int i = 1; i <= rowsCount; i++)
				{
					for (int j = 1; j <= colsCount; j++)
					{
						processedCount++;

						Range cell = this.Range.Cells[i, j] as Range;
						// Scanning row by row reaches the top-left cell of a merge area first when
						// the area starts inside the range, so that cell's formula is the one
						// copied; the other cells of the area, met later, are no longer merged and
						// are skipped.
						if (swpExcelUtils.IsMergedCells(cell))
						{
							// MergeArea is read before unmerging, because afterwards it would
							// cover only the cell itself.
							Range area = cell.MergeArea;
							cell.MergeCells = false;
							try
							{

								CellsIterator.Iterate(area, delegate(Range areaCell)
								{
									// Every cell of the former area receives the same formula
									// text, so a relative reference such as =B1 still points at B1
									// in each of them; constants are copied as they are.
									areaCell.Formula = cell.Formula;
								});
							}
							finally
							{

								// The area is released even if copying throws; the cell itself is
								// released in the finally block below.
								if (area != null)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(area);
									area = null;
								}
							}
						}
						try
						{
							// processedPercent is the next threshold: an update is sent only when
							// the completed share exceeds it, and then the threshold rises by one.
							// With 1000 cells the first update comes at cell 20 (2 > 1) and the
							// next at cell 30 (3 > 2).
							if ((processedCount * 100) / cellsCount > processedPercent)
							// значительный прогресс 
							{
								processedPercent += 1;
								ProgressArgs.UpdatePosition(processedCount);
								cancel = ProgressArgs.Cancel;
							}
							// cancel is refreshed only when an update is sent, so a cancel request
							// takes effect at the next percent step.
							if (cancel)
								break;
						}
						finally
						{
							if (cell != null)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
							}
						}


					}
					// Carries the inner break out of the row loop as well.
					if (cancel)
						break;
				}
			}
			finally
			{
				if (rows != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
					rows = null;
				}
				if (cols != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(cols);
					cols = null;
				}


			}

		}

		private void DebugWriteLineCurrentCell()
		{
			if (CurrentCell != null)
			{
			}
		}

		private void MergeUnionRange()
		{
			adxExcelUtils.Application.DisplayAlerts = false;
			UnionRange.Merge(Type.Missing);
			adxExcelUtils.Application.DisplayAlerts = true;
			System.Runtime.InteropServices.Marshal.ReleaseComObject(UnionRange);
			UnionRange = null;
		}

		private void ResetCurrentCell()
		{
			if (CurrentCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(CurrentCell);

				CurrentCell = null;
			}

		}

		private void ResetPriorCell()
		{
			if (PriorCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(PriorCell);
				PriorCell = null;
			}

		}
		private bool CompareValues(Range cell1, Range cell2)
		{
			string txt1, txt2;
			bool isText1 = swpExcelUtils.IsText(cell1, out txt1);
			bool isText2 = swpExcelUtils.IsText(cell2, out txt2);

			if ((isText1) && (isText2))
			{

				if (
				  string.CompareOrdinal(cell1.get_Value(Type.Missing).ToString(),
					cell2.get_Value(Type.Missing).ToString()) == 0)
					return true;
				else
					return false;
			}
			if (isText1 != isText2)
				return false;


			double number1, number2;
			bool isNumber1 = swpExcelUtils.IsNumber(cell1, out number1);
			bool isNumber2 = swpExcelUtils.IsNumber(cell2, out number2);
			if (isNumber1 != isNumber2)
				return false;

			if (Math.Abs(number1 - number2) < .0000001)
				return true;


			return false;

		}


		#region IDisposable Members

		public void Dispose()
		{
			if (this.Range != null)
			{

				System.Runtime.InteropServices.Marshal.ReleaseComObject(Range);
				this.Range = null;
			}
			if (this.CurrentCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(CurrentCell);
				CurrentCell = null;
			}

			if (this.PriorCell != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(PriorCell);
				PriorCell = null;
			}
			if (this.UnionRange != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(UnionRange);
				UnionRange = null;
			}


		}
		#endregion
	}

	internal partial class CellsIterator : IDisposable
	{
		/// <summary>
		/// Creates a worker for one range, runs it and disposes it; the range itself is not
		/// released here, so the caller keeps ownership, as UnMergeSameProcessor does with area.
		/// </summary>
		internal static void Iterate(Range range, Action<Range> cellProcessor)
		{
			using (CellsIterator worker = new CellsIterator(range, cellProcessor))
			{
				worker.Process();
			}
		}

		private CellsIterator(Range range, Action<Range> cellProcessor)
		{
			Range = range;
			this.CellProcessor = cellProcessor;
		}

		private void Process()
		{
			Range rows = this.Range.Rows;
			Range cols = this.Range.Columns;
			int rowsCount = rows.Count;
			int colsCount = cols.Count;
			try
			{
				for (int i = 1; i <= rowsCount; i++)
				{
					for (int j = 1; j <= colsCount; j++)
					{
						// Each cell is released right after the delegate returns or throws, so a
						// delegate must not keep the Range it receives.
						Range cell = this.Range.Cells[i, j] as Range;
						try
						{
							this.CellProcessor(cell);

						}
						finally
						{
							if (cell != null)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
							}
						}


					}
				}
			}
			finally
			{
				if (rows != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
					rows = null;
				}
				if (cols != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(cols);
					cols = null;
				}


			}
		}

		#region IDisposable Members

		public void Dispose()
		{
		}
		#endregion
	}

} // end of namespace
