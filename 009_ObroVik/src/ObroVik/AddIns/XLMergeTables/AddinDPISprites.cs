/*
 * Builds and caches image sets for the table-merge add-in, each set holding one picture at three
 * display scales: 100%, 150% and 200%. Every property works the same way. On first read it fills
 * its backing field from the AddinImages resources, then returns that same instance on later
 * reads. The resource numbers run by step: Main_mockup uses mtw_1, Select_second_table mtw_2,
 * Select_matching_columns mtw_3, Select_columns_to_update mtw_4, Select_columns_to_add mtw_5,
 * Add_non_matching_rows mtw_6, Add_dupe_to_the_end mtw_7 and Insert_dupe mtw_8.
 */
using ObroVik.AddIns.Styles;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables {
	[ComVisible(false)]
	internal static class AddinDPISprites {
		/// <summary>
		/// Backing caches, null until the matching property is first read. Nothing here resets
		/// them, so each set is built once per process.
		/// </summary>
		private static SpriteSet add_dupe_to_the_end;
		private static SpriteSet add_non_matching_rows;
		private static SpriteSet insert_dupe;
		private static SpriteSet main_mockup;
		private static SpriteSet select_matching_columns;
		private static SpriteSet select_columns_to_add;
		private static SpriteSet select_columns_to_update;
		private static SpriteSet select_second_table;

		/// <summary>
		/// Lazy getter. The null check means the three images are fetched from resources only on
		/// the first call. To add another scale, extend every getter with a matching SpriteSet
		/// member.
		/// </summary>
		public static SpriteSet Add_dupe_to_the_end {
			get {
				if (add_dupe_to_the_end == null)
					add_dupe_to_the_end = new SpriteSet() {
						Sprite100 = AddinImages.mtw_7,
						Sprite150 = AddinImages.mtw_7_x1_5,
						Sprite200 = AddinImages.mtw_7_x2,
					};
				return add_dupe_to_the_end;
			}
		}
		public static SpriteSet Add_non_matching_rows {
			get {
				if (add_non_matching_rows == null)
					add_non_matching_rows = new SpriteSet() {
						Sprite100 = AddinImages.mtw_6,
						Sprite150 = AddinImages.mtw_6_x1_5,
						Sprite200 = AddinImages.mtw_6_x2,
					};
				return add_non_matching_rows;
			}
		}
		public static SpriteSet Insert_dupe {
			get {
				if (insert_dupe == null)
					insert_dupe = new SpriteSet() {
						Sprite100 = AddinImages.mtw_8,
						Sprite150 = AddinImages.mtw_8_x1_5,
						Sprite200 = AddinImages.mtw_8_x2,
					};
				return insert_dupe;
			}
		}
		public static SpriteSet Main_mockup {
			get {
				if (main_mockup == null)
					main_mockup = new SpriteSet() {
						Sprite100 = AddinImages.mtw_1,
						Sprite150 = AddinImages.mtw_1_x1_5,
						Sprite200 = AddinImages.mtw_1_x2,
					};
				return main_mockup;
			}
		}
		public static SpriteSet Select_matching_columns {
			get {
				if (select_matching_columns == null)
					select_matching_columns = new SpriteSet() {
						Sprite100 = AddinImages.mtw_3,
						Sprite150 = AddinImages.mtw_3_x1_5,
						Sprite200 = AddinImages.mtw_3_x2,
					};
				return select_matching_columns;
			}
		}
		public static SpriteSet Select_columns_to_add {
			get {
				if (select_columns_to_add == null)
					select_columns_to_add = new SpriteSet() {
						Sprite100 = AddinImages.mtw_5,
						Sprite150 = AddinImages.mtw_5_x1_5,
						Sprite200 = AddinImages.mtw_5_x2,
					};
				return select_columns_to_add;
			}
		}
		public static SpriteSet Select_columns_to_update {
			get {
				if (select_columns_to_update == null)
					select_columns_to_update = new SpriteSet() {
						Sprite100 = AddinImages.mtw_4,
						Sprite150 = AddinImages.mtw_4_x1_5,
						Sprite200 = AddinImages.mtw_4_x2,
					};
				return select_columns_to_update;
			}
		}
		public static SpriteSet Select_second_table {
			get {
				if (select_second_table == null)
					select_second_table = new SpriteSet() {
						Sprite100 = AddinImages.mtw_2,
						Sprite150 = AddinImages.mtw_2_x1_5,
						Sprite200 = AddinImages.mtw_2_x2,
					};
				return select_second_table;
			}
		}
	}
}
