using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AdxHelper;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.xlCrossSelection
{
    internal class LayoutView : LayeredWindow
    {
        public Action<Action<RectangleF, List<RectangleF>>> GetDrawingAreas;

        protected Rectangle clipRect;

        public virtual void Show(IntPtr ownerHandle)
        {
            // first - set OwnerHandle = IntPtr.Zero
            OwnerHandle = IntPtr.Zero;

            if (!Visible)
            {
                Show();
            }

            // window bounds are relation with monitor bounds not window offsets!

            // we use command thread for setting local DPI - should icorrectly because bounds we received in Curren DPI - it is DPI of ownerHandle.
            WinAPI.GetWindowInfo(ownerHandle, out var info);

            // clipRect in local coordinates
            clipRect = Rectangle.FromLTRB(info.rcClient.Left, info.rcClient.Top, info.rcClient.Right, info.rcClient.Bottom);
            // clipRect is the owner's client area expressed relative to the owner's window origin.
            clipRect.Offset(-info.rcWindow.Left, -info.rcWindow.Top);

            Bounds = new Rectangle(info.rcWindow.Left, info.rcWindow.Top, info.rcWindow.Width(), info.rcWindow.Height());

            // setup the correct parent
            OwnerHandle = ownerHandle;

            // fix DPI problem. we can not set bounds with form context DPI, we need a local DPI
            Bounds = new Rectangle(info.rcWindow.Left, info.rcWindow.Top, info.rcWindow.Width(), info.rcWindow.Height());

            UpdateLayer();
        }

        protected override void Draw(Graphics canvas, Rectangle rect)
        {
            base.Draw(canvas, rect);

            // reset clip
            canvas.ResetClip();
            // clear back
            canvas.Clear(Color.Transparent);

            Common.adxUtils.WriteLine("!!! ----- draw lyaout");

            if (GetDrawingAreas != null)
            {
                var b = Bounds;

                var brush = new SolidBrush(Color.FromArgb(80, Color.Red));
                GetDrawingAreas(((clipRect, areas) =>
                {
                    if (areas == null || areas.Count == 0)
                    {
                        return;
                    }

                    var region = new Region(rect);

                    // The area rectangles arrive in screen coordinates and are shifted by the
                    // view's origin to get local ones. clipRect is shifted the same way, and that
                    // happens once per callback.
                    clipRect.Offset(-b.Left, -b.Top);

                    // SourceCopy makes overlapping row and column bands replace each other rather
                    // than build up alpha.
                    canvas.CompositingMode = CompositingMode.SourceCopy;
                    foreach (var area in areas)
                    {
                        // go to local
                        area.Offset(-b.Left, -b.Top);

                        region.MakeEmpty();
                        region.Xor(clipRect);

                        if (clipRect.IntersectsWith(area))
                        {
                            // The selected area itself is cut out of the clip, so only the bands
                            // outside the selection get tinted.
                            region.Exclude(area);
                        }

                        canvas.SetClip(region, CombineMode.Replace);

                        var rectHORZ = new RectangleF(0, area.Top, b.Width, area.Height);
                        if (clipRect.IntersectsWith(rectHORZ))
                        {
                            canvas.FillRectangle(brush, rectHORZ);
                        }

                        var rectVERT = new RectangleF(area.Left, 0, area.Width, b.Height);
                        if (clipRect.IntersectsWith(rectVERT))
                        {
                            canvas.FillRectangle(brush, area.Left, 0, area.Width, b.Height);
                        }
                    }

                    region.Dispose();
                }));

                brush.Dispose();
            }
        }
    }
}
