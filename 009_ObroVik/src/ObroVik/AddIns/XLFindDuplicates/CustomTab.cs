using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.XLFindDuplicates
{
    /// <summary>
    /// A step of the Find Duplicates wizard: the step header, the step line painted above the page
    /// (its highlighted step is the tab's ID) and the check that lets the wizard go on.
    /// </summary>
    [ToolboxItem(false), System.Runtime.InteropServices.ComVisible(false)]
    public class CustomTab : UserControl
    {
        protected WizardStepControl wizardStepControl;
        protected StepsPainter stepsPainter;

        public int ID { get; set; }

        public CustomTab()
        {
            wizardStepControl = new WizardStepControl { Location = new Point(18, 17), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(wizardStepControl);
            SetStyle(ControlStyles.ResizeRedraw, true);
            stepsPainter = new StepsPainter(this, 0, Consts.WizardStepsCount, true);
        }

        internal virtual bool Validate()
        {
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!DesignMode)
                stepsPainter.OnPaint(e);
        }
    }
}
