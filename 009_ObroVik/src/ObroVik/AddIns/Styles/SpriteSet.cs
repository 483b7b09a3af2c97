using System.Drawing;
using ObroVik.AddIns.Styles.Resources;

namespace ObroVik.AddIns.Styles
{
	/// <summary>
	/// One image per display scale (100% to 350%). GetImage picks the image for a DPI; a set with no
	/// image at all gives a blank placeholder of the icon size for that scale (16 px at 100%).
	/// </summary>
	public class SpriteSet
	{
		public Image Sprite100 { get; set; }
		public Image Sprite125 { get; set; }
		public Image Sprite150 { get; set; }
		public Image Sprite175 { get; set; }
		public Image Sprite200 { get; set; }
		public Image Sprite250 { get; set; }
		public Image Sprite300 { get; set; }
		public Image Sprite350 { get; set; }

		public Image GetImage(int dpi)
		{
			Image[] sprites = { Sprite100, Sprite125, Sprite150, Sprite175, Sprite200, Sprite250, Sprite300, Sprite350 };
			int[] scales = { 100, 125, 150, 175, 200, 250, 300, 350 };
			int scale = dpi * 100 / 96, best = 0;
			for (int i = 0; i < scales.Length; i++)
				if (scales[i] <= scale)
					best = i;
			for (int i = best; i >= 0; i--)
				if (sprites[i] != null)
					return sprites[i];
			for (int i = best + 1; i < sprites.Length; i++)
				if (sprites[i] != null)
					return sprites[i];
			return Placeholders.Blank(16 * scales[best] / 100);
		}
	}
}
