/*
 * Builds the calculator's on-screen keypad as five rows. The first row holds selectors for years,
 * months, weeks and days; the rest hold digits 0–9, backspace, clear, minus, plus and the
 * result-to-cell, show-in-calendar and calculate commands. Buttons come from small local delegates
 * that add a control to a row, apply shared styling and then set a per-kind font, image, caption
 * and hot key. Every CalculatorButton sends its HotKey to CalculatorView.PreprocessKey on a
 * matching key press or on a click, so keyboard and mouse share one input path; the three command
 * buttons also call the view from their Click handlers. UpdateControls enables the two result
 * buttons only when the view reports a calculated result.
 */
using System;
using System.Drawing;
using System.Globalization;

using WForms = System.Windows.Forms;

using ObroVik.AddIns.xlDatePicker.Localization;

namespace ObroVik.AddIns.xlDatePicker
{
    class CalculatorKeyboard : GraphicControl
    {
        /// <summary>
        /// A reference to the result to cell button
        /// </summary>
        private CalculatorButton btnResultToCell;

        /// <summary>
        /// A reference to the result to calendar button
        /// </summary>
        private CalculatorButton btnResultToCalendar;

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
                if (view == null)
                {
                    view = GetParent<CalculatorView>();
                }
                return view;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculatorKeyboard(IGraphicControl owner)
            : base(owner)
        {
            // Fonts are scaled by the owner's DPI factor, which falls back to 1 when there is no
            // owner.
            float dpiFactor = Owner != null ? Owner.DPIFactor : 1f;

            this.Direction = ControlDirection.TopToBottom;

            int paddingL1 = GetDPISize(1);
            int paddingL2 = GetDPISize(2);
            int paddingL3 = GetDPISize(3);

            // Each row is a left-to-right container 46 DPI-scaled pixels high; rows stack top to
            // bottom in the order they are created.
            Action<Action<GraphicControl>> createRow = delegate (Action<GraphicControl> action)
            {
                GraphicControl row = Add<GraphicControl>();
                row.Direction = ControlDirection.LeftToRight;
                row.DefaultHeight = GetDPISize(46);
                row.Interval = new Point(paddingL2, paddingL2);
                row.Margin = new WForms.Padding(paddingL3, paddingL1, paddingL3, paddingL1);

                if (action != null)
                {
                    action(row);
                }
            };

            // Applies the shared styling and skips a null button. The extra action runs last, so
            // it can override colours or fonts set here, as the digit keys do with their white
            // background.
            Action<CalculatorButton, string, int, Action<CalculatorButton>> createButton = delegate (CalculatorButton btn, string text, int tabIndex, Action<CalculatorButton> action)
            {
                if (btn != null)
                {
                    btn.BackColorHover = CalculatorView.ButtonColorHover;
                    btn.BackColorPressed = CalculatorView.ButtonColorPressed;
                    btn.PaintBackground = true;
                    btn.BackColor = CalculatorView.KeyBackColor; ;
                    btn.ForeColor = CalculatorView.KeyFontColor;
                    btn.Stretching = true;
                    btn.Text = text;
                    btn.TabStop = true;
                    btn.TabIndex = tabIndex;

                    if (action != null)
                    {
                        action(btn);
                    }
                }
            };

            // Adds a plain CalculatorButton to the given parent, then styles it.
            Action<GraphicControl, string, int, Action<CalculatorButton>> createButton1 = delegate (GraphicControl parentControl, string text, int tabIndex, Action<CalculatorButton> action)
            {
                CalculatorButton btn = parentControl.Add<CalculatorButton>();
                createButton(btn, text, tabIndex, action);
            };

            // Builds the selector for one field type: a CalculatorSelector at 8 pt, with KeyText
            // and HotKey set to the field's letter.
            Action<GraphicControl, string, int, string, WForms.Keys, DateFieldType> createButton2 = delegate (GraphicControl parentControl, string text, int tabIndex, string keyText, WForms.Keys hotKey, DateFieldType kind)
            {
                CalculatorSelector btn = new CalculatorSelector(kind);
                parentControl.Add(btn);
                createButton(btn, text, tabIndex, delegate (CalculatorButton button)
                {
                    button.Font = new Font("Segoe UI", Utils.GetFontSize(8f, dpiFactor), FontStyle.Regular, GraphicsUnit.Point, 204);
                    button.KeyText = keyText;
                    button.HotKey = hotKey;
                });
            };

            // Digit key: white background, 16 pt semibold, and a numeric-keypad key as HotKey.
            // DoKeyDown matches only that exact key, e.g. NumPad7 and not D7.
            Action<GraphicControl, string, int, WForms.Keys> createButton3 = delegate (GraphicControl parentControl, string text, int tabIndex, WForms.Keys hotKey)
            {
                createButton1(parentControl, text, tabIndex, delegate(CalculatorButton btn)
                {
                    btn.BackColor = Color.White;
                    btn.Font = new Font("Segoe UI Semibold", Utils.GetFontSize(16f, dpiFactor), FontStyle.Regular, GraphicsUnit.Point, 204);
                    btn.HotKey = hotKey;
                    btn.Margin = new WForms.Padding(0, 0, 0, GetDPISize(2)); ;
                });

            };

            createRow(row =>
            {
                // Tab indices run 102–105 here and 106–115 for the digits. The command keys take
                // 116, 117 and 122 and the edit keys 118–121, so for these the tab order differs
                // from the visual order.
                createButton2(row, "YEARS", 102, "Y", WForms.Keys.Y, DateFieldType.Year);
                createButton2(row, "MONTHS", 103, "M", WForms.Keys.M, DateFieldType.Month);
                createButton2(row, "WEEKS", 104, "W", WForms.Keys.W, DateFieldType.Week);
                createButton2(row, "DAYS", 105, "D", WForms.Keys.D, DateFieldType.Day);
            });

            createRow(row =>
            {
                createButton3(row, "7", 106, WForms.Keys.NumPad7);
                createButton3(row, "8", 107, WForms.Keys.NumPad8);
                createButton3(row, "9", 108, WForms.Keys.NumPad9);
                // Backspace and Clear are nested in one stretching child of the row, with their
                // own gap, so the two are laid out together inside it.
                GraphicControl backSpaceRow = row.Add<GraphicControl>();
                backSpaceRow.Stretching = true;
                backSpaceRow.Interval = new Point(paddingL2, 0);

                createButton1(backSpaceRow, null, 118, delegate (CalculatorButton btn)
                {
                    btn.Image = DpiImages.Backspace;
                    btn.Caption = "BackSpace";
                    btn.HotKey = WForms.Keys.Back;
                });
                createButton1(backSpaceRow, null, 119, delegate (CalculatorButton btn)
                {
                    btn.Image = DpiImages.Clear;
                    btn.Caption = "Clear";
                    btn.HotKey = WForms.Keys.C;
                });
            });

            createRow(row =>
            {
                createButton3(row, "4", 109, WForms.Keys.NumPad4);
                createButton3(row, "5", 110, WForms.Keys.NumPad5);
                createButton3(row, "6", 111, WForms.Keys.NumPad6);
                createButton1(row, null, 120, delegate (CalculatorButton btn)
                {
                    btn.Image = DpiImages.Minus;
                    btn.Caption = "Minus";
                    btn.HotKey = WForms.Keys.Subtract;
                });
            });

            createRow(row =>
            {
                createButton3(row, "1", 112, WForms.Keys.NumPad1);
                createButton3(row, "2", 113, WForms.Keys.NumPad2);
                createButton3(row, "3", 114, WForms.Keys.NumPad3);
                createButton1(row, null, 121, delegate (CalculatorButton btn)
                {
                    btn.Image = DpiImages.Plus;
                    btn.Caption = "Plus";
                    btn.HotKey = WForms.Keys.Add;
                });
            });

            createRow(row =>
            {
                createButton3(row, "0", 115, WForms.Keys.NumPad0);

                createButton1(row, null, 116, delegate (CalculatorButton btn)
                {
                    btn.Image = DpiImages.ResultToCell;
                    // Starts disabled; the reference is kept so UpdateControls can enable it once
                    // a result exists.
                    btn.Enabled = false;
                    btnResultToCell = btn;
                    btn.Caption = "Result to Cell";
                    btn.Click += delegate (object sender, WForms.HandledMouseEventArgs e)
                    {
                        View?.DoResultToCell();
                    };
                    // Keys is a flags enum: LButton (1) | MButton (4) | Back (8) = 13, the value
                    // of Keys.Enter, so together with Control this is Ctrl+Enter, as the tooltip
                    // says.
                    btn.HotKey = WForms.Keys.LButton | WForms.Keys.MButton | WForms.Keys.Back | WForms.Keys.Control;
                    btn.ToolTip = string.Format("{0} (Ctrl+Enter)|{1}", strings.PutResultToCell, messages.InsertResultToCell);
                });

                createButton1(row, null, 117, delegate (CalculatorButton btn)
                {
                    btn.Image = DpiImages.ResultToCalendar;
                    btn.Enabled = false;
                    btn.Caption = "Show in Calendar";
                    btnResultToCalendar = btn;
                    btn.Click += delegate (object sender, WForms.HandledMouseEventArgs e)
                    {
                        View?.DoResultToCalendar();
                    };

                    btn.HotKey = WForms.Keys.F6;
                    btn.ToolTip = string.Format("{0} (F6)|{1}", strings.ShowResultInCalendar, messages.DisplayDateInCalendar);
                });

                createButton1(row, null, 122, delegate (CalculatorButton btn)
                {
                    btn.Image = DpiImages.Equal;
                    btn.Caption = "Calculate";
                    // A click runs this handler and also sends PreprocessKey(Enter) through
                    // CalculatorButton.DoMouseClick.
                    btn.Click += delegate (object sender, WForms.HandledMouseEventArgs e)
                    {
                        View?.DoResultComplete();
                    };
                    btn.ToolTip = string.Format("{0} (Enter)|{1}", strings.Calculate, messages.CalculateDate);
                    btn.HotKey = WForms.Keys.Enter;
                });
            });
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            btnResultToCell = null;
            btnResultToCalendar = null;
            base.Dispose();
        }

        /// <summary>
        /// Updates button state
        /// </summary>
        internal void UpdateControls()
        {
            // Without a view the buttons keep their current state. The null checks cover calls
            // made before the constructor's delegates stored the buttons, or after Dispose.
            if (View != null)
            {
                bool enabled = View.IsCalculated();

                if (btnResultToCell != null)
                {
                    btnResultToCell.Enabled = enabled;
                }

                if (btnResultToCalendar != null)
                {
                    btnResultToCalendar.Enabled = enabled;
                }
            }
        }
    }

    class CalculatorButton : GraphicImageButton
    {
        /// <summary>
        /// Flag indicating the event has been handled
        /// </summary>
        private bool handled;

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
                if (view == null)
                {
                    view = GetParent<CalculatorView>();
                }
                return view;
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Returns the control automation ID
        /// </summary>
        protected override string GetAutomationId()
        {
            // Prefers Text and falls back to Caption for image-only keys, with spaces replaced by
            // underscores: "7" gives Key_7, and Caption "Result to Cell" gives Key_Result_to_Cell.
            return $"Key {(String.IsNullOrEmpty(Text) ? Caption : Text)}".Replace(" ", "_");
        }

        /// <summary>
        /// Tries to find the hot area
        /// </summary>
        internal override GraphicControl FindHotArea(Point mousePt, Type searchType = null)
        {
            return base.FindHotArea(mousePt, searchType);
        }

        /// <summary>
        /// Process key down event
        /// </summary>
        protected internal override void DoKeyDown(WForms.KeyEventArgs e)
        {
            // Only an exact KeyData match counts, modifiers included. Setting handled means a
            // click raised before the next mouse up does not send the same key again.
            if (View != null && e.KeyData == HotKey)
            {
                View.PreprocessKey(HotKey);
                handled = true;
            }
            base.DoKeyDown(e);
        }

        /// <summary>
        /// Process mouse click event
        /// </summary>
        protected internal override void DoMouseClick(WForms.HandledMouseEventArgs e)
        {
            base.DoMouseClick(e);
            // Skipped while handled is set from a matching key press; otherwise the click forwards
            // HotKey as if that key had been pressed.
            if (View != null && !handled)
            {
                View.PreprocessKey(HotKey);
            }
        }

        /// <summary>
        /// Process mouse up event
        /// </summary>
        protected internal override void DoMouseUp(WForms.MouseEventArgs e, bool focused = false)
        {
            base.DoMouseUp(e, focused);
            // Clearing the flag here lets the next click forward its key again.
            handled = false;
        }
    }

    class CalculatorSelector : CalculatorButton
    {
        /// <summary>
        /// Field type this selector stands for, compared with the view's active field when
        /// painting.
        /// </summary>
        DateFieldType datePart;

        public CalculatorSelector(DateFieldType part)
            : base()
        {
            this.datePart = part;
        }

        internal override void Paint(PaintArgs e)
        {
            base.Paint(e);
            // While this selector's type is active, draws a bar 4 DPI-scaled pixels high along the
            // bottom edge; the brush is disposed after use.
            if (View != null && View.ActiveDateFieldType == datePart)
            {
                int height = GetDPISize(4);
                Rectangle r = new Rectangle(Bounds.Left , Bounds.Bottom - height, Bounds.Width, height);
                SolidBrush brush = new SolidBrush(CalculatorView.DatePartSelectionColor);
                e.Graphics.FillRectangle(brush, r);
                brush.Dispose();
            }
        }

        protected internal override void DoMouseClick(WForms.HandledMouseEventArgs e)
        {
            base.DoMouseClick(e);
        }
    }
}
