/*
 * Builds and drives the first step of a duplicate-search wizard, where the user picks the source
 * range (or the first of two ranges to compare) and sets the backup option. The constructor sets
 * up the controls and picks captions by `owner.Options.SearchSingleRange`. `Initialize` hooks
 * `ParentChanged` and also calls the handler at once. The handler posts a callback through the
 * owner's `AsyncDispatcher`: the first run performs auto-selection through `OnSelectedChange`, and
 * every run afterwards only refreshes the label. `Validate` writes the checkbox state back to the
 * options, checks the chosen range, and releases every COM range it fetched before deferring to
 * `base.Validate`.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

using ObroVik.AddIns.XL;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XLDupRemover.Classes;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.XLDupRemover.Localization;
using ObroVik.AddIns.Controllers;
using AdxHelper = Ixnenex.Helper.ObroVik;
using Common = ObroVik.AddIns.Common;


namespace ObroVik.AddIns.XLDupRemover {
  [System.Runtime.InteropServices.ComVisible(false)]
  public class SearchModeTab : CustomTab {
    #region variables

    // determines whether the tab has already been initialized after the wizard was opened
    private bool initialized = false;

    public RangeWrapper rangeWrapper;

    #endregion

    #region constructors and destructors

    /// <summary>
    /// `owner` must be assigned before `applyLanguage` runs, because that method reads
    /// `owner.Options`.
    /// </summary>
    public SearchModeTab(DrwWizard wizard, int steps) : base(true, 1, steps) {
      this.owner = wizard;
      TabKindID = TabKind.SearchModeTab;

      InitializeComponent();

      // Overrides the designer's `true`; workbook auto-backup is offered only when both the
      // add-in-level flag and the `AutoBackup` settings allow it.
      checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled &&
                                                 ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
      wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Duplicate_remover_step_1;
      pictureTip.ImageSprite = Common.DPISprites.TipSmallBlue;
      // Keeps the first `on_ParentChanged` callback on the auto-selection path.
      initialized = false;

      applyLanguage(steps);
    }

    #endregion

    #region declarations

    /// <summary>
    /// Replaces the designer's placeholder texts with localized strings, choosing the caption,
    /// tooltip image and tip text by single-range versus two-range mode.
    /// </summary>
    private void applyLanguage(int steps) {
      this.checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
      this.labelSelectDataRange.Text = ui.lblSelectDataRange;

      if (owner.Options.SearchSingleRange) {
        this.wizardStepControl.CaptionText = ui.txtSearchMode;
        this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Duplicate_remover_step_1;
        this.labelAutoSelectTable.Text = ui.AutoSelectTableTipLabel;
      } else {
        this.wizardStepControl.CaptionText = ui.txtSelectRanges1CTT;
        this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Compare_two_tables_step_1;
        this.labelAutoSelectTable.Text = ui.AutoSelectTableTipLabelCTT;
      }
    }

    /// <summary>
    /// Called both from `Validate` and on `SettingsChanged`, so the options match the checkbox even
    /// if the change event never fired.
    /// </summary>
    private void setBackupSettings() {
      owner.Options.BackupChecked = checkBoxBackup.Checked;
      owner.Options.BackupAction = checkBoxBackup.Action;
    }

    #endregion

    #region events

    internal override void Initialize() {
      this.ParentChanged += new EventHandler(on_ParentChanged);

      // call OnParentChanged immediately -- this.ParentChanged event is sometimes not raised
      on_ParentChanged(null, null);
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
    }

    /// <summary>
    /// Returns false silently when no source item is assigned yet, and throws
    /// `EAdxExcelAddinWarning` for an unusable selection. Only a range that passes every check
    /// reaches `base.Validate()`. Both branches run the same order of steps: get the range, check
    /// the controller, activate the sheet, call `ValidateSourceRange`, then run the query-table
    /// check.
    /// </summary>
    internal override bool Validate() {
      setBackupSettings();

      Microsoft.Office.Interop.Excel.Range range = null, fullRange = null;
      try {
        if (owner.Options.SearchSingleRange) {
          if (null == owner.ActionProcess.SourceSSR.Item)
            return false;

          range = owner.ActionProcess.SourceSSR.Item.GetRange();

          if (!owner.selectRangeControllerItemMaster.Valid || null == range) {
            throw new EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);
          }

          // if the table is selected need to check the full table
          ListObject listObject = range.ListObject;
          // A selection inside a table must cover the whole table. For example, A2:B5 selected
          // inside a table at A1:C10 gives different A1 addresses, so a warning is thrown. The
          // list range and list object are released before the comparison; only the address string
          // is kept.
          if (null != listObject) {
            string rangeAddr = null;
            Range listRange = listObject.Range;
            if (listRange != null) {
              rangeAddr = listRange.AddressLocal[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
              System.Runtime.InteropServices.Marshal.ReleaseComObject(listRange);
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(listObject);

            if (rangeAddr != null && rangeAddr != range.AddressLocal[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]) {
              throw new EAdxExcelAddinWarning(Localization.messages.msgPartOfTableCannotBeProcessed);
            }
          }

          fullRange = owner.ActionProcess.SourceSSR.Item.GetDataRange();
          // The worksheet is activated only when the controller holds a non-empty range.
          if (!owner.selectRangeControllerItemMaster.IsEmptyRange()) {
            owner.ActionProcess.SourceSSR.Item.ActivateWorksheet();
          }

          owner.ActionProcess.ValidateSourceRange(range);

          // SingleRange
          if (adxRangeUtils.HasQueryTable(range) && adxExcelUtils.Application.appVersion == ExcelVersion.Excel2003 &&
              adxExcelUtils.Application.Build < 8000) {
            throw new EAdxExcelAddinWarning(messages.msgWarningQueryTableInRange);
          }

        } else {

          if (null == owner.ActionProcess.FirstSourceCTR.Item)
            return false;

          range = owner.ActionProcess.FirstSourceCTR.Item.GetRange();
          if (!owner.selectRangeControllerItemMaster.Valid || null == range) {
            throw new EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);
          }

          fullRange = owner.ActionProcess.FirstSourceCTR.Item.GetDataRange();
          if (!owner.selectRangeControllerItemMaster.IsEmptyRange()) {
            owner.selectRangeControllerItemMaster.SelectedRange.ActivateWorksheet();
          }

          owner.ActionProcess.ValidateSourceRange(range);

          // Compare two ranges
          if (adxRangeUtils.HasQueryTable(range) && adxExcelUtils.Application.appVersion == ExcelVersion.Excel2003 &&
              adxExcelUtils.Application.Build < 8000) {
            throw new EAdxExcelAddinWarning(messages.msgWarningQueryTableInRange);
          }

          // The outlined-rows check exists only in two-range mode.
          if (adxRangeUtils.IsRowsOutlined(range)) {
            throw new EAdxExcelAddinWarning(string.Format(messages.msgWarningTable1HasOutline, AddinManager.CaptionProductNameShort));
          }
        }
      } finally {
        // Runs even when a warning is thrown, so the COM references to Excel ranges are released
        // on every exit path.
        if (null != range) {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
          range = null;
        }

        if (null != fullRange) {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(fullRange);
          fullRange = null;
        }
      }

      return base.Validate();
    }

    /// <summary>
    /// A null `Parent` means the tab was detached, so there is nothing to set up. The real work is
    /// deferred through the dispatcher, and the selection manager is enabled only after it has run.
    /// </summary>
    private void on_ParentChanged(object sender, EventArgs e) {
      if (this.Parent == null)
        return;

      owner.AsyncDispatcher.PostCallback("SearchModeTab.OnParentChanged", delegate(object param) {
        // if the selected range is not specified yet, perform auto-selection
        if (!initialized) {
          OnSelectedChange();
        }
        else {
          enableSheetsSelectSearchMode();
        }

        initialized = true;
        owner.SelectionManager.Enabled = true;
      }, null, 20);
    }

    /// <summary>
    /// Refreshes the label and loads the backup checkbox from the options. For the fast-step wizard
    /// types, it resets the controller with null when nothing is selected. Finally it assigns the
    /// controller's selected range to `SourceSSR.Item`.
    /// </summary>
    internal void OnSelectedChange() {
      enableSheetsSelectSearchMode();
      checkBoxBackup.Checked = owner.Options.BackupChecked;
      checkBoxBackup.Action = owner.Options.BackupAction;

      if (owner.WizardType == xdrWizardType.FastStepDuplicatesAnd1stOccurences ||
          owner.WizardType == xdrWizardType.FastStepSearchForDuplicates ||
          owner.WizardType == xdrWizardType.FastStepSearchForUniques ||
          owner.WizardType == xdrWizardType.FastStepUniquesAnd1stOccurences ||
          owner.WizardType == xdrWizardType.FastStep1stOccurencesOfDuplicates)
      {
        // empty range (no cells selected), perform autoselection
        if (owner.selectRangeControllerItemMaster.IsEmptyRange()) {
          owner.selectRangeControllerItemMaster.Reset(null);
        }
      }
      owner.ActionProcess.SourceSSR.Item = owner.selectRangeControllerItemMaster.SelectedRange;
    }

    // update looks of the panel with the picture box and the text field
    internal void UpdateTipState() {
      Range masterRange = null;
      try {
        masterRange = owner.selectRangeControllerItemMaster.GetRange();
        panelTip.Visible = (null != masterRange) && adxRangeUtils.IsSingleCellRange(masterRange);
      }
      finally {
        if (null != masterRange) {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(masterRange);
          masterRange = null;
        }
      }
    }

    #endregion

    #region controls event handlers

    /// <summary>
    /// Also called on later parent changes, so the caption follows the current search mode.
    /// </summary>
    private void enableSheetsSelectSearchMode() {
      if (owner.Options.SearchSingleRange) {
        this.labelSelectDataRange.Text = ui.CaptionSelectDataRangeSSR;
      } else {
        this.labelSelectDataRange.Text = ui.CaptionSelectDataRangeCTR;    
      }
    }

    /// <summary>
    /// Keeps `owner.Options` in step with every change the user makes to the backup control.
    /// </summary>
    private void onCheckBoxBackup_SettingsChanged(object sender, EventArgs e) {
      setBackupSettings();
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The texts set here are placeholders that `applyLanguage` overwrites. `panelTip` starts
    /// hidden until `UpdateTipState` decides otherwise.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(SearchModeTab));
      this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
      this.labelSelectDataRange = new ObroVik.AddIns.AdxControls.Label();
      this.panelTip = new ObroVik.AddIns.AdxControls.Panel();
      this.labelAutoSelectTable = new ObroVik.AddIns.AdxControls.Label();
      this.pictureTip = new ObroVik.AddIns.AdxControls.PictureBox();
      this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
      this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
      this.panelTip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureTip)).BeginInit();
      this.SuspendLayout();
      // 
      // checkBoxBackup
      // 
      this.checkBoxBackup.Action = AdxControls.AutoBackupActions.Ask;
      this.checkBoxBackup.Checked = false;
      this.checkBoxBackup.EnableWorkbookAutoBackup = true;
      this.checkBoxBackup.Location = new System.Drawing.Point(126, 220);
      this.checkBoxBackup.Name = "checkBoxBackup";
      this.checkBoxBackup.Size = new System.Drawing.Size(81, 19);
      this.checkBoxBackup.TabIndex = 11;
      this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
      this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBoxBackup_SettingsChanged);
      // 
      // labelSelectDataRange
      // 
      this.labelSelectDataRange.AutoSize = true;
      this.labelSelectDataRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelSelectDataRange.LabelType = AdxControls.LabelType.Static;
      this.labelSelectDataRange.Location = new System.Drawing.Point(127, 156);
      this.labelSelectDataRange.Name = "labelSelectDataRange";
      this.labelSelectDataRange.Size = new System.Drawing.Size(90, 15);
      this.labelSelectDataRange.TabIndex = 9;
      this.labelSelectDataRange.Text = "Select your table:";
      // 
      // panelTip
      // 
      this.panelTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelTip.Controls.Add(this.labelAutoSelectTable);
      this.panelTip.Controls.Add(this.pictureTip);
      this.panelTip.Location = new System.Drawing.Point(124, 270);
      this.panelTip.Name = "panelTip";
      this.panelTip.PanelType = AdxControls.PanelType.Gray;
      this.panelTip.Size = new System.Drawing.Size(339, 60);
      this.panelTip.TabIndex = 12;
      this.panelTip.Visible = false;
      // 
      // labelAutoSelectTable
      // 
      this.labelAutoSelectTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelAutoSelectTable.Dock = System.Windows.Forms.DockStyle.Fill;
      this.labelAutoSelectTable.LabelType = AdxControls.LabelType.Static;
      this.labelAutoSelectTable.Location = new System.Drawing.Point(20, 0);
      this.labelAutoSelectTable.Name = "labelAutoSelectTable";
      this.labelAutoSelectTable.Size = new System.Drawing.Size(319, 60);
      this.labelAutoSelectTable.TabIndex = 4;
      this.labelAutoSelectTable.Text = "<b>TIP.</b> Before the next start of the Duplicate Remover, just select a cell wit" +
          "hin your main table, and the whole table will be selected automatically.";
      // 
      // pictureTip
      // 
      this.pictureTip.BackColor = System.Drawing.Color.Transparent;
      this.pictureTip.Dock = System.Windows.Forms.DockStyle.Left;
      this.pictureTip.Image = ((System.Drawing.Image)(resources.GetObject("pictureTip.Image")));
      this.pictureTip.Location = new System.Drawing.Point(0, 0);
      this.pictureTip.Name = "pictureTip";
      this.pictureTip.Size = new System.Drawing.Size(20, 60);
      this.pictureTip.TabIndex = 0;
      this.pictureTip.TabStop = false;
      // 
      // textBoxRange
      // 
      this.textBoxRange.AllowOnlyNumbers = false;
      this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxRange.AutoResetErrorMode = true;
      this.textBoxRange.AutoScroll = false;
      this.textBoxRange.ErrorMode = AdxControls.TextBoxErrorMode.None;
      this.textBoxRange.Location = new System.Drawing.Point(127, 182);
      this.textBoxRange.MaxLength = 32767;
      this.textBoxRange.Multiline = false;
      this.textBoxRange.Name = "textBoxRange";
      this.textBoxRange.NullValue = null;
      this.textBoxRange.PasswordChar = '\0';
      this.textBoxRange.Placeholder = null;
      this.textBoxRange.ReadOnly = false;
      this.textBoxRange.ShortcutsEnabled = true;
      this.textBoxRange.ShowButtonsOnlyFocused = false;
      this.textBoxRange.Size = new System.Drawing.Size(350, 24);
      this.textBoxRange.TabIndex = 10;
      this.textBoxRange.UseDefaultStyle = true;
      // 
      // wizardStepControl
      // 
      this.wizardStepControl.CaptionSuperToolTipImage = global::ObroVik.AddIns.XLDupRemover.AddinImages.duplicate_remover_step_1;
      this.wizardStepControl.CaptionText = "";
      this.wizardStepControl.CaptionToolTipVisible = true;
      this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
      this.wizardStepControl.Name = "wizardStepControl";
      this.wizardStepControl.PanelType = AdxControls.PanelType.Gray;
      this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
      this.wizardStepControl.StepText = "";
      this.wizardStepControl.TabIndex = 2;
      this.wizardStepControl.TabStop = false;
      // 
      // SearchModeTab
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.panelTip);
      this.Controls.Add(this.checkBoxBackup);
      this.Controls.Add(this.textBoxRange);
      this.Controls.Add(this.labelSelectDataRange);
      this.Controls.Add(this.wizardStepControl);
      this.Name = "SearchModeTab";
      this.panelTip.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureTip)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
    private ObroVik.AddIns.AdxControls.Label labelSelectDataRange;
    private ObroVik.AddIns.AdxControls.Label labelAutoSelectTable;
    /// <summary>
    /// Internal rather than private, so the checkbox can be reached from outside this class within
    /// the assembly.
    /// </summary>
    internal ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
    public ObroVik.AddIns.AdxControls.TextBox textBoxRange;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Holds `labelAutoSelectTable` and `pictureTip` so they are shown and hidden together.
    /// </summary>
    private ObroVik.AddIns.AdxControls.Panel panelTip;
    private ObroVik.AddIns.AdxControls.PictureBox pictureTip;

    #endregion
  }
}
