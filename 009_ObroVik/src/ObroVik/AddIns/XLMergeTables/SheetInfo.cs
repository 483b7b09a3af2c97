/*
 * SheetInfo wraps one Excel worksheet and its owning WorkbookInfo. It lazily caches the sheet's
 * protection flag and its free rows and columns, and records the current selection so it can be
 * re-selected on a backup copy or restored on the original. CreateBackupWorksheet makes that copy
 * and RemoveBackup discards it. StoreSelection should run before CreateBackupWorksheet so the copy
 * gets the selection. Dispose puts back the selection mode changed by EnableSelection and releases
 * the COM references.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.XL;
using MsExcel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLMergeTables.Localization;
using strings = ObroVik.AddIns.XLMergeTables.Localization.strings;
using messages = ObroVik.AddIns.Templates.Localization.messages;

namespace ObroVik.AddIns.XLMergeTables
{
	[ComVisible(false)]
	internal class SheetInfo
	{
		private MsExcel._Worksheet workSheet;
		private WorkbookInfo owner;
		/// <summary>
		/// Null means not read yet; once ProtectContents is read it is cached, but a read that
		/// throws leaves it null, so the next access tries again.
		/// </summary>
		private bool? isProtected = null;

		/// <summary>
		/// These defaults are returned only until getMetrics' callback has run.
		/// </summary>
		private int availableRows = 65536;
		private int availableColumns = 256;
		private string selectionAddress = string.Empty;
		private bool backupNewBook = false;
		private MsExcel._Worksheet backupSheet = null;
		private MsExcel.XlEnableSelection enableSelection;
		/// <summary>
		/// Unlike selectionAddress, this is set only from the first stored selection, so
		/// RestoreSelection always goes back to that one.
		/// </summary>
		private string restoreAddress = null;
		/// <summary>
		/// Stays false while workSheet is null or the metrics callback has not fired, so every
		/// getter call retries getMetrics.
		/// </summary>
		private bool updateMetrics = false;

		internal MsExcel._Worksheet WorkSheet { get { return this.workSheet; } }
		internal bool IsProtected
		{
			get
			{
				try
				{
					if (!this.isProtected.HasValue)
					{
						if (this.workSheet != null)
							this.isProtected = this.workSheet.ProtectContents;
					}
					// If the sheet is null the value stays unset and false is returned without
					// caching.
					return this.isProtected.HasValue ? this.isProtected.Value : false;
				}
				catch
				{
					return false;
				}
			}
		}
		internal WorkbookInfo BookInfo { get { return this.owner; } }
		internal int AvailableRows
		{
			get
			{
				if (!this.updateMetrics)
					getMetrics();
				return this.availableRows;
			}
			set { this.availableRows = value; }
		}
		internal int AvailableColumns
		{
			get
			{
				if (!this.updateMetrics)
					getMetrics();
				return this.availableColumns;
			}
		}

		internal SheetInfo(WorkbookInfo wbInfo, MsExcel._Worksheet sheet)
		{
			this.owner = wbInfo;
			this.workSheet = sheet;
			// Captured at construction so Dispose can undo the xlNoRestrictions setting made by
			// EnableSelection.
			this.enableSelection = this.workSheet.EnableSelection;
		}

		internal void Activate()
		{
			if (this.owner != null && this.owner.Workbook != null)
				adxWorkbookUtils.OpenMinimizedWindow(this.owner.Workbook);
			if (this.workSheet != null)
				this.workSheet.Activate();
		}

		internal void EnableSelection()
		{
			if (this.IsProtected && this.workSheet != null)
				this.workSheet.EnableSelection = MsExcel.XlEnableSelection.xlNoRestrictions;
		}

		internal bool CreateBackupWorksheet(MsExcel._Application xlApp)
		{
			// The callback gets the copy and whether a new workbook had to be created, and
			// re-selects the stored selection on the copy.
			if (adxExcelUtils.BackupWorksheet(this.workSheet, true, delegate (object newSheet, bool newBookCreated)
			{
				this.backupNewBook = newBookCreated;
				this.backupSheet = (newSheet as MsExcel._Worksheet);
				if (!string.IsNullOrEmpty(this.selectionAddress))
				{
					MsExcel.Range range = null;
					// The stored address is written in the application's current reference style,
					// so R1C1 text is converted to A1 before get_Range.
					if (xlApp.ReferenceStyle == MsExcel.XlReferenceStyle.xlA1)
						range = this.backupSheet.get_Range((object)this.selectionAddress, Type.Missing);
					else
						range = this.backupSheet.get_Range((object)adxExcelUtils.Application.ConvertFormulaLocal(this.selectionAddress, MsExcel.XlReferenceStyle.xlR1C1, MsExcel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing), Type.Missing);
					if (range != null)
					{
						ExcelHelper.ActivateRange(range);
						Marshal.ReleaseComObject(range); range = null;
					}
				}
				return false;
			}))
				return true;

			// When the backup fails, the user is warned, and choosing OK lets the caller go on
			// without a backup.
			return Messages.ShowWarning(AddinImages.merge_tables_all_16_64, messages.ErrorCopyWorksheetFormat1, strings.ProductNameShort, MessageBoxButtons.OKCancel, "") == DialogResult.OK;
		}

		internal void RemoveBackup()
		{
			MsExcel._Application xlApp = ActionProcess.Instance.ExcelApp;
			// Alerts are turned off so closing or deleting does not prompt; the finally block sets
			// them to true whatever they were before.
			xlApp.DisplayAlerts = false;
			try
			{
				if (backupSheet != null)
				{
					// A copy placed in its own new workbook is removed by closing that workbook
					// unsaved; otherwise only the copied sheet is deleted.
					if (backupNewBook)
					{
						MsExcel._Workbook backupBook = backupSheet.Parent as MsExcel._Workbook;
						if (backupBook != null)
						{
							Marshal.ReleaseComObject(backupSheet); backupSheet = null;
							backupBook.Close(false, Type.Missing, Type.Missing);
							Marshal.ReleaseComObject(backupBook); backupBook = null;
						}
					}
					else
						backupSheet.Delete();
				}
			}
			finally
			{
				xlApp.DisplayAlerts = true;
			}
		}

		internal void StoreSelection(MsExcel._Application xlApp)
		{
			// Only the first call records a selection; later calls keep it until it is cleared.
			if (string.IsNullOrEmpty(this.selectionAddress))
			{
				var selection = xlApp.Selection as MsExcel.Range;
				if (selection != null)
				{
					this.selectionAddress = ExcelHelper.GetAddressLocal(xlApp, selection, false);
					if (string.IsNullOrEmpty(this.restoreAddress))
						this.restoreAddress = this.selectionAddress;
					Marshal.ReleaseComObject(selection); selection = null;
				}
			}
		}

		internal void RestoreSelection(MsExcel._Application xlApp)
		{
			if (!string.IsNullOrEmpty(this.restoreAddress) && this.workSheet != null)
			{
				MsExcel.Range range = null;
				if (xlApp.ReferenceStyle == MsExcel.XlReferenceStyle.xlA1)
					range = this.workSheet.get_Range((object)this.restoreAddress, Type.Missing);
				else
					range = this.workSheet.get_Range((object)adxExcelUtils.Application.ConvertFormulaLocal(this.restoreAddress, MsExcel.XlReferenceStyle.xlR1C1, MsExcel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing), Type.Missing);
				if (range != null)
				{
					ExcelHelper.ActivateRange(range);
					Marshal.ReleaseComObject(range); range = null;
				}
			}
		}

		private void getMetrics()
		{
			if (this.workSheet != null)
				ExcelHelper.GetSheetMetrics(this.workSheet, delegate(int rows, int cols, int usedRows, int usedCols)
				{
					// For example, 1048576 sheet rows with 100 used rows leaves 1048476 available.
					this.availableRows = rows - usedRows;
					this.availableColumns = cols - usedCols;
					this.updateMetrics = true;
				});
		}

		internal void Dispose()
		{
			if (this.workSheet != null)
			{
				// Restores the EnableSelection value captured in the constructor, which only a
				// protected sheet may have had changed.
				if (this.IsProtected)
					this.workSheet.EnableSelection = this.enableSelection;

				Marshal.ReleaseComObject(this.workSheet);
			}
			if (backupSheet != null)
				Marshal.ReleaseComObject(backupSheet);
		}
	}
}
