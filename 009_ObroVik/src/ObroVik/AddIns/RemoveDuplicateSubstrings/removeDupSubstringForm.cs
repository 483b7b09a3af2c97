using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using strings = ObroVik.AddIns.RemoveDuplicateSubstrings.Localization.strings;

namespace ObroVik.AddIns.RemoveDuplicateSubstrings
{
    public partial class removeDupSubstringForm
    {
        /// <summary>
        /// The range box must name a range, on a sheet that is not protected.
        /// </summary>
        private bool CheckRange()
        {
            Range range = selectRangeControllerItem.GetRange();
            if (range == null)
            {
                Messages.ShowWarning(AddinImages.remove_duplicate_substrings_16_64, Templates.Localization.messages.WarningSelectValidRange, strings.ProductNameShort);
                return false;
            }
            return !AddinManager.Getinstance().CheckWorksheetIsProtected(range);
        }
    }
}
