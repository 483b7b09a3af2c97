/*
 * Keeps a range as three strings (book name, sheet name and relative local address) and looks the
 * Excel range up again through adxRangeUtils each time one is asked for. Set(range) and
 * Set(address) fill those strings, and Clear empties them; both raise AddressChanged. Header rows
 * are only a count: the data range is the range moved down by that count, and the header range is
 * its top rows. The address properties add a quoted sheet prefix, with or without the book.
 * ColumnData is the plain record that GetColumnsData fills for each column.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// A range of a workbook kept by its address (book, sheet and local address), so that it outlives
	/// the COM object it was made from; the Excel range is looked up again when asked for.
	/// </summary>
	public partial class RangeWrapper
	{
		public string BookName { get; internal set; }
		public string SheetName { get; private set; }
		/// <summary>The address on its sheet, relative (A1:B2), without the sheet name.</summary>
		public string LocalAddress { get; private set; }
		public int HeaderRowsCount { get; set; }
		/// <summary>
		/// Setting true raises a count of 0 to 1 and keeps a larger count as it is (3 stays 3);
		/// setting false sets the count to 0.
		/// </summary>
		public bool HasHeader { get { return HeaderRowsCount > 0; } set { HeaderRowsCount = value ? Math.Max(1, HeaderRowsCount) : 0; } }

		/// <summary>
		/// Raised on every Set(range) and Clear, even when the address has not changed.
		/// </summary>
		public event EventHandler AddressChanged;

		public RangeWrapper() { }
		public RangeWrapper(string address) { Set(address, false); }
		public RangeWrapper(Excel.Range range, bool hasHeader) { Set(range); HasHeader = hasHeader; }

		/// <summary>
		/// Emptiness rests on LocalAddress alone; after Clear every address property returns an
		/// empty string.
		/// </summary>
		public bool IsEmpty() { return string.IsNullOrEmpty(LocalAddress); }
		public string BookAndSheetName { get { return IsEmpty() ? string.Empty : "[" + BookName + "]" + SheetName; } }
		public string LocalAddressAbsolute { get { return Absolute(LocalAddress); } }
		/// <summary>'[Book]Sheet'!A1:B2</summary>
		public string FullAddress { get { return IsEmpty() ? string.Empty : Prefix(true) + LocalAddress; } }
		public string FullAddressAbsolute { get { return IsEmpty() ? string.Empty : Prefix(true) + LocalAddressAbsolute; } }
		/// <summary>'Sheet'!$A$1:$B$2, without the book.</summary>
		public string FullAddressAbsolute2 { get { return IsEmpty() ? string.Empty : Prefix(false) + LocalAddressAbsolute; } }

		/// <summary>
		/// The name is always quoted, with its apostrophes doubled: book B.xlsx and sheet Bob's
		/// give '[B.xlsx]Bob''s'!.
		/// </summary>
		string Prefix(bool withBook)
		{
			string name = withBook ? "[" + BookName + "]" + SheetName : SheetName;
			return "'" + name.Replace("'", "''") + "'!";
		}

		static string Absolute(string address)
		{
			if (string.IsNullOrEmpty(address)) return string.Empty;
			// Adds a $ before the letters and the digits of each cell reference and keeps the ones
			// already there: "A1:B$2" becomes "$A$1:$B$2". In the replacement, "$$" stands for a
			// literal dollar sign. A reference without a row, such as "A:A", is left unchanged.
			return System.Text.RegularExpressions.Regex.Replace(address, @"\$?([A-Za-z]{1,3})\$?(\d+)", "$$$1$$$2");
		}

		/// <summary>The address as the options ask: with the sheet (External), the book (ShowBookName), absolute or not.</summary>
		public string GetAddress(SelectRangeAddressOptions options)
		{
			if (IsEmpty()) return string.Empty;
			string local = options != null && options.Absolute ? LocalAddressAbsolute : LocalAddress;
			if (options == null || !options.External) return local;
			string prefix = Prefix(options.ShowBookName);
			// Each area of a multi-area address gets the prefix: "A1:B2,D4" becomes
			// 'Sheet'!A1:B2,'Sheet'!D4.
			return prefix + local.Replace(",", "," + prefix);
		}

		public void Set(Excel.Range range)
		{
			if (range == null) { Clear(); return; }
			Excel._Worksheet sheet = (Excel._Worksheet)range.Worksheet;
			BookName = ((Excel._Workbook)sheet.Parent).Name;
			SheetName = sheet.Name;
			// Relative, A1 style and not external, so the address holds no sheet or book. The
			// areas of a multi-area range are joined by commas.
			LocalAddress = range.get_Address(false, false, Excel.XlReferenceStyle.xlA1, false, Type.Missing);
			OnAddressChanged();
		}

		/// <summary>Takes the range an address names; false (and an empty wrapper) when it names none.</summary>
		public bool Set(string address, bool keepOnError = false)
		{
			Excel.Range range = GetRangeByAddress(address);
			if (range == null)
			{
				// With keepOnError the previous address stays and no event is raised.
				if (!keepOnError) Clear();
				return false;
			}
			Set(range);
			return true;
		}

		void Clear()
		{
			BookName = SheetName = LocalAddress = null;
			OnAddressChanged();
		}

		void OnAddressChanged()
		{
			if (AddressChanged != null) AddressChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// With no address, Set finds no range and clears the wrapper, so this empties it and
		/// raises AddressChanged.
		/// </summary>
		public void Reset() { Reset(null, null); }

		/// <summary>Takes Excel's selection again; a single cell grows to its region when the options AutoExpand.</summary>
		public void Reset(SelectRangeOptions options)
		{
			Excel.Range range = adxRangeUtils.GetSelectionRange();
			// Only a single selected cell is expanded to its current region; a selection of
			// several cells is taken as it is.
			if (range != null && options != null && options.AutoExpand && adxRangeUtils.IsSingleCellRange(range)) range = adxRangeUtils.ExpandRange(range, true);
			// The selection becomes a full address string and is looked up again by Set. No
			// selection gives an empty string, which clears the wrapper.
			Reset(options, GetRangeAddress(range));
		}

		public void Reset(SelectRangeOptions options, string address)
		{
			// The count is zeroed before Set, so a header from the previous range is not carried
			// over. AutoDetectHeader then sets one header row without looking at the cells.
			HeaderRowsCount = 0;
			Set(address);
			if (options != null && options.AutoDetectHeader && !IsEmpty()) HasHeader = true;
		}

		public Excel.Range GetRange()
		{
			if (IsEmpty()) return null;
			return adxRangeUtils.GetRangeByAddressLocal(BookName, SheetName, LocalAddress);
		}

		public Excel.Range GetRange(SelectRangeOptions options)
		{
			Excel.Range range = GetRange();
			if (range != null && options != null && options.CropUsedDataRange)
			{
				Excel.Range used = adxRangeUtils.GetUsedDataRange(range, false);
				// When the range does not meet the used data range, the range becomes null only if
				// NullNotIntersectedUsedRange is set; otherwise the uncropped range is kept.
				if (used != null || options.NullNotIntersectedUsedRange) range = used;
			}
			return range;
		}

		public Excel.Workbook GetWorkbook() { return IsEmpty() ? null : (Excel.Workbook)adxExcelUtils.GetWorkbook(BookName); }

		public Excel.Worksheet GetWorksheet()
		{
			Excel.Workbook book = GetWorkbook();
			return book == null ? null : (Excel.Worksheet)book.Worksheets[SheetName];
		}

		/// <summary>The range without its header rows.</summary>
		public Excel.Range GetDataRange(SelectRangeOptions options = null)
		{
			Excel.Range range = GetRange(options);
			if (range == null || HeaderRowsCount <= 0) return range;
			int rows = range.Rows.Count - HeaderRowsCount;
			// For A1:C10 with 2 header rows, rows is 8 and the result is A3:C10. When the header
			// rows fill the whole range, the result is null.
			return rows <= 0 ? null : range.get_Offset(HeaderRowsCount, 0).get_Resize(rows, range.Columns.Count);
		}

		/// <summary>The whole range (crop: within the used range) without its header rows.</summary>
		public Excel.Range GetDataRange(bool crop) { return GetDataRange(new SelectRangeOptions { CropUsedDataRange = crop }); }

		public long GetDataRangeCellsCount()
		{
			Excel.Range range = GetDataRange();
			return range == null ? 0 : adxRangeUtils.AllAreasCellCount(range);
		}

		public int GetColumnsCount()
		{
			Excel.Range range = GetRange();
			return range == null ? 0 : range.Columns.Count;
		}

		public string GetHeaderRangeFullAddress() { return GetRangeAddress(GetHeaderRange()); }

		public Excel.Range GetDataRangeWithHeaderRow(SelectRangeOptions options, bool withHeader)
		{
			return withHeader ? GetRange(options) : GetDataRange(options);
		}

		public Excel.Range GetHeaderRange()
		{
			Excel.Range range = GetRange();
			// The header is capped at the range's height: 3 header rows on a 2-row range give
			// those 2 rows.
			return range == null || HeaderRowsCount <= 0 ? null : range.get_Resize(Math.Min(HeaderRowsCount, range.Rows.Count), range.Columns.Count);
		}

		public void GetWorkbookSheetRange(Action<Excel.Workbook, Excel.Worksheet, Excel.Range, Excel.Range, Excel.Range, int> action)
		{
			// Each argument is a separate lookup, made in this order.
			action(GetWorkbook(), GetWorksheet(), GetRange(), GetDataRange(null), GetHeaderRange(), HeaderRowsCount);
		}

		/// <summary>One entry per column: its 1-based place in the range (Index) and header text (or the column letter when there is no header).</summary>
		public List<ColumnData> GetColumnsData(bool withHidden = true, SelectRangeOptions options = null)
		{
			var list = new List<ColumnData>();
			Excel.Range range = GetRange(options);
			if (range == null) return list;
			// Only the first area is read; any later areas of a multi-area range are ignored.
			range = range.Areas[1];
			for (int i = 1; i <= range.Columns.Count; i++)
			{
				Excel.Range column = (Excel.Range)range.Columns[i];
				if (!withHidden && Convert.ToBoolean(column.EntireColumn.Hidden)) continue;
				Excel.Range first = (Excel.Range)column.Cells[1, 1];
				// The address of the entire column, such as "C:C", is cut to its letter "C".
				string letter = ((Excel.Range)first.EntireColumn).get_Address(false, false, Excel.XlReferenceStyle.xlA1, false, Type.Missing).Split(':')[0];
				string header = HasHeader ? Convert.ToString(first.Text) : null;
				var data = new ColumnData
				{
					Index = i,
					Column = first.Column,
					OriginalName = string.IsNullOrEmpty(header) ? "Column " + letter : header,
					FullAddress = Prefix(true) + column.get_Address(false, false, Excel.XlReferenceStyle.xlA1, false, Type.Missing),
					FirstCellContent = Convert.ToString(first.Text),
					FirstCellValue2 = Convert.ToString(first.Value2),
					Visible = !Convert.ToBoolean(column.EntireColumn.Hidden)
				};
				// Name starts equal to OriginalName; callers can rename the column and still keep
				// the original.
				data.Name = data.OriginalName;
				list.Add(data);
			}
			return list;
		}

		/// <summary>Grows the range to its current region (AutoExpand) or to the sheet's used range.</summary>
		public void Expand(SelectRangeOptions options)
		{
			Excel.Range range = GetRange();
			if (range == null) return;
			// The sheet's used range replaces the range entirely; otherwise the range grows to its
			// current region.
			Excel.Range expanded = options != null && options.ExpandIntoSheetUsedRange
				? ((Excel._Worksheet)range.Worksheet).UsedRange
				: adxRangeUtils.ExpandRange(range, true);
			Set(expanded);
		}

		public void Select(bool activateOnly = false)
		{
			Excel.Range range = GetRange();
			if (range == null) return;
			// activateOnly brings the book and sheet forward without changing the selection.
			if (activateOnly) ActivateWorkbookAndSheet(); else adxRangeUtils.SelectRange(range);
		}

		public void ActivateWorkbook()
		{
			Excel.Workbook book = GetWorkbook();
			if (book != null) book.Activate();
		}

		public void ActivateWorksheet()
		{
			Excel.Worksheet sheet = GetWorksheet();
			if (sheet != null) ((Excel._Worksheet)sheet).Activate();
		}

		public void ActivateWorkbookAndSheet()
		{
			Excel.Workbook book = GetWorkbook();
			if (book == null) return;
			// The book is activated before its sheet is looked up by name and activated.
			book.Activate();
			((Excel._Worksheet)book.Worksheets[SheetName]).Activate();
		}

		/// <summary>The user picks the range in the range dialog, which starts on this range; false when cancelled.</summary>
		public bool ShowSelectRangeDialog(SelectRangeOptions options)
		{
			Excel.Range range = SelectRangeDialog.Show(GetRange(), options != null ? options.RangeDialogText : null, options != null ? options.RangeDialogTitle : null, IntPtr.Zero, SelectRangeDialog.Options.LocalAddress);
			// A cancelled dialog, or several areas when AllowMultiareas is off, leaves the wrapper
			// unchanged.
			if (range == null || (options != null && !options.AllowMultiareas && range.Areas.Count > 1)) return false;
			Set(range);
			return true;
		}

		public static string GetRangeAddress(Excel.Range range)
		{
			// A temporary wrapper formats the address with book and sheet, in relative form.
			return range == null ? string.Empty : new RangeWrapper(range, false).FullAddress;
		}

		/// <summary>The range an address names ('[Book]Sheet'!A1, Sheet!A1 or A1 on the active sheet); null when none.</summary>
		public static Excel.Range GetRangeByAddress(string address)
		{
			if (string.IsNullOrEmpty(address)) return null;
			// Surrounding spaces and any leading "=" are removed, so "=Sheet1!A1" resolves like
			// Sheet1!A1.
			return adxRangeUtils.RangeByAddressLocal(address.Trim().TrimStart('='));
		}
	}

	public partial class ColumnData
	{
		/// <summary>
		/// Index is the column's 1-based place in the first area. It still counts hidden columns
		/// that GetColumnsData skips, so the indexes can have gaps.
		/// </summary>
		public int Index;
		/// <summary>
		/// The worksheet column number of the first cell, not its place in the range.
		/// </summary>
		public int Column;
		public string Name;
		public string OriginalName;
		public string FullAddress;
		public string FirstCellContent;
		public string FirstCellValue2;
		/// <summary>
		/// GetColumnsData sets this from the column's hidden state; otherwise it starts as true.
		/// </summary>
		public bool Visible = true;
		public object Tag;
		public object Tag2;
	}
}
