using System.Collections.Generic;
using System.Linq;
using ObroVik.AddIns.OpenXml;
using Xunit;

public class ManageTests
{
    // SpreadSheetML as Excel hands it over (Range.Value(xlRangeValueXMLSpreadsheet)).
    const string Xml = "<Workbook xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"S\"><Table>" +
        "<Row><Cell><Data ss:Type=\"String\">a</Data></Cell><Cell ss:Index=\"3\" ss:Formula=\"=1+1\"><Data ss:Type=\"Number\">2</Data></Cell><Cell/></Row>" +
        "<Row ss:Index=\"4\"><Cell><Data ss:Type=\"Boolean\">1</Data></Cell></Row></Table></Worksheet></Workbook>";

    [Fact]
    public void OpenXml_ParsesCells_IndexSkipsAndCounts()
    {
        var cells = new List<string>();
        XmlSpreadSheet.Parse(Xml, (t, c) => cells.Add(c.Content + "|" + c.ValueType + "|" + c.Formula));
        Assert.Equal(new[] { "a|String|", "2|Number|=1+1", "|String|", "1|Boolean|" }, cells);
        var sheet = XmlSpreadSheet.Parse(Xml);
        Assert.Null(sheet.Table.GetRow(1, false));
        Assert.NotNull(sheet.Table.GetRow(3, false));
    }
}

// Find and Replace (joins with the module): the button's click hands on, behind the licence check,
// to showFindForm, which opens FindForm; its panel runs Find all and Replace all on the workbooks' checked sheets.
public class FindAndReplaceTests
{
    static ObroVik.AddIns.FindAndReplace.FindPanel OpenPanel(params string[] cells)
    {
        var excel = ObroVikHost.Program.CreateExcel("");
        var module = new _TalraRen.AddinModule();
        module.ConnectToHost(excel);
        var book = excel.ActiveWorkbook;
        ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets.Add(System.Type.Missing, book.Worksheets[1], System.Type.Missing, System.Type.Missing)).Name = "Two";
        for (int i = 0; i < cells.Length; i += 2)
            ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets[cells[i].Split('!')[0]]).get_Range(cells[i].Split('!')[1], System.Type.Missing).Value2 = cells[i + 1];
        var manager = ObroVik.AddIns.FindAndReplace.AddinManager.Getinstance();
        // As showFindForm does (its window-message hook needs user32, which is not here).
        manager.singleForm = new ObroVik.AddIns.FindAndReplace.FindForm();
        manager.singleForm.Show();
        var panel = manager.singleForm.findAppForm;
        panel.BuildSearchInTree();
        return panel;
    }

    const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

    static string Click(ObroVik.AddIns.FindAndReplace.FindPanel panel, string handler, string find = null, string replace = null)
    {
        if (find != null) ((System.Windows.Forms.Control)typeof(ObroVik.AddIns.FindAndReplace.FindPanel).GetField("comboBoxFind", Flags).GetValue(panel)).Text = find;
        if (replace != null) ((System.Windows.Forms.Control)typeof(ObroVik.AddIns.FindAndReplace.FindPanel).GetField("comboBoxReplace", Flags).GetValue(panel)).Text = replace;
        var shown = new System.IO.StringWriter();
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal && f.GetType().GetField("msgbox_text", Flags) != null).ToArray())
            {
                shown.WriteLine(f.GetType().GetField("msgbox_text", Flags).GetValue(f));
                f.Close();
            }
        };
        timer.Start();
        try { typeof(ObroVik.AddIns.FindAndReplace.FindPanel).GetMethod(handler, Flags).Invoke(panel, new object[] { null, System.EventArgs.Empty }); }
        finally { timer.Stop(); }
        return shown.ToString();
    }

    [Fact]
    public void FindsInBothSheetsIgnoringCase_ReplaceAllKeepsTheRestOfTheText()
    {
        var panel = OpenPanel("Sheet1!A1", "Apple pie", "Sheet1!A2", "banana", "Two!B3", "apple", "Two!C1", "pear");
        Assert.Equal("", Click(panel, "onButtonFind_Click", "apple"));
        Assert.Equal(new[] { "Sheet1 Apple pie", "Two apple" }, panel.FindLogic.Results.ConvertAll(r => r.SheetName + " " + r.Value));

        Click(panel, "onButtonReplaceAll_Click", null, "cherry");
        var book = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveWorkbook;
        System.Func<string, string, object> cell = (s, a) => ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets[s]).get_Range(a, System.Type.Missing).Value2;
        Assert.Equal(new object[] { "cherry pie", "banana", "cherry", "pear" }, new[] { cell("Sheet1", "A1"), cell("Sheet1", "A2"), cell("Two", "B3"), cell("Two", "C1") });
    }

    [Fact]
    public void EmptySearchText_FindsNothingAndSaysSo()
    {
        var panel = OpenPanel("Sheet1!A1", "x", "Two!A1", "");
        Assert.Contains(ObroVik.AddIns.FindAndReplace.Localization.ui.msgNotFound, Click(panel, "onButtonFind_Click", ""));
        Assert.Empty(panel.FindLogic.Results);
    }

    [Fact]
    public void SheetNamedAlikeInTwoBooks_KeptResultsOfBothBooksAreExported()
    {
        var panel = OpenPanel("Sheet1!A1", "apple", "Two!B3", "apple");
        var excel = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp;
        var first = excel.ActiveWorkbook;
        var second = excel.Workbooks.Add(System.Type.Missing);
        ((Microsoft.Office.Interop.Excel._Worksheet)second.Worksheets["Sheet1"]).get_Range("A1", System.Type.Missing).Value2 = "apple";
        panel.BuildSearchInTree();
        Assert.Equal("", Click(panel, "onButtonFind_Click", "apple"));
        Assert.Equal(3, panel.FindLogic.Results.Count);

        // A searched sheet goes away; Export asks to search again and, not told to, exports the results whose sheets still stand.
        excel.DisplayAlerts = false;
        ((Microsoft.Office.Interop.Excel._Worksheet)first.Worksheets["Two"]).Delete();
        panel.BuildSearchInTree();
        Assert.Contains(ObroVik.AddIns.FindAndReplace.Localization.messages.msgRefreshContent, Click(panel, "onButtonExport_Click"));
        var exported = (Microsoft.Office.Interop.Excel._Worksheet)excel.ActiveSheet;
        Assert.Equal(new object[] { first.Name, second.Name, null }, new[] { "A1", "A2", "A3" }.Select(a => exported.get_Range(a, System.Type.Missing).Value2));
        Assert.Equal(new object[] { "Sheet1", "$A$1", "apple" }, new[] { "B2", "C2", "D2" }.Select(a => exported.get_Range(a, System.Type.Missing).Value2));
    }
}

// Workbook Manager: the pane the button opens behind the licence check (WBManagerForm hosts WBManagerMainForm),
// run on a stand-in application with two workbooks.
public class WorkbookManagerTests
{
    static void Call(ObroVik.AddIns.xlWorkbookManager.WBManagerMainForm pane, string method)
    {
        typeof(ObroVik.AddIns.xlWorkbookManager.WBManagerMainForm).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(pane, null);
    }

    static void Select(ObroVik.AddIns.AdxControls.Table tree, ObroVik.AddIns.AdxControls.TableNode node)
    {
        tree.ClearSelection();
        tree.SelectedNodes.Add(node);
    }

    [Fact]
    public void ListsRenamesHidesAndDeletesSheets()
    {
        var app = new Microsoft.Office.Interop.Excel.ApplicationClass();
        ObroVik.AddIns.XL.adxExcelUtils.Initialize(app, null, null);
        var book1 = app.Workbooks.Add(System.Type.Missing);
        ((Microsoft.Office.Interop.Excel._Worksheet)book1.Worksheets.Add(System.Type.Missing, book1.Worksheets[1], System.Type.Missing, System.Type.Missing)).Name = "Data";
        ((Microsoft.Office.Interop.Excel._Worksheet)book1.Worksheets.Add(System.Type.Missing, book1.Worksheets[2], System.Type.Missing, System.Type.Missing)).Name = "Notes";
        app.Workbooks.Add(System.Type.Missing);
        var pane = new ObroVik.AddIns.xlWorkbookManager.WBManagerMainForm(app);
        var tree = pane.tree;
        pane.GetAppContents(null, true);
        var listing = new List<string>();
        foreach (ObroVik.AddIns.AdxControls.TableNode wb in tree.Nodes)
            listing.Add(wb.GetValue(0) + ":" + string.Join(",", wb.Nodes.Select(s => s.GetValue(0))));
        Assert.Equal(new[] { book1.Name + ":Sheet1,Data,Notes", app.Workbooks[2].Name + ":Sheet1" }, listing);

        // Rename (the in-place editor's commit), and an empty name, which the code refuses.
        var sheet = tree.Nodes[0].Nodes[1];
        Assert.True(tree.SetNodeValue(sheet, tree.Columns[0], "Totals"));
        Assert.False(tree.SetNodeValue(sheet, tree.Columns[0], "  "));
        Assert.Equal("Totals", ((Microsoft.Office.Interop.Excel._Worksheet)book1.Sheets[2]).Name);

        Select(tree, sheet);
        Call(pane, "hide");
        Assert.Equal(Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden, ((Microsoft.Office.Interop.Excel._Worksheet)book1.Sheets[2]).Visible);
        Assert.Equal("Totals [Hidden]", sheet.GetValue(0));

        Select(tree, tree.Nodes[0].Nodes[2]);
        Call(pane, "deleteWorksheets");
        pane.GetAppContents(null, true);
        Assert.Equal(new object[] { "Sheet1", "Totals [Hidden]" }, tree.Nodes[0].Nodes.Select(s => s.GetValue(0)).ToArray());
        Assert.Equal(2, book1.Sheets.Count);

        // Hide on the workbook, then Very Hidden on its sheet: Excel refuses to hide the last visible sheet (the pane says so),
        // and the tree keeps showing that sheet as it is. The pane's messages take the window holding it (the task pane's) for owner.
        var messages = new System.IO.StringWriter();
        using (var window = new System.Windows.Forms.Form())
        using (var answer = new System.Windows.Forms.Timer { Interval = 200 })
        {
            window.Controls.Add(pane);
            SplitWorkbookTests.Pump();
            answer.Tick += (s, e) => ObroVikHost.Program.CloseDialogs(messages);
            answer.Start();
            Select(tree, tree.Nodes[0]);
            Call(pane, "hide");
            Select(tree, tree.Nodes[0].Nodes[0]);
            Call(pane, "veryHidden");
        }
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(messages.ToString(), System.Text.RegularExpressions.Regex.Escape(ObroVik.AddIns.xlWorkbookManager.Localization.messages.msgLastSheet)).Count);
        Assert.Equal(Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible, ((Microsoft.Office.Interop.Excel._Worksheet)book1.Sheets[1]).Visible);
        Assert.Equal(new object[] { "Sheet1", "Totals [Hidden]" }, tree.Nodes[0].Nodes.Select(s => s.GetValue(0)).ToArray());
    }
}
// Find Broken Links: the button opens the task pane behind the licence check (StartForm: ShowTaskPane), which starts its scan
// itself; its Find button runs showAllLinks again (on the progress window's worker) over the workbook's formulas and hyperlinks,
// marks each link valid or broken, and gives the keyboard to the first link.
public class FindBrokenLinksTests
{
    const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

    /// <summary>Shows the pane as StartForm does from the button (its own scan), then presses Find on each book of finds (0: the one
    /// filled, 1: a second one without links, 2 on: those the fill adds), activated first. Returns each scan's links, or "not found" or
    /// the message when the pane said it found none or no broken one, each followed by what look, if given, saw after that scan.</summary>
    static List<string> Scan(System.Action<Microsoft.Office.Interop.Excel.Workbook, string> fill, System.Func<int, ObroVik.AddIns.xlFindBrokenLinks.ADXExcelTaskPane1, string> look, params int[] finds)
    {
        var excel = ObroVikHost.Program.CreateExcel("");
        var module = new _TalraRen.AddinModule();
        module.ConnectToHost(excel);
        // The linked files' folder: its name holds a space and a "-".
        var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fbl " + System.Guid.NewGuid().ToString("N") + " - links") + System.IO.Path.DirectorySeparatorChar;
        System.IO.Directory.CreateDirectory(dir);
        var books = new[] { excel.ActiveWorkbook, excel.Workbooks.Add(System.Type.Missing) };
        books[0].Activate();
        fill(books[0], dir);
        var manager = ObroVik.AddIns.xlFindBrokenLinks.AddinManager.Getinstance();
        var messages = new System.IO.StringWriter();
        var answer = new System.Windows.Forms.Timer { Interval = 200 };
        answer.Tick += (s, e) => ObroVikHost.Program.CloseDialogs(messages);
        answer.Start();
        var scans = new List<string>();
        string notFound = ObroVik.AddIns.xlFindBrokenLinks.Localization.messages.msgNotFound;
        System.Func<string> said = () => new[] { notFound, ObroVik.AddIns.xlFindBrokenLinks.Localization.messages.msgNotFoundBrokenLinks }.FirstOrDefault(messages.ToString().Contains);
        try
        {
            // StartForm as the button's doClick calls it once the licence check lets it (the stand-in refuses).
            manager.RibbonClicked = manager.enableTaskPane = true;
            ObroVik.AddIns.Common.XlTaskPanesManager.ShowTaskPane(manager.TaskPaneItem, true);
            manager.RibbonClicked = false;
            var pane = (ObroVik.AddIns.xlFindBrokenLinks.ADXExcelTaskPane1)manager.TaskPaneItem.TaskPaneInstance;
            var references = (List<ObroVik.AddIns.xlFindBrokenLinks.LinkItem>)pane.GetType().GetField("references", Flags).GetValue(pane);
            for (int i = -1; i < finds.Length; i++)
            {
                if (i >= 0)
                {
                    excel.Workbooks[finds[i] + 1].Activate();
                    ((System.Windows.Forms.Button)pane.GetType().GetField("butonFindLinks", Flags).GetValue(pane)).PerformClick();
                }
                // The scan is over once the pane takes clicks again and has focused its first link or said it found none (or no broken one).
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while ((bool)pane.GetType().GetField("inProgress", Flags).GetValue(pane) || said() == null
                    && (pane.tree.Nodes.Count == 0 || pane.tree.FocusedNode != pane.tree.Nodes[0].FirstNode))
                {
                    Assert.True(watch.ElapsedMilliseconds < 20000, "scan " + (i + 1) + " not over");
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                scans.Add(said() == notFound ? "not found" : said()
                    ?? string.Join(", ", references.Select(l => l.SheetName + " " + l.CellAddress.Replace("$", "") + " " + l.LinkType + " " + l.State)));
                messages.GetStringBuilder().Clear();
                if (look?.Invoke(i + 1, pane) is string seen)
                    scans.Add(seen);
            }
        }
        finally
        {
            answer.Stop();
            module.Disconnect();
        }
        return scans;
    }

    static void Set(Microsoft.Office.Interop.Excel.Workbook book, int sheet, string cell, string formula)
    {
        ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets[sheet]).get_Range(cell, System.Type.Missing).Formula = formula;
    }

    /// <summary>The pane's tree drawn as it is on screen: the links in view, top down, by cell ("*": its row in the broken links' tint), and each one's row.</summary>
    static List<(string Cell, int Y)> Rows(ObroVik.AddIns.xlFindBrokenLinks.ADXExcelTaskPane1 pane, out string drawn)
    {
        var references = (List<ObroVik.AddIns.xlFindBrokenLinks.LinkItem>)pane.GetType().GetField("references", Flags).GetValue(pane);
        var picture = new System.Drawing.Bitmap(pane.tree.Width, pane.tree.Height);
        pane.tree.DrawToBitmap(picture, new System.Drawing.Rectangle(0, 0, picture.Width, picture.Height));
        var rows = new List<(string Cell, int Y)>();
        drawn = "";
        for (int y = 0; y < picture.Height; y++)
        {
            var node = pane.tree.HitTest(new System.Drawing.Point(0, y)).Node;
            if (node == null || node.Level != 1 || node == pane.tree.HitTest(new System.Drawing.Point(0, y - 1)).Node)
                continue;
            rows.Add((references[(int)node.Tag].CellAddress.Replace("$", ""), y));
            drawn += " " + rows.Last().Cell + (picture.GetPixel(pane.tree.Columns[0].Width - 1, y + 2).ToArgb() == System.Drawing.Color.FromArgb(0xFF, 0xE1, 0xD9).ToArgb() ? "*" : "");
        }
        return rows;
    }

    /// <summary>Right-clicks the link in the cell's row as the user does and clicks Open source if the menu has it enabled; says whether it had.</summary>
    static bool OpenSource(ObroVik.AddIns.xlFindBrokenLinks.ADXExcelTaskPane1 pane, string cell)
    {
        pane.tree.GetType().GetMethod("OnMouseDown", Flags).Invoke(pane.tree, new object[] {
            new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, 1, Rows(pane, out _).First(r => r.Cell == cell).Y + 2, 0) });
        var item = (System.Windows.Forms.ToolStripMenuItem)pane.GetType().GetField("menuOpenSource", Flags).GetValue(pane);
        bool enabled = item.Enabled;
        item.PerformClick();
        ((System.Windows.Forms.ToolStripDropDown)pane.GetType().GetField("contextMenu", Flags).GetValue(pane)).Close();
        return enabled;
    }

    // The pane's own scan, then Find again on the same book, on a book without links, on the first book again and, with "Show broken
    // links only" ticked, on a book whose links all work. After the first scan: the tree's tint, the links in view with the box ticked
    // and Open source on a broken and on a working reference.
    [Fact]
    public void FindsReferencesAndHyperlinks_MarksTheBrokenOnes()
    {
        var scans = Scan((book, dir) =>
        {
            var other = new Microsoft.Office.Interop.Excel.ApplicationClass().Workbooks.Add(System.Type.Missing);
            ((Microsoft.Office.Interop.Excel._Worksheet)other.Worksheets[1]).Name = "Data";
            other.SaveAs(dir + "there.xlsx");
            System.IO.File.WriteAllText(dir + "there.txt", "x");
            Set(book, 1, "A1", "='" + dir + "[there.xlsx]Data'!B2*2");
            Set(book, 1, "A2", "='" + dir + "[there.xlsx]Nope'!B2");
            Set(book, 1, "A3", "='" + dir + "[gone.xlsx]Data'!B2");
            Set(book, 1, "A4", "='" + dir + "gone" + System.IO.Path.DirectorySeparatorChar + "[there.xlsx]Data'!B2");
            var sheet = (Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets[1];
            sheet.Hyperlinks.Add(sheet.get_Range("A5", System.Type.Missing), dir + "there.txt");
            sheet.Hyperlinks.Add(sheet.get_Range("A6", System.Type.Missing), dir + "missing.txt");
            sheet.Hyperlinks.Add(sheet.get_Range("A7", System.Type.Missing), null, "Sheet1!C1");
            sheet.Hyperlinks.Add(sheet.get_Range("A8", System.Type.Missing), null, "Nowhere!C1");
            ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets.Add(System.Type.Missing, sheet, System.Type.Missing, System.Type.Missing)).Name = "Two";
            Set(book, 2, "B1", "='" + dir + "[there.xlsx]Data'!A1");
            var working = book.Application.Workbooks.Add(System.Type.Missing);
            Set(working, 1, "A1", "='" + dir + "[there.xlsx]Data'!B2");
            ((Microsoft.Office.Interop.Excel._Worksheet)working.Worksheets[1]).Hyperlinks.Add(((Microsoft.Office.Interop.Excel._Worksheet)working.Worksheets[1]).get_Range("A2", System.Type.Missing), dir + "there.txt");
            book.Activate();
        }, (scan, pane) =>
        {
            var box = (System.Windows.Forms.CheckBox)pane.GetType().GetField("checkBoxEditBrokenOnly", Flags).GetValue(pane);
            if (scan != 0)
            {
                box.Checked = scan == 3; // ticked for the last scan only
                return null;
            }
            Rows(pane, out string drawn);
            box.Checked = true;
            Rows(pane, out string brokenOnly);
            box.Checked = false;
            string opened = OpenSource(pane, "A2") + " " + OpenSource(pane, "A1");
            var excel = (Microsoft.Office.Interop.Excel._Application)pane.ExcelAppObj;
            return drawn + ";" + brokenOnly + "; " + opened + " " + excel.ActiveWorkbook.Name + " " + ((Microsoft.Office.Interop.Excel._Worksheet)excel.ActiveSheet).Name
                + "!" + ((Microsoft.Office.Interop.Excel.Range)excel.Selection).get_Address(System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
        }, 0, 1, 0, 2);
        const string links = "Sheet1 A5 xlLinkToFile Valid, Sheet1 A6 xlLinkToFile WrongFile, Sheet1 A7 xlLinkToCell Valid, Sheet1 A8 xlLinkToCell WrongSheet, " +
            "Sheet1 A1 xlReference Valid, Sheet1 A2 xlReference WrongSheet, Sheet1 A3 xlReference WrongFile, Sheet1 A4 xlReference WrongDir, Two B1 xlReference Valid";
        Assert.Equal(new[] { links, " A5 A6* A7 A8* A1 A2* A3* A4* B1; A6* A8* A2* A3* A4*; False True there.xlsx Data!$B$2", links, "not found", links, ObroVik.AddIns.xlFindBrokenLinks.Localization.messages.msgNotFoundBrokenLinks }, scans);
    }

    [Fact]
    public void NoLinks_FindsNothingAndSaysSo()
    {
        Assert.Equal(new[] { "not found" }, Scan((book, dir) => Set(book, 1, "A1", "plain"), null));
    }
}

// Split Workbook: after the licence check the button's wizard fills the shared ActionProcess (the sheets to split,
// the folder, how to save) and runs it; here the two-sheet workbook is split as its Select Sheets tab sets it up.
public class SplitWorkbookTests
{
    const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

    static Microsoft.Office.Interop.Excel.Workbook Book()
    {
        var app = new Microsoft.Office.Interop.Excel.ApplicationClass();
        ObroVik.AddIns.XL.adxExcelUtils.Initialize(app, null, null);
        var book = app.Workbooks.Add(System.Type.Missing);
        ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets.Add(System.Type.Missing, book.Worksheets[1], System.Type.Missing, System.Type.Missing)).Name = "Two";
        ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets[1]).get_Range("A1", System.Type.Missing).Value2 = "one";
        ((Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets[2]).get_Range("B2", System.Type.Missing).Value2 = "two";
        return book;
    }

    [Fact]
    public void SplitsEachSheetIntoItsOwnFile_AutoRenamesAnExistingOne()
    {
        var book = Book();
        var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "splitwb" + System.Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(dir);
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "Two.xlsx"), "older");
        var process = ObroVik.AddIns.SplitWorkbook.ActionProcess.Instance;
        process.Initialize(book);
        var books = new List<ObroVik.AddIns.SplitWorkbook.NewBookInfo>();
        foreach (var name in new[] { "Sheet1", "Two" })
        {
            var sheet = new ObroVik.AddIns.SplitWorkbook.NewSheetInfo(name) { Included = true };
            var newBook = new ObroVik.AddIns.SplitWorkbook.NewBookInfo(name) { Included = true };
            newBook.Sheets.Add(sheet);
            books.Add(newBook);
        }
        books[1].SetSaveMode(true);
        process.ActionData.NewBooks = books;
        process.ActionData.TargetFolder = dir + System.IO.Path.DirectorySeparatorChar;
        var error = new ObroVik.AddIns.SplitWorkbook.Wrapper<System.Exception>();
        process.Run(new ObroVik.AddIns.Templates.ProgressValueArgs { DataObj = error });

        Assert.Null(error.Value);
        Assert.Equal(2, process.ActionResult.CreatedWorkbooksCount);
        Assert.Equal("older", System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "Two.xlsx")));
        Assert.StartsWith("Operation completed, 2 workbooks were created.", process.GetFinalMessage(ObroVik.AddIns.SplitWorkbook.SplitScenario.splitByNumber));
        var app = book.Application;
        var one = app.Workbooks.Open(System.IO.Path.Combine(dir, "Sheet1.xlsx"));
        var two = app.Workbooks.Open(System.IO.Path.Combine(dir, "Two_1.xlsx"));
        Assert.Equal(new object[] { 1, "Sheet1", "one", 1, "Two", "two" }, new object[] {
            one.Sheets.Count, ((Microsoft.Office.Interop.Excel._Worksheet)one.Sheets[1]).Name, ((Microsoft.Office.Interop.Excel._Worksheet)one.Sheets[1]).get_Range("A1", System.Type.Missing).Value2,
            two.Sheets.Count, ((Microsoft.Office.Interop.Excel._Worksheet)two.Sheets[1]).Name, ((Microsoft.Office.Interop.Excel._Worksheet)two.Sheets[1]).get_Range("B2", System.Type.Missing).Value2 });
        System.IO.Directory.Delete(dir, true);
    }

    [Fact]
    public void FolderThatIsNotThere_IsRefusedWithAWarning()
    {
        Book();
        string shown = null;
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        timer.Tick += (s, e) =>
        {
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal && f.GetType().GetField("msgbox_text", flags) != null).ToArray())
            {
                shown = (string)f.GetType().GetField("msgbox_text", flags).GetValue(f);
                f.Close();
            }
        };
        timer.Start();
        try { Assert.False(ObroVik.AddIns.SplitWorkbook.Common.CheckFolder(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-folder-splitwb"))); }
        finally { timer.Stop(); }
        Assert.Equal(ObroVik.AddIns.SplitWorkbook.Localization.messages.TabDestination_FolderPathError, shown);
    }

    internal static void Pump()
    {
        for (int i = 0; i < 30; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(20); }
    }

    // The wizard as the button opens it behind the licence check, walked as a user does: Start, no sheet ticked keeps the
    // step, three of four sheets ticked, Destination shows the default folder, the arrow keys go through the folders chosen
    // before, Browse takes a folder, Finish; the run then writes one workbook per ticked sheet.
    [Fact]
    public void WizardWalkedToAFolderFromBrowse_WritesABookPerTickedSheet()
    {
        var excel = ObroVikHost.Program.CreateExcel("a,1");
        var module = new _TalraRen.AddinModule();
        module.ConnectToHost(excel);
        var book = excel.ActiveWorkbook;
        for (int i = 2; i <= 4; i++)
        {
            var ws = (Microsoft.Office.Interop.Excel._Worksheet)book.Worksheets.Add(System.Type.Missing, book.Worksheets[book.Worksheets.Count], System.Type.Missing, System.Type.Missing);
            ws.Name = "S" + i;
            ws.get_Range("B2", System.Type.Missing).Value2 = "v" + i;
        }
        var name = "splitwb" + System.Guid.NewGuid().ToString("N");
        var dir = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), name);
        System.IO.Directory.CreateDirectory(dir);
        // The licence's trial window closes; in the folder dialog (open on the Personal folder) the new folder is picked.
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray())
                if (f is ObroVik.AddIns.Templates.trialForm)
                    f.Close();
                else if (f.Controls.OfType<System.Windows.Forms.TreeView>().Any())
                {
                    var tree = f.Controls.OfType<System.Windows.Forms.TreeView>().Single();
                    tree.SelectedNode.Expand();
                    tree.SelectedNode = tree.SelectedNode.Nodes.Cast<System.Windows.Forms.TreeNode>().Single(n => n.Text == name);
                    f.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "OK").PerformClick();
                }
        };
        timer.Start();
        try
        {
            var options = ObroVik.AddIns.SplitWorkbook.AppOptions.Instance;
            options.Load(ObroVik.AddIns.SplitWorkbook.AddinManager.OptionsKey);
            // The folders chosen before: the one shown, then two more.
            var history = new[] { options.ComboSaveToSettings.Value.Text, System.IO.Path.GetTempPath(), System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) };
            options.ComboSaveToSettings.Value.Items = history;
            options.ComboSaveToSettings.Value.SelectedIndex = 0;
            using (var wizard = new ObroVik.AddIns.SplitWorkbook.SwwWizard(ObroVik.AddIns.SplitWorkbook.AddinManager.Getinstance(), book))
            {
                wizard.Show();
                Pump();
                ((System.Windows.Forms.RadioButton)wizard.ActiveTab.Controls["radioSelectedSheets"]).Checked = true;
                wizard.buttonNext.PerformClick();
                Pump();
                var sheets = ((ObroVik.AddIns.SplitWorkbook.SelectSheetsTab)wizard.ActiveTab).tree.Nodes;
                foreach (var node in sheets)
                    node.Checked = false;
                wizard.buttonNext.PerformClick();
                Pump();
                Assert.IsType<ObroVik.AddIns.SplitWorkbook.SelectSheetsTab>(wizard.ActiveTab);
                for (int i = 0; i < 3; i++)
                    sheets[i].Checked = true;
                Pump();
                wizard.buttonNext.PerformClick();
                Pump();
                var destination = (ObroVik.AddIns.SplitWorkbook.DestinationTab)wizard.ActiveTab;
                var box = (System.Windows.Forms.ComboBox)typeof(ObroVik.AddIns.SplitWorkbook.DestinationTab).GetField("comboSaveTo", Flags).GetValue(destination);
                Assert.Equal(options.ComboSaveToSettings.Value.Text, box.Text);
                // The arrow keys go down the folders chosen before, to the last.
                for (int i = 0; i < 3; i++)
                    typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", Flags).Invoke(box, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Down) });
                Assert.Equal(history[2], box.Text);
                destination.buttonBrowse2.PerformClick();
                Assert.Equal(dir, box.Text);
                // A key typed into the box is refused.
                var key = new System.Windows.Forms.KeyPressEventArgs('x');
                typeof(System.Windows.Forms.Control).GetMethod("OnKeyPress", Flags).Invoke(box, new object[] { key });
                Assert.True(key.Handled);
                wizard.buttonNext.PerformClick();
                Assert.Equal(System.Windows.Forms.DialogResult.OK, wizard.DialogResult);
            }
            var error = new ObroVik.AddIns.SplitWorkbook.Wrapper<System.Exception>();
            ObroVik.AddIns.SplitWorkbook.ActionProcess.Instance.Run(new ObroVik.AddIns.Templates.ProgressValueArgs { DataObj = error });
            Assert.Null(error.Value);
            Assert.Equal(new[] { "S2.xlsx", "S3.xlsx", "Sheet1.xlsx" }, System.IO.Directory.GetFiles(dir).Select(System.IO.Path.GetFileName).OrderBy(f => f));
            var three = excel.Workbooks.Open(System.IO.Path.Combine(dir, "S3.xlsx"));
            Assert.Equal(new object[] { 1, "S3", "v3" }, new object[] { three.Sheets.Count, ((Microsoft.Office.Interop.Excel._Worksheet)three.Sheets[1]).Name,
                ((Microsoft.Office.Interop.Excel._Worksheet)three.Sheets[1]).get_Range("B2", System.Type.Missing).Value2 });
        }
        finally
        {
            timer.Dispose();
            module.Disconnect();
            System.IO.Directory.Delete(dir, true);
        }
    }
}
