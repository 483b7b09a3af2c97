using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.XLConsolidate;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Consolidate (XLConsolidate): its ActionProcess, as the wizard's Next hands on after the licence check (AddinManager.Run), on stand-in workbooks.
public class ConsolidateTests
{
	/// <summary>
	/// Each Prepare replaces this, and Values and Run work on the last one.
	/// </summary>
	private static Excel._Application app;

	/// <summary>Books with one sheet each (the values at A1), chosen as the first page chooses them.</summary>
	private static ActionProcess Prepare(params object[][,] sheets)
	{
		app = new Excel.Application();
		ObroVik.AddIns.XL.adxExcelUtils.Initialize(app, null, null);
		var process = ActionProcess.Instance;
		// ActionProcess.Instance is shared, so books and choices from an earlier test must be
		// cleared first.
		process.WorkBooks.Clear();
		process.ActionData.Clear();
		process.ActionData.ResetColumns();
		foreach (var values in sheets)
		{
			var book = app.Workbooks.Add(Type.Missing);
			var ws = (Excel._Worksheet)book.ActiveSheet;
			// The last column letter is 'A' plus the width minus 1, and the row count is the
			// array's first dimension; for example, 2 rows by 2 columns gives "A1:B2". A single
			// char only reaches 26 columns.
			string address = "A1:" + (char)('A' + values.GetLength(1) - 1) + values.GetLength(0);
			ws.Range[address].Value2 = values;
			var info = WorkbookInfo.GetNew(book);
			var sheet = info.AppendSheet(ws.Name);
			sheet.SetSelectedRange(info, ws.Name, address, 1);
			info.ProcessSheets.Add(sheet);
			process.ActionData.SourceBooks.Add(info);
		}
		return process;
	}

	private static object[,] Values(ActionResult result)
	{
		var range = result.DestinationRange;
		var sheet = (Excel._Worksheet)range.Worksheet;
		return (object[,])sheet.UsedRange.Value2;
	}

	// A new book's A1, or a cell of a new sheet below and right of A1: each block goes right below the one before it.
	[Theory]
	[InlineData(CopyDestination.coNewWorkbook, "A1", "$A$1:$B$3")]
	[InlineData(CopyDestination.coNewWorksheet, "C5", "$C$5:$D$7")]
	public void CopySeveralPutsTheSheetsOfSeveralBooksOnOneSheet(CopyDestination destination, string topLeft, string expected)
	{
		// Two rows then one, stacked, give three rows: A1:B3 for a new book, or C5:D7 when the
		// top-left cell is C5.
		var process = Prepare(new object[,] { { "x", 1.0 }, { "y", 2.0 } }, new object[,] { { "z", 3.0 } });
		var options = new Options { DataConsolidationMode = ConsolidationMode.CopyToOneSheet, DataCopyMode = CopyPasteMode.PasteValues, Destination = destination, DestinationTopLeftCellShortAddress = topLeft };
		var result = process.Run(app, options);
		Assert.Equal(2, result.ProcessedSheetsCount);
		var v = Values(result);
		Assert.Equal(new object[] { "x", "y", "z" }, new[] { v[1, 1], v[2, 1], v[3, 1] });
		Assert.Equal(3.0, v[3, 2]);
		Assert.Equal(expected, result.DestinationRange.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
		Assert.Equal(new object[] { "x", 1.0, "y", 2.0, "z", 3.0 }, ((object[,])result.DestinationRange.Value2).Cast<object>());
	}

	[Fact]
	public void CombineMatchesColumnsByTheirHeaders()
	{
		// The second book has its columns swapped; Combine matches them by header and writes the
		// header only once.
		var process = Prepare(new object[,] { { "Name", "Qty" }, { "a", 1.0 } }, new object[,] { { "Qty", "Name" }, { 5.0, "b" } });
		var options = new Options { DataConsolidationMode = ConsolidationMode.CombineToOneSheet, DataCopyMode = CopyPasteMode.PasteValues };
		var v = Values(process.Run(app, options));
		Assert.Equal(new object[] { "Name", "Qty", "a", 1.0, "b", 5.0 }, new[] { v[1, 1], v[1, 2], v[2, 1], v[2, 2], v[3, 1], v[3, 2] });
	}

	private static object[,] Consolidate(ConsolidateFunction function, bool byLabels)
	{
		// By position: Sum gives 1+20=21 and 2+10=12, Max gives 20 and 10, and Count gives 2 and
		// 2. By labels: a=1, b=2+20=22, c=10.
		var process = Prepare(new object[,] { { "a", 1.0 }, { "b", 2.0 } }, new object[,] { { "b", 20.0 }, { "c", 10.0 } });
		var options = new Options { DataConsolidationMode = ConsolidationMode.ConsolidateToOneSheet, Function = function, UseLeftColumnLabels = byLabels };
		return (object[,])process.Run(app, options).DestinationRange.Value2;
	}

	[Theory]
	[InlineData(ConsolidateFunction.Sum, 21.0, 12.0)]
	[InlineData(ConsolidateFunction.Max, 20.0, 10.0)]
	[InlineData(ConsolidateFunction.Count, 2.0, 2.0)]
	public void ConsolidateByPositionAppliesTheFunctionCellByCell(ConsolidateFunction function, double first, double second)
	{
		var v = Consolidate(function, false);
		Assert.Equal(new object[] { first, second }, new[] { v[1, 2], v[2, 2] });
	}

	[Fact]
	public void ConsolidateByLabelsAddsTheRowsOfTheSameLabel()
	{
		var v = Consolidate(ConsolidateFunction.Sum, true);
		Assert.Equal(new object[] { "a", 1.0, "b", 22.0, "c", 10.0 }, new[] { v[1, 1], v[1, 2], v[2, 1], v[2, 2], v[3, 1], v[3, 2] });
	}

	[Fact]
	public void NoSheetChosenCopiesNothing()
	{
		var process = Prepare();
		var result = process.Run(app, new Options { DataConsolidationMode = ConsolidationMode.CopyToOneSheet });
		Assert.Equal(0, result.ProcessedSheetsCount);
		Assert.Null(result.DestinationRange.Value2);
	}

	[Fact]
	public void TheButtonsRunNothingWhileTheLicenceCheckRefuses()
	{
		// In this text, commas separate the cells of a row and semicolons separate the rows.
		var excel = ObroVikHost.Program.CreateExcel("a,b;1,2");
		var module = new _TalraRen.AddinModule();
		module.ConnectToHost(excel);
		Prepare(new object[,] { { "x", 1.0 } });
		// Workbooks are counted on both instances, since a refused run must add a book to neither.
		int books = app.Workbooks.Count + excel.Workbooks.Count;
		Assert.Null(AddinManager.Getinstance().Run(new Options { DataConsolidationMode = ConsolidationMode.CopyToOneSheet }));
		Assert.Equal(books, app.Workbooks.Count + excel.Workbooks.Count);
		module.Disconnect();
	}

	/// <summary>
	/// The button's wizard over a host book of two sheets (no range chosen: each gives its used range), walked as a user
	/// does it: both sheets ticked or not, then Next until it closes; warnings collects what it warns of. Returns the new
	/// book's values of the wizard's choices, run as AddinManager.Run runs them behind the licence check.
	/// </summary>
	private static object[,] Walk(Func<CwwWizard> open, string sheet1Values, object[,] two, bool ticked, Action<CwwWizard> onPage, System.Text.StringBuilder warnings)
	{
		var excel = ObroVikHost.Program.CreateExcel(sheet1Values);
		var module = new _TalraRen.AddinModule();
		module.ConnectToHost(excel);
		ActionProcess.Instance.WorkBooks.Clear();
		var sheet1 = (Excel._Worksheet)excel.ActiveSheet;
		var sheet = (Excel._Worksheet)excel.ActiveWorkbook.Worksheets.Add(Type.Missing, sheet1, Type.Missing, Type.Missing);
		sheet.Name = "Two";
		sheet.Range["A1:B2"].Value2 = two;
		sheet1.Activate();
		// The wizard's warnings are modal, and this timer closes them so that Next can return.
		// Their text is read from a private field of the box.
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
			{
				warnings.Append(f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f));
				f.Close();
			}
		};
		try
		{
			using (CwwWizard wizard = open())
			{
				wizard.Show();
				var tree = wizard.GetSelectSheetsTab().tree;
				Assert.Equal(new object[] { "Sheet1", "Two" }, tree.Nodes[0].Nodes.Select(n => n.GetValue(0)));
				foreach (var node in tree.Nodes[0].Nodes)
					node.Checked = ticked;
				timer.Start();
				// Next is clicked at most five times, and the loop stops once the wizard hides.
				for (int i = 0; i < 5 && wizard.Visible; i++)
				{
					onPage(wizard);
					wizard.buttonNext.PerformClick();
					Application.DoEvents();
				}
				if (wizard.DialogResult != DialogResult.OK)
					return null;
				var range = ActionProcess.Instance.Run(excel, wizard.Options).DestinationRange;
				// The result must land in a new book, not in the host book.
				Assert.NotSame(sheet1.Parent, range.Worksheet.Parent);
				return (object[,])((Excel._Worksheet)range.Worksheet).UsedRange.Value2;
			}
		}
		finally
		{
			timer.Dispose();
			module.Disconnect();
		}
	}

	[Fact]
	public void ConsolidateWizardListsTheSheetsAndSumsThemByTheLeftColumnIntoANewBook()
	{
		var warnings = new System.Text.StringBuilder();
		Func<CwwWizard> open = () => new ConsolidateWizard(AddinManager.Getinstance(), WizardType.Consolidate);
		var two = new object[,] { { "b", 20.0 }, { "c", 10.0 } };
		// The options page: Sum, labels from the left column.
		Action<CwwWizard> options = w =>
		{
			if (!(w.ActiveTab is ConsolidateOptionsTab)) return;
			w.ActiveTab.Controls[0].Controls.OfType<ComboBox>().Single().SelectedItem = "Sum";
			foreach (var box in w.ActiveTab.Controls[0].Controls.OfType<CheckBox>()) box.Checked = box.Text == "UseLeftColumnLabels";
		};
		// With no sheet ticked, the wizard warns and never closes with OK, so Walk gives null.
		Assert.Null(Walk(open, "a,1;b,2", two, false, options, warnings));
		Assert.Contains(ObroVik.AddIns.XLConsolidate.Localization.messages.msgWarningNoSheetSelected, warnings.ToString());
		var v = Walk(open, "a,1;b,2", two, true, options, warnings);
		Assert.Equal(new object[] { "a", 1.0, "b", 22.0, "c", 10.0 }, v.Cast<object>());
	}

	[Fact]
	public void CombineWizardPutsTheSheetsUnderOneHeaderInANewBook()
	{
		// The header comes from Sheet1; the swapped columns of Two are matched to it by name.
		var v = Walk(() => new CombineWizard(AddinManager.Getinstance(), WizardType.Combine), "Name,Qty;a,1", new object[,] { { "Qty", "Name" }, { 5.0, "b" } }, true, w => { }, new System.Text.StringBuilder());
		Assert.Equal(new object[] { "Name", "Qty", "a", 1.0, "b", 5.0 }, v.Cast<object>());
	}
}
