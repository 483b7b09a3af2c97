using System;
using System.Drawing;
using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.RegexTools.Localization;

namespace ObroVik.AddIns.RegexTools
{
    /// <summary>
    /// Regex Tools in the suite: its button in the Text group opens the tool's task pane once the
    /// licence check passes; the pane's page runs the operation through the manager's RegexTools.
    /// </summary>
    internal class AddinManager : IModule
    {
        private static AddinManager instance;
        private static Logger logger;
        private readonly ADXAddinModule module;
        private ADXRibbonButton ribbonButton;
        private RegexTools regexTools;

        internal ADXExcelAppEvents events;
        internal adxRegistry Reg = new adxRegistry();
        /// <summary>Set by the button: the pane shows (and clears it) only when asked.</summary>
        internal bool enableTaskPane;
        /// <summary>The page the pane opens on.</summary>
        internal ProcessAction inRibbon = ProcessAction.RegexTools;

        internal AddinManager(IMainModule mainModule)
        {
            // Getinstance returns the manager built last. The constructor also registers it with
            // EnableButtonsManager, so its button follows the suite's enable and disable calls.
            instance = this;
            EnableButtonsManager.Add(this);
            events = mainModule.GetEvents();
            module = mainModule.Instance;
        }

        internal static AddinManager Getinstance() { return instance; }

        internal ADXAddinModule Module { get { return module; } }

        /// <summary>
        /// The backup option is always off for this tool, whatever is stored.
        /// </summary>
        internal static bool IsAutoBackupEnabled { get { return false; } }

        public static Logger Logger
        {
            get
            {
                // Created on first use and kept for the process. All managers share this one
                // logger under the tab name and the assembly version.
                return logger ?? (logger = new Logger(ui.RegexToolsTabName,
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), true, true, false));
            }
        }

        public static string OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(ui.RegexToolsTabName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        /// <summary>The tool the pane's page runs on the host's Excel.</summary>
        internal RegexTools RegexTools
        {
            // Built once, on first use, for the host application. If the host is not an Excel
            // _Application, the "as" cast gives null and that null goes to the constructor.
            get { return regexTools ?? (regexTools = new RegexTools(module.HostApplication as Microsoft.Office.Interop.Excel._Application)); }
        }

        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof(RegexToolsPane), item =>
                {
                    item.SplitterSize = 6;
                    item.Position = ADXExcelTaskPanePosition.ADXTaskPanePosition_Right;
                    item.IsHiddenStateAllowed = false;
                    item.CloseButton = true;
                });
            }
        }

        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            // If the check refuses, the click does nothing: the page and enableTaskPane keep their
            // earlier values.
            if (!new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                return;
            // Set the page and the flag before showing, since the pane reads them when it appears.
            inRibbon = ProcessAction.RegexTools;
            enableTaskPane = true;
            XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
        }

        public void GetRibbonTab(ADXRibbonTab tab) { }

        public void GetRibbonGroup(ADXRibbonGroup group) { }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Only the box with this id gets the button, and only once: after ribbonButton is set,
            // later calls add nothing.
            if (ribbonButton == null && box != null && box.Id == "TabIxnenexData_GroupText_Box3")
            {
                ribbonButton = new ADXRibbonButton(module.GetContainer());
                box.Controls.Add(ribbonButton);
                ribbonButton.Caption = ui.rbRegexTools;
                ribbonButton.Id = "TabIxnenexData_GroupText_ButtonRegexTools";
                ribbonButton.ScreenTip = ui.rbRegexTools;
                ribbonButton.ImageTransparentColor = Color.Transparent;
                ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButton.Glyph = AddinImages.regex_tools;
                // The handler is attached once, because this block runs only for the first
                // matching box.
                ribbonButton.OnClick += onRibbonButton_Click;
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule) { }

        void IModule.EnableButtons(bool enable)
        {
            // Calls made before the button exists do nothing, so the button starts enabled.
            if (ribbonButton != null)
                ribbonButton.Enabled = enable;
        }

        public void Undo(string operationId) { }
    }
}
