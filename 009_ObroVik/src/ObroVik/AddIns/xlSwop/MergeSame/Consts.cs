/*
 * Gathers the fixed values the merge-same-values add-in shares: ribbon and form captions,
 * user-facing messages, registry paths, licensing and trial settings, and worksheet size limits.
 * Most members are compile-time constants, and several are built from others; ProductName, for
 * instance, is a literal followed by ProductHostName. A few members can't be constants and are
 * properties that work out their value on every read from the executing assembly, such as
 * ProductDirectory, HelpFilename and ProductVersion. RegName, RegCode, ActCode and ProductLicense
 * are settable statics, so any code in the assembly that writes them changes the value every other
 * reader sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;

using ObroVik.XL;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;

namespace ObroVik.AddIns.xlSwop.MergeSame
{
    /// <summary>
    /// Static and internal, so it has no instances, and only code in this assembly can reach its
    /// members; each value is shared across the process.
    /// </summary>
    internal static class Consts
    {
		// ***** Required part of Licensing system (begin) *****
        public const bool ProductCollection_State = true;
        public const string ProductCollection_StateSuffixName = "C";
        public const string CollectionName = "IxneNex.com Ultimate Suite";
        /// <summary>
        /// Concatenating const strings is done by the compiler, so CollectionNameFull is itself a
        /// constant and can feed other constants, such as ProductCollection_Name.
        /// </summary>
        public const string CollectionNameFull = CollectionName + " for Microsoft Excel";

        /// <summary>
        /// This value is a non-empty constant, so ProductFullName always takes its first branch.
        /// </summary>
        public const string ProductCollection_Name = CollectionNameFull;  // for collections - Name of collection
        /// <summary>
        /// It refers to CollectionKey, which is declared further down; the compiler resolves
        /// constant references regardless of declaration order. The result ends in the collection
        /// key and holds no product subfolder.
        /// </summary>
        public const string ProtKey = @"Add-in Express\" + CollectionKey;

        public const string ProductKeyPrefix = "EULTM";

		public const string ProductBuyPage = "http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about";
		public const string ProductHomePage = "http://www.ixnenex.com/excel-suite/index.php";

        /// <summary>
        /// The same file name is repeated in ProductHelpFile and productCollectionHelpFileName, so
        /// HelpFilename, ProductHelpFilePath and ProductCollectionHelpFilePath all resolve to one
        /// file in ProductDirectory.
        /// </summary>
        public const string productHelpFileName = "help_cl.chm";


        // ***** Required part of Licensing system (end) *****

        public const ADXExcelTaskPanePosition SumAllColorsDefaultPosition = ADXExcelTaskPanePosition.xlPaneRight;
        public const ADXExcelTaskPanePosition SumOneColorDefaultPosition = ADXExcelTaskPanePosition.xlPaneRight;
        public const xlSumByColor.ColorType DefaultColorType = xlSumByColor.ColorType.Background;
        /// <summary>
        /// Both host suffixes start with a space, so they can be appended straight onto a product
        /// name without adding a separator.
        /// </summary>
        public const string ProductHostName = " for Microsoft Excel";
        public const string ProductHostNameShort = " for Excel";
        public const string ProductNameIxnenexPrefix = "IxneNex.com";

        public const string ProductNameShort = "Merge cells with same values";

        public const string MergeUnmergeRibbonButtonScreenTip = "Merge Unmerge cells with same values";
        public const string MergeUnmergeRibbonButtonSuperTip = "Merge Unmerge cells with same values";

        public const string MergeRibbonButtonScreenTip = "Merge cells with same values";
        public const string MergeRibbonButtonSuperTip = "Merge cells with same values";

        public const string UnmergeRibbonButtonScreenTip = "Unmerge cells with same values";
        public const string UnmergeRibbonButtonSuperTip = "Unmerge cells with same values";

        public const string MergeUnmergeSameRibbonButtonCaption = "Merge Unmerge Same";
        public const string MergeUnmergeSameFormCaption = "Merge Unmerge Same";
        /// <summary>
        /// Each ribbon ID is a dotted tab, group and button path; the three IDs share the same tab
        /// and group segments and differ only in the final button segment.
        /// </summary>
        public const string MergeUnmergeSameRibbonButtonID = "TabIxnenex.GroupMerge.MergeUnmergeSameButton";

        public const string MergeSameRibbonButtonCaption = "Merge Same";
        public const string MergeSameFormCaption = "Merge Same";
        public const string MergeSameRibbonButtonID = "TabIxnenex.GroupMerge.MergeSameButton";

        public const string UnmergeSameRibbonButtonCaption = "Unmerge Same";
        public const string UnmergeSameFormCaption = "Unmerge Same";
        public const string UnmergeSameRibbonButtonID = "TabIxnenex.GroupMerge.UnmergeSameButton";

        /// <summary>
        /// Unlike the neighbouring messages, its value is its own identifier rather than readable
        /// text.
        /// </summary>
        public const string msgErrorProtectedSheet = "msgErrorProtectedSheet";

        /// <summary>
        /// Resolves to the literal with " for Microsoft Excel" appended; ProductNameLong then puts
        /// ProductNameIxnenexPrefix and a single space in front of that.
        /// </summary>
        public const string ProductName = "Merge cells with same values" + Consts.ProductHostName;
        public const string ProductNameLong = Consts.ProductNameIxnenexPrefix + " " + Consts.ProductName;
        /// <summary>
        /// Ends with a trailing space, so text appended directly after it stays separated.
        /// </summary>
        public const string CompanyNameProduct = "IxneNex.com ";

        public const string ProductSupportPage = "http://www.ixnenex.com/support/";
        /// <summary>
        /// ProductDir uses the short host suffix and gives "Merge cells with same values for
        /// Excel"; ProductDirFull puts the vendor folder and a backslash in front of it.
        /// </summary>
        public const string ProductDir = "Merge cells with same values" + Consts.ProductHostNameShort;
        public const string ProductDirFull = "Add-in Express\\" + ProductDir;

        public const string CollectionKey = "Ultimate Suite for Microsoft Excel";
        /// <summary>
        /// A relative path with no hive, so it needs a root key before it can be opened. It is the
        /// vendor folder, then CollectionKey, then ProductDir, one level below ProtKeyFullPath.
        /// </summary>
        public const string ADXRegistryKey = "Software\\Add-in Express\\" + CollectionKey
            + "\\"
            + ProductDir;
        /// <summary>
        /// Appends "\Options" beneath the product key built just above.
        /// </summary>
        public const string OptionsKey = Consts.ADXRegistryKey + "\\" + "Options";
        /// <summary>
        /// Registry key names are case-insensitive, so this "SOFTWARE" prefix and the "Software"
        /// prefix in ADXRegistryKey point at the same branch.
        /// </summary>
        public const string ProtKeyFullPath = @"SOFTWARE\" + Consts.ProtKey;
        public const string ProtLicenseNameValue = "RegistrationName";
        /// <summary>
        /// Starts with a backslash, so appending it to a key path such as OptionsKey gives a nested
        /// path with no separator added in between.
        /// </summary>
        public const string FormsSubKey = @"\Forms";

        /// <summary>
        /// Color is a struct and can't be declared const, so it is exposed through a getter; each
        /// read returns a fresh copy of White.
        /// </summary>
        public static Color DefaultBackgroundColor
        {
            get
            {
                return Color.White;
            }
        }

        public static Color DefaultFontColor
        {
            get
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// RegName, RegCode and ActCode are null until something assigns them. They are plain
        /// static auto-properties with no locking, so concurrent writers are not coordinated.
        /// </summary>
        public static string RegName { get; set; }

        public static string RegCode { get; set; }

        public static string ActCode { get; set; }

        public const string msgPromptDialogSelectSourceFirstRange = "Select a range for flipping";
        /// <summary>
        /// The second prompt has an embedded newline, so the dialog shows its size requirement on a
        /// line of its own.
        /// </summary>
        public const string msgPromptDialogSelectSourceSecondRange = "Select the second range for swapping.\nPlease make sure both ranges are the same size.";
        public const string msgWarningProtect = "The current workbook is protected. Click Ok to save the results to a new workbook.";
        public const string msgWarningReadOnly = "The current workbook is in the Read-Only mode. Click Ok to save the results to a new workbook.";
        public const string msgWarningSizeRange = "Please make sure that your range contains at least 2 rows and 2 columns.";
        public const string msgWarningCompareRanges = "Please make sure that both ranges are the same size.";
        public const string msgWarningIntersect = "Please note the ranges must not overlap.";
        public const string msgProtectViewMode = "This command is not available in Protected View.";

        /// <summary>
        /// Because ProductCollection_Name is a non-empty constant, the result is always
        /// ProductNameWithCollectionName, and the literal in the else branch is not returned.
        /// </summary>
        public static string ProductFullName
        {
            get
            {
                if (Consts.ProductCollection_Name.Length > 0)
                {
                    return ProductNameWithCollectionName;
                }
                else
                {
                    return "IxneNex.com Flip Range for Microsoft Excel";
                }
            }
        }

        public static string ProductNameWithCollectionName
        {
            get
            {
                // Gives ProductName followed by a space and the collection name in parentheses,
                // and builds a new string on every read.
                return string.Format("{0} ({1})", Consts.ProductName, Consts.ProductCollection_Name);
            }
        }

        public static Version ProductVersion
        {
            get
            {
                // GetExecutingAssembly returns the assembly that contains this code, so the
                // version comes from this add-in's own assembly metadata, read through reflection
                // on each access.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public const string msgUnmergedWarning = "Please note that the merged cells will be unmerged.\nDo you want to continue?";

        public const string ProductHelpFile = "help_cl.chm";

        public static string HelpFilename
        {
            get
            {
                // Path.GetFileName removes any folder part from ProductHelpFile before
                // Path.Combine joins the bare name onto ProductDirectory.
                return Path.Combine(Consts.ProductDirectory, Path.GetFileName(Consts.ProductHelpFile));
            }
        }

        /// <summary>
        /// Holds a bare file name with no folder. The public setter lets other code replace it at
        /// runtime for every later reader.
        /// </summary>
        private static string _ProductLicense = "license.rtf";

        public static string ProductLicense
        {
            get { return _ProductLicense; }
            set { _ProductLicense = value; }
        }

        /// <summary>
        /// These row and column limits match the two Excel grid sizes: 65536 rows (2^16) by 256
        /// columns for the older format, and 1048576 rows (2^20) by 16384 columns (2^14) for the
        /// newer one.
        /// </summary>
        public const int UT_MAX_ROWS_COUNT_XL2003 = 65536;
        public const int UT_MAX_ROWS_COUNT_XL2007 = 1048576;
        public const int UT_MAX_COLUMNS_COUNT_XL2003 = 256;
        public const int UT_MAX_COLUMNS_COUNT_XL2007 = 16384;

        #region SupportStuff
        /// <summary>
        /// Nothing is cached here; every read calls adxUtils.GetAssemblyDirectory with the
        /// executing assembly, and ProductHelpFilePath builds on this value in the same way.
        /// </summary>
        public static string ProductDirectory { get { return ObroVik.AddIns.Common.adxUtils.GetAssemblyDirectory(System.Reflection.Assembly.GetExecutingAssembly()); } }
        public static string ProductHelpFilePath { get { return System.IO.Path.Combine(ProductDirectory, ProductHelpFile); } }
        /// <summary>
        /// A static field rather than a const, built once when the class is initialized. It ends
        /// with SupportMailAddress, and its leading spaces and "\n" breaks shape the dialog text.
        /// </summary>
        internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n" +
"   Please close Excel and try to reinstall the add-in. \n\n" +
"   If this does not help, please contact us at: " + SupportMailAddress;

        private static string productCollectionHelpFileName = "help_cl.chm";
        public static string ProductCollectionHelpFilePath { get { return System.IO.Path.Combine(ProductDirectory, Consts.productCollectionHelpFileName); } }

        public const string SupportMailAddress = "support@ixnenex.com";
        public const string SupportProductNameInternal = "mergetables.net";
        /// <summary>
        /// Format strings: the support URI takes an add-in name and a version, and the mailto URI
        /// takes an address, a subject and a body, in that order.
        /// </summary>
        public const string SupportWebsiteRequestURI = "http://www.ixnenex.com/support/index.php?addin={0}&version={1}";
        public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
        
        /// <summary>
        /// Computed on every read by passing CollectionName and a fixed version string to
        /// adxOfficeUtils.GetNotSupportedVersionCollectionMessage.
        /// </summary>
        public static string msgNotSupportedVersion
        {
            get
            {
                string msg = string.Empty;
                msg = ObroVik.AddIns.Common.adxOfficeUtils.GetNotSupportedVersionCollectionMessage(CollectionName, "2013.2.0");
                
                return msg;
            }
        }
        /// <summary>
        /// {0} takes a product name and {1} a version number; the collection variant below has only
        /// one placeholder, for the version.
        /// </summary>
        public const string msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version." +
			"\n\r" +
			"\n\r" +
			"Please go to ixnenex.com website to check for updates or email to support@ixnenex.com.";

        public const string msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
            "\n\r" +
            "\n\r" +
            "Please go to ixnenex.com website to check for updates or email to support@ixnenex.com.";

        public const string BugReportSupportMail = "bug-report@ixnenex.com";

        /// <summary>
        /// A registry value name paired with a boolean default for the bug-report setting.
        /// </summary>
        public const string BugReportActivated_RegValue = "BugReport.Activated";
        public const bool BugReportActivated_Default = false;
        #endregion SupportStuff

        #region LicensingStuff
        /// <summary>
        /// There are two protected-sheet messages because the unprotect command sits under the
        /// Tools menu in older Excel and on the Review tab in the ribbon versions.
        /// </summary>
        public const string msgErrorProtectedSheet_Excel2000 = "You can not use the Merge cells with same values on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.";
        public const string msgErrorProtectedSheet_Excel2007 = "Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet.";

        /// <summary>
        /// The per-user hive, which the relative path in ProtKeyFullPath can be opened beneath.
        /// </summary>
        public static readonly RegistryKey ProtKeyRootKey = Registry.CurrentUser;

        /// <summary>
        /// A static field initializer, so it copies CollectionInfoPro.ProductUninstallCode once,
        /// when Consts is first initialized, and does not re-read it later.
        /// </summary>
        public static string ProductUninstallCode = ObroVik.AddIns.Common.XL.CollectionInfoPro.ProductUninstallCode;

        /// <summary>
        /// Only the reference is readonly; entries can still be added or changed. Looking up a
        /// boolean gives one letter, for example RegSuffixes[true] returns "R" and
        /// RegSuffixes[false] returns "T".
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>()
		{
			{ false, "T" },
			{ true, "R" },
		};
        #endregion LicensingStuff

		#region RegularStuff

        /// <summary>
        /// In a verbatim string the line break is part of the text, so the message contains
        /// whatever newline the source file uses, not an explicit "\n".
        /// </summary>
        public const string msgErrorWrongSelection = @"Merge cells with same values cannot process this selection!
Select a single cell within a data range and try again.";

        public const string msgWarningRangeContainsNOData = @"The Merge cells with same values cannot process the selected range.
Make sure the selection contains any data and try again.";

        public const string msgWarningRangeContainsPivotTable = @"The Merge cells with same values can not process the Pivot Table.
Please select any other table.";

        /// <summary>
        /// Uses HTML-style &lt;br&gt; and &lt;a&gt; tags in place of "\n". The doubled quotes in
        /// the verbatim part produce single quote marks around the {0} workbook name.
        /// </summary>
        public const string msgWarningCantProcessSharedWorkbook = @"Merge cells with same values can't process ""{0}"" workbook.<br>" +
                                                                  "Please stop sharing the workbook and try again.<br>" + 
                                                                  "You can <a href=\"http://www.ixnenex.com/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>";

        /// <summary>
        /// {0} takes the workbook name; the doubled quotes around it become single quote marks in
        /// the text.
        /// </summary>
        public const string msgWarningMultipleSheetsSelected = @"Multiple sheets are selected in workbook ""{0}"".
For correct work of the Merge cells with same values please ungroup sheets and run the add-in again.";

        #endregion RegularStuff

        #region TrialStuff
        public const string TestMerge = "TestMerge";
        public const string TestBranch = "Second test commit";
        public const string TestCommitFromBranch = "Second Test";

        /// <summary>
        /// The trial thresholds rise from 1 through 5 and 11 to a 30-day maximum; msgTrialInfo puts
        /// the remaining day count into {0}.
        /// </summary>
        public const int TRIAL_MIN_DAYS_LEFT = 1;
        public const int TRIAL_WARNING_DAYS_LEFT = 5;
        public const int TRIAL_NAGSCREEN_DAYS_PASSED = 11;
        public const int TRIAL_MAX_DAYS = 30;
        public const string msgTrialInfo = "Fully functional trial version: {0} days left";
        public const string msgTrialExpired = "Your trial period has expired.";
        /// <summary>
        /// The name used when no registration name is present.
        /// </summary>
        public const string UNREGISTERED_USER_NAME = "UNREGISTERED";

        public const string DEBUG_WINDOW_CAPTION = "";
        public const string msgStatusBarActionInProgress = "Processing...";
        /// <summary>
        /// {0} takes a column count.
        /// </summary>
        public const string msgTotalKeyColumnsInfoLineFormat = "TOTAL - {0} Columns";
        #endregion TrialStuff

        /// <summary>
        /// These give names to boolean arguments: two pairs of true and false values, followed by a
        /// default delay in milliseconds.
        /// </summary>
        internal const bool ReturnFirstCell = true;
        internal const bool OnlyFirstCell_False = false;
        internal const bool SelectCurrentRegion = true;
        internal const bool SkipSelectCurrentRegion = false;
        internal const int millisecondsDelayBetweenMouseClickAndSelectionChangeDefault = 300;

        #region MergeCellsWithSameValues
        public const string msgProgressText = "Calculating...";
        /// <summary>
        /// Several of these messages contain "\n", so they wrap onto a second line in the dialog.
        /// </summary>
        public const string msgSumAllColorsEmptyResult = "Please select a range that contains numerical data \nor choose the Count function";
        public const string msgSumAllColorsNoData = "Please select a range with data";
        public const string msgSumOneColorRangeWithoutData = "Please select a range with data";
        public const string msgSumOneColorNoDataForColor = "The selected range doesn't contain the color you picked.";
        public const string msgSumOneColorNoPicker = "Please, pick any cell with color.";
        public const string msgPickerToolTip = "Click on this icon to pick any cell or text color in your table";

        public const string msgEditingCell = "Please make sure you are not editing a cell before starting the add-in.";

        #endregion MergeCellsWithSameValues

        #region FindAndMergeData
        public const string msgPromptDialogSelectRangeForTotals = "Select a range for calculation.";
        public const string msgPromptDialogSelectDestinationRange = "Select the top left cell for the results.";
        public const string msgPromptDialogSelectRangeForColor = "Select a cell with the right color";
        /// <summary>
        /// The master-table rule asks for one contiguous block and at least two data rows, while
        /// the lookup-table rule below asks only for one contiguous block.
        /// </summary>
        public const string msgWarningRangeIsNotValid = @"The Master Table is not valid!
It must contain one block of contiguous cells and at least two data rows.";
        public const string msgWarningSecondRangeIsNotValid = @"The Lookup Table is not valid!
It must contain one block of contiguous cells.";
        public const string msgWarningSecondRangeIsFiltered = @"For correct work of the Merge cells with same values, your Lookup Table should be unfiltered.
Please reset your filter and try again.";
        public const string msgWarningRangesIntersected = "Master and Lookup tables must not overlap!";
        public const string msgWarningFirstRangeHasOutline = "You cannot use the Merge cells with same values when the \"Master Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";
        public const string msgWarningSecondRangeHasOutline = "You cannot use the Merge cells with same values when the \"Lookup Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";
        public const string msgWarningFirstRangeContainsMergedCells = "You cannot use the Merge cells with same values when the \"Master Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.";
        public const string msgWarningSecondRangeContainsMergedCells = "You cannot use the Merge cells with same values when the \"Lookup Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.";
        public const string msgWarningSecondRangeDataMayBeShifted = "Some cells in the Lookup Table may be shifted after merging.\nPlease move the Lookup Table to another worksheet or workbook and run the add-in again.";
        public const string msgWariningNonEmptyCellsAfterMasterTable = "The Merge cells with same values has found non-empty cell(s) on the Master Table worksheet, but outside of your master table.\nSome cells may be shifted after merging.\n\nWould you like to continue?";
        public const string msgWarningDataBelowTableFound = "Merge cells with same values has found data below your Master table. To prevent data corruption, no new rows will be added to your main table.\nWould you like to continue?";
        public const string msgWarningCantProcessWorkbookInOldFormat = "Merge cells with same values can't process \"{0}\" workbook that is created in an earlier version of Excel(97-2003).\n\nTo process this workbook, please:\n- Close the wizard;\n- Use File->Info->Convert in Excel menu to convert the workbook;\n- Run the wizard again.";
        public const string msgWarningRange1NoColumnsSelected = "Please select at least one column for comparison.";
        public const string msgWarningRange1FillColumnName = "You must select a column to match from the Lookup Table.";
        public const string msgWarningRange2NoColumnsSelected = "You must select at least one column from the Lookup Table.";
        public const string msgWarningRange2FillColumnName = "You must select a column name from the Master Table for each \"Update values in\" action.";

        public const string msgNoMatchedRowsFound = "No matching rows were found.";
        /// <summary>
        /// {0} is the number of matched rows and {1} the total, with counts filled in by the
        /// caller.
        /// </summary>
        public const string msgMatchedRowsFound = "{0} of {1} matching rows were found.";
        public const string msgMatchedRowsFound_ColumnsUpdated = "{0} columns were updated.";
        public const string msgMatchedRowsFound_ColumnsInserted = "{0} columns were inserted.";
        public const string msgNewRowsAdded = "{0} new rows were added.";
        /// <summary>
        /// The status column takes this header, and each row gets one of the four markers that
        /// follow.
        /// </summary>
        public const string StatusColumnHeaderTitle = "MTW Status";
        public const string StatusColumnMarker_NonMatchingRow = "Non-matching";
        public const string StatusColumnMarker_MatchingRow = "Matching";
        public const string StatusColumnMarker_MatchingUpdatedRow = "Matching and updated";
        public const string StatusColumnMarker_NewRow = "New row";
        /// <summary>
        /// Display names for the column choices and per-column actions; NoneColumnName carries
        /// dashes so it reads apart from a real column header.
        /// </summary>
        public const string NoneColumnName = "- None -";
        public const string ActionName_None = "None";
        public const string ActionName_AddToTheEnd = "Add to the end";
        public const string ActionName_UpdateValues = "Update values in";
        public const string ActionName_MatchWith = "Match with";
        /// <summary>
        /// {0} takes the sheet name; the text points the user to Ctrl+End, which jumps to the last
        /// used cell.
        /// </summary>
        public const string msgErrorCannotInsertColumns = "Merge cells with same values has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).";
        /// <summary>
        /// A verbatim two-line message that states the limit of 254 characters in its own text.
        /// </summary>
        public const string msgWarningTooManyKeyColumns = @"The total number of characters in one or more cells of the matching columns
exceeds the maximum limit of 254.";
        public const string msgWarningSelectValidRange = "Please select the valid range.";
        public const string msgWarningSelectValidFirstRange = "Please select the valid first range.";
        public const string msgWarningSelectValidSecondRange = "Please select the valid second range.";

        public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";

        public const string urlTrimSpacesAddIn = "http://www.ixnenex.com/excel-trim-spaces/";

        /// <summary>
        /// {0} takes error detail shown inside parentheses, between the "\n\r" line breaks.
        /// </summary>
        public const string msgErrorCopyWorksheet = "Sorry, it is not possible to create a backup copy of the current worksheet.\n\r( {0} )\n\rDo you want to continue anyway?";
        #endregion FindAndMergeData

        #region DuplicateRemoval
        /// <summary>
        /// In each Excel version the ignore-spaces limit is half the normal key-column limit (80
        /// and 40, 400 and 200), and the newer version's limits are five times the older ones.
        /// </summary>
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;
        public const string msgTooManykeyColumnsCaption = "Too many columns selected for comparison";
        /// <summary>
        /// Uses HTML-style bold and font tags; {0} takes the selected column count, {1} the limit
        /// and {2} how many columns to uncheck.
        /// </summary>
        public const string msgTooManykeyColumnsWarning = "You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison,"
            + " while Merge cells with same values can process only"
            + " <b><font color=clHighlight>{1}</font></b>."
            + "<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.";
        #endregion DuplicateRemoval

        /// <summary>
        /// {0} takes the sheet name and {1} one of the three menu paths below, which give the
        /// location of the option for each Excel version.
        /// </summary>
        public const string msgWorksheetOptionTransitionExpEval = "The Merge cells with same values can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2003 = "Tools->Options->Transition";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2007 = "Excel Options->Advanced->Lotus compatibility Settings";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2010 = "File->Options->Advanced->Lotus compatibility Settings";

        #region Step wizard forms
        /// <summary>
        /// A tab character; when it joins key column values, "a" plus "bc" stays distinct from "ab"
        /// plus "c" as long as no value contains a tab.
        /// </summary>
        public const string KEYCOLUMN_SEPARATOR = "\t";
        /// <summary>
        /// In Windows Forms button text, the ampersand makes the next letter the keyboard access
        /// key, so this shows as "Close" with C underlined.
        /// </summary>
        public const string CloseButtonText = "&Close";
        public const string StopButtonText = "Stop";
        public const string RunButtonText = "Run";

        /// <summary>
        /// {0} and {1} are joined with a colon and a space; the final-step title fixes the second
        /// part as "Final step".
        /// </summary>
        public const string msgStepWindowTitle = "{0}: {1}";
        public const string msgFinalStepWindowTitle = "{0}: Final step";
        #endregion Step wizard forms

        internal const string msgIsRunAutomation = "Sorry, the add-in cannot be run because Excel was started from a different program.";

        public const int MinWidth = 350;
        public const int ProgressCellCount = 1000;

        /// <summary>
        /// These are static fields rather than constants, so code in the assembly can reassign them
        /// at runtime.
        /// </summary>
        internal static string msgPleaseSelectRange = "Please select range";
        internal static string msgInvalidRange = "Please select a valid range!";
        /// <summary>
        /// The apostrophes in these two messages are typographic right single quotes, not ASCII
        /// apostrophes.
        /// </summary>
        internal static string msgNoFontColor = "The selected range doesn’t contain cells with this font color.";
        internal static string msgNoBackgroundColor = "The selected range doesn’t contain cells with this background color.";
        internal static string toolTipSearchIn = "Press F4 to display a simple dialog box that will help you select the range needed.";
    }
}
