/*
 * Runs the split-table wizard from Excel and keeps its pages, buttons and options in step. Execute
 * checks that Excel's main window is in front and shows one worksheet that is not protected or
 * marked final, in a workbook that is not shared, with a usable selection. It then builds the
 * wizard under a thread-info check, shows it modally and, on OK, runs ActionProcess under a
 * progress dialog before reporting results, opening folders or activating a new workbook. The
 * instance handlers move between tabs and copy the key-column grid and option controls into
 * ActionProcess.SourceSSR, ActionProcess.WizardScenario and Options. The static activeForm holds
 * the one open wizard and blocks a second Execute until the cleanup in Execute's finally block
 * disposes it and clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObroVik.XL;
using System.Text;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL.Classes;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Helpers;
using ObroVik.AddIns.Common;
using System.Runtime.InteropServices.ComTypes;
using ObroVik.AddIns.xlSplitTableWizard.Actions;
using static ObroVik.AddIns.xlSplitTableWizard.Actions.ActionProcess;
using ObroVik.AddIns.xlSplitTableWizard.HelpFunctions;
using System.Diagnostics;
using ObroVik.AddIns.xlSplitTableWizard.Localization;
using AdxHelper;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.xlSplitTableWizard.Settings;
using System.Linq;
using Microsoft.WindowsAPICodePack.Shell;
using System.IO;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.xlSplitTableWizard.Classes;
using AddIns.Templates.Statistic;
using strings = ObroVik.AddIns.xlSplitTableWizard.Localization.strings;
using CombinedColumnsItem = ObroVik.AddIns.XLCombineRows.Actions.CombinedColumnsItem;

namespace ObroVik.AddIns.xlSplitTableWizard
{
    public partial class swwWizard : FloatingForm
    {
        /// <summary>
        /// Sets every navigation button to a default state, then overrides it for the active tab,
        /// and finally rebuilds the window caption. The scenarios tab shows no step number; other
        /// tabs show ActiveTabIndex out of 4 steps.
        /// </summary>
        private void refreshButtons()
        {
            buttonSaveScenario.Visible = false;
            buttonBack.Visible = true;
            buttonBack.Enabled = true;
            buttonNext.Visible = true;
            buttonNext.Enabled = true;
            buttonFinish.Visible = false;
            buttonCancel.Visible = true;
            buttonStop.Visible = false;

            if (tabControl.ActiveTab == tabScenarious)
            {
                buttonBack.Visible = false;
                buttonNext.Enabled = true;
                buttonNext.Visible = true;
                buttonSaveScenario.Visible = false;
            }

            if (tabControl.ActiveTab == tabPageSelectTable)
            {
                buttonBack.Visible = true;
                buttonNext.Enabled = true;
                buttonNext.Visible = true;

                // On the table-selection page, Back is offered only when GetSavedScenariousCount
                // reports at least one saved scenario.
                if (GetSavedScenariousCount() > 0)
                {
                    buttonBack.Visible = true;
                }
                else
                {
                    buttonBack.Visible = false;
                }

                buttonSaveScenario.Visible = false;
            }

            if (tabControl.ActiveTab == tabPageAdditionalOptions)
            {
                buttonNext.Enabled = false;
                buttonNext.Visible = false;
                buttonFinish.Enabled = true;
                buttonFinish.Visible = true;
                buttonSaveScenario.Visible = false;
                buttonSaveScenario.Visible = true;
            }
            else
            if (tabControl.ActiveTab == tabPageFinish)
            {
                // On the finish page Stop replaces Cancel and becomes the form's CancelButton, so
                // Esc also reaches onButtonStop_Click. DialogResult.None keeps the button from
                // closing the form by itself, so the click handler decides the result.
                buttonBack.Visible = false;
                buttonNext.Visible = false;
                buttonFinish.Visible = false;
                buttonCancel.Visible = false;
                buttonStop.Text = ui.btnStop;
                buttonStop.DialogResult = DialogResult.None;
                buttonStop.Visible = true;
                CancelButton = buttonStop;
                buttonSaveScenario.Visible = true;
            }

            if (tabControl.ActiveTab == tabScenarious)
            {
                this.Text = strings.ProductNameShort;
            }
            else
            {
                // For example, with ActiveTabIndex 2 the caption is the short product name, " - ",
                // and captionStep formatted with 2 and 4.
                this.Text = strings.ProductNameShort + " - " + string.Format(ui.captionStep, tabControl.ActiveTabIndex, 4);
            }
        }

        #region Main Flow Methods
        public static void Execute(IntPtr activeWindow)
        {
            try
            {
                // Clears the stored result folder at the start, so a path left from an earlier run
                // cannot be opened after this one.
                AddinManager.Getinstance().stFolderPath = string.Empty;

                // A wizard is already open, so this call does nothing.
                if (activeForm != null)
                {
                    return;
                }

                // Goes on only when the foreground window's class name is XLMAIN, compared without
                // regard to case. A call made while another window is in front returns without a
                // message.
                if (string.Compare(ObroVik.NativeMethods.WinAPI.GetWindowClassName(ObroVik.NativeMethods.WinAPI.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    return;
                }

                // The COM references are kept in locals so the finally block below can release
                // each one, whether validation passes, returns early or throws.
                object excelActiveSheet = null;
                Excel.Window excelActiveWindow = null;
                Excel.Sheets selectedSheets = null;
                Excel.Workbook activeWb = null;

                try
                {
                    excelActiveSheet = adxExcelUtils.Application.ActiveSheet;

                    // A non-worksheet active sheet ends the call silently. The warnings thrown
                    // below pass through the finally block and reach the outer catch, which logs
                    // them and shows them.
                    if (!adxWorksheetUtils.IsWorksheet(excelActiveSheet))
                    {
                        return;
                    }

                    if (adxWorksheetUtils.IsFinal(excelActiveSheet as Excel.Worksheet))
                    {
                        throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.MarkedAsFinal);
                    }

                    if (adxWorksheetUtils.IsProtected(excelActiveSheet as Excel.Worksheet))
                    {
                        throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.ProtectedSheet);
                    }

                    excelActiveWindow = adxExcelUtils.Application.ActiveWindow;
                    selectedSheets = excelActiveWindow.SelectedSheets;

                    // More than one selected sheet (a grouped selection) is rejected with a
                    // warning.
                    if (excelActiveWindow != null && selectedSheets.Count > 1)
                    {
                        throw new EAdxExcelAddinWarning(Localization.messages.msgWarningMultipleSheetsSelected1);
                    }

                    activeWb = adxExcelUtils.Application.ActiveWorkbook;

                    if (adxWorkbookUtils.IsShared(activeWb))
                    {
                        throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.WarningCantProcessSharedWorkbookFormat1);
                    }
                }
                finally
                {
                    if (excelActiveSheet != null)
                    {
                        Marshal.ReleaseComObject(excelActiveSheet);
                    }
                    excelActiveSheet = null;

                    if (excelActiveWindow != null)
                    {
                        Marshal.ReleaseComObject(excelActiveWindow);
                    }
                    excelActiveWindow = null;

                    if (selectedSheets != null)
                    {
                        Marshal.ReleaseComObject(selectedSheets);
                    }
                    selectedSheets = null;

                    if (activeWb != null)
                    {
                        Marshal.ReleaseComObject(activeWb);
                    }
                    activeWb = null;
                }

                // Runs after the COM objects above are released. It fetches the active sheet again
                // and throws a warning for protected contents or for a selection that is not a
                // range with a current region.
                checkInputData();

                IntPtr hWnd = ObroVik.NativeMethods.WinAPI.GetActiveWindow();
                // If the thread-info check fails, no form is created and the method returns here,
                // before the try block whose finally does the cleanup.
                AdxThreadInfoCheck adxTicheck = new AdxThreadInfoCheck(AddinManager.IsCollection);

                RoamingProfile roamingProfile = null;
                using (AdxThreadInfo ati = new AdxThreadInfo(Consts.GetThreadInfoProperties(), roamingProfile))
                {
                    if (adxTicheck.Execute(ati))
                    {
                        activeForm = new swwWizard(ati);
                    }
                    else
                    {
                        activeForm = null;
                        return;
                    }
                }

                try
                {
                    DialogResult dlgResult;
                    // The active window handle becomes the dialog owner. Only DialogResult.OK,
                    // which internalNextClick and internalFinishClick set, leads to processing.
                    dlgResult = activeForm.ShowDialogEx(hWnd, true);

                    var okButtonClicked = (dlgResult == DialogResult.OK);

                    if (okButtonClicked)
                    {
                        try
                        {
                            // The crash marker is set before Run and cleared after it succeeds. A
                            // warning skips ClearAddinMarker and goes to the catch below; any
                            // other exception is logged and rethrown, also leaving the marker set.
                            CrashControl.MarkAddin(Addin.SplitTableIntoSheets);
                            // Runs ActionProcess.Run on the progress dialog's thread, owned by the
                            // window handle passed to Execute.
                            ProgressForm.DialogExecuteThread(
                                                   activeForm.ActionProcess.Run,
                                                   true,
                                                   new Win32WindowAdapter(activeWindow),
                                                   strings.ProductNameShort
                                                );
                            CrashControl.ClearAddinMarker(Addin.SplitTableIntoSheets);
                        }
                        catch (EAdxExcelAddinWarning ex)
                        {
                            AddinManager.Logger.AddException("Processdata", ex);
                            // A warning raised during the run is shown, and the code still goes on
                            // to the cancel check below.
                            Messages.ShowWarning(AddinImages.split_table_all_16_64, ex.Message, ui.WizardTitle);
                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException("Processdata", ex);
                            throw;
                        }

                        // A cancelled run restores the starting range and shows the stopped notice
                        // instead of the result message.
                        if (activeForm.ActionProcess.CancelProcessing())
                        {
                            activeForm.selectRangeController.RestoreStartRange();
                            Messages.ShowInformation(AddinImages.split_table_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningAddInStopped, ui.WizardTitle, "");
                        }
                        else
                        {
                            AddinManager.Logger.AddMessage("'Finish' clicked. Starting process");
                            // The output folder is remembered only when the result goes to
                            // multiple workbooks.
                            if (activeForm.ActionProcess.SourceSSR.SplitTo == ResultMode.MultipleWorkbooks)
                            {
                                AddinManager.Getinstance().stFolderPath = activeForm.ActionProcess.SourceSSR.FolderToSave;
                            }

                            string message = activeForm.ActionProcess.GetFinalMessage();
                            // When at least one workbook was produced on an Excel version newer
                            // than 2010, the message is stored and a user message is sent to the
                            // module window, whose handler displays it. The folder path is cleared
                            // unless OpenFolder is set, so that handler has no folder to open.
                            // Otherwise the message is shown here.
                            if (activeForm.ActionProcess.ActionResult.WorkBookCount > 0 && adxExcelUtils.Application.appVersion > ExcelVersion.Excel2010)
                            {
                                AddinManager.Getinstance().stResultMessage = message;
                                if (!activeForm.Options.OpenFolder) {
                                AddinManager.Getinstance().stFolderPath = string.Empty;
                                }
                                AddinManager.Getinstance().Module.SendMessage((int)AddinManager.Getinstance().uiUserMsg, IntPtr.Zero, new IntPtr(0));
                            }
                            else
                            {
                                AddinManager.Getinstance().stResultMessage = string.Empty;
                                // Screen updating is turned back on before the message box, so the
                                // sheet repaints behind it.
                                adxExcelUtils.Application.ScreenUpdating = true;
                                Messages.ShowInformation(AddinImages.split_table_all_16_64, message, ui.WizardTitle, "");
                                if (AddinManager.Getinstance().stFolderPath != string.Empty && activeForm.Options.OpenFolder)
                                {
                                    // The folder is opened in the shell only if it still exists.
                                    if (Directory.Exists(AddinManager.Getinstance().stFolderPath))
                                    {
                                        Process.Start(AddinManager.Getinstance().stFolderPath);
                                    }
                                }
                                // Runs the thread-info check again in AfterAllRunnings mode, only
                                // on this direct-message path.
                                adxTicheck.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.AfterAllRunnings, DisplayModeParameters.Instance, true);
                            }

                            if (activeForm.ActionProcess.SourceSSR.SplitTo == ResultMode.CurrentWorkbook)
                            {
                                // In current-workbook mode the start range is restored only when
                                // the scenario is not marked ready for running.
                                if (!activeForm.ActionProcess.WizardScenario.IsReadyForRunning)
                                {
                                    activeForm.selectRangeController.RestoreStartRange();
                                }
                            }
                            else if (activeForm.ActionProcess.SourceSSR.SplitTo == ResultMode.NewWorkbook)
                            {
                                // In new-workbook mode the name is handed to the module window for
                                // activation. The folder comes from the workbook's FullName: an
                                // unsaved workbook whose FullName has no directory gives an empty
                                // folder, and a name that cannot be resolved gives null, so in
                                // both cases no folder is opened.
                                if (!string.IsNullOrEmpty(activeForm.ActionProcess.ActionResult.NewWorkbookName))
                                {
                                    AddinManager.Getinstance().workbookNameToActivate = activeForm.ActionProcess.ActionResult.NewWorkbookName;
                                    AddinManager.Getinstance().Module.SendMessage((int)AddinManager.Getinstance().uiUserMsgActivateWorkbook, IntPtr.Zero, new IntPtr(0));

                                    if (activeForm.Options.OpenFolder)
                                    {
                                        string newWorkbookFolder = Path.GetDirectoryName(GetWorkbookPath(activeForm.ActionProcess.ActionResult.NewWorkbookName));
                                        if (!String.IsNullOrEmpty(newWorkbookFolder))
                                        {
                                            Process.Start(newWorkbookFolder);
                                        }
                                    }
                                }
                            }

                            // The trial form appears only when the copy is not both registered and
                            // activated, TrialDays is below 25 and duplicate rows were found. For
                            // example, TrialDays 20 gives 30 - 20 = 10 > 5 and shows the form;
                            // TrialDays 26 gives 4 and does not.
                            using (AdxThreadInfo ati = new AdxThreadInfo(Consts.GetThreadInfoProperties(), roamingProfile))
                            {
                                if (!ati.RegisteredVersion || !ati.ActivatedVersion)
                                {
                                    if (30 - ati.TrialDays > 5 && activeForm.ActionProcess.ActionResult.DuplicateRowsCount > 0)
                                    {
                                        ati.ShowTrialForm();
                                    }
                                }
                            }
                        }
                    }

                    // The increase type depends only on whether the dialog closed with OK, not on
                    // how Run ended.
                    Statistic.Increase(Addin.SplitTableIntoSheets, okButtonClicked ? global::AddIns.Templates.Statistic.IncreaseType.RunAndSuccess : global::AddIns.Templates.Statistic.IncreaseType.Run);
                }
                finally
                {
                    // Disposes both the static ActionProcess instance and the form and sets them
                    // to null, so the next Execute passes the activeForm guard.
                    if (ActionProcess.Instance != null)
                        ActionProcess.Instance.Dispose();

                    ActionProcess.Instance = null;

                    if (activeForm != null)
                    {
                        activeForm.Dispose();
                        activeForm = null;
                    }

                    #region release excel objects
                    object ActiveSheet = null;
                    try
                    {
                        // Resets the sheet's find options and turns screen updating and
                        // interactivity back on, so Excel stays usable even after an exception in
                        // the run.
                        ActiveSheet = adxExcelUtils.Application.ActiveSheet;
                        adxWorksheetUtils.ResetFindOptions(ActiveSheet as Excel.Worksheet);
                        adxExcelUtils.Application.ScreenUpdating = true;

                        if (!adxExcelUtils.Application.Interactive)
                        {
                            adxExcelUtils.Application.Interactive = true;
                        }
                    }
                    finally
                    {
                        if (ActiveSheet != null)
                        {
                            Marshal.ReleaseComObject(ActiveSheet);
                        }
                        ActiveSheet = null;
                    }
                    #endregion
                    // Forces a collection so runtime-callable wrappers freed above are finalized.
                    ReleaseMemory();
                }
            }
            catch (EAdxExcelAddinWarning ex)
            {
                // Only add-in warnings are caught here; any other exception reaches the caller of
                // Execute.
                AddinManager.Logger.AddException("Execute", ex);
                Messages.ShowWarning(AddinImages.split_table_all_16_64, ex.Message, ui.WizardTitle);
            }
        }

        #endregion

        #region Get WorkbookPath

        /// <summary>
        /// Looks up an open workbook by name in Application.Workbooks and returns its FullName. It
        /// returns null for a null or empty name, or when the lookup throws, for example because no
        /// open workbook has that name. Both COM references are released on every path.
        /// </summary>
        private static string GetWorkbookPath(string workbookNameToActivate)
        {
            if (!string.IsNullOrEmpty(workbookNameToActivate))
            {
                Excel.Workbook wb = null;
                Excel.Workbooks wbs = null;
                try
                {
                    wbs = adxExcelUtils.Application.Workbooks;
                    if (wbs != null)
                    {
                        wb = wbs[workbookNameToActivate];
                        if (wb != null)
                        {
                            return wb.FullName;
                        }
                    }
                }
                catch (Exception)
                {
                    // skip exception
                }
                finally
                {
                    if (wbs != null)
                    {
                        Marshal.ReleaseComObject(wbs);
                    }
                    wbs = null;
                    if (wb != null)
                    {
                        Marshal.ReleaseComObject(wb);
                    }
                    wb = null;
                }
            }
            return null;
        }

        #endregion

        #region Release Memory

        /// <summary>
        /// Waits for pending finalizers, then forces a collection up to generation 3, lowered to
        /// GC.MaxGeneration so the requested generation never exceeds the highest one. With
        /// MaxGeneration 2, generations 0 to 2 are collected.
        /// </summary>
        internal static void ReleaseMemory()
        {
            GC.WaitForPendingFinalizers();
            int level = 3;
            if (GC.MaxGeneration < level)
                level = GC.MaxGeneration;
            GC.Collect(level, GCCollectionMode.Forced);
        }

        #endregion

        #region Check Input Data Method

        /// <summary>
        /// Checks the active sheet and selection after Execute has confirmed a single worksheet.
        /// Protected contents raise a warning whose text depends on the Excel version. A selection
        /// that is not a Range, or whose CurrentRegion cannot be read, is logged and turned into
        /// the wrong-selection warning. All three COM references are released in the finally block.
        /// </summary>
        private static void checkInputData()
        {
            Excel.Range R = null;
            Excel.Range cr = null;
            Excel.Worksheet ws = null;

            try
            {
                ws = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;

                if (ws.ProtectContents)
                {
                    throw new EAdxExcelAddinWarning((adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2007) ? ObroVik.AddIns.Templates.Localization.messages.ProtectedSheet : ObroVik.AddIns.Templates.Localization.messages.ProtectedSheetExcel2000);
                }

                try
                {
                    R = (Excel.Range)adxExcelUtils.Application.Selection;
                    cr = R.CurrentRegion;
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("CheckInputData", ex);
                    throw new EAdxExcelAddinWarning(Localization.messages.msgErrorWrongSelection);
                }
            }
            finally
            {
                adxUtils.ReleaseComObject<Excel.Worksheet>(ws);
                adxUtils.ReleaseComObject<Excel.Range>(R);
                adxUtils.ReleaseComObject<Excel.Range>(cr);
            }
        }

        #endregion

        #region Event Handlers

        #region onPanelBottom_HelpLinkNeeded
        /// <summary>
        /// Supplies the help link for the active step. Requests that come from checkbox help are
        /// left without a link. Tabs not listed, such as the scenarios and finish tabs, leave
        /// e.Link unchanged.
        /// </summary>
        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            if (e.Source == HelpActionSource.CheckBoxHelp)
            {
                return;
            }

            if (tabControl.ActiveTab == null)
            {
                return;
            }

            if (tabControl.ActiveTab == tabPageSelectTable)
            {
                e.Link = strings.ProductHelpLinkStep1;
            }

            if (tabControl.ActiveTab == tabPageKeyColumns)
            {
                e.Link = strings.ProductHelpLinkStep2;
            }

            if (tabControl.ActiveTab == tabPageAction)
            {
                e.Link = strings.ProductHelpLinkStep3;
            }

            if (tabControl.ActiveTab == tabPageAdditionalOptions)
            {
                e.Link = strings.ProductHelpLinkStep4;
            }
        }
        #endregion

        #region Click for buttonNext
        /// <summary>
        /// When the current scenario is ready for running, Next skips the remaining pages: it
        /// processes the data with that scenario and closes with OK, so Execute runs it. Otherwise
        /// Next only moves one page on.
        /// </summary>
        private void internalNextClick(object sender, EventArgs e)
        {
            if (ActionProcess.Instance.WizardScenario.IsReadyForRunning)
            {
                processData(ActionProcess.Instance.WizardScenario);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                gotoNextPage();
            }
        }

        /// <summary>
        /// Forwards to the btnNextClickHandler delegate. While that delegate is null, a click does
        /// nothing.
        /// </summary>
        private void onButtonNext_Click(object sender, EventArgs e)
        {
            btnNextClickHandler?.Invoke(sender, e);
        }

        #endregion

        #region Click for buttonBack
        private void internalBackClick(object sender, EventArgs e)
        {
            gotoPrevPage();
        }

        private void onButtonBack_Click(object sender, EventArgs e)
        {
            btnBackClickHandler?.Invoke(sender, e);
        }
        #endregion

        #region Click for buttonStop
        /// <summary>
        /// Interrupts the running search and closes with Cancel, so Execute skips processing and
        /// records a plain Run statistic.
        /// </summary>
        private void onButtonStop_Click(object sender, EventArgs e)
        {
            ActionProcess.InterruptSearch();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Click for buttonFinish
        /// <summary>
        /// Unlike the scenario path in internalNextClick, processData receives null here, and the
        /// form then closes with OK.
        /// </summary>
        private void internalFinishClick(object sender, EventArgs e)
        {
            processData(null);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void onButtonFinish_Click(object sender, EventArgs e)
        {
            btnFinishClickHandler?.Invoke(sender, e);
        }
        #endregion
        #endregion

        #region checkAllColumns

        private string getFormattedCombinedColumnsList()
        {
            List<CombinedColumnsItem> DataColumns = ActionProcess.SourceSSR.CombinedColumns;

            List<string> dataList = new List<string>();
            for (int i = 0; i < DataColumns.Count; i++)
            {
                if (i > 9)
                {
                    break;
                }

                dataList.Add(String.Format(" {0}. {1}", i + 1, DataColumns[i].Column.Name));
            }

            if (DataColumns.Count > MAX_SHOWED_KEY_COLUMNS_COUNT)
            {
                dataList[dataList.Count - 2] = "     ·····";
                dataList[dataList.Count - 1] = string.Format(ui.msgTotalKeyColumnsInfoLineFormat, DataColumns.Count);
            }

            StringBuilder builder = new StringBuilder();
            foreach (string s in dataList)
            {
                builder.AppendLine(s);
            }

            return builder.ToString();
        }

        #endregion

        #region Work with table

        /// <summary>
        /// Counts the checked nodes in table.Nodes; an empty grid gives 0.
        /// </summary>
        private int getKeyColumns_CheckedCount()
        {
            int Result = 0;
            foreach (var item in table.Nodes)
            {
                if (item.Checked)
                {
                    Result++;
                }
            }

            return Result;
        }

        /// <summary>
        /// Refreshes the count labels afterwards, so they match the new check state.
        /// </summary>
        private void setAllKeyColumnsCheckedState(bool AChecked)
        {
            if (AChecked)
            {
                table.CheckAllNodes();
            }
            else
            {
                table.UncheckAllNodes();
            }

            refreshItemsCountLabelsSSR();
        }

        /// <summary>
        /// Requires between 1 and the key-column limit (400 on Excel 2007 and later, 80 before).
        /// For example, 410 checked on Excel 2007 gives a warning with 410, 400 and 10. It then
        /// rebuilds the key-column lists from the checked nodes in grid order.
        /// </summary>
        private void checkKeyColumnsSelectedCount()
        {
            // Count How Many Key Columns is Set

            int Count = getKeyColumns_CheckedCount();

            if (Count < 1)
            {
                throw new EAdxExcelAddinWarning(Localization.messages.msgWarningNoKeyColumnsSelect);
            }

            int max_key_columns;

            if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2007)
            {
                max_key_columns = 400;
            }
            else
            {
                max_key_columns = 80;
            }

            if (Count > max_key_columns)
            {
                throw new EDRETooManyKeyColumnsWarning(string.Format(Localization.messages.msgTooManykeyColumnsWarningFormat, Count, max_key_columns, Count - max_key_columns));
            }

            // Setting Key Columns

            ActionProcess.SourceSSR.KeyColumns.Clear();
            // The lists are cleared first so repeated calls do not append duplicates. Each checked
            // node adds one entry to KeyColumns and one to CountIndexCharacters, so the two stay
            // aligned by index.
            ActionProcess.SourceSSR.CountIndexCharacters.Clear();
            ActionProcess.WizardScenario.KeyColumns.Clear();

            foreach (var item in table.Nodes)
            {
                ColumnData cd = (ColumnData)item.Tag;
                if (item.Checked)
                {
                    cd.Tag = "keycolumn";
                    ActionProcess.SourceSSR.KeyColumns.Add(cd);
                    try
                    {
                        // A null cell converts to 0. A non-numeric value throws, and then 0 is
                        // recorded and no scenario column is added for that node.
                        int characterCount = Convert.ToInt32(item[tableColumnCountIndexCharacters.FieldName]);
                        ActionProcess.SourceSSR.CountIndexCharacters.Add(characterCount);
                        ActionProcess.WizardScenario.KeyColumns.Add(new SettingsColumn() {NumberInOrder = cd.Index, NumberOfCharacters = characterCount, Name = cd.Name});
                    }
                    catch (Exception)
                    {
                        ActionProcess.SourceSSR.CountIndexCharacters.Add(0);
                    }
                }
                else
                {
                    // Clearing the tag marks columns that are no longer keys.
                    cd.Tag = null;
                }
            }
        }

        #endregion

        #region onTabControl_TabChanged
        /// <summary>
        /// Loads the controls of the newly active tab from Options, or stores options gathered on
        /// the previous tabs. It turns the Excel range-selection manager on only for the
        /// table-selection page and, on the options page, to match textBoxActionHeader.Enabled.
        /// Then it refreshes the buttons and sets focus.
        /// </summary>
        private void onTabControl_TabChanged(object sender, EventArgs e)
        {
            var currentTab = tabControl.ActiveTab;

            if (currentTab == tabPageSelectTable)
            {
                radioByKeyColumns.Checked = Options.ByKeyColumns;
                radioEveryRows.Checked = !Options.ByKeyColumns;
                // The rows spinner is usable only in the every-N-rows mode.
                spinnerRows.Value = Options.RowsPerSegment;
                spinnerRows.Enabled = radioEveryRows.Checked;

                this.SelectionManager.Enabled = true;
                currentTab.SelectNextControl(null, true, true, false, true);
                // Selects the chosen range in Excel again when the user returns to this page.
                if (!selectRangeControllerItem.IsEmptyRange())
                {
                    selectRangeControllerItem.SelectedRange.Select();
                }
            }

            if (currentTab == tabPageKeyColumns)
            {
                this.SelectionManager.Enabled = false;
                refreshItemsCountLabelsSSR();

                // Focuses the first node when none is focused, so keyboard navigation in the grid
                // starts at the top.
                if ((table.FocusedNode == null) && (table.Nodes.Count > 0))
                {
                    table.FocusedNode = table.FirstNode;
                }

                table.Select();

                // setKeyRowsCheckbox must run first, because setDontBreakKeyValuesCheckbox reads
                // the checkbox and spinner values it sets.
                setKeyRowsCheckbox();
                setDontBreakKeyValuesCheckbox();
            }

            if (currentTab == tabPageAction)
            {
                // Stores the key-row and don't-break choices in Options on entering this tab; the
                // options page later reads Options.KeyRowsPerSegment.
                setKeyRowsPerSegmentOption();
                setDoNotBreakKeyValuesOption();
                this.SelectionManager.Enabled = false;

                // Default folder and file names are filled in only while they are empty, so values
                // entered on an earlier visit are kept.
                if (strFolderNameToSave == string.Empty)
                {
                    strFolderNameToSave = getCurrentWorkbookFolderName();
                }

                if (strFullFileNameToSave == string.Empty)
                {
                    // The default file name is the current workbook's folder, then
                    // ui.DefaultFileName, then the current workbook's file type.
                    strFullFileNameToSave = getCurrentWorkbookFolderName() + ui.DefaultFileName + getCurrentWorkbookFileType();
                }

                setOpenFolderCheckbox();
            }

            if (currentTab == tabPageAdditionalOptions)
            {
                setOpenFolderOption();
                // With a positive key-rows-per-segment value, naming by key values and trimming
                // are turned off and numbering is forced. A zero or negative value makes key-value
                // naming the default and restores TrialSpaces from Options. Splitting by row count
                // always forces numbering.
                if (Options.ByKeyColumns)
                {
                    if (Options.KeyRowsPerSegment > 0)
                    {
                        radioKeyValues.Enabled = false;
                        radioKeyValues.Checked = false;
                        radioNumber.Enabled = true;
                        radioNumber.Checked = true;
                        checkBoxTrimSpaces.Enabled = false;
                        checkBoxTrimSpaces.Checked = false;
                    }
                    else
                    {
                        radioKeyValues.Enabled = true;
                        radioKeyValues.Checked = true;
                        radioNumber.Enabled = true;
                        radioNumber.Checked = false;
                        checkBoxTrimSpaces.Enabled = true;
                        checkBoxTrimSpaces.Checked = Options.TrimSpaces;
                    }
                }
                else
                {
                    radioKeyValues.Enabled = false;
                    radioKeyValues.Checked = false;
                    radioNumber.Enabled = true;
                    radioNumber.Checked = true;
                    checkBoxTrimSpaces.Enabled = false;
                    checkBoxTrimSpaces.Checked = false;
                }

                this.SelectionManager.Enabled = textBoxActionHeader.Enabled;

                checkBoxCopyFormats.Checked = Options.CopyFormats;

                buttonFinish.Select();
            }

            if (currentTab == tabPageFinish)
            {
                this.SelectionManager.Enabled = false;
                fillProcessingPageInfo();
            }

            this.refreshButtons();
            // Puts focus on the text box the user edits first on the selection and options pages;
            // on other tabs no control is made active.
            if (tabControl.ActiveTab == tabPageSelectTable)
                ActiveControl = textBoxRange;
            else if (tabControl.ActiveTab == tabPageAdditionalOptions)
                ActiveControl = textBoxActionHeader;
            else
                ActiveControl = null;
        }

        private void setDoNotBreakKeyValuesOption()
        {
            Options.DoNotBreakKeyValues = currentCheckBoxDontBreakKeyValuesState;
        }

        /// <summary>
        /// Encodes the checkbox state in the sign: the spinner value when checked, its negative
        /// when unchecked. For example, spinner 5 gives 5 or -5, and 0 gives 0 in both states.
        /// setKeyRowsCheckbox uses Math.Abs to get the spinner value back.
        /// </summary>
        private void setKeyRowsPerSegmentOption()
        {
            int keyRowsPerSegmentValue = Math.Abs(currentSpinnerKeyRowsValue);
            if (!currentCheckBoxKeyRowsState)
            {
                keyRowsPerSegmentValue = -1 * keyRowsPerSegmentValue;
            }
            Options.KeyRowsPerSegment = keyRowsPerSegmentValue;
        }

        /// <summary>
        /// Don't-break is allowed only when key rows are on, the spinner is above 0 and exactly one
        /// key column is checked. Otherwise the box is disabled and unchecked, while
        /// currentCheckBoxDontBreakKeyValuesState keeps the stored choice for later.
        /// </summary>
        private void setDontBreakKeyValuesCheckbox()
        {
            bool dontBreakKeyValuesEnabled = checkBoxKeyRows.Checked && (spinnerKeyRows.Value > 0) && (getKeyColumns_CheckedCount() == 1);
            checkBoxDontBreakKeyValues.Enabled = dontBreakKeyValuesEnabled;
            if (!dontBreakKeyValuesEnabled)
            {
                checkBoxDontBreakKeyValues.Checked = false;
            }
            else
            {
                checkBoxDontBreakKeyValues.Checked = currentCheckBoxDontBreakKeyValuesState;
            }
        }

        private void setKeyRowsCheckbox()
        {
            checkBoxKeyRows.Enabled = true;
            checkBoxKeyRows.Checked = currentCheckBoxKeyRowsState;
            spinnerKeyRows.Enabled = true;
            spinnerKeyRows.Value = Math.Abs(currentSpinnerKeyRowsValue);
        }


        /// <summary>
        /// Shows the selected range's absolute local address and the numbered key-column list on
        /// the finish page.
        /// </summary>
        private void fillProcessingPageInfo()
        {
            labelSingleRangeAction.Text =  ActionProcess.SourceSSR.Item.SelectedRange.LocalAddressAbsolute;
            labelSingleRangeKeyColumns.Text = getFormattedCombinedColumnsList();
        }

        #endregion
    }
}
