#pragma warning disable 1591

namespace ObroVik.AddIns.xlDataManager {
    
    public partial class SplitByCharacter {
        
        private System.ComponentModel.IContainer components;
        
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxCustomText;
        
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxTreat;
        
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxCustom;
        
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxLineBreak;
        
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSemicolon;
        
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSpace;
        
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxComma;
        
        private ObroVik.AddIns.AdxControls.InfoTip infoTip;
        
        private ObroVik.AddIns.AdxControls.Label labelHowToSplit;
        
        private ObroVik.AddIns.AdxControls.RadioButton radioColumns;
        
        private ObroVik.AddIns.AdxControls.RadioButton radioRows;
        
        private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
        
        private ObroVik.AddIns.AdxControls.Button buttonSplit;

        private ObroVik.AddIns.AdxControls.CheckBox checkBoxKeepDelimiters;

        private ObroVik.AddIns.AdxControls.RadioButton radioAtTheEnd;

        private ObroVik.AddIns.AdxControls.RadioButton radioAtTheBeginning;
        private AdxControls.Panel panelKeepDelimeters;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxDisplayedText;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitByCharacter));
            this.comboBoxCustomText = new ObroVik.AddIns.AdxControls.ComboBox();
            this.checkBoxTreat = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxCustom = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxLineBreak = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxSemicolon = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxSpace = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxComma = new ObroVik.AddIns.AdxControls.CheckBox();
            this.infoTip = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelHowToSplit = new ObroVik.AddIns.AdxControls.Label();
            this.radioColumns = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioRows = new ObroVik.AddIns.AdxControls.RadioButton();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.buttonSplit = new ObroVik.AddIns.AdxControls.Button();
            this.panelKeepDelimeters = new ObroVik.AddIns.AdxControls.Panel();
            this.checkBoxKeepDelimiters = new ObroVik.AddIns.AdxControls.CheckBox();
            this.radioAtTheEnd = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioAtTheBeginning = new ObroVik.AddIns.AdxControls.RadioButton();
            this.checkBoxDisplayedText = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.panelKeepDelimeters.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxCustomText
            // 
            this.comboBoxCustomText.AllowOnlyNumbers = false;
            this.comboBoxCustomText.AllowPopupWhenTextChanged = true;
            this.comboBoxCustomText.AutoResetErrorMode = false;
            this.comboBoxCustomText.DescriptionWidthPercent = 65;
            this.comboBoxCustomText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.comboBoxCustomText.IsDropDown = false;
            this.comboBoxCustomText.IsSymbolsTyping = true;
            this.comboBoxCustomText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxCustomText.Items")));
            this.comboBoxCustomText.Location = new System.Drawing.Point(176, 46);
            this.comboBoxCustomText.MaxLength = 255;
            this.comboBoxCustomText.MaxPopupItemsCount = 10;
            this.comboBoxCustomText.Name = "comboBoxCustomText";
            this.comboBoxCustomText.PasswordChar = '\0';
            this.comboBoxCustomText.Placeholder = null;
            this.comboBoxCustomText.SelectedIndex = -1;
            this.comboBoxCustomText.ShowDropButton = true;
            this.comboBoxCustomText.Size = new System.Drawing.Size(147, 24);
            this.comboBoxCustomText.TabIndex = 13;
            this.comboBoxCustomText.UseDefaultStyle = true;
            this.comboBoxCustomText.Value = "";
            this.comboBoxCustomText.TextChanging += new ObroVik.AddIns.AdxControls.TextChangingEventHandler(this.onComboBox_TextChanging);
            this.comboBoxCustomText.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
            // 
            // checkBoxTreat
            // 
            this.checkBoxTreat.AutoSize = true;
            this.checkBoxTreat.Location = new System.Drawing.Point(12, 90);
            this.checkBoxTreat.Name = "checkBoxTreat";
            this.checkBoxTreat.Size = new System.Drawing.Size(205, 19);
            this.checkBoxTreat.TabIndex = 14;
            this.checkBoxTreat.Text = "Treat consecutive delimiters as one";
            this.checkBoxTreat.UseDefaultStyle = true;
            this.checkBoxTreat.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxCustom
            // 
            this.checkBoxCustom.AutoSize = true;
            this.checkBoxCustom.Location = new System.Drawing.Point(176, 24);
            this.checkBoxCustom.Name = "checkBoxCustom";
            this.checkBoxCustom.Size = new System.Drawing.Size(66, 19);
            this.checkBoxCustom.TabIndex = 12;
            this.checkBoxCustom.Text = "Custom:";
            this.checkBoxCustom.UseDefaultStyle = true;
            this.checkBoxCustom.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxLineBreak
            // 
            this.checkBoxLineBreak.AutoSize = true;
            this.checkBoxLineBreak.Location = new System.Drawing.Point(176, 0);
            this.checkBoxLineBreak.Name = "checkBoxLineBreak";
            this.checkBoxLineBreak.Size = new System.Drawing.Size(75, 19);
            this.checkBoxLineBreak.TabIndex = 11;
            this.checkBoxLineBreak.Text = "Line break";
            this.checkBoxLineBreak.UseDefaultStyle = true;
            this.checkBoxLineBreak.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxSemicolon
            // 
            this.checkBoxSemicolon.AutoSize = true;
            this.checkBoxSemicolon.Location = new System.Drawing.Point(12, 48);
            this.checkBoxSemicolon.Name = "checkBoxSemicolon";
            this.checkBoxSemicolon.Size = new System.Drawing.Size(77, 19);
            this.checkBoxSemicolon.TabIndex = 10;
            this.checkBoxSemicolon.Text = "Semicolon";
            this.checkBoxSemicolon.UseDefaultStyle = true;
            this.checkBoxSemicolon.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxSpace
            // 
            this.checkBoxSpace.AutoSize = true;
            this.checkBoxSpace.Location = new System.Drawing.Point(12, 24);
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.Size = new System.Drawing.Size(52, 19);
            this.checkBoxSpace.TabIndex = 9;
            this.checkBoxSpace.Text = "Space";
            this.checkBoxSpace.UseDefaultStyle = true;
            this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxComma
            // 
            this.checkBoxComma.AutoSize = true;
            this.checkBoxComma.Location = new System.Drawing.Point(12, 0);
            this.checkBoxComma.Name = "checkBoxComma";
            this.checkBoxComma.Size = new System.Drawing.Size(64, 19);
            this.checkBoxComma.TabIndex = 8;
            this.checkBoxComma.Text = "Comma";
            this.checkBoxComma.UseDefaultStyle = true;
            this.checkBoxComma.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // infoTip
            // 
            this.infoTip.AutoSize = true;
            this.infoTip.BindControl = this.labelHowToSplit;
            this.infoTip.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Default;
            this.infoTip.Location = new System.Drawing.Point(150, 221);
            this.infoTip.Name = "infoTip";
            this.infoTip.ShowTopLeft = false;
            this.infoTip.Size = new System.Drawing.Size(16, 16);
            this.infoTip.SuperTipImage = AddinImages.choose_how_to_split_cells;
            this.infoTip.TabIndex = 177;
            this.infoTip.TabStop = false;
            // 
            // labelHowToSplit
            // 
            this.labelHowToSplit.AutoSize = true;
            this.labelHowToSplit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelHowToSplit.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelHowToSplit.Location = new System.Drawing.Point(12, 221);
            this.labelHowToSplit.Name = "labelHowToSplit";
            this.labelHowToSplit.Size = new System.Drawing.Size(134, 15);
            this.labelHowToSplit.TabIndex = 176;
            this.labelHowToSplit.Text = "Choose how to split cells:";
            // 
            // radioColumns
            // 
            this.radioColumns.AutoSize = true;
            this.radioColumns.Checked = true;
            this.radioColumns.Location = new System.Drawing.Point(12, 243);
            this.radioColumns.Name = "radioColumns";
            this.radioColumns.Size = new System.Drawing.Size(107, 19);
            this.radioColumns.TabIndex = 171;
            this.radioColumns.TabStop = true;
            this.radioColumns.Text = "Split to columns";
            this.radioColumns.UseDefaultStyle = true;
            this.radioColumns.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioRows
            // 
            this.radioRows.AutoSize = true;
            this.radioRows.Location = new System.Drawing.Point(12, 267);
            this.radioRows.Name = "radioRows";
            this.radioRows.Size = new System.Drawing.Size(86, 19);
            this.radioRows.TabIndex = 172;
            this.radioRows.Text = "Split to rows";
            this.radioRows.UseDefaultStyle = true;
            this.radioRows.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Worksheet;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(12, 370);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
            this.checkBoxBackup.TabIndex = 174;
            this.checkBoxBackup.TabStop = false;
            this.checkBoxBackup.Text = "Back up worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // buttonSplit
            // 
            this.buttonSplit.Badge = -1;
            this.buttonSplit.BadgeImage = null;
            this.buttonSplit.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSplit.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            this.buttonSplit.DisabledBadgeImage = null;
            this.buttonSplit.DisabledImage = null;
            this.buttonSplit.DisabledImageSprite = null;
            this.buttonSplit.DisableTableStyle = false;
            this.buttonSplit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonSplit.Image = null;
            this.buttonSplit.ImageSprite = null;
            this.buttonSplit.Location = new System.Drawing.Point(245, 370);
            this.buttonSplit.Name = "buttonSplit";
            this.buttonSplit.Size = new System.Drawing.Size(78, 24);
            this.buttonSplit.TabIndex = 175;
            this.buttonSplit.Tag = "1";
            this.buttonSplit.Text = "Split";
            this.buttonSplit.WithArrow = false;
            this.buttonSplit.Click += new System.EventHandler(this.onButtonSplit_Click);
            // 
            // panelKeepDelimeters
            // 
            this.panelKeepDelimeters.Controls.Add(this.checkBoxKeepDelimiters);
            this.panelKeepDelimeters.Controls.Add(this.radioAtTheEnd);
            this.panelKeepDelimeters.Controls.Add(this.radioAtTheBeginning);
            this.panelKeepDelimeters.Location = new System.Drawing.Point(0, 120);
            this.panelKeepDelimeters.Name = "panelKeepDelimeters";
            this.panelKeepDelimeters.PanelType = ObroVik.AddIns.AdxControls.PanelType.Gray;
            this.panelKeepDelimeters.Size = new System.Drawing.Size(338, 84);
            this.panelKeepDelimeters.TabIndex = 15;
            // 
            // checkBoxKeepDelimiters
            // 
            this.checkBoxKeepDelimiters.AutoSize = true;
            this.checkBoxKeepDelimiters.Location = new System.Drawing.Point(12, 12);
            this.checkBoxKeepDelimiters.Name = "checkBoxKeepDelimiters";
            this.checkBoxKeepDelimiters.Size = new System.Drawing.Size(193, 19);
            this.checkBoxKeepDelimiters.TabIndex = 16;
            this.checkBoxKeepDelimiters.Text = "Keep delimiters in resulting cells:";
            this.checkBoxKeepDelimiters.UseDefaultStyle = true;
            this.checkBoxKeepDelimiters.CheckedChanged += new System.EventHandler(this.checkBoxKeepDelimiters_CheckedChanged);
            // 
            // radioAtTheEnd
            // 
            this.radioAtTheEnd.AutoSize = true;
            this.radioAtTheEnd.Location = new System.Drawing.Point(35, 60);
            this.radioAtTheEnd.Name = "radioAtTheEnd";
            this.radioAtTheEnd.Size = new System.Drawing.Size(76, 19);
            this.radioAtTheEnd.TabIndex = 18;
            this.radioAtTheEnd.Text = "At the end";
            this.radioAtTheEnd.UseDefaultStyle = true;
            // 
            // radioAtTheBeginning
            // 
            this.radioAtTheBeginning.AutoSize = true;
            this.radioAtTheBeginning.Checked = true;
            this.radioAtTheBeginning.Location = new System.Drawing.Point(35, 36);
            this.radioAtTheBeginning.Name = "radioAtTheBeginning";
            this.radioAtTheBeginning.Size = new System.Drawing.Size(110, 19);
            this.radioAtTheBeginning.TabIndex = 17;
            this.radioAtTheBeginning.TabStop = true;
            this.radioAtTheBeginning.Text = "At the beginning";
            this.radioAtTheBeginning.UseDefaultStyle = true;
            // 
            // checkBoxDisplayedText
            // 
            this.checkBoxDisplayedText.AutoSize = true;
            this.checkBoxDisplayedText.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayedText.Location = new System.Drawing.Point(12, 310);
            this.checkBoxDisplayedText.Name = "checkBoxDisplayedText";
            this.checkBoxDisplayedText.Size = new System.Drawing.Size(94, 19);
            this.checkBoxDisplayedText.TabIndex = 172;
            this.checkBoxDisplayedText.Text = "Displayed text";
            this.checkBoxDisplayedText.UseDefaultStyle = true;
            this.checkBoxDisplayedText.UseVisualStyleBackColor = false;
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxCaseSensitive.Checked = true;
            this.checkBoxCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(12, 340);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 19);
            this.checkBoxCaseSensitive.TabIndex = 173;
            this.checkBoxCaseSensitive.Text = "Case-sensitive";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            this.checkBoxCaseSensitive.UseVisualStyleBackColor = false;
            this.checkBoxCaseSensitive.CheckedChanged += new System.EventHandler(this.checkBoxCaseSensitive_CheckedChanged);
            // 
            // SplitByCharacter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.checkBoxCaseSensitive);
            this.Controls.Add(this.checkBoxDisplayedText);
            this.Controls.Add(this.panelKeepDelimeters);
            this.Controls.Add(this.infoTip);
            this.Controls.Add(this.labelHowToSplit);
            this.Controls.Add(this.radioColumns);
            this.Controls.Add(this.radioRows);
            this.Controls.Add(this.checkBoxBackup);
            this.Controls.Add(this.buttonSplit);
            this.Controls.Add(this.comboBoxCustomText);
            this.Controls.Add(this.checkBoxTreat);
            this.Controls.Add(this.checkBoxCustom);
            this.Controls.Add(this.checkBoxLineBreak);
            this.Controls.Add(this.checkBoxSemicolon);
            this.Controls.Add(this.checkBoxSpace);
            this.Controls.Add(this.checkBoxComma);
            this.Name = "SplitByCharacter";
            this.Size = new System.Drawing.Size(338, 400);
            this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
            this.panelKeepDelimeters.ResumeLayout(false);
            this.panelKeepDelimeters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
#pragma warning restore 1591
