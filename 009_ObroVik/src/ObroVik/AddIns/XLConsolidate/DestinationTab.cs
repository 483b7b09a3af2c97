/*
 * Provides the wizard page where the user chooses where results go: a new workbook, a new
 * worksheet, or a top-left cell on an existing sheet. Each radio button writes its choice into
 * owner.Options.Destination and calls UpdateState, which enables options according to the
 * consolidation mode and the number of open workbooks. While the tab has a parent, it listens to
 * owner.RangeSelected, so a range picked in Excel or through the select-range dialog becomes the
 * cell address in the text box. Validate runs when the user moves on. It resolves and checks the
 * destination, stores the addresses in Options, and copies Destination into DestinationPlace
 * before deferring to the base check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Messages = ObroVik.AddIns.Common.Messages;
using Messages2 = ObroVik.AddIns.XLConsolidate.Localization.messages;

namespace ObroVik.AddIns.XLConsolidate
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DestinationTab : CustomTab
    {
        #region Designer components
        private IContainer components;
        /// <summary>
        /// Only its Title and Prompt are set in this class; the button on the text box opens
        /// owner.ShowSelectRangeDialog instead.
        /// </summary>
        private SelectRangeDialog selectDestinationCell;

        private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
        private ObroVik.AddIns.AdxControls.RadioButton radioCopyToExistingSheet;
        private ObroVik.AddIns.AdxControls.RadioButton radioCopyToNewWorkbook;
        private ObroVik.AddIns.AdxControls.RadioButton radioCopyToNewSheet;
        private ObroVik.AddIns.AdxControls.Label labelRadioButtonsCaption;
        /// <summary>
        /// Holds the local address of the chosen top-left cell. It is cleared whenever the box
        /// becomes disabled, and its Enabled state also drives SelectionManagerEnabled.
        /// </summary>
        public ObroVik.AddIns.Templates.CustomControls.SelectRangeButtonEdit textBoxDestRange;

        #endregion

        public DestinationTab(CwwWizard wizard) :
            base(wizard, WizardTabId.DestinationTab)
        {
            Parent = wizard;
            Id = WizardTabId.DestinationTab;

            InitializeComponent();

            // Checking a radio button raises its CheckedChanged handler, which writes the same
            // value back to Options.Destination and runs UpdateState. If no case matches, the
            // designer default (new workbook) stays checked and Options is left untouched.
            switch (owner.Options.Destination)
            {
                case CopyDestination.coNewWorkbook:
                    radioCopyToNewWorkbook.Checked = true;
                    break;

                case CopyDestination.coNewWorksheet:
                    radioCopyToNewSheet.Checked = true;
                    break;

                case CopyDestination.coExistingWorksheet:
                    radioCopyToExistingSheet.Checked = true;
                    break;
            }

            // Initialize is queued through owner.PostCallback instead of running inline, so the
            // ParentChanged hook and the RangeSelected subscription are set up after construction
            // finishes.
            owner.PostCallback(param => Initialize(), null, 54);
            Resize += OnResize;
            selectDestinationCell.Title = Localization.strings.ProductName;

            // Language
            applyLanguage();
            owner.buttonNext.Focus();
        }

        /// <summary>
        /// Indicates whether selection manager is enabled for this tab.
        /// </summary>
        public override bool SelectionManagerEnabled
        {
            // onTextBoxDestRange_EnabledChanged pushes this value to the owner each time the box's
            // Enabled state changes.
            get { return textBoxDestRange.Enabled; }
        }

        public override string CaptionBackButton
        { get { return Localization.ui.btnBack; } }

        public override string CaptionNextButton
        {
            get
            {
                // Any wizard type other than Consolidate or Combine gets the copy-several caption.
                switch (owner.WizardType)
                {
                    case WizardType.Consolidate:    return Localization.ui.btnNextToConsolidate;
                    case WizardType.Combine:        return Localization.ui.btnNextToCombine;
                    default:                        return Localization.ui.btnNextToCopySeveral;
                }
            }
        }

        public override string CaptionCancelButton
        { get { return Localization.ui.btnCancel; } }

        public override bool BackButtonVisible
        { get { return true; } }

        public override bool NextButtonVisible
        { get { return true; } }

        public override bool CancelButtonVisible
        { get { return true; } }

        public override bool BarVisible
        { get { return true; } }

        private void applyLanguage()
        {
            selectDestinationCell.Prompt = Localization.ui.selectDestinationCell;
            radioCopyToExistingSheet.Text = Localization.ui.rbCopyToExistingSheet;
            radioCopyToNewWorkbook.Text = Localization.ui.rbCopyToNewWorkbook;
            radioCopyToNewSheet.Text = Localization.ui.rbCopyToNewSheet;
            labelRadioButtonsCaption.Text = Localization.ui.CopyDestRadiobuttonsCaption;
            // The step caption is looked up by tab Id, so this call relies on Id having been
            // assigned in the constructor first.
            wizardStepControl.CaptionText = owner.CaptionText(Id);
        }

        internal override void Initialize()
        {
            ParentChanged += OnParentChanged;
            // Called once with nulls to apply the current Parent state immediately, because the
            // parent may already be set before this handler is attached.
            OnParentChanged(null, null);
            owner.buttonNext.Focus();
        }

        internal override bool Validate()
        {
            if (owner.Options.Destination == CopyDestination.coExistingWorksheet)
            {
                // A null result means the text did not resolve to a cell, and the step is blocked.
                var destRange = adxRangeUtils.GetRangeByAddressLocal(textBoxDestRange.Text);
                if (destRange == null)
                {
                    Messages.ShowWarning(owner.getIcon(), Messages2.msgWarningSelectDestinationTopLeftCell, AddinManager.CurrentMessageCaption);
                    return false;
                }

                // CheckIsProtectedSheet returns true only when both sheet checks report crOK, so
                // false here means the sheet or its selection is protected.
                if (!CheckIsProtectedSheet(destRange))
                {
                    Messages.ShowWarning(owner.getIcon(),
                        Templates.Localization.messages.ProtectedSheet, AddinManager.CurrentMessageCaption);
                    return false;
                }

                // Stored before the emptiness test, so the address stays in Options even if that
                // test then fails.
                owner.Options.CustomDestinationTopLeftCellFullAddress = adxRangeUtils.GetLocalAddress(destRange, true);

                var destWorksheet = destRange.Worksheet;
                // Built from the chosen cell's row and column plus the sheet's row and column
                // counts, so it covers the area to the right of and below the cell. Any non-empty
                // value there blocks the step.
                var testRange =
                    adxRangeUtils.RangeByPos(destWorksheet,
                                             new adxRangeUtils.TExcelRangePos(destRange.Row, destRange.Column,
                                                                              adxWorksheetUtils.RowsCount(destWorksheet),
                                                                              adxWorksheetUtils.ColumnsCount(
                                                                                  destWorksheet)));
                if (!adxRangeUtils.IsEmptyValuesRange(testRange))
                {
                    Messages.ShowWarning(owner.getIcon(), Templates.Localization.messages.WarningNonEmptyCells, AddinManager.CurrentMessageCaption);
                    return false;
                }
                adxUtils.ReleaseComObject(testRange);
                adxUtils.ReleaseComObject(destWorksheet);
                adxUtils.ReleaseComObject(destRange);

                // This is checked after the COM objects are released. An empty address from
                // GetLocalAddress still blocks the step.
                if (string.IsNullOrEmpty(owner.Options.CustomDestinationTopLeftCellFullAddress))
                {
                    Messages.ShowWarning(owner.getIcon(), Messages2.msgWarningSelectDestinationTopLeftCell, AddinManager.CurrentMessageCaption);
                    return false;
                }
            }
            else
            {
                // Only the new-worksheet choice needs an unprotected workbook structure; the
                // new-workbook choice skips this check.
                if (owner.Options.Destination == CopyDestination.coNewWorksheet)
                {
                    if (!CheckIsProtectedBook())
                    {
                        Messages.ShowWarning(owner.getIcon(), Messages2.msgUnableToAddSheetIntoProtectedWorkbook, AddinManager.CurrentMessageCaption);
                        return false;
                    }
                }
                // Both new-sheet and new-workbook results start at the owner's A1 address.
                owner.Options.DestinationTopLeftCellShortAddress = owner.CellA1LocalAddress;
            }
            // DestinationPlace is set only after the chosen branch has passed all of its checks.
            owner.Options.DestinationPlace = owner.Options.Destination;

            return base.Validate();
        }

        internal void ShowDestinationRange(bool visible)
        {
            // The null checks let this run even before InitializeComponent has created the
            // controls.
            if (textBoxDestRange != null)
            {
                textBoxDestRange.Visible = visible;
            }

            if (radioCopyToExistingSheet != null)
            {
                radioCopyToExistingSheet.Visible = visible;
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
        }

        private void OnParentChanged(object sender, EventArgs e)
        {
            // The tab subscribes while it is attached and unsubscribes when it is detached, so
            // only a tab inside the wizard reacts to range selection.
            if (Parent != null)
            {
                owner.RangeSelected += OnRangeSelected;
                UpdateControls();
            }
            else
            {
                owner.RangeSelected -= OnRangeSelected;
            }
        }

        private void OnRangeSelected(Microsoft.Office.Interop.Excel.Range range)
        {
            selectTargetRange(range);
        }

        internal void UpdateControls()
        {
            UpdateState();
            // New sheet and existing sheet share one enabled state in UpdateState, so this moves
            // the choice off either one when both are disabled.
            if (!radioCopyToNewSheet.Enabled)
            {
                radioCopyToNewWorkbook.Checked = true;
            }

            if (owner.Options.Destination == CopyDestination.coExistingWorksheet)
            {
                // Reselects the typed address in Excel so the workbook shows the current
                // destination.
                GetRangeByAddress(textBoxDestRange.Text, range => adxRangeUtils.SelectRange(range));
            }
        }

        private void GetRangeByAddress(string address, Action<Microsoft.Office.Interop.Excel.Range> getRange)
        {
            // The address argument is not read; the text box is read directly. Empty or whitespace
            // text skips the lookup.
            string rangeAddress = (textBoxDestRange.Text ?? string.Empty).Trim();
            Microsoft.Office.Interop.Excel.Range range = null;

            try
            {
                range = string.IsNullOrEmpty(rangeAddress) ? null : adxRangeUtils.GetRangeByAddressLocal(rangeAddress);
                if (range != null)
                {
                    if (getRange != null)
                    {
                        getRange(range);
                    }

                    // The COM wrapper is released right after the callback, so the callback must
                    // not keep the range.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                }
            }
            catch (Exception)
            {
                // Any exception from the lookup or the callback is swallowed, so an unresolvable
                // address does nothing.
                range = null;
            }
        }

        private bool CheckIsProtectedBook()
        {
            // Returns true only when both workbook protection checks report crOK.
            return LaunchConditions.Check(owner.getIcon(), AddinManager.CurrentMessageCaption, new[]
            {
                LaunchConditions.lcKind.ckIsWorkbookProtected,
                LaunchConditions.lcKind.ckIsWorkbookStructureProtected
            }) == LaunchConditions.CheckResult.crOK;
        }
        
        private bool CheckIsProtectedSheet(Microsoft.Office.Interop.Excel.Range range)
        {
            return LaunchConditions.Check(owner.getIcon(), AddinManager.CurrentMessageCaption, new[]
            {
                LaunchConditions.lcKind.ckIsWorksheetProtected,
                LaunchConditions.lcKind.ckIsWorksheetProtectedSelection
            }, range) == LaunchConditions.CheckResult.crOK;
        }
        
        internal void UpdateState()
        {
            // New sheet and existing sheet are enabled only for the three to-one-sheet modes. New
            // workbook is never disabled here. For example, ConsolidateToOneSheet with zero open
            // workbooks still disables both.
            bool isConsolidateOrCopy = owner.Options.DataConsolidationMode == ConsolidationMode.ConsolidateToOneSheet ||
                owner.Options.DataConsolidationMode == ConsolidationMode.CopyToOneSheet ||
                owner.Options.DataConsolidationMode == ConsolidationMode.CombineToOneSheet;
            radioCopyToNewSheet.Enabled = isConsolidateOrCopy;
            radioCopyToExistingSheet.Enabled = isConsolidateOrCopy;
            if (adxExcelUtils.WorkbooksCount() == 0)
            {
                radioCopyToNewSheet.Enabled = false;
                radioCopyToExistingSheet.Enabled = false;
            }
            // The box is enabled only when existing sheet is both checked and enabled. Disabling
            // it clears the text.
            textBoxDestRange.Enabled = radioCopyToExistingSheet.Checked && 
                radioCopyToExistingSheet.Enabled;
            if (!textBoxDestRange.Enabled)
            {
                textBoxDestRange.Text = null;
            }
        }

        private void onRadioCopyToNewWorkbook_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as ObroVik.AddIns.AdxControls.RadioButton;
            // CheckedChanged also fires on the button that loses the check. Returning when
            // unchecked means only the newly checked button writes Destination.
            if (radioButton == null || !radioButton.Checked) return;

            owner.Options.Destination = CopyDestination.coNewWorkbook;
            UpdateState();
        }

        private void onRadioCopyToNewSheet_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as ObroVik.AddIns.AdxControls.RadioButton;
            if (radioButton == null || !radioButton.Checked) return;

            owner.Options.Destination = CopyDestination.coNewWorksheet;
            UpdateState();
        }

        private void onRadioCopyToExistingSheet_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as ObroVik.AddIns.AdxControls.RadioButton;
            if (radioButton == null || !radioButton.Checked) return;

            owner.Options.Destination = CopyDestination.coExistingWorksheet;
            UpdateState();
            if (radioCopyToExistingSheet.Checked)
            {
                // Moves focus to the address box so the user can type or pick the cell right away.
                textBoxDestRange.Focus();
            }
        }

        private void onTextBoxDestRange_ButtonClick(object sender, EventArgs e)
        {
            var textboxEdit = sender as ObroVik.AddIns.Templates.CustomControls.SelectRangeButtonEdit;
            // The dialog starts from the trimmed current text, and the picked range goes through
            // the same path as RangeSelected.
            owner.ShowSelectRangeDialog(
                (textboxEdit.Text ?? string.Empty).Trim(),
                delegate (Microsoft.Office.Interop.Excel.Range range)
                {
                    selectTargetRange(range);
                    return false;
                });
        }

        private void selectTargetRange(Microsoft.Office.Interop.Excel.Range range)
        {
            // Only the top-left cell is kept. Selecting B2:D10 puts B2's local address in the box,
            // while owner.SelectRange receives the whole range.
            var topLeftCell = adxRangeUtils.GetCells(range, 1, 1);
            if (topLeftCell == null) return;

            textBoxDestRange.Text =
                ExcelHelper.GetAddressLocal(AddinManager.Getinstance().ExcelApp, topLeftCell, true);
            owner.SelectRange(range);

            // Only the cell created here is released; the passed range remains the caller's.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(topLeftCell);
        }

        private void onTextBoxDestRange_EnabledChanged(object sender, EventArgs e)
        {
            owner.EnabledSelectionManager(this.SelectionManagerEnabled);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base control cleanup.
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
            this.textBoxDestRange = new ObroVik.AddIns.Templates.CustomControls.SelectRangeButtonEdit();
            this.radioCopyToExistingSheet = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioCopyToNewWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
            this.labelRadioButtonsCaption = new ObroVik.AddIns.AdxControls.Label();
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.radioCopyToNewSheet = new ObroVik.AddIns.AdxControls.RadioButton();
            this.selectDestinationCell = new ObroVik.AddIns.XL.SelectRangeDialog();
            this.SuspendLayout();
            // 
            // textBoxDestRange
            // 
            this.textBoxDestRange.AllowOnlyNumbers = false;
            this.textBoxDestRange.AutoResetErrorMode = true;
            this.textBoxDestRange.CheckRangeAddress = false;
            this.textBoxDestRange.EnableEvents = true;
            this.textBoxDestRange.ErrorFrame = false;
            this.textBoxDestRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.teCustom;
            this.textBoxDestRange.Location = new System.Drawing.Point(274, 200);
            this.textBoxDestRange.MaxLength = 32767;
            this.textBoxDestRange.Multiline = false;
            this.textBoxDestRange.Name = "textBoxDestRange";
            this.textBoxDestRange.PasswordChar = '\0';
            this.textBoxDestRange.Placeholder = null;
            this.textBoxDestRange.RangeAddress = "";
            this.textBoxDestRange.ReadOnly = false;
            this.textBoxDestRange.SelectRange = false;
            this.textBoxDestRange.ShowButtonsOnlyFocused = false;
            this.textBoxDestRange.Size = new System.Drawing.Size(213, 24);
            this.textBoxDestRange.TabIndex = 4;
            this.textBoxDestRange.UseDefaultStyle = true;
            this.textBoxDestRange.ButtonClick += onTextBoxDestRange_ButtonClick;
            this.textBoxDestRange.EnabledChanged += onTextBoxDestRange_EnabledChanged;
            // 
            // radioCopyToExistingSheet
            // 
            this.radioCopyToExistingSheet.AutoSize = true;
            this.radioCopyToExistingSheet.Location = new System.Drawing.Point(161, 202);
            this.radioCopyToExistingSheet.Name = "radioCopyToExistingSheet";
            this.radioCopyToExistingSheet.Size = new System.Drawing.Size(112, 19);
            this.radioCopyToExistingSheet.TabIndex = 3;
            this.radioCopyToExistingSheet.Text = "&Custom location:";
            this.radioCopyToExistingSheet.UseDefaultStyle = true;
            this.radioCopyToExistingSheet.CheckedChanged += onRadioCopyToExistingSheet_CheckedChanged;
            // 
            // radioCopyToNewWorkbook
            // 
            this.radioCopyToNewWorkbook.AutoSize = true;
            this.radioCopyToNewWorkbook.Checked = true;
            this.radioCopyToNewWorkbook.Location = new System.Drawing.Point(161, 142);
            this.radioCopyToNewWorkbook.Name = "radioCopyToNewWorkbook";
            this.radioCopyToNewWorkbook.Size = new System.Drawing.Size(101, 19);
            this.radioCopyToNewWorkbook.TabIndex = 1;
            this.radioCopyToNewWorkbook.TabStop = true;
            this.radioCopyToNewWorkbook.Text = "New &workbook";
            this.radioCopyToNewWorkbook.UseDefaultStyle = true;
            this.radioCopyToNewWorkbook.CheckedChanged += onRadioCopyToNewWorkbook_CheckedChanged;
            // 
            // labelRadioButtonsCaption
            // 
            this.labelRadioButtonsCaption.AutoSize = true;
            this.labelRadioButtonsCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelRadioButtonsCaption.LabelType = ObroVik.AddIns.AdxControls.LabelType.ExternalHeader;
            this.labelRadioButtonsCaption.Location = new System.Drawing.Point(144, 114);
            this.labelRadioButtonsCaption.Name = "labelRadioButtonsCaption";
            this.labelRadioButtonsCaption.Size = new System.Drawing.Size(82, 15);
            this.labelRadioButtonsCaption.TabIndex = 0;
            this.labelRadioButtonsCaption.Text = "Place results to:";
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionText = "Choose where you want to place the results";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Internal;
            this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 0;
            this.wizardStepControl.Text = null;
            // 
            // radioCopyToNewSheet
            // 
            this.radioCopyToNewSheet.AutoSize = true;
            this.radioCopyToNewSheet.Location = new System.Drawing.Point(161, 172);
            this.radioCopyToNewSheet.Name = "radioCopyToNewSheet";
            this.radioCopyToNewSheet.Size = new System.Drawing.Size(102, 19);
            this.radioCopyToNewSheet.TabIndex = 2;
            this.radioCopyToNewSheet.Text = "New work&sheet";
            this.radioCopyToNewSheet.UseDefaultStyle = true;
            this.radioCopyToNewSheet.CheckedChanged += onRadioCopyToNewSheet_CheckedChanged;
            // 
            // selectDestinationCell
            // 
            this.selectDestinationCell.ExcludeFilteredHeader = false;
            this.selectDestinationCell.ExcludeHeaderRow = true;
            this.selectDestinationCell.HideActiveForm = true;
            this.selectDestinationCell.Prompt = "Select the top left cell for the resulting table";
            this.selectDestinationCell.Title = null;
            // 
            // DestinationTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBoxDestRange);
            this.Controls.Add(this.radioCopyToExistingSheet);
            this.Controls.Add(this.radioCopyToNewWorkbook);
            this.Controls.Add(this.labelRadioButtonsCaption);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.radioCopyToNewSheet);
            this.Name = "DestinationTab";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
