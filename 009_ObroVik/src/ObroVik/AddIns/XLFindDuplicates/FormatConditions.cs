/*
 * Collects the areas covered by conditional formatting in a range as row and column bounds, one
 * item per rule that reports an applies-to range. Callers can then ask which rule covers a cell,
 * or take all the bounds at once.
 */
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Linq;

using Excel = Microsoft.Office.Interop.Excel;
namespace ObroVik.AddIns.XLFindDuplicates
{
    internal class FormatConditions
    {
        public List<FormatCondition> Items = new List<FormatCondition>();
        public FormatConditions(Excel.Range range)
        {
            ExcelHelper.EnumFormatConditions(range, (cond, applies) =>
            {
                if (applies != null)
                    Items.Add(new FormatCondition(ExcelHelper.GetMetric(applies)));
            });
        }
        /// <summary>
        /// Returns the first rule whose bounds contain the cell, or null when there are no rules or
        /// none matches.
        /// </summary>
        public FormatCondition GetRule(int row, int column)
        {
            if (Items != null && Items.Count > 0)
                return Items.Find(r => { return r.Bounds.Contains(row, column); });
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no rules.
        /// </summary>
        public List<RangeBounds> GetItemsBounds()
        {
            if (Items != null && Items.Count > 0)
                return Items.Select(item => item.Bounds).ToList();
            return null;
        }
    }
    internal class FormatCondition
    {
        public readonly RangeBounds Bounds;
        public FormatCondition(RangeBounds bounds)
        {
            this.Bounds = bounds;
        }
    }
}
