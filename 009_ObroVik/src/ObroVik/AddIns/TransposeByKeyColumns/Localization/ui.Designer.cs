namespace ObroVik.AddIns.TransposeByKeyColumns.Localization {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ui {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ui() {
        }

        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.Transpose_by_key_Columns.Localization.ui", typeof(ui).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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

        internal static string AutoFitColumnsCheckboxText {
            get {
                return ResourceManager.GetString("AutoFitColumnsCheckboxText", resourceCulture);
            }
        }

        internal static string AutoFitTooltipText {
            get {
                return ResourceManager.GetString("AutoFitTooltipText", resourceCulture);
            }
        }

        internal static string AutoSelectTableTipLabel {
            get {
                return ResourceManager.GetString("AutoSelectTableTipLabel", resourceCulture);
            }
        }

        internal static string btnBack {
            get {
                return ResourceManager.GetString("btnBack", resourceCulture);
            }
        }

        internal static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }

        internal static string btnCancelToStop {
            get {
                return ResourceManager.GetString("btnCancelToStop", resourceCulture);
            }
        }

        internal static string btnNext {
            get {
                return ResourceManager.GetString("btnNext", resourceCulture);
            }
        }

        internal static string btnNextToFinish {
            get {
                return ResourceManager.GetString("btnNextToFinish", resourceCulture);
            }
        }

        internal static string btnSelectAll {
            get {
                return ResourceManager.GetString("btnSelectAll", resourceCulture);
            }
        }

        internal static string btnUnselectAll {
            get {
                return ResourceManager.GetString("btnUnselectAll", resourceCulture);
            }
        }

        internal static string CaptionRowsCount {
            get {
                return ResourceManager.GetString("CaptionRowsCount", resourceCulture);
            }
        }

        internal static string CaptionSelectedCount {
            get {
                return ResourceManager.GetString("CaptionSelectedCount", resourceCulture);
            }
        }

        internal static string CaptionStep {
            get {
                return ResourceManager.GetString("CaptionStep", resourceCulture);
            }
        }

        internal static string CaptionStep1 {
            get {
                return ResourceManager.GetString("CaptionStep1", resourceCulture);
            }
        }

        internal static string CaptionStep2 {
            get {
                return ResourceManager.GetString("CaptionStep2", resourceCulture);
            }
        }

        internal static string CaptionStep3 {
            get {
                return ResourceManager.GetString("CaptionStep3", resourceCulture);
            }
        }

        internal static string CaptionStep4 {
            get {
                return ResourceManager.GetString("CaptionStep4", resourceCulture);
            }
        }

        internal static string CaptionWizard {
            get {
                return ResourceManager.GetString("CaptionWizard", resourceCulture);
            }
        }

        internal static string cbDataRangeHasHeaderPropertiesCaption {
            get {
                return ResourceManager.GetString("cbDataRangeHasHeaderPropertiesCaption", resourceCulture);
            }
        }

        internal static string cbIgnoreEmptyValuesPropertiesCaption {
            get {
                return ResourceManager.GetString("cbIgnoreEmptyValuesPropertiesCaption", resourceCulture);
            }
        }

        internal static string cbMergeNonEmptyValuesPropertiesCaption {
            get {
                return ResourceManager.GetString("cbMergeNonEmptyValuesPropertiesCaption", resourceCulture);
            }
        }

        internal static string cbMergeUniqueValuesPropertiesCaption {
            get {
                return ResourceManager.GetString("cbMergeUniqueValuesPropertiesCaption", resourceCulture);
            }
        }

        internal static string cbTransposeNonEmptyValuesPropertiesCaption {
            get {
                return ResourceManager.GetString("cbTransposeNonEmptyValuesPropertiesCaption", resourceCulture);
            }
        }

        internal static string ClearCheckboxToUnselectAll {
            get {
                return ResourceManager.GetString("ClearCheckboxToUnselectAll", resourceCulture);
            }
        }

        internal static string colCombineColumnColumnNameCaption {
            get {
                return ResourceManager.GetString("colCombineColumnColumnNameCaption", resourceCulture);
            }
        }

        internal static string colCombineColumnDelimiterCaption {
            get {
                return ResourceManager.GetString("colCombineColumnDelimiterCaption", resourceCulture);
            }
        }

        internal static string commandBarButtonCaption {
            get {
                return ResourceManager.GetString("commandBarButtonCaption", resourceCulture);
            }
        }

        internal static string commandBarButtonTooltipText {
            get {
                return ResourceManager.GetString("commandBarButtonTooltipText", resourceCulture);
            }
        }

        internal static string commandBarPopupButtonCaption {
            get {
                return ResourceManager.GetString("commandBarPopupButtonCaption", resourceCulture);
            }
        }

        internal static string delimiterAgrAverage {
            get {
                return ResourceManager.GetString("delimiterAgrAverage", resourceCulture);
            }
        }

        internal static string delimiterAgrAverageA {
            get {
                return ResourceManager.GetString("delimiterAgrAverageA", resourceCulture);
            }
        }

        internal static string delimiterAgrCount {
            get {
                return ResourceManager.GetString("delimiterAgrCount", resourceCulture);
            }
        }

        internal static string delimiterAgrCountA {
            get {
                return ResourceManager.GetString("delimiterAgrCountA", resourceCulture);
            }
        }

        internal static string delimiterAgrMax {
            get {
                return ResourceManager.GetString("delimiterAgrMax", resourceCulture);
            }
        }

        internal static string delimiterAgrMin {
            get {
                return ResourceManager.GetString("delimiterAgrMin", resourceCulture);
            }
        }

        internal static string delimiterAgrProduct {
            get {
                return ResourceManager.GetString("delimiterAgrProduct", resourceCulture);
            }
        }

        internal static string delimiterAgrStdevP {
            get {
                return ResourceManager.GetString("delimiterAgrStdevP", resourceCulture);
            }
        }

        internal static string delimiterAgrStdevS {
            get {
                return ResourceManager.GetString("delimiterAgrStdevS", resourceCulture);
            }
        }

        internal static string delimiterAgrSum {
            get {
                return ResourceManager.GetString("delimiterAgrSum", resourceCulture);
            }
        }

        internal static string FirstRangeRowContentCaption {
            get {
                return ResourceManager.GetString("FirstRangeRowContentCaption", resourceCulture);
            }
        }

        internal static string gbCurrentSettings {
            get {
                return ResourceManager.GetString("gbCurrentSettings", resourceCulture);
            }
        }

        internal static string labelUpdateCount {
            get {
                return ResourceManager.GetString("labelUpdateCount", resourceCulture);
            }
        }

        internal static string lblCombinedColumnSelectedCountText {
            get {
                return ResourceManager.GetString("lblCombinedColumnSelectedCountText", resourceCulture);
            }
        }

        internal static string lblComparedColumns {
            get {
                return ResourceManager.GetString("lblComparedColumns", resourceCulture);
            }
        }

        internal static string lblFinishMessage {
            get {
                return ResourceManager.GetString("lblFinishMessage", resourceCulture);
            }
        }

        internal static string lblSelectDataRange {
            get {
                return ResourceManager.GetString("lblSelectDataRange", resourceCulture);
            }
        }

        internal static string lblSelectedKeyColumnsCountText {
            get {
                return ResourceManager.GetString("lblSelectedKeyColumnsCountText", resourceCulture);
            }
        }

        internal static string lblSingleRangeAction {
            get {
                return ResourceManager.GetString("lblSingleRangeAction", resourceCulture);
            }
        }

        internal static string lblSingleRangeKeyColumns {
            get {
                return ResourceManager.GetString("lblSingleRangeKeyColumns", resourceCulture);
            }
        }

        internal static string MarkCheckboxToSelectAll {
            get {
                return ResourceManager.GetString("MarkCheckboxToSelectAll", resourceCulture);
            }
        }

        internal static string NamesColumnCaption {
            get {
                return ResourceManager.GetString("NamesColumnCaption", resourceCulture);
            }
        }

        internal static string prCreatingIndex {
            get {
                return ResourceManager.GetString("prCreatingIndex", resourceCulture);
            }
        }

        internal static string prInitTable {
            get {
                return ResourceManager.GetString("prInitTable", resourceCulture);
            }
        }

        internal static string prMergingColumns {
            get {
                return ResourceManager.GetString("prMergingColumns", resourceCulture);
            }
        }

        internal static string PromptDialogSelectSearchRange {
            get {
                return ResourceManager.GetString("PromptDialogSelectSearchRange", resourceCulture);
            }
        }

        internal static string prTransposingColumns {
            get {
                return ResourceManager.GetString("prTransposingColumns", resourceCulture);
            }
        }

        internal static string ribbonButtonCaption {
            get {
                return ResourceManager.GetString("ribbonButtonCaption", resourceCulture);
            }
        }

        internal static string ribbonButtonCaptionR2017 {
            get {
                return ResourceManager.GetString("ribbonButtonCaptionR2017", resourceCulture);
            }
        }

        internal static string ribbonButtonScreenTip {
            get {
                return ResourceManager.GetString("ribbonButtonScreenTip", resourceCulture);
            }
        }

        internal static string ribbonButtonSuperTip {
            get {
                return ResourceManager.GetString("ribbonButtonSuperTip", resourceCulture);
            }
        }

        internal static string ribbonGroupCaption {
            get {
                return ResourceManager.GetString("ribbonGroupCaption", resourceCulture);
            }
        }

        internal static string superTipDelimiters {
            get {
                return ResourceManager.GetString("superTipDelimiters", resourceCulture);
            }
        }

        internal static string tabCaption {
            get {
                return ResourceManager.GetString("tabCaption", resourceCulture);
            }
        }

        internal static string txtActionColumnsTab {
            get {
                return ResourceManager.GetString("txtActionColumnsTab", resourceCulture);
            }
        }

        internal static string txtFinishTab {
            get {
                return ResourceManager.GetString("txtFinishTab", resourceCulture);
            }
        }

        internal static string txtKeyColumnsTab {
            get {
                return ResourceManager.GetString("txtKeyColumnsTab", resourceCulture);
            }
        }

        internal static string txtSearching {
            get {
                return ResourceManager.GetString("txtSearching", resourceCulture);
            }
        }

        internal static string txtSelectTableTab {
            get {
                return ResourceManager.GetString("txtSelectTableTab", resourceCulture);
            }
        }
    }
}
