using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.TextToDatetime {
	/// <summary>
	/// Text to Date's options, stored as registry values under AddinManager.OptionsKey.
	/// </summary>
	[ComVisible(false)]
	public class adxRegistry {
		/// <summary>
		/// Every get and set goes to the registry on each access; nothing is cached here. Renaming
		/// a value name leaves saved settings behind under the old name.
		/// </summary>
		public bool chBackup {
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chBackup", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chBackup", value); }
		}
		public bool chMarkNotConvertedCells {
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chMarkNotConvertedCells", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chMarkNotConvertedCells", value); }
		}
		public bool chExcludeTime {
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chExcludeTime", false); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chExcludeTime", value); }
		}
		/// <summary>Results go into a new column to the right unless this is set.</summary>
		public bool chResultToSelectedRange {
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chResultToSelectedRange", false); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chResultToSelectedRange", value); }
		}
		public bool chBaseDateFormatUseAsDefaultSettings {
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chBaseDateFormatUseAsDefaultSettings", false); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chBaseDateFormatUseAsDefaultSettings", value); }
		}
		/// <summary>The base order (FormatDayMonthYearOrder) as its integer value.</summary>
		public int BaseDateFormat {
			// Stored as the enum's integer, so renumbering FormatDayMonthYearOrder changes what
			// saved values mean. MDY is the fallback argument.
			get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BaseDateFormat", (int)FormatDayMonthYearOrder.MDY); }
			set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BaseDateFormat", value); }
		}
	}
}
