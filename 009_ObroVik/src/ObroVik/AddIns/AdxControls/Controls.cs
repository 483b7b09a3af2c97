using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	public class Label : System.Windows.Forms.Label
	{
		private LabelType labelType;
		private LabelStyle style;

		public AutoSizeMode AutoSizeMode { get; set; }

		/// <summary>Header and title types show bold or larger text.</summary>
		public LabelType LabelType
		{
			get { return labelType; }
			set
			{
				labelType = value;
				switch (value)
				{
					// Both SemiBold and Semibold map to bold. The style is applied to the current
					// Font, so family and size stay.
					case LabelType.Header: case LabelType.Header2: case LabelType.HeadingLabel: case LabelType.ExternalHeader: case LabelType.Bold: case LabelType.BoldText: case LabelType.SemiBold: case LabelType.Semibold:
						Font = new Font(Font, FontStyle.Bold);
						break;
					case LabelType.Title: case LabelType.BoldTitle: case LabelType.BlueTitle: case LabelType.Large:
						// Title and Large give regular 12 pt, while BoldTitle and BlueTitle give
						// bold 12 pt. Any other type leaves Font as it is, even after an earlier
						// bold.
						Font = new Font(Font.FontFamily, 12f, value == LabelType.Title || value == LabelType.Large ? FontStyle.Regular : FontStyle.Bold);
						break;
				}
			}
		}

		/// <summary>The font and colors of the label; changes to the normal state show at once.</summary>
		public LabelStyle Style
		{
			get
			{
				// The default style is created through the setter, so the change handler is
				// attached to it.
				if (style == null)
					Style = new LabelStyle();
				return style;
			}
			set
			{
				// Detaches the old style so its later changes no longer reach this label.
				if (style != null)
					style.Normal.Changed -= OnStyleChanged;
				style = value;
				if (style != null)
				{
					style.Normal.Changed += OnStyleChanged;
					// The new style applies at once, without waiting for its first change.
					OnStyleChanged(this, EventArgs.Empty);
				}
			}
		}

		private void OnStyleChanged(object sender, EventArgs e)
		{
			// A null font or an empty colour keeps the label's own value.
			if (style.Normal.Font != null)
				Font = style.Normal.Font;
			if (!style.Normal.ForeColor.IsEmpty)
				ForeColor = style.Normal.ForeColor;
		}

		public void SetTooltip(string text)
		{
			Utils.SetTooltip(this, text);
		}
	}

	public class SimpleLabel : System.Windows.Forms.Label, IDpiControl
	{
		public int DPI { get; set; } = 96;
		public float DPIFactor { get; set; } = 1f;
	}

	public partial class LinkLabel : System.Windows.Forms.LinkLabel
	{
		public LinkLabelType LinkLabelType { get; set; }

		public void SetTooltip(string text)
		{
			Utils.SetTooltip(this, text);
		}
	}

	public partial class Button : System.Windows.Forms.Button
	{
		private SpriteSet imageSprite;
		private Image image, disabledImage;
		private ControlStyle style;

		public ButtonType ButtonType { get; set; }
		public int Badge { get; set; }
		public Image BadgeImage { get; set; }
		public Image DisabledBadgeImage { get; set; }
		public Padding BadgePaddings { get; set; }
		public bool DisableTableStyle { get; set; }
		public bool WithArrow { get; set; }
		public bool Pressed { get; set; }
		public SpriteSet DisabledImageSprite { get; set; }

		public ControlStyle Style
		{
			get { return style ?? (style = new ControlStyle()); }
			set { style = value; }
		}

		public new Image Image
		{
			get { return image; }
			set { image = value; UpdateImage(); }
		}

		/// <summary>Shown instead of Image while the button is disabled.</summary>
		public Image DisabledImage
		{
			get { return disabledImage; }
			set { disabledImage = value; UpdateImage(); }
		}

		public SpriteSet ImageSprite
		{
			get { return imageSprite; }
			set
			{
				imageSprite = value;
				// Sprites are always taken at 96 DPI here.
				Image = value == null ? null : value.GetImage(96);
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// The image is swapped before the base raises EnabledChanged, so handlers see the
			// image for the new state.
			UpdateImage();
			base.OnEnabledChanged(e);
		}

		private void UpdateImage()
		{
			Image shown = image;
			if (!Enabled)
				shown = disabledImage ?? (DisabledImageSprite != null ? DisabledImageSprite.GetImage(96) : image);
			base.Image = shown;
		}

		public void SetTooltip(string text)
		{
			Utils.SetTooltip(this, text);
		}
	}

	public class CheckBox : System.Windows.Forms.CheckBox
	{
		public bool UseDefaultStyle { get; set; }
	}

	/// <summary>The "back up the sheet" check box: Action tells what the backup does.</summary>
	public class CheckBoxBackup : CheckBox
	{
		private AutoBackupActions action;

		public bool EnableWorkbookAutoBackup { get; set; }
		public event EventHandler SettingsChanged;

		public AutoBackupActions Action
		{
			get { return action; }
			set
			{
				// Setting the same action raises no SettingsChanged.
				if (action == value)
					return;
				action = value;
				OnSettingsChanged();
			}
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// A check change is also reported as a settings change.
			OnSettingsChanged();
		}

		private void OnSettingsChanged()
		{
			if (SettingsChanged != null)
				SettingsChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>"My table has headers" check box: checked when the header has rows; RowsCount stays within 0..MaxRowsCount.</summary>
	public class CheckBoxHeaderRows : CheckBox
	{
		private int rowsCount;

		public bool CustomText { get; set; }
		public bool IsEditMode { get; set; }
		public int MaxRowsCount { get; set; } = int.MaxValue;
		public string TableName { get; set; }
		public event EventHandler RowsCountChanged;

		public int RowsCount
		{
			get { return rowsCount; }
			set
			{
				// Clamps the value, e.g. with MaxRowsCount 3, a value of 5 becomes 3 and -1
				// becomes 0.
				value = Math.Max(0, Math.Min(value, MaxRowsCount));
				if (rowsCount == value)
					return;
				rowsCount = value;
				// Setting Checked re-enters OnCheckedChanged. rowsCount is already set by then, so
				// the count does not change again.
				Checked = value > 0;
				if (RowsCountChanged != null)
					RowsCountChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			// The count is set first, so the handlers of CheckedChanged read it.
			if (Checked && rowsCount == 0)
				RowsCount = 1;
			else if (!Checked)
				RowsCount = 0;
			base.OnCheckedChanged(e);
		}
	}

	public class RadioButton : System.Windows.Forms.RadioButton
	{
		public bool UseDefaultStyle { get; set; }

		public void SetTooltip(string text)
		{
			Utils.SetTooltip(this, text);
		}
	}

	public class PictureBox : System.Windows.Forms.PictureBox
	{
		private SpriteSet imageSprite;

		public SpriteSet ImageSprite
		{
			get { return imageSprite; }
			set
			{
				imageSprite = value;
				Image = value == null ? null : value.GetImage(96);
			}
		}
	}

	/// <summary>A thin line (horizontal when wider than high) drawn in Style.Normal.BackColor.</summary>
	public class LineSeparator : Control
	{
		private ControlStyle style;
		public bool UseDefaultStyle { get; set; }

		public ControlStyle Style
		{
			get
			{
				if (style == null)
				{
					style = new ControlStyle();
					// The lazily made default draws in ControlDark and repaints when its Normal
					// state changes.
					style.Normal.BackColor = SystemColors.ControlDark;
					style.Normal.Changed += delegate { Invalidate(); };
				}
				return style;
			}
			set { style = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Padding p = Style.LinePaddings;
			using (Pen pen = new Pen(Style.Normal.BackColor, Style.LineWidth))
			{
				// A square control counts as horizontal.
				if (Width >= Height)
					e.Graphics.DrawLine(pen, p.Left, Height / 2, Width - p.Right, Height / 2);
				else
					e.Graphics.DrawLine(pen, Width / 2, p.Top, Width / 2, Height - p.Bottom);
			}
		}
	}

	/// <summary>The small "i" sign that shows a tooltip (and its picture) for the control it is bound to.</summary>
	public class InfoTip : Control
	{
		private SpriteSet superTipImageSprite;

		public InfoTipType InfoTipType { get; set; }
		public Control BindControl { get; set; }
		public bool ShowTopLeft { get; set; }
		public Image SuperTipImage { get; set; }

		public SpriteSet SuperTipImageSprite
		{
			get { return superTipImageSprite; }
			set
			{
				superTipImageSprite = value;
				SuperTipImage = value == null ? null : value.GetImage(96);
			}
		}

		public InfoTip()
		{
			Size = new Size(16, 16);
		}

		public void SetTooltip(string text)
		{
			// Shown for 5000 ms, with no title and no image.
			SetTooltip(null, text, null, 5000);
		}

		public void SetTooltip(string title, string text, Image image, int duration)
		{
			Utils.SetTooltip(this, title, text, image, duration);
			// The bound control gets the same tooltip, so hovering it also shows the text.
			if (BindControl != null)
				Utils.SetTooltip(BindControl, title, text, image, duration);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The diameter is the smaller side minus 1 so the edge is not clipped; a 16×16 control
			// gives 15.
			int d = Math.Min(Width, Height) - 1;
			e.Graphics.FillEllipse(Brushes.SteelBlue, 0, 0, d, d);
			TextRenderer.DrawText(e.Graphics, "i", Font, new Rectangle(0, 0, d, d), Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}

	public class Tooltip : ToolTip
	{
		public int DPI { get; set; } = 96;
		public float DPIFactor { get; set; } = 1f;
		public Image Image { get; set; }
		public bool ShowTopLeft { get; set; }
		public bool UseDefaultStyle { get; set; }

		public Tooltip() { }
		public Tooltip(System.ComponentModel.IContainer container) : base(container) { }
	}

	/// <summary>A color swatch; a click opens the color dialog. RGBString is the color as "r, g, b" (empty: no color).</summary>
	public class ColorPicker : Control
	{
		private Color color = Color.White;

		public bool UseDefaultStyle { get; set; }
		public event EventHandler ColorChanged;

		public Color Color
		{
			get { return color; }
			set
			{
				// The same colour causes no repaint and no ColorChanged.
				if (color == value)
					return;
				color = value;
				Invalidate();
				if (ColorChanged != null)
					ColorChanged(this, EventArgs.Empty);
			}
		}

		public string RGBString
		{
			// Only R, G and B are written, and alpha is dropped. Color.Empty reads back as "0, 0,
			// 0".
			get { return string.Format("{0}, {1}, {2}", color.R, color.G, color.B); }
			set
			{
				if (string.IsNullOrEmpty(value)) { Color = Color.Empty; return; }
				string[] parts = value.Split(',');
				// Needs three comma-separated integers from 0 to 255, otherwise Parse, the index
				// or FromArgb throws. The result has alpha 255.
				Color = Color.FromArgb(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()), int.Parse(parts[2].Trim()));
			}
		}

		public ColorPicker()
		{
			Size = new Size(40, 20);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// Cancelling the dialog keeps the colour.
			using (ColorDialog dlg = new ColorDialog { Color = color })
				if (dlg.ShowDialog(this) == DialogResult.OK)
					Color = dlg.Color;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Inset 2 px, with the size reduced by 5 so the outline (drawn one pixel larger) stays
			// inside. For 40×20 this covers x 2..37 and y 2..17.
			using (SolidBrush b = new SolidBrush(color))
				e.Graphics.FillRectangle(b, 2, 2, Width - 5, Height - 5);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 2, 2, Width - 5, Height - 5);
		}
	}

	public class ProgressBar : System.Windows.Forms.ProgressBar { }

	public class DateTimePicker : System.Windows.Forms.DateTimePicker
	{
		public event ValueChangingEventHandler ValueChanging;
		// The text box settings its designers set (the picker shows no error mark or placeholder of its own).
		public bool AutoResetErrorMode { get; set; }
		public TextBoxErrorMode ErrorMode { get; set; }
		public string Placeholder { get; set; }
		public bool UseDefaultStyle { get; set; }
	}

}
