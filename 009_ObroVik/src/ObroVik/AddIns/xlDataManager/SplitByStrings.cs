/*
 * A tab panel where the user enters split strings one per line, picks columns or rows, and sets
 * options for delimiter placement, displayed text and case sensitivity before splitting the
 * selected range. The constructor builds the controls, applies localized captions, restores
 * options from owner.RegOptions and subscribes to auto-backup changes. Checkbox and radio changes
 * write every option back to RegOptions and then refresh which controls are enabled. The
 * loadSettingsInProgress flag stops those writes while LoadSettings is still assigning control
 * values. Clicking Split turns the current control state into a SplitTextOperation and passes it
 * to SplitTextOperation.processData.
 */
#define TRACE

using Ixnenex.Common.Threading;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using static ObroVik.AddIns.Common.AutoBackup;
using static ObroVik.AddIns.Common.Extensions;
using ObroVik.AddIns.Common.RegEx;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlDataManager.Localization;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Button = ObroVik.AddIns.AdxControls.Button;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using Label = ObroVik.AddIns.AdxControls.Label;
using RadioButton = ObroVik.AddIns.AdxControls.RadioButton;
using TextBox = ObroVik.AddIns.AdxControls.TextBox;

namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SplitByStrings : TabPanel
    {
        /// <summary>
        /// Set only for the duration of LoadSettings. Assigning radioColumns.Checked there fires
        /// onCheckBox_CheckedChanged, and without this flag SaveSettings would write the
        /// not-yet-loaded text box and checkboxes back over the stored values.
        /// </summary>
        private bool loadSettingsInProgress = false;
        /// <summary>
        /// When true, edits to the strings box skip the enabled-state refresh in
        /// onComboBox_TextChanged.
        /// </summary>
        private bool forceChangeText = false;

        #region Constructors

        internal override string HelpTopic
        {
            get { return strings.SplitByStringsHelpTopic; }
        }

        internal override Icon TabIcon
        {
            get
            {
                // A new icon is created on every read, sized 16 pixels square after DPI scaling.
                return new Icon(AddinImages.split_by_strings_all_16_112, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
            }
        }

        public SplitByStrings(DataManagerControl template)
            : base(template, ProcessAction.SplitByStrings)
        {
            InitializeComponent();

            // Workbook auto-backup is offered only when both the add-in-level switch and the
            // stored auto-backup setting are on.
            checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;

            infoTip.SuperTipImageSprite = AddinDPISprites.Choose_how_to_split_cells;
            infoTipEnterStrings.SuperTipImageSprite = AddinDPISprites.Split_by_strings;

            // Runs after InitializeComponent so the localized captions replace the designer's
            // English texts, and before LoadSettings, which needs the controls to exist.
            applyLanguage();
            DPIUtils.RelocateDPIManually(this, true);
            LoadSettings(owner.RegOptions);
            AutoBackup.OnAutoBackupSettingsChanged += OnAutoBackupSettingsChanged;
        }
        /// <summary>
        /// Called on a global auto-backup change; re-reads the enabled state and reapplies the
        /// backup action stored for this tab.
        /// </summary>
        private void OnAutoBackupSettingsChanged()
        {
            checkBoxBackup.EnableWorkbookAutoBackup = AutoBackup.Enabled;
            checkBoxBackup.Action = owner.RegOptions.SplitTextBackupAction;
        }
        internal override System.Drawing.Size DpiDefaultSize
        {
            get
            {
                return new System.Drawing.Size(DPIUtils.GetDPISize(DPI, 338), DPIUtils.GetDPISize(DPI, 290));
            }
        }
        private void applyLanguage()
        {
            checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
            buttonSplit.Text = ui.bSplitText;
            labelHowToSplit.Text = ui.lHowToSplit;
            radioColumns.Text = ui.rColumns;
            radioRows.Text = ui.rRows;
            labelEnterStrings.Text = ui.lEnterStrings;
            checkBoxDisplayedText.Text = ui.chbDisplayText;
            checkBoxCaseSensitive.Text = ui.chbCaseSensitive;
        }

        #endregion Constructors

        #region Event Handlers

        internal override void ChangeSizes()
        {
            try
            {
                SuspendLayout();
                int defaultRightIndent = DPIUtils.GetDefaultPanelRightIndent(DPI);
                // The text box stretches from its left offset to the content edge minus the right
                // indent; with ContentWidth 338, X 12 and an indent of 20 it becomes 306 wide.
                textBoxStrings.Size = new Size((owner.ContentWidth - textBoxStrings.Location.X - defaultRightIndent), textBoxStrings.Height);
                if (owner != null)
                    owner.UpdateAutoScrollSize();
            }
            finally
            {
                ResumeLayout();
            }
        }
        /// <summary>
        /// Focuses the text box when Split is disabled, which happens when no strings are entered
        /// yet.
        /// </summary>
        internal override void ShownFocus()
        {
            if (buttonSplit.Enabled)
                buttonSplit.Focus();
            else
                textBoxStrings.Focus();
        }
        internal override void ValidatePane(AdxThreadInfo thr)
        {
            // An unactivated copy with no trial days left keeps Split disabled; otherwise normal
            // enablement rules apply.
            if (!thr.ActivatedVersion && thr.TrialDays <= 0)
            {
                buttonSplit.Enabled = false;
            }
            else
            {
                UpdateControls(1);
            }
        }

        #endregion Event Handlers

        #region Methods

        internal override void UpdateControls(int value)
        {
            var isEnabled = true;

            // Split is enabled for any non-empty text. Text made only of line breaks still enables
            // it, although getOperation then yields an empty Strings array.
            if (string.IsNullOrEmpty(textBoxStrings.Text))
            {
                isEnabled = false;
            }

            buttonSplit.Enabled = isEnabled;
            // The position radios are usable only while keeping delimiters is checked.
            radioAtTheBeginning.Enabled = checkBoxKeepDelimiters.Checked;
            radioAtTheEnd.Enabled = checkBoxKeepDelimiters.Checked;
        }

        internal override void SetActionButton()
        {
            if (owner == null)
                return;

            // Sizes are recomputed before the owner takes over the button layout.
            on_SizeChanged(this, EventArgs.Empty);

            owner.ActionButton = buttonSplit;
            owner.ActionButtonParent = this;
            owner.ControlBeforeActionButtonOnLeft = true;
            // The owner lays out buttonSplit with checkBoxBackup placed to its left.
            owner.ControlBeforeActionButton = checkBoxBackup;

            buttonSplit.Focus();
        }

        #region Process

        private SplitTextOperation.DelimitersBehaviour KeepDelimeters
        {
            get
            {
                // Unchecked maps to Lost, beginning to BeforeText and end to AfterText. If neither
                // radio is checked the result is also Lost, but LoadSettings makes sure one of
                // them is selected.
                if (checkBoxKeepDelimiters.Checked)
                    return radioAtTheBeginning.Checked ? SplitTextOperation.DelimitersBehaviour.BeforeText
                        : radioAtTheEnd.Checked ? SplitTextOperation.DelimitersBehaviour.AfterText : SplitTextOperation.DelimitersBehaviour.Lost;
                return SplitTextOperation.DelimitersBehaviour.Lost;
            }
        }

        private SplitTextOperation getOperation()
        {
            var operation = new SplitTextOperation(owner.selectRangeControllerItem, this);

            operation.Method = SplitTextOperation.SplitMethod.ByStrings;
            // Each non-empty line becomes one delimiter, so "a\r\n\r\nb" gives ["a","b"] when
            // NewLine is "\r\n". Lines that contain only spaces are kept.
            operation.Strings = textBoxStrings.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            operation.Direction = radioColumns.Checked ? SplitTextOperation.SplitDirection.Columns : SplitTextOperation.SplitDirection.Rows;
            operation.KeepDelimiters = KeepDelimeters;
            operation.isHandleDisplayedText = checkBoxDisplayedText.Checked;
            operation.CaseSensitive = checkBoxCaseSensitive.Checked;
            // Runs of consecutive delimiters are always merged; there is no control for this
            // option.
            operation.TreatSeveralDelimitersAsOne = true;

            return operation;
        }

        #endregion Process

        internal override void SaveSettings(adxRegistry regOptions)
        {
            if (loadSettingsInProgress)
                return;

            // Direction is stored as 0 for columns and 1 for rows, the same encoding LoadSettings
            // reads back.
            regOptions.splitDirectionMethod = radioColumns.Checked ? 0 : 1;
            regOptions.edStrings = textBoxStrings.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            regOptions.SplitTextBackupChecked = checkBoxBackup.Checked;
            regOptions.SplitTextBackupAction = checkBoxBackup.Action;
            regOptions.KeepDelimitersStrings = checkBoxKeepDelimiters.Checked;
            regOptions.KeepDelimitersAtTheBeginningStrings = radioAtTheBeginning.Checked;
            regOptions.KeepDelimitersAtTheEndStrings = radioAtTheEnd.Checked;
            regOptions.SplitTexDisplayedTextChecked = checkBoxDisplayedText.Checked;
            regOptions.SplitTextCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
        }

        internal override void LoadSettings(adxRegistry regOptions)
        {
            loadSettingsInProgress = true;

            var splitMethod = regOptions.splitMethod;
            radioColumns.Checked = regOptions.splitDirectionMethod == 0;
            radioRows.Checked = regOptions.splitDirectionMethod == 1;

            // A null stored list leaves the text box as it is.
            if (regOptions.edStrings != null)
                textBoxStrings.Text = string.Join(Environment.NewLine, regOptions.edStrings);
            checkBoxBackup.Checked = regOptions.SplitTextBackupChecked;
            checkBoxBackup.Action = regOptions.SplitTextBackupAction;
            checkBoxKeepDelimiters.Checked = regOptions.KeepDelimitersStrings;
            radioAtTheBeginning.Checked = regOptions.KeepDelimitersAtTheBeginningStrings;
            radioAtTheEnd.Checked = regOptions.KeepDelimitersAtTheEndStrings;

            // Falls back to "at the end" so that exactly one position is selected.
            if (!radioAtTheBeginning.Checked && !radioAtTheEnd.Checked)
                radioAtTheEnd.Checked = true;

            checkBoxDisplayedText.Checked = regOptions.SplitTexDisplayedTextChecked;
            checkBoxCaseSensitive.Checked = regOptions.SplitTextCaseSensitiveChecked;

            // Runs while the guard is still set, so refreshing the controls cannot trigger a save.
            UpdateControls(0);

            loadSettingsInProgress = false;
        }
        #endregion Methods

        #region Event Handlers

        private void on_SizeChanged(object sender, System.EventArgs e)
        {
            ChangeSizes();
        }
        /// <summary>
        /// Shared by both direction radios and checkBoxBackup.SettingsChanged. Switching direction
        /// fires it once for each radio, saving twice.
        /// </summary>
        private void onCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings(owner.RegOptions);
            UpdateControls(0);
        }

        /// <summary>
        /// Text edits only refresh enabled state. The strings are stored the next time some other
        /// setting changes and triggers SaveSettings.
        /// </summary>
        private void onComboBox_TextChanged(object sender, EventArgs e)
        {
            if (forceChangeText)
                return;

            UpdateControls(0);
        }
        private void onButtonSplit_Click(object sender, EventArgs e)
        {
            // A fresh operation is built from the controls at click time, so the state on screen
            // is what runs.
            SplitTextOperation.processData(getOperation(), this, owner, dataManager, checkBoxBackup);
        }

        private void checkBoxKeepDelimiters_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings(owner.RegOptions);
            UpdateControls(0);
        }

        #endregion Event Handlers

        #region Control Builder Generated Code

        /// <summary>
        /// Required by the Control Builder
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox textBoxStrings;
        private InfoTip infoTipEnterStrings;
        private Label labelEnterStrings;
        private InfoTip infoTip;
        private Label labelHowToSplit;
        private RadioButton radioColumns;
        private RadioButton radioRows;
        private CheckBoxBackup checkBoxBackup;
        private Button buttonSplit;
        /// <summary>
        /// Groups the keep-delimiters checkbox with its two position radios. The radios have no
        /// change handlers, so a change of position alone is saved only when another setting
        /// triggers SaveSettings.
        /// </summary>
        private AdxControls.Panel panelKeepDelimeters;
        private CheckBox checkBoxKeepDelimiters;
        private RadioButton radioAtTheEnd;
        private RadioButton radioAtTheBeginning;
        private CheckBox checkBoxDisplayedText;
        private CheckBox checkBoxCaseSensitive;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so only the base disposal does
            // work.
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
            textBoxStrings = new TextBox();
            infoTipEnterStrings = new InfoTip();
            labelEnterStrings = new Label();
            infoTip = new InfoTip();
            labelHowToSplit = new Label();
            radioColumns = new RadioButton();
            radioRows = new RadioButton();
            checkBoxBackup = new CheckBoxBackup();
            buttonSplit = new Button();
            panelKeepDelimeters = new AdxControls.Panel();
            checkBoxKeepDelimiters = new CheckBox();
            radioAtTheEnd = new RadioButton();
            radioAtTheBeginning = new RadioButton();
            checkBoxDisplayedText = new CheckBox();
            checkBoxCaseSensitive = new CheckBox();
            panelKeepDelimeters.SuspendLayout();
            SuspendLayout();
            // 
            // textBoxStrings
            // 
            textBoxStrings.AllowOnlyNumbers = false;
            textBoxStrings.AutoResetErrorMode = true;
            textBoxStrings.AutoScroll = true;
            textBoxStrings.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Ok;
            textBoxStrings.Location = new Point(12, 22);
            textBoxStrings.MaxLength = 32767;
            textBoxStrings.Multiline = true;
            textBoxStrings.Name = "textBoxStrings";
            textBoxStrings.NullValue = null;
            textBoxStrings.PasswordChar = '\0';
            textBoxStrings.Placeholder = null;
            textBoxStrings.ReadOnly = false;
            textBoxStrings.ShortcutsEnabled = true;
            textBoxStrings.ShowButtonsOnlyFocused = false;
            textBoxStrings.Size = new Size(306, 90);
            textBoxStrings.TabIndex = 0;
            textBoxStrings.UseDefaultStyle = true;
            textBoxStrings.TextChanged += new System.EventHandler(onComboBox_TextChanged);
            // 
            // infoTipEnterStrings
            // 
            infoTipEnterStrings.AutoSize = true;
            infoTipEnterStrings.BindControl = labelEnterStrings;
            infoTipEnterStrings.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Old;
            infoTipEnterStrings.Location = new Point(169, 2);
            infoTipEnterStrings.Name = "infoTipEnterStrings";
            infoTipEnterStrings.ShowTopLeft = false;
            infoTipEnterStrings.Size = new Size(16, 16);
            infoTipEnterStrings.SuperTipImage = AddinImages.split_by_strings;
            infoTipEnterStrings.TabIndex = 175;
            infoTipEnterStrings.TabStop = false;
            // 
            // labelEnterStrings
            // 
            labelEnterStrings.AutoSize = true;
            labelEnterStrings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            labelEnterStrings.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            labelEnterStrings.Location = new Point(12, 2);
            labelEnterStrings.Name = "labelEnterStrings";
            labelEnterStrings.Size = new Size(153, 15);
            labelEnterStrings.TabIndex = 174;
            labelEnterStrings.Text = "Enter the strings one per line:";
            // 
            // infoTip
            // 
            infoTip.AutoSize = true;
            infoTip.BindControl = labelHowToSplit;
            infoTip.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Old;
            infoTip.Location = new Point(150, 221);
            infoTip.Name = "infoTip";
            infoTip.ShowTopLeft = false;
            infoTip.Size = new Size(16, 16);
            infoTip.SuperTipImage = AddinImages.choose_how_to_split_cells;
            infoTip.TabIndex = 182;
            infoTip.TabStop = false;
            // 
            // labelHowToSplit
            // 
            labelHowToSplit.AutoSize = true;
            labelHowToSplit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            labelHowToSplit.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            labelHowToSplit.Location = new Point(12, 221);
            labelHowToSplit.Name = "labelHowToSplit";
            labelHowToSplit.Size = new Size(134, 15);
            labelHowToSplit.TabIndex = 181;
            labelHowToSplit.Text = "Choose how to split cells:";
            // 
            // radioColumns
            // 
            radioColumns.AutoSize = true;
            radioColumns.Checked = true;
            radioColumns.Location = new Point(12, 243);
            radioColumns.Name = "radioColumns";
            radioColumns.Size = new Size(107, 19);
            radioColumns.TabIndex = 20;
            radioColumns.TabStop = true;
            radioColumns.Text = "Split to columns";
            radioColumns.UseDefaultStyle = true;
            radioColumns.CheckedChanged += new System.EventHandler(onCheckBox_CheckedChanged);
            // 
            // radioRows
            // 
            radioRows.AutoSize = true;
            radioRows.Location = new Point(12, 267);
            radioRows.Name = "radioRows";
            radioRows.Size = new Size(86, 19);
            radioRows.TabIndex = 21;
            radioRows.Text = "Split to rows";
            radioRows.UseDefaultStyle = true;
            radioRows.CheckedChanged += new System.EventHandler(onCheckBox_CheckedChanged);
            // 
            // checkBoxBackup
            // 
            checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.CopyWizardResultsToNewBackup;
            checkBoxBackup.Checked = false;
            checkBoxBackup.EnableWorkbookAutoBackup = true;
            checkBoxBackup.Location = new Point(12, 370);
            checkBoxBackup.Name = "checkBoxBackup";
            checkBoxBackup.Size = new Size(167, 19);
            checkBoxBackup.TabIndex = 133;
            checkBoxBackup.Text = "Back up worksheet";
            checkBoxBackup.SettingsChanged += new System.EventHandler(onCheckBox_CheckedChanged);
            // 
            // buttonSplit
            // 
            buttonSplit.Badge = -1;
            buttonSplit.BadgeImage = null;
            buttonSplit.BadgePaddings = new System.Windows.Forms.Padding(0);
            buttonSplit.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            buttonSplit.DisabledBadgeImage = null;
            buttonSplit.DisabledImage = null;
            buttonSplit.DisabledImageSprite = null;
            buttonSplit.DisableTableStyle = false;
            buttonSplit.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            buttonSplit.Image = null;
            buttonSplit.ImageSprite = null;
            buttonSplit.Location = new Point(245, 370);
            buttonSplit.Name = "buttonSplit";
            buttonSplit.Size = new Size(78, 24);
            buttonSplit.TabIndex = 134;
            buttonSplit.Tag = "1";
            buttonSplit.Text = "Split";
            buttonSplit.WithArrow = false;
            buttonSplit.Click += new System.EventHandler(onButtonSplit_Click);
            // 
            // panelKeepDelimeters
            // 
            panelKeepDelimeters.Controls.Add(checkBoxKeepDelimiters);
            panelKeepDelimeters.Controls.Add(radioAtTheEnd);
            panelKeepDelimeters.Controls.Add(radioAtTheBeginning);
            panelKeepDelimeters.Location = new Point(0, 120);
            panelKeepDelimeters.Name = "panelKeepDelimeters";
            panelKeepDelimeters.PanelType = ObroVik.AddIns.AdxControls.PanelType.Container;
            panelKeepDelimeters.Size = new Size(338, 84);
            panelKeepDelimeters.TabIndex = 10;
            // 
            // checkBoxKeepDelimiters
            // 
            checkBoxKeepDelimiters.AutoSize = true;
            checkBoxKeepDelimiters.Location = new Point(12, 12);
            checkBoxKeepDelimiters.Name = "checkBoxKeepDelimiters";
            checkBoxKeepDelimiters.Size = new Size(193, 19);
            checkBoxKeepDelimiters.TabIndex = 11;
            checkBoxKeepDelimiters.Text = "Keep delimiters in resulting cells:";
            checkBoxKeepDelimiters.UseDefaultStyle = true;
            checkBoxKeepDelimiters.CheckedChanged += new System.EventHandler(checkBoxKeepDelimiters_CheckedChanged);
            // 
            // radioAtTheEnd
            // 
            radioAtTheEnd.AutoSize = true;
            radioAtTheEnd.Location = new Point(35, 60);
            radioAtTheEnd.Name = "radioAtTheEnd";
            radioAtTheEnd.Size = new Size(76, 19);
            radioAtTheEnd.TabIndex = 13;
            radioAtTheEnd.Text = "At the end";
            radioAtTheEnd.UseDefaultStyle = true;
            // 
            // radioAtTheBeginning
            // 
            radioAtTheBeginning.AutoSize = true;
            radioAtTheBeginning.Checked = true;
            radioAtTheBeginning.Location = new Point(35, 36);
            radioAtTheBeginning.Name = "radioAtTheBeginning";
            radioAtTheBeginning.Size = new Size(110, 19);
            radioAtTheBeginning.TabIndex = 12;
            radioAtTheBeginning.TabStop = true;
            radioAtTheBeginning.Text = "At the beginning";
            radioAtTheBeginning.UseDefaultStyle = true;
            // 
            // checkBoxDisplayedText
            // 
            checkBoxDisplayedText.AutoSize = true;
            checkBoxDisplayedText.BackColor = System.Drawing.Color.Transparent;
            checkBoxDisplayedText.Location = new Point(12, 310);
            checkBoxDisplayedText.Name = "checkBoxDisplayedText";
            checkBoxDisplayedText.Size = new Size(95, 19);
            checkBoxDisplayedText.TabIndex = 131;
            checkBoxDisplayedText.Text = "Displayed text";
            checkBoxDisplayedText.UseDefaultStyle = true;
            checkBoxDisplayedText.UseVisualStyleBackColor = false;
            // 
            // checkBoxCaseSensitive
            // 
            checkBoxCaseSensitive.AutoSize = true;
            checkBoxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
            checkBoxCaseSensitive.Checked = true;
            checkBoxCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxCaseSensitive.Location = new Point(12, 340);
            checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            checkBoxCaseSensitive.Size = new Size(96, 19);
            checkBoxCaseSensitive.TabIndex = 132;
            checkBoxCaseSensitive.Text = "Case-sensitive";
            checkBoxCaseSensitive.UseDefaultStyle = true;
            checkBoxCaseSensitive.UseVisualStyleBackColor = false;
            // 
            // SplitByStrings
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = Color.White;
            Controls.Add(checkBoxCaseSensitive);
            Controls.Add(checkBoxDisplayedText);
            Controls.Add(panelKeepDelimeters);
            Controls.Add(infoTip);
            Controls.Add(labelHowToSplit);
            Controls.Add(radioColumns);
            Controls.Add(radioRows);
            Controls.Add(checkBoxBackup);
            Controls.Add(buttonSplit);
            Controls.Add(textBoxStrings);
            Controls.Add(infoTipEnterStrings);
            Controls.Add(labelEnterStrings);
            Name = "SplitByStrings";
            Size = new Size(338, 400);
            SizeChanged += new System.EventHandler(on_SizeChanged);
            panelKeepDelimeters.ResumeLayout(false);
            panelKeepDelimeters.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion Component Designer generated code

        #endregion Control Builder Generated Code
    }
}
