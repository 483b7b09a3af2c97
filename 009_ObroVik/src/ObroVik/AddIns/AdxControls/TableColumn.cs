using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>A column of a Table: its caption, width and the kind of value its cells show.</summary>
	public class TableColumn : Component
	{
		private int width = 75;

		public string Caption { get; set; } = string.Empty;
		public string FieldName { get; set; } = string.Empty;
		public string Name { get; set; }
		public TableColumnType ColumnType { get; set; }
		public bool AllowHighlightText { get; set; }
		public bool AllowSort { get; set; }
		public bool Checked { get; set; }
		public CheckState CheckState { get; set; }
		public bool Fixed { get; set; }
		public bool FullSizeButtons { get; set; }
		public Image Image { get; set; }
		public SpriteSet ImageSprite { get; set; }
		public List<object> Items { get; set; } = new List<object>();
		public int MaxPopupItemsCount { get; set; } = 10;
		public int MinimumWidth { get; set; } = 5;
		public object NullValue { get; set; } = string.Empty;
		public bool ShowHeaderCheckBox { get; set; }
		public SortOrder SortOrder { get; set; }
		public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleLeft;
		public bool Visible { get; set; } = true;
		/// <summary>Buttons shown in the cells of the column (see Table.ColumnButtonClick).</summary>
		public List<Button> Buttons { get; } = new List<Button>();

		public int Width
		{
			get { return width; }
			set { width = System.Math.Max(MinimumWidth, value); }
		}

		public override string ToString()
		{
			return Caption;
		}
	}

	/// <summary>A walk over all nodes of a table (see Table.NodesIterator).</summary>
	public abstract class TableOperation
	{
		public abstract void Execute(TableNode node);

		public virtual bool CanContinueIteration(TableNode node)
		{
			return true;
		}
	}

	public class TableNodesIterator
	{
		private readonly Table table;
		internal TableNodesIterator(Table table) { this.table = table; }

		/// <summary>Runs the operation on every node, parents before children, until it asks to stop.</summary>
		public void DoOperation(TableOperation operation)
		{
			Walk(table.Nodes, operation);
		}

		private static bool Walk(TableNodesList nodes, TableOperation operation)
		{
			foreach (TableNode node in nodes.ToArray())
			{
				if (!operation.CanContinueIteration(node))
					return false;
				operation.Execute(node);
				if (!Walk(node.Nodes, operation))
					return false;
			}
			return true;
		}
	}

	/// <summary>What lies under a point of the table.</summary>
	public class CellParams
	{
		public TableNode Node { get; internal set; }
		public TableColumn Column { get; internal set; }
	}
}
