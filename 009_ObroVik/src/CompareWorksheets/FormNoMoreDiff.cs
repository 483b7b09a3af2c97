/*
 * Asks the user how to proceed once no differences remain, and exposes the answer through
 * SelectedOption. The constructor restyles the separator, resets the choice to Unknown and applies
 * localized text. The choice is set only in the FormClosed handler, so callers should read
 * SelectedOption after the dialog has closed.
 */
using ObroVik.AddIns.AdxControls;
using System.Windows.Forms;

namespace CompareWorksheets
{
    public partial class FormNoMoreDiff : ObroVik.AddIns.Templates.CommonFormExcel
    {
        public FormNoMoreDiff()
        {
            InitializeComponent();

            lineSeparator.UseDefaultStyle = false;
            lineSeparator.Style.Normal.BackColor = Consts.ColorSplitter;
            lineSeparator.Style.LinePaddings = new System.Windows.Forms.Padding(6, 0, 6, 0);
            lineSeparator.Style.LineWidth = 1;

            // Unknown is the value callers see until FormClosed records a choice.
            SelectedOption = NoMoreDiffUserChoice.Unknown;

            applyLanguage();
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();

                this.ResetDPI(base.DPI, base.DPIFactor, true, false);

                // Update question mark icon size
                this.applyLanguage();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        internal NoMoreDiffUserChoice SelectedOption { get; private set; }

        /// <summary>
        /// The DPI checks pick the largest icon whose threshold the current DPI reaches; for
        /// example, 150 DPI gets the 144 image. Below 120 the designer's 96 image is kept, because
        /// no branch replaces it.
        /// </summary>
        private void applyLanguage()
        {
            this.Text = Localization.strings.ProductNameShort;
            this.Icon = AddinImages.compare_worksheets_all_16_64;

            //MessageBoxIcon question mark
            if (base.DPI >= 192)
                this.pbQuestion.Image = AddinImages.mb_question_192;
            else if (base.DPI >= 168)
                this.pbQuestion.Image = AddinImages.mb_question_168;
            else if (base.DPI >= 144)
                this.pbQuestion.Image = AddinImages.mb_question_144;
            else if (base.DPI >= 120)
                this.pbQuestion.Image = AddinImages.mb_question_120;

            this.labelText.Text = Localization.ui.formNoMoreDiffText;
            this.rbOption1.Text = Localization.ui.formNoMoreDiffOption1;
            this.rbOption2.Text = Localization.ui.formNoMoreDiffOption2;
        }

        private void FormNoMoreDiff_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close that is not OK, such as the hidden Cancel button, Escape or the close box,
            // counts as staying in review mode.
            if (this.DialogResult == DialogResult.OK)
            {
                // If OK is pressed while neither radio button is checked, SelectedOption keeps its
                // earlier value.
                if (rbOption1.Checked)
                {
                    this.SelectedOption = NoMoreDiffUserChoice.SwitchToNormal;
                    return;
                }
                else if (rbOption2.Checked)
                {
                    this.SelectedOption = NoMoreDiffUserChoice.StayInReviewDiff;
                    return;
                }
            }
            else
            {
                this.SelectedOption = NoMoreDiffUserChoice.StayInReviewDiff;
            }
        }
    }
}
