/*
 * Contract that builds a single diff pane model from old and new text.
 */
namespace MakeDiffs
{
    internal interface IInlineDiffBuilder
    {
        DiffPaneModel BuildDiffModel(string oldText, string newText);
    }
}
