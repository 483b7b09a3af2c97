/*
 * Saves a worksheet's AutoFilter column settings so they can be cleared from a range and later put
 * back. ActiveRangeFilter builds one ActiveColumnFilter for each filter that
 * ExcelHelper.EnumFilters reports. Its Set(false) clears each active column, and Set(true)
 * reapplies the saved operator and criteria. Dispose releases the COM range; after that Set fails,
 * because range is null.
 */
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    [ComVisible(false)]
    internal class ActiveRangeFilter
    {
        private Microsoft.Office.Interop.Excel.Range range;
        private List<ActiveColumnFilter> filters;
        internal ActiveRangeFilter(_Worksheet sheet, Microsoft.Office.Interop.Excel.Range filterRange)
        {
            _Application xlExcel = ActionProcess.Instance.ExcelApp;
            // Holds the filter range's Cells; every column filter is cleared or reapplied against
            // this one range.
            range = filterRange.Cells;
            filters = new List<ActiveColumnFilter>();
            ExcelHelper.EnumFilters(sheet, (f, id) => filters.Add(new ActiveColumnFilter(f, id)));
        }
        internal void Set(bool apply)
        {
            filters.ForEach(f => f.Set(range, apply));
        }

        /// <summary>
        /// Nulls the field after release so that a second Dispose call does nothing.
        /// </summary>
        internal void Dispose()
        {
            if (range != null)
                Marshal.ReleaseComObject(range);
            range = null;
        }
    }

    [ComVisible(false)]
    internal class ActiveColumnFilter
    {
        internal int ID { get; private set; }
        internal bool Active { get; private set; }
        internal bool On { get; private set; }
        internal object Criteria1 { get; private set; }
        internal object Criteria2 { get; private set; }
        internal XlAutoFilterOperator Operator { get; private set; }

        /// <summary>
        /// Active and On both take filter.On. Both criteria start as Type.Missing so that a
        /// criterion that cannot be read is passed to AutoFilter as omitted. An operator of 0 falls
        /// back to xlAnd.
        /// </summary>
        internal ActiveColumnFilter(Microsoft.Office.Interop.Excel.Filter filter, int id)
        {
            ID = id;
            On = filter.On;
            Criteria1 = Type.Missing;
            Criteria2 = Type.Missing;
            if (Active = On)
            {
                Operator = XlAutoFilterOperator.xlAnd;
                if (filter.Operator != 0)
                    Operator = filter.Operator;
                try
                {
                    // A cell-colour filter exposes Criteria1 as an Interior object, so its Color
                    // value is stored instead and is passed back as Criteria1.
                    if (Operator == XlAutoFilterOperator.xlFilterCellColor)
                    {
                        Interior interior = filter.Criteria1 as Interior;
                        if (interior != null)
                            Criteria1 = interior.Color;
                    }
                    else
                        Criteria1 = filter.Criteria1;
                }
                catch (Exception ex)
                {
                    // When reading a criterion through COM throws, the criterion stays omitted and
                    // the constructor still succeeds.
                    Criteria1 = Type.Missing;
                }

                try
                {
                    Criteria2 = filter.Criteria2;
                }
                catch (Exception ex)
                {
                    Criteria2 = Type.Missing;
                }
            }
        }

        /// <summary>
        /// Inactive columns are left alone. Because Active always equals On, apply alone decides
        /// between reapplying the saved criteria and calling AutoFilter with only the field, which
        /// clears that column.
        /// </summary>
        internal void Set(Microsoft.Office.Interop.Excel.Range range, bool apply)
        {
            if (Active)
            {
                if (apply && On)
                    range.AutoFilter(ID, Criteria1, Operator, Criteria2, Type.Missing);
                else
                    range.AutoFilter(ID, Type.Missing, XlAutoFilterOperator.xlAnd, Type.Missing, Type.Missing);
            }
        }
    }
}
