/*
 * Helpers the merge wizard uses around worksheet work. ActiveRangeFilter records every active
 * AutoFilter column on a sheet so the filters can be cleared and later restored on the same range.
 * MergeStatistic gathers counts during a merge and shows them as one summary message.
 * ActiveRangeFilter builds one ActiveColumnFilter per filter that ExcelHelper.EnumFilters reports;
 * Set(false) clears them, Set(true) restores the saved criteria, and Dispose then releases the COM
 * range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using AddIns;
using ObroVik.AddIns.XL;

using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.XLMergeTables;
using ObroVik.AddIns.XLMergeTables.Localization;
using global::AddIns.Templates.Statistic;
using ObroVik.NativeMethods;
using _TalraRen;

using System.Reflection;

namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ActiveRangeFilter
    {
        private Range range;
        private List<ActiveColumnFilter> filters;

        internal ActiveRangeFilter(Microsoft.Office.Interop.Excel._Worksheet sheet, Range filterRange)
        {
            Microsoft.Office.Interop.Excel._Application excelApp = ActionProcess.Instance.ExcelApp;
            // Looks up the range again by its local address through the ActionProcess Excel
            // instance, so the stored range belongs to that application object.
            this.range = ExcelHelper.GetRangeByAddress(excelApp, sheet, ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(filterRange), (Action<string>)null);
            this.filters = new List<ActiveColumnFilter>();
            // The id given with each filter is later passed as the AutoFilter field number.
            ExcelHelper.EnumFilters(sheet, (Action<Filter, int>)((f, id) =>
            {
                this.filters.Add(new ActiveColumnFilter(f, id));
            }));
        }

        internal void Set(bool apply)
        {
            this.filters.ForEach((Action<ActiveColumnFilter>)(f => f.Set(this.range, apply)));
        }

        /// <summary>
        /// Setting the field to null makes a second Dispose call do nothing; Set must not be called
        /// after Dispose.
        /// </summary>
        internal void Dispose()
        {
            if (this.range != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject((object)this.range);
            this.range = (Range)null;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ActiveColumnFilter
    {
        internal int ID { get; private set; }
        internal bool Active { get; private set; }
        internal bool On { get; private set; }
        internal object Criteria1 { get; private set; }
        internal object Criteria2 { get; private set; }
        internal XlAutoFilterOperator Operator { get; private set; }
        /// <summary>
        /// Takes a snapshot of one column's filter. When the filter is off, Active stays false and
        /// Set skips this column.
        /// </summary>
        internal ActiveColumnFilter(Filter filter, int id)
        {
            this.ID = id;
            this.On = filter.On;
            this.Criteria1 = Type.Missing;
            this.Criteria2 = Type.Missing;
            if (this.Active = this.On)
            {
                this.Operator = XlAutoFilterOperator.xlAnd;
                // An operator of 0 keeps the xlAnd default.
                if (filter.Operator != 0)
                    this.Operator = filter.Operator;
                try
                {
                    // For a cell-colour filter, Criteria1 is read as an Interior object and its
                    // Color is stored, so it can be passed back to AutoFilter later.
                    if (this.Operator == XlAutoFilterOperator.xlFilterCellColor)
                    {
                        if (filter.Criteria1 is Interior criteria1)
                            this.Criteria1 = (object)criteria1.Color;
                    }
                    else
                        this.Criteria1 = filter.Criteria1;
                }
                catch (Exception)
                {
                    this.Criteria1 = Type.Missing;
                }
                try
                {
                    this.Criteria2 = filter.Criteria2;
                }
                catch (Exception)
                {
                    this.Criteria2 = Type.Missing;
                }
            }
        }

        internal void Set(Range range, bool apply)
        {
            if (!this.Active)
                return;
            // With apply false, only the field is given, which clears the filter on that column;
            // with apply true, the saved criteria and operator are re-applied.
            if (apply)
                range.AutoFilter(this.ID, this.Criteria1, this.Operator, this.Criteria2, Type.Missing);
            else
                range.AutoFilter(this.ID, Type.Missing, Microsoft.Office.Interop.Excel.XlAutoFilterOperator.xlAnd, Type.Missing, Type.Missing);
        }
    }

	[System.Runtime.InteropServices.ComVisible(false)]
	internal class MergeStatistic
	{
		internal int TotalRows;
		internal int MatchingRows;
		internal int UpdatedColumns;
		internal int AddedColumns;
		internal int AddedRows;
		internal bool EnableReport = true;

		internal MergeStatistic()
		{
			this.EnableReport = true;
		}

		/// <summary>
		/// Builds one message with a line per count. The processed-rows line is always added, while
		/// the other lines appear only for counts above zero. Each count picks its singular format
		/// at exactly 1, so MatchingRows 1 of TotalRows 10 uses msgProcessedRow. A newline is
		/// passed as a format argument, and Trim removes newlines at either end before the message
		/// is shown.
		/// </summary>
		internal void Show()
		{
			if (!this.EnableReport)
				return;
			string empty = string.Empty;
			if (this.MatchingRows == 1)
				empty += string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgProcessedRow, (object)this.MatchingRows, (object)this.TotalRows, (object)"\n");
			else
				empty += string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgProcessedRows, (object)this.MatchingRows, (object)this.TotalRows, (object)"\n");
			if (this.UpdatedColumns > 0)
				empty = this.UpdatedColumns != 1 ? empty + string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgUpdatedColumns, (object)this.UpdatedColumns, (object)"\n") : empty + string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgUpdatedColumn, (object)this.UpdatedColumns, (object)"\n");
			if (this.AddedColumns > 0)
				empty = this.AddedColumns != 1 ? empty + string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgAddedColumns, (object)this.AddedColumns, (object)"\n") : empty + string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgAddedColumn, (object)this.AddedColumns, (object)"\n");
			if (this.AddedRows > 0)
				empty = this.AddedRows != 1 ? empty + string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgAddedNewRows, (object)this.AddedRows, (object)"\n") : empty + string.Format(ObroVik.AddIns.XLMergeTables.Localization.messages.msgAddedNewRow, (object)this.AddedRows, (object)"\n");
			Messages.ShowInformation((object)AddinImages.merge_tables_all_16_64, empty.Trim('\n'), ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort, "");
		}
	}
}
