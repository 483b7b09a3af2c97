/*
 * Tracks one workbook for the split process, either wrapping an open Excel workbook or holding a
 * file name to open later, together with two SheetInfo lists. Sheets is filled lazily from the
 * workbook's worksheets. ProcessSheets lists the sheets to work on; SetOpenedWorksheets matches
 * their Worksheet objects by name after Open. Instances built from a file name start with CanClose
 * true and those built from a workbook start with false, and Close shuts the workbook only when
 * CanClose is set.
 */
using Ixnenex.Common.Interfaces;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Ixnenex.NativeAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Application = Microsoft.Office.Interop.Excel.Application;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace ObroVik.AddIns.xlSplitTableWizard
{
  [ComVisible(false)]
  public class WorkbookInfo
  {
    private Microsoft.Office.Interop.Excel._Workbook workbook;
    public bool canClose;

    internal WorkbookInfo(bool canClose)
    {
      CanClose = canClose;
      this.ProcessSheets = new List<SheetInfo>();
      this.sheets = new List<SheetInfo>();
    }

    /// <summary>
    /// Wraps a workbook that is already open, so CanClose starts false.
    /// </summary>
    internal WorkbookInfo(Microsoft.Office.Interop.Excel._Workbook book)
      : this(false)
    {
      this.workbook = book;
      if (this.workbook != null)
      {
        FullName = this.workbook.FullName;
        Name = this.workbook.Name;
      }
    }

    /// <summary>
    /// Only records the file; the workbook stays null until Open runs.
    /// </summary>
    internal WorkbookInfo(string fileName)
      : this(true)
    {
      this.workbook = null;
      FullName = fileName;
      Name = Path.GetFileName(fileName);
    }

    /// <summary>
    /// Matches the active sheet against each SheetInfo's Worksheet by reference; the result stays
    /// null when none matches.
    /// </summary>
    internal SheetInfo GetSelectedSheet()
    {
      SheetInfo result = null;
      Common.ExcelHelper.GetActiveSheet(this.workbook, ws =>
      {
        result = Sheets.FirstOrDefault(si => si.Worksheet == ws);
      });
      return result;
    }

    public Microsoft.Office.Interop.Excel._Workbook Workbook
    {
      get
      {
        return this.workbook;
      }
      // Setting null clears only the workbook; FullName and Name keep their last values.
      protected set
      {
        if ((this.workbook = value) != null)
        {
          FullName = workbook.FullName;
          Name = workbook.Name;
        }
      }
    }

    public string FullName { protected set; get; }
    public string Name { protected set; get; }
    public string StartSheetName { get; set; }

    public bool CanClose
    {
      get
      {
        return canClose;
      }
      set
      {
        canClose = value;
      }
    }
    internal List<SheetInfo> ProcessSheets { private set; get; }

    private List<SheetInfo> sheets;
    /// <summary>
    /// Enumerates the worksheets only when a workbook is set and the list is empty. Otherwise the
    /// stored list is returned, so a workbook with no sheets is enumerated again on each access.
    /// </summary>
    internal List<SheetInfo> Sheets
    {
      get
      {
        if (this.workbook != null)
        {
          if (this.sheets == null || this.sheets.Count == 0)
          {
            this.sheets = new List<SheetInfo>();
            Common.ExcelHelper.EnumWorksheets(this.workbook, sheet =>
            {
              this.sheets.Add(new SheetInfo(this, sheet));
              // Returning false from the callback keeps the sheet alive for the SheetInfo that holds it.
              return false;
            });
          }
        }
        return this.sheets;
      }
    }

    public bool IsOpened
    {
      get
      {
        return Workbook != null;
      }
    }

    public void Activate()
    {
      if (this.Workbook == null)
        return;
      try
      {
        adxWorkbookUtils.ActivateIfNotActive(this.Workbook as Microsoft.Office.Interop.Excel.Workbook);
      }
      catch (Exception) { }
    }
    /// <summary>
    /// Does nothing when a workbook is already set. A failed open is logged and leaves IsOpened
    /// false.
    /// </summary>
    public virtual void Open()
    {
			if (this.Workbook == null)
      {
        this.Workbook = Common.ExcelHelper.OpenWorkbook(adxExcelUtils.Application.excelApp, this.FullName, false, null);
        if (this.Workbook != null)
        {
          SetOpenedWorksheets();
        }
        else
        {
          Common.adxUtils.WriteLine("@@@cdwActionProcess.Open: Book is null", null);
        }
      }
    }

    /// <summary>
    /// Only visible sheets are matched, by exact case-sensitive name, unlike the case-insensitive
    /// AppendSheet. The callback returns false only when a ProcessSheets entry takes the sheet.
    /// </summary>
    internal void SetOpenedWorksheets()
    {
      if (IsOpened)
      {
        Common.ExcelHelper.EnumWorksheets(Workbook, sheet =>
        {
          if (sheet != null)
          {
            if (sheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
            {
              var findedSheet = ProcessSheets.FirstOrDefault(s => s.SheetName == sheet.Name);
              if (findedSheet != null)
              {
                findedSheet.Worksheet = sheet as Worksheet;
                return false;
              }
            }
          }
          else
          {
            Common.adxUtils.WriteLine("@@@cdwActionProcess.Open: sheet is null", null);
          }
          return true;
        });
      }
    }
    /// <summary>
    /// Returns true when the sheet is added, and false when a sheet with the same name, ignoring
    /// case, already exists.
    /// </summary>
    internal bool AppendSheet(SheetInfo sheetInfo)
    {
      var sheetName = sheetInfo.SheetName;
      var findedSheet = Sheets.FirstOrDefault(s => String.Compare(s.SheetName, sheetName, true) == 0);
      if (findedSheet == null)
      {
        Sheets.Add(sheetInfo);
      }
      return findedSheet == null;
    }
        
    /// <summary>
    /// An existing sheet without a SelectedRange gets one with an empty address.
    /// </summary>
    internal SheetInfo AppendSheet(string sheetName, int HeaderRowsCount)
    {
      var findedSheet = Sheets.FirstOrDefault(s => String.Compare(s.SheetName, sheetName, true) == 0);
      if (findedSheet == null)
      {
        findedSheet = new SheetInfo(this, sheetName, string.Empty, HeaderRowsCount);
        Sheets.Add(findedSheet);
      }
      else if (findedSheet.SelectedRange == null)
        findedSheet.SetSelectedRange(this, sheetName, string.Empty, HeaderRowsCount);

      return findedSheet;
    }

    /// <summary>
    /// Detaches every sheet's Worksheet even when CanClose is false. A failed Close still drops the
    /// workbook reference.
    /// </summary>
    public virtual void Close(bool saveChanges)
    {
      Sheets.ForEach(sheet =>
      {
        if (sheet != null)
          sheet.Worksheet = null;
      });

      if (Workbook != null && CanClose) 
      {
        try
        {
          Workbook.Close(saveChanges, Type.Missing, false);
          Workbook = null;
        }
        catch (Exception) 
        {
          this.workbook = null;
        }
      }
    }

    /// <summary>
    /// Clearing Workbook first keeps the Sheets getter from enumerating the workbook again. The
    /// workbook is dropped, not closed.
    /// </summary>
    public void Dispose()
    {
      Workbook = null;

      foreach (var item in ProcessSheets)
      {
        item.Dispose();
      }
      ProcessSheets.Clear();

      foreach (var item in Sheets)
      {
        item.Dispose();
      }
      Sheets.Clear();
    }
  }
}
