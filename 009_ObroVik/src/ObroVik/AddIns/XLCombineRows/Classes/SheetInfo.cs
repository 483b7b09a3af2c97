/*
 * Tracks one worksheet of a WorkbookInfo: it resolves the Excel sheet by name when first needed,
 * holds the selected and preferred range wrappers, and builds RangeColumns from the range's header
 * row and first visible data row. When no range is set, InitData or CreateWrapper picks a table
 * range, UpdateData stores its address, and RefreshRangeColumns refills the columns through
 * FillColumnNames. Whenever UsePrefferedRange returns true, the SelectedRange property returns the
 * preferred range instead, so every reader of that property follows the switch. The class also
 * stores and restores the Excel selection, and can make a backup copy of the sheet and remove it
 * later.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Templates.Localization;
using System.Drawing;
using ObroVik.AddIns.Accessibility.ControllerExtensions;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class SheetInfo
    {
        /// <summary>
        /// The owning workbook, set by every constructor; Worksheet, SheetName and the built range
        /// addresses all depend on it.
        /// </summary>
        public readonly WorkbookInfo BookInfo;

        /// <summary>
        /// If the workbook is closed, it is opened; otherwise BookInfo refreshes its opened
        /// worksheets. The sheet itself is resolved afterwards by the Worksheet getter.
        /// </summary>
        public void OpenWorksheet()
        {
            if (this.BookInfo.IsOpened != true)
            {
                this.BookInfo.Open();
            }
            else
            {
                BookInfo.SetOpenedWorksheets();
            }
            // Reading IsOpened runs the Worksheet getter, which looks the sheet up by SheetName
            // and caches it now that the workbook is open.
            bool sheetOpened = this.IsOpened;

        }
        private ObroVik.AddIns.Controllers.SelectRangeOptions selectOptions;
        /// <summary>
        /// Built on first access and cached, so Expand and GetDataRange in
        /// OpenWorksheetExpandAndGetDataRange use the same settings: single area, no header
        /// detection, and expand then crop.
        /// </summary>
        internal ObroVik.AddIns.Controllers.SelectRangeOptions SelectOptions
        {
            get
            {
                if (selectOptions == null)
                {
                    selectOptions = new SelectRangeOptions();
                    selectOptions.AllowMultiareas = false;
                    selectOptions.AutoDetectHeader = false;
                    selectOptions.AutoExpand = true;
                    selectOptions.AutoSelect = true;
                    selectOptions.CropAfterSelect = true;
                    selectOptions.CropOnlyEntireRowOrColumn = false;
                    selectOptions.CropUsedDataRange = false;
                    selectOptions.ExpandIntoSheetUsedRange = false;
                    selectOptions.NullNotIntersectedUsedRange = false;
                    selectOptions.OneCell = false;
                    selectOptions.OneColumn = false;
                    selectOptions.OnlyCurrentSheet = false;
                    selectOptions.OnlyCurrentWorkbook = false;
                    selectOptions.RangeDialogText = null;
                    selectOptions.RangeDialogTitle = null;
                    selectOptions.SelectionChangeEventEnabled = true;
                }
                return selectOptions;
            }
        }

        /// <summary>
        /// Opens and activates the sheet, then expands the current wrapper in place and returns its
        /// data range. The wrapper is the preferred range when UsePrefferedRange is on. Returns
        /// null when there is no wrapper.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range OpenWorksheetExpandAndGetDataRange()
        {
            OpenWorksheet();

            ActivateWorksheet();

            if (SelectedRange != null)
            {
                this.SelectedRange.Expand(this.SelectOptions);
                return this.SelectedRange.GetDataRange(this.SelectOptions);
            }
            else
                return null;

        }

        /// <summary>
        /// Goes through the Worksheet property, so checking it may trigger the lazy lookup by name.
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return this.Worksheet != null;
            }
        }

        /// <summary>
        /// Reads ProtectContents once and caches it. It uses the worksheet field, not the property,
        /// so no lookup happens. While the sheet is unresolved it returns false without caching, so
        /// a later call can still read the real value. Any COM error also gives false.
        /// </summary>
        internal bool IsProtected
        {
            get
            {
                try
                {
                    if (!this.isProtected.HasValue && this.worksheet != null)
                        this.isProtected = ((Microsoft.Office.Interop.Excel._Worksheet)this.worksheet).ProtectContents;
                    return this.isProtected.HasValue ? this.isProtected.Value : false;
                }
                catch { return false; }
            }
        }

        private bool? isProtected;

        internal bool _isMasterTable;
        internal bool IsMasterTable
        {
            get { return this._isMasterTable; }
            set { _isMasterTable = value; }
        }


        internal bool _isLookupTable;
        internal bool IsLookupTable
        {
            get { return this._isLookupTable; }
            set { _isLookupTable = value; }
        }

        /// <summary>
        /// Local-format address of the selection captured by StoreSelection; while it is empty,
        /// StoreSelection will capture again. CreateBackupWorksheet reapplies it on the copy.
        /// </summary>
        private string selectionAddress = string.Empty;
        /// <summary>
        /// Acts only on a protected, resolved sheet. It sets selection to no restrictions so cells
        /// can be selected.
        /// </summary>
        internal void EnableSelection()
        {
            if (this.IsProtected && worksheet != null)
                ((Microsoft.Office.Interop.Excel._Worksheet)this.worksheet).EnableSelection = Microsoft.Office.Interop.Excel.XlEnableSelection.xlNoRestrictions;
        }
        /// <summary>
        /// Captures only once: after selectionAddress is set, later calls do nothing.
        /// restoreAddress takes the same value only if it was empty. When the selection is not a
        /// Range (for example, a shape), both stay empty.
        /// </summary>
        internal void StoreSelection(Microsoft.Office.Interop.Excel._Application xlApp)
        {
            if (string.IsNullOrEmpty(this.selectionAddress))
            {
                Microsoft.Office.Interop.Excel.Range selection = xlApp.Selection as Microsoft.Office.Interop.Excel.Range;
                if (selection != null)
                {
                    this.selectionAddress = ExcelHelper.GetAddressLocal(xlApp, selection, false);
                    if (string.IsNullOrEmpty(this.restoreAddress))
                        restoreAddress = this.selectionAddress;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(selection);
                }
            }
        }
        /// <summary>
        /// Reselects the first captured selection on this sheet. When Excel uses R1C1 references,
        /// the stored local address is converted to A1 first, because get_Range expects A1 text.
        /// </summary>
        internal void RestoreSelection(Microsoft.Office.Interop.Excel._Application xlApp)
        {
            if (!string.IsNullOrEmpty(restoreAddress) && this.worksheet !=null)
            {
                Microsoft.Office.Interop.Excel.Range toSelect = null;
                if (xlApp.ReferenceStyle== Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1)
                {
                    toSelect = this.worksheet.get_Range(restoreAddress, Type.Missing);
                }
                else
                {
                    toSelect = this.worksheet.get_Range(
                        adxExcelUtils.Application.ConvertFormulaLocal(restoreAddress,
                        Microsoft.Office.Interop.Excel.XlReferenceStyle.xlR1C1,
                        Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing), Type.Missing);
                }
                if (toSelect != null)
                {
                    ObroVik.AddIns.XL.adxRangeUtils.SelectRange(toSelect);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(toSelect);
                }
            }
        }
        /// <summary>
        /// First captured selection; it stays null until StoreSelection sees a Range selection.
        /// </summary>
        string restoreAddress = null;
        // Create backup sheet in to workbook. If this workbook is new create new book.
        bool backupNewBook = false;
        /// <summary>
        /// Set by the BackupWorksheet callback together with backupNewBook. RemoveBackup uses them
        /// to decide whether to delete the sheet or close a whole book.
        /// </summary>
        Microsoft.Office.Interop.Excel._Worksheet backupSheet = null;
        /// <summary>
        /// Asks adxExcelUtils.BackupWorksheet to copy the sheet. The callback records the copy,
        /// notes whether a new book was created, and selects the stored selection on the copy,
        /// converting R1C1 to A1 the same way RestoreSelection does. Returns true when the backup
        /// succeeds. Otherwise it shows an OK/Cancel warning and returns true only if the user
        /// presses OK.
        /// </summary>
        internal bool CreateBackupWorksheet(Microsoft.Office.Interop.Excel._Application xlApp, System.Drawing.Icon icon, string messageCaption)
        {
            if (adxExcelUtils.BackupWorksheet(this.worksheet, true,
                 delegate(object newSheet, bool newBookCreated)
                 {
                     this.backupNewBook = newBookCreated;
                     this.backupSheet = newSheet as Microsoft.Office.Interop.Excel._Worksheet;
                     if (!string.IsNullOrEmpty(this.selectionAddress))
                     {
                         Microsoft.Office.Interop.Excel.Range toSelect = null;
                         if (xlApp.ReferenceStyle == Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1)
                         {
                             toSelect = backupSheet.get_Range(this.selectionAddress, Type.Missing);
                         }
                         else
                         {
                             toSelect = backupSheet.get_Range(
                                 adxExcelUtils.Application.ConvertFormulaLocal(this.selectionAddress,
                                 Microsoft.Office.Interop.Excel.XlReferenceStyle.xlR1C1,
                                 Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing), Type.Missing);
                         }
                         if (toSelect != null)
                         {
                             ObroVik.AddIns.XL.adxRangeUtils.SelectRange(toSelect);
                             System.Runtime.InteropServices.Marshal.ReleaseComObject(toSelect);
                         }
                     }
                     return false;
                 }))
                return true;

            return ObroVik.AddIns.Common.Messages.ShowWarning(icon, ObroVik.AddIns.Templates.Localization.messages.ErrorCopyWorksheetFormat1,
                   messageCaption, System.Windows.Forms.MessageBoxButtons.OKCancel, "") == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// With DisplayAlerts off, Excel does not prompt on Delete or Close. The finally block
        /// turns alerts back on even if Delete or Close throws. A backup made in a new book closes
        /// that book without saving; otherwise only the copied sheet is deleted.
        /// </summary>
        internal void RemoveBackup()
        {
            Microsoft.Office.Interop.Excel._Application xlApp = adxExcelUtils.Application.excelApp;
            xlApp.DisplayAlerts = false;
            try
            {
                if (this.backupSheet != null)
                {
                    if (this.backupNewBook == true)
                    {
                        Microsoft.Office.Interop.Excel._Workbook backupWorkbook = this.backupSheet.Parent as Microsoft.Office.Interop.Excel._Workbook;
                        if (backupWorkbook != null)
                        {
                            // The sheet reference is released and cleared before its parent book
                            // is closed, and the book reference is released last.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.backupSheet);
                            this.backupSheet = null;
                            backupWorkbook.Close(false, Type.Missing, Type.Missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(backupWorkbook);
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

        private int appendCount;

        public List<ColumnInfo> RangeColumns
        {
            get {return rangeColumns; }
        }

        private RangeWrapper prefferedRange;
        public RangeWrapper PrefferedRange
        {
            get { return prefferedRange; }
        }


        private RangeWrapper selectedRange;
        /// <summary>
        /// Returns prefferedRange when the delegate exists and returns true, even if prefferedRange
        /// is still null. Otherwise it returns selectedRange. Writers in this class set the
        /// selectedRange field directly, not this switch.
        /// </summary>
        public RangeWrapper SelectedRange
        {
            get
            {
                if (UsePrefferedRange != null && UsePrefferedRange())
                    return prefferedRange;
                return selectedRange;
            }
        }

        private Microsoft.Office.Interop.Excel.Worksheet worksheet;
        /// <summary>
        /// The getter resolves the sheet lazily by SheetName from the workbook's Sheets collection
        /// and always releases that collection. If the lookup fails (for example, no sheet has that
        /// name), the field stays null and the next access tries again. The setter releases the
        /// previous COM sheet before replacing it; Dispose uses this to release it.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet Worksheet
        {
            get
            {

                if (this.worksheet == null && this.BookInfo.Workbook != null)
                {
                    Microsoft.Office.Interop.Excel.Sheets sheets = this.BookInfo.Workbook.Sheets;
                    try
                    {
                        this.worksheet = sheets[SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                    }
                    catch (Exception e)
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
                if (this.worksheet != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.worksheet);

                this.worksheet = value;
            }
        }

        /// <summary>
        /// Reset to true at the start of each SetRangeAddressValid call; only that method sets it
        /// to false.
        /// </summary>
        public bool RangeIsValid = true;

        private string sheetName = string.Empty;
        /// <summary>
        /// The name given to the constructor wins. When it is empty, the resolved sheet's name is
        /// taken once and cached. This reads the worksheet field rather than the property, because
        /// the Worksheet getter itself calls SheetName.
        /// </summary>
        public string SheetName
        {
            get
            {
                if (string.IsNullOrEmpty(sheetName) && worksheet != null)
                    sheetName = ((Microsoft.Office.Interop.Excel._Worksheet)worksheet).Name;
                return sheetName;
            }
        }

        /// <summary>
        /// True only when appendCount is above zero.
        /// </summary>
        public bool CanInsertBlankRow
        {
            get { return this.appendCount > 0; }
        }

        /// <summary>
        /// Defaults to false, which keeps SelectedRange on selectedRange. It can be replaced or set
        /// to null; SelectedRange and CreateWrapper both check for null.
        /// </summary>
        public Func<bool> UsePrefferedRange = () => { return false; };


        /// <summary>
        /// Validates only when no range is passed: it fetches GetRange, runs LaunchConditions.Check
        /// on it, and releases it. RangeIsValid becomes false only when force is true and either
        /// the check fails or no range exists. A passed-in range leaves RangeIsValid true.
        /// Exceptions are logged, and the flag stays as already set.
        /// </summary>
        public void SetRangeAddressValid(Microsoft.Office.Interop.Excel.Range range, bool force, ObroVik.AddIns.XL.LaunchConditions.lcKind[] conditions, System.Drawing.Icon icon)
        {
            this.RangeIsValid = true;
            try
            {
                if (range == null)
                {
                    range = this.GetRange();
                    if (range != null)
                    {
                        if (ObroVik.AddIns.XL.LaunchConditions.Check(icon, string.Empty, conditions, range) == LaunchConditions.CheckResult.Fail && force)
                            this.RangeIsValid = false;
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    }
                    else if (force)
                        this.RangeIsValid = false;
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("SetRangeAddressValid()", ex);
            }
        }

        /// <summary>
        /// The sheet name is left empty and is later read from this worksheet by SheetName.
        /// </summary>
        internal SheetInfo(WorkbookInfo bookInfo, Microsoft.Office.Interop.Excel._Worksheet worksheet)
        {
            this.BookInfo = bookInfo;
            this.worksheet = worksheet as Microsoft.Office.Interop.Excel.Worksheet;
        }

        /// <summary>
        /// The range address is built with worksheet.Name before the worksheet is stored.
        /// </summary>
        internal SheetInfo(WorkbookInfo bookInfo, Microsoft.Office.Interop.Excel._Worksheet worksheet, string rangeAddress, int headerRowsCount)
        {
            this.BookInfo = bookInfo;
            this.SetSelectedRange(bookInfo, worksheet.Name, rangeAddress, headerRowsCount);
            this.worksheet = worksheet as Microsoft.Office.Interop.Excel.Worksheet;
        }

        internal SheetInfo(WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount): this(bookInfo, sheetName)
        {
            this.SetSelectedRange(bookInfo, sheetName, rangeAddress, headerRowsCount);
        }

        /// <summary>
        /// Makes the name fit Excel's sheet-name rules used in range addresses: the name is cut to
        /// 31 characters, and square brackets become parentheses. For example, "Sales[2]" becomes
        /// "Sales(2)". Brackets would also clash with the "[Book]" part of the addresses built
        /// here.
        /// </summary>
        internal SheetInfo(WorkbookInfo bookInfo, string sheetName)
        {
            this.BookInfo = bookInfo;
            if (sheetName != null && sheetName.Length>31 )
            {
                sheetName = sheetName.Substring(0, 31);
            }
            if (!string.IsNullOrEmpty(sheetName))
                sheetName = sheetName.Replace("[", "(").Replace("]", ")");
            this.sheetName = sheetName;
        }

        /// <summary>
        /// Passing string.Empty leaves sheetName empty, so SheetName comes from xlSheet later.
        /// Unlike SetSelectedRange, an empty rangeAddress gets no $A$1 default, and no header row
        /// count is set.
        /// </summary>
        internal SheetInfo(WorkbookInfo bookInfo, Microsoft.Office.Interop.Excel.Worksheet xlSheet, string rangeAddress)
            : this(bookInfo, string.Empty)
        {
            
            // Built from the workbook Name, like SetSelectedRange and SetPrefferedRange.
            string fullAddress = string.Format("'[{0}]{1}'!{2}", new object[]{bookInfo.Name, xlSheet.Name,rangeAddress });
            this.selectedRange = new ObroVik.AddIns.Controllers.RangeWrapper();
            this.selectedRange.Set(fullAddress, false);
            
            this.worksheet = xlSheet;
        }


        /// <summary>
        /// Replaces any existing wrapper with an external reference to the book and sheet; an empty
        /// address defaults to $A$1. For example, book "Data.xlsx", sheet "Jan" and "$A$1:$C$10"
        /// give "'[Data.xlsx]Jan'!$A$1:$C$10". HeaderRowsCount is set before Set is called.
        /// </summary>
        internal void SetSelectedRange(WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount)
        {        
            string fullAddress = string.Format("'[{0}]{1}'!{2}", new object[]{bookInfo.Name, sheetName,
                                                    string.IsNullOrEmpty(rangeAddress) ? "$A$1" : rangeAddress }
                                              );
            selectedRange = new ObroVik.AddIns.Controllers.RangeWrapper();
            selectedRange.HeaderRowsCount = headerRowsCount;
            selectedRange.Set(fullAddress, false);
        }

        /// <summary>
        /// Activates the workbook, then the sheet if it resolves. Returns true when no exception
        /// occurred, even if only the workbook was activated. Errors are swallowed and give false.
        /// </summary>
        public bool ActivateWorksheet()
        {
            bool result = false;
            if (BookInfo != null && (BookInfo.Workbook != null))
            {
                try
                {
                    BookInfo.Activate();
                    if (this.Worksheet != null)
                        ((Microsoft.Office.Interop.Excel._Worksheet)this.Worksheet).Activate();
                    result = true;
                }
                catch (Exception )
                {

                }
            }
            return result;
        }

        /// <summary>
        /// Goes through SelectedRange, so it follows the preferred-range switch. Returns null when
        /// there is no wrapper or the wrapper throws. Callers in this class release the returned
        /// range.
        /// </summary>
        public virtual Microsoft.Office.Interop.Excel.Range GetRange()
        {
            try
            {
                var wrapper = this.SelectedRange;
                if (wrapper != null)
                    return wrapper.GetRange();
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Drops the selected wrapper and releases the COM sheet through the Worksheet setter; the
        /// preferred range is kept. A later Worksheet read looks the sheet up again.
        /// </summary>
        public void Dispose()
        {
            selectedRange = null;
            this.Worksheet = null;
        }

        internal bool IsFirstActive = false;

        /// <summary>
        /// When no selected wrapper exists, InitData(null, true) picks the table in the used range.
        /// Then, if preferred mode is on, the selected range's address is copied into
        /// prefferedRange.
        /// </summary>
        internal void CreateWrapper()
        {

            if (selectedRange == null)
                InitData(null, true);
            if (selectedRange != null && UsePrefferedRange != null)
            {
                if (UsePrefferedRange())
                    this.SetPrefferedRange(this.selectedRange.LocalAddress);
            }
        }

        /// <summary>
        /// An empty address clears the preferred range. Otherwise everything up to the first '!' is
        /// dropped and the rest is prefixed with this book and sheet. For example,
        /// "Sheet1!$B$2:$D$9" with book "A.xlsx" and SheetName "Data" gives
        /// "'[A.xlsx]Data'!$B$2:$D$9". An existing wrapper is reused.
        /// </summary>
        internal void SetPrefferedRange(string localAddress)
        {
            if (string.IsNullOrEmpty(localAddress))
            {
                this.prefferedRange = null;
            }
            else
            {
                int pos = localAddress.IndexOf('!');

                string prefferedRangeAddress = string.Format("'[{0}]{1}'!", new object[] {
            BookInfo.Name,  SheetName
                    })+ ((pos<0)? localAddress : localAddress.Substring(pos+1));

                if (this.prefferedRange == null)
                    this.prefferedRange = new RangeWrapper();
                this.prefferedRange.Set(prefferedRangeAddress, false);
            }
        }

        // Columns info
        private List<ColumnInfo> rangeColumns = new List<ColumnInfo>();
        /// <summary>
        /// Clears the list, then adds one ColumnInfo per visible header column, in column order.
        /// Each entry gets its header text (newlines become spaces, then trimmed), an R1C1-style
        /// column address, and the first visible data row's text. If no header range is found, the
        /// list stays empty. A null range leaves the list unchanged.
        /// </summary>
        public static void FillColumnNames(List<ColumnInfo> rangeColumns, Microsoft.Office.Interop.Excel.Range range)
        {
            if (range != null)
            {
                rangeColumns.Clear();
                // Get sheet address
                string sheetlink = ObroVik.AddIns.Common.ExcelHelper.GetSheetAddress(range);
                int headerRows = 0;
                Microsoft.Office.Interop.Excel.Range firstRowRange = null;
                Microsoft.Office.Interop.Excel.Range headerRange = ObroVik.AddIns.Common.ExcelHelper.GetHeaderRange(range, ref headerRows);
                if (headerRange != null)
                {
                    ObroVik.AddIns.Common.ExcelHelper.GetVisibleCells(range, (Microsoft.Office.Interop.Excel.Range visibleRange,
                        ObroVik.AddIns.Common.RangeMask mask, int visibleRowsCount, int visibleColsCount) =>
                        {

                            // Converts the first visible row below the header rows into a 1-based
                            // row within the range. For example, with StartRow 5 and the first
                            // visible data row at 7, the result is 7 - 5 + 1 = 3.
                            int visibleRowIndex = mask.GetFirstVisibleRow(headerRows) - mask.StartRow + 1;
                            firstRowRange = ObroVik.AddIns.Common.ExcelHelper.GetRow(range, visibleRowIndex);
                            // When that row cannot be taken from the range, the first data row
                            // after the header rows is used instead.
                            if (firstRowRange == null)
                                firstRowRange = ObroVik.AddIns.Common.ExcelHelper.GetFirstDataRow(range, headerRows);

                            object[,] values2d = ObroVik.AddIns.Common.ExcelHelper.GetValues(firstRowRange);
                            object[,] headers = ObroVik.AddIns.Common.ExcelHelper.GetValues(headerRange);
                            // When there are several header rows, GroupRows combines them,
                            // treating non-empty text as a value. The names are then read from row
                            // 1 of the result.
                            if (headers.GetLength(0) > 1)
                                headers = ObroVik.AddIns.Common.ExcelHelper.GroupRows(headers, (object v) => { return v.ToString() != string.Empty; });

                            int startColumn = mask.StartColumn;
                            // The value arrays are indexed from 1 here, so row 1 holds the names
                            // and data, and column indexes start at 1.
                            int nameIndex = 1;
                            // Counts repeats per base name so each duplicate gets the next number.
                            Dictionary<string, Wrapper<int>> namesIndexes = new Dictionary<string, Wrapper<int>>();
                            for (int columnIndex = 0; columnIndex < headers.GetLength(1); columnIndex++)
                            {
                                int maskColumnIndex = columnIndex + 1;
                                // IsColumnVisible takes the sheet column number, which is
                                // columnIndex + startColumn. Hidden columns get no ColumnInfo at
                                // all.
                                if (mask.IsColumnVisible(maskColumnIndex + startColumn - 1))
                                {

                                    string columnName = string.Empty;
                                    object headerValue = headers[nameIndex, maskColumnIndex];
                                    if (headerValue != null)
                                        columnName = headerValue.ToString().Replace("\n", " ").Trim();

                                    // Blank names skip deduplication, so several unnamed columns
                                    // all keep an empty name and rely on Address.
                                    if (!string.IsNullOrEmpty(columnName))
                                    {
                                        string baseName = columnName;
                                        // Checking existing of columname
                                        if (hasColumnWithName(rangeColumns, columnName))
                                        {
                                            Wrapper<int> duplicateIndex;

                                            if (!namesIndexes.TryGetValue(columnName, out duplicateIndex))
                                            {
                                                duplicateIndex = new Wrapper<int>() { Value = 1 };
                                                namesIndexes.Add(columnName, duplicateIndex);
                                            }
                                            else
                                            {
                                                duplicateIndex.Value++;
                                            }
                                            columnName = string.Format("{0} ({1})", baseName, duplicateIndex.Value);
                                        }
                                    }
                                    // Adding columns
                                    ColumnInfo info = new ColumnInfo(columnName);
                                    info.HaveColumnName = !string.IsNullOrEmpty(columnName);
                                    // The column number is absolute on the sheet. For example,
                                    // with startColumn 2 (column B) and columnIndex 2, the address
                                    // ends in "C4".
                                    info.Address = sheetlink + "C" + (columnIndex + startColumn).ToString();

                                    // Setting data values
                                    object value = ObroVik.AddIns.Common.ExcelHelper.GetCellText(firstRowRange, nameIndex, maskColumnIndex);
                                    if (value == null && values2d != null)
                                        value = values2d[nameIndex, maskColumnIndex];
                                    if (value != null)
                                    {
                                        info.FirstRowValue = value.ToString();
                                    }


                                    rangeColumns.Add(info);
                                }
                            }

                            values2d = null;
                            headers = null;
                        }
                        );

                }
                // firstRowRange was assigned inside the callback, so both ranges are released
                // here, after GetVisibleCells returns.
                if (headerRange != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerRange);
                }
                if (firstRowRange != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(firstRowRange);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the names already added; a null list counts as
        /// having no match.
        /// </summary>
        private static bool hasColumnWithName(List<ColumnInfo> rangeColumns, string name)
        {
            if (rangeColumns == null)
                return false;
            foreach (var columnInfo in rangeColumns)
            {
                if (columnInfo.ColumnName == name)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Runs only when both a wrapper and a sheet exist. A range with only empty values skips
        /// FillColumnNames, so the existing RangeColumns stay as they were. The fetched range is
        /// always released.
        /// </summary>
        public void RefreshRangeColumns()
        {
            if (SelectedRange != null && Worksheet != null)
            {
                var range = SelectedRange.GetRange();

                if (range != null)
                {
                    if (!ObroVik.AddIns.XL.adxRangeUtils.IsEmptyValuesRange(range))
                        SheetInfo.FillColumnNames(this.rangeColumns, range);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                }
            }
        }

        /// <summary>
        /// With no SelectedRange, it picks a table. With alldata it uses the table within
        /// UsedRange. Otherwise it activates the sheet and auto-selects, falling back to UsedRange
        /// when that yields a single cell. UpdateData then stores the chosen range. With a
        /// SelectedRange, it simply fetches that range. In both cases getTable receives the range
        /// and the absolute local address, and the range is released afterwards.
        /// </summary>
        internal void InitData(Action<Microsoft.Office.Interop.Excel.Range, string> getTable, bool alldata =false)
        {
            Microsoft.Office.Interop.Excel.Range range = null;
            Microsoft.Office.Interop.Excel.Range targetRange = null;
            if (SelectedRange == null)
            {
                // Set selected range
                if (Worksheet != null)
                {
                    if (alldata)
                    {
                        targetRange = worksheet.UsedRange;
                        if (targetRange !=null)
                            range = ObroVik.AddIns.XL.adxRangeUtils.GetTableRange(targetRange);
                    }
                    else
                    {
                        ActivateWorksheet();
                        range = ObroVik.AddIns.XL.ExcelAutoSelect.GetTableRange();
                        if (range != null && ExcelHelper.IsSingleCell(range))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                            range = null;
                            targetRange = worksheet.UsedRange;
                            if (targetRange != null)
                                range = ObroVik.AddIns.XL.adxRangeUtils.GetTableRange(targetRange);
                        }

                    }
                    if (targetRange != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(targetRange);
                }

                if (range != null)
                    UpdateData(range);
            }
            else
            {
                range = GetRange();
            }
            if (range != null)
            {
                if (getTable != null)
                    getTable(range, SelectedRange.LocalAddressAbsolute);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            }
        }

        /// <summary>
        /// Writes the table's address into the selectedRange field, creating the wrapper if needed.
        /// RefreshRangeColumns then reads SelectedRange, which may be the preferred range when
        /// preferred mode is on.
        /// </summary>
        internal void UpdateData(Microsoft.Office.Interop.Excel.Range table)
        {
            string rangeaddress = RangeWrapper.GetRangeAddress(table);
            if (selectedRange == null)
                selectedRange = new RangeWrapper();
            selectedRange.Set(rangeaddress,false);

            // Refresh Collumns
            RefreshRangeColumns();

        }

    }
}
