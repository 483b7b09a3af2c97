namespace _TalraRen.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ui {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ui() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.Localization.ui", typeof(ui).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AutoUpdateScreenTip {
            get {
                return ResourceManager.GetString("AutoUpdateScreenTip", resourceCulture);
            }
        }
        
        internal static string AutoUpdateSuperTip {
            get {
                return ResourceManager.GetString("AutoUpdateSuperTip", resourceCulture);
            }
        }
        
        internal static string buttonAboutCaption {
            get {
                return ResourceManager.GetString("buttonAboutCaption", resourceCulture);
            }
        }
        
        internal static string buttonAboutScreenTip {
            get {
                return ResourceManager.GetString("buttonAboutScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonActivateCaption {
            get {
                return ResourceManager.GetString("buttonActivateCaption", resourceCulture);
            }
        }
        
        internal static string buttonActivateScreenTip {
            get {
                return ResourceManager.GetString("buttonActivateScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackup {
            get {
                return ResourceManager.GetString("buttonAutoBackup", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupBackups {
            get {
                return ResourceManager.GetString("buttonAutoBackupBackups", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupBackupsScreenTip {
            get {
                return ResourceManager.GetString("buttonAutoBackupBackupsScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupCreateBackup {
            get {
                return ResourceManager.GetString("buttonAutoBackupCreateBackup", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupCreateBackupScreenTip {
            get {
                return ResourceManager.GetString("buttonAutoBackupCreateBackupScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupDeleteBackupSheets {
            get {
                return ResourceManager.GetString("buttonAutoBackupDeleteBackupSheets", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupDeleteBackupSheetsScreenTip {
            get {
                return ResourceManager.GetString("buttonAutoBackupDeleteBackupSheetsScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupForEntireWorkbooks {
            get {
                return ResourceManager.GetString("buttonAutoBackupForEntireWorkbooks", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupScreenTip {
            get {
                return ResourceManager.GetString("buttonAutoBackupScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupSettings {
            get {
                return ResourceManager.GetString("buttonAutoBackupSettings", resourceCulture);
            }
        }
        
        internal static string buttonAutoBackupSettingsScreenTip {
            get {
                return ResourceManager.GetString("buttonAutoBackupSettingsScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonBuyNowCaption {
            get {
                return ResourceManager.GetString("buttonBuyNowCaption", resourceCulture);
            }
        }
        
        internal static string buttonBuyNowScreenTip {
            get {
                return ResourceManager.GetString("buttonBuyNowScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonCheckUpdates {
            get {
                return ResourceManager.GetString("buttonCheckUpdates", resourceCulture);
            }
        }
        
        internal static string buttonCheckUpdatesScreenTip {
            get {
                return ResourceManager.GetString("buttonCheckUpdatesScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonDisableAutoBackup {
            get {
                return ResourceManager.GetString("buttonDisableAutoBackup", resourceCulture);
            }
        }
        
        internal static string buttonEnableAutoBackup {
            get {
                return ResourceManager.GetString("buttonEnableAutoBackup", resourceCulture);
            }
        }
        
        internal static string buttonForumsCaption {
            get {
                return ResourceManager.GetString("buttonForumsCaption", resourceCulture);
            }
        }
        
        internal static string buttonForumsScreenTip {
            get {
                return ResourceManager.GetString("buttonForumsScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonHelpEMailCaption {
            get {
                return ResourceManager.GetString("buttonHelpEMailCaption", resourceCulture);
            }
        }
        
        internal static string buttonHelpEMailScreenTip {
            get {
                return ResourceManager.GetString("buttonHelpEMailScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonOnlineConciergeCaption {
            get {
                return ResourceManager.GetString("buttonOnlineConciergeCaption", resourceCulture);
            }
        }
        
        internal static string buttonOnlineConciergeScreenTip {
            get {
                return ResourceManager.GetString("buttonOnlineConciergeScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonOnlineHelpCaption {
            get {
                return ResourceManager.GetString("buttonOnlineHelpCaption", resourceCulture);
            }
        }
        
        internal static string buttonOnlineHelpScreenTip {
            get {
                return ResourceManager.GetString("buttonOnlineHelpScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonOpenLogsFolder {
            get {
                return ResourceManager.GetString("buttonOpenLogsFolder", resourceCulture);
            }
        }
        
        internal static string buttonOpenLogsFolderScreenTip {
            get {
                return ResourceManager.GetString("buttonOpenLogsFolderScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonOptionsCaption {
            get {
                return ResourceManager.GetString("buttonOptionsCaption", resourceCulture);
            }
        }
        
        internal static string buttonResetLicenseKeyCaption {
            get {
                return ResourceManager.GetString("buttonResetLicenseKeyCaption", resourceCulture);
            }
        }
        
        internal static string buttonResetLicenseKeyScreenTip {
            get {
                return ResourceManager.GetString("buttonResetLicenseKeyScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonShowWelcomeTour {
            get {
                return ResourceManager.GetString("buttonShowWelcomeTour", resourceCulture);
            }
        }
        
        internal static string buttonShowWelcomeTourScreenTip {
            get {
                return ResourceManager.GetString("buttonShowWelcomeTourScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonSpecialOfferCaption {
            get {
                return ResourceManager.GetString("buttonSpecialOfferCaption", resourceCulture);
            }
        }
        
        internal static string buttonSpecialOfferScreenTip {
            get {
                return ResourceManager.GetString("buttonSpecialOfferScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonTeamViewerCaption {
            get {
                return ResourceManager.GetString("buttonTeamViewerCaption", resourceCulture);
            }
        }
        
        internal static string buttonTeamViewerScreenTip {
            get {
                return ResourceManager.GetString("buttonTeamViewerScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonUpdateScreenTip {
            get {
                return ResourceManager.GetString("buttonUpdateScreenTip", resourceCulture);
            }
        }
        
        internal static string buttonUpdateSuperTip {
            get {
                return ResourceManager.GetString("buttonUpdateSuperTip", resourceCulture);
            }
        }
        
        internal static string checkBoxCheckForUpdates {
            get {
                return ResourceManager.GetString("checkBoxCheckForUpdates", resourceCulture);
            }
        }
        
        internal static string checkBoxCheckForUpdatesCaption {
            get {
                return ResourceManager.GetString("checkBoxCheckForUpdatesCaption", resourceCulture);
            }
        }
        
        internal static string checkBoxCheckForUpdatesScreenTip {
            get {
                return ResourceManager.GetString("checkBoxCheckForUpdatesScreenTip", resourceCulture);
            }
        }
        
        internal static string checkboxLoadOnDemandCaption {
            get {
                return ResourceManager.GetString("checkboxLoadOnDemandCaption", resourceCulture);
            }
        }
        
        internal static string checkboxLoadOnDemandScreenTip {
            get {
                return ResourceManager.GetString("checkboxLoadOnDemandScreenTip", resourceCulture);
            }
        }
        
        internal static string checkboxLoadXlamCaption {
            get {
                return ResourceManager.GetString("checkboxLoadXlamCaption", resourceCulture);
            }
        }
        
        internal static string checkboxLoadXlamCaptionScreenTip {
            get {
                return ResourceManager.GetString("checkboxLoadXlamCaptionScreenTip", resourceCulture);
            }
        }
        
        internal static string clearCheckboxToUnselectAll {
            get {
                return ResourceManager.GetString("clearCheckboxToUnselectAll", resourceCulture);
            }
        }
        
        internal static string colGroupCalculateCaption {
            get {
                return ResourceManager.GetString("colGroupCalculateCaption", resourceCulture);
            }
        }
        
        internal static string colGroupDateTimeCaption {
            get {
                return ResourceManager.GetString("colGroupDateTimeCaption", resourceCulture);
            }
        }
        
        internal static string colGroupDedupeCaption {
            get {
                return ResourceManager.GetString("colGroupDedupeCaption", resourceCulture);
            }
        }
        
        internal static string colGroupManageCaption {
            get {
                return ResourceManager.GetString("colGroupManageCaption", resourceCulture);
            }
        }
        
        internal static string colGroupMergeCaption {
            get {
                return ResourceManager.GetString("colGroupMergeCaption", resourceCulture);
            }
        }
        
        internal static string colGroupSearchCaption {
            get {
                return ResourceManager.GetString("colGroupSearchCaption", resourceCulture);
            }
        }
        
        internal static string colGroupTextCaption {
            get {
                return ResourceManager.GetString("colGroupTextCaption", resourceCulture);
            }
        }
        
        internal static string colGroupTransformCaption {
            get {
                return ResourceManager.GetString("colGroupTransformCaption", resourceCulture);
            }
        }
        
        internal static string colGroupUltimateSuiteCaption {
            get {
                return ResourceManager.GetString("colGroupUltimateSuiteCaption", resourceCulture);
            }
        }
        
        internal static string colGroupUtilitiesCaption {
            get {
                return ResourceManager.GetString("colGroupUtilitiesCaption", resourceCulture);
            }
        }
        
        internal static string colRibbonTab1Caption {
            get {
                return ResourceManager.GetString("colRibbonTab1Caption", resourceCulture);
            }
        }
        
        internal static string colRibbonTab2Caption {
            get {
                return ResourceManager.GetString("colRibbonTab2Caption", resourceCulture);
            }
        }
        
        internal static string markCheckboxToSelectAll {
            get {
                return ResourceManager.GetString("markCheckboxToSelectAll", resourceCulture);
            }
        }
        
        internal static string msgCaptionUpdateStatus {
            get {
                return ResourceManager.GetString("msgCaptionUpdateStatus", resourceCulture);
            }
        }
        
        internal static string msgEditingCell {
            get {
                return ResourceManager.GetString("msgEditingCell", resourceCulture);
            }
        }
        
        internal static string msgEditingSheetName {
            get {
                return ResourceManager.GetString("msgEditingSheetName", resourceCulture);
            }
        }
        
        internal static string msgExcelInteropsStartupProblemHtml {
            get {
                return ResourceManager.GetString("msgExcelInteropsStartupProblemHtml", resourceCulture);
            }
        }
        
        internal static string msgExcelInteropsStartupProblemLink {
            get {
                return ResourceManager.GetString("msgExcelInteropsStartupProblemLink", resourceCulture);
            }
        }
        
        internal static string msgLoadOnDemandChangingOnNextExcelSession {
            get {
                return ResourceManager.GetString("msgLoadOnDemandChangingOnNextExcelSession", resourceCulture);
            }
        }
        
        internal static string msgLoadOnDemandDisable {
            get {
                return ResourceManager.GetString("msgLoadOnDemandDisable", resourceCulture);
            }
        }
        
        internal static string msgNoVersionToUpdate {
            get {
                return ResourceManager.GetString("msgNoVersionToUpdate", resourceCulture);
            }
        }
        
        internal static string msgRestartExcel {
            get {
                return ResourceManager.GetString("msgRestartExcel", resourceCulture);
            }
        }
        
        internal static string msgRoamingProfileFolderIsNotAvailable {
            get {
                return ResourceManager.GetString("msgRoamingProfileFolderIsNotAvailable", resourceCulture);
            }
        }
        
        internal static string msgSettingLoadOnDemandAutomatically {
            get {
                return ResourceManager.GetString("msgSettingLoadOnDemandAutomatically", resourceCulture);
            }
        }
        
        internal static string ribbonMenuBuyNowCaption {
            get {
                return ResourceManager.GetString("ribbonMenuBuyNowCaption", resourceCulture);
            }
        }
        
        internal static string ribbonMenuHelpCaption {
            get {
                return ResourceManager.GetString("ribbonMenuHelpCaption", resourceCulture);
            }
        }
    }
}
