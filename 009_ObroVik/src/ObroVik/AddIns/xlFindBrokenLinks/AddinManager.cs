/*
 * Wires this Excel add-in into its host module and ribbon, and launches its task pane from a
 * ribbon button. The constructor registers the manager with EnableButtonsManager, records it as
 * the static instance and subscribes to the module's initialize, finalize and startup-complete
 * events. GetRibbonTab, GetRibbonGroup or GetRibbonBox build one button, and the ribbonCreated
 * flag lets only the first of them do so. A click runs a chain of launch checks in doClick. If
 * every check passes, StartForm shows the task pane and counts the launch in Statistic.
 */
namespace ObroVik.AddIns.xlFindBrokenLinks {
    using System;
    using System.Reflection;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.XL;
    using ObroVik.AddIns.Templates;
    using global::AddIns.Templates.Statistic;

    using ObroVik.MSO;

    using ObroVik.XL;

    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;



    /// <summary>
    ///   Add-in Express Module
    /// </summary>
    internal class AddinManager : IModule
    {
        #region addin-fields

        private ADXAddinModule module;
        private ADXExcelAppEvents events;
        private static AddinManager instance;
        private ObroVik.MSO.ADXRibbonButton ribbonButton1;
        private ObroVik.MSO.ADXRibbonGroup ribbonGroup;

        #endregion addin-fields

        #region Globals

        /// <summary>
        /// Shared by GetRibbonGroup and GetRibbonBox, so whichever matches an Id first creates
        /// ribbonButton1 and the other then does nothing.
        /// </summary>
        private bool ribbonCreated = false;
        internal bool enableTaskPane = false;
        /// <summary>
        /// Starts true, is set true again just before StartForm in doClick and is reset to false in
        /// a finally block, so it is false after any click attempt that reaches StartForm, even if
        /// StartForm throws.
        /// </summary>
        internal bool RibbonClicked = true;

        /// <summary>
        /// Constant true, so every branch below guarded by !IsCollection is skipped while this
        /// holds.
        /// </summary>
        internal static global::System.Boolean IsCollection
        {
            get                                         { return true; }
        }

        internal static bool IsBusinessVersion
        {
            get                                         { return false; }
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
        /// Created on the first read from the product name and the executing assembly's version,
        /// then the same Logger is returned on every later read.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (null == logger)
                    logger = new Logger(Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                return logger;
            }
        }

        /// <summary>
        /// Returns the manager most recently built by the constructor, or null before any has been
        /// built.
        /// </summary>
        internal static AddinManager Getinstance()
        {
            return instance;
        }


        public static global::System.String OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        internal ADXAddinModule Module
        {
            get { return module; }
        }

        /// <summary>
        /// Asks XlTaskPanesManager for the item of type ADXExcelTaskPane1 and passes a configurator
        /// that docks it left or right, disables drag-drop and the hidden state, and enables the
        /// close button.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof(ADXExcelTaskPane1), item =>
                {
                    item.AllowedDropPositions = ObroVik.XL.ADXExcelAllowedDropPositions.adxAdpLeft | ObroVik.XL.ADXExcelAllowedDropPositions.adxAdpRight;
                    item.IsDragDropAllowed = false;
                    item.IsHiddenStateAllowed = false;
                    item.Position = ObroVik.XL.ADXExcelTaskPanePosition.adxAtpSystemRange;
                    item.RegionBorder = ObroVik.XL.ADXRegionBorderStyle.adxRbsNone;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                });
            }
        }

        #endregion Globals

        #region module

        internal AddinManager(IMainModule mainModule)
        {
            // Registering before the event hookups lets EnableButtonsManager reach this instance
            // through IModule.EnableButtons.
            EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinInitialize);
            module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinFinalize);
            module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinStartupComplete);
        }

        /// <summary>
        /// Does nothing unless the main module's GetUserControl returns true; the Excel utilities
        /// and culture are set up only when IsCollection is false.
        /// </summary>
        void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;

            if (!IsCollection)
            {
                adxExcelUtils.Initialize(module.HostApplication as _Application, module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        void onModule_AddinFinalize(object sender, EventArgs e)
        {
            // Leaves early when adxExcelUtils was never given an Application, for example when
            // initialization returned before calling adxExcelUtils.Initialize.
            if (adxExcelUtils.Application == null)
                return;

            if (!IsCollection)
            {
                XlTaskPanesManager.Dispose();
            }
        }

        void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;

            var excelApp = module.HostApplication as _Application;

            // Both the task-pane initialization and the version warning sit inside this branch, so
            // neither runs while IsCollection is true.
            if (!IsCollection)
            {
                XlTaskPanesManager.Initialize();

                // Warns only when Excel is under user control and the host version equals Ver90,
                // quoting this assembly's version in the message.
                if ((null != excelApp && excelApp.UserControl) &&
                    (!IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.Ver90))
                {
                    var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    Messages.ShowWarning(AddinImages.find_broken_links_all_16_64,
                        string.Format(Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductName, version), Localization.strings.ProductNameShort);
                    return;
                }
            }
        }

        #endregion module

        #region IModule Members

        private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            doClick();
        }

        #endregion IModule Members

        #region addin-methods

        /// <summary>
        /// Creates the shared group on the workbook ribbon and assigns it the Id that
        /// GetRibbonGroup matches, so the call at the end always adds the button unless
        /// ribbonCreated is already set.
        /// </summary>
        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {
            ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            ribbonGroup.Shared = true;
            ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.adxrmExcelWorkbook;
            ribbonGroup.Caption = Localization.ui.adxRibbonGroup1Caption;
            ribbonGroup.ScreenTip = Localization.ui.adxRibbonGroup1Caption;
            ribbonGroup.Id = "TabIxnenexToolbox_GroupSearch";

            // Switches the tab caption to the short name when DPIUtils reports that short tab
            // names are needed for this window.
            if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
            {
                tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
            }

            ribbonGroup.Glyph = AddinImages.search_group;
            GetRibbonGroup(ribbonGroup);
        }

        /// <summary>
        /// Adds the button only to a group whose Id is exactly the search-group Id; a null group or
        /// any other Id is ignored.
        /// </summary>
        public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
        {
            if (!ribbonCreated)
            {
                if (group != null)
                {
                    if (group.Id == "TabIxnenexToolbox_GroupSearch")
                    {
                        ribbonButton1 = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                        group.Controls.Add(ribbonButton1);
                        ribbonButton1.Caption = Localization.ui.adxRibbonButton1Caption;
                        ribbonButton1.Id = "TabIxnenexToolbox_GroupSearch_ButtonFindBrokenLinks";
                        ribbonButton1.Size = ADXRibbonXControlSize.adxRcsLarge;
                        ribbonButton1.ScreenTip = Localization.ui.adxRibbonButton1ScreenTip;
                        ribbonButton1.SuperTip = Localization.ui.adxRibbonButton1SuperTip;
                        ribbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
                        ribbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.adxrmExcelWorkbook;
                        ribbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                        ribbonButton1.Glyph = AddinImages.find_broken_links_all_16_64;
                        ribbonButton1.Caption = "FBL";
                        ribbonCreated = true;
                    }
                }
            }
        }

        /// <summary>
        /// Places the button inside the box with the matching Id instead of a group; unknown Ids
        /// fall through the switch with no effect.
        /// </summary>
        public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box)
        {
            if (!ribbonCreated)
            {
                if (box != null)
                {
                    switch (box.Id)
                    {
                        case "TabIxnenexTools_GroupSearch_Box2_BoxFind":
                            {
                                ribbonButton1 = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                                box.Controls.Add(ribbonButton1);
                                ribbonButton1.Caption = Localization.ui.adxRibbonButton1Caption;
                                ribbonButton1.Id = "TabIxnenexTools_GroupSearch_ButtonFindBrokenLinks";
                                ribbonButton1.ScreenTip = Localization.ui.adxRibbonButton1ScreenTip;
                                ribbonButton1.SuperTip = Localization.ui.adxRibbonButton1SuperTip;
                                ribbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.adxrmExcelWorkbook;
                                ribbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButton1.Glyph = AddinImages.find_broken_links_all_16_64;
                                ribbonButton1.KeyTip = "FBL";
                                ribbonCreated = true;
                            }
                            break;
                    }
                }
            }
        }

        public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule)
        {
        }

        /// <summary>
        /// Forwards to enableButtons, which does nothing until a ribbon method has created
        /// ribbonButton1.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }

        private void enableButtons(bool enabled)
        {
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = enabled;
        }

        public void Undo(string operationId)
        {

        }

        /// <summary>
        /// Each gate returns silently, or after its own message, as soon as it fails: general start
        /// check, thread-info check, user control, host version, then workbook and grid conditions.
        /// Only when all pass does StartForm run.
        /// </summary>
        private void doClick()
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(
                    AddinImages.find_broken_links_all_16_64, Localization.strings.ProductNameShort))
                return;

            // Runs the thread-info check in server dialogue mode; its result is not used, so it
            // does not stop the click.
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(),
                AdxThreadInfoCheck.DialogueMode.Server, DisplayModeParameters.Instance, true);

            if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
                return;

            // Blocks the launch when the host version equals Ver90, showing the fixed minimum
            // version string in the warning.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Ver90)
            {
                var minSupportedVersion = "2021.2.0";

                Messages.ShowWarning(AddinImages.find_broken_links_all_16_64,
                    string.Format(Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, minSupportedVersion),
                    _TalraRen.AddinModule.ProductNameShort);
                return;
            }

            // Requires a workbook to be open and no grid to be expanded; DontStart from the check
            // ends the click.
            if (LaunchConditions.CheckResult.DontStart == LaunchConditions.Check(
                    AddinImages.find_broken_links_all_16_64, Localization.strings.ProductNameShort,
                    LaunchConditions.lcKind.lcInWorkbook,
                    LaunchConditions.lcKind.lcNoGridExpanded
                    ))
                return;

            RibbonClicked = true;
            try
            {
                StartForm();
            }
            finally
            {
                RibbonClicked = false;
            }
        }
        #endregion addin-methods

        #region TaskPane methods

        /// <summary>
        /// Only when the activation check succeeds does it mark the pane enabled, show it and
        /// increment the FBL usage counter, so failed checks are not counted.
        /// </summary>
        private void StartForm()
        {
            if (activateTaskPane(true))
            {
                enableTaskPane = true;
                XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
                Statistic.Increase(Addin.AddinFBL);
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits: with activate false it returns false without running the
        /// thread-info check; otherwise the result of Execute decides.
        /// </summary>
        private bool activateTaskPane(bool activate)
        {
            return activate && new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());

        }

        #endregion TaskPane methods
    }
}
