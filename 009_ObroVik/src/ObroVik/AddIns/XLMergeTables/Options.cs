/*
 * Holds the merge add-in's user settings in one shared instance and persists them through
 * Common.adxRegSettings under AddinManager.OptionsKey. The static field builds the single instance
 * on first use, and its private constructor calls Load, so Instance hands out values already read
 * back. Load first assigns built-in defaults, then overwrites each persisted setting with its
 * stored value, passing the default as the fallback. Save writes the same keys back, and the
 * finalizer calls Save, so changes are written when the object is finalized or whenever Save is
 * called directly.
 */
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.XLMergeTables;

namespace ObroVik.AddIns.XLMergeTables {
    /// <summary>
    /// Hidden from COM, so the settings object is reachable only from managed add-in code and never
    /// through Excel's COM side.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Options {
        internal bool BackupChecked { get; set; }

        /// <summary>
        /// Stored as its integer enum value, so Load casts the stored int back without checking
        /// that it names a defined member.
        /// </summary>
        internal AdxControls.AutoBackupActions BackupAction { get; set; }

        /// <summary>
        /// The two header flags get defaults in Load, but neither Load nor Save touches the store
        /// for them, so any change lasts only until the next Load.
        /// </summary>
        internal bool MasterTableHasHeader { get; set; }
        internal bool LookupTableHasHeader { get; set; }
        internal bool AddNewRowsToTheEnd { get; set; }
        internal bool AddDuplicateRows { get; set; }
        internal bool AddDuplicateRowsToTheEnd { get; set; }
        internal bool AddStatusColumn { get; set; }
        internal bool UpdateOnlyEmptyCells { get; set; }
        internal bool UpdateIfLookupContainsData { get; set; }

        internal bool SetColorOfUpdatedCells { get; set; }
        internal bool SetColorForAdditionalRows { get; set; }
        internal bool AllUpdatingColumnsWarning { get; set; }
        internal bool CaseSensitiveMatch { get; set; }
        internal bool BackupWarning { get; set; }
        internal bool FirstStart { get; set; }
        internal bool CheckForUpdatesAtStartup { get; set; }
        internal bool UpdateWhenOkClicked { get; set; }
        /// <summary>
        /// Load sets no default for this flag, so on the first Load its fallback is the bool
        /// default false. On later Load calls the fallback is whatever value it holds at that
        /// moment.
        /// </summary>
        internal bool CheckOnlyRelease { get; set; }

        internal string CultureName { get; set; }

        /// <summary>
        /// Both colors are persisted as the 32-bit ARGB int from ToArgb, with alpha in the top
        /// byte. A fully opaque color therefore is stored as a negative int, and FromArgb restores
        /// it exactly.
        /// </summary>
        internal System.Drawing.Color UpdatedValuesColor { get; set; }
        internal System.Drawing.Color AdditionalRowsColor { get; set; }

        /// <summary>
        /// Created during static initialization, so every caller shares the same object and its
        /// first use already triggers a Load.
        /// </summary>
        static Options instance = new Options();
        internal static Options Instance {
            get { 
                return Options.instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get options; reading defaults and stored values
        /// here means no caller sees unloaded fields.
        /// </summary>
        Options() {
            Load();
        }

        /// <summary>
        /// Runs only when the runtime finalizes the singleton, which for a static instance is
        /// normally at shutdown, so an explicit Save is the way to write changes at a known point.
        /// </summary>
        ~Options() {
            Save();
        }

        /// <summary>
        /// Calling this again discards unsaved edits. Each persisted key with a stored value takes
        /// that value, and one with no stored value falls back to the default assigned just above.
        /// </summary>
        public void Load() {
            // Detault options
            this.BackupChecked = true;
            // Reads the same default constant that the registry fallback on the BackupAction load
            // uses, so both paths agree when nothing is stored.
            this.BackupAction = Common.AutoBackup.DefaultAutoBackupAction;
            this.MasterTableHasHeader = true;
            this.LookupTableHasHeader = true;
            this.AddNewRowsToTheEnd = true;
            this.AddDuplicateRows = false;
            this.AddDuplicateRowsToTheEnd = false;
            this.AddStatusColumn = true;
            this.UpdateOnlyEmptyCells = false;
            this.UpdateIfLookupContainsData = false;
            this.SetColorOfUpdatedCells = true;
            this.SetColorForAdditionalRows = true;
            this.AllUpdatingColumnsWarning = true;
            this.CaseSensitiveMatch = false;
            this.BackupWarning = true;
            this.FirstStart = true;
            this.CheckForUpdatesAtStartup = true;
            this.UpdateWhenOkClicked = false;
            this.UpdatedValuesColor = System.Drawing.Color.SkyBlue;
            this.AdditionalRowsColor = System.Drawing.Color.SkyBlue;
            this.CultureName = "en-US";

            // Loading options from the registry
            this.BackupChecked = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", this.BackupChecked);
            // The fallback is the constant itself rather than the current property, which gives
            // the same result because the property was set to that constant above.
            this.BackupAction = (AdxControls.AutoBackupActions)Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)Common.AutoBackup.DefaultAutoBackupAction);
            this.AddNewRowsToTheEnd = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddNewRowsToTheEnd", this.AddNewRowsToTheEnd);
            this.AddDuplicateRows = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddDuplicateRows", this.AddDuplicateRows);
            this.AddDuplicateRowsToTheEnd = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddDuplicateRowsToTheEnd", this.AddDuplicateRowsToTheEnd);
            this.AddStatusColumn = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", this.AddStatusColumn);
            this.UpdateOnlyEmptyCells = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateOnlyEmptyCells", this.UpdateOnlyEmptyCells);
            this.UpdateIfLookupContainsData = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateIfLookupContainsData", this.UpdateIfLookupContainsData);
            this.SetColorOfUpdatedCells = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SetColorOfUpdatedCells", this.SetColorOfUpdatedCells);
            this.SetColorForAdditionalRows = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SetColorForAdditionalRows", this.SetColorForAdditionalRows);
            this.AllUpdatingColumnsWarning = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AllUpdatingColumnsWarning", this.AllUpdatingColumnsWarning);
            this.CaseSensitiveMatch = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CaseSensitiveMatch", this.CaseSensitiveMatch);
            this.BackupWarning = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupWarning", this.BackupWarning);
            this.FirstStart = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", this.FirstStart);
            // The fallback is SkyBlue's ARGB int, so with no stored value the color round-trips to
            // SkyBlue through ToArgb and FromArgb.
            this.UpdatedValuesColor = System.Drawing.Color.FromArgb(Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "UpdatedValuesColor", this.UpdatedValuesColor.ToArgb()));
            this.AdditionalRowsColor = System.Drawing.Color.FromArgb(Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "AdditionalRowsColor", this.AdditionalRowsColor.ToArgb()));
            this.CheckForUpdatesAtStartup = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", this.CheckForUpdatesAtStartup);
            this.UpdateWhenOkClicked = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", this.UpdateWhenOkClicked);
            this.CheckOnlyRelease = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", this.CheckOnlyRelease);
            // A stored string replaces "en-US" as is; this method does not check that it names a
            // valid culture.
            this.CultureName = Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "CultureName", this.CultureName);
        }

        // Saving options to the registry
        public void Save() {
            // Writes every key that Load reads, under the same names, so a Save followed by Load
            // restores these values. The two header flags are not among them.
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", this.BackupChecked);
            Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)this.BackupAction);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddNewRowsToTheEnd", this.AddNewRowsToTheEnd);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddDuplicateRows", this.AddDuplicateRows);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddDuplicateRowsToTheEnd", this.AddDuplicateRowsToTheEnd);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", this.AddStatusColumn);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateOnlyEmptyCells", this.UpdateOnlyEmptyCells);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateIfLookupContainsData", this.UpdateIfLookupContainsData);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SetColorOfUpdatedCells", this.SetColorOfUpdatedCells);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SetColorForAdditionalRows", this.SetColorForAdditionalRows);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AllUpdatingColumnsWarning", this.AllUpdatingColumnsWarning);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CaseSensitiveMatch", this.CaseSensitiveMatch);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupWarning", this.BackupWarning);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", this.FirstStart);
            // Writes the ARGB int form that the color reads in Load convert back with FromArgb, so
            // the two stay matched.
            Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "UpdatedValuesColor", this.UpdatedValuesColor.ToArgb());
            Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "AdditionalRowsColor", this.AdditionalRowsColor.ToArgb());
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", this.CheckForUpdatesAtStartup);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", this.UpdateWhenOkClicked);
            Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", this.CheckOnlyRelease);
            Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "CultureName", this.CultureName);
        }
    }
}
