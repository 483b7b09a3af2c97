using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlFillBlankCells.Localization;

namespace ObroVik.AddIns.xlFillBlankCells
{
	internal partial class AddinManager
	{
		/// <summary>The ribbon button: a user drives Excel, a workbook is open and its sheet may change; then the dialog.</summary>
		private void doClick()
		{
			if (!LaunchConditions.IsUserControlWhenRibbonClick(strings.ProductNameShort)) return;
			if (LaunchConditions.Check(AddinImages.fill_blank_cells_all_16_64, strings.ProductNameShort,
				LaunchConditions.lcKind.WordbookOpened, LaunchConditions.lcKind.ActiveSheet, LaunchConditions.lcKind.ProtectedSheet) == LaunchConditions.CheckResult.Abort)
				return;
			startForm();
		}
	}
}
