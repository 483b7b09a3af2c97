/*
 * Models one column of an Excel table owned by a TableWithColumns, either bound to a worksheet
 * range or created new with a caption and an empty value array. Bound columns load their cells
 * lazily: InitData reads the body below any header rows into a one-based two-dimensional array and
 * records the local number format of the first body cell. ReleaseData drops the cached arrays so a
 * later InitData reads the sheet again. Dispose releases the COM range, so the column must not be
 * used for sheet access afterwards.
 */
namespace ObroVik.AddIns.xlSplitTableWizard {
    
    [System.Serializable][System.Runtime.InteropServices.ComVisible(false)]
    public partial class DataColumn {
        
        public int ID {get; set;}
        
        public int RowsCount {get; set;}
        
        public bool IsNew {get; set;}

        public bool Hidden {get; set;}

        /// <summary>
        /// Null until InitData runs for a bound column; new columns get an array at construction.
        /// </summary>
        internal object[,] Values {
            get {
                return this.values;
            }
        }
        
        /// <summary>
        /// Builds a one-column array of rowsCount rows with lower bounds 1 and copies the existing
        /// values into its start. rowsCount must be at least the current length, or the copy
        /// overruns the destination; RowsCount is left unchanged here.
        /// </summary>
        internal void AddRows(int rowsCount) {
            object[,] destinationArray = ((object[,])(System.Array.CreateInstance(typeof(object), new int[2] {rowsCount, 1}, new int[2] {1, 1})));
            System.Array.Copy(((System.Array)(this.values)), 1, ((System.Array)(destinationArray)), 1, this.values.GetLength(0));
            this.values = destinationArray;
        }
        
        /// <summary>
        /// Name and Text share the same backing field, so setting Name also changes Text.
        /// </summary>
        public string Name {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }
        
        public string EditName {get; set;}
        
        public string Text {
            get {
                return this.text;
            }
        }
        
        /// <summary>
        /// Content reads and writes the firstRow field, which starts as an empty string.
        /// </summary>
        public string Content {
            get {
                return this.firstRow;
            }
            set {
                this.firstRow = value;
            }
        }
        
        public string NumberFormat {
            get {
                return this.numberFormat;
            }
        }
        
        public override string ToString() {
            return this.Name;
        }
    }
}
namespace ObroVik.AddIns.xlSplitTableWizard {
    
    public partial class DataColumn {
        
        private string text;
        
        private bool released;
        
        private string displayName = string.Empty;
        
        private string defaultName = string.Empty;
        
        private TableWithColumns owner;
        
        private Microsoft.Office.Interop.Excel.Range column;
        
        private object[,] values;
        
        private string firstRow = string.Empty;

        private string numberFormat;

        private object[,] differences;

        private object diffValue = 1;

        public DataColumn() {
        }

        /// <summary>
        /// Bound column: values stay null until InitData, which reads them through the stored
        /// range.
        /// </summary>
        internal DataColumn(TableWithColumns table, Microsoft.Office.Interop.Excel.Range m_column, int id, Microsoft.Office.Interop.Excel.XlReferenceStyle refStyle, bool hidden) 
        {
            this.owner = table;
            this.ID = id;
            this.IsNew = false;
            this.released = false;
            int tempInt = table.FirstColumnID;

            this.Hidden = hidden;
            this.SetColumn(m_column);
        }
        
        /// <summary>
        /// New column: no sheet range is stored, and the array of rowsCount rows uses lower bounds
        /// 1, matching the shape InitData produces.
        /// </summary>
        internal DataColumn(TableWithColumns table, int rowsCount, string caption, int id) {
            this.owner = table;
            this.text = caption;
            this.RowsCount = rowsCount;
            this.IsNew = true;
            this.released = false;
            this.values = ((object[,])(System.Array.CreateInstance(typeof(object), new int[2] {rowsCount, 1}, new int[2] {1, 1})));
        }
        
        /// <summary>
        /// Does nothing if values are already loaded, so a second call keeps the cached data. For
        /// example, with a header of two rows the body range starts after those two rows.
        /// </summary>
        internal void InitData(bool checkDifferences = false) {
            if ((this.released == false)) {
                if ((this.values == null)) {
                    int rowsOffset = (this.owner.HasHeader == true) ? this.owner.HeaderRowsCount : 0;
                    ExcelHelperLocal.GetBodyRange(this.column, rowsOffset,
                    range => {
                        this.values = ObroVik.AddIns.Common.ExcelHelper.GetValues(range);
                        ExcelHelperLocal.GetFirstCell(range, cell => {
                            numberFormat = (cell.NumberFormatLocal as string); return true;
                        });
                    });
                    // Requires the range callback to have run, since values is read without a null
                    // check.
                    this.RowsCount = this.values.GetLength(0);

                    if (checkDifferences) {
                        // The differences array matches the loaded row count and uses lower bounds
                        // 1.
                        this.differences = ((object[,])(System.Array.CreateInstance(typeof(object), new int[2] {RowsCount, 1}, new int[2] {1, 1})));
                    }
                }
            }
        }
        
        internal void ReleaseData() {
            this.values = null;
            this.differences = null;
        }
        
        /// <summary>
        /// With firstCell set, asks for index rowsOffset + 1, so with two header rows it requests
        /// index 3; otherwise passes the whole body range. A null callback is ignored.
        /// </summary>
        internal void GetDataRange(System.Action<Microsoft.Office.Interop.Excel.Range> getData, bool firstCell = false) {
            int rowsOffset = (this.owner.HasHeader == true) ? this.owner.HeaderRowsCount : 0;
            if (firstCell) {
                ExcelHelperLocal.GetCell(this.column, rowsOffset + 1, (cell) => {
                    if (getData != null) getData(cell);
                });
            } else {
                ExcelHelperLocal.GetBodyRange(this.column, rowsOffset, (range) => {
                    if (getData != null) getData(range);
                });
            }
        }
        
        internal void SetColumn(Microsoft.Office.Interop.Excel.Range m_column) {
            // Stores the range returned by Offset with a zero row shift and no column shift, not
            // the passed reference itself.
            this.column = m_column.get_Offset(0, System.Type.Missing);
        }
        
        internal void Dispose() {
            // Guarded because columns made by the caption constructor have no range.
            if ((this.column != null)) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.column);
            }
            this.values = null;
        }
    }
    
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Wrapper<T> {

        internal T Value { get; set; }
    }
}
