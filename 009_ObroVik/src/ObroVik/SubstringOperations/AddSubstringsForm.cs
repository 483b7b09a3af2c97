/*
 * A dialog that collects a one-column source range, a two-column substrings range, an insert
 * position and a case-sensitivity flag, and checks them before it closes with OK. The constructor
 * builds the controls, fills the localized texts and position items, then restores the saved
 * settings from the registry object. The OK handler writes the chosen position into the shared
 * ExecutionContext, validates both ranges, saves the settings and only then sets DialogResult to
 * OK. Range-controller events keep each range's column count in step with its role. A Cancel close
 * restores the starting selection, and callers read the ranges and flags through ICommonForm.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ObroVik.XL;
using ObroVik.AddIns;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;

namespace ObroVik.SubstringOperations
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public class AddSubstringsForm : AdxHelper.FloatingForm, ICommonForm
  {
      /// <summary>
      /// Shared with the caller: onButtonOK_Click writes addPlace into it, and validateRanges takes
      /// its warning icon from it.
      /// </summary>
      private ExecutionContext context;

      private System.ComponentModel.IContainer components = null;

      private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
      private ObroVik.AddIns.AdxControls.Panel panelMain;

      private ObroVik.AddIns.AdxControls.Label labelSourceColumn;

      private ObroVik.AddIns.AdxControls.Label labelSubstringsRange;
      private ObroVik.AddIns.AdxControls.TextBox textBoxSecondRange;
      private ObroVik.AddIns.AdxControls.TextBox textBoxFirstRange;

      private ObroVik.AddIns.XL.SelectRangeDialog selectRangeDialog;
      private ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
      public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemDataRange;
      public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemParamsRange;
      public ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
      private ObroVik.AddIns.AdxControls.ComboBox comboBoxPosition;
      private ObroVik.AddIns.AdxControls.Label labelPosition;

      /// <summary>
      /// Used as the form caption, as both range dialog titles and as the caption of every warning
      /// this form shows.
      /// </summary>
      public static string GetToolName()
        {
            return ObroVik.SubstringOperations.Localization.strings.ProductNameShortAddSubstrings;
        }

      /// <summary>
      /// Holds the persisted case-sensitivity and position index; registryLoad reads it in the
      /// constructor, and registrySave writes it only after validation passes.
      /// </summary>
      private adxRegistryAddSubstrings reg = new adxRegistryAddSubstrings();

      /// <summary>
      /// Order matters: InitializeComponent creates every control used below, and applyLanguage
      /// fills the four position items before registryLoad sets SelectedIndex from the stored
      /// index.
      /// </summary>
      internal AddSubstringsForm(ExecutionContext context)
      {
          InitializeComponent();
          
          this.mainTemplate.BottomPanel.AdxHelpClick += new ObroVik.AddIns.AdxControls.BottomPanel.ClickEventHandler(this.onButtonHelp_Click);
          this.context = context;
          this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
          this.mainTemplate.ThreadInfoProperties.HelpFilenameAddin = ObroVik.SubstringOperations.Localization.strings.ProductHelpLinkAdd;
          this.EnableDock = false;
          this.Flat = false;
          this.applyLanguage();
          this.registryLoad();

          // The OK button's DialogResult is forced to None so a click or Enter does not close the
          // dialog by itself; the form closes with OK only when onButtonOK_Click sets DialogResult
          // after validation.
          this.AcceptButton = (IButtonControl)this.mainTemplate.ButtonOK;
          this.CancelButton = (IButtonControl)this.mainTemplate.ButtonCancel;
          ((System.Windows.Forms.Button)this.mainTemplate.ButtonOK).DialogResult = DialogResult.None;
          if (this.AcceptButton != null)
          {
              this.AcceptButton.DialogResult = DialogResult.None;
          }
          DPIUtils.DecreaseFontSize4XP(this);
      }

      private void onButtonHelp_Click(object sender, System.EventArgs e)
      {
          adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.SubstringOperations.Localization.strings.ProductHelpLinkAdd, adxExcelUtils.Application.HelpUrlOfficeVersion);
      }

      ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemDataRange
      {
          get
          {
              return this.selectRangeControllerItemDataRange;
          }
      }

      ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemParamsRange
      {
          get
          {
              return this.selectRangeControllerItemParamsRange;
          }
      }

      bool ICommonForm.CaseSensitive
      {
          get
          {
              return this.checkBoxCaseSensitive.Checked;
          }
      }

      /// <summary>
      /// This form has no whole-word option, so it always reports false.
      /// </summary>
      bool ICommonForm.ReplaceWholeWordsOnly
      {
          get { return false; }
      }

      /// <summary>
      /// Layout is suspended so all controls are rescaled in one pass, and the finally block
      /// resumes layout even if ResetDPI throws.
      /// </summary>
      protected override void OnDPIChanged(int dpi, float dpiFactor)
      {
          base.OnDPIChanged(dpi, dpiFactor);
          try
          {
              this.SuspendLayout();

              ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);
          }
          finally
          {
              this.ResumeLayout();
          }
      }

      private void applyLanguage()
      {
          this.mainTemplate.TextOkButton = ObroVik.SubstringOperations.Localization.ui.rbButtonAddSubstringsOkButtonText;
          this.Text = GetToolName();
          this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogTitle = GetToolName();
          this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogText = ObroVik.SubstringOperations.Localization.ui.laSelectSourceColumnRange;
          this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = GetToolName();
          this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = ObroVik.SubstringOperations.Localization.ui.laSelectSubstringsRange;
          this.selectRangeControllerItemParamsRange.ExpandRangeTooltip = ObroVik.SubstringOperations.Localization.ui.ClickToExpandTwoAdjacentColumns;
          this.labelSourceColumn.Text = ObroVik.SubstringOperations.Localization.ui.laSourceColumnRange;
          this.labelSubstringsRange.Text = ObroVik.SubstringOperations.Localization.ui.laSubstringsRange;
          this.checkBoxCaseSensitive.Text = ObroVik.SubstringOperations.Localization.ui.checkBoxCaseSensitive;
          // Clearing first leaves exactly four items; their order must line up with the AddPlace
          // values that onButtonOK_Click casts the selected index to, so index 0 is "before" and
          // index 3 is "at the end".
          this.comboBoxPosition.Items.Clear();
          this.comboBoxPosition.Items.Add(ObroVik.SubstringOperations.Localization.ui.AddSubstringsPositionBefore);
          this.comboBoxPosition.Items.Add(ObroVik.SubstringOperations.Localization.ui.AddSubstringsPositionAfter);
          this.comboBoxPosition.Items.Add(ObroVik.SubstringOperations.Localization.ui.AddSubstringsPositionAtTheBeginning);
          this.comboBoxPosition.Items.Add(ObroVik.SubstringOperations.Localization.ui.AddSubstringsPositionAtTheEnd);
          this.comboBoxPosition.SelectedIndex = 0;
          this.labelPosition.Text = ObroVik.SubstringOperations.Localization.ui.laPosition;
      }

      /// <summary>
      /// Escape closes the form directly, and the key is still passed on to the base handler.
      /// </summary>
      protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
      {
          if (keyData == Keys.Escape)
          {
              this.Close();
          }

          return base.ProcessCmdKey(ref msg, keyData);
      }

      private void registryLoad()
      {
          this.checkBoxCaseSensitive.Checked = this.reg.checkBoxCaseSensitive;
          // The stored index replaces the default of 0 set by applyLanguage.
          this.comboBoxPosition.SelectedIndex = this.reg.comboBoxPositionIndex;
      }

      private void registrySave()
      {
          this.reg.checkBoxCaseSensitive = this.checkBoxCaseSensitive.Checked;
          this.reg.comboBoxPositionIndex = this.comboBoxPosition.SelectedIndex;
      }

      /// <summary>
      /// Checks run in a fixed order, and the first failure shows one warning and returns false.
      /// For example, a substrings range spanning three columns passes the emptiness checks but
      /// fails GetColumnsCount() != 2.
      /// </summary>
      private bool validateRanges()
      {
          if (this.selectRangeControllerItemDataRange.SelectedRange.IsEmpty())
          {
              Messages.ShowWarning(this.context.GetIcon(), Localization.messages.msgPromptDialogSelectSourceFirstRange, AddSubstringsForm.GetToolName());
              return false;
          }
          else if (this.selectRangeControllerItemParamsRange.SelectedRange.IsEmpty())
          {
              Messages.ShowWarning(this.context.GetIcon(), Localization.messages.msgPromptDialogSelectSourceParamsRange, AddSubstringsForm.GetToolName());
              return false;
          }
          else if (this.selectRangeControllerItemParamsRange.SelectedRange.GetColumnsCount() != 2)
          {
              Messages.ShowWarning(AddinImages.substring_tools_all_16_64, Localization.messages.msgSubstringRangeShouldBeTwoColumns, AddSubstringsForm.GetToolName());
              return false;
          }
          else
          {
              // Declared outside the try block so the empty-values check and the COM release after
              // it can still reach them.
              Microsoft.Office.Interop.Excel.Range dataRange = null;
              Microsoft.Office.Interop.Excel.Range paramsRange = null;
              try
              {
                  dataRange = this.selectRangeControllerItemDataRange.GetDataRange();
                  paramsRange = this.selectRangeControllerItemParamsRange.GetDataRange();
                  if (SubstringOperationsModule.DataRangeIsNotValid(dataRange, AddSubstringsForm.GetToolName()))
                  {
                      return false;
                  }
                  else if (SubstringOperationsModule.ParamsRangeIsNotValid(paramsRange, AddSubstringsForm.GetToolName()))
                  {
                      return false;
                  }
                  else if (ObroVik.AddIns.XL.adxRangeUtils.IsInSameWorksheet(dataRange, paramsRange) && ObroVik.AddIns.XL.adxRangeUtils.IsIntersected(dataRange, paramsRange))
                  {
                      Messages.ShowWarning(AddinImages.substring_tools_all_16_64, Localization.messages.msgCannotOverlap, AddSubstringsForm.GetToolName());
                      return false;
                  }
              }
              catch (EAdxExcelAddinException ex)
              {
                  AddinManager.Logger.AddException("validateRanges", ex);
                  if (ex is EAdxExcelAddinWarning)
                  {
                      Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, AddSubstringsForm.GetToolName());
                  }
                  else if (ex is EAdxExcelUtilsException && ((ex as EAdxExcelUtilsException).ErrorCode == 3))
                  {
                      Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, AddSubstringsForm.GetToolName());
                  }
                  else
                  {
                      throw;
                  }
                  return false;
              }

              // Fails only when both ranges hold no values; an empty source column with filled
              // substrings, or the reverse, still passes.
              if (adxRangeUtils.IsEmptyValuesRange(dataRange) && adxRangeUtils.IsEmptyValuesRange(paramsRange))
              {
                  Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningRangeContainsNOData, AddSubstringsForm.GetToolName());
                  return false;
              }
              // The COM references obtained above are released here, on the path that returns
              // true.
              if (dataRange != null)
              {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);
              }
              if (paramsRange != null)
              {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(paramsRange);
              }
              return true;
          }
      }

      /// <summary>
      /// Moves focus to OK, then runs the thread-info check in message mode once the dialog is
      /// visible.
      /// </summary>
      private void on_Shown(object sender, System.EventArgs e)
      {
          this.mainTemplate.ButtonOK.Focus();
          AdxThreadInfoCheck check = new AdxThreadInfoCheck(true);
          check.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Messages, DisplayModeParameters.Instance, true);
      }

      private void onButtonOK_Click(object sender, System.EventArgs e)
      {
          try
          {
              // The position is stored before validation, so the context carries the chosen
              // AddPlace even when validation then fails.
              this.context.addPlace = (AddPlace)this.comboBoxPosition.SelectedIndex;
              // The source range is selected and its workbook activated before validateRanges
              // runs.
              this.selectRangeControllerItemDataRange.SelectedRange.Select(false);
              this.selectRangeControllerItemDataRange.SelectedRange.ActivateWorkbook();
              if (!this.validateRanges())
              {
                  // Keeps the dialog open so the user can correct the ranges.
                  this.DialogResult = DialogResult.None;
                  return;
              }
              // Settings are persisted only for accepted input, and setting DialogResult to OK is
              // what closes the modal dialog.
              this.registrySave();
              this.DialogResult = DialogResult.OK;
          }
          catch (System.Exception ex)
          {
              AddinManager.Logger.AddException("onButtonOK_Click", ex);
              if (ex is EAdxExcelAddinWarning)
              {
                  Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, AddSubstringsForm.GetToolName());
              }
              else if (ex is EAdxExcelUtilsException && ((ex as EAdxExcelUtilsException).ErrorCode == 3))
              {
                  Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, AddSubstringsForm.GetToolName());
              }
              else
              {
                  Messages.ShowError(AddinImages.substring_tools_all_16_64, ex.Message, AddSubstringsForm.GetToolName());
              }
              adxUtils.WriteLine("@@@ " + ObroVik.SubstringOperations.Localization.strings.ProductNameExtractSubstrings + ": " + ex.Message, null);
          }
      }

      private void onButtonCancel_Click(object sender, System.EventArgs e)
      {
          this.Close();
      }

      private void checkBoxRemoveWithDelimeters_CheckedChanged(object sender, System.EventArgs e)
      {
      }

      /// <summary>
      /// Passes 1 for the source item and 2 for the substrings item, matching their OneColumn and
      /// TwoColumns select options and the two-column check in validateRanges.
      /// </summary>
      private void selectRangeController_ItemAddressChanging(object sender, ObroVik.AddIns.Controllers.AddressChangingEventArgs e)
      {
          if (e.Item == this.selectRangeControllerItemDataRange)
          {
              Utils.DoColumns(e, 1);
          }

          if (e.Item == this.selectRangeControllerItemParamsRange)
          {
              Utils.DoColumns(e, 2);
          }
      }

      /// <summary>
      /// After any address change, auto-expansion is switched off for both items.
      /// </summary>
      private void selectRangeController_ItemAddressChanged(object sender, ObroVik.AddIns.Controllers.AddressChangedEventArgs e)
      {
          this.selectRangeControllerItemDataRange.SelectOptions.AutoExpand = false;
          this.selectRangeControllerItemParamsRange.SelectOptions.AutoExpand = false;
      }

      /// <summary>
      /// Escape and the Cancel button both go through Close; when the result is Cancel, the
      /// controller puts back the range that was selected at start.
      /// </summary>
      private void AddSubstringsForm_FormClosed(object sender, FormClosedEventArgs e)
      {
          if (this.DialogResult == DialogResult.Cancel)
          {
              this.selectRangeController.RestoreStartRange();
          }
      }

      /// <summary>
      /// Disposing components also disposes the range controller and its two items, which were
      /// created with this container.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
          if (disposing && (components != null))
          {
              components.Dispose();
          }
          base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Designer layout; the source item is bound to textBoxFirstRange and the substrings item to
      /// textBoxSecondRange, and both controller items are owned by components.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSubstringsForm));
          this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
          this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
          this.labelSourceColumn = new ObroVik.AddIns.AdxControls.Label();
          this.textBoxSecondRange = new ObroVik.AddIns.AdxControls.TextBox();
          this.textBoxFirstRange = new ObroVik.AddIns.AdxControls.TextBox();
          this.labelSubstringsRange = new ObroVik.AddIns.AdxControls.Label();
          this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
          this.labelPosition = new ObroVik.AddIns.AdxControls.Label();
          this.comboBoxPosition = new ObroVik.AddIns.AdxControls.ComboBox();
          this.selectRangeDialog = new ObroVik.AddIns.XL.SelectRangeDialog();
          this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
          this.selectRangeControllerItemDataRange = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
          this.selectRangeControllerItemParamsRange = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
          this.mainTemplate.InnerPanel.SuspendLayout();
          this.panelMain.SuspendLayout();
          this.SuspendLayout();
          // 
          // mainTemplate
          // 
          this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
          this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
          this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
          this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
          this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
          this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 171);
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
          this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Inner;
          this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(380, 171);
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
          this.mainTemplate.Size = new System.Drawing.Size(380, 222);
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
          this.panelMain.Controls.Add(this.labelPosition);
          this.panelMain.Controls.Add(this.comboBoxPosition);
          this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
          this.panelMain.Location = new System.Drawing.Point(0, 0);
          this.panelMain.Margin = new System.Windows.Forms.Padding(0);
          this.panelMain.Name = "panelMain";
          this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
          this.panelMain.Size = new System.Drawing.Size(380, 171);
          this.panelMain.TabIndex = 0;
          // 
          // labelSourceColumn
          // 
          this.labelSourceColumn.AutoSize = true;
          this.labelSourceColumn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.labelSourceColumn.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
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
          this.textBoxSecondRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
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
          this.textBoxFirstRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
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
          this.labelSubstringsRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
          this.labelSubstringsRange.Location = new System.Drawing.Point(18, 52);
          this.labelSubstringsRange.Name = "labelSubstringsRange";
          this.labelSubstringsRange.Size = new System.Drawing.Size(98, 15);
          this.labelSubstringsRange.TabIndex = 22;
          this.labelSubstringsRange.Text = "#Substrings range:";
          // 
          // checkBoxCaseSensitive
          // 
          this.checkBoxCaseSensitive.AutoSize = true;
          this.checkBoxCaseSensitive.Location = new System.Drawing.Point(17, 124);
          this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
          this.checkBoxCaseSensitive.Size = new System.Drawing.Size(103, 19);
          this.checkBoxCaseSensitive.TabIndex = 13;
          this.checkBoxCaseSensitive.Text = "#Case-sensitive";
          this.checkBoxCaseSensitive.UseDefaultStyle = true;
          // 
          // labelPosition
          // 
          this.labelPosition.AutoSize = true;
          this.labelPosition.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.labelPosition.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
          this.labelPosition.Location = new System.Drawing.Point(18, 88);
          this.labelPosition.Name = "labelPosition";
          this.labelPosition.Size = new System.Drawing.Size(53, 15);
          this.labelPosition.TabIndex = 153;
          this.labelPosition.Text = "#Position:";
          // 
          // comboBoxPosition
          // 
          this.comboBoxPosition.AllowOnlyNumbers = false;
          this.comboBoxPosition.AllowPopupWhenTextChanged = true;
          this.comboBoxPosition.AutoResetErrorMode = true;
          this.comboBoxPosition.DescriptionWidthPercent = 65;
          this.comboBoxPosition.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
          this.comboBoxPosition.IsDropDown = true;
          this.comboBoxPosition.IsSymbolsTyping = false;
          this.comboBoxPosition.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxPosition.Items")));
          this.comboBoxPosition.Location = new System.Drawing.Point(133, 84);
          this.comboBoxPosition.MaxLength = 32767;
          this.comboBoxPosition.MaxPopupItemsCount = 10;
          this.comboBoxPosition.Name = "comboBoxPosition";
          this.comboBoxPosition.PasswordChar = '\0';
          this.comboBoxPosition.Placeholder = null;
          this.comboBoxPosition.SelectedIndex = -1;
          this.comboBoxPosition.ShowDropButton = true;
          this.comboBoxPosition.Size = new System.Drawing.Size(229, 24);
          this.comboBoxPosition.TabIndex = 12;
          this.comboBoxPosition.UseDefaultStyle = true;
          this.comboBoxPosition.Value = "";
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
          // AddSubstringsForm
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.ClientSize = new System.Drawing.Size(380, 222);
          this.Controls.Add(this.mainTemplate);
          this.Font = new System.Drawing.Font("Segoe UI", 9F);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.Name = "AddSubstringsForm";
          this.Text = "Substrings Operations";
          this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AddSubstringsForm_FormClosed);
          this.Shown += new System.EventHandler(this.on_Shown);
          this.mainTemplate.InnerPanel.ResumeLayout(false);
          this.panelMain.ResumeLayout(false);
          this.panelMain.PerformLayout();
          this.ResumeLayout(false);

      }

      #endregion

      /// <summary>
      /// Passes straight through to the floating form's own ShowDialogEx.
      /// </summary>
      DialogResult ICommonForm.ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport)
      {
          return base.ShowDialogEx(activeWindow, xlRangeSupport);
      }
  }
}
