using ObroVik.AddIns.Common;
using System.Collections.Generic;

using XL = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLFindDuplicates
{
    internal class Tables
    {
        public List<RangeBounds> Items { get; private set; }
        /// <summary>
        /// Items stays null when the sheet has no tables.
        /// </summary>
        public Tables(XL._Worksheet sheet)
        {
            ExcelHelper.EnumListObjects(sheet, (lo, lr) =>
            {
                if (Items == null)
                    Items = new List<RangeBounds>();
                Items.Add(ExcelHelper.GetMetric(lr));
            });
        }
    }
}
