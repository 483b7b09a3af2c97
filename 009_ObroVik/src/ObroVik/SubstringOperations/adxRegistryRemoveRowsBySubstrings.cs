/*
 * Keeps the remove-rows-by-substrings options in the registry: each property reads or writes one
 * named value under the key from OptionsKey, so every get and set goes straight to the registry
 * and nothing is cached.
 */
using System;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using Microsoft.Win32;
namespace ObroVik.SubstringOperations
{
    #region Store User Settings

    public class adxRegistryRemoveRowsBySubstrings
    {
        #region User Settings
        public static string OptionsKey
        {
            get
            {
                // The key is rebuilt on every access from the product name and the user-settings
                // registry name strings.
                return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(
                            SubstringOperations.Localization.strings.ProductNameRemoveSubstrings, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }
        //properties
        public bool checkBoxCaseSensitive
        {
            // Falls back to false when no value is stored.
            get { return adxRegSettings.RegGetBoolValue(OptionsKey, "checkBoxCaseSensitive", false); }
            set { adxRegSettings.RegSetBoolValue(OptionsKey, "checkBoxCaseSensitive", value); }
        }
        public bool BackupChecked
        {
            // Falls back to true when no value is stored.
            get { return adxRegSettings.RegGetBoolValue(OptionsKey, "backupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(OptionsKey, "backupChecked", value); }
        }
        public AutoBackupActions BackupAction
        {
            // The enum is stored as an Int32 and cast back on read; an unset value yields
            // AutoBackup.DefaultAutoBackupAction.
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(OptionsKey, "backupAction", (Int32)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(OptionsKey, "backupAction", (Int32)value); }
        }

        #endregion
    }

    #endregion
}
