/*
 * Adds a watermark feature to an Excel add-in module. The constructor registers with
 * EnableButtonsManager and subscribes to the host module's startup events. GetRibbonBox adds one
 * ribbon button to a single named box. A click on that button runs a chain of launch checks before
 * it opens the watermark task pane. A static instance and a lazily created registry wrapper and
 * logger are shared with other code. Both startup handlers stop early unless the main module
 * reports user control, and some setup runs only when IsCollection is false.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using global::AddIns.Templates.Statistic;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.XL;
using System.Drawing;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ObroVik.AddIns.xlWatermark
{
    internal class AddinManager: IModule
    {
        private ADXAddinModule module;
        private ADXExcelAppEvents events;
        private adxRegistry _reg;
        static AddinManager instance;
        private ADXRibbonButton ribbonButton1;
        /// <summary>
        /// Set once the button has been added, so later GetRibbonBox calls never add a second one.
        /// </summary>
        private bool ribbonCreated;
        /// <summary>
        /// StartForm sets this to true just before it shows the pane.
        /// </summary>
        internal bool enableTaskPane;
        static Logger logger;

        internal adxRegistry Reg
        {
            get
            {
                // Created on first access and then reused; the wrapper has no fields, and each of
                // its properties reads or writes under OptionsKey.
                if (_reg == null)
                    _reg = new adxRegistry();
                return _reg;
            }
        }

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

        public static Logger Logger
        {
            get
            {
                // Built on first use from the product name and the executing assembly's four-part
                // version string.
                if (logger == null)
                    logger = new Logger(Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);

                return logger;
            }
        }

        internal static AddinManager Getinstance()
        {
            // Returns the most recently constructed manager, or null if the constructor has not
            // run yet.
            return instance;
        }

        /// <summary>
        /// Returns the registry key name under which the add-in options are strored.
        /// </summary>
        public static string OptionsKey
        {
            // Combines the product name with the user settings registry name; every adxRegistry
            // property reads and writes below this key.
            get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        internal ObroVik.MSO.ADXAddinModule Module
        {
            get { return module; }
        }

        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                // The callback fixes how the pane docks and looks: it opens on the right, may dock
                // only left or right, cannot be dragged or hidden, and has a close button and a
                // 6-pixel splitter.
                return XlTaskPanesManager.GetItem(typeof(TaskPaneWatermark2), item =>
                {
                    item.AllowedDropPositions = ADXExcelAllowedDropPositions.edsLeft | ADXExcelAllowedDropPositions.edsRight;
                    item.IsDragDropAllowed = false;
                    item.IsHiddenStateAllowed = false;
                    item.Position = ADXExcelTaskPanePosition.edsRight;
                    item.RegionBorder = ADXRegionBorderStyle.ebsNone;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                });
            }
        }

        internal AddinManager(IMainModule mainModule)
        {
            // Registration and the static instance are set first; the two handlers subscribed
            // below run later, when the module raises its events.
            EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
            module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
        }

        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            // Nothing is set up without user control, and the utility and culture setup below runs
            // only when IsCollection is false.
            if (!((IMainModule)module).GetUserControl())
                return;

            if (!IsCollection)
            {
                adxExcelUtils.Initialize(module.HostApplication as Microsoft.Office.Interop.Excel._Application, module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (!((IMainModule)module).GetUserControl())
                return;

            var hostApplication = module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            if (!IsCollection)
                XlTaskPanesManager.Initialize();

            // The unsupported-version warning needs all four conditions: a host application, user
            // control, non-collection mode and an Excel version classed as Earlier.
            if (hostApplication != null && hostApplication.UserControl && !IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.Earlier)
            {
                var displayedVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Messages.ShowWarning(AddinImages.watermark_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductName, displayedVersion), Localization.strings.ProductNameShort);
            }
        }

        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            doClick();
        }

        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
            // The pane is consulted only after TaskPaneWatermark2 reports that it was created, and
            // the type pattern skips the enable call when the instance is missing or of another
            // type.
            if (TaskPaneWatermark2.WasCreated)
            {
                if (TaskPaneItem.TaskPaneInstance is TaskPaneWatermark2 item)
                    adxUtils.EnableControl(item, enable);
            }
        }

        private void enableButtons(bool enabled)
        {
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = enabled;
        }

        private void doClick()
        {
            // The checks run in this order and any failure ends the click: general launch
            // conditions, thread info, user control, Excel version, sheet protection, then chart
            // and selection embedding.
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.watermark_all_16_64, Localization.strings.ProductNameShort))
                return;

            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.IfNotMatch, DisplayModeParameters.Instance, true); 

            if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
                return;

            if (adxExcelUtils.Application.appVersion == ExcelVersion.Earlier)
            {
                var displayedVersion = "2021.2.0";
                Messages.ShowWarning(AddinImages.watermark_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, displayedVersion), _TalraRen.AddinModule.ProductNameShort);
                return;
            }

            // The cast yields null when the active sheet is not a worksheet, and then the
            // protection check is skipped.
            var sheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            if (sheet != null)
            {
                try
                {
                    if (adxWorksheetUtils.IsProtected(sheet, true, Localization.strings.ProductNameShort, AddinImages.watermark_all_16_64))
                        return;
                }
                finally
                {
                    // Releases the worksheet's COM reference even when the protection check
                    // returns early or throws.
                    Marshal.ReleaseComObject(sheet);
                }
            }

            // Only an explicit No result stops the click; any other result goes on to open the
            // pane.
            if (LaunchConditions.Check(AddinImages.watermark_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.ExcelNoEmbeddingActiveChart, LaunchConditions.lcKind.ExcelNoEmbeddingSelection) == LaunchConditions.CheckResult.No)
                return;

            StartForm();
        }
        private void StartForm()
        {            
            // The activation result is computed before the flag is set, and it is then passed to
            // ShowTaskPane.
            bool isNewTaskPaneSheetActive = activateTaskPane(true);
            enableTaskPane = true;

            XlTaskPanesManager.ShowTaskPane(this.TaskPaneItem, isNewTaskPaneSheetActive);
            global::AddIns.Templates.Statistic.Statistic.Increase((Addin)42, IncreaseType.OpenPane);
        }

        private bool activateTaskPane(bool activate)
        {
            // Short-circuits: a false activate gives false without running any check, and with
            // activate true and IsCollection true the result is whatever the thread-info check
            // returns.
            return activate && (!IsCollection || new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance()));
        }        

        public void GetRibbonTab(ADXRibbonTab tab)
        {
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // GetRibbonBox may be called for many boxes; only the box with this Id receives the
            // button, and ribbonCreated limits it to one.
            if (!ribbonCreated && box != null && box.Id == "TabIxnenexData_GroupManage_Box2")
            {
                // The button is created in the module's container and added to the box before its
                // properties and click handler are set.
                this.ribbonButton1 = new ADXRibbonButton(module.GetContainer());
                box.Controls.Add(this.ribbonButton1);

                this.ribbonButton1.Caption = Localization.ui.adxRibbonButtonWatermarkCaptionR2017;
                this.ribbonButton1.Id = "TabIxnenexData_GroupManage_ButtonWatermarks";
                this.ribbonButton1.Size = ADXRibbonXControlSize.adxRibbonXControlSizeRegular;
                this.ribbonButton1.ScreenTip = Localization.ui.adxRibbonButtonWatermarkScreenTip;
                this.ribbonButton1.SuperTip = Localization.ui.adxRibbonButtonWatermarkSuperTip;
                this.ribbonButton1.ImageTransparentColor = Color.Transparent;
                this.ribbonButton1.Ribbons = ADXRibbons.adxrAllAvailableRibbons;
                this.ribbonButton1.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                this.ribbonButton1.Glyph = AddinImages.watermark_all_16_64;
                this.ribbonButton1.KeyTip = "WTR";

                this.ribbonCreated = true;
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        public void Undo(string operationId)
        {
        }
    }
}
