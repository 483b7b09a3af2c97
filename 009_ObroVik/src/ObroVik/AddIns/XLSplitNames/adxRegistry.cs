/*
 * Exposes four boolean add-in options as properties backed by registry values under
 * AddinManager.OptionsKey, each value named after its property. Nothing is cached: every get reads
 * through Common.adxRegSettings.RegGetBoolValue and every set writes through RegSetBoolValue, so
 * each access goes to the registry.
 */
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;

using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace ObroVik.AddIns.XLSplitNames {
	/// <summary>
	/// Add-In Express Application Settings
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class adxRegistry {
		public bool chFirstStart
		{
			get
			{
				return Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true);
			}
			set
			{
				Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value);
			}
		}

		public bool CheckForUpdatesAtStartup
		{
			get
			{
				return Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true);
			}
			set
			{
				Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value);
			}
		}

		public bool UpdateWhenOkClicked
		{
			get
			{
				// Unlike the other three getters, this one passes false rather than true as the
				// third argument to RegGetBoolValue.
				return Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false);
			}
			set
			{
				Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value);
			}
		}

		public bool CheckOnlyRelease
		{
			get
			{
				return Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true);
			}
			set
			{
				Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value);
			}
		}
	}
}
