using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	public class Panel : System.Windows.Forms.Panel, IDpiControl
	{
		private ControlStyle style;

		public PanelType PanelType { get; set; }
		public int DPI { get; set; } = 96;
		public float DPIFactor { get; set; } = 1f;

		public ControlStyle Style
		{
			get { return style ?? (style = new ControlStyle()); }
			set { style = value; }
		}
	}

	public class SimplePanel : System.Windows.Forms.Panel { }

	public class TableLayoutPanel : System.Windows.Forms.TableLayoutPanel { }

	/// <summary>
	/// A group with a caption bar (and a description under it when ShowDescription is on) over PanelControls,
	/// the panel that holds the group's controls. Collapsed, only the caption bar shows; expanded, the
	/// group is DefaultHeight high.
	/// </summary>
	public class ExpandablePanel : Panel
	{
		private const int CaptionHeight = 42;
		private bool expanded = true;
		private int defaultHeight;
		private string caption = string.Empty, description = string.Empty;
		private bool showDescription;
		private int defaultHeaderHeight = CaptionHeight;
		protected readonly Panel panelControls = new Panel { Dock = DockStyle.Fill, Name = "panelControls" };

		public event EventHandler BeforeChangeExpanded;
		public event EventHandler ExpandedChanged;

		public ExpandablePanel()
		{
			Controls.Add(panelControls);
			UpdateHeader();
		}

		public Panel PanelControls { get { return panelControls; } }
		public bool HeaderLineVisible { get; set; }
		public bool BottomLineVisible { get; set; }
		public bool UseDefaultStyle { get; set; }
		public SpriteSet ImageSprite { get; set; }

		public string Caption
		{
			get { return caption; }
			set { caption = value ?? string.Empty; Invalidate(); }
		}

		public string Description
		{
			get { return description; }
			set { description = value ?? string.Empty; Invalidate(); }
		}

		public bool ShowDescription
		{
			get { return showDescription; }
			set { showDescription = value; UpdateHeader(); }
		}

		/// <summary>The header's height (caption and description) when the description shows.</summary>
		public int DefaultHeaderHeight
		{
			get { return defaultHeaderHeight; }
			set { defaultHeaderHeight = value; UpdateHeader(); }
		}

		/// <summary>The height of the expanded group.</summary>
		public int DefaultHeight
		{
			get { return defaultHeight; }
			set { defaultHeight = value; if (expanded && value > 0) Height = value; }
		}

		private int HeaderHeight { get { return showDescription ? defaultHeaderHeight : CaptionHeight; } }

		private void UpdateHeader()
		{
			Padding = new Padding(0, HeaderHeight, 0, 0);
			if (!expanded) Height = HeaderHeight;
			Invalidate();
		}

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
					return;
				if (BeforeChangeExpanded != null)
					BeforeChangeExpanded(this, EventArgs.Empty);
				expanded = value;
				panelControls.Visible = value;
				Height = value ? (defaultHeight > 0 ? defaultHeight : Height) : HeaderHeight;
				Invalidate();
				if (ExpandedChanged != null)
					ExpandedChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>A collapsed group keeps the caption bar's height whatever the layout asks.</summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, expanded ? height : HeaderHeight, specified);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Y < CaptionHeight)
				Expanded = !Expanded;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle bar = new Rectangle(0, 0, Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ControlLight, bar);
			TextRenderer.DrawText(e.Graphics, (expanded ? "\u25BC " : "\u25BA ") + caption, Font, bar, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			if (showDescription)
				TextRenderer.DrawText(e.Graphics, description, Font, new Rectangle(0, CaptionHeight, Width, HeaderHeight - CaptionHeight), SystemColors.GrayText, TextFormatFlags.WordBreak | TextFormatFlags.Left);
			if (HeaderLineVisible)
				e.Graphics.DrawLine(SystemPens.ControlDark, 0, CaptionHeight - 1, Width, CaptionHeight - 1);
			if (BottomLineVisible)
				e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
		}
	}

	/// <summary>
	/// The bottom bar of the suite's windows: help, options and about links. F1 and the help link ask
	/// the owner for the help page through AdxHelpLinkNeeded and open it.
	/// </summary>
	public partial class BottomPanel : Panel
	{
		public delegate void ClickEventHandler(object sender, EventArgs e);

		private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Left, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.RightToLeft, WrapContents = false };
		private readonly System.Windows.Forms.LinkLabel linkHelp = new System.Windows.Forms.LinkLabel { Text = "Help", AutoSize = true, Margin = new Padding(6) };
		private readonly System.Windows.Forms.LinkLabel linkOptions = new System.Windows.Forms.LinkLabel { Text = "Options", AutoSize = true, Margin = new Padding(6) };

		public int AdditionalLeftIndent { get; set; }
		public bool AutoCheckThreatInfo { get; set; }
		public bool NeverShowActivateButton { get; set; }
		public bool ShowAboutButton { get; set; }
		public bool ShowActivateButton { get; set; }
		public bool ShowBarMenu { get; set; }
		public bool ShowCollectionHelp { get; set; }
		public bool ShowF1Button { get; set; }
		public bool ShowHomeButton { get; set; }
		public bool ShowLogoButton { get; set; }
		public bool ShowNoticeButton { get; set; }
		public bool ShowSupportButton { get; set; }
		/// <summary>The licence properties of the add-in.</summary>
		public ObroVik.AddIns.Common.AdxThreadInfoProperties ThreadInfoProperties { get; set; }
		public List<Control> CustomControls { get; } = new List<Control>();
		public List<Control> CustomButtons { get { return CustomControls; } }

		/// <summary>The help link: the owner's handler shows the help; without one the page of AdxHelpLinkNeeded opens.</summary>
		public event ClickEventHandler AdxHelpClick;

		public event HelpLinkNeededEventHandler AdxHelpLinkNeeded;
		public event ClickEventHandler AdxOptionsClick;
		public event AdxAddinNameNeededEventArgsEventHandler AdxAddinNameNeeded;

		public BottomPanel()
		{
			Height = 32;
			links.Controls.Add(linkHelp);
			Controls.Add(links);
			linkHelp.LinkClicked += delegate
			{
				if (AdxHelpClick != null)
					AdxHelpClick(this, EventArgs.Empty);
				else
					OpenHelp(HelpActionSource.HelpButton);
			};
			linkOptions.LinkClicked += delegate
			{
				if (AdxOptionsClick != null)
					AdxOptionsClick(this, EventArgs.Empty);
			};
		}

		/// <summary>A control the owner puts at the panel's left edge (Merge Same's command bar) starts right of the links, so neither covers the other.</summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control != links && e.Control.Left < links.Right)
				e.Control.Left = links.Right;
		}

		/// <summary>The custom controls listed before the panel is shown (Find and Replace's options button) join the links.</summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			UpdateState();
		}

		public bool ShowHelpButton
		{
			get { return linkHelp.Visible; }
			set { linkHelp.Visible = value; }
		}

		public bool ShowOptionsButton
		{
			get { return links.Controls.Contains(linkOptions); }
			set
			{
				if (value)
					links.Controls.Add(linkOptions);
				else
					links.Controls.Remove(linkOptions);
			}
		}

		/// <summary>Shows the custom controls that were added since the last call.</summary>
		public void UpdateState()
		{
			foreach (Control c in CustomControls)
				if (!links.Controls.Contains(c))
					links.Controls.Add(c);
		}

		/// <summary>The F1 key: opens the help page the owner gives for the window's caption.</summary>
		public void RaiseF1Click()
		{
			OpenHelp(HelpActionSource.Caption);
		}

		internal string GetHelpLink(HelpActionSource source)
		{
			HelpLinkNeededEventArgs e = new HelpLinkNeededEventArgs(source);
			if (AdxHelpLinkNeeded != null)
				AdxHelpLinkNeeded(this, e);
			return e.Link;
		}

		private void OpenHelp(HelpActionSource source)
		{
			string link = GetHelpLink(source);
			if (!string.IsNullOrEmpty(link))
				Process.Start(link);
		}
	}

	public partial class CalendarPopupPanel : Panel { }

	public class TabPage : Panel { }

	/// <summary>Pages of which one shows at a time; the header row lists the page captions.</summary>
	public partial class TabControl : Control
	{
		private const int HeaderHeight = 24;
		private int activeIndex = -1;
		private bool showHeader = true;

		public TabType TabType { get; set; }
		public List<TabPage> TabPages { get; } = new List<TabPage>();
		public event EventHandler TabChanged;
		public event TabChangingEventHandler TabChanging;

		public bool ShowHeader
		{
			get { return showHeader; }
			set { showHeader = value; PerformLayout(); Invalidate(); }
		}

		public TabPage ActiveTab
		{
			get { return activeIndex >= 0 && activeIndex < TabPages.Count ? TabPages[activeIndex] : null; }
			set { ActiveTabIndex = TabPages.IndexOf(value); }
		}

		/// <summary>Changing the page asks TabChanging first; a cancel keeps the old page.</summary>
		public int ActiveTabIndex
		{
			get { return activeIndex; }
			set
			{
				if (value == activeIndex)
					return;
				TabChangingEventArgs e = new TabChangingEventArgs(activeIndex, value);
				if (TabChanging != null)
					TabChanging(this, e);
				if (e.Cancel)
					return;
				activeIndex = value;
				PerformLayout();
				Invalidate();
				if (TabChanged != null)
					TabChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			int top = showHeader ? HeaderHeight : 0;
			for (int i = 0; i < TabPages.Count; i++)
			{
				TabPage page = TabPages[i];
				if (!Controls.Contains(page))
					Controls.Add(page);
				page.Bounds = new Rectangle(0, top, Width, Math.Max(0, Height - top));
				page.Visible = i == activeIndex;
			}
			if (activeIndex < 0 && TabPages.Count > 0)
				ActiveTabIndex = 0;
			base.OnLayout(levent);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (showHeader && e.Y < HeaderHeight && TabPages.Count > 0)
				ActiveTabIndex = Math.Min(TabPages.Count - 1, e.X * TabPages.Count / Math.Max(1, Width));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!showHeader || TabPages.Count == 0)
				return;
			int w = Width / TabPages.Count;
			for (int i = 0; i < TabPages.Count; i++)
			{
				Rectangle r = new Rectangle(i * w, 0, w - 1, HeaderHeight - 1);
				e.Graphics.FillRectangle(i == activeIndex ? SystemBrushes.Window : SystemBrushes.Control, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
				TextRenderer.DrawText(e.Graphics, TabPages[i].Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
