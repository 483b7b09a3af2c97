/*
 * Copies cells from Excel workbooks into one new workbook with Aspose.Cells and records how long
 * each step takes as text lines in a public list. Test walks a list of files and passes the first
 * worksheet's display range of each to IterateColumns. IterateColumns writes external-reference
 * formulas and styles for visible cells only, stacking each block under the last, and Test then
 * links the opened workbooks and saves. Test1 and TestOnlyVisible1 stack the values of two files'
 * first sheets, styling only the first. All step timing shares one stopwatch restarted by Start,
 * and a second one spans Test's total.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace ObroVik.AddIns.XLConsolidate
{
    class AsposeUtils
    {
        /// <summary>
        /// Messages from the test methods: each run clears the list, then appends one line per
        /// timed step or missing file, for the caller to read afterwards.
        /// </summary>
        public List<string> times = new List<string>();
        /// <summary>
        /// Restarted by every Start call and read by Stop, so only one step can be timed at a time;
        /// a second Start throws away the running measurement.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Touched only by StartTotal and StopTotal, so it spans all of Test, including every
        /// per-file step.
        /// </summary>
        private Stopwatch totalwatch = new Stopwatch();
        /// <summary>
        /// Each readable file's first sheet becomes a block in the new workbook's first sheet,
        /// starting at column A directly under the previous block, with the source's hidden rows
        /// and columns left out.
        /// </summary>
        public void Test(List<string> fileNames, string newFileName)
        {
            times.Clear();
            var ws = new Aspose.Cells.Workbook();
            var cells = ws.Worksheets[0].Cells;
            Start();
            StartTotal();
            int row = 0;
            // The empty workbook is saved under newFileName before any source is opened, and it is
            // saved again at the end once it has been filled.
            ws.Save(newFileName);
            int fileIndex = 0;
            // Slots follow the positions in fileNames; a missing file leaves its slot null because
            // fileIndex still advances.
            Aspose.Cells.Workbook[] workbooks = new Aspose.Cells.Workbook[fileNames.Count];
            foreach (string filename in fileNames)
            {
                // A missing file is only logged and reserves no rows, so the next file's block
                // starts at the same row.
                if (!System.IO.File.Exists(filename))
                {
                    times.Add(string.Format("No file: {0}", filename));
                    fileIndex++;
                    continue;
                }
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Aspose: " + filename, null);
                Start();
                Aspose.Cells.Workbook w = new Aspose.Cells.Workbook(filename);
                workbooks[fileIndex] = w;
                var wsDest = w.Worksheets[0];
                var MaxDisplayRange = wsDest.Cells.MaxDisplayRange;
                int MaxRow = MaxDisplayRange.RowCount;
                int MaxColumn = MaxDisplayRange.ColumnCount;
                // The destination block starts at the current row and has the size of the source
                // display range; IterateColumns walks the two ranges in step.
                Aspose.Cells.Range range = cells.CreateRange(row, 0, MaxRow, MaxColumn);
                Aspose.Cells.PasteOptions po = new Aspose.Cells.PasteOptions();
                var val = MaxDisplayRange.Value;
                po.OnlyVisibleCells = true;
                po.PasteType = Aspose.Cells.PasteType.Formats;
                int hiddenRowCount = IterateColumns(range, MaxDisplayRange, row);
                times.Add(string.Format("Elapsed Time {0} is {1} ms", filename, Stop()));
                // Advances by visible rows only. Example: 10 rows with 2 hidden writes 8 rows, so
                // the next file starts 8 rows lower, matching how IterateColumns packs the rows.
                row += MaxDisplayRange.RowCount - hiddenRowCount;
                fileIndex++;
            }
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Aspose: Save " + newFileName, null);
            Start();
            // Links the destination to the workbooks opened in the loop, whose file names the
            // external-reference formulas carry.
            ws.UpdateLinkedDataSource(workbooks);
            times.Add(string.Format("Elapsed Time UpdateLinkedDataSource is {0} ms", Stop()));
            Start();
            ws.Save(newFileName);
            times.Add(string.Format("Elapsed Time Save2 is {0} ms", Stop()));
            times.Add(string.Format("Total Time  is {0} ms", StopTotal()));
        }
        /// <summary>
        /// Walks the source from its FirstRow and FirstColumn in step with dest. Returns the number
        /// of hidden source rows met, which the caller subtracts.
        /// </summary>
        public int IterateColumns(Aspose.Cells.Range dest, Aspose.Cells.Range source, int startRow)
        {
            var wsDest = dest.Worksheet;
            var wsSource = source.Worksheet;
            int startRowForSource = source.FirstRow;
            int sourceMaxColumn = wsSource.Cells.MaxColumn;
            int sourceMaxRow = wsSource.Cells.MaxRow;
            int hiddenRowCount = 0;
            // The bound uses <, so exactly dest.RowCount rows are visited; the same holds
            // for columns below.
            for (int index = dest.FirstRow; index < dest.FirstRow + dest.RowCount; index++)
            {
                int startColumn = source.FirstColumn;
                // A hidden row still uses up one destination iteration, so only dest.RowCount
                // source rows are examined and RowCount minus the returned count are written.
                if (wsSource.Cells.Rows[startRowForSource].IsHidden)
                {
                    // Example: dest rows 10 to 14, source rows 0 to 4, source row 2 hidden. Source
                    // rows 0 and 1 go to rows 10 and 11, row 2 is skipped, and source rows 3 and 4
                    // go to rows 12 and 13.
                    hiddenRowCount++;
                    startRowForSource++;
                    continue;
                }
                // Reset for every row, because each row rescans the columns from
                // source.FirstColumn.
                int hiddenColumnCount = 0;

                for (int j = dest.FirstColumn; j < dest.FirstColumn + dest.ColumnCount; j++)
                {
                    if (wsSource.Cells.Columns[startColumn].IsHidden)
                    {
                        hiddenColumnCount++;
                        startColumn++;
                        continue;
                    }
                    var cell0Style = wsSource.Cells[startRowForSource, startColumn].GetDisplayStyle();
                    wsDest.Cells[index - hiddenRowCount, j - hiddenColumnCount].SetStyle(cell0Style);
                    //it is important to CUT string after !, otherwise links in formulas will not work
                    string name = wsSource.Cells[startRowForSource, startColumn].Name;
                    int ind = name.IndexOf('!');
                    // Example: cell name "B3" on sheet "Sheet1" of a workbook whose FileName ends
                    // in "a.xlsx" gives "'[a.xlsx]Sheet1'!B3".
                    string strFormula = string.Format("'[{0}]{1}'!", System.IO.Path.GetFileName(wsSource.Workbook.FileName), wsSource.Name) + (ind >= 0 ? name.Substring(ind + 1) : name);
                    // The write position is shifted back by the hidden rows and columns skipped so
                    // far, so visible cells pack together with no gaps; the style set just above
                    // goes to the same shifted cell.
                    wsDest.Cells[index - hiddenRowCount, j - hiddenColumnCount].SetFormula(strFormula, wsSource.Cells[startRowForSource, startColumn].Value);
                    startColumn++;
                }
                startRowForSource++;
            }
            return hiddenRowCount;
        }
        /// <summary>
        /// Copies display styles only, with no values or formulas and no skipping of hidden rows or
        /// columns. Each destination cell is selected as a 1x1 range and styled through the
        /// worksheet's selection, so the selection ends on the last cell visited.
        /// </summary>
        public void IterateColumns1(Aspose.Cells.Range dest, Aspose.Cells.Range source)
        {
            var wsDest = dest.Worksheet;
            var wsSource = source.Worksheet;
            int startRow = source.FirstRow;
            int sourceMaxColumn = wsSource.Cells.MaxColumn;
            int sourceMaxRow = wsSource.Cells.MaxRow;
            // Both bounds use <=, so this visits RowCount + 1 rows and, in the inner loop,
            // ColumnCount + 1 columns.
            for (int index = dest.FirstRow; index <= dest.FirstRow + dest.RowCount; index++)
            {
                int startColumn = source.FirstColumn;
                for (int j = dest.FirstColumn; j <= dest.FirstColumn + dest.ColumnCount; j++)
                {
                    var cell0Style = wsSource.Cells[startRow, startColumn].GetDisplayStyle();
                    startColumn++;
                    wsDest.SelectRange(index, j, 1, 1, true);
                    (wsDest.GetSelectedRanges()[0] as Aspose.Cells.Range).SetStyle(cell0Style);
                }
                startRow++;
            }
        }
        public void IterateColumns2(Aspose.Cells.Range dest, Aspose.Cells.Range source)
        {
        }
        /// <summary>
        /// Copies every cell in the used area of each file's first sheet, hidden or not. The body
        /// matches Test1 step for step.
        /// </summary>
        public void TestOnlyVisible1(string fileName1, string fileName2, string newFileName3)
        {
            times.Clear();
            Start();
            var workbook1 = new Aspose.Cells.Workbook(fileName1);
            times.Add(string.Format("Elapsed Time 1 is {0} ms", Stop()));
            Start();
            var workbook2 = new Aspose.Cells.Workbook(fileName2);
            times.Add(string.Format("Elapsed Time 2 is {0} ms", Stop()));
            Start();
            var wss = workbook1.Worksheets;
            var wss2 = workbook2.Worksheets;
            // This second Start restarts the stopwatch, so "Elapsed Time 3" runs from here through
            // the save.
            Start();
            var ws = new Aspose.Cells.Workbook();
            var ws1 = wss[0];
            var ws2 = wss2[0];
            var range = ws1.Cells.MaxDisplayRange;
            var worksheet = ws.Worksheets[0];
            worksheet.Cells.Ranges.Add(range);
            int offset = 0;
            int row = 0;
            int maxColumn = ws1.Cells.MaxColumn;
            int maxRow = ws1.Cells.MaxRow;
            // MaxRow and MaxColumn are indexes of the last used cell, and the bounds use <=, so the
            // last row and column are copied too.
            for (int i = 0; i <= maxRow; i++)
            {
                // Counts copied rows; after this loop it equals maxRow + 1.
                row++;
                for (int j = 0; j <= maxColumn; j++)
                {
                    var cell0Style = ws1.Cells[i, j].GetDisplayStyle();
                    worksheet.Cells[i + offset, j].Value = ws1.Cells[i, j].Value;
                    worksheet.Cells[i + offset, j].SetStyle(cell0Style);
                }
            }

            // Example: a first sheet with MaxRow 4 copies 5 rows, so the second sheet's row 0
            // lands at row 5.
            offset = row;

            maxColumn = ws2.Cells.MaxColumn;
            maxRow = ws2.Cells.MaxRow;
            for (int i = 0; i <= maxRow; i++)
            {
                row++;
                for (int j = 0; j <= maxColumn; j++)
                {
                    // The second sheet gets values only; its styles are not copied.
                    worksheet.Cells[i + offset, j].Value = ws2.Cells[i, j].Value;
                }
            }
            ws.Save(newFileName3);
            times.Add(string.Format("Elapsed Time 3 is {0} ms", Stop()));
        }

        /// <summary>
        /// Same steps as TestOnlyVisible1: two first sheets stacked, values from both and styles
        /// from the first only.
        /// </summary>
        public void Test1(string fileName1, string fileName2, string newFileName3)
        {
            times.Clear();
            Start();
            var workbook1 = new Aspose.Cells.Workbook(fileName1);
            times.Add(string.Format("Elapsed Time 1 is {0} ms", Stop()));
            Start();
            var workbook2 = new Aspose.Cells.Workbook(fileName2);
            times.Add(string.Format("Elapsed Time 2 is {0} ms", Stop()));
            Start();
            var wss = workbook1.Worksheets;
            var wss2 = workbook2.Worksheets;
            Start();
            var ws = new Aspose.Cells.Workbook();
            var ws1 = wss[0];
            var ws2 = wss2[0];
            var range = ws1.Cells.MaxDisplayRange;
            var worksheet = ws.Worksheets[0];
            worksheet.Cells.Ranges.Add(range);
            int offset = 0;
            int row = 0;
            int maxColumn = ws1.Cells.MaxColumn;
            int maxRow = ws1.Cells.MaxRow;
            for (int i = 0; i <= maxRow; i++)
            {
                row++;
                for (int j = 0; j <= maxColumn; j++)
                {
                    var cell0Style = ws1.Cells[i, j].GetDisplayStyle();
                    worksheet.Cells[i + offset, j].Value = ws1.Cells[i, j].Value;
                    worksheet.Cells[i + offset, j].SetStyle(cell0Style);
                }
            }

            offset = row;

            maxColumn = ws2.Cells.MaxColumn;
            maxRow = ws2.Cells.MaxRow;
            for (int i = 0; i <= maxRow; i++)
            {
                row++;
                for (int j = 0; j <= maxColumn; j++)
                {
                    worksheet.Cells[i + offset, j].Value = ws2.Cells[i, j].Value;
                }
            }
            ws.Save(newFileName3);
            times.Add(string.Format("Elapsed Time 3 is {0} ms", Stop()));
        }
        #region time
        /// <summary>
        /// Stopping and resetting before starting makes the elapsed time count only from this call.
        /// </summary>
        public void Start()
        {
            stopwatch.Stop();
            stopwatch.Reset();
            stopwatch.Start();
        }
        public void StartTotal()
        {
            totalwatch.Stop();
            totalwatch.Reset();
            totalwatch.Start();
        }
        /// <summary>
        /// Leaves the elapsed time in place, so a repeated call returns the same text until the
        /// next Start.
        /// </summary>
        public string Stop()
        {
            stopwatch.Stop();
            return TimeStr(stopwatch);
        }
        public string StopTotal()
        {
            totalwatch.Stop();
            return TimeStr(totalwatch);
        }

        public string TimeStr(Stopwatch sw)
        {
            return TimeStr(sw.ElapsedMilliseconds);
        }
        public string TimeStr(long ms)
        {
            var ts = System.TimeSpan.FromMilliseconds(ms);
            // Example: 1234 ms gives "00h:00m:01s:234ms". Hours runs from 0 to 23, so whole days
            // do not appear in the text.
            return string.Format("{0:D2}h:{1:D2}m:{2:D2}s:{3:D3}ms", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
        }
        #endregion
    }
}
