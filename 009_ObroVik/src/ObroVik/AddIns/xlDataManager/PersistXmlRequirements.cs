using System.Drawing;
using ObroVik.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class PersistXmlRequirements
    {
        /// <summary>
        /// A run on displayed text needs a range to read: with none, the user is warned and the start is refused.
        /// </summary>
        internal static bool IsStartForbidden(Excel.Range range, string title, Icon icon)
        {
            if (range != null)
                return false;
            Messages.ShowWarning(icon, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, title);
            return true;
        }
    }
}
