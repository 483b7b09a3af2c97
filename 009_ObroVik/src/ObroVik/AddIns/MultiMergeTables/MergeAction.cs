/*
 * Support types for a merge run: a tree of progress reporters, a snapshot of a sheet's AutoFilter
 * state that can be cleared and restored, a map of visible rows in a table selection, and
 * collected statistics shown in a final dialog. ProgressEvent children forward every text update,
 * value step, absolute position and cancel check to the root, and only the root touches
 * ProgressValueArgs. ActiveFilters captures the sheet's AutoFilter once when it is constructed.
 * Expand clears each captured column filter and Collapse reapplies it, while InitFilter builds the
 * row map that EnableRow later queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.MultiMergeTables
{
  [ComVisible(false)]
  internal class ProgressEvent
  {
    /// <summary>
    /// The root's scale is 100000 units; setting UpdateCount divides maxValue into that many equal
    /// steps.
    /// </summary>
    private int maxValue = 100000, updateCount = 1;

    /// <summary>
    /// Set only on the root; children reach it through owner.
    /// </summary>
    internal ObroVik.AddIns.Templates.ProgressValueArgs pe;
    private ProgressEvent owner;

    /// <summary>
    /// position accumulates only on the root; step is the amount one UpdateValue call adds.
    /// </summary>
    internal double position, step;

    /// <summary>
    /// Root reporter: pushes its scale into the args as MaxValue. step stays 0 until UpdateCount is
    /// set.
    /// </summary>
    internal ProgressEvent(ObroVik.AddIns.Templates.ProgressValueArgs e) {
      pe = e;
      owner = null;

      e.MaxValue = maxValue;
    }

    /// <summary>
    /// A child's whole scale equals one parent step. Example: root UpdateCount 10 gives step 10000,
    /// so the child has maxValue 10000. Child UpdateCount 4 gives step 2500, and four child
    /// UpdateValue calls add 10000 at the root, the same as one root step.
    /// </summary>
    internal ProgressEvent(ProgressEvent owner, int maxValue) {
      this.owner = owner;
      this.maxValue = maxValue;
      this.step = maxValue;
    }

    internal int UpdateCount {
      set {
        updateCount = value;
        // Example: maxValue 100000 with UpdateCount 8 gives step 12500.
        step = maxValue / (double)updateCount;
      }
    }

    /// <summary>
    /// Cancellation is read from the root's args, so every level of the tree sees the same request.
    /// </summary>
    internal bool Cancel {
      get {
        if (owner == null) {
          return pe.Cancel;
        }
        return owner.Cancel;
      }
    }

    internal void UpdateText(string text) {
      if (owner != null) {
        owner.UpdateText(text);
      }
      else {
        pe.Text = text;
      }
    }

    internal void UpdateValue() {
      updateValue(step);
    }

    /// <summary>
    /// A child forwards its own step unchanged, so only the root accumulates. The value is added
    /// only while position is below maxValue, which means the last step can end above it; the
    /// rounded position is then reported.
    /// </summary>
    private void updateValue(double value) {
      if (owner != null) {
        owner.updateValue(value);
      }
      else {
        if (position < maxValue) {
          position += value;
        }
        pe.UpdatePosition((int)System.Math.Round(position));
      }
    }

    /// <summary>
    /// Adds this reporter's step to the position held by the args in pe.
    /// </summary>
    public double GetNextPosition()
    {
      return pe.position + step;
    }

    /// <summary>
    /// Sets an absolute position on the root's args without changing the accumulated position
    /// field.
    /// </summary>
    public void UpdatePosition(double aPosition)
    {
      if (owner != null) {
        owner.UpdatePosition(aPosition);
		} else {
        pe.UpdatePosition((int)System.Math.Round(aPosition));
      }    
    }

    /// <summary>
    /// The child's scale is this reporter's step, rounded to an int.
    /// </summary>
    internal ProgressEvent GetChild() {
      return new ProgressEvent(this, (int)System.Math.Round(step));
    }
  }

  [ComVisible(false)]
  internal class ActiveFilters
  {
    private SheetInfo sheetInfo;
    private MergeTable owner;
    private List<ActiveRangeFilter> items;
    
    /// <summary>
    /// One byte per selected row, 1 meaning visible. filterRows stays null, and filterLength 0,
    /// when no row of the selection is hidden.
    /// </summary>
    private byte[] filterRows;
    private int filterLength, visibleRows;

    internal int VisibleRows
    {
      get { return visibleRows; }
    }

    /// <summary>
    /// Captures the sheet's AutoFilter only when its range intersects the table's Selection. Any
    /// exception while reading it is swallowed and leaves the list empty.
    /// </summary>
    internal ActiveFilters(MergeTable table)
    {
      owner = table;

      sheetInfo = owner.SheetInfo;
      Excel.Worksheet sheet = sheetInfo.Worksheet;

      items = new List<ActiveRangeFilter>();
      if (items.Count <= 0) // empty list
      {
        try
        {
          Excel.AutoFilter range = ((Excel._Worksheet)sheet).AutoFilter;
          if (range != null)
          {
            ActiveRangeFilter filter = getIntersectedFilter(range.Range, false);
            if (filter != null)
            {
              items.Add(filter);
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
          }
        }
        catch (Exception) { }
      }
    }

    internal void Dispose()
    {
      if (items != null)
      {
        foreach (ActiveRangeFilter item in items)
        {
          item.Dispose();
        }
      }
    }

    /// <summary>
    /// Reads the visible cells of the Selection and walks their areas. Example: a selection
    /// starting at row 5 with rowCount 10, whose visible areas are rows 5-7 and 10-14, gives the
    /// map [1,1,1,0,0,1,1,1,1,1] and visibleRows 8.
    /// </summary>
    internal void InitFilter()
    {
      filterRows = null;
      filterLength = 0;
      visibleRows = 0;

      ExcelHelper.GetSpecialCells(owner.Selection, Excel.XlCellType.xlCellTypeVisible, (range) =>
      {
        ExcelHelper.GetMetric(owner.Selection, (row, col, rowCount, colCount) =>
        {
          Excel.Areas areasRange = range.Areas;
          if (areasRange != null)
          {
            ExcelHelperLocal.EnumAreas(areasRange, (area, index) =>
            {
              bool result = true;
              ExcelHelper.GetMetric(area, (arow, acol, arowCount, acolCount) =>
              {
                // The map can only be created while the area with index 1 is handled.
                if (filterRows == null && index == 1)
                {
                  // A single visible area that spans every selected row means nothing is hidden,
                  // so no map is needed and the callback reports false.
                  if (areasRange.Count > 1 || rowCount > arowCount)
                  {
                    filterRows = new byte[filterLength = rowCount];
                  }
                }
                if (filterRows != null)
                {
                  // shift converts a sheet row into an offset within the selection.
                  int shift = arow - row;
                  for (int i = 0; i < arowCount; i++)
                  {
                    filterRows[i + shift] = 1;
                    visibleRows++;
                  }
                }
                else
                {
                  result = false;
                }
              });
              return result;
            });
            // Without a map, every selected row counts as visible.
            if (filterRows == null)
            {
              visibleRows = rowCount;
            }
          }
          System.Runtime.InteropServices.Marshal.ReleaseComObject(areasRange);
        });
      });
    }

    /// <summary>
    /// Removes each captured column filter so that all rows show. Collapse puts the saved criteria
    /// back.
    /// </summary>
    internal void Expand()
    {
      if (items != null)
      {
        foreach (ActiveRangeFilter item in items)
        {
          item.Set(false);
        }
      }
    }

    internal void Collapse()
    {
      if (items != null)
      {
        foreach (ActiveRangeFilter item in items)
        {
          item.Set(true);
        }
      }
    }

    /// <summary>
    /// rowID is 1-based; header rows shift it into selection coordinates. A row counts as enabled
    /// when there is no map or the row falls outside it. Example: headerRows 1 and rowID 3 checks
    /// filterRows[3].
    /// </summary>
    internal bool EnableRow(int rowID, int headerRows)
    {
      if (headerRows > 0)
      {
        rowID += headerRows;
      }
      return filterLength <= 0 || rowID > filterLength || rowID <= 0 || filterRows[rowID - 1] > 0;
    }

    /// <summary>
    /// Returns a filter only when the range overlaps the table selection, selecting the range first
    /// if asked. The passed range is released whenever it is non-null, so callers must not use it
    /// afterwards.
    /// </summary>
    private ActiveRangeFilter getIntersectedFilter(Excel.Range range, bool needSelect = true)
    {
      ActiveRangeFilter res = null;
      if (range != null)
      {
        if (ExcelHelper.IsIntersected(range, owner.Selection))
        {
          if (needSelect)
          {
            range.Select();
          }
          res = new ActiveRangeFilter(sheetInfo.Worksheet, range);
        }
        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
      }
      return res;
    }
  }

  [ComVisible(false)]
  internal class ActiveRangeFilter
  {
    private Excel.Range range;
    private List<ActiveColumnFilter> filters;

    /// <summary>
    /// Resolves the filter range again from its local address for use in Set, then records an
    /// ActiveColumnFilter for each filter that EnumFilters reports, together with its id.
    /// </summary>
    internal ActiveRangeFilter(Excel._Worksheet sheet, Excel.Range filterRange)
    {
      Excel._Application appInstance = ActionProcess.Instance.ExcelApp;
      range = ExcelHelper.GetRangeByAddress(appInstance, sheet, ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(filterRange), null);

      filters = new List<ActiveColumnFilter>();

      ExcelHelper.EnumFilters(sheet, (filter, id) =>
      {
        filters.Add(new ActiveColumnFilter(filter, id));
      });
    }

    internal void Set(bool apply)
    {
      filters.ForEach(f => { f.Set(range, apply); });
    }

    internal void Dispose()
    {
      if (range != null)
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
      }
      range = null;
    }
  }

  [ComVisible(false)]
  internal class ActiveColumnFilter
  {
    internal int ID { get; private set; }
    internal bool Active { get; private set; }
    internal bool On { get; private set; }
    internal Object Criteria1 { get; private set; }
    internal Object Criteria2 { get; private set; }
    internal Excel.XlAutoFilterOperator Operator { get; private set; }

    /// <summary>
    /// Criteria stay Type.Missing for inactive filters or when reading them throws. The Operator
    /// falls back to xlAnd when the filter reports 0. For cell-colour filters, the Interior's Color
    /// value is stored in place of the criteria object.
    /// </summary>
    internal ActiveColumnFilter(Excel.Filter filter, int id)
    {
      ID = id;
      On = filter.On;
      Criteria1 = Type.Missing;
      Criteria2 = Type.Missing;
      // Active mirrors On. Only active filters record criteria, and only they are later reapplied
      // or cleared.
      if ((Active = On))
      {
        Operator = Excel.XlAutoFilterOperator.xlAnd;
        if (filter.Operator != 0)
        {
          Operator = filter.Operator;
        }
        try
        {
          if (Operator == Excel.XlAutoFilterOperator.xlFilterCellColor)
          {
            var color = filter.Criteria1 as Excel.Interior;
            if (color != null)
            {
              Criteria1 = color.Color;
            }
          }
          else
          {
            Criteria1 = filter.Criteria1;
          }
        }
        catch (Exception)
        {
          Criteria1 = Type.Missing;
        }
        try
        {
          Criteria2 = filter.Criteria2;
        }
        catch (Exception)
        {
          Criteria2 = Type.Missing;
        }
      }
    }

    /// <summary>
    /// Inactive filters are left alone in both directions. Clearing passes missing criteria for
    /// this field id.
    /// </summary>
    internal void Set(Excel.Range range, bool apply)
    {
      if (Active)
      {
        if (apply)
        {
          range.AutoFilter(ID, Criteria1, Operator, Criteria2, Type.Missing);
        }
        else
        {
          range.AutoFilter(ID, Type.Missing, Excel.XlAutoFilterOperator.xlAnd, Type.Missing, Type.Missing);
        }
      }
    }
  }

  [ComVisible(false)]
  internal class MergeStatistic
  {
    internal int TotalRows;
    internal int MatchingRows;
    internal int UpdatedColumns;
    internal int AddedColumns;
    internal int AddedRows;
    internal List<String> NonMatchingColumns;
    internal List<String> Errors;
    internal List<String> Log;
    internal List<String> IterationIssues;
    internal List<String> AllIssues;

    internal bool EnableReport = true;

    internal MergeStatistic() {
      Log = new List<String>();
      IterationIssues = new List<String>();
      NonMatchingColumns = new List<string>();
      Errors = new System.Collections.Generic.List<string>();      
      AllIssues = new System.Collections.Generic.List<string>();

        EnableReport = true;
      }
    
    private string CurrentTime { get { return DateTime.Now.ToString() + ": "; } }
    private string NewLine { get { return Environment.NewLine; } }

    /// <summary>
    /// Clears only earlier log lines. Errors, the issue lists and the counters keep their values.
    /// </summary>
    internal void StartLog(string scenarioName) {
        Log.Clear();
        Log.Add(CurrentTime);
        Log.Add("Start " + scenarioName);
    }    

    /// <summary>
    /// Adds two blank lines and a timestamp as a separator, then the master and lookup sheet and
    /// workbook names, and starts a fresh issue list for this iteration.
    /// </summary>
    internal void StartIteration(MergeTable MasterTable, MergeTable LookupTable) {
      Log.Add(string.Empty);
      Log.Add(string.Empty);
      Log.Add(CurrentTime);
      Log.Add(string.Format(Localization.messages.statisticMasterTable, MasterTable.SheetInfo.SheetName, MasterTable.SheetInfo.BookInfo.FullName));
      Log.Add(string.Format(Localization.messages.statisticLokupTable, LookupTable.SheetInfo.SheetName, LookupTable.SheetInfo.BookInfo.FullName));
      IterationIssues.Clear();
    }

    /// <summary>
    /// Logs either a success line or the iteration's tab-indented issues, then clears the issues
    /// for the next iteration.
    /// </summary>
    internal void EndIteration() {
      if (IterationIssues.Count == 0) {
        Log.Add(string.Empty);
        Log.Add("\t" + Localization.messages.statisticOperationSuccessfullyCompleted);
        }
        else
        {
        Log.Add(string.Empty);
        Log.Add("\t" + Localization.messages.statisticTheIssueOccurred);
        Log.AddRange(IterationIssues);
        }
      IterationIssues.Clear();
    }

    internal void AddLogMessage(string msg) {
      Log.Add(msg);
    }

    /// <summary>
    /// Each issue goes to both lists: tab-indented for the current iteration and plain in AllIssues
    /// for the whole run.
    /// </summary>
    internal void AddIterationIssue(string msg) {
      IterationIssues.Add("\t" + msg);
      AllIssues.Add(msg);
    }

    internal void AddNotOpenedWorkbook(string bookName) {
      AddIterationIssue(string.Format(Localization.messages.statisticWorkbookNotFoundOrNotBeOpened, bookName));
    }

    internal void AddNotOpenedWorksheet(string bookName, string sheetName) {
      AddIterationIssue(string.Format(Localization.messages.statisticWorksheetNotFound, sheetName, bookName));
    }

    internal void AddCanNotCreateBackup(string bookName, string sheetName) {
      AddIterationIssue(string.Format(Localization.messages.msgCanNotCreateBackup, sheetName, bookName));
    }

    /// <summary>
    /// Writes to the Errors list of ActionProcess.Instance.Statistic, not to this instance's own
    /// fields.
    /// </summary>
    internal void AddMainLookupTablesMustBeInDifferentSheetsError(MergeTable MasterTable, MergeTable LookupTable) {
      ActionProcess.Instance.Statistic.Errors.Add(Localization.messages.statisticMainLookupTablesMustBeInDifferentSheetsError);
      ActionProcess.Instance.Statistic.Errors.Add(string.Format(Localization.messages.statisticMasterTable, MasterTable.SheetInfo.SheetName, MasterTable.SheetInfo.BookInfo.FullName));
      ActionProcess.Instance.Statistic.Errors.Add(string.Format(Localization.messages.statisticLokupTable, LookupTable.SheetInfo.SheetName, LookupTable.SheetInfo.BookInfo.FullName));
    }

    /// <summary>
    /// Builds one text from the log lines, an Errors section and the non-matching column names. The
    /// result heading is added only when earlier text exists. The processed-row line is always
    /// added; the updated, added-column and added-row lines appear only for counts above 0. A count
    /// of exactly 1 picks the singular message, and each message receives the count and a newline.
    /// </summary>
    internal void Show() {
      string statistic = string.Empty;
      for (int i = 0; i < Log.Count; i++) {
        statistic += string.Format("{0}{1}", Log[i], NewLine);
      }
      if (statistic.Length > 0) {
        statistic += NewLine;
      }

      if (Errors.Count > 0) {
        statistic += string.Format("Errors:") + NewLine + NewLine;
      }
      for (int i = 0; i < Errors.Count; i++) {
        statistic += string.Format("{0}{1}", Errors[i], NewLine);
      }
      if (statistic.Length > 0) {
        statistic += NewLine;
      }

      for(int i = 0; i < NonMatchingColumns.Count; i++) {
        statistic += string.Format("{0}{1}", NonMatchingColumns[i], NewLine);
      }


      if (statistic.Length > 0) {
        statistic += NewLine;
        statistic += "Multiple Merge result:" + NewLine;
        statistic += "---------------------" + NewLine;
      }
      if (MatchingRows == 1) {
        statistic += string.Format(Localization.messages.msgProcessedRowWithoutTotal, MatchingRows, NewLine);
      }
      else {
        statistic += string.Format(Localization.messages.msgProcessedRowsWithoutTotal, MatchingRows, NewLine);
      }
      if (UpdatedColumns > 0) {
        if (UpdatedColumns == 1) {
          statistic += string.Format(Localization.messages.msgUpdatedColumn, UpdatedColumns, NewLine);
        }
        else {
          statistic += string.Format(Localization.messages.msgUpdatedColumns, UpdatedColumns, NewLine);
        }
      }
      if (AddedColumns > 0) {
        if (AddedColumns == 1) {
          statistic += string.Format(Localization.messages.msgAddedColumn, AddedColumns, NewLine);
        }
        else {
          statistic += string.Format(Localization.messages.msgAddedColumns, AddedColumns, NewLine);
        }
      }
      if (AddedRows > 0) {
        if (AddedRows == 1) {
          statistic += string.Format(Localization.messages.msgAddedNewRow, AddedRows, NewLine);
        }
        else {
          statistic += string.Format(Localization.messages.msgAddedNewRows, AddedRows, NewLine);
        }
      }

      var fd = AddinManager.Instance.FinalDialog;
      var hWnd = ObroVik.AddIns.XL.adxExcelUtils.GetActiveWindowHandle(ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp);
      // Falls back to the Win32 active window when no Excel window handle is returned.
      if (hWnd == IntPtr.Zero)
      hWnd = ObroVik.NativeMethods.WinAPI.GetActiveWindow();
      fd.SetIssues(statistic);
      fd.ShowDialogEx(hWnd, false);
    }
  }

  [ComVisible(false)]
  internal class ActionData
  {
    public List<WorkbookInfo> SourceBooks;

    public ActionData()
    {
      SourceBooks = new System.Collections.Generic.List<WorkbookInfo>();
    }

    /// <summary>
    /// Empties the list but keeps the same list instance.
    /// </summary>
    public void Clear()
    {
      if (SourceBooks != null)
      {
        SourceBooks.Clear();
      }
    }

    public void PrepareColumns(ref int countEmptyColumnNames)
    {
    }

    public void ResetColumns()
    {
    }
  }

  /// <summary>
  /// A mutable box around one value; every holder of the same reference sees the same Value.
  /// </summary>
  [ComVisible(false)]
  internal class Wrapper<T>
  {
    internal T Value { get; set; }
  }
}
