/*
 * Runs a modal Excel dialog that collects a one-column source range, a two-column range of
 * substring pairs and two option checkboxes, and hands them to the calling command through
 * ICommonForm. The constructor builds the controls, localizes them and loads the saved checkbox
 * states from reg. The OK handler selects the source range, runs validateRanges, saves the
 * settings and sets DialogResult.OK only when every check passes; otherwise DialogResult stays
 * None and the dialog remains open. selectRangeController ties each range item to its text box,
 * and closing with Cancel restores the starting selection.
 */
namespace ObroVik.SubstringOperations
{
  #region Using directives
  using System;
  using System.Data;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Xml.Serialization;
  using Microsoft.Win32;
  using Microsoft.Office.Core;
  using Microsoft.Office.Interop.Excel;
  using ObroVik.XL;
  using ObroVik.MSO;
  using ObroVik.AddIns;
  using ObroVik.SubstringOperations;
  using ObroVik.AddIns.Common;
  using ObroVik.AddIns.XL;
  using ObroVik.AddIns.Templates;
  using ObroVik.AddIns.Controllers;
  #endregion

  /// <summary>
  /// Dialog that collects the source column and the substrings range for replacing substrings.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ReplaceSubstringsForm : AdxHelper.FloatingForm, ICommonForm
  {
    private ExecutionContext context;
    private System.ComponentModel.IContainer components;
    private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
    private ObroVik.AddIns.AdxControls.Panel panelMain;
    private ObroVik.AddIns.AdxControls.Label labelSourceColumn;
    private ObroVik.AddIns.AdxControls.Label labelSubstringsRange;
    private ObroVik.AddIns.AdxControls.TextBox textBoxSecondRange;
    private ObroVik.AddIns.AdxControls.TextBox textBoxFirstRange;
    private ObroVik.AddIns.XL.SelectRangeDialog selectRangeDialog;
    private ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
    /// <summary>
    /// Public range items, read by the caller through ICommonForm after OK; this one is bound to
    /// textBoxFirstRange with OneColumn, and the next one to textBoxSecondRange with TwoColumns.
    /// </summary>
    public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemDataRange;
    public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemParamsRange;
    public ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
    public ObroVik.AddIns.AdxControls.CheckBox checkBoxReplaceWholeWordsOnly;
    private ObroVik.AddIns.AdxControls.InfoTip infoTipReplaceWholeWordsOnly;

    /// <summary>
    /// Initializes a new instance of the ReplaceSubstringsForm class.
    /// </summary>
    /// <param name="context">Execution context of the command.</param>
    internal ReplaceSubstringsForm(ExecutionContext context)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Routes the bottom panel's Help button to onButtonHelp_Click, which opens the same help
      // link that is set as HelpFilenameAddin below.
      mainTemplate.BottomPanel.AdxHelpClick += new ObroVik.AddIns.AdxControls.BottomPanel.ClickEventHandler(this.onButtonHelp_Click);

      this.context = context;

      // Fresh thread info properties are fetched here and their help file is overridden; on_Shown
      // fetches its own copy separately for the check it runs.
      mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
      mainTemplate.ThreadInfoProperties.HelpFilenameAddin = Localization.strings.ProductHelpLinkReplace;

      this.EnableDock = false;
      this.Flat = false;
      // applyLanguage and registryLoad write to controls, so they must run after
      // InitializeComponent has created them.
      this.applyLanguage();

      registryLoad();

      // default buttons
      this.AcceptButton = mainTemplate.ButtonOK;
      this.CancelButton = mainTemplate.ButtonCancel;

      ((System.Windows.Forms.Button)mainTemplate.ButtonOK).DialogResult = DialogResult.None;

      // The OK button's result is forced to None, so neither a click nor Enter closes the dialog
      // by itself; onButtonOK_Click sets the result only after validation.
      if (this.AcceptButton != null) this.AcceptButton.DialogResult = DialogResult.None;

      DPIUtils.DecreaseFontSize4XP(this);
    }

    /// <summary>
    /// Handles click event for the Help button.
    /// </summary>
    /// <param name="sender">Help button.</param>
    /// <param name="e">Contains event data.</param>
    private void onButtonHelp_Click(object sender, EventArgs e)
    {
       // Opens the replace help topic together with the host Office version taken from the Excel
       // application.
       adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLinkReplace, adxExcelUtils.Application.HelpUrlOfficeVersion);
    }

    #region ICommonForm Members

    /// <summary>
    /// Explicit interface members let the caller read the chosen ranges and options without using
    /// the form's own fields.
    /// </summary>
    ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemDataRange
    {
      get
      {
        return this.selectRangeControllerItemDataRange;
      }
    }

    /// <summary>
    /// Gets the substrings range.
    /// </summary>
    ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemParamsRange
    {
      get
      {
        return this.selectRangeControllerItemParamsRange;
      }
    }

    /// <summary>
    /// Read live from the checkbox; after OK it matches what registrySave just stored.
    /// </summary>
    bool ICommonForm.CaseSensitive
    {
      get
      {
        return this.checkBoxCaseSensitive.Checked;
      }
    }

    bool ICommonForm.ReplaceWholeWordsOnly
    {
      get
      {
        return this.checkBoxReplaceWholeWordsOnly.Checked;
      }
    }

    #endregion

    /// <summary>
    /// Base handling runs first, then the controls are rescaled between SuspendLayout and
    /// ResumeLayout so layout runs once; finally guarantees ResumeLayout even if ResetDPI throws.
    /// </summary>
    protected override void OnDPIChanged(int dpi, float dpiFactor)
    {
      base.OnDPIChanged(dpi, dpiFactor);
      try
      {
        this.SuspendLayout();
        ObroVik.AddIns.AdxControls.ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);
      }
      finally
      {
        this.ResumeLayout();
      }
    }

    /// <summary>
    /// Applies localization to controls.
    /// </summary>
    private void applyLanguage()
    {
      // Replaces the designer texts that begin with '#' and "DoIt" with localized strings.
      this.mainTemplate.TextOkButton = ObroVik.SubstringOperations.Localization.ui.rbButtonReplaceSubstringsOkButtonText;

      this.Text = ReplaceSubstringsForm.GetToolName();

      // Both range pickers use the tool name as their title, each with its own prompt text.
      this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogTitle = ReplaceSubstringsForm.GetToolName();
      this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogText = ObroVik.SubstringOperations.Localization.ui.laSelectSourceColumnRange;

      this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = ReplaceSubstringsForm.GetToolName();
      this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = ObroVik.SubstringOperations.Localization.ui.laSelectSubstringsRange;
      // Tooltip for the expand button of the substrings item, which is set to take two columns.
      this.selectRangeControllerItemParamsRange.ExpandRangeTooltip = Localization.ui.ClickToExpandTwoAdjacentColumns;

      this.labelSourceColumn.Text = ObroVik.SubstringOperations.Localization.ui.laSourceColumnRange;
      this.labelSubstringsRange.Text = ObroVik.SubstringOperations.Localization.ui.laSubstringsRange;

      this.checkBoxCaseSensitive.Text = ObroVik.SubstringOperations.Localization.ui.checkBoxCaseSensitive;
      this.checkBoxReplaceWholeWordsOnly.Text = ObroVik.SubstringOperations.Localization.ui.checkBoxReplaceWholeWordsOnly;
      ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.infoTipReplaceWholeWordsOnly, Localization.ui.checkBoxReplaceWholeWordsOnlyTip);
    }

    //resolving escape key issue for all keyboard layouts.
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Escape closes the form whatever keyboard layout produced the key, and the key still goes
      // to base processing. Closing a modal form this way sets DialogResult to Cancel, so
      // FormClosed restores the start range.
      if (keyData == Keys.Escape)
      {
        Close();
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Loads the saved settings into the UI.
    /// </summary>
    private void registryLoad()
    {
      // reg is a field initializer, so it already exists when the constructor body calls this
      // method.
      this.checkBoxCaseSensitive.Checked = reg.checkBoxCaseSensitive;
      this.checkBoxReplaceWholeWordsOnly.Checked = reg.checkBoxReplaceWholeWordsOnly;
    }

    /// <summary>
    /// Saves the settings from the UI.
    /// </summary>
    private void registrySave()
    {
      // Called only after validation passes, so a cancelled or rejected run leaves the stored
      // options unchanged.
      this.reg.checkBoxCaseSensitive = this.checkBoxCaseSensitive.Checked;
      this.reg.checkBoxReplaceWholeWordsOnly = this.checkBoxReplaceWholeWordsOnly.Checked;
    }

    /// <summary>
    /// Validates the UI content.
    /// </summary>
    /// <returns>True if the selected ranges can be processed.</returns>
    private bool validateRanges()
    {
      // if the source range is not selected
      if (selectRangeControllerItemDataRange.SelectedRange.IsEmpty())
      {
        Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.SubstringOperations.Localization.messages.msgPromptDialogSelectSourceFirstRange, ReplaceSubstringsForm.GetToolName());
        return false;
      }
      else if (selectRangeControllerItemParamsRange.SelectedRange.IsEmpty())
      {
        Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.SubstringOperations.Localization.messages.msgPromptDialogSelectSourceParamsRange, ReplaceSubstringsForm.GetToolName());
        return false;
      }
      else if (selectRangeControllerItemParamsRange.SelectedRange.GetColumnsCount() != 2)
      {
        // The substrings range must span exactly two columns; for example, a three-column
        // selection is rejected here with a warning.
        Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.SubstringOperations.Localization.messages.msgSubstringRangeShouldBeTwoColumns, ReplaceSubstringsForm.GetToolName());
        return false;
      }

      Range dataRange = null;
      Range paramsRange = null;
      try
      {
        // GetDataRange returns Excel COM Range objects, which are released at the end of the
        // method when validation succeeds.
        dataRange = selectRangeControllerItemDataRange.GetDataRange();
        paramsRange = selectRangeControllerItemParamsRange.GetDataRange();

        // Module helpers return true to reject the range, and this method then returns false.
        if (SubstringOperationsModule.DataRangeIsNotValid(dataRange,
          ReplaceSubstringsForm.GetToolName()))
        {
          return false;
        }

        // if ranges are not valid
        if (SubstringOperationsModule.ParamsRangeIsNotValid(paramsRange,
          ReplaceSubstringsForm.GetToolName()))
        {
          return false;
        }

        // if the ranges are overlaping
        if (adxRangeUtils.IsInSameWorksheet(dataRange, paramsRange) &&
          adxRangeUtils.IsIntersected(dataRange, paramsRange))
        {
          // Overlap is tested only when both ranges are on the same worksheet; ranges on different
          // sheets never count as overlapping.
          Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.SubstringOperations.Localization.messages.msgCannotOverlap, ReplaceSubstringsForm.GetToolName());
          return false;
        }
      }
      catch (EAdxExcelAddinException ex)
      {
        // Add-in exceptions are logged. Warnings show their own message, and the code-3 utils
        // error shows the generic select-valid-range warning. Any other exception is rethrown to
        // onButtonOK_Click's catch, which shows it as an error.
        AddinManager.Logger.AddException("validateRanges", ex);

        if (ex is EAdxExcelAddinWarning)
          Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, ReplaceSubstringsForm.GetToolName());
        else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3) // Please, select the valid range
          Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, ReplaceSubstringsForm.GetToolName());
        else
          throw;

        return false;
      }

      // Rejects only when both ranges hold no values; one empty range on its own still passes.
      if (adxRangeUtils.IsEmptyValuesRange(dataRange) && adxRangeUtils.IsEmptyValuesRange(paramsRange))
      {
        Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningRangeContainsNOData, ReplaceSubstringsForm.GetToolName());
        return false;
      }

      // Releases the COM references obtained above.
      if (dataRange != null)
        System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);

      if (paramsRange != null)
        System.Runtime.InteropServices.Marshal.ReleaseComObject(paramsRange);

      return true;
    }

    /// <summary>
    /// Handles the Shown event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Contains event data.</param>
    private void on_Shown(object sender, EventArgs e)
    {
      // Focus starts on OK; the thread info check runs once the form is already visible.
      mainTemplate.ButtonOK.Focus();

      AdxThreadInfoCheck threadCheck =
        new AdxThreadInfoCheck(true);

      threadCheck.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.MessageBoxAndWebPage,
        DisplayModeParameters.Instance, true);
    }

    /// <summary>
    /// Handles the Ok click.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Contains event data.</param>
    private void onButtonOK_Click(object sender, System.EventArgs e)
    {
      try
      {
        // These steps run before validation, so even a rejected attempt leaves the source range
        // selected and its workbook active.
        selectRangeControllerItemDataRange.SelectedRange.Select(false);
        selectRangeControllerItemDataRange.SelectedRange.ActivateWorkbook();

        if (!validateRanges())
        {
          // None keeps the modal dialog open so the user can correct the ranges.
          this.DialogResult = DialogResult.None;
          return;
        }

        registrySave();
        // OK closes the modal dialog; the caller then reads the ranges and options through
        // ICommonForm.
        this.DialogResult = DialogResult.OK;
      }
      catch (Exception ex)
      {
        // Catches everything, including exceptions rethrown by validateRanges; DialogResult is not
        // set to OK here, so the dialog stays open after the message.
        AddinManager.Logger.AddException("onButtonOK_Click", ex);

        if (ex is EAdxExcelAddinWarning)
          Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, ReplaceSubstringsForm.GetToolName());
        else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3) // Please, select the valid range
          Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, ReplaceSubstringsForm.GetToolName());
        else
          Messages.ShowError(AddinImages.substring_tools_all_16_64, ex.Message, ReplaceSubstringsForm.GetToolName());

        adxUtils.WriteLine("@@@ " + ObroVik.SubstringOperations.Localization.strings.ProductNameExtractSubstrings + ": " + ex.Message, null);
      }
    }

    /// <summary>
    /// Handles the cancel click.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Contains event data.</param>
    private void onButtonCancel_Click(object sender, System.EventArgs e)
    {
      // Closing a modal form sets DialogResult to Cancel, and the FormClosed handler then restores
      // the start range.
      this.Close();
    }

    /// <summary>
    /// Used as the window title, the range dialog title and the caption of every warning and error
    /// message.
    /// </summary>
    static public string GetToolName()
    {
        return ObroVik.SubstringOperations.Localization.strings.ProductNameShortReplaceSubstrings;
    }

    private void checkBoxRemoveWithDelimeters_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Holds the persisted checkbox states; registryLoad copies them into the UI and registrySave
    /// copies them back.
    /// </summary>
    private adxRegistryReplaceSubstrings reg = new adxRegistryReplaceSubstrings();

    /// <summary>
    /// Passes 1 column for the source item and 2 for the substrings item, matching the column rules
    /// that validateRanges enforces.
    /// </summary>
    private void selectRangeController_ItemAddressChanging(object sender, AddressChangingEventArgs e)
    {
      if (e.Item == selectRangeControllerItemDataRange)
        Utils.DoColumns(e, 1);
      if (e.Item == selectRangeControllerItemParamsRange)
        Utils.DoColumns(e, 2);
    }

    /// <summary>
    /// After any address change, whichever item changed, AutoExpand is turned off for both items.
    /// </summary>
    private void selectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
    {
      this.selectRangeControllerItemDataRange.SelectOptions.AutoExpand = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.AutoExpand = false;
    }

    private void ReplaceSubstringsForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Only a cancelled close puts the starting range back; after OK the current selection is
      // kept.
      if (this.DialogResult == DialogResult.Cancel)
        this.selectRangeController.RestoreStartRange();
    }

    #region Windows Form Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The controller and both range items were built with components, so disposing it also
      // disposes them.
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplaceSubstringsForm));
      this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
      this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
      this.labelSourceColumn = new ObroVik.AddIns.AdxControls.Label();
      this.textBoxSecondRange = new ObroVik.AddIns.AdxControls.TextBox();
      this.textBoxFirstRange = new ObroVik.AddIns.AdxControls.TextBox();
      this.labelSubstringsRange = new ObroVik.AddIns.AdxControls.Label();
      this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
      this.checkBoxReplaceWholeWordsOnly = new ObroVik.AddIns.AdxControls.CheckBox();
      this.selectRangeDialog = new ObroVik.AddIns.XL.SelectRangeDialog();
      this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
      this.selectRangeControllerItemDataRange = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
      this.selectRangeControllerItemParamsRange = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
      this.infoTipReplaceWholeWordsOnly = new ObroVik.AddIns.AdxControls.InfoTip();
      this.mainTemplate.InnerPanel.SuspendLayout();
      this.panelMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainTemplate
      // 
      this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
      this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      // 
      // mainTemplate.BottomPanel
      // 
      this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
      this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
      this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 158);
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
      this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(380, 51);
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
      this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Content;
      this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(380, 158);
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
      this.mainTemplate.Size = new System.Drawing.Size(380, 209);
      this.mainTemplate.TabIndex = 4;
      this.mainTemplate.TextOkButton = "DoIt";
      this.mainTemplate.ThreadInfoProperties = null;
      this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonOK_Click);
      this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonCancel_Click);
      // 
      // panelMain
      // 
      this.panelMain.BackColor = System.Drawing.Color.Transparent;
      this.panelMain.Controls.Add(this.labelSourceColumn);
      this.panelMain.Controls.Add(this.textBoxSecondRange);
      this.panelMain.Controls.Add(this.textBoxFirstRange);
      this.panelMain.Controls.Add(this.labelSubstringsRange);
      this.panelMain.Controls.Add(this.checkBoxCaseSensitive);
      this.panelMain.Controls.Add(this.checkBoxReplaceWholeWordsOnly);
      this.panelMain.Controls.Add(this.infoTipReplaceWholeWordsOnly);
      this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelMain.Location = new System.Drawing.Point(0, 0);
      this.panelMain.Margin = new System.Windows.Forms.Padding(0);
      this.panelMain.Name = "panelMain";
      this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
      this.panelMain.Size = new System.Drawing.Size(380, 158);
      this.panelMain.TabIndex = 0;
      // 
      // labelSourceColumn
      // 
      this.labelSourceColumn.AutoSize = true;
      this.labelSourceColumn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelSourceColumn.LabelType = ObroVik.AddIns.AdxControls.LabelType.LabelText;
      this.labelSourceColumn.Location = new System.Drawing.Point(18, 16);
      this.labelSourceColumn.Name = "labelSourceColumn";
      this.labelSourceColumn.Size = new System.Drawing.Size(90, 15);
      this.labelSourceColumn.TabIndex = 21;
      this.labelSourceColumn.Text = "#Source column:";
      // 
      // textBoxSecondRange
      // 
      this.textBoxSecondRange.AllowOnlyNumbers = false;
      this.textBoxSecondRange.AutoResetErrorMode = true;
      this.textBoxSecondRange.AutoScroll = false;
      this.textBoxSecondRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.RedBorder;
      this.textBoxSecondRange.Location = new System.Drawing.Point(133, 48);
      this.textBoxSecondRange.MaxLength = 32767;
      this.textBoxSecondRange.Multiline = false;
      this.textBoxSecondRange.Name = "textBoxSecondRange";
      this.textBoxSecondRange.NullValue = null;
      this.textBoxSecondRange.PasswordChar = '\0';
      this.textBoxSecondRange.Placeholder = null;
      this.textBoxSecondRange.ReadOnly = false;
      this.textBoxSecondRange.ShortcutsEnabled = true;
      this.textBoxSecondRange.ShowButtonsOnlyFocused = false;
      this.textBoxSecondRange.Size = new System.Drawing.Size(229, 24);
      this.textBoxSecondRange.TabIndex = 11;
      this.textBoxSecondRange.Tag = "2";
      this.textBoxSecondRange.UseDefaultStyle = true;
      // 
      // textBoxFirstRange
      // 
      this.textBoxFirstRange.AllowOnlyNumbers = false;
      this.textBoxFirstRange.AutoResetErrorMode = true;
      this.textBoxFirstRange.AutoScroll = false;
      this.textBoxFirstRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.RedBorder;
      this.textBoxFirstRange.Location = new System.Drawing.Point(133, 12);
      this.textBoxFirstRange.MaxLength = 32767;
      this.textBoxFirstRange.Multiline = false;
      this.textBoxFirstRange.Name = "textBoxFirstRange";
      this.textBoxFirstRange.NullValue = null;
      this.textBoxFirstRange.PasswordChar = '\0';
      this.textBoxFirstRange.Placeholder = null;
      this.textBoxFirstRange.ReadOnly = false;
      this.textBoxFirstRange.ShortcutsEnabled = true;
      this.textBoxFirstRange.ShowButtonsOnlyFocused = false;
      this.textBoxFirstRange.Size = new System.Drawing.Size(229, 24);
      this.textBoxFirstRange.TabIndex = 10;
      this.textBoxFirstRange.Tag = "1";
      this.textBoxFirstRange.UseDefaultStyle = true;
      // 
      // labelSubstringsRange
      // 
      this.labelSubstringsRange.AutoSize = true;
      this.labelSubstringsRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelSubstringsRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.LabelText;
      this.labelSubstringsRange.Location = new System.Drawing.Point(18, 52);
      this.labelSubstringsRange.Name = "labelSubstringsRange";
      this.labelSubstringsRange.Size = new System.Drawing.Size(98, 15);
      this.labelSubstringsRange.TabIndex = 22;
      this.labelSubstringsRange.Text = "#Substrings range:";
      // 
      // checkBoxCaseSensitive
      // 
      this.checkBoxCaseSensitive.AutoSize = true;
      this.checkBoxCaseSensitive.Location = new System.Drawing.Point(17, 88);
      this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
      this.checkBoxCaseSensitive.Size = new System.Drawing.Size(103, 19);
      this.checkBoxCaseSensitive.TabIndex = 12;
      this.checkBoxCaseSensitive.Text = "#Case-sensitive";
      this.checkBoxCaseSensitive.UseDefaultStyle = true;
      // 
      // checkBoxReplaceWholeWordsOnly
      // 
      this.checkBoxReplaceWholeWordsOnly.AutoSize = true;
      this.checkBoxReplaceWholeWordsOnly.Location = new System.Drawing.Point(17, 112);
      this.checkBoxReplaceWholeWordsOnly.Name = "checkBoxReplaceWholeWordsOnly";
      this.checkBoxReplaceWholeWordsOnly.Size = new System.Drawing.Size(165, 19);
      this.checkBoxReplaceWholeWordsOnly.TabIndex = 12;
      this.checkBoxReplaceWholeWordsOnly.Text = "#Replace whole words only";
      this.checkBoxReplaceWholeWordsOnly.UseDefaultStyle = true;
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
      this.selectRangeController.Items.Add(this.selectRangeControllerItemDataRange);
      this.selectRangeController.Items.Add(this.selectRangeControllerItemParamsRange);
      this.selectRangeController.MessagesTitle = null;
      this.selectRangeController.ParentForm = this;
      this.selectRangeController.ItemAddressChanging += new ObroVik.AddIns.Controllers.AddressChangingEventHandler(this.selectRangeController_ItemAddressChanging);
      this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.selectRangeController_ItemAddressChanged);
      // 
      // selectRangeControllerItemDataRange
      // 
      this.selectRangeControllerItemDataRange.AddressOptions.Absolute = false;
      this.selectRangeControllerItemDataRange.AddressOptions.External = false;
      this.selectRangeControllerItemDataRange.AddressOptions.ShowBookName = true;
      this.selectRangeControllerItemDataRange.ExternalAddressOptions.Absolute = false;
      this.selectRangeControllerItemDataRange.ExternalAddressOptions.External = true;
      this.selectRangeControllerItemDataRange.ExternalAddressOptions.ShowBookName = true;
      this.selectRangeControllerItemDataRange.ExternalSheetAddressOptions.Absolute = false;
      this.selectRangeControllerItemDataRange.ExternalSheetAddressOptions.External = true;
      this.selectRangeControllerItemDataRange.ExternalSheetAddressOptions.ShowBookName = false;
      this.selectRangeControllerItemDataRange.IsInitial = true;
      this.selectRangeControllerItemDataRange.RangeEditor = this.textBoxFirstRange;
      this.selectRangeControllerItemDataRange.SelectOptions.AllowMultiareas = false;
      this.selectRangeControllerItemDataRange.SelectOptions.AutoDetectHeader = false;
      this.selectRangeControllerItemDataRange.SelectOptions.AutoExpand = true;
      this.selectRangeControllerItemDataRange.SelectOptions.AutoSelect = true;
      this.selectRangeControllerItemDataRange.SelectOptions.CropAfterSelect = false;
      this.selectRangeControllerItemDataRange.SelectOptions.CropOnlyEntireRowOrColumn = false;
      this.selectRangeControllerItemDataRange.SelectOptions.CropUsedDataRange = false;
      this.selectRangeControllerItemDataRange.SelectOptions.ExpandIntoSheetUsedRange = false;
      this.selectRangeControllerItemDataRange.SelectOptions.NullNotIntersectedUsedRange = false;
      this.selectRangeControllerItemDataRange.SelectOptions.OneCell = false;
      this.selectRangeControllerItemDataRange.SelectOptions.OneColumn = true;
      this.selectRangeControllerItemDataRange.SelectOptions.OnlyCurrentSheet = false;
      this.selectRangeControllerItemDataRange.SelectOptions.OnlyCurrentWorkbook = false;
      this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogText = null;
      this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogTitle = null;
      this.selectRangeControllerItemDataRange.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
      this.selectRangeControllerItemDataRange.SelectOptions.SelectionChangeEventEnabled = false;
      this.selectRangeControllerItemDataRange.SelectRangeIfDialogCancelled = true;
      this.selectRangeControllerItemDataRange.SelectRangeOnFocus = true;
      this.selectRangeControllerItemDataRange.ShowButtonsOnlyFocused = false;
      this.selectRangeControllerItemDataRange.ShowExpandRangeButton = true;
      this.selectRangeControllerItemDataRange.ShowSelectRangeButton = true;
      this.selectRangeControllerItemDataRange.ValidateOnTextChanged = true;
      this.selectRangeControllerItemDataRange.ValidateOptions.AllowDates = false;
      this.selectRangeControllerItemDataRange.ValidateOptions.AllowedFunctions = new string[0];
      this.selectRangeControllerItemDataRange.ValidateOptions.AllowFunctions = false;
      this.selectRangeControllerItemDataRange.ValidateOptions.AllowIntegers = false;
      this.selectRangeControllerItemDataRange.ValidateOptions.Enabled = true;
      this.selectRangeControllerItemDataRange.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
      this.selectRangeControllerItemDataRange.ValidateOptions.MaxIntegerValue = 2147483647;
      this.selectRangeControllerItemDataRange.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
      // 
      // selectRangeControllerItemParamsRange
      // 
      this.selectRangeControllerItemParamsRange.AddressOptions.Absolute = false;
      this.selectRangeControllerItemParamsRange.AddressOptions.External = false;
      this.selectRangeControllerItemParamsRange.AddressOptions.ShowBookName = true;
      this.selectRangeControllerItemParamsRange.ExternalAddressOptions.Absolute = false;
      this.selectRangeControllerItemParamsRange.ExternalAddressOptions.External = true;
      this.selectRangeControllerItemParamsRange.ExternalAddressOptions.ShowBookName = true;
      this.selectRangeControllerItemParamsRange.ExternalSheetAddressOptions.Absolute = false;
      this.selectRangeControllerItemParamsRange.ExternalSheetAddressOptions.External = true;
      this.selectRangeControllerItemParamsRange.ExternalSheetAddressOptions.ShowBookName = false;
      this.selectRangeControllerItemParamsRange.IsInitial = false;
      this.selectRangeControllerItemParamsRange.RangeEditor = this.textBoxSecondRange;
      this.selectRangeControllerItemParamsRange.SelectOptions.AllowMultiareas = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.AutoDetectHeader = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.AutoExpand = true;
      this.selectRangeControllerItemParamsRange.SelectOptions.AutoSelect = true;
      this.selectRangeControllerItemParamsRange.SelectOptions.CropAfterSelect = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.CropOnlyEntireRowOrColumn = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.CropUsedDataRange = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.ExpandIntoSheetUsedRange = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.NullNotIntersectedUsedRange = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.OneCell = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.OneColumn = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.OnlyCurrentSheet = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.OnlyCurrentWorkbook = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = null;
      this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = null;
      this.selectRangeControllerItemParamsRange.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.SelectionChangeEventEnabled = false;
      this.selectRangeControllerItemParamsRange.SelectOptions.TwoColumns = true;
      this.selectRangeControllerItemParamsRange.SelectRangeIfDialogCancelled = true;
      this.selectRangeControllerItemParamsRange.SelectRangeOnFocus = true;
      this.selectRangeControllerItemParamsRange.ShowButtonsOnlyFocused = false;
      this.selectRangeControllerItemParamsRange.ShowExpandRangeButton = true;
      this.selectRangeControllerItemParamsRange.ShowSelectRangeButton = true;
      this.selectRangeControllerItemParamsRange.ValidateOnTextChanged = true;
      this.selectRangeControllerItemParamsRange.ValidateOptions.AllowDates = false;
      this.selectRangeControllerItemParamsRange.ValidateOptions.AllowedFunctions = new string[0];
      this.selectRangeControllerItemParamsRange.ValidateOptions.AllowFunctions = false;
      this.selectRangeControllerItemParamsRange.ValidateOptions.AllowIntegers = false;
      this.selectRangeControllerItemParamsRange.ValidateOptions.Enabled = true;
      this.selectRangeControllerItemParamsRange.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
      this.selectRangeControllerItemParamsRange.ValidateOptions.MaxIntegerValue = 2147483647;
      this.selectRangeControllerItemParamsRange.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
      // 
      // infoTipReplaceWholeWordsOnly
      // 
      this.infoTipReplaceWholeWordsOnly.AutoSize = true;
      this.infoTipReplaceWholeWordsOnly.BindControl = this.checkBoxReplaceWholeWordsOnly;
      this.infoTipReplaceWholeWordsOnly.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.InfoTipImage;
      this.infoTipReplaceWholeWordsOnly.Location = new System.Drawing.Point(182, 114);
      this.infoTipReplaceWholeWordsOnly.Name = "infoTipReplaceWholeWordsOnly";
      this.infoTipReplaceWholeWordsOnly.ShowTopLeft = false;
      this.infoTipReplaceWholeWordsOnly.Size = new System.Drawing.Size(16, 16);
      this.infoTipReplaceWholeWordsOnly.TabIndex = 21;
      this.infoTipReplaceWholeWordsOnly.TabStop = false;
      // 
      // ReplaceSubstringsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(380, 209);
      this.Controls.Add(this.mainTemplate);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "ReplaceSubstringsForm";
      this.ShowInTaskbar = true;
      this.Text = "Substrings Operations";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReplaceSubstringsForm_FormClosed);
      this.Shown += new System.EventHandler(this.on_Shown);
      this.mainTemplate.InnerPanel.ResumeLayout(false);
      this.panelMain.ResumeLayout(false);
      this.panelMain.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Explicit ICommonForm member that forwards to FloatingForm's ShowDialogEx, so callers holding
    /// only the interface can open the dialog.
    /// </summary>
    DialogResult ICommonForm.ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport)
    {
      return base.ShowDialogEx(activeWindow, xlRangeSupport);
    }
  }
}
