using System;
using ObroVik.AddIns.Common;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class ExcelStubTests
{
	[Fact]
	public void SuiteHelperWritesAndReadsASheet()
	{
		Excel._Application app = new Excel.Application();
		Excel._Workbook wb = app.Workbooks.Add(Type.Missing);
		Excel._Worksheet ws = (Excel._Worksheet)wb.ActiveSheet;
		string error = null;
		Excel.Range range = ExcelHelper.GetRangeByAddress(app, ws, "B2:C3", e => error = e);
		range.Value2 = new object[,] { { "name", 2 }, { "=B2&\"!\"", 4.5 } };

		// Like Value2, the array is one-based, so [1,1] is B2, and numbers come back as double (2
		// gives 2.0).
		object[,] values = ExcelHelper.GetValues(range);
		Assert.Null(error);
		Assert.Equal("name", values[1, 1]);
		Assert.Equal(2.0, values[1, 2]);
		Assert.Equal(4.5, values[2, 2]);
		Assert.Equal("=B2&\"!\"", ExcelHelper.GetFormulas(range)[2, 1]);
		Assert.Equal("$B$2:$C$3", ws.UsedRange.Address);
		Assert.Equal(2.0, ExcelHelper.GetValues(ws.Cells[2, 3])[1, 1]);
		// An unknown address gives null and reports through the callback instead of throwing.
		Assert.Null(ExcelHelper.GetRangeByAddress(app, ws, "no such name", e => error = e));
		Assert.NotNull(error);
	}
}
