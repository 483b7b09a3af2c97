/*
 * Draws only a one-pixel horizontal line across the middle of a DevExpress button in LineColor.
 * OnPaint does not call the base, so no button face is drawn. Changing the colour invalidates the
 * control so it repaints.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Drawing;

namespace ObroVik.AddIns.XLConsolidate
{
    public class LineControl : BaseButton
    {
        private Color lineColor = SystemColors.ControlLight;

        public LineControl()
        {
        }

        public Color LineColor
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
                Invalidate(false);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Pen p = new Pen(LineColor);
            // Integer division, so a height of 5 puts the line at y = 2.
            int y = Height / 2;
            e.Graphics.DrawLine(p, 0, y, Width, y);
            p.Dispose();
        }
    }
}
