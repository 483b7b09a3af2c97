/*
 * Drives the destination step of the split wizard: the user picks a target folder and two options,
 * and on Next the planned workbooks are checked against that folder before the wizard closes. The
 * folder comes only from the browse dialog or the combo's saved history, and the two checkboxes
 * write their state both into the current ActionData and into the persisted AppOptions.
 * StartWorking connects the combo and the Browse click, and DisconnectEvents or SaveUserData undo
 * that. On Next, BeforeSwitchToNext saves the options and runs PreRun, which validates the folder,
 * normalizes names and resolves clashes with open workbooks and existing files. Only when PreRun
 * succeeds are NewBooks handed to ActionProcess and the wizard closed with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Forms;
using ObroVik.AddIns.SplitWorkbook.Localization;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.SplitWorkbook
{
    /// <summary>
    /// Summary description for DestinationTab.
    /// </summary>
    ///
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class DestinationTab : CustomTab
    {
        /// <summary>
        /// Folder picked in the browse dialog; it is then copied into the combo text and its
        /// tooltip.
        /// </summary>
        private string strFolderNameToSave;
        /// <summary>
        /// Wraps comboSaveTo with the history settings from AppOptions; it is connected in
        /// StartWorking and disconnected in DisconnectEvents and SaveUserData.
        /// </summary>
        private ObservableCombobox combo;

        #region Designer

        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
        private ObroVik.AddIns.AdxControls.Label label;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        internal ObroVik.AddIns.AdxControls.Button buttonBrowse2;
        private ObroVik.AddIns.AdxControls.ComboBox comboSaveTo;
        private MyLinkLabel labelAutoRename2;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxAutoRename2;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxOpenFolder;
        private MyLinkLabel labelOpenFolder;
        #endregion

        /// <summary>
        /// InitializeComponent must run before the combo wrapper is built, because the wrapper
        /// needs comboSaveTo. applyLanguage then replaces the placeholder texts that the designer
        /// assigns.
        /// </summary>
        public DestinationTab(SwwWizard wizard) : base(wizard, WizardTabId.DestinationTab)
        {
            // Id is set before applyLanguage, which uses it to look up the step header and the
            // window caption.
            Parent = wizard;
            Id = ObroVik.AddIns.SplitWorkbook.WizardTabId.DestinationTab;

            InitializeComponent();

            combo = new ObservableCombobox(comboSaveTo, AppOptions.Instance.ComboSaveToSettings);
            combo.SelectedIndexChanged += Combo_SelectedIndexChanged;

            applyLanguage();
            setStartSizeAndPosition();
            applyDefaultValues();
            // Selections from the history drop-down still arrive through
            // Combo_SelectedIndexChanged.
            comboSaveTo.InnerTextBox.ReadOnly = true; // Only the browse button
        }

        /// <summary>
        /// Picking a history entry enables Next without checking that the folder exists;
        /// ValidateTab and PreRun do that check later.
        /// </summary>
        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            wizard.buttonNext.Enabled = true;
        }

        /// <summary>
        /// Only styles the two link labels that serve as captions for the checkboxes.
        /// </summary>
        private void setStartSizeAndPosition()
        {

            setLinkLabelColors(labelAutoRename2);
            setLinkLabelColors(labelOpenFolder);

        }

        /// <summary>
        /// The parameter shadows the header field, so this.label is the header label. Its fore
        /// color is used for both the normal and pressed states, so the link labels read like plain
        /// text.
        /// </summary>
        private void setLinkLabelColors(MyLinkLabel label)
        {
            label.Style = ObroVik.AddIns.Styles.StyleSet.Instance.LinkLabel;
            label.Style.Normal.Font = ObroVik.AddIns.Styles.StyleSet.Instance.LinkLabel.Normal.Font;
            label.Style.Normal.ForeColor = this.label.Style.GetForeColor();
            label.Style.Pressed.Font = ObroVik.AddIns.Styles.StyleSet.Instance.LinkLabel.Normal.Font;
            label.Style.Pressed.ForeColor = this.label.Style.GetForeColor();

        }

        /// <summary>
        /// Loads the persisted option values into the checkboxes when the tab is built.
        /// </summary>
        private void applyDefaultValues()
        {
            checkBoxAutoRename2.Checked = AppOptions.Instance.AutoRename;
            checkBoxOpenFolder.Checked = AppOptions.Instance.AutoOpen;
        }

        /// <summary>
        /// History is saved before the wrapper is disconnected.
        /// </summary>
        internal override void SaveUserData()
        {
            combo.SaveHistory();
            combo.Disconnect();
        }


        /// <summary>
        /// AppOptions is saved before PreRun, so the checkbox choices persist even if PreRun fails
        /// or the user cancels a conflict dialog. On failure the wizard stays open on this tab.
        /// </summary>
        internal override void BeforeSwitchToNext()
        {
            // Marking a potential crash to understand statistics 
            CrashControl.MarkAddin(wizard.GetAddinForStatistic(), wizard.Name.ToString());

            AppOptions.Instance.Save();

            if (PreRun())
            {
                // NewBooks now carries the save mode chosen for each book by the conflict
                // handling.
                ActionProcess.Instance.ActionData.NewBooks = NewBooks;
                wizard.DialogResult = DialogResult.OK;
                wizard.Close();
            }
        }

        /// <summary>
        /// The Browse click is attached here rather than in the constructor. Calling this twice
        /// without DisconnectEvents in between would attach the handler twice.
        /// </summary>
        internal override void StartWorking()
        {
            base.StartWorking();
            combo.Connect();
            this.buttonBrowse2.Click += onButtonBrowse_Click;
            this.comboSaveTo.Focus();
        }


        /// <summary>
        /// The dialog starts at the folder in the combo when it exists, or at the Personal folder
        /// otherwise. A result other than OK leaves the text, the tooltip and the Next button
        /// unchanged.
        /// </summary>
        private void onButtonBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.Description = ui.TabDestinationDescriptionSelectFolderDialog;
            folderBrowserDialog.ShowNewFolderButton = true;
            // getPath turns null into an empty string, and Directory.Exists returns false for an
            // empty string, so an empty combo falls back to Personal.
            var path = getPath(comboSaveTo.Text);
            // MyComputer as the root lets the user browse every drive.
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (Directory.Exists(path))
            {
                folderBrowserDialog.SelectedPath = path;
            }
            else
            {
                folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            var result = folderBrowserDialog.ShowDialogEx();
            AddinManager.Logger.AddMessage("DestinationTab.onButtonBrowse_Click. Dialog shown. " + result.ToString());
            if (result == DialogResult.OK)
            {
                strFolderNameToSave = folderBrowserDialog.SelectedPath;
                ensureLastSlash(strFolderNameToSave);
                comboSaveTo.Text = strFolderNameToSave;
                comboSaveTo.SetTooltip(strFolderNameToSave);
                // A folder chosen through the dialog enables Next at once; the full check happens
                // in ValidateTab.
                wizard.buttonNext.Enabled = true;
            }
        }

        /// <summary>
        /// Normalizes the combo text for the existence check: null becomes an empty string and the
        /// result is trimmed, so "  C:\Out " becomes "C:\Out".
        /// </summary>
        private string getPath(string path)
        {
            if (path == null)
                path = "";
            path = path.Trim();
            ensureLastSlash(path);
            return path;
        }

        /// <summary>
        /// Reverses StartWorking by disconnecting the combo and detaching the Browse click.
        /// </summary>
        internal override void DisconnectEvents()
        {
            combo.Disconnect();
            this.buttonBrowse2.Click -= onButtonBrowse_Click;
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with localized strings from ui. The step
        /// caption and the form title come from the wizard, keyed by this tab's Id.
        /// </summary>
        private void applyLanguage()
        {
            label.Text = ui.TabDestinationLabel;
            labelAutoRename2.Text = ui.TabDestinationSaveCheckboxText;
            labelOpenFolder.Text = ui.TabDestinationOpenFolderText;

            wizardStepControl.CaptionText = wizard.WizardHeader(Id);
            wizard.Text = wizard.WizardFormCaption(Id);
            buttonBrowse2.Text = ui.TabDestinationBrowseButtonCaption;
        }

        /// <summary>
        /// The tooltip is refreshed first so that a long path can be read in full. A folder that
        /// fails Common.CheckFolder disables Next, is highlighted, and is removed from the history,
        /// which is saved at once so the folder is not offered again.
        /// </summary>
        internal override bool ValidateTab()
        {
            comboSaveTo.SetTooltip(comboSaveTo.Text);
            bool res = Common.CheckFolder(comboSaveTo.Text);
            wizard.buttonNext.Enabled = res;
            if(res)
            {
                comboSaveTo.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            }
            else
            {
                comboSaveTo.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Highlight;
                combo.ExcludeFromHistory(comboSaveTo.Text);
                combo.SaveHistory();
            }
            return res;
        }

        /// <summary>
        /// Every path built later joins TargetFolder, the file name and the extension by plain
        /// concatenation, so the folder must end with a backslash: "C:\Out" is stored as "C:\Out\".
        /// </summary>
        internal override void PrepareActionData()
        {
            AddinManager.Logger.AddMessage("PrepareActionData start");
            ActionProcess.Instance.ActionData.TargetFolder =  ensureLastSlash(comboSaveTo.Text);
        }

        /// <summary>
        /// Returns the string with a trailing backslash added when it is missing, such as "C:\Out"
        /// to "C:\Out\". "C:\Out\" is returned unchanged, and null stays null.
        /// </summary>
        private string ensureLastSlash(string str)
        {
            if (str == null)
                return null;
            if (!str.EndsWith("\\"))
                str += "\\";
            return str;
        }
        /// <summary>
        /// Writes both the current run's setting and the persisted option; the option reaches
        /// storage in BeforeSwitchToNext.
        /// </summary>
        private void checkBoxAutoRename_CheckedChanged(object sender, EventArgs e)
        {
            ActionProcess.Instance.ActionData.AutoRename = checkBoxAutoRename2.Checked;
            AppOptions.Instance.AutoRename = checkBoxAutoRename2.Checked;
        }

        /// <summary>
        /// Same pattern as the auto-rename handler, for the option that opens the folder when the
        /// operation completes.
        /// </summary>
        private void checkBoxAutoOpen_CheckedChanged(object sender, EventArgs e)
        {
            ActionProcess.Instance.ActionData.AutoOpen = checkBoxOpenFolder.Checked;
            AppOptions.Instance.AutoOpen = checkBoxOpenFolder.Checked;
        }

        /// <summary>
        /// - Handle open workbooks
        /// - Handle existing files
        /// </summary>
        internal bool PreRun()
        {
            // Steps run in a fixed order and any failing step returns false: folder check, name
            // normalization, open workbooks, existing files. Any exception is logged and also
            // reported as false, so the wizard stays open.
            bool res = false;
            AddinManager.Logger.AddMessage("DestinationTab.PreRun");
            try
            {
                ActionProcess A = ActionProcess.Instance;

                AddinManager.Logger.AddMessage("DestinationTab.PreRun this.NewBooks.Count=" + NewBooks.Count );

                // With no books there is nothing to write, so PreRun succeeds without checking
                // anything.
                if (NewBooks.Count>0)
                {

                    if (! Common.CheckFolder(A.ActionData.TargetFolder)) 
                    {
                        AddinManager.Logger.AddMessage("DestinationTab.PreRun. CheckFolder == false");
                        return res;
                    }
                    // Names are normalized before the conflict checks, because those checks
                    // compare the final names.
                    ensureFileNamesAreValid(NewBooks);
                    if (! HandleOpenWorkbooks())
                    {
                        AddinManager.Logger.AddMessage("DestinationTab.PreRun. HandleOpenWorkbooks == false");
                        return res;
                    }
                    if (! HandleExistingFiles())
                    {
                        AddinManager.Logger.AddMessage("DestinationTab.PreRun. HandleExistingFiles == false");
                        return res;
                    }
                }

                res = true;
            } catch (Exception ex)
            {
                res = false;
                AddinManager.Logger.AddException("PreRun()", ex);
            }
            return res;
        }

        /// <summary>
        /// Repeats passes over NewBooks until no pass asks for another one. Each pass checks the
        /// folder again and rebuilds the conflict list. A pass ends early whenever a dialog answer
        /// changes a book, so the state is refreshed before the next book is handled. Returns false
        /// on cancel or when the folder is no longer valid.
        /// </summary>
        private bool HandleExistingFiles()
        {
            bool res = true;
            AddinManager.Logger.AddMessage("DestinationTab.HandleExistingFiles");
            ActionProcess A = ActionProcess.Instance;

            bool DoForAll = false;
            bool Overwrite = false;
            bool Skip = false;
            bool Rename = false;

            List<NewBookInfo> ExistingFiles = new List<NewBookInfo>();
            while (true)
            {
                // The folder is checked on every pass because it may change while a dialog is
                // open.
                if (! Common.CheckFolder(A.ActionData.TargetFolder)) {
                    res = false;
                    return res;
                }

                MarkNewBooksWithExistingFiles(); // Mark the ones that alrady have an existing file
                ExistingFiles = GetNewBooksWithExistingFiles();
                // Recomputed on every pass from the fresh list, then passed to the dialog along
                // with the file name.
                bool IsLastExistingFile = ExistingFiles.Count <= 1;
                bool recheck = false;

                foreach (NewBookInfo newBook in NewBooks)
                {
                    if (ExistingFiles.Count > 0)
                        if (ExistingFiles.Contains(newBook))
                        {
                            // With AutoRename on, every conflicting book gets rename mode and
                            // recheck is never set, so a single pass ends the loop.
                            if (A.ActionData.AutoRename)
                            {
                                newBook.SetSaveMode(true, false, false, false);
                            }
                            else
                            {
                                // The proposed filename is the same as an existing file, so we need to handle this file
                                if (DoForAll)
                                    newBook.SetSaveMode(Rename, Overwrite, Skip, force: false);
                                // Only books whose mode is still Unknown are asked. With DoForAll
                                // set, the line above has already applied the remembered choice.
                                if (newBook.SaveMode == NewBookInfo.SaveModes.Unknown)
                                {
                                    var dlg = new ExistingFileDialog(newBook.filename + "." + newBook.extension, IsLastExistingFile);
                                    var result = dlg.ShowDialogEx(wizard);
                                    string res_tmp = "";
                                    // Button mapping: buttonBack means rename, buttonNext means
                                    // overwrite, buttonCancel means skip, and DialogResult.Cancel
                                    // aborts. The checkbox state is appended to the log text.
                                    if (result == dlg.buttonBack.DialogResult)
                                        res_tmp = "rename";
                                    if (result == dlg.buttonNext.DialogResult)
                                        res_tmp = "overwrite";
                                    if (result == dlg.buttonCancel.DialogResult)
                                        res_tmp = "skip";
                                    if (result == DialogResult.Cancel)
                                        res_tmp = "cancel";
                                    if (dlg.checkBoxConfirm.Checked)
                                        res_tmp = res_tmp + " do this for other workbooks";
                                    AddinManager.Logger.AddMessage("DestinationTab.HandleExistingFiles. ExistingFileDialog shown. " + res_tmp);

                                    // Cancel aborts the whole PreRun. Modes already set on other
                                    // books stay set, but the wizard does not close.
                                    if (result == DialogResult.Cancel)
                                    {
                                        return false;
                                    }

                                    else
                                    {
                                        DoForAll = dlg.checkBoxConfirm.Checked;
                                        Rename = result == dlg.buttonBack.DialogResult;
                                        Overwrite = result == dlg.buttonNext.DialogResult;
                                        Skip = result == dlg.buttonCancel.DialogResult;

                                        // After the answer is applied, the foreach loop is left
                                        // and a new pass starts. With DoForAll set, the remaining
                                        // conflicting books then take the same choice without a
                                        // dialog.
                                        newBook.SetSaveMode(Rename, Overwrite, Skip, force: false);
                                        recheck = true;
                                        break;
                                    }
                                }

                                // Only overwrite needs the target file to be free; rename and skip
                                // leave the target file alone.
                                if (newBook.SaveMode == NewBookInfo.SaveModes.Overwrite)
                                {
                                    // Code to make sure overwriting works even if we have a locked file 
                                    string target_file_name = A.ActionData.TargetFolder + newBook.filename + "." + newBook.extension;
                                    // A locked target opens FileLockedDialog in General mode:
                                    // buttonBack retries, buttonNext skips, and Cancel aborts.
                                    if (FileTester.IsFileLocked(target_file_name))
                                    {
                                        FileLockedDialog dlg_filelocked;
                                        dlg_filelocked = new FileLockedDialog(target_file_name, FileLockedDialog.FilelockedMode.General);
                                        var result_filelocked = dlg_filelocked.ShowDialogEx(wizard);
                                        string res_tmp_filelocked = "";
                                        if (result_filelocked == dlg_filelocked.buttonBack.DialogResult)
                                            res_tmp_filelocked = "retry";
                                        if (result_filelocked == dlg_filelocked.buttonNext.DialogResult)
                                            res_tmp_filelocked = "skip";
                                        if (result_filelocked == DialogResult.Cancel)
                                            res_tmp_filelocked = "cancel";
                                        AddinManager.Logger.AddMessage("DestinationTab.HandleExistingFiles. FileLockedDialog shown. " + res_tmp_filelocked);
                                        // The folder is checked again after the dialog, and a
                                        // missing folder aborts whatever button was chosen.
                                        if (!Common.CheckFolder(A.ActionData.TargetFolder))
                                        {
                                            res = false;
                                            return res;
                                        }
                                        else
                                        {
                                            if (result_filelocked == DialogResult.Cancel)
                                            {
                                                return false;
                                            }
                                            else if (result_filelocked == dlg_filelocked.buttonBack.DialogResult)
                                            {
                                                // LOOP TO RECHECK
                                                recheck = true;
                                                break;
                                            }
                                            else if (result_filelocked == dlg_filelocked.buttonNext.DialogResult)
                                            {
                                                // TO BE SKIPPED
                                                newBook.SetSaveMode(false, false, true, true);
                                                recheck = true;
                                                break;
                                            }
                                        }

                                    }

                                    // A non-empty result from getOneDriveLocalFileName2 sends the
                                    // target through the OneDrive status check.
                                    if (OneDriveAPI.getOneDriveLocalFileName2(target_file_name) != string.Empty)
                                    {
                                        int statusFlag = 0;
                                        statusFlag = OneDriveAPI.checkFileSyncClientAPIFileStatus(target_file_name, target_file_name);
                                        // A status of 1 opens the OneDrive variant of the lock
                                        // dialog, with the same retry, skip and cancel handling as
                                        // the General case.
                                        if (statusFlag == 1)
                                        {
                                            FileLockedDialog dlg_filelocked;
                                            dlg_filelocked = new FileLockedDialog(target_file_name, FileLockedDialog.FilelockedMode.OneDrive);
                                            var result_filelocked = dlg_filelocked.ShowDialogEx(wizard);
                                            string res_tmp_filelocked = "";
                                            if (result_filelocked == dlg_filelocked.buttonBack.DialogResult)
                                                res_tmp_filelocked = "retry";
                                            if (result_filelocked == dlg_filelocked.buttonNext.DialogResult)
                                                res_tmp_filelocked = "skip";
                                            if (result_filelocked == DialogResult.Cancel)
                                                res_tmp_filelocked = "cancel";
                                            AddinManager.Logger.AddMessage("DestinationTab.HandleExistingFiles. FileLockedDialog (OneDrive) shown. " + res_tmp_filelocked);
                                            if (!Common.CheckFolder(A.ActionData.TargetFolder))
                                            {
                                                res = false;
                                                return res;
                                            }
                                            else
                                            {
                                                if (result_filelocked == DialogResult.Cancel)
                                                {
                                                    return false;
                                                }
                                                else if (result_filelocked == dlg_filelocked.buttonBack.DialogResult)
                                                {
                                                    // LOOP TO RECHECK
                                                    recheck = true;
                                                    break;
                                                }
                                                else if (result_filelocked == dlg_filelocked.buttonNext.DialogResult)
                                                {
                                                    // TO BE SKIPPED
                                                    newBook.SetSaveMode(false, false, true, true);
                                                    recheck = true;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other status is stored on the book as text and
                                            // logged, and the overwrite goes ahead.
                                            newBook.ExtraInfo = statusFlag.ToString();
                                            AddinManager.Logger.AddMessage("DestinationTab.HandleExistingFiles. OneDriveAPI.checkFileSyncClientAPIFileStatus() returned. " + statusFlag.ToString());
                                        }
                                    }
                                }
                            }
                        }
                }

                // A pass that changed nothing ends the loop. The false results all return
                // directly, so reaching the end returns true.
                if (recheck)
                    continue;
                break;
            }
            return res;
        }

        /// <summary>
        /// Makes a single pass, with no recheck loop, over books whose file name matches a workbook
        /// open in Excel. Overwrite is always passed as false here, so only rename or skip can be
        /// chosen. AutoRename renames without asking, and Cancel returns false.
        /// </summary>
        private bool HandleOpenWorkbooks()
        {
            AddinManager.Logger.AddMessage("DestinationTab.HandleOpenWorkbooks");
            bool res = true;

            bool DoForAll = false;
            bool Skip = false;
            bool Rename = false;

            ActionProcess A = ActionProcess.Instance;
            List<NewBookInfo> openedWorkbooks = GetNewBooksWithOpenedWorkbooks();
            if (openedWorkbooks.Count > 0)
            {

                // Computed once, before the loop, and not updated as books are answered.
                bool IsLastOpenWorkbook = openedWorkbooks.Count <= 1;


                foreach (NewBookInfo newBook in NewBooks)
                {
                    if (openedWorkbooks.Contains(newBook))
                    {
                        if (A.ActionData.AutoRename)
                        {
                            newBook.SetSaveMode(true, false, false, false);
                        }
                        else
                        {
                            // Once DoForAll is set, the Rename and Skip values from the last
                            // dialog are reused for the remaining open books.
                            if (!DoForAll)
                            {
                                var dlg = new OpenWorkbookDialog(newBook.filename + "." + newBook.extension, IsLastOpenWorkbook);
                                var result = dlg.ShowDialogEx(wizard);
                                string res_tmp = "";
                                if (result == dlg.buttonBack.DialogResult)
                                    res_tmp = "rename";
                                if (result == dlg.buttonCancel.DialogResult)
                                    res_tmp = "skip";
                                if (result == DialogResult.Cancel)
                                    res_tmp = "cancel";
                                if (dlg.checkBoxConfirm.Checked)
                                    res_tmp = res_tmp + " do this for other workbooks";

                                AddinManager.Logger.AddMessage("DestinationTab.HandleOpenWorkbooks. OpenWorkbookDialog shown. " + res_tmp);

                                if (result == DialogResult.Cancel)
                                {
                                    return false;
                                }

                                else
                                {
                                    DoForAll = dlg.checkBoxConfirm.Checked;
                                    Rename = result == dlg.buttonBack.DialogResult;
                                    Skip = result == dlg.buttonCancel.DialogResult;
                                }
                            }
                            // Also reached for DoForAll books, which get the remembered choice.
                            newBook.SetSaveMode(Rename, false, Skip, false);
                        }
                    } 
                }
            }

            return res;
        }

        /// <summary>
        /// The first loop flags every book, included or not, whose name and extension match an open
        /// workbook; the flag is only ever set here, never cleared. The second loop returns only
        /// the included books that are flagged.
        /// </summary>
        private List<NewBookInfo> GetNewBooksWithOpenedWorkbooks()
        {
            ActionProcess A = ActionProcess.Instance;


            foreach (NewBookInfo newBook in NewBooks)
            {
                if (adxExcelUtils.IsWorkbookOpen(newBook.filename + "." + newBook.extension,false))
                {
                    newBook.HasOpenWorkbook = true;
                }
            }

            List<NewBookInfo> res = new List<NewBookInfo>();
            foreach (NewBookInfo newBook in NewBooks)
            {
                if (newBook.Included)
                {
                    if (newBook.HasOpenWorkbook)
                    {
                        res.Add(newBook);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Filters only. It relies on MarkNewBooksWithExistingFiles having set HasExistingFile
        /// beforehand.
        /// </summary>
        private List<NewBookInfo> GetNewBooksWithExistingFiles()
        {

            List<NewBookInfo> res = new List<NewBookInfo>();
            foreach (NewBookInfo newBook in NewBooks)
            {
                if (newBook.Included)
                {
                    if(newBook.HasExistingFile)
                    {
                        res.Add(newBook);
                    }
                }
            }
            return res;
        }


        /// <summary>
        /// Check if filenames exist in teh traget folder even with case insensitivity 
        /// Compare list of sheetnames with list of existing filenames (lowercase) to identify existig files
        /// </summary>
        private void MarkNewBooksWithExistingFiles()
        {
            ActionProcess A = ActionProcess.Instance;

            //Map existing filenames for comparison
            List<string> existingFilenames = new List<string>();
            List<string> intersect = new List<string>();

            existingFilenames = GetExistingFileNameLowerCase(A.ActionData.TargetFolder);
            List<string> proposedFilenamesLowerCase = GetProposedFileNamesLowerCase(NewBooks);

            // Both lists are lowercase, so a name matches whatever its case: "Report.XLSX" in the
            // folder and a book named "report" with extension "xlsx" both become "report.xlsx".
            intersect = existingFilenames.Intersect(proposedFilenamesLowerCase).ToList();


            // Flags are set for any matching book, included or not, and never cleared here;
            // GetNewBooksWithExistingFiles applies the Included filter.
            foreach (NewBookInfo newBook in NewBooks)
            {
                if (intersect.Contains(newBook.filename.ToLower() + "." + newBook.extension.ToLower()))
                {
                    newBook.HasExistingFile = true;
                }
            }
        }

        /// <summary>
        /// After Common.ensureFileNameIsValid, a positive FileNameIndex is appended as a suffix, so
        /// "Sheet" with index 2 becomes "Sheet_2".
        /// </summary>
        private void ensureFileNamesAreValid(List<NewBookInfo> newBooks)
        {
            foreach (var newBook in newBooks)
            {
                Common.ensureFileNameIsValid(newBook); // takes care of "forbidden" and "oversized" file names
                if (newBook.FileNameIndex > 0)
                {
                    newBook.filename = newBook.filename + "_" + newBook.FileNameIndex.ToString();
                }
            }
        }

        /// <summary>
        /// Lists only the top level of the folder, not its subfolders, and keeps only the
        /// lowercased file name, so "C:\Out\Data.xlsx" gives "data.xlsx". A missing folder makes
        /// Directory.GetFiles throw, and PreRun's catch reports that as failure.
        /// </summary>
        private List<string> GetExistingFileNameLowerCase(string path)
        {
            List<string> res = new List<string>();

            String[] files = Directory.GetFiles(path);
            foreach (var file in files)
            {
                res.Add(Path.GetFileName(file).ToLower());
            }

            return res;
        }

        /// <summary>
        /// Builds the lowercase "name.extension" form for every book, so it can be compared with
        /// the folder listing.
        /// </summary>
        private List<string> GetProposedFileNamesLowerCase(List<NewBookInfo> newbooks)
        {
            List<string> res = new List<string>();
            foreach (NewBookInfo newbook in newbooks)
            {
                res.Add(newbook.filename.ToLower() + "." + newbook.extension.ToLower());
            }
            return res;
        }

        private void DestinationTab_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The checkbox has no text and no tab stop, so this label acts as its caption. Hovering
        /// sets the checkbox's non-public "highlited" property through reflection, and Invalidate
        /// repaints it in that state.
        /// </summary>
        private void labelAutoRename2_MouseEnter(object sender, EventArgs e)
        {
            checkBoxAutoRename2.GetType().InvokeMember("highlited", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, checkBoxAutoRename2, new object[] { true });
            checkBoxAutoRename2.Invalidate();
        }

        /// <summary>
        /// Clears the same property when the pointer leaves, and repaints the checkbox.
        /// </summary>
        private void labelAutoRename2_MouseLeave(object sender, EventArgs e)
        {
            checkBoxAutoRename2.GetType().InvokeMember("highlited", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, checkBoxAutoRename2, new object[] { false });
            checkBoxAutoRename2.Invalidate();
        }

        /// <summary>
        /// Clicking the caption toggles the checkbox, just as clicking the box itself does.
        /// </summary>
        private void labelAutoRename2_Click(object sender, EventArgs e)
        {
            checkBoxAutoRename2.Checked = !checkBoxAutoRename2.Checked;
        }

        /// <summary>
        /// The label holds the tab stop, so Space on the focused label is what toggles the option
        /// from the keyboard.
        /// </summary>
        private void labelAutoRename2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                checkBoxAutoRename2.Checked = !checkBoxAutoRename2.Checked;
            }
        }

        /// <summary>
        /// Same reflection-based hover highlight as for the auto-rename caption, applied to the
        /// open-folder checkbox.
        /// </summary>
        private void labelOpenFolder_MouseEnter(object sender, EventArgs e)
        {
            checkBoxOpenFolder.GetType().InvokeMember("highlited", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, checkBoxOpenFolder, new object[] { true });
            checkBoxOpenFolder.Invalidate();
        }

        private void labelOpenFolder_MouseLeave(object sender, EventArgs e)
        {
            checkBoxOpenFolder.GetType().InvokeMember("highlited", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, checkBoxOpenFolder, new object[] { false });
            checkBoxOpenFolder.Invalidate();
        }

        /// <summary>
        /// Toggles the open-folder checkbox from its caption label.
        /// </summary>
        private void labelOpenFolder_Click(object sender, EventArgs e)
        {
            checkBoxOpenFolder.Checked = !checkBoxOpenFolder.Checked;
        }

        /// <summary>
        /// Space on the focused caption toggles the open-folder option.
        /// </summary>
        private void labelOpenFolder_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                checkBoxOpenFolder.Checked = !checkBoxOpenFolder.Checked;
            }
        }
    }
}
