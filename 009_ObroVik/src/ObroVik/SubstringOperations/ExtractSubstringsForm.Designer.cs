namespace ObroVik.SubstringOperations
{
    partial class ExtractSubstringsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AddIns.Templates.OptionsTemplate mainTemplate;
        private AddIns.AdxControls.Panel panelMain;
        private AddIns.AdxControls.Label labelSourceColumn;
        private AddIns.AdxControls.Label labelSubstringsRange;
        private AddIns.AdxControls.TextBox textBoxSecondRange;
        private AddIns.AdxControls.TextBox textBoxFirstRange;
        AddIns.AdxControls.ComboBox comboBoxSeparator;
        AddIns.XL.SelectRangeDialog selectRangeDialog;
        private AddIns.Controllers.SelectRangeController selectRangeController;
        public AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemDataRange;
        public AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemParamsRange;
        public AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
        private AddIns.AdxControls.ComboBox comboBoxCustomText;
        private AddIns.AdxControls.CheckBox checkBoxCustom;
        private AddIns.AdxControls.CheckBox checkBoxLineBreak;
        private AddIns.AdxControls.CheckBox checkBoxSemicolon;
        private AddIns.AdxControls.CheckBox checkBoxSpace;
        private AddIns.AdxControls.CheckBox checkBoxComma;
        public AddIns.AdxControls.CheckBox checkBoxExtractWithDelimeters;
        private AddIns.AdxControls.Label labelSplitWith;
        private AddIns.AdxControls.ComboBox comboBoxSplitWith;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractSubstringsForm));
            this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelMain = new AddIns.AdxControls.Panel();
            this.labelSourceColumn = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxSecondRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxFirstRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelSubstringsRange = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.comboBoxCustomText = new ObroVik.AddIns.AdxControls.ComboBox();
            this.checkBoxComma = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxLineBreak = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxSemicolon = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxSpace = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxCustom = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxExtractWithDelimeters = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelSplitWith = new ObroVik.AddIns.AdxControls.Label();
            this.comboBoxSplitWith = new ObroVik.AddIns.AdxControls.ComboBox();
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
            this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 170);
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
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Custom;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(380, 170);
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
            this.mainTemplate.Size = new System.Drawing.Size(380, 221);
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
            this.panelMain.Controls.Add(this.comboBoxCustomText);
            this.panelMain.Controls.Add(this.checkBoxComma);
            this.panelMain.Controls.Add(this.checkBoxLineBreak);
            this.panelMain.Controls.Add(this.checkBoxSemicolon);
            this.panelMain.Controls.Add(this.checkBoxSpace);
            this.panelMain.Controls.Add(this.checkBoxCustom);
            this.panelMain.Controls.Add(this.checkBoxExtractWithDelimeters);
            this.panelMain.Controls.Add(this.labelSplitWith);
            this.panelMain.Controls.Add(this.comboBoxSplitWith);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.SimpleWhiteBackgroundCustom;
            this.panelMain.Size = new System.Drawing.Size(380, 170);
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
            this.textBoxSecondRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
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
            this.textBoxFirstRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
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
            this.checkBoxCaseSensitive.TabIndex = 12;
            this.checkBoxCaseSensitive.Text = "#Case-sensitive";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            // 
            // comboBoxCustomText
            // 
            this.comboBoxCustomText.AllowOnlyNumbers = false;
            this.comboBoxCustomText.AllowPopupWhenTextChanged = true;
            this.comboBoxCustomText.AutoResetErrorMode = false;
            this.comboBoxCustomText.DescriptionWidthPercent = 65;
            this.comboBoxCustomText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
            this.comboBoxCustomText.IsDropDown = false;
            this.comboBoxCustomText.IsSymbolsTyping = true;
            this.comboBoxCustomText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxCustomText.Items")));
            this.comboBoxCustomText.Location = new System.Drawing.Point(211, 218);
            this.comboBoxCustomText.MaxLength = 255;
            this.comboBoxCustomText.MaxPopupItemsCount = 10;
            this.comboBoxCustomText.Name = "comboBoxCustomText";
            this.comboBoxCustomText.PasswordChar = '\0';
            this.comboBoxCustomText.Placeholder = null;
            this.comboBoxCustomText.SelectedIndex = -1;
            this.comboBoxCustomText.ShowDropButton = true;
            this.comboBoxCustomText.Size = new System.Drawing.Size(151, 24);
            this.comboBoxCustomText.TabIndex = 19;
            this.comboBoxCustomText.UseDefaultStyle = true;
            this.comboBoxCustomText.Value = "";
            this.comboBoxCustomText.Visible = false;
            // 
            // checkBoxComma
            // 
            this.checkBoxComma.AutoSize = true;
            this.checkBoxComma.Location = new System.Drawing.Point(46, 172);
            this.checkBoxComma.Name = "checkBoxComma";
            this.checkBoxComma.Size = new System.Drawing.Size(71, 19);
            this.checkBoxComma.TabIndex = 14;
            this.checkBoxComma.Text = "#Comma";
            this.checkBoxComma.UseDefaultStyle = true;
            this.checkBoxComma.Visible = false;
            // 
            // checkBoxLineBreak
            // 
            this.checkBoxLineBreak.AutoSize = true;
            this.checkBoxLineBreak.Location = new System.Drawing.Point(211, 172);
            this.checkBoxLineBreak.Name = "checkBoxLineBreak";
            this.checkBoxLineBreak.Size = new System.Drawing.Size(82, 19);
            this.checkBoxLineBreak.TabIndex = 17;
            this.checkBoxLineBreak.Text = "#Line break";
            this.checkBoxLineBreak.UseDefaultStyle = true;
            this.checkBoxLineBreak.Visible = false;
            // 
            // checkBoxSemicolon
            // 
            this.checkBoxSemicolon.AutoSize = true;
            this.checkBoxSemicolon.Location = new System.Drawing.Point(46, 220);
            this.checkBoxSemicolon.Name = "checkBoxSemicolon";
            this.checkBoxSemicolon.Size = new System.Drawing.Size(84, 19);
            this.checkBoxSemicolon.TabIndex = 16;
            this.checkBoxSemicolon.Text = "#Semicolon";
            this.checkBoxSemicolon.UseDefaultStyle = true;
            this.checkBoxSemicolon.Visible = false;
            // 
            // checkBoxSpace
            // 
            this.checkBoxSpace.AutoSize = true;
            this.checkBoxSpace.Location = new System.Drawing.Point(46, 196);
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.Size = new System.Drawing.Size(59, 19);
            this.checkBoxSpace.TabIndex = 15;
            this.checkBoxSpace.Text = "#Space";
            this.checkBoxSpace.UseDefaultStyle = true;
            this.checkBoxSpace.Visible = false;
            // 
            // checkBoxCustom
            // 
            this.checkBoxCustom.AutoSize = true;
            this.checkBoxCustom.Location = new System.Drawing.Point(211, 196);
            this.checkBoxCustom.Name = "checkBoxCustom";
            this.checkBoxCustom.Size = new System.Drawing.Size(73, 19);
            this.checkBoxCustom.TabIndex = 18;
            this.checkBoxCustom.Text = "#Custom:";
            this.checkBoxCustom.UseDefaultStyle = true;
            this.checkBoxCustom.Visible = false;
            this.checkBoxCustom.CheckedChanged += new System.EventHandler(this.checkBoxCustom_CheckedChanged);
            // 
            // checkBoxExtractWithDelimeters
            // 
            this.checkBoxExtractWithDelimeters.AutoSize = true;
            this.checkBoxExtractWithDelimeters.Location = new System.Drawing.Point(17, 148);
            this.checkBoxExtractWithDelimeters.Name = "checkBoxExtractWithDelimeters";
            this.checkBoxExtractWithDelimeters.Size = new System.Drawing.Size(158, 19);
            this.checkBoxExtractWithDelimeters.TabIndex = 13;
            this.checkBoxExtractWithDelimeters.Text = "#Remove with delimeters:";
            this.checkBoxExtractWithDelimeters.UseDefaultStyle = true;
            this.checkBoxExtractWithDelimeters.Visible = false;
            this.checkBoxExtractWithDelimeters.CheckedChanged += new System.EventHandler(this.checkBoxRemoveWithDelimeters_CheckedChanged);
            // 
            // labelSplitWith
            // 
            this.labelSplitWith.AutoSize = true;
            this.labelSplitWith.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSplitWith.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelSplitWith.Location = new System.Drawing.Point(18, 88);
            this.labelSplitWith.Name = "labelSplitWith";
            this.labelSplitWith.Size = new System.Drawing.Size(59, 15);
            this.labelSplitWith.TabIndex = 22;
            this.labelSplitWith.Text = "#Split with:";
            // 
            // comboBoxSplitWith
            // 
            this.comboBoxSplitWith.AllowOnlyNumbers = false;
            this.comboBoxSplitWith.AllowPopupWhenTextChanged = true;
            this.comboBoxSplitWith.AutoResetErrorMode = false;
            this.comboBoxSplitWith.DescriptionWidthPercent = 65;
            this.comboBoxSplitWith.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
            this.comboBoxSplitWith.IsDropDown = false;
            this.comboBoxSplitWith.IsSymbolsTyping = false;
            this.comboBoxSplitWith.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxSplitWith.Items")));
            this.comboBoxSplitWith.Location = new System.Drawing.Point(133, 84);
            this.comboBoxSplitWith.MaxLength = 255;
            this.comboBoxSplitWith.MaxPopupItemsCount = 10;
            this.comboBoxSplitWith.Name = "comboBoxSplitWith";
            this.comboBoxSplitWith.PasswordChar = '\0';
            this.comboBoxSplitWith.Placeholder = null;
            this.comboBoxSplitWith.SelectedIndex = -1;
            this.comboBoxSplitWith.ShowDropButton = true;
            this.comboBoxSplitWith.Size = new System.Drawing.Size(229, 24);
            this.comboBoxSplitWith.TabIndex = 19;
            this.comboBoxSplitWith.UseDefaultStyle = true;
            this.comboBoxSplitWith.Value = "";
            this.comboBoxSplitWith.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_ComboBoxSeparator_KeyDown);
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
            this.selectRangeControllerItemParamsRange.SelectOptions.OneColumn = true;
            this.selectRangeControllerItemParamsRange.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemParamsRange.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.SelectionChangeEventEnabled = false;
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
            // ExtractSubstringsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(380, 221);
            this.Controls.Add(this.mainTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExtractSubstringsForm";
            this.ShowInTaskbar = true;
            this.Text = "Substrings Operations";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExtractSubstringsForm_FormClosed);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
