using System.Drawing;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlDataManager;

namespace ObroVik.AddIns.xlDataManager
{
    partial class SplitByMask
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

        private ObroVik.AddIns.AdxControls.ComboBox comboBoxMask;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipEnterDelimiters;
        private ObroVik.AddIns.AdxControls.Label labelEnterDelimiters;
        private ObroVik.AddIns.AdxControls.InfoTip infoTip;
        private ObroVik.AddIns.AdxControls.Label labelHowToSplit;
        private ObroVik.AddIns.AdxControls.RadioButton radioColumns;
        private ObroVik.AddIns.AdxControls.RadioButton radioRows;
        private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
        private ObroVik.AddIns.AdxControls.Button buttonSplit;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxDisplayedText;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitByMask));
            this.comboBoxMask = new ObroVik.AddIns.AdxControls.ComboBox();
            this.infoTipEnterDelimiters = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelEnterDelimiters = new ObroVik.AddIns.AdxControls.Label();
            this.infoTip = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelHowToSplit = new ObroVik.AddIns.AdxControls.Label();
            this.radioColumns = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioRows = new ObroVik.AddIns.AdxControls.RadioButton();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.buttonSplit = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxDisplayedText = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.SuspendLayout();
            // 
            // comboBoxMask
            // 
            this.comboBoxMask.AllowOnlyNumbers = false;
            this.comboBoxMask.AllowPopupWhenTextChanged = true;
            this.comboBoxMask.AutoResetErrorMode = true;
            this.comboBoxMask.DescriptionWidthPercent = 65;
            this.comboBoxMask.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.ReadOnly;
            this.comboBoxMask.IsDropDown = false;
            this.comboBoxMask.IsSymbolsTyping = false;
            this.comboBoxMask.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxMask.Items")));
            this.comboBoxMask.Location = new System.Drawing.Point(12, 22);
            this.comboBoxMask.MaxLength = 255;
            this.comboBoxMask.MaxPopupItemsCount = 10;
            this.comboBoxMask.Name = "comboBoxMask";
            this.comboBoxMask.PasswordChar = '\0';
            this.comboBoxMask.Placeholder = null;
            this.comboBoxMask.SelectedIndex = -1;
            this.comboBoxMask.ShowDropButton = true;
            this.comboBoxMask.Size = new System.Drawing.Size(306, 24);
            this.comboBoxMask.TabIndex = 172;
            this.comboBoxMask.UseDefaultStyle = true;
            this.comboBoxMask.Value = "";
            this.comboBoxMask.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
            this.comboBoxMask.Leave += new System.EventHandler(this.onComboBoxMask_Leave);
            // 
            // infoTipEnterDelimiters
            // 
            this.infoTipEnterDelimiters.AutoSize = true;
            this.infoTipEnterDelimiters.BindControl = this.labelEnterDelimiters;
            this.infoTipEnterDelimiters.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Action;
            this.infoTipEnterDelimiters.Location = new System.Drawing.Point(101, 2);
            this.infoTipEnterDelimiters.Name = "infoTipEnterDelimiters";
            this.infoTipEnterDelimiters.ShowTopLeft = false;
            this.infoTipEnterDelimiters.Size = new System.Drawing.Size(16, 16);
            this.infoTipEnterDelimiters.SuperTipImage = global::ObroVik.AddIns.xlDataManager.AddinImages.split_by_mask;
            this.infoTipEnterDelimiters.TabIndex = 174;
            this.infoTipEnterDelimiters.TabStop = false;
            // 
            // labelEnterDelimiters
            // 
            this.labelEnterDelimiters.AutoSize = true;
            this.labelEnterDelimiters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelEnterDelimiters.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelEnterDelimiters.Location = new System.Drawing.Point(12, 2);
            this.labelEnterDelimiters.Name = "labelEnterDelimiters";
            this.labelEnterDelimiters.Size = new System.Drawing.Size(85, 15);
            this.labelEnterDelimiters.TabIndex = 173;
            this.labelEnterDelimiters.Text = "Enter delimiters:";
            // 
            // infoTip
            // 
            this.infoTip.AutoSize = true;
            this.infoTip.BindControl = this.labelHowToSplit;
            this.infoTip.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Action;
            this.infoTip.Location = new System.Drawing.Point(150, 68);
            this.infoTip.Name = "infoTip";
            this.infoTip.ShowTopLeft = false;
            this.infoTip.Size = new System.Drawing.Size(16, 16);
            this.infoTip.SuperTipImage = global::ObroVik.AddIns.xlDataManager.AddinImages.choose_how_to_split_cells;
            this.infoTip.TabIndex = 181;
            this.infoTip.TabStop = false;
            // 
            // labelHowToSplit
            // 
            this.labelHowToSplit.AutoSize = true;
            this.labelHowToSplit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelHowToSplit.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelHowToSplit.Location = new System.Drawing.Point(12, 68);
            this.labelHowToSplit.Name = "labelHowToSplit";
            this.labelHowToSplit.Size = new System.Drawing.Size(134, 15);
            this.labelHowToSplit.TabIndex = 180;
            this.labelHowToSplit.Text = "Choose how to split cells:";
            // 
            // radioColumns
            // 
            this.radioColumns.AutoSize = true;
            this.radioColumns.Checked = true;
            this.radioColumns.Location = new System.Drawing.Point(12, 90);
            this.radioColumns.Name = "radioColumns";
            this.radioColumns.Size = new System.Drawing.Size(107, 19);
            this.radioColumns.TabIndex = 175;
            this.radioColumns.TabStop = true;
            this.radioColumns.Text = "Split to columns";
            this.radioColumns.UseDefaultStyle = true;
            this.radioColumns.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioRows
            // 
            this.radioRows.AutoSize = true;
            this.radioRows.Location = new System.Drawing.Point(12, 114);
            this.radioRows.Name = "radioRows";
            this.radioRows.Size = new System.Drawing.Size(86, 19);
            this.radioRows.TabIndex = 176;
            this.radioRows.Text = "Split to rows";
            this.radioRows.UseDefaultStyle = true;
            this.radioRows.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Text;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(12, 217);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
            this.checkBoxBackup.TabIndex = 278;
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
            this.buttonSplit.Location = new System.Drawing.Point(244, 217);
            this.buttonSplit.Name = "buttonSplit";
            this.buttonSplit.Size = new System.Drawing.Size(78, 24);
            this.buttonSplit.TabIndex = 279;
            this.buttonSplit.Tag = "1";
            this.buttonSplit.Text = "Split";
            this.buttonSplit.WithArrow = false;
            this.buttonSplit.Click += new System.EventHandler(this.onButtonSplit_Click);
            // 
            // checkBoxDisplayedText
            // 
            this.checkBoxDisplayedText.AutoSize = true;
            this.checkBoxDisplayedText.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayedText.Location = new System.Drawing.Point(12, 157);
            this.checkBoxDisplayedText.Name = "checkBoxDisplayedText";
            this.checkBoxDisplayedText.Size = new System.Drawing.Size(94, 19);
            this.checkBoxDisplayedText.TabIndex = 275;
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
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(12, 187);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 19);
            this.checkBoxCaseSensitive.TabIndex = 276;
            this.checkBoxCaseSensitive.Text = "Case-sensitive";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            this.checkBoxCaseSensitive.UseVisualStyleBackColor = false;
            // 
            // SplitByMask
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.checkBoxCaseSensitive);
            this.Controls.Add(this.checkBoxDisplayedText);
            this.Controls.Add(this.infoTip);
            this.Controls.Add(this.labelHowToSplit);
            this.Controls.Add(this.radioColumns);
            this.Controls.Add(this.radioRows);
            this.Controls.Add(this.checkBoxBackup);
            this.Controls.Add(this.buttonSplit);
            this.Controls.Add(this.comboBoxMask);
            this.Controls.Add(this.infoTipEnterDelimiters);
            this.Controls.Add(this.labelEnterDelimiters);
            this.Name = "SplitByMask";
            this.Size = new System.Drawing.Size(338, 296);
            this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
