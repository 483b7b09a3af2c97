using System.Drawing;
namespace ObroVik.AddIns.Common
{
	/// <summary>Screen pixels and points (1/72 inch) at the screen's DPI.</summary>
	public static class UnitsExtensions
	{
		/// <summary>
		/// At 96 DPI, 12 points give 16 pixels; PixelsToPoints is the inverse.
		/// </summary>
		public static float PointsToPixels(this float points) { return points * DPIUtils.DPI / 72f; }
		public static float PixelsToPoints(this float pixels) { return pixels * 72f / DPIUtils.DPI; }
		public static float PixelsToPoints(this int pixels) { return PixelsToPoints((float)pixels); }
		public static SizeF PixelsToPoints(this SizeF size) { return new SizeF(size.Width.PixelsToPoints(), size.Height.PixelsToPoints()); }
	}
}
