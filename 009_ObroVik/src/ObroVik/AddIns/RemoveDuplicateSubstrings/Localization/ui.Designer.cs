namespace ObroVik.AddIns.RemoveDuplicateSubstrings.Localization
{
	/// <summary>
	/// Strongly-typed access to the texts in ui.resx (manifest name _TalraRen.RemoveDuplicateSubstrings.Localization.ui).
	/// </summary>
	internal class ui
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.RemoveDuplicateSubstrings.Localization.ui", typeof(ui).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string buttonOK => ResourceManager.GetString("buttonOK", resourceCulture);
		internal static string cbCaseSensitiveCaption => ResourceManager.GetString("cbCaseSensitiveCaption", resourceCulture);
		internal static string cbColumnHasHeaderCaption => ResourceManager.GetString("cbColumnHasHeaderCaption", resourceCulture);
		internal static string cbCommaCaption => ResourceManager.GetString("cbCommaCaption", resourceCulture);
		internal static string cbCustomCaption => ResourceManager.GetString("cbCustomCaption", resourceCulture);
		internal static string cbLineBreakCaption => ResourceManager.GetString("cbLineBreakCaption", resourceCulture);
		internal static string cbSemicolonCaption => ResourceManager.GetString("cbSemicolonCaption", resourceCulture);
		internal static string cbSpaceCaption => ResourceManager.GetString("cbSpaceCaption", resourceCulture);
		internal static string cbTreatCaption => ResourceManager.GetString("cbTreatCaption", resourceCulture);
		internal static string chDontShow => ResourceManager.GetString("chDontShow", resourceCulture);
		internal static string labelSelectRange => ResourceManager.GetString("labelSelectRange", resourceCulture);
		internal static string labelSelectSeparators => ResourceManager.GetString("labelSelectSeparators", resourceCulture);
		internal static string rbRemoveDuplicateSubstringsCaption => ResourceManager.GetString("rbRemoveDuplicateSubstringsCaption", resourceCulture);
		internal static string rbRemoveDuplicateSubstringsScreenTip => ResourceManager.GetString("rbRemoveDuplicateSubstringsScreenTip", resourceCulture);
		internal static string rbRemoveDuplicateSubstringsSuperTip => ResourceManager.GetString("rbRemoveDuplicateSubstringsSuperTip", resourceCulture);
	}
}
