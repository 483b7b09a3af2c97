/*
 * Shows four duration fields for the date calculator: years, months, weeks and days, each a number
 * followed by a one-letter label, kept fitted to the available width. CalculatorDateParts owns the
 * four CalculatorDatePart children and returns their text parsed as integers. A real Text change
 * on a part remeasures that part and refreshes this parent. The parent's Refresh then grows or
 * shrinks every part's fonts in 5% steps until the summed widths fit. Each part finds the owning
 * CalculatorView lazily and uses it to colour itself by the active field type, to pass on
 * mouse-wheel scrolling and to become the active field on mouse down.
 */
using System;
using System.Linq;
using WForms = System.Windows.Forms;
using System.Drawing;

namespace ObroVik.AddIns.xlDatePicker
{
    class CalculatorDateParts : GraphicControl
    {
        /// <summary>
        /// A reference to the days part calculator
        /// </summary>
        private CalculatorDatePart daysPart;

        /// <summary>
        /// A reference to the weeks part calculator
        /// </summary>
        private CalculatorDatePart weeksPart;

        /// <summary>
        /// A reference to the months part calculator
        /// </summary>
        private CalculatorDatePart monthsPart;

        /// <summary>
        /// A reference to the years part calculator
        /// </summary>
        private CalculatorDatePart yearsPart;
       
        /// <summary>
        /// A reference to the owner calculator
        /// </summary>
        private CalculatorView view;

        /// <summary>
        /// Returns a reference to the owner calculator
        /// </summary>
        internal CalculatorView View
        {
            get
            {
                // Looked up on first access and cached; a null result is not cached, so the lookup
                // repeats until a CalculatorView ancestor is found.
                if (view == null)
                {
                    view = GetParent<CalculatorView>();
                }
                return view;
            } 
        }

        /// <summary>
        /// Gets the Days Date Part value
        /// </summary>
        internal int Days
        {
            get
            {
                int days = 0;
                // A missing part, or text that does not parse as an int (empty, non-numeric or
                // beyond Int32 range), yields 0 instead of an exception; e.g. "12" gives 12 and ""
                // gives 0. Weeks, Months and Years below follow the same rule.
                if (daysPart != null && !int.TryParse(daysPart.Text, out days))
                {
                    days = 0;
                }
                return days;
            }
        }

        /// <summary>
        /// Gets the Weeks Date Part value
        /// </summary>
        internal int Weeks
        {
            get
            {
                int weeks = 0;
                if (weeksPart != null && !int.TryParse(weeksPart.Text, out weeks))
                {
                    weeks = 0;
                }
                return weeks;
            }
        }

        /// <summary>
        /// Gets the Months Date Part value
        /// </summary>
        internal int Months
        {
            get
            {
                int months = 0;
                if (monthsPart != null && !int.TryParse(monthsPart.Text, out months))
                {
                    months = 0;
                }
                return months;
            }
        }

        /// <summary>
        /// Gets the Years Date Part value
        /// </summary>
        internal int Years
        {
            get
            {
                int years = 0;
                if (yearsPart != null && !int.TryParse(yearsPart.Text, out years))
                {
                    years = 0;
                }
                return years;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculatorDateParts()
        {
            // Parts flow left to right with a DPI-scaled 4-pixel gap; Refresh counts that gap once
            // for each pair of neighbours when it sums widths.
            this.Direction = ControlDirection.LeftToRight;
            this.Alignment = ControlAlignment.Far;
            this.Interval = new Point(GetDPISize(4), 0);

            // Adding order fixes the on-screen order Y, M, W, D and the order in which EnumParts
            // visits them. The first argument is stored as MaxLength (4 for years, 5 for months, 6
            // for weeks and days), which this class does not read.
            Add(yearsPart = new CalculatorDatePart(4, DateFieldType.Year));
            Add(monthsPart = new CalculatorDatePart(5, DateFieldType.Month));
            Add(weeksPart = new CalculatorDatePart(6, DateFieldType.Week));
            Add(daysPart = new CalculatorDatePart(6, DateFieldType.Day));
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Measures every part once the control is initialized, so their default widths reflect
            // their current text and fonts before Refresh sums them.
            EnumParts(delegate (CalculatorDatePart c)
            {
                c.CalculateSize();
            });
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            daysPart = null;
            weeksPart = null;
            monthsPart = null;
            yearsPart = null;
        }

        /// <summary>
        /// Initializes the Calculator date parts
        /// </summary>
        internal void InitParts(string years, string months, string weeks, string days)
        {
            // Uses InitText rather than the Text setter, so each part is only remeasured and no
            // parent Refresh runs per part; fitting to width waits for the next Refresh.
            daysPart.InitText(days);
            weeksPart.InitText(weeks);
            monthsPart.InitText(months);
            yearsPart.InitText(years);
        }

        /// <summary>
        /// Assigning through the Text setter means a real change remeasures that part and refreshes
        /// this control, refitting fonts; an unchanged value does nothing.
        /// </summary>
        internal void UpdateText(DateFieldType kind, string text)
        {
            EnumParts(delegate (CalculatorDatePart p)
            {
                if (p.FieldType == kind)
                {
                    p.Text = text;
                }
            });
        }

        /// <summary>
        /// Visits children in insertion order and skips any child that is not a CalculatorDatePart;
        /// a null action makes the call a no-op.
        /// </summary>
        internal void EnumParts(Action<CalculatorDatePart> action)
        {
            foreach (GraphicControl c in Controls)
            {
                CalculatorDatePart part = c as CalculatorDatePart;
                if (part != null && action != null)
                {
                    action(part);
                }
            }
        }

        /// <summary>
        /// Fits the four parts into the inner width (bounds minus horizontal margin) by scaling
        /// their fonts, with the work bracketed by Owner.BeginUpdate and EndUpdate.
        /// </summary>
        public override void Refresh(bool childRefresh = true)
        {
            base.Refresh(childRefresh);

            Owner.BeginUpdate();

            UpdateBounds();
            int actualWidth = Bounds.Width - Margin.Horizontal;
            // Needed width is the sum of child default widths plus one interval per gap; e.g.
            // parts of 60, 70, 70 and 60 with a 4-pixel gap need 260 + 3 × 4 = 272.
            int sumWidth = Controls.Sum(p => p.DefaultWidth) + Interval.X * (Controls.Count-1);

            bool isIncrease = sumWidth < actualWidth;

            // Growth phase: fonts are enlarged until the parts reach the width or no part reports
            // a change. The last step can overshoot, e.g. from 190 to 205 against 200, and the
            // shrink loop below corrects that.
            if (isIncrease)
            {
                while (sumWidth < actualWidth)
                {
                    if (!ChangeFontSize(1.05f, isIncrease))
                    {
                        break;
                    }
                    UpdateBounds();
                    sumWidth = Controls.Sum(p => p.DefaultWidth) + Interval.X * (Controls.Count - 1); 
                }
            }
            
            // Inside the loop sumWidth exceeds actualWidth, so isIncrease is false there and parts
            // only shrink. The loop stops at a fit, or when no part reports a change, in which
            // case the parts stay wider than the space.
            isIncrease = sumWidth < actualWidth;
            while (sumWidth > actualWidth)
            {
                if (!ChangeFontSize(1.05f, isIncrease))
                {
                    break;
                }
                UpdateBounds();
                sumWidth = Controls.Sum(p => p.DefaultWidth) + Interval.X * (Controls.Count - 1);
            }

            CanvasChanged();

            Owner.EndUpdate();
        }

        /// <summary>
        /// Steps every part, not just the first, and returns true if at least one changed, so the
        /// Refresh loops stop once no part can move further.
        /// </summary>
        internal bool ChangeFontSize(float koef, bool increase)
        {
            bool changed = false;
            foreach(GraphicControl c in Controls)
            { 
                CalculatorDatePart datePart = c as CalculatorDatePart;
                if(datePart != null)
                {
                    if(increase)
                    {
                        if(datePart.IncreaseFont(koef))
                        {
                            changed = true;
                        }
                    }
                    else
                    if(datePart.ReduceFont(koef))
                    {
                        changed = true;
                    }
                }
            }
            return changed;
        }
    }

    /// <summary>
    /// One field: a far-aligned number (datePart) followed by a letter label (partLabel), whose
    /// fonts scale within per-part point bounds.
    /// </summary>
    class CalculatorDatePart : GraphicControl
    {
        /// <summary>
        /// A reference to the date part 
        /// </summary>
        private GraphicText datePart;

        /// <summary>
        /// A reference to the date part label
        /// </summary>
        private GraphicText partLabel;

        /// <summary>
        /// Ascent
        /// </summary>
        private float pfAscent;

        /// <summary>
        /// A reference to the owner calculator
        /// </summary>
        private CalculatorView view;

        /// <summary>
        /// Returns the Maximum length
        /// </summary>
        public int MaxLength
        {
            get; private set;
        }

        /// <summary>
        /// Returns Date Part Kind
        /// </summary>
        public DateFieldType FieldType { get; private set; }

        /// <summary>
        /// Returns a reference to the owner calculator
        /// </summary>
        internal CalculatorView View
        {
            get
            {
                if (view == null)
                {
                    view = GetParent<CalculatorView>();
                }
                return view;
            }
        }

        /// <summary>
        /// Gets/Sets the Text property value
        /// </summary>
        internal string Text
        {
            get
            {
                if (datePart == null)
                {
                    return string.Empty;
                }

                return datePart.Text;
            } 
            set
            {
                // Ignores unchanged values and a missing datePart; a real change goes through
                // DoTextChanged, which remeasures this part and refreshes the parent.
                if (datePart != null && datePart.Text != value)
                {
                    datePart.Text = value;
                    DoTextChanged();
                }
            }
        }

        /// <summary>
        /// Point-size bounds for the number (12 to 33) and the label (9 to 12). DPIChanged
        /// multiplies them, and the step in IncreaseFont and ReduceFont is a fraction of each
        /// range.
        /// </summary>
        private float pfSizeMax = 33;
        private float pfSizeMin = 12;
        private float lfSizeMax = 12;
        private float lfSizeMin = 9;
        /// <summary>
        /// Constructor
        /// </summary>
        public CalculatorDatePart(int maxLength, DateFieldType kind)
        {
            this.MaxLength = maxLength;
            this.FieldType = kind;
            this.Direction = ControlDirection.LeftToRight;
            this.Alignment = ControlAlignment.Far;
            this.Interval = new Point(GetDPISize(1), 0);

            // Both texts take the selected colour while the view's active field is this part's
            // type, so clicking a part or a selector recolours it when painted.
            Func<ControlState, Color> fontColor = delegate (ControlState state)
            {
                return View != null && View.ActiveDateFieldType == this.FieldType ?
                CalculatorView.DatePartSelectedFontColor : CalculatorView.KeyFontColor;
            };

            datePart = Add<GraphicText>();
            datePart.TextFormat.FormatFlags |= StringFormatFlags.NoWrap;
            datePart.Font = new Font("Segoe UI Semibold", this.pfSizeMax, FontStyle.Regular, GraphicsUnit.Point, 204);
            datePart.ForeColor = CalculatorView.KeyFontColor;
            datePart.GetColor = fontColor;
            datePart.TextFormat.Alignment = StringAlignment.Far;
            datePart.TextFormat.Trimming = StringTrimming.None;
            datePart.TextFormat.LineAlignment = StringAlignment.Far;
            // Starts at "0", so a part that is never initialized still measures and parses to 0.
            datePart.Text = "0";

            partLabel = Add<GraphicText>();
            datePart.TextFormat.FormatFlags |= StringFormatFlags.NoWrap;
            partLabel.Font = new Font("Segoe UI Light", this.lfSizeMax, FontStyle.Regular, GraphicsUnit.Point, 204);
            partLabel.ForeColor = CalculatorView.KeyFontColor;
            partLabel.GetColor = fontColor;
            partLabel.TextFormat.Trimming = StringTrimming.None;
            partLabel.TextFormat.LineAlignment = StringAlignment.Far;
            partLabel.DefaultWidth = GetDPISize(12);

            // A field type outside these four leaves the label text unset.
            switch (this.FieldType)
            {
                case DateFieldType.Day:
                    partLabel.Text = "D";
                    break;
                case DateFieldType.Week:
                    partLabel.Text = "W";
                    break;
                case DateFieldType.Month:
                    partLabel.Text = "M";
                    break;
                case DateFieldType.Year:
                    partLabel.Text  = "Y";
                    break;
            }

            this.EnableState = true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            datePart = null;
            partLabel = null;
        }

        /// <summary>
        /// Called to initialize the control text
        /// </summary>
        internal void InitText(string value)
        {
            // Sets the text without DoTextChanged and then remeasures; the parent is not refreshed
            // here.
            if (datePart != null)
            {
                datePart.Text = value;
            }
            CalculateSize();
        }

        internal bool IncreaseFont(float koef)
        {
            // Each step is the same fraction of its range, so both texts scale together. With koef
            // 1.05 the number grows by 0.05 × 21 = 1.05 pt and the label by 0.05 × 3 = 0.15 pt,
            // each result rounded to one decimal.
            float dF = (koef - 1) * (this.pfSizeMax - this.pfSizeMin);
            float dS = (koef - 1) * (this.lfSizeMax - this.lfSizeMin);

            float newDateFontSize = ((float) Math.Round((this.datePart.Font.Size + dF), 1)).Restrict(this.pfSizeMin, this.pfSizeMax);
            float newLabelFontSize = ((float) Math.Round((this.partLabel.Font.Size + dS), 1)).Restrict(this.lfSizeMin, this.lfSizeMax);

            // Counts as a change only if either new size, after Restrict, exceeds the current one.
            // When neither grows, the fonts are left alone and the false result ends the growth
            // loop in Refresh.
            bool changed = Extensions.CompareTo(newDateFontSize, this.datePart.Font.Size, 10) > 0 ||
                Extensions.CompareTo(newLabelFontSize, this.partLabel.Font.Size, 10) > 0;

            if (changed)
            {
                // Both fonts are rebuilt from their families at the new sizes, then the widths are
                // remeasured so the parent's next sum sees them.
                this.datePart.Font = new Font(this.datePart.Font.FontFamily, newDateFontSize);
                this.partLabel.Font = new Font(this.partLabel.Font.FontFamily, newLabelFontSize);
                CalculateSize();
            }
            return changed;
        }

        internal bool ReduceFont(float koef)
        {
            float dF = (koef - 1) * (this.pfSizeMax - this.pfSizeMin);
            float dS = (koef - 1) * (this.lfSizeMax - this.lfSizeMin);

            float newDateFontSize = ((float) Math.Round((this.datePart.Font.Size - dF), 1)).Restrict((float)this.pfSizeMin, this.pfSizeMax);
            float newLabelFontSize = ((float) Math.Round((this.partLabel.Font.Size - dS), 1)).Restrict(this.lfSizeMin, this.lfSizeMax);

            // Mirrors IncreaseFont: true only when at least one size gets smaller, which is what
            // ends the shrink loop in Refresh.
            bool changed = Extensions.CompareTo(newDateFontSize, this.datePart.Font.Size, 10) < 0 ||
                Extensions.CompareTo(newLabelFontSize, this.partLabel.Font.Size, 10) < 0;

            if (changed)
            {
                this.datePart.Font = new Font(this.datePart.Font.FontFamily, newDateFontSize);
                this.partLabel.Font = new Font(this.partLabel.Font.FontFamily, newLabelFontSize);
                CalculateSize();
            }

            return changed;
        }

        /// <summary>
        /// DPI changed
        /// </summary>
        protected override void DPIChanged(int dpi, float dpiFactor)
        {
            base.DPIChanged(dpi, dpiFactor);
            // Scales the bounds by the DPI factor, e.g. 1.5 turns 12 to 33 into 18 to 49.5; each
            // call multiplies the current values again.
            this.pfSizeMax *= dpiFactor;
            this.pfSizeMin *= dpiFactor;
            this.lfSizeMax *= dpiFactor;
            this.lfSizeMin *= dpiFactor;
        }

        internal void CalculateSize()
        {
            // The label is always measured on "W", whatever its letter, so every part reserves the
            // same label width. The number is measured on its actual text without a width limit.
            Size dpSize = datePart.GetTextSize(int.MaxValue);
            Size lSize = partLabel.GetTextSize("W", int.MaxValue);

            datePart.DefaultWidth = dpSize.Width;
            pfAscent = Utils.GetAscent(datePart.Font, Utils.DPI);
            partLabel.DefaultWidth = lSize.Width;
            // Preferred width that CalculatorDateParts.Refresh sums: margins + gap + number +
            // label.
            defaultWidth = Margin.Horizontal + Interval.X + datePart.DefaultWidth + partLabel.DefaultWidth;
        }

        /// <summary>
        /// The parent refresh refits fonts across all parts, because one part's new text changes
        /// the total width.
        /// </summary>
        private void DoTextChanged()
        {
            CalculateSize();
            if (Parent != null)
            {
                Parent.Refresh(true);
            }
        }

        /// <summary>
        /// Hit-tests only a bottom strip of full width and as tall as the number's ascent; e.g. a
        /// bottom of 80 and an ascent of 23.6 give rows from 56 up to 80. Outside the strip the
        /// result is null; inside it the part itself is returned, not a child.
        /// </summary>
        internal override GraphicControl FindHotArea(Point mousePt, Type searchType = null)
        {
            int left = Bounds.Left;
            int top = Bounds.Bottom - (int) Math.Round(this.pfAscent);
            int right = Bounds.Right;
            int bottom = Bounds.Bottom;
            if (!Rectangle.FromLTRB(left, top, right, bottom).Contains(mousePt))
            {
                return null;
            }

            return this;
        }

        /// <summary>
        /// Calls to process the mouse wheel event
        /// </summary>
        protected internal override void DoMouseWheel(WForms.MouseEventArgs e, bool focused = false)
        {
            base.DoMouseWheel(e, focused);
            if (View != null)
            {
                // Hands the wheel delta and this part to the view.
                View.DatePartScroll(e.Delta, this);
            }
        }

        /// <summary>
        /// Calls to process the mouse down event
        /// </summary>
        protected internal override void DoMouseDown(WForms.MouseEventArgs e, bool focused = false)
        {
            base.DoMouseDown(e, focused);
            if (View != null)
            {
                // Makes this part the active field; the colour delegate and the keyboard's
                // selectors read this value.
                View.ActiveDateFieldType = this.FieldType;
            }
        }

        /// <summary>
        /// Painting logic
        /// </summary>
        internal override void Paint(PaintArgs e)
        {
            base.Paint(e);

            // Any state other than isUp draws a line two paddings below the bounds, inset by one
            // padding on each side; the pen is disposed after drawing.
            if (State != ControlState.isUp)
            {
                Pen pen = new Pen(CalculatorView.KeyFontColor);
                int padding = GetDPISize(2);
                e.Graphics.DrawLine(pen,
                    Bounds.Left + padding, Bounds.Bottom + padding * 2, 
                    Bounds.Right - padding, Bounds.Bottom + padding * 2);
                pen.Dispose();
            }
        }
    }
}
