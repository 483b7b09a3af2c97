/*
 * Exposes add-in options as properties that read or write the registry under
 * AddinManager.OptionsKey on every access, with no caching in this class. Each getter returns its
 * default when the value is absent: false for cbInsertAsFormula and checkBoxUseXLookup, true for
 * frmExpand and BackupChecked, and AutoBackup.DefaultAutoBackupAction for BackupAction.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlAutoReplace {
    [ComVisible(false)]
    public class adxRegistry {

        public bool cbInsertAsFormula {
            get {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "cbInsertAsFormula", false);

            }
            set {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "cbInsertAsFormula", value);
            }
        }
        public bool frmExpand {
            get {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "frmExpand", true);

            }
            set {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "frmExpand", value);
            }
        }

        public bool checkBoxUseXLookup {
            get {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBoxUseXLookup", false);

            }
            set {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBoxUseXLookup", value);
            }
        }

        public bool BackupChecked {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "backupChecked", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "backupChecked", value); }
        }

        public AutoBackupActions BackupAction {
            // Stored as an int and cast back; a C# enum cast does not validate, so a stored number
            // with no matching AutoBackupActions member comes back as that raw value.
            get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "backupAction", (int)AutoBackup.DefaultAutoBackupAction); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "backupAction", (int)value); }
        }

    }
}
