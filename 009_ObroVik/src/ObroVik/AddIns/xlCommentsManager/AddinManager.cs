/*
 * Connects a comments-manager feature to a host add-in module. The constructor records itself as
 * the singleton, takes the event source and module from the main module, registers with
 * EnableButtonsManager and subscribes to the module's lifecycle, error and message events. Ribbon
 * controls are built when the host calls GetRibbonTab (which goes through GetRibbonGroup) or
 * GetRibbonBox. Whichever matching group or box comes first creates the controls, and
 * ribbonCreated stops the other path from adding a second set. Every created button routes clicks
 * to onRibbonButton_Click. startForm shows the pane from TaskPaneItem once a thread-info check
 * passes, and a custom window message makes an open pane refresh its buttons.
 */
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.xlCommentsManager.Localization;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlCommentsManager
{
    internal partial class AddinManager : IModule
    {
        /// <summary>
        /// Host add-in module taken from IMainModule.Instance in the constructor; its lifecycle
        /// events, container, host application and window handle are used throughout the class.
        /// </summary>
        private ADXAddinModule module;

        #region events

        /// <summary>
        /// Excel application event source obtained from mainModule.GetEvents() during construction.
        /// </summary>
        public ADXExcelAppEvents events;

        /// <summary>
        /// Registry-backed settings object; it stays null until onModule_AddinStartupComplete gets
        /// past its GetUserControl check and creates it.
        /// </summary>
        internal adxRegistry Reg;

        #endregion

        #region Singleton implementation

        /// <summary>
        /// Assigned by the constructor, so Getinstance returns null before any AddinManager is
        /// built and the most recently constructed one afterwards.
        /// </summary>
        private static AddinManager instance;
        internal static AddinManager Getinstance()
        {
            return instance;
        }

        #endregion

        #region Components

        /// <summary>
        /// ribbonButton1 is created only in GetRibbonGroup, and the menu, split button, common
        /// button and separator only in GetRibbonBox; fields for the path not taken stay null,
        /// which is why enableButtons checks each one.
        /// </summary>
        private ADXRibbonButton ribbonButton1;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonMenu ribbonMenu;
        private ADXRibbonSplitButton ribbonButtonR2017;
        private ADXRibbonButton ribbonButtonCommon;
        private ADXRibbonMenuSeparator ribbonSeparator;

        private void disposeAddinComponents()
        {
        }

        #endregion

        internal ADXAddinModule Module { get { return module; } }

        /// <summary>
        /// Sets the static instance before anything else so Getinstance works from any handler
        /// raised later; each construction attaches another set of handlers to the module.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            // Adds this instance to EnableButtonsManager as an IModule.
            EnableButtonsManager.Add(this);
            module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
            module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
            module.AddinBeginShutdown += new ADXEvents_EventHandler(onModule_AddinBeginShutdown);
            module.OnError += new ADXError_EventHandler(onModule_OnError);
            module.OnSendMessage += new ADXSendMessage_EventHandler(onModule_OnSendMessage);
        }

        /// <summary>
        /// Fixed to true, so every IsCollection test in this class takes the collection path:
        /// errors are not marked handled, the logger gets the collection flag, and task-pane
        /// manager initialization and the version warning are skipped at startup.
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

        #region Logger

        /// <summary>
        /// Created on the first read of Logger from the product name, the executing assembly's
        /// version string and IsCollection; later reads return the same instance.
        /// </summary>
        private static Logger logger = null;
        public static Logger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = new Logger(strings.ProductName,
                        System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                        IsCollection, true, false
                    );
                }
                return logger;
            }
        }

        #endregion

        /// <summary>
        /// Recomputed on every read from the product name and the user-settings registry name;
        /// adxRegistry uses it as the key for each value it reads or writes.
        /// </summary>
        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        /// <summary>
        /// Message id compared with ADXSendMessageEventArgs.Message in onModule_OnSendMessage; only
        /// this exact value triggers the task pane refresh.
        /// </summary>
        public const int WM_COMMENTS_UPDATE = 1571;

        /// <summary>
        /// Set once either GetRibbonGroup or GetRibbonBox has built its controls and never reset
        /// here, so later calls to either add nothing.
        /// </summary>
        private bool ribbonCreated;
        private void onModule_OnSendMessage(object sender, ADXSendMessageEventArgs e)
        {
            if (e.Message == WM_COMMENTS_UPDATE)
            {
                // Nothing to refresh until a task pane instance exists; the null-conditional chain
                // also skips a pane that is not a CommentsManagerTaskPane or has no mainControls.
                if (TaskPaneItem == null || TaskPaneItem.TaskPaneInstance == null)
                    return;
                (TaskPaneItem.TaskPaneInstance as ObroVik.AddIns.xlCommentsManager.CommentsManagerTaskPane)?.mainControls?.RefreshButtonEnable();
            }
        }

        /// <summary>
        /// Calls GetUserControl on the module and ignores the result; startup-complete calls it
        /// again and stops when it returns false.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            (module as IMainModule).GetUserControl();
        }

        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // When the check fails, Reg is never created and stays null.
            if (!(module as IMainModule).GetUserControl())
            {
                return;
            }

            // The as-cast yields null when the host application is not an Excel _Application,
            // which the later condition checks.
            Microsoft.Office.Interop.Excel._Application excelApp = module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            if (!IsCollection)
            {
                XlTaskPanesManager.Initialize();
            }

            Reg = new adxRegistry();
            // The old-Office warning needs a live Excel instance under user control and applies
            // only outside collection mode.
            if (excelApp != null && excelApp.UserControl && !IsCollection)
            {

                // For ExcelVersion.OLD_OFFICE the user sees a warning built from the product name
                // and this assembly's version, and startup handling ends there.
                if (adxExcelUtils.Application.appVersion == ExcelVersion.OLD_OFFICE)
                {
                    string curVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    string message = String.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, strings.ProductName, curVersion);
                    Messages.ShowWarning(AddinImages.comments_manager_all_16_64, message, strings.ProductNameShort);
                    return;
                }
            }
        }

        private void onModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;
        }

        /// <summary>
        /// In collection mode it returns without setting Handled; otherwise it marks the error
        /// handled and logs the wrapped exception.
        /// </summary>
        private void onModule_OnError(ADXErrorEventArgs e)
        {
            if (IsCollection)
                return;
            e.Handled = true;
            Logger.AddException(" #### OnAddinModuleOnError", e.ADXError);
        }

        /// <summary>
        /// Shared click handler for ribbonButton1, ribbonButtonCommon and ribbonButtonR2017; logs
        /// the click and then calls doClick.
        /// </summary>
        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            AddinManager.Logger.AddMessage("onRibbonButton_Click");
            doClick();
        }

        #region IModule Members

        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }

        /// <summary>
        /// ribbonButtonCommon is not toggled itself; it sits inside ribbonMenu, which is.
        /// </summary>
        private void enableButtons(bool enable)
        {
            if (ribbonButton1 != null)
            {
                ribbonButton1.Enabled = enable;
            }
            if (ribbonMenu != null)
            {
                ribbonMenu.Enabled = enable;
            }
            if (ribbonButtonR2017 != null)
            {
                ribbonButtonR2017.Enabled = enable;
            }
        }

        /// <summary>
        /// Set to true by startForm before the pane is shown; nothing in this class clears it.
        /// </summary>
        internal bool enableTaskPane;
        /// <summary>
        /// Short-circuits: with activate false the thread-info check never runs; with true the
        /// result is whatever AdxThreadInfoCheck.Execute returns for the product's thread-info
        /// properties and the statistics instance.
        /// </summary>
        private bool activateTaskPane(bool activate)
        {
            return activate && new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(),
                    global::AddIns.Templates.Statistic.Statistic.GetInstance());
        }

        /// <summary>
        /// Order matters: mark the pane enabled, show it, then record one use in the statistics;
        /// when the check fails none of the three happens.
        /// </summary>
        private void startForm()
        {
            if (activateTaskPane(true))
            {
                enableTaskPane = true;
                XlTaskPanesManager.ShowTaskPane(this.TaskPaneItem, true);
                global::AddIns.Templates.Statistic.Statistic.Increase(Addin.xlCommentsManager, IncreaseType.Use);
            }
        }

        /// <summary>
        /// Each read asks XlTaskPanesManager for the CommentsManagerTaskPane item; the lambda sets
        /// it to dock on the right with splitter size 6, a close button, no border, no hidden state
        /// and no drag and drop, even though left and right are listed as drop positions.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof(ObroVik.AddIns.xlCommentsManager.CommentsManagerTaskPane), item =>
                {
                    item.SplitterSize = 6;
                    item.Position = ADXExcelTaskPanePosition.ADXTaskPanePosition_Right;
                    item.IsHiddenStateAllowed = false;
                    item.AllowedDropPositions = ADXExcelAllowedDropPositions.ADXDropPosition_Left | ADXExcelAllowedDropPositions.ADXDropPosition_Right;
                    item.IsDragDropAllowed = false;
                    item.RegionBorder = ADXRegionBorderStyle.ADXRegionBorderStyle_None;
                    item.CloseButton = true;
                });
            }
        }

        /// <summary>
        /// Adds the shared comments group to the given tab, shortens the tab caption when DPIUtils
        /// reports short names for the module's window, then calls GetRibbonGroup so that this path
        /// also creates the group's button.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            this.ribbonGroup = new global::ObroVik.MSO.ADXRibbonGroup(tab.Container);
            tab.Controls.Add(this.ribbonGroup);
            this.ribbonGroup.Shared = true;
            this.ribbonGroup.ImageTransparentColor = Color.Transparent;
            this.ribbonGroup.Ribbons = ((ADXRibbons)((ADXRibbons.ADXRibbon_Excel_VersionIndependent)));
            this.ribbonGroup.Caption = Localization.ui.RibbonGroupCommentsManager;
            this.ribbonGroup.ScreenTip = Localization.ui.RibbonGroupCommentsManager;
            this.ribbonGroup.Id = "TabIxnenexToolbox_GroupComment";
            if (ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
            this.ribbonGroup.Glyph = AddinImages.comment_group;
            GetRibbonGroup(ribbonGroup);
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            // The Id test ties the button to the group built in GetRibbonTab; any other group, a
            // null group, or a call after controls already exist is ignored.
            if (!ribbonCreated && group != null && group.Id == "TabIxnenexToolbox_GroupComment")
            {
                // 
                // ribbonButton1
                // 
                this.ribbonButton1 = new global::ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                group.Controls.Add(this.ribbonButton1);
                this.ribbonButton1.Caption = Localization.ui.RibbonButtonCommentsManager;
                this.ribbonButton1.Id = "TabIxnenexToolbox_GroupComment_ButtonCommentsManager";
                this.ribbonButton1.Size = global::ObroVik.MSO.ADXRibbonXControlSize.ADXRibbonXControlSizeLarge;
                this.ribbonButton1.ScreenTip = Localization.ui.RibbonButtonCommentsManagerScreenTip;
                this.ribbonButton1.SuperTip = Localization.ui.RibbonButtonCommentsManagerSuperTip;
                this.ribbonButton1.ImageTransparentColor = Color.Transparent;
                this.ribbonButton1.Ribbons = ((ADXRibbons)((ADXRibbons.ADXRibbon_Excel_VersionIndependent)));
                this.ribbonButton1.OnClick += new global::ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                this.ribbonButton1.Glyph = AddinImages.comments_manager_all_16_64;
                this.ribbonButton1.KeyTip = "CMM";
                ribbonCreated = true;
            }
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Same guard as GetRibbonGroup but keyed on the utilities box Id; a call with any
            // other box, or after the group path already ran, adds nothing.
            if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupUtilities_Box2_BoxComments")
            {
                // 
                // ribbonSeparator
                // 
                this.ribbonSeparator = new global::ObroVik.MSO.ADXRibbonMenuSeparator(module.GetContainer());
                this.ribbonSeparator.Id = "TabIxnenexData_GroupText_ButtonCommentsManager_MenuSeparator";
                this.ribbonSeparator.Ribbons = ((ADXRibbons)((ADXRibbons.ADXRibbon_Excel_VersionIndependent)));
                // 
                // ribbonButtonCommon
                // 
                this.ribbonButtonCommon = new global::ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                // This button starts hidden and lives only inside ribbonMenu, which in turn lives
                // inside the split button.
                this.ribbonButtonCommon.Visible = false;
                this.ribbonButtonCommon.Caption = Localization.ui.RibbonButtonCommentsManager;
                this.ribbonButtonCommon.Id = "TabIxnenexTools_GroupUtilities_ButtonCommentsManager_Common";
                this.ribbonButtonCommon.Size = global::ObroVik.MSO.ADXRibbonXControlSize.ADXRibbonXControlSizeRegular;
                this.ribbonButtonCommon.ScreenTip = Localization.ui.RibbonButtonCommentsManagerScreenTip;
                this.ribbonButtonCommon.SuperTip = Localization.ui.RibbonButtonCommentsManagerSuperTip;
                this.ribbonButtonCommon.ImageTransparentColor = Color.Transparent;
                this.ribbonButtonCommon.Ribbons = ((ADXRibbons)((ADXRibbons.ADXRibbon_Excel_VersionIndependent)));
                this.ribbonButtonCommon.OnClick += new global::ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                this.ribbonButtonCommon.Glyph = AddinImages.comments_manager_all_16_64;
                this.ribbonButtonCommon.KeyTip = "CMC";
                // 
                // ribbonMenu
                // 
                this.ribbonMenu = new global::ObroVik.MSO.ADXRibbonMenu(module.GetContainer());
                this.ribbonMenu.Controls.Add(this.ribbonButtonCommon);
                this.ribbonMenu.ScreenTip = Localization.ui.RibbonButtonCommentsManagerScreenTip;
                this.ribbonMenu.SuperTip = Localization.ui.RibbonButtonCommentsManagerSuperTip;
                this.ribbonMenu.Caption = "RibbonMenu1";
                this.ribbonMenu.Id = "TabIxnenexTools_GroupUtilities_MenuComments";
                this.ribbonMenu.ImageTransparentColor = Color.Transparent;
                this.ribbonMenu.Ribbons = ((ADXRibbons)((ADXRibbons.ADXRibbon_Excel_VersionIndependent)));
                // 
                // ribbonButtonR2017
                // 
                this.ribbonButtonR2017 = new global::ObroVik.MSO.ADXRibbonSplitButton(module.GetContainer());
                // Only the split button is added to the box itself; the menu and the hidden common
                // button reach the ribbon through it.
                box.Controls.Add(this.ribbonButtonR2017);
                this.ribbonButtonR2017.Caption = Localization.ui.RibbonButtonCommentsManager;
                this.ribbonButtonR2017.Id = "TabIxnenexTools_GroupUtilities_ButtonCommentsManager";
                this.ribbonButtonR2017.Controls.Add(this.ribbonMenu);
                this.ribbonButtonR2017.ScreenTip = Localization.ui.RibbonButtonCommentsManagerScreenTip;
                this.ribbonButtonR2017.SuperTip = Localization.ui.RibbonButtonCommentsManagerSuperTip;
                this.ribbonButtonR2017.ImageTransparentColor = Color.Transparent;
                this.ribbonButtonR2017.Glyph = AddinImages.comments_manager_all_16_64;
                this.ribbonButtonR2017.Ribbons = ((ADXRibbons)((ADXRibbons.ADXRibbon_Excel_VersionIndependent)));
                this.ribbonButtonR2017.OnClick += new global::ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                this.ribbonButtonR2017.KeyTip = "CMM";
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
