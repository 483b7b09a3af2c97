using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IMainModule
    {
        /// <summary>
        /// Gives access to Excel application events through Add-in Express.
        /// </summary>
        ObroVik.MSO.ADXExcelAppEvents GetEvents();

        ObroVik.MSO.ADXAddinModule Instance { get; }

        /// <summary>
        /// Is the user panel constructed?
        /// </summary>
        /// <returns>True if a user control is construed</returns>
        /// <remarks>User panels are constructed by the user and assigned to the TaskPaneCollection in the OnStartupComplete event</remarks>
        bool GetUserControl();
    }
}
