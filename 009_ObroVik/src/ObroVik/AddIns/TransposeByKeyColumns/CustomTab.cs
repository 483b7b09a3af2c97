/*
 * A Windows Forms user control that serves as a base for tab pages. It keeps a DPI-scaled header
 * height and, when built with step arguments, hands painting to a StepsPainter. The parameterless
 * constructor lays out the control, scales the header and turns on redraw on resize. The
 * three-argument constructor chains to it and only then creates the painter. Changing DPI rescales
 * the header and the painter and repaints. Subclasses override the Initialize, Validate and
 * IsPopupActive hooks, whose defaults do nothing, return true and return false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    [ComVisible(false), ToolboxItem(false)]
    public class CustomTab : UserControl
    {
        /// <summary>
        /// 59 is the unscaled header height; outside design mode, UpdateDPI replaces it with
        /// DPIUtils.GetDPISize(59, DPI).
        /// </summary>
        private int headerHeight = 59,
            intHaderLineStep = 1,
            intSteps = 2;
        protected StepsPainter stepsPainter;

        private System.ComponentModel.IContainer components;

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            // A stored -1 means no DPI was ever set, so the value comes from DPIUtils.DPI, rounded
            // to an integer.
            get { return (this.dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : this.dpi; }
            set
            {
                // Skipping an unchanged value avoids a needless rescale and repaint.
                if (this.dpi == value)
                    return;

                this.dpi = value;
                this.UpdateDPI();
                this.Invalidate();
            }
        }

        private int dpi = -1;

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get { return this.dpiFactor; }
            set
            {
                if (this.dpiFactor == value)
                    return;

                this.dpiFactor = value;
            }
        }

        private float dpiFactor = 1;

        public CustomTab()
        {
            this.InitializeComponent();
            // In the three-argument constructor this runs before the painter exists, so here only
            // the header height gets scaled.
            this.UpdateDPI();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public CustomTab(bool headerLine, int step, int steps) : this()
        {
            this.intHaderLineStep = step;
            this.intSteps = steps;
            // The painter takes this control plus the current step and total step count.
            this.stepsPainter = new StepsPainter(this, this.intHaderLineStep, this.intSteps, true);
        }

        internal virtual void Initialize()
        {
        }

        internal virtual void UpdateDPI()
        {
            // In the designer the header keeps its current height and the painter is not rescaled.
            if (this.DesignMode) return;

            this.headerHeight = DPIUtils.GetDPISize(59, this.DPI);

            if (this.stepsPainter != null)
                this.stepsPainter.UpdateDPI();
        }

        internal virtual bool Validate()
        {
            return true;
        }

        internal virtual bool IsPopupActive()
        {
            return false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.DesignMode) return;

            if (this.stepsPainter != null)
                this.stepsPainter.OnPaint(e);
        }

        public int HeaderHeight
        {
            get { return this.headerHeight; }
            set
            {
                this.headerHeight = value;
                // Passing false repaints this control without invalidating its child controls.
                this.Invalidate(false);
            }
        }

        public int ID { get; set;}
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "CustomTab";
            this.Size = new System.Drawing.Size(574, 394);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
