using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlDataManager
{
    internal partial class AddinManager
    {
        /// <summary>
        /// Whether a command may run: Excel is ready for an add-in and the licence check passes. With
        /// showForm the pane is opened too.
        /// </summary>
        private bool isAllowStart(bool showForm)
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(getCurrentIcon(), getCurrentTitle()) || !checkActivate())
                return false;
            if (showForm)
                startForm();
            return true;
        }

        /// <summary>
        /// Opens the pane on the tool of the ribbon button (inRibbon); the licence check decides.
        /// </summary>
        private void startForm()
        {
            if (!checkActivate())
                return;
            enableTaskPane = true;
            XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
            (TaskPaneItem.TaskPaneInstance as DataManagerPane)?.SetActiveTab(inRibbon);
        }
    }
}
