/*
 * Adds one ribbon command to the host Excel add-in module and runs a guarded launch sequence when
 * the user clicks it. The constructor sets the resource cultures, registers the object with
 * EnableButtonsManager, stores it as the static instance and subscribes to the module's
 * initialize, finalize and startup-complete events. GetRibbonGroup or GetRibbonBox builds the
 * single button, and the ribbonCreated flag stops a second button from being built. A click runs
 * onRibbonButton_Click, then doClick, then startForm. doClick runs a chain of launch checks on the
 * current selection and releases it. startForm fetches the selection again, checks cell and sheet
 * protection, and shows mainForm modally while counting runs and OK results in Statistic.
 */
using System;
using System.Windows.Forms;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.NumberToWords.Localization;
using System.Drawing;
using ObroVik.NativeMethods;
using _TalraRen;
using global::AddIns.Templates.Statistic;
namespace ObroVik.AddIns.NumberToWords
{
    /// <summary>
    /// Represents behavior/settings of the AddIn.
    /// </summary>
    internal class AddinManager : ObroVik.AddIns.Common.IModule
    {        
        /// <summary>
        /// The host module, taken from mainModule.Instance. It supplies HostApplication, the
        /// container for new ribbon controls, and the lifecycle events subscribed to in the
        /// constructor.
        /// </summary>
        private ObroVik.MSO.ADXAddinModule module;
        /// <summary>
        /// Excel application events, taken from the main module when the constructor runs.
        /// </summary>
        private ObroVik.MSO.ADXExcelAppEvents events;
        
        /// <summary>
        /// Holds the most recently constructed manager and stays null until a constructor runs.
        /// Getinstance returns it.
        /// </summary>
        private static AddinManager instance = null;

        /// <summary>
        /// The one ribbon button. It stays null until GetRibbonGroup or GetRibbonBox creates it,
        /// which is why enableButtons checks for null.
        /// </summary>
        private ObroVik.MSO.ADXRibbonButton ribbonButton1 = null;
        /// <summary>
        /// Set to true once either builder creates the button, so every later builder call returns
        /// at once and no duplicate button is added.
        /// </summary>
        private bool ribbonCreated = false;

        /// <summary>
        /// The dialog currently shown by startForm. The finally block of startForm disposes it and
        /// sets it back to null.
        /// </summary>
        private mainForm frm;

        /// <summary>
        /// Filled lazily by the Logger property on its first read.
        /// </summary>
        private static Logger logger;

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Builds the registry key path from the product name and the user-settings name. Every
        /// adxRegistry property reads and writes its value under this key.
        /// </summary>
        public static string OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        internal ObroVik.MSO.ADXAddinModule Module { get { return this.module; } }

        /// <summary>
        /// Always true. Because of this, the !IsCollection branches in the lifecycle handlers are
        /// skipped, and checkActivate passes true to AdxThreadInfoCheck.
        /// </summary>
        internal static bool IsCollection { get { return true; } }

        internal static bool IsBusinessVersion { get { return false; } }

        internal static bool IsAutoBackupEnabled { get { return false; } }

        /// <summary>
        /// Returns a logger with the name of the addin
        /// </summary>
        public static Logger Logger { get { return logger ?? (logger = new Logger(NumberToWords.Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false)); } }

        private string xlStartAddress = string.Empty;

        /// <summary>
        /// The three resource cultures are set to AddinCulture before the handlers are subscribed.
        /// Captions, tips and messages read later therefore come from that culture.
        /// </summary>
        internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule)
        {
            adxUtils.WriteLine("@@@Ixnenex: " + Localization.ui.Test1, null);
                        
            ObroVik.AddIns.NumberToWords.Localization.strings.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
            ObroVik.AddIns.NumberToWords.Localization.messages.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
            ObroVik.AddIns.NumberToWords.Localization.ui.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
            
            // Registers with EnableButtonsManager. The explicit IModule.EnableButtons
            // implementation below turns the ribbon button on or off.
            ObroVik.AddIns.Common.EnableButtonsManager.Add(this);
            instance = this;
            this.events = mainModule.GetEvents();
            this.module = mainModule.Instance;
            // These handlers do not run now. They run later, when the host module raises each
            // lifecycle event.
            this.module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinInitialize);
            this.module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinFinilize);            
            this.module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinStartupComplete);                        
        }


        /// <summary>
        /// Does nothing unless the main module reports user control. Excel utility setup and
        /// culture syncing run only when IsCollection is false.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!((ObroVik.AddIns.Common.IMainModule)this.module).GetUserControl())
                return;

            if (!IsCollection)
            {
                adxExcelUtils.Initialize(this.module.HostApplication as Microsoft.Office.Interop.Excel._Application, this.module, null);
                //For some cases of work COM add-ins some application variables are changed
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }
        /// <summary>
        /// Returns early when adxExcelUtils.Application was never set. Static forms are disposed
        /// only when IsCollection is false.
        /// </summary>
        private void onModule_AddinFinilize(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;

            if (!IsCollection)
            {
                AdxHelper.FormsManager.DisposeStatic();
            }
        }


        /// <summary>
        /// Warns about an unknown Excel version only when three conditions hold: the host is Excel,
        /// the host is under user control, and IsCollection is false.
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {                        
            if (!((ObroVik.AddIns.Common.IMainModule)this.module).GetUserControl())
                return;
            Microsoft.Office.Interop.Excel._Application excel = this.module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            if ((excel != null && excel.UserControl) && !IsCollection)
                if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
                {
                    string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.number_to_words_all_16_64, String.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, strings.ProductName, ver), strings.ProductNameShort);
                    return;
                }
        }

        #region IModule Members

        /// <summary>
        /// Explicit interface implementation that forwards to enableButtons.
        /// </summary>
        void ObroVik.AddIns.Common.IModule.EnableButtons(bool enable)
        {
            this.enableButtons(enable);
        }

        private void enableButtons(bool enabled)
        {
            // The button is still null if no qualifying group or box has been passed in yet. In
            // that case the call has no effect.
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = enabled;
        }

        /// <summary>
        /// Runs the checks in this order: general launch conditions, user control, known Excel
        /// version, protected view or workbook, availability of the UDF add-in, edit mode, and a
        /// yes/no prompt before non-empty cells are overwritten. If any check fails, the method
        /// returns without opening the form.
        /// </summary>
        private void doClick()
        {
            if (!ObroVik.AddIns.XL.LaunchConditions.CheckBeforeStartAnyAddin (AddinImages.number_to_words_all_16_64, strings.ProductNameShort))
                return;

            if (!ObroVik.AddIns.XL.LaunchConditions.IsUserControlWhenRibbonClick (strings.ProductNameShort))
                return;
            
            if (ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion == XL.ExcelVersion.Unknown)
            {
                
                string ver = "2021.2.0";
                ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.number_to_words_all_16_64,
                    String.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, 
                    _TalraRen.AddinModule.ProductNameShort, ver), 
                    _TalraRen.AddinModule.ProductNameShort);
                return;
            }

            if (ObroVik.AddIns.XL.LaunchConditions.Check(
                            AddinImages.number_to_words_all_16_64, 
                            Localization.strings.ProductNameShort,
                            LaunchConditions.lcKind.ProtectedView,
                            LaunchConditions.lcKind.ProtectedWorkbook) == LaunchConditions.CheckResult.Fail)
                return;

            if (!UDF_CPP_AddinUtils.AddinAvailable)
            {
                Messages.ShowWarning(AddinImages.number_to_words_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningIxnenexUDFAddinIsInstalled, strings.ProductNameShort);
                return;
            }

            // The cast gives null when the selection is not a Range. The CellsToWrite check still
            // receives that value.
            Range sourceRange = adxExcelUtils.Application.excelApp.Selection as Range;
            try
            {
                if (ObroVik.AddIns.XL.LaunchConditions.Check(
                                AddinImages.number_to_words_all_16_64,
                                Localization.strings.ProductNameShort, 
                                LaunchConditions.lcKind.IsEditing) == LaunchConditions.CheckResult.Fail)
                    return;


                if (ObroVik.AddIns.XL.LaunchConditions.Check(
                                AddinImages.number_to_words_all_16_64,
                                Localization.strings.ProductNameShort, 
                                LaunchConditions.lcKind.CellsToWrite, sourceRange,
                                LaunchConditions.MessageType.YesNo,
                                messages.msgNotEmptyCellWillBeOverwriten) == LaunchConditions.CheckResult.Fail)
                    return;
            }
            finally
            {
                // This finally block runs even when a check inside the try returns early, so the
                // selection reference is always released. startForm asks for the selection again.
                if (sourceRange != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceRange);
            }

            startForm();
        }

        /// <summary>
        /// Takes the active window handle before any check runs, so the dialog's owner is the
        /// window that was active when the button was clicked.
        /// </summary>
        private void startForm()
        {
            System.IntPtr activeWindow = WinAPI.GetActiveWindow();
            // The thread-info check in checkActivate must pass before anything else runs.
            if (!this.checkActivate())
                return;
            string errAsText = string.Empty;
            object sourceObject = null;
            try
            {
                // The edit-mode check is repeated here because startForm runs after doClick's own
                // checks.
                if (ObroVik.AddIns.XL.LaunchConditions.Check(
                                AddinImages.number_to_words_all_16_64,
                                Localization.strings.ProductNameShort, 
                                LaunchConditions.lcKind.IsEditing) == LaunchConditions.CheckResult.Fail)
                    return;
                sourceObject = adxExcelUtils.Application.Selection;

                // The is-test already fails for null, so a missing selection and a non-Range
                // selection both lead to the ErrorContainsData warning.
                if (sourceObject != null && sourceObject is Range)
                {
                    Range sourceRange = sourceObject as Range;
                    //Check cell protect
                    if (adxRangeUtils.IsFinal(sourceRange, true, strings.ProductNameShort, AddinImages.number_to_words_all_16_64))
                        return;
                    //Check worksheet protect
                    if (CheckWorksheetIsProtected(sourceRange))
                        return;

                    string firstCellAdr = adxRangeUtils.GetLocalAddress(sourceRange);

                    this.frm = new mainForm();
                    // Adds a Run to the statistics before the dialog opens. An Ok is added only
                    // when the dialog returns DialogResult.OK.
                    Statistic.Increase(Addin.EW, IncreaseType.Run);
                    if (frm.ShowDialogEx(activeWindow, true) == DialogResult.OK)
                        Statistic.Increase(Addin.EW, IncreaseType.Ok);
                }
                else
                {
                    ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.number_to_words_all_16_64, messages.ErrorContainsData, strings.ProductNameShort);
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns after the protection
                // checks. It releases the selection and disposes the form when one was created.
                adxUtils.ReleaseComObject(sourceObject);
                sourceObject = null;
                if (frm != null)
                {
                    frm.Dispose();
                    this.frm = null;
                }
            }
        }
        /// <summary>
        /// Returns true only when AdxThreadInfoCheck.Execute succeeds with the properties from
        /// Consts.GetThreadInfoProperties and the Statistic instance. Otherwise it returns false.
        /// </summary>
        private bool checkActivate()
        {
            bool retValue = false;
            AdxThreadInfoCheck check = new AdxThreadInfoCheck(IsCollection);
            if (check.Execute(Consts.GetThreadInfoProperties (), Statistic.GetInstance()))
                return true;
            return retValue; 
        }
        /// <summary>
        /// Returns false when the range has no worksheet. Otherwise it uses the Worksheet overload
        /// and releases the worksheet COM reference in finally, even if that overload throws.
        /// </summary>
        internal bool CheckWorksheetIsProtected(Excel.Range range)
        {
            Excel.Worksheet ws = range.Worksheet;
            if (ws == null)
                return false;
            try
            {
                return CheckWorksheetIsProtected(ws);
            }
            finally
            {
                adxUtils.ReleaseComObject(ws);
            }
        }

        /// <summary>
        /// Reads ProtectContents through _Worksheet. When the sheet is protected, it shows the
        /// Excel 2007-or-later message or the older-version message, depending on appVersion. The
        /// result is returned so the caller can abort.
        /// </summary>
        internal bool CheckWorksheetIsProtected(Worksheet ws)
        {
            var _ws = (Excel._Worksheet)ws;
            bool iProtected = _ws.ProtectContents;
            if (iProtected)
                Messages.ShowWarning(AddinImages.number_to_words_all_16_64,
                    adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2007 ?
                    ObroVik.AddIns.Templates.Localization.messages.ProtectedSheet :
                    ObroVik.AddIns.Templates.Localization.messages.ProtectedSheetExcel2000,
                    strings.ProductNameShort);
            return iProtected;
        }
        #endregion

        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {
        }

        /// <summary>
        /// Accepts any non-null group, unlike GetRibbonBox, which needs one specific box Id.
        /// Whichever builder qualifies first creates the button.
        /// </summary>
        public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
        {
            if (this.ribbonCreated)
                return;
            if (group != null)
            {
                ribbonButton1 = new ObroVik.MSO.ADXRibbonButton(this.module.GetContainer());
                group.Controls.Add(ribbonButton1);
                this.ribbonButton1.Caption = ObroVik.AddIns.NumberToWords.Localization.ui.RibbonButton;
                this.ribbonButton1.Id = "TabIxnenex_GroupMerge_MergeCells";
                this.ribbonButton1.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
                this.ribbonButton1.ScreenTip = ObroVik.AddIns.NumberToWords.Localization.ui.RibbonButtonScreenTip;
                this.ribbonButton1.SuperTip = ObroVik.AddIns.NumberToWords.Localization.ui.RibbonButtonSuperTip;

                this.ribbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
                this.ribbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                this.ribbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);                
                this.ribbonButton1.Glyph = AddinImages.number_to_words_all_16_64;
                this.ribbonButton1.KeyTip = "NMW";
                this.ribbonCreated = true;
            }
        }

        /// <summary>
        /// Builds the button only for the box whose Id is "TabIxnenexTools_GroupUtilities_BoxFill".
        /// Any other box, or null, is ignored.
        /// </summary>
        public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box) 
        {
            if (this.ribbonCreated)
                return;
            if (box != null && box.Id == "TabIxnenexTools_GroupUtilities_BoxFill") 
            {
                ribbonButton1 = new ObroVik.MSO.ADXRibbonButton(this.module.GetContainer());
                this.ribbonButton1.Caption = ObroVik.AddIns.NumberToWords.Localization.ui.ribbonButtonCaption;
                this.ribbonButton1.Id = "TabIxnenexData_GroupMerge_MenuNumberToWords1";
                this.ribbonButton1.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
                this.ribbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
                this.ribbonButton1.ScreenTip = ObroVik.AddIns.NumberToWords.Localization.ui.RibbonButtonScreenTip;
                this.ribbonButton1.SuperTip =  ObroVik.AddIns.NumberToWords.Localization.ui.RibbonButtonSuperTip;
                this.ribbonButton1.KeyTip = "NWS";
                this.ribbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
                this.ribbonButton1.Glyph = AddinImages.number_to_words_all_16_64;                
                this.ribbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);                
                box.Controls.Add(ribbonButton1);
                this.ribbonCreated = true;
            }
        }

        public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule)
        {
        }

        public void Undo(string operationId)
        {
        }

        /// <summary>
        /// Ignores the sender, the control and the pressed state. Every click runs the same doClick
        /// sequence.
        /// </summary>
        private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {            
            this.doClick();
        }        
    }
}
