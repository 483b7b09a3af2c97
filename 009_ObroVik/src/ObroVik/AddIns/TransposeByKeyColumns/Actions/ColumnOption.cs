/*
 * A per-column settings record: a column number, an optional ColumnSet kind and a value delimiter.
 */
namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    internal class ColumnOption
    {
        public int Column;
        public ColumnSet? Kind;
        public ValueDelimiter Delimiter;
    }
}
