/*
 * Adds a user-entered text to the cells of the selected Excel range: at the start, at the end,
 * before or after each match of a search text, or after a character count. The position can be
 * counted from either end of the cell text. A button click enters processData, which checks
 * preconditions, saves settings, silences Excel and makes the backup. It then runs
 * processDataThread through ProgressForm; that thread snapshots the controls into an
 * AddTextOperation, picks constant and blank cells, and passes them area by area through
 * fillRange, fillAreaRange, ProcessData and processValue. The fields operation, changedCellsCount,
 * isStartForbidden and isHandleDisplayedText carry state between the UI code and that run, and
 * settings round-trip through adxRegistry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using Tracker = global::AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlDataManager
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class AddText : TabPanel
  {
    /// <summary>
    /// Largest number of rows read and written in one block; fillRange cuts taller areas into
    /// blocks of this many rows so each value array stays bounded.
    /// </summary>
    const int maxProcessingRowsCount = 10000;
    /// <summary>
    /// Snapshot of the controls, built by getOperation at the start of each run and read by
    /// processValue for every cell, so control changes during a run do not affect it.
    /// </summary>
    private AddTextOperation operation = null;
    /// <summary>
    /// Reset to zero by processDataThread, summed per block by fillAreaRange, and read by
    /// processData after the progress dialog returns to choose the message and whether to drop the
    /// backup.
    /// </summary>
    private int changedCellsCount = 0;
    /// <summary>
    /// Set when a precondition, the formula prompt or the PersistXmlRequirements check stops the
    /// run; processData then suppresses the "no cells processed" message.
    /// </summary>
    private bool isStartForbidden = false;
    /// <summary>
    /// Copied from radioDisplayedText by processData before the run starts; it switches reading to
    /// displayed text, disables the DateTime formatting in getText, and makes PutDataInRange set
    /// the text number format.
    /// </summary>
    private bool isHandleDisplayedText = false;
    /// <summary>
    /// The user's last case-sensitivity choice, kept while the check box is disabled and forced
    /// off, so it can be restored when a text-search position is chosen again.
    /// </summary>
    private bool oldCheckBoxCaseSensitiveChecked = false;
    /// <summary>
    /// True while LoadSettings assigns controls; their change events call SaveSettings, which
    /// returns early so a half-loaded state is not written back.
    /// </summary>
    private bool loadSettingsInProgress = false;

    internal override string HelpTopic
    {
      get { return Localization.strings.AddTextHelpTopic; }
    }

    internal override System.Drawing.Icon TabIcon
    {
      get { return new System.Drawing.Icon(AddinImages.add_text_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI)); }
    }

    /// <summary>
    /// Builds the pane, relocates its controls for DPI, then loads stored settings and subscribes
    /// to events. The case-sensitivity handler is attached only after LoadSettings, so the values
    /// assigned during loading are not recorded as the user's choice.
    /// </summary>
    public AddText(DataManagerControl template)
      : base(template, ProcessAction.AddText)
    {
      InitializeComponent();
      panelDisplayedText.Visible = true;
      checkBoxTextOnly.Visible = false;

      // The case-sensitivity box takes the backup box's designer position; the backup box moves 30
      // pixels down and the action button follows it onto the same row.
      checkBoxCaseSensitive.Top = checkBoxBackup.Top;
      checkBoxBackup.Top += 30;
      buttonAddText.Top = checkBoxBackup.Top;

      // Workbook auto-backup is offered only when the add-in and the auto-backup settings both
      // enable it.
      checkBoxBackup.EnableWorkbookAutoBackup = (AddinManager.IsAutoBackupEnabled && AutoBackup.Settings.Enabled);
      applyLanguage();
      DPIUtils.RelocateDPIManually(this, true);
      LoadSettings(owner.RegOptions);
      AutoBackup.OnAutoBackupSettingsChanged += new AutoBackupSettingsChanged(OnAutoBackupSettingsChanged);
      checkBoxCaseSensitive.CheckedChanged += new EventHandler(this.checkBoxCaseSensitive_CheckedChanged);
    }

    /// <summary>
    /// Keeps the backup check box in step when auto-backup settings change elsewhere, re-reading
    /// the stored backup action.
    /// </summary>
    private void OnAutoBackupSettingsChanged()
    {
      checkBoxBackup.EnableWorkbookAutoBackup = AutoBackup.Enabled;
      checkBoxBackup.Action = owner.RegOptions.AddTextBackupAction;
    }

    internal override System.Drawing.Size DpiDefaultSize
    {
      get { return new System.Drawing.Size(DPIUtils.GetDPISize(DPI, 338), DPIUtils.GetDPISize(DPI, 407)); }
    }

    /// <summary>
    /// Replaces the designer texts with localized strings. The after-character direction list is
    /// rebuilt from the two localized entries, and getOperation and SaveSettings compare against
    /// the first of them to tell the direction.
    /// </summary>
    private void applyLanguage()
    {
      checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
      buttonAddText.Text = Localization.ui.bAddText;
      lableText.Text = Localization.ui.lText;
      labelPosition.Text = Localization.ui.lPosition;
      radioBeginning.Text = Localization.ui.rBeginning;
      radioEnd.Text = Localization.ui.rEnd;
      radioBeforeText.Text = Localization.ui.rBefore;
      radioAfterText.Text = Localization.ui.rAfterText;
      radioAfterChar.Text = Localization.ui.rAfterChar;
      comboBoxAfterChar.Value = Localization.ui.cbAfterCharBeginning;
      comboBoxAfterChar.Items.Clear();
      comboBoxAfterChar.Items.AddRange(new object[] { Localization.ui.cbAfterCharBeginning, Localization.ui.cbAfterCharEnd });
      checkBoxTextOnly.Text = Localization.ui.cbTextCellsOnly;
      checkBoxSkipBlanks.Text = Localization.ui.cbSkipBlanks;
      tableColumnPreview.Caption = Localization.ui.panelPreviewCaption;
      radioCellValues.Text = Localization.ui.rCellValues;
      radioDisplayedText.Text = Localization.ui.rDisplayedText;
      radioTextCells.Text = Localization.ui.rTextCellsOnly;
      Utils.SetTooltip(infoTip, Localization.ui.infoProcessDisplayText);
    }

    /// <summary>
    /// Stacks the controls top to bottom from the localized label heights and stretches each combo
    /// box to the owner's content width. Layout is suspended for the whole pass and resumed in the
    /// finally block even if a step throws.
    /// </summary>
    internal override void ChangeSizes()
    {
      try
      {
        this.SuspendLayout();

        var rightIndent = DPIUtils.GetDefaultPanelRightIndent(DPI);
        var checkBoxToGabaritIndent = DPIUtils.GetDPISize(24, DPI);
        var textToBoxIndent = DPIUtils.GetDPISize(11, DPI);

        // Width is the owner's content width minus the box's left edge and the right indent, so
        // the box ends at the same right margin at any DPI.
        comboBoxText.Size = new System.Drawing.Size(owner.ContentWidth - comboBoxText.Location.X - rightIndent, comboBoxText.Height);
        comboBoxBeforeText.Size = new System.Drawing.Size(owner.ContentWidth - comboBoxBeforeText.Location.X - rightIndent, comboBoxBeforeText.Height);
        comboBoxAfterText.Size = new System.Drawing.Size(owner.ContentWidth - comboBoxAfterText.Location.X - rightIndent, comboBoxAfterText.Height);
        comboBoxAfterChar.Size = new System.Drawing.Size(owner.ContentWidth - comboBoxAfterChar.Location.X - rightIndent, comboBoxAfterChar.Height);

        comboBoxText.Location = new System.Drawing.Point(comboBoxText.Location.X, lableText.Bottom + DPIUtils.GetPanelTextToBoxIndent(DPI));

        labelPosition.Location = new System.Drawing.Point(labelPosition.Location.X, comboBoxText.Bottom + checkBoxToGabaritIndent);
        radioBeginning.Location = new System.Drawing.Point(radioBeginning.Location.X, labelPosition.Bottom + textToBoxIndent);
        radioEnd.Location = new System.Drawing.Point(radioEnd.Location.X, radioBeginning.Bottom + textToBoxIndent);
        radioBeforeText.Location = new System.Drawing.Point(radioBeforeText.Location.X, radioEnd.Bottom + textToBoxIndent);
        // Centers the combo box on its radio button. For a radio at top 169 with height 19 and a
        // combo 24 high: 169 + 9 - 12 = 166.
        comboBoxBeforeText.Location = new System.Drawing.Point(comboBoxBeforeText.Location.X, radioBeforeText.Top + Convert.ToInt32(radioBeforeText.Height / 2) - Convert.ToInt32(comboBoxBeforeText.Height / 2));

        radioAfterText.Location = new System.Drawing.Point(radioAfterText.Location.X, radioBeforeText.Bottom + textToBoxIndent);
        comboBoxAfterText.Location = new System.Drawing.Point(comboBoxAfterText.Location.X, radioAfterText.Top + Convert.ToInt32(radioAfterText.Height / 2) - Convert.ToInt32(comboBoxAfterText.Height / 2));
        radioAfterChar.Location = new System.Drawing.Point(radioAfterChar.Location.X, radioAfterText.Bottom + textToBoxIndent);
        spinnerAfterChar.Location = new System.Drawing.Point(spinnerAfterChar.Location.X, radioAfterChar.Top + Convert.ToInt32(radioAfterChar.Height / 2) - Convert.ToInt32(spinnerAfterChar.Height / 2));
        comboBoxAfterChar.Location = new System.Drawing.Point(comboBoxAfterChar.Location.X, spinnerAfterChar.Location.Y);

        checkBoxSkipBlanks.Location = new System.Drawing.Point(checkBoxSkipBlanks.Location.X, radioAfterChar.Bottom + checkBoxToGabaritIndent);

        // The panel spans the full pane width, and its height is set to end at the bottom of its
        // last radio button, which is measured in the panel's own coordinates.
        panelDisplayedText.Location = new System.Drawing.Point(0, checkBoxSkipBlanks.Bottom + checkBoxToGabaritIndent);
        panelDisplayedText.Height = radioDisplayedText.Bottom;
        panelDisplayedText.Width = this.Width;
        // The case-sensitivity box goes below the panel and the backup box below that. The action
        // button is not placed here.
        checkBoxCaseSensitive.Top = panelDisplayedText.Bottom + checkBoxToGabaritIndent;
        checkBoxBackup.Location = new System.Drawing.Point(checkBoxBackup.Location.X, checkBoxCaseSensitive.Bottom + textToBoxIndent);

        owner?.UpdateAutoScrollSize();
      }
      finally
      {
        this.ResumeLayout();
      }
    }

    /// <summary>
    /// Focuses the action button when a run is possible, otherwise the text box so the user can
    /// type the missing input.
    /// </summary>
    internal override void ShownFocus()
    {
      if (buttonAddText.Enabled)
        buttonAddText.Focus();
      else
        comboBoxText.Focus();
    }

    /// <summary>
    /// With no activated version and no trial days left the button is disabled outright; otherwise
    /// the usual input checks decide.
    /// </summary>
    internal override void ValidatePane(AdxThreadInfo thr)
    {
      if (!thr.ActivatedVersion
        && thr.TrialDays <= 0)
      {
        buttonAddText.Enabled = false;
      }
      else
      {
        UpdateControls(1);
      }
    }

    /// <summary>
    /// Enables each search input only with its own position radio and updates the case-sensitivity
    /// box. The button is enabled only when there is text to add and, for the before-text and
    /// after-text positions, a non-empty search text.
    /// </summary>
    internal override void UpdateControls(int value)
    {
      comboBoxBeforeText.Enabled = radioBeforeText.Checked;
      comboBoxAfterText.Enabled = radioAfterText.Checked;
      spinnerAfterChar.Enabled = radioAfterChar.Checked;
      comboBoxAfterChar.Enabled = radioAfterChar.Checked;
      SetCheckboxCaseSensitive();

      if (string.IsNullOrEmpty(comboBoxText.Text))
      {
        buttonAddText.Enabled = false;
        return;
      }
      if (radioBeforeText.Checked && string.IsNullOrEmpty(comboBoxBeforeText.Text))
      {
        buttonAddText.Enabled = false;
        return;
      }
      if (radioAfterText.Checked && string.IsNullOrEmpty(comboBoxAfterText.Text))
      {
        buttonAddText.Enabled = false;
        return;
      }
      buttonAddText.Enabled = true;
    }

    /// <summary>
    /// Records the user's choice only while the box is enabled, so the forced uncheck done by
    /// SetCheckboxCaseSensitive is not stored.
    /// </summary>
    private void checkBoxCaseSensitive_CheckedChanged(object sender, EventArgs e)
    {
      if (checkBoxCaseSensitive.Enabled == true)
      {
        oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
      }
    }

    /// <summary>
    /// Case sensitivity applies only to the before-text and after-text searches, so the box is
    /// enabled only for those two positions.
    /// </summary>
    private void SetCheckboxCaseSensitive()
    {
      if (!radioBeforeText.Checked && !radioAfterText.Checked)
      {
        // Enabled is cleared before Checked, so the CheckedChanged handler sees a disabled box and
        // keeps the stored choice.
        if (checkBoxCaseSensitive.Enabled == true)
        {
          checkBoxCaseSensitive.Enabled = false;
          checkBoxCaseSensitive.Checked = false;
        }
      }
      else
      {
        // Checked is restored while the box may still be disabled, so the handler does not record
        // it; enabling then makes it editable again.
        checkBoxCaseSensitive.Checked = this.oldCheckBoxCaseSensitiveChecked;
        checkBoxCaseSensitive.Enabled = true;
      }
    }

    /// <summary>
    /// Registers this pane's button and backup check box with the owner as the action row, after
    /// recomputing the layout.
    /// </summary>
    internal override void SetActionButton()
    {
      if (owner == null) { return; }
      on_SizeChanged(this, EventArgs.Empty);
      owner.ActionButton = buttonAddText;
      owner.ActionButtonParent = this;
      owner.ControlBeforeActionButtonOnLeft = true;
      owner.ControlBeforeActionButton = checkBoxBackup;
      buttonAddText.Focus();
    }

    /// <summary>
    /// Returns true when the run should stop. The question is asked only when the stored preference
    /// allows it; ticking "don't ask" clears that preference. Any result other than Ok cancels.
    /// </summary>
    private bool CheckRangeHasFormulaCells(SelectRangeControllerItem item, string messageTitle, System.Drawing.Icon messageIcon)
    {
      if (dataManager.dataRange != null && AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasAddText == true)
      {
        bool dontAsk = false;
        var res = LaunchConditions.Check(messageIcon, messageTitle, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.RangeOnlyContainFormulas }, dataManager.dataRange, LaunchConditions.MessageType.OkCancel, ref dontAsk);
        AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasAddText = !dontAsk;
        if (res != LaunchConditions.CheckResult.Ok)
          return true;
      }
      return false;
    }
    /// <summary>
    /// Runs one add-text operation from the button. The steps are guarded in order: a missing data
    /// manager, failed run conditions, a declined formula prompt and a failed backup each end the
    /// run. The range selector is disabled throughout, and the finally block releases the data
    /// manager and re-enables the selector on every exit path.
    /// </summary>
    private void processData()
    {
      if (dataManager == null)
      {
        Messages.ShowWarning(AddinImages.add_text_all_16_64, ObroVik.AddIns.Templates.Localization.messages.IsRunAutomation, TabName);
        return;
      }
      // Entered texts are added to each combo box's history before SaveSettings, so the stored
      // item lists include them.
      if (!string.IsNullOrEmpty(comboBoxText.Text))
        Common.AddValueToComboboxItems(comboBoxText, comboBoxText.Text);
      if (radioBeforeText.Checked && !string.IsNullOrEmpty(comboBoxBeforeText.Text))
        Common.AddValueToComboboxItems(comboBoxBeforeText, comboBoxBeforeText.Text);
      if (radioAfterText.Checked && !string.IsNullOrEmpty(comboBoxAfterText.Text))
        Common.AddValueToComboboxItems(comboBoxAfterText, comboBoxAfterText.Text);

      SaveSettings(owner.RegOptions);
      try
      {
        owner.selectRangeController.Enabled = false;
        if (!dataManager.CheckConditionBeforeRun(owner.selectRangeControllerItem, TabName, TabIcon, true, true, false, false))
        {
          isStartForbidden = true;
          return;
        }
        else
        {
          isStartForbidden = false;
        }

        // A declined formula prompt marks the start as forbidden, so no "no cells" message is
        // shown.
        if (CheckRangeHasFormulaCells(owner.selectRangeControllerItem, TabName, TabIcon))
        {
          isStartForbidden = true;
          return;
        }

        // Copied here, before the run, so every block of the run uses the same mode.
        isHandleDisplayedText = radioDisplayedText.Checked;
        // The current screen updating, events and calculation settings are saved so the finally
        // block can restore them even if the backup or the run throws.
        var screenUpdating = owner.ExcelApp.ScreenUpdating;
        var enableEvents = owner.ExcelApp.EnableEvents;
        var calculation = owner.ExcelApp.Calculation;
        try
        {
          // Screen updating, events and automatic calculation are switched off so writing many
          // cells does not redraw, fire events or recalculate after each block.
          owner.ExcelApp.ScreenUpdating = false;
          owner.ExcelApp.EnableEvents = false;
          owner.ExcelApp.Calculation = XlCalculation.xlCalculationManual;
          if (!owner.BackupWorksheetCall(ProcessAction.AddText, checkBoxBackup))
            return;

          CrashControl.MarkAddin(Tracker.Addin.FindAndReplace);
          // processDataThread runs under the progress dialog; changedCellsCount and
          // isStartForbidden are read only after this call returns.
          ProgressForm.DialogExecuteThread(processDataThread, dataManager.ProgressVisible(), null, TabName);
          CrashControl.ClearAddinMarker(Tracker.Addin.FindAndReplace);

          // A run that changed nothing has no need for the backup it just made.
          if (changedCellsCount == 0)
            dataManager.TryDeleteBackup();
          Tracker.Statistic.Increase(Tracker.Addin.FindAndReplace, Tracker.IncreaseType.Run);
        }
        finally
        {
          owner.ExcelApp.ScreenUpdating = screenUpdating;
          owner.ExcelApp.EnableEvents = enableEvents;
          owner.ExcelApp.Calculation = calculation;
        }

        // Any data-manager warning is appended after a blank line to whichever result message is
        // shown.
        string addWarning = "";
        if (dataManager.Warning != string.Empty)
          addWarning = "\n\n" + dataManager.Warning;

        if (changedCellsCount > 0)
        {
          // The singular or plural wording is chosen from the count; exactly 1 cell takes the
          // singular forms.
          Messages.ShowInformation(AddinImages.add_text_all_16_64, string.Format(Localization.messages.CellsWereProcessedFormat, changedCellsCount, (changedCellsCount == 1) ? "" : Localization.messages.ProcessS, (changedCellsCount == 1) ? Localization.messages.ProcessedHas : Localization.messages.ProcessedHave) + addWarning, TabName, "");
        }
        else
        {
          // When the run was stopped before processing, no result message is shown.
          if (!isStartForbidden)
            // n cell(s) have been processed
            Messages.ShowInformation(AddinImages.add_text_all_16_64, string.Format(Localization.messages.CellsWereProcessedFormat, "No", Localization.messages.ProcessS, Localization.messages.ProcessedHave) + addWarning, TabName, "");
        }
        new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(),
            AdxThreadInfoCheck.DialogueMode.EndOrError,
            DisplayModeParameters.Instance, true);
      }
      finally
      {
        // Runs on every exit path, including early returns, so the data manager is released and
        // the backup sheet name is cleared before the next run.
        dataManager.Release();
        dataManager.BackupSheetName = string.Empty;
        owner.selectRangeController.Enabled = true;
      }
    }

    /// <summary>
    /// Worker body of a run. It resolves the selection to its visible cells, then splits them into
    /// constant cells and, unless blanks are skipped, blank cells. Each set is handed area by area
    /// to fillRange, and the selection is reselected at the end. Exceptions are logged and end the
    /// run. Every COM range and area collection it obtained is released in the finally block.
    /// </summary>
    private void processDataThread(ProgressValueArgs e)
    {
      var debugTimer = System.Diagnostics.Stopwatch.StartNew();
      operation = getOperation();
      Range selectedRange = null;
      Range visibleRange = null;
      Range constantsRange = null;
      Range formulasRange = null;
      Range blanksRange = null;
      Range lastCellRange = null;
      Areas constAreas = null;
      Areas fAreas = null;
      // Reset before anything can fail, so an early return reports zero changed cells.
      changedCellsCount = 0;
      try
      {
        e.Text = Localization.messages.CellProcessing;
        selectedRange = owner.selectRangeControllerItem.GetRange();
        isStartForbidden = false;
        // Displayed-text mode is checked against PersistXmlRequirements; a refusal marks the start
        // as forbidden and nothing is changed.
        if (isHandleDisplayedText && PersistXmlRequirements.IsStartForbidden(selectedRange, TabName, TabIcon))
        {
          isStartForbidden = true;
          return;
        }
        // This step runs only when empty cells are to be filled; an empty last cell gets a value
        // that is cleared again at once.
        if (operation.SkipBlanks == false)
        {
          // check last cell
          adxRangeUtils.GetLastCell(selectedRange, new System.Action<Range>(cell =>
          {
            if (cell.Value == null)
            {
              // value - not empty
              cell.Value = " ";
              cell.Clear(); // blank and not formula
            }
          }));
        }

        if (selectedRange == null)
          return;
        // Computed on the full selection; when it is all empty, the whole visible range is treated
        // as blanks and the constant-cell pass is skipped.
        var isEmptyCellsRange = adxRangeUtils.IsEmptyValuesRange(selectedRange);
        adxUtils.WriteLine("!!! selectedRange=" + selectedRange.get_Address(), null);
        // SpecialCells on a single cell searches the whole used range in Excel, so a single cell
        // is handled directly: it counts as visible unless its row or column is hidden.
        if (adxRangeUtils.IsSingleCellRange(selectedRange))
        {
          bool columnHidden = false;
          // Hidden is read through a late-bound object, so it is cast only when it actually is a
          // bool; any other result counts as not hidden.
          if (selectedRange.EntireColumn.Hidden is bool)
          {
            columnHidden = (bool)selectedRange.EntireColumn.Hidden;
          }
          bool rowHidden = false;
          if (selectedRange.EntireRow.Hidden is bool)
          {
            rowHidden = (bool)selectedRange.EntireRow.Hidden;
          }
          if (columnHidden || rowHidden)
          {
            visibleRange = null;
          }
          else
          {
            visibleRange = adxUtils.NewComObjReference(selectedRange) as Range;
          }
        }
        else
          visibleRange = selectedRange.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible);
        // Nothing visible means nothing to change.
        if (visibleRange == null)
          return;
        adxUtils.WriteLine("!!! visibleRange=" + visibleRange.get_Address(), null);
        if (adxRangeUtils.IsSingleCellRange(visibleRange))
        {
          // A single visible cell is processed unless it holds a formula.
          formulasRange = !(visibleRange.HasFormula is bool && (bool)visibleRange.HasFormula) ? visibleRange.Cells : null;
          if (isEmptyCellsRange)
            blanksRange = adxUtils.NewComObjReference(visibleRange) as Range;
          else
            blanksRange = null;
        }
        else
        {
          // Constant cells holding text, logicals and errors are always included; numbers only
          // when not limited to text cells. Formula cells are never included, because the search
          // asks for constants only.
          var specValue = Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlTextValues | Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlLogical | Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlErrors;
          if (!operation.ProcessTextCellsOnly)
            specValue |= Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlNumbers;
          try
          {
            // SpecialCells throws a COM exception when no cell matches, so that case becomes null
            // instead of ending the run.
            formulasRange = visibleRange.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeConstants, specValue);
          }
          catch (Exception ex) // Microsoft.Office.Interop.Excel.COMExeption
          {
            formulasRange = null;
          }

          try
          {
            // Blanks are collected only when they will be filled, and the whole range stands in
            // when it is known to be empty.
            if (isEmptyCellsRange)
              blanksRange = adxUtils.NewComObjReference(visibleRange) as Range;
            else if (operation.SkipBlanks == false && !adxRangeUtils.IsSingleCellRange(visibleRange))
              blanksRange = visibleRange.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeBlanks);
          }
          catch (Exception ex) // Microsoft.Office.Interop.Excel.COMExeption
          {
            blanksRange = null;
          }

        }
        if (formulasRange == null)
          adxUtils.WriteLine("!!! constantsRange==null", null);
        else
          adxUtils.WriteLine("!!! constantsRange=" + formulasRange.get_Address(), null);
        if (blanksRange == null)
          adxUtils.WriteLine("!!! blanksRange==null", null);
        else
          adxUtils.WriteLine("!!! blanksRange=" + blanksRange.get_Address(), null);
        adxUtils.WriteLine("!!! adxRangeUtils.IsSingleCellRange(selectedRange)=" + adxRangeUtils.IsSingleCellRange(selectedRange).ToString(), null);
        adxUtils.WriteLine("!!! adxRangeUtils.IsSingleCellRange(visibleRange)=" + adxRangeUtils.IsSingleCellRange(visibleRange).ToString(), null);
        adxUtils.WriteLine("!!! isEmptyCellsRange=" + isEmptyCellsRange.ToString(), null);
        adxUtils.WriteLine("!!! Skip Empty Cells=" + operation.SkipBlanks.ToString(), null);

        // Nothing to add to and blanks skipped: the run ends with zero changes.
        if (formulasRange == null && blanksRange == null && operation.SkipBlanks)
          return;

        if (formulasRange != null)
          constAreas = formulasRange.Areas;

        if (operation.SkipBlanks == false && blanksRange != null)
          fAreas = blanksRange.Areas;

        // atleast selected range is changed
        e.Text = Localization.messages.CellProcessing;

        int areasCount = 0;
        // Constants are filled first, then blanks. For an all-empty range only the blank pass
        // runs, so the range is not processed twice.
        if (!isEmptyCellsRange && constAreas != null)
        {
          // constantsRange is null if there is no constant cells
          areasCount = constAreas.Count;
          fillRange(e, constAreas, areasCount);
        }
        if (operation.SkipBlanks == false && fAreas != null)
        {
          // Fill blanks only in replace mode
          areasCount = fAreas.Count;
          fillRange(e, fAreas, areasCount);
        }

        // Reselects the original selection after the areas have been written.
        adxRangeUtils.SelectRange(selectedRange);
      }
      catch (Exception ex)
      {
        // Any failure is logged and the run ends; changes made to earlier blocks stay in place.
        AddinManager.Logger.AddException("Add Text", ex);
        return;
      }
      finally
      {
        // Each COM reference taken here is released explicitly so Excel does not keep the ranges
        // alive after the run.
        if (selectedRange != null) Marshal.ReleaseComObject(selectedRange);
        selectedRange = null;
        if (visibleRange != null) Marshal.ReleaseComObject(visibleRange);
        visibleRange = null;
        if (formulasRange != null) Marshal.ReleaseComObject(formulasRange);
        formulasRange = null;
        if (constAreas != null) Marshal.ReleaseComObject(constAreas);
        visibleRange = null;
        if (blanksRange != null) Marshal.ReleaseComObject(blanksRange);
        blanksRange = null;
        if (fAreas != null) Marshal.ReleaseComObject(fAreas);
        fAreas = null;
        if (lastCellRange != null) Marshal.ReleaseComObject(lastCellRange);
        lastCellRange = null;
        debugTimer.Stop();
        AddinManager.Logger.AddMessage($"Elapsed={debugTimer.Elapsed.TotalSeconds} sec");
      }
    }

    /// <summary>
    /// Processes one block: reads its values, raw or as displayed text, changes them in memory and
    /// writes the block back in one call. The count of changed cells is added to the run total.
    /// </summary>
    private void fillAreaRange(ProgressValueArgs e, Range range)
    {
      adxUtils.WriteLine("!!! adxRangeUtils.fillAreaRange. isHandleDisplayedText=" + isHandleDisplayedText.ToString() + " range = " + range.get_Address(), null);
      object rangeValues = null;
      var timer = System.Diagnostics.Stopwatch.StartNew();
      if (!isHandleDisplayedText)
        rangeValues = CellValue.GetValue(range);
      else
        rangeValues = CellValue.GetDisplayedText(range, true);
      timer.Stop();
      adxUtils.WriteLine("!!! adxRangeUtils.fillAreaRange. getting values: " + timer.Elapsed.TotalSeconds.ToString(), null);
      // rangeValues is passed by ref because a single-cell block comes back as a new scalar, not
      // as an updated array.
      int blockChangedCount = ProcessData(e, range, ref rangeValues);
      // changedCellsCount is cumulative across every block and area of the run. A block is
      // written back only when something in it changed.
      if (blockChangedCount > 0)
        PutDataInRange(range, rangeValues, adxRangeUtils.HasTableStyle(range));
      changedCellsCount += blockChangedCount;
      adxUtils.WriteLine("!!! adxRangeUtils.fillAreaRange. Done", null);
    }

    /// <summary>
    /// Applies processValue to a block's values and returns how many cells changed. The values come
    /// in one of three shapes: null for an empty single cell, a 1-based two-dimensional array for a
    /// multi-cell block, or a scalar for one filled cell. Note that the local changedCellsCount
    /// hides the field of the same name.
    /// </summary>
    private int ProcessData(ProgressValueArgs e, Range range, ref object rangeValues)
    {
      int changedCellsCount = 0;
      // For an empty single cell in beginning or end mode, adding "X" turns null into "X": the new
      // value differs from null, so it counts as one change.
      if (rangeValues == null)
      {
        // Single cell value only
        string oldValueStr = null;
        object newValueStr = processValue(rangeValues, ref oldValueStr);
        if (!object.Equals(newValueStr, rangeValues))
        {
          // Replaced - increase cells count in range and set new value for current cell in range
          changedCellsCount++;
          rangeValues = newValueStr;
        }
      }
      else if (rangeValues is object[,])
      {
        // Range values array
        object[,] cellValues = (object[,])rangeValues;
        // Arrays returned by Excel are 1-based, so both loops run from 1 to the length inclusive.
        int rowsCount = cellValues.GetLength(0);
        int columnsCount = cellValues.GetLength(1);
        for (int rIndex = 1; rIndex <= rowsCount; rIndex++)
        {
          // Cancel is checked once per row; changes made so far stay in the array and are still
          // written back by the caller.
          if (e.Cancel)
            break;
          for (int cIndex = 1; cIndex <= columnsCount; cIndex++)
          {
            object value = cellValues[rIndex, cIndex];
            string oldValueStr = value != null ? value.ToString() : null;
            object newValueStr = processValue(value, ref oldValueStr);
            // The comparison uses oldValueStr, which getText may have reset to the cell's date
            // text, so the result is compared against the same text form the insertion started
            // from.
            if (!object.Equals(newValueStr, oldValueStr))
            {
              // Replaced - increase cells count in range and set new value for current cell in range
              changedCellsCount++;
              // Writing a string that starts with "=" would make Excel store a formula, so a
              // leading apostrophe keeps it as text. For example, "X" added before "=A1" stays the
              // text "=A1" preceded by "X", but adding "=" at the start of "A1" gives "'=A1".
              if (newValueStr.ToString().StartsWith("="))
                newValueStr = "'" + (newValueStr != null ? newValueStr.ToString() : null);
              cellValues[rIndex, cIndex] = newValueStr;
            }
            else if (oldValueStr != null && oldValueStr.StartsWith("="))
            {
              // The whole block is written back when any cell in it changed, so unchanged text
              // starting with "=" also needs the apostrophe to stay text.
              cellValues[rIndex, cIndex] = "'" + (value != null ? value.ToString() : null);
            }
          }
        }
      }
      else
      {
        try
        {
          // A single filled cell holding a formula is left alone and reports no change; failures
          // reading Formula are ignored and processing continues.
          object rFormula = range.Formula;
          if (rFormula != null && rFormula.ToString().StartsWith("="))
            return 0;
        }
        catch (Exception exp)
        {
        }
        string oldValueStr = rangeValues != null ? rangeValues.ToString() : null;
        object newValueStr = processValue(rangeValues, ref oldValueStr);
        if (!object.Equals(newValueStr, oldValueStr))
        {
          changedCellsCount++;
          rangeValues = newValueStr;
        }
      }
      return changedCellsCount;
    }

    /// <summary>
    /// Writes a changed block back. When the block has a table style, its formats are copied first
    /// and pasted back after the values are written, and copy mode is cleared afterwards. In
    /// displayed-text mode the cells get the text number format "@" so the written strings are kept
    /// as text instead of being parsed again as numbers or dates.
    /// </summary>
    private void PutDataInRange(Range range, object rangeValues, bool hasTableStyle)
    {
      if (hasTableStyle)
      {
        range.Copy(Type.Missing);
        if (isHandleDisplayedText)
          range.NumberFormat = "@";
        range.set_Value(Type.Missing, rangeValues);
        range.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
        adxExcelUtils.Application.CutCopyMode = false;
      }
      else
      {
        if (isHandleDisplayedText)
          range.NumberFormat = "@";
        range.set_Value(Type.Missing, rangeValues);
      }
    }

    /// <summary>
    /// Walks each area; areas taller than maxProcessingRowsCount are split into row blocks at the
    /// same columns. COM ranges are released per block and per area, and cancelling stops after the
    /// current block.
    /// </summary>
    private void fillRange(ProgressValueArgs e, Areas rangeAreas, int areasCount)
    {
      for (int areaIndex = 1; areaIndex <= areasCount; areaIndex++)
      {
        Range areaRange = null;
        try
        {
          areaRange = rangeAreas[areaIndex];
          int rowsCount = adxRangeUtils.RowsCount(areaRange);
          int columnsCount = adxRangeUtils.ColumnsCount(areaRange);
          // For 25000 rows: 2 full blocks, remainder 5000, so 3 blocks of 10000, 10000 and 5000
          // rows. For exactly 20000 rows the remainder is 0, so there are 2 blocks and the last
          // one is a full 10000 rows.
          int tmpAreasCount = rowsCount / maxProcessingRowsCount;
          int remainingRowsCount = rowsCount % maxProcessingRowsCount;
          if (remainingRowsCount == 0)
            remainingRowsCount = maxProcessingRowsCount;
          else
            tmpAreasCount++;
          // An area of at most one block is processed directly without resizing.
          if (tmpAreasCount == 1)
          {
            fillAreaRange(e, areaRange);
            continue;
          }

          for (int rowIndex = 0; rowIndex < tmpAreasCount; rowIndex++)
          {
            Range rowsBlockRange = null;
            Range tmpBlockRange = null;
            try
            {
              int tmpRowsCount = maxProcessingRowsCount;
              if (rowIndex == (tmpAreasCount - 1))
                tmpRowsCount = remainingRowsCount;
              // Each block is sized from the area's top-left cell, then shifted down by rowIndex *
              // 10000 rows, so the blocks tile the area exactly.
              rowsBlockRange = areaRange.Resize[tmpRowsCount, columnsCount];
              int tmpRowsOffset = rowIndex * maxProcessingRowsCount;
              tmpBlockRange = rowsBlockRange.get_Offset(tmpRowsOffset, Type.Missing);
              fillAreaRange(e, tmpBlockRange);
            }
            finally
            {
              if (tmpBlockRange != null) Marshal.ReleaseComObject(tmpBlockRange);
              tmpBlockRange = null;
              if (rowsBlockRange != null) Marshal.ReleaseComObject(rowsBlockRange);
              rowsBlockRange = null;
            }
            if (e.Cancel)
              break;
          }
        }
        finally
        {
          if (areaRange != null) Marshal.ReleaseComObject(areaRange);
          areaRange = null;
        }
        if (e.Cancel)
          break;
      }
    }

    /// <summary>
    /// Returns the new value for one cell, or the value unchanged when the cell is not to be
    /// touched. It may set oldValueStr through getText. Nothing is added when the text is empty,
    /// when a blank cell is to be skipped, or when a number appears in text-only mode.
    /// </summary>
    private object processValue(object value, ref string oldValueStr)
    {
      if (string.IsNullOrEmpty(this.operation.Text))
        return value;

      if (this.operation.SkipBlanks && (value == null || string.IsNullOrEmpty(value.ToString())))
      {
        return value;
      }
      if (operation.ProcessTextCellsOnly && isNumber(value))
        return value;

      // The initial value is always replaced: the culture-aware comparison either respects case or
      // ignores it, depending on the check box.
      var comp = StringComparison.InvariantCulture;
      if (operation.CaseSensitive)
        comp = StringComparison.CurrentCulture;
      else
        comp = StringComparison.CurrentCultureIgnoreCase;

      switch (this.operation.Position)
      {
        // At the beginning and at the end, an empty cell becomes the added text alone.
        case AddTextOperation.AddPosition.AtTheBeggining:
          {
            if (value == null)
              value = string.Empty;
            value = this.operation.Text + getText(value, ref oldValueStr);
            break;
          }
        case AddTextOperation.AddPosition.AtTheEnd:
          {
            if (value == null)
              value = string.Empty;
            value = getText(value, ref oldValueStr) + this.operation.Text;
            break;
          }
        // Each match of the search text, compared with comp, is replaced by the added text
        // followed by StrUtils.IxnenexReplaceOperationValueFoundMacro. Empty cells and an empty
        // search text leave the value unchanged.
        case AddTextOperation.AddPosition.BeforeText:
          {
            if (value != null && !string.IsNullOrEmpty(this.operation.BeforeText))
              value = StrUtils.Replace(getText(value, ref oldValueStr), this.operation.BeforeText, this.operation.Text + StrUtils.IxnenexReplaceOperationValueFoundMacro, comp);
            break;
          }
        // The same as before-text, but the macro comes first and the added text follows it.
        case AddTextOperation.AddPosition.AfterText:
          {
            if (value != null && !string.IsNullOrEmpty(this.operation.AfterText))
              value = StrUtils.Replace(getText(value, ref oldValueStr), this.operation.AfterText, StrUtils.IxnenexReplaceOperationValueFoundMacro + this.operation.Text, comp);
            break;
          }
        case AddTextOperation.AddPosition.AfterChar:
          {
            if (value != null)
            {
              var text = this.getText(value, ref oldValueStr);
              // A position past the end of the text leaves the cell unchanged; for "abc" and
              // position 4 nothing is added.
              if (this.operation.AfterCharNumber <= text.Length)
              {
                switch (operation.AfterCharDirection)
                {
                  case AddTextOperation.AddCharDirection.FromTheBeginning:
                    {
                      // Counting from the start: "abcdef", position 2, text "X" gives "abXcdef".
                      value = text.Insert(this.operation.AfterCharNumber, this.operation.Text);
                      break;
                    }

                  case AddTextOperation.AddCharDirection.FromTheEnd:
                    {
                      // Counting from the end: "abcdef", position 2 gives an index of 6 - 2 = 4,
                      // so the result is "abcdXef".
                      value = text.Insert(text.Length - this.operation.AfterCharNumber, this.operation.Text);
                      break;
                    }
                }
              }
            }
            break;
          }
      }
      return value;
    }


    /// <summary>
    /// Converts a cell value to the text that gets edited. Raw DateTime values are formatted here:
    /// a whole-day date becomes its short date string, and oldValueStr is replaced with it so that
    /// the change check in ProcessData compares like with like. Other values use ToString, and null
    /// stays null.
    /// </summary>
    private string getText(object value, ref string oldValueStr)
    {
      if (isHandleDisplayedText == false && oldValueStr != null && value is DateTime)
      {
        DateTime dValue = (DateTime)value;
        if (dValue.TimeOfDay.Ticks == 0)
        {
          var res = dValue.ToShortDateString();
          oldValueStr = res;
          return res;
        }
        return dValue.ToString();
      }
      else
      {
        if (null == value)
          return null;
        else
          return value.ToString();
      }
    }

    /// <summary>
    /// A value counts as a number only if it is not a string and its text parses as a double under
    /// the invariant culture. A double 3.5 counts as a number, while the string "3.5" never does.
    /// </summary>
    private bool isNumber(object value)
    {
      if (value == null)
        return false;
      if (typeof(string) == value.GetType())
        return false;
      double resD;
      return Double.TryParse(Convert.ToString(value), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out resD);
    }

    /// <summary>
    /// Builds the per-run snapshot from the controls. Only the inputs that belong to the chosen
    /// position are copied. The after-character direction is taken from the first localized list
    /// entry, and any other text means counting from the end.
    /// </summary>
    private AddTextOperation getOperation()
    {
      var operation = new AddTextOperation();
      operation.Text = comboBoxText.Text;
      if (radioBeginning.Checked)
        operation.Position = AddTextOperation.AddPosition.AtTheBeggining;
      if (radioEnd.Checked)
        operation.Position = AddTextOperation.AddPosition.AtTheEnd;
      if (radioBeforeText.Checked)
      {
        operation.Position = AddTextOperation.AddPosition.BeforeText;
        operation.BeforeText = comboBoxBeforeText.Text;
      }
      if (radioAfterText.Checked)
      {
        operation.Position = AddTextOperation.AddPosition.AfterText;
        operation.AfterText = comboBoxAfterText.Text;
      }
      if (radioAfterChar.Checked)
      {
        operation.Position = AddTextOperation.AddPosition.AfterChar;
        operation.AfterCharNumber = (int)spinnerAfterChar.Value;
        operation.AfterCharDirection = comboBoxAfterChar.Text == Localization.ui.cbAfterCharBeginning ?
          AddTextOperation.AddCharDirection.FromTheBeginning : AddTextOperation.AddCharDirection.FromTheEnd;
      }
      operation.ProcessTextCellsOnly = radioTextCells.Checked;
      operation.SkipBlanks = checkBoxSkipBlanks.Checked;
      operation.CaseSensitive = checkBoxCaseSensitive.Checked;
      return operation;
    }

    /// <summary>
    /// Stores every control's state in adxRegistry. It is skipped while LoadSettings runs.
    /// </summary>
    internal override void SaveSettings(adxRegistry regOptions)
    {
      if (loadSettingsInProgress == true)
        return;
      regOptions.cbAddText = this.comboBoxText.Text;
      regOptions.cbAddTextItems = Common.ComboboxItemsToArray(this.comboBoxText);
      // The position radios map to 0 through 4 in the order beginning, end, before text, after
      // text, after character; LoadSettings reads the same codes.
      int rPosition = 0;
      if (radioBeginning.Checked)
        rPosition = 0;
      else if (radioEnd.Checked)
        rPosition = 1;
      else if (radioBeforeText.Checked)
        rPosition = 2;
      else if (radioAfterText.Checked)
        rPosition = 3;
      else if (radioAfterChar.Checked)
        rPosition = 4;
      regOptions.addTextPosition = rPosition;
      regOptions.cbBeforeText = comboBoxBeforeText.Text;
      regOptions.cbBeforeTextItems = Common.ComboboxItemsToArray(this.comboBoxBeforeText);
      regOptions.cbAfterText = comboBoxAfterText.Text;
      regOptions.cbAfterTextItems = Common.ComboboxItemsToArray(this.comboBoxAfterText);
      regOptions.edAfterChar = (int)spinnerAfterChar.Value;
      // The direction is stored as 0 for the first localized entry and 1 otherwise.
      regOptions.cbAfterChar = comboBoxAfterChar.Text == Localization.ui.cbAfterCharBeginning ? 0 : 1;
      regOptions.cbTextCellsOnly = checkBoxTextOnly.Checked;
      int addTextProcess = 0;
      if (radioCellValues.Checked)
        addTextProcess = 0;
      else if (radioTextCells.Checked)
        addTextProcess = 1;
      else if (radioDisplayedText.Checked)
        addTextProcess = 2;
      else
        addTextProcess = 0;
      regOptions.addTextProcess = addTextProcess;
      regOptions.cbSkipBlanks = checkBoxSkipBlanks.Checked;
      regOptions.AddTextBackupChecked = checkBoxBackup.Checked;
      regOptions.AddTextBackupAction = checkBoxBackup.Action;

      // While the box is disabled it shows a forced uncheck, so the remembered choice is stored
      // instead.
      if (checkBoxCaseSensitive.Enabled == true)
        regOptions.AddTextCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
      else
        regOptions.AddTextCaseSensitiveChecked = this.oldCheckBoxCaseSensitiveChecked;
    }

    /// <summary>
    /// Restores the controls from adxRegistry using the codes written by SaveSettings, then
    /// refreshes the enabled states. The guard flag stays set until the end so the change events
    /// raised here do not save.
    /// </summary>
    internal override void LoadSettings(adxRegistry regOptions)
    {
      loadSettingsInProgress = true;
      this.comboBoxText.Text = regOptions.cbAddText;
      if (regOptions.cbAddTextItems != null)
      {
        this.comboBoxText.Items.Clear();
        this.comboBoxText.Items.AddRange(regOptions.cbAddTextItems);
      }

      int rPosition = regOptions.addTextPosition;

      // Each radio is set from an equality test, so a stored code outside 0 to 4 leaves none of
      // them checked.
      radioBeginning.Checked = (rPosition == 0);
      radioEnd.Checked = (rPosition == 1);
      radioBeforeText.Checked = (rPosition == 2);
      radioAfterText.Checked = (rPosition == 3);
      radioAfterChar.Checked = (rPosition == 4);

      comboBoxBeforeText.Text = regOptions.cbBeforeText;
      if (regOptions.cbBeforeTextItems != null)
      {
        this.comboBoxBeforeText.Items.Clear();
        this.comboBoxBeforeText.Items.AddRange(regOptions.cbBeforeTextItems);
      }
      comboBoxAfterText.Text = regOptions.cbAfterText;
      if (regOptions.cbAfterTextItems != null)
      {
        this.comboBoxAfterText.Items.Clear();
        this.comboBoxAfterText.Items.AddRange(regOptions.cbAfterTextItems);
      }
      spinnerAfterChar.Value = regOptions.edAfterChar;
      comboBoxAfterChar.Value = regOptions.cbAfterChar == 0 ? Localization.ui.cbAfterCharBeginning : Localization.ui.cbAfterCharEnd;
      checkBoxTextOnly.Checked = regOptions.cbTextCellsOnly;
      int addTextProcess = regOptions.addTextProcess;
      radioCellValues.Checked = (addTextProcess == 0);
      radioTextCells.Checked = (addTextProcess == 1);
      radioDisplayedText.Checked = (addTextProcess == 2);
      checkBoxSkipBlanks.Checked = regOptions.cbSkipBlanks;
      checkBoxBackup.Checked = regOptions.AddTextBackupChecked;
      checkBoxBackup.Action = regOptions.AddTextBackupAction;
      // The choice goes into the remembered field, not the box; UpdateControls then applies it
      // through SetCheckboxCaseSensitive only when a text-search position is selected.
      oldCheckBoxCaseSensitiveChecked = regOptions.AddTextCaseSensitiveChecked;
      UpdateControls(0);
      loadSettingsInProgress = false;
    }

    private void onComboBox_TextChanged(object sender, EventArgs e)
    {
      UpdateControls(1);
    }

    /// <summary>
    /// Fires on every edit of the main text box, so the action button's state follows the typing.
    /// </summary>
    private void comboBoxText_TextChanging(object sender, TextChangingEventArgs e)
    {
      UpdateControls(e.NewText.Length);
    }

    private void on_SizeChanged(object sender, EventArgs e)
    {
      ChangeSizes();
    }

    // SaveSettings && UpdateControls
    private void onCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Shared handler for the option controls: it stores the new state first, then refreshes the
      // enabled states.
      SaveSettings(owner.RegOptions);
      UpdateControls(0);
    }


    /// <summary>
    /// The run itself happens in processData; this click handler only starts it.
    /// </summary>
    private void onButtonAddText_Click(object sender, EventArgs e)
    {
      processData();
    }
  }
}
