/*
 * Represents one table taking part in a merge: an Excel selection, the column descriptors built
 * from its header data, and one MergeDataRow per data row. Assigning Selection releases the old
 * range, picks up its ListObject and resets the dependent state, so columns are rebuilt lazily and
 * filters are recreated. OpenWorksheet drives that assignment and refills the columns from the
 * sheet's stored range. GetData then loads the column values, creates the rows, frees the column
 * data and builds the search index. Most virtual members are empty here. The COM ranges and the
 * list object are released whenever they are replaced, and in Dispose.
 */
namespace ObroVik.AddIns.MultiMergeTables
{
    using Controllers;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class MergeTable
    {
        private SheetInfo sheetInfo;
        private Microsoft.Office.Interop.Excel.Range selection;
        private Microsoft.Office.Interop.Excel.Range headerRange;
        private int rowsCount;
        /// <summary>
        /// Set on every selection change and cleared by the first read of TableChanged.
        /// </summary>
        private bool tableChanged = true;
        protected ListObject listObject;
        protected List<MergeDataRow> dataRows;
        protected List<MergeDataColumn> columns;
        protected FastSearch<MergeDataRow> searchIndex;
        protected int firstColumnId;
        protected int resultRowsCount;
        protected int resultColumnsCount;
        internal int origColumnsCount;
        internal int headerRowsCount;
        protected bool isMaster;
        /// <summary>
        /// Refreshed from Options in GetData before any rows are built. When it is false, GetKey
        /// lower-cases each key.
        /// </summary>
        private bool caseSensitiveMatch = true;
        protected int unmatchRowsCount;
        protected ActiveFilters autoFilter;
        internal List<ColumnData> HeaderData;
        /// <summary>
        /// Reset to false on each selection change. When true, Activate passes the selection
        /// through ReduceTop with 1 before activating it.
        /// </summary>
        protected bool headerAbove;
        internal bool DataChanged;
        private SelectRangeOptions selectOptions;
        private string addressLocal = string.Empty;

        internal MergeTable(SheetInfo sheet)
        {
            this.sheetInfo = sheet;
            this.isMaster = false;
        }

        /// <summary>
        /// Columns are disposed before Selection is cleared, because the Selection setter sets the
        /// column list to null through doSelectionChanged; the other order would leave them
        /// undisposed. Setting the range properties to null lets their setters release the COM
        /// references.
        /// </summary>
        internal virtual void Dispose()
        {
            this.HeaderRange = null;
            this.ListObject = null;
            if (this.columns != null)
            {
                foreach (MergeDataColumn column in this.columns)
                {
                    column.Dispose();
                }
            }
            this.Selection = null;
            if (this.dataRows != null)
            {
                this.dataRows.Clear();
                this.dataRows = null;
            }
        }

        internal void Activate()
        {
            if (this.headerAbove)
            {
                ExcelHelperLocal.ReduceTop(this.Selection, 1, (Microsoft.Office.Interop.Excel.Range range) => {
                    ExcelHelperLocal.ActivateRange(range);
                    return true;
                });
            }
            else
            {
                ExcelHelperLocal.ActivateRange(this.Selection);
            }
        }

        internal void GetData(ProgressEvent progress)
        {
            // Progress starts with one step, which covers the case with no columns. With columns
            // it becomes one step per column reported by InitColumns plus two: one after the rows
            // are built and one after the index, e.g. 5 for a three-item match expression.
            progress.UpdateCount = 1;
            // The result size starts as the selection's row and column counts; UpdateSize adds to
            // it later.
            ObroVik.AddIns.Common.ExcelHelper.GetMetric(this.selection, delegate (int row, int col, int rc, int cc) {
                this.resultRowsCount = rc;
                this.resultColumnsCount = cc;
            });
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ " + string.Format("{0}.GetData", this.ToString()), null);
            if (this.columns.Count > 0)
            {
                MergeExpression matchexp = ActionProcess.Instance.MatchColumnExpression;
                progress.UpdateCount = matchexp.Count() + 2;
                this.InitColumns(matchexp, delegate (MergeDataColumn column) {
                    // Each reported column overwrites rowsCount, so the last column enumerated
                    // decides how many rows are created.
                    this.rowsCount = column.RowsCount;
                    progress.UpdateValue();
                });
                this.caseSensitiveMatch = Options.Instance.CaseSensitiveMatch;
                ObroVik.AddIns.Common.adxUtils.WriteLine("!!! Before create rows", null);
                this.dataRows = new List<MergeDataRow>(this.rowsCount);
                // Row IDs run from 1 to rowsCount. A row that the filter does not enable for that
                // ID and header count is marked Filtered but still kept in the list.
                int key = 1;
                while (key <= this.rowsCount)
                {
                    MergeDataRow item = new MergeDataRow(key, () => this.GetKey(matchexp, key));
                    if (!this.autoFilter.EnableRow(item.ID, this.headerRowsCount))
                    {
                        item.State = DataRowState.Filtered;
                    }
                    this.dataRows.Add(item);
                    key++;
                }
                progress.UpdateValue();
                // Column values are released and memory is reclaimed before CreateIndex runs.
                this.EnumColumn(matchexp, delegate (MergeDataColumn column) {
                    column.ReleaseData();
                });
                Utils.ReleaseMemory();
                this.CreateIndex();
                progress.UpdateValue();
                ObroVik.AddIns.Common.adxUtils.WriteLine("!!! After create rows", null);
            }
            else
            {
                progress.UpdateValue();
            }
        }

        internal void InitColumns(MergeExpression exp, Action<MergeDataColumn> columnAction)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine(string.Format("!!! {0}.InitColumns", this.ToString()), null);
            // Each column that the expression selects loads its values through InitData(false)
            // before the optional callback sees it.
            this.EnumColumn(exp, delegate (MergeDataColumn column) {
                column.InitData(false);
                if (columnAction != null)
                {
                    columnAction(column);
                }
            });
        }

        internal virtual void InitSelection()
        {
        }

        internal virtual void ToggleFilter(bool expand = false)
        {
        }

        internal void ReleaseColumns()
        {
            this.columns.ForEach(delegate (MergeDataColumn column) {
                column.ReleaseData();
            });
        }

        internal virtual bool PrepareData(ProgressEvent progress)
        {
            return true;
        }

        internal virtual void CalculateTotalRows()
        {
        }

        internal virtual void Join(MergeTable table, ProgressEvent progress)
        {
        }

        /// <summary>
        /// Drops the index by swapping in an empty FastSearch and clears each row's Key. dataRows
        /// must already exist, or ForEach is called on null.
        /// </summary>
        internal void ReleaseSearchResources()
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("!!! ReleaseSearchResources", null);
            this.searchIndex = new FastSearch<MergeDataRow>();
            this.dataRows.ForEach(delegate (MergeDataRow row) {
                row.Key = null;
            });
        }

        internal void ClearDataRows()
        {
            if (this.dataRows != null)
            {
                this.dataRows.Clear();
            }
        }

        internal virtual void Update(MergeTable linkTable, ProgressEvent progress, Action actionBackup = null)
        {
        }

        internal void UpdateSize(int addRows, int addColumns)
        {
            this.resultRowsCount += addRows;
            this.resultColumnsCount += addColumns;
        }

        internal void UpdateSheetInfoFromCurrentSelection()
        {
            ActionProcess instance = ActionProcess.Instance;
            this.sheetInfo.StoreSelection(instance.ExcelApp);
        }

        /// <summary>
        /// Calls action only for rows in state None, but the position passed is 1-based over all
        /// rows. With states Filtered then None, the action gets the second row and 2. A true
        /// return stops the walk.
        /// </summary>
        internal void EnumUnchecked(Func<MergeDataRow, int, bool> action)
        {
            int num = 1;
            foreach (MergeDataRow row in this.dataRows)
            {
                if ((row.State == DataRowState.None) && action(row, num))
                {
                    return;
                }
                num++;
            }
        }

        internal int GetUncheckedCount()
        {
            return this.dataRows.Count<MergeDataRow>(item => item.State == DataRowState.None);
        }

        internal virtual void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
        }

        /// <summary>
        /// Hands over each row's Next list in list order, skipping rows where it is null.
        /// </summary>
        internal void EnumDuplicates(Action<List<MergeDataRow>> getDuplicates)
        {
            this.dataRows.ForEach(delegate (MergeDataRow row) {
                if (row.Next != null)
                {
                    getDuplicates(row.Next);
                }
            });
        }

        /// <summary>
        /// Compares the selection with the sheet's used range and tests one strip beyond the
        /// selection. It looks below when the used range reaches lower, otherwise to the left when
        /// the used range starts in an earlier column, otherwise to the right. Returns true only
        /// when that strip holds data; rows above the selection are not examined.
        /// </summary>
        internal bool CheckOutsideData()
        {
            bool result = false;
            if (this.SheetInfo.Worksheet != null)
            {
                Microsoft.Office.Interop.Excel.Range usedRange = this.SheetInfo.Worksheet.UsedRange;
                if (usedRange != null)
                {
                    ObroVik.AddIns.Common.ExcelHelper.GetMetric(this.selection, delegate (int row1, int col1, int rowCount1, int colCount1) {
                        ObroVik.AddIns.Common.ExcelHelper.GetMetric(usedRange, delegate (int row2, int col2, int rowCount2, int colCount2) {
                            Microsoft.Office.Interop.Excel.Range range = null;
                            // Example: a selection at row 1 with 10 rows and a used range at row 1
                            // with 15 rows give a strip starting at row 11. The row argument is 16
                            // - 1 - 10 - 1 = 4, one less than the five extra rows 11 to 15.
                            if ((row2 + rowCount2) > (row1 + rowCount1))
                            {
                                range = ExcelHelperLocal.GetRange(this.SheetInfo.Worksheet, row1 + rowCount1, col1, (((row2 + rowCount2) - row1) - rowCount1) - 1, colCount1 - 1);
                            }
                            else if (col1 > col2)
                            {
                                range = ExcelHelperLocal.GetRange(this.SheetInfo.Worksheet, row1, col2, rowCount1 - 1, (col1 - col2) - 1);
                            }
                            else if ((col2 + colCount2) > (col1 + colCount1))
                            {
                                range = ExcelHelperLocal.GetRange(this.SheetInfo.Worksheet, row1, col1 + colCount1, rowCount1 - 1, (((col2 + colCount2) - col1) - colCount1) - 1);
                            }
                            if (range != null)
                            {
                                result = !ExcelHelperLocal.IsEmptyRange(range);
                                Marshal.ReleaseComObject(range);
                            }
                        });
                    });
                    Marshal.ReleaseComObject(usedRange);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false without testing when the selection is protected. Otherwise it asks
        /// LaunchConditions to check the selection for non-contiguous areas and returns true when
        /// the result is anything but crOK. A thrown exception yields false.
        /// </summary>
        internal bool CheckHiddenRows()
        {
            bool flag = false;
            if (!ObroVik.AddIns.XL.adxRangeUtils.IsProtected(this.Selection))
            {
                try
                {
                    flag = ObroVik.AddIns.XL.LaunchConditions.Check(AddinManager.Instance.Icon, AddinManager.Instance.WizardCaption, new ObroVik.AddIns.XL.LaunchConditions.lcKind[] { ObroVik.AddIns.XL.LaunchConditions.lcKind.lcNonContiguousAreas }, this.Selection, ObroVik.AddIns.XL.LaunchConditions.MessageType.mtDefault) != ObroVik.AddIns.XL.LaunchConditions.CheckResult.crOK;
                }
                catch
                {
                    return false;
                }
            }
            return flag;
        }

        internal void UpdateHeaderParams(RangeWrapper selectedRange)
        {
            this.headerRowsCount = selectedRange.HeaderRowsCount;
        }

        internal void UpdateHeaderParams(SelectRangeControllerItem controllerItem)
        {
            this.headerRowsCount = controllerItem.SelectedRange.HeaderRowsCount;
        }

        /// <summary>
        /// Clearing columns makes the Columns getter rebuild them on the next access. The old
        /// filter is disposed first. A new filter, the stored sheet selection and the local address
        /// are set only when a selection is present.
        /// </summary>
        private void doSelectionChanged()
        {
            this.tableChanged = true;
            this.headerAbove = false;
            this.columns = null;
            if (this.autoFilter != null)
            {
                this.autoFilter.Dispose();
            }
            if (this.selection != null)
            {
                this.UpdateSheetInfoFromCurrentSelection();
                this.addressLocal = ObroVik.AddIns.Common.ExcelHelper.GetAddressLocal(ActionProcess.Instance.ExcelApp, this.selection, false);
                this.autoFilter = new ActiveFilters(this);
            }
        }

        protected virtual void CreateIndex()
        {
        }

        /// <summary>
        /// Builds a row's match key by walking the expression pairs: the master table uses the
        /// first ID of each pair, a lookup table the second. IDs are 1-based column positions, and
        /// any outside 1 to the column count is skipped. Each trimmed value is followed by a ♦, so
        /// the values A and empty give A♦♦ and column boundaries stay apart. If every value was
        /// empty, the key is the empty string.
        /// </summary>
        protected virtual string GetKey(MergeExpression exp, int index)
        {
            bool isEmpty = true;
            string key = string.Empty;
            exp.Exec((masterID, lookupID) => {
                int num = this.isMaster ? masterID : lookupID;
                if ((num > 0) && (num <= this.columns.Count))
                {
                    // Values is read at [index, 1]: row index of the column's single data column.
                    string str = this.trimWhiteSpace(this.columns[num - 1].Values[index, 1]);
                    key = (key + str) + "♦";
                    if (!string.IsNullOrEmpty(str))
                    {
                        isEmpty = false;
                    }
                }
                return false;
            });
            if (!isEmpty)
            {
                if (!this.caseSensitiveMatch)
                {
                    key = key.ToLower();
                }
                return key;
            }
            return string.Empty;
        }

        /// <summary>
        /// Turns a cell value into text and trims spaces, tabs, vertical tabs, newlines and
        /// apostrophes from both ends. Null gives the empty string.
        /// </summary>
        private string trimWhiteSpace(object text)
        {
            if (text != null)
            {
                return text.ToString().Trim(new char[] { ' ', '\t', '\v', '\n', '\v', '\'' });
            }
            return string.Empty;
        }

        /// <summary>
        /// Does nothing without HeaderData. A full fill creates one MergeDataColumn per HeaderData
        /// entry from its address, marked hidden when the entry is not visible. With
        /// onlyRefreshText the existing objects are kept and only names and first-cell content are
        /// copied by position, so HeaderData needs at least as many entries as there are columns.
        /// </summary>
        internal void FillColumns(bool onlyRefreshText)
        {
            if (this.HeaderData != null)
            {
                if (this.columns == null)
                {
                    this.columns = new List<MergeDataColumn>();
                }
                if (!onlyRefreshText)
                {
                    Microsoft.Office.Interop.Excel.XlReferenceStyle referenceStyle = ActionProcess.Instance.ExcelApp.ReferenceStyle;
                    this.columns.Clear();
                    foreach (ColumnData data in this.HeaderData)
                    {
                        Microsoft.Office.Interop.Excel.Range rangeByAddress = RangeWrapper.GetRangeByAddress(data.FullAddress);
                        MergeDataColumn item = new MergeDataColumn(this, rangeByAddress, data.Index, referenceStyle, !data.Visible);
                        item.EditName = data.OriginalName;
                        this.columns.Add(item);
                    }
                }
                for (int i = 0; i < this.columns.Count; i++)
                {
                    MergeDataColumn column = this.columns[i];
                    ColumnData data2 = this.HeaderData[i];
                    column.Name = data2.Name;
                    column.EditName = data2.OriginalName;
                    column.Content = data2.FirstCellContent;
                }
                this.origColumnsCount = this.columns.Count;
            }
        }

        internal FastSearch<MergeDataRow> SearchIndex
        {
            get
            {
                return this.searchIndex;
            }
        }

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
                return (this.headerRowsCount > 0);
            }
        }

        internal bool HasListObject
        {
            get
            {
                return (this.listObject != null);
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

        internal Microsoft.Office.Interop.Excel.Range HeaderRange
        {
            get
            {
                return this.headerRange;
            }
            set
            {
                // The old header range is released only when a different object is assigned;
                // assigning the same one keeps it.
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

        /// <summary>
        /// Order matters: the header row count and HeaderData are set before FillColumns rebuilds
        /// the columns from them. Match items are refreshed only once the new columns exist.
        /// </summary>
        public void updateHeaderParams(RangeWrapper selectedRange, SelectRangeOptions selectOptions)
        {
            this.UpdateHeaderParams(selectedRange);
            Options.Instance.MasterTableHasHeader = selectedRange.HasHeader;
            this.HeaderData = selectedRange.GetColumnsData(true, selectOptions);
            this.FillColumns(false);
            ActionProcess.Instance.MergeSettings.UpdateMatchItems();
        }

        /// <summary>
        /// Reopens and activates the stored worksheet, then expands its saved range and assigns it
        /// to Selection, which resets columns and filters. Header data and columns are rebuilt
        /// next, and then a new ActiveFilters is made. When no range was stored, only the opening
        /// and activation happen.
        /// </summary>
        public void OpenWorksheet()
        {
            this.SheetInfo.OpenWorksheet();
            this.SheetInfo.ActivateWorksheet();
            if (this.SheetInfo.SelectedRange != null)
            {
                this.SheetInfo.SelectedRange.Expand(this.SelectOptions);
                Microsoft.Office.Interop.Excel.Range range = this.SheetInfo.SelectedRange.GetRange(this.SelectOptions);
                this.Selection = range;
                this.updateHeaderParams(this.SheetInfo.SelectedRange, this.SelectOptions);
                this.autoFilter = new ActiveFilters(this);
            }
        }

        internal Microsoft.Office.Interop.Excel.Range Selection
        {
            get
            {
                return this.selection;
            }
            set
            {
                // Assigning the same range does nothing. Otherwise the old range is released, the
                // ListObject is taken from the new range when it is not null, and the dependent
                // state is reset. Assigning null leaves ListObject as it was.
                if (this.selection != value)
                {
                    if (this.selection != null)
                    {
                        Marshal.ReleaseComObject(this.selection);
                    }
                    this.selection = value;
                    if (this.selection != null)
                    {
                        this.ListObject = this.selection.ListObject;
                    }
                    this.doSelectionChanged();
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
                if (this.listObject != value)
                {
                    if (this.listObject != null)
                    {
                        Marshal.ReleaseComObject(this.listObject);
                    }
                    this.listObject = value;
                }
            }
        }

        /// <summary>
        /// Read-and-clear: the first read after a selection change returns true, and later reads
        /// return false.
        /// </summary>
        internal bool TableChanged
        {
            get
            {
                bool tableChanged = this.tableChanged;
                this.tableChanged = false;
                return tableChanged;
            }
        }

        /// <summary>
        /// Builds the columns lazily. The list stays null if HeaderData is null.
        /// </summary>
        internal List<MergeDataColumn> Columns
        {
            get
            {
                if (this.columns == null)
                {
                    this.FillColumns(false);
                }
                return this.columns;
            }
        }

        internal bool IsMaster
        {
            get
            {
                return this.isMaster;
            }
        }

        /// <summary>
        /// Created once, on first use: one area only, auto expand and auto select, crop after
        /// selecting, header detection off, selection-change events on.
        /// </summary>
        internal SelectRangeOptions SelectOptions
        {
            get
            {
                if (this.selectOptions == null)
                {
                    SelectRangeOptions options = new SelectRangeOptions();
                    options.AllowMultiareas = false;
                    options.AutoDetectHeader = false;
                    options.AutoExpand = true;
                    options.AutoSelect = true;
                    options.CropAfterSelect = true;
                    options.CropOnlyEntireRowOrColumn = false;
                    options.CropUsedDataRange = false;
                    options.ExpandIntoSheetUsedRange = false;
                    options.NullNotIntersectedUsedRange = false;
                    options.OneCell = false;
                    options.OneColumn = false;
                    options.OnlyCurrentSheet = false;
                    options.OnlyCurrentWorkbook = false;
                    options.RangeDialogText = null;
                    options.RangeDialogTitle = null;
                    options.SelectionChangeEventEnabled = true;
                    this.selectOptions = options;
                }
                return this.selectOptions;
            }
        }
    }
}
