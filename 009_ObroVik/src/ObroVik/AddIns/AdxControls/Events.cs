using System;
using System.ComponentModel;
using System.Drawing;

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
	public delegate void TableNodeHeightNeededEventHandler(object sender, TableNodeHeightNeededEventArgs e);
	public delegate void NodeEditorTextChangedEventHandler(object sender, NodeEditorTextChangedEventArgs e);
	public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);
	public delegate void ValueChangingEventHandler(object sender, ValueChangingEventArgs e);
	public delegate void TabChangingEventHandler(object sender, TabChangingEventArgs e);
	public delegate void FitlerItemsEventHandler(object sender, FitlerItemEventArgs e);
	public delegate void GetImageEventHandler(object sender, GetImageEventArgs e);
	public delegate void HelpLinkNeededEventHandler(object sender, HelpLinkNeededEventArgs e);
	public delegate void AdxAddinNameNeededEventArgsEventHandler(object sender, AdxAddinNameNeededEventArgs e);

	public class TableNodeEventArgs : EventArgs
	{
		public TableNode Node { get; private set; }
		public TableNodeEventArgs(TableNode node) { Node = node; }
	}

	public class TableCheckedChangingEventArgs : CancelEventArgs
	{
		public TableNode Node { get; private set; }
		public bool NewValue { get; private set; }
		public TableCheckedChangingEventArgs(TableNode node, bool newValue) { Node = node; NewValue = newValue; }
	}

	public class TableCheckedChangedEventArgs : TableNodeEventArgs
	{
		public TableCheckedChangedEventArgs(TableNode node) : base(node) { }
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
		public bool Show { get; set; } = true;
		public TableShowButtonsEventArgs(TableNode node, TableColumn column) : base(node) { Column = column; }
	}

	public class TableDrawNodeEventArgs : TableNodeEventArgs
	{
		public Graphics Graphics { get; private set; }
		public Rectangle Bounds { get; private set; }
		public TableColumn Column { get; private set; }
		public bool Handled { get; set; }
		public TableDrawNodeEventArgs(TableNode node, TableColumn column, Graphics graphics, Rectangle bounds) : base(node) { Column = column; Graphics = graphics; Bounds = bounds; }
	}

	public class TableValueChangingEventArgs : CancelEventArgs
	{
		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
		public object NewValue { get; set; }
		public TableValueChangingEventArgs(TableNode node, TableColumn column, object newValue) { Node = node; Column = column; NewValue = newValue; }
	}

	public class TableValueChangedEventArgs : TableNodeEventArgs
	{
		public TableColumn Column { get; private set; }
		public TableValueChangedEventArgs(TableNode node, TableColumn column) : base(node) { Column = column; }
	}

	public class TableExpandedChangedEventArgs : TableNodeEventArgs
	{
		public TableExpandedChangedEventArgs(TableNode node) : base(node) { }
	}

	public class TableEditorEventArgs : CancelEventArgs
	{
		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
		public TableEditorEventArgs(TableNode node, TableColumn column) { Node = node; Column = column; }
	}

	public class TableNodeHeightNeededEventArgs : TableNodeEventArgs
	{
		public int Height { get; set; }
		public TableNodeHeightNeededEventArgs(TableNode node, int height) : base(node) { Height = height; }
	}

	public class NodeEditorTextChangedEventArgs : TableNodeEventArgs
	{
		public string Text { get; private set; }
		public NodeEditorTextChangedEventArgs(TableNode node, string text) : base(node) { Text = text; }
	}

	public class TextChangingEventArgs : CancelEventArgs
	{
		public string NewText { get; set; }
		public TextChangingEventArgs(string newText) { NewText = newText; }
	}

	public class ValueChangingEventArgs : CancelEventArgs
	{
		public object NewValue { get; set; }
		public ValueChangingEventArgs(object newValue) { NewValue = newValue; }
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
