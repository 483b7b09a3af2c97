/*
 * Builds the rows of the calendar grid: each row creates a fixed number of cells and writes
 * consecutive dates into them, one day, month or year apart depending on the subclass. The grid
 * fills a whole window by passing one start date by ref through several rows, each leaving it just
 * after its own last cell. It can also date a single row from a neighbour's StartDate through
 * UpdateCells(date, period). Once a date leaves DateTime's range, an isError flag makes every
 * remaining cell show DateTime.MinValue. FindCell matches cells at the granularity of the row
 * type.
 */
using System;
using System.Drawing;

namespace ObroVik.AddIns.xlDatePicker
{
    internal abstract class CalendarViewRow : GraphicControl
    {
        protected CalendarPreviewMode ItemsType;
        private CalendarView view = null;
        protected abstract CalendarViewCell GetNewCell();
        internal abstract void UpdateCells(DateTime date, int period);
        internal abstract CalendarViewCell FindCell(DatePack date);
        internal DateTime StartDate
        {
            get;
            private set;
        }
        internal int CellsCount
        {
            get;
            private set;
        }

        public CalendarView View
        {
            get
            {
                if (view == null)
                {
                    view = GetParent<CalendarView>();
                }
                return view;
            }
        }


        /// <summary>
        /// GetNewCell is virtual and is called from this base constructor, so it runs before any
        /// subclass constructor body; ItemsType is not yet set at that point. Each created cell is
        /// stretched and given a fixed ForeColor.
        /// </summary>
        public CalendarViewRow(GraphicControl parent, int cellsCount)
        {
            this.ControlType = ObroVik.AddIns.Common.UIAControlTypeIds.CalendarViewRow;
            this.parent = parent;
            CellsCount = cellsCount;
            CalendarViewCell cell = null;
            for (int i=0;i<cellsCount;i++)
            {
                cell = GetNewCell();
                if (cell!=null)
                {
                    cell.Stretching = true;
                    cell.ForeColor = Color.FromArgb(33, 33, 33);
                }
            }
        }
        /// <summary>
        /// This base step only records StartDate. Each override calls it first, then fills its
        /// cells and advances startDate.
        /// </summary>
        internal virtual void UpdateCells(ref DateTime startDate, ref Boolean isError)
        {
            StartDate = startDate;
        }
        /// <summary>
        /// Starts the fill with no error.
        /// </summary>
        internal void UpdateCells(ref DateTime startDate)
        {
            Boolean isError = false;
            UpdateCells(ref startDate, ref isError);
        }

    }

    internal class CalendarViewRowDays : CalendarViewRow
    {
        /// <summary>
        /// One day, added once per cell. DateTime + TimeSpan throws beyond DateTime.MaxValue, and
        /// the loop catches that.
        /// </summary>
        TimeSpan timeSpan = new TimeSpan(1, 0, 0, 0);
        public CalendarViewRowDays(GraphicControl parent, int cellsCount) : base(parent, cellsCount)
        {
            ItemsType = CalendarPreviewMode.Days;
        }
        protected override CalendarViewCell GetNewCell()
        {
            return Add<CalendarViewCellDay>();
        }
        /// <summary>
        /// Each cell takes the current date, then the date moves on by one day. A failed increment
        /// sets isError, so every cell after it gets MinValue. On return, startDate is one day past
        /// the last cell, which is where the next row in the grid starts.
        /// </summary>
        internal override void UpdateCells(ref DateTime startDate, ref Boolean isError)
        {
            base.UpdateCells(ref startDate, ref isError);
            foreach (CalendarViewCell cell in this.Controls)
                if (cell != null)
                {
                    if (isError)
                        cell.UpdateDate(DateTime.MinValue);
                    else
                    {
                        cell.UpdateDate(startDate);
                        try
                        {
                            startDate = startDate + timeSpan;
                        } catch (Exception)
                        {
                            isError = true;
                        }
                    }
                }
        }
        /// <summary>
        /// Shifts date by period days through DatePack.SafeAction, with DateTime.MinValue as the
        /// fallback. A result that DatePack reports out of range blanks the whole row. The grid
        /// passes plus or minus CellsCount here to date a row one row after or before its
        /// neighbour.
        /// </summary>
        internal override void UpdateCells(DateTime date, int period)
        {
            Boolean isError = false;
            var correctValue = DatePack.SafeAction(date, (dd) => { return dd.AddDays(period); }, DateTime.MinValue);
            if (correctValue.IsOutOfRange())
                isError = true;
            var value = correctValue.Date;
            UpdateCells(ref value, ref isError);
        }
        internal override CalendarViewCell FindCell(DatePack date)
        {
            CalendarViewCell cell = null;
            foreach (CalendarViewCell dayCell in this.Controls)
                if (dayCell != null && dayCell.Date.Year == date.Year && dayCell.Date.Month == date.Month && dayCell.Date.Day == date.Day)
                {
                    cell = dayCell;
                    break;
                }
            return cell;
        }
    }
    internal class CalendarViewRowMonths : CalendarViewRow
    {
        public CalendarViewRowMonths(GraphicControl parent, int cellsCount) : base(parent, cellsCount)
        {
            ItemsType = CalendarPreviewMode.Months;
        }
        protected override CalendarViewCell GetNewCell()
        {
            return Add<CalendarViewCellMonth>();
        }
        /// <summary>
        /// Same pattern as the day row, stepping one month per cell.
        /// </summary>
        internal override void UpdateCells(ref DateTime startDate, ref Boolean isError)
        {
            base.UpdateCells(ref startDate, ref isError);
            foreach (CalendarViewCell cell in this.Controls)
                if (cell != null)
                {
                    if (isError)
                        cell.UpdateDate(DateTime.MinValue);
                    else
                    {
                        cell.UpdateDate(startDate);
                        try
                        {
                            startDate = startDate.AddMonths(1);
                        }
                        catch (Exception)
                        {
                            isError = true;
                        }
                    }
                }
        }
        /// <summary>
        /// Shifts by period months before filling the cells, with the same out-of-range handling as
        /// the day row.
        /// </summary>
        internal override void UpdateCells(DateTime date, int period)
        {
            Boolean isError = false;
            var correctValue = DatePack.SafeAction(date, (dd) => { return dd.AddMonths(period); }, DateTime.MinValue);
            if (correctValue.IsOutOfRange())
                isError = true;
            var value = correctValue.Date;
            UpdateCells(ref value, ref isError);
        }
        internal override CalendarViewCell FindCell(DatePack date)
        {
            CalendarViewCell cell = null;
            foreach (CalendarViewCell monthCell in this.Controls)
                if (monthCell != null && monthCell.Date.Year == date.Year && monthCell.Date.Month == date.Month)
                {
                    cell = monthCell;
                    break;
                }
            return cell;
        }
    }
    internal class CalendarViewRowYears : CalendarViewRow
    {
        public CalendarViewRowYears(GraphicControl parent, int cellsCount) : base(parent, cellsCount)
        {
            ItemsType = CalendarPreviewMode.Years;
        }
        protected override CalendarViewCell GetNewCell()
        {
            return Add<CalendarViewCellYear>();
        }
        /// <summary>
        /// Same pattern as the day row, stepping one year per cell.
        /// </summary>
        internal override void UpdateCells(ref DateTime startDate, ref Boolean isError)
        {
            base.UpdateCells(ref startDate, ref isError);
            foreach (CalendarViewCell cell in this.Controls)
                if (cell != null)
                {
                    if (isError)
                        cell.UpdateDate(DateTime.MinValue);
                    else
                    {
                        cell.UpdateDate(startDate);
                        try
                        {
                            startDate = startDate.AddYears(1);
                        }
                        catch (Exception)
                        {
                            isError = true;
                        }
                    }
                }
        }
        internal override void UpdateCells(DateTime date, int period)
        {
            Boolean isError = false;
            var correctValue = DatePack.SafeAction(date, (dd) => { return dd.AddYears(period); }, DateTime.MinValue);
            if (correctValue.IsOutOfRange())
                isError = true;
            var value = correctValue.Date;
            UpdateCells(ref value, ref isError);
        }
        internal override CalendarViewCell FindCell(DatePack date)
        {
            CalendarViewCell cell = null;
            foreach (CalendarViewCell monthCell in this.Controls)
                if (monthCell != null && monthCell.Date.Year == date.Year)
                {
                    cell = monthCell;
                    break;
                }
            return cell;
        }
    }
}
