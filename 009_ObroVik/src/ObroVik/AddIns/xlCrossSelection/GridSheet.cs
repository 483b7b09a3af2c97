/*
 * Converts one Excel window pane and one grid scrollbar into screen geometry for the
 * cross-selection overlay. GridPane holds a COM Pane plus the bounds and position ID that
 * WindowContext assigns to it. It turns the context's selected areas, given in points, into
 * screen-pixel rectangles at the current DPI and zoom. GridScroll wraps a scrollbar handle,
 * derives its ID from a window value read at index -12, and raises PosChanged when WindowContext
 * pushes a different position. Dispose releases the COM pane.
 */
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;

namespace ObroVik.AddIns.xlCrossSelection
{
    internal class GridPane : IDisposable
    {
        /// <summary>
        /// Shared context supplying DPI, zoom, window handle and selected areas; GetSelectedRects
        /// reads it on every call.
        /// </summary>
        private WindowContext context;

        public RectangleF Bounds { get; private set; }
        public Pane Pane { get; private set; }
        public PaneID ID { get; private set; }

        public GridPane(WindowContext context, Pane pane)
        {
            this.context = context;
            Pane = pane;
        }

        public void SetBounds(RectangleF bounds)
        {
            Bounds = bounds;
        }

        public void SetID(string name)
        {
            // Removes whitespace and every case-insensitive "pane" before parsing, so "Top Left
            // Pane" becomes "TopLeft"; if parsing fails, the previous ID is kept.
            if (Enum.TryParse(System.Text.RegularExpressions.Regex.Replace(name, @"\s+|pane", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase), true, out PaneID paneID))
            {
                ID = paneID;
            }
        }
        public void SetID(PaneID id)
        {
            ID = id;
        }
        /// <summary>
        /// Returns null when there is no context or pane, otherwise one rectangle per area that
        /// converted without error. Width and height scale points by DPI/72 and by zoom, so 48pt at
        /// 96 DPI and 150% zoom becomes 96 pixels.
        /// </summary>
        public List<RectangleF> GetSelectedRects()
        {
            List<RectangleF> rects = null;
            if (context != null && Pane != null)
            {
                rects = new List<RectangleF>();

                var dpi = context.DPI;
                // Ratio of window DPI to system DPI, e.g. 144/96 = 1.5, applied to the pane's
                // pixel result only when the two differ.
                var scale = (float)dpi / (float)context.SystemDPI;
                var zoom = context.Zoom / 100f;

                var screen = System.Windows.Forms.Screen.FromHandle(context.Hwnd);

                PointF location = PointF.Empty;
                foreach (var area in context.SelectedAreas)
                {
                    try
                    {
                        if (context.DPI != context.SystemDPI)
                        {
                            var x = Pane.PointsToScreenPixelsX((int)Math.Round(area.Left)) * scale;
                            // When scaled up on a monitor whose left edge is negative, the monitor
                            // width is added to X; the Y line does the same with the height.
                            x += scale > 1 && screen.Bounds.Left < 0 ? screen.Bounds.Width : 0;
                            var y = Pane.PointsToScreenPixelsY((int)Math.Round(area.Top)) * scale;
                            y += scale > 1 && screen.Bounds.Top < 0 ? screen.Bounds.Height : 0;

                            location = new PointF(x, y);
                        }
                        else
                        {
                            location = new PointF(Pane.PointsToScreenPixelsX((int)Math.Truncate(area.Left)), Pane.PointsToScreenPixelsY((int)Math.Truncate(area.Top)));
                        }

                        rects.Add(new RectangleF(location.X,
                                                 location.Y,
                                                 area.Width * dpi / 72f * zoom,
                                                 area.Height * dpi / 72f * zoom)
                                  );
                    }
                    catch (Exception ex)
                    {
                        // A failing area is logged and skipped, and the loop goes on with the
                        // rest.
                        Common.Logger.Instance.AddException("GetSelectedRects", ex);
                        Common.adxUtils.WriteLine("!!! calculate selected rects error: " + ex.Message);
                    }
                }
            }

            return rects;
        }

        public void Dispose()
        {
            if (Pane != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(Pane);
                Pane = null;
            }
        }
    }

    internal class GridScroll
    {
        public IntPtr Hwnd { get; private set; }
        public ScrollID ID { get; private set; }
        private int position;
        public int Position
        {
            get { return position; }
            set
            {
                // PosChanged fires only on an actual change, so repeated reports of the same
                // position raise nothing.
                if (position != value)
                {
                    position = value;
                    PosChanged?.Invoke(this);
                }
            }
        }

        public event Action<GridScroll> PosChanged;

        public GridScroll(IntPtr hwnd)
        {
            Hwnd = hwnd;

            var id = WinAPI.GetWindowLongCheckUnicode(Hwnd, -12).ToInt32();
            // Maps any positive value into 1..4, e.g. 6 gives (5 % 4) + 1 = 2.
            ID = (ScrollID)((id - 1) % 4 + 1);
        }

        public bool IsVertical => (ID == ScrollID.VertTop || ID == ScrollID.VertBottom);
    }
}
