namespace ObroVik.AddIns.Common
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provides the log capability to AddIn.
    /// </summary>
    [ComVisible(false)]
    public interface ILogger
    {
        /// <summary>
        /// Records a plain text message.
        /// </summary>
        void AddMessage(string message);
        /// <summary>
        /// Records a failure together with the name of the method where it occurred.
        /// </summary>
        void AddException(string methodName, Exception ex);
    }
}
