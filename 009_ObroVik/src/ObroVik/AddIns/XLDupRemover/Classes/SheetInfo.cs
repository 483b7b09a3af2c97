/*
 * Wraps one worksheet of a workbook known through a WorkbookInfo and resolves the Excel COM sheet
 * lazily, by name, from that book. It keeps the range the user works on as a RangeWrapper, built
 * from an address string or detected from the sheet's table or used range. When the
 * UsePrefferedRange delegate returns true, the SelectedRange property swaps that range for a
 * preferred one. From the chosen range it builds a ColumnInfo list of header names and first-row
 * values. It also captures and restores the user's selection, makes and removes a backup copy of
 * the sheet, and caches protection state and free row and column counts. COM objects it obtains
 * are released once used, and Dispose drops the sheet reference the same way.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Actions;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    /// <summary>
    /// Information about a worksheet
    /// </summary>
    [ComVisible(false)]
    internal class SheetInfo
    {
        /// <summary>
        /// Created on the first read of SelectOptions and reused for every later expand and
        /// data-range call.
        /// </summary>
        private SelectRangeOptions selectOptions;

        /// <summary>
        /// Address of the user's selection, captured by StoreSelection only while this is still
        /// empty, so later calls keep the first capture.
        /// </summary>
        private string selectionAddress = string.Empty;
        /// <summary>
        /// Defaults returned by AvailableRows and AvailableColumns until getMetrics has read real
        /// figures from the sheet.
        /// </summary>
        private int availableRows = 65536;
        private int availableColumns = 256;
        /// <summary>
        /// Null means not read yet; IsProtected fills it once from the sheet's ProtectContents.
        /// </summary>
        private bool? isProtected;
        private List<ColumnInfo> rangeColumns = new List<ColumnInfo>();
        internal bool _isMasterTable;
        internal bool _isLookupTable;
        public bool RangeIsValid = true;

        /// <summary>
        /// Address that RestoreSelection reselects; it is set only once, from the first selection
        /// captured.
        /// </summary>
        private string restoreAddress;
        /// <summary>
        /// Both are set by the callback in CreateBackupWorksheet, and RemoveBackup uses them to
        /// decide between closing a new workbook and deleting one sheet.
        /// </summary>
        private bool backupNewBook = false;
        private _Worksheet backupSheet = null;

        /// <summary>
        /// Only read by CanInsertBlankRow.
        /// </summary>
        private int appendCount = 0;
        /// <summary>
        /// Becomes true only after the metrics callback has run, so until then each read of
        /// AvailableRows or AvailableColumns tries getMetrics again.
        /// </summary>
        private bool updateMetrics = false;

        internal bool IsFirstActive;
        public readonly WorkbookInfo BookInfo;

        /// <summary>
        /// Creates SheetInfo instance
        /// </summary>
        internal SheetInfo(WorkbookInfo boolInfo, _Worksheet worksheet)
        {
            // The sheet name is not stored here; the SheetName property reads it from the
            // worksheet the first time it is needed.
            this.BookInfo = boolInfo;
            this.worksheet = worksheet as Worksheet;
        }

        internal SheetInfo(WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount)
            : this(bookInfo, sheetName)
        {
            // The raw sheetName argument goes into the range address, not the value the chained
            // constructor shortened and cleaned.
            SetSelectedRange(bookInfo, sheetName, rangeAddress, headerRowsCount);
        }

        internal SheetInfo(WorkbookInfo bookInfo, string sheetName)
        {
            this.BookInfo = bookInfo;
            // Excel sheet names are limited to 31 characters, so longer names are cut to their
            // first 31.
            if (sheetName != null && sheetName.Length > 31)
            {
                sheetName = sheetName.Substring(0, 31);
            }

            // Square brackets are not allowed in sheet names and would clash with the
            // '[Book]Sheet' reference form, so they become parentheses, e.g. "Q[1]" becomes
            // "Q(1)".
            if (!string.IsNullOrEmpty(sheetName))
            {
                sheetName = sheetName.Replace("[", "(").Replace("]", ")");
            }

            this.sheetName = sheetName;
        }

        internal SheetInfo(WorkbookInfo bookInfo, Worksheet xlSheet, string rangeAddress, int headerRowsCount)
            : this(bookInfo, string.Empty)
        {
            // The name is given as string.Empty to the chained constructor, so SheetName later
            // reads it from this sheet.
            this.worksheet = xlSheet;

            SetSelectedRange(bookInfo, xlSheet.Name, rangeAddress, headerRowsCount);
        }

        internal void SetSelectedRange(WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount)
        {
            // Builds a full reference to the book and sheet. For example, book "Sales.xlsx", sheet
            // "Data" and range "A1:C10" give "'[Sales.xlsx]Data'!A1:C10". An empty rangeAddress
            // falls back to ActionProcess.Instance.cellA1LocalAddress.
            string remoteAddress = string.Format("'[{0}]{1}'!{2}", bookInfo.Name, sheetName, string.IsNullOrEmpty(rangeAddress)
                ? ActionProcess.Instance.cellA1LocalAddress
                : rangeAddress);

            // The previous wrapper is replaced rather than updated, so the header row count always
            // comes from this call.
            selectedRange = new RangeWrapper();
            selectedRange.HeaderRowsCount = headerRowsCount;
            selectedRange.Set(remoteAddress, false);
        }
        /// <summary>
        /// Before call worksheet COM separately activate or enumerate BookInfo.OpenedWorksheets
        /// </summary>
        public void OpenWorksheet()
        {
            // A closed book is opened; an open one only refreshes its list of opened worksheets.
            if(!this.BookInfo.IsOpened)
            {
                this.BookInfo.Open();
            } else
            {
                this.BookInfo.SetOpenedWorksheets();
            }
            // Reading IsOpened runs the Worksheet getter, which looks the sheet up by name in the
            // now-open book and caches it.
            bool f = IsOpened;
        }
        internal SelectRangeOptions SelectOptions
        {
            get
            {
                // The fixed settings allow one area only, expand and select the range
                // automatically, crop after selecting, and keep selection-change events on; header
                // auto-detection is off.
                if (this.selectOptions == null)
                {
                    this.selectOptions = new SelectRangeOptions();
                    this.selectOptions.AllowMultiareas = false;
                    this.selectOptions.AutoDetectHeader = false;
                    this.selectOptions.AutoExpand = true;
                    this.selectOptions.AutoSelect = true;
                    this.selectOptions.CropAfterSelect = true;
                    this.selectOptions.CropOnlyEntireRowOrColumn = false;
                    this.selectOptions.CropUsedDataRange = false;
                    this.selectOptions.ExpandIntoSheetUsedRange = false;
                    this.selectOptions.NullNotIntersectedUsedRange = false;
                    this.selectOptions.OneCell = false;
                    this.selectOptions.OneColumn = false;
                    this.selectOptions.OnlyCurrentSheet = false;
                    this.selectOptions.OnlyCurrentWorkbook = false;
                    this.selectOptions.RangeDialogText = null;
                    this.selectOptions.RangeDialogTitle = null;
                    this.selectOptions.SelectionChangeEventEnabled = true;
                }
                return this.selectOptions;
            }
        }
        /// <summary>
        /// Open SheetInfo.Workbook.Worksheet was active 
        /// Total Union
        /// </summary>
        /// <returns></returns>
        public Microsoft.Office.Interop.Excel.Range OpenWorksheetExpandAndGetDataRange()
        {
            // The order matters: the book must be open and the sheet active before the range is
            // expanded, and the data range is taken from the expanded range. Returns null when no
            // range is chosen.
            this.OpenWorksheet();
            this.ActivateWorksheet();
            if (this.SelectedRange != null)
            {
                this.SelectedRange.Expand(SelectOptions);
                return this.SelectedRange.GetDataRange(SelectOptions);
            }
            return null;
        }
        public bool IsOpened
        {
            get
            {
                // Goes through the lazy Worksheet getter, so checking it may itself resolve the
                // sheet.
                return this.Worksheet != null;
            }
        }

        internal bool IsProtected
        {
            get
            {
                try
                {
                    // Reads the field, not the Worksheet property, so no lookup is triggered here.
                    // While the sheet is unresolved nothing is cached, and a later read tries
                    // again. Any COM error counts as not protected.
                    if (!this.isProtected.HasValue && this.worksheet != null)
                    {
                        this.isProtected = ((_Worksheet)this.worksheet).ProtectContents;
                    }
                    return this.isProtected ?? false;
                }
                catch
                {
                    return false;
                }
            }
        }
        internal bool IsMasterTable
        {
            get
            {
                return this._isMasterTable;
            }
            set
            {
                this._isMasterTable = value;
            }
        }
        internal bool IsLookupTable
        {
            get
            {
                return this._isLookupTable;
            }
            set
            {
                this._isLookupTable = value;
            }
        }
        internal void EnableSelection()
        {
            // Only a protected sheet is changed; xlNoRestrictions lets the user select any cell on
            // it.
            if (this.IsProtected && this.worksheet != null)
            {
                ((_Worksheet)worksheet).EnableSelection = XlEnableSelection.xlNoRestrictions;
            }
        }

        /// <summary>
        /// Stroing selection before copying necessary worksheet
        /// </summary>
        /// <param name="xlApp"></param>
        internal void StoreSelection(_Application xlApp)
        {
            // Runs only on the first call, so a backup or a second call cannot overwrite the
            // address captured first. The selection COM object is released once its address has
            // been read.
            if (string.IsNullOrEmpty(this.selectionAddress))
            {
                Range sel = xlApp.Selection as Range;
                if (sel != null)
                {
                    this.selectionAddress = ExcelHelper.GetAddressLocal(xlApp, sel, false);

                    if (string.IsNullOrEmpty(this.restoreAddress))
                    {
                        this.restoreAddress = this.selectionAddress;
                    }

                    Marshal.ReleaseComObject(sel);
                }
            }
        }

        /// <summary>
        /// Restore selection  
        /// </summary>
        /// <param name="xlApp"></param>
        internal void RestoreSelection(_Application xlApp)
        {
            // Needs both a stored address and a resolved sheet; otherwise nothing happens.
            if (!string.IsNullOrEmpty(this.restoreAddress) && this.worksheet != null)
            {
                Microsoft.Office.Interop.Excel.Range range = null;
                // get_Range takes A1 notation here, so when the application uses R1C1 style the
                // stored address is first converted from R1C1 to A1 with ConvertFormulaLocal.
                if (xlApp.ReferenceStyle == XlReferenceStyle.xlA1)
                {
                    range = ((_Worksheet)this.worksheet).get_Range(this.restoreAddress, System.Type.Missing);
                }
                else
                {
                    range = ((_Worksheet)this.worksheet).get_Range(adxExcelUtils.Application.ConvertFormulaLocal(this.restoreAddress,
                        XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing), System.Type.Missing);
                }
                if (range != null)
                {
                    ExcelHelperLocal.ActivateRange(range);
                    Marshal.ReleaseComObject(range);
                }
            }
        }

        /// <summary>
        /// Clone worksheet in new or the same workbook
        /// </summary>
        internal bool CreateBackupWorksheet(_Application xlApp, System.Drawing.Icon icon, string messageCaption)
        {
            // The callback gets the copied sheet and whether a new workbook was created for it. It
            // records both for RemoveBackup and reselects the captured selection on the copy,
            // converting R1C1 to A1 the same way RestoreSelection does.
            if (!adxExcelUtils.BackupWorksheet(this.worksheet, true, (newSheet, newBookCreated) =>
            {
                this.backupNewBook = newBookCreated;
                this.backupSheet = newSheet as _Worksheet;
                if (!string.IsNullOrEmpty(this.selectionAddress))
                {
                    Microsoft.Office.Interop.Excel.Range range = null;
                    if (xlApp.ReferenceStyle == XlReferenceStyle.xlA1)
                    {
                        range = this.backupSheet.get_Range(this.selectionAddress, System.Type.Missing);
                    }
                    else
                    {
                        range = this.backupSheet.get_Range(adxExcelUtils.Application.ConvertFormulaLocal(this.selectionAddress,
                            XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing), System.Type.Missing);
                    }

                    if (range != null)
                    {
                        ExcelHelperLocal.ActivateRange(range);
                        Marshal.ReleaseComObject(range);
                    }
                }
                return false;
            }))
            {
                // When the backup fails, the user is warned with OK and Cancel; OK means go on
                // without a backup (true), Cancel means stop (false). A successful backup returns
                // true.
                return Messages.ShowWarning(icon, messages.ErrorCopyWorksheetFormat1,
                    messageCaption, MessageBoxButtons.OKCancel, "") == DialogResult.OK;
            }
            return true;
        }

        /// <summary>
        /// Remove backup
        /// </summary>
        internal void RemoveBackup()
        {
            var xlApp = adxExcelUtils.Application.excelApp;
            // Alerts are turned off so that closing or deleting happens without an Excel prompt;
            // the finally block turns them back on even if a COM call throws.
            xlApp.DisplayAlerts = false;
            try
            {
                if (this.backupSheet != null)
                {
                    // When the backup has its own new workbook, the sheet reference is released
                    // and the field cleared before the book is closed without saving. Otherwise
                    // only the copied sheet is deleted from the same book.
                    if (this.backupNewBook)
                    {                             // remove new created workbook
                        var backupbook = this.backupSheet.Parent as _Workbook;
                        if(backupbook != null)
                        {
                            Marshal.ReleaseComObject(this.backupSheet);
                            this.backupSheet = null;
                            backupbook.Close(false, System.Type.Missing, System.Type.Missing);
                            Marshal.ReleaseComObject(backupbook);
                        }
                    }
                    else
                    {
                        this.backupSheet.Delete();
                    }
                }
            }
            finally
            {
                xlApp.DisplayAlerts = true;
            }
        }
        void getMetrics() 
        {
            if(this.worksheet != null) 
            {
                // The callback gives the sheet's total rows and columns and the used counts, and
                // available = total - used. For example, 1048576 rows with 100 used leave 1048476.
                // If the sheet is not resolved, the defaults stay and updateMetrics stays false.
                ExcelHelperLocal.GetSheetMetrics(this.worksheet, (row, col, usedRows, usedCols)=> 
                {
                    this.availableRows = (row - usedRows);
                    this.availableColumns = (col - usedCols);

                    this.updateMetrics = true;
                });
            }
        }

        internal int AvailableRows
        {
            get
            {
                // Metrics are fetched lazily on the first read. A value set through the setter
                // before that read is overwritten by the fetched value.
                if(!this.updateMetrics)
                {
                    this.getMetrics();
                }
                return this.availableRows;
            }
            set
            {
                this.availableRows = value;
            }
        }

        internal int AvailableColumns
        {
            get
            {
                if(!this.updateMetrics)
                {
                    this.getMetrics();
                }
                return this.availableColumns;
            }
        }

        /// <summary>
        /// Filled by RefreshRangeColumns through FillColumnNames. The same list instance is cleared
        /// and refilled, never replaced.
        /// </summary>
        public List<ColumnInfo> RangeColumns
        {
            get { return this.rangeColumns; }
        }
        private RangeWrapper prefferedRange;

        public RangeWrapper PrefferedRange
        {
            get { return this.prefferedRange; }
        }

        private RangeWrapper selectedRange;
        public RangeWrapper SelectedRange
        {
            get
            {
                // The delegate is checked on every read, so switching it changes which wrapper
                // callers get. The preferred wrapper may still be null if SetPrefferedRange or
                // CreateWrapper has not set it.
                if (this.UsePrefferedRange != null && UsePrefferedRange() == true)
                {
                    return this.prefferedRange;
                }
                return this.selectedRange;
            }
        }

        /// <summary>
        /// Using in protected mode for activate  and enumerate worksheet columns
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet worksheet;

        /// <summary>
        /// Using in protected mode for activate  and enumerate worksheet columns
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet Worksheet
        {
            get
            {
                // The sheet is looked up by SheetName in the book's Sheets collection only while
                // no sheet is cached. An unknown name makes the indexer throw, and the result
                // stays null. The Sheets collection is released in every case.
                if (this.worksheet == null && this.BookInfo.Workbook != null)
                {
                    Microsoft.Office.Interop.Excel.Sheets sheets = this.BookInfo.Workbook.Sheets;
                    try
                    {
                        this.worksheet = sheets[this.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                    }
                    catch (System.Exception)
                    {
                        this.worksheet = null;
                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(sheets);
                    }
                }
                return this.worksheet;
            }
            set
            {
                // The old COM reference is released before it is replaced, so setting null, as
                // Dispose does, frees the cached sheet.
                if(this.worksheet != null) 
                {
                    Marshal.ReleaseComObject(this.worksheet);
                }
                this.worksheet = value;
            }
        }

        private string sheetName = string.Empty;

        /// <summary>
        /// Get silently from XlWorksheet
        /// </summary>
        public string SheetName
        {
            get
            {
                // The name is read from the cached sheet only when none was given. The field is
                // used, not the property, so no lookup happens here.
                if (string.IsNullOrEmpty(this.sheetName) && this.worksheet != null)
                {
                    this.sheetName = this.worksheet.Name;
                }

                return this.sheetName;
            }
        }

        public bool CanInsertBlankRow
        {
            get
            {
                return this.appendCount > 0;
            }
        }
        /// <summary>
        /// Validity is reset to true first. Only a null range argument makes the method resolve and
        /// check the sheet's own range. It turns invalid only when force is set and either the
        /// launch conditions fail or no range exists; exceptions are logged.
        /// </summary>
        public void SetRangeAddressValid(Microsoft.Office.Interop.Excel.Range range, bool force, LaunchConditions.lcKind[] conditions, System.Drawing.Icon icon)
        {
            this.RangeIsValid = true;
            try
            {
                if (range == null)
                {
                    range = this.GetRange();

                    if (range != null)
                    {
                        if (LaunchConditions.Check(icon, string.Empty, conditions, range) == LaunchConditions.CheckResult.Failed)
                        {
                            if (force)
                            {
                                this.RangeIsValid = false;
                            }
                        }
                        Marshal.ReleaseComObject(range);
                    }
                    else if (force)
                    {
                        this.RangeIsValid = false;
                    }
                }
            }
            catch (System.Exception e)
            {
                AddinManager.Logger.AddException("SetRangeAddressValid()", e);
            }

        }
        public bool ActivateWorksheet()
        {
            // Activates the book and then the sheet. The result is true even when the sheet could
            // not be resolved, as long as the book activated; any COM exception gives false.
            bool activated = false;
            if (this.BookInfo != null && this.BookInfo.Workbook != null)
            {
                try
                {
                    this.BookInfo.Activate();
                    if (this.Worksheet != null)
                    {
                        ((_Worksheet)this.Worksheet).Activate();
                    }

                    activated = true;
                }
                catch (System.Exception) { }
            }
            return activated;
        }
        
        public virtual Microsoft.Office.Interop.Excel.Range GetRange()
        {
            // Returns the COM range of SelectedRange, which may be the preferred one. Any failure
            // gives null, and the caller must release a non-null result.
            try
            {
                var range = this.SelectedRange;
                if (range != null)
                {
                    return range.GetRange();
                }
            }
            catch (System.Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Построение ссылки на ячейку, чтобы не была учтена двойная адресация
        /// </summary>
        internal void SetPrefferedRange(string localAddress)
        {
            // A null or empty address clears the preferred range.
            if(string.IsNullOrEmpty(localAddress)) 
            {
                prefferedRange = null;
                return;
            }
            // Whatever sheet prefix the address had is replaced with this book and sheet, so the
            // reference cannot point twice. For example, "Sheet1!A1:B5" in book "Book.xlsx" on
            // sheet "Data" becomes "'[Book.xlsx]Data'!A1:B5". An address without '!' is used
            // whole.
            int id = localAddress.IndexOf('!');
            string newAddress = string.Format("'[{0}]{1}'!", this.BookInfo.Name, this.SheetName) + (id >= 0 ? localAddress.Substring(id + 1) : localAddress);
            if (prefferedRange == null) prefferedRange = new RangeWrapper();
            prefferedRange.Set(newAddress, false);
        }
        /// <summary>
        /// Создание обертки а данном контроллере, когда не определен RangeAddress
        /// </summary>
        internal void CreateWrapper()
        {
            // Without a range, the sheet's used-range table is taken as the range. In preferred
            // mode that address is then copied into the preferred wrapper.
            if (this.selectedRange == null)
            {
                this.InitData(null, true);
            }
            if (this.selectedRange != null && this.UsePrefferedRange != null && UsePrefferedRange() == true)
            {
                SetPrefferedRange(this.selectedRange.LocalAddress);
            }

        }

        private static bool hasColumnWithName(List<ColumnInfo> rangeColumns, string name)
        {
            // Plain string equality on ColumnName; a null list counts as having no match.
            if (rangeColumns == null)
                return false;
            foreach (var colInfo in rangeColumns)
                if (colInfo.ColumnName == name)
                    return true;
            return false;
        }

        public static void FillColumnNames(List<ColumnInfo> rangeColumns, Range range)
        {
            if (range != null)
            {
                // The caller's list is cleared first, so a null range leaves it untouched but a
                // valid one always rebuilds it.
                rangeColumns.Clear();
                string sheetlink = ExcelHelper.GetSheetAddress(range);

                int headerRows = 0;
                Range headerRange = ExcelHelper.GetHeaderRange(range, ref headerRows);
                Range firstRowRange = null;

                if (headerRange != null)
                {
                    // Runs once the visible cells are known; mask gives the range's start row and
                    // column and which of them are hidden.
                    ExcelHelper.GetVisibleCells(range, (visibleRange, mask, visibleRowsCount, visibleColsCount) =>
                    {
                        // Turns the first visible row below the header into a row number relative
                        // to the range. When that row cannot be taken, the first data row after
                        // the header is used.
                        int r = mask.GetFirstVisibleRow(headerRows) - mask.StartRow + 1;

                        firstRowRange = ExcelHelper.GetRow(range, r);
                        if (firstRowRange == null)
                        {
                            firstRowRange = ExcelHelper.GetFirstDataRow(range, headerRows);
                        }

                        object[,] firstRowData = ExcelHelper.GetValues(firstRowRange);
                        object[,] headerData = ExcelHelper.GetValues(headerRange);

                        // A header several rows deep is merged by GroupRows into one row, keeping
                        // non-empty values, so one name is read per column.
                        if (headerData.GetLength(0) > 1)
                        {
                            headerData = ExcelHelper.GroupRows(headerData, v => v.ToString() != string.Empty);
                        }

                        int startColumn = mask.StartColumn;
                        int r0 = 1;
                        int c0 = 1;
                        Dictionary<string, Wrapper<int>> namesCount = new Dictionary<string, Wrapper<int>>();

                        // c and c0 advance together. Excel value arrays are 1-based, so c0 starts
                        // at 1, and r0 stays 1 to read only the first header row and the first
                        // data row. Hidden columns are skipped but still counted, so addresses
                        // stay aligned.
                        for (int c = 0; c < headerData.GetLength(1); c++)
                        {
                            if (mask.IsColumnVisible(c0 + startColumn - 1))
                            {
                                string name = string.Empty;
                                object v = headerData[r0, c0];
                                if (v != null)
                                {
                                    // Line breaks inside a header cell become spaces, and the
                                    // result is trimmed.
                                    name = v.ToString().Replace("\n", " ").Trim();
                                }
                                
                                if(!string.IsNullOrEmpty(name))
                                {
                                    string baseName = name;
                                    // Repeated names get a numbered suffix. With three "Name"
                                    // headers the first stays "Name", the second finds no count
                                    // and gets "Name (1)", and the third raises the count to "Name
                                    // (2)".
                                    if (hasColumnWithName(rangeColumns, name))
                                    {
                                        Wrapper<int> count = null;
                                        if (!namesCount.TryGetValue(name, out count))
                                        {
                                            count = new Wrapper<int>
                                            {
                                                Value = 1
                                            };
                                            namesCount.Add(name, count);
                                        }
                                        else
                                        {
                                            count.Value++;
                                        }
                                        name = string.Format("{0} ({1})", baseName, count.Value);
                                    }
                                }

                                // A column with an empty header is still added. Its HaveColumnName
                                // is false, so its ToString shows the address instead.
                                ColumnInfo info = new ColumnInfo(name);
                                info.HaveColumnName = !string.IsNullOrEmpty(name);
                                // The absolute column number is appended; for example, the second
                                // column of a range starting at column 3 gets sheetlink + "C4".
                                info.Address = sheetlink + "C" + (c0 + startColumn - 1);
                                // The cell's displayed text is preferred; the raw value is used
                                // only when there is no text.
                                object firstRowCell = ExcelHelper.GetCellText(firstRowRange, r0, c0) ?? ((firstRowData == null) ? null : firstRowData[r0, c0]);
                                if (firstRowCell != null)
                                {
                                    info.FirstRowValue = firstRowCell.ToString();
                                }

                                rangeColumns.Add(info);
                            }
                            c0++;
                        }
                        firstRowData = null;
                        headerData = null;
                    });
                }
                // Both COM ranges are released after the callback, whether or not it assigned
                // them.
                if (headerRange != null)
                {
                    Marshal.ReleaseComObject(headerRange);
                }
                if (firstRowRange != null)
                {
                    Marshal.ReleaseComObject(firstRowRange);
                }
            }
        }

        /// <summary>
        /// Refreh info about column names in SheetInfo property ColumnNames
        /// </summary>
        public void RefreshRangeColumns()
        {
            // Needs a chosen range and a resolved sheet. A range with only empty values leaves the
            // previous column list as it was. The fetched range is always released.
            if (this.SelectedRange != null && this.Worksheet != null)
            {
                Microsoft.Office.Interop.Excel.Range range = this.SelectedRange.GetRange();
                if (range != null)
                {
                    if (!adxRangeUtils.IsEmptyValuesRange(range))
                    {
                        FillColumnNames(this.rangeColumns, range);
                    }
                    Marshal.ReleaseComObject(range);
                }
            }
        }

        /// <summary>
        /// Destoy SelectedRange and release excess links
        /// </summary>
        public void Dispose()
        {
            // Setting Worksheet to null goes through its setter, which releases the COM sheet.
            this.selectedRange = null;
            this.Worksheet = null;
        }

        internal void InitData(System.Action<Microsoft.Office.Interop.Excel.Range, string> getTable, bool alldata = false)
        {
            Microsoft.Office.Interop.Excel.Range range = null;
            Microsoft.Office.Interop.Excel.Range usedRange = null;
            // A new range is found only when none is chosen. With alldata the table comes from
            // UsedRange. Otherwise the sheet is activated so auto-selection works on it, and a
            // result of a single cell falls back to the used-range table.
            if (this.SelectedRange == null)
            {
                if (this.Worksheet != null)
                {
                    if (alldata)
                    {
                        usedRange = this.Worksheet.UsedRange;
                        if (usedRange != null)
                        {
                            range = adxRangeUtils.GetTableRange(usedRange);
                        }
                    }
                    else
                    {
                        this.ActivateWorksheet();
                        range = ExcelAutoSelect.GetTableRange();
                        if (range != null && ExcelHelper.IsSingleCell(range))
                        {
                            Marshal.ReleaseComObject(range);
                            range = null;
                            usedRange = this.Worksheet.UsedRange;
                            if (usedRange != null)
                            {
                                range = adxRangeUtils.GetTableRange(usedRange);
                            }
                        }
                    }

                    // The used range is released as soon as the table has been taken from it.
                    if (usedRange != null)
                    {
                        Marshal.ReleaseComObject(usedRange);
                    }

                }
                if (range != null)
                {
                    // Stores the detected table as the selected range and refreshes the column
                    // names.
                    this.UpdateData(range);
                }
            }
            else
            {
                range = this.GetRange();
            }

            if (range != null)
            {
                // The callback gets the range and the absolute local address, then the range is
                // released, so the callback must not keep the range.
                if (getTable != null)
                {
                    getTable(range, this.SelectedRange.LocalAddressAbsolute);
                }
                Marshal.ReleaseComObject(range);
            }
        }
        /// <summary>
        /// SheetInfo.UpdateData() call after SelectionChange in selectOptions range
        /// </summary>
        /// <param name="table"></param>
        internal void UpdateData(Microsoft.Office.Interop.Excel.Range table)
        {
            // Creates the wrapper on first use, otherwise points the existing one at the new
            // address. The column list is then rebuilt from it.
            string cellLink = RangeWrapper.GetRangeAddress(table);
            if (this.selectedRange == null)
            {
                this.selectedRange = new RangeWrapper();
            }
            this.selectedRange.Set(cellLink, false);
            this.RefreshRangeColumns();
        }

        /// <summary>
        /// By default it returns false, so SelectedRange gives the selected range. Assigning a
        /// delegate that returns true switches reads to the preferred range.
        /// </summary>
        public System.Func<bool> UsePrefferedRange = () => { return false; };
    }
}
