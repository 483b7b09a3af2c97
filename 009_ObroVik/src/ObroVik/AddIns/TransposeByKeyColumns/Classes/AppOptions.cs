/*
 * Holds the tool's option flags, backup choice and value delimiters, and persists them as named
 * values under AddinManager.OptionsKey through adxRegSettings. The constructor assigns defaults
 * and then calls Load, so a new instance reflects the stored settings. Save writes the current
 * properties back under the same names. Delimiters travel as strings: Load turns stored text into
 * ValueDelimiter objects, while Save stores the last delimiter's display value and only those user
 * delimiters not found in the built-in Consts.ValueDelimiters list.
 */
namespace ObroVik.AddIns.TransposeByKeyColumns.Classes {
    #region using

    using ObroVik.AddIns;
    using ObroVik.AddIns.AdxControls;
    using ObroVik.AddIns.Common;
    using System.Collections.Generic;
    using System.Linq;
    using Consts = ObroVik.AddIns.TransposeByKeyColumns.Consts; // the tool's own, not Regex Tools' ObroVik.AddIns.Consts

    #endregion

    /// <summary>
    /// Setters change only memory. Callers must call Save for a change to persist;
    /// DoNotShowMessageArgumentsLimit is the exception.
    /// </summary>
    internal class AppOptions {
        public AppOptions() {
            AlwaysAskAboutBackup = true;
            BackupChecked = true;
            BackupAction = AutoBackup.DefaultAutoBackupAction;

            IgnoreEmptyValues = false;
            MergeUniqueValues = false;
            MergeNonEmptyValues = true;
            LastDelimiter = Defaults.LastDelimiter;
            RemoveDuplicates = false;
            ColumnsNonEmptyValues = false;
            // Load runs last, so each value assigned above is replaced by the stored value or by
            // the fallback argument Load passes, which matches these defaults. VisibleOnly gets
            // its value only from Load.
            Load();
        }

        public bool AlwaysAskAboutBackup { get; set; }

        public bool BackupChecked { get; set; }

        public bool VisibleOnly { get; set; }

        public AutoBackupActions BackupAction { get; set; }

        public bool IgnoreEmptyValues { get; set; }

        public bool MergeUniqueValues { get; set; }
        public bool MergeNonEmptyValues { get; set; }

        public bool RemoveDuplicates { get; set; }

        public bool ColumnsNonEmptyValues { get; set; }

        /// <summary>
        /// Unlike the other settings, this one is read from or written to the registry on every
        /// access, and Load and Save do not touch it.
        /// </summary>
        public static bool DoNotShowMessageArgumentsLimit {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DoNotShowMessageArgumentsLimit", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DoNotShowMessageArgumentsLimit", value); }
        }

        /// <summary>
        /// Builds the list Save stores under "UserDelimiters2". Built-in delimiters are dropped,
        /// the rest are turned into display text, and a repeated display string is kept once, in
        /// first-seen order. Example: two user delimiters whose display forms are equal yield a
        /// single entry.
        /// </summary>
        public string[] RegUserDelimiters {
            get {
                List<string> currentDelimitersCaption = new List<string>();
                for (int i = 0; i < userValueDelimiters.Length; i++) {
                    if (!TransposeByKeyColumns.Consts.ValueDelimiters.Contains(userValueDelimiters[i])) {
                        string delimiterDisplayValue = ValueDelimiter.ReplaceSpecificTextSymbolsToDisplay(userValueDelimiters[i].DisplayValue);
                        if (!currentDelimitersCaption.Contains(delimiterDisplayValue))
                            currentDelimitersCaption.Add(delimiterDisplayValue);
                    }
                }
                return currentDelimitersCaption.ToArray();
            }
        }

        ValueDelimiter[] userValueDelimiters;
        /// <summary>
        /// The getter returns a new deduplicated copy on each call, using ValueDelimiter equality;
        /// the setter stores the given array as is.
        /// </summary>
        public ValueDelimiter[] UserValueDelimiters {
            get {
                return userValueDelimiters.Distinct().ToArray();
            }
            set {
                this.userValueDelimiters = value;
            }
        }

        ValueDelimiter lastDelimiter;
        public ValueDelimiter LastDelimiter {
            get {
                // Falls back to the first built-in delimiter when none is set, so Save can read
                // DisplayValue without a null check.
                if (lastDelimiter == null)
                    return Defaults.LastDelimiter;
                return lastDelimiter;
            }
            set {
                lastDelimiter = value;
            }
        }

        private static class Defaults {
            public const bool AlwaysAskAboutBackup = true;
            public const bool BackupChecked = true;
            public const bool IgnoreExtraSpaces = true;
            public const bool IgnoreEmptyValues = false;
            public const bool MergeUniqueValues = false;
            public const bool MergeNonEmptyValues = true;
            /// <summary>
            /// A static field rather than a const, because a const cannot hold a ValueDelimiter; it
            /// is the first entry of the built-in list.
            /// </summary>
            public static ValueDelimiter LastDelimiter = TransposeByKeyColumns.Consts.ValueDelimiters[0];
            public const bool RemoveDuplicates = false;
            public const bool ColumnsNonEmptyValues = false;
            public const bool VisibleOnly = true;
        }

        public void Load() {
            AlwaysAskAboutBackup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", true);
            BackupChecked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", true);
            BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)AutoBackup.DefaultAutoBackupAction);
            VisibleOnly = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "VisibleOnly", true);

            IgnoreEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", false);
            MergeUniqueValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeUniqueValues", false);
            RemoveDuplicates = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "RemoveDuplicates", false);
            MergeNonEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeNonEmptyValues", true);
            ColumnsNonEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ColumnsNonEmptyValues", false);
            // The fallback is the default's process text, while Save writes a display value.
            // Converting to display symbols here lets the match below accept either form.
            string lastDelimiter = adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "LastDelimiter2", Defaults.LastDelimiter.ProcessCellText);
            lastDelimiter = ValueDelimiter.ReplaceSpecificTextSymbolsToDisplay(lastDelimiter);

            string[] userDelimiters = adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "UserDelimiters2", new string[0]);
            List<ValueDelimiter> userDelimitersL = new List<ValueDelimiter>();
            for (int i = 0; i < userDelimiters.Length; i++) {
                // Both the process text and the display text come from the same stored string. A
                // delimiter equal to one already collected is added only once.
                string delimiterProcessText = ValueDelimiter.ReplaceSpecificDisplaySymbolsToText(userDelimiters[i]);
                string delimiterDisplayValue = ValueDelimiter.ReplaceSpecificTextSymbolsToDisplay(userDelimiters[i]);
                ValueDelimiter delimiter = new ValueDelimiter(delimiterProcessText, delimiterDisplayValue, 0, true, AggregateFunction.NONE, false);
                if (!userDelimitersL.Contains(delimiter))
                    userDelimitersL.Add(delimiter);
            }
            userValueDelimiters = userDelimitersL.ToArray();

            ValueDelimiter selectedDelimiter = null;
            // The loop does not stop at the first match. If several built-in delimiters match by
            // display or process text, the last one in the list wins.
            foreach (ValueDelimiter d in TransposeByKeyColumns.Consts.ValueDelimiters) {
                if (d.DisplayValue == lastDelimiter || d.ProcessCellText == lastDelimiter)
                    selectedDelimiter = d;
            }
            if (selectedDelimiter != null)
                LastDelimiter = selectedDelimiter;
            else
                LastDelimiter = ValueDelimiter.ParseDelimiters(lastDelimiter, false);
        }
        public void Save() {

            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", AlwaysAskAboutBackup);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", BackupChecked);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)BackupAction);

            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", IgnoreEmptyValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeUniqueValues", MergeUniqueValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "RemoveDuplicates", RemoveDuplicates);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeNonEmptyValues", MergeNonEmptyValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ColumnsNonEmptyValues", ColumnsNonEmptyValues);
            // Stored as display text; Load converts it back to display symbols and matches it
            // against the built-ins.
            adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "LastDelimiter2", LastDelimiter.DisplayValue);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "VisibleOnly", VisibleOnly);

            // Only custom delimiters are written here; built-in ones always come from
            // Consts.ValueDelimiters.
            if (RegUserDelimiters != null)
                adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "UserDelimiters2", RegUserDelimiters);
        }
    }
}
