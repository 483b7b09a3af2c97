/*
 * Connects the Fill Blank Cells feature to the host add-in module. The constructor registers the
 * instance and subscribes to the module's lifecycle and error events. Ribbon setup goes through
 * GetRibbonTab, which passes its new group to GetRibbonGroup, or through GetRibbonBox; whichever
 * matching container arrives first gets the single button, and ribbonCreated blocks a second one.
 * A button click leads to doClick. startForm runs the thread-info check, shows the dialog, applies
 * it on OK, records a statistic and releases its COM objects. Because IsCollection is fixed at
 * true, the edition-specific branches are skipped.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.xlFillBlankCells.Localization;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlFillBlankCells {
    /// <summary>
    /// Implements <see cref="IModule"/> for the Fill Blank Cells add-in
    /// </summary>
    internal partial class AddinManager : IModule {
        /// <summary>
        /// Stores the ADXAddinModule component reference
        /// </summary>
        private ADXAddinModule module;
        /// <summary>
        /// Stores Excel Events component reference
        /// </summary>
        private ADXExcelAppEvents events;
        /// <summary>
        /// Stores adxRegistry component reference
        /// </summary>
        internal adxRegistry Reg;
        /// <summary>
        /// This addin's instance.
        /// </summary>
        public static AddinManager instance;

#region _Ribbon_
        /// <summary>
        /// The ribbon button component
        /// </summary>
        private ADXRibbonButton ribbonButton1;
        /// <summary>
        /// The ribbon group component
        /// </summary>
        private ADXRibbonGroup ribbonGroup;
        /// <summary>
        /// Stores value indicating, whether ribbon was created
        /// </summary>
        private bool ribbonCreated;
#endregion

        /// <summary>
        /// Replicate Blank Cells form instance
        /// </summary>
        private FillBlankCellsForm cFillBlankCellsForm;
        /// <summary>
        /// AddinManager constructor
        /// </summary>
        internal AddinManager(IMainModule mainModule) {
            // Registration and the static instance assignment come before any event subscription,
            // so Getinstance already returns this object when module events fire; constructing
            // another AddinManager replaces the static reference.
            EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
            module.AddinFinalize += new ADXEvents_EventHandler(onModule_AddinFinalize);
            module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
            module.OnError += new ADXError_EventHandler(onModule_Error);

        }

        /// <summary>
        /// Returns the object the constructor stored most recently, or null if no AddinManager has
        /// been constructed.
        /// </summary>
        internal static AddinManager Getinstance() {
            return instance;
        }

        /// <summary>
        /// The key path is rebuilt on every read from the localized product name and the shared
        /// user-settings registry name.
        /// </summary>
        public static String OptionsKey {
            get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        /// <summary>
        /// Gets ADXAddinModule component reference
        /// </summary>
        internal ADXAddinModule Module {
            get { return module; }
        }
        /// <summary>
        /// Indicates whether the add-in is the Collection edition
        /// </summary>
        internal static bool IsCollection {
            // Constant true, so each check of !IsCollection in this class is false and each check
            // of IsCollection takes the collection path.
            get { return true; }
        }
        /// <summary>
        /// Indicates whether the add-in is the Business edition
        /// </summary>
        internal static bool IsBusinessVersion {
            get { return false; }
        }
        internal static bool IsAutoBackupEnabled {
            get { return false; }
        }
        /// <summary>
        /// Logger instance.
        /// </summary>
        static ObroVik.AddIns.Common.Logger logger;
        /// <summary>
        /// Gets logger instance
        /// </summary>
        public static ObroVik.AddIns.Common.Logger Logger {
            get {
                // Created on first access with the product name, the executing assembly's version,
                // IsCollection and two fixed flags, then reused.
                if (logger == null)
                    logger = new ObroVik.AddIns.Common.Logger(Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                return logger;
            }
        }

        /// <summary>
        /// Holds the local address of the selection read by ShowInputBox; it stays empty until that
        /// method sees a non-null Range selection.
        /// </summary>
        private string xlStartAddress = String.Empty;

        /// <summary>
        /// Handles AddinInitialize event of the Module control
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e) {
            // When the main module's GetUserControl returns false, the handler does nothing.
            if (!(module as ObroVik.AddIns.Common.IMainModule).GetUserControl())
                return;

            // Runs only outside the collection edition: it binds adxExcelUtils to the host
            // application and then switches the current culture to Excel's.
            if (!IsCollection) {
                // Initialize Excel Extensions
                adxExcelUtils.Initialize(module.HostApplication as Excel._Application, module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        /// <summary>
        /// Handles AddinFinalize event of the Module control
        /// </summary>
        private void onModule_AddinFinalize(object sender, EventArgs e) {
            // Returns early when adxExcelUtils has no Application; static FormsManager disposal
            // happens only outside the collection edition.
            if (adxExcelUtils.Application == null)
                return;
            if (!IsCollection)
                AdxHelper.FormsManager.DisposeStatic();
        }

        /// <summary>
        /// Handles AddinStartupComplete event of the Module control
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, EventArgs e) {
            if (!(module as ObroVik.AddIns.Common.IMainModule).GetUserControl())
                return;

            // The host is cast with as, so a non-Excel host yields null and the warning block is
            // skipped. Reg is created before that test, so it exists whenever startup passes the
            // user-control check.
            Excel._Application xlApp = module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            Reg = new adxRegistry();
            // All conditions must hold for the warning: an Excel host under user control, a
            // non-collection edition and Excel 2003. The message puts the product name and
            // assembly version into NotSupportVersionFormat.
            if (xlApp != null && xlApp.UserControl && !IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.Excel2003) {
                String version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.fill_blank_cells_all_16_64, String.Format(messages.NotSupportVersionFormat, Localization.strings.ProductName, version), Localization.strings.ProductNameShort);
                return;


            }
        }


        /// <summary>
        /// Handles OnError event of the Module control
        /// </summary>
        private void onModule_Error(ADXErrorEventArgs e) {
            // In the collection edition the error is not marked handled here; otherwise it is
            // marked handled and logged.
            if (IsCollection) return;
            e.Handled = true;
            Logger.AddException(" #### OnAddinModuleOnError", e.ADXError);
        }

        #region _Ribbon_
        /// <summary>
        /// Handles OnClick event of the ribbonButton control
        /// </summary>
        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed) {
            // The control and pressed arguments are ignored, and every click goes to doClick.
            doClick();
        }
        #endregion
        /// <summary>
        /// Enables or disables all controls.
        /// </summary>
        void IModule.EnableButtons(bool enable) {
            enableButtons(enable);
        }
        /// <summary>
        /// Enables or disables all controls.
        /// </summary>
        /// <param name="enabled">value indicating whether controls should be disabled or enabled</param>
        private void enableButtons(bool enabled) {
            // Only ribbonButton1 is toggled, so before the ribbon is built the call has no effect.
            if (ribbonButton1 != null) ribbonButton1.Enabled = enabled;
            
        }

        /// <summary>
        /// Shows the Fill Blank Cells dialog and applies the fill
        /// </summary>
        private void startForm() {
            // The active window is captured before the check and the dialog, and its handle is
            // later passed to ShowDialogEx.
            IntPtr pWindow = WinAPI.GetActiveWindow();

            AdxThreadInfoCheck check = new AdxThreadInfoCheck(IsCollection);
            // If the thread-info check fails against the current Statistic instance, the method
            // returns before it reads the selection or creates the form.
            if (!check.Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                return;


            Excel.Range currRange = null, xlColumnRange = null;
            try {
                // The selection reference is kept in currRange so the finally block can release it
                // after the dialog closes.
                currRange = adxExcelUtils.Application.Selection as Excel.Range;
                adxRangeUtils.GetLocalAddress(currRange);

                cFillBlankCellsForm = new FillBlankCellsForm();
                // DoReplicate runs only on OK. The statistic is based on the same result, so any
                // result other than OK is recorded as Cancel.
                System.Windows.Forms.DialogResult result = cFillBlankCellsForm.ShowDialogEx(pWindow, true);
                if (result == DialogResult.OK)
                    cFillBlankCellsForm.DoReplicate();

                global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.FillBlankCells, result == DialogResult.OK ? global::AddIns.Templates.Statistic.IncreaseType.OK : global::AddIns.Templates.Statistic.IncreaseType.Cancel);

            } catch (Exception exc) {
                // Exceptions from the selection, the dialog or the fill are logged and not
                // rethrown. A failure before the statistic call means nothing is recorded.
                Logger.AddException(" #### AddinModule.ShowMainDialog", exc);
            } finally {
                // Each held COM reference is released once, and the form is disposed and cleared,
                // so the next startForm call creates a fresh form.
                if (xlColumnRange != null) {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlColumnRange);
                    xlColumnRange = null;
                }
                if (currRange != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currRange);
                currRange = null;

                if (cFillBlankCellsForm != null) {
                    cFillBlankCellsForm.Dispose();
                    cFillBlankCellsForm = null;
                }
            }
        }

        internal void ShowInputBox() {
            
            // The selection is cast with as, so a non-Range selection gives null and
            // xlStartAddress is left unchanged.
            Range curRange = adxExcelUtils.Application.excelApp.Selection as Range;
            try {
                if (curRange != null) {
                    xlStartAddress = adxRangeUtils.GetLocalAddress(curRange);
                }
            } catch (Exception e) {
                Logger.AddException(" #### AddinModule.ShowInputBox", e);
            } finally {
                if (curRange != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(curRange);
            }

            try {
                // InputBox gets a prompt with every other argument passed as Missing; a COM object
                // returned by it is released at once.
                Object  userRange = adxExcelUtils.Application.excelApp.InputBox("Select range",Type.Missing,
                    Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing);

                if (userRange != null && userRange.GetType().IsCOMObject) {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(userRange);
                }

            } catch (Exception e) {
                Logger.AddException(" #### AddinModule.ShowInputBox", e);
            }


           
        }

        #region _Ribbon_ Members
        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab) {
            // The group is created in the tab's container and added before it is configured. Its
            // Id must equal the string GetRibbonGroup checks, or no button is added.
            ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            ribbonGroup.Shared = true;
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
            ribbonGroup.Caption = Localization.ui.RibbonGroupReplicate;
            ribbonGroup.ScreenTip = Localization.ui.RibbonGroupReplicate;
            ribbonGroup.Id = "TabIxnenexToolbox_GroupProcess";

            // When DPIUtils reports short tab names for the module's window, the tab caption is
            // replaced with the short single name.
            if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;

            ribbonGroup.Glyph = AddinImages.process_group;
            GetRibbonGroup(ribbonGroup);
        }

        public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group) {
            // Returns when a button was already built here or by GetRibbonBox, when group is null,
            // or when the group Id is not the process group.
            if (ribbonCreated || group == null || group.Id != "TabIxnenexToolbox_GroupProcess")
                return;

            // The button is created in the module's container and added to the group before it is
            // configured; its click handler is attached once for each button created.
            ribbonButton1 = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
            group.Controls.Add(ribbonButton1);
            ribbonButton1.Caption = Localization.ui.RibbonButtonReplicate;
            ribbonButton1.Id = "TabIxnenexToolbox_GroupProcess_ButtonFillBlankCells";
            ribbonButton1.Size = ADXRibbonXControlSize.Large;
            ribbonButton1.ScreenTip = Localization.ui.RibbonButtonReplicateScreenTip;
            ribbonButton1.SuperTip = Localization.ui.RibbonButtonReplicateSuperTip;
            ribbonButton1.ImageTransparentColor = Color.Transparent;
            ribbonButton1.Ribbons = ADXRibbons.msrExcelWorkbook;
            ribbonButton1.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
            ribbonButton1.Glyph = AddinImages.fill_blank_cells_all_16_64;
            ribbonButton1.KeyTip = "FBC";
            
            ribbonCreated = true;
        }
     
        public void GetRibbonBox(ADXRibbonBox box) {
            // Same guard as GetRibbonGroup but matched to the transform box Id. This variant sets
            // no Size, so the button keeps its default size.
            if (ribbonCreated || box == null || box.Id != "TabIxnenexTools_GroupTransform_Box3")
                return;

            ribbonButton1 = new ADXRibbonButton(module.GetContainer());
            box.Controls.Add(ribbonButton1);
            ribbonButton1.Caption = Localization.ui.RibbonButtonReplicate;
            ribbonButton1.Id = "TabIxnenexTools_GroupTransform_ButtonFillBlankCells";
            ribbonButton1.ScreenTip = Localization.ui.RibbonButtonReplicateScreenTip;
            ribbonButton1.SuperTip = Localization.ui.RibbonButtonReplicateSuperTip;
            ribbonButton1.ImageTransparentColor = Color.Transparent;
            ribbonButton1.Ribbons = ADXRibbons.msrExcelWorkbook;
            ribbonButton1.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
            ribbonButton1.Glyph = AddinImages.fill_blank_cells_all_16_64;
            ribbonButton1.KeyTip = "FBC";

            ribbonCreated = true;
        }
        #endregion

        #region _Ribbon_ ContextMenu unused members
        /// <summary>
        /// Empty body: no context menus are added.
        /// </summary>
        public void PopulateRibbonContextMenus(ADXAddinModule addinModule) {

        }
        #endregion

        /// <summary>
        /// Empty body: an undo request with any operationId does nothing.
        /// </summary>
        public void Undo(string operationId) {
        }
    }
}
