namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The Remove Characters page of the pane's older ribbon button: the Remove Characters and Substrings page,
    /// which holds the same removals (custom characters, character sets, substrings).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RemoveCharacters : RemoveCharactersAndSubstrings
    {
        public RemoveCharacters(DataManagerControl template) : base(template)
        {
            ProcessAction = ProcessAction.RemoveUnwantedCharacters;
        }
    }
}
