/*
 * Reads the Combine Rows add-in's images from the assembly's embedded resources. The properties
 * share one ResourceManager, which is created on first use. Each property fetches its bitmap by
 * name on every read. ActionProcess uses combine_rows_all_16_64 for its dialog icon, and the
 * add-in manager uses it in the launch check.
 */
namespace ObroVik.AddIns.XLCombineRows {
	/// <summary>Strongly typed access to AddinImages.resx: the pictures of the ribbon button and the wizard steps.</summary>
	internal class AddinImages {
		/// <summary>
		/// Null until ResourceManager is first read. It is then kept for every later lookup.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		/// <summary>
		/// The base name must match the embedded resource's name in the assembly, or every image
		/// lookup fails. The ?? makes creation lazy.
		/// </summary>
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Combine_Rows.AddinImages", typeof(AddinImages).Assembly));
		/// <summary>
		/// GetObject looks the name up under the current UI culture and falls back to the neutral
		/// resources. A name that is not found gives null through the cast.
		/// </summary>
		internal static global::System.Drawing.Bitmap combine_rows_all_16_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_all_16_64");
		internal static global::System.Drawing.Bitmap combine_rows_del_dupl_values => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_del_dupl_values");
		internal static global::System.Drawing.Bitmap combine_rows_del_dupl_values_x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_del_dupl_values_x1_5");
		internal static global::System.Drawing.Bitmap combine_rows_del_dupl_values_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_del_dupl_values_x2");
		internal static global::System.Drawing.Bitmap combine_rows_step_1 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_1");
		internal static global::System.Drawing.Bitmap combine_rows_step_1_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_1_x2");
		internal static global::System.Drawing.Bitmap combine_rows_step_1x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_1x1_5");
		internal static global::System.Drawing.Bitmap combine_rows_step_2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_2");
		internal static global::System.Drawing.Bitmap combine_rows_step_2_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_2_x2");
		internal static global::System.Drawing.Bitmap combine_rows_step_2x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_2x1_5");
		internal static global::System.Drawing.Bitmap combine_rows_step_3 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_3");
		internal static global::System.Drawing.Bitmap combine_rows_step_3_x2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_3_x2");
		internal static global::System.Drawing.Bitmap combine_rows_step_3x1_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("combine_rows_step_3x1_5");
		internal static global::System.Drawing.Bitmap i_blue_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("i_blue_16");
		internal static global::System.Drawing.Bitmap merge_group => (global::System.Drawing.Bitmap)ResourceManager.GetObject("merge_group");
	}
}
