using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	public class ContextMenu : ContextMenuStrip, IDpiControl
	{
		/// <summary>
		/// 96 DPI with a factor of 1 is the unscaled default.
		/// </summary>
		public int DPI { get; set; } = 96;
		public float DPIFactor { get; set; } = 1f;
		public bool UseDefaultStyle { get; set; }

		public bool IsOpened
		{
			get { return Visible; }
		}

		public ContextMenu() { }
		public ContextMenu(System.ComponentModel.IContainer container) : base(container) { }

		/// <summary>Gives the DPI to the menu and its items; the item images follow their sprites.</summary>
		public void ResetDPI(int dpi, float dpiFactor, bool recursive)
		{
			DPI = dpi;
			DPIFactor = dpiFactor;
			// Only direct items that are ContextMenuItem get the DPI. Items in sub-menus,
			// separators and groups are not updated.
			if (recursive)
				foreach (ToolStripItem item in Items)
					if (item is ContextMenuItem)
					{
						((ContextMenuItem)item).DPI = dpi;
						((ContextMenuItem)item).DPIFactor = dpiFactor;
					}
		}
	}

	public class ContextMenuItem : ToolStripMenuItem
	{
		private SpriteSet imageSprite;
		private int dpi = 96;

		public float DPIFactor { get; set; } = 1f;
		public bool UseDefaultStyle { get; set; }

		public int DPI
		{
			get { return dpi; }
			// Assigning the sprite again makes the item take its image at the new DPI.
			set { dpi = value; ImageSprite = imageSprite; }
		}

		public SpriteSet ImageSprite
		{
			get { return imageSprite; }
			set
			{
				imageSprite = value;
				// A null sprite leaves the current Image in place.
				if (value != null)
					Image = value.GetImage(dpi);
			}
		}
	}

	public class ContextMenuSeparator : ToolStripSeparator
	{
		public bool UseDefaultStyle { get; set; }
	}

	/// <summary>A caption line that heads a group of items.</summary>
	public class ContextMenuGroup : ToolStripLabel
	{
		public bool UseDefaultStyle { get; set; }

		public ContextMenuGroup()
		{
			// Bold is built on the control's current font, so its family and size are kept.
			Font = new Font(Font, FontStyle.Bold);
		}
	}
}
