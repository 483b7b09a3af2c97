/*
 * Nests a value type inside DrwWizard whose only member holds an Excel interop Range.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLDupRemover
{
    public partial class DrwWizard : AdxHelper.FloatingForm
    {
        internal struct RangeRec
        {
            public Microsoft.Office.Interop.Excel.Range Range { get; set; }
        }
    }
}
