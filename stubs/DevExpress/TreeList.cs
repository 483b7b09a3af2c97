// Stands in for DevExpress.XtraTreeList (tree list, columns, nodes, operations, view info and hit info): a Windows Forms control that holds its nodes, columns, values and focused state, draws them and raises the events part 009 handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
	public enum HitInfoType { None, Column, Cell, Row, RowIndent }
	public enum ShowButtonModeEnum { Default, ShowForFocusedRow }
	public enum DrawFocusRectStyle { None, CellFocus }

	public class TreeListOptionsView
	{
		public bool ShowRoot { get; set; } = true;
		/// <summary>
		/// ShowIndicator and ShowButtons are stored but never read, so no indicator column or
		/// expand buttons are drawn, unlike DevExpress when they are true.
		/// </summary>
		public bool ShowIndicator { get; set; } = true;
		public bool ShowButtons { get; set; } = true;
		public bool ShowIndentAsRowStyle { get; set; }
		public bool EnableAppearanceEvenRow { get; set; }
		public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
	}

	public class TreeListOptionsBehavior
	{
		public bool PopulateServiceColumns { get; set; }
	}

	public class TreeListOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; } = true;
	}

	public class TreeListOptionsMenu
	{
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
	}

	public class TreeListAppearanceCollection
	{
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
	}

	public class TreeListHitInfo
	{
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
		public HitInfoType HitInfoType { get; internal set; }
	}

	public class TreeListCellToolTipInfo
	{
		/// <summary>
		/// The arguments are dropped here, unlike DevExpress, where the info keeps the node, column
		/// and object it is built with.
		/// </summary>
		public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj) { }
	}

	/// <summary>
	/// No Value is carried here, unlike DevExpress, whose arguments also hold the cell value, so
	/// handlers in this stub see only the column and the node.
	/// </summary>
	public class CellValueChangedEventArgs : EventArgs
	{
		internal CellValueChangedEventArgs(TreeListColumn column, TreeListNode node) { Column = column; Node = node; }
		public TreeListColumn Column { get; }
		public TreeListNode Node { get; }
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class CustomDrawColumnHeaderEventArgs : EventArgs
	{
		internal CustomDrawColumnHeaderEventArgs(Graphics g, ColumnInfo info, ObjectPainter painter) { Graphics = g; ObjectArgs = info; Painter = painter; }
		public Graphics Graphics { get; }
		public ObjectInfoArgs ObjectArgs { get; }
		public ObjectPainter Painter { get; }
		public TreeListColumn Column => ((ColumnInfo)ObjectArgs).Column;
		public Rectangle Bounds => ObjectArgs.Bounds;
		public bool Handled { get; set; }
	}

	public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

	/// <summary>A tree of nodes in columns. Nodes hold one value per column; a click on a boolean cell of a column that is not read-only changes it through CellValueChanging.</summary>
	public class TreeList : Control, ISupportInitialize
	{
		internal readonly List<TreeListNode> allNodes = new List<TreeListNode>();
		TreeListNode focusedNode;
		TreeListViewInfo viewInfo;
		ToolTipController toolTipController;
		int updates;
		readonly VScrollBar scroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		object pendingValue;
		TreeListNode pendingNode;
		TreeListColumn pendingColumn;

		public TreeList()
		{
			Columns = new TreeListColumnCollection(this);
			Nodes = new TreeListNodes(this, null);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			scroll.Scroll += (s, e) => { TopIndex = scroll.Value; Invalidate(); };
			Controls.Add(scroll);
		}

		public TreeListColumnCollection Columns { get; }
		public TreeListNodes Nodes { get; }
		public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
		public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
		public BorderStyles BorderStyle { get; set; }
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;
		public event CellValueChangedEventHandler CellValueChanging;
		internal int TopIndex { get; set; }

		public ToolTipController ToolTipController
		{
			get { return toolTipController; }
			set { toolTipController = value; value?.Attach(this); }
		}

		public TreeListViewInfo ViewInfo
		{
			get
			{
				if (viewInfo == null) viewInfo = CreateViewInfo();
				viewInfo.Calc();
				return viewInfo;
			}
		}

		protected virtual TreeListViewInfo CreateViewInfo() { return new TreeListViewInfo(this); }

		public TreeListNode FocusedNode
		{
			get { return focusedNode; }
			set
			{
				if (value == focusedNode) return;
				focusedNode = value;
				if (value != null) MakeNodeVisible(value);
				Invalidate();
			}
		}

		/// <summary>Adds a node under the node with the given Id (-1: at the root); nodeData is its values by column.</summary>
		public TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			var parent = parentNodeId < 0 ? null : allNodes[parentNodeId];
			var node = new TreeListNode(allNodes.Count, this, parent);
			if (nodeData is object[] values) node.values.AddRange(values);
			allNodes.Add(node);
			(parent == null ? Nodes : parent.Nodes).Add(node);
			return node;
		}

		public void BeginUnboundLoad() { updates++; }
		public void EndUnboundLoad() { if (updates > 0 && --updates == 0) LayoutChanged(); }
		public void BeginInit() { BeginUnboundLoad(); }
		public void EndInit() { EndUnboundLoad(); }

		internal void LayoutChanged() { if (updates == 0) Invalidate(); }

		internal void NodesCleared(TreeListNodes nodes)
		{
			// Ids start again from 0 once the tree is emptied.
			if (nodes == Nodes) allNodes.Clear();
			if (focusedNode != null && focusedNode.TreeList == null) focusedNode = null;
			LayoutChanged();
		}

		public void MakeNodeVisible(TreeListNode node)
		{
			for (var p = node.ParentNode; p != null; p = p.ParentNode) p.Expanded = true;
			int i = VisibleNodes().IndexOf(node), per = ViewInfo.VisibleRowCount;
			if (i < 0 || per == 0) return;
			if (i < TopIndex) TopIndex = i;
			else if (i >= TopIndex + per) TopIndex = i - per + 1;
			Invalidate();
		}

		/// <summary>Commits the value of the cell being edited.</summary>
		public void PostEditor()
		{
			if (pendingNode == null) return;
			var node = pendingNode; pendingNode = null;
			node.SetValue(pendingColumn, pendingValue);
		}

		public TreeListHitInfo CalcHitInfo(Point pt)
		{
			var vi = ViewInfo;
			var hit = new TreeListHitInfo();
			foreach (var ci in vi.ColumnsInfo.Items)
				if (ci.Bounds.Contains(pt)) { hit.Column = ci.Column; hit.HitInfoType = HitInfoType.Column; return hit; }
			foreach (var ri in vi.RowsInfo)
			{
				if (!ri.Bounds.Contains(pt)) continue;
				hit.Node = ri.Node;
				hit.HitInfoType = pt.X < ri.DataBounds.X ? HitInfoType.RowIndent : HitInfoType.Row;
				if (hit.HitInfoType == HitInfoType.Row)
					foreach (var ci in vi.ColumnsInfo.Items)
						if (pt.X >= ci.Bounds.Left && pt.X < ci.Bounds.Right) { hit.Column = ci.Column; hit.HitInfoType = HitInfoType.Cell; }
				break;
			}
			return hit;
		}

		internal List<TreeListNode> VisibleNodes()
		{
			var list = new List<TreeListNode>();
			void Walk(TreeListNodes nodes) { foreach (var n in nodes) { list.Add(n); if (n.Expanded) Walk(n.Nodes); } }
			Walk(Nodes);
			return list;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left) return;
			var hit = CalcHitInfo(e.Location);
			if (hit.Node == null) return;
			FocusedNode = hit.Node;
			if (hit.HitInfoType == HitInfoType.Cell && hit.Node.GetValue(hit.Column) is bool old && !hit.Column.OptionsColumn.ReadOnly)
				EditCell(hit.Node, hit.Column, !old);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			TopIndex = Math.Max(0, TopIndex - Math.Sign(e.Delta) * 3);
			Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			var rows = VisibleNodes();
			int i = focusedNode == null ? -1 : rows.IndexOf(focusedNode);
			if (e.KeyCode == Keys.Down && i + 1 < rows.Count) FocusedNode = rows[i + 1];
			else if (e.KeyCode == Keys.Up && i > 0) FocusedNode = rows[i - 1];
			else if (e.KeyCode == Keys.Space && focusedNode != null)
			{
				var col = Columns.FirstOrDefault(c => c.Visible && !c.OptionsColumn.ReadOnly && focusedNode.GetValue(c) is bool);
				if (col != null) EditCell(focusedNode, col, !(bool)focusedNode.GetValue(col));
			}
			else return;
			e.Handled = true;
		}

		protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData); }

		void EditCell(TreeListNode node, TreeListColumn column, object value)
		{
			pendingNode = node; pendingColumn = column; pendingValue = value;
			CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(column, node));
			column.ColumnEdit?.RaiseEditValueChanged(this);
			PostEditor();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var vi = ViewInfo;
			var g = e.Graphics;
			int rowCount = VisibleNodes().Count;
			scroll.Visible = rowCount > vi.VisibleRowCount;
			if (scroll.Visible) { scroll.Maximum = rowCount - 1; scroll.LargeChange = Math.Max(1, vi.VisibleRowCount); scroll.Value = Math.Min(TopIndex, scroll.Maximum); }
			var painter = new HeaderPainter(this);
			foreach (var ci in vi.ColumnsInfo.Items)
			{
				ci.Cache = new GraphicsCache(g);
				var args = new CustomDrawColumnHeaderEventArgs(g, ci, painter);
				CustomDrawColumnHeader?.Invoke(this, args);
				if (!args.Handled) painter.DrawObject(ci);
			}
			foreach (var ri in vi.RowsInfo)
			{
				var node = ri.Node;
				bool focused = node == focusedNode, selected = focused || node.Selected;
				var a = focused && Focused ? Appearance.FocusedRow : selected ? (Focused ? Appearance.SelectedRow : Appearance.HideSelectionRow) : Appearance.Row;
				Color back = selected ? a.GetBackColor(SystemColors.Highlight) : a.GetBackColor(BackColor);
				Color fore = selected ? a.GetForeColor(SystemColors.HighlightText) : a.GetForeColor(ForeColor);
				using (var b = new SolidBrush(back)) g.FillRectangle(b, OptionsView.ShowIndentAsRowStyle ? ri.Bounds : Rectangle.FromLTRB(ri.DataBounds.X, ri.Bounds.Top, ri.Bounds.Right, ri.Bounds.Bottom));
				foreach (var ci in vi.ColumnsInfo.Items)
				{
					var cell = Rectangle.FromLTRB(Math.Max(ci.Bounds.Left, ri.DataBounds.Left), ri.Bounds.Top, ci.Bounds.Right, ri.Bounds.Bottom);
					if (cell.Width <= 0) continue;
					object v = node.GetValue(ci.Column);
					if (v is bool check)
						ControlPaint.DrawCheckBox(g, new Rectangle(cell.X + (cell.Width - 13) / 2, cell.Y + (cell.Height - 13) / 2, 13, 13), check ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
					else
						TextRenderer.DrawText(g, Convert.ToString(v), Font, cell, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
				}
			}
			if (BorderStyle != BorderStyles.NoBorder) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		class HeaderPainter : ObjectPainter
		{
			readonly TreeList tree;
			public HeaderPainter(TreeList tree) { this.tree = tree; }
			public override void DrawObject(ObjectInfoArgs e)
			{
				var ci = (ColumnInfo)e;
				var g = e.Cache.Graphics;
				g.FillRectangle(SystemBrushes.Control, ci.Bounds);
				g.DrawRectangle(SystemPens.ControlDark, ci.Bounds.X, ci.Bounds.Y, ci.Bounds.Width - 1, ci.Bounds.Height - 1);
				TextRenderer.DrawText(g, ci.Column.Caption, tree.Font, ci.CaptionRect, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
		}
	}
}

namespace DevExpress.XtraTreeList.Data
{
	public enum UnboundColumnType { Bound, String, Boolean }
}

namespace DevExpress.XtraTreeList.Columns
{
	public class OptionsColumn
	{
		public bool AllowFocus { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool FixedWidth { get; set; }
		public bool ReadOnly { get; set; }
	}

	public class TreeListColumn
	{
		public string Name { get; set; }
		public string Caption { get; set; } = "";
		public string FieldName { get; set; } = "";
		public int MinWidth { get; set; } = 20;
		public int Width { get; set; } = 75;
		/// <summary>
		/// Visible and VisibleIndex are independent here, unlike DevExpress, where setting one
		/// changes the other.
		/// </summary>
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public bool AllowIncrementalSearch { get; set; } = true;
		public RepositoryItem ColumnEdit { get; set; }
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public Data.UnboundColumnType UnboundType { get; set; }
		internal TreeList TreeList { get; set; }
	}

	public class TreeListColumnCollection : Collection<TreeListColumn>
	{
		readonly TreeList tree;
		internal TreeListColumnCollection(TreeList tree) { this.tree = tree; }
		public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
		protected override void InsertItem(int index, TreeListColumn item) { item.TreeList = tree; base.InsertItem(index, item); tree.LayoutChanged(); }
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>A row of the tree: its values by column, its child nodes and its selected and expanded state.</summary>
	public class TreeListNode
	{
		internal readonly List<object> values = new List<object>();
		/// <summary>
		/// A new node starts expanded here, unlike DevExpress, where a node starts collapsed.
		/// </summary>
		bool selected, expanded = true;
		internal TreeListNode(int id, TreeList tree, TreeListNode parent) { Id = id; TreeList = tree; ParentNode = parent; Nodes = new TreeListNodes(tree, this); }
		public int Id { get; }
		public TreeList TreeList { get; internal set; }
		public TreeListNode ParentNode { get; }
		/// <summary>
		/// Nodes and Expanded are internal here, unlike DevExpress, where both are public.
		/// </summary>
		internal TreeListNodes Nodes { get; }
		public int StateImageIndex { get; set; } = -1;
		public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
		public bool Selected { get { return selected; } set { selected = value; TreeList?.Invalidate(); } }
		internal bool Expanded { get { return expanded; } set { expanded = value; TreeList?.LayoutChanged(); } }
		public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }
		/// <summary>The value in a column given as a TreeListColumn or as its index.</summary>
		public object GetValue(object column)
		{
			int i = Index(column);
			return i >= 0 && i < values.Count ? values[i] : null;
		}
		public void SetValue(object column, object value)
		{
			int i = Index(column);
			if (i < 0) throw new ArgumentException("No such column", nameof(column));
			while (values.Count <= i) values.Add(null);
			values[i] = value;
			TreeList?.Invalidate();
		}
		/// <summary>
		/// A field name gives -1, so GetValue returns null and SetValue throws, unlike DevExpress,
		/// which also finds a column by its field name.
		/// </summary>
		int Index(object column) { return column is TreeListColumn c ? c.TreeList?.Columns.IndexOf(c) ?? -1 : column is int n ? n : -1; }
	}

	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		readonly List<TreeListNode> list = new List<TreeListNode>();
		readonly TreeList tree;
		internal TreeListNodes(TreeList tree, TreeListNode parent) { this.tree = tree; }
		public int Count => list.Count;
		public TreeListNode this[int index] => list[index];
		public TreeListNode FirstNode => list.Count > 0 ? list[0] : null;
		internal void Add(TreeListNode node) { list.Add(node); tree.LayoutChanged(); }
		public void Clear()
		{
			foreach (var n in list) n.TreeList = null;
			list.Clear();
			tree.NodesCleared(this);
		}
		public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
	}
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
	using DevExpress.XtraTreeList.Nodes;

	/// <summary>An action run on nodes one by one while CanContinueIteration allows.</summary>
	public abstract class TreeListOperation
	{
		public abstract void Execute(TreeListNode node);
		public virtual bool CanContinueIteration(TreeListNode node) { return true; }
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	using DevExpress.XtraTreeList.Nodes;

	public class ColumnInfo : ObjectInfoArgs
	{
		internal TreeListColumn Column { get; set; }
		public Rectangle CaptionRect { get; set; }
	}

	public class ColumnInfoCollection
	{
		internal readonly List<ColumnInfo> Items = new List<ColumnInfo>();
		public ColumnInfo this[TreeListColumn column] => Items.FirstOrDefault(i => i.Column == column);
	}

	/// <summary>The layout of one shown node. Fields, so that a view info may move them.</summary>
	public class RowInfo
	{
		public TreeListNode Node;
		internal Rectangle Bounds, DataBounds;
		public Rectangle CheckBounds;
		public Point StateImageLocation;
	}

	public class ResourceCache
	{
		/// <summary>The tree shows no state images, so their slot takes no room.</summary>
		public Size StateImageSize => Size.Empty;
	}

	/// <summary>Lays out the headers and the shown rows; a derived view info may move the data, the check box and the state image.</summary>
	public class TreeListViewInfo
	{
		readonly TreeList tree;
		public TreeListViewInfo(TreeList treeList) { tree = treeList; }
		public ResourceCache RC { get; } = new ResourceCache();
		public ColumnInfoCollection ColumnsInfo { get; } = new ColumnInfoCollection();
		internal List<RowInfo> RowsInfo { get; } = new List<RowInfo>();
		int RowHeight => tree.Font.Height + 6;
		int ColumnPanelHeight => tree.Font.Height + 8;
		internal int VisibleRowCount => Math.Max(0, (tree.ClientSize.Height - ColumnPanelHeight) / RowHeight);

		internal void Calc()
		{
			int width = tree.ClientSize.Width - (tree.Controls.Count > 0 && tree.Controls[0].Visible ? tree.Controls[0].Width : 0);
			ColumnsInfo.Items.Clear();
			var cols = tree.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
			int fixedWidth = cols.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width), flexWidth = cols.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width);
			int x = 0;
			foreach (var c in cols)
			{
				// Columns that are not of fixed width share what the fixed ones leave.
				int w = c.OptionsColumn.FixedWidth || flexWidth == 0 ? c.Width : Math.Max(c.MinWidth, (width - fixedWidth) * c.Width / flexWidth);
				var r = new Rectangle(x, 0, w, ColumnPanelHeight);
				ColumnsInfo.Items.Add(new ColumnInfo { Column = c, Bounds = r, CaptionRect = Rectangle.Inflate(r, -3, 0) });
				x += w;
			}
			RowsInfo.Clear();
			var rows = tree.VisibleNodes();
			tree.TopIndex = Math.Max(0, Math.Min(tree.TopIndex, rows.Count - VisibleRowCount));
			int top = ColumnPanelHeight;
			for (int i = tree.TopIndex; i < rows.Count && top < tree.ClientSize.Height; i++, top += RowHeight)
			{
				var ri = new RowInfo { Node = rows[i], Bounds = new Rectangle(0, top, width, RowHeight) };
				CalcRowIndentInfo(ri);
				CalcStateImage(ri);
				var data = GetDataBoundsLocation(ri.Node, top);
				ri.DataBounds = new Rectangle(data, new Size(Math.Max(0, width - data.X), RowHeight));
				RowsInfo.Add(ri);
			}
		}

		int Indent(TreeListNode node) { return (node.Level + (tree.OptionsView.ShowRoot ? 1 : 0)) * 18; }

		/// <summary>The tree shows no node check boxes: their bounds are empty, at the end of the indent.</summary>
		protected virtual void CalcRowIndentInfo(RowInfo ri) { ri.CheckBounds = new Rectangle(Indent(ri.Node), ri.Bounds.Top, 0, 0); }

		protected virtual void CalcStateImage(RowInfo ri) { ri.StateImageLocation = new Point(Indent(ri.Node), ri.Bounds.Top); }

		protected virtual Point GetDataBoundsLocation(TreeListNode node, int top) { return new Point(Indent(node) + RC.StateImageSize.Width, top); }
	}
}
