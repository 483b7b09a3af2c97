using System.Collections.Generic;
using System.Drawing;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.RegexTools
{
    internal partial class RegexTools
    {
        /// <summary>
        /// Takes the item's data range for the run and checks it: a range is given; with the flags,
        /// its sheet is not protected, it holds data, it has no merged cells, it is one area. The
        /// user is told what fails.
        /// </summary>
        public bool CheckConditionBeforeRun(SelectRangeControllerItem item, string messageTitle, Icon messageIcon,
            bool checkProtected, bool checkData, bool checkMerged, bool checkOneArea)
        {
            dataRange = item.SelectedRange != null ? item.GetDataRange() : null;
            if (dataRange == null)
            {
                Messages.ShowWarning(messageIcon, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, messageTitle);
                return false;
            }
            var conditions = new List<LaunchConditions.lcKind>();
            if (checkProtected) conditions.Add(LaunchConditions.lcKind.ProtectedSheet);
            if (checkData) conditions.Add(LaunchConditions.lcKind.lcTableIsEmpty);
            if (checkMerged) conditions.Add(LaunchConditions.lcKind.lcNoMergedCells);
            if (checkOneArea) conditions.Add(LaunchConditions.lcKind.lcNonContiguousAreas);
            return LaunchConditions.Check(messageIcon, messageTitle, conditions.ToArray(), dataRange) == LaunchConditions.CheckResult.Continue;
        }
    }
}
