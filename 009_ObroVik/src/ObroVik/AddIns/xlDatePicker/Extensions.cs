using System;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>Number helpers of the picker: points and pixels (72 points an inch), clamping, rounding.</summary>
	internal static class Extensions
	{
		public static float PointsToPixels(this float points) { return points.PointsToPixels(Utils.DPI); }
		public static float PointsToPixels(this float points, int dpi) { return points * dpi / 72f; }
		public static float PixelsToPoints(this int pixels, int dpi) { return pixels * 72f / dpi; }
		public static int Round(this float value) { return (int)Math.Round(value); }
		public static float Restrict(this float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }

		/// <summary>Compares two numbers rounded to the given decimals.</summary>
		public static int CompareTo(float a, float b, int decimals)
		{
			return Math.Round((double)a, decimals).CompareTo(Math.Round((double)b, decimals));
		}
	}
}
