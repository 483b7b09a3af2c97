/*
 * A framed swatch that previews a cell colour. In Background mode it fills an inner square with
 * BackgroundColor. In Font mode it shows an "Aa" label in FontColor over white, or over a tiled
 * pattern image when FontColor is Color.White. Paint draws the fill and then four light-grey
 * lines, each running the full width or height at DrawLinesIndent from an edge, so they cross near
 * the corners. The ColorType setter toggles the label's visibility, and the colour setters write
 * straight through to the label and the panel.
 */
namespace _TalraRen.Sum_By_Color {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using ObroVik.AddIns.xlSumByColor;
    using ObroVik.AddIns.AdxControls;
    using ObroVik.AddIns.Common;

    public partial class ColorCellPreview : UserControl {

        #region DPI support

        /// <summary>
        /// -1 means unset; the getter then falls back to the system DPI from DPIUtils.
        /// </summary>
        private int dpi = -1;
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI {
            get {
                return (this.dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : this.dpi;
            }
            set {
                if (this.dpi == value)
                    return;
                this.dpi = value;
                this.Invalidate();
            }
        }

        private float dpiFactor = 1.0F;
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor {
            get {
                return this.dpiFactor;
            }
            set {
                if (this.dpiFactor == value)
                    return;
                this.dpiFactor = value;
                // Every branch sets the same padding of (7,0,0,5), which also matches the
                // designer, so the resulting padding does not vary with DPI.
                if (DPI >= 192) {
                    this.labelItem.Padding = new Padding(7, 0, 0, 5);
                }
                else if (DPI >= 168) {
                    this.labelItem.Padding = new Padding(7, 0, 0, 5);
                }
                else if (DPI >= 144) {
                    this.labelItem.Padding = new Padding(7, 0, 0, 5);
                }
                else if (DPI >= 120) {
                    this.labelItem.Padding = new Padding(7, 0, 0, 5);
                }
                else {
                    this.labelItem.Padding = new Padding(7, 0, 0, 5);
                }
                this.Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Defaults to Background, but the designer leaves the label visible until the ColorType
        /// setter runs once.
        /// </summary>
        private ColorType colorType = ColorType.Background;

        public ColorCellPreview() {
            InitializeComponent();
        }

        private Color _fontColor;
        public Color FontColor
        {
            get { return _fontColor; }
            set { 
                _fontColor = value;
                labelItem.ForeColor = value;
            }
        }

        private Color _backgroundColor;
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                // Paint also uses this value for the inner square in Background mode.
                _backgroundColor = value;
                itemPanel.Style = null;
                itemPanel.BackColor = value;
            }
        }

        public ColorType ColorType {
            get {
                return colorType;
            }
            set {
                if (colorType != value) {
                    colorType = value;
                }
                // Visibility is set even when the type is unchanged, so assigning the default
                // Background still hides the label.
                labelItem.Visible = (value == ColorType.Font);
            }
        }

        /// <summary>
        /// Fixed 6-pixel distance from each edge to the frame lines, and it also sets the offset of
        /// the filled square.
        /// </summary>
        public int DrawLinesIndent {
            get {
                return 6;
            }
        }

        public int DrawPenSize {
            get {
                return 1;
            }
        }

        private void onItemPanel_Paint(object sender, PaintEventArgs e) {
            // The fill starts one pen width inside the lines. For a 71x59 panel it is x=y=7, width
            // 71-14+1=58 and height 59-14+1=46. It therefore covers columns 7 to 64 and rows 7 to
            // 52, and the right and bottom lines at x=64 and y=52 are drawn over its last column
            // and row.
            Rectangle rectangle = new Rectangle(DrawLinesIndent + DrawPenSize, DrawLinesIndent + DrawPenSize, itemPanel.Width - (DrawLinesIndent + DrawPenSize) * 2 + 1, itemPanel.Height - (DrawLinesIndent + DrawPenSize) * 2 + 1);
            if (ColorType == ColorType.Font) {
                // Color's == also compares the name and known-colour state, not just ARGB, so an
                // unnamed white from FromArgb(255,255,255) takes the plain white branch.
                if (this.FontColor == Color.White) {
                    // The 2x pattern is chosen from the label's DPI, not this control's DPI property.
                    // Each read of the resource gives a new image, and the brush keeps its own copy.
                    using (Image backgroundFor = labelItem.DPI >= 192 ? AddinImages.pattern_2x : AddinImages.pattern)
                    using (TextureBrush tBrush = new TextureBrush(backgroundFor)) {
                        e.Graphics.FillRectangle(tBrush, rectangle);
                    }
                }
                else {
                    // Any other font colour is previewed on white behind the label.
                    using (SolidBrush whiteBrush = new SolidBrush(Color.White)) {
                        e.Graphics.FillRectangle(whiteBrush, rectangle);
                    }
                }
            }
            else {
                // The brush uses the stored BackgroundColor, the same value given to the panel's
                // BackColor.
                using (SolidBrush brush = new SolidBrush(this.BackgroundColor)) {
                    e.Graphics.FillRectangle(brush, rectangle);
                }
            }
            // Each line spans the whole panel rather than stopping at the corners, and ends one
            // pixel past the far edge. For a 71x59 panel the vertical lines sit at x=6 and x=64,
            // and the horizontal ones at y=6 and y=52.
            using (Pen penOutline = new Pen(Color.FromArgb(212, 212, 212), DrawPenSize)) {
                Point startPoint = new Point(DrawLinesIndent, 0);
                Point endPoint = new Point(DrawLinesIndent, itemPanel.Height + 1);
                e.Graphics.DrawLine(penOutline, startPoint, endPoint);
                startPoint = new Point(itemPanel.Width - DrawLinesIndent - DrawPenSize, 0);
                endPoint = new Point(itemPanel.Width - DrawLinesIndent - DrawPenSize, itemPanel.Height + 1);
                e.Graphics.DrawLine(penOutline, startPoint, endPoint);
                startPoint = new Point(0, DrawLinesIndent);
                endPoint = new Point(itemPanel.Width + 1, DrawLinesIndent);
                e.Graphics.DrawLine(penOutline, startPoint, endPoint);
                startPoint = new Point(0, itemPanel.Height - DrawLinesIndent - DrawPenSize);
                endPoint = new Point(itemPanel.Width + 1, itemPanel.Height - DrawLinesIndent - DrawPenSize);
                e.Graphics.DrawLine(penOutline, startPoint, endPoint);
            }
        }

        private void ColorCellPreview_SizeChanged(object sender, EventArgs e) {
        }
    }
}
