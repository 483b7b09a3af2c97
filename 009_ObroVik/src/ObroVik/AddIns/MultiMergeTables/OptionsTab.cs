using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;

using Excel = Microsoft.Office.Interop.Excel;


namespace ObroVik.AddIns.MultiMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class OptionsTab : CustomTab
    {
    }
}
