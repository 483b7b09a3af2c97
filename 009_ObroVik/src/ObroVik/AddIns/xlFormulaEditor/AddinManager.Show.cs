using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlFormulaEditor
{
    public partial class AddinManager
    {
        /// <summary>
        /// The button's click: behind the licence check, the editor's files are unpacked (first time) and its pane shown.
        /// </summary>
        void showForm()
        {
            if (!checkActivate())
                return;
            if (firstShowFlag)
            {
                firstShowFlag = false;
                XlTaskPanesManager.GetInstance().FormsManager.ADXBeforeTaskPaneInstanceCreate += onBeforeTaskPaneInstanceCreate;
                exrtactMonaco();
            }
            EditorTaskpane.visibility = true;
            XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
        }
    }
}
