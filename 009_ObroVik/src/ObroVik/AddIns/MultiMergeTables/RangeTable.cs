/*
 * Splits a range into an optional header row and a data body, both clipped to the worksheet's used
 * range. A range inside an Excel table takes its header and body from that table. Otherwise the
 * range's ListHeaderRows count decides where the header ends. Each property setter releases the
 * reference it held before storing the new value, so Dispose releases all three by setting them to
 * null.
 */
namespace ObroVik.AddIns.MultiMergeTables
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class RangeTable
    {
        /// <summary>
        /// Reachable both as this field and through HeaderRowRange. Assigning the field directly
        /// skips the release done in the setter.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range headerRowRange;
        private Microsoft.Office.Interop.Excel.Range dataBodyRange;
        private Microsoft.Office.Interop.Excel.Range actualRange;

        public Microsoft.Office.Interop.Excel.Range HeaderRowRange
        {
            get
            {
                return this.headerRowRange;
            }
            set
            {
                if (this.headerRowRange != null)
                {
                    Marshal.ReleaseComObject(this.headerRowRange);
                }
                this.headerRowRange = value;
            }
        }

        public Microsoft.Office.Interop.Excel.Range DataBodyRange
        {
            get
            {
                return this.dataBodyRange;
            }
            set
            {
                if (this.dataBodyRange != null)
                {
                    Marshal.ReleaseComObject(this.dataBodyRange);
                }
                this.dataBodyRange = value;
            }
        }

        public Microsoft.Office.Interop.Excel.Range ActualRange
        {
            get
            {
                return this.actualRange;
            }
            set
            {
                if (this.actualRange != null)
                {
                    Marshal.ReleaseComObject(this.actualRange);
                }
                this.actualRange = value;
            }
        }

        public RangeTable(Microsoft.Office.Interop.Excel.Range range)
        {
            Microsoft.Office.Interop.Excel.Worksheet worksheet = range.Worksheet;
            if (worksheet != null)
            {
                Microsoft.Office.Interop.Excel.Range usedRange = worksheet.UsedRange;
                if (usedRange != null)
                {
                    // ActualRange is the part of range inside the used range. If the worksheet or
                    // the used range is null, it stays null and no other property is set.
                    this.ActualRange = ObroVik.AddIns.XL.adxExcelUtils.Application.Intersect(range, usedRange);
                    Marshal.ReleaseComObject(usedRange);
                }
                Marshal.ReleaseComObject(worksheet);
            }
            if (this.ActualRange != null)
            {
                // A single empty cell counts as no table: only ActualRange is kept.
                if (ObroVik.AddIns.XL.adxRangeUtils.IsSingleCellRange(this.ActualRange) && !ObroVik.AddIns.XL.adxRangeUtils.RangeHasData(this.ActualRange))
                {
                    return;
                }
                object obj1 = null;
                // For a table, the header is taken only when the table shows one, and the body
                // only when it has at least one list row. The table object is released afterwards.
                if (ObroVik.AddIns.XL.adxRangeUtils.HasListObject(this.ActualRange))
                {
                    obj1 = ObroVik.AddIns.XL.adxRangeUtils.GetListObject(this.ActualRange);
                    if (ObroVik.AddIns.XL.adxListObjectUtils.HasHeaderRow(obj1))
                    {
                        this.HeaderRowRange = ObroVik.AddIns.XL.adxListObjectUtils.Get_HeaderRowRange(obj1);
                    }
                    if (ObroVik.AddIns.XL.adxListObjectUtils.GetListRowsCount(obj1) > 0)
                    {
                        this.DataBodyRange = ObroVik.AddIns.XL.adxListObjectUtils.Get_DataBodyRange(obj1);
                    }
                    Marshal.ReleaseComObject(obj1);
                }
                else
                {
                    // ListHeaderRows is how many leading rows Excel treats as headers. The header
                    // range kept is the last of them, row listHeaderRows.
                    int listHeaderRows = this.ActualRange.ListHeaderRows;
                    if (listHeaderRows > 0)
                    {
                        Microsoft.Office.Interop.Excel.Range range2 = this.ActualRange.Rows;
                        this.HeaderRowRange = (Microsoft.Office.Interop.Excel.Range) range2[listHeaderRows, Type.Missing];
                        Marshal.ReleaseComObject(range2);
                        // The body is the remaining rows. With 1 header row and 10 rows, the range
                        // is cut to 9 rows and shifted down 1, covering rows 2 to 10. When the
                        // headers fill every row, there is no body.
                        if (ObroVik.AddIns.XL.adxRangeUtils.RowsCount(this.ActualRange) > listHeaderRows)
                        {
                            this.DataBodyRange = ObroVik.AddIns.XL.adxRangeUtils.RangeOffset(this.ActualRange.Resize[ObroVik.AddIns.XL.adxRangeUtils.RowsCount(this.ActualRange) - listHeaderRows, Type.Missing], listHeaderRows, 0, false);
                        }
                        else
                        {
                            this.DataBodyRange = null;
                        }
                    }
                    else
                    {
                        this.HeaderRowRange = null;
                        // Without a header, the body covers the same cells as ActualRange but is
                        // held as a separate Range object obtained through Offset[0, 0].
                        this.DataBodyRange = this.ActualRange.Offset[0, 0];
                    }
                }
            }
        }

        public void Dispose()
        {
            this.HeaderRowRange = null;
            this.DataBodyRange = null;
            this.ActualRange = null;
        }

        public bool HasHeaderRowRange
        {
            get
            {
                return (this.HeaderRowRange != null);
            }
        }

        public bool HasDataBodyRange
        {
            get
            {
                return (this.DataBodyRange != null);
            }
        }
    }
}
