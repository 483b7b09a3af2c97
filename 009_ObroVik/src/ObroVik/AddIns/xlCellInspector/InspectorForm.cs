/*
 * Hosts a ContentView in a floating tool window and remembers where that window was placed. The
 * constructor sets the font, flat style, icon and caption from the firstCellOnly flag, and stops
 * the window from docking to the left or right. InitializeComponent wires ParamStore and
 * ParamRestore, which save and restore the window's position, size and dock through adxRegistry.
 * The Load handler creates the ContentView, refreshes its cell address and moves focus to its
 * tree. OnManagerNotify turns numeric manager codes into a content refresh or a close, and DPI
 * changes relayout the form in one pass.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.New.Content;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlCellInspector
{
    public class InspectorForm : AdxHelper.FloatingForm
    {
        #region Member Data

        public ContentView Content_View;
        private adxRegistry reg;
        private IContainer components;
        internal bool firstCellOnly = true;


        #endregion

        #region Construction

        public InspectorForm(bool _firstCellOnly)
        {
            // The wait cursor covers the whole setup, and the finally block restores the default
            // cursor even if initialization throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                InitializeComponent();
                this.firstCellOnly = _firstCellOnly;

                this.Font = SystemFonts.CaptionFont;
                base.Flat = true;
                this.Icon = Utilites.GetIcon(_firstCellOnly);
                this.Text = Utilites.GetProductNameShort(firstCellOnly);
                base.MoveToDock += new AdxHelper.MoveToDockHandler(this.on_MoveToDock);
                this.ShowInTaskbar = true;
                reg = new adxRegistry();
            }

            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }



        #endregion
        #region Event _Handlers
        private void on_MoveToDock(AdxHelper.FloatingDock dock, ref bool cancel)
        {
            // Only left and right docking are cancelled; every other dock target is allowed.
            if ((dock == AdxHelper.FloatingDock.DockLeft) || (dock == AdxHelper.FloatingDock.DockRight))
                cancel = true;
        }
        private void on_ParamRestore(ref System.Drawing.Rectangle position, ref AdxHelper.FloatingDock dock)
        {
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle();
            System.Drawing.Point pt = new System.Drawing.Point(this.reg.frmPointX, this.reg.frmPointY);
            // A stored value of -1 means nothing was saved, so the incoming value is kept; for
            // example, frmPointX = -1 with position.X = 200 gives X = 200.
            rectangle.X = (pt.X == -1) ? position.X : pt.X;
            rectangle.Y = (pt.Y == -1) ? position.Y : pt.Y;

            System.Drawing.Size size = new System.Drawing.Size(this.reg.frmWidth, this.reg.frmHeight);
            rectangle.Width = (size.Width == -1) ? position.Width : size.Width;
            rectangle.Height = (size.Height == -1) ? position.Height : size.Height;

            // The restored rectangle is pulled back onto its monitor's work area, in case the
            // saved spot lies off screen.
            AdxHelper.Monitor mon = AdxHelper.Monitor.GetMonitor(rectangle);
            if (mon != null)
            {
                System.Drawing.Rectangle area = mon.WorkArea;
                // This tests only the rectangle's top against the work area's vertical span; a top
                // of -30 on an area starting at 0 snaps Y to 0.
                if (!area.Contains(area.Left, rectangle.Top))
                {
                    rectangle.Y = area.Top;
                }
                // Likewise, this tests only the left edge against the horizontal span, so a window
                // whose left edge is off the area snaps X to area.Left.
                if (!area.Contains(rectangle.Left, area.Top))
                {
                    rectangle.X = area.Left;
                }
            }
            position = rectangle;
            // The dock is stored as an int and cast back to the enum here.
            dock = (AdxHelper.FloatingDock)this.reg.frmDock;
        }

        private void on_ParamStore(ref System.Drawing.Rectangle position, ref AdxHelper.FloatingDock dock)
        {
            // With factor 1.0 the values are stored unscaled; rounding a double made from an int
            // gives the same int back.
            double factor = 1.0;
            this.reg.frmPointX = (int)Math.Round((double)(((double)position.X) * factor));
            this.reg.frmPointY = (int)Math.Round((double)(((double)position.Y) * factor));
            this.reg.frmWidth = (int)Math.Round((double)(((double)position.Width) * factor));
            this.reg.frmHeight = (int)Math.Round((double)(((double)position.Height) * factor));
            this.reg.frmDock = (int)dock;
        }

        private void onInspectorForm_Load(object sender, EventArgs e)
        {
            // The view is created only once, so a later Load reuses the existing one.
            if (Content_View == null)
            {
                Content_View = new ContentView(firstCellOnly);
                Content_View.Parent = this;
                Content_View.Dock = DockStyle.Fill;
                Content_View.Size = this.ClientSize;
          
            }
       
     
            if (Content_View != null)
            {
                this.Content_View?.UpdateCellAddress();
                base.Activate();
                // Focus goes to the tree asynchronously, after the form has been activated.
                Content_View.AsyncSetFocusToTree(100);
            }
        }
        #endregion
        #region Overrides
        protected override void OnManagerNotify(IntPtr wParam, IntPtr lParam)
        {
            // wParam carries the manager's command code: 1 refreshes the content, 3 closes the
            // form, and any other code is ignored.
            switch (wParam.ToInt32())
            {
                case 1:
                    if (Content_View != null)
                    {
                        Content_View?.UpdateContent();
                    }
                    return;

                case 3:
                    base.Close();
                    return;
            }
        }
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            // The base handler runs first; layout is then suspended so all controls rescale in one
            // pass, and the finally block always resumes it.
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor);
            }
            finally
            {
                this.ResumeLayout();
            }
        }
        #endregion
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeForm
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // InspectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(324, 508);
            this.MinimumSize = new System.Drawing.Size(340, 401);
            this.Name = "InspectorForm";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 6, 0);
            this.Text = "Cross-sheet Cell Operations";
            this.ParamStore += new AdxHelper.ParamStoreHandler(on_ParamStore);
            this.ParamRestore += new AdxHelper.ParamStoreHandler(on_ParamRestore);

            this.Load += new System.EventHandler(this.onInspectorForm_Load);

            this.ResumeLayout(false);

        }
        #endregion
    }
}
