using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlDataManager
{
  partial class AddText
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddText));
            this.checkBoxSkipBlanks = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxTextOnly = new ObroVik.AddIns.AdxControls.CheckBox();
            this.spinnerAfterChar = new ObroVik.AddIns.AdxControls.Spinner();
            this.comboBoxAfterChar = new ObroVik.AddIns.AdxControls.ComboBox();
            this.comboBoxAfterText = new ObroVik.AddIns.AdxControls.ComboBox();
            this.comboBoxBeforeText = new ObroVik.AddIns.AdxControls.ComboBox();
            this.comboBoxText = new ObroVik.AddIns.AdxControls.ComboBox();
            this.radioAfterChar = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioAfterText = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioBeforeText = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioEnd = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioBeginning = new ObroVik.AddIns.AdxControls.RadioButton();
            this.panelDisplayedText = new ObroVik.AddIns.AdxControls.Panel();
            this.labelProcessingMode = new ObroVik.AddIns.AdxControls.Label();
            this.radioCellValues = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioTextCells = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioDisplayedText = new ObroVik.AddIns.AdxControls.RadioButton();
            this.infoTip = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelPosition = new ObroVik.AddIns.AdxControls.Label();
            this.lableText = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.buttonAddText = new ObroVik.AddIns.AdxControls.Button();
            this.tableColumnPreview = new ObroVik.AddIns.AdxControls.TableColumn();
            this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.panelDisplayedText.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxSkipBlanks
            // 
            this.checkBoxSkipBlanks.AutoSize = true;
            this.checkBoxSkipBlanks.Location = new System.Drawing.Point(12, 289);
            this.checkBoxSkipBlanks.Name = "checkBoxSkipBlanks";
            this.checkBoxSkipBlanks.Size = new System.Drawing.Size(106, 19);
            this.checkBoxSkipBlanks.TabIndex = 10;
            this.checkBoxSkipBlanks.Text = "Skip empty cells";
            this.checkBoxSkipBlanks.UseDefaultStyle = true;
            this.checkBoxSkipBlanks.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxTextOnly
            // 
            this.checkBoxTextOnly.AutoSize = true;
            this.checkBoxTextOnly.Location = new System.Drawing.Point(132, 289);
            this.checkBoxTextOnly.Name = "checkBoxTextOnly";
            this.checkBoxTextOnly.Size = new System.Drawing.Size(136, 19);
            this.checkBoxTextOnly.TabIndex = 11;
            this.checkBoxTextOnly.Text = "Process only text cells";
            this.checkBoxTextOnly.UseDefaultStyle = true;
            this.checkBoxTextOnly.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // spinnerAfterChar
            // 
            this.spinnerAfterChar.AllowDecimalValues = false;
            this.spinnerAfterChar.DecimalPlaces = 0;
            this.spinnerAfterChar.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinnerAfterChar.Location = new System.Drawing.Point(132, 239);
            this.spinnerAfterChar.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.spinnerAfterChar.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinnerAfterChar.Name = "spinnerAfterChar";
            this.spinnerAfterChar.SelectAllOnFocus = false;
            this.spinnerAfterChar.Size = new System.Drawing.Size(51, 24);
            this.spinnerAfterChar.TabIndex = 8;
            this.spinnerAfterChar.Text = "1";
            this.spinnerAfterChar.ThousandsSeparator = false;
            this.spinnerAfterChar.UseDefaultStyle = true;
            this.spinnerAfterChar.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinnerAfterChar.ValueChanged += new System.EventHandler(this.onComboBox_TextChanged);
            // 
            // comboBoxAfterChar
            // 
            this.comboBoxAfterChar.AllowOnlyNumbers = false;
            this.comboBoxAfterChar.AllowPopupWhenTextChanged = true;
            this.comboBoxAfterChar.AutoResetErrorMode = true;
            this.comboBoxAfterChar.DescriptionWidthPercent = 65;
            this.comboBoxAfterChar.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
            this.comboBoxAfterChar.IsDropDown = true;
            this.comboBoxAfterChar.IsSymbolsTyping = false;
            this.comboBoxAfterChar.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxAfterChar.Items")));
            this.comboBoxAfterChar.Location = new System.Drawing.Point(189, 239);
            this.comboBoxAfterChar.MaxLength = 32767;
            this.comboBoxAfterChar.MaxPopupItemsCount = 10;
            this.comboBoxAfterChar.Name = "comboBoxAfterChar";
            this.comboBoxAfterChar.PasswordChar = '\0';
            this.comboBoxAfterChar.Placeholder = null;
            this.comboBoxAfterChar.SelectedIndex = 0;
            this.comboBoxAfterChar.ShowDropButton = true;
            this.comboBoxAfterChar.Size = new System.Drawing.Size(134, 24);
            this.comboBoxAfterChar.TabIndex = 9;
            this.comboBoxAfterChar.Text = "from the beginning";
            this.comboBoxAfterChar.UseDefaultStyle = true;
            this.comboBoxAfterChar.Value = "from the beginning";
            this.comboBoxAfterChar.ValueChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // comboBoxAfterText
            // 
            this.comboBoxAfterText.AllowOnlyNumbers = false;
            this.comboBoxAfterText.AllowPopupWhenTextChanged = true;
            this.comboBoxAfterText.AutoResetErrorMode = true;
            this.comboBoxAfterText.DescriptionWidthPercent = 65;
            this.comboBoxAfterText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
            this.comboBoxAfterText.IsDropDown = false;
            this.comboBoxAfterText.IsSymbolsTyping = false;
            this.comboBoxAfterText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxAfterText.Items")));
            this.comboBoxAfterText.Location = new System.Drawing.Point(132, 203);
            this.comboBoxAfterText.MaxLength = 255;
            this.comboBoxAfterText.MaxPopupItemsCount = 10;
            this.comboBoxAfterText.Name = "comboBoxAfterText";
            this.comboBoxAfterText.PasswordChar = '\0';
            this.comboBoxAfterText.Placeholder = null;
            this.comboBoxAfterText.SelectedIndex = -1;
            this.comboBoxAfterText.ShowDropButton = true;
            this.comboBoxAfterText.Size = new System.Drawing.Size(191, 24);
            this.comboBoxAfterText.TabIndex = 6;
            this.comboBoxAfterText.UseDefaultStyle = true;
            this.comboBoxAfterText.Value = "";
            this.comboBoxAfterText.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
            // 
            // comboBoxBeforeText
            // 
            this.comboBoxBeforeText.AllowOnlyNumbers = false;
            this.comboBoxBeforeText.AllowPopupWhenTextChanged = true;
            this.comboBoxBeforeText.AutoResetErrorMode = true;
            this.comboBoxBeforeText.DescriptionWidthPercent = 65;
            this.comboBoxBeforeText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
            this.comboBoxBeforeText.IsDropDown = false;
            this.comboBoxBeforeText.IsSymbolsTyping = false;
            this.comboBoxBeforeText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxBeforeText.Items")));
            this.comboBoxBeforeText.Location = new System.Drawing.Point(132, 167);
            this.comboBoxBeforeText.MaxLength = 255;
            this.comboBoxBeforeText.MaxPopupItemsCount = 10;
            this.comboBoxBeforeText.Name = "comboBoxBeforeText";
            this.comboBoxBeforeText.PasswordChar = '\0';
            this.comboBoxBeforeText.Placeholder = null;
            this.comboBoxBeforeText.SelectedIndex = -1;
            this.comboBoxBeforeText.ShowDropButton = true;
            this.comboBoxBeforeText.Size = new System.Drawing.Size(191, 24);
            this.comboBoxBeforeText.TabIndex = 4;
            this.comboBoxBeforeText.UseDefaultStyle = true;
            this.comboBoxBeforeText.Value = "";
            this.comboBoxBeforeText.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
            // 
            // comboBoxText
            // 
            this.comboBoxText.AllowOnlyNumbers = false;
            this.comboBoxText.AllowPopupWhenTextChanged = true;
            this.comboBoxText.AutoResetErrorMode = true;
            this.comboBoxText.DescriptionWidthPercent = 65;
            this.comboBoxText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
            this.comboBoxText.IsDropDown = false;
            this.comboBoxText.IsSymbolsTyping = false;
            this.comboBoxText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxText.Items")));
            this.comboBoxText.Location = new System.Drawing.Point(12, 25);
            this.comboBoxText.MaxLength = 16000;
            this.comboBoxText.MaxPopupItemsCount = 10;
            this.comboBoxText.Name = "comboBoxText";
            this.comboBoxText.PasswordChar = '\0';
            this.comboBoxText.Placeholder = null;
            this.comboBoxText.SelectedIndex = -1;
            this.comboBoxText.ShowDropButton = true;
            this.comboBoxText.Size = new System.Drawing.Size(311, 24);
            this.comboBoxText.TabIndex = 0;
            this.comboBoxText.UseDefaultStyle = true;
            this.comboBoxText.Value = "";
            this.comboBoxText.TextChanging += new ObroVik.AddIns.AdxControls.TextChangingEventHandler(this.comboBoxText_TextChanging);
            this.comboBoxText.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
            // 
            // radioAfterChar
            // 
            this.radioAfterChar.AutoSize = true;
            this.radioAfterChar.Location = new System.Drawing.Point(12, 241);
            this.radioAfterChar.Name = "radioAfterChar";
            this.radioAfterChar.Size = new System.Drawing.Size(112, 19);
            this.radioAfterChar.TabIndex = 7;
            this.radioAfterChar.Text = "After character #:";
            this.radioAfterChar.UseDefaultStyle = true;
            this.radioAfterChar.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioAfterText
            // 
            this.radioAfterText.AutoSize = true;
            this.radioAfterText.Location = new System.Drawing.Point(12, 205);
            this.radioAfterText.Name = "radioAfterText";
            this.radioAfterText.Size = new System.Drawing.Size(73, 19);
            this.radioAfterText.TabIndex = 5;
            this.radioAfterText.Text = "After text:";
            this.radioAfterText.UseDefaultStyle = true;
            this.radioAfterText.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioBeforeText
            // 
            this.radioBeforeText.AutoSize = true;
            this.radioBeforeText.Location = new System.Drawing.Point(12, 169);
            this.radioBeforeText.Name = "radioBeforeText";
            this.radioBeforeText.Size = new System.Drawing.Size(81, 19);
            this.radioBeforeText.TabIndex = 3;
            this.radioBeforeText.Text = "Before text:";
            this.radioBeforeText.UseDefaultStyle = true;
            this.radioBeforeText.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioEnd
            // 
            this.radioEnd.AutoSize = true;
            this.radioEnd.Location = new System.Drawing.Point(12, 133);
            this.radioEnd.Name = "radioEnd";
            this.radioEnd.Size = new System.Drawing.Size(76, 19);
            this.radioEnd.TabIndex = 2;
            this.radioEnd.Text = "At the end";
            this.radioEnd.UseDefaultStyle = true;
            this.radioEnd.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioBeginning
            // 
            this.radioBeginning.AutoSize = true;
            this.radioBeginning.Checked = true;
            this.radioBeginning.Location = new System.Drawing.Point(12, 97);
            this.radioBeginning.Name = "radioBeginning";
            this.radioBeginning.Size = new System.Drawing.Size(110, 19);
            this.radioBeginning.TabIndex = 1;
            this.radioBeginning.TabStop = true;
            this.radioBeginning.Text = "At the beginning";
            this.radioBeginning.UseDefaultStyle = true;
            this.radioBeginning.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // panelDisplayedText
            // 
            this.panelDisplayedText.Controls.Add(this.labelProcessingMode);
            this.panelDisplayedText.Controls.Add(this.radioCellValues);
            this.panelDisplayedText.Controls.Add(this.radioTextCells);
            this.panelDisplayedText.Controls.Add(this.radioDisplayedText);
            this.panelDisplayedText.Controls.Add(this.infoTip);
            this.panelDisplayedText.Location = new System.Drawing.Point(0, 332);
            this.panelDisplayedText.Name = "panelDisplayedText";
            this.panelDisplayedText.PanelType = ObroVik.AddIns.AdxControls.PanelType.Other;
            this.panelDisplayedText.Size = new System.Drawing.Size(303, 112);
            this.panelDisplayedText.TabIndex = 12;
            // 
            // labelProcessingMode
            // 
            this.labelProcessingMode.AutoSize = true;
            this.labelProcessingMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelProcessingMode.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelProcessingMode.Location = new System.Drawing.Point(12, 2);
            this.labelProcessingMode.Name = "labelProcessingMode";
            this.labelProcessingMode.Size = new System.Drawing.Size(43, 15);
            this.labelProcessingMode.TabIndex = 156;
            this.labelProcessingMode.Text = "Process:";
            // 
            // radioCellValues
            // 
            this.radioCellValues.AutoSize = true;
            this.radioCellValues.Location = new System.Drawing.Point(12, 26);
            this.radioCellValues.Name = "radioCellValues";
            this.radioCellValues.Size = new System.Drawing.Size(75, 19);
            this.radioCellValues.TabIndex = 14;
            this.radioCellValues.TabStop = true;
            this.radioCellValues.Text = "cell values";
            this.radioCellValues.UseDefaultStyle = true;
            this.radioCellValues.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioTextCells
            // 
            this.radioTextCells.AutoSize = true;
            this.radioTextCells.Location = new System.Drawing.Point(12, 56);
            this.radioTextCells.Name = "radioTextCells";
            this.radioTextCells.Size = new System.Drawing.Size(98, 19);
            this.radioTextCells.TabIndex = 15;
            this.radioTextCells.TabStop = true;
            this.radioTextCells.Text = "text cell values";
            this.radioTextCells.UseDefaultStyle = true;
            this.radioTextCells.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioDisplayedText
            // 
            this.radioDisplayedText.AutoSize = true;
            this.radioDisplayedText.Location = new System.Drawing.Point(12, 86);
            this.radioDisplayedText.Name = "radioDisplayedText";
            this.radioDisplayedText.Size = new System.Drawing.Size(94, 19);
            this.radioDisplayedText.TabIndex = 16;
            this.radioDisplayedText.TabStop = true;
            this.radioDisplayedText.Text = "displayed text";
            this.radioDisplayedText.UseDefaultStyle = true;
            this.radioDisplayedText.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // infoTip
            // 
            this.infoTip.AutoSize = true;
            this.infoTip.BindControl = this.labelProcessingMode;
            this.infoTip.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Default;
            this.infoTip.Location = new System.Drawing.Point(59, 2);
            this.infoTip.Name = "infoTip";
            this.infoTip.ShowTopLeft = false;
            this.infoTip.Size = new System.Drawing.Size(16, 16);
            this.infoTip.TabIndex = 167;
            this.infoTip.TabStop = false;
            // 
            // labelPosition
            // 
            this.labelPosition.AutoSize = true;
            this.labelPosition.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelPosition.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelPosition.Location = new System.Drawing.Point(12, 69);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(139, 15);
            this.labelPosition.TabIndex = 154;
            this.labelPosition.Text = "Select position in the cells:";
            // 
            // lableText
            // 
            this.lableText.AutoSize = true;
            this.lableText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lableText.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.lableText.Location = new System.Drawing.Point(12, 3);
            this.lableText.Name = "lableText";
            this.lableText.Size = new System.Drawing.Size(226, 15);
            this.lableText.TabIndex = 153;
            this.lableText.Text = "Add the following text in the selected cells:";
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Worksheet;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(12, 466);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
            this.checkBoxBackup.TabIndex = 18;
            this.checkBoxBackup.Text = "Back up worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // buttonAddText
            // 
            this.buttonAddText.Badge = -1;
            this.buttonAddText.BadgeImage = null;
            this.buttonAddText.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonAddText.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Action;
            this.buttonAddText.DisabledBadgeImage = null;
            this.buttonAddText.DisabledImage = null;
            this.buttonAddText.DisabledImageSprite = null;
            this.buttonAddText.DisableTableStyle = false;
            this.buttonAddText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonAddText.Image = null;
            this.buttonAddText.ImageSprite = null;
            this.buttonAddText.Location = new System.Drawing.Point(245, 466);
            this.buttonAddText.Name = "buttonAddText";
            this.buttonAddText.Size = new System.Drawing.Size(78, 24);
            this.buttonAddText.TabIndex = 19;
            this.buttonAddText.Tag = "1";
            this.buttonAddText.Text = "Add text";
            this.buttonAddText.WithArrow = false;
            this.buttonAddText.Click += new System.EventHandler(this.onButtonAddText_Click);
            // 
            // tableColumnPreview
            // 
            this.tableColumnPreview.AllowHighlightText = true;
            this.tableColumnPreview.AllowSort = false;
            this.tableColumnPreview.Caption = "Preview";
            this.tableColumnPreview.Checked = false;
            this.tableColumnPreview.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnPreview.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnPreview.FieldName = "Preview";
            this.tableColumnPreview.Fixed = false;
            this.tableColumnPreview.FullSizeButtons = false;
            this.tableColumnPreview.Image = null;
            this.tableColumnPreview.ImageSprite = null;
            this.tableColumnPreview.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnPreview.Items")));
            this.tableColumnPreview.MaxPopupItemsCount = 10;
            this.tableColumnPreview.MinimumWidth = 5;
            this.tableColumnPreview.NullValue = "";
            this.tableColumnPreview.ShowHeaderCheckBox = false;
            this.tableColumnPreview.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnPreview.Visible = true;
            this.tableColumnPreview.Width = 75;
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxCaseSensitive.Checked = true;
            this.checkBoxCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(12, 491);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 19);
            this.checkBoxCaseSensitive.TabIndex = 17;
            this.checkBoxCaseSensitive.Text = "Case-sensitive";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            this.checkBoxCaseSensitive.UseVisualStyleBackColor = false;
            // 
            // AddText
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.checkBoxCaseSensitive);
            this.Controls.Add(this.checkBoxSkipBlanks);
            this.Controls.Add(this.checkBoxTextOnly);
            this.Controls.Add(this.spinnerAfterChar);
            this.Controls.Add(this.comboBoxAfterChar);
            this.Controls.Add(this.comboBoxAfterText);
            this.Controls.Add(this.comboBoxBeforeText);
            this.Controls.Add(this.comboBoxText);
            this.Controls.Add(this.radioAfterChar);
            this.Controls.Add(this.radioAfterText);
            this.Controls.Add(this.radioBeforeText);
            this.Controls.Add(this.radioEnd);
            this.Controls.Add(this.radioBeginning);
            this.Controls.Add(this.panelDisplayedText);
            this.Controls.Add(this.labelPosition);
            this.Controls.Add(this.lableText);
            this.Controls.Add(this.checkBoxBackup);
            this.Controls.Add(this.buttonAddText);
            this.Name = "AddText";
            this.Size = new System.Drawing.Size(338, 587);
            this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
            this.panelDisplayedText.ResumeLayout(false);
            this.panelDisplayedText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private Button buttonAddText;
    private Label lableText;
    private Label labelPosition;
    private RadioButton radioBeginning;
    private RadioButton radioEnd;
    private RadioButton radioBeforeText;
    private RadioButton radioAfterText;
    private RadioButton radioAfterChar;
    private CheckBoxBackup checkBoxBackup;
    private CheckBox checkBoxTextOnly;
    private CheckBox checkBoxSkipBlanks;
    public Spinner spinnerAfterChar;
    private ComboBox comboBoxText;
    private ComboBox comboBoxBeforeText;
    private ComboBox comboBoxAfterText;
    private ComboBox comboBoxAfterChar;
    private TableColumn tableColumnPreview;
    private Label labelProcessingMode;
    private RadioButton radioCellValues;
    private RadioButton radioDisplayedText;
    private InfoTip infoTip;
    private Panel panelDisplayedText;
    private RadioButton radioTextCells;
    private CheckBox checkBoxCaseSensitive;
  }
}
