namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The Split Text page of the pane's older ribbon button: the Split by Characters page (space, comma,
    /// semicolon, line break or custom delimiters, to columns or rows).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SplitText : SplitByCharacter
    {
        public SplitText(DataManagerControl template) : base(template)
        {
            ProcessAction = ProcessAction.SplitText;
        }
    }
}
