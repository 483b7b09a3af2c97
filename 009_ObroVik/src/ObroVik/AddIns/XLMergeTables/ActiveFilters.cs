/*
 * Tracks which rows of the owner table's selection are visible under the worksheet AutoFilter, and
 * lets callers toggle that filter. The constructor keeps the sheet's AutoFilter as an
 * ActiveRangeFilter only when its range overlaps the owner's selection. Expand and Collapse call
 * Set(false) and Set(true) on each kept filter, and Dispose disposes them. InitFilter has to run
 * before EnableRow: it reads the selection's visible cells and, when some rows are hidden, builds
 * a row map that EnableRow then consults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;


namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class ActiveFilters
    {
        private SheetInfo sheetInfo;
        private MergeTable owner;

        /// <summary>
        /// Only the constructor fills this list, so it holds at most the single sheet AutoFilter,
        /// and only when it overlaps the selection.
        /// </summary>
        private List<ActiveRangeFilter> items;

        /// <summary>
        /// One byte per selection row, where 1 means visible; it stays null when every row is
        /// visible, and filterLength then stays 0, which makes EnableRow accept every row.
        /// </summary>
        private byte[] filterRows;
        private int filterLength;
        private int visibleRows;

        internal int VisibleRows
        {
            get { return visibleRows; }
        }

        internal ActiveFilters(MergeTable table)
        {
            owner = table;
            sheetInfo = owner.SheetInfo;
            Excel._Worksheet workSheet = sheetInfo.WorkSheet;
            
            items = new List<ActiveRangeFilter>();
            {
                if (items.Count <= 0)
                {
                    // Any COM failure while reading the AutoFilter is swallowed, which leaves
                    // items empty so Expand and Collapse do nothing.
                    try
                    {

                        Excel.AutoFilter filter = workSheet.AutoFilter;
                        if (filter != null)
                        {
                            // Passing false keeps the filter range from being selected;
                            // getIntersectedFilter releases that range itself.
                            ActiveRangeFilter activeFilter = getIntersectedFilter(filter.Range, false);
                            if (activeFilter != null) items.Add(activeFilter);
                            // Only the AutoFilter wrapper is released here, because its Range was
                            // already released inside getIntersectedFilter.
                            Marshal.ReleaseComObject(filter); 
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        internal void Dispose()
        {
            if (items != null)
            {
                foreach (ActiveRangeFilter filter in items) filter.Dispose();
            }
        }

        internal void InitFilter()
        {
            ExcelHelper.GetSpecialCells(owner.Selection, Excel.XlCellType.xlCellTypeVisible, delegate(Excel.Range range)
            {
                ExcelHelper.GetMetric(owner.Selection, delegate(int row, int col, int rowCount, int colCount)
                {
                    Excel.Areas areas = range.Areas;
                    if (areas != null)
                    {
                        ExcelHelper.EnumAreas(areas, delegate(Excel.Range area, int index)
                        {
                            bool retVal = true;
                            ExcelHelper.GetMetric(area, delegate(int arow, int acol, int arowCount, int acolCount)
                            {
                                // The choice of a map is made once, on the first area: it is
                                // needed when there are several visible areas or the first covers
                                // fewer rows than the selection. For example, a selection of rows
                                // 5–14 (rowCount 10) with visible areas 5–7 and 10–14 gives a
                                // 10-byte map, offsets 0 and 5 set bytes 0–2 and 5–9, and
                                // visibleRows becomes 8.
                                if (filterRows == null && index == 1)
                                {
                                    // For more than one area or less rows in first area than in whole selection
                                    if (areas.Count > 1 || rowCount > arowCount)
                                    {
                                        filterRows = new byte[filterLength = rowCount];
                                    }
                                }

                                if (filterRows != null)
                                {
                                    int offset = arow - row;
                                    for (int r = 0; r < arowCount; r++)
                                    {
                                        filterRows[r + offset] = 1;
                                        visibleRows++;
                                    }
                                }
                                else
                                {
                                    // With no map, the selection is one fully visible area, so the
                                    // callback reports false to EnumAreas.
                                    retVal = false;
                                }
                            });
                            return retVal;
                        });

                        // When no map was built, every selected row counts as visible.
                        if (filterRows == null)
                        {
                            // All rows visible
                            visibleRows = rowCount;
                        }
                    }
                    Marshal.ReleaseComObject(areas);
                });  
            });
        }

        internal void Expand()
        {
            if (items != null)
            {
                foreach (ActiveRangeFilter filter in items) filter.Set(false);
            }
        }

        internal void Collapse()
        {
            if (items != null)
            {
                foreach (ActiveRangeFilter filter in items) filter.Set(true);
            }
        }

        /// <summary>
        /// Shifts rowID by the header rows so it indexes the selection rows 1-based; rows outside
        /// the map (≤ 0 or past filterLength) count as enabled. For example, headerRows 1 and rowID
        /// 3 give 4, which reads filterRows[3].
        /// </summary>
        internal bool EnableRow(int rowID, int headerRows)
        {
            if (headerRows > 0)
                rowID += headerRows;
            return filterLength > 0 ? rowID > filterLength || rowID <= 0 || filterRows[rowID - 1] > 0 : true;
        }

        /// <summary>
        /// Returns a new ActiveRangeFilter when the range overlaps the owner's selection, and
        /// selects the range first if asked. It releases a non-null range whether or not it
        /// overlaps, so the caller must not use that range afterwards.
        /// </summary>
        private ActiveRangeFilter getIntersectedFilter(Excel.Range range, bool needSelect = true)
        {
            ActiveRangeFilter filter = null;
            if (range != null)
            {
                if (ExcelHelper.IsIntersected(range, owner.Selection))
                {
                    if (needSelect) range.Select();
                    filter = new ActiveRangeFilter(sheetInfo.WorkSheet, range);
                }
                Marshal.ReleaseComObject(range);
            }
            return filter;
        }
    }

}
