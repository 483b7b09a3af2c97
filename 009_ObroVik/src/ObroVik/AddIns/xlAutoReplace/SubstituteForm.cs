/*
 * Collects a source table with its key column and a lookup table with its lookup and return
 * columns, then fills the source sheet from the lookup table. The OK handler validates both ranges
 * and runs doFormula under a progress form. doFormula either overwrites the key column with
 * matched values or inserts a column to its right holding INDEX/MATCH, XLOOKUP or VLOOKUP
 * formulas. SelectRangeController address events refill the three column combos. A collapsible
 * info panel shows a schematic and text for the hovered field and outlines that field, tracked by
 * the static CurrentTip. Settings load in the constructor and save on every close attempt.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlAutoReplace.Localization;
using ObroVik.AddIns.Styles;
using static ObroVik.AddIns.Common.AutoBackup;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;
using TextBox = ObroVik.AddIns.AdxControls.TextBox;

// ReSharper disable RedundantAssignment
// ReSharper disable RedundantStringFormatCall
// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable HeuristicUnreachableCode
// ReSharper disable ArrangeThisQualifier
// ReSharper disable ArrangeStaticMemberQualifier

namespace ObroVik.AddIns.xlAutoReplace
{
    [ComVisible(false)]
    public class SubstituteForm : AdxHelper.FloatingForm
    {
        /// <summary>
        /// Hover regions of the tips schematic. setFocusByTipType, getTipByTipMode,
        /// setRichTextBoxTextByTipMode and getPair compare members by integer value, with Default
        /// as 0 and ReturnColumn as 5. Reordering the members therefore changes which field,
        /// picture and text each region maps to.
        /// </summary>
        internal enum TipMode
        {
            Default,
            SourceTable,
            SourceColumn,
            LookupTable,
            LookupColumn,
            ReturnColumn
        }

        /// <summary>
        /// Settings store read by registryLoad and written by registrySave and by the
        /// insert-formula checkbox handler. setLoadProperties and registryLoad each assign a fresh
        /// instance.
        /// </summary>
        private adxRegistry reg;
        /// <summary>
        /// Holds -1 until OnDPIChanged runs, which then records the first DPI it sees.
        /// </summary>
        private int formStartDPI = -1;

        private string xlStartAddress = String.Empty;

        /// <summary>
        /// Host Excel application, fetched anew on every access. Used for Evaluate, ScreenUpdating
        /// and WorksheetFunction.
        /// </summary>
        private Microsoft.Office.Interop.Excel._Application xlApp {
            get { return AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application; }
        }
        
        /// <summary>
        /// When true, on_Closing cancels the next close once and clears the flag. The OK handler
        /// sets it when the user declines a large-range prompt.
        /// </summary>
        private bool skipClosing = false;

        /// <summary>
        /// Copied from checkBoxInsertFormula just before doFormula runs. True overwrites the key
        /// column with values; false inserts a formula column.
        /// </summary>
        private bool doReplace = false;
        private Control activeEdit = null;
        /// <summary>
        /// Column lists from the selection controller. The source list is also used when naming the
        /// new header in doFormula.
        /// </summary>
        private List<ColumnData> sourceTableColumns = new List<ColumnData>();
        private List<ColumnData> keywordTableColumns = new List<ColumnData>();
        /// <summary>
        /// True while a tip picture and field outline are on screen. A left click on the picture
        /// moves focus only while it is set, and clearDraw resets it.
        /// </summary>
        private bool drawFlag;
        /// <summary>
        /// Static, so one value is shared by every open instance of the form.
        /// </summary>
        internal static TipMode CurrentTip = TipMode.Default;
        /// <summary>
        /// Row counts of the source and lookup ranges, taken in the OK handler before doFormula
        /// runs; -1 until the first OK.
        /// </summary>
        private int finalyTotalRowSource = -1;
        private int finalyTotalRowLookup = -1;
        /// <summary>
        /// True while the info panel is shown; hover tips are drawn only when it is set. Loaded
        /// from and saved to settings.
        /// </summary>
        private bool expand { get; set; }
        /// <summary>
        /// Guards tooltipCombos so Show runs once per hover; hideTooltips resets it.
        /// </summary>
        private bool showTooltip;
        /// <summary>
        /// Area last shown by doDrawImage. A different ID on the next call triggers clearDraw.
        /// </summary>
        private AreaParam currParam = new AreaParam();
        private AreaParam currParamField = new AreaParam();
        /// <summary>
        /// Integer value of the static CurrentTip: 1 to 5 for the field areas and 0 for Default.
        /// </summary>
        private int CurrentTipIndex {
            get {
                return (int)CurrentTip;
            }
        }

        /// <summary>
        /// Setup order matters. The selection manager is disabled while controls, language, events
        /// and settings are applied, and is re-enabled last. reg is created in setLoadProperties
        /// before updateEvents wires the insert-formula handler that writes to it. When at least
        /// two ranges are given, ranges[1] is kept as the lookup address applied after the form is
        /// shown; the first entry is not read here.
        /// </summary>
        internal SubstituteForm(string[] ranges)
        {
            this.InitializeComponent();
            this.checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && Settings.Enabled;
            this.richTextBoxTips.Font = Consts.DefaultFont;
            this.dialogTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

            this.SelectionManager.Enabled = false; 
            this.SelectRangeController.MessagesIcon = AddinImages.vlookup_wizard_all_16_64;
            this.SelectRangeController.MessagesTitle = ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort;
            this.applyLanguage();
            this.setLoadProperties();
            this.setMouseEventsToControls();
            this.updateEvents();
            this.registryLoad();
            
            // Sets the OK text explicitly because CheckedChanged fires only when registryLoad
            // actually changes the value. If the stored setting equals the designer default, the
            // handler never runs.
            if (checkBoxInsertFormula.Checked)
                dialogTemplate.ButtonOK.Text = Localization.ui.frmButtonReplaceText_replace;
            else
                dialogTemplate.ButtonOK.Text = Localization.ui.frmButtonReplaceText_insert;

            this.SelectionManager.Enabled = true;

            // With null or a one-element array, startLookupRangeAddress stays null and on_Shown
            // skips the reset.
            if (ranges != null && ranges.Count() >= 2)
                startLookupRangeAddress = ranges[1];            
        }

        string startLookupRangeAddress = null;
        /// <summary>
        /// Applies the start lookup address on a separate STA thread after sleeping InitialDelay
        /// plus 50 ms, which is 550 ms with the designer value of 500. The reset therefore happens
        /// after the controller's initial delay has passed. The thread reference is cleared when
        /// done, and the thread is not joined.
        /// </summary>
        private void resetLookupAddressAsync(string address)
        {
            Thread asyncThread = null;
            asyncThread = new Thread(() =>
            {
                Thread.Sleep(SelectRangeController.InitialDelay + 50);
                selectRangeControllerItemLookup.Reset(address);
                asyncThread = null;
            });
            asyncThread.SetApartmentState(ApartmentState.STA);
            asyncThread.Start();
        }

        /// <summary>
        /// Rebuilds the tips text at the new scale. The text is saved, the box cleared to drop old
        /// formatting, the font rescaled and the text restored; then the selection font is rescaled
        /// across all text. Layout is suspended while DPI, hit areas and panel sizes are
        /// recomputed, and resumed in finally even if a step throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {

                string currText = this.richTextBoxTips.Text;
                this.richTextBoxTips.Clear();
                this.richTextBoxTips.Font = CachedFonts.GetFontWithScale(this.richTextBoxTips.Font, base.DPIFactor, base.DPI);
                this.richTextBoxTips.Text = currText;

                this.richTextBoxTips.SelectAll();
                this.richTextBoxTips.SelectionFont = CachedFonts.GetFontWithScale(this.richTextBoxTips.SelectionFont, base.DPIFactor, base.DPI);
                this.richTextBoxTips.DeselectAll();

                if (this.formStartDPI == -1)
                    this.formStartDPI = base.DPI;

                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
                this.resetAreas();
                this.changeSizes();
                // Re-bolds the first two words, whose formatting was lost when the text was
                // reassigned.
                this.setBoldToRTB();
                // Passing true reloads the default picture at the new DPI even when no tip is
                // active.
                this.clearDraw(true);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Stretches the info panel and dialog to the client height and pins the dialog to the
        /// right edge. The 1-pixel separator goes at the info panel's right edge.
        /// </summary>
        private void changeSizes()
        {
            this.infoPanel.Size = new Size(this.infoPanel.Width, this.ClientSize.Height);
            this.dialogTemplate.Size = new Size(this.dialogTemplate.Width, this.ClientSize.Height);
            this.dialogTemplate.Location = new Point(this.ClientSize.Width - this.dialogTemplate.Width, 0);

            lineControlBottom.Size = new Size(1, this.ClientSize.Height);
            lineControlBottom.Location = new Point(infoPanel.Width - lineControlBottom.Width, 0);
        }
        #region ControlProperties

        /// <summary>
        /// Localized captions. The two header checkboxes receive a table name rather than Text.
        /// </summary>
        private void applyLanguage()
        {
            this.Text = ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort;
            this.labelSelectSource.Text = Localization.ui.frmLabelSelectRangeText;
            this.checkBoxSourceTableHasHeader.TableName = Localization.ui.frmCheckBoxSourceHasHeadersText;
            this.labelSelectColumnSource.Text = Localization.ui.frmLabelSelectColumnSourceText;

            this.labelSelectKeyword.Text = Localization.ui.frmLabelSelectKeywordText;
            this.checkBoxKeywordRangeHasHeader.TableName = Localization.ui.frmCheckBoxLookupHasHeadersText;
            this.labelSelectColumnKeyword.Text = Localization.ui.frmLabelSelectColumnKeywordText;

            this.labelSelectColumnValue.Text = Localization.ui.frmLabelSelectColumnValueText;

            this.checkBoxInsertFormula.Text = Localization.ui.frmCheckBoxInsertFormula;
            checkBoxBackup.Text = Localization.ui.frmCheckBoxBackUpText;
            checkBoxUseXLookup.Text = Localization.ui.frmCheckBoxUseXLookup;

            ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.infoTipSelectSource, Localization.ui.frmITSelectSourceTableTipText);
            ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.infoTipKeyColumn, Localization.ui.frmITSelectSourceColumnTipText);
            ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.infoTipSelectKeyword, Localization.ui.frmITSelectLookupTableTipText);
            ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.infoTipColumnKeyword, Localization.ui.frmITSelectLookupColumnTipText);
            ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.infoTipColumnValue, Localization.ui.frmITSelectReturmColumnTipText);
            ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.infoTipUseXLookup, Localization.ui.frmITUseXLookupTipText);
        }

        /// <summary>
        /// Sets up form chrome and the initial tip state. Esc maps to the template's Cancel button.
        /// OK's DialogResult is None, so clicking it does not end the dialog by itself; the OK
        /// handler sets DialogResult only after the work finishes. ClientSize starts at the dialog
        /// alone, without the info panel.
        /// </summary>
        private void setLoadProperties()
        {
            this.Icon = AddinManager.AddinIcon;
            this.EnableDock = false;
            this.Flat = false;
            this.ShowInTaskbar = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.CancelButton = this.dialogTemplate.ButtonCancel;
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.dialogTemplate.ButtonOK.DialogResult = DialogResult.None;
            ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this, false);
            ObroVik.AddIns.Common.DPIUtils.DecreaseFontSize4XP(this);
            this.activeEdit = this.textBoxSelectSource;
            this.activeEdit.Focus();
            this.reg = new adxRegistry();
            this.ClientSize = new System.Drawing.Size(this.dialogTemplate.Width, this.dialogTemplate.Height);
            this.resetAreas();
            this.richTextBoxTips.ReadOnly = true;
            this.richTextBoxTips.BorderStyle = BorderStyle.None;
            this.richTextBoxTips.TabStop = false;
            this.richTextBoxTips.BackColor = Color.White;
            // panelShield is an invisible overlay (opacity 0) over the tip text; moving over it
            // clears the highlight.
            this.panelShield.Opacity = 0;
            this.panelShield.TabStop = false;
            this.buttonShow.Text = String.Empty;
            this.buttonShow.ImageSprite = DPISprites.Left_arrow;
            this.buttonHide.Text = String.Empty;
            this.buttonHide.ImageSprite = DPISprites.Right_arrow;
            // pictureBoxYellow is a marker strip in the selection colour beside the tip text,
            // shown only while a tip is active.
            this.pictureBoxYellow.BackColor = Consts.SelectedColor;
            this.pictureBoxYellow.Visible = false;
            this.pictureBoxTips.Image = DPISprites.Sheme_default.GetImage(base.DPI);
            this.richTextBoxTips.Text = Localization.ui.frmRTBDefaultTipText;
            this.richTextBoxTips.ForeColor = Consts.DefaultFontColor;
        }

        /// <summary>
        /// Computes two sets of rectangles at the current DPI, falling back to the system DPI when
        /// the form has none yet. The first five are hit regions on the tips picture, tested by
        /// Area.IsInside in doDrawImage. The five Field entries outline the matching inputs on
        /// mainPanel, each one pixel larger on every side than its control in the 96-DPI design.
        /// For example, KeyColumnField at (131,85) with size 242x26 frames cbColumnsSource at
        /// (132,86) with size 240x24.
        /// </summary>
        private void resetAreas()
        {
            Int32 scaleDPI = this.DPI <= 0 ? (int)ObroVik.AddIns.Common.DPIUtils.DPI : this.DPI;
            Area.MasterTable = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(6, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(0, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(156, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(132, scaleDPI));
            Area.KeyColumn = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(18, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(2, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(67, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(97, scaleDPI));
            Area.LookupTable = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(192, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(0, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(156, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(132, scaleDPI));
            Area.LookupColumn = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(204, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(23, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(67, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(97, scaleDPI));
            Area.ReplaceColumn = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(271, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(23, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(66, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(97, scaleDPI));
            Area.MasterTableField = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(131, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(25, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(242, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(26, scaleDPI));
            Area.KeyColumnField = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(131, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(85, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(242, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(26, scaleDPI));
            Area.LookupTableField = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(131, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(133, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(242, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(26, scaleDPI));
            Area.LookupColumnField = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(131, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(193, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(242, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(26, scaleDPI));
            Area.ReplaceColumnField = new AreaParam(ObroVik.AddIns.Common.DPIUtils.GetDPISize(131, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(223, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(242, scaleDPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(26, scaleDPI));
        }

        /// <summary>
        /// Hovering over any of the five inputs, or their child controls, shows that input's tip;
        /// leaving the outer control clears it. Children get the handler too because WinForms does
        /// not raise their mouse moves on the parent.
        /// </summary>
        private void setMouseEventsToControls()
        {
            setMouseEventsToText(this.textBoxSelectSource);
            setMouseEventsToText(this.textBoxSelectKeyword);
            setMouseEventsToCombo(this.cbColumnsSource);
            setMouseEventsToCombo(this.cbColumnsKeyword);
            setMouseEventsToCombo(this.cbColumnsValue);
        }

        private void setMouseEventsToText(TextBox text)
        {
            text.MouseMove += onControl_MouseMove;
            foreach (Control c in text.Controls)
                c.MouseMove += onControl_MouseMove;

            text.MouseLeave += onControl_MouseLeave;
        }

        private void setMouseEventsToCombo(ComboBox combo)
        {
            combo.MouseMove += onControl_MouseMove;
            foreach (Control c in combo.Controls)
                c.MouseMove += onControl_MouseMove;

            combo.MouseLeave += onControl_MouseLeave;
        }
        /// <summary>
        /// Clicks on a column combo or its children activate the workbook and sheet of the range
        /// that combo belongs to; see onComboBox_Click.
        /// </summary>
        private void setClickEventsToComboBox(ComboBox cb)
        {
            cb.Click += onComboBox_Click;
            foreach (Control c in cb.Controls)
                c.Click += onComboBox_Click;
        }

        /// <summary>
        /// Code-side wiring, in addition to the designer's OK, Cancel, Shown, Closing and selection
        /// controller handlers.
        /// </summary>
        private void updateEvents()
        {
            checkBoxInsertFormula.CheckedChanged += onCheckBoxInsertFormula_CheckedChanged;
            checkBoxUseXLookup.CheckedChanged += onCheckBoxUseXLookup_CheckedChanged;
            setClickEventsToComboBox(cbColumnsSource);
            setClickEventsToComboBox(cbColumnsKeyword);
            setClickEventsToComboBox(cbColumnsValue);
            this.buttonShow.Click += onButtonShow_Click;
            this.buttonHide.Click += onButtonHide_Click;
            this.pictureBoxTips.MouseMove += onPictureBoxTips_MouseMove;
            this.mainPanel.MouseMove += onMainPanel_MouseMove;
            this.panelShield.MouseMove += onPanelShield_MouseMove;
            this.infoPanel.MouseMove += onInfoPanel_MouseMove;
            this.pictureBoxTips.MouseClick += onPictureBoxTips_MouseClick;
        }

        /// <summary>
        /// Maps the active tip back to its input: 1 is the source box, 2 the key combo, 3 the
        /// lookup box, 4 the lookup column combo and 5 the return combo. Default focuses nothing.
        /// </summary>
        private void setFocusByTipType()
        {
            if (CurrentTipIndex == 1)
                textBoxSelectSource.Focus();
            if (CurrentTipIndex == 2)
                cbColumnsSource.Focus();
            if (CurrentTipIndex == 3)
                textBoxSelectKeyword.Focus();
            if (CurrentTipIndex == 4)
                cbColumnsKeyword.Focus();
            if (CurrentTipIndex == 5)
                cbColumnsValue.Focus();
        }

        private void onPictureBoxTips_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click while a tip is drawn moves focus.
            if (e.Button != MouseButtons.Left) return;
            if (!drawFlag) return;

            setFocusByTipType();
        }

        /// <summary>
        /// Moving over the info panel outside the picture clears the tip.
        /// </summary>
        private void onInfoPanel_MouseMove(object sender, MouseEventArgs e)
        {
            clearDraw(false);
        }

        private void onPanelShield_MouseMove(object sender, MouseEventArgs e)
        {
            clearDraw(false);
        }

        /// <summary>
        /// Hit-tests the mainPanel child under the pointer and matches it against the five inputs.
        /// With the panel expanded, it feeds doDrawImage a point one pixel inside the matching hit
        /// region, as if the pointer were over that part of the schematic. For a disabled combo it
        /// also shows a hint once, below the combo. For cbColumnsSource at Left 132 and Bottom 110,
        /// that gives x = 132 + 132 / 3 = 176 and y = 111. Any other child, or empty space, clears
        /// the tip.
        /// </summary>
        private void onMainPanel_MouseMove(object sender, MouseEventArgs e)
        {
            Control c = (sender as Control).GetChildAtPoint(e.Location);
            if (c != null)
            {
                if (c == this.textBoxSelectSource || c.Parent == this.textBoxSelectSource)
                {
                    if (expand)
                        doDrawImage(Area.MasterTable.X + 1, Area.MasterTable.Y + 1);
                    return;
                }
                else if (c == this.cbColumnsSource || c.Parent == this.cbColumnsSource)
                {
                    if (expand)
                        doDrawImage(Area.KeyColumn.X + 1, Area.KeyColumn.Y + 1);

                    if (!cbColumnsSource.Enabled && !showTooltip)
                    {
                        showTooltip = true;
                        this.tooltipCombos.DPI = base.DPI;
                        this.tooltipCombos.DPIFactor = base.DPIFactor;
                        tooltipCombos.Show(ObroVik.AddIns.xlAutoReplace.Localization.ui.frmCBYourTip, mainPanel, cbColumnsSource.Left + cbColumnsSource.Left / 3, cbColumnsSource.Bottom + 1);
                    }
                    return;
                }
                else if (c == this.textBoxSelectKeyword || c.Parent == this.textBoxSelectKeyword)
                {
                    if (expand)
                        doDrawImage(Area.LookupTable.X + 1, Area.LookupTable.Y + 1);
                    return;
                }
                else if (c == this.cbColumnsKeyword || c.Parent == this.cbColumnsKeyword)
                {
                    if (expand)
                        doDrawImage(Area.LookupColumn.X + 1, Area.LookupColumn.Y + 1);

                    if (!cbColumnsKeyword.Enabled && !showTooltip)
                    {
                        showTooltip = true;
                        this.tooltipCombos.DPI = base.DPI;
                        this.tooltipCombos.DPIFactor = base.DPIFactor;
                        tooltipCombos.Show(ObroVik.AddIns.xlAutoReplace.Localization.ui.frmCBlookupTip, mainPanel, cbColumnsKeyword.Left + cbColumnsKeyword.Left / 3, cbColumnsKeyword.Bottom + 1);
                    }
                    return;
                }
                else if (c == this.cbColumnsValue || c.Parent == this.cbColumnsValue)
                {
                    if (expand)
                        doDrawImage(Area.ReplaceColumn.X + 1, Area.ReplaceColumn.Y + 1);

                    if (!cbColumnsValue.Enabled && !showTooltip)
                    {
                        showTooltip = true;
                        this.tooltipCombos.DPI = base.DPI;
                        this.tooltipCombos.DPIFactor = base.DPIFactor;
                        tooltipCombos.Show(ObroVik.AddIns.xlAutoReplace.Localization.ui.frmCBlookupTip, mainPanel, cbColumnsValue.Left + cbColumnsValue.Left / 3, cbColumnsValue.Bottom + 1);
                    }
                    return;
                }

                clearDraw(false);
                return;
            }
            clearDraw(false);
        }

        /// <summary>
        /// Mouse coordinates on the picture are tested directly against the hit regions.
        /// </summary>
        private void onPictureBoxTips_MouseMove(object sender, MouseEventArgs e)
        {
            doDrawImage(e.X, e.Y);
        }

        /// <summary>
        /// Does nothing while the panel is collapsed. Outside every region it clears only if
        /// something is drawn. Inside a region it sets CurrentTip from that region. It calls
        /// clearDraw when the region ID differs from the one last shown, then shows the picture,
        /// text and field outline and records the region.
        /// </summary>
        private void doDrawImage(Int32 eX, Int32 eY)
        {
            if (!expand) return;

            if (!Area.IsInside(eX, eY))
            {
                if (drawFlag) clearDraw();
                return;
            }

            AreaParam param = Area.GetActualArea(eX, eY);
            CurrentTip = getCurrentTip(param);

            if (param.ID != currParam.ID)
                clearDraw();

            showImage(param);

            currParam = param;
        }

        /// <summary>
        /// Matches by ID; an area not among the five gives Default.
        /// </summary>
        private TipMode getCurrentTip(AreaParam param)
        {
            if (param.ID == Area.MasterTable.ID) return TipMode.SourceTable;
            if (param.ID == Area.KeyColumn.ID) return TipMode.SourceColumn;
            if (param.ID == Area.LookupTable.ID) return TipMode.LookupTable;
            if (param.ID == Area.LookupColumn.ID) return TipMode.LookupColumn;
            if (param.ID == Area.ReplaceColumn.ID) return TipMode.ReturnColumn;
            return TipMode.Default;
        }

        /// <summary>
        /// Picture for the active tip, or Sheme_default for Default.
        /// </summary>
        private SpriteSet getTipByTipMode()
        {
            if (CurrentTipIndex == 1)
                return DPISprites.Sheme_select_your_table;
            if (CurrentTipIndex == 2)
                return DPISprites.Sheme_select_key_column;
            if (CurrentTipIndex == 3)
                return DPISprites.Sheme_select_lookup_table;
            if (CurrentTipIndex == 4)
                return DPISprites.Sheme_select_lookup_column;
            if (CurrentTipIndex == 5)
                return DPISprites.Sheme_select_return_column;
            return DPISprites.Sheme_default;
        }

        /// <summary>
        /// Bolds the first two words by using the index of the second space as the selection
        /// length. For "Select your table" the second space is at 11, so "Select your" becomes
        /// bold. The whole box colour is set first, so the remaining text also takes BoldFontColor.
        /// </summary>
        private void setBoldToRTB()
        {
            richTextBoxTips.ForeColor = Consts.BoldFontColor;
            
            string txt = this.richTextBoxTips.Text;
            Int32 index = txt.IndexOf(" ");
            index = txt.IndexOf(" ", index + 1); // Второе слово

            this.richTextBoxTips.Select(0, index);
            this.richTextBoxTips.SelectionFont = new Font(this.richTextBoxTips.SelectionFont, FontStyle.Bold);
            this.richTextBoxTips.SelectionColor = Consts.BoldFontColor;
            this.richTextBoxTips.DeselectAll();
        }

        /// <summary>
        /// Default leaves the current text unchanged and still re-bolds it.
        /// </summary>
        private void setRichTextBoxTextByTipMode()
        {
            if (CurrentTipIndex == 1)
                this.richTextBoxTips.Text = Localization.ui.frmRTBSourceSelectTipText;
            if (CurrentTipIndex == 2)
                this.richTextBoxTips.Text = Localization.ui.frmRTBSourceColumnsTipText;
            if (CurrentTipIndex == 3)
                this.richTextBoxTips.Text = Localization.ui.frmRTBKeywordSelectTipText;
            if (CurrentTipIndex == 4)
                this.richTextBoxTips.Text = Localization.ui.frmRTBKeywordColumnsTipText;
            if (CurrentTipIndex == 5)
                this.richTextBoxTips.Text = Localization.ui.frmRTBValueColumnsTipText;
            setBoldToRTB();
        }

        /// <summary>
        /// Sets drawFlag, swaps the picture and text, shows the marker strip and outlines the input
        /// paired with the active tip.
        /// </summary>
        private void showImage(AreaParam param)
        {
            drawFlag = true;
            this.pictureBoxTips.Image = getTipByTipMode().GetImage(base.DPI);
            setRichTextBoxTextByTipMode();
            this.pictureBoxYellow.Visible = true;
            AreaParam area = getPair(param);
            drawRect(area);
        }

        /// <summary>
        /// Field rectangle on mainPanel for the active tip; Default yields an empty AreaParam.
        /// </summary>
        private AreaParam getPair(AreaParam param)
        {
            if (CurrentTipIndex == 1)
                return Area.MasterTableField;
            if (CurrentTipIndex == 2)
                return Area.KeyColumnField;
            if (CurrentTipIndex == 3)
                return Area.LookupTableField;
            if (CurrentTipIndex == 4)
                return Area.LookupColumnField;
            if (CurrentTipIndex == 5)
                return Area.ReplaceColumnField;
            return new AreaParam();
        }

        /// <summary>
        /// Draws straight onto mainPanel through CreateGraphics rather than in a Paint handler, so
        /// the outline vanishes at the panel's next repaint. clearDraw relies on this by
        /// invalidating the panel. The pen is 2 pixels wide in the selection colour.
        /// </summary>
        private void drawRect(AreaParam param)
        {
            drawFlag = true;
            using (Graphics g = this.mainPanel.CreateGraphics())
            {
                Pen p = new Pen(Consts.SelectedColor, 2);
                g.DrawRectangle(p, param.X, param.Y, param.Width, param.Height);
                p.Dispose();
            }
        }

        private void hideTooltips()
        {
            showTooltip = false;
            tooltipCombos.Hide(mainPanel);
        }

        /// <summary>
        /// Always hides the combo tooltip. When no tip is active the rest is skipped, unless
        /// dpiChanged forces the default picture to reload at the new scale. Otherwise it restores
        /// the default picture, text and colour, and invalidates mainPanel to erase the outline. It
        /// then resets CurrentTip, the marker strip and drawFlag.
        /// </summary>
        private void clearDraw(Boolean dpiChanged = false)
        {
            hideTooltips();
            if (CurrentTip == TipMode.Default && !dpiChanged) return;
            Int32 scaleDPI = this.DPI == 0 ? (int)ObroVik.AddIns.Common.DPIUtils.DPI : this.DPI;

            this.pictureBoxTips.Image = DPISprites.Sheme_default.GetImage(scaleDPI);
            this.richTextBoxTips.Text = Localization.ui.frmRTBDefaultTipText;
            this.richTextBoxTips.ForeColor = Consts.DefaultFontColor;
            this.mainPanel.Invalidate();
            CurrentTip = TipMode.Default;
            this.pictureBoxYellow.Visible = false;
            drawFlag = false;
        }

        /// <summary>
        /// Collapses the info panel by shrinking the client size to the dialog alone. The outer
        /// height is restored because setting ClientSize also changes it. The dialog moves to x 0,
        /// and the form moves right by the panel width so the dialog keeps its screen position.
        /// Inline info tips are shown only while the panel is hidden.
        /// </summary>
        private void onButtonHide_Click(object sender, EventArgs e)
        {
            expand = false;
            this.buttonShow.Visible = true;
            this.buttonHide.Visible = false;
            this.infoPanel.Visible = false;
            Int32 height = this.Height;
            Int32 width = this.dialogTemplate.Width;
            this.ClientSize = new System.Drawing.Size(this.dialogTemplate.Width, this.dialogTemplate.Height);
            this.Height = height;
            this.dialogTemplate.Location = new Point(0, 0);
            this.dialogTemplate.Width = width;
            this.Left += infoPanel.Width;
            this.showInfoTips(true);
        }

        /// <summary>
        /// Reverse of onButtonHide_Click. It widens the client area by the panel width next to the
        /// right-anchored dialog, keeps the outer height, and moves the form left by that width.
        /// </summary>
        private void onButtonShow_Click(object sender, EventArgs e)
        {
            expand = true;
            this.infoPanel.Visible = true;
            this.buttonShow.Visible = false;
            this.buttonHide.Visible = true;
            Int32 height = this.Height;
            this.ClientSize = new System.Drawing.Size(
                this.dialogTemplate.Width + this.infoPanel.Width,
                this.dialogTemplate.Height);
            this.Height = height;
            this.Left -= infoPanel.Width;
            this.showInfoTips(false);
        }

        private void showInfoTips(Boolean state)
        {
            this.infoTipColumnKeyword.Visible = state;
            this.infoTipKeyColumn.Visible = state;
            this.infoTipColumnValue.Visible = state;
            this.infoTipSelectKeyword.Visible = state;
            this.infoTipSelectSource.Visible = state;
        }

        #endregion ControlProperties

        #region Registry

        /// <summary>
        /// Loads saved settings. The XLOOKUP option is enabled only when Excel evaluates
        /// =XLOOKUP(2,{1,2},{10,20}) to 20. Otherwise, or if Evaluate throws, the box stays
        /// disabled from the designer and unchecked from the line above. If the panel was saved as
        /// expanded, the form widens by the panel width and the show/hide buttons swap.
        /// </summary>
        private void registryLoad()
        {
            this.reg = new adxRegistry();
            this.checkBoxInsertFormula.Checked = reg.cbInsertAsFormula;

            try
            {
                checkBoxUseXLookup.Checked = false;
                if (xlApp.Evaluate("=XLOOKUP(2, {1,2}, {10,20})").ToString() == "20")
                {
                    checkBoxUseXLookup.Enabled = true;
                    checkBoxUseXLookup.Checked = reg.checkBoxUseXLookup;
                }
            }
            catch { }

            checkBoxBackup.Checked = reg.BackupChecked;
            checkBoxBackup.Action = reg.BackupAction;
            
            expand = reg.frmExpand;
            if (expand)
            {
                this.buttonShow.Visible = false;
                this.buttonHide.Visible = true;
                base.Width += infoPanel.Width;
            }
            this.showInfoTips(!expand);
        }

        /// <summary>
        /// Called from on_Closing on each close attempt, including attempts that are then
        /// cancelled.
        /// </summary>
        private void registrySave()
        {
            reg.cbInsertAsFormula = this.checkBoxInsertFormula.Checked;
            reg.frmExpand = expand;
            reg.checkBoxUseXLookup = this.checkBoxUseXLookup.Checked;
            reg.BackupChecked = checkBoxBackup.Checked;
            reg.BackupAction = checkBoxBackup.Action;
        }

        #endregion Registry

        #region CorrectData_and_Formula

        /// <summary>
        /// With clear set, empties the combo and disables it. Otherwise it refills the combo,
        /// enabling it only for a non-empty list and selecting the first item. A null list leaves
        /// the combo empty and disabled.
        /// </summary>
        private void fillComboBox(ComboBox cb, List<ColumnData> list, Boolean clear = false)
        {
            if (clear)
            {
                cb.Items.Clear();
                cb.Text = String.Empty;
                cb.Enabled = false;
                return;
            }
            cb.Items.Clear();
            cb.Enabled = list != null && list.Count > 0;
            Int32 count = list == null ? 0 : list.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    cb.Items.Add(list[i]);
                }
                cb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the local address of the num-th cell (1-based) of the range in the given
        /// reference style. Returns an empty string if the cell is missing or a call throws. The
        /// cell COM object is released in finally.
        /// </summary>
        private string processCell(Microsoft.Office.Interop.Excel.Range cells, int num, Int32 referenceStyle) 
        {
            Microsoft.Office.Interop.Excel.Range cell = null;
            try
            {
                cell = cells[num, Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                if (cell == null)
                    return String.Empty;
                return adxRangeUtils.GetLocalAddress(cell, referenceStyle);
            }
            catch
            {
            }
            finally
            {
                if (cell != null)
                    Marshal.ReleaseComObject(cell);
                cell = null;
            }
            return String.Empty;
        }

        /// <summary>
        /// Builds a reference to row startRow + num - 1 without COM calls. In A1 style, startRow 5,
        /// column "B" and num 3 give "$B7", with the column fixed and the row not. In R1C1 style
        /// the column must be passed as its number text, so "2" gives "R7C2".
        /// </summary>
        private string processCell2(Int32 startRow, string columnName, int num, Int32 referenceStyle)
        {
            if (referenceStyle == (int)Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1)
                return String.Format("${0}{1}", columnName, startRow + num - 1);
            
            return String.Format("R{0}C{1}", startRow + num - 1, columnName);
        }

        /// <summary>
        /// Inserts an entire column directly right of the range, shifting existing columns right,
        /// with formats taken per xlFormatFromRightOrBelow. Returns false if any COM call throws.
        /// Every intermediate COM object is released.
        /// </summary>
        private bool insertRow(Microsoft.Office.Interop.Excel.Range range)
        {
            Boolean result = false;
            Microsoft.Office.Interop.Excel.Range offset = null;
            Microsoft.Office.Interop.Excel.Range offsetColumn = null;
            Microsoft.Office.Interop.Excel.Range insertedColumn = null;
            try
            {
                offset = range.get_Offset(0, 1);
                offsetColumn = offset.EntireColumn;
                insertedColumn = offsetColumn.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow) as Microsoft.Office.Interop.Excel.Range;
                result = true;
            }
            catch 
            {
            }
            finally
            {
                if (offset != null)
                    Marshal.ReleaseComObject(offset);
                offset = null;
                if (offsetColumn != null)
                    Marshal.ReleaseComObject(offsetColumn);
                offsetColumn = null;
                if (insertedColumn != null)
                    Marshal.ReleaseComObject(insertedColumn);
                insertedColumn = null;
            }
            return result;
        }

        /// <summary>
        /// Normalises a value read from Excel into a 2-D array indexed from 1. An array passes
        /// through unchanged. A single value goes into [1,1] of a new 2x2 array, whose
        /// GetUpperBound(0) is 1, so loops see exactly one row.
        /// </summary>
        private object[,] convertToArray(object start)
        {
            if (start is object[,])
                return(start as object[,]);
            object[,] result = new object[2, 2];
            result[1, 1] = start;
            return result;
        }

        
        /// <summary>
        /// Worker run by ProgressForm.DialogExecuteThread. It reads the source and lookup ranges
        /// and picks the key, lookup and return columns by their combo indexes. It then either
        /// overwrites the key column with matched values or writes lookup formulas into a newly
        /// inserted column to its right. A set e.Cancel makes it return at once, leaving cells
        /// already written in place.
        /// </summary>
        private void doFormula(ProgressValueArgs e)
        {
            // For large inputs the progress maximum becomes the source row count.
            if (finalyTotalRowLookup >= 10000 || finalyTotalRowSource >= 10000)
                e.MaxValue = finalyTotalRowSource;
            // The key column's 1-based index in the source range; 1 when no column item is
            // selected.
            Int32 numSource = (cbColumnsSource.Value == null || !(cbColumnsSource.Value is ColumnData)) ? 1 : (cbColumnsSource.Value as ColumnData).Index;
            string columnNewName = cbColumnsValue.Text;
            // Header text for the result column, derived from the return column's name and checked
            // against the source column names.
            columnNewName = Tools.GetNewColName(Tools.GetStringListFromListColumnData(sourceTableColumns), columnNewName, false, 1);

            string keyRange = String.Empty;
            string valueRange = String.Empty;

            Microsoft.Office.Interop.Excel.Range sourceRange = null;
            Microsoft.Office.Interop.Excel.Range sCol = null;
            Microsoft.Office.Interop.Excel.Range sourceColumn = null;
            Microsoft.Office.Interop.Excel.Range rows = null;
            Microsoft.Office.Interop.Excel.Range rowsFinally = null;
            Microsoft.Office.Interop.Excel.Range columns = null;
            Microsoft.Office.Interop.Excel.Range columnsFinally = null;
            Microsoft.Office.Interop.Excel.Range columnsLookup = null;
            Microsoft.Office.Interop.Excel.Range columnsLookupFinally = null;
            Microsoft.Office.Interop.Excel.Range insert = null;
            Microsoft.Office.Interop.Excel.Range ins = null;
            Microsoft.Office.Interop.Excel.Range columns1 = null;
            Microsoft.Office.Interop.Excel.Range c = null;
            Object numberFormat = null;
            Microsoft.Office.Interop.Excel.Range rowsInIn = null;
            
            try
            {
                sourceRange = selectRangeControllerItemSource.GetDataRange();
                if (sourceRange == null)
                    return;
                // rows is the whole lookup range.
                rows = selectRangeControllerItemLookup.GetDataRange();
                if (rows == null)
                    return;

                sCol = sourceRange.Columns;
                sourceColumn = sCol[numSource, Type.Missing] as Microsoft.Office.Interop.Excel.Range;

                // In insert mode the new column must exist before any addresses are built. If
                // insertion fails, the user is told and nothing is written.
                if (!doReplace)
                {
                    if (   !insertRow(sourceColumn))
                    {
                        Messages.ShowInformation(e.ProgressFormWindow, this.Icon, Localization.messages.msgWarningCannotAddNewColumns, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort, String.Empty);
                        return;
                    }
                }

                // Lookup and return columns are taken from the lookup range by 1-based position,
                // and their address text goes into the formulas.
                Int32 rowIndex = (cbColumnsKeyword.Value as ColumnData).Index;
                rowsFinally = rows.Columns;
                columnsLookupFinally = rowsFinally[rowIndex, Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                keyRange = adxRangeUtils.GetLocalAddress(columnsLookupFinally, true, true);

                Int32 colIndex = (cbColumnsValue.Value as ColumnData).Index;
                columnsFinally = rows.Columns;
                columnsLookup = columnsFinally[colIndex, Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                valueRange = adxRangeUtils.GetLocalAddress(columnsLookup, true, true);

                // The return column's number format, applied to the result further down.
                numberFormat = columnsLookup.NumberFormat;

                adxRangeUtils.HasListObject(sourceColumn);

                // The application's reference style decides whether references are built in A1 or
                // R1C1 form.
                Int32 referenceStyle = (int)adxExcelUtils.Application.ReferenceStyle;

                // Values of the key, lookup and return columns, normalised by convertToArray.
                object v1 = CellValue.GetValue(sourceColumn);
                object v2 = CellValue.GetValue(columnsLookupFinally);
                object v3 = CellValue.GetValue(columnsLookup);

                object[,] arr1 = convertToArray(v1);
                Int32 upperBoundArr1_1 = arr1.GetUpperBound(0);
                Int32 forCycleStart = 1;
                Int32 forCycleEnd = upperBoundArr1_1;

                object[,] arr2 = convertToArray(v2);
                Int32 upperBoundArr2_1 = arr2.GetUpperBound(0);

                object[,] arr3 = convertToArray(v3);
                Int32 upperBoundArr3_1 = arr3.GetUpperBound(0);

                if (doReplace) //# Возвратить значения вместо формул
                {
                    columns = sourceRange.Columns;
                    columns1 = columns[numSource, Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                    // One slot per source row; upperBoundArr1_1 equals the row count because the
                    // arrays start at 1.
                    object[] objArr = new object[forCycleEnd];
                    // Linear path, used unless both ranges have 10000 rows or more. Each source
                    // value is compared with Equals against the lookup column from the top. It
                    // takes the return value of the first match, or the text "#N/A" if none
                    // matches. Source ["a","b"] against keys ["b","c"] with values [2,3] gives
                    // ["#N/A", 2]. Because Equals compares typed values, the number 1 and the text
                    // "1" do not match here.
                    if (finalyTotalRowLookup < 10000 || finalyTotalRowSource < 10000)
                    {
                        Int32 ind = -1;
                        for (int i = forCycleStart; i <= upperBoundArr1_1; i++)
                        {
                            object check = arr1[i, 1];
                            ind = -1;
                            for (int j = 1; j <= upperBoundArr3_1; j++)
                            {
                                if (arr2[j, 1] != null && arr2[j, 1].Equals(check))
                                {
                                    ind = j;
                                    break;
                                }
                            }
                            objArr[i - forCycleStart] = ind == -1 ? "#N/A" : arr3[ind, 1];

                        }
                        object listToUseInFormula = null;
                        Microsoft.Office.Interop.Excel.WorksheetFunction func = null;
                        try
                        {
                            func = xlApp.WorksheetFunction;
                            // Transpose turns the flat array into a vertical one, so the whole
                            // column is written in one assignment.
                            listToUseInFormula = func.Transpose(objArr);
                        }
                        finally
                        {
                            if (func != null)
                                Marshal.ReleaseComObject(func);
                            func = null;
                        }
                        columns1.Value = listToUseInFormula;

                    }
                    else
                    {
                        
                        // Sorted path for two large ranges. Lookup keys become strings, with null
                        // as empty, and Array.Sort reorders the return values along with them. The
                        // key column is processed in blocks of up to 10000 rows; each block is
                        // read, resolved by BinarySearch with the same default string ordering as
                        // the sort, and written back once. With duplicate keys, BinarySearch may
                        // return any one of them, not necessarily the first. Text and numbers
                        // match when their strings are equal.
                        object[] ar1 = new object[upperBoundArr2_1];
                        object[] ar2 = new object[upperBoundArr3_1];
                        for (int i = 0; i < upperBoundArr2_1; i++)
                            ar1[i] = arr2[i + 1, 1] == null ? String.Empty : arr2[i + 1, 1].ToString();
                        for (int i = 0; i < upperBoundArr2_1; i++)
                            ar2[i] = arr3[i + 1, 1];
                        Array.Sort(ar1, ar2);
                        adxExcelRowBlocks blocks = new adxExcelRowBlocks(columns1, 10000);
                        Int32 start = blocks.LowerBound;
                        Int32 finish = blocks.UpperBound;
                        for (int i = start; i <= finish; i++)
                        {
                            // Each block's COM object is released in finally; an exception inside
                            // a block is swallowed and the loop moves on to the next block.
                            Microsoft.Office.Interop.Excel.Range block = null;
                            try
                            {
                                block = blocks[i];
                                Int32 count = adxRangeUtils.RowsCount(block);
                                object[,] data = (object[,])CellValue.GetValue(block); // start from 1,1
                                Int32 binIndex = -1;
                                string current = String.Empty;
                                for (int j = 0; j < count; j++)
                                {
                                    current = data[j + 1, 1] == null ? String.Empty : data[j + 1, 1].ToString();
                                    // A negative result means the key was not found.
                                    binIndex = Array.BinarySearch(ar1, current);
                                    data[j + 1, 1] = binIndex < 0 ? "#N/A" : ar2[binIndex];
                                    if (e.Cancel) return;
                                }
                                block.Value = data;
                            }
                            catch
                            {
                            }
                            finally
                            {
                                if (block != null)
                                    Marshal.ReleaseComObject(block);
                                block = null;
                            }
                        }
                    }
                    
                    // A non-empty number format is applied directly. A multi-cell range with mixed
                    // formats returns null, which Convert.ToString turns into an empty string. In
                    // that case formats are copied through the clipboard with PasteSpecial, and
                    // CutCopyMode is reset to end copy mode.
                    if (System.Convert.ToString(numberFormat).Length > 0)
                        columns1.NumberFormat = numberFormat;
                    else
                    {
                        columnsLookup.Copy(Type.Missing);
                        columns1.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteFormats, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                        adxExcelUtils.Application.excelApp.CutCopyMode = 0;
                    }
                    // With a header row, the new name goes into the cell just above the column's
                    // first data cell.
                    if ( selectRangeControllerItemSource.HasHeader)
                    {
                        insert = sourceColumn.get_Offset(-1, 0) as Microsoft.Office.Interop.Excel.Range;
                        c = insert.Cells;
                        ins = c[1, 1] as Microsoft.Office.Interop.Excel.Range;
                        ins.Value = columnNewName;
                    }
                    // Leaves the result selected.
                    adxRangeUtils.SelectRange(sourceColumn);
                }

                if (!doReplace)
                {
                    // In insert mode, ins is the column just inserted right of the key column.
                    columns = sourceRange.Columns;
                    columns1 = columns[numSource, Type.Missing] as Microsoft.Office.Interop.Excel.Range;

                    ins = columns1.get_Offset(0, 1) as Microsoft.Office.Interop.Excel.Range;
                    // The format is set to General first because a cell formatted as Text keeps an
                    // assigned formula as literal text.
                    ins.NumberFormat = "General";
                    // Both columns are split into blocks of the same size, so block i of the key
                    // column and block i of the new column cover the same rows.
                    adxExcelRowBlocks blocks1 = new adxExcelRowBlocks(columns1, 50000);
                    adxExcelRowBlocks blocks2 = new adxExcelRowBlocks(ins, 50000);

                    Int32 start = blocks1.LowerBound;
                    Int32 finish = blocks1.UpperBound;
                    // Address of the whole lookup range, used only by VLOOKUP.
                    string rowsRangeAddress = adxRangeUtils.GetLocalAddress(rows, true, true);

                    for (int i = start; i <= finish; i++)
                    {
                        Microsoft.Office.Interop.Excel.Range area1 = null;
                        Microsoft.Office.Interop.Excel.Range area2 = null;
                        Microsoft.Office.Interop.Excel.Range column2 = null;
                        try
                        {
                            area1 = blocks1[i];
                            column2 = area1.Cells;
                            String letter = null;
                            // Column part of the reference: the letter name in A1 style, or the
                            // column number in R1C1.
                            if (referenceStyle == (int)Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1)
                                letter = adxRangeUtils.ColumnNumberToName(column2.Column);
                            else
                                letter = column2.Column.ToString();
                            // First sheet row of the block, the base row for processCell2.
                            Int32 number = column2.Row;
                            area2 = blocks2[i];
                            Int32 count = adxRangeUtils.RowsCount(area1);
                            object[,] list = convertToArray(CellValue.GetValue(area1));

                            // If the lookup column is not the first column of the lookup range,
                            // INDEX/MATCH is used, or XLOOKUP when chosen. If it is the first,
                            // VLOOKUP runs over the whole range with the return column's position
                            // as index. Formulas are stored as strings in the array and written in
                            // one assignment. Excel treats them as formulas because they start
                            // with "=".
                            if (rowIndex != 1)
                            {
                                if (checkBoxUseXLookup.Checked)
                                {
                                    for (int j = 1; j <= count; j++)
                                    {
                                        // Progress advances once per row, and cancellation is
                                        // checked after each row.
                                        e.UpdatePosition();
                                        list[j, 1] = processFormulaXlkp(processCell2(number, letter, j, referenceStyle), keyRange, valueRange);
                                        if (e.Cancel) return;
                                    }
                                }
                                else
                                {
                                    for (int j = 1; j <= count; j++)
                                    {
                                        e.UpdatePosition();
                                        list[j, 1] = processFormula(processCell2(number, letter, j, referenceStyle), keyRange, valueRange);
                                        if (e.Cancel) return;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 1; j <= count; j++)
                                {
                                    e.UpdatePosition();
                                    // With a lookup range address such as "$E$2:$G$100" and return
                                    // column 3, row 7 gets "=VLOOKUP($B7,$E$2:$G$100,3,FALSE)".
                                    list[j, 1] = processFormulaVlkp(processCell2(number, letter, j, referenceStyle), rowsRangeAddress, colIndex.ToString());
                                    if (e.Cancel) return;
                                }
                            }

                            // A one-cell block gets a scalar, since the 2x2 array from
                            // convertToArray would not fit a one-cell range.
                            if (count == 1)
                                area2.Value = list[1, 1];
                            else
                                area2.Value = list;
                        }
                        catch (Exception ex)
                        {
                            // A failing block is logged and skipped; the remaining blocks are
                            // still written.
                            AddinManager.Logger.AddException("doFormula", ex);
                            adxUtils.WriteLine("@@@ doFormula: " + ex.Message, null);
                        }
                        finally
                        {
                            if (area1 != null)
                                Marshal.ReleaseComObject(area1);
                            area1 = null;

                            if (area2 != null)
                                Marshal.ReleaseComObject(area2);
                            area2 = null;
                            
                            if (column2 != null)
                                Marshal.ReleaseComObject(column2);
                            column2 = null;
                        }
                    }

                    // Same format handling as the replace path, applied to the new column.
                    if (System.Convert.ToString(numberFormat).Length > 0)
                        ins.NumberFormat = numberFormat;
                    else
                    {
                        columnsLookup.Copy(Type.Missing);
                        ins.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteFormats, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                        adxExcelUtils.Application.excelApp.CutCopyMode = 0;
                    }
                    if (selectRangeControllerItemSource.HasHeader)
                    {
                        // Header name goes above the new column.
                        rowsInIn = ins.get_Offset(-1, 0) as Microsoft.Office.Interop.Excel.Range;
                        c = rowsInIn.Cells;
                        insert = c[1, 1] as Microsoft.Office.Interop.Excel.Range;
                        insert.Value = columnNewName;
                    }
                    adxRangeUtils.SelectRange(ins);
                }
                return;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and shown on the progress window; the method then
                // returns normally.
                AddinManager.Logger.AddException("VlookupWizard.SubstituteForm.doFormula()", ex);
                Messages.ShowError(e.ProgressFormWindow, this.Icon, ex.Message, ex.Source);
                return;
            }
            finally
            {
                // Each Range declared at the top is released if it was assigned.
                if (sourceRange != null)
                    Marshal.ReleaseComObject(sourceRange);
                sourceRange = null;
                if (sourceColumn != null)
                    Marshal.ReleaseComObject(sourceColumn);
                sourceColumn = null;
                if (sCol != null)
                    Marshal.ReleaseComObject(sCol);
                sCol = null;

                if (columns != null)
                    Marshal.ReleaseComObject(columns);
                columns = null;
                if (insert != null)
                    Marshal.ReleaseComObject(insert);
                insert = null;

                if (c != null)
                    Marshal.ReleaseComObject(c);
                c = null;
                if (ins != null)
                    Marshal.ReleaseComObject(ins);
                ins = null;

                if (rows != null)
                    Marshal.ReleaseComObject(rows);
                rows = null;
                if (columnsLookupFinally != null)
                    Marshal.ReleaseComObject(columnsLookupFinally);
                columnsLookupFinally = null;
                if (columnsLookup != null)
                    Marshal.ReleaseComObject(columnsLookup);
                columnsLookup = null;

                if (rowsInIn != null)
                    Marshal.ReleaseComObject(rowsInIn);
                rowsInIn = null;
                if (rowsFinally != null)
                    Marshal.ReleaseComObject(rowsFinally);
                rowsFinally = null;
                if (columnsFinally != null)
                    Marshal.ReleaseComObject(columnsFinally);
                columnsFinally = null;

                if (columns1 != null)
                    Marshal.ReleaseComObject(columns1);
                columns1 = null;
            }
        }

        /// <summary>
        /// Key reference "$B7", key range "$E$2:$E$100" and value range "$F$2:$F$100" give
        /// "=INDEX($F$2:$F$100,MATCH($B7,$E$2:$E$100,0))". Match type 0 requires an exact match.
        /// </summary>
        private object processFormula(object value, string keyAdr, string valAdr)
        {
            return String.Format("=INDEX({0},MATCH({1},{2},0))", valAdr, value, keyAdr); // formula type
        }

        /// <summary>
        /// FALSE requests an exact match; index is the return column's position within the range.
        /// </summary>
        private object processFormulaVlkp(object value, string range, string index)
        {
            return String.Format("=VLOOKUP({0},{1},{2},FALSE)", value, range, index); // value type
        }

        /// <summary>
        /// The fourth argument "" makes a missing key show as empty text instead of #N/A.
        /// </summary>
        private object processFormulaXlkp(object value, string lookupRange, string returnRange)
        {
            return String.Format("=XLOOKUP({0},{1},{2},\"\")", value, lookupRange, returnRange); // value type
        }

        /// <summary>
        /// tag 1 selects the source table messages; any other value selects the lookup table
        /// messages. An empty address shows a warning and returns focus to that range. A range with
        /// no data, or one Tools.RangeIsNotValid rejects, gets the no-data warning. Exceptions are
        /// logged and count as invalid, and the data range is released in finally.
        /// </summary>
        private bool validateRange(TextBox edit, SelectRangeControllerItem item, Int32 tag)
        {
            string msg = String.Empty;
            if (item.IsEmptyRange())
            {
                msg = tag == 1 ? Localization.messages.msgPleaseSelectFirstRange : Localization.messages.msgPleaseSelectSecondRange;
                Messages.ShowWarning(base.Icon, msg, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductName);
                item.SetFocusAsync();
                return false;
            }
            Microsoft.Office.Interop.Excel.Range data = null;
            try
            {
                data = item.GetDataRange();
                if (data == null) return false;
                if (!adxRangeUtils.RangeHasData(data))
                {
                    msg = tag == 1 ? Localization.messages.msgSourceIsHaveNotData : Localization.messages.msgKeywordHaveNotData;
                    Messages.ShowWarning(base.Icon, msg, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort);
                    return false;
                }
                if (Tools.RangeIsNotValid(data))
                {
                    msg = tag == 1 ? Localization.messages.msgSourceIsHaveNotData : Localization.messages.msgKeywordHaveNotData;
                    Messages.ShowWarning(base.Icon, msg, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort);
                    return false;
                }
            }
            catch (Exception ex)
            {
                String msgEx = String.Format("VlookupWizard.SubstituteForm.validateRange(tag = {0})", tag.ToString());
                AddinManager.Logger.AddException(msgEx, ex);
                return false;
            }
            finally
            {
                if (data != null)
                    Marshal.ReleaseComObject(data);
                data = null;
            }
            return true;
        }

        /// <summary>
        /// Checks the source first, then the lookup; the first failure stops validation, so only
        /// one warning shows.
        /// </summary>
        private bool validate()
        {
            if (!validateRange(this.textBoxSelectSource, selectRangeControllerItemSource, 1))
                return false;
            if (!validateRange(this.textBoxSelectKeyword, selectRangeControllerItemLookup, 2))
                return false;
            return true;
        }
        #endregion

        #region Events
       
        /// <summary>
        /// F1 opens help for the host Office version and returns true so the key is consumed; other
        /// keys go to the base.
        /// </summary>
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData) // F1
        {
            if (keyData == Keys.F1)
            {
                adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, adxExcelUtils.Application.HelpUrlOfficeVersion);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Does nothing when manual is set. Otherwise a sender tagged "1", the source box, moves
        /// focus to the key column combo; any other tag moves it to the lookup column combo.
        /// </summary>
        private void set_focus(object sender, bool manual = false)
        {
            if (manual) return;
            if ((sender as Control).Tag.ToString() == "1")
                cbColumnsSource.Focus();
            else
                cbColumnsKeyword.Focus();
        }

        /// <summary>
        /// Focus goes to the lookup box when the source box already holds an address containing
        /// ":", otherwise to the source box. The lookup address passed to the constructor is
        /// applied last, asynchronously.
        /// </summary>
        private void on_Shown(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(textBoxSelectSource.Text) && textBoxSelectSource.Text.Contains(":"))
                textBoxSelectKeyword.Focus();
            else
                textBoxSelectSource.Focus();

            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.OnlyIfNeeded, DisplayModeParameters.Instance, true);

            if (!string.IsNullOrEmpty(startLookupRangeAddress))
                resetLookupAddressAsync(startLookupRangeAddress);
        }
        
        private void on_Closing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved before the cancel check, so they are written even when this close
            // is cancelled.
            registrySave();
            if (this.skipClosing)
            {
                e.Cancel = true;
                skipClosing = false;
            }
        }

        #region CommandsPanel
        private void onDialogTemplateAdx_CancelClick(object sender, EventArgs e)
        {
            // Clears skipClosing so this close is not cancelled.
            this.skipClosing = false;
            base.Close();
        }

        private void onBottomPanel_AdxAboutClick(object sender, EventArgs e)
        {
            new AdxThreadInfo(Consts.GetThreadInfoProperties(), (RoamingProfile)null).ShowAboutFormFreeVersion(false);
        }

        /// <summary>
        /// Validates both ranges, counts their rows, and asks for confirmation when either has
        /// 10000 rows or more. Declining sets skipClosing and returns with the form still open.
        /// Otherwise it activates the source sheet, turns off screen updating, and backs up the
        /// sheet if requested. It then runs doFormula with doReplace taken from the insert-formula
        /// checkbox. Screen updating is restored in finally, and DialogResult becomes OK only after
        /// the run. The Range and sheet objects are released in finally.
        /// </summary>
        private void onDialogTemplateAdx_OkClick(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Range rangeSource = null;
            Microsoft.Office.Interop.Excel.Range rangeLookup = null;
            Microsoft.Office.Interop.Excel.Worksheet activesheet = null;
            try
            {
                if (!validate()) return;
                rangeSource = selectRangeControllerItemSource.GetDataRange();
                finalyTotalRowSource = adxRangeUtils.RowsCount(rangeSource);
                rangeLookup = selectRangeControllerItemLookup.GetDataRange();
                finalyTotalRowLookup = adxRangeUtils.RowsCount(rangeLookup);

                // The three prompts are checked in this order, so the combined message wins when
                // both ranges are large.
                if (finalyTotalRowSource >= 10000 && finalyTotalRowLookup >= 10000)
                {
                    if (Messages.ShowQuestion(base.Icon, ObroVik.AddIns.xlAutoReplace.Localization.messages.msgRangesHaveMuchCells, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel, String.Empty) == DialogResult.Cancel)
                    {
                        this.skipClosing = true;
                        return;
                    }
                }
                else if (finalyTotalRowSource >= 10000)
                {
                    if (Messages.ShowQuestion(base.Icon, ObroVik.AddIns.xlAutoReplace.Localization.messages.msgSourceHaveMuchCells, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel, String.Empty) == DialogResult.Cancel)
                    {
                        this.skipClosing = true;
                        return;
                    }
                }
                else if (finalyTotalRowLookup >= 10000)
                {
                    if (Messages.ShowQuestion(base.Icon, ObroVik.AddIns.xlAutoReplace.Localization.messages.msgLookupHaveMuchCells, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel, String.Empty) == DialogResult.Cancel)
                    {
                        this.skipClosing = true;
                        return;
                    }
                }

                activesheet = rangeSource.Worksheet;
                activesheet.Activate();
                Boolean oldScreenUpdating = xlApp.ScreenUpdating;
                xlApp.ScreenUpdating = false;
                try
                {
                    // If the backup returns false, the operation stops before anything changes;
                    // screen updating is still restored.
                    if (!Tools.BackUpWorkSheet(checkBoxBackup, selectRangeControllerItemSource))
                        return;

                    doReplace = checkBoxInsertFormula.Checked;
                    CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.VlookupWizard); // Начало долгой команды

                    // The second argument is true when the source has more than 1000 rows.
                    ProgressForm.DialogExecuteThread(doFormula, adxRangeUtils.RowsCount(rangeSource) > 1000, null, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort);

                    CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.VlookupWizard); // Конец долгой команды
                }
                finally
                {
                    xlApp.ScreenUpdating = oldScreenUpdating;
                }
                this.skipClosing = false;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Known warning exception types are shown as warnings; anything else is shown as
                // an error. Every case is logged.
                if (ex is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(base.Icon, ex.Message, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductName);
                }
                else if ((ex is EAdxExcelUtilsException) && (ex as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(base.Icon, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductName);
                }
                else
                {
                    Messages.ShowError(base.Icon, ex.Message, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductName);
                }
                AddinManager.Logger.AddException("onDialogTemplateAdx_OkClick", ex);                
                adxUtils.WriteLine("@@@ onDialogTemplateAdx_OkClick: " + ex.Message, null);
                return;
            }
            finally
            {
                if (rangeSource != null)
                    Marshal.ReleaseComObject(rangeSource);
                rangeSource = null;
                if (rangeLookup != null)
                    Marshal.ReleaseComObject(rangeLookup);
                rangeLookup = null;
                if (activesheet != null)
                    Marshal.ReleaseComObject(activesheet);
                activesheet = null;
            }
        }

        #endregion

        #region OtherControls
        /// <summary>
        /// Swaps the OK button text between replace and insert and stores the choice in reg at
        /// once.
        /// </summary>
        private void onCheckBoxInsertFormula_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxInsertFormula.Checked)
                dialogTemplate.ButtonOK.Text = Localization.ui.frmButtonReplaceText_replace;
            else
                dialogTemplate.ButtonOK.Text = Localization.ui.frmButtonReplaceText_insert;
            
            reg.cbInsertAsFormula = this.checkBoxInsertFormula.Checked;
        }

        private void onCheckBoxUseXLookup_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Simulates a hover one pixel inside the schematic region of whichever input, or input
        /// child, raised the move.
        /// </summary>
        private void onControl_MouseMove(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control == this.textBoxSelectSource || control.Parent == this.textBoxSelectSource)
                doDrawImage(Area.MasterTable.X + 1, Area.MasterTable.Y + 1);

            if (control == this.cbColumnsSource || control.Parent == this.cbColumnsSource)
                doDrawImage(Area.KeyColumn.X + 1, Area.KeyColumn.Y + 1);

            if (control == this.textBoxSelectKeyword || control.Parent == this.textBoxSelectKeyword)
                doDrawImage(Area.LookupTable.X + 1, Area.LookupTable.Y + 1);

            if (control == this.cbColumnsKeyword || control.Parent == this.cbColumnsKeyword)
                doDrawImage(Area.LookupColumn.X + 1, Area.LookupColumn.Y + 1);

            if (control == this.cbColumnsValue || control.Parent == this.cbColumnsValue)
                doDrawImage(Area.ReplaceColumn.X + 1, Area.ReplaceColumn.Y + 1);
        }

        private void onControl_MouseLeave(object sender, EventArgs e)
        {
            // Leaving an input clears the tip.
            clearDraw();
        }

        /// <summary>
        /// Clicks on anything other than a column combo or its direct child are ignored. The tag
        /// comes from the control, or from its parent when the control's tag converts to 0. "3" is
        /// the key column combo; "4" and "5" are the lookup-side combos. Tags above 3 activate the
        /// lookup range's workbook and sheet, others the source's.
        /// </summary>
        private void onComboBox_Click(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (!(control is ComboBox) && !(control.Parent is ComboBox)) return;
            Int32 tag = System.Convert.ToInt32(control.Tag);
            if (tag == 0)
                tag = System.Convert.ToInt32(control.Parent.Tag);
            SelectRangeControllerItem item = tag > 3 ? selectRangeControllerItemLookup : selectRangeControllerItemSource;
            item.SelectedRange.ActivateWorkbookAndSheet();
        }
        #endregion OtherControls
        #endregion Events

        #region SelectRange

        /// <summary>
        /// Refreshes the combos for one range, and an empty address forces clear. The source range
        /// fills the key combo. The lookup range fills both the lookup and return combos, and moves
        /// the return combo to the second column when there is one, so the two default to different
        /// columns. On any exception the affected combos are emptied and disabled.
        /// </summary>
        private void fillData(SelectRangeControllerItem item, Boolean clear = false)
        {
            try
            {
                if (String.IsNullOrEmpty(item.SelectedRange.FullAddress))
                    clear = true;
                if (item == selectRangeControllerItemSource)
                {
                    sourceTableColumns = selectRangeControllerItemSource.GetColumnsData();
                    fillComboBox(cbColumnsSource, sourceTableColumns, clear);
                }
                else
                {
                    keywordTableColumns = selectRangeControllerItemLookup.GetColumnsData();
                    fillComboBox(cbColumnsKeyword, keywordTableColumns, clear);
                    fillComboBox(cbColumnsValue, keywordTableColumns, clear);
                    if (cbColumnsValue.Items.Count > 1)
                        cbColumnsValue.SelectedIndex = 1;
                }
            }
            catch
            {
                if (item == selectRangeControllerItemSource)
                    fillComboBox(cbColumnsSource, null, clear);
                else
                {
                    fillComboBox(cbColumnsKeyword, null, clear);
                    fillComboBox(cbColumnsValue, null, clear);
                }
            }
        }

        /// <summary>
        /// A range overlapping the other range is rejected with an error and reset to empty.
        /// fillData then finds an empty address and clears its combos.
        /// </summary>
        private void   onSelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            SelectRangeControllerItem otherItem = e.Item == selectRangeControllerItemSource ? selectRangeControllerItemLookup : selectRangeControllerItemSource;

            if (Tools.IsIntersected(e.Item, otherItem))
            {
                string msg = e.Item == selectRangeControllerItemSource ? Localization.messages.msgIntersectMaster : Localization.messages.msgIntersectLookup;
                Messages.ShowError(base.Icon, msg, ObroVik.AddIns.xlAutoReplace.Localization.strings.ProductNameShort);
                e.Item.SetRange(null, true);
            }

            fillData(e.Item, false);
        }

        /// <summary>
        /// Column data is read from the controller, so the combos are refilled after a header row
        /// count change.
        /// </summary>
        private void onSelectRangeController_ItemHeaderRowsCountChanged(object sender, HeaderRowsCountChangedEventArgs e)
        {
            fillData(e.Item);
        }

        #endregion SelectRange

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate;
        private ObroVik.AddIns.AdxControls.Panel mainPanel;
        public ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
        private ObroVik.AddIns.AdxControls.ComboBox cbColumnsKeyword;
        private ObroVik.AddIns.AdxControls.Label labelSelectKeyword;
        private ObroVik.AddIns.AdxControls.Label labelSelectColumnKeyword;
        private ObroVik.AddIns.AdxControls.Label labelSelectSource;
        private ObroVik.AddIns.AdxControls.CheckBoxHeaderRows checkBoxKeywordRangeHasHeader;
        private ObroVik.AddIns.AdxControls.CheckBoxHeaderRows checkBoxSourceTableHasHeader;
        private ObroVik.AddIns.AdxControls.ComboBox cbColumnsSource;
        private ObroVik.AddIns.AdxControls.Label labelSelectColumnSource;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipColumnValue;
        private ObroVik.AddIns.AdxControls.Label labelSelectColumnValue;
        private ObroVik.AddIns.AdxControls.ComboBox cbColumnsValue;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipColumnKeyword;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipSelectSource;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxInsertFormula;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipSelectKeyword;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipInsertAsFormula;
        private ObroVik.AddIns.AdxControls.Button buttonShow;
        private ObroVik.AddIns.AdxControls.Panel infoPanel;
        private ObroVik.AddIns.AdxControls.RichTextBox richTextBoxTips;
        private ObroVik.AddIns.AdxControls.PictureBox pictureBoxTips;
        private ExtendedPanel panelShield;
        private ObroVik.AddIns.AdxControls.PictureBox pictureBoxYellow;
        private ObroVik.AddIns.AdxControls.Button buttonHide;
        private ObroVik.AddIns.AdxControls.LineSeparator lineControlBottom;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipKeyColumn;
        /// <summary>
        /// Shared hint tooltip for disabled column combos, shown from onMainPanel_MouseMove and
        /// hidden by hideTooltips.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Tooltip tooltipCombos;
        /// <summary>
        /// Owns the two range items. Its ItemAddressChanged and ItemHeaderRowsCountChanged events
        /// drive fillData.
        /// </summary>
        internal ObroVik.AddIns.Controllers.SelectRangeController SelectRangeController;
        public ObroVik.AddIns.AdxControls.TextBox textBoxSelectKeyword;
        private ObroVik.AddIns.AdxControls.TextBox textBoxSelectSource;
        /// <summary>
        /// Source range item, bound to textBoxSelectSource and checkBoxSourceTableHasHeader.
        /// </summary>
        private ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemSource;
        /// <summary>
        /// Lookup range item, bound to textBoxSelectKeyword and checkBoxKeywordRangeHasHeader.
        /// </summary>
        private ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemLookup;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUseXLookup;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipUseXLookup;

        /// <summary>
        /// Disposes the designer container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in 96-DPI pixels. mainPanel fills the dialog's inner panel on the right,
        /// and the 372-wide infoPanel sits to its left. Tags "1" to "5" on the two range boxes and
        /// three column combos are read by set_focus and onComboBox_Click. The column combos start
        /// disabled until fillComboBox enables them, and checkBoxInsertFormula and its info tip
        /// start hidden. The lookup range item differs from the source item in not cropping after
        /// selection and not being the initial item.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubstituteForm));
            this.mainPanel = new ObroVik.AddIns.AdxControls.Panel();
            this.infoTipKeyColumn = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelSelectColumnSource = new ObroVik.AddIns.AdxControls.Label();
            this.buttonShow = new ObroVik.AddIns.AdxControls.Button();
            this.infoTipInsertAsFormula = new ObroVik.AddIns.AdxControls.InfoTip();
            this.checkBoxInsertFormula = new ObroVik.AddIns.AdxControls.CheckBox();
            this.infoTipSelectKeyword = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelSelectKeyword = new ObroVik.AddIns.AdxControls.Label();
            this.infoTipColumnValue = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelSelectColumnValue = new ObroVik.AddIns.AdxControls.Label();
            this.cbColumnsValue = new ObroVik.AddIns.AdxControls.ComboBox();
            this.infoTipColumnKeyword = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelSelectColumnKeyword = new ObroVik.AddIns.AdxControls.Label();
            this.infoTipSelectSource = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelSelectSource = new ObroVik.AddIns.AdxControls.Label();
            this.cbColumnsSource = new ObroVik.AddIns.AdxControls.ComboBox();
            this.checkBoxKeywordRangeHasHeader = new ObroVik.AddIns.AdxControls.CheckBoxHeaderRows();
            this.checkBoxSourceTableHasHeader = new ObroVik.AddIns.AdxControls.CheckBoxHeaderRows();
            this.textBoxSelectSource = new ObroVik.AddIns.AdxControls.TextBox();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.cbColumnsKeyword = new ObroVik.AddIns.AdxControls.ComboBox();
            this.textBoxSelectKeyword = new ObroVik.AddIns.AdxControls.TextBox();
            this.checkBoxUseXLookup = new ObroVik.AddIns.AdxControls.CheckBox();
            this.infoTipUseXLookup = new ObroVik.AddIns.AdxControls.InfoTip();
            this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.infoPanel = new ObroVik.AddIns.AdxControls.Panel();
            this.panelShield = new ExtendedPanel();
            this.pictureBoxYellow = new ObroVik.AddIns.AdxControls.PictureBox();
            this.buttonHide = new ObroVik.AddIns.AdxControls.Button();
            this.lineControlBottom = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.pictureBoxTips = new ObroVik.AddIns.AdxControls.PictureBox();
            this.richTextBoxTips = new ObroVik.AddIns.AdxControls.RichTextBox();
            this.tooltipCombos = new ObroVik.AddIns.AdxControls.Tooltip();
            this.SelectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController();
            this.selectRangeControllerItemSource = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
            this.selectRangeControllerItemLookup = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
            this.mainPanel.SuspendLayout();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.infoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYellow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTips)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainPanel.Controls.Add(this.infoTipKeyColumn);
            this.mainPanel.Controls.Add(this.buttonShow);
            this.mainPanel.Controls.Add(this.infoTipInsertAsFormula);
            this.mainPanel.Controls.Add(this.infoTipSelectKeyword);
            this.mainPanel.Controls.Add(this.checkBoxInsertFormula);
            this.mainPanel.Controls.Add(this.infoTipColumnValue);
            this.mainPanel.Controls.Add(this.cbColumnsValue);
            this.mainPanel.Controls.Add(this.labelSelectColumnValue);
            this.mainPanel.Controls.Add(this.infoTipColumnKeyword);
            this.mainPanel.Controls.Add(this.infoTipSelectSource);
            this.mainPanel.Controls.Add(this.cbColumnsSource);
            this.mainPanel.Controls.Add(this.labelSelectColumnSource);
            this.mainPanel.Controls.Add(this.checkBoxKeywordRangeHasHeader);
            this.mainPanel.Controls.Add(this.checkBoxSourceTableHasHeader);
            this.mainPanel.Controls.Add(this.textBoxSelectSource);
            this.mainPanel.Controls.Add(this.labelSelectSource);
            this.mainPanel.Controls.Add(this.checkBoxBackup);
            this.mainPanel.Controls.Add(this.cbColumnsKeyword);
            this.mainPanel.Controls.Add(this.labelSelectKeyword);
            this.mainPanel.Controls.Add(this.textBoxSelectKeyword);
            this.mainPanel.Controls.Add(this.labelSelectColumnKeyword);
            this.mainPanel.Controls.Add(this.checkBoxUseXLookup);
            this.mainPanel.Controls.Add(this.infoTipUseXLookup);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Main;
            this.mainPanel.Size = new System.Drawing.Size(390, 342);
            this.mainPanel.TabIndex = 0;
            // 
            // infoTipKeyColumn
            // 
            this.infoTipKeyColumn.AutoSize = true;
            this.infoTipKeyColumn.BindControl = this.labelSelectColumnSource;
            this.infoTipKeyColumn.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Info;
            this.infoTipKeyColumn.Location = new System.Drawing.Point(88, 90);
            this.infoTipKeyColumn.Name = "infoTipKeyColumn";
            this.infoTipKeyColumn.ShowTopLeft = false;
            this.infoTipKeyColumn.Size = new System.Drawing.Size(16, 16);
            this.infoTipKeyColumn.TabIndex = 23;
            this.infoTipKeyColumn.TabStop = false;
            // 
            // labelSelectColumnSource
            // 
            this.labelSelectColumnSource.AutoSize = true;
            this.labelSelectColumnSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectColumnSource.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            this.labelSelectColumnSource.Location = new System.Drawing.Point(18, 90);
            this.labelSelectColumnSource.Name = "labelSelectColumnSource";
            this.labelSelectColumnSource.Size = new System.Drawing.Size(66, 15);
            this.labelSelectColumnSource.TabIndex = 4;
            this.labelSelectColumnSource.Text = "Key column:";
            // 
            // buttonShow
            // 
            this.buttonShow.Badge = -1;
            this.buttonShow.BadgeImage = null;
            this.buttonShow.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonShow.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
            this.buttonShow.DisabledBadgeImage = null;
            this.buttonShow.DisabledImage = null;
            this.buttonShow.DisabledImageSprite = null;
            this.buttonShow.DisableTableStyle = false;
            this.buttonShow.Image = null;
            this.buttonShow.ImageSprite = null;
            this.buttonShow.Location = new System.Drawing.Point(0, 0);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.Size = new System.Drawing.Size(22, 22);
            this.buttonShow.TabIndex = 22;
            this.buttonShow.Text = "<";
            this.buttonShow.UseVisualStyleBackColor = true;
            this.buttonShow.WithArrow = false;
            // 
            // infoTipInsertAsFormula
            // 
            this.infoTipInsertAsFormula.AutoSize = true;
            this.infoTipInsertAsFormula.BindControl = this.checkBoxInsertFormula;
            this.infoTipInsertAsFormula.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Info;
            this.infoTipInsertAsFormula.Location = new System.Drawing.Point(288, 312);
            this.infoTipInsertAsFormula.Name = "infoTipInsertAsFormula";
            this.infoTipInsertAsFormula.ShowTopLeft = false;
            this.infoTipInsertAsFormula.Size = new System.Drawing.Size(16, 16);
            this.infoTipInsertAsFormula.TabIndex = 21;
            this.infoTipInsertAsFormula.TabStop = false;
            this.infoTipInsertAsFormula.Visible = false;
            // 
            // checkBoxInsertFormula
            // 
            this.checkBoxInsertFormula.AutoSize = true;
            this.checkBoxInsertFormula.Location = new System.Drawing.Point(207, 310);
            this.checkBoxInsertFormula.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxInsertFormula.Name = "checkBoxInsertFormula";
            this.checkBoxInsertFormula.Size = new System.Drawing.Size(81, 19);
            this.checkBoxInsertFormula.TabIndex = 18;
            this.checkBoxInsertFormula.Text = "Insert value";
            this.checkBoxInsertFormula.UseDefaultStyle = true;
            this.checkBoxInsertFormula.Visible = false;
            // 
            // infoTipSelectKeyword
            // 
            this.infoTipSelectKeyword.AutoSize = true;
            this.infoTipSelectKeyword.BindControl = this.labelSelectKeyword;
            this.infoTipSelectKeyword.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Info;
            this.infoTipSelectKeyword.Location = new System.Drawing.Point(94, 138);
            this.infoTipSelectKeyword.Name = "infoTipSelectKeyword";
            this.infoTipSelectKeyword.ShowTopLeft = false;
            this.infoTipSelectKeyword.Size = new System.Drawing.Size(16, 16);
            this.infoTipSelectKeyword.TabIndex = 7;
            this.infoTipSelectKeyword.TabStop = false;
            // 
            // labelSelectKeyword
            // 
            this.labelSelectKeyword.AutoSize = true;
            this.labelSelectKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectKeyword.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            this.labelSelectKeyword.Location = new System.Drawing.Point(18, 138);
            this.labelSelectKeyword.Name = "labelSelectKeyword";
            this.labelSelectKeyword.Size = new System.Drawing.Size(72, 15);
            this.labelSelectKeyword.TabIndex = 6;
            this.labelSelectKeyword.Text = "Lookup table:";
            // 
            // infoTipColumnValue
            // 
            this.infoTipColumnValue.AutoSize = true;
            this.infoTipColumnValue.BindControl = this.labelSelectColumnValue;
            this.infoTipColumnValue.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Info;
            this.infoTipColumnValue.Location = new System.Drawing.Point(104, 228);
            this.infoTipColumnValue.Name = "infoTipColumnValue";
            this.infoTipColumnValue.ShowTopLeft = false;
            this.infoTipColumnValue.Size = new System.Drawing.Size(16, 16);
            this.infoTipColumnValue.TabIndex = 14;
            this.infoTipColumnValue.TabStop = false;
            // 
            // labelSelectColumnValue
            // 
            this.labelSelectColumnValue.AutoSize = true;
            this.labelSelectColumnValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectColumnValue.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            this.labelSelectColumnValue.Location = new System.Drawing.Point(18, 228);
            this.labelSelectColumnValue.Name = "labelSelectColumnValue";
            this.labelSelectColumnValue.Size = new System.Drawing.Size(82, 15);
            this.labelSelectColumnValue.TabIndex = 13;
            this.labelSelectColumnValue.Text = "Return column:";
            // 
            // cbColumnsValue
            // 
            this.cbColumnsValue.AllowOnlyNumbers = false;
            this.cbColumnsValue.AllowPopupWhenTextChanged = true;
            this.cbColumnsValue.AutoResetErrorMode = true;
            this.cbColumnsValue.DescriptionWidthPercent = 65;
            this.cbColumnsValue.Enabled = false;
            this.cbColumnsValue.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.cbColumnsValue.IsDropDown = true;
            this.cbColumnsValue.IsSymbolsTyping = false;
            this.cbColumnsValue.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("cbColumnsValue.Items")));
            this.cbColumnsValue.Location = new System.Drawing.Point(132, 224);
            this.cbColumnsValue.MaxLength = 32767;
            this.cbColumnsValue.MaxPopupItemsCount = 10;
            this.cbColumnsValue.Name = "cbColumnsValue";
            this.cbColumnsValue.PasswordChar = '\0';
            this.cbColumnsValue.Placeholder = null;
            this.cbColumnsValue.SelectedIndex = -1;
            this.cbColumnsValue.ShowDescription = false;
            this.cbColumnsValue.ShowDropButton = true;
            this.cbColumnsValue.Size = new System.Drawing.Size(240, 24);
            this.cbColumnsValue.TabIndex = 15;
            this.cbColumnsValue.Tag = "5";
            this.cbColumnsValue.UseDefaultStyle = true;
            this.cbColumnsValue.Value = "";
            // 
            // infoTipColumnKeyword
            // 
            this.infoTipColumnKeyword.AutoSize = true;
            this.infoTipColumnKeyword.BindControl = this.labelSelectColumnKeyword;
            this.infoTipColumnKeyword.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Info;
            this.infoTipColumnKeyword.Location = new System.Drawing.Point(109, 198);
            this.infoTipColumnKeyword.Name = "infoTipColumnKeyword";
            this.infoTipColumnKeyword.ShowTopLeft = false;
            this.infoTipColumnKeyword.Size = new System.Drawing.Size(16, 16);
            this.infoTipColumnKeyword.TabIndex = 11;
            this.infoTipColumnKeyword.TabStop = false;
            // 
            // labelSelectColumnKeyword
            // 
            this.labelSelectColumnKeyword.AutoSize = true;
            this.labelSelectColumnKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectColumnKeyword.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            this.labelSelectColumnKeyword.Location = new System.Drawing.Point(18, 198);
            this.labelSelectColumnKeyword.Name = "labelSelectColumnKeyword";
            this.labelSelectColumnKeyword.Size = new System.Drawing.Size(87, 15);
            this.labelSelectColumnKeyword.TabIndex = 10;
            this.labelSelectColumnKeyword.Text = "Lookup column:";
            // 
            // infoTipSelectSource
            // 
            this.infoTipSelectSource.AutoSize = true;
            this.infoTipSelectSource.BindControl = this.labelSelectSource;
            this.infoTipSelectSource.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Info;
            this.infoTipSelectSource.Location = new System.Drawing.Point(78, 30);
            this.infoTipSelectSource.Name = "infoTipSelectSource";
            this.infoTipSelectSource.ShowTopLeft = false;
            this.infoTipSelectSource.Size = new System.Drawing.Size(16, 16);
            this.infoTipSelectSource.TabIndex = 1;
            this.infoTipSelectSource.TabStop = false;
            // 
            // labelSelectSource
            // 
            this.labelSelectSource.AutoSize = true;
            this.labelSelectSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectSource.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            this.labelSelectSource.Location = new System.Drawing.Point(18, 30);
            this.labelSelectSource.Name = "labelSelectSource";
            this.labelSelectSource.Size = new System.Drawing.Size(56, 15);
            this.labelSelectSource.TabIndex = 0;
            this.labelSelectSource.Text = "Your table:";
            // 
            // cbColumnsSource
            // 
            this.cbColumnsSource.AllowOnlyNumbers = false;
            this.cbColumnsSource.AllowPopupWhenTextChanged = true;
            this.cbColumnsSource.AutoResetErrorMode = true;
            this.cbColumnsSource.DescriptionWidthPercent = 65;
            this.cbColumnsSource.Enabled = false;
            this.cbColumnsSource.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.cbColumnsSource.IsDropDown = true;
            this.cbColumnsSource.IsSymbolsTyping = false;
            this.cbColumnsSource.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("cbColumnsSource.Items")));
            this.cbColumnsSource.Location = new System.Drawing.Point(132, 86);
            this.cbColumnsSource.MaxLength = 32767;
            this.cbColumnsSource.MaxPopupItemsCount = 10;
            this.cbColumnsSource.Name = "cbColumnsSource";
            this.cbColumnsSource.PasswordChar = '\0';
            this.cbColumnsSource.Placeholder = null;
            this.cbColumnsSource.SelectedIndex = -1;
            this.cbColumnsSource.ShowDescription = false;
            this.cbColumnsSource.ShowDropButton = true;
            this.cbColumnsSource.Size = new System.Drawing.Size(240, 24);
            this.cbColumnsSource.TabIndex = 5;
            this.cbColumnsSource.Tag = "3";
            this.cbColumnsSource.UseDefaultStyle = true;
            this.cbColumnsSource.Value = "";
            // 
            // checkBoxKeywordRangeHasHeader
            // 
            this.checkBoxKeywordRangeHasHeader.Location = new System.Drawing.Point(132, 163);
            this.checkBoxKeywordRangeHasHeader.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxKeywordRangeHasHeader.MaxRowsCount = 2147483647;
            this.checkBoxKeywordRangeHasHeader.Name = "checkBoxKeywordRangeHasHeader";
            this.checkBoxKeywordRangeHasHeader.RowsCount = 0;
            this.checkBoxKeywordRangeHasHeader.Size = new System.Drawing.Size(186, 24);
            this.checkBoxKeywordRangeHasHeader.TabIndex = 9;
            this.checkBoxKeywordRangeHasHeader.TableName = "Lookup table";
            this.checkBoxKeywordRangeHasHeader.Text = "Lookup table has headers";
            // 
            // checkBoxSourceTableHasHeader
            // 
            this.checkBoxSourceTableHasHeader.Location = new System.Drawing.Point(132, 55);
            this.checkBoxSourceTableHasHeader.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxSourceTableHasHeader.MaxRowsCount = 2147483647;
            this.checkBoxSourceTableHasHeader.Name = "checkBoxSourceTableHasHeader";
            this.checkBoxSourceTableHasHeader.RowsCount = 0;
            this.checkBoxSourceTableHasHeader.Size = new System.Drawing.Size(170, 24);
            this.checkBoxSourceTableHasHeader.TabIndex = 3;
            this.checkBoxSourceTableHasHeader.TableName = "Your table";
            this.checkBoxSourceTableHasHeader.Text = "Your table has headers";
            // 
            // textBoxSelectSource
            // 
            this.textBoxSelectSource.AllowOnlyNumbers = false;
            this.textBoxSelectSource.AutoResetErrorMode = true;
            this.textBoxSelectSource.AutoScroll = false;
            this.textBoxSelectSource.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxSelectSource.Location = new System.Drawing.Point(132, 26);
            this.textBoxSelectSource.MaxLength = 32767;
            this.textBoxSelectSource.Multiline = false;
            this.textBoxSelectSource.Name = "textBoxSelectSource";
            this.textBoxSelectSource.NullValue = null;
            this.textBoxSelectSource.PasswordChar = '\0';
            this.textBoxSelectSource.Placeholder = null;
            this.textBoxSelectSource.ReadOnly = false;
            this.textBoxSelectSource.ShortcutsEnabled = true;
            this.textBoxSelectSource.ShowButtonsOnlyFocused = false;
            this.textBoxSelectSource.Size = new System.Drawing.Size(240, 24);
            this.textBoxSelectSource.TabIndex = 2;
            this.textBoxSelectSource.Tag = "1";
            this.textBoxSelectSource.UseDefaultStyle = true;
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Worksheet;
            this.checkBoxBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.checkBoxBackup.Checked = true;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(18, 310);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
            this.checkBoxBackup.TabIndex = 19;
            this.checkBoxBackup.Text = "Back up worksheet";
            // 
            // cbColumnsKeyword
            // 
            this.cbColumnsKeyword.AllowOnlyNumbers = false;
            this.cbColumnsKeyword.AllowPopupWhenTextChanged = true;
            this.cbColumnsKeyword.AutoResetErrorMode = true;
            this.cbColumnsKeyword.DescriptionWidthPercent = 65;
            this.cbColumnsKeyword.Enabled = false;
            this.cbColumnsKeyword.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.cbColumnsKeyword.IsDropDown = true;
            this.cbColumnsKeyword.IsSymbolsTyping = false;
            this.cbColumnsKeyword.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("cbColumnsKeyword.Items")));
            this.cbColumnsKeyword.Location = new System.Drawing.Point(132, 194);
            this.cbColumnsKeyword.MaxLength = 32767;
            this.cbColumnsKeyword.MaxPopupItemsCount = 10;
            this.cbColumnsKeyword.Name = "cbColumnsKeyword";
            this.cbColumnsKeyword.PasswordChar = '\0';
            this.cbColumnsKeyword.Placeholder = null;
            this.cbColumnsKeyword.SelectedIndex = -1;
            this.cbColumnsKeyword.ShowDescription = false;
            this.cbColumnsKeyword.ShowDropButton = true;
            this.cbColumnsKeyword.Size = new System.Drawing.Size(240, 24);
            this.cbColumnsKeyword.TabIndex = 12;
            this.cbColumnsKeyword.Tag = "4";
            this.cbColumnsKeyword.UseDefaultStyle = true;
            this.cbColumnsKeyword.Value = "";
            // 
            // textBoxSelectKeyword
            // 
            this.textBoxSelectKeyword.AllowOnlyNumbers = false;
            this.textBoxSelectKeyword.AutoResetErrorMode = true;
            this.textBoxSelectKeyword.AutoScroll = false;
            this.textBoxSelectKeyword.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxSelectKeyword.Location = new System.Drawing.Point(132, 134);
            this.textBoxSelectKeyword.MaxLength = 32767;
            this.textBoxSelectKeyword.Multiline = false;
            this.textBoxSelectKeyword.Name = "textBoxSelectKeyword";
            this.textBoxSelectKeyword.NullValue = null;
            this.textBoxSelectKeyword.PasswordChar = '\0';
            this.textBoxSelectKeyword.Placeholder = null;
            this.textBoxSelectKeyword.ReadOnly = false;
            this.textBoxSelectKeyword.ShortcutsEnabled = true;
            this.textBoxSelectKeyword.ShowButtonsOnlyFocused = false;
            this.textBoxSelectKeyword.Size = new System.Drawing.Size(240, 24);
            this.textBoxSelectKeyword.TabIndex = 8;
            this.textBoxSelectKeyword.Tag = "2";
            this.textBoxSelectKeyword.UseDefaultStyle = true;
            // 
            // checkBoxUseXLookup
            // 
            this.checkBoxUseXLookup.AutoSize = true;
            this.checkBoxUseXLookup.Enabled = false;
            this.checkBoxUseXLookup.Location = new System.Drawing.Point(18, 274);
            this.checkBoxUseXLookup.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxUseXLookup.Name = "checkBoxUseXLookup";
            this.checkBoxUseXLookup.Size = new System.Drawing.Size(227, 19);
            this.checkBoxUseXLookup.TabIndex = 18;
            this.checkBoxUseXLookup.Text = "Use XLookup instead of Index && Match";
            this.checkBoxUseXLookup.UseDefaultStyle = true;
            // 
            // infoTipUseXLookup
            // 
            this.infoTipUseXLookup.AutoSize = true;
            this.infoTipUseXLookup.BindControl = this.checkBoxUseXLookup;
            this.infoTipUseXLookup.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Info;
            this.infoTipUseXLookup.Location = new System.Drawing.Point(245, 276);
            this.infoTipUseXLookup.Name = "infoTipUseXLookup";
            this.infoTipUseXLookup.ShowTopLeft = false;
            this.infoTipUseXLookup.Size = new System.Drawing.Size(16, 16);
            this.infoTipUseXLookup.TabIndex = 21;
            this.infoTipUseXLookup.TabStop = false;
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dialogTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.dialogTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // 
            // dialogTemplate.BottomPanel
            // 
            this.dialogTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.dialogTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.dialogTemplate.BottomPanel.BackColor = System.Drawing.Color.Transparent;
            this.dialogTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dialogTemplate.BottomPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dialogTemplate.BottomPanel.Location = new System.Drawing.Point(0, 342);
            this.dialogTemplate.BottomPanel.Name = "bottomPanel";
            this.dialogTemplate.BottomPanel.NeverShowActivateButton = false;
            this.dialogTemplate.BottomPanel.ShowAboutButton = true;
            this.dialogTemplate.BottomPanel.ShowActivateButton = false;
            this.dialogTemplate.BottomPanel.ShowBarMenu = true;
            this.dialogTemplate.BottomPanel.ShowCollectionHelp = false;
            this.dialogTemplate.BottomPanel.ShowF1Button = true;
            this.dialogTemplate.BottomPanel.ShowHelpButton = true;
            this.dialogTemplate.BottomPanel.ShowHomeButton = false;
            this.dialogTemplate.BottomPanel.ShowLogoButton = false;
            this.dialogTemplate.BottomPanel.ShowNoticeButton = false;
            this.dialogTemplate.BottomPanel.ShowOptionsButton = false;
            this.dialogTemplate.BottomPanel.ShowSupportButton = true;
            this.dialogTemplate.BottomPanel.Size = new System.Drawing.Size(390, 56);
            this.dialogTemplate.BottomPanel.TabIndex = 5;
            this.dialogTemplate.BottomPanel.ThreadInfoProperties = null;
            this.dialogTemplate.EnableOkButton = true;
            this.dialogTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            // 
            // dialogTemplate.InnerPanel
            // 
            this.dialogTemplate.InnerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.dialogTemplate.InnerPanel.Controls.Add(this.mainPanel);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.InnerPanel.Name = "innerPanel";
            this.dialogTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Inner;
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(390, 342);
            this.dialogTemplate.InnerPanel.TabIndex = 4;
            this.dialogTemplate.Location = new System.Drawing.Point(374, 0);
            this.dialogTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.ShowAboutButton = true;
            this.dialogTemplate.ShowActivateButton = false;
            this.dialogTemplate.ShowBarMenu = true;
            this.dialogTemplate.ShowCancelButton = true;
            this.dialogTemplate.ShowHelpButton = true;
            this.dialogTemplate.ShowLogoButton = false;
            this.dialogTemplate.ShowNoticeButton = false;
            this.dialogTemplate.ShowOptionsButton = false;
            this.dialogTemplate.ShowSupportButton = true;
            this.dialogTemplate.Size = new System.Drawing.Size(390, 398);
            this.dialogTemplate.TabIndex = 0;
            this.dialogTemplate.TextOkButton = "Replace";
            this.dialogTemplate.ThreadInfoProperties = null;
            this.dialogTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onDialogTemplateAdx_OkClick);
            this.dialogTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onDialogTemplateAdx_CancelClick);
            // 
            // infoPanel
            // 
            this.infoPanel.BackColor = System.Drawing.Color.White;
            this.infoPanel.Controls.Add(this.panelShield);
            this.infoPanel.Controls.Add(this.pictureBoxYellow);
            this.infoPanel.Controls.Add(this.buttonHide);
            this.infoPanel.Controls.Add(this.lineControlBottom);
            this.infoPanel.Controls.Add(this.pictureBoxTips);
            this.infoPanel.Controls.Add(this.richTextBoxTips);
            this.infoPanel.Location = new System.Drawing.Point(0, 0);
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Info;
            this.infoPanel.Size = new System.Drawing.Size(372, 398);
            this.infoPanel.TabIndex = 24;
            // 
            // panelShield
            // 
            this.panelShield.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelShield.Location = new System.Drawing.Point(9, 26);
            this.panelShield.Name = "panelShield";
            this.panelShield.Opacity = 0;
            this.panelShield.Size = new System.Drawing.Size(350, 44);
            this.panelShield.TabIndex = 4;
            // 
            // pictureBoxYellow
            // 
            this.pictureBoxYellow.Location = new System.Drawing.Point(12, 33);
            this.pictureBoxYellow.Name = "pictureBoxYellow";
            this.pictureBoxYellow.Size = new System.Drawing.Size(7, 24);
            this.pictureBoxYellow.TabIndex = 28;
            this.pictureBoxYellow.TabStop = false;
            // 
            // buttonHide
            // 
            this.buttonHide.Badge = -1;
            this.buttonHide.BadgeImage = null;
            this.buttonHide.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonHide.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
            this.buttonHide.DisabledBadgeImage = null;
            this.buttonHide.DisabledImage = null;
            this.buttonHide.DisabledImageSprite = null;
            this.buttonHide.DisableTableStyle = false;
            this.buttonHide.Image = null;
            this.buttonHide.ImageSprite = null;
            this.buttonHide.Location = new System.Drawing.Point(348, 0);
            this.buttonHide.Name = "buttonHide";
            this.buttonHide.Size = new System.Drawing.Size(22, 22);
            this.buttonHide.TabIndex = 27;
            this.buttonHide.Text = ">";
            this.buttonHide.UseVisualStyleBackColor = true;
            this.buttonHide.WithArrow = false;
            // 
            // lineControlBottom
            // 
            this.lineControlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.lineControlBottom.Location = new System.Drawing.Point(371, 0);
            this.lineControlBottom.Name = "lineControlBottom";
            this.lineControlBottom.Size = new System.Drawing.Size(1, 398);
            this.lineControlBottom.TabIndex = 26;
            this.lineControlBottom.TabStop = false;
            this.lineControlBottom.UseDefaultStyle = true;
            // 
            // pictureBoxTips
            // 
            this.pictureBoxTips.Location = new System.Drawing.Point(8, 80);
            this.pictureBoxTips.Name = "pictureBoxTips";
            this.pictureBoxTips.Size = new System.Drawing.Size(355, 270);
            this.pictureBoxTips.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTips.TabIndex = 25;
            this.pictureBoxTips.TabStop = false;
            // 
            // richTextBoxTips
            // 
            this.richTextBoxTips.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxTips.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxTips.Location = new System.Drawing.Point(25, 30);
            this.richTextBoxTips.Name = "richTextBoxTips";
            this.richTextBoxTips.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBoxTips.Size = new System.Drawing.Size(325, 36);
            this.richTextBoxTips.TabIndex = 24;
            this.richTextBoxTips.TabStop = false;
            this.richTextBoxTips.Text = "Some text some text some text some text some text some text some text some text";
            // 
            // tooltipCombos
            // 
            this.tooltipCombos.Image = null;
            this.tooltipCombos.OwnerDraw = true;
            this.tooltipCombos.ShowAlways = true;
            this.tooltipCombos.ShowTopLeft = false;
            this.tooltipCombos.UseAnimation = false;
            this.tooltipCombos.UseDefaultStyle = true;
            // 
            // SelectRangeController
            // 
            this.SelectRangeController.InitialDelay = 500;
            this.SelectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.SelectRangeController.Items.Add(this.selectRangeControllerItemSource);
            this.SelectRangeController.Items.Add(this.selectRangeControllerItemLookup);
            this.SelectRangeController.MessagesTitle = null;
            this.SelectRangeController.ParentForm = this;
            this.SelectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChanged);
            this.SelectRangeController.ItemHeaderRowsCountChanged += new ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventHandler(this.onSelectRangeController_ItemHeaderRowsCountChanged);
            // 
            // selectRangeControllerItemSource
            // 
            this.selectRangeControllerItemSource.AddressOptions.Absolute = false;
            this.selectRangeControllerItemSource.AddressOptions.External = false;
            this.selectRangeControllerItemSource.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemSource.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemSource.ExternalAddressOptions.External = true;
            this.selectRangeControllerItemSource.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemSource.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemSource.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItemSource.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemSource.HeaderEditor = this.checkBoxSourceTableHasHeader;
            this.selectRangeControllerItemSource.IsInitial = true;
            this.selectRangeControllerItemSource.RangeEditor = this.textBoxSelectSource;
            this.selectRangeControllerItemSource.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemSource.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItemSource.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemSource.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemSource.SelectOptions.CropAfterSelect = true;
            this.selectRangeControllerItemSource.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemSource.SelectOptions.CropUsedDataRange = true;
            this.selectRangeControllerItemSource.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemSource.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemSource.SelectOptions.OneCell = false;
            this.selectRangeControllerItemSource.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemSource.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemSource.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemSource.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemSource.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemSource.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemSource.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemSource.SelectRangeOnFocus = true;
            this.selectRangeControllerItemSource.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemSource.ShowExpandRangeButton = true;
            this.selectRangeControllerItemSource.ShowSelectRangeButton = true;
            this.selectRangeControllerItemSource.ValidateOnTextChanged = true;
            this.selectRangeControllerItemSource.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemSource.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemSource.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemSource.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemSource.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemSource.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemSource.ValidateOptions.MaxIntegerValue = 2147483647;
            this.selectRangeControllerItemSource.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // selectRangeControllerItemLookup
            // 
            this.selectRangeControllerItemLookup.AddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.AddressOptions.External = false;
            this.selectRangeControllerItemLookup.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.External = true;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemLookup.HeaderEditor = this.checkBoxKeywordRangeHasHeader;
            this.selectRangeControllerItemLookup.IsInitial = false;
            this.selectRangeControllerItemLookup.RangeEditor = this.textBoxSelectKeyword;
            this.selectRangeControllerItemLookup.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemLookup.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItemLookup.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemLookup.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemLookup.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItemLookup.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemLookup.SelectOptions.CropUsedDataRange = true;
            this.selectRangeControllerItemLookup.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.OneCell = false;
            this.selectRangeControllerItemLookup.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemLookup.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemLookup.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemLookup.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemLookup.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemLookup.SelectRangeOnFocus = true;
            this.selectRangeControllerItemLookup.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemLookup.ShowExpandRangeButton = true;
            this.selectRangeControllerItemLookup.ShowSelectRangeButton = true;
            this.selectRangeControllerItemLookup.ValidateOnTextChanged = true;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemLookup.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemLookup.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemLookup.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemLookup.ValidateOptions.MaxIntegerValue = 2147483647;
            this.selectRangeControllerItemLookup.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // SubstituteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(762, 398);
            this.Controls.Add(this.dialogTemplate);
            this.Controls.Add(this.infoPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SubstituteForm";
            this.ShowInTaskbar = true;
            this.Text = "Vlookup Formula Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_Closing);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.infoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYellow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTips)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
