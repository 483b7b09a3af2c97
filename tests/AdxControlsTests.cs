using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using Xunit;

public class AdxControlsTests
{
	private static Table MakeTable(out TableNode book, out TableNode sheet1, out TableNode sheet2)
	{
		Table table = new Table { ShowCheckboxes = true };
		table.Columns.Add(new TableColumn { Caption = "Name", FieldName = "Name" });
		book = table.Nodes.Add("Book1");
		sheet1 = book.Nodes.Add("Sheet1");
		sheet2 = book.Nodes.Add("Sheet2");
		return table;
	}

	[Fact]
	public void CheckingRaisesChangingThenChangedAndChecksChildren()
	{
		TableNode book, s1, s2;
		Table table = MakeTable(out book, out s1, out s2);
		List<string> log = new List<string>();
		table.NodeCheckedChanging += (s, e) => log.Add("changing " + e.Node.GetText(0) + " " + e.NewValue);
		table.NodeCheckedChanged += (s, e) => log.Add("changed " + e.Node.GetText("Name") + " " + e.Checked);
		book.Checked = true;
		Assert.True(s1.Checked && s2.Checked);
		// Only the ends are pinned: the book's Changing comes first and its Changed last, whatever
		// the children log in between.
		Assert.Equal("changing Book1 True", log[0]);
		Assert.Equal("changed Book1 True", log[log.Count - 1]);
		// Three: the book and its two sheets.
		Assert.Equal(3, table.CheckedNodesCount);
		Assert.Equal(CheckState.Checked, table.HeaderCheckState);
	}

	[Fact]
	public void CancelledCheckingLeavesNodeUnchecked()
	{
		TableNode book, s1, s2;
		Table table = MakeTable(out book, out s1, out s2);
		bool changed = false;
		// Only s2 is cancelled, so s1 still checks. One of two children checked leaves the book
		// Indeterminate.
		table.NodeCheckedChanging += (s, e) => e.Cancel = e.Node == s2;
		table.NodeCheckedChanged += (s, e) => changed |= e.Node == s2;
		s2.Checked = true;
		s1.Checked = true;
		Assert.False(s2.Checked);
		Assert.False(changed);
		Assert.Equal(CheckState.Indeterminate, book.CheckState);
		Assert.True(book.IsAnyChecked());
	}

	[Fact]
	public void FocusChangeReportsOldAndNewNodeAndRemovalClearsIt()
	{
		TableNode book, s1, s2;
		Table table = MakeTable(out book, out s1, out s2);
		TableFocusedNodeChangedEventArgs last = null;
		table.FocusedNodeChanged += (s, e) => last = e;
		table.FocusedNode = s1;
		s2.Focused = true;
		Assert.Same(s1, last.OldNode);
		Assert.Same(s2, last.Node);
		Assert.Same(s2, table.SelectedNode);
		// Removing the book takes its focused child with it, and the focus becomes null.
		table.Nodes.Remove(book);
		Assert.Null(table.FocusedNode);
	}

	[Fact]
	public void ValueChangingMayReplaceTheValue()
	{
		TableNode book, s1, s2;
		Table table = MakeTable(out book, out s1, out s2);
		// The handler's replacement is what gets stored and what Changed reports.
		table.NodeValueChanging += (s, e) => e.NewValue = e.NewValue + " [Hidden]";
		object newValue = null;
		table.NodeValueChanged += (s, e) => newValue = e.NewValue;
		Assert.True(table.SetNodeValue(s1, table.Columns[0], "Data"));
		Assert.Equal("Data [Hidden]", s1.GetValue("Name"));
		Assert.Equal("Data [Hidden]", newValue);
	}

	[Fact]
	public void TextBoxShowsErrorModeAndResetsItOnEdit()
	{
		ObroVik.AddIns.AdxControls.TextBox box = new ObroVik.AddIns.AdxControls.TextBox { AutoResetErrorMode = true };
		Color normal = box.BackColor;
		box.ErrorMode = TextBoxErrorMode.NotExistingFolder;
		Assert.NotEqual(normal, box.BackColor);
		// With AutoResetErrorMode on, any edit clears the error mode and restores the colour.
		box.Text = "C:\\Data";
		Assert.Equal(TextBoxErrorMode.None, box.ErrorMode);
		Assert.Equal(normal, box.BackColor);
	}

	[Fact]
	public void TextChangingCanRefuseText()
	{
		ObroVik.AddIns.AdxControls.TextBox box = new ObroVik.AddIns.AdxControls.TextBox { Text = "ok" };
		box.TextChanging += (s, e) => e.Cancel = e.NewText.Contains("*");
		box.Text = "a*b";
		Assert.Equal("ok", box.Text);
	}

	[Fact]
	public void HeaderRowsFollowCheckedAndStayInRange()
	{
		CheckBoxHeaderRows box = new CheckBoxHeaderRows { MaxRowsCount = 2 };
		// 5 is cut down to MaxRowsCount 2. Any rows mean checked, and unchecking sets the count to
		// 0.
		box.RowsCount = 5;
		Assert.Equal(2, box.RowsCount);
		Assert.True(box.Checked);
		box.Checked = false;
		Assert.Equal(0, box.RowsCount);
	}

	[Fact]
	public void TabChangingCanKeepThePage()
	{
		ObroVik.AddIns.AdxControls.TabControl tabs = new ObroVik.AddIns.AdxControls.TabControl();
		ObroVik.AddIns.AdxControls.TabPage first = new ObroVik.AddIns.AdxControls.TabPage(), second = new ObroVik.AddIns.AdxControls.TabPage();
		tabs.TabPages.Add(first);
		tabs.TabPages.Add(second);
		tabs.ActiveTab = first;
		tabs.TabChanging += (s, e) => e.Cancel = e.NewIndex == 1;
		tabs.ActiveTab = second;
		Assert.Same(first, tabs.ActiveTab);
	}

	[Fact]
	public void SpriteSetPicksImageForDpiOrBlankPlaceholder()
	{
		Bitmap at100 = new Bitmap(16, 16), at150 = new Bitmap(24, 24);
		SpriteSet set = new SpriteSet { Sprite100 = at100, Sprite150 = at150 };
		// 168 dpi is 175% and gets the 150% image; 120 dpi is 125% and gets the 100% image. With
		// no image set, 192 dpi gives a blank 32 px wide.
		Assert.Same(at150, set.GetImage(168));
		Assert.Same(at100, set.GetImage(120));
		Assert.Equal(32, new SpriteSet().GetImage(192).Width);
	}
}
