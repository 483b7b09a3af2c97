/*
 * Exposes the extract-text tool's saved options as properties, each bound to one named value under
 * AddinManager.OptionsKey through adxRegSettings. The object holds no state of its own. Every get
 * calls a RegGet method and every set calls the matching RegSet method, so separate instances
 * share what is stored, and a set is seen by the next get. Booleans, strings, string arrays and
 * integers each use their own reader and writer pair, and each getter passes its own default
 * argument. Only the backup action converts its value, storing an int and casting it back to an
 * enum.
 */
#region Using directives

using System;
using System.Resources;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;   
using ObroVik.MSO;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlDataManager;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;

#endregion

namespace ObroVik.AddIns.xlDataManager {
    /// <summary>
    /// ComVisible(false) hides this class from COM. It has only the implicit parameterless
    /// constructor and no fields, so any caller can create one when it needs these options.
    /// </summary>
    [ComVisible(false)]
    public class adxExtractTextRegistry {

        /// <summary>
        /// Each read goes through adxRegSettings rather than a cached field, so reading a property
        /// in a loop repeats the lookup. The getter and setter repeat the value name as a literal
        /// and must keep it identical, or they would read and write different values.
        /// </summary>
        public bool FirstStart {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
        }

        /// <summary>
        /// Default arguments differ among the update options: CheckForUpdatesAtStartup and
        /// CheckOnlyRelease pass true, while UpdateWhenOkClicked passes false.
        /// </summary>
        public bool CheckForUpdatesAtStartup {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value); }
        }

        public bool UpdateWhenOkClicked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value); }
        }

        public bool CheckOnlyRelease {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value); }
        }

        /// <summary>
        /// The two panel-expansion flags pass opposite default arguments: the count-characters
        /// panel passes false and the extract-substring panel passes true.
        /// </summary>
        public bool exPanelCountCharactersExpanded {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "exPanelCountCharactersExpanded", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "exPanelCountCharactersExpanded", value); }
        }

        public bool exPanelExtractSubstringExpanded {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "exPanelExtractSubstringExpanded", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "exPanelExtractSubstringExpanded", value); }
        }

        /// <summary>
        /// String arrays are read with null as the default argument, so a caller that enumerates or
        /// indexes the result should check for null first. The setter writes whatever array it is
        /// given.
        /// </summary>
        public string[] cbFollowingCharactersItems {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbFollowingCharactersItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbFollowingCharactersItems", value); }
        }

        /// <summary>
        /// The combo text and its item array are stored under two separate value names and written
        /// independently, so saving one leaves the other as it was.
        /// </summary>
        public string cbFollowingCharactersText {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbFollowingCharactersText", String.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbFollowingCharactersText", value); }
        }

        public bool checkCountCharactersChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkCountCharactersChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkCountCharactersChecked", value); }
        }

        public bool checkCountTheFollowingCharactersChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkCountTheFollowingCharactersChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkCountTheFollowingCharactersChecked", value); }
        }

        public bool checkCountWordsChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkCountWordsChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkCountWordsChecked", value); }
        }

        /// <summary>
        /// This flag passes true as its default argument. The last-characters and
        /// extract-at-position flags below pass false.
        /// </summary>
        public bool checkFirstCharactersStartChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkFirstCharactersStartChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkFirstCharactersStartChecked", value); }
        }

        /// <summary>
        /// Integer setters here write the value as given with no range check, so zero or a negative
        /// count reaches storage unchanged. Any limit has to be enforced by the caller or by the
        /// code that uses the number.
        /// </summary>
        public int edFirstCharactersCount {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edFirstCharactersCount", 10); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edFirstCharactersCount", value); }
        }

        public bool checkLastCharactersStartChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkLastCharactersStartChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkLastCharactersStartChecked", value); }
        }

        public int edLastCharactersCount {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edLastCharactersCount", 10); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edLastCharactersCount", value); }
        }

        public bool checkExtractAtPositionStartChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkExtractAtPositionStartChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkExtractAtPositionStartChecked", value); }
        }

        /// <summary>
        /// Start position and count are stored as two independent values with default arguments 10
        /// and 25. Nothing in this class ties one to the other.
        /// </summary>
        public int edExtractAtPositionStarting {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edExtractAtPositionStarting", 10); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edExtractAtPositionStarting", value); }
        }

        public int edExtractAtPositionCount {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edExtractAtPositionCount", 25); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edExtractAtPositionCount", value); }
        }

        public bool checkExtractNumbersChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkExtractNumbersChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkExtractNumbersChecked", value); }
        }

        public bool checkExtractTextBetweenDelimitersChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkExtractTextBetweenDelimitersChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkExtractTextBetweenDelimitersChecked", value); }
        }

        /// <summary>
        /// The delimiter texts pass String.Empty as their default argument, unlike the delimiter
        /// item arrays, which pass null.
        /// </summary>
        public string comboBoxFirstDelimiterText {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "comboBoxFirstDelimiterText", String.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "comboBoxFirstDelimiterText", value); }
        }

        public string[] comboBoxFirstDelimiterItems {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "comboBoxFirstDelimiterItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "comboBoxFirstDelimiterItems", value); }
        }

        public string comboBoxLastDelimiterText {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "comboBoxLastDelimiterText", String.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "comboBoxLastDelimiterText", value); }
        }

        public string[] comboBoxLastDelimiterItems {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "comboBoxLastDelimiterItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "comboBoxLastDelimiterItems", value); }
        }

        public bool checkBoxIncludingDelimitersChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBoxIncludingDelimitersChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBoxIncludingDelimitersChecked", value); }
        }

        public bool ExtractTextCaseSensitiveChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ExtractTextCaseSensitiveChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ExtractTextCaseSensitiveChecked", value); }
        }

        public bool checkBeforeTextChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBeforeTextChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBeforeTextChecked", value); }
        }

        public string cbBeforeTextText {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbBeforeTextText", String.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbBeforeTextText", value); }
        }

        public string[] cbBeforeTextItems {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbBeforeTextItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbBeforeTextItems", value); }
        }

        public string cbAfterTextText {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbAfterTextText", String.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbAfterTextText", value); }
        }

        public bool checkAfterTextChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkAfterTextChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkAfterTextChecked", value); }
        }

        public string[] cbAfterTextItems {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbAfterTextItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbAfterTextItems", value); }
        }

        public bool checkInsertAsFormulaChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkInsertAsFormulaChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkInsertAsFormulaChecked", value); }
        }

        /// <summary>
        /// Case sensitivity for counting is stored apart from ExtractTextCaseSensitiveChecked, so
        /// the two options keep their own settings.
        /// </summary>
        public bool CountCharactersCaseSensitive {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CountCharactersCaseSensitive", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CountCharactersCaseSensitive", value); }
        }

        /// <summary>
        /// The stored value name starts with a lower-case letter although the property name does
        /// not. The string literal decides which value is read, so renaming the property is
        /// harmless, but changing the literal in only one of get or set would split reads from
        /// writes.
        /// </summary>
        public bool ExtractTextBackupChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "extractTextBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "extractTextBackupChecked", value); }
        }
        /// <summary>
        /// Stored as an int and cast back to AutoBackupActions on read. The default argument is
        /// AutoBackup.DefaultAutoBackupAction converted to int. A C# cast from int to an enum does
        /// not check that the number names a defined member, so a stored number outside
        /// AutoBackupActions comes back as an undefined enum value.
        /// </summary>
        public AutoBackupActions ExtractTextBackupAction {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "extractTextBackupAction", (int)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "extractTextBackupAction", (int)value); }
        }

        /// <summary>
        /// Read as a plain integer with 0 as the default argument. This class gives the number no
        /// meaning and does not check its range.
        /// </summary>
        public int extractTextProcess {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "extractTextProcess", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "extractTextProcess", value); }
        }
        /// <summary>
        /// Like the backup properties, the stored name begins with a lower-case letter. False is
        /// passed as the default argument.
        /// </summary>
        public bool HandleDisplayedTextExtract {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "handleDisplayedTextExtract", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "handleDisplayedTextExtract", value); }
        }
    }
}
