/*
 * Builds the ribbon controls of an Excel text-cleaning add-in and turns their clicks into work on
 * the selected cells. There are two ribbon layouts. GetRibbonTab and GetRibbonGroup put the
 * controls into one group, while GetRibbonBox fills three boxes chosen by Id. Both write into the
 * same control fields, which enableButtons later switches on or off. Clicks take one of two
 * routes: general buttons map their Id to a ProcessAction kept in inRibbon and pass doClick's
 * launch checks before startForm, whereas the change-case and trim-space menu items run at once on
 * the selection through DataManager, with backup, a progress dialog and a result message. The
 * DataManager, the registry wrapper and the window-message hook are created in
 * onModule_AddinStartupComplete, so direct clicks before that find dataManager null and only show
 * a warning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Controllers;
using global::AddIns.Templates.Statistic;
using System.Reflection;

using ObroVik.AddIns.xlDataManager.Localization;
using sysImages = ObroVik.AddIns.xlDataManager.AddinImages;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlDataManager
{
    internal partial class AddinManager : IModule
    {
        /// <summary>
        /// Add-in module taken from mainModule.Instance in the constructor. Every ribbon control is
        /// created in its GetContainer(), it raises the lifecycle events this class subscribes to,
        /// and it receives WM_HIDEALLFORMS when the last workbook closes.
        /// </summary>
        private ADXAddinModule module;
        /// <summary>
        /// Assigned once in the constructor from mainModule.GetEvents().
        /// </summary>
        public ADXExcelAppEvents events;
        /// <summary>
        /// Static reference to the most recently constructed AddinManager, written by the
        /// constructor and read through Getinstance. GetRibbonTab and both formula checks go
        /// through it instead of this, so they need a constructed instance, and if several are made
        /// they all read the last one.
        /// </summary>
        private static AddinManager instance = null;
        /// <summary>
        /// Stays null until onModule_AddinStartupComplete builds it, and stays null when that
        /// handler returns early (no user control, or an Unknown Excel version outside collection
        /// mode). The direct click handlers test it and show the IsRunAutomation warning instead of
        /// running.
        /// </summary>
        private DataManager dataManager = null;
        /// <summary>
        /// Last action chosen through onRibbonButton_Click. getCurrentIcon and getCurrentTitle
        /// derive the message icon and title from it, and the backup-checkbox handlers only update
        /// open panes when it equals their action. The direct change-case and trim handlers do not
        /// write it, so after one of them it still holds the earlier ribbon action.
        /// </summary>
        internal ProcessAction inRibbon = ProcessAction.None;
        internal bool enableTaskPane = false;

        /// <summary>
        /// The ribbon control fields below are filled either by GetRibbonGroup (single-group
        /// layout) or by GetRibbonBox (boxed layout). Both assign the same fields, so afterwards
        /// the fields point at the controls built last, and enableButtons works on whatever is
        /// there, skipping nulls.
        /// </summary>
        private ADXRibbonSplitButton ribbonButtonTrimSpace;
        private ADXRibbonButton ribbonButtonTrimSpace_Leading;
        private ADXRibbonButton ribbonButtonTrimSpace_Between;
        private ADXRibbonButton ribbonButtonTrimSpace_NonBreaking;
        private ADXRibbonButton ribbonButtonTrimSpace_Common;
        private ADXRibbonMenuSeparator menuTrimSpaceSeparator2;
        /// <summary>
        /// Static, so one checkbox reference is shared by the class. When it is set at startup, its
        /// Pressed state is loaded from reg.TrimSpacesBackupChecked, and
        /// onRibbonTrimSpaceCheckBackup_OnClick stores new states under the same registry value.
        /// </summary>
        internal static ADXRibbonCheckBox ribbonTrimSpaceCheckBackup;
        private ADXRibbonMenu ribbonMenuTrimSpace;
        private ADXRibbonButton ribbonButton2;
        private ADXRibbonMenu ribbonButtonRemoveCharacters;
        private ADXRibbonButton ribbonButtonRemoveCharactersAndSubstrings;
        private ADXRibbonButton ribbonButtonRemoveCharactersByPosition;
        private ADXRibbonButton ribbonButton4;
        private ADXRibbonButton ribbonButtonClearFormatting;
        private ADXRibbonButton ribbonButtonAddText;
        private ADXRibbonMenu ribbonButtonSplitText;
        private ADXRibbonButton ribbonButtonSplitByCharacters;
        private ADXRibbonButton ribbonButtonSplitByMask;
        private ADXRibbonButton ribbonButtonSplitByStrings;
        private ADXRibbonButton ribbonButtonExtractText;
        private ADXRibbonSplitButton ribbonButtonChangeCase;
        private ADXRibbonButton ribbonButtonChangeCaseUpperCase;
        private ADXRibbonButton ribbonButtonChangeCaseLowerCase;
        private ADXRibbonButton ribbonButtonChangeCaseProperCase;
        private ADXRibbonButton ribbonButtonChangeCaseSentenceCase;
        private ADXRibbonButton ribbonButtonChangeCaseCommon;
        private ADXRibbonMenuSeparator menuChangeCaseSeparator2;
        /// <summary>
        /// Static counterpart for change case. Startup loads Pressed from
        /// reg.ChangeCaseBackupChecked, onRibbonButtonChangeCaseBackup_Click stores the same
        /// registry value, and enableButtons enables or disables it together with the other
        /// controls.
        /// </summary>
        internal static ADXRibbonCheckBox ribbonCheckBackup;
        private ADXRibbonMenu ribbonMenuChangeCase;
        private ADXRibbonMenu ribbonMenu;
        private ADXRibbonButton ribbonButtonCountCharacters;
        private ADXRibbonButton ribbonButtonCountWords;
        private ADXRibbonGroup ribbonGroup;
        /// <summary>
        /// Guard for GetRibbonGroup. It is set only after the last control of the group layout is
        /// created, so later calls do nothing, while an exception partway leaves it false.
        /// </summary>
        private bool ribbonCreated = false;
        /// <summary>
        /// One flag per box handled by GetRibbonBox: the first text box, the second text box and
        /// the calculate box. Each is set at the end of its own case, and the method only stops
        /// looking at box requests once all three are true.
        /// </summary>
        private bool ribbonCreatedBox1 = false;
        private bool ribbonCreatedBox2 = false;
        private bool ribbonCreatedBox3 = false;

        #region Excel Call Wnd Proc
        /// <summary>
        /// Created in onModule_AddinStartupComplete only when IsCollection is false. Its
        /// WorkbookClose event drives onHookWorkbookClose, and onModule_AddinBeginShutdown
        /// detaches, disposes and clears it.
        /// </summary>
        private ObroVik.NativeMethods.ExcelCallWndProcHook messageHook;
        #endregion

        /// <summary>
        /// Backing field for the lazily created Logger property; because it is static, one logger
        /// serves every instance.
        /// </summary>
        private static ObroVik.AddIns.Common.Logger logger;

        /// <summary>
        /// Registry-backed settings object. It is replaced by a new adxRegistry at startup and
        /// again in each backup-checkbox click handler. The direct change-case and trim handlers
        /// read backup flags and actions from it, so it must exist before they run.
        /// </summary>
        private adxRegistry reg;

        /// <summary>
        /// Hard-wired to true, so every !IsCollection branch in this file is skipped: no
        /// adxExcelUtils.Initialize or culture switch at initialize, no task pane manager init or
        /// dispose, and no version warning or message hook at startup. The value is also passed to
        /// the Logger and to AdxThreadInfoCheck in checkActivate.
        /// </summary>
        internal static bool IsCollection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Hard-wired to false.
        /// </summary>
        internal static bool IsBusinessVersion
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Hard-wired to false, which makes EnableWorkbookAutoBackup false as well.
        /// </summary>
        internal static bool IsAutoBackupEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Because IsAutoBackupEnabled is false, the &amp;&amp; short-circuits and
        /// AutoBackup.Settings.Enabled is never read. The change-case and trim handlers then pick
        /// AutoBackupActions.VisitPage whenever their backup flag is on, instead of the stored
        /// backup action.
        /// </summary>
        internal static bool EnableWorkbookAutoBackup
        {
            get
            {
                return IsAutoBackupEnabled && AutoBackup.Settings.Enabled;
            }
        }

        public static ObroVik.AddIns.Common.Logger Logger
        {
            get
            {
                // Created on first access from the product name, the executing assembly's
                // four-part version string, IsCollection and true; later reads return the same
                // object.
                if (logger == null)
                {
                    logger = new ObroVik.AddIns.Common.Logger
                        (Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true);
                }
                return logger;
            }
        }

        /// <summary>
        /// Returns the instance stored by the constructor, or null if none has been constructed
        /// yet.
        /// </summary>
        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Recomputed on every read by passing the product name and the _TalraRen user-settings
        /// registry name to adxRegSettings.GetOptionsRegistryKey; nothing is cached.
        /// </summary>
        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        #region Ribbon
        /// <summary>
        /// Entry point for the single-group layout. It creates the group inside the given tab,
        /// configures it and hands it to GetRibbonGroup, which builds the controls only because the
        /// Id assigned below matches the one it checks.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            // The group is created in the tab's container and added to the tab before its
            // properties are set.
            ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);

            ribbonGroup.Shared = false;
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            // Limited to the Excel workbook ribbon, as are the controls built below.
            ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
            ribbonGroup.Caption = ui.rgDataManager;
            ribbonGroup.ScreenTip = ui.rgDataManager;
            // GetRibbonGroup compares against this exact Id; if the two differ, the group stays
            // empty.
            ribbonGroup.Id = "TabIxnenex_GroupClean";
            // Reaches the window handle through the static instance rather than this. When
            // DPIUtils reports short tab names for that window, the whole tab's caption is
            // replaced with the short single-name caption, not just this group's.
            if (DPIUtils.IsShortRibbonTabNames(Getinstance().Module.NativeWindowHandle))
                tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
            ribbonGroup.Glyph = sysImages.clean_group;
            // Called last, so the group already carries its Id, caption and glyph when controls
            // are added to it.
            GetRibbonGroup(ribbonGroup);
        }

        /// <summary>
        /// Builds the single-group layout once per instance, and only when ribbonCreated is false,
        /// the group is non-null and its Id is TabIxnenex_GroupClean; any other group is ignored.
        /// Controls appear in the order they are added to group.Controls: trim spaces, remove
        /// characters, change case, convert text, add text, split text, extract text, count
        /// characters and count words. Menu items are created first and attached to their menu
        /// before the menu goes into its parent.
        /// </summary>
        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            if (!ribbonCreated && group != null && group.Id == "TabIxnenex_GroupClean")
            {
                // The three trim variant buttons share onRibbonButtonTrimSpace_OnClick, which
                // picks the trim settings by switching on control.Id. These Ids must match its
                // case labels exactly, or the handler builds an empty operation list.
                ribbonButtonTrimSpace_Leading = new ADXRibbonButton(module.GetContainer());
                ribbonButtonTrimSpace_Leading.Caption = ui.chTrimTrailingLeadingSpaces;
                ribbonButtonTrimSpace_Leading.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_Leading";
                ribbonButtonTrimSpace_Leading.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonTrimSpace_Leading.ScreenTip = ui.chTrimTrailingLeadingSpaces;
                ribbonButtonTrimSpace_Leading.SuperTip = ui.labelDescriptionLeading;
                ribbonButtonTrimSpace_Leading.ImageTransparentColor = Color.Transparent;
                ribbonButtonTrimSpace_Leading.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonTrimSpace_Leading.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonTrimSpace_OnClick);
                ribbonButtonTrimSpace_Leading.Glyph = sysImages.trim_leading_trailing_spaces_all_16_112;
                ribbonButtonTrimSpace_Leading.KeyTip = "TRL";

                ribbonButtonTrimSpace_Between = new ADXRibbonButton(module.GetContainer());
                ribbonButtonTrimSpace_Between.Caption = ui.chTrimSpacesBetween;
                ribbonButtonTrimSpace_Between.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_Between";
                ribbonButtonTrimSpace_Between.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonTrimSpace_Between.ScreenTip = ui.chTrimSpacesBetween;
                ribbonButtonTrimSpace_Between.SuperTip = ui.labelDescriptionBetween;
                ribbonButtonTrimSpace_Between.ImageTransparentColor = Color.Transparent;
                ribbonButtonTrimSpace_Between.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonTrimSpace_Between.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonTrimSpace_OnClick);
                ribbonButtonTrimSpace_Between.Glyph = sysImages.trim_spaces_between_words_to_1_all_16_112;
                ribbonButtonTrimSpace_Between.KeyTip = "TRW";

                ribbonButtonTrimSpace_NonBreaking = new ADXRibbonButton(module.GetContainer());
                ribbonButtonTrimSpace_NonBreaking.Caption = ui.chRemoveNbsp;
                ribbonButtonTrimSpace_NonBreaking.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_NonBreaking";
                ribbonButtonTrimSpace_NonBreaking.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonTrimSpace_NonBreaking.ScreenTip = ui.chRemoveNbsp;
                ribbonButtonTrimSpace_NonBreaking.SuperTip = ui.labelDescriptionNbsp;
                ribbonButtonTrimSpace_NonBreaking.ImageTransparentColor = Color.Transparent;
                ribbonButtonTrimSpace_NonBreaking.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonTrimSpace_NonBreaking.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonTrimSpace_OnClick);
                ribbonButtonTrimSpace_NonBreaking.Glyph = sysImages.trim_non_breaking_spaces_all_16_112;
                ribbonButtonTrimSpace_NonBreaking.KeyTip = "RNB";

                menuTrimSpaceSeparator2 = new ADXRibbonMenuSeparator(module.GetContainer());
                menuTrimSpaceSeparator2.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_MenuSeparator2";
                menuTrimSpaceSeparator2.Ribbons = ADXRibbons.msrExcelWorkbook;

                // Hidden catch-all item. Its Id maps to ProcessAction.TrimSpaces in
                // getProcessActionFromRibbonControlId, and it goes through onRibbonButton_Click,
                // which means the general launch path rather than an immediate trim.
                ribbonButtonTrimSpace_Common = new ADXRibbonButton(module.GetContainer());
                ribbonButtonTrimSpace_Common.Visible = false;
                ribbonButtonTrimSpace_Common.Caption = ui.ribbonButtonTrimSpacesCommon;
                ribbonButtonTrimSpace_Common.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_TrimSpaces";
                ribbonButtonTrimSpace_Common.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonTrimSpace_Common.ScreenTip = ui.rbTrimSpacesScreenTip;
                ribbonButtonTrimSpace_Common.SuperTip = ui.rbTrimSpacesSuperTip;
                ribbonButtonTrimSpace_Common.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonTrimSpace_Common.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonTrimSpace_Common.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonTrimSpace_Common.Glyph = sysImages.trim_spaces_all_16_64;
                ribbonButtonTrimSpace_Common.KeyTip = "TRS";

                // Drop-down of the split button, holding the three immediate trim actions plus the
                // hidden common item. Its own Id also maps to TrimSpaces.
                ribbonMenuTrimSpace = new ADXRibbonMenu(module.GetContainer());
                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_Leading);
                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_Between);
                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_NonBreaking);
                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_Common);
                ribbonMenuTrimSpace.ItemSize = ADXRibbonXItemSize.Normal;
                ribbonMenuTrimSpace.Id = "TabIxnenexData_GroupText_ButtonTrimSpaces";
                ribbonMenuTrimSpace.ScreenTip = ui.rbTrimSpacesScreenTip;
                ribbonMenuTrimSpace.SuperTip = ui.rbTrimSpacesSuperTip;
                ribbonMenuTrimSpace.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonMenuTrimSpace.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonMenuTrimSpace.KeyTip = "TRQ";

                // Split button placed in the group before the menu is attached to it. Clicking its
                // main part goes to onRibbonButton_Click, and the Id
                // TabIxnenexData_GroupText_ButtonTrimSpaces2 maps to ProcessAction.TrimSpaces. So
                // the main part opens the general trim flow through doClick, while the menu items
                // act directly on the selection.
                ribbonButtonTrimSpace = new ADXRibbonSplitButton(module.GetContainer());
                group.Controls.Add(ribbonButtonTrimSpace);
                ribbonButtonTrimSpace.Controls.Add(ribbonMenuTrimSpace);
                ribbonButtonTrimSpace.Caption = ui.rbTrimSpaces;
                ribbonButtonTrimSpace.Id = "TabIxnenexData_GroupText_ButtonTrimSpaces2";
                ribbonButtonTrimSpace.Size = ADXRibbonXControlSize.Large;
                ribbonButtonTrimSpace.ScreenTip = ui.rbTrimSpacesScreenTip;
                ribbonButtonTrimSpace.SuperTip = ui.rbTrimSpacesSuperTip;
                ribbonButtonTrimSpace.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonTrimSpace.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonTrimSpace.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonTrimSpace.Glyph = sysImages.trim_spaces_all_16_64;
                ribbonButtonTrimSpace.KeyTip = "TRS";

                // Both remove-character items use the general path; their Ids map to
                // RemoveCharactersAndSubstrings and RemoveCharactersByPositions.
                ribbonButtonRemoveCharactersAndSubstrings = new ADXRibbonButton(module.GetContainer());
                ribbonButtonRemoveCharactersAndSubstrings.Caption = ui.rbRemoveCharactersAndSubstrings;
                ribbonButtonRemoveCharactersAndSubstrings.Id = "TabIxnenexData_GroupText_ButtonRemoveCharsAndSubs";
                ribbonButtonRemoveCharactersAndSubstrings.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonRemoveCharactersAndSubstrings.ScreenTip = ui.rbRemoveCharactersAndSubstringsScreenTip;
                ribbonButtonRemoveCharactersAndSubstrings.SuperTip = ui.rbRemoveCharactersAndSubstringsSuperTip;
                ribbonButtonRemoveCharactersAndSubstrings.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonRemoveCharactersAndSubstrings.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonRemoveCharactersAndSubstrings.Glyph = sysImages.remove_characters_or_substrings_all_16_112;
                ribbonButtonRemoveCharactersAndSubstrings.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonRemoveCharactersAndSubstrings.KeyTip = "RCS";

                ribbonButtonRemoveCharactersByPosition = new ADXRibbonButton(module.GetContainer());
                ribbonButtonRemoveCharactersByPosition.Caption = ui.rbRemoveCharactersByPosition;
                ribbonButtonRemoveCharactersByPosition.Id = "TabIxnenexData_GroupText_ButtonRemoveCharsByPos";
                ribbonButtonRemoveCharactersByPosition.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonRemoveCharactersByPosition.ScreenTip = ui.rbRemoveCharactersByPositionScreenTip;
                ribbonButtonRemoveCharactersByPosition.SuperTip = ui.rbRemoveCharactersByPositionSuperTip;
                ribbonButtonRemoveCharactersByPosition.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonRemoveCharactersByPosition.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonRemoveCharactersByPosition.Glyph = sysImages.remove_characters_by_position_all_16_112;
                ribbonButtonRemoveCharactersByPosition.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonRemoveCharactersByPosition.KeyTip = "RCP";

                // A plain menu with no OnClick of its own, so only its two items start anything;
                // enableButtons still toggles the menu as a whole.
                ribbonButtonRemoveCharacters = new ADXRibbonMenu(module.GetContainer());
                group.Controls.Add(ribbonButtonRemoveCharacters);
                ribbonButtonRemoveCharacters.Controls.Add(ribbonButtonRemoveCharactersAndSubstrings);
                ribbonButtonRemoveCharacters.Controls.Add(ribbonButtonRemoveCharactersByPosition);
                ribbonButtonRemoveCharacters.Size = ADXRibbonXControlSize.Large;
                ribbonButtonRemoveCharacters.ItemSize = ADXRibbonXItemSize.Normal;
                ribbonButtonRemoveCharacters.Caption = ui.rbRemoveCharactersR2017;
                ribbonButtonRemoveCharacters.Id = "TabIxnenexData_GroupText_ButtonRemoveUnwantedChars";
                ribbonButtonRemoveCharacters.ScreenTip = ui.rbRemoveCharactersScreenTip;
                ribbonButtonRemoveCharacters.SuperTip = ui.rbRemoveCharactersSuperTip;
                ribbonButtonRemoveCharacters.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonRemoveCharacters.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonRemoveCharacters.Glyph = sysImages.remove_characters_all_16_112;

                // The four case buttons share onRibbonButtonChangeCaseVariant_Click, which maps
                // their Ids to ChangeCase.CaseType: UpperCase to Upper, LowerCase to Lower,
                // ProperCase to WordCapital and SentenceCase to CellCapital. Renaming an Id
                // without updating that switch leaves the operation list empty.
                ribbonButtonChangeCaseUpperCase = new ADXRibbonButton(module.GetContainer());
                ribbonButtonChangeCaseUpperCase.Caption = ui.chChangeCaseUpper;
                ribbonButtonChangeCaseUpperCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_UpperCase";
                ribbonButtonChangeCaseUpperCase.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonChangeCaseUpperCase.ScreenTip = ui.chChangeCaseUpper;
                ribbonButtonChangeCaseUpperCase.SuperTip = ui.labelDescriptionUpper;
                ribbonButtonChangeCaseUpperCase.ImageTransparentColor = Color.Transparent;
                ribbonButtonChangeCaseUpperCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonChangeCaseUpperCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                ribbonButtonChangeCaseUpperCase.Glyph = sysImages.change_case_all_16_64;
                ribbonButtonChangeCaseUpperCase.KeyTip = "MUP";

                ribbonButtonChangeCaseLowerCase = new ADXRibbonButton(module.GetContainer());
                ribbonButtonChangeCaseLowerCase.Caption = ui.chChangeCaseLower;
                ribbonButtonChangeCaseLowerCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_LowerCase";
                ribbonButtonChangeCaseLowerCase.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonChangeCaseLowerCase.ScreenTip = ui.chChangeCaseLower;
                ribbonButtonChangeCaseLowerCase.SuperTip = ui.labelDescriptionLower;
                ribbonButtonChangeCaseLowerCase.ImageTransparentColor = Color.Transparent;
                ribbonButtonChangeCaseLowerCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonChangeCaseLowerCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                ribbonButtonChangeCaseLowerCase.Glyph = sysImages.change_case_all_16_64;
                ribbonButtonChangeCaseLowerCase.KeyTip = "MLO";

                ribbonButtonChangeCaseProperCase = new ADXRibbonButton(module.GetContainer());
                ribbonButtonChangeCaseProperCase.Caption = ui.chChangeCaseProper;
                ribbonButtonChangeCaseProperCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_ProperCase";
                ribbonButtonChangeCaseProperCase.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonChangeCaseProperCase.ScreenTip = ui.chChangeCaseProper;
                ribbonButtonChangeCaseProperCase.SuperTip = ui.labelDescriptionCapitalize;
                ribbonButtonChangeCaseProperCase.ImageTransparentColor = Color.Transparent;
                ribbonButtonChangeCaseProperCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonChangeCaseProperCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                ribbonButtonChangeCaseProperCase.Glyph = sysImages.change_case_all_16_64;
                ribbonButtonChangeCaseProperCase.KeyTip = "MPR";

                ribbonButtonChangeCaseSentenceCase = new ADXRibbonButton(module.GetContainer());
                ribbonButtonChangeCaseSentenceCase.Caption = ui.chChCapitalizeEachCell;
                ribbonButtonChangeCaseSentenceCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_SentenceCase";
                ribbonButtonChangeCaseSentenceCase.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonChangeCaseSentenceCase.ScreenTip = ui.chChCapitalizeEachCell;
                ribbonButtonChangeCaseSentenceCase.SuperTip = ui.labelDescriptionCapitalizeEachCell;
                ribbonButtonChangeCaseSentenceCase.ImageTransparentColor = Color.Transparent;
                ribbonButtonChangeCaseSentenceCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonChangeCaseSentenceCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                ribbonButtonChangeCaseSentenceCase.Glyph = sysImages.change_case_all_16_64;
                ribbonButtonChangeCaseSentenceCase.KeyTip = "MPT";

                menuChangeCaseSeparator2 = new ADXRibbonMenuSeparator(module.GetContainer());
                menuChangeCaseSeparator2.Id = "TabIxnenexData_GroupText_ButtonChangeCase_MenuSeparator";
                menuChangeCaseSeparator2.Ribbons = ADXRibbons.msrExcelWorkbook;

                // Hidden catch-all case item on the general path. Its Id
                // TabIxnenexData_GroupText_ButtonChangeCase_ChangeCase maps to
                // ProcessAction.ChangeCase.
                ribbonButtonChangeCaseCommon = new ADXRibbonButton(module.GetContainer());
                ribbonButtonChangeCaseCommon.Visible = false;
                ribbonButtonChangeCaseCommon.Caption = ui.ribbonButtonChangeCaseCommon;
                ribbonButtonChangeCaseCommon.Id = "TabIxnenexData_GroupText_ButtonChangeCase_ChangeCase";
                ribbonButtonChangeCaseCommon.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonChangeCaseCommon.ScreenTip = ui.rbChangeCaseScreenTip;
                ribbonButtonChangeCaseCommon.SuperTip = ui.rbChangeCaseSuperTip;
                ribbonButtonChangeCaseCommon.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonChangeCaseCommon.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonChangeCaseCommon.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonChangeCaseCommon.Glyph = sysImages.change_case_all_16_64;
                ribbonButtonChangeCaseCommon.KeyTip = "MCC";

                ribbonMenuChangeCase = new ADXRibbonMenu(module.GetContainer());
                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseUpperCase);
                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseLowerCase);
                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseProperCase);
                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseSentenceCase);
                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseCommon);
                ribbonMenuChangeCase.ItemSize = ADXRibbonXItemSize.Normal;
                ribbonMenuChangeCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase";
                ribbonMenuChangeCase.ScreenTip = ui.rbChangeCaseScreenTip;
                ribbonMenuChangeCase.SuperTip = ui.rbChangeCaseSuperTip;
                ribbonMenuChangeCase.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonMenuChangeCase.Ribbons = ADXRibbons.msrExcelWorkbook;

                // Change-case split button. The main part uses the Id ButtonChangeCase2, which
                // getProcessActionFromRibbonControlId maps to ChangeCase, so it opens the general
                // flow while the menu items convert at once.
                ribbonButtonChangeCase = new ADXRibbonSplitButton(module.GetContainer());
                group.Controls.Add(ribbonButtonChangeCase);
                ribbonButtonChangeCase.Caption = ui.rbChangeCase;
                ribbonButtonChangeCase.Controls.Add(ribbonMenuChangeCase);
                ribbonButtonChangeCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase2";
                ribbonButtonChangeCase.Size = ADXRibbonXControlSize.Large;
                ribbonButtonChangeCase.ScreenTip = ui.rbChangeCaseScreenTip;
                ribbonButtonChangeCase.SuperTip = ui.rbChangeCaseSuperTip;
                ribbonButtonChangeCase.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonChangeCase.Glyph = sysImages.change_case_all_16_64;
                ribbonButtonChangeCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonChangeCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);


                // Convert-text button kept in the field ribbonButton4. Its Id maps to
                // ProcessAction.ConvertText, and enableButtons toggles it under that field name.
                ribbonButton4 = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButton4);
                ribbonButton4.Caption = ui.rbConvertText;
                ribbonButton4.Id = "TabIxnenexData_GroupText_ButtonConvertText";
                ribbonButton4.Size = ADXRibbonXControlSize.Large;
                ribbonButton4.ScreenTip = ui.rbConvertTextScreenTip;
                ribbonButton4.SuperTip = ui.rbConvertTextSuperTip;
                ribbonButton4.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButton4.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButton4.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButton4.Glyph = sysImages.convert_text_all_16_64;

                // Add-text button on the general path; its Id maps to ProcessAction.AddText.
                ribbonButtonAddText = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButtonAddText);
                ribbonButtonAddText.Caption = ui.rbAddText;
                ribbonButtonAddText.Id = "TabIxnenexData_GroupText_ButtonAddText";
                ribbonButtonAddText.Size = ADXRibbonXControlSize.Large;
                ribbonButtonAddText.ScreenTip = ui.rbAddTextScreenTip;
                ribbonButtonAddText.SuperTip = ui.rbAddTextSuperTip;
                ribbonButtonAddText.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonAddText.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonAddText.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonAddText.Glyph = sysImages.add_text_all_16_64;

                // Split-text menu with no click of its own. Its three items map by Id to
                // SplitByCharacters, SplitByMask and SplitByStrings.
                ribbonButtonSplitText = new ADXRibbonMenu(module.GetContainer());
                group.Controls.Add(ribbonButtonSplitText);
                ribbonButtonSplitText.Caption = ui.rbSplitText;
                ribbonButtonSplitText.Id = "TabIxnenexData_GroupText_ButtonSplitText";
                ribbonButtonSplitText.Size = ADXRibbonXControlSize.Large;
                ribbonButtonSplitText.ScreenTip = ui.rbSplitTextScreenTip;
                ribbonButtonSplitText.SuperTip = ui.rbSplitTextSuperTip;
                ribbonButtonSplitText.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonSplitText.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonSplitText.Glyph = sysImages.split_cells_all_16_112;
                ribbonButtonSplitText.KeyTip = "SPT";

                ribbonButtonSplitByCharacters = new ADXRibbonButton(module.GetContainer());
                ribbonButtonSplitText.Controls.Add(ribbonButtonSplitByCharacters);
                ribbonButtonSplitByCharacters.Caption = ui.SplitByCharactersTabName;
                ribbonButtonSplitByCharacters.Id = "TabIxnenexData_GroupText_ButtonSplitByCharactersText";
                ribbonButtonSplitByCharacters.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonSplitByCharacters.ScreenTip = ui.rbSplitByCharactersScreenTip;
                ribbonButtonSplitByCharacters.SuperTip = ui.rbSplitByCharactersSuperTip;
                ribbonButtonSplitByCharacters.KeyTip = "MF1";
                ribbonButtonSplitByCharacters.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonSplitByCharacters.Glyph = sysImages.split_by_characters_all_16_112;
                ribbonButtonSplitByCharacters.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonSplitByCharacters.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonSplitByCharacters.KeyTip = "SPC";

                ribbonButtonSplitByMask = new ADXRibbonButton(module.GetContainer());
                ribbonButtonSplitText.Controls.Add(ribbonButtonSplitByMask);
                ribbonButtonSplitByMask.Caption = ui.SplitByMaskTabName;
                ribbonButtonSplitByMask.Id = "TabIxnenexData_GroupText_ButtonSplitByMaskText";
                ribbonButtonSplitByMask.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonSplitByMask.ScreenTip = ui.rbSplitByMaskScreenTip;
                ribbonButtonSplitByMask.SuperTip = ui.rbSplitByMaskSuperTip;
                ribbonButtonSplitByMask.KeyTip = "MF2";
                ribbonButtonSplitByMask.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonSplitByMask.Glyph = sysImages.split_by_mask_all_16_112;
                ribbonButtonSplitByMask.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonSplitByMask.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonSplitByMask.KeyTip = "SPM";

                ribbonButtonSplitByStrings = new ADXRibbonButton(module.GetContainer());
                ribbonButtonSplitText.Controls.Add(ribbonButtonSplitByStrings);
                ribbonButtonSplitByStrings.Caption = ui.SplitByStringsTabName;
                ribbonButtonSplitByStrings.Id = "TabIxnenexData_GroupText_ButtonSplitByStringsText";
                ribbonButtonSplitByStrings.Size = ADXRibbonXControlSize.Regular;
                ribbonButtonSplitByStrings.ScreenTip = ui.rbSplitByStringsScreenTip;
                ribbonButtonSplitByStrings.SuperTip = ui.rbSplitByStringsSuperTip;
                ribbonButtonSplitByStrings.KeyTip = "MF3";
                ribbonButtonSplitByStrings.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonSplitByStrings.Glyph = sysImages.split_by_strings_all_16_112;
                ribbonButtonSplitByStrings.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonSplitByStrings.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonSplitByStrings.KeyTip = "SPS";

                // Extract-text button whose texts come from uiExtractText. Its Data-tab Id maps to
                // ProcessAction.ExtractTextUs, whereas the GroupClean Id maps to ExtractText.
                ribbonButtonExtractText = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButtonExtractText);
                ribbonButtonExtractText.Caption = uiExtractText.adxRibbonButtonCaption;
                ribbonButtonExtractText.Id = "TabIxnenexData_GroupText_ButtonExtractText";
                ribbonButtonExtractText.Size = ADXRibbonXControlSize.Large;
                ribbonButtonExtractText.ScreenTip = uiExtractText.adxRibbonButtonScreenTip;
                ribbonButtonExtractText.SuperTip = uiExtractText.adxRibbonButtonSuperTip;
                ribbonButtonExtractText.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonExtractText.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonExtractText.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonExtractText.Glyph = sysImages.extract_text_all_16_64;
                ribbonButtonExtractText.KeyTip = "EXT";

                // In this layout the two count buttons sit directly in the group as large buttons;
                // the boxed layout puts them inside ribbonMenu instead. Their Ids map to
                // CountCharacters and CountWords.
                ribbonButtonCountCharacters = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButtonCountCharacters);
                ribbonButtonCountCharacters.Caption = ui.ribbonButtonCountCharacters;
                ribbonButtonCountCharacters.Id = "TabIxnenexTools_GroupSearch_MenuCount_ButtonCountCharacters";
                ribbonButtonCountCharacters.Size = ADXRibbonXControlSize.Large;
                ribbonButtonCountCharacters.ScreenTip = ui.ribbonMenuCountCharactersScreenTip;
                ribbonButtonCountCharacters.SuperTip = ui.ribbonButtonCountCharactersSuperTip;
                ribbonButtonCountCharacters.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonCountCharacters.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonCountCharacters.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonCountCharacters.Glyph = sysImages.count_characters_all_16_64;
                ribbonButtonCountCharacters.KeyTip = "MGH";

                ribbonButtonCountWords = new ADXRibbonButton(module.GetContainer());
                group.Controls.Add(ribbonButtonCountWords);
                ribbonButtonCountWords.Caption = ui.ribbonButtonCountWords;
                ribbonButtonCountWords.Id = "TabIxnenexTools_GroupSearch_MenuCount_ButtonCountWords";
                ribbonButtonCountWords.Size = ADXRibbonXControlSize.Large;
                ribbonButtonCountWords.ScreenTip = ui.ribbonMenuCountCharactersScreenTip;
                ribbonButtonCountWords.SuperTip = ui.ribbonButtonCountWordsSuperTip;
                ribbonButtonCountWords.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButtonCountWords.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButtonCountWords.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButtonCountWords.Glyph = sysImages.count_words_all_16_64;
                ribbonButtonCountWords.KeyTip = "MWD";
                // Set only after every control above exists, so a complete build runs at most once
                // per instance.
                ribbonCreated = true;
            }
        }
        /// <summary>
        /// Entry point for the boxed layout: the host passes each box, and its Id decides which set
        /// of controls is built into it. It assigns the same fields as GetRibbonGroup with the same
        /// Ids, so click routing through getProcessActionFromRibbonControlId and the direct
        /// handlers is unchanged, while captions, sizes and KeyTips differ in places.
        /// </summary>
        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Keeps handling boxes until all three flags are true; a null box or an Id not in the
            // switch is ignored.
            if (!ribbonCreatedBox1 || !ribbonCreatedBox2 || !ribbonCreatedBox3)
            {
                if (box != null)
                {
                    switch (box.Id)
                    {
                        // Second text box, holding add text, extract text, the remove-characters
                        // menu, convert text and the split-text menu, in that order. Captions here
                        // use the R2017 variants for add, remove and convert text, and extract
                        // text takes uiExtractText.ribbonExtractText.
                        case "TabIxnenexData_GroupText_Box2":
                            {
                                ribbonButtonAddText = new ADXRibbonButton(module.GetContainer());
                                box.Controls.Add(ribbonButtonAddText);
                                ribbonButtonAddText.Caption = ui.rbAddTextR2017;
                                ribbonButtonAddText.Id = "TabIxnenexData_GroupText_ButtonAddText";
                                ribbonButtonAddText.ScreenTip = ui.rbAddTextScreenTip;
                                ribbonButtonAddText.SuperTip = ui.rbAddTextSuperTip;
                                ribbonButtonAddText.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonAddText.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonAddText.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonAddText.Glyph = sysImages.add_text_all_16_64;
                                ribbonButtonAddText.KeyTip = "ADT";

                                ribbonButtonExtractText = new ADXRibbonButton(module.GetContainer());
                                box.Controls.Add(ribbonButtonExtractText);
                                ribbonButtonExtractText.Caption = uiExtractText.ribbonExtractText;
                                ribbonButtonExtractText.Id = "TabIxnenexData_GroupText_ButtonExtractText";
                                ribbonButtonExtractText.ScreenTip = uiExtractText.adxRibbonButtonScreenTip;
                                ribbonButtonExtractText.SuperTip = uiExtractText.adxRibbonButtonSuperTip;
                                ribbonButtonExtractText.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonExtractText.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonExtractText.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonExtractText.Glyph = sysImages.extract_text_all_16_64;
                                ribbonButtonExtractText.KeyTip = "EXT";

                                // Unlike the group layout, no Size is set on this menu, and it
                                // gets the KeyTip RMC.
                                ribbonButtonRemoveCharacters = new ADXRibbonMenu(module.GetContainer());
                                box.Controls.Add(ribbonButtonRemoveCharacters);
                                ribbonButtonRemoveCharacters.Caption = ui.rbRemoveCharactersR2017;
                                ribbonButtonRemoveCharacters.Id = "TabIxnenexData_GroupText_ButtonRemoveUnwantedChars";
                                ribbonButtonRemoveCharacters.ScreenTip = ui.rbRemoveCharactersScreenTip;
                                ribbonButtonRemoveCharacters.SuperTip = ui.rbRemoveCharactersSuperTip;
                                ribbonButtonRemoveCharacters.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonRemoveCharacters.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonRemoveCharacters.Glyph = sysImages.remove_characters_all_16_112;
                                ribbonButtonRemoveCharacters.KeyTip = "RMC";

                                ribbonButtonRemoveCharactersAndSubstrings = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonRemoveCharacters.Controls.Add(ribbonButtonRemoveCharactersAndSubstrings);
                                ribbonButtonRemoveCharactersAndSubstrings.Caption = ui.rbRemoveCharactersAndSubstrings;
                                ribbonButtonRemoveCharactersAndSubstrings.Id = "TabIxnenexData_GroupText_ButtonRemoveCharsAndSubs";
                                ribbonButtonRemoveCharactersAndSubstrings.ScreenTip = ui.rbRemoveCharactersAndSubstringsScreenTip;
                                ribbonButtonRemoveCharactersAndSubstrings.SuperTip = ui.rbRemoveCharactersAndSubstringsSuperTip;
                                ribbonButtonRemoveCharactersAndSubstrings.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonRemoveCharactersAndSubstrings.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonRemoveCharactersAndSubstrings.Glyph = sysImages.remove_characters_or_substrings_all_16_112;
                                ribbonButtonRemoveCharactersAndSubstrings.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonRemoveCharactersAndSubstrings.KeyTip = "RCS";

                                ribbonButtonRemoveCharactersByPosition = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonRemoveCharacters.Controls.Add(ribbonButtonRemoveCharactersByPosition);
                                ribbonButtonRemoveCharactersByPosition.Caption = ui.rbRemoveCharactersByPosition;
                                ribbonButtonRemoveCharactersByPosition.Id = "TabIxnenexData_GroupText_ButtonRemoveCharsByPos";
                                ribbonButtonRemoveCharactersByPosition.ScreenTip = ui.rbRemoveCharactersByPositionScreenTip;
                                ribbonButtonRemoveCharactersByPosition.SuperTip = ui.rbRemoveCharactersByPositionSuperTip;
                                ribbonButtonRemoveCharactersByPosition.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonRemoveCharactersByPosition.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonRemoveCharactersByPosition.Glyph = sysImages.remove_characters_by_position_all_16_112;
                                ribbonButtonRemoveCharactersByPosition.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonRemoveCharactersByPosition.KeyTip = "RPO";

                                ribbonButton4 = new ADXRibbonButton(module.GetContainer());
                                box.Controls.Add(ribbonButton4);
                                ribbonButton4.Caption = ui.rbConvertTextR2017;
                                ribbonButton4.Id = "TabIxnenexData_GroupText_ButtonConvertText";
                                ribbonButton4.ScreenTip = ui.rbConvertTextScreenTip;
                                ribbonButton4.SuperTip = ui.rbConvertTextSuperTip;
                                ribbonButton4.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButton4.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButton4.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButton4.Glyph = sysImages.convert_text_all_16_64;
                                ribbonButton4.KeyTip = "HNT";

                                ribbonButtonSplitText = new ADXRibbonMenu(module.GetContainer());
                                box.Controls.Add(ribbonButtonSplitText);
                                ribbonButtonSplitText.Caption = ui.rbSplitText;
                                ribbonButtonSplitText.Id = "TabIxnenexData_GroupText_ButtonSplitText";
                                ribbonButtonSplitText.ScreenTip = ui.rbSplitTextScreenTip;
                                ribbonButtonSplitText.SuperTip = ui.rbSplitTextSuperTip;
                                ribbonButtonSplitText.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonSplitText.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonSplitText.Glyph = sysImages.split_cells_all_16_112;
                                ribbonButtonSplitText.KeyTip = "SPT";

                                ribbonButtonSplitByCharacters = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonSplitText.Controls.Add(ribbonButtonSplitByCharacters);
                                ribbonButtonSplitByCharacters.Caption = ui.SplitByCharactersTabName;
                                ribbonButtonSplitByCharacters.Id = "TabIxnenexData_GroupText_ButtonSplitByCharactersText";
                                ribbonButtonSplitByCharacters.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonSplitByCharacters.ScreenTip = ui.rbSplitByCharactersScreenTip;
                                ribbonButtonSplitByCharacters.SuperTip = ui.rbSplitByCharactersSuperTip;
                                ribbonButtonSplitByCharacters.KeyTip = "MF4";
                                ribbonButtonSplitByCharacters.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonSplitByCharacters.Glyph = sysImages.split_by_characters_all_16_112;
                                ribbonButtonSplitByCharacters.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonSplitByCharacters.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonSplitByCharacters.KeyTip = "SCA";

                                ribbonButtonSplitByMask = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonSplitText.Controls.Add(ribbonButtonSplitByMask);
                                ribbonButtonSplitByMask.Caption = ui.SplitByMaskTabName;
                                ribbonButtonSplitByMask.Id = "TabIxnenexData_GroupText_ButtonSplitByMaskText";
                                ribbonButtonSplitByMask.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonSplitByMask.ScreenTip = ui.rbSplitByMaskScreenTip;
                                ribbonButtonSplitByMask.SuperTip = ui.rbSplitByMaskSuperTip;
                                ribbonButtonSplitByMask.KeyTip = "M";
                                ribbonButtonSplitByMask.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonSplitByMask.Glyph = sysImages.split_by_mask_all_16_112;
                                ribbonButtonSplitByMask.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonSplitByMask.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonSplitByMask.KeyTip = "SMA";

                                ribbonButtonSplitByStrings = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonSplitText.Controls.Add(ribbonButtonSplitByStrings);
                                ribbonButtonSplitByStrings.Caption = ui.SplitByStringsTabName;
                                ribbonButtonSplitByStrings.Id = "TabIxnenexData_GroupText_ButtonSplitByStringsText";
                                ribbonButtonSplitByStrings.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonSplitByStrings.ScreenTip = ui.rbSplitByStringsScreenTip;
                                ribbonButtonSplitByStrings.SuperTip = ui.rbSplitByStringsSuperTip;
                                ribbonButtonSplitByStrings.KeyTip = "S";
                                ribbonButtonSplitByStrings.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonSplitByStrings.Glyph = sysImages.split_by_strings_all_16_112;
                                ribbonButtonSplitByStrings.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonSplitByStrings.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonSplitByStrings.KeyTip = "SST";
                                // Marks this box as built; the other two flags are independent of
                                // it.
                                ribbonCreatedBox2 = true;
                                break;
                            }
                        // First text box, holding the trim-spaces split button with its menu and
                        // then the change-case split button with its menu. The leading and between
                        // trim items take the TrimLeading and TrimSpaces name captions instead of
                        // the group layout's, with the same Ids and handlers.
                        case "TabIxnenexData_GroupText_Box1":
                            {
                                ribbonButtonTrimSpace_Leading = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonTrimSpace_Leading.Caption = ui.ribbonButtonTrimLeadingName;
                                ribbonButtonTrimSpace_Leading.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_Leading";
                                ribbonButtonTrimSpace_Leading.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonTrimSpace_Leading.ScreenTip = ui.ribbonButtonTrimLeadingName;
                                ribbonButtonTrimSpace_Leading.SuperTip = ui.labelDescriptionLeading;
                                ribbonButtonTrimSpace_Leading.ImageTransparentColor = Color.Transparent;
                                ribbonButtonTrimSpace_Leading.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonTrimSpace_Leading.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonTrimSpace_OnClick);
                                ribbonButtonTrimSpace_Leading.Glyph = sysImages.trim_leading_trailing_spaces_all_16_112;
                                ribbonButtonTrimSpace_Leading.KeyTip = "TRL";

                                ribbonButtonTrimSpace_Between = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonTrimSpace_Between.Caption = ui.ribbonButtonTrimSpacesName;
                                ribbonButtonTrimSpace_Between.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_Between";
                                ribbonButtonTrimSpace_Between.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonTrimSpace_Between.ScreenTip = ui.ribbonButtonTrimSpacesName;
                                ribbonButtonTrimSpace_Between.SuperTip = ui.labelDescriptionBetween;
                                ribbonButtonTrimSpace_Between.ImageTransparentColor = Color.Transparent;
                                ribbonButtonTrimSpace_Between.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonTrimSpace_Between.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonTrimSpace_OnClick);
                                ribbonButtonTrimSpace_Between.Glyph = sysImages.trim_spaces_between_words_to_1_all_16_112;
                                ribbonButtonTrimSpace_Between.KeyTip = "TRW";

                                ribbonButtonTrimSpace_NonBreaking = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonTrimSpace_NonBreaking.Caption = ui.chRemoveNbsp;
                                ribbonButtonTrimSpace_NonBreaking.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_NonBreaking";
                                ribbonButtonTrimSpace_NonBreaking.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonTrimSpace_NonBreaking.ScreenTip = ui.chRemoveNbsp;
                                ribbonButtonTrimSpace_NonBreaking.SuperTip = ui.labelDescriptionNbsp;
                                ribbonButtonTrimSpace_NonBreaking.ImageTransparentColor = Color.Transparent;
                                ribbonButtonTrimSpace_NonBreaking.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonTrimSpace_NonBreaking.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonTrimSpace_OnClick);
                                ribbonButtonTrimSpace_NonBreaking.Glyph = sysImages.trim_non_breaking_spaces_all_16_112;
                                ribbonButtonTrimSpace_NonBreaking.KeyTip = "RNB";

                                menuTrimSpaceSeparator2 = new ADXRibbonMenuSeparator(module.GetContainer());
                                menuTrimSpaceSeparator2.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_MenuSeparator2";
                                menuTrimSpaceSeparator2.Ribbons = ADXRibbons.msrExcelWorkbook;

                                ribbonButtonTrimSpace_Common = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonTrimSpace_Common.Visible = false;
                                ribbonButtonTrimSpace_Common.Caption = ui.ribbonButtonTrimSpacesCommon;
                                ribbonButtonTrimSpace_Common.Id = "TabIxnenexData_GroupText_ButtonTrimSpace_TrimSpaces";
                                ribbonButtonTrimSpace_Common.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonTrimSpace_Common.ScreenTip = ui.rbTrimSpacesScreenTip;
                                ribbonButtonTrimSpace_Common.SuperTip = ui.rbTrimSpacesSuperTip;
                                ribbonButtonTrimSpace_Common.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonTrimSpace_Common.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonTrimSpace_Common.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonTrimSpace_Common.Glyph = sysImages.trim_spaces_all_16_64;
                                ribbonButtonTrimSpace_Common.KeyTip = "TRS";

                                ribbonMenuTrimSpace = new ADXRibbonMenu(module.GetContainer());
                                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_Leading);
                                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_Between);
                                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_NonBreaking);
                                ribbonMenuTrimSpace.Controls.Add(ribbonButtonTrimSpace_Common);
                                ribbonMenuTrimSpace.ItemSize = ADXRibbonXItemSize.Normal;
                                ribbonMenuTrimSpace.Id = "TabIxnenexData_GroupText_ButtonTrimSpaces";
                                ribbonMenuTrimSpace.ScreenTip = ui.rbTrimSpacesScreenTip;
                                ribbonMenuTrimSpace.SuperTip = ui.rbTrimSpacesSuperTip;
                                ribbonMenuTrimSpace.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonMenuTrimSpace.Ribbons = ADXRibbons.msrExcelWorkbook;

                                ribbonButtonTrimSpace = new ADXRibbonSplitButton(module.GetContainer());
                                box.Controls.Add(ribbonButtonTrimSpace);
                                ribbonButtonTrimSpace.Caption = ui.rbTrimSpaces;
                                ribbonButtonTrimSpace.Controls.Add(ribbonMenuTrimSpace);
                                ribbonButtonTrimSpace.Id = "TabIxnenexData_GroupText_ButtonTrimSpaces2";
                                ribbonButtonTrimSpace.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonTrimSpace.ScreenTip = ui.rbTrimSpacesScreenTip;
                                ribbonButtonTrimSpace.SuperTip = ui.rbTrimSpacesSuperTip;
                                ribbonButtonTrimSpace.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonTrimSpace.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonTrimSpace.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonTrimSpace.Glyph = sysImages.trim_spaces_all_16_64;
                                ribbonButtonTrimSpace.KeyTip = "TRS";

                                // In this layout the case items are Large instead of Regular,
                                // while the menu's ItemSize stays Normal; their Ids and handler
                                // are the same as in GetRibbonGroup.
                                ribbonButtonChangeCaseUpperCase = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonChangeCaseUpperCase.Caption = ui.chChangeCaseUpper;
                                ribbonButtonChangeCaseUpperCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_UpperCase";
                                ribbonButtonChangeCaseUpperCase.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonChangeCaseUpperCase.ScreenTip = ui.chChangeCaseUpper;
                                ribbonButtonChangeCaseUpperCase.SuperTip = ui.labelDescriptionUpper;
                                ribbonButtonChangeCaseUpperCase.ImageTransparentColor = Color.Transparent;
                                ribbonButtonChangeCaseUpperCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonChangeCaseUpperCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                                ribbonButtonChangeCaseUpperCase.Glyph = sysImages.change_case_all_16_64;
                                ribbonButtonChangeCaseUpperCase.KeyTip = "MUP";

                                ribbonButtonChangeCaseLowerCase = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonChangeCaseLowerCase.Caption = ui.chChangeCaseLower;
                                ribbonButtonChangeCaseLowerCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_LowerCase";
                                ribbonButtonChangeCaseLowerCase.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonChangeCaseLowerCase.ScreenTip = ui.chChangeCaseLower;
                                ribbonButtonChangeCaseLowerCase.SuperTip = ui.labelDescriptionLower;
                                ribbonButtonChangeCaseLowerCase.ImageTransparentColor = Color.Transparent;
                                ribbonButtonChangeCaseLowerCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonChangeCaseLowerCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                                ribbonButtonChangeCaseLowerCase.Glyph = sysImages.change_case_all_16_64;
                                ribbonButtonChangeCaseLowerCase.KeyTip = "MLO";

                                ribbonButtonChangeCaseProperCase = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonChangeCaseProperCase.Caption = ui.chChangeCaseProper;
                                ribbonButtonChangeCaseProperCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_ProperCase";
                                ribbonButtonChangeCaseProperCase.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonChangeCaseProperCase.ScreenTip = ui.chChangeCaseProper;
                                ribbonButtonChangeCaseProperCase.SuperTip = ui.labelDescriptionCapitalize;
                                ribbonButtonChangeCaseProperCase.ImageTransparentColor = Color.Transparent;
                                ribbonButtonChangeCaseProperCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonChangeCaseProperCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                                ribbonButtonChangeCaseProperCase.Glyph = sysImages.change_case_all_16_64;
                                ribbonButtonChangeCaseProperCase.KeyTip = "MPR";

                                ribbonButtonChangeCaseSentenceCase = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonChangeCaseSentenceCase.Caption = ui.chChCapitalizeEachCell;
                                ribbonButtonChangeCaseSentenceCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase_SentenceCase";
                                ribbonButtonChangeCaseSentenceCase.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonChangeCaseSentenceCase.ScreenTip = ui.chChCapitalizeEachCell;
                                ribbonButtonChangeCaseSentenceCase.SuperTip = ui.labelDescriptionCapitalizeEachCell;
                                ribbonButtonChangeCaseSentenceCase.ImageTransparentColor = Color.Transparent;
                                ribbonButtonChangeCaseSentenceCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonChangeCaseSentenceCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonChangeCaseVariant_Click);
                                ribbonButtonChangeCaseSentenceCase.Glyph = sysImages.change_case_all_16_64;
                                ribbonButtonChangeCaseSentenceCase.KeyTip = "MCP";

                                menuChangeCaseSeparator2 = new ADXRibbonMenuSeparator(module.GetContainer());
                                menuChangeCaseSeparator2.Id = "TabIxnenexData_GroupText_ButtonChangeCase_MenuSeparator";
                                menuChangeCaseSeparator2.Ribbons = ADXRibbons.msrExcelWorkbook;

                                ribbonButtonChangeCaseCommon = new ADXRibbonButton(module.GetContainer());
                                ribbonButtonChangeCaseCommon.Visible = false;
                                ribbonButtonChangeCaseCommon.Caption = ui.ribbonButtonChangeCaseCommon;
                                ribbonButtonChangeCaseCommon.Id = "TabIxnenexData_GroupText_ButtonChangeCase_ChangeCase";
                                ribbonButtonChangeCaseCommon.Size = ADXRibbonXControlSize.Regular;
                                ribbonButtonChangeCaseCommon.ScreenTip = ui.rbChangeCaseScreenTip;
                                ribbonButtonChangeCaseCommon.SuperTip = ui.rbChangeCaseSuperTip;
                                ribbonButtonChangeCaseCommon.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonChangeCaseCommon.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonChangeCaseCommon.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonChangeCaseCommon.Glyph = sysImages.change_case_all_16_64;
                                ribbonButtonChangeCaseCommon.KeyTip = "MCC";

                                ribbonMenuChangeCase = new ADXRibbonMenu(module.GetContainer());
                                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseUpperCase);
                                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseLowerCase);
                                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseProperCase);
                                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseSentenceCase);
                                ribbonMenuChangeCase.Controls.Add(ribbonButtonChangeCaseCommon);
                                ribbonMenuChangeCase.ItemSize = ADXRibbonXItemSize.Normal;
                                ribbonMenuChangeCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase";
                                ribbonMenuChangeCase.ScreenTip = ui.rbChangeCaseScreenTip;
                                ribbonMenuChangeCase.SuperTip = ui.rbChangeCaseSuperTip;
                                ribbonMenuChangeCase.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonMenuChangeCase.Ribbons = ADXRibbons.msrExcelWorkbook;

                                ribbonButtonChangeCase = new ADXRibbonSplitButton(module.GetContainer());
                                box.Controls.Add(ribbonButtonChangeCase);
                                ribbonButtonChangeCase.Caption = ui.rbChangeCase;
                                ribbonButtonChangeCase.Controls.Add(ribbonMenuChangeCase);
                                ribbonButtonChangeCase.Id = "TabIxnenexData_GroupText_ButtonChangeCase2";
                                ribbonButtonChangeCase.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonChangeCase.ScreenTip = ui.rbChangeCaseScreenTip;
                                ribbonButtonChangeCase.SuperTip = ui.rbChangeCaseSuperTip;
                                ribbonButtonChangeCase.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonChangeCase.Glyph = sysImages.change_case_all_16_64;
                                ribbonButtonChangeCase.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonChangeCase.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                // Unlike the group layout, the split button gets a KeyTip here.
                                ribbonButtonChangeCase.KeyTip = "GNA";
                                ribbonCreatedBox1 = true;
                                break;
                            }
                        // Count box: a large menu holding the two count buttons. Its Id,
                        // TabIxnenexTools_GroupCalculate_Box2, is separate from the text Box2
                        // handled above. The count buttons keep the group layout's Ids, so they
                        // still map to CountCharacters and CountWords, and enableButtons toggles
                        // ribbonMenu as well.
                        case "TabIxnenexTools_GroupCalculate_Box2":
                            {
                                ribbonMenu = new ADXRibbonMenu(module.GetContainer());
                                box.Controls.Add(ribbonMenu);
                                ribbonMenu.Id = "TabIxnenexTools_GroupSearch_MenuCount";
                                ribbonMenu.Size = ADXRibbonXControlSize.Large;
                                ribbonMenu.ItemSize = ADXRibbonXItemSize.Large;
                                ribbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonMenu.Glyph = sysImages.count_characters_all_16_64;
                                ribbonMenu.Caption = ui.ribbonMenuCountCharacters;
                                ribbonMenu.ScreenTip = ui.ribbonMenuCountCharactersScreenTip;
                                ribbonMenu.SuperTip = ui.ribbonMenuCountCharactersSuperTip;
                                ribbonMenu.KeyTip = "MGH";

                                ribbonButtonCountCharacters = new ADXRibbonButton(module.GetContainer());
                                ribbonMenu.Controls.Add(ribbonButtonCountCharacters);
                                ribbonButtonCountCharacters.Caption = ui.ribbonButtonCountCharacters;
                                ribbonButtonCountCharacters.Id = "TabIxnenexTools_GroupSearch_MenuCount_ButtonCountCharacters";
                                ribbonButtonCountCharacters.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonCountCharacters.ScreenTip = ui.ribbonMenuCountCharactersScreenTip;
                                ribbonButtonCountCharacters.SuperTip = ui.ribbonButtonCountCharactersSuperTip;
                                ribbonButtonCountCharacters.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonCountCharacters.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonCountCharacters.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonCountCharacters.Glyph = sysImages.count_characters_all_16_64;
                                ribbonButtonCountCharacters.KeyTip = "GNA";

                                ribbonButtonCountWords = new ADXRibbonButton(module.GetContainer());
                                ribbonMenu.Controls.Add(ribbonButtonCountWords);
                                ribbonButtonCountWords.Caption = ui.ribbonButtonCountWords;
                                ribbonButtonCountWords.Id = "TabIxnenexTools_GroupSearch_MenuCount_ButtonCountWords";
                                ribbonButtonCountWords.Size = ADXRibbonXControlSize.Large;
                                ribbonButtonCountWords.ScreenTip = ui.ribbonMenuCountCharactersScreenTip;
                                ribbonButtonCountWords.SuperTip = ui.ribbonButtonCountWordsSuperTip;
                                ribbonButtonCountWords.ImageTransparentColor = System.Drawing.Color.Transparent;
                                ribbonButtonCountWords.Ribbons = ADXRibbons.msrExcelWorkbook;
                                ribbonButtonCountWords.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                                ribbonButtonCountWords.Glyph = sysImages.count_words_all_16_64;
                                ribbonButtonCountWords.KeyTip = "MWD";
                                // Marks the count box as built.
                                ribbonCreatedBox3 = true;
                                break;
                            }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Turns a ribbon control Id into the ProcessAction for the general launch path, and a null
        /// or empty Id gives None. Ids come in two families, TabIxnenex_GroupClean_ and
        /// TabIxnenexData_GroupText_, and several Ids can share an action; trim spaces accepts
        /// seven, including the _wrapped forms. Any other non-empty Id falls to the default branch
        /// and yields ChangeCase, so an Id such as "Foo" returns ChangeCase, not None.
        /// </summary>
        private ProcessAction getProcessActionFromRibbonControlId(string ribbonControlId)
        {
            ProcessAction action = ProcessAction.None;
            if (string.IsNullOrEmpty(ribbonControlId) == true)
                return ProcessAction.None;
            switch (ribbonControlId)
            {
                case "TabIxnenex_GroupClean_ButtonTrimSpaces":
                case "TabIxnenex_GroupClean_ButtonTrimSpaces_wrapped":
                    action = ProcessAction.TrimSpaces;
                    break;
                case "TabIxnenexData_GroupText_ButtonTrimSpaces":
                case "TabIxnenexData_GroupText_ButtonTrimSpaces2":
                case "TabIxnenexData_GroupText_ButtonTrimSpace_TrimSpaces":
                case "TabIxnenexData_GroupText_ButtonTrimSpaces_wrapped":
                case "TabIxnenexData_GroupText_ButtonTrimSpaces2_wrapped":
                    action = ProcessAction.TrimSpaces;
                    break;
                case "TabIxnenex_GroupClean_ButtonRemoveUnwantedChars":
                    action = ProcessAction.RemoveUnwantedCharacters;
                    break;
                case "TabIxnenex_GroupClean_ButtonRemoveCharsAndSubs":
                    action = ProcessAction.RemoveCharactersAndSubstrings;
                    break;
                case "TabIxnenex_GroupClean_ButtonRemoveCharsByPos":
                    action = ProcessAction.RemoveCharactersByPositions;
                    break;
                case "TabIxnenexData_GroupText_ButtonRemoveUnwantedChars":
                    action = ProcessAction.RemoveUnwantedCharacters;
                    break;
                case "TabIxnenexData_GroupText_ButtonRemoveCharsAndSubs":
                    action = ProcessAction.RemoveCharactersAndSubstrings;
                    break;
                case "TabIxnenexData_GroupText_ButtonRemoveCharsByPos":
                    action = ProcessAction.RemoveCharactersByPositions;
                    break;
                case "TabIxnenex_GroupClean_ButtonChangeCase":
                    action = ProcessAction.ChangeCase;
                    break;
                case "TabIxnenexData_GroupText_ButtonChangeCase":
                case "TabIxnenexData_GroupText_ButtonChangeCase2":
                case "TabIxnenexData_GroupText_ButtonChangeCase3":
                case "TabIxnenexData_GroupText_ButtonChangeCase4":
                case "TabIxnenexData_GroupText_ButtonChangeCase_ChangeCase":
                    action = ProcessAction.ChangeCase;
                    break;
                case "TabIxnenex_GroupClean_ButtonConvertText":
                    action = ProcessAction.ConvertText;
                    break;
                case "TabIxnenexData_GroupText_ButtonConvertText":
                    action = ProcessAction.ConvertText;
                    break;
                case "TabIxnenex_GroupClean_ButtonClearFormatting":
                    action = ProcessAction.ClearFormatting;
                    break;
                case "TabIxnenexData_GroupText_ButtonClearFormatting":
                    action = ProcessAction.ClearFormatting;
                    break;
                case "TabIxnenex_GroupClean_ButtonAddText":
                    action = ProcessAction.AddText;
                    break;
                case "TabIxnenexData_GroupText_ButtonAddText":
                    action = ProcessAction.AddText;
                    break;
                case "TabIxnenex_GroupClean_ButtonSplitText":
                    action = ProcessAction.SplitText;
                    break;
                case "TabIxnenexData_GroupText_ButtonSplitText":
                    action = ProcessAction.SplitText;
                    break;
                case "TabIxnenexData_GroupText_ButtonSplitByCharactersText":
                    action = ProcessAction.SplitByCharacters;
                    break;
                case "TabIxnenexData_GroupText_ButtonSplitByMaskText":
                    action = ProcessAction.SplitByMask;
                    break;
                case "TabIxnenexData_GroupText_ButtonSplitByStringsText":
                    action = ProcessAction.SplitByStrings;
                    break;
                case "TabIxnenex_GroupClean_ButtonExtractText":
                    action = ProcessAction.ExtractText;
                    break;
                case "TabIxnenexData_GroupText_ButtonExtractText":
                    action = ProcessAction.ExtractTextUs;
                    break;
                case "TabIxnenexTools_GroupSearch_MenuCount_ButtonCountCharacters":
                    action = ProcessAction.CountCharacters;
                    break;
                case "TabIxnenexTools_GroupSearch_MenuCount_ButtonCountWords":
                    action = ProcessAction.CountWords;
                    break;
                default:
                    action = ProcessAction.ChangeCase;
                    break;
            }
            return action;
        }

        /// <summary>
        /// Exposes the module set in the constructor; GetRibbonTab reads it through Getinstance for
        /// its window handle.
        /// </summary>
        internal ObroVik.MSO.ADXAddinModule Module
        {
            get
            {
                return this.module;
            }
        }

        /// <summary>
        /// Writes a trace line, then returns the result of an AdxThreadInfoCheck built with
        /// IsCollection and run against the thread-info properties and the shared Statistic
        /// instance.
        /// </summary>
        private bool checkActivate()
        {
            adxUtils.WriteLine("@@@ checkActivate", null);
            return new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());
        }

        /// <summary>
        /// Explicit IModule implementation that forwards to enableButtons. The constructor
        /// registers this instance with EnableButtonsManager.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }

        /// <summary>
        /// Read-only access to the DataManager created at startup; it is null before that.
        /// </summary>
        internal DataManager DataManager
        {
            get { return dataManager; }
        }

        /// <summary>
        /// Looks up the task-pane collection item registered for DataManagerPane through
        /// XlTaskPanesManager.GetItem on every read. The delegate passed along sets the pane
        /// options: docking only on the left or right with right as the position, no drag and drop,
        /// no hidden state, restore from minimized, a close button, and a splitter size of 6.
        /// </summary>
        internal ObroVik.XL.ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return ObroVik.AddIns.Common.XlTaskPanesManager.GetItem(typeof(DataManagerPane), delegate(ObroVik.XL.ADXExcelTaskPanesCollectionItem item)
                {
                    item.AllowedDropPositions = ADXExcelAllowedDropPositions.Left | ADXExcelAllowedDropPositions.Right;
                    item.IsDragDropAllowed = false;
                    item.IsHiddenStateAllowed = false;
                    item.Position = ADXExcelTaskPanePosition.Right;
                    item.RegionBorder = ADXRegionBorderStyle.Standard;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                });
            }
        }

        /// <summary>
        /// Sets the Culture of strings, messages and ui to adxAddinUtils.AddinCulture first, so
        /// captions and messages read later follow the add-in culture. The instance then joins
        /// EnableButtonsManager and becomes the static instance. module is stored before the four
        /// lifecycle handlers are attached, because they are attached to this.module.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            Localization.strings.Culture = adxAddinUtils.AddinCulture;
            messages.Culture = adxAddinUtils.AddinCulture;
            ui.Culture = adxAddinUtils.AddinCulture;
            EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            this.module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
            this.module.AddinFinalize += new ADXEvents_EventHandler(module_AddinFinalize);
            this.module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
            this.module.AddinBeginShutdown += new ADXEvents_EventHandler(onModule_AddinBeginShutdown);
        }

        /// <summary>
        /// Tears down the message hook at begin-shutdown. It unsubscribes onHookWorkbookClose first
        /// so that no close notification reaches this instance while the hook is disposed, then
        /// disposes it and sets it to null. When adxExcelUtils.Application is null, nothing happens
        /// and any hook stays in place.
        /// </summary>
        private void onModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;

            if (messageHook != null)
            {
                this.messageHook.WorkbookClose -= onHookWorkbookClose;
                messageHook.Dispose();
                messageHook = null;
            }
        }

        /// <summary>
        /// Runs only when the main module reports user control. With IsCollection true, the Excel
        /// utility setup and culture switch inside are skipped, so nothing further happens.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;
            if (!IsCollection)
            {
                adxExcelUtils.Initialize(module.HostApplication as Excel._Application, module, null);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        /// <summary>
        /// Icon for messages, chosen from the last ribbon action in inRibbon.
        /// </summary>
        Icon getCurrentIcon()
        {
            return Common.GetCurrentIcon(inRibbon);
        }

        /// <summary>
        /// Title for messages, likewise chosen from inRibbon.
        /// </summary>
        String getCurrentTitle()
        {
            return Common.GetMessageTitle(inRibbon);
        }

        /// <summary>
        /// Disposes the task pane manager at finalize, but only when Excel is attached and
        /// IsCollection is false; with IsCollection true, nothing happens.
        /// </summary>
        private void module_AddinFinalize(object finObj, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;            
            if (!IsCollection)
            {
                XlTaskPanesManager.Dispose();
            }
        }

        /// <summary>
        /// Callback run by ProgressForm.DialogExecuteThread. The operations list given to
        /// DialogExecuteThread arrives as e.DataObj and is passed, with e, to DataManager.DoRun. An
        /// object of another type becomes null through the as cast, and DoRun receives null.
        /// </summary>
        private void doProcess(ProgressValueArgs e)
        {
            var operations = e.DataObj as List<DataManagerOperation>;
            dataManager.DoRun(operations, e);
        }
    
        /// <summary>
        /// Finishes setup once Excel has started. The DataManager must exist before any direct
        /// click, and reg must exist before the backup checkboxes are synced. The handler returns
        /// early without creating either when user control is off or, outside collection mode, when
        /// Excel's version is Unknown.
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;

            if (!IsCollection)
                XlTaskPanesManager.Initialize();
            
            if (!IsCollection)
            {
                // Outside collection mode, an Unknown Excel version under user control shows a
                // warning that includes the assembly version and stops startup, leaving
                // dataManager and reg null.
                if (adxExcelUtils.Application != null && adxExcelUtils.Application.excelApp.UserControl && (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown))
                {
                    String version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    Messages.ShowWarning(getCurrentIcon(), String.Format(Templates.Localization.messages.NotSupportVersionFormat, getCurrentTitle(), version), getCurrentTitle());
                    return;
                }
                if (messageHook == null)
                {
                    // Created only once. The constructor flag is true only when appVersion
                    // compares greater than ExcelVersion.Excel2013.
                    this.messageHook = new ObroVik.NativeMethods.ExcelCallWndProcHook(adxExcelUtils.Application.appVersion > ExcelVersion.Excel2013);
                    this.messageHook.WorkbookClose += new Action<object>(onHookWorkbookClose);
                }
            }

            // Built from adxExcelUtils.Application.excelApp, which this file initializes only
            // outside collection mode; in collection mode, the application object must already be
            // available at this point.
            dataManager = new DataManager(adxExcelUtils.Application.excelApp);

            // New registry wrapper; the backup flags and actions read by the direct click handlers
            // come from it.
            reg = new adxRegistry();

            // Loads the stored backup choices into whichever ribbon checkboxes exist, so the
            // ribbon shows the saved state from the start.
            if (ribbonTrimSpaceCheckBackup != null)
                ribbonTrimSpaceCheckBackup.Pressed = reg.TrimSpacesBackupChecked;
            if (ribbonCheckBackup != null)
                ribbonCheckBackup.Pressed = reg.ChangeCaseBackupChecked;
        }

        /// <summary>
        /// Handler for the hook's WorkbookClose event. When Excel reports no open workbooks, it
        /// sends WM_HIDEALLFORMS to the module. The Workbooks COM reference is released whether or
        /// not the count was zero.
        /// </summary>
        private void onHookWorkbookClose(object sender)
        {
            if (adxExcelUtils.Application.excelApp != null)
            {
                Excel.Workbooks workbooks = adxExcelUtils.Application.Workbooks;
                if (workbooks != null)
                {
                    if (workbooks.Count == 0)
                        this.module.SendMessage(WM_HIDEALLFORMS);
                    Marshal.ReleaseComObject(workbooks);
                }
            }
        }

        /// <summary>
        /// Start of the Win32 private message range. WM_HIDEALLFORMS is 0x400 + 0x23D = 0x63D
        /// (1597), and it is internal so other classes in the assembly can compare against it.
        /// </summary>
        private const int WM_USER = 0x400;
        internal const int WM_HIDEALLFORMS = WM_USER + 0x23D;

        /// <summary>
        /// General ribbon click. It records the action for the clicked Id in inRibbon before
        /// doClick, so every check and message inside doClick uses that action's icon and title.
        /// </summary>
        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            inRibbon = getProcessActionFromRibbonControlId(control.Id);
            adxUtils.WriteLine("@@@ inRibbon", null);
            doClick();
        }

        /// <summary>
        /// Sets Enabled on each ribbon field that has been created. The null checks are needed
        /// because the fields are assigned only by whichever layout method ran. Containers such as
        /// the trim and change-case split buttons and the remove-characters, split-text and count
        /// menus are toggled as a whole.
        /// </summary>
        private void enableButtons(bool enabled)
        {
            if (ribbonButtonTrimSpace != null)
                ribbonButtonTrimSpace.Enabled = enabled;
            if (ribbonButton2 != null)
                ribbonButton2.Enabled = enabled;
            if (ribbonButtonRemoveCharacters != null)
                ribbonButtonRemoveCharacters.Enabled = enabled;
            if (ribbonButton4 != null)
                ribbonButton4.Enabled = enabled;
            if (ribbonButtonClearFormatting != null)
                ribbonButtonClearFormatting.Enabled = enabled;
            if (ribbonButtonAddText != null)
                ribbonButtonAddText.Enabled = enabled;
            if (ribbonButtonSplitText != null)
                ribbonButtonSplitText.Enabled = enabled;
            if (ribbonButtonSplitByCharacters != null)
                ribbonButtonSplitByCharacters.Enabled = enabled;
            if (ribbonButtonSplitByMask != null)
                ribbonButtonSplitByMask.Enabled = enabled;
            if (ribbonButtonSplitByStrings != null)
                ribbonButtonSplitByStrings.Enabled = enabled;
            if (ribbonButtonExtractText != null)
                ribbonButtonExtractText.Enabled = enabled;
            if (ribbonMenu != null)
                ribbonMenu.Enabled = enabled;
            if (ribbonButtonCountCharacters != null)
                ribbonButtonCountCharacters.Enabled = enabled;
            if (ribbonButtonCountWords != null)
                ribbonButtonCountWords.Enabled = enabled;
            if (ribbonButtonChangeCase != null)
                ribbonButtonChangeCase.Enabled = enabled;
            if (ribbonButtonChangeCaseUpperCase != null)
                ribbonButtonChangeCaseUpperCase.Enabled = enabled;
            if (ribbonButtonChangeCaseLowerCase != null)
                ribbonButtonChangeCaseLowerCase.Enabled = enabled;
            if (ribbonButtonChangeCaseProperCase != null)
                ribbonButtonChangeCaseProperCase.Enabled = enabled;
            if (ribbonButtonChangeCaseSentenceCase != null)
                ribbonButtonChangeCaseSentenceCase.Enabled = enabled;
            if (ribbonCheckBackup != null)
                ribbonCheckBackup.Enabled = enabled;
        }

        #region Registry
        /// <summary>
        /// Current registry wrapper. It points to a new object after each backup-checkbox click, so
        /// a caller that keeps a reference keeps the old wrapper.
        /// </summary>
        public adxRegistry Reg { get { return reg; } }

        /// <summary>
        /// Pane text that onRibbonButtonChangeCaseBackup_Click compares against to find change-case
        /// panes.
        /// </summary>
        private string TabName { get { return ui.ChangeCaseTabName; } }
        /// <summary>
        /// Stores the new trim-spaces backup choice and mirrors it into open panes. Panes are
        /// touched only when the last ribbon action was TrimSpaces and pane instances exist. In
        /// that case, for each DataManagerPane titled with the trim-spaces tab name, each
        /// DataManagerControl whose active tab is TrimSpaces has its CheckBoxBackup controls tagged
        /// 100 set to the pressed state.
        /// </summary>
        private void onRibbonTrimSpaceCheckBackup_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            reg = new adxRegistry();
            reg.TrimSpacesBackupChecked = pressed;
            CheckState checkOut = pressed ? CheckState.Checked : CheckState.Unchecked;
            if (inRibbon == ProcessAction.TrimSpaces && TaskPaneItem.TaskPaneInstances != null)
            {
                foreach (ADXExcelTaskPane pane in TaskPaneItem.TaskPaneInstances)
                {
                    if (!(pane is DataManagerPane) || (pane as DataManagerPane).Text != ui.TrimSpacesTabName)
                        continue;
                    foreach (var control2 in pane.Controls)
                    {
                        if (!(control2 is DataManagerControl))
                            continue;
                        var tabPanel = (control2 as DataManagerControl).ActiveTab;
                        if (tabPanel == null || !(tabPanel is TrimSpaces))
                            continue;
                        foreach (Control control3 in tabPanel.Controls)
                        {
                            // Convert.ToInt16 accepts a Tag of 100 or "100". A null Tag converts
                            // to 0 and is skipped, while a non-numeric string Tag throws
                            // FormatException.
                            if ((control3 is CheckBoxBackup) && Convert.ToInt16(control3.Tag) == 100)
                                (control3 as CheckBoxBackup).Checked = checkOut == CheckState.Checked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Change-case counterpart: it stores the choice and, when inRibbon is ChangeCase, updates
        /// the CheckBoxBackup controls on ChangeCasePanel tabs of panes titled TabName. Unlike the
        /// trim handler there is no Tag filter, so every backup checkbox directly on that tab
        /// follows the ribbon.
        /// </summary>
        private void onRibbonButtonChangeCaseBackup_Click(object sender, IRibbonControl control, bool pressed)
        {
            reg = new adxRegistry();
            reg.ChangeCaseBackupChecked = pressed;
            //актуализация состояний чекбоксов в окошках
            CheckState checkOut = pressed ? CheckState.Checked : CheckState.Unchecked;
            if (inRibbon == ProcessAction.ChangeCase && TaskPaneItem.TaskPaneInstances != null)
            {
                foreach (ADXExcelTaskPane pane in TaskPaneItem.TaskPaneInstances)
                {
                    if (!(pane is DataManagerPane) || (pane as DataManagerPane).Text != TabName)
                        continue;
                    foreach (var control2 in pane.Controls)
                    {
                        if (!(control2 is DataManagerControl))
                            continue;
                        var tabPanel = (control2 as DataManagerControl).ActiveTab;
                        if (tabPanel == null || !(tabPanel is ChangeCasePanel))
                            continue;
                        foreach (var control3 in tabPanel.Controls)
                        {
                            if ((control3 is CheckBoxBackup))
                                (control3 as CheckBoxBackup).Checked = checkOut == CheckState.Checked;
                        }
                    }
                }
            }
        }


        #endregion 
        /// <summary>
        /// Decides whether to abort a change-case run because of formulas. It returns false (go on)
        /// without asking when there is no data range or the stored
        /// AlwaysAskAboutFormulasChangeCase is false. Otherwise LaunchConditions.Check asks about
        /// using formula results for dataManager.dataRange, and any answer other than Continue
        /// returns true.
        /// </summary>
        private bool CheckRangeHasFormulaCells(SelectRangeControllerItem item, string messageTitle, System.Drawing.Icon messageIcon)
        {
            if (dataManager.dataRange == null || AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasChangeCase == false)
                return false;
            bool doNotShowAgain = false;
            var rangeVal = LaunchConditions.Check(
                messageIcon,
                messageTitle,
                new LaunchConditions.lcKind[] { LaunchConditions.lcKind.UseFormulaResults},
                dataManager.dataRange,
                LaunchConditions.MessageType.CheckBox,
                ref doNotShowAgain);
            // Stores the negation: ticking the box (doNotShowAgain true) stores false, so later
            // runs skip the question and go on.
            AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasChangeCase = !doNotShowAgain;
            return rangeVal != LaunchConditions.CheckResult.Continue ? true : false;
        }

        /// <summary>
        /// Runs one case conversion directly on the current selection without opening a pane. The
        /// steps are: start check, DataManager present, selection address, run conditions, formula
        /// question, backup, the run in the progress dialog, a result message, and a thread-info
        /// check. When the method reaches its end, the DataManager is released and its backup sheet
        /// name cleared, whether or not CheckConditionBeforeRun passed.
        /// </summary>
        private void onRibbonButtonChangeCaseVariant_Click(object sender, IRibbonControl control, bool pressed)
        {
            if (!isAllowStart(false))
                return;

            if (dataManager == null)
            {
                Messages.ShowWarning(sysImages.change_case_all_16_64, Templates.Localization.messages.IsRunAutomation, ui.ChangeCaseMessagesTitle);
                return;
            }

            #region Check current range
            Excel.Range selectedRange = null;
            string currentAddress = String.Empty;
            // The selection is read inside try, so a COM failure is swallowed and leaves
            // currentAddress empty. A selection that is not a range (the as cast gives null)
            // returns at once, and the finally still runs.
            try
            {
                selectedRange = adxExcelUtils.Application.Selection as Excel.Range;
                if (selectedRange == null)
                    return;
                currentAddress = adxRangeUtils.GetLocalAddress(selectedRange);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (selectedRange != null)
                    Marshal.ReleaseComObject(selectedRange);
                selectedRange = null;
            }
            #endregion Check range

            SelectRangeControllerItem item = new SelectRangeControllerItem();
            // Wraps the address in a SelectRangeControllerItem with the flags true, false, false
            // for CheckConditionBeforeRun.
            item.SetAddress(currentAddress, true, false, false);

            // When the run conditions fail, this whole block is skipped and only the release at
            // the end runs.
            if (dataManager.CheckConditionBeforeRun(item, ui.ChangeCaseMessagesTitle, sysImages.change_case_all_16_64))
            {
                if (CheckRangeHasFormulaCells(item, ui.ChangeCaseMessagesTitle, sysImages.change_case_all_16_64) == true)
                    return;
                // Defaults to true, so the finally restores screen updating even if reading the
                // current value throws. The value read is put back after the run, including after
                // an early return from the backup step.
                var screenUpdating = true;
                try
                {
                    screenUpdating = dataManager.ExcelApp.ScreenUpdating;
                    dataManager.ExcelApp.ScreenUpdating = false;

                    #region Check backup
                    // Backup choice: with the flag off the action is AutoBackupActions.Nothing.
                    // With the flag on it is the stored ChangeCaseBackupAction only when
                    // EnableWorkbookAutoBackup is true, which it is not while IsAutoBackupEnabled
                    // is false, so the action is VisitPage. BackupWorksheetCall may change backup
                    // through ref. The finally writes that value back to the registry even if the
                    // call throws or returns false, and a false result ends the run.
                    bool backup = reg.ChangeCaseBackupChecked;
                    AutoBackupActions autobackupaction = AutoBackupActions.Nothing;
                    if (reg.ChangeCaseBackupChecked)
                    {
                        autobackupaction = EnableWorkbookAutoBackup ? reg.ChangeCaseBackupAction : AutoBackupActions.VisitPage;
                    }

                    try
                    {
                        if (!this.dataManager.BackupWorksheetCall(ProcessAction.ChangeCase, autobackupaction, ref backup))
                            return;
                    }
                    finally
                    {
                        reg.ChangeCaseBackupChecked = backup;
                    }
                    #endregion Check backup

                    List<DataManagerOperation> operations = new List<DataManagerOperation>();
                    // One operation is added for each of the four known Ids. Any other Id leaves
                    // the list empty, and the empty list is still handed to the progress dialog.
                    switch (control.Id)
                    {
                        case "TabIxnenexData_GroupText_ButtonChangeCase_SentenceCase":
                            operations.Add(new ChangeCase(dataManager, algoritm: ChangeCase.CaseType.CellCapital));
                            break;
                        case "TabIxnenexData_GroupText_ButtonChangeCase_ProperCase":
                            operations.Add(new ChangeCase(dataManager, algoritm: ChangeCase.CaseType.WordCapital));
                            break;
                        case "TabIxnenexData_GroupText_ButtonChangeCase_LowerCase":
                            operations.Add(new ChangeCase(dataManager, algoritm: ChangeCase.CaseType.Lower));
                            break;
                        case "TabIxnenexData_GroupText_ButtonChangeCase_UpperCase":
                            operations.Add(new ChangeCase(dataManager, algoritm: ChangeCase.CaseType.Upper));
                            break;
                    }

                    // The crash marker brackets the threaded run. It is cleared only when
                    // DialogExecuteThread returns normally, so an exception leaves
                    // Addin.ChangeCase marked.
                    ObroVik.AddIns.Common.CrashControl.MarkAddin(Addin.ChangeCase);
                    ProgressForm.DialogExecuteThread(this.doProcess, dataManager.ProgressVisible(), operations, ui.ChangeCaseMessagesTitle);
                    ObroVik.AddIns.Common.CrashControl.ClearAddinMarker(Addin.ChangeCase);
                    // If no cell changed, TryDeleteBackup is called for the backup made above.
                    if (dataManager.ChangedCellsCount == 0)
                        dataManager.TryDeleteBackup();

                    // The usage statistic is increased only after a run that got past the backup
                    // step.
                    global::AddIns.Templates.Statistic.Statistic.Increase(Addin.ChangeCase, IncreaseType.ButtonUsage);
                }
                finally
                {
                    dataManager.ExcelApp.ScreenUpdating = screenUpdating;
                }
                // Any DataManager warning is appended after a blank line; an empty Warning adds
                // nothing.
                string warningInfo = dataManager.Warning == String.Empty ? string.Empty : "\n\n" + dataManager.Warning;
                // The count picks the wording. A count of 1 gives an empty plural suffix and
                // ProcessedHas, 3 gives ProcessS and ProcessedHave, and 0 takes the else branch
                // with the literal "No" in place of the number.
                if (dataManager.ChangedCellsCount > 0)
                {
                    Messages.ShowInformation(sysImages.change_case_all_16_64,
                        String.Format(ObroVik.AddIns.xlDataManager.Localization.messages.CellsWereProcessedFormat, dataManager.ChangedCellsCount, (dataManager.ChangedCellsCount == 1) ? "" : messages.ProcessS, (dataManager.ChangedCellsCount == 1) ? messages.ProcessedHas : messages.ProcessedHave) + warningInfo,
                        ui.ChangeCaseMessagesTitle);
                }
                else
                {
                    Messages.ShowInformation(sysImages.change_case_all_16_64,
                        String.Format(ObroVik.AddIns.xlDataManager.Localization.messages.CellsWereProcessedFormat, "No" , messages.ProcessS, messages.ProcessedHave) + warningInfo,
                        ui.ChangeCaseMessagesTitle);
                }
                // A second thread-info check runs after the result message, this time in
                // DialogueMode.None.
                AdxThreadInfoCheck check = new AdxThreadInfoCheck(true);
                check.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.None, DisplayModeParameters.Instance);

            }
            // Reached after the main block or when the run conditions fail; it releases the
            // DataManager and clears its backup sheet name before the next run.
            dataManager.Release();
            dataManager.BackupSheetName = string.Empty;
        }

        /// <summary>
        /// Trim-spaces version of the formula question. It uses its own stored flag,
        /// AlwaysAskAboutFormulasTrimSpaces, so turning off prompts here does not affect change
        /// case.
        /// </summary>
        private bool CheckRangeHasFormulaCells_TrimSpace(SelectRangeControllerItem item, string messageTitle, System.Drawing.Icon messageIcon)
        {
            if (dataManager.dataRange == null || AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasTrimSpaces == false)
                return false;
            bool doNotShowAgain = false;
            var rangeVal = LaunchConditions.Check(
                messageIcon,
                messageTitle,
                new LaunchConditions.lcKind[] { LaunchConditions.lcKind.UseFormulaResults},
                dataManager.dataRange,
                LaunchConditions.MessageType.CheckBox,
                ref doNotShowAgain);
            AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasTrimSpaces = !doNotShowAgain;
            return rangeVal != LaunchConditions.CheckResult.Continue ? true : false;
        }

        /// <summary>
        /// Trim-spaces counterpart of the change-case handler, with the same order of steps. It
        /// differs in its icon, its title (the trim-spaces tab name), the registry values
        /// TrimSpacesBackupChecked and TrimSpacesBackupAction, the crash marker and statistic
        /// Addin.TrimSpaces, and the operation chosen from the Id.
        /// </summary>
        private void onRibbonButtonTrimSpace_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!isAllowStart(false))
                return;

            if (dataManager == null)
            {
                Messages.ShowWarning(sysImages.trim_spaces_all_16_64, Templates.Localization.messages.IsRunAutomation, ui.TrimSpacesTabName);
                return;
            }

            #region Check current range
            Excel.Range selectedRange = null;
            string currentAddress = String.Empty;
            try
            {
                selectedRange = adxExcelUtils.Application.Selection as Excel.Range;
                if (selectedRange == null)
                    return;
                currentAddress = adxRangeUtils.GetLocalAddress(selectedRange);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (selectedRange != null)
                    Marshal.ReleaseComObject(selectedRange);
                selectedRange = null;
            }
            #endregion Check range

            SelectRangeControllerItem item = new SelectRangeControllerItem();
            item.SetAddress(currentAddress, true, false, false);

            // Same gates as the change-case handler: the run conditions, then the formula question
            // using the trim-spaces flag.
            if (dataManager.CheckConditionBeforeRun(item, ui.TrimSpacesTabName, sysImages.trim_spaces_all_16_64))
            {
                if (CheckRangeHasFormulaCells_TrimSpace(item, ui.TrimSpacesTabName, sysImages.trim_spaces_all_16_64) == true)
                    return;
                var screenUpdating = true;
                try
                {
                    screenUpdating = dataManager.ExcelApp.ScreenUpdating;
                    dataManager.ExcelApp.ScreenUpdating = false;

                    #region Check backup
                    bool backup = reg.TrimSpacesBackupChecked;
                    AutoBackupActions autobackupaction = AutoBackupActions.Nothing;
                    if (reg.TrimSpacesBackupChecked)
                    {
                        autobackupaction = EnableWorkbookAutoBackup ? reg.TrimSpacesBackupAction : AutoBackupActions.VisitPage;
                    }

                    try
                    {
                        // A false result from BackupWorksheetCall ends the run, while the finally
                        // blocks still store the updated backup flag and restore ScreenUpdating.
                        if (!this.dataManager.BackupWorksheetCall(ProcessAction.TrimSpaces, autobackupaction, ref backup))
                            return;
                    }
                    finally
                    {
                        reg.TrimSpacesBackupChecked = backup;
                    }
                    #endregion Check backup

                    List<DataManagerOperation> operations = new List<DataManagerOperation>();
                    // Leading turns LB and LeadSpaces on and ExtraLB and ExtraSpaces off. Between
                    // turns on only ExtraSpaces. NonBreaking uses a RemoveNbsp operation instead
                    // of TrimSpacesOperation. An unknown Id leaves the list empty.
                    TrimSpacesOperation algoritm = null;
                    switch (control.Id)
                    {
                        case "TabIxnenexData_GroupText_ButtonTrimSpace_Leading":
                            algoritm = new TrimSpacesOperation(dataManager);
                            algoritm.LB = true;
                            algoritm.ExtraLB = false;
                            algoritm.LeadSpaces = true;
                            algoritm.ExtraSpaces = false;
                            operations.Add(algoritm);
                            break;
                        case "TabIxnenexData_GroupText_ButtonTrimSpace_Between":
                            algoritm = new TrimSpacesOperation(dataManager);
                            algoritm.LB = false;
                            algoritm.ExtraLB = false;
                            algoritm.LeadSpaces = false;
                            algoritm.ExtraSpaces = true;
                            operations.Add(algoritm);
                            break;
                        case "TabIxnenexData_GroupText_ButtonTrimSpace_NonBreaking":
                            operations.Add(new RemoveNbsp(dataManager));
                            break;
                    }

                    // The marker and statistic here use Addin.TrimSpaces.
                    ObroVik.AddIns.Common.CrashControl.MarkAddin(Addin.TrimSpaces);
                    ProgressForm.DialogExecuteThread(this.doProcess, dataManager.ProgressVisible(), operations, ui.TrimSpacesTabName);
                    ObroVik.AddIns.Common.CrashControl.ClearAddinMarker(Addin.TrimSpaces);
                    if (dataManager.ChangedCellsCount == 0)
                        dataManager.TryDeleteBackup();

                    global::AddIns.Templates.Statistic.Statistic.Increase(Addin.TrimSpaces, IncreaseType.ButtonUsage);
                }
                finally
                {
                    dataManager.ExcelApp.ScreenUpdating = screenUpdating;
                }
                // The result message is built as for change case and titled with the trim-spaces
                // tab name.
                string warningInfo = dataManager.Warning == String.Empty ? string.Empty : "\n\n" + dataManager.Warning;
                if (dataManager.ChangedCellsCount > 0)
                {
                    Messages.ShowInformation(sysImages.trim_spaces_all_16_64,
                        String.Format(ObroVik.AddIns.xlDataManager.Localization.messages.CellsWereProcessedFormat, dataManager.ChangedCellsCount, (dataManager.ChangedCellsCount == 1) ? "" : messages.ProcessS, (dataManager.ChangedCellsCount == 1) ? messages.ProcessedHas : messages.ProcessedHave) + warningInfo,
                        ui.TrimSpacesTabName);
                }
                else
                {
                    Messages.ShowInformation(sysImages.trim_spaces_all_16_64, 
                        String.Format(ObroVik.AddIns.xlDataManager.Localization.messages.CellsWereProcessedFormat, "No", messages.ProcessS, messages.ProcessedHave) + warningInfo,
                        ui.TrimSpacesTabName);
                }
                AdxThreadInfoCheck check = new AdxThreadInfoCheck(true);
                check.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.None, DisplayModeParameters.Instance);

            }
            dataManager.Release();
            dataManager.BackupSheetName = string.Empty;
        }

        /// <summary>
        /// General launch path for ribbon actions, run after inRibbon is set. Each gate can stop
        /// it: the common pre-start check, a thread-info check in Nag mode, the user-control check,
        /// an Unknown Excel version, and a protected or final active worksheet.
        /// AlgoritmBase.CheckNewFormulaSupport runs before the version test. startForm is called
        /// only when every gate passes.
        /// </summary>
        private void doClick()
        {
            Logger.AddMessage("Ixnenex: doClick");

            adxUtils.WriteLine("@@@ CheckBeforeStartAnyAddin", null);
            if (!LaunchConditions.CheckBeforeStartAnyAddin(getCurrentIcon(), getCurrentTitle()))
            {
                return;
            }

            adxUtils.WriteLine("@@@ new AdxThreadInfoCheck(true)", null);
            AdxThreadInfoCheck thrInfCheck = new AdxThreadInfoCheck(true);
            adxUtils.WriteLine("@@@ thrInfCheck.Execute", null);
            // Nag mode here, whereas the direct case and trim runs use None after their result
            // message.
            thrInfCheck.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Nag, DisplayModeParameters.Instance);
            adxUtils.WriteLine("@@@ IsUserControlWhenRibbonClick", null);

            if (!LaunchConditions.IsUserControlWhenRibbonClick(getCurrentTitle()))
                return;

            AlgoritmBase.CheckNewFormulaSupport();

            // An Unknown Excel version shows the not-supported warning with the fixed version text
            // below and stops.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
            {
                String version = "2021.2.0";
                Messages.ShowWarning(getCurrentIcon(), String.Format(Templates.Localization.messages.NotSupportVersionFormat, getCurrentTitle(), version), getCurrentTitle());
                return;
            }

            Excel.Worksheet ws = null;
            try
            {
                adxUtils.WriteLine("@@@ xlApp.ActiveSheet as Excel.Worksheet", null);
                // ActiveSheet is cast to Worksheet. A chart sheet gives null, and then the
                // protection and final checks are skipped and the form still starts.
                ws = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                if (ws != null)
                {
                    adxUtils.WriteLine("@@@ adxWorksheetUtils.IsProtected", null);
                    // A protected or final sheet stops the launch; both helpers receive true
                    // together with the current title and icon.
                    if (adxWorksheetUtils.IsProtected(ws, true, getCurrentTitle(), getCurrentIcon()))
                        return;
                    adxUtils.WriteLine("@@@ adxWorksheetUtils.IsFinal", null);
                    if (adxWorksheetUtils.IsFinal(ws, true, getCurrentTitle(), getCurrentIcon()))
                        return;
                }
            }
            finally
            {
                // Releases the worksheet COM reference on every exit, including the early returns
                // above.
                if (ws != null)
                    Marshal.ReleaseComObject(ws);
                ws = null;
            }
            adxUtils.WriteLine("@@@ startForm", null);
            startForm();
        }

        /// <summary>
        /// IModule member; this add-in adds nothing to context menus.
        /// </summary>
        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        /// <summary>
        /// IModule member; no undo is done for any operation id.
        /// </summary>
        public void Undo(string operationId)
        {
        }
    }
}
