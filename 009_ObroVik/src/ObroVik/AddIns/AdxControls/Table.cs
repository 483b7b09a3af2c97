using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// The suite's grid/tree: columns, nodes with a value per column and child nodes, check boxes,
	/// a focused node and selected nodes. Checking raises NodeCheckedChanging (which may cancel) and
	/// NodeCheckedChanged; the header check box follows the top nodes (all, none or some checked).
	/// </summary>
	public partial class Table : ScrollableControl
	{
		/// <summary>
		/// Check box side in pixels. The header hit zone is CheckSize + 6 = 19 px wide.
		/// </summary>
		private const int CheckSize = 13;
		private readonly TableNodesList nodes;
		private TableNode focusedNode;
		/// <summary>
		/// Nesting depth of BeginLoadNodes. Layout is recalculated only when it is back at zero.
		/// </summary>
		private int loading;
		private CheckState headerCheckState;
		private System.Windows.Forms.TextBox editor;
		private TableNode editorNode;
		private TableColumn editorColumn;

		public List<TableColumn> Columns { get; } = new List<TableColumn>();
		private readonly List<TableNode> selectedNodes = new List<TableNode>();
		public TableRowStyle StyleRow { get; } = new TableRowStyle();
		public bool AutoCheckChildNodes { get; set; } = true;
		public bool AutoHeight { get; set; }
		public int AutoHeightMaxValue { get; set; } = int.MaxValue;
		public bool CancellActiveEditorOnLeave { get; set; }
		public bool CheckNodeOnClick { get; set; }
		public bool CheckNodeOnSpaceKey { get; set; } = true;
		public bool ColumnHeadersVisible { get; set; } = true;
		public bool DisableSelectedState { get; set; }
		public TableEditorBehavior EditorBehavior { get; set; }
		public bool HighlightCheckedNode { get; set; }
		public string HighlightedText { get; set; }
		public bool MultiSelect { get; set; }
		public bool SelectNodeOnCheck { get; set; }
		public bool ShowBorder { get; set; } = true;
		public bool ShowButtonsForAllStates { get; set; }
		public bool ShowCheckboxes { get; set; }
		public bool ShowHeaderCheckBox { get; set; }
		public bool ShowRowBorders { get; set; }
		public bool ShowTooltips { get; set; }
		public bool UseDefaultStyle { get; set; }

		public event TableCheckedChangingEventHandler NodeCheckedChanging;
		public event TableCheckedChangedEventHandler NodeCheckedChanged;
		public event TableCheckedChangingEventHandler HeaderCheckedChanging;
		public event TableCheckedChangedEventHandler HeaderCheckedChanged;
		public event MouseEventHandler NodeCheckClick;
		public event TableFocusedNodeChangedEventHandler FocusedNodeChanged;
		public event TableNodeClickEventHandler NodeClick;
		public event TableNodeClickEventHandler NodeDoubleClick;
		public event TableNodeClickEventHandler NodeRightClick;
		public event TableNodeButtonClickEventHandler ColumnButtonClick;
		public event TableShowButtonsEventHandler NeedShowButtonsForNode;
		public event TableShowButtonsEventHandler NeedShowCheckBoxForNode;
		public event TableDrawNodeEventHandler BeforeDrawNode;
		public event TableDrawNodeEventHandler DrawNode;
		public event TableExpandedChangedEventHandler NodeExpandedChanged;
		public event TableNodeHeightNeededEventHandler NodeHeightNeeded;
		public event TableEditorEventHandler BeforeEditorShown;
		public event EventHandler AfterEditorHide;
		public event NodeEditorTextChangedEventHandler NodeEditorTextChanged;
		public event TableValueChangingEventHandler NodeValueChanging;
		public event TableValueChangedEventHandler NodeValueChanged;
		public event TableSelectionChangedEventHandler SelectionChanged;
		public event TableNodesDragDropEventHandler NodesDragStart;
		public event TableNodesDragDropEventHandler NodesDragOver;
		public event TableNodesDragDropEventHandler NodesDragDrop;
		public event TableNodesDragIntoEventHandler NodesDragInto;
		public bool EnableDragDrop { get; set; }
		private Point dragFrom;
		private List<TableNode> dragNodes;

		public Table()
		{
			nodes = new TableNodesList(this, null);
			// Double buffering with full repaint on resize, and the control can take focus so key
			// input reaches it.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			AutoScroll = true;
		}

		public TableNodesList Nodes { get { return nodes; } }

		/// <summary>Setting null (or a list) replaces the selection.</summary>
		public List<TableNode> SelectedNodes
		{
			get { return selectedNodes; }
			set
			{
				// The list is cleared before copying, so assigning the getter's own list empties
				// the selection.
				selectedNodes.Clear();
				if (value != null)
					selectedNodes.AddRange(value);
				OnSelectionChanged();
			}
		}
		public TableNodesIterator NodesIterator { get { return new TableNodesIterator(this); } }
		public Control InnerView { get { return this; } }
		public TableNode FirstNode { get { return nodes.Count > 0 ? nodes[0] : null; } }
		/// <summary>
		/// Falls back to the focused node when nothing is selected.
		/// </summary>
		public TableNode SelectedNode { get { return SelectedNodes.Count > 0 ? SelectedNodes[0] : focusedNode; } }
		public bool IsEditorActive { get { return editor != null; } }
		public int ColumnHeadersHeight { get { return ColumnHeadersVisible ? StyleRow.DefaultHeight : 0; } }

		public int CheckedNodesCount
		{
			get
			{
				int count = 0;
				// Counts nodes on every level, including collapsed and hidden ones.
				ForEachNode(nodes, n => { if (n.isChecked) count++; });
				return count;
			}
		}

		/// <summary>Focusing a node raises FocusedNodeChanged with the old and the new node.</summary>
		public TableNode FocusedNode
		{
			get { return focusedNode; }
			set
			{
				if (focusedNode == value)
					return;
				TableNode old = focusedNode;
				focusedNode = value;
				// A non-null focus replaces the whole selection, unless DisableSelectedState is
				// set. Focusing null keeps the selection.
				if (value != null && !DisableSelectedState)
				{
					selectedNodes.Clear();
					selectedNodes.Add(value);
					OnSelectionChanged();
				}
				Invalidate();
				// Raised after SelectionChanged, so handlers already see the new selection.
				if (FocusedNodeChanged != null)
					FocusedNodeChanged(this, new TableFocusedNodeChangedEventArgs(old, value));
			}
		}

		public CheckState HeaderCheckState
		{
			get { return headerCheckState; }
			set { headerCheckState = value; Invalidate(); }
		}

		private static void ForEachNode(TableNodesList list, Action<TableNode> action)
		{
			// Works on a copy, so the action may add or remove nodes.
			foreach (TableNode n in list.ToArray())
			{
				action(n);
				ForEachNode(n.Nodes, action);
			}
		}

		/// <summary>The nodes on screen: each node, then the children of an expanded one.</summary>
		private List<TableNode> VisibleNodes()
		{
			List<TableNode> list = new List<TableNode>();
			AddVisible(nodes, list);
			return list;
		}

		private static void AddVisible(TableNodesList list, List<TableNode> result)
		{
			// A hidden node hides all of its children too.
			foreach (TableNode n in list)
				if (n.Visible)
				{
					result.Add(n);
					if (n.Expanded && n.HasChilds)
						AddVisible(n.Nodes, result);
				}
		}

		internal bool SetNodeChecked(TableNode node, bool value, bool fromHeader = false)
		{
			// An Indeterminate node goes on even when isChecked already equals the value, so a
			// mixed parent gets a definite state.
			if (node.isChecked == value && node.checkState != CheckState.Indeterminate)
				return true;
			TableCheckedChangingEventArgs e = new TableCheckedChangingEventArgs(node, value);
			if (NodeCheckedChanging != null)
				NodeCheckedChanging(this, e);
			// A handler that turns NewValue into the node's current state also means nothing
			// changes. For example, asking for true, getting false back, on a node that is false,
			// returns false.
			if (e.Cancel || (e.NewValue != value && node.isChecked == e.NewValue))
				return false;
			value = e.NewValue;
			node.isChecked = value;
			node.checkState = value ? CheckState.Checked : CheckState.Unchecked;
			// Each child goes through the same events, so a handler may refuse a single child. The
			// parent then recalculates its mixed state.
			if (AutoCheckChildNodes && node.HasChilds)
				foreach (TableNode child in node.Nodes.ToArray())
					SetNodeChecked(child, value, fromHeader);
			if (AutoCheckChildNodes && node.ParentNode != null)
				node.ParentNode.UpdateCheckState();
			if (SelectNodeOnCheck && value)
				FocusedNode = node;
			if (AutoUpdateHeaderCheckbox)
				UpdateHeaderCheckState();
			Invalidate();
			if (NodeCheckedChanged != null)
				NodeCheckedChanged(this, new TableCheckedChangedEventArgs(node, value, fromHeader));
			return true;
		}

		internal void UpdateHeaderCheckState()
		{
			// Only top nodes count. With 3 top nodes: all 3 Checked gives Checked, any isChecked
			// gives Indeterminate, and none gives Unchecked. An empty list gives Unchecked.
			int count = nodes.FindAll(n => n.checkState == CheckState.Checked).Count;
			headerCheckState = count == nodes.Count && count > 0 ? CheckState.Checked : nodes.Exists(n => n.isChecked) ? CheckState.Indeterminate : CheckState.Unchecked;
		}

		/// <summary>A click on the header check box: asks HeaderCheckedChanging, then checks or unchecks every top node.</summary>
		internal void ToggleHeaderCheck()
		{
			// A click on a Checked header unchecks all nodes. A click on Unchecked or
			// Indeterminate checks them all.
			bool value = headerCheckState != CheckState.Checked;
			TableCheckedChangingEventArgs e = new TableCheckedChangingEventArgs(null, value);
			if (HeaderCheckedChanging != null)
				HeaderCheckedChanging(this, e);
			if (e.Cancel)
				return;
			// Uses the value the handler left, and marks each change as coming from the header.
			foreach (TableNode n in nodes.ToArray())
				SetNodeChecked(n, e.NewValue, true);
			UpdateHeaderCheckState();
			if (HeaderCheckedChanged != null)
				HeaderCheckedChanged(this, new TableCheckedChangedEventArgs(null, e.NewValue, true));
		}

		public void CheckAllNodes()
		{
			foreach (TableNode n in nodes.ToArray())
				SetNodeChecked(n, true);
		}

		public void UncheckAllNodes()
		{
			foreach (TableNode n in nodes.ToArray())
				SetNodeChecked(n, false);
		}

		internal void SetNodeSelected(TableNode node, bool value)
		{
			// SelectionChanged is raised even when the node was not selected.
			if (!value)
				SelectedNodes.Remove(node);
			else if (!SelectedNodes.Contains(node))
			{
				// Without MultiSelect, selecting a node replaces the selection.
				if (!MultiSelect)
					selectedNodes.Clear();
				selectedNodes.Add(node);
			}
			OnSelectionChanged();
		}

		private void OnSelectionChanged()
		{
			Invalidate();
			if (SelectionChanged != null)
				SelectionChanged(this, new TableSelectionChangedEventArgs());
		}

		public void SelectNode(TableNode node)
		{
			FocusedNode = node;
			if (node != null)
				SetNodeSelected(node, true);
		}

		public void ClearSelection()
		{
			selectedNodes.Clear();
			OnSelectionChanged();
		}

		public void ExpandAll()
		{
			nodes.ForEach(n => n.ExpandAll());
		}

		public void CollapseAll()
		{
			nodes.ForEach(n => n.CollapseAll());
		}

		public TableNode GetNodeAtIndex(int index)
		{
			List<TableNode> list = VisibleNodes();
			// The index counts rows on screen only; an index out of range gives null.
			return index >= 0 && index < list.Count ? list[index] : null;
		}

		/// <summary>The row of the node among the rows on screen; -1 when it is not shown.</summary>
		public int GetRowIndex(TableNode node)
		{
			return VisibleNodes().IndexOf(node);
		}

		/// <summary>The first node, parents before children, whose value in the column equals the value.</summary>
		public TableNode FindNode(object column, object value)
		{
			return TableNode.Find(nodes, column, value, int.MaxValue);
		}

		/// <summary>Sorts the nodes of every level by their values in the column; nodes with equal values keep their order.</summary>
		public void Sort(object column, SortOrder order)
		{
			if (order != SortOrder.None)
				SortNodes(nodes, column, order == SortOrder.Descending ? -1 : 1);
			OnNodesChanged();
			Invalidate();
		}

		private static void SortNodes(TableNodesList list, object column, int sign)
		{
			// OrderBy is stable, and descending order comes from negating the comparer, so equal
			// values keep their order in both directions.
			TableNode[] sorted = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(list, n => n.GetValue(column), Comparer<object>.Create((a, b) => sign * CompareValues(a, b))));
			for (int i = 0; i < sorted.Length; i++)
			{
				// The list is refilled in place, so it stays the same list object.
				list[i] = sorted[i];
				if (sorted[i].HasChilds)
					SortNodes(sorted[i].Nodes, column, sign);
			}
		}

		private static int CompareValues(object a, object b)
		{
			// Nulls sort first and two nulls are equal, e.g. (null, "a") gives -1.
			if (a == null || b == null)
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			// Strings and mixed types compare as text with no case. For example, 10 and "9"
			// compare as "10" and "9", so 10 comes first.
			if (a is string || a.GetType() != b.GetType())
				return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
			// Values of the same non-string type go through Comparer.Default, which needs them to
			// implement IComparable.
			return System.Collections.Comparer.Default.Compare(a, b);
		}

		/// <summary>A handler of NodeExpandedChanged may set Expanded back.</summary>
		internal bool OnNodeExpandedChanged(TableNode node)
		{
			TableExpandedChangedEventArgs e = new TableExpandedChangedEventArgs(node);
			if (NodeExpandedChanged != null)
				NodeExpandedChanged(this, e);
			OnNodesChanged();
			// The caller gets whatever Expanded state a handler left.
			return e.Expanded;
		}

		internal void OnNodeRemoved(TableNode node)
		{
			SelectedNodes.Remove(node);
			// Focus is dropped when the removed node is the focused one or one of its ancestors.
			if (focusedNode != null && (focusedNode == node || IsChildOf(focusedNode, node)))
				FocusedNode = null;
			OnNodesChanged();
		}

		private static bool IsChildOf(TableNode node, TableNode parent)
		{
			for (TableNode p = node.ParentNode; p != null; p = p.ParentNode)
				if (p == parent)
					return true;
			return false;
		}

		public void BeginLoadNodes()
		{
			loading++;
		}

		public void EndLoadNodes()
		{
			// Extra calls never drop the count below zero. Each call at zero recalculates.
			if (loading > 0)
				loading--;
			OnNodesChanged();
		}

		/// <summary>After nodes come or go: sizes the scroll area (and with AutoHeight the table itself) to the rows.</summary>
		internal void OnNodesChanged()
		{
			if (loading > 0)
				return;
			int height = ColumnHeadersHeight;
			foreach (TableNode n in VisibleNodes())
				height += RowHeight(n);
			AutoScrollMinSize = new Size(0, height);
			// Adds 2 px for the border, and AutoHeightMaxValue of 0 or less means no limit. For
			// example, a 20 px header plus 3 rows of 20 px gives 82.
			if (AutoHeight)
				Height = Math.Min(height + (ShowBorder ? 2 : 0), AutoHeightMaxValue > 0 ? AutoHeightMaxValue : int.MaxValue);
			Invalidate();
		}

		private int RowHeight(TableNode node)
		{
			// Without a handler every row has DefaultHeight.
			if (NodeHeightNeeded == null)
				return StyleRow.DefaultHeight;
			TableNodeHeightNeededEventArgs e = new TableNodeHeightNeededEventArgs(node, StyleRow.DefaultHeight);
			NodeHeightNeeded(this, e);
			return e.Height;
		}

		/// <summary>The node and the column under a point of the control.</summary>
		public CellParams HitTest(Point point)
		{
			CellParams result = new CellParams();
			// Rows start below the header. AutoScrollPosition.Y is negative when scrolled down, so
			// rows move up.
			int y = ColumnHeadersHeight + AutoScrollPosition.Y;
			foreach (TableNode n in VisibleNodes())
			{
				int h = RowHeight(n);
				if (point.Y >= y && point.Y < y + h)
				{
					result.Node = n;
					break;
				}
				y += h;
			}
			int x = 0;
			foreach (TableColumn c in Columns)
				if (c.Visible)
				{
					if (point.X >= x && point.X < x + c.Width)
						result.Column = c;
					x += c.Width;
				}
			return result;
		}

		private Rectangle RowBounds(TableNode node)
		{
			int y = ColumnHeadersHeight + AutoScrollPosition.Y;
			foreach (TableNode n in VisibleNodes())
			{
				int h = RowHeight(n);
				if (n == node)
					return new Rectangle(0, y, ClientSize.Width, h);
				y += h;
			}
			// Empty when the node is not on screen, for example when it is collapsed or hidden.
			return Rectangle.Empty;
		}

		public void InvalidateNode(TableNode node)
		{
			Rectangle r = RowBounds(node);
			if (!r.IsEmpty)
				Invalidate(r);
		}

		public void ScrollIntoNode(TableNode node)
		{
			// Ancestors are expanded first so the node becomes one of the visible rows.
			for (TableNode p = node == null ? null : node.ParentNode; p != null; p = p.ParentNode)
				p.Expanded = true;
			Rectangle r = RowBounds(node);
			if (r.IsEmpty)
				return;
			// The row's content offset is rebuilt as r.Top - AutoScrollPosition.Y. For example,
			// scrolled 100, header 20, row at content offset 40: r.Top is -40 and the new position
			// is 40, which puts the row at y 20, just under the header.
			if (r.Top < ColumnHeadersHeight)
				AutoScrollPosition = new Point(0, r.Top - AutoScrollPosition.Y - ColumnHeadersHeight);
			else if (r.Bottom > ClientSize.Height)
				AutoScrollPosition = new Point(0, r.Bottom - AutoScrollPosition.Y - ClientSize.Height);
		}

		private bool ShowCheckBoxFor(TableNode node)
		{
			if (!ShowCheckboxes)
				return false;
			if (NeedShowCheckBoxForNode == null)
				return true;
			TableShowButtonsEventArgs e = new TableShowButtonsEventArgs(node, null);
			NeedShowCheckBoxForNode(this, e);
			return e.Show;
		}

		private bool ShowButtonsFor(TableNode node, TableColumn column)
		{
			// Buttons show only on the focused row, unless ShowButtonsForAllStates is set.
			if (column.Buttons.Count == 0 || (!ShowButtonsForAllStates && node != focusedNode))
				return false;
			if (NeedShowButtonsForNode == null)
				return true;
			TableShowButtonsEventArgs e = new TableShowButtonsEventArgs(node, column);
			NeedShowButtonsForNode(this, e);
			return e.Show;
		}

		private int Indent(TableNode node)
		{
			// 2 px, plus one indent per level, plus one more indent for the expander when any top
			// node has children. For example, with an indent of 16, level 1 and children present:
			// 2 + 16 + 16 = 34. The expander occupies [x - indent, x).
			return 2 + node.Level * StyleRow.ChildNodeIndent + (nodes.Exists(n => n.HasChilds) ? StyleRow.ChildNodeIndent : 0);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			// Only the check box zone of the header acts; any other click on the header is
			// ignored.
			if (ColumnHeadersVisible && e.Y < ColumnHeadersHeight)
			{
				if (ShowHeaderCheckBox && e.X < CheckSize + 6)
					ToggleHeaderCheck();
				return;
			}
			CellParams hit = HitTest(e.Location);
			TableNode node = hit.Node;
			if (node == null)
				return;
			int x = Indent(node);
			if (e.Button == MouseButtons.Left && node.HasChilds && e.X >= x - StyleRow.ChildNodeIndent && e.X < x)
			{
				node.Expanded = !node.Expanded;
				return;
			}
			// The check zone is CheckSize + 4 = 17 px wide, starting at the indent.
			bool onCheck = ShowCheckBoxFor(node) && e.X >= x && e.X < x + CheckSize + 4;
			// With CheckNodeOnClick, a click anywhere in the row toggles the check. Only a click
			// on the box itself stops further handling.
			if (e.Button == MouseButtons.Left && (onCheck || CheckNodeOnClick) && ShowCheckBoxFor(node))
			{
				node.Checked = !node.isChecked;
				// The sender is the node, not the table.
				if (NodeCheckClick != null)
					NodeCheckClick(node, e);
				if (onCheck)
					return;
			}
			if (MultiSelect && (ModifierKeys & Keys.Control) != 0)
				SetNodeSelected(node, !SelectedNodes.Contains(node));
			else
				FocusedNode = node;
			// Start point for the drag threshold checked in OnMouseMove.
			dragFrom = e.Location;
			if (e.Button == MouseButtons.Left && hit.Column != null && ShowButtonsFor(node, hit.Column) && ColumnButtonClick != null)
			{
				int colRight = 0;
				foreach (TableColumn c in Columns)
					if (c.Visible)
					{
						colRight += c.Width;
						if (c == hit.Column)
							break;
					}
				int index = (colRight - e.X) / StyleRow.DefaultHeight;
				if (index < hit.Column.Buttons.Count)
				{
					ColumnButtonClick(this, new TableNodeButtonClickEventArgs(node, hit.Column, hit.Column.Buttons[hit.Column.Buttons.Count - 1 - index]));
					return;
				}
			}
			TableNodeClickEventArgs args = new TableNodeClickEventArgs(node, hit.Column) { Location = PointToScreen(e.Location) };
			if (e.Button == MouseButtons.Right && NodeRightClick != null)
				NodeRightClick(this, args);
			else if (e.Button == MouseButtons.Left && NodeClick != null)
				NodeClick(this, args);
			// With EditOnClick or OneClick, a single left click opens the editor after the click
			// events have run.
			if (e.Button == MouseButtons.Left && hit.Column != null && (EditorBehavior == TableEditorBehavior.EditOnClick || EditorBehavior == TableEditorBehavior.OneClick))
				StartEditor(node, hit.Column);
		}

		/// <summary>Dragging the selected nodes: NodesDragStart may refuse, NodesDragOver may refuse a target, NodesDragDrop does the move.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// The distance is measured as |dx| + |dy| against DragSize.Width. For example, with a
			// width of 4, moving 2 right and 2 down starts a drag.
			if (!EnableDragDrop || e.Button != MouseButtons.Left || selectedNodes.Count == 0 || IsEditorActive
				|| Math.Abs(e.X - dragFrom.X) + Math.Abs(e.Y - dragFrom.Y) < SystemInformation.DragSize.Width)
				return;
			// The handler gets a copy of the selection, and its possibly changed Nodes list is the
			// one dragged.
			TableNodesDragDropEventArgs args = new TableNodesDragDropEventArgs(new List<TableNode>(selectedNodes)) { Copy = (ModifierKeys & Keys.Control) != 0 };
			if (NodesDragStart != null)
				NodesDragStart(this, args);
			if (args.Cancel)
				return;
			dragNodes = args.Nodes;
			// dragNodes is set only during this drag, so drops that do not come from this table
			// give DragArgs null. DoDragDrop blocks until the drop ends.
			AllowDrop = true;
			DoDragDrop(this, DragDropEffects.Move | DragDropEffects.Copy);
			dragNodes = null;
		}

		private TableNodesDragDropEventArgs DragArgs(DragEventArgs e)
		{
			Point p = PointToClient(new Point(e.X, e.Y));
			TableNode target = HitTest(p).Node;
			if (dragNodes == null || target == null)
				return null;
			Rectangle r = RowBounds(target);
			// Bit 8 of KeyState is the Ctrl key.
			TableNodesDragDropEventArgs args = new TableNodesDragDropEventArgs(dragNodes) { TargetNode = target, Copy = (e.KeyState & 8) != 0 };
			// Left of the indent means AtLeft. The top or bottom quarter of the row means Between,
			// and the middle half means Inside. For example, in a 20 px row, within 5 px of either
			// edge counts as Between.
			args.Position = p.X < Indent(target) ? DragPosition.AtLeft : p.Y < r.Top + r.Height / 4 || p.Y > r.Bottom - r.Height / 4 ? DragPosition.Between : DragPosition.Inside;
			return args;
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
			TableNodesDragDropEventArgs args = DragArgs(drgevent);
			if (args != null && NodesDragOver != null)
				NodesDragOver(this, args);
			drgevent.Effect = args == null || args.Cancel ? DragDropEffects.None : args.Copy ? DragDropEffects.Copy : DragDropEffects.Move;
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			TableNodesDragDropEventArgs args = DragArgs(drgevent);
			if (args == null)
				return;
			// NodesDragOver is asked again at the drop, so a handler can still refuse the final
			// target.
			if (NodesDragOver != null)
				NodesDragOver(this, args);
			if (!args.Cancel && NodesDragDrop != null)
				NodesDragDrop(this, args);
			// An Inside drop also raises NodesDragInto after NodesDragDrop, with the same nodes
			// and target.
			if (!args.Cancel && args.Position == DragPosition.Inside && NodesDragInto != null)
				NodesDragInto(this, new TableNodesDragIntoEventArgs(args.Nodes) { TargetNode = args.TargetNode, Position = args.Position, Copy = args.Copy });
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			CellParams hit = HitTest(e.Location);
			if (hit.Node == null)
				return;
			if (NodeDoubleClick != null)
				NodeDoubleClick(this, new TableNodeClickEventArgs(hit.Node, hit.Column) { Location = PointToScreen(e.Location) });
			if (hit.Column != null && EditorBehavior != TableEditorBehavior.None)
				StartEditor(hit.Node, hit.Column);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are marked as input so they reach OnKeyDown instead of moving focus to
			// another control.
			return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			List<TableNode> list = VisibleNodes();
			int i = focusedNode == null ? -1 : list.IndexOf(focusedNode);
			// With no focus i is -1, so Down goes to the first row and Up does nothing.
			if (e.KeyCode == Keys.Down && i < list.Count - 1)
				FocusedNode = list[i + 1];
			else if (e.KeyCode == Keys.Up && i > 0)
				FocusedNode = list[i - 1];
			else if (e.KeyCode == Keys.Space && CheckNodeOnSpaceKey && focusedNode != null && ShowCheckBoxFor(focusedNode))
				focusedNode.Checked = !focusedNode.isChecked;
			else
				return;
			// Only the keys handled above reach this scroll.
			ScrollIntoNode(focusedNode);
		}

		public void StartEditor(TableNode node)
		{
			// Prefers a visible text, combo or spinner column, then any visible column.
			TableColumn column = Columns.Find(c => c.Visible && (c.ColumnType == TableColumnType.TextBox || c.ColumnType == TableColumnType.ComboBox || c.ColumnType == TableColumnType.Spinner));
			if (column == null)
				column = Columns.Find(c => c.Visible);
			if (column != null)
				StartEditor(node, column);
		}

		/// <summary>Shows a text editor over the cell; BeforeEditorShown may cancel it.</summary>
		private void StartEditor(TableNode node, TableColumn column)
		{
			if (node == null || EditorBehavior == TableEditorBehavior.None || column.ColumnType == TableColumnType.Static || column.ColumnType == TableColumnType.Image)
				return;
			// An open editor is committed first, so only one editor exists at a time.
			HideEditor(true, false);
			Rectangle row = RowBounds(node);
			int x = 0;
			// x is the total width of the visible columns before this one.
			foreach (TableColumn c in Columns)
				if (c.Visible && c != column)
					x += c.Width;
				else if (c == column)
					break;
			System.Windows.Forms.TextBox box = new System.Windows.Forms.TextBox { BorderStyle = BorderStyle.FixedSingle, Text = node.GetText(column), Bounds = new Rectangle(x, row.Y, column.Width, row.Height) };
			TableEditorEventArgs e = new TableEditorEventArgs(node, column) { EditControl = box };
			// A handler can adjust the text box but cannot replace it. Cancelling disposes it.
			if (BeforeEditorShown != null)
				BeforeEditorShown(this, e);
			if (e.Cancel)
			{
				box.Dispose();
				return;
			}
			editorNode = node;
			editorColumn = column;
			editor = box;
			editor.TextChanged += delegate
			{
				if (NodeEditorTextChanged != null && editor != null)
					NodeEditorTextChanged(this, new NodeEditorTextChangedEventArgs(editorNode, editor.Text, editorColumn));
			};
			editor.KeyDown += (s, k) =>
			{
				if (k.KeyCode == Keys.Enter)
					HideEditor(true, false);
				else if (k.KeyCode == Keys.Escape)
					HideEditor(false, false);
			};
			// Leaving the editor commits it, unless CancellActiveEditorOnLeave is set.
			editor.Leave += delegate { HideEditor(!CancellActiveEditorOnLeave, false); };
			Controls.Add(editor);
			editor.Focus();
		}

		/// <summary>Closes the editor; with <paramref name="commit"/> the text becomes the cell value (NodeValueChanging may refuse it).</summary>
		public void HideEditor(bool commit, bool focusTable)
		{
			if (editor == null)
				return;
			System.Windows.Forms.TextBox box = editor;
			// editor is cleared first, so a Leave raised while the box is removed re-enters and
			// returns at once. IsEditorActive is also false while handlers run.
			editor = null;
			// Unchanged text raises no NodeValueChanging.
			if (commit && box.Text != editorNode.GetText(editorColumn))
				SetNodeValue(editorNode, editorColumn, box.Text);
			Controls.Remove(box);
			box.Dispose();
			if (focusTable)
				Focus();
			if (AfterEditorHide != null)
				AfterEditorHide(this, EventArgs.Empty);
		}

		/// <summary>Sets a cell as the user does: NodeValueChanging may cancel or change the value, NodeValueChanged follows.</summary>
		public bool SetNodeValue(TableNode node, TableColumn column, object value)
		{
			TableValueChangingEventArgs e = new TableValueChangingEventArgs(node, column, node.GetValue(column), value);
			if (NodeValueChanging != null)
				NodeValueChanging(this, e);
			if (e.Cancel)
				return false;
			// The value stored is the one the handler left, which may differ from the one passed
			// in.
			node.SetValue(column, e.NewValue);
			if (NodeValueChanged != null)
				NodeValueChanged(this, new TableValueChangedEventArgs(node, column, e.NewValue));
			return true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int rowH = StyleRow.DefaultHeight;
			int y = ColumnHeadersHeight + AutoScrollPosition.Y;
			foreach (TableNode node in VisibleNodes())
			{
				int h = RowHeight(node);
				// Only rows that overlap the client area are painted.
				if (y + h >= 0 && y < ClientSize.Height)
					PaintNode(g, node, new Rectangle(0, y, ClientSize.Width, h));
				y += h;
			}
			// The header is painted after the rows, so it covers rows scrolled beneath it.
			if (ColumnHeadersVisible)
			{
				int x = 0;
				Rectangle header = new Rectangle(0, 0, ClientSize.Width, rowH);
				g.FillRectangle(SystemBrushes.Control, header);
				if (ShowHeaderCheckBox)
				{
					DrawCheck(g, new Rectangle(3, (rowH - CheckSize) / 2, CheckSize, CheckSize), headerCheckState);
					x = CheckSize + 6;
				}
				foreach (TableColumn c in Columns)
					if (c.Visible)
					{
						TextRenderer.DrawText(g, c.Caption, Font, new Rectangle(x + 2, 0, c.Width - 4, rowH), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
						x += c.Width;
						g.DrawLine(SystemPens.ControlDark, x - 1, 2, x - 1, rowH - 3);
					}
				g.DrawLine(SystemPens.ControlDark, 0, rowH - 1, ClientSize.Width, rowH - 1);
			}
			if (ShowBorder)
				g.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
		}

		private static void DrawCheck(Graphics g, Rectangle r, CheckState state)
		{
			if (state == CheckState.Indeterminate)
				ControlPaint.DrawMixedCheckBox(g, r, ButtonState.Checked | ButtonState.Flat);
			else
				ControlPaint.DrawCheckBox(g, r, state == CheckState.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
		}

		/// <summary>Draws a row in the style that BeforeDrawNode/DrawNode leave in the event args.</summary>
		private void PaintNode(Graphics g, TableNode node, Rectangle bounds)
		{
			// A selected row uses Highlight while the table has focus and ControlLight otherwise.
			// LightYellow for checked rows applies only when the row is not selected.
			bool selected = !DisableSelectedState && (node == focusedNode || selectedNodes.Contains(node));
			Color back = selected ? (Focused ? SystemColors.Highlight : SystemColors.ControlLight) : HighlightCheckedNode && node.isChecked ? Color.LightYellow : BackColor;
			bool rowBorder = ShowRowBorders;
			int x = 0;
			bool first = true;
			foreach (TableColumn c in Columns)
			{
				if (!c.Visible)
					continue;
				Rectangle cell = new Rectangle(x, bounds.Y, c.Width, bounds.Height);
				// Each cell gets a fresh style, so handler changes affect that cell only.
				TableDrawNodeEventArgs args = new TableDrawNodeEventArgs(node, c, g, cell, new ControlStyle(Font, selected && Focused ? SystemColors.HighlightText : ForeColor, back), node.State);
				if (BeforeDrawNode != null)
					BeforeDrawNode(this, args);
				if (DrawNode != null)
					DrawNode(this, args);
				// The row border is drawn when any one cell asks for it.
				rowBorder |= args.DrawRowBorders;
				if (args.Handled)
				{
					x += c.Width;
					first = false;
					continue;
				}
				StateStyle look = args.Style.GetState(node.State);
				using (SolidBrush b = new SolidBrush(look.BackColor.IsEmpty ? back : look.BackColor))
					g.FillRectangle(b, cell);
				if (args.CellBackgroundImage != null)
					using (TextureBrush tb = new TextureBrush(args.CellBackgroundImage))
						g.FillRectangle(tb, cell);
				Font font = look.Font ?? Font;
				Color fore = look.ForeColor.IsEmpty ? ForeColor : look.ForeColor;
				int left = x;
				// The expander, check box and node image appear only in the first visible column.
				if (first)
				{
					left = Indent(node);
					if (node.HasChilds)
						TextRenderer.DrawText(g, node.Expanded ? "\u25BE" : "\u25B8", Font, new Rectangle(left - StyleRow.ChildNodeIndent, bounds.Y, StyleRow.ChildNodeIndent, bounds.Height), fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
					if (ShowCheckBoxFor(node))
					{
						DrawCheck(g, new Rectangle(left, bounds.Y + (bounds.Height - CheckSize) / 2, CheckSize, CheckSize), node.checkState);
						left += CheckSize + 4;
					}
					SpriteSet sprite = node.ImageSprite;
					if (sprite != null && args.DrawImage)
					{
						// Images are drawn at 16×16 from the 96 DPI sprite, and the text moves 18
						// px to leave a 2 px gap.
						g.DrawImage(sprite.GetImage(96), left, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
						left += 18;
					}
					first = false;
				}
				SpriteSet cellSprite = node.GetImageSprite(c);
				if (cellSprite != null && args.DrawImage)
				{
					g.DrawImage(cellSprite.GetImage(96), left, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
					left += 18;
				}
				int right = x + c.Width;
				if (ShowButtonsFor(node, c))
					foreach (Button b in c.Buttons)
					{
						// Each button takes a square of row height from the right, and the text is
						// clipped to the left of the buttons.
						right -= bounds.Height;
						Rectangle br = new Rectangle(right, bounds.Y + 1, bounds.Height - 2, bounds.Height - 2);
						if (b.Image != null)
							g.DrawImage(b.Image, br);
						else
							ControlPaint.DrawButton(g, br, ButtonState.Flat);
					}
				// Math.Max keeps the text width from going negative in narrow columns.
				if (args.DrawText)
					TextRenderer.DrawText(g, node.GetText(c), font, new Rectangle(left + 2, bounds.Y, Math.Max(0, right - left - 4), bounds.Height), fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
				x += c.Width;
			}
			if (rowBorder)
				g.DrawLine(SystemPens.ControlLight, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
		}
	}
}
