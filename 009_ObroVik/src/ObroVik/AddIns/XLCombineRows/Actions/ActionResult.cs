/*
 * Holds the outcome of a row-combining run: row and group counts plus the Excel range that
 * received the result. SelectRanges selects that range, widening it to the whole Excel table when
 * it lies inside one, and Dispose releases the held COM range.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
    [ComVisible(false)]
    public sealed class ActionResult
    {
        public ActionResult()
        {
        }

        /// <summary>
        /// Releases the COM wrapper of ResultRange and nulls the property, so a second call does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (null != ResultRange)
            {
                Marshal.ReleaseComObject(ResultRange);
            }
            this.ResultRange = null;
        }

        public int OriginalRowsCount { get; set; }

        public int UniqueRowsCount { get; set; }

        public int DuplicateRowsCount { get; set; }

        public int CombinedDuplicateGroupsCount { get; set; }

        public Range ResultRange { get; set; }

        public void SelectRanges()
        {
            selectRange(ResultRange);
        }

        private void selectRange(Range aRange)
        {
            if (null != aRange)
            {
                // When the range sits inside a list object, the whole table range is selected
                // instead of only the given cells.
                if (adxRangeUtils.HasListObject(aRange))
                {
                    object listObject = null;
                    Range listRange = null;
                    try
                    {
                        listObject = adxRangeUtils.GetListObject(aRange);
                        listRange = adxListObjectUtils.Get_Range(listObject);
                        adxRangeUtils.SelectRange(listRange);
                    }
                    finally
                    {
                        if (null != listRange)
                        {
                            adxUtils.ReleaseComObject(listRange);
                        }
                        listRange = null;
                        if (null != listObject)
                        {
                            adxUtils.ReleaseComObject(listObject);
                        }
                        listObject = null;
                    }
                }
                else
                {
                    adxRangeUtils.SelectRange(aRange);
                }
            }
        }

        /// <summary>
        /// Resets the counts to zero and drops the range reference; unlike Dispose, it releases no
        /// COM object.
        /// </summary>
        public void Clear()
        {
            this.OriginalRowsCount = 0;
            this.UniqueRowsCount = 0;
            this.DuplicateRowsCount = 0;
            this.CombinedDuplicateGroupsCount = 0;
            this.ResultRange = null;
        }
    }
}
