/*
 * A Windows Forms control that forms the body of a task pane for totalling cells of one color. The
 * user names a cell whose font or background color is the target and runs a calculation over a
 * data range. The panel then shows SUM, COUNT, COUNTA, COUNTCOLOR, AVERAGE, AVERAGEA,
 * AVERAGECOLOR, MAX and MIN, each of which can be pasted into the sheet. State lives in the
 * SbcModel held by the owning SumOnlyOneColorTaskPane, and the handlers named after model
 * properties copy model changes into the controls. Calculating and pasting go through the
 * sbcController passed to setController, and changeSizes redoes the layout after size, DPI or
 * result changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using AddIns.Templates.Statistic;
using ObroVik.AddIns;
using ObroVik.AddIns.xlSumByColor;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlSumByColor.Localization;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;
using _TalraRen.Sum_By_Color;
using Point = System.Drawing.Point;



using ObroVik.AddIns.xlSumByColor.SumOneColor;
using ui = ObroVik.AddIns.xlSumByColor.Localization.ui;
using strings = ObroVik.AddIns.xlSumByColor.Localization.strings;
namespace ObroVik.AddIns.xlSumByColor.SumOnlyOneColor
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class OnlyOneColorPanel : UserControl
    {
        /// <summary>
        /// The nine result rows in display order, built in the constructor. The paste-button
        /// handlers loop over it so that at most one row's paste button stays visible.
        /// </summary>
        public CalculateItem[] items;
        /// <summary>
        /// Re-entry guard for the Calculate button. It is set at the start of a click and cleared
        /// only in WndProc when the posted msgId message arrives, not when the click handler
        /// returns.
        /// </summary>
        protected bool inProgress = false;
        /// <summary>
        /// True while controls are being set from code (Initialize, InitControlsState).
        /// CheckedChanged and TabChanged handlers check it so those programmatic changes are not
        /// written back into the model.
        /// </summary>
        private bool initializationProcess = false;

        #region DPI support
        /// <summary>
        /// -1 means no DPI has been assigned; the getter then falls back to the system value from
        /// DPIUtils.
        /// </summary>
        private int dpi = -1;
        [Browsable(false)]
        public int DPI
        {
            set
            {
                // Assigning the current value does nothing; any other value is stored and the
                // whole layout is recomputed for the new DPI.
                if (dpi == value)
                    return;
                dpi = value;
				changeSizes();
            }
            get
            {
                if (dpi == -1)
                    return Convert.ToInt32(DPIUtils.DPI);
                else
                    return dpi;
            }
        }
        #endregion
        #region Windows Handling

        protected IntPtr thisHandle = IntPtr.Zero;
		/// <summary>
		/// Private window message id, WM_USER + 52, that this control posts to itself to mark the
		/// end of a calculation.
		/// </summary>
		protected int msgId = (int)ClientMessages.WM_USER + 52;


        /// <summary>
        /// Intercepts the private message before normal processing; every message, including that
        /// one, is still passed to the base WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == msgId)
            {
                // DoEvents runs first and processes input queued during the calculation, such as
                // extra clicks on Calculate, while inProgress is still true. Those queued clicks
                // are therefore dropped by the guard instead of starting another run.
                System.Windows.Forms.Application.DoEvents();
                inProgress = false;
            }
            base.WndProc(ref m);
        }
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            // The handle is cached so the finally block of onButtonCalculate_Click can post msgId
            // to this control.
            thisHandle = this.Handle;
        }
        #endregion
        /// <summary>
        /// The hosting task pane. The model, the range selectors and the range text box are all
        /// reached through it, so most handlers need it set by Initialize or Owner first.
        /// </summary>
        private SumOnlyOneColorTaskPane owner;
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.Panel panelMain;
        private ObroVik.AddIns.AdxControls.Button buttonPaste;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxAutoCalculate;
        private ObroVik.AddIns.AdxControls.Button buttonCalculate;
        private ObroVik.AddIns.AdxControls.Label labelPickCell;
        public ObroVik.AddIns.AdxControls.TextBox textBoxCellColor;
        private CalculateItem calculateItemSum;
        private CalculateItem calculateItemCount;
        private CalculateItem calculateItemCountA;
        private CalculateItem calculateItemCountColor;
        private CalculateItem calculateItemMin;
        private CalculateItem calculateItemMax;
        private CalculateItem calculateItemAverage;
        private CalculateItem calculateItemAverageA;
        private CalculateItem calculateItemAverageColor;
        internal ObroVik.AddIns.AdxControls.TabControl tabControl;
        internal ObroVik.AddIns.AdxControls.TabPage tabBackground;
        internal ObroVik.AddIns.AdxControls.TabPage tabFont;
        private ObroVik.AddIns.AdxControls.Label labelResultFor;
        private ColorCellPreview colorCellPreview;
        public ObroVik.AddIns.AdxControls.LinkLabel labelCalculatedRange;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxPasteAsFormula;
        /// <summary>
        /// Handle stored through the XLDESK_Handle property, which also logs it.
        /// </summary>
        IntPtr _XLDESK_Handle = IntPtr.Zero;
        public string pickerStartSelectionText = string.Empty;

        /// <summary>
        /// Builds the designer controls, then replaces the designer's sample values, colors and
        /// captions with runtime ones before the DPI relocation.
        /// </summary>
        public OnlyOneColorPanel()
        {
            InitializeComponent();


            // Clears the designer's "0" placeholders so no result is shown before the first
            // calculation.
            calculateItemSum.ItemValue = string.Empty;
            calculateItemCount.ItemValue = string.Empty;
            calculateItemCountA.ItemValue = string.Empty;
            calculateItemCountColor.ItemValue = string.Empty;
            calculateItemAverage.ItemValue = string.Empty;
            calculateItemAverageA.ItemValue = string.Empty;
            calculateItemAverageColor.ItemValue = string.Empty;
            calculateItemMax.ItemValue = string.Empty;
            calculateItemMin.ItemValue = string.Empty;


            // Rows are listed in the same top-to-bottom order as the designer places them.
            items = new CalculateItem[]{calculateItemSum,
                                    calculateItemCount,
                                    calculateItemCountA,
                                    calculateItemCountColor,
                                    calculateItemAverage,
                                    calculateItemAverageA,
                                    calculateItemAverageColor,
                                    calculateItemMax,
                                    calculateItemMin
                                   };

            // White replaces the designer's WhiteSmoke until setResultLabelsStyles applies the
            // target color.
            calculateItemSum.ItemColor = Color.White;
            calculateItemCount.ItemColor = Color.White;
            calculateItemCountA.ItemColor = Color.White;
            calculateItemCountColor.ItemColor = Color.White;
            calculateItemAverage.ItemColor = Color.White;
            calculateItemAverageA.ItemColor = Color.White;
            calculateItemAverageColor.ItemColor = Color.White;
            calculateItemMax.ItemColor = Color.White;
            calculateItemMin.ItemColor = Color.White;

            // Each row's Tag holds the statistic it shows. calculateItem_PasteClick casts the
            // sender's Tag back to SumOneColorItem to know which value to paste.
            calculateItemSum.Tag = SumOneColorItem.SUM;
            calculateItemCount.Tag = SumOneColorItem.COUNT;
            calculateItemCountA.Tag = SumOneColorItem.COUNTA;
            calculateItemCountColor.Tag = SumOneColorItem.COUNTCOLOR;
            calculateItemAverage.Tag = SumOneColorItem.AVERAGE;
            calculateItemAverageA.Tag = SumOneColorItem.AVERAGEA;
            calculateItemAverageColor.Tag = SumOneColorItem.AVERAGECOLOR;
            calculateItemMax.Tag = SumOneColorItem.MAX;
            calculateItemMin.Tag = SumOneColorItem.MIN;

            applyLanguage();

            // Runs after all sizes and captions are set, so relocation uses the final localized
            // control sizes.
            DPIUtils.RelocateDPIManually(this, true);
        }

        /// <summary>
        /// Fills every caption from the localized ui resources. All nine rows share the single
        /// paste caption btnPasteOneValue.
        /// </summary>
        private void applyLanguage()
        {
            buttonPaste.Text = ui.btnPaste;
            calculateItemSum.ItemLabel = ui.SumResultCaption;
            calculateItemCount.ItemLabel = ui.CountResultCaption;
            calculateItemCountA.ItemLabel = ui.CountAResultCaption;
            calculateItemCountColor.ItemLabel = ui.CountColorResultCaption;
            calculateItemAverage.ItemLabel = ui.AverageResultCaption;
            calculateItemAverageA.ItemLabel = ui.AverageAResultCaption;
            calculateItemAverageColor.ItemLabel = ui.AverageColorResultCaption;
            calculateItemMax.ItemLabel = ui.MaxResultCaption;
            calculateItemMin.ItemLabel = ui.MinResultCaption;
            buttonCalculate.Text = ui.btnCalculate;
            checkBoxAutoCalculate.Text = ui.cheAutoCalculate;

            tabFont.Text = ui.rbFont;
            tabBackground.Text = ui.rbBackground;
            labelPickCell.Text = ui.labelPickCell;
            calculateItemSum.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemCount.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemCountA.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemCountColor.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemAverage.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemAverageA.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemAverageColor.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemMax.ItemPasteLabel = ui.btnPasteOneValue;
            calculateItemMin.ItemPasteLabel = ui.btnPasteOneValue;

            checkBoxPasteAsFormula.Text = ui.checkBoxInsertAsFormula1; 
        }

        /// <summary>
        /// Tints every result row with the target color of the active tab, but only while results
        /// are pasteable; otherwise the rows become Transparent. It returns early when no model is
        /// reachable.
        /// </summary>
        private void setResultLabelsStyles()
        {
            if (Model == null) return;
            Color resultColor = Color.Transparent;

            if (Model.PasteEnable)
            {
                // ColorTranslator.FromOle reads the Excel color integer as 0x00BBGGRR. For
                // example, 255 becomes pure red and 16711680 becomes pure blue.
                if (tabControl.ActiveTab == tabFont)
                    resultColor = ColorTranslator.FromOle(Model.TargetFontExcelColor);

                if (tabControl.ActiveTab == tabBackground)
                    resultColor = ColorTranslator.FromOle(Model.TargetBackgroundExcelColor);
            }
            calculateItemSum.ItemColor = resultColor;
            calculateItemCount.ItemColor = resultColor;
            calculateItemCountA.ItemColor = resultColor;
            calculateItemCountColor.ItemColor = resultColor;
            calculateItemAverage.ItemColor = resultColor;
            calculateItemAverageA.ItemColor = resultColor;
            calculateItemAverageColor.ItemColor = resultColor;
            calculateItemMax.ItemColor = resultColor;
            calculateItemMin.ItemColor = resultColor;
        }
        /// <summary>
        /// Calls changeSizes directly on the caller's thread; changeSizes itself switches to the UI
        /// thread when needed.
        /// </summary>
        private void changeSizesAsync()
        {
            changeSizes();
        }
        public void changeSizes()
        {
            // Called off the UI thread, the method re-invokes itself through Invoke, which blocks
            // until the UI thread has finished the layout.
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(changeSizes));
                return;
            }
            try
            {
                // Layout is suspended so the many size and position changes below cause one layout
                // pass; the finally block resumes it even if a calculation throws.
                this.SuspendLayout();

                var intent = DPIUtils.GetDPISize(14, DPI);
                // Right-side margin for the current DPI, used both as the right indent and as the
                // gap between controls.
                var intent2 = DPIUtils.GetDefaultPanelRightIndent(DPI);


                // Right-aligns both buttons. For example, a width of 379, an indent of 12 and a
                // button width of 90 give X = 379 - 12 - 90 = 277.
                buttonCalculate.Location = new Point(this.Width - intent2 - buttonCalculate.Width,
                    buttonCalculate.Location.Y);

                buttonPaste.Location = new Point(this.Width - intent2 - buttonPaste.Width,
                    buttonPaste.Location.Y);

                // The color text box fills the space between the label and the Calculate button,
                // with one indent on each side. With button Left 277, label Left 12, label Width
                // 124 and indent 12, the width is 277 - 12 - 124 - 24 = 117.
                textBoxCellColor.Size = new Size(buttonCalculate.Left 
                                                - labelPickCell.Left 
                                                - labelPickCell.Width - (2 * intent2)
                                                , textBoxCellColor.Height);
                textBoxCellColor.Location = new Point(labelPickCell.Location.X + labelPickCell.Width + intent2, 
                                                        textBoxCellColor.Location.Y);
                // Places the preview so its right edge sits 6 pixels past the Calculate button's
                // right edge. For example, 277 + (90 - 72) + 6 = 301.
                colorCellPreview.Location = new Point(buttonCalculate.Location.X + (buttonCalculate.Width - colorCellPreview.Width) + 6,
                    colorCellPreview.Location.Y);


                #region width of result labels and buttons
                // The preview's inner width, excluding the drawn lines and pen on both sides,
                // becomes the width of each row's paste button. For example, width 72, indent 4
                // and pen 2 give 72 - 12 + 2 = 62.
                int resultWidth0 = colorCellPreview.Width - ((colorCellPreview.DrawLinesIndent + colorCellPreview.DrawPenSize) * 2) + 2;
                // This reduces to preview Left + preview Width - row Left - DrawLinesIndent, so
                // every row ends where the preview's inner lines begin. For example, 298 + 72 - 13
                // - 4 = 353.
                int resultWidth = this.Width
                    - calculateItemSum.Left
                    - (this.Width - colorCellPreview.Left - colorCellPreview.Width)         /* Indent with window Right margin */
                    - colorCellPreview.DrawLinesIndent                                      /* To be on the same level with Color preview lines */
                    ;

                // Every row gets the same width, taken from the Sum row's Left.
                calculateItemSum.Size=new Size(resultWidth,calculateItemSum.Height);
                calculateItemCount.Size=new Size(resultWidth,calculateItemCount.Height);
                calculateItemCountA.Size=new Size(resultWidth,calculateItemCountA.Height);
                calculateItemCountColor.Size=new Size(resultWidth,calculateItemCountColor.Height);
                calculateItemAverage.Size=new Size(resultWidth,calculateItemAverage.Height);
                calculateItemAverageA.Size=new Size(resultWidth,calculateItemAverageA.Height);
                calculateItemAverageColor.Size=new Size(resultWidth,calculateItemAverageColor.Height);
                calculateItemMax.Size=new Size(resultWidth,calculateItemMax.Height);
                calculateItemMin.Size=new Size(resultWidth,calculateItemMin.Height);

                // make Paste buttons location depending on CalulateItem width
                calculateItemSum.PasteBottonWidth = resultWidth0;
                calculateItemCount.PasteBottonWidth = resultWidth0;
                calculateItemCountA.PasteBottonWidth = resultWidth0;
                calculateItemCountColor.PasteBottonWidth = resultWidth0;
                calculateItemAverage.PasteBottonWidth = resultWidth0;
                calculateItemAverageA.PasteBottonWidth = resultWidth0;
                calculateItemAverageColor.PasteBottonWidth = resultWidth0;
                calculateItemMax.PasteBottonWidth = resultWidth0;
                calculateItemMin.PasteBottonWidth = resultWidth0;
#endregion


            }
            finally
            {
                this.ResumeLayout();
            }
        }
        /// <summary>
        /// Recomputes layout and syncs paste controls with the model. It reads Model without a null
        /// check, so an owner with a model must be set first.
        /// </summary>
        public void DoAutoScrollUpdated()
        {
            changeSizes();
            buttonPaste.Visible = Model.PasteEnable;
            // The formula option is shown only alongside the Paste button and only while VBA mode
            // is on.
            checkBoxPasteAsFormula.Visible = buttonPaste.Visible && _TalraRen.AddinModule.UseVBA;
        }
        private void onPanelMain_SizeChanged(object sender, EventArgs e)
        {
            changeSizes();
        }

        /// <summary>
        /// Puts focus on Calculate when it can be used; otherwise it goes to the owner's range text
        /// box.
        /// </summary>
        internal void SetShownFocus()
        {
            if (buttonCalculate.Enabled)
                buttonCalculate.Focus();
            else
                owner.textBoxRange.Focus();
        }
        #region Property Owner
        internal SumOnlyOneColorTaskPane Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }
        #endregion
        #region Controller
        sbcController _controller;
        public sbcController Controller
        {
            get { return _controller; }
        }
        #endregion
        #region ADXIControl interface

        /// <summary>
        /// Attaches the panel to its task pane and fills it. The initialization flag is held the
        /// whole time so events raised by docking cannot reach the model.
        /// </summary>
        public void Initialize(object owner)
        {
            initializationProcess = true;
            try
            {
                this.Owner = owner as SumOnlyOneColorTaskPane;
                this.SuspendLayout();
                this.Dock = DockStyle.Fill;
                this.ResumeLayout();
            }
            finally
            {
                initializationProcess = false;
            }
        }
        public void setController(sbcController cont)
        {
            _controller = cont;
        }

        public IntPtr XLDESK_Handle
        {
            get { return _XLDESK_Handle; }
            // Logs the handle in hex before storing it, for example 0x1A2B as "1A2B". The explicit
            // IntPtr-to-int conversion throws OverflowException for a value outside the 32-bit
            // range.
            set
            {
                adxUtils.WriteLine($"@@@ " + string.Format("Set XLDESK_Handle {0:X}", (int)value));
                _XLDESK_Handle = value;
            }
        }

        /// <summary>
        /// Returns IntPtr.Zero when no owner is attached.
        /// </summary>
        public IntPtr TaskPaneHandle
        {
            get
            {
                if (this.owner != null)
                    return owner.Handle;
                else
                    return IntPtr.Zero;
            }
        }
        /// <summary>
        /// Reads false and ignores writes when no owner is attached.
        /// </summary>
        public bool TaskPaneEnable
        {
            get
            {
                return this.owner != null ? this.owner.Enabled : false;
            }
            set
            {
                if (this.owner != null)
                    this.owner.Enabled = value;
            }
        }
        /// <summary>
        /// False when no owner is attached; otherwise it mirrors the owner's Visible.
        /// </summary>
        public bool TaskPaneVisible
        {
            get
            {
                return this.owner != null && this.owner != null ? this.owner.Visible : false;
            }
        }



        #endregion
        #region SumByColor Results
        /// <summary>
        /// Stores a finished result and the range it came from in the owner's model; the range is
        /// wrapped in a RangeWrapper. Nothing is stored when the owner has no model, and an owner
        /// must be attached.
        /// </summary>
        internal void SetCalcResult(SumByColorArrayResult CalcResult, Range range)
        {
            if (owner._sbcModel != null)
            {
                owner._sbcModel.CalcResult = CalcResult;
                owner._sbcModel.CalculatedRange = new ObroVik.AddIns.Controllers.RangeWrapper(range, false);
            }
        }
        #endregion
        #region Model for View
        /// <summary>
        /// Null when either the owner or its model is missing; callers that skip this check assume
        /// both exist.
        /// </summary>
        public SbcModel Model
        {
            get
            {
                if (owner == null) return null;
                return owner._sbcModel == null ? null : owner._sbcModel;
            }
        }
        #endregion
        #region Model event listeners

        /// <summary>
        /// Copies model state into the controls under the initialization flag, so the tab change
        /// and check changes do not write back into the model.
        /// </summary>
        public void InitControlsState()
        {
            initializationProcess = true;
            try
            {
                if (Model != null)
                {
                    switch (Model.CurrentColorType)
                    {
                        // Font selects the font tab; Background and any other value fall back to
                        // the background tab.
                        case ColorType.Font:
                            tabControl.ActiveTab = tabFont;
                            colorCellPreview.ColorType = ColorType.Font;
                            break;
                        case ColorType.Background:
                        default:
                            tabControl.ActiveTab = tabBackground;
                            colorCellPreview.ColorType = ColorType.Background;
                            break;
                    }
                    checkBoxAutoCalculate.Checked = Model.AutoCalculation;
                    // The formula option needs VBA mode. When VBA is off, the model is corrected
                    // before the checkbox is set, so model and checkbox always agree.
                    if (Model.InsertResultAsFormula && !_TalraRen.AddinModule.UseVBA)
                        Model.InsertResultAsFormula = false;
                    checkBoxPasteAsFormula.Checked = Model.InsertResultAsFormula;
                }
            }
            finally
            {
                initializationProcess = false;
            }
        }
        /// <summary>
        /// Turns the whole result area on or off together with paste availability: row paste
        /// buttons, Paste, the formula option, the caption, the range link, the tabs, the preview
        /// and all rows.
        /// </summary>
        public void pasteEnableChanged(SbcModel m, ModelEventArgs e)
        {
            adxUtils.WriteLine($"@@@ pasteEnableChanged: " + m.PasteEnable.ToString());
            this.calculateItemSum.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemCount.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemCountA.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemCountColor.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemAverage.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemAverageA.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemAverageColor.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemMax.ButtonPasteEnable = m.PasteEnable;
            this.calculateItemMin.ButtonPasteEnable = m.PasteEnable;
            this.buttonPaste.Enabled = m.PasteEnable;
            this.checkBoxPasteAsFormula.Enabled = m.PasteEnable;

            if (m.PasteEnable)
            {
                // Shows the calculated address in quotes, for example "A1:B5". This requires
                // Model.CalculatedRange to be set whenever PasteEnable is true.
                labelCalculatedRange.Text = string.Format(@"""{0}""", Model.CalculatedRange.LocalAddress);
            }
            else
            {
                // With paste disabled, the link shows just a pair of quote marks.
                labelCalculatedRange.Text = string.Format(@"""{0}""", string.Empty);
            }
            // Tints are applied before the rows are made visible, so they appear with the current
            // target color.
            setResultLabelsStyles();
            labelResultFor.Visible = m.PasteEnable;
            labelCalculatedRange.Visible = m.PasteEnable;
            tabControl.Visible= m.PasteEnable;
            colorCellPreview.Visible = m.PasteEnable;
            calculateItemSum.Visible = m.PasteEnable;
            calculateItemCount.Visible = m.PasteEnable;
            calculateItemCountA.Visible = m.PasteEnable;
            calculateItemCountColor.Visible = m.PasteEnable;
            calculateItemAverage.Visible = m.PasteEnable;
            calculateItemAverageA.Visible = m.PasteEnable;
            calculateItemAverageColor.Visible = m.PasteEnable;
            calculateItemMax.Visible = m.PasteEnable;
            calculateItemMin.Visible = m.PasteEnable;
            buttonPaste.Visible = m.PasteEnable;
            checkBoxPasteAsFormula.Visible = buttonPaste.Visible && _TalraRen.AddinModule.UseVBA;

        }
        /// <summary>
        /// When calculation becomes unavailable while the button is still enabled, focus moves to
        /// the range text box first. This check must run before Enabled is changed, because it
        /// reads the old state.
        /// </summary>
        public void calculateEnableChanged(SbcModel m, ModelEventArgs e)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine($"@@@ calculateEnableChanged: " + m.CalculateEnable.ToString());
            if (m.CalculateEnable == false && this.buttonCalculate.Enabled)
                owner.textBoxRange.Focus();

            this.buttonCalculate.Enabled = m.CalculateEnable;

        }
        /// <summary>
        /// Mirrors the model's auto-calculation flag into the checkbox. The checkbox handler then
        /// writes the same value back to the model unless initialization is in progress.
        /// </summary>
        public void autoCalculationChanged(SbcModel m, ModelEventArgs e)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine($"@@@ autoCalculationChanged: " + m.AutoCalculation.ToString());
            this.checkBoxAutoCalculate.Checked = m.AutoCalculation;
        }
        public void autoCalculateEnableChanged(SbcModel m, ModelEventArgs e)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine($"@@@ autoCalculateEnableChanged: " + m.AutoCalculateEnable.ToString());
            this.checkBoxAutoCalculate.Enabled = m.AutoCalculateEnable;
        }
        /// <summary>
        /// Switches the preview between font and background and refreshes the result texts. The
        /// tints in those texts depend on the active color type.
        /// </summary>
        public void currentColorTypeChanged(SbcModel m, ModelEventArgs e)
        {
            colorCellPreview.ColorType = Model.CurrentColorType;
            SetTotalText();
            this.Invalidate();
        }
        /// <summary>
        /// A new color changes the results, so the texts and the layout are both refreshed.
        /// </summary>
        public void currentColorIndexChanged(SbcModel m, ModelEventArgs e)
        {
            SetTotalText();
            changeSizes();
        }

        /// <summary>
        /// Writes the model's current figures into the rows. With a nonzero ErrorCode, value-based
        /// rows show the error text, while the three count rows always show numbers.
        /// ColorData.FormatZero is used when Count is above zero and ColorData.Format otherwise.
        /// </summary>
        public void SetTotalText()
        {
            // Error text is built only for a nonzero code, whose value is cast to CVErrorNum.
            string errorText = Model.CurrentData.ErrorCode == 0 ? string.Empty : CellValue.GetErrorText((CVErrorNum)Model.CurrentData.ErrorCode);
            if (Model.CurrentData.Count > 0)
            {
                calculateItemSum.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.FormatZero(Model.CurrentData.Sum) : errorText;
                calculateItemCount.ItemValue = ColorData.FormatZero(Model.CurrentData.Count);
                calculateItemCountA.ItemValue = ColorData.FormatZero(Model.CurrentData.CountA);
                calculateItemCountColor.ItemValue = ColorData.FormatZero(Model.CurrentData.CountColor);
                calculateItemAverage.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.FormatZero(Model.CurrentData.Avg) : errorText;
                calculateItemAverageA.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.FormatZero(Model.CurrentData.AvgA) : errorText;
                calculateItemAverageColor.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.FormatZero(Model.CurrentData.AvgColor) : errorText;
                calculateItemMax.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.FormatZero(Model.CurrentData.Max) : errorText;
                calculateItemMin.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.FormatZero(Model.CurrentData.Min) : errorText;
            }
            else
            {
                calculateItemSum.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.Format(Model.CurrentData.Sum) : errorText;
                calculateItemCount.ItemValue = ColorData.Format(Model.CurrentData.Count);
                calculateItemCountA.ItemValue = ColorData.Format(Model.CurrentData.CountA);
                calculateItemCountColor.ItemValue = ColorData.Format(Model.CurrentData.CountColor);
                calculateItemAverage.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.Format(Model.CurrentData.Avg) : errorText;
                calculateItemAverageA.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.Format(Model.CurrentData.AvgA) : errorText;
                calculateItemAverageColor.ItemValue =  Model.CurrentData.ErrorCode == 0 ?
                    ColorData.Format(Model.CurrentData.AvgColor) : errorText;
                calculateItemMax.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.Format(Model.CurrentData.Max) : errorText;
                calculateItemMin.ItemValue = Model.CurrentData.ErrorCode == 0 ?
                    ColorData.Format(Model.CurrentData.Min) : errorText;
            }
            setResultLabelsStyles();
        }

        /// <summary>
        /// Reacts to a new target color. The previous result is cleared first so it cannot be shown
        /// against the new color, and the method ends by asking the controller to show the result.
        /// </summary>
        public void targetColorChanged(SbcModel m, ModelEventArgs e)
        {
            if (_controller != null)
            {
                _controller.ClearCalcResult();
            }
            // With a color selected, the preview shows both its background and font colors, and
            // calculation and auto-calculation are enabled. Without one, calculation is disabled
            // and the text box returns to its default style.
            if (Model.isColorSelected)
            {
                this.colorCellPreview.BackgroundColor = ColorTranslator.FromOle(Model.TargetBackgroundExcelColor);
                this.colorCellPreview.FontColor = ColorTranslator.FromOle(Model.TargetFontExcelColor);
                colorCellPreview.ColorType = Model.CurrentColorType;

                Model.AutoCalculateEnable = true;
                Model.CalculateEnable = true;
            }
            else
            {
                Model.CalculateEnable = false;
                this.textBoxCellColor.UseDefaultStyle = true;
            }
            _controller.ShowCalcResult();
        }
        public void fullRefresh(SbcModel model)
        {
        }
        #endregion

        #region Events


        /// <summary>
        /// Main calculation path: guard against re-entry, check launch conditions and VBA
        /// readiness, read the data range, refresh the target color, calculate, reselect, report
        /// warnings, relayout and count the click.
        /// </summary>
        private void onButtonCalculate_Click(object sender, EventArgs e)
        {
            if (inProgress)
                return;
            try
            {
                inProgress = true;
                // A return here still passes through the outer finally, which posts msgId, so
                // inProgress is always cleared later.
                if (AddinManager.LaunchConditionsCheck()) return;
                if (AddinManager.BreakWhenExcel2007FormatConditionWarning()) return;
                if (_controller != null)
                {
                    // In VBA mode, if the workbook add-in macro for this ProgID cannot be found,
                    // the add-in is unregistered and reinstalled. A failed install turns VBA mode
                    // off and, with it, the formula option.
                    if (_TalraRen.AddinModule.UseVBA && !XlamAddinUtils.IxneNexMacroAvailable(_TalraRen.AddinModule.GetProgIDWithTimeStamp()))
                    {
                        XlamAddinUtils.UnregisterXlamAddin();
                        _TalraRen.AddinModule.UseVBA = XlamAddinUtils.InstallXlamAddin(AddinImages.sum_one_color_all_16_64,
                            strings.ProductNameShort, _TalraRen.AddinModule.GetProgIDWithTimeStamp(), false);

                        if (Model.InsertResultAsFormula && !_TalraRen.AddinModule.UseVBA)
                            Model.InsertResultAsFormula = false;
                    }

                    // A null data range means the selector holds no usable range; the user is
                    // warned and nothing is calculated.
                    Range dataRange = owner.selectRangeControllerItem.GetDataRange();
                    if (dataRange == null)
                    {
                        Messages.ShowWarning(AddinImages.sum_one_color_all_16_64, messages.ErrorSelectedRange, strings.ProductNameShort);
                        return;
                    }
                    try
                    {
                        // Target colors are reread from the color cell just before calculating, so
                        // the run uses what the color box currently names.
                        DoColorChange();
                        _controller.DoSumByColorWithProgress(CallSource.TaskPaneButton, dataRange);
                        if (dataRange != null)
                            adxRangeUtils.SelectRange(dataRange);
                        if (_controller.Warning.Length > 0)
                            Messages.ShowInformation(AddinImages.sum_one_color_all_16_64, _controller.Warning, strings.ProductNameShort, "");
                    }
                    finally
                    {
                        // Releases the interop reference to the range whether or not the
                        // calculation threw.
                        if (dataRange != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange); dataRange = null; }
                    }
					changeSizes();
                    Statistic.Increase(Addin.SumByOneColor, IncreaseType.Click);
                }
                // Returns focus to the color text box if it had focus in the owner before the
                // click.
                if (owner.FocusedControl == textBoxCellColor)
                    textBoxCellColor.Focus();
            }
            finally
            {
                // Posting instead of clearing inProgress here delays the reset until after
                // messages already queued, as handled in WndProc.
                WinAPI.PostMessage(thisHandle, this.msgId, System.IntPtr.Zero, System.IntPtr.Zero);
            }
        }

        /// <summary>
        /// Ignored during initialization. Otherwise it stores the user's choice and resyncs the
        /// Calculate button with the model's CalculateEnable.
        /// </summary>
        private void onCheckBoxAutoCalculate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initializationProcess)
            {
                Model.AutoCalculation = checkBoxAutoCalculate.Checked;
                this.buttonCalculate.Enabled = Model.CalculateEnable;
            }
        }

        /// <summary>
        /// Pastes every result. The owner is disabled for the duration and re-enabled in finally,
        /// even when pasting throws.
        /// </summary>
        private void onButtonPaste_Click(object sender, EventArgs e)
        {
            if (AddinManager.LaunchConditionsCheck()) return;
            if (_controller != null)
            {
                try
                {
                    adxUtils.EnableControl(owner, false);
                    _controller.Paste(this.buttonPaste, SumOneColorItem.ALL);
                }
                finally
                {
                    adxUtils.EnableControl(owner, true);
                }
            }
        }

        /// <summary>
        /// Reads the cell named by the owner's color selector and sets the model's target colors
        /// from it. Any failure is logged and shown as a warning, and the interop reference is
        /// released in every case.
        /// </summary>
        internal void DoColorChange()
        {
            if (AddinManager.LaunchConditionsCheck()) return;
            if (Controller != null)
            {
                Range rangeCellColor = null;
                try
                {
                    rangeCellColor = owner.selectRangeControllerItemColor.GetDataRange();
                    this.Model.SetTargetColors(rangeCellColor);
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("onTextBoxCellColor_ButtonClick", ex);
                    Messages.ShowWarning(AddinImages.sum_one_color_all_16_64, messages.WarningSelectValidRange, Localization.strings.ProductNameShort);
                    rangeCellColor = null;
                }
                finally
                {
                    if (rangeCellColor != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeCellColor);
                        rangeCellColor = null;
                    }
                }
            }
        }


        private void onPanelBackgroundColor_Paint(object sender, PaintEventArgs e)
        {

        }

        private void onPanelFontColor_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Pressing Return applies the typed address at once as the color cell, following the same
        /// log, warn and release pattern as DoColorChange.
        /// </summary>
        private void onTextBoxCellColor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {

                Range rangeCellColor = null;
                try
                {
                    rangeCellColor = sbcExcelUtils.RangeByAddress(textBoxCellColor.Text);
                    this.Model.SetTargetColors(rangeCellColor);
                    textBoxCellColor.Focus();
                }
                catch (Exception ex)
                {
                    rangeCellColor = null;
                    AddinManager.Logger.AddException("onTextBoxCellColor_KeyDown", ex);
                    Messages.ShowWarning(AddinImages.sum_one_color_all_16_64, messages.WarningSelectValidRange, Localization.strings.ProductNameShort);
                }
                finally
                {
                    if (rangeCellColor != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeCellColor);
                        rangeCellColor = null;
                    }
                }
            }
        }

        private void textBoxCellColor_Enter(object sender, EventArgs e)
        {
            adxUtils.WriteLine($"!!! textBoxCellColor_Enter: " + textBoxCellColor.Text);
        }

        private void textBoxCellColor_Leave(object sender, EventArgs e)
        {
            adxUtils.WriteLine($"!!! textBoxCellColor_Leave: " + textBoxCellColor.Text);
        }


        /// <summary>
        /// Pastes one statistic, chosen by the Tag the constructor gave the clicked row; the owner
        /// is disabled while it runs.
        /// </summary>
        private void calculateItem_PasteClick(object sender, EventArgs e)
        {
            adxUtils.EnableControl(owner, false);
            try
            {
                SumOneColorItem itemToInsert = (SumOneColorItem)(sender as CalculateItem).Tag;
                _controller.Paste(this.buttonPaste, itemToInsert);
            }
            finally
            {
                adxUtils.EnableControl(owner, true);
            }
        }

        /// <summary>
        /// Ignored during initialization. The active tab's Tag string, "1" on the background tab
        /// and "0" on the font tab, is parsed and cast to ColorType and stored in the model.
        /// </summary>
        private void tabControl_TabChanged(object sender, EventArgs e)
        {
            adxUtils.WriteLine($"@@@ rbFontBackground_CheckedChanged");
            if (initializationProcess) return;
            Model.CurrentColorType = (ColorType)Convert.ToInt32(tabControl.ActiveTab.Tag);
        }

        /// <summary>
        /// Selects the range the shown results came from, when one is recorded.
        /// </summary>
        private void labelCalculatedRange_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (Model.CalculatedRange != null)
                Model.CalculatedRange.Select(false);
        }

        /// <summary>
        /// When a row shows its paste button, every other row hides its own, so at most one is
        /// visible.
        /// </summary>
        private void calculateItemSum_ButtonVisibleChanged(CalculateItem sender, bool show)
        {
            if (show)
            {
                foreach (CalculateItem item in items)
                {
                    if (item != sender)
                        item.ShowPasteButton(false);
                }
            }
        }

        /// <summary>
        /// Leaving the panel hides all row paste buttons.
        /// </summary>
        private void OnlyOneColorPanel_MouseLeave(object sender, EventArgs e)
        {
            foreach (CalculateItem item in items)
            {
                item.ShowPasteButton(false);
            }
        }

        /// <summary>
        /// Writes straight to the model with no initialization check.
        /// </summary>
        private void checkBoxPasteAsFormula_CheckedChanged(object sender, EventArgs e)
        {
            Model.InsertResultAsFormula = checkBoxPasteAsFormula.Checked;
        }

        /// <summary>
        /// Keeps the formula checkbox 4 pixels below the top of the Paste button whenever the
        /// button moves, including the moves made by changeSizes; its horizontal position is
        /// unchanged.
        /// </summary>
        private void buttonPaste_LocationChanged(object sender, EventArgs e)
        {
            checkBoxPasteAsFormula.Location = new Point(checkBoxPasteAsFormula.Left, buttonPaste.Top + 4);
        }

        private void textBoxCellColor_TextChanged(object sender, EventArgs e)
        {
            adxUtils.WriteLine($"!!! textBoxCellColor_TextChanged: " + textBoxCellColor.Text);
        }

        #endregion

        /// <summary>
        /// Disposes the designer container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxPasteAsFormula = new ObroVik.AddIns.AdxControls.CheckBox();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.calculateItemAverageColor = new _TalraRen.Sum_By_Color.CalculateItem();
            this.calculateItemCountColor = new _TalraRen.Sum_By_Color.CalculateItem();
            this.labelCalculatedRange = new ObroVik.AddIns.AdxControls.LinkLabel();
            this.colorCellPreview = new _TalraRen.Sum_By_Color.ColorCellPreview();
            this.labelResultFor = new ObroVik.AddIns.AdxControls.Label();
            this.tabControl = new ObroVik.AddIns.AdxControls.TabControl();
            this.tabBackground = new ObroVik.AddIns.AdxControls.TabPage();
            this.tabFont = new ObroVik.AddIns.AdxControls.TabPage();
            this.calculateItemMin = new _TalraRen.Sum_By_Color.CalculateItem();
            this.calculateItemMax = new _TalraRen.Sum_By_Color.CalculateItem();
            this.calculateItemAverageA = new _TalraRen.Sum_By_Color.CalculateItem();
            this.calculateItemAverage = new _TalraRen.Sum_By_Color.CalculateItem();
            this.calculateItemCountA = new _TalraRen.Sum_By_Color.CalculateItem();
            this.calculateItemCount = new _TalraRen.Sum_By_Color.CalculateItem();
            this.calculateItemSum = new _TalraRen.Sum_By_Color.CalculateItem();
            this.buttonPaste = new ObroVik.AddIns.AdxControls.Button();
            this.buttonCalculate = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxAutoCalculate = new ObroVik.AddIns.AdxControls.CheckBox();
            this.textBoxCellColor = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelPickCell = new ObroVik.AddIns.AdxControls.Label();
            this.panelMain.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxPasteAsFormula
            // 
            this.checkBoxPasteAsFormula.AutoSize = true;
            this.checkBoxPasteAsFormula.Location = new System.Drawing.Point(15, 455);
            this.checkBoxPasteAsFormula.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxPasteAsFormula.Name = "checkBoxPasteAsFormula";
            this.checkBoxPasteAsFormula.Size = new System.Drawing.Size(141, 19);
            this.checkBoxPasteAsFormula.TabIndex = 10;
            this.checkBoxPasteAsFormula.Text = "Insert result as formula";
            this.checkBoxPasteAsFormula.UseDefaultStyle = true;
            this.checkBoxPasteAsFormula.CheckedChanged += new System.EventHandler(this.checkBoxPasteAsFormula_CheckedChanged);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Controls.Add(this.calculateItemAverageColor);
            this.panelMain.Controls.Add(this.calculateItemCountColor);
            this.panelMain.Controls.Add(this.labelCalculatedRange);
            this.panelMain.Controls.Add(this.colorCellPreview);
            this.panelMain.Controls.Add(this.labelResultFor);
            this.panelMain.Controls.Add(this.tabControl);
            this.panelMain.Controls.Add(this.calculateItemMin);
            this.panelMain.Controls.Add(this.calculateItemMax);
            this.panelMain.Controls.Add(this.calculateItemAverageA);
            this.panelMain.Controls.Add(this.calculateItemAverage);
            this.panelMain.Controls.Add(this.calculateItemCountA);
            this.panelMain.Controls.Add(this.calculateItemCount);
            this.panelMain.Controls.Add(this.calculateItemSum);
            this.panelMain.Controls.Add(this.buttonPaste);
            this.panelMain.Controls.Add(this.buttonCalculate);
            this.panelMain.Controls.Add(this.checkBoxAutoCalculate);
            this.panelMain.Controls.Add(this.textBoxCellColor);
            this.panelMain.Controls.Add(this.labelPickCell);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.Type3;
            this.panelMain.Size = new System.Drawing.Size(379, 547);
            this.panelMain.TabIndex = 8;
            this.panelMain.SizeChanged += new System.EventHandler(this.onPanelMain_SizeChanged);
            // 
            // calculateItemAverageColor
            // 
            this.calculateItemAverageColor.ButtonPasteEnable = true;
            this.calculateItemAverageColor.ItemBottomLineVisible = true;
            this.calculateItemAverageColor.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemAverageColor.ItemLabel = "AVERAGECOLOR:";
            this.calculateItemAverageColor.ItemPasteLabel = "Paste:";
            this.calculateItemAverageColor.ItemValue = "0";
            this.calculateItemAverageColor.ItemValueIndend = 6;
            this.calculateItemAverageColor.Location = new System.Drawing.Point(12, 338);
            this.calculateItemAverageColor.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemAverageColor.Name = "calculateItemAverageColor";
            this.calculateItemAverageColor.PasteBottonWidth = 59;
            this.calculateItemAverageColor.Size = new System.Drawing.Size(355, 29);
            this.calculateItemAverageColor.TabIndex = 194;
            this.calculateItemAverageColor.Visible = false;
            this.calculateItemAverageColor.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemAverageColor.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // calculateItemCountColor
            // 
            this.calculateItemCountColor.ButtonPasteEnable = true;
            this.calculateItemCountColor.ItemBottomLineVisible = true;
            this.calculateItemCountColor.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemCountColor.ItemLabel = "COUNTCOLOR:";
            this.calculateItemCountColor.ItemPasteLabel = "Paste:";
            this.calculateItemCountColor.ItemValue = "0";
            this.calculateItemCountColor.ItemValueIndend = 6;
            this.calculateItemCountColor.Location = new System.Drawing.Point(12, 248);
            this.calculateItemCountColor.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemCountColor.Name = "calculateItemCountColor";
            this.calculateItemCountColor.PasteBottonWidth = 59;
            this.calculateItemCountColor.Size = new System.Drawing.Size(355, 29);
            this.calculateItemCountColor.TabIndex = 193;
            this.calculateItemCountColor.Visible = false;
            this.calculateItemCountColor.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemCountColor.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // labelCalculatedRange
            // 
            this.labelCalculatedRange.AutoSize = true;
            this.labelCalculatedRange.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelCalculatedRange.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelCalculatedRange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelCalculatedRange.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelCalculatedRange.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelCalculatedRange.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Type3;
            this.labelCalculatedRange.Location = new System.Drawing.Point(88, 63);
            this.labelCalculatedRange.Name = "labelCalculatedRange";
            this.labelCalculatedRange.Size = new System.Drawing.Size(41, 21);
            this.labelCalculatedRange.TabIndex = 192;
            this.labelCalculatedRange.TabStop = true;
            this.labelCalculatedRange.Text = "\"A1\"";
            this.labelCalculatedRange.Visible = false;
            this.labelCalculatedRange.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelCalculatedRange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelCalculatedRange_LinkClicked);
            // 
            // colorCellPreview
            // 
            this.colorCellPreview.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.colorCellPreview.BackgroundColor = System.Drawing.Color.Yellow;
            this.colorCellPreview.ColorType = ObroVik.AddIns.xlSumByColor.ColorType.Background;
            this.colorCellPreview.FontColor = System.Drawing.Color.Blue;
            this.colorCellPreview.Location = new System.Drawing.Point(298, 86);
            this.colorCellPreview.Margin = new System.Windows.Forms.Padding(0);
            this.colorCellPreview.Name = "colorCellPreview";
            this.colorCellPreview.Size = new System.Drawing.Size(72, 60);
            this.colorCellPreview.TabIndex = 191;
            this.colorCellPreview.Visible = false;
            // 
            // labelResultFor
            // 
            this.labelResultFor.AutoSize = true;
            this.labelResultFor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelResultFor.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelResultFor.LabelType = ObroVik.AddIns.AdxControls.LabelType.Type3;
            this.labelResultFor.Location = new System.Drawing.Point(11, 63);
            this.labelResultFor.Margin = new System.Windows.Forms.Padding(0);
            this.labelResultFor.Name = "labelResultFor";
            this.labelResultFor.Size = new System.Drawing.Size(67, 21);
            this.labelResultFor.TabIndex = 189;
            this.labelResultFor.Text = "Result for";
            this.labelResultFor.Visible = false;
            // 
            // tabControl
            // 
            this.tabControl.ActiveTabIndex = 0;
            this.tabControl.BackColor = System.Drawing.Color.White;
            this.tabControl.Controls.Add(this.tabBackground);
            this.tabControl.Controls.Add(this.tabFont);
            this.tabControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabControl.Location = new System.Drawing.Point(2, 104);
            this.tabControl.Name = "tabControl";
            this.tabControl.ShowHeader = true;
            this.tabControl.Size = new System.Drawing.Size(232, 35);
            this.tabControl.TabIndex = 188;
            this.tabControl.TabPages.Add(this.tabBackground);
            this.tabControl.TabPages.Add(this.tabFont);
            this.tabControl.TabType = ObroVik.AddIns.AdxControls.TabType.Type2;
            this.tabControl.Visible = false;
            this.tabControl.TabChanged += new System.EventHandler(this.tabControl_TabChanged);
            // 
            // tabBackground
            // 
            this.tabBackground.BackColor = System.Drawing.Color.Transparent;
            this.tabBackground.Location = new System.Drawing.Point(0, 36);
            this.tabBackground.MaximumSize = new System.Drawing.Size(1, 0);
            this.tabBackground.Name = "tabBackground";
            this.tabBackground.PanelType = ObroVik.AddIns.AdxControls.PanelType.Type1;
            this.tabBackground.Size = new System.Drawing.Size(1, 0);
            this.tabBackground.TabIndex = 0;
            this.tabBackground.Tag = "1";
            // 
            // tabFont
            // 
            this.tabFont.BackColor = System.Drawing.Color.Transparent;
            this.tabFont.Location = new System.Drawing.Point(0, 36);
            this.tabFont.MaximumSize = new System.Drawing.Size(1, 0);
            this.tabFont.Name = "tabFont";
            this.tabFont.PanelType = ObroVik.AddIns.AdxControls.PanelType.Type1;
            this.tabFont.Size = new System.Drawing.Size(1, 0);
            this.tabFont.TabIndex = 1;
            this.tabFont.Tag = "0";
            // 
            // calculateItemMin
            // 
            this.calculateItemMin.ButtonPasteEnable = true;
            this.calculateItemMin.ItemBottomLineVisible = false;
            this.calculateItemMin.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemMin.ItemLabel = "MIN:";
            this.calculateItemMin.ItemPasteLabel = "Paste:";
            this.calculateItemMin.ItemValue = "0";
            this.calculateItemMin.ItemValueIndend = 6;
            this.calculateItemMin.Location = new System.Drawing.Point(13, 398);
            this.calculateItemMin.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemMin.Name = "calculateItemMin";
            this.calculateItemMin.PasteBottonWidth = 59;
            this.calculateItemMin.Size = new System.Drawing.Size(355, 29);
            this.calculateItemMin.TabIndex = 185;
            this.calculateItemMin.Visible = false;
            this.calculateItemMin.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemMin.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // calculateItemMax
            // 
            this.calculateItemMax.ButtonPasteEnable = true;
            this.calculateItemMax.ItemBottomLineVisible = true;
            this.calculateItemMax.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemMax.ItemLabel = "MAX:";
            this.calculateItemMax.ItemPasteLabel = "Paste:";
            this.calculateItemMax.ItemValue = "0";
            this.calculateItemMax.ItemValueIndend = 6;
            this.calculateItemMax.Location = new System.Drawing.Point(13, 368);
            this.calculateItemMax.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemMax.Name = "calculateItemMax";
            this.calculateItemMax.PasteBottonWidth = 59;
            this.calculateItemMax.Size = new System.Drawing.Size(355, 29);
            this.calculateItemMax.TabIndex = 184;
            this.calculateItemMax.Visible = false;
            this.calculateItemMax.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemMax.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // calculateItemAverageA
            // 
            this.calculateItemAverageA.ButtonPasteEnable = true;
            this.calculateItemAverageA.ItemBottomLineVisible = true;
            this.calculateItemAverageA.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemAverageA.ItemLabel = "AVERAGEA:";
            this.calculateItemAverageA.ItemPasteLabel = "Paste:";
            this.calculateItemAverageA.ItemValue = "0";
            this.calculateItemAverageA.ItemValueIndend = 6;
            this.calculateItemAverageA.Location = new System.Drawing.Point(13, 308);
            this.calculateItemAverageA.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemAverageA.Name = "calculateItemAverageA";
            this.calculateItemAverageA.PasteBottonWidth = 59;
            this.calculateItemAverageA.Size = new System.Drawing.Size(355, 29);
            this.calculateItemAverageA.TabIndex = 187;
            this.calculateItemAverageA.Visible = false;
            this.calculateItemAverageA.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemAverageA.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // calculateItemAverage
            // 
            this.calculateItemAverage.ButtonPasteEnable = true;
            this.calculateItemAverage.ItemBottomLineVisible = true;
            this.calculateItemAverage.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemAverage.ItemLabel = "AVERAGE:";
            this.calculateItemAverage.ItemPasteLabel = "Paste:";
            this.calculateItemAverage.ItemValue = "0";
            this.calculateItemAverage.ItemValueIndend = 6;
            this.calculateItemAverage.Location = new System.Drawing.Point(13, 278);
            this.calculateItemAverage.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemAverage.Name = "calculateItemAverage";
            this.calculateItemAverage.PasteBottonWidth = 59;
            this.calculateItemAverage.Size = new System.Drawing.Size(355, 29);
            this.calculateItemAverage.TabIndex = 183;
            this.calculateItemAverage.Visible = false;
            this.calculateItemAverage.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemAverage.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // calculateItemCountA
            // 
            this.calculateItemCountA.ButtonPasteEnable = true;
            this.calculateItemCountA.ItemBottomLineVisible = true;
            this.calculateItemCountA.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemCountA.ItemLabel = "COUNTA:";
            this.calculateItemCountA.ItemPasteLabel = "Paste:";
            this.calculateItemCountA.ItemValue = "0";
            this.calculateItemCountA.ItemValueIndend = 6;
            this.calculateItemCountA.Location = new System.Drawing.Point(13, 218);
            this.calculateItemCountA.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemCountA.Name = "calculateItemCountA";
            this.calculateItemCountA.PasteBottonWidth = 59;
            this.calculateItemCountA.Size = new System.Drawing.Size(355, 29);
            this.calculateItemCountA.TabIndex = 186;
            this.calculateItemCountA.Visible = false;
            this.calculateItemCountA.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemCountA.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // calculateItemCount
            // 
            this.calculateItemCount.ButtonPasteEnable = true;
            this.calculateItemCount.ItemBottomLineVisible = true;
            this.calculateItemCount.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemCount.ItemLabel = "COUNT:";
            this.calculateItemCount.ItemPasteLabel = "Paste:";
            this.calculateItemCount.ItemValue = "0";
            this.calculateItemCount.ItemValueIndend = 6;
            this.calculateItemCount.Location = new System.Drawing.Point(13, 188);
            this.calculateItemCount.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemCount.Name = "calculateItemCount";
            this.calculateItemCount.PasteBottonWidth = 59;
            this.calculateItemCount.Size = new System.Drawing.Size(355, 29);
            this.calculateItemCount.TabIndex = 182;
            this.calculateItemCount.Visible = false;
            this.calculateItemCount.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemCount.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // calculateItemSum
            // 
            this.calculateItemSum.ButtonPasteEnable = true;
            this.calculateItemSum.ItemBottomLineVisible = true;
            this.calculateItemSum.ItemColor = System.Drawing.Color.WhiteSmoke;
            this.calculateItemSum.ItemLabel = "SUM:";
            this.calculateItemSum.ItemPasteLabel = "Paste:";
            this.calculateItemSum.ItemValue = "0";
            this.calculateItemSum.ItemValueIndend = 6;
            this.calculateItemSum.Location = new System.Drawing.Point(13, 158);
            this.calculateItemSum.Margin = new System.Windows.Forms.Padding(0);
            this.calculateItemSum.Name = "calculateItemSum";
            this.calculateItemSum.PasteBottonWidth = 59;
            this.calculateItemSum.Size = new System.Drawing.Size(355, 29);
            this.calculateItemSum.TabIndex = 181;
            this.calculateItemSum.Visible = false;
            this.calculateItemSum.ButtonVisibleChanged += new _TalraRen.Sum_By_Color.CalculateItem.ButtonVisibleChangedEventHandler(this.calculateItemSum_ButtonVisibleChanged);
            this.calculateItemSum.PasteClick += new System.EventHandler(this.calculateItem_PasteClick);
            // 
            // buttonPaste
            // 
            this.buttonPaste.Badge = -1;
            this.buttonPaste.BadgeImage = null;
            this.buttonPaste.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPaste.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Type1;
            this.buttonPaste.DisabledBadgeImage = null;
            this.buttonPaste.DisabledImage = null;
            this.buttonPaste.DisabledImageSprite = null;
            this.buttonPaste.DisableTableStyle = false;
            this.buttonPaste.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonPaste.Image = null;
            this.buttonPaste.ImageSprite = null;
            this.buttonPaste.Location = new System.Drawing.Point(277, 451);
            this.buttonPaste.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(90, 24);
            this.buttonPaste.TabIndex = 6;
            this.buttonPaste.Tag = "30";
            this.buttonPaste.Text = "Paste results …";
            this.buttonPaste.Visible = false;
            this.buttonPaste.WithArrow = false;
            this.buttonPaste.Click += new System.EventHandler(this.onButtonPaste_Click);
            this.buttonPaste.LocationChanged += new System.EventHandler(this.buttonPaste_LocationChanged);
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Badge = -1;
            this.buttonCalculate.BadgeImage = null;
            this.buttonCalculate.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCalculate.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Type3;
            this.buttonCalculate.DisabledBadgeImage = null;
            this.buttonCalculate.DisabledImage = null;
            this.buttonCalculate.DisabledImageSprite = null;
            this.buttonCalculate.DisableTableStyle = false;
            this.buttonCalculate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCalculate.Image = null;
            this.buttonCalculate.ImageSprite = null;
            this.buttonCalculate.Location = new System.Drawing.Point(277, 4);
            this.buttonCalculate.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(90, 24);
            this.buttonCalculate.TabIndex = 5;
            this.buttonCalculate.Tag = "30";
            this.buttonCalculate.Text = "Calculate";
            this.buttonCalculate.WithArrow = false;
            this.buttonCalculate.Click += new System.EventHandler(this.onButtonCalculate_Click);
            // 
            // checkBoxAutoCalculate
            // 
            this.checkBoxAutoCalculate.AutoSize = true;
            this.checkBoxAutoCalculate.Location = new System.Drawing.Point(92, 33);
            this.checkBoxAutoCalculate.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxAutoCalculate.Name = "checkBoxAutoCalculate";
            this.checkBoxAutoCalculate.Size = new System.Drawing.Size(210, 19);
            this.checkBoxAutoCalculate.TabIndex = 4;
            this.checkBoxAutoCalculate.Text = "Recalculate when selection changes";
            this.checkBoxAutoCalculate.UseDefaultStyle = true;
            this.checkBoxAutoCalculate.Visible = false;
            this.checkBoxAutoCalculate.CheckedChanged += new System.EventHandler(this.onCheckBoxAutoCalculate_CheckedChanged);
            // 
            // textBoxCellColor
            // 
            this.textBoxCellColor.AllowOnlyNumbers = false;
            this.textBoxCellColor.AutoResetErrorMode = true;
            this.textBoxCellColor.AutoScroll = false;
            this.textBoxCellColor.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxCellColor.Location = new System.Drawing.Point(147, 4);
            this.textBoxCellColor.MaxLength = 32767;
            this.textBoxCellColor.Multiline = false;
            this.textBoxCellColor.Name = "textBoxCellColor";
            this.textBoxCellColor.NullValue = null;
            this.textBoxCellColor.PasswordChar = '\0';
            this.textBoxCellColor.Placeholder = null;
            this.textBoxCellColor.ReadOnly = false;
            this.textBoxCellColor.ShortcutsEnabled = true;
            this.textBoxCellColor.ShowButtonsOnlyFocused = false;
            this.textBoxCellColor.Size = new System.Drawing.Size(117, 24);
            this.textBoxCellColor.TabIndex = 1;
            this.textBoxCellColor.UseDefaultStyle = true;
            this.textBoxCellColor.TextChanged += new System.EventHandler(this.textBoxCellColor_TextChanged);
            this.textBoxCellColor.Enter += new System.EventHandler(this.textBoxCellColor_Enter);
            this.textBoxCellColor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onTextBoxCellColor_KeyDown);
            this.textBoxCellColor.Leave += new System.EventHandler(this.textBoxCellColor_Leave);
            // 
            // labelPickCell
            // 
            this.labelPickCell.AutoSize = true;
            this.labelPickCell.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelPickCell.LabelType = ObroVik.AddIns.AdxControls.LabelType.Type1;
            this.labelPickCell.Location = new System.Drawing.Point(12, 8);
            this.labelPickCell.Margin = new System.Windows.Forms.Padding(0);
            this.labelPickCell.Name = "labelPickCell";
            this.labelPickCell.Size = new System.Drawing.Size(124, 15);
            this.labelPickCell.TabIndex = 161;
            this.labelPickCell.Text = "Pick any cell with color:";
            // 
            // OnlyOneColorPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.checkBoxPasteAsFormula);
            this.Controls.Add(this.panelMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OnlyOneColorPanel";
            this.Size = new System.Drawing.Size(379, 547);
            this.MouseLeave += new System.EventHandler(this.OnlyOneColorPanel_MouseLeave);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion



    }
}
