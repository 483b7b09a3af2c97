/*
 * Collects options for removing repeated substrings from the cells of an Excel range, where each
 * cell is split by delimiters the user picks. The constructor loads stored choices into the
 * checkboxes and the custom-delimiter combo. UpdateControls then keeps the combo's enabled state
 * and the OK button in line with those choices whenever a checkbox or the combo text changes. The
 * OK handler validates the range and the delimiter choice, may show an information message, and
 * sets DialogResult. Execute turns the checked options into an OperationsModule through
 * getOperation and passes it to OperationsModule.DoRemove. The range text box and header checkbox
 * are bound to selectRangeControllerItem, which the controller uses to pick the range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.RemoveDuplicateSubstrings.Localization;
using strings = ObroVik.AddIns.RemoveDuplicateSubstrings.Localization.strings;
using Microsoft.Office.Interop.Excel;
using Label = ObroVik.AddIns.AdxControls.Label;
using TextBox = ObroVik.AddIns.AdxControls.TextBox;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;
using Panel = ObroVik.AddIns.AdxControls.Panel;


namespace ObroVik.AddIns.RemoveDuplicateSubstrings
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class removeDupSubstringForm : AdxHelper.FloatingForm
    {
        #region " infrastructure "

        /// <summary>
        /// When true, a close that on_FormClosing treats as not user-initiated is cancelled; the
        /// Cancel button clears it before calling Close.
        /// </summary>
        private Boolean processing = false;
        private object _destCell = null;
        /// <summary>
        /// While true, combo text changes skip UpdateControls.
        /// </summary>
        private bool forceChangeText = false;
        private System.ComponentModel.IContainer components;
        private OptionsTemplate mainTemplate;
        private Panel panelMain;
        private TextBox textBoxRange;
        private LineSeparator lineTop;
        private CheckBoxHeaderRows checkBoxColumnHasHeader;
        private CheckBoxBackup checkBoxBackup;
        private CheckBox checkBoxLineBreak;
        private Label labelSelectSeparators;
        private Label labelSelectRange;
        public SelectRangeControllerItem selectRangeControllerItem;
        internal SelectRangeController selectRangeController;
        private CheckBox checkBoxTreat;
        private CheckBox checkBoxCustom;
        private ComboBox comboBoxCustomText;
        private CheckBox checkBoxSpace;
        private CheckBox checkBoxComma;
        private CheckBox checkBoxCaseSensitive;
        private CheckBox checkBoxSemicolon;

        private object destinationCell
        {
            get { return _destCell; }
            // Releases the previously held COM object before storing the new one, so each replaced
            // reference is freed once; setting null releases the current one and leaves the field
            // empty.
            set
            {
                // free reference
                if (_destCell != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_destCell);
                _destCell = value;
            }
        }
        #endregion
        internal global::Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            // Yields null when the host application is not an Excel _Application, because of the
            // "as" cast.
            get { return AddinManager.Getinstance().Module.HostApplication as global::Microsoft.Office.Interop.Excel._Application; }
        }
        #region " test presentation module "
        /// <summary>
        /// Matches the MaxLength given to textBoxRange in InitializeComponent.
        /// </summary>
        internal int xlCellCharLimit = 32767;
        #endregion  //  end of test presentation module

        #region " construction "
        internal removeDupSubstringForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // EN-502033375: Auto-backup - checkbox is displayed but auto-backup is disabled
            checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
            // These lines set the form's floating-window behaviour: selection tracking on, docking
            // off, and a taskbar entry.
            SelectionManager.Enabled = true;
            EnableDock = false;
            Flat = false;
            ShowInTaskbar = true;

            // The same properties are passed to AdxThreadInfoCheck in on_FormShown.
            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

            applyLanguage();

            // Stored settings are loaded before UpdateControls(0), so the default-delimiter rule
            // and the OK-button state are based on the restored checkboxes and not on the designer
            // defaults.
            registryLoad();
            UpdateControls(0);

            // Escape and Enter map to the template's Cancel and OK buttons, so both go through the
            // same handlers as mouse clicks.
            CancelButton = mainTemplate.ButtonCancel;
            AcceptButton = mainTemplate.ButtonOK;

            // AF-467778
            mainTemplate.BottomPanel.AdxHelpClick += on_MainTemplate_AdxHelpClick;
            DPIUtils.DecreaseFontSize4XP(this);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The designer sets AutoExpand to true, so the first range selection may expand. This
            // callback, posted with a delay argument of 300, turns it off for later selections.
            PostCallback(delegate(object param)
            {
                selectRangeControllerItem.SelectOptions.AutoExpand = false; // AF-505074
            }, null, 300);
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            // Layout is suspended so that ResetDPI applies all size changes in one pass. The
            // finally block resumes layout even if ResetDPI throws.
            try
            {
                // avoid flexible layout
                this.SuspendLayout();

                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally
            {
                this.ResumeLayout(true);
            }
        }
        
        private void applyLanguage()
        {
            // Replaces the designer's placeholder captions with localized strings. The backup
            // caption comes from the shared Templates resources, not from this dialog's own ones.
            Text = strings.ProductNameShort;

            labelSelectRange.Text = ui.labelSelectRange;

            mainTemplate.TextOkButton = ui.buttonOK;
            checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
            checkBoxColumnHasHeader.Text = ui.cbColumnHasHeaderCaption;
            labelSelectSeparators.Text = ui.labelSelectSeparators;
            checkBoxComma.Text = ui.cbCommaCaption;
            checkBoxSpace.Text = ui.cbSpaceCaption;
            checkBoxSemicolon.Text = ui.cbSemicolonCaption;
            checkBoxLineBreak.Text = ui.cbLineBreakCaption;
            checkBoxCustom.Text = ui.cbCustomCaption;
            checkBoxCaseSensitive.Text = ui.cbCaseSensitiveCaption;
            checkBoxTreat.Text = ui.cbTreatCaption;
        }

        /// <summary>
        /// let's remember the users's last choices for next use of the form 
        /// </summary>
        private void registrySave()
        {
            // Each checkbox maps to one field of the shared addinSettings. The custom combo stores
            // both its current text and its full history list.
            AddinManager.Getinstance().addinSettings.chBackup = checkBoxBackup.Checked;
            AddinManager.Getinstance().addinSettings.chTreat = checkBoxTreat.Checked;
            AddinManager.Getinstance().addinSettings.chCaseSensitive = checkBoxCaseSensitive.Checked;
            AddinManager.Getinstance().addinSettings.chDelimitersComma = checkBoxComma.Checked;
            AddinManager.Getinstance().addinSettings.chDelimitersSpace = checkBoxSpace.Checked;
            AddinManager.Getinstance().addinSettings.chDelimitersSemicolon = checkBoxSemicolon.Checked;
            AddinManager.Getinstance().addinSettings.chDelimitersLineBreak = checkBoxLineBreak.Checked;
            AddinManager.Getinstance().addinSettings.chDelimitersCustom = checkBoxCustom.Checked;
            AddinManager.Getinstance().addinSettings.cbCustomText = comboBoxCustomText.Text;
            AddinManager.Getinstance().addinSettings.cbCustomTextItems = ComboboxItemsToArray(comboBoxCustomText);
        }

        private void registryLoad()
        {
            checkBoxBackup.Checked = AddinManager.Getinstance().addinSettings.chBackup;
            checkBoxTreat.Checked = AddinManager.Getinstance().addinSettings.chTreat;
            checkBoxCaseSensitive.Checked = AddinManager.Getinstance().addinSettings.chCaseSensitive;
            checkBoxComma.Checked = AddinManager.Getinstance().addinSettings.chDelimitersComma;
            checkBoxSpace.Checked = AddinManager.Getinstance().addinSettings.chDelimitersSpace;
            checkBoxSemicolon.Checked = AddinManager.Getinstance().addinSettings.chDelimitersSemicolon;
            checkBoxLineBreak.Checked = AddinManager.Getinstance().addinSettings.chDelimitersLineBreak;
            checkBoxCustom.Checked = AddinManager.Getinstance().addinSettings.chDelimitersCustom;
            // The text is restored even when no stored item list exists.
            comboBoxCustomText.Text = AddinManager.Getinstance().addinSettings.cbCustomText;
            // With a null stored list, the designer's resource items remain in the combo.
            // Otherwise they are replaced.
            if (AddinManager.Getinstance().addinSettings.cbCustomTextItems != null)
            {
                comboBoxCustomText.Items.Clear();
                comboBoxCustomText.Items.AddRange(AddinManager.Getinstance().addinSettings.cbCustomTextItems);
            }
        }

        internal static string[] ComboboxItemsToArray(ComboBox combobox)
        {
            System.Collections.Generic.List<object> comboBoxItems = combobox.Items;
            string[] result = new string[comboBoxItems.Count];
            for (int i = 0; i < comboBoxItems.Count; i++)
            {
                // Items are stored as objects, so each is converted with ToString to produce the
                // string array saved in settings.
                result[i] = comboBoxItems[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// A value of 0 is passed only from the constructor, and only then is Comma forced on when
        /// no delimiter is checked. Checkbox handlers pass 1, so unchecking every delimiter stays
        /// possible and is caught later in on_ButtonOK_Click.
        /// </summary>
        private void UpdateControls(int value)
        {
            comboBoxCustomText.Enabled = checkBoxCustom.Checked;
            bool isOkEnabled = true;

            if (value == 0 && !checkBoxComma.Checked && !checkBoxSpace.Checked && !checkBoxSemicolon.Checked && !checkBoxLineBreak.Checked && !checkBoxCustom.Checked)
            {
                checkBoxComma.Checked = true;
            }

            // When Custom is checked but the combo is empty, the combo gets focus and error mode,
            // and OK is disabled. For example, checking Custom with empty text leaves isOkEnabled
            // false.
            if (checkBoxCustom.Checked && String.IsNullOrEmpty(comboBoxCustomText.Text))
            {
                comboBoxCustomText.Focus();
                comboBoxCustomText.ErrorMode = TextBoxErrorMode.ErrorAfterCommit;
                isOkEnabled = false;
            }
            mainTemplate.ButtonOK.Enabled = isOkEnabled;
        }

        internal void Execute()
        {
            // Settings are saved and the custom text is pushed into the combo history before the
            // removal runs, so the next session sees them even if DoRemove fails.
            registrySave();
            if (checkBoxCustom.Checked && !String.IsNullOrEmpty(comboBoxCustomText.Text))
                AddValueToComboboxItems(comboBoxCustomText, comboBoxCustomText.Text);
            OperationsModule.DoRemove(getOperation(), this, checkBoxBackup);
        }
        #endregion

        #region event handlers

        private void on_ButtonOK_Click(object sender, EventArgs e)
        {

            // Saving happens before validation, so the user's choices persist even when the dialog
            // stays open.
            registrySave();
            if (checkBoxCustom.Checked && !string.IsNullOrEmpty(comboBoxCustomText.Text))
                AddValueToComboboxItems(comboBoxCustomText, comboBoxCustomText.Text);

            //prepare to start
            if (!CheckRange())
            {
                // Setting DialogResult to None keeps the modal form open after a failed range
                // check.
                DialogResult = DialogResult.None;
                return;
            }

            // test for one selected symbol 
            if (!checkBoxComma.Checked && !checkBoxSpace.Checked && !checkBoxSemicolon.Checked && !checkBoxLineBreak.Checked && !checkBoxCustom.Checked)
            {
                Common.Messages.ShowWarning(AddinImages.remove_duplicate_substrings_16_64, messages.msgWarningSelectAtLeastOneOption, strings.ProductNameShort);
                DialogResult = DialogResult.None;
                return;
            }
            // The message appears only while IsShowMessage is true. Both OK and Cancel store the
            // negated "don't show" checkbox state, so ticking it suppresses the message in later
            // runs either way; Cancel also keeps the dialog open.
            if (AddinManager.Getinstance().addinSettings.IsShowMessage)
            {
                bool isShowAgain = false;
                if (Common.Messages.ShowInformation(AddinImages.remove_duplicate_substrings_16_64, messages.msgInfoAllCharacters, strings.ProductNameShort, MessageBoxButtons.OKCancel, ui.chDontShow,
                    ref isShowAgain, "") == DialogResult.OK)
                {
                    AddinManager.Getinstance().addinSettings.IsShowMessage = !isShowAgain;
                }
                else
                {
                    //so we save the decision 
                    AddinManager.Getinstance().addinSettings.IsShowMessage = !isShowAgain;
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void on_ButtonCancel_Click(object sender, EventArgs e)
        {
            processing = false;
            Close();
        }

        private void on_FormClosing(object sender, FormClosingEventArgs e)
        {
            // do not return, we need to release my ExcelApp link
            if (e.CloseReason != CloseReason.UserClosing || e.CloseReason == CloseReason.None)
                e.Cancel = processing;
            registrySave();
        }

        private void onCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls(1);
        }

        private void onComboBox_TextChanged(object sender, EventArgs e)
        {
            // Text set while forceChangeText is true does not trigger UpdateControls.
            if (forceChangeText)
                return;
            UpdateControls(1);
        }

        private void onComboBox_TextChanging(object sender, TextChangingEventArgs e)
        {
            // Error mode follows the text as it is typed: empty text marks the combo as an error
            // after commit, and any text clears the mark.
            if (string.IsNullOrEmpty(e.NewText))
                comboBoxCustomText.ErrorMode = TextBoxErrorMode.ErrorAfterCommit;
            else
                comboBoxCustomText.ErrorMode = TextBoxErrorMode.None;
        }

        private void checkBoxKeepDelimiters_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls(1);
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Builds the operation from the checkboxes in a fixed order. For example, Space and Line
        /// break checked give ' ', char 160, Environment.NewLine, then char 10 as a lone line feed,
        /// so both kinds of space and both line-end forms count as delimiters.
        /// </summary>
        private OperationsModule getOperation()
        {
            OperationsModule result = new OperationsModule(this.selectRangeControllerItem, this);
            List<string> delimitersList = new List<string>();

            if (checkBoxComma.Checked)
            {
                delimitersList.Add(",");
            }

            if (checkBoxSpace.Checked)
            {
                // ASCII breakable space
                delimitersList.Add(" ");
            }

            if (checkBoxSpace.Checked)
            {
                //  Non-breakable space
                delimitersList.Add(Convert.ToChar(160).ToString());
            }

            if (checkBoxSemicolon.Checked)
            {
                delimitersList.Add(";");
            }

            if (checkBoxLineBreak.Checked)
            {
                delimitersList.Add(Environment.NewLine);
                delimitersList.Add(Convert.ToChar(10).ToString());
            }

            if (checkBoxCustom.Checked)
            {
                // Adds the combo text as one delimiter string, which may be several characters
                // long.
                delimitersList.Add(string.IsNullOrEmpty(comboBoxCustomText.Text) ? string.Empty : comboBoxCustomText.Text);
            }

            result.Delimiters = delimitersList.ToArray();
            // These flags are copied as they are; the separator list and both flags are all that
            // OperationsModule receives from the form here.
            result.TreatDelimiters = checkBoxTreat.Checked;
            result.CaseSensitive = checkBoxCaseSensitive.Checked;

            return result;
        }

        /// <summary>
        /// Returns true when backup is unchecked or the range has no worksheet. Otherwise it
        /// returns the result of the chosen backup method. backupSheetName is set only on the
        /// backup-worksheet path, not on the auto-backup path.
        /// </summary>
        private bool createBackup(Range range, ref string backupSheetName)
        {
            if (checkBoxBackup.Checked)
            {
                // do not modify the state of the objects when their changes are not visible see F1 Help (Visual Basic) ScreenUpdating property
                bool backupScreenUpdating = ExcelApp.ScreenUpdating;
                // Screen updating is switched off during the copy and restored in the finally
                // block, including on the early false returns.
                ExcelApp.ScreenUpdating = false;
                Microsoft.Office.Interop.Excel._Worksheet workSheet = null;
                try
                {
                    workSheet = range.Worksheet;
                    if (workSheet != null)
                    {
                        // The backup checkbox's Action chooses between a workbook auto-backup and
                        // a copy of the sheet.
                        if (checkBoxBackup.Action == AutoBackupActions.CreateAutoBackup)
                        {
                            if (!AutoBackup.CreateBackup(null, ui.rbRemoveDuplicateSubstringsCaption, (Microsoft.Office.Interop.Excel.Worksheet)workSheet, AddinImages.remove_duplicate_substrings_16_64,strings.ProductNameShort))
                            {
                                return false;
                            }
                        }
                        else if (!adxExcelUtils.BackupWorksheet(workSheet,strings.ProductNameShort, AddinImages.remove_duplicate_substrings_16_64, out backupSheetName))
                        {
                            return false;
                        }
                    }
                }
                finally
                {
                    ExcelApp.ScreenUpdating = backupScreenUpdating;
                    // The worksheet COM reference obtained from range.Worksheet is released on
                    // every exit path.
                    if (workSheet != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workSheet);
                    workSheet = null;
                }
            }
            return true;
        }
        private void on_FormShown(object sender, EventArgs e)
        {
            // Focuses OK first, then runs the thread-info check in modal floating-form mode.
            mainTemplate.ButtonOK.Focus();
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(),
                AdxThreadInfoCheck.DialogueMode.ModalFloatingForm,
                DisplayModeParameters.Instance, true);
        }

        private void on_FormClosed(object sender, FormClosedEventArgs e)
        {
            // EN-502101829
            if (DialogResult == DialogResult.Cancel && this.selectRangeController != null)
                this.selectRangeController.RestoreStartRange();
        }

        #endregion

        #region utils

        internal static bool AddValueToComboboxItems(ComboBox comboBox, string value)
        {
            bool updated = false;
            System.Collections.Generic.List<object> items = comboBox.Items;
            // Only new values are added, at the top. When the list already holds more than 10
            // items the last one is dropped first. For example, with 11 items one is removed and
            // one inserted, leaving 11; with 10 nothing is removed and the list grows to 11.
            if (items.IndexOf(value) == -1)
            {
                if (items.Count > 10)
                    items.RemoveAt(items.Count - 1);
                items.Insert(0, value);
                updated = true;
            }
            return updated;
        }

        #endregion
        private void on_MainTemplate_AdxHelpClick(object sender, EventArgs e)
        {
            // Opens the product help page, passing an empty string as the second argument.
            adxHtmlHelp.ShowHelpWithHostVersion(strings.ProductHelpLink, string.Empty);
        }

        private void checkBoxBackup_SettingsChanged(object sender, EventArgs e)
        {
            adxUtils.WriteLine("checkBoxBackup_SettingsChanged");
            // Stores the backup choice as soon as the backup control reports a settings change,
            // without waiting for OK or close.
            AddinManager.Getinstance().addinSettings.chBackup = checkBoxBackup.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the range controller and its item, which were
            // constructed with it in InitializeComponent.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(removeDupSubstringForm));
            this.checkBoxBackup = new CheckBoxBackup();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.mainTemplate = new OptionsTemplate();
            this.textBoxRange = new TextBox();
            this.lineTop = new LineSeparator();
            this.checkBoxColumnHasHeader = new CheckBoxHeaderRows();
            this.checkBoxLineBreak = new CheckBox();
            this.checkBoxTreat = new CheckBox();
            this.checkBoxCustom = new CheckBox();
            this.comboBoxCustomText = new ComboBox();
            this.checkBoxSpace = new CheckBox();
            this.checkBoxComma = new CheckBox();
            this.checkBoxSemicolon = new CheckBox();
            this.labelSelectSeparators = new Label();
            this.labelSelectRange = new Label();
            this.checkBoxCaseSensitive = new CheckBox();
            this.selectRangeControllerItem = new SelectRangeControllerItem(this.components);
            this.selectRangeController = new SelectRangeController(this.components);
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.EnableWorkbookAutoBackup = false;
            this.checkBoxBackup.Action = AutoBackupActions.UseBackupWorksheet;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.Location = new System.Drawing.Point(18, 263);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(160, 19);
            this.checkBoxBackup.TabIndex = 11;
            this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
            this.checkBoxBackup.SettingsChanged += checkBoxBackup_SettingsChanged;
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.Transparent;
            this.panelMain.Controls.Add(this.textBoxRange);
            this.panelMain.Controls.Add(this.lineTop);
            this.panelMain.Controls.Add(this.checkBoxColumnHasHeader);
            this.panelMain.Controls.Add(this.checkBoxLineBreak);
            this.panelMain.Controls.Add(this.checkBoxTreat);
            this.panelMain.Controls.Add(this.checkBoxCustom);
            this.panelMain.Controls.Add(this.comboBoxCustomText);
            this.panelMain.Controls.Add(this.checkBoxSpace);
            this.panelMain.Controls.Add(this.checkBoxComma);
            this.panelMain.Controls.Add(this.checkBoxSemicolon);
            this.panelMain.Controls.Add(this.labelSelectSeparators);
            this.panelMain.Controls.Add(this.labelSelectRange);
            this.panelMain.Controls.Add(this.checkBoxCaseSensitive);
            this.panelMain.Controls.Add(this.checkBoxBackup);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.Scrolling;
            this.panelMain.Size = new System.Drawing.Size(378, 303);
            this.panelMain.TabIndex = 0;
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            //
            // mainTemplate.BottomPanel
            //
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 303);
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
            this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(378, 51);
            this.mainTemplate.BottomPanel.TabIndex = 5;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.EnableOkButton = true;
            this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            //
            // mainTemplate.InnerPanel
            // 
            this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.NonScrolling;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.InnerPanel.Margin = new Padding(4);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(378, 303);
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
            this.mainTemplate.Size = new System.Drawing.Size(378, 354);
            this.mainTemplate.TabIndex = 14;
            this.mainTemplate.Tag = "https://www.vendor.example/purchase/index.php?r1=purchase&r2=mcw&r3=nag";
            this.mainTemplate.TextOkButton = "Remove";
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.AdxOkClick += this.on_ButtonOK_Click;
            this.mainTemplate.AdxCancelClick += this.on_ButtonCancel_Click;       
            //
            // textBoxRange
            //
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.AutoScroll = false;
            this.textBoxRange.ErrorMode = TextBoxErrorMode.None;
            this.textBoxRange.Location = new System.Drawing.Point(119, 24);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShortcutsEnabled = true;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(241, 24);
            this.textBoxRange.TabIndex = 1;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // lineTop
            // 
            this.lineTop.Location = new System.Drawing.Point(6, 87);
            this.lineTop.Name = "lineTop";
            this.lineTop.Size = new System.Drawing.Size(366, 10);
            this.lineTop.TabIndex = 12;
            this.lineTop.TabStop = false;
            this.lineTop.UseDefaultStyle = true;
            // 
            // checkBoxColumnHasHeader
            // 
            this.checkBoxColumnHasHeader.Location = new System.Drawing.Point(119, 56);
            this.checkBoxColumnHasHeader.MaxRowsCount = int.MaxValue;
            this.checkBoxColumnHasHeader.Name = "checkBoxColumnHasHeader";
            this.checkBoxColumnHasHeader.RowsCount = 0;
            this.checkBoxColumnHasHeader.Size = new System.Drawing.Size(163, 24);
            this.checkBoxColumnHasHeader.TabIndex = 2;
            this.checkBoxColumnHasHeader.TableName = null;
            this.checkBoxColumnHasHeader.Text = "My column has header";
            // 
            // checkBoxLineBreak
            // 
            this.checkBoxLineBreak.AutoSize = true;
            this.checkBoxLineBreak.Location = new System.Drawing.Point(119, 131);
            this.checkBoxLineBreak.Name = "checkBoxLineBreak";
            this.checkBoxLineBreak.Size = new System.Drawing.Size(75, 19);
            this.checkBoxLineBreak.TabIndex = 4;
            this.checkBoxLineBreak.Text = "Line break";
            this.checkBoxLineBreak.UseDefaultStyle = true;
            this.checkBoxLineBreak.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxTreat
            // 
            this.checkBoxTreat.AutoSize = true;
            this.checkBoxTreat.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxTreat.Checked = true;
            this.checkBoxTreat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTreat.Location = new System.Drawing.Point(18, 199);
            this.checkBoxTreat.Name = "checkBoxTreat";
            this.checkBoxTreat.Size = new System.Drawing.Size(204, 19);
            this.checkBoxTreat.TabIndex = 9;
            this.checkBoxTreat.Text = "Treat consecutive delimiters as one";
            this.checkBoxTreat.UseDefaultStyle = true;
            this.checkBoxTreat.UseVisualStyleBackColor = false;
            this.checkBoxTreat.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxCustom
            // 
            this.checkBoxCustom.AutoSize = true;
            this.checkBoxCustom.Location = new System.Drawing.Point(216, 131);
            this.checkBoxCustom.Name = "checkBoxCustom";
            this.checkBoxCustom.Size = new System.Drawing.Size(66, 19);
            this.checkBoxCustom.TabIndex = 5;
            this.checkBoxCustom.Text = "Custom:";
            this.checkBoxCustom.UseDefaultStyle = true;
            this.checkBoxCustom.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // comboBoxCustomText
            // 
            this.comboBoxCustomText.AllowOnlyNumbers = false;
            this.comboBoxCustomText.AllowPopupWhenTextChanged = true;
            this.comboBoxCustomText.AutoResetErrorMode = false;
            this.comboBoxCustomText.DescriptionWidthPercent = 65;
            this.comboBoxCustomText.ErrorMode = TextBoxErrorMode.None;
            this.comboBoxCustomText.IsDropDown = false;
            this.comboBoxCustomText.IsSymbolsTyping = false;
            this.comboBoxCustomText.Items = (System.Collections.Generic.List<object>)resources.GetObject("comboBoxCustomText.Items");
            this.comboBoxCustomText.Location = new System.Drawing.Point(216, 153);
            this.comboBoxCustomText.MaxLength = 255;
            this.comboBoxCustomText.MaxPopupItemsCount = 10;
            this.comboBoxCustomText.Name = "comboBoxCustomText";
            this.comboBoxCustomText.PasswordChar = '\0';
            this.comboBoxCustomText.Placeholder = null;
            this.comboBoxCustomText.SelectedIndex = -1;
            this.comboBoxCustomText.ShowDropButton = true;
            this.comboBoxCustomText.Size = new System.Drawing.Size(144, 24);
            this.comboBoxCustomText.TabIndex = 6;
            this.comboBoxCustomText.UseDefaultStyle = true;
            this.comboBoxCustomText.Value = "";
            this.comboBoxCustomText.TextChanging += new TextChangingEventHandler(this.onComboBox_TextChanging);
            this.comboBoxCustomText.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
            // 
            // checkBoxSpace
            // 
            this.checkBoxSpace.AutoSize = true;
            this.checkBoxSpace.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSpace.Location = new System.Drawing.Point(35, 155);
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.Size = new System.Drawing.Size(52, 19);
            this.checkBoxSpace.TabIndex = 7;
            this.checkBoxSpace.Text = "Space";
            this.checkBoxSpace.UseDefaultStyle = true;
            this.checkBoxSpace.UseVisualStyleBackColor = false;
            this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxComma
            // 
            this.checkBoxComma.AutoSize = true;
            this.checkBoxComma.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxComma.Checked = true;
            this.checkBoxComma.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxComma.Location = new System.Drawing.Point(35, 131);
            this.checkBoxComma.Name = "checkBoxComma";
            this.checkBoxComma.Size = new System.Drawing.Size(64, 19);
            this.checkBoxComma.TabIndex = 3;
            this.checkBoxComma.Text = "Comma";
            this.checkBoxComma.UseDefaultStyle = true;
            this.checkBoxComma.UseVisualStyleBackColor = false;
            this.checkBoxComma.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxSemicolon
            // 
            this.checkBoxSemicolon.AutoSize = true;
            this.checkBoxSemicolon.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSemicolon.Location = new System.Drawing.Point(119, 155);
            this.checkBoxSemicolon.Name = "checkBoxSemicolon";
            this.checkBoxSemicolon.Size = new System.Drawing.Size(77, 19);
            this.checkBoxSemicolon.TabIndex = 8;
            this.checkBoxSemicolon.Text = "Semicolon";
            this.checkBoxSemicolon.UseDefaultStyle = true;
            this.checkBoxSemicolon.UseVisualStyleBackColor = false;
            this.checkBoxSemicolon.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // labelSelectSeparators
            // 
            this.labelSelectSeparators.AutoSize = true;
            this.labelSelectSeparators.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelSelectSeparators.BackColor = System.Drawing.Color.Transparent;
            this.labelSelectSeparators.LabelType = LabelType.HeadingLabel;
            this.labelSelectSeparators.Location = new System.Drawing.Point(18, 109);
            this.labelSelectSeparators.Name = "labelSelectSeparators";
            this.labelSelectSeparators.Size = new System.Drawing.Size(155, 15);
            this.labelSelectSeparators.TabIndex = 8;
            this.labelSelectSeparators.Text = "Select delimiters in your data:";
            //
            // labelSelectRange
            //
            this.labelSelectRange.AutoSize = true;
            this.labelSelectRange.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelSelectRange.LabelType = LabelType.HeadingLabel;
            this.labelSelectRange.Location = new System.Drawing.Point(18, 29);
            this.labelSelectRange.Name = "labelSelectRange";
            this.labelSelectRange.Size = new System.Drawing.Size(94, 15);
            this.labelSelectRange.TabIndex = 8;
            this.labelSelectRange.Text = "Select your range:";
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxCaseSensitive.Checked = true;
            this.checkBoxCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(18, 223);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 19);
            this.checkBoxCaseSensitive.TabIndex = 10;
            this.checkBoxCaseSensitive.Text = "Case-sensitive";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            this.checkBoxCaseSensitive.UseVisualStyleBackColor = false;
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
            this.selectRangeControllerItem.HeaderEditor = this.checkBoxColumnHasHeader;
            this.selectRangeControllerItem.IsInitial = true;
            this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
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
            this.selectRangeControllerItem.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItem.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;      
            // 
            // removeDupSubstringForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(378, 354);
            this.Controls.Add(this.mainTemplate);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "removeDupSubstringForm";
            this.Text = "RemoveForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
            this.Shown += new System.EventHandler(this.on_FormShown);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
