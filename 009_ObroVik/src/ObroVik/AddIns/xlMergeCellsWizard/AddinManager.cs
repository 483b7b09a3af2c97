/*
 * Adds a cell-merging wizard to the Excel ribbon and runs it when the user clicks one of its
 * buttons. The constructor hooks the host module's lifecycle events and registers with
 * EnableButtonsManager, which later switches the buttons on or off through IModule.EnableButtons.
 * Ribbon controls are built by either GetRibbonGroup (a single large button) or GetRibbonBox (a
 * split button whose menu has three merge variants); a shared flag lets only one of these layouts
 * be created. Every click goes through doClick, which runs a chain of launch checks and stops at
 * the first one that fails. startForm then checks the selection, shows the modal mainForm for the
 * chosen mcwFormType and releases the COM selection and the form afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using System.Threading;
using AddIns.Templates.Statistic;
using ObroVik.NativeMethods;
using ObroVik.AddIns.xlMergeCellsWizard.Classes;
using ObroVik.AddIns.xlMergeCellsWizard.Managers;
using ObroVik.AddIns.xlMergeCellsWizard.Utils;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;


namespace ObroVik.AddIns.xlMergeCellsWizard
{
    internal class AddinManager : IModule
    {
        private ADXAddinModule module;
        private ADXExcelAppEvents events;
        /// <summary>
        /// Set by the constructor to the most recently created manager, so Getinstance returns null
        /// until a manager has been constructed.
        /// </summary>
        private static AddinManager instance = null;
        private ADXRibbonButton ribbonButton1;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonButton merge1RibbonButton;
        private ADXRibbonButton merge2RibbonButton;
        private ADXRibbonButton merge3RibbonButton;
        private ObroVik.MSO.ADXRibbonMenu ribbonMenu;
        private ADXRibbonSplitButton ribbonButtonR2017;
        /// <summary>
        /// Set by whichever of GetRibbonGroup or GetRibbonBox builds its controls first; both test
        /// it, so after one layout exists the other is never built.
        /// </summary>
        private bool ribbonCreated = false;
        /// <summary>
        /// Holds the dialog only while startForm runs; the finally block there disposes it and
        /// resets it to null.
        /// </summary>
        private mainForm frm;

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Computed on each read from the product name and the user-settings registry name, so it
        /// follows the current localization resources.
        /// </summary>
        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        internal ADXAddinModule Module
        {
            get { return module; }
        }

        /// <summary>
        /// Fixed at true; the value is passed on to the Logger constructor and to
        /// AdxThreadInfoCheck.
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

        private static Logger logger;
        /// <summary>
        /// Created on first access with the executing assembly's version and then reused for later
        /// calls.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = new Logger(Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                }
                return logger;
            }
        }

        string xlStartAddress = string.Empty;

        /// <summary>
        /// The three resource cultures are set first, so every localized string read after this
        /// point uses the add-in's culture.
        /// </summary>
        internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule)
        {
            Localization.strings.Culture = Common.adxAddinUtils.AddinCulture;
            Localization.messages.Culture = Common.adxAddinUtils.AddinCulture;
            Localization.ui.Culture = Common.adxAddinUtils.AddinCulture;

            // Registering here lets EnableButtonsManager enable or disable this module's ribbon
            // controls through IModule.EnableButtons.
            EnableButtonsManager.Add(this as IModule);

            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;

            // The handlers are attached last, after module and events are assigned, because they
            // read module when they fire.
            module.AddinInitialize += onModule_AddinInitialize;
            module.AddinFinalize += onModule_AddinFinilize;
            module.AddinStartupComplete += onModule_AddinStartupComplete;
        }

        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            // Nothing is set up unless the main module reports that the user is in control of the
            // host.
            if (!(module as IMainModule).GetUserControl())
                return;

            if (!IsCollection)
            {
                adxExcelUtils.Initialize(module.HostApplication as Microsoft.Office.Interop.Excel._Application, module, null);
                Common.ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        private void onModule_AddinFinilize(object sender, EventArgs e)
        {
            // Returns early when the Excel helper was never initialized, so shutdown does not
            // touch an application object that is missing.
            if (adxExcelUtils.Application == null)
                return;

            if (!IsCollection)
            {
                AdxHelper.FormsManager.DisposeStatic();
            }
        }

        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // Both the main module and Excel's own UserControl flag must agree before any startup
            // check runs.
            if (!(module as IMainModule).GetUserControl())
                return;

            if (module.HostApplication is Microsoft.Office.Interop.Excel._Application && (module.HostApplication as Microsoft.Office.Interop.Excel._Application).UserControl)
            {
                if (!IsCollection)
                {
                    // resolving Excel version
                    if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
                    {
                        string currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        Common.Messages.ShowWarning(AddinImages.merge_cells_all_16_64, string.Format(Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductName, currentVersion),
                            Localization.strings.ProductNameShort);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The three menu buttons map to ColumnsIntoOne, RowsIntoOne and CellsIntoOne, while the
        /// single large button and the main part of the split button both run MergeCells.
        /// </summary>
        private void onRibbonButtonColumnsIntoOne_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            doClick(mcwFormType.ColumnsIntoOne);
        }

        private void onRibbonButtonRowsIntoOne_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            doClick(mcwFormType.RowsIntoOne);
        }

        private void onRibbonButtonCellsIntoOne_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            doClick(mcwFormType.CellsIntoOne);
        }

        private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            doClick(mcwFormType.MergeCells);
        }

        /// <summary>
        /// Explicit implementation called through EnableButtonsManager; it forwards to
        /// enableButtons.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }


        /// <summary>
        /// Each control is null-checked because only one ribbon layout gets built, so either
        /// ribbonButton1 or the split button with its menu and three items stays null.
        /// </summary>
        private void enableButtons(bool enabled)
        {
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = enabled;

            if (merge1RibbonButton != null)
                merge1RibbonButton.Enabled = enabled;

            if (merge2RibbonButton != null)
                merge2RibbonButton.Enabled = enabled;

            if (merge3RibbonButton != null)
                merge3RibbonButton.Enabled = enabled;

            if (ribbonButtonR2017 != null)
                ribbonButtonR2017.Enabled = enabled;

            if (ribbonMenu != null)
                ribbonMenu.Enabled = enabled;
        }

        /// <summary>
        /// Runs the launch checks in a fixed order and returns at the first failure: general add-in
        /// conditions, user control of Excel, a known Excel version, the volatile array sync
        /// option, and the UDF add-in; only when all pass does startForm run.
        /// </summary>
        private void doClick(mcwFormType formType)
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.merge_cells_all_16_64, Localization.strings.ProductNameShort))
                return;

            if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
                return;

            // resolving Excel version
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
            {
                String currentVersion = "2021.2.0";
                Common.Messages.ShowWarning(AddinImages.merge_cells_all_16_64, string.Format(Templates.Localization.messages.NotSupportVersionFormat,
                    _TalraRen.AddinModule.ProductNameShort, currentVersion), _TalraRen.AddinModule.ProductNameShort);
                return;
            }

            // Turn off the 'Enable Volatile Array Sync' option
            if (LaunchConditions.Check(AddinImages.merge_cells_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.enableVolatileArraySync, LaunchConditions.lcKind.reloadAfterTurningVolatileArraySyncOff) == LaunchConditions.CheckResult.launchForbidden)
                return;

            // Add-in checking
            if (!UDF_CPP_AddinUtils.AddinAvailable)
            {
                Common.Messages.ShowWarning(AddinImages.merge_cells_all_16_64, Templates.Localization.messages.WarningIxnenexUDFAddinIsInstalled, Localization.strings.ProductNameShort);
                return;
            }

            startForm(formType);
        }

        /// <summary>
        /// The active window handle is read before any check or message box runs, so the dialog
        /// gets as its owner the window that was active when the button was clicked.
        /// </summary>
        private void startForm(mcwFormType formType)
        {
            IntPtr hwndUserForm = WinAPI.GetActiveWindow();
            // Nothing happens, and no message is shown here, when checkActivate returns false.
            if (checkActivate())
            {
                String xlSelectedAddress = String.Empty;
                object objSelected = null;
                try
                {
                    // Turn off the 'Enable Volatile Array Sync' option
                    if (LaunchConditions.Check(AddinImages.merge_cells_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.offVolatileArraySync) == LaunchConditions.CheckResult.launchForbidden)
                        return;

                    // Only a Range selection opens the wizard; a selection such as a shape or
                    // chart goes to the warning in the else branch.
                    objSelected = adxExcelUtils.Application.Selection;
                    if (objSelected != null && objSelected is Range)
                    {
                        // IsFinal is given the product name and icon so it can show its own
                        // message; a true result ends the launch without opening the form.
                        if (adxRangeUtils.IsFinal(objSelected as Range, true, Localization.strings.ProductNameShort, AddinImages.merge_cells_all_16_64))
                            return;

                        if (CheckWorksheetIsProtected(objSelected as Range))
                            return;

                        xlSelectedAddress = adxRangeUtils.GetLocalAddress(objSelected as Range);

                        // The run is counted before the dialog is shown, and a success is counted
                        // only when the dialog closes with OK, so cancelled runs add to the first
                        // counter only.
                        frm = new mainForm(formType);
                        Statistic.Increase(Addin.mergeCellsWizard, IncreaseType.AddinRun);
                        if (frm.ShowDialogEx(hwndUserForm, true) == DialogResult.OK)
                        {
                            Statistic.Increase(Addin.mergeCellsWizard, IncreaseType.AddinSuccess);
                        }
                        // Reached only after the dialog closes without an exception; an exception
                        // skips this call, although the finally block still runs.
                        CrashControl.ClearAddinMarker(Addin.mergeCellsWizard);
                    }
                    else
                    {
                        Common.Messages.ShowWarning(AddinImages.merge_cells_all_16_64, Localization.messages.ErrorContainsData, Localization.strings.ProductNameShort);
                    }
                }
                finally
                {
                    adxUtils.ReleaseComObject(objSelected);
                    objSelected = null;

                    if (frm != null)
                    {
                        frm.Dispose();
                        frm = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when AdxThreadInfoCheck.Execute succeeds with the thread-info
        /// properties and the statistics instance; otherwise it returns false.
        /// </summary>
        private bool checkActivate()
        {
            bool result = false;
            var thCheck = new AdxThreadInfoCheck(IsCollection);
            if (thCheck.Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance()))
                return true;
            return result;
        }

        /// <summary>
        /// Takes the worksheet from the range, checks it with the overload below and releases that
        /// worksheet COM object in finally, even if the check throws. A range without a worksheet
        /// counts as not protected.
        /// </summary>
        internal bool CheckWorksheetIsProtected(Range range)
        {
            Worksheet ws = range.Worksheet;
            if (ws != null)
            {
                try
                {
                    return CheckWorksheetIsProtected(ws);
                }
                finally
                {
                    adxUtils.ReleaseComObject(ws);
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Only ProtectContents is tested, so a sheet whose contents are unlocked counts as
        /// unprotected even if other protection options are on.
        /// </summary>
        internal bool CheckWorksheetIsProtected(Worksheet ws)
        {
            bool result = ws.ProtectContents;
            if (result)
            {
                // The message depends on the Excel version enum cast to int: a value of 12 or more
                // selects ProtectedSheet, and any lower value selects ProtectedSheetExcel2000.
                Common.Messages.ShowWarning(
                    AddinImages.merge_cells_all_16_64,
                    (int)adxExcelUtils.Application.appVersion >= 12 ? Templates.Localization.messages.ProtectedSheet :
                    Templates.Localization.messages.ProtectedSheetExcel2000, Localization.strings.ProductNameShort);
            }

            return result;
        }

        #region IModule members

        /// <summary>
        /// Adds a shared group to the given tab, shortens the tab caption when DPIUtils reports
        /// short tab names for the module window, and then fills the group through GetRibbonGroup.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            ribbonGroup.Shared = true;
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
            ribbonGroup.Caption = Localization.ui.RibbonGroup;
            ribbonGroup.ScreenTip = Localization.ui.RibbonGroup;
            ribbonGroup.Id = "TabIxnenex_GroupMerge";
            if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
            {
                tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
            }
            ribbonGroup.Glyph = AddinImages.merge_group;
            GetRibbonGroup(ribbonGroup);
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            // Builds the single large button only for the group with this exact Id and only if no
            // layout has been created yet; calls with any other group do nothing.
            if (!ribbonCreated && group != null && group.Id == "TabIxnenex_GroupMerge")
            {
                ribbonButton1 = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButton1);
                ribbonButton1.Caption = Localization.ui.RibbonButton;
                ribbonButton1.Id = "TabIxnenex_GroupMerge_MergeCells";
                ribbonButton1.Size = ADXRibbonXControlSize.Large;
                ribbonButton1.ScreenTip = Localization.ui.RibbonButtonScreenTip;
                ribbonButton1.SuperTip = Localization.ui.RibbonButtonSuperTip;
                ribbonButton1.ImageTransparentColor = Color.Transparent;
                ribbonButton1.Ribbons = ADXRibbons.msrExcelWorkbook;
                // Click events go to onRibbonButton_Click, which opens the wizard in MergeCells
                // mode.
                ribbonButton1.OnClick += onRibbonButton_Click;
                ribbonButton1.Glyph = (AddinImages.merge_cells_all_16_64);
                ribbonButton1.KeyTip = "MGC";
                ribbonCreated = true;
            }
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Builds the split-button layout only for the box with this exact Id and only if the
            // single-button layout has not been created already.
            if (!ribbonCreated && box != null && box.Id == "TabIxnenexData_GroupMerge_Box2")
            {
                // The three buttons are not added to the box directly; they become items of
                // ribbonMenu below, which is then placed inside the split button.
                merge1RibbonButton = new ADXRibbonButton(module.GetContainer());
                merge1RibbonButton.Caption = Localization.ui.ribbonButtonMerge1Caption;
                merge1RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuMergeCells_Merge1";
                merge1RibbonButton.Size = ADXRibbonXControlSize.Large;
                merge1RibbonButton.ImageTransparentColor = Color.Transparent;
                merge1RibbonButton.ScreenTip = Localization.ui.merge1RibbonButtonScreenTip;
                merge1RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                merge1RibbonButton.Glyph = AddinImages.merge_columns_into_one_all_16_64;
                merge1RibbonButton.OnClick += onRibbonButtonColumnsIntoOne_Click;
                
                merge2RibbonButton = new ADXRibbonButton(module.GetContainer());
                merge2RibbonButton.Caption = Localization.ui.ribbonButtonMerge2Caption;
                merge2RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuMergeCells_Merge2";
                merge2RibbonButton.Size = ADXRibbonXControlSize.Large;
                merge2RibbonButton.ImageTransparentColor = Color.Transparent;
                merge2RibbonButton.ScreenTip = Localization.ui.merge2RibbonButtonScreenTip;
                merge2RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                merge2RibbonButton.Glyph = AddinImages.merge_rows_into_one_all_16_64;
                merge2RibbonButton.OnClick += onRibbonButtonRowsIntoOne_Click;
                
                merge3RibbonButton = new ADXRibbonButton(module.GetContainer());
                merge3RibbonButton.Caption = Localization.ui.ribbonButtonMerge3Caption;
                merge3RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuMergeCells_Merge3";
                merge3RibbonButton.Size = ADXRibbonXControlSize.Large;
                merge3RibbonButton.ImageTransparentColor = Color.Transparent;
                merge3RibbonButton.ScreenTip = Localization.ui.merge3RibbonButtonScreenTip;
                merge3RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                merge3RibbonButton.Glyph = AddinImages.merge_cells_into_one_all_16_64;
                merge3RibbonButton.OnClick += onRibbonButtonCellsIntoOne_Click;

                // The menu holds the three variant buttons in the order columns, rows, cells, and
                // becomes the drop-down part of ribbonButtonR2017.
                ribbonMenu = new ADXRibbonMenu(module.GetContainer());
                ribbonMenu.Caption = "RibbonMenu";
                ribbonMenu.Controls.Add(merge1RibbonButton);
                ribbonMenu.Controls.Add(merge2RibbonButton);
                ribbonMenu.Controls.Add(merge3RibbonButton);
                ribbonMenu.Id = "TabIxnenexData_GroupMerge_MenuMergeCells";
                ribbonMenu.ItemSize = ADXRibbonXItemSize.Large;
                ribbonMenu.ScreenTip = Localization.ui.RibbonButtonScreenTip;
                ribbonMenu.SuperTip = Localization.ui.RibbonButtonSuperTip;
                ribbonMenu.ImageTransparentColor = Color.Transparent;
                ribbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;

                // This split button is the only control of this layout that is added to the box
                // itself; its main part runs the general MergeCells wizard, and its menu offers
                // the three specific modes.
                ribbonButtonR2017 = new ADXRibbonSplitButton(module.GetContainer());
                box.Controls.Add(ribbonButtonR2017);
                ribbonButtonR2017.Caption = Localization.ui.RibbonButton;
                ribbonButtonR2017.Controls.Add(ribbonMenu);
                ribbonButtonR2017.Id = "TabIxnenexData_GroupMerge_MergeCells";
                ribbonButtonR2017.Size = ADXRibbonXControlSize.Large;
                ribbonButtonR2017.ScreenTip = Localization.ui.RibbonButtonScreenTip;
                ribbonButtonR2017.SuperTip = Localization.ui.RibbonButtonSuperTip;
                ribbonButtonR2017.ImageTransparentColor = Color.Transparent;
                ribbonButtonR2017.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonR2017.OnClick += onRibbonButton_Click;
                ribbonButtonR2017.Glyph = (AddinImages.merge_cells_all_16_64);
                // Uses the same KeyTip as ribbonButton1, which does not clash because the
                // ribbonCreated flag lets only one of the two buttons exist.
                ribbonButtonR2017.KeyTip = "MGC";
                ribbonCreated = true;
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {

        }

        public void Undo(string operationId)
        {
        }


        #endregion


    }
}
