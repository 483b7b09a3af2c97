/*
 * Immutable description of a cell selection: a cell type, an optional special-cells value and a
 * value. The one-argument constructor fills the special-cells value with Type.Missing, the interop
 * marker for an omitted optional argument, and leaves Value null.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSplitTableWizard.Actions
{
    internal sealed partial class ValueMarker
    {
        public readonly object Value;
        public readonly object SpecialCellsValue;
        private ValueMarker(Excel.XlCellType SpecialCellsType, object SpecialCellsValue, object Value)
        {
            this.Value = Value;
            this.SpecialCellsType = SpecialCellsType;
            this.SpecialCellsValue = SpecialCellsValue;
        }
        public ValueMarker(Excel.XlCellType SpecialCellsType, Excel.XlSpecialCellsValue SpecialCellsValue, object Value)
            : this(SpecialCellsType, SpecialCellsValue as object, Value)
        { }
        public ValueMarker(Excel.XlCellType SpecialCellsType)
            : this(SpecialCellsType, System.Type.Missing, null)
        { }
    }
}
