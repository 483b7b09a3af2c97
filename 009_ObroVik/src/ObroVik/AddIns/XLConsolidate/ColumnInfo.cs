/*
 * Describes one column that can be chosen for consolidation: its name, first-row value, occurrence
 * count, checked state and cell address.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLConsolidate
{
	#region ColumnInfo class

	[ComVisible(false)]
	public class ColumnInfo
	{
		public bool IsSourceColumn { get; set; }
		public string ColumnName { get; set; }
		public string FirstRowValue { get; set; }
		public int CountOccurences { get; set; }
		public bool Checked { get; set; }
		public bool HaveColumnName { get; set; }
		public string Address { get; set; }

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
		/// Returns Address when ColumnName is null or empty, so an unnamed column still gets a
		/// label.
		/// </summary>
		public override string ToString()
		{
			if(!string.IsNullOrEmpty(this.ColumnName))
				return this.ColumnName;
			return this.Address;
		}
	}
	#endregion
}
