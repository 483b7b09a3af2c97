/*
 * Checks, before a copy to a worksheet range, that the destination can hold the source block. It
 * sizes a range from the destination's corner to the source's row and column counts, and stops the
 * copy if any of those cells hold values. Otherwise it checks that range against the single source
 * range, or against both compared ranges, depending on the search mode.
 */
using System;
using System.Runtime.InteropServices;
using Ixnenex.Common.Win32;
using Ixnenex.XL_DupRemover.UI.Form;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Localization;
using ObroVik.AddIns.XLDupRemover.Options;
using ObroVik.Diagnostics.EventLog;
using ObroVik.Loggers;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    #region ActionProcess class

    /// <summary>
    /// Represent main object that actions forms use. This object process SSR and CTR operations.
    /// </summary>
    internal sealed partial class ActionProcess
    {
        #region Delegates for ActionProcess events

        public delegate void ActionProcessEvent(ActionProcess Sender);
        public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);
        #endregion

        /// <summary>
        /// Returns null when no check applies or nothing stops the copy. Otherwise it returns a
        /// warning for a size that cannot be made, or an abort exception after telling the user
        /// that data would be overwritten. For example, srcRowsCount 10 and srcColumnsCount 3 give
        /// a 10 by 3 target block.
        /// </summary>
        private Exception ValidateDestinationRange(int srcRow, int srcColumn, int srcRowsCount, int srcColumnsCount)
        {
            // Other destination types are not checked here, so null lets the copy go ahead.
            if (CopyDestination == null || CopyDestination.Type != CopyDestination.CopyDestinationType.SheetRange)
                return null;

            Range fullResizedCopyRange = null;
            Exception error = null;

            // The resize runs inside the callback, so the outer locals are set there and read only
            // after GetCell returns.
            ExcelHelperLocal.GetCell(CopyDestination.Item.GetRange(), 1, 1, (Range cell) => 
            {
                try
                {
                    // Resize can throw, for example when the block would run past the sheet's last
                    // row or column. The catch turns that into a warning that shows the requested
                    // size.
                    fullResizedCopyRange = cell.Resize[srcRowsCount, srcColumnsCount];
                }
                catch (System.Exception)
                {
                    fullResizedCopyRange = null;
                    error = new EAdxExcelAddinWarning(
                                string.Format(messages.msgWarningCopyDestRangeHasInvalidSize, srcRowsCount, srcColumnsCount));
                }
            });

            if (fullResizedCopyRange != null && error == null)
            {
                // Any value in the target block stops the operation after a warning box with only
                // an OK button, instead of asking the user.
                if (!adxRangeUtils.IsEmptyValuesRange(fullResizedCopyRange))
                {
                    Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64,
                                            messages.msgWariningOverwriteDestinationData,
                                            AddinManager.CaptionProductNameShort,
                                            System.Windows.Forms.MessageBoxButtons.OK, "");
                    error = new EAdxExcelAddinAbortException();
                }
                else
                {
                    // In single-range mode only the one source range is checked; otherwise each
                    // compared range is checked, each with its own message.
                    if (Options.SearchSingleRange)
                    {
                        var sourceBaseRange = SourceSSR.Item.GetRange();
                        ValidateRangeIntersected(sourceBaseRange, fullResizedCopyRange,
                                                    messages.msgWarningCopyAndSourceIntersected);
                    }
                    else
                    {
                        var firstSourceBaseRange = FirstSourceCTR.Item.GetRange();
                        var secondSourceBaseRange = SecondSourceCTR.Item.GetRange();

                        ValidateRangeIntersected(firstSourceBaseRange, fullResizedCopyRange,
                                                    messages.msgWarningCopyAndFirstRangeCTRIntersected);
                        ValidateRangeIntersected(secondSourceBaseRange, fullResizedCopyRange,
                                                    messages.msgWarningCopyAndSecondRangeCTRIntersected);
                    }
                }

                // The resized range is a COM object obtained here, so it is released after the
                // checks. When resizing failed it is null and is not released.
                Marshal.ReleaseComObject(fullResizedCopyRange);
            }

            return error;
        }
    }
    #endregion
}
