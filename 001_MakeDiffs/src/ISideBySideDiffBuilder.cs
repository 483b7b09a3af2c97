using System.Collections.Generic;

namespace MakeDiffs
{
    /// <summary>
    /// Builds the two-pane diff model from raw text or from line lists that are already split.
    /// </summary>
    interface ISideBySideDiffBuilder
    {
        /// <summary>
        /// Computes the whole diff for two texts
        /// </summary>
        /// <param name="oldText">The old text.</param>
        /// <param name="newText">The new text.</param>
        /// <returns>The whole diff, ready to be combined and displayed by DiffPlex.</returns>
        SideBySideDiffModel BuildDiffModel(string oldText, string newText);

        /// <summary>
        /// Computes the whole diff for two arrays containing lines (to support comparison of text files with arrays
        /// where each line is an array element)
        /// </summary>
        /// <param name="oldText">The old text (each line is an array element).</param>
        /// <param name="newText">The new text (each line is an array element).</param>
        /// <param name="oldSortedIndexes">The sorting base for old text.</param>
        /// <param name="newSortedIndexes">The sorting base for new text.</param>
        /// <returns>The whole diff, ready to be combined and displayed by DiffPlex.</returns>
        SideBySideDiffModel BuildDiffModel(
            StringList oldText,
            StringList newText,
            List<int> oldSortedIndexes = null,
            List<int> newSortedIndexes = null
        );
    }
}
