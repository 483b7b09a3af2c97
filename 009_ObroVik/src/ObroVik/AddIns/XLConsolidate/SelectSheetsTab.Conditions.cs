using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.XLConsolidate
{
	public partial class SelectSheetsTab
	{
		/// <summary>What a sheet's range is checked for before it can take part: one area of one sheet.</summary>
		private static readonly LaunchConditions.lcKind[] checkConditions = { LaunchConditions.lcKind.lcNonContiguousAreas };
	}
}
