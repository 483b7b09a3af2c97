/*
 * Holds the add-in's update and backup settings and keeps them as named values under the shared
 * options registry key. Construction assigns starting values, then calls Load, which overwrites
 * those properties with what is stored, or with the matching Defaults entry when nothing is. Save
 * writes the same properties back, so a Load after a Save returns the saved values.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlSumByColor
{
    /// <summary>
    /// ComVisible(false) keeps this type out of what the assembly exposes to COM, even if the
    /// assembly as a whole is COM-visible.
    /// </summary>
    [ComVisible(false)]
    class AppOptions
    {
        public bool WorkseetBackupCopy { get; set; }
        public bool AlwaysAskAboutBackup { get; set; }
        public bool ChangeUpdatedValuesColor { get; set; }
        public Color UpdatedValuesColor { get; set; }
        public bool UpdateWithNonEmptyValues { get; set; }
        public bool UpdateOnlyEmptyMasterTableValues { get; set; }
        public bool InsertUpdateStatusColumn { get; set; }
        public bool ClearColorOfNonUpdatedCells { get; set; }
        public bool AddNewRowsToTheEnd { get; set; }
        public bool ProcessFilteredRowsOnly { get; set; }

        /// <summary>
        /// Load assigns all nine properties set below, so these values are overwritten as soon as
        /// it completes. To change what a fresh install gets, edit Defaults rather than this
        /// constructor.
        /// </summary>
        public AppOptions()
        {
            AlwaysAskAboutBackup = true;
            WorkseetBackupCopy = true;
            ChangeUpdatedValuesColor = false;
            UpdatedValuesColor = Defaults.UpdatedValuesColor;
            UpdateWithNonEmptyValues = false;
            UpdateOnlyEmptyMasterTableValues = false;
            InsertUpdateStatusColumn = true;
            ClearColorOfNonUpdatedCells = false;
            AddNewRowsToTheEnd = true;

            Load();
        }

        public void Load()
        {
            // Value names come from nameof, so renaming a property also renames its registry
            // value. Previously saved settings would then no longer be found and would fall back
            // to Defaults.
            AlwaysAskAboutBackup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(AlwaysAskAboutBackup), Defaults.AlwaysAskAboutBackup);
            WorkseetBackupCopy = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(WorkseetBackupCopy), Defaults.WorkseetBackupCopy);
            ChangeUpdatedValuesColor = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(ChangeUpdatedValuesColor), Defaults.ChangeUpdatedValuesColor);
            // The color is stored as one ARGB int. An opaque color has alpha 255 in its top byte,
            // so the stored int is negative, and FromArgb rebuilds the color from it.
            UpdatedValuesColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, nameof(UpdatedValuesColor), Defaults.UpdatedValuesColor.ToArgb()));
            UpdateWithNonEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(UpdateWithNonEmptyValues), Defaults.UpdateWithNonEmptyValues);
            UpdateOnlyEmptyMasterTableValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(UpdateOnlyEmptyMasterTableValues), Defaults.UpdateOnlyEmptyMasterTableValues);
            InsertUpdateStatusColumn = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(InsertUpdateStatusColumn), Defaults.InsertUpdateStatusColumn);
            ClearColorOfNonUpdatedCells = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(ClearColorOfNonUpdatedCells), Defaults.ClearColorOfNonUpdatedCells);
            AddNewRowsToTheEnd = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, nameof(AddNewRowsToTheEnd), Defaults.AddNewRowsToTheEnd);
        }

        /// <summary>
        /// Writes the key and value names that Load reads. A name changed in one method but not the
        /// other would save a setting that is never read back.
        /// </summary>
        public void Save()
        {
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(AlwaysAskAboutBackup), AlwaysAskAboutBackup);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(WorkseetBackupCopy), WorkseetBackupCopy);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(ChangeUpdatedValuesColor), ChangeUpdatedValuesColor);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, nameof(UpdatedValuesColor), UpdatedValuesColor.ToArgb());
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(UpdateWithNonEmptyValues), UpdateWithNonEmptyValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(UpdateOnlyEmptyMasterTableValues), UpdateOnlyEmptyMasterTableValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(InsertUpdateStatusColumn), InsertUpdateStatusColumn);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(ClearColorOfNonUpdatedCells), ClearColorOfNonUpdatedCells);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, nameof(AddNewRowsToTheEnd), AddNewRowsToTheEnd);
        }

        /// <summary>
        /// Fallback values that Load uses when the registry has no entry. UpdatedValuesColor is
        /// static readonly rather than const because Color is a struct, and C# allows const only
        /// for built-in types such as bool.
        /// </summary>
        static class Defaults
        {
            public const bool AlwaysAskAboutBackup = true;
            public const bool WorkseetBackupCopy = true;
            public const bool ChangeUpdatedValuesColor = false;
            public static readonly Color UpdatedValuesColor = Color.SkyBlue;
            public const bool UpdateWithNonEmptyValues = false;
            public const bool UpdateOnlyEmptyMasterTableValues = false;
            public const bool InsertUpdateStatusColumn = true;
            public const bool ClearColorOfNonUpdatedCells = false;
            public const bool AddNewRowsToTheEnd = true;
            public const bool IgnoreExtraSpaces = true;
        }
    }
}
