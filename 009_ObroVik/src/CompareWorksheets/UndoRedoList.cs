/*
 * Keeps the history of undo/redo blocks as one linear list with a cursor, and replays blocks in
 * either direction. A caller creates a block with StartBlock and fills it. The caller then either
 * commits the block, which moves the cursor to the newest block, or rolls it back. ClearRedo
 * separately drops the blocks above the cursor. Undo and Redo wrap each replay in the before and
 * after callbacks passed to the constructor. The list also holds two backup worksheets set by
 * Initialize; DeleteBackupWorksheets removes them from their workbooks, while Dispose only
 * releases the references.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace CompareWorksheets
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;
  using Settings;
  using ObroVik.XL;
  using Excel = Microsoft.Office.Interop.Excel;
  using Ixnenex.Common.Win32;

  internal class UndoRedoList : IDisposable
  {
    #region Variables

    /// <summary>
    /// Set by the most recently constructed list and cleared by Dispose, so Instance is null after
    /// disposal.
    /// </summary>
    static UndoRedoList _instance;
    Excel._Application _app;
    List<UndoRedoBlock> _innerList;
    readonly Action _beforeUndoRedoAction;
    readonly Action _afterUndoRedoAction;
    /// <summary>
    /// Index of the last applied block: -1 means nothing to undo, and Count - 1 means nothing to
    /// redo. For example, with three blocks and the cursor at 1, Undo replays block 1 and Redo
    /// replays block 2.
    /// </summary>
    private int _currentIndex = -1;
    private Excel._Worksheet _backupWorkSheet1;
    private Excel._Worksheet _backupWorkSheet2;
    #endregion

    #region ctor

    public UndoRedoList(Excel._Application app, Action beforeUndoRedo, Action afterUndoRedo)
    {
      _instance = this;
      _app = app;
      _innerList = new List<UndoRedoBlock>();
      _beforeUndoRedoAction = beforeUndoRedo;
      _afterUndoRedoAction = afterUndoRedo;
    }
    #endregion

    #region Interface
    /// <summary>
    /// Clears every block so their entries are disposed, and releases the backup worksheet
    /// references without deleting the sheets. _innerList is null afterwards, so the list must not
    /// be used again.
    /// </summary>
    public void Dispose()
    {
      foreach (var item in _innerList)
      {
        item.Clear();
      }
      _innerList.Clear();
      _innerList = null;
      _currentIndex = -1;
      if (_backupWorkSheet1 != null)
        Marshal.ReleaseComObject(_backupWorkSheet1);
      _backupWorkSheet1 = null;
      if (_backupWorkSheet2 != null)
        Marshal.ReleaseComObject(_backupWorkSheet2);
      _backupWorkSheet2 = null;
      _instance = null;
    }

    internal static UndoRedoList Instance
    {
      get { return _instance; }
    }

    internal Excel._Worksheet BackupWorkSheet1
    {
      get { return _backupWorkSheet1; }
    }

    internal Excel._Worksheet BackupWorkSheet2
    {
      get { return _backupWorkSheet2; }
    }

    #endregion

    #region Properties

    internal bool HasUndo
    {
      get { return ((Count > 0) && (_currentIndex >= 0)); }
    }

    internal bool HasRedo
    {
      get { return ((Count > 0) && (_currentIndex < (Count - 1))); }
    }

    internal int CurrentBlockUndoActionsCount
    {
      get
      {
        // Counts the rows in the block that Undo would replay next, the one at the cursor.
        if ((_currentIndex >= 0) && (_currentIndex < _innerList.Count))
          return _innerList[_currentIndex].RowsCount;
        else return 0;
      }
    }

    internal int CurrentBlockRedoActionsCount
    {
      get
      {
        // Counts the rows in the block that Redo would replay next, the one just above the cursor.
        if ((Count > 0) && (_currentIndex < (Count - 1)))
          return _innerList[_currentIndex + 1].RowsCount;
        else return 0;
      }
    }

        #endregion

        #region Methods

        internal void Initialize(Excel._Worksheet backupWorkSheet1, Excel._Worksheet backupWorkSheet2)
        {
            _backupWorkSheet1 = backupWorkSheet1;
            _backupWorkSheet2 = backupWorkSheet2;
        }

        internal UndoRedoBlock StartBlock(ITaskPaneBase activePane, ITaskPaneBase oppositePane, AppRange activeAppRange, AppRange oppositeAppRange)
        {
            return new UndoRedoBlock(_app, activePane, oppositePane, activeAppRange, oppositeAppRange);
        }

        /// <summary>
        /// Adds a block only once and moves the cursor to it. Blocks above the old cursor are not
        /// removed here; ClearRedo does that.
        /// </summary>
        internal void CommitBlock(UndoRedoBlock block)
        {
            if (!_innerList.Contains(block))
            {
                _innerList.Add(block);
                _currentIndex = _innerList.Count - 1;
            }
        }

        /// <summary>
        /// After removal, the cursor points at the newest remaining block, or -1 when none remain.
        /// </summary>
        internal void RollbackBlock(UndoRedoBlock block)
        {
            if (_innerList.Contains(block))
            {
                _innerList.Remove(block);
                _currentIndex = _innerList.Count - 1;
            }
        }

        /// <summary>
        /// Walks down from the end to just above the cursor, disposing each block's entries and
        /// removing the block. With the cursor at -1, every block is dropped.
        /// </summary>
        internal void ClearRedo()
        {
            for (int i = (Count - 1); i > this._currentIndex; i--)
            {
                _innerList[i].Clear();
                _innerList.RemoveAt(i);
            }
        }

        /// <summary>
        /// The cursor moves down before the block is replayed, so it has already moved even if the
        /// replay throws; the after-callback runs in either case. Returns whether activePane has
        /// the block's ID, and true when there is nothing to undo.
        /// </summary>
        internal bool Undo(ITaskPaneBase activePane, RunMethodArgs args)
        {
            if (HasUndo)
            {
                if (_beforeUndoRedoAction != null)
                    _beforeUndoRedoAction();
                try
                {
                    if ((_currentIndex >= 0) && (_currentIndex < _innerList.Count))
                    {
                        int index = _currentIndex;
                        _currentIndex--;
                        _innerList[index].Undo(args);
                        return (activePane.ID == _innerList[index].ActivePaneID);
                    }
                }
                finally
                {
                    if (_afterUndoRedoAction != null)
                        _afterUndoRedoAction();
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors Undo: the cursor advances first and then points at the block being redone.
        /// Returns true when there is nothing to redo.
        /// </summary>
        internal bool Redo(ITaskPaneBase activePane, RunMethodArgs args)
        {
            if (HasRedo)
            {
                if (_beforeUndoRedoAction != null)
                    _beforeUndoRedoAction();
                try
                {
                    if (_currentIndex < _innerList.Count)
                    {
                        _currentIndex++;
                        _innerList[_currentIndex].Redo(args);
                        return (activePane.ID == _innerList[_currentIndex].ActivePaneID);
                    }
                }
                finally
                {
                    if (_afterUndoRedoAction != null)
                        _afterUndoRedoAction();
                }
            }
            return true;
        }

        internal void DeleteBackupWorksheets(Excel._Application app, bool isTheSameBook)
        {
            // Alerts are switched off so Excel does not ask for confirmation on Delete. The
            // previous setting is restored in the finally block even if deletion fails.
            bool displayAlertsState = app.DisplayAlerts;
            app.DisplayAlerts = false;
            try
            {
                string bookName = String.Empty;
                // When the books differ, the active workbook's full name is read. A backup sheet
                // whose own workbook has a different name then has that workbook activated before
                // the sheet is deleted.
                if (!isTheSameBook)
                {
                    var activeWorkbook = app.ActiveWorkbook;
                    if (activeWorkbook != null)
                    {
                        try
                        {
                            bookName = activeWorkbook.FullName;
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(activeWorkbook);
                        }
                    }
                }
                if (_backupWorkSheet1 != null)
                {
                    try
                    {
                        if (!String.IsNullOrEmpty(bookName))
                        {
                            var book = _backupWorkSheet1.Parent as Excel._Workbook;
                            if (book != null)
                            {
                                try
                                {
                                    if (bookName != book.FullName)
                                        book.Activate();
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(book);
                                }
                            }
                        }
                        // The sheet is hidden and then deleted. Any failure is swallowed, and the
                        // field is cleared regardless, so a sheet that could not be deleted is no
                        // longer tracked.
                        _backupWorkSheet1.Visible = Excel.XlSheetVisibility.xlSheetHidden;
                        _backupWorkSheet1.Delete();
                        Marshal.ReleaseComObject(_backupWorkSheet1);
                    }
                    catch { }
                }
                _backupWorkSheet1 = null;
                if (_backupWorkSheet2 != null)
                {
                    try
                    {
                        if (!String.IsNullOrEmpty(bookName))
                        {
                            var book = _backupWorkSheet2.Parent as Excel._Workbook;
                            if (book != null)
                            {
                                try
                                {
                                    if (bookName != book.FullName)
                                        book.Activate();
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(book);
                                }
                            }
                        }
                        _backupWorkSheet2.Visible = Excel.XlSheetVisibility.xlSheetHidden;
                        _backupWorkSheet2.Delete();
                        Marshal.ReleaseComObject(_backupWorkSheet2);
                    }
                    catch { }
                }
                _backupWorkSheet2 = null;
            }
            finally
            {
                app.DisplayAlerts = displayAlertsState;
            }
        }
        #endregion

        #region Runtime

        #region Properties

        public int Count { get { return _innerList.Count; } }

        #endregion

        #endregion
    }
}
