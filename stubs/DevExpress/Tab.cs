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

	public class XtraTabPage : Panel
	{
		bool pageVisible = true;
		public bool PageVisible { get { return pageVisible; } set { pageVisible = value; Parent?.Invalidate(); } }
	}

	public class TabPageChangingEventArgs : CancelEventArgs
	{
		internal TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		public XtraTabPage PrevPage { get; }
		public XtraTabPage Page { get; }
	}

	public class TabPageChangedEventArgs : EventArgs
	{
		internal TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		/// <summary>
		/// PrevPage and Page are internal here, unlike DevExpress, where SelectedPageChanged
		/// handlers can read them.
		/// </summary>
		internal XtraTabPage PrevPage { get; }
		internal XtraTabPage Page { get; }
	}

	public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	/// <summary>The pages of a tab control; a page's TabIndex is its place in the list.</summary>
	public class XtraTabPageCollection : Collection<XtraTabPage>
	{
		readonly XtraTabControl owner;
		internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
		public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
		protected override void InsertItem(int index, XtraTabPage item) { base.InsertItem(index, item); owner.PagesChanged(); }
	}

	/// <summary>Holds pages, one shown at a time; a page change can be cancelled in SelectedPageChanging.</summary>
	public class XtraTabControl : Control, ISupportInitialize
	{
		const int HeaderHeight = 24, HeaderWidth = 100;
		XtraTabPage selected;
		DefaultBoolean showTabHeader = DefaultBoolean.Default;
		public XtraTabControl() { TabPages = new XtraTabPageCollection(this); SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); }
		public XtraTabPageCollection TabPages { get; }
		public event TabPageChangingEventHandler SelectedPageChanging;
		public event TabPageChangedEventHandler SelectedPageChanged;
		public BorderStyles BorderStyle { get; set; }
		public BorderStyles BorderStylePage { get; set; }
		/// <summary>
		/// MultiLine is stored but never read, so headers always run in a single row, unlike
		/// DevExpress, which wraps them onto more rows when it is true.
		/// </summary>
		public DefaultBoolean MultiLine { get; set; }
		public TabOrientation HeaderOrientation { get; set; }
		public DefaultBoolean ShowTabHeader { get { return showTabHeader; } set { showTabHeader = value; PerformLayout(); Invalidate(); } }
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
		bool Vertical => HeaderOrientation == TabOrientation.Vertical;
		public override Rectangle DisplayRectangle
		{
			get
			{
				var r = ClientRectangle;
				if (!HeaderShown) return r;
				return Vertical ? new Rectangle(r.X + HeaderWidth, r.Y, Math.Max(0, r.Width - HeaderWidth), r.Height) : new Rectangle(r.X, r.Y + HeaderHeight, r.Width, Math.Max(0, r.Height - HeaderHeight));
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
		Rectangle HeaderBounds(int n) { return Vertical ? new Rectangle(0, n * HeaderHeight, HeaderWidth, HeaderHeight) : new Rectangle(n * HeaderWidth, 0, HeaderWidth, HeaderHeight); }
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
				TextRenderer.DrawText(e.Graphics, p.Text, Font, r, ForeColor);
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!HeaderShown) return;
			int n = 0;
			foreach (var p in TabPages)
				if (p.PageVisible && HeaderBounds(n++).Contains(e.Location)) { SelectedTabPage = p; return; }
		}
		public void BeginInit() { }
		public void EndInit() { PagesChanged(); }
	}
}
