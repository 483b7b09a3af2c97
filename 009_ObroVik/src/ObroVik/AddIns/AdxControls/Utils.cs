using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	public static class Utils
	{
		private static ToolTip toolTip;

		/// <summary>Shows the text as the control's tooltip (one shared ToolTip for all controls).</summary>
		public static void SetTooltip(Control control, string text)
		{
			if (toolTip == null)
				toolTip = new ToolTip();
			toolTip.SetToolTip(control, text);
		}

		/// <summary>The tooltip with a title line above the text; the image is not shown by the shared ToolTip.</summary>
		public static void SetTooltip(Control control, string title, string text, Image image = null, int duration = 5000)
		{
			SetTooltip(control, string.IsNullOrEmpty(title) ? text : title + Environment.NewLine + text);
			toolTip.AutoPopDelay = duration;
		}

		public static Size MeasureText(string text, Font font)
		{
			return TextRenderer.MeasureText(text ?? string.Empty, font);
		}

		/// <summary>A copy of the image with the colors recolored: pairs of (template color, new color).</summary>
		public static Image CloneImage(Image image, params Color[] fromTo)
		{
			if (image == null)
				return null;
			Bitmap bmp = new Bitmap(image);
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
					for (int i = 0; i + 1 < fromTo.Length; i += 2)
						if (bmp.GetPixel(x, y).ToArgb() == fromTo[i].ToArgb())
						{
							bmp.SetPixel(x, y, fromTo[i + 1]);
							break;
						}
			return bmp;
		}

		public static bool IsEmptyColor(Color color)
		{
			return color.IsEmpty || color.A == 0;
		}

		/// <summary>The add-in's folder, ending with a path separator.</summary>
		public static string GetAddinLocation()
		{
			return Path.GetDirectoryName(typeof(Utils).Assembly.Location) + Path.DirectorySeparatorChar;
		}

		public static void GetFileParts(string path, Action<string, string> action)
		{
			action(Path.GetDirectoryName(path), Path.GetFileName(path));
		}

		/// <summary>The text cut with an ellipsis so that it fits the width at the DPI.</summary>
		public static string TruncateText(string text, int width, Font font, int dpi)
		{
			if (string.IsNullOrEmpty(text) || TextRenderer.MeasureText(text, font).Width <= width)
				return text;
			for (int len = text.Length - 1; len > 0; len--)
			{
				string s = text.Substring(0, len) + "...";
				if (TextRenderer.MeasureText(s, font).Width <= width)
					return s;
			}
			return "...";
		}
	}

	public static class ControlDPIExtensions
	{
		/// <summary>Gives the DPI to the control (and its children when <paramref name="recursive"/>) that keep one.</summary>
		public static void ResetDPI(this Control control, int dpi, float dpiFactor, bool recursive = true, bool layout = false)
		{
			IDpiControl c = control as IDpiControl;
			if (c != null)
			{
				c.DPI = dpi;
				c.DPIFactor = dpiFactor;
			}
			if (recursive)
				foreach (Control child in control.Controls)
					child.ResetDPI(dpi, dpiFactor, true, layout);
			if (layout)
				control.PerformLayout();
		}
	}

	public interface IDpiControl
	{
		int DPI { get; set; }
		float DPIFactor { get; set; }
	}
}
