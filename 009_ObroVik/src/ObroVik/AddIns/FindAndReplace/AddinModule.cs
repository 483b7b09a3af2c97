/*
 * Hosts an Excel add-in that opens an advanced find-and-replace tool from ribbon buttons, command
 * bar buttons, a main-menu entry and a keyboard shortcut. Every entry point runs the same
 * sequence. It refuses when Excel was not started by the user, when the version is unknown, or
 * when a cell is being edited. It then passes a trial check and either shows a floating FindForm
 * (versions above 14) or toggles a task pane (older versions). Excel application events enable or
 * disable all buttons as sheets, windows and workbooks change. On versions above 14, a
 * window-message hook closes the form when no workbook remains and greys out its controls while a
 * cell is edited.
 */
namespace ObroVik.AddIns.FindAndReplace {
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Common.Ads;
    using ObroVik.AddIns.Common.Helpers;
    using ObroVik.AddIns.Common.Windows;
    using ObroVik.AddIns.Common.XL;
    using ObroVik.AddIns.Configurations;
    using ObroVik.AddIns.Registration;
    using ObroVik.AddIns.Templates;
    using ObroVik.MSO;
    using ObroVik.XL;
    using DevExpress.LookAndFeel;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Add-in entry class; COM registration goes through the static register functions below, and
    /// the constructor publishes the instance through CurrentInstance.
    /// </summary>
    [ProgId("adxxlFindAndReplace.Collection.AddinModule"), Guid("149A0094-5F0C-4A35-A7E7-23953455EF1A"), ComVisible(false)]
    public class AddinModule : ADXAddinModule {
        /// <summary>
        /// Floating find window used on versions above 14; it is null before the first show and
        /// after a toggle click closes it, and a hidden one is replaced rather than reused.
        /// </summary>
        internal FindForm singleForm;
        /// <summary>
        /// Created at the end of startup and removed at shutdown; its callback is OnHookMessage.
        /// </summary>
        private WinAPI_AFR.CallWndProcHook messageHook;
        /// <summary>
        /// -1 until the first click; the ribbon handler sets 1, 2 or 3 for the three button Ids and
        /// 0 for any other Id, while the command bar path sets 3 or 0 by Excel version.
        /// </summary>
        internal int inRibbon = -1;
        /// <summary>
        /// Set during startup for versions above 14; it gates both WorkbookClose and the edit
        /// tracking in OnHookMessage.
        /// </summary>
        private bool isOffice2013;

        private ObroVik.MSO.ADXRibbonTab adxRibbonTab;
        private ObroVik.MSO.ADXRibbonGroup adxRibbonGroup1;
        private ObroVik.MSO.ADXRibbonButton adxRibbonButton1;
        private ImageList imageList32;
        private ADXCommandBar adxCommandBar1;
        private ADXCommandBarButton adxCommandBarButton1;
        private ImageList imageList16;
        internal ADXExcelAppEvents adxExcelEvents;
        internal ADXKeyboardShortcut adxKeyboardShortcut1;
        private ADXMainMenu adxMainMenu1;
        private ADXCommandBarPopup adxCommandBarPopup2;
        private ADXCommandBarButton adxCommandBarButton2;
        private DefaultLookAndFeel defaultLookAndFeel1;
        private ADXRibbonButton adxRibbonButton2;
        private ADXRibbonButton adxRibbonButton3;
        private ImageList imgGroup24x24;
        private ImageList imageList48;
        private ImageList imgGroup16x16;
        /// <summary>
        /// Set true only on the task-pane path taken for versions 14 and below.
        /// </summary>
        internal bool enableTaskPane;

        private IContainer components;

        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed module.
        /// </summary>
        public static AddinModule CurrentInstance;
        /// <summary>
        /// Created in AddinStartupComplete from the module's registry key; ActivateShortCut and
        /// CheckStarted dereference it, so neither may run before startup completes.
        /// </summary>
        public adxRegistry Reg;
        /// <summary>
        /// True from the hook's detected start of a cell edit until its matching end, so
        /// DoBeforeCellEdit and DoAfterCellEdit each fire once per edit.
        /// </summary>
        private bool fEditMode;

        public AddinModule()
            : base() {
            InitializeComponent();
            this.RegisterForAllUsers = false;
            // At 144 DPI or more the tab gets a shorter caption; OnRibbonBeforeLoad swaps in
            // larger image lists under the same test.
            if (WinAPI.GetSystemDpi >= 144) {
                adxRibbonTab.Caption = "AB Utilities";
            }
            AddinModule.CurrentInstance = this;
            // Overrides the Shared = true set in InitializeComponent, so it must come after that
            // call.
            this.adxRibbonGroup1.Shared = false;
        }

        private void InitCommandBar() {
            this.adxCommandBar1.CommandBarName = "IxneNex";

            this.adxCommandBarButton1.ControlTag = "{E994E957-1F1B-4E77-B72D-A3EC574F2F5C}";

            this.adxCommandBarPopup2.Caption = "IxneNex";
            this.adxCommandBarPopup2.ControlTag = "IXNENEX.SINGLE.ADDINS.TOOLBAR";
            this.adxCommandBarButton2.ControlTag = "{4365E24C-98E0-4F08-9509-44FF72BECA4F}";
        }

        /// <summary>
        /// Builds every component into the shared container. Only adxRibbonButton3 starts visible,
        /// although all three ribbon buttons share one click handler. Both command bar buttons and
        /// the keyboard shortcut route to adxCommandBarButton1_Click, and NewWorkbook and
        /// WorkbookOpen share one handler.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddinModule));
            this.adxRibbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new ObroVik.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButton1 = new ObroVik.MSO.ADXRibbonButton(this.components);
            this.imageList32 = new ImageList(this.components);
            this.adxRibbonButton2 = new ObroVik.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButton3 = new ObroVik.MSO.ADXRibbonButton(this.components);
            this.imgGroup16x16 = new ImageList(this.components);
            this.imgGroup24x24 = new ImageList(this.components);
            this.adxCommandBar1 = new ObroVik.MSO.ADXCommandBar(this.components);
            this.adxCommandBarButton1 = new ObroVik.MSO.ADXCommandBarButton(this.components);
            this.imageList16 = new ImageList(this.components);
            this.adxExcelEvents = new ObroVik.MSO.ADXExcelAppEvents(this.components);
            this.adxKeyboardShortcut1 = new ObroVik.MSO.ADXKeyboardShortcut(this.components);
            this.adxMainMenu1 = new ObroVik.MSO.ADXMainMenu(this.components);
            this.adxCommandBarPopup2 = new ObroVik.MSO.ADXCommandBarPopup(this.components);
            this.adxCommandBarButton2 = new ObroVik.MSO.ADXCommandBarButton(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.imageList48 = new ImageList(this.components);
            // 
            // adxRibbonTab
            // 
            this.adxRibbonTab.Caption = "Ixnenex Utilities";
            this.adxRibbonTab.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab.Id = "TabIxnenexToolbox";
            this.adxRibbonTab.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonTab.Shared = true;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "Search";
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton1);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton2);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton3);
            this.adxRibbonGroup1.Id = "TabIxnenexToolbox.GroupSearch";
            this.adxRibbonGroup1.Image = 0;
            this.adxRibbonGroup1.ImageList = this.imgGroup16x16;
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonGroup1.Shared = true;
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "Find and Replace1";
            this.adxRibbonButton1.Id = "TabIxnenexToolbox.GroupSearch.ButtonFindandReplace";
            this.adxRibbonButton1.Image = 0;
            this.adxRibbonButton1.ImageList = this.imageList32;
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton1.Pressed = true;
            this.adxRibbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButton1.ScreenTip = "Advanced Find and Replace";
            this.adxRibbonButton1.Size = ObroVik.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButton1.SuperTip = "Search and replace in values, hyperlinks, formulas, and comments in the selection" +
                "";
            this.adxRibbonButton1.Visible = false;
            this.adxRibbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
            // 
            // imageList32
            // 
            this.imageList32.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));
            this.imageList32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList32.Images.SetKeyName(0, "Find-and-Replace.ico");
            this.imageList32.Images.SetKeyName(1, "On-Current-Sheet.ico");
            this.imageList32.Images.SetKeyName(2, "10.Advanced-Find-and-Replace.ico");
            this.imageList32.Images.SetKeyName(3, "F&R-32.png");
            this.imageList32.Images.SetKeyName(4, "On-All-Open-Workbooks.ico");
            this.adxRibbonButton2.Caption = "In This Workbook";
            this.adxRibbonButton2.Id = "TabIxnenexToolbox.GroupSearch.ButtonOnThisWorkbook";
            this.adxRibbonButton2.Image = 1;
            this.adxRibbonButton2.ImageList = this.imageList32;
            this.adxRibbonButton2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton2.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButton2.ScreenTip = "Advanced Find and Replace on Current Sheet";
            this.adxRibbonButton2.Size = ObroVik.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButton2.SuperTip = "Search and replace in values, hyperlinks, formulas, and comments on the current w" +
                "orksheet";
            this.adxRibbonButton2.Visible = false;
            this.adxRibbonButton2.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
            // 
            // adxRibbonButton3
            // 
            this.adxRibbonButton3.Caption = "Find and Replace";
            this.adxRibbonButton3.Id = "TabIxnenexToolbox.GroupSearch.ButtonOnAllOpenWorkbooks";
            this.adxRibbonButton3.Image = 2;
            this.adxRibbonButton3.ImageList = this.imageList32;
            this.adxRibbonButton3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton3.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButton3.ScreenTip = "Advanced Find and Replace on All Open Workbooks";
            this.adxRibbonButton3.Size = ObroVik.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButton3.SuperTip = "Search and replace in values, hyperlinks, formulas, and comments in all open work" +
                "books";
            this.adxRibbonButton3.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
            // 
            // imgGroup16x16
            // 
            this.imgGroup16x16.ImageStream = ((ImageListStreamer)(resources.GetObject("imgGroup16x16.ImageStream")));
            this.imgGroup16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgGroup16x16.Images.SetKeyName(0, "Search 16x16.png");
            // 
            // imgGroup24x24
            // 
            this.imgGroup24x24.ImageStream = ((ImageListStreamer)(resources.GetObject("imgGroup24x24.ImageStream")));
            this.imgGroup24x24.TransparentColor = System.Drawing.Color.Transparent;
            this.imgGroup24x24.Images.SetKeyName(0, "Search 24x24.png");
            // 
            // adxCommandBar1
            // 
            this.adxCommandBar1.CommandBarName = "IxneNex.com";
            this.adxCommandBar1.CommandBarTag = "fb197581-0eaa-457c-a4d7-acefe7211fac";
            this.adxCommandBar1.Controls.Add(this.adxCommandBarButton1);
            this.adxCommandBar1.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCommandBar1.UpdateCounter = 19;
            // 
            // adxCommandBarButton1
            // 
            this.adxCommandBarButton1.Caption = "Advanced Find and Replace";
            this.adxCommandBarButton1.ControlTag = "affa94b8-e694-4ff3-8a0b-aa1f0c063940";
            this.adxCommandBarButton1.Image = 0;
            this.adxCommandBarButton1.ImageList = this.imageList16;
            this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.adxCommandBarButton1.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.adxCommandBarButton1.UpdateCounter = 48;
            this.adxCommandBarButton1.Click += new ObroVik.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // imageList16
            // 
            this.imageList16.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "F&R-16.bmp");
            // 
            // adxExcelEvents
            // 
            this.adxExcelEvents.NewWorkbook += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookOpen);
            this.adxExcelEvents.SheetActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
            this.adxExcelEvents.SheetDeactivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
            this.adxExcelEvents.WorkbookOpen += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookOpen);
            this.adxExcelEvents.WindowDeactivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowDeactivate);
            // 
            // adxKeyboardShortcut1
            // 
            this.adxKeyboardShortcut1.Enabled = false;
            this.adxKeyboardShortcut1.ShortcutText = "Ctrl+F";
            this.adxKeyboardShortcut1.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxKeyboardShortcut1.Action += new ObroVik.MSO.ADXAction_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // adxMainMenu1
            // 
            this.adxMainMenu1.CommandBarName = "Worksheet Menu Bar";
            this.adxMainMenu1.CommandBarTag = "3511c672-67e0-4464-988e-5fd99a539e04";
            this.adxMainMenu1.Controls.Add(this.adxCommandBarPopup2);
            this.adxMainMenu1.SupportedApp = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxMainMenu1.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxMainMenu1.UpdateCounter = 10;
            // 
            // adxCommandBarPopup2
            // 
            this.adxCommandBarPopup2.AfterID = 30010;
            this.adxCommandBarPopup2.Caption = "IxneNex.com";
            this.adxCommandBarPopup2.Controls.Add(this.adxCommandBarButton2);
            this.adxCommandBarPopup2.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.adxCommandBarPopup2.UpdateCounter = 2;
            // 
            // adxCommandBarButton2
            // 
            this.adxCommandBarButton2.Caption = "Advanced Find and Replace for Excel";
            this.adxCommandBarButton2.ControlTag = "bd38074b-e118-4063-9999-ac96698024f1";
            this.adxCommandBarButton2.Image = 0;
            this.adxCommandBarButton2.ImageList = this.imageList16;
            this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.adxCommandBarButton2.State = ObroVik.MSO.ADXMsoButtonState.adxMsoButtonDown;
            this.adxCommandBarButton2.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButton2.UpdateCounter = 10;
            this.adxCommandBarButton2.Click += new ObroVik.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            // 
            // imageList48
            // 
            this.imageList48.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList48.ImageStream")));
            this.imageList48.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList48.Images.SetKeyName(0, "10.Advanced-Find-and-Replace.ico");
            this.imageList48.Images.SetKeyName(1, "10.Advanced-Find-and-Replace.ico");
            this.imageList48.Images.SetKeyName(2, "10.Advanced-Find-and-Replace.ico");
            // 
            // AddinModule
            // 
            this.AddinName = "IxneNex.com Advanced Find and Replace for Microsoft Excel";
            this.HandleShortcuts = true;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AddinBeginShutdown += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OnRibbonBeforeLoad += new ObroVik.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);
            this.OfficeColorSchemeChanged += new ObroVik.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
        }

        /// <summary>
        /// Creates the container on demand, so callers get a non-null container even before
        /// InitializeComponent has run.
        /// </summary>
        public override IContainer GetContainer() {
            if (this.components == null) {
                this.components = new Container();
            }
            return this.components;
        }

        /// <summary>
        /// Runs when the assembly is registered for COM and hands the work to the base class
        /// helper.
        /// </summary>
        [ComRegisterFunction]
        public static void AddinRegister(Type t) {
            ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// Counterpart run on COM unregistration.
        /// </summary>
        [ComUnregisterFunction]
        public static void AddinUnregister(Type t) {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls() {
            base.UninstallControls();
        }

        /// <summary>
        /// Task pane descriptor for FindTaskPane. The delegate makes it dockable left or right,
        /// starting on the right, with a close button and no hidden state. It is shown or hidden
        /// only on versions 14 and below.
        /// </summary>
        ADXExcelTaskPanesCollectionItem TaskPaneItem {
            get {
                return XlTaskPanesManager.GetItem(typeof(FindTaskPane), delegate(ADXExcelTaskPanesCollectionItem item) {
                    item.AllowedDropPositions = ADXExcelAllowedDropPositions.Left | ADXExcelAllowedDropPositions.Right;
                    item.IsDragDropAllowed = true;
                    item.IsHiddenStateAllowed = false;
                    item.Position = ADXExcelTaskPanePosition.Right;
                    item.RegionBorder = ADXRegionBorderStyle.None;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                });
            }
        }

        /// <summary>
        /// Null when the host object is not an Excel application, because the cast uses as.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp {
            get {
                return HostApplication as Microsoft.Office.Interop.Excel._Application;
            }
        }

        /// <summary>
        /// Flips Interactive and flips it back, leaving it as it was when both assignments succeed.
        /// Any exception from either assignment is treated as the user editing a cell: a warning is
        /// shown and true is returned.
        /// </summary>
        bool IsEditingCell {
            get {
                try {
                    ExcelApp.Interactive = !ExcelApp.Interactive;
                    ExcelApp.Interactive = !ExcelApp.Interactive;
                    return false;
                }
                catch {
                    MessageBox.Show("Please make sure you are not editing a cell before starting the add-in.", "Advanced Find and Replace for Microsoft Excel",
                                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return true;
            }
        }

        /// <summary>
        /// Shared handler for the three ribbon buttons. For example, clicking the
        /// ButtonOnAllOpenWorkbooks button sets inRibbon to 3. On version 15 with one workbook open
        /// and an activated copy, ActivateTaskPane returns true and ShowFindForm runs.
        /// </summary>
        private void adxRibbonButton1_OnClick(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
            // UserControl false means Excel was not started by the user, which is the case the
            // message names.
            if (this.ExcelApp.UserControl == false) {
                DevExpress.XtraEditors.XtraMessageBox.Show("Sorry, the add-in cannot be run because Excel was started from a different program.", "Advanced Find and Replace for Microsoft Excel",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The finally block below resets the cursor to default on every exit, including each
            // early return.
            if (this.ExcelApp != null) {
                this.ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlWait;
            }
            try {
                switch (control.Id) {
                    case "TabIxnenexToolbox.GroupSearch.ButtonFindandReplace":
                        this.inRibbon = 1;
                        break;
                    case "TabIxnenexToolbox.GroupSearch.ButtonOnThisWorkbook":
                        this.inRibbon = 2;
                        break;
                    case "TabIxnenexToolbox.GroupSearch.ButtonOnAllOpenWorkbooks":
                        this.inRibbon = 3;
                        break;
                    default:
                        this.inRibbon = 0;
                        break;
                }
                // Unknown version: all three ribbon buttons are unpressed and an
                // unsupported-version message is shown before any form or pane is touched.
                if (adxExcelUtils.Application.appVersion == ExcelVersion.UnknownExcelVersion) {
                    adxRibbonButton1.Pressed = false;
                    adxRibbonButton2.Pressed = false;
                    adxRibbonButton3.Pressed = false;
                    string version = "2013.2.0";
                    DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
                        "\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", version),
                                        "Advanced Find and Replace for Microsoft Excel",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // IsEditingCell has already shown its own warning, so this return is silent.
                if (IsEditingCell) {
                    return;
                }
                bool activate = true;
                // False means no workbook is open or the trial prompt was declined; on versions
                // above 14 that closes and disposes a visible form instead of opening one.
                bool bShow = ActivateTaskPane(activate);
                // Versions above 14 use the floating FindForm; older versions show or hide the
                // task pane according to bShow.
                if ((int)adxExcelUtils.Application.appVersion > 14) {
                    if (bShow) {
                        this.ShowFindForm();
                    } else {
                        if (this.singleForm == null ||
                            !this.singleForm.Visible) {
                            return;
                        }
                        this.singleForm.Close();
                        this.singleForm.Dispose();
                        this.singleForm = null;
                    }
                } else {
                    this.enableTaskPane = true;
                    XlTaskPanesManager.ShowTaskPane(TaskPaneItem, bShow);
                }
            }
            finally {
                this.ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
            }
        }

        /// <summary>
        /// Handler for both command bar buttons and the keyboard shortcut. It follows the ribbon
        /// handler's steps, with three differences. It sets the WinForms cursor instead of Excel's,
        /// leaves ribbon pressed states alone on an unknown version, and picks inRibbon from the
        /// version instead of a control Id.
        /// </summary>
        private void adxCommandBarButton1_Click(object sender) {
            if (this.ExcelApp.UserControl == false) {
                DevExpress.XtraEditors.XtraMessageBox.Show("Sorry, the add-in cannot be run because Excel was started from a different program.", "Advanced Find and Replace for Microsoft Excel",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            try {
                if (adxExcelUtils.Application.appVersion == ExcelVersion.UnknownExcelVersion) {
                    string version = "2013.2.0";
                    DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
                        "\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", version),
                                             "Advanced Find and Replace for Microsoft Excel",
                                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if ((int)adxExcelUtils.Application.appVersion > 14) {
                    this.inRibbon = 3;
                } else {
                    this.inRibbon = 0;
                }
                if (IsEditingCell) {
                    return;
                }
                bool activate = true;
                bool bShow = ActivateTaskPane(activate);
                if ((int)adxExcelUtils.Application.appVersion > 14) {
                    if (bShow) {
                        this.ShowFindForm();
                    } else {
                        if (this.singleForm == null ||
                            !this.singleForm.Visible) {
                            return;
                        }
                        this.singleForm.Close();
                        this.singleForm.Dispose();
                        this.singleForm = null;
                    }
                } else {
                    this.enableTaskPane = true;
                    XlTaskPanesManager.ShowTaskPane(TaskPaneItem, bShow);
                }
            }
            finally {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Initialises the forms manager for Excel with the colorful theme; AddinFinalize disposes
        /// the same instance.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e) {
            AdxHelper.FormsManager.Initialize(AdxHelper.OfficeHostVersion.VersionExcel, AdxHelper.OfficeTheme.Colorful);
        }

        private void AddinModule_AddinFinalize(object sender, EventArgs e) {
            AdxHelper.FormsManager.GetInstance().Dispose();
        }

        /// <summary>
        /// 0 disables the shortcut, 1 enables Ctrl+F and 2 enables Ctrl+Alt+F; any other value
        /// leaves the shortcut as it is. The value is written to Reg in every case, so Reg must
        /// already exist.
        /// </summary>
        internal void ActivateShortCut(short AState) {
            switch (AState) {
                case 0:
                    this.adxKeyboardShortcut1.Enabled = false;
                    break;
                case 1:
                    this.adxKeyboardShortcut1.Enabled = true;
                    this.adxKeyboardShortcut1.ShortcutText = "Ctrl+F";
                    break;
                case 2:
                    this.adxKeyboardShortcut1.Enabled = true;
                    this.adxKeyboardShortcut1.ShortcutText = "Ctrl+Alt+F";
                    break;
            }
            this.Reg.chUseShortCut = AState;
        }

        private bool ActivateTaskPane(bool Activate) {
            // With no workbook open, the method returns false without any trial check.
            if (Activate && this.ExcelApp.Workbooks.Count > 0) {
                using (var thr = new AdxThreadInfo()) {
                    if (thr != null) {
                        // Activated copies, and trial copies with more than 30 days left, return
                        // true at once; every other case is decided by ShowTrialOrSpecialOffer.
                        if (!thr.ActivatedVersion && thr.TrialDays <= 30) {
                            RegistryKey key = null;
                            try {
                                // CreateSubKey opens or creates the key; any failure leaves key
                                // null, and the next step then falls back to the plain trial form.
                                key = Registry.CurrentUser.CreateSubKey("Software\\Add-in Express\\Ultimate Suite for Microsoft Excel");
                            }
                            catch  {
                                key = null;
                            }
                            return ShowTrialOrSpecialOffer(thr, key);
                        }
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Chooses the prompt by days left. With a null key or TrialDays of 0 or less, it shows the
        /// trial form and returns true only on OK. 1 to 3 days runs specialOffer and returns true,
        /// 4 to 5 days shows the trial form on every call, 6 to 10 days uses a call counter, and 11
        /// or more prompts once per day.
        /// </summary>
        private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, RegistryKey key) {
            if (key != null && thr.TrialDays > 0) {
                if (thr.TrialDays <= 10) {
                    if (thr.TrialDays <= 3) {
                        specialOffer.Execute();
                        return true;
                    }
                    // StartsCount values 0 to 3 are incremented; at 4, specialOffer runs and the
                    // count resets to 0, so it runs on every fifth call. The result is true either
                    // way.
                    if (thr.TrialDays > 5) {
                        int num = Convert.ToInt32(key.GetValue("StartsCount", 0));
                        if (num >= 4) {
                            specialOffer.Execute();
                            num = 0;
                        } else {
                            num++;
                        }
                        key.SetValue("StartsCount", num, RegistryValueKind.DWord);
                        return true;
                    }
                    return (thr.ShowTrialForm() == DialogResult.OK);
                }
                // A missing date, or a stored date other than today, shows the trial form. Today
                // is saved only on OK, so declining prompts again on the next call. The invariant
                // culture is used both for writing and for parsing, so the stored date compares
                // correctly.
                if (key.GetValue("StartedDate") == null ||
                    (Convert.ToDateTime(key.GetValue("StartedDate", DateTime.Today),
                                        System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat) != DateTime.Today)) {
                    if (thr.ShowTrialForm() == DialogResult.OK) {
                        key.SetValue("StartedDate",
                                     DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat),
                                     RegistryValueKind.String);
                        return true;
                    }
                    return false;
                }
                return true;
            }
            return thr.ShowTrialForm() == DialogResult.OK;
        }

        /// <summary>
        /// Keeps the three ribbon buttons and both command bar buttons in the same pressed or
        /// released state.
        /// </summary>
        internal void ChangeButtonsState(bool APressed) {
            if (APressed) {
                this.adxRibbonButton1.Pressed = true;
                this.adxRibbonButton2.Pressed = true;
                this.adxRibbonButton3.Pressed = true;
                this.adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonDown;
                this.adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonDown;
            } else {
                this.adxRibbonButton1.Pressed = false;
                this.adxRibbonButton2.Pressed = false;
                this.adxRibbonButton3.Pressed = false;
                this.adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                this.adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
            }
        }

        /// <summary>
        /// Disabling also releases every button and, on versions 14 and below, hides the task pane;
        /// enabling leaves the pressed state unchanged.
        /// </summary>
        private void EnableButtons(bool AEnabled) {
            if (!AEnabled) {
                ChangeButtonsState(AEnabled);
                if ((int)adxExcelUtils.Application.appVersion <= 14) {
                    XlTaskPanesManager.ShowTaskPane(TaskPaneItem, false);
                }
            }
            adxRibbonButton1.Enabled = AEnabled;
            adxRibbonButton2.Enabled = AEnabled;
            adxRibbonButton3.Enabled = AEnabled;
            if (adxCommandBarButton1 != null) {
                adxCommandBarButton1.Enabled = AEnabled;
            }
            if (adxCommandBarButton2 != null) {
                adxCommandBarButton2.Enabled = AEnabled;
            }
        }

        /// <summary>
        /// Buttons are enabled only when the activated sheet passes adxWorksheetUtils.IsWorksheet;
        /// a null sheet or automation-started Excel returns early with no change.
        /// </summary>
        private void adxExcelEvents_SheetActivate(object sender, object hostObj) {
            if ((ExcelApp == null) || hostObj == null || (ExcelApp.UserControl == false)) return;

            if (hostObj != null) {
                EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
            } else {
                EnableButtons(true);
            }
        }

        private void adxExcelEvents_SheetDeactivate(object sender, object hostObj) {
            if ((ExcelApp == null) || (ExcelApp.UserControl == false)) return;

            // ActiveSheet yields a COM reference, released in the finally block once the check is
            // done.
            var wrkSheet = ExcelApp.ActiveSheet;
            if (wrkSheet != null) {
                try {
                    EnableButtons(adxWorksheetUtils.IsWorksheet(wrkSheet));
                }
                finally {
                    adxUtils.ReleaseComObject(wrkSheet);
                }
            } else {
                EnableButtons(true);
            }
        }

        /// <summary>
        /// With one workbook or none in the collection, deactivating a window disables every
        /// button; with more, the state is left alone. The collection reference is released
        /// afterwards.
        /// </summary>
        private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window) {
            if ((ExcelApp == null) || (ExcelApp.UserControl == false)) return;
            var workbooks = ExcelApp.Workbooks;
            if (workbooks != null) {
                try {
                    if (workbooks.Count <= 1) {
                        EnableButtons(false);
                    }
                }
                finally {
                    Marshal.ReleaseComObject(workbooks);
                }
            }
        }

        /// <summary>
        /// Bound to both NewWorkbook and WorkbookOpen, it re-enables buttons that WindowDeactivate
        /// may have disabled.
        /// </summary>
        private void adxExcelEvents_WorkbookOpen(object sender, object hostObj) {
            if ((ExcelApp == null) || (ExcelApp.UserControl == false)) return;
            EnableButtons(true);
        }

        /// <summary>
        /// Unsubscribes before disposing and then clears the field, so a repeat call does nothing.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e) {
            if (this.messageHook != null) {
                this.messageHook.OnMessage -= new WinAPI_AFR.MessageHandler(this.OnHookMessage);
                this.messageHook.Dispose();
                this.messageHook = null;
            }
        }

        private void ShowHelpAbout() { }

        /// <summary>
        /// Creates and shows a new FindForm unless one is already visible; a hidden form is
        /// replaced by a fresh one. FillSecondRange is called only after Show.
        /// </summary>
        private void ShowFindForm() {
            if (this.singleForm == null) {
                this.singleForm = new FindForm();
                this.singleForm.Show();
                this.singleForm.findAppForm.FillSecondRange();
            } else {
                if (this.singleForm.Visible == true) {
                    return;
                }
                this.singleForm = new FindForm();
                this.singleForm.Show();
                this.singleForm.findAppForm.FillSecondRange();
            }
        }

        /// <summary>
        /// Opens the key writable. If Started is missing or 0, it runs action once and then stores
        /// 1, so later starts skip the action. When the key is absent or cannot be opened, nothing
        /// runs and Reg.FirstStart keeps its value.
        /// </summary>
        private void CheckStarted(Action<object> action) {
            RegistryKey key = null;
            try {
                key = Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Ultimate Suite for Microsoft Excel", true);
            }
            catch  {
                key = null;
            }
            if (key != null) {
                if ((key.GetValue("Started") == null) || (Convert.ToInt32(key.GetValue("Started")) == 0)) {
                    if (action != null) {
                        action(null);
                    }
                    key.SetValue("Started", 1, RegistryValueKind.DWord);
                }
                this.Reg.FirstStart = false;
            }
        }

        /// <summary>
        /// Reg is created first because ActivateShortCut and ChangeButtonsState read it. On an
        /// unknown version the buttons are released, the unsupported message appears only on the
        /// first start through CheckStarted, and the method returns before the shortcut and hook
        /// are set up.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e) {
            this.Reg = new adxRegistry(base.RegistryKey);
            this.EnableButtons(true);
            if (adxExcelUtils.Application.appVersion == ExcelVersion.UnknownExcelVersion) {
                this.adxRibbonButton1.Pressed = false;
                this.adxRibbonButton2.Pressed = false;
                this.adxRibbonButton3.Pressed = false;
                this.adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                this.adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                CheckStarted(delegate(object obj) {
                    string version = "2013.2.0";
                    DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
                        "\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", version),
                                           "Advanced Find and Replace for Microsoft Excel",
                                           MessageBoxButtons.OK,
                                           MessageBoxIcon.Warning);
                });
                return;
            }

            if ((int)adxExcelUtils.Application.appVersion > 14) {
                this.isOffice2013 = true;
            }
            // The shortcut starts disabled; the stored choice turns it on or leaves it off.
            this.ActivateShortCut((short)this.Reg.chUseShortCut);
            // The stored PanelVisible flag restores the pressed state of every button.
            this.ChangeButtonsState(this.Reg.PanelVisible);
            this.ShowHelpAbout();

            // Installed last, after isOffice2013 is settled, because OnHookMessage reads that
            // flag.
            this.messageHook = new WinAPI_AFR.CallWndProcHook();
            this.messageHook.OnMessage += new WinAPI_AFR.MessageHandler(this.OnHookMessage);
        }

        /// <summary>
        /// Returns IntPtr.Zero for every message, so the hook only observes. WM_DESTROY of an
        /// "EXCEL7" window counts as a workbook window closing. The edit-mode tracking below runs
        /// only when isOffice2013 is set.
        /// </summary>
        IntPtr OnHookMessage(Message msg) {
            if ((this.ExcelApp == null)) {
                return IntPtr.Zero;
            }
            // The destroyed window's class name is compared against both EXCEL7 and EXCEL=, which
            // lead to WorkbookClose and WorkbookRefresh respectively.
            if (msg.Msg == (int)WinAPI.WindowsMessages.WM_DESTROY) {
                if (WinAPI_AFR.GetWindowClassName(msg.HWnd) == "EXCEL7") {
                    this.WorkbookClose();
                }
                if (WinAPI_AFR.GetWindowClassName(msg.HWnd) == "EXCEL=") {
                    this.WorkbookRefresh();
                }
            }
            if (this.isOffice2013) {
                // Message 7 starts an edit when none is in progress, in two cases. One is wParam
                // naming an EXCEL7 window with an EXCEL6 target; the other is an EXCEL< target,
                // whatever wParam is, because && binds tighter than ||.
                if ((msg.Msg == 7) && (this.fEditMode == false)) {
                    if (WinAPI_AFR.GetWindowClassName(msg.WParam) == "EXCEL7" && WinAPI_AFR.GetWindowClassName(msg.HWnd) == "EXCEL6" ||
                        WinAPI_AFR.GetWindowClassName(msg.HWnd) == "EXCEL<") {
                        this.DoBeforeCellEdit();
                        this.fEditMode = true;
                    }
                }
                // Message 8 ends the edit only while fEditMode is set, when wParam names an EXCEL7
                // window and the target is EXCEL6, EXCEL< or XLMAIN.
                if ((msg.Msg == 8) && this.fEditMode && (WinAPI_AFR.GetWindowClassName(msg.WParam) == "EXCEL7") &&
                    (WinAPI_AFR.GetWindowClassName(msg.HWnd) == "EXCEL6" || WinAPI_AFR.GetWindowClassName(msg.HWnd) == "EXCEL<" || WinAPI_AFR.GetWindowClassName(msg.HWnd) == "XLMAIN")) {
                    this.DoAfterCellEdit();
                    this.fEditMode = false;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Disables the find form's controls, but only while the form is visible; DoAfterCellEdit
        /// re-enables them under the same condition.
        /// </summary>
        private void DoBeforeCellEdit() {
            if (this.singleForm != null &&
                this.singleForm.Visible == true) {
                if (this.singleForm.findAppForm != null) {
                    this.singleForm.findAppForm.EnableControl(this.singleForm.findAppForm, false);
                }
            }
        }

        private void DoAfterCellEdit() {
            if (this.singleForm != null &&
                this.singleForm.Visible == true) {
                if (this.singleForm.findAppForm != null) {
                    this.singleForm.findAppForm.EnableControl(this.singleForm.findAppForm, true);
                }
            }
        }

        /// <summary>
        /// On versions above 14, closes a visible find form once the Workbooks count reaches zero.
        /// </summary>
        private void WorkbookClose() {
            if ((this.ExcelApp == null)) {
                return;
            }
            // on Excel 2013
            if (this.isOffice2013) {
                if (this.singleForm == null || this.singleForm.Visible == false) {
                    return;
                }
                if (this.ExcelApp.Workbooks.Count == 0) {
                    this.singleForm.Close();
                }
            }
        }

        private void WorkbookRefresh() {
            if ((this.ExcelApp == null) || (ExcelApp.UserControl == false)) {
                return;
            }
        }

        void xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e) {
            e.Cancel = true;
        }

        private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme) {
            this.ChangeSkinStyle(theme);
        }

        /// <summary>
        /// Versions above 14 ignore the theme and use a fixed skin; older versions map the Office
        /// color scheme to a skin name through adxSkinUtils.
        /// </summary>
        public void ChangeSkinStyle(OfficeColorScheme theme) {
            if ((int)adxExcelUtils.Application.appVersion > 14) {
                UserLookAndFeel.Default.SetSkinStyle("Ixnenex_MetroXL");
            } else {
                UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
            }
        }

        /// <summary>
        /// At 144 DPI or more, the large button and the group switch to the imageList48 and
        /// imgGroup24x24 lists before the ribbon loads.
        /// </summary>
        private void AddinModule_OnRibbonBeforeLoad(object sender, ADXRibbonBeforeLoadEventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                if (WinAPI.GetSystemDpi >= 144) {
                    this.adxRibbonButton3.ImageList = imageList48;
                    this.adxRibbonGroup1.ImageList = imgGroup24x24;
                }
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }


    }

}
