// Stands in for DevExpress.XtraBars: a bar manager whose standalone bars show their items as tool strip buttons in their dock control (an item's glyph at its own size, its hint as tooltip; its caption when it has no glyph), raising ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never }
	public enum BarDockStyle { None, Standalone }

	public class ItemClickEventArgs : EventArgs { }

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarItem : Component
	{
		string caption = "";
		Image glyph;
		BarItemVisibility visibility;
		internal event EventHandler Changed;
		public string Name { get; set; }
		public int Id { get; set; }
		public string Hint { get; set; }
		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
		public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
		public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; OnChanged(); } }
		public event ItemClickEventHandler ItemClick;
		internal void PerformClick() { ItemClick?.Invoke(this, new ItemClickEventArgs()); }
		void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class BarButtonItem : BarItem { }

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) { Item = item; }
		internal BarItem Item { get; }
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

	public class Bar
	{
		bool visible = true;
		internal event EventHandler VisibleChanged;
		public string BarName { get; set; }
		public string Text { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public Point FloatLocation { get; set; }
		public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
		public OptionsBar OptionsBar { get; } = new OptionsBar();
		public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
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
		readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, RenderMode = ToolStripRenderMode.System, LayoutStyle = ToolStripLayoutStyle.Flow };
		public BarDockControl() { Controls.Add(strip); Appearance.Changed += (s, e) => { if (Appearance.BackColor.A == 255) strip.BackColor = BackColor = Appearance.BackColor; }; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		internal void Show(Bar bar)
		{
			foreach (var link in bar.LinksPersistInfo)
			{
				var item = link.Item;
				var button = new ToolStripButton();
				EventHandler update = (s, e) => { button.Text = item.Caption; button.Image = item.Glyph; button.DisplayStyle = item.Glyph != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text; button.AutoSize = item.Glyph == null; button.Size = item.Glyph?.Size ?? button.Size; button.ToolTipText = item.Hint; button.Visible = bar.Visible && item.Visibility != BarItemVisibility.Never; };
				update(null, null);
				button.Click += (s, e) => item.PerformClick();
				item.Changed += update;
				bar.VisibleChanged += update;
				strip.Items.Add(button);
			}
		}
	}

	public class StandaloneBarDockControl : BarDockControl { }

	/// <summary>Holds the bars and items of a form or control and puts each standalone bar into its dock control at EndInit.</summary>
	public class BarManager : Component, ISupportInitialize
	{
		public BarManager(IContainer container) { container?.Add(this); }
		public Bars Bars { get; } = new Bars();
		public BarItems Items { get; } = new BarItems();
		public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
		public Control Form { get; set; }
		public int MaxItemId { get; set; }
		/// <summary>
		/// These flags are only stored here, while DevExpress acts on them.
		/// </summary>
		public bool AllowCustomization { get; set; }
		public bool AllowMoveBarOnToolbar { get; set; }
		public bool AllowQuickCustomization { get; set; }
		public void BeginInit() { }
		/// <summary>
		/// Buttons are made only here, so bars or links added after EndInit never show, and a
		/// second EndInit adds the buttons again; DevExpress shows links added at run time.
		/// </summary>
		public void EndInit()
		{
			foreach (var bar in Bars)
				if (bar.DockStyle == BarDockStyle.Standalone && DockControls.Contains(bar.StandaloneBarDockControl)) bar.StandaloneBarDockControl.Show(bar);
		}
	}
}
