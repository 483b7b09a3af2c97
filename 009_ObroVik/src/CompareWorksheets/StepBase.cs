/*
 * Base wizard page: a user control with a header label, a clickable red limitations icon and an
 * optional step indicator drawn by StepsPainter. The parameterless constructor builds the
 * controls, applies DPI layout and leaves the icon inert. The step constructor then attaches the
 * painter and re-enables the click that opens the limitations dialog. Derived steps override the
 * internal hooks such as InitializeControls, Validate and UpdateDPI, and the
 * BeforeShowDialog/AfterShowDialog pair that brackets that dialog.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CompareWorksheets
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    public class StepBase : System.Windows.Forms.UserControl
    {

        protected ObroVik.AddIns.Common.StepsPainter stepsPainter;

        private System.ComponentModel.IContainer components = null;
        private int headerHeight = 59;
        /// <summary>
        /// -1 means no explicit value has been set, so the DPI getter falls back to DPIUtils.DPI.
        /// </summary>
        private int dpi = -1;
        private float dpiFactor = 1f;
        private ObroVik.AddIns.AdxControls.Label labelHeader;
        private ObroVik.AddIns.AdxControls.PictureBox pictureBoxLimitations;
        private ObroVik.AddIns.AdxControls.PictureBox labelBetaBase;

        public StepBase()
        {
            this.InitializeComponent();
            // UpdateDPI is virtual, so a derived override runs here, before the derived
            // constructor body has assigned its own fields.
            this.UpdateDPI();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.pictureBoxLimitations.Visible = true;
            this.pictureBoxLimitations.Cursor = Cursors.Default;
            // InitializeComponent wires this click handler, so it is removed here and the cursor
            // is reset, leaving the icon inert on pages built without a step until the step
            // constructor re-adds both.
            this.pictureBoxLimitations.Click -= pictureBoxLimitations_Click;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int DPI
        {
            get => dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : this.dpi;
            // Setting the same value is a no-op. Otherwise the OnDPIChanged hook runs first, then
            // the painter rescales, then the control repaints.
            set
            {
                if (this.dpi == value)
                    return;
                this.dpi = value;
                this.OnDPIChanged();
                if (this.stepsPainter != null)
                    this.stepsPainter.UpdateDPI();
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public float DPIFactor { get => this.dpiFactor; set => this.dpiFactor = value; }

        public StepBase(bool headerLine, int step, int steps)
          : this()
        {
            // The painter is created only by this constructor, so on pages built without a step it
            // stays null and OnPaint draws nothing extra.
            this.stepsPainter = new ObroVik.AddIns.Common.StepsPainter((Control)this, step, steps, headerLine);
            this.pictureBoxLimitations.Cursor = Cursors.Hand;            
            this.pictureBoxLimitations.Click += pictureBoxLimitations_Click;
        }



        protected virtual void OnDPIChanged()
        { }

        protected void SetRedIconVisible(bool value)
        {
            this.pictureBoxLimitations.Visible = value;
        }

        internal virtual void InitializeControls()
        {
        }

        internal virtual void ActivateProperControl()
        {
        }

        internal virtual void UpdateDPI()
        {
            if (this.DesignMode)
                return;
            this.pictureBoxLimitations.Location =  new Point(554,23);
            
            headerHeight = DPIUtils.GetDPISize(59, DPI);
            pictureBoxLimitations.ImageSprite = DPISprites.I_red;
            
        }

        /// <summary>
        /// With these defaults, a step that overrides nothing passes validation and reports no open
        /// popup.
        /// </summary>
        internal virtual bool Validate() => true;

        internal virtual bool IsPopupActive() => false;


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.DesignMode || this.stepsPainter == null)
                return;
            this.stepsPainter.OnPaint(e);
        }

        protected virtual void BeforeShowDialog()
        {
        }

        protected virtual void AfterShowDialog()
        {
        }

        public int HeaderHeight
        {
            get => this.headerHeight;
            set
            {
                this.headerHeight = value;
                // Invalidate(false) repaints only this control's surface, not its child controls.
                this.Invalidate(false);
            }
        }

        public int ID { get; set; }

        public string HeaderText
        {
            get => this.labelHeader.Text;
            set => this.labelHeader.Text = value;
        }

        private void pictureBoxLimitations_Click(object sender, EventArgs e)
        {
            this.BeforeShowDialog();


            
            // The using block disposes the modal dialog once it closes, before AfterShowDialog
            // runs.
            using (FormLimitations frm = new FormLimitations())
            {
                frm.applyLanguage();
                
                frm.ShowDialogEx(this.ParentForm, (Func<CommonForm, Point>)null);
            }

            this.AfterShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelHeader = new ObroVik.AddIns.AdxControls.Label();
            this.pictureBoxLimitations = new ObroVik.AddIns.AdxControls.PictureBox();
            this.labelBetaBase = new ObroVik.AddIns.AdxControls.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLimitations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelBetaBase)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelHeader.LabelType = ObroVik.AddIns.AdxControls.LabelType.ControlHeaderLabel;
            this.labelHeader.Location = new System.Drawing.Point(18, 19);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(50, 21);
            this.labelHeader.TabIndex = 3;
            this.labelHeader.Text = "Header";
            // 
            // pictureBoxLimitations
            // 
            this.pictureBoxLimitations.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxLimitations.Image = AddinImages.i_red_16;
            this.pictureBoxLimitations.Location = new System.Drawing.Point(482, 23);
            this.pictureBoxLimitations.Name = "pictureBoxLimitations";
            this.pictureBoxLimitations.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxLimitations.TabIndex = 13;
            this.pictureBoxLimitations.TabStop = false;
            this.pictureBoxLimitations.Click += new System.EventHandler(this.pictureBoxLimitations_Click);
            // 
            // labelBetaBase
            // 
            this.labelBetaBase.Image = AddinImages.beta_sticker_100;
            this.labelBetaBase.Location = new System.Drawing.Point(516, 22);
            this.labelBetaBase.Name = "labelBetaBase";
            this.labelBetaBase.Size = new System.Drawing.Size(54, 18);
            this.labelBetaBase.TabIndex = 14;
            this.labelBetaBase.TabStop = false;
            this.labelBetaBase.Visible = false;
            // 
            // StepBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelBetaBase);
            this.Controls.Add(this.pictureBoxLimitations);
            this.Controls.Add(this.labelHeader);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "StepBase";
            this.Size = new System.Drawing.Size(585, 440);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLimitations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelBetaBase)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
