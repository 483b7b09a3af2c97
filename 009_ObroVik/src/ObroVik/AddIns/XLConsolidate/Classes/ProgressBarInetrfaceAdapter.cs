/*
 * Lets code written against IProgressControl drive a DevExpress ProgressBarControl. Each member
 * forwards straight to the wrapped bar: Minimum, Maximum and Step read and write its Properties,
 * while Position and PerformStep act on the control itself, so the adapter keeps no state of its
 * own.
 */
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLConsolidate.Classes
{
  public class ProgressBarInetrfaceAdapter : IProgressControl
  {
    private ProgressBarControl progressBar;

    public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar)
    {
      // The adapter holds a reference to the caller's bar rather than a copy, so every change
      // shows on that control at once.
      progressBar = AProgressBar;
    }

    public int Minimum
    {
      get
      {
        return progressBar.Properties.Minimum;
      }

      set
      {
        progressBar.Properties.Minimum = value;
      }
    }

    public int Maximum
    {
      get
      {
        return progressBar.Properties.Maximum;
      }

      set
      {
        progressBar.Properties.Maximum = value;
      }
    }

    public int Position
    {
      get
      {
        return progressBar.Position;
      }

      set
      {
        progressBar.Position = value;
      }
    }

    public int Step
    {
      get
      {
        return progressBar.Properties.Step;
      }

      set
      {
        progressBar.Properties.Step = value;
      }
    }

    /// <summary>
    /// Moves Position forward by the current Step value.
    /// </summary>
    public void PerformStep()
    {
      progressBar.PerformStep();
    }
  }
}
