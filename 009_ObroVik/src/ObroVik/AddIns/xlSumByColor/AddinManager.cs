/*
 * Adds two color-summing commands to Excel's ribbon and keeps the data types their results pass
 * through. AddinManager hooks the host module's lifecycle events in its constructor, builds the
 * ribbon buttons in one of two layouts, and sends each click through launch checks to a controller
 * that is created on first use. The ribbonCreated flag lets only the first matching GetRibbonGroup
 * or GetRibbonBox call build controls; both layouts and enableButtons share the same two button
 * fields. SumByColorArrayResult holds parallel background and font statistics loaded from a
 * 24-element array, and TotalItem subclasses accumulate a running sum or count.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using officePSA = Microsoft.Office.Core;
using office = Microsoft.Office.Core;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.Versioning;
using Microsoft.Win32;

using ObroVik.AddIns.Common;

using _TalraRen;

using ObroVik.AddIns.XL;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.MSO;

namespace ObroVik.AddIns.xlSumByColor
{
    /// <summary>
    /// Registers itself with EnableButtonsManager and publishes itself through a static field, so
    /// Getinstance returns the most recently constructed manager.
    /// </summary>
    internal class AddinManager : IModule
    {
        /// <summary>
        /// Fixed at true; the value is passed to the Logger and to every AdxThreadInfoCheck built
        /// by the ribbon paths.
        /// </summary>
        internal static bool IsCollection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Fixed answer decided in code rather than read from settings.
        /// </summary>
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

        #region ObroVik Object's members
        /// <summary>
        /// Host module from mainModule.Instance; it supplies the container for every ribbon
        /// control, the window handle for the DPI test, and is cast to IMainModule in the lifecycle
        /// handlers.
        /// </summary>
        private ADXAddinModule module;
        /// <summary>
        /// Excel application events from mainModule.GetEvents(); handed to both controllers and
        /// used for the window and sheet subscriptions.
        /// </summary>
        internal ADXExcelAppEvents events;
        #endregion

        #region Private Members
        /// <summary>
        /// Reassigned by each constructor call; stays null until the first AddinManager exists.
        /// </summary>
        private static AddinManager instance;
        /// <summary>
        /// Both controllers stay null until their first ribbon action and are then reused for the
        /// rest of the session.
        /// </summary>
        internal SumAllColors.sbcController sumAllColorsController;
        internal SumOnlyOneColor.sbcController sumOnlyOneColorController;
        #endregion

        #region Ribbon Components
        /// <summary>
        /// Assigned by GetRibbonGroup or GetRibbonBox, whichever builds first; enableButtons checks
        /// for null because neither may have run yet.
        /// </summary>
        private ADXRibbonButton sumAllColorsRibbonButton;
        private ADXRibbonButton sumOneColorRibbonButton;
        private ADXRibbonGroup ribbonGroup;
        /// <summary>
        /// Set only by the box layout, so it stays null when the buttons live in their own group.
        /// </summary>
        private ADXRibbonMenu ribbonMenu1;
        /// <summary>
        /// Becomes true after either layout builds its buttons; later calls to both builders then
        /// do nothing, which stops duplicate controls from being added.
        /// </summary>
        private bool ribbonCreated;
        #endregion

        #region Logger
        private static ObroVik.AddIns.Common.Logger logger;
        /// <summary>
        /// Built on first read from the product name, the executing assembly's version,
        /// IsCollection and two fixed flags; every later read returns that same object.
        /// </summary>
        public static ObroVik.AddIns.Common.Logger Logger
        {
            get
            {
                if (logger == null)
                    logger = new ObroVik.AddIns.Common.Logger(Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);

                return logger;
            }
        }
        #endregion

        #region Other Members
        /// <summary>
        /// Returns the last manager constructed, or null if none has been constructed.
        /// </summary>
        internal static AddinManager Getinstance()
        {
            return instance;
        }
        /// <summary>
        /// Recomputed on every read from the product name and the user-settings name, so changes to
        /// either take effect without restarting.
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
        #endregion

        /// <summary>
        /// The fields are set before the three lifecycle handlers are attached, so those handlers
        /// always find events and module already assigned.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            EnableButtonsManager.Add(this);
            instance = this; // Save the singleton instance to be used in the other parts of code
            this.events = mainModule.GetEvents();
            this.module = mainModule.Instance;
            this.module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
            this.module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
            this.module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
        }

        #region Private Members
        /// <summary>
        /// Lazy creation; the controller receives module and events, which the constructor has
        /// already set.
        /// </summary>
        private void sumAllColorsInitModelAndController()
        {
            if (this.sumAllColorsController == null)
            {
                this.sumAllColorsController = new SumAllColors.sbcController(module, events);
            }
        }

        private void sumOnlyOneColorInitModelAndController()
        {
            if (this.sumOnlyOneColorController == null)
            {
                this.sumOnlyOneColorController = new SumOnlyOneColor.sbcController(module, events);
            }
        }

        /// <summary>
        /// formResult stays Cancel unless the thread-info check returns true; the info object is
        /// disposed before the controller runs.
        /// </summary>
        private void doSumAllColorsViaRibbon()
        {
            DialogResult formResult = DialogResult.Cancel;
            var xlChecker = new AdxThreadInfoCheck(IsCollection);
            using (var info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                if (xlChecker.Execute(info))
                    formResult = DialogResult.OK;

            if (formResult == DialogResult.OK)
            {
                sumAllColorsInitModelAndController();
                if (this.sumAllColorsController != null)
                {
                    this.sumAllColorsController.DoSumAllColorsViaRibbon();
                }
            }
        }
        /// <summary>
        /// Same gate as the parameterless overload, but it enables the task pane and passes the
        /// chosen color option to the controller.
        /// </summary>
        private void doSumAllColorsViaRibbon(SelectColorOptions options)
        {
            DialogResult formResult = DialogResult.Cancel;
            var xlChecker = new AdxThreadInfoCheck(IsCollection);
            using (var info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                if (xlChecker.Execute(info))
                    formResult = DialogResult.OK;

            if (formResult == DialogResult.OK)
            {
                sumAllColorsInitModelAndController();
                if (this.sumAllColorsController != null)
                {
                    this.sumAllColorsController.enableTaskPane = true;
                    this.sumAllColorsController.DoSumAllColorsViaRibbon(options);
                }
            }
        }
        /// <summary>Returns true when the caller should stop: the suite's start checks refused.</summary>
        internal static bool LaunchConditionsCheck()
        {
            // CheckBeforeStartAnyAddin returns true to proceed, so it is negated here; the
            // all-colors image is shown whichever feature calls.
            return !LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.sum_all_colors_all_16_64, Localization.strings.ProductNameShort);
        }
        /// <summary>
        /// Returns true only when the caller should stop. Excel version 12 and earlier (Excel 2007
        /// and older) may show a warning; later versions, or a stored flag set to false, return
        /// false at once.
        /// </summary>
        internal static bool BreakWhenExcel2007FormatConditionWarning()
        {
            if ((int)adxExcelUtils.Application.appVersion <= 12)
            {
                adxRegistry reg = new adxRegistry();
                if (reg.ShowConditionFormattingIsNotSupportedIn2007)
                {
                    // Always starts false, since this branch runs only while the flag is true;
                    // ShowWarning can change it through the ref argument.
                    bool Cancel = !reg.ShowConditionFormattingIsNotSupportedIn2007;
                    var res = adxExcelWarnings.ShowWarning(null, AddinImages.sum_all_colors_all_16_64, Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel, messages.MessageDoesNotCalculateConditionallyFormattedCellsInExcel2007, ref Cancel);
                    // Stores the negation: if ShowWarning sets Cancel to true, the flag becomes
                    // false and later calls skip the dialog. The flag is saved before the result
                    // is checked, so it is kept even when the user then cancels.
                    reg.ShowConditionFormattingIsNotSupportedIn2007 = !Cancel;
                    if (res != DialogResult.OK)
                        return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Opens the one-color pane instead of running a sum right away.
        /// </summary>
        private void doSumOneColorViaRibbon()
        {
            DialogResult formResult = DialogResult.Cancel;
            var xlChecker = new AdxThreadInfoCheck(IsCollection);
            using (var info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                if (xlChecker.Execute(info))
                    formResult = DialogResult.OK;

            if (formResult == DialogResult.OK)
            {
                sumOnlyOneColorInitModelAndController();
                if (this.sumOnlyOneColorController != null)
                {
                    // RibbonClicked is true only while ShowPane runs; the finally block clears it
                    // even if ShowPane throws, so later non-ribbon calls never see a stale true.
                    this.sumOnlyOneColorController.RibbonClicked = true;
                    try
                    {
                        this.sumOnlyOneColorController.enableTaskPane = true;
                        this.sumOnlyOneColorController.ShowPane(true);
                    }
                    finally
                    {
                        this.sumOnlyOneColorController.RibbonClicked = false;
                    }
                }
            }
        }
        #endregion

        #region IModule Members

        /// <summary>
        /// Explicit interface implementation that forwards to enableButtons, so
        /// EnableButtonsManager can toggle this module.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }
        /// <summary>
        /// Both buttons change together only when both exist; the menu is toggled on its own, so it
        /// is handled in either layout.
        /// </summary>
        private void enableButtons(bool enabled)
        {
            if (sumAllColorsRibbonButton != null && sumOneColorRibbonButton != null)
            {
                sumAllColorsRibbonButton.Enabled = enabled;
                sumOneColorRibbonButton.Enabled = enabled;
            }
            if (ribbonMenu1 != null)
                ribbonMenu1.Enabled = enabled;
        }
        #endregion

        #region Other Event Handlers
        /// <summary>
        /// Returns before subscribing when GetUserControl reports false, so window and sheet events
        /// are never hooked in that case.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!((IMainModule)this.module).GetUserControl())
                return;

            // Excel Window Handling
            events.WindowActivate += new ADXHostWindow_EventHandler(this.onExcel_WindowActivate);
            events.WindowDeactivate += new ADXHostWindow_EventHandler(this.onExcel_WindowDeactivate);

            events.SheetActivate += new ADXHostActiveObject_EventHandler(this.onExcel_SheetActivate);
            events.SheetDeactivate += new ADXHostActiveObject_EventHandler(this.onExcel_SheetDeactivate);

         }

        /// <summary>
        /// Calls GetUserControl and discards the result.
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            _ = ((IMainModule)this.module).GetUserControl();
        }

        private void onExcel_WindowActivate(object sender, object hostObj, object window)
        {

        }
        private void onExcel_WindowDeactivate(object sender, object hostObj, object window)
        {

        }
        private void onExcel_SheetActivate(object sender, object hostObj)
        {

        }
        private void onExcel_SheetDeactivate(object sender, object hostObj)
        {

        }

        /// <summary>
        /// Reads the Excel application reference and does nothing else on finalize.
        /// </summary>
        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            var application = adxExcelUtils.Application;
        }
        #endregion

        #region Excel Ribbon Handlers
        /// <summary>
        /// Index 0 opens the one-color pane and index 1 runs the all-colors sum; any other index
        /// passes the checks and then does nothing.
        /// </summary>
        private void onRibbonGallery_Action(object sender, IRibbonControl Control, string selectedId, int selectedIndex)
        {
            // The icon shown by the start check matches the gallery item: index 0 uses the
            // one-color image and any other index the all-colors image.
            if (!LaunchConditions.CheckBeforeStartAnyAddin(selectedIndex == 0 ? AddinImages.sum_one_color_all_16_64 : AddinImages.sum_all_colors_all_16_64, Localization.strings.ProductNameShort))
                return;
            // The tooltip-only thread check's return value is ignored, so it never blocks the
            // action that follows.
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.OnlyTooltip, DisplayModeParameters.Instance);
            switch (selectedIndex)
            {
                case 0:
                    selectRibbonButton = SelectColorOptions.None;
                    doSumOneColorViaRibbon();
                    break;

                case 1:
                    selectRibbonButton = SelectColorOptions.All;
                    doSumAllColorsViaRibbon(SelectColorOptions.All);
                    break;
            }
        }
        /// <summary>
        /// Records the option chosen by the last ribbon handler before it calls into a controller.
        /// </summary>
        internal SelectColorOptions selectRibbonButton;
        /// <summary>
        /// Passes through three gates in order: the suite start check, the tooltip-only check
        /// (result ignored), and a one-range check that must return Continue.
        /// </summary>
        private void onRibbonButtonSumAllColors_Click(object sender, IRibbonControl control, bool pressed)
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.sum_all_colors_all_16_64, Localization.strings.ProductNameShort))
                return;
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.OnlyTooltip, DisplayModeParameters.Instance);
            if (LaunchConditions.Check(AddinImages.sum_all_colors_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.CheckOneExcelRange) != LaunchConditions.CheckResult.Continue)
                return;
            // Control IDs are mapped to a color option, and unknown IDs fall back to Font. The two
            // buttons built in this class carry IDs that are not among these cases, so a click on
            // either one runs with Font.
            switch (control.Id)
            {
                case "TabIxnenexTools_GroupSearch_MenuSum_ButtonSumAndCountSameFont":
                    selectRibbonButton = SelectColorOptions.Font;
                    break;
                case "TabIxnenexTools_GroupSearch_MenuSum_ButtonSumAndCountSameBackground":
                    selectRibbonButton = SelectColorOptions.Background;
                    break;
                default:
                    selectRibbonButton = SelectColorOptions.Font;
                    break;
            }
            doSumAllColorsViaRibbon(selectRibbonButton);
        }

        /// <summary>
        /// Uses the same three gates as the all-colors click, then opens the one-color pane.
        /// </summary>
        private void onRibbonButtonSumOneColor_Click(object sender, IRibbonControl control, bool pressed)
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.sum_one_color_all_16_64, Localization.strings.ProductNameShort))
                return;
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.OnlyTooltip, DisplayModeParameters.Instance);
            if (LaunchConditions.Check(AddinImages.sum_one_color_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.CheckOneExcelRange) != LaunchConditions.CheckResult.Continue)
                return;
            doSumOneColorViaRibbon();
        }

        /// <summary>
        /// Creates a dedicated group on the tab, then passes it to GetRibbonGroup, whose ID test
        /// matches the ID set here, so the buttons are built unless the box layout already built
        /// them.
        /// </summary>
        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {

            ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(this.ribbonGroup);
            ribbonGroup.Caption = Localization.ui.RibbonGroup;
            ribbonGroup.ScreenTip = Localization.ui.RibbonGroup;
            ribbonGroup.Shared = false;
            ribbonGroup.Id = "TabIxnenex_GroupSumByColor";
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            ribbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;

            // 144 DPI is 150% scaling of the 96 DPI baseline; only at that level or higher, and
            // when DPIUtils asks for short names, is the shared tab caption shortened.
            if (NativeMethods.WinAPI.GetSystemDpi() >= 144
                && DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;

            ribbonGroup.Glyph = AddinImages.count_sum_by_color_group;
            GetRibbonGroup(ribbonGroup);
        }

        /// <summary>
        /// Builds the large standalone buttons only for the group whose ID matches the one assigned
        /// in GetRibbonTab; any other group is ignored.
        /// </summary>
        public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
        {
            if (!ribbonCreated && group != null && group.Id == "TabIxnenex_GroupSumByColor")
            {
                sumOneColorRibbonButton = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(sumOneColorRibbonButton);
                sumOneColorRibbonButton.Caption = Localization.ui.sumOneColorRibbonButton;
                sumOneColorRibbonButton.Id = "TabIxnenex_GroupSumByColor_ButtonSumOneColor";
                sumOneColorRibbonButton.Size = ADXRibbonXControlSize.Large;
                sumOneColorRibbonButton.ScreenTip = Localization.ui.sumOneColorRibbonButtonScreenTip;
                sumOneColorRibbonButton.SuperTip = Localization.ui.sumOneColorRibbonButtonSuperTip;
                sumOneColorRibbonButton.ImageTransparentColor = Color.Transparent;
                sumOneColorRibbonButton.Glyph = AddinImages.sum_one_color_all_16_64;
                sumOneColorRibbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                // Handlers are attached after the control is configured; each click goes through
                // the launch gates in the click handler.
                sumOneColorRibbonButton.OnClick += onRibbonButtonSumOneColor_Click;

                sumAllColorsRibbonButton = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(sumAllColorsRibbonButton);
                sumAllColorsRibbonButton.Caption = Localization.ui.rbSumAllcolors;
                sumAllColorsRibbonButton.Id = "TabIxnenex_GroupSumByColor_ButtonSumByColor";
                sumAllColorsRibbonButton.Size = ADXRibbonXControlSize.Large;
                sumAllColorsRibbonButton.ScreenTip = Localization.ui.rbSumAllcolorsScreenTip;
                sumAllColorsRibbonButton.SuperTip = Localization.ui.rbSumAllcolorsSuperTip;
                sumAllColorsRibbonButton.ImageTransparentColor = Color.Transparent;
                sumAllColorsRibbonButton.Glyph = AddinImages.sum_all_colors_all_16_64;
                sumAllColorsRibbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                sumAllColorsRibbonButton.OnClick += onRibbonButtonSumAllColors_Click;

                this.ribbonCreated = true;
            }
        }
        /// <summary>
        /// Alternative layout: a large menu inside the box with this exact ID holds both buttons,
        /// using the captions and super-tips with the R2017 suffix.
        /// </summary>
        public void GetRibbonBox(ADXRibbonBox box)
        {
            if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupCalculate_Box1")
            {
                this.ribbonMenu1 = new ADXRibbonMenu(this.module.GetContainer());
                // The cast to ADXRibbonCustomControl is what lets the menu be added to the box's
                // control collection.
                box.Controls.Add((ADXRibbonCustomControl)this.ribbonMenu1);
                ribbonMenu1.Id = "TabIxnenexTools_GroupSearch_MenuSum";
                ribbonMenu1.Size = ADXRibbonXControlSize.Large;
                ribbonMenu1.ItemSize = ADXRibbonXItemSize.Large;
                ribbonMenu1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                ribbonMenu1.Glyph = AddinImages.sum_all_colors_all_16_64;
                ribbonMenu1.Caption = Localization.ui.ribbonMenuCaption;
                ribbonMenu1.ScreenTip = Localization.ui.ribbonMenu1ScreenTip;
                ribbonMenu1.SuperTip = Localization.ui.ribbonMenu1SuperTip;
                // Keyboard access key for the menu.
                ribbonMenu1.KeyTip = "SUM";

                sumOneColorRibbonButton = new ADXRibbonButton(module.GetContainer());
                ribbonMenu1.Controls.Add(sumOneColorRibbonButton);
                sumOneColorRibbonButton.Caption = Localization.ui.sumOneColorRibbonButtonR2017;
                sumOneColorRibbonButton.Id = "TabIxnenexTools_GroupSearch_MenuSum_ButtonSumAndCountOneColor";
                sumOneColorRibbonButton.ScreenTip = Localization.ui.sumOneColorRibbonButtonScreenTip;
                sumOneColorRibbonButton.SuperTip = Localization.ui.sumOneColorRibbonButtonSuperTip;
                sumOneColorRibbonButton.ImageTransparentColor = Color.Transparent;
                sumOneColorRibbonButton.Glyph = AddinImages.sum_one_color_all_16_64;
                sumOneColorRibbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                sumOneColorRibbonButton.Size = ADXRibbonXControlSize.Large;
                sumOneColorRibbonButton.OnClick += onRibbonButtonSumOneColor_Click;

                sumAllColorsRibbonButton = new ADXRibbonButton(module.GetContainer());
                ribbonMenu1.Controls.Add(sumAllColorsRibbonButton);
                sumAllColorsRibbonButton.Caption = Localization.ui.rbSumAllcolorsR2017;
                sumAllColorsRibbonButton.Id = "TabIxnenexTools_GroupSearch_MenuSum_ButtonSumAndCountAllColors";
                sumAllColorsRibbonButton.ScreenTip = Localization.ui.rbSumAllcolorsScreenTip;
                sumAllColorsRibbonButton.SuperTip = Localization.ui.rbSumAllcolorsSuperTipR2017;
                sumAllColorsRibbonButton.ImageTransparentColor = Color.Transparent;
                sumAllColorsRibbonButton.Glyph = AddinImages.sum_all_colors_all_16_64;
                sumAllColorsRibbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                sumAllColorsRibbonButton.Size = ADXRibbonXControlSize.Large;
                sumAllColorsRibbonButton.OnClick += onRibbonButtonSumAllColors_Click;
                this.ribbonCreated = true;
            }
        }
        /// <summary>
        /// This module adds no context-menu entries.
        /// </summary>
        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {

        }

        /// <summary>
        /// Has no undo steps to reverse, so any operation ID is accepted and ignored.
        /// </summary>
        public void Undo(string operationId)
        {

        }
        #endregion

    }

    /// <summary>
    /// Per-color results for font (fc) and background (bg); for each prefix, a given index refers
    /// to the same color in every array, including its error code.
    /// </summary>
    [ComVisible(false)]
    public struct SumByColorArrayResult
    {
        public int[] fcColorArr;
        public int[] fcColorIndexArr;
        public int[] fcColorErrorArr;
        public double[] fcSumArr;
        public double[] fcCountArr;
        public double[] fcCountAArr;
        public double[] fcCountColorArr;
        public double[] fcAvgArr;
        public double[] fcAvgAArr;
        public double[] fcAvgColorArr;
        public double[] fcMaxArr;
        public double[] fcMinArr;
        public int[] bgColorArr;
        public int[] bgColorIndexArr;
        public int[] bgColorErrorArr;
        public double[] bgSumArr;
        public double[] bgCountArr;
        public double[] bgCountAArr;
        public double[] bgCountColorArr;
        public double[] bgAvgArr;
        public double[] bgAvgAArr;
        public double[] bgAvgColorArr;
        public double[] bgMaxArr;
        public double[] bgMinArr;

        /// <summary>
        /// Every array starts with length zero, so any indexed getter throws
        /// IndexOutOfRangeException until LoadFromVBAArray replaces them.
        /// </summary>
        public SumByColorArrayResult(int dim)
        {
            fcColorArr = new int[0];
            fcColorIndexArr = new int[0];
            fcColorErrorArr = new int[0];
            fcSumArr = new double[0];
            fcCountArr = new double[0];
            fcCountAArr = new double[0];
            fcCountColorArr = new double[0];
            fcAvgArr = new double[0];
            fcAvgAArr = new double[0];
            fcAvgColorArr = new double[0];
            fcMaxArr = new double[0];
            fcMinArr = new double[0];
            bgColorArr = new int[0];
            bgColorIndexArr = new int[0];
            bgColorErrorArr = new int[0];
            bgSumArr = new double[0];
            bgCountArr = new double[0];
            bgCountAArr = new double[0];
            bgCountColorArr = new double[0];
            bgAvgArr = new double[0];
            bgAvgAArr = new double[0];
            bgAvgColorArr = new double[0];
            bgMaxArr = new double[0];
            bgMinArr = new double[0];
        }

        /// <summary>
        /// Elements 0–11 fill the background arrays and 12–23 the font arrays, each half in the
        /// order color, color index, error, sum, count, countA, countColor, avg, avgA, avgColor,
        /// max, min. arr needs at least 24 elements, each already of the exact array type, or the
        /// casts throw.
        /// </summary>
        public void LoadFromVBAArray(object[] arr)
        {
            bgColorArr = (int[])arr[0];
            bgColorIndexArr = (int[])arr[1];
            bgColorErrorArr = (int[])arr[2];
            bgSumArr = (double[])arr[3];
            bgCountArr = (double[])arr[4];
            bgCountAArr = (double[])arr[5];
            bgCountColorArr = (double[])arr[6];
            bgAvgArr = (double[])arr[7];
            bgAvgAArr = (double[])arr[8];
            bgAvgColorArr = (double[])arr[9];
            bgMaxArr = (double[])arr[10];
            bgMinArr = (double[])arr[11];
            fcColorArr = (int[])arr[12];
            fcColorIndexArr = (int[])arr[13];
            fcColorErrorArr = (int[])arr[14];
            fcSumArr = (double[])arr[15];
            fcCountArr = (double[])arr[16];
            fcCountAArr = (double[])arr[17];
            fcCountColorArr = (double[])arr[18];
            fcAvgArr = (double[])arr[19];
            fcAvgAArr = (double[])arr[20];
            fcAvgColorArr = (double[])arr[21];
            fcMaxArr = (double[])arr[22];
            fcMinArr = (double[])arr[23];
        }


        /// <summary>
        /// Raw error code for the color at Index; zero means no error.
        /// </summary>
        public int bgColorError(int Index)
        {
            return bgColorErrorArr[Index];
        }
        /// <summary>
        /// Non-zero codes become Excel error text through GetErrorText; zero gives an empty string.
        /// </summary>
        public string bgColorErrorAsString(int Index)
        {
            if (bgColorErrorArr[Index] != 0)
            {
                return XL.CellValue.GetErrorText((XL.CVErrorNum)bgColorErrorArr[Index]);
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Sum, average, max and min return the error text whenever the color has an error code.
        /// For example, if bgColorErrorArr[2] is non-zero, bgSumAsString(2) returns that error text
        /// while bgCountAsString(2) still returns the count.
        /// </summary>
        public string bgSumAsString(int Index)
        {
            if (bgColorErrorArr[Index] != 0)
            {
                return this.bgColorErrorAsString(Index);
            }
            else
            {
                // double.ToString() uses the current culture, so 1234.5 prints as "1234,5" under a
                // culture that uses a decimal comma.
                return this.bgSumArr[Index].ToString();
            }
        }
        /// <summary>
        /// Counts never check the error code and always print the number.
        /// </summary>
        public string bgCountAsString(int Index)
        {
            return this.bgCountArr[Index].ToString();
        }
        public string bgCountAAsString(int Index)
        {
            return this.bgCountAArr[Index].ToString();
        }
        public string bgCountColorAsString(int Index)
        {
            return this.bgCountColorArr[Index].ToString();
        }
        public string bgAvgAsString(int Index)
        {
            if (bgColorErrorArr[Index] != 0)
            {
                return this.bgColorErrorAsString(Index);
            }
            else
            {
                return this.bgAvgArr[Index].ToString();
            }
        }
        public string bgAvgAAsString(int Index)
        {
            if (bgColorErrorArr[Index] != 0)
            {
                return this.bgColorErrorAsString(Index);
            }
            else
            {
                return this.bgAvgAArr[Index].ToString();
            }
        }
        public string bgAvgColorAsString(int Index)
        {
            if (bgColorErrorArr[Index] != 0)
            {
                return this.bgColorErrorAsString(Index);
            }
            else
            {
                return this.bgAvgColorArr[Index].ToString();
            }
        }
        public string bgMaxAsString(int Index)
        {
            if (bgColorErrorArr[Index] != 0)
            {
                return this.bgColorErrorAsString(Index);
            }
            else
            {
                return this.bgMaxArr[Index].ToString();
            }
        }
        public string bgMinAsString(int Index)
        {
            if (bgColorErrorArr[Index] != 0)
            {
                return this.bgColorErrorAsString(Index);
            }
            else
            {
                return this.bgMinArr[Index].ToString();
            }
        }
        /// <summary>
        /// Font counterpart of bgColorError, read from the font error array.
        /// </summary>
        public int fcColorError(int Index)
        {
            return this.fcColorErrorArr[Index];
        }
        /// <summary>
        /// Same rule as the background version, applied to font error codes.
        /// </summary>
        public string fcColorErrorAsString(int Index)
        {
            if (fcColorErrorArr[Index] != 0)
            {
                return XL.CellValue.GetErrorText((XL.CVErrorNum)fcColorErrorArr[Index]);
            }
            else
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Font statistics follow the same precedence as the background ones: a non-zero
        /// fcColorErrorArr entry replaces the sum, average, max and min text with the error text.
        /// </summary>
        public string fcSumAsString(int Index)
        {
            if (this.fcColorErrorArr[Index] != 0)
            {
                return this.fcColorErrorAsString(Index);
            }
            else
            {
                return this.fcSumArr[Index].ToString();
            }
        }
        /// <summary>
        /// Like the background counts, font counts ignore the error code.
        /// </summary>
        public string fcCountAsString(int Index)
        {
            return this.fcCountArr[Index].ToString();
        }
        public string fcCountAAsString(int Index)
        {
            return this.fcCountAArr[Index].ToString();
        }
        public string fcCountColorAsString(int Index)
        {
            return this.fcCountColorArr[Index].ToString();
        }
        public string fcAvgAsString(int Index)
        {
            if (this.fcColorErrorArr[Index] != 0)
            {
                return this.fcColorErrorAsString(Index);
            }
            else
            {
                return this.fcAvgArr[Index].ToString();
            }
        }
        public string fcAvgAAsString(int Index)
        {
            if (this.fcColorErrorArr[Index] != 0)
            {
                return this.fcColorErrorAsString(Index);
            }
            else
            {
                return this.fcAvgAArr[Index].ToString();
            }
        }
        public string fcAvgColorAsString(int Index)
        {
            if (this.fcColorErrorArr[Index] != 0)
            {
                return this.fcColorErrorAsString(Index);
            }
            else
            {
                return this.fcAvgColorArr[Index].ToString();
            }
        }
        public string fcMaxAsString(int Index)
        {
            if (this.fcColorErrorArr[Index] != 0)
            {
                return this.fcColorErrorAsString(Index);
            }
            else
            {
                return this.fcMaxArr[Index].ToString();
            }
        }
        public string fcMinAsString(int Index)
        {
            if (this.fcColorErrorArr[Index] != 0)
            {
                return this.fcColorErrorAsString(Index);
            }
            else
            {
                return this.fcMinArr[Index].ToString();
            }
        }
    }


    /// <summary>
    /// Running accumulator: value starts at 0.0, subclasses decide how AddValue changes it, and
    /// callers read it only through Value.
    /// </summary>
    [ComVisible(false)]
    internal abstract class TotalItem
    {
        protected double value;
        internal abstract void AddValue(double value);
        internal double Value
        {
            get
            {
                return this.value;
            }
        }
        protected bool firstAdd = true;
    }

    [ComVisible(false)]
    internal class SumTotalItem : TotalItem
    {
        /// <summary>
        /// Adds each argument; adding 2.5 and then 4 gives 6.5.
        /// </summary>
        internal override void AddValue(double value)
        {
            this.value += value;
        }
    }
    [ComVisible(false)]
    internal class CountTotalItem : TotalItem
    {
        /// <summary>
        /// Ignores the argument and adds one per call; three calls give 3 whatever values are
        /// passed.
        /// </summary>
        internal override void AddValue(double value)
        {
            this.value += 1;
        }
    }
    [ComVisible(false)]
    internal class CountATotalItem : TotalItem
    {
        /// <summary>
        /// Also adds one per call whatever value is passed, so its total equals the number of
        /// AddValue calls.
        /// </summary>
        internal override void AddValue(double value)
        {
            this.value += 1;
        }
    }
}
