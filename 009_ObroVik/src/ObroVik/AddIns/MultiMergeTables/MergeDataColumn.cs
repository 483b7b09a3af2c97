/*
 * One column of a merge table, backed by a one-based, single-column object buffer. InitData loads
 * the buffer from the worksheet below the header rows. SetValue writes merged values into it and
 * marks changed cells in a parallel buffer of differences. SetData writes both buffers back to the
 * sheet, colouring the changed cells. ReleaseData and Dispose drop the buffers, and Dispose also
 * releases the COM range, so InitData must run again before values are read.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Excel = Microsoft.Office.Interop.Excel;
using CvErr = ObroVik.AddIns.Common.ExcelHelper;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace ObroVik.AddIns.MultiMergeTables {

    [Serializable]    
    [ComVisible(false)]
    public class MergeDataColumn
    {
        private string displayName = string.Empty;
        private string defaultName = string.Empty;
        private string firstRow = string.Empty;
        /// <summary>
        /// Marker placed in the differences buffer for each changed cell; it only needs to be a
        /// non-null constant so that Excel's constant-cell lookup can find it later.
        /// </summary>
        private object diffValue = 1;
        private string text;
        private bool released;

        private MergeTable owner;
        /// <summary>
        /// Range for this column, taken by SetColumn and released through Marshal in Dispose.
        /// </summary>
        private Excel.Range column;
        /// <summary>
        /// Row-major buffer with lower bounds of 1 in both dimensions, so indexes match Excel's
        /// Value2 layout; column index is always 1.
        /// </summary>
        private object[,] values;
        private string numberFormat;
        /// <summary>
        /// Same shape as values; it holds diffValue where SetValue saw a change and null everywhere
        /// else.
        /// </summary>
        private object[,] differences;
        private int diffCount;

        #region Internal properites

        /// <summary>
        /// Used by merge code to read lookup cells by row ID, for example Values[row.ID, 1].
        /// </summary>
        internal object[,] Values
        {
            get { return values; }
        }
        #endregion
        #region Public properties
        public int ID
        {
            get;
            set;
        }
        [JsonIgnore]
        [XmlIgnore]
        public int RowsCount
        {
            get;
            set;
        }
        [JsonIgnore]
        [XmlIgnore]
        public bool IsNew
        {
            get;
            set;
        }
        [JsonIgnore]
        [XmlIgnore]
        public bool Hidden
        {
            get;
            set;
        }
        #endregion
        #region Adding rows
        /// <summary>
        /// Grows the buffer to rowsCount rows and copies the existing rows into the front of the
        /// new buffer; rowsCount must be at least the current length or the copy fails. RowsCount
        /// is left unchanged here.
        /// </summary>
        internal void AddRows(int rowsCount) {
            object[,] rValues = (object[,])Array.CreateInstance(typeof(object), new int[2] { rowsCount, 1 }, new int[2] { 1, 1 });
            Array.Copy(values, 1, rValues, 1, values.GetLength(0));

            values = rValues;
        }
        #endregion
        #region interface to put in XML Options
        /// <summary>
        /// Name and Text read the same backing field, so renaming through Name also changes the
        /// header caption that setData writes for new columns.
        /// </summary>
        public string Name
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        public string EditName { get; set; }
        public string Text
        {
            get
            {
                return text;
            }
        }
        [JsonIgnore]
        [XmlIgnore]
        public string Content {
            // Content is stored in the firstRow field, which nothing else in this class reads.
            get { return firstRow; }
            set { firstRow = value; }
        }
        public string NumberFormat
        {
            get
            {
                return numberFormat;
            }
        }
        #endregion

        public override string ToString() {
            return Name;
        }
        public MergeDataColumn() { 
        }
        /// <summary>
        /// Wraps an existing sheet column; values stay null until InitData loads them.
        /// </summary>
        internal MergeDataColumn(MergeTable table, Excel.Range m_column, int id, Excel.XlReferenceStyle refStyle, bool hidden)
        {
            owner = table;
            ID = id;
            IsNew = false;
            released = false;

            int col = table.FirstColumnID;

            Hidden = hidden;
            SetColumn(m_column);
        }
        /// <summary>
        /// Creates a column that does not yet exist on the sheet, with an empty buffer of rowsCount
        /// rows; IsNew makes setData write the caption, apply the number format and autofit.
        /// </summary>
        internal MergeDataColumn(MergeTable table, int rowsCount, string caption, int id)
        {
            owner = table;
            text = caption;
            ID = id;
            RowsCount = rowsCount;
            IsNew = true;
            released = false;

            values = (object[,])Array.CreateInstance(typeof(object), new int[2] { rowsCount, 1 }, new int[2] { 1, 1 });
        }
        /// <summary>
        /// Loads the buffer only once: if values is already set, for example on a new column,
        /// nothing is read and any earlier differences buffer is kept.
        /// </summary>
        internal void InitData(bool checkDifferences = false)
        {
            if (!released)
            {
                if (values == null)
                {
                    // The body starts after the header rows; without a header it starts at the
                    // first row of the range.
                    int rowStart = owner.HasHeader ? owner.HeaderRowsCount : 0;

                    ExcelHelperLocal.GetBodyRange(column, rowStart, range => {
                        values = CvErr.GetValues(range);

                        ExcelHelperLocal.GetFirstCell(range, cell =>
                        {
                            // Remembers the first body cell's local number format so that callers
                            // can reuse it when formatting new columns.
                            numberFormat = cell.NumberFormatLocal as string;
                            return true;
                        });
                    });

                    RowsCount = values.GetLength(0);

                    if (checkDifferences)
                    {
                        // A fresh differences buffer also resets diffCount, so changes from an
                        // earlier pass are not counted twice.
                        differences = (object[,])Array.CreateInstance(typeof(object), new int[2] { RowsCount, 1 }, new int[2] { 1, 1 });
                        diffCount = 0;
                    }
                }
            }
        }


        /// <summary>
        /// Drops both buffers so the next InitData reads the sheet again; diffCount is not reset
        /// here.
        /// </summary>
        internal void ReleaseData()
        {
            values = null;
            differences = null;
        }

        #region Set Data

        /// <summary>
        /// After the write, the optional callback receives the column range, for example to apply
        /// extra formatting.
        /// </summary>
        internal void SetData(bool setDifferences, string format, Action<Excel.Range> advaction = null) {
            setData(setDifferences, format);
            if (advaction != null)
                advaction(column);
        }

        private void setData(bool setDifferences, string format) {
            if (values != null && column != null) {
                // A new column gets its caption written into the last header row.
                if (owner.HasHeader && IsNew) {
                    ExcelHelperLocal.GetCell(column, this.owner.HeaderRowsCount, cell => {
                        cell.set_Value(Type.Missing, Text);
                    });
                }
                int rowStart = owner.HasHeader ? this.owner.HeaderRowsCount : 0;

                ExcelHelperLocal.GetBodyRange(column, rowStart, range => {
                    // When differences are tracked and none were recorded, the whole write is
                    // skipped and DataChanged is not set.
                    if (diffCount > 0 || differences == null) {

                        if (setDifferences && differences != null && diffCount > 0) {
                            // A single-cell body with a change is simply coloured, because a
                            // constant-cell lookup on one cell would not limit itself to the
                            // marked cells.
                            if (range.Count == 1 && differences[1, 1] != null) {
                                CvErr.FillBackground(range, Options.Instance.UpdatedValuesColor);
                            } else {
                                ExcelHelperLocal.ClearContent(range);
                                // The marker buffer is written first so that only changed cells
                                // hold constants; those cells are then coloured, and the real
                                // values overwrite the markers while keeping the fill.
                                ExcelHelperLocal.SetValues(range, differences);
                                ExcelHelperLocal.GetSpecialCells(range, Excel.XlCellType.xlCellTypeConstants, diffRange =>
                                {
                                    CvErr.FillBackground(diffRange, Options.Instance.UpdatedValuesColor);
                                });
                            }
                        }

                        if (!string.IsNullOrEmpty(format) && IsNew) {
                            ExcelHelperLocal.SetNumberFormat(range, format);
                        }
                        owner.DataChanged = true;
                        ExcelHelperLocal.SetValues(range, values);
                        if (IsNew) {
                            column.AutoFit();
                        }                        
                    }
                });
            }
        }
        /// <summary>
        /// Returns true when the new value differs from the stored one. Decimals are converted to
        /// double on both sides so that, for example, 2.5m and 2.5 compare as equal. isDiff holds
        /// true when the values are equal, and two nulls also count as equal.
        /// </summary>
        internal bool SetValue(int row, int col, object value)
        {
            object val = values[row, col];
            if (val is decimal)
                val = Decimal.ToDouble((Decimal)val);
            if (value is decimal)
                value = Decimal.ToDouble((Decimal)value);

            bool isDiff = ((val != null) && (val.Equals(value))) || ((val == null) && (value == null));
            // Differences are recorded only when InitData created the buffer with checkDifferences
            // set.
            if (differences != null && isDiff == false)
            {
                owner.DataChanged = true;
                differences[row, col] = diffValue;
                diffCount++;
            }
            // An int value is treated as an Excel error code and stored as a CVErr object instead
            // of a number.
            if (value is int)
            {
                values[row, col] = ExcelHelperLocal.CreateCVErr((int)value);
            }
            else
                values[row, col] = value;
            return !isDiff;
        }
        #endregion

        #region Set Method Get Data Range
        /// <summary>
        /// With firstCell, the callback receives the first body cell (one row past the header
        /// offset); otherwise it receives the whole body range. A null callback makes the call a
        /// no-op.
        /// </summary>
        internal void GetDataRange(Action<Excel.Range> getData, bool firstCell = false)
        {
            int ColStart = owner.HasHeader ? this.owner.HeaderRowsCount : 0;
            if (firstCell)
            {
                ExcelHelperLocal.GetCell(column, ColStart + 1, cell =>
                {
                    if (getData != null)
                        getData(cell);
                });
            }
            else
            {
                ExcelHelperLocal.GetBodyRange(column, ColStart, range =>
                {
                    if (getData != null)
                        getData(range);
                });
            }
        }
        #endregion
        internal void SetColumn(Excel.Range m_column)
        {
            // A zero offset yields a separate Range object for the same cells, which this column
            // owns and later releases in Dispose.
            this.column = m_column.get_Offset(0);
        }
        internal void Dispose()
        {
            if (this.column != null) 
            {
                Marshal.ReleaseComObject(this.column);
            }
            this.values = null;
        }
    }
}
