/*
 * Holds a worker's constants and state: the layout of an eight-column temporary area (row number,
 * key, formula and five marking columns), the saved calculation mode, the status column, the
 * cancel flag and the error text. getIgnoreEmptyValuesCount finds how many leading rows of a key
 * column hold an empty compound key, using doubling steps and then a binary search. RunCompleted
 * reads errorMsg and cancelByUser at the end to show either a warning or the final result message.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XL.Data;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XLDupRemover.Localization;

using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    /// <summary>
    /// This class provides processing duplicate values of the one range called source-range
    /// (source duplicate-values) and moving it (without duplicates) to another range called MoveDestRange.
    /// This MoveDestRange can be on a current worksheet, a new worksheet or a new workbook depending on options
    /// </summary>
    internal sealed partial class ActionProcess
    {
        #region ActionProcessSSR
        private partial class ActionProcessSSR
        {
            #region const

            private const int MAX_BLOCK_ROWS_COUNT = 1000;

            #region column indexes for range with first duplicate color marking
            /// <summary>
            /// Width of the temporary area. The one-based column indexes below run from 1 to this
            /// count.
            /// </summary>
            private const int SOURCE_TEMP_COLUMNS_COUNT = 8;

            private const int SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX = 1;
            private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 2;
            private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 3;

            private const int COLUMNS_INDEX_Duplicate = 4;
            private const int COLUMNS_INDEX_DuplicateOr1stOccurrence = 5;
            private const int COLUMNS_INDEX_Unique = 6;
            private const int COLUMNS_INDEX_UniqueOr1stOccurrence = 7;
            private const int COLUMNS_INDEX_1stOccurrenceOfDuplicates = 8;
            #endregion column indexes for range with first duplicate color marking
            #endregion const

            #region variables

            /// <summary>
            /// Starts as automatic, so restoring it without a saved value sets automatic
            /// calculation.
            /// </summary>
            Excel.XlCalculation oldCalculation = Excel.XlCalculation.xlCalculationAutomatic;

            private Excel.Range srcStatusColumn;
            /// <summary>
            /// When set, RunCompleted shows no result message unless errorMsg is also set.
            /// </summary>
            private bool cancelByUser = false;

            // It is caller ActionProcess object
            private ActionProcess _actionProcess;

            // DuplicateRemoverScenario object
            private DuplicateRemoverScenario scenario;

            /// <summary>
            /// Empty means success. Any text makes RunCompleted show it as a warning instead of the
            /// result.
            /// </summary>
            private string errorMsg = string.Empty;

            #endregion

            #region processSourceRange()

            /// <summary>
            /// True only for a string whose length equals separatorsCount; nulls, numbers and
            /// strings of any other length give false.
            /// </summary>
            private bool isMatchedValue(object cellValue, int separatorsCount)
            {
                return cellValue is string && (cellValue as string).Length == separatorsCount;
            }

            /// <summary>
            /// Returns 0 when SkipEmptyCells is off or row 1 does not match. Otherwise it assumes
            /// matching rows form a prefix and returns its length. Example with 100 rows and rows
            /// 1–5 matching: High goes 2, 4, then 8 (a miss). The binary search then tries 7 and 6,
            /// stops with Low 4 and High 5, and since row 5 matches it returns 5.
            /// </summary>
            private int getIgnoreEmptyValuesCount(Excel.Range srcKeyColumn)
            {
                int ignoreEmptyValuesCount = 0;
                if (!_actionProcess.Options.SkipEmptyCells)
                    return 0;

                IndexRange ignoreCellRange;

                int emptyCellPairsCount =
                    _actionProcess.compoundKey_GetEmptyCellLength(_actionProcess.SourceSSR.KeyColumns);
                int rowsCount = adxRangeUtils.RowsCount(srcKeyColumn);
                object curCellValue = CellValue.GetCellValue(srcKeyColumn, 1, 1);
                if (isMatchedValue(curCellValue, emptyCellPairsCount))
                {
                    ignoreCellRange.Low = 1;
                    ignoreCellRange.High = 1;

                    do
                    {
                        ignoreCellRange.Low = ignoreCellRange.High;
                        // Doubling is capped at rowsCount, so a fully matching column stops at the
                        // last row; with one row the loop ends after one pass.
                        ignoreCellRange.High = Math.Min(ignoreCellRange.High * 2, rowsCount);
                        curCellValue = CellValue.GetCellValue(srcKeyColumn, ignoreCellRange.High, 1);
                    } while (ignoreCellRange.High != rowsCount && isMatchedValue(curCellValue, emptyCellPairsCount));

                    int curIndex = 0;
                    int halfIndex = 0;
                    // Low always matches and High may not. Each step probes just above the
                    // midpoint and either raises Low to the probe or lowers High to the midpoint,
                    // until the two are at most one row apart.
                    while ((ignoreCellRange.High - ignoreCellRange.Low) / 2 > 0)
                    {
                        halfIndex = (ignoreCellRange.High - ignoreCellRange.Low) / 2;
                        curIndex = Math.Min(ignoreCellRange.Low + halfIndex + 1, ignoreCellRange.High);
                        curCellValue = CellValue.GetCellValue(srcKeyColumn, curIndex, 1);
                        if (isMatchedValue(curCellValue, emptyCellPairsCount))
                        {
                            ignoreCellRange.Low = curIndex;
                        }
                        else
                        {
                            ignoreCellRange.High = ignoreCellRange.Low + halfIndex;
                        }
                    }
                    // The final check decides between the two remaining rows: High if it still
                    // matches, otherwise Low.
                    if (isMatchedValue(CellValue.GetCellValue(srcKeyColumn, ignoreCellRange.High, 1), emptyCellPairsCount))
                    {
                        ignoreEmptyValuesCount = (int)ignoreCellRange.High;
                    }
                    else
                    {
                        ignoreEmptyValuesCount = (int)ignoreCellRange.Low;
                    }
                }
                return ignoreEmptyValuesCount;
            }
            #endregion processSourceRange()

            public ActionProcessSSR(ActionProcess actionProcess, DuplicateRemoverScenario scenario)
            {
                this.scenario = scenario;
                this._actionProcess = actionProcess;
            }

            /// <summary>
            /// Perform the errors processing
            /// </summary>
            internal void RunCompleted()
            {
                // An error message takes priority. Without one, a cancel shows nothing, and a
                // finished run shows the final message and then runs the thread info check.
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    Messages.ShowWarning((IWin32Window)adxExcelUtils.Application.MainWindowWrapper, AddinImages.duplicate_remover_all_16_64, errorMsg, AddinManager.CaptionProductNameShort);
                }
                else if (!cancelByUser)
                {
                    Messages.ShowInformation((IWin32Window)adxExcelUtils.Application.MainWindowWrapper, AddinImages.duplicate_remover_all_16_64,
                        _actionProcess.GetFinalMessage(), AddinManager.CaptionProductNameShort, "");

                    // Check ThreadInfo to dialog and print results
                    new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.WithMessage, DisplayModeParameters.Instance, true);
                }
            }
        }
        #endregion ActionProcessSSR
    }
}
