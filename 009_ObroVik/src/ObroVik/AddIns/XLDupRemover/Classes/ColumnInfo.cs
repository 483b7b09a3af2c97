using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    /// <summary>
    /// Information about a worksheet column
    /// </summary>
    [ComVisible(false)]
    public class ColumnInfo
    {
        public bool IsSourceColumn { get; set; }

        /// <summary>
        /// The name of the column.
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// The value of the first row in this column.
        /// </summary>
        public string FirstRowValue { get; set; }

        /// <summary>
        /// Count of columns with the same name
        /// </summary>
        public int CountOccurences { get; set; }

        //used when checking column names before the actual search
        public bool Checked { get; set; }
        public bool HaveColumnName { get; set; }
        public string Address { get; set; }

        public ColumnInfo()
        {
            IsSourceColumn = false;
            Checked = false;
        }

        public ColumnInfo(string name) : this()
        {
            ColumnName = name;            
        }

        /// <summary>
        /// Unnamed columns are shown by their address, so list entries are never blank.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(ColumnName))
                return ColumnName;
            else
                return Address;
        }
    }
}
