/*
 * Supplies icon sets for the workbook manager, each holding one image per display scale from 100%
 * to 200%. Every public property follows one pattern: its backing field starts null, the first
 * read builds a SpriteSet from five AddinImages resources through CreateSpriteSet, and later reads
 * return that cached instance.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.xlWorkbookManager
{
	/// <summary>
	/// Kept out of the add-in's COM exposure, as with the form in this namespace.
	/// </summary>
	[ComVisible(false)]
	public static class AddinDPISprites
	{
		/// <summary>
		/// Cache fields, one per icon; each stays null until its property is first read and nothing
		/// in this class resets it afterwards.
		/// </summary>
		private static SpriteSet clearSearch;
		private static SpriteSet nextResult;
		private static SpriteSet previousResult;
		private static SpriteSet closeWorkbook;
		private static SpriteSet deleteWorksheet;
		/// <summary>
		/// The leading underscore is needed because new is a reserved word in C#.
		/// </summary>
		private static SpriteSet _new;
		private static SpriteSet open;
		private static SpriteSet pageSetup;
		private static SpriteSet print;
		private static SpriteSet rename;
		private static SpriteSet save;
		private static SpriteSet saveAs;
		private static SpriteSet sortAZ;
		private static SpriteSet sortZA;

		/// <summary>
		/// Fills the five scale slots in order; the resource suffixes passed in follow 16 pixels
		/// times the scale, so 125% gets 20 (16 × 1.25), 150% gets 24, 175% gets 28 and 200% gets
		/// 32.
		/// </summary>
		private static SpriteSet CreateSpriteSet(Image sprite100, Image sprite125, Image sprite150, Image sprite175, Image sprite200)
		{
			SpriteSet set = new SpriteSet();
			set.Sprite100 = sprite100;
			set.Sprite125 = sprite125;
			set.Sprite150 = sprite150;
			set.Sprite175 = sprite175;
			set.Sprite200 = sprite200;
			return set;
		}

		/// <summary>
		/// Built on first read from the clear_serch resources, 16 to 32 pixels.
		/// </summary>
		public static SpriteSet ClearSearch
		{
			get
			{
				// The resource images are only read inside this branch, so none of them is loaded
				// until a caller first asks for this icon.
				if (clearSearch == null)
					clearSearch = CreateSpriteSet(AddinImages.clear_serch_16, AddinImages.clear_serch_20, AddinImages.clear_serch_24, AddinImages.clear_serch_28, AddinImages.clear_serch_32);
				return clearSearch;
			}
		}

		public static SpriteSet NextResult
		{
			get
			{
				if (nextResult == null)
					nextResult = CreateSpriteSet(AddinImages.next_result_16, AddinImages.next_result_20, AddinImages.next_result_24, AddinImages.next_result_28, AddinImages.next_result_32);
				return nextResult;
			}
		}

		public static SpriteSet PreviousResult
		{
			get
			{
				if (previousResult == null)
					previousResult = CreateSpriteSet(AddinImages.previous_result_16, AddinImages.previous_result_20, AddinImages.previous_result_24, AddinImages.previous_result_28, AddinImages.previous_result_32);
				return previousResult;
			}
		}

		/// <summary>
		/// Properties from here on take the wm_ prefixed resources and repeat the same check, build
		/// and cache steps.
		/// </summary>
		public static SpriteSet CloseWorkbook
		{
			get
			{
				if (closeWorkbook == null)
					closeWorkbook = CreateSpriteSet(AddinImages.wm_closewb_16, AddinImages.wm_closewb_20, AddinImages.wm_closewb_24, AddinImages.wm_closewb_28, AddinImages.wm_closewb_32);
				return closeWorkbook;
			}
		}

		public static SpriteSet DeleteWorksheet
		{
			get
			{
				if (deleteWorksheet == null)
					deleteWorksheet = CreateSpriteSet(AddinImages.wm_deletews_16, AddinImages.wm_deletews_20, AddinImages.wm_deletews_24, AddinImages.wm_deletews_28, AddinImages.wm_deletews_32);
				return deleteWorksheet;
			}
		}

		public static SpriteSet New
		{
			get
			{
				if (_new == null)
					_new = CreateSpriteSet(AddinImages.wm_new_16, AddinImages.wm_new_20, AddinImages.wm_new_24, AddinImages.wm_new_28, AddinImages.wm_new_32);
				return _new;
			}
		}

		public static SpriteSet Open
		{
			get
			{
				if (open == null)
					open = CreateSpriteSet(AddinImages.wm_open_16, AddinImages.wm_open_20, AddinImages.wm_open_24, AddinImages.wm_open_28, AddinImages.wm_open_32);
				return open;
			}
		}

		public static SpriteSet PageSetup
		{
			get
			{
				if (pageSetup == null)
					pageSetup = CreateSpriteSet(AddinImages.wm_pagesetup_16, AddinImages.wm_pagesetup_20, AddinImages.wm_pagesetup_24, AddinImages.wm_pagesetup_28, AddinImages.wm_pagesetup_32);
				return pageSetup;
			}
		}

		public static SpriteSet Print
		{
			get
			{
				if (print == null)
					print = CreateSpriteSet(AddinImages.wm_print_16, AddinImages.wm_print_20, AddinImages.wm_print_24, AddinImages.wm_print_28, AddinImages.wm_print_32);
				return print;
			}
		}

		public static SpriteSet Rename
		{
			get
			{
				if (rename == null)
					rename = CreateSpriteSet(AddinImages.wm_rename_16, AddinImages.wm_rename_20, AddinImages.wm_rename_24, AddinImages.wm_rename_28, AddinImages.wm_rename_32);
				return rename;
			}
		}

		public static SpriteSet Save
		{
			get
			{
				if (save == null)
					save = CreateSpriteSet(AddinImages.wm_save_16, AddinImages.wm_save_20, AddinImages.wm_save_24, AddinImages.wm_save_28, AddinImages.wm_save_32);
				return save;
			}
		}

		public static SpriteSet SaveAs
		{
			get
			{
				if (saveAs == null)
					saveAs = CreateSpriteSet(AddinImages.wm_saveas_16, AddinImages.wm_saveas_20, AddinImages.wm_saveas_24, AddinImages.wm_saveas_28, AddinImages.wm_saveas_32);
				return saveAs;
			}
		}

		/// <summary>
		/// The two sort buttons get separate sets, each cached in its own field.
		/// </summary>
		public static SpriteSet SortAZ
		{
			get
			{
				if (sortAZ == null)
					sortAZ = CreateSpriteSet(AddinImages.wm_sortaz_16, AddinImages.wm_sortaz_20, AddinImages.wm_sortaz_24, AddinImages.wm_sortaz_28, AddinImages.wm_sortaz_32);
				return sortAZ;
			}
		}

		public static SpriteSet SortZA
		{
			get
			{
				if (sortZA == null)
					sortZA = CreateSpriteSet(AddinImages.wm_sortza_16, AddinImages.wm_sortza_20, AddinImages.wm_sortza_24, AddinImages.wm_sortza_28, AddinImages.wm_sortza_32);
				return sortZA;
			}
		}
	}
}
