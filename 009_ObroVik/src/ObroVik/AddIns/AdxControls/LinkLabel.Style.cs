using System;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	public partial class LinkLabel
	{
		private LabelStyle style;

		/// <summary>The font and colors of the link: the normal state gives the font and link color, the pressed state the active link color; changes show at once.</summary>
		public LabelStyle Style
		{
			get
			{
				if (style == null)
					Style = new LabelStyle();
				return style;
			}
			set
			{
				if (style != null)
				{
					style.Normal.Changed -= OnStyleChanged;
					style.Pressed.Changed -= OnStyleChanged;
				}
				style = value;
				if (style != null)
				{
					style.Normal.Changed += OnStyleChanged;
					style.Pressed.Changed += OnStyleChanged;
					OnStyleChanged(this, EventArgs.Empty);
				}
			}
		}

		private void OnStyleChanged(object sender, EventArgs e)
		{
			if (style.Normal.Font != null)
				Font = style.Normal.Font;
			if (!style.Normal.ForeColor.IsEmpty)
				LinkColor = style.Normal.ForeColor;
			if (!style.Pressed.ForeColor.IsEmpty)
				ActiveLinkColor = style.Pressed.ForeColor;
		}
	}
}
