namespace ObroVik.AddIns.XLSplitNames
{
	// Split Names' settings key (read by adxRegistry).
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class AddinManager
	{
		public static string OptionsKey
		{
			get { return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey("Split Names", _TalraRen.Localization.strings.UserSettingsRegistryName); }
		}
	}
}
