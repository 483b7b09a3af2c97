/*
 * Records the Excel table (ListObject) that holds a given range, so the table can be turned into a
 * plain range and re-created later. The constructor saves the table's full range in a RangeWrapper
 * along with its header flag and names, and can unlist the table. Restore adds a new list object
 * over that saved range with the saved header setting and name. When the range is not in a table,
 * every flag stays false, the wrapper stays null and Restore does nothing.
 */
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    [ComVisible(false)]
    public class TableWrapper
    {
        private RangeWrapper rangeWrapper;
        private String displayName, name, tableStyleName;
        private bool hasHeaders;
        private bool isFullTableRange;
        private bool isTable;

        /// <summary>
        /// All table properties are read before Unlist, because unlisting removes the table they
        /// describe. IsFullTableRange is true only when the given range equals the table's whole
        /// range, header row included.
        /// </summary>
        public TableWrapper(Excel.Range range, bool clear)
        {
            Excel.ListObject listObject = range.ListObject;
            if (listObject != null)
            {
                isTable = true;
                Excel.Range rg = listObject.Range as Excel.Range;
                if (rg != null)
                {
                    isFullTableRange = adxRangeUtils.IsSameRange(range, rg);
                    rangeWrapper = new RangeWrapper(listObject.Range as Excel.Range, false);
                    hasHeaders = listObject.ShowHeaders;
                    displayName = listObject.DisplayName;
                    name = listObject.Name;
                    tableStyleName = Convert.ToString(listObject.TableStyle);

                    Marshal.ReleaseComObject(rg);
                    if (clear)
                        listObject.Unlist();
                }
                Marshal.ReleaseComObject(listObject);
            }
        }

        /// <summary>
        /// The header choice is passed as xlYes or xlNo rather than left to Excel's guess, so the
        /// rebuilt table keeps the saved header setting. Only Name is reapplied; displayName and
        /// tableStyleName are not used here.
        /// </summary>
        public void Restore()
        {
            if (rangeWrapper != null)
            {
                Excel.Range rg = rangeWrapper.GetRange();
                if (rg != null)
                {
                    Excel.Worksheet ws = rg.Worksheet;
                    Excel.ListObjects ls = ws.ListObjects;
                    Excel.ListObject lo = ls.AddEx(Excel.XlListObjectSourceType.xlSrcRange,
                        rg, Type.Missing, hasHeaders ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo);
                    if (lo != null)
                    {
                        lo.Name = name;
                        Marshal.ReleaseComObject(lo);
                    }
                    Marshal.ReleaseComObject(rg);
                    Marshal.ReleaseComObject(ls);
                    Marshal.ReleaseComObject(ws);
                }
            }
        }

        public RangeWrapper RangeWrapper
        {
            get => rangeWrapper;
        }

        public bool IsTable
        { get => isTable; }

        public bool HasHeaders
        { get => hasHeaders; }
        public bool IsFullTableRange { get => isFullTableRange; }
    }
}
