using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSwop.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
	public partial class SwopForm
	{
		/// <summary>True (the check has told the user) when there is no range or the cell is being edited.</summary>
		internal static bool RangeIsNotValid(Excel.Range range)
		{
			return range == null || LaunchConditions.Check(AddinImages.swap_all_16_64, stringsSwap.ProductNameShort, LaunchConditions.lcKind.EditMode, LaunchConditions.lcKind.ActiveSheet, range) != LaunchConditions.CheckResult.Ok;
		}
	}
}
