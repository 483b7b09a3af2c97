/*
 * Holds a snapshot of one Excel window for the overlay: handle, DPI, zoom, sheet size, scrollbars
 * and panes, plus the selected ranges in points, read lazily. The constructor reads DPI before
 * zoom because the Zoom setter needs DPI, then builds scrollbars and panes from the grid child
 * window and UI Automation. Callers keep it current through the Update methods. Reset drops the
 * cached selection so the next read asks Excel again. GridPane objects read DPI, zoom and
 * selection from this context, and Dispose releases the panes before the window.
 */
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;

namespace ObroVik.AddIns.xlCrossSelection
{
    internal class WindowContext : IDisposable
    {
        public IntPtr Hwnd { get; private set; }
        public Window Window { get; private set; }
        public Rectangle GridBounds { get; private set; }
        public int DPI { get; }
        public int SystemDPI { get; }
        /// <summary>
        /// Per-axis ratio of the truncated default cell size at the current zoom to the same size
        /// at 100%, set by the Zoom setter.
        /// </summary>
        public PointF ZoomScale { get; private set; } = new PointF(1, 1);
        public int RowsCount { get; private set; }
        public int ColumnsCount { get; private set; }

        private int zoom = 100;
        /// <summary>
        /// Setting Zoom clears the cached selection and recomputes ZoomScale. At 96 DPI and 150%, a
        /// column is 48*96/72 = 64 px and scales to 96, so X is 1.5. A row is 19.2, truncated to
        /// 19, and scales to 28.8, truncated to 28, so Y is 28/19 ≈ 1.474.
        /// </summary>
        public int Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                Reset();

                var z = zoom / 100f;
                ZoomScale = new PointF(
                    (float)Math.Truncate(DefaultColumnWidth * DPI / 72f * z) / (float)Math.Truncate(DefaultColumnWidth * DPI / 72f),
                    (float)Math.Truncate(DefaultRowHeight * DPI / 72f * z) / (float)Math.Truncate(DefaultRowHeight * DPI / 72f)
                );
            }
        }

        public bool DisplayHeadings
        {
            // Headings count as shown when no window is held.
            get { return Window != null ? Window.DisplayHeadings : true; }
        }

        public List<GridScroll> ScrollBars { get; private set; }
        public List<GridPane> Panes { get; private set; }
        /// <summary>
        /// Built on first read and cached until Reset. Only areas with fewer rows and fewer columns
        /// than the sheet are kept, so whole-row and whole-column selections are left out. If the
        /// selection is not a Range, nothing is cached and null is returned, so the next read tries
        /// again.
        /// </summary>
        public List<RectangleF> SelectedAreas
        {
            get
            {
                if (selectedAreas == null)
                {
                    Common.adxUtils.WriteLine("!!! get selection before");
                    if (Window.Selection is Range range)
                    {
                        selectedAreas = new List<RectangleF>();
                        Common.ExcelHelper.EnumAreas(range, area =>
                        {
                            if ((area.RowsCount() < RowsCount) && (area.ColumnsCount() < ColumnsCount))
                            {
                                selectedAreas.Add(new RectangleF(
                                    Convert.ToSingle(area.Left),
                                    Convert.ToSingle(area.Top),
                                    Convert.ToSingle(area.Width),
                                    Convert.ToSingle(area.Height)
                                ));
                            }
                        });

                        // The Range is released once enumeration ends; the stored rectangles hold
                        // float values, not the COM range.
                        Marshal.ReleaseComObject(range);
                    }

                    Common.adxUtils.WriteLine("!!! get selection after");
                }

                return selectedAreas;
            }
        }

        /// <summary>
        /// Default cell size in points, used only as the reference size for ZoomScale.
        /// </summary>
        public const float DefaultRowHeight = 14.4f;
        public const float DefaultColumnWidth = 48f;

        /// <summary>
        /// Null means not yet read or cleared by Reset.
        /// </summary>
        private List<RectangleF> selectedAreas;

        public WindowContext(Window window)
        {
            // trick with the release ComObject
            // you can not release the window received from  the event BeforeLeftClick,... it fails for large sheets
            var windowRaw = Marshal.GetIUnknownForObject(window);
            Marshal.AddRef(windowRaw);
            Window = (Window)Marshal.GetObjectForIUnknown(windowRaw);
            Marshal.Release(windowRaw);

            // The handle is read by late-bound property access on the passed window and converted
            // through Int64 into an IntPtr.
            Hwnd = new IntPtr(Convert.ToInt64(window.GetType().InvokeMember("Hwnd",
                                                                            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty,
                                                                            null,
                                                                            window,
                                                                            null)));

            DPI = DPIAwareAPI.GetDpiForWindow(Hwnd);
            SystemDPI = DPIAwareAPI.GetDpiForSystem();

            // The thread DPI context is set to the window's before the grid rectangle is read, so
            // the bounds come back in that window's DPI.
            DPIAwareAPI.SetThreadDPIContext(Hwnd);

            var hGrid = WinAPI.FindChildWindow(Hwnd, string.Empty, "EXCEL7", true);
            if (hGrid != IntPtr.Zero)
            {
                GridBounds = WinAPI.GetWindowRect(hGrid).ToRectangle();
            }

            // Must come after the DPI reads, since the Zoom setter computes ZoomScale from DPI.
            Zoom = Convert.ToInt32(window.Zoom);

            // For a sheet that is not a worksheet, RowsCount and ColumnsCount stay 0, and the
            // SelectedAreas filter then keeps no area.
            var sheet = Window.ActiveSheet as _Worksheet;
            if (sheet != null)
            {
                var bounds = Common.ExcelHelper.GetSheetMetric(sheet);
                RowsCount = bounds.RowCount;
                ColumnsCount = bounds.ColumnCount;

                Marshal.ReleaseComObject(sheet);
            }

            // Scrollbars and panes come last; the pane setup walks UI Automation from Hwnd.
            initScrollBars();
            initPanes();
        }

        public void Reset()
        {
            selectedAreas = null;
        }

        /// <summary>
        /// Panes are released first, then the window; Window becomes null so a second call skips
        /// it.
        /// </summary>
        public void Dispose()
        {
            releasePanes();

            if (Window != null)
            {
                Marshal.ReleaseComObject(Window);
                Window = null;
            }
        }

        /// <summary>
        /// Shifts every pane by the same offset, e.g. location (100,50) with offset (10,-5) becomes
        /// (110,45); sizes are unchanged.
        /// </summary>
        public void UpdateLocation(PointF offset)
        {
            if (Panes != null && Panes.Count > 0)
            {
                foreach (var item in Panes)
                {
                    item.SetBounds(
                        new RectangleF(
                            new PointF(item.Bounds.Location.X + offset.X,
                                       item.Bounds.Location.Y + offset.Y),
                            item.Bounds.Size)
                        );
                }
            }
        }

        /// <summary>
        /// A single pane grows in both directions. With several panes, index 0 keeps its size,
        /// index 1 grows only in width, index 2 only in height and index 3 in both; higher indices
        /// are left alone.
        /// </summary>
        public void UpdateSize(SizeF offset)
        {
            if (Panes != null && Panes.Count > 0)
            {
                for (int i = 0; i < Panes.Count; i++)
                {
                    var item = Panes[i];
                    if (Panes.Count == 1)
                    {
                        item.SetBounds(new RectangleF(item.Bounds.Location,
                                                      new SizeF(item.Bounds.Width + offset.Width,
                                                                item.Bounds.Height + offset.Height)
                                                      ));
                    }
                    else
                    {
                        switch (i)
                        {
                            case 1:
                                item.SetBounds(new RectangleF(item.Bounds.Location,
                                                             new SizeF(item.Bounds.Width + offset.Width,
                                                                       item.Bounds.Height)
                                                             ));
                                break;
                            case 2:
                                item.SetBounds(new RectangleF(item.Bounds.Location,
                                                              new SizeF(item.Bounds.Width,
                                                                        item.Bounds.Height + offset.Height)
                                                             ));
                                break;
                            case 3:
                                item.SetBounds(new RectangleF(item.Bounds.Location,
                                                              new SizeF(item.Bounds.Width + offset.Width,
                                                                        item.Bounds.Height + offset.Height)
                                                             ));
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when there is no scrollbar list or the handle is zero. An unknown handle is
        /// added as a new GridScroll, and setting Position raises PosChanged only if the value
        /// differs.
        /// </summary>
        public GridScroll UpdateScroll(IntPtr hwnd, int pos)
        {
            if ((ScrollBars == null) || (hwnd == IntPtr.Zero))
            {
                return null;
            }

            var scroll = ScrollBars.Find(s => s.Hwnd == hwnd);
            if (scroll == null)
            {
                scroll = new GridScroll(hwnd);
                ScrollBars.Add(scroll);
            }

            scroll.Position = pos;

            return scroll;
        }

        /// <summary>
        /// Rebuilds the pane list when Excel's pane count differs from the held count or force is
        /// set, and reports whether it did; the Excel collection is released in both cases.
        /// </summary>
        public bool UpdatePanes(bool force = false)
        {
            var updated = false;

            var xlPanes = Window.Panes;
            if (xlPanes != null)
            {
                if ((xlPanes.Count != Panes.Count) || force)
                {
                    updated = true;
                    releasePanes();
                    initPanes(xlPanes);
                }

                Marshal.ReleaseComObject(xlPanes);
            }

            return updated;
        }

        /// <summary>
        /// Returns true only when Excel's zoom differs from the held value; the assignment
        /// recomputes ZoomScale and clears the cached selection.
        /// </summary>
        public bool UpdateZoom()
        {
            var zoom = Convert.ToInt32(Window.Zoom);
            if (zoom != Zoom)
            {
                Zoom = zoom;
                Reset();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves a horizontal value into the pane's scrolled coordinates by subtracting the
        /// position of the scrollbar on that pane's side, e.g. 500 with position 120 gives 380.
        /// With no matching scrollbar or another pane ID, the value comes back unchanged.
        /// </summary>
        public float GetOffsetX(PaneID paneID, float value)
        {
            GridScroll scroll = null;
            switch (paneID)
            {
                case PaneID.TopLeft:
                case PaneID.BottomLeft:
                    scroll = ScrollBars.Find(s => s.ID == ScrollID.HorzLeft);
                    break;
                case PaneID.TopRight:
                case PaneID.BottomRight:
                    scroll = ScrollBars.Find(s => s.ID == ScrollID.HorzRight);
                    break;
                default:
                    break;
            }

            return scroll != null ? value - scroll.Position : value;
        }

        /// <summary>
        /// Vertical counterpart of GetOffsetX: top panes use the top scrollbar and bottom panes the
        /// bottom one.
        /// </summary>
        public float GetOffsetY(PaneID paneID, float value)
        {
            GridScroll scroll = null;
            switch (paneID)
            {
                case PaneID.TopLeft:
                case PaneID.TopRight:
                    scroll = ScrollBars.Find(s => s.ID == ScrollID.VertTop);
                    break;
                case PaneID.BottomLeft:
                case PaneID.BottomRight:
                    scroll = ScrollBars.Find(s => s.ID == ScrollID.VertBottom);
                    break;
                default:
                    break;
            }

            return scroll != null ? value - scroll.Position : value;
        }

        /// <summary>
        /// ScrollBars is created only when the grid child window exists; otherwise it stays null
        /// and UpdateScroll returns null. Each scrollbar child is registered with its current
        /// position, and returning true keeps the enumeration going.
        /// </summary>
        private void initScrollBars()
        {
            var hGrid = WinAPI.FindChildWindow(Hwnd, string.Empty, "EXCEL7", true);
            if (hGrid != IntPtr.Zero)
            {
                ScrollBars = new List<GridScroll>();

                WinAPI.EnumlWindows(hGrid,
                                    "NUIScrollbar",
                                    new Func<IntPtr, bool>((h) =>
                                    {
                                        var info = WinAPI.GetScrollInfo(h, WinAPI.SBOrientation.SB_CTL, WinAPI.ScrollInfoMask.SIF_POS);
                                        UpdateScroll(h, info.nPos);

                                        return true;
                                    }
                                    ));
            }
        }

        private void initPanes()
        {
            var xlPanes = Window.Panes;
            if (xlPanes != null)
            {
                initPanes(xlPanes);

                Marshal.ReleaseComObject(xlPanes);
            }
        }
        /// <summary>
        /// Creates one GridPane per Excel pane; the COM collection is 1-based. When Excel reports
        /// no panes, it returns before bounds are set. Bounds and names then come from UI
        /// Automation in order, and automation entries beyond the pane count are ignored. A lone
        /// pane is always tagged TopLeft, whatever name automation gave it.
        /// </summary>
        private void initPanes(Panes xlPanes)
        {
            Common.adxUtils.WriteLine("!!! init excel panes");
            if (xlPanes != null)
            {
                if (xlPanes.Count > 0)
                {
                    Panes = new List<GridPane>();
                    for (var i = 1; i <= xlPanes.Count; i++)
                    {
                        Panes.Add(new GridPane(this, xlPanes[i]));
                    }
                }
                else
                {
                    return;
                }
            }

            enumPanesViaAutomation(Hwnd, (Action<int, string, RectangleF>)((index, name, rect) =>
            {
                if (index < Panes.Count)
                {
                    Panes[index].SetBounds(rect);
                    Panes[index].SetID(name);
                }
            }));

            if (Panes.Count == 1)
            {
                Panes[0].SetID(PaneID.TopLeft);
            }
        }

        /// <summary>
        /// Disposes each pane, releasing its COM object, then clears the list; an empty list is
        /// left in place rather than set to null.
        /// </summary>
        private void releasePanes()
        {
            if ((Panes != null) && (Panes.Count > 0))
            {
                foreach (var pane in Panes)
                {
                    pane.Dispose();
                }
                Panes.Clear();
                Panes = null;
            }
        }
        /// <summary>
        /// Walks from XLDESK to the ExcelGrid descendant, then to the first element whose localized
        /// control type is "data grid". It passes that element and each following sibling to the
        /// action with a zero-based index. The next sibling is fetched before the current element
        /// is released.
        /// </summary>
        private void enumPanesViaAutomation(IntPtr hMain, Action<int, string, RectangleF> action)
        {
            if (hMain != IntPtr.Zero)
            {
                var walker = Utils.UIAutomation.CreateTreeWalker(Utils.UIAutomation.CreateTrueCondition());
                var elem = Utils.UIAutomation.ElementFromHandle(hMain);
                if (elem != null)
                {
                    var xLDESK = elem.FindFirst(UIAutomationClient.TreeScope.TreeScope_Children, Utils.UIAutomation.CreatePropertyCondition(UIAutomationClient.UIA_PropertyIds.UIA_ClassNamePropertyId, "XLDESK"));
                    if (xLDESK != null)
                    {
                        var exceGrid = xLDESK.FindFirst(UIAutomationClient.TreeScope.TreeScope_Descendants, Utils.UIAutomation.CreatePropertyCondition(UIAutomationClient.UIA_PropertyIds.UIA_ClassNamePropertyId, "ExcelGrid"));
                        if (exceGrid != null)
                        {
                            var currentPane = exceGrid.FindFirst(UIAutomationClient.TreeScope.TreeScope_Descendants, Utils.UIAutomation.CreatePropertyCondition(UIAutomationClient.UIA_PropertyIds.UIA_LocalizedControlTypePropertyId, "data grid"));
                            if (currentPane != null)
                            {
                                var index = 0;
                                while (currentPane != null)
                                {
                                    var bounds = currentPane.CurrentBoundingRectangle;

                                    action?.Invoke(index, currentPane.CurrentName,
                                                   RectangleF.FromLTRB(bounds.left, bounds.top, bounds.right, bounds.bottom));

                                    var tmp = currentPane;
                                    currentPane = walker.GetNextSiblingElement(currentPane);
                                    index++;

                                    Marshal.ReleaseComObject(tmp);
                                }
                            }
                            Marshal.ReleaseComObject(exceGrid);
                        }
                        Marshal.ReleaseComObject(xLDESK);
                    }
                    Marshal.ReleaseComObject(elem);
                }
                Marshal.ReleaseComObject(walker);
            }
        }
    }
}
