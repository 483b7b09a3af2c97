/*
 * Exposes the merge tool's embedded pictures as bitmaps, each looked up by name through one
 * resource manager that is made on first use.
 */
namespace ObroVik.AddIns.xlMergeCellsWizard {
	/// <summary>Strongly typed access to AddinImages.resx: the pictures of the ribbon buttons and the form.</summary>
	internal class AddinImages {
		private static global::System.Resources.ResourceManager resourceMan;
		/// <summary>
		/// Made on the first read and reused afterwards; the base name must match the embedded
		/// resource's name in this assembly, or the lookups below fail.
		/// </summary>
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ObroVik.AddIns.xlMergeCellsWizard.AddinImages", typeof(AddinImages).Assembly));
		/// <summary>
		/// A missing entry name gives null, while an entry that is not a Bitmap makes the cast
		/// throw.
		/// </summary>
		internal static global::System.Drawing.Bitmap merge_cells_all_16_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("merge_cells_all_16_64");
		internal static global::System.Drawing.Bitmap merge_cells_into_one_all_16_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("merge_cells_into_one_all_16_64");
		internal static global::System.Drawing.Bitmap merge_columns_into_one_all_16_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("merge_columns_into_one_all_16_64");
		internal static global::System.Drawing.Bitmap merge_group => (global::System.Drawing.Bitmap)ResourceManager.GetObject("merge_group");
		internal static global::System.Drawing.Bitmap merge_rows_into_one_all_16_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("merge_rows_into_one_all_16_64");
	}
}
