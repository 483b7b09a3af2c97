using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.Common
{
	// The action icons of Merge Tables' column lists (blank placeholders, see DPISprites.cs).
	public static partial class DPISprites
	{
		public static SpriteSet Update { get { return Get(); } }
		public static SpriteSet UpdateWithAlpha { get { return Get(); } }
		public static SpriteSet Append { get { return Get(); } }
		public static SpriteSet AppendWithAlpha { get { return Get(); } }
	}
}
