namespace ObroVik.AddIns.Controllers
{
	public partial class ColumnData
	{
		/// <summary>True when the column has no header text of its own (its name is the column letter's).</summary>
		public bool isEmptyColumnName { get { return string.IsNullOrWhiteSpace(FirstCellContent) || Name == null; } }
	}
}
