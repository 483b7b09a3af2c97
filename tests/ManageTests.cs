using System.Collections.Generic;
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
