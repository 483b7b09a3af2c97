/*
 * Runs a substring tool from a button. doIt creates an ExecutionContext and shows the tool's
 * dialog after an activation check. It optionally backs up the sheet, runs processCells on a
 * progress thread and then restores Excel's settings. processCells inserts the result column and
 * hands processRange either the whole range (one-range mode) or each area cut into column and row
 * blocks. processRange reads a block as a 2D array, passes each visible cell through the context's
 * operation, and writes the block to the result column or back in place. For row removal,
 * processAreas then deletes the rows whose helper cell holds a number and drops the helper column.
 */
using RallaTec.Helpers;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Controllers.Helpers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.Data;
using ObroVik.AddIns.XL;
using AddIns.Templates.Statistic;
using Microsoft.Office.Interop.Excel;
using Ixnenex.Common.Extensions;
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using XL = global::Ixnenex.Common.Interop.Excel.ExcelApplication;

namespace ObroVik.SubstringOperations
{
	[System.Runtime.InteropServices.ComVisible(false)]
    internal class SubstringOperationsModule
	{
		#region Global variables
		/// <summary>
		/// Filled through the ref parameter of createBackup when the sheet is copied by
		/// BackupWorksheet.
		/// </summary>
		private static string backupSheetName;
		private const int maxProcessingRowsCount = 10000;

		/// <summary>
		/// Incremented by processRange for each changed value and reset at the start of
		/// processAreas; it is a separate counter from the context's ChangedCellsCount.
		/// </summary>
		private static int changedCellsCount;
		/// <summary>
		/// columnPrefix counts the column blocks of the current area and rowPrefix the row blocks
		/// of the current column block; each is reset when its enclosing loop starts.
		/// </summary>
		private static int columnPrefix;
		private static int rowPrefix;
		#endregion

		#region Backup

		/// <summary>
		/// Returns true when the launch checks fail (the user has been told why).
		/// </summary>
		internal static bool ParamsRangeIsNotValid(Microsoft.Office.Interop.Excel.Range range, string caption)
		{
			// Both conditions are checked together against the range, and only lcrOk lets the
			// launch continue.
			if (LaunchConditions.Check(AddinImages.substring_tools_all_16_64,
					caption,
					new LaunchConditions.lcKind[] {
						LaunchConditions.lcKind.lkOneFileToSaveResultFile, 
						LaunchConditions.lcKind.lkSingleCellOrContiguousRange}, range)
				== LaunchConditions.CheckResult.lcrOk)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true when the source column cannot take the results: its sheet is protected (the user has been told).
		/// </summary>
		internal static bool DataRangeIsNotValid(Microsoft.Office.Interop.Excel.Range range, string caption)
		{
			return LaunchConditions.Check(AddinImages.substring_tools_all_16_64, caption,
				LaunchConditions.lcKind.ProtectedSheet, range) != LaunchConditions.CheckResult.lcrOk;
		}

		/// <summary>
		/// A button's operation: its dialog (behind the licence check) takes the ranges and options,
		/// the sheet is backed up when asked, the cells are processed and Excel's settings restored.
		/// </summary>
		internal static void doIt(OperationType operationType)
		{
			ExecutionContext context = new ExecutionContext(operationType);
			// A cancelled dialog or a failed backup ends the run before any cell is touched.
			if (showForm(context) != DialogResult.OK || !createBackup(context.RangeForTreatment, ref backupSheetName, context))
				return;
			try
			{
				// The second argument is true only for runs over 1000 cells.
				ProgressForm.DialogExecuteThread(processCells, context.CellsCount > 1000, context, context.GetToolName());
			}
			finally
			{
				// Runs even if processing throws, so calculation and screen updating are restored
				// and an empty result column is removed.
				context.RestoreScreenUpdatingAndCalculation();
			}
			// Warning is filled during processing, for example when the result column cannot be
			// inserted.
			if (context.Warning.Length > 0)
				Messages.ShowWarning(context.GetIcon(), context.Warning, context.GetToolName());
		}

		/// <summary>
		/// Does nothing and returns true when backup is off. AlwaysCopy goes through
		/// AutoBackup.CreateBackup; otherwise BackupWorksheet copies the sheet and reports its name
		/// through backupSheetName. On every path, including an early false, the finally block
		/// restores screen updating and releases the worksheet reference.
		/// </summary>
		internal static bool createBackup(Microsoft.Office.Interop.Excel.Range range, ref string backupSheetName, ExecutionContext context)
		{
			if (context.BackupChecked)
			{
				bool screenUpdating = adxExcelUtils.Application.excelApp.ScreenUpdating;
				adxExcelUtils.Application.excelApp.ScreenUpdating = false;

				Microsoft.Office.Interop.Excel._Worksheet originalSheet = null;
				try
				{
                    originalSheet = range.Worksheet;

                    if (originalSheet != null)
					{
						if (context.BackupAction == AutoBackupActions.AlwaysCopy)
						{
							if (!AutoBackup.CreateBackup(null, context.GetToolName(), (Microsoft.Office.Interop.Excel.Worksheet)originalSheet, context.GetIcon(), ObroVik.SubstringOperations.Localization.strings.ProductNameShort))
								return false;
						}
						else
						{
							if (!adxExcelUtils.BackupWorksheet(originalSheet, context.GetToolName(), context.GetIcon(), out backupSheetName))
								return false;
						}
					}
				}
				finally
				{
					adxExcelUtils.Application.excelApp.ScreenUpdating = screenUpdating;
					if (originalSheet != null)
						Marshal.ReleaseComObject(originalSheet);
					originalSheet = null;
				}
			}
			return true;
		}

		#endregion

		internal static DialogResult showForm(ExecutionContext context)
		{
			// The active window is taken before the activation check, which can show its own UI,
			// so the dialog is parented to the window the user was in.
			IntPtr hWnd = ObroVik.NativeMethods.WinAPI.GetActiveWindow();

			if (!checkActivate())
			{
				return DialogResult.Cancel;
			}
			
			ICommonForm commonForm = null;
			try
			{
				commonForm = context.GetForm();
				// An Operation is counted each time the dialog opens, an Action only when it
				// closes with OK.
				Statistic.Increase(Addin.SubstringOperations, IncreaseType.Operation);
				if (commonForm.ShowDialogEx(hWnd, true) == DialogResult.OK)
				{
					var dataRange = commonForm.SelectRangeControllerItemDataRange.GetDataRange();
					var paramsRange = commonForm.SelectRangeControllerItemParamsRange.GetDataRange();
					// This order is required: InitBeforeProcess works on the data range that
					// SetCurrentSelection has just stored.
					context.SetCurrentSelection(dataRange, paramsRange);
					context.InitBeforeProcess();
					context.CaseSensitive = commonForm.CaseSensitive;
					context.ReplaceWholeWordsOnly = commonForm.ReplaceWholeWordsOnly;
					if (dataRange != null)
						Marshal.ReleaseComObject(dataRange);
					if (paramsRange != null)
						Marshal.ReleaseComObject(paramsRange);
					Statistic.Increase(Addin.SubstringOperations, IncreaseType.Action);
					return DialogResult.OK;
				}
			}
			finally
			{
				// The form is disposed on every path, including a cancelled dialog or an
				// exception.
				if (commonForm != null)
				{
                    commonForm.Dispose();
                    commonForm = null;
				}
			}

			return DialogResult.Cancel;
		}


		#region Other

		/// <summary>
		/// Runs on the progress thread with the context as DataObj; the maximum progress value is
		/// the total cell count from InitBeforeProcess.
		/// </summary>
		private static void processCells(ProgressValueArgs e)
		{
			ExecutionContext context = e.DataObj as ExecutionContext;
			try
			{
				if (context != null)
				{
					context.IsError = false;
					e.MaxValue = context.CellsCount;
					var rangeForTreat = context.RangeForTreatment;
					// check if we will be able to add new column
					var bounds = ExcelHelper.GetMetric(rangeForTreat);
					if (!context.ProcessOneRange)
					{
						try
						{
							// A failed insert becomes a user warning and stops the run before any
							// cell is written.
							context.AddResultColumn();
						}
						catch (Exception)
						{
							context.IsError = true;
							context.Warning = ObroVik.AddIns.Templates.Localization.messages.WarningCannotAddNewColumns;
							return;
						}
					}

					if (context.ProcessOneRange)
					{
						// In one-range mode the mask is rebuilt from the whole range and
						// processRange runs once; otherwise processAreas takes each area in turn.
						context.VisibleMask = new RangeMask(rangeForTreat);
						processRange(e, rangeForTreat, bounds, context);
					}
					else
					{
						processAreas(e, context);
					}
				}
			}
			catch (Exception ex)
			{
				// The error is logged and rethrown, so the progress thread sees the failure.
				context.IsError = true;
				Logger.Instance.AddException(
					"xlMergeCellsWizard.mainForm.mergeCells", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Each area gets its own visibility mask and is split into one-column blocks, then into
		/// row blocks of RowsInPart rows. For example, a 2 × 2500 area with RowsInPart 1000 gives
		/// six blocks: 1000, 1000 and 500 rows per column. Progress advances by each block's cell
		/// count before that block is processed, and each callback returns !e.Cancel so a cancel
		/// stops both loops.
		/// </summary>
		private static void processAreas(ProgressValueArgs e, ExecutionContext context)
		{
			if (context != null)
			{
				var rangeForTreat = context.RangeForTreatment;
				changedCellsCount = 0;

				ExcelHelper.EnumAreas(rangeForTreat, delegate(Microsoft.Office.Interop.Excel.Range area)
					{
						ExcelHelper.GetMetric(area);
						context.VisibleMask = new RangeMask(area);

						if (!e.Cancel)
						{
							columnPrefix = 0;
							ExcelHelper.processByColumns(area, 1, delegate(Microsoft.Office.Interop.Excel.Range columnPart, RangeBounds cpBounds)
								{
									columnPrefix++;
									rowPrefix = 0;
									ExcelHelper.processByRows(columnPart, context.RowsInPart, delegate(Microsoft.Office.Interop.Excel.Range rowPart, RangeBounds rpBounds)
										{
											if (!context.ProcessOneRange)
											{
												e.UpdatePosition(e.position + rpBounds.RowCount*rpBounds.ColumnCount);
											}
											rowPrefix++;
											processRange(e, rowPart, rpBounds, context);
											// Set to false as soon as any block has been
											// processed.
											context.RemoveBackup = false;
											return !e.Cancel;
										}
									);
									return !e.Cancel;
								}
							);
						}
					}
				);
                // For row removal, the operation's results in the helper column mark which rows
                // go; the column itself is removed in every case.
                if (context.operationType == OperationType.RemoveRowsBySubstrings)
                {
                    if (context.ChangedCellsCount > 0)
                    {
                        // The wrapper is expanded with header detection off, and its data range
                        // tempDataRange sets which columns the row deletion covers.
                        var range = new RangeWrapper(rangeForTreat, false);
                        SelectRangeOptions options = new SelectRangeOptions();
                        options.AutoDetectHeader = false;
                        range.Expand(options);

                        var tempDataRange = range.GetDataRange();
                        var resultArea = rangeForTreat.get_Offset(0, 1);
                        // Numeric constants in the helper column mark the matching rows; shifting
                        // that range one column left maps them back to the source column.
                        var emptyAreas = adxRangeUtils.SpecialCells(resultArea, XlCellType.xlCellTypeConstants, XlSpecialCellsValue.xlNumbers);
                        var delRange = emptyAreas.get_Offset(0, -1);
                        ObroVik.AddIns.XL.adxRangeUtils.DeleteColumns(rangeForTreat, 1);
                        var delRows = delRange.EntireRow;
                        // Only the part of each marked row inside tempDataRange is deleted, and
                        // the cells below shift up.
                        var toDel = adxExcelUtils.Application.Intersect(tempDataRange, delRows);
                        toDel.Delete(XlDeleteShiftDirection.xlShiftUp);
                        tempDataRange.Select();

                        Marshal.ReleaseComObject(tempDataRange);
                        Marshal.ReleaseComObject(resultArea);
                        Marshal.ReleaseComObject(emptyAreas);
                        Marshal.ReleaseComObject(delRange);
                        Marshal.ReleaseComObject(toDel);
                        
                    }
                    else
                    {
                        ObroVik.AddIns.XL.adxRangeUtils.DeleteColumns(rangeForTreat, 1);
                    }
                }
                else
                {
                    if (context.ChangedCellsCount > 0)
                    {
                        
                        // After other operations, the result column is selected whenever a value
                        // changed.
                        var tempRange = rangeForTreat.get_Offset(0, 1);
                        
                        tempRange.Select();
                        Marshal.ReleaseComObject(tempRange);
                    }
                }
			}
		}

		/// <summary>
		/// Reads the block as one array, transforms the visible cells, and writes the block back in
		/// one call. Hidden cells are written as null, except in place, where they keep their values.
		/// Any exception is logged and marks the context as failed.
		/// </summary>
		private static void processRange(ProgressValueArgs e, Microsoft.Office.Interop.Excel.Range range, RangeBounds bounds, ExecutionContext context)
		{
			// Saved so that a cancelled block leaves the context's count as it was before the
			// block.
			int cangedCellsCountBackup = context.ChangedCellsCount;
			
			object[,] mask = null;
			object[,] hasValueMask = null;
			try
			{
				var value = GetValue2(range);

				// A null Value2 goes through processValue, which returns null for it, so nothing
				// counts as changed.
				if (value == null)
				{
					object newValue = processValue(value, context);
					if (newValue != value)
					{
						changedCellsCount++;
						value = newValue;
					}
				}
				else if (value is object[,])
				{
					object[,] values = (object[,])value;
                    mask = ObroVik.AddIns.Common.ExcelHelper.CreateEmptyExcelValues(values.GetLength(0), values.GetLength(1), 1);
                    hasValueMask = ObroVik.AddIns.Common.ExcelHelper.CreateEmptyExcelValues(values.GetLength(0), values.GetLength(1), null);

                    int dim1 = values.GetLength(0);
					int dim2 = values.GetLength(1);
					for (int di = 1; di <= dim1; di++)
					{
						if (e.Cancel)
						{
							break;
						}
						for (int dj = 1; dj <= dim2; dj++)
						{
						    // In one-range mode progress steps whenever di*dj is a multiple of
						    // ProgressStep; with ProgressStep 5, the cell di=1, dj=5 triggers one
						    // update of 5.
						    if (context.ProcessOneRange && di*dj % context.ProgressStep == 0)
						    {
                                e.UpdatePosition(e.position + context.ProgressStep);
						    }
							if (e.Cancel)
							{
								break;
							}
                            var current = values[di, dj];
                            // Array indices are 1-based and relative to the block, so the block's
                            // first row and column are added; di=1 in a block starting at row 10
                            // checks row 10.
                            if (context.VisibleMask.IsColumnVisible(dj + bounds.Column - 1) && context.VisibleMask.IsRowVisible(di + bounds.Row - 1))
                            {
                                var newValue = processValue(current, context);
                                if (newValue != null)
                                    hasValueMask[di, dj] = 1;
                                // The comparison is by reference, so a value counts as changed
                                // unless the operation returns the very same object.
                                if (newValue != current)
                                {
                                    changedCellsCount++;
                                    values[di, dj] = newValue;
                                    mask[di, dj] = null;
                                }
                                else
                                {
                                    if (newValue == null)
                                        mask[di, dj] = null;
                                }
                            }
                            else
                            {
                                // Hidden cells are nulled only when writing beside the data, so
                                // hidden rows stay blank in the result column.
                                if (!context.ResultToSelectedRange)
                                    values[di, dj] = null;
                                mask[di, dj] = null;
                            }
						}
					}
				}
				else
				{
					object newValue = processValue(value, context);
					if (newValue != value)
					{
						changedCellsCount++;
						value = newValue;
					}
				}

				// A cancel writes nothing for this block and rolls the count back.
				if (e.Cancel)
				{
					context.ChangedCellsCount = cangedCellsCountBackup;
				}
				else
				{
					if (context.ProcessOneRange)
					{
						// In one-range mode the column is inserted only now, after the whole block
						// has been processed and not cancelled.
						context.AddResultColumn();
					}

					Microsoft.Office.Interop.Excel.Range resultRange = null;
					if (context.ResultToSelectedRange)
					{
						resultRange = range.get_Offset(0, 0);
					}
					else
					{
						// The default destination is one column to the right, the column
						// AddResultColumn inserted.
						resultRange = range.get_Offset(0, 1);
					}
					// Setting General first means a number format already on the destination cells
					// does not shape how the written values are shown.
					resultRange.NumberFormat = "General";
					resultRange.set_Value(Missing.Value, value);
					Marshal.ReleaseComObject(resultRange);
				}
			}
			catch(Exception ex)
			{
				// Errors are logged and swallowed here, so later blocks still run; IsError records
				// the failure.
				context.IsError = true;
				Logger.Instance.AddException("SubstringOperationsModule.processRange", ex);
			}
		}

		/// <summary>
		/// Returns null for a null value, so empty cells stay empty. Any other value is converted
		/// to a string and passed to the operation. When the context has no operation, the boxed
		/// integer 0 is returned.
		/// </summary>
		private static object processValue(object value, ExecutionContext context)
		{
			if (value == null)
			{
				return null;
			}
			object result = 0;
			if (context.operation != null)
			{
				result = context.operation.ProcessValue(Convert.ToString(value));
			}
			return result;
		}

		/// <summary>
		/// Value2 returns raw cell values, without the Currency and Date conversions that Value
		/// applies.
		/// </summary>
		public static Object GetValue2(Microsoft.Office.Interop.Excel.Range cell)
		{
			return cell.Value2;
		}

		/// <summary>
		/// Check for activation
		/// </summary>
		/// <returns>true if activated</returns>
		public static bool checkActivate()
		{
			bool activated = false;
			// Returns the result of the thread-info activation check.
			if (new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance()))
			{
				return true;
			}
			return activated;
		}
		#endregion

	}
}
