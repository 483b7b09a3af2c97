/*
 * Holds one selected Excel range that takes part in a merge, along with the COM references tied to
 * it (selection, list object, header range) and the sheet it sits on. Setting Selection resets the
 * derived state and notifies ActionProcess. Columns are then built lazily from HeaderData. GetData
 * loads the column values, creates one MergeDataRow per sheet row, marks the rows the autofilter
 * hides, releases the column values and calls CreateIndex. EnumColumn, CreateIndex, PrepareData,
 * Join and Update do nothing in this class, so with this class alone GetData initialises no
 * columns and builds no index.
 */
using Ixnenex.Common.Utilities;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLMergeTables.Localization;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using strings = ObroVik.AddIns.XLMergeTables.Localization.strings;

namespace ObroVik.AddIns.XLMergeTables
{
    /// <summary>
    /// The instance owns the Range and ListObject references it stores and releases the old one
    /// whenever a different one is assigned.
    /// </summary>
    [ComVisible(false)]
    class MergeTable
    {
        /// <summary>
        /// Starts true, so the first read of TableChanged reports a change.
        /// </summary>
        private bool tableChanged = true;
        private Range selection = null;
        private Range headerRange = null;
        private SheetInfo sheetInfo = null;
        /// <summary>
        /// Refreshed from Options in GetData before any key is built; when false, GetKey lowercases
        /// the keys.
        /// </summary>
        private bool caseSensitiveMatch = true;
        /// <summary>
        /// Taken from the first enumerated column that reports a positive RowsCount, and never
        /// reset in this class.
        /// </summary>
        private int rowsCount = 0;
        private string addressLocal = string.Empty;
        protected ListObject listObject = null;
        
        protected List<MergeDataRow> dataRows = null;
        protected List<MergeDataColumn> columns = null;
        protected FastSearch<MergeDataRow> searchIndex = null;
        protected int firstColumnId = 0;
        /// <summary>
        /// Set to the selection size in GetData and grown afterwards through UpdateSize.
        /// </summary>
        protected int resultRowsCount = 0;
        protected int resultColumnsCount = 0;
        protected int origColumnsCount = 0;

        /// <summary>
        /// Set by UpdateHeaderParams and passed to the autofilter so that header rows are treated
        /// correctly when rows are filtered.
        /// </summary>
        internal int headerRowsCount = 0;
        protected bool isMaster = false;

        protected int unmatchRowsCount = 0;
        protected ActiveFilters autoFilter = null;

        /// <summary>
        /// Source for FillColumns; entry i describes columns[i], so both lists must keep the same
        /// order.
        /// </summary>
        internal List<ColumnData> HeaderData = null;
        protected bool headerAbove = false;
        internal bool DataChanged = false;

        internal FastSearch<MergeDataRow> SearchIndex => searchIndex;

        internal string AddressLocal => addressLocal;

        internal bool HasHeader => headerRowsCount > 0;

        internal bool HasListObject => listObject != null;

        internal int HeaderRowsCount => headerRowsCount;

        internal int RowsCount => rowsCount;

        internal int FirstColumnID => firstColumnId;

        internal virtual string Prefix => string.Empty;

        internal int UnmathRowsCount => unmatchRowsCount;
        
        internal SheetInfo SheetInfo => sheetInfo;

        internal Range HeaderRange
        {
            get { return headerRange; }
            // Assigning null releases the current range and clears the field.
            set
            {
                if (headerRange != value)
                {
                    if (headerRange != null) Marshal.ReleaseComObject(headerRange);
                    headerRange = value;
                }
            }
        }

        internal Range Selection
        {
            get { return selection; }
            // When the new value is null, ListObject keeps its previous value, but
            // doSelectionChanged still runs and resets the columns and filter.
            set
            {
                if (selection != value)
                {
                    if (selection != null) Marshal.ReleaseComObject(selection);
                    selection = value;

                    if (selection != null)
                        ListObject = selection.ListObject;    

                    doSelectionChanged();
                }
            }
        }

        internal ListObject ListObject
        {
            get { return listObject; }
            private set
            {
                if (listObject != value)
                {
                    if (listObject != null) Marshal.ReleaseComObject(listObject);
                    listObject = value;
                }
            }
        }

        internal bool TableChanged
        {
            // Reading this property clears the flag, so only the first read after a selection
            // change returns true.
            get
            {
                var result = tableChanged;
                tableChanged = false;
                return result;
            }
        }

        internal List<MergeDataColumn> Columns
        {
            // FillColumns returns early when HeaderData is null, so this getter can still return
            // null.
            get
            {
                if (columns == null) FillColumns(false);
                return columns;
            }
        }

        internal bool IsMaster => isMaster;

        internal MergeTable(SheetInfo sheet)
        {
            sheetInfo = sheet;
            isMaster = false;
        }

        /// <summary>
        /// HeaderRange and ListObject are released first, then each column is disposed, then the
        /// selection is cleared.
        /// </summary>
        internal virtual void Dispose()
        {
            HeaderRange = null;
            ListObject = null;
            if (columns != null)
            {
                foreach (var column in columns)
                    column.Dispose();
            }
            // Clearing the selection last also resets columns to null, after they were disposed
            // above.
            Selection = null;
            if (dataRows != null)
            {
                dataRows.Clear();
                dataRows = null;
            }
        }

        /// <summary>
        /// When headerAbove is set, the selection is passed through ReduceTop with 1 before it is
        /// activated; otherwise the whole selection is activated.
        /// </summary>
        internal void Activate()
        {
            if (headerAbove)
                selection.ReduceTop(1, range =>
                {
                    ExcelHelper.ActivateRange(range);
                    return true;
                });
            else
                ExcelHelper.ActivateRange(selection);
        }

        /// <summary>
        /// Reads columns directly rather than through Columns, so FillColumns must have run first.
        /// Progress has one step per column initialised plus two more: one for row creation and one
        /// for the index.
        /// </summary>
        internal void GetData(ProgressEvent progress)
        {
            progress.UpdateCount = 1;

            // Only the row and column counts of the selection are kept; its position is ignored.
            selection.GetMetric((r, c, rc, cc) =>
            {
                resultRowsCount = rc;
                resultColumnsCount = cc;
            });

			adxUtils.WriteLine($"!!! {ToString()}.GetData");

            if (columns.Count > 0)
            {
                var matchexp = ActionProcess.Instance.MatchColumnExpression;
                progress.UpdateCount = matchexp.Count() + 2;

                InitColumns(matchexp, column =>
                {
                    if (rowsCount <= 0) rowsCount = column.RowsCount;
                    progress.UpdateValue();
                });

                caseSensitiveMatch = Options.Instance.CaseSensitiveMatch;

                adxUtils.WriteLine("!!! Before create rows");

                dataRows = new List<MergeDataRow>(rowsCount);
                for (int row = 1; row <= rowsCount; row++)
                {
                    // The key is handed over as a delegate instead of being computed here.
                    var dataRow = new MergeDataRow(row, () => GetKey(matchexp, row));
                    // Rows rejected by the autofilter are marked Filtered, so EnumUnchecked and
                    // GetUncheckedCount skip them.
                    if (!autoFilter.EnableRow(dataRow.ID, headerRowsCount)) dataRow.State = DataRowState.Filtered;
                    dataRows.Add(dataRow);
                }

                progress.UpdateValue();
                // Column values are released only after every row has been created, and memory is
                // reclaimed before the index is built.
                EnumColumn(matchexp, column => column.ReleaseData());

                Utils.ReleaseMemory();
                CreateIndex();

                progress.UpdateValue();

				adxUtils.WriteLine("!!! After create rows");
			}
			else progress.UpdateValue();
        }

        /// <summary>
        /// Loads each column's data and then calls the optional callback for that column. Only the
        /// columns that EnumColumn yields for the expression are touched.
        /// </summary>
        internal void InitColumns(MergeExpression exp, Action<MergeDataColumn> columnAction)
        {
			adxUtils.WriteLine($"!!! {ToString()}.InitColumns");

            EnumColumn(exp, column =>
            {
                column.InitData(false);               
                if (columnAction != null) columnAction(column);
            });
        }

        internal virtual void InitSelection() {}

        internal virtual void ToggleFilter(bool expand = false) {}

        internal void ReleaseColumns()
        {
            columns.ForEach(column => { column.ReleaseData(); });
        }

        internal virtual bool PrepareData(ProgressEvent progress) { return true; }

        internal virtual void Join(MergeTable table, ProgressEvent progress) {}

        /// <summary>
        /// Drops the index and every row key. Requires dataRows to exist, which means GetData must
        /// have created the rows.
        /// </summary>
        internal void ReleaseSearchResources()
        {
            adxUtils.WriteLine("!!! ReleaseSearchResources");

            searchIndex = null;
            dataRows.ForEach(row => row.Key = null);
        }

        internal virtual void Update(MergeTable linkTable, ProgressEvent progress, Action actionBackup = null) {}

        internal void UpdateSize(int addRows, int addColumns)
        {
            resultRowsCount += addRows;
            resultColumnsCount += addColumns;
        }

        /// <summary>
        /// Looks up the SheetInfo for the selection's worksheet and replaces the stored one if it
        /// differs. The worksheet COM object is released, and the selection is then recorded on the
        /// sheet.
        /// </summary>
        internal void UpdateSheetInfo()
        {
            var action = ActionProcess.Instance;
            var worksheet = selection.Worksheet;
            
            if (worksheet != null)
            {
                var sheet = action.GetSheetInfo(worksheet);
                if (sheet != null && sheet != sheetInfo) sheetInfo = sheet;
                Marshal.ReleaseComObject(worksheet);
            }
            
            sheetInfo.StoreSelection(action.ExcelApp);
        }

        /// <summary>
        /// The index counts every row, skipped or not, so it is the 1-based position in dataRows.
        /// For example, with states None, Filtered, None, the action receives indices 1 and 3.
        /// Returning true stops the loop.
        /// </summary>
        internal void EnumUnchecked(Func<MergeDataRow, int, bool> action)
        {
            int index = 1;
            foreach (var item in dataRows)
            {
                if (item.State == DataRowState.None && action(item, index))
                    break;
                index++;
            }
        }

        internal int GetUncheckedCount() => dataRows.Count(item => item.State == DataRowState.None);

        internal virtual void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action) {}

        internal void EnumDuplicates(Action<List<MergeDataRow>> getDuplicates)
        {
            // Only rows whose Next list is set are reported, and each such list is passed as a
            // whole.
            dataRows.ForEach(row =>
            {
                if (row.Next != null) getDuplicates(row.Next);
            });
        }

        /// <summary>
        /// Compares the selection with the sheet's used range. At most one strip is checked: the
        /// one below the selection, otherwise the one to its left, otherwise the one to its right.
        /// </summary>
        internal bool CheckOutsideData()
        {
            bool outsideFound = false;

            if (SheetInfo.WorkSheet != null)
            {
                var sheetUsedRange = SheetInfo.WorkSheet.UsedRange;

                if (sheetUsedRange != null)
                {
                    selection.GetMetric((row1, col1, rowCount1, colCount1) =>
                    {
                        sheetUsedRange.GetMetric((row2, col2, rowCount2, colCount2) =>
                        {
                            Range outsideRange = null;

                            // Example: a selection starting at row 5 with 10 rows and a used range
                            // starting at row 1 with 20 rows gives 21 > 15. The strip then starts
                            // at row 15 with 21 − 15 − 1 = 5 passed as its extent, one less than
                            // the 6 rows from 15 to 20.
                            if (row2 + rowCount2 > row1 + rowCount1)
                                outsideRange = SheetInfo.WorkSheet.GetRange(row1 + rowCount1, col1, row2 + rowCount2 - (row1 + rowCount1) - 1, colCount1 - 1);
                            else if (col1 > col2)
                                outsideRange = SheetInfo.WorkSheet.GetRange(row1, col2, rowCount1 - 1, col1 - col2 - 1);
                            else if (col2 + colCount2 > col1 + colCount1)
                                outsideRange = SheetInfo.WorkSheet.GetRange(row1, col1 + colCount1, rowCount1 - 1, col2 + colCount2 - (col1 + colCount1) - 1);

                            if (outsideRange != null)
                            {
                                outsideFound = !outsideRange.IsEmptyRange();
                                Marshal.ReleaseComObject(outsideRange);
                            }
                        });
                    });

                    Marshal.ReleaseComObject(sheetUsedRange);
                }
            }

            return outsideFound;
        }

        internal bool CheckHiddenRows()
        {
            bool result = false;

            // A protected selection skips the check and reports false. Otherwise the result is
            // true whenever the hidden-rows launch condition does not return lcOK.
            if (!Selection.IsProtected())
            {
                result = !(LaunchConditions.Check(AddinImages.merge_tables_all_16_64, 
                    strings.ProductNameShort, 
                new[] { LaunchConditions.lcKind.lcHiddenRows }, Selection) == LaunchConditions.CheckResult.lcOK);
            }

            return result;
        }

        internal void UpdateHeaderParams(SelectRangeControllerItem controllerItem)
        {
            headerRowsCount = controllerItem.SelectedRange.HeaderRowsCount;
        }

        private void doSelectionChanged()
        {
            // Every selection change clears the columns and disposes the old filter. A new filter
            // is created only when a selection exists.
            tableChanged = true;
            headerAbove = false;          
            columns = null;

            if (autoFilter != null) autoFilter.Dispose();

            if (selection != null)
            {
                UpdateSheetInfo();
                addressLocal = ExcelHelper.GetAddressLocal(ActionProcess.Instance.ExcelApp, selection, false);
                ActionProcess.Instance.DoSelectionChanged(this);

                autoFilter = new ActiveFilters(this);
            }
        }

        protected virtual void CreateIndex() {}

        /// <summary>
        /// Joins the trimmed text of each matched column with a ♦ after each value, using the
        /// master or the lookup column id depending on isMaster; ids outside 1..columns.Count are
        /// ignored. Example: values "Ann " and "" give "Ann♦♦", or "ann♦♦" when matching is
        /// case-insensitive. If every value is empty, the result is the empty string.
        /// </summary>
        protected virtual string GetKey(MergeExpression exp, int index)
        {
            bool isEmpty = true;
            string key = string.Empty;
            exp.Exec((masterID, lookupID) =>
            {
                int id = isMaster ? masterID : lookupID;
                if (id > 0 && id <= columns.Count)
                {
                    string text = trimWhiteSpace(columns[id - 1].Values[index, 1]);
                    key += text + "♦";
                    if (!string.IsNullOrEmpty(text)) 
                        isEmpty = false;
                }
                return false;
            });
            if (!isEmpty)
            {
                if (!caseSensitiveMatch) key = key.ToLower();
                return key;
            }
            return string.Empty;
        }

        private string trimWhiteSpace(object text)
        {
            // Trims spaces, tabs, vertical tabs, newlines and apostrophes from both ends only. A
            // null value gives an empty string.
            return text != null ? text.ToString().Trim(new[] { ' ', '\t', '\v', '\n', '\x000B', '\'' }) : string.Empty;
        }

        internal void FillColumns(bool onlyRefreshText)
        {
            // With onlyRefreshText set, the existing column objects are kept and only their names
            // and first-cell content are rewritten. That assumes HeaderData still has at least as
            // many items as there are columns.
            if (HeaderData == null) return;

            if (columns == null)
                columns = new List<MergeDataColumn>();
            
            if (!onlyRefreshText)
            {
                var referenceStyle = ActionProcess.Instance.ExcelApp.ReferenceStyle;
                columns.Clear();
                foreach (var headerItem in HeaderData)
                {
                    var range = RangeWrapper.GetRangeByAddress(headerItem.FullAddress);
                    var column = new MergeDataColumn(this, range, headerItem.Index, referenceStyle, !headerItem.Visible) { EditName = headerItem.OriginalName };
                    columns.Add(column);
                }
            }

            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                var headerItem = HeaderData[i];

                column.Name = headerItem.Name;
                column.EditName = headerItem.OriginalName;
                column.Content = headerItem.FirstCellContent;
            }
            // Records the column count as it stands after filling.
            origColumnsCount = columns.Count;
        }
    }
}
