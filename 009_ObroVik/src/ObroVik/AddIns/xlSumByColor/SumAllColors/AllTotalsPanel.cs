/*
 * Shows per-color totals of an Excel range in a table and lets the user pick font or background
 * color, pick a total type, recalculate, sort and paste the results. State lives in the owner
 * pane's SbcModel, and the work is delegated to an sbcController. Model callbacks such as
 * pasteEnableChanged and currentTotalTypeChanged push changes back into the controls, and
 * changeSizes then re-lays them out. Owner must be set through Initialize or Owner, and the
 * controller through setController, before the handlers that use Model or Controller run. The
 * initializationProcess flag stops control changes made from code from being written back into the
 * model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Common;

using Label = ObroVik.AddIns.AdxControls.Label;
using TabControl = ObroVik.AddIns.AdxControls.TabControl;
using TabPage = ObroVik.AddIns.AdxControls.TabPage;
using Button = ObroVik.AddIns.AdxControls.Button;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;
using LinkLabel = ObroVik.AddIns.AdxControls.LinkLabel;

using xlRange = Microsoft.Office.Interop.Excel.Range;
using Excel2 = Microsoft.Office.Interop.Excel;
using xlWorkbook = Microsoft.Office.Interop.Excel.Workbook;
using RadioButton = ObroVik.AddIns.AdxControls.RadioButton;
using ObroVik.AddIns.xlSumByColor.Localization;
using ObroVik.AddIns.Controllers;
using _TalraRen;

using ObroVik.AddIns.xlSumByColor.SumOneColor;
using strings = ObroVik.AddIns.xlSumByColor.Localization.strings;
namespace ObroVik.AddIns.xlSumByColor.SumAllColors
{
    /// <summary>
    /// User control hosted by a SumAllColorsTaskPane; it reads and writes the model reached through
    /// that owner instead of keeping its own copy.
    /// </summary>
    [ComVisible(false)]
    internal class AllTotalsPanel : UserControl
    {
        /// <summary>
        /// Pixel height handed out for every table row by onTable_NodeHeightNeeded; it is not
        /// scaled by DPI here.
        /// </summary>
        private int defaultRowHeight = 30;
        /// <summary>
        /// Holds -1 until DPI is assigned, and while it is -1 the DPI getter falls back to
        /// DPIUtils.DPI.
        /// </summary>
        private int dpi = -1;


        protected bool inProgress = false;   // Флаг выполнения операции
        /// <summary>
        /// Set while InitControlsState or Initialize is running; handlers that check it skip
        /// writing to Model, so control values set from the model are not echoed back.
        /// </summary>
        private bool initializationProcess = false;

        /// <summary>
        /// Hosting pane; Model, RangeControllerItem and the calculate handler dereference it
        /// directly, so it must be assigned before they are used.
        /// </summary>
        private SumAllColorsTaskPane owner = null;
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.Panel panelRange;
        private CheckBox checkBoxAutoCalculate;
        private Button buttonCalculate;
        public Table table;
        private TableColumn tableColumnValue;
        private TableColumn tableColumnColor;
        private TableColumn tableColumnActionType;
        private Button buttonSort;
        private Button buttonPaste;
        private TableColumn tableColumnTotalType;
        internal TabControl tabControlColorType;
        internal TabPage tabBackground;
        internal TabPage tabFont;
        private Label labelResultFor;
        private TableColumn tableColumnIndent;
        private LinkLabel labelCalculatedRange;
        internal ComboBox comboBoxTotalType;
        private CheckBox checkBoxPasteAsFormula;
        private Button buttonPasteResults;

        /// <summary>
        /// Assigned only through setController; several handlers skip their work while it is null.
        /// </summary>
        private sbcController _controller = null;

        [Browsable(false)]
        public int DPI
        {
            get
            {
                if (dpi == -1)
                    return Convert.ToInt32(DPIUtils.DPI);
                else
                    return dpi;
            }
            set
            {
                // Assigning the current value returns early so no relayout happens; a new value
                // re-runs changeSizes with the new scale.
                if (dpi == value)
                    return;

                dpi = value;
                changeSizes();
            }
        }

        /// <summary>
        /// Cached in OnHandleCreated so the finally block of onButtonCalculate_Click can post msgId
        /// back to this control.
        /// </summary>
        protected IntPtr thisHandle = IntPtr.Zero;
        /// <summary>
        /// Private message id this control posts to itself to mark the end of a calculation.
        /// </summary>
        protected int msgId = 0x434;

        protected override void WndProc(ref Message m)
        {
            // DoEvents runs first, while inProgress is still true, so clicks queued during a long
            // calculation reach onButtonCalculate_Click and return at its guard; only after they
            // are flushed is the flag cleared.
            if (m.Msg == msgId)
            {
                System.Windows.Forms.Application.DoEvents();
                inProgress = false;
            }

            base.WndProc(ref m);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            thisHandle = this.Handle;
        }

        public AllTotalsPanel()
        {

            // Controls must exist before applyLanguage sets their texts, and the DPI relocation
            // runs last so it sees the finished control set.
            this.InitializeComponent();
            applyLanguage();
            buttonSort.ImageSprite = DPISprites.Reverse;
            DPIUtils.RelocateDPIManually(this, true);
        }

        public SelectRangeControllerItem RangeControllerItem
        {
            get
            {
                // Throws if Owner has not been set yet.
                return owner.selectRangeControllerItem;
            }
        }

        public void ResizeResultsTree()
        {
            changeSizes();
        }

        private void applyLanguage()
        {
            this.buttonPasteResults.Text = ui.btnPaste;
            this.tabFont.Text = ui.rbFont;
            this.tabBackground.Text = ui.rbBackground;
            this.buttonCalculate.Text = ui.btnCalculate;
            this.checkBoxAutoCalculate.Text = ui.cheAutoCalculate;

            buttonSort.SetTooltip(ui.btnSortToolTip);
            buttonPaste.Text = ui.btnPasteOneValue;
            this.checkBoxPasteAsFormula.Text = ui.checkBoxInsertAsFormula;
            // Items are appended in Sum, Count, CountA, CountColor, Avg, AvgA, AvgColor, Max, Min
            // order; selectTypeControl and onComboBoxTotalType_SelectedIndexChanged cast between
            // combo index and TotalType, so this order has to match the enum's numeric order.
            this.comboBoxTotalType.Items.Add(ui.SumResultCaption);
            this.comboBoxTotalType.Items.Add(ui.CountResultCaption);
            this.comboBoxTotalType.Items.Add(ui.CountAResultCaption);
            this.comboBoxTotalType.Items.Add(ui.CountColorResultCaption);
            this.comboBoxTotalType.Items.Add(ui.AverageResultCaption);
            this.comboBoxTotalType.Items.Add(ui.AverageAResultCaption);
            this.comboBoxTotalType.Items.Add(ui.AverageColorResultCaption);
            this.comboBoxTotalType.Items.Add(ui.MaxResultCaption);
            this.comboBoxTotalType.Items.Add(ui.MinResultCaption);
        }

        /// <summary>
        /// Lays out controls for the current width, height and DPI, and sizes the table to its row
        /// count within the space left under the total type combo.
        /// </summary>
        private void changeSizes()
        {
            try
            {
                this.SuspendLayout();

                // The owner pane is re-laid out first so this panel's size is current before it is
                // used below.
                if (this.owner != null)
                {
                    this.owner.mainTemplate.UpdateAutoScrollSize();
                    owner.changeSizes();
                }

                int rowSize12 = ObroVik.AddIns.Common.DPIUtils.GetDPISize(12, DPI);
                int k14 = ObroVik.AddIns.Common.DPIUtils.GetDPISize(14, DPI);
                int k30 = ObroVik.AddIns.Common.DPIUtils.GetDPISize(30, DPI);
                int panelRightIndent = ObroVik.AddIns.Common.DPIUtils.GetDefaultPanelRightIndent(DPI);


                // Right-aligns both buttons against the scaled panel indent on the current width.
                buttonCalculate.Location = new Point(this.Width - panelRightIndent - buttonCalculate.Width, buttonCalculate.Location.Y);
                buttonSort.Location = new Point(this.Width - panelRightIndent - buttonSort.Width, buttonSort.Location.Y);
                this.tableColumnColor.Width = DPIUtils.GetDPISize(60, DPI);

                int TableHeight;
                // Space available for the table: panel height minus the combo's bottom edge, the
                // paste button height and four scaled 14-unit gaps.
                int panelTableHeight = this.Height - this.comboBoxTotalType.Location.Y - this.comboBoxTotalType.Height - this.buttonPasteResults.Height - k14 * 4;
                int calcHeight = 0;
                // Each row takes k30 plus one pixel. With k30 = 30 and 5 nodes that gives 155, and
                // an empty table gets two 12-unit rows instead.
                int calcMinValueHeight = this.table.Nodes.Count > 0 ? k30 * this.table.Nodes.Count + this.table.Nodes.Count : rowSize12 * 2;
                if (calcMinValueHeight <= panelTableHeight)
                    calcHeight = calcMinValueHeight;
                else
                    calcHeight = panelTableHeight;
                // Sets a floor of one to three rows. If 5 rows are clamped to 60 available pixels,
                // the height is raised again to 3 × 30 = 90, so the table can overrun the space
                // measured above.
                int minRowHeight = (this.table.Nodes.Count >= 3 ? 3 : (this.table.Nodes.Count >= 2 ? 2 : 1));
                if (calcHeight < k30 * minRowHeight)
                    calcHeight = k30 * minRowHeight;

                TableHeight = calcHeight;
                // Width runs from the table's left edge to the calculate button's right edge
                // inclusive, hence the +1.
                this.table.Size = new Size(this.buttonCalculate.Right - this.table.Left + 1, TableHeight);
                // Paste button sits under the table, right-aligned with it, with a scaled 40-unit
                // gap.
                this.buttonPasteResults.Location = new Point(this.table.Left + this.table.Width - this.buttonPasteResults.Width, this.table.Top + this.table.Height + DPIUtils.GetDPISize(40, DPI));

                UpdatecheckBoxPasteAsFormulaLocation();

                this.comboBoxTotalType.Location = new Point(this.buttonCalculate.Location.X - DPIUtils.GetDPISize(32, DPI), this.comboBoxTotalType.Location.Y);

                // Overrides the visibility that pasteEnableChanged set: the paste button stays
                // hidden while the table has no rows.
                buttonPasteResults.Visible = this.table.Nodes.Count > 0;

                if (table.Visible)
                {
                    // Value column takes whatever width the indent and color columns leave, less
                    // 12 pixels.
                    this.tableColumnValue.Width = this.table.Width - this.tableColumnIndent.Width - this.tableColumnColor.Width - 12;
                }
            }
            finally
            {
                // Resuming in finally keeps layout from staying suspended when an exception is
                // thrown above.
                this.ResumeLayout();
            }
        }

        public void on_SizeChanged(object sender, EventArgs e)
        {
            changeSizes();
        }


        #region Public Members


        internal SumAllColorsTaskPane Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        internal sbcController Controller
        {
            get { return this._controller; }
        }

        internal void SetShownFocus()
        {
            this.buttonCalculate.Focus();
        }

        public void Initialize(Object owner)
        {

            this.initializationProcess = true;

            try
            {
                // The as cast leaves Owner null when the argument is not a SumAllColorsTaskPane.
                this.Owner = owner as SumAllColorsTaskPane;


                this.SuspendLayout();
                this.Dock = System.Windows.Forms.DockStyle.Fill;

                this.ResumeLayout();

            }
            finally
            {
                this.initializationProcess = false;
            }

        }


        internal virtual void onTextBoxRange_ButtonClick(object sender, EventArgs e)
        {
            // A true result from the launch check aborts the range request.
            if (AddinManager.LaunchConditionsCheck())
                return;

            if (Controller != null)
                Controller.GetRangeForTotals(Owner);

        }

        private IntPtr _XLDESK_Handle = IntPtr.Zero;

        public IntPtr XLDESK_Handle
        {
            get { return _XLDESK_Handle; }
            set
            {
                // Logs the handle in hex; the cast to int applies to the logged value only.
                adxUtils.WriteLine("@@@ " + string.Format("Set XLDESK_Handle {0:X}", (int)value));
                _XLDESK_Handle = value;
            }
        }

        #endregion

        internal void setController(sbcController cont)
        {
            this._controller = cont;
        }

        public Table TotalsTreeList
        {
            get { return this.table; }
        }

        public TableColumn ValueColumn
        {
            get { return this.tableColumnValue; }
        }

        public TableColumn ColorColumn
        {
            get { return this.tableColumnColor; }
        }

        public IntPtr TaskPaneHandle
        {
            get
            {
                if (this.owner != null)
                    return (this.owner as Form).Handle;
                else
                    return IntPtr.Zero;
            }
        }
        public Boolean TaskPaneEnable
        {
            get
            {
                if (this.owner != null)
                    return (this.owner as Form).Enabled;
                else
                    return false;
            }
            set
            {
                // Without an owner the assignment is silently ignored.
                if (this.owner != null)
                    this.owner.Enabled = value;
            }
        }
        public Boolean TaskPaneActive
        {
            get
            {
                return (this.owner != null) && (this.owner.Active);

            }
        }

        public void JustCalculated(ObroVik.AddIns.Controllers.SelectRangeControllerItem item)
        {
            // In manual mode the Calculate button is re-enabled through the model after a run; in
            // auto mode CalculateEnable is left as it is.
            if (Controller != null && !Controller.Model.AutoCalculation)
                this.owner._sbcModel.CalculateEnable = true;
        }

        internal void SetCalcResult(SumByColorArrayResult CalcResult, xlRange range)
        {
            // Result and range are stored only when the model exists; the range is wrapped in a
            // RangeWrapper before it is stored.
            if (this.owner._sbcModel != null)
            {
                this.owner._sbcModel.CalcResult = CalcResult;
                this.owner._sbcModel.CalculatedRange = new RangeWrapper(range, false);
            }
        }

        public SbcModel Model
        {
            get { return this.owner._sbcModel; }
        }


        /// <summary>
        /// Copies model state into the controls under initializationProcess. Any color type other
        /// than Font or Background selects the Font tab.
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
                        case ColorType.Font:
                            this.tabControlColorType.ActiveTab = tabFont;
                            break;
                        case ColorType.Background:
                            this.tabControlColorType.ActiveTab = tabBackground;
                            break;

                        default:
                            this.tabControlColorType.ActiveTab = tabFont;
                            break;
                    }

                    this.selectTypeControl(Model.CurrentTotalType);

                    checkBoxAutoCalculate.Checked = Model.AutoCalculation;

                    // Force disable insertion as formula if unavailable.
                    if (Model.InsertResultAsFormula && !AddinModule.UseVBA)
                        Model.InsertResultAsFormula = false;
                    // The CheckedChanged handler of this box does not check initializationProcess,
                    // so this assignment can write InsertResultAsFormula back, ANDed with UseVBA.
                    this.checkBoxPasteAsFormula.Checked = Model.InsertResultAsFormula;
                }
            }
            finally
            {
                initializationProcess = false;
            }

        }
        /// <summary>
        /// One flag drives the whole results area: the buttons' enabled state, the visibility of
        /// the table, combo, tabs and labels, and the range caption.
        /// </summary>
        public void pasteEnableChanged(SbcModel m, ModelEventArgs e)
        {
            this.buttonPaste.Enabled = m.PasteEnable;
            this.buttonPasteResults.Enabled = m.PasteEnable;
            this.buttonSort.Enabled = m.PasteEnable;
            this.checkBoxPasteAsFormula.Enabled = m.PasteEnable;

            if (m.PasteEnable)
                this.labelCalculatedRange.Text = string.Format("\"{0}\"", Model.CalculatedRange.LocalAddress);
            else
                this.labelCalculatedRange.Text = string.Format("\"{0}\"", string.Empty);

            this.comboBoxTotalType.Visible = m.PasteEnable;
            this.table.Visible = m.PasteEnable;
            this.buttonPasteResults.Visible = m.PasteEnable;
            // The formula option is shown only next to a visible paste button and only in VBA
            // mode.
            this.checkBoxPasteAsFormula.Visible = this.buttonPasteResults.Visible && AddinModule.UseVBA;
            this.labelResultFor.Visible = m.PasteEnable;
            this.labelCalculatedRange.Visible = m.PasteEnable;

            this.tabControlColorType.Visible = m.PasteEnable;
        }

        public void autoCalculationChanged(SbcModel m, ModelEventArgs e)
        {
            checkBoxAutoCalculate.Checked = m.AutoCalculation;
            buttonCalculate.Enabled = m.CalculateEnable;

        }

        public void currentColorTypeChanged(SbcModel m, ModelEventArgs e)
        {
            // Recomputes the displayed results for the new color type, then re-lays out because
            // the row count may differ.
            Controller.RefreshCalcResult("currentColorTypeChanged");
            this.on_SizeChanged(this, new EventArgs());
        }

        public void currentTotalTypeChanged(SbcModel m, ModelEventArgs e)
        {
            Controller.RefreshCalcResult("currentTotalTypeChanged");
            selectTypeControl(Model.CurrentTotalType);
            this.on_SizeChanged(this, new EventArgs());
        }
        public void fullRefresh(SbcModel model)
        {
        }

        /// <summary>
        /// Guards against re-entry with inProgress. Every exit path, the early returns included,
        /// passes through the finally that posts msgId, and WndProc clears the flag when that
        /// message arrives.
        /// </summary>
        private void onButtonCalculate_Click(object sender, EventArgs e)
        {
            if (inProgress)
                return;

            try
            {
                inProgress = true;

                if (AddinManager.LaunchConditionsCheck())
                    return;

                if (AddinManager.BreakWhenExcel2007FormatConditionWarning())
                    return;

                if (Controller != null)
                {

                    // In VBA mode, if the IxneNexMacroAvailable check fails, the xlam add-in is
                    // unregistered and reinstalled, and UseVBA takes the install result. If the
                    // install fails, the formula option is switched off in the model.
                    if (AddinModule.UseVBA && !XlamAddinUtils.IxneNexMacroAvailable(AddinModule.GetProgIDWithTimeStamp()))
                    {
                        XlamAddinUtils.UnregisterXlamAddin();
                        AddinModule.UseVBA = XlamAddinUtils.InstallXlamAddin(AddinImages.sum_all_colors_all_16_64,
                            strings.ProductNameShort, AddinModule.GetProgIDWithTimeStamp(), false);

                        if (Model.InsertResultAsFormula && !AddinModule.UseVBA)
                            Model.InsertResultAsFormula = false;
                    }

                    // The range COM object is released in the inner finally even when the
                    // calculation throws.
                    xlRange range = owner.selectRangeControllerItem.GetDataRange();
                    try
                    {
                        Controller.DoSumByColorWithProgress(CallSource.TaskPaneButton, range);

                        // Re-selects the source range in Excel after the calculation.
                        if (range != null)
                            ObroVik.AddIns.XL.adxRangeUtils.SelectRange(range);

                        // A non-empty controller warning is shown to the user once the run
                        // completes.
                        if (Controller.Warning.Length > 0)
                        {
                            Messages.ShowInformation(AddinImages.sum_all_colors_all_16_64, Controller.Warning, strings.ProductNameShort, "");
                        }


                    }
                    finally
                    {
                        if (range != null)
                        {
                            Marshal.ReleaseComObject(range);
                            range = null;
                        }
                    }

                }

                // Re-layout after the results change; it also runs when no controller is set.
                changeSizes();
            }
            finally
            {
                // Clearing inProgress is deferred to WndProc through this posted message instead
                // of being done here.
                ObroVik.NativeMethods.WinAPI.PostMessage(this.thisHandle, this.msgId, IntPtr.Zero, IntPtr.Zero);
            }
        }


        /// <summary>
        /// Per-cell paint setup. The indent column draws plain, the color column shows the swatch
        /// for each node's ColorData, and the value column turns bold while pushed.
        /// </summary>
        private void onTable_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            e.DrawFocusRect = false;

            if (e.Column == this.tableColumnIndent)
            {
                e.DrawRowBorders = false;
                e.Style.ChangeBackColor(e.Style.GetBackColor(ObroVik.AddIns.Styles.ControlState.Normal));
            }

            if (e.Column == this.ColorColumn)
            {
                e.DrawRowBorders = false;

                if (this.tabControlColorType.ActiveTab == tabFont)
                    e.Style.ChangeFontStyle(FontStyle.Bold);

            // The color data is stored in the node's Value column, not in the Color column being
            // drawn.
            ColorData cData = (ColorData)e.Node.GetValue(ValueColumn);

                // Excel colors are OLE values, converted here with ColorTranslator.FromOle.
                System.Drawing.Color col = ColorTranslator.FromOle((int)cData.Color);

                // Background mode fills the cell with the color and paints the text in the same
                // color so only the swatch shows; a white swatch gets a border so it stays
                // visible.
                if (cData.colorType == ColorType.Background)
                {
                    e.ContentPaddings = new Padding(0, 0, 0, 1);

                    e.Style.ChangeBackColor(col);
                    e.Style.ChangeForeColor(col);

                if (col == System.Drawing.Color.White)
                    e.DrawContentBorder = true;
                else
                    e.DrawContentBorder = false;
                }
                else
                {
                    // Font mode draws larger text in the color on the normal background; white
                    // text would vanish, so a pattern image is drawn behind it, the 2x version
                    // from 192 DPI up.
                    e.Style.ChangeFontSize(20);
                    e.Style.ChangeForeColor(col);
                    e.Style.ChangeBackColor(e.Style.GetBackColor(ObroVik.AddIns.Styles.ControlState.Normal));

                if (col == System.Drawing.Color.White)
                {
                    e.CellBackgroundImage = (DPI >= 192) ? AddinImages.pattern_2x : AddinImages.pattern;
                    e.DrawImage = true;
                }
                else
                {
                    e.ContentPaddings = new Padding(0, 2, 0, 2);
                    e.DrawImage = false;
                }
            }

                // While pushed the color cell hides its text, leaving only the cell's button
                // visible.
                if (e.State == ObroVik.AddIns.Styles.ControlState.Pushed)
                {
                    e.ContentPaddings = new Padding(0, 2, 0, 2);
                    e.DrawText = false;
                }

            }


            if (e.Column == this.ValueColumn)
            {
                e.Style.ChangeBackColor(e.Style.GetBackColor(ObroVik.AddIns.Styles.ControlState.Normal));
                if (e.State == ObroVik.AddIns.Styles.ControlState.Pushed)
                    e.Style.ChangeFontStyle(FontStyle.Bold);
                else
                    e.Style.ChangeFontStyle(FontStyle.Regular);
            }
        }



        /// <summary>
        /// Enabled state of Calculate is read back from the model after the change, so it depends
        /// on the model's rules, not directly on the box.
        /// </summary>
        private void onCheckBoxAutoCalculate_CheckedChanged(object sender, EventArgs e)
        {
            if (!initializationProcess)
            {
                Model.AutoCalculation = checkBoxAutoCalculate.Checked;
                buttonCalculate.Enabled = Model.CalculateEnable;
            }
        }

        /// <summary>
        /// Disables the owner pane during the paste and re-enables it in finally even if the paste
        /// throws. It passes no node, whereas onTable_ColumnButtonClick passes the clicked node.
        /// </summary>
        private void onButtonPaste_Click(object sender, EventArgs e)
        {
            if (Controller != null)
            {
                try
                {
                    adxUtils.EnableControl(this.owner, false);
                    Controller.Paste(this.buttonPasteResults, null);
                }
                finally
                {
                    adxUtils.EnableControl(this.owner, true);
                }

            }
        }



        private void onRadio_CheckedChanged(object sender, EventArgs e)
        {
            adxUtils.WriteLine("@@@ rbFontBackground_CheckedChanged");

            // Only the radio button being checked writes; its Tag string is parsed as the
            // ColorType value.
            if (!initializationProcess)
                if ((sender as RadioButton).Checked)
                    Model.CurrentColorType = (ColorType)Convert.ToInt32((sender as RadioButton).Tag);
        }


        private void selectTypeControl(TotalType ttype)
        {
            // Relies on combo item order matching TotalType values; setting the index raises
            // SelectedIndexChanged.
            comboBoxTotalType.SelectedIndex = (int)ttype;
        }

        /// <summary>
        /// Returns the type of the first selected node among nodes 0 to 8 in fixed order, or Sum
        /// when none is selected. It expects at least nine nodes.
        /// </summary>
        private TotalType getTypeFromControl(Table table)
        {
            if (table.Nodes[0].Selected)
                return TotalType.Sum;
            if (table.Nodes[1].Selected)
                return TotalType.Count;
            if (table.Nodes[2].Selected)
                return TotalType.CountA;
            if (table.Nodes[3].Selected)
                return TotalType.CountColor;
            if (table.Nodes[4].Selected)
                return TotalType.Avg;
            if (table.Nodes[5].Selected)
                return TotalType.AvgA;
            if (table.Nodes[6].Selected)
                return TotalType.AvgColor;
            if (table.Nodes[7].Selected)
                return TotalType.Max;
            if (table.Nodes[8].Selected)
                return TotalType.Min;
            return TotalType.Sum;

        }

        private void onTabControl_TabChanged(object sender, EventArgs e)
        {
            if (initializationProcess)
                return;
            // The value comes from the combo's index, cast to TotalType, not from the tab control.
            Model.CurrentTotalType = (TotalType)this.comboBoxTotalType.SelectedIndex;
        }


        private void onButtonSort_Click(object sender, EventArgs e)
        {
            // Anything other than Ascending, including the initial None, becomes Ascending.
            if (ValueColumn.SortOrder == SortOrder.Ascending)
                ValueColumn.SortOrder = SortOrder.Descending;
            else
                ValueColumn.SortOrder = SortOrder.Ascending;
        }

        private void onTable_NodeHeightNeeded(object sender, TableNodeHeightNeededEventArgs e)
        {
            e.Height = defaultRowHeight;
        }

        private void onTable_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            adxUtils.EnableControl(this.owner, false);
            try
            {
                // Pastes only the clicked row, then clears the selection and repaints so no row
                // stays highlighted.
                Controller.Paste(this.buttonPasteResults, e.Node);
                this.table.SelectedNodes = null;
                this.table.Invalidate();
            }
            finally
            {
                adxUtils.EnableControl(this.owner, true);
            }

         }

        private void onTabControlColorType_TabChanged(object sender, EventArgs e)
        {
            if (initializationProcess)
                return;

            // Tab Tag strings hold the ColorType values: "0" on tabFont and "1" on tabBackground
            // in InitializeComponent.
            Model.CurrentColorType = (ColorType)Convert.ToInt32(tabControlColorType.ActiveTab.Tag);
        }

        private void onTableTotalType_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            e.DrawFocusRect = false;
        }

        private void onTableTotalType_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
        }


        private void onTable_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
        }




        private void onLabelCalculatedRange_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Re-selects the last calculated range in Excel; does nothing if no calculation has
            // been stored.
            if (Model.CalculatedRange != null)
                Model.CalculatedRange.Select(false);
        }

        private void onComboBoxTotalType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initializationProcess)
                return;

            TotalType TType = (TotalType)this.comboBoxTotalType.SelectedIndex;

            Model.CurrentTotalType = TType;
        }

        private void checkBoxPasteAsFormula_CheckedChanged(object sender, EventArgs e)
        {
            // The model flag can only become true while VBA is in use, whatever the box shows.
            Model.InsertResultAsFormula = checkBoxPasteAsFormula.Checked && AddinModule.UseVBA;
        }


        private void UpdatecheckBoxPasteAsFormulaLocation()
        {
            // Keeps the checkbox's top four pixels below the paste button's top, with its left
            // edge unchanged.
            checkBoxPasteAsFormula.Location = new Point(checkBoxPasteAsFormula.Left, buttonPasteResults.Top + 4);
        }

        private void buttonPasteResults_LocationChanged(object sender, EventArgs e)
        {
            // Logs the button's index in this control's own Controls collection, then realigns the
            // checkbox after the button moves.
            adxUtils.WriteLine("@@@buttonPasteResults_LocationChanged: " + Controls.IndexOf(this.buttonPasteResults).ToString());
            UpdatecheckBoxPasteAsFormulaLocation();
        }

        private void buttonPasteResults_ParentChanged(object sender, EventArgs e)
        {
            // A new parent can change coordinates, so the checkbox is realigned here too.
            adxUtils.WriteLine("@@@buttonPasteResults_ParentChanged: " + Controls.IndexOf(this.buttonPasteResults).ToString());
            UpdatecheckBoxPasteAsFormulaLocation();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer component container.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Component initialization
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllTotalsPanel));
            this.panelRange = new ObroVik.AddIns.AdxControls.Panel();
            this.comboBoxTotalType = new ObroVik.AddIns.AdxControls.ComboBox();
            this.labelCalculatedRange = new ObroVik.AddIns.AdxControls.LinkLabel();
            this.labelResultFor = new ObroVik.AddIns.AdxControls.Label();
            this.tabControlColorType = new ObroVik.AddIns.AdxControls.TabControl();
            this.tabBackground = new ObroVik.AddIns.AdxControls.TabPage();
            this.tabFont = new ObroVik.AddIns.AdxControls.TabPage();
            this.buttonSort = new ObroVik.AddIns.AdxControls.Button();
            this.table = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnValue = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnIndent = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnColor = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonPaste = new ObroVik.AddIns.AdxControls.Button();
            this.tableColumnActionType = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonCalculate = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxAutoCalculate = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxPasteAsFormula = new ObroVik.AddIns.AdxControls.CheckBox();
            this.buttonPasteResults = new ObroVik.AddIns.AdxControls.Button();
            this.tableColumnTotalType = new ObroVik.AddIns.AdxControls.TableColumn();
            this.panelRange.SuspendLayout();
            this.tabControlColorType.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRange
            // 
            this.panelRange.BackColor = System.Drawing.Color.Transparent;
            this.panelRange.Controls.Add(this.comboBoxTotalType);
            this.panelRange.Controls.Add(this.labelCalculatedRange);
            this.panelRange.Controls.Add(this.labelResultFor);
            this.panelRange.Controls.Add(this.tabControlColorType);
            this.panelRange.Controls.Add(this.buttonSort);
            this.panelRange.Controls.Add(this.table);
            this.panelRange.Controls.Add(this.buttonCalculate);
            this.panelRange.Controls.Add(this.checkBoxAutoCalculate);
            this.panelRange.Controls.Add(this.checkBoxPasteAsFormula);
            this.panelRange.Controls.Add(this.buttonPasteResults);
            this.panelRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRange.Location = new System.Drawing.Point(0, 0);
            this.panelRange.Margin = new System.Windows.Forms.Padding(0);
            this.panelRange.Name = "panelRange";
            this.panelRange.PanelType = ObroVik.AddIns.AdxControls.PanelType.JustPanel;
            this.panelRange.Size = new System.Drawing.Size(356, 501);
            this.panelRange.TabIndex = 8;
            // 
            // comboBoxTotalType
            // 
            this.comboBoxTotalType.AllowDrop = true;
            this.comboBoxTotalType.AllowOnlyNumbers = false;
            this.comboBoxTotalType.AllowPopupWhenTextChanged = true;
            this.comboBoxTotalType.AutoResetErrorMode = true;
            this.comboBoxTotalType.DescriptionWidthPercent = 65;
            this.comboBoxTotalType.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.comboBoxTotalType.IsDropDown = true;
            this.comboBoxTotalType.IsSymbolsTyping = false;
            this.comboBoxTotalType.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxTotalType.Items")));
            this.comboBoxTotalType.Location = new System.Drawing.Point(216, 88);
            this.comboBoxTotalType.MaxLength = 32767;
            this.comboBoxTotalType.MaxPopupItemsCount = 10;
            this.comboBoxTotalType.Name = "comboBoxTotalType";
            this.comboBoxTotalType.PasswordChar = '\0';
            this.comboBoxTotalType.Placeholder = null;
            this.comboBoxTotalType.SelectedIndex = -1;
            this.comboBoxTotalType.ShowDropButton = true;
            this.comboBoxTotalType.Size = new System.Drawing.Size(128, 24);
            this.comboBoxTotalType.TabIndex = 194;
            this.comboBoxTotalType.UseDefaultStyle = true;
            this.comboBoxTotalType.Value = "";
            this.comboBoxTotalType.Visible = false;
            this.comboBoxTotalType.SelectedIndexChanged += new System.EventHandler(this.onComboBoxTotalType_SelectedIndexChanged);
            // 
            // labelCalculatedRange
            // 
            this.labelCalculatedRange.AutoSize = true;
            this.labelCalculatedRange.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelCalculatedRange.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelCalculatedRange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelCalculatedRange.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelCalculatedRange.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelCalculatedRange.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.NormalText;
            this.labelCalculatedRange.Location = new System.Drawing.Point(88, 45);
            this.labelCalculatedRange.Name = "labelCalculatedRange";
            this.labelCalculatedRange.Size = new System.Drawing.Size(41, 21);
            this.labelCalculatedRange.TabIndex = 193;
            this.labelCalculatedRange.TabStop = true;
            this.labelCalculatedRange.Text = "\"A1\"";
            this.labelCalculatedRange.Visible = false;
            this.labelCalculatedRange.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelCalculatedRange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLabelCalculatedRange_LinkClicked);
            // 
            // labelResultFor
            // 
            this.labelResultFor.AutoSize = true;
            this.labelResultFor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelResultFor.LabelType = ObroVik.AddIns.AdxControls.LabelType.NormalText;
            this.labelResultFor.Location = new System.Drawing.Point(11, 45);
            this.labelResultFor.Margin = new System.Windows.Forms.Padding(0);
            this.labelResultFor.Name = "labelResultFor";
            this.labelResultFor.Size = new System.Drawing.Size(67, 21);
            this.labelResultFor.TabIndex = 191;
            this.labelResultFor.Text = "Result for";
            this.labelResultFor.Visible = false;
            // 
            // tabControlColorType
            // 
            this.tabControlColorType.ActiveTabIndex = 0;
            this.tabControlColorType.BackColor = System.Drawing.SystemColors.Control;
            this.tabControlColorType.Controls.Add(this.tabBackground);
            this.tabControlColorType.Controls.Add(this.tabFont);
            this.tabControlColorType.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabControlColorType.Location = new System.Drawing.Point(1, 80);
            this.tabControlColorType.Name = "tabControlColorType";
            this.tabControlColorType.ShowHeader = true;
            this.tabControlColorType.Size = new System.Drawing.Size(148, 35);
            this.tabControlColorType.TabIndex = 189;
            this.tabControlColorType.TabPages.Add(this.tabBackground);
            this.tabControlColorType.TabPages.Add(this.tabFont);
            this.tabControlColorType.TabType = ObroVik.AddIns.AdxControls.TabType.RadioButtons;
            this.tabControlColorType.Visible = false;
            this.tabControlColorType.TabChanged += new System.EventHandler(this.onTabControlColorType_TabChanged);
            // 
            // tabBackground
            // 
            this.tabBackground.BackColor = System.Drawing.Color.Transparent;
            this.tabBackground.Location = new System.Drawing.Point(0, 36);
            this.tabBackground.MaximumSize = new System.Drawing.Size(1, 0);
            this.tabBackground.Name = "tabBackground";
            this.tabBackground.PanelType = ObroVik.AddIns.AdxControls.PanelType.JustPanel;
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
            this.tabFont.PanelType = ObroVik.AddIns.AdxControls.PanelType.JustPanel;
            this.tabFont.Size = new System.Drawing.Size(1, 0);
            this.tabFont.TabIndex = 1;
            this.tabFont.Tag = "0";
            // 
            // buttonSort
            // 
            this.buttonSort.Badge = -1;
            this.buttonSort.BadgeImage = null;
            this.buttonSort.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSort.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageButton;
            this.buttonSort.DisabledBadgeImage = null;
            this.buttonSort.DisabledImage = null;
            this.buttonSort.DisabledImageSprite = null;
            this.buttonSort.DisableTableStyle = false;
            this.buttonSort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonSort.Image = ((System.Drawing.Image)(resources.GetObject("buttonSort.Image")));
            this.buttonSort.ImageSprite = null;
            this.buttonSort.Location = new System.Drawing.Point(320, 42);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new System.Drawing.Size(24, 24);
            this.buttonSort.TabIndex = 5;
            this.buttonSort.Text = null;
            this.buttonSort.Visible = false;
            this.buttonSort.WithArrow = false;
            this.buttonSort.Click += new System.EventHandler(this.onButtonSort_Click);
            // 
            // table
            // 
            this.table.AutoHeightMaxValue = 0;
            this.table.ColumnHeadersVisible = false;
            this.table.Columns.Add(this.tableColumnValue);
            this.table.Columns.Add(this.tableColumnIndent);
            this.table.Columns.Add(this.tableColumnColor);
            this.table.Columns.Add(this.tableColumnActionType);
            this.table.DisableSelectedState = true;
            this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
            this.table.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.table.HighlightedText = null;
            this.table.Location = new System.Drawing.Point(12, 126);
            this.table.Margin = new System.Windows.Forms.Padding(0);
            this.table.MultiSelect = false;
            this.table.Name = "table";
            this.table.ShowBorder = false;
            this.table.Size = new System.Drawing.Size(333, 107);
            this.table.TabIndex = 6;
            this.table.TabStop = false;
            this.table.UseDefaultStyle = true;
            this.table.Visible = false;
            this.table.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTable_FocusedNodeChanged);
            this.table.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.onTable_BeforeDrawNode);
            this.table.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.onTable_ColumnButtonClick);
            this.table.NodeHeightNeeded += new ObroVik.AddIns.AdxControls.TableNodeHeightNeededEventHandler(this.onTable_NodeHeightNeeded);
            // 
            // tableColumnValue
            // 
            this.tableColumnValue.AllowHighlightText = true;
            this.tableColumnValue.AllowSort = true;
            this.tableColumnValue.Caption = "Value";
            this.tableColumnValue.Checked = false;
            this.tableColumnValue.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnValue.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.NormalTextColumn;
            this.tableColumnValue.FieldName = "Value";
            this.tableColumnValue.Fixed = false;
            this.tableColumnValue.FullSizeButtons = false;
            this.tableColumnValue.Image = null;
            this.tableColumnValue.ImageSprite = null;
            this.tableColumnValue.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnValue.Items")));
            this.tableColumnValue.MaxPopupItemsCount = 10;
            this.tableColumnValue.MinimumWidth = 5;
            this.tableColumnValue.NullValue = "";
            this.tableColumnValue.ShowHeaderCheckBox = false;
            this.tableColumnValue.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tableColumnValue.Visible = true;
            this.tableColumnValue.Width = 181;
            // 
            // tableColumnIndent
            // 
            this.tableColumnIndent.AllowHighlightText = true;
            this.tableColumnIndent.AllowSort = false;
            this.tableColumnIndent.Caption = "";
            this.tableColumnIndent.Checked = false;
            this.tableColumnIndent.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnIndent.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.NormalTextColumn;
            this.tableColumnIndent.FieldName = "";
            this.tableColumnIndent.Fixed = true;
            this.tableColumnIndent.FullSizeButtons = false;
            this.tableColumnIndent.Image = null;
            this.tableColumnIndent.ImageSprite = null;
            this.tableColumnIndent.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnIndent.Items")));
            this.tableColumnIndent.MaxPopupItemsCount = 10;
            this.tableColumnIndent.MinimumWidth = 6;
            this.tableColumnIndent.NullValue = "";
            this.tableColumnIndent.ShowHeaderCheckBox = false;
            this.tableColumnIndent.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnIndent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnIndent.Visible = true;
            this.tableColumnIndent.Width = 6;
            // 
            // tableColumnColor
            // 
            this.tableColumnColor.AllowHighlightText = true;
            this.tableColumnColor.AllowSort = true;
            this.tableColumnColor.Buttons.Add(this.buttonPaste);
            this.tableColumnColor.Caption = "Color";
            this.tableColumnColor.Checked = false;
            this.tableColumnColor.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnColor.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.NormalTextColumn;
            this.tableColumnColor.FieldName = "Color";
            this.tableColumnColor.Fixed = true;
            this.tableColumnColor.FullSizeButtons = true;
            this.tableColumnColor.Image = null;
            this.tableColumnColor.ImageSprite = null;
            this.tableColumnColor.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnColor.Items")));
            this.tableColumnColor.MaxPopupItemsCount = 10;
            this.tableColumnColor.MinimumWidth = 60;
            this.tableColumnColor.NullValue = "";
            this.tableColumnColor.ShowHeaderCheckBox = false;
            this.tableColumnColor.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tableColumnColor.Visible = true;
            this.tableColumnColor.Width = 60;
            // 
            // buttonPaste
            // 
            this.buttonPaste.Badge = -1;
            this.buttonPaste.BadgeImage = null;
            this.buttonPaste.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPaste.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.TableNodeButton;
            this.buttonPaste.DisabledBadgeImage = null;
            this.buttonPaste.DisabledImage = null;
            this.buttonPaste.DisabledImageSprite = null;
            this.buttonPaste.DisableTableStyle = true;
            this.buttonPaste.Image = null;
            this.buttonPaste.ImageSprite = null;
            this.buttonPaste.Location = new System.Drawing.Point(0, 0);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(24, 59);
            this.buttonPaste.TabIndex = 1;
            this.buttonPaste.Text = "button1";
            this.buttonPaste.UseVisualStyleBackColor = true;
            this.buttonPaste.WithArrow = false;
            // 
            // tableColumnActionType
            // 
            this.tableColumnActionType.AllowHighlightText = true;
            this.tableColumnActionType.AllowSort = false;
            this.tableColumnActionType.Caption = "Sum";
            this.tableColumnActionType.Checked = false;
            this.tableColumnActionType.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnActionType.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.NormalTextColumn;
            this.tableColumnActionType.FieldName = "Sum";
            this.tableColumnActionType.Fixed = true;
            this.tableColumnActionType.FullSizeButtons = false;
            this.tableColumnActionType.Image = null;
            this.tableColumnActionType.ImageSprite = null;
            this.tableColumnActionType.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnActionType.Items")));
            this.tableColumnActionType.MaxPopupItemsCount = 10;
            this.tableColumnActionType.MinimumWidth = 5;
            this.tableColumnActionType.NullValue = "";
            this.tableColumnActionType.ShowHeaderCheckBox = false;
            this.tableColumnActionType.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnActionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnActionType.Visible = false;
            this.tableColumnActionType.Width = 1;
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Badge = -1;
            this.buttonCalculate.BadgeImage = null;
            this.buttonCalculate.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCalculate.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.CommandButton;
            this.buttonCalculate.DisabledBadgeImage = null;
            this.buttonCalculate.DisabledImage = null;
            this.buttonCalculate.DisabledImageSprite = null;
            this.buttonCalculate.DisableTableStyle = false;
            this.buttonCalculate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCalculate.Image = null;
            this.buttonCalculate.ImageSprite = null;
            this.buttonCalculate.Location = new System.Drawing.Point(248, 4);
            this.buttonCalculate.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(96, 24);
            this.buttonCalculate.TabIndex = 3;
            this.buttonCalculate.Tag = "30";
            this.buttonCalculate.Text = "Calculate";
            this.buttonCalculate.WithArrow = false;
            this.buttonCalculate.Click += new System.EventHandler(this.onButtonCalculate_Click);
            // 
            // checkBoxAutoCalculate
            // 
            this.checkBoxAutoCalculate.AutoSize = true;
            this.checkBoxAutoCalculate.Location = new System.Drawing.Point(36, 440);
            this.checkBoxAutoCalculate.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxAutoCalculate.Name = "checkBoxAutoCalculate";
            this.checkBoxAutoCalculate.Size = new System.Drawing.Size(210, 19);
            this.checkBoxAutoCalculate.TabIndex = 2;
            this.checkBoxAutoCalculate.Text = "Recalculate when selection changes";
            this.checkBoxAutoCalculate.UseDefaultStyle = true;
            this.checkBoxAutoCalculate.Visible = false;
            this.checkBoxAutoCalculate.CheckedChanged += new System.EventHandler(this.onCheckBoxAutoCalculate_CheckedChanged);
            // 
            // checkBoxPasteAsFormula
            // 
            this.checkBoxPasteAsFormula.AutoSize = true;
            this.checkBoxPasteAsFormula.Location = new System.Drawing.Point(12, 251);
            this.checkBoxPasteAsFormula.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxPasteAsFormula.Name = "checkBoxPasteAsFormula";
            this.checkBoxPasteAsFormula.Size = new System.Drawing.Size(79, 19);
            this.checkBoxPasteAsFormula.TabIndex = 12;
            this.checkBoxPasteAsFormula.Text = "As formula";
            this.checkBoxPasteAsFormula.UseDefaultStyle = true;
            this.checkBoxPasteAsFormula.CheckedChanged += new System.EventHandler(this.checkBoxPasteAsFormula_CheckedChanged);
            // 
            // buttonPasteResults
            // 
            this.buttonPasteResults.Badge = -1;
            this.buttonPasteResults.BadgeImage = null;
            this.buttonPasteResults.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPasteResults.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.TableNodeButton;
            this.buttonPasteResults.DisabledBadgeImage = null;
            this.buttonPasteResults.DisabledImage = null;
            this.buttonPasteResults.DisabledImageSprite = null;
            this.buttonPasteResults.DisableTableStyle = false;
            this.buttonPasteResults.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonPasteResults.Image = null;
            this.buttonPasteResults.ImageSprite = null;
            this.buttonPasteResults.Location = new System.Drawing.Point(248, 247);
            this.buttonPasteResults.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPasteResults.Name = "buttonPasteResults";
            this.buttonPasteResults.Size = new System.Drawing.Size(96, 24);
            this.buttonPasteResults.TabIndex = 13;
            this.buttonPasteResults.Tag = "30";
            this.buttonPasteResults.Text = "Paste results …";
            this.buttonPasteResults.WithArrow = false;
            this.buttonPasteResults.LocationChanged += new System.EventHandler(this.buttonPasteResults_LocationChanged);
            this.buttonPasteResults.Click += new System.EventHandler(this.onButtonPaste_Click);
            this.buttonPasteResults.ParentChanged += new System.EventHandler(this.buttonPasteResults_ParentChanged);
            // 
            // tableColumnTotalType
            // 
            this.tableColumnTotalType.AllowHighlightText = true;
            this.tableColumnTotalType.AllowSort = true;
            this.tableColumnTotalType.Caption = "TotalTypeCaption";
            this.tableColumnTotalType.Checked = false;
            this.tableColumnTotalType.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnTotalType.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.NormalTextColumn;
            this.tableColumnTotalType.FieldName = "TotalTypeCaption";
            this.tableColumnTotalType.Fixed = false;
            this.tableColumnTotalType.FullSizeButtons = false;
            this.tableColumnTotalType.Image = null;
            this.tableColumnTotalType.ImageSprite = null;
            this.tableColumnTotalType.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnTotalType.Items")));
            this.tableColumnTotalType.MaxPopupItemsCount = 10;
            this.tableColumnTotalType.MinimumWidth = 5;
            this.tableColumnTotalType.NullValue = "";
            this.tableColumnTotalType.ShowHeaderCheckBox = false;
            this.tableColumnTotalType.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnTotalType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnTotalType.Visible = true;
            this.tableColumnTotalType.Width = 75;
            // 
            // AllTotalsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelRange);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AllTotalsPanel";
            this.Size = new System.Drawing.Size(356, 501);
            this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
            this.panelRange.ResumeLayout(false);
            this.panelRange.PerformLayout();
            this.tabControlColorType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
