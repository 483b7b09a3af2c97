using System.Windows.Forms;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools.Column {
  // Column Assistant pane: lists the header of each column of the used range and marks the selected one.
  public class ColumnAssistantPane : ADXExcelTaskPane {
    readonly ListBox list = new ListBox { Dock = DockStyle.Fill };
    public bool localSelection;
    public ColumnAssistantPane() {
      Controls.Add(list);
      // Shown, the pane lists the columns and the module keeps it up to date with the selection (taskColumnAssistantVisible).
      ADXAfterTaskPaneShow += (s, e) => { AddinManager.Getinstance().taskColumnAssistantVisible = true; UpdateColumnAssistant(); };
      ADXAfterTaskPaneHide += (s, e) => AddinManager.Getinstance().taskColumnAssistantVisible = false;
    }
    public bool Active { get { return Visible; } }
    public void ClearContent() { list.Items.Clear(); }
    public void UpdateColumnAssistant() {
      ClearContent();
      Excel.Range sel = (Excel.Range)((Excel.Application)ExcelAppObj).Selection;
      Excel.Range used = sel.Worksheet.UsedRange;
      for (int c = 1; c <= used.Columns.Count; c++)
        list.Items.Add((used.Cells[1, c] as Excel.Range).Text);
      int i = sel.Column - used.Column;
      if (i >= 0 && i < list.Items.Count) list.SelectedIndex = i;
    }
  }
}
