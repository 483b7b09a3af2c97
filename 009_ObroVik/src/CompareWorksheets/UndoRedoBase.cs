/*
 * Abstract base for one undo/redo step that touches both compared sides. Each side is stored as a
 * task pane, an AppRange and a row number, and subclasses supply Undo, Redo, SetExcelRegion and
 * the step Type. GetBackupRange maps a row to its copy on a backup worksheet.
 */
namespace CompareWorksheets {
  using ObroVik.AddIns.Common;
  using ObroVik.AddIns.XL;
  using System;
  using System.Runtime.InteropServices;
  using Excel = Microsoft.Office.Interop.Excel;
  
  abstract class UndoRedoBase : IDisposable {
    ITaskPaneBase _pane1;
    AppRange _appRange1;
    int _row1;
    ITaskPaneBase _pane2;
    AppRange _appRange2;
    int _row2;

    public UndoRedoBase(ITaskPaneBase pane1, AppRange appRange1, int row1,
                ITaskPaneBase pane2, AppRange appRange2, int row2) {
      _pane1 = pane1;
      _appRange1 = appRange1;
      _row1 = row1;
      _pane2 = pane2;
      _appRange2 = appRange2;
      _row2 = row2;
    }
    /// <summary>
    /// Reads through the singleton manager's Engine property, which creates the engine if none
    /// exists.
    /// </summary>
    internal bool IsTheSameBook { get { return AddinManager.GetInstance().Engine.IsTheSameBook; } }
    internal ITaskPaneBase Pane1 { get { return _pane1; } }
    internal AppRange AppRange1 { get { return _appRange1; } }
    internal int Row1 { get { return _row1; } }
    internal ITaskPaneBase Pane2 { get { return _pane2; } }
    internal AppRange AppRange2 { get { return _appRange2; } }
    internal abstract UndoRedoType Type { get; }
    protected int Row2 { get { return _row2; } }
    
    internal abstract void Undo();
    internal abstract void Redo();
    internal abstract void SetExcelRegion(ITaskPaneBase activePane, bool collapseToFirstCell = false);
    
    /// <summary>
    /// Returns null when CellsStatus gives a negative position. Position and column are 0-based,
    /// hence the +1 for Excel cells, and a columnCount of 1 or more resizes the start cell to one
    /// row. Example: position 4, column 2, columnCount 3 gives three cells in row 5, columns 3 to
    /// 5. The start cell is released in finally; the caller owns the returned range.
    /// </summary>
    protected virtual Excel.Range GetBackupRange(Excel._Worksheet backupWorksheet, AppRange appRange, int row, int column = 0, int columnCount = -1) {
		Excel.Range r1 = null;
      int backupPos = appRange.CellsStatus.GetRowPosition(row);
        if (backupPos >= 0) {
          if (columnCount >= 1) {
            Excel.Range backupRange = adxWorksheetUtils.GetCells(backupWorksheet, backupPos + 1, column + 1);
            if (backupRange != null) {
              try {
                r1 = backupRange.Resize[1, columnCount] as Excel.Range;
              } finally {
                Marshal.ReleaseComObject(backupRange);
              }
            }
          } else
            r1 = adxWorksheetUtils.GetCells(backupWorksheet, backupPos + 1, column + 1);
        }
      return r1;
    }
    #region IDisposable Members
    /// <summary>
    /// Empty so subclasses can override it to release their own resources.
    /// </summary>
    public virtual void Dispose() {
    }
    #endregion
  }
}
