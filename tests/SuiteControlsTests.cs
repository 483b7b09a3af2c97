using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using Xunit;

public class SuiteControlsTests
{
	private static Table MakeTree()
	{
		Table table = new Table();
		table.Columns.Add(new TableColumn { FieldName = "Name" });
		table.Columns.Add(new TableColumn { FieldName = "Sort" });
		// Books have no sort value; Book1's sheets sort by "c", "A" and "b".
		TableNode b1 = table.Nodes.Add("Book1", null);
		b1.Nodes.Add("Sheet1", "c");
		b1.Nodes.Add("Sheet2", "A");
		b1.Nodes.Add("Sheet3", "b");
		TableNode b2 = table.Nodes.Add("Book2", null);
		b2.Nodes.Add("Sheet1", null);
		b2.Nodes.Add("Sheet2", null);
		return table;
	}

	[Fact]
	public void SortOrdersEveryLevelIgnoringCaseAndKeepsEqualValuesInOrder()
	{
		Table table = MakeTree();
		table.Sort(1, SortOrder.Ascending);
		// Ignoring case, A < b < c gives Sheet2, Sheet3, Sheet1, while Book2's two null values
		// keep their order.
		Assert.Equal(new[] { "Sheet2", "Sheet3", "Sheet1" }, table.Nodes[0].Nodes.ConvertAll(n => n.GetText(0)));
		Assert.Equal("Book1", table.Nodes[0].GetText(0));
		Assert.Equal(new[] { "Sheet1", "Sheet2" }, table.Nodes[1].Nodes.ConvertAll(n => n.GetText(0)));
		table.Sort(1, SortOrder.Descending);
		Assert.Equal(new[] { "Sheet1", "Sheet3", "Sheet2" }, table.Nodes[0].Nodes.ConvertAll(n => n.GetText(0)));
	}

	[Fact]
	public void FindNodeSearchesParentsFirstAndNodeSearchStopsAtDepth()
	{
		Table table = MakeTree();
		TableNode found = table.FindNode(0, "Sheet2");
		Assert.Same(table.Nodes[0].Nodes[1], found);
		// Depth 1 from a node covers its children only, so Book2 is out of reach from Book1.
		Assert.Same(table.Nodes[1].Nodes[0], table.Nodes[1].FindNode("Name", "Sheet1", 1));
		Assert.Null(table.Nodes[0].FindNode(0, "Book2", 1));
		Assert.Null(table.FindNode(0, "Sheet9"));
	}

	[Fact]
	public void RowIndexCountsOnlyShownRows()
	{
		Table table = MakeTree();
		// Only Book1 is open: Book1 is row 0, its sheets rows 1 to 3 and Book2 row 4, while
		// Book2's own sheets are not shown.
		table.Nodes[0].Expanded = true;
		Assert.Equal(2, table.GetRowIndex(table.Nodes[0].Nodes[1]));
		Assert.Equal(4, table.GetRowIndex(table.Nodes[1]));
		Assert.Equal(-1, table.GetRowIndex(table.Nodes[1].Nodes[0]));
	}

	[Fact]
	public void CollapsedGroupKeepsCaptionHeightAndExpandsToDefaultHeight()
	{
		ExpandablePanel panel = new ExpandablePanel { DefaultHeight = 200 };
		bool before = false;
		// Raised before the change, so Expanded still reads true.
		panel.BeforeChangeExpanded += (s, e) => before = panel.Expanded;
		panel.Expanded = false;
		Assert.True(before);
		panel.Height = 150;
		// While collapsed the height stays at the caption height, whatever is set.
		Assert.Equal(42, panel.Height);
		panel.Expanded = true;
		Assert.Equal(200, panel.Height);
	}

	[Fact]
	public void FloatingFormWithDockingOffStaysFloating()
	{
		using (AdxHelper.FloatingForm form = new AdxHelper.FloatingForm { EnableDock = false })
		{
			bool asked = false;
			form.MoveToDock += (AdxHelper.FloatingDock d, ref bool cancel) => asked = true;
			// With docking off, SetDock fails without raising MoveToDock.
			Assert.False(form.SetDock(AdxHelper.FloatingDock.DockLeft));
			Assert.False(asked);
			form.EnableDock = true;
			Assert.True(form.SetDock(AdxHelper.FloatingDock.DockLeft));
			Assert.True(asked);
		}
	}
}
