namespace ObroVik.AddIns.XLDupRemover
{
	/// <summary>
	/// Strongly-typed access to the pictures in AddinImages.resx (manifest name _TalraRen.Duplicates_Remover.AddinImages).
	/// </summary>
	internal class AddinImages
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Duplicates_Remover.AddinImages", typeof(AddinImages).Assembly));
		internal static global::System.Drawing.Icon compare_tables_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("compare_tables_all_16_64", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_status_col => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_status_col", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_status_col_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_status_col_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_status_col_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_status_col_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_1 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_1", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_1_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_1_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_1_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_1_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_2", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_2_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_2_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_2_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_2_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_4 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_4", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_4_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_4_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap compare_two_tables_step_4_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("compare_two_tables_step_4_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_1st_occurrences => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_1st_occurrences", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_1st_occurrences_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_1st_occurrences_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_1st_occurrences_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_1st_occurrences_x2", resourceCulture);
		internal static global::System.Drawing.Icon duplicate_remover_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("duplicate_remover_all_16_64", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_dupl => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_dupl", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_dupl_1st_occur => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_dupl_1st_occur", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_dupl_1st_occur_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_dupl_1st_occur_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_dupl_1st_occur_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_dupl_1st_occur_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_dupl_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_dupl_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_dupl_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_dupl_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_status_col => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_status_col", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_status_col_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_status_col_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_status_col_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_status_col_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_step_1 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_step_1", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_step_1_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_step_1_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_step_1_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_step_1_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_step_3 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_step_3", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_step_3_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_step_3_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_step_3_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_step_3_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_uniques => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_uniques", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_uniques_1st_occur => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_uniques_1st_occur", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_uniques_1st_occur_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_uniques_1st_occur_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_uniques_1st_occur_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_uniques_1st_occur_x2", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_uniques_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_uniques_x1_5", resourceCulture);
		internal static global::System.Drawing.Bitmap duplicate_remover_uniques_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("duplicate_remover_uniques_x2", resourceCulture);
		internal static global::System.Drawing.Icon duplicates_and_first_occurences_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("duplicates_and_first_occurences_all_16_64", resourceCulture);
		internal static global::System.Drawing.Icon quick_dedupe_all_16_64 => (global::System.Drawing.Icon)ResourceManager.GetObject("quick_dedupe_all_16_64", resourceCulture);
	}
}
