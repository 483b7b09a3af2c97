namespace ObroVik.AddIns.xlFormulaEditor
{
    /// <summary>
    /// The commands the task pane posts to itself (WParam of its posted message).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum AsyncCommand
    {
        acShowUndo = 301,
        acResetEditState,
        acUpdateNames,
        acSetFormula,
        acCheckEditorError,
        acEditorSetFocus,
        acHideEditor,
        acUpdateChromeSize
    }
}
