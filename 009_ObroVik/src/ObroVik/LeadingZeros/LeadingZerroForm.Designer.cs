using AdxControls = ObroVik.AddIns.AdxControls;

namespace ObroVik.LeadingZeros
{
  partial class LeadingZerroForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
    private AdxControls.Panel panelMain;
    private AdxControls.TextBox textBoxRange;
    private AdxControls.CheckBoxBackup checkBoxBackup;
    private AdxControls.Label labelSelectRange;
    private AdxControls.LineSeparator lineTop;
    private AdxControls.LineSeparator lineCenter;
    private AdxControls.Label labelNumberOfDigits;
    private AdxControls.Spinner edNumberOfDigits;

    internal ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
    public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItem;
    private AdxControls.Button buttonGetMaxLength;
    private AdxControls.Label labelPleaseNoteText;
    private AdxControls.Label labelPleaseNote;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeadingZerroForm));
            this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelMain = new AdxControls.Panel();
            this.labelNumberOfDigits = new AdxControls.Label();
            this.edNumberOfDigits = new AdxControls.Spinner();
            this.lineCenter = new AdxControls.LineSeparator();
            this.lineTop = new AdxControls.LineSeparator();
            this.labelSelectRange = new AdxControls.Label();
            this.checkBoxBackup = new AdxControls.CheckBoxBackup();
            this.textBoxRange = new AdxControls.TextBox();
            this.buttonGetMaxLength = new AdxControls.Button();
            this.labelPleaseNoteText = new AdxControls.Label();
            this.labelPleaseNote = new AdxControls.Label();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 265);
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
            this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(386, 51);
            this.mainTemplate.BottomPanel.TabIndex = 5;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            // 
            // mainTemplate.InnerPanel
            // 
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.EnableOkButton = true;
            this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(4);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.PanelType = AdxControls.PanelType.OptionsDefault;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(386, 265);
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
            this.mainTemplate.Size = new System.Drawing.Size(386, 316);
            this.mainTemplate.TabIndex = 0;
            this.mainTemplate.Tag = "https://store.example/purchase/index.php?r1=purchase&r2=mcw&r3=nag";
            this.mainTemplate.TextOkButton = "Merge";
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_ButtonOK_Click);
            this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_ButtonCancel_Click);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.labelNumberOfDigits);
            this.panelMain.Controls.Add(this.edNumberOfDigits);
            this.panelMain.Controls.Add(this.lineCenter);
            this.panelMain.Controls.Add(this.lineTop);
            this.panelMain.Controls.Add(this.labelSelectRange);
            this.panelMain.Controls.Add(this.checkBoxBackup);
            this.panelMain.Controls.Add(this.textBoxRange);
            this.panelMain.Controls.Add(this.buttonGetMaxLength);
            this.panelMain.Controls.Add(this.labelPleaseNoteText);
            this.panelMain.Controls.Add(this.labelPleaseNote);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = AdxControls.PanelType.Default;
            this.panelMain.Size = new System.Drawing.Size(386, 265);
            this.panelMain.TabIndex = 2;
            // 
            // labelNumberOfDigits
            // 
            this.labelNumberOfDigits.AutoSize = true;
            this.labelNumberOfDigits.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelNumberOfDigits.LabelType = AdxControls.LabelType.BoldText;
            this.labelNumberOfDigits.Location = new System.Drawing.Point(18, 98);
            this.labelNumberOfDigits.Name = "labelNumberOfDigits";
            this.labelNumberOfDigits.Size = new System.Drawing.Size(93, 15);
            this.labelNumberOfDigits.TabIndex = 152;
            this.labelNumberOfDigits.Text = "Number of digits:";
            // 
            // edNumberOfDigits
            // 
            this.edNumberOfDigits.AllowDecimalValues = false;
            this.edNumberOfDigits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edNumberOfDigits.DecimalPlaces = 0;
            this.edNumberOfDigits.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.edNumberOfDigits.Location = new System.Drawing.Point(145, 94);
            this.edNumberOfDigits.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.edNumberOfDigits.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.edNumberOfDigits.Name = "edNumberOfDigits";
            this.edNumberOfDigits.SelectAllOnFocus = false;
            this.edNumberOfDigits.Size = new System.Drawing.Size(224, 24);
            this.edNumberOfDigits.TabIndex = 1;
            this.edNumberOfDigits.Text = "0";
            this.edNumberOfDigits.ThousandsSeparator = false;
            this.edNumberOfDigits.UseDefaultStyle = true;
            this.edNumberOfDigits.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.edNumberOfDigits.ValueChanged += new System.EventHandler(this.edNumberOfDigits_ValueChanged);
            // 
            // lineCenter
            // 
            this.lineCenter.Location = new System.Drawing.Point(12, 169);
            this.lineCenter.Name = "lineCenter";
            this.lineCenter.Size = new System.Drawing.Size(362, 1);
            this.lineCenter.TabIndex = 13;
            this.lineCenter.TabStop = false;
            this.lineCenter.UseDefaultStyle = true;
            // 
            // lineTop
            // 
            this.lineTop.Location = new System.Drawing.Point(6, 77);
            this.lineTop.Name = "lineTop";
            this.lineTop.Size = new System.Drawing.Size(374, 1);
            this.lineTop.TabIndex = 12;
            this.lineTop.TabStop = false;
            this.lineTop.UseDefaultStyle = true;
            // 
            // labelSelectRange
            // 
            this.labelSelectRange.AutoSize = true;
            this.labelSelectRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectRange.LabelType = AdxControls.LabelType.BoldText;
            this.labelSelectRange.Location = new System.Drawing.Point(18, 24);
            this.labelSelectRange.Name = "labelSelectRange";
            this.labelSelectRange.Size = new System.Drawing.Size(94, 15);
            this.labelSelectRange.TabIndex = 8;
            this.labelSelectRange.Text = "Select your range:";
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = AdxControls.AutoBackupActions.AskQuestionBeforeBackup;
            this.checkBoxBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = false;
            this.checkBoxBackup.Location = new System.Drawing.Point(145, 50);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(160, 19);
            this.checkBoxBackup.TabIndex = 8;
            this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.checkBoxBackup_SettingsChanged);
            // 
            // textBoxRange
            // 
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.AutoScroll = false;
            this.textBoxRange.ErrorMode = AdxControls.TextBoxErrorMode.None;
            this.textBoxRange.Location = new System.Drawing.Point(145, 20);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShortcutsEnabled = true;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(224, 24);
            this.textBoxRange.TabIndex = 0;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // buttonGetMaxLength
            // 
            this.buttonGetMaxLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGetMaxLength.Badge = -1;
            this.buttonGetMaxLength.BadgeImage = null;
            this.buttonGetMaxLength.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonGetMaxLength.ButtonType = AdxControls.ButtonType.FormButton;
            this.buttonGetMaxLength.DisabledBadgeImage = null;
            this.buttonGetMaxLength.DisabledImage = null;
            this.buttonGetMaxLength.DisabledImageSprite = null;
            this.buttonGetMaxLength.DisableTableStyle = false;
            this.buttonGetMaxLength.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonGetMaxLength.Image = null;
            this.buttonGetMaxLength.ImageSprite = null;
            this.buttonGetMaxLength.Location = new System.Drawing.Point(259, 130);
            this.buttonGetMaxLength.Name = "buttonGetMaxLength";
            this.buttonGetMaxLength.Size = new System.Drawing.Size(110, 24);
            this.buttonGetMaxLength.TabIndex = 6;
            this.buttonGetMaxLength.Text = "Get Max Length";
            this.buttonGetMaxLength.WithArrow = false;
            this.buttonGetMaxLength.Click += new System.EventHandler(this.buttonGetMaxLength_Click);
            // 
            // labelPleaseNoteText
            // 
            this.labelPleaseNoteText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelPleaseNoteText.LabelType = AdxControls.LabelType.BoldText;
            this.labelPleaseNoteText.Location = new System.Drawing.Point(24, 200);
            this.labelPleaseNoteText.Name = "labelPleaseNoteText";
            this.labelPleaseNoteText.Padding = new System.Windows.Forms.Padding(6, 18, 6, 0);
            this.labelPleaseNoteText.Size = new System.Drawing.Size(329, 50);
            this.labelPleaseNoteText.TabIndex = 0;
            this.labelPleaseNoteText.Text = "#Only numbers and text can be processed\r\nFor numbers, the number format will be " +
    "changed\r\nFor text values, leading zeros will be added to cell values";
            // 
            // labelPleaseNote
            // 
            this.labelPleaseNote.AutoSize = true;
            this.labelPleaseNote.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelPleaseNote.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPleaseNote.LabelType = AdxControls.LabelType.BoldText;
            this.labelPleaseNote.Location = new System.Drawing.Point(18, 180);
            this.labelPleaseNote.Name = "labelPleaseNote";
            this.labelPleaseNote.Padding = new System.Windows.Forms.Padding(6, 18, 6, 0);
            this.labelPleaseNote.Size = new System.Drawing.Size(70, 15);
            this.labelPleaseNote.TabIndex = 0;
            this.labelPleaseNote.Text = "#Please note:";
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.on_SelectRangeController_ItemAddressChanged);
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
            this.selectRangeControllerItem.IsInitial = true;
            this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = true;
            this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = false;
            this.selectRangeControllerItem.SelectOptions.AutoExpand = false;
            this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItem.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = true;
            this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = true;
            this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.OneCell = false;
            this.selectRangeControllerItem.SelectOptions.OneColumn = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = true;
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
            this.selectRangeControllerItem.ValidateOptions.MaxIntegerValue = 2147483647;
            this.selectRangeControllerItem.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // LeadingZerroForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(386, 316);
            this.Controls.Add(this.mainTemplate);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeadingZerroForm";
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
