using System.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

#if STARTJOINED
// Comments Manager (joins with the module, -p:StartJoined=true): the button's click hands on, behind the licence check,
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
#endif
