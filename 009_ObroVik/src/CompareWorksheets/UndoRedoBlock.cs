/*
 * Records a group of cell changes made in one operation, so they can be reverted and reapplied
 * together across the two compare panes. The constructor captures both panes' scroll positions and
 * selection addresses. It also captures the areas and diff status of both AppRanges as they stand
 * when the block starts. Entries are then added one by one. Undo and Redo replay them in an order
 * chosen by the first entry's type, report progress and honour cancellation through RunMethodArgs,
 * and refresh the screen periodically. Both then restore the captured view through
 * RestoreScrollPositions.
 */
using Ixnenex.Common.Win32;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ixnenex.CommonUsLib.Dispatcher;
using Ixnenex.Common.Application;
using Ixnenex.Common.Threading;

namespace CompareWorksheets
{
    /// <summary>
    /// Every method that reads this[0] needs at least one entry; on an empty block the list indexer
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    internal class UndoRedoBlock : List<UndoRedoBase>
    {

        #region Interface



        #endregion
        #region Implementation



        #region Ctors and Dtors
        /// <summary>
        /// Must be built before any entry's change is made, because Undo and Redo put back exactly
        /// the view and areas captured here.
        /// </summary>
        public UndoRedoBlock(Excel._Application app, ITaskPaneBase activePane, ITaskPaneBase oppositePane, AppRange activeAppRange, AppRange oppositeAppRange)
        {
            _app = app;
            _activePane = activePane;
            this._scrollRow1 = activePane.ExcelWindow.ScrollRow;
            this._scrollColumn1 = activePane.ExcelWindow.ScrollColumn;
            // The selection is kept as absolute A1 text, for example $B$3:$D$7, so it can be
            // reselected after the range object is released. Without a selection the address stays
            // empty.
            var selection = activePane.ExcelWindow.RangeSelection;
            if (selection != null)
            {
                try
                {
                    _activeWindowRange = selection.get_AddressLocal(true, true, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
                }
                finally
                {
                    // RangeSelection hands back a COM object, so it is released here even if
                    // reading its address fails.
                    Marshal.ReleaseComObject(selection);
                }
            }
            selection = oppositePane.ExcelWindow.RangeSelection;
            if (selection != null)
            {
                try
                {
                    _oppositeWindowRange = selection.get_AddressLocal(true, true, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
                }
                finally
                {
                    Marshal.ReleaseComObject(selection);
                }
            }
            _oppositePane = oppositePane;
            this._scrollRow2 = oppositePane.ExcelWindow.ScrollRow;
            this._scrollColumn2 = oppositePane.ExcelWindow.ScrollColumn;
            _activeAppRange = activeAppRange;
            _activePos = new List<AreaPos>();
            // Clone areas.
            _activeAppRange.Areas.ForEach((item) => _activePos.Add((AreaPos)item.Clone()));
            // The saved status is written back by Undo; Redo recalculates the status instead of
            // using this copy.
            _activeStatus = _activeAppRange.Status;
            _oppositeAppRange = oppositeAppRange;
            _oppositePos = new List<AreaPos>();
            oppositeAppRange.Areas.ForEach((item) => _oppositePos.Add((AreaPos)item.Clone()));
            _oppositeStatus = _oppositeAppRange.Status;
        }

        #endregion
        #region Runtime



        #region Private region

        private Excel._Application _app;
        private ITaskPaneBase _activePane;
        private ITaskPaneBase _oppositePane;
        private AppRange _activeAppRange;
        private List<AreaPos> _activePos;
        private MakeDiffs.CellDiffStatus _activeStatus;
        private AppRange _oppositeAppRange;
        private List<AreaPos> _oppositePos;
        private MakeDiffs.CellDiffStatus _oppositeStatus;
        /// <summary>
        /// These stay empty when the pane had no selection at block start.
        /// </summary>
        private string _activeWindowRange = String.Empty;
        private string _oppositeWindowRange = String.Empty;
        /// <summary>
        /// The constructor always overwrites these; the default of 1 is the first row or column.
        /// </summary>
        private int _scrollRow1 = 1;
        private int _scrollColumn1 = 1;
        private int _scrollColumn2 = 1;
        private int _scrollRow2 = 1;

        #endregion

        #region Properties

        internal string ActiveWindowRange { get { return _activeWindowRange; } }
        
        /// <summary>
        /// UndoRedoList compares this with the requesting pane's ID to report whether the block
        /// belongs to that pane.
        /// </summary>
        internal string ActivePaneID { get { return _activePane.ID; } }

        /// <summary>
        /// Counts distinct Row1 values, not entries. For example, entries with Row1 of 3, 3 and 7
        /// give 2.
        /// </summary>
        internal int RowsCount { get { return this.Select(x => x.Row1).Distinct().Count(); } }

        #endregion
        #region Methods

        /// <summary>
        /// Disposes each entry before emptying the list. This hides List.Clear rather than
        /// overriding it, so a call made through a List&lt;UndoRedoBase&gt; reference empties the
        /// list without disposing anything.
        /// </summary>
        public void Clear()
        {
            foreach (var item in this)
            {
                item.Dispose();
            }
            base.Clear();
        }

        internal void AddUndoEntry(UndoRedoBase item)
        {
            this.Add(item);
        }

        /// <summary>
        /// Reverts the entries in an order set by the first entry's Type. MoveRow, DeleteRow and
        /// DeleteDiff run from first to last, and every other type from last to first; Redo uses
        /// the opposite direction for each. args may be null. When given, its Cancel flag stops the
        /// loop and its Position tracks progress.
        /// </summary>
        internal void Undo(RunMethodArgs args)
        {
            if (this[0].Type == UndoRedoType.MoveRow)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    this[i].Undo();
                    // The entry is reverted before Cancel is checked. After a cancel, that entry
                    // stays reverted, and the remaining ones are left as they are.
                    if (args != null)
                    {
                        if (args.Cancel)
                            break;
                        else args.Position++;
                    }
                    // Switching ScreenUpdating on and straight off again lets Excel repaint at i =
                    // 5, 10, 15 and so on. Updates otherwise stay suspended for the rest of the
                    // loop.
                    if ((i > 0) && (i % 5 == 0))
                    {
                        AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                        AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                    }
                }
                // After a MoveRow undo, the last entry's region is shown; the other branches use
                // the first entry.
                this[this.Count - 1].SetExcelRegion(_activePane, false);
            }
            else if ((this[0].Type == UndoRedoType.DeleteRow) || (this[0].Type == UndoRedoType.DeleteDiff))
            {
                int j = 0;
                int prevRow = -1;
                for (int i = 0; i < this.Count; i++)
                {
                    this[i].Undo();
                    if (args != null)
                    {
                        if (args.Cancel)
                            break;
                        else
                        {
                            // Progress advances once per change of Row1, so a run of adjacent
                            // entries for the same row counts as one step. For MoveRow, progress
                            // advances once per entry instead.
                            if (this[i].Row1 != prevRow)
                                args.Position++;
                        }
                    }
                    // j counts row changes rather than entries, so repaints happen at the 5th,
                    // 10th and later row runs. prevRow starts at -1, so the first entry always
                    // counts as a new row.
                    if (this[i].Row1 != prevRow)
                    {
                        prevRow = this[i].Row1;
                        j++;
                        if (j % 5 == 0)
                        {
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        }
                    }
                }
                this[0].SetExcelRegion(_activePane, false);
            }
            else
            {
                int j = 0;
                int prevRow = -1;
                // Types other than MoveRow, DeleteRow and DeleteDiff are reverted from the last
                // entry back to the first.
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    this[i].Undo();
                    if (args != null)
                    {
                        if (args.Cancel)
                            break;
                        else
                        {
                            if (this[i].Row1 != prevRow)
                                args.Position++;
                        }
                    }
                    if (this[i].Row1 != prevRow)
                    {
                        prevRow = this[i].Row1;
                        j++;
                        if (j % 5 == 0)
                        {
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        }
                    }
                }
                this[0].SetExcelRegion(_activePane, false);
            }
            // With AutoSelectDiff off, the areas and status captured at block start are put back
            // on the AppRanges. For DeleteRow blocks, only the active range is restored.
            if (_activeAppRange.Options.AutoSelectDiff == false)
            {
                _activeAppRange.Areas.Clear();
                _activeAppRange.Areas.AddRange(_activePos);
                _activeAppRange.Status = _activeStatus;
                if (this[0].Type != UndoRedoType.DeleteRow)
                {
                    _oppositeAppRange.Areas.Clear();
                    _oppositeAppRange.Areas.AddRange(_oppositePos);
                    _oppositeAppRange.Status = _oppositeStatus;
                }
            }
            RestoreScrollPositions();
        }

        /// <summary>
        /// Reapplies the entries in the opposite direction to Undo for each type. MoveRow,
        /// DeleteRow and DeleteDiff run from last to first, and other types from first to last.
        /// args is handled exactly as in Undo.
        /// </summary>
        internal void Redo(RunMethodArgs args)
        {
            if (this[0].Type == UndoRedoType.MoveRow)
            {
                string movedWindowRange = String.Empty;
                // When IsTheSameBook is false or the first entry's Pane1 has ID 2, Pane2's current
                // selection address is saved before the entries are redone, so it can be
                // reselected afterwards.
                if (!this[0].IsTheSameBook || this[0].Pane1.ID == "2")
                {
                    var selection = this[0].Pane2.ExcelWindow.RangeSelection;
                    try
                    {
                        movedWindowRange = selection.get_AddressLocal(true, true, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(selection);
                    }
                }
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    this[i].Redo();
                    if (args != null)
                    {
                        if (args.Cancel)
                            break;
                        else args.Position++;
                    }
                    if ((i > 0) && (i % 5 == 0))
                    {
                        AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                        AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                    }
                }
                // Reselects the saved address on AppRange2's worksheet inside Pane2's window, then
                // activates Pane1's window again. Any failure here is ignored so the rest of the
                // redo still runs.
                if (!String.IsNullOrEmpty(movedWindowRange))
                {
                    try
                    {
                        this[0].Pane2.ExcelWindow.Activate();
                        var movedTargetRange = this[0].AppRange2.Worksheet.Range[movedWindowRange];
                        if (movedTargetRange != null)
                        {
                            try
                            {
                                movedTargetRange.Select();
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(movedTargetRange);
                            }
                        }
                        this[0].Pane1.ExcelWindow.Activate();
                    }
                    catch { }
                }
                // Redo passes true to SetExcelRegion for MoveRow, DeleteRow and DeleteDiff blocks,
                // whereas Undo always passes false.
                this[this.Count - 1].SetExcelRegion(_activePane, true);
            }
            else if ((this[0].Type == UndoRedoType.DeleteRow) || (this[0].Type == UndoRedoType.DeleteDiff))
            {
                int j = 0;
                int prevRow = -1;
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    this[i].Redo();
                    if (args != null)
                    {
                        if (args.Cancel)
                            break;
                        else
                        {
                            if (this[i].Row1 != prevRow)
                                args.Position++;
                        }
                    }
                    if (this[i].Row1 != prevRow)
                    {
                        prevRow = this[i].Row1;
                        j++;
                        if (j % 5 == 0)
                        {
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        }
                    }
                }
                this[0].SetExcelRegion(_activePane, true);
            }
            else
            {
                string movedWindowRange = String.Empty;
                // In this branch, only MoveDiff blocks save and reselect Pane2's selection, under
                // the same book and pane condition as MoveRow.
                if (this[0].Type == UndoRedoType.MoveDiff)
                {
                    if (!this[0].IsTheSameBook || this[0].Pane1.ID == "2")
                    {
                        var selection = this[0].Pane2.ExcelWindow.RangeSelection;
                        try
                        {
                            movedWindowRange = selection.get_AddressLocal(true, true, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(selection);
                        }
                    }
                }
                int j = 0;
                int prevRow = -1;
                for (int i = 0; i < this.Count; i++)
                {
                    this[i].Redo();
                    if (args != null)
                    {
                        if (args.Cancel)
                            break;
                        else
                        {
                            if (this[i].Row1 != prevRow)
                                args.Position++;
                        }
                    }
                    if (this[i].Row1 != prevRow)
                    {
                        prevRow = this[i].Row1;
                        j++;
                        if (j % 5 == 0)
                        {
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                            AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                        }
                    }
                }
                if (!String.IsNullOrEmpty(movedWindowRange))
                {
                    try
                    {
                        this[0].Pane2.ExcelWindow.Activate();
                        var movedTargetRange = this[0].AppRange2.Worksheet.Range[movedWindowRange];
                        if (movedTargetRange != null)
                        {
                            try
                            {
                                movedTargetRange.Select();
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(movedTargetRange);
                            }
                        }
                        this[0].Pane1.ExcelWindow.Activate();
                    }
                    catch { }
                }
                this[this.Count - 1].SetExcelRegion(_activePane, false);
            }
            // Areas are restored from the start-of-block snapshot as in Undo. The status, however,
            // is recalculated with CalcActualStatus after the areas are put back.
            if (_activeAppRange.Options.AutoSelectDiff == false)
            {
                _activeAppRange.Areas.Clear();
                _activeAppRange.Areas.AddRange(_activePos);
                _activeAppRange.Status = _activeAppRange.CalcActualStatus();
                if (this[0].Type != UndoRedoType.DeleteRow)
                {
                    _oppositeAppRange.Areas.Clear();
                    _oppositeAppRange.Areas.AddRange(_oppositePos);
                    _oppositeAppRange.Status = _oppositeAppRange.CalcActualStatus();
                }
            }
            RestoreScrollPositions();
        }

        /// <summary>
        /// Puts both panes' scroll positions back to the values captured at block start. When
        /// AutoSelectDiff is off, it also reselects both saved selection addresses.
        /// </summary>
        internal void RestoreScrollPositions()
        {
            //if this pane is hidden, excelwindow is detached so ! We need to reset it
            if(_activePane.ExcelWindow == null) {
                if (_activePane.ID == "1")
                {
                    // The replacement is the visible task pane instance with the same ID, found
                    // through the engine. A pane whose ID is neither 1 nor 2 is not replaced.
                    _activePane = AddinManager.GetInstance().Engine.FindTaskPaneInstance(AddinManager.GetInstance().Engine.TaskPaneItem1, x => (x.ID == "1") && x.Visible);
                }
                if (_activePane.ID == "2")
                {
                    _activePane = AddinManager.GetInstance().Engine.FindTaskPaneInstance(AddinManager.GetInstance().Engine.TaskPaneItem2, x => (x.ID == "2") && x.Visible);
                }
            }
            
            _activePane.ExcelWindow.ScrollRow = this._scrollRow1;
            _activePane.ExcelWindow.ScrollColumn = this._scrollColumn1;
            if (_activeAppRange.Options.AutoSelectDiff == false)
            {
                // Application.Range resolves an unqualified address against the active sheet, so
                // each window is activated before its address is selected. The active pane is
                // handled last, so it ends up active.
                _oppositePane.ExcelWindow.Activate();
                var range = _app.Range[_oppositeWindowRange];
                if (range != null)
                {
                    try
                    {
                        range.Select();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(range);
                    }
                }
                _activePane.ExcelWindow.Activate();
                var range1 = _app.Range[_activeWindowRange];
                if (range1 != null)
                {
                    try
                    {
                        range1.Select();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(range1);
                    }
                }
            }
            _oppositePane.ExcelWindow.ScrollRow = this._scrollRow2;
            _oppositePane.ExcelWindow.ScrollColumn = this._scrollColumn2;
        }
        #endregion

        #endregion

        #endregion

    }

}
