/*
 * Holds what the merge needs to know about one column: its name, first-row value, occurrence
 * count, address and flags. New instances start unchecked and not marked as a source column.
 */
namespace ObroVik.AddIns.MultiMergeTables
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class ColumnInfo
    {
        public ColumnInfo()
        {
            this.IsSourceColumn = false;
            this.Checked = false;
        }

        public ColumnInfo(string name) : this()
        {
            this.ColumnName = name;
        }

        /// <summary>
        /// Shows the column name, or the Address when the name is null or empty, so a column
        /// without a name still displays something.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.ColumnName))
            {
                return this.ColumnName;
            }
            return this.Address;
        }

        public bool IsSourceColumn { get; set; }

        public string ColumnName { get; set; }

        public string FirstRowValue { get; set; }

        public int CountOccurences { get; set; }

        public bool Checked { get; set; }

        public bool HaveColumnName { get; set; }

        public string Address { get; set; }
    }
}
