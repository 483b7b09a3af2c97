/*
 * Runs a dialog where the user picks two equally sized, non-overlapping ranges and swaps their
 * contents under a chosen formula mode, with optional formatting and backup. The constructor
 * builds the controls, applies localized text and loads the saved options, then on_Shown fills the
 * two range editors from the caller's addresses and sets focus. Changing range 1 resizes what
 * range 2 expects. Pressing OK selects range 1, validates both ranges, saves the options and runs
 * the swap through a progress dialog with screen updating off. The form stays open on validation
 * failure or error.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Ixnenex.XL_Common_Dialogs.ObroVik;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSwop.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
    [ComVisible(false)]
    public partial class SwopForm : AdxHelper.FloatingForm
    {
        /// <summary>
        /// Persisted option store, created in registryLoad. It is written by registrySave on each
        /// swap and by the backup checkbox handler whenever that checkbox changes.
        /// </summary>
        private adxRegistry reg;
        /// <summary>
        /// Addresses passed in by the caller are kept here and only applied in on_Shown, after the
        /// range controller items exist and the form is visible.
        /// </summary>
        private string firstRangeLocalAddress;
        private string secondRangeLocalAddress;

        private System.ComponentModel.IContainer components = null;
        private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
        private ObroVik.AddIns.AdxControls.Panel panelMain;
        private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxPreserveFormatting;
        private ObroVik.AddIns.AdxControls.RadioButton radioOnlyValues;
        private ObroVik.AddIns.AdxControls.RadioButton radioMoveFormulaRefrences;
        private ObroVik.AddIns.AdxControls.RadioButton radioSaveFormulaRefrences;
        private ObroVik.AddIns.AdxControls.Label labelSelectFirstRange;
        private ObroVik.AddIns.AdxControls.Label labelSelectSecondRange;
        private ObroVik.AddIns.AdxControls.Label labelOptions;
        private ObroVik.AddIns.AdxControls.LineSeparator lineSeparator;
        private ObroVik.AddIns.AdxControls.TextBox textBoxSecondRange;
        private ObroVik.AddIns.AdxControls.TextBox textBoxFirstRange;
        private ObroVik.AddIns.XL.SelectRangeDialog selectRangeDialog;
        /// <summary>
        /// Owns both range items and raises ItemAddressChanged for either one. The handler for that
        /// event reacts only to range 1.
        /// </summary>
        private ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
        private ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemRange1;
        private ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemRange2;

        internal SwopForm(string _firstRangeLocalAddress, string _secondRangeLocalAddress, AdxThreadInfo info)
        {
            this.InitializeComponent();

            // Workbook auto-backup is offered only when both the add-in manager flag and the
            // global AutoBackup setting are on.
            this.checkBoxBackup.EnableWorkbookAutoBackup = (Swop.AddinManager.IsAutoBackupEnabled && AutoBackup.Settings.Enabled);

            this.mainTemplate.ThreadInfoProperties = Swop.Consts.GetThreadInfoProperties();

            // Selection tracking stays off while the controls are filled in below, and is switched
            // back on as the last setup step.
            this.SelectionManager.Enabled = false;

            this.EnableDock = false;
            this.Flat = false;

            this.applyLanguage();

            // This runs after applyLanguage, so the short product name replaces the form title set
            // there.
            this.Text = stringsSwap.ProductNameShort;

            // Must follow InitializeComponent, because it writes the saved options into the
            // checkbox and radio controls created there.
            this.registryLoad();
            this.firstRangeLocalAddress = _firstRangeLocalAddress;
            this.secondRangeLocalAddress = _secondRangeLocalAddress;

            this.AcceptButton = this.mainTemplate.ButtonOK;
            this.CancelButton = this.mainTemplate.ButtonCancel;

            //in this case the button must not close the form
            this.mainTemplate.ButtonOK.DialogResult = DialogResult.None;

            if (this.AcceptButton != null)
            {
                this.AcceptButton.DialogResult = DialogResult.None;
            }

            this.SelectionManager.Enabled = true;

            DPIUtils.DecreaseFontSize4XP(this);
        }

        /// <summary>
        /// Layout is suspended while the form is rescaled for the new DPI so controls are laid out
        /// once. The finally block resumes layout even if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                this.SuspendLayout();

                AdxControls.ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with localized strings. It also sets the title
        /// and prompt used by each range item's selection dialog.
        /// </summary>
        private void applyLanguage()
        {
            this.mainTemplate.TextOkButton = ui.dialogTemplate1TextOkButtonSwap;
            this.labelSelectFirstRange.Text = ui.labelControl1TextSwap;
            this.labelSelectSecondRange.Text = ui.labelControl2TextSwap;
            this.labelOptions.Text = ui.groupControl1Text;
            this.radioOnlyValues.Text = ui.rbOnlyValuesCaption;
            this.radioMoveFormulaRefrences.Text = ui.rbMoveFormulaRefrencesCaption;
            this.radioSaveFormulaRefrences.Text = ui.rbSaveFormulaRefrencesCaption;
            this.checkBoxPreserveFormatting.Text = ui.chPreserveFormattingCaption;
            this.checkBoxBackup.Text = ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup;

            this.Text = ui.FormNameSwap;

            this.selectRangeControllerItemRange1.SelectOptions.RangeDialogTitle = stringsSwap.ProductNameShort;
            this.selectRangeControllerItemRange1.SelectOptions.RangeDialogText = messages.msgPromptDialogSelectSourceFirstRange;

            this.selectRangeControllerItemRange2.SelectOptions.RangeDialogTitle = stringsSwap.ProductNameShort;
            this.selectRangeControllerItemRange2.SelectOptions.RangeDialogText = messages.msgPromptDialogSelectSourceSecondRange;
        }

        /// <summary>
        /// Escape closes the form, but the key is still passed to the base handler afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The formula behaviour enum is stored as its integer value. registryLoad casts that
        /// integer back.
        /// </summary>
        private void registrySave(SwopParams param)
        {
            this.reg.SwopPreserveFormatting = param.PreserveFormatting;
            this.reg.SwapBackupChecked = param.BackupChecked;
            this.reg.SwapBackupAction = param.BackupAction;

            FormulaBehaviour copy_type = param.Behaviour;
            this.reg.SwopFormulaBehaviour = (int)copy_type;
        }

        /// <summary>
        /// Each radio button's Checked state comes from its own bit test on the stored value. The
        /// stored setting therefore overrides the designer default, where "keep references" is
        /// checked.
        /// </summary>
        private void registryLoad()
        {
            this.reg = new adxRegistry();

            this.checkBoxPreserveFormatting.Checked = this.reg.SwopPreserveFormatting;
            this.checkBoxBackup.Checked = this.reg.SwapBackupChecked;
            this.checkBoxBackup.Action = this.reg.SwapBackupAction;

            FormulaBehaviour copy_type = (FormulaBehaviour)this.reg.SwopFormulaBehaviour;
            this.radioSaveFormulaRefrences.Checked = (copy_type & FormulaBehaviour.SaveFormulaRefrences) == FormulaBehaviour.SaveFormulaRefrences;
            this.radioMoveFormulaRefrences.Checked = (copy_type & FormulaBehaviour.MoveFormulaRefrences) == FormulaBehaviour.MoveFormulaRefrences;
            this.radioOnlyValues.Checked = (copy_type & FormulaBehaviour.OnlyValues) == FormulaBehaviour.OnlyValues;

        }

        /// <summary>
        /// The checks run in order, so a later checked radio would win. If no radio is checked, the
        /// behaviour stays None.
        /// </summary>
        private SwopParams getParams()
        {
            FormulaBehaviour copy_type = FormulaBehaviour.None;
			if (this.radioSaveFormulaRefrences.Checked) { copy_type = FormulaBehaviour.SaveFormulaRefrences; }
            if (this.radioMoveFormulaRefrences.Checked) { copy_type = FormulaBehaviour.MoveFormulaRefrences; }
            if (this.radioOnlyValues.Checked) { copy_type = FormulaBehaviour.OnlyValues; }

            return new SwopParams(
                this.selectRangeControllerItemRange1.GetDataRange(),
                this.selectRangeControllerItemRange2.GetDataRange(),
                copy_type,
                this.checkBoxBackup.Checked,
                this.checkBoxBackup.Action,
                this.checkBoxPreserveFormatting.Checked);
        }

        /// <summary>
        /// The target workbook is taken from range 1 only. Screen updating is turned off for the
        /// whole operation, and the finally block restores it and releases the workbook COM object
        /// on every path, including a cancelled backup prompt.
        /// </summary>
        private void doSwop()
        {
            Excel.Workbook wb = this.selectRangeControllerItemRange1.SelectedRange.GetWorkbook();

            if (wb != null)
            {
                try
                {
                    adxExcelUtils.Application.excelApp.ScreenUpdating = false;

                    ActionProcess pr = new ActionProcess();

                    // A save-first backup cannot be made on a workbook whose structure is
                    // protected or that is read-only. The user is asked whether to continue
                    // without it, and Cancel leaves the method before any change is made.
                    if (this.checkBoxBackup.Checked && this.checkBoxBackup.Action == AutoBackupActions.SaveCopyFirst)
                    {
                        if (wb.ProtectStructure || wb.ReadOnly)
                        {
                            if (wb.ProtectStructure)
                            {
                                if (Messages.ShowQuestion(AddinImages.swap_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningWorkbookProtectedNoBackup, stringsFlip.ProductName, MessageBoxButtons.OKCancel, "") != DialogResult.OK)
                                {
                                    return;
                                }
                            }
                            else if (wb.ReadOnly)
                            {
                                if (Messages.ShowQuestion(AddinImages.swap_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningWorkbookReadOnlyNoBackup, stringsFlip.ProductName, MessageBoxButtons.OKCancel, "") != DialogResult.OK)
                                {
                                    return;
                                }
                            }
                            // Unchecking here makes getParams report that no backup was requested
                            // once the user agrees to go on without one.
                            this.checkBoxBackup.Checked = false;
                        }
                    }

                    SwopParams param = this.getParams();

                    // Options are saved as soon as the parameters are built, before the swap runs
                    // and whether or not it succeeds.
                    this.registrySave(param);

                    try
                    {
                        if ((param.firstRange != null) && (param.secondRange != null))
                        {
                            CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.SwapRanges);
                            // The second argument is true only above 1000 cells. For example, 40
                            // rows by 30 columns is 1200 cells, so it passes true, while 10 by 10
                            // passes false.
                            Templates.ProgressForm.DialogExecuteThread(pr.SwopExecute, param.CellsCount > 1000, param, stringsSwap.ProductNameShort);
                            CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.SwapRanges);
                        }
                    }
                    finally
                    {
                        // The parameter object is disposed even if the swap throws.
                        param.Dispose();
                    }
                }
                finally
                {
                    adxExcelUtils.Application.excelApp.ScreenUpdating = true;
                    Marshal.ReleaseComObject(wb);
                }
            }
            // This trace line is written whether or not a workbook was found.
            adxUtils.WriteLine("@@@ end");
        }

        /// <summary>
        /// Returns false if either data range is null, or if the two ranges differ in size. In the
        /// second case a warning lists each range's address with its counts, for example
        /// "$A$1:$B$3:rows=3,columns=2". Both COM references are released in the finally block.
        /// </summary>
        private bool compareRangeDimension()
        {
            Excel.Range firstRange = null;
            Excel.Range secondRange = null;
            try
            {
                firstRange = this.selectRangeControllerItemRange1.GetDataRange();
                secondRange = this.selectRangeControllerItemRange2.GetDataRange();
                if (firstRange == null || secondRange == null)
                {
                    return false;
                }

                int rowCount1;
                int columnCount1;
                int rowCount2;
                int columnCount2;
                if (!swpExcelUtils.CompareRangeDimensions(firstRange, secondRange, out rowCount1, out columnCount1, out rowCount2, out columnCount2))
                {
                    Messages.ShowWarning(AddinImages.swap_all_16_64, messages.msgWarningCompareRanges + Environment.NewLine +
                        string.Format("{0}:rows={1},columns={2}", firstRange.get_Address(), rowCount1, columnCount1) + Environment.NewLine +
                        string.Format("{0}:rows={1},columns={2}", secondRange.get_Address(), rowCount2, columnCount2),
                        stringsSwap.ProductName);
                    return false;
                }
                return true;
            }
            finally
            {
                if (firstRange != null) { Marshal.ReleaseComObject(firstRange); }
                if (secondRange != null) { Marshal.ReleaseComObject(secondRange); }

            }
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure shows a warning and returns
        /// false. The order is: both ranges selected, launch conditions on range 1, sheet
        /// protection of both, not both empty, equal dimensions, no overlap.
        /// </summary>
        private bool validateRanges()
        {
            if (this.selectRangeControllerItemRange1.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.swap_all_16_64, messages.msgPleaseSelectFirstRange, stringsSwap.ProductName);
                return false;
            }
            if (this.selectRangeControllerItemRange2.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.swap_all_16_64, messages.msgPleaseSelectSecondRange, stringsSwap.ProductName);
                return false;
            }

            Excel.Range firstRange = null;
            Excel.Range secondRange = null;
            try
            {
                firstRange = this.selectRangeControllerItemRange1.GetDataRange();
                secondRange = this.selectRangeControllerItemRange2.GetDataRange();

                // Launch conditions are checked against the first range only.
                if (LaunchConditions.Check(AddinImages.swap_all_16_64, stringsSwap.ProductNameShort, LaunchConditions.lcKind.StandardRange, LaunchConditions.lcKind.AfterFilter, firstRange) == LaunchConditions.CheckResult.ExitMethod)
                {
                    return false;
                }

                // These calls report problems by throwing. The catch below turns warnings and
                // error code 3 into messages and rethrows every other add-in exception.
                swpExcelUtils.SwapCheckWorksheetIsProtected(firstRange);
                swpExcelUtils.SwapCheckWorksheetIsProtected(secondRange);
            }
            catch (EAdxExcelAddinException eaddinExc)
            {
                Swop.AddinManager.Logger.AddException("validateRanges", eaddinExc);

                if (eaddinExc is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.swap_all_16_64, eaddinExc.Message, stringsSwap.ProductNameShort);
                }
                else if (eaddinExc is EAdxExcelUtilsException && ((eaddinExc as EAdxExcelUtilsException).ErrorCode == 3))
                {
                    Messages.ShowWarning(AddinImages.swap_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, stringsSwap.ProductNameShort);
                }
                else
                {
                    throw;
                }
                return false;
            }

            // This fails only when both ranges have no values. Swapping a filled range with an
            // empty one is allowed.
            if (adxRangeUtils.IsEmptyValuesRange(firstRange) && adxRangeUtils.IsEmptyValuesRange(secondRange))
            {
                Messages.ShowWarning(AddinImages.swap_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningRangeContainsNOData, stringsSwap.ProductName);
                return false;
            }

            int rowCount1;
            int columnCount1;
            int rowCount2;
            int columnCount2;
            if (!swpExcelUtils.CompareRangeDimensions(firstRange, secondRange, out rowCount1, out columnCount1, out rowCount2, out columnCount2))
            {
                Messages.ShowWarning(AddinImages.swap_all_16_64, messages.msgWarningCompareRanges, stringsSwap.ProductName);
                return false;
            }


            // Overlapping ranges are rejected, so the swap is done only between separate blocks of
            // cells.
            if (swpExcelUtils.IntersectedRanges(firstRange, secondRange))
            {
                Messages.ShowWarning(AddinImages.swap_all_16_64, messages.msgWarningIntersect, stringsSwap.ProductName);
                return false;
            }

            if (firstRange != null) { Marshal.ReleaseComObject(firstRange); }
            if (secondRange != null) { Marshal.ReleaseComObject(secondRange); }

            return true;
        }

        /// <summary>
        /// An empty address leaves that item as it is. Focus goes to range 1 when it is empty or
        /// holds at most one cell. For example, a preselected A1 focuses range 1, while A1:C5 (15
        /// cells) moves focus to range 2.
        /// </summary>
        private void on_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.firstRangeLocalAddress))
            {
                this.selectRangeControllerItemRange1.Reset(this.firstRangeLocalAddress);
            }
            if (!string.IsNullOrEmpty(this.secondRangeLocalAddress))
            {
                this.selectRangeControllerItemRange2.Reset(this.secondRangeLocalAddress);
            }

            if (this.selectRangeControllerItemRange1.SelectedRange.IsEmpty() || (this.selectRangeControllerItemRange1.SelectedRange.GetDataRangeCellsCount() > 1) == false)
            {
                this.selectRangeControllerItemRange1.SetFocusAsync();
            }
            else
            {
                this.selectRangeControllerItemRange2.SetFocusAsync();
            }

            AdxThreadInfoCheck adxThreadInfoCheck = new AdxThreadInfoCheck(true);
            // The thread-info check runs once, when the dialog is first shown.
            adxThreadInfoCheck.Execute(Swop.Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.StartUpDialogNoData, DisplayModeParameters.Instance, true);
        }

        private void onButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Range 1 is selected and its workbook activated before validation, so later
                // checks and the swap work on that workbook.
                this.selectRangeControllerItemRange1.SelectedRange.Select(false);
                this.selectRangeControllerItemRange1.SelectedRange.ActivateWorkbook();

                if (!this.validateRanges())
                {
                    // Resetting to None keeps the dialog open so the user can correct the ranges.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                this.doSwop();
                this.DialogResult = DialogResult.OK;

            }
            catch (Exception exc)
            {
                Swop.AddinManager.Logger.AddException("onButtonOK_Click", exc);

                if (exc is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.swap_all_16_64, exc.Message, stringsSwap.ProductName);
                }
                else if (exc is EAdxExcelUtilsException && ((exc as EAdxExcelUtilsException).ErrorCode == 3))
                {
                    Messages.ShowWarning(AddinImages.swap_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, stringsSwap.ProductName);
                }
                else
                {
                    Messages.ShowError(AddinImages.swap_all_16_64, exc.Message, stringsSwap.ProductName);
                }

                adxUtils.WriteLine("@@@ " + stringsSwap.ProductName + ": " + exc.Message);
            }
        }

        // finish work with dialog
        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Backup choices are saved as soon as they change, independently of whether a swap is
        /// later run.
        /// </summary>
        private void onCheckBoxBackup_SettingsChanged(object sender, EventArgs e)
        {
            this.reg.SwapBackupChecked = this.checkBoxBackup.Checked;
            this.reg.SwapBackupAction = this.checkBoxBackup.Action;
        }

        /// <summary>
        /// Only changes to range 1 are handled. Its row and column counts become the size range 2
        /// must have; for example, A1:C5 gives Size(5, 3) as (rows, columns). A range 2 that is not
        /// empty is expanded to match at once. A null range 1 clears the required size, and the
        /// temporary COM reference is released in finally.
        /// </summary>
        private void onSelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            Excel.Range firstRange = null;

            try
            {
                if (e.Item == this.selectRangeControllerItemRange1)
                {
                    firstRange = this.selectRangeControllerItemRange1.GetDataRange();
                    if (firstRange != null)
                    {
                        this.selectRangeControllerItemRange2.SelectOptions.RangeSize = new Size(adxRangeUtils.RowsCount(firstRange), adxRangeUtils.ColumnsCount(firstRange));
                        if (!this.selectRangeControllerItemRange2.IsEmptyRange())
                        {
                            this.selectRangeControllerItemRange2.Expand();
                        }
                    }
                    else
                    {
                        this.selectRangeControllerItemRange2.SelectOptions.RangeSize = Size.Empty;
                    }
                }
            }
            finally
            {
                if (firstRange != null) { Marshal.ReleaseComObject(firstRange); }
                firstRange = null;
            }
        }

        /// <summary>
        /// Disposes the container for designer components when disposing is true, then lets the
        /// base form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the event handlers for OK, Cancel, the
        /// backup checkbox, range address changes and Shown. Each range item is bound to its text
        /// box here, and all texts set here are later replaced by applyLanguage and the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwopForm));
            this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.lineSeparator = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.labelOptions = new ObroVik.AddIns.AdxControls.Label();
            this.radioOnlyValues = new ObroVik.AddIns.AdxControls.RadioButton();
            this.labelSelectFirstRange = new ObroVik.AddIns.AdxControls.Label();
            this.radioMoveFormulaRefrences = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioSaveFormulaRefrences = new ObroVik.AddIns.AdxControls.RadioButton();
            this.textBoxSecondRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.checkBoxPreserveFormatting = new ObroVik.AddIns.AdxControls.CheckBox();
            this.textBoxFirstRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelSelectSecondRange = new ObroVik.AddIns.AdxControls.Label();
            this.selectRangeDialog = new ObroVik.AddIns.XL.SelectRangeDialog();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController();
            this.selectRangeControllerItemRange1 = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
            this.selectRangeControllerItemRange2 = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = Color.FromArgb(250, 250, 250);
            this.mainTemplate.BackgroundImageLayout = ImageLayout.Stretch;
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new Point(0, 268);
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
            this.mainTemplate.BottomPanel.Size = new Size(380, 51);
            this.mainTemplate.BottomPanel.TabIndex = 5;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            this.mainTemplate.Dock = DockStyle.Fill;
            this.mainTemplate.EnableOkButton = true;
            this.mainTemplate.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
            this.mainTemplate.InnerPanel.Dock = DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new Point(0, 0);
            this.mainTemplate.InnerPanel.Margin = new Padding(4);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.Padding = new Padding(8);
            this.mainTemplate.InnerPanel.PanelType = PanelType.Inner;
            this.mainTemplate.InnerPanel.Size = new Size(380, 268);
            this.mainTemplate.InnerPanel.TabIndex = 14;
            this.mainTemplate.Location = new Point(0, 0);
            this.mainTemplate.Margin = new Padding(4);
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
            this.mainTemplate.Size = new Size(380, 319);
            this.mainTemplate.TabIndex = 4;
            this.mainTemplate.TextOkButton = "Swap";
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.AdxOkClick += new OptionsTemplate.ClickEventHandler(this.onButtonOK_Click);
            this.mainTemplate.AdxCancelClick += new OptionsTemplate.ClickEventHandler(this.onButtonCancel_Click);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = Color.Transparent;
            this.panelMain.Controls.Add(this.lineSeparator);
            this.panelMain.Controls.Add(this.labelOptions);
            this.panelMain.Controls.Add(this.checkBoxBackup);
            this.panelMain.Controls.Add(this.radioOnlyValues);
            this.panelMain.Controls.Add(this.labelSelectFirstRange);
            this.panelMain.Controls.Add(this.radioMoveFormulaRefrences);
            this.panelMain.Controls.Add(this.radioSaveFormulaRefrences);
            this.panelMain.Controls.Add(this.textBoxSecondRange);
            this.panelMain.Controls.Add(this.checkBoxPreserveFormatting);
            this.panelMain.Controls.Add(this.textBoxFirstRange);
            this.panelMain.Controls.Add(this.labelSelectSecondRange);
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = PanelType.Content;
            this.panelMain.Size = new Size(380, 263);
            this.panelMain.TabIndex = 0;
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = AutoBackupActions.SaveCopyFirst;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new Point(17, 226);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new Size(81, 19);
            this.checkBoxBackup.TabIndex = 25;
            this.checkBoxBackup.Text = "Create a backup copy of the worksheet(s)";
            this.checkBoxBackup.SettingsChanged += new EventHandler(this.onCheckBoxBackup_SettingsChanged);
            // 
            // lineSeparator
            // 
            this.lineSeparator.Location = new Point(6, 95);
            this.lineSeparator.Name = "lineSeparator";
            this.lineSeparator.Size = new Size(368, 1);
            this.lineSeparator.TabIndex = 25;
            this.lineSeparator.TabStop = false;
            this.lineSeparator.UseDefaultStyle = true;
            // 
            // labelOptions
            // 
            this.labelOptions.AutoSize = true;
            this.labelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelOptions.LabelType = LabelType.Caption;
            this.labelOptions.Location = new Point(17, 113);
            this.labelOptions.Name = "labelOptions";
            this.labelOptions.Size = new Size(71, 15);
            this.labelOptions.TabIndex = 24;
            this.labelOptions.Text = "labelControl3";
            // 
            // radioOnlyValues
            // 
            this.radioOnlyValues.AutoSize = true;
            this.radioOnlyValues.Location = new Point(144, 160);
            this.radioOnlyValues.Name = "radioOnlyValues";
            this.radioOnlyValues.Size = new Size(111, 19);
            this.radioOnlyValues.TabIndex = 23;
            this.radioOnlyValues.Text = "Paste values only";
            this.radioOnlyValues.UseDefaultStyle = true;
            // 
            // labelSelectFirstRange
            // 
            this.labelSelectFirstRange.AutoSize = true;
            this.labelSelectFirstRange.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelSelectFirstRange.LabelType = LabelType.Caption;
            this.labelSelectFirstRange.Location = new Point(17, 24);
            this.labelSelectFirstRange.Name = "labelSelectFirstRange";
            this.labelSelectFirstRange.Size = new Size(76, 15);
            this.labelSelectFirstRange.TabIndex = 21;
            this.labelSelectFirstRange.Text = "Select range 1:";
            // 
            // radioMoveFormulaRefrences
            // 
            this.radioMoveFormulaRefrences.AutoSize = true;
            this.radioMoveFormulaRefrences.Location = new Point(144, 112);
            this.radioMoveFormulaRefrences.Name = "radioMoveFormulaRefrences";
            this.radioMoveFormulaRefrences.Size = new Size(133, 19);
            this.radioMoveFormulaRefrences.TabIndex = 21;
            this.radioMoveFormulaRefrences.Text = "Adjust cell references";
            this.radioMoveFormulaRefrences.UseDefaultStyle = true;
            // 
            // radioSaveFormulaRefrences
            // 
            this.radioSaveFormulaRefrences.AutoSize = true;
            this.radioSaveFormulaRefrences.Checked = true;
            this.radioSaveFormulaRefrences.Location = new Point(144, 136);
            this.radioSaveFormulaRefrences.Name = "radioSaveFormulaRefrences";
            this.radioSaveFormulaRefrences.Size = new Size(125, 19);
            this.radioSaveFormulaRefrences.TabIndex = 22;
            this.radioSaveFormulaRefrences.TabStop = true;
            this.radioSaveFormulaRefrences.Text = "Keep cell references";
            this.radioSaveFormulaRefrences.UseDefaultStyle = true;
            // 
            // textBoxSecondRange
            // 
            this.textBoxSecondRange.AllowOnlyNumbers = false;
            this.textBoxSecondRange.AutoResetErrorMode = true;
            this.textBoxSecondRange.AutoScroll = false;
            this.textBoxSecondRange.ErrorMode = TextBoxErrorMode.None;
            this.textBoxSecondRange.Location = new Point(100, 56);
            this.textBoxSecondRange.MaxLength = 32767;
            this.textBoxSecondRange.Multiline = false;
            this.textBoxSecondRange.Name = "textBoxSecondRange";
            this.textBoxSecondRange.NullValue = null;
            this.textBoxSecondRange.PasswordChar = '\0';
            this.textBoxSecondRange.Placeholder = null;
            this.textBoxSecondRange.ReadOnly = false;
            this.textBoxSecondRange.ShortcutsEnabled = true;
            this.textBoxSecondRange.ShowButtonsOnlyFocused = false;
            this.textBoxSecondRange.Size = new Size(262, 24);
            this.textBoxSecondRange.TabIndex = 11;
            this.textBoxSecondRange.Tag = "2";
            this.textBoxSecondRange.UseDefaultStyle = true;
            // 
            // checkBoxPreserveFormatting
            // 
            this.checkBoxPreserveFormatting.AutoSize = true;
            this.checkBoxPreserveFormatting.Location = new Point(144, 190);
            this.checkBoxPreserveFormatting.Name = "checkBoxPreserveFormatting";
            this.checkBoxPreserveFormatting.Size = new Size(125, 19);
            this.checkBoxPreserveFormatting.TabIndex = 24;
            this.checkBoxPreserveFormatting.Text = "Preserve formatting";
            this.checkBoxPreserveFormatting.UseDefaultStyle = true;
            // 
            // textBoxFirstRange
            // 
            this.textBoxFirstRange.AllowOnlyNumbers = false;
            this.textBoxFirstRange.AutoResetErrorMode = true;
            this.textBoxFirstRange.AutoScroll = false;
            this.textBoxFirstRange.ErrorMode = TextBoxErrorMode.None;
            this.textBoxFirstRange.Location = new Point(100, 20);
            this.textBoxFirstRange.MaxLength = 32767;
            this.textBoxFirstRange.Multiline = false;
            this.textBoxFirstRange.Name = "textBoxFirstRange";
            this.textBoxFirstRange.NullValue = null;
            this.textBoxFirstRange.PasswordChar = '\0';
            this.textBoxFirstRange.Placeholder = null;
            this.textBoxFirstRange.ReadOnly = false;
            this.textBoxFirstRange.ShortcutsEnabled = true;
            this.textBoxFirstRange.ShowButtonsOnlyFocused = false;
            this.textBoxFirstRange.Size = new Size(262, 24);
            this.textBoxFirstRange.TabIndex = 10;
            this.textBoxFirstRange.Tag = "1";
            this.textBoxFirstRange.UseDefaultStyle = true;
            // 
            // labelSelectSecondRange
            // 
            this.labelSelectSecondRange.AutoSize = true;
            this.labelSelectSecondRange.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelSelectSecondRange.LabelType = LabelType.Caption;
            this.labelSelectSecondRange.Location = new Point(17, 60);
            this.labelSelectSecondRange.Name = "labelSelectSecondRange";
            this.labelSelectSecondRange.Size = new Size(76, 15);
            this.labelSelectSecondRange.TabIndex = 22;
            this.labelSelectSecondRange.Text = "Select range 2:";
            // 
            // selectRangeDialog
            // 
            this.selectRangeDialog.AutoExpandRange = true;
            this.selectRangeDialog.ExcludeBoundingBlankCells = true;
            this.selectRangeDialog.ExcludeFilteredHeader = false;
            this.selectRangeDialog.ExcludeHeaderRow = true;
            this.selectRangeDialog.HideActiveForm = true;
            this.selectRangeDialog.IncludeListObjectHeaderRow = true;
            this.selectRangeDialog.Prompt = "Select a table with the header row";
            this.selectRangeDialog.Title = "";
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItemRange1);
            this.selectRangeController.Items.Add(this.selectRangeControllerItemRange2);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChanged);
            // 
            // selectRangeControllerItemRange1
            // 
            this.selectRangeControllerItemRange1.AddressOptions.Absolute = false;
            this.selectRangeControllerItemRange1.AddressOptions.External = false;
            this.selectRangeControllerItemRange1.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemRange1.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemRange1.ExternalAddressOptions.External = true;
            this.selectRangeControllerItemRange1.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemRange1.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemRange1.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItemRange1.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemRange1.IsInitial = false;
            this.selectRangeControllerItemRange1.RangeEditor = this.textBoxFirstRange;
            this.selectRangeControllerItemRange1.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemRange1.SelectOptions.AutoDetectHeader = false;
            this.selectRangeControllerItemRange1.SelectOptions.AutoExpand = false;
            this.selectRangeControllerItemRange1.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemRange1.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItemRange1.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemRange1.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemRange1.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemRange1.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemRange1.SelectOptions.OneCell = false;
            this.selectRangeControllerItemRange1.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemRange1.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemRange1.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemRange1.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemRange1.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemRange1.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemRange1.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemRange1.SelectRangeOnFocus = true;
            this.selectRangeControllerItemRange1.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemRange1.ShowExpandRangeButton = false;
            this.selectRangeControllerItemRange1.ShowSelectRangeButton = true;
            this.selectRangeControllerItemRange1.ValidateOnTextChanged = true;
            this.selectRangeControllerItemRange1.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemRange1.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemRange1.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemRange1.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemRange1.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemRange1.ValidateOptions.MaxDate = new DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemRange1.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItemRange1.ValidateOptions.MinDate = new DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // selectRangeControllerItemRange2
            // 
            this.selectRangeControllerItemRange2.AddressOptions.Absolute = false;
            this.selectRangeControllerItemRange2.AddressOptions.External = false;
            this.selectRangeControllerItemRange2.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemRange2.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemRange2.ExternalAddressOptions.External = true;
            this.selectRangeControllerItemRange2.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemRange2.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemRange2.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItemRange2.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemRange2.IsInitial = false;
            this.selectRangeControllerItemRange2.RangeEditor = this.textBoxSecondRange;
            this.selectRangeControllerItemRange2.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemRange2.SelectOptions.AutoDetectHeader = false;
            this.selectRangeControllerItemRange2.SelectOptions.AutoExpand = false;
            this.selectRangeControllerItemRange2.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemRange2.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItemRange2.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemRange2.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemRange2.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemRange2.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemRange2.SelectOptions.OneCell = false;
            this.selectRangeControllerItemRange2.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemRange2.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemRange2.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemRange2.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemRange2.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemRange2.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemRange2.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemRange2.SelectRangeOnFocus = true;
            this.selectRangeControllerItemRange2.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemRange2.ShowExpandRangeButton = false;
            this.selectRangeControllerItemRange2.ShowSelectRangeButton = true;
            this.selectRangeControllerItemRange2.ValidateOnTextChanged = true;
            this.selectRangeControllerItemRange2.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemRange2.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemRange2.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemRange2.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemRange2.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemRange2.ValidateOptions.MaxDate = new DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemRange2.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItemRange2.ValidateOptions.MinDate = new DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // SwopForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(380, 319);
            this.Controls.Add(this.mainTemplate);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SwopForm";
            this.ShowInTaskbar = true;
            this.Text = "Swap Ranges";
            this.Shown += new EventHandler(this.on_Shown);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
