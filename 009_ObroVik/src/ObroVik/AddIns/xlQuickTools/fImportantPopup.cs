/*
 * Shows a borderless popup that does not take focus and follows the mouse cursor, with one label
 * that accepts HTML-formatted text. CellInfo bundles one cell's address, formula, value and format
 * strings with two line counts. SetInfo stores a CellInfo and repaints only when the address
 * differs. The form resizes around the label whenever the label's size changes. Every paint moves
 * the window just below and to the right of the cursor, flipped left or up near the primary
 * screen's edges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.xlQuickTools
{
    /// <summary>
    /// Plain value holder; the constructor copies each argument into the field of the same name.
    /// </summary>
    public struct CellInfo
    {
        public string address;
        public string formulaColor;
        public string formula;
        public string value;
        public string numberFormat;
        public Int32 linesFormula;
        public Int32 linesValue;
        
        public CellInfo(string aAddress, string aFormulaColor, string aFormula, string aValue, string aNumberFormat, Int32 aLinesFormula, Int32 aLinesValue)
        {
            address = aAddress;
            formulaColor = aFormulaColor;
            formula = aFormula;
            value = aValue;
            numberFormat = aNumberFormat;
            linesFormula = aLinesFormula;
            linesValue = aLinesValue;
        }
    }


    
    public class fImportantPopup : Form
    {
        public const int minWidth = 150;
        private const int WS_EX_NOACTIVATE = 0x08000000;

        /// <summary>
        /// Default struct with a null address until SetInfo stores something else.
        /// </summary>
        public CellInfo Info;


        public fImportantPopup()
        {
            InitializeComponent();

            // Centers the form on the primary screen using the designer size; for example, a
            // 1920x1080 screen and a 116x50 form give (902, 515). The first paint then moves it
            // next to the cursor.
            Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            Int32 left = Convert.ToInt32((screen.Width / 2) - (this.Size.Width / 2));
            Int32 top = Convert.ToInt32((screen.Height / 2) - (this.Size.Height / 2));
            this.Location = new Point(left, top);

            this.SuspendLayout();
            this.Cursor = Cursors.Hand;
            this.BackColor = Color.FromArgb(241, 248, 246);

            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.Visible = false;
            this.ResumeLayout();
        }

        /// <summary>
        /// The native window is created with the Windows common-controls tooltip class instead of
        /// the default form class.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ClassName = "tooltips_class32";

                return cp;
            }
        }

        /// <summary>
        /// Showing the popup does not take focus from the window in use.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal bool isDragging;
        public DevExpress.XtraEditors.LabelControl labelControl1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.AllowHtmlString = true;
            this.labelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl1.Location = new System.Drawing.Point(14, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(75, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "labelControl1";
            this.labelControl1.SizeChanged += new System.EventHandler(this.labelControl1_SizeChanged);
            // 
            // fImportantPopup
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(116, 50);
            this.Controls.Add(this.labelControl1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "fImportantPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Formula Tracker for Microsoft Excel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Refresh paints at once, and OnPaint moves the window, so the popup keeps up with the
            // cursor while it moves over it.
            this.Refresh();
            base.OnMouseMove(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            Point p = new Point(MousePosition.X, MousePosition.Y);

            if (MousePosition.X > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Size.Width)
                p.X -= this.Size.Width;

            if (MousePosition.Y > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Size.Height)
                p.Y -= this.Size.Height;

            this.Refresh();
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Point mouse = new Point(MousePosition.X, MousePosition.Y);

            // Near the right edge the popup jumps to the cursor's left. With a 1920-wide screen, a
            // 200-wide form and the cursor at x 1800, x becomes 1600 and the window goes to 1625;
            // the value is clamped at 0.
            if (MousePosition.X > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Size.Width)
            {
                if((mouse.X - this.Size.Width) < 0)
                    mouse.X = 0;
                else
                    mouse.X -= this.Size.Width;
            }

            if (MousePosition.Y > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Size.Height)
            {
                if ((mouse.Y - this.Size.Height) < 0)
                    mouse.Y = 0;
                else
                    mouse.Y -= this.Size.Height;
            }

            // The 25-pixel offset keeps the window clear of the cursor itself.
            this.Location = new Point(mouse.X + 25, mouse.Y + 25);

            Pen p = new Pen(Color.FromArgb(25, 10, 36), 1);
            // Width and height are reduced by one because a one-pixel pen draws width+1 pixels,
            // which would push the right and bottom lines outside the client area.
            Rectangle borderRectangle1 = new Rectangle(this.DisplayRectangle.X,
                                                       this.DisplayRectangle.Y,
                                                       this.DisplayRectangle.Width - 1,
                                                       this.DisplayRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, borderRectangle1);
            base.OnPaint(e);
        }

        internal void SetInfo(CellInfo info)
        {
            // Only the address is compared, so new info for the same address is ignored even if
            // its formula or value changed.
            if (Info.address != info.address)
            {
                this.Info = info;
                this.Refresh();
            }
        }

        private void labelControl1_SizeChanged(object sender, EventArgs e)
        {
            int w, h;
            // Keeps 30 pixels of padding around the label, which sits at (14, 12); a 75x13 label
            // gives a 105x43 client area.
            w = this.labelControl1.ClientSize.Width + 30;
            h = this.labelControl1.ClientSize.Height + 30;

            this.ClientSize = new Size(w, h);

        }
    }
}
