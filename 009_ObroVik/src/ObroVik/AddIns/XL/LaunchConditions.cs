using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// The checks a tool runs before it starts or changes a range: a workbook is open, the active
	/// sheet is a worksheet, Excel is not editing a cell, the sheet and book are not protected, the
	/// range suits the tool. A failed check tells the user why and the tool stops.
	/// </summary>
	[ComVisible(false)]
	public class LaunchConditions
	{
		/// <summary>
		/// The tools name the same conditions several ways; each name belongs to one rule below.
		/// </summary>
		public enum lcKind
		{
			// a workbook is open
			Workbook, ExcelWorkbook, WordbookOpened, lcWorkbook, lcWorkbooks, lcInWorkbook, adxLCExcelWorkbook, lcExcelWorkbook, Collection, lcAllCollection, Add_In,
			// the active sheet is a worksheet
			ActiveSheet, adxLCExcelSheet, pSheet, lcOnlyExcel, lcExcel, lcKindExcel, lcChartsheetsBlock, ExcelNoEmbeddingActiveChart,
			// Excel is not editing a cell
			EditMode, IsEditing, lckBusyRangeEdit, lckBusyRangeSelectionMode, SheetInPlaceEditing, DependentCellEditing,
			// the sheet is not protected
			ProtectedSheet, SheetProtection, ckIsWorksheetProtected, ckIsWorksheetProtectedSelection, lcNotProtectedSheet, CellsProtection, Protection, lcProtectedWorksheetInActiveBook, HasProtectedRange, HasProtectedRanges,
			// the workbook structure is not protected
			ProtectedWorkbook, ckIsWorkbookProtected, ckIsWorkbookStructureProtected, StructureNotProtected, WomkbookNotProtected,
			// the workbook is not final or read-only
			NotMarkedAsFinal, ReadOnlyMode, lcWorkbookReadWrite,
			// a range is selected
			IsRangePresent, lcRange, CheckOneExcelRange, lcWorksheetSelection, lcRangeOrDrawingLayer, ExcelNoEmbeddingSelection, StandardRange,
			// one cell
			lcSingleCellSelection,
			// one area on one sheet
			lcNonContiguousAreas, lkSingleCellOrContiguousRange, lcMultipleWorksheetsBlock, InvalidCrossSheetSelection, MutiableRangeRequiredBasic, MergeTablesConsiderRangeError, MergeTablesSelectFullWorksheetConsiderRangeError,
			// no merged cells
			lcNoMergedCells, cotRangeContainsMergedCells, lcHasMergedArea, lcRangeCantContainMergedCellsWithDifferentWidth,
			// formulas in the range: the user confirms
			RangeContainsFormulas, OutputHasFormulas, UseFormulaResults, RemoveFormulaErrors, RangeOnlyContainFormulas, cotRangeContainsArrayFormula,
			// values in the cells to write: the user confirms
			NonEmptyData, CellsToWrite,
			// the range holds data
			lcTableIsEmpty,
			// no hidden or filtered rows
			lcHiddenRows, lcNoFilteredData, AfterFilter,
			// more than a header row / more than one row or column
			lcTableContainsOnlyHeader, TableRowsMoreThanOne, MergeTablesMoreRowsThanHeaders, TableRowsMoreThanHeaderRowsCount, TableColumnsMoreThanOne,
			// Excel accepts input
			lcUserControl, lcEventsAllowed,
			// a supported Excel version
			lcMinimumExcelVersion2003, lcVersion, lcRelease,
			// conditions this Excel always meets
			ToolButton, ConversionToolOnly, CELL_UNION_ALLOWED, NO_PROTECTED_VIEW, ProtectedView, enableVolatileArraySync, offVolatileArraySync, reloadAfterTurningVolatileArraySyncOff,
			lcLegacyCppChangesFilesInSourceFolder, lcDisplayMessages, lcInactiveCells, lcShapesPresent, lcNoGridExpanded, lkOneFileToSaveResultFile, DependentSkippedCell
		}

		/// <summary>
		/// Passed (0) or not; the tools name both several ways.
		/// </summary>
		public enum CheckResult
		{
			Continue = 0, Ok = 0, ccContinue = 0, crOK = 0, ethNotError = 0, ethOperationSuccessful = 0, lcOK = 0, lcPassed = 0, lcrOk = 0, lcsOK = 0,
			Cancel = 1, Abort = 1, AbortLoad = 1, Ambiguous = 1, DontStart = 1, Error = 1, ExitMethod = 1, FAIL = 1, FAILED = 1, Fail = 1, Failed = 1, False = 1,
			IncorectData = 1, No = 1, None = 1, adxLCUnsatisfied = 1, crCancel = 1, crError = 1, crFail = 1, crFailed = 1, crNothing = 1, frFailed = 1,
			irFailed = 1, launchForbidden = 1, lcInvalid = 1, DoesNotPass = 1
		}

		protected LaunchConditions() { }

		public static class lcStatus { public const CheckResult lcBad = CheckResult.Cancel; }

		public enum MessageType { mtDefault, mtMessageBox, mtWarning, mtError, lcError, Information, mkConfirmation, question, YesNo, OkCancel, CheckBox, WarningMayContinue }

		static Excel._Application App { get { return adxExcelUtils.Application.excelApp; } }

		/// <summary>
		/// The rule a condition belongs to: the first name of its group (the groups follow each other in lcKind).
		/// </summary>
		internal static lcKind Rule(lcKind kind)
		{
			lcKind[] firsts = { lcKind.ToolButton, lcKind.lcMinimumExcelVersion2003, lcKind.lcUserControl, lcKind.lcTableContainsOnlyHeader,
				lcKind.lcHiddenRows, lcKind.lcTableIsEmpty, lcKind.NonEmptyData, lcKind.RangeContainsFormulas, lcKind.lcNoMergedCells, lcKind.lcNonContiguousAreas,
				lcKind.lcSingleCellSelection, lcKind.IsRangePresent, lcKind.NotMarkedAsFinal, lcKind.ProtectedWorkbook, lcKind.ProtectedSheet, lcKind.EditMode,
				lcKind.ActiveSheet, lcKind.Workbook };
			foreach (lcKind f in firsts)
				if (kind >= f) return f;
			return lcKind.Workbook;
		}

		/// <summary>
		/// Why the condition fails for this range, or null when it holds. Conditions that only ask the user
		/// give their question with ask set.
		/// </summary>
		internal static string Failure(lcKind kind, Excel.Range range, out bool ask, int headerRows = 0)
		{
			ask = false;
			Excel._Workbook book = App.ActiveWorkbook;
			Excel._Worksheet sheet = range != null ? (Excel._Worksheet)range.Worksheet : App.ActiveSheet as Excel._Worksheet;
			if (range == null) range = App.Selection as Excel.Range;
			switch (Rule(kind))
			{
				case lcKind.Workbook: return book == null ? "Please open a workbook first." : null;
				case lcKind.ActiveSheet: return book != null && sheet == null ? "Please activate a worksheet: the tool does not work on chart sheets." : null;
				case lcKind.EditMode: return adxRangeUtils.IsEditingCell ? "Please finish editing the cell first." : null;
				case lcKind.ProtectedSheet: return adxWorksheetUtils.IsProtected(sheet) ? "The worksheet is protected. Please unprotect it first." : null;
				case lcKind.ProtectedWorkbook: return book != null && book.ProtectStructure ? "The workbook structure is protected. Please unprotect it first." : null;
				case lcKind.NotMarkedAsFinal: return adxWorkbookUtils.IsFinal(book) ? "The workbook is marked as final. Please allow editing first." : null;
				case lcKind.IsRangePresent: return range == null ? "Please select a range." : null;
				case lcKind.lcSingleCellSelection: return range == null || !adxRangeUtils.IsSingleCellRange(range) ? "Please select one cell." : null;
				case lcKind.lcNonContiguousAreas: return range != null && range.Areas.Count > 1 ? "The tool does not work with multiple selections. Please select one range." : null;
				case lcKind.lcNoMergedCells: return range != null && adxRangeUtils.ContainsMergedCells(range) ? "The range contains merged cells. Please unmerge them first." : null;
				case lcKind.RangeContainsFormulas: ask = true; return range != null && adxRangeUtils.HasFormulaCells(range) ? "The range contains formulas. Do you want to continue?" : null;
				case lcKind.NonEmptyData: ask = true; return range != null && !adxRangeUtils.IsEmptyValuesRange(range) ? "The cells are not empty and will be overwritten. Do you want to continue?" : null;
				case lcKind.lcTableIsEmpty: return range != null && adxRangeUtils.IsEmptyValuesRange(range) ? "The range is empty." : null;
				case lcKind.lcHiddenRows:
					if (range == null) return null;
					foreach (Excel.Range row in range.Rows)
						if (Convert.ToBoolean(row.EntireRow.Hidden)) return "The range contains hidden or filtered rows.";
					return null;
				case lcKind.lcTableContainsOnlyHeader:
					if (range == null) return null;
					if (kind == lcKind.TableColumnsMoreThanOne) return range.Columns.Count < 2 ? "The range must have more than one column." : null;
					return range.Rows.Count <= Math.Max(headerRows, kind == lcKind.TableRowsMoreThanOne ? 1 : 0) ? "The range contains only the header." : null;
				case lcKind.lcUserControl: return App.Interactive ? null : "Excel is busy. Please try again later.";
				case lcKind.lcMinimumExcelVersion2003: return adxExcelUtils.Application.appVersion == ExcelVersion.Unknown ? "This version of Excel is not supported." : null;
				default: return null;
			}
		}

		public static CheckResult Check(object local, string caption, lcKind conditions) { return Check(local, caption, new[] { conditions }, null); }
		public static CheckResult Check(object local, string caption, params lcKind[] conditions) { return Check(local, caption, conditions, null); }
		public static CheckResult Check(string caption, params lcKind[] conditions) { return Check(null, caption, conditions, null); }
		public static CheckResult Check(object icon, string caption, lcKind kind, Excel.Range range, MessageType type = MessageType.mtDefault) { return Check(icon, caption, new[] { kind }, range, type); }
		public static CheckResult Check(object icon, string caption, lcKind kind1, lcKind kind2, Excel.Range range) { return Check(icon, caption, new[] { kind1, kind2 }, range); }

		public static CheckResult Check(object icon, string caption, lcKind kind, Excel.Range range, MessageType type, string message)
		{
			bool ask;
			if (Failure(kind, range, out ask) == null) return CheckResult.Continue;
			return Show(icon, caption, message, true, type) ? CheckResult.Continue : CheckResult.Fail;
		}

		public static CheckResult Check(object icon, string caption, lcKind[] conditions, Excel.Range range, MessageType type, ref bool dontAsk)
		{
			return Check(icon, caption, conditions, range, type);
		}

		/// <summary>
		/// Runs the conditions in order; the first that fails is shown and stops the check. A question the
		/// user answers with yes lets the check go on.
		/// </summary>
		public static CheckResult Check(object icon, string caption, lcKind[] conditions, Excel.Range range, MessageType type = MessageType.mtDefault)
		{
			foreach (lcKind kind in conditions)
			{
				bool ask;
				string text = Failure(kind, range, out ask);
				if (text != null && !Show(icon, caption, text, ask, type)) return CheckResult.Cancel;
			}
			return CheckResult.Continue;
		}

		public static bool CheckBool(object icon, string caption, lcKind[] conditions, Excel.Range range) { return Check(icon, caption, conditions, range) == CheckResult.Continue; }

		public static bool CheckRowsMoreHeaderRowsCountBool(object icon, string caption, Excel.Range range, lcKind kind, int headerRows, string message)
		{
			bool ask;
			return Failure(kind, range, out ask, headerRows) == null || Show(icon, caption, message, false, MessageType.mtWarning);
		}

		/// <summary>
		/// The message to show when the range overlaps an Excel table; empty when it does not.
		/// </summary>
		public static string CheckRangeIntersectsTables(object icon, string caption, Excel.Range range)
		{
			return adxRangeUtils.HasListObject(range) ? "The range intersects a table. Please select a range outside tables or the whole table." : string.Empty;
		}

		/// <summary>
		/// A workbook is open and Excel is not editing a cell.
		/// </summary>
		public static bool CheckBeforeStartAnyAddin(object icon, string caption)
		{
			return Check(icon, caption, lcKind.EditMode, lcKind.Workbook) == CheckResult.Continue;
		}

		/// <summary>
		/// Excel shows a workbook in the Explorer preview pane without a user; no tool may start there.
		/// </summary>
		public static bool IsExcelPreview() { return !App.Visible || !App.UserControl && !App.Interactive; }

		public static void CheckExplorerPreview(object icon, string caption)
		{
			if (IsExcelPreview()) Show(icon, caption, "The add-in does not work in the preview pane.", false, MessageType.mtWarning);
		}

		/// <summary>
		/// A ribbon click reaches the tools only when a user drives Excel and it is not editing a cell.
		/// </summary>
		public static bool IsUserControlWhenRibbonClick(string caption)
		{
			return Check(null, caption, lcKind.lcUserControl, lcKind.EditMode) == CheckResult.Continue;
		}

		/// <summary>
		/// Shows the message; true when the user goes on (yes or OK to a question).
		/// </summary>
		public static bool Show(object icon, string caption, string text, bool ask, MessageType type)
		{
			Image image = icon as Image ?? (icon is Icon ? ((Icon)icon).ToBitmap() : null);
			if (ask || type == MessageType.YesNo || type == MessageType.question)
				return Messages.ShowQuestion(image, text, caption) == DialogResult.Yes;
			if (type == MessageType.OkCancel || type == MessageType.WarningMayContinue || type == MessageType.CheckBox || type == MessageType.mkConfirmation)
				return Messages.ShowWarning(image, text, caption, MessageBoxButtons.OKCancel) == DialogResult.OK;
			if (type == MessageType.mtError || type == MessageType.lcError) Messages.ShowError(image, text, caption);
			else Messages.ShowWarning(image, text, caption);
			return false;
		}
	}
}
