/*
 * Holds the options and Excel state for one run of a substring tool (remove, remove rows, extract,
 * replace or add), and builds the matching operation, dialog, icon and name from the OperationType
 * given to the constructor. Callers first call SetCurrentSelection, which stores the data range
 * and reads find/replace pairs from the parameter range. They then call InitBeforeProcess, which
 * needs that stored data range: it saves Excel's calculation and screen-updating settings and
 * resolves the range to process and its cell counts. During processing, AddResultColumn inserts a
 * destination column once and turns calculation to manual and screen updating off.
 * RestoreScreenUpdatingAndCalculation later puts the saved settings back and deletes the inserted
 * column if no cell changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixnenex.Common.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.SubstringOperations.Localization;
using strings = ObroVik.SubstringOperations.Localization.strings;
using RallaTec.Helpers;
using Microsoft.Office.Interop.Excel;
using XL = global::Ixnenex.Common.Interop.Excel.ExcelApplication;
using ObroVik.AddIns.Controllers.Data;
using ObroVik.AddIns.Templates.Data;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns;

namespace ObroVik.SubstringOperations
{
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class ExecutionContext
	{
		#region  Parametrs and Options
		public bool CaseSensitive;
		public bool ReplaceWholeWordsOnly;

		public string[] Delimiters { get; set; }

		public string Delimeter = "";
		public bool WithDelimeters;
		/// <summary>
		/// Cells per progress update; InitBeforeProcess sets it to CellsCount / 1000 with a floor
		/// of 1, so 250,000 cells give 250 and 500 cells give 1.
		/// </summary>
		public int ProgressStep;
		/// <summary>
		/// When true, results overwrite the source cells and AddResultColumn inserts no column.
		/// </summary>
		public bool ResultToSelectedRange;
		public int CellsCount;
		public int VisibleCellsCount;
		public bool IsError;
		public AutoBackupActions BackupAction;
		/// <summary>
		/// The constructor sets this back to false, so a new context starts with backup off until
		/// the dialog turns it on.
		/// </summary>
		public bool BackupChecked = true;
		public bool RemoveBackup = true;
		public bool HasData;
		/// <summary>
		/// Parallel to replaceOrAddstrings: entry i there is the replacement or added text for
		/// entry i here, or an empty string when the parameter range gave none.
		/// </summary>
		public List<string> findSubstrings;
		public List<string> replaceOrAddstrings;


		/// <summary>
		/// processAreas cuts each column of an area into row blocks of this many rows before
		/// handing them to processRange.
		/// </summary>
		public int RowsInPart = 1000;
		public int ColumnsInPart = 1000;
		
		private RangeWrapper dataRange; 
		private RangeWrapper paramsRange;
		/// <summary>
		/// The visible cells of the used part of the data range, or the whole used range when
		/// ProcessOneRange is set; the module reads and writes through it and inserts the result
		/// column beside it.
		/// </summary>
		public Microsoft.Office.Interop.Excel.Range RangeForTreatment;
		private Microsoft.Office.Interop.Excel.Range VisibleRangeForTreatment;
		public RangeMask VisibleMask;
		/// <summary>
		/// When true, the range is handled as a single block that includes hidden cells, progress
		/// advances per cell, and the result column is added only after the block has been read.
		/// </summary>
		public bool ProcessOneRange;
		/// <summary>
		/// Excel's calculation mode saved as an int by InitBeforeProcess and cast back by
		/// RestoreScreenUpdatingAndCalculation.
		/// </summary>
		public int calculation;
		private bool screenUpdating;
		public string Warning = string.Empty;

		public int ChangedCellsCount;

		/// <summary>
		/// Guards AddResultColumn so it acts once per run and tells
		/// RestoreScreenUpdatingAndCalculation that settings were changed; it is also set when
		/// results go to the selected range, even though no column is inserted there.
		/// </summary>
		public bool DestinationColumnWasInserted;

	    public AddPlace addPlace = AddPlace.After;

		public OperationType operationType;

		public OperationCommon operation;

		internal ExecutionContext(OperationType operationType)
		{
			BackupChecked = false;
			BackupAction = AutoBackupActions.DisplayDialog;
			Delimiters = new string[]{};
			this.operationType = operationType;
			ChangedCellsCount = 0;
			// The operation is built before any dialog, so the form and processValue find it
			// already on the context; an unknown type leaves it null.
			CreateOperation();
		}

		private void CreateOperation()
		{
			switch (operationType)
			{
				case OperationType.RemoveSubstrings:
					this.operation = new OperationRemoveSubstrings(this);
					break;
				case OperationType.RemoveRowsBySubstrings:
					this.operation = new OperationRemoveRowsBySubstrings(this);
					break;
				case OperationType.ExtractSubstrings:
					this.operation = new OperationExtractSubstrings(this);
					break;
				case OperationType.ReplaceSubstrings:
					this.operation = new OperationReplaceSubstrings(this);
					break;
				case OperationType.AddSubstrings:
					this.operation = new OperationAddSubstrings(this);
					break;
				default:
					break;
			}
		}

		public ICommonForm GetForm()
		{
			switch (operationType)
			{
				case OperationType.RemoveSubstrings:
					return new RemoveSubstringsForm(this);
				case OperationType.RemoveRowsBySubstrings:
					return new RemoveRowsBySubstringsForm(this);
				case OperationType.ExtractSubstrings:
					return new ExtractSubstringsForm(this);
				case OperationType.ReplaceSubstrings:
					return new ReplaceSubstringsForm(this);
				case OperationType.AddSubstrings:
					return new AddSubstringsForm(this);
				default:
					return null;
			}
		}

		public System.Drawing.Icon GetIcon()
		{
			switch (operationType)
			{
				case OperationType.RemoveSubstrings:
					return AddinImages.remove_substrings_all_16_64;
				case OperationType.RemoveRowsBySubstrings:
					return AddinImages.remove_rows_by_substrings_all_16_64;
				case OperationType.ExtractSubstrings:
					return AddinImages.extract_substrings_all_16_64;
				case OperationType.ReplaceSubstrings:
					return AddinImages.replace_substrings_all_16_64;
				case OperationType.AddSubstrings:
					return AddinImages.add_substrings_all_16_64;
				default:
					return null;
			}
		}

		public string GetToolName()
		{
			switch (operationType)
			{
				case OperationType.RemoveSubstrings:
					return strings.ProductNameShortRemoveSubstrings;
				case OperationType.RemoveRowsBySubstrings:
					return strings.ProductNameShortRemoveRowsBySubstrings;
				case OperationType.ExtractSubstrings:
					return strings.ProductNameShortExtractSubstrings;
				case OperationType.ReplaceSubstrings:
					return strings.ProductNameShortReplaceSubstrings;
				case OperationType.AddSubstrings:
					return strings.ProductNameShortAddSubstrings;
				default:
					return null;
			}
		}

		#endregion

		/// <summary>
		/// Both lists are recreated first, so a null paramsRange leaves them empty rather than
		/// holding the previous run's pairs.
		/// </summary>
		public void SetCurrentSelection(Microsoft.Office.Interop.Excel.Range dataRange, Microsoft.Office.Interop.Excel.Range paramsRange)
		{
			findSubstrings = new List<string>();
			replaceOrAddstrings = new List<string>();

			adxUtils.WriteLine(string.Format("SetCurrentSelection dataRange: {0}",
							dataRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value)), null);
			this.dataRange =  new RangeWrapper(dataRange, false); 
			
			if (paramsRange != null)
			{
				Microsoft.Office.Interop.Excel.Range wholeParamsRange = null;
				// A single cell is copied with get_Offset(0), because SpecialCells on a single
				// cell would search the sheet's whole used range instead of that cell.
				if (adxRangeUtils.IsSingleCellRange(paramsRange))
				{
					wholeParamsRange = paramsRange.get_Offset(0);
				}
				else
				{
					wholeParamsRange = paramsRange.SpecialCells(XlCellType.xlCellTypeVisible);
				}
				adxUtils.WriteLine(string.Format("SetCurrentSelection paramsRange: {0}",
					paramsRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value)), null);
				this.paramsRange =  new RangeWrapper(wholeParamsRange, false);
		
				SetParams(wholeParamsRange); 
			}
		}

		/// <summary>
		/// Runs at most once per run; settings are switched before the ResultToSelectedRange check,
		/// so they are also changed, and later restored, when no column is inserted.
		/// </summary>
		public void AddResultColumn()
		{
			if (!DestinationColumnWasInserted)
			{
				adxExcelUtils.Application.excelApp.Calculation = XlCalculation.xlCalculationManual;
				adxExcelUtils.Application.excelApp.ScreenUpdating = false;
				if (ResultToSelectedRange)
				{
					DestinationColumnWasInserted = true;
					return;
				}
				// The module writes each block's results one column to the right of it, which is
				// where this insert must make room.
				adxRangeUtils.InsertColumns(RangeForTreatment, 1);
				DestinationColumnWasInserted = true;
			}

		}

		public void RemoveEmptyResultColumn()
		{
			if (DestinationColumnWasInserted)
			{
				// A fresh reference is taken so it can be released without releasing
				// RangeForTreatment itself.
				Microsoft.Office.Interop.Excel.Range r = RangeForTreatment.get_Offset(0, 0);
				adxRangeUtils.DeleteColumns(r, 1);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(r);
			}
		}

		private static Object GetValue2(Microsoft.Office.Interop.Excel.Range cell)
		{
			return cell.Value2;
		}

		/// <summary>
		/// For each area of the parameter range, column 1 holds find text and column 2, when
		/// present, the replacement; further columns are ignored. Rows with blank find text are
		/// skipped, so the two lists stay aligned. For example, A1:B2 holding "x","y" / "","z"
		/// gives find ["x"] and replace ["y"]. A single-cell area gives a scalar, paired with an
		/// empty replacement.
		/// </summary>
		private void SetParams(Microsoft.Office.Interop.Excel.Range paramsRange1)
		{
			findSubstrings = new List<string>();
			replaceOrAddstrings = new List<string>();
			adxRangeUtils.GetAreas(paramsRange1, delegate (Microsoft.Office.Interop.Excel.Range area, int i)
				{
					object obj = GetValue2(area);
					if (obj == null)
					{
						return;
					}
					if (obj is object[,])
					{
						object[,] arr = (object[,])obj;
						var paramValues = ObroVik.AddIns.Common.ExcelHelper.CreateEmptyExcelValues(arr.GetLength(0), arr.GetLength(1), 1);
						int dim1 = arr.GetLength(0);
						int dim2 = arr.GetLength(1);
						for (int i1 = 1; i1 <= dim1; i1++)
						{
							// Value2 arrays from Excel are 1-based, so row i1 and column 1 address
							// the find text.
							var param = arr[i1,1];
							// skip empty
							if (param == null || Convert.ToString(param).Length == 0)
								continue;
							findSubstrings.Add(Convert.ToString(param));
							object repTo = null;
							if (dim2 > 1)
							{
								repTo = arr[i1,2];
							}
							replaceOrAddstrings.Add(repTo == null ? string.Empty : Convert.ToString(repTo));
						}
					}
					else
					{
						object val = obj;
						if (val != null && Convert.ToString(val).Length > 0)
						{
							findSubstrings.Add(Convert.ToString(val));
							replaceOrAddstrings.Add(string.Empty);
						}
					}
				});
		}

		/// <summary>
		/// Initializes some props that should be initialized before calling the methods
		/// </summary>
		public void InitBeforeProcess()
		{
			// These are captured before AddResultColumn changes them, so the restore brings back
			// the user's own settings.
			calculation = (int)adxExcelUtils.Application.excelApp.Calculation;
			screenUpdating = adxExcelUtils.Application.excelApp.ScreenUpdating;
			DestinationColumnWasInserted = false;
			Warning = string.Empty;
			this.ChangedCellsCount = 0;
			var workRange = this.dataRange.GetRange();
			try
			{
				var dataRange = adxRangeUtils.GotoUsedRange(workRange);
				// Releases the reference from an earlier call so that calling this again does not
				// leave an extra COM reference behind.
				if (this.RangeForTreatment != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(RangeForTreatment);
				if (!this.ProcessOneRange)
				{
					this.RangeForTreatment = dataRange.SpecialCells(XlCellType.xlCellTypeVisible);
				}
				else
				{
					this.RangeForTreatment = dataRange.get_Offset(0, 0);
				}
				// This is always the visible cells, even in one-range mode, so VisibleCellsCount
				// counts only visible cells.
				this.VisibleRangeForTreatment = dataRange.SpecialCells(XlCellType.xlCellTypeVisible);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);

				if (RangeForTreatment != null)
				{
						int cellsCount = 0;
						// The callback sums rows × columns over every area and sets HasData once
						// any area has data; once true, HasData is not reset. The union range the
						// call returns is released at once, because only the callback's results
						// are used.
						System.Runtime.InteropServices.Marshal.ReleaseComObject(ExcelHelper.GetUnionRange(RangeForTreatment, 
						   delegate(Microsoft.Office.Interop.Excel.Range area, int rowCount, int columnCount)
						    {
								if (!this.HasData)
									this.HasData = ExcelHelper.HasData(area);
								cellsCount += rowCount * columnCount;
						    }
						    ));
					this.VisibleMask = new RangeMask(RangeForTreatment);
					this.CellsCount = cellsCount;
					// Counted across all visible areas, so a selection with hidden rows gives a
					// VisibleCellsCount below CellsCount in one-range mode.
					this.VisibleCellsCount = Convert.ToInt32(adxRangeUtils.AllAreasCellCount(VisibleRangeForTreatment));
					ProgressStep = cellsCount/1000;
					ProgressStep = System.Math.Max(ProgressStep, 1);
				}
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(workRange);
			}
		}

		public void RestoreScreenUpdatingAndCalculation()
		{
			// Only a run that reached AddResultColumn has settings to restore or a column that
			// might need removing.
			if (DestinationColumnWasInserted)
			{
				adxExcelUtils.Application.excelApp.ScreenUpdating = screenUpdating;
				adxExcelUtils.Application.excelApp.Calculation = (XlCalculation)calculation;
				// The inserted column is removed only if nothing changed and results went beside
				// the data; remove-rows is excluded because processAreas deletes that helper
				// column itself.
				if ((this.ChangedCellsCount == 0) && !ResultToSelectedRange && (operationType != OperationType.RemoveRowsBySubstrings))
				{
					RemoveEmptyResultColumn();
				}
				DestinationColumnWasInserted = false;
			}
		}
	}
}
