/*
 * Async command codes, the text-processing actions offered, and the outcome of setting a value.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum AsyncCommand
    {
        cmdValidatePane,
        cmdSetSelectedRange
    };

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ProcessAction
    {
        /// <summary>
        /// Values follow declaration order from None (0) to RemoveCharactersByPositions (16), so
        /// inserting a member renumbers every one after it.
        /// </summary>
        None,
        TrimSpaces,
        RemoveUnwantedCharacters,
        ChangeCase,
        ConvertText,
        ClearFormatting,
        AddText,
        SplitText,
        ExtractText,
        ExtractTextUs,
        CountCharacters,
        CountWords,
        SplitByCharacters,
        SplitByMask,
        SplitByStrings,
        RemoveCharactersAndSubstrings,
        RemoveCharactersByPositions
    };

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SetValueResult
    {
        isOK = 0,
        isReadOnly,
        isFormula
    }
}
