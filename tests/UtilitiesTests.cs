using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Comments Manager (joins with the module): the button's click hands on, behind the licence check,
// to startForm, which shows CommentsManagerTaskPane; its controls list the sheet's comments and edit the active cell's one.
[Collection("Serial")]
public class CommentsManagerTests
{
    static ObroVik.AddIns.xlCommentsManager.MainControls OpenPane(params string[] comments)
    {
        var excel = ObroVikHost.Program.CreateExcel("");
        ObroVik.AddIns.XL.adxExcelUtils.Initialize(excel, null, null);
        var sheet = (Excel._Worksheet)excel.ActiveSheet;
        // Arguments come in pairs, address then text. An odd count throws IndexOutOfRangeException
        // on the missing text.
        for (int i = 0; i < comments.Length; i += 2)
            sheet.get_Range(comments[i], System.Type.Missing).AddComment(comments[i + 1]);
        // As startForm does once the licence check lets it (the stand-in refuses).
        var pane = new ObroVik.AddIns.xlCommentsManager.CommentsManagerTaskPane();
        pane.ShowPane();
        return pane.mainControls;
    }

    static string[] Listed(ObroVik.AddIns.xlCommentsManager.MainControls c) => c.listComments.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();

    static Excel.Range Cell(string a) => ((Excel._Worksheet)ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveSheet).get_Range(a, System.Type.Missing);

    [Fact]
    public void ListsTheSheetsComments_TextTypedForACellWithoutOneAddsIt_DeleteRemovesIt()
    {
        var controls = OpenPane("B2", "second", "A1", "first");
        // B2 was added before A1, so the A1, B2 order shows the list does not follow the order of
        // adding.
        Assert.Equal(new[] { "A1 first", "B2 second" }, Listed(controls));

        Cell("C3").Select();
        controls.ExcelSelectionChange();
        // C3 has no comment yet, so there is nothing to delete.
        Assert.False(controls.buttonDelete.Enabled);
        controls.textEditor.Text = "third";
        // Leaving the pane writes the typed text to the active cell as a new comment.
        controls.PaneFocusLeave();
        Assert.Equal("third", Cell("C3").Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
        Assert.Equal(3, Listed(controls).Length);

        Cell("A1").Select();
        controls.ExcelSelectionChange();
        Assert.Equal("first", controls.textEditor.Text);
        controls.buttonDelete.PerformClick();
        Assert.Null(Cell("A1").Comment);
        Assert.Equal(new[] { "B2 second", "C3 third" }, Listed(controls));
    }

    [Fact]
    public void SheetWithoutComments_ListsNothing_EmptyTextAddsNoComment()
    {
        var controls = OpenPane();
        Assert.Empty(Listed(controls));
        Assert.False(controls.buttonDelete.Enabled);
        // With an empty editor, leaving the pane adds no comment.
        controls.PaneFocusLeave();
        Assert.Null(Cell("A1").Comment);
    }
}

// Card View: the button's run hands on, behind the licence check, to showWizard: CardViewWizard (range and options), then CardView.Execute.
[Collection("Serial")]
public class CardViewTests
{
    static ObroVik.AddIns.xlCardView.CardViewWizard Wizard(string rows, string select)
    {
        var excel = ObroVikHost.Program.CreateExcel(rows);
        ObroVik.AddIns.XL.adxExcelUtils.Initialize(excel, null, null);
        ((Excel._Worksheet)excel.ActiveSheet).get_Range(select, System.Type.Missing).Select();
        var o = ObroVik.AddIns.xlCardView.Options.Instance;
        // Options.Instance outlives a single test, so every option the layout depends on is set
        // here.
        o.AddHeader = o.RowSeparator = o.ColumnSeparator = true;
        o.ColumnsCount = 2;
        return new ObroVik.AddIns.xlCardView.CardViewWizard(new ObroVik.AddIns.xlCardView.CardView());
    }

    static object At(Excel._Worksheet s, string a) => s.get_Range(a, System.Type.Missing).Value2;

    [Fact]
    public void EachRecordBecomesACard_TwoCardsARow_SeparatorsBetween()
    {
        var wizard = Wizard("Name,Age;Ann,30;Bob,41;Cid,52", "A1:B4");
        wizard.Accept();
        Assert.Equal(System.Windows.Forms.DialogResult.OK, wizard.DialogResult);
        var view = new ObroVik.AddIns.xlCardView.CardView();
        view.Execute(wizard.SelectRangeControllerItem);
        var s = view.Result;
        // Two cards a row, each two columns wide and one row per field. The first record fills
        // A1:B2, the second D1:E2, and the third starts a new row at A4:B5. Column C and row 3 are
        // the separators.
        Assert.Equal(new object[] { "Name", "Ann", "Age", 30.0 }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        Assert.Equal(new object[] { "Name", "Bob", 41.0 }, new[] { At(s, "D1"), At(s, "E1"), At(s, "E2") });
        Assert.Equal(new object[] { "Name", "Cid", 52.0 }, new[] { At(s, "A4"), At(s, "B4"), At(s, "B5") });
        Assert.Null(At(s, "C1"));
        Assert.Null(At(s, "A3"));
    }

    // A hidden record gets no card; the records after it still do.
    [Fact]
    public void AHiddenRowIsLeftOut_TheRecordsAfterItStillBecomeCards()
    {
        var wizard = Wizard("Name,Age;Ann,30;Bob,41;Cid,52;Dan,63", "A1:B5");
        ((Excel._Worksheet)ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveSheet).get_Range("A3", System.Type.Missing).EntireRow.Hidden = true;
        wizard.Accept();
        var view = new ObroVik.AddIns.xlCardView.CardView();
        view.Execute(wizard.SelectRangeControllerItem);
        var s = view.Result;
        // With row 3 hidden, the third record takes the second slot (D1:E2) and the fourth the
        // third slot (A4:B5). There is no fourth card, so E4 stays empty.
        Assert.Equal(new object[] { "Ann", "Cid", "Dan", 63.0, null }, new[] { At(s, "B1"), At(s, "E1"), At(s, "B4"), At(s, "B5"), At(s, "E4") });
    }

    [Fact]
    public void EmptyRange_KeepsTheWizardOpen()
    {
        var wizard = Wizard("Name,Age;Ann,30", "A1:B2");
        wizard.textRange.Text = "";
        // Both the text box and the controller are emptied, so Accept has no range to take.
        wizard.SelectRangeControllerItem.SetText("", true);
        var shown = "";
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        // Accept blocks in a modal box. The WinForms timer ticks on the UI thread during that
        // loop, records the box's title and closes it.
        timer.Tick += (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToArray()) { shown = f.Text; f.Close(); } };
        timer.Start();
        try { wizard.Accept(); } finally { timer.Stop(); }
        Assert.NotEqual(System.Windows.Forms.DialogResult.OK, wizard.DialogResult);
        Assert.Equal("Card View", shown);
    }
}

// Quick Tools: the Delete Blank and Range Operations buttons hand on, behind the licence check, to DeleteBlankModule.DeleteBlank and RangeOperationsModule.Apply.
[Collection("Serial")]
public class QuickToolsTests
{
    static Excel._Worksheet Sheet(string rows)
    {
        var excel = ObroVikHost.Program.CreateExcel(rows);
        new _TalraRen.AddinModule().ConnectToHost(excel);
        return (Excel._Worksheet)excel.ActiveSheet;
    }

    static object At(Excel._Worksheet s, string a) => s.get_Range(a, System.Type.Missing).Value2;

    [Fact]
    public void DeleteBlank_RemovesTheEmptyRowsThenColumns_ASelectionWithoutAnyDeletesNothing()
    {
        var s = Sheet("a,,b;,,;c,,d");
        var m = new ObroVik.AddIns.xlQuickTools.DeleteBlankModule();
        // Row 2 of A1:C3 is the only empty one. With true it is deleted and the count is 1, which
        // moves c up to A2.
        Assert.Equal(1, m.DeleteBlank(s.get_Range("A1:C3", System.Type.Missing), true, false));
        Assert.Equal(new object[] { "a", "c", null }, new[] { At(s, "A1"), At(s, "A2"), At(s, "A3") });
        // With false the empty column B of A1:C2 goes, which closes a up to b and c up to d.
        Assert.Equal(1, m.DeleteBlank(s.get_Range("A1:C2", System.Type.Missing), false, false));
        Assert.Equal(new object[] { "a", "b", "c", "d" }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        // Nothing in A1:B2 is empty any more, so the count is 0 and the cells stay.
        Assert.Equal(0, m.DeleteBlank(s.get_Range("A1:B2", System.Type.Missing), true, false));
        Assert.Equal("d", At(s, "B2"));
    }

    [Fact]
    public void RangeOperations_ChangeEachNumberOfTheSelection_TextStays()
    {
        var s = Sheet("10,x;4,2");
        var m = new ObroVik.AddIns.xlQuickTools.RangeOperationsModule();
        var r = s.get_Range("A1:B2", System.Type.Missing);
        // Three numbers change and the text in B1 is not counted: 10+5, 4+5, 2+5.
        Assert.Equal(3, m.Apply(r, "+", 5));
        Assert.Equal(new object[] { 15.0, "x", 9.0, 7.0 }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        Assert.Equal(3, m.Apply(r, "*", 2));
        // Multiplying by 2 gives 30, 18, 14. Taking 50 % of each then brings back 15, 9, 7.
        Assert.Equal(3, m.Apply(r, "%", 50));
        Assert.Equal(new object[] { 15.0, "x", 9.0, 7.0 }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        // "-%" takes that percentage off: 200 − 25 % of 200 = 150.
        Assert.Equal(150.0, ObroVik.AddIns.xlQuickTools.RangeOperationsModule.Compute(200, "-%", 25));
    }

    // Convert to value (the button's doTransform): each formula of the selection becomes what it gives, through Excel's Paste Values.
    [Fact]
    public void ConvertToValue_FormulasBecomeWhatTheyGive()
    {
        var s = Sheet("1,2,x");
        s.get_Range("C1", System.Type.Missing).Formula = "=A1+B1";
        s.get_Range("A1:C1", System.Type.Missing).Select();
        // doTransform is private, so reflection calls it. It acts on the selection, here A1:C1.
        typeof(ObroVik.AddIns.xlQuickTools.FormulaToValueModule).GetMethod("doTransform", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ObroVik.AddIns.xlQuickTools.FormulaToValueModule(), null);
        // =A1+B1 with 1 and 2 becomes the constant 3.
        Assert.Equal("3", s.get_Range("C1", System.Type.Missing).Formula);
    }

    // Insert picture into comment (the button's addPictureComment on the picked file): the comment's box takes the picture's size and the picture as its fill.
    [Fact]
    public void PictureComment_TheCommentBoxTakesThePictureAndItsSize()
    {
        var s = Sheet("a");
        var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".png");
        using (var picture = new System.Drawing.Bitmap(40, 30)) picture.Save(file);
        typeof(ObroVik.AddIns.xlQuickTools.PictureCommentsModule).GetMethod("addPictureComment", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ObroVik.AddIns.xlQuickTools.PictureCommentsModule(), new object[] { s.get_Range("A1", System.Type.Missing), file });
        var box = s.get_Range("A1", System.Type.Missing).Comment.Shape;
        // The 40×30 bitmap gives a 40×30 box, with the file as the fill's picture.
        Assert.Equal(new object[] { 40f, 30f, file }, new object[] { box.Width, box.Height, box.Fill.PictureFile });
        System.IO.File.Delete(file);
    }

    // Copy address: the split button and its menu items (past the licence check) copy the selection's address as Excel's AddressLocal gives it.
    [Fact]
    public void CopyAddress_EachItemCopiesTheAddressExcelGives()
    {
        var s = Sheet("a,b");
        s.get_Range("B2:C4,E6", System.Type.Missing).Select();
        var q = ObroVik.AddIns.xlQuickTools.IxneNexModule.ModuleInstance;
        var m = new ObroVik.AddIns.xlQuickTools.SelectAddressToClipboardModule();
        System.Func<object, string> copy = b => { m.OnRibbonButtonClick(b, null, false); return System.Windows.Forms.Clipboard.GetText(); };
        // The four items give the plain, $-absolute, book-and-sheet, and book-and-sheet absolute
        // forms. Each area of a multi-area selection is written out on its own.
        Assert.Equal("B2:C4,E6", copy(q.rsbCopy));
        Assert.Equal("$B$2:$C$4,$E$6", copy(q.rbRelativeReference));
        Assert.Equal("[Book1]Sheet1!B2:C4,[Book1]Sheet1!E6", copy(q.rbFullPath));
        Assert.Equal("[Book1]Sheet1!$B$2:$C$4,[Book1]Sheet1!$E$6", copy(q.rbFullPathAndRelativeReference));
    }

    // Column Assistant: the button shows the pane behind the licence check (ShowTaskPane); it lists the used range's headers, marks the
    // selection's column and follows the selection.
    [Fact]
    public void ColumnAssistant_ListsTheHeadersAndFollowsTheSelection()
    {
        var excel = ObroVikHost.Program.CreateExcel("Name,Phone,City;Ann,11,Rome");
        var module = new _TalraRen.AddinModule();
        module.ConnectToHost(excel);
        var s = (Excel._Worksheet)excel.ActiveSheet;
        s.get_Range("B2", System.Type.Missing).Select();
        var manager = ObroVik.AddIns.xlQuickTools.AddinManager.Getinstance();
        manager.enableTaskPane = true;
        ObroVik.AddIns.Common.XlTaskPanesManager.ShowTaskPane(manager.TaskPaneItem, true);
        var list = (System.Windows.Forms.ListBox)((ObroVik.AddIns.xlQuickTools.Column.ColumnAssistantPane)manager.TaskPaneItem.TaskPaneInstance).Controls[0];
        Assert.Equal(new[] { "Name", "Phone", "City" }, list.Items.Cast<object>().Select(System.Convert.ToString));
        // Indexes are zero based, so column B of the selected B2 is item 1.
        Assert.Equal(1, list.SelectedIndex);
        s.get_Range("C1", System.Type.Missing).Select();
        // Only Excel's selection changed here, so the pane's own following of the selection moves
        // the mark to City.
        Assert.Equal(2, list.SelectedIndex);
        module.Disconnect();
    }
}

// Cross Selection: the toggle hands on, behind the licence check, to showLayout: a WindowContext of the active window (its panes and
// the selection's areas) and the LayoutView that tints the rows and columns of the selection.
[Collection("Serial")]
public class CrossSelectionTests
{
    static ObroVik.AddIns.xlCrossSelection.WindowContext Context(string select)
    {
        var excel = ObroVikHost.Program.CreateExcel("a,b,c;1,2,3;4,5,6");
        new _TalraRen.AddinModule().ConnectToHost(excel);
        ((Excel._Worksheet)excel.ActiveSheet).get_Range(select, System.Type.Missing).Select();
        var context = new ObroVik.AddIns.xlCrossSelection.WindowContext(excel.ActiveWindow);
        // The pane's place on the screen, as UI Automation gives it on Windows.
        context.Panes[0].SetBounds(new System.Drawing.RectangleF(0, 0, 300, 200));
        return context;
    }

    [Fact]
    public void TintsTheSelectedCellsRowAndColumn_NotTheCell()
    {
        var pane = Context("B2").Panes[0];
        var cell = pane.GetSelectedRects().Single();
        using (var view = new ObroVik.AddIns.xlCrossSelection.LayoutView { GetDrawingAreas = draw => draw(pane.Bounds, pane.GetSelectedRects()) })
        {
            // The view takes the pane's 300×200 bounds, so pixel positions in the layer match the
            // pane's coordinates.
            view.SetBounds(0, 0, 300, 200);
            view.UpdateLayer();
            var layer = (System.Drawing.Bitmap)view.BackgroundImage;
            int x = (int)(cell.Left + cell.Width / 2), y = (int)(cell.Top + cell.Height / 2);
            // Alpha is 0 at the cell's centre, 80 on its row at x 290 and on its column at y 190,
            // and 0 at (290, 190), which lies on neither.
            Assert.Equal(new[] { 0, 80, 80, 0 }, new[] { layer.GetPixel(x, y).A, layer.GetPixel(290, y).A, layer.GetPixel(x, 190).A, layer.GetPixel(290, 190).A }.Select(a => (int)a));
        }
    }

    [Theory]
    [InlineData("A1:B2,D3", 2)]
    [InlineData("B:B", 0)]
    [InlineData("2:2", 0)]
    public void EachAreaGetsItsCross_WholeRowsAndColumnsNone(string select, int areas)
    {
        // Two areas give two crosses. A whole column or a whole row gives none.
        Assert.Equal(areas, Context(select).SelectedAreas.Count);
    }
}

// Watermark: the pane's Insert button hands on to the watermark's Insert (WatermarkManager.InsertWatermark), its Clear button to
// WatermarkManager.ClearWatermark; the pane opens behind the licence check.
[Collection("Serial")]
public class WatermarkTests
{
    /// <summary>
    /// Kept so the tests can read the window's view after Sheet returns.
    /// </summary>
    static Excel.Application excel;

    static Excel._Worksheet Sheet(string header)
    {
        excel = ObroVikHost.Program.CreateExcel("a,b;1,2");
        new _TalraRen.AddinModule().ConnectToHost(excel);
        var sheet = (Excel._Worksheet)excel.ActiveSheet;
        sheet.PageSetup.CenterHeader = header;
        return sheet;
    }

    static string Picture(int size)
    {
        var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".png");
        using (var b = new System.Drawing.Bitmap(size, size)) b.Save(file, System.Drawing.Imaging.ImageFormat.Png);
        return file;
    }

    /// <summary>
    /// n copies of "&amp;11" and a line break, the padding the expected header holds before the
    /// picture.
    /// </summary>
    static string Lines(int n) => string.Concat(Enumerable.Repeat("&11\n", n));

    [Fact]
    public void InsertPutsThePictureUnderTheHeadersText_ClearTakesItOut()
    {
        var s = Sheet("Draft");
        var w = new ObroVik.AddIns.xlWatermark.WatermarkPictureFile { FileName = Picture(96) };
        w.Insert();
        // A4 less the margins leaves 243.66 mm; the 19 mm picture is pushed down by (243.66 - 19) / 6.5 / 2 = 17 lines, one of them the text.
        Assert.Equal("Draft" + Lines(16) + "&G", s.PageSetup.CenterHeader);
        Assert.Equal(w.FileName, s.PageSetup.CenterHeaderPicture.Filename);
        Assert.Equal(Microsoft.Office.Core.MsoPictureColorType.msoPictureWatermark, s.PageSetup.CenterHeaderPicture.ColorType);
        Assert.Equal(Excel.XlWindowView.xlPageLayoutView, excel.ActiveWindow.View);
        // Clear takes out the padding and the picture code, leaving the header text, and returns
        // the window to normal view.
        ObroVik.AddIns.xlWatermark.WatermarkManager.ClearWatermark();
        Assert.Equal("Draft", s.PageSetup.CenterHeader);
        Assert.Equal(Excel.XlWindowView.xlNormalView, excel.ActiveWindow.View);
    }

    [Fact]
    public void TextWatermark_IsDrawnIntoAPictureForTheHeader_ThatGoesAfterwards()
    {
        var s = Sheet("");
        new ObroVik.AddIns.xlWatermark.WatermarkText { Text = "DRAFT", Transparency = false }.Insert();
        Assert.EndsWith("&G", s.PageSetup.CenterHeader);
        // The picture drawn from the text is a temporary file that is gone once inserted, though
        // the header keeps its name.
        Assert.False(System.IO.File.Exists(s.PageSetup.CenterHeaderPicture.Filename));
        // Without transparency the picture keeps automatic colouring rather than the watermark
        // colouring.
        Assert.Equal(Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic, s.PageSetup.CenterHeaderPicture.ColorType);
    }

    [Fact]
    public void PictureWithoutAFile_IsNotInserted()
    {
        var s = Sheet("Draft");
        var shown = MessageBoxes.Answering(() => new ObroVik.AddIns.xlWatermark.WatermarkPictureFile().Insert());
        // A picture watermark without a file shows this message and leaves the header as it was.
        Assert.Contains(ObroVik.AddIns.xlWatermark.Localization.messages.PleaseMakeSureAllSettingsIsSet, shown);
        Assert.Equal("Draft", s.PageSetup.CenterHeader);
    }

    /// <summary>
    /// Letter is 8.5 × 11 in. Inches are truncated before converting, so 8 × 25.4 = 203.2 gives 203
    /// and 11 × 25.4 = 279.4 gives 279. A user-defined size gives 0 × 0.
    /// </summary>
    [Theory]
    [InlineData(Excel.XlPaperSize.xlPaperA4, 210, 297)]
    [InlineData(Excel.XlPaperSize.xlPaperLetter, 203, 279)]
    [InlineData(Excel.XlPaperSize.xlPaperUser, 0, 0)]
    public void PaperSizeInMillimetres_InchesTruncated(Excel.XlPaperSize paper, int width, int height)
    {
        Assert.Equal(new System.Drawing.Size(width, height), ObroVik.AddIns.xlWatermark.WatermarkManager.GetPaperSize(paper));
    }
}

// Cell Inspector: the button hands on, behind the licence check, to the inspector's ContentView: the selected cell on every sheet,
// and a value typed for it written to the same cell of every checked sheet.
[Collection("Serial")]
public class CellInspectorTests
{
    static Excel._Workbook Book(params object[] values)
    {
        var excel = ObroVikHost.Program.CreateExcel("");
        new _TalraRen.AddinModule().ConnectToHost(excel);
        var book = (Excel._Workbook)excel.ActiveWorkbook;
        // One sheet per value, each added after the last, so value i lands on sheet i + 1.
        for (int i = 1; i < values.Length; i++) book.Worksheets.Add(System.Type.Missing, book.Worksheets[book.Worksheets.Count], System.Type.Missing, System.Type.Missing);
        for (int i = 0; i < values.Length; i++) ((Excel._Worksheet)book.Worksheets[i + 1]).get_Range("B2", System.Type.Missing).Value2 = values[i];
        ((Excel._Worksheet)book.Worksheets[1]).Activate();
        ((Excel._Worksheet)book.Worksheets[1]).get_Range("B2", System.Type.Missing).Select();
        return book;
    }

    static ObroVik.AddIns.xlCellInspector.ContentView Inspect()
    {
        var view = new ObroVik.AddIns.xlCellInspector.ContentView(true);
        view.UpdateCellAddress();
        typeof(ObroVik.AddIns.xlCellInspector.ContentView).GetMethod("UpdateContentTree", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, null);
        return view;
    }

    static object B2(Excel._Workbook book, int sheet) => ((Excel._Worksheet)book.Worksheets[sheet]).get_Range("B2", System.Type.Missing).Value2;

    [Fact]
    public void ShowsTheCellOnEverySheet_ATypedValueGoesToEveryCheckedSheet_NotToAProtectedOne()
    {
        var book = Book("x", "y", "z");
        ((Excel._Worksheet)book.Worksheets[3]).Protect(System.Type.Missing, System.Type.Missing, true);
        var view = Inspect();
        var sheets = view.treeContent.Nodes[0].Nodes.Cast<ObroVik.AddIns.AdxControls.TableNode>().ToList();
        Assert.Equal(new[] { "x", "y", "z" }, sheets.Select(n => (n.Tag as ObroVik.AddIns.xlCellInspector.CellWrapper).TextFirstCell));
        Assert.True((sheets[2].Tag as ObroVik.AddIns.xlCellInspector.CellWrapper).Protected);
        // commitCheckedNodes is private. "7" is written as the number 7 on sheets 1 and 2, while
        // protected sheet 3 keeps "z".
        typeof(ObroVik.AddIns.xlCellInspector.ContentView).GetMethod("commitCheckedNodes", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { "7" });
        Assert.Equal(new object[] { 7d, 7d, "z" }, new[] { B2(book, 1), B2(book, 2), B2(book, 3) });
    }

    // Pasting the SUM of the inspected cells (its menu item): the range dialog starts on the cell below, OK pastes the SUM there; Cancel ends the paste.
    static string PasteSum(ObroVik.AddIns.xlCellInspector.ContentView view, string button)
    {
        string offered = null;
        var item = new ObroVik.AddIns.AdxControls.ContextMenuItem { Tag = ObroVik.AddIns.xlCellInspector.Consts.AgregateFunctions[0] };
        using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                // Every open range box is answered with the given button, and the address it
                // offered is recorded.
                foreach (var box in System.Windows.Forms.Application.OpenForms.OfType<Excel.StandIn.InputBoxForm>().ToArray())
                {
                    offered = box.Field.Text;
                    box.DialogResult = button == "OK" ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
                }
            };
            timer.Start();
            typeof(ObroVik.AddIns.xlCellInspector.ContentView).GetMethod("onMenuFormulaItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { item, System.EventArgs.Empty });
        }
        return offered;
    }

    [Fact]
    public void PasteSum_TheDialogStartsOnTheCellBelow_OkPastesThere_CancelEnds()
    {
        var book = Book(10d, 20d, 35d);
        var view = Inspect();
        var sheet = (Excel._Worksheet)book.Worksheets[1];
        // 10 + 20 + 35 = 65 lands in B3 of the first sheet, below the inspected B2, which keeps
        // its 10.
        Assert.Equal("Sheet1!$B$3", PasteSum(view, "OK"));
        Assert.Equal(65d, sheet.get_Range("B3", System.Type.Missing).Value2);
        Assert.Equal(10d, B2(book, 1));
        // The next offer is B4, one below the pasted SUM. Cancel leaves it empty.
        Assert.Equal("Sheet1!$B$4", PasteSum(view, "Cancel"));
        Assert.Null(sheet.get_Range("B4", System.Type.Missing).Value2);
    }

    // The range inspector's "results vertically" SUM: each sheet's cell gets its own SUM, a row a sheet. Cancel on the warning that the
    // destination holds data asks for the destination again, and the paste there is still one SUM a sheet.
    [Fact]
    public void PasteSumVertically_CancelOnTheOverwriteWarningAsksAgain_AndPastesASumASheet()
    {
        var book = Book(10d, 20d, 35d);
        var sheet = (Excel._Worksheet)book.Worksheets[1];
        // A value in B3 makes the first destination raise the overwrite warning.
        sheet.get_Range("B3", System.Type.Missing).Value2 = "x";
        // The view sits in its pane, which owns the warning.
        var view = new ObroVik.AddIns.xlCellInspector.ContentView(false) { Parent = new System.Windows.Forms.Form() };
        view.UpdateCellAddress();
        typeof(ObroVik.AddIns.xlCellInspector.ContentView).GetMethod("UpdateContentTree", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, null);
        typeof(ObroVik.AddIns.xlCellInspector.ContentView).GetMethod("onContextMenuItemResultsVertical_DropDownOpened", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, System.EventArgs.Empty });
        // Exactly two answers: B3, which draws the warning, then D5. A third ask would make
        // Dequeue throw inside the tick.
        var destinations = new Queue<string>(new[] { "Sheet1!$B$3", "Sheet1!$D$5" });
        int warnings = 0;
        var item = new ObroVik.AddIns.AdxControls.ContextMenuItem { Tag = ObroVik.AddIns.xlCellInspector.Consts.AgregateFunctions[0] };
        using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (var box in System.Windows.Forms.Application.OpenForms.OfType<Excel.StandIn.InputBoxForm>().ToArray())
                {
                    box.Field.Text = destinations.Dequeue();
                    box.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                // Forms carrying the msgbox_text field are taken as message boxes. Closing one
                // cancels the overwrite.
                foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal && f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null).ToArray())
                {
                    warnings++;
                    f.Close();
                }
            };
            timer.Start();
            typeof(ObroVik.AddIns.xlCellInspector.ContentView).GetMethod("onMenuFormulaItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { item, System.EventArgs.Empty });
        }
        Assert.Equal(1, warnings);
        Assert.Equal("x", sheet.get_Range("B3", System.Type.Missing).Value2);
        // One SUM per sheet, one row each: the single cells 10, 20, 35 land in D5, D6, D7.
        Assert.Equal(new object[] { 10d, 20d, 35d }, new[] { "D5", "D6", "D7" }.Select(a => sheet.get_Range(a, System.Type.Missing).Value2));
    }
}

// Picture to Cells: each menu button hands on, behind the licence check, to Execute, which (after the file dialog) runs Run with the
// chosen files: one picture a cell down the column (Vertically) or along the row (Horizontally).
[Collection("Serial")]
public class PictureToCellsTests
{
    static Excel._Worksheet sheet;

    static ObroVik.AddIns.xlPictureToCells.AddinManager Manager(string select, params string[] files)
    {
        var excel = ObroVikHost.Program.CreateExcel("a,b;1,2");
        var module = new _TalraRen.AddinModule();
        module.ConnectToHost(excel);
        sheet = (Excel._Worksheet)excel.ActiveSheet;
        sheet.get_Range(select, System.Type.Missing).Select();
        // addinManagers and selectedFiles are private. Setting the files here skips the file
        // dialog.
        var list = (List<ObroVik.AddIns.Common.IModule>)typeof(_TalraRen.AddinModule).GetField("addinManagers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
        var manager = list.OfType<ObroVik.AddIns.xlPictureToCells.AddinManager>().Single();
        typeof(ObroVik.AddIns.xlPictureToCells.AddinManager).GetField("selectedFiles", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, files);
        return manager;
    }

    static string Picture(int width, int height)
    {
        var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".png");
        using (var b = new System.Drawing.Bitmap(width, height)) b.Save(file, System.Drawing.Imaging.ImageFormat.Png);
        return file;
    }

    static float[] Place(Excel.Shape s) => new[] { s.Left, s.Top, s.Width, s.Height };

    [Fact]
    public void Vertically_FitToCell_OnePictureACellDown_ScaledToTheCellsHeight_NoPictureSkipped()
    {
        var o = ObroVik.AddIns.xlPictureToCells.Options.Instance;
        o.PasteBy = ObroVik.AddIns.xlPictureToCells.PasteType.Vertically;
        o.FitTo = ObroVik.AddIns.xlPictureToCells.FitType.Cell;
        // Links and backup are off, so only the pictures are placed.
        o.InsertLink = o.CreateBackup = false;
        var text = System.IO.Path.GetTempFileName();
        Manager("A1", Picture(40, 20), text, Picture(30, 30)).Run(new ObroVik.AddIns.Templates.ProgressValueArgs());
        var a1 = sheet.get_Range("A1", System.Type.Missing);
        float h = System.Convert.ToSingle(a1.Height), top2 = System.Convert.ToSingle(sheet.get_Range("A3", System.Type.Missing).Top);
        Assert.Equal(2, sheet.Shapes.Count);
        // The 40×20 picture scaled to the cell height h keeps its 2:1 ratio, giving width 2h.
        Assert.Equal(new[] { 0f, 0f, 2 * h, h }, Place(sheet.Shapes.Item(1)));
        // The text file gets no shape yet still uses row 2, so the 30×30 picture sits at A3, h
        // square.
        Assert.Equal(new[] { 0f, top2, h, h }, Place(sheet.Shapes.Item(2)));
    }

    [Fact]
    public void Horizontally_WithLinks_TheLinksGoIntoANewRowBelow()
    {
        var o = ObroVik.AddIns.xlPictureToCells.Options.Instance;
        o.PasteBy = ObroVik.AddIns.xlPictureToCells.PasteType.Horizontally;
        o.FitTo = ObroVik.AddIns.xlPictureToCells.FitType.Cell;
        o.InsertLink = true;
        o.CreateBackup = false;
        var files = new[] { Picture(20, 10), Picture(10, 10) };
        // InsertLink is reset in finally because Options.Instance carries over to later tests.
        try { Manager("A1", files).Run(new ObroVik.AddIns.Templates.ProgressValueArgs()); } finally { o.InsertLink = false; }
        Assert.Equal(2, sheet.Shapes.Count);
        // The second picture's link sits under it in B2, labelled with its file name.
        Assert.Equal($"=HYPERLINK(\"{files[1]}\",\"{System.IO.Path.GetFileName(files[1])}\")", sheet.get_Range("B2", System.Type.Missing).Formula);
        // The 1 that was in A2 ends up in A4, two rows down.
        Assert.Equal(1.0, sheet.get_Range("A4", System.Type.Missing).Value2);
    }

    [Fact]
    public void Vertically_WithLinks_TheLinksGoIntoANewColumnRightOfTheSelection()
    {
        var o = ObroVik.AddIns.xlPictureToCells.Options.Instance;
        o.PasteBy = ObroVik.AddIns.xlPictureToCells.PasteType.Vertically;
        o.FitTo = ObroVik.AddIns.xlPictureToCells.FitType.Cell;
        o.InsertLink = true;
        o.CreateBackup = false;
        var files = new[] { Picture(20, 10), Picture(10, 10) };
        try { Manager("A1", files).Run(new ObroVik.AddIns.Templates.ProgressValueArgs()); } finally { o.InsertLink = false; }
        Assert.Equal($"=HYPERLINK(\"{files[1]}\",\"{System.IO.Path.GetFileName(files[1])}\")", sheet.get_Range("B2", System.Type.Missing).Formula);
        // Column B's old contents, "b" and 2, move to C to make room for the links.
        Assert.Equal(new object[] { "b", 2.0 }, new[] { sheet.get_Range("C1", System.Type.Missing).Value2, sheet.get_Range("C2", System.Type.Missing).Value2 });
    }
}

// Formula Editor: the button hands on, behind the licence check, to showForm, which shows EditorTaskpane; its editor is a WebView2
// page that needs Windows 10 1903 and Excel 16 build 11629: on this host the pane opens and says that it can't.
[Collection("Serial")]
public class FormulaEditorTests
{
    [Fact]
    public void PaneOpens_AndSaysTheEditorIsNotSupportedHere()
    {
        var excel = ObroVikHost.Program.CreateExcel("=1+2");
        var module = new _TalraRen.AddinModule();
        module.ConnectToHost(excel);
        var manager = ObroVik.AddIns.xlFormulaEditor.AddinManager.Instance;
        ObroVik.AddIns.xlFormulaEditor.EditorTaskpane.visibility = true;
        ObroVik.AddIns.Common.XlTaskPanesManager.ShowTaskPane(manager.TaskPaneItem, true);
        var pane = (ObroVik.AddIns.xlFormulaEditor.EditorTaskpane)manager.TaskPaneItem.TaskPaneInstance;
        Assert.True(pane.Visible);
        // On this host the editor is reported unsupported, and the pane shows its lbNotSupported
        // label instead.
        Assert.False(manager.IsEditorSupported);
        var label = (System.Windows.Forms.Control)typeof(ObroVik.AddIns.xlFormulaEditor.EditorTaskpane).GetField("lbNotSupported", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        Assert.True(label.Visible);
    }
}

static class MessageBoxes
{
    /// <summary>Runs the action and closes the message boxes it shows; returns their texts.</summary>
    public static string Answering(System.Action action)
    {
        var shown = new System.IO.StringWriter();
        // Message boxes are told apart from other forms by a private msgbox_text field, and only
        // those are closed.
        var field = (System.Func<System.Windows.Forms.Form, FieldInfo>)(f => f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance));
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal && field(f) != null).ToArray())
            {
                shown.WriteLine(field(f).GetValue(f));
                f.Close();
            }
        };
        timer.Start();
        // Stopping in finally keeps the timer from closing forms after the action, even when the
        // action throws.
        try { action(); } finally { timer.Stop(); }
        return shown.ToString();
    }
}
