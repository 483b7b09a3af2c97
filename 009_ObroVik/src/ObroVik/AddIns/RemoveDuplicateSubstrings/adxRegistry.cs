namespace ObroVik.AddIns.RemoveDuplicateSubstrings
{
	/// <summary>
	/// The tool's saved choices; each property reads or writes one value under AddinManager.OptionsKey
	/// and gives its default when nothing is stored.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class adxRegistry
	{
		/// <summary>
		/// Each get and set goes to the store; nothing is cached. The quoted names are the stored
		/// value names, and changing one loses what users saved under it.
		/// </summary>
		public bool chBackup { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chBackup", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chBackup", value); } }
		public bool chTreat { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chTreat", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chTreat", value); } }
		public bool chCaseSensitive { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chCaseSensitive", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chCaseSensitive", value); } }
		/// <summary>
		/// Comma is the only delimiter that defaults to true, so with nothing stored the text
		/// splits on commas alone.
		/// </summary>
		public bool chDelimitersComma { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chDelimitersComma", true); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chDelimitersComma", value); } }
		public bool chDelimitersSpace { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chDelimitersSpace", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chDelimitersSpace", value); } }
		public bool chDelimitersSemicolon { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chDelimitersSemicolon", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chDelimitersSemicolon", value); } }
		public bool chDelimitersLineBreak { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chDelimitersLineBreak", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chDelimitersLineBreak", value); } }
		public bool chDelimitersCustom { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chDelimitersCustom", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chDelimitersCustom", value); } }
		/// <summary>
		/// With nothing stored, the message is shown.
		/// </summary>
		public bool IsShowMessage { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IsShowMessage", true); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IsShowMessage", value); } }
		/// <summary>
		/// With nothing stored, the custom delimiter text is empty.
		/// </summary>
		public string cbCustomText { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "cbCustomText", string.Empty); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "cbCustomText", value); } }
		/// <summary>
		/// The default is null, not an empty array, so readers must handle null when no list was
		/// ever saved.
		/// </summary>
		public string[] cbCustomTextItems { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbCustomTextItems", null); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbCustomTextItems", value); } }
	}
}
