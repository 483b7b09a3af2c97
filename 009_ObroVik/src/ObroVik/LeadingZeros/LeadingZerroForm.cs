/*
 * Dialog for choosing an Excel range and a digit count for leading zeros. Both values go into the
 * shared FormatRunningParams object passed to the constructor. When the range controller reports a
 * new address, the params are re-initialised from that range and their FormatLength is copied into
 * the spinner. Spinner changes write back into FormatLength, so the two stay in step. OK runs
 * CheckToContinue, which keeps the dialog open when no range is selected or the range's format is
 * unsupported. The backup checkbox is loaded from add-in settings at construction and saved when
 * it changes and on closing.
 */
using System;
using System.Windows.Forms;
using excel = Microsoft.Office.Interop.Excel;
using Common = ObroVik.AddIns.Common;
using AdxControls = ObroVik.AddIns.AdxControls;


using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;

using AdxHelper;

namespace ObroVik.LeadingZeros {
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class LeadingZerroForm : FloatingForm {
    /// <summary>
    /// While true, on_FormClosing cancels any close whose reason is not a user close. The cancel
    /// button resets it to false before calling Close.
    /// </summary>
    bool processing = false;
    internal excel._Application ExcelApp { get { return AddinManager.Getinstance().Module.HostApplication as excel._Application; } }

    private object _destCell;
    private object destinationCell {
      get { return _destCell; }
      // Replacing the value first releases the previously held COM object, so the form keeps at
      // most one reference at a time.
      set {
        if(_destCell != null) {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(_destCell);
        }
        _destCell = value;        
      }
    }

    FormatRunningParams prms;
    /// <summary>
    /// prms is stored as given, so FormatLength changes made through the dialog are visible to
    /// whoever passed it in.
    /// </summary>
    internal LeadingZerroForm(FormatRunningParams prms ) { 
      this.prms = prms;
      InitializeComponent();

      // Workbook auto-backup is offered only when both the add-in and the shared auto-backup
      // settings enable it.
      checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && Common.AutoBackup.Settings.Enabled;

      SelectionManager.Enabled = true;
      EnableDock = false;
      Flat = false;
      ShowInTaskbar = true;

      mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

      applyLanguage();
      // This must run after InitializeComponent, because it writes into checkBoxBackup, which
      // exists only from then on.
      registryLoad();

      // Enter and Esc are mapped to the template's OK and Cancel buttons.
      CancelButton = mainTemplate.ButtonCancel;
      AcceptButton = mainTemplate.ButtonOK;

      mainTemplate.BottomPanel.AdxHelpClick += new ObroVik.AddIns.AdxControls.BottomPanel.ClickEventHandler(on_MainTemplate_AdxHelpClick);
      Common.DPIUtils.DecreaseFontSize4XP(this);
    }

    private void applyLanguage() {
      Text = Localization.strings.ProductNameShort;
      labelSelectRange.Text = Localization.ui.labelSelectRange;

      mainTemplate.TextOkButton = Localization.ui.buttonOK;

      checkBoxBackup.Text = ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup;
      buttonGetMaxLength.Text = Localization.ui.buttonGetMaxLength;

      labelPleaseNote.Text = Localization.ui.labelPleaseNote;
      labelPleaseNoteText.Text= Localization.ui.labelPleaseNoteText;
      labelNumberOfDigits.Text= Localization.ui.labelNumberOfDigits;
    }

    private void registrySave() {
      AddinManager.Getinstance().addinSettings.chBackup = checkBoxBackup.Checked;
    }

    private void registryLoad() {
      checkBoxBackup.Checked = AddinManager.Getinstance().addinSettings.chBackup;
    }

    /// <summary>
    /// After each warning, DialogResult is reset to None so the OK click does not close the dialog
    /// and the user can correct the input.
    /// </summary>
    private void CheckToContinue() {

      excel.Range sourceRange = selectRangeControllerItem.SelectedRange?.GetRange();
      if (sourceRange == null) {
        Common.Messages.ShowWarning(AddinImages.leading_zeroes_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShort);
        DialogResult = DialogResult.None;
        return;
      }
      // The range is fetched only to prove one is selected, so its COM reference is released at
      // once.
      System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceRange);
      if (!prms.IsSupportedFormat()) {
        Common.Messages.ShowWarning(AddinImages.leading_zeroes_all_16_64, string.Format(Localization.messages.msgThisFormatCannotBeChangedUseNumberOrText, prms.OriginalRangeNumberFormat), Localization.strings.ProductNameShort);
        DialogResult = DialogResult.None;
        return;
      }

    }

    void execute() {
      using(var info = new Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
        if(!info.ActivatedVersion && info.TrialDays <= 0) {
          Common.Messages.ShowWarning(AddinImages.leading_zeroes_all_16_64, ObroVik.AddIns.Templates.Localization.messages.TrialExpired, Localization.strings.ProductNameShort);
          return;
        }
    }

    /// <summary>
    /// Returns true when the checkbox is off, when the range's sheet is not a Worksheet, or when
    /// the backup succeeds. Returns false only when a backup helper reports failure. With
    /// AlwaysBackupSheet the shared auto-backup routine is used; otherwise the worksheet is copied
    /// and backupSheetName receives the copy's name. The finally block restores screen updating and
    /// releases the sheet, even on the false paths.
    /// </summary>
    private bool createBackup(excel.Range range, ref string backupSheetName, string operation) {
      if(checkBoxBackup.Checked) {
        bool screenUpdating = ExcelApp.ScreenUpdating;
        ExcelApp.ScreenUpdating = false;
        excel.Worksheet backupSheet = null;
        try {
          // create backup
          backupSheet = range.Worksheet as excel.Worksheet;
          if (backupSheet != null) {
            if (checkBoxBackup.Action == AdxControls.AutoBackupActions.AlwaysBackupSheet) {
              if (!Common.AutoBackup.CreateBackup(null, operation, backupSheet, AddinImages.leading_zeroes_all_16_64, Localization.strings.ProductNameShort)) {
                return false;
              }
            }
            else {
              if (!ObroVik.AddIns.XL.adxExcelUtils.BackupWorksheet(backupSheet, Localization.strings.ProductNameShort, AddinImages.leading_zeroes_all_16_64, out backupSheetName)) {
                return false;
              }
            }
          }
        }
        finally {
          ExcelApp.ScreenUpdating = screenUpdating;
          if(backupSheet != null)
            System.Runtime.InteropServices.Marshal.ReleaseComObject(backupSheet);
          backupSheet = null;

        }
      }
      return true;
    }

    #region Form event handlers
    private void on_FormLoad(object sender, EventArgs e) {
      using(var info = new Common.AdxThreadInfo(Consts.GetThreadInfoProperties())) {
        // OK is enabled for an activated copy or while trial days remain, e.g. an unactivated copy
        // with 0 days left gets a disabled OK.
        mainTemplate.EnableOkButton = info.ActivatedVersion | info.TrialDays > 0;
      }
    }

    private void on_FormShown(object sender, EventArgs e) {
      mainTemplate.ButtonOK.Focus();
      new Common.AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), Common.AdxThreadInfoCheck.DialogueMode.AskQuestion, Common.DisplayModeParameters.Instance, true);
    }

    private void on_FormClosed(object sender, FormClosedEventArgs e) {
      if(DialogResult == DialogResult.Cancel) {
        // Only a cancelled dialog asks the range controller to restore its start range.
        selectRangeController.RestoreStartRange();
      }
    }

    protected override void OnDPIChanged(int dpi, float dpiFactor) {
      base.OnDPIChanged(dpi, dpiFactor);
      // Layout stays suspended while every control is rescaled, and finally resumes it even if
      // rescaling throws.
      try {
        SuspendLayout();
        AdxControls.ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);
      }
      finally {
        ResumeLayout();
      }
    }

    private void on_ButtonOK_Click(object sender, EventArgs e) {
      CheckToContinue();
    }
    private void on_ButtonCancel_Click(object sender, EventArgs e) {
      processing = false;
      Close();
    }

    private void on_FormClosing(object sender, FormClosingEventArgs e) {
      if(e.CloseReason != CloseReason.UserClosing || e.CloseReason == CloseReason.None) {
        e.Cancel = processing;
      }
      // Settings are saved on every close attempt, including ones cancelled just above.
      registrySave();
    }

    private void on_MainTemplate_AdxHelpClick(object sender, EventArgs e) {
      Common.adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, string.Empty);
    }

    #endregion Form event handlers


    bool onLoad = true;       
    private void on_SelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e) {

      // The first address change only shows the digits already held in prms, e.g. 5 if
      // prms.FormatLength is 5, without re-reading the range. Later changes re-initialise prms
      // from the newly chosen range.
      if(onLoad) {
        edNumberOfDigits.Text = prms.FormatLength.ToString();
        onLoad = false;
        return;
      }
      excel.Range sourceRange = e.Item.SelectedRange.GetRange();
      // An emptied range box keeps the digits; OK then asks for a range.
      if(sourceRange == null) return;
      prms.Init(sourceRange);
      edNumberOfDigits.Text = prms.FormatLength.ToString();
      // The range was needed only for prms.Init, so its COM reference is released right after.
      System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceRange);
    }

    private void checkBoxBackup_SettingsChanged(object sender, EventArgs e) {
      Common.adxUtils.WriteLine("@@@checkBoxBackup_SettingsChanged", null);
      AddinManager.Getinstance().addinSettings.chBackup = checkBoxBackup.Checked;
    }

    private void edNumberOfDigits_ValueChanged(object sender, EventArgs e) {
      // Keeps prms.FormatLength equal to the spinner, e.g. choosing 6 sets FormatLength to 6.
      prms.FormatLength = Convert.ToInt32(edNumberOfDigits.Text);
    }

    private void buttonGetMaxLength_Click(object sender, EventArgs e) {
      // Copies the length prms computed for the current range into the spinner.
      edNumberOfDigits.Text = Convert.ToString(prms.RangeMaxLength);
    }

    /// <summary>
    /// Gives 0 instead of throwing when the spinner text is not an integer, e.g. an empty text
    /// yields 0.
    /// </summary>
    public int MaxLength {
      get {
        try {
          return Convert.ToInt32(edNumberOfDigits.Text);
        }
        catch {
          return 0;
        }
      }
    }
  }
}
