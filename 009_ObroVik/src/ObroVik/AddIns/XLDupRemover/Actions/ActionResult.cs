/*
 * Holds the outcome of one action: three row counts and up to three Excel ranges, which it can
 * select again in the workbook afterwards. Each range property owns its COM object, and its setter
 * releases the object it held before. Clear and Dispose set every range property to null, which
 * frees all three through those setters. The constructor calls Clear, so a new instance starts
 * with zero counts and no ranges.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    [ComVisible(false)]
    internal sealed class ActionResult
    {
        /// <summary>
        /// These fields are written only through the properties below, so any range stored here is
        /// released when it is replaced or cleared.
        /// </summary>
        Excel.Range dataRange1;
        Excel.Range dataRange2;
        Excel.Range copyDestRange;

        public ActionResult()
        {
            Clear();
        }

        public void Dispose()
        {
            this.DataRange1 = null;
            this.DataRange2 = null;
            this.CopyDestRange = null;
        }

        public int OriginalRowsCount { get; set; }

        public int ResultRowsCount { get; set; }

        public int EmptyValueRowsCount { get; set; }

        public Excel.Range DataRange1
        {
            get => dataRange1;
            set
            {
                // The old range is released before the new one is stored, so setting null frees
                // the current range and leaves the field empty.
                if (dataRange1 != null) Marshal.ReleaseComObject(dataRange1);
                dataRange1 = value;
            }
        }

        public Excel.Range DataRange2
        {
            get => dataRange2;
            set
            {
                if (dataRange2 != null) Marshal.ReleaseComObject(dataRange2);
                dataRange2 = value;
            }
        }

        public Excel.Range CopyDestRange
        {
            get => copyDestRange;
            set
            {
                if (copyDestRange != null) Marshal.ReleaseComObject(copyDestRange);
                copyDestRange = value;
            }
        }

        /// <summary>
        /// Activates the range's worksheet first, since Excel selects cells only on the active
        /// sheet. A range inside a table selects the whole table range instead of the given cells.
        /// Null leaves the selection unchanged, and the worksheet, list object and table range
        /// fetched here are released after use.
        /// </summary>
        private void SelectRange(Excel.Range ARange)
        {
            if (ARange != null)
            {
                var ws = ARange.Worksheet;
                if (ws != null)
                {
                    adxWorksheetUtils.Activate(ARange.Worksheet);
                    Marshal.ReleaseComObject(ws);
                }

                if (adxRangeUtils.HasListObject(ARange))
                {
                    Object lo = adxRangeUtils.GetListObject(ARange);
                    if (lo != null)
                    {
                        var rg = adxListObjectUtils.Get_Range(lo);
                        if (rg != null)
                        {
                            rg.Select();
                            Marshal.ReleaseComObject(rg);
                        }
                        Marshal.ReleaseComObject(lo);
                    }
                } else ARange.Select();
            }
        }

        /// <summary>
        /// DataRange2 is selected first and DataRange1 second. When both are set, the DataRange1
        /// selection is the one Excel shows last.
        /// </summary>
        public void SelectRanges()
        {
            SelectRange(DataRange2);
            if (DataRange1 != null)
            {
                adxRangeUtils.SelectRange(DataRange1);
            }
        }

        public void SelectDestinationRange()
        {
            SelectRange(CopyDestRange);
        }

        public void Clear()
        {
            OriginalRowsCount = 0;
            EmptyValueRowsCount = 0;
            DataRange1 = null;
            DataRange2 = null;
            CopyDestRange = null;
        }
    }
}
