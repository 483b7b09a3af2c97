using System.Collections.Generic;
using System.Linq;
using ObroVik.AddIns.OpenXml;
using Xunit;

public class ManageTests
{
    // SpreadSheetML as Excel hands it over (Range.Value(xlRangeValueXMLSpreadsheet)).
    const string Xml = "<Workbook xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"S\"><Table>" +
        "<Row><Cell><Data ss:Type=\"String\">a</Data></Cell><Cell ss:Index=\"3\" ss:Formula=\"=1+1\"><Data ss:Type=\"Number\">2</Data></Cell><Cell/></Row>" +
        "<Row ss:Index=\"4\"><Cell><Data ss:Type=\"Boolean\">1</Data></Cell></Row></Table></Worksheet></Workbook>";

    [Fact]
    public void OpenXml_ParsesCells_IndexSkipsAndCounts()
    {
        var cells = new List<string>();
        XmlSpreadSheet.Parse(Xml, (t, c) => cells.Add(c.Content + "|" + c.ValueType + "|" + c.Formula));
        Assert.Equal(new[] { "a|String|", "2|Number|=1+1", "|String|", "1|Boolean|" }, cells);
        var sheet = XmlSpreadSheet.Parse(Xml);
        Assert.Null(sheet.Table.GetRow(1, false));
        Assert.NotNull(sheet.Table.GetRow(3, false));
    }
}

#if STARTJOINED
// Workbook Manager: the pane the button opens behind the licence check (WBManagerForm hosts WBManagerMainForm),
// run on a stand-in application with two workbooks.
public class WorkbookManagerTests
{
    static void Call(ObroVik.AddIns.xlWorkbookManager.WBManagerMainForm pane, string method)
    {
        typeof(ObroVik.AddIns.xlWorkbookManager.WBManagerMainForm).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(pane, null);
    }

    static void Select(ObroVik.AddIns.AdxControls.Table tree, ObroVik.AddIns.AdxControls.TableNode node)
    {
        tree.ClearSelection();
        tree.SelectedNodes.Add(node);
    }

    [Fact]
    public void ListsRenamesHidesAndDeletesSheets()
    {
        var app = new Microsoft.Office.Interop.Excel.ApplicationClass();
        ObroVik.AddIns.XL.adxExcelUtils.Initialize(app, null, null);
        var book1 = app.Workbooks.Add(System.Type.Missing);
        ((Microsoft.Office.Interop.Excel._Worksheet)book1.Worksheets.Add(System.Type.Missing, book1.Worksheets[1], System.Type.Missing, System.Type.Missing)).Name = "Data";
        ((Microsoft.Office.Interop.Excel._Worksheet)book1.Worksheets.Add(System.Type.Missing, book1.Worksheets[2], System.Type.Missing, System.Type.Missing)).Name = "Notes";
        app.Workbooks.Add(System.Type.Missing);
        var pane = new ObroVik.AddIns.xlWorkbookManager.WBManagerMainForm(app);
        var tree = pane.tree;
        pane.GetAppContents(null, true);
        var listing = new List<string>();
        foreach (ObroVik.AddIns.AdxControls.TableNode wb in tree.Nodes)
            listing.Add(wb.GetValue(0) + ":" + string.Join(",", wb.Nodes.Select(s => s.GetValue(0))));
        Assert.Equal(new[] { book1.Name + ":Sheet1,Data,Notes", app.Workbooks[2].Name + ":Sheet1" }, listing);

        // Rename (the in-place editor's commit), and an empty name, which the code refuses.
        var sheet = tree.Nodes[0].Nodes[1];
        Assert.True(tree.SetNodeValue(sheet, tree.Columns[0], "Totals"));
        Assert.False(tree.SetNodeValue(sheet, tree.Columns[0], "  "));
        Assert.Equal("Totals", ((Microsoft.Office.Interop.Excel._Worksheet)book1.Sheets[2]).Name);

        Select(tree, sheet);
        Call(pane, "hide");
        Assert.Equal(Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden, ((Microsoft.Office.Interop.Excel._Worksheet)book1.Sheets[2]).Visible);
        Assert.Equal("Totals [Hidden]", sheet.GetValue(0));

        Select(tree, tree.Nodes[0].Nodes[2]);
        Call(pane, "deleteWorksheets");
        pane.GetAppContents(null, true);
        Assert.Equal(new object[] { "Sheet1", "Totals [Hidden]" }, tree.Nodes[0].Nodes.Select(s => s.GetValue(0)).ToArray());
        Assert.Equal(2, book1.Sheets.Count);
    }
}
#endif
