using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>A row of a Table: a value per column, a checked state and child rows.</summary>
	public class TableNode
	{
		private readonly List<object> values = new List<object>();
		private readonly Dictionary<string, object> namedValues = new Dictionary<string, object>();
		private readonly Dictionary<string, string> tooltips = new Dictionary<string, string>();
		private readonly Dictionary<TableColumn, SpriteSet> images = new Dictionary<TableColumn, SpriteSet>();
		private TableNodesList nodes;
		private bool expanded;
		internal bool isChecked;
		internal CheckState checkState;

		public object Tag { get; set; }
		public bool Visible { get; set; } = true;
		public SpriteSet ImageSprite { get; set; }
		public ControlState State { get; set; }
		public TableNode ParentNode { get; internal set; }
		internal Table table;

		public TableNode(params object[] values)
		{
			if (values != null)
				this.values.AddRange(values);
		}

		public Table ParentTable
		{
			// A child asks its parent, so the answer always comes from the root row's table.
			get { return ParentNode != null ? ParentNode.ParentTable : table; }
		}

		public TableNodesList Nodes
		{
			// The child list is created on first read; HasChilds, FirstNode and LastNode read the
			// field so they never create it.
			get { return nodes ?? (nodes = new TableNodesList(ParentTable, this)); }
		}

		public bool HasChilds
		{
			get { return nodes != null && nodes.Count > 0; }
		}

		public int Level
		{
			get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
		}

		internal TableNodesList Owner
		{
			get { return ParentNode != null ? ParentNode.Nodes : ParentTable != null ? ParentTable.Nodes : null; }
		}

		public int Index
		{
			get { return Owner == null ? -1 : Owner.IndexOf(this); }
		}

		public TableNode FirstNode { get { return HasChilds ? nodes[0] : null; } }
		public TableNode LastNode { get { return HasChilds ? nodes[nodes.Count - 1] : null; } }

		public TableNode PrevNode
		{
			get { return Index > 0 ? Owner[Index - 1] : null; }
		}

		public TableNode NextNode
		{
			// Index is read once here; when it is 0 or more, Owner is not null.
			get { int i = Index; return i >= 0 && i < Owner.Count - 1 ? Owner[i + 1] : null; }
		}

		/// <summary>Checking asks the table's NodeCheckedChanging first; a cancel leaves the node as it was.</summary>
		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (ParentTable != null)
					ParentTable.SetNodeChecked(this, value);
				else
				{
					isChecked = value;
					checkState = value ? CheckState.Checked : CheckState.Unchecked;
				}
			}
		}

		public CheckState CheckState
		{
			get { return checkState; }
			set { Checked = value != CheckState.Unchecked; }
		}

		/// <summary>Takes the state from the children (all, none or some checked) and passes it up to the parents.</summary>
		public void UpdateCheckState()
		{
			if (HasChilds)
			{
				int count = nodes.FindAll(n => n.isChecked).Count;
				bool partly = nodes.Exists(n => n.checkState == CheckState.Indeterminate);
				// A child in Indeterminate state also has isChecked set, so it is counted, but it
				// still makes the parent Indeterminate. Example: 3 children, all checked, one of
				// them Indeterminate, gives Indeterminate.
				checkState = count == nodes.Count && !partly ? CheckState.Checked : count == 0 && !partly ? CheckState.Unchecked : CheckState.Indeterminate;
				isChecked = checkState != CheckState.Unchecked;
			}
			else
				checkState = isChecked ? CheckState.Checked : CheckState.Unchecked;
			// Each parent in turn recounts its children; the root row then updates the table's
			// header check state and repaints.
			if (ParentNode != null)
				ParentNode.UpdateCheckState();
			else if (ParentTable != null)
			{
				ParentTable.UpdateHeaderCheckState();
				ParentTable.Invalidate();
			}
		}

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
					return;
				// The field is set before the table is told; the table's return value becomes the
				// final state, so it can refuse the change.
				expanded = value;
				if (ParentTable != null)
					expanded = ParentTable.OnNodeExpandedChanged(this);
			}
		}

		public void ExpandAll()
		{
			Expanded = true;
			if (nodes != null)
				nodes.ForEach(n => n.ExpandAll());
		}

		public void CollapseAll()
		{
			// Children are collapsed before this node, while ExpandAll expands this node before
			// its children.
			if (nodes != null)
				nodes.ForEach(n => n.CollapseAll());
			Expanded = false;
		}

		public bool Focused
		{
			get { return ParentTable != null && ParentTable.FocusedNode == this; }
			set
			{
				if (ParentTable != null)
					ParentTable.FocusedNode = value ? this : ParentTable.FocusedNode == this ? null : ParentTable.FocusedNode;
			}
		}

		public bool Selected
		{
			get { return ParentTable != null && ParentTable.SelectedNodes.Contains(this); }
			set
			{
				if (ParentTable != null)
					ParentTable.SetNodeSelected(this, value);
			}
		}

		private int ColumnIndex(object column, out string name)
		{
			name = column as string;
			// An int is used as the index as it is, with no name and no range check.
			if (column is int)
				return (int)column;
			Table t = ParentTable;
			TableColumn col = column as TableColumn;
			if (col != null)
			{
				name = col.FieldName;
				int i = t == null ? -1 : t.Columns.IndexOf(col);
				// A column that is not in the table but has a field name gets -1, so its value is
				// kept by that name.
				if (i >= 0 || !string.IsNullOrEmpty(name))
					return i;
				// With no table position and no field name, the column's Name is the key.
				name = col.Name;
				return -1;
			}
			string key = name;
			if (t != null && key != null)
				return t.Columns.FindIndex(c => c.FieldName == key || c.Name == key);
			return -1;
		}

		/// <summary>The first node below this one, down to depth levels (1: the children), whose value in the column equals the value.</summary>
		public TableNode FindNode(object column, object value, int depth = int.MaxValue)
		{
			return Find(nodes, column, value, depth);
		}

		internal static TableNode Find(TableNodesList list, object column, object value, int depth)
		{
			if (list == null || depth <= 0)
				return null;
			foreach (TableNode n in list)
			{
				if (Equals(n.GetValue(column), value))
					return n;
				// Depth first: a row's whole subtree is searched before its next sibling.
				TableNode found = Find(n.nodes, column, value, depth - 1);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The value of the cell; the column is given as a TableColumn, its index or its field name.</summary>
		public object GetValue(object column)
		{
			string name;
			int i = ColumnIndex(column, out name);
			object value;
			// A value stored by name wins over the value at the same index.
			if (name != null && namedValues.TryGetValue(name, out value))
				return value;
			return i >= 0 && i < values.Count ? values[i] : null;
		}

		public void SetValue(object column, object value)
		{
			string name;
			int i = ColumnIndex(column, out name);
			if (i >= 0)
			{
				// Missing cells up to the index are filled with null.
				while (values.Count <= i)
					values.Add(null);
				values[i] = value;
				// The named entry is dropped so it can no longer hide the value just set.
				if (name != null)
					namedValues.Remove(name);
			}
			else if (name != null)
				namedValues[name] = value;
			if (ParentTable != null)
				ParentTable.Invalidate();
		}

		public object this[object column]
		{
			get { return GetValue(column); }
			set { SetValue(column, value); }
		}

		public string GetText(object column)
		{
			object value = GetValue(column);
			return value == null ? string.Empty : value.ToString();
		}

		/// <summary>The tooltip of a cell; the column is given as a TableColumn or its field name.</summary>
		public void SetTooltip(object column, string text)
		{
			TableColumn col = column as TableColumn;
			// A column that is neither a TableColumn nor a string is stored under the empty key,
			// which GetTooltip(null) also reads.
			tooltips[(col != null ? col.FieldName : column as string) ?? string.Empty] = text;
		}

		/// <summary>True when this node or one of its descendants is checked.</summary>
		public bool IsAnyChecked()
		{
			return isChecked || (nodes != null && nodes.Exists(n => n.IsAnyChecked()));
		}

		public string GetTooltip(string fieldName)
		{
			string text;
			return tooltips.TryGetValue(fieldName ?? string.Empty, out text) ? text : null;
		}

		public void SetImageSprite(TableColumn column, SpriteSet sprite)
		{
			images[column] = sprite;
			if (ParentTable != null)
				ParentTable.Invalidate();
		}

		public SpriteSet GetImageSprite(TableColumn column)
		{
			SpriteSet sprite;
			return images.TryGetValue(column, out sprite) ? sprite : null;
		}
	}

	/// <summary>The rows of a table or the children of a row.</summary>
	public partial class TableNodesList : List<TableNode>
	{
		private readonly Table table;
		private readonly TableNode parent;

		public TableNodesList(Table table, TableNode parent)
		{
			this.table = table;
			this.parent = parent;
		}

		private Table Table
		{
			// Going through the parent lets a list made before its parent joined a table find that
			// table later.
			get { return parent != null ? parent.ParentTable : table; }
		}

		private TableNode Attach(TableNode node)
		{
			if (node.Owner != null && node.Owner != this)
				node.Owner.Remove(node);
			node.ParentNode = parent;
			node.table = Table;
			return node;
		}

		public TableNode Add()
		{
			return Add(new TableNode());
		}

		public new TableNode Add(TableNode node)
		{
			Attach(node);
			base.Add(node);
			if (Table != null)
				Table.OnNodesChanged();
			return node;
		}

		public TableNode Add(params object[] values)
		{
			return Add(new TableNode(values));
		}

		public TableNode Add(bool isChecked, params object[] values)
		{
			TableNode node = Add(new TableNode(values));
			// The state is set directly, so the table's SetNodeChecked is not called and parents
			// are not updated.
			node.isChecked = isChecked;
			node.checkState = isChecked ? CheckState.Checked : CheckState.Unchecked;
			return node;
		}

		public TableNode Add(SpriteSet image, object[] values)
		{
			TableNode node = Add(new TableNode(values));
			node.ImageSprite = image;
			return node;
		}

		public new void AddRange(IEnumerable<TableNode> nodes)
		{
			// The input is copied first because Add removes each node from its former list, which
			// may be the one being enumerated.
			foreach (TableNode node in new List<TableNode>(nodes))
				Add(node);
		}

		public new void Insert(int index, TableNode node)
		{
			Attach(node);
			// An index past the end appends.
			base.Insert(Math.Min(index, Count), node);
			if (Table != null)
				Table.OnNodesChanged();
		}

		public new bool Remove(TableNode node)
		{
			if (!base.Remove(node))
				return false;
			if (Table != null)
				Table.OnNodeRemoved(node);
			node.ParentNode = null;
			// The node keeps its table: a caller moves it with Remove, then ParentTable.Nodes.Insert.
			return true;
		}

		public new void Clear()
		{
			// A snapshot is walked because Remove changes this list.
			foreach (TableNode node in ToArray())
				Remove(node);
		}
	}
}
