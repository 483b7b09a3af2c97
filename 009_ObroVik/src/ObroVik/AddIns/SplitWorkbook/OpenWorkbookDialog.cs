/*
 * Shows the prompt for a workbook that is already open, with its filename, and lets the user pick
 * Auto-rename or Skip; the designer gives those buttons the DialogResult values Retry and Ignore
 * for the caller to read. Ticking the checkbox writes ConfirmAction into the shared ActionProcess
 * instance. StepsPainter draws over panelTabs on each form paint.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.SplitWorkbook.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.NativeMethods;
using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.SplitWorkbook
{
    public partial class OpenWorkbookDialog : CommonFormExcel
    {
        private IntPtr thisHandle = IntPtr.Zero;

        public OpenWorkbookDialog()
        {
            InitializeComponent();
            applyLanguage();

            this.StepsPainter = new StepsPainter(this.panelTabs, 1, 2, false);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            thisHandle = this.Handle;
            DPIAwareAPI.GetDpiForWindow(thisHandle);
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                // Layout is resumed in finally, so it comes back on even if ResetDPI throws.
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        protected override void DestroyHandle()
        {
            base.DestroyHandle();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // StepsPainter is set only by the constructors, so it is not drawn in the designer.
            if (!this.DesignMode)
            {
                this.StepsPainter.OnPaint(e);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                string link = strings.ProductHelpLink;
                adxHtmlHelp.ShowHelpWithHostVersion(link, string.Empty);
                // Returning true marks F1 as handled, so the base form never processes it.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public string FileName { get; internal set; }

        public OpenWorkbookDialog(string fileName, bool onlyOne)
        {
            InitializeComponent();
            // FileName must be set before applyLanguage, because that method copies it into
            // label2.
            this.FileName = fileName;
            applyLanguage();
            if (onlyOne)
                this.checkBoxConfirm.Visible = false;

            this.StepsPainter = new StepsPainter(this.panelTabs, 1, 2, false);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        private void applyLanguage()
        {
            this.Text = ui.WizardName;
            this.pbWarning.ImageSprite = AddinDPISprites.MB_warning;
            this.buttonBack.Text = ui.DialogButtonAutorename;
            this.buttonCancel.Text = ui.DialogButtonSkip;
            this.checkBoxConfirm.Text = ui.DialogConfirmCheckboxText;
            this.label1.Text = ui.DialogWorkbookOpenLabelText;
            this.label2.Text = FileName;
            this.label3.Text = ui.DialogWhatToDoLabelText;
        }

        private void checkBoxConfirm_CheckedChanged(object sender, EventArgs e)
        {
            // This writes straight into shared state, so the checkbox takes effect as soon as it
            // is toggled, before the dialog closes.
            ActionProcess.Instance.ActionData.ConfirmAction = checkBoxConfirm.Checked;
        }

        private void ConfirmOverwriteDialog_Load(object sender, EventArgs e)
        {
            // label2 uses AutoEllipsis, so a preferred width above its real width means the name
            // is cut off; the tooltip then shows the full name.
            if (this.label2.PreferredWidth > this.label2.Width)
                this.label2.SetTooltip(FileName);
        }

        private void panelTabs_Click(object sender, EventArgs e)
        {
            // Repainting the form runs OnPaint again, which redraws StepsPainter.
            this.Invalidate();
        }
    }
}
