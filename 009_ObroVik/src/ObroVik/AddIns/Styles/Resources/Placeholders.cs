using System.Drawing;

namespace ObroVik.AddIns.Styles.Resources
{
	/// <summary>Missing art: a blank (transparent) image of the size asked for.</summary>
	internal static class Placeholders
	{
		internal static Image Blank(int size)
		{
			return new Bitmap(size, size);
		}
	}
}
