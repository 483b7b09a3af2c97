namespace ObroVik.AddIns.xlCommentsManager
{
    internal partial class AddinManager
    {
        /// <summary>The button shows the pane, or turns it off when it is on.</summary>
        private void doClick()
        {
            if (enableTaskPane && TaskPaneItem.TaskPaneInstance != null && TaskPaneItem.TaskPaneInstance.Visible)
                enableTaskPane = false;
            else
                startForm();
        }
    }
}
