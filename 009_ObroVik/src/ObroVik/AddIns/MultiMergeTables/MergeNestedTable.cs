/*
 * Buffers the lookup rows counted by the master's UnmathRowsCount as new master rows. They are
 * held in a 1-based object array with one row per such lookup row and one column per master
 * column. Update calls UpdateColumn once per copied column, each time walking the lookup table's
 * unchecked rows in order. SetData then drops rows that never got a value and inserts the rest
 * below the selection with copied formats and fill.
 */
using System;
using System.Drawing;
using System.Linq;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.MultiMergeTables.Localization;

namespace ObroVik.AddIns.MultiMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MergeNestedTable
    {
        private object[,] values;   // значения добавляемых колонок
        private byte[] isEmpty;     // указывает на строки которые имеют значения
        /// <summary>
        /// Can be larger than the number of rows SetData finally inserts, since rows without values
        /// are dropped. Update uses it for the row-limit check.
        /// </summary>
        internal int RowsCount => rowsCount;

        private MergeTable masterTable;
        private SheetInfo si;
        /// <summary>
        /// 1-based index of the status column, which addNewColumns appends last, or -1 when no
        /// status column is used.
        /// </summary>
        private int statusColumn = -1;
        private bool updateStatus;
        private int rowsCount;

        internal MergeNestedTable(MergeTable master)
        {
            masterTable = master;
            si = master.SheetInfo;
            rowsCount = master.UnmathRowsCount;
            // With zero rows, values stays null and every later call does nothing.
            if (rowsCount > 0)
            {
                values = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, master.Columns.Count }, new int[] { 1, 1 });
                statusColumn = Options.Instance.AddStatusColumn ? values.GetLength(1) : -1;
                updateStatus = statusColumn >= 0;
                isEmpty = new Byte[rowsCount];
                Array.Clear(isEmpty, 0, rowsCount);
            }
        }

        internal void Dispose()
        {
            values = null;
            Utils.ReleaseMemory();
        }

        #region Update data
        internal void UpdateColumn(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn, bool checkBlankCell)
        {
            if (values != null)
            {
                var rowsCount = values.GetLength(0);
                if (rowsCount > 0)
                {
                    masterTable.DataChanged = true;
                }
                object value = null;

                // заполняем добавляемые строки
                var row = 1;
                // lrow indexes lookupColumn.Values, while row counts buffer rows; returning true
                // once the buffer is full ends the walk. Each call restarts at buffer row 1, so
                // the columns line up through EnumUnchecked yielding rows in the same order each
                // time.
                lookupTable.EnumUnchecked((linkRow, lrow) =>
                {
                    if (row <= rowsCount)
                    {
                        value = lookupColumn.Values[lrow, 1];
                        // Integer cell values are turned into Excel error values with CreateCVErr
                        // before being stored.
                        if (value is int)
                        {
                            values[row, masterID] = ExcelHelperLocal.CreateCVErr((int)value);
                        }
                        else
                        {
                            values[row, masterID] = value;
                        }
                        // A row is flagged 1 once any column gives it a non-null value; Normalize
                        // keeps only flagged rows.
                        if (checkBlankCell && value != null) isEmpty[row - 1] = 1;
                        if (updateStatus && statusColumn > 0)
                        {
                            values[row, statusColumn] = ui.IsNewRow;
                        }
                        row++;
                        return false;
                    }
                    else return true;
                });
                // The status text is written only on the first call, since every column call fills
                // the same rows.
                updateStatus = false;
            }
        }

        /// <summary>
        /// Rebuilds values from the flagged rows. With all rows flagged the array is kept, and with
        /// none it becomes null; otherwise flagged rows are copied in order. Example: 5 rows with
        /// rows 2 and 4 flagged become a 2-row array holding them as rows 1 and 2.
        /// </summary>
        private void Normalize()
        {
            if (values != null)
            {
                // проверяем какие-то ячейки были не пустые
                var colsCount = masterTable.Columns.Count;
                var emptyCount = isEmpty.Count(item => item == 1);
                if (emptyCount < rowsCount)
                {
                    if (emptyCount > 0)
                    {
                        // удаляем пустые строки
                        var v = (object[,])Array.CreateInstance(typeof(object), new int[] { emptyCount, colsCount }, new int[] { 1, 1 });
                        var count = 1;
                        for (var i = 1; i <= rowsCount; i++)
                        {
                            if (isEmpty[i - 1] == 1)
                            {
                                for (var c = 1; c <= colsCount; c++)
                                {
                                    v[count, c] = values[i, c];
                                }
                                count++;
                            }
                        }
                        values = v;
                    }
                    else values = null;
                }
            }
        }

        internal void SetData()
        {
            Normalize();
            if (values != null)
            {
                var rowsCount = values.GetLength(0);
                var colsCount = values.GetLength(1);

                // The sheet's free-row budget and the added-row statistic use the compacted row
                // count.
                si.AvailableRows -= rowsCount;
                ActionProcess.Instance.Statistic.AddedRows += rowsCount;
                if (rowsCount > 0 && colsCount > 0)
                {
                    // Values are set first, then formats are pasted from a selection range taken
                    // through GetResize, then the background is filled, so the fill is applied
                    // after the pasted formats.
                    var range = masterTable.Selection.Resize[Type.Missing, colsCount];
                    if (range != null)
                    {
                        // вставляем новые строки относительно верхней границей области данных
                        var newRange = ExcelHelperLocal.InsertRowsAfter(range, rowsCount, -1, error => { ActionProcess.Instance.SetError(error.Message); });
                        if (newRange != null)
                        {
                            // установили значения
                            newRange.Value = values;
                            // копируем форматы
                            var fromRange = ExcelHelperLocal.GetResize(masterTable.Selection, int.MaxValue, -1, 1, colsCount);
                            if (fromRange != null)
                            {
                                fromRange.Copy(Type.Missing);
                                newRange.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteFormats, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(fromRange);
                            }

                            ExcelHelper.FillBackground(newRange, Options.Instance.SetColorForAdditionalRows ? Options.Instance.AdditionalRowsColor : Color.Empty);
                            // The table size grows only when the new rows were actually inserted.
                            masterTable.UpdateSize(rowsCount, 0);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(newRange);
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    }
                }
            }
        }
        #endregion
    }
}
