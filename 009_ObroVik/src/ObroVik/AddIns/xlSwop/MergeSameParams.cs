/*
 * Holds the counts and option flags for a merge over an Excel range and reads the range's
 * dimensions through helper utilities. On Dispose it releases the COM references to the range, its
 * sheet and its workbook.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.xlSwop
{

  partial class MergeSameParams : IDisposable
  {
    internal int RowsCount;
    internal int ColumnsCount;
    internal int ProgressCount;
    internal bool isEntireRow;
    internal bool isEntireColumn;
    internal bool CreateBackup;

    int GetRowsCount()
    {
      int count = 0;
      // Any exception from the helper, such as a failing COM call, is swallowed and reported as a
      // count of zero.
      try
      {
        count = swpExcelUtils.RowsCount(range);
      }
      catch (Exception)
      {
        count = 0;
      }
      return count;
    }

    int GetColumnsCount()
    {
      int count = 0;
      try
      {
        count = swpExcelUtils.ColumnsCount(range);
      }
      catch (Exception)
      {
        count = 0;
      }
      return count;
    }

    private long GetCellsCount()
    {
      long count = 0;
      try
      {
        count = adxRangeUtils.CellsCount(range);
      }
      catch (Exception)
      {
        count = 0;
      }
      return count;
    }

    #region IDisposable Members

    public void Dispose()
    {
      // Each COM reference is passed to Marshal.ReleaseComObject only when it is non-null.
      if (range != null)
      {
        Marshal.ReleaseComObject(range);
      }
      if (sheetOfRange != null)
      {
        Marshal.ReleaseComObject(sheetOfRange);
      }
      if (bookOfRange != null)
      {
        Marshal.ReleaseComObject(bookOfRange);
        bookOfRange = null;
      }
    }

    #endregion
  }
}
