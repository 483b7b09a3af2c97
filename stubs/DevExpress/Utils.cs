// Stands in for DevExpress.Utils (appearances, tool tips, shortcuts) and DevExpress.Utils.Drawing, as part 009 calls them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }
	public enum WordWrap { Default, Wrap, NoWrap }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum ToolTipType { Default, Standard, SuperTip, Flyout }
	public enum ToolTipStyle { Default, WindowsXP, Windows7 }

	public class TextOptions
	{
		public WordWrap WordWrap { get; set; }
		public VertAlignment VAlignment { get; set; }
		public HorzAlignment HAlignment { get; set; }
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseImage { get; set; }
	}

	/// <summary>Colours, font and text layout of a control or of a part of one; a change is passed on to the control that shows it.</summary>
	public class AppearanceObject
	{
		Color backColor = Color.Empty, foreColor = Color.Empty;
		Font font;
		internal event EventHandler Changed;
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
		public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
		/// <summary>
		/// Setting Font or Image turns on no use flag here, unlike DevExpress, where it sets
		/// Options.UseFont or Options.UseImage.
		/// </summary>
		public Font Font { get { return font; } set { font = value; OnChanged(); } }
		public Image Image { get; set; }
		void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
		internal Color GetBackColor(Color fallback) { return Options.UseBackColor && !backColor.IsEmpty ? backColor : fallback; }
		internal Color GetForeColor(Color fallback) { return Options.UseForeColor && !foreColor.IsEmpty ? foreColor : fallback; }
	}

	public class SerializableAppearanceObject : AppearanceObject { }

	public struct KeyShortcut
	{
		public KeyShortcut(Keys key) { Key = key; }
		internal Keys Key { get; }
	}

	public class ToolTipItem
	{
		public Image Image { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public class SuperToolTip
	{
		public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
	}

	public class ToolTipControlInfo
	{
		public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
		internal object Object { get; }
		internal string Text { get; }
	}

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point pos) { SelectedControl = control; ControlMousePosition = pos; }
		public Control SelectedControl { get; }
		public Point ControlMousePosition { get; }
		public ToolTipControlInfo Info { get; set; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

	/// <summary>Shows tool tips for the controls that name it: the text its GetActiveObjectInfo handlers give, or the image of a control's super tip.</summary>
	public class ToolTipController : Component
	{
		readonly ToolTip tip = new ToolTip();
		readonly Dictionary<Control, SuperToolTip> superTips = new Dictionary<Control, SuperToolTip>();
		public ToolTipController(IContainer container)
		{
			container?.Add(this);
			tip.Popup += (s, e) => { if (Image(e.AssociatedControl) is Image i) e.ToolTipSize = i.Size + new Size(8, 8); };
			tip.Draw += (s, e) =>
			{
				e.DrawBackground(); e.DrawBorder();
				if (Image(e.AssociatedControl) is Image i) e.Graphics.DrawImage(i, 4, 4, i.Width, i.Height); else e.DrawText();
			};
		}
		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
		public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
		public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
		public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
		public ToolTipType ToolTipType { get; set; }
		public ToolTipStyle ToolTipStyle { get; set; }
		Image Image(Control c) { return superTips.TryGetValue(c, out var t) && t.Items.Count > 0 ? t.Items[0].Image : null; }
		internal void Attach(Control c) { c.MouseMove += OnMouseMove; }
		internal void SetSuperTip(Control c, SuperToolTip superTip)
		{
			if (superTip == null) return;
			superTips[c] = superTip;
			tip.OwnerDraw = true;
			tip.SetToolTip(c, " ");
		}
		void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (GetActiveObjectInfo == null) return;
			var args = new ToolTipControllerGetActiveObjectInfoEventArgs((Control)sender, e.Location);
			GetActiveObjectInfo(this, args);
			string text = args.Info?.Text;
			if (tip.GetToolTip((Control)sender) != (text ?? "")) tip.SetToolTip((Control)sender, text);
		}
		protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
	}
}

namespace DevExpress.Utils.Drawing
{
	/// <summary>Wraps the Graphics a painter draws on.</summary>
	public class GraphicsCache : IDisposable
	{
		public GraphicsCache(Graphics g) { Graphics = g; }
		internal Graphics Graphics { get; }
		public void Dispose() { }
	}

	public class ObjectInfoArgs
	{
		public Rectangle Bounds { get; set; }
		internal GraphicsCache Cache { get; set; }
	}

	public class ObjectPainter
	{
		public virtual void DrawObject(ObjectInfoArgs e) { }
	}
}
