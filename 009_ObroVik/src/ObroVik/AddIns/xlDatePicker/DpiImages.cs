using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>
	/// A picture of Images in the sizes it comes in (name_16, name_20, ...): for a DPI, the smallest size at
	/// least as big as the base size scaled to it (16 at 144 DPI gives 24), else the biggest there is.
	/// </summary>
	internal class DpiImage : IDpiImage
	{
		private static readonly int[] sizes = { 16, 20, 24, 28, 32, 40, 48, 56, 64 };
		private readonly string name;
		private readonly int baseSize;
		private readonly Dictionary<int, Image> images = new Dictionary<int, Image>();

		public DpiImage(string name, int baseSize = 16)
		{
			this.name = name;
			this.baseSize = baseSize;
		}

		public Image GetImage(int dpi)
		{
			Image image;
			if (!images.TryGetValue(dpi, out image))
			{
				int wanted = Utils.GetDPISize(baseSize, dpi);
				foreach (int size in sizes)
				{
					var found = Images.ResourceManager.GetObject(name + "_" + size, Images.Culture) as Image;
					if (found != null)
					{
						image = found;
						if (size >= wanted) break;
					}
				}
				images[dpi] = image;
			}
			return image;
		}

		public Image GetImage(ControlState state, int dpi)
		{
			return GetImage(dpi);
		}

		public void Reset()
		{
			images.Clear();
		}

		public static implicit operator Image(DpiImage image)
		{
			return image.GetImage(Utils.DPI);
		}
	}

	internal static class DpiImages
	{
		internal static readonly DpiImage BackArrow = new DpiImage("back_arrow"), Backspace = new DpiImage("btn_backspace"),
			Calculator = new DpiImage("calculator"), Clear = new DpiImage("btn_clear"), CollapseArrows = new DpiImage("contract_arrows"),
			DatePickerLarge = new DpiImage("date_picker", 32), Equal = new DpiImage("btn_equal"), ExpandArrows = new DpiImage("expand_arrows"),
			Minus = new DpiImage("btn_minus"), NextMonth = new DpiImage("next_months_arrow"), Plus = new DpiImage("btn_plus"),
			PreviousMonth = new DpiImage("previous_months_arrow"), ResultToCalendar = new DpiImage("btn_result_to_calendar"),
			ResultToCell = new DpiImage("btn_result_to_cell"), SmartTag = new DpiImage("smarttag"), Today = new DpiImage("today"),
			Undo = new DpiImage("restore");
	}

	internal static class ExcelCursors
	{
		internal static Cursor Hand { get { return Cursors.Hand; } }
	}

	/// <summary>The parts of the skin a painter colours.</summary>
	internal enum SkinColor
	{
	}
}
