/*
 * Spinner that draws a red border inside its client area while IsValid is false; the options
 * dialog sets that flag from its size-limit check.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlPictureToCells
{
    public class SpinnerEx : Spinner
    {
        bool isValid = true;

        [Browsable(false)]
        public bool IsValid
        {
            get { return this.isValid; }
            set
            {
                if (this.isValid != value)
                {
                    this.isValid = value;
                    // Repaints only when the flag actually flips, so OnPaint draws or drops the
                    // red border.
                    this.Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!this.IsValid)
                ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, Color.Red, ButtonBorderStyle.Solid);
        }
    }
}
