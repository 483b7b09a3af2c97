using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The suite's shared icons at each scaling level (16 pixels at 100% up to 56 at 350%, or 20 up to 70 for the
	/// 20-pixel ones); the art is missing, so each level is a blank placeholder of its size.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static partial class DPISprites
	{
		/// <summary>
		/// One set per property name, built on first use; later calls return the same Bitmap
		/// objects.
		/// </summary>
		static readonly Dictionary<string, SpriteSet> sets = new Dictionary<string, SpriteSet>();

		/// <summary>
		/// The key is the calling property's name, so size counts only on the first call for that
		/// name. Size 16 gives 16, 20, 24, 28, 32, 40, 48 and 56 pixels; integer division rounds
		/// down.
		/// </summary>
		static SpriteSet Get(int size = 16, [CallerMemberName] string name = null)
		{
			SpriteSet s;
			if (!sets.TryGetValue(name, out s))
				sets[name] = s = new SpriteSet
				{
					Sprite100 = new Bitmap(size, size), Sprite125 = new Bitmap(size * 5 / 4, size * 5 / 4), Sprite150 = new Bitmap(size * 3 / 2, size * 3 / 2),
					Sprite175 = new Bitmap(size * 7 / 4, size * 7 / 4), Sprite200 = new Bitmap(size * 2, size * 2), Sprite250 = new Bitmap(size * 5 / 2, size * 5 / 2),
					Sprite300 = new Bitmap(size * 3, size * 3), Sprite350 = new Bitmap(size * 7 / 2, size * 7 / 2)
				};
			return s;
		}

		public static SpriteSet Browse { get { return Get(); } }
		public static SpriteSet Close { get { return Get(); } }
		public static SpriteSet Dots3 { get { return Get(); } }
		public static SpriteSet ExpandRange { get { return Get(); } }
		public static SpriteSet Grip { get { return Get(); } }
		public static SpriteSet InfoRed { get { return Get(); } }
		/// <summary>
		/// Size 20 gives 20, 25, 30, 35, 40, 50, 60 and 70 pixels.
		/// </summary>
		public static SpriteSet InfoRedStart20 { get { return Get(20); } }
		public static SpriteSet SelectRange { get { return Get(); } }
		public static SpriteSet TipSmallBlue { get { return Get(); } }
		public static SpriteSet Workbook { get { return Get(); } }
		public static SpriteSet Worksheet { get { return Get(); } }
		public static SpriteSet Chart { get { return Get(); } }
		public static SpriteSet Macros { get { return Get(); } }
		public static SpriteSet Dialogbox { get { return Get(); } }
		public static SpriteSet Xtemplate { get { return Get(); } }
	}
}
