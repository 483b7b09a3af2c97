/*
 * Builds the add-in's ribbon controls in Excel and turns their clicks into wizard runs. The
 * constructor records the single instance, sets the culture of three localization resource sets,
 * registers with EnableButtonsManager, and subscribes to the host module's initialize,
 * startup-complete and finalize events. The host then calls GetRibbonTab, GetRibbonGroup or
 * GetRibbonBox, and flags make sure each layout is built only once. Each click handler passes a
 * WizardType to runWizard, and the static CurrentWizardType selects the caption that dialogs and
 * messages use. aso passes a range the user picks to the open wizard, and asp shows a closing
 * message and then disposes the wizard.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.MSO;

using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.UI;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.XLConsolidate
{
    /// <summary>
    /// Tells runWizard which wizard to start and tells CurrentMessageCaption which caption to
    /// return. unknown is the zero value, so a CurrentWizardType that was never assigned falls back
    /// to the product short name.
    /// </summary>
    enum WizardType {
        unknown,
        Combine,
        Consolidate,
        CopySeveral,
        Copy1Several,
        Copy2Several,
        Copy3Several,
        Copy4Several,
    } // enum WizardType {

    internal partial class AddinManager : IModule
    {
        /// <summary>
        /// Always true. With this value, the Logger is built in collection mode, and the
        /// Excel-utility setup in onModule_AddinInitialize and the forms disposal in
        /// onModule_AddinFinalize are skipped.
        /// </summary>
        internal static bool IsCollection
        {
            get { return true ; }
        }

        /// <summary>
        /// Returns false unconditionally, like IsAutoBackupEnabled below.
        /// </summary>
        internal static bool IsBusinessVersion
        {
            get { return false ; }
        }
        internal static bool IsAutoBackupEnabled
        {
            get { return false ; }
        }

        //logging
        private static Logger logger;
        /// <summary>
        /// Built on the first read from the product name, the executing assembly's version string,
        /// IsCollection and two fixed flags. Later reads return the same object.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = new Logger(Localization.strings.ProductName,
                                        System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                        IsCollection,
                                        true,
                                        false
                                        );
                }
                
                return logger;
            }
        }

        //SelectRangeDialog
        private static SelectRangeDialog selectRangeDialog;
        /// <summary>
        /// The first read creates the dialog and sets its range-expansion and header options, which
        /// keep those values afterwards. Every read, including the first, resets Title from
        /// CurrentMessageCaption. For example, a read while CurrentWizardType is Combine gives the
        /// Combine caption, and a later read under Consolidate relabels the same dialog.
        /// </summary>
        public static SelectRangeDialog SelectRangeDialog
        {
            get
            {
                if (selectRangeDialog == null)
                {
                    selectRangeDialog = new SelectRangeDialog();
                    selectRangeDialog.AutoExpandRange = true;
                    selectRangeDialog.ForceExpandRange = false;
                    selectRangeDialog.ExcludeBoundingBlankCells = true;
                    selectRangeDialog.ExcludeHeaderRow = true;
                    selectRangeDialog.HideActiveForm = true;
                    selectRangeDialog.IncludeListObjectHeaderRow = true;
                    selectRangeDialog.Prompt = Localization.ui.selectRangeDialog;
                    // Both branches set Title, so the caption always matches the wizard type in
                    // effect at the moment of the read.
                    selectRangeDialog.Title = CurrentMessageCaption; 
                }
                else
                    selectRangeDialog.Title = CurrentMessageCaption; 

                return selectRangeDialog;
            }
        }

        //call from childs
        internal Excel._Application ExcelApp
        {
            // Returns null when Module is not yet set, or when the host application is not an
            // Excel application.
            get { return (Module != null ? ( Module.HostApplication as Excel._Application ) : null ); }
        }

        /// <summary>
        /// Assigned in the constructor from mainModule.Instance. Every ribbon control is created in
        /// the container that this module supplies.
        /// </summary>
        internal ObroVik.MSO.ADXAddinModule Module;
        //
        //		// ribbon controls
        private ObroVik.MSO.ADXRibbonButton consolidateRibbonButton;
        private ObroVik.MSO.ADXRibbonButton combineRibbonButton;
        private ObroVik.MSO.ADXRibbonButton copySeveralRibbonButton;
        /// <summary>
        /// Exists only in the box layout, where it carries the copy menu. The tab/group layout uses
        /// copySeveralRibbonButton instead.
        /// </summary>
        private ObroVik.MSO.ADXRibbonSplitButton copySeveralRibbonButtonR2017;
        private ObroVik.MSO.ADXRibbonMenu ribbonMenu;
        private ObroVik.MSO.ADXRibbonMenuSeparator ribbonMenuSeparator;
        private ObroVik.MSO.ADXRibbonMenuSeparator ribbonMenuSeparator2;
        private ObroVik.MSO.ADXRibbonButton copy1RibbonButton;
        private ObroVik.MSO.ADXRibbonButton copy2RibbonButton;
        private ObroVik.MSO.ADXRibbonButton copy3RibbonButton;
        private ObroVik.MSO.ADXRibbonButton copy4RibbonButton;
        private ObroVik.MSO.ADXRibbonButton copy5RibbonButton;
        
        private ObroVik.MSO.ADXRibbonGroup ribbonGroup;
        private ObroVik.MSO.ADXRibbonTab ribbonTab;

        /// <summary>
        /// Holds the most recently constructed AddinManager. Getinstance returns null until the
        /// constructor has run.
        /// </summary>
        private static AddinManager instance;
        /// <summary>
        /// Set by GetRibbonGroup once its three buttons exist, so later calls return without
        /// building duplicates.
        /// </summary>
        private bool ribbonCreated;
        /// <summary>
        /// These two flags track the two boxes separately. GetRibbonBox stops doing anything only
        /// when both are true.
        /// </summary>
        private bool ribbonCreatedBox1 = false;
        private bool ribbonCreatedBox2 = false;

        //
        //		// events
        private ObroVik.MSO.ADXExcelAppEvents events;

        /// <summary>
        /// The wizard currently open, if any. aso forwards ranges to it, and asp disposes it and
        /// clears this field.
        /// </summary>
        private CwwWizard wizard;
        /// <summary>
        /// Static, so every reader sees the same value, including CurrentMessageCaption,
        /// SelectRangeDialog and OptionsKey.
        /// </summary>
        public static WizardType CurrentWizardType;

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// The caption passed to GetOptionsRegistryKey comes from CurrentMessageCaption, so the
        /// argument changes with CurrentWizardType at the moment of the read.
        /// </summary>
        public static string OptionsKey 
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(AddinManager.CurrentMessageCaption , _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        } //OptionsKey

        internal AddinManager(IMainModule mainModule)
        {
            // Assigned first, so Getinstance already returns this object while the rest of the
            // constructor runs.
            instance = this; 
            // The cultures are set before any localized string is read, because the ribbon
            // captions and messages all come from these three resource sets.
            Localization.strings.Culture = adxAddinUtils.AddinCulture;
            Localization.messages.Culture = adxAddinUtils.AddinCulture;
            Localization.ui.Culture = adxAddinUtils.AddinCulture;

            EnableButtonsManager.Add(this);

            // Module must be assigned before the three subscriptions below, which dereference it.
            events = mainModule.GetEvents();
            Module = mainModule.Instance;

            // The startup-complete handler is empty. Initialize and finalize contain the only real
            // work.
            Module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinInitialize);
            Module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinStartupComplete);
            Module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinFinalize);
        } //AddinManager

        /// <summary>
        /// Reached only through the IModule interface. It forwards the flag unchanged to
        /// enableRibbon.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableRibbon(enable);
        } //EnableButtons

        /// <summary>
        /// Enabling also makes a hidden tab or group visible again, but disabling never hides them;
        /// it only greys out the controls. The null checks are needed because each layout creates a
        /// different set of controls: the group path creates combine, copySeveral and consolidate,
        /// while the box path creates combine, consolidate, copy1 to copy4, the split button and
        /// the menu.
        /// </summary>
        private void enableRibbon(bool enabled)
        {
            if (enabled)
            {
                if (ribbonTab != null && !ribbonTab.Visible)
                    ribbonTab.Visible = true;

                if (ribbonGroup != null && !ribbonGroup.Visible)
                    ribbonGroup.Visible = true;
            }

            if (combineRibbonButton != null)
                combineRibbonButton.Enabled = enabled;
            if (copySeveralRibbonButton != null)
                copySeveralRibbonButton.Enabled = enabled;
            if (consolidateRibbonButton != null)
                consolidateRibbonButton.Enabled = enabled;
            if (copy1RibbonButton != null)
                copy1RibbonButton.Enabled = enabled;
            if (copy2RibbonButton != null)
                copy2RibbonButton.Enabled = enabled;
            if (copy3RibbonButton != null)
                copy3RibbonButton.Enabled = enabled;
            if (copy4RibbonButton != null)
                copy4RibbonButton.Enabled = enabled;
            if (copySeveralRibbonButtonR2017 != null)
                copySeveralRibbonButtonR2017.Enabled = enabled;
            if (ribbonMenu != null)
                ribbonMenu.Enabled = enabled;
        } //enableRibbon

        public static string CurrentMessageCaption
        {
            get
            {
                // For example, Copy3Several falls through the shared case labels and returns
                // CaptionWizardCopySeveral, as do all five copy types. Unknown reaches the default
                // and returns ProductNameShort.
                switch (AddinManager.CurrentWizardType)
                {
                    case WizardType.Combine:
                        return Localization.ui.CaptionWizardCombine;
                    case WizardType.Consolidate:
                        return Localization.ui.CaptionWizardConsolidate;
                    case
                        WizardType.CopySeveral:
                    case
                        WizardType.Copy1Several:
                    case
                        WizardType.Copy2Several:
                    case
                        WizardType.Copy3Several:
                    case
                        WizardType.Copy4Several:
                        return Localization.ui.CaptionWizardCopySeveral;
                    default:
                        return Localization.strings.ProductNameShort;
                }
            }
        } //CurrentMessageCaption

        /// <summary>
        /// Returns at once unless the main module reports true from GetUserControl.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!(Module as IMainModule).GetUserControl())
                return;
            
            // Runs only when IsCollection is false. It initialises the Excel utilities with the
            // host application and module, then aligns the current culture with Excel's.
            if (!IsCollection)
            {
                adxExcelUtils.Initialize(Module.HostApplication as Excel._Application, Module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        
        } //onModule_AddinInitialize

        /// <summary>
        /// Does nothing when the Excel utilities never received an application. Otherwise, the
        /// static forms manager is disposed only when IsCollection is false.
        /// </summary>
        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;

            if (!IsCollection)
                AdxHelper.FormsManager.DisposeStatic();
        } //onModule_AddinFinalize

        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
        } //onModule_AddinStartupComplete

        /// <summary>
        /// Keeps the tab so that enableRibbon can show it later. It creates one group in the tab's
        /// container and attaches it before setting its properties. The group gets the Id that
        /// GetRibbonGroup checks for, so the call at the end always builds the three buttons.
        /// </summary>
        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {
            this.ribbonTab = tab;

            // add a group into the tab
            this.ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
            tab.Controls.Add(this.ribbonGroup); // the order does matter 

            ribbonGroup.Visible = true;
            ribbonGroup.Caption = Localization.ui.ribbonGroupCaption;
            ribbonGroup.ScreenTip = Localization.ui.ribbonGroupCaption;

            ribbonGroup.Shared = true;
            // GetRibbonGroup matches on this exact Id, so a change here must be copied there, or
            // no buttons will be created.
            ribbonGroup.Id = "TabIxnenex_GroupMerge";
            ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            //					
            if (ObroVik.NativeMethods.WinAPI.GetSystemDpi() >= 144) // 150%
            {
                if (DPIUtils.IsShortRibbonTabNames(this.Module.NativeWindowHandle))
                    tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
            }
            else
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleName;

            ribbonGroup.Glyph = AddinImages.merge_group;

            // add ribbon tab buttons
            GetRibbonGroup(ribbonGroup);
        }
    	/// <summary>
    	/// Builds the combine, copy-several and consolidate buttons, only for the group whose Id is
    	/// TabIxnenex_GroupMerge and only once. A null group or any other group is ignored and
    	/// ribbonCreated stays false, so a later call with the right group can still build the
    	/// buttons.
    	/// </summary>
    	public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
    	{
			if (!this.ribbonCreated)
         	{
	            if (group != null && group.Id == "TabIxnenex_GroupMerge")
         		{
					// combine ribbon button here
					this.combineRibbonButton = new ObroVik.MSO.ADXRibbonButton(Module.GetContainer());
					// The button is attached to the group first and configured afterwards, the
					// same order GetRibbonTab uses for the group.
					group.Controls.Add(this.combineRibbonButton);

					this.combineRibbonButton.Caption = Localization.ui.ribbonButtonCombineCaption;
					this.combineRibbonButton.Visible = true;
					this.combineRibbonButton.Id = "TabIxnenex_GroupMerge_CombineWorksheets";
					this.combineRibbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
					this.combineRibbonButton.ScreenTip = Localization.ui.ribbonButtonCombineScreenTip;
					this.combineRibbonButton.SuperTip = Localization.ui.ribbonButtonCombineSuperTip;
					this.combineRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.combineRibbonButton.Glyph = AddinImages.combine_by_headers_all_16_64;
					this.combineRibbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
					// The handler is attached explicitly here. Each button's click reaches
					// runWizard with its own WizardType.
					this.combineRibbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButtonCombine_Click);
					this.combineRibbonButton.KeyTip = "VBS";

					// copy several ribbon button here
					this.copySeveralRibbonButton = new ObroVik.MSO.ADXRibbonButton(Module.GetContainer());
					group.Controls.Add(this.copySeveralRibbonButton);

					this.copySeveralRibbonButton.Caption = Localization.ui.ribbonButtonCopySeveralCaption;
					this.copySeveralRibbonButton.Visible = true;
					this.copySeveralRibbonButton.Id = "TabIxnenex_GroupMerge_CopySeveralWorksheets";
					this.copySeveralRibbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
					this.copySeveralRibbonButton.ScreenTip = Localization.ui.ribbonButtonCopySeveralScreenTip;
					this.copySeveralRibbonButton.SuperTip = Localization.ui.ribbonButtonCopySeveralSuperTip;
					this.copySeveralRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.copySeveralRibbonButton.Glyph = AddinImages.copy_worksheets_into_one_all_16_64;
					this.copySeveralRibbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
					this.copySeveralRibbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRubbonButtonCopySeveral_Click);
					this.copySeveralRibbonButton.KeyTip = "VPS";

					// consolidate ribbon button here
					this.consolidateRibbonButton = new ObroVik.MSO.ADXRibbonButton(Module.GetContainer());
					group.Controls.Add(this.consolidateRibbonButton);

					this.consolidateRibbonButton.Caption = Localization.ui.ribbonButtonConsolidateCaption;
					this.consolidateRibbonButton.Visible = true;
					this.consolidateRibbonButton.Id = "TabIxnenex_GroupMerge_ConsolidateWorksheets";
					this.consolidateRibbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
					this.consolidateRibbonButton.ScreenTip = Localization.ui.ribbonButtonConsolidateScreenTip;
					this.consolidateRibbonButton.SuperTip = Localization.ui.ribbonButtonConsolidateSuperTip;
					this.consolidateRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.consolidateRibbonButton.Glyph = AddinImages.consolidate_worksheets_all_16_64;
					this.consolidateRibbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
					this.consolidateRibbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButtonConsolidate_Click);
					this.consolidateRibbonButton.KeyTip = "VNS";

					// Set only after all three buttons exist. Any call that reaches this point
					// builds them all.
					this.ribbonCreated = true;
         		}
         	}
    	}

        /// <summary>
        /// Handles two boxes by Id. Box1 gets a combine button. Box2 gets a consolidate button plus
        /// a split button that holds the copy menu. Until both flags are true, each call whose Id
        /// matches a box builds that box's controls. Once both flags are true, every further call
        /// does nothing.
        /// </summary>
        public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box)
        {
            if (!this.ribbonCreatedBox1 ||
                !this.ribbonCreatedBox2)
            {
                if (box != null)
                {
                    // Box1 --------

                    if (box.Id == "TabIxnenexData_GroupMerge_Box1")
                    {
                        // Combine button
                        combineRibbonButton = new ADXRibbonButton(Module.GetContainer());
                        // The assignment above replaces any combineRibbonButton built by
                        // GetRibbonGroup, so from then on enableRibbon acts on this button.
                        box.Controls.Add(combineRibbonButton);

                        // This layout uses the R2017 caption but the same screen tips, glyph and
                        // key tip as the group layout.
                        combineRibbonButton.Caption = Localization.ui.ribbonButtonCombineCaptionR2017;
                        combineRibbonButton.Visible = true;
                        combineRibbonButton.Id = "TabIxnenexData_GroupMerge_CombineSheets";
                        combineRibbonButton.Size = ADXRibbonXControlSize.Large;
                        combineRibbonButton.ScreenTip = Localization.ui.ribbonButtonCombineScreenTip;
                        combineRibbonButton.SuperTip = Localization.ui.ribbonButtonCombineSuperTip;
                        combineRibbonButton.ImageTransparentColor = Color.Transparent;
                        combineRibbonButton.Glyph = AddinImages.combine_by_headers_all_16_64;
                        combineRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        combineRibbonButton.OnClick += onRibbonButtonCombine_Click;
                        combineRibbonButton.KeyTip = "VBS";

                        // Only Box1's flag is set here. Box2 is tracked separately.
                        this.ribbonCreatedBox1 = true;
                    }
                    
                    // Box2 --------

                    if (box.Id == "TabIxnenexData_GroupMerge_Box2")
                    {
                        // Consolidate button
                        consolidateRibbonButton = new ADXRibbonButton(Module.GetContainer());
                        // Replaces consolidateRibbonButton in the same way as combineRibbonButton
                        // in Box1.
                        box.Controls.Add(consolidateRibbonButton);

                        consolidateRibbonButton.Caption = Localization.ui.ribbonButtonConsolidateCaptionR2017;
                        consolidateRibbonButton.Visible = true;
                        consolidateRibbonButton.Id = "TabIxnenexData_GroupMerge_ConsolidateSheets";
                        consolidateRibbonButton.Size = ADXRibbonXControlSize.Large;
                        consolidateRibbonButton.ScreenTip = Localization.ui.ribbonButtonConsolidateScreenTip;
                        consolidateRibbonButton.SuperTip = Localization.ui.ribbonButtonConsolidateSuperTip;
                        consolidateRibbonButton.ImageTransparentColor = Color.Transparent;
                        consolidateRibbonButton.Glyph = AddinImages.consolidate_worksheets_all_16_64;
                        consolidateRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        consolidateRibbonButton.OnClick += onRibbonButtonConsolidate_Click;
                        consolidateRibbonButton.KeyTip = "VNS";
                        

                        // create the menu
                        ribbonMenuSeparator = new ADXRibbonMenuSeparator(Module.GetContainer());
                        // This separator is the first item of the copy menu and carries the
                        // localized heading above the copy choices.
                        ribbonMenuSeparator.Caption = Localization.ui.ribbonMenuSeparator;
                        ribbonMenuSeparator.Id = "TabIxnenexData_GroupMerge_SeparatorCopySheets";
                        ribbonMenuSeparator.Ribbons = ADXRibbons.msrExcelWorkbook;
                        
                        // The copy buttons are created without a parent; ribbonMenu collects them
                        // further down. Each copy button uses its Caption as its ScreenTip and
                        // adds a Description line.
                        copy1RibbonButton = new ADXRibbonButton(Module.GetContainer());
                        copy1RibbonButton.Caption = Localization.ui.ribbonButtonCopy1Caption;
                        copy1RibbonButton.ScreenTip = Localization.ui.ribbonButtonCopy1Caption;
                        copy1RibbonButton.Description = Localization.ui.ribbonButtonCopy1Description;

                        copy1RibbonButton.Size = ADXRibbonXControlSize.Large;
                        copy1RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuCopySheets_Copy1";
                        copy1RibbonButton.ImageTransparentColor = Color.Transparent;
                        copy1RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        copy1RibbonButton.Glyph = AddinImages.sheets_in_each_workbook_to_one_sheet_all_16_64;
                        // copy1 to copy4 each send a different WizardType, and all four share the
                        // copy-several caption in CurrentMessageCaption.
                        copy1RibbonButton.OnClick += onRubbonButtonCopy1Several_Click;
                        copy1RibbonButton.KeyTip = "B01";
                        
                        copy2RibbonButton = new ADXRibbonButton(Module.GetContainer());
                        copy2RibbonButton.Caption = Localization.ui.ribbonButtonCopy2Caption;
                        copy2RibbonButton.ScreenTip = Localization.ui.ribbonButtonCopy2Caption;
                        copy2RibbonButton.Description = Localization.ui.ribbonButtonCopy2Description;

                        copy2RibbonButton.Size = ADXRibbonXControlSize.Large;
                        copy2RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuCopySheets_Copy2";
                        copy2RibbonButton.ImageTransparentColor = Color.Transparent;
                        copy2RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        copy2RibbonButton.Glyph = AddinImages.data_from_the_sheets_to_one_sheet_all_16_64;
                        copy2RibbonButton.OnClick += onRubbonButtonCopy2Several_Click;
                        copy2RibbonButton.KeyTip = "B02";
                        
                        copy3RibbonButton = new ADXRibbonButton(Module.GetContainer());
                        copy3RibbonButton.Caption = Localization.ui.ribbonButtonCopy3Caption;
                        copy3RibbonButton.ScreenTip = Localization.ui.ribbonButtonCopy3Caption;
                        copy3RibbonButton.Description = Localization.ui.ribbonButtonCopy3Description;
                        
                        copy3RibbonButton.Size = ADXRibbonXControlSize.Large;
                        copy3RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuCopySheets_Copy3";
                        copy3RibbonButton.ImageTransparentColor = Color.Transparent;
                        copy3RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        copy3RibbonButton.Glyph = AddinImages.worksheets_to_one_workbook_all_16_64;
                        copy3RibbonButton.OnClick += onRubbonButtonCopy3Several_Click;
                        copy3RibbonButton.KeyTip = "B03";
                        
                        copy4RibbonButton = new ADXRibbonButton(Module.GetContainer());
                        copy4RibbonButton.Caption = Localization.ui.ribbonButtonCopy4Caption;
                        copy4RibbonButton.ScreenTip = Localization.ui.ribbonButtonCopy4Caption;
                        copy4RibbonButton.Description = Localization.ui.ribbonButtonCopy4Description;
                        
                        copy4RibbonButton.Size = ADXRibbonXControlSize.Large;
                        copy4RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuCopySheets_Copy4";
                        copy4RibbonButton.ImageTransparentColor = Color.Transparent;
                        copy4RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        copy4RibbonButton.Glyph = AddinImages.data_from_the_worksheets_to_one_sheet_all_16_64;
                        copy4RibbonButton.OnClick += onRubbonButtonCopy4Several_Click;
                        copy4RibbonButton.KeyTip = "B04";

                        
                        ribbonMenuSeparator2 = new ADXRibbonMenuSeparator(Module.GetContainer());
                        ribbonMenuSeparator2.Caption = String.Empty;
                        ribbonMenuSeparator2.Id = "TabIxnenexData_GroupMerge_SeparatorCopySheets2";
                        ribbonMenuSeparator2.Ribbons = ADXRibbons.msrExcelWorkbook;
                        
                        copy5RibbonButton = new ADXRibbonButton(Module.GetContainer());
                        // Stays hidden. Its click goes to the same CopySeveral handler as the
                        // split button.
                        copy5RibbonButton.Visible = false;
                        copy5RibbonButton.Caption = Localization.ui.ribbonButtonCopy5Caption;
                        copy5RibbonButton.Description = String.Empty;
                        copy5RibbonButton.ScreenTip = Localization.ui.ribbonButtonCopySeveralScreenTip;
                        copy5RibbonButton.SuperTip = Localization.ui.ribbonButtonCopySeveralSuperTip;

                        copy5RibbonButton.Size = ADXRibbonXControlSize.Large;
                        copy5RibbonButton.Id = "TabIxnenexData_GroupMerge_MenuCopySheets_Copy5";
                        copy5RibbonButton.ImageTransparentColor = Color.Transparent;
                        copy5RibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        copy5RibbonButton.Glyph = AddinImages.copy_worksheets_into_one_all_16_64;
                        copy5RibbonButton.OnClick += onRubbonButtonCopySeveral_Click;
                        copy5RibbonButton.KeyTip = "B05";
   
                        // Items are added in this order: separator, copy1 to copy4, then the
                        // hidden copy5.
                        ribbonMenu = new ADXRibbonMenu(Module.GetContainer());
                        // The menu caption and tips reuse the copy-several screen tip and super
                        // tip strings.
                        ribbonMenu.Controls.Add(ribbonMenuSeparator);
                        ribbonMenu.Controls.Add(copy1RibbonButton);
                        ribbonMenu.Controls.Add(copy2RibbonButton);
                        ribbonMenu.Controls.Add(copy3RibbonButton);
                        ribbonMenu.Controls.Add(copy4RibbonButton);
                        ribbonMenu.Controls.Add(copy5RibbonButton);
                        ribbonMenu.Id = "TabIxnenexData_GroupMerge_MenuCopySheets";
                        ribbonMenu.ItemSize = ADXRibbonXItemSize.Large;
                        ribbonMenu.Caption = Localization.ui.ribbonButtonCopySeveralScreenTip;
                        ribbonMenu.ScreenTip = Localization.ui.ribbonButtonCopySeveralScreenTip;
                        ribbonMenu.SuperTip = Localization.ui.ribbonButtonCopySeveralSuperTip;
                        ribbonMenu.ImageTransparentColor = Color.Transparent;
                        ribbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
                        
                        // The split button is the only control in this block attached straight to
                        // the box; the menu hangs below it. Clicking its main part runs
                        // CopySeveral. It reuses the key tip VPS, which the group layout gives to
                        // copySeveralRibbonButton.
                        copySeveralRibbonButtonR2017 = new ADXRibbonSplitButton(Module.GetContainer());
                        box.Controls.Add(copySeveralRibbonButtonR2017);
                        copySeveralRibbonButtonR2017.Caption = Localization.ui.ribbonButtonCopySeveralCaptionR2017;
                        copySeveralRibbonButtonR2017.Controls.Add(ribbonMenu);

                        copySeveralRibbonButtonR2017.Visible = true;
                        copySeveralRibbonButtonR2017.Id = "TabIxnenexData_GroupMerge_CopySheets";
                        copySeveralRibbonButtonR2017.Size = ADXRibbonXControlSize.Large;
                        copySeveralRibbonButtonR2017.ScreenTip = Localization.ui.ribbonButtonCopySeveralScreenTip;
                        copySeveralRibbonButtonR2017.SuperTip = Localization.ui.ribbonButtonCopySeveralSuperTip;
                        copySeveralRibbonButtonR2017.ImageTransparentColor = Color.Transparent;
                        copySeveralRibbonButtonR2017.Glyph = AddinImages.copy_worksheets_into_one_all_16_64;
                        copySeveralRibbonButtonR2017.Ribbons = ADXRibbons.msrExcelWorkbook;
                        copySeveralRibbonButtonR2017.OnClick += onRubbonButtonCopySeveral_Click;
                        copySeveralRibbonButtonR2017.KeyTip = "VPS";

                        // Set only after the split button and its menu are complete.
                        this.ribbonCreatedBox2 = true;
                    }
                }
            }
        } //GetRibbonBox

        /// <summary>
        /// Adds no context-menu items.
        /// </summary>
        public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule)
        {
        } //PopulateRibbonContextMenus

        /// <summary>
        /// Does nothing for any operationId.
        /// </summary>
        public void Undo(string operationId)
        {
        } //Undo

        // ribbon buttons on-action events
		private void onRibbonButtonConsolidate_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
            // Every click handler ignores sender, control and pressed, and differs only in the
            // WizardType it passes to runWizard.
            runWizard(WizardType.Consolidate);
        } //onRibbonButtonConsolidate_Click

		private void onRibbonButtonCombine_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
            runWizard(WizardType.Combine);
        } //onRibbonButtonCombine_Click

		/// <summary>
		/// Shared by copySeveralRibbonButton, the hidden copy5RibbonButton and the split button
		/// copySeveralRibbonButtonR2017.
		/// </summary>
		private void onRubbonButtonCopySeveral_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
            runWizard(WizardType.CopySeveral);
        } //onRubbonButtonCopySeveral_Click

		private void onRubbonButtonCopy1Several_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
            runWizard(WizardType.Copy1Several);
        } //onRubbonButtonCopy1Several_Click

		private void onRubbonButtonCopy2Several_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
            runWizard(WizardType.Copy2Several);
        } //onRubbonButtonCopy2Several_Click

		private void onRubbonButtonCopy3Several_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
            runWizard(WizardType.Copy3Several);
		} //onRubbonButtonCopy3Several_Click

		private void onRubbonButtonCopy4Several_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
            runWizard(WizardType.Copy4Several);
        } //onRubbonButtonCopy4Several_Click

        // Shows the Excel feature for selecting the cell range by user
        private void aso()
        {
            // aso uses Excel's InputBox with type 8, so a completed pick returns a Range COM
            // object, while Cancel returns a boolean that fails the IsCOMObject test below. Any
            // exception, including one from a null ExcelApp, is logged under ShowInputBox() and
            // not rethrown.
            try
            {
                Object oSelectedRange = ExcelApp.InputBox("Select range",
                                                  Type.Missing,
                                                  Type.Missing,
                                                  Type.Missing,
                                                  Type.Missing,
                                                  Type.Missing,
                                                  Type.Missing,
                                                  8);

                if (oSelectedRange != null && oSelectedRange.GetType().IsCOMObject)
                {
                    Excel.Range oSelectedRng = oSelectedRange as Excel.Range;
                    // The range is dropped without effect when no wizard is open.
                    if (oSelectedRng != null && wizard != null)
                        wizard.DoRangeSelected(oSelectedRng);

                    // This releases the one runtime wrapper behind both oSelectedRange and
                    // oSelectedRng, so the wizard should be finished with the range by the time
                    // DoRangeSelected returns.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oSelectedRange);
                }
            }
            catch(Exception e)
            {
                AddinManager.Logger.AddException("ShowInputBox()", e);
            }
        }

		private void asp(object param)
		{
			// param must be a string or null. A null or empty string shows no message, and any
			// other object fails the cast.
			if (!string.IsNullOrEmpty((string)param))
                ObroVik.AddIns.Common.Messages.ShowInformation(
                    null,
                    wizard.getIcon(),
                    (string)param,
                    CurrentMessageCaption,
                    "");

            if (wizard != null)
            {
                wizard.Dispose();
            }
            // Once this is cleared, aso stops forwarding ranges until another wizard is assigned.
            wizard = null;
            // Runs after the wizard is disposed and cleared, so nothing here still holds a
            // reference to the wizard.
            ObroVik.AddIns.XL.adxExcelUtils.ReleaseMemory();
        } //asp
    }
}
