/*
 * Hosts an Excel add-in that keeps a set of feature modules informed about Excel and about the
 * current selection. Lifecycle handlers (initialize, startup complete, shutdown, color scheme,
 * errors) and Excel event handlers (new workbook, sheet activate and deactivate, sheet change,
 * selection change) each do their own work first. They then forward the same arguments by method
 * name to every module through RaiseModulesEvent, so the module list must be built in the
 * initialize handler before any forwarding has an effect. Selection checks use COM calls to set
 * four shared flags, and each flag's setter notifies the modules at once. Ribbon, command bar and
 * menu controls are enabled or disabled together, and the EnableButtons field can override the
 * requested state. Every COM object the code obtains is released in a finally block.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Templates;
using ObroVik.XL;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.ApplicationServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.XPath;

namespace ObroVik.AddIns.xlQuickTools
{
    public partial class AddinModule : ObroVik.MSO.ADXAddinModule
    {
        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region

        public override IContainer GetContainer()
        {
            if (components == null)
                components = new Container();
            return components;
        }

        /// <summary>
        /// Called by the COM registration tool when the assembly is registered, and delegates the
        /// registration to the base module.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ObroVik.MSO.ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ObroVik.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion

        #region Additional properties

        /// <summary>
        /// Returns null when the host is not an Excel application object, which is why the event
        /// handlers start by testing this property against null.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get { return this.HostApplication as Microsoft.Office.Interop.Excel._Application; }
        }

        /// <summary>
        /// Gets a screen device context, reads its horizontal logical pixels per inch and releases
        /// the context before returning, so each read is a fresh query and nothing stays held.
        /// </summary>
        public static int GetSystemDpi
        {
            get
            {
                int systemDpi;
                IntPtr dc = GetDC(IntPtr.Zero);
                systemDpi = GetDeviceCaps(dc, DeviceCap.LOGPIXELSX);
                ReleaseDC(IntPtr.Zero, dc);
                return systemDpi;
            }
        }

        /// <summary>
        /// Each assignment notifies all modules through RaiseModulesEvent, even when the value has
        /// not changed.
        /// </summary>
        public bool ProtectedSelection 
        { 
            get { return this.protectedSelection; }
            set 
            { 
                this.protectedSelection = value;
                this.RaiseModulesEvent("OnProtectedSelectionChanged", new object[] { value }); 
            } 
        }

        public bool SelectionHasFormulas 
        { 
            get { return this.selectionHasFormulas; }
            set 
            { 
                this.selectionHasFormulas = value;
                this.RaiseModulesEvent("OnSelectionHasFormulasChanged", new object[] { value }); 
            } 
        }

        /// <summary>
        /// Set by CheckSelection only; a set to false followed by a set to true sends the modules
        /// two notifications.
        /// </summary>
        public bool SelectionHasValues 
        { 
            get { return this.selectionHasValues; }
            set 
            { 
                this.selectionHasValues = value;
                this.RaiseModulesEvent("OnSelectionHasValuesChanged", new object[] { value }); 
            } 
        }

        public bool SelectionFiltered
        {
            get { return this.selectionFiltered; }
            set
            {
                this.selectionFiltered = value;
                this.RaiseModulesEvent("OnSelectionFilteredChanged", new object[] { value });
            }
        }

        #endregion

        #region Additional methods

        /// <summary>
        /// Check whether the running xl instance is 'Protected View'
        /// </summary>
        /// <returns>true/false</returns>
        internal bool IsProtectedView()
        {
            // Late-bound reflection reads ActiveProtectedViewWindow by name at run time; any
            // exception, for example when the host does not expose that property, leaves the
            // result false.
            bool blnRes = false;
            try
            {
                object window = ExcelApp.GetType().InvokeMember(
                                    "ActiveProtectedViewWindow",
                                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty,
                                    null,
                                    ExcelApp,
                                    null);
                if (window != null)
                {
                    blnRes = true;
                    // The window is needed only to test for non-null, so its COM reference is
                    // released right away.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
                    window = null;
                }
            }
            catch { }

            return blnRes;
        }

        public void RaiseModulesEvent(string eventName, object[] parameters)
        {
            // Returns without notifying anything when Modules is null.
            if (this.Modules == null)
            {
                return;
            }
            
            try
            {
                // One try surrounds the whole loop, so if one module throws, or lacks a method
                // with the given name and matching parameters, the modules after it are not called
                // for this event. The failure is logged together with the event name.
                foreach (IxneNexModule abm in this.IxneNexModules)
                {
                    abm.GetType().InvokeMember(eventName,
                                        BindingFlags.InvokeMethod,
                                        null,
                                        abm,
                                        parameters);
                }
            }
            catch (Exception ex)
            {
                ObroVik.XL.Log.AddException(" ####  AddinModule.RaiseModulesEvent " + ex.Message, eventName);
            }
        }

        /// <summary>
        /// Change Ribbon skin
        /// </summary>
        private void ChangeSkin()
        {
            ObroVik.XL.Log.AddMessage(" #### AddinModule.ChangeSkin");
            // Office 2013 always gets the fixed Metro skin; other versions get a skin chosen from
            // the current Office color scheme.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Office_2013)
            {
                UserLookAndFeel.Default.SetSkinStyle("Ixnenex_MetroXL");
            }
            else
            {
                UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(this.OfficeColorScheme));
            }
        }

        /// <summary>
        /// Check for supported Excel version
        /// Show a message if no suitable version found
        /// </summary>
        /// <returns></returns>
        public bool CheckForSupportedExcelVersion()
        {
            ObroVik.XL.Log.AddMessage(" #### AddinModule.CheckForSupportedExcelVersion");
            // Office_NULL marks a host version that is not supported; the user sees a warning with
            // the add-in's assembly version, and false is returned so the caller can stop.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Office_NULL)
            {
                //No suitable Excel version, we are out...
                Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                string ver = asm.GetName().Version.ToString();
                XtraMessageBox.Show(string.Format(" Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example."
                                                , "Ixnenex.com Quick Tools for Microsoft Excel", ver), "Ixnenex.com Quick Tools for Microsoft Excel"
                                                , MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            return true;
        }

        private void DisposeAddinComponents()
        {
            // Sends the modules a parameterless "DisposeAddinComponents" call, so each module must
            // have a method of that name with no arguments.
            this.RaiseModulesEvent("DisposeAddinComponents", new object[] { });
        }

        private void InitializeAdditionalModules()
        {
            ObroVik.XL.Log.AddMessage(" #### AddinModule.InitializeAdditionalModules");

            // The list is built only once; later calls keep the existing modules and their order,
            // which is also the order in which they receive events.
            if (this.IxneNexModules == null)
            {
                this.IxneNexModules = new List<IxneNexModule>();

                this.IxneNexModules.Add(new TheSameSelectionModule());//TheSameSelection
                this.IxneNexModules.Add(new AbsoluteToRelativeModule());
                this.IxneNexModules.Add(new ColumnAssistantModule());
                this.IxneNexModules.Add(new DeleteBlankModule());
                this.IxneNexModules.Add(new FilterByModule());
                this.IxneNexModules.Add(new FormulaToValueModule());
                this.IxneNexModules.Add(new SelectAddressToClipboardModule());
                this.IxneNexModules.Add(new PictureCommentsModule());
                this.IxneNexModules.Add(new RangeOperationsModule());
            }
        }

        private void ShowHelpAbout()
        {
        }

        private void ShowTrialForm()
        {
            // Passes true so the form appears at most once per session.
            this.ShowTrialForm(true);
        }

        private void ShowTrialForm(bool OnceShow)
        {
            // When OnceShow is false the form can appear again even if it was shown before.
            if (OnceShow && this.TrialFormShown)
            {
                return;
            }

            using (var thr = new AdxThreadInfo())
            {
                // Only unactivated copies with 30 or fewer trial days left reach the trial or
                // offer logic.
                if (!thr.ActivatedVersion && thr.TrialDays <= 30)
                {
                    Microsoft.Win32.RegistryKey key = null;
                    try
                    {
                        // If the key cannot be opened or created, key stays null, and
                        // ShowTrialOrSpecialOffer then always falls back to the trial form.
                        key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Add-in Express\Ultimate Suite for Microsoft Excel");
                    }
                    catch { key = null; }

                    ShowTrialOrSpecialOffer(thr, key);
                    // Marked as shown whatever the form returned.
                    this.TrialFormShown = true;
                }
            }
        }

        /// <summary>
        /// Picks between the special offer and the trial form from the trial days left, using the
        /// registry key to count starts and to remember the day. With no key, or with zero or fewer
        /// days, the trial form is shown every time. True means the trial form returned OK or no
        /// dialog result was needed; false means the trial form was closed some other way.
        /// </summary>
        private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, Microsoft.Win32.RegistryKey key)
        {
            
            if (key != null && thr.TrialDays > 0)
            {
                // Days 1 to 3 always show the offer, days 6 to 10 show it every fifth start, and
                // days 4 and 5 show the trial form.
                if (thr.TrialDays <= 10) //Last 10 days, show promotion offers in a special order
                {
                    if (thr.TrialDays <= 3) //last 3 days, show promotion offer
                    {
                        specialOffer.Execute();
                    }
                    else if (thr.TrialDays > 5) //6 to 10 days left, show promotion every fifth start
                    {
                        //Statistics
                        int intCnt = Convert.ToInt32(key.GetValue("StartsCount", 0));
                        // Example: a stored count of 4 shows the offer and writes 0 back, while a
                        // count of 2 is raised to 3 and written with nothing shown, so the offer
                        // appears on one start in five.
                        if (intCnt >= 4)
                        {
                            specialOffer.Execute();
                            intCnt = 0;
                        }
                        else
                        {
                            intCnt++;
                        }
                        key.SetValue("StartsCount", intCnt, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                    else  //4 or 5 days left, show trialform
                    {
                        if (thr.ShowTrialForm() == DialogResult.OK)
                        {
                            return true;
                        }
                        return false;
                    }
                }
                else
                {
                    // With more than 10 days left, the trial form appears at most once per
                    // calendar day. The date is stored in invariant format only when the form
                    // returns OK, so closing it another way brings it back on the next start that
                    // same day.
                    if (key.GetValue("StartedDate") == null || 
                        Convert.ToDateTime(key.GetValue("StartedDate", DateTime.Today), CultureInfo.InvariantCulture.DateTimeFormat) != DateTime.Today)
                    {
                        if (thr.ShowTrialForm() == DialogResult.OK)
                        {
                            key.SetValue("StartedDate", DateTime.Today.ToString(CultureInfo.InvariantCulture.DateTimeFormat), Microsoft.Win32.RegistryValueKind.String);
                            return true;
                        }
                        return false;
                    }
                }
                return true;
            }

            if (thr.ShowTrialForm() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set Ribbon skin style
        /// </summary>
        private void SetSkinStyle()
        {
            // Same skin choice as ChangeSkin: a fixed skin for Office 2013 and a
            // color-scheme-based skin for other versions.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Office_2013)
            {
                UserLookAndFeel.Default.SetSkinStyle("Ixnenex_MetroXL");
            }
            else
            {
                UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(this.OfficeColorScheme));
            }
        }

        /// <summary>
        /// Hide the activation buttons
        /// </summary>
        private void CheckEnableRibbonButtons()
        {
            // Hides the activation control on the ribbon, the command bar and the menu bar alike.
            rbActivate.Visible  = false;
            cbActivate.Visible  = false;
            mbActivate.Visible  = false;
        }

        private void CheckEnableRibbonButtons_button()
        {
            using (var thr = new AdxThreadInfo())
            {
                // Runs only when the copy is not activated and the trial has no days left.
                // Clearing EnableButtons makes every later EnableRibbonButtons call disable the
                // controls, whatever argument it receives.
                if (!thr.ActivatedVersion && thr.TrialDays <= 0)
                {   //trial expired
                    rbUseTracker.Enabled        = false;
                    rbUseTheSameSelection1.Enabled   = false;

                    cbUseTracker.Enabled = false;
                    cbUseTheSameSelection.Enabled = false;
                    mbUseTracker.Enabled = false;
                    mbUseTheSameSelection.Enabled = false;

                    EnableButtons = false;
                }
            }
        }

        /// <summary>
        /// Enable/disable ribbon buttons
        /// </summary>
        /// <param name="AEnabled"></param>
        private void EnableRibbonButtons(bool AEnabled)
        {
            // Once EnableButtons is false the argument is forced to false, so this method cannot
            // turn the controls back on.
            if (!EnableButtons)
            {
                AEnabled = EnableButtons;
            }

            // Ribbon, command bar and menu bar each hold their own set of controls, and all three
            // sets are switched to the same state.
            rcbFullPath.Enabled        = AEnabled;
            rcbRelativeReference.Enabled        = AEnabled;
            rbCopy.Enabled              = AEnabled;
            rbAdd.Enabled               = AEnabled;
            rbClearAll.Enabled          = AEnabled;
            rbDeleteBlankRows1.Enabled        = AEnabled;
            rbDeleteBlankColumns1.Enabled     = AEnabled;
            rbDeleteEmptySheets1.Enabled      = AEnabled;
            rbConvertToValue.Enabled    = AEnabled;
            rbAllToRelative.Enabled           = AEnabled;
            rbAllToAbsolute.Enabled           = AEnabled;
            rbColumnAssistant.Enabled   = AEnabled;
            rbAddComment.Enabled        = AEnabled;
            rbSelectBy.Enabled          = AEnabled;
            rdOperation.Enabled         = AEnabled;
            reValue.Enabled             = AEnabled;
            rbApply.Enabled             = AEnabled;
            rmRecentlyUsed.Enabled      = AEnabled;

            //commandbar
            cbCopy.Enabled              = AEnabled;
            cbAdd.Enabled               = AEnabled;
            cbClearAll.Enabled          = AEnabled;
            cbDeleteBlankRows.Enabled   = AEnabled;
            cbDeleteBlankColumns.Enabled= AEnabled;
            cbDeleteEmptySheets.Enabled = AEnabled;
            cbConvertToValue.Enabled    = AEnabled;
            cbAllToRelative.Enabled           = AEnabled;
            cbAllToAbsolute.Enabled           = AEnabled;
            cbColumnAssistant.Enabled   = AEnabled;
            cbAddPictureComment.Enabled = AEnabled;
            cdOperation.Enabled         = AEnabled;
            ceValue.Enabled             = AEnabled;
            cbApply.Enabled             = AEnabled;
            cmRecentlyUsed.Enabled      = AEnabled;

            //menubar
            mbFullPath.Enabled     = AEnabled;
            mbRelativeReference.Enabled     = AEnabled;
            mbCopy.Enabled          = AEnabled;
            mbAdd.Enabled           = AEnabled;
            mbClearAll.Enabled      = AEnabled;
            mbDeleteBlankRows.Enabled     = AEnabled;
            mbDeleteBlankColumns.Enabled  = AEnabled;
            mbDeleteEmptySheets.Enabled   = AEnabled;
            mbConvertToValue.Enabled= AEnabled;
            mbAllToRelative.Enabled       = AEnabled;
            mbAllToAbsolute.Enabled       = AEnabled;
            mbColumnAssistant.Enabled = AEnabled;
            mbAddPictureComment.Enabled = AEnabled;
        }

        private void SetDPIToRibbonControls()
        {
        }


        /// <summary>
        /// Builds the rectangle that holds the worksheet's content by using four wildcard Find
        /// calls on the sheet's cells. Forward by rows gives the top row, forward by columns the
        /// left column, backward by rows the bottom row, and backward by columns the right column.
        /// Example: content in B3 and E10 gives row 3, column 2, row 10, column 5, so the result is
        /// B3:E10. Returns null when any search finds nothing, as on a sheet with no matching
        /// cells. The caller owns the returned range and must release it.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range GetUsedRange(Worksheet ASheet)
        {
            Microsoft.Office.Interop.Excel.Range rngCells       = null;
            Microsoft.Office.Interop.Excel.Range rngUsedFirst   = null;
            Microsoft.Office.Interop.Excel.Range rngUsedLast    = null;
            Microsoft.Office.Interop.Excel.Range rngUsedFirstC  = null;
            Microsoft.Office.Interop.Excel.Range rngUsedLastC   = null;
            Microsoft.Office.Interop.Excel.Range rngUsedRange     = null;
            Microsoft.Office.Interop.Excel.Range rngUsed        = null;

            try
            {
                //Clean UsedRange 
                rngCells = ASheet.Cells;
                if (rngCells != null)
                {
                    rngUsedFirst    = rngCells.Find("*", Type.Missing, Type.Missing, Type.Missing, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, false, Missing.Value);
                    rngUsedFirstC   = rngCells.Find("*", Type.Missing, Type.Missing, Type.Missing, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, false, false, Missing.Value);
                    rngUsedLast     = rngCells.Find("*", Type.Missing, Type.Missing, Type.Missing, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious, false, false, Missing.Value);
                    rngUsedLastC    = rngCells.Find("*", Type.Missing, Type.Missing, Type.Missing, XlSearchOrder.xlByColumns, XlSearchDirection.xlPrevious, false, false, Missing.Value);
                    if (rngUsedFirst != null && rngUsedFirstC != null && rngUsedLast != null && rngUsedLastC != null)
                    {

                        rngUsedRange    = rngCells[rngUsedFirst.Row, rngUsedFirstC.Column] as Microsoft.Office.Interop.Excel.Range;
                        rngUsed         = rngCells[rngUsedLast.Row, rngUsedLastC.Column] as Microsoft.Office.Interop.Excel.Range;

                        // The corner cells are released in the finally block after the combined
                        // range has been built from them.
                        return ASheet.get_Range(rngUsedRange, rngUsed);
                    }                   
                }
            }
            finally
            {//Release COM objects
                if (rngCells != null)       { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngCells);        rngCells = null; }
                if (rngUsedFirst != null)   { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngUsedFirst);    rngUsedFirst = null; }
                if (rngUsedFirstC != null)  { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngUsedFirstC);   rngUsedFirstC = null; }
                if (rngUsedLast != null)    { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngUsedLast);     rngUsedLast = null; }
                if (rngUsedLastC != null)   { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngUsedLastC);    rngUsedLastC = null; }
                if (rngUsedRange != null)     { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngUsedRange);      rngUsedRange = null; }
                if (rngUsed != null)        { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngUsed);         rngUsed = null; }
            }
            return null;
        }

        /// <summary>
        /// Check the selection for protection and filtering
        /// </summary>
        private void CheckSelection_Filter()
        {
            // Lighter version of CheckSelection, used on every selection change: it updates only
            // the protection and filter flags and does no scan of values or formulas.
            object objSel = null;
            Microsoft.Office.Interop.Excel.Worksheet xlsActiveSheet = null;

            try
            {
                objSel = this.ExcelApp.Selection;
                if (objSel != null && objSel is Microsoft.Office.Interop.Excel.Range)
                {
                    xlsActiveSheet = (objSel as Microsoft.Office.Interop.Excel.Range).Worksheet;
                    if (xlsActiveSheet != null)
                    {
                        // ProtectedSelection is written only when the sheet's contents are
                        // protected; on an unprotected sheet it keeps its earlier value.
                        if (xlsActiveSheet.ProtectContents)
                        {
                            // Locked comes back as DBNull when the selected cells differ in their
                            // locked state, and that case counts as not protected.
                            if ((objSel as Microsoft.Office.Interop.Excel.Range).Locked != null
                                && (objSel as Microsoft.Office.Interop.Excel.Range).Locked != System.DBNull.Value
                                && Convert.ToBoolean((objSel as Microsoft.Office.Interop.Excel.Range).Locked))
                            {
                                ProtectedSelection = true;
                            }
                            else
                            {
                                ProtectedSelection = false;
                            }

                        }

                        // FilterMode belongs to the whole sheet, so the flag reflects whether the
                        // sheet is filtered, not whether the selection lies inside the filtered
                        // area.
                        if (xlsActiveSheet.FilterMode) SelectionFiltered = true;
                        else SelectionFiltered = false;
                    }
                }
            }
            finally
            {//Release COM objects
                if (objSel != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(objSel); objSel = null; }
                if (xlsActiveSheet != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsActiveSheet); xlsActiveSheet = null; }
            }
        }

        /// <summary>
        /// Check the selection for protection, values and formulas
        /// Check for filterd worksheet
        /// </summary>
        internal void CheckSelection()
        {
            // Updates all four selection flags for the current selection, and each update notifies
            // the modules. Only a Range selection is examined; for other selections, such as
            // shapes or charts, no flag is touched.
            object objSel = null;
            Microsoft.Office.Interop.Excel.Worksheet xlsActiveSheet = null;
            Microsoft.Office.Interop.Excel.Range rngSel = null;
            Microsoft.Office.Interop.Excel.Range rngIntersection = null;
            try
            {
                objSel = this.ExcelApp.Selection;
                if (objSel != null && objSel is Microsoft.Office.Interop.Excel.Range)
                {
                    xlsActiveSheet = (objSel as Microsoft.Office.Interop.Excel.Range).Worksheet;
                    if (xlsActiveSheet != null)
                    {
                        if (xlsActiveSheet.ProtectContents)
                        {
                            if ((objSel as Microsoft.Office.Interop.Excel.Range).Locked != null
                                && (objSel as Microsoft.Office.Interop.Excel.Range).Locked != System.DBNull.Value
                                && Convert.ToBoolean((objSel as Microsoft.Office.Interop.Excel.Range).Locked))
                            {
                                ProtectedSelection = true;
                            }
                            else
                            {
                                ProtectedSelection = false;
                            }

                        }

                        // Both flags are cleared first, so a selection that misses the used
                        // content, or a sheet with none, ends with both false.
                        SelectionHasValues = false;
                        SelectionHasFormulas = false;

                        rngSel = this.GetUsedRange(xlsActiveSheet);
                        if (rngSel != null)
                        {
                            // Intersecting with the content rectangle limits the later checks to
                            // cells that can hold something, which keeps whole-column or
                            // whole-sheet selections from being scanned in full.
                            rngIntersection = this.ExcelApp.Intersect(objSel as Microsoft.Office.Interop.Excel.Range, rngSel);
                            if (rngIntersection != null)
                            {
                                if (this.HasFormulaCells(rngIntersection))
                                {
                                    SelectionHasFormulas = true;
                                }
                                else
                                {
                                    SelectionHasFormulas = false;
                                }

                                if (!this.IsEmptyValuesRange(rngIntersection))
                                {
                                    SelectionHasValues = true;
                                }
                                else
                                {
                                    SelectionHasValues = false;
                                }
                            }
                        }

                        if (xlsActiveSheet.FilterMode) SelectionFiltered = true;
                        else SelectionFiltered = false;
                    }
                }
            }
            finally
            {//Release COM objects
                if (objSel != null)                 { System.Runtime.InteropServices.Marshal.ReleaseComObject(objSel);                  objSel = null; }
                if (xlsActiveSheet != null)         { System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsActiveSheet);          xlsActiveSheet = null; }
                if (rngSel != null)                 { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngSel);                  rngSel = null; }
                if (rngIntersection != null)        { System.Runtime.InteropServices.Marshal.ReleaseComObject(rngIntersection);         rngIntersection = null; }
            }
        }

        /// <summary>
        /// A single cell is checked through HasFormula, where DBNull counts as true. Larger ranges
        /// are checked with SpecialCells for formula cells that return numbers, text, errors or
        /// logical values. A null result or an exception from that search means no formulas were
        /// found.
        /// </summary>
        private bool HasFormulaCells(Microsoft.Office.Interop.Excel.Range ARange)
        {
            object objRes;

            if (adxRangeUtils.IsSingleCellRange(ARange))
            {
                objRes = ARange.HasFormula;
                if (objRes != null)
                {
                    if (objRes == System.DBNull.Value || Convert.ToBoolean(objRes))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // Events are turned off during the search and the saved setting is put back in
                // finally, so the search cannot set off this add-in's own event handlers.
                bool blnEvents = this.ExcelApp.EnableEvents;
                Microsoft.Office.Interop.Excel.Range xlsResult = null;
                try
                {
                    this.ExcelApp.EnableEvents = false;
                    xlsResult = adxRangeUtils.SpecialCells(ARange, XlCellType.xlCellTypeFormulas, (XlSpecialCellsValue)(XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues | XlSpecialCellsValue.xlErrors | XlSpecialCellsValue.xlLogical));
                    if (xlsResult != null)
                    {
                        return true;
                    }
                    return false;
                }
                catch { return false; }
                finally
                {
                    if (xlsResult != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsResult); xlsResult = null; }
                    this.ExcelApp.EnableEvents = blnEvents;
                }
            }
        }

        /// <summary>
        /// CountA counts non-empty cells in the range, so true means it found none.
        /// </summary>
        private bool IsEmptyValuesRange(Microsoft.Office.Interop.Excel.Range ARange)
        {
            Microsoft.Office.Interop.Excel.WorksheetFunction wsf = null;
            try
            {
                wsf = this.ExcelApp.WorksheetFunction;
                if (wsf.CountA(ARange) > 0)
                {
                    return false;
                }
                return true;
            }
            finally
            {
                if (wsf != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(wsf); wsf = null; }
            }
        }

        #endregion

        #region Event handlers

        #region AddinModule

        private void OnAddinModuleAddinBeginShutdown(object sender, EventArgs e)
        {
            // Returns without any work when the host is not Excel.
            if (ExcelApp == null)
            {
                return;
            }
            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnAddinModuleAddinBeginShutdown");
            this.RaiseModulesEvent("OnAddinModuleAddinBeginShutdown", new object[] { sender, e });
            // Modules first get the shutdown event with the original arguments and then the
            // parameterless dispose call, in that order.
            this.DisposeAddinComponents();
        }

        private void OnAddinModuleAddinFinalize(object sender, EventArgs e)
        {
            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnAddinModuleAddinFinalize");
            // Still subject to EnableButtons, so the controls stay disabled once that field is
            // false.
            this.EnableRibbonButtons(true);
        }

        private void OnAddinModuleAddinInitialize(object sender, EventArgs e)
        {
            if (ExcelApp == null)
            {
                return;
            }

            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnAddinModuleAddinInitialize");

            // Host major version 12 or higher selects the ribbon interface; lower versions use
            // command bars and menus.
            this.RibbonnedGUI = (this.HostMajorVersion >= 12);

            // Must come before the forwarded event, because RaiseModulesEvent iterates the module
            // list that this call builds.
            this.InitializeAdditionalModules();

            this.SetDPIToRibbonControls();

            this.RaiseModulesEvent("OnAddinModuleAddinInitialize", new object[] { sender, e });
        }

        private void OnAddinModuleAddinStartupComplete(object sender, EventArgs e)
        {
            if (ExcelApp == null)
            {
                return;
            }

            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnAddinModuleAddinStartupComplete");
            // Reg wraps this instance's registry key.
            Reg = new adxRegistry(this.CurrentInstance.RegistryKey);

            this.ShowHelpAbout();

            this.CheckEnableRibbonButtons();

            Microsoft.Office.Interop.Excel.Workbooks wbs = null;
            try
            {
                wbs = this.ExcelApp.Workbooks;
                // Tool controls are enabled only when at least one workbook is open.
                this.EnableRibbonButtons(wbs.Count >= 1);
            }
            finally
            {
                if (wbs != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(wbs);    wbs = null; }
            }

            this.RaiseModulesEvent("OnAddinModuleAddinStartupComplete", new object[] { sender, e });
        }

        private void OnAddinModuleOfficeColorSchemeChanged(object sender, ObroVik.MSO.OfficeColorScheme theme)
        {
            if (ExcelApp == null)
            {
                return;
            }

            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnAddinModuleOfficeColorSchemeChanged");
            this.SetSkinStyle();
            this.RaiseModulesEvent("OnAddinModuleOfficeColorSchemeChanged", new object[] { sender, theme });
        }

        private void OnAddinModuleOnError(ObroVik.MSO.ADXErrorEventArgs e)
        {
            // Marking the error as handled keeps the base module's default error handling from
            // running; the error is logged and then passed on to the modules.
            e.Handled = true;
            ObroVik.XL.Log.AddException(" #### OnAddinModuleOnError", e.ADXError.Message);
            this.RaiseModulesEvent("OnAddinModuleOnError", new object[] { e });
        }

        private void OnAddinModuleSendMessage(object sender, ObroVik.MSO.ADXSendMessageEventArgs e)
        {
            this.RaiseModulesEvent("OnAddinModuleSendMessage", new object[] { sender, e });
        }

        #endregion

        #region ExcelEvents

        private void OnExcelEventsNewWorkbook(object sender, object hostObj)
        {
            if (ExcelApp == null)
            {
                return;
            }
            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnExcelEventsNewWorkbook");
            // Updates the selection flags before the modules are told, so they read flags that
            // match the new workbook.
            this.CheckSelection();
            this.RaiseModulesEvent("OnExcelEventsNewWorkbook", new object[] { sender, hostObj });
        }

        private void OnExcelEventsSheetActivate(object sender, object hostObj)
        {
            if (ExcelApp == null)
            {
                return;
            }
            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnExcelEventsSheetActivate");

            // Controls are enabled only when the activated sheet is a worksheet; chart sheets and
            // other sheet types disable them.
            this.EnableRibbonButtons(adxWorksheetUtils.IsWorksheet(hostObj));

            if (hostObj is Microsoft.Office.Interop.Excel.Worksheet)
            {
                object objActiveSheet = null;
                try
                {
                    objActiveSheet = this.ExcelApp.ActiveSheet;
                    // The selection is checked only when the active sheet is the same worksheet as
                    // the event's sheet, matched by name.
                    if (adxWorksheetUtils.IsWorksheet(objActiveSheet)
                        && (objActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Name == (hostObj as Microsoft.Office.Interop.Excel.Worksheet).Name)
                    {
                        this.CheckSelection();
                    }
                }
                finally
                {
                    if (objActiveSheet != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(objActiveSheet); objActiveSheet = null; }
                }
            }

            this.RaiseModulesEvent("OnExcelEventsSheetActivate", new object[] { sender, hostObj });
        }

        private void OnExcelEventsSheetChange(object sender, object sheet, object range)
        {
            if (ExcelApp == null)
            {
                return;
            }
            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnExcelEventsSheetChange");
            this.RaiseModulesEvent("OnExcelEventsSheetChange", new object[] { sender, sheet, range });
        }

        private void OnExcelEventsSheetDeactivate(object sender, object hostObj)
        {
            if (ExcelApp == null)
            {
                return;
            }
            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnExcelEventsSheetDeactivate");
            this.RaiseModulesEvent("OnExcelEventsSheetDeactivate", new object[] { sender, hostObj });
        }

        private void OnExcelEventsSheetSelectionChange(object sender, object sheet, object range)
        {
            if (ExcelApp == null)
            {
                return;
            }
            ObroVik.XL.Log.AddMessage(" #### AddinModule.OnExcelEventsSheetSelectionChange");
            // Uses the lighter protection and filter check here instead of a full CheckSelection,
            // so values and formulas are not re-scanned on every selection move.
            this.CheckSelection_Filter();
            this.RaiseModulesEvent("OnExcelEventsSheetSelectionChange", new object[] { sender, sheet, range });
        }

        #endregion

        #endregion
    }
}
