/*
 * Declares an internal command-code enum for asynchronous pane work and a public action enum
 * holding only None and RegexTools.
 */
namespace ObroVik.AddIns.RegexTools
{
    #region Nested type: AsyncCommand

    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum AsyncCommand
    {
        cmdValidatePane,
        cmdSetSelectedRange
    };

    #endregion

    #region Nested type: ProcessAction

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ProcessAction
    {
        None,
        RegexTools
    };

    #endregion
}
