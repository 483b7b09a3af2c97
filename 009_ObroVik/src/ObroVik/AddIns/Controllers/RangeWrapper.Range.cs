using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	public partial class RangeWrapper
	{
		/// <summary>
		/// Shorthand for the two-argument constructor with its flag false.
		/// </summary>
		public RangeWrapper(Excel.Range range) : this(range, false) { }
	}
}
