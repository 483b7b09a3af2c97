namespace ObroVik.FuzzyDuplicateFinder
{
	using ObroVik.AddIns.Common;

	/// <summary>
	/// The tool's saved state under AddinManager.OptionsKey; it holds no handles, so Dispose has nothing to free.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class AddinSettings : System.IDisposable
	{
		public bool btnFinderPressed
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "btnFinderPressed", false); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "btnFinderPressed", value); }
		}

		public void Dispose() { }
	}
}
