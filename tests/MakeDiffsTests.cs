using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ClosedXML.Excel;
using MakeDiffs;
using Xunit;

public class MakeDiffsTests
{
	static readonly string[] Head = { "id", "name", "qty" };

	/// <summary>
	/// Each row is written from A1 down into sheet "S" of a new temp .xlsx.
	/// </summary>
	static string Book(params string[][] rows)
	{
		string path = Path.Combine(Path.GetTempPath(), "md_" + Guid.NewGuid().ToString("N") + ".xlsx");
		using (var wb = new XLWorkbook())
		{
			var ws = wb.AddWorksheet("S");
			for (int r = 0; r < rows.Length; r++)
				for (int c = 0; c < rows[r].Length; c++)
					ws.Cell(r + 1, c + 1).Value = rows[r][c];
			wb.SaveAs(path);
		}
		return path;
	}

	static int RunMakeDiffs(string args)
	{
		// Standard error is read to its end before waiting, so a full pipe cannot stall the child
		// and run out the 60 s wait.
		var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MakeDiffs.exe") + "\" " + args) { UseShellExecute = false, RedirectStandardError = true });
		string error = p.StandardError.ReadToEnd();
		Assert.True(p.WaitForExit(60000));
		Assert.True(p.ExitCode == 0, error);
		return p.ExitCode;
	}

	// One status block as CellsStatus reads it: the rows and cells that differ, by index.
	static (string path, int rows, Dictionary<int, (byte, int)> rowStatus, Dictionary<(int, int), (byte, short)> cells) ReadBlock(BinaryReader r)
	{
		string path = r.ReadString();
		// The status file's layout is read positionally. Any field skipped here with the wrong
		// size misreads every later block.
		r.ReadInt32(); r.ReadInt32(); r.ReadInt32();
		int rows = r.ReadInt32();
		r.ReadBoolean(); r.ReadBoolean();
		var rowStatus = new Dictionary<int, (byte, int)>();
		// Row entries are status, row index and an int. Each list ends at a status byte equal to
		// Undefined.
		for (byte s; (s = r.ReadByte()) != (byte)CellDiffStatus.Undefined;)
			rowStatus[r.ReadInt32()] = (s, r.ReadInt32());
		r.ReadInt32();
		var cells = new Dictionary<(int, int), (byte, short)>();
		for (byte s; (s = r.ReadByte()) != (byte)CellDiffStatus.Undefined;)
		{
			var key = (r.ReadInt32(), r.ReadInt32());
			cells[key] = (s, r.ReadInt16());
			// Each cell entry ends in 26 bytes that these tests do not check.
			r.ReadBytes(4 + 4 + 1 + 1 + 8 + 8);
		}
		return (path, rows, rowStatus, cells);
	}

	[Fact]
	public void CheckLaunchExitsAtOnce()
	{
		var watch = Stopwatch.StartNew();
		Assert.Equal(0, RunMakeDiffs("/mode=\"CheckLaunch\""));
		Assert.True(watch.ElapsedMilliseconds < 15000);
	}

	[Fact]
	public void CompareMarksChangedInsertedAndDeletedRows()
	{
		// Aligned rows are: header, 1 (qty changed), kiwi (only in b), 2, plum (only in a), 4.
		// That makes 6 rows on both sides, so the marked zero-based rows are 1, 2 and 4.
		string a = Book(Head, new[] { "1", "apple", "5" }, new[] { "2", "pear", "7" }, new[] { "3", "plum", "9" }, new[] { "4", "fig", "2" });
		string b = Book(Head, new[] { "1", "apple", "6" }, new[] { "5", "kiwi", "1" }, new[] { "2", "pear", "7" }, new[] { "4", "fig", "2" });
		string output = a + ".out";
		// The range covers the header plus four data rows, and /color3 is the fill expected on the
		// changed cell.
		Assert.Equal(0, RunMakeDiffs($"/mode=Comparing /file1=\"{a}\" /sheet1=S /range1=A$1:C$5 /file2=\"{b}\" /sheet2=S /out=\"{output}\" /color3={System.Drawing.Color.Yellow.ToArgb()}"));

		using (var r = new BinaryReader(File.OpenRead(output)))
		{
			var one = ReadBlock(r);
			var two = ReadBlock(r);
			Assert.Equal(a, one.path);
			Assert.Equal(6, one.rows);
			Assert.Equal(6, two.rows);
			// Row 1 changed in its qty only; the kiwi row is only in file 2, the plum row only in file 1.
			Assert.Equal(((byte)CellDiffStatus.Modified, 1), one.rowStatus[1]);
			Assert.Equal(((byte)CellDiffStatus.Modified, (short)2), one.cells[(1, 2)]);
			Assert.False(one.cells.ContainsKey((1, 1)));
			Assert.Equal((byte)CellDiffStatus.Imaginary, one.rowStatus[2].Item1);
			Assert.Equal((byte)CellDiffStatus.Inserted, two.rowStatus[2].Item1);
			Assert.Equal((byte)CellDiffStatus.Deleted, one.rowStatus[4].Item1);
			Assert.Equal((byte)CellDiffStatus.Imaginary, two.rowStatus[4].Item1);
			Assert.Equal(new[] { 1, 2, 4 }, new List<int>(one.rowStatus.Keys).ToArray());
		}
		// The sheets got blank rows where the other has a row of its own, and the marks.
		using (var wb = new XLWorkbook(a))
		{
			var ws = wb.Worksheet("S");
			// a gets a blank row 3 facing kiwi, which pushes pear to row 4. The changed qty at C2
			// takes the fill, while the unchanged name beside it has none.
			Assert.Equal("", ws.Cell(3, 2).GetString());
			Assert.Equal("pear", ws.Cell(4, 2).GetString());
			Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), ws.Cell(2, 3).Style.Fill.BackgroundColor.Color.ToArgb());
			Assert.Equal(XLFillPatternValues.None, ws.Cell(2, 2).Style.Fill.PatternType);
		}
		using (var wb = new XLWorkbook(b))
			Assert.Equal("", wb.Worksheet("S").Cell(5, 2).GetString());
	}

	[Fact]
	public void BatchComparesEachFileWithTheMasterAndLeavesTheMaster()
	{
		string master = Book(Head, new[] { "1", "apple", "5" });
		string same = Book(Head, new[] { "1", "apple", "5" });
		string changed = Book(Head, new[] { "1", "apple", "6" });
		byte[] before = File.ReadAllBytes(master);
		string output = master + ".out";
		// /file2 takes several paths split by "|". The output holds two blocks per compared file,
		// the master's block first.
		Assert.Equal(0, RunMakeDiffs($"/mode=Batch /file1=\"{master}\" /file2=\"{same}|{changed}\" /out=\"{output}\""));

		// Batch must leave the master file byte for byte as it was.
		Assert.Equal(before, File.ReadAllBytes(master));
		using (var r = new BinaryReader(File.OpenRead(output)))
		{
			ReadBlock(r);
			Assert.Empty(ReadBlock(r).cells);
			ReadBlock(r);
			var second = ReadBlock(r);
			Assert.Equal(changed, second.path);
			Assert.Equal(((byte)CellDiffStatus.Modified, (short)2), second.cells[(1, 2)]);
		}
	}

	/// <summary>
	/// Aligns in process without the exe, with the same key columns for both sheets.
	/// </summary>
	static List<(ChangeType, int, ChangeType, int)> Align(MatchModes mode, string[][] rows1, string[][] rows2, int[] keys = null)
	{
		var options = new Options { MatchMode = mode, KeyColumns1 = keys, KeyColumns2 = keys };
		return new SheetComparer(options, Book(rows1), "S", null, Book(rows2), "S", null).AlignRows();
	}

	[Fact]
	public void FullMatchOnlyNeverPairsChangedRows()
	{
		var rows = Align(MatchModes.FullMatchOnly, new[] { Head, new[] { "1", "apple", "5" } }, new[] { Head, new[] { "1", "apple", "6" } });
		Assert.Equal(new[] { (ChangeType.Unchanged, 0, ChangeType.Unchanged, 0), (ChangeType.Deleted, 1, ChangeType.Imaginary, -1), (ChangeType.Imaginary, -1, ChangeType.Inserted, 1) }, rows);
	}

	[Fact]
	public void BestMatchPairsOnlySimilarRows()
	{
		// "x" and "something else" are too unlike to pair, so they become a delete and an insert
		// rather than a change.
		var rows = Align(MatchModes.BestMatch, new[] { new[] { "1", "apple", "5" }, new[] { "x" } }, new[] { new[] { "1", "apple", "6" }, new[] { "something else" } });
		Assert.Equal((ChangeType.Modified, 0, ChangeType.Modified, 0), rows[0]);
		Assert.Equal((ChangeType.Deleted, 1, ChangeType.Imaginary, -1), rows[1]);
		Assert.Equal((ChangeType.Imaginary, -1, ChangeType.Inserted, 1), rows[2]);
	}

	[Fact]
	public void KeyColumnsMatchRowsByKey()
	{
		// Key column 1 is the first column. Rows with key "1" pair even though their names differ,
		// and "2" and "3" do not pair even though both say "pear".
		var rows = Align(MatchModes.BestMatch | MatchModes.KeyColumns, new[] { new[] { "1", "apple" }, new[] { "2", "pear" } }, new[] { new[] { "1", "APPLE" }, new[] { "3", "pear" } }, new[] { 1 });
		Assert.Equal((ChangeType.Modified, 0, ChangeType.Modified, 0), rows[0]);
		Assert.Equal((ChangeType.Deleted, 1, ChangeType.Imaginary, -1), rows[1]);
		Assert.Equal((ChangeType.Imaginary, -1, ChangeType.Inserted, 1), rows[2]);
	}

	[Fact]
	public void ParseArgsRefusesUnknownModeAndMissingFiles()
	{
		string a = Book(Head);
		var form = new MainForm(new string[0]);
		Assert.False(form.ParseArgs(new[] { "/mode=Nothing", "/file1=" + a, "/file2=" + a }));
		Assert.False(form.ParseArgs(new[] { "/mode=Comparing", "/file1=" + a, "/file2=" + a + ".missing" }));
		Assert.True(form.ParseArgs(new[] { "/mode=Batch", "/file1=" + a, "/file2=" + a + "|" + a }));
		// Options is static, so this reads what the last accepted parse set.
		Assert.Equal(2, MainForm.Options.FilePaths2.Length);
	}

	[Fact]
	public void ValueTableShiftsRowsOnInsertAndRemove()
	{
		// Rows are added filled with the given default, so the row inserted at 0 has Reference -1.
		// Inserting shifts row 1 to 2, and removing row 1 brings it back.
		var t = new ValueTable<CellStatus>(2, 4, new CellStatus { Reference = -1 });
		t.AddNewRow(); t.AddNewRow();
		t[1, 1] = new CellStatus { Status = (byte)CellDiffStatus.Modified, Reference = 1 };
		t.InsertNewRowAt(0);
		Assert.Equal(3, t.Rows);
		Assert.Equal(-1, t[0, 1].Reference);
		Assert.Equal((byte)CellDiffStatus.Modified, t[2, 1].Status);
		t.RemoveRowAt(1);
		Assert.Equal(1, t[1, 1].Reference);
	}
}
