using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MakeDiffs;
using static MakeDiffs.Utilities;

namespace CompareWorksheets
{
	/// <summary>
	/// Starts the MakeDiffs program with the arguments its MainForm.ParseArgs reads and, when the process ends
	/// (exit code 0 done, 1 failed), reads the two status blocks of each compared pair from its output file.
	/// The events are raised on the thread of the owner control.
	/// </summary>
	internal class MakeDiffsApp
	{
		internal class CommonOptions
		{
			public bool IgnoreFormulas, IncludeFormatting, IncludeHidden, CreateNewOutputFile, IgnoreEmptyRowsColumns, SortRows, IgnoreLeadTrailSpaces;
			public CompareDirection CompareDirection;
			public StatusColor ExistsOnlyIn1Color, ExistsOnlyIn2Color, ModifiedColor;
			public MarkDiffType MarkDiffType;
			public MatchModes MatchMode;
		}
		internal class CompareOptions : CommonOptions
		{
			public string FilePath1, FilePath2, SheetName1, SheetName2, Range1, Range2, KeyColumnIndexes1, KeyColumnIndexes2;
			public bool AddStatusLine, AddStatusLabel, UseStatusLineOnly;
		}
		internal class BatchOptions : CommonOptions
		{
			public string MasterFilePath, MasterSheetName, MasterRange, KeyColumnIndexes;
			public string[] BatchFilePaths, BatchSheetNames, BatchRanges;
		}
		internal class SameNameOptions : CommonOptions
		{
			public string MasterFilePath, MasterSheetName, MasterRange, KeyColumnIndexes;
			public string[] LookupFilePaths, LookupSheetNames, LookupRanges;
		}

		internal event OnCompareProgress_EventHandler OnCompareProgress;
		internal event OnCompareResultsReady_EventHandler OnCompareResultsReady;
		internal event OnCompareCancelled_EventHandler OnCompareCancelled;
		internal event OnError_EventHandler OnError;
		internal event OnRollbackDone_EventHandler OnRollbackDone;
		internal event EventHandler OnCompareComplete;

		readonly string _title;
		Process _process;
		readonly List<CellsStatus[]> _results = new List<CellsStatus[]>();

		internal MakeDiffsApp(string title) { _title = title; }

		/// <summary>MakeDiffs.exe beside the add-in (CodeBase: where it was loaded from, not a shadow copy).</summary>
		internal static string ExePath => Path.Combine(Path.GetDirectoryName(new Uri(typeof(MakeDiffsApp).Assembly.CodeBase).LocalPath), "MakeDiffs.exe");

		internal MakeDifsModes Mode { get; private set; }
		internal CompareOptions CurrentCompareOptions { get; private set; } = new CompareOptions();
		internal Exception LastError { get; private set; }
		internal bool IsCancelled { get; private set; }
		internal bool IsFailed => LastError != null;

		/// <summary>True when MakeDiffs starts and ends at once with exit code 0.</summary>
		internal static bool CheckLaunch()
		{
			try
			{
				// Only an exit within 30 seconds with code 0 counts; a start failure also gives
				// false.
				using (Process p = Start("/mode=" + MakeDifsModes.CheckLaunch))
					return p.WaitForExit(30000) && p.ExitCode == 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		static Process Start(string args)
		{
			// Under Mono the program is started through the runtime, as README's commands start it.
			bool mono = Type.GetType("Mono.Runtime") != null;
			return Process.Start(new ProcessStartInfo(mono ? "mono" : ExePath, mono ? "\"" + ExePath + "\" " + args : args)
				{ UseShellExecute = false, CreateNoWindow = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(ExePath) });
		}

		/// <summary>
		/// Null or empty values give null so the Where filter drops them, and the whole switch is
		/// quoted so paths with spaces stay one argument.
		/// </summary>
		static string Arg(string name, object value) => value == null || value as string == string.Empty ? null : "\"/" + name + "=" + value + "\"";
		static string Color(string name, StatusColor color) => color == null ? null : Arg(name, color.Color.ToArgb());

		internal void CompareWorkbooks(CompareOptions o, Control owner)
		{
			// Only this overload records CurrentCompareOptions.
			CurrentCompareOptions = o;
			Run(MakeDifsModes.Comparing, o, o.FilePath1, o.SheetName1, o.Range1, new[] { o.FilePath2 }, new[] { o.SheetName2 }, new[] { o.Range2 }, o.KeyColumnIndexes1, o.KeyColumnIndexes2, owner);
		}

		internal void CompareWorkbooks(BatchOptions o, Control owner)
		{
			Run(MakeDifsModes.Batch, o, o.MasterFilePath, o.MasterSheetName, o.MasterRange, o.BatchFilePaths, o.BatchSheetNames, o.BatchRanges, o.KeyColumnIndexes, o.KeyColumnIndexes, owner);
		}

		internal void CompareWorkbooks(SameNameOptions o, Control owner)
		{
			// The lookup files are compared in Comparing mode, with one key list used for both
			// sides.
			Run(MakeDifsModes.Comparing, o, o.MasterFilePath, o.MasterSheetName, o.MasterRange, o.LookupFilePaths, o.LookupSheetNames, o.LookupRanges, o.KeyColumnIndexes, o.KeyColumnIndexes, owner);
		}

		/// <summary>MakeDiffs has no rollback mode: the run fails and says so.</summary>
		internal void RollbackWorkbooks(Control owner)
		{
			Mode = MakeDifsModes.Rollback;
			IsCancelled = false;
			LastError = new NotSupportedException("MakeDiffs has no rollback mode.");
			Raise(owner, () => OnError?.Invoke(this, new OnErrorEventArgs { Error = LastError }));
		}

		internal void Cancel()
		{
			try
			{
				if (_process != null && !_process.HasExited)
				{
					// IsCancelled is set before Kill so that Finish, raised by the exit, takes the
					// cancelled path.
					IsCancelled = true;
					_process.Kill();
				}
			}
			catch (InvalidOperationException) { }
		}

		void Run(MakeDifsModes mode, CommonOptions o, string file1, string sheet1, string range1, string[] files2, string[] sheets2, string[] ranges2, string keys1, string keys2, Control owner)
		{
			Mode = mode;
			IsCancelled = false;
			LastError = null;
			// The results of the previous run are disposed before a new run starts.
			ClearResults();
			// A new file name for each run keeps runs from reading each other's output.
			string output = Path.Combine(Path.GetTempPath(), "MakeDiffs_" + Guid.NewGuid().ToString("N") + ".diffs");
			// Several second-side files become one value, for example "/file2=a.xlsx|b.xlsx"; null
			// sheet or range lists join to an empty string and are dropped.
			string args = string.Join(" ", new[] {
				Arg("mode", mode), Arg("file1", file1), Arg("sheet1", sheet1), Arg("range1", range1),
				Arg("file2", string.Join("|", files2)), Arg("sheet2", string.Join("|", sheets2 ?? new string[0])), Arg("range2", string.Join("|", ranges2 ?? new string[0])),
				Arg("out", output), Arg("match", (int)o.MatchMode), Arg("mark", (int)o.MarkDiffType),
				Color("color1", o.ExistsOnlyIn1Color), Color("color2", o.ExistsOnlyIn2Color), Color("color3", o.ModifiedColor),
				Arg("keys1", keys1), Arg("keys2", keys2), o.IgnoreFormulas ? null : "/formulas", o.IgnoreLeadTrailSpaces ? "/trim" : null
			}.Where(a => a != null));
			Raise(owner, () => OnCompareProgress?.Invoke(this, new OnCompareProgressEventArgs { Task = MakeDifsProgressMessages.OpeningDocument, TaskState = MakeDifsTaskState.Started }));
			try
			{
				_process = Start(args);
				_process.EnableRaisingEvents = true;
				_process.Exited += (s, e) => Raise(owner, () => Finish(output, files2.Length));
				// The Exited handler is attached after the start, so a process that ends first
				// would never raise it; HasExited covers that case, and Finish ignores the second
				// call.
				if (_process.HasExited)
					Raise(owner, () => Finish(output, files2.Length));
			}
			catch (Exception ex)
			{
				LastError = ex;
				Raise(owner, () => OnError?.Invoke(this, new OnErrorEventArgs { Error = ex }));
			}
		}

		void Finish(string output, int pairs)
		{
			// The first Finish call takes the process and clears the field, so a duplicate call
			// from Exited and HasExited returns here.
			Process p = _process;
			if (p == null)
				return;
			_process = null;
			if (IsCancelled)
			{
				OnCompareProgress?.Invoke(this, new OnCompareProgressEventArgs { Task = MakeDifsProgressMessages.Result, TaskState = MakeDifsTaskState.Cancelled });
				OnCompareCancelled?.Invoke(this, new OnCompareCancelledEventArgs { IsAppCrashed = false });
				return;
			}
			try
			{
				// A nonzero exit code or a missing output file counts as a failure, and the
				// message carries the program's error output.
				if (p.ExitCode != 0 || !File.Exists(output))
					throw new ApplicationException("MakeDiffs failed: " + p.StandardError.ReadToEnd().Trim());
				// The output holds two blocks per pair, side 1 then side 2, and the pair count
				// comes from files2.Length.
				using (BinaryReader reader = new BinaryReader(File.OpenRead(output)))
					for (int i = 0; i < pairs; i++)
						_results.Add(new[] { new CellsStatus(this, reader, 1), new CellsStatus(this, reader, 2) });
			}
			catch (Exception ex)
			{
				LastError = ex;
				OnError?.Invoke(this, new OnErrorEventArgs { Error = ex });
				return;
			}
			finally
			{
				// The process and the temporary output file are released on success and on
				// failure; a failed delete is ignored.
				p.Dispose();
				try { File.Delete(output); } catch (Exception) { }
			}
			OnCompareProgress?.Invoke(this, new OnCompareProgressEventArgs { Task = MakeDifsProgressMessages.Result, TaskState = MakeDifsTaskState.Completed });
			// Side 1 is always reported as FileIndex 1, and side 2 of pair i as i + 2; with 3
			// pairs, side 2 gives indexes 2, 3 and 4.
			for (int i = 0; i < _results.Count; i++)
				for (int f = 1; f <= 2; f++)
					OnCompareResultsReady?.Invoke(this, new OnCompareResultsReadyEventArgs { FileIndex = f == 1 ? 1 : i + 2, InsertedCounter = Count(i, f, CellDiffStatus.Inserted), DeletedCounter = Count(i, f, CellDiffStatus.Deleted), ModifiedCounter = Count(i, f, CellDiffStatus.Modified) });
			OnCompareComplete?.Invoke(this, EventArgs.Empty);
		}

		static void Raise(Control owner, Action action)
		{
			// The action runs at once when the owner has no handle or is already on its own
			// thread; otherwise it is queued.
			if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
				owner.BeginInvoke(action);
			else
				action();
		}

		void ClearResults()
		{
			foreach (CellsStatus s in _results.SelectMany(x => x))
				s.Dispose();
			_results.Clear();
		}

		/// <summary>Rows inserted or deleted, or cells modified, on side f (1, 2) of pair i.</summary>
		int Count(int i, int f, CellDiffStatus what)
		{
			// A pair index past the results gives 0.
			CellsStatus s = i < _results.Count ? _results[i][f - 1] : null;
			int n = 0;
			if (s != null)
				for (int r = 0; r < s.Rows; r++)
				{
					// Inserted and deleted are counted per row, while modified is counted per
					// cell, only in rows marked Modified; such a row with 3 modified cells adds 3.
					var row = s[r] & CellDiffStatus.DiffMask;
					if (what != CellDiffStatus.Modified)
						n += row == what ? 1 : 0;
					else if (row == what)
						for (int c = 0; c < s.Columns; c++)
							n += (s[r, c] & CellDiffStatus.DiffMask) == what ? 1 : 0;
				}
			return n;
		}

		internal CellsStatus GetCellsStatuses1(int i) => i < _results.Count ? _results[i][0] : null;
		internal CellsStatus GetCellsStatuses2(int i) => i < _results.Count ? _results[i][1] : null;
		internal int GetInsertedCounter1(int i) => Count(i, 1, CellDiffStatus.Inserted);
		internal int GetDeletedCounter1(int i) => Count(i, 1, CellDiffStatus.Deleted);
		internal int GetModifiedCounter1(int i) => Count(i, 1, CellDiffStatus.Modified);
		internal int GetInsertedCounter2(int i) => Count(i, 2, CellDiffStatus.Inserted);
		internal int GetDeletedCounter2(int i) => Count(i, 2, CellDiffStatus.Deleted);
		internal int GetModifiedCounter2(int i) => Count(i, 2, CellDiffStatus.Modified);
	}
}
