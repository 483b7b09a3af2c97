using System;
using System.IO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class SuiteCommonTests
{
	/// <summary>
	/// Letters count in base 26 with no zero digit: 27 is AA, 52 is AZ, 702 is ZZ and 703 is AAA;
	/// 16384 (XFD) is the last column of a sheet.
	/// </summary>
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
		// Arguments are style, first row, first column, row count and column count: (3, 2, 10, 26)
		// covers rows 3 to 12 and columns 2 to 27, i.e. B3:AA12.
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
		// Quotes are added for spaces, apostrophes (which are doubled) and names made only of
		// digits.
		Assert.Equal(quoted, adxRangeUtils.QuoteSheetName(name));
	}

	[Fact]
	public void LoggerAppendsToItsFileOnlyWhenEnabled()
	{
		// A fresh product name gives a log file of its own that no earlier run has written to.
		string product = "SuiteCommonTests" + Guid.NewGuid().ToString("N");
		string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnenex", "Log", product + ".log");
		try
		{
			// With the last flag false nothing is written and the file is never created.
			new Logger(product, "1.0", true, false).AddMessage("hidden");
			Assert.False(File.Exists(path));
			Logger logger = new Logger(product, "1.0", true, true);
			logger.AddMessage("first");
			logger.AddException("Run", new InvalidOperationException("boom"));
			string[] lines = File.ReadAllLines(path);
			// One line for the message and one for the exception, with its type and text on the
			// same line.
			Assert.Equal(2, lines.Length);
			Assert.EndsWith("[" + product + " 1.0 suite] first", lines[0]);
			Assert.Contains("Run: System.InvalidOperationException: boom", lines[1]);
		}
		finally
		{
			// File.Delete does not throw when the file does not exist, so the cleanup also works
			// after an early failure.
			File.Delete(path);
		}
	}

	static Excel._Worksheet NewSheet(out Excel.ApplicationClass app)
	{
		app = new Excel.ApplicationClass();
		adxExcelUtils.Initialize(app, null, null);
		app.Workbooks.Add(Type.Missing);
		return (Excel._Worksheet)app.ActiveSheet;
	}

	[Fact]
	public void LocalAddressesRoundTrip()
	{
		Excel.ApplicationClass app;
		Excel._Worksheet sheet = NewSheet(out app);
		sheet.Name = "My data";
		Excel.Range range = sheet.get_Range("B2:C4", Type.Missing);
		string address = adxRangeUtils.GetLocalAddress(range, true);
		Assert.Equal("'My data'!$B$2:$C$4", address);
		Assert.True(adxRangeUtils.IsSameRange(range, adxRangeUtils.RangeByAddressLocal(address)));
		// An unknown sheet gives null rather than an exception.
		Assert.Null(adxRangeUtils.RangeByAddressLocal("no such!A1"));
	}

	[Fact]
	public void CellValuesAsText()
	{
		Excel.ApplicationClass app;
		NewSheet(out app);
		ExcelApplication excel = adxExcelUtils.Application;
		Assert.Equal(string.Empty, excel.ConvertToString(null));
		Assert.Equal("TRUE", excel.ConvertToString(true));
		// Numbers are formatted with Excel's culture, not the thread's, so the decimal separator
		// follows Excel.
		Assert.Equal(1.5.ToString(excel.excelCulture), excel.ConvertToString(1.5));
		Assert.Equal("abc", excel.ConvertToString("abc"));
	}

	[Fact]
	public void TableRangeDropsEmptyBordersAndTextIsPlain()
	{
		Excel.ApplicationClass app;
		Excel._Worksheet sheet = NewSheet(out app);
		sheet.get_Range("C3", Type.Missing).Value2 = "a\u2013b";
		sheet.get_Range("D5", Type.Missing).Value2 = "it\u2019s";
		// The range shrinks to the box around the filled cells; an all-empty range gives null.
		Excel.Range table = adxRangeUtils.GetTableRange(sheet.get_Range("A1:F9", Type.Missing));
		Assert.Equal("$C$3:$D$5", table.get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing));
		Assert.Null(adxRangeUtils.GetTableRange(sheet.get_Range("H1:H4", Type.Missing)));
		adxRangeUtils.ReplaceHyphenAndApostrophe(table);
		Assert.Equal("a-b", sheet.get_Range("C3", Type.Missing).Value2);
		Assert.Equal("it's", sheet.get_Range("D5", Type.Missing).Value2);
	}

	[Fact]
	public void LaunchConditionsFailWithAReason()
	{
		Excel.ApplicationClass app = new Excel.ApplicationClass();
		adxExcelUtils.Initialize(app, null, null);
		bool ask;
		// Checked before any workbook is added, so this condition must fail.
		Assert.NotNull(LaunchConditions.Failure(LaunchConditions.lcKind.WordbookOpened, null, out ask));
		app.Workbooks.Add(Type.Missing);
		Excel._Worksheet sheet = (Excel._Worksheet)app.ActiveSheet;
		Excel.Range two = sheet.get_Range("A1:B2", Type.Missing);
		Assert.Null(LaunchConditions.Failure(LaunchConditions.lcKind.lcWorkbook, two, out ask));
		Assert.NotNull(LaunchConditions.Failure(LaunchConditions.lcKind.lcSingleCellSelection, two, out ask));
		Assert.Null(LaunchConditions.Failure(LaunchConditions.lcKind.ckIsWorksheetProtected, two, out ask));
		sheet.get_Range("A1", Type.Missing).Value2 = 1;
		sheet.Protect(Type.Missing);
		Assert.NotNull(LaunchConditions.Failure(LaunchConditions.lcKind.ckIsWorksheetProtected, two, out ask));
		// A protected sheet is reported without asking the user, while cells to be written are
		// reported with a question.
		Assert.False(ask);
		Assert.NotNull(LaunchConditions.Failure(LaunchConditions.lcKind.CellsToWrite, two, out ask));
		Assert.True(ask);
		Assert.Equal(LaunchConditions.CheckResult.Continue, LaunchConditions.Check(null, "t", LaunchConditions.lcKind.ToolButton));
	}

	[Fact]
	public void BackupSheetNamesDoNotCollide()
	{
		Excel.ApplicationClass app;
		Excel._Worksheet sheet = NewSheet(out app);
		Excel._Workbook book = (Excel._Workbook)sheet.Parent;
		Assert.True(adxExcelUtils.BackupWorksheet(sheet, true, null));
		Assert.True(adxExcelUtils.BackupWorksheet(sheet, true, null));
		// The second backup of the same sheet gets " (2)" instead of clashing with the first.
		Assert.NotNull(adxWorksheetUtils.GetWorksheet(book, adxExcelUtils.BackupPrefix + sheet.Name));
		Assert.NotNull(adxWorksheetUtils.GetWorksheet(book, adxExcelUtils.BackupPrefix + sheet.Name + " (2)"));
		Assert.True(adxWorksheetUtils.Delete(adxExcelUtils.BackupPrefix + sheet.Name));
		Assert.Null(adxWorksheetUtils.GetWorksheet(book, adxExcelUtils.BackupPrefix + sheet.Name));
	}

	[Fact]
	public void RegistrySettingsFallBackToTheirDefaults()
	{
		// A fresh name gives a key with no values, so every read starts at its default.
		string name = "Tests " + Guid.NewGuid().ToString("N"), key = adxRegSettings.GetOptionsRegistryKey(name, "Suite");
		Assert.Equal(@"Software\Ixnenex\UserSettings\Suite\" + name + @"\Options", key);
		Assert.True(adxRegSettings.RegGetBoolValue(key, "Flag", true));
		adxRegSettings.RegSetBoolValue(key, "Flag", false);
		adxRegSettings.RegSetDecimalValue(key, "Percent", 12.5m);
		adxRegSettings.RegSetStringValue(key, "Text", "x");
		Assert.False(adxRegSettings.RegGetBoolValue(key, "Flag", true));
		Assert.Equal(12.5m, adxRegSettings.RegGetDecimalValue(key, "Percent", 10));
		// a value of another kind reads as the default
		Assert.Equal(7, adxRegSettings.RegGetIntValue(key, "Text", 7));
		adxRegSettings.RegDeleteValue(key, "Flag");
		// Once the value is deleted the default comes back.
		Assert.True(adxRegSettings.RegGetBoolValue(key, "Flag", true));
	}

	[Fact]
	public void AutoBackupCopiesAWorkbookOncePerOperationAndKnowsItsCopies()
	{
		Excel.ApplicationClass app;
		var sheet = NewSheet(out app);
		string dir = Path.Combine(Path.GetTempPath(), "ab" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		var book = (Excel._Workbook)sheet.Parent;
		// Saved first so the book has a FullName that the copy records as its original.
		book.SaveAs(Path.Combine(dir, "data.xlsx"));
		AutoBackup.Settings.Folder = Path.Combine(dir, "backups");
		AutoBackup.Settings.Enabled = true;
		AutoBackup.ClearBackupOwnerOperation();
		Assert.True(AutoBackup.CreateBackup(null, "Swap", sheet, null, "Tests"));
		// Same operation still running: this call returns true but makes no second copy, so only
		// Merge and Swap copies exist.
		Assert.True(AutoBackup.CreateBackup(null, "Swap", sheet, null, "Tests"));
		AutoBackup.ClearBackupOwnerOperation();
		// The pause keeps the creation times apart, so the copies have a definite order, newest
		// first.
		System.Threading.Thread.Sleep(20);
		Assert.True(AutoBackup.CreateBackup(null, "Merge", sheet, null, "Tests"));
		string id = AutoBackup.GetBackupIdIfBookIsNotBackup(book);
		var copies = AutoBackup.GetBackupCopies(id, true);
		Assert.Equal(new[] { "Merge", "Swap" }, copies.ConvertAll(c => c.Operation));
		var copy = app.Workbooks.Open(copies[1].Path);
		string backupId, original;
		Assert.True(AutoBackup.IsBackupWorkbook(copy, out backupId, out original));
		Assert.Equal(id, backupId);
		Assert.Equal(book.FullName, original);
		// A backup copy never counts as a book of its own to be backed up.
		Assert.Null(AutoBackup.GetBackupIdIfBookIsNotBackup(copy));
		Assert.Equal("Today, " + DateTime.Now.ToString("HH:mm"), AutoBackup.GetCreationTimeCaption(DateTime.Now));
		Directory.Delete(dir, true);
	}
	[Fact]
	public void RowBlocksCoverTheRangeInWholeRowsTheLastOneShorter()
	{
		Excel.ApplicationClass app;
		var sheet = NewSheet(out app);
		// B2:C11 is 10 rows in blocks of 4: B2:C5, B6:C9 and B10:C11, indexed 0 to 2.
		var blocks = new adxExcelRowBlocks(sheet.get_Range("B2:C11", Type.Missing), 4);
		Assert.Equal(0, blocks.LowerBound);
		Assert.Equal(2, blocks.UpperBound);
		Assert.Equal("$B$2:$C$5", blocks[0].get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing));
		Assert.Equal("$B$10:$C$11", blocks[2].get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing));
	}

	[Theory]
	[InlineData(CVErrorNum.xlErrDiv0, "#DIV/0!")]
	[InlineData(CVErrorNum.xlErrNA, "#N/A")]
	[InlineData((CVErrorNum)0, "")]
	public void ErrorNumbersBecomeExcelsErrorTexts(CVErrorNum error, string text)
	{
		Assert.Equal(text, CellValue.GetErrorText(error));
	}

	[Fact]
	public void WarningsAndRangeErrorsAreAddinExceptions()
	{
		EAdxExcelAddinException e = new EAdxExcelUtilsException(E_EXCEPTION_CODE.LESS_THEN_TWO_CELLS2, "Please select the valid range.");
		Assert.Equal(3, ((EAdxExcelUtilsException)e).ErrorCode);
		Assert.IsAssignableFrom<EAdxExcelAddinException>(new EAdxExcelAddinWarning("w"));
		Assert.IsAssignableFrom<EAdxExcelAddinException>(new EAdxExcelAddinAbortException());
	}
}
