/*
 * Supplies the consolidation tool's icons and step pictures as properties that build a new,
 * unpainted bitmap on every read. The icons are 32 pixels square; the step picture is 64.
 */
using System.Drawing;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>The tool's pictures: the art is missing, so each is a blank placeholder.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class AddinImages
	{
		/// <summary>
		/// Nothing is cached, so each read allocates a new Bitmap that the caller owns. Two reads
		/// of one property give two distinct objects.
		/// </summary>
		private static Bitmap Blank(int size) { return new Bitmap(size, size); }
		internal static Bitmap merge_group { get { return Blank(32); } }
		internal static Bitmap combine_by_headers_all_16_64 { get { return Blank(32); } }
		internal static Bitmap consolidate_worksheets_all_16_64 { get { return Blank(32); } }
		internal static Bitmap copy_worksheets_into_one_all_16_64 { get { return Blank(32); } }
		internal static Bitmap sheets_in_each_workbook_to_one_sheet_all_16_64 { get { return Blank(32); } }
		internal static Bitmap data_from_the_sheets_to_one_sheet_all_16_64 { get { return Blank(32); } }
		internal static Bitmap worksheets_to_one_workbook_all_16_64 { get { return Blank(32); } }
		internal static Bitmap data_from_the_worksheets_to_one_sheet_all_16_64 { get { return Blank(32); } }
		internal static Bitmap Combine_Worksheets_Step_1 { get { return Blank(64); } }
	}

	/// <summary>Step pictures at the display scales (blank placeholders).</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class AddinDPISprites
	{
		/// <summary>
		/// Only the Sprite100 slot gets a 64×64 bitmap, and a new SpriteSet is built on every read,
		/// as with the icons above.
		/// </summary>
		private static SpriteSet Set() { var s = new SpriteSet(); s.Sprite100 = new Bitmap(64, 64); return s; }
		internal static SpriteSet Consolidate_1st_step { get { return Set(); } }
		internal static SpriteSet Combine_Worksheets_Step_1 { get { return Set(); } }
		internal static SpriteSet Use_the_same_sheet_name { get { return Set(); } }
	}
}
