/*
 * Paints a pale yellow panel with an optional one-pixel blue frame, and lays a grey hint label
 * over it. The label's MouseDown is raised again as the control's own MouseDown, so clicks on the
 * hint reach anyone listening to the panel. Label layout and the frame inset scale with DPI. DPI
 * falls back to the shared Common.DPIUtils value until a caller assigns it. Assigning a new DPI or
 * ShowBorder value repaints the control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlCommentsManager
{
    #region CommentPicture
    [ComVisible(false)]
    public class CommentPicture : UserControl
    {
        private SimpleLabel lableBackgroundText;
        private IContainer components;

        /// <summary>
        /// -1 means no DPI has been assigned. In that case the getter reads the shared DPIUtils
        /// value on every call, so the control follows it until DPI is set explicitly.
        /// </summary>
        int dpi = -1;
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                if (dpi == -1)
                    return Convert.ToInt32(Common.DPIUtils.DPI);
                return dpi;
            }
            set
            {
                if (dpi == value)
                    return;
                dpi = value;
                this.Invalidate();
            }
        }

        bool showBorder;
        public bool ShowBorder
        {
            get { return showBorder; }
            set
            {
                if (showBorder != value)
                {
                    showBorder = value;
                    this.Invalidate();
                }
            }
        }


        #region Конструкция

        public CommentPicture()
        {
            // Double buffering, with all painting done in WM_PAINT, lets OnPaint draw the whole
            // background itself without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            // Runs after InitializeComponent so the localized hint replaces the designer's default
            // text.
            applyLanguage();
        }

        private void InitializeComponent()
        {
            this.lableBackgroundText = new SimpleLabel();
            this.SuspendLayout();
            // 
            // lableBackgroundText
            // 
            this.lableBackgroundText.BackColor = Color.FromArgb(255, 255, 225);
            this.lableBackgroundText.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lableBackgroundText.ForeColor = Color.FromArgb(153, 153, 153);
            this.lableBackgroundText.Location = new Point(6, 6);
            this.lableBackgroundText.Name = "lableBackgroundText";
            this.lableBackgroundText.Size = new Size(246, 84);
            this.lableBackgroundText.TabIndex = 8;
            this.lableBackgroundText.Text = "Enter text to automatically add it as a comment  ";
            this.lableBackgroundText.TextAlign = ContentAlignment.TopLeft;
            this.lableBackgroundText.MouseDown += new MouseEventHandler(this.onLabelBackgroundText_MouseDown);
            // 
            // CommentPicture
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.White;
            this.Controls.Add(this.lableBackgroundText);
            this.Name = "CommentPicture";
            this.Size = new Size(303, 181);
            this.ResumeLayout(false);
        }

        private void applyLanguage()
        {
            lableBackgroundText.Text = Localization.ui.BackgroundEditorText;
        }

        #endregion Конструкция

        #region Jбработчики событий

        private void onLabelBackgroundText_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        #endregion Jбработчики событий

        #region Перегруженные методы

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region OnPaint
        protected override void OnPaint(PaintEventArgs e)
        {
            #region Внутренняя область
            SolidBrush BGBrush = new SolidBrush(Color.FromArgb(255, 255, 225));
            e.Graphics.FillRectangle(BGBrush, this.DisplayRectangle);
            #endregion Внутренняя область

            #region Контур
            int borderSize = 1;
            // When ShowBorder is off, the frame is drawn in the fill colour and so cannot be seen.
            Color borderColor = Color.FromArgb(255, 255, 225);
            if (ShowBorder)
                borderColor = Color.FromArgb(0, 120, 215);

            if (!Utils.IsEmptyColor(borderColor))
            {
                Pen p = new Pen(borderColor, borderSize);
                // DrawRectangle covers width plus one pixels. Width and height are therefore
                // shrunk so the right and bottom edges stay inside the control.
                e.Graphics.DrawRectangle(p, new Rectangle(this.DisplayRectangle.X,
                    this.DisplayRectangle.Y, this.DisplayRectangle.Width - Common.DPIUtils.GetDPISize(1, DPI), this.DisplayRectangle.Height - 1));
                if (p != null)
                    p.Dispose();
                p = null;
            }
            #endregion Контур
            base.OnPaint(e);
        }
        #endregion OnPaint
        #region OnSizeChanged
        protected override void OnSizeChanged(EventArgs e)
        {
            // Example, assuming GetDPISize returns its argument unchanged: a 303 by 181 control
            // places the label at (9, 13) with a size of 245 by 133.
            lableBackgroundText.Location = new Point(Common.DPIUtils.GetDPISize(9, DPI), Common.DPIUtils.GetDPISize(13, DPI));
            lableBackgroundText.Size = new Size(this.Width - Common.DPIUtils.GetDPISize(58, DPI), this.Height - Common.DPIUtils.GetDPISize(48, DPI));
            base.OnSizeChanged(e);
            // Repaints so the frame is redrawn along the new edges.
            this.Invalidate();
        }
        #endregion OnSizeChanged







        #endregion Перегруженные методы

    }
    #endregion CommentPicture
}
