/*
 * Dialog that collects the options for turning text cells in one Excel column into date-times: the
 * source range, the day/month/year order, whether to drop the time part and whether to mark cells
 * that fail to convert. Each choice is written into a shared ExecutionContext. The form also uses
 * that context to recommend an order for the chosen range and to check the selection when OK is
 * pressed. Saved add-in settings fill in the checkboxes, and also the order when the default-order
 * box is checked; they are written back on every closing attempt. The range controller is limited
 * to one column, and clicking a radio marks the order as the user's own so detection no longer
 * overrides it.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using _Application = Microsoft.Office.Interop.Excel._Application;
using AddinModule = ObroVik.MSO.ADXAddinModule;
using Label = ObroVik.AddIns.AdxControls.Label;
using Panel = ObroVik.AddIns.AdxControls.Panel;
using TextBox = ObroVik.AddIns.AdxControls.TextBox;
using RadioButton = ObroVik.AddIns.AdxControls.RadioButton;
using RichTextBox = ObroVik.AddIns.AdxControls.RichTextBox;

namespace ObroVik.TextToDatetime
{
    /// <summary>
    /// Hidden from COM. It opens its own taskbar entry and is not dockable, as set up in the
    /// constructor.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TextToDatetimeForm : AdxHelper.FloatingForm
    {
        /// <summary>
        /// Set only from inside the add-in assembly. Unlike the colors below it, it is not computed
        /// here.
        /// </summary>
        static public System.Drawing.Color TextColor1 { get; internal set; }
        /// <summary>
        /// Each of these color properties builds a fixed color on every read. Its empty setter
        /// leaves the value unchanged, so assigning to it has no effect.
        /// </summary>
        static public System.Drawing.Color BlackTextColor
        {
            get { return System.Drawing.Color.FromArgb(50, 50, 50); }
            set { }
        }
        static public System.Drawing.Color ErrorTextColor
        {
            get { return System.Drawing.Color.FromArgb(15947847); }
            set { }
        }
        static public System.Drawing.Color TextColor
        {
            get { return System.Drawing.Color.FromArgb(7171437); }
            set { }
        }
        static public System.Drawing.Color FuncTextColor
        {
            get { return System.Drawing.Color.FromArgb(7254117); }
            set { }
        }

        /// <summary>
        /// Recolors only the first line: Lines[0].Length characters starting at 0. For the text
        /// "12/03/2021\nnote" that is 10 characters. It also re-enables the OK button. Empty text
        /// does nothing, which also guards the Lines[0] access.
        /// </summary>
        public void SetBlack(RichTextBox rtb)
        {
            if (rtb.Text.Length > 0)
            {
                int length = rtb.Lines[0].Length;
                rtb.Select(0, length);
                rtb.SelectionColor = BlackTextColor;
                rtb.DeselectAll();
                this.mainTemplate.ButtonOK.Enabled = true;
            }
        }
        /// <summary>
        /// Same first-line selection as SetBlack but in the error color. Unlike SetBlack, it leaves
        /// the OK button's state as it is.
        /// </summary>
        public void SetRed(RichTextBox rtb)
        {
            if (rtb.Text.Length > 0)
            {
                int length = rtb.Lines[0].Length;
                rtb.Select(0, length);
                rtb.SelectionColor = ErrorTextColor;
                rtb.DeselectAll();
            }
        }
        
        /// <summary>
        /// While true, closes that the user did not start are cancelled in on_FormClosing. The
        /// cancel button resets it to false.
        /// </summary>
        private bool processing = false;
        /// <summary>
        /// Shared with the conversion logic. Radios, checkboxes and the OK handler write options
        /// and the chosen range into it, and UpdateCurrentSelection reads its recommended order
        /// back.
        /// </summary>
        private ExecutionContext context;


        /// <summary>
        /// Fills captions from the localization resources. It walks every enum value but labels
        /// only the four known orders onto radio1 to radio4, so any other value, such as unknown,
        /// is skipped. It needs context already set, because SequenceToString reads its culture
        /// data.
        /// </summary>
        private void applyLanguage()
        {
            this.Text = Localization.strings.ProductNameShort;
            this.labelSelectRange.Text = Localization.ui.labelSelectRange;
            this.mainTemplate.TextOkButton = Localization.ui.buttonOK;

            this.labelFormat.Text = Localization.ui.laPleaseSelectTheBaseDateFormat;
            this.checkBoxExcludeTime.Text = Localization.ui.checkBoxExcludeTime;
            this.checkBoxMarkNotConvertedCells.Text = Localization.ui.checkBoxMarkNotConvertedCells;
            this.checkBoxUseDefaultDateFormat.Text = Localization.ui.chUseTheSelectedDateOrderAsDefaultSetting;
            foreach (FormatDayMonthYearOrder value in Enum.GetValues(typeof(FormatDayMonthYearOrder)))
            {
                switch (value)
                {
                    case FormatDayMonthYearOrder.MDY:
                        this.radio1.Text = this.SequenceToString(value);
                        break;
                    case FormatDayMonthYearOrder.DMY:
                        this.radio2.Text = this.SequenceToString(value);
                        break;
                    case FormatDayMonthYearOrder.YDM:
                        this.radio3.Text = this.SequenceToString(value);
                        break;
                    case FormatDayMonthYearOrder.YMD:
                        this.radio4.Text = this.SequenceToString(value);
                        break;
                }
            }

        }

        /// <summary>
        /// Looks up the host application through the add-in singleton on every access. The 'as'
        /// cast yields null when the host object is not an Excel _Application.
        /// </summary>
        internal Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get
            {
                AddinManager manager = AddinManager.Getinstance();
                AddinModule module = manager.Module;
                object hostApplication = module.HostApplication;
                Microsoft.Office.Interop.Excel._Application application =
                    hostApplication as Microsoft.Office.Interop.Excel._Application;
                return application;
            }
        }

        /// <summary>
        /// The order of the steps matters. The context must be stored before applyLanguage, which
        /// reads it. registryLoad must run after InitializeComponent, because it sets checkbox and
        /// radio states whose CheckedChanged handlers write into the context.
        /// </summary>
        internal TextToDatetimeForm(ExecutionContext context)
        {
            this.context = context;

            this.InitializeComponent();
            this.SelectionManager.Enabled = true;

            this.EnableDock = false;
            this.Flat = false;
            this.ShowInTaskbar = true;
            this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.applyLanguage();
            this.registryLoad();
            this.CancelButton = this.mainTemplate.ButtonCancel;
            this.AcceptButton = this.mainTemplate.ButtonOK;

            mainTemplate.BottomPanel.AdxHelpClick += on_MainTemplate_AdxHelpClick;
            DPIUtils.DecreaseFontSize4XP(this);
        }

        /// <summary>
        /// Called on every closing attempt. The order is stored as the enum's int value, which
        /// registryLoad casts back.
        /// </summary>
        void registrySave()
        {
            AddinManager.Getinstance().addinSettings.chMarkNotConvertedCells = checkBoxMarkNotConvertedCells.Checked;
            AddinManager.Getinstance().addinSettings.chExcludeTime = checkBoxExcludeTime.Checked;
            AddinManager.Getinstance().addinSettings.chBaseDateFormatUseAsDefaultSettings = this.checkBoxUseDefaultDateFormat.Checked;
            AddinManager.Getinstance().addinSettings.BaseDateFormat = (int)context.Sequence;
        }

        /// <summary>
        /// Checks the radio for the context's current order. Setting Checked raises
        /// radio_CheckedChanged, which writes the same value back. An unknown order leaves all
        /// radios untouched.
        /// </summary>
        private void ApplySequenceToUI()
        {
            switch (context.Sequence)
            {
                case FormatDayMonthYearOrder.MDY:
                    radio1.Checked = true;
                    break;
                case FormatDayMonthYearOrder.DMY:
                    radio2.Checked = true;
                    break;
                case FormatDayMonthYearOrder.YDM:
                    radio3.Checked = true;
                    break;
                case FormatDayMonthYearOrder.YMD:
                    radio4.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Seeds both checkboxes and the context from settings. ResultToSelectedRange has no
        /// control on this form and goes straight to the context. The saved order is applied only
        /// when the default-order box is checked; otherwise on_FormLoad preselects MDY.
        /// </summary>
        void registryLoad()
        {
            checkBoxMarkNotConvertedCells.Checked = AddinManager.Getinstance().addinSettings.chMarkNotConvertedCells;
            checkBoxExcludeTime.Checked = AddinManager.Getinstance().addinSettings.chExcludeTime;
            context.MarkUnparsedCells = checkBoxMarkNotConvertedCells.Checked;
            context.ExcludeTime = checkBoxExcludeTime.Checked;
            context.ResultToSelectedRange = AddinManager.Getinstance().addinSettings.chResultToSelectedRange;
            checkBoxUseDefaultDateFormat.Checked = AddinManager.Getinstance().addinSettings.chBaseDateFormatUseAsDefaultSettings;
            if (checkBoxUseDefaultDateFormat.Checked)
            {
                context.Sequence = (FormatDayMonthYearOrder)AddinManager.Getinstance().addinSettings.BaseDateFormat;
                ApplySequenceToUI();
            }
        }
        /// <summary>
        /// If the form is shown modally, DialogResult OK closes it and None keeps it open, so a
        /// selection the context rejects leaves the dialog up for correction.
        /// </summary>
        void CheckToContinue()
        {
            if (!context.CheckSelection())
            {
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Starts from the sheet's used range around the selection. Trimming is tried only when
        /// cutEmptyColumns is set and ExcelHelper.CheckColumnsLimit accepts the range.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range getSheetUsedRange(Range selection, bool cutEmptyColumns)
        {
            Range result = ExcelHelper.GetSheetUsedRange(selection);

            if (cutEmptyColumns && ExcelHelper.CheckColumnsLimit(result))
            {
                int columnsCount = 0;
                bool isColumsEmpty = false;
                Microsoft.Office.Interop.Excel.Range columns = result.Columns;
                if (columns != null)
                {
                    columnsCount = columns.Count;
                    // Scans columns from the last to the first and stops at the first one that is
                    // empty and not merged. A column whose MergeCells read throws counts as
                    // merged, so it is never treated as empty.
                    for (; columnsCount >= 1; columnsCount--)
                    {
                        Microsoft.Office.Interop.Excel.Range column = columns[columnsCount, Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                        if (column != null)
                        {
                            bool mergedCells = false;
                            try
                            {
                                mergedCells = (bool)column.MergeCells;
                            }
                            catch (Exception)
                            {
                                mergedCells = true;
                            }
                            if (ExcelHelper.CheckIsEmpty(column) && !mergedCells)
                            {
                                isColumsEmpty = true;
                            }
                            Marshal.ReleaseComObject(column);
                        }
                        if (isColumsEmpty)
                        {
                            break;
                        }
                    }
                    // If no empty column was found, columnsCount is reset to the full count. The
                    // resize below is then skipped because isColumsEmpty stays false.
                    if (!isColumsEmpty)
                    {
                        columnsCount = columns.Count;
                    }
                    Marshal.ReleaseComObject(columns);
                }
                if (isColumsEmpty && columnsCount > 0)
                {
                    RangeBounds rngBounds = ExcelHelper.GetMetric(result);
                    // Example with these numbers: ColumnCount 5, GetRight() returning 7 and
                    // columnsCount 3 give 5 - (7 - 1 - 3) - 1 = 1 column. A result below 1 keeps
                    // the untrimmed range.
                    int newColumnCount = rngBounds.ColumnCount - (rngBounds.GetRight() - 1 - columnsCount) - 1;
                    if (newColumnCount >= 1)
                    {
                        Microsoft.Office.Interop.Excel.Range modified_dataRange = result.Resize[Type.Missing, newColumnCount];
                        // The original COM range is released only when a resized one replaces it.
                        // The caller then owns whichever range is returned.
                        Marshal.ReleaseComObject(result);
                        return modified_dataRange;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Does nothing and returns true when the backup setting is off or the range has no
        /// worksheet; backupSheetName is left unchanged in those cases. It returns false only when
        /// BackupWorksheet reports failure.
        /// </summary>
        private bool createBackup(Microsoft.Office.Interop.Excel.Range range, ref string backupSheetName)
        {
            if (AddinManager.Getinstance().addinSettings.chBackup)
            {
                bool screenUpdating = ExcelApp.ScreenUpdating;
                ExcelApp.ScreenUpdating = false;
                _Worksheet worksheet = null;
                try
                {
                    worksheet = range.Worksheet;
                    if (worksheet != null)
                    {
                        if (!ObroVik.AddIns.XL.adxExcelUtils.BackupWorksheet(worksheet, ObroVik.TextToDatetime.Localization.strings.ProductNameShort, AddinImages.text_to_datetime_16_64, out backupSheetName))
                        {
                            return false;
                        }
                    }
                }
                finally
                {
                    // Restores the caller's ScreenUpdating value and releases the worksheet COM
                    // reference. Both happen even on the early false return and on exceptions.
                    ExcelApp.ScreenUpdating = screenUpdating;
                    if (worksheet != null)
                    {
                        Marshal.ReleaseComObject(worksheet);
                    }
                    worksheet = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Formats the localized order pattern with a single space as its {0} argument. The date
        /// separator read from the culture is replaced by that space. Unknown and any unlisted
        /// value give an empty string.
        /// </summary>
        private string SequenceToString(FormatDayMonthYearOrder sequence)
        {
            string sep = context.excelCultureAdv.DateSeparator;
            sep = " ";
            switch (sequence)
            {
                case FormatDayMonthYearOrder.unknown:
                    return string.Empty;
                case FormatDayMonthYearOrder.MDY:
                    return string.Format(Localization.ui.sequenceMDY, sep);
                case FormatDayMonthYearOrder.DMY:
                    return string.Format(Localization.ui.sequenceDMY, sep);
                case FormatDayMonthYearOrder.YDM:
                    return string.Format(Localization.ui.sequenceYDM, sep);
                case FormatDayMonthYearOrder.YMD:
                    return string.Format(Localization.ui.sequenceYMD, sep);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Exact string comparison against the localized pattern resources as stored. Any other
        /// text, including null, maps to unknown.
        /// </summary>
        private FormatDayMonthYearOrder StringToSequence(string sequenceName)
        {
            if (sequenceName == Localization.ui.sequenceMDY)
                return FormatDayMonthYearOrder.MDY;
            else if (sequenceName == Localization.ui.sequenceDMY)
                return FormatDayMonthYearOrder.DMY;
            else if (sequenceName == Localization.ui.sequenceYDM)
                return FormatDayMonthYearOrder.YDM;
            else if (sequenceName == Localization.ui.sequenceYMD)
                return FormatDayMonthYearOrder.YMD;
            else
                return FormatDayMonthYearOrder.unknown;
        }

        #region UI

        /// <summary>
        /// The OK button is enabled only for an activated copy or while trial days remain; the
        /// thread-info object is disposed right after. Without a saved default order, radio1 is
        /// checked, and through radio_CheckedChanged this sets the context order to MDY.
        /// </summary>
        private void on_FormLoad(object sender, System.EventArgs e)
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                mainTemplate.EnableOkButton = threadInfo.ActivatedVersion || threadInfo.TrialDays > 0;
            }
            if (!this.checkBoxUseDefaultDateFormat.Checked)
                this.radio1.Checked = true;
        }

        /// <summary>
        /// Focuses OK first, then runs the license check in its show-form mode.
        /// </summary>
        private void on_FormShown(object sender, System.EventArgs e)
        {
            this.mainTemplate.ButtonOK.Focus();
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.ShowForm, DisplayModeParameters.Instance, true);
        }

        /// <summary>
        /// A cancelled dialog puts back the range that was selected when the controller started.
        /// </summary>
        private void on_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.Cancel)
            {
                this.selectRangeController.RestoreStartRange();
            }
        }

        /// <summary>
        /// Layout stays suspended while controls are rescaled for the new DPI. ResumeLayout sits in
        /// finally so an exception cannot leave layout suspended.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
                this.changeImages();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        void changeImages()
        {
            int d = DPI > 0 ? DPI : DPIUtils.DPI;
            if (d <= 120)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// A missing range shows a warning and sets DialogResult None so the dialog stays open.
        /// Otherwise the wrapper's range is used only for that check and released. The data range
        /// from the controller item is handed to the context and then released. Checkbox states are
        /// copied into the context before CheckToContinue decides the result.
        /// </summary>
        private void on_ButtonOK_Click(object sender, System.EventArgs e)
        {
            ObroVik.AddIns.Controllers.RangeWrapper wrapper = this.selectRangeControllerItem.SelectedRange;
            Microsoft.Office.Interop.Excel.Range range = wrapper != null ? wrapper.GetRange() : null;
            if (range == null)
            {
                Messages.ShowWarning(AddinImages.text_to_datetime_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShort);
                this.DialogResult = DialogResult.None;
                return;
            }
            Marshal.ReleaseComObject(range);
            Range currentRange = selectRangeControllerItem.GetDataRange();
            context.SetCurrentSelection(currentRange);
            Marshal.ReleaseComObject(currentRange);

            context.ExcludeTime = checkBoxExcludeTime.Checked;
            context.MarkUnparsedCells = checkBoxMarkNotConvertedCells.Checked;

            CheckToContinue();
        }

        /// <summary>
        /// Clears processing first so the close that follows is not cancelled by on_FormClosing.
        /// </summary>
        private void on_ButtonCancel_Click(object sender, System.EventArgs e)
        {
            this.processing = false;
            this.Close();
        }

        /// <summary>
        /// For any close reason other than UserClosing, the close is cancelled while processing is
        /// true. Settings are saved on every attempt, including one that is cancelled.
        /// </summary>
        private void on_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                e.Cancel = processing;
            }
            this.registrySave();
        }

        private void on_MainTemplate_AdxHelpClick(object sender, System.EventArgs e)
        {
            adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, string.Empty);
        }
        #endregion
        #region InternalFields

        /// <summary>
        /// 32767 matches Excel's maximum number of characters in a cell.
        /// </summary>
        internal int xlCellCharLimit = 32767;
        private object _destCell = null;
        #endregion
        #region Privates
        /// <summary>
        /// Assigning a new value releases the previously held COM object first, so the field owns
        /// at most one reference. Assigning null releases the current one.
        /// </summary>
        private object destinationCell
        {
            get
            {
                return _destCell;
            }
            set
            {
                if (_destCell != null)
                    Marshal.ReleaseComObject(_destCell);
                _destCell = value;
            }
        }
        #endregion

        /// <summary>
        /// After the first address change, auto-expansion is switched off so later addresses are
        /// taken as entered rather than expanded. The designer turns it on initially.
        /// </summary>
        private void on_SelectRangeController_ItemAddressChanged(object sender, ObroVik.AddIns.Controllers.AddressChangedEventArgs e)
        {
            adxUtils.WriteLine("@@@on_SelectRangeController_ItemAddressChanged");
            selectRangeControllerItem.SelectOptions.AutoExpand = false;
        }

        bool ChooseFormat(List<DateResult> list)
        {
            return true;
        }

        private void checkBoxBackup_SettingsChanged(object sender, EventArgs e)
        {
        }
        private void edNumberOfDigits_ValueChanged(object sender, EventArgs e)
        {
        }
        private void buttonGetMaxLength_Click(object sender, EventArgs e)
        {
        }
        private void comboBoxToExcelFormat_TextChanged(object sender, EventArgs e)
        {
        }
        private void comboBoxFormats_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// A different header-row count changes the data range, so the recommended order is worked
        /// out again.
        /// </summary>
        private void selectRangeController_ItemHeaderRowsCountChanged(object sender, ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventArgs e)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@selectRangeController_ItemHeaderRowsCountChanged");
            UpdateCurrentSelection();
        }
        /// <summary>
        /// Does nothing while the saved default order is in force. Otherwise it hands the current
        /// data range to the context. It applies the context's recommended order only if the user
        /// has not clicked a radio, so an explicit choice is never overwritten. Checking a radio
        /// here updates context.Sequence through radio_CheckedChanged but not UserWantSequence,
        /// because setting Checked does not raise Click.
        /// </summary>
        private void UpdateCurrentSelection()
        {
            if (!this.checkBoxUseDefaultDateFormat.Checked)
            {
                adxUtils.WriteLine("@@@UpdateCurrentSelection");
                ObroVik.AddIns.Controllers.RangeWrapper wrapper = selectRangeControllerItem.SelectedRange;
                Range range = wrapper != null ? wrapper.GetDataRange() : null;
                if (range == null)
                    return;
                adxUtils.WriteLine("@@@UpdateCurrentSelection " + range.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
                context.SetCurrentSelection(range);
                if (context.recomendedSequence != FormatDayMonthYearOrder.unknown
                    && context.UserWantSequence == FormatDayMonthYearOrder.unknown)
                {
                    switch (context.recomendedSequence)
                    {
                        case FormatDayMonthYearOrder.MDY: radio1.Checked = true; break;
                        case FormatDayMonthYearOrder.DMY: radio2.Checked = true; break;
                        case FormatDayMonthYearOrder.YDM: radio3.Checked = true; break;
                        case FormatDayMonthYearOrder.YMD: radio4.Checked = true; break;
                    }
                }
            }
            else
            {
                adxUtils.WriteLine("@@@Skip UpdateCurrentSelection");
            }
        }

        /// <summary>
        /// Writes the setting right away as well as updating the context, so the choice survives
        /// even if saving on close is not reached.
        /// </summary>
        private void checkBoxMarkNotConvertedCells_CheckedChanged(object sender, EventArgs e)
        {
            AddinManager.Getinstance().addinSettings.chMarkNotConvertedCells = this.checkBoxMarkNotConvertedCells.Checked;
            context.MarkUnparsedCells = this.checkBoxMarkNotConvertedCells.Checked;
        }
        /// <summary>
        /// Narrows a multi-column address to its first column before the controller applies it. For
        /// example, A1:C10 becomes the local address of A1:A10. A null, empty or single-column
        /// address passes through unchanged.
        /// </summary>
        private void selectRangeController_ItemAddressChanging(object sender, ObroVik.AddIns.Controllers.AddressChangingEventArgs e)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ ItemAddressChanging " + e.NewAddress);
            if (e.NewAddress != null && e.NewAddress.Length > 0)
            {
                Range range = ObroVik.AddIns.XL.adxRangeUtils.GetRangeByAddressLocal(e.NewAddress);
                Range columnsRange = range.Columns as Range;
                if (columnsRange.Count > 1)
                {
                    Range firstColumnRange = columnsRange[1, Type.Missing] as Range;
                    string newLocalAddress = ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(firstColumnRange, true);
                    e.NewAddress = newLocalAddress;
                    Marshal.ReleaseComObject(firstColumnRange);
                }
                Marshal.ReleaseComObject(columnsRange);
                Marshal.ReleaseComObject(range);
            }
        }
        private void comboBoxSequence_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared by all four radios. Both the radio losing its check and the one gaining it raise
        /// this, so only the newly checked one writes the order.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            var radio = sender as RadioButton;
            if (radio.Checked)
            {
                if (sender == this.radio1)
                    context.Sequence = FormatDayMonthYearOrder.MDY;
                if (sender == this.radio2)
                    context.Sequence = FormatDayMonthYearOrder.DMY;
                if (sender == this.radio3)
                    context.Sequence = FormatDayMonthYearOrder.YDM;
                if (sender == this.radio4)
                    context.Sequence = FormatDayMonthYearOrder.YMD;
            }

        }
        /// <summary>
        /// Any sender other than the four radios falls back to MDY.
        /// </summary>
        private FormatDayMonthYearOrder GetFormatByRadio(object sender)
        {
            if (sender == this.radio1)
                return FormatDayMonthYearOrder.MDY;
            if (sender == this.radio2)
                return FormatDayMonthYearOrder.DMY;
            if (sender == this.radio3)
                return FormatDayMonthYearOrder.YDM;
            if (sender == this.radio4)
                return FormatDayMonthYearOrder.YMD;
            return FormatDayMonthYearOrder.MDY;
        }

        /// <summary>
        /// Besides storing the flag, it asks the context to recompute the Excel date-time format,
        /// since dropping the time part changes it.
        /// </summary>
        private void checkBoxExcludeTime_CheckedChanged(object sender, EventArgs e)
        {
            context.ExcludeTime = this.checkBoxExcludeTime.Checked;
            context.UpdateExcelDateTimeFormat();
            
        }

        /// <summary>
        /// Wired to the Click of all four radios. It records the order as the user's explicit
        /// choice, which UpdateCurrentSelection then leaves alone.
        /// </summary>
        private void radio1_Click(object sender, EventArgs e)
        {
            context.UserWantSequence = GetFormatByRadio(sender);
        }

        /// <summary>
        /// Unchecking re-runs detection for the current range. Checking it keeps whatever order is
        /// selected.
        /// </summary>
        private void checkBoxUseDefaultDateFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.checkBoxUseDefaultDateFormat.Checked)
                UpdateCurrentSelection();
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
        private ObroVik.AddIns.AdxControls.Panel panelMain;
        private ObroVik.AddIns.AdxControls.TextBox textBoxRange;
        private ObroVik.AddIns.AdxControls.Label labelSelectRange;
        private ObroVik.AddIns.AdxControls.Label labelFormat;
        internal ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
        public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItem;
        private ObroVik.AddIns.AdxControls.CheckBoxHeaderRows checkBoxColumnHasHeader;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxMarkNotConvertedCells;
        private ObroVik.AddIns.AdxControls.RadioButton radio1;
        private ObroVik.AddIns.AdxControls.RadioButton radio2;
        private ObroVik.AddIns.AdxControls.RadioButton radio3;
        private ObroVik.AddIns.AdxControls.RadioButton radio4;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxExcludeTime;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUseDefaultDateFormat;

        /// <summary>
        /// Disposes the designer container, which owns the selection controller and its item.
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
        /// Builds the layout and wires events. All four radios share the same CheckedChanged and
        /// Click handlers. The range controller item is bound to textBoxRange and the header
        /// checkbox, limited to one column and a single area, with address validation on each text
        /// change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextToDatetimeForm));
            this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.labelFormat = new ObroVik.AddIns.AdxControls.Label();
            this.labelSelectRange = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.checkBoxColumnHasHeader = new ObroVik.AddIns.AdxControls.CheckBoxHeaderRows();
            this.checkBoxMarkNotConvertedCells = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxExcludeTime = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxUseDefaultDateFormat = new ObroVik.AddIns.AdxControls.CheckBox();
            this.radio1 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radio2 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radio3 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radio4 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 342);
            this.mainTemplate.BottomPanel.Name = "panelControl";
            this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
            this.mainTemplate.BottomPanel.ShowAboutButton = true;
            this.mainTemplate.BottomPanel.ShowActivateButton = true;
            this.mainTemplate.BottomPanel.ShowBarMenu = true;
            this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
            this.mainTemplate.BottomPanel.ShowF1Button = true;
            this.mainTemplate.BottomPanel.ShowHelpButton = true;
            this.mainTemplate.BottomPanel.ShowHomeButton = false;
            this.mainTemplate.BottomPanel.ShowLogoButton = false;
            this.mainTemplate.BottomPanel.ShowNoticeButton = false;
            this.mainTemplate.BottomPanel.ShowOptionsButton = false;
            this.mainTemplate.BottomPanel.ShowSupportButton = true;
            this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(370, 51);
            this.mainTemplate.BottomPanel.TabIndex = 5;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.EnableOkButton = true;
            this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            // 
            // mainTemplate.InnerPanel
            // 
            this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(4);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Template;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(370, 342);
            this.mainTemplate.InnerPanel.TabIndex = 14;
            this.mainTemplate.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.mainTemplate.Name = "mainTemplate";
            this.mainTemplate.ShowAboutButton = true;
            this.mainTemplate.ShowActivateButton = true;
            this.mainTemplate.ShowBarMenu = true;
            this.mainTemplate.ShowCancelButton = true;
            this.mainTemplate.ShowHelpButton = true;
            this.mainTemplate.ShowLogoButton = false;
            this.mainTemplate.ShowNoticeButton = false;
            this.mainTemplate.ShowOptionsButton = false;
            this.mainTemplate.ShowSupportButton = true;
            this.mainTemplate.Size = new System.Drawing.Size(370, 393);
            this.mainTemplate.TabIndex = 0;
            this.mainTemplate.Tag = "https://www.vendor.example/purchase/index.php?r1=purchase&r2=mcw&r3=nag";
            this.mainTemplate.TextOkButton = "Convert";
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_ButtonOK_Click);
            this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_ButtonCancel_Click);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.labelFormat);
            this.panelMain.Controls.Add(this.labelSelectRange);
            this.panelMain.Controls.Add(this.textBoxRange);
            this.panelMain.Controls.Add(this.checkBoxColumnHasHeader);
            this.panelMain.Controls.Add(this.checkBoxMarkNotConvertedCells);
            this.panelMain.Controls.Add(this.checkBoxExcludeTime);
            this.panelMain.Controls.Add(this.checkBoxUseDefaultDateFormat);
            this.panelMain.Controls.Add(this.radio1);
            this.panelMain.Controls.Add(this.radio2);
            this.panelMain.Controls.Add(this.radio3);
            this.panelMain.Controls.Add(this.radio4);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.Main;
            this.panelMain.Size = new System.Drawing.Size(370, 342);
            this.panelMain.TabIndex = 2;
            // 
            // labelFormat
            // 
            this.labelFormat.AutoSize = true;
            this.labelFormat.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFormat.LabelType = ObroVik.AddIns.AdxControls.LabelType.Caption;
            this.labelFormat.Location = new System.Drawing.Point(18, 104);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(181, 15);
            this.labelFormat.TabIndex = 152;
            this.labelFormat.Text = "Please select the base date format:";
            // 
            // labelSelectRange
            // 
            this.labelSelectRange.AutoSize = true;
            this.labelSelectRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.Caption;
            this.labelSelectRange.Location = new System.Drawing.Point(18, 29);
            this.labelSelectRange.Name = "labelSelectRange";
            this.labelSelectRange.Size = new System.Drawing.Size(67, 15);
            this.labelSelectRange.TabIndex = 8;
            this.labelSelectRange.Text = "Select range:";
            // 
            // textBoxRange
            // 
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.AutoScroll = false;
            this.textBoxRange.ErrorMode = default(ObroVik.AddIns.AdxControls.TextBoxErrorMode);
            this.textBoxRange.Location = new System.Drawing.Point(92, 24);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShortcutsEnabled = true;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(260, 24);
            this.textBoxRange.TabIndex = 0;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // checkBoxColumnHasHeader
            // 
            this.checkBoxColumnHasHeader.Location = new System.Drawing.Point(92, 60);
            this.checkBoxColumnHasHeader.MaxRowsCount = int.MaxValue;
            this.checkBoxColumnHasHeader.Name = "checkBoxColumnHasHeader";
            this.checkBoxColumnHasHeader.RowsCount = 0;
            this.checkBoxColumnHasHeader.Size = new System.Drawing.Size(163, 24);
            this.checkBoxColumnHasHeader.TabIndex = 1;
            this.checkBoxColumnHasHeader.TableName = null;
            this.checkBoxColumnHasHeader.Text = "My column has header";
            // 
            // checkBoxMarkNotConvertedCells
            // 
            this.checkBoxMarkNotConvertedCells.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxMarkNotConvertedCells.AutoSize = true;
            this.checkBoxMarkNotConvertedCells.Location = new System.Drawing.Point(18, 296);
            this.checkBoxMarkNotConvertedCells.Name = "checkBoxMarkNotConvertedCells";
            this.checkBoxMarkNotConvertedCells.Size = new System.Drawing.Size(158, 19);
            this.checkBoxMarkNotConvertedCells.TabIndex = 8;
            this.checkBoxMarkNotConvertedCells.Text = "#Mark not converted cells";
            this.checkBoxMarkNotConvertedCells.UseDefaultStyle = true;
            this.checkBoxMarkNotConvertedCells.CheckedChanged += new System.EventHandler(this.checkBoxMarkNotConvertedCells_CheckedChanged);
            // 
            // checkBoxExcludeTime
            // 
            this.checkBoxExcludeTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxExcludeTime.AutoSize = true;
            this.checkBoxExcludeTime.Location = new System.Drawing.Point(18, 267);
            this.checkBoxExcludeTime.Name = "checkBoxExcludeTime";
            this.checkBoxExcludeTime.Size = new System.Drawing.Size(96, 19);
            this.checkBoxExcludeTime.TabIndex = 7;
            this.checkBoxExcludeTime.Text = "#Exclude time";
            this.checkBoxExcludeTime.UseDefaultStyle = true;
            this.checkBoxExcludeTime.CheckedChanged += new System.EventHandler(this.checkBoxExcludeTime_CheckedChanged);
            // 
            // checkBoxUseDefaultDateFormat
            // 
            this.checkBoxUseDefaultDateFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxUseDefaultDateFormat.AutoSize = true;
            this.checkBoxUseDefaultDateFormat.Location = new System.Drawing.Point(18, 238);
            this.checkBoxUseDefaultDateFormat.Name = "checkBoxUseDefaultDateFormat";
            this.checkBoxUseDefaultDateFormat.Size = new System.Drawing.Size(263, 19);
            this.checkBoxUseDefaultDateFormat.TabIndex = 6;
            this.checkBoxUseDefaultDateFormat.Text = "#Use the selected date order as default setting";
            this.checkBoxUseDefaultDateFormat.UseDefaultStyle = true;
            this.checkBoxUseDefaultDateFormat.CheckedChanged += new System.EventHandler(this.checkBoxUseDefaultDateFormat_CheckedChanged);
            // 
            // radio1
            // 
            this.radio1.AutoSize = true;
            this.radio1.Location = new System.Drawing.Point(89, 126);
            this.radio1.Name = "radio1";
            this.radio1.Size = new System.Drawing.Size(47, 19);
            this.radio1.TabIndex = 2;
            this.radio1.Text = "MDY";
            this.radio1.UseDefaultStyle = true;
            this.radio1.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            this.radio1.Click += new System.EventHandler(this.radio1_Click);
            // 
            // radio2
            // 
            this.radio2.AutoSize = true;
            this.radio2.Location = new System.Drawing.Point(89, 150);
            this.radio2.Name = "radio2";
            this.radio2.Size = new System.Drawing.Size(47, 19);
            this.radio2.TabIndex = 3;
            this.radio2.Text = "DMY";
            this.radio2.UseDefaultStyle = true;
            this.radio2.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            this.radio2.Click += new System.EventHandler(this.radio1_Click);
            // 
            // radio3
            // 
            this.radio3.AutoSize = true;
            this.radio3.Location = new System.Drawing.Point(89, 174);
            this.radio3.Name = "radio3";
            this.radio3.Size = new System.Drawing.Size(47, 19);
            this.radio3.TabIndex = 4;
            this.radio3.Text = "YDM";
            this.radio3.UseDefaultStyle = true;
            this.radio3.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            this.radio3.Click += new System.EventHandler(this.radio1_Click);
            // 
            // radio4
            // 
            this.radio4.AutoSize = true;
            this.radio4.Location = new System.Drawing.Point(89, 198);
            this.radio4.Name = "radio4";
            this.radio4.Size = new System.Drawing.Size(47, 19);
            this.radio4.TabIndex = 5;
            this.radio4.Text = "YMD";
            this.radio4.UseDefaultStyle = true;
            this.radio4.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            this.radio4.Click += new System.EventHandler(this.radio1_Click);
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanging += new ObroVik.AddIns.Controllers.AddressChangingEventHandler(this.selectRangeController_ItemAddressChanging);
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.on_SelectRangeController_ItemAddressChanged);
            this.selectRangeController.ItemHeaderRowsCountChanged += new ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventHandler(this.selectRangeController_ItemHeaderRowsCountChanged);
            // 
            // selectRangeControllerItem
            // 
            this.selectRangeControllerItem.AddressOptions.Absolute = false;
            this.selectRangeControllerItem.AddressOptions.External = false;
            this.selectRangeControllerItem.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItem.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItem.ExternalAddressOptions.External = true;
            this.selectRangeControllerItem.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItem.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItem.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItem.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItem.HeaderEditor = this.checkBoxColumnHasHeader;
            this.selectRangeControllerItem.IsInitial = true;
            this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItem.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = true;
            this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.OneCell = false;
            this.selectRangeControllerItem.SelectOptions.OneColumn = true;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItem.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItem.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItem.SelectRangeOnFocus = true;
            this.selectRangeControllerItem.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItem.ShowExpandRangeButton = true;
            this.selectRangeControllerItem.ShowSelectRangeButton = true;
            this.selectRangeControllerItem.ValidateOnTextChanged = true;
            this.selectRangeControllerItem.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItem.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItem.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItem.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItem.ValidateOptions.Enabled = true;
            this.selectRangeControllerItem.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItem.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItem.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // TextToDatetimeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(370, 393);
            this.Controls.Add(this.mainTemplate);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TextToDatetimeForm";
            this.Text = "mainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
            this.Load += new System.EventHandler(this.on_FormLoad);
            this.Shown += new System.EventHandler(this.on_FormShown);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
