/*
 * Wires one Excel add-in module into its host: it subscribes to the module's lifecycle events,
 * builds ribbon controls for the fuzzy-match and similar-cell commands, and routes their clicks.
 * The fuzzy-match buttons pass launch checks and reach ShowFinder, which opens a docked task pane
 * through XlTaskPanesManager and keeps Settings.btnFinderPressed in step with the pane's
 * visibility. The similar-cell buttons pick a search scope, validate the start cell on the UI
 * thread and hand it to doSimilarInThread under a progress dialog. That worker fills the static
 * Distance inputs, collects matching addresses and selects their union. It reports back through
 * the msgType and adressLen fields, which the caller reads after the dialog returns, while the
 * sensitivity level lives in SensLvl and the registry and is kept in step by four radio-like check
 * boxes.
 */
#nullable disable
using AddIns.Templates.Statistic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.Extensions;
using ObroVik.FuzzyDuplicateFinder.Localization;
using strings = ObroVik.FuzzyDuplicateFinder.Localization.strings;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.FuzzyDuplicateFinder
{
    internal class AddinManager : IModule
    {
		/// <summary>
		/// Host add-in module taken from the main module in the constructor; it raises the
		/// lifecycle events handled below, supplies containers for new ribbon controls and is cast
		/// to _TalraRen.AddinModule for RemoveDuplicatesRibbonMenu.
		/// </summary>
		private ADXAddinModule module;
		/// <summary>
		/// Taken from mainModule.GetEvents() in the constructor and exposed to other code in the
		/// assembly.
		/// </summary>
		internal ADXExcelAppEvents events;	//Events object

        #region Singleton implementation
        //Singleton AddinManager instance
        private static AddinManager instance;
        #endregion

        /// <summary>
        /// Passes straight through to the RemoveDuplicatesRibbonMenu of the module cast to
        /// _TalraRen.AddinModule; if the module is not of that type the cast yields null and both
        /// accessors throw NullReferenceException. GetRibbonBox adds ribbonButton1 to this menu
        /// when it is not null.
        /// </summary>
        internal ADXRibbonMenu RemoveDuplicatesRibbonMenu
        {
            get
            {
                return (module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu;
            }
            set
            {
                (module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu = value;
            }
        }

        #region Ribbon controls
        /// <summary>
        /// The ribbon control fields stay null until GetRibbonGroup or GetRibbonBox fills them,
        /// which is why enableButtons tests each one for null and the click code compares senders
        /// against them by reference.
        /// </summary>
        private ADXRibbonButton ribbonButton1;
        private ADXRibbonButton ribbonButton2;
        private ADXRibbonMenuSeparator menuSeparator2;
        private ADXRibbonGroup ribbonGroup;

        /// <summary>
        /// Either GetRibbonGroup or GetRibbonBox assigns these three buttons; whichever ran last
        /// owns the fields, and doSimilarClick identifies the clicked scope by comparing the sender
        /// against them.
        /// </summary>
        private ADXRibbonButton ribbonButtonFindSSC1;   //select similar cells
        private ADXRibbonButton ribbonButtonFindSSC2;
        private ADXRibbonButton ribbonButtonFindSSC3;
        private ADXRibbonMenu ribbonMenuSSCSens;
        private ADXRibbonMenuSeparator menuSeparatorSSC;

        /// <summary>
        /// Four sensitivity check boxes that act as one radio group through
        /// onRibbonMenuSymb_OnClick; they are created only in GetRibbonBox, and GetCbByLvl maps
        /// levels 1 to 4 onto them.
        /// </summary>
        private ADXRibbonCheckBox ribbonMenuSymb1;
        private ADXRibbonCheckBox ribbonMenuSymb2;
        private ADXRibbonCheckBox ribbonMenuSymb3;
        private ADXRibbonCheckBox ribbonMenuSymb4;
        #endregion Ribbon controls

        //AddinSettings instance
        private AddinSettings _addinSettings = null;

        //add-in logger instance
        private static Logger logger;

        //events and initialization methods
        private bool ribbonCreated;
        /// <summary>
        /// ribbonCreated1 and ribbonCreated2 mark the two boxes GetRibbonBox fills; that method
        /// exits early only once both are set, while ribbonCreated guards GetRibbonGroup alone.
        /// </summary>
        private bool ribbonCreated1;
        private bool ribbonCreated2;
        /// <summary>
        /// Set to true by ShowFinder just before the finder pane is shown.
        /// </summary>
        internal bool enableTaskPane = false;
        //----------------------------------------------------------------------------------------
        #region Init
        internal AddinManager(IMainModule mainModule)
        {
            // Registering with EnableButtonsManager gives it a reference to this instance through
            // which it can reach IModule.EnableButtons.
            EnableButtonsManager.Add(this);

            // The static field is overwritten by each construction, so Getinstance returns the
            // most recently built manager, and null before the first one.
            instance = this;

            events = mainModule.GetEvents();
            module = mainModule.Instance;
            // The four handlers split the work: initialization of Excel helpers and task panes on
            // the way in, disposal of settings and task panes on the way out.
            module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
            module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
            module.AddinBeginShutdown += new ADXEvents_EventHandler(onModule_AddinBeginShutdown);
            module.AddinFinalize += new ADXEvents_EventHandler(onModule_AddinFinalize);
        }

        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            // Nothing is initialized when the main module's GetUserControl reports false.
            if (((IMainModule)module).GetUserControl() == false)
                return;

            if (IsCollection == false)
            {
                adxExcelUtils.Initialize(module.HostApplication as Microsoft.Office.Interop.Excel._Application, module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }
        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // When GetUserControl reports false the handler returns before onSSCLoad, so the
            // sensitivity caption and check box stay as they were created.
            if (((IMainModule)module).GetUserControl() == false)
                return;

            Microsoft.Office.Interop.Excel._Application excelApp = module.HostApplication as Microsoft.Office.Interop.Excel._Application;

            if (IsCollection == false)
                XlTaskPanesManager.Initialize();

            if (excelApp?.UserControl == true && IsCollection == false && adxExcelUtils.Application.appVersion == ExcelVersion.NotSupported)
            {
                string excelVersionNumberToCheck = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Messages.ShowWarning(AddinImages.find_fuzzy_matches_all_16_64, String.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, strings.ProductName, excelVersionNumberToCheck), strings.ProductNameShort);

                return;
            }

            //SSC button onLoad
            onSSCLoad();
        }

        /// <summary>
        /// Does nothing when adxExcelUtils has no application; otherwise the add-in settings are
        /// disposed.
        /// </summary>
        private void onModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;

            if (addinSettings != null)
                addinSettings.Dispose();
        }
        /// <summary>
        /// Like the shutdown handler, it returns at once when adxExcelUtils.Application is null.
        /// </summary>
        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;

            if (IsCollection == false)
                XlTaskPanesManager.Dispose();
        }

        #region Singleton implementation: addinSettings, Logger and OptionsKey properties
        /// <summary>
        /// Lazily creates one AddinSettings on first read and returns the same instance afterwards;
        /// Settings and the shutdown handler both go through this getter.
        /// </summary>
        public ObroVik.FuzzyDuplicateFinder.AddinSettings addinSettings
        {
            get
            {
                if (_addinSettings == null)
                    _addinSettings = new AddinSettings();
                return _addinSettings;
            }
        }

        /// <summary>
        /// Fixed flag passed to the logger and to every AdxThreadInfoCheck built in this class.
        /// </summary>
        internal static bool IsCollection
        {
            get
            {
                return true;
            }
        }

        internal static bool IsBusinessVersion
        {
            get
            {
                return false;
            }
        }

        internal static bool IsAutoBackupEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Created on first access with the product name and the executing assembly's version;
        /// being static, it is shared by every manager instance.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = new Logger(strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                }
                return logger;
            }
        }

        /// <summary>
        /// True when the host has at least one open workbook, false when adxExcelUtils has no
        /// application. Workbooks is a COM object, so it is released in finally even if reading
        /// Count throws.
        /// </summary>
        internal bool IsOpenWBExists
        {
            get
            {
                bool result;
                if (ObroVik.AddIns.XL.adxExcelUtils.Application != null)
                {
                    Excel.Workbooks workbooks = null;
                    try
                    {
                        workbooks = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Workbooks;
                        result = workbooks.Count > 0;
                    }
                    finally
                    {
                        if (workbooks != null)
                        {
                            Marshal.ReleaseComObject(workbooks);
                        }
                        workbooks = null;
                    }
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// The item of the XlTaskPanesManager collection
        /// (it is used in this add-in instead of the taskPane property add-in manager) 
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                // XlTaskPanesManager keys the item by the xlFinderTaskPane type; the lambda sets
                // the docking, border and close-button options on the item it is given.
                return XlTaskPanesManager.GetItem(typeof(xlFinderTaskPane), item =>
                {
                    item.SplitterSize = 6;
                    //set this property to TRUE to restore from a minimized state any visible task pane
                    item.RestoreFromMinimizedState = true;
                    //task pane's location relatively to the docked position
                    item.Position = (ADXExcelTaskPanePosition)6;
                    //if a task pane is visible then the stte "hidden"  is not allowed
                    item.IsHiddenStateAllowed = false;
                    item.AllowedDropPositions = (ADXExcelAllowedDropPositions)12;
                    //task pane cannot be dragged and dropped to a dock-area
                    //and cannot be activated by a context menu
                    item.IsDragDropAllowed = false;
                    //a three-dimentional border surrounding a task pane must be removed
                    //you can see it for some Office themes
                    item.RegionBorder = ADXRegionBorderStyle.None;
                    //the standard close button should be visible in thw top right corner of a task pane
                    item.CloseButton = true;
                });
            }
        }

        internal AddinSettings Settings
        {
            get { return addinSettings; }
        }
        internal adxExcelUtils ExcelUtils
        {
            get
            {
                return ObroVik.AddIns.XL.adxExcelUtils.Application;
            }
        }

        //Returns an instance of the singleton AddinManager
        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Registry key for user options, computed by adxRegSettings on each read from the product
        /// name and the user settings registry name.
        /// </summary>
        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }
        #endregion
        
        internal ObroVik.MSO.ADXAddinModule Module
        {
            get { return module; }
        }

        #endregion
        //----------------------------------------------------------------------------------------

        #region for Message Box
        private Icon msgIcon = AddinImages.find_simular_in_the_active_sheet_all_16_64;

        /// <summary>
        /// Outcome codes the similar-cells worker leaves in msgType; doSimilarClick maps each to a
        /// message once the progress dialog returns, and None leads to the success summary.
        /// </summary>
        private enum MessageTypeSimilarCellsInThread
        {
            None,
            LimitOfStartStringLenth,
            CellsNotFound,
            ResultRangeIsNull,
            LimitOfAreasCount
        }

        /// <summary>
        /// Written by doSimilarInThread and read by doSimilarClick; it is reset to None before each
        /// run so an outcome from an earlier run is not shown again.
        /// </summary>
        private MessageTypeSimilarCellsInThread msgType;

        #endregion for Message Box

        /// <summary>
        /// Explicit IModule entry point that forwards to enableButtons, so callers that hold only
        /// the interface can toggle these controls.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }
        /// <summary>
        /// Each control is null-checked because the ribbon may not be built yet, or only one of
        /// GetRibbonGroup and GetRibbonBox may have created it.
        /// </summary>
        private void enableButtons(bool enabled)
        {
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = enabled;
            if (ribbonButtonFindSSC1 != null)
                ribbonButtonFindSSC1.Enabled = enabled; //select similar cells
            if (ribbonButtonFindSSC2 != null)
                ribbonButtonFindSSC2.Enabled = enabled;
            if (ribbonButtonFindSSC3 != null)
                ribbonButtonFindSSC3.Enabled = enabled;
            if (ribbonMenuSSCSens != null)
                ribbonMenuSSCSens.Enabled = enabled;
        }

        #region Select similar cells
        /// <summary>
        /// Scope of a similar-cells search, set from the clicked button in doSimilarClick and read
        /// by doSimilarInThread to choose how the start cell is expanded.
        /// </summary>
        public enum TypeOfSearch
        {
            Column,
            Table,
            UsedRange
        }

        public TypeOfSearch CurrentType { get; set; }
        /// <summary>
        /// Current sensitivity level, set through SetSenseCaption; the check boxes give values 1 to
        /// 4, and doSimilarInThread copies it into Distance.Sensitivity.
        /// </summary>
        public int SensLvl { get; set; }


        //------
        //onLoad
        private void onSSCLoad()
        {
            // Reads the stored level, presses the matching check box and refreshes the caption;
            // SetSenseCaption also writes the level back to the registry. A stored level outside 1
            // to 4 presses the level-2 check box through GetCbByLvl's fallback.
            SensLvl = adxRegistrySSC.SensitivityLevel;
            GetCbByLvl(SensLvl).Pressed = true;

            //----
            SetSenseCaption(SensLvl);
        }
        /// <summary>
        /// Maps a level to its caption text; any level other than 1 to 4 gives an empty string, so
        /// the menu caption is formatted with nothing in its placeholder.
        /// </summary>
        private string GetSensCaption(int lvl)
        {
            switch (lvl)
            {
                case 1:
                    return ui.ribbonMenuSymbol1Caption;
                case 2:
                    return ui.ribbonMenuSymbol2Caption;
                case 3:
                    return ui.ribbonMenuSymbol3Caption;
                case 4:
                    return ui.ribbonMenuSymbol4Caption;
                default:
                    return String.Empty;
            }
        }
        private void SetSenseCaption(int lvl)
        {
            // Caption and screen tip use the same format string with the level's text; the level
            // is then persisted to the registry and mirrored in SensLvl, so the next search and
            // the next startup both see it.
            ribbonMenuSSCSens.Caption = String.Format(ui.ribbonButtonFindSSCSensCaption, GetSensCaption(lvl));
            ribbonMenuSSCSens.ScreenTip = String.Format(ui.ribbonButtonFindSSCSensCaption, GetSensCaption(lvl));
            //Registry
            adxRegistrySSC.SensitivityLevel = lvl;
            SensLvl = lvl;
        }
        /// <summary>
        /// Unknown levels, such as 0 or 5, map to the level-2 check box.
        /// </summary>
        private ADXRibbonCheckBox GetCbByLvl(int lvl)
        {

            switch (lvl)
            {
                case 1:
                    return ribbonMenuSymb1;
                case 2:
                    return ribbonMenuSymb2;
                case 3:
                    return ribbonMenuSymb3;
                case 4:
                    return ribbonMenuSymb4;
                default:
                    return ribbonMenuSymb2;
            }
        }
        //------
        //onClisk
        private void doSimilarClick(ADXRibbonButton button)
        {
            // The launch checks below run in order and any failure ends the click; the selection
            // is read only after all of them pass.
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.find_fuzzy_matches_all_16_64, ui.ProductNameSSCShort))
                return;

            // The first check runs with the statistics instance and can stop the command; a second
            // check object then runs in Silent mode, and that same object runs again in Restore
            // mode after the result message.
            AdxThreadInfoCheck adxThreadInfo = new AdxThreadInfoCheck(IsCollection);
            if (!adxThreadInfo.Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                return;

            adxThreadInfo = new AdxThreadInfoCheck(IsCollection);
            adxThreadInfo.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Silent, DisplayModeParameters.Instance, true);

            // Two separate Check calls, the collection condition first and read-only mode second;
            // a Cancel from either ends the click.
            if (LaunchConditions.Check(AddinImages.find_fuzzy_matches_all_16_64, ui.ProductNameSSCShort, LaunchConditions.lcKind.Collection) == LaunchConditions.CheckResult.Cancel)
                return;
            if (LaunchConditions.Check(AddinImages.find_fuzzy_matches_all_16_64, ui.ProductNameSSCShort, LaunchConditions.lcKind.ReadOnlyMode) == LaunchConditions.CheckResult.Cancel)
                return;
            if (!LaunchConditions.IsUserControlWhenRibbonClick(ui.ProductNameSSCShort)) return;

            if (adxExcelUtils.Application.appVersion == ExcelVersion.NotSupported)
            {
                string MinExcelVersion = "2021.2.0";
                Messages.ShowWarning(AddinImages.find_fuzzy_matches_all_16_64, String.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, MinExcelVersion), _TalraRen.AddinModule.ProductNameShort);
                return;
            }
            Excel.Range startCell = null;
            Excel.Range initRange = null;
            Excel.Areas selectedAreasCount = null;
            try
            {
                // The clicked button is matched by reference to set the search scope and the icon
                // used by every later message; a button that matches none of the three keeps the
                // previous CurrentType and icon.
                if (button == ribbonButtonFindSSC1)
                {
                    CurrentType = TypeOfSearch.Column;
                    msgIcon = AddinImages.find_simular_in_the_current_column_all_16_64;
                }
                if (button == ribbonButtonFindSSC2)
                {
                    CurrentType = TypeOfSearch.Table;
                    msgIcon = AddinImages.find_simular_in_the_current_table_all_16_64;
                }
                if (button == ribbonButtonFindSSC3)
                {
                    CurrentType = TypeOfSearch.UsedRange;
                    msgIcon = AddinImages.find_simular_in_the_active_sheet_all_16_64;
                }

                // The selection is read as a Range; a selection that is not a range, such as a
                // shape, gives null and ends the click.
                initRange = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Selection as Excel.Range;
                if (initRange == null) return;
                selectedAreasCount = initRange.Areas;
                // A selection with more than one row, more than one column or more than one area
                // is reduced to its first cell, so the search starts from a single cell; a single
                // cell is used as is.
                if (adxRangeUtils.RowsCount(initRange) > 1 || adxRangeUtils.ColumnsCount(initRange) > 1 || selectedAreasCount.Count > 1)
                    startCell = adxRangeUtils.GetFirstCell(initRange);
                else startCell = initRange;
                if (startCell == null) return;

                // The start value is validated before the worker starts: null or empty text shows
                // the empty-cell warning, and a value boxed as Int32 is rejected as an incorrect
                // start value.
                object val = CellValue.GetValue(startCell);
                //--begin--
                if (val == null)
                {
                    Messages.ShowWarning(msgIcon, messages.msgSSCEmptyCell, ui.ProductNameSSCShort);
                    return;
                }
                if (val is Int32)
                {
                    Messages.ShowWarning(msgIcon, messages.msgSSCIncorrectStartValue, ui.ProductNameSSCShort);
                    return;
                }
                if (String.IsNullOrEmpty(val.ToString()))
                {
                    Messages.ShowWarning(msgIcon, messages.msgSSCEmptyCell, ui.ProductNameSSCShort);
                    return;
                }
                //--end--

                adxRangeUtils.SelectRange(startCell);

                // msgType is cleared before the worker starts; DialogExecuteThread hands startCell
                // to doSimilarInThread, which reads it back as e.DataObj.
                msgType = MessageTypeSimilarCellsInThread.None;
                ProgressForm.DialogExecuteThread(doSimilarInThread, true, startCell, ui.ProductNameSSCShort);

                // The worker's outcome picks the message: the two limit cases and the null result
                // are shown as errors, no match as a warning, and None as a summary of how many
                // cells were selected.
                switch (msgType)
                {
                    case MessageTypeSimilarCellsInThread.CellsNotFound:
                        Messages.ShowWarning(msgIcon, messages.msgSSCSimilarNotFound, ui.ProductNameSSCShort);
                        break;
                    case MessageTypeSimilarCellsInThread.LimitOfAreasCount:
                        Messages.ShowError(msgIcon, messages.msgSSCLimitOfAreas, ui.ProductNameSSCShort);
                        break;
                    case MessageTypeSimilarCellsInThread.LimitOfStartStringLenth:
                        Messages.ShowError(msgIcon, String.Format(messages.msgSSCLimitOfStringLen, 16383), ui.ProductNameSSCShort);
                        break;
                    case MessageTypeSimilarCellsInThread.ResultRangeIsNull:
                        Messages.ShowError(msgIcon, "Result range is null! Contact the developers please.", ui.ProductNameSSCShort);
                        break;
                    default:
                        // adressLen comes from the worker; for example 1 picks the single-cell
                        // wording and 7 picks the many-cells wording, and both the count and the
                        // wording go into the final message.
                        string sCell = adressLen == 1 ? messages.msgSSCSingleCell : messages.msgSSCManyCells;
                        string msg = String.Format(messages.msgSSCFinalSelect, adressLen, sCell);
                        Messages.ShowInformation(msgIcon, msg, ui.ProductNameSSCShort, "");
                        break;
                }
                adxThreadInfo.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Restore, DisplayModeParameters.Instance, true);                
                return;
            }
            catch (Exception ex)
            {
                // Any exception on the UI thread is shown in a plain message box titled with its
                // source; the finally block still runs afterwards.
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Each COM reference taken above is handled here whichever path left the try
                // block.
                if (startCell != null)
                {
                    Marshal.ReleaseComObject(startCell);
                }
                startCell = null;
                if (initRange != null)
                {
                    Marshal.ReleaseComObject(initRange);
                }
                initRange = null;
                if (selectedAreasCount != null)
                {
                    Marshal.ReleaseComObject(selectedAreasCount);
                }
                selectedAreasCount = null;
            }
        }
        /// <summary>
        /// Number of matching addresses found by the last worker run; doSimilarClick reads it for
        /// the summary message.
        /// </summary>
        private int adressLen;
        private void doSimilarInThread(ProgressValueArgs e)
        {
            // Runs under the progress dialog: reads the start cell, fills Distance's shared
            // inputs, expands the start cell to the chosen scope, collects similar cells, then
            // unions and selects them. Expected failures are reported through msgType for the
            // caller to show, while exceptions break the progress and show an error directly.
            Excel.Range initRange = null;
            Excel.Range initDataRange = null;
            Excel.Range cols = null;
            Excel.Range dataRange = null;
            Excel.Range resRange = null;
            Excel.Areas selectedAreasCount = null;
            try
            {
                initRange = e.DataObj as Excel.Range;
                // The start text is the cell's value converted to a string; doSimilarClick has
                // already rejected null and empty values.
                string startString = CellValue.GetValue(initRange).ToString();

                // e.Cancel is polled between the steps below, so a cancel in the dialog ends the
                // worker at the next checkpoint without setting msgType.
                if (e.Cancel) return;

                Distance.StartString = startString;
                // Start strings longer than 16383 characters are refused with
                // LimitOfStartStringLenth, and doSimilarClick prints the same number in its error.
                if (startString.Length > 16383)
                {
                    msgType = MessageTypeSimilarCellsInThread.LimitOfStartStringLenth;
                    return;
                }

                // Distance keeps its inputs in static members, so length, sensitivity and
                // reference style must all be set before GetDistanceList runs.
                Distance.StartStringLen = startString.Length;
                Distance.Sensitivity = SensLvl;
                Distance.RefStyle = (int)adxExcelUtils.Application.ReferenceStyle; //Application.ReferenceStyle; 1 = xlA1; else = xlR1C1

                // The start address is written in the sheet's reference style; for R1C1 the format
                // places its second argument first, so column 3, row 5 gives "R5C3".
                if (Distance.RefStyle == 1)
                    Distance.StartAdressShort = adxRangeUtils.ColumnNumberToName(initRange.Column) + initRange.Row.ToString();
                else Distance.StartAdressShort = String.Format("R{1}C{0}", initRange.Column.ToString(), initRange.Row.ToString());

                // Replaced by the list GetDistanceList returns; it stays empty when CurrentType
                // matches no case, which leads to CellsNotFound.
                List<CellParam> rangeAddress = new List<CellParam>();

                // Wraps the start cell so it can be expanded to a column, a table or the used
                // range; header detection is turned off for every scope.
                RangeWrapper rngInit = new RangeWrapper(initRange, false);

                SelectRangeOptions opt = new SelectRangeOptions();
                opt.AutoDetectHeader = false;
                switch (CurrentType)
                {
                    // Column scope: a single column expanded into the sheet's used range, searched
                    // with a column count of 1.
                    case TypeOfSearch.Column:
                        opt.OneColumn = true;
                        opt.ExpandIntoSheetUsedRange = true;
                        rngInit.Expand(opt);
                        initDataRange = rngInit.GetDataRange();
                        if (e.Cancel) return;
                        rangeAddress = Distance.GetDistanceList(initDataRange, 1, e);
                        break;
                    // Table scope: default expansion from the start cell, searching every column
                    // of the resulting data range.
                    case TypeOfSearch.Table:
                        rngInit.Expand(opt);
                        dataRange = rngInit.GetDataRange();
                        cols = dataRange.Columns;
                        if (e.Cancel) return;
                        rangeAddress = Distance.GetDistanceList(dataRange, cols.Count, e);
                        break;
                    // Used-range scope: expansion into the sheet's used range, searching all of
                    // its columns.
                    case TypeOfSearch.UsedRange:
                        opt.ExpandIntoSheetUsedRange = true;
                        rngInit.Expand(opt);
                        dataRange = rngInit.GetDataRange();
                        cols = dataRange.Columns;
                        if (e.Cancel) return;
                        rangeAddress = Distance.GetDistanceList(dataRange, cols.Count, e);
                        break;
                }

                if (e.Cancel) return;

                // Finding no similar cells sets CellsNotFound and leaves the selection as
                // doSimilarClick set it.
                if (rangeAddress.Count == 0)
                {
                    msgType = MessageTypeSimilarCellsInThread.CellsNotFound;
                    return;
                }

                //--------------------------------------------------
                string[] arrStrings = rangeAddress.Select(x => x.Adress).ToArray();

                // Stored before the selection is built so the caller can report the count, one per
                // entry in rangeAddress.
                adressLen = arrStrings.Length;

                if (e.Cancel) return;

                // The result starts as the start cell's own local address, so the union built
                // below contains the start cell.
                string strings = adxRangeUtils.GetLocalAddress(initRange, true);

                // Addresses are joined in chunks of 10, and each chunk is resolved and unioned
                // into resRange. With 25 addresses iCount is 2 and fromIndex runs 0 to 3, giving
                // start indexes 0, 10, 20 and 25 and chunk sizes 10, 10, 5 and 0; the empty chunk
                // is skipped.
                int iMaxPortion = 10;
                int iCount = arrStrings.Length / iMaxPortion;

                resRange = RangeWrapper.GetRangeByAddress(strings);

                for (int fromIndex = 0; fromIndex <= iCount + 1; fromIndex++)
                {
                    int correctFromIndex = Math.Min(fromIndex * iMaxPortion, arrStrings.Length);
                    var arrayFragment = adxUtils.SubArray(arrStrings, correctFromIndex, Math.Min(iMaxPortion, arrStrings.Length - correctFromIndex));
                    if (arrayFragment.Length == 0)
                        continue;

                    // Chunk addresses are joined with the region list separator used for localized
                    // formulas, matching the local address form that GetRangeByAddress is given.
                    string adressRange = string.Join(adxExcelUtils.WindowsRegionListSeparatorUsedForLocalizedFormulas, arrayFragment);

                    if (e.Cancel) return;

                    var adressRangeCorrect = RangeWrapper.GetRangeByAddress(adressRange.Trim());//GetRange gets LocalAddress
                    // Union returns a new COM range; the previous resRange is released and
                    // replaced, so one result reference is held across iterations.
                    var newResRange = adxExcelUtils.Application.Union(resRange, adressRangeCorrect);
                    Marshal.ReleaseComObject(resRange);
                    resRange = newResRange;
                }

                adxRangeUtils.CellsCount(resRange);
                //--------------------------------------------------
                if (resRange == null)
                {
                    msgType = MessageTypeSimilarCellsInThread.ResultRangeIsNull;
                    return;
                }

                selectedAreasCount = resRange.Areas;
                // A result with more than 2047 areas is not selected, and LimitOfAreasCount is
                // reported instead.
                if (selectedAreasCount.Count > 2047)
                {
                    msgType = MessageTypeSimilarCellsInThread.LimitOfAreasCount;
                    return;
                }

                // The progress dialog is advanced and its text changed before the final selection
                // step.
                e.UpdatePosition();
                e.Text = messages.msgSSCSelectingFoundCells;

                if (e.Cancel) return;

                // The union is selected and the start cell is then activated, which makes it the
                // active cell inside the selection without changing the selected range.
                adxRangeUtils.SelectRange(resRange);
                if (initRange != null)
                {
                    initRange.Activate();
                }

                return;
            }
            catch (Exception ex)
            {
                // e.Break stops the progress dialog before the error, with its stack trace, is
                // shown.
                e.Break();
                Messages.ShowError(msgIcon, ex.Message+"\n"+ex.StackTrace, ex.Source);
            }
            finally
            {
                // The COM ranges obtained in this method are handled here on every exit path,
                // including the cancel returns.
                if (initRange != null)
                {
                    Marshal.ReleaseComObject(initRange);
                }
                initRange = null;
                if (dataRange != null)
                {
                    Marshal.ReleaseComObject(dataRange);
                }
                dataRange = null;
                if (initDataRange != null)
                {
                    Marshal.ReleaseComObject(initDataRange);
                }
                initDataRange = null;
                if (cols != null)
                {
                    Marshal.ReleaseComObject(cols);
                }
                cols = null;
                if (resRange != null)
                {
                    Marshal.ReleaseComObject(resRange);
                }
                resRange = null;
                if (selectedAreasCount != null)
                {
                    Marshal.ReleaseComObject(selectedAreasCount);
                }
                selectedAreasCount = null;
            }
        }

        #endregion

        /// <summary>
        /// All fuzzy-match and similar-cell buttons share this handler; the three similar-cell Ids
        /// contain "SelectSimilarCells" and go to doSimilarClick, while the fuzzy-match Ids do not
        /// and go to doClick.
        /// </summary>
        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            ADXRibbonButton button = sender as ADXRibbonButton;

            if (button.Id.Contains("SelectSimilarCells"))
                doSimilarClick(button);
            else
                doClick();
        }
        private void doClick()
        {
            // Fuzzy-match gate: the general launch check, a silent thread-info check, the
            // user-control and version checks, then the collection and range-present conditions;
            // any failure ends the click before ShowFinder.
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.find_fuzzy_matches_all_16_64, strings.ProductNameShort))
                return;

            AdxThreadInfoCheck adxThreadInfo = new AdxThreadInfoCheck(IsCollection);
            adxThreadInfo.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Silent, DisplayModeParameters.Instance, true);


            if (!LaunchConditions.IsUserControlWhenRibbonClick(strings.ProductNameShort)) return;
            if (adxExcelUtils.Application.appVersion == ExcelVersion.NotSupported)
            {
                string MinExcelVersion = "2021.2.0";
                Messages.ShowWarning(AddinImages.find_fuzzy_matches_all_16_64, String.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, MinExcelVersion), _TalraRen.AddinModule.ProductNameShort);
                return;
            }

            if (LaunchConditions.Check(AddinImages.find_fuzzy_matches_all_16_64, strings.ProductNameShort, LaunchConditions.lcKind.Collection, LaunchConditions.lcKind.IsRangePresent) == LaunchConditions.CheckResult.Cancel)
                return;

            ShowFinder();
        }
        
        internal bool ShowFinder()
        {
            // Returns true only when the thread-info and statistics check passes and the pane is
            // shown; read-only mode, protected ranges or a missing active sheet give false.
            bool visibleExcludingSelectRange = false;
            DialogResult dialogResult = DialogResult.None;
            object activeSheet = adxExcelUtils.Application.excelApp.ActiveSheet;
            if (LaunchConditions.Check(AddinImages.find_fuzzy_matches_all_16_64, strings.ProductNameShort, LaunchConditions.lcKind.ReadOnlyMode) == LaunchConditions.CheckResult.Cancel) return false;
            // The protected-range check is passed an empty title, and its Cancel is followed by
            // the protected-range information message under the product name.
            if (LaunchConditions.Check(AddinImages.find_fuzzy_matches_all_16_64, string.Empty, LaunchConditions.lcKind.HasProtectedRange, LaunchConditions.lcKind.HasProtectedRanges) == LaunchConditions.CheckResult.Cancel)
            {
                Messages.ShowInformation(AddinImages.find_fuzzy_matches_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningProtectedRange, strings.ProductNameShort, "");
                return false;
            }
            

            if (activeSheet != null)
            {
                AdxThreadInfoCheck adxThreadInfo = new AdxThreadInfoCheck(IsCollection);
                // A passing check is what turns dialogResult to OK and leads to showing the pane;
                // the task-pane item is fetched either way.
                if (adxThreadInfo.Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                {
                    dialogResult = DialogResult.OK;
                }         

                ADXExcelTaskPanesCollectionItem taskPaneItemfinder = TaskPaneItem;
                if (dialogResult == DialogResult.OK)
                {
                    visibleExcludingSelectRange = true;
                    Settings.btnFinderPressed = true;
                    enableTaskPane = true;
                    // Window redraw is locked on the active window while the pane is shown and the
                    // activation is counted, and unlocked with IntPtr.Zero in finally so Excel is
                    // not left without redraws if showing throws.
                    WinAPI.APILockWindowUpdate(WinAPI.GetActiveWindow());
                    try
                    {
                        XlTaskPanesManager.ShowTaskPane(taskPaneItemfinder, true);
                        global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.FindFuzzyMatches, IncreaseType.Activation);
                    }
                    finally
                    {
                        WinAPI.APILockWindowUpdate(IntPtr.Zero);
                    }
                }

                // Whenever a pane instance exists, even when the check failed, its controls are
                // reinitialized and btnFinderPressed is synced with the pane's actual visibility.
                if (taskPaneItemfinder.TaskPaneInstance != null)
                {
                    ((xlFinderTaskPane)taskPaneItemfinder.TaskPaneInstance).InitControls();
                    Settings.btnFinderPressed = ((ADXForm)taskPaneItemfinder.TaskPaneInstance).Visible;
                }
                Marshal.ReleaseComObject(activeSheet);
            }

            return visibleExcludingSelectRange;
        }
        internal void HideFinder(bool alreadyHides)
        {
            
            // When alreadyHides is true only btnFinderPressed is cleared; otherwise the pane is
            // hidden and the flag is re-read from its visibility.
            if (!alreadyHides)
            {
                Settings.btnFinderPressed = false;
                ADXExcelTaskPanesCollectionItem taskPaneItemfinder = TaskPaneItem;
                if (taskPaneItemfinder.TaskPaneInstance != null)
                {
                    ((ADXForm)taskPaneItemfinder.TaskPaneInstance).Hide();
                    Settings.btnFinderPressed = ((ADXForm)taskPaneItemfinder.TaskPaneInstance).Visible;
                }
            }
            else
            {
                Settings.btnFinderPressed = false;
            }
        }

        #region Ribbon UI create
        /// <summary>
        /// Required by the IRibbonManager implementation to generate a ribbon tab
        /// </summary>
        /// <param name="tab">TabIxnenexDeduplicate</param>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            // Shared group for the workbook ribbon; GetRibbonGroup compares against this Id before
            // adding buttons, so the two strings must stay equal.
            ribbonGroup.Shared = true;
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
            ribbonGroup.Caption = ui.adxRibbonGroupCaption;
            ribbonGroup.ScreenTip = ui.adxRibbonGroupCaption;
            ribbonGroup.Id = "TabIxnenex_GroupDedupe";
            // When DPIUtils reports short tab names for the module's window, the tab switches to
            // the short tab caption.
            if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
            {
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
            }

            ribbonGroup.Glyph = AddinImages.dedupe_group;

            // Fills the new group at once; GetRibbonGroup is also public and does nothing for
            // other Ids or on a second call.
            GetRibbonGroup(ribbonGroup);

        }

        /// <summary>
        /// Required by the IRibbonManager implementation to generate a command group of
        /// the Excel add-in's ribbon user interface
        /// </summary>
        /// <param name="group">The command group you need to populate</param>
        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            // Builds the controls once; later calls return immediately after ribbonCreated is set.
            if (ribbonCreated)
                return;

            // Only the group created by GetRibbonTab is filled, with the fuzzy-match button, the
            // three similar-cell buttons and the sensitivity menu.
            if (group != null && group.Id == "TabIxnenex_GroupDedupe") //Find Duplicates group of commands
            {
                // Each control takes the module's container, is added to the group and then gets
                // its Id, look and click handler; the similar-cell Ids contain
                // "SelectSimilarCells", which onRibbonButton_Click relies on.
                ribbonButton1 = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButton1);//add ribbonButton1 to ribbonGroup group commands
                ribbonButton1.Caption = ui.adxRibbonButton1Caption;
                ribbonButton1.Id = "TabIxnenex_GroupDedupe_ButtonFindFuzzyMatches";
                ribbonButton1.Size = ADXRibbonXControlSize.Large;
                ribbonButton1.ScreenTip = ui.adxRibbonButton1ScreenTip;
                ribbonButton1.SuperTip = ui.adxRibbonButton1SuperTip;
                ribbonButton1.ImageTransparentColor = Color.Transparent;
                ribbonButton1.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButton1.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                
                ribbonButton1.Glyph = AddinImages.find_fuzzy_matches_all_16_64;  


                ribbonButtonFindSSC1 = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButtonFindSSC1);
                ribbonButtonFindSSC1.Caption = ui.ribbonButtonFindSSC1Caption;
                ribbonButtonFindSSC1.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_Column";
                ribbonButtonFindSSC1.Size = ADXRibbonXControlSize.Large;
                ribbonButtonFindSSC1.ImageTransparentColor = Color.Transparent;
                ribbonButtonFindSSC1.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonFindSSC1.Glyph = AddinImages.find_simular_in_the_current_column_all_16_64;
                ribbonButtonFindSSC1.ScreenTip = ui.ribbonButtonFindSSC1ScreenTip;
                ribbonButtonFindSSC1.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);

                ribbonButtonFindSSC2 = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButtonFindSSC2);
                ribbonButtonFindSSC2.Caption = ui.ribbonButtonFindSSC2Caption;
                ribbonButtonFindSSC2.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_Table";
                ribbonButtonFindSSC2.Size = ADXRibbonXControlSize.Large;
                ribbonButtonFindSSC2.ImageTransparentColor = Color.Transparent;
                ribbonButtonFindSSC2.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonFindSSC2.Glyph = AddinImages.find_simular_in_the_current_table_all_16_64;
                ribbonButtonFindSSC2.ScreenTip = ui.ribbonButtonFindSSC2ScreenTip;
                ribbonButtonFindSSC2.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);

                ribbonButtonFindSSC3 = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButtonFindSSC3);
                ribbonButtonFindSSC3.Caption = ui.ribbonButtonFindSSC3Caption;
                ribbonButtonFindSSC3.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_UsedRange";
                ribbonButtonFindSSC3.Size = ADXRibbonXControlSize.Large;
                ribbonButtonFindSSC3.ImageTransparentColor = Color.Transparent;
                ribbonButtonFindSSC3.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonFindSSC3.Glyph = AddinImages.find_simular_in_the_active_sheet_all_16_64;
                ribbonButtonFindSSC3.ScreenTip = ui.ribbonButtonFindSSC3ScreenTip;
                ribbonButtonFindSSC3.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);

                // Created without a click handler, unlike the buttons above.
                ribbonMenuSSCSens = new ADXRibbonMenu(module.GetContainer());
                group.Controls.Add(ribbonMenuSSCSens);
                ribbonMenuSSCSens.Caption = ui.ribbonButtonFindSSCSensCaption;
                ribbonMenuSSCSens.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_Sensetive";
                ribbonMenuSSCSens.Size = ADXRibbonXControlSize.Large;
                ribbonMenuSSCSens.ImageTransparentColor = Color.Transparent;
                ribbonMenuSSCSens.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonMenuSSCSens.Glyph = AddinImages.sensitivity_all_16_64;
                ribbonMenuSSCSens.ScreenTip = ui.ribbonButtonFindSSCSensScreenTip;

                ribbonCreated = true;
            }
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Returns early only when both target boxes have been filled; each box Id below sets
            // its own flag.
            if (ribbonCreated1 && ribbonCreated2)
                return;

            // Only these two box Ids are handled; any other box is left untouched.
            if (box != null && (box.Id == "TabIxnenexData_GroupDedupe_Box1" || box.Id == "TabIxnenexTools_GroupSearch_Box1"))
            {
                // Data box: ribbonButton1 is built and placed into RemoveDuplicatesRibbonMenu when
                // that menu exists, not into the box itself, and the method returns.
                if (box.Id == "TabIxnenexData_GroupDedupe_Box1")
                {
                    ribbonButton1 = new ADXRibbonButton(module.GetContainer());
                    ribbonButton1.Caption = ui.adxRibbonButton1CaptionR2017;
                    ribbonButton1.Size = ADXRibbonXControlSize.Large;
                    ribbonButton1.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate_ButtonFindFuzzyMatches";
                    ribbonButton1.ScreenTip = ui.adxRibbonButton1ScreenTip;
                    ribbonButton1.SuperTip = ui.adxRibbonButton1SuperTipR2017;
                    ribbonButton1.ImageTransparentColor = Color.Transparent;
                    ribbonButton1.Ribbons = ADXRibbons.msrExcelWorkbook;
                    ribbonButton1.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                    ribbonButton1.Glyph = AddinImages.find_fuzzy_matches_all_16_64;

                    if (RemoveDuplicatesRibbonMenu != null)
                    {
                        RemoveDuplicatesRibbonMenu.Controls.Add(ribbonButton1);
                    }

                    ribbonCreated1 = true;

                    return;

                }

                //---------------------------------------------------------
                //select similar cells
                for (int i = 0; i < box.Controls.Count; i++)
                {
                    // Search box: look for the find-and-replace split button, then for the find
                    // menu inside it, and append the fuzzy-match entry, the similar-cell entries
                    // and the sensitivity submenu there.
                    if (box.Controls[i] is ADXRibbonSplitButton && (box.Controls[i] as ADXRibbonSplitButton).Id == "TabIxnenexTools_GroupSearch_ButtonFindAndReplace")
                    {
                        for (int c = 0; c < (box.Controls[i] as ADXRibbonSplitButton).Controls.Count; c++)
                        {
                            if ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] is ADXRibbonMenu && ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Id == "TabIxnenexTools_GroupSearch_MenuFind")
                            {
                                // Controls are appended in display order: separator, fuzzy-match
                                // button, second separator, three scope buttons, then the
                                // sensitivity menu.
                                menuSeparator2 = new ADXRibbonMenuSeparator(module.GetContainer());
                                ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Controls.Add(menuSeparator2);
                                menuSeparator2.Id = "TabIxnenexTools_GroupSearch_SeparatorFindFuzzyMatches";
                                menuSeparator2.Ribbons = ADXRibbons.msrExcelWorkbook;

                                ribbonButton2 = new ADXRibbonButton(module.GetContainer());
                                ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Controls.Add(ribbonButton2);
                                ribbonButton2.Caption = ui.adxRibbonButton2CaptionR2017;
                                ribbonButton2.Size = ADXRibbonXControlSize.Large;
                                ribbonButton2.Id = "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindFuzzyMatches";
                                ribbonButton2.ScreenTip = ui.adxRibbonButton1ScreenTip;
                                ribbonButton2.SuperTip = ui.adxRibbonButton1SuperTip;
                                ribbonButton2.ImageTransparentColor = Color.Transparent;
                                ribbonButton2.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButton2.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButton2.Glyph = AddinImages.find_fuzzy_matches_all_16_64;

                                //=======================
                                menuSeparatorSSC = new ADXRibbonMenuSeparator(module.GetContainer());
                                ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Controls.Add(menuSeparatorSSC);
                                menuSeparatorSSC.Id = "TabIxnenexData_GroupFindAndReplace_SeparatorSelectSimilarCells";
                                menuSeparatorSSC.Ribbons = ADXRibbons.msrExcelWorkbook;

                                // These assignments replace any similar-cell buttons
                                // GetRibbonGroup created, so enableButtons and doSimilarClick work
                                // with this set afterwards.
                                ribbonButtonFindSSC1 = new ADXRibbonButton(module.GetContainer());
                                ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Controls.Add(ribbonButtonFindSSC1);
                                ribbonButtonFindSSC1.Caption = ui.ribbonButtonFindSSC1Caption;
                                ribbonButtonFindSSC1.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_Column";
                                ribbonButtonFindSSC1.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonFindSSC1.ImageTransparentColor = Color.Transparent;
                                ribbonButtonFindSSC1.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonFindSSC1.Glyph = AddinImages.find_simular_in_the_current_column_all_16_64;
                                ribbonButtonFindSSC1.ScreenTip = ui.ribbonButtonFindSSC1ScreenTip;
                                ribbonButtonFindSSC1.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);

                                ribbonButtonFindSSC2 = new ADXRibbonButton(module.GetContainer());
                                ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Controls.Add(ribbonButtonFindSSC2);
                                ribbonButtonFindSSC2.Caption = ui.ribbonButtonFindSSC2Caption;
                                ribbonButtonFindSSC2.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_Table";
                                ribbonButtonFindSSC2.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonFindSSC2.ImageTransparentColor = Color.Transparent;
                                ribbonButtonFindSSC2.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonFindSSC2.Glyph = AddinImages.find_simular_in_the_current_table_all_16_64;
                                ribbonButtonFindSSC2.ScreenTip = ui.ribbonButtonFindSSC2ScreenTip;
                                ribbonButtonFindSSC2.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);

                                ribbonButtonFindSSC3 = new ADXRibbonButton(module.GetContainer());
                                ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Controls.Add(ribbonButtonFindSSC3);
                                ribbonButtonFindSSC3.Caption = ui.ribbonButtonFindSSC3Caption;
                                ribbonButtonFindSSC3.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_UsedRange";
                                ribbonButtonFindSSC3.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonFindSSC3.ImageTransparentColor = Color.Transparent;
                                ribbonButtonFindSSC3.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonFindSSC3.Glyph = AddinImages.find_simular_in_the_active_sheet_all_16_64;
                                ribbonButtonFindSSC3.ScreenTip = ui.ribbonButtonFindSSC3ScreenTip;
                                ribbonButtonFindSSC3.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);

                                ribbonMenuSSCSens = new ADXRibbonMenu(module.GetContainer());
                                ((box.Controls[i] as ADXRibbonSplitButton).Controls[c] as ADXRibbonMenu).Controls.Add(ribbonMenuSSCSens);
                                ribbonMenuSSCSens.Caption = ui.ribbonButtonFindSSCSensCaption;
                                ribbonMenuSSCSens.Id = "TabIxnenexTools_GroupSearch_MenuFind_SelectSimilarCells_MenuSensetive";
                                ribbonMenuSSCSens.Size = ADXRibbonXControlSize.Large;
                                ribbonMenuSSCSens.ImageTransparentColor = Color.Transparent;
                                ribbonMenuSSCSens.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonMenuSSCSens.Glyph = AddinImages.sensitivity_all_16_64;
                                ribbonMenuSSCSens.ScreenTip = ui.ribbonButtonFindSSCSensScreenTip;

                                //-------------
                                ribbonMenuSymb1 = new ADXRibbonCheckBox(module.GetContainer());
                                // The four check boxes share onRibbonMenuSymb_OnClick, and their
                                // Ids carry the level number.
                                ribbonMenuSymb1.Caption = ui.ribbonMenuSymbol1Caption;
                                ribbonMenuSymb1.Id = "ribbonMenuSymb_1";
                                ribbonMenuSymb1.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonMenuSymb1.ScreenTip = ui.ribbonMenuSymbol1Caption;
                                ribbonMenuSymb1.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonMenuSymb_OnClick);
                                ribbonMenuSymb2 = new ADXRibbonCheckBox(module.GetContainer());
                                ribbonMenuSymb2.Caption = ui.ribbonMenuSymbol2Caption;
                                ribbonMenuSymb2.Id = "ribbonMenuSymb_2";
                                ribbonMenuSymb2.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonMenuSymb2.ScreenTip = ui.ribbonMenuSymbol2Caption;
                                ribbonMenuSymb2.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonMenuSymb_OnClick);
                                ribbonMenuSymb3 = new ADXRibbonCheckBox(module.GetContainer());
                                ribbonMenuSymb3.Caption = ui.ribbonMenuSymbol3Caption;
                                ribbonMenuSymb3.Id = "ribbonMenuSymb_3";
                                ribbonMenuSymb3.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonMenuSymb3.ScreenTip = ui.ribbonMenuSymbol3Caption;
                                ribbonMenuSymb3.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonMenuSymb_OnClick);
                                ribbonMenuSymb4 = new ADXRibbonCheckBox(module.GetContainer());
                                ribbonMenuSymb4.Caption = ui.ribbonMenuSymbol4Caption;
                                ribbonMenuSymb4.Id = "ribbonMenuSymb_4";
                                ribbonMenuSymb4.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonMenuSymb4.ScreenTip = ui.ribbonMenuSymbol4Caption;
                                ribbonMenuSymb4.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonMenuSymb_OnClick);

                                // The check boxes are added once all four exist, in level order,
                                // so the menu lists levels 1 to 4 from top to bottom.
                                ribbonMenuSSCSens.Controls.Add(ribbonMenuSymb1);
                                ribbonMenuSSCSens.Controls.Add(ribbonMenuSymb2);
                                ribbonMenuSSCSens.Controls.Add(ribbonMenuSymb3);
                                ribbonMenuSSCSens.Controls.Add(ribbonMenuSymb4);

                                // The flag is set only when the find menu was found; otherwise the
                                // next call searches the box again.
                                ribbonCreated2 = true;
                            }
                        }
                    }
                }
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        private void onRibbonMenuSymb_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Makes the four check boxes behave as radio buttons: unticking the pressed one
            // presses it again and stops, while ticking another clears the other three and saves
            // the new level.
            ADXRibbonCheckBox checkBox = sender as ADXRibbonCheckBox;
            if (pressed == false)
            {
                checkBox.Pressed = true;
                return;
            }
            // lvl stays 0 if the sender is none of the four, which SetSenseCaption turns into an
            // empty caption text and a stored level of 0.
            int lvl = 0;
            if (checkBox == ribbonMenuSymb1)
            {
                ribbonMenuSymb2.Pressed = false;
                ribbonMenuSymb3.Pressed = false;
                ribbonMenuSymb4.Pressed = false;

                lvl = 1;
            }
            if (checkBox == ribbonMenuSymb2)
            {
                ribbonMenuSymb1.Pressed = false;
                ribbonMenuSymb3.Pressed = false;
                ribbonMenuSymb4.Pressed = false;

                lvl = 2;
            }
            if (checkBox == ribbonMenuSymb3)
            {
                ribbonMenuSymb1.Pressed = false;
                ribbonMenuSymb2.Pressed = false;
                ribbonMenuSymb4.Pressed = false;

                lvl = 3;
            }
            if (checkBox == ribbonMenuSymb4)
            {
                ribbonMenuSymb1.Pressed = false;
                ribbonMenuSymb2.Pressed = false;
                ribbonMenuSymb3.Pressed = false;

                lvl = 4;
            }
            // Caption, registry and SensLvl are updated in one step, so the next search uses the
            // new level.
            SetSenseCaption(lvl);
        }

        #endregion

        public void Undo(string operationId)
        {
            return;
        }
    }
}
