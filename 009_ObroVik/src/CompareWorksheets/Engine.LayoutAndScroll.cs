/*
 * Sets up two Excel windows for comparing two worksheets and keeps their scroll positions in step.
 * LayoutWorkbooks resets each window to 100% zoom at the top-left cell. When both sheets belong to
 * one workbook it opens a second window on that workbook; it can also move the windows to the
 * stored rectangles or clear stray native minimize/maximize style bits. ConnectEvents and
 * DisconnectEvents manage the subscriptions to the scroll manager and Excel events, plus two
 * DeferredTimer debouncers. Scroll notifications store the latest vertical and horizontal
 * ScrollInfo and trigger DoHandleScrollPositionChanged, which maps the source pane's position
 * inside its compared range onto the other range and scrolls that window through DoSmartScrollRow
 * or DoSmartScrollColumn. The window activate, deactivate and position handlers keep the two
 * windows adjacent in z-order and keep the shared SwapPosition flag current.
 */
using ObroVik.AddIns.Common;
using DeferredTimer = ObroVik.AddIns.SplitWorkbook.DeferredTimer;
using ObroVik.AddIns.XL;
using ObroVik.Helpers.Dispatching;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;
using AdxHelper;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace CompareWorksheets
{
	internal partial class Engine : EngineBase
	{
        /// <summary>
        /// Standard Win32 index for GetWindowLong/SetWindowLong that reads or writes the window
        /// style bits, which is where WS_MAXIMIZE and WS_MINIMIZE live.
        /// </summary>
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Win32 style bits for a maximized and a minimized window. They are cleared one at a time
        /// with AND NOT so that every other style bit keeps its value.
        /// </summary>
        private const uint WS_MAXIMIZE = 0x01000000;
        private const uint WS_MINIMIZE = 0x20000000;
        /// <summary>
        /// Win32 GetWindow commands that return the window directly below (next) or directly above
        /// (previous) a given window in z-order.
        /// </summary>
        private const int GW_HWNDNEXT = 2;
        private const int GW_HWNDPREV = 3;

        /// <summary>
        /// layoutRequired true moves the windows to Options.Book1Position and
        /// Options.Book2Position. When false, the same-book path opens the second window minimized
        /// with screen updating off, and the two-book path only brings each window back to a normal
        /// state.
        /// </summary>
        private void LayoutWorkbooks(bool layoutRequired)
        {
            // Both rectangles must be set before they can be compared. If Book2 sits further left,
            // the two are swapped inside Options, so Book1Position is always the left rectangle
            // from here on. Example: Book1 Left 900 and Book2 Left 0 leads to a swap, so Book1
            // gets Left 0.
            if ((Options.Book1Position != Rectangle.Empty) &&
                (Options.Book2Position != Rectangle.Empty))
            {
                if (Options.Book2Position.Left < Options.Book1Position.Left)
                {
                    Rectangle temp = Options.Book2Position;
                    Options.Book2Position = Options.Book1Position;
                    Options.Book1Position = temp;
                }
            }
            
            // Both compared sheets are in _workbook1, so the second view has to be a new window on
            // that same workbook rather than a window of another workbook.
            if (IsTheSameBook == true)
            {
                Window window1 = WindowUtils.GetWindow(_workbook1);

                // Select sheet 1 in the active window.
                _worksheet1.Select(Type.Missing);

                // The view starts at 100% zoom, with row 1 and column 1 at the top-left and both
                // scroll bars visible. Later synchronization reads and writes ScrollRow and
                // ScrollColumn in these windows.
                window1.Zoom = 100;
                window1.ScrollColumn = 1;
                window1.ScrollRow = 1;
                if (!window1.DisplayVerticalScrollBar)
                    window1.DisplayVerticalScrollBar = true;
                if (!window1.DisplayHorizontalScrollBar)
                    window1.DisplayHorizontalScrollBar = true;

                WindowUtils.FlashWindow(window1);

                Window window2 = null;
                // When no placement follows, screen updating is turned off while the extra window
                // is created and minimized, so it does not briefly show up over the first window.
                // Updating is turned back on right after.
                if (layoutRequired == false)
                {
                    // create a new window for the same workbook.
                    AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;

                    window2 = _workbook1.NewWindow();
                    window2.WindowState = XlWindowState.xlMinimized;

                    AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                }
                else
                {
                    // With placement required, the new window stays in its default state because
                    // LayoutWindow positions it a few lines later.
                    window2 = _workbook1.NewWindow();
                }

                // select Sheet 2
                _worksheet2.Select(Type.Missing);

                // This runs after sheet 2 was selected following NewWindow, so the reset applies
                // to the second view. window1 keeps the sheet 1 selection made earlier.
                window2.Zoom = 100;
                window2.ScrollColumn = 1;
                window2.ScrollRow = 1;
                if (window2.DisplayVerticalScrollBar != true)
                    window2.DisplayVerticalScrollBar = true;
                if (window2.DisplayHorizontalScrollBar != true)
                    window2.DisplayHorizontalScrollBar = true;

                WindowUtils.FlashWindow(window2);

                // Book1Position goes to window1 and Book2Position to window2. Because of the swap
                // at the top, window1 lands in the left rectangle.
                if (layoutRequired == true)
                {
                    adxUtils.WriteLine("!!! LayoutWorkbooks. " + Options.Book1Position.ToString() + " " + Options.Book2Position.ToString(), null);
                    WindowUtils.LayoutWindow(window1, Options.Book1Position, false);
                    WindowUtils.LayoutWindow(window2, Options.Book2Position, true);
                }

                // window1 is reactivated at the end so the first sheet's window has focus, even
                // though the second window was created and configured last.
                window1.Activate();

                // Both RCWs are released here. The windows themselves stay open in Excel; only the
                // .NET references are dropped.
                Marshal.ReleaseComObject(window1);
                Marshal.ReleaseComObject(window2);
            }
            else
            {
                // Two different workbooks: each one already has its own window, so nothing is
                // created. Each window gets the same reset, and then either placement or state
                // cleanup.
                Window window1 = WindowUtils.GetWindow(_workbook1);
                if (window1 != null)
                {
                    // The try/finally releases the window RCW even when a COM property setter
                    // throws partway through.
                    try
                    {
                        window1.Zoom = 100;
                        window1.ScrollColumn = 1;
                        window1.ScrollRow = 1;
                        if (!window1.DisplayVerticalScrollBar)
                            window1.DisplayVerticalScrollBar = true;
                        if (!window1.DisplayHorizontalScrollBar)
                            window1.DisplayHorizontalScrollBar = true;

                        WindowUtils.FlashWindow(window1);

                        if (layoutRequired == true)
                        {
                            WindowUtils.LayoutWindow(window1, Options.Book1Position, false);
                        }
                        else
                        {
                            // Without placement, the window is only made normal. If Excel reports
                            // a state other than xlNormal, setting xlNormal is enough. If Excel
                            // already reports xlNormal, the native style may still carry a
                            // maximize or minimize bit, so that bit is removed directly.
                            IntPtr windowHandle = WindowUtils.GetWindowHandle(window1);
                            if (windowHandle != IntPtr.Zero)
                            {
                                // A zero handle skips this whole cleanup, because the native style
                                // cannot be read without a window handle.
                                if (window1.WindowState != XlWindowState.xlNormal)
                                {
                                    window1.WindowState = XlWindowState.xlNormal;
                                }
                                else
                                {
                                    if (WindowUtils.IsWindowMaximizedAPI(windowHandle) == true)
                                    {
                                        // This is the case when IsWindowMaximizedAPI() is called before the code that called PlaceAndSizeWindow() is executed.
                                        // We must undo WS_MAXIMIZE bit we set in PlaceAndSizeWindow().
                                        uint flags = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, GWL_STYLE).ToInt64();
                                        // Only the maximize bit is removed. Example with arbitrary
                                        // bits: 0x01CF0000 & ~0x01000000 gives 0x00CF0000. The
                                        // value is read as 64-bit and cast to uint, which keeps
                                        // the low 32 style bits.
                                        flags &= ~WS_MAXIMIZE;
                                        WinAPI.SetWindowLongCheckUnicode(windowHandle, GWL_STYLE, new IntPtr((long)flags));
                                    }
                                    if (WindowUtils.IsWindowMinimizedAPI(windowHandle) == true)
                                    {
                                        // This is the case when IsWindowMinimizedAPI() is called before the code that called PlaceAndSizeWindow() is executed.
                                        // We must undo WS_MINIMIZE bit we set in PlaceAndSizeWindow().
                                        uint flags = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, GWL_STYLE).ToInt64();
                                        // Same cleanup for the minimize bit. If both bits were
                                        // set, both checks run one after another and both bits get
                                        // cleared.
                                        flags &= ~WS_MINIMIZE;
                                        WinAPI.SetWindowLongCheckUnicode(windowHandle, GWL_STYLE, new IntPtr((long)flags));
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // This releases only the RCW obtained from WindowUtils.GetWindow. The
                        // window stays open.
                        Marshal.ReleaseComObject(window1);
                    }
                }
                // Excel collections start at index 1, so this is the first window of the second
                // workbook. Unlike window1, it does not go through WindowUtils.GetWindow.
                Window window2 = _workbook2.Windows[1];
                if (window2 != null)
                {
                    try
                    {
                        window2.Zoom = 100;
                        window2.ScrollColumn = 1;
                        window2.ScrollRow = 1;
                        if (!window2.DisplayVerticalScrollBar)
                            window2.DisplayVerticalScrollBar = true;
                        if (!window2.DisplayHorizontalScrollBar)
                            window2.DisplayHorizontalScrollBar = true;

                        WindowUtils.FlashWindow(window2);

                        if (layoutRequired == true)
                        {
                            // The second workbook's window goes to Book2Position, which after the
                            // swap at the top is the right-hand rectangle.
                            WindowUtils.LayoutWindow(window2, Options.Book2Position, true);
                        }
                        else
                        {
                            IntPtr windowHandle = WindowUtils.GetWindowHandle(window2);
                            if (windowHandle != IntPtr.Zero)
                            {
                                // Same state cleanup as for window1: use the Excel state if it is
                                // not normal, otherwise clear the native maximize or minimize bit.
                                if (window2.WindowState != XlWindowState.xlNormal)
                                {
                                    window2.WindowState = XlWindowState.xlNormal;
                                }
                                else
                                {
                                    if (WindowUtils.IsWindowMaximizedAPI(windowHandle) == true)
                                    {
                                        // This is the case when IsWindowMaximizedAPI() is called before the code that called PlaceAndSizeWindow() is executed.
                                        // We must undo WS_MAXIMIZE bit we set in PlaceAndSizeWindow().
                                        uint flags = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, GWL_STYLE).ToInt64();
                                        flags &= ~WS_MAXIMIZE;
                                        WinAPI.SetWindowLongCheckUnicode(windowHandle, GWL_STYLE, new IntPtr((long)flags));
                                    }
                                    if (WindowUtils.IsWindowMinimizedAPI(windowHandle) == true)
                                    {
                                        // This is the case when IsWindowMinimizedAPI() is called before the code that called PlaceAndSizeWindow() is executed.
                                        // We must undo WS_MINIMIZE bit we set in PlaceAndSizeWindow().
                                        uint flags = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, GWL_STYLE).ToInt64();
                                        flags &= ~WS_MINIMIZE;
                                        WinAPI.SetWindowLongCheckUnicode(windowHandle, GWL_STYLE, new IntPtr((long)flags));
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(window2);
                    }
                }

                // we need to active the window1
                adxWorkbookUtils.ActivateIfNotActive((Workbook)_workbook1);
            }
        }

        /// <summary>
        /// Does nothing when already connected, so repeated calls do not attach handlers twice. The
        /// scroll manager and the shutdown hook are created only if missing, but both timers are
        /// created fresh on every connect.
        /// </summary>
        private void ConnectEvents()
        {
            if (_eventsConnected == true)
            {
                return;
            }

            if (_scrollManager == null)
            {
                _scrollManager = new xlScrollManager();
            }
            // Three scroll-manager handlers are attached later, through AsyncDispatcher with the
            // value 500, instead of right away. Notifications raised before that callback runs are
            // not handled. WindowPosChanged is attached immediately.
            AsyncDispatcher.PostCallback("ConnectEvents.ScrollPositionChanged", (object x) =>
            {
                _scrollManager.ScrollPositionChanged += _scrollManager_ScrollPositionChanged;
                _scrollManager.WindowActivate += _scrollManager_WindowActivate;
                _scrollManager.WindowDeactivate += _scrollManager_WindowDeactivate;
            }, null, 500);
            _scrollManager.WindowPosChanged += _scrollManager_WindowPosChanged;

            // Excel application events for window activation, sheet activation, selection change
            // and workbook closing are routed to this engine. DisconnectEvents removes the same
            // four.
            Manager.ExcelEvents.WindowActivate += ExcelEvents_WindowActivate;
            Manager.ExcelEvents.SheetActivate += ExcelEvents_SheetActivate;
            Manager.ExcelEvents.SheetSelectionChange += ExcelEvents_SheetSelectionChange;

            Manager.ExcelEvents.WorkbookBeforeClose += ExcelEvents_WorkbookBeforeClose;

            if (_shutdownHook == null)
            {
                // The hook survives a reconnect only if DisconnectEvents did not run in between,
                // since that method disposes it and sets it to null.
                _shutdownHook = new CustomHook(4);
                _shutdownHook.OnCallback += OnShutdownHookCallback;
            }

            // Selection-change and scroll handling go through DeferredTimer objects, so a burst of
            // notifications ends in one later call of DoHandleSheetSelectionChange or
            // DoHandleScrollPositionChanged instead of one call per notification.
            _sheetSelectionChanged = new DeferredTimer(250, DoHandleSheetSelectionChange);
            _scrollPositionChanged = new DeferredTimer(200, DoHandleScrollPositionChanged);
            
            // The flag is set only after everything is wired up. An exception earlier in this
            // method leaves it false, so the next call tries again.
            _eventsConnected = true;
        }

        /// <summary>
        /// Reverses ConnectEvents. It unhooks the handlers, disposes the scroll manager, hook and
        /// timers, and sets each field to null so that ConnectEvents rebuilds them.
        /// </summary>
        private void DisconnectEvents()
        {
            if (_eventsConnected == false)
            {
                return;
            }

            if (_scrollManager != null)
            {
                _scrollManager.ScrollPositionChanged -= _scrollManager_ScrollPositionChanged;
                _scrollManager.WindowPosChanged -= _scrollManager_WindowPosChanged;
                _scrollManager.WindowActivate -= _scrollManager_WindowActivate;
                _scrollManager.WindowDeactivate -= _scrollManager_WindowDeactivate;

                // The scroll manager is disposed, not just unhooked, so a later ConnectEvents
                // creates a new instance.
                _scrollManager.Dispose();
            }
            _scrollManager = null;

            // Stored scroll notifications are dropped so that a later connect does not replay a
            // scroll from the previous session.
            _latestScrollPositionInfoV = null;
            _latestScrollPositionInfoH = null;

            Manager.ExcelEvents.WindowActivate -= ExcelEvents_WindowActivate;
            Manager.ExcelEvents.SheetActivate -= ExcelEvents_SheetActivate;
            Manager.ExcelEvents.SheetSelectionChange -= ExcelEvents_SheetSelectionChange;

			Manager.ExcelEvents.WorkbookBeforeClose -= ExcelEvents_WorkbookBeforeClose;

            if (_shutdownHook != null)
            {
                _shutdownHook.OnCallback -= OnShutdownHookCallback;
                _shutdownHook.Dispose();
            }
            _shutdownHook = null;

            // Disposing the timers stops any queued call to the debounced handlers after
            // disconnection.
            if (_sheetSelectionChanged != null)
            {
                _sheetSelectionChanged.Dispose();
            }
            _sheetSelectionChanged = null;

            if (_scrollPositionChanged != null)
            {
                _scrollPositionChanged.Dispose();
            }
            _scrollPositionChanged = null;

            _eventsConnected = false;
        }

        /// <summary>
        /// Detaches the four scroll-manager handlers but keeps the manager alive. Every call must
        /// be matched by EnableScrollManager: two adds without a removal in between would deliver
        /// each notification twice.
        /// </summary>
        private void DisableScrollManager()
        {
            if (_scrollManager != null)
            {
                _scrollManager.ScrollPositionChanged -= _scrollManager_ScrollPositionChanged;
                _scrollManager.WindowPosChanged -= _scrollManager_WindowPosChanged;
                _scrollManager.WindowActivate -= _scrollManager_WindowActivate;
                _scrollManager.WindowDeactivate -= _scrollManager_WindowDeactivate;
            }
        }

        /// <summary>
        /// Re-attaches the same four handlers that DisableScrollManager removed. It does nothing
        /// once DisconnectEvents has set the manager to null.
        /// </summary>
        private void EnableScrollManager()
        {
            if (_scrollManager != null)
            {
                _scrollManager.ScrollPositionChanged += _scrollManager_ScrollPositionChanged;
                _scrollManager.WindowPosChanged += _scrollManager_WindowPosChanged;
                _scrollManager.WindowActivate += _scrollManager_WindowActivate;
                _scrollManager.WindowDeactivate += _scrollManager_WindowDeactivate;
            }
        }

        /// <summary>
        /// Only the newest notification per orientation is kept, overwriting any earlier one. When
        /// the debounce timer fires, only the last vertical and last horizontal position of a burst
        /// are processed.
        /// </summary>
        private void _scrollManager_ScrollPositionChanged(object sender, ScrollInfo e)
        {
            if (e.Orientation == ScrollOrientation.VerticalScroll)
            {
                _latestScrollPositionInfoV = e;
            }

            if (e.Orientation == ScrollOrientation.HorizontalScroll)
            {
                _latestScrollPositionInfoH = e;
            }

            // The timer may be null after DisconnectEvents. Passing null tells
            // DoHandleScrollPositionChanged to take its input from the stored scroll notifications
            // rather than from an activated pane.
            if (_scrollPositionChanged != null)
            {
                _scrollPositionChanged.DoAction(null);
            }
        }

        /// <summary>
        /// Finds the tracking pane (the window the user scrolled) and the tracked pane (the other
        /// window). The handler returns if either pane is in the OppositePaneMissed state or its
        /// window does not show the compared sheet. Otherwise it scrolls the tracked window so it
        /// shows the matching part of its compared range, row by row and column by column.
        /// </summary>
        private void DoHandleScrollPositionChanged(object activePane)
        {
            AppRange trackingRange = null;
            AppRange trackedRange = null;
            ITaskPaneBase trackedTaskPane = null;
            ITaskPaneBase trackingTaskPane = null;
            
            bool scrollRowChanged = false;
            bool scrollColumnChanged = false;

            // A non-null argument means a sheet was activated. That pane becomes the source, and
            // both rows and columns are synchronized.
            if (activePane != null)
            {
                // there was Sheet.Activate event
                trackingTaskPane = activePane as ITaskPaneBase;
                
                scrollRowChanged = true;
                scrollColumnChanged = true;
            }
            else
            {
                // The pane is found by comparing each pane's Excel window handle with the window
                // that raised the scroll. Pane 1 is checked first, then pane 2. The stored
                // notification is cleared once consumed.
                if (_latestScrollPositionInfoV != null)
                {
                    // there was scroll position change
                    trackingTaskPane = FindTaskPaneInstance(TaskPaneItem1, bits => bits.ID == "1" && bits.Visible == true && bits.ExcelWindowHandle == _latestScrollPositionInfoV.MainWindow)
                        ?? FindTaskPaneInstance(TaskPaneItem2, bits => bits.ID == "2" && bits.Visible == true && bits.ExcelWindowHandle == _latestScrollPositionInfoV.MainWindow);

                    _latestScrollPositionInfoV = null;

                    scrollRowChanged = true;
                }

                // The vertical notification wins when choosing the source pane. The horizontal one
                // only picks the pane if the vertical one found none, but it still marks columns
                // as changed.
                if (_latestScrollPositionInfoH != null)
                {
                    // there was scroll position change
                    if (trackingTaskPane == null)
                    {
                        trackingTaskPane = FindTaskPaneInstance(TaskPaneItem1, bits => bits.ID == "1" && bits.Visible == true && bits.ExcelWindowHandle == _latestScrollPositionInfoH.MainWindow)
                            ?? FindTaskPaneInstance(TaskPaneItem2, bits => bits.ID == "2" && bits.Visible == true && bits.ExcelWindowHandle == _latestScrollPositionInfoH.MainWindow);
                    }

                    _latestScrollPositionInfoH = null;

                    scrollColumnChanged = true;
                }
            }

            // Ranges and panes are paired crosswise. A source pane with ID "1" reads
            // _appCurrentRange1 and drives pane 2 and _appCurrentRange2; any other ID uses the
            // reverse. The tracked pane must be visible.
            if (trackingTaskPane != null)
            {
                if (trackingTaskPane.ID == "1")
                {
                    trackingRange = _appCurrentRange1;
                    trackedTaskPane = FindTaskPaneInstance(TaskPaneItem2, bits => bits.ID == "2" && bits.Visible == true);
                    trackedRange = _appCurrentRange2;
                }
                else
                {
                    trackingRange = _appCurrentRange2;
                    trackedTaskPane = FindTaskPaneInstance(TaskPaneItem1, bits => bits.ID == "1" && bits.Visible == true);
                    trackedRange = _appCurrentRange1;
                }
            }

            // The function returns early if the source pane has no opposite pane, or if its window
            // shows a different sheet than its compared range. A chart sheet also returns here,
            // because the cast gives null.
            if (trackingTaskPane != null)
            {
                if (trackingTaskPane.State == PaneState.OppositePaneMissed)
                {
                    return;
                }

                _Worksheet _leftSheet = trackingTaskPane.ExcelWindow.ActiveSheet as _Worksheet;
                if (_leftSheet != null)
                {
                    try
                    {
                        // The sheet RCW is released in finally, so it is freed even when the name
                        // check returns.
                        if (_leftSheet.Name != trackingRange.Worksheet.Name)
                        {
                            return;
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(_leftSheet);
                    }
                }
                else
                {
                    return;
                }
            }
            // Same two checks for the target window. Scrolling it while it shows another sheet
            // would move a view that is unrelated to the comparison.
            if (trackedTaskPane != null)
            {
                if (trackedTaskPane.State == PaneState.OppositePaneMissed)
                {
                    return;
                }
                _Worksheet _rightSheet = trackedTaskPane.ExcelWindow.ActiveSheet as _Worksheet;
                if (_rightSheet != null)
                {
                    try
                    {
                        if (_rightSheet.Name != trackedRange.Worksheet.Name)
                        {
                            return;
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(_rightSheet);
                    }
                }
                else
                {
                    return;
                }
            }

            if ((trackingRange != null) && (trackedRange != null))
            {
                // An empty compared range on either side leaves no rows to map, so nothing is
                // scrolled.
                if (trackingRange.CellsStatus.Rows == 0 || trackedRange.CellsStatus.Rows == 0)
                {
                    return;
                }
                Microsoft.Office.Interop.Excel.Range curRange = trackingRange.GetCurrentRange();
                if (curRange != null)
                {
                    try
                    {
                        // ScrollRow and ScrollColumn are the row and column shown at the top-left
                        // of the source window. They are read before intersecting, for the offset
                        // math below.
                        int smartScrollRow = trackingTaskPane.ExcelWindow.ScrollRow;
                        int smartScrollColumn = trackingTaskPane.ExcelWindow.ScrollColumn;

                        Range visibleRange = trackingTaskPane.ExcelWindow.VisibleRange;
                        if (visibleRange != null)
                        {
                            try
                            {
                                Range intersectRange = null;
                                try
                                {
                                    // Application.Intersect gives the part of the compared range
                                    // currently on screen. Any COM error is treated like no
                                    // overlap, which sends control to the else branch.
                                    intersectRange = AddinManager.GetInstance().ExcelApp.Intersect(curRange, visibleRange,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                }
                                catch
                                {
                                    intersectRange = null;
                                }

                                if (intersectRange != null)
                                {
                                    try
                                    {
                                        if (scrollRowChanged)
                                        {
                                            // rowOffset is how far the first visible row lies
                                            // inside the compared range. Example: the range starts
                                            // at row 5 and the window shows rows 12 onward, so the
                                            // intersection starts at 12 and rowOffset is 7.
                                            int rowOffset = intersectRange.Row - curRange.Row;

                                            // The offset is mapped through the tracking range's
                                            // CellsStatus to an offset into the tracked range. A
                                            // negative result is clamped to 0, so the check that
                                            // follows always passes.
                                            int rowCrossOfs = trackingRange.CellsStatus.GetRowCrossReference(rowOffset);
                                            if (rowCrossOfs < 0)
                                            {
                                                rowCrossOfs = 0;
                                            }
                                            if (rowCrossOfs >= 0)
                                            {
                                                Range oppositeCrossRange = trackedRange.GetExcelRange(rowCrossOfs);
                                                if (oppositeCrossRange != null)
                                                {
                                                    try
                                                    {
                                                        int newRow; 
                                                        // rowOffset 0 means the range's first row is on
                                                        // screen and the window may show rows above it. The
                                                        // tracked window is given the same gap above its own
                                                        // range. Example: range at row 10 with ScrollRow 4
                                                        // is a gap of 6; with the opposite row at 15, newRow
                                                        // is 9.
                                                        if (rowOffset == 0)
                                                        {
                                                            // special case when the scroll keeps intersectRange on the top of the visible area
                                                            int windowScrollRow = curRange.Row - smartScrollRow;
                                                            int rowDifference = oppositeCrossRange.Row - windowScrollRow;

                                                            // If the gap would push the target above row 1, the
                                                            // target scrolls to row 1 instead.
                                                            if (rowDifference < 1)
                                                            {
                                                                DoSmartScrollRow(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle, 1);
                                                            }
                                                            else
                                                            {
                                                                // When the mapped offset lies at or past the tracked
                                                                // range's row count, the row before the returned
                                                                // cell is used.
                                                                if(rowCrossOfs >= trackedRange.CellsStatus.Rows)
                                                                {
                                                                    newRow = oppositeCrossRange.Row - 1;
                                                                }
                                                                else
                                                                {
                                                                    newRow = rowDifference;
                                                                }

                                                                DoSmartScrollRow(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle, newRow);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Normal case: the tracked window's top row is set
                                                            // to the mapped row. When the mapped offset reaches
                                                            // past the tracked range's row count, one row above
                                                            // it is used.
                                                            if (rowCrossOfs >= trackedRange.CellsStatus.Rows)
                                                            {
                                                                newRow = oppositeCrossRange.Row - 1;
                                                            }
                                                            else
                                                            {
                                                                newRow = oppositeCrossRange.Row;
                                                            }
                                                            DoSmartScrollRow(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle, newRow);
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        Marshal.ReleaseComObject(oppositeCrossRange);
                                                    }
                                                }
                                            }
                                        }

                                        if (scrollColumnChanged)
                                        {
                                            // Columns use a plain offset, not a cross-reference,
                                            // and the offset can be negative. Example: range at
                                            // column 3, ScrollColumn 5 gives offset 2; tracked
                                            // range at column 2 gives 4; with 2 tracked columns
                                            // this is capped to 2+2-1=3.
                                            int colOffset = smartScrollColumn - curRange.Column;
                                            Microsoft.Office.Interop.Excel.Range curScrollRange = trackedRange.GetCurrentRange();
                                            if (curScrollRange != null)
                                            {
                                                try
                                                {
                                                    int newColumn = curScrollRange.Column + colOffset;
                                                    if (newColumn >= curScrollRange.Column + trackedRange.CellsStatus.Columns)
                                                    {
                                                        newColumn = curScrollRange.Column + trackedRange.CellsStatus.Columns - 1;
                                                    }
                                                    // Column 1 is the lowest valid scroll column, so any
                                                    // zero or negative result is raised to 1.
                                                    if (newColumn <= 0)
                                                    {
                                                        newColumn = 1;
                                                    }

                                                    DoSmartScrollColumn(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle, newColumn);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(curScrollRange);
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(intersectRange);
                                    }
                                }
                                else
                                {
                                    // In the case when the tracking range and the visible range don't intersect
                                    // we just need to position on tracked sheet visible area, so it contains current cell on the tracking pane.

                                    adxRangeUtils.TExcelRangePos trackingRangePos = adxRangeUtils.GetRangePos(curRange);
                                    // With no overlap, the whole compared range is either above,
                                    // below, left or right of the visible area. The tracked window
                                    // is then scrolled so its own range sits at the matching edge.
                                    adxRangeUtils.TExcelRangePos trackingWindowPos = adxRangeUtils.GetRangePos(visibleRange);

                                    if (scrollRowChanged)
                                    {
                                        // Range below the window: the tracked range's top row is
                                        // placed near the bottom of a window of the same height.
                                        // Example: visible rows 1 to 30 and target top row 50 give
                                        // 50 - 29 + 1 = 22, so rows 22 to 51 are shown.
                                        if (trackingRangePos.TopLeft.Row > trackingWindowPos.BottomRight.Row)
                                        {
                                            Microsoft.Office.Interop.Excel.Range newTargetRange = trackedRange.GetCurrentRange();
                                            if (newTargetRange != null)
                                            {
                                                try
                                                {
                                                    adxRangeUtils.TExcelRangePos newTargetRangePos = adxRangeUtils.GetRangePos(newTargetRange);

                                                    DoSmartScrollRow(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle,
                                                        newTargetRangePos.TopLeft.Row - (trackingWindowPos.BottomRight.Row - trackingWindowPos.TopLeft.Row) + 1);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(newTargetRange);
                                                }
                                            }
                                        }

                                        // Range above the window: the tracked window's top row
                                        // becomes the last row of the tracked range, so that range
                                        // sits just above the visible area.
                                        if (trackingRangePos.BottomRight.Row < trackingWindowPos.TopLeft.Row)
                                        {
                                            Microsoft.Office.Interop.Excel.Range newTargetRange = trackedRange.GetCurrentRange();
                                            if (newTargetRange != null)
                                            {
                                                try
                                                {
                                                    adxRangeUtils.TExcelRangePos newTargetRangePos = adxRangeUtils.GetRangePos(newTargetRange);

                                                    DoSmartScrollRow(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle,
                                                        newTargetRangePos.BottomRight.Row);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(newTargetRange);
                                                }
                                            }
                                        }
                                    }

                                    if (scrollColumnChanged)
                                    {
                                        // Range to the right: the tracked range's first column is
                                        // placed near the right edge, using the source window's
                                        // visible width. The result is raised to at least column
                                        // 1.
                                        if (trackingRangePos.TopLeft.Column > trackingWindowPos.BottomRight.Column)
                                        {
                                            Microsoft.Office.Interop.Excel.Range newTargetRange = trackedRange.GetCurrentRange();
                                            if (newTargetRange != null)
                                            {
                                                try
                                                {
                                                    adxRangeUtils.TExcelRangePos newTargetRangePos = adxRangeUtils.GetRangePos(newTargetRange);

                                                    int newColumn = newTargetRangePos.TopLeft.Column - (trackingWindowPos.BottomRight.Column - trackingWindowPos.TopLeft.Column) + 1;
                                                    if (newColumn <= 0)
                                                    {
                                                        newColumn = 1;
                                                    }

                                                    DoSmartScrollColumn(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle, newColumn);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(newTargetRange);
                                                }
                                            }
                                        }

                                        // Range to the left: the tracked window's first visible
                                        // column becomes the last column of the tracked range.
                                        if (trackingRangePos.BottomRight.Column < trackingWindowPos.TopLeft.Column)
                                        {
                                            Microsoft.Office.Interop.Excel.Range newTargetRange = trackedRange.GetCurrentRange();
                                            if (newTargetRange != null)
                                            {
                                                try
                                                {
                                                    adxRangeUtils.TExcelRangePos newTargetRangePos = adxRangeUtils.GetRangePos(newTargetRange);

                                                    DoSmartScrollColumn(trackedTaskPane.ExcelWindow, trackedTaskPane.ExcelWindowHandle,
                                                        newTargetRangePos.BottomRight.Column);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(newTargetRange);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(visibleRange);
                            }
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(curRange);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the window's top row to newRow using SmallScroll by the difference, with Down as
        /// the first argument and Up as the second. Example: ScrollRow 20 and newRow 12 scroll up
        /// 8. Nothing happens when the row already matches.
        /// </summary>
        private void DoSmartScrollRow(Window window, IntPtr excelWindowHandle, int newRow)
        {
            if (window.ScrollRow != newRow)
            {
                // IgnoreWindow holds the target handle only while the scroll runs. The finally
                // block resets it to zero even when SmallScroll throws, so the window is not left
                // marked.
                _scrollManager.IgnoreWindow = excelWindowHandle;
                try
                {
                    if (window.ScrollRow > newRow)
                    {
                        // scroll up
                        window.SmallScroll(Type.Missing, window.ScrollRow - newRow, Type.Missing, Type.Missing);
                    }
                    else
                    {
                        // scroll down
                        window.SmallScroll(newRow - window.ScrollRow, Type.Missing, Type.Missing, Type.Missing);
                    }
                }
                finally
                {
                    _scrollManager.IgnoreWindow = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Same approach for columns. SmallScroll takes ToRight as the third argument and ToLeft as
        /// the fourth. Example: ScrollColumn 2 and newColumn 7 scroll right 5.
        /// </summary>
        private void DoSmartScrollColumn(Window window, IntPtr excelWindowHandle, int newColumn)
        {
            if (window.ScrollColumn != newColumn)
            {
                _scrollManager.IgnoreWindow = excelWindowHandle;
                try
                {
                    if (window.ScrollColumn > newColumn)
                    {
                        // scroll left
                        window.SmallScroll(Type.Missing, Type.Missing, Type.Missing, window.ScrollColumn - newColumn);
                    }
                    else
                    {
                        // scroll right
                        window.SmallScroll(Type.Missing, Type.Missing, newColumn - window.ScrollColumn, Type.Missing);
                    }
                }
                finally
                {
                    _scrollManager.IgnoreWindow = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Handles activation of one compared window. It does nothing while _skipWindowActivate is
        /// set by a recent minimize. It then looks for the pane whose window handle matches,
        /// accepting panes that are visible or flagged ActualPane.
        /// </summary>
        private void _scrollManager_WindowActivate(object sender, WindowInfo e)
        {
            if (_skipWindowActivate == true)
            {
                return;
            }

            ITaskPaneBase activePane = FindTaskPaneInstance(TaskPaneItem1, bits => bits.ID == "1" 
                                                                                    && (bits.Visible == true || bits.ActualPane == true) 
                                                                                    && bits.ExcelWindowHandle == e.Handle)
                    ?? FindTaskPaneInstance(TaskPaneItem2, bits => bits.ID == "2"
                                                                    && (bits.Visible == true || bits.ActualPane == true)
                                                                    && bits.ExcelWindowHandle == e.Handle);
            if (activePane != null)
            {
                try
                {
                    ITaskPaneBase oppositePane = null;
                    if (activePane.ID == "1")
                    {
                        oppositePane = FindTaskPaneInstance(TaskPaneItem2, bits => bits.ID == "2" && (bits.Visible == true || bits.ActualPane == true));
                    }
                    else
                    {
                        oppositePane = FindTaskPaneInstance(TaskPaneItem1, bits => bits.ID == "1" && (bits.Visible == true || bits.ActualPane == true));
                    }

                    if (oppositePane != null)
                    {
                        // Checks the windows directly below and above the activated one in
                        // z-order. If neither is the opposite pane's window, the pair was split by
                        // another window.
                        IntPtr oppositeWindow = WinAPI.GetWindowEx(e.Handle, GW_HWNDNEXT);
                        IntPtr oppositeRootWindow = WinAPI.GetWindowEx(e.Handle, GW_HWNDPREV);

                        if( oppositeWindow != oppositePane.ExcelWindowHandle && oppositeRootWindow != oppositePane.ExcelWindowHandle)
                        {
                            // Later, through AsyncDispatcher with the value 300, the opposite
                            // window is brought forward first: it is restored if minimized,
                            // otherwise activated. Then the activated window is activated again so
                            // it stays on top, and both compared windows sit together.
                            AsyncDispatcher.PostCallback("ScrollManager.WindowActivate", (object x) =>
                            {
                                // During these programmatic activations, the scroll-manager
                                // handlers, the add-in's Excel events, screen updating, user input
                                // and Excel events are all switched off. The finally block turns
                                // each one back on (true) whatever its earlier value was.
                                DisableScrollManager();
                                AddinManager.GetInstance().ExcelEvents.Enabled = false;
                                AddinManager.GetInstance().ExcelApp.ScreenUpdating = false;
                                AddinManager.GetInstance().ExcelApp.Interactive = false;
                                AddinManager.GetInstance().ExcelApp.EnableEvents = false;
                                try
                                {
                                    if (oppositePane.ExcelWindow.WindowState == XlWindowState.xlMinimized)
                                    {
                                        oppositePane.ExcelWindow.WindowState = XlWindowState.xlNormal;
                                    }
                                    else
                                    {
                                        oppositePane.ExcelWindow.Activate();
                                    }
                                    activePane.ExcelWindow.Activate();
                                }
                                finally
                                {
                                    EnableScrollManager();
                                    AddinManager.GetInstance().ExcelEvents.Enabled = true;
                                    AddinManager.GetInstance().ExcelApp.ScreenUpdating = true;
                                    AddinManager.GetInstance().ExcelApp.Interactive = true;
                                    AddinManager.GetInstance().ExcelApp.EnableEvents = true;
                                }
                            }, null, 300);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When a compared window is deactivated because it was minimized, _skipWindowActivate is
        /// set and then cleared by a posted callback with the value 300. Activations in that window
        /// are ignored, so the opposite window is not pulled forward.
        /// </summary>
        private void _scrollManager_WindowDeactivate(object sender, WindowInfo e)
        {
            ITaskPaneBase activePane = FindTaskPaneInstance(TaskPaneItem1, bits => bits.ID == "1"
                                                                                    && (bits.Visible == true || bits.ActualPane == true)
                                                                                    && bits.ExcelWindowHandle == e.Handle)
                    ?? FindTaskPaneInstance(TaskPaneItem2, bits => bits.ID == "2"
                                                                    && (bits.Visible == true || bits.ActualPane == true)
                                                                    && bits.ExcelWindowHandle == e.Handle);
            if (activePane != null)
            {
                try
                {
                    if (activePane.ExcelWindow != null &&
                        activePane.ExcelWindow.WindowState == XlWindowState.xlMinimized)
                    {
                        _skipWindowActivate = true;
                        AsyncDispatcher.PostCallback("ScrollManager.WindowDeactivate", (object x) =>
                        {
                            _skipWindowActivate = false;
                        }, null, 300);
                    }
                }
                catch { }
            }
        }

        private void _scrollManager_WindowPosChanged(object sender, WindowInfo e)
        {
            // Windows moves minimized windows to (-32000, -32000). Position events at that point,
            // and stored pane positions at that point, are ignored so a minimized window does not
            // count as a real location.
            Point hiddenPoint = new Point(-32000, -32000);
            if (e.Position.Location == hiddenPoint)
            {
                return; // skip the hidden win position
            }

            // Each pane is accepted if it is visible or flagged ActualPane. Either one may be
            // null, which limits the steps below.
            ITaskPaneBase pane1 = FindTaskPaneInstance(TaskPaneItem1, bits => bits.ID == "1" && (bits.Visible == true || bits.ActualPane == true));
            ITaskPaneBase pane2 = FindTaskPaneInstance(TaskPaneItem2, bits => bits.ID == "2" && (bits.Visible == true || bits.ActualPane == true));
            
            // move the window to the desired location
            if (pane1 != null && pane1.ExcelWindowHandle == e.Handle)
            {
                pane1.UpdateContainerControl(true);
            }
            if (pane2 != null && pane2.ExcelWindowHandle == e.Handle && pane2 != null)
            {
                pane2.UpdateContainerControl(true);
            }

            // check the relative position of the panels, we need to keep track of it
            if (pane1 != null && pane2 != null)
            {
                ITaskPaneBase changedPane = null;
                ITaskPaneBase anotherPane = null;
                if (pane1.ExcelWindowHandle == e.Handle)
                {
                    changedPane = pane1;
                    anotherPane = pane2;
                }
                if (pane2.ExcelWindowHandle == e.Handle)
                {
                    changedPane = pane2;
                    anotherPane = pane1;
                }
                if (changedPane != null && anotherPane != null)
                {
                    if (changedPane.ExcelWindowPosition.Location == hiddenPoint)
                    {
                        return; // skip the hidden win position
                    }
                    if (anotherPane.ExcelWindowPosition.Location == hiddenPoint)
                    {
                        return; // skip the hidden win position
                    }

                    // Both branches compute the same thing: whether pane 1's window lies to the
                    // right of pane 2's. The result is stored on both panes. Example: pane 1 at X
                    // 900 and pane 2 at X 0 give true. Equal X values give false.
                    if (changedPane.ID == "1")
                    {
                        changedPane.SwapPosition = changedPane.ExcelWindowPosition.X > anotherPane.ExcelWindowPosition.X;
                        anotherPane.SwapPosition = changedPane.SwapPosition;
                    }
                    if (changedPane.ID == "2")
                    {
                        changedPane.SwapPosition = changedPane.ExcelWindowPosition.X < anotherPane.ExcelWindowPosition.X;
                        anotherPane.SwapPosition = changedPane.SwapPosition;
                    }
                }
            }
        }
    }
}
