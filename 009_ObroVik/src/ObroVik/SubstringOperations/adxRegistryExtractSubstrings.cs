/*
 * Loads and saves one feature's options through the adxRegSettings helpers, with each property
 * getter and setter calling a helper directly and holding no field, so every access reads or
 * writes the store itself. The boolean options live under the key that OptionsKey builds, while
 * the string and string-array options live under AddinManager.OptionsKey, so the two groups are
 * kept under different keys. Because all state sits in that store, separate instances see the same
 * values and no call order is needed.
 */
namespace ObroVik.SubstringOperations
{
    public class adxRegistryExtractSubstrings
    {
        /// <summary>
        /// Rebuilt on every access from two localized strings, so each boolean getter or setter
        /// below recomputes the key before touching its value.
        /// </summary>
        static public string OptionsKey
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(global::ObroVik.SubstringOperations.Localization.strings.ProductNameExtractSubstrings, global::_TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }
        /// <summary>
        /// The stored value name matches the property name, and true is passed as the helper's
        /// default, as it is for the comma, space, semicolon and line-break flags that follow.
        /// </summary>
        public bool checkBoxRemoveWithDelimeters
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxRemoveWithDelimeters", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxRemoveWithDelimeters", value);
            }
        }
        public bool checkBoxComma
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxComma", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxComma", value);
            }
        }
        public bool checkBoxSpace
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxSpace", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxSpace", value);
            }
        }
        public bool checkBoxSemicolon
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxSemicolon", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxSemicolon", value);
            }
        }
        public bool checkBoxLineBreak
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxLineBreak", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxLineBreak", value);
            }
        }
        /// <summary>
        /// Unlike the four delimiter flags above, this one passes false as its default.
        /// </summary>
        public bool checkBoxCustom
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxCustom", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxCustom", value);
            }
        }
        /// <summary>
        /// From here on, the string and string-array settings use AddinManager.OptionsKey rather
        /// than this class's OptionsKey, so renaming or moving either key affects only one group.
        /// </summary>
        public string comboBoxCustomText
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "comboBoxCustomText", string.Empty);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "comboBoxCustomText", value);
            }
        }
        /// <summary>
        /// Null is passed as the default, so callers may get null back and should check before
        /// iterating the items.
        /// </summary>
        public string[] comboBoxCustomTextItems
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "comboBoxCustomTextItems", null);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "comboBoxCustomTextItems", value);
            }
        }
        public string comboBoxSplitWithText
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "comboBoxSplitWithText", string.Empty);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "comboBoxSplitWithText", value);
            }
        }
        public string[] comboBoxSplitWithItems
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "comboBoxSplitWithItems", null);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "comboBoxSplitWithItems", value);
            }

        }
	 

        /// <summary>
        /// Written with global:: qualification, but it calls the same helper under this class's
        /// OptionsKey, with false as the default.
        /// </summary>
        public bool checkBoxCaseSensitive
        {
            get
            {
                return global::ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxCaseSensitive", false);
            }

            set
            {
                global::ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxCaseSensitive", value);
            }
        }


        /// <summary>
        /// The stored value name is cbSeparatorList2, not the property name, so any code reading
        /// this setting by name must use that string or it will find nothing stored.
        /// </summary>
        public string[] cbSeparatorList
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbSeparatorList2", null);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbSeparatorList2", value);
            }
        }


        /// <summary>
        /// Stored as cbSeparatorValue2, with a semicolon passed as the default instead of the empty
        /// string that the other string settings use.
        /// </summary>
        public string cbSeparatorValue
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbSeparatorValue2", ";");
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbSeparatorValue2", value);
            }

        }
    }
}
