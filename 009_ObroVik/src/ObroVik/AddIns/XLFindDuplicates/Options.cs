/*
 * Holds the duplicate-search settings as one shared instance. Load reads each setting from the
 * given registry key, using a default for any value not stored there, and keeps that key so that
 * Save writes the current values back under it. Load has to run before Save, because Save has no
 * key until Load sets one. CaseSensitive is read from and written to the registry value named
 * "IgnoreCase" in both methods.
 */
using ObroVik.AddIns.Common;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ObroVik.AddIns.XLFindDuplicates {
	[ComVisible(false)]
	internal class Options  {
		/// <summary>
		/// The constructor is private, so this field is the only instance and every caller shares
		/// its settings.
		/// </summary>
		internal static readonly Options Instance = new Options();
		/// <summary>
		/// Set only by Load and reused by Save, so both methods work on the same registry key.
		/// </summary>
		private string regKey;
		internal bool BackupSheet { get; set; }
		/// <summary>
		/// Defines the method of search handling result
		/// </summary>
		internal SearchMode SearchMode { get; set; }
		/// <summary>
		/// Defines the method of duplicates handling result
		/// </summary>
		internal ResultAction ResultAction { get; set; }
		internal bool SameValues { get; set; }
		internal bool SameFormulas {	get; set; }
		internal bool SameColor { get; set; }
		internal bool SameFontColor { get; set; }
		internal bool CaseSensitive { get; set; }
		/// <summary>
		/// Count of rows to treat as headers; it is 0 when the registry holds no value.
		/// </summary>
		internal int HeaderRows { get; set; }
		internal bool SkipEmptyCells { get; set; }
		internal bool IgnoreExtraSpaces { get; set; }
		internal Color HighlightColor { get; set; }

		private Options() { }

		public void Load(string registryKey) {
			regKey = registryKey;
			int val = adxRegSettings.RegGetIntValue(regKey, "SearchMode", 0);
			try {
				// The stored integer is cast straight to the enum; a missing value gives 0.
				SearchMode = (SearchMode)val;
			} catch (System.Exception) {
				SearchMode = SearchMode.Duplicates;
			}
			val = adxRegSettings.RegGetIntValue(regKey, "ResultAction", 0);
			try {
				ResultAction = (ResultAction)val;
			} catch (System.Exception) {
				ResultAction = ResultAction.ClearAll;
			}
			BackupSheet = adxRegSettings.RegGetBoolValue(regKey, "BackupSheet", true);
			SameValues = adxRegSettings.RegGetBoolValue(regKey, "SameValues", true);
			SameFormulas = adxRegSettings.RegGetBoolValue(regKey, "SameFormulas", false);
			SameColor = adxRegSettings.RegGetBoolValue(regKey, "SameColor", false);
			SameFontColor = adxRegSettings.RegGetBoolValue(regKey, "SameFontColor", false);
			CaseSensitive = adxRegSettings.RegGetBoolValue(regKey, "IgnoreCase", false);
			HeaderRows = adxRegSettings.RegGetIntValue(regKey, "HeaderRows", 0);
			SkipEmptyCells = adxRegSettings.RegGetBoolValue(regKey, "SkipEmptyCells", true);
			IgnoreExtraSpaces = adxRegSettings.RegGetBoolValue(regKey, "IgnoreExtraSpaces", true);
			// The colour is stored as one ARGB integer. The default is SkyBlue's ARGB value, and
			// Save writes ToArgb back, so a saved colour loads unchanged.
			HighlightColor = Color.FromArgb(adxRegSettings.RegGetIntValue(regKey, "HighlightColor", Color.SkyBlue.ToArgb()));
		}
		/// <summary>
		/// Writes under the key from the most recent Load, using the same value names and types as
		/// Load so that values load back unchanged.
		/// </summary>
		public void Save() {
			adxRegSettings.RegSetIntValue(regKey, "SearchMode", (int)SearchMode);
			adxRegSettings.RegSetIntValue(regKey, "ResultAction", (int)ResultAction);
			adxRegSettings.RegSetBoolValue(regKey, "BackupSheet", BackupSheet);
			adxRegSettings.RegSetBoolValue(regKey, "SameValues", SameValues);
			adxRegSettings.RegSetBoolValue(regKey, "SameFormulas", SameFormulas);
			adxRegSettings.RegSetBoolValue(regKey, "SameColor", SameColor);
			adxRegSettings.RegSetBoolValue(regKey, "SameFontColor", SameFontColor);
			adxRegSettings.RegSetBoolValue(regKey, "IgnoreCase", CaseSensitive);
			adxRegSettings.RegSetIntValue(regKey, "HeaderRows", HeaderRows);
			adxRegSettings.RegSetBoolValue(regKey, "SkipEmptyCells", SkipEmptyCells);
			adxRegSettings.RegSetBoolValue(regKey, "IgnoreExtraSpaces", IgnoreExtraSpaces);
			adxRegSettings.RegSetIntValue(regKey, "HighlightColor", HighlightColor.ToArgb());
		}
	}
}
