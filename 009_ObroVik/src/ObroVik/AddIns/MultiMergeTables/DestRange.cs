/*
 * Tracks a destination area anchored at a top-left cell and turns it into an Excel range for
 * selection. The area grows by whole rows and columns each time AddEmptyRow or AddEmptyColumn is
 * called. The limit checks let a caller test, before growing, whether adding rows or columns to a
 * range would pass the worksheet ceiling for the running application's version.
 */
namespace ObroVik.AddIns.MultiMergeTables
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal sealed class DestRange
    {
        /// <summary>
        /// Counts of rows and columns added so far. Zero means none yet, and GetRange then sizes
        /// that side as one cell.
        /// </summary>
        private int rangeRowsCount;
        private int rangeColumnsCount;
        private Microsoft.Office.Interop.Excel.Range baseTopLeftCell;
        private Microsoft.Office.Interop.Excel.Range topLeftCell;

        internal DestRange(Microsoft.Office.Interop.Excel.Range topLeft)
        {
            this.topLeftCell = topLeft;
            this.baseTopLeftCell = topLeft;
            this.rangeRowsCount = 0;
            this.rangeColumnsCount = 0;
        }

        public void Dispose()
        {
            if (this.topLeftCell != null)
            {
                Marshal.ReleaseComObject(this.topLeftCell);
            }
            if (this.baseTopLeftCell != null)
            {
                Marshal.ReleaseComObject(this.baseTopLeftCell);
            }
        }

        /// <summary>
        /// Sizes the range from the anchor and treats a zero count as 1: after two AddEmptyRow
        /// calls and no AddEmptyColumn it yields a 2 by 1 range. Resize hands back a new Range,
        /// which the caller must release.
        /// </summary>
        internal Microsoft.Office.Interop.Excel.Range GetRange()
        {
            return this.baseTopLeftCell.Resize[(this.rangeRowsCount > 0) ? this.rangeRowsCount : 1, (this.rangeColumnsCount > 0) ? this.rangeColumnsCount : 1];
        }

        internal void SelectRange()
        {
            Microsoft.Office.Interop.Excel.Range range = this.GetRange();
            // Selection failures are logged and swallowed. The temporary range is released in
            // finally on both paths.
            try
            {
                if (range != null)
                {
                    ObroVik.AddIns.Common.ExcelHelper.RangeSelect(range);
                }
            }
            catch (Exception exception)
            {
                AddinManager.Logger.AddException("SelectRange", exception);
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ SelectRange Error: " + exception.Message, null);
            }
            finally
            {
                if (range != null)
                {
                    Marshal.ReleaseComObject(range);
                    range = null;
                }
            }
        }

        /// <summary>
        /// Returns true when the range's current row count plus countRows is above the ceiling. If
        /// Rows comes back null, the answer is false.
        /// </summary>
        internal bool IsExceedsLimitRows(Microsoft.Office.Interop.Excel.Range rng, int countRows)
        {
            bool flag = false;
            Microsoft.Office.Interop.Excel.Range rows = rng.Rows;
            if (rows != null)
            {
                try
                {
                    // The ceiling is 0x100000 rows, lowered to 0x4000 when appVersion is older
                    // than adxExcel2007. For example, a 10-row range plus 0x100000 - 5 new rows
                    // exceeds it.
                    int num = 0x100000;
                    int count = rows.Count;
                    if (ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion < ObroVik.AddIns.XL.ExcelVersion.adxExcel2007)
                    {
                        num = 0x4000;
                    }
                    if ((countRows + count) > num)
                    {
                        flag = true;
                    }
                    return flag;
                }
                finally
                {
                    Marshal.ReleaseComObject(rows);
                }
            }
            return flag;
        }

        /// <summary>
        /// Same test for columns: the ceiling is 0x4000, or 0x100 before adxExcel2007, compared
        /// with the existing columns plus countColumns.
        /// </summary>
        internal bool IsExceedsLimitColumns(Microsoft.Office.Interop.Excel.Range rng, int countColumns)
        {
            bool flag = false;
            Microsoft.Office.Interop.Excel.Range columns = rng.Columns;
            if (columns != null)
            {
                try
                {
                    int num = 0x4000;
                    int count = columns.Count;
                    if (ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion < ObroVik.AddIns.XL.ExcelVersion.adxExcel2007)
                    {
                        num = 0x100;
                    }
                    if ((count + countColumns) > num)
                    {
                        flag = true;
                    }
                    return flag;
                }
                finally
                {
                    Marshal.ReleaseComObject(columns);
                }
            }
            return flag;
        }

        /// <summary>
        /// Only the counter grows; no cells are written. GetRange shows the new size on its next
        /// call.
        /// </summary>
        internal void AddEmptyRow()
        {
            this.rangeRowsCount++;
        }

        internal void AddEmptyColumn()
        {
            this.rangeColumnsCount++;
        }
    }
}
