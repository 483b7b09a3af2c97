/*
 * Adds a ribbon button that opens a workbook manager as a floating form or, on Excel 2010 and
 * earlier, a docked task pane, and keeps it in step with Excel. The constructor stores the shared
 * instance and subscribes to the module's lifecycle and message events; initialization attaches
 * protected-view handlers, and startup records whether Excel is newer than 2010. A click runs the
 * launch checks, then StartForm shows the form, installing a window-message hook on first show.
 * The hook raises WorkbookClose or WorkbookRefresh when certain Excel windows are destroyed, and
 * it toggles the form's controls around focus changes it treats as cell edits. Shutdown releases
 * the hook and the form.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;

namespace ObroVik.AddIns.xlWorkbookManager
{
    internal class AddinManager : IModule
    {
        /// <summary>
        /// These flags are fixed values. IsCollection is passed to the Logger and
        /// AdxThreadInfoCheck, and it guards the per-add-in setup calls in initialization, startup
        /// and finalize.
        /// </summary>
        internal static bool IsCollection => true;
        internal static bool IsBusinessVersion => false;
        internal static bool IsAutoBackupEnabled => false;

        private ADXAddinModule module;
        internal ADXExcelAppEvents events;
        /// <summary>
        /// Set by the constructor, so Getinstance returns null until an AddinManager has been
        /// built, and the most recently built one after that.
        /// </summary>
        private static AddinManager instance;
        private ADXRibbonButton ribbonButton1;
        private ADXRibbonGroup ribbonGroup;
        /// <summary>
        /// Set by whichever of GetRibbonGroup or GetRibbonBox first matches its container Id, so
        /// ribbonButton1 is created at most once even if both are called.
        /// </summary>
        private bool ribbonCreated;

        /// <summary>
        /// Set to true by StartForm just before it shows the docked task pane on Excel 2010 and
        /// earlier.
        /// </summary>
        internal bool enableTaskPane;
        /// <summary>
        /// The floating form used on versions newer than 2010. It is null until first shown, and it
        /// is reset to null whenever it is disposed at shutdown or on the close message. The hook
        /// ignores all messages unless this form is visible.
        /// </summary>
        internal WBManagerForm singleForm;
        /// <summary>
        /// Records whether the hook has disabled the form's controls. WM_SETFOCUS then disables
        /// them only once, and WM_KILLFOCUS re-enables them only after a disable.
        /// </summary>
        private bool fEditMode;
        private bool isOffice2013;
        /// <summary>
        /// Created on the first showFindPanel call while singleForm is null, and released in
        /// onModule_AddinBeginShutdown.
        /// </summary>
        private CallWndProcHook messageHook;
        /// <summary>
        /// While this is true, the three protected-view handlers leave the ribbon button's Enabled
        /// state untouched; this class never sets it.
        /// </summary>
        public bool closeExcelEvent;

        private static Logger logger;
        /// <summary>
        /// Creates the Logger on first read, labelled with the product name and the executing
        /// assembly's version, and returns that same object on later reads.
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

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Recomputed on every read from the product name and the user-settings registry name.
        /// </summary>
        public static string OptionsKey { get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); } }
        internal ADXAddinModule Module => module;
        /// <summary>
        /// Asks XlTaskPanesManager for the item of type WBManagerTaskPane and passes a callback
        /// that configures it: docked right, only left or right drop positions, no drag and drop,
        /// no hidden state, with a close button and a splitter size of 6.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem TaskPaneItem => XlTaskPanesManager.GetItem(typeof(WBManagerTaskPane), item =>
        {
            item.AllowedDropPositions = ADXExcelAllowedDropPositions.Right | ADXExcelAllowedDropPositions.Left;
            item.IsDragDropAllowed = false;
            item.IsHiddenStateAllowed = false;
            item.Position = ADXExcelTaskPanePosition.Right;
            item.RegionBorder = ADXRegionBorderStyle.None;
            item.RestoreFromMinimizedState = true;
            item.CloseButton = true;
            item.SplitterSize = 6;
        });

        /// <summary>
        /// WorkbookRefresh and the next event are raised by onHook_Message when a window of class
        /// EXCEL= or EXCEL7, respectively, is destroyed while singleForm is visible. Subscribers
        /// receive this manager as the argument.
        /// </summary>
        internal event Action<object> WorkbookRefresh;
        internal event Action<object> WorkbookClose;

        #region main events

        /// <summary>
        /// mainModule must supply both the Excel event source and the add-in module. Only handlers
        /// are wired here; the real setup waits for AddinInitialize and AddinStartupComplete.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
            module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
            module.AddinBeginShutdown += new ADXEvents_EventHandler(onModule_AddinBeginShutdown);
            module.AddinFinalize += new ADXEvents_EventHandler(onModule_AddinFinalize);
            module.OnSendMessage += new ADXSendMessage_EventHandler(onModule_SendMessage);
        }

        /// <summary>
        /// Disables the ribbon button while a protected-view window is active, and the deactivate
        /// and before-close handlers enable it again. All three expect ribbonButton1 to exist
        /// already, because they do not check it for null.
        /// </summary>
        private void onExcel_ProtectedViewWindowActivate(object sender, object protectedViewWindow)
        {
            if (closeExcelEvent)
            {
                return;
            }
            ribbonButton1.Enabled = false;
        }

        private void onExcel_ProtectedViewWindowDeactivate(object sender, object protectedViewWindow)
        {
            if (closeExcelEvent)
            {
                return;
            }
            ribbonButton1.Enabled = true;
        }

        private void onExcel_ProtectedViewWindowBeforeClose(object sender, ADXExcelProtectedViewWindowBeforeCloseEventArgs e)
        {
            if (closeExcelEvent) return;
            ribbonButton1.Enabled = true;
        }

        /// <summary>
        /// Only observes the messages passed to the hook and returns IntPtr.Zero on every path. Any
        /// exception from class-name lookups or from subscribers is caught here, so none of them
        /// escapes from the hook callback.
        /// </summary>
        private IntPtr onHook_Message(System.Windows.Forms.Message msg)
        {
            try
            {
                // Nothing is raised or toggled unless the floating form exists and is visible.
                if (singleForm == null || singleForm.Visible == false)
                    return IntPtr.Zero;

                if (!(this.module.HostApplication is Microsoft.Office.Interop.Excel.Application))
                    return IntPtr.Zero;

                if (msg.Msg == WinAPI.WM_DESTROY)
                {
                    if (WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7")
                    {
                        if (WorkbookClose != null)
                            WorkbookClose(this);
                    }

                    if (WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL=")
                    {
                        if (WorkbookRefresh != null)
                            WorkbookRefresh(this);
                    }
                }

                if (isOffice2013)
                {
                    // For WM_SETFOCUS, the Win32 convention is that HWnd is the window gaining
                    // focus and WParam the window losing it. This branch therefore fires when
                    // focus moves from an EXCEL7 window into an EXCEL6, EXCEL< or EXCEL= window.
                    if (msg.Msg == WinAPI.WM_SETFOCUS && !fEditMode)
                    {
                        if (WinAPI.GetWindowClassName(msg.WParam) == "EXCEL7")
                        {
                            // extra check if a cell is selected (in general BeforeCellEdit is checked only within the grid, hence check the cell type by class name)
                            if ((WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL6" ||
                                 WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL<" ||
                                 WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL="))
                            {
                                doBeforeCellEdit();
                                fEditMode = true;
                            }
                        }
                    }

                    // For WM_KILLFOCUS, HWnd is the window losing focus and WParam the window
                    // receiving it. Controls are re-enabled when focus leaves an EXCEL6, EXCEL<,
                    // EXCEL= or XLMAIN window for EXCEL7 or XLDESK, and only after a matching
                    // disable.
                    if (msg.Msg == WinAPI.WM_KILLFOCUS && fEditMode)
                    {
                        if ((WinAPI.GetWindowClassName(msg.WParam) == "EXCEL7") || (WinAPI.GetWindowClassName(msg.WParam) == "XLDESK"))
                        {
                            if ((WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL6" ||
                                WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL<" ||
                                WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL=" ||
                                WinAPI.GetWindowClassName(msg.HWnd) == "XLMAIN"))
                            {
                                doAfterCellEdit();
                                fEditMode = false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Acts only on a visible singleForm. When disabling, it first calls HideEditor on the
        /// tree, then switches the toolbar panel and the whole form's controls together.
        /// </summary>
        private void enalbeControls(bool enable)
        {
            if (singleForm == null)
                return;
            if (singleForm.Visible == false)
                return;

            if (enable == false)
            {
                singleForm.WBManagerAppForm.tree.HideEditor(false, false);
            }

            singleForm.WBManagerAppForm.EnableToolbarPanel(enable);
            adxUtils.EnableControl(singleForm.WBManagerAppForm, enable);
        }

        private void doBeforeCellEdit()
        {
            enalbeControls(false);
        }

        private void doAfterCellEdit()
        {
            enalbeControls(true);
        }

        /// <summary>
        /// When GetUserControl reports false, nothing is wired, so the protected-view handlers stay
        /// detached for the whole session.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;

            events.ProtectedViewWindowBeforeClose += new ADXExcelProtectedViewWindowBeforeClose_EventHandler(onExcel_ProtectedViewWindowBeforeClose);
            events.ProtectedViewWindowActivate += new ADXExcelProtectedViewWindowActivate_EventHandler(onExcel_ProtectedViewWindowActivate);
            events.ProtectedViewWindowDeactivate += new ADXExcelProtectedViewWindowDeactivate_EventHandler(onExcel_ProtectedViewWindowDeactivate);

            if (!IsCollection)
            {
                adxExcelUtils.Initialize(module.HostApplication as _Application, module, null);
                Common.ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        /// <summary>
        /// Sets isOffice2013 for versions above 2010, which switches StartForm to the floating
        /// form and turns on edit-mode tracking in the hook. Skipped when Excel is not under user
        /// control, leaving the flag false.
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;
            var app = module.HostApplication as _Application;
            if (!IsCollection)
            {
                XlTaskPanesManager.Initialize();
            }
            // A null cast means the host is not Excel, so the version flag stays false. Otherwise
            // UserControl is read from the Excel object itself.
            if (app != null && app.UserControl)
            {
                if (!IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.adxExcelUndefined)
                {
                    string minVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    Messages.ShowWarning(AddinImages.workbook_manager_all_16_64, string.Format(Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductName, minVer), Localization.strings.ProductNameShort);
                    return;
                }

                // StartForm tests against the same adxExcel2010 threshold, so using the floating
                // form and tracking edits in the hook are switched on together.
                if (adxExcelUtils.Application.appVersion > ExcelVersion.adxExcel2010)
                {
                    isOffice2013 = true;
                }
            }
        }

        /// <summary>
        /// The hook is unsubscribed and disposed before the form is torn down, so onHook_Message
        /// receives nothing during disposal. Errors while closing or disposing the form are
        /// ignored.
        /// </summary>
        private void onModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (messageHook != null)
            {
                messageHook.OnMessage -= new MessageHandler(onHook_Message);
                messageHook.Dispose();
                messageHook = null;
            }

            if (singleForm != null)
            {
                try
                {
                    if (singleForm.Visible == true)
                        singleForm.Close();

                    singleForm.Dispose();
                    singleForm = null;
                } catch (Exception) { /*Do nothing*/}
            }
        }

        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null) return;

            if (!IsCollection)
            {
                AdxHelper.FormsManager.DisposeStatic();
            }
        }

        /// <summary>
        /// Only MESSAGE_CLOSE_WB with a WParam of 122 closes and disposes the floating form. The
        /// hook stays installed, so a later showFindPanel reuses it.
        /// </summary>
        private void onModule_SendMessage(object sender, ADXSendMessageEventArgs e)
        {
            if (e.Message == MESSAGE_CLOSE_WB)
            {
                if (e.WParam.ToInt32() == 122)
                {
                    if (singleForm != null)
                    {
                        if (singleForm.Visible)
                            singleForm.Close();
                        singleForm.Dispose();
                        singleForm = null;
                    }

                }
            }
        }

        private const int MESSAGE_CLOSE_WB = 0x547;

        #endregion

        #region ribbon events

        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            doClick();
        }

        /// <summary>
        /// Runs the launch steps in a fixed order and stops at the first failing check: the generic
        /// pre-start check, a thread-info check in ShowAlways mode, forms setup, the user-control
        /// check, the version check, and the sheet and workbook launch conditions. The start
        /// statistic is counted after StartForm, whatever that call showed.
        /// </summary>
        private void doClick()
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.workbook_manager_all_16_64, Localization.strings.ProductNameShort))
                return;

            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.ShowAlways, DisplayModeParameters.Instance, true);

            // Forms are set up with the Excel2016 host style and the Colorful theme, whatever
            // Excel version is running.
            AdxHelper.FormsManager.Initialize(AdxHelper.OfficeHostVersion.Excel2016, AdxHelper.OfficeTheme.Colorful);

            if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
                return;

            if (adxExcelUtils.Application.appVersion == ExcelVersion.adxExcelUndefined)
            {
                // Unlike the startup warning, which reports this assembly's version, this warning
                // uses a fixed version string and the product name from _TalraRen.
                string minVer = "2021.2.0";
                Messages.ShowWarning(AddinImages.workbook_manager_all_16_64, string.Format(Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, minVer), _TalraRen.AddinModule.ProductNameShort);
                return;
            }

            if (LaunchConditions.Check(AddinImages.workbook_manager_all_16_64, Localization.strings.ProductNameShort,
                    LaunchConditions.lcKind.adxLCExcelSheet,
                    LaunchConditions.lcKind.adxLCExcelWorkbook) == LaunchConditions.CheckResult.adxLCUnsatisfied)
                    return;

            StartForm();
            global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.xlWorkbookManager, global::AddIns.Templates.Statistic.IncreaseType.Start);
        }

        /// <summary>
        /// activateTaskPane decides whether anything is shown. On versions newer than 2010, true
        /// opens or reuses the floating form, and false closes and disposes a visible form. On
        /// older versions, the same result is passed to ShowTaskPane together with the docked pane
        /// item.
        /// </summary>
        private void StartForm()
        {
            bool activate = true;
            var activated = activateTaskPane(activate);
            if (adxExcelUtils.Application.appVersion > ExcelVersion.adxExcel2010)
            {
                if (activated)
                {
                    showFindPanel();
                }
                else
                {
                    if (singleForm != null && singleForm.Visible == true)
                    {
                        singleForm.Close();
                        singleForm.Dispose();
                        singleForm = null;
                    }
                }
            }
            else
            {
                enableTaskPane = true;
                XlTaskPanesManager.ShowTaskPane(TaskPaneItem, activated);
            }
        }

        /// <summary>
        /// Keeps one live form. On first use it creates the hook and the form; while a form is
        /// visible it does nothing; a form that is no longer visible is replaced with a new one.
        /// </summary>
        private void showFindPanel()
        {
            if (singleForm == null)
            {
                if (messageHook == null)
                {
                    messageHook = new CallWndProcHook();
                    messageHook.OnMessage += new MessageHandler(onHook_Message);
                }
                singleForm = new WBManagerForm();
                singleForm.Show();
            }
            else
            {
                if (singleForm.Visible == false)
                {
                    singleForm = new WBManagerForm();
                    singleForm.Show();
                }
            }
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, the thread-info check, built from
        /// Consts.GetThreadInfoProperties and the statistic instance, runs only when activate is
        /// true. Its result then becomes the return value.
        /// </summary>
        private bool activateTaskPane(bool activate)
        {
            return activate && 
                new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance());
        }

        /// <summary>
        /// Builds the shared Manage group on the given tab and shortens the tab caption when
        /// DPIUtils asks for short names. It then adds the button through GetRibbonGroup, whose Id
        /// test this group's Id passes.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            ribbonGroup.Shared = true;
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            ribbonGroup.Ribbons = ADXRibbons.adxRibbonExcelWorkbook;
            ribbonGroup.Caption = Localization.ui.adxRibbonGroup1Caption;
            ribbonGroup.ScreenTip = Localization.ui.adxRibbonGroup1Caption;
            ribbonGroup.Id = "TabIxnenexToolbox_GroupManage";
            if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
            {
                tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
            }
            ribbonGroup.Glyph = AddinImages.manage_group;
            GetRibbonGroup(ribbonGroup);
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            // The Id test ties the button to this add-in's group. ribbonCreated stops a second
            // call from replacing ribbonButton1 and attaching another OnClick handler.
            if (!ribbonCreated && group != null && group.Id == "TabIxnenexToolbox_GroupManage")
            {
                ribbonButton1 = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButton1);
                ribbonButton1.Caption = Localization.ui.adxRibbonButton1Caption;
                ribbonButton1.Id = "TabIxnenexToolbox_GroupManage_ButtonWorkbookManager";
                ribbonButton1.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
                ribbonButton1.ScreenTip = Localization.ui.adxRibbonButton1ScreenTip;
                ribbonButton1.SuperTip = Localization.ui.adxRibbonButton1SuperTip;
                ribbonButton1.ImageTransparentColor = Color.Transparent;
                ribbonButton1.Ribbons = ADXRibbons.adxRibbonExcelWorkbook;
                ribbonButton1.OnClick += onRibbonButton_Click;
                ribbonButton1.Glyph = AddinImages.workbook_manager_all_16_64;
                ribbonButton1.KeyTip = "WBM";
                ribbonCreated = true;
            }
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Places the same button inside the box with Id TabIxnenexData_GroupManage_Box1, under
            // its own control Id. Whichever of this method or GetRibbonGroup runs first creates
            // the button, because ribbonCreated is then set.
            if (!ribbonCreated && box != null && box.Id == "TabIxnenexData_GroupManage_Box1")
            {
                ribbonButton1 = new ADXRibbonButton(module.GetContainer());
                box.Controls.Add(ribbonButton1);
                ribbonButton1.Caption = Localization.ui.adxRibbonButton1Caption;
                ribbonButton1.Id = "TabIxnenexData_GroupManage_ButtonWorkbookManager";
                ribbonButton1.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
                ribbonButton1.ScreenTip = Localization.ui.adxRibbonButton1ScreenTip;
                ribbonButton1.SuperTip = Localization.ui.adxRibbonButton1SuperTip;
                ribbonButton1.ImageTransparentColor = Color.Transparent;
                ribbonButton1.Ribbons = ADXRibbons.adxRibbonExcelWorkbook;
                ribbonButton1.OnClick += onRibbonButton_Click;
                ribbonButton1.Glyph = AddinImages.workbook_manager_all_16_64;
                ribbonButton1.KeyTip = "WBM";
                ribbonCreated = true;
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        #endregion
        #region Logger

        public void Undo(string operationId)
        {
        }

        #endregion
        public void EnableButtons(bool enable)
        {
            // The enable argument is ignored; the state always comes from
            // EnableButtonsManager.DisableIxnenexRibbon.
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = !EnableButtonsManager.DisableIxnenexRibbon;
        }
    }
}
