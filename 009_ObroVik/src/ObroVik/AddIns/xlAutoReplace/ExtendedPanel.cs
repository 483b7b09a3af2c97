/*
 * Draws a panel that lets the controls behind it show through and tints its area with BackColor at
 * an adjustable strength. The window is created with the transparent extended style and the Opaque
 * control style, so no background is erased. Each paint fills the client area with BackColor,
 * using an alpha taken from Opacity. DPI and DPIFactor are stored scale values that repaint the
 * panel only when they change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlAutoReplace
{
    public class ExtendedPanel : Panel
    {
        private const int WS_EX_TRANSPARENT = 0x00000020;


        /// <summary>
        /// -1 marks "not set"; while it is unset, DPI reports the current DPIUtils.DPI value
        /// converted with Convert.ToInt32.
        /// </summary>
        int dpi = -1;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                if (this.dpi == -1)
                {
                    return Convert.ToInt32(DPIUtils.DPI);
                }
                return this.dpi;
            }
            set
            {
                if (this.dpi == value)
                {
                    return;
                }
                this.dpi = value;
                Invalidate();
            }
        }

        float dpiFactor = 1;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get
            {
                return this.dpiFactor;
            }
            set
            {
                if (this.dpiFactor == value)
                {
                    return;
                }
                this.dpiFactor = value;
                Invalidate();
            }
        }

        public ExtendedPanel()
        {
            // Need to add this style to support transparent values
            SetStyle(ControlStyles.Opaque, true);
        } // ctor

        int opacity = 50;
        [DefaultValue(50)]
        public int Opacity
        {
            get
            {
                return opacity;
            } // get

            set
            {
                if (value < 0 || value > 100)
                    throw new ArgumentException("value must be between 0 and 100");

                opacity = value;
            } // set
        } // prop 'Opacity'

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The transparent extended style makes the window paint after the windows beneath
                // it, so what lies under the panel stays visible through the fill.
                cp.ExStyle |= WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Opacity 0..100 maps to an alpha of 0..255 through integer division; the default of
            // 50 gives 50*255/100 = 127.
            using (SolidBrush b = new SolidBrush(Color.FromArgb(opacity * 255 / 100, BackColor)))
            {
                e.Graphics.FillRectangle(b, ClientRectangle);
            }
            base.OnPaint(e);
        } // OnPaint
    } // class ExtendedPanel
} // namespace
