using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlSelectByColor.Localization;
using Microsoft.Office.Interop.Excel;
using _Excel = Microsoft.Office.Interop.Excel;
using Statistic = AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlSelectByColor
{
	/// <summary>What the menu buttons (same value, background, font colour) search the active sheet by.</summary>
	[ComVisible(false)]
	internal enum SelectMetod { Value, Background, FontColor }

	/// <summary>A callback that AsyncDispatcher runs on its window's thread.</summary>
	internal delegate void AsyncHandler(object param);

	internal partial class AddinManager
	{
		/// <summary>
		/// Selects the cells of the active sheet that match the active cell by the one criterion the
		/// menu button names; the same checks as doSelectByColor() come first.
		/// </summary>
		private void doSelectByColor(SelectMetod selectMetod) {
			_Excel.Worksheet worksheet = adxExcelUtils.Application.ActiveSheet as _Excel.Worksheet;
			if (worksheet != null) {
				try {
					if (adxWorksheetUtils.IsProtected(worksheet, true, strings.ProductNameShort, AddinImages.select_all_16_64)) {
						return;
					}
				} finally {
					Marshal.ReleaseComObject(worksheet);
				}
			}
			if (!LaunchConditions.IsUserControlWhenRibbonClick(strings.ProductNameShort)) return;
			if (LaunchConditions.Check(AddinImages.select_all_16_64, strings.ProductNameShort,
				LaunchConditions.lcKind.WomkbookNotProtected, LaunchConditions.lcKind.WordbookOpened) == LaunchConditions.CheckResult.Abort) {
				return;
			}
			Range firstCell = adxExcelUtils.Application.Selection as Range;
			if (firstCell == null) return;
			if (adxRangeUtils.CellsCount(firstCell) > 1) {
				Messages.ShowWarning(AddinImages.select_all_16_64, messages.msgSelectOnlyOneCell, strings.ProductNameShort);
				return;
			}
			object displayFormat = null;
			_Excel.Interior interior;
			_Excel.Font font;
			if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel2007) {
				displayFormat = firstCell.GetType().InvokeMember("DisplayFormat", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, firstCell, new object[] { });
				interior = (_Excel.Interior)displayFormat.GetType().InvokeMember("Interior", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, displayFormat, new object[] { });
				font = (_Excel.Font)displayFormat.GetType().InvokeMember("Font", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, displayFormat, new object[] { });
			} else {
				interior = firstCell.Interior;
				font = firstCell.Font;
			}
			ExecuteParamsForCollection executeParams;
			try {
				string cellPrefixCharacter = Convert.ToString(firstCell.PrefixCharacter);
				executeParams = new ExecuteParamsForCollection(adxExcelUtils.Application.appVersion,
					Convert.ToInt32(interior.ColorIndex), Convert.ToInt32(interior.Color),
					isEmptyColor(font.ColorIndex) ? 0 : Convert.ToInt32(font.ColorIndex), isEmptyColor(font.Color) ? 0 : Convert.ToInt32(font.Color),
					Convert.ToString(firstCell.Value2),
					String.IsNullOrEmpty(cellPrefixCharacter) ? Char.MinValue : Convert.ToChar(cellPrefixCharacter),
					selectMetod == SelectMetod.Background, selectMetod == SelectMetod.Value, selectMetod == SelectMetod.FontColor);
			} finally {
				if (displayFormat != null) Marshal.ReleaseComObject(displayFormat);
				Marshal.ReleaseComObject(interior);
				Marshal.ReleaseComObject(font);
				adxUtils.ReleaseComObject<Range>(firstCell);
			}
			_Excel._Worksheet activeSheet = adxExcelUtils.Application.ActiveSheet as _Excel._Worksheet;
			adxExcelUtils.Application.ScreenUpdating = false;
			XlCalculation calculation = adxExcelUtils.Application.Calculation;
			try {
				DialogResult dialogResult = ProgressForm.DialogExecuteThread(new ProgressMethod(this.scanActiveSheetForCollection), true, executeParams, strings.ProductNameShort);
				Statistic.Statistic.Increase(Statistic.Addin.SelectByColor, Statistic.IncreaseType.UseFeature);
				if (dialogResult != DialogResult.OK) {
					Messages.ShowWarning(AddinImages.select_all_16_64, Templates.Localization.messages.WarningAddInStopped, strings.ProductNameShort);
					return;
				}
				Messages.ShowInformation(AddinImages.select_all_16_64, string.Format(messages.msgCellsHaveBeenSelected, executeParams.SelectedCellsCount), strings.ProductNameShort, "");
			} finally {
				adxExcelUtils.Application.ScreenUpdating = true;
				adxExcelUtils.Application.Calculation = calculation;
				if (activeSheet != null) {
					activeSheet.Activate();
					adxUtils.ReleaseComObject<_Excel._Worksheet>(activeSheet);
				}
			}
		}
	}
}
