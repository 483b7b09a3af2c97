/*
 * Nests a private value type in swwWizard holding one Excel interop Range.
 */
namespace ObroVik.AddIns.xlSplitTableWizard
{
    public partial class swwWizard : AdxHelper.FloatingForm
    {
        private struct RangeRec
        {
            public Microsoft.Office.Interop.Excel.Range Range { get; set; }
        }
    }
}
