// Stands in for DevExpress.XtraTab: a tab control that shows its selected page, with a clickable header strip unless ShowTabHeader is False.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
	public enum TabOrientation { Default, Horizontal, Vertical }
	public enum TabHeaderLocation { Top, Bottom, Left, Right }

	public class XtraTabPage : Panel
	{
		bool pageVisible = true;
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public bool PageVisible { get { return pageVisible; } set { pageVisible = value; (Parent as XtraTabControl)?.Invalidate(); } }
		public bool PageEnabled { get; set; } = true;
		public Image Image { get; set; }
		public string Tooltip { get; set; }
	}

	public class TabPageChangingEventArgs : CancelEventArgs
	{
		public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		public XtraTabPage PrevPage { get; }
		public XtraTabPage Page { get; }
	}

	public class TabPageChangedEventArgs : EventArgs
	{
		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		public XtraTabPage PrevPage { get; }
		public XtraTabPage Page { get; }
	}

	public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class XtraTabPageCollection : Collection<XtraTabPage>
	{
		readonly XtraTabControl owner;
		internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
		public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
		public XtraTabPage Add(string text) { var p = new XtraTabPage { Text = text }; Add(p); return p; }
		protected override void InsertItem(int index, XtraTabPage item) { base.InsertItem(index, item); owner.PagesChanged(); }
		protected override void RemoveItem(int index) { owner.Controls.Remove(this[index]); base.RemoveItem(index); owner.PagesChanged(); }
	}

	/// <summary>Holds pages, one shown at a time; a page change can be cancelled in SelectedPageChanging.</summary>
	public class XtraTabControl : Control, ISupportInitialize
	{
		XtraTabPage selected;
		DefaultBoolean showTabHeader = DefaultBoolean.Default;
		TabOrientation headerOrientation;
		public XtraTabControl() { TabPages = new XtraTabPageCollection(this); SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); }
		public XtraTabPageCollection TabPages { get; }
		public event TabPageChangingEventHandler SelectedPageChanging;
		public event TabPageChangedEventHandler SelectedPageChanged;
		public BorderStyles BorderStyle { get; set; }
		public BorderStyles BorderStylePage { get; set; }
		public DefaultBoolean MultiLine { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public TabHeaderLocation HeaderLocation { get; set; }
		public TabOrientation HeaderOrientation { get { return headerOrientation; } set { headerOrientation = value; PerformLayout(); } }
		public DefaultBoolean ShowTabHeader { get { return showTabHeader; } set { showTabHeader = value; PerformLayout(); Invalidate(); } }
		public int SelectedTabPageIndex { get { return selected == null ? -1 : TabPages.IndexOf(selected); } set { SelectedTabPage = value < 0 ? null : TabPages[value]; } }
		public XtraTabPage SelectedTabPage
		{
			get { return selected; }
			set
			{
				if (value == selected) return;
				var prev = selected;
				if (prev != null && value != null)
				{
					var e = new TabPageChangingEventArgs(prev, value);
					SelectedPageChanging?.Invoke(this, e);
					if (e.Cancel) return;
				}
				selected = value;
				foreach (var p in TabPages) p.Visible = p == selected;
				Invalidate();
				SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, value));
			}
		}
		bool HeaderShown => showTabHeader != DefaultBoolean.False;
		bool Vertical => headerOrientation == TabOrientation.Vertical || HeaderLocation == TabHeaderLocation.Left || HeaderLocation == TabHeaderLocation.Right;
		const int HeaderSize = 24;
		public override Rectangle DisplayRectangle
		{
			get
			{
				var r = ClientRectangle;
				if (!HeaderShown) return r;
				return Vertical ? new Rectangle(r.X + 100, r.Y, Math.Max(0, r.Width - 100), r.Height) : new Rectangle(r.X, r.Y + HeaderSize, r.Width, Math.Max(0, r.Height - HeaderSize));
			}
		}
		internal void PagesChanged()
		{
			for (int i = 0; i < TabPages.Count; i++)
			{
				var p = TabPages[i];
				p.TabIndex = i;
				if (p.Parent != this) Controls.Add(p);
				p.Dock = DockStyle.Fill;
				p.Visible = p == selected;
			}
			if (selected == null && TabPages.Count > 0) SelectedTabPage = TabPages[0];
			Invalidate();
		}
		Rectangle HeaderBounds(int visibleIndex)
		{
			return Vertical ? new Rectangle(0, visibleIndex * HeaderSize, 100, HeaderSize) : new Rectangle(visibleIndex * 100, 0, 100, HeaderSize);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!HeaderShown) return;
			int n = 0;
			foreach (var p in TabPages)
			{
				if (!p.PageVisible) continue;
				var r = HeaderBounds(n++);
				if (p == selected) e.Graphics.FillRectangle(SystemBrushes.Window, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
				TextRenderer.DrawText(e.Graphics, p.Text, Font, r, p.PageEnabled ? ForeColor : SystemColors.GrayText);
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!HeaderShown) return;
			int n = 0;
			foreach (var p in TabPages)
			{
				if (!p.PageVisible) continue;
				if (HeaderBounds(n++).Contains(e.Location) && p.PageEnabled) { SelectedTabPage = p; return; }
			}
		}
		public void BeginInit() { }
		public void EndInit() { PagesChanged(); }
	}
}
