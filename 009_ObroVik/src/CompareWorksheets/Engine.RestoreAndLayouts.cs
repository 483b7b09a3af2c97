using System;
using DeferredTimer = ObroVik.AddIns.SplitWorkbook.DeferredTimer;
using System.Collections.Generic;
#if __TEST__
using System.Diagnostics;
#endif
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using ObroVik.Diff;
using ObroVik.NativeMethods;
using ObroVik.XL;

using Ixnenex.Helper;
using Ixnenex.Helper.Excel;

using Oasis = ObroVik.OpenXML;

using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets {
	internal partial class Engine : EngineBase
	{
		#region RESTORE BACKUP
		private void RunRestoreFromBackupOneDrive(RunMethodArgs e)
		{
			AddinManager.Logger.AddMessage("CW - RunRestoreFromBackupOneDrive()");
			try
			{
				RunRestoreFromBackup_Part1(e);
				//first delay
				if (checkOneDriveAPI())
				{
					AddinManager.Logger.AddMessage("CW - RunRestoreFromBackupOneDrive() Use API");
					_oneDriveTimer = new DeferredTimer(getOneDriveDelay(), RunRestoreFromBackupOneDriveAPI2);
					_oneDriveTimer.DoAction(e);
				}
				else
				{
					AddinManager.Logger.AddMessage("CW - RunRestoreFromBackupOneDrive() Use fallback way");
					_oneDriveTimer = new DeferredTimer(getFallbackOneDriveDelay(), RunRestoreFromBackupOneDrive2);
					_oneDriveTimer.DoAction(e);
				}
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("RunRestoreFromBackupOneDrive()", ex);
				errorMsg = ex.Message;
				FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)FormProgress.MsgProgressFunction.CLOSE, IntPtr.Zero);
				if (!string.IsNullOrEmpty(errorMsg))
				{
					ObroVik.AddIns.Common.Messages.ShowError(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgErrorBackupIsNotReady, errorMsg), Localization.strings.ProductNameShort);
				}
				Reset();
			}
		}

		private void RunRestoreFromBackupOneDriveAPI2(object e0)
		{
			ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI2()");
			RunMethodArgs e = e0 as RunMethodArgs;
			try
			{
				//API, step2
				if (checkOneDriveAPI())
				{
					int checkResult = checkOneDriveFilesStatus();
					if (checkResult == 0)
					{
						ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI2() OK, lets go ahead!");
						RunRestoreFromBackup_Part2(e);
						_oneDriveTimer.ActionParam = RunRestoreFromBackupOneDriveAPI3;
						_oneDriveTimer.DoAction(e);
					}
					else if (checkResult == 2)
					{
						ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI2() ERROR in OneDrive");
						throw new Exception(Localization.strings.OwnOneDriveError);
					}
					else
					{
						ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI2() == " + checkResult.ToString() + ", continue waiting...");
						_oneDriveTimer.DoAction(e);
					}
				}
				else
				{
					RunRestoreFromBackup_Part2(e);
					_oneDriveTimer.ActionParam = RunRestoreFromBackupOneDrive3;
					_oneDriveTimer.DoAction(e);
				}
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("RunRestoreFromBackupOneDriveAPI2()", ex);
				errorMsg = ex.Message;
				FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)FormProgress.MsgProgressFunction.CLOSE, IntPtr.Zero);
				if (!string.IsNullOrEmpty(errorMsg))
				{
					if (errorMsg == Localization.strings.OwnOneDriveError)
					{
						ObroVik.AddIns.Common.Messages.ShowWarningHTML(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgOwnOneDriveError, getBackupFolderURI()), Localization.strings.ProductNameShort, System.Windows.Forms.MessageBoxButtons.OK, true);
					}
					else
					{
						ObroVik.AddIns.Common.Messages.ShowError(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgErrorBackupIsNotReady, errorMsg), Localization.strings.ProductNameShort);
					}
				}
				Reset();
			}
		}

		private void RunRestoreFromBackupOneDrive2(object e0)
		{
			RunMethodArgs e = e0 as RunMethodArgs;
			try
			{
				RunRestoreFromBackup_Part2(e);
				_oneDriveTimer.ActionParam = RunRestoreFromBackupOneDrive3;
				_oneDriveTimer.DoAction(e);
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("RunRestoreFromBackupOneDrive2()", ex);
				errorMsg = ex.Message;
				FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)FormProgress.MsgProgressFunction.CLOSE, IntPtr.Zero);
				if (!string.IsNullOrEmpty(errorMsg))
				{
					ObroVik.AddIns.Common.Messages.ShowError(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgErrorBackupIsNotReady, errorMsg), Localization.strings.ProductNameShort);
				}
				Reset();
			}
		}

		private void RunRestoreFromBackupOneDriveAPI3(object e0)
		{
			ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI3()");
			RunMethodArgs e = e0 as RunMethodArgs;
			bool fullCleanup = true;
			try
			{
				//API, step3
				if (checkOneDriveAPI())
				{
					int checkResult = checkOneDriveFilesStatus();
					if (checkResult == 0)
					{
						ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI3() OK, lets go ahead!");
						RunRestoreFromBackup_Part3(e);
						//success flow finished here
					}
					else if (checkResult == 2)
					{
						_isWorkbookClosed = false;
						ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI3() ERROR in OneDrive");
						throw new Exception(Localization.strings.OwnOneDriveError);
					}
					else
					{
						//wait more if files are still syncing
						ObroVik.AddIns.Common.Logger.Instance.AddMessage("CW - RunRestoreFromBackupOneDriveAPI3() == " + checkResult.ToString() + ", continue waiting...");
						fullCleanup = false;
						_oneDriveTimer.DoAction(e);
					}
				}
				else
				{
					RunRestoreFromBackup_Part3(e);
					//success flow finished here
				}
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("RunRestoreFromBackupOneDriveAPI3()", ex);
				errorMsg = ex.Message;
			}
			finally
			{
				if (fullCleanup)
				{
					FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)FormProgress.MsgProgressFunction.CLOSE, IntPtr.Zero);
					if (!string.IsNullOrEmpty(errorMsg))
					{
						if (errorMsg == Localization.strings.OwnOneDriveError)
						{
							ObroVik.AddIns.Common.Messages.ShowWarningHTML(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgOwnOneDriveError, getBackupFolderURI()), Localization.strings.ProductNameShort, System.Windows.Forms.MessageBoxButtons.OK, true);
						}
						else
						{
							ObroVik.AddIns.Common.Messages.ShowError(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgErrorBackupIsNotReady, errorMsg), Localization.strings.ProductNameShort);
						}
					}
					if (_isWorkbookClosed)
					{
						if (WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
						{
							AddinManager.GetInstance().ExcelApp.Quit();
						}
					}
					Reset();
				}
			}
		}

		private void RunRestoreFromBackupOneDrive3(object e0)
		{
			RunMethodArgs e = e0 as RunMethodArgs;
			try
			{
				RunRestoreFromBackup_Part3(e);
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("RunRestoreFromBackupOneDrive3()", ex);
				errorMsg = ex.Message;
			}
			finally
			{
				FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)FormProgress.MsgProgressFunction.CLOSE, IntPtr.Zero);
				if (!string.IsNullOrEmpty(errorMsg))
				{
					ObroVik.AddIns.Common.Messages.ShowError(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgErrorBackupIsNotReady, errorMsg), Localization.strings.ProductNameShort);
				}
				if (_isWorkbookClosed)
				{
					if (WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
					{
						AddinManager.GetInstance().ExcelApp.Quit();
					}
				}
				Reset();
			}
		}

		private void RunRestoreFromBackup(RunMethodArgs e)
		{
			try
			{
				RunRestoreFromBackup_Part1(e);
				RunRestoreFromBackup_Part2(e);
				RunRestoreFromBackup_Part3(e);
			}
			catch (Exception err)
			{
				AddinManager.Logger.AddException("RunRestoreFromBackup()", err);
				errorMsg = err.Message;
			}
			finally
			{
				FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, (IntPtr)FormProgress.MsgProgressFunction.CLOSE, IntPtr.Zero);
				if (!string.IsNullOrEmpty(errorMsg))
				{
					ObroVik.AddIns.Common.Messages.ShowError(AddinImages.compare_worksheets_all_16_64, string.Format(Localization.messages.msgErrorBackupIsNotReady, errorMsg), Localization.strings.ProductNameShort);
				}
				if (_isWorkbookClosed)
				{
					if (WorkbookUtils.GetWorkbooksCount(AddinManager.GetInstance().ExcelApp) == 0)
					{
						AddinManager.GetInstance().ExcelApp.Quit();
					}
				}
				Reset();
			}
		}
		#endregion

		private void SaveWindowsLayout(bool close2ndWindow)
		{
			Excel.Window window1 = null;
			Excel.Window window2 = null;

			if (IsTheSameBook)
			{
				Excel.Windows windows = _workbook1?.Windows;
				if (windows != null)
				{
					try
					{
						if (windows.Count > 1)
						{
							window1 = windows[1];
							window2 = windows[2];
						}
					}
					finally
					{
						Marshal.ReleaseComObject(windows);
					}
				}
			}
			else
			{
				window1 = WindowUtils.GetWindow(_workbook1);
				window2 = WindowUtils.GetWindow(_workbook2);
			}

			// save window rectangles
			if (window1 != null)
			{
				try
				{
					var rect = WindowUtils.GetWindowRect(window1);
					if (rect.Location != new Point(-32000, -32000))
					{
						AddinManager.GetInstance().Options.Book1Position = rect;
					}
				}
				finally
				{
					Marshal.ReleaseComObject(window1);
				}
			}

			if (window2 != null)
			{
				try
				{
					var rect = WindowUtils.GetWindowRect(window2);
					if (rect.Location != new Point(-32000, -32000))
					{
						AddinManager.GetInstance().Options.Book2Position = rect;
					}
					if (close2ndWindow)
					{
						window2.Close(Type.Missing, Type.Missing, Type.Missing);
					}
				}
				finally
				{
					Marshal.ReleaseComObject(window2);
				}
			}
		}

		private void RestoreWindowsLayouts()
		{
			Excel.Window window1 = null;
			Excel.Window window2 = null;
			if (IsTheSameBook)
			{
				window1 = WindowUtils.GetWindow(_workbook1);
			}
			else
			{
				window1 = WindowUtils.GetWindow(_workbook1);
				window2 = WindowUtils.GetWindow(_workbook2);
			}

			if (window1 != null)
			{
				try
				{
					if (_workbook1Maximized)
					{
						window1.WindowState = Excel.XlWindowState.xlMaximized;
					}
					else if (_workbook1Minimized)
					{
						window1.WindowState = Excel.XlWindowState.xlMinimized;
					}
					else
					{
						WindowUtils.LayoutWindow(window1, _workbook1RectOriginal, false);
					}
				}
				finally
				{
					Marshal.ReleaseComObject(window1);
				}
			}

			if (window2 != null)
			{
				try
				{
					if (_workbook2Maximized)
					{
						window2.WindowState = Excel.XlWindowState.xlMaximized;
						return;
					}
					if (_workbook2Minimized)
					{
						window2.WindowState = Excel.XlWindowState.xlMinimized;
						return;
					}
					WindowUtils.LayoutWindow(window2, _workbook2RectOriginal, false);
				}
				finally
				{
					Marshal.ReleaseComObject(window2);
				}
			}
		}

#region HELPERS
		#region WM_QUERYENDSESSION
		
		[System.Diagnostics.DebuggerStepThrough()]
		private int OnShutdownHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			var msg = (WinAPI.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(WinAPI.CWPSTRUCT));
			if (msg.message == (int)WinAPI.WM_QUERYENDSESSION)
			{
				try
				{
					// to avoid the standard 'The Excel environment is not initialized' exception
					handled = true;
					DoExit(null);
				}
				catch (Exception err)
				{
					AddinManager.Logger.AddException("WM_QUERYENDSESSION", err);
				}
			}
			return 0;
		}
		#endregion

		#region VERIFY DIFF STATE

		internal bool SelectDiffRequiredForPane1
		{
			get;
			set;
		}

		internal bool EnableDisableRequiredForPane1
		{
			get;
			set;
		}

		internal bool SelectDiffRequiredForPane2
		{
			get;
			set;
		}

		internal bool EnableDisableRequiredForPane2
		{
			get;
			set;
		}
		#endregion

		#region TASK PANE
		internal ADXExcelTaskPanesCollectionItem TaskPaneItem1
		{
			get
			{
				return XlTaskPanesManager.GetItem(typeof(ExcelTaskPane1),
					delegate(ADXExcelTaskPanesCollectionItem item)
					{
						item.UseOfficeThemeForBackground = false;
						item.CloseButton = false;
						item.IsHiddenStateAllowed = false;
						item.IsMinimizedStateAllowed = false;
						item.SplitterSize = 1;
						item.Splitter = ADXExcelSplitter.Standard;
						item.Position = ADXExcelTaskPanePosition.Left;
						item.RegionBorder = ADXRegionBorderStyle.None;
					});
			}
		}

		internal ADXExcelTaskPanesCollectionItem TaskPaneItem2
		{
			get
			{
				return XlTaskPanesManager.GetItem(typeof(ExcelTaskPane2),
					delegate(ADXExcelTaskPanesCollectionItem item)
					{
						item.UseOfficeThemeForBackground = false;
						item.CloseButton = false;
						item.IsHiddenStateAllowed = false;
						item.IsMinimizedStateAllowed = false;
						item.SplitterSize = 1;
						item.Splitter = ADXExcelSplitter.Standard;
						item.Position = ADXExcelTaskPanePosition.Right;
						item.RegionBorder = ADXRegionBorderStyle.None;
					});
			}
		}

		internal void ShowTaskpanes()
		{
			CanShowTaskpanes = true;
			ADXExcelTaskPanesCollectionItem taskPaneItem1 = TaskPaneItem1;
			ADXExcelTaskPanesCollectionItem taskPaneItem2 = TaskPaneItem2;
			WinAPI.LockWindowUpdate(WinAPI.GetActiveWindow());
			try
			{
				var panes = new List<ADXExcelTaskPanesCollectionItem>();
				panes.Add(taskPaneItem1);
				panes.Add(taskPaneItem2);
				adxUtils.WriteLine("!!! ShowTaskpanes ShowTaskpane 1", null);
				XlTaskPanesManager.ShowTaskPane(taskPaneItem1, true, panes);
				adxUtils.WriteLine("!!! ShowTaskpanes ShowTaskpane 2", null);
				XlTaskPanesManager.ShowTaskPane(taskPaneItem2, true, panes);
				adxUtils.WriteLine("!!! ShowTaskpanes End", null);
			}
			finally
			{
				WinAPI.LockWindowUpdate(IntPtr.Zero);
			}
		}

		private void DoForAllTaskPaneInstances(ADXExcelTaskPanesCollectionItem item, Action<ITaskPaneBase> action)
		{
			if (item == null)
			{
				return;
			}

			foreach(ITaskPaneBase taskPane in item.TaskPaneInstances)
			{
				action(taskPane);
			}
		}

		internal ITaskPaneBase FindTaskPaneInstance(ADXExcelTaskPanesCollectionItem item, Predicate<ITaskPaneBase> match)
		{
			if (item == null)
			{
				return null;
			}

			foreach(ITaskPaneBase taskPane in item.TaskPaneInstances)
			{
				if (match(taskPane))
				{
					return taskPane;
				}
			}

			return null;
		}
		#endregion

		#region TEST CASE
		internal void MakeTestCase()
		{
			if (IsActive)
			{
				using (var folderBrowserDialog = new FolderBrowserDialog())
				{
					folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
					// Treat as Per-Monitor v2 (Context=-2), as in the rest of the application.
					if (folderBrowserDialog.ShowDialogEx((DPIAwareAPI.DPIAwarenessContext)(-2)) == DialogResult.OK)
					{
						string BaseFolder1 = folderBrowserDialog.SelectedPath;
						if (!Directory.Exists(BaseFolder1))
						{
							Directory.CreateDirectory(BaseFolder1);
						}
						string SourceFolder1 = Path.Combine(BaseFolder1, "Source");
						if (!Directory.Exists(SourceFolder1))
						{
							Directory.CreateDirectory(SourceFolder1);
						}
						string ResultFolder1 = Path.Combine(BaseFolder1, "Result");
						if (!Directory.Exists(ResultFolder1))
						{
							Directory.CreateDirectory(ResultFolder1);
						}
						var Books1 = Manager.ExcelApp.Workbooks;
						Excel._Workbook Book1 = Books1.Add();
						Marshal.ReleaseComObject(Books1);
						var SettingsSheet = WorksheetUtils.GetWorksheet(Book1, "Sheet1");
						SettingsSheet.Name = "Settings";
						CopySettingsToSheet(this.Options, SettingsSheet);
						if (IsTheSameBook)
						{
							if (this._workbook1 != null)
							{
								var Cell1 = SettingsSheet.Cells[17, 1] as Excel.Range;
								Cell1.Value2 = "Book1:";
								Marshal.ReleaseComObject(Cell1);
								var Cell2 = SettingsSheet.Cells[17, 2] as Excel.Range;
								Cell2.Value2 = Path.GetFileName(_workbook1.FullName);
								Marshal.ReleaseComObject(Cell2);
								var Cell3 = SettingsSheet.Cells[18, 1] as Excel.Range;
								Cell3.Value2 = "Sheet1:";
								Marshal.ReleaseComObject(Cell3);
								var Cell4 = SettingsSheet.Cells[18, 2] as Excel.Range;
								Cell4.Value2 = WorkbookInfo1.Sheet;
								Marshal.ReleaseComObject(Cell4);
								var Cell5 = SettingsSheet.Cells[19, 1] as Excel.Range;
								Cell5.Value2 = "Range1:";
								Marshal.ReleaseComObject(Cell5);
								var Cell6 = SettingsSheet.Cells[19, 2] as Excel.Range;
								Cell6.Value2 = WorkbookInfo1.RangeAspose;
								Marshal.ReleaseComObject(Cell6);
								var Cell7 = SettingsSheet.Cells[20, 1] as Excel.Range;
								Cell7.Value2 = "Book2:";
								Marshal.ReleaseComObject(Cell7);
								var Cell8 = SettingsSheet.Cells[20, 2] as Excel.Range;
								Cell8.Value2 = Path.GetFileName(_workbook1.FullName);
								Marshal.ReleaseComObject(Cell8);
								var Cell9 = SettingsSheet.Cells[21, 1] as Excel.Range;
								Cell9.Value2 = "Sheet2:";
								Marshal.ReleaseComObject(Cell9);
								var Cell10 = SettingsSheet.Cells[21, 2] as Excel.Range;
								Cell10.Value2 = WorkbookInfo2.Sheet;
								Marshal.ReleaseComObject(Cell10);
								var Cell11 = SettingsSheet.Cells[22, 1] as Excel.Range;
								Cell11.Value2 = "Range2:";
								Marshal.ReleaseComObject(Cell11);
								var Cell12 = SettingsSheet.Cells[22, 2] as Excel.Range;
								Cell12.Value2 = WorkbookInfo2.RangeAspose;
								Marshal.ReleaseComObject(Cell12);
								File.Copy(this._workbook1BackupPath, Path.Combine(SourceFolder1, Path.GetFileName(_workbook1.FullName)));
								if (!_workbook1.Saved)
								{
									_workbook1.Save();
								}
								File.Copy(_workbook1.FullName, Path.Combine(ResultFolder1, Path.GetFileName(_workbook1.FullName)));
							}
						}
						else
						{
							if (this._workbook1 != null && this._workbook2 != null)
							{
								var Cell1 = SettingsSheet.Cells[17, 1] as Excel.Range;
								Cell1.Value2 = "Book1:";
								Marshal.ReleaseComObject(Cell1);
								var Cell2 = SettingsSheet.Cells[17, 2] as Excel.Range;
								Cell2.Value2 = Path.GetFileName(_workbook1.FullName);
								Marshal.ReleaseComObject(Cell2);
								var Cell3 = SettingsSheet.Cells[18, 1] as Excel.Range;
								Cell3.Value2 = "Sheet1:";
								Marshal.ReleaseComObject(Cell3);
								var Cell4 = SettingsSheet.Cells[18, 2] as Excel.Range;
								Cell4.Value2 = WorkbookInfo1.Sheet;
								Marshal.ReleaseComObject(Cell4);
								var Cell5 = SettingsSheet.Cells[19, 1] as Excel.Range;
								Cell5.Value2 = "Range1:";
								Marshal.ReleaseComObject(Cell5);
								var Cell6 = SettingsSheet.Cells[19, 2] as Excel.Range;
								Cell6.Value2 = WorkbookInfo1.RangeAspose;
								Marshal.ReleaseComObject(Cell6);
								var Cell7 = SettingsSheet.Cells[20, 1] as Excel.Range;
								Cell7.Value2 = "Book2:";
								Marshal.ReleaseComObject(Cell7);
								var Cell8 = SettingsSheet.Cells[20, 2] as Excel.Range;
								Cell8.Value2 = Path.GetFileName(_workbook2.FullName);
								Marshal.ReleaseComObject(Cell8);
								var Cell9 = SettingsSheet.Cells[21, 1] as Excel.Range;
								Cell9.Value2 = "Sheet2:";
								Marshal.ReleaseComObject(Cell9);
								var Cell10 = SettingsSheet.Cells[21, 2] as Excel.Range;
								Cell10.Value2 = WorkbookInfo2.Sheet;
								Marshal.ReleaseComObject(Cell10);
								var Cell11 = SettingsSheet.Cells[22, 1] as Excel.Range;
								Cell11.Value2 = "Range2:";
								Marshal.ReleaseComObject(Cell11);
								var Cell12 = SettingsSheet.Cells[22, 2] as Excel.Range;
								Cell12.Value2 = WorkbookInfo2.RangeAspose;
								Marshal.ReleaseComObject(Cell12);
								File.Copy(this._workbook1BackupPath, Path.Combine(SourceFolder1, Path.GetFileName(_workbook1.FullName)));
								File.Copy(this._workbook2BackupPath, Path.Combine(SourceFolder1, Path.GetFileName(_workbook2.FullName)));
								if (!_workbook1.Saved)
								{
									_workbook1.Save();
								}
								File.Copy(_workbook1.FullName, Path.Combine(ResultFolder1, Path.GetFileName(_workbook1.FullName)));
								if (!_workbook2.Saved)
								{
									_workbook2.Save();
								}
								File.Copy(_workbook2.FullName, Path.Combine(ResultFolder1, Path.GetFileName(_workbook2.FullName)));
							}
						}
						Book1.SaveAs(Path.Combine(BaseFolder1, "Settings.xlsx"), Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
						Book1.Close();
						Marshal.ReleaseComObject(Book1);
					}
				}
			}
		}
		#endregion

		#endregion
	}
}
