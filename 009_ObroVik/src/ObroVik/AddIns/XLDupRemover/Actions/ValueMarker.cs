/*
 * Immutable holder that pairs an Excel SpecialCells cell type and value filter with an associated
 * Value, all set once in the constructor.
 */
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{ 
    [ComVisible(false)]
    internal sealed class ValueMarker
    {
        /// <summary>
        /// The filter is stored as object to match the optional object parameter of
        /// Range.SpecialCells. Callers outside the class can only use the public overload, which
        /// boxes an XlSpecialCellsValue.
        /// </summary>
        private ValueMarker(Excel.XlCellType SpecialCellsType, object SpecialCellsValue, object Value)
        {
            this.Value = Value;
            this.SpecialCellsType = SpecialCellsType;
            this.SpecialCellsValue = SpecialCellsValue;
        }

        public ValueMarker(Excel.XlCellType SpecialCellsType, Excel.XlSpecialCellsValue SpecialCellsValue, object Value)
            : this(SpecialCellsType, (object)SpecialCellsValue, Value)
        {
        }

        public readonly object Value;
        public readonly Excel.XlCellType SpecialCellsType;
        public readonly object SpecialCellsValue;
    }
}
