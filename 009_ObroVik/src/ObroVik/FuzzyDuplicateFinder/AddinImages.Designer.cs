namespace ObroVik.FuzzyDuplicateFinder
{
	/// <summary>
	/// Strongly-typed access to the pictures in AddinImages.resx (manifest name _TalraRen.Fuzzy_Duplicate_Finder.AddinImages).
	/// </summary>
	internal class AddinImages
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Fuzzy_Duplicate_Finder.AddinImages", typeof(AddinImages).Assembly));
		internal static global::System.Drawing.Bitmap dedupe_group => (global::System.Drawing.Bitmap)ResourceManager.GetObject("dedupe_group", resourceCulture);
		internal static global::System.Drawing.Icon find_fuzzy_matches_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("find_fuzzy_matches_all_16_64", resourceCulture);
		internal static global::System.Drawing.Icon find_simular_in_the_active_sheet_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("find_simular_in_the_active_sheet_all_16_64", resourceCulture);
		internal static global::System.Drawing.Icon find_simular_in_the_current_column_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("find_simular_in_the_current_column_all_16_64", resourceCulture);
		internal static global::System.Drawing.Icon find_simular_in_the_current_table_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("find_simular_in_the_current_table_all_16_64", resourceCulture);
		internal static global::System.Drawing.Icon sensitivity_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("sensitivity_all_16_64", resourceCulture);
	}
}
