// Stands in for DevExpress.XtraBars: a bar manager whose bars show their item links as tool strip buttons in their dock controls, raising ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
		public BarItem Item { get; }
		public BarItemLink Link { get; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarItemLink
	{
		internal BarItemLink(BarItem item) { Item = item; }
		public BarItem Item { get; }
	}

	public class BarItem : Component
	{
		string caption = "";
		Image glyph;
		BarItemVisibility visibility;
		bool enabled = true;
		internal event EventHandler Changed;
		public BarManager Manager { get; internal set; }
		public string Name { get; set; }
		public int Id { get; set; }
		public string Hint { get; set; }
		public object Tag { get; set; }
		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
		public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
		public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; OnChanged(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
		public event ItemClickEventHandler ItemClick;
		public void PerformClick() { var e = new ItemClickEventArgs(this, new BarItemLink(this)); ItemClick?.Invoke(this, e); Manager?.RaiseItemClick(e); }
		void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class BarButtonItem : BarItem { }

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) { Item = item; }
		public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
		public BarItem Item { get; }
		public bool BeginGroup { get; set; }
	}

	public class OptionsBar
	{
		public bool AllowQuickCustomization { get; set; }
		public bool DisableClose { get; set; }
		public bool DisableCustomization { get; set; }
		public bool DrawDragBorder { get; set; }
		public bool MultiLine { get; set; }
		public bool UseWholeRow { get; set; }
	}

	public class LinksInfo : List<LinkPersistInfo> { }

	public class Bar
	{
		public string BarName { get; set; }
		public string Text { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public Point FloatLocation { get; set; }
		public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
		public OptionsBar OptionsBar { get; } = new OptionsBar();
		public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
		public BarManager Manager { get; internal set; }
		bool visible = true;
		internal event EventHandler VisibleChanged;
		public bool Visible { get { return visible; } set { visible = value; VisibleChanged?.Invoke(this, EventArgs.Empty); } }
	}

	public class Bars : Collection<Bar>
	{
		public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
	}

	public class BarItems : Collection<BarItem>
	{
		public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
	}

	/// <summary>A strip that holds the buttons of the bars docked in it.</summary>
	public class BarDockControl : Control
	{
		readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, RenderMode = ToolStripRenderMode.System, BackColor = Color.Transparent };
		public BarDockControl() { Controls.Add(strip); Appearance.Changed += (s, e) => { if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor; }; SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public BarManager Manager { get; set; }
		internal void Show(IEnumerable<Bar> bars)
		{
			strip.Items.Clear();
			foreach (var bar in bars)
				foreach (var link in bar.LinksPersistInfo)
				{
					var item = link.Item;
					if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
					var button = new ToolStripButton(item.Caption, item.Glyph) { ToolTipText = item.Hint, Tag = item, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
					EventHandler update = (s, e) => { button.Text = item.Caption; button.Image = item.Glyph; button.Visible = bar.Visible && item.Visibility != BarItemVisibility.Never; button.Enabled = item.Enabled; };
					update(null, null);
					button.Click += (s, e) => item.PerformClick();
					item.Changed += update;
					bar.VisibleChanged += update;
					strip.Items.Add(button);
				}
		}
	}

	public class StandaloneBarDockControl : BarDockControl { }

	/// <summary>Holds the bars and items of a form or control and puts each bar into its dock control at EndInit.</summary>
	public class BarManager : Component, ISupportInitialize
	{
		public BarManager() { }
		public BarManager(IContainer container) { container?.Add(this); }
		public Bars Bars { get; } = new Bars();
		public BarItems Items { get; } = new BarItems();
		public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
		public Control Form { get; set; }
		public int MaxItemId { get; set; }
		public bool AllowCustomization { get; set; }
		public bool AllowMoveBarOnToolbar { get; set; }
		public bool AllowQuickCustomization { get; set; }
		public bool AllowShowToolbarsPopup { get; set; }
		public event ItemClickEventHandler ItemClick;
		internal void RaiseItemClick(ItemClickEventArgs e) { ItemClick?.Invoke(this, e); }
		static DockStyle Docks(BarDockStyle s) { return s == BarDockStyle.Top ? DockStyle.Top : s == BarDockStyle.Bottom ? DockStyle.Bottom : s == BarDockStyle.Left ? DockStyle.Left : s == BarDockStyle.Right ? DockStyle.Right : DockStyle.None; }
		public void BeginInit() { }
		public void EndInit()
		{
			foreach (var item in Items) item.Manager = this;
			foreach (var bar in Bars) bar.Manager = this;
			foreach (var dock in DockControls)
			{
				dock.Manager = this;
				var bars = new List<Bar>();
				foreach (var bar in Bars)
					if (bar.DockStyle == BarDockStyle.Standalone ? bar.StandaloneBarDockControl == dock : !(dock is StandaloneBarDockControl) && Docks(bar.DockStyle) == dock.Dock)
						bars.Add(bar);
				dock.Show(bars);
			}
		}
	}
}

