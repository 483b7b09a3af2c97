/*
 * Drives the master side of a merge. PrepareData first inserts the added columns and the status
 * column into the sheet. Join then pairs each unfiltered master row with lookup rows of the same
 * key and records the matches. Update copies lookup values into the matched rows, builds and
 * writes the nested and duplicate row tables, then resizes the list object and copies number
 * formats. The calls share the JoinID and State values that Join sets and Update reads, plus the
 * options and statistics held by the Options and ActionProcess instances.
 */
using Ixnenex.Common.ExcelHelpers;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    internal class MasterMergeTable : MergeTable
    {
        /// <summary>
        /// Created only when AddStatusColumn is on and null otherwise; each status write checks for
        /// null first.
        /// </summary>
        private MergeDataColumn statusColumn;
        /// <summary>
        /// Created in Update only when the matching options are set and null otherwise, so later
        /// steps skip them.
        /// </summary>
        private MergeNestedTable nestedTable;
        private MergeDuplicateTable duplicateTable;

        internal override string Prefix => "M";

        internal MasterMergeTable(SheetInfo sheet) : base(sheet)
        {
            isMaster = true;
        }
        #region Close objects

        /// <summary>
        /// Both helper tables are released before the base cleanup. Nulling the fields keeps a
        /// second Dispose call from disposing them again.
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
        #endregion

        #region Load objects
        /// <summary>
        /// Must run before Join and Update, because addNewColumns grows the column list that they
        /// index by column number.
        /// </summary>
        internal override bool PrepareData(ProgressEvent pe)
        {
            MergeStatistic statistic = ActionProcess.Instance.Statistic;
            bool result = addNewColumns();
            statistic.TotalRows = dataRows.Count;
            // When a filter reports visible rows, only those rows minus the header rows are
            // counted. For example, 120 visible rows with 1 header row gives 119.
            if (autoFilter != null && autoFilter.VisibleRows > 0)
                statistic.TotalRows = autoFilter.VisibleRows - HeaderRowsCount;
            return result;
        }
        internal override void ToggleFilter(bool expand = false)
        {
            if (autoFilter != null)
            {
                adxUtils.WriteLine($"!!! Before {ToString()}.ToggleFilter: {expand.ToString()}");
                if (expand)
                {
                    autoFilter.InitFilter();
                    autoFilter.Expand();
                }
                else
                    autoFilter.Collapse();
                adxUtils.WriteLine($"!!! After  {ToString()}.ToggleFilter: {expand.ToString()}");
            }
        }
        internal override void Join(MergeTable linkTable, ProgressEvent pe)
        {
            adxUtils.WriteLine("!!! Start Join");

            MergeStatistic statistic = ActionProcess.Instance.Statistic;
            // Progress advances about once per 1001 rows, because cur counts 1..1001 and then
            // resets. For example, 5000 rows give an UpdateCount of 5: four updates inside the
            // loop plus the final one.
            pe.UpdateCount = dataRows.Count / 1000;
            int cur = 1;

            foreach (MergeDataRow masterRow in dataRows)
            {
                if (pe.Cancel) break;
                if (masterRow.State == DataRowState.Filtered) continue;

                bool addDuplicates = Options.Instance.AddDuplicateRows;
                bool found = false;
                bool next = false;

                // FindEquals calls back for each lookup row with this key, and returning false
                // lets every match be visited. next records whether this master row already holds
                // its first match.
                linkTable.SearchIndex.FindEquals(masterRow.Key, delegate (MergeDataRow lookupRow)
                {
                    // With duplicates on, a lookup row already Joined to an earlier master row is
                    // skipped, so each lookup row feeds at most one master row. The first free
                    // match becomes JoinID. Later matches are chained with AddNext, marked
                    // Duplicated and pointed back at this master row.
                    if (addDuplicates)
                    {
                        if (lookupRow.State != DataRowState.Joined)
                        {
                            found = true;

                            if (next == false)
                            {
                                statistic.MatchingRows++;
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
                        // Without duplicates, only the first match sets JoinID, but every match is
                        // marked Joined, so several master rows can share one lookup row.
                        found = true;
                        if (next == false)
                        {
                            statistic.MatchingRows++;
                            masterRow.JoinID = lookupRow.ID;
                        }
                        lookupRow.State = DataRowState.Joined;
                        next = true;
                    }
                    return false;
                });

                // Row IDs index the column's Values array directly, the same way updateColumn
                // reads them.
                if (statusColumn != null)
                    statusColumn.Values[masterRow.ID, 1] = found ? ui.IsMatching : ui.IsNonMathing;

                if (cur++ > 1000)
                {
                    cur = 1;
                    pe.UpdateValue();
                }
            }

            pe.UpdateValue();

            if (pe.Cancel) return;
            // Must come after the loop, since the count depends on the Joined and Duplicated
            // states set above.
            unmatchRowsCount = linkTable.GetUncheckedCount();
            adxUtils.WriteLine("!!! End Join");
        }
        internal override void Update(MergeTable linkTable, ProgressEvent pe, Action actionBackup = null)
        {
            adxUtils.WriteLine("!!! Start UpdateRows");
            MergeExpression matchExp = ActionProcess.Instance.MatchColumnExpression;
            MergeExpression updateExp = ActionProcess.Instance.UpdateColumnExpression;
            MergeExpression addExp = ActionProcess.Instance.AddColumnExpression;
            MergeStatistic statistic = ActionProcess.Instance.Statistic;


            // availableRows is a local budget. The rows needed for duplicate and new rows are
            // subtracted before anything is written, so an overflow throws early. For example, 100
            // free rows, 30 duplicates and 80 new rows give -10 and the exception.
            int availableRows = SheetInfo.AvailableRows;
            int steps = 0;

            if (Options.Instance.AddDuplicateRows)
            {
                duplicateTable = new MergeDuplicateTable(this);
                availableRows -= duplicateTable.RowsCount;
            }

            if (Options.Instance.AddNewRowsToTheEnd)
            {
                nestedTable = new MergeNestedTable(this);
                availableRows -= nestedTable.RowsCount;
            }

            if (availableRows < 0)
                throw new Exception(messages.msgNumberOfRowsExceedsLimit);

            // Progress steps are one per match pair when a helper table exists, plus one per added
            // pair and one per updated pair. The extra 2 cover the nested and duplicate SetData
            // calls below, each of which ends with UpdateValue.
            if (nestedTable != null || duplicateTable != null)
                steps += matchExp.Count();

            if (addExp != null && origColumnsCount < columns.Count)
                steps += addExp.Count();

            if (updateExp != null)
                steps += updateExp.Count();

            pe.UpdateCount = steps + 2;

            // The key columns are copied first, so the helper tables hold key values even for
            // columns that are neither updated nor added.
            if (nestedTable != null || duplicateTable != null)
            {
                matchExp.Exec(delegate (int masterID, int lookupID)
                {
                    List<MergeDataColumn> lookupColumns = linkTable.Columns;
                    MergeDataColumn lookupColumn = (lookupID <= lookupColumns.Count) ? lookupColumns[lookupID - 1] : null;

                    if (lookupColumn != null)
                    {
                        // Data is loaded only for this pass and released right after, so one
                        // lookup column is held at a time.
                        lookupColumn.InitData(false);
                        if (nestedTable != null)
                            nestedTable.UpdateColumn(linkTable, masterID, lookupColumn, true);
                        if (duplicateTable != null)
                            duplicateTable.UpdateColumn(linkTable, masterID, lookupColumn);

                        pe.UpdateValue();
                        lookupColumn.ReleaseData();
                    }

                    // Returning true stops the expression walk once the user cancels.
                    if (pe.Cancel) return true;
                    return false;
                });
            }

            if (pe.Cancel) return;

            if (updateExp != null)
            {
                updateExp.Exec(delegate (int masterID, int lookupID)
                {
                    // updateColumn writes matched rows into the existing master column. It then
                    // passes the still-loaded lookup column to this callback, so the helper tables
                    // read the same data before it is released.
                    updateColumn(linkTable, masterID, lookupID, false, delegate (MergeDataColumn linkColumn)
                    {
                        if (nestedTable != null)
                            nestedTable.UpdateColumn(linkTable, masterID, linkColumn, true);
                        if (duplicateTable != null)
                            duplicateTable.UpdateColumn(linkTable, masterID, linkColumn);

                        pe.UpdateValue();
                    });

                    if (pe.Cancel) return true;
                    return false;
                });
                if (pe.Cancel) return;
            }

            if (addExp != null && origColumnsCount < columns.Count)
            {
                // Added columns sit after the original ones, so colID walks from origColumnsCount
                // + 1 in the order addNewColumns created them, and the expression's masterID is
                // unused. isNew true keeps these writes from marking rows as Updated.
                var colID = origColumnsCount + 1;
                addExp.Exec(delegate (int masterID, int lookupID)
                {
                    updateColumn(linkTable, colID, lookupID, true, delegate (MergeDataColumn linkColumn)
                    {
                        if (nestedTable != null)
                            nestedTable.UpdateColumn(linkTable, colID, linkColumn, true);
                        if (duplicateTable != null)
                            duplicateTable.UpdateColumn(linkTable, colID, linkColumn);
                    });
                    colID++;
                    pe.UpdateValue();
                    if (pe.Cancel) return true;
                    return false;
                });
            }

            if (pe.Cancel) return;

            // The update count and the backup action run only when something has marked the table
            // as changed.
            if (updateExp != null && DataChanged)
                statistic.UpdatedColumns = updateExp.Count();

            if (actionBackup != null && DataChanged)
                actionBackup();

            if (statusColumn != null)
            {
                // For rows that updateColumn flagged Updated, the text Join wrote is overwritten.
                // SetData then writes the column and puts its caption into the header row.
                foreach (MergeDataRow dataRow in dataRows)
                    if (dataRow.State == DataRowState.Updated)
                        statusColumn.SetValue(dataRow.ID, 1, ui.IsUpdated);

                statusColumn.SetData(false, null, delegate (Range range)
                {
                    if (HasHeader)
                        ExcelHelper.GetCell(range, HeaderRowsCount, delegate (Range cell)
                        {
                            cell.Value = ui.MTWStatusColumn;
                        });
                    range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                });
            }

            // Nested rows are inserted before duplicates. An error reported by either insert stops
            // the rest, including the list resize and the format copy.
            pe.UpdateText(ui.prAddNewRows);
            if (nestedTable != null)
                nestedTable.SetData();
            pe.UpdateValue();

            if (pe.Cancel) return;
            if (ActionProcess.Instance.IsError()) return;

            pe.UpdateText(ui.prAddgDuplicates);
            if (duplicateTable != null)
                duplicateTable.SetData();
            pe.UpdateValue();

            if (ActionProcess.Instance.IsError()) return;

            // These run last, once all row and column insertions have set the result size.
            updateListObject();
            updateFormats(linkTable, pe.GetChild());

            adxUtils.WriteLine("!!! End UpdateRows");
        }
        /// <summary>
        /// Copies the number format of each added column's lookup source onto its new master
        /// column, over resultRowsCount minus the header rows. Column pairing follows the same
        /// colID walk as Update.
        /// </summary>
        private void updateFormats(MergeTable linkTable, ProgressEvent pe)
        {
            MergeExpression addExp = ActionProcess.Instance.AddColumnExpression;
            if (addExp != null && origColumnsCount < columns.Count)
            {
                pe.UpdateCount = addExp.Count();
                pe.UpdateText(ui.prCopyFormats);
                var colID = origColumnsCount + 1;
                addExp.Exec(delegate (int masterID, int lookupID)
                {
                    MergeDataColumn masterColumn = (colID <= columns.Count) ? columns[colID - 1] : null;
                    List<MergeDataColumn> lookupColumns = linkTable.Columns;
                    MergeDataColumn lookupColumn = (lookupID <= lookupColumns.Count) ? lookupColumns[lookupID - 1] : null;
                    if (masterColumn != null && lookupColumn != null)
                    {
                        lookupColumn.GetDataRange(delegate (Range dataFrom)
                        {
                            var numberFormat = dataFrom.NumberFormat;
                            masterColumn.GetDataRange(delegate (Range dataTo)
                            {
                                var rowStart = HasHeader ? HeaderRowsCount : 0;
                                // For example, resultRowsCount 51 with one header row sizes the
                                // target to 50 rows.
                                var range = dataTo.Resize[resultRowsCount - rowStart];
                                if (range != null)
                                {
                                    range.NumberFormat = numberFormat;
                                    Marshal.ReleaseComObject(range);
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
        /// Resizes the existing list object to the grown result size, anchored at the selection's
        /// top-left cell.
        /// </summary>
        private void updateListObject()
        {
            if (listObject != null)
            {
                Range range = Selection.Resize[resultRowsCount, resultColumnsCount];
                if (range != null)
                {
                    listObject.Resize(range);
                    Marshal.ReleaseComObject(range);
                }
            }
        }
        /// <summary>
        /// Copies lookup values into one master column for each joined row (JoinID &gt;= 0),
        /// reading the lookup row at JoinID. UpdateOnlyEmptyCells limits writes to null or empty
        /// master cells, and UpdateIfLookupContainsData to non-empty lookup values. A row becomes
        /// Updated only when SetValue returns true and the column is not new. Both columns are
        /// loaded here and released at the end, after nextAction has used the lookup column.
        /// </summary>
        private void updateColumn(MergeTable lookup, int masterID, int lookupID, bool isNew, Action<MergeDataColumn> nextAction)
        {
            var updateOnlyEmptyCells = Options.Instance.UpdateOnlyEmptyCells;
            var checkLookupData = Options.Instance.UpdateIfLookupContainsData;
            MergeDataColumn masterColumn = (masterID <= columns.Count) ? columns[masterID - 1] : null;
            List<MergeDataColumn> lookupColumns = lookup.Columns;
            MergeDataColumn lookupColumn = (lookupID <= lookupColumns.Count) ? lookupColumns[lookupID - 1] : null;

            if (masterColumn != null && lookupColumn != null)
            {
                masterColumn.InitData(Options.Instance.SetColorOfUpdatedCells);
                lookupColumn.InitData(false);

                foreach (MergeDataRow masterRow in dataRows)
                    if (masterRow.JoinID >= 0)
                    {
                        object lookupValue = lookupColumn.Values[masterRow.JoinID, 1];
                        bool check = true;
                        if (updateOnlyEmptyCells)
                            check = masterColumn.Values[masterRow.ID, 1] == null ||
                                Convert.ToString(masterColumn.Values[masterRow.ID, 1]).Length == 0;
                        if (check && checkLookupData)
                            check = lookupValue != null && Convert.ToString(lookupValue).Length > 0;
                        if (check && masterColumn.SetValue(masterRow.ID, 1, lookupValue))
                        {
                            if (!isNew)
                                masterRow.State = DataRowState.Updated;
                        }
                    }

                if (nextAction != null)
                    nextAction(lookupColumn);

                // Writes the buffered values back with the lookup column's number format, coloring
                // changed cells when that option is on.
                masterColumn.SetData(Options.Instance.SetColorOfUpdatedCells, lookupColumn.NumberFormat, null);
                masterColumn.ReleaseData();
                lookupColumn.ReleaseData();
            }
        }
        /// <summary>
        /// Same walk as the lookup version, but it resolves the master column number.
        /// </summary>
        internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
            if (exp != null)
                exp.Exec(delegate (int masterID, int lookupID)
                {
                    if (masterID <= columns.Count)
                    {
                        MergeDataColumn column = columns[masterID - 1];
                        action(column);
                    }
                    return false;
                });
        }
        #endregion

        public override string ToString()
        {
            return "Master Table";
        }
        /// <summary>
        /// Appends one column per add pair, named by the lookup column's edited name or else its
        /// text, plus the optional status column. It then inserts that many sheet columns after the
        /// selection and binds them in order.
        /// </summary>
        private bool addNewColumns()
        {
            adxUtils.WriteLine("!!! Add New Columns");
            bool result = true;
            MergeStatistic statistic = ActionProcess.Instance.Statistic;
            MergeExpression addExp = ActionProcess.Instance.AddColumnExpression;

            int addCount = 0;
            if (addExp != null)
            {
                addExp.Exec2(delegate (MergeDataColumn master, MergeDataColumn lookup)
                {
                    string columnName = (lookup.EditName == null) ? lookup.Text : lookup.EditName;
                    columns.Add(new MergeDataColumn(this, RowsCount, columnName, lookup.ID));
                    addCount++;
                    return false;
                });
            }

            if (Options.Instance.AddStatusColumn)
            {
                // The status column needs at least two free columns, since AvailableColumns of 1
                // already throws.
                if (SheetInfo.AvailableColumns - 1 <= 0)
                    throw new Exception(messages.msgNumberOfColumnsExceedsLimit);

                statusColumn = new MergeDataColumn(this, RowsCount, string.Empty, 0);
                columns.Add(statusColumn);
                addCount++;
            }

            // Checks the total: 3 free columns with 3 added columns passes, while 4 added columns
            // throws.
            if (SheetInfo.AvailableColumns - addCount < 0)
                throw new Exception(messages.msgNumberOfColumnsExceedsLimit);

            if (addCount > 0)
            {
                DataChanged = true;
                adxUtils.WriteLine("!!! Before insert columns");
                // An insert failure is shown to the user and makes the method return false, but
                // the columns already appended to the list remain.
                Range range = ExcelHelper.InsertColumnsAfter(Selection, addCount, delegate (Exception error)
                {
                    Messages.ShowInformation(AddinImages.merge_tables_all_16_64, error.Message, strings.ProductNameShort);
                    result = false;
                });
                if (range != null)
                {
                    // Binding starts at index origColumnsCount, the first appended column. With 5
                    // original columns and 3 appended, columns[5] to columns[7] get the three
                    // inserted sheet columns.
                    int colID = origColumnsCount;
                    ExcelHelper.EnumColumns(range, delegate (Range column, int id)
                    {
                        if (colID < columns.Count)
                            columns[colID++].SetColumn(column);
                        return false;
                    });
                    statistic.AddedColumns = addCount;
                    UpdateSize(0, addCount);
                    Marshal.ReleaseComObject(range);
                }
                adxUtils.WriteLine("!!! After insert columns");
            }

            return result;
        }
    }
}
