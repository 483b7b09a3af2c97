/*
 * Reads and writes the sensitivity level as an integer registry value under an options key built
 * from product and settings names, passing 2 as the fallback when reading.
 */
using ObroVik.FuzzyDuplicateFinder.Localization;
using ObroVik.AddIns.Common;

namespace ObroVik.FuzzyDuplicateFinder
{

    [System.Runtime.InteropServices.ComVisible(false)]
    public static class adxRegistrySSC
    {
        /// <summary>
        /// The key path is rebuilt on every access and is not cached.
        /// </summary>
        private static string optionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(ui.ProductNameSSCShort, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        public static int SensitivityLevel
        {
            get
            {
                return adxRegSettings.RegGetIntValue(optionsKey, "sensitivityLevel", 2);
            }
            set
            {
                adxRegSettings.RegSetIntValue(optionsKey, "sensitivityLevel", value);
            }
        }
    }
}
