/*
 * Drives the master side of a merge in a fixed order. PrepareData appends the new and status
 * columns and inserts them into the sheet. Join pairs each unfiltered master row with lookup rows
 * through the lookup table's search index. Update then copies lookup values into matched rows,
 * fills the nested and duplicate tables, writes the status column, inserts the extra rows, resizes
 * the list object and copies number formats. Update relies on Join having set each row's JoinID
 * and State. It also relies on addNewColumns having appended new columns after origColumnsCount in
 * the same order as the add expression.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.MultiMergeTables.Localization;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables
{
    [ComVisible(false)]
    internal class MasterMergeTable : MergeTable
    {
        internal override string Prefix
        {
            get { return "M"; }
        }

        #region Master-Table data
        /// <summary>
        /// Set only by addNewColumns when the status-column option is on, and always the last
        /// appended column. Join and Update write per-row status texts into column 1 of its value
        /// array.
        /// </summary>
        private MergeDataColumn statusColumn;

        #endregion

        #region Nested rows
        /// <summary>
        /// Created in Update when new rows are to be added at the end; its size comes from the
        /// master's UnmathRowsCount.
        /// </summary>
        private MergeNestedTable nestedTable;

        #endregion

        #region Duplicates
        /// <summary>
        /// Created in Update when duplicate rows are to be added; holds the extra lookup matches
        /// that Join chained to master rows with AddNext.
        /// </summary>
        private MergeDuplicateTable duplicateTable;
        #endregion

        internal MasterMergeTable(SheetInfo sheet) : base(sheet)
        {
            isMaster = true;
        }

        /// <summary>
        /// Child tables are disposed and set to null before the base table is disposed, so a second
        /// call does not dispose them again.
        /// </summary>
        internal override void Dispose()
        {
            if (nestedTable != null)
                nestedTable.Dispose();
            nestedTable = null;

            if (duplicateTable != null)
                duplicateTable.Dispose();
            duplicateTable = null;

            base.Dispose();
        }

        /// <summary>
        /// Returns false when the sheet column insert reports an error, and throws when the new
        /// columns would exceed the sheet's column limit.
        /// </summary>
        internal override bool PrepareData(ProgressEvent pe)
        {
            return addNewColumns();
        }

        internal override void CalculateTotalRows()
        {
            // при наличии фильтра загружаеммые данные совпадают с видимыми
            // без режима фильтра считаем все равно, только данные
            if (autoFilter != null && autoFilter.VisibleRows > 0)
            {
                // Example: with 51 visible rows and one header row, 50 rows are added to the
                // statistic.
                ActionProcess.Instance.Statistic.TotalRows += autoFilter.VisibleRows - HeaderRowsCount;
            }
            else
            {
                ActionProcess.Instance.Statistic.TotalRows += dataRows.Count;
            }
        }

        /// <summary>
        /// Expanding re-initialises the filter before calling Expand; the collapse path calls only
        /// Collapse.
        /// </summary>
        internal override void ToggleFilter(bool expand = false)
        {
            if (autoFilter != null)
            {
                adxUtils.WriteLine(String.Format("!!! Before {0}.ToggleFilter: {1}", ToString(), expand.ToString()));
                if (expand)
                {
                    autoFilter.InitFilter();
                    autoFilter.Expand();
                }
                else
                {
                    autoFilter.Collapse();
                }
                adxUtils.WriteLine(String.Format("!!! After  {0}.ToggleFilter: {1}", ToString(), expand.ToString()));
            }
        }

        internal override void Join(MergeTable linkTable, ProgressEvent pe)
        {
            adxUtils.WriteLine("!!! Start Join");
            // Progress advances once per block of about a thousand rows, so 5000 rows give
            // UpdateCount 5. The extra call after the loop covers the remainder.
            pe.UpdateCount = dataRows.Count / 1000;
            var count = 1;
            foreach (var masterRow in dataRows)
            {
                if (pe.Cancel)
                    break;

                if (masterRow.State == DataRowState.Filtered)
                    continue;

                // With the duplicate option, only lookup rows not already in the Joined state are
                // considered. The first such match becomes the master's JoinID and is marked
                // Joined; further matches are chained as Duplicated with JoinID pointing back.
                // Example, if FindEquals yields A then B for master rows M1 and M2: M1 joins A and
                // chains B; M2 skips A and joins B, since B is Duplicated rather than Joined.
                var addDuplicates = Options.Instance.AddDuplicateRows;
                var found = false;
                var next = false;
                linkTable.SearchIndex.FindEquals(masterRow.Key, lookupRow =>
                {
                    if (addDuplicates)
                    {
                        if (lookupRow.State != DataRowState.Joined)
                        {
                            found = true;
                            if (!next)
                            {
                                ActionProcess.Instance.Statistic.MatchingRows++;
                                masterRow.JoinID = lookupRow.ID;
                                lookupRow.State = DataRowState.Joined;
                            }
                            else
                            {
                                masterRow.AddNext(lookupRow);
                                lookupRow.JoinID = masterRow.ID;
                                lookupRow.State = DataRowState.Duplicated;
                            }
                            next = true;
                        }
                    }
                    else
                    {
                        // Without the option, every match is marked Joined but only the first
                        // becomes the JoinID. Joined rows stay matchable, so one lookup row can
                        // serve many master rows.
                        found = true;
                        if (!next)
                        {
                            ActionProcess.Instance.Statistic.MatchingRows++;
                            masterRow.JoinID = lookupRow.ID;
                        }
                        lookupRow.State = DataRowState.Joined;
                        next = true;
                    }
                    return false;
                });
                // The matching or non-matching status is written only into empty status cells, so
                // a value already present is kept.
                if (statusColumn != null && statusColumn.Values[masterRow.ID, 1] == null)
                {
                    statusColumn.Values[masterRow.ID, 1] = found ? ui.IsMatching : ui.IsNonMathing;
                }
                if (count++ > 1000)
                {
                    count = 1;
                    pe.UpdateValue();
                }
            }
            pe.UpdateValue();  // 100 %
            if (pe.Cancel)
                return;
            // Taken only after the loop has run over every master row; a cancel returns before
            // this point.
            unmatchRowsCount = linkTable.GetUncheckedCount();
            adxUtils.WriteLine("!!! End Join");
        }

        internal override void Update(MergeTable linkTable, ProgressEvent pe, Action actionBackup = null)
        {
            adxUtils.WriteLine("!!! Start UpdateRows");

            var matchExpressions = ActionProcess.Instance.MatchColumnExpression;
            var updateExpression = ActionProcess.Instance.UpdateColumnExpression;
            var addExpression = ActionProcess.Instance.AddColumnExpression;
            var availableRows = SheetInfo.AvailableRows;
            var numberOfOperations = 0;

            // определяем какое кол-во строк мы можем сделать
            if (Options.Instance.AddDuplicateRows)
            {
                // Both helper tables are built before the limit check so that their row counts can
                // be subtracted from the free rows.
                duplicateTable = new MergeDuplicateTable(this);
                availableRows -= duplicateTable.RowsCount;
            }
            if (Options.Instance.AddNewRowsToTheEnd)
            {
                nestedTable = new MergeNestedTable(this);
                availableRows -= nestedTable.RowsCount;
            }
            // Example: with 100 free sheet rows, 30 duplicate rows and 80 nested rows,
            // availableRows is -10 and the update stops with the row-limit message.
            if (availableRows < 0)
            {
                throw new Exception(messages.msgNumberOfRowsExceedsLimit);
            }

            if (nestedTable != null || duplicateTable != null)
            {
                numberOfOperations += matchExpressions.Count();
            }

            if (addExpression != null && origColumnsCount < columns.Count)
            {
                // проверяем операции выполненные с новыми столбцами
                numberOfOperations += addExpression.Count();
            }

            if (updateExpression != null)
            {
                numberOfOperations += updateExpression.Count();
            }

            // One progress step per expression pair processed, plus two for the nested-row and
            // duplicate insert steps. For example, 3 match, 2 add and 4 update pairs with a helper
            // table give 3 + 2 + 4 + 2 = 11.
            pe.UpdateCount = numberOfOperations + 2;

            if (nestedTable != null || duplicateTable != null)
            {
                // Match columns are copied into the helper tables so that the inserted rows also
                // get their key values. The lookup column's data is loaded only for this copy and
                // released right after it.
                matchExpressions.Exec((masterID, lookupID) =>
                {
                    var lookupColumns = linkTable.Columns;
                    var linkColumn = lookupID > 0 && lookupID <= lookupColumns.Count ? lookupColumns[lookupID - 1] : null;
                    if (linkColumn != null)
                    {
                        linkColumn.InitData(false);
                        if (nestedTable != null)
                        {
                            nestedTable.UpdateColumn(linkTable, masterID, linkColumn, true);
                        }
                        if (duplicateTable != null)
                        {
                            duplicateTable.UpdateColumn(linkTable, masterID, linkColumn);
                        }
                        pe.UpdateValue();
                        linkColumn.ReleaseData();
                    }
                    return pe.Cancel;
                });
            }
            if (pe.Cancel) return;

            if (updateExpression != null)
            {
                // обновляем
                updateExpression.Exec((masterID, lookupID) =>
                {
                    // updateColumn calls this callback while the lookup column's values are still
                    // loaded, so the helper tables read them before release. Progress advances
                    // here only when both columns exist.
                    updateColumn(linkTable, masterID, lookupID, false, (linkColumn) =>
                    {
                        if (nestedTable != null)
                        {
                            nestedTable.UpdateColumn(linkTable, masterID, linkColumn, true);
                        }
                        if (duplicateTable != null)
                        {
                            duplicateTable.UpdateColumn(linkTable, masterID, linkColumn);
                        }
                        pe.UpdateValue();
                    });
                    return pe.Cancel;
                });
                if (pe.Cancel) return;
            }

            if (addExpression != null && origColumnsCount < columns.Count)
            {
                // New columns sit after the original ones in the order addNewColumns appended
                // them, so colID walks from origColumnsCount + 1 in step with the add pairs. With
                // 5 original columns, the first add pair writes column 6.
                int colID = origColumnsCount + 1;
                // вставляем новые колонки
                addExpression.Exec((masterID, lookupID) =>
                {
                    updateColumn(linkTable, colID, lookupID, true, (linkColumn) =>
                    {
                        if (nestedTable != null)
                        {
                            nestedTable.UpdateColumn(linkTable, colID, linkColumn, true);
                        }
                        if (duplicateTable != null)
                        {
                            duplicateTable.UpdateColumn(linkTable, colID, linkColumn);
                        }
                    });
                    colID++;
                    pe.UpdateValue();
                    return pe.Cancel;
                });
            }
            if (pe.Cancel) return;

            // UpdatedColumns counts update pairs, not changed cells, and is recorded only when
            // data changed.
            if (updateExpression != null && DataChanged)
            {
                ActionProcess.Instance.Statistic.UpdatedColumns = updateExpression.Count();
            }

            // The backup action runs after column values are written and before the status column,
            // nested rows and duplicates are put into the sheet.
            if (actionBackup != null && DataChanged)
            {
                actionBackup();
            }

            if (statusColumn != null)
            {
                // устанавливаем статус обновления
                foreach (var item in dataRows)
                {
                    // updateColumn sets Updated only for columns that existed before the merge and
                    // only where SetValue reported a change.
                    if (item.State == DataRowState.Updated)
                    {
                        statusColumn.SetValue(item.ID, 1, ui.IsUpdated);
                    }
                }
                // SetData's callback receives the column range: the caption goes into the cell at
                // HeaderRowsCount and the whole column is centered.
                statusColumn.SetData(false, null, range =>
                {
                    if (HasHeader)
                    {
                        // вписываем заголовок
                        ExcelHelperLocal.GetCell(range, HeaderRowsCount, cell =>
                        {
                            cell.Value = ui.MTWStatusColumn;
                        });
                    }
                    range.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                });
            }
            pe.UpdateText(ui.prAddNewRows);
            if (nestedTable != null)
            {
                // вставляем вложеные строки
                nestedTable.SetData();
            }
            pe.UpdateValue();
            // Nested rows are inserted before duplicates, and each step ends with one of the two
            // extra progress steps. An error reported by either insert stops the method before the
            // list object and formats are touched.
            if (pe.Cancel || ActionProcess.Instance.IsError())
                return;

            pe.UpdateText(ui.prAddgDuplicates);
            if (duplicateTable != null)
            {
                duplicateTable.SetData();
            }
            pe.UpdateValue();
            if (ActionProcess.Instance.IsError())
                return;

            // обновляем размеры списка
            updateListObject();

            // Formats are copied last, after all rows are inserted, on a child progress.
            updateFormats(linkTable, pe.GetChild());
            adxUtils.WriteLine("!!! End UpdateRows");
        }

        /// <summary>
        /// For each added column, copies the lookup data range's NumberFormat onto the master
        /// column's data range, resized to resultRowsCount minus the header rows; 120 result rows
        /// with one header row format 119 cells. A pair missing on either side still advances
        /// colID, so later columns stay aligned.
        /// </summary>
        private void updateFormats(MergeTable linkTable, ProgressEvent pe)
        {
            var exp = ActionProcess.Instance.AddColumnExpression;
            if (exp != null && origColumnsCount < columns.Count)
            {
                // копируем форматы добавленных колонок
                pe.UpdateCount = exp.Count();
                pe.UpdateText(ui.prCopyFormats);

                int colID = origColumnsCount + 1;
                exp.Exec((masterID, lookupID) =>
                {
                    var masterColumn = colID <= columns.Count ? columns[colID - 1] : null;
                    var lookupColumns = linkTable.Columns;
                    var lookupColumn = lookupID > 0 && lookupID <= lookupColumns.Count ? lookupColumns[lookupID - 1] : null;
                    if (masterColumn != null && lookupColumn != null)
                    {
                        lookupColumn.GetDataRange((dataFrom) =>
                        {
                            var numberFormat = dataFrom.NumberFormat;
                            masterColumn.GetDataRange((dataTo) =>
                            {
                                var offset = HasHeader ? HeaderRowsCount : 0;
                                var dataDest = dataTo.Resize[resultRowsCount - offset, Type.Missing];
                                if (dataDest != null)
                                {
                                    dataDest.NumberFormat = numberFormat;
                                    Marshal.ReleaseComObject(dataDest);
                                }
                            }, false);
                        }, true);
                    }
                    pe.UpdateValue();
                    colID++;
                    return false;
                });
            }
        }

        /// <summary>
        /// Grows the list object to the selection resized to the final result rows and columns, so
        /// that rows and columns added by the merge fall inside it.
        /// </summary>
        private void updateListObject()
        {
            if (listObject != null)
            {
                // проверяем границы списка относительно совпадения данных
                var columns = Selection.Resize[resultRowsCount, resultColumnsCount];
                if (columns != null)
                {
                    // увеличиваем границы с учетом области поиска
                    listObject.Resize(columns);
                    Marshal.ReleaseComObject(columns);
                }
            }
        }

        #region Update worksheet

        /// <summary>
        /// Copies one lookup column into one master column for each row with JoinID &gt;= 0,
        /// reading the lookup value at the JoinID row. UpdateOnlyEmptyCells keeps non-empty master
        /// cells; UpdateIfLookupContainsData skips null or empty lookup values. With both on, a
        /// master cell "abc" is kept, and so is an empty master cell whose lookup value is "". The
        /// result is written back with the lookup column's NumberFormat.
        /// </summary>
        private void updateColumn(MergeTable lookup, int masterID, int lookupID, bool isNewColumn, Action<MergeDataColumn> nextAction)
        {
            var optionOnlyEmpty = Options.Instance.UpdateOnlyEmptyCells;
            var optionIfContainsData = Options.Instance.UpdateIfLookupContainsData;
            // prepare master
            var masterColumn = masterID <= columns.Count ? columns[masterID - 1] : null;
            // prepare lookup
            var lookupColumns = lookup.Columns;
            var lookupColumn = lookupID > 0 && lookupID <= lookupColumns.Count ? lookupColumns[lookupID - 1] : null;

            if (masterColumn != null && lookupColumn != null)
            {
                masterColumn.InitData(Options.Instance.SetColorOfUpdatedCells);
                lookupColumn.InitData(false);

                // check rows
                foreach (var masterRow in dataRows)
                {
                    if (masterRow.JoinID >= 0)
                    {
                        // values
                        var value = lookupColumn.Values[masterRow.JoinID, 1];

                        var updateValue = true;
                        // проверяем пустые ячейки
                        if (optionOnlyEmpty)
                        {
                            updateValue = masterColumn.Values[masterRow.ID, 1] == null
                                || Convert.ToString(masterColumn.Values[masterRow.ID, 1]).Length == 0;
                        }
                        // только ячейки с данными
                        if (updateValue && optionIfContainsData)
                        {
                            updateValue = (value != null && Convert.ToString(value).Length > 0);
                        }
                        // A row counts as Updated only when SetValue reports a change and the
                        // column existed before the merge, so filling new columns never marks rows
                        // as updated.
                        if (updateValue && masterColumn.SetValue(masterRow.ID, 1, value) && !isNewColumn)
                        {
                            masterRow.State = DataRowState.Updated;
                        }
                    }
                }

                if (nextAction != null)
                {
                    nextAction(lookupColumn);
                }

                masterColumn.SetData(Options.Instance.SetColorOfUpdatedCells, lookupColumn.NumberFormat);
                masterColumn.ReleaseData();
                lookupColumn.ReleaseData();
            }
            // A new column whose lookup ID has no lookup column gets null in every matched row and
            // is written with text format "@". With UpdateIfLookupContainsData on, the null fails
            // that check and no cell is changed.
            if (isNewColumn && masterColumn != null && lookupColumn == null)
            {
                masterColumn.InitData(Options.Instance.SetColorOfUpdatedCells);

                // check rows
                foreach (var masterRow in dataRows)
                {
                    if (masterRow.JoinID >= 0)
                    {
                        // значения нету, очищаем ячейки
                        object value = null;
                        var updateValue = true;
                        // проверяем пустые ячейки
                        if (optionOnlyEmpty)
                        {
                            updateValue = masterColumn.Values[masterRow.ID, 1] == null
                                || Convert.ToString(masterColumn.Values[masterRow.ID, 1]).Length == 0;
                        }
                        // только ячейки с данными
                        if (updateValue && optionIfContainsData)
                        {
                            updateValue = (value != null && Convert.ToString(value).Length > 0);
                        }
                        if (updateValue && masterColumn.SetValue(masterRow.ID, 1, value) && !isNewColumn)
                        {
                            masterRow.State = DataRowState.Updated;
                        }
                    }
                }

                masterColumn.SetData(Options.Instance.SetColorOfUpdatedCells, "@");
                masterColumn.ReleaseData();
            }
        }

        /// <summary>
        /// Uses the master half of each pair as a 1-based column number; IDs beyond the column
        /// count are skipped.
        /// </summary>
        internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
            if (exp != null)
            {
                exp.Exec((masterID, lookupID) =>
                {
                    if (masterID <= columns.Count)
                    {
                        var col = columns[masterID - 1];
                        action(col);
                    }
                    return false;
                });
            }
        }

        #endregion

        public override string ToString()
        {
            return "Master Table";
        }

        /// <summary>
        /// Grows the status column to the current row count; statusColumn is set only when
        /// addNewColumns ran with the status option on.
        /// </summary>
        public void UpdateStatusColumnRows()
        {
            if (Options.Instance.AddStatusColumn)
                statusColumn.AddRows(RowsCount);
        }

        #region Add new columns

        /// <summary>
        /// Appends one column per add pair, named by the lookup column's EditName or else its Text,
        /// then appends the status column last. It checks the sheet's column limit and inserts that
        /// many sheet columns after the selection. Each appended column, from index
        /// origColumnsCount on, is then bound to an inserted sheet column in order.
        /// </summary>
        private bool addNewColumns()
        {
            adxUtils.WriteLine("!!! Add New Columns");
            var result = true;
            var exp = ActionProcess.Instance.AddColumnExpression;
            var addCount = 0;
            if (exp != null)
            {
                exp.Exec2((master, lookup) =>
                {
                    var name = lookup.EditName == null ? lookup.Text : lookup.EditName;
                    columns.Add(new MergeDataColumn(this, RowsCount, name, lookup.ID));
                    addCount ++;
                    return false;
                });
            }
            if (Options.Instance.AddStatusColumn)
            {
                // The status column alone needs at least two free columns: with AvailableColumns
                // 1, the check 1 - 1 <= 0 throws.
                if (SheetInfo.AvailableColumns - 1 <= 0)
                {
                    throw new Exception(messages.msgNumberOfColumnsExceedsLimit);
                }
                statusColumn = new MergeDataColumn(this, RowsCount, string.Empty, 0);
                columns.Add(statusColumn);
                addCount++;
            }

            // Example: 3 free columns with 2 add pairs plus the status column give 3 - 3 = 0 and
            // pass; a fourth added column would throw.
            if (SheetInfo.AvailableColumns - addCount < 0)
            {
                throw new Exception(messages.msgNumberOfColumnsExceedsLimit);
            }

            if (addCount > 0)
            {
                DataChanged = true;
                adxUtils.WriteLine("!!! Before insert columns");
                // An insert error is shown to the user and makes PrepareData return false. The
                // statistics and table size are updated only when a range came back.
                var result1 = ExcelHelperLocal.InsertColumnsAfter(Selection, addCount, error =>
                {
                    Messages.ShowInformation(AddinManager.Instance.Icon, error.Message, AddinManager.Instance.WizardCaption, "");
                    result = false;
                });
                if (result1 != null)
                {
                    var colID = origColumnsCount;
                    // переустановили назначеные столбцы
                    ExcelHelperLocal.EnumColumns(result1, (column, id) =>
                    {
                        if (colID < columns.Count)
                        {
                            columns[colID++].SetColumn(column);
                        }
                        return false;
                    });
                    ActionProcess.Instance.Statistic.AddedColumns = addCount;
                    UpdateSize(0, addCount);
                    Marshal.ReleaseComObject(result1);
                }
                adxUtils.WriteLine("!!! After insert columns");
            }
            return result;
        }
        #endregion
    }
}
