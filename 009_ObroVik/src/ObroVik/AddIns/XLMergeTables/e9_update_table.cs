/*
 * Builds the extra rows that a merge adds to the master table. MergeNestedTable buffers unmatched
 * lookup rows column by column, drops rows that received no value and inserts the rest below the
 * selection. MergeDuplicateTable collects the duplicate ranges of master rows and inserts them
 * under their master rows in ascending MasterID order, or as one block after the table. Both are
 * filled through UpdateColumn calls before SetData writes to the sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Ixnenex.Common.ExcelHelpers;
using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;
using System.Drawing;

namespace ObroVik.AddIns.XLMergeTables
{
	[ComVisible(false)]
	internal class MergeNestedTable
	{
		/// <summary>
		/// A 1-based buffer of rows by master columns. It is null when there are no unmatched rows,
		/// or after Normalize finds that no row was filled.
		/// </summary>
		object[,] values;
		/// <summary>
		/// One flag per buffered row, set to 1 once a non-null value is written into it with
		/// checkBlankCell on. Normalize keeps only the flagged rows.
		/// </summary>
		byte[] isEmpty;
		MergeTable masterTable;
		SheetInfo si;
		int statusColumn = -1;
		bool updateStatus;
		int rowsCount;

		internal int RowsCount => rowsCount;

		internal MergeNestedTable(MergeTable master)
		{
			masterTable = master;
			si = master.SheetInfo;
			rowsCount = master.UnmathRowsCount;
			if (rowsCount > 0)
			{
				// Lower bounds of 1 match the 1-based 2D arrays that Range.Value uses, so the
				// buffer can be assigned directly.
				values = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, master.Columns.Count }, new int[] { 1, 1 });
				// The status column is the last one, whose 1-based index equals the column count.
				statusColumn = Options.Instance.AddStatusColumn ? values.GetLength(1) : -1;
				updateStatus = statusColumn >= 0;
				isEmpty = new byte[rowsCount];
				Array.Clear(isEmpty, 0, rowsCount);
			}
		}

		internal void Dispose()
		{
			values = null;
			Utils.ReleaseMemory();
		}

		internal void UpdateColumn(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn, bool checkBlankCell)
		{
			if (values != null)
			{
				var rowsCount = values.GetLength(0);
				if (rowsCount > 0)
					masterTable.DataChanged = true;

				object value = null;
				int row = 1;
				// Unchecked lookup rows fill buffer rows 1, 2, 3 in enumeration order, and
				// returning true stops the walk once the buffer is full.
				lookupTable.EnumUnchecked( delegate (MergeDataRow linkRow, int lrow)
				{
					if (row <= rowsCount)
					{
						value = lookupColumn.Values[lrow, 1];
						// An int value is turned into an Excel error value with CreateCVErr; other
						// values are copied unchanged.
						if (value is int)
							values[row, masterID] = ExcelHelper.CreateCVErr((int)value);
						else
							values[row, masterID] = value;

						if (checkBlankCell && value != null)
							isEmpty[row - 1] = 1;

						if (updateStatus && statusColumn > 0)
							values[row, statusColumn] = ui.IsNewRow;
						row++;
						return false;
					}
					return true;
				});
				// The status text is written only on the first call, since the rows are the same
				// for every column.
				updateStatus = false;
			}
		}

		/// <summary>
		/// Compacts the buffer to the flagged rows. For example, 4 rows flagged 1,0,1,0 become a
		/// 2-row array holding rows 1 and 3. With no flags the buffer becomes null, and with all
		/// rows flagged it is kept as is.
		/// </summary>
		private void Normalize()
		{
			if (values != null)
			{
				var cols = masterTable.Columns.Count;
				var emptyRows = isEmpty.Count(item => item == 1);
				if (emptyRows < rowsCount)
				{
					if (emptyRows > 0)
					{
						var newValues = (object[,])Array.CreateInstance(typeof(object), new int[] { emptyRows, cols }, new int[] { 1, 1 });
						int nrow = 1;
						for (int row = 1; row <= rowsCount; row++)
						{
							if (isEmpty[row - 1] == 1)
							{
								for (int col = 1; col <= cols; col++)
									newValues[nrow, col] = values[row, col];
								nrow++;
							}

						}
						values = newValues;
					}
					else
						values = null;
				}
			}
		}

		internal void SetData()
		{
			this.Normalize();
			if (values != null)
			{
				MergeStatistic statistic = ActionProcess.Instance.Statistic;

				int newRows = values.GetLength(0);
				int colsCount = values.GetLength(1);
				// The sheet's row budget shrinks by the rows actually added.
				si.AvailableRows -= newRows;
				statistic.AddedRows += newRows;

				if (newRows > 0 && colsCount > 0)
				{
					var lastRow = masterTable.Selection.Resize[Type.Missing, colsCount];
					if (lastRow != null)
					{
						Range data = ExcelHelper.InsertRowsAfter(lastRow, newRows, -1, delegate (Exception error)
						{
							ActionProcess.Instance.SetError(error.Message);
						});
						if (data != null)
						{
							data.Value = values;

							// Formats from a one-row range of the selection are copied through the
							// clipboard onto the new rows, and then the optional background color
							// is applied.
							var link = ExcelHelper.GetResize(masterTable.Selection, int.MaxValue, -1, 1, colsCount);
							if (link != null)
							{
								link.Copy(Type.Missing);
								data.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
								Marshal.ReleaseComObject(link);
							}


							ExcelHelper.FillBackground(data, Options.Instance.SetColorForAdditionalRows ?
								Options.Instance.AdditionalRowsColor : Color.Empty);

							masterTable.UpdateSize(newRows, 0);
							Marshal.ReleaseComObject(data);
						}
						Marshal.ReleaseComObject(lastRow);
					}
				}
			}
		}
	}

	[ComVisible(false)]
	internal class MergeDuplicateComparer : IComparer<MergeDuplicateRange>
	{
		public int Compare(MergeDuplicateRange x, MergeDuplicateRange y)
		{
			// Orders ranges by ascending MasterID.
			return x.MasterID - y.MasterID;
		}
	}

	[ComVisible(false)]
	internal class MergeDuplicateTable
	{
		List<MergeDuplicateRange> duplicates;
		MergeTable masterTable;
		/// <summary>
		/// The sheet row just before the first data row, and the table's left sheet column, both
		/// taken from the selection metrics.
		/// </summary>
		int offsetRow = 1;
		int offsetCol = 1;

		internal int RowsCount
		{
			get
			{
				int result = 0;
				if (duplicates != null)
				{
					duplicates.ForEach(delegate (MergeDuplicateRange d)
					{
						result += d.RowsCount;
					});
				}
				return result;
			}
		}

		internal MergeDuplicateTable(MergeTable master)
		{
			masterTable = master;
			duplicates = new List<MergeDuplicateRange>();

			masterTable.EnumDuplicates(delegate (List<MergeDataRow> d)
			{
				MergeDuplicateRange range = new MergeDuplicateRange(this, d, master.Columns.Count);
				if (range.RowsCount > 0)
					duplicates.Add(range);
			});

			if (duplicates.Count > 0)
				masterTable.DataChanged = true;

			ExcelHelper.GetMetric(masterTable.Selection, delegate (int x, int y, int cx, int cy)
			{
				offsetRow = x;
				if (masterTable.HasHeader)
					offsetRow = x + masterTable.HeaderRowsCount;
				// For example, a selection starting at row 3 with one header row gives offsetRow
				// 3, so master row 1 maps to sheet row 4.
				offsetRow--;

				offsetCol = y;
			});

		}

		internal void Dispose()
		{
			duplicates = null;
		}

		internal void UpdateColumn(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn)
		{
			if (duplicates.Count > 0)
				duplicates.ForEach(delegate (MergeDuplicateRange d)
				{
					d.UpdateValues(lookupTable, masterID, lookupColumn);
				});
		}

		/// <summary>
		/// Inserts count rows after sheet row offsetRow + start, across the table width. offsetRow
		/// then grows by count so that later inserts for higher master rows still reach the right
		/// row, which is why SetData sorts by MasterID first. Returns false after an insert error
		/// is reported to ActionProcess.
		/// </summary>
		private bool getInsertRange(int start, int count, Action<Range> getRange)
		{
			bool result = true;
			_Worksheet sheet = masterTable.SheetInfo.WorkSheet;
			if (sheet != null)
			{
				Range range = ExcelHelper.GetRange(sheet, offsetRow + start, offsetCol, 0, masterTable.Columns.Count - 1);
				if (range != null)
				{
					Range data = ExcelHelper.InsertRowsAfter(range, count, -1, delegate (Exception error)
					{
						ActionProcess.Instance.SetError(error.Message);
						result = false;
					});

					if (data != null)
					{
						if (getRange != null)
							getRange(data);
						offsetRow += count;
						Marshal.ReleaseComObject(data);
					}
					Marshal.ReleaseComObject(range);
				}
			}
			return result;
		}

		internal void SetData()
		{
			if (duplicates.Count > 0)
			{
				MergeStatistic statistic = ActionProcess.Instance.Statistic;

				duplicates.Sort(new MergeDuplicateComparer());

				// All duplicates are packed into one array in MasterID order and inserted as a
				// single block after the last table row.
				if (Options.Instance.AddDuplicateRowsToTheEnd)
				{
					var rowsCount = 0;
					duplicates.ForEach(delegate (MergeDuplicateRange d)
					{
						rowsCount += d.RowsCount;
					});

					object[,] values = (object[,])Array.CreateInstance(typeof(object), new int[]
						{ rowsCount, masterTable.Columns.Count }, new int[] { 1, 1 });

					int startRow = 1;
					duplicates.ForEach(delegate (MergeDuplicateRange d)
					{
						d.CopyValuesTo(values, ref startRow);
					});

					if (getInsertRange(masterTable.RowsCount, rowsCount, delegate (Range range)
					{
						range.Value = values;
						ExcelHelper.FillBackground(range, Options.Instance.SetColorForAdditionalRows ?
							Options.Instance.AdditionalRowsColor : Color.Empty);
					}))
					{
						statistic.AddedRows += rowsCount;
						masterTable.UpdateSize(rowsCount, 0);
					}
					values = null;
				}
				else
					foreach (MergeDuplicateRange d in duplicates)
					{
						if (d.RowsCount > 0)
						{
							if (getInsertRange(d.MasterID, d.RowsCount, delegate (Range range)
							{
								d.SetData(range);
							}))
							{
								statistic.AddedRows += d.RowsCount;
								masterTable.UpdateSize(d.RowsCount, 0);
							}
							else
								break;
						}
					}
			}
		}
	}
}
