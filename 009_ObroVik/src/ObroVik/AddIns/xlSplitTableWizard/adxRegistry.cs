/*
 * Reads and writes five boolean options through adxRegSettings under the key from
 * AddinManager.OptionsKey, which is recomputed on every access; nothing is cached, so each get and
 * set goes to the store.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlSplitTableWizard {
	[ComVisible(false)]
	public class adxRegistry {
		public bool FirstStart {
			// The third argument is the fallback returned when nothing is stored; here it is true.
			get => adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true);
			set => adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value);
		}
		public bool CheckForUpdatesAtStartup {
			get => adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true);
			set => adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value);
		}
		public bool UpdateWhenOkClicked {
			// Falls back to false, as NeedToShow does; the other three options fall back to true.
			get => adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false);
			set => adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value);
		}
		public bool CheckOnlyRelease {
			get => adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true);
			set => adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value);
		}
		public bool NeedToShow {
			get => adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "NeedToShow", false);
			set => adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "NeedToShow", value);
		}
	}
}
