/*
 * Tracks Excel workbooks and their worksheets for a table-merging process. WorkbookInfo wraps
 * either a live workbook object or a file path that Open loads later, and keeps two SheetInfo
 * lists: Sheets, filled lazily from the open workbook, and ProcessSheets, whose entries
 * SetOpenedWorksheets binds to live worksheets by name after opening. GetNew looks books up by
 * case-insensitive full name in ActionProcess.Instance.Books, so repeated calls with the same path
 * return the same entry. SheetInfo holds one sheet's selected or preferred range, header-derived
 * column names, protection and size metrics, and a backup copy, and releases the COM objects it
 * obtains.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables {
	#region WorkbookInfo
	[System.Runtime.InteropServices.ComVisible(false)]
	public class WorkbookInfo {
		/// <summary>
		/// Null for a book built from a file name until Open succeeds; IsOpened and the lazy Sheets
		/// getter both test it.
		/// </summary>
		private Microsoft.Office.Interop.Excel._Workbook workbook;
		/// <summary>
		/// Backing field of CanClose; the file-name constructor sets it true and the
		/// workbook-object constructor false, and Close shuts the workbook only while it is true.
		/// </summary>
		public bool canClose;
		private List<SheetInfo> sheets;

		#region ctor's
		/// <summary>
		/// Both lists are created here, so Sheets and ProcessSheets are never null after
		/// construction.
		/// </summary>
		internal WorkbookInfo(bool canClose) {
			this.CanClose = canClose;
			this.ProcessSheets = new List<SheetInfo>();
			this.sheets = new List<SheetInfo>();
		}
		/// <summary>
		/// With a null book, FullName and Name stay null.
		/// </summary>
		internal WorkbookInfo(Microsoft.Office.Interop.Excel._Workbook book)
			: this(false) {
			this.workbook = book;
			if (this.workbook != null) {
				this.FullName = this.workbook.FullName;
				this.Name = this.workbook.Name;
			}
		}
		/// <summary>
		/// Name is the last path segment, so "data\sales.xlsx" gives "sales.xlsx"; the workbook is
		/// opened only by Open.
		/// </summary>
		internal WorkbookInfo(string fileName)
			: this(true) {
			this.workbook = null;
			this.FullName = fileName;
			this.Name = Path.GetFileName(fileName);
		}
		#endregion

		#region Public methods and prop's
		/// <summary>
		/// Return: SelectedSheet
		/// </summary>
		internal SheetInfo GetSelectedSheet() {
			// Stays null if the callback never runs or if no entry in Sheets holds that worksheet
			// reference under ==.
			SheetInfo result = null;
			ExcelHelper.GetActiveSheet(this.workbook, ws => {
				result = this.Sheets.FirstOrDefault(si => si.Worksheet == ws);
			});
			return result;
		}
		public Microsoft.Office.Interop.Excel._Workbook Workbook {
			get { return this.workbook; }
			protected set {
				// Assigning null keeps the previous FullName and Name, so a closed entry can still
				// be reopened or matched by path.
				if ((this.workbook = value) != null) {
					this.FullName = this.workbook.FullName;
					this.Name = this.workbook.Name;
				}
			}
		}
		public string FullName { get; protected set; }
		public string Name { get; protected set; }
		public string StartSheetName { get; set; }
		
		public bool CanClose {
			get { return this.canClose; }
			set { this.canClose = value; }
		}
		internal List<SheetInfo> ProcessSheets { get; private set; }
		/// <summary>
		/// The workbook is enumerated only while the list is empty; once any entry exists,
		/// including ones added by AppendSheet, no further enumeration happens. Without a workbook
		/// the list is returned unchanged.
		/// </summary>
		internal List<SheetInfo> Sheets {
			get {
				if (this.workbook != null) {
					if (this.sheets == null || this.sheets.Count == 0) {
						this.sheets = new List<SheetInfo>();
						ExcelHelperLocal.EnumWorksheets(this.workbook, sheet => this.sheets.Add(new SheetInfo(this, sheet)));
					}
				}
				return this.sheets;
			}
		}
		public bool IsOpened {
			get {
				return this.Workbook != null;
			}
		}

		/// <summary>
		/// Activation errors are swallowed, so callers get no signal when it fails.
		/// </summary>
		public void Activate() {
			if (this.Workbook != null) {
				try {
					adxWorkbookUtils.ActivateIfNotActive((Microsoft.Office.Interop.Excel.Workbook)this.Workbook);
				}
				catch (Exception) { }
			}
		}
		/// <summary>
		/// Does nothing when already open. On success the Workbook setter refreshes FullName and
		/// Name and ProcessSheets are bound; on failure a line is logged and Workbook stays null.
		/// </summary>
		public virtual void Open() {
			if (this.Workbook == null) {
				this.Workbook = ExcelHelper.OpenWorkbook(AddinManager.Instance.ExcelApp, this.FullName, false);
				if (this.Workbook != null) {
					this.SetOpenedWorksheets();
				}
				else adxUtils.WriteLine("@@@cdwActionProcess.Open: Book is null", null);
			}
		}

		/// <summary>
		/// Only visible sheets are bound. Names are compared case-sensitively here, unlike
		/// AppendSheet. The callback returns false after binding a match and true otherwise.
		/// </summary>
		internal void SetOpenedWorksheets() {
			if (this.IsOpened) {
				ExcelHelper.EnumWorksheets(this.Workbook, sheet => {
					if (sheet != null) {
						if (sheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible) {
							SheetInfo si = this.ProcessSheets.FirstOrDefault(s => s.SheetName == sheet.Name);
							if (si != null) {
								si.Worksheet = sheet as Microsoft.Office.Interop.Excel.Worksheet;
								return false;
							}
						}
					}
					else adxUtils.WriteLine("@@@cdwActionProcess.Open: sheet is null", null);
					return true;
				});
			}
		}
		/// <summary>
		/// Adds the entry only when no sheet with the same name ignoring case exists, and returns
		/// true exactly when it was added. Reading Sheets may enumerate the open workbook first.
		/// </summary>
		internal bool AppendSheet(SheetInfo sheetInfo) {
			string sheetName = sheetInfo.SheetName;
			SheetInfo si = this.Sheets.FirstOrDefault(s => string.Compare(s.SheetName, sheetName, true) == 0);
			if (si == null) {
				this.Sheets.Add(sheetInfo);
			}
			return si == null;
		}

		/// <summary>
		/// Returns the existing or new entry. An existing entry without a range gets the default
		/// cell-A1 address with the given header row count, while one with a range keeps it.
		/// </summary>
		internal SheetInfo AppendSheet(string sheetName, int HeaderRowsCount) {
			SheetInfo si = this.Sheets.FirstOrDefault(s => string.Compare(s.SheetName, sheetName, true) == 0);
			if (si == null) {
				si = new SheetInfo(this, sheetName, string.Empty, HeaderRowsCount);
				this.Sheets.Add(si);
			}
			else if (si.SelectedRange == null) {
				si.SetSelectedRange(this, sheetName, string.Empty, HeaderRowsCount);
			}
			return si;
		}

		public virtual void Close(bool saveChanges) {
			// Every sheet is detached first; the SheetInfo.Worksheet setter releases each held COM
			// object.
			this.Sheets.ForEach(sheet => {
				if (sheet != null) {
					sheet.Worksheet = null;
				}
			});

			if (this.Workbook != null && this.CanClose) {
				try {
					this.Workbook.Close(saveChanges, Type.Missing, false);
					this.Workbook = null;
				}
				catch (Exception) {
					// On failure the field is cleared directly, skipping the setter, so FullName
					// and Name stay as they were.
					this.workbook = null;
				}
			}
		}
		/// <summary>
		/// Drops the workbook reference without closing it. Clearing Workbook first stops the
		/// Sheets getter from enumerating the workbook again during disposal.
		/// </summary>
		public void Dispose() {
			this.Workbook = null;
			foreach (SheetInfo s in this.ProcessSheets) {
				s.Dispose();
			}
			this.ProcessSheets.Clear();
			foreach (SheetInfo s in this.Sheets) {
				s.Dispose();
			}
			this.Sheets.Clear();
		}
		#endregion

		#region Static functions
		/// <summary>
		/// Matches on FullName ignoring case; a new entry is registered in the shared Books list so
		/// later lookups find it.
		/// </summary>
		public static WorkbookInfo GetNew(string fileName) {
			WorkbookInfo result = null;
			List<WorkbookInfo> books = ActionProcess.Instance.Books;
			if (books != null) {
				result = books.FirstOrDefault(b => string.Compare(fileName, b.FullName, true) == 0);
			}
			if (result == null) {
				result = new WorkbookInfo(fileName);
				books.Add(result);
			}
			return result;
		}
		/// <summary>
		/// The book must be non-null, because its FullName is read before any check and serves as
		/// the lookup key.
		/// </summary>
		internal static WorkbookInfo GetNew(Microsoft.Office.Interop.Excel._Workbook book) {
			WorkbookInfo result = null;
			String fileName = book.FullName;
			List<WorkbookInfo> books = ActionProcess.Instance.Books;
			if (books != null) {
				result = books.FirstOrDefault(b => string.Compare(fileName, b.FullName, true) == 0);
			}
			if (result == null) {
				result = new WorkbookInfo(book);
				books.Add(result);
			}
			return result;
		}
		#endregion
	}
	#endregion
	#region SheetInfo
	[System.Runtime.InteropServices.ComVisible(false)]
	class SheetInfo {
		#region fields
		/// <summary>
		/// Set once by StoreSelection and later reselected on the backup copy.
		/// </summary>
		private string selectionAddress = string.Empty;
		private bool? isProtected;
		internal bool _isMasterTable = false;
		internal bool _isLookupTable = false;
		/// <summary>
		/// Defaults are used until getMetrics succeeds.
		/// </summary>
		private int availableRows = 65536;
		private int availableColumns = 256;
		/// <summary>
		/// Keeps the first stored selection; later StoreSelection calls never replace it.
		/// </summary>
		private string restoreAddress;
		private bool backupNewBook;
		private Microsoft.Office.Interop.Excel._Worksheet backupSheet;
		private int appendCount;
		private bool updateMetrics = false;
		private List<ColumnInfo> rangeColumns = new List<ColumnInfo>();

		private Controllers.RangeWrapper prefferedRange;
		private Controllers.RangeWrapper selectedRange;
		private Microsoft.Office.Interop.Excel.Worksheet worksheet;
		public bool RangeIsValid = true;

		internal bool IsFirstActive = false;
		public readonly WorkbookInfo BookInfo;
		/// <summary>
		/// The default returns false, so SelectedRange yields the plain selected range unless a
		/// caller replaces this delegate.
		/// </summary>
		public Func<bool> UsePrefferedRange = () => false;
		#endregion

		#region actions

		/// <summary>
		/// Opens the parent book when needed, which binds ProcessSheets; otherwise it rebinds the
		/// already open book's sheets.
		/// </summary>
		public void OpenWorksheet() {
			if (!this.BookInfo.IsOpened) {
				this.BookInfo.Open();
			}
			else this.BookInfo.SetOpenedWorksheets();
			bool wsOpened = this.IsOpened;
		}

		#region Public props
		/// <summary>
		/// A sheet flagged as both reports the master type name.
		/// </summary>
		public string TableTypeName {
			get {
				if (this.IsMasterTable) {
					return Localization.ui.masterTypeName;
				}
				if (this.IsLookupTable) {
					return Localization.ui.lookupTypeName;
				}
				return string.Empty;
			}
		}

		public bool IsOpened {
			get {
				return this.Worksheet != null;
			}
		}
		#endregion
		#region internal prop's

		/// <summary>
		/// The first successful read with a worksheet is cached. Without a worksheet nothing is
		/// cached and false is returned; any COM error also yields false.
		/// </summary>
		internal bool IsProtected {
			get {
				try {
					if (!this.isProtected.HasValue && this.worksheet != null) {
						this.isProtected = this.worksheet.ProtectContents;
					}
					return this.isProtected.HasValue ? this.isProtected.Value : false;
				}
				catch {
					return false;
				}
			}
		}
		internal bool IsMasterTable {
			get { return this._isMasterTable; }
			set { this._isMasterTable = value; }
		}
		internal bool IsLookupTable {
			get { return this._isLookupTable; }
			set { this._isLookupTable = value; }
		}
		/// <summary>
		/// Only protected sheets are changed, so they allow selection of any cell.
		/// </summary>
		internal void EnableSelection() {
			if (this.IsProtected) {
				if (this.worksheet != null) {
					this.worksheet.EnableSelection = XlEnableSelection.xlNoRestrictions;
				}
			}
		}
		/// <summary>
		/// Runs only while no address is stored, so the first call wins. The selection is released
		/// after its local address is read.
		/// </summary>
		internal void StoreSelection(Microsoft.Office.Interop.Excel._Application xlApp) {
			if (string.IsNullOrEmpty(this.selectionAddress)) {
				Microsoft.Office.Interop.Excel.Range rng = xlApp.Selection as Microsoft.Office.Interop.Excel.Range;
				if (rng != null) {
					this.selectionAddress = ExcelHelper.GetAddressLocal(xlApp, rng, false);
					if (string.IsNullOrEmpty(this.restoreAddress)) {
						this.restoreAddress = this.selectionAddress;
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
				}
			}
		}

		/// <summary>
		/// In R1C1 mode the stored address is converted to A1 form before get_Range, because it is
		/// resolved as an A1 reference.
		/// </summary>
		internal void RestoreSelection(Microsoft.Office.Interop.Excel._Application xlApp) {
			if (!string.IsNullOrEmpty(this.restoreAddress) && this.worksheet != null) {
				Microsoft.Office.Interop.Excel.Range range = null;
				if (xlApp.ReferenceStyle == XlReferenceStyle.xlA1) {
					range = this.worksheet.get_Range(this.restoreAddress);
				}
				else if (ObroVik.AddIns.XL.adxExcelUtils.Application != null) {
					range = this.worksheet.get_Range(ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertFormulaLocal(this.restoreAddress, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1));
				}
				if (range != null) {
					ExcelHelperLocal.ActivateRange(range);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
				}
			}
		}

		/// <summary>
		/// The callback records whether the copy went into a new workbook and reselects the stored
		/// selection on the copy. If BackupWorksheet returns false, the user is warned and the
		/// result is true only when they press OK.
		/// </summary>
		internal bool CreateBackupWorksheet(Microsoft.Office.Interop.Excel._Application xlApp) {
			return ObroVik.AddIns.XL.adxExcelUtils.BackupWorksheet(this.worksheet, true, (newSheet, newBookCreated) => {
				this.backupNewBook = newBookCreated;
				this.backupSheet = newSheet as Microsoft.Office.Interop.Excel._Worksheet;

				// Restore the selection
				if (string.IsNullOrEmpty(this.selectionAddress) == false) {
					Microsoft.Office.Interop.Excel.Range range = null;
					if (xlApp.ReferenceStyle == XlReferenceStyle.xlA1) {
						range = this.backupSheet.get_Range(this.selectionAddress);
					}
					else if (ObroVik.AddIns.XL.adxExcelUtils.Application != null) {
						range = this.backupSheet.get_Range(ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertFormulaLocal(this.selectionAddress, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1));
					}
					if (range != null) {
						ExcelHelperLocal.ActivateRange(range);
						System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
					}
				}
				return false;
			})
			|| Messages.ShowWarning(AddinManager.Instance.Icon, Templates.Localization.messages.ErrorCopyWorksheetFormat1, AddinManager.Instance.WizardCaption, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK;
		}
		/// <summary>
		/// Alerts are switched off so closing or deleting raises no prompt, and the finally block
		/// restores them on every path. A copy in its own workbook is removed by closing that book
		/// unsaved; otherwise the copy sheet is deleted.
		/// </summary>
		internal void RemoveBackup() {
			Microsoft.Office.Interop.Excel._Application xlApp = ActionProcess.Instance.ExcelApp;
			xlApp.DisplayAlerts = false;
			try {
				if (this.backupSheet != null) {
					if (this.backupNewBook) {
						Microsoft.Office.Interop.Excel._Workbook wb = this.backupSheet.Parent as Microsoft.Office.Interop.Excel._Workbook;
						if (wb != null) {
							System.Runtime.InteropServices.Marshal.ReleaseComObject(this.backupSheet);
							this.backupSheet = null;
							wb.Close(false);
							System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
						}
					}
					else {
						this.backupSheet.Delete();
					}
				}
			}
			finally {
				xlApp.DisplayAlerts = true;
			}
		}
		/// <summary>
		/// Free space is total minus used, so 1048576 rows with 200 used gives 1048376.
		/// updateMetrics is set only inside the callback, so a failed read is retried on the next
		/// access.
		/// </summary>
		private void getMetrics() {
			if (this.worksheet != null) {
				ExcelHelperLocal.GetSheetMetrics(this.worksheet, (rows, cols, usedRows, usedCols) => {
					this.availableRows = rows - usedRows;
					this.availableColumns = cols - usedCols;
					this.updateMetrics = true;
				});
			}
		}

		internal int AvailableRows {
			get {
				if (this.updateMetrics == false) {
					this.getMetrics();
				}
				return this.availableRows;
			}
			// The setter leaves updateMetrics unchanged, so a value set before metrics are loaded
			// is replaced by the next getter call.
			set {
				this.availableRows = value;
			}
		}
		internal int AvailableColumns {
			get {
				if (this.updateMetrics == false) {
					this.getMetrics();
				}
				return this.availableColumns;
			}
		}
		public List<ColumnInfo> RangeColumns
        {
			get { return this.rangeColumns; }
        }

		#region props
		public Controllers.RangeWrapper PrefferedRange {
			get { return this.prefferedRange; }
		}
		public Controllers.RangeWrapper SelectedRange {
			// Switches between the preferred and selected range on each call, so the result can
			// change as the delegate's answer changes.
			get { return this.UsePrefferedRange != null && this.UsePrefferedRange() ? this.prefferedRange : this.selectedRange; }
		}
		/// <summary>
		/// Looks the sheet up lazily by SheetName. A missing name throws inside the indexer and is
		/// caught, leaving null so the lookup is retried next time. The Sheets collection is
		/// released in every case.
		/// </summary>
		public Microsoft.Office.Interop.Excel.Worksheet Worksheet {
			get {
				if (this.worksheet == null && this.BookInfo.Workbook != null) {
					Microsoft.Office.Interop.Excel.Sheets sheets = this.BookInfo.Workbook.Sheets;
					try {
						this.worksheet = sheets[this.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
					}
					catch (Exception) {
						this.worksheet = null;
					}
					finally {
						adxUtils.ReleaseComObject(sheets);
					}
				}
				return this.worksheet;
			}
			// Releases the previously held worksheet before storing the new one, so callers must
			// not use the old reference afterwards.
			set {
				if (this.worksheet != null) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(this.worksheet);
				}
				this.worksheet = value;
			}
		}
		public string SheetName {
			get {
				// Entries built from a worksheet start with an empty name and take it from the
				// sheet on first read.
				if (string.IsNullOrEmpty(this.sheetName) && this.worksheet != null) {
					this.sheetName = this.worksheet.Name;
				}
				return this.sheetName;
			}
		}

		#endregion

		private string sheetName = string.Empty;

		internal SheetInfo(WorkbookInfo boolInfo, Microsoft.Office.Interop.Excel._Worksheet worksheet) {
			this.BookInfo = boolInfo;
			this.worksheet = worksheet as Microsoft.Office.Interop.Excel.Worksheet;
		}
		internal SheetInfo(WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount) 
            : this(bookInfo, sheetName) {
			this.SetSelectedRange(bookInfo, sheetName, rangeAddress, headerRowsCount);
		}
		/// <summary>
		/// The stored name passes through the normalizing constructor, while the range address is
		/// built from the raw sheet name.
		/// </summary>
		internal SheetInfo(WorkbookInfo bookInfo, Microsoft.Office.Interop.Excel.Worksheet xlSheet, string rangeAddress, int headerRowsCount)
			: this(bookInfo, xlSheet.Name) {
			this.SetSelectedRange(bookInfo, xlSheet.Name, rangeAddress, headerRowsCount);
			this.worksheet = xlSheet;
		}
		/// <summary>
		/// Excel caps sheet names at 31 characters, and brackets would break the '[book]sheet'
		/// address form, so "Q1 [draft]" becomes "Q1 (draft)".
		/// </summary>
		internal SheetInfo(WorkbookInfo bookInfo, string sheetName) {
			BookInfo = bookInfo;
			if (sheetName != null && sheetName.Length > 31) {
				sheetName = sheetName.Substring(0, 31);
			}
			if (!string.IsNullOrEmpty(sheetName)) {
				sheetName = sheetName.Replace("[", "(").Replace("]", ")");
			}
			this.sheetName = sheetName;
		}
		/// <summary>
		/// Unlike SetSelectedRange, no header row count is set here.
		/// </summary>
		internal SheetInfo(WorkbookInfo bookInfo, Microsoft.Office.Interop.Excel.Worksheet xlSheet, string rangeAddress)
			: this(bookInfo, string.Empty) {
			// Like SetSelectedRange, this address uses the book's bare name.
			string reng = string.Format("'[{0}]{1}'!{2}", bookInfo.Name, xlSheet.Name, rangeAddress);
			this.selectedRange = new Controllers.RangeWrapper();
			this.selectedRange.Set(reng);
			this.worksheet = xlSheet;
		}
		/// <summary>
		/// With book "sales.xlsx", sheet "Data" and range "A1:D20" the address is
		/// "'[sales.xlsx]Data'!A1:D20"; an empty range falls back to
		/// ActionProcess.Instance.cellA1LocalAddress.
		/// </summary>
		internal void SetSelectedRange(WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount) {
			string reng = string.Format("'[{0}]{1}'!{2}", bookInfo.Name, sheetName,
				string.IsNullOrEmpty(rangeAddress) ? ActionProcess.Instance.cellA1LocalAddress : rangeAddress);
			this.selectedRange = new Controllers.RangeWrapper();
			this.selectedRange.HeaderRowsCount = headerRowsCount;
			this.selectedRange.Set(reng);
		}
		private DestRange destRange;
		/// <summary>
		/// Built once and cached, and it requires both Worksheet and SelectedRange to be non-null
		/// on first access.
		/// </summary>
		internal DestRange DestRange {
			get {
				if (this.destRange == null) {
					this.destRange = new DestRange(this.Worksheet.RangeByAddressLocal(this.SelectedRange.LocalAddressAbsolute));
				}
				return this.destRange;					
			}
		}
		public bool CanInsertBlankRow {
			get {
				return this.appendCount > 0;
			}
		}
		/// <summary>
		/// Setting Worksheet to null releases the held sheet through its setter.
		/// </summary>
		public void Dispose() {
			this.selectedRange = null;
			if (this.destRange != null) {
				this.destRange.Dispose();
			}
			this.destRange = null;
			this.Worksheet = null;
		}
		/// <summary>
		/// Without a selected range, InitData picks the table from the used range. When preferred
		/// ranges are in use, the selected address is copied into the preferred range.
		/// </summary>
		internal void CreateWrapper() {
			if (this.selectedRange == null) {
				this.InitData(null, true);
			}
			if (this.selectedRange != null && this.UsePrefferedRange != null && this.UsePrefferedRange()) {
				this.SetPrefferedRange(this.selectedRange.LocalAddress);
			}
		}
		/// <summary>
		/// Names match exactly and case-sensitively.
		/// </summary>
		private static bool hasColumnWithName(List<ColumnInfo> rangeColumns, string name)
        {
			if(rangeColumns == null)
            {
				return false;
            }
			foreach (ColumnInfo ci in rangeColumns)
			{
				if (ci.ColumnName == name)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Rebuilds the column list from the header rows, leaving it untouched when range is null.
		/// Multi-row headers are grouped into one row of names. Hidden columns are skipped but
		/// still advance currColumn, so addresses stay aligned with sheet columns.
		/// </summary>
		public static void FillColumnNames(List<ColumnInfo> rangeColumns, Microsoft.Office.Interop.Excel.Range range) {
			if (range != null) {
				rangeColumns.Clear();
				int headerRows = 0;
				string sheetlink = ExcelHelper.GetSheetAddress(range);
				Microsoft.Office.Interop.Excel.Range firstRowRange;
				Microsoft.Office.Interop.Excel.Range headerRange = ExcelHelper.GetHeaderRange(range, ref headerRows);
				firstRowRange = null;
				if (headerRange != null) {
					ExcelHelper.GetVisibleCells(range, (visibleRange, mask, visibleRowsCount, visibleColsCount) => {
						//Find first visible
						int fvr = mask.GetFirstVisibleRow(headerRows) - mask.StartRow + 1;

						firstRowRange = ExcelHelper.GetRow(range, fvr);
						if (firstRowRange == null) {
							firstRowRange = ExcelHelper.GetFirstDataRow(range, headerRows);
						}
						object[,] values = ExcelHelper.GetValues(firstRowRange);
						object[,] headerVals = ExcelHelper.GetValues(headerRange);
						if (headerVals.GetLength(0) > 1) {
							headerVals = ExcelHelper.GroupRows(headerVals, v => v.ToString() != string.Empty);
						}
						// The header and value arrays are read with indices starting at 1, so row
						// 1 and column 1 are the first cells.
						int firstrow = 0 + 1;
						int currColumn = 0 + 1;

						Dictionary<string, Wrapper<int>> usednames =
							new Dictionary<string, Wrapper<int>>();

						for (int i = 0; i < headerVals.GetLength(1); i++) {
							if (mask.IsColumnVisible(currColumn + mask.StartColumn - 1)) {
								string colName = string.Empty;
								object v = headerVals[firstrow, currColumn];
								if (v != null) {
									colName = v.ToString().Replace("\n", " ").Trim();
								}
								// Duplicates get a counter: three "Total" headers become "Total",
								// "Total (1)" and "Total (2)". Empty names are never numbered and
								// get HaveColumnName false.
								if (!string.IsNullOrEmpty(colName)) {
									string norname = colName;

									if (hasColumnWithName(rangeColumns, colName)) {
										Wrapper<int> cnt = null;
										if (!usednames.TryGetValue(colName, out cnt)) {
											cnt = new Wrapper<int>() {
												Value = 1
											};
											usednames.Add(colName, cnt);
										}
										else {
											cnt.Value++;
										}
										colName = string.Format("{0} ({1})", norname, cnt.Value);
									}
								}
								ColumnInfo cii = new ColumnInfo(colName);
								cii.HaveColumnName = !string.IsNullOrEmpty(colName);
								// The column number is absolute on the sheet, so the third column
								// of a range starting at column 2 gets "C4".
								cii.Address = sheetlink + "C" + (currColumn + mask.StartColumn - 1).ToString();
								// The cell's displayed text is preferred, and the raw value is
								// used only when no text is returned.
								object firstRowValue = ExcelHelper.GetCellText(firstRowRange,
									firstrow, currColumn);
								if (firstRowValue == null) {
									firstRowValue = (values != null) ? values[firstrow, currColumn] : null;
								}
								if (firstRowValue != null) {
									cii.FirstRowValue = firstRowValue.ToString();
								}
								rangeColumns.Add(cii);
							}
							currColumn++;
						}
						values = null;
						headerVals = null;
					});
				}
				if (headerRange != null) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(headerRange);
				}
				if (firstRowRange != null) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(firstRowRange);
				}
			}
		}
		/// <summary>
		/// A range whose values are all empty leaves the previous column list in place.
		/// </summary>
		public void RefreshRangeColumns() {
			if (this.SelectedRange != null && this.Worksheet != null) {
				Microsoft.Office.Interop.Excel.Range dataRange = this.SelectedRange.GetRange();
				if (dataRange != null) {
					if (!adxRangeUtils.IsEmptyValuesRange(dataRange)) {
						FillColumnNames(this.rangeColumns, dataRange);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);
				}
			}
		}
		/// <summary>
		/// Without a range, alldata uses the used range's table; otherwise the sheet is activated
		/// and auto-selected, falling back to the used range when only one cell is found.
		/// UpdateData then stores the address. The range handed to getTable is released right after
		/// the callback, so the callback must not keep it.
		/// </summary>
		internal void InitData(Action<Microsoft.Office.Interop.Excel.Range, string> getTable, bool alldata = false) {
			Microsoft.Office.Interop.Excel.Range range = null;
			Microsoft.Office.Interop.Excel.Range urng = null;
			if (this.SelectedRange == null) {
				if (this.Worksheet != null) {
					if (alldata) {
						urng = this.Worksheet.UsedRange;
						if (urng != null) {
							range = urng.GetTableRange();
						}
					}
					else {
						this.ActivateWorksheet();
						range = ExcelAutoSelect.GetTableRange();
						if (range != null) {
							if (ExcelHelper.IsSingleCell(range)) {
								System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
								range = null;
								urng = this.Worksheet.UsedRange;
								if (urng != null) {
									range = urng.GetTableRange();
								}
							}
						}
					}
					if (urng != null) {
						System.Runtime.InteropServices.Marshal.ReleaseComObject(urng);
					}
				}
				if (range != null) {
					this.UpdateData(range);
				}
			}
			else range = this.GetRange();

			if (range != null) {
				if (getTable != null) {
					getTable(range, this.SelectedRange.LocalAddressAbsolute);
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
			}
		}
		/// <summary>
		/// Stores the table's address and rebuilds the column names from it.
		/// </summary>
		internal void UpdateData(Microsoft.Office.Interop.Excel.Range table) {
			string rng = Controllers.RangeWrapper.GetRangeAddress(table);
			if (this.selectedRange == null) {
				this.selectedRange = new Controllers.RangeWrapper();
			}
			this.selectedRange.Set(rng);
			this.RefreshRangeColumns();
		}
		/// <summary>
		/// Checks only when no range is passed in; a supplied range just leaves RangeIsValid true.
		/// A failed check or missing range marks it invalid only when force is set, and exceptions
		/// are logged rather than thrown.
		/// </summary>
		public void SetRangeAddressValid(Microsoft.Office.Interop.Excel.Range range, bool force, LaunchConditions.lcKind[] conditions, System.Drawing.Icon icon) {
			this.RangeIsValid = true;
			try {
				if (range == null) {
					range = this.GetRange();
					if (range != null) {
						if (LaunchConditions.Check(icon, string.Empty, conditions, range, LaunchConditions.MessageType.lcError) == LaunchConditions.CheckResult.lcInvalid) {
							if (force) {
								this.RangeIsValid = false;
							}
						}
						System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
					}
					else if (force) {
						this.RangeIsValid = false;
					}
				}
			}
			catch (Exception ex) {
				AddinManager.Logger.AddException("SetRangeAddressValid()", ex);
			}
		}

		/// <summary>
		/// Returns true once the book activates without error, even when the worksheet could not be
		/// found.
		/// </summary>
		public bool ActivateWorksheet() {
			bool res = false;
			if (this.BookInfo != null && this.BookInfo.Workbook != null) {
				try {
					this.BookInfo.Activate();
					if (this.Worksheet != null) {
						((Microsoft.Office.Interop.Excel._Worksheet)this.Worksheet).Activate();
					}
					res = true;
				}
				catch (Exception)
				{

				}
			}
			return res;
		}
		/// <summary>
		/// Any error while resolving the range yields null.
		/// </summary>
		public virtual Microsoft.Office.Interop.Excel.Range GetRange() {
			Microsoft.Office.Interop.Excel.Range range = null;

			try {
				Controllers.RangeWrapper src = this.SelectedRange;
				if (src != null) {
					range = src.GetRange();
				}
			}
			catch (Exception) { }
			return range;
		}
		/// <summary>
		/// Drops any sheet prefix up to the first '!' and prefixes this book and sheet, so
		/// "Sheet1!A1:B5" becomes "'[sales.xlsx]Data'!A1:B5"; an empty address clears the preferred
		/// range.
		/// </summary>
		internal void SetPrefferedRange(string localAddress) {
			if (string.IsNullOrEmpty(localAddress)) {
				this.prefferedRange = null;
			}
			else {
				int pos = localAddress.IndexOf('!');
				string address = string.Format("'[{0}]{1}'!", this.BookInfo.Name, this.SheetName) + (pos >= 0 ? localAddress.Substring(pos + 1) : localAddress);
				if (this.prefferedRange == null) {
					this.prefferedRange = new ObroVik.AddIns.Controllers.RangeWrapper();
				}
				this.prefferedRange.Set(address);
			}
		}

		#endregion
		#endregion
	}
	#endregion
}
