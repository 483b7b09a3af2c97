using System;
using System.Reflection;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.XL;

namespace ObroVik.AddIns.xlRandomFill
{
    /// <summary>Random Fill's part of the suite: its ribbon button opens the pane (after the licence check).</summary>
    internal class AddinManager : IModule
    {
        private static AddinManager instance;
        private static Logger logger;
        private readonly ADXAddinModule module;
        internal readonly ADXExcelAppEvents events;
        private ADXRibbonButton ribbonButton;
        /// <summary>Set while the pane is opened from here; the pane shows itself when it is set.</summary>
        internal bool enableTaskPane;

        internal static bool IsCollection { get { return true; } }

        public static Logger Logger
        {
            // Created on first use and kept for the rest of the session.
            get { return logger ?? (logger = new Logger(Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false)); }
        }

        public static string OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        internal static AddinManager Getinstance() { return instance; }

        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                // The pane may dock only to the left or right.
                return XlTaskPanesManager.GetItem(typeof(TaskPaneRandomFill), item =>
                {
                    item.AllowedDropPositions = ADXExcelAllowedDropPositions.adxAdpLeft | ADXExcelAllowedDropPositions.adxAdpRight;
                    item.Position = ADXExcelTaskPanePosition.adxAtpSystemRange;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                });
            }
        }

        internal AddinManager(IMainModule mainModule)
        {
            // Getinstance returns null until this constructor has run; a later instance replaces
            // an earlier one.
            instance = this;
            // All three resource sets follow the add-in's culture before any ribbon text is read.
            Localization.strings.Culture = Localization.messages.Culture = Localization.ui.Culture = adxAddinUtils.AddinCulture;
            EnableButtonsManager.Add(this);
            events = mainModule.GetEvents();
            module = mainModule.Instance;
        }

        public void GetRibbonTab(ADXRibbonTab tab) { }
        public void GetRibbonGroup(ADXRibbonGroup group) { }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // The button is built once, and only in the box with this Id; every other call
            // returns.
            if (ribbonButton != null || box == null || box.Id != "TabIxnenexTools_GroupTransform_Box3")
                return;
            ribbonButton = new ADXRibbonButton(module.GetContainer());
            box.Controls.Add(ribbonButton);
            ribbonButton.Caption = Localization.ui.adxRibbonButtonRFillCaption;
            ribbonButton.Id = "TabIxnenexTools_GroupTransform_ButtonRandomFill";
            ribbonButton.ScreenTip = Localization.ui.adxRibbonButtonRFillScreenTip;
            ribbonButton.SuperTip = Localization.ui.adxRibbonButtonRFillSuperTip;
            ribbonButton.Glyph = AddinImages.random_generator_all_16_64;
            ribbonButton.Ribbons = ADXRibbons.adxrmExcelWorkbook;
            ribbonButton.OnClick += onRibbonButton_Click;
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule) { }
        public void Undo(string operationId) { }

        void IModule.EnableButtons(bool enable)
        {
            // Nothing to change until the ribbon box has been offered.
            if (ribbonButton != null)
                ribbonButton.Enabled = enable;
        }

        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.random_generator_all_16_64, Localization.strings.ProductNameShort))
                return;
            // Either check failing leaves the pane closed.
            if (!new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                return;
            // Set before showing, since the pane shows itself only while this is set.
            enableTaskPane = true;
            XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
        }
    }
}
