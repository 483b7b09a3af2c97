namespace ObroVik.AddIns.xlCrossSelection
{
    internal static class Utils
    {
        /// <summary>The UI Automation client that finds the grid's panes in Excel's window.</summary>
        internal static readonly UIAutomationClient.CUIAutomation UIAutomation = new UIAutomationClient.CUIAutomation();
    }
}
