/*
 * Flags a cell value for row removal: returns "1" when any find string matches it, counting the
 * cell in ChangedCellsCount, and an empty string otherwise.
 */
namespace ObroVik.SubstringOperations
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class OperationRemoveRowsBySubstrings : OperationCommon
    {
        public OperationRemoveRowsBySubstrings(ExecutionContext context) : base(context) { }

        public override string ProcessValue(string value)
        {
            bool isFound = false;
            string retVal = string.Empty;

            for (int i = 0; i < context.replaceOrAddstrings.Count; i++)
            {
                if (Utils.AllIndexesOf(value, context.findSubstrings[i], string.Empty, context.CaseSensitive, context.ReplaceWholeWordsOnly, "").Count > 0)
                {
                    isFound = true;
                    // One match is enough to flag the row, so the search stops at the first find
                    // string that hits.
                    break;
                }
            }

            if (isFound)
            {
                context.ChangedCellsCount++;
                retVal = "1";
            }

            return retVal;
        }
    }
}
