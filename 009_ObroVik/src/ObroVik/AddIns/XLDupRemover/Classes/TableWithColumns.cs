/*
 * Holds one table area on a worksheet described by a SheetInfo: the COM selection, its header
 * range and any Excel table (ListObject) it belongs to, plus a DataColumn list built from
 * HeaderData. OpenWorksheetAndGetDataRange opens and activates the sheet and expands its selected
 * range. updateHeaderParams then copies the header row count, reads the column data and rebuilds
 * the columns, and the data range is returned. The COM properties release the old object when a
 * new one is set, and Dispose clears them all through those setters. Virtual members with empty
 * bodies here, such as InitSelection, CreateIndex and ToggleFilter, are for subclasses to fill.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XLDupRemover.Actions;
using ObroVik.AddIns.Templates.Localization;
using Range = Microsoft.Office.Interop.Excel.Range;
using ListObject = Microsoft.Office.Interop.Excel.ListObject;
using System;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    /// <summary>
    /// Information about selection on a worksheet
    /// </summary>
    [ComVisible(false)]
    internal class TableWithColumns
    {
        /// <summary>
        /// Set only through the ListObject property, which the Selection setter calls with the
        /// Excel table containing the selection.
        /// </summary>
        protected ListObject listObject;
        /// <summary>
        /// Copy of columns in _selection_
        /// </summary>
        protected List<DataColumn> columns;

        /// <summary>
        /// resultRowsCount and resultColumnsCount only grow through UpdateSize.
        /// </summary>
        protected int firstColumnId;
        protected int resultRowsCount;
        protected int resultColumnsCount;

        private SheetInfo sheetInfo;

        // copy headerRowsCount from selected range to a;ow changing it when there is no dedicated header
        internal int origColumnsCount = 0;
        /// <summary>
        /// Copied from the range wrapper by UpdateHeaderParams; HasHeader is true when it is above
        /// zero.
        /// </summary>
        internal int headerRowsCount = 0;
        private Range selection;
        private Range headerRange;
        /// <summary>
        /// False in this constructor; nothing in the class changes it.
        /// </summary>
        protected bool isMaster;
        protected int unmatchRowsCount;

        internal string AddressLocal
        {
            get
            {
                return this.addressLocal;
            }
        }

        internal bool HasHeader
        {
            get
            {
                return this.headerRowsCount > 0;
            }
        }

        internal bool HasListObject
        {
            get
            {
                return this.listObject != null;
            }
        }

        internal int HeaderRowsCount
        {
            get
            {
                return this.headerRowsCount;
            }
        }

        internal int RowsCount
        {
            get
            {
                return this.rowsCount;
            }
        }

        internal int FirstColumnID
        {
            get
            {
                return this.firstColumnId;
            }
        }

        internal virtual string Prefix
        {
            get
            {
                return string.Empty;
            }
        }

        internal int UnmathRowsCount
        {
            get
            {
                return this.unmatchRowsCount;
            }
        }

        internal SheetInfo SheetInfo
        {
            get
            {
                return this.sheetInfo;
            }
        }

        internal Range HeaderRange
        {
            get
            {
                return this.headerRange;
            }
            set
            {
                // The old object is released only when a different one is assigned, so setting the
                // same reference twice does not release it.
                if (this.headerRange != value)
                {
                    if (this.headerRange != null)
                    {
                        Marshal.ReleaseComObject(this.headerRange);
                    }
                    this.headerRange = value;
                }
            }
        }

        public void updateHeaderParams(RangeWrapper selectedRange, SelectRangeOptions selectOptions)
        {
            this.UpdateHeaderParams(selectedRange);
            // Steps run in order: set the header row count, read the column data with headers
            // included, then fully rebuild the columns from it.
            this.HeaderData = selectedRange.GetColumnsData(true, selectOptions);
            this.FillColumns(false);
        }
        /// <summary>
        /// Open worksheet was active
        /// Total Union
        /// </summary>
        /// <returns></returns>
        public Microsoft.Office.Interop.Excel.Range OpenWorksheetAndGetDataRange()
        {
            // Uses this table's own SelectOptions for expanding and reading the range, not
            // SheetInfo's, and refreshes the header settings and columns before returning the data
            // range. Returns null when the sheet has no selected range.
            this.SheetInfo.OpenWorksheet();
            this.SheetInfo.ActivateWorksheet();
            if (this.SheetInfo.SelectedRange != null)
            {
                this.SheetInfo.SelectedRange.Expand(SelectOptions);
                this.updateHeaderParams(this.SheetInfo.SelectedRange, SelectOptions);
                return this.SheetInfo.SelectedRange.GetDataRange(SelectOptions);
            }
            return null;
        }

        internal Range Selection
        {
            get
            {
                return this.selection;
            }
            set
            {
                // The old selection is released before it is replaced. A new non-null selection
                // also replaces the ListObject, but setting null leaves the ListObject as it was.
                if (this.selection != value)
                {
                    if (this.selection != null)
                    {
                        Marshal.ReleaseComObject(this.selection);
                    }
                    this.selection = value;
                    if (this.selection != null)
                    {
                        ListObject = this.selection.ListObject;
                    }
                }
            }
        }

        internal ListObject ListObject
        {
            get
            {
                return this.listObject;
            }
            private set
            {
                // Releases the previous table object when it is replaced; only this class can set
                // it.
                if (this.listObject != value)
                {
                    if (this.listObject != null)
                    {
                        Marshal.ReleaseComObject(this.listObject);
                    }

                    listObject = value;
                }
            }
        }

        bool tableChanged = true;
        /// <summary>
        /// Table changed status, resetted to false after call
        /// </summary>
        internal bool TableChanged
        {
            // Read-and-reset: the first read returns true, because the field starts true, and
            // later reads return false.
            get
            {
                bool temp = this.tableChanged;
                this.tableChanged = false;
                return temp;
            }
        }

        internal virtual void ToggleFilter(bool expand = false)
        {
            // Action column filter setup
        }

        internal TableWithColumns(SheetInfo sheet)
        {
            this.sheetInfo = sheet;
            this.isMaster = false;
        }

        /// <summary>
        /// Copy of original worksheet columns data in _selection_
        /// </summary>
        internal List<DataColumn> Columns
        {
            get
            {
                // Built lazily from HeaderData. When HeaderData is null, FillColumns returns early
                // and this stays null.
                if (this.columns == null)
                {
                    FillColumns(false);
                }
                return this.columns;
            }
        }

        internal virtual void Dispose()
        {
            // Each null assignment goes through its setter and releases the COM object it held;
            // the columns are then disposed one by one.
            this.HeaderRange = null;
            this.ListObject = null;
            this.Selection = null;
            if (this.columns != null)
            {
                foreach (DataColumn column in this.columns)
                {
                    column.Dispose();
                }
            }
        }
        /// <summary>
        /// Column selection on sheet where _selection_ column are
        /// </summary>
        internal void Activate()
        {
            // When headerAbove is set, the range that ExcelHelperLocal.ReduceTop gives for a count
            // of 1 is activated instead of the selection itself.
            if (this.headerAbove)
            {
                ExcelHelperLocal.ReduceTop(this.Selection, 1, (range)=> 
                {
                    ExcelHelperLocal.ActivateRange(range);
                    return true;
                });
            }
            else
            {
                ExcelHelperLocal.ActivateRange(this.Selection);
            }
        }
        /// <summary>
        /// Called after UpdateDataRowsCount
        /// </summary>
        internal virtual void InitSelection()
        {
            // Init in derived classes
        }

        protected bool headerAbove;
        internal bool IsMaster
        {
            get { return this.isMaster; }
        }

        internal bool DataChanged;

        private int rowsCount;

        private string addressLocal = string.Empty;

        internal void ReleaseColumns()
        {
            // Columns must already be built; a null list throws here.
            this.columns.ForEach((column) =>
            {
                column.ReleaseData();
            });
        }

        internal List<ColumnData> HeaderData;

        internal virtual void CalculateTotalRows()
        {
        }

        internal void UpdateSize(int addRows, int addColumns)
        {
            // Adds to the running totals; negative values shrink them.
            this.resultRowsCount += addRows;
            this.resultColumnsCount += addColumns;
        }

        internal void UpdateSheetInfoFromCurrentSelection()
        {
            var xlApp = adxExcelUtils.Application.excelApp;
            var actionProcess = ActionProcess.Instance;
            // StoreSelection keeps only its first capture, so repeated calls do not move the
            // stored selection.
            this.sheetInfo.StoreSelection(xlApp);
        }

        internal void UpdateHeaderParams(RangeWrapper selectedRange)
        {
            this.headerRowsCount = selectedRange.HeaderRowsCount;
        }
        internal void UpdateHeaderParams(SelectRangeControllerItem controllerItem)
        {
            this.headerRowsCount = controllerItem.SelectedRange.HeaderRowsCount;
        }


        protected virtual void CreateIndex() { }

        private string trimWhiteSpace(object text)
        {
            if (text != null)
            {
                // Removes spaces, tabs, vertical tabs, newlines and apostrophes from both ends;
                // null gives an empty string.
                return text.ToString().Trim(new[] { ' ', '\t', '\v', '\n', '\v', '\'' });
            }
            return string.Empty;
        }

        /// <summary>
        /// Copying info from column to column names editor
        /// </summary>
        internal void FillColumns(bool onlyRefreshText)
        {
            // Nothing happens without HeaderData, so the columns keep their last state.
            if (HeaderData == null)
            {
                return;
            }
            if (this.columns == null)
            {
                this.columns = new List<DataColumn>();
            }

            // A full rebuild makes one DataColumn per ColumnData, with its range, index, the
            // current reference style and a hidden flag that is the opposite of Visible. A
            // text-only refresh keeps the columns and needs HeaderData to have at least as many
            // entries.
            if (!onlyRefreshText)
            {
                Microsoft.Office.Interop.Excel.XlReferenceStyle concreteRangeStyle = adxExcelUtils.Application.excelApp.ReferenceStyle;
                this.columns.Clear();
                foreach (ColumnData data in this.HeaderData)
                {
                    Range range = RangeWrapper.GetRangeByAddress(data.FullAddress);
                    DataColumn column = new DataColumn(this, range, data.Index, concreteRangeStyle, !data.Visible);
                    column.EditName = data.OriginalName;
                    this.columns.Add(column);
                }
            }

            // Pairs column i with HeaderData[i] to copy the name, the editable name and the
            // first-cell content.
            for (int i = 0; i < this.columns.Count; ++i)
            {
                DataColumn column = this.columns[i];
                ColumnData data = this.HeaderData[i];

                column.Name = data.Name;
                column.EditName = data.OriginalName;
                column.Content = data.FirstCellContent;
            }

            this.origColumnsCount = this.columns.Count;
        }

        private SelectRangeOptions selectOptions;
        internal SelectRangeOptions SelectOptions
        {
            get
            {
                // Same fixed settings as SheetInfo.SelectOptions: one area, automatic expand and
                // select, crop after selecting, no header auto-detection.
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
    }
}
