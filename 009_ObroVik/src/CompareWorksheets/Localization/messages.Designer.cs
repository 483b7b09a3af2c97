namespace CompareWorksheets.Localization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class messages
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal messages()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.CompareWorksheets.Localization.messages", typeof(messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string msgAllDifferencesCompleted {
            get {
                return ResourceManager.GetString("msgAllDifferencesCompleted", resourceCulture);
            }
        }


        internal static string msgCancelByUser {
            get {
                return ResourceManager.GetString("msgCancelByUser", resourceCulture);
            }
        }

        internal static string msgCancelByUserBackupIsNotReady {
            get {
                return ResourceManager.GetString("msgCancelByUserBackupIsNotReady", resourceCulture);
            }
        }

        internal static string msgCannotDeleteCellInHeader {
            get {
                return ResourceManager.GetString("msgCannotDeleteCellInHeader", resourceCulture);
            }
        }

        internal static string msgCannotDeleteHeaderRow {
            get {
                return ResourceManager.GetString("msgCannotDeleteHeaderRow", resourceCulture);
            }
        }

        internal static string msgCannotFindRefCellDelete {
            get {
                return ResourceManager.GetString("msgCannotFindRefCellDelete", resourceCulture);
            }
        }

        internal static string msgCannotFindRefCellIgnore {
            get {
                return ResourceManager.GetString("msgCannotFindRefCellIgnore", resourceCulture);
            }
        }

        internal static string msgCannotFindRefCellUpdate {
            get {
                return ResourceManager.GetString("msgCannotFindRefCellUpdate", resourceCulture);
            }
        }

        internal static string msgCannotStartIxnenexMakediffs {
            get {
                return ResourceManager.GetString("msgCannotStartIxnenexMakediffs", resourceCulture);
            }
        }

        internal static string msgCannotStartBatchEmptyWorksheet {
            get {
                return ResourceManager.GetString("msgCannotStartBatchEmptyWorksheet", resourceCulture);
            }
        }

        internal static string msgCannotStartBatchNetworkWorkbook {
            get {
                return ResourceManager.GetString("msgCannotStartBatchNetworkWorkbook", resourceCulture);
            }
        }

        internal static string msgCannotStartBatchUnsavedWorkbook {
            get {
                return ResourceManager.GetString("msgCannotStartBatchUnsavedWorkbook", resourceCulture);
            }
        }

        internal static string msgCannotStartBatchWrongWorkbookFormat {
            get {
                return ResourceManager.GetString("msgCannotStartBatchWrongWorkbookFormat", resourceCulture);
            }
        }

        internal static string msgCloseActiveWorkbook {
            get {
                return ResourceManager.GetString("msgCloseActiveWorkbook", resourceCulture);
            }
        }

        internal static string msgError {
            get {
                return ResourceManager.GetString("msgError", resourceCulture);
            }
        }

        internal static string msgErrorBackupIsNotReady {
            get {
                return ResourceManager.GetString("msgErrorBackupIsNotReady", resourceCulture);
            }
        }

        internal static string msgErrorExcelArray {
            get {
                return ResourceManager.GetString("msgErrorExcelArray", resourceCulture);
            }
        }

        internal static string msgErrorExcelRow {
            get {
                return ResourceManager.GetString("msgErrorExcelRow", resourceCulture);
            }
        }

        internal static string msgFileNotFound {
            get {
                return ResourceManager.GetString("msgFileNotFound", resourceCulture);
            }
        }

        internal static string msgHighlightingManyCellsQuestion {
            get {
                return ResourceManager.GetString("msgHighlightingManyCellsQuestion", resourceCulture);
            }
        }

        internal static string msgLargeData1 {
            get {
                return ResourceManager.GetString("msgLargeData1", resourceCulture);
            }
        }

        internal static string msgLargeData2 {
            get {
                return ResourceManager.GetString("msgLargeData2", resourceCulture);
            }
        }

        internal static string msgLargeOperation {
            get {
                return ResourceManager.GetString("msgLargeOperation", resourceCulture);
            }
        }

        internal static string msgLargeOperationCheckbox {
            get {
                return ResourceManager.GetString("msgLargeOperationCheckbox", resourceCulture);
            }
        }

        internal static string msgManyCellsBatchQuestion {
            get {
                return ResourceManager.GetString("msgManyCellsBatchQuestion", resourceCulture);
            }
        }

        internal static string msgMasterSheet {
            get {
                return ResourceManager.GetString("msgMasterSheet", resourceCulture);
            }
        }

        internal static string msgMoreAreasSelected {
            get {
                return ResourceManager.GetString("msgMoreAreasSelected", resourceCulture);
            }
        }

        internal static string msgNoColumnsSelected {
            get {
                return ResourceManager.GetString("msgNoColumnsSelected", resourceCulture);
            }
        }

        internal static string msgNoDifferences {
            get {
                return ResourceManager.GetString("msgNoDifferences", resourceCulture);
            }
        }

        internal static string msgNumberOfColumnsExceedsLimit {
            get {
                return ResourceManager.GetString("msgNumberOfColumnsExceedsLimit", resourceCulture);
            }
        }

        internal static string msgOwnOneDriveError {
            get {
                return ResourceManager.GetString("msgOwnOneDriveError", resourceCulture);
            }
        }

        internal static string msgPleaseCloseAddin {
            get {
                return ResourceManager.GetString("msgPleaseCloseAddin", resourceCulture);
            }
        }

        internal static string msgRangesAreDifferent {
            get {
                return ResourceManager.GetString("msgRangesAreDifferent", resourceCulture);
            }
        }

        internal static string msgRangesAreDifferentRows {
            get {
                return ResourceManager.GetString("msgRangesAreDifferentRows", resourceCulture);
            }
        }

        internal static string msgRangesAreDifferentRowsAndColumns {
            get {
                return ResourceManager.GetString("msgRangesAreDifferentRowsAndColumns", resourceCulture);
            }
        }

        internal static string msgSelectedWorkbookIncorrect {
            get {
                return ResourceManager.GetString("msgSelectedWorkbookIncorrect", resourceCulture);
            }
        }

        internal static string msgSelectedWorksheetIncorrect {
            get {
                return ResourceManager.GetString("msgSelectedWorksheetIncorrect", resourceCulture);
            }
        }

        internal static string msgSelectTwoWorkbooks {
            get {
                return ResourceManager.GetString("msgSelectTwoWorkbooks", resourceCulture);
            }
        }

        internal static string msgSelectTwoWorksheets {
            get {
                return ResourceManager.GetString("msgSelectTwoWorksheets", resourceCulture);
            }
        }

        internal static string msgSelectTwoWorksheetsBatch {
            get {
                return ResourceManager.GetString("msgSelectTwoWorksheetsBatch", resourceCulture);
            }
        }

        internal static string msgUnpairedWorksheet {
            get {
                return ResourceManager.GetString("msgUnpairedWorksheet", resourceCulture);
            }
        }

        internal static string msgUpdateOtherWorksheets {
            get {
                return ResourceManager.GetString("msgUpdateOtherWorksheets", resourceCulture);
            }
        }

        internal static string msgWorkbookFinal {
            get {
                return ResourceManager.GetString("msgWorkbookFinal", resourceCulture);
            }
        }

        internal static string msgWorkbookFinalColumnText {
            get {
                return ResourceManager.GetString("msgWorkbookFinalColumnText", resourceCulture);
            }
        }

        internal static string msgWorkbookNotSaved {
            get {
                return ResourceManager.GetString("msgWorkbookNotSaved", resourceCulture);
            }
        }

        internal static string msgWorkbookNotSavedColumnText {
            get {
                return ResourceManager.GetString("msgWorkbookNotSavedColumnText", resourceCulture);
            }
        }

        internal static string msgWorkbookNotUnique {
            get {
                return ResourceManager.GetString("msgWorkbookNotUnique", resourceCulture);
            }
        }

        internal static string msgWorkbookNotUniqueColumnText {
            get {
                return ResourceManager.GetString("msgWorkbookNotUniqueColumnText", resourceCulture);
            }
        }

        internal static string msgWorkbookOpenedFromNetwork {
            get {
                return ResourceManager.GetString("msgWorkbookOpenedFromNetwork", resourceCulture);
            }
        }

        internal static string msgWorkbookOpenedFromNetworkColumnText {
            get {
                return ResourceManager.GetString("msgWorkbookOpenedFromNetworkColumnText", resourceCulture);
            }
        }

        internal static string msgWorkbookProtected {
            get {
                return ResourceManager.GetString("msgWorkbookProtected", resourceCulture);
            }
        }

        internal static string msgWorkbookProtectedColumnText {
            get {
                return ResourceManager.GetString("msgWorkbookProtectedColumnText", resourceCulture);
            }
        }

        internal static string msgWorkbookReadonly {
            get {
                return ResourceManager.GetString("msgWorkbookReadonly", resourceCulture);
            }
        }

        internal static string msgWorkbookReadonlyColumnText {
            get {
                return ResourceManager.GetString("msgWorkbookReadonlyColumnText", resourceCulture);
            }
        }

        internal static string msgWorkbookWrongFormat {
            get {
                return ResourceManager.GetString("msgWorkbookWrongFormat", resourceCulture);
            }
        }

        internal static string msgWorkbookWrongFormatColumnText {
            get {
                return ResourceManager.GetString("msgWorkbookWrongFormatColumnText", resourceCulture);
            }
        }

        internal static string msgWorksheetCannotBeSelected {
            get {
                return ResourceManager.GetString("msgWorksheetCannotBeSelected", resourceCulture);
            }
        }

        internal static string msgWorksheetContainsMergedCells {
            get {
                return ResourceManager.GetString("msgWorksheetContainsMergedCells", resourceCulture);
            }
        }

        internal static string msgWorksheetIsEmpty {
            get {
                return ResourceManager.GetString("msgWorksheetIsEmpty", resourceCulture);
            }
        }

        internal static string msgWorksheetProtected {
            get {
                return ResourceManager.GetString("msgWorksheetProtected", resourceCulture);
            }
        }

        internal static string msgWorksheetsSomeLimitations {
            get {
                return ResourceManager.GetString("msgWorksheetsSomeLimitations", resourceCulture);
            }
        }
    }
}
