/*
 * Wires the remove-duplicate-substrings command into the Excel host. The constructor stores this
 * object as the static instance, registers it with EnableButtonsManager and hooks the host
 * module's lifecycle events. GetRibbonBox adds one button to a dedupe menu and one to a text menu,
 * and both buttons are routed to OnRibbonButtonClick. A click runs an activation check, then
 * startForm checks launch conditions and requires the selection to be a Range that is neither
 * final nor on a protected sheet. It then shows removeDupSubstringForm modally and calls Execute
 * only on OK. Settings and the logger are built lazily on first read.
 */
using ObroVik.MSO;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.RemoveDuplicateSubstrings.Localization;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace ObroVik.AddIns.RemoveDuplicateSubstrings
{
    internal partial class AddinManager : IModule
    {
        /// <summary>
        /// Host add-in module taken from IMainModule.Instance in the constructor; it supplies the
        /// container for new ribbon buttons and raises the lifecycle events handled below.
        /// </summary>
        private ADXAddinModule module;
        internal ADXExcelAppEvents events;
        /// <summary>
        /// Set by the constructor and returned by Getinstance; OperationsModule reads the backup
        /// setting through it, so it is null until an AddinManager has been built, and a later
        /// construction replaces it.
        /// </summary>
        private static AddinManager instance = null;
        /// <summary>
        /// Both buttons are created lazily by GetRibbonBox and stay null until their ribbon box is
        /// offered, which is why enableButtons tests each one.
        /// </summary>
        private ADXRibbonButton rbRemoveDuplicateSubStringGrDedupe;
        private ADXRibbonButton rbRemoveDuplicateSubStringGrText;
        /// <summary>
        /// Each flag is set when its button is built; once both are true GetRibbonBox returns at
        /// once.
        /// </summary>
        private bool ribbonCreated1;
        private bool ribbonCreated2;
        /// <summary>
        /// Dialog of the current run only; startForm disposes it and clears the field in its
        /// finally block.
        /// </summary>
        private removeDupSubstringForm frm;
        /// <summary>
        /// Passes through to the main add-in module's menu; this only works while that module is an
        /// _TalraRen.AddinModule.
        /// </summary>
        internal ADXRibbonMenu RemoveDuplicatesRibbonMenu
        {
            get { return (module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu; }
            set { (module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu = value; }
        }

        private adxRegistry _addinSettings;
        public adxRegistry addinSettings
        {
            get
            {
                // Built on first read and kept for the life of this object, so chBackup and
                // OperationsModule read the same settings object.
                if (this._addinSettings == null)
                {
                    _addinSettings = new adxRegistry();
                }
                return _addinSettings;
            }
        }

        internal static bool IsCollection
        {
            get { return true; }
        }

        internal static bool IsAutoBackupEnabled
        {
            get { return false; }
        }

        internal static bool IsBusinessVersion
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
                if (logger == null)
                {
                    // Created on first use with the product name and the executing assembly's
                    // version; the backing field is static, so all instances share one Logger.
                    logger = new Logger(strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                }
                return logger;
            }
        }

        void IModule.Undo(string operationId)
        {
        }

        public void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            // Leaves without any message when the activation check fails; startForm repeats the
            // same check before doing any work.
            if (!checkActivate())
            {
                return;
            }
            doClick();
        }
        internal static AddinManager Getinstance()
        {
            return instance;
        }
        public static string OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        public bool chBackup
        {
            get { return this.addinSettings.chBackup; }
        }
        internal ADXAddinModule Module
        {
            get { return module; }
        }

        internal AddinManager(IMainModule mainModule)
        {
            // Adds this object to EnableButtonsManager, which can later reach enableButtons
            // through IModule.EnableButtons.
            EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            // Four handlers are attached here; of them only onModule_AddinInitialize does any
            // work.
            module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
            module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
            module.AddinBeginShutdown += new ADXEvents_EventHandler(this.onModule_AddinBeginShutdown);
            module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
        }
        private bool checkActivate()
        {
            bool result = false;
            // Returns true only when the thread-info check's Execute returns true; result is never
            // changed, so every other path returns false.
            if (new AdxThreadInfoCheck(endInProcessingThread: true).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
            {
                return true;
            }
            return result;
        }
        private void onModule_AddinInitialize(System.Object sender, System.EventArgs e)
        {
            // Asks the host module, seen as IMainModule, to build its user control at
            // initialization; the returned value is not kept.
            IMainModule mainModule = module as IMainModule;
            mainModule.GetUserControl();
        }
        private void onModule_AddinStartupComplete(System.Object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Invokes when the Microsoft Excel application is shutting down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onModule_AddinBeginShutdown(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Invokes when your add-in environment is destroyed. 
        /// At this point, the instance of the module class is still alive, and you can use it for additional clean up tasks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onModule_AddinFinalize(System.Object sender, System.EventArgs e)
        {
        }

        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }

        private void enableButtons(bool enabled)
        {
            // Either button may be missing, because GetRibbonBox creates each one only when its
            // box is offered.
            if (rbRemoveDuplicateSubStringGrDedupe != null)
            {
                rbRemoveDuplicateSubStringGrDedupe.Enabled = enabled;
            }
            if (rbRemoveDuplicateSubStringGrText != null)
            {
                rbRemoveDuplicateSubStringGrText.Enabled = enabled;
            }
        }

        internal bool CheckWorksheetIsProtected(Range range)
        {
            bool result = false;
            // Range.Worksheet hands back a separate COM reference, released in the finally
            // whatever the overload below returns or throws.
            Worksheet ws = range.Worksheet;
            if (ws != null)
            {
                try
                {
                    result = CheckWorksheetIsProtected(ws);
                }
                finally
                {
                    adxUtils.ReleaseComObject(ws);
                }
            }
            return result;
        }

        internal bool CheckWorksheetIsProtected(Worksheet ws)
        {
            // ProtectContents true means the sheet blocks cell edits; the warning is shown here,
            // so callers only have to stop on true.
            bool result = ws.ProtectContents;
            if (result)
            {
                // Application version 12 and above gets messages.ProtectedSheet, lower versions
                // get ProtectedSheetExcel2000.
                Messages.ShowWarning(AddinImages.remove_duplicate_substrings_16_64, (int)adxExcelUtils.Application.appVersion >= 12 ? Templates.Localization.messages.ProtectedSheet : Templates.Localization.messages.ProtectedSheetExcel2000, strings.ProductNameShort);
            }
            return result;
        }

        private void doClick()
        {
            startForm();
        }

        private void startForm()
        {
            // The active window is read before any check can show a message, and is passed later
            // as the owner of the dialog.
            IntPtr hwnd = WinAPI.GetActiveWindow();
            if (!checkActivate())
            {
                return;
            }

            // A FAIL result ends the click without opening the form.
            if (LaunchConditions.Check(local: AddinImages.remove_duplicate_substrings_16_64, caption: strings.ProductNameShort,
                    conditions: LaunchConditions.lcKind.MutiableRangeRequiredBasic) == LaunchConditions.CheckResult.FAIL)
            {
                return;
            }

            object selection = adxExcelUtils.Application.Selection;
            Range rng = null;
            try
            {
                // Excel's Selection can be a chart or shape rather than cells; only a Range goes
                // on, anything else gets the msgErrorContainsData warning.
                if (selection != null && selection is Range)
                {
                    rng = selection as Range;
                    // Each check here returns before the form is built, so the finally then has no
                    // form to dispose.
                    if (adxRangeUtils.IsFinal(rng, areaIsFinal: true, caption: strings.ProductNameShort, local: AddinImages.remove_duplicate_substrings_16_64))
                    {
                        return;
                    }
                    if (CheckWorksheetIsProtected(rng))
                    {
                        return;
                    }
                    // remove duplicate substring
                    string rangeLocalAddress = adxRangeUtils.GetLocalAddress(rng);
                    // show the wizard here
                    frm = new removeDupSubstringForm();
                    // Execute runs only when the dialog closes with OK; any other result falls
                    // straight through to cleanup.
                    if (frm.ShowDialogEx(hwnd, true) == DialogResult.OK)
                    {
                        frm.Execute();
                    }
                }
                else
                {
                    Messages.ShowWarning(AddinImages.remove_duplicate_substrings_16_64, messages.msgErrorContainsData, strings.ProductNameShort);
                }
            }
            finally
            {
                // Releases the selection COM object on every path, including the early returns;
                // rng refers to the same object, so it is only cleared, not released a second
                // time.
                adxUtils.ReleaseComObject(selection);
                selection = null;
                rng = null;
                // The form is disposed and the field cleared, so the next click always builds a
                // fresh dialog.
                if (frm != null)
                {
                    frm.Dispose();
                    frm = null;
                }
            }
        }
        public void GetRibbonTab(ADXRibbonTab tab)
        {
        }
        public void GetRibbonGroup(ADXRibbonGroup group)
        {
        }
        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Once both buttons exist, every further call returns here.
            if (ribbonCreated1 && ribbonCreated2)
            {
                return;
            }
            if (box == null)
            {
                return;
            }
            // The box Id picks which button to build; any other Id leaves through default.
            switch (box.Id)
            {
                case "TabIxnenexData_GroupDedupe_Box1":
                    rbRemoveDuplicateSubStringGrDedupe = new ADXRibbonButton(module.GetContainer());
                    rbRemoveDuplicateSubStringGrDedupe.Caption = ui.rbRemoveDuplicateSubstringsCaption;
                    rbRemoveDuplicateSubStringGrDedupe.Size = ADXRibbonXControlSize.ADXRibbonXControlSizeLarge;
                    rbRemoveDuplicateSubStringGrDedupe.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate_ButtonFindFuzzyMatches7";
                    rbRemoveDuplicateSubStringGrDedupe.ScreenTip = ui.rbRemoveDuplicateSubstringsScreenTip;
                    rbRemoveDuplicateSubStringGrDedupe.SuperTip = ui.rbRemoveDuplicateSubstringsSuperTip;
                    rbRemoveDuplicateSubStringGrDedupe.ImageTransparentColor = Color.Transparent;
                    rbRemoveDuplicateSubStringGrDedupe.Ribbons = ADXRibbons.ADXRibbon_XL;
                    rbRemoveDuplicateSubStringGrDedupe.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
                    rbRemoveDuplicateSubStringGrDedupe.Glyph = AddinImages.remove_duplicate_substrings_16_64;
                    // The ?. skips the add when the host menu property is null; the button then
                    // exists but sits in no menu.
                    RemoveDuplicatesRibbonMenu?.Controls.Add(rbRemoveDuplicateSubStringGrDedupe);
                    ribbonCreated1 = true;
                    break;

                case "TabIxnenexData_GroupText_Box2":
                    {
                        // Scans the box for the ADXRibbonMenu whose Id is
                        // TabIxnenexData_GroupText_ButtonRemoveUnwantedChars; without that menu no
                        // button is made and ribbonCreated2 stays false.
                        for (int i = 0; i < box.Controls.Count; i++)
                        {
                            if (box.Controls[i] is ADXRibbonMenu menuControl)
                            {
                                if (menuControl.Id == "TabIxnenexData_GroupText_ButtonRemoveUnwantedChars")
                                {
                                    rbRemoveDuplicateSubStringGrText = new ADXRibbonButton(module.GetContainer());
                                    // Here the button is added to the menu before its properties
                                    // are set, whereas the first case adds its button last.
                                    menuControl.Controls.Add(rbRemoveDuplicateSubStringGrText);
                                    rbRemoveDuplicateSubStringGrText.Caption = ui.rbRemoveDuplicateSubstringsCaption;
                                    rbRemoveDuplicateSubStringGrText.Size =
                                        ADXRibbonXControlSize.ADXRibbonXControlSizeLarge;
                                    rbRemoveDuplicateSubStringGrText.Id =
                                        "TabIxnenexData_GroupDedupe_MenuDuplicate_ButtonFindFuzzyMatches8";
                                    rbRemoveDuplicateSubStringGrText.ScreenTip = ui.rbRemoveDuplicateSubstringsScreenTip;
                                    rbRemoveDuplicateSubStringGrText.SuperTip = ui.rbRemoveDuplicateSubstringsSuperTip;
                                    rbRemoveDuplicateSubStringGrText.ImageTransparentColor = Color.Transparent;
                                    rbRemoveDuplicateSubStringGrText.Ribbons = ADXRibbons.ADXRibbon_XL;
                                    rbRemoveDuplicateSubStringGrText.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
                                    rbRemoveDuplicateSubStringGrText.Glyph = AddinImages.remove_duplicate_substrings_16_64;
                                    ribbonCreated2 = true;
                                }
                            }
                        }

                        break;
                    }
                default:
                    return;
            }
        }
        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }
        private static Logger logger = null;

    }
}
