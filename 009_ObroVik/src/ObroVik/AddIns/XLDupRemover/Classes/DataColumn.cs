/*
 * Models one column of a TableWithColumns: either bound to an Excel column range or created new
 * with a caption and an empty buffer. InitData loads the cells below the owner's header rows, on
 * demand, into a 1-based rows-by-1 array and records the number format of the first body cell.
 * ReleaseData drops the cached arrays but keeps the range, so a later InitData reloads them.
 * Dispose also releases the COM range. Wrapper<T> is a plain holder for a single value.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    [Serializable]
    [ComVisible(false)]
    public class DataColumn
    {
        private string displayName = string.Empty;
        private string defaultName = string.Empty;
        private string text;

        public int ID { get; set; }

        public int RowsCount { get; set; }

        public bool IsNew { get; set; }

        public bool Hidden { get; set; }

        bool released;
        TableWithColumns owner;

        public DataColumn()
        {
        }
        /// <summary>
        /// Only stores the range and settings; no cell values are read until InitData.
        /// </summary>
        internal DataColumn(TableWithColumns table, Excel.Range m_column, int id, Excel.XlReferenceStyle refStyle, bool hidden)
        {
            owner = table;
            ID = id;
            IsNew = false;
            released = false;
            int firstColumnID = table.FirstColumnID;

            Hidden = hidden;

            this.SetColumn(m_column);
        }
        /// <summary>
        /// A new column has no Excel range; its buffer is 1-based to match Excel's value arrays, so
        /// rowsCount 3 gives indices [1..3, 1].
        /// </summary>
        internal DataColumn(TableWithColumns table, int rowsCount, string caption, int id)
        {
            owner = table;
            this.text = caption;
            RowsCount = rowsCount;
            IsNew = true;
            released = false;
            values = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, 1 }, new int[] { 1, 1 });
        }
        /// <summary>
        /// Loads only when nothing is cached and the column is not released, so repeated calls cost
        /// nothing. Without a header, the body starts at the first row. RowsCount comes from the
        /// loaded array, and differences gets the same shape when requested.
        /// </summary>
        internal void InitData(bool checkDifferences = false)
        {
            if (!(released) && (values == null))
            {
                int headerRowsCount = owner.HasHeader ? owner.HeaderRowsCount : 0;
                ExcelHelperLocal.GetBodyRange(column, headerRowsCount, new Action<Excel.Range>(range =>
                {
                    values = ExcelHelper.GetValues(range);
                    ExcelHelperLocal.GetFirstCell(range, new Func<Excel.Range, bool>(cell =>
                    {
                        // The cast yields null when Excel returns a non-string format value.
                        this.numberFormat = cell.NumberFormatLocal as String;
                        return true;
                    }));
                }));

                RowsCount = values.GetLength(0);

                if (checkDifferences)
                    differences = (object[,])Array.CreateInstance(typeof(object), new int[] { RowsCount, 1 }, new int[] { 1, 1 });
            }
        }

        /// <summary>
        /// rowsCount is the new total and must be at least the current count. For example, 3
        /// existing rows and AddRows(5) keep rows 1–3 and add empty rows 4–5.
        /// </summary>
        internal void AddRows(int rowsCount)
        {
            var newRows = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, 1 }, new int[] { 1, 1 });

            Array.Copy(values, 1, newRows, 1, values.GetLength(0));

            values = newRows;
        }
        internal void ReleaseData()
        {
            values = null;
            differences = null;
        }
        /// <summary>
        /// Passes either the first body cell (row headerRowsCount + 1) or the whole body to the
        /// callback; a null callback does nothing with the range.
        /// </summary>
        internal void GetDataRange(Action<Excel.Range> getData, bool firstCell = false)
        {
            int headerRowsCount = owner.HasHeader ? owner.HeaderRowsCount : 0;

            if (firstCell)
                ExcelHelperLocal.GetCell(column, headerRowsCount + 1, new Action<Excel.Range>(cell =>
                {
                    if (getData != null)
                        getData(cell);
                }));
            else
                ExcelHelperLocal.GetBodyRange(column, headerRowsCount, new Action<Excel.Range>(range =>
                {
                    if (getData != null)
                        getData(range);
                }));
        }

        string firstRow = String.Empty;

        /// <summary>
        /// A zero row offset keeps the same cells; this object's range is the one Dispose releases.
        /// </summary>
        internal void SetColumn(Excel.Range m_column)
        {
            column = m_column.Offset[0];
        }
        /// <summary>
        /// Clears values but not differences; unlike ReleaseData, it also gives up the range, so
        /// the column cannot reload afterwards.
        /// </summary>
        internal void Dispose()
        {
            if (column != null)
                Marshal.ReleaseComObject(column);

            values = null;
        }
        /// <summary>
        /// Name and Text share one field. For bound columns it stays null until Name is set.
        /// </summary>
        public string Name { get => text; set => text = value; }
        public string EditName { get; set; }
        object[,] values;
        public string Text
        {
            get => text;
        }
        public string Content { get => firstRow; set => firstRow = value; }
        internal object[,] Values => values;
        public string NumberFormat => this.numberFormat;
        object diffValue = 1;
        Excel.Range column;
        string numberFormat;
        object[,] differences;
        public override string ToString()
        {
            return Name;
        }
    }
    [ComVisible(false)]
    class Wrapper<T>
    {
        internal T Value { get; set; }
    }
}
