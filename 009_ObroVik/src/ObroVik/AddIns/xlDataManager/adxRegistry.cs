/*
 * Exposes the add-in's saved options as typed properties, each one a thin pass-through to
 * adxRegSettings under the single key AddinManager.OptionsKey. Each getter except PanelVisible
 * calls a RegGet helper with a value name and a default, and the matching setter calls the RegSet
 * helper with the same name. Nothing is cached here, so a read after a write goes back to the
 * store. The class has no fields, so every instance shares its state only through that key and
 * sees the same values. Booleans, integers, enum values kept as integers, single strings and
 * string arrays each use their own helper pair.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// ComVisible(false) keeps this type out of the COM type library even if the assembly is
    /// COM-visible. The class has no constructor logic and no fields, so creating several instances
    /// is cheap and they all read and write the same stored values.
    /// </summary>
    [ComVisible(false)]
    public class adxRegistry
    {
        /// <summary>
        /// With nothing stored yet, the getter returns the default true, and it keeps returning
        /// true until a caller writes false. This value is kept under "FirstStart", which is
        /// separate from "chFirstStart" further down, so the two can differ.
        /// </summary>
        public bool FirstStart
        {
            // The third argument is the fallback used when no value exists under this name.
            // Changing it changes what a fresh install sees, but it does not change values that
            // are already stored.
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
        }

        /// <summary>
        /// The default is true, so the setting reads as on until something writes false under
        /// "Enable".
        /// </summary>
        public bool Enable
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "Enable", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "Enable", value); }
        }

        /// <summary>
        /// This setting and TurnOffScreenUpdating both default to false, unlike most booleans here.
        /// They stay off until explicitly written, and each has its own value name, so setting one
        /// leaves the other alone.
        /// </summary>
        public bool TurnOffDisableActiveWindow
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "TurnOffDisableActiveWindow", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TurnOffDisableActiveWindow", value); }
        }

        public bool TurnOffScreenUpdating
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "TurnOffScreenUpdating", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TurnOffScreenUpdating", value); }
        }

        /// <summary>
        /// This is the first of seven booleans, through cbBorders, that all default to true. Each
        /// is read and written under its own name, so clearing one does not affect the others, and
        /// nothing here requires at least one of them to stay true.
        /// </summary>
        public bool cbNumberFormat
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbNumberFormat", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbNumberFormat", value); }
        }

        public bool cbAligment
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbAligment", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbAligment", value); }
        }

        public bool cbFont
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbFont", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbFont", value); }
        }

        public bool cbBackgroundColor
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbBackgroundColor", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbBackgroundColor", value); }
        }

        public bool cbTextColor
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbTextColor", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbTextColor", value); }
        }

        public bool cbConditional
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbConditional", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbConditional", value); }
        }

        public bool cbBorders
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbBorders", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbBorders", value); }
        }

        /// <summary>
        /// The stored name begins with a lower-case letter, while the property name is capitalized.
        /// The getter and setter must keep the identical string, or reads will stop seeing what
        /// writes stored.
        /// </summary>
        public bool ClearFormattingBackupChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "clearFormattingBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "clearFormattingBackupChecked", value); }
        }

        /// <summary>
        /// The enum is stored as a plain Int32. Writing stores (Int32)value, and reading casts the
        /// integer back. The cast does not check membership, so a stored integer with no matching
        /// AutoBackupActions member comes back as that raw numeric value. When nothing is stored,
        /// the fallback is AutoBackup.DefaultAutoBackupAction.
        /// </summary>
        public AutoBackupActions ClearFormattingBackupAction
        {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "clearFormattingBackupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "clearFormattingBackupAction", (Int32)value); }
        }

        /// <summary>
        /// A single string whose default is string.Empty, so an unset value reads as an empty
        /// string rather than null. It is kept separately from cbAddTextItems, and nothing here
        /// keeps the two consistent.
        /// </summary>
        public string cbAddText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbAddText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbAddText", value); }
        }

        /// <summary>
        /// The default passed for string arrays is null, not an empty array. Callers should check
        /// for null before enumerating or indexing the result when nothing has been saved.
        /// </summary>
        public string[] cbAddTextItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbAddTextItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbAddTextItems", value); }
        }

        /// <summary>
        /// A raw integer with default 0. No range check happens here, so any Int32 written is
        /// stored and read back unchanged.
        /// </summary>
        public Int32 addTextPosition
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "addTextPosition", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "addTextPosition", value); }
        }
        /// <summary>
        /// This pair, like cbAfterText and cbAfterTextItems below, stores one current string
        /// (default empty) and one array (default null) under separate names.
        /// </summary>
        public string cbBeforeText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbBeforeText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbBeforeText", value); }
        }
        public string[] cbBeforeTextItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbBeforeTextItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbBeforeTextItems", value); }
        }
        public string cbAfterText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbAfterText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbAfterText", value); }
        }
        public string[] cbAfterTextItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbAfterTextItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbAfterTextItems", value); }
        }
        /// <summary>
        /// The default is 3, unlike most integers in this class, which default to 0 or 1. A fresh
        /// install reads 3 here even though cbAfterChar further down reads 0.
        /// </summary>
        public Int32 edAfterChar
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edAfterChar", 3); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edAfterChar", value); }
        }
        /// <summary>
        /// The default is true, so this option is on until it is turned off and stored.
        /// </summary>
        public bool cbTextCellsOnly
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbTextCellsOnly", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbTextCellsOnly", value); }
        }
        /// <summary>
        /// Case sensitivity defaults to false here. The other CaseSensitive settings in this class
        /// default to false as well.
        /// </summary>
        public bool AddTextCaseSensitiveChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "addTextCaseSensitiveChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "addTextCaseSensitiveChecked", value); }
        }
        /// <summary>
        /// The default is true, so blanks are treated as skipped until a false value is stored.
        /// </summary>
        public bool cbSkipBlanks
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbSkipBlanks", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbSkipBlanks", value); }
        }
        /// <summary>
        /// This is a different value name from edAfterChar, with default 0 instead of 3. The two
        /// are stored and read independently.
        /// </summary>
        public Int32 cbAfterChar
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "cbAfterChar", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "cbAfterChar", value); }
        }
        /// <summary>
        /// The AlwaysAskAboutFormulas settings default to true. A prompt flag stays on until a
        /// caller writes false to this exact name.
        /// </summary>
        public bool AlwaysAskAboutFormulasAddText
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasAddText", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasAddText", value); }
        }
        /// <summary>
        /// The backup flag defaults to true, and the matching action below is stored as an integer
        /// under a separate name.
        /// </summary>
        public bool AddTextBackupChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "addTextBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "addTextBackupChecked", value); }
        }

        /// <summary>
        /// The value is stored as an Int32 and cast back on read, with no validation. It falls back
        /// to AutoBackup.DefaultAutoBackupAction when unset.
        /// </summary>
        public AutoBackupActions AddTextBackupAction
        {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "addTextBackupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "addTextBackupAction", (Int32)value); }
        }

        /// <summary>
        /// A raw integer with default 0 and no range check in this class. Valid values are whatever
        /// the readers of this property accept.
        /// </summary>
        public Int32 splitMethod
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "splitMethod", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "splitMethod", value); }
        }

        /// <summary>
        /// Comma, space and semicolon default to true. Line break, custom and treat default to
        /// false. Each is stored independently, so any combination, including all false, can be
        /// saved.
        /// </summary>
        public bool cbComma
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbComma", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbComma", value); }
        }
        public bool cbSpace
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbSpace", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbSpace", value); }
        }
        public bool cbSemicolon
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbSemicolon", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbSemicolon", value); }
        }
        public bool cbLineBreak
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbLineBreak", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbLineBreak", value); }
        }
        public bool cbCustom
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbCustom", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbCustom", value); }
        }
        public bool cbTreat
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbTreat", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbTreat", value); }
        }
        /// <summary>
        /// The custom text and its array pair are kept under two names. Like the other pairs in
        /// this class, the string defaults to empty and the array to null.
        /// </summary>
        public string cbCustomText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbCustomText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbCustomText", value); }
        }
        public string[] cbCustomTextItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbCustomTextItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbCustomTextItems", value); }
        }
        /// <summary>
        /// This pair uses the same two-name pattern. Writing the single string does not update the
        /// array, and writing the array does not update the string.
        /// </summary>
        public string cbEnterDelimiters
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbEnterDelimiters", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbEnterDelimiters", value); }
        }
        public string[] cbEnterDelimitersItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbEnterDelimitersItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbEnterDelimitersItems", value); }
        }
        /// <summary>
        /// This array has no matching single-string property in this class. It defaults to null
        /// when nothing is stored.
        /// </summary>
        public string[] edStrings
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "edStrings", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "edStrings", value); }
        }

        /// <summary>
        /// This setting and the three that follow are four separate integers, each with default 0.
        /// Writing one leaves the others unchanged, and nothing here ties the by-characters,
        /// by-mask and by-strings values to splitDirectionMethod.
        /// </summary>
        public Int32 splitDirectionMethod
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "splitDirectionMethod", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "splitDirectionMethod", value); }
        }
        public Int32 splitDirectionMethodByCharacters
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "splitDirectionMethodByCharacters", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "splitDirectionMethodByCharacters", value); }
        }
        public Int32 splitDirectionMethodByMask
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "splitDirectionMethodByMask", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "splitDirectionMethodByMask", value); }
        }
        public Int32 splitDirectionMethodByStrings
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "splitDirectionMethodByStrings", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "splitDirectionMethodByStrings", value); }
        }
        /// <summary>
        /// The backup flag defaults to true, and case sensitivity defaults to false. These two are
        /// stored under lower-case-initial names that must match exactly between getter and setter.
        /// </summary>
        public bool SplitTextBackupChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "splitTextBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "splitTextBackupChecked", value); }
        }
        public bool SplitTextCaseSensitiveChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "splitTextCaseSensitiveChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "splitTextCaseSensitiveChecked", value); }
        }
        /// <summary>
        /// The value is stored as an Int32 and cast to AutoBackupActions on read, unvalidated. Its
        /// default is AutoBackup.DefaultAutoBackupAction.
        /// </summary>
        public AutoBackupActions SplitTextBackupAction
        {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "splitTextBackupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "splitTextBackupAction", (Int32)value); }
        }
        /// <summary>
        /// Three flags cover characters and three cover strings. In each group the main flag and
        /// the "AtTheBeginning" flag default to false, while "AtTheEnd" defaults to true. Nothing
        /// here makes the beginning and end flags exclusive, so both can be stored as true.
        /// </summary>
        public bool KeepDelimitersChars
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "KeepDelimitersChars", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "KeepDelimitersChars", value); }
        }
        public bool KeepDelimitersAtTheBeginningChars
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheBeginningChars", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheBeginningChars", value); }
        }
        public bool KeepDelimitersAtTheEndChars
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheEndChars", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheEndChars", value); }
        }
        public bool KeepDelimitersStrings
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "KeepDelimitersStrings", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "KeepDelimitersStrings", value); }
        }
        public bool KeepDelimitersAtTheBeginningStrings
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheBeginningStrings", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheBeginningStrings", value); }
        }
        public bool KeepDelimitersAtTheEndStrings
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheEndStrings", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "KeepDelimitersAtTheEndStrings", value); }
        }

        /// <summary>
        /// Two independent case-sensitivity flags, both defaulting to false. They are stored under
        /// separate names, so one can be on while the other is off.
        /// </summary>
        public bool removeCharactersCaseSensitive
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "removeCharactersCaseSensitive", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "removeCharactersCaseSensitive", value); }
        }
        public bool removeCharactersByPositionCaseSensitive
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "removeCharactersByPositionCaseSensitive", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "removeCharactersByPositionCaseSensitive", value); }
        }
        /// <summary>
        /// Three method selectors, stored as raw integers with default 0. None is range-checked
        /// here.
        /// </summary>
        public Int32 removeCharactersMethod
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "removeCharactersMethod", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "removeCharactersMethod", value); }
        }
        public Int32 removeCharactersAndSubstringsMethod
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "removeCharactersAndSubstringsMethod", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "removeCharactersAndSubstringsMethod", value); }
        }
        public Int32 removeCharactersByPositionMethod
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "removeCharactersByPositionMethod", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "removeCharactersByPositionMethod", value); }
        }
        /// <summary>
        /// The stored name is "cbCustomCharactersItems" for the array, which is a different entry
        /// from "cbCustomCharacters" further down. The two arrays are read and written separately.
        /// </summary>
        public string cbCustomCharactersText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbCustomCharactersText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbCustomCharactersText", value); }
        }
        public string[] cbCustomCharactersItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbCustomCharactersItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbCustomCharactersItems", value); }
        }
        /// <summary>
        /// Each Text or Items pair from here through cbLastDelimiterRemoveItems follows the same
        /// rule: the string defaults to string.Empty, the array defaults to null, and the two are
        /// kept under separate names.
        /// </summary>
        public string cbSubstringText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbSubstringText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbSubstringText", value); }
        }
        public string[] cbSubstringTextItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbSubstringTextItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbSubstringTextItems", value); }
        }
        public string cbBeforeTextRemoveText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbBeforeTextRemoveText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbBeforeTextRemoveText", value); }
        }
        public string[] cbBeforeTextRemoveItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbBeforeTextRemoveItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbBeforeTextRemoveItems", value); }
        }
        public string cbAfterTextRemoveText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbAfterTextRemoveText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbAfterTextRemoveText", value); }
        }
        public string[] cbAfterTextRemoveItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbAfterTextRemoveItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbAfterTextRemoveItems", value); }
        }
        public string cbFirstDelimiterRemoveText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbFirstDelimiterRemoveText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbFirstDelimiterRemoveText", value); }
        }
        public string[] cbFirstDelimiterRemoveItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbFirstDelimiterRemoveItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbFirstDelimiterRemoveItems", value); }
        }
        public string cbLastDelimiterRemoveText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbLastDelimiterRemoveText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbLastDelimiterRemoveText", value); }
        }
        public string[] cbLastDelimiterRemoveItems
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbLastDelimiterRemoveItems", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbLastDelimiterRemoveItems", value); }
        }
        /// <summary>
        /// A raw integer with default 0.
        /// </summary>
        public Int32 cbSets
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "cbSets", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "cbSets", value); }
        }
        /// <summary>
        /// This integer and the next three default to 1 rather than 0, so a fresh install reads 1
        /// for each. No lower or upper bound is applied when values are written.
        /// </summary>
        public Int32 edFirst
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edFirst", 1); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edFirst", value); }
        }
        public Int32 edLast
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edLast", 1); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edLast", value); }
        }
        public Int32 edDelete
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edDelete", 1); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edDelete", value); }
        }
        public Int32 edDeletePosition
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edDeletePosition", 1); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edDeletePosition", value); }
        }
        /// <summary>
        /// Defaults to true. Its action is stored separately as RemoveCharactersBackupAction
        /// further down.
        /// </summary>
        public bool RemoveCharactersBackupChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "removeCharactersBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "removeCharactersBackupChecked", value); }
        }
        /// <summary>
        /// A raw integer with default 0, stored under "addTextProcess" next to the remove settings.
        /// Where it sits in the class has no effect on storage.
        /// </summary>
        public Int32 addTextProcess
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "addTextProcess", 0); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "addTextProcess", value); }
        }
        /// <summary>
        /// The six DisplayedText flags from here through SplitTexDisplayedTextChecked all default
        /// to true. Each value name is used exactly as written, so the getter and setter strings
        /// must stay identical.
        /// </summary>
        public bool RemoveCharactersDisplayedTextChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "removeCharactersDisplayedTextChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "removeCharactersDisplayedTextChecked", value); }
        }
        public bool RemoveCharactersByPositionDisplayedTextChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "removeCharactersByPositionDisplayedTextChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "removeCharactersByPositionDisplayedTextChecked", value); }
        }
        public bool ConvertTextDisplayedTextChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "convertTextDisplayedTextChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "convertTextDisplayedTextChecked", value); }
        }
        public bool ChangeCaseDisplayedTextChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "changeCaseDisplayedTextChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "changeCaseDisplayedTextChecked", value); }
        }
        public bool TrimSpacesDisplayedTextChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "trimSpacesDisplayedTextChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "trimSpacesDisplayedTextChecked", value); }
        }
        public bool SplitTexDisplayedTextChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "splitTexDisplayedTextChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "splitTexDisplayedTextChecked", value); }
        }
        /// <summary>
        /// The value is stored as an integer and cast back without validation. It falls back to
        /// AutoBackup.DefaultAutoBackupAction.
        /// </summary>
        public AutoBackupActions RemoveCharactersBackupAction
        {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "removeCharactersBackupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "removeCharactersBackupAction", (Int32)value); }
        }
        /// <summary>
        /// The default is true. The stored name matches the property name character for character.
        /// </summary>
        public bool RemoveAllSubstrinsIncludingDelimiters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "RemoveAllSubstrinsIncludingDelimiters", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "RemoveAllSubstrinsIncludingDelimiters", value); }
        }
        /// <summary>
        /// These three prompt flags default to true and are independent, so turning off the prompt
        /// for one operation leaves the others on.
        /// </summary>
        public bool AlwaysAskAboutFormulasRemoveCharacters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasRemoveCharacters", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasRemoveCharacters", value); }
        }
        public bool AlwaysAskAboutFormulasRemoveByPosition
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasRemoveByPosition", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasRemoveByPosition", value); }
        }

        public bool AlwaysAskAboutFormulasTrimSpaces
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasTrimSpaces", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasTrimSpaces", value); }
        }

        /// <summary>
        /// Trimming leading and trailing spaces defaults to true. Trimming spaces between words and
        /// removing the non-breaking space default to false. Each is stored separately.
        /// </summary>
        public bool chTrimTrailingLeadingSpaces
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chTrimTrailingLeadingSpaces", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chTrimTrailingLeadingSpaces", value); }
        }

        public bool chTrimSpacesBetween
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chTrimSpacesBetween", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chTrimSpacesBetween", value); }
        }

        public bool chRemoveNbsp
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chRemoveNbsp", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chRemoveNbsp", value); }
        }

        /// <summary>
        /// Text-to-number defaults to true. The symbol conversions and the diacritics flag below
        /// default to false.
        /// </summary>
        public bool chTextToNumber
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chTextToNumber", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chTextToNumber", value); }
        }

        public bool chCharSetToSymbol
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chCharSetToSymbol", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chCharSetToSymbol", value); }
        }

        public bool chCarriageReturnToSymbol
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chCarriageReturnToSymbol", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chCarriageReturnToSymbol", value); }
        }

        public bool chNonBreakingSpaceToSymbol
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chNonBreakingSpaceToSymbol", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chNonBreakingSpaceToSymbol", value); }
        }

        public bool chDiactrics
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chDiactrics", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chDiactrics", value); }
        }

        /// <summary>
        /// Upper defaults to true, while Lower, Proper and the capitalize flag default to false.
        /// This class does not keep them exclusive: writing one does not clear the others, so more
        /// than one can be stored as true.
        /// </summary>
        public bool chChangeCaseUpper
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chChangeCaseUpper", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chChangeCaseUpper", value); }
        }

        public bool chChangeCaseLower
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chChangeCaseLower", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chChangeCaseLower", value); }
        }

        public bool chChangeCaseProper
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chChangeCaseProper", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chChangeCaseProper", value); }
        }

        public bool chChCapitalizeEachCell
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chChCapitalizeEachCell", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chChCapitalizeEachCell", value); }
        }

        public bool AlwaysAskAboutFormulasChangeCase
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasChangeCase", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasChangeCase", value); }
        }

        /// <summary>
        /// Removing non-printing characters defaults to true. The digit, letter, symbol and custom
        /// removal flags that follow default to false.
        /// </summary>
        public bool chRemoveNonPrintingCharacters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chRemoveNonPrintingCharacters", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chRemoveNonPrintingCharacters", value); }
        }

        public bool chRemoveDigitalCharacters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chRemoveDigitalCharacters", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chRemoveDigitalCharacters", value); }
        }

        public bool chRemoveLetterCharacters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chRemoveLetterCharacters", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chRemoveLetterCharacters", value); }
        }

        public bool chRemoveSymbolCharacters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chRemoveSymbolCharacters", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chRemoveSymbolCharacters", value); }
        }

        public bool chRemoveCustomCharacters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chRemoveCustomCharacters", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chRemoveCustomCharacters", value); }
        }

        /// <summary>
        /// The property is named cbCharSetText, but its value is kept under "cbCharSetText2". A
        /// search for the property name will not find the stored entry, and editing the string here
        /// would make reads fall back to string.Empty for values already saved under the current
        /// name.
        /// </summary>
        public string cbCharSetText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbCharSetText2", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbCharSetText2", value); }
        }

        /// <summary>
        /// The value is kept under "cbCharSet2", not "cbCharSet". It defaults to null like the
        /// other arrays.
        /// </summary>
        public string[] cbCharSet
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbCharSet2", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbCharSet2", value); }
        }

        /// <summary>
        /// This single string has no array partner in this class. It defaults to string.Empty.
        /// </summary>
        public string cbToCharSetText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbToCharSetText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbToCharSetText", value); }
        }

        /// <summary>
        /// The value name matches the property name here, while cbChar2 below is stored under
        /// "cbChar22".
        /// </summary>
        public string[] cbChar1
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbChar1", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbChar1", value); }
        }

        /// <summary>
        /// The value is kept under "cbChar22". The getter and setter share that string, so it must
        /// change in both places or not at all.
        /// </summary>
        public string[] cbChar2
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbChar22", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbChar22", value); }
        }

        /// <summary>
        /// The default passed is null rather than string.Empty, unlike most single strings in this
        /// class. Callers should be ready for a null result when nothing has been saved.
        /// </summary>
        public string cbChar2Text
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbChar2Text", null); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbChar2Text", value); }
        }

        /// <summary>
        /// The array defaults to null. Its partner string below also passes null as its default.
        /// </summary>
        public string[] cbCharNonbreakingSpace
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbCharNonbreakingSpace", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbCharNonbreakingSpace", value); }
        }

        /// <summary>
        /// Null is the fallback here, as for cbChar2Text, so this property can read as null instead
        /// of an empty string.
        /// </summary>
        public string cbCharNonbreakingSpaceText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbCharNonbreakingSpaceText", null); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbCharNonbreakingSpaceText", value); }
        }

        /// <summary>
        /// This entry is separate from "cbCustomCharactersItems", so the two arrays can hold
        /// different contents.
        /// </summary>
        public string[] cbCustomCharacters
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbCustomCharacters", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbCustomCharacters", value); }
        }

        /// <summary>
        /// The current case string defaults to empty and the array of cases defaults to null. The
        /// two are stored under separate names.
        /// </summary>
        public string cbCase
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbCase", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbCase", value); }
        }

        public string[] cbCases
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbCases", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbCases", value); }
        }

        /// <summary>
        /// Nothing is stored for this property. The getter returns false on every read, and the
        /// setter discards what it receives, so writing true has no lasting effect.
        /// </summary>
        public bool PanelVisible
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// This prompt flag defaults to true.
        /// </summary>
        public bool AlwaysAskAboutInsertUDFFormulasCountCharacters
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutInsertUDFFormulasCountCharacters", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutInsertUDFFormulasCountCharacters", value); }
        }

        /// <summary>
        /// Four numbered prompt flags, through AlwaysAskAboutBackup4, each defaulting to true. Each
        /// is stored under its own name, so answering one leaves the other three unchanged.
        /// </summary>
        public bool AlwaysAskAboutBackup1
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup1", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup1", value); }
        }
        public bool AlwaysAskAboutBackup2
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup2", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup2", value); }
        }
        public bool AlwaysAskAboutBackup3
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup3", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup3", value); }
        }
        public bool AlwaysAskAboutBackup4
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup4", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup4", value); }
        }
        /// <summary>
        /// The backup flag defaults to true. The action is kept as an Int32 and cast to
        /// AutoBackupActions on read, falling back to AutoBackup.DefaultAutoBackupAction.
        /// </summary>
        public bool ChangeCaseBackupChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "changeCaseBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "changeCaseBackupChecked", value); }
        }

        public AutoBackupActions ChangeCaseBackupAction
        {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "changeCaseBackupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "changeCaseBackupAction", (Int32)value); }
        }

        /// <summary>
        /// Case sensitivity defaults to false, the backup flag to true and the formula prompt to
        /// true. All three are read and written independently.
        /// </summary>
        public bool ConvertTextCaseSensitiveChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "convertTextCaseSensitiveChecked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "convertTextCaseSensitiveChecked", value); }
        }
        public bool ConvertTextBackupChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "convertTextBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "convertTextBackupChecked", value); }
        }
        public bool AlwaysAskAboutFormulasConvertText
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasConvertText", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutFormulasConvertText", value); }
        }

        /// <summary>
        /// The value is stored as an integer and cast back unvalidated, with
        /// AutoBackup.DefaultAutoBackupAction as the fallback.
        /// </summary>
        public AutoBackupActions ConvertTextBackupAction
        {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "convertTextBackupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "convertTextBackupAction", (Int32)value); }
        }
        /// <summary>
        /// Both flags default to true. "chFirstStart" is a different entry from "FirstStart" near
        /// the top of the class.
        /// </summary>
        public bool chShowMessageFirstStart
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chShowMessageFirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chShowMessageFirstStart", value); }
        }
        public bool chFirstStart
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); }
        }
        /// <summary>
        /// Startup checking and release-only default to true, while UpdateWhenOkClicked defaults to
        /// false. These are three separate stored values.
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value); }
        }
        public bool UpdateWhenOkClicked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value); }
        }
        public bool CheckOnlyRelease
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value); }
        }
        /// <summary>
        /// The backup flag defaults to true. Its action is stored as an integer under
        /// "trimSpacesBackupAction".
        /// </summary>
        public bool TrimSpacesBackupChecked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "trimSpacesBackupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "trimSpacesBackupChecked", value); }
        }

        public AutoBackupActions TrimSpacesBackupAction
        {
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "trimSpacesBackupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "trimSpacesBackupAction", (Int32)value); }
        }

        /// <summary>
        /// RemoveExtraLB defaults to true and RemoveAllLB to false. Nothing here stops both from
        /// being stored as true, so code that reads them decides which one wins.
        /// </summary>
        public bool RemoveExtraLB
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "removeExtraLB", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "removeExtraLB", value); }
        }
        public bool RemoveAllLB
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "removeAllLB", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "removeAllLB", value); }
        }
    }
}
