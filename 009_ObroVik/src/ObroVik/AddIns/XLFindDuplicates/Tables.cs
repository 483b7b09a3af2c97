/*
 * Collects the row and column bounds of each list object (table) on a worksheet. Items stays null
 * when EnumListObjects never calls back.
 */
using ObroVik.AddIns.Common;
using System.Collections.Generic;


namespace ObroVik.AddIns.XLFindDuplicates
{
    using XL = Microsoft.Office.Interop.Excel;
    internal class Tables
    {
        public List<RangeBounds> Items { get; private set; }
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
