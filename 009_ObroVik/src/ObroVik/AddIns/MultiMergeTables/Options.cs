/*
 * Holds the merge options as one shared instance that reads its values from the registry when
 * first created and writes them back later. The private constructor runs Load once, when the
 * static field is initialized. Load first assigns a built-in default to each property, then
 * replaces each value it reads from the registry under AddinManager.OptionsKey, passing the
 * current value as the fallback for a missing entry. Save writes the same value names back. The
 * finalizer calls Save, so property changes are stored when the instance is finalized or when Save
 * is called directly.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.MultiMergeTables;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.MultiMergeTables
{
    [ComVisible(false)]
    internal class Options
    {
        internal bool BackupChecked { get; set; }
        /// <summary>
        /// Stored in the registry as its integer enum value.
        /// </summary>
        internal AdxControls.AutoBackupActions BackupAction { get; set; }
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
        internal bool FirstStart { get; set; }
        internal bool BackupWarning { get; set; }
        internal bool CheckForUpdatesAtStartup { get; set; }
        internal bool UpdateWhenOkClicked { get; set; }
        internal bool CheckOnlyRelease { get; set; }
        internal string CultureName { get; set; }
        /// <summary>
        /// Highlight colors, persisted as 32-bit ARGB integers rather than by name.
        /// </summary>
        internal Color UpdatedValuesColor { get; set; }
        internal Color AdditionalRowsColor { get; set; }

        /// <summary>
        /// Private, so the static field below holds the only instance; constructing it loads the
        /// settings at once.
        /// </summary>
        private Options()
        {
            Load();
        }

        /// <summary>
        /// The static initializer creates the instance, and with it reads the registry, before
        /// Instance can return it.
        /// </summary>
        static Options instance = new Options();
        internal static Options Instance
        {
            get { return Options.instance; }
        }

        /// <summary>
        /// Persists the current values through Save when the garbage collector finalizes the
        /// instance. Since the static field keeps it reachable, that is no earlier than when the
        /// application domain shuts down.
        /// </summary>
        ~Options()
        {
            Save();
        }

        /// <summary>
        /// Calling Load again resets the properties to the defaults below and then to any stored
        /// registry values, so unsaved changes to them are lost.
        /// </summary>
        public void Load()
        {
            // load default values:
            CaseSensitiveMatch = false; //Default for case sensitive matching
            // These defaults apply on a first run or for any value name missing from the registry.
            BackupChecked = true;
            BackupAction = AutoBackup.DefaultAutoBackupAction;
            MasterTableHasHeader = true;
            LookupTableHasHeader = true;
            AddNewRowsToTheEnd = true;
            AddDuplicateRows = false;
            AddDuplicateRowsToTheEnd = false;
            AddStatusColumn = true;
            UpdateOnlyEmptyCells = false;
            UpdateIfLookupContainsData = false;
            SetColorOfUpdatedCells = true;
            SetColorForAdditionalRows = true;
            AllUpdatingColumnsWarning = true;
            CaseSensitiveMatch = false;
            BackupWarning = true;
            // FirstStart defaults to true, so it reads as true until a false value has been saved.
            FirstStart = true;
            CheckForUpdatesAtStartup = true;
            UpdateWhenOkClicked = false;
            UpdatedValuesColor = Color.SkyBlue;
            AdditionalRowsColor = Color.SkyBlue;
            // CheckOnlyRelease has no default here, so its registry fallback is its current value,
            // which is false on first load.
            CultureName = "en-US";

            // read values from Registry:

            this.BackupChecked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", this.BackupChecked);
            // The integer is cast straight to the enum. C# accepts any integer in this cast, so a
            // stored number outside the defined members becomes an undefined enum value rather
            // than an error.
            this.BackupAction = (AdxControls.AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)AutoBackup.DefaultAutoBackupAction);
            this.AddNewRowsToTheEnd = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddNewRowsToTheEnd", this.AddNewRowsToTheEnd);
            this.AddDuplicateRows = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddDuplicateRows", this.AddDuplicateRows);
            this.AddDuplicateRowsToTheEnd = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddDuplicateRowsToTheEnd", this.AddDuplicateRowsToTheEnd);
            this.AddStatusColumn = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", this.AddStatusColumn);
            this.UpdateOnlyEmptyCells = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateOnlyEmptyCells", this.UpdateOnlyEmptyCells);
            this.UpdateIfLookupContainsData = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateIfLookupContainsData", this.UpdateIfLookupContainsData);
            this.SetColorOfUpdatedCells = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SetColorOfUpdatedCells", this.SetColorOfUpdatedCells);
            this.SetColorForAdditionalRows = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SetColorForAdditionalRows", this.SetColorForAdditionalRows);
            this.AllUpdatingColumnsWarning = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AllUpdatingColumnsWarning", this.AllUpdatingColumnsWarning);
            this.CaseSensitiveMatch = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CaseSensitiveMatch", this.CaseSensitiveMatch);
            this.BackupWarning = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupWarning", this.BackupWarning);
            this.FirstStart = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", this.FirstStart);
            // The fallback is the default color's ARGB value. For example, SkyBlue is 0xFF87CEEB,
            // stored as the signed int -7876885, and FromArgb rebuilds it with alpha 255.
            this.UpdatedValuesColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "UpdatedValuesColor", this.UpdatedValuesColor.ToArgb()));
            this.AdditionalRowsColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "AdditionalRowsColor", this.AdditionalRowsColor.ToArgb()));

            this.CheckForUpdatesAtStartup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", this.CheckForUpdatesAtStartup);
            this.UpdateWhenOkClicked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", this.UpdateWhenOkClicked);
            this.CheckOnlyRelease = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", this.CheckOnlyRelease);
            // A missing value leaves CultureName at en-US.
            this.CultureName = adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "CultureName", this.CultureName);
        }

        /// <summary>
        /// Writes every value name that Load reads, with the same spelling. Renaming one on only
        /// one side would make the next Load fall back to its default.
        /// </summary>
        public void Save()
        {
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", this.BackupChecked);
            // Stored as the enum's underlying integer, matching the cast in Load.
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)this.BackupAction);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddNewRowsToTheEnd", this.AddNewRowsToTheEnd);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddDuplicateRows", this.AddDuplicateRows);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddDuplicateRowsToTheEnd", this.AddDuplicateRowsToTheEnd);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", this.AddStatusColumn);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateOnlyEmptyCells", this.UpdateOnlyEmptyCells);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateIfLookupContainsData", this.UpdateIfLookupContainsData);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SetColorOfUpdatedCells", this.SetColorOfUpdatedCells);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SetColorForAdditionalRows", this.SetColorForAdditionalRows);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AllUpdatingColumnsWarning", this.AllUpdatingColumnsWarning);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CaseSensitiveMatch", this.CaseSensitiveMatch);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupWarning", this.BackupWarning);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", this.FirstStart);
            // ToArgb packs alpha, red, green and blue into one int, so named and custom colors are
            // stored the same way.
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "UpdatedValuesColor", this.UpdatedValuesColor.ToArgb());
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "AdditionalRowsColor", this.AdditionalRowsColor.ToArgb());

            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", this.CheckForUpdatesAtStartup);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", this.UpdateWhenOkClicked);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", this.CheckOnlyRelease);
            adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "CultureName", this.CultureName);
        }
    }
}
