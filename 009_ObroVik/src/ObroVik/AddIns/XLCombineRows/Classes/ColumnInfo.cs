/*
 * Describes one column of a sheet range: its header name, whether a header name existed, a column
 * address, the text of the first data row, and two flags. Both constructors leave IsSourceColumn
 * and Checked false.
 */
namespace ObroVik.AddIns.XLCombineRows.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ColumnInfo
    {
        public ColumnInfo()
        {
            this.IsSourceColumn = false;
            this.Checked = false;
        }
        public ColumnInfo(string name)
            : this()
        {
            this.ColumnName = name;
        }

        public bool IsSourceColumn
        {
            get;set;
        }
        public string ColumnName
        {
            get;set;
        }
        public string FirstRowValue
        {
            get;set;
        }
        public int CountOccurences
        {
            get;set;
        }
        public bool Checked
        {
            get;set;
        }
        public bool HaveColumnName
        {
            get; set;
        }
        public string Address
        {
            get; set;
        }

        /// <summary>
        /// Returns the header name when it is non-empty; otherwise it returns Address, so columns
        /// with a blank header are still shown by location.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.ColumnName))
                return this.ColumnName;
            else
                return this.Address;
        }
    }
}
