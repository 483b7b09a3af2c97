/*
 * Stores the combine-rows options in the add-in's registry options key. The constructor assigns
 * defaults and then calls Load, which reads each value, passing the default as the fallback
 * argument; Save writes the values back under the same names. Delimiters are stored as strings:
 * "LastDelimiter2" holds one and "UserDelimiters2" holds the user delimiters that are not among
 * Consts.ValueDelimiters. Load rebuilds ValueDelimiter objects from those strings. The file also
 * declares a warning type that passes its message to the add-in's Excel warning base.
 */
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.AdxDlgSelectRange;
using ObroVik.AddIns.XL.Dialogs;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    /// <summary>
    /// Warning type that only forwards its message to EAdxExcelAddinWarning.
    /// </summary>
    [ComVisible(false)]
    public class EDRETooManyKeyColumnsWarning : ObroVik.AddIns.XL.EAdxExcelAddinWarning
    {
        public EDRETooManyKeyColumnsWarning(string message) : base(message) { }
    }

    [ComVisible(false)]
    class AppOptions
    {
        public bool AlwaysAskAboutBackup { get; set; }
        public bool BackupChecked { get; set; }
        public AutoBackupActions BackupAction { get; set; }

        public bool IgnoreEmptyValues { get; set; }
        public bool CaseSensitiveKey { get; set; }
        public bool MergeUniqueValues { get; set; }
        public bool MergeNonEmptyValues { get; set; }
        public ValueDelimiter[] UserValueDelimiters { get; set; }
        public ValueDelimiter LastDelimiter { get; set; }
        public KeepRowsMode KeepRows { get; set; }
        public bool SortMerged { get; set; }


        /// <summary>
        /// Recomputed on every read. It relies on UserValueDelimiters having been set, which Load
        /// does.
        /// </summary>
        public string[] RegUserDelimiters => GetRegUserDelimiters();
        private string[] GetRegUserDelimiters()
        {
            // Keeps the order of UserValueDelimiters and skips any delimiter equal to a built-in
            // one.
            List<string> list = new List<string>();
            for (int i = 0; i < UserValueDelimiters.Length; i++)
                if (!Consts.ValueDelimiters.Contains(UserValueDelimiters[i]))
                {
                    string StringOfDisplay = ActionColumnsTab.ReplaceSpecificTextSymbolsToDisplay(UserValueDelimiters[i].DisplayValue);
                    // Two delimiters can produce the same display text, so duplicates are dropped
                    // by their display string rather than by the delimiter object.
                    if (!list.Contains(StringOfDisplay))
                        list.Add(StringOfDisplay);
                }
                    

            return list.ToArray();
        }

        /// <summary>
        /// LastDelimiter is a static field rather than a const because ValueDelimiter is not a
        /// constant type. It defaults to the first built-in delimiter.
        /// </summary>
        private static class Defaults
        {
            public const bool AlwaysAskAboutBackup = true;
            public const bool BackupChecked = true;

            public const bool IgnoreExtraSpaces = true;
            public const bool IgnoreEmptyValues = false;
            public const bool CaseSensitiveKey = false;
            public const bool MergeUniqueValues = false;
            public const bool MergeNonEmptyValues = false;
            public static ValueDelimiter LastDelimiter = Consts.ValueDelimiters[0];
            public const KeepRowsMode KeepRows = KeepRowsMode.KeepFirstRowsData;
            public const bool SortMerged = false;
        }

        /// <summary>
        /// Defaults are assigned first, so every property has a value even before Load runs.
        /// UserValueDelimiters gets its value only inside Load.
        /// </summary>
        public AppOptions()
        {
            AlwaysAskAboutBackup = Defaults.AlwaysAskAboutBackup;
            BackupChecked = Defaults.BackupChecked;
            BackupAction = AutoBackup.DefaultAutoBackupAction;

            IgnoreEmptyValues = Defaults.IgnoreEmptyValues;
            CaseSensitiveKey = Defaults.CaseSensitiveKey;
            MergeUniqueValues = Defaults.MergeUniqueValues;
            MergeNonEmptyValues = Defaults.MergeNonEmptyValues;
            LastDelimiter = Defaults.LastDelimiter;
            KeepRows = Defaults.KeepRows;
            SortMerged = Defaults.SortMerged;

            Load();
        }

        public void Load()
        {
            AlwaysAskAboutBackup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", Defaults.AlwaysAskAboutBackup);
            BackupChecked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", Defaults.BackupChecked);
            BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)AutoBackup.DefaultAutoBackupAction);

            IgnoreEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", Defaults.IgnoreEmptyValues);
            CaseSensitiveKey = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CaseSensitiveKey", Defaults.CaseSensitiveKey);
            MergeUniqueValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeUniqueValues", Defaults.MergeUniqueValues);
            MergeNonEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeNonEmptyValues", Defaults.MergeNonEmptyValues);
            // The fallback is the default's ProcessCellText, but Save writes DisplayValue. The
            // loop below therefore compares against both forms.
            string lastUsedDelimiter = adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "LastDelimiter2", Defaults.LastDelimiter.ProcessCellText);
            lastUsedDelimiter = ActionColumnsTab.ReplaceSpecificTextSymbolsToDisplay(lastUsedDelimiter);
            int keepRows = adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "KeepRows", (int)Defaults.KeepRows);
            // Folds the stored integer into 0 or 1. A stored 2 becomes 0 and a stored 3 becomes 1.
            KeepRows = (KeepRowsMode)(keepRows % 2);
            SortMerged = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SortMerged", Defaults.SortMerged);

            // An empty array when nothing is stored, so the loop then builds no user delimiters.
            string[] ExcessDelimiters = adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "UserDelimiters2", new string[] { });
            List<ValueDelimiter> _UserValueDelimiters = new List<ValueDelimiter>();
            for (int i = 0; i < ExcessDelimiters.Length; i++)
            {
                // Each stored string yields both a processing form and a display form. The
                // remaining constructor arguments are fixed for user delimiters.
                string processCellText = ActionColumnsTab.ReplaceSpecificDisplaySymbolsToText(ExcessDelimiters[i]);
                string displayValue = ActionColumnsTab.ReplaceSpecificTextSymbolsToDisplay(ExcessDelimiters[i]);
                ValueDelimiter valueDelimiter = new ValueDelimiter(processCellText, displayValue, 0, true,  AggregateFunction.NONE, false);
                // Contains here and Distinct below both filter duplicates by ValueDelimiter's own
                // equality.
                if (!_UserValueDelimiters.Contains(valueDelimiter))
                    _UserValueDelimiters.Add(valueDelimiter);
            }
            UserValueDelimiters = _UserValueDelimiters.Distinct().ToArray();

            ValueDelimiter onlyThisDelimiter = null;

            // The loop does not break, so if several built-ins match, the last one wins.
            foreach (var key in Consts.ValueDelimiters)
                if (key.DisplayValue == lastUsedDelimiter || key.ProcessCellText == lastUsedDelimiter)
                    onlyThisDelimiter = key;
            // When no built-in matches, the string is parsed into a new ValueDelimiter instead.
            if (onlyThisDelimiter != null) LastDelimiter = onlyThisDelimiter;
            else LastDelimiter = ActionColumnsTab.parseDelimiters(lastUsedDelimiter, false);
        }

        public void Save()
        {
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", AlwaysAskAboutBackup);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", BackupChecked);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)BackupAction);

            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", IgnoreEmptyValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CaseSensitiveKey", CaseSensitiveKey);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeUniqueValues", MergeUniqueValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeNonEmptyValues", MergeNonEmptyValues);
            // Saved in display form; Load accepts either form when matching built-ins.
            adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "LastDelimiter2", LastDelimiter.DisplayValue);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "KeepRows", (int)KeepRows);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SortMerged", SortMerged);

            // The property getter runs twice here, building the list once for the null check and
            // once for the write.
            if (RegUserDelimiters != null) adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "UserDelimiters2", RegUserDelimiters);
        }
    }
}
