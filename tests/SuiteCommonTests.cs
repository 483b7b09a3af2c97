using System;
using System.IO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Xunit;

public class SuiteCommonTests
{
	[Theory]
	[InlineData(1, "A")]
	[InlineData(26, "Z")]
	[InlineData(27, "AA")]
	[InlineData(52, "AZ")]
	[InlineData(703, "AAA")]
	[InlineData(16384, "XFD")]
	public void ColumnNumbersBecomeLetters(int column, string name)
	{
		Assert.Equal(name, adxRangeUtils.ColumnNumberToName(column));
	}

	[Fact]
	public void RangeAddressInBothStyles()
	{
		Assert.Equal("$B$3", adxRangeUtils.GetRangeAddress(false, 3, 2, 1, 1));
		Assert.Equal("$B$3:$AA$12", adxRangeUtils.GetRangeAddress(false, 3, 2, 10, 26));
		Assert.Equal("R3C2:R12C27", adxRangeUtils.GetRangeAddress(true, 3, 2, 10, 26));
	}

	[Theory]
	[InlineData("Sheet1", "Sheet1")]
	[InlineData("My data", "'My data'")]
	[InlineData("Bob's", "'Bob''s'")]
	[InlineData("2024", "'2024'")]
	public void SheetNamesAreQuotedWhenFormulasNeedIt(string name, string quoted)
	{
		Assert.Equal(quoted, adxRangeUtils.QuoteSheetName(name));
	}

	[Fact]
	public void LoggerAppendsToItsFileOnlyWhenEnabled()
	{
		string product = "SuiteCommonTests" + Guid.NewGuid().ToString("N");
		string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnenex", "Log", product + ".log");
		try
		{
			new Logger(product, "1.0", true, false).AddMessage("hidden");
			Assert.False(File.Exists(path));
			Logger logger = new Logger(product, "1.0", true, true);
			logger.AddMessage("first");
			logger.AddException("Run", new InvalidOperationException("boom"));
			string[] lines = File.ReadAllLines(path);
			Assert.Equal(2, lines.Length);
			Assert.EndsWith("[" + product + " 1.0 suite] first", lines[0]);
			Assert.Contains("Run: System.InvalidOperationException: boom", lines[1]);
		}
		finally
		{
			File.Delete(path);
		}
	}
}
