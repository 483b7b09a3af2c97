/*
 * Wires the combine-rows feature into the host add-in module and the Excel ribbon. The constructor
 * records itself as the static instance, sets the culture of three resource classes, and registers
 * with EnableButtonsManager. It then hooks the module's initialize, startup-complete and finalize
 * events. Ribbon construction has two entry points: GetRibbonTab builds a group and passes it to
 * GetRibbonGroup, while GetRibbonBox places the button inside an existing box. The shared
 * ribbonCreated flag lets only the first of these paths create the button. A click on the button
 * calls runWizard, and EnableButtons later shows or greys out the ribbon items that were built.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.AddIns.XLCombineRows.Localization;
namespace ObroVik.AddIns.XLCombineRows
{
    internal partial class AddinManager : IModule
    {
        #region Shared members
        // Shortcuts to frequently used objects
        internal ADXAddinModule Module;
        /// <summary>
        /// Stays null until GetRibbonGroup or GetRibbonBox builds it, which is why enableRibbon
        /// null-checks it.
        /// </summary>
        private  ADXRibbonButton           ribbonButton = null;
        private  ADXRibbonGroup             ribbonGroup = null;
        private  ADXRibbonTab                 ribbonTab = null;
        /// <summary>
        /// Set once the button exists. After that, both ribbon builders return immediately, so a
        /// second button is never added.
        /// </summary>
        private bool                      ribbonCreated = false;
        /// <summary>
        /// Excel application events supplied by the main module in the constructor.
        /// </summary>
        private ADXExcelAppEvents               events = null;
        private  ObroVik.AddIns.XLCombineRows.crwWizard wizard = null;
        /// <summary>
        /// Fixed at true, so every branch guarded by !IsCollection in the module event handlers is
        /// skipped.
        /// </summary>
        internal static bool IsCollection
        {
            get { return true; }
        }
        /// <summary>
        /// Fixed at false. It is passed to the Logger constructor.
        /// </summary>
        internal static bool IsBusinessVersion
        {
            get { return false; }
        }
        internal static bool IsAutoBackupEnabled
        {
            get { return false; }
        }
        public static
        #region lb_talraren
        Logger Logger {  get { return logger ?? (logger = new Logger(strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, IsBusinessVersion)); } }
        #endregion lb_talraren
        /// <summary>
        /// Returns the most recently constructed AddinManager, or null if none has been constructed
        /// yet.
        /// </summary>
        internal static AddinManager Getinstance() { return instance; }

        #region lb_talraren
        /// <summary>
        /// Recomputed on every read from the product name and the user-settings registry name; the
        /// result is not cached.
        /// </summary>
        public static string OptionsKey { get { return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);  } }
        #endregion lb_talraren

        internal static string CaptionProductNameShort = strings.ProductNameShort;

        private  static AddinManager instance = null;
        private  static Logger logger = null;
        #endregion

        /// <summary>
        /// Assigns instance first so Getinstance works for anything the later steps trigger.
        /// Cultures are set before any resource string is read, so ribbon captions and messages
        /// follow adxAddinUtils.AddinCulture.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            instance = this;

            strings.Culture  = adxAddinUtils.AddinCulture;
            messages.Culture = adxAddinUtils.AddinCulture;
            ui.Culture       = adxAddinUtils.AddinCulture;

            EnableButtonsManager.Add(this);

            events = mainModule.GetEvents();

            // Module must be assigned before the subscriptions below, because they attach through
            // it.
            Module = mainModule.Instance;

            //Module-related events:
            //***********************

            Module.AddinInitialize        +=  new ADXEvents_EventHandler(onModule_AddinInitialize);
            Module.AddinStartupComplete   +=  new ADXEvents_EventHandler(onModule_AddinStartupComplete);
            Module.AddinFinalize          +=  new ADXEvents_EventHandler(onModule_AddinFinalize);
        }

        /// <summary>
        /// Called through EnableButtonsManager, where this object was registered in the
        /// constructor.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableRibbon(enable);
        }
        /// <summary>
        /// Enabling makes any hidden tab, group or button visible again and then enables the
        /// button. Disabling leaves visibility unchanged and only greys out the button; for
        /// example, enableRibbon(false) sets Enabled to false and leaves Visible as it was.
        /// </summary>
        private void enableRibbon(bool enabled)
        {
            if(enabled)
            {
                if ((ribbonTab != null) && (!ribbonTab.Visible))
                {
                    ribbonTab.Visible = true;
                }
                if ((ribbonGroup != null) && (!ribbonGroup.Visible))
                {
                    ribbonGroup.Visible = true;
                }
                if ((ribbonButton != null) && (!ribbonButton.Visible))
                {
                    ribbonButton.Visible  = true;
                }
            }
            if (ribbonButton != null) ribbonButton.Enabled = enabled;
        }
        /// <summary>
        /// Returns true whenever LaunchConditions.Check gives anything but lcsOK. The check covers
        /// a cell being edited and the range being in selection mode.
        /// </summary>
        internal static bool RangeIsNotValid(Microsoft.Office.Interop.Excel.Range range)
        {
            return LaunchConditions.Check(AddinImages.combine_rows_all_16_64, strings.ProductNameShort, LaunchConditions.lcKind.lckBusyRangeEdit, LaunchConditions.lcKind.lckBusyRangeSelectionMode, range) != LaunchConditions.CheckResult.lcsOK;
        }

        private void onModule_AddinInitialize(object sender, System.EventArgs e)
        {
            // When the main module reports no user control, the handler does nothing. The same
            // guard appears in the startup handler.
            if (!(Module as IMainModule).GetUserControl())
            {
                return;
            }
            if (!IsCollection)
            {
                ObroVik.AddIns.XL.adxExcelUtils.Initialize(Module.HostApplication as Microsoft.Office.Interop.Excel._Application, Module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        private void onModule_AddinStartupComplete(object sender, System.EventArgs e)
        {
            if (!(Module as IMainModule).GetUserControl())
            {
                return;
            }

            var app = Module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            // The unsupported-version message appears only when Excel is user-controlled, this is
            // not a collection build, and the detected version is ExcelUnknown.
            if (app != null && app.UserControl && !IsCollection && ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion == ExcelVersion.ExcelUnknown)
            {
                Messages.ShowMessage(AddinImages.combine_rows_all_16_64, Consts.msgNotSupportedVersion, strings.ProductNameShort);
                return;
            }
        }

        private void onModule_AddinFinalize(object sender, System.EventArgs e)
        {
            // Skips cleanup when the Excel utilities were never initialized. That happens whenever
            // the initialize handler did not call adxExcelUtils.Initialize.
            if (ObroVik.AddIns.XL.adxExcelUtils.Application == null)
            {
                return;
            }

            if (!IsCollection)
            {
                AdxHelper.FormsManager.DisposeStatic();
            }
        }
        #region Ribbons event handlers
        private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            // Both wizard flags are false for a launch from the ribbon button.
            runWizard(false, false);
        }
        #endregion

        #region IribbonExtensibilityManager implementation
        /// <summary>
        /// Keeps the tab for enableRibbon. It builds a group whose Id matches the check in
        /// GetRibbonGroup, so the final call here adds the button to that group.
        /// </summary>
        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {
            ribbonTab = tab;
            ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            ribbonGroup.Caption = ui.ribbonGroupCaption;
            ribbonGroup.ScreenTip = ui.ribbonGroupCaption;
            ribbonGroup.Shared = false;
            ribbonGroup.Id = @"TabIxnenex_GroupMerge";
            ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;

            // 144 DPI corresponds to 150% of the standard 96. At or above it, the tab caption may
            // be shortened; the group glyph is set only below it.
            if (WinAPI.GetSystemDpi() >= 144)
            {
                if (DPIUtils.IsShortRibbonTabNames(Module.NativeWindowHandle))
                {
                    tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
                }
            }
            else
            {
                ribbonGroup.Glyph = AddinImages.merge_group;
            }
            GetRibbonGroup(ribbonGroup);
        }
        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            if (ribbonCreated)
            {
                return;
            }
            // Any other group, or null, is ignored and leaves ribbonCreated false, so a later
            // GetRibbonBox call can still place the button.
            if ((group != null) && (group.Id == "TabIxnenex_GroupMerge"))
            {
                ribbonButton = new ObroVik.MSO.ADXRibbonButton(Module.GetContainer());
                group.Controls.Add(ribbonButton);
                ribbonButton.Caption = ui.ribbonButtonCaption;
                ribbonButton.Id = @"TabIxnenex_GroupMerge_CombineRows";
                ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.RibbonControlSizeLarge;
                ribbonButton.ScreenTip = ui.ribbonButtonScreenTip;
                ribbonButton.SuperTip = ui.ribbonButtonSuperTip;
                ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButton.Glyph = AddinImages.combine_rows_all_16_64;
                ribbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                ribbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButton.KeyTip = "MRD";
                ribbonCreated = true;
            }
        }
        public void GetRibbonBox(ADXRibbonBox box)
        {
            if (ribbonCreated)
                return;

            // Only the box with this Id receives the button. It gets the R2017 caption and its own
            // Id, but the same handler and KeyTip as the group variant.
            if ((box != null) && (box.Id == "TabIxnenexData_GroupMerge_Box2"))
            {
                ribbonButton = new ObroVik.MSO.ADXRibbonButton(Module.GetContainer());
                box.Controls.Add(ribbonButton);
                ribbonButton.Caption = ui.ribbonButtonCaptionR2017;
                ribbonButton.Id = @"TabIxnenexData_GroupMerge_CombineRows";
                ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.RibbonControlSizeLarge;
                ribbonButton.ScreenTip = ui.ribbonButtonScreenTip;
                ribbonButton.SuperTip = ui.ribbonButtonSuperTip;
                ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButton.Glyph = AddinImages.combine_rows_all_16_64;
                ribbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                ribbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                ribbonButton.KeyTip = "MRD";

                ribbonCreated = true;
            }
        }
        /// <summary>
        /// Adds no context-menu items.
        /// </summary>
        public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule)
        {
        }
	#region Not implemented
	/// <summary>
	/// Does nothing, whatever the operationId.
	/// </summary>
	public void Undo(string operationId)
	{}
	#endregion
        #endregion

    }
}
