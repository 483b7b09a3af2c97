/*
 * Holds one column of a merge table: its Excel range, a 1-based object[rows,1] buffer of body
 * values, and an optional buffer of the same shape that flags changed rows. An existing column
 * loads its values lazily through InitData, skipping header rows, while a new column starts with
 * an empty buffer of a given size. SetValue writes into the buffer and counts changes. SetData
 * writes the buffer back, marks changed cells with the update color, formats and autofits new
 * columns, and Dispose releases the COM range.
 */
using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeDataColumn
    {
        private string displayName = string.Empty;
        private string text;

        private string defaultName = string.Empty;

        private bool released;
        private string firstRow = string.Empty;
        private MergeTable owner;

        /// <summary>
        /// This class's own Range reference, made in SetColumn and released in Dispose.
        /// </summary>
        private Excel.Range column;
        private object[,] values;

        private string  numberFormat;
        /// <summary>
        /// Same shape as values; a non-null entry marks a changed row. It exists only after
        /// InitData(true), and without it SetValue does not track changes.
        /// </summary>
        private object[,] differences;

        private int diffCount = 0;
        /// <summary>
        /// The marker SetValue stores in differences; setData later picks the marked cells out as
        /// constants.
        /// </summary>
        private object diffValue = 1;

        internal int ID
        {
            get;
            private set;
        }

        internal int RowsCount
        {
            get;
            private set;
        }

        internal bool IsNew
        {
            get;
            private set;
        }

        internal bool Hidden
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the live buffer, so writes made through it bypass change tracking and
        /// DataChanged.
        /// </summary>
        internal Object[,] Values
        {
            get { return values; }
        }

        /// <summary>
        /// Name and Text share one field, so setting Name also changes the header caption that
        /// setData writes for new columns.
        /// </summary>
        internal string Name
        {
            get { return text; }
            set { text = value; }
        }

        internal string EditName
        {
            get;
            set;
        }

        internal string Text
        {
            get { return text; }
        }

        internal string Content
        {
            get { return firstRow; }
            set { firstRow = value; }
        }

        internal string NumberFormat
        {
            get { return numberFormat; }
        }

        public override string ToString()
        {
            return Name;
        }

        internal MergeDataColumn(MergeTable table, Excel.Range m_column, int id, Excel.XlReferenceStyle refStyle, bool hidden)
        {
            owner = table;
            ID = id;
            IsNew = false;
            released = false;

            int firstIndex = table.FirstColumnID;
            Hidden = hidden;
            SetColumn(m_column);
        }

        /// <summary>
        /// The array is created with lower bounds of 1 so rows index 1..rowsCount, the same as the
        /// arrays that Excel range values use.
        /// </summary>
        internal MergeDataColumn(MergeTable table, int rowsCount, string caption, int id)
        {
            owner = table;
            text = caption;
            ID = id;
            RowsCount = rowsCount;
            IsNew = true;
            released = false;
            values = (Object[,])Array.CreateInstance(typeof(Object), new int[] { rowsCount, 1 }, new int[] { 1, 1 });
        }

        /// <summary>
        /// Loads only once: while values is non-null the call does nothing, so ReleaseData must run
        /// before a reload. The number format is taken from the first body cell, and RowsCount
        /// comes from the loaded row count.
        /// </summary>
        internal void InitData(bool checkDifferences = false)
        {
            if (!released && values == null)
            {
                int headerRows = owner.HasHeader ? owner.HeaderRowsCount : 0;
                
                ExcelHelper.GetBodyRange(column, headerRows, delegate(Excel.Range range)
                {
                    values = ExcelHelper.GetValues(range);
                    ExcelHelper.GetFirstCell(range, delegate(Excel.Range cell)
                    {
                        numberFormat = cell.NumberFormatLocal as string;
                        return true;
                    });
                });

                RowsCount = values.GetLength(0);
                if (checkDifferences)
                {
                    // A fresh change buffer and a zero count are made on every load with tracking,
                    // so marks from earlier loads never carry over.
                    differences = (Object[,])Array.CreateInstance(typeof(Object), new int[] { RowsCount, 1 }, new int[] { 1, 1 });
                    diffCount = 0;
                }
            }
        }

        /// <summary>
        /// Clears both buffers so the next InitData reloads from the sheet; the column range stays
        /// held.
        /// </summary>
        internal void ReleaseData()
        {
            values = differences = null;
        }

        /// <summary>
        /// advaction receives the whole column range, including headers, after the data has been
        /// written.
        /// </summary>
        internal void SetData(bool setDifferences, string format, Action<Excel.Range> advaction)
        {
            setData(setDifferences, format);
            if (advaction != null)
            {
                advaction(column);
            }
        }

        private void setData(bool setDifferences, string format)
        {
            // Set headers and data for column
            if (values != null && column != null)
            {
                // A caption is written only for new columns, into row HeaderRowsCount of the
                // column, which is the last header row since the body starts at headerRows + 1.
                if (owner.HasHeader && IsNew)
                {
                    ExcelHelper.GetCell(column, owner.HeaderRowsCount, delegate(Excel.Range cell)
                    {
                        cell.set_Value(Type.Missing, Text);
                    });
                }

                int headerRows = owner.HasHeader ? owner.HeaderRowsCount : 0;
                ExcelHelper.GetBodyRange(column, headerRows, delegate(Excel.Range range)
                {
                    // When tracking is on and nothing changed, the write is skipped; when tracking
                    // is off, the buffer is always written.
                    if (diffCount > 0 || differences == null)
                    {
                        // Color background of changed cells 
                        if (setDifferences && differences != null && diffCount > 0)
                        {
                            // A single cell is colored directly when its one entry is marked.
                            if (range.Count == 1 && differences[1, 1] != null)
                            {
                                // For only one cell - ignore different address modes
                                ExcelHelper.FillBackground(range, Options.Instance.UpdatedValuesColor);
                            }
                            else
                            {
                                // Clearing the body and then writing the markers leaves constants
                                // only in changed cells, so SpecialCells picks exactly those for
                                // coloring; the real values then overwrite the markers below, so
                                // this order must be kept.
                                ExcelHelper.ClearContent(range);
                                ExcelHelper.SetValues(range, differences);
                                ExcelHelper.GetSpecialCells(range, Excel.XlCellType.xlCellTypeConstants, delegate(Excel.Range diffRange)
                                {
                                    ExcelHelper.FillBackground(diffRange, Options.Instance.UpdatedValuesColor);
                                });
                            }
                        }

                        // Set NumberFormat if it's new or empty only
                        if (!String.IsNullOrEmpty(format) && this.IsNew)
                        {  
                            ExcelHelper.SetNumberFormat(range, format);
                        }
                        
                        // Any write here flags the table as changed, including untracked writes.
                        owner.DataChanged = true;
                        ExcelHelper.SetValues(range, values);

                        // Autofit new columns
                        if (IsNew) column.AutoFit();
                    }
                });
            }
        }

        /// <summary>
        /// Stores value at a 1-based [row, col] and returns whether it differs from the current
        /// one. Decimals become doubles before the comparison, so 5m and 5.0 compare equal and are
        /// not counted. An Int32 value is treated as an error code and stored as a CVErr, though it
        /// is compared as the raw int.
        /// </summary>
        internal bool SetValue(int row, int col, object value)
        {
            object cur = values[row, col];

            // check and convert values like "1.0" -> "1"
            if (cur is decimal)
            {
                cur = decimal.ToDouble((decimal)cur);
            }
            if (value is decimal)
            {
                value = decimal.ToDouble((decimal)value);
            }

            bool diff = (cur != null ? !cur.Equals(value) : value != null);
            if (differences != null && diff)
            {
                owner.DataChanged = true;
                differences[row, col] = diffValue;
                diffCount++;
            }
            if (value is Int32)
            {
                values[row, col] = ExcelHelper.CreateCVErr((int)value);
            }
            else
            {
                values[row, col] = value;
            }

            return diff;
        }

        /// <summary>
        /// With firstCell set, the callback gets the single cell at row headerRows + 1, the first
        /// body row; otherwise it gets the whole body. A null callback is skipped.
        /// </summary>
        internal void GetDataRange(Action<Excel.Range> getData, bool firstCell = false)
        {
            int headerRows = owner.HasHeader ? owner.HeaderRowsCount : 0;
            if (firstCell)
            {
                ExcelHelper.GetCell(column, headerRows + 1, delegate(Excel.Range cell)
                {
                    if (getData != null) getData(cell);
                });
            }
            else
            {
                ExcelHelper.GetBodyRange(column, headerRows, delegate(Excel.Range range)
                {
                    if (getData != null) getData(range);
                });
            }
        }

        /// <summary>
        /// A zero offset gives a new Range over the same cells, so this object holds a reference
        /// separate from the caller's m_column.
        /// </summary>
        internal void SetColumn(Excel.Range m_column)
        {
            column = m_column.get_Offset(0, Type.Missing);
        }

        internal void Dispose()
        {
            if (column != null)
            {
                Marshal.ReleaseComObject(column);
            }
            values = null;
        }
    }
}
