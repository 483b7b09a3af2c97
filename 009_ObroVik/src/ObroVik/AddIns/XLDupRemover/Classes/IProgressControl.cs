/*
 * Minimal progress-control contract: lower and upper bounds, the current position, a step size,
 * and PerformStep to advance by that step.
 */
using Ixnenex.Common;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    interface IProgressControl
    {
        #region Properties

        int Minimum { get; set; }

        int Maximum { get; set; }

        int Position { get; set; }

        int Step { get; set; }

        #endregion

        #region Methods

        void PerformStep();

        #endregion
    }
}
