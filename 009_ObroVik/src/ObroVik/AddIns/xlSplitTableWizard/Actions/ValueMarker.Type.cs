using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSplitTableWizard.Actions
{
    internal sealed partial class ValueMarker
    {
        public readonly Excel.XlCellType SpecialCellsType;
    }
}
