/*
 * Adds a find-duplicates command to a menu in Excel's ribbon and opens a wizard when it is
 * clicked. The constructor takes the host module and its events from the main module, registers
 * this instance with EnableButtonsManager, and hooks the add-in's initialize and finalize events.
 * GetRibbonBox builds a separator and a button inside RemoveDuplicatesRibbonMenu once, when the
 * host passes the box with the expected id. A click runs runWizard. It checks launch conditions,
 * clears the backup owner operation, rejects unsupported Excel versions and loads options from the
 * registry. It then finds an owner window and shows the wizard modally if the thread-info check
 * passes.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLFindDuplicates.Localization;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;
using System;
using System.Reflection;
using _TalraRen;

using AddIns.Templates.Statistic;

namespace ObroVik.AddIns.XLFindDuplicates
{
    using XL = Microsoft.Office.Interop.Excel;
    internal partial class AddinManager : IModule
    {
        /// <summary>
        /// Host module taken from mainModule.Instance; the ribbon menu property below reaches
        /// through it.
        /// </summary>
        private ADXAddinModule module;
        private ADXExcelAppEvents events;
        private ADXRibbonButton ribbonButton;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonMenuSeparator separator;
        private ADXRibbonTab ribbonTab;

        /// <summary>
        /// The menu is stored on the module cast to _TalraRen.AddinModule, not on this class, so
        /// every read and write goes through that cast.
        /// </summary>
        internal ADXRibbonMenu RemoveDuplicatesRibbonMenu
        {
            get { return (module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu; }
            set { (module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu = value; }
        }

        /// <summary>
        /// Set once GetRibbonBox has added its controls, so a repeated call for the same box does
        /// not add a second separator and button.
        /// </summary>
        private bool ribbonCreated = false;
        /// <summary>
        /// Backing field for Logger, created on first access.
        /// </summary>
        private static ObroVik.AddIns.Common.Logger logger;

        public AddinManager(IMainModule mainModule)
        {
            this.module = mainModule.Instance;
            this.events = mainModule.GetEvents();
            EnableButtonsManager.Add(this);
            // Stops early when the main module's GetUserControl returns false; otherwise, when
            // IsCollection is false, it initializes the Excel utilities for the host application
            // and sets the thread culture to Excel's.
            module.AddinInitialize += (sender, e) =>
            {
                if (!((module as IMainModule).GetUserControl()))
                    return;
                if (!IsCollection)
                {
                    adxExcelUtils.Initialize(module.HostApplication as XL._Application, module, null);
                    ExcelHelper.SetCurrentCultureToExcelCulture();
                }
            };
            // Returns when adxExcelUtils.Application is null, so disposal is not attempted before
            // the utilities were initialized.
            module.AddinFinalize += (sender, e) =>
            {
                if (adxExcelUtils.Application == null)
                    return;
                if (!IsCollection)
                    AdxHelper.FormsManager.DisposeStatic();
            };
        }

        /// <summary>
        /// The checks run in a set order, and each failure returns before the wizard is created:
        /// launch conditions, then the version check, then the thread-info check.
        /// </summary>
        void runWizard()
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(Images.remove_duplicate_cells, strings.ProductNameShort))
                return;

            AutoBackup.ClearBackupOwnerOperation();

            // An unsupported Excel version gets a warning that names the minimum version, and
            // nothing more happens.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unsupported)
            {
                string minSupVersion = "2021.2.0";
                Messages.ShowWarning(Images.remove_duplicate_cells, string.Format(Templates.Localization.messages.NotSupportVersionFormat, AddinModule.ProductNameShort, minSupVersion), AddinModule.ProductNameShort);
                return;
            }
            // Options.Instance is filled from the registry key built by OptionsKey before the
            // window lookup and the wizard.
            Options.Instance.Load(OptionsKey);
            IntPtr hostHwnd = adxExcelUtils.GetActiveWindowHandle(module.HostApplication as Microsoft.Office.Interop.Excel._Application);
            // Falls back to the thread's active window when no Excel window handle is found.
            if (hostHwnd == IntPtr.Zero)
                hostHwnd = WinAPI.GetActiveWindow();

            // The statistic instance is picked by IsCollection; the wizard opens only when Execute
            // returns true.
            if (new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(),
                Statistic.GetInstance(IsCollection ? Addin.exclPro : Addin.excl, string.Empty, string.Empty, string.Empty)))
                showWizard(hostHwnd);
        }

        internal static ObroVik.AddIns.Common.Logger Logger
        {
            get
            {
                // Built with the product name and the executing assembly's version string.
                if (logger == null)
                    logger = new ObroVik.AddIns.Common.Logger(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                return logger;
            }
        }

        internal static bool IsCollection
        {
            get
            {
                return true;
            }
        }

        public static string OptionsKey
        {
            get
            {
                // The key is derived from the product name plus the user-settings registry name
                // from the _TalraRen localization strings.
                return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        #region IModule members
        /// <summary>
        /// Enabling also makes the tab, group and button visible; disabling only clears Enabled and
        /// leaves visibility as it was. Null checks cover the time before the controls are created.
        /// </summary>
        public void EnableButtons(bool enable)
        {
            if (enable)
            {
                if (ribbonTab != null)
                    ribbonTab.Visible = true;
                if (ribbonGroup != null)
                    ribbonGroup.Visible = true;
                if (ribbonButton != null)
                    ribbonButton.Visible = true;
            }
            if (ribbonButton != null)
                ribbonButton.Enabled = enable;
        }
        /// <summary>
        /// The tab, group, context-menu and undo hooks of IModule have empty bodies, so this module
        /// adds nothing through them.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {

        }
        public void GetRibbonGroup(ADXRibbonGroup group)
        {

        }
        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Needs the menu to exist, the controls not yet built, and the box id to match; any
            // other box is ignored.
            if (RemoveDuplicatesRibbonMenu != null && !ribbonCreated && box != null && box.Id == @"TabIxnenexData_GroupDedupe_Box1")
            {
                // The separator is added before the button, so it appears above the button in the
                // menu.
                separator = new ADXRibbonMenuSeparator(module.GetContainer());
                separator.Id = @"TabIxnenexData_RemoveDuplicates_Separator1";
                separator.Ribbons = ADXRibbons.BuiltInExcelInstance;
                RemoveDuplicatesRibbonMenu.Controls.Add(separator);

                ribbonButton = new ADXRibbonButton(module.GetContainer());
                ribbonButton.Caption = Localization.ui.ribbonButtonCaption;
                ribbonButton.Visible = true;
                ribbonButton.Id = @"TabIxnenexData_GroupDedupe_FindDuplicates";
                ribbonButton.Size = ADXRibbonXControlSize.Large;
                ribbonButton.ScreenTip = Localization.ui.ribbonButtonScreenTip;
                ribbonButton.SuperTip = Localization.ui.ribbonButtonSuperTip;
                ribbonButton.KeyTip = "FDC";
                ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButton.Glyph = Images.remove_duplicate_cells;
                ribbonButton.Ribbons = ADXRibbons.BuiltInExcelInstance;
                // The click handler ignores its arguments and runs runWizard.
                ribbonButton.OnClick += onRibbonButton_Click;
                RemoveDuplicatesRibbonMenu.Controls.Add(ribbonButton);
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

        /// <summary>
        /// Shows the wizard over the host window; the wizard runs the search itself.
        /// </summary>
        void showWizard(IntPtr hostHwnd)
        {
            // The using block disposes the wizard once ShowDialog returns. WindowWrapper makes the
            // Excel window the dialog's owner.
            using (FDCWizard wizard = new FDCWizard())
                wizard.ShowDialog(new WindowWrapper(hostHwnd));
        }

        void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            runWizard();
        }
    }
}
