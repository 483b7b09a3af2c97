/*
 * Three wizard dialogs drive the consolidate, combine and copy-to-several-sheets operations on
 * Excel ranges, each stepping through its own tab sequence on top of the shared CwwWizard base.
 * Each wizard applies a consolidation mode in Initialize. NextClick validates the active tab
 * before moving on, and BackClick walks the sequence in reverse without validating. When the last
 * tab validates, the select-sheets tab prepares the action data, the wizard type and mode are
 * recorded for the crash handler, and the dialog closes with DialogResult.OK. Captions and step
 * numbers come from the active tab's id.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLConsolidate.Localization;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.Common;
using ui = ObroVik.AddIns.XLConsolidate.Localization.ui;
using messages = ObroVik.AddIns.XLConsolidate.Localization.messages;

namespace ObroVik.AddIns.XLConsolidate
{
    /// <summary>
    /// Hidden from COM. The constructor and Initialize fix this wizard to the
    /// consolidate-to-one-sheet mode with three numbered tabs: select sheets, options and
    /// destination.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ConsolidateWizard : CwwWizard
    {
        #region Constructor
        /// <summary>
        /// DEVELOPER: This class was designed to use by Ultimate agregator add-in only and not to use in the ADD-INs individually
        /// </summary>
        internal ConsolidateWizard(AddinManager manager, WizardType wizardType) :base(manager, wizardType)
        {
            // Both header exclusions on the shared range dialog are turned off before
            // PrepareSelection runs, so the initial selection is prepared with header rows kept.
            AddinManager.SelectRangeDialog.ExcludeHeaderRow = false;
            AddinManager.SelectRangeDialog.ExcludeFilteredHeader = false;
            PrepareSelection();
        }
        #endregion

        #region Wizard overriden methods
        /// <summary>
        /// Initialise wizard - select first tab
        /// </summary>
        protected override void Initialize()
        {
            // Base initialization runs first. The mode is set before the first tab is created and
            // initialized, so it is already in place when that tab sets itself up.
            base.Initialize();

            SetConsolidationMode(ConsolidationMode.ConsolidateToOneSheet);

            ActiveTab = GetSelectSheetsTab();
            ActiveTab.Initialize();
        }

        /// <summary>
        /// Returns localized wizard caption with step info
        /// </summary>
        public override string CaptionWizard()
        {
            // Every numbered tab uses the same format string filled with CurrentStep and Steps;
            // with Steps fixed at 3, the options tab reads as step 2 of 3. The finish tab and any
            // unknown tab get the plain caption without step info.
            switch (ActiveTab.Id)
            {
                case WizardTabId.SelectSheetsTab:
                    return String.Format(ui.CaptionWizardConsolidateWithStep, CurrentStep, Steps);

                case WizardTabId.ConsolidateOptionsTab:
                    return String.Format(ui.CaptionWizardConsolidateWithStep, CurrentStep, Steps);

                case WizardTabId.DestinationTab:
                    return String.Format(ui.CaptionWizardConsolidateWithStep, CurrentStep, Steps);

                case WizardTabId.FinishTab:
                    return ui.CaptionWizardConsolidate;

                default:
                    return ui.CaptionWizardConsolidate;
            }
        }

        /// <summary>
        /// Returns localized caption
        /// </summary>
        public override string CaptionText(WizardTabId wizardTabId)
        {
            // Maps each tab to its heading text. The finish tab shows the processing text, and any
            // other id yields an empty string.
            switch (wizardTabId)
            {
                case WizardTabId.SelectSheetsTab:
                    return ui.txtSelectSheetsConsolidation;
                
                case WizardTabId.ConsolidateOptionsTab:
                    return ui.txtConsolidateOptions;
                
                case WizardTabId.DestinationTab:
                    return ui.txtDestination;

                case WizardTabId.FinishTab:
                    return ui.txtProcessing;

                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns total numder of steps in the current wizard
        /// </summary>
        public override int Steps
        {
            // Fixed at three; the finish tab and any unlisted tab are numbered with this same
            // value.
            get { return 3; }
        }

        /// <summary>
        /// Returns current step number relative to wizardTabId
        /// </summary>
        public override int Step(WizardTabId wizardTabId)
        {
            // Example: DestinationTab returns 3, which equals Steps, so the last input tab and the
            // finish tab carry the same number.
            switch (wizardTabId)
            {
                case WizardTabId.SelectSheetsTab: return 1;
                case WizardTabId.ConsolidateOptionsTab: return 2;
                case WizardTabId.DestinationTab: return 3;
                case WizardTabId.FinishTab: return this.Steps; //NOTE: Finish page is numbered as the last applicable page in the caption
                default:
                    return this.Steps;
            }
        }

        public override void BackClick()
        {
            // Back moves one tab toward the start and skips validation. On the select-sheets tab,
            // or any tab not listed, nothing changes.
            switch (ActiveTab.Id)
            {
                case WizardTabId.DestinationTab:
                    ActiveTab = GetConsolidateOptionsTab();
                    break;

                case WizardTabId.ConsolidateOptionsTab:
                {
                    ActiveTab = GetSelectSheetsTab();
                    // Focus goes to Next after returning to the first tab, since Back has no
                    // further target from there.
                    buttonNext.Focus();
                    break;
                }
            }
            
        }

        public override void NextClick()
        {
            // Tabs may throw add-in exceptions while validating or preparing data. The catch below
            // decides whether the user sees a warning, sees nothing, or the exception propagates.
            try
            {
                switch (ActiveTab.Id)
                {               
                    case WizardTabId.SelectSheetsTab:
                        // Validate gates each transition: when it returns false, the active tab
                        // stays unchanged.
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetConsolidateOptionsTab();                            
                        }
                        break;

                    case WizardTabId.ConsolidateOptionsTab:
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetDestinationTab();                            
                        }
                        break;

                    case WizardTabId.DestinationTab:                            
                        if (ActiveTab.Validate())
                        {
                            // Action data is prepared from the sheet selection only after the
                            // destination tab has validated. A failure here is caught below, and
                            // the wizard then stays open instead of closing.
                            this.GetSelectSheetsTab().PrepareActionData();    
                                                                                                                                        
                            // The crash mark is two enum names joined by a semicolon: the wizard
                            // type's name, then ';', then the DataConsolidationMode name, such as
                            // ConsolidateToOneSheet when that is the current mode.
                            CrashControl.MarkAddin(GetStatisticAddin(), _wizardType.ToString() + ";" + Options.DataConsolidationMode.ToString()); //mark the wizard mode for the crash handler

                            // DialogResult.OK tells the caller the wizard finished; CancelClick
                            // closes without setting it.
                            this.DialogResult = DialogResult.OK;
                            this.Close();  
                        }
                        break;
                }

            }
            catch (EAdxExcelAddinException exAdx)
            {
                // Abort exceptions end the click silently and leave the current tab active.
                if (exAdx is EAdxExcelAddinAbortException)
                    return;

                // Add-in warnings are shown with their own message, and the wizard stays on the
                // same tab.
                if (exAdx is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(this.getIcon(), exAdx.Message, AddinManager.CurrentMessageCaption);
                    return;
                }

                // Error code 3 from the Excel utilities is replaced by the generic
                // select-a-valid-range warning rather than its own message.
                if (exAdx is EAdxExcelUtilsException && (exAdx as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(getIcon(), messages.WarningSelectValidRange, AddinManager.CurrentMessageCaption);
                    return;
                }
                // Anything else is rethrown with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// The method to invoke in the cancel button's click event handler
        /// </summary>
        public override void CancelClick()
        {
            if (ActiveTab == finishTab) //stop reading ranges in case of user press Cancel while the wizard is still working
                ActionProcess.Instance.InterruptSearch();

            this.Close();
        }
        #endregion       
    }

    /// <summary>
    /// Combine variant with four numbered tabs. The select-columns tab is shown only when
    /// AppOptions enables column selection, and NextClick and BackClick both check that flag so the
    /// forward and backward paths match.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class CombineWizard : CwwWizard
    {
        #region Constructor
        /// <summary>
        /// DEVELOPER: This class was designed to use by Ultimate agregator add-in only and not to use in the ADD-INs individually
        /// </summary>
        internal CombineWizard(AddinManager manager, WizardType wizardType) : base(manager, wizardType)
        {
            // Same header settings as the consolidate wizard, again applied before the initial
            // selection is prepared.
            AddinManager.SelectRangeDialog.ExcludeHeaderRow = false;
            AddinManager.SelectRangeDialog.ExcludeFilteredHeader = false;
            PrepareSelection();
        }
        #endregion
        
        #region Wizard overriden methods
        /// <summary>
        /// Initialise wizard - select first tab
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            SetConsolidationMode(ConsolidationMode.CombineToOneSheet);

            // Set after the mode on every Initialize, so column matching is switched on each time
            // the wizard starts, whatever value it had before.
            Options.CopyOnlyMatchingColumns = true;

            ActiveTab = GetSelectSheetsTab();
            ActiveTab.Initialize();
        }

        /// <summary>
        /// Returns localized wizard caption with step info
        /// </summary>
        public override string CaptionWizard()
        {
            // Numbered the same way as the consolidate wizard, but with Steps fixed at 4; for
            // example, the destination tab reads 4 of 4.
            switch (ActiveTab.Id)
            {
                case WizardTabId.SelectSheetsTab:
                    return String.Format(ui.CaptionWizardCombineWithStep, CurrentStep, Steps);

                case WizardTabId.SelectColumnsTab:
                    return String.Format(ui.CaptionWizardCombineWithStep, CurrentStep, Steps);
                
                case WizardTabId.AdvCopyOptionsTab:
                    return String.Format(ui.CaptionWizardCombineWithStep, CurrentStep, Steps);
               
                case WizardTabId.DestinationTab:
                    return String.Format(ui.CaptionWizardCombineWithStep, CurrentStep, Steps);

                case WizardTabId.FinishTab:
                    return ui.CaptionWizardCombine;

                default:
                    return ui.CaptionWizardCombine;
            }
        }

        /// <summary>
        /// Returns localized caption
        /// </summary>
        public override string CaptionText(WizardTabId wizardTabId)
        {
            switch (wizardTabId)
            {
                case WizardTabId.SelectSheetsTab:
                    return ui.txtSelectSheetsCombine;

                case WizardTabId.SelectColumnsTab:
                    return ui.txtSelectColumnsToCombine;
                
                case WizardTabId.AdvCopyOptionsTab:
                    return ui.txtAddOptionsCombine;
               
                case WizardTabId.DestinationTab:
                    return ui.txtDestination;

                case WizardTabId.FinishTab:
                    return ui.txtProcessing;
                
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns total numder of steps in the current wizard
        /// </summary>
        public override int Steps
        {
            // Fixed at four even when the select-columns tab is skipped.
            get { return 4; }
        }

        /// <summary>
        /// Returns current step number relative to wizardTabId
        /// </summary>
        public override int Step(WizardTabId wizardTabId)
        {
            // Numbers are fixed per tab whether or not the columns tab is shown. With column
            // selection off, the steps a user passes through are numbered 1, 3 and 4.
            switch (wizardTabId)
            {
                case WizardTabId.SelectSheetsTab: return 1;
                case WizardTabId.SelectColumnsTab: return 2;
                case WizardTabId.AdvCopyOptionsTab: return 3;
                case WizardTabId.DestinationTab: return 4;
                case WizardTabId.FinishTab: return this.Steps; //NOTE: Finish page is numbered as the last applicable page in the caption
                default:
                    return this.Steps; 
            }
        }

        public override void BackClick()
        {
            // Back from the options tab mirrors Next. It returns to the columns tab only when
            // column selection is enabled; otherwise it goes straight to the sheets tab.
            switch (ActiveTab.Id)
            {
                case WizardTabId.DestinationTab:
                    ActiveTab = GetAdvCopyOptionsTab();
                    break;

                case WizardTabId.AdvCopyOptionsTab:
                    if (AppOptions.Instance.EnableSelectColumns)
                        ActiveTab = GetSelectColumnsTab();
                    else
                        ActiveTab = GetSelectSheetsTab();                    
                    break;

                case WizardTabId.SelectColumnsTab:                    
                    ActiveTab = GetSelectSheetsTab();                    
                    break;
            }
        }

        public override void NextClick()
        {
            try
            {
                switch (ActiveTab.Id)
                {                               
                    case WizardTabId.SelectSheetsTab:
                        if (ActiveTab.Validate())
                        {
                            // The columns tab is initialized each time it is entered from the
                            // sheets tab, unlike the options and destination tabs, which are only
                            // activated.
                            if (AppOptions.Instance.EnableSelectColumns)
                            {
                                ActiveTab = GetSelectColumnsTab();
                                ActiveTab.Initialize();
                            }
                            else
                            {
                                ActiveTab = GetAdvCopyOptionsTab();
                            }
                        }
                        break;

                    case WizardTabId.SelectColumnsTab:
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetAdvCopyOptionsTab();
                        }
                        break;

                    case WizardTabId.AdvCopyOptionsTab:
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetDestinationTab();
                        }
                        break;

                    case WizardTabId.DestinationTab:                            
                        if (ActiveTab.Validate())
                        {
                            // Same finishing sequence as the consolidate wizard: prepare the
                            // action data, mark the crash info, then close with OK.
                            this.GetSelectSheetsTab().PrepareActionData();    
                                                                                                                                        
                            CrashControl.MarkAddin(GetStatisticAddin(), _wizardType.ToString() + ";" + Options.DataConsolidationMode.ToString()); //mark the wizard mode for the crash handler

                            this.DialogResult = DialogResult.OK;
                            this.Close();  
                        }
                        break;
                }

            }
            catch (EAdxExcelAddinException exAdx)
            {
                if (exAdx is EAdxExcelAddinAbortException)
                    return;

                if (exAdx is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(this.getIcon(), exAdx.Message, AddinManager.CurrentMessageCaption);
                    return;
                }

                if (exAdx is EAdxExcelUtilsException && (exAdx as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(getIcon(), messages.WarningSelectValidRange, AddinManager.CurrentMessageCaption);
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// The method to invoke in the cancel button's click event handler
        /// </summary>
        public override void CancelClick()
        {
            // InterruptSearch runs only while the finish tab is active. On any other tab, Cancel
            // simply closes the dialog.
            if (finishTab!=null && ActiveTab == finishTab) //stop reading ranges in case of user press Cancel while the wizard is still working
                ActionProcess.Instance.InterruptSearch();

            this.Close();
        }
        #endregion       
    }

    /// <summary>
    /// Copy-to-several-sheets wizard. The generic type starts on a type tab where the user picks
    /// the copy mode. The four preset types start on the sheets tab with the mode already fixed.
    /// The destination tab appears only in CopyToOneSheet mode.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class CopySeveralWizard : CwwWizard
    {
        #region Private Fields

        /// <summary>
        /// Set once PrepareSelection has run, so the selection is prepared at most once per wizard
        /// instance, whether that happens in Initialize or when leaving the type tab.
        /// </summary>
        private Boolean firstSelection;

        #endregion Private Fields

        #region Constructor
        /// <summary>
        /// DEVELOPER: This class was designed to use by Ultimate agregator add-in only and not to use in the ADD-INs individually
        /// </summary>
        internal CopySeveralWizard(AddinManager manager, WizardType wizardType)
            : base(manager, wizardType)
        {
            // Unlike the other two wizards, this constructor does not call PrepareSelection; it is
            // deferred until the sheets tab is first reached.
            AddinManager.SelectRangeDialog.ExcludeHeaderRow = false;
            AddinManager.SelectRangeDialog.ExcludeFilteredHeader = false;
        }
        #endregion

        #region Wizard overriden methods
        /// <summary>
        /// Initialise wizard - select first tab
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // The destination defaults to the CellA1LocalAddress value before any tab is shown.
            Options.DestinationTopLeftCellShortAddress = CellA1LocalAddress;

            // The stored copy mode is applied first. The generic CopySeveral type keeps it, while
            // each preset type below overwrites both the option and the applied mode.
            this.SetConsolidationMode(Options.DataCopySeveralMode);
            switch (WizardType)
            {
                case WizardType.CopySeveral:
                    ActiveTab = GetCopySeveralTypeTab();
                    break;
                
                case WizardType.Copy1Several:
                    // The assignment expression stores the preset mode in Options and passes the
                    // same value to SetConsolidationMode, so the two stay equal; for example,
                    // Copy3Several stores and applies OnlyValues.
                    this.SetConsolidationMode(Options.DataCopySeveralMode = ConsolidationMode.CopyRangeFormulasOnly);
                    ActiveTab = GetSelectSheetsTab();
                    // The sheets tab is initialized before PrepareSelection, the same order
                    // NextClick uses when leaving the type tab.
                    ActiveTab.Initialize();
                    if (!firstSelection)
                    {
                        PrepareSelection();
                        firstSelection = true;
                    }
                    break;
                
                case WizardType.Copy2Several:
                    this.SetConsolidationMode(Options.DataCopySeveralMode = ConsolidationMode.CopyOnlyFormulas);
                    ActiveTab = GetSelectSheetsTab();
                    ActiveTab.Initialize();
                    if (!firstSelection)
                    {
                        PrepareSelection();
                        firstSelection = true;
                    }
                    break;
                
                case WizardType.Copy3Several:
                    this.SetConsolidationMode(Options.DataCopySeveralMode = ConsolidationMode.OnlyValues);
                    ActiveTab = GetSelectSheetsTab();
                    ActiveTab.Initialize();
                    if (!firstSelection)
                    {
                        PrepareSelection();
                        firstSelection = true;
                    }
                    break;
                
                case WizardType.Copy4Several:
                    this.SetConsolidationMode(Options.DataCopySeveralMode = ConsolidationMode.CopyToOneSheet);
                    ActiveTab = GetSelectSheetsTab();
                    ActiveTab.Initialize();
                    if (!firstSelection)
                    {
                        PrepareSelection();
                        firstSelection = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces the base range selection with ExcelHelper.ActivateRange, passing false for both
        /// of its flags.
        /// </summary>
        public override void SelectRange(Range range)
        {
            ExcelHelper.ActivateRange(range, false, false);
        }

        /// <summary>
        /// Returns localized wizard caption with step info
        /// </summary>
        public override string CaptionWizard()
        {
            // Step numbers are written as constants rather than taken from Step or CurrentStep. In
            // any mode other than CopyToOneSheet, Steps is 3, so the options tab reads 3 of 3; in
            // CopyToOneSheet, the destination tab reads 4 of 4.
            switch (ActiveTab.Id)
            {
                case WizardTabId.CopySeveralTypeTab:
                    return String.Format(ui.CaptionWizardCopySeveralWithStep, 1, Steps);

                case WizardTabId.SelectSheetsTab:
                    return String.Format(ui.CaptionWizardCopySeveralWithStep, 2, Steps);
                
                case WizardTabId.AdvCopyOptionsTab:
                    return String.Format(ui.CaptionWizardCopySeveralWithStep, 3, Steps);
               
                case WizardTabId.DestinationTab:
                    return String.Format(ui.CaptionWizardCopySeveralWithStep, 4, Steps);

                case WizardTabId.FinishTab:
                    return ui.CaptionWizardCopySeveral;

                default:
                    return ui.CaptionWizardCopySeveral;
            }
        }

        /// <summary>
        /// Returns localized caption
        /// </summary>
        public override string CaptionText(WizardTabId wizardTabId)
        {
            switch (wizardTabId)
            {
                case WizardTabId.SelectSheetsTab:
                    return ui.txtSelectSheetsCopySeveral;

                case WizardTabId.CopySeveralTypeTab:
                    return ui.txtTypeCopySeveral;               
                
                case WizardTabId.AdvCopyOptionsTab:
                    return ui.txtAddOptionsCopySeveral;
                
                case WizardTabId.DestinationTab:
                    return ui.txtDestination;

                case WizardTabId.FinishTab:
                    return ui.txtProcessing;
                
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns total numder of steps in the current wizard
        /// </summary>
        public override int Steps
        {
            get
            {
                // The destination tab is reached only in CopyToOneSheet mode, which adds the
                // fourth step. Every other mode finishes from the options tab.
                if (Options.DataCopySeveralMode != ConsolidationMode.CopyToOneSheet)
                    return 3;
                else
                    return 4;
            }
        }

        /// <summary>
        /// Returns current step number relative to wizardTabId
        /// </summary>
        public override int Step(WizardTabId wizardTabId)
        {
            // DestinationTab has no case and falls to the default, which returns Steps, that is 4
            // in CopyToOneSheet mode.
            switch (wizardTabId)
            {
                case WizardTabId.CopySeveralTypeTab: return 1;
                case WizardTabId.SelectSheetsTab: return 2;
                case WizardTabId.AdvCopyOptionsTab: return 3;
                case WizardTabId.FinishTab: return this.Steps; //NOTE: Finish page is numbered as the last applicable page in the caption
                default:
                    return this.Steps;
            }
        }

        public override void BackClick()
        {
            // Back from the sheets tab returns to the type tab, even when a preset wizard type
            // started directly on the sheets tab.
            switch (ActiveTab.Id)
            {
                case WizardTabId.DestinationTab:
                    ActiveTab = GetAdvCopyOptionsTab();
                    break;

                case WizardTabId.AdvCopyOptionsTab:
                {
                    ActiveTab = GetSelectSheetsTab();
                    // Focus moves to Next after going back to the sheets tab.
                    buttonNext.Focus();
                    break;
                }
                case WizardTabId.SelectSheetsTab:
                    ActiveTab = GetCopySeveralTypeTab();
                    break;
            }
        }

        public override void NextClick()
        {
            try
            {
                switch (ActiveTab.Id)
                {
                    case WizardTabId.CopySeveralTypeTab:
                        // Leaving the type tab initializes the sheets tab on every pass, but
                        // firstSelection limits PrepareSelection to the first pass.
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetSelectSheetsTab();
                            ActiveTab.Initialize();
                            if (!firstSelection)
                            {
                                PrepareSelection();
                                firstSelection = true;
                            }                          
                        }
                        break;

                    case WizardTabId.SelectSheetsTab:
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetAdvCopyOptionsTab();                            
                        }
                        break;                 

                    case WizardTabId.AdvCopyOptionsTab:
                        if (ActiveTab.Validate())
                        {
                            // Action data is prepared before the destination is requested, so in
                            // CopyToOneSheet mode it is already built when the destination tab
                            // appears. All other modes close right away.
                            this.GetSelectSheetsTab().PrepareActionData();                            
                            if (this.Options.DataCopySeveralMode == ConsolidationMode.CopyToOneSheet)
                            {
                                this.ActiveTab = this.GetDestinationTab();                                
                                this.GetDestinationTab().ShowDestinationRange(false); //do NOT show cell reference for the range reuqested
                            }
                            else
                            {
                                this.CloseAndGo();
                            }
                            
                        }
                        break;

                    case WizardTabId.DestinationTab:
                        if (ActiveTab.Validate())
                        {
                            // Only CopyToOneSheet mode reaches this tab, because other modes close
                            // from the options tab.
                            this.CloseAndGo();    
                        }
                        break;
                }

            }
            catch (EAdxExcelAddinException exAdx)
            {
                // Handling matches the other wizards: aborts return silently, warnings and error
                // code 3 become warning dialogs, and everything else is rethrown.
                if (exAdx is EAdxExcelAddinAbortException)
                    return;

                if (exAdx is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(this.getIcon(), exAdx.Message, AddinManager.CurrentMessageCaption);
                    return;
                }

                if (exAdx is EAdxExcelUtilsException && (exAdx as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(getIcon(), messages.WarningSelectValidRange, AddinManager.CurrentMessageCaption);
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Mark the crash technical info and close wiard with the DialogResult.OK
        /// </summary>
        internal void CloseAndGo()
        {
            // Shared by both finishing paths: the options tab for most modes and the destination
            // tab for CopyToOneSheet. The crash mark records DataConsolidationMode, not
            // DataCopySeveralMode.
            CrashControl.MarkAddin(GetStatisticAddin(), _wizardType.ToString() + ";" + Options.DataConsolidationMode.ToString()); //mark the wizard mode for the crash handler

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The method to invoke in the cancel button's click event handler
        /// </summary>
        public override void CancelClick()
        {
            // Same check as the consolidate wizard: only the finish tab triggers InterruptSearch
            // before the dialog closes.
            if (ActiveTab == finishTab) //stop reading ranges in case of user press Cancel while the wizard is still working
                ActionProcess.Instance.InterruptSearch();

            this.Close();
        }
        #endregion       
    }
}
