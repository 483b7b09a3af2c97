using System.Drawing;
using ObroVik.AddIns.Common;
using Xunit;

public class ExcelDataTests
{
	const string Xml = @"<?xml version=""1.0""?>
<Workbook xmlns=""urn:schemas-microsoft-com:office:spreadsheet"" xmlns:ss=""urn:schemas-microsoft-com:office:spreadsheet"">
 <Styles><Style ss:ID=""Default""><Font ss:Size=""11""/></Style><Style ss:ID=""b"" ss:Parent=""Default""><Font ss:Bold=""1""/></Style></Styles>
 <Worksheet ss:Name=""Data"">
  <Table ss:ExpandedColumnCount=""4"" ss:ExpandedRowCount=""3"">
   <Column ss:Index=""2"" ss:Width=""80""/>
   <Row><Cell ss:StyleID=""b""><Data ss:Type=""String"">Name</Data></Cell><Cell ss:Index=""3"" ss:MergeAcross=""1""><Data ss:Type=""String"">Total</Data></Cell></Row>
   <Row ss:Index=""3""><Cell><Data ss:Type=""String"">Ann</Data></Cell><Cell><Data ss:Type=""Number"">12</Data></Cell><Cell ss:Formula=""=RC[-1]*2""><Data ss:Type=""Number"">24</Data></Cell></Row>
  </Table>
 </Worksheet>
</Workbook>";

	/// <summary>
	/// Cells is zero-based while ss:Index is one-based, so the cell with Index 3 lands in column 2
	/// and Row Index 3 in row 2. The skipped cell [0,1] and row 1 stay null. MergeAcross 1 at
	/// column 2 of row 0 gives Rectangle(2, 0, 2, 1): two columns wide, one row high.
	/// </summary>
	static void CheckCells(ExcelDataXml data)
	{
		Assert.Equal("Data", data.Worksheet.Name);
		Assert.Equal("Name", data.Cells[0, 0].Value);
		Assert.Equal("b", data.Cells[0, 0].Style.ID);
		Assert.Equal("Default", data.Styles["b"].Parent.ID);
		Assert.Null(data.Cells[0, 1]);
		Assert.Equal("Total", data.Cells[0, 2].Value);
		Assert.Null(data.Worksheet.Table.Rows[1]);
		Assert.Equal("Ann", data.Cells[2, 0].Value);
		Assert.Equal("Number", data.Cells[2, 1].Type);
		Assert.Equal("=RC[-1]*2", data.Cells[2, 2].Formula);
		Assert.Equal(80, data.Columns[1].Width);
		Assert.Equal(new[] { new Rectangle(2, 0, 2, 1) }, data.MergeCells);
	}

	[Fact]
	public void SpreadsheetXmlReadsAndWritesBack()
	{
		ExcelDataXml data = new ExcelDataXml(Xml);
		CheckCells(data);
		// Written back, the gaps must come out as explicit ss:Index attributes, or the reread
		// cells would shift left and up.
		string written = data.GetXml();
		Assert.Contains("<Row ss:Index=\"3\">", written);
		Assert.Contains("<Cell ss:Index=\"3\" ss:MergeAcross=\"1\">", written);
		CheckCells(new ExcelDataXml(written));
	}

	[Fact]
	public void CellIndexNeverMovesBack()
	{
		// The second cell of row 3 names column 1, behind "Ann"; a backward index must not
		// overwrite it, and the cell still takes the next column.
		ExcelDataXml data = new ExcelDataXml(Xml.Replace("<Cell><Data ss:Type=\"Number\">", "<Cell ss:Index=\"1\"><Data ss:Type=\"Number\">"));
		Assert.Equal("Ann", data.Cells[2, 0].Value);
		Assert.Equal("12", data.Cells[2, 1].Value);
	}
}
