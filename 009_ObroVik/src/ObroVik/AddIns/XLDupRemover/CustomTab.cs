/*
 * Base control for one page of a step wizard. Subclasses override the virtual hooks to supply
 * initialization, validation, popup state, caption and Next button text; the defaults accept the
 * page and report no popup. The three-argument constructor creates a StepsPainter bound to this
 * control, and each paint pass is handed to it except in the designer. A DPI change tells that
 * painter to update, then calls the OnDPIChanged hook, then repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLDupRemover
{
    [ToolboxItem(false)]
    [ComVisible(false)]
    public class CustomTab : UserControl
    {
        protected DrwWizard owner;
        protected StepsPainter stepsPainter;
        internal int HeaderLineStep;
        internal int Steps;
        private IContainer components;
        /// <summary>
        /// A value of -1 means no DPI was set, so DPI reads the system value from DPIUtils instead.
        /// </summary>
        private int dpi = -1;
        private float dpiFactor = 1F;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI {
            get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
            set {
                // An equal value returns early, so the painter update, hook and repaint run only
                // on a real change.
                if (dpi == value)
                    return;
                dpi = value;

                if (stepsPainter != null)
                    stepsPainter.UpdateDPI();

                OnDPIChanged();

                Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor {
            get { return dpiFactor; }
            set {
                // This only stores the factor; nothing here notifies the painter or repaints.
                if (dpiFactor == value)
                    return;
                dpiFactor = value;
            }
        }

		public CustomTab()
        {
	        InitializeComponent();

	        // ResizeRedraw repaints the whole control on every resize, so the painted steps follow
	        // the new size.
	        SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected virtual void OnDPIChanged()
        {
        }
        /// <summary>
        /// The parameterless constructor leaves stepsPainter null, so only controls built through
        /// this constructor paint steps.
        /// </summary>
        public CustomTab(bool headerLineVisible, int headerLineStep, int steps) : this()
        {
            Steps = steps;
            HeaderLineStep = headerLineStep;

            stepsPainter = new StepsPainter(this, headerLineStep, steps, headerLineVisible);
        }       

        public virtual string StepCaptionText {
            get { return null; }
        }

        internal virtual void Initialize()
        {
        }

        internal virtual bool Validate()
        {
            // The default accepts the page.
            return true;
        }

        internal virtual bool IsPopupActive()
        {
            return false;
        }

        internal virtual string ButttonNextText()
        {
            return Localization.ui.btnNextText;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!DesignMode && stepsPainter != null)
                stepsPainter.OnPaint(e);
        }

        public TabKind TabKindID { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Name = "CustomTab";
            Size = new Size(604, 436);
            ResumeLayout(false);
        }
	}         	
}
