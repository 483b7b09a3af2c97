/*
 * Splits a range into a header part and a data body, using only the part that overlaps the sheet's
 * used range. The constructor does all the work: it stores the overlap as ActualRange and reads
 * ListHeaderRows to size the header. The rows below the header become DataBodyRange; with no
 * header rows, the whole actual range is the body. Each property setter releases the COM range it
 * replaces, which is how Dispose clears all three. RangeFitsRange compares two ranges by position
 * and size.
 */
using System;
using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.XL;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLConsolidate
{
	#region RangeTable class

	[ComVisible(false)]
	internal class RangeTable
	{
		/// <summary>
		/// This field is public, and writing it directly bypasses the setter's release of the old
		/// range.
		/// </summary>
		public Range headerRowRange = null;
		private Range dataBodyRange = null;
		private Range actualRange = null;


		public Range HeaderRowRange
		{
			get { return this.headerRowRange; }
			set
			{
				if (this.headerRowRange != null)
					Marshal.ReleaseComObject(this.headerRowRange);
				this.headerRowRange = value;
			}
		}

		public Range DataBodyRange
		{
			get { return this.dataBodyRange; }
			set
			{
				if (this.dataBodyRange != null)
					Marshal.ReleaseComObject(this.dataBodyRange);
				this.dataBodyRange = value;
			}
		}

		public Range ActualRange
		{
			get { return this.actualRange; }
			set
			{
				if (this.actualRange != null)
					Marshal.ReleaseComObject(this.actualRange);
				this.actualRange = value;
			}
		}

		/// <summary>
		/// Init by object reference Range and obtain/calculate other properties.
		/// </summary>
		/// <param name="range">Range for the table.</param>
		public RangeTable(Range range)
		{
			Worksheet workSheet = range.Worksheet;
			if (workSheet != null)
			{
				Range usedSheetRange = workSheet.UsedRange;
				if (usedSheetRange != null)
				{
					// When the range does not overlap the used range, ActualRange stays null and
					// no header or body is set.
					this.ActualRange = adxExcelUtils.Application.Intersect(range, usedSheetRange);
					Marshal.ReleaseComObject(usedSheetRange);
				}
				Marshal.ReleaseComObject(workSheet);
			}

			if (this.ActualRange != null)
			{
				// A single empty cell leaves both header and body null.
				if (this.ActualRange.IsSingleCellRange() && !this.ActualRange.RangeHasData())
					return;

				this.HeaderRowRange = null;
				// The body starts as the whole actual range and is replaced below once header rows
				// are found.
				this.DataBodyRange = this.ActualRange.get_Offset(0, 0);

				int headerRows = this.ActualRange.ListHeaderRows;
				if (headerRows > 0)
				{
					Range tableRange = this.ActualRange.GetTableRange();
					//test rows and columns sizes
					DoesRangeFitRange(this.ActualRange, tableRange);
					adxUtils.ReleaseComObject(tableRange);
					
					Range rows = this.ActualRange.Rows;

					this.HeaderRowRange = this.ActualRange.GetRows(headerRows);
					if (headerRows > 1)
					{
						try
						{
							int cols_count = this.ActualRange.ColumnsCount();
							// A multi-row header is resized to headerRows x columns and moved up
							// headerRows-1 rows; 3 header rows gives an offset of -2. The field is
							// nulled before the setter runs so the range released just above is
							// not released again.
							Range temp4 = this.HeaderRowRange.get_Resize(headerRows, cols_count);
							Range temp3 = temp4.get_Offset(1 - headerRows, 0);
							Marshal.ReleaseComObject(this.HeaderRowRange);
							this.headerRowRange = null;
							Marshal.ReleaseComObject(temp4);
							this.HeaderRowRange = temp3;
						}
						catch (Exception) {}
					}

					// The body is the actual range minus its header rows: 10 rows with 1 header
					// row gives 9 rows starting one row down. When every row is a header, the body
					// is null.
					if (this.ActualRange.RowsCount() > headerRows)
					{
						int rows_count	= this.ActualRange.RowsCount();
						int cols_count	= this.ActualRange.ColumnsCount();
						Range temp6 = this.ActualRange.get_Resize(rows_count - headerRows, cols_count);
						this.DataBodyRange = temp6.RangeOffset(headerRows, 0, true);
					}
					else this.DataBodyRange = null;
				}
				else
				{
					this.HeaderRowRange = null;
					this.DataBodyRange = this.ActualRange.get_Offset(0, 0);
				}
			}

			// Runs the same checks as RangeFitsRange.
			bool DoesRangeFitRange(Range tableRange, Range aRange)
			{
				if (tableRange == null)
					throw new ArgumentException("tableRange");
				if (aRange == null)
					throw new ArgumentException("aRange");

				Range tableColumns = tableRange.Columns;
				Range aColumns = aRange.Columns;
				Range tableRows = tableRange.Rows;
				Range aRows = aRange.Rows;
				try
				{
					if (tableColumns.Count == 0)
					{
						return false;
					}
					if (aColumns.Count == 0)
					{
						return false;
					}
					if (tableColumns.Count != aColumns.Count)
					{
						return false;
					}
					if (tableRange.Column != aRange.Column)
					{
						return false;
					}

					if (tableRows.Count == 0)
					{
						return false;
					}
					if (aRows.Count == 0)
					{
						return false;
					}
					if (tableRows.Count != aRows.Count)
					{
						return false;
					}
					if (tableRange.Row != aRange.Row)
					{
						return false;
					}

					return true;
				}
				finally
				{
					if (tableColumns != null)
					{
						Marshal.ReleaseComObject(tableColumns);
					}
					if (aColumns != null)
					{
						Marshal.ReleaseComObject(aColumns);
					}
					if (tableColumns != null)
					{
						Marshal.ReleaseComObject(tableRows);
					}
					if (aColumns != null)
					{
						Marshal.ReleaseComObject(aRows);
					}
				}
			}
		}

		/// <summary>
		/// Dispose all constituent parts of the static table.
		/// </summary>
		public void Dispose()
		{
			this.HeaderRowRange = null;
			this.DataBodyRange = null;
			this.ActualRange = null;
		}

		public bool HasHeaderRowRange
		{
			get { return (this.HeaderRowRange != null); }
		}

		public bool HasDataBodyRange
		{
			get { return (this.DataBodyRange != null); }
		}

		/// <summary>
		/// True only when both ranges have nonzero and equal column and row counts and start at the
		/// same row and column. A null argument throws ArgumentException, and the Columns and Rows
		/// objects are released in finally.
		/// </summary>
		internal static bool RangeFitsRange(Range tableRange, Range aRange)
		{
			if (tableRange == null)
				throw new ArgumentException("tableRange");
			if (aRange == null)
				throw new ArgumentException("aRange");

			Range tableColumns = tableRange.Columns;
			Range aColumns = aRange.Columns;
			Range tableRows = tableRange.Rows;
			Range aRows = aRange.Rows;
			try
			{
				if (tableColumns.Count == 0)
				{
					return false;
				}
				if (aColumns.Count == 0)
				{
					return false;
				}
				if (tableColumns.Count != aColumns.Count)
				{
					return false;
				}
				if (tableRange.Column != aRange.Column)
				{
					return false;
				}

				if (tableRows.Count == 0)
				{
					return false;
				}
				if (aRows.Count == 0)
				{
					return false;
				}
				if (tableRows.Count != aRows.Count)
				{
					return false;
				}
				if (tableRange.Row != aRange.Row)
				{
					return false;
				}

				return true;
			}
			finally
			{
				if (tableColumns != null)
				{
					Marshal.ReleaseComObject(tableColumns);
				}
				if (aColumns != null)
				{
					Marshal.ReleaseComObject(aColumns);
				}
				if (tableColumns != null)
				{
					Marshal.ReleaseComObject(tableRows);
				}
				if (aColumns != null)
				{
					Marshal.ReleaseComObject(aRows);
				}
			}
		}
	}
	#endregion
}
