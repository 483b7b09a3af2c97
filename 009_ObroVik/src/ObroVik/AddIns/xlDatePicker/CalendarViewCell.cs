/*
 * Draws and handles one date cell of the calendar grid. A cell holds a DatePack set by UpdateDate,
 * which blanks any date the CalendarView rejects, and Paint draws nothing for a date that DatePack
 * reports out of range. Painting fills today's background and switches to the today font, then
 * draws the centred text from ToString. It frames the cell by its selected, today and hover state,
 * and adds a focus rectangle when the cell's grid is the active control. Clicks report the cell
 * through View.OnDateCellClick, and hit tests return null while the owner animates.
 */
using ObroVik.XL;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
    internal abstract class CalendarViewCell : GraphicControl
    {
        /// <summary>
        /// Text layout owned by the cell and disposed in Dispose.
        /// </summary>
        StringFormat textFormat;
        private CalendarView view = null;
        private CalendarGridView grid = null;
        private DatePack date;

        protected abstract Color GetTextColor(ControlState state);

        protected abstract Boolean IsToday();
        protected abstract Boolean IsSelected();
        protected abstract Boolean IsFocused();

        public virtual CalendarPreviewMode ItemType
        {
            get;
        }
        public Color ForeColor { get; set; }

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
        public override string Caption
        {
            get
            {
                // An explicit caption wins; otherwise the text falls back to ToString, the same
                // text Paint draws.
                if (!String.IsNullOrEmpty(this.caption))
                    return this.caption;
                return ToString();
            }

            set
            {
                base.Caption = value;
            }
        }

        public CalendarGridView Grid
        {
            get
            {
                if (grid == null)
                {
                    grid = GetParent<CalendarGridView>();
                }
                return grid;
            }
        }
        internal DatePack Date
        {
            get
            {
                // Created on the first read, so callers never see null.
                if (date == null)
                    date = new DatePack();
                return date;
            }
        }

        public override void Dispose()
        {
            if (textFormat != null)
                textFormat.Dispose();
            base.Dispose();
        }

        public CalendarViewCell()
        {
            EnableState = true;
            // Every click is forwarded to View.OnDateCellClick with false as the second argument.
            // A cell without a CalendarView ancestor ignores clicks.
            Click += (object sender, HandledMouseEventArgs e) =>
            {
                if (View != null)
                {
                    View.OnDateCellClick(this, false);
                }
            };
            StringFormat defaultFormat = StringFormat.GenericDefault;
            textFormat = new StringFormat(defaultFormat);
            if (defaultFormat != null)
                defaultFormat.Dispose();
            // & binds tighter than |, so trailing spaces are first excluded from measurement and
            // LineLimit is then added.
            textFormat.FormatFlags = textFormat.FormatFlags & ~(StringFormatFlags.MeasureTrailingSpaces) | StringFormatFlags.LineLimit;
            textFormat.LineAlignment = StringAlignment.Center;
            textFormat.Alignment = StringAlignment.Center;
            textFormat.Trimming = StringTrimming.EllipsisWord;
        }

        internal void UpdateDate(DateTime d)
        {
            // Needs a View: without one the date is left unchanged and nothing is invalidated.
            // Dates that View.IsActual rejects become DateTime.MinValue, and releasing the image
            // makes the cell repaint with the new date.
            if (View != null)
            {
                Date.Update(View.IsActual(d) ? d : DateTime.MinValue);
                ReleaseImage();
            }
        }
        public override GraphicControl FindControl(Point mousePt)
        {
            // While the owner animates, the cell reports no hit.
            if (Owner.IsAnimationActive)
                return null;
            return base.FindControl(mousePt);
        }

        internal override GraphicControl FindHotArea(Point mousePt, Type searchType = null)
        {
            if (Owner.IsAnimationActive)
                return null;
            return base.FindHotArea(mousePt, searchType);
        }

        internal override void Paint(PaintArgs e)
        {
            if (View == null)
                return;
            if (Date.IsOutOfRange())
                return;
            var bounds = Bounds;
            bounds.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
            var font = View.CellFont;
            var color = GetTextColor(ControlState.isUp);
            var text = ToString();

            // Today is marked by a filled background and the today font, applied before the text
            // is drawn over it.
            if (IsToday())
                {
                    Brush backBrush = new SolidBrush(CalendarView.TodayColor);

                    var backBounds = bounds;
                    e.Graphics.FillRectangle(backBrush, backBounds);
                    backBrush.Dispose();

                    font = View.TodayFont;
                }
            if (font != null && !String.IsNullOrEmpty(text))
            {
                SolidBrush textBrush = new SolidBrush(color);
                // The text is inset by the Margin on every side.
                Rectangle textBounds = new Rectangle(bounds.Left + Margin.Left, bounds.Top + Margin.Top, bounds.Width - Margin.Horizontal, bounds.Height - Margin.Vertical);
                e.Graphics.DrawString(text, font, textBrush, textBounds, textFormat);
                textBrush.Dispose();
            }
            DrawFrame(e.Graphics, bounds);
            // The focus rectangle appears only when three things hold: the owner draws focus, this
            // cell's grid is the owner's active control, and the subclass reports the cell
            // focused.
            if (Owner.DrawFocus && Grid == Owner.ActiveControl && this.IsFocused())
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, bounds);
            }
        }

        /// <summary>
        /// Picks one border colour and draws borderWidth nested frames, each inset 1 pixel from the
        /// last. A today cell is first inset by the scaled 2 pixels, uses a 1-pixel scaled border
        /// in the day view, and gets a white border only when selected. Otherwise &amp;&amp; binds
        /// tighter than ||, so a selected cell always takes a selected colour, hover or plain. An
        /// unselected cell keeps the hover colour or no border at all.
        /// </summary>
        protected virtual void DrawFrame(Graphics dc, Rectangle rect)
        { 
            // True when the cell is enabled and its state is neither Hidden nor isUp; this is what
            // selects the hover colours.
            Boolean isEnabled = Enabled && State != ControlState.Hidden && State != ControlState.isUp;
            Boolean isSelected = IsSelected();
            Boolean isToday = IsToday();
            int borderOffset = GetDPISize(2);
            int borderWidth = borderOffset;
            Color borderColor = isEnabled ? CalendarView.BorderColorHover : Color.Empty;

            if (isToday)
            {
                if (ItemType == CalendarPreviewMode.Days)
                {
                    borderWidth = GetDPISize(1);
                }
                rect.Inflate(-borderOffset, -borderOffset);
                borderColor = isSelected ? Color.White : Color.Empty;
            }
            else
            if (View != null && View.RenderingState == CalendarRenderingState.Available || isSelected)
            {
                if (isSelected)
                {
                    borderColor = isEnabled ? CalendarView.BorderColorHoverSelected : CalendarView.BorderColorSelected;
                }
            }

            if (borderColor != Color.Empty)
                for (int i = 0; i < borderWidth; i++)
                {
                    Painter.Instance.DrawFrame(dc, rect, borderColor, BorderSide.bsAll);
                    rect.Inflate(-1, -1);
                }
        }

        internal override Boolean IsActive()
        {
            // Active only while the owner has focus and this cell's grid is the owner's active
            // control.
            return Owner != null && Owner.IsFocused && Grid != null && Grid == Owner.ActiveControl;
        }

    }
}
