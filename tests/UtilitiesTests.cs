using System.Linq;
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
        Assert.Equal(new[] { "A1 first", "B2 second" }, Listed(controls));

        Cell("C3").Select();
        controls.ExcelSelectionChange();
        Assert.False(controls.buttonDelete.Enabled);
        controls.textEditor.Text = "third";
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
        Assert.Equal(new object[] { "Name", "Ann", "Age", 30.0 }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        Assert.Equal(new object[] { "Name", "Bob", 41.0 }, new[] { At(s, "D1"), At(s, "E1"), At(s, "E2") });
        Assert.Equal(new object[] { "Name", "Cid", 52.0 }, new[] { At(s, "A4"), At(s, "B4"), At(s, "B5") });
        Assert.Null(At(s, "C1"));
        Assert.Null(At(s, "A3"));
    }

    [Fact]
    public void EmptyRange_KeepsTheWizardOpen()
    {
        var wizard = Wizard("Name,Age;Ann,30", "A1:B2");
        wizard.textRange.Text = "";
        wizard.SelectRangeControllerItem.SetText("", true);
        var shown = "";
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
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
        Assert.Equal(1, m.DeleteBlank(s.get_Range("A1:C3", System.Type.Missing), true, false));
        Assert.Equal(new object[] { "a", "c", null }, new[] { At(s, "A1"), At(s, "A2"), At(s, "A3") });
        Assert.Equal(1, m.DeleteBlank(s.get_Range("A1:C2", System.Type.Missing), false, false));
        Assert.Equal(new object[] { "a", "b", "c", "d" }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        Assert.Equal(0, m.DeleteBlank(s.get_Range("A1:B2", System.Type.Missing), true, false));
        Assert.Equal("d", At(s, "B2"));
    }

    [Fact]
    public void RangeOperations_ChangeEachNumberOfTheSelection_TextStays()
    {
        var s = Sheet("10,x;4,2");
        var m = new ObroVik.AddIns.xlQuickTools.RangeOperationsModule();
        var r = s.get_Range("A1:B2", System.Type.Missing);
        Assert.Equal(3, m.Apply(r, "+", 5));
        Assert.Equal(new object[] { 15.0, "x", 9.0, 7.0 }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        Assert.Equal(3, m.Apply(r, "*", 2));
        Assert.Equal(3, m.Apply(r, "%", 50));
        Assert.Equal(new object[] { 15.0, "x", 9.0, 7.0 }, new[] { At(s, "A1"), At(s, "B1"), At(s, "A2"), At(s, "B2") });
        Assert.Equal(150.0, ObroVik.AddIns.xlQuickTools.RangeOperationsModule.Compute(200, "-%", 25));
    }
}
