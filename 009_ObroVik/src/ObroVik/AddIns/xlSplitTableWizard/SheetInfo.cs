/*
 * Tracks one worksheet used by the split-table wizard and wraps a table range on it together with
 * its columns. SheetInfo finds its Excel worksheet by name through its WorkbookInfo when first
 * needed. It holds a selected range and an optional preferred range, stores and restores the
 * user's selection, and can make and later remove a backup copy of the sheet. FillColumnNames
 * reads the header of a range into ColumnInfo items and numbers repeated names. TableWithColumns
 * keeps a SheetInfo and COM references to a selection, a header range and a list object, releasing
 * the old reference when one is replaced, and builds DataColumn items from HeaderData.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.XL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSplitTableWizard
{
  [ComVisible(false)]
  internal class SheetInfo
  {
    /// <summary>
    /// Local address of the selection captured by StoreSelection; it is written once because
    /// StoreSelection does nothing while this is non-empty, and CreateBackupWorksheet reselects it
    /// on the backup copy.
    /// </summary>
    string selectionAddress = String.Empty;
    SelectRangeOptions selectOptions;
    /// <summary>
    /// Cached ProtectContents value; null means it has not been read yet.
    /// </summary>
    bool? isProtected = null;
    /// <summary>
    /// Free row and column counts; these starting values are returned until getMetrics has read the
    /// real sheet.
    /// </summary>
    private int availableRows = 65536;
    private int availableColumns = 256;
    private List<ColumnInfo> rangeColumns = new List<ColumnInfo>();
    internal bool _isMasterTable;
    internal bool _isLookupTable;
    /// <summary>
    /// Reset to true on each SetRangeAddressValid call and set to false there only when force is
    /// true.
    /// </summary>
    public bool RangeIsValid = true;
    /// <summary>
    /// When this returns true, SelectedRange returns the preferred range and CreateWrapper copies
    /// the selected address into it; by default it returns false.
    /// </summary>
    public Func<bool> UsePrefferedRange = () => false;
    /// <summary>
    /// First selection address ever stored; unlike selectionAddress it is used by RestoreSelection.
    /// </summary>
    string restoreAddress;

    bool backupNewBook; // Was a new backup workbook created
    Excel._Worksheet backupSheet; // backup of current sheet

    int appendCount = 0;  // Can add at least this count of empty rows to sheet
    /// <summary>
    /// Becomes true only inside the getMetrics callback, so AvailableRows and AvailableColumns
    /// query the sheet again on every read until that callback has run.
    /// </summary>
    bool updateMetrics = false;

    string sheetName = String.Empty;
    RangeWrapper prefferedRange, selectedRange;
    Excel.Worksheet worksheet;
    internal bool IsFirstActive;
    public readonly WorkbookInfo BookInfo;

    /// <summary>
    /// Makes sure the owning workbook is open before the sheet is used: it opens the book on the
    /// first call, otherwise it has WorkbookInfo refresh its opened worksheets.
    /// </summary>
    public void OpenWorksheet()
    {
      if( !BookInfo.IsOpened )
        BookInfo.Open();
      else
        BookInfo.SetOpenedWorksheets();
      if( !IsOpened ) { }
    }

    /// <summary>
    /// Created on first use with single-area, auto-expand, auto-select and crop-after-select
    /// settings; TableWithColumns builds the same settings for its own options.
    /// </summary>
    internal SelectRangeOptions SelectOptions
    {
      get
      {
        if( selectOptions == null )
        {
          selectOptions = new SelectRangeOptions();
          selectOptions.AllowMultiareas = false;
          selectOptions.AutoDetectHeader = false;
          selectOptions.AutoExpand = true;
          selectOptions.AutoSelect = true;
          selectOptions.CropAfterSelect = true;
          selectOptions.CropOnlyEntireRowOrColumn = false;
          selectOptions.CropUsedDataRange = false;
          selectOptions.ExpandIntoSheetUsedRange = false;
          selectOptions.NullNotIntersectedUsedRange = false;
          selectOptions.OneCell = false;
          selectOptions.OneColumn = false;
          selectOptions.OnlyCurrentSheet = false;
          selectOptions.OnlyCurrentWorkbook = false;
          selectOptions.RangeDialogText = null;
          selectOptions.RangeDialogTitle = null;
          selectOptions.SelectionChangeEventEnabled = true;
        }
        return selectOptions;
      }
    }

    /// <summary>
    /// The sheet is opened and activated first so that Expand works on the live sheet; Expand
    /// changes the wrapper before GetDataRange reads it, and null is returned when there is no
    /// selected range.
    /// </summary>
    public Excel.Range OpenWorksheetExpandAndGetDataRange()
    {
      this.OpenWorksheet();
      this.ActivateWorksheet();

      if( SelectedRange != null )
      {
        SelectedRange.Expand( SelectOptions );
        return SelectedRange.GetDataRange( SelectOptions );
      }
      return null;
    }

    /// <summary>
    /// Goes through the Worksheet getter, so reading this can look the sheet up by name.
    /// </summary>
    public bool IsOpened
    {
      get
      {
        return this.Worksheet != null;
      }
    }

    internal bool IsProtected
    {
      get
      {
        // Any COM failure counts as not protected and leaves the cache empty, so the next read
        // tries again.
        try
        {
          // Read from Excel only once; with no worksheet the cache stays empty and false is
          // returned.
          if( !isProtected.HasValue && worksheet != null )
            isProtected = ((Excel._Worksheet)worksheet).ProtectContents;
          return isProtected.HasValue ? isProtected.Value : false;
        }
        catch
        {
          return false;
        }
      }
    }


    internal bool IsMasterTable
    {
      get
      {
        return _isMasterTable;
      }
      set
      {
        _isMasterTable = value;
      }
    }

    internal bool IsLookupTable
    {
      get
      {
        return _isLookupTable;
      }
      set
      {
        _isLookupTable = value;
      }
    }

    internal void EnableSelection()
    {
      // Selection rules are changed only on protected sheets, where they can stop the user from
      // picking cells.
      if( IsProtected && worksheet != null )
        ((Excel._Worksheet)worksheet).EnableSelection = Excel.XlEnableSelection.xlNoRestrictions;
    }

    internal void StoreSelection( Excel._Application xlApp )
    {
      // Only the first call records anything; the COM selection is released right after its
      // address is read.
      if( String.IsNullOrEmpty( selectionAddress ) )
      {
        Excel.Range range = xlApp.Selection as Excel.Range;
        if( range != null )
        {
          selectionAddress = ExcelHelper.GetAddressLocal( xlApp, range );
          if( String.IsNullOrEmpty( restoreAddress ) )
            restoreAddress = selectionAddress;
          Marshal.ReleaseComObject( range );
        }
      }
    }

    /// <summary>
    /// Reselects the first stored address on this sheet; nothing happens without a stored address
    /// or a resolved worksheet.
    /// </summary>
    internal void RestoreSelection( Excel._Application xlApp )
    {
      if( !String.IsNullOrEmpty( restoreAddress ) && worksheet != null )
      {
        Excel.Range range = null;
        // The stored address follows the application's reference style, so in R1C1 mode
        // ConvertFormulaLocal turns it from R1C1 into A1 before get_Range.
        if( xlApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1 )
          range = ((Excel._Worksheet)worksheet).get_Range( restoreAddress );
        else
          range = ((Excel._Worksheet)worksheet).get_Range( XL.adxExcelUtils.Application.ConvertFormulaLocal(
            restoreAddress, Excel.XlReferenceStyle.xlR1C1, (object)Excel.XlReferenceStyle.xlA1 ) );
 
        if( range != null )
        {
          ExcelHelperLocal.ActivateRange( range );
          Marshal.ReleaseComObject( range );
        }
      }
    }

    /// <summary>
    /// Returns true when BackupWorksheet succeeds; only if it fails does the || show the copy
    /// warning, and then true means the user chose OK to go on without a backup.
    /// </summary>
    internal bool CreateBackupWorksheet( Excel._Application xlApp, Icon icon, string messageCaption )
    {
      return
        adxExcelUtils.BackupWorksheet( (Excel._Worksheet)worksheet, true, (newSheet, newBookCreated) =>
        {
          // RemoveBackup later uses this flag to choose between closing the new workbook and
          // deleting the copied sheet.
          backupNewBook = newBookCreated;
          backupSheet = newSheet as Excel._Worksheet;

          if( !String.IsNullOrEmpty( selectionAddress ) )
          {
            // Restore source sheet selection in the backup then select
            Excel.Range range = null;
            // Same R1C1 to A1 conversion as in RestoreSelection, applied to the selection taken
            // from the source sheet.
            if( xlApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1 )
              range = backupSheet.get_Range( selectionAddress );
            else range = backupSheet.get_Range(
              XL.adxExcelUtils.Application.ConvertFormulaLocal(
                selectionAddress, Excel.XlReferenceStyle.xlR1C1, (object)Excel.XlReferenceStyle.xlA1 ) );
            if( range != null )
            {
              ExcelHelperLocal.ActivateRange( range );
              Marshal.ReleaseComObject( range );
            }
          }
          return false;  // Not skip current sheet
        } ) ||
        Messages.ShowWarning( icon, messages.ErrorCopyWorksheetFormat1, messageCaption, MessageBoxButtons.OKCancel ) == DialogResult.OK;
    }
    /// <summary>
    /// Alerts are turned off so that closing the book unsaved or deleting the sheet does not
    /// prompt; the finally block sets them back to true whatever happens.
    /// </summary>
    internal void RemoveBackup()
    {
      Excel._Application xlApp = adxExcelUtils.Application.excelApp;
      xlApp.DisplayAlerts = false;

      try
      {
        if( backupSheet != null )
        {
          if( backupNewBook )
          {
            Excel._Workbook book = backupSheet.Parent as Excel._Workbook;
            if( book != null )
            {
              // The sheet reference is released and cleared before its workbook is closed without
              // saving.
              Marshal.ReleaseComObject( backupSheet );
              backupSheet = null;
              book.Close( false );
              Marshal.ReleaseComObject( book );
            }
          }
          else
            backupSheet.Delete();
        }
      }
      finally
      {
        xlApp.DisplayAlerts = true;
      }
    }

    /// <summary>
    /// The callback gives total rows and columns plus used counts; for example 1000 rows with 200
    /// used leave 800 available rows.
    /// </summary>
    private void getMetrics()
    {
      if( worksheet != null )
      {
        ExcelHelperLocal.GetSheetMetrics( worksheet, new Action<int,int,int,int>( ( rows, cols, usedRows, usedCols ) =>
            {
              availableRows = rows - usedRows;
              availableColumns = cols - usedCols;
              updateMetrics = true;
            } ) );
      }
    }

    internal int AvailableRows
    {
      get
      {
        if( !updateMetrics )
          getMetrics();
        return availableRows;
      }
      // The setter changes the value but leaves updateMetrics as it is, so if metrics were never
      // loaded the next read queries the sheet again and overwrites it.
      set { availableRows = value; }
    }

    internal int AvailableColumns
    {
      get
      {
        if( !updateMetrics )
          getMetrics();
        return availableColumns;
      }
    }

    public List<ColumnInfo> RangeColumns
    {
      get { return rangeColumns; }
    }

    public RangeWrapper PrefferedRange
    {
      get { return prefferedRange; }
    }

    public RangeWrapper SelectedRange
    {
      get
      {
        // A null delegate counts as false, so the selected range is used.
        if( UsePrefferedRange != null && UsePrefferedRange() )
          return prefferedRange;
        return selectedRange;
      }
    }

    public Excel.Worksheet Worksheet
    {
      get
      {
        // The sheet is looked up by SheetName only while no worksheet is held; a failed lookup
        // gives null and is tried again on the next read, and the Sheets collection is released
        // each time.
        if( worksheet == null && this.BookInfo.Workbook != null )
        {
          Excel.Sheets xlSheets = this.BookInfo.Workbook.Sheets;
          try
          {
            worksheet = xlSheets[SheetName] as Excel.Worksheet;
          }
          catch( Exception ) { worksheet = null; }
          finally { adxUtils.ReleaseComObject( xlSheets ); }
        }
        return worksheet;
      }
      set
      {
        // The old COM object is released before the new one is stored; assigning null releases the
        // current sheet.
        if( worksheet != null )
          Marshal.ReleaseComObject( worksheet );
        worksheet = value;
      }
    }
    public string SheetName
    {
      get
      {
        // Constructors given an empty name fall back to the worksheet's own Name here and cache
        // it.
        if( String.IsNullOrEmpty( sheetName ) && worksheet != null )
          sheetName = ((Excel._Worksheet)worksheet).Name;
        return sheetName;
      }
    }

    public bool CanInsertBlankRow
    {
      get { return appendCount > 0; }
    }

    /// <summary>
    /// Checks the range only when range is null, using GetRange and LaunchConditions; a range
    /// passed in is not checked and RangeIsValid stays true. A Cancel result or a missing range
    /// makes it invalid only when force is true, and exceptions are logged without changing it.
    /// </summary>
    public void SetRangeAddressValid( Excel.Range range, bool force, LaunchConditions.lcKind[] conditions, Icon icon )
    {
      RangeIsValid = true;
      try
      {
        if( range == null )
        {
          range = this.GetRange();
          if( range != null )
          {
            if( LaunchConditions.Check( icon, String.Empty, conditions, range ) == LaunchConditions.CheckResult.Cancel )
            {
              if( force )
                RangeIsValid = false;
            }
            Marshal.ReleaseComObject( range );
          }
          else
          {
            if( force )
              RangeIsValid = false;
          }
        }
      }
      catch( Exception e )
      {
        AddinManager.Logger.AddException( "SetRangeAddressValid()", e );
      }
    }

    /// <summary>
    /// Returns true once the workbook was activated, even if the worksheet could not be resolved;
    /// any exception gives false.
    /// </summary>
    public bool ActivateWorksheet()
    {
      bool result = false;
      if( this.BookInfo != null && this.BookInfo.Workbook != null )
      {
        try
        {
          // Bring the book to Excel front if necessary
          this.BookInfo.Activate();
          if( this.Worksheet != null )
          {
            ((Excel._Worksheet)this.Worksheet).Activate();
          }
          result = true;
        }
        catch( Exception ) { }
      }
      return result;
    }

    /// <summary>
    /// Reads through SelectedRange, so it may return the preferred range; failures give null.
    /// </summary>
    public virtual Excel.Range GetRange()
    {
      try
      {
        RangeWrapper range = SelectedRange;
        if( range != null )
          return range.GetRange();
      }
      catch( Exception ) { }
      return null;
    }

    /// <summary>
    /// Locate overall worksheet's fullAddress and use it
    /// to parse some data like sheetname and bookname
    /// to reconstruct it.
    /// </summary>
    /// <param name="localAddress">Range.LocalAddress</param>
    internal void SetPrefferedRange( string localAddress )
    {
      // An empty address clears the preferred range.
      if( String.IsNullOrEmpty( localAddress ) )
      {
        prefferedRange = null;
        return;
      }

      // Any sheet part before '!' is dropped and replaced by this book and sheet; for example
      // "Other!$A$1:$C$9" with book "B.xlsx" and sheet "S" becomes "'[B.xlsx]S'!$A$1:$C$9".
      int indx = localAddress.IndexOf( '!' );

      string fullAddress = ( "'[" + BookInfo.Name + "]" + SheetName + "'!" ) +
        ( indx >= 0 ? localAddress.Substring( indx + 1 ) : localAddress );

      // An existing wrapper is reused and given the new address.
      if( null == prefferedRange )
        prefferedRange = new RangeWrapper();

      prefferedRange.Set( fullAddress, false );
    }

    internal SheetInfo( WorkbookInfo boolInfo, Excel._Worksheet worksheet )
    {
      this.BookInfo = boolInfo;
      // Goes through the Worksheet setter, so any sheet held before is released.
      Worksheet = worksheet as Excel.Worksheet;
    }
    internal SheetInfo( WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount )
      : this( bookInfo, sheetName )
    {
      SetSelectedRange( bookInfo, sheetName, rangeAddress, headerRowsCount );
    }
    internal SheetInfo( WorkbookInfo bookInfo, string sheetName )
    {
      this.BookInfo = bookInfo;
      // Names are cut to 31 characters and square brackets become parentheses, so the name cannot
      // break the "'[book]sheet'!" addresses built in SetSelectedRange and SetPrefferedRange.
      if( sheetName != null && sheetName.Length > 31 )
        sheetName = sheetName.Substring( 0, 31 );
      if( !String.IsNullOrEmpty( sheetName ) )
        sheetName = sheetName.Replace( "[", "(" ).Replace( "]", ")" );
      this.sheetName = sheetName;
    }
    /// <summary>
    /// Starts with an empty name so SheetName reads it from xlSheet; the field is assigned
    /// directly, so nothing is released.
    /// </summary>
    internal SheetInfo( WorkbookInfo bookInfo, Excel.Worksheet xlSheet, string rangeAddress, int headerRowsCount )
      : this( bookInfo, String.Empty)
    {
      SetSelectedRange( bookInfo, xlSheet.Name, rangeAddress, headerRowsCount );
      this.worksheet = xlSheet;
    }

    /// <summary>
    /// Always replaces the selected wrapper; an empty address defaults to $A$1, so book "B.xlsx"
    /// and sheet "S" give "'[B.xlsx]S'!$A$1".
    /// </summary>
    internal void SetSelectedRange( WorkbookInfo bookInfo, string sheetName, string rangeAddress, int headerRowsCount )
    {
      string newRange = "$A$1";
      string fullRangeAddress = "'[" + bookInfo.Name + "]" + sheetName + "'!" +
        ( String.IsNullOrEmpty( rangeAddress ) ? newRange : rangeAddress );

      selectedRange = new RangeWrapper();
      selectedRange.HeaderRowsCount = headerRowsCount;
      selectedRange.Set( fullRangeAddress, false );
    }

    /// <summary>
    /// Setting Worksheet to null releases the sheet's COM object through the setter.
    /// </summary>
    public void Dispose()
    {
      selectedRange = null;
      this.Worksheet = null;
    }

    /// <summary>
    /// With no selected range, InitData picks a table from the used range; the result is then
    /// copied into the preferred range when UsePrefferedRange returns true.
    /// </summary>
    internal void CreateWrapper()
    {
      if( selectedRange == null )
        InitData(null, true);
      if( selectedRange != null )
      {
        if( UsePrefferedRange != null && UsePrefferedRange() )
          SetPrefferedRange( selectedRange.LocalAddress );
      }
    }

    private static bool hasColumnWithName( List<ColumnInfo> rangeColumns, string name )
    {
      if( rangeColumns == null )
        return false;
      foreach( ColumnInfo col in rangeColumns )
      {
        if( col.ColumnName == name )
          return true;
      }
      return false;
    }

    public static void FillColumnNames( List<ColumnInfo> rangeColumns, Excel.Range range )
    {
      // The list is cleared only when a range is given, so a null range keeps the old columns.
      if( range != null )
      {
        rangeColumns.Clear();
        string sheetlink = ExcelHelper.GetSheetAddress( range );
        int headerRows = 0;
        Excel.Range headerRange = ExcelHelper.GetHeaderRange( range, ref headerRows );
        Excel.Range firstRowRange = null;
        if( headerRange != null )
        {
          ExcelHelper.GetVisibleCells( range, ( visibleRange, mask, visibleRowsCount, visibleColsCount ) =>
          {
            // Position of the first visible data row inside the range; with StartRow 5 and first
            // visible row 7, startCell is 3.
            int startCell = mask.GetFirstVisibleRow( headerRows ) - mask.StartRow + 1;
            firstRowRange = ExcelHelper.GetRow(range, startCell );
            if( null == firstRowRange )
              firstRowRange = ExcelHelper.GetFirstDataRow( range, headerRows );
            
            object[,] firstRowData = ExcelHelper.GetValues( firstRowRange );
            object[,] headerData = ExcelHelper.GetValues( headerRange );
            // A header of several rows is merged into one row by GroupRows, keeping non-empty
            // values.
            if( headerData.GetLength( 0 ) > 1 )
              headerData = ExcelHelper.GroupRows( headerData, (v) => v.ToString() != String.Empty );
            // pos is the sheet column where the range starts and vis counts header columns from 1,
            // as Excel value arrays do, so vis + pos - 1 is the sheet column; pos 3 and vis 2 give
            // column 4.
            int pos = mask.StartColumn;
            int col = 1;
            int vis = 1;
            Dictionary<string, Wrapper<int>> nameIndices = new Dictionary<string, Wrapper<int>>();
            for( int i = 0; i < headerData.GetLength( 1 ); i ++ )
            {              
              // Hidden columns get no ColumnInfo, but vis still advances below so names and
              // addresses stay lined up with sheet columns.
              if( mask.IsColumnVisible( vis + pos - 1 ) )
              {
                string name = String.Empty;
                object v = headerData[1, vis];
                if( v != null )
                  name = v.ToString().Replace("\n", " ").Trim();
                if( !String.IsNullOrEmpty( name ) )
                {
                  string nameOrg = name;
                  // A name already in the list gets a counter per base name: three "Price" headers
                  // become "Price", "Price (1)" and "Price (2)".
                  if( hasColumnWithName( rangeColumns, name ) )
                  {
                    Wrapper<int> value = null;
                    if( !nameIndices.TryGetValue( name, out value ) )
                    {
                      value = new Wrapper<int> { Value = 1 };
                      nameIndices.Add( name, value );
                    }
                    else
                      value.Value++;
                    name = String.Format( "{0} ({1})", nameOrg, value.Value ); 
                  }

                }
                // Columns without a header name are still added, with HaveColumnName false and an
                // address made of the sheet link, "C" and the sheet column number.
                ColumnInfo columnInfo = new ColumnInfo( name ) { HaveColumnName = !String.IsNullOrEmpty( name ), Address = sheetlink + "C" + (vis + pos - 1).ToString() };
                // The cell's text is used first and the raw value from the first data row is the
                // fallback.
                object firstRowValue = ExcelHelper.GetCellText(firstRowRange, col, vis)?? (firstRowData == null?null : firstRowData[1, vis]);
                if( firstRowValue != null )
                  columnInfo.FirstRowValue = firstRowValue.ToString();
                rangeColumns.Add( columnInfo );
              }
              vis++;
            }
            firstRowData = null;
            headerData = null;
          } );
        }
        // Both ranges are released after GetVisibleCells has run the callback.
        if( headerRange != null )
          Marshal.ReleaseComObject( headerRange );
        if( firstRowRange != null )
          Marshal.ReleaseComObject( firstRowRange );
      }
    }



    /// <summary>
    /// Refresh the column names when the range changes selection
    /// </summary> 
    public void RefreshRangeColumns()
    {
      // Ranges with empty values are skipped, so the column list stays as it was.
      if( SelectedRange != null && Worksheet != null )
      {
        Excel.Range range = SelectedRange.GetRange();
        if( range != null)
        {
          if( !range.IsEmptyValuesRange() )
            FillColumnNames( rangeColumns, range );
          Marshal.ReleaseComObject( range );
        }
      }
    }

    /// <summary>
    /// With no selected range, alldata takes the table inside the used range; otherwise the sheet
    /// is activated and the auto-selected table is used. A found range goes into UpdateData, and
    /// then getTable receives it with the absolute local address.
    /// </summary>
    internal void InitData(Action<Excel.Range, String> getTable, bool alldata = false)
    {
      Excel.Range range = null;
      Excel.Range used = null;
      if( SelectedRange == null )
      {
        if( Worksheet != null )
        {
          if( alldata )
          {
            used = ((Excel._Worksheet)Worksheet).UsedRange;
            if( used != null )
              range = used.GetTableRange();
          }
          else
          {
            this.ActivateWorksheet();
            range = ExcelAutoSelect.GetTableRange();
            // A single-cell auto-selection is not treated as a table, so the used range is tried
            // instead.
            if( range != null && range.IsSingleCell() )
            {
              Marshal.ReleaseComObject( range );
              range = null;
              used = ((Excel._Worksheet)Worksheet).UsedRange;
              if( used != null )
                range = used.GetTableRange();
            }
          }
          if( used != null )
            Marshal.ReleaseComObject( used );
        }
        if( range != null )
          UpdateData( range );
      }
      else
        range = GetRange();
      if( range != null )
      {
        if( getTable != null )
          getTable( range, SelectedRange.LocalAddressAbsolute );
        Marshal.ReleaseComObject( range );
      }
    }
    /// <summary>
    /// Replaces the selected wrapper's address with the given table's and reloads the column names
    /// from it.
    /// </summary>
    internal void UpdateData(Excel.Range table)
    {
      string localAddress = RangeWrapper.GetRangeAddress(table);
      if(selectedRange == null)
        selectedRange = new RangeWrapper();
      selectedRange.Set(localAddress, false);
      RefreshRangeColumns();
    }
  }
  /// <summary>
  /// Holds all excel column information
  /// </summary>
  [ComVisible( false )]
  public class ColumnInfo
  {
    /// <summary>
    /// Is the column the one that holds the master values
    /// </summary>
    public bool IsSourceColumn { get; set; }
    /// <summary>
    /// The name of the column
    /// </summary>
    public string ColumnName { get; set; }
    /// <summary>
    /// The value of the first row of the column.
    /// This value is taken under the column name (row - 1)
    /// </summary>
    public string FirstRowValue { get; set; }
    /// <summary>
    /// Count number of occurences
    /// </summary>
    public int CountOccurences { get; set; }
    /// <summary>
    /// Is column checked(only multicolumn select)
    /// </summary>
    public bool Checked { get; set; }
    /// <summary>
    /// Does this column have a name
    /// </summary>
    public bool HaveColumnName { get; set; }
    /// <summary>
    /// Address of the column
    /// </summary>
    public string Address { get; set; }

    public ColumnInfo()
    {
      this.IsSourceColumn = false;
      this.Checked = false;
    }

    public ColumnInfo( string name )
      : this()
    {
      this.ColumnName = name;
    }

    /// <summary>
    /// Unnamed columns show their address instead, so list items are never blank when an address
    /// was set.
    /// </summary>
    public override string ToString()
    {
      if( !String.IsNullOrEmpty( ColumnName ) )
        return ColumnName;
      return Address;
    }
  }

  /// <summary>
  /// Holds the COM references for a table range; each property setter releases the reference it
  /// replaces, and Dispose clears them all and disposes the columns.
  /// </summary>
  [ComVisible( false )]
  internal class TableWithColumns
  {
    SheetInfo sheetInfo;
    private Excel.Range selection;
    private Excel.Range headerRange;
    private int rowsCount;
    protected Excel.ListObject listObject;

    protected List<DataColumn> columns;
    protected int firstColumnId;
    protected int resultRowsCount;
    protected int resultColumnsCount;
    internal int origColumnsCount;
    internal int headerRowsCount;

    protected bool isMaster;
    protected int unmatchRowsCount;
    private string addressLocal = String.Empty;
    internal string AddressLocal { get { return addressLocal; } }
    internal List<ColumnData> HeaderData;
    protected bool headerAbove;

    internal bool HasHeader { get { return headerRowsCount > 0; } }
    internal bool HasListObject { get { return listObject != null; } }
    internal int HeaderRowsCount { get { return headerRowsCount; } }
    internal int RowsCount { get { return rowsCount; } }
    internal int FirstColumnID { get { return firstColumnId; } }
    internal virtual string Prefix { get { return String.Empty; } }
    internal int UnmathRowsCount { get { return unmatchRowsCount; } }
    internal SheetInfo SheetInfo { get { return sheetInfo; } }
    /// <summary>
    /// Assigning a different range releases the old one; assigning the same object does nothing, so
    /// it is not released while in use.
    /// </summary>
    internal Excel.Range HeaderRange
    {
      get { return this.headerRange; }
      set {
        if( this.headerRange != value )
        {
          if( headerRange != null )
            Marshal.ReleaseComObject( headerRange );
          this.headerRange = value;
        }
      }
    }

    /// <summary>
    /// HeaderData must be set before FillColumns, which returns at once when HeaderData is null.
    /// </summary>
    public void updateHeaderParams( RangeWrapper selectedRange, SelectRangeOptions selectOptions )
    {
      this.UpdateHeaderParams( selectedRange );
      this.HeaderData = selectedRange.GetColumnsData( true, selectOptions );
      this.FillColumns( false );
    }

    internal bool DataChanged;

    /// <summary>
    /// Like the SheetInfo version, but it also refreshes header count and columns from the expanded
    /// range before returning its data range.
    /// </summary>
    public Excel.Range OpenWorksheetAndGetDataRange()
    {
      this.SheetInfo.OpenWorksheet();
      this.SheetInfo.ActivateWorksheet();

      if( SheetInfo.SelectedRange != null )
      {
        this.SheetInfo.SelectedRange.Expand( SelectOptions );
        this.updateHeaderParams( SheetInfo.SelectedRange, SelectOptions );
        return SheetInfo.SelectedRange.GetDataRange( SelectOptions );
      }
      return null;
    }

    internal Excel.Range Selection
    {
      get { return this.selection; }
      // A new selection releases the old one and takes its ListObject; setting null leaves the
      // current ListObject in place.
      set
      {
        if( this.selection != value )
        {
          if( this.selection != null )
            Marshal.ReleaseComObject( selection );
          this.selection = value;
          if( this.selection != null )
          {
            this.ListObject = this.selection.ListObject;
          }
        }
      }
    }

    bool tableChanged = true;

    internal Excel.ListObject ListObject
    {
      get { return listObject; }
      private set
      {
        if( this.listObject != value )
        {
          if( this.listObject != null )
            Marshal.ReleaseComObject( listObject );
          this.listObject = value;
        }
      }
    }

    /// <summary>
    /// Reading clears the flag: the first read returns true and later reads return false until the
    /// field is set again.
    /// </summary>
    internal bool TableChanged
    {
      get
      {
        bool tableCh = this.tableChanged;
        this.tableChanged = false;
        return tableCh;
      }
    }

    internal List<DataColumn> Columns
    {
      get
      {
        // Built on first read from HeaderData; it stays null if HeaderData is not set.
        if( columns == null )
          FillColumns( false );
        return columns;
      }
    }

    internal bool IsMaster { get { return isMaster; } }
    SelectRangeOptions selectOptions;
    internal SelectRangeOptions SelectOptions
    {
      get
      {
        if( selectOptions == null )
        {
          selectOptions = new SelectRangeOptions();
          selectOptions.AllowMultiareas = false;
          selectOptions.AutoDetectHeader = false;
          selectOptions.AutoExpand = true;
          selectOptions.AutoSelect = true;
          selectOptions.CropAfterSelect = true;
          selectOptions.CropOnlyEntireRowOrColumn = false;
          selectOptions.CropUsedDataRange = false;
          selectOptions.ExpandIntoSheetUsedRange = false;
          selectOptions.NullNotIntersectedUsedRange = false;
          selectOptions.OneCell = false;
          selectOptions.OneColumn = false;
          selectOptions.OnlyCurrentSheet = false;
          selectOptions.OnlyCurrentWorkbook = false;
          selectOptions.RangeDialogText = null;
          selectOptions.RangeDialogTitle = null;
          selectOptions.SelectionChangeEventEnabled = true;
        }
        return selectOptions;
      }
    }

    internal TableWithColumns( SheetInfo sheet)
    {
      this.sheetInfo = sheet;
      this.isMaster = false;
    }
    /// <summary>
    /// Goes through the setters so each held COM reference is released and cleared.
    /// </summary>
    internal virtual void Dispose()
    {
      this.HeaderRange = null;
      this.ListObject = null;
      this.Selection = null;
      if( columns != null )
        foreach( DataColumn column in columns )
          column.Dispose();
    }
    internal void Activate()
    {
      // With the header above the table, the selection is cut by one row at the top before it is
      // activated.
      if( headerAbove )
        this.Selection.ReduceTop( 1, range =>
        {
          ExcelHelperLocal.ActivateRange( range );
          return true;
        } );
      else
        ExcelHelperLocal.ActivateRange( Selection );
    }
    internal virtual void InitSelection()
    {
    }

    internal virtual void ToggleFilter( bool expand = false )
    {
    }
    /// <summary>
    /// Frees the data each column holds but keeps the column objects in the list.
    /// </summary>
    internal void ReleaseColumns()
    {
      this.columns.ForEach( column => column.ReleaseData() );
    }
    internal virtual void CalculateTotalRows()
    {
    }

    /// <summary>
    /// Adds to the running result size; negative values shrink it.
    /// </summary>
    internal void UpdateSize(int addRows, int addColumns)
    {
      resultRowsCount += addRows;
      resultColumnsCount += addColumns;
    }
    /// <summary>
    /// Stores the current Excel selection in SheetInfo; this has an effect only if none was stored
    /// yet.
    /// </summary>
    internal void UpdateSheetInfoFromCurrentSelection()
    {
      var process = Actions.ActionProcess.Instance;
      sheetInfo.StoreSelection( XL.adxExcelUtils.Application.excelApp );
    }

    internal void UpdateHeaderParams(RangeWrapper selectedRange)
    {
      headerRowsCount = selectedRange.HeaderRowsCount;
    }
    internal void UpdateHeaderParams(Controllers.SelectRangeControllerItem controllerItem)
    {
      headerRowsCount = controllerItem.SelectedRange.HeaderRowsCount;
    }
    protected virtual void CreateIndex()
    {
    }
    private string trimWhiteSpace( object text )
    {
      // Null gives an empty string; spaces, tabs, vertical tabs, newlines and apostrophes are
      // trimmed from both ends.
      return text != null ? text.ToString().Trim( new char[] { ' ', '\t', '\v', '\n', '\v', '\'' } ) : String.Empty;
    }
    /// <summary>
    /// A full rebuild makes one DataColumn per HeaderData entry, from its full address, index and
    /// current reference style, hidden when not visible. With onlyRefreshText, the existing columns
    /// are matched to HeaderData by index, so both lists must be the same length.
    /// </summary>
    internal void FillColumns(bool onlyRefreshText)
    {
      if( HeaderData == null )
        return;
      if( columns == null )
        columns = new List<DataColumn>();
      if( !onlyRefreshText )
      {
        // The reference style is read once, before the loop, and passed to every new column.
        Excel.XlReferenceStyle referenceStyle = XL.adxExcelUtils.Application.excelApp.ReferenceStyle;
        columns.Clear();
        foreach( var data in HeaderData )
        {
          Excel.Range range = RangeWrapper.GetRangeByAddress(data.FullAddress);
          var column = new DataColumn( this, range,
            data.Index, referenceStyle, !data.Visible );
          column.EditName = data.OriginalName;
          columns.Add( column );
        }
      }
      for( int i=0; i < columns.Count; i ++ )
      {
        DataColumn column = columns[i];
        var data = HeaderData[i];
        column.Name = data.Name;
        column.EditName = data.OriginalName;
        column.Content = data.FirstCellContent;
      }
      // Records the column count right after building, for later comparison.
      origColumnsCount = columns.Count;
    }
  }
}
