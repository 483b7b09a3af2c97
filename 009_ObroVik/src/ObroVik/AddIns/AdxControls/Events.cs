using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	public delegate void TableCheckedChangingEventHandler(object sender, TableCheckedChangingEventArgs e);
	public delegate void TableCheckedChangedEventHandler(object sender, TableCheckedChangedEventArgs e);
	public delegate void TableFocusedNodeChangedEventHandler(object sender, TableFocusedNodeChangedEventArgs e);
	public delegate void TableNodeClickEventHandler(object sender, TableNodeClickEventArgs e);
	public delegate void TableNodeButtonClickEventHandler(object sender, TableNodeButtonClickEventArgs e);
	public delegate void TableShowButtonsEventHandler(object sender, TableShowButtonsEventArgs e);
	public delegate void TableDrawNodeEventHandler(object sender, TableDrawNodeEventArgs e);
	public delegate void TableValueChangingEventHandler(object sender, TableValueChangingEventArgs e);
	public delegate void TableValueChangedEventHandler(object sender, TableValueChangedEventArgs e);
	public delegate void TableExpandedChangedEventHandler(object sender, TableExpandedChangedEventArgs e);
	public delegate void TableEditorEventHandler(object sender, TableEditorEventArgs e);
	public delegate void TableSelectionChangedEventHandler(object sender, TableSelectionChangedEventArgs e);
	public delegate void TableNodesDragDropEventHandler(object sender, TableNodesDragDropEventArgs e);
	public delegate void TableNodesDragIntoEventHandler(object sender, TableNodesDragIntoEventArgs e);
	public delegate void TableNodeHeightNeededEventHandler(object sender, TableNodeHeightNeededEventArgs e);
	public delegate void NodeEditorTextChangedEventHandler(object sender, NodeEditorTextChangedEventArgs e);
	public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);
	public delegate void ValueChangingEventHandler(object sender, ValueChangingEventArgs e);
	public delegate void TabChangingEventHandler(object sender, TabChangingEventArgs e);
	public delegate void FitlerItemsEventHandler(object sender, FitlerItemEventArgs e);
	public delegate void GetImageEventHandler(object sender, GetImageEventArgs e);
	public delegate void HelpLinkNeededEventHandler(object sender, HelpLinkNeededEventArgs e);
	public delegate void AdxAddinNameNeededEventArgsEventHandler(object sender, AdxAddinNameNeededEventArgs e);

	/// <summary>
	/// Node is null for events raised by the header check box.
	/// </summary>
	public class TableNodeEventArgs : EventArgs
	{
		public TableNode Node { get; private set; }
		public TableNodeEventArgs(TableNode node) { Node = node; }
	}

	public class TableCheckedChangingEventArgs : CancelEventArgs
	{
		public TableNode Node { get; private set; }
		public bool OldValue { get; private set; }
		/// <summary>The state the node gets; a handler may change it.</summary>
		public bool NewValue { get; set; }
		/// <summary>
		/// OldValue is only the inverse of the requested state; it is not read from the node.
		/// </summary>
		public TableCheckedChangingEventArgs(TableNode node, bool newValue) { Node = node; OldValue = !newValue; NewValue = newValue; }
	}

	public class TableCheckedChangedEventArgs : TableNodeEventArgs
	{
		public bool Checked { get; private set; }
		/// <summary>True when the change came from the header check box.</summary>
		public bool CheckedFromHeader { get; private set; }
		/// <summary>
		/// Null when Node is null, as it is for header events.
		/// </summary>
		public TableNode ParentNode { get { return Node == null ? null : Node.ParentNode; } }
		public TableCheckedChangedEventArgs(TableNode node, bool isChecked, bool fromHeader) : base(node) { Checked = isChecked; CheckedFromHeader = fromHeader; }
	}

	public class TableFocusedNodeChangedEventArgs : EventArgs
	{
		public TableNode OldNode { get; private set; }
		public TableNode Node { get; private set; }
		public TableFocusedNodeChangedEventArgs(TableNode oldNode, TableNode node) { OldNode = oldNode; Node = node; }
	}

	public class TableNodeClickEventArgs : TableNodeEventArgs
	{
		public TableColumn Column { get; private set; }
		/// <summary>The point of the click, in screen coordinates.</summary>
		public Point Location { get; internal set; }
		public TableNodeClickEventArgs(TableNode node, TableColumn column) : base(node) { Column = column; }
	}

	public class TableNodeButtonClickEventArgs : TableNodeClickEventArgs
	{
		public Button Button { get; private set; }
		public TableNodeButtonClickEventArgs(TableNode node, TableColumn column, Button button) : base(node, column) { Button = button; }
	}

	public class TableShowButtonsEventArgs : TableNodeEventArgs
	{
		public TableColumn Column { get; private set; }
		/// <summary>
		/// Defaults to true, so the buttons show unless a handler says otherwise.
		/// </summary>
		public bool Show { get; set; } = true;
		public TableShowButtonsEventArgs(TableNode node, TableColumn column) : base(node) { Column = column; }
	}

	public class CellPaintArgs
	{
		public Graphics Graphics { get; internal set; }
		public Rectangle CellBounds { get; internal set; }
	}

	/// <summary>Before a row is drawn: the handler may change its style or what is drawn.</summary>
	public class TableDrawNodeEventArgs : TableNodeEventArgs
	{
		public CellPaintArgs PaintArgs { get; private set; }
		public ControlStyle Style { get; set; }
		public ControlState State { get; private set; }
		public Image CellBackgroundImage { get; set; }
		public Padding ContentPaddings { get; set; }
		public bool DrawContentBorder { get; set; }
		/// <summary>
		/// The focus rectangle, image and text are drawn unless a handler clears them.
		/// </summary>
		public bool DrawFocusRect { get; set; } = true;
		public bool DrawImage { get; set; } = true;
		public bool DrawRowBorders { get; set; }
		public bool DrawText { get; set; } = true;
		/// <summary>
		/// When true, the table skips its own drawing of the cell and only moves on to the next
		/// column.
		/// </summary>
		public bool Handled { get; set; }

		public TableColumn Column { get; private set; }

		public TableDrawNodeEventArgs(TableNode node, TableColumn column, Graphics graphics, Rectangle bounds, ControlStyle style, ControlState state) : base(node)
		{
			Column = column;
			PaintArgs = new CellPaintArgs { Graphics = graphics, CellBounds = bounds };
			Style = style;
			State = state;
		}
	}

	public class TableValueChangingEventArgs : CancelEventArgs
	{
		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; set; }
		public TableValueChangingEventArgs(TableNode node, TableColumn column, object oldValue, object newValue) { Node = node; Column = column; OldValue = oldValue; NewValue = newValue; }
	}

	public class TableValueChangedEventArgs : TableNodeEventArgs
	{
		public TableColumn Column { get; private set; }
		public object NewValue { get; private set; }
		public TableValueChangedEventArgs(TableNode node, TableColumn column, object newValue) : base(node) { Column = column; NewValue = newValue; }
	}

	public class TableExpandedChangedEventArgs : TableNodeEventArgs
	{
		/// <summary>The new state; a handler may set it back.</summary>
		public bool Expanded { get; set; }
		/// <summary>
		/// Starts at the node's current state; the value left here is the result.
		/// </summary>
		public TableExpandedChangedEventArgs(TableNode node) : base(node) { Expanded = node.Expanded; }
	}

	public class TableEditorEventArgs : CancelEventArgs
	{
		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
		public System.Windows.Forms.Control EditControl { get; internal set; }
		public TableEditorEventArgs(TableNode node, TableColumn column) { Node = node; Column = column; }
	}

	public class TableSelectionChangedEventArgs : EventArgs { }

	/// <summary>Nodes being dragged: Copy when Ctrl is held; TargetNode and Position tell where they would land.</summary>
	public class TableNodesDragDropEventArgs : CancelEventArgs
	{
		public List<TableNode> Nodes { get; private set; }
		/// <summary>
		/// Null for an empty list.
		/// </summary>
		public TableNode FirstNode { get { return Nodes.Count > 0 ? Nodes[0] : null; } }
		public TableNode TargetNode { get; internal set; }
		public DragPosition Position { get; internal set; }
		public bool Copy { get; internal set; }
		/// <summary>
		/// The list is kept as given, not copied.
		/// </summary>
		public TableNodesDragDropEventArgs(List<TableNode> nodes) { Nodes = nodes; }
	}

	public class TableNodesDragIntoEventArgs : TableNodesDragDropEventArgs
	{
		public TableNodesDragIntoEventArgs(List<TableNode> nodes) : base(nodes) { }
	}

	public class TableNodeHeightNeededEventArgs : TableNodeEventArgs
	{
		public int Height { get; set; }
		/// <summary>
		/// Starts at the default row height; a handler may replace it.
		/// </summary>
		public TableNodeHeightNeededEventArgs(TableNode node, int height) : base(node) { Height = height; }
	}

	public class NodeEditorTextChangedEventArgs : TableNodeEventArgs
	{
		public string Text { get; private set; }
		/// <summary>
		/// Same value as Text.
		/// </summary>
		public string NewValue { get { return Text; } }
		public TableColumn Column { get; private set; }
		public NodeEditorTextChangedEventArgs(TableNode node, string text, TableColumn column = null) : base(node) { Text = text; Column = column; }
	}

	public class TextChangingEventArgs : CancelEventArgs
	{
		public string NewText { get; set; }
		public TextChangingEventArgs(string newText) { NewText = newText; }
	}

	public class ValueChangingEventArgs : CancelEventArgs
	{
		public object OldValue { get; private set; }
		public object NewValue { get; set; }
		public ValueChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
	}

	public class TabChangingEventArgs : CancelEventArgs
	{
		public int OldIndex { get; private set; }
		public int NewIndex { get; private set; }
		public TabChangingEventArgs(int oldIndex, int newIndex) { OldIndex = oldIndex; NewIndex = newIndex; }
	}

	public class FitlerItemEventArgs : EventArgs
	{
		public object Item { get; private set; }
		public bool Accept { get; set; } = true;
		/// <summary>
		/// Cancel is the inverse of Accept, so setting either one sets both.
		/// </summary>
		public bool Cancel { get { return !Accept; } set { Accept = !value; } }
		/// <summary>The text typed in the box.</summary>
		public string SearchText { get; set; }
		public FitlerItemEventArgs(object item) { Item = item; }
	}

	public class GetImageEventArgs : EventArgs
	{
		public object Item { get; private set; }
		public int Index { get; private set; }
		public Image Image { get; set; }
		public GetImageEventArgs(object item, int index) { Item = item; Index = index; }
	}

	public class HelpLinkNeededEventArgs : EventArgs
	{
		public HelpActionSource Source { get; private set; }
		public string Link { get; set; }
		public HelpLinkNeededEventArgs(HelpActionSource source) { Source = source; }
	}

	public class AdxAddinNameNeededEventArgs : EventArgs
	{
		public string AddinName { get; set; }
	}
}
