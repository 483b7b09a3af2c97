global using DiffPlex.DiffBuilder.Model;
using System.Collections.Generic;
using System.Linq;
using DiffPlex;

namespace MakeDiffs
{
    /// <summary>
    /// The two-pane diff of DiffPlex, over texts or over lists of rows (optionally taken in a sorted order).
    /// </summary>
    internal class SideBySideDiffBuilder : ISideBySideDiffBuilder
    {
        private readonly DiffPlex.DiffBuilder.SideBySideDiffBuilder builder = new DiffPlex.DiffBuilder.SideBySideDiffBuilder(Differ.Instance);

        public SideBySideDiffModel BuildDiffModel(string oldText, string newText) => builder.BuildDiffModel(oldText, newText, false);

        public SideBySideDiffModel BuildDiffModel(StringList oldText, StringList newText, List<int> oldSortedIndexes = null, List<int> newSortedIndexes = null)
        {
            return BuildDiffModel(Sorted(oldText, oldSortedIndexes).Text, Sorted(newText, newSortedIndexes).Text);
        }

        private static StringList Sorted(StringList lines, List<int> indexes)
        {
            if (indexes == null)
                return lines;
            StringList sorted = new StringList();
            sorted.AddRange(indexes.Select(i => lines[i]));
            return sorted;
        }
    }

    /// <summary>
    /// Levenshtein distance over the longer length: 0 for equal strings, 1 for strings with nothing in common.
    /// </summary>
    internal class NormalizedLevenshtein : F23.StringSimilarity.NormalizedLevenshtein, IStringSimilarity, IStringDistance
    {
    }
}
