/*
 * A callback type that receives an object and a flag named for refreshing text only. Alongside it
 * is a progress-control contract shaped like the XLDupRemover one but distinct, so implementing
 * one does not satisfy the other.
 */
using Microsoft.Office.Interop.Excel;
using Ixnenex.Common;
using Ixnenex.Common.FormConverters;
using toolbox = ObroVik.AddIns.Common;
using System.Windows.Forms;
using Ixnenex.Common.Interop;
using Ixnenex.Common.Components;

namespace ObroVik.AddIns.XLSplitNames.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);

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
