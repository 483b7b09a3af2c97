/*
 * Connects an Excel add-in's auto-backup feature to the ribbon and two task panes, one for
 * restoring backups and one for alerting about backup copies. The constructor stores the instance
 * statically, takes the event source and add-in module from the main module, and hooks the Restore
 * button and the add-in lifecycle. Workbook event handlers are attached on initialize and detached
 * on finalize. On activation and open they recompute the book's backup id through AutoBackup,
 * enable or disable the Restore button, and show or hide the panes. Saving a backup workbook
 * strips its backup properties, and after a save the alert panes for that file are hidden.
 */
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using ObroVik.XL;
using System;
using System.Reflection;
using Logger = ObroVik.AddIns.Common.Logger;

namespace _TalraRen.AutoBackupTool
{
    internal class AddinManager : IModule
    {
        #region Ctor
        ObroVik.MSO.ADXAddinModule module;
        public ObroVik.MSO.ADXExcelAppEvents events;
        /// <summary>
        /// Backing field for Reg; it stays null until Reg is first read, and one adxRegistry is
        /// reused after that.
        /// </summary>
        private adxRegistry _reg;
        internal adxRegistry Reg
        {
            get
            {
                if (_reg == null)
                    _reg = new adxRegistry();
                return _reg;
            }
        }
        /// <summary>
        /// Always true; it is passed as the collection flag when the shared Logger is built.
        /// </summary>
        internal static bool IsCollection { get { return true; } }
        /// <summary>
        /// Set by the constructor, so Getinstance returns null until an AddinManager exists, and
        /// the most recently constructed one afterwards.
        /// </summary>
        internal static AddinManager instance;

        /// <summary>
        /// Set to true just before this class shows the restore pane; nothing shown here sets it
        /// back to false.
        /// </summary>
        internal bool AllowToShowAutoBackupRestoreTaskPane;
        internal bool AllowToShowAutoBackupAlertTaskPane;

        private static Logger logger;

        /// <summary>
        /// Built on first access from the localized product name and the executing assembly's
        /// version, then reused for every later call.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (logger == null)
                    logger = new Logger(_TalraRen.Localization.strings.ProductName,
                        Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                return logger;
            }
        }

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Recomputed on each read from the "AutoBackups" key name and the localized user-settings
        /// name; nothing is cached.
        /// </summary>
        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey("AutoBackups", _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        internal ObroVik.MSO.ADXAddinModule Module
        {
            get { return this.module; }
        }

        /// <summary>
        /// Passes the alert pane type and a delegate to XlTaskPanesManager.GetItem; the delegate
        /// fixes the layout: no drag-and-drop, no hidden state, a close button, and a 6-pixel
        /// splitter.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem AutoBackupCopyAlertTaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof (AutoBackupAlert),
                    delegate(ADXExcelTaskPanesCollectionItem item)
                    {
                        item.AllowedDropPositions = ADXExcelAllowedDropPositions.ExcelDoesntCare;
                        item.IsDragDropAllowed = false;
                        item.IsHiddenStateAllowed = false;
                        item.Position = ADXExcelTaskPanePosition.GoogleMap;
                        item.RegionBorder = ADXRegionBorderStyle.None;
                        item.RestoreFromMinimizedState = true;
                        item.CloseButton = true;
                        item.SplitterSize = 6;
                    }
                    );
            }
        }

        /// <summary>
        /// Uses the same layout settings as the alert pane item, but for the AutoBackupRestore pane
        /// type.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem AutoBackupRestoreTaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof (AutoBackupRestore),
                    delegate(ADXExcelTaskPanesCollectionItem item)
                    {
                        item.AllowedDropPositions = ADXExcelAllowedDropPositions.ExcelDoesntCare;
                        item.IsDragDropAllowed = false;
                        item.IsHiddenStateAllowed = false;
                        item.Position = ADXExcelTaskPanePosition.GoogleMap;
                        item.RegionBorder = ADXRegionBorderStyle.None;
                        item.RestoreFromMinimizedState = true;
                        item.CloseButton = true;
                        item.SplitterSize = 6;
                    }
                    );
            }
        }

        internal string taskPaneCaption = "AutoBackup";

        /// <summary>
        /// The cast to AddinModule needs mainModule.Instance to be an AddinModule, or it throws
        /// InvalidCastException; workbook events are hooked later, in onModule_AddinInitialize, not
        /// here.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            ((AddinModule) module).buttonRestoreFromBackup.OnClick += ButtonAutoBackupRestoreOnClick;
            module.AddinInitialize += onModule_AddinInitialize;
            module.AddinStartupComplete += onModule_AddinStartupComplete;
            module.AddinFinalize += onModule_AddinFinalize;
        }

        /// <summary>
        /// Recomputes the current book's backup id and refreshes the Restore button the same way
        /// the workbook handlers do.
        /// </summary>
        private void AutoBackup_EnableRestoreCommandChanged()
        {
            string backupId = AutoBackup.GetBackupIdIfBookIsNotBackup();
            UpdateRibbonRestoreCommand(backupId);
        }

        /// <summary>
        /// The button is disabled first so that every early return leaves it off. It ends up
        /// enabled only when EnableRestoreCommand is true, backupId is non-empty, and copies exist;
        /// for example, an empty backupId keeps it disabled even with the command allowed.
        /// </summary>
        public void UpdateRibbonRestoreCommand(string backupId)
        {
            ((AddinModule) ADXAddinModule.CurrentInstance).buttonRestoreFromBackup.Enabled = false;
            if (!AutoBackup.EnableRestoreCommand)
                return;
            if (!string.IsNullOrEmpty(backupId))
                ((AddinModule) ADXAddinModule.CurrentInstance).buttonRestoreFromBackup.Enabled = AutoBackup.ExistsBackupCopies(backupId);
        }

        /// <summary>
        /// Only the first restore pane whose BackupId matches reloads its list; the break skips any
        /// later matches.
        /// </summary>
        public void UpdateBackupList(string backupId)
        {
            foreach (AutoBackupRestore restoreTaskPane in this.AutoBackupRestoreTaskPaneItem.TaskPaneInstances)
            {
                if (restoreTaskPane.controlsPanel.BackupId == backupId)
                {
                    restoreTaskPane.controlsPanel.AsyncLoadBackups(backupId);
                    break;
                }
            }
        }

        private void onExcel_WorkbookActivate(object sender, object hostObj)
        {
            adxUtils.WriteLine("@@@ onExcel_WorkbookActivate (AutoBackupTool)");
            string backupId = AutoBackup.GetBackupIdIfBookIsNotBackup();
            adxUtils.WriteLine("@@@ onExcel_WorkbookActivate (AutoBackupTool) backupId = " + backupId);
            UpdateRibbonRestoreCommand(backupId);
            // A restore pane registered for this book's id is shown if hidden, with its permission
            // flag set first, or reloads its backups if already visible. A pane for a different
            // book is hidden.
            AutoBackupRestore restoreTaskPane = this.AutoBackupRestoreTaskPaneItem.TaskPaneInstance as AutoBackupRestore;
            if (restoreTaskPane != null)
            {
                if (restoreTaskPane.IsRegisteredForBackupId(backupId))
                {
                    if (!restoreTaskPane.Visible)
                    {
                        adxUtils.WriteLine("@@@ AutoBackupRestoreTaskPaneItem.ShowTaskPane()");
                        this.AllowToShowAutoBackupRestoreTaskPane = true;
                        this.AutoBackupRestoreTaskPaneItem.ShowTaskPane();
                    }
                    else
                    {
                        adxUtils.WriteLine("@@@ restoreTaskPane.LoadBackups");
                        restoreTaskPane.controlsPanel.AsyncLoadBackups(backupId);
                    }
                }
                else
                {
                    adxUtils.WriteLine("@@@ restoreTaskPane");
                    restoreTaskPane.Hide();
                }
            }
            // The alert pane follows the activated workbook: it is shown when hostObj is a backup
            // workbook and hidden otherwise. If hostObj is not a _Workbook, wb is null and is
            // passed on as is.
            AutoBackupAlert backupAlertTaskPane = this.AutoBackupCopyAlertTaskPaneItem.TaskPaneInstance as AutoBackupAlert;
            if (backupAlertTaskPane != null)
            {
                string oldFilePath;
                string backupFilePath;

                _Workbook wb = hostObj as _Workbook;
                bool isBackup = AutoBackup.IsBackupWorkbook(wb, out oldFilePath, out backupFilePath);
                if (!isBackup)
                {
                    adxUtils.WriteLine("@@@ backupAlertTaskPane.Hide();");
                    backupAlertTaskPane.Hide();
                }
                else
                {
                    adxUtils.WriteLine("@@@ AutoBackupCopyAlertTaskPaneItem.ShowTaskPane();;");
                    AutoBackupCopyAlertTaskPaneItem.ShowTaskPane();
                }
            }
            // Runs even when neither pane exists, so every existing alert pane refreshes its
            // display mode on each activation.
            UpdateTaskPanesDisplayMode();
        }

        public void UpdateTaskPanesDisplayMode()
        {
            foreach (AutoBackupAlert backupAlertTaskPane in AutoBackupCopyAlertTaskPaneItem.TaskPaneInstances)
            {
                backupAlertTaskPane.UpdateDisplayMode();
            }
        }

        /// <summary>
        /// With an alert pane present and a non-empty backup id, the pane is told the user asked
        /// for it and is shown directly. Otherwise showing is left to XlTaskPanesManager.
        /// </summary>
        private void ButtonOpenBackupAlertTaskPaneOnClick(object sender, IRibbonControl control, bool pressed)
        {
            AllowToShowAutoBackupAlertTaskPane = true;
            string backupId = AutoBackup.GetBackupId();
            var backupAlertTaskPane = this.AutoBackupCopyAlertTaskPaneItem.TaskPaneInstance as AutoBackupAlert;
            if (backupAlertTaskPane != null && backupId.Length > 0)
            {
                backupAlertTaskPane.UserWantToShow(backupId);
                backupAlertTaskPane.Show();
            }
            else
            {
                XlTaskPanesManager.ShowTaskPane(AutoBackupCopyAlertTaskPaneItem, true);
            }
        }

        /// <summary>
        /// Opens the restore pane only if the book has a non-empty backup id and
        /// GetBackupCopies(backupId, true) returns at least one copy; otherwise an information
        /// message is shown.
        /// </summary>
        private void ButtonAutoBackupRestoreOnClick(object sender, IRibbonControl control, bool pressed)
        {
            string backupId = AutoBackup.GetBackupIdIfBookIsNotBackup();
            if (!string.IsNullOrEmpty(backupId) && AutoBackup.GetBackupCopies(backupId, true).Count > 0)
            {
                AllowToShowAutoBackupRestoreTaskPane = true;
                XlTaskPanesManager.ShowTaskPane(AutoBackupRestoreTaskPaneItem, true);
            }
            else
                Messages.ShowInformation(AddinImages.xl_suite, "There is no backups for this book", "Ixnenex", "");
        }

        /// <summary>
        /// When GetUserControl returns false, no workbook events are attached. The removals in
        /// onModule_AddinFinalize are then no-ops, since removing an unattached handler from a C#
        /// event does nothing.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!((IMainModule) module).GetUserControl())
                return;            
            events.WorkbookActivate += onExcel_WorkbookActivate;
            events.WorkbookDeactivate += onExcel_WorkbookDeactivate;
            events.WorkbookOpen += onExcel_WorkbookOpen;
            events.WorkbookBeforeSave += onExcel_OnWorkbookBeforeSave;
            events.WorkbookAfterSave += onExcel_WorkbookAfterSave;
        }

        /// <summary>
        /// Unlike UpdateBackupList, there is no break here: every alert pane whose CurrentFileId
        /// equals the saved file's id is hidden. A null or empty id hides nothing.
        /// </summary>
        private void onExcel_WorkbookAfterSave(object sender, object workbook, bool success)
        {
            string fileId = AutoBackup.GetFileId(workbook as _Workbook);
            if (fileId != null && fileId.Length > 0)
            {
                foreach (AutoBackupAlert backupAlertTaskPane in AutoBackupCopyAlertTaskPaneItem.TaskPaneInstances)
                {
                    if (backupAlertTaskPane.CurrentFileId == fileId)
                    {
                        backupAlertTaskPane.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Runs before Excel writes the file, so the deleted backup-id and original-file-name
        /// properties are not saved with a backup workbook that is saved as a regular book.
        /// </summary>
        private void onExcel_OnWorkbookBeforeSave(object sender, ADXHostBeforeSaveEventArgs args)
        {
            object hostObject = args.HostObject;
            _Workbook wb = hostObject as _Workbook;
            if (wb != null)
            {
                if (AutoBackup.IsBackupWorkbook(wb))
                {
                    // this workbook can't be a backup now
                    AutoBackup.DeleteBackupIdProperty();
                    AutoBackup.DeleteOriginalFileNameProperty();
                }
            }
        }

        /// <summary>
        /// Deactivation only refreshes the alert panes' display mode; pane visibility changes on
        /// the next activation.
        /// </summary>
        private void onExcel_WorkbookDeactivate(object sender, object hostObj)
        {
            UpdateTaskPanesDisplayMode();
        }

        /// <summary>
        /// Opening a book updates only the ribbon button and display mode; showing or hiding panes
        /// is left to onExcel_WorkbookActivate.
        /// </summary>
        private void onExcel_WorkbookOpen(object sender, object hostObj)
        {
            string backupId = AutoBackup.GetBackupIdIfBookIsNotBackup();
            adxUtils.WriteLine("@@@ onExcel_WorkbookOpen (AutoBackupTool) backupId = " + backupId);
            UpdateRibbonRestoreCommand(backupId);
            UpdateTaskPanesDisplayMode();
        }

        /// <summary>
        /// Uses the same GetUserControl check as initialize, then asks XlTaskPanesManager to show
        /// the alert pane once startup has completed.
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (!((IMainModule) module).GetUserControl())
                return;
            XlTaskPanesManager.ShowTaskPane(AutoBackupCopyAlertTaskPaneItem, true);
        }

        /// <summary>
        /// Detaches exactly the five handlers that onModule_AddinInitialize attaches, so the host's
        /// event source holds no references to this instance after finalize.
        /// </summary>
        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            events.WorkbookActivate -= onExcel_WorkbookActivate;
            events.WorkbookDeactivate -= onExcel_WorkbookDeactivate;
            events.WorkbookOpen -= onExcel_WorkbookOpen;
            events.WorkbookBeforeSave -= onExcel_OnWorkbookBeforeSave;
            events.WorkbookAfterSave -= onExcel_WorkbookAfterSave;
        }

        /// <summary>
        /// Explicit IModule implementation, called through the interface after the constructor
        /// registers with EnableButtonsManager; it forwards to the private enableButtons.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }

        private void enableButtons(bool enabled)
        {
        }

        #endregion

        #region Customization

        public void GetRibbonTab(ADXRibbonTab tab)
        {
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        #endregion

        #region Undo

        public void Undo(string operationId)
        {
        }


        #endregion

        #region Event handlers
        #endregion

        #region More customization
        #endregion

        #region Task Panes

        #endregion
    }
}
