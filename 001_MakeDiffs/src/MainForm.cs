/*
 * Reads command-line switches into a shared static Options, shows a small status window, and on a
 * start message compares file 1 with each file 2 through SheetComparer. ParseArgs must succeed
 * before the start message arrives, since Run reads Options. Run writes each pair's two status
 * blocks to one output file and posts every stage to the parent window. The window then closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MakeDiffs
{
    /// <summary>
    /// What the compare tool asks for on the command line.
    /// </summary>
    internal class Options
    {
        public Utilities.MakeDifsModes Mode = Utilities.MakeDifsModes.Comparing;
        public string FilePath1, SheetName1, Range1;
        // In Batch mode the second file, sheet and range list one item per compared sheet, separated by '|'.
        public string[] FilePaths2 = new string[0], SheetNames2 = new string[0], Ranges2 = new string[0];
        public string OutputFilePath;
        public IntPtr ParentWindow;
        public MatchModes MatchMode = MatchModes.BestMatch;
        public MarkDiffType MarkDiffType = MarkDiffType.CellBackColor;
        public Color ExistsOnlyIn1Color = Color.FromArgb(255, 199, 206), ExistsOnlyIn2Color = Color.FromArgb(198, 239, 206), ModifiedColor = Color.FromArgb(255, 235, 156);
        /// <summary>
        /// Null when /keys1 or /keys2 is absent, so SheetComparer matches rows by all their cells.
        /// </summary>
        public int[] KeyColumns1, KeyColumns2;
        /// <summary>
        /// /formulas sets this to false, so a cell's formula text is compared instead of its value.
        /// </summary>
        public bool IgnoreFormulas = true;
        public bool IgnoreLeadTrailSpaces;
    }

    /// <summary>
    /// The window of the compare engine. The start message (21025 compare, 21026 batch) runs the job; the
    /// statuses go to the output file, the progress to the window given by /hwnd, and the window closes when done.
    /// Arguments: /mode= /file1= /sheet1= /range1= /file2= /sheet2= /range2= /out= /hwnd= /match= /mark=
    /// /color1= /color2= /color3= /keys1= /keys2= /formulas /trim.
    /// </summary>
    internal class MainForm : Form, IInternalMessaging
    {
        /// <summary>
        /// ParseArgs replaces this only on success, so a failed parse leaves the earlier values in
        /// place.
        /// </summary>
        internal static Options Options = new Options();
        internal const int MsgStartCompare = 21025;
        internal const int MsgStartBatch = 21026;
        private readonly Label labelStep = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public MainForm(string[] args)
        {
            Text = "MakeDiffs";
            ClientSize = new Size(320, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(labelStep);
        }

        /// <summary>
        /// Reads the arguments into Options; false when the mode is unknown or the files to compare are missing.
        /// </summary>
        public bool ParseArgs(string[] args)
        {
            Options o = new Options();
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                // Only the first '=' splits, so a value may itself hold '='. For example, "-Trim"
                // gives name "trim" with an empty value, and "/File1="a.xlsx"" gives "file1" and
                // a.xlsx.
                string name = (eq < 0 ? arg : arg.Substring(0, eq)).TrimStart('/', '-').ToLowerInvariant();
                string value = eq < 0 ? String.Empty : arg.Substring(eq + 1).Replace("\"", String.Empty);
                // "a.xlsx|b.xlsx" gives two items, while a value without '|' gives one item, and
                // an empty value gives one empty string.
                string[] list = value.Split('|');
                switch (name)
                {
                    case "mode":
                        // TryParse also takes numbers such as "99", which IsDefined then rejects;
                        // names match without regard to case.
                        if (!Enum.TryParse(value, true, out o.Mode) || !Enum.IsDefined(typeof(Utilities.MakeDifsModes), o.Mode))
                            return false;
                        break;
                    case "file1": o.FilePath1 = value; break;
                    case "sheet1": o.SheetName1 = value; break;
                    case "range1": o.Range1 = value; break;
                    case "file2": o.FilePaths2 = list; break;
                    case "sheet2": o.SheetNames2 = list; break;
                    case "range2": o.Ranges2 = list; break;
                    case "out": o.OutputFilePath = value; break;
                    case "hwnd": o.ParentWindow = new IntPtr(long.Parse(value)); break;
                    case "match": o.MatchMode = (MatchModes)int.Parse(value); break;
                    case "mark": o.MarkDiffType = (MarkDiffType)int.Parse(value); break;
                    // The value is packed ARGB: -65536 is 0xFFFF0000, opaque red, while 16711680
                    // has an alpha of 0.
                    case "color1": o.ExistsOnlyIn1Color = Color.FromArgb(int.Parse(value)); break;
                    case "color2": o.ExistsOnlyIn2Color = Color.FromArgb(int.Parse(value)); break;
                    case "color3": o.ModifiedColor = Color.FromArgb(int.Parse(value)); break;
                    // "1,3" gives [1, 3], the 1-based column numbers that SheetComparer reads; a
                    // non-number throws out of ParseArgs.
                    case "keys1": o.KeyColumns1 = value.Split(',').Select(int.Parse).ToArray(); break;
                    case "keys2": o.KeyColumns2 = value.Split(',').Select(int.Parse).ToArray(); break;
                    case "formulas": o.IgnoreFormulas = false; break;
                    case "trim": o.IgnoreLeadTrailSpaces = true; break;
                }
            }
            // Undefined, CheckLaunch and Rollback parse but are rejected here.
            if (o.Mode != Utilities.MakeDifsModes.Comparing && o.Mode != Utilities.MakeDifsModes.Batch)
                return false;
            // File.Exists is false for null and for "", so a missing /file1 or an empty /file2
            // entry fails.
            if (!File.Exists(o.FilePath1) || o.FilePaths2.Length == 0 || !o.FilePaths2.All(File.Exists))
                return false;
            if (String.IsNullOrEmpty(o.OutputFilePath))
                o.OutputFilePath = o.FilePath1 + ".diffs";
            Options = o;
            return true;
        }

        public bool ProcessNativeMessages(ref Message m)
        {
            if (m.Msg != MsgStartCompare && m.Msg != MsgStartBatch)
                return false;
            // Runs the whole job synchronously inside the message handler, and Close follows
            // whether it succeeded or failed.
            Run(m.Msg == MsgStartBatch);
            Close();
            return true;
        }

        protected override void WndProc(ref Message m)
        {
            if (!ProcessNativeMessages(ref m))
                base.WndProc(ref m);
        }

        /// <summary>
        /// Compares file 1 with each file 2 and writes two status blocks (file 1, file 2) per pair. In Batch mode
        /// the master (file 1) is left as it is.
        /// </summary>
        private void Run(bool batch)
        {
            Options o = Options;
            // Holds the last stage started, so a failure is reported against that stage.
            MakeDifsProgressMessages step = MakeDifsProgressMessages.OpeningDocument;
            try
            {
                // FileMode.Create truncates an existing output file.
                using (BinaryWriter writer = new BinaryWriter(new FileStream(o.OutputFilePath, FileMode.Create)))
                {
                    for (int i = 0; i < o.FilePaths2.Length; i++)
                    {
                        Progress(step = MakeDifsProgressMessages.OpeningDocument, MakeDifsTaskState.Started);
                        // ElementAtOrDefault yields null when the sheet or range list is shorter.
                        // With three files and one /sheet2 name, files 2 and 3 use their first
                        // sheet and whole data range.
                        SheetComparer comparer = new SheetComparer(o, o.FilePath1, o.SheetName1, o.Range1,
                            o.FilePaths2[i], o.SheetNames2.ElementAtOrDefault(i), o.Ranges2.ElementAtOrDefault(i));
                        Progress(step = MakeDifsProgressMessages.SearchForDifferences, MakeDifsTaskState.Started);
                        // In Batch mode file 1 is left as it is, while each file 2 is always
                        // marked and saved.
                        comparer.Compare(!batch, true);
                        Progress(step = MakeDifsProgressMessages.ProcessingOutputData, MakeDifsTaskState.Started);
                        // File 1's block comes before file 2's block for every pair.
                        comparer.Write(writer, 1);
                        comparer.Write(writer, 2);
                    }
                }
                // This is posted only after every pair is written and the writer is closed.
                Progress(MakeDifsProgressMessages.Result, MakeDifsTaskState.Completed);
            }
            catch (Exception ex)
            {
                // An exception in any pair stops the remaining pairs, leaving the output holding
                // the blocks written so far.
                Environment.ExitCode = 1;
                Console.Error.WriteLine(ex.Message);
                Progress(step, MakeDifsTaskState.Failed);
            }
        }

        private void Progress(MakeDifsProgressMessages task, MakeDifsTaskState state)
        {
            labelStep.Text = task.ToString();
            labelStep.Refresh();
            // The task and state travel as WParam and LParam; the false return from PostMessage
            // when no window can take it is ignored.
            Utilities.PostMessage(Options.ParentWindow, Utilities.MsgProgress, (IntPtr)(int)task, (IntPtr)(int)state);
        }
    }
}
