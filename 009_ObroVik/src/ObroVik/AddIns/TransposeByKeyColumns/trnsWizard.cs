/*
 * Runs a four-step modal wizard over an Excel range and then starts an ActionProcess run with the
 * collected settings. Each step is a tab that is built once and cached, then swapped into
 * panelTabs through ActiveTab. The ActiveTab setter refreshes the buttons and the caption. Next
 * validates the current tab before it moves on, and on the last step it saves Options and calls
 * processdata. Range and header-row changes from the SelectRangeController rebuild or refresh
 * ActionProcess.RangeColumns and then raise RefreshColumns for the tabs. Execute is the entry
 * point: it checks the Office version and the selection, shows the dialog, and then records
 * statistics and shows the final message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Common;
using AdxHelper;
using Microsoft.Office.Interop.Excel;
using Ixnenex.Helper.XL;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    /// <summary>
    /// The form is kept out of COM. It owns the step tabs, the range controller and the
    /// ActionProcess that does the work once the last step validates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class trnsWizard : FloatingForm
    {
        #region Private Fields and Public Properties

        /// <summary>
        /// The one tab now placed in panelTabs. The four fields below cache each step tab after its
        /// getter first builds it, so going back and forth reuses the same instances and keeps
        /// their state.
        /// </summary>
        CustomTab activeTab;
        SelectTableTab selectTableTab;
        KeyColumnsTab keyColumnsTab;
        ActionColumnsTab actionColumnsTab;
        TransposedColumnsTab transposedColumnsTab;

        /// <summary>
        /// Built in the constructor from Options. Range-controller handlers return early while it
        /// is still null.
        /// </summary>
        internal Actions.ActionProcess ActionProcess;
        /// <summary>
        /// Shared with ActionProcess, which receives this same instance, so settings the tabs
        /// change are seen by the run. It is saved only after the last step validates.
        /// </summary>
        internal Classes.AppOptions Options;

        private System.ComponentModel.IContainer components;
        private AdxControls.Button buttonCancel;
        private AdxControls.Panel panelTabs;
        private AdxControls.BottomPanel panelBottom;
        private AdxControls.Button buttonBack;
        internal AdxControls.Button buttonNext;
        /// <summary>
        /// Holds the single selectRangeControllerItem added in InitializeComponent. Its address and
        /// header-row events drive fillColumns.
        /// </summary>
        internal SelectRangeController selectRangeController;
        internal SelectRangeControllerItem selectRangeControllerItem;

        /// <summary>
        /// The getter returns the cached tab. The setter swaps the displayed step.
        /// </summary>
        internal CustomTab ActiveTab
        {
            get { return activeTab; }
            set
            {
                // Assigning the tab already shown does nothing, so no layout pass, no button
                // refresh and no DPI reset happens.
                if (activeTab != value)
                {
                    this.SuspendLayout();
                    try
                    {
                        // Only one step tab is ever a child of panelTabs; the old one is removed
                        // before the new one is added.
                        if (activeTab != null)
                            this.panelTabs.Controls.Remove(activeTab);
                        activeTab = value;
                        if (activeTab != null)
                            this.panelTabs.Controls.Add(value);
                        // Picking cells in the sheet is enabled only while the range-selection
                        // step is shown.
                        this.SelectionManager.Enabled = activeTab == selectTableTab;
                        updateButtons();
                    }
                    finally
                    {
                        this.ResumeLayout();
                    }
                    // Runs after layout resumes, so the new tab is rescaled to the form's current
                    // DPI.
                    this.activeTab.ResetDPI(DPI, DPIFactor);
                }
            }
        }

        #endregion Private Fields

        #region Class Constructor

        /// <summary>
        /// The steps run in a set order. Options must exist before ActionProcess is built from it.
        /// Setting ActiveTab calls updateButtons, which re-enables Next on step 1, and updateState
        /// then runs after it, so a blocked state is not overwritten.
        /// </summary>
        internal trnsWizard(AddinManager manager)
        {
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Flat = false;
            this.EnableDock = false;

            this.AcceptButton = buttonNext;
            this.CancelButton = buttonCancel;

            initialize();

            applyLanguage();

            this.Options = new Classes.AppOptions();

            this.ActionProcess = new Actions.ActionProcess(this.Options);

            ActiveTab = this.GetSelectTableTab();

            using (AdxThreadInfo info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                updateState(info);
            }


            // Titles and icons for the messages and the range dialog shown by the range
            // controller.
            selectRangeController.MessagesIcon = AddinImages.transpose_by_key_columns_all_16_64;
            selectRangeController.MessagesTitle = Localization.strings.ProductNameShort;
            selectRangeControllerItem.SelectOptions.RangeDialogTitle = Localization.strings.ProductNameShort;
            selectRangeControllerItem.SelectOptions.RangeDialogText = Localization.ui.PromptDialogSelectSearchRange;


            // Builds and caches the key-columns tab ahead of navigation; the return value is
            // discarded.
            GetKeyColumnsTab();

            // The help link depends on the step shown when help is requested.
            this.panelBottom.AdxHelpLinkNeeded += new ObroVik.AddIns.AdxControls.HelpLinkNeededEventHandler(this.onPanelBottom_HelpLinkNeeded);
            this.panelBottom.ThreadInfoProperties = ObroVik.AddIns.TransposeByKeyColumns.Consts.GetThreadInfoProperties();
        }

        #endregion Class Constructor

        #region Initialization

        private void initialize()
        {
            // The lambda reads ActiveTab only when it runs, not when it is posted.
            PostCallback(param => { this.ActiveTab.Initialize(); }, null, 100);//delayed operations to show the form immidiatelly
        }

        private void applyLanguage()
        {
            this.Text = Localization.ui.CaptionWizard;

            buttonCancel.Text = Localization.ui.btnCancel;
            buttonNext.Text = Localization.ui.btnNext;
            buttonBack.Text = Localization.ui.btnBack;
        }

        #region CustomTabs getters

        /// <summary>
        /// The tab is built once, docked to fill the panel and scaled to the form's DPI, then
        /// reused on later calls. The three getters below follow the same pattern.
        /// </summary>
        internal SelectTableTab GetSelectTableTab()
        {
            if (selectTableTab == null)
            {
                selectTableTab = new SelectTableTab(this);
                selectTableTab.Dock = DockStyle.Fill;
                selectTableTab.ResetDPI(this.DPI, this.DPIFactor);
            }
            return selectTableTab;
        }

        internal KeyColumnsTab GetKeyColumnsTab()
        {
            if (keyColumnsTab == null)
            {
                keyColumnsTab = new KeyColumnsTab(this);
                keyColumnsTab.Dock = DockStyle.Fill;
                keyColumnsTab.ResetDPI(this.DPI, this.DPIFactor);
            }
            return keyColumnsTab;
        }

        internal TransposedColumnsTab GetTransposedColumnsTab()
        {
            if (transposedColumnsTab == null)
            {
                transposedColumnsTab = new TransposedColumnsTab(this);
                transposedColumnsTab.Dock = DockStyle.Fill;
                transposedColumnsTab.ResetDPI(this.DPI, this.DPIFactor);
            }
            return transposedColumnsTab;
        }

        internal ActionColumnsTab GetActionColumnsTab()
        {
            if (actionColumnsTab == null)
            {
                actionColumnsTab = new ActionColumnsTab(this);
                actionColumnsTab.Dock = DockStyle.Fill;
                actionColumnsTab.ResetDPI(this.DPI, this.DPIFactor);
            }
            return actionColumnsTab;
        }
        #endregion

        /// <summary>
        /// Next is disabled and Back hidden when the version is unregistered or unactivated and
        /// TrialDays is below 1. For example, registered with TrialDays 0 but not activated blocks
        /// the wizard. Registered and activated never blocks it, whatever TrialDays holds.
        /// </summary>
        private void updateState(AdxThreadInfo info)
        {
            if (!info.RegisteredVersion || !info.ActivatedVersion)
                if (info.TrialDays < 1)
                {
                    this.buttonNext.Enabled = false;
                    this.buttonBack.Visible = false;
                }


        }
        #endregion Initialization

        #region UI Event Handlers

        /// <summary>
        /// Steps back by tab ID: ID 2, 3 and 4 each go to the previous tab. ID 1 and any other ID
        /// do nothing. Focus ends on Next, the AcceptButton, so Enter moves forward again.
        /// </summary>
        void onButtonBack_Click(object sender, EventArgs e)
        {
            switch (activeTab.ID)
            {
                case 2: ActiveTab = GetSelectTableTab(); break;
                case 3: ActiveTab = GetKeyColumnsTab(); ActiveTab.Focus(); buttonNext.Focus(); break;
                case 4: ActiveTab = GetTransposedColumnsTab(); ActiveTab.Focus(); buttonNext.Focus(); break;
            }
        }

        /// <summary>
        /// The tab only changes when Validate returns true, so a tab that fails validation keeps
        /// the user on it. On ID 4 a successful validation saves Options, marks the add-in for
        /// crash tracking and runs processdata.
        /// </summary>
        void onButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                switch (activeTab.ID)
                {
                    case 1: if (ActiveTab.Validate() == true) { ActiveTab = GetKeyColumnsTab(); ActiveTab.Focus(); buttonNext.Focus(); } break;
                    case 2: if (ActiveTab.Validate() == true) { ActiveTab = GetTransposedColumnsTab(); ActiveTab.Focus(); buttonNext.Focus(); } break;
                    case 3: if (ActiveTab.Validate() == true) { ActiveTab = GetActionColumnsTab(); ActiveTab.Focus(); buttonNext.Focus(); } break;
                    case 4:
                        if (ActiveTab.Validate() == true)
                        {
                            this.Options.Save();

                            ObroVik.AddIns.Common.CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.Transpose);

                            processdata();
                        }
                        break;
                }
                if (ActiveTab != null)
                    ActiveTab.ResetDPI(DPI, DPIFactor);
            }
            catch (EAdxExcelAddinException exc)
            {
                AddinManager.Logger.AddException("onButtonNext_Click()", exc);

                Messages.ShowWarning(AddinImages.transpose_by_key_columns_all_16_64, exc.Message, Localization.strings.ProductNameShort);
            }

        }

        void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Notice requests always get the general product link. Otherwise the link matches the
        /// shown step by comparing instances with the cached tabs. With no tab, or a tab that
        /// matches none, e.Link is left as it was.
        /// </summary>
        void onPanelBottom_HelpLinkNeeded(object sender, AdxControls.HelpLinkNeededEventArgs e)
        {
            if (e.Source == AdxControls.HelpActionSource.Notice)
            {
                e.Link = Localization.strings.ProductHelpLink;
                return;
            }

            if (ActiveTab == null)
                return;

            if (ActiveTab == selectTableTab)
                e.Link = Localization.strings.ProductHelpLinkStep1;
            else if (ActiveTab == keyColumnsTab)
                e.Link = Localization.strings.ProductHelpLinkStep2;
            else if (ActiveTab == transposedColumnsTab)
                e.Link = Localization.strings.ProductHelpLinkStep3;
            else if (ActiveTab == actionColumnsTab)
                e.Link = Localization.strings.ProductHelpLinkStep4;
        }

        /// <summary>
        /// A new address rebuilds the whole column list (fillColumns(false)) and updates the tip on
        /// the selection step if that step is shown.
        /// </summary>
        void onSelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            if (ActionProcess == null)
                return;

            if (this.ActiveTab == this.selectTableTab && this.selectTableTab != null)
            {
                this.selectTableTab.UpdateTipState();
            }
            fillColumns(false);
            if (this.selectRangeControllerItem.HeaderEditor != null)
            {
                // The header-row editor stays enabled unless the selected range's A1 address
                // equals the full range of the list object (Excel table) that contains it. With no
                // range, it stays enabled.
                bool enableEditor = true;
                Microsoft.Office.Interop.Excel.Range range = e.Item.GetRange();
                if (range != null)
                {
                    ObroVik.AddIns.Common.ExcelHelper.GetListObject(e.Item.GetRange(), (table, tableRange) =>
                    {
                        if (tableRange.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) ==
                            range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))
                            enableEditor = false;
                    });
                    // Releases the COM reference to the range that was read for the comparison.
                    Marshal.ReleaseComObject(range);
                }
                this.selectRangeControllerItem.HeaderEditor.Enabled = enableEditor;
            }

        }

        /// <summary>
        /// A change in the header-row count keeps the column set and only refreshes names and
        /// first-cell data.
        /// </summary>
        void onSelectRangeController_ItemHeaderRowsCountChanged(object sender, HeaderRowsCountChangedEventArgs e)
        {
            if (ActionProcess == null)
                return;

            fillColumns(true);
        }

        #endregion

        #region Form Event Handlers

        /// <summary>
        /// On Cancel, the range controller puts back the range that was selected when the wizard
        /// started.
        /// </summary>
        private void on_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.Cancel)
                selectRangeController.RestoreStartRange();
        }

        private void on_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close with no recorded reason while the result is Cancel is vetoed. A close that
            // has a reason, such as the Close() in onButtonCancel_Click, still ends the form.
            if (e.CloseReason == CloseReason.None && this.DialogResult == DialogResult.Cancel)
                e.Cancel = true;
        }

        private void on_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                panelBottom.RaiseF1Click();
        }
        /// <summary>
        /// KeyPreview lets the form see Escape first. While the active tab has a popup open, Escape
        /// is left to that popup.
        /// </summary>
        void on_KeyDown(object sender, KeyEventArgs e)
        {
            bool isPopupActive = ActiveTab != null && ActiveTab.IsPopupActive();

            if (e.KeyCode == Keys.Escape && isPopupActive == false)
                this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The tab hidden in OnBeforeDPIChanged is shown again in finally, even if ResetDPI throws,
        /// so the step is never left invisible.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor);
            }
            finally
            {
                this.ResumeLayout();
                if (ActiveTab != null)
                    ActiveTab.Visible = true;
            }
        }

        protected override void OnBeforeDPIChanged()
        {
            base.OnBeforeDPIChanged();

            if (ActiveTab != null)
                ActiveTab.Visible = false;
        }

        /// <summary>
        /// Focus starts on Next. The thread-info check then runs once in initial-registration mode
        /// after the form is visible.
        /// </summary>
        private void on_Shown(object sender, EventArgs e)
        {
            this.ActiveControl = buttonNext;

            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.ToInitialRegistration, DisplayModeParameters.Instance, true);
        }

        #endregion


        #region Action Routines (Execute... methods)

        /// <summary>
        /// Sets the bottom buttons for the current tab ID. ID 1 hides Back and re-enables Next. IDs
        /// 2–4 show Back, and ID 4 relabels Next as the finishing button. ID 5 hides both and turns
        /// Cancel into a stop button with no bar menu.
        /// </summary>
        void updateButtons()
        {
            switch (activeTab.ID)
            {
                case 1:
                    {
                        this.buttonBack.Visible = false;
                        this.buttonNext.Enabled = true;
                        this.buttonNext.Visible = true;
                        this.buttonNext.Text = Localization.ui.btnNext;
                        this.buttonCancel.Text = Localization.ui.btnCancel;

                        this.panelBottom.ShowBarMenu = true;
                    } break;
                case 2:
                    {
                        this.buttonBack.Visible = true;
                        this.buttonNext.Text = Localization.ui.btnNext;

                        this.panelBottom.ShowBarMenu = true;
                    } break;
                case 3:
                    {
                        this.buttonBack.Visible = true;
                        this.buttonNext.Text = Localization.ui.btnNext;

                        this.panelBottom.ShowBarMenu = true;
                    } break;

                case 4:
                    {
                        this.buttonBack.Visible = true;
                        this.buttonNext.Text = Localization.ui.btnNextToFinish;

                        this.panelBottom.ShowBarMenu = true;
                    } break;

                case 5:
                    {
                        this.buttonBack.Visible = false;
                        this.buttonNext.Visible = false;
                        this.buttonCancel.Text = Localization.ui.btnCancelToStop;
                        this.buttonCancel.ButtonType = AdxControls.ButtonType.ResultCancel;

                        this.panelBottom.ShowBarMenu = false;
                    } break;
            }

            // The step caption is formatted with the tab ID and a fixed total of 4. For example,
            // ID 3 passes 3 and 4 to CaptionStep.
            this.Text = Localization.ui.CaptionWizard + " - " + string.Format(Localization.ui.CaptionStep, activeTab.ID, 4);
        }

        /// <summary>
        /// When onlyRefreshText is true, the existing RangeColumns objects are kept and only their
        /// text and address fields are updated from fresh data, matched by Column. Entries with no
        /// match keep their old values, and new columns are not added. When it is false, the list
        /// is replaced. Either way, subscribers are told which mode was used.
        /// </summary>
        void fillColumns(bool onlyRefreshText)
        {
            if (onlyRefreshText)
            {
                var columns = this.selectRangeControllerItem.GetColumnsData();
                foreach (var columnData in this.ActionProcess.RangeColumns)
                {
                    var col = columns.Find(c => c.Column == columnData.Column);
                    if (col != null)
                    {
                        columnData.OriginalName = col.OriginalName;
                        columnData.Name = col.Name;
                        columnData.FirstCellContent = col.FirstCellContent;
                        columnData.FirstCellValue2 = col.FirstCellValue2;
                        columnData.FullAddress = col.FullAddress;
                    }
                }
            }
            else
            {
                this.ActionProcess.RangeColumns = this.selectRangeControllerItem.GetColumnsData();
            }


            if (RefreshColumns != null)
            {
                RefreshColumns(onlyRefreshText);
            }
        }

        /// <summary>
        /// Checks the license state again and returns without running if it fails. Screen updating
        /// is switched off for the run and always restored to its prior value in the outer finally,
        /// including on the early returns.
        /// </summary>
        void processdata()
        {
            using(AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                if (
                    (threadInfo.RegisteredVersion == false || threadInfo.ActivatedVersion == false)
                    && threadInfo.TrialDays < 1)
                    return;
            }
            
            bool screenUpdating= true;
            try
            {
                screenUpdating = adxExcelUtils.Application.ScreenUpdating;
                adxExcelUtils.Application.ScreenUpdating = false;

                string tmpBackupSheet = string.Empty;
                try
                {
                    // A backup is made only when it is requested and VisibleOnly is off. BackupAll
                    // uses AutoBackup; otherwise the worksheet is copied to a temporary sheet
                    // whose name is kept in tmpBackupSheet. If either backup fails, nothing runs.
                    if (this.Options.BackupChecked && !this.Options.VisibleOnly)
                    {
                        Worksheet sheet = null;
                        try
                        {
                            if (this.Options.BackupAction == AutoBackupActions.BackupAll)
                            {
                                sheet = this.selectRangeControllerItem.SelectedRange.GetWorksheet();
                                if (!AutoBackup.CreateBackup(null, Localization.ui.ribbonButtonCaption, sheet, AddinImages.transpose_by_key_columns_all_16_64, Localization.strings.ProductNameShort))
                                    return;
                            }
                            else
                            {
                                sheet = this.selectRangeControllerItem.SelectedRange.GetWorksheet();
                                if (!adxExcelUtils.BackupWorksheet(sheet, Localization.strings.ProductNameShort, AddinImages.transpose_by_key_columns_all_16_64, out tmpBackupSheet))
                                    return;
                            }
                        }
                        finally
                        {
                            if (sheet != null)
                                Marshal.ReleaseComObject(sheet);
                            sheet = null;
                        }
                    }

                    this.ActionProcess.DataChanged = false;
                    // ActionProcess pulls the whole range, header or data range on demand through
                    // this callback. An unknown area yields null.
                    this.ActionProcess.GetData = tableArea =>
                    {
                        switch (tableArea)
                        {
                            case TableArea.All: return this.selectRangeControllerItem.GetRange();
                            case TableArea.Header: return this.selectRangeControllerItem.GetHeaderRange();
                            case TableArea.Data: return this.selectRangeControllerItem.GetDataRange();
                        }
                        return null;
                    };

                    // The run's result becomes the form's DialogResult, which closes the modal
                    // dialog unless it is None.
                    DialogResult = this.ActionProcess.Run();
                }
                catch (EAdxExcelAddinAbortException e)
                {
                    AddinManager.Logger.AddException("Execute() EAdxExcelAddinAbortException", e);
                }
                catch (EAdxExcelAddinWarning e)
                {
                    AddinManager.Logger.AddException("Execute() EAdxExcelAddinWarning", e);
                    Messages.ShowWarning(AddinImages.transpose_by_key_columns_all_16_64, e.Message, Localization.strings.ProductNameShort);
                    DialogResult = DialogResult.Cancel; ;
                }
                catch (Exception e)
                {
                    AddinManager.Logger.AddException("Execute()", e);

                    DialogResult = DialogResult.Cancel;
                    throw;
                }

                // The temporary backup sheet is deleted when the run reports that no data changed.
                if (!string.IsNullOrEmpty(tmpBackupSheet) && !this.ActionProcess.DataChanged)
                    adxWorksheetUtils.Delete(tmpBackupSheet);
            }
            finally
            {
                adxExcelUtils.Application.ScreenUpdating = screenUpdating;
            }
        }

        /// <summary>
        /// Checks the current Excel selection for six blocking conditions: sheet or cell
        /// protection, in-place editing, cross-sheet selection and two dependent-cell cases. Only a
        /// No result stops launch, and a null selection passes.
        /// </summary>
        private bool checkInputData()
        {
            Microsoft.Office.Interop.Excel.Range selection = (Microsoft.Office.Interop.Excel.Range)adxExcelUtils.Application.Selection;

            if (selection != null)
            {
                List<ObroVik.AddIns.XL.LaunchConditions.lcKind> lc = new List<ObroVik.AddIns.XL.LaunchConditions.lcKind>();
                lc.Add(ObroVik.AddIns.XL.LaunchConditions.lcKind.SheetProtection);
                lc.Add(ObroVik.AddIns.XL.LaunchConditions.lcKind.CellsProtection);
                lc.Add(ObroVik.AddIns.XL.LaunchConditions.lcKind.SheetInPlaceEditing);
                lc.Add(ObroVik.AddIns.XL.LaunchConditions.lcKind.InvalidCrossSheetSelection);
                lc.Add(ObroVik.AddIns.XL.LaunchConditions.lcKind.DependentCellEditing);
                lc.Add(ObroVik.AddIns.XL.LaunchConditions.lcKind.DependentSkippedCell);

                ObroVik.AddIns.XL.LaunchConditions.CheckResult lcRes = ObroVik.AddIns.XL.LaunchConditions.Check(AddinImages.transpose_by_key_columns_all_16_64, Localization.strings.ProductNameShort, lc.ToArray(), selection);
                Marshal.ReleaseComObject(selection);

                return lcRes != ObroVik.AddIns.XL.LaunchConditions.CheckResult.No;
            }
            return true;
        }

        internal event Action<bool> RefreshColumns;
        /// <summary>
        /// Entry point. It shows the wizard only if the Office version is supported and the
        /// selection passes checkInputData. Start is counted on every shown run and Finish only on
        /// OK. A failure while saving statistics is logged and does not stop the final message.
        /// </summary>
        internal void Execute(ObroVik.MSO.ADXAddinModule module, IntPtr activeHwnd)
        {
            try
            {
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(module, Localization.strings.ProductNameShort, ObroVik.AddIns.TransposeByKeyColumns.Consts.msgNotSupportedVersion, AddinImages.transpose_by_key_columns_all_16_64))
                    return;

                if (!checkInputData())
                    return;

                try
                {
                    DialogResult dialogResult = this.ShowDialogEx(activeHwnd, true);

                    CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.Transpose);

                    try
                    {
                        global::AddIns.Templates.Statistic.Addin statAddin = global::AddIns.Templates.Statistic.Addin.Transpose;
                        global::AddIns.Templates.Statistic.Statistic statistic = global::AddIns.Templates.Statistic.Statistic.GetInstance();
                        if (statistic != null)
                        {
                            statistic[statAddin].Start++;
                            if (dialogResult == DialogResult.OK)
                            {
                                statistic[statAddin].Finish++;
                            }
                            statistic.Save();
                        }
                    }
                    catch (Exception x)
                    {
                        AddinManager.Logger.AddException("Execute() Statistic", x);
                    }

                    if (dialogResult == DialogResult.OK)
                    {
                        Messages.ShowInformation(adxExcelUtils.Application.MainWindowWrapper, AddinImages.transpose_by_key_columns_all_16_64, this.ActionProcess.GetFinalMessage(), Localization.strings.ProductNameShort, "");
                        new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.AfterEveryRun, DisplayModeParameters.Instance, true);
                    }
                }
                finally
                {
                    // Runs whether or not the dialog succeeded, resetting find options on the
                    // active sheet.
                    adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Worksheet);
                }

            }
            catch (Exception x)
            {
                AddinManager.Logger.AddException("Execute()", x);

                // Aborts are logged silently; every other failure is also shown to the user as a
                // warning.
                if (x is EAdxExcelAddinAbortException) return;

                Messages.ShowWarning(AddinImages.transpose_by_key_columns_all_16_64, x.Message, Localization.strings.ProductNameShort);
            }

        }
        #endregion

        /// <summary>
        /// Attaches the given text box as the range editor of the single controller item.
        /// </summary>
        internal void SetRangeEditor(AdxControls.TextBox textBox)
        {
            this.selectRangeControllerItem.RangeEditor = textBox;
        }

#pragma warning disable CS0169, 0169
        internal void SetHeaderEditor(AdxControls.CheckBoxHeaderRows checkBox)
        {
            this.selectRangeControllerItem.HeaderEditor = checkBox;
        }
#pragma warning restore

        /// <summary>
        /// Disposes ActionProcess and all four cached tabs, whatever the value of disposing. Only
        /// the active tab is a child control, so the others would otherwise not be disposed with
        /// the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.ActionProcess != null)
                this.ActionProcess.Dispose();
            this.ActionProcess = null;
            if (this.Options != null)
                this.Options = null;

            if (this.selectTableTab != null)
                this.selectTableTab.Dispose();
            this.selectTableTab = null;
            if (this.keyColumnsTab != null)
                this.keyColumnsTab.Dispose();
            this.keyColumnsTab = null;
            if (this.transposedColumnsTab != null)
                this.transposedColumnsTab.Dispose();
            this.transposedColumnsTab = null;
            if (this.actionColumnsTab != null)
                this.actionColumnsTab.Dispose();
            this.actionColumnsTab = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the bottom panel with Back, Next and Cancel, and the fill-docked tab panel. It
        /// sets up the range controller item for one area with auto-detected header and
        /// auto-expand, and wires the button, range and form events. KeyPreview is turned on so
        /// on_KeyDown and on_KeyUp see keys first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(trnsWizard));
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.panelTabs = new ObroVik.AddIns.AdxControls.Panel();
            this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
            this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(508, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(78, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            // 
            // panelTabs
            // 
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTabs.Location = new System.Drawing.Point(0, 0);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.Content;
            this.panelTabs.Size = new System.Drawing.Size(604, 438);
            this.panelTabs.TabIndex = 2;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ResultCancel;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(424, 14);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(78, 24);
            this.buttonNext.TabIndex = 11;
            this.buttonNext.Text = "Next >";
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 0;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonNext);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 438);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.NeverShowActivateButton = false;
            this.panelBottom.ShowAboutButton = true;
            this.panelBottom.ShowActivateButton = false;
            this.panelBottom.ShowBarMenu = true;
            this.panelBottom.ShowCollectionHelp = false;
            this.panelBottom.ShowF1Button = true;
            this.panelBottom.ShowHelpButton = true;
            this.panelBottom.ShowHomeButton = false;
            this.panelBottom.ShowLogoButton = false;
            this.panelBottom.ShowNoticeButton = false;
            this.panelBottom.ShowOptionsButton = false;
            this.panelBottom.ShowSupportButton = true;
            this.panelBottom.Size = new System.Drawing.Size(604, 49);
            this.panelBottom.TabIndex = 1;
            this.panelBottom.ThreadInfoProperties = null;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(340, 14);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(78, 24);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Text = "< Back";
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChanged);
            this.selectRangeController.ItemHeaderRowsCountChanged += new ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventHandler(this.onSelectRangeController_ItemHeaderRowsCountChanged);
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
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItem.SelectOptions.CropAfterSelect = true;
            this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.OneCell = false;
            this.selectRangeControllerItem.SelectOptions.OneColumn = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = false;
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
            // trnsWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(604, 487);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(617, 515);
            this.Name = "trnsWizard";
            this.ShowInTaskbar = true;
            this.Text = "Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.on_KeyUp);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
