/*
 * Adapts a WinForms ProgressBar to IProgressControl, so code that reports progress through that
 * interface drives a real bar; every member reads or writes the wrapped bar directly and keeps no
 * state of its own.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    [ComVisible(false)]
    class ProgressBarInetrfaceAdapter : IProgressControl
    {
        /// <summary>
        /// Each member forwards to this bar, so the bar must be set before any member is used.
        /// </summary>
        public ProgressBarInetrfaceAdapter(ProgressBar AProgressBar)
        {
            progressBar = AProgressBar;
        }

        #region IProgressControl Members

        public int Minimum
        {
            get
            {
                return progressBar.Minimum;
            }
            set
            {
                progressBar.Minimum = value;
            }
        }

        public int Maximum
        {
            get
            {
                return progressBar.Maximum;
            }
            set
            {
                progressBar.Maximum = value;
            }
        }

        /// <summary>
        /// Position maps to the bar's Value, and WinForms rejects a Value outside Minimum..Maximum,
        /// so set the range before the position.
        /// </summary>
        public int Position
        {
            get
            {
                return progressBar.Value;
            }
            set
            {
                progressBar.Value = value;
            }
        }

        public int Step
        {
            get
            {
                return progressBar.Step;
            }
            set
            {
                progressBar.Step = value;
            }
        }

        /// <summary>
        /// Advances the bar's Value by Step; WinForms stops the value at Maximum rather than
        /// passing it.
        /// </summary>
        public void PerformStep()
        {
            progressBar.PerformStep();
        }

        #endregion

        #region Private Members

        private ProgressBar progressBar;

        #endregion
    }
}
