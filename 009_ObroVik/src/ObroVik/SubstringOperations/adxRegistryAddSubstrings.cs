/*
 * Exposes two user options for the substring add-in as properties that read and write named values
 * under one shared options key through adxRegSettings. Every get or set calls adxRegSettings
 * directly, with no cached copy.
 */
using ObroVik.AddIns.Common;
using _TalraRen.Localization;
using ObroVik.SubstringOperations.Localization;

namespace ObroVik.SubstringOperations
{
    public class adxRegistryAddSubstrings
    {
        public static string OptionsKey
        {
            get
            {
                // Nothing is cached, so each property access rebuilds the key from the product
                // name and the user-settings name.
                return adxRegSettings.GetOptionsRegistryKey(ObroVik.SubstringOperations.Localization.strings.ProductNameRemoveSubstrings, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        public bool checkBoxCaseSensitive
        {
            get
            {
                // false is passed as the default value for this option.
                return adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxCaseSensitive", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxCaseSensitive", value);
            }
        }

        public int comboBoxPositionIndex
        {
            get
            {
                // 0 is passed as the default index.
                return adxRegSettings.RegGetIntValue(OptionsKey, "comboBoxPositionIndex", 0);
            }
            set
            {
                adxRegSettings.RegSetIntValue(OptionsKey, "comboBoxPositionIndex", value);
            }
        }
    }
}
