/*
 * Runs a transpose-by-key-columns pass over an Excel table and reports the outcome to the user.
 * Run resets the per-run state, lazily obtains the table and header ranges through the GetData
 * callback, rejects merged cells and pivot tables, then executes search on a progress dialog
 * inside internalRun, which suspends and later restores Excel application settings. search
 * prepares a DataTable, either in place or on a copied visible-only sheet, and passes it to
 * TransposeLogic, whose counters and error text later feed the result dialog and GetFinalMessage.
 * Because Instance is assigned in the constructor, the most recently created object is the one
 * exposed there.
 */
#pragma warning disable IDE1006
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using _Application = Microsoft.Office.Interop.Excel._Application;
using Microsoft.Office.Core;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using static ObroVik.AddIns.XL.adxExcelUtils;
using type = System.Type;
using Logger = ObroVik.AddIns.Common.Logger;
using XlCalculation = Microsoft.Office.Interop.Excel.XlCalculation;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
  using ObroVik.AddIns.TransposeByKeyColumns.Classes;

  internal sealed class ActionProcess
  {
    public static ActionProcess Instance { get; private set; }

    /// <summary>
    /// Set when the progress dialog does not return OK; Run reads it to choose the cancel message
    /// and the dialog result.
    /// </summary>
    bool cancelByUser = false;
    AppOptions options;
    string errorText;
    /// <summary>
    /// True once search has copied visible cells to a temporary sheet; search's finally block uses
    /// it to decide whether to delete that sheet.
    /// </summary>
    bool processInNewSheet = false;
    int originalRowsCount = 0;
    int duplicateRowsCount = 0;
    int uniqueRowsCount = 0;
    public List<ColumnData> RangeColumns;
    /// <summary>
    /// Supplies header and full-table ranges on demand. When it is null, HeaderRange and TableRange
    /// stay null, and Run then does nothing and returns DialogResult.None.
    /// </summary>
    public Func<TableArea, Excel.Range> GetData;
    public bool DataChanged;
    public bool AutoFitColumns;
    public _Application ExcelApp;

    public Excel.Range HeaderRange
    {
      get {
        // The range is fetched once and cached; later reads return the same COM object until it is
        // reassigned.
        if(headerRange == null && GetData != null)
        {
          headerRange = GetData(TableArea.Header);
        }
        return headerRange;
      }
      set
      {
        // Assigning a new value, including null, releases the previously cached COM range, so the
        // next read fetches it again through GetData.
        if(headerRange != null)
        {
          Marshal.ReleaseComObject(headerRange);
        }
        headerRange = value;
      }
    }
    public Excel.Range TableRange
    {
      get {
        if(tableRange == null && GetData != null)
        {
          tableRange = GetData(TableArea.All);
        }
        return tableRange;
      }
      set
      {
        if(tableRange != null)
        {
          Marshal.ReleaseComObject(tableRange);
        }
        tableRange = value;
      }
    }
    Excel.Range headerRange;
    Excel.Range tableRange;

    public ActionProcess(AppOptions AOptions)
    {
      Instance = this;
      options = AOptions;
    }

    public void Dispose()
    {
      options = null;
    }

    public DialogResult Run()
    {
      ExcelApp = adxExcelUtils.Application.excelApp;
      var result = DialogResult.None;
      init();
      // TableRange is read through the property, so this line triggers the lazy
      // GetData(TableArea.All) fetch.
      if(TableRange != null)
      {
        try
        {
          if(adxRangeUtils.ContainsMergedCells(TableRange))
          {
            // The warning is not caught here: it propagates to the caller after the outer finally
            // has released both cached ranges.
            throw new EAdxExcelAddinWarning(
              string.Format(Localization.messages.msgWarningRangeContainsMergedCells, Localization.strings.ProductNameShort));
          }
          if(ExcelHelper.HasPivotTable(TableRange))
          {
            throw new EAdxExcelAddinWarning(
              string.Format(Localization.messages.msgWarningRangeHasOutline, Localization.strings.ProductNameShort));
          }

          try
          {
            internalRun(() =>
            {
              // search runs through the progress dialog; any result other than OK, such as the
              // user closing it, counts as a cancel.
              if(ProgressForm.DialogExecuteThread(search, true, null, Localization.strings.ProductNameShort) != DialogResult.OK)
              {
                cancelByUser = true;
              }
            });

            if(cancelByUser)
            {
              Messages.ShowInformation(AddinImages.transpose_by_key_columns_all_16_64, Localization.messages.msgCancelByUser, Localization.strings.ProductNameShort);
            }
            else
            if(!string.IsNullOrEmpty(errorText))
            {
              Messages.ShowInformation(AddinImages.transpose_by_key_columns_all_16_64, errorText, Localization.strings.ProductNameShort);
            }

            // OK only when the user did not cancel and search left no error text; for example, a
            // caught OutOfMemoryException sets errorText, so the result becomes Cancel.
            result = !cancelByUser && string.IsNullOrEmpty(errorText) ? DialogResult.OK : DialogResult.Cancel;
          }
          finally
          {
            // Resets the used range of the source sheet even when the run fails, since the
            // transpose may have written or cleared cells.
            ExcelHelper.GetWorksheet(TableRange,
              sheet => { adxWorksheetUtils.ResetUsedRange(sheet); });
          }
        }
        finally
        {
          // Setting both properties to null releases the cached COM ranges through their setters.
          TableRange = null;
          HeaderRange = null;
        }
      }

      return result;
    }

    /// <summary>
    /// Must run before each pass because the same object can be run repeatedly, and stale counters
    /// would otherwise leak into GetFinalMessage.
    /// </summary>
    void init()
    {
      originalRowsCount = 0;
      duplicateRowsCount = 0;
      uniqueRowsCount = 0;
      DataChanged = false;
      errorText = null;
      cancelByUser = false;
      processInNewSheet = false;
    }

    void search(ProgressValueArgs e)
    {
      e.Text = Localization.ui.prInitTable;

      // headerRange is read through the property first, so the field is populated by the time
      // RowsCount uses it.
      var headerRowsCount = HeaderRange != null ? adxRangeUtils.RowsCount(headerRange) : 0;
      var leftColumnOffset = 0;
      byte[] visibleMask = null;
      var table = new DataTable();
      try
      {
        if(options.VisibleOnly)
        {
          visibleMask = ExcelHelper.GetColumnVisibleMask(TableRange, (byte)0x7F);
          // In visible-only mode the table is copied to a new sheet, and work continues there. Any
          // ListObject on the copy is converted to a plain range before DataTable.Init sees it.
          ExcelHelper.CopyVisibleToNewSheet(TableRange, (newsheet, range) =>
          {
            processInNewSheet = true;
            var listObject = range.ListObject;
            if(listObject != null)
            {
              listObject.Unlist();
              Marshal.ReleaseComObject(listObject);
            }
            table.Init(range, headerRowsCount);
            newsheet.Activate();
          });
          // Column numbers from RangeColumns are shifted by this offset to make them relative to
          // the copied table. For example, a table starting in column D gives an offset of 3, so a
          // sheet column of 5 becomes table column 2.
          leftColumnOffset = TableRange.Column - 1;
        }
        else
        {
          table.Init(TableRange, headerRowsCount);
          // In place, the active filter is expanded and the rows are unhidden, so the logic sees
          // every row.
          table.ToggleFilter(true);
          adxRangeUtils.UnhideRows(TableRange);
        }

        // Several options are passed inverted; for example, RemoveDuplicates = true yields
        // TransposeDuplicates = false.
        var logic = new TransposeLogic()
        {
          Table = table,
          ProcessedColumns = getProcessedColumns(leftColumnOffset, visibleMask),
          IgnoreEmptyKeys = options.IgnoreEmptyValues,
          TransposeDuplicates = !options.RemoveDuplicates,
          TransposeEmpty = !options.IgnoreEmptyValues,
          MergeDuplicates = !options.MergeUniqueValues,
          MergeEmpty = !options.MergeNonEmptyValues,
          DefaultDelimiter = options.LastDelimiter,
          UDFAvailable = UDF_CPP_AddinUtils.AddinAvailable,
          ColumnsEmpty = !options.ColumnsNonEmptyValues,
          AutoFitColumns = this.AutoFitColumns,
        };
        logic.Execute(new ProgressEvent(e));
        if(logic.DuplicateRowsCount > 0)
        {
          table.SelectFirstCell();
        }

        errorText = logic.ErrorText;
        originalRowsCount = logic.OriginalRowsCount;
        duplicateRowsCount = logic.DuplicateRowsCount;
        uniqueRowsCount = logic.UniqueRowsCount;
      }
      catch(OutOfMemoryException oex)
      {
        Logger.Instance.AddException("ActionProcess.search", oex);
        errorText = Templates.Localization.messages.msgOutOfmemory;
      }
      catch(Exception ex)
      {
        Logger.Instance.AddException("ActionProcess.search", ex);
        errorText = Localization.messages.msgSomethingWentWrong;
      }
      finally
      {
        // The temporary copy is kept only when duplicates were combined, because that sheet then
        // holds the result. Otherwise it is deleted, including after an exception.
        if(duplicateRowsCount <= 0 && processInNewSheet && table.Range != null)
        {
          ExcelHelper.GetWorksheet(table.Range, sheet => { sheet.Delete(); });
        }
      }

      table.Dispose();
      table = null;
    }

    /// <summary>
    /// Saves Excel settings, disables screen updating, events, automatic calculation, alerts and
    /// (on 2003 and later) AutoExpandListRange, then runs the action and restores them in finally,
    /// even if the action throws.
    /// </summary>
    void internalRun(Action searchAction)
    {
      var app = adxExcelUtils.Application;
      app.ScreenUpdating = false;
      app.ClipboardWindowVisible = false;
      var appState = app.EnableEvents;
      app.EnableEvents = false;
      object autoCorrect = null;
      var autoExpandListRange = false;
      // AutoCorrect is accessed through late-bound reflection rather than through the typed
      // interop interface; the version check is repeated in finally so only a value that was saved
      // gets restored.
      if((int)app.appVersion >= (int)ExcelVersion.Excel2003)
      {
        autoCorrect = app.excelApp.GetType().InvokeMember("AutoCorrect",
          BindingFlags.GetProperty, Type.DefaultBinder, app.excelApp, null);
        autoExpandListRange = (bool)autoCorrect.GetType().InvokeMember("AutoExpandListRange",
          BindingFlags.GetProperty, Type.DefaultBinder, autoCorrect, null);
        autoCorrect.GetType().InvokeMember("AutoExpandListRange",
          BindingFlags.SetProperty, Type.DefaultBinder, autoCorrect, new object[] { false });
      }
      var calcState = app.Calculation;
      app.Calculation = XlCalculation.xlCalculationManual;
      // Despite the name, this holds the previous DisplayAlerts value, which is restored in
      // finally.
      var statusBar = app.DisplayAlerts;
      app.DisplayAlerts = false;

      adxExcelUtils.Application.StatusBar = string.Format(Localization.messages.msgApplicationStatusBarActionInProgress, Localization.strings.ProductCompanyName, Localization.strings.ProductName);

      try
      {
        searchAction();
      }
      finally
      {
        if((int)app.appVersion >= (int)ExcelVersion.Excel2003)
        {
          autoCorrect.GetType().InvokeMember("AutoExpandListRange",
            BindingFlags.SetProperty, Type.DefaultBinder, autoCorrect, new object[] { autoExpandListRange });
        }
        adxExcelUtils.Application.DisplayAlerts = statusBar;
        adxExcelUtils.Application.EnableEvents = appState;
        // Assigning false to StatusBar hands the status bar back to Excel's default text.
        adxExcelUtils.Application.StatusBar = false;
        // ScreenUpdating is set to true rather than restored to its earlier value.
        adxExcelUtils.Application.ScreenUpdating = true;
        adxExcelUtils.Application.Calculation = calcState;

        adxUtils.ReleaseComObject(autoCorrect);
      }
    }

    /// <summary>
    /// Builds one ColumnOption per selected column, taking the set kind from Tag and the delimiter
    /// from Tag2; either becomes null when the tag holds a different type.
    /// </summary>
    List<ColumnOption> getProcessedColumns(int offset, byte[] visibleMask)
    {
      var list = RangeColumns.Select(rc => new ColumnOption()
      {
        Column = rc.Column - offset,
        Kind = rc.Tag as ColumnSet?,
        Delimiter = rc.Tag2 as ValueDelimiter
      }).ToList();
      if(visibleMask != null)
      {
        // Each hidden column (mask value 0) moves every option at or right of it one column left,
        // because hidden columns are absent from the visible-only copy. For example, with mask
        // [1,0,1], an option at column 3 becomes column 2.
        for(int i = 0; i < visibleMask.Length; ++i)
        {
          if(visibleMask[i] == 0)
          {
            // The mask index is relative to the table, so it is compared directly against the
            // table-relative option columns.
            int column = i + 1;
            foreach(var opt in list)
            {
              if(opt.Column >= column)
              {
                --opt.Column;
              }
            }
          }
        }
      }
      return list;
    }

    /// <summary>
    /// For example, with 10 original rows, 3 duplicates and 4 unique rows, the message has three
    /// lines. With no duplicates, it has two lines: the processed count and the not-found text.
    /// </summary>
    public string GetFinalMessage()
    {
      var message = new StringBuilder();
      message.AppendFormat(Localization.messages.msgFinalRowsProcessed, originalRowsCount);
      if(duplicateRowsCount > 0)
      {
        message.AppendLine(string.Empty);
        message.AppendFormat(Localization.messages.msgFinalDuplicateRowsCombined, duplicateRowsCount);
        if(uniqueRowsCount > 0)
        {
          message.AppendLine(string.Empty);
          message.AppendFormat(Localization.messages.msgFinalUniqueRowsUnchanged, uniqueRowsCount);
        }
      }
      else
      {
        message.AppendLine(string.Empty);
        message.Append(Localization.messages.msgFinalDuplicateRowsNotFound);
      }
      return message.ToString();
    }

    /// <summary>
    /// Returns false as soon as a launch condition fails or the user refuses to change the sheet
    /// option; otherwise it returns true.
    /// </summary>
    public bool ValidateSourceRange(Excel.Range range, bool firstStep, bool checkMergedCells = true)
    {
      var lcKinds = new List<LaunchConditions.lcKind>
      {
        LaunchConditions.lcKind.lcTableIsEmpty,
        LaunchConditions.lcKind.lcTableContainsOnlyHeader,
        LaunchConditions.lcKind.lcShapesPresent,
        LaunchConditions.lcKind.lcProtectedWorksheetInActiveBook,
      };
      if(checkMergedCells)
      {
        lcKinds.Add(LaunchConditions.lcKind.lcRangeCantContainMergedCellsWithDifferentWidth);
      }

      if(LaunchConditions.Check(AddinImages.transpose_by_key_columns_all_16_64, Localization.strings.ProductNameShort,
        lcKinds.ToArray(), range) == LaunchConditions.CheckResult.crFail)
      {
        return false;
      }

      // The extra legacy check runs only when firstStep is false.
      if(!firstStep && LaunchConditions.Check(AddinImages.transpose_by_key_columns_all_16_64, Localization.strings.ProductNameShort,
        new[] { LaunchConditions.lcKind.lcLegacyCppChangesFilesInSourceFolder }, range) == LaunchConditions.CheckResult.crFail)
      {
        return false;
      }

      var sheet = range.Worksheet;
      // When the sheet's transition formula evaluation option is on, the user is told which menu
      // path turns it off for their Excel version. Answering Yes clears the option and validation
      // continues; answering No fails validation.
      if(sheet.TransitionExpEval)
      {
        string where = string.Empty;
        var version = adxExcelUtils.Application.appVersion;
        if(version >= ExcelVersion.Excel2000 && version <= ExcelVersion.Excel2003)
        {
          where = Localization.messages.msgWorksheetOptionTransitionExpEval_MenuPath_2003;
        }
        else if(version == ExcelVersion.Excel2007)
        {
          where = Localization.messages.msgWorksheetOptionTransitionExpEval_MenuPath_2007;
        }
        else
        {
          where = Localization.messages.msgWorksheetOptionTransitionExpEval_MenuPath_2010;
        }

        if(Messages.ShowWarning(AddinImages.transpose_by_key_columns_all_16_64,
          string.Format(Localization.messages.msgWorksheetOptionTransitionExpEval, Localization.strings.ProductNameShort, sheet.Name, where),
          Localization.strings.ProductNameShort, MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          sheet.TransitionExpEval = false;
        }
        else
        {
          return false;
        }
        Marshal.ReleaseComObject(sheet);
      }

      return true;
    }
  }
}
