/*
 * Groups table rows by the values in their key columns, then collapses each group into its first
 * row. Merge columns are combined into that row through a delimiter, and transpose columns from
 * the other rows of the group are spread into new columns to its right. Execute drives the steps
 * in a fixed order. CreateIndex reads the keys into a SearchIndex, and a helper column is added
 * and the table sorted so each item's SortIndex is its sheet row. MergeValues and TransposeColumns
 * then rewrite the cells, RemoveDuplicates sorts again and clears the surplus rows at the bottom,
 * and the helper column is deleted. The searchIndex, indexColumn and Table are shared state, so
 * the later steps are only valid after the earlier ones have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using static ObroVik.AddIns.Common.ExcelHelper;

using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.TransposeByKeyColumns.Localization;


namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    /// <summary>
    /// Callers set Table, ProcessedColumns, DefaultDelimiter and the option flags before calling
    /// Execute, then read the row counters and ErrorText afterwards.
    /// </summary>
    class TransposeLogic
    {
        /// <summary>
        /// Caps how many cells one Excel read or write touches. For example, with 4 key columns
        /// CreateIndex reads 10000 / 4 = 2500 rows per chunk.
        /// </summary>
        private int maxCellsInPart = 10000;
        /// <summary>
        /// Helper column inserted to the right of the table. It is the sort-key column for both
        /// sorts and the scratch area for formulas in MergeValues. It stays null until
        /// AddIndexColumn runs.
        /// </summary>
        private Excel.Range indexColumn = null;
        /// <summary>
        /// Built by CreateIndex with one item per data row; MergeValues and TransposeColumns return
        /// early while it is null.
        /// </summary>
        private SearchIndex searchIndex = null;

        public DataTable Table { get; set; }
        public List<ColumnOption> ProcessedColumns { get; set; }
        public ValueDelimiter DefaultDelimiter;

        /// <summary>
        /// Passed as the third constructor argument of the SearchIndex built in CreateIndex.
        /// </summary>
        public bool IgnoreEmptyKeys { get; set; } = false;

        public int OriginalRowsCount { get; private set; } = 0;
        public int DuplicateRowsCount { get; private set; } = 0;
        public int UniqueRowsCount { get; private set; } = 0;
        /// <summary>
        /// Set only when the transposed columns would not fit on the sheet; Execute returns at that
        /// point, after reading the keys and before changing any cell.
        /// </summary>
        public string ErrorText { get; private set; }

        public void Execute(ProgressEvent pe)
        {
            // Both inputs are required before anything is read from the sheet.
            if (Table == null || ProcessedColumns == null)
            {
                throw new Exception(messages.msgSomethingWentWrong);
            }

            // Columns are split by their Kind, and columns with no Kind take no part. Merge
            // columns keep the whole ColumnOption because each may carry its own Delimiter.
            List<int> keyColumns = ProcessedColumns.Where(c => c.Kind.HasValue && c.Kind.Value == ColumnSet.Key).
                Select(c => c.Column).ToList();
            List<ColumnOption> mergeColumns = ProcessedColumns.Where(c => c.Kind.HasValue && c.Kind.Value == ColumnSet.Merge).
                ToList();
            List<int> transposeColumns = ProcessedColumns.Where(c => c.Kind.HasValue && c.Kind.Value == ColumnSet.Transpose).
                Select(c => c.Column).ToList();

            // One progress step is always counted for the index, plus one for each phase that has
            // columns to process.
            pe.UpdateCount = 1
                + (mergeColumns.Count > 0 ? 1 : 0)
                + (transposeColumns.Count > 0 ? 1 : 0);
            pe.UpdateText(ui.prCreatingIndex);
            this.CreateIndex(pe.GetChild(), keyColumns, "♦");

            // The largest Links count on any item. Zero means no two rows share a key, and the
            // whole if-block is skipped, leaving the sheet untouched.
            int maxDublicatesCount = searchIndex.Items.Max(item => item.Links != null ? item.Links.Count : 0);
            OriginalRowsCount = searchIndex.Items.Count;
            DuplicateRowsCount = 0;
            UniqueRowsCount = 0;

            if (maxDublicatesCount > 0)
            {
                DuplicateRowsCount = searchIndex.Items.Count(item => item.State == SearchItemState.Duplicate);
                UniqueRowsCount = searchIndex.Items.Count(item => item.State == SearchItemState.Unique);

                // Room is needed for maxDublicatesCount copies of the transpose block plus one
                // index column. For example, 3 and 2 columns need 3 * 2 + 1 = 7 free columns.
                if (transposeColumns != null && transposeColumns.Count > 0
                    && Table.IsOverflow(maxDublicatesCount * transposeColumns.Count + 1))
                {
                    ErrorText = messages.msgCannotAddNewColumns;
                    return;
                }

                // The table is sorted by SortIndex against the new index column. From here on,
                // MergeValues and TransposeColumns treat each item's SortIndex as its sheet row.
                this.AddIndexColumn();
                searchIndex.SortState = SearchIndexSort.InitialRow;
                Table.SortByValues(searchIndex.GetColumnValues(item => item.SortIndex), indexColumn);

                pe.UpdateText(ui.prMergingColumns);
                if (mergeColumns != null && mergeColumns.Count > 0)
                {
                    // The option flags are inverted here, so MergeDuplicates = true means
                    // duplicate values are kept (removeDuplicates is false). Offset 0 means the
                    // merge columns have not moved.
                    this.MergeValues(pe.GetChild(), mergeColumns, 0, !MergeDuplicates, !MergeEmpty, DefaultDelimiter);
                }
                pe.UpdateText(ui.prTransposingColumns);
                if (transposeColumns != null && transposeColumns.Count > 0)
                {
                    // Runs after merging, because transposing inserts columns that shift
                    // everything to the right of each block.
                    this.TransposeColumns(pe.GetChild(), transposeColumns, maxDublicatesCount, !TransposeDuplicates, !ColumnsEmpty);
                }

                pe.UpdateText("Finishing ...");
                // RemoveDuplicates sorts on the index column, so the column can only be deleted
                // afterwards.
                this.RemoveDuplicates();
                this.RemoveIndexColumn();
                Table.SelectFirstCell();
            }
        }

        /// <summary>
        /// Does nothing if the column already exists. Otherwise it inserts a whole sheet column
        /// right after the table's last column and widens the table to include it. For example, a
        /// table starting at column 2 with 4 columns gets the new column at 6 and a width of 6 - 2
        /// + 1 = 5.
        /// </summary>
        void AddIndexColumn()
        {
            if (this.indexColumn != null) return;

            Excel.Range tableRange = Table.Range;

            ExcelHelper.GetWorksheet(tableRange, sheet =>
            {
                var bounds = ExcelHelper.GetMetric(tableRange);
                var startColumn = bounds.Column + bounds.ColumnCount;

                ExcelHelper.GetEntireColumn(sheet, startColumn, 1, range =>
                {
                    // Shifts existing cells right and takes the format from the column on the
                    // left, so the helper column looks like the table.
                    range.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                    Excel.Range columns = sheet.Columns;
                    indexColumn = columns[startColumn, Type.Missing] as Excel.Range;
                    // Releases the sheet's Columns collection as soon as the single column has
                    // been taken from it.
                    adxUtils.ReleaseComObject<Excel.Range>(columns);
                    if (indexColumn != null)
                    {
                        if (Table.HeaderRows > 0)
                        {
                            // Gives the helper column a header text so the table keeps a caption
                            // for every column.
                            ExcelHelper.GetCell(sheet, bounds.Row, indexColumn.Column, cell => cell.Value = "Index");
                        }
                        Table.ResizeTable(Type.Missing, indexColumn.Column - tableRange.Column + 1);
                    }
                });
            });
        }

        /// <summary>
        /// Deletes the entire sheet column, not just the table cells, and then releases the COM
        /// object.
        /// </summary>
        void RemoveIndexColumn()
        {
            if (this.indexColumn != null)
            {
                Excel.Range columnCells = indexColumn.EntireColumn;
                if (columnCells != null)
                {
                    columnCells.Delete(Type.Missing);
                    Marshal.ReleaseComObject(columnCells);
                }
            }
        }

        /// <summary>
        /// Reads the key columns of every data row (header rows excluded) in row chunks. The row
        /// span covers the leftmost to the rightmost key column, and each row's key values go into
        /// a new SearchIndex with that row's sheet number.
        /// </summary>
        void CreateIndex(ProgressEvent pe, List<int> keyColumns, string separator)
        {
            this.searchIndex = new SearchIndex(separator, true, this.IgnoreEmptyKeys);
            
            int headerRows = Table.HeaderRows;
            var bounds = Table.Range.GetMetric();
            var startCol = keyColumns.Min();
            var rowsCount = bounds.RowCount - headerRows;
            var keysCount = keyColumns.Count;

            ExcelHelper.GetWorksheet(Table.Range, sheet =>
            {
                sheet.GetRange(bounds.Row + headerRows, startCol, rowsCount,
                    keyColumns.Max() - startCol + 1, (range) =>
                    {
                        // The row chunk size is maxCellsInPart divided by the number of key
                        // columns; for example, 3 keys give 3333 rows per chunk.
                        var ranges = range.GetMetric().SplitByRows(maxCellsInPart / keysCount);
                        // One step per chunk plus one for the final duplicate marking.
                        pe.UpdateCount = ranges.Count + 1;
                        foreach (var rng in ranges)
                        {
                            pe.UpdateValue();
                            this.getColumnsData(pe, sheet, rng.Row, rng.RowCount, keyColumns,
                                (rowIndex, data) =>
                                {
                                    this.searchIndex.AddKey(rowIndex, data);
                                });
                        }
                        pe.UpdateValue();
                        // Duplicates are marked only after every key has been added, with the
                        // first data row passed as the base row.
                        this.searchIndex.InitDuplicates(bounds.Row + headerRows);
                    });
            });
        }

        /// <summary>
        /// Sorts the table by UniIndex and then clears the duplicate rows at the bottom. For
        /// example, a table starting at row 1 with 101 rows and 20 duplicates has rows 82 to 101
        /// cleared and is shrunk to 81 rows.
        /// </summary>
        void RemoveDuplicates()
        {
            Excel.Range tableRange = Table.Range;
            int headerRows = Table.HeaderRows;

            ExcelHelper.GetWorksheet(tableRange, sheet =>
            {
                // UniIndex values are initialized from the first data row before they are used as
                // sort values.
                this.searchIndex.InitUnique(tableRange.Row + headerRows);
                this.searchIndex.SortState = SearchIndexSort.SortedIndex;
                Table.SortByValues(this.searchIndex.GetColumnValues(item => item.UniIndex), indexColumn);
                var duplicatesCount = searchIndex.Items.Count(item => item.State == SearchItemState.Duplicate);
                if (duplicatesCount > 0)
                {
                    sheet.GetRange(
                        tableRange.RowsCount() + tableRange.Row - duplicatesCount,
                        tableRange.Column, duplicatesCount,
                        tableRange.ColumnsCount(), (Range range) =>
                    {
                        range.Clear();
                    });

                    // The width stays the same, so the index column is still inside the table when
                    // RemoveIndexColumn runs.
                    Table.ResizeTable(tableRange.RowsCount() - duplicatesCount, tableRange.ColumnsCount());
                }
            });
        }


        /// <summary>
        /// For each merge column, works through groups of items: it reads the column cells, builds
        /// one combined value for every unique item that has links, and writes the column back. The
        /// combined value goes into the unique item's own row; the linked rows keep their values
        /// until RemoveDuplicates clears them.
        /// </summary>
        void MergeValues(ProgressEvent pe, List<ColumnOption> mergeColumns,
            int offsetColumns, bool removeDuplicates, bool skipEmpty, ValueDelimiter defaultDelimiter)
        {
            if (this.searchIndex == null) return;

//AutoFit
            AutoFitter AutoFitter = null;

            this.searchIndex.SortState = SearchIndexSort.SortedIndex;

            ExcelHelper.GetWorksheet(Table.Range, sheet =>
            {
                int itemsCount = this.searchIndex.Items.Count;
                // The items per group are capped at maxCellsInPart.
                int itemsPerStep = itemsCount > maxCellsInPart ? maxCellsInPart : itemsCount;
                var groups = this.searchIndex.SplitByUnique(itemsPerStep);

                // One progress step per group per merge column.
                pe.UpdateCount = groups.Count * mergeColumns.Count;

                foreach (var mc in mergeColumns)
                {
                    // A column's own delimiter overrides the default.
                    var delimiter = mc.Delimiter != null ? mc.Delimiter : defaultDelimiter;
                    foreach (var items in groups)
                    {
                        pe.UpdateValue();
                        // Each group is read as one block of rows starting at its first item's
                        // SortIndex, and rows are addressed 1-based as SortIndex - startRow + 1.
                        // For example, startRow 50 and a link at row 53 give sourceValues[4, 1].
                        var startRow = items[0].SortIndex;
                        var rowsCount = items.Count;
                        object[,] sourceValues = null;

                        sheet.GetRange(startRow, mc.Column
                            + offsetColumns, rowsCount, 1, sourceRange =>
                        {

                            // Autofit is skipped for aggregate delimiters. Any earlier fitter is
                            // released before a new one is made, and it is restored right after
                            // the values and text are read.
                            if (this.AutoFitColumns && !delimiter.IsAggregateFunction)
                            {
//AutoFit
                                if (AutoFitter != null) AutoFitter.Release();
                                AutoFitter = new AutoFitter(sourceRange); AutoFitter.AutoFit();
                            }
                            sourceValues = sourceRange.GetValues();
                            object[,] sourceText = null;
                            // When enabled, abGetText formulas are written into the index column
                            // of the same rows. Their results are read back as text and the cells
                            // are cleared again, so the index column only serves as a scratch area
                            // here.
                            if (this.UDFAvailable)
                            {
                                object[,] formulas = this.buildFormulaGetText(startRow,
                                    mc.Column + offsetColumns, indexColumn.Column, true, items);

                                sheet.GetRange(startRow, indexColumn.Column, rowsCount, 1,
                                    (Range formulaRange) =>
                                {
                                    // The General format is set so the formula results are not
                                    // shaped by whatever format the helper column inherited.
                                    formulaRange.NumberFormat = "General";
                                    formulaRange.FormulaR1C1 = formulas;
                                    sourceText = formulaRange.GetValues();
                                    formulaRange.Clear();
                                });
                            }

//AutoFit
                            if (AutoFitter != null)
                            {
                                AutoFitter.Restore(); AutoFitter = null;
                            }

                            foreach (SearchItem item in items)
                            {
                                // Add links only to unique item
                                if (item.State == SearchItemState.Unique
                                    && item.Links != null && item.Links.Count > 0)
                                {
                                    List<object> data = new List<object>(item.Links.Count + 1);

                                    item.EnumItems(link =>
                                    {
                                        // Aggregate delimiters, or runs where no text was
                                        // produced, combine the raw cell values; otherwise the
                                        // text computed by the formulas is used.
                                        if (delimiter.IsAggregateFunction || sourceText == null)
                                        {
                                            data.Add(sourceValues[link.SortIndex - startRow + 1, 1]);

                                        }
                                        else
                                        {
                                            data.Add(sourceText[link.SortIndex - startRow + 1, 1]);
                                        }
                                    }, false);
                                    // The combined value replaces the unique item's own cell in
                                    // the array written back below.
                                    object o = delimiter.ApplyDelimiter(data, removeDuplicates, skipEmpty);
                                    sourceValues[item.SortIndex - startRow + 1, 1] = o;
                                }
                            }

                            // Any string that begins with "=" gets a leading apostrophe, so Excel
                            // stores it as text instead of evaluating it as a formula when the
                            // array is assigned. For example, "=A1" becomes "'=A1".
                            for (int i = 1; i <= sourceValues.GetLength(0); i++)
                            {
                                for (int j = 1; j <= sourceValues.GetLength(1); j++)
                                {
                                    if (sourceValues[i, j] is string)
                                    {
                                        var str = sourceValues[i, j] as string;
                                        if (str.StartsWith("="))
                                        {
                                            sourceValues[i, j] = "'" + str;
                                        }
                                    }
                                }
                            }

                            sourceRange.Value = sourceValues;
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Builds a 1-based, one-column array sized to the group. A formula is placed only at rows
        /// linked from a unique item, and all other entries stay null. The R1C1 offset points from
        /// the destination column back to the source cell in the same row; for example, source 3
        /// and destination 8 give RC[-5]. skipEmpty is written as True or False.
        /// </summary>
        private object[,] buildFormulaGetText(int startRow, int sourceColumn, int destColumn, bool skipEmpty, List<SearchItem> items)
        {
            object[,] result =
                (object[,])Array.CreateInstance(typeof(object), new int[] { items.Count, 1 }, new int[] { 1, 1 });
            foreach (SearchItem item in items)
            {
                // Add links only to unique item
                if (item.State == SearchItemState.Unique
                    && item.Links != null && item.Links.Count > 0)
                {
                    item.EnumItems(link =>
                    {
                        result[link.SortIndex - startRow + 1, 1] =
                        string.Format("=abGetText(\"\",{0},RC[{1}])", skipEmpty.ToString(), sourceColumn - destColumn);
                    }, false);
                }
            }
            return result;
        }

        /// <summary>
        /// Handles each group from GroupNear as a block of pair.Value.Count adjacent columns
        /// starting at pair.Key. Each block is transposed into new columns inserted right after it,
        /// and the method returns the total number of columns inserted.
        /// </summary>
        private int TransposeColumns(ProgressEvent pe, List<int> transposeColumns, int duplicatesCount,
            bool removeDuplicates, bool columnsEmpty)
        {
            if (this.searchIndex == null) return 0;
            int inserted = 0;

            this.searchIndex.SortState = SearchIndexSort.SortedIndex;

            ExcelHelper.GetWorksheet(Table.Range, sheet =>
            {
                var bounds = Table.Range.GetMetric();
                var headerRows = Table.HeaderRows;
                var groups = transposeColumns.GroupNear();
                var steps = 0;
                var partsList = new List<TransposedPart>();
                foreach (var pair in groups)
                {
                    if (pe.Cancel) break;

                    // Estimates the cells a block adds and caps it per step. For example, 2
                    // columns, 5 duplicates and 2000 data rows give 20000 cells, capped to 10000,
                    // so SplitByUnique gets 5000 items per split.
                    var cellsAdded = pair.Value.Count * duplicatesCount * (bounds.RowCount - headerRows);
                    var cellsPerStep = cellsAdded > maxCellsInPart ? maxCellsInPart : cellsAdded;
                    TransposedPart part = new TransposedPart
                    {   
                        StartColumn = pair.Key,
                        ColumnsCount = pair.Value.Count,
                        ItemsGroup = this.searchIndex.SplitByUnique(cellsPerStep / pair.Value.Count),
                        RemoveDuplicates = removeDuplicates
                    };
                    partsList.Add(part);
                    steps += part.ItemsGroup.Count;
                }
                // One step per item split plus two per column group; the first UpdateValue counts
                // the width step.
                pe.UpdateCount = steps + groups.Count * 2;
                pe.UpdateValue(); // Width adjust
                if (pe.Cancel) return;
                foreach (var part in partsList)
                {
                    if (pe.Cancel) break;
                    if (part.ColumnsCount > 0)
                    {
                        pe.UpdateValue();
                        int transposed = 0;
                        // inserted accumulates across groups, because columns added for earlier
                        // blocks shift every later block right by that amount.
                        int startColumn = part.StartColumn + inserted;
                        // transposePart calls this with the number of extra columns it needs. The
                        // callback inserts them right after the block, copies formats and headers
                        // into them, and advances transposed and inserted. A count of zero or less
                        // inserts nothing and returns false. An Excel failure here is reported as
                        // the cannot-add-columns message.
                        this.transposePart(pe, sheet, part, inserted, duplicatesCount, count =>
                        {
                            if (count <= 0) return false;
                            try
                            {
                                sheet.GetEntireColumn(part.StartColumn + part.ColumnsCount + inserted, count,
                                    range =>
                                {
                                    range.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                                });
                                pe.UpdateValue();
                                // count / ColumnsCount is how many copies of the block the new
                                // columns hold.
                                copyHeaderAndFormats(sheet, bounds, startColumn, transposed, part.ColumnsCount,
                                    count / part.ColumnsCount);
                                transposed += count;
                                inserted += count;
                            }
                            catch (Exception)
                            {
                                throw new XL.EAdxExcelAddinException(messages.msgCannotAddNewColumns);
                            }
                            return true;
                        });
                    }
                }
                // Setting the mode to 0 ends the copy mode left behind by the Copy calls in
                // copyHeaderAndFormats.
                sheet.Application.CutCopyMode = (XlCutCopyMode)0;
            });
            return inserted;
        }

        /// <summary>
        /// Copies formats and column widths of the source block over the full table height to the
        /// new columns, which start after the block plus the columns already transposed. It then
        /// fills their header rows with the source headers repeated once per copy. For example, a
        /// 2-column block at column 10 with 3 copies fills columns 12 to 17, with headers A, B, A,
        /// B, A, B.
        /// </summary>
        private void copyHeaderAndFormats(Excel.Worksheet sheet, RangeBounds bounds, int startColumn,
            int transposed, int columnsCount, int duplicatesCount)
        {
            sheet.GetRange(bounds.Row, startColumn,
                bounds.RowCount, columnsCount, rangeFrom =>
            {
                sheet.GetRange(bounds.Row, startColumn + transposed + columnsCount,
                    bounds.RowCount, columnsCount * duplicatesCount, rangeTo =>
                {
                    rangeFrom.Copy();
                    rangeTo.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                    rangeTo.PasteSpecial(XlPasteType.xlPasteColumnWidths, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                    var headerRows = Table.HeaderRows;
                    if (headerRows > 0)
                    {
                        Excel.Range headerSource = rangeFrom.get_Resize(headerRows, Type.Missing);
                        if (headerSource != null)
                        {
                            object[,] headerValues = headerSource.GetValues();
                            object[,] headerDest = (object[,])Array.
                                CreateInstance(typeof(object), new int[] { headerRows, columnsCount * duplicatesCount }, new int[] { 1, 1 });
                            for (int j = 1; j <= headerValues.GetLength(1); j++)
                            {
                                for (int i = 1; i <= headerRows; i++)
                                {
                                    for (int mult = 0; mult < duplicatesCount; mult++)
                                    {
                                        string headerText = Convert.ToString(headerValues[i, j]);
                                        if (string.IsNullOrEmpty(headerText))
                                        {   // Enshure that new headers is not blank
                                            // A blank source header is replaced by the name of the
                                            // column, so every new column gets a caption.
                                            headerText = ExcelHelper.GetColumnName(sheet.Application,
                                                startColumn + transposed + j - 1, "Column");
                                        }
                                        // Copy number mult starts mult * columnsCount columns into
                                        // the destination.
                                        headerDest[i, j + columnsCount * mult] = headerText;
                                    }
                                }
                            }
                            Marshal.ReleaseComObject(headerSource);
                            Excel.Range headerDestination = rangeTo.get_Resize(headerRows, Type.Missing);
                            if (headerDestination != null)
                            {
                                headerDestination.Value = headerDest;
                                Marshal.ReleaseComObject(headerDestination);
                            }
                        }
                    }
                });
            });
        }

        /// <summary>
        /// For each item group, reads the block's values and, for every unique root item with
        /// links, lays each linked row's block side by side in the root's row, with link j going to
        /// columns col + ColumnsCount * j. It then asks insertColumn for any extra width and writes
        /// the result right after the block.
        /// </summary>
        private void transposePart(ProgressEvent pe, Excel.Worksheet sheet,
            TransposedPart part, int offsetColumns, int duplicatesCount, Func<int, bool> insertColumn)
        {
            if (part == null || part.ItemsGroup == null || part.ItemsGroup.Count <= 0) return;

            int inserted = 0;
            // Starts each group as true and turns false once any non-null value is copied; a group
            // with only empty values is not written unless ColumnsEmpty is set.
            bool firstStep = true;
            foreach (List<SearchItem> items in part.ItemsGroup)
            {
                pe.UpdateValue();
                if (pe.Cancel) return;
                int rowsCount = items.Count;
                int startRow = items[0].SortIndex;

                object[,] sourceValues = null;
                sheet.GetRange(startRow, part.StartColumn + offsetColumns,
                    rowsCount, part.ColumnsCount, sourceRange =>
                {
                    sourceValues = sourceRange.GetValues();
                });

                if (sourceValues != null)
                {
                    // transposedColumns holds the row count of the block that was read, and it
                    // bounds which link rows can be looked up.
                    var transposedColumns = sourceValues.GetLength(0);
                    int destColumnsCount = part.ColumnsCount * duplicatesCount;
                    int maximum = 0;
                    object[,] destvalues = (object[,])Array.
                        CreateInstance(typeof(object), new int[] { rowsCount, destColumnsCount }, new int[] { 1, 1 });
                    foreach (var root in items)
                    {
                        if (pe.Cancel) break;

                        // Add links only to unique item
                        if (root.State == SearchItemState.Unique && root.Links != null)
                        {
                            int[] indexes = this.getTransposeIndex(root, sourceValues, startRow, part.RemoveDuplicates, false);

                            if (indexes != null && indexes.Length > 0)
                            {
                                if (indexes.Length > maximum) maximum = indexes.Length;

                                if (pe.Cancel) break;

                                for (int j = 0; j < indexes.Length; j++)
                                {
                                    for (int col = 1; col <= sourceValues.GetLength(1); col++)
                                    {
                                        int destRow = root.SortIndex - startRow + 1;

                                        int index = indexes[j] - startRow + 1;
                                        if (index > 0 && index <= transposedColumns)
                                        {
                                            object value = sourceValues[index, col];
                                            // An int read from the cells is written back wrapped
                                            // in ErrorWrapper, which COM passes to Excel as an
                                            // error value rather than as a number.
                                            if (value is int) value = new ErrorWrapper(Convert.ToInt32(value)); //  Preventing #NUM! error with empty cell
                                            destvalues[destRow, col + part.ColumnsCount * j] = value;
                                            if (value != null) firstStep = false;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!firstStep || this.ColumnsEmpty)
                    {
                        // The width the widest root in this group needs.
                        int requiredColumns = part.ColumnsCount * maximum;
                        if (requiredColumns > 0)
                        {
                            // Only the difference from what this part already inserted is
                            // requested. For example, if one group needs 6 columns and 6 are in
                            // place, a later group needing 8 asks for 2, and one needing 4 asks
                            // for -2 and inserts nothing.
                            var columnToAdd = requiredColumns - inserted;
                            if (insertColumn(columnToAdd))
                            {
                                // The part's inserted width only ever grows.
                                if (requiredColumns >= inserted) inserted = requiredColumns;
                            }
                            sheet.GetRange(startRow, part.StartColumn + part.ColumnsCount + offsetColumns,
                                rowsCount, requiredColumns, destRange =>
                            {
                                destRange.Value = destvalues;
                            });
                        }
                    }
                    firstStep = true;
                }
            }
        }

        /// <summary>
        /// Returns the rows whose values go beside root, or null when there are none. Without
        /// deduplication these are the SortIndex of each link, in link order. With deduplication,
        /// the block values of each linked row are keyed in a temporary SearchIndex, and only
        /// unique entries whose key differs from the root's own are kept.
        /// </summary>
        private int[] getTransposeIndex(SearchItem root, object[,] sourceValues, int startRow,
                bool removeDuplicates, bool skipEmpty)
        {
            int[] indexes = null;
            object[] data;
            var count = root?.Links?.Count;
            if (count > 0)
            {
                if (removeDuplicates || skipEmpty)
                {
                    SearchIndex index = new SearchIndex("♦", true, skipEmpty);
                    int colCount = sourceValues.GetLength(1);

                    data = new object[colCount];
                    SearchItem _root = null;

                    root.EnumItems(duplicate =>
                    {
                        for (int j = 1; j <= colCount; j++)
                        {
                            data[j - 1] = sourceValues[duplicate.SortIndex - startRow + 1, j];
                        }
                        // Each link is added under its SortIndex, so the Row values returned below
                        // are sheet rows in the sorted table.
                        SearchItem item = index.AddKey(duplicate.SortIndex, data);
                        // Remembers the entry made for the root's own row so matching values can
                        // be excluded from the result.
                        if (duplicate.Row == root.Row) _root = item;
                    }, false);

                    IEnumerable<SearchItem> items = index.Items;
                    if (removeDuplicates)
                    {
                        index.InitDuplicates(1);
                        index.SortState = SearchIndexSort.InitialRow;
                        items = index.Items.Where(item =>
                        {
                            return item.State == SearchItemState.Unique
                            && item.CompareTo(_root) != 0;
                        });
                    }

                    if ((items?.Count() ?? 0) > 0)
                    {
                        indexes = items.Select(item => item.Row).ToArray();
                    }
                }
                else
                {
                    indexes = new int[count.Value];
                    for (var i = 0; i < count.Value; i++) indexes[i] = root.Links[i].SortIndex;
                }
            }
            return indexes;
        }

        /// <summary>
        /// Reads each listed column over the row span with one call per column, then calls action
        /// once per row with the sheet row number and that row's values. The same data array is
        /// refilled for every row, so an action that keeps the values must copy them.
        /// </summary>
        private void getColumnsData(ProgressEvent pe, Excel.Worksheet sheet,
            int startRow, int rowsCount, List<int> columns, Action<int, object[]> action)
        {
            object[][,] columnData = new object[columns.Count][,];
            object[] data = new object[columns.Count];
            object cellValue = null;
            for (int i = 0; i < columns.Count; i++)
            {
                if (pe.Cancel) break;
                sheet.GetRange(startRow, columns[i], rowsCount, 1,
                    r =>
                    {
                        columnData[i] = r.GetValues();
                    });
            }
            for (int r = 1; r <= rowsCount; r++)
            {
                if (pe.Cancel) break;
                for (int j = 0; j < columns.Count; j++)
                {
                    cellValue = columnData[j][r, 1];
                    data[j] = cellValue;
                }
                action(startRow + r - 1, data);
            }
        }

        /// <summary>
        /// When true, duplicate values are kept; Execute passes the inverse as removeDuplicates.
        /// </summary>
        public bool TransposeDuplicates = true;
        public bool TransposeEmpty = true;
        /// <summary>
        /// When true, merged values keep duplicates; Execute passes the inverse to MergeValues.
        /// </summary>
        public bool MergeDuplicates = true;
        public bool MergeEmpty = true;
        /// <summary>
        /// Enables the AutoFitter around reading merge columns, except for aggregate delimiters.
        /// </summary>
        public bool AutoFitColumns = true;

        /// <summary>
        /// Passed inverted to TransposeColumns and also read directly in transposePart, where it
        /// forces a group to be written even when every value is empty.
        /// </summary>
        public bool ColumnsEmpty = true;
        /// <summary>
        /// Enables building merge text through abGetText formulas in the index column.
        /// </summary>
        public bool UDFAvailable = true;
    }
}
