using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSwop.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
	public partial class FlipForm
	{
		/// <summary>True (the check has told the user) when there is no range or the cell is being edited.</summary>
		internal static bool RangeIsNotValid(Excel.Range range)
		{
			return range == null || LaunchConditions.Check(AddinImages.flip_all_16_64, stringsFlip.ProductNameShort, LaunchConditions.lcKind.EditMode, LaunchConditions.lcKind.ActiveSheet, range) != LaunchConditions.CheckResult.Ok;
		}

		/// <summary>As Swap's validateRanges for one range: a range given, its sheet not protected, some data in it.</summary>
		private bool validateRange()
		{
			if (this.selectRangeControllerItem.SelectedRange.IsEmpty())
			{
				Messages.ShowWarning(AddinImages.flip_all_16_64, Templates.Localization.messages.WarningSelectValidRange, stringsFlip.ProductName);
				return false;
			}
			Excel.Range range = this.selectRangeControllerItem.GetDataRange();
			try
			{
				swpExcelUtils.FlipCheckWorksheetIsProtected(range);
				if (adxRangeUtils.IsEmptyValuesRange(range))
				{
					Messages.ShowWarning(AddinImages.flip_all_16_64, Templates.Localization.messages.WarningRangeContainsNOData, stringsFlip.ProductName);
					return false;
				}
				return true;
			}
			catch (EAdxExcelAddinWarning warning)
			{
				Messages.ShowWarning(AddinImages.flip_all_16_64, warning.Message, stringsFlip.ProductNameShort);
				return false;
			}
			finally
			{
				if (range != null) { Marshal.ReleaseComObject(range); }
			}
		}
	}
}
