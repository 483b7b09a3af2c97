/*
 * Connects one Excel ribbon command to a modal dialog inside a larger add-in module. The
 * constructor publishes the instance in a static field, registers it with EnableButtonsManager and
 * hooks the module's initialize, finalize and error events. The ribbon button is built once. It
 * goes either into a new group from GetRibbonTab and GetRibbonGroup, or into the merge-tables menu
 * from GetRibbonBox, and the shared ribbonCreated flag lets the first matching call win. A click
 * runs startForm, which passes a series of launch and selection checks and collects the local
 * addresses of up to two selected areas. It then releases the COM objects, shows SubstituteForm
 * and records a usage statistic, restoring the start range when the dialog is not confirmed.
 */
namespace ObroVik.AddIns.xlAutoReplace {
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Excel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Reflection;
    using Microsoft.Win32;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.XL;
    using AdxHelper;

    [ComVisible(false)]
    class AddinManager : IModule {
        /// <summary>
        /// Created lazily by the Logger property on first access and then shared by every caller.
        /// </summary>
        private static ObroVik.AddIns.Common.Logger logger;
        private ObroVik.MSO.ADXAddinModule module;
        private ObroVik.MSO.ADXExcelAppEvents events;

        /// <summary>
        /// Set by the constructor; Getinstance and FirstRun return or read it, so they depend on an
        /// AddinManager having been constructed first, and a later construction replaces it.
        /// </summary>
        private static AddinManager instance;

        /// <summary>
        /// Kept as a field so the finally block in startForm can reach the form after the dialog
        /// closes; it holds the form from the most recent opening.
        /// </summary>
        private SubstituteForm frm;

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Constant true, so module_AddinInitialize, module_AddinFinalize and module_OnError skip
        /// their per-add-in branches; the flag is also passed to the Logger and to
        /// AdxThreadInfoCheck.
        /// </summary>
        internal static bool IsCollection
        {
            get { return true; }
        }
        internal static bool IsBusinessVersion {
            get { return false; }
        }

        internal static bool IsAutoBackupEnabled {
            get { return false; }
        }
        public static ObroVik.AddIns.Common.Logger Logger {
            get {
                if (AddinManager.logger == null) {
                    AddinManager.logger =
                        new ObroVik.AddIns.Common.Logger(
                            Localization.strings.ProductName, 
                            System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                            AddinManager.IsCollection,
                            true,
                            false);
                }
                return AddinManager.logger;
            }
        }
        public static System.Drawing.Icon AddinIcon {
            get { return AddinImages.vlookup_wizard_all_16_64; }
        }


        /// <summary>
        /// Must run before any ribbon callback or Getinstance use: it publishes the instance
        /// statically, takes the events and module from mainModule, and subscribes the three
        /// module-level handlers.
        /// </summary>
        internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule) {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Ixnenex: AddinManager", null);

            // register implicit buttons
            EnableButtonsManager.Add(this);
            AddinManager.instance = this;

            events = mainModule.GetEvents();
            module = mainModule.Instance;

            // add addin module level events handlers
            module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(module_AddinInitialize);
            module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(module_AddinFinalize);
            module.OnError += new ObroVik.MSO.ADXError_EventHandler(module_OnError);
        }

        /// <summary>
        /// Recomputed on every read from the product name and the user-settings registry name;
        /// adxRegistry passes it as the key for every option it reads or writes.
        /// </summary>
        public static string OptionsKey {
            get { return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        internal ObroVik.MSO.ADXAddinModule Module {
            get { return module; }
        }

        /// <summary>
        /// Runs its gates in order and stops silently at the first that fails: the generic start
        /// check, the thread-info check, protected view, cell union, then a selection that must be
        /// a non-null, valid, unprotected, non-final Range; only after all of them is the dialog
        /// shown.
        /// </summary>
        private void startForm() {
            ObroVik.XL.Log.AddMessage("CheckBeforeStartAnyAddin start");
            // When this check fails the method returns before the try block, so the finally
            // cleanup (start range restore and ReleaseMemory) does not run.
            if (!ObroVik.AddIns.XL.LaunchConditions.CheckBeforeStartAnyAddin(AddinIcon, Localization.strings.ProductNameShort))
                return;
            ObroVik.XL.Log.AddMessage("CheckBeforeStartAnyAddin end");
            // Starts as Cancel so that any early return inside the try leaves a non-OK result,
            // which the finally block treats like a cancelled dialog.
            DialogResult result = DialogResult.Cancel;

            try {
                // Captured before the checks and the selection read, then used as the owner window
                // for the dialog.
                IntPtr parent = ObroVik.NativeMethods.WinAPI.GetActiveWindow();
                // If the thread-info check returns false the whole body is skipped: no dialog
                // opens and no statistic is recorded.
                if (new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance())) {
                    if (ObroVik.AddIns.XL.LaunchConditions.Check(
                        AddinIcon,
                        Localization.strings.ProductNameShort,
                        ObroVik.AddIns.XL.LaunchConditions.lcKind.NO_PROTECTED_VIEW
                        ) == ObroVik.AddIns.XL.LaunchConditions.CheckResult.FAILED)
                    {
                        return;
                    }
                    if (ObroVik.AddIns.XL.LaunchConditions.Check(
                        AddinIcon,
                        Localization.strings.ProductNameShort,
                        ObroVik.AddIns.XL.LaunchConditions.lcKind.CELL_UNION_ALLOWED) == ObroVik.AddIns.XL.LaunchConditions.CheckResult.FAILED) {
                        return;
                    }

                    // Selection may be something other than a cell range, such as a shape; the
                    // following checks return in that case.
                    object selected = ((Microsoft.Office.Interop.Excel._Application)(module.HostApplication as Microsoft.Office.Interop.Excel.Application)).Selection;
                    if (selected == null)
                        return;
                    if (!(selected is Microsoft.Office.Interop.Excel.Range))
                        return;
                    if (Tools.RangeIsNotValid(selected as Microsoft.Office.Interop.Excel.Range))
                        return;
                    if (ObroVik.AddIns.XL.adxRangeUtils.IsProtected(selected as Microsoft.Office.Interop.Excel.Range, true, Localization.strings.ProductNameShort, AddinIcon))
                        return;
                    if (ObroVik.AddIns.XL.adxRangeUtils.IsFinal(selected as Microsoft.Office.Interop.Excel.Range, true, Localization.strings.ProductNameShort, AddinIcon))
                        return;

                    // Holds local addresses of at most the first two areas. For a selection
                    // A1:B5,D1:D5,F1 the count is 3: slots 0 and 1 get the first two addresses and
                    // the loop breaks at i = 3. A single-area selection leaves slot 1 null.
                    string[] Rng_First = new string[2];
                    Microsoft.Office.Interop.Excel.Areas area = null;
                    try {
                        area = (selected as Microsoft.Office.Interop.Excel.Range).Areas;
                        if (area == null)
                            return;
                        int count = area.Count;
                        // Areas is 1-based, hence i starts at 1 and writes slot i-1.
                        for (int i = 1; i <= count; i++) {
                            if (i > 2)
                                break;
                            Microsoft.Office.Interop.Excel.Range area1 = null;

                            Microsoft.Office.Interop.Excel.Range Rng_First1 = null;
                            // An exception for one area leaves its slot null and the loop moves
                            // on.
                            try {
                                area1 = area[i];
                                Rng_First[i-1] = ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(area1, true);
                                
                            }
                            catch (Exception) {
                            }
                            finally {
                                // Each area is released in its own finally, so a failed address
                                // read still frees it.
                                if (area1 != null) Marshal.ReleaseComObject(area1);
                                area1 = null;
                                if (Rng_First1 != null) Marshal.ReleaseComObject(Rng_First1);
                                Rng_First1 = null;
                            }
                        }
                    }
                    finally {
                        // The selection and Areas are released before the form is built;
                        // SubstituteForm receives only address strings.
                        if (selected != null && selected.GetType().IsCOMObject)
                            Marshal.ReleaseComObject(selected);
                        selected = null;
                        if (area != null) Marshal.ReleaseComObject(area);
                        area = null;
                    }

                    frm = new SubstituteForm(Rng_First);
                    ObroVik.XL.Log.AddMessage("frm.ShowDialogEx");
                    // frm is assigned before the dialog shows, so the finally block can reach its
                    // SelectRangeController even if ShowDialogEx throws.
                    result = frm.ShowDialogEx(parent, true);

                    // Counts the run under the VLOOKUP add-in: SUCCESS for OK,
                    // VALUES_IMPORT_CANCELLED for any other dialog result.
                    global::AddIns.Templates.Statistic.Statistic.Increase(
                        global::AddIns.Templates.Statistic.Addin.VLOOKUP,
                        result != DialogResult.OK
                            ? global::AddIns.Templates.Statistic.IncreaseType.VALUES_IMPORT_CANCELLED
                            : global::AddIns.Templates.Statistic.IncreaseType.SUCCESS);
                }
            }
            catch (Exception ex) {
                // Exceptions raised inside the try are logged by message only and not rethrown, so
                // they do not reach the ribbon click handler.
                ObroVik.XL.Log.AddMessage("error: " + ex.Message);
            }
            finally {
                // Any non-OK outcome with a form present, including early returns and exceptions,
                // puts the start selection back through the form's SelectRangeController.
                if (result != DialogResult.OK && frm != null) {
                    frm.SelectRangeController.RestoreStartRange();
                }

                // Runs on every exit from the try block, successful or not.
                ObroVik.AddIns.XL.adxExcelUtils.ReleaseMemory();
            }
        }

        /// <summary>
        /// Set by whichever of GetRibbonGroup or GetRibbonBox creates the button first; null until
        /// then.
        /// </summary>
        private ObroVik.MSO.ADXRibbonButton ribbonButton;

        /// <summary>
        /// Called through EnableButtonsManager; until a ribbon button has been created it has no
        /// effect.
        /// </summary>
        public void EnableButtons(bool enabled) {
            if (ribbonButton != null)
                ribbonButton.Enabled = enabled;
        }

        internal static bool FirstRun {
            // Reads the module through the static instance, so it throws if no AddinManager has
            // been constructed.
            get { return Getinstance().Module.StartMode == ObroVik.MSO.ADXStartMode.FirstRun ? true : false; }
        }

        private void module_AddinInitialize(object sender, EventArgs e) {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@module_AddinInitialize", null);

            // A false result from GetUserControl ends initialization before the utility and
            // culture setup.
            if (!((module as ObroVik.AddIns.Common.IMainModule).GetUserControl())) return;
            if (!IsCollection) {
                adxExcelUtils.Initialize(module.HostApplication as Microsoft.Office.Interop.Excel._Application, module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        private void module_AddinFinalize(object sender, EventArgs e) {
            // Returns early when adxExcelUtils has no application set.
            if (adxExcelUtils.Application == null) return;
            if (!IsCollection) {
                FormsManager.DisposeStatic();
            }
        }


        /// <summary>
        /// With IsCollection true the error is left unhandled and not logged here; otherwise it is
        /// marked handled and logged as an exception.
        /// </summary>
        private void module_OnError(ObroVik.MSO.ADXErrorEventArgs e) {
            if (IsCollection)
                return;
            e.Handled = true;
            ObroVik.XL.Log.AddException(" #### OnAddinModuleOnError", e.ADXError.Message);
        }

        private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Ixnenex: onRibbonButton_Click", null);
            ObroVik.XL.Log.AddMessage("onRibbonButton_Click");
            startForm();
        }

        internal ObroVik.MSO.ADXRibbonMenu RibbonMenu {
            // Requires Module to be a _TalraRen.AddinModule; with any other type the as-cast
            // yields null and reading MergeTablesRibbonMenu throws.
            get { return (this.Module as global::_TalraRen.AddinModule).MergeTablesRibbonMenu; }
        }

        ObroVik.MSO.ADXRibbonGroup ribbonGroup;
        bool ribbonCreated;

        /// <summary>
        /// Builds a fresh group in the tab with the Id that GetRibbonGroup matches, so the closing
        /// call passes the Id check and adds the button unless one already exists.
        /// </summary>
        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@GetRibbonTab", null);
            this.ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);

            tab.Controls.Add(this.ribbonGroup);
            this.ribbonGroup.Visible = true;
            this.ribbonGroup.Shared = false;
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = (ObroVik.MSO.ADXRibbons.msrExcelWorkbook);
            this.ribbonGroup.Caption = Localization.ui.adxRibbonGroupDataText;
            this.ribbonGroup.ScreenTip = Localization.ui.adxRibbonGroupDataText;
            this.ribbonGroup.Id = "TabIxnenex_GroupMerge";
            // On displays where DPIUtils reports short tab names, the tab caption is replaced with
            // the short form.
            if (ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(this.Module.NativeWindowHandle))
                tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
            this.ribbonGroup.Glyph = AddinIcon;
            GetRibbonGroup(this.ribbonGroup);

        }
        /// <summary>
        /// Only the group with Id "TabIxnenex_GroupMerge" receives the button. The ribbonCreated
        /// flag, shared with GetRibbonBox, makes sure at most one button is ever created.
        /// </summary>
        public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
        {
            if (!ribbonCreated)
            {
                if (group != null && group.Id == "TabIxnenex_GroupMerge")
                {
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@GetRibbonGroup", null);

                    this.ribbonButton = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                    group.Controls.Add(this.ribbonButton);
                    this.ribbonButton.Caption = Localization.ui.adxRibbonButtonCaption;
                    this.ribbonButton.Visible = true;
                    this.ribbonButton.Id = "TabIxnenex_GroupMerge_VLookup";
                    this.ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
                    this.ribbonButton.ScreenTip = Localization.ui.adxRibbonButtonAutoReplaceScreenTip;
                    this.ribbonButton.SuperTip = Localization.ui.adxRibbonButtonAutoReplaceSuperTip;
                    this.ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                    this.ribbonButton.Ribbons = (ObroVik.MSO.ADXRibbons.msrExcelWorkbook);
                    this.ribbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                    this.ribbonButton.Glyph = AddinIcon;
                    this.ribbonButton.KeyTip = "VLW";

                    this.ribbonCreated = true;
                }
            }
        }


        ObroVik.MSO.ADXRibbonMenuSeparator menuSeparator;

        /// <summary>
        /// Matches on the box Id but adds nothing to the box: the separator and the button go into
        /// RibbonMenu, the separator first so it precedes the button, and the button is added only
        /// after all its properties are set.
        /// </summary>
        public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box)
        {
            if (!ribbonCreated)
            {
                if (box != null && box.Id == "TabIxnenexData_GroupMerge_Box1")
                {
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@GetRibbonBox", null);

                    this.menuSeparator = new ObroVik.MSO.ADXRibbonMenuSeparator(module.GetContainer());
                    this.menuSeparator.Id = "TabIxnenexData_GroupMerge_VLookupSeparator";
                    this.menuSeparator.Ribbons = (ObroVik.MSO.ADXRibbons.msrExcelWorkbook);
                    this.RibbonMenu.Controls.Add(this.menuSeparator);

                    this.ribbonButton = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                    this.ribbonButton.Caption = Localization.ui.adxRibbonButtonCaption;
                    this.ribbonButton.Id = "TabIxnenexData_GroupMerge_VLookup";
                    this.ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
                    this.ribbonButton.ScreenTip = Localization.ui.adxRibbonButtonAutoReplaceScreenTip;
                    this.ribbonButton.SuperTip = Localization.ui.adxRibbonButtonAutoReplaceSuperTip;

                    this.ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                    this.ribbonButton.Glyph = AddinIcon;
                    this.ribbonButton.Ribbons = (ObroVik.MSO.ADXRibbons.msrExcelWorkbook);
                    this.ribbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                    // Both creation paths give the button the same KeyTip but different Ids, so
                    // the Id that exists depends on whether the group or the box callback came
                    // first.
                    this.ribbonButton.KeyTip = "VLW";
                    this.ribbonCreated = true;

                    this.RibbonMenu.Controls.Add(this.ribbonButton);
                }
            }
        }

        public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule)
        {
        }

        public void Undo(string operationId)
        {
        }
    }
}
