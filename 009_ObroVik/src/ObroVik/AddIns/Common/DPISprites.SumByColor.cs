using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.Common
{
	// Sum by Color's sort and colour-picker icons (blank placeholders, see DPISprites.cs).
	public static partial class DPISprites
	{
		public static SpriteSet Reverse { get { return Get(); } }
		public static SpriteSet Eyedropper { get { return Get(); } }
	}
}
