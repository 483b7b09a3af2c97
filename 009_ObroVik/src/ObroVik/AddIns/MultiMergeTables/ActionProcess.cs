/*
 * Builds and runs a multi-table merge in Excel through one shared singleton. A Scenario becomes
 * lists of master and lookup MergeTable objects plus MergeSettings item lists. Each master is then
 * read, joined and updated against every lookup, in list order, under a progress dialog, with
 * screen updating and automatic calculation suspended. Option values are copied from the scenario
 * into the global Options instance before a run, and from Options back into a scenario before it
 * is saved. A lazily built cache of WorkbookInfo objects supplies CanClose flags and sheet
 * lookups. RunCompleted reports the error or the statistics and then disposes the singleton, so
 * the next Instance access starts with empty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.AdxControls;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Templates;
using System.IO;
using ObroVik.AddIns.MultiMergeTables.Localization;

namespace ObroVik.AddIns.MultiMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    partial class ActionProcess
    {
        internal static string WizardScenarioName = "WizardScenario";
        /// <summary>
        /// Backing field for the singleton. Instance fills it on first access, and Dispose clears
        /// it, so after a completed run the next access builds a fresh object with empty tables and
        /// settings.
        /// </summary>
        private static ActionProcess instance = null;

        /// <summary>
        /// Filled by InitializeMasterLookupTables or InitializeMasterTable. Run takes masters in
        /// this order, so the first entry is also the sheet that beforeComplete activates at the
        /// end.
        /// </summary>
        private List<MergeTable> masterTables = new List<MergeTable>();
        /// <summary>
        /// Filled by InitializeMasterLookupTables or SetLookupTable. Run joins every master against
        /// these tables in this order, and CloseIterationLookupWorkbooks peeks at the next entry to
        /// decide whether a lookup book may be closed.
        /// </summary>
        private List<MergeTable> lookupTables = new List<MergeTable>();
        //used for read master or lookup file without a main table
        internal List<MergeTable> anotherTables = new List<MergeTable>(); 
        /// <summary>
        /// A non-empty value makes IsError true and makes RunCompleted show this text instead of
        /// the statistics. Initialize resets it, and Run sets it when an iteration runs out of
        /// memory.
        /// </summary>
        private string errorMsg = string.Empty;
        /// <summary>
        /// The scenario that Run and Run(ProgressValueArgs) work from. Its name starts the
        /// statistics log, and its BackupMasterSheets option decides whether a master is backed up.
        /// </summary>
        private Scenario wizardScenario;
        internal string cellA1LocalAddress = "$A$1";
        // Like the WizardScenario describes the last Scenario used we need a 
        // TOC entry specifically for the Scenario NOT passing through the wizard ( the simple merge command )
        private Scenario tempWizardScenario = new Scenario();
        /// <summary>
        /// Excel application used to enumerate workbooks for the Books cache and to restore the
        /// calculation mode after a run. It is set through ExcelApp, which has to happen before
        /// Books is first read.
        /// </summary>
        private _Application xlApp;
        /// <summary>
        /// Lazily built cache of workbook infos. A null value means the next Books access
        /// enumerates the Excel session again.
        /// </summary>
        private List<WorkbookInfo> books;
        /// <summary>
        /// Created on demand by the MergeSettings property and dropped by Dispose and
        /// SetLookupTable. The three expression getters at the end read this field directly and do
        /// not create it.
        /// </summary>
        private MergeSettings mergeSettings;
        /// <summary>
        /// Replaced with a new MergeStatistic by the constructor and by each Initialize, so issues
        /// from a previous run do not carry over.
        /// </summary>
        private MergeStatistic statistic;
        /// <summary>
        /// Copied from the progress cancel flag when Run finishes. When true, RunCompleted skips
        /// the statistics dialog.
        /// </summary>
        private bool cancelByUser;

        public Scenario TempWizardScenario
        {
            get { return tempWizardScenario; }
            set { tempWizardScenario = value; }
        }

        public Scenario WizardScenario
        {
            get { return wizardScenario; }
            set { wizardScenario = value; }
        }

        /// <summary>
        /// Empties both table lists without calling Dispose on the tables. Dispose, by contrast,
        /// disposes every table before clearing.
        /// </summary>
        public void ClearMasterLookupTables()
        {
            masterTables.Clear();
            lookupTables.Clear();
        }

        /// <summary>
        /// Prepares a scenario for Run in three steps. Its options are pushed into the global
        /// Options only when the scenario is ready for running. Then both table lists are rebuilt
        /// in an order chosen by the scenario type. Finally the merge settings item lists are
        /// replaced with the scenario's matching, update and add items. Building order matters
        /// because whichever side is built first may claim the active workbook.
        /// </summary>
        public void InitializeMasterLookupTables(Scenario scenario)
        {
            // A scenario that is not ready leaves the global Options untouched, and the tables and
            // settings below are still built from it.
            if(scenario.IsReadyForRunning)
            {
                Options.Instance.CaseSensitiveMatch = scenario.Options.CaseSensitiveMatching;
                Options.Instance.BackupChecked = scenario.Options.BackupMasterSheets;
                Options.Instance.AddNewRowsToTheEnd = scenario.Options.AddNonMatchingRowsToTheEndOfTheMainTable;
                Options.Instance.AddDuplicateRows = scenario.Options.InsertAdditionalMatchingRows;
                Options.Instance.AddDuplicateRowsToTheEnd = scenario.Options.AtTheEndOfTheMainTable;
                
                Options.Instance.SetColorForAdditionalRows = scenario.Options.SetBackgroundColorForAllAddedRows;
                Options.Instance.AdditionalRowsColor = scenario.Options.BackgroundColorForAllAddedRows;
                Options.Instance.AddStatusColumn = scenario.Options.AddStatusColumn;
                
                Options.Instance.UpdateOnlyEmptyCells = scenario.Options.EmptyCellsOnly;
                Options.Instance.UpdateIfLookupContainsData = scenario.Options.OnlyIfCellsInTheLookupTableContainData;
                Options.Instance.SetColorOfUpdatedCells = scenario.Options.SetBackgroundColorForUpdatedCells;
                Options.Instance.UpdatedValuesColor = scenario.Options.BackgroundColorForUpdatedCells;
            }

            // The flag passed to both lambdas is whether the type is
            // MergeMasterFromMultipleLookupTables. For that type masters are built first and
            // lookups second; for any other type the order is reversed. For example, with
            // UseCurrentWorkbook set and no recorded path, the master side's first book takes the
            // active workbook in that type, and the lookup side's first book takes it otherwise.
            СallSequence(scenario.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables
                , (isMergeMasterFromMultipleLookupTables) =>
                {
                    masterTables.Clear();

                    for (int i = 0; i < scenario.MasterBooks.Count; i++)
                    {
                        MultiMergeBook book = scenario.MasterBooks[i];
                        WorkbookInfo bookInfo = null;

                        // The first book, with UseCurrentWorkbook set and no path recorded yet,
                        // wraps the active workbook and records this book's FilePath. From then
                        // on, any book on either side with the same FilePath maps to the active
                        // workbook through the branch below.
                        if (i == 0 && scenario.UseCurrentWorkbook && string.IsNullOrEmpty(scenario.UseActiveWorkbookForThisFilePath))
                        {
                            adxWorkbookUtils.ProcessActiveWorkbook(activeWorkbook =>
                            {
                                bookInfo = new WorkbookInfo(activeWorkbook);
                                scenario.UseActiveWorkbookForThisFilePath = book.FilePath; //we do not know the full path yet, but the object is the same
                            });
                        }
                        else if(book.FilePath == scenario.UseActiveWorkbookForThisFilePath)//user select not the first book
                        {
                            // A book whose FilePath equals the recorded path reuses the active
                            // workbook object instead of the path-based constructor.
                            adxWorkbookUtils.ProcessActiveWorkbook(activeWorkbook =>
                            {
                                bookInfo = new WorkbookInfo(activeWorkbook);
                            });
                        }
                        else
                        {
                            // Every other book is described by its stored file path.
                            bookInfo = new WorkbookInfo(book.FilePath);
                        }

                        //These properties are removed from Scenario. You need to transfer them from an object to an object
                        WorkbookInfo opened = Books.Find(wi => wi.FullName == bookInfo.FullName);
                        // A matching entry in the Books cache, compared by FullName, passes its
                        // CanClose flag to the new info. CloseIterationLookupWorkbooks later
                        // checks that flag before closing a lookup book.
                        if (opened != null)
                        {
                            bookInfo.CanClose = opened.CanClose;
                        }

                        MultiMergeSheet sheetItem = null;
                        for (int j = 0; j < book.Sheets.Count; j++)
                        {
                            sheetItem = book.Sheets[j];
                            SheetInfo sheetInfo = null;
                            // The live active sheet is used only for the first sheet of each
                            // master book, and only when the type is master-from-multiple-lookups
                            // and both UseCurrentWorkbook and UseCurrentWorksheet are set. All
                            // other sheets are resolved by their stored name.
                            if (isMergeMasterFromMultipleLookupTables && j == 0 && scenario.UseCurrentWorkbook && scenario.UseCurrentWorksheet)
                            {
                                Excel.Worksheet ws = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                                sheetInfo = new SheetInfo(bookInfo, ws, sheetItem.RangeAddress, sheetItem.HeaderRowsCount);
                                bookInfo.Sheets.Add(sheetInfo);
                            }
                            else
                            {
                                sheetInfo = new SheetInfo(bookInfo, sheetItem.Name, sheetItem.RangeAddress, sheetItem.HeaderRowsCount);
                                bookInfo.Sheets.Add(sheetInfo);
                            }
                            // One master table per listed sheet, in book then sheet order. For
                            // example, two books with three and two sheets give five masters, and
                            // Run processes them in that order.
                            masterTables.Add(new MasterMergeTable(sheetInfo));
                        }
                    }
                }
                , (isMergeMasterFromMultipleLookupTables) => 
                {
                    // Mirrors the master lambda with the same active-workbook rules, but fills the
                    // lookup list.
                    lookupTables.Clear();
                    for (int i = 0; i < scenario.LookupBooks.Count; i++)
                    {
                        MultiMergeBook book = scenario.LookupBooks[i];
                        WorkbookInfo bookInfo = null;

                        if (i == 0 && scenario.UseCurrentWorkbook && string.IsNullOrEmpty(scenario.UseActiveWorkbookForThisFilePath))
                        {
                            adxWorkbookUtils.ProcessActiveWorkbook(activeWorkbook =>
                            {
                                bookInfo = new WorkbookInfo(activeWorkbook);
                                scenario.UseActiveWorkbookForThisFilePath = book.FilePath; //we do not know the full path yet, but the object is the same
                            });
                        }
                        else if (book.FilePath == scenario.UseActiveWorkbookForThisFilePath)//user select not the first book
                        {
                            adxWorkbookUtils.ProcessActiveWorkbook(activeWorkbook =>
                            {
                                bookInfo = new WorkbookInfo(activeWorkbook);                                
                            });
                        }
                        else
                        {
                            bookInfo = new WorkbookInfo(book.FilePath);
                        }

                        //These properties are removed from Scenario. You need to transfer them from an object to an object
                        WorkbookInfo opened = Books.Find(wi => wi.FullName == bookInfo.FullName);
                        if (opened != null)
                        {
                            bookInfo.CanClose = opened.CanClose;
                        }

                        MultiMergeSheet sheetItem = null;
                        for (int j = 0; j < book.Sheets.Count; j++)
                        {
                            sheetItem = book.Sheets[j];
                            SheetInfo sheetInfo = null;
                            // The condition is inverted from the master side. The active sheet
                            // goes to a lookup only when the type is not
                            // master-from-multiple-lookups.
                            if (!isMergeMasterFromMultipleLookupTables && j == 0 && scenario.UseCurrentWorkbook && scenario.UseCurrentWorksheet)
                            {
                                Excel.Worksheet ws = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                                sheetInfo = new SheetInfo(bookInfo, ws, sheetItem.RangeAddress, sheetItem.HeaderRowsCount);
                                bookInfo.Sheets.Add(sheetInfo);
                            }
                            else
                            {
                                sheetInfo = new SheetInfo(bookInfo, sheetItem.Name, sheetItem.RangeAddress, sheetItem.HeaderRowsCount);
                                bookInfo.Sheets.Add(sheetInfo);
                            }
                            // One lookup table per listed sheet. Run joins each master against
                            // these in this order.
                            lookupTables.Add(new LookupMergeTable(sheetInfo));
                        }
                    }
                });

            // Reading MergeSettings creates the settings object if it is null. The three item
            // lists are replaced with new lists here, so anything ClearMergeSettings set to null
            // becomes usable again.
            this.MergeSettings.MasterFields.Clear();
            this.MergeSettings.MatchingItems = new MergeSettingsItems();
            this.MergeSettings.MatchingItems.AddRange(scenario.GetMatchingItems());
            this.MergeSettings.UpdatingItems = new MergeSettingsItems();
            this.MergeSettings.UpdatingItems.AddRange(scenario.GetUpdateItems());
            this.MergeSettings.AddItems = new MergeSettingsItems();
            this.MergeSettings.AddItems.AddRange(scenario.GetAddItems());        
        }

        /// <summary>
        /// Runs both actions and passes the same condition to each, changing only which one runs
        /// first. For condition true, firstIfConditionTrue runs and then firstIfConditionFalse. For
        /// false, the order is reversed, and both still receive false.
        /// </summary>
        public static void СallSequence(bool condition,Action<bool> firstIfConditionTrue,Action<bool> firstIfConditionFalse)
        {
            if (condition)
            {
                firstIfConditionTrue(condition);
                firstIfConditionFalse(condition);
            }
            else
            {
                firstIfConditionFalse(condition);
                firstIfConditionTrue(condition);
            }
        }

        /// <summary>
        /// Copies the global Options into the scenario's options, the reverse of the copy in
        /// InitializeMasterLookupTables, and then rebuilds the scenario's column lists from the
        /// current merge settings.
        /// </summary>
        internal void PrepareWizardScenario(Scenario scenario)
        {
            scenario.Options.CaseSensitiveMatching  = Options.Instance.CaseSensitiveMatch;
            scenario.Options.BackupMasterSheets = Options.Instance.BackupChecked;
            scenario.Options.AddNonMatchingRowsToTheEndOfTheMainTable = Options.Instance.AddNewRowsToTheEnd;
            scenario.Options.InsertAdditionalMatchingRows = Options.Instance.AddDuplicateRows;
            scenario.Options.AtTheEndOfTheMainTable = Options.Instance.AddDuplicateRowsToTheEnd;
            // Stored as the negation of AddDuplicateRowsToTheEnd. For example, with that option
            // true the scenario gets AtTheEndOfTheMainTable true and
            // AfterTheRowWithTheSameKeyValue false.
            scenario.Options.AfterTheRowWithTheSameKeyValue = !Options.Instance.AddDuplicateRowsToTheEnd;
            scenario.Options.SetBackgroundColorForAllAddedRows = Options.Instance.SetColorForAdditionalRows;
            scenario.Options.BackgroundColorForAllAddedRows = Options.Instance.AdditionalRowsColor;
            scenario.Options.AddStatusColumn = Options.Instance.AddStatusColumn;
            scenario.Options.EmptyCellsOnly = Options.Instance.UpdateOnlyEmptyCells;
            scenario.Options.OnlyIfCellsInTheLookupTableContainData  = Options.Instance.UpdateIfLookupContainsData;
            scenario.Options.SetBackgroundColorForUpdatedCells = Options.Instance.SetColorOfUpdatedCells;
            scenario.Options.BackgroundColorForUpdatedCells = Options.Instance.UpdatedValuesColor;
            
            PrepareWizardScenarioColumns(scenario);
        }

        /// <summary>
        /// Rewrites the scenario's matching, update and add column lists from the three
        /// MergeSettings item lists. The three item lists must be non-null, and ClearMergeSettings
        /// sets them to null.
        /// </summary>
        internal void PrepareWizardScenarioColumns(Scenario scenario)
        {
            // Only items with both a master and a lookup column are kept. An item mapped on one
            // side only is not written to the scenario.
            List<MergeSettingsItem> matchingItems = this.MergeSettings.MatchingItems.FindAll(mi => mi.Master != null && mi.Lookup != null);
            List<MergeSettingsItem> updatingItems = this.MergeSettings.UpdatingItems.FindAll(mi => mi.Master != null && mi.Lookup != null);
            List<MergeSettingsItem> addItems = this.MergeSettings.AddItems.FindAll(mi => mi.Master != null && mi.Lookup != null);

            // The scenario lists are cleared before refilling, so repeated calls do not accumulate
            // duplicate columns.
            scenario.MatchingColumns.Clear();
            scenario.UpdatedColumns.Clear();
            scenario.AddedColumns.Clear();

            foreach (MergeSettingsItem mi in matchingItems)
            {
                scenario.AddMatchingColumn(mi);
            }
            foreach (MergeSettingsItem mi in updatingItems)
            {
                scenario.AddUpdateColumn(mi);
            }
            foreach (MergeSettingsItem mi in addItems)
            {
                scenario.AddAddColumn(mi);
            }
        }

        /// <summary>
        /// Syncs the wizard scenario, names it and writes it to JSON. It returns false only when
        /// the user declines to overwrite. An empty name skips saving and still returns true.
        /// </summary>
        internal bool SaveMultiMergeSettings(string name)
        {
            PrepareWizardScenario(Instance.WizardScenario);

            Instance.WizardScenario.Name = name;
            if (Instance.WizardScenario.Name.Length > 0)
            {
                // Loads the saved scenarios of the same scenario type to test whether the chosen
                // name is already taken.
                MultiMergeSavedSettings mmsSettings = MultiMergeSavedSettings.LoadFromJsonFiles(Instance.WizardScenario.ScenarioType);
                // Either a saved scenario with the same name or an existing target file triggers
                // the overwrite question. Answering No returns false without writing.
                if (mmsSettings.Scenarios.FindIndex(t => t.Name == Instance.WizardScenario.Name) >= 0 ||
                    File.Exists( Instance.WizardScenario.FilePathToSave))
                {
                    if (Messages.ShowQuestion(AddinManager.Instance.Icon, string.Format(messages.msgDoYouWantOverwriteSettings, Instance.WizardScenario.Name),
                        AddinManager.Instance.WizardCaption, MessageBoxButtons.YesNo, string.Empty) == DialogResult.Yes)
                    {
                        Instance.WizardScenario.SaveToJson();
                    }
                    else
                        return false;
                }
                else
                {
                    Instance.WizardScenario.SaveToJson();
                }
            }
            return true;
        }

        #region Instance methods
        /// <summary>
        /// Private, so the only way to get an object is the Instance property.
        /// </summary>
        private ActionProcess()
        {            
            statistic = new MergeStatistic();
        }

        /// <summary>
        /// Tears down the singleton. It clears the static reference, disposes the cached workbook
        /// infos through the Books setter, disposes every master and lookup table, and drops the
        /// settings. The table lists are null afterwards, so calls on this object that touch them
        /// throw. The next Instance access creates a fresh object.
        /// </summary>
        internal void Dispose()
        {
            if (instance != null)
            {
                instance = null;
            }
            // Goes through the Books setter, which calls Dispose on every cached WorkbookInfo
            // before dropping the list.
            Books = null;
            if (masterTables != null)
            {
                foreach (MergeTable table in masterTables)
                {
                    table.Dispose();
                }
                masterTables.Clear();
                masterTables = null;
            }

            if (lookupTables != null)
            {
                foreach (MergeTable table in lookupTables)
                {
                    table.Dispose();
                }
                lookupTables.Clear();
                lookupTables = null;
            }
            mergeSettings = null;
        }

        /// <summary>
        /// Disposes the add-in dialogs and then the current instance. Nothing happens when no
        /// instance exists yet.
        /// </summary>
        internal static void DisposeSingleton()
        {
            if (instance != null)
            {
                AddinManager.Instance.DisposeDialogs();
                instance.Dispose();
            }
        }

        /// <summary>
        /// Created on first access and again after each Dispose.
        /// </summary>
        internal static ActionProcess Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ActionProcess();
                }
                return instance;
            }
        }

        internal ActionData ActionData
        {
            get;
            private set;
        }

        /// <summary>
        /// Raised by both DoSelectionChanged overloads before the merge settings are cleared.
        /// </summary>
        internal event Action<MergeTable> SelectionChanged;

        /// <summary>
        /// Resets per-run state: the cancel flag, the error text and the statistics. It then fills
        /// the workbook cache if it is empty. Calling it before a run keeps messages from an
        /// earlier run out of the new report.
        /// </summary>
        internal void Initialize()
        {
            cancelByUser = false;
            errorMsg = string.Empty;

            statistic = new MergeStatistic();

            AddBooksFromExcelSession();
        }

        /// <summary>
        /// Shows the stored range of ActiveSheet in Excel. Nothing happens when there is no active
        /// sheet or no range. With either flag set, ExcelHelper.ActivateRange handles the header
        /// row or left column. Otherwise the sheet is activated and the range selected.
        /// </summary>
        internal void UpdateSelection(bool useHeader, bool useLeftColumn = false)
        {
            if (ActiveSheet == null)
            {
                return;
            }

            Range selection = ActiveSheet.GetRange();
            if (selection == null)
            {
                return;
            }

            if (useHeader || useLeftColumn)
            {
                ExcelHelper.ActivateRange(selection, useHeader, useLeftColumn);
            }
            else
            {
                ActiveSheet.ActivateWorksheet();
                adxRangeUtils.SelectRange(selection);
            }

            // Releases the COM range from GetRange on every path that obtained one.
            Marshal.ReleaseComObject(selection);
        }

        /// <summary>
        /// Makes the sheet of the selected range the single master table. It finds or creates the
        /// WorkbookInfo and SheetInfo by comparing COM objects with ==, then stores the sheet's
        /// current selection and replaces the master list.
        /// </summary>
        internal void InitializeMasterTable (SelectRangeControllerItem controllerItem)
        {
            Excel.Workbook workbook = controllerItem.SelectedRange.GetWorkbook();
            // Reading Books builds the cache first if needed. A workbook missing from it is
            // appended so later lookups such as GetSheetInfo can find it.
            WorkbookInfo wbInfo =  Instance.Books.FirstOrDefault(item => item.Workbook == workbook);
            if (wbInfo == null)
            {
                wbInfo = new WorkbookInfo(workbook);
                books.Add(wbInfo);
            }
            var collection = wbInfo.Sheets;
            Excel.Worksheet worksheet = controllerItem.SelectedRange.GetWorksheet();
            SheetInfo sheetInfo = collection.FirstOrDefault(item => item.Worksheet == worksheet);
            if (sheetInfo == null)
            {
                wbInfo.Sheets.Add(sheetInfo = new SheetInfo(wbInfo, worksheet, string.Empty));
            }
            if (sheetInfo != null)
            {
                // Uses xlApp, so ExcelApp has to be set before this method runs.
                sheetInfo.StoreSelection(xlApp);
            }
            // The previous master tables are removed from the list without being disposed.
            masterTables.Clear();
            masterTables.Add(new MasterMergeTable(sheetInfo));
        }

        /// <summary>
        /// Makes a sheet the first lookup table and works out a header address for the range
        /// controller. A SheetInfo equal to the current first lookup's, compared by reference,
        /// leaves everything unchanged. A different one disposes that table, clears the list,
        /// activates the new book and sheet, and adds the new table.
        /// </summary>
        internal void SetLookupTable (SheetInfo si, SelectRangeControllerItem controllerItem)
        {
            // The comparison is on the SheetInfo object, not on book and sheet names.
            if (lookupTables != null && lookupTables.Count > 0 && si != lookupTables[0].SheetInfo)
            {
                lookupTables[0].Dispose();
                lookupTables.Clear();
            }

            // Only an empty list, either just cleared or never filled, gets a new table and a new
            // header address.
            if (lookupTables.Count == 0)
            {
                if (si.BookInfo != null)
                {
                    si.BookInfo.Activate();
                }
                si.ActivateWorksheet();

                string headerAddress = null;
                object selection = null;
                object cellA1 = null;
                object selectionWS = null;
                Excel.Range usedRange = null;
                try
                {
                    selection = adxExcelUtils.Application.Selection;
                    // Excel's selection may not be a Range, for example a chart, so only a Range
                    // is used.
                    if (selection != null && selection is Excel.Range)
                    {
                        selectionWS = (selection as Excel.Range).Worksheet;

                        // The current selection counts only if it lies on the lookup worksheet. A
                        // selection on another sheet falls through to the used-range fallback.
                        if (adxWorksheetUtils.SameWorksheet(selectionWS as Excel.Worksheet, si.Worksheet))
                        {
                            headerAddress = RangeWrapper.GetRangeAddress(selection as Excel.Range);                            
                        }
                    }
                    // Fallback when no usable selection exists: the address of cell 1,1 of the
                    // sheet's used range, obtained through adxRangeUtils.GetCells.
                    if (string.IsNullOrEmpty(headerAddress))
                    {
                        usedRange = si.Worksheet.UsedRange;
                        selection = adxRangeUtils.GetCells(usedRange, 1, 1);
                        headerAddress = RangeWrapper.GetRangeAddress(selection as Excel.Range);
                    }

                }
                catch (Exception)
                {//_Application.Selection can throw an exception when the user do not activate any of cell in the worksheet (??)
                }
                finally
                {
                    // Releases each COM object obtained in the try block and nulls the local so it
                    // is not released twice.
                    if (usedRange != null) { Marshal.ReleaseComObject(usedRange); } usedRange = null;
                    if (selection != null) { Marshal.ReleaseComObject(selection); } selection = null;
                    if (cellA1 != null) { Marshal.ReleaseComObject(cellA1); } cellA1 = null;
                    if (selectionWS != null) { Marshal.ReleaseComObject(selectionWS); } selectionWS = null;
                }

                // The list is empty at this point, so inserting at index 0 makes the new table
                // both the first and the only lookup.
                lookupTables.Insert(0, new LookupMergeTable(si));

                // A found header address preselects that range in the controller. With none, for
                // example when reading the selection threw, the controller is reset with no
                // address.
                if (controllerItem != null)
                {
                    if (!string.IsNullOrEmpty(headerAddress))
                    {
                        controllerItem.Reset(headerAddress);
                    }
                    else
                        controllerItem.Reset();
                }

                // Drops the settings so the next MergeSettings access builds new ones that match
                // the new lookup table.
                mergeSettings = null;
            }
        }

        /// <summary>
        /// Lets the user pick a range in a modal dialog prefilled with the table's current
        /// selection. The result is converted to a local A1 address and passed on with a flag that
        /// is true only for a master table.
        /// </summary>
        internal void SelectRange(MergeTable table, string message, IntPtr ownerHandle)
        {
            Range result = SelectRangeDialog.Show(table != null ? table.Selection : null, message, AddinManager.Instance.WizardCaption,
                ownerHandle, SelectRangeDialog.Options.A1ReferenceStyle | SelectRangeDialog.Options.LocalAddress);
            if (result != null)
            {
                // Like the dialog above, this accepts a null table: the address then goes to the
                // lookup range.
                TryUpdateSelection(ExcelHelper.GetAddressLocal(ExcelApp, result, true), table != null && table.IsMaster, null, false);
                Marshal.ReleaseComObject(result);
            }
        }
        #endregion
        
        #region Main widget
        /// <summary>
        /// Builds the tables and settings from WizardScenario and runs the worker overload inside
        /// the progress dialog. Any dialog result other than OK is reported as a cancellation.
        /// </summary>
        internal void Run()
        {
            Instance.InitializeMasterLookupTables(Instance.WizardScenario);
            // The dialog runs Run(ProgressValueArgs) as its work item, and that overload does the
            // actual merge.
            if (ProgressForm.DialogExecuteThread(Run, isProgressVisible(), null, AddinManager.Instance.WizardCaption) != DialogResult.OK)
            {
                Messages.ShowInformation(AddinManager.Instance.Icon, messages.msgCancelByUser, AddinManager.Instance.WizardCaption);
            }
        }

        /// <summary>
        /// Merges each master table with each lookup table in turn. Each pair is opened, read,
        /// prepared, joined and written back, and an error in one pair is logged without stopping
        /// the others. The outer finally restores screen updating and the calculation mode on every
        /// exit, including early returns for cancellation or a same-sheet conflict.
        /// </summary>
        internal void Run(ProgressValueArgs e)
        {
            ProgressEvent progress = new ProgressEvent(e);
            // One progress step per master-lookup pair. For example, 2 masters and 3 lookups give
            // 6 steps, and each step is split into 4 child steps.
            progress.UpdateCount = MasterTables.Count * LookupTables.Count;

            // Screen updating and automatic calculation are turned off for the whole merge. The
            // original calculation mode is saved so the finally block can put it back.
            ExcelApp.ScreenUpdating = false;
            XlCalculation origCalc = ExcelApp.Calculation;
            ExcelApp.Calculation = XlCalculation.xlCalculationManual;

            try
            {
                string mark = string.Empty;
                // Opens the statistics log under the scenario name. Later issues and iteration
                // results are recorded into this log.
                Instance.Statistic.StartLog(wizardScenario.Name);

                //Master is not allowed to be in the same sheet as the lookup
                foreach (MergeTable masterTable in MasterTables)
                {
                    foreach (MergeTable lookupTable in LookupTables)
                    {
                        if (masterTable.SheetInfo.SelectedRange.BookAndSheetName == lookupTable.SheetInfo.SelectedRange.BookAndSheetName)
                        {
                            Instance.Statistic.AddMainLookupTablesMustBeInDifferentSheetsError(masterTable, lookupTable);
                            // Returning here stops the whole merge before any data is touched. The
                            // outer finally still runs, so Excel settings are restored and the
                            // completion steps happen.
                            return;
                        }
                    }
                }

                foreach (MergeTable masterTable in MasterTables)
                {
                    // li and prepared are reset for each master. li counts lookup iterations begun
                    // for this master, including ones later skipped with continue. prepared
                    // records whether PrepareData has succeeded for it.
                    int li = 0;
                    bool prepared = false;
                    MergeTable lookupTable = null;
                    for (int lookupIndex = 0; lookupIndex < LookupTables.Count; lookupIndex++)
                    {
                        mark = "start";
                        lookupTable = LookupTables[lookupIndex];
                        
                        Instance.Statistic.StartIteration(masterTable, lookupTable);

                        ProgressEvent childProgress = progress.GetChild();
                        mark = "1";
                        childProgress.UpdateCount = 4;
                        double progressMarker = progress.GetNextPosition();

                        li++;
                        // The first lookup of a master triggers its backup. The last one triggers
                        // releasing the master's columns and closing the lookup's book.
                        bool thisIsTheFirstLookup = lookupIndex == 0;
                        bool thisIsLastMasterIteration = lookupIndex == (LookupTables.Count - 1);
                        
                        mark = "2";
                        mark = "3";
                        try
                        {
                            // From the second lookup of a master on, columns that the first lookup
                            // appended to the master already exist, so the add items are turned
                            // into update items once, at li equal to 2. The merge settings are
                            // shared by all masters, so later masters see the already moved items.
                            if (li == 2)
                            {
                                mark = "4";
                                MoveAddItemsToUpdateItems(masterTable);
                                mark = "5";
                            }

                            mark = "6";                            
                            // Data rows of both tables are cleared so each iteration reads fresh
                            // data from the sheets.
                            masterTable.ClearDataRows();
                            lookupTable.ClearDataRows();

                            // The lookup sheet is opened before the master sheet.
                            lookupTable.OpenWorksheet();
                            masterTable.OpenWorksheet();

                            mark = "7";
                            // A missing book or sheet has already been logged by the check.
                            // Closing the lookup book here stands in for the close at the end of
                            // the loop body, which continue and break skip. The iteration's
                            // finally block still runs.
                            if (!CheckOpenedWorkbookAndSheet(lookupTable, masterTable))
                            {
                                CloseIterationLookupWorkbooks(lookupIndex, thisIsLastMasterIteration, masterTable, lookupTable);

                                // Rereading the master's open state decides whether later lookups
                                // for this master can run at all.
                                if(!masterTable.SheetInfo.BookInfo.IsOpened)
                                {//if we cannot read master data then no sence to continue
                                    break;
                                }
                                //this cycle is not last. Continue
                                continue;
                            }

                            mark = "7.1";
                            mark = "7.2";
                            // A false result from UpdateColumnIDs ends the lookups for this
                            // master. The finally block still ends the iteration and resets the
                            // filter.
                            if (!MergeSettings.UpdateColumnIDs(masterTable, lookupTable))
                            {
                                break;
                            }
                            mark = "7.3";

                            mark = "8";
                            // The backup is made once per master, before the first lookup changes
                            // it. A failed backup is logged and skips all lookups for that master.
                            if (thisIsTheFirstLookup)
                            {
                                if (!createBackup(masterTable))
                                {
                                    Instance.Statistic.AddCanNotCreateBackup(masterTable.SheetInfo.BookInfo.Name, masterTable.SheetInfo.SheetName);
                                    break;
                                }
                            }

                            mark = "9";
                            mark = "10";
                            Clipboard.Clear();

                            mark = "11";
                            // Reporting stays off while data is read. It is turned on only after
                            // Update finishes, and the error handler turns it off again.
                            statistic.EnableReport = false;
                            childProgress.UpdateText(string.Format(ui.prGetDataFromExcel, masterTable.ToString()));                            
                            mark = "12";
                            masterTable.ToggleFilter(true);
                            mark = "13"; 
                            mark = "14";
                            // The master is filtered on before reading and the lookup filtered
                            // off. The finally block sets the master filter back off whatever
                            // happens.
                            masterTable.GetData(childProgress.GetChild());
                            mark = "15"; 
                            // A cancel during any read, join or update returns from the whole
                            // method. The outer finally then copies the cancel flag into
                            // cancelByUser.
                            if (childProgress.Cancel)
                            {
                                return;
                            }
                            childProgress.UpdateText(string.Format(ui.prGetDataFromExcel, lookupTable.ToString()));                            
                            mark = "16";
                            lookupTable.ToggleFilter(false);
                            mark = "17"; 
                            lookupTable.GetData(childProgress.GetChild());
                            mark = "18";
                            if (childProgress.Cancel)
                            {
                                return;
                            }

                            // The first lookup that gets this far prepares the master data and
                            // counts its rows. If PrepareData returns false, the next lookup tries
                            // again, because prepared stays false.
                            if (!prepared)
                            {
                                mark = "19"; 
                                prepared = masterTable.PrepareData(null);
                                masterTable.CalculateTotalRows();
                                mark = "20"; 
                            }
                            else
                            {
                                // Once prepared, later lookups only refresh the status column rows
                                // of the already prepared master.
                                mark = "21";
                                (masterTable as MasterMergeTable).UpdateStatusColumnRows();
                                mark = "22";
                            }

                            mark = "23"; 
                            // An unprepared master is read but never joined or updated, so that
                            // lookup changes nothing.
                            if (prepared)
                            {
                                mark = "24"; 
                                childProgress.UpdateText(ui.prJoin);
                                mark = "25";
                                masterTable.Join(lookupTable, childProgress.GetChild());
                                mark = "26"; 
                                if (childProgress.Cancel)
                                {
                                    return;
                                }
                                mark = "27"; 
                                // Search resources are freed and memory released between Join and
                                // Update, lowering peak memory for large tables.
                                masterTable.ReleaseSearchResources();
                                mark = "28";
                                lookupTable.ReleaseSearchResources();
                                mark = "29";

                                Utils.ReleaseMemory();

                                mark = "30";
                                childProgress.UpdateText(ui.prUpdateTables);                                
                                mark = "31";
                                // Writes the joined values back to the master sheet. This is the
                                // last step of a successful iteration.
                                masterTable.Update(lookupTable, childProgress.GetChild(), null);

                                mark = "32"; 
                                statistic.EnableReport = true;
                            }
                            mark = "final"; 
                        }
                        catch (Exception ex)
                        {
                            //error occured
                            AddinManager.Logger.AddException("Run()", ex);
                            // An exception ends only the current pair; the loop moves on to the
                            // next lookup. The log shows the last mark reached. For example, an
                            // error thrown inside Join reports "Step: 25", since mark becomes "26"
                            // only after Join returns.
                            statistic.EnableReport = false;
                            statistic.AddIterationIssue(string.Empty);
                            statistic.AddIterationIssue(messages.statisticAnUnexpectedErrorOccurred);
                            statistic.AddIterationIssue(string.Format("Step: {0}, Error:{1}", mark, Utils.LineToText(ex.Message, 64)));
                            // Running out of memory also sets errorMsg, so RunCompleted shows that
                            // message instead of the statistics.
                            if (ex is System.OutOfMemoryException) { errorMsg = messages.msgOutOfmemory; }
                        }
                        finally
                        {
                            // Every StartIteration is paired with EndIteration, even after
                            // continue, break, return or an exception.
                            Instance.Statistic.EndIteration();
                            //clear
                            if (thisIsLastMasterIteration)
                            {
                                masterTable.ReleaseColumns();//we do not want release columns for intermediate lookup iterations                                
                            }                            
                            masterTable.ToggleFilter(false);
                        }
                        
                        // Moves the overall progress bar to the position reserved for this pair
                        // before the pair started.
                        progress.UpdatePosition(progressMarker);
                        // Closes the lookup's book when the next lookup lives elsewhere, or after
                        // the last lookup.
                        CloseIterationLookupWorkbooks(lookupIndex, thisIsLastMasterIteration, masterTable, lookupTable);
                    }
                }
            }
            finally
            {//!!! Merge is completed.

                // Runs on every exit. It records cancellation, activates the first master sheet,
                // frees memory, and restores the saved calculation mode and screen updating.
                cancelByUser = progress.Cancel;
                beforeComplete();

                Utils.ReleaseMemory();

                // xlApp is the same field that ExcelApp reads, so this restores the mode saved at
                // the start of the merge.
                xlApp.Calculation = origCalc;
                ExcelApp.ScreenUpdating = true;

                adxUtils.WriteLine("!!! Merge is completed.");
            }
        }

        /// <summary>
        /// Closes a lookup's workbook once no later lookup of this master needs it. The book is
        /// kept open when it is also the master's book, or when its CanClose flag is false.
        /// </summary>
        internal void CloseIterationLookupWorkbooks(int li, bool isLastMasterIteration, MergeTable masterTable, MergeTable lookupTable)
        {
            // Not the last lookup: the book closes only if the next lookup in the list is in a
            // different book. For example, lookups in books A, A, B keep A open after the first,
            // close A after the second, and close B after the third.
            if (!isLastMasterIteration)
            {
                //if next lookup worksheet object is not related with current lookup
                if (LookupTables[li + 1].SheetInfo.BookInfo.FullName != lookupTable.SheetInfo.BookInfo.FullName)
                {
                    //close not master sheetInfo
                    if (lookupTable.SheetInfo.BookInfo.FullName != masterTable.SheetInfo.BookInfo.FullName
                        && lookupTable.SheetInfo.BookInfo.CanClose)
                    {
                        lookupTable.SheetInfo.BookInfo.Close(false);
                    }
                }
            }
            else  //this iteration is final
            {
                // After the last lookup the book closes whenever it is not the master's book and
                // may be closed.
                if (lookupTable.SheetInfo.BookInfo.FullName != masterTable.SheetInfo.BookInfo.FullName
                        && lookupTable.SheetInfo.BookInfo.CanClose)
                {
                    lookupTable.SheetInfo.BookInfo.Close(false);
                }
            }
        }

        /// <summary>
        /// Checks that both tables' books and sheets are open. The second table is checked even
        /// when the first fails, so every problem reaches the statistics. A closed book logs a
        /// workbook issue; an open book with a missing sheet logs a sheet issue.
        /// </summary>
        internal bool CheckOpenedWorkbookAndSheet(MergeTable table1, MergeTable table2)
        {
            bool result = true;
            if (table1.SheetInfo.BookInfo.IsOpened==false)
            {
                Instance.Statistic.AddNotOpenedWorkbook(table1.SheetInfo.BookInfo.Name);
                result = false;
            }
            else if (table1.SheetInfo.BookInfo.IsOpened && table1.SheetInfo.IsOpened == false)
            {
                Instance.Statistic.AddNotOpenedWorksheet(table1.SheetInfo.BookInfo.Name, table1.SheetInfo.SheetName);
                result = false;
            }

            // Same checks for the second table, and its result is combined with the first.
            if (table2.SheetInfo.BookInfo.IsOpened == false)
            {
                Instance.Statistic.AddNotOpenedWorkbook(table2.SheetInfo.BookInfo.Name);
                result = false;
            }
            else if (table2.SheetInfo.BookInfo.IsOpened && table2.SheetInfo.IsOpened == false)
            {
                Instance.Statistic.AddNotOpenedWorksheet(table2.SheetInfo.BookInfo.Name, table2.SheetInfo.SheetName);
                result = false;
            }
            return result;
        }

        //for InitializeMasterFromMultipleLookupTables Clear old lookup merge settings 
        internal void MoveAddItemsToUpdateItems (MergeTable masterTable)
        {
            // New master column IDs start right after the master's original column count.
            int testMaxID = masterTable.origColumnsCount;
            foreach (MergeSettingsItem item in this.MergeSettings.AddItems)
            {
                // For example, with 5 original columns and two add items, the update items get
                // master IDs 6 and 7, in AddItems order. They keep the lookup's ID and name, and
                // the master column takes the lookup column's name.
                this.MergeSettings.UpdatingItems.Add(new MergeSettingsItem()
                {
                    Master = new MergeDataColumn() { ID = ++testMaxID, Name = item.Lookup.Name },
                    Lookup = new MergeDataColumn() { ID = item.Lookup.ID, Name = item.Lookup.Name }
                });
            }

            // The master column with the same name, taking the last match, is marked as no longer
            // new.
            foreach (MergeSettingsItem addItem in this.MergeSettings.AddItems)
            {
                MergeDataColumn mdc = masterTable.Columns.LastOrDefault(cl => cl.Name == addItem.Lookup.Name);
                if (mdc != null)
                {
                    mdc.IsNew = false;
                }
            }

            // Add items are emptied and both expressions rebuilt, so the remaining lookups only
            // update.
            this.MergeSettings.AddItems.Clear();

            this.MergeSettings.UpdatingItems.UpdateExpression();
            this.MergeSettings.AddItems.UpdateExpression();
        }

        #region Backup
        /// <summary>
        /// Delegates the outside-data check to the first master table only. It throws when no
        /// master table exists.
        /// </summary>
        internal bool CheckOutsideData()
        {
            if(masterTables.Count < 1)
            {
                throw new Exception("CheckOutsideData: no masterTables");
            }

            return masterTables[0].CheckOutsideData();
        }

        /// <summary>
        /// Decides whether the update action may run. If unmatched items exist, the action gets
        /// false at once. Otherwise, with more than one lookup field and the warning enabled, a
        /// warning is shown, and the action gets true only on OK. A null action makes the method do
        /// nothing further.
        /// </summary>
        internal void CheckNeedUpdateAction(Action<bool> action)
        {
            // Reads the field directly, so the settings have to exist already.
            bool showIndicator = mergeSettings.UnmatchingExists();
            if (action != null)
            {
                if (showIndicator)
                {
                    action(false);
                }
                else
                {
                    //for the selectionMode only
                    DialogResult result = DialogResult.OK;
                    if (mergeSettings.LookupFields.Count > 1 && Options.Instance.AllUpdatingColumnsWarning)
                    {
                        //Warning!
                        //You update all lookup columns. (1 or more)
                        //It can lead to incorrect results when there is no column in the lookup table with the same name as one of the Master table columns.
                        //If you are not sure in your choice, use Multiple mode to select additional lookup table columns for updating.
                        bool disableDialog = false;
                        result = Messages.ShowWarning(AddinManager.Instance.Icon, messages.msgAllUpdatingColumnsAreSelectedMultiVersion,
                             AddinManager.Instance.WizardCaption, MessageBoxButtons.OKCancel, Templates.Localization.ui.DoNotShowThisMessageAgain,
                             ref disableDialog, string.Empty);
                        // Ticking "do not show again" turns the warning off for later calls.
                        Options.Instance.AllUpdatingColumnsWarning = !disableDialog;
                    }

                    // Without the warning, result stays OK, so the action gets true.
                    if (result == DialogResult.OK)
                    {
                        action(true);
                    }
                }
            }
        }

        internal DialogResult CheckBackupCopy()
        {
            return DialogResult.No;
        }

        /// <summary>
        /// Finds the cached SheetInfo whose Worksheet equals the given object, searching books and
        /// then sheets in cache order. It returns the first match or null. Reading Books builds the
        /// cache if it is empty.
        /// </summary>
        internal SheetInfo GetSheetInfo(Excel.Worksheet worksheet)
        {
            SheetInfo result = null;
            foreach (WorkbookInfo bookInfo in Books)
            {
                foreach (SheetInfo sheetInfo in bookInfo.Sheets)
                {
                    if (sheetInfo.Worksheet == worksheet)
                    {
                        result = sheetInfo;
                        break;
                    }
                }
                if (result != null)
                {
                    break;
                }
            }
            return result;
        }
        #endregion

        private bool createBackup()
        {
            adxExcelUtils.Application.ScreenUpdating = false;
            adxExcelStatusBar statusBar = new adxExcelStatusBar();
            adxExcelUtils.Application.StatusBar = ui.prCreateBackup;

            bool result = false;            
            try
            {
                if (Options.Instance.BackupChecked == false)
                {
                    return true;
                }
                foreach (MergeTable master in MasterTables)
                {
                    if (Options.Instance.BackupAction == AutoBackupActions.Auto)
                    {
                        result = AutoBackup.CreateBackup(
                                 null,
                                 ui.ribbonButtonCaptionMLs,
                                 master.SheetInfo.Worksheet,
                                 AddinManager.Instance.Icon,
                                 AddinManager.Instance.WizardCaption);
                    }
                    else
                    {
                        result = Options.Instance.BackupChecked ? master.SheetInfo.CreateBackupWorksheet(ExcelApp) : true;
                    }


                    if (result == false)
                    {
                        return false;
                    }
                }
            }
            finally
            {
                ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating = true;
                statusBar.Restore();
            }

            return result;
        }

        /// <summary>
        /// Backs up one master sheet. It reads the wizard scenario's BackupMasterSheets option, not
        /// the global Options, and returns true when backups are off.
        /// </summary>
        private bool createBackup(MergeTable MasterTable)
        {
            bool result = false;
            // With backups off, nothing is copied and the merge continues.
            if (Instance.WizardScenario.Options.BackupMasterSheets == false)
            {
                return true;
            }

            result = MasterTable.SheetInfo.CreateBackupWorksheet(ExcelApp);
            if (result == false)
            {
                return false;
            }

            return result;
        }

        private void restoreSelection()
        {
            ExcelApp.ScreenUpdating = false;
            try
            {
                if (masterTables != null && masterTables.Count == 1)
                {
                    if (masterTables[0].SheetInfo != null)
                    {
                        masterTables[0].SheetInfo.RestoreSelection(ExcelApp);
                    }
                }
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("restoreSelection", e);
                adxUtils.WriteLine("!!! RestoreSelection error: " + e.Message);
            }
            finally { ExcelApp.ScreenUpdating = true; }
        }
        private void removeBackup()
        {
            foreach (MergeTable master in MasterTables)
            {
                master.SheetInfo.RemoveBackup();
            }
        }

        /// <summary>
        /// Ends a merge. It brings the first master sheet to the front and then turns off Excel's
        /// cut and copy mode by setting CutCopyMode to 0.
        /// </summary>
        private void beforeComplete()
        {
            MasterTables[0].SheetInfo.ActivateWorksheet();

            try
            {
                // A failure here is only logged, so it cannot hide the merge result from the
                // caller.
                ExcelApp.CutCopyMode = 0;
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("beforeComplete()", e);
            }
        }

        private bool isProgressVisible()
        {
            return true;
        }
        #endregion

        #region Results
        /// <summary>
        /// True when an error text has been stored, either through SetError or by Run after running
        /// out of memory.
        /// </summary>
        internal bool IsError()
        {
            return string.IsNullOrEmpty(errorMsg) == false;
        }
        internal void SetError(string err)
        {
            errorMsg = err;
        }
        /// <summary>
        /// Shows the error text if one is stored. Otherwise, unless the user cancelled, it shows
        /// the statistics and the thread info check. In all three cases the singleton is disposed
        /// afterwards.
        /// </summary>
        internal void RunCompleted()
        {
            // An error takes precedence, so the statistics are not shown after an out-of-memory
            // failure.
            if (string.IsNullOrEmpty(errorMsg) == false)
            {
                Messages.ShowInformation(AddinManager.Instance.Icon, errorMsg, AddinManager.Instance.WizardCaption);
            }
            else if (cancelByUser == false)
            {
                Instance.Statistic.Show();
                new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.ShowIfNeeded,
                    DisplayModeParameters.Instance, true);
            }
            // Afterwards the tables, settings and workbook cache are gone, and Instance builds a
            // new object.
            DisposeSingleton();
        }

        #endregion

        #region SelectionChanged
        /// <summary>
        /// Notifies handlers with the table and then clears the merge settings and the workbook
        /// cache, because earlier column mappings may no longer fit.
        /// </summary>
        internal void DoSelectionChanged(MergeTable table)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(table);
            }
            ClearMergeSettings();
        }
        /// <summary>
        /// Same as the overload above, but first stores the new range on the table when a table is
        /// given.
        /// </summary>
        internal void DoSelectionChanged(MergeTable table, Excel.Range selection)
        {
            if (table != null)
            {
                table.Selection = selection;
            }
            if (SelectionChanged != null)
            {
                SelectionChanged(table);
            }
            ClearMergeSettings();
        }

        /// <summary>
        /// Empties the workbook cache and nulls the three settings item lists.
        /// InitializeMasterLookupTables assigns new item lists; until then
        /// PrepareWizardScenarioColumns cannot run, and the expression getters return null.
        /// </summary>
        internal void ClearMergeSettings()
        {
            // Reading Books first enumerates the workbooks if the cache is null. Clear empties the
            // list without disposing entries, unlike the Books setter.
            Books.Clear();
            books = null;
            this.MergeSettings.MatchingItems = null;
            this.MergeSettings.UpdatingItems = null;
            this.MergeSettings.AddItems = null;
        }
        #endregion

        #region Prperties
        /// <summary>
        /// Reports whether a workbook may be removed, matching by FullName. In
        /// master-from-multiple-lookups scenarios the first lookup's book and every master book are
        /// protected. Otherwise the first master's book and every lookup book are. The first table
        /// on the protected side has to exist.
        /// </summary>
        internal bool CanDelete(WorkbookInfo bookInfo)
        {
            if (WizardScenario.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
            {//in working scenario it is strictly forbidden to open/save/close books
                // Only the first lookup is checked on this side; every master book is checked by
                // the loop below.
                if (Instance.LookupTables[0].SheetInfo.BookInfo.FullName == bookInfo.FullName)
                {
                    return false;
                }
                foreach (MergeTable master in Instance.MasterTables)
                {
                    if (master.SheetInfo.BookInfo.FullName == bookInfo.FullName)
                    {
                        return false;
                    }
                }
            }
            else
            {//in working scenario it is strictly forbidden to open/save/close books
                if (Instance.MasterTables[0].SheetInfo.BookInfo.FullName == bookInfo.FullName)
                {
                    return false;
                }
                foreach (MergeTable lookup in Instance.LookupTables)
                {
                    if (lookup.SheetInfo.BookInfo.FullName == bookInfo.FullName)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reports whether a sheet may be ticked, setting its flags as a side effect. Sheets match
        /// on book FullName and sheet name. The first table of the single side makes the sheet
        /// untickable and flags it. A match on the multiple side flags it but returns false only
        /// because that flag is now true.
        /// </summary>
        internal bool CanChecked(SheetInfo sheetInfo)
        {
            if (WizardScenario.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
            {
                // For example, a sheet equal to the first lookup gets IsLookupTable set and
                // returns false before the master loop runs.
                MergeTable lookupTable = Instance.LookupTables[0];
                if (lookupTable.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                     lookupTable.SheetInfo.SheetName == sheetInfo.SheetName)
                {
                    sheetInfo.IsLookupTable = true;
                    return false;
                }
                foreach (MergeTable master in Instance.MasterTables)
                {
                    if (master.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                        master.SheetInfo.SheetName == sheetInfo.SheetName)
                    {
                        sheetInfo.IsMasterTable = true;
                    }
                }
                // The flag is only ever set to true here, so a sheet flagged as master earlier
                // also returns false.
                return sheetInfo.IsMasterTable == false;
            }
            else
            {
                MergeTable masterTable = Instance.MasterTables[0];
                if (masterTable.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                     masterTable.SheetInfo.SheetName == sheetInfo.SheetName)
                {
                    sheetInfo.IsMasterTable = true;
                    return false;
                }
                foreach (MergeTable lookup in Instance.LookupTables)
                {
                    if (lookup.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                         lookup.SheetInfo.SheetName == sheetInfo.SheetName)
                    {
                        sheetInfo.IsLookupTable = true;
                    }
                }
                return sheetInfo.IsLookupTable == false;
            }

        }

        /// <summary>
        /// Sets IsMasterTable and IsLookupTable for every master or lookup that matches by book
        /// FullName and sheet name. It returns the master flag. Neither flag is reset to false
        /// here.
        /// </summary>
        internal bool IsMaster(SheetInfo sheetInfo)
        {
            foreach (MergeTable master in Instance.MasterTables)
            {
                if (master.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                    master.SheetInfo.SheetName == sheetInfo.SheetName)
                {
                    sheetInfo.IsMasterTable = true;
                }
            }
            foreach (MergeTable lookup in Instance.LookupTables)
            {
                if (lookup.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                        lookup.SheetInfo.SheetName == sheetInfo.SheetName)
                {
                    sheetInfo.IsLookupTable = true;
                }
            }

            // A flag set by an earlier call stays true even if the sheet no longer matches.
            return sheetInfo.IsMasterTable;
        }

        /// <summary>
        /// Tests only the side that can hold several tables. That is the lookups in
        /// master-from-multiple-lookups scenarios and the masters otherwise. Matching is by book
        /// FullName and sheet name.
        /// </summary>
        internal bool AlreadyInTheSettings(SheetInfo sheetInfo)
        {       
            if (WizardScenario.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
            {
                foreach (MergeTable lookup in Instance.LookupTables)
                {
                    if (lookup.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                        lookup.SheetInfo.SheetName == sheetInfo.SheetName)
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (MergeTable master in Instance.MasterTables)
                {
                    if (master.SheetInfo.BookInfo.FullName == sheetInfo.BookInfo.FullName &&
                        master.SheetInfo.SheetName == sheetInfo.SheetName)
                    {
                        return true;
                    }
                }
            }            
            return false;
        }

        /// <summary>
        /// Must be set before Books is read or a merge runs, because both go through xlApp.
        /// </summary>
        internal _Application ExcelApp
        {
            get { return xlApp; }
            set { xlApp = value; }
        }

        /// <summary>
        /// Sheet whose stored range UpdateSelection shows. When it is null, UpdateSelection does
        /// nothing.
        /// </summary>
        internal SheetInfo ActiveSheet { get; set; }

        /// <summary>
        /// Getter builds the cache from the Excel session on first use. The setter disposes every
        /// cached entry before replacing the list, so assigning null disposes the cache and the
        /// next read enumerates again.
        /// </summary>
        internal List<WorkbookInfo> Books
        {
            get
            {
                if (books == null)
                {
                    books = new List<WorkbookInfo>();
                    ExcelHelper.EnumWorkbooks(xlApp, wb =>
                    {
                        books.Add(new WorkbookInfo(wb));
                    });
                }

                return books;
            }
            // The entries are disposed even when the same list is assigned again.
            set
            {
                if (books != null)
                {
                    books.ForEach(wb => wb.Dispose());
                }
                books = value;
            }
        }

        /// <summary>
        /// Fills the cache only when it is null. An existing cache is kept, so workbooks opened
        /// since it was built appear only after the cache is cleared.
        /// </summary>
        internal void AddBooksFromExcelSession()
        {
            if (books == null)
            {
                books = new List<WorkbookInfo>();
                ExcelHelper.EnumWorkbooks(xlApp, wb =>
                {
                    books.Add(new WorkbookInfo(wb));
                });
            }
        }

        internal List<MergeTable> MasterTables
        {
            get { return masterTables; }
        }

        internal List<MergeTable> LookupTables
        {
            get { return lookupTables; }
        }

        /// <summary>
        /// Header row count of the first table on the side that holds a single table. That is the
        /// first lookup in master-from-multiple-lookups scenarios and the first master otherwise.
        /// The first table on that side has to exist.
        /// </summary>
        internal int AnotherTablesHeaderRowsCount
        {
            get
            {
                int result = 0;
                if (WizardScenario.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                {
                    result = Instance.LookupTables[0].HeaderRowsCount;
                }
                else
                {
                    result = Instance.MasterTables[0].HeaderRowsCount;
                }
                return result;
            }
        }

        /// <summary>
        /// Created on first access with this object as owner, and created again after
        /// SetLookupTable or Dispose drops it.
        /// </summary>
        internal MergeSettings MergeSettings
        {
            get
            {
                if (mergeSettings == null)
                {
                    mergeSettings = new MergeSettings(this);
                }
                return mergeSettings;
            }
        }

        /// <summary>
        /// Returns null when the matching list is null, for example after ClearMergeSettings. It
        /// reads the settings field without creating it.
        /// </summary>
        internal MergeExpression MatchColumnExpression
        {
            get
            {
                MergeSettingsItems items = mergeSettings.MatchingItems;
                if (items == null) { return null; }
                return items.Expression;
            }
        }

        internal MergeExpression UpdateColumnExpression
        {
            get
            {
                MergeSettingsItems items = mergeSettings.UpdatingItems;
                if (items == null) { return null; }
                return items.Expression;
            }
        }
        internal MergeExpression AddColumnExpression
        {
            get
            {
                MergeSettingsItems items = mergeSettings.AddItems;
                if (items == null) { return null; }
                return items.Expression;
            }
        }

        /// <summary>
        /// The object is replaced by Initialize, so a reference kept from an earlier run does not
        /// see new entries.
        /// </summary>
        internal MergeStatistic Statistic
        {
            get { return statistic; }
        }
        #endregion
    }
}
