/*
 * Lays out and drives a scrolling grid of calendar rows for the date picker, with subclasses for
 * day, month and year views. Rows live in a linked list. The rowsCount rows starting at firstRow
 * form the active window, which hit tests, cell lookup and UI automation walk; one more row below
 * that window is laid out and painted too. Scrolling first grows the list at either end through
 * AppendRows, where AddFirst and AddLast date each new row from its neighbour. It then moves
 * firstRow and re-stacks bounds from TopOffset. Keyboard input moves View.FocusedDate by a cell, a
 * row or a page and then refocuses the matching cell.
 */
using ObroVik.XL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
    /// <summary>
    /// Subclasses assign cellsCount, rowsCount, rowHeight and previewMode in Initialize and build
    /// rows through GetNewRow. cellsCount is both the width of a row and the step that Up and Down
    /// move the focus.
    /// </summary>
    internal abstract class CalendarGridView : GraphicControl
    {
        protected int cellsCount;
        protected int rowsCount;
        protected int rowHeight;
        protected CalendarPreviewMode previewMode;
        /// <summary>
        /// Every row created so far, in date order. It can hold more than rowsCount rows; once it
        /// passes limitRows, AddFirst and AddLast release the image of the far end.
        /// </summary>
        protected LinkedList<CalendarViewRow> linkedRows;
        private GraphicControl focusedCell = null;
        /// <summary>
        /// Head of the active window; it stays null until CreateRows adds the first row.
        /// </summary>
        private LinkedListNode<CalendarViewRow> firstRow = null;
        /// <summary>
        /// Vertical shift in pixels that UpdateBounds applies to every row; a negative value moves
        /// the rows up.
        /// </summary>
        private int topOffset = 0;
        private CalendarView view = null;

        protected abstract CalendarViewRow GetNewRow();
        /// <summary>
        /// Returns dateFrom advanced by rowsCount whole rows, in the subclass's unit of days,
        /// months or years.
        /// </summary>
        internal abstract DateTime GetDateNextRow(DateTime dateFrom, int rowsCount);

        /// <summary>
        /// Picks the date the view treats as active for a grid whose first cell shows startDate.
        /// </summary>
        internal abstract DateTime GetActiveDate(DateTime startDate);

        internal GraphicControl FocusedCell
        {
            get
            {
                return this.focusedCell;
            }

            set
            {
                // Releasing the image of both the old and the new cell makes both repaint, so the
                // focus rectangle drawn by CalendarViewCell.Paint moves. BeginUpdate and EndUpdate
                // bracket the whole change.
                Owner.BeginUpdate();
                if (this.focusedCell != null)
                    FocusedCell.ReleaseImage();
                this.focusedCell = value;
                if (this.focusedCell != null)
                    FocusedCell.ReleaseImage();
                CanvasChanged();
                Owner.EndUpdate();
            }
        }
        internal LinkedListNode<CalendarViewRow> FirstRow
        {
            get
            {
                return this.firstRow;
            }
        }
        internal int TopOffset
        {
            get { return this.topOffset; }
            set
            {
                // Assigning the current value returns early, so it causes no relayout and no
                // repaint.
                if (this.topOffset != value)
                {
                    this.topOffset = value;
                    UpdateBounds();
                    CanvasChanged();
                }
            }
        }
        internal int RowHeight
        {
            get
            {
                return this.rowHeight;
            }
        }
        public override Boolean EnableState
        {
            get
            {
                return true;
            }
        }
        internal CalendarView View
        {
            get
            {
                // Looked up once through the parent chain and cached. While there is no
                // CalendarView ancestor it stays null, and the lookup is retried on the next read.
                if (view == null)
                {
                    view = GetParent<CalendarView>();
                }
                return view;
            }
        }


        /// <summary>
        /// Row count beyond which AddFirst and AddLast release the image of the opposite end, and
        /// beyond which ReduceRows disposes surplus rows.
        /// </summary>
        protected int limitRows = 30;
        public CalendarGridView(IGraphicControl owner) : base(owner)
        {
            this.ControlType = ObroVik.AddIns.Common.UIAControlTypeIds.Grid;
            this.linkedRows = new LinkedList<CalendarViewRow>();
            this.Direction = ControlDirection.TopToBottom;
            Selectable = true;
            // CreateRows and DefaultHeight read rowsCount and rowHeight, which the subclasses
            // assign in Initialize. If those are still zero here, no rows are built and the
            // default height is zero.
            CreateRows();
            DefaultHeight = rowHeight * rowsCount;
        }

        /// <summary>
        /// Walks rowsCount nodes from firstRow and appends a new row wherever the chain runs out,
        /// so a list that already holds some rows is only topped up. The first row ever added
        /// becomes firstRow.
        /// </summary>
        private void CreateRows()
        {
            var row = this.firstRow;
            for (int i = 0; i < rowsCount; i++)
            {
                if (row == null)
                {
                    row = linkedRows.AddLast(GetNewRow());
                    if (firstRow == null)
                        firstRow = row;
                }
                // A node just added by AddLast has no Next, so the following pass appends again.
                row = row.Next;
            }
            UpdateBounds();
        }
        /// <summary>
        /// startDate is passed by ref, so each row fills its cells and leaves the date just past
        /// its last cell for the row below. In the day view, a row starting on the 1st leaves the
        /// 8th for the next row. isError is shared the same way, so once a date overflows every
        /// later cell gets DateTime.MinValue. Only the active window is refilled.
        /// </summary>
        internal void UpdateCells(DateTime startDate)
        {
            CalendarViewRow row = null;
            int i = 0;
            bool isError = false;
            for (var rowPtr = this.firstRow; rowPtr != null && i < rowsCount; rowPtr = rowPtr.Next, i++)
            {
                row = rowPtr.Value;
                if (row != null)
                    row.UpdateCells(ref startDate, ref isError);
            }
        }
        /// <summary>
        /// Trims the list down to limitRows and disposes each removed row: from the head when
        /// atFirst is true, otherwise from the tail. Removing the head moves firstRow forward if
        /// firstRow pointed at that node.
        /// </summary>
        private void ReduceRows(bool atFirst)
        {
            while (this.linkedRows.Count > limitRows)
            {
                if (atFirst)
                {
                    if (this.firstRow == this.linkedRows.First)
                        firstRow = this.linkedRows.First.Next;
                    CalendarViewRow row = this.linkedRows.First.Value;
                    if (row != null)
                        row.Dispose();
                    this.linkedRows.RemoveFirst();
                }
                else
                {
                    CalendarViewRow row = this.linkedRows.Last.Value;
                    if (row != null)
                        row.Dispose();
                    this.linkedRows.RemoveLast();
                }
            }
        }


        protected override int GetIndex(GraphicControl control)
        {
            return base.GetIndex(control);
        }

        /// <summary>
        /// Appends a row and dates it from the previous tail. UpdateCells(lastRow.StartDate,
        /// lastRow.CellsCount) shifts by one row's worth of units, so a day row placed after one
        /// starting on the 3rd starts on the 10th. In an empty list the new row is left undated.
        /// Past limitRows the head row's image is released, but the row stays in the list.
        /// </summary>
        protected virtual LinkedListNode<CalendarViewRow> AddLast(CalendarViewRow row)
        {
            CalendarViewRow lastRow = linkedRows.Last != null ? linkedRows.Last.Value : null;
            var newRow = this.linkedRows.AddLast(row);
            if (lastRow != null && newRow != null)
                newRow.Value.UpdateCells(lastRow.StartDate, lastRow.CellsCount);
            if (this.linkedRows.Count > limitRows)
            {
                CalendarViewRow reduceRow = this.linkedRows.First.Value;
                if (reduceRow != null)
                    reduceRow.ReleaseImage();
            }
            return newRow;
        }
        /// <summary>
        /// Mirror of AddLast: the new head is dated one row before the old head, so a day row
        /// placed before one starting on the 10th starts on the 3rd. Past limitRows the tail row's
        /// image is released.
        /// </summary>
        protected virtual LinkedListNode<CalendarViewRow> AddFirst(CalendarViewRow row)
        {
            // This local firstRow shadows the field, and the field is left unchanged here even
            // when the new node becomes the list head.
            CalendarViewRow firstRow = linkedRows.First != null ? linkedRows.First.Value : null;
            var newRow = this.linkedRows.AddFirst(row);
            if (firstRow != null && newRow != null)
                newRow.Value.UpdateCells(firstRow.StartDate, -firstRow.CellsCount);
            if (this.linkedRows.Count > limitRows)
            {
                CalendarViewRow reduceRow = this.linkedRows.Last.Value;
                if (reduceRow != null)
                    reduceRow.ReleaseImage();
            }
            return newRow;
        }
        /// <summary>
        /// Makes sure rows exist for a shift of count rows from startRow, creating one only where a
        /// neighbour is missing. For a negative count it walks |count| nodes back. For a positive
        /// count it walks count + rowsCount nodes forward, so after the move there is a full window
        /// plus the extra painted row. With rowsCount 6 and count 2, eight nodes past startRow must
        /// exist. A null startRow or a zero count does nothing.
        /// </summary>
        internal void AppendRows(LinkedListNode<CalendarViewRow> startRow, int count)
        {
            var row = startRow;
            if (row != null && count != 0)
            {
                int i = 0;
                if (count < 0)
                {
                    while (i++ < Math.Abs(count))
                    {
                        LinkedListNode<CalendarViewRow> newRow = row.Previous;
                        if (newRow == null)
                            newRow = AddFirst(GetNewRow());
                        row = newRow;
                    }
                    return;
                }
                while (i++ < Math.Abs(count) + rowsCount)
                {
                    LinkedListNode<CalendarViewRow> newRow = row.Next;
                    if (newRow == null)
                        newRow = AddLast(GetNewRow());
                    row = newRow;
                }
            }
        }
        /// <summary>
        /// Grows the list first, then moves firstRow |count| nodes forward or back; a missing
        /// neighbour leaves the head where it is. Bounds are then re-stacked from the new head.
        /// Cell dates are not touched here, because each new row was dated when AddFirst or AddLast
        /// created it.
        /// </summary>
        internal void ShiftRows(LinkedListNode<CalendarViewRow> startRow, int count)
        {
            AppendRows(startRow, count);
            var row = startRow;
            if (row != null && count != 0)
            {
                int i = 0;

                while (i++ < Math.Abs(count))
                {
                    var newRow = (count > 0 ? row.Next : row.Previous);
                    if (newRow != null)
                        row = newRow;
                }
                this.firstRow = row;
            }
            UpdateBounds();
        }


        /// <summary>
        /// Visits the rows of the active window, skipping null values, and stops early once action
        /// returns true. The extra row below the window is not visited.
        /// </summary>
        private void EnumActive(Func<CalendarViewRow, bool> action)
        {
            var row = firstRow;
            for (int i = 0; row != null && i < rowsCount; row = row.Next, i++)
                if (row.Value != null && action.Invoke(row.Value))
                    break;
        }


        protected override void DPIChanged(int dpi, float dpiFactor)
        {
            base.DPIChanged(dpi, dpiFactor);
            // Scaled from its current value, so a height of 30 at a factor of 1.5 becomes 45;
            // DefaultHeight then follows the new height.
            rowHeight = (int)Math.Round(rowHeight * dpiFactor);
            DefaultHeight = rowHeight * rowsCount;
        }
        public override void Refresh(bool childRefresh = true)
        {
            CanvasChanged();
            ReleaseImage();
            // Refreshes every visible row in the list, not only those in the active window.
            if (childRefresh)
                foreach (CalendarViewRow control in this.linkedRows)
                    if (control.Visible)
                        control.Refresh();
        }
        internal override LinkedElements<ObroVik.AddIns.Common.UIAutomationProvider> UIElements
        {
            get
            {
                // Built on the first read from the visible rows of the active window, then cached
                // in uiElements for later reads.
                if (uiElements == null)
                {
                    uiElements = new LinkedElements<ObroVik.AddIns.Common.UIAutomationProvider>();
                    EnumActive((CalendarViewRow control) =>
                    {
                        if (control.Visible)
                            uiElements.AddLast(control.UIElement);
                        return false;
                    });
                }
                return uiElements;
            }
            set
            {
                base.UIElements = value;
            }
        }
        /// <summary>
        /// Returns the control under the point from the first visible row that reports one. When no
        /// row does and the grid is visible, the grid itself is returned. A point outside Bounds
        /// gives null.
        /// </summary>
        public override GraphicControl FindControl(Point mousePt)
        {
            GraphicControl ctrl = null;
            if (Bounds.Contains(mousePt))
            {
                EnumActive((CalendarViewRow control) =>
                {
                    if (control.Visible)
                        ctrl = control.FindControl(mousePt);
                    if (ctrl != null)
                        return true;
                    return false;
                });
                if (ctrl == null && Visible)
                    ctrl = this;
            }
            return ctrl;
        }
        /// <summary>
        /// Uses the same fallback as FindControl, but tests against HotArea and only while the grid
        /// is visible.
        /// </summary>
        internal override GraphicControl FindHotArea(Point mousePt, Type searchType = null)
        {
            GraphicControl ctrl = null;
            if (Visible)
            {
                if (HotArea.Contains(mousePt))
                {
                    // A search for exactly this grid's runtime type stops here without descending
                    // into the rows.
                    if (GetType() == searchType)
                        ctrl = this;
                    else
                        EnumActive((CalendarViewRow control) =>
                        {
                            if (control.Visible)
                                ctrl = control.FindHotArea(mousePt, searchType);
                            if (ctrl != null)
                                return true;
                            return false;
                        });
                    if (ctrl == null && Visible)
                        ctrl = this;
                }
            }
            return ctrl;
        }
        /// <summary>
        /// Stacks rows top to bottom from the area top plus TopOffset, each rowHeight tall and as
        /// wide as the area. It places rowsCount + 1 rows, so the row below the window is
        /// positioned too. With top 0, TopOffset -10 and height 30, rows land at -10, 20, 50 and so
        /// on. A null row is skipped without taking up space.
        /// </summary>
        protected override void UpdateBounds()
        {
            var height = rowHeight;
            var area = GetAreaBounds();
            int top = area.Top + TopOffset;
            CalendarViewRow calendarRow = null;
            int i = 0;
            for (var row = firstRow; row != null && i <= rowsCount; row = row.Next, i++)
            {
                calendarRow = row.Value;
                if (calendarRow != null)
                {
                    calendarRow.Bounds = new Rectangle(area.Left, top, area.Width, height);
                    top += height;
                }
            }
        }
        /// <summary>
        /// Disposes every row in the list, including those outside the active window, then empties
        /// the list.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var row in linkedRows)
                row.Dispose();
            linkedRows.Clear();
        }
        /// <summary>
        /// Draws each row's cached image instead of painting the rows directly. Coordinates are
        /// shifted by the clip origin so control positions map onto e.Graphics. Drawing is clipped
        /// to the grid, so rows moved by TopOffset cannot spill outside it. The caller's clip is
        /// restored at the end.
        /// </summary>
        internal override void Paint(PaintArgs e)
        {
            var bounds = Bounds;
            bounds.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);

            var clip = e.Graphics.Clip;
            var region = new Region(bounds);
            e.Graphics.Clip = region;

            var row = firstRow;
            CalendarViewRow calendarRow = null;
            for (int i = 0; row != null && i <= rowsCount; row = row.Next, i++)
            {
                calendarRow = row.Value;
                if (calendarRow != null)
                {
                    var rowBitmap = calendarRow.GetImage();
                    if (rowBitmap != null)
                    {
                        var rowBounds = calendarRow.Bounds;
                        rowBounds.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
                        e.Graphics.DrawImage(rowBitmap, rowBounds.Location);
                    }
                }
            }
            e.Graphics.Clip = clip;
        }
        /// <summary>
        /// Only keys pressed without modifiers act here. The arrows move the focused date by one
        /// cell, or by cellsCount cells for Up and Down. PageUp and PageDown move one month, one
        /// year or ten years, depending on previewMode. Space and Return click the focused cell,
        /// and Return passes true only in the day view. While Owner reports an animation, those two
        /// keys are re-posted as a copy through Owner.PostCallback. With View null or a modifier
        /// held, handled stays true and base.DoKeyDown is not called.
        /// </summary>
        protected internal override void DoKeyDown(KeyEventArgs e)
        {
            Boolean handled = true;
            if (View != null && !e.Control && !e.Alt && !e.Shift)
            {
                int scrollChange = 0;
                int changeValue = 0;
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        changeValue = -cellsCount;
                        break;
                    case Keys.Down:
                        changeValue = cellsCount;
                        break;
                    case Keys.Left:
                        changeValue = -1;
                        break;
                    case Keys.Right:
                        changeValue = 1;
                        break;
                    case Keys.Space:
                        if (!Owner.IsAnimationActive)
                        {
                            // Assigns the field rather than the property, so no cell images are
                            // released here.
                            focusedCell = FindCell(View.FocusedDate);
                            if (FocusedCell != null)
                                View.OnDateCellClick(FocusedCell as CalendarViewCell, false);
                        }
                        else
                            Owner.PostCallback((object param) => { DoKeyDown(param as KeyEventArgs); return; }, new KeyEventArgs(e.KeyData), /*times*/20);
                        break;
                    case Keys.Return:
                        if (!Owner.IsAnimationActive)
                        {
                            focusedCell = FindCell(View.FocusedDate);
                            if (FocusedCell != null)
                                View.OnDateCellClick(FocusedCell as CalendarViewCell, previewMode == CalendarPreviewMode.Days);
                        }
                        else
                            Owner.PostCallback((object param) => { DoKeyDown(param as KeyEventArgs); return; }, new KeyEventArgs(e.KeyData), /*times*/20);
                        break;
                    case Keys.PageUp:
                        scrollChange = -1;
                        break;
                    case Keys.PageDown:
                        scrollChange = 1;
                        break;
                    default:
                        handled = false;
                        break;
                }
                if (changeValue != 0 || scrollChange != 0)
                {
                    var focusedDate = View.FocusedDate;
                    var correctValue = focusedDate.Date;
                    // The old focus cell's image is released so its focus rectangle disappears on
                    // the next repaint.
                    var prevCell = this.FindCell(focusedDate);
                    if (prevCell != null)
                        prevCell.ReleaseImage();
                    // A focused date that already lies outside the active range is not moved; it
                    // is reset to View.ActiveDate instead.
                    if (View.DiffActiveRange(focusedDate) == 0)
                    {
                        try
                        {
                            if (scrollChange != 0)
                            {
                                switch (previewMode)
                                {
                                    case CalendarPreviewMode.Days:
                                        focusedDate.Update(focusedDate.Date.AddMonths(scrollChange));
                                        break;
                                    case CalendarPreviewMode.Months:
                                        focusedDate.Update(focusedDate.Date.AddYears(scrollChange));
                                        break;
                                    case CalendarPreviewMode.Years:
                                        focusedDate.Update(focusedDate.Date.AddYears(scrollChange * 10));
                                        break;
                                }
                            }
                            else
                            {
                                // Example: in the day view with the focus on the 31st, Down adds 7
                                // days and lands on the 7th of the next month.
                                switch (previewMode)
                                {
                                    case CalendarPreviewMode.Days:
                                        focusedDate.Update(focusedDate.Date.AddDays(changeValue));
                                        break;
                                    case CalendarPreviewMode.Months:
                                        focusedDate.Update(focusedDate.Date.AddMonths(changeValue));
                                        break;
                                    case CalendarPreviewMode.Years:
                                        focusedDate.Update(focusedDate.Date.AddYears(changeValue));
                                        break;
                                }
                            }
                        } catch (Exception)
                        {
                            // DateTime arithmetic beyond its range throws
                            // ArgumentOutOfRangeException, and the focus falls back to where it
                            // was.
                            focusedDate.Update(correctValue);
                        }
                        // The focus cannot move before View.BeginDate.
                        if (focusedDate.Date < View.BeginDate.Date)
                            focusedDate.Update(correctValue);
                        // A move out of the active range scrolls the view, with the direction set
                        // by the sign of diff. If View.Scroll returns false, the move is undone.
                        var diff = View.DiffActiveRange(focusedDate);
                        if (diff != 0)
                        {
                            bool doScroll = false;
                            if (diff < 0)
                                doScroll = View.Scroll(120);
                            else
                            if (diff > 0)
                                doScroll = View.Scroll(-120);
                            if (!doScroll)
                                focusedDate.Update(correctValue);
                        }
                    }
                    else
                        focusedDate.Update(View.ActiveDate.Date);
                    // Goes through the property so both the old and the new cell repaint; the
                    // result is null when no cell in the window shows the date.
                    FocusedCell = FindCell(focusedDate);
                }
            }
            if (!handled)
                base.DoKeyDown(e);
        }
        /// <summary>
        /// On activation, reports this grid to View.SetActiveView, then pulls a focused date
        /// outside the active range back into it. It tries the selected date, then today. Failing
        /// both, it uses the same day in the active month (day view), the same month and day in the
        /// active year (month view), or the active date. An impossible date such as the 31st of a
        /// 30-day month throws and also falls back to View.ActiveDate. Refresh runs whether or not
        /// the grid was activated.
        /// </summary>
        protected internal override void DoActivate(bool activeState, GraphicControl nextControl)
        {
            if (activeState && View != null)
            {
                View.SetActiveView?.Invoke(View);
                var focusedDate = View.FocusedDate;
                if (View.DiffActiveRange(focusedDate) != 0)
                {
                    if (View.DiffActiveRange(new DatePack(View.SelectedDate)) == 0)
                        focusedDate.Update(View.SelectedDate);
                    else
                    if (View.DiffActiveRange(View.Today) == 0)
                        focusedDate.Update(View.Today.Date);
                    else
                    try
                    {
                        switch (previewMode)
                        {
                            case CalendarPreviewMode.Days:
                                focusedDate.Update(new DateTime(View.ActiveDate.Year, View.ActiveDate.Month, focusedDate.Day));
                                break;
                            case CalendarPreviewMode.Months:
                                focusedDate.Update(new DateTime(View.ActiveDate.Year, focusedDate.Month, focusedDate.Day));
                                break;
                            default:
                                focusedDate.Update(View.ActiveDate.Date);
                                break;
                        }
                    } catch (Exception)
                    {
                        focusedDate.Update(View.ActiveDate.Date);
                    }
                }
                var cell = FindCell(focusedDate);
                if (cell != null)
                    FocusedCell = cell;
            }
            Refresh();
        }
        protected internal override void DoMouseWheel(MouseEventArgs e, bool focused = false)
        {
            base.DoMouseWheel(e, focused);
            // Turning the wheel over the grid makes it the owner's active control.
            if (Owner.ActiveControl != this)
                Owner.ActiveControl = this;
        }
        /// <summary>
        /// Tries the focused date, then the selected date, then the active date, and returns the
        /// first cell found or null.
        /// </summary>
        private CalendarViewCell GetFocusedCell()
        {
            CalendarViewCell cell = FindCell(new DatePack(View.FocusedDate.Date));
            if (cell == null)
                cell = FindCell(new DatePack(View.SelectedDate));
            if (cell == null)
                cell = FindCell(View.ActiveDate);
            return cell;
        }
        /// <summary>
        /// Searches only the active window. How closely a date must match depends on the row type:
        /// day, month or year.
        /// </summary>
        internal CalendarViewCell FindCell(DatePack date)
        {
            CalendarViewCell cell = null;
            EnumActive((CalendarViewRow row) => { cell = row.FindCell(date); return cell != null; });
            return cell;
        }

        /// <summary>
        /// Moves the focus only when a cell shows the date and the date's month equals the month of
        /// View.ActiveDate; the result says whether the focus moved.
        /// </summary>
        internal Boolean SetFocus(DatePack date)
        {
            var cell = FindCell(date);
            if (cell != null && date.Month == View.ActiveDate.Month)
            {
                FocusedCell = cell;
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Day view: rows of 7 days, CalendarView.WeeksCount rows, with the row height scaled for DPI.
    /// </summary>
    internal class CalendarGridViewDays : CalendarGridView
    {
        public CalendarGridViewDays(IGraphicControl owner) : base(owner) { }
        protected override void Initialize()
        {
            base.Initialize();
            cellsCount = 7;
            rowHeight = GetDPISize(CalendarView.DayCellSize.Height);
            rowsCount = CalendarView.WeeksCount;
            previewMode = CalendarPreviewMode.Days;
        }

        internal override DateTime GetDateNextRow(DateTime dateFrom, int rowsCount)
        {
            // Example: two rows on from a date is 14 days later.
            return dateFrom.AddDays(cellsCount * rowsCount);
        }
        protected override CalendarViewRow GetNewRow()
        {
            return new CalendarViewRowDays(this, cellsCount) { DefaultHeight = rowHeight };
        }
        /// <summary>
        /// Walks forward from startDate to the next 1st of a month, counting the days. If the grid
        /// starts within 21 days of a 1st, that 1st is the active date; otherwise startDate is
        /// returned. A start on the 27th of a 31-day month reaches the 1st in 5 steps. A start on
        /// the 5th needs more than 21 steps, so the 5th is returned. A start on a 1st returns
        /// itself.
        /// </summary>
        internal override DateTime GetActiveDate(DateTime startDate)
        {
            int offset = 0;
            var date = startDate;
            for (; date.Day != 1; date = date.AddDays(1))
                offset++;
            if (offset > 21)
                return startDate;
            return date;
        }
    }
    /// <summary>
    /// Month view: a 4 by 4 grid of months.
    /// </summary>
    internal class CalendarGridViewMonths : CalendarGridView
    {
        public CalendarGridViewMonths(IGraphicControl owner) : base(owner) { }
        protected override void Initialize()
        {
            base.Initialize();
            cellsCount = 4;
            rowsCount = 4;
            rowHeight = GetDPISize(CalendarView.MonthCellSize.Height);
            previewMode = CalendarPreviewMode.Months;
        }
        protected override CalendarViewRow GetNewRow()
        {
            return new CalendarViewRowMonths(this, cellsCount) { DefaultHeight = rowHeight };
        }
        internal override DateTime GetDateNextRow(DateTime dateFrom, int rowsCount)
        {
            // Four months per row, so one row on is four months later.
            return dateFrom.AddMonths(cellsCount * rowsCount);
        }
        /// <summary>
        /// Walks forward to the next January. If that January is at most 4 months away it is
        /// active; otherwise startDate is. A start in October reaches January in 3 steps, while one
        /// in March needs 10 and returns March.
        /// </summary>
        internal override DateTime GetActiveDate(DateTime startDate)
        {
            int offset = 0;
            var date = startDate;
            for (; date.Month != 1; date = date.AddMonths(1))
                offset++;
            if (offset > 4)
                return startDate;
            return date;
        }
    }

    /// <summary>
    /// Year view: a 4 by 4 grid of years, sized with the month cell height.
    /// </summary>
    internal class CalendarGridViewYears : CalendarGridView
    {
        public CalendarGridViewYears(IGraphicControl owner) : base(owner) { }
        protected override void Initialize()
        {
            base.Initialize();
            cellsCount = 4;
            rowsCount = 4;
            rowHeight = GetDPISize(CalendarView.MonthCellSize.Height);
            previewMode = CalendarPreviewMode.Years;
        }
        protected override CalendarViewRow GetNewRow()
        {
            return new CalendarViewRowYears(this, cellsCount) { DefaultHeight = rowHeight };
        }
        internal override DateTime GetDateNextRow(DateTime dateFrom, int rowsCount)
        {
            return dateFrom.AddYears(cellsCount * rowsCount);
        }
        /// <summary>
        /// Walks forward to the next year divisible by ten. If that is at most (4 × 4) / 2 = 8
        /// years away it is active; otherwise startDate is. A year ending in 8 reaches the decade
        /// in 2 steps, while one ending in 1 needs 9 and is returned as is.
        /// </summary>
        internal override DateTime GetActiveDate(DateTime startDate)
        {
            int offset = 0;
            var date = startDate;
            for (; date.Year % 10 != 0; date = date.AddYears(1))
                offset++;
            if (offset > (rowsCount * cellsCount) / 2)
                return startDate;
            return date;
        }
    }
}
