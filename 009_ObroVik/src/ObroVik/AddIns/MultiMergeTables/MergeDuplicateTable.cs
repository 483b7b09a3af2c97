/*
 * Collects the extra lookup matches per master row as MergeDuplicateRange blocks and lets Update
 * fill their values one lookup column at a time. It then inserts them into the master sheet,
 * either as one block after the last master row or as row groups under each master row. The
 * master's Update creates it and reads RowsCount for its row-limit check before any values are
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ObroVik.AddIns.MultiMergeTables.Localization;
using ObroVik.AddIns.Common;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.MultiMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MergeDuplicateComparer : IComparer<MergeDuplicateRange>
    {
        /// <summary>
        /// Orders ranges by ascending MasterID, so that rows are inserted from top to bottom.
        /// </summary>
        public int Compare(MergeDuplicateRange x, MergeDuplicateRange y)
        {
            return x.MasterID - y.MasterID;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MergeDuplicateTable
    {
        private List<MergeDuplicateRange> duplicates;

        private MergeTable masterTable;

        /// <summary>
        /// Total duplicate rows over all ranges; 0 once Dispose has dropped the list.
        /// </summary>
        internal int RowsCount
        {
            get
            {
                var result = 0;
                if (duplicates != null)
                {
                    duplicates.ForEach(d => result += d.RowsCount);
                }
                return result;
            }
        }
        // прибавка позиции для оригинальной таблицы
        private int offsetRow = 1;
        /// <summary>
        /// Zero-based sheet row of the first data row and the selection's column, both set in the
        /// constructor. offsetRow also grows as rows are inserted.
        /// </summary>
        private int offsetCol = 1;

        #region Prepare data
        internal MergeDuplicateTable(MergeTable master)
        {
            masterTable = master;
            duplicates = new List<MergeDuplicateRange>();

            // Ranges without rows are dropped, and DataChanged is set only if some remain.
            masterTable.EnumDuplicates((d) =>
            {
                var range = new MergeDuplicateRange(this, d, master.Columns.Count);
                if (range.RowsCount > 0)
                {
                    duplicates.Add(range);
                }
            });
            if (duplicates.Count > 0)
            {
                masterTable.DataChanged = true;
            }
            // The row offset is the metric's first value plus the header rows, minus one; a first
            // value of 3 with one header row gives 3.
            ExcelHelper.GetMetric(masterTable.Selection, (cellX, cellY, cellWidth, cellHeight) =>
            {
                offsetRow = cellX;
                if (masterTable.HasHeader)
                    offsetRow = cellX + masterTable.HeaderRowsCount;
                offsetRow--; // zero base
                offsetCol = cellY;
            });
        }

        internal void Dispose()
        {
            duplicates = null;
        }
        #endregion

        #region Update data
        internal void UpdateColumn(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn)
        {
            if (duplicates.Count > 0)
            {
                duplicates.ForEach(d =>
                {
                    d.UpdateValues(lookupTable, masterID, lookupColumn);
                });
            }
        }
        #endregion

        #region Set data
        // вставить форматированные строки
        private bool getInsertRange(int start, int count, Action<Microsoft.Office.Interop.Excel.Range> getRange)
        {
            // Inserts count rows below sheet row offsetRow + start across the master's columns and
            // hands the new range to getRange. It then moves offsetRow down by count, so later
            // starts, given as master row IDs, still land under the right rows. Example: with
            // offsetRow 5, a 2-row block for master 3 goes after row 8; offsetRow becomes 7, so
            // master 10 is found at row 17. Returns false only when the insert reports an error.
            var result = true;
            var ws = masterTable.SheetInfo.Worksheet;
            if (ws != null)
            {
                var range = ExcelHelperLocal.GetRange(ws, offsetRow + start, offsetCol, 0, masterTable.Columns.Count - 1);
                if (range != null)
                {
                    var newRange = ExcelHelperLocal.InsertRowsAfter(range, count, -1, error =>
                    {
                        ActionProcess.Instance.SetError(error.Message);
                        result = false;
                    });
                    if (newRange != null)
                    {
                        if (getRange != null)
                        {
                            getRange(newRange);
                        }
                        offsetRow += count;
                        Marshal.ReleaseComObject(newRange);
                    }
                    Marshal.ReleaseComObject(range);
                }
            }
            return result;
        }

        internal void SetData()
        {
            if (duplicates.Count > 0)
            {
                // сортируем по возрастанию
                duplicates.Sort(new MergeDuplicateComparer());
                if (Options.Instance.AddDuplicateRowsToTheEnd)
                {
                    var rowsCount = 0;
                    duplicates.ForEach( d => rowsCount += d.RowsCount);

                    // One 1-based array holds all duplicate rows, filled range after range with
                    // startRow passed by ref. The block goes after the last master row.
                    var values = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, masterTable.Columns.Count }, new int[] { 1, 1 });
                    int startRow = 1;
                    duplicates.ForEach(d => d.CopyValuesTo(values, ref startRow));
                    if (getInsertRange(masterTable.RowsCount, rowsCount, range =>
                    {
                        range.Value = values;
                        ExcelHelper.FillBackground(range, Options.Instance.SetColorForAdditionalRows ? Options.Instance.AdditionalRowsColor : Color.Empty);
                    }))
                    {
                        // Counts and table size change only when the insert succeeded.
                        ActionProcess.Instance.Statistic.AddedRows += rowsCount;
                        masterTable.UpdateSize(rowsCount, 0);
                    }
                    values = null;
                }
                else
                {
                    // Ranges are inserted in ascending MasterID order, which the growing offset in
                    // getInsertRange relies on. The first failed insert stops the rest.
                    foreach (var d in duplicates)
                    {
                        if (d.RowsCount > 0)
                        {
                            // вставляем под каждой строкой
                            if (getInsertRange(d.MasterID, d.RowsCount, range =>
                            {
                                d.SetData(range);
                            }) == false)
                                break;
                            ActionProcess.Instance.Statistic.AddedRows += d.RowsCount;
                            masterTable.UpdateSize(d.RowsCount, 0);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
