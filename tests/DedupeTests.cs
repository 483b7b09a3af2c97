/*
 * Tests of the duplicate tools run each operation against a live Excel workbook through interop:
 * NewSheet writes values down column A, or NewTable writes a block from A1, then the test builds
 * the object the UI would build, runs it, and reads cells back with Column or Rows. Dialogs shown
 * while a call blocks are closed by a WinForms Timer that polls Application.OpenForms; its ticks
 * arrive only while the blocking call pumps messages, as a modal box does. The Duplicate Remover
 * tests share DupRemover, which builds the wizard, lets its posted work run and then gives its
 * ActionProcess the source range. SetUp makes every column a key.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.RemoveDuplicateSubstrings;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLFindDuplicates;
using ObroVik.FuzzyDuplicateFinder;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XLDupRemover;
using ObroVik.AddIns.XLDupRemover.Actions;
using ObroVik.AddIns.XLDupRemover.Classes;
using DupMessages = ObroVik.AddIns.XLDupRemover.Localization.messages;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The dedupe tools' operations, started behind the licence check through the classes their buttons hand on to.
public class DedupeTests
{
	/// <summary>
	/// Each call starts its own Excel instance and registers it with adxExcelUtils before adding a
	/// workbook. Interop Cells indexes from 1, hence i + 1; with no values the sheet stays empty.
	/// </summary>
	static Excel._Worksheet NewSheet(params string[] values)
	{
		var app = new Excel.ApplicationClass();
		adxExcelUtils.Initialize(app, null, null);
		app.Workbooks.Add(Type.Missing);
		var sheet = (Excel._Worksheet)app.ActiveSheet;
		for (int i = 0; i < values.Length; i++)
			((Excel.Range)sheet.Cells[i + 1, 1]).Value2 = values[i];
		return sheet;
	}

	static string[] Column(Excel._Worksheet sheet, int rows)
	{
		// Convert.ToString turns an empty cell's null Value2 into "", so cleared cells compare as
		// empty strings in the expected arrays.
		return Enumerable.Range(1, rows).Select(r => Convert.ToString((object)((Excel.Range)sheet.Cells[r, 1]).Value2)).ToArray();
	}

	// Find Duplicates: the wizard's last step hands the range and the options to ExecuteContext.
	[Theory]
	[InlineData(SearchMode.Duplicates, 3, "a|b||c||")]
	[InlineData(SearchMode.DuplicatesAndOneOccurence, 5, "|||c||")]
	[InlineData(SearchMode.Uniques, 1, "a|b|a||b|a")]
	[InlineData(SearchMode.UniquesAndOneOccurence, 3, "||a||b|a")]
	public void FindDuplicates_ClearsTheCellsOfTheMode(SearchMode mode, int found, string after)
	{
		// Trace for a,b,a,c,b,a: Duplicates clears the later a's (rows 3, 6) and the later b (row
		// 5), 3 cells; with first occurrences it clears every a and b, 5; Uniques clears only c;
		// with first occurrences it clears c and the first a and b, 3.
		var sheet = NewSheet("a", "b", "a", "c", "b", "a");
		// Options.Instance is shared by every call, so each case sets all three options it relies
		// on rather than inheriting them from an earlier case.
		Options.Instance.SearchMode = mode;
		Options.Instance.SameValues = true;
		Options.Instance.ResultAction = ResultAction.ClearContents;
		var context = new ExecuteContext(sheet.get_Range("A1:A6", Type.Missing));
		// Init comes before Run; FoundCells is read only after Run has cleared the cells.
		context.Init();
		context.Run(new ProgressValueArgs());
		Assert.Equal(found, context.FoundCells);
		Assert.Equal(after, string.Join("|", Column(sheet, 6)));
	}

	static int RemoveSubstrings(Excel._Worksheet sheet, string address, string[] delimiters, bool treat, bool caseSensitive)
	{
		// The item is added to a controller's Items before its range is set. A null address leaves
		// the item with no range, which the empty-selection case uses.
		var item = new SelectRangeControllerItem();
		new SelectRangeController().Items.Add(item);
		if (address != null)
			item.SetRange(sheet.get_Range(address, Type.Missing), false);
		var operation = new OperationsModule(item, null) { Delimiters = delimiters, TreatDelimiters = treat, CaseSensitive = caseSensitive };
		// processDataThread is private and static, so it is called through reflection; the
		// operation reaches it only as DataObj of the ProgressValueArgs.
		typeof(OperationsModule).GetMethod("processDataThread", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new ProgressValueArgs { DataObj = operation } });
		return operation.changedCellsCount;
	}

	// Remove Duplicate Substrings: the dialog's OK hands the range and the delimiters to OperationsModule.
	[Fact]
	public void RemoveDuplicateSubstrings_KeepsFirstOfEachPieceIgnoringCase()
	{
		var sheet = NewSheet("a, b, a", "x;y;X;y", "1", "p,,p,q");
		// Trace: "a, b, a" loses its second a with the delimiters before it; "x;y;X;y" becomes
		// "x;y" because X matches x when case is ignored; "1" has no repeat; "p,,p,q" becomes
		// "p,,q". Three cells change.
		Assert.Equal(3, RemoveSubstrings(sheet, "A1:A4", new[] { ",", " ", ";" }, true, false));
		Assert.Equal(new[] { "a, b", "x;y", "1", "p,,q" }, Column(sheet, 4));
	}

	[Fact]
	public void RemoveDuplicateSubstrings_CaseSensitiveKeepsOtherCase_EmptySelectionChangesNothing()
	{
		var sheet = NewSheet("x;y;X;y", "a a b");
		// Case-sensitive, X no longer matches x, so only the second y goes; "a a b" drops its
		// second a. Two cells change.
		Assert.Equal(2, RemoveSubstrings(sheet, "A1:A2", new[] { ";", " " }, false, true));
		Assert.Equal(new[] { "x;y;X", "a b" }, Column(sheet, 2));
		// No range at all gives a count of 0 rather than an error.
		Assert.Equal(0, RemoveSubstrings(sheet, null, new[] { "," }, false, false));
		// Numbers with no repeat are no change: they stay numbers.
		sheet.get_Range("A3:A4", Type.Missing).Value2 = new object[,] { { 2.5 }, { 10d } };
		Assert.Equal(0, RemoveSubstrings(sheet, "A3:A4", new[] { ",", " " }, false, false));
		// Value2 of a multi-cell range comes back as a 1-based object[,]; Cast flattens it row by
		// row, giving the two numbers in order.
		Assert.Equal(new object[] { 2.5, 10d }, ((object[,])sheet.get_Range("A3:A4", Type.Missing).Value2).Cast<object>());
	}

	// Fuzzy Duplicate Finder: the ribbon button opens the finder pane, whose search and apply do the job.
	[Fact]
	public void FuzzyFinder_CorrectsLookAlikesAndUndoes()
	{
		// Expected groups: Aple and Apples under Apple, Bananna under Banana; Kiwi has no
		// look-alike, and lowercase apple joins no group and is left alone.
		var sheet = NewSheet("Apple", "Aple", "Apple", "Banana", "Bananna", "Banana", "Apples", "Kiwi", "apple");
		string[] before = Column(sheet, 9);
		using (var pane = new xlFinderTaskPane())
		{
			// RangeAddress has to be set before FindTypos, which searches that range.
			pane.RangeAddress = "A1:A9";
			Assert.True(pane.FindTypos());
			Assert.Equal(new[] { "Apple: Aple Apples", "Banana: Bananna" }, pane.Groups.Select(g => g.Right.Value + ": " + string.Join(" ", g.Typos.Select(t => t.Value))));
			// Three cells change: Aple, Bananna and Apples each take their group's value.
			Assert.Equal(3, pane.ApplyChanges());
			Assert.Equal(new[] { "Apple", "Apple", "Apple", "Banana", "Banana", "Banana", "Apple", "Kiwi", "apple" }, Column(sheet, 9));
			// UndoChanges puts every changed cell back, so the column equals the snapshot taken
			// before the search.
			pane.UndoChanges();
			Assert.Equal(before, Column(sheet, 9));
		}
	}

	[Fact]
	public void FuzzyFinder_GroupsByEditDistanceAndMinLength()
	{
		// The helper's second argument is the number of cells holding the value; each is recorded
		// as a (row, 1) tuple in Cells.
		Func<string, int, xlFinderTaskPane.Item> item = (v, n) => { var i = new xlFinderTaskPane.Item { Value = v }; for (int k = 0; k < n; k++) i.Cells.Add(Tuple.Create(k, 1)); return i; };
		var items = new[] { item("colour", 3), item("color", 1), item("cat", 2), item("cut", 1), item("Cat", 1) }.ToList();
		// Worked distance: color to colrs substitutes o with r and r with s, two edits.
		Assert.Equal(2, xlFinderTaskPane.Levenshtein("color", "colrs"));
		// With a third argument of 4 the three-letter values form no group, leaving colour with
		// color as its one typo; colour, held by three cells, is the group's value.
		var groups = xlFinderTaskPane.GroupValues(items, 1, 4, false);
		Assert.Equal("colour", Assert.Single(groups).Right.Value);
		// With 3, cat also forms a group; cut and Cat each differ from cat by one letter and come
		// out in the order they were listed.
		groups = xlFinderTaskPane.GroupValues(items, 1, 3, true);
		Assert.Equal(new[] { "color" }, groups[0].Typos.Select(t => t.Value));
		Assert.Equal(new[] { "cut", "Cat" }, groups[1].Typos.Select(t => t.Value));
	}

	[Fact]
	public void FuzzyFinder_NoRangeWarnsAndFindsNothing()
	{
		// NewSheet only starts Excel and a workbook for the pane to work on.
		NewSheet("a");
		using (var pane = new xlFinderTaskPane())
		{
			string shown = null;
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				// Any form other than the pane is taken as the warning: its caption is kept, it is
				// closed and the timer stops, so at most one box is recorded.
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f != pane) { shown = f.Text; f.Close(); timer.Stop(); }
			};
			timer.Start();
			pane.RangeAddress = string.Empty;
			// An empty address makes FindTypos return false after the warning, leaving Groups
			// empty.
			Assert.False(pane.FindTypos());
			Assert.NotNull(shown);
			Assert.Empty(pane.Groups);
		}
	}
	// Duplicate Remover: the wizard's steps fill its ActionProcess, whose Run (behind the licence check) searches the table.
	static DrwWizard DupRemover(Excel._Worksheet sheet, string address, xdrWizardType type = xdrWizardType.DuplicateRemover)
	{
		// The constructor's second and third arguments follow from the wizard type: false only for
		// Compare Two Tables, and true only for Quick Dedupe.
		DrwWizard wizard = null;
		// The quick form checks its range as it opens (the range selector's Reset leaves it empty): its warning is closed.
		ClosingMessages(() => wizard = new DrwWizard(null, type != xdrWizardType.CompareTwoTables, type == xdrWizardType.QuickDedupeTable, type));
		// The first step's posted first-show work (it takes the source from the range selector) is done before the range is given, as when the wizard opens.
		for (DateTime end = DateTime.Now.AddMilliseconds(300); DateTime.Now < end; )
			Application.DoEvents();
		ActionProcess process = wizard.ActionProcess;
		// Compare Two Tables reads its first table from FirstSourceCTR; every other type uses
		// SourceSSR.
		xlRange source = type == xdrWizardType.CompareTwoTables ? process.FirstSourceCTR : process.SourceSSR;
		source.Item = new RangeWrapper(sheet.get_Range(address, Type.Missing), true);
		// RangeColumns is filled from the wrapped range only after Item is set; the tests take
		// their key columns from this list.
		source.RangeColumns = source.Item.GetColumnsData(true);
		return wizard;
	}

	static Excel._Worksheet NewTable(object[,] values)
	{
		var sheet = NewSheet();
		// The block is written with one Value2 assignment to A1 resized to the array's rows and
		// columns; row 0 of each array is the header.
		sheet.get_Range("A1", Type.Missing).get_Resize(values.GetLength(0), values.GetLength(1)).Value2 = values;
		return sheet;
	}

	// Runs the search, closing the messages it shows (keeping their texts) and the licence's trial window, not its progress window.
	static System.Collections.Generic.List<string> RunClosingMessages(ActionProcess process)
	{
		// Run gets null and blocks until the search ends; the list holds the texts of the boxes
		// shown during it, in order.
		return ClosingMessages(() => process.Run(null));
	}

	static System.Collections.Generic.List<string> ClosingMessages(Action run)
	{
		var shown = new System.Collections.Generic.List<string>();
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			// OpenForms is copied into an ArrayList first because closing a form changes the
			// collection while it is being walked.
			foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
				if (f.GetType().Name == "MessageBoxForm") { shown.Add(Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f))); f.Close(); }
				else if (f is trialForm) f.Close();
		};
		timer.Start();
		run();
		// The timer is stopped once run returns, so later tests do not have their forms closed by
		// it.
		timer.Stop();
		return shown;
	}

	[Fact]
	public void DuplicateRemover_AddsStatusToLaterOccurrencesIgnoringCase()
	{
		// Trace, case ignored: rows "A x" and "a x" repeat row 2's "a x", so 2 rows get the status
		// in column C, next to the table, while the first occurrence's row stays blank.
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "A", "x" }, { "a", "x" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:B5"))
		{
			ActionProcess process = wizard.ActionProcess;
			process.SourceSSR.KeyColumns.AddRange(process.SourceSSR.RangeColumns);
			process.Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
			process.Options.ProcessAction = ProcessAction.daAddStatusColumn;
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			Assert.Equal(new[] { "", "", DupMessages.StatusColumnMarkersSSR_Duplicates, DupMessages.StatusColumnMarkersSSR_Duplicates }, Enumerable.Range(2, 4).Select(r => Convert.ToString((object)((Excel.Range)sheet.Cells[r, 3]).Value2)));
		}
	}

	// Duplicates with their first occurrences, matching case: the rows equal to the row above or below after the sort are coloured.
	[Fact]
	public void DuplicateRemover_ColoursDuplicatesWithFirstOccurrencesMatchingCase()
	{
		// Matching case, "A x" differs from "a x", so only rows 2 and 6 form the pair; both are
		// coloured because first occurrences are included.
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "A", "x" }, { "c", "z" }, { "a", "x" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:B6"))
		{
			ActionProcess process = wizard.ActionProcess;
			process.SourceSSR.KeyColumns.AddRange(process.SourceSSR.RangeColumns);
			process.Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicatesAnd1stOne;
			process.Options.CaseSensitiveMatch = true;
			process.Options.ProcessAction = ProcessAction.daColor;
			process.Options.Color = System.Drawing.Color.Yellow;
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			// Interior.Color comes back as a number, compared with the OLE form of yellow from
			// ColorTranslator.ToOle.
			Assert.Equal(new[] { true, false, false, false, true }, Enumerable.Range(2, 5).Select(r => Convert.ToInt32(((Excel.Range)sheet.Cells[r, 2]).Interior.Color) == System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Yellow)));
			// Column A still reads in its original order, so the sort used for the search leaves
			// the table's rows in place.
			Assert.Equal(new[] { "Name", "a", "b", "A", "c", "a" }, Column(sheet, 6));
		}
	}

	// Uniques are never deleted or moved: the run says so and leaves the table as it is; its final message then finds nothing.
	[Theory]
	[InlineData(ProcessAction.daDelete)]
	[InlineData(ProcessAction.daMove)]
	public void DuplicateRemover_DoesNotRemoveUniques(ProcessAction action)
	{
		var sheet = NewTable(new object[,] { { "Name" }, { "a" }, { "b" }, { "a" } });
		System.Collections.Generic.List<string> shown;
		using (DrwWizard wizard = DupRemover(sheet, "A1:A4"))
		{
			ActionProcess process = wizard.ActionProcess;
			process.SourceSSR.KeyColumns.AddRange(process.SourceSSR.RangeColumns);
			process.Options.FindDataTypeSSR = FindDataTypeSSR.fdsUniques;
			process.Options.ProcessAction = action;
			// shown is filled inside the using block but checked after the wizard is disposed.
			shown = RunClosingMessages(process);
		}
		// The first box refuses the action; the second is the final message, which finds no rows
		// since nothing was processed.
		Assert.Equal(action == ProcessAction.daDelete ? DupMessages.msgErrorDeleteUniques : DupMessages.msgErrorMoveUniques, shown[0]);
		Assert.Equal(string.Format(DupMessages.msgNoRowsFoundSSR, DupMessages.DataTypeNameSSR_Uniques), shown[1]);
		Assert.Equal(new[] { "Name", "a", "b", "a" }, Column(sheet, 4));
	}

	// The key-column step: the checked columns, in table order, are the key; none checked is refused.
	[Fact]
	public void DuplicateRemover_KeyColumnsAreTheCheckedOnes_NoneIsRefused()
	{
		var sheet = NewTable(new object[,] { { "Name", "Age", "Town" }, { "a", 1, "x" }, { "b", 2, "y" }, { "a", 3, "x" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:C4"))
		{
			KeyColumnsDRTab tab = wizard.GetKeyColumnsDRTab();
			tab.FillColumns(false);
			// The tab's table is private and read through reflection; FillColumns adds one node
			// per column, in table order.
			var table = (Table)typeof(KeyColumnsDRTab).GetField("table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);
			for (int i = 0; i < table.Nodes.Count; i++)
				table.Nodes[i].Checked = false;
			// With all nodes unchecked, OnSelectedChanging throws EAdxExcelAddinWarning carrying
			// the warning text instead of moving on.
			Assert.Equal(DupMessages.msgWarningNoKeyColumnsSelect, Assert.Throws<EAdxExcelAddinWarning>(() => tab.OnSelectedChanging()).Message);
			table.Nodes[2].Checked = table.Nodes[0].Checked = true;
			tab.OnSelectedChanging();
			Assert.True(tab.Validate());
			Assert.Equal(new[] { "Name", "Town" }, wizard.ActionProcess.SourceSSR.KeyColumns.Select(c => c.Name));
			// NumberInOrder counts from 1, so Name and Town, the first and third columns, give 1
			// and 3.
			Assert.Equal(new[] { 1, 3 }, wizard.ActionProcess.DublicateRemoverWizardScenario.DuplicateColumns.Select(c => c.NumberInOrder));
		}
	}

	[Fact]
	public void DuplicateRemover_OneDataRowHasNothingToCompare()
	{
		var sheet = NewTable(new object[,] { { "Name", "Town" }, { "a", "x" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:B2"))
			Assert.Equal(DupMessages.msgWarningRangeWithDataLeast2RowsWithoutHeader, Assert.Throws<EAdxExcelAddinWarning>(() => wizard.GetKeyColumnsDRTab().Validate()).Message);
	}

	// After the sort each key is compared with its neighbours (EXACT: case-sensitive, the key itself is upper-cased unless the match is):
	// duplicates are the rows equal to the row above, so the first occurrence stays; first occurrences equal the row below but not the one above.
	[Theory]
	[InlineData(FindDataTypeSSR.fdsDuplicates, "=IFERROR(IF(EXACT(RC[-1],OFFSET(RC[-1],-1,0)),RC[-2],\"\"),\"\")")]
	[InlineData(FindDataTypeSSR.fds1stOneOfDuplicates, "EXACT(RC[-1],OFFSET(RC[-1],1,0)),FALSE),IF(ROW(RC[-1])>1,NOT(EXACT(RC[-1],OFFSET(RC[-1],-1,0)))")]
	[InlineData(FindDataTypeSSR.fdsUniques, "=IF(EXACT(RC[-1],R[-1]C[-1]),RC[-2],IF(EXACT(RC[-1],R[1]C[-1]),RC[-2],\"\"))")]
	public void DuplicateRemover_SearchComparesEachKeyWithItsNeighbours(FindDataTypeSSR mode, string formulaPart)
	{
		var sheet = NewSheet();
		using (DrwWizard wizard = DupRemover(sheet, "A1:A3"))
		{
			Type ssr = typeof(ActionProcess).GetNestedType("ActionProcessSSR", BindingFlags.NonPublic);
			// ActionProcessSSR is a private nested type, built by reflection with the process and
			// a null second argument.
			object search = Activator.CreateInstance(ssr, wizard.ActionProcess, null);
			var args = new object[] { mode, null, sheet.get_Range("B1:B9", Type.Missing), sheet.get_Range("A1:A9", Type.Missing), sheet.get_Range("C5", Type.Missing), 5, 0 };
			// The formula is written back into args[1], which is why the args array is kept and
			// read after Invoke.
			ssr.GetMethod("SetStrSearchFormula").Invoke(search, args);
			// In the Duplicates formula IFERROR catches the OFFSET one row above the first row,
			// which has no such row, and yields "".
			Assert.Contains(formulaPart, (string)args[1]);
		}
	}

	[Theory]
	[InlineData(false, false, "=UPPER(RC[-3])&CHAR(1)&UPPER(RC[-1])")]
	[InlineData(true, false, "=RC[-3]&CHAR(1)&RC[-1]")]
	[InlineData(false, true, "=UPPER(TRIM(RC[-3]))&CHAR(1)&UPPER(TRIM(RC[-1]))")]
	public void DuplicateRemover_KeyJoinsTheKeyColumnsByCaseAndSpaces(bool caseSensitive, bool ignoreSpaces, string formula)
	{
		// Only Name and Town are keys; with the key written to column D, RC[-3] is column A and
		// RC[-1] column C, joined with CHAR(1).
		var sheet = NewTable(new object[,] { { "Name", "Age", "Town" }, { "a", 1, "x" }, { "A ", 2, "x" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:C3"))
		{
			ActionProcess process = wizard.ActionProcess;
			process.Options.CaseSensitiveMatch = caseSensitive;
			process.Options.IgnoreExtraSpaces = ignoreSpaces;
			var keys = process.SourceSSR.RangeColumns.Where(c => c.Name != "Age").ToList();
			Assert.Equal(formula, process.CompoundKey_CreateConcatenationFormulaR1C1(sheet.get_Range("A2:C3", Type.Missing), sheet.get_Range("D2:D3", Type.Missing), keys));
			// With two key columns an all-empty key is just the one CHAR(1) separator, so its
			// length is 1.
			Assert.Equal(1, process.compoundKey_GetEmptyCellLength(keys));
		}
	}

	[Fact]
	public void DuplicateRemover_FinalMessageNamesWhatWasFoundAndDone()
	{
		// The sheet's only value matters only as a range to build the wizard on; no search runs.
		using (DrwWizard wizard = DupRemover(NewSheet("a"), "A1"))
		{
			ActionProcess process = wizard.ActionProcess;
			process.Options.FindDataTypeSSR = FindDataTypeSSR.fdsUniques;
			// ResultRowsCount is still 0, which gives the no-rows message naming the data type.
			Assert.Equal(string.Format(DupMessages.msgNoRowsFoundSSR, DupMessages.DataTypeNameSSR_Uniques), process.GetFinalMessage());
			process.ActionResult.ResultRowsCount = 3;
			process.Options.ProcessAction = ProcessAction.daCopy;
			process.Options.CopyOption = CopyOption.coNewWorkbook;
			string done = string.Format(DupMessages.msgFinalResult_CopyMoveToSelectedLocation, DupMessages.msgFinalResultCompletedAction_Copy, DupMessages.msgFinalResultCopyDestination_NewWorkbook);
			// With rows found, the final message nests the action and destination text inside the
			// found-rows message.
			Assert.Equal(string.Format(DupMessages.msgRowsFoundSSR, 3, DupMessages.DataTypeNameSSR_Uniques, done), process.GetFinalMessage());
		}
	}

	static System.Collections.Generic.IEnumerable<string> Rows(Excel._Worksheet sheet, int rows)
	{
		// Each row reads as column A's text followed by column B's, so an empty row reads "".
		return Enumerable.Range(1, rows).Select(r => Convert.ToString((object)((Excel.Range)sheet.Cells[r, 1]).Value2) + Convert.ToString((object)((Excel.Range)sheet.Cells[r, 2]).Value2));
	}

	static ActionProcess SetUp(DrwWizard wizard, FindDataTypeSSR mode, ProcessAction action)
	{
		ActionProcess process = wizard.ActionProcess;
		process.SourceSSR.KeyColumns.AddRange(process.SourceSSR.RangeColumns);
		process.Options.FindDataTypeSSR = mode;
		process.Options.ProcessAction = action;
		return process;
	}

	// Deleting duplicates: the rows marked as later occurrences are sorted to the bottom and cleared; the first occurrences stay in order.
	[Fact]
	public void DuplicateRemover_DeletesLaterOccurrences()
	{
		// Trace, case ignored: "A x" repeats "a x" and the last "b y" repeats row 3, so 2 rows go
		// and the last two rows of the range end empty.
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "A", "x" }, { "c", "z" }, { "b", "y" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:B6"))
		{
			ActionProcess process = SetUp(wizard, FindDataTypeSSR.fdsDuplicates, ProcessAction.daDelete);
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			Assert.Equal(new[] { "NameCity", "ax", "by", "cz", "", "" }, Rows(sheet, 6));
		}
	}

	// Selecting uniques: the union of the found rows within the table is selected; the table stays as it is.
	[Fact]
	public void DuplicateRemover_SelectsUniqueRows()
	{
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "a", "x" }, { "c", "z" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:B5"))
		{
			ActionProcess process = SetUp(wizard, FindDataTypeSSR.fdsUniques, ProcessAction.daSelect);
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			// DataRange1 is the union of rows 3 and 5, the only rows whose key appears once.
			Assert.Equal("$A$3:$B$3,$A$5:$B$5", process.ActionResult.DataRange1.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
			Assert.Equal(new[] { "NameCity", "ax", "by", "ax", "cz" }, Rows(sheet, 5));
		}
	}

	// Copying puts the found rows under the header on a new sheet; moving also takes them out of the table.
	[Theory]
	[InlineData(ProcessAction.daCopy, "NameCity|ax|by|ax|by|cz")]
	[InlineData(ProcessAction.daMove, "NameCity|ax|by|cz||")]
	public void DuplicateRemover_CopiesOrMovesDuplicatesToNewSheet(ProcessAction action, string source)
	{
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "a", "x" }, { "b", "y" }, { "c", "z" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:B6"))
		{
			ActionProcess process = SetUp(wizard, FindDataTypeSSR.fdsDuplicates, action);
			process.Options.CopyOption = CopyOption.coNewWorksheet;
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			Assert.Equal(source, string.Join("|", Rows(sheet, 6)));
			// The new sheet holds the header and the two later occurrences, "a x" and "b y"; row 4
			// is empty.
			Assert.Equal(new[] { "NameCity", "ax", "by", "" }, Rows((Excel._Worksheet)process.ActionResult.CopyDestRange.Worksheet, 4));
		}
	}

	// Deleting from an Excel table: the table takes in the marker column, is sorted on it so that the later occurrences go to
	// the bottom, and then loses those rows.
	[Fact]
	public void DuplicateRemover_DeletesLaterOccurrencesFromAnExcelTable()
	{
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "A", "x" }, { "c", "z" }, { "b", "y" } });
		// The block is turned into an Excel table with a header row before the wizard is built on
		// the same cells.
		var table = sheet.ListObjects.Add(Excel.XlListObjectSourceType.xlSrcRange, sheet.get_Range("A1:B6", Type.Missing), Type.Missing, Excel.XlYesNoGuess.xlYes, Type.Missing, Type.Missing);
		using (DrwWizard wizard = DupRemover(sheet, "A1:B6"))
		{
			ActionProcess process = SetUp(wizard, FindDataTypeSSR.fdsDuplicates, ProcessAction.daDelete);
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			Assert.Equal(new[] { "NameCity", "ax", "by", "cz", "", "" }, Rows(sheet, 6));
			// After the delete the table's own range shrinks to the header plus three rows.
			Assert.Equal("$A$1:$B$4", table.Range.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
		}
	}

	// Compare Two Tables: the first table's rows whose key is (or is not) in the second table get the status; the key columns pair up in the order chosen (Name-Who, City-Town).
	[Theory]
	[InlineData(FindDataTypeCTR.fdCTRDuplicates, "1001")]
	[InlineData(FindDataTypeCTR.fdCTRUniques, "0110")]
	public void CompareTables_MarksRowsOfTheFirstTableFoundOrNotInTheSecond(FindDataTypeCTR mode, string marked)
	{
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "c", "x" }, { "A", "x" } });
		// The third argument of Worksheets.Add is the count, so one sheet is added for the second
		// table.
		var second = (Excel._Worksheet)((Excel.Sheets)sheet.Application.ActiveWorkbook.Worksheets).Add(Type.Missing, Type.Missing, 1, Type.Missing);
		second.get_Range("A1:C3", Type.Missing).Value2 = new object[,] { { "Town", "Who", "N" }, { "x", "a", 1 }, { "z", "c", 2 } };
		using (DrwWizard wizard = DupRemover(sheet, "A1:B5", xdrWizardType.CompareTwoTables))
		{
			ActionProcess process = wizard.ActionProcess;
			process.SecondSourceCTR.Item = new RangeWrapper(second.get_Range("A1:C3", Type.Missing), true);
			process.SecondSourceCTR.RangeColumns = process.SecondSourceCTR.Item.GetColumnsData(true);
			process.FirstSourceCTR.KeyColumns.AddRange(process.FirstSourceCTR.RangeColumns);
			// The second table's key columns are given as Who then Town, so they pair with Name
			// then City.
			process.SecondSourceCTR.KeyColumns.AddRange(new[] { process.SecondSourceCTR.RangeColumns[1], process.SecondSourceCTR.RangeColumns[0] });
			process.Options.FindDataTypeCTR = mode;
			process.Options.ProcessAction = ProcessAction.daAddStatusColumn;
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			string marker = mode == FindDataTypeCTR.fdCTRDuplicates ? DupMessages.StatusColumnMarkersCTR_Duplicates : DupMessages.StatusColumnMarkersCTR_Uniques;
			// Trace: "a x" and "A x" match the second table's "a x" when case is ignored; "b y"
			// matches nothing; "c x" differs from "c z". Duplicates mark rows 1 and 4, Uniques
			// rows 2 and 3.
			Assert.Equal(marked.Select(m => m == '1' ? marker : ""), Enumerable.Range(2, 4).Select(r => Convert.ToString((object)((Excel.Range)sheet.Cells[r, 3]).Value2)));
			// The second table is only read: its first column is unchanged.
			Assert.Equal(new[] { "Town", "x", "z" }, Column(second, 3));
		}
	}

	// Quick Dedupe: the form's checked columns are the key; it always looks for duplicates and colours them with its own colour.
	[Fact]
	public void QuickDedupe_ColoursDuplicatesOfTheCheckedColumns()
	{
		var sheet = NewTable(new object[,] { { "Name", "City" }, { "a", "x" }, { "b", "y" }, { "A", "z" }, { "b", "y" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:B5", xdrWizardType.QuickDedupeTable))
		{
			QuickDuplicatesFormTab tab = wizard.GetQuickDuplicatesFormTab();
			tab.FillColumns(false);
			var table = (Table)typeof(QuickDuplicatesFormTab).GetField("table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);
			table.Nodes[0].Checked = true;
			table.Nodes[1].Checked = false;
			ActionProcess process = wizard.ActionProcess;
			// Uniques is set before ProcessOptions, yet duplicates are coloured: ProcessOptions
			// replaces the search type.
			process.Options.FindDataTypeSSR = FindDataTypeSSR.fdsUniques;
			tab.ProcessOptions();
			// The action comes from QuickRemove_ProcessAction, which the tab's options set.
			process.Options.ProcessAction = process.Options.QuickRemove_ProcessAction;
			RunClosingMessages(process);
			Assert.Equal(2, process.ActionResult.ResultRowsCount);
			int colour = System.Drawing.ColorTranslator.ToOle(process.Options.QuickColor);
			// With only Name as key, "A" repeats "a" and the second "b" repeats the first, so rows
			// 4 and 5 get the quick colour.
			Assert.Equal(new[] { false, false, true, true }, Enumerable.Range(2, 4).Select(r => Convert.ToInt32(((Excel.Range)sheet.Cells[r, 2]).Interior.Color) == colour));
		}
	}

	// A fast step opens the wizard with its search mode set: here uniques and first occurrences, each row's status telling which.
	[Fact]
	public void FastStep_MarksUniquesAndFirstOccurrences()
	{
		var sheet = NewTable(new object[,] { { "Name" }, { "a" }, { "b" }, { "A" }, { "c" }, { "a" } });
		using (DrwWizard wizard = DupRemover(sheet, "A1:A6", xdrWizardType.FastStepUniquesAnd1stOccurences))
		{
			ActionProcess process = wizard.ActionProcess;
			process.SourceSSR.KeyColumns.AddRange(process.SourceSSR.RangeColumns);
			process.Options.ProcessAction = ProcessAction.daAddStatusColumn;
			RunClosingMessages(process);
			Assert.Equal(3, process.ActionResult.ResultRowsCount);
			string first = DupMessages.StatusColumnMarkersSSR_1stOccurrenceOfDuplicate, unique = DupMessages.StatusColumnMarkersSSR_Uniques;
			// Trace, case ignored: the first a is a first occurrence, b and c are uniques, and "A"
			// and the last "a" are later occurrences with no status; 3 rows in all, marked in
			// column B.
			Assert.Equal(new[] { first, unique, "", unique, "" }, Enumerable.Range(2, 5).Select(r => Convert.ToString((object)((Excel.Range)sheet.Cells[r, 2]).Value2)));
		}
	}
}
