/*
 * Holds the date picker's options as a single shared instance. The static initializer creates it,
 * and its constructor loads settings from the registry under AddinManager.OptionsKey. Save writes
 * PickerEnabled, PickerEnabledInfo, Expanded and LastUsedDate back to that key, and the finalizer
 * calls Save. Date1904 is kept only in memory.
 */
using System;
using Microsoft.Win32;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>
	/// Date Picker options.
	/// </summary>
	internal class Options
	{
		/// <summary>
		/// Created during type initialization, so Load runs the first time the class is touched.
		/// </summary>
		private static Options instance = new Options();

		internal static Options Instance
		{
			get
			{
				return instance;
			}
		}

		internal bool PickerEnabled { get; set; }
		internal bool PickerEnabledInfo { get; set; }
		internal DateTime LastUsedDate { get; set; }
        internal bool Date1904 { get; set; }
		internal bool Expanded { get; set; }

		private Options()
		{
			Load();
		}

		private void OnPropertyChanged()
		{
		}

		/// <summary>
		/// Persists the current settings when the garbage collector finalizes the instance.
		/// </summary>
		~Options()
		{
			Save();
		}

		public void Load()
		{
			// Defaults are assigned first so that each registry read falls back to them; a missing
			// "Expanded" value, for example, stays false.
			PickerEnabled = false;
			PickerEnabledInfo = true;
			Expanded = false;

			PickerEnabled = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "PickerEnabled", PickerEnabled);
			PickerEnabledInfo = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "PickerEnabledInfo", PickerEnabledInfo);
			Expanded = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "Expanded", Expanded);

			// Defaults to now when the value is absent. The next line strips the time, so the
			// value always holds a date at midnight.
			LastUsedDate = adxRegSettings.RegGetDateTimeValue(AddinManager.OptionsKey, "LastUsedDate", DateTime.Now);
			LastUsedDate = LastUsedDate.Date;
		}

		public void Save()
		{
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "PickerEnabled", PickerEnabled);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "PickerEnabledInfo", PickerEnabledInfo);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "Expanded", Expanded);
			adxRegSettings.RegSetDateTimeValue(AddinManager.OptionsKey, "LastUsedDate", LastUsedDate);
		}
	}
}
