/*
 * Builds the date-calculator panel as a top-to-bottom stack: a header row with a back button and
 * the last result plus the pending operation, a row of year, month, week and day fields, a result
 * line, and a keyboard. Key presses go through PreprocessKey, which either switches the active
 * field or hands the key to the DateCalculator, then refreshes the edited field and schedules an
 * overflow check. The calculator raises events back into the view: a result change redraws the
 * canvas, a reset rewrites all four fields, and a state change updates the keyboard. The
 * digitReset flag is set when the active field changes or a result completes, and it is passed to
 * the calculator with the next key.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
	internal class CalculatorView : GraphicControl
	{
		#region Private Fields

		/// <summary>
		/// Shared palette for the calculator controls; the fields are static and not readonly, so a
		/// change affects every instance.
		/// </summary>
		internal static Color ButtonColorHover = Color.FromArgb(205, 230, 247);
		internal static Color ButtonColorPressed = Color.FromArgb(183, 221, 247);
		internal static Color BorderColorHover = Color.FromArgb(159, 190, 215);
		internal static Color KeyBackColor = Color.FromArgb(246, 246, 246);
		internal static Color KeyFontColor = Color.FromArgb(33, 33, 33);
		internal static Color DateFontColor = Color.FromArgb(80, 80, 80);
		internal static Color DatePartSelectionColor = Color.FromArgb(12, 117, 200);
		internal static Color DatePartSelectedFontColor = Color.FromArgb(12, 117, 200);

		private CalculatorDateParts dateParts;
		private DateCalculator dateCalculator;
		private CalculatorKeyboard keyboard;
		private FlickAnimation flickAnimation;
		private GraphicText resultText;
		private bool digitReset;
		private DateFieldType activeDateFieldType;
		#endregion

		#region Actions
		internal Action ResultToCell;
		internal Action GotoCalendar;
		#endregion

		#region Internal Properties

		/// <summary>
		/// Assigning the current value does nothing. A real change sets digitReset, so the next
		/// digit key reaches the calculator with reset true, and it redraws inside one
		/// BeginUpdate/EndUpdate pair.
		/// </summary>
		internal DateFieldType ActiveDateFieldType 
		{
			get { return activeDateFieldType; }
			set
			{
				if (activeDateFieldType != value)
				{
					Owner.BeginUpdate();
					activeDateFieldType = value;
					digitReset = true;
					CanvasChanged();
					Owner.EndUpdate();
				}
			}
		}

		/// <summary>
		/// True only between a first C press and the next key. A second C therefore clears every
		/// field, while the first C clears only the active one.
		/// </summary>
		internal bool ResetState { get; private set; }

		internal GraphicImageButton ButtonBack { get; private set; }
		#endregion

		public CalculatorView(IGraphicControl owner, DateCalculator calculator) : base(owner)
		{
			Caption = "Calculator View";
			float dpiFactor = Owner != null ? Owner.DPIFactor : 1f;
			flickAnimation = new FlickAnimation(Owner);
			flickAnimation.EaseFunc = EaseFunction.LinearTween;

			dateCalculator = calculator;
			dateCalculator.ResultChanged += OnCalculatorResultChanged;
			dateCalculator.ResetValues += OnCalculatorResetValues;
			dateCalculator.StateChanged += OnCalculatorStateChanged;

			int baseButtonWidth = GetDPISize(Painter.DefaultButtonWidth);

			Direction = ControlDirection.TopToBottom;

			GraphicControl group1 = Add<GraphicControl>();
			group1.Direction = ControlDirection.LeftToRight;
			group1.DefaultHeight = GetDPISize(48);
			group1.Interval = new Point(GetDPISize(4), 0);
			group1.Margin = new Padding(GetDPISize(8), GetDPISize(30), GetDPISize(10), 0);

			ButtonBack = group1.Add<GraphicImageButton>();
			ButtonBack.Binding = false;
			ButtonBack.Caption = "Show Calendar";
			ButtonBack.BackColorHover = CalendarView.ButtonColorHover;
			ButtonBack.BackColorPressed = CalendarView.ButtonColorHover;
			ButtonBack.Image = DpiImages.BackArrow;
			ButtonBack.DefaultWidth = baseButtonWidth;
			ButtonBack.DefaultHeight = baseButtonWidth;
			ButtonBack.Bounds = new Rectangle(GetDPISize(6), GetDPISize(6), ButtonBack.DefaultWidth, ButtonBack.DefaultHeight);
			ButtonBack.TabStop = true;
			ButtonBack.TabIndex = 101;
			ButtonBack.ToolTip = string.Format("{0} (F4)|{1}", Localization.strings.DatePicker, Localization.messages.SwitchToDatePicker);

			GraphicText date = group1.Add<GraphicText>();
			date.Font = new Font("Segoe UI Light", Utils.GetFontSize(15.75f, dpiFactor), FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			date.ForeColor = DateFontColor;
			date.Stretching = true;
			date.TextFormat.Alignment = StringAlignment.Far;
			date.TextFormat.LineAlignment = StringAlignment.Far;
			// The header reads LastResult in compact form, then a space, then the DateFunc value
			// cast straight to a char, so the enum's numeric values serve as character codes.
			date.GetText += () => dateCalculator == null ? string.Empty :
				string.Concat(dateCalculator.LastResult.ToCompactFormat(), " ", ((char)(int)dateCalculator.DateFunc).ToString());
			date.Margin = new Padding(0, 0, 0, GetDPISize(2));

			GraphicControl group2 = Add<GraphicControl>();
			group2.Direction = ControlDirection.TopToBottom;
			group2.Margin = new Padding(GetDPISize(8), 0, GetDPISize(8), GetDPISize(14));
			group2.DefaultHeight = GetDPISize(68);

			dateParts = group2.Add<CalculatorDateParts>();
			// Seeds the four fields from the calculator's current values. Later, UpdateParts and
			// UpdatePart keep them in sync.
			dateParts.InitParts(dateCalculator.Years.ToString(), dateCalculator.Months.ToString(), dateCalculator.Weeks.ToString(), dateCalculator.Days.ToString());
			dateParts.Stretching = true;

			GraphicControl group4 = Add<GraphicControl>();
			group4.Direction = ControlDirection.LeftToRight;
			group4.Interval = new Point(GetDPISize(4), 0);
			group4.Margin = new Padding(GetDPISize(8), 0, GetDPISize(10), GetDPISize(24));
			group4.Alignment = ControlAlignment.Far;
			group4.DefaultHeight = GetDPISize(54);

			resultText = group4.Add<GraphicText>();
			resultText.Font = new Font("Segoe UI Light", Utils.GetFontSize(15.75f, dpiFactor), FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			resultText.ForeColor = DateFontColor;
			resultText.Stretching = true;
			resultText.TextFormat.Trimming = StringTrimming.None;
			resultText.TextFormat.Alignment = StringAlignment.Far;
			resultText.TextFormat.FormatFlags |= StringFormatFlags.NoWrap;
			// The result line is pulled from GetResultString on each draw rather than stored.
			resultText.GetText = GetResultString;
			resultText.Margin = new Padding(0, GetDPISize(2), 0, GetDPISize(6));

			keyboard = new CalculatorKeyboard(Owner);
			Add(keyboard);
			// Syncs the keyboard with the calculator once at build time; after that,
			// OnCalculatorStateChanged does it.
			keyboard.UpdateControls();
			keyboard.Stretching = true;
		}


		protected override void UpdateBounds()
		{
			base.UpdateBounds();
			// A layout pass can run before the constructor has created dateParts, or after Dispose
			// has cleared it, so a null check is needed.
			if (dateParts != null)
			{
				dateParts.Refresh(true);
			}
		}
		/// <summary>
		/// Nulling the references turns the null-checked paths (PreprocessKey, IsCalculated,
		/// GetResultString, HighlightOverflow's callback) into no-ops once the view is disposed.
		/// </summary>
		public override void Dispose()
		{
			if (dateCalculator != null)
			{
				dateCalculator.ResultChanged -= OnCalculatorResultChanged;
			}
			dateCalculator = null;
			resultText = null;
			ButtonBack = null;
			dateParts = null;
			keyboard = null;
			base.Dispose();
		}
		/// <summary>
		/// Returns false only when disposed. Y, M, W and D pick a field, Left and Right cycle
		/// through the fields, and C returns true early, which skips the ResetState clear at the
		/// end.
		/// </summary>
		public bool PreprocessKey(Keys key)
		{
			if (dateParts == null) return false;
			bool result = true;
			switch (key)
			{
				case Keys.Y:
					ActiveDateFieldType = DateFieldType.Year;
					break;
				case Keys.M:
					ActiveDateFieldType = DateFieldType.Month;
					break;
				case Keys.W:
					ActiveDateFieldType = DateFieldType.Week;
					break;
				case Keys.D:
					ActiveDateFieldType = DateFieldType.Day;
					break;
				case Keys.Left:
					ActiveDateFieldType = GetNextDatePartKind(true);
					break;
				case Keys.Right:
					ActiveDateFieldType = GetNextDatePartKind(false);
					break;
				case Keys.C:
					if (!ResetState)
					{
						dateCalculator.Reset(ActiveDateFieldType);
						ResetState = true;
					}
					else
					{
						dateCalculator.Reset();
					}
					HighlightOverflow();
					return true;
				default:
					// Any other key goes to the calculator, and its answer becomes the return
					// value. digitReset is cleared after every key except Return, so a pending
					// reset survives Return.
					result = dateCalculator.ProcessKey(key, ActiveDateFieldType, digitReset);
					if (key != Keys.Return)
					{
						digitReset = false;
					}
					// Only the active field is redrawn after a handled key; a reset event rewrites
					// all four fields.
					if (result)
					{
						UpdatePart(ActiveDateFieldType);
					}
					HighlightOverflow();
					break;
			}
			// Every key other than C ends the two-step reset sequence.
			ResetState = false;
			return result;
		}

		/// <summary>
		/// Forward cycles Day to Week to Month to Year and back to Day; backward runs the reverse,
		/// so Day goes to Year. Left passes true. The final return covers any value outside the
		/// four listed.
		/// </summary>
		internal DateFieldType GetNextDatePartKind(bool forward)
		{
			if (forward)
			{
				switch (ActiveDateFieldType)
				{
					case DateFieldType.Day:
						return DateFieldType.Week;
					case DateFieldType.Week:
						return DateFieldType.Month;
					case DateFieldType.Month:
						return DateFieldType.Year;
					case DateFieldType.Year:
						return DateFieldType.Day;
				}
			}
			else
			{
				switch (ActiveDateFieldType)
				{
					case DateFieldType.Day:
						return DateFieldType.Year;
					case DateFieldType.Week:
						return DateFieldType.Day;
					case DateFieldType.Month:
						return DateFieldType.Week;
					case DateFieldType.Year:
						return DateFieldType.Month;
				}
			}
			return DateFieldType.Day;
		}
		
		/// <summary>
		/// Reports true when disposed. Otherwise it needs a finished calculation whose instant
		/// result is in range.
		/// </summary>
		internal bool IsCalculated()
		{
			if (dateCalculator == null) return true;
			return dateCalculator.Calculated && !dateCalculator.InstantResult.IsOutOfRange();
		}

		internal void DoResultToCell()
		{
			ResultToCell?.Invoke();
		}

		internal void DoResultComplete()
		{
			// After completion, the next digit starts a new number instead of extending the old
			// one.
			digitReset = true;
			dateCalculator?.Complete();
		}

		internal void DoResultToCalendar()
		{
			GotoCalendar?.Invoke();
		}

		/// <summary>
		/// The check runs through Owner.PostCallback rather than inline. On overflow, the result
		/// turns red and a 500 flick starts unless one is already running. Otherwise the normal
		/// colour is restored.
		/// </summary>
		private void HighlightOverflow()
		{
			Owner.PostCallback((param) =>
			{
				if (dateCalculator != null && dateCalculator.IsOverflow())
				{
					if (flickAnimation != null)
					{
						resultText.ForeColor = Color.Red;
						if (!flickAnimation.IsActive)
						{
							flickAnimation.Start(500, resultText);
						}
					}
				}
				else if (resultText != null)
				{
					Owner.BeginUpdate();
					resultText.ForeColor = DateFontColor;
					Owner.EndUpdate();
				}
			}, null, 100);
		}

		/// <summary>
		/// Scrolling over a part only makes that part active; delta is not read here.
		/// </summary>
		internal void DatePartScroll(int delta, CalculatorDatePart part)
		{
			ActiveDateFieldType = part.FieldType;
		}

		/// <summary>
		/// Rewrites all four fields from the calculator; it runs on the ResetValues event.
		/// </summary>
		internal void UpdateParts()
		{
			if (dateParts != null)
			{
				dateParts.UpdateText(DateFieldType.Day, dateCalculator.Days.ToString());
				dateParts.UpdateText(DateFieldType.Week, dateCalculator.Weeks.ToString());
				dateParts.UpdateText(DateFieldType.Month, dateCalculator.Months.ToString());
				dateParts.UpdateText(DateFieldType.Year, dateCalculator.Years.ToString());
			}
		}
		private void UpdatePart(DateFieldType fieldType)
		{
			// GetField can return null, and then the field text is left unchanged.
			NumericField field = dateCalculator.GetField(fieldType);
			if (field != null)
			{
				dateParts.UpdateText(fieldType, field.ToString());
			}
		}

		/// <summary>
		/// Yields, for example, "= " followed by the compact date, or "= " followed by the
		/// lower-cased out-of-range message, and an empty string until a calculation exists.
		/// </summary>
		private string GetResultString()
		{
			if (dateCalculator != null && dateCalculator.Calculated)
			{
				DatePack result = dateCalculator.InstantResult;
				return "= " + (result.IsOutOfRange() ?
					Localization.messages.OutOfValidRange.ToLower() : result.ToCompactFormat());
			}
			return string.Empty;
		}

		private void OnCalculatorResultChanged(object sender, EventArgs e)
		{
			Owner.BeginUpdate();
			CanvasChanged();
			Owner.EndUpdate();
		}
		private void OnCalculatorStateChanged(object sender, EventArgs e)
		{
			if (keyboard != null)
			{
				keyboard.UpdateControls();
			}
		}
		private void OnCalculatorResetValues(object sender, EventArgs e)
		{
			UpdateParts();
		}
	}
}
