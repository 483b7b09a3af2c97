/*
 * Exposes add-in options as properties backed by values under AddinManager.OptionsKey. Each getter
 * reads a named value through adxRegSettings and passes a fallback, and each setter writes the
 * value back under the same name. Nothing is cached, so every access goes to the store.
 * ItemVisible is the one property that is not stored.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using ObroVik.XL;

namespace ObroVik.AddIns.xlWorkbookManager
{
	/// <summary>
	/// The class has no fields, so separate instances read and write the same stored values.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class adxRegistry
	{
		/// <summary>
		/// adxRegistry constructor.
		/// </summary>
		public adxRegistry()
		{
		}

		public bool chFirstStart
		{
			// chFirstStart and FirstStart are stored under different value names, but both fall
			// back to true.
			get{return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true);}
			set{adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value);}
		}

		public bool FirstStart
		{
			get{return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true);}
			set{adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value);}
		}

		public bool ItemVisible
		{
			// No storage is used here: the getter always returns false, and the setter discards
			// its value.
			get{return false;}
			set{}
		}

		public string[] edFind
		{
			// The fallback is null, so callers of edFind and sheetNames may get null back instead
			// of an array.
			get{return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "edFind", null);}
			set{adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "edFind", value);}
		}

		public string[] sheetNames
		{
			get{return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "sheetNames", null);}
			set{adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "sheetNames", value);}
		}

		public int frmWidth
		{
			// The fallbacks are a width of 340 and a height of 500.
			get{return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmWidth", 340);}
			set{adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmWidth", value);}
		}

		public int frmHeight
		{
			get{return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmHeight", 500);}
			set{adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmHeight", value);}
		}

		public int frmPointX
		{
			// Both frmPointX and frmPointY fall back to -1.
			get{return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointX", -1);}
			set{adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointX", value);}
		}

		public int frmPointY
		{
			get{return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointY", -1);}
			set{adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointY", value);}
		}

		public int frmDock
		{
			// The fallback is 1.
			get{return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmDock", 1);}
			set{adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmDock", value);}
		}

		// Check for Updates settings
		public bool CheckForUpdatesAtStartup
		{
			// The fallbacks for the three update settings are true, false and true.
			get{return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true);}
			set{adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value);}
		}

		public bool UpdateWhenOkClicked
		{
			get{return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false);}
			set{adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value);}
		}

		public bool CheckOnlyRelease
		{
			get{return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true);}
			set{adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value);}
		}

	}
}
