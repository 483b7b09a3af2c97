using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Styles
{
	/// <summary>
	/// csNormal and Default are other names for Normal (0). Members without a value take the one
	/// before plus one, so reordering or inserting members changes their numbers.
	/// </summary>
	public enum ControlState
	{
		Normal,
		csNormal = Normal,
		Hover,
		Pushed,
		Disabled,
		// A node of the merge tools sheet lists: its default look, or checked.
		Default = Normal,
		Checked
	}

	/// <summary>Colors and font of a control in one state; a change raises Changed so the control repaints.</summary>
	public class StateStyle
	{
		private Font font;
		private Color foreColor, backColor;
		public event EventHandler Changed;

		public Font Font { get { return font; } set { font = value; OnChanged(); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
		public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
		public int BorderWidth { get { return borderWidth; } set { borderWidth = value; OnChanged(); } }
		public Color BorderColor { get { return borderColor; } set { borderColor = value; OnChanged(); } }
		private int borderWidth;
		private Color borderColor;

		/// <summary>
		/// Raised on every set, even when the value is the same, so each assignment can cause a
		/// repaint.
		/// </summary>
		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class ControlStyle
	{
		public StateStyle Normal { get; set; } = new StateStyle();
		public StateStyle Hover { get; set; } = new StateStyle();
		public StateStyle Pressed { get; set; } = new StateStyle();
		public StateStyle Disabled { get; set; } = new StateStyle();
		public StateStyle SelectedUnfocused { get; set; } = new StateStyle();
		public Padding ArrowPaddings { get; set; }
		/// <summary>The line of a separator: its width and the space left free at its ends.</summary>
		public int LineWidth { get; set; } = 1;
		public Padding LinePaddings { get; set; }

		public ControlStyle() { }

		public ControlStyle(Font font, Color foreColor, Color backColor)
		{
			foreach (StateStyle s in States)
			{
				s.Font = font;
				s.ForeColor = foreColor;
				s.BackColor = backColor;
			}
			// Set after the loop so the loop's foreColor does not overwrite the grey text of the
			// disabled state.
			Disabled.ForeColor = SystemColors.GrayText;
		}

		private StateStyle[] States
		{
			// A new array is built on each call, so the loops reach StateStyle objects assigned
			// through the properties after construction.
			get { return new[] { Normal, Hover, Pressed, Disabled, SelectedUnfocused }; }
		}

		public StateStyle GetState(ControlState state)
		{
			switch (state)
			{
				case ControlState.Hover: return Hover;
				case ControlState.Pushed: return Pressed;
				case ControlState.Disabled: return Disabled;
				// Any state not listed, Normal included, maps to Normal. SelectedUnfocused is
				// reached only through its property.
				default: return Normal;
			}
		}

		/// <summary>The state's font scaled from 96 DPI to the given DPI.</summary>
		public Font GetFont(ControlState state, int dpi)
		{
			// Falls back to the Normal font, then to the system default, so the result is never
			// null.
			Font f = GetState(state).Font ?? Normal.Font ?? SystemFonts.DefaultFont;
			// At 96 DPI, or with no DPI (0 or less), the stored Font itself is returned, not a
			// copy. Otherwise a new Font is made, for example 9pt at 144 DPI gives 13.5pt in the
			// same unit.
			return dpi == 96 || dpi <= 0 ? f : new Font(f.FontFamily, f.Size * dpi / 96f, f.Style, f.Unit);
		}

		public Color GetBackColor(ControlState state)
		{
			return GetState(state).BackColor;
		}

		public Color GetForeColor(ControlState state = ControlState.Normal)
		{
			return GetState(state).ForeColor;
		}

		public int GetBorderWidth(ControlState state)
		{
			return GetState(state).BorderWidth;
		}

		public Color GetBorderColor(ControlState state)
		{
			return GetState(state).BorderColor;
		}

		public void ChangeBackColor(Color color)
		{
			foreach (StateStyle s in States)
				s.BackColor = color;
		}

		public void ChangeForeColor(Color color)
		{
			foreach (StateStyle s in States)
				s.ForeColor = color;
		}

		public void ChangeFontStyle(FontStyle style)
		{
			// States without a font stay without one. The new style replaces the old one and is
			// not added to it.
			foreach (StateStyle s in States)
				if (s.Font != null)
					s.Font = new Font(s.Font, style);
		}

		public void ChangeFontSize(float size)
		{
			foreach (StateStyle s in States)
				if (s.Font != null)
					s.Font = new Font(s.Font.FontFamily, size, s.Font.Style);
		}
	}

	public class LabelStyle : BaseStyle
	{
		public LabelStyle() { }
		public LabelStyle(Font font, Color foreColor) : base(font, foreColor, Color.Transparent) { }
	}

	public class TableRowStyle
	{
		public int DefaultHeight { get; set; } = 22;
		public int ChildNodeIndent { get; set; } = 16;
	}

	/// <summary>The suite's shared styles.</summary>
	public class StyleSet
	{
		/// <summary>
		/// One shared instance: its label styles are shared objects, so changing one changes every
		/// control that uses it.
		/// </summary>
		public static StyleSet Instance { get; } = new StyleSet();

		private const string FontName = "Segoe UI";
		public LabelStyle Label { get; } = new LabelStyle(new Font(FontName, 9f), SystemColors.ControlText);
		public LabelStyle BoldLabel { get; } = new LabelStyle(new Font(FontName, 9f, FontStyle.Bold), SystemColors.ControlText);
		public LabelStyle TitleLabel { get; } = new LabelStyle(new Font(FontName, 12f), SystemColors.ControlText);
		public LabelStyle BoldTitleLabel { get; } = new LabelStyle(new Font(FontName, 12f, FontStyle.Bold), SystemColors.ControlText);
		public LabelStyle BlueTitleLabel { get; } = new LabelStyle(new Font(FontName, 12f), Color.FromArgb(51, 102, 153));
		public LabelStyle DescriptionLabel { get; } = new LabelStyle(new Font(FontName, 9f), Color.FromArgb(109, 109, 109));
		public LabelStyle LinkLabel { get; } = new LabelStyle(new Font(FontName, 9f, FontStyle.Underline), Color.FromArgb(0, 102, 204));
		public TableRowStyle TableRow { get; } = new TableRowStyle();
	}
}
