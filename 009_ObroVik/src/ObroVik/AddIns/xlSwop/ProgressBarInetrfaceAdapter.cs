/*
 * Adapts a DevExpress ProgressBarControl to IProgressControl by forwarding each member to the
 * wrapped control.
 */
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.xlSwop
{
  class ProgressBarInetrfaceAdapter : IProgressControl
  {
    private ProgressBarControl progressBar;
    public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar)
    {
      progressBar = AProgressBar;
    }
    #region IProgressControl Members

    public int Minimum
    {
      // Minimum, Maximum and Step live on the control's Properties object, whereas Position is
      // read and written on the control itself.
      get { return progressBar.Properties.Minimum; }
      set { progressBar.Properties.Minimum = value; }
    }

    public int Maximum
    {
      get { return progressBar.Properties.Maximum; }
      set { progressBar.Properties.Maximum = value; }
    }

    public int Position
    {
      get { return progressBar.Position; }
      set { progressBar.Position = value; }
    }

    public int Step
    {
      get { return progressBar.Properties.Step; }
      set { progressBar.Properties.Step = value; }
    }

    public void PerformStep()
    {
      // Advances Position by Step.
      progressBar.PerformStep();
    }
    #endregion
  }
}
