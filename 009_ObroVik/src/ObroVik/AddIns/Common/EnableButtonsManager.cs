/*
 * Keeps the buttons of every registered IModule enabled only while the user is working on a
 * worksheet in a user-controlled Excel. InitializeManager creates one instance at a time, reached
 * through the static _instance, and modules join with Add and leave with Remove. The constructor
 * hooks the add-in module's initialize, startup-complete and finalize events. Excel application
 * events are attached only when AddinInitialize sees mainModule.GetUserControl() return true. Each
 * handler picks a state and passes it to SetEnableButtonsState, which stores it in the static
 * _enable and pushes !DisableIxnenexRibbon && _enable to every module. AddinFinalize re-enables
 * and tears everything down through FinalizeManager.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
    using AddIns;
    using Excel = Microsoft.Office.Interop.Excel;

    [ComVisible(false)]
    public class EnableButtonsManager : System.IDisposable
    {
        #region Properties
        /// <summary>
        /// Global switch layered over the Excel-driven state: while true, modules are told to
        /// disable their buttons, except in the Excel preview case that UpdateButtons skips.
        /// Setting it pushes the combined state at once when a manager exists. Before
        /// InitializeManager it is only stored and takes effect on the next update.
        /// </summary>
        public static bool DisableIxnenexRibbon
        {
            get { return EnableButtonsManager._disableIxnenexRibbon; }
            set
            {
                EnableButtonsManager._disableIxnenexRibbon = value;
                if (EnableButtonsManager._instance != null)
                {
                    EnableButtonsManager._instance.UpdateButtons();
                }
            }
        }
        /// <summary>
        /// Last state chosen by the Excel events, kept apart from DisableIxnenexRibbon. It starts
        /// true and changes only through SetEnableButtonsState.
        /// </summary>
        public static bool Enable
        {
            get { return EnableButtonsManager._enable; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a manager only when none exists; later calls are ignored, including their
        /// mainModule and ignoreEvents, until FinalizeManager clears _instance. The constructor
        /// stores itself in _instance, which is why the new object is not assigned here.
        /// </summary>
        public static void InitializeManager(IMainModule mainModule, bool ignoreEvents)
        {
            if (EnableButtonsManager._instance == null)
            {
                new EnableButtonsManager(mainModule, ignoreEvents);
            }
        }

        /// <summary>
        /// Remove-then-add keeps each module listed once and moves it to the end of the update
        /// order. Before InitializeManager or after FinalizeManager the call does nothing, and
        /// adding does not push the current state to the module.
        /// </summary>
        public static void Add(IModule item)
        {
            if (EnableButtonsManager._instance != null)
            {
                EnableButtonsManager._instance.items.Remove(item);
                EnableButtonsManager._instance.items.Add(item);
            }
        }

        public static void Remove(IModule item)
        {
            if (EnableButtonsManager._instance != null)
            {
                EnableButtonsManager._instance.items.Remove(item);
            }
        }

        /// <summary>
        /// Clears the list before Dispose, so no later update reaches old modules. It then nulls
        /// _instance so InitializeManager can build a fresh manager.
        /// </summary>
        public static void FinalizeManager()
        {
            if (EnableButtonsManager._instance != null)
            {
                EnableButtonsManager._instance.items.Clear();
                EnableButtonsManager._instance.Dispose();
                EnableButtonsManager._instance = null;
            }
        }
        #endregion

        #region Fields
        private static bool _enable = true;
        private static bool _disableIxnenexRibbon = false;
        private static EnableButtonsManager _instance = null;
        /// <summary>
        /// Modules updated by UpdateButtons, in insertion order. The list belongs to the single
        /// instance and is emptied by FinalizeManager.
        /// </summary>
        private List<IModule> items = new List<IModule>();
        private ObroVik.MSO.ADXAddinModule module;
        /// <summary>
        /// Source of the Excel application events. It stays null when ignoreEvents is set, so no
        /// Excel event then changes the state.
        /// </summary>
        private ObroVik.MSO.ADXExcelAppEvents events;
        private bool ignoreEvents;
        #endregion

        #region Constructors

        /// <summary>
        /// With ignoreEvents true or a null mainModule nothing is subscribed. The state then
        /// changes only through DisableIxnenexRibbon, since not even AddinFinalize will run.
        /// </summary>
        private EnableButtonsManager(IMainModule mainModule, bool ignoreEvents)
        {
            this.ignoreEvents = ignoreEvents;

            // _instance is set before anything is wired, so the static members work even when
            // mainModule is null.
            EnableButtonsManager._instance = this;
            if (mainModule != null)
            {
                if (!ignoreEvents)
                {
                    events = mainModule.GetEvents();
                }
                module = mainModule.Instance;
            }

            if (module != null && !ignoreEvents)
            {
                module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(module_AddinInitialize);
                module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(module_AddinFinalize);
                module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(module_AddinStartupComplete);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Protected view: activating such a window disables the buttons, while leaving or closing
        /// it re-enables them. These handlers check neither the sheet type nor user control.
        /// </summary>
        private void ExcelEvents_ProtectedViewWindowDeactivate(object sender, object protectedViewWindow)
        {
            SetEnableButtonsState(true);
        }

        private void ExcelEvents_ProtectedViewWindowActivate(object sender, object protectedViewWindow)
        {
            SetEnableButtonsState(false);
        }

        private void ExcelEvents_ProtectedViewWindowBeforeClose(object sender,
            ObroVik.MSO.ADXExcelProtectedViewWindowBeforeCloseEventArgs e)
        {
            SetEnableButtonsState(true);
        }

        /// <summary>
        /// Set by WorkbookBeforeClose; the next WindowDeactivate reads and resets it, so a close
        /// request affects only the deactivation that directly follows it.
        /// </summary>
        bool WorkbookBeforeCloseOccured = false;
        private void ExcelEvents_WorkbookBeforeClose(object sender, ObroVik.MSO.ADXHostBeforeActionEventArgs e)
        {
            adxUtils.WriteLine("@@@ ExcelEvents_WorkbookBeforeClose");

            WorkbookBeforeCloseOccured = true;
        }

        /// <summary>
        /// Same rule as WindowActivate: enable only when the window's active sheet is a worksheet.
        /// Here a null active sheet leaves the state unchanged, and exceptions are dropped without
        /// logging. The UserControl test skips Excel instances that were started programmatically.
        /// </summary>
        private void ExcelEvents_WindowResize(object sender, object hostObj, object window)
        {
            try
            {
                if (window != null && hostObj != null && ObroVik.AddIns.XL.adxExcelUtils.Application != null
                    && ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp != null && ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == true)
                {
                    object activeSheet = null;
                    try
                    {
                        activeSheet = ((Excel.Window)window).ActiveSheet;
                        if (activeSheet != null)
                        {
                            bool isWorksheet = ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(activeSheet);
                            SetEnableButtonsState(isWorksheet);
                        }
                    }
                    finally
                    {
                        // ActiveSheet hands back a COM reference that is released here even when
                        // IsWorksheet throws.
                        if (activeSheet != null)
                        {
                            adxUtils.ReleaseComObject(activeSheet); activeSheet = null;
                        }
                    }
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// A workbook coming to the front re-enables the buttons without looking at its active
        /// sheet's type.
        /// </summary>
        private void ExcelEvents_WorkbookActivate(object sender, object hostObj)
        {
            try
            {
                if (ObroVik.AddIns.XL.adxExcelUtils.Application == null
                        || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp == null
                        || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == false)
                {
                    return;
                }

                SetEnableButtonsState(true);
            }
            catch (System.Exception ex) { Logger.Instance.AddException("ExcelEvents_WorkbookActivate", ex); }
        }
        #endregion

        /// <summary>
        /// Detaches every handler the constructor and module_AddinInitialize may have attached. A
        /// new delegate over the same method and target compares equal to the one that was added,
        /// which is how -= matches it.
        /// </summary>
        public void Dispose()
        {
            if (module != null)
            {
                module.AddinInitialize -= new ObroVik.MSO.ADXEvents_EventHandler(module_AddinInitialize);
                module.AddinFinalize -= new ObroVik.MSO.ADXEvents_EventHandler(module_AddinFinalize);
                module.AddinStartupComplete -= new ObroVik.MSO.ADXEvents_EventHandler(module_AddinStartupComplete);
            }
            if (this.events != null)
            {
                this.events.WindowActivate -= new ObroVik.MSO.ADXHostWindow_EventHandler(this.ExcelEvents_WindowActivate);
                this.events.WindowDeactivate -= new ObroVik.MSO.ADXHostWindow_EventHandler(this.ExcelEvents_WindowDeactivate);
                this.events.SheetActivate -= new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_SheetActivate);
                this.events.SheetDeactivate -= new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_SheetDeactivate);
                this.events.NewWorkbook -= new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookOpen);
                this.events.WorkbookOpen -= new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookOpen);
                this.events.WorkbookActivate -= new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookActivate);
                this.events.WindowResize -= new ObroVik.MSO.ADXHostWindow_EventHandler(this.ExcelEvents_WindowResize);
                this.events.WorkbookBeforeClose -= new ObroVik.MSO.ADXHostBeforeAction_EventHandler(this.ExcelEvents_WorkbookBeforeClose);
                this.events.ProtectedViewWindowBeforeClose -= new ObroVik.MSO.ADXExcelProtectedViewWindowBeforeClose_EventHandler(this.ExcelEvents_ProtectedViewWindowBeforeClose);
                this.events.ProtectedViewWindowActivate -= new ObroVik.MSO.ADXExcelProtectedViewWindowActivate_EventHandler(this.ExcelEvents_ProtectedViewWindowActivate);
                this.events.ProtectedViewWindowDeactivate -= new ObroVik.MSO.ADXExcelProtectedViewWindowDeactivate_EventHandler(this.ExcelEvents_ProtectedViewWindowDeactivate);
            }
        }

        #region EnableMethods

        /// <summary>
        /// Common path for all handlers: stores the Excel-derived state, then pushes the combined
        /// state to the modules.
        /// </summary>
        private void SetEnableButtonsState(bool enable)
        {
            EnableButtonsManager._enable = enable;
            this.UpdateButtons();
        }

        /// <summary>
        /// Pushes !DisableIxnenexRibbon &amp;&amp; _enable to each module. In Excel preview a
        /// disabling update is skipped entirely and modules keep their last state. For example,
        /// _enable false in preview changes nothing, while _enable true with the switch off still
        /// enables every module.
        /// </summary>
        private void UpdateButtons()
        {
            if ((DisableIxnenexRibbon || !_enable) && ObroVik.AddIns.XL.LaunchConditions.IsExcelPreview())
                return;

            foreach (IModule item in this.items)
            {
                try
                {
                    // Each module gets its own try, so one failing module is logged and the
                    // remaining modules still receive the state.
                    item.EnableButtons(!DisableIxnenexRibbon && EnableButtonsManager._enable);
                }
                catch (System.Exception ex) { Logger.Instance.AddException("EnableButtons", ex); }
            }
        }

        #endregion

        #region Event_Handlers 

        /// <summary>
        /// Excel events are attached here instead of in the constructor, and only when
        /// GetUserControl returns true; otherwise this manager never reacts to Excel events. module
        /// must also implement IMainModule, because the as-cast result is dereferenced without a
        /// null check.
        /// </summary>
        private void module_AddinInitialize(object sender, System.EventArgs e)
        {
            bool activeUserSheetSelected = (this.module as IMainModule).GetUserControl();
            if (!activeUserSheetSelected)
                return;

            //connect events after the add-in is initialized only (to eliminate problems with an Excel startup procedure)
            if (this.events != null)
            {
                this.events.WindowActivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.ExcelEvents_WindowActivate);
                this.events.WindowDeactivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.ExcelEvents_WindowDeactivate);
                this.events.SheetActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_SheetActivate);
                this.events.SheetDeactivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_SheetDeactivate);
                // NewWorkbook and WorkbookOpen share ExcelEvents_WorkbookOpen, so creating and
                // opening a workbook both enable the buttons.
                this.events.NewWorkbook += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookOpen);
                this.events.WorkbookOpen += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookOpen);
                this.events.WorkbookActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookActivate);
                this.events.WindowResize += new ObroVik.MSO.ADXHostWindow_EventHandler(this.ExcelEvents_WindowResize);
                this.events.WorkbookBeforeClose += new ObroVik.MSO.ADXHostBeforeAction_EventHandler(this.ExcelEvents_WorkbookBeforeClose);
                this.events.ProtectedViewWindowBeforeClose += new ObroVik.MSO.ADXExcelProtectedViewWindowBeforeClose_EventHandler(this.ExcelEvents_ProtectedViewWindowBeforeClose);
                this.events.ProtectedViewWindowActivate += new ObroVik.MSO.ADXExcelProtectedViewWindowActivate_EventHandler(this.ExcelEvents_ProtectedViewWindowActivate);
                this.events.ProtectedViewWindowDeactivate += new ObroVik.MSO.ADXExcelProtectedViewWindowDeactivate_EventHandler(this.ExcelEvents_ProtectedViewWindowDeactivate);
            }

        }

        /// <summary>
        /// Sets the starting state once startup completes: enabled while at least one workbook is
        /// open. Count 0 disables and Count 2 enables. Without an application or user control, the
        /// state stays as it was.
        /// </summary>
        private void module_AddinStartupComplete(object sender, System.EventArgs e)
        {
            if (ObroVik.AddIns.XL.adxExcelUtils.Application == null)
                return;

            if (ObroVik.AddIns.XL.adxExcelUtils.Application == null
                || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp == null
                || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == false)
            {
                return;
            }

            Excel.Workbooks Workbooks = null;
            try
            {
                Workbooks = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Workbooks;
                bool activeUserSheetSelected = Workbooks.Count >= 1;
                SetEnableButtonsState(activeUserSheetSelected);
            }
            finally { if (Workbooks != null) { Marshal.ReleaseComObject(Workbooks); Workbooks = null; } }
        }

        /// <summary>
        /// Sets _enable true before FinalizeManager empties the module list, so this last update
        /// still reaches every module. FinalizeManager then detaches this manager's handlers.
        /// </summary>
        private void module_AddinFinalize(object sender, System.EventArgs e)
        {
            SetEnableButtonsState(true);
            EnableButtonsManager.FinalizeManager();
        }

        /// <summary>
        /// Enables only when the newly active window shows a worksheet. Unlike WindowResize, a null
        /// active sheet is still passed to IsWorksheet, and failures are logged.
        /// </summary>
        private void ExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            try
            {
                if (window != null && hostObj != null && ObroVik.AddIns.XL.adxExcelUtils.Application != null
                    && ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp != null && ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == true)
                {
                    object activeSheet = null;
                    try
                    {
                        activeSheet = ((Excel.Window)window).ActiveSheet;
                        bool isWorksheet = ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(activeSheet);
                        SetEnableButtonsState(isWorksheet);
                    }
                    finally
                    {
                        if (activeSheet != null)
                        {
                            adxUtils.ReleaseComObject(activeSheet); activeSheet = null;
                        }
                    }
                }
            }
            catch (System.Exception ex) { Logger.Instance.AddException("ExcelEvents_WindowActivate", ex); }
        }

        /// <summary>
        /// Disables only when a workbook close was requested just before and at most one workbook
        /// is open. For example, the flag set with Count 1 disables, Count 2 leaves the state
        /// alone, and without the flag nothing changes. The outer finally clears the flag on every
        /// path, including the early return and exceptions.
        /// </summary>
        private void ExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            try
            {

                if (ObroVik.AddIns.XL.adxExcelUtils.Application == null
                    || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp == null
                    || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == false)
                {
                    return;
                }
                Excel.Workbooks workbooks = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Workbooks;
                if (workbooks != null)
                {
                    try
                    {
                        if (workbooks.Count <= 1 && WorkbookBeforeCloseOccured)
                        {
                            SetEnableButtonsState(false);
                        }
                    }
                    finally
                    {
                        // The Workbooks reference is released even if reading Count throws.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbooks);
                    }
                }
            }
            catch (System.Exception ex) { Logger.Instance.AddException("ExcelEvents_WindowDeactivate", ex); }
            finally
            {
                WorkbookBeforeCloseOccured = false;
            }
        }

        /// <summary>
        /// Tests the sheet passed by the event itself, so no ActiveSheet lookup or release is
        /// needed, unlike the deactivate handler.
        /// </summary>
        private void ExcelEvents_SheetActivate(object sender, object hostObj)
        {
            try
            {

                if (hostObj == null || ObroVik.AddIns.XL.adxExcelUtils.Application == null
                        || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp == null
                        || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == false)
                {
                    return;
                }

                bool isWorksheet = ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(hostObj);
                SetEnableButtonsState(isWorksheet);
            }
            catch (System.Exception ex) { Logger.Instance.AddException("ExcelEvents_SheetActivate", ex); adxUtils.WriteLine("@@@ " + ex.Message); }
        }

        /// <summary>
        /// Ignores the sheet being left and follows Excel's current ActiveSheet instead. With no
        /// active sheet the buttons are enabled; a sheet that was found is released after the test.
        /// </summary>
        private void ExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            try
            {

                if (ObroVik.AddIns.XL.adxExcelUtils.Application == null
                        || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp == null
                        || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == false)
                {
                    return;
                }

                object activeSheet = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveSheet;

                if (activeSheet != null)
                {
                    try
                    {
                        bool isWorksheet = ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(activeSheet);
                        SetEnableButtonsState(isWorksheet);
                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(activeSheet);
                    }
                }
                else
                {
                    SetEnableButtonsState(true);
                }
            }
            catch (System.Exception ex) { Logger.Instance.AddException("ExcelEvents_SheetDeactivate", ex); adxUtils.WriteLine("@@@ ExcelEvents_SheetDeactivate " + ex.Message); }
        }

        private void ExcelEvents_NewWorkbook(object sender, object hostObj)
        {
            if (ObroVik.AddIns.XL.adxExcelUtils.Application == null
                || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp == null
                || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == false)
            {
                return;
            }

            SetEnableButtonsState(true);
        }

        /// <summary>
        /// Wired to both NewWorkbook and WorkbookOpen; enables the buttons only when Excel is under
        /// user control.
        /// </summary>
        private void ExcelEvents_WorkbookOpen(object sender, object hostObj)
        {
            if (ObroVik.AddIns.XL.adxExcelUtils.Application == null
                || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp == null
                || ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.UserControl == false)
            {
                return;
            }

            SetEnableButtonsState(true);
        }

        #endregion

    }
}
