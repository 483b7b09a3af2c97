/*
 * Draws a month, year or decade calendar panel from owner-drawn graphic controls. A header holds a
 * period label and previous, next and today buttons, above a grid area that is rebuilt for the
 * current preview mode (days, months or years). Date state flows from currentDate to StartDate
 * (the first visible cell, from GetFirstCellDate), then into the grid cells, ActiveDate and the
 * header text. Views can be chained through Prev and Next: a change on one view is pushed to its
 * Next view so that view shows the following period, and page scrolls are repeated along the chain
 * in both directions. Page scrolling is animated by counting the rows to shift and driving a
 * CustomAnimation whose updates set the grid's pixel offset and row shift. Selection and expansion
 * are kept in step across instances through CalendarSyncEvents, and most UI changes are wrapped in
 * Owner.BeginUpdate/EndUpdate pairs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Color = System.Drawing.Color;

namespace ObroVik.AddIns.xlDatePicker
{
    /// <summary>
    ///   Represents Unifying representation of controls and the capabilities of their content.
    /// </summary>
    internal class CalendarView : GraphicControl
    {
        /// <summary>
        /// Culture captured once in the constructor; it supplies the first day of the week and the
        /// day and month names.
        /// </summary>
        private System.Globalization.CultureInfo ci;
        /// <summary>
        /// Shortest day names rotated so that index 0 is the culture's first day of the week,
        /// matching the grid's column order.
        /// </summary>
        private string[] dayNames;
        private string[] monthNames;
        private GraphicControl mainPanel;
        private GraphicControl headerArea;
        private GraphicControl dayNamesArea;
        private GraphicControl gridArea;
        private GraphicLabel txtPeriod;
        /// <summary>
        /// Replaced each time InitView runs; its concrete type (days, months or years grid) follows
        /// PreviewMode.
        /// </summary>
        private CalendarGridView gridView;
        private GraphicControl navigateArea;
        private GraphicImageButton btnShiftUp;
        private GraphicImageButton btnShiftDown;
        private GraphicImageButton btnToday;
        /// <summary>
        /// Keeps the grid's tab index across grid rebuilds; 0 means not yet set and is replaced by
        /// 105, which follows the header's 101–104.
        /// </summary>
        private int gridTabIndex;

        private CalendarPreviewMode previewMode;
        /// <summary>
        /// Changing the mode animates, rebuilds the grid, recomputes the start date and makes the
        /// Next view follow. InitView must run after the field is assigned because it switches on
        /// PreviewMode.
        /// </summary>
        internal CalendarPreviewMode PreviewMode
        {
            get { return previewMode; }
            set
            {
                if (previewMode != value)
                {
                    Owner.BeginUpdate();
                    // True when the new mode has the larger underlying value; for example, old 0
                    // and new 1 gives 0 - 1 = -1 < 0, so the animation runs forward.
                    var forwardAnimate = (int) previewMode - (int) value < 0;
                    // The animation starts on the grid that is about to be disposed, so it is
                    // triggered before InitView replaces the grid.
                    if (useAnimation) CrossAnimation(forwardAnimate);
                    previewMode = value;
                    InitView();
                    ResetStartDate();
                    UpdateBounds();

                    //--------------------
                    if (Next != null) Next.SetNextPeriod(true, forwardAnimate);
                    //--------------------
                    CanvasChanged();
                    Owner.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Earliest date the view may show. It starts at DateTime.MinValue and is set in the
        /// constructor to January 1 of 1904 or 1900, following Options.Instance.Date1904. IsActual,
        /// CanScroll, the GetNextPeriod fallback and the decade label all read it.
        /// </summary>
        private readonly DatePack beginDate = new DatePack(DateTime.MinValue);

        internal DatePack BeginDate
        {
            get { return beginDate; }
        }

        private readonly DatePack today = new DatePack(DateTime.Today);

        internal DatePack Today
        {
            get { return today; }
        }

        /// <summary>
        /// The period the grid currently represents, as reported by gridView.GetActiveDate for the
        /// start date. The header text, navigation bounds and DiffActiveRange read it.
        /// </summary>
        private readonly DatePack activeDate = new DatePack();

        internal DatePack ActiveDate
        {
            get { return activeDate; }
        }

        private DateTime currentDate = DateTime.MinValue;

        /// <summary>
        /// Internal code often writes the currentDate field directly to skip this setter, then
        /// calls ResetStartDate itself once the mode is settled.
        /// </summary>
        public DateTime CurrentDate
        {
            get { return currentDate; }
            set
            {
                if (currentDate != value)
                {
                    currentDate = value;
                    ResetStartDate();
                    CanvasChanged();
                }
            }
        }

        private DateTime startDate = DateTime.MinValue;

        /// <summary>
        /// Date of the top-left cell. Setting it refills the grid cells and then recomputes
        /// ActiveDate and the header; the scroll animation moves the field directly instead, so
        /// cells are shifted rather than rebuilt.
        /// </summary>
        internal DateTime StartDate
        {
            get { return startDate; }
            set
            {
                if (startDate != value)
                {
                    startDate = value;
                    if (gridView != null)
                        gridView.UpdateCells(startDate);
                    SetActiveDate();
                    CanvasChanged();
                }
            }
        }

        /// <summary>
        /// The chosen day. SelectDate and RestoreDate set it, and SetNextPeriod copies it from Prev
        /// so chained views agree.
        /// </summary>
        private DateTime selectedDate = DateTime.Today;

        internal DateTime SelectedDate
        {
            get { return selectedDate; }
        }

        /// <summary>
        /// Date that grid focus should land on; SelectDate, RestoreDate and RestoreDate on the Prev
        /// view update it.
        /// </summary>
        private readonly DatePack focusedDate = new DatePack();

        internal DatePack FocusedDate
        {
            get { return focusedDate; }
        }

        private CalendarView next;

        /// <summary>
        /// Assigning Next refreshes the buttons, because a view with a successor hides its
        /// navigation area.
        /// </summary>
        internal CalendarView Next
        {
            get { return next; }
            set
            {
                if (next != value)
                {
                    next = value;
                    UpdateButtons();
                }
            }
        }

        private CalendarView prev;

        internal CalendarView Prev
        {
            get { return prev; }
            set
            {
                if (prev != value)
                {
                    prev = value;
                }
            }
        }


        internal string[] ShortestDayNames
        {
            get { return dayNames; }
        }

        internal string[] AbreviatedMonthNames
        {
            get { return monthNames; }
        }

        private CalendarRenderingState renderingState;

        /// <summary>
        /// Set to Animation when a scroll animation starts and back to Available once the scroll
        /// has settled; every change repaints.
        /// </summary>
        internal CalendarRenderingState RenderingState
        {
            get { return renderingState; }
            set
            {
                if (renderingState != value)
                {
                    renderingState = value;
                    CanvasChanged();
                }
            }
        }

        /// <summary>
        /// Becomes true when a day cell is clicked, and is reset when the Expanded sync event
        /// reports true.
        /// </summary>
        internal bool DateSelected { get; private set; }

        /// <summary>
        /// One animation per direction, so a running scroll can be extended in the same direction
        /// while a request in the opposite direction is refused.
        /// </summary>
        private CustomAnimation<double> scrollUpAnimation;
        private CustomAnimation<double> scrollDownAnimation;

        /// <summary>
        /// Grid row captured when a scroll animation starts; every animation frame shifts rows
        /// relative to it.
        /// </summary>
        internal LinkedListNode<CalendarViewRow> startRow;

        internal Action<CalendarView> SetActiveView;

        /// <summary>
        /// Base pixel sizes that are passed through GetDPISize before use; the day grid is 7 cells
        /// wide and WeeksCount rows tall.
        /// </summary>
        internal static Size DayCellSize = new Size(36, 30);
        internal static Size MonthCellSize = new Size(63, 52);
        internal static Color ButtonColorHover = Color.FromArgb(205, 230, 247);
        internal static Color BorderColorHover = Color.FromArgb(159, 190, 215);
        internal static Color BorderColorHoverSelected = Color.FromArgb(67, 149, 215);
        internal static Color BorderColorSelected = Color.FromArgb(0, 120, 215);
        internal static Color InactiveDateColor = Color.FromArgb(153, 153, 153);
        internal static Color TodayColor = Color.FromArgb(0, 120, 215);
        internal static Color ActiveTextColor = Color.FromArgb(0, 120, 215);

        /// <summary>
        /// When false, page scrolls jump by setting StartDate directly and mode changes skip
        /// CrossAnimation.
        /// </summary>
        private bool useAnimation = true;
        private int scrollPageDuration = 400;
        /// <summary>
        /// Number of week rows in the day grid; CalcAreaSize uses it for the grid height.
        /// </summary>
        internal static int WeeksCount = 6;

        private Font cellFont;
        private Font daysFont;
        private Font todayFont;

        /// <summary>
        /// The setter disposes the previous font before storing the new one, so a font must not be
        /// reused after it has been replaced. Assigning null, as Dispose does, disposes the current
        /// font.
        /// </summary>
        public Font CellFont
        {
            get
            {
                return cellFont;
            }
            set
            {
                if (cellFont != null) cellFont.Dispose();
                cellFont = value;
                CanvasChanged();
            }
        }

        public Font DaysFont
        {
            get
            {
                return daysFont;
            }
            set
            {
                if (daysFont != null) daysFont.Dispose();
                daysFont = value;
                CanvasChanged();
            }
        }

        public Font TodayFont
        {
            get
            {
                return todayFont;
            }
            set
            {
                if (todayFont != null) todayFont.Dispose();
                todayFont = value;
                CanvasChanged();
            }
        }

        /// <summary>
        /// The order of steps matters: culture and begin date first, then sync subscriptions,
        /// animations, names and fonts, then the control tree. InitView needs gridArea and
        /// txtPeriod, CalcAreaSize needs the header and grid areas, and setting CurrentDate last
        /// fills the grid and header.
        /// </summary>
        public CalendarView(IGraphicControl owner) : base(owner)
        {
            Caption = "Calendar View";
            // current culture (ci)
            ci = Utils.CurrentCulture;

            // Falls back to a factor of 1 when there is no owner, so font sizes stay unscaled.
            float dpiFactor = Owner != null ? Owner.DPIFactor : 1;

            beginDate.Update(new DateTime(Options.Instance.Date1904 ? 1904 : 1900, 1, 1));
            DateSelected = false;
            // These subscriptions are removed in Dispose; without that the shared sync events
            // would keep the view alive.
            CalendarSyncEvents.Instance.DateSelected += OnDateSelected;
            CalendarSyncEvents.Instance.Expanded += OnExpanded;
            InitAnimations();

            dayNames = GetDayNamesShortest();
            monthNames = GetMonthNamesShort();

            Direction = ControlDirection.TopToBottom;

            cellFont = new Font(
                "Segoe UI",
                Utils.GetFontSize(11.25f, dpiFactor),
                FontStyle.Regular,
                GraphicsUnit.Point,
                (byte)204
            );

            todayFont = new Font(
                "Tahoma",
                Utils.GetFontSize(11.25f, dpiFactor),
                FontStyle.Regular,
                GraphicsUnit.Point,
                (byte)204
            );

            daysFont = new Font(
                "Segoe UI",
                Utils.GetFontSize(8.25f, dpiFactor),
                FontStyle.Regular,
                GraphicsUnit.Point,
                (byte)204
            );

            // alighn panel
            mainPanel = Add<GraphicControl>();
            mainPanel.Direction = ControlDirection.TopToBottom;
            mainPanel.Margin = new Padding(GetDPISize(12), 0, GetDPISize(12), GetDPISize(16));

            // header area
            headerArea = mainPanel.Add<GraphicControl>();
            headerArea.DefaultHeight = GetDPISize(38);
            headerArea.Margin = new Padding(GetDPISize(6), 0, GetDPISize(6), 0);

            // period button
            txtPeriod = headerArea.Add<GraphicLabel>();
            // Placeholder text only; SetActiveDate overwrites it once the start date is first set.
            txtPeriod.Text = ActiveDate.Date.ToString(Utils.CurrentCulture.DateTimeFormat.YearMonthPattern);
            txtPeriod.Font = new Font(
                "Segoe UI",
                Utils.GetFontSize(11.25f, dpiFactor),
                FontStyle.Regular,
                GraphicsUnit.Point,
                (byte) 204
            ); // cyrillic
            txtPeriod.EnableState = true;
            // Any non-default state (hover, focus and so on) draws the label in the accent colour;
            // otherwise its own ForeColor is used.
            txtPeriod.GetColor = st => st != default(ControlState) ? ActiveTextColor : txtPeriod.ForeColor;
            txtPeriod.Stretching = true;
            txtPeriod.TabStop = true;
            txtPeriod.TabIndex = 101;
            txtPeriod.Click += OnDatePeriodClick;

            // -----------------
            // arrow buttons
            navigateArea = headerArea.Add<GraphicControl>();
            navigateArea.Margin = new Padding(0, GetDPISize(7), 0, 0);
            navigateArea.DefaultHeight = GetDPISize(38);
            navigateArea.Interval = new Point(GetDPISize(10), 0);


            btnShiftUp = navigateArea.Add<GraphicImageButton>();
            btnShiftUp.BackColorHover = ButtonColorHover;
            btnShiftUp.BackColorPressed = btnShiftUp.BackColorHover;
            btnShiftUp.Image = DpiImages.PreviousMonth;
            btnShiftUp.DefaultWidth = GetDPISize(24);
            btnShiftUp.DefaultHeight = GetDPISize(24);
            btnShiftUp.TabStop = true;
            btnShiftUp.TabIndex = 102;
            // Reacts on mouse press rather than click. CanScroll defers to the first view in the
            // chain, so a scroll is refused when the chain's earliest view is already at
            // BeginDate.
            btnShiftUp.MouseDown += delegate(object sender, HandledMouseEventArgs e)
            {
                if (CanScroll(false)) ScrollPageUp();
            };

            btnShiftDown = navigateArea.Add<GraphicImageButton>();
            btnShiftDown.BackColorHover = ButtonColorHover;
            btnShiftDown.BackColorPressed = btnShiftDown.BackColorHover;
            btnShiftDown.Image = DpiImages.NextMonth;
            btnShiftDown.DefaultWidth = GetDPISize(24);
            btnShiftDown.DefaultHeight = GetDPISize(24);
            btnShiftDown.TabStop = true;
            btnShiftDown.TabIndex = 103;
            // Mirror of the previous button; CanScroll(true) defers to the last view in the chain
            // and checks against DatePack.Max.
            btnShiftDown.MouseDown += delegate(object sender, HandledMouseEventArgs e)
            {
                if (CanScroll(true)) ScrollPageDown();
            };

            btnToday = navigateArea.Add<GraphicImageButton>();
            btnToday.BackColorHover = ButtonColorHover;
            btnToday.BackColorPressed = btnToday.BackColorHover;
            btnToday.Image = DpiImages.Today;
            btnToday.DefaultWidth = GetDPISize(24);
            btnToday.DefaultHeight = GetDPISize(24);
            btnToday.TabStop = true;
            btnToday.TabIndex = 104;
            // Today uses Click, unlike the arrow buttons, so it fires on release.
            btnToday.Click += OnTodayClick;
            btnToday.ToolTip = String.Format("{0}|{1}", Localization.ui.Today, Localization.strings.ShowTodaysDate);

            // Width is the margin plus the three buttons plus gaps between them. For example, with
            // unscaled sizes and no horizontal margin: 3 × 24 + 10 × (3 - 1) = 92.
            navigateArea.DefaultWidth = navigateArea.Margin.Horizontal +
                                        btnShiftUp.DefaultWidth +
                                        btnShiftDown.DefaultWidth +
                                        btnToday.DefaultWidth +
                                        navigateArea.Interval.X * (navigateArea.Controls.Count -1);
            // -----------------

            // grid area
            gridArea = mainPanel.Add<GraphicControl>();
            gridArea.Direction = ControlDirection.TopToBottom;

            // Builds the grid before sizing so that dayNamesArea, when the current mode creates
            // it, is counted in the grid height.
            InitView();

            CalcAreaSize();
            // The change from DateTime.MinValue to today fires the setter, which computes the
            // start date and fills the grid and header.
            CurrentDate = DateTime.Today;
        }

        /// <summary>
        /// Unhooks the sync and animation events, disposes children through the base class, then
        /// drops references. Assigning null to the font properties disposes the fonts. Finally it
        /// links Prev directly to Next so the chain skips this view; that assignment also refreshes
        /// Prev's buttons. Any exception is shown in a message box rather than thrown.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                CalendarSyncEvents.Instance.Expanded -= OnExpanded;
                CalendarSyncEvents.Instance.DateSelected -= OnDateSelected;
                if (scrollUpAnimation != null)
                {
                    scrollUpAnimation.OnUpdate -= OnScrollAnimationUpdate;
                    scrollUpAnimation.OnEnd -= OnScrollAnimationEnd;
                }

                if (scrollDownAnimation != null)
                {
                    scrollDownAnimation.OnUpdate -= OnScrollAnimationUpdate;
                    scrollDownAnimation.OnEnd -= OnScrollAnimationEnd;
                }
                base.Dispose();
                headerArea = null;
                dayNamesArea = null;
                gridArea = null;
                txtPeriod = null;
                gridView = null;
                navigateArea = null;
                btnShiftUp = null;
                btnShiftDown = null;
                btnToday = null;
                SetActiveView = null;
                CellFont = null;
                TodayFont = null;
                DaysFont = null;
                ci = null;

                // Runs after teardown, so Prev's UpdateButtons sees the new successor, or none,
                // and shows or hides its arrows.
                if (Prev != null) Prev.Next = Next;
            }
            catch (Exception ex)
            {
                MessageBox.Show("!!! " + ex.Message);
            }
        }

        /// <summary>
        /// Sizes are computed bottom-up: grid, then main panel, then the view. With unscaled sizes
        /// and no margin on the view, the width is 24 (main panel side margins) + 7 × 36 = 276, and
        /// the grid height is 6 × 30 plus a 30-pixel day-name row, plus grid margins and interval.
        /// </summary>
        private void CalcAreaSize()
        {
            gridArea.DefaultHeight = 
                gridArea.Margin.Vertical + 
                gridArea.Interval.Y +
                GetDPISize(DayCellSize.Height) * WeeksCount +
                (dayNamesArea != null ? dayNamesArea.DefaultHeight : 0);

            mainPanel.DefaultHeight =
                mainPanel.Margin.Vertical +
                headerArea.DefaultHeight + 
                mainPanel.Interval.Y + 
                gridArea.DefaultHeight;

            DefaultWidth =
                Margin.Horizontal + 
                mainPanel.Margin.Horizontal + 
                7 * GetDPISize(DayCellSize.Width);

            DefaultHeight = 
                Margin.Vertical + 
                Interval.Y + 
                mainPanel.DefaultHeight;
        }

        /// <summary>
        /// Rebuilds the grid area for the current PreviewMode: it keeps the grid's tab index,
        /// disposes and clears the old children, then adds a day-name header (Days only) and the
        /// matching grid view. Callers must assign the mode first. It does nothing until gridArea
        /// exists.
        /// </summary>
        private void InitView()
        {
            float dpiFactor = Owner != null ? Owner.DPIFactor : 1;
            if (gridArea == null) return;

            if (gridView != null)
                gridTabIndex = gridView.TabIndex;

            foreach (GraphicControl control in gridArea.Controls)
                control.Dispose();
            gridArea.Controls.Clear();
            // Cleared so that CalcAreaSize and later code see no day-name row in the Months and
            // Years modes.
            dayNamesArea = null;

            switch (PreviewMode)
            {
                case CalendarPreviewMode.Days:
                    dayNamesArea = gridArea.Add<GraphicControl>();
                    dayNamesArea.DefaultHeight = GetDPISize(DayCellSize.Height);
                    dayNamesArea.Visible = true;

                    if (dayNames != null && dayNames.Length != 0)
                    {
                        // Always seven header cells; any missing name becomes an empty string, so
                        // the columns stay aligned with the grid.
                        for (var i = 0; i < 7; ++i)
                        {
                            var item = dayNamesArea.Add<GraphicText>();
                            item.Text = i < dayNames.Length ? dayNames[i] : String.Empty;
                            item.ForeColor = Color.FromArgb(109, 109, 109);
                            item.TextFormat.Alignment = StringAlignment.Center;
                            item.Font = new Font(
                                "Segoe UI",
                                Utils.GetFontSize(8.25f, dpiFactor),
                                FontStyle.Regular,
                                GraphicsUnit.Point,
                                (byte)204
                            );
                            item.Stretching = true;
                        }
                    }

                    gridView = new CalendarGridViewDays(Owner);
                    gridArea.Add(gridView);
                    break;

                case CalendarPreviewMode.Months:
                    gridView = new CalendarGridViewMonths(Owner);
                    gridArea.Add(gridView);
                    break;

                case CalendarPreviewMode.Years:
                    gridView = new CalendarGridViewYears(Owner);
                    gridArea.Add(gridView);
                    break;
            }

            // tab `n order
            if (gridView != null)
            {
                gridView.TabStop = true;
                // A fresh view has index 0 and takes 105; later rebuilds reuse the saved index.
                if (gridTabIndex == 0) gridTabIndex = 105;
                gridView.TabIndex = gridTabIndex;
            }

            // Years is the top level and clicking its period does nothing, so the label stops
            // reacting to state there.
            txtPeriod.EnableState = PreviewMode != CalendarPreviewMode.Years;
            // Resets the label state so a highlight from before the rebuild does not persist.
            txtPeriod.State = ControlState.isUp; // force alloww up state

            if (Owner != null) Owner.ResetTabOrder();
        }

        /// <summary>
        /// Both animations share the same handlers, which read the animation from the event
        /// arguments.
        /// </summary>
        private void InitAnimations()
        {
            scrollUpAnimation = new CustomAnimation<double>(Owner);
            scrollUpAnimation.EaseFunc = EaseFunction.EaseInOutQuad;
            scrollUpAnimation.OnUpdate += OnScrollAnimationUpdate;
            scrollUpAnimation.OnEnd += OnScrollAnimationEnd;

            scrollDownAnimation = new CustomAnimation<double>(Owner);
            scrollDownAnimation.EaseFunc = EaseFunction.EaseInOutQuad;
            scrollDownAnimation.OnUpdate += OnScrollAnimationUpdate;
            scrollDownAnimation.OnEnd += OnScrollAnimationEnd;
        }

        /// <summary>
        /// Hides the arrow and Today buttons when a successor exists, so only the view without a
        /// Next keeps navigation.
        /// </summary>
        internal void UpdateButtons()
        {
            Owner.BeginUpdate();
            if (navigateArea != null) navigateArea.Visible = Next == null;
            UpdateBounds();
            CanvasChanged();
            Owner.EndUpdate();
        }

        /// <summary>
        /// Asks the grid which period the start date represents, stores it in ActiveDate and
        /// formats the header: Days uses the culture's year-month pattern, Months the four-digit
        /// year, and Years a decade range. For example, active year 1987 gives 1980 and "1980 -
        /// 1989"; with a 1904 begin date, active 1901 gives 1900, which is clamped to "1904 -
        /// 1909".
        /// </summary>
        private void SetActiveDate()
        {
            if (gridView == null) return;

            Utils.RunCurrentCultureAction(culture =>
            {
                var activeDateValue = gridView.GetActiveDate(startDate);

                ActiveDate.Update(activeDateValue);
                switch (PreviewMode)
                {
                    case CalendarPreviewMode.Days:
                        txtPeriod.Text = ActiveDate.Date.ToString(culture.DateTimeFormat.YearMonthPattern);
                        break;
                    case CalendarPreviewMode.Months:
                        txtPeriod.Text = ActiveDate.Date.ToString("yyyy");
                        break;
                    default:
                        var startValue = ActiveDate.Date.Year/10*10;
                        var dispStartValue = startValue < BeginDate.Year ? BeginDate.Year : startValue;
                        txtPeriod.Text = String.Format("{0} - {1}", dispStartValue, startValue + 10 - 1);
                        break;
                }

                CanvasChanged();
            });
        }

        /// <summary>
        /// Updates the selection and focus and repaints. When raiseEvent is true, the shared
        /// DateSelected event is posted to run after the update batch. Receivers ignore their own
        /// event and call back with raiseEvent false, which stops the echo.
        /// </summary>
        internal void SelectDate(DateTime date, bool raiseEvent = true)
        {
            Owner.BeginUpdate();
            selectedDate = date;
            focusedDate.Update(date);
            Refresh(true);
            CanvasChanged();
            Owner.EndUpdate();
            if (raiseEvent)
                Owner.PostCallback(
                    param => CalendarSyncEvents.Instance.DoDateSelected(this, SelectedDate), null, 0);
        }

        /// <summary>
        /// Walks back through the Prev chain to the first view, stepping the date back one period
        /// of the new mode for each predecessor, then applies the mode there. For example, clicking
        /// a March month cell on the third of three day views gives the first view January.
        /// </summary>
        private void SetPreviewMode(
            Object sender, 
            CalendarPreviewMode pvMode,
            DateTime pvCurrDate
        )
        {
            CalendarView lastView = this;
            GetPrevAction(
                delegate(CalendarView v)
                {
                    lastView = v;
                    pvCurrDate = GetNextPeriod(pvMode, pvCurrDate, false).Date;
                }
            );
            if (lastView != null)
            {
                // The field is written directly; when the mode actually changes, the PreviewMode
                // setter's ResetStartDate uses this date under the new mode and pushes the change
                // to Next.
                lastView.currentDate = pvCurrDate;
                lastView.PreviewMode = pvMode;
            }
            Owner.ResetTabOrder();
        }

        /// <summary>
        ///   activate grid
        /// </summary>
        public void ActivateGrid()
        {
            // Deferred by 10 so that focus is applied after the current input processing. The host
            // control gets keyboard focus first, then the grid becomes the active control.
            Owner.PostCallback(param =>
            {
                Owner.BeginUpdate();
                var hostControl = Owner.GetControl();
                if (hostControl != null) hostControl.Focus();
                Owner.ActiveControl = gridView;
                CanvasChanged();
                Owner.EndUpdate();
            }, null, 10);
        }

        /// <summary>
        /// Navigates without selecting or raising DateRestored, then gives the grid focus.
        /// </summary>
        internal void GotoDate(DateTime date, bool animate = true)
        {
            RestoreDate(date, false, false, animate);
            ActivateGrid();
        }

        /// <summary>
        /// Returns false when there is no grid; otherwise the grid moves its focus to focusedDate.
        /// </summary>
        internal bool SetFocus(DatePack date)
        {
            return gridView != null && gridView.SetFocus(focusedDate);
        }

        internal bool SetFocus()
        {
            return SetFocus(focusedDate);
        }

        /// <summary>
        /// Forces the Days mode and shows the month of the date. When select is true, it also
        /// selects the date, mirrors that on Next and posts UpdateControls. It then sets focus and
        /// makes Next show the following month. The cross animation plays only when the date lies
        /// outside the currently shown period.
        /// </summary>
        internal void RestoreDate(DateTime date, bool select, bool raiseEvent = true, bool animate = true)
        {
            Owner.BeginUpdate();
            if (useAnimation & animate)
            {
                // Measured before the mode is reset, so the distance uses the mode the user was
                // looking at.
                animate = DiffActiveRange(new DatePack(date)) != 0;
                if (animate) CrossAnimation(true);
            }

            // Assigned to the field to bypass the PreviewMode setter, which would call
            // Next.SetNextPeriod with its own animation direction; this method updates Next itself
            // below.
            previewMode = CalendarPreviewMode.Days;
            InitView();
            currentDate = date;
            ResetStartDate();

            if (select)
            {
                selectedDate = date;
                // raiseEvent false, because the sync event for this selection comes from this
                // view's caller, not from Next.
                if (Next != null) Next.SelectDate(date, false);
                Owner.PostCallback(param => CalendarSyncEvents.Instance.DoUpdateControls(this, date), date, 0);
            }
            focusedDate.Update(date);
            Refresh(true);
            UpdateBounds();

            //--------------------
            if (Next != null)
            {
                Next.FocusedDate.Update(date);
                Next.SetNextPeriod(animate);
            }
            //--------------------
            CanvasChanged();
            Owner.EndUpdate();

            if (raiseEvent)
                Owner.PostCallback(param => CalendarSyncEvents.Instance.DoDateRestored(this, date), date,
                    0);
        }

        /// <summary>
        /// Recurses through Prev to reach the head of the chain.
        /// </summary>
        internal CalendarView GetFirst()
        {
            return Prev == null ? this : Prev.GetFirst();
        }

        /// <summary>
        /// Recurses through Next to reach the tail of the chain.
        /// </summary>
        internal CalendarView GetLast()
        {
            return Next == null ? this : Next.GetLast();
        }

        /// <summary>
        /// Months and Years share MonthCellSize, so only Days uses the shorter row.
        /// </summary>
        internal int GetRowHeight(CalendarPreviewMode previewMode)
        {
            return 
                (previewMode == CalendarPreviewMode.Days)
                ? GetDPISize(DayCellSize.Height)
                : GetDPISize(MonthCellSize.Height);
        }

        /// <summary>
        /// Applies the action to each predecessor in turn, nearest first, by recursion.
        /// </summary>
        internal void GetPrevAction(Action<CalendarView> action)
        {
            if (Prev != null)
            {
                action(Prev);
                Prev.GetPrevAction(action);
            }
        }

        /// <summary>
        /// Called on a follower: copies mode and selection from Prev, rebuilds its grid and shows
        /// the period after Prev's active period. If that step was flagged as an overflow, Prev is
        /// asked to scroll back one page. Does nothing without a Prev.
        /// </summary>
        internal void SetNextPeriod(bool animate, bool animateIn = true)
        {
            if (Prev != null)
            {
                Owner.BeginUpdate();
                if (useAnimation & animate) CrossAnimation(animateIn);
                previewMode = Prev.PreviewMode;
                selectedDate = Prev.SelectedDate;
                InitView();
                // Local variable that shadows the startDate field; only the period source changes
                // here.
                DateTime startDate = Prev.ActiveDate.Date;
                
                var x = GetNextPeriod(startDate, true);
                currentDate = x.Date;
                ResetStartDate();
                UpdateBounds();
                // -------------
                if (x.IsOverflow) DoActionOverflow();
                // -------------
                Owner.EndUpdate();
            }
        }

        internal DatePack GetNextPeriod(DateTime date, bool forward = true)
        {
            return GetNextPeriod(PreviewMode, date, forward);
        }

        /// <summary>
        /// Steps one period of the given mode: ±1 month for Days, ±1 year for Months, ±10 years for
        /// Years, through DatePack.SafeAction. If the result fails IsActual (judged by this view's
        /// own mode), BeginDate is returned. For example, in Days, stepping back from January 1900
        /// gives December 1899, which is not actual, so BeginDate comes back.
        /// </summary>
        internal DatePack GetNextPeriod(CalendarPreviewMode pvMode, DateTime date, bool forward = true)
        {
            var sign = forward ? 1 : -1;
            var value = DatePack.Min;
            switch (pvMode)
            {
                case CalendarPreviewMode.Days:
                    value = DatePack.SafeAction(date, dd => dd.AddMonths(sign));
                    break;
                case CalendarPreviewMode.Months:
                    value = DatePack.SafeAction(date, dd => dd.AddYears(sign));
                    break;
                case CalendarPreviewMode.Years:
                    value = DatePack.SafeAction(date, dd => dd.AddYears(10*sign));
                    break;
            }
            return IsActual(value.Date) ? value : BeginDate;
        }

        /// <summary>
        /// Clears the field first so the StartDate setter sees a change even when the computed date
        /// is the same, which forces the grid refill and the header update.
        /// </summary>
        private void ResetStartDate()
        {
            startDate = DateTime.MinValue;
            StartDate = GetFirstCellDate(currentDate);
        }

        /// <summary>
        /// Finds the top-left cell for each mode. Days backs up from the 1st to the culture's first
        /// weekday. Months starts at January of the same year. Years starts at the decade aligned
        /// down to a row of four years whose first year y satisfies (y - 1) % 4 == 0, then moves
        /// forward by rows until the row reaches BeginDate.
        /// </summary>
        private DateTime GetFirstCellDate(DateTime date)
        {
            switch (PreviewMode)
            {
                case CalendarPreviewMode.Days:
                    var startDate = new DateTime(date.Year, date.Month, 1);
                    // Example: first day Monday (1) and a month starting Wednesday (3) give an
                    // offset of 2, so the grid starts two days before the 1st. A month starting
                    // Sunday (0) gives -1, which becomes 6 below.
                    var daysOffset = (DayOfWeek) ((int) startDate.DayOfWeek - (int) ci.DateTimeFormat.FirstDayOfWeek);
                    if ((int) daysOffset < 0)
                        daysOffset = (DayOfWeek) (7 + (int) daysOffset);
                    startDate = startDate.AddDays(-(int) daysOffset);
                    return startDate;
                case CalendarPreviewMode.Months:
                    // Keeps the day of the month; every day number is valid in January.
                    return new DateTime(date.Year, 1, date.Day);
                case CalendarPreviewMode.Years:
                    var startYear = date.Year/10*10;
                    // Example: 1987 gives 1980, and 1980 - (1979 % 4) = 1980 - 3 = 1977, so the
                    // rows begin at 1977.
                    startYear = startYear - (startYear - 1)%4;
                    // DEV-5216 
                    while (startYear + 3 < BeginDate.Year)
                        startYear += 4;
                    // Clamps the day so a 29 February source date stays valid in a non-leap start
                    // year.
                    return new DateTime(startYear, date.Month, Math.Min(date.Day, DateTime.DaysInMonth(startYear, date.Month)));
                default:
                    return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Rotates the culture's Sunday-first names so they start at FirstDayOfWeek. For example,
        /// with Monday first, result[0] is names[1] and result[6] is names[0].
        /// </summary>
        private string[] GetDayNamesShortest()
        {
            var dayNames = ci.DateTimeFormat.ShortestDayNames;
            var startIndex = (int) ci.DateTimeFormat.FirstDayOfWeek;
            var result = new string[7];
            for (var i = 0; i < 7; i++)
            {
                result[i] = dayNames[(startIndex++)%7];
            }
            dayNames = null;
            return result;
        }

        private string[] GetMonthNamesShort()
        {
            // In .NET this array has 13 entries, the last being empty for 12-month calendars.
            return ci.DateTimeFormat.AbbreviatedMonthNames;
        }

        /// <summary>
        /// Two-stage fade of the grid area. The first stage goes from 1 to 0.8 when forward or to
        /// 1.2 when backward; the second starts at the mirrored value (1.2 or 0.8) and returns to
        /// 1, then repaints. The first animation's Tag carries the direction, null meaning forward,
        /// and each stage checks that the view still exists.
        /// </summary>
        private void CrossAnimation(bool forward)
        {
            if (gridArea == null) return;
            var revDir = forward ? null : new object();

            var anim1 = revDir == null
                ? new FadeAnimation(gridArea, 1, 0.8f, 0.7f, 0)
                : new FadeAnimation(gridArea, 1, 1.2f, 0.7f, 0);
            anim1.Tag = revDir;
            anim1.AnimationEnd += a =>
            {
                if (gridArea == null) return;
                var anim2 = a.Tag == null
                    ? new FadeAnimation(gridArea, 1.2f, 1, 0.1f, 0.6f)
                    : new FadeAnimation(gridArea, 0.8f, 1, 0.1f, 0.6f);
                anim2.AnimationEnd += a1 =>
                {
                    if (Owner == null) return;
                    Owner.BeginUpdate();
                    CanvasChanged();
                    Owner.EndUpdate();
                };
                anim2.Start(170);
            };
            anim1.Start(170);
        }

        /// <summary>
        /// Returns whether the wheel input was used. With Ctrl held, it scrolls a single row in
        /// either direction; otherwise a positive direction pages to the earlier period and a
        /// negative one to the later period, each only if CanScroll allows it.
        /// </summary>
        internal bool Scroll(int direction)
        {
            var result = false;
            if (Utils.IsKeyPressed(Keys.ControlKey))
            {
                var duration = PreviewMode == CalendarPreviewMode.Days ? 200 : 300;
                const int shift = 1; 

                ScrollAnimation(direction, shift, duration); // do_animation scroll 1 line only
                result = true;
            }
            else if (direction > 0)
            {
                if (CanScroll(false))
                {
                    ScrollPageUp();
                    result = true;
                }
            }
            else if (CanScroll(true))
            {
                ScrollPageDown();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Only the sign of direction matters: positive scrolls up, toward earlier rows. The
        /// request is ignored while the opposite-direction animation runs. The start date moves at
        /// once by rowsCount rows without refilling cells. A running same-direction animation is
        /// extended by the extra rows; otherwise a new one runs from 0 to RowHeight × rows × sign,
        /// for example 30 × 2 × 1 = 60 pixels.
        /// </summary>
        private void ScrollAnimation(int direction, int rowsCount, int duration, bool raiseEvent = true)
        {
            if (direction == 0) return;
            var sign = direction/Math.Abs(direction);
            var scrollAnimation = sign < 0 ? scrollDownAnimation : scrollUpAnimation;
            var invDirAnimation = sign < 0 ? scrollUpAnimation : scrollDownAnimation;
            if (invDirAnimation.IsActive) scrollAnimation = null;

            if (scrollAnimation != null)
            {
                Owner.BeginUpdate();

                // Scrolling up (sign 1) moves the start date to earlier rows, hence the negated
                // row count.
                startDate = gridView.GetDateNextRow(startDate, -rowsCount*sign);
                SetActiveDate();

                if (scrollAnimation.IsActive)
                {
                    var currTicks = Environment.TickCount;
                    var animTicks = scrollAnimation.TickTime;
                    // Elapsed ticks since the animation's stored tick. A current count below the
                    // stored one is treated as a wrap-around of Environment.TickCount.
                    var diffTicks = currTicks < animTicks ? Int32.MaxValue - animTicks + currTicks : currTicks - animTicks;
                    scrollAnimation.UpdateParam(diffTicks, endValue => endValue + gridView.RowHeight*rowsCount*sign);
                    scrollAnimation.TickTime = currTicks;
                }
                else
                {
                    // Switches rendering mode and refreshes before capturing startRow, so the
                    // animation begins from the grid as it is drawn now.
                    RenderingState = CalendarRenderingState.Animation;
                    Refresh(true);
                    startRow = gridView.FirstRow;
                    scrollAnimation.Start(Owner, duration, 0, (gridView.RowHeight)*rowsCount*sign);
                }
                Owner.EndUpdate();
            }
        }

        /// <summary>
        /// Turns the eased pixel value into a sub-row offset plus a whole-row shift. Rounding is
        /// pushed one pixel away from zero. For example, with a row height of 30, an eased 64.3
        /// becomes 65, giving TopOffset 5 and ShiftRows(startRow, -2).
        /// </summary>
        private void OnScrollAnimationUpdate(CustomAnimationEventArgs<double> e)
        {
            var anim = e.Animation;
            if (anim != null)
            {
                Owner.BeginUpdate();

                var animatedVal = anim.EaseFunc(anim.CurrentTime, anim.StartValue, anim.EndValue - anim.StartValue, anim.Duration);
                var currValue = (int)Math.Round(animatedVal + (animatedVal > 0 ? 1 : -1));

                gridView.TopOffset = currValue%gridView.RowHeight;
                gridView.ShiftRows(startRow, -currValue/gridView.RowHeight);

                Owner.EndUpdate();
            }
        }

        /// <summary>
        /// Snaps the grid to whole rows at the final value; for example, an end of 60 and a row
        /// height of 30 shift -2 rows with no offset. After 100, unless the animation was restarted
        /// meanwhile, it recomputes ActiveDate, returns to Available and re-highlights the control
        /// under the mouse.
        /// </summary>
        private void OnScrollAnimationEnd(CustomAnimationEventArgs<double> e)
        {
            var anim = e.Animation;
            if (anim != null && Owner != null)
            {
                Owner.BeginUpdate();

                gridView.TopOffset = 0;
                gridView.ShiftRows(startRow, -(int)Math.Round((anim.EndValue - anim.StartValue)/gridView.RowHeight));

                Owner.EndUpdate();
            }


            Owner.PostCallback(param =>
                {
                    var animation = param as CustomAnimation<double>;
                    // Checks IsActive so a scroll extended or restarted within the delay does not
                    // settle early.
                    if ((Owner != null) && (animation != null) && !animation.IsActive)
                    {
                        Owner.BeginUpdate();
                        SetActiveDate();
                        RenderingState = CalendarRenderingState.Available;
                        Refresh(true);

                        // The mouse position is converted to client coordinates so the hot control
                        // under the cursor can get focus state after the redraw.
                        var targetControl = FindHotArea(
                            Owner.GetControl().PointToClient(Control.MousePosition),
                            null
                            );
                        if (targetControl != null)
                        {
                            Owner.FocusedControl = targetControl;
                            targetControl.State = ControlState.isFocused;
                        }

                        Owner.EndUpdate();
                    }
                },
                e.Animation,
                100
            );
        }

        /// <summary>
        /// Counts how many rows to move so the first row lands on the first cell of the previous
        /// period, animates that many rows upward, then repeats the page on chained views. Without
        /// animation it jumps the start date directly.
        /// </summary>
        internal void ScrollPageUp(SyncDirection scDirection = SyncDirection.Both)
        {
            if (useAnimation)
            {
                var rowCount = 0;
                switch (PreviewMode)
                {
                    case CalendarPreviewMode.Days:
                        //----
                        var activeDate = ActiveDate.Date;

                        var prevMonth = activeDate.AddMonths(-1);
                        if(IsActual(prevMonth))
                        {
                            var firstCellDate = GetFirstCellDate(new DateTime(prevMonth.Year, prevMonth.Month, 1));
                            // Whole weeks between the current start and the previous month's first
                            // cell; for example, 35 days gives 5 rows.
                            rowCount = Math.Abs((int) Math.Round((StartDate - firstCellDate).TotalDays)/7);
                        }
                        break;

                    case CalendarPreviewMode.Months:
                        //----
                        var tmpStartDate = StartDate;
                        activeDate = ActiveDate.Date;
                        var cYear = activeDate.AddYears(-1).Year;
                        // Steps back 4 months per row until the start is January of the previous
                        // year, capped at 5 rows and stopping before BeginDate. For example, a
                        // start in January of year Y steps to September, May and then January of
                        // Y-1, giving 3 rows.
                        while (((tmpStartDate.Year != cYear || tmpStartDate.Month != 1) && rowCount < 5))
                        {
                            tmpStartDate = tmpStartDate.AddMonths(-4);
                            if (!IsActual(tmpStartDate))
                            {
                               break;
                            }
                            rowCount++;
                        }
                        break;

                    case CalendarPreviewMode.Years:
                        //----
                        tmpStartDate = StartDate;
                        activeDate = ActiveDate.Date;
                        var prevStartYear = activeDate.AddYears(-10).Year / 10 * 10;
                        // Steps back 4 years per row while the start's decade is not earlier than
                        // the previous decade, capped at 5 rows.
                        while ((tmpStartDate.Year / 10 * 10 >= prevStartYear && rowCount < 5))
                        {
                            tmpStartDate = tmpStartDate.AddYears(-4);
                            // DEV-5216
                            if ((tmpStartDate.Year - 1)/4 < (BeginDate.Year - 1)/4)
                            {
                                break;
                            }
                            rowCount++;
                        }
                        break;
                }
                if (rowCount != 0)
                {
                    var duration = scrollPageDuration;
                    // Any positive value means upward; 120 matches one wheel notch.
                    ScrollAnimation(120, rowCount, duration, false);
                    // Both sends Prev the Prev direction and Next the Next direction; each of
                    // those continues only outward, so each view in the chain pages once.
                    LinkedAction(scDirection, (view, sc) => view.ScrollPageUp(sc));
                }
            }
            else
            {
                Owner.BeginUpdate();
                StartDate = GetFirstCellDate(GetNextPeriod(ActiveDate.Date, false).Date);
                Refresh(true);
                UpdateBounds();
                LinkedAction(scDirection, (view, sc) => view.ScrollPageUp(sc));
                CanvasChanged();
                Owner.EndUpdate();
            }
        }

        /// <summary>
        /// Mirror of ScrollPageUp toward later periods. The steps use DatePack.SafeAction, and no
        /// IsActual check is made.
        /// </summary>
        internal void ScrollPageDown(SyncDirection scDirection = SyncDirection.Both)
        {
            if (useAnimation)
            {
                var rowCount = 0;
                switch (PreviewMode)
                {
                    case CalendarPreviewMode.Days:
                        //----
                        var nextMonth = DatePack.SafeAction(ActiveDate.Date, dd => dd.AddMonths(1)).Date;
                        var firstCellDate = GetFirstCellDate(new DateTime(nextMonth.Year, nextMonth.Month, 1));
                        rowCount = Math.Abs((int) Math.Round((StartDate - firstCellDate).TotalDays)/7);
                        break;

                    case CalendarPreviewMode.Months:
                        var tmpStartDate = StartDate;
                        var nextYear = DatePack.SafeAction(ActiveDate.Date, dd => dd.AddYears(1)).Year;
                        while (((tmpStartDate.Month != 1 || tmpStartDate.Year != nextYear) && rowCount < 5))
                        {
                            tmpStartDate = DatePack.SafeAction(tmpStartDate, dd => dd.AddMonths(4)).Date;
                            rowCount++;
                        }
                        break;

                    case CalendarPreviewMode.Years:
                        tmpStartDate = StartDate;
                        var nextStartYear = DatePack.SafeAction(ActiveDate.Date, dd => dd.AddYears(10)).Year / 10 * 10;
                        // Steps forward 4 years per row until the decade of the row's last year
                        // (start + 3) is the next decade. For example, a start of 1977 with active
                        // 1980s reaches 1989 after 3 rows, since 1992 falls in the 1990s.
                        while (((tmpStartDate.Year + 3) / 10 * 10 != nextStartYear && rowCount < 5))
                        {
                            tmpStartDate = DatePack.SafeAction(tmpStartDate, dd => dd.AddYears(4)).Date;
                            rowCount++;
                        }
                        break;
                }
                if (rowCount != 0)
                {
                    var duration = scrollPageDuration;
                    // Any negative value means downward.
                    ScrollAnimation(-120, rowCount, duration, false);
                    LinkedAction(scDirection, (view, sc) => view.ScrollPageDown(sc));
                }
            }
            else
            {
                Owner.BeginUpdate();
                StartDate = GetFirstCellDate(GetNextPeriod(ActiveDate.Date).Date);
                Refresh(true);
                UpdateBounds();
                LinkedAction(scDirection, (view, sc) => view.ScrollPageDown(sc));
                CanvasChanged();
                Owner.EndUpdate();
            }
        }

        /// <summary>
        /// Repeats the action on neighbours, passing a direction that keeps each call moving away
        /// from the originating view.
        /// </summary>
        private void LinkedAction(SyncDirection scDirection, Action<CalendarView, SyncDirection> action)
        {
            switch (scDirection)
            {
                case SyncDirection.Both:
                    if (Prev != null) action(Prev, SyncDirection.Prev);
                    if (Next != null) action(Next, SyncDirection.Next);
                    break;
                case SyncDirection.Prev:
                    if (Prev != null) action(Prev, SyncDirection.Prev);
                    break;
                case SyncDirection.Next:
                    if (Next != null) action(Next, SyncDirection.Next);
                    break;
                default:
                    return;
            }
        }

        private void OnTodayClick(object sender, HandledMouseEventArgs e)
        {
            // Restores today from the head of the chain, without selecting or raising an event;
            // the head then pushes following months to its Next view.
            GetFirst()?.RestoreDate(DateTime.Today, false, false, true);
            // Deferred so focus moves after the restore: to Prev's grid when there is a Prev,
            // otherwise to this view's grid.
            Owner.PostCallback(param =>
            {
                if (Prev != null)
                    Prev.ActivateGrid();
                else 
                    ActivateGrid();
            }, null, 5);
        }

        private void OnDateSelected(object sender, DateTime date)
        {
            // Ignores its own event; raiseEvent false stops the selection from echoing between
            // views.
            if (sender != this) SelectDate(date, false);
        }

        /// <summary>
        /// Clicking the header moves up one level: Days to Months (first of the shown month) and
        /// Months to Years (January 1 of the shown year). Years ignores the click.
        /// </summary>
        internal void OnDatePeriodClick(object sender, HandledMouseEventArgs e)
        {
            var act = false;
            switch (PreviewMode)
            {
                case CalendarPreviewMode.Days:
                    currentDate = new DateTime(ActiveDate.Date.Year, ActiveDate.Date.Month, 1);
                    SetPreviewMode(this, CalendarPreviewMode.Months, currentDate);
                    act = true;
                    break;
                case CalendarPreviewMode.Months:
                    currentDate = new DateTime(ActiveDate.Date.Year, 1, 1);
                    SetPreviewMode(this, CalendarPreviewMode.Years, currentDate);
                    act = true;
                    break;
                default:
                    // do nothing
                    break;
            }
            if (act) ActivateGrid();
        }

        /// <summary>
        /// Cell clicks go down a level or pick a day. A day cell selects and raises DateSelected; a
        /// month cell opens that month in Days; a year cell opens that year in Months. Out-of-range
        /// cells are ignored, and closeQuery posts a close request.
        /// </summary>
        internal void OnDateCellClick(CalendarViewCell item, bool closeQuery = false)
        {
            if (item.Date.IsOutOfRange()) return;

            var act = false;
            switch (item.ItemType)
            {
                case CalendarPreviewMode.Days:
                    SelectDate(item.Date.Date);
                    DateSelected = true;
                    act = true;
                    break;
                case CalendarPreviewMode.Months:
                    currentDate = new DateTime(item.Date.Year, item.Date.Month, 1);
                    SetPreviewMode(this, CalendarPreviewMode.Days, currentDate);
                    act = true;
                    break;
                case CalendarPreviewMode.Years:
                    currentDate = new DateTime(item.Date.Year, 1, 1);
                    SetPreviewMode(this, CalendarPreviewMode.Months, currentDate);
                    act = true;
                    break;
                default:
                    // do nothing
                    break;

            }
            if (closeQuery) OnCloseQuery();
            if (act) ActivateGrid();
        }

        private void OnExpanded(object sender, bool expanded)
        {
            if (expanded) DateSelected = false;
        }

        /// <summary>
        /// Switches level from the focused date: upward goes Days to Months to Years, and downward
        /// the reverse. Requests at the top or bottom level are ignored, and so is any request
        /// while an owner animation runs.
        /// </summary>
        internal void DoPreviewSwitch(bool upward)
        {
            if (Owner.IsAnimationActive) return;
            var act = false;
            switch (PreviewMode)
            {
                case CalendarPreviewMode.Days:
                    if (upward)
                    {
                        SetPreviewMode(this, CalendarPreviewMode.Months, FocusedDate.Date);
                        act = true;
                    }
                    break;
                case CalendarPreviewMode.Months:
                    if (upward)
                        SetPreviewMode(this, CalendarPreviewMode.Years, FocusedDate.Date);
                    else
                        SetPreviewMode(this, CalendarPreviewMode.Days, FocusedDate.Date);
                    act = true;
                    break;
                case CalendarPreviewMode.Years:
                    if (!upward)
                    {
                        SetPreviewMode(this, CalendarPreviewMode.Months, FocusedDate.Date);
                        act = true;
                    }
                    break;
            }
            if (act) ActivateGrid();
        }

        /// <summary>
        /// Posted so it runs after the current update; Prev is checked again inside the callback
        /// because the chain can change in the meantime. Only Prev and the views before it page
        /// back.
        /// </summary>
        private void DoActionOverflow()
        {
            if (Prev != null)
                Owner.PostCallback(
                    param => { if (Prev != null) Prev.ScrollPageUp(SyncDirection.Prev); }, null, 5);
        }

        internal void OnCloseQuery()
        {
            Owner.PostCallback(param => CalendarSyncEvents.Instance.DoCloseQuery(this), null, 20);
        }

        /// <summary>
        /// Signed distance from the shown period in the mode's unit. Days counts months: active
        /// March and a May date give 2. Months counts years. Years returns 0 inside the decade and
        /// otherwise the distance to the nearest edge: for the 1980s, 1975 gives -5 and 1993 gives
        /// 4.
        /// </summary>
        internal int DiffActiveRange(DatePack date)
        {
            var result = 0;
            switch (PreviewMode)
            {
                case CalendarPreviewMode.Days:
                    return date.Month + date.Year*12 - (ActiveDate.Month + ActiveDate.Year*12);
                case CalendarPreviewMode.Months:
                    return date.Year - ActiveDate.Year;
                case CalendarPreviewMode.Years:
                    result = 0;
                    var activeYear = ActiveDate.Year/10*10;
                    if (date.Year < activeYear || date.Year > activeYear + 9)
                    {
                        if (date.Year < activeYear)
                            result = date.Year - activeYear;
                        if (date.Year > activeYear + 9)
                            result = date.Year - (activeYear + 9);
                    }
                    return result;
            }
            return 0;
        }

        internal bool CheckIsSelectedView()
        {
            // True when the selected date lies in the period this view currently shows.
            return DiffActiveRange(new DatePack(SelectedDate)) == 0;
        }

        internal void ShowSelectedRange(Func<CalendarView, bool> predicate)
        {
            // Only jumps back to the selection when it is off screen and the caller's predicate
            // accepts this view.
            if (!CheckIsSelectedView() && predicate(this))
            {
                RestoreDate(SelectedDate, false, false);
                ActivateGrid();
            }
        }

        /// <summary>
        /// Days requires a year not before BeginDate's and a month not before BeginDate's month;
        /// Months and Years compare years only. Any other mode compares full dates.
        /// </summary>
        internal bool IsActual(DateTime date)
        {
            switch (PreviewMode)
            {
                case CalendarPreviewMode.Days:
                    return date.Year >= BeginDate.Year &&
                           !(date.Month < BeginDate.Month);
                case CalendarPreviewMode.Months:
                    return date.Year >= BeginDate.Year;
                case CalendarPreviewMode.Years:
                    return date.Year >= BeginDate.Year;
            }
            return date >= BeginDate.Date;
        }

        /// <summary>
        /// Forward checks are delegated to the last view in the chain and backward checks to the
        /// first, so the chain as a whole stops at DatePack.Max and BeginDate. Bounds use each
        /// mode's unit. For example, Days with a January 1900 begin date compares month stamps:
        /// February 1900 is 22802 &gt; 22801, so scrolling back is allowed.
        /// </summary>
        internal bool CanScroll(bool forward)
        {
            if (forward)
            {
                if (Next != null) return Next.CanScroll(forward);
                var maxStamp = DatePack.Max;
                switch (PreviewMode)
                {
                    case CalendarPreviewMode.Days:
                        return (ActiveDate.Year*12 + ActiveDate.Month) < (maxStamp.Year*12 + maxStamp.Month);
                    case CalendarPreviewMode.Months:
                        return ActiveDate.Year < maxStamp.Year;
                    case CalendarPreviewMode.Years:
                        return (ActiveDate.Year/10) < (maxStamp.Year/10);
                }
                return true;
            }
            if (Prev != null) return Prev.CanScroll(forward);
            switch (PreviewMode)
            {
                case CalendarPreviewMode.Days:
                    return (ActiveDate.Year*12 + ActiveDate.Month) > (BeginDate.Year*12 + BeginDate.Month);
                case CalendarPreviewMode.Months:
                    return (ActiveDate.Year) > (BeginDate.Year);
                case CalendarPreviewMode.Years:
                    return (ActiveDate.Year/10) > (BeginDate.Year/10);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the three fonts for the new factor; each setter disposes the old font after
        /// GetNewFont has read it. The layout sizes are then recomputed.
        /// </summary>
        protected override void DPIChanged(int dpi, float dpiFactor)
        {
            base.DPIChanged(dpi, dpiFactor);
            if (CellFont != null)
                CellFont = Utils.GetNewFont(CellFont, dpiFactor);
            if (TodayFont != null)
                TodayFont = Utils.GetNewFont(TodayFont, dpiFactor);
            if (DaysFont != null)
                DaysFont = Utils.GetNewFont(DaysFont, dpiFactor);
            CalcAreaSize();
        }

        protected internal override void DoMouseWheel(MouseEventArgs e, bool focused = false)
        {
            // The base class is told the control is not focused; the scroll result is not used
            // here.
            base.DoMouseWheel(e, false);
            Scroll(e.Delta);
        }

        protected internal override void DoOwnerVisibleChanged(bool visible)
        {
            base.DoOwnerVisibleChanged(visible);
            // Re-focuses the grid whenever the view is visible after the owner's visibility
            // changes.
            if (Visible) ActivateGrid();
        }
    } // CalendarView
} // ObroVik.AddIns.xlDatePicker
