namespace ObroVik.AddIns.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICommonTaskPane
    {
        /// <summary>
        /// Process a user attempt to close a task pane.
        /// </summary>
        void ProcessUserClosesTaskPane();
    };

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICommonTaskPane2 : ICommonTaskPane
    {
        /// <summary>
        /// Extends ICommonTaskPane with a step for dropping connections.
        /// </summary>
        void CloseConnections();
    };
}
