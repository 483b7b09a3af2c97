/*
 * Sets up this add-in's ribbon from the partial AddinModule class. It applies localized captions,
 * screen tips and images to the tabs, groups, menus and buttons. It shows or hides the
 * load-on-demand and XLAM checkboxes according to an activated flag and the host environment. It
 * delegates filling a ribbon box and the context menus to every module in addinManagers. The
 * settings in adxReg are both read and written here, so the checkbox states depend on which flags
 * were changed earlier in the same call.
 */
using ObroVik.Licensing.Common;
using ObroVik.Licensing.XL;
using ObroVik.MSO;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

namespace _TalraRen
{
    public partial class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Decides whether the load-on-demand checkbox is shown and what state it has, and may
        /// clear adxReg.LoadOnDemand on the way. On the three early-return paths the checkbox is
        /// only hidden: its caption, tip and pressed state are not set, and the stored flag is left
        /// as it was.
        /// </summary>
        private void initializeLoadOnDemandUi(bool activated)
        {
            // hide for Business Terminal (case 455965)
            if(AdxThreadInfoProperties.IsBusinessTerminal)
            {
                checkboxLoadOnDemand.Visible = false;
                return;
            }
            // hide for Terminal users (case 455777)
            if (AdxThreadInfoProperties.IsTerminalUsers)
            {
                checkboxLoadOnDemand.Visible = false;
                return;
            }

            // Load on Demand is enabled in Excel 16+
            if(adxExcelUtils.Application.appVersion < AppVersion.xl2016)
            {
                checkboxLoadOnDemand.Visible = false;
                return;
            }

            // When the add-in is not activated, a stored load-on-demand choice is dropped and
            // SetLoadBehaviorTo3 is called. For example, activated=false with LoadOnDemand=true
            // ends with the flag false and the checkbox hidden and unpressed.
            if (!activated && adxReg.LoadOnDemand)
            {
                adxUtils.WriteLine("@@@ Ixnenex cancel LoadOnDemand ( !activated )");
                adxReg.LoadOnDemand = false;
                SetLoadBehaviorTo3();
            }

            // This runs after the block above, so a flag already cleared there cannot match here.
            // For example, activated=true, load behavior 3, LoadOnDemand=true and
            // LoadBehaviourNextValue=0 clears the flag without changing the load behavior, and the
            // checkbox then shows unpressed.
            if ((this.GetLoadBehavior() == 3) && adxReg.LoadOnDemand && (adxReg.LoadBehaviourNextValue == 0))
            {
                adxUtils.WriteLine("@@@ Ixnenex cancel LoadOnDemand ( LoadBehavior==3 )");
                adxReg.LoadOnDemand = false;
            }

            checkboxLoadOnDemand.Visible = activated;
            checkboxLoadOnDemand.Caption = Localization.ui.checkboxLoadOnDemandCaption;
            checkboxLoadOnDemand.ScreenTip = Localization.ui.checkboxLoadOnDemandScreenTip;
            // This uses a non-short-circuit bool AND. Because the first block clears the flag
            // whenever activated is false, the result here is false in every inactive case.
            checkboxLoadOnDemand.Pressed = adxReg.LoadOnDemand & activated;
        }

        /// <summary>
        /// Shows the XLAM checkbox only when activated, and ties its pressed state to
        /// adxReg.EnableXlamAddin.
        /// </summary>
        private void initializeLoadXlamButton(bool activated)
        {
            checkboxLoadXlam.Visible = activated;
            checkboxLoadXlam.Caption = Localization.ui.checkboxLoadXlamCaption;
            checkboxLoadXlam.ScreenTip = Localization.ui.checkboxLoadXlamCaptionScreenTip;
            checkboxLoadXlam.Pressed = adxReg.EnableXlamAddin & activated;
            // UseVBA follows the stored setting regardless of activated. It can therefore be true
            // while the checkbox is hidden and unpressed.
            UseVBA = adxReg.EnableXlamAddin;
        }

        /// <summary>
        /// Assigns the images and localized text for every ribbon control from AddinImages and
        /// Localization.ui. It changes no visibility and no settings.
        /// </summary>
        private void initializeButton()
        {
            ribbonMenuBuyNow.Glyph = AddinImages.buy_now_percent_all_16_64;
            ribbonMenuHelp.Glyph = AddinImages.help_all_16_64;
            ribbonMenuOptions.Glyph = AddinImages.options_all_16_64;

            buttonActivate.Glyph = AddinImages.key_all_16_64;

            colGroupUltimateSuite.Glyph = AddinImages.rg_ultimate_suite_all_16_32;
            colGroupMerge.Glyph = AddinImages.rg_merge_all_16_32;
            colGroupDedupe.Glyph = AddinImages.rg_dedupe_all_16_32;
            colGroupText.Glyph = AddinImages.rg_text_all_16_32;
            colGroupManage.Glyph = AddinImages.rg_manage_all_16_32;
            colGroupDateTime.Glyph = AddinImages.rg_date_and_time_all_16_32;
            colGroupTransform.Glyph = AddinImages.rg_transform_all_16_32;
            colGroupSearch.Glyph = AddinImages.rg_search_all_16_32;
            colGroupCalculate.Glyph = AddinImages.rg_calculate_all_16_32;
            colGroupUtilities.Glyph = AddinImages.rg_utilities_all_16_32;

            // For most groups below, the screen tip reuses the caption string rather than a
            // separate tip string. colGroupTransform is given only a caption.
            colRibbonTab1.Caption = Localization.ui.colRibbonTab1Caption;
            colRibbonTab2.Caption = Localization.ui.colRibbonTab2Caption;
			
			colGroupUltimateSuite.Caption = Localization.ui.colGroupUltimateSuiteCaption;
            colGroupUltimateSuite.ScreenTip = Localization.ui.colGroupUltimateSuiteCaption;
			
            colGroupMerge.Caption = Localization.ui.colGroupMergeCaption;
            colGroupMerge.ScreenTip = Localization.ui.colGroupMergeCaption;

            colGroupDedupe.Caption = Localization.ui.colGroupDedupeCaption;
            colGroupDedupe.ScreenTip = Localization.ui.colGroupDedupeCaption;

            colGroupText.Caption = Localization.ui.colGroupTextCaption;
            colGroupText.ScreenTip = Localization.ui.colGroupTextCaption;

            colGroupManage.Caption = Localization.ui.colGroupManageCaption;
            colGroupManage.ScreenTip = Localization.ui.colGroupManageCaption;

            colGroupDateTime.Caption = Localization.ui.colGroupDateTimeCaption;
            colGroupDateTime.ScreenTip = Localization.ui.colGroupDateTimeCaption;

            colGroupTransform.Caption = Localization.ui.colGroupTransformCaption;

            colGroupSearch.Caption = Localization.ui.colGroupSearchCaption;
            colGroupSearch.ScreenTip = Localization.ui.colGroupSearchCaption;

            colGroupCalculate.Caption = Localization.ui.colGroupCalculateCaption;
            colGroupCalculate.ScreenTip = Localization.ui.colGroupCalculateCaption;

            colGroupUtilities.Caption = Localization.ui.colGroupUtilitiesCaption;
            colGroupUtilities.ScreenTip = Localization.ui.colGroupUtilitiesCaption;

            ribbonMenuBuyNow.Caption = Localization.ui.ribbonMenuBuyNowCaption;
            ribbonMenuBuyNow.ScreenTip = Localization.ui.ribbonMenuBuyNowCaption;

            // The Buy Now menu's super tip reuses the Buy Now button's screen-tip text.
            ribbonMenuBuyNow.SuperTip = Localization.ui.buttonBuyNowScreenTip;

            buttonBuyNow.Caption = Localization.ui.buttonBuyNowCaption;
            buttonBuyNow.ScreenTip = Localization.ui.buttonBuyNowScreenTip;

            buttonSpecialOffer.Caption = Localization.ui.buttonSpecialOfferCaption;
            buttonSpecialOffer.ScreenTip = Localization.ui.buttonSpecialOfferScreenTip;

            buttonActivate.Caption = Localization.ui.buttonActivateCaption;
            buttonActivate.ScreenTip = Localization.ui.buttonActivateScreenTip;

            ribbonMenuHelp.Caption = Localization.ui.ribbonMenuHelpCaption;
            ribbonMenuHelp.ScreenTip = Localization.ui.ribbonMenuHelpCaption;

            buttonOnlineHelp.Caption = Localization.ui.buttonOnlineHelpCaption;
            buttonOnlineHelp.ScreenTip = Localization.ui.buttonOnlineHelpScreenTip;

            buttonForums.Caption = Localization.ui.buttonForumsCaption;
            buttonForums.ScreenTip = Localization.ui.buttonForumsScreenTip;

            buttonHelpEMail.Caption = Localization.ui.buttonHelpEMailCaption;
            buttonHelpEMail.ScreenTip = Localization.ui.buttonHelpEMailScreenTip;

            buttonTeamViewer.Caption = Localization.ui.buttonTeamViewerCaption;
            buttonTeamViewer.ScreenTip = Localization.ui.buttonTeamViewerScreenTip;

            buttonOnlineConcierge.Caption = Localization.ui.buttonOnlineConciergeCaption;
            buttonOnlineConcierge.ScreenTip = Localization.ui.buttonOnlineConciergeScreenTip;

            buttonAbout.Caption = Localization.ui.buttonAboutCaption;
            buttonAbout.ScreenTip = Localization.ui.buttonAboutScreenTip;

            ribbonMenuOptions.Caption = Localization.ui.buttonOptionsCaption;
            ribbonMenuOptions.ScreenTip = Localization.ui.buttonOptionsCaption;

            buttonResetLicenseKey.Caption = Localization.ui.buttonResetLicenseKeyCaption;
            buttonResetLicenseKey.ScreenTip = Localization.ui.buttonResetLicenseKeyScreenTip;

            buttonShowTour.Caption = Localization.ui.buttonShowWelcomeTour;
            buttonShowTour.ScreenTip = Localization.ui.buttonShowWelcomeTourScreenTip;

            buttonOpenLogsFolder.Caption = Localization.ui.buttonOpenLogsFolder;
            buttonOpenLogsFolder.ScreenTip = Localization.ui.buttonOpenLogsFolderScreenTip;

            // The backup-related controls are each checked for null before they are set up, so
            // this method still completes when any of them does not exist. The controls above are
            // used without such a check.
            if (checkBoxAutoBackup != null)
            {
                checkBoxAutoBackup.Caption = Localization.ui.buttonEnableAutoBackup;
                checkBoxAutoBackup.ScreenTip = Localization.ui.buttonAutoBackupScreenTip;
            }

            if (buttonAutoBackupSettings != null)
            {
                buttonAutoBackupSettings.Caption = Localization.ui.buttonAutoBackupSettings;
                buttonAutoBackupSettings.ScreenTip = Localization.ui.buttonAutoBackupSettingsScreenTip;
            }

            if (ribbonMenuBackupList != null)
            {
                ribbonMenuBackupList.Glyph = AddinImages.backups_all;
                ribbonMenuBackupList.Caption = Localization.ui.buttonAutoBackupBackups;
                ribbonMenuBackupList.ScreenTip = Localization.ui.buttonAutoBackupBackupsScreenTip;
            }

            if (buttonCreateBackup != null)
            {
                buttonCreateBackup.Caption = Localization.ui.buttonAutoBackupCreateBackup;
                buttonCreateBackup.ScreenTip = Localization.ui.buttonAutoBackupCreateBackupScreenTip;
            }

            if (buttonDeleteBackupSheets != null)
            {
                buttonDeleteBackupSheets.Caption = Localization.ui.buttonAutoBackupDeleteBackupSheets;
                buttonDeleteBackupSheets.ScreenTip = Localization.ui.buttonAutoBackupDeleteBackupSheetsScreenTip;
            }
        }

        /// <summary>
        /// Lets each module in addinManagers add its own content to the given box, in the
        /// collection's enumeration order. If the collection is empty, the box is left unchanged.
        /// </summary>
        private void PopulateRibbonBox(ADXRibbonBox box)
        {
            foreach(IModule addinManager in addinManagers)
                addinManager.GetRibbonBox(box);
        }

        /// <summary>
        /// Passes the module to each entry in addinManagers so it can add its own context-menu
        /// items, in enumeration order. If the collection is empty, nothing is added.
        /// </summary>
        private void PopulateContextMenus(ADXAddinModule addinModule)
        {
            foreach (IModule addinManager in addinManagers)
                addinManager.PopulateRibbonContextMenus(addinModule);
        }

    }
}
