/*
 * Marks the differences between same-named sheets of two workbooks and lays out the two workbook
 * windows for viewing. Initialize stores the master and lookup sheet lists and creates DiffApp.
 * Run shows the progress dialog and, when differences were recorded, calls RunCompleted, which
 * records the current window layout, arranges both windows and hooks WorkbookBeforeClose.
 * AssemblingComparisonResult reads DiffApp's counters and cell statuses for one sheet name,
 * colours the cells on both sides, and clears _isNoDifferences when any counter is nonzero.
 * Closing either compared workbook makes RestoreWindowsLayouts put both windows back and unhook
 * the event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CompareWorksheets.Localization;
using ObroVik.AddIns;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using ObroVik.MSO;
using ObroVik.MSO.XL;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Serialization;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using System.Drawing;
using static ObroVik.AddIns.XL.adxMacroTasks;

namespace CompareWorksheets
{
	/// <summary>
	/// Holds the per-comparison state from Initialize to Reset. The workbook full names, the
	/// window-layout fields and the event subscription outlive Reset, so the close handler still
	/// works after Run has reset the engine.
	/// </summary>
	internal class EngineSameName : EngineBase
	{
		/// <summary>
		/// Sheets of the master and lookup workbooks. AssemblingComparisonResult searches these by
		/// sheet name, and element 0 of each list supplies that workbook's full name and first
		/// sheet.
		/// </summary>
		private List<WorkbookInfo>          _masterSheets = null;
		private List<WorkbookInfo>          _lookupSheets = null;

		/// <summary>
		/// Set only while one AssemblingComparisonResult call marks a sheet, and cleared in that
		/// call's finally block.
		/// </summary>
		private WorkbookInfo                _masterSheetInfo = null;
		private WorkbookInfo                _lookupSheetInfo = null;

		/// <summary>
		/// Copied from the first sheet of each list in RunCompleted. Reset does not clear them, so
		/// the WorkbookBeforeClose handler and the layout methods can still find both workbooks
		/// after Run has dropped the lists.
		/// </summary>
		private string                      MasterWorkbookFullName = string.Empty;
		private string                      LookupWorkbookFullName = string.Empty;

		private SelectRangeOptions          _selectRangeOptions      = null;

		/// <summary>
		/// Starts true and is cleared by AssemblingComparisonResult when any difference counter is
		/// nonzero. Run reads it to choose between the no-differences message and RunCompleted.
		/// </summary>
		bool                                _isNoDifferences         = true;

		/// <summary>
		/// Window state captured by SaveWindowsLayout and replayed by RestoreWindowsLayouts. The
		/// rectangle is recorded only when the window is neither maximized nor minimized.
		/// </summary>
		bool                                _workbook1Maximized      = false;
		bool                                _workbook1Minimized      = false;
		System.Drawing.Rectangle            _workbook1RectOriginal   = System.Drawing.Rectangle.Empty;
		bool                                _workbook2Maximized      = false;
		bool                                _workbook2Minimized      = false;
		System.Drawing.Rectangle            _workbook2RectOriginal   = System.Drawing.Rectangle.Empty;

		/// <summary>
		/// Make each side's worksheet activate only on the first marked sheet. Reset does not clear
		/// them, so they stay set for the life of the engine.
		/// </summary>
		bool                                _skipSheetActivate1      = false;
		bool                                _skipSheetActivate2      = false;

		/// <summary>
		/// Guards ConnectEvents and DisconnectEvents so the close handler is attached at most once
		/// and removed at most once.
		/// </summary>
		bool _eventsConnected = false;

		internal EngineSameName(AddinManager manager) : base(manager)
		{ }

		internal List<WorkbookInfo> MasterSheets
		{
			get { return _masterSheets; }
		}

		internal List<WorkbookInfo> LookupSheets
		{
			get { return _lookupSheets; }
		}

		internal WorkbookInfo MasterSheetInfo
		{
			get { return _masterSheetInfo; }
		}

		internal WorkbookInfo LookupSheetInfo
		{
			get { return _lookupSheetInfo; }
		}

		internal OptionsSameName OptionsSameName
		{
			get { return Manager.OptionsSameName; }
		}

		internal SelectRangeOptions SelectRangeOptions
		{
			get	{ return _selectRangeOptions; }
		}

		/// <summary>
		/// True only when both lists are non-null and non-empty; Reset makes it false.
		/// </summary>
		internal bool IsActive
		{
			get { return (_masterSheets != null && _masterSheets.Count > 0 && _lookupSheets != null && _lookupSheets.Count > 0); }
		}

		#region Initialization / disposing / reseting
		/// <summary>
		/// Must run before Run, because AssemblingComparisonResult, RunCompleted and SaveWorkbooks
		/// read these lists and options. A new DiffApp replaces any earlier diff state.
		/// </summary>
		internal void Initialize(List<WorkbookInfo> masterSheets, List<WorkbookInfo> lookupSheets, SelectRangeOptions selectRangeOptions)
		{
			_masterSheets = masterSheets;
			_lookupSheets = lookupSheets;

			_selectRangeOptions = selectRangeOptions;

			DiffApp = new MakeDiffsApp(Localization.strings.ProductNameShortWorkbooks);
		}

		/// <summary>
		/// Replaces DiffApp with a new instance and leaves the sheet lists and options as they are.
		/// </summary>
		internal void ReInitialize()
		{
			DiffApp = new MakeDiffsApp(Localization.strings.ProductNameShortWorkbooks);
		}

		protected override void Disposing()
		{
			Reset();
			base.Disposing();
		}

		/// <summary>
		/// Clears the comparison inputs and the result flag. It leaves the full names,
		/// window-layout fields and close-event subscription in place for RestoreWindowsLayouts.
		/// </summary>
		internal override void Reset()
		{
			_masterSheets = null;
			_lookupSheets = null;

			_masterSheetInfo = null;
			_lookupSheetInfo = null;

			_selectRangeOptions = null;

			_isNoDifferences = true;

			adxExcelUtils.ReleaseMemory();

			base.Reset();
		}
#endregion

		#region Workflow
		/// <summary>
		/// Every outcome ends in Reset, so the sheet lists are gone once Run returns. Only the
		/// success branch reaches RunCompleted, which reads the lists before that happens.
		/// </summary>
		internal void Run()
		{
			// On Abort the message text comes from DiffApp.LastError.
			DialogResult result = FormProgress.DialogExecute2(null);
			if (result == DialogResult.Cancel)
			{
				Messages.ShowInformation(AddinImages.compare_workbooks_all_16_64, messages.msgCancelByUserBackupIsNotReady, Localization.strings.ProductNameShortWorkbooks, "");
			}
			else if (result == DialogResult.Abort)
			{
				Messages.ShowError(AddinImages.compare_workbooks_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, DiffApp.LastError.Message), Localization.strings.ProductNameShortWorkbooks);
			}
			else if (_isNoDifferences)
			{
				ObroVik.AddIns.Common.Messages.ShowInformation(AddinImages.compare_workbooks_all_16_64, messages.msgNoDifferences, Localization.strings.ProductNameShortWorkbooks, MessageBoxButtons.OK, "");
			}
			else
			{
				RunCompleted();
			}
			Reset();
		}

		public void RunCompleted()
		{
			// The full names are captured here because Run calls Reset as soon as this method
			// returns.
			MasterWorkbookFullName = MasterSheets[0].WorkbookFullName;
			LookupWorkbookFullName = LookupSheets[0].WorkbookFullName;

			// The layout is recorded before LayoutWorkbooks moves the windows, so the user's
			// original state can be restored when a workbook closes.
			SaveWindowsLayout();
			LayoutWorkbooks(true);

			ConnectEvents();
		}

		private void ConnectEvents()
		{
			if (_eventsConnected)
			{
				return;
			}

			Manager.ExcelEvents.WorkbookBeforeClose += new ADXHostBeforeAction_EventHandler(ExcelEvents_WorkbookBeforeClose);

			_eventsConnected = true;
		}

		private void DisconnectEvents()
		{
			if (!_eventsConnected)
			{
				return;
			}

			// Removing a new delegate works because delegates for the same method on the same
			// instance compare equal.
			Manager.ExcelEvents.WorkbookBeforeClose -= new ADXHostBeforeAction_EventHandler(ExcelEvents_WorkbookBeforeClose);

			_eventsConnected = false;
		}

		/// <summary>
		/// Closing either compared workbook restores both windows. Names are compared
		/// case-insensitively with the stored full names, and a workbook with an empty FullName is
		/// ignored.
		/// </summary>
		private void ExcelEvents_WorkbookBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
		{
			Microsoft.Office.Interop.Excel._Workbook workbook = e.HostObject as Microsoft.Office.Interop.Excel._Workbook;
			if (workbook != null && !String.IsNullOrEmpty(workbook.FullName))
			{
				if (workbook.FullName.ToLower() == MasterWorkbookFullName.ToLower())
				{
					RestoreWindowsLayouts(workbook);
				}
				if (workbook.FullName.ToLower() == LookupWorkbookFullName.ToLower())
				{
					RestoreWindowsLayouts(workbook);
				}
			}
		}
		#endregion
		#region Workwork- highlight diffs, saving, layouts
		/// <summary>
		/// Finds both sheet infos by case-insensitive sheet name and sums DiffApp's six counters
		/// for index 0. Marking happens only when that sum is nonzero. Any exception is logged and
		/// shown as an error message instead of reaching the caller.
		/// </summary>
		internal void AssemblingComparisonResult(string sheetName)
		{
			try
			{
				// With no match, Find yields null; the RangeWrapper calls below then throw, and
				// the outer catch logs and reports it.
				_masterSheetInfo = MasterSheets.Find(x => x.Sheet.ToLower() == sheetName.ToLower());
				_lookupSheetInfo = LookupSheets.Find(x => x.Sheet.ToLower() == sheetName.ToLower());

				// Example: 2 modified cells on side 1 plus 1 inserted cell on side 2 sum to 3, so
				// marking runs. All zeros leave _isNoDifferences as it was.
				if (
					DiffApp.GetModifiedCounter1(0) +
					DiffApp.GetModifiedCounter2(0) +
					DiffApp.GetDeletedCounter1(0) +
					DiffApp.GetDeletedCounter2(0) +
					DiffApp.GetInsertedCounter1(0) +
					DiffApp.GetInsertedCounter2(0) != 0
				)
				{
					_isNoDifferences = false;

					// The keyboard hook filters keys through KeyboardHookHandler while Excel is
					// made non-interactive. The finally block unhooks and disposes it.
					CustomHookEx keyboardHook = new CustomHookEx(CustomHookType.KeyboardLL);
					keyboardHook.OnCallback += new CustomHookExHandler(KeyboardHookHandler);

					// Screen updating, user input and events are switched off for the batch
					// marking. The finally block switches them back on even when marking throws.
					Manager.ExcelApp.ScreenUpdating = false;
					Manager.ExcelApp.Interactive = false;
					Manager.ExcelApp.EnableEvents = false;
					try
					{
						// Filled by BuildRangeWithStatusInfo and written out by AddStatusColumn.
						// The same variable is passed on to the lookup side, which starts from
						// what the master side left in it.
						string[,] arrayStatus = null;

						using (var _ = new ComObjectDisposer(_masterSheetInfo.RangeWrapper.GetWorksheet(), out _Worksheet worksheet))
						if (worksheet != null)
						{
							int modifiedCounter = DiffApp.GetModifiedCounter1(0);
							// Deleted and inserted counts are summed because both kinds of cell
							// are marked through the Imaginary status below.
							int insertedCounter = DiffApp.GetDeletedCounter1(0) + DiffApp.GetInsertedCounter1(0);

							if (modifiedCounter + insertedCounter > 0)
							{
								CellsStatus statuses = DiffApp.GetCellsStatuses1(0);

								using (var _1 = new ComObjectDisposer(
									RangeUtils.BuildRangeWithStatusInfo(Manager.ExcelApp, worksheet, statuses, _masterSheetInfo, modifiedCounter, ref arrayStatus)
									, out Range mergedModifiedRange))
									if (mergedModifiedRange != null)
									{
										// Modified cells get Color3 on both sides. Imaginary cells
										// get Color1 on the master side and Color2 on the lookup
										// side.
										RangeUtils.AddMarksBatch(mergedModifiedRange, Manager.OptionsSameName.Color3, Manager.OptionsSameName.MarkMode);
									}
								using (var _1 = new ComObjectDisposer(RangeUtils.BuildRange(
									Manager.ExcelApp, worksheet, statuses, MakeDiffs.CellDiffStatus.Imaginary, _masterSheetInfo, insertedCounter), out Range mergedInsertedRange))
									if (mergedInsertedRange != null)
									{
										RangeUtils.AddMarksBatch(mergedInsertedRange, Manager.OptionsSameName.Color1, Manager.OptionsSameName.MarkMode);
									}
							}
							// The status column is added even when this side had no changes. In
							// that case arrayStatus keeps whatever value it already had.
							using (var _1 = new ComObjectDisposer(_masterSheetInfo.RangeWrapper.GetRange(SelectRangeOptions), out Range range))
							if (range != null)
							{
								RangeUtils.AddStatusColumn(range, arrayStatus);
							}

							// The worksheet is activated only the first time, because the flag is
							// never cleared.
							if (!_skipSheetActivate1)
							{
								worksheet.Activate();
								_skipSheetActivate1 = true;
							}
						}

						// Same steps as the master side, using the side-2 counters and statuses
						// and Color2 for imaginary cells.
						using (var _2 = new ComObjectDisposer(_lookupSheetInfo.RangeWrapper.GetWorksheet(), out _Worksheet worksheet))
						if (worksheet != null)
						{
							int modifiedCounter = DiffApp.GetModifiedCounter2(0);
							int insertedCounter = DiffApp.GetDeletedCounter2(0) + DiffApp.GetInsertedCounter2(0);

							if (modifiedCounter + insertedCounter > 0)
							{
								CellsStatus statuses = DiffApp.GetCellsStatuses2(0);

								using (var _1 = new ComObjectDisposer(
									RangeUtils.BuildRangeWithStatusInfo(Manager.ExcelApp, worksheet, statuses, _lookupSheetInfo, modifiedCounter, ref arrayStatus)
									, out Range mergedModifiedRange))
									if (mergedModifiedRange != null)
									{
										RangeUtils.AddMarksBatch(mergedModifiedRange, Manager.OptionsSameName.Color3, Manager.OptionsSameName.MarkMode);
									}
								using (var _1 = new ComObjectDisposer(RangeUtils.BuildRange(
									Manager.ExcelApp, worksheet, statuses, MakeDiffs.CellDiffStatus.Imaginary, _lookupSheetInfo, insertedCounter), out Range mergedInsertedRange))
									if (mergedInsertedRange != null)
									{
										RangeUtils.AddMarksBatch(mergedInsertedRange, Manager.OptionsSameName.Color2, Manager.OptionsSameName.MarkMode);
									}
							}
							using (var _1 = new ComObjectDisposer(_lookupSheetInfo.RangeWrapper.GetRange(SelectRangeOptions), out Range range))
							if (range != null)
							{
								RangeUtils.AddStatusColumn(range, arrayStatus);
							}

							if (!_skipSheetActivate2)
							{
								worksheet.Activate();
								_skipSheetActivate2 = true;
							}
						}
					}
					finally
					{
						keyboardHook.OnCallback -= new CustomHookExHandler(KeyboardHookHandler);
						keyboardHook.Dispose();

						Manager.ExcelApp.EnableEvents = true;
						Manager.ExcelApp.Interactive = true;
						Manager.ExcelApp.ScreenUpdating = true;

						// The sheet infos are valid only during this call.
						_masterSheetInfo = null;
						_lookupSheetInfo = null;
					}
				}
			}
			catch (Exception e)
			{
				AddinManager.Logger.AddException("EngineSameName.AssemblingComparisonResult()", e);
				Messages.ShowError(AddinImages.compare_workbooks_all_16_64, String.Format(messages.msgErrorBackupIsNotReady, e.Message), Localization.strings.ProductNameShortWorkbooks);
			}
		}

		#region Keyboard keys
		/// <summary>
		/// Casts wParam to Keys. For Escape, Control or Cancel it sets handled and returns 1; any
		/// other value returns 0.
		/// </summary>
		int KeyboardHookHandler(int code, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			switch ((System.Windows.Forms.Keys)wParam.ToInt32())
			{
				case System.Windows.Forms.Keys.Escape:
				case System.Windows.Forms.Keys.Control:
				case System.Windows.Forms.Keys.Cancel:
					handled = true;
					return 1;
			}
			return 0;
		}
		#endregion

		/// <summary>
		/// Reads the sheet lists, so it must run before Reset. DisplayAlerts is off so Save raises
		/// no prompts, and it is restored in finally. Only workbooks with unsaved changes are
		/// saved.
		/// </summary>
		internal void SaveWorkbooks()
		{
			Manager.ExcelApp.DisplayAlerts = false;
			try
			{
				using (var _ = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, _masterSheets[0].WorkbookFullName), out _Workbook workbook1))
				if (workbook1 != null)
				{
					if (!workbook1.Saved)
					{
						workbook1.Save();
					}
				}

				using (var _1 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, _lookupSheets[0].WorkbookFullName), out _Workbook workbook2))
				if (workbook2 != null)
				{
					if (!workbook2.Saved)
					{
						workbook2.Save();
					}
				}
			}
			finally
			{
				Manager.ExcelApp.DisplayAlerts = true;
			}
		}

		/// <summary>
		/// For each workbook, selects its first compared sheet (ignoring errors). It then notes
		/// whether the window is maximized or minimized, using Excel's state or a Win32 check, and
		/// otherwise keeps its rectangle. Finally it stores the current rectangle in
		/// OptionsSameName as Book1Position or Book2Position.
		/// </summary>
		private void SaveWindowsLayout()
		{
			using (var _1 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, MasterWorkbookFullName), out _Workbook workbook))
			if (workbook != null)
			{
				using (var _2 = new ComObjectDisposer(WorksheetUtils.GetWorksheet(workbook, MasterSheets[0].Sheet), out _Worksheet worksheet))
				if (worksheet != null)
				{
					try
					{
						worksheet.Select();
					}
					catch { }

					using (var _3 = new ComObjectDisposer(WindowUtils.GetWindow(workbook), out Microsoft.Office.Interop.Excel.Window window))
					if (window != null)
					{
						if (window.WindowState == XlWindowState.xlMaximized || WindowUtils.IsWindowMaximizedAPI(window))
						{
							_workbook1Maximized = true;
						}
						else if (window.WindowState == XlWindowState.xlMinimized || WindowUtils.IsWindowMinimizedAPI(window))
						{
							_workbook1Minimized = true;
						}
						else
						{
							_workbook1RectOriginal = WindowUtils.GetWindowRect(window);
						}

						System.Drawing.Rectangle rect = WindowUtils.GetWindowRect(window);
						// Windows places minimized windows at (-32000, -32000), so such a
						// rectangle is not kept as a position.
						if (rect.Location != new System.Drawing.Point(-32000, -32000))
						{
							AddinManager.GetInstance().OptionsSameName.Book1Position = rect;
						}
					}
				}
			}

			using (var _1 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, LookupWorkbookFullName), out _Workbook workbook2))
			if (workbook2 != null)
			{
				using (var _2 = new ComObjectDisposer(WorksheetUtils.GetWorksheet(workbook2, LookupSheets[0].Sheet), out _Worksheet worksheet))
				if (worksheet != null)
				{
					try
					{
						worksheet.Select();
					}
					catch { }

					using (var _3 = new ComObjectDisposer(WindowUtils.GetWindow(workbook2), out Microsoft.Office.Interop.Excel.Window window))
					if (window != null)
					{
						if (window.WindowState == XlWindowState.xlMaximized || WindowUtils.IsWindowMaximizedAPI(window))
						{
							_workbook2Maximized = true;
						}
						else if (window.WindowState == XlWindowState.xlMinimized || WindowUtils.IsWindowMinimizedAPI(window))
						{
							_workbook2Minimized = true;
						}
						else
						{
							_workbook2RectOriginal = WindowUtils.GetWindowRect(window);
						}

						System.Drawing.Rectangle rect = WindowUtils.GetWindowRect(window);
						if (rect.Location != new System.Drawing.Point(-32000, -32000))
						{
							AddinManager.GetInstance().OptionsSameName.Book2Position = rect;
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Restores both windows, whichever workbook triggered the close. A recorded maximized or
		/// minimized state takes precedence over the saved rectangle. The finally block always
		/// unhooks the close event, so this runs at most once after each RunCompleted.
		/// </summary>
		private void RestoreWindowsLayouts(Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				using (var _1 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, MasterWorkbookFullName), out _Workbook workbook1))
				if (workbook1 != null)
				{
					using (var _2 = new ComObjectDisposer(WindowUtils.GetWindow(workbook1), out Microsoft.Office.Interop.Excel.Window window))
					if (window != null)
					{
						if (_workbook1Maximized)
						{
							window.WindowState = XlWindowState.xlMaximized;
						}
						else if (_workbook1Minimized)
						{
							window.WindowState = XlWindowState.xlMinimized;
						}
						else
						{
							WindowUtils.LayoutWindow(window, _workbook1RectOriginal, false);
						}
					}
				}
				using (var _3 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, LookupWorkbookFullName), out _Workbook workbook2))
				if (workbook2 != null)
				{
					using (var _4 = new ComObjectDisposer(WindowUtils.GetWindow(workbook2), out Microsoft.Office.Interop.Excel.Window window))
					if (window != null)
					{
						if (_workbook2Maximized)
						{
							window.WindowState = XlWindowState.xlMaximized;
							return;
						}
						if (_workbook2Minimized)
						{
							window.WindowState = XlWindowState.xlMinimized;
							return;
						}
						WindowUtils.LayoutWindow(window, _workbook2RectOriginal, false);
						return;
					}
				}
			}
			finally
			{
				DisconnectEvents();
			}
		}

		private bool ResultWorkbooks()
		{
			using (var _ = new ComObjectDisposer(Manager.ExcelApp.Windows, out Microsoft.Office.Interop.Excel.Windows windows))
			if (windows != null)
			{
				windows.ResetPositionsSideBySide();

				using (var _1 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, MasterSheets[0].WorkbookFullName), out _Workbook workbook))
				if (workbook != null)
				{
					using (var _2 = new ComObjectDisposer(WindowUtils.GetWindow(workbook), out Microsoft.Office.Interop.Excel.Window masterWindow))
					if (masterWindow != null)
					{
						windows.Arrange(XlArrangeStyle.xlArrangeStyleVertical);
						windows.SyncScrollingSideBySide = true;

						windows.CompareSideBySideWith(masterWindow.Caption);
					}
				}
				using (var _1 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, LookupSheets[0].WorkbookFullName), out _Workbook workbook1))
				if (workbook1 != null)
				{
				}
			}
			return true;
		}

		/// <summary>
		/// Swaps the stored positions so that Book1Position is the leftmost. Example: Book1 Left
		/// 900 and Book2 Left 0 are swapped, giving Book1 Left 0. Each window is then set to 100%
		/// zoom, scrolled to the top-left cell, shown with both scroll bars, and flashed.
		/// </summary>
		private void LayoutWorkbooks(bool layoutRequired)
		{
			if (OptionsSameName.Book1Position != System.Drawing.Rectangle.Empty && OptionsSameName.Book2Position != System.Drawing.Rectangle.Empty)
			{
				if (OptionsSameName.Book2Position.Left < OptionsSameName.Book1Position.Left)
				{
					System.Drawing.Rectangle tmp = OptionsSameName.Book2Position;
					OptionsSameName.Book2Position = OptionsSameName.Book1Position;
					OptionsSameName.Book1Position = tmp;
				}
			}

			// The lookup window is handled only when the master workbook is found, because its
			// block sits inside this one. The master workbook is activated last.
			using (var _1 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, MasterWorkbookFullName), out _Workbook workbook))
			if (workbook != null)
			{
				using (var _2 = new ComObjectDisposer(WindowUtils.GetWindow(workbook), out Microsoft.Office.Interop.Excel.Window window))
				if (window != null)
				{
					window.Zoom = 100;
					window.ScrollColumn = 1;
					window.ScrollRow = 1;
					if (!window.DisplayVerticalScrollBar)
					{
						window.DisplayVerticalScrollBar = true;
					}
					if (!window.DisplayHorizontalScrollBar)
					{
						window.DisplayHorizontalScrollBar = true;
					}

					WindowUtils.FlashWindow(window);

					// With layoutRequired, LayoutWindow places the window starting from an empty
					// rectangle, passing false for the master window. Otherwise a non-normal Excel
					// state is set to normal. If Excel already reports normal, the maximize and
					// minimize style bits are cleared directly in the window style.
					if (layoutRequired)
					{
						WindowUtils.LayoutWindow(window, System.Drawing.Rectangle.Empty, false);
					}
					else
					{
						IntPtr windowHandle = WindowUtils.GetWindowHandle(window);
						if (windowHandle != IntPtr.Zero)
						{
							if (window.WindowState != XlWindowState.xlNormal)
							{
								window.WindowState = XlWindowState.xlNormal;
							}
							else
							{
								if (WindowUtils.IsWindowMaximizedAPI(windowHandle))
								{
									// Masks out only WS_MAXIMIZE and keeps all other style bits.
									uint winLong = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE).ToInt64() & ~(uint)WinStyles.WS_MAXIMIZE;
									WinAPI.SetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE, (IntPtr)winLong);
								}

								if (WindowUtils.IsWindowMinimizedAPI(windowHandle))
								{
									uint winLong = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE).ToInt64() & ~(uint)WinStyles.WS_MINIMIZE;
									WinAPI.SetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE, (IntPtr)winLong);
								}
							}
						}
					}
				}

				using (var _3 = new ComObjectDisposer(WorkbookUtils.GetWorkbook(Manager.ExcelApp, LookupWorkbookFullName), out _Workbook workbook3))
				if (workbook3 != null)
				{
					using (var _4 = new ComObjectDisposer(WindowUtils.GetWindow(workbook3), out Microsoft.Office.Interop.Excel.Window window))
					if (window != null)
					{
						window.Zoom = 100;
						window.ScrollColumn = 1;
						window.ScrollRow = 1;
						if (!window.DisplayVerticalScrollBar)
						{
							window.DisplayVerticalScrollBar = true;
						}
						if (!window.DisplayHorizontalScrollBar)
						{
							window.DisplayHorizontalScrollBar = true;
						}

						WindowUtils.FlashWindow(window);

						// Same as the master window, except that true is passed to LayoutWindow.
						if (layoutRequired)
						{
							WindowUtils.LayoutWindow(window, System.Drawing.Rectangle.Empty, true);
						}
						else
						{
							IntPtr windowHandle = WindowUtils.GetWindowHandle(window);
							if (windowHandle != IntPtr.Zero)
							{
								if (window.WindowState != XlWindowState.xlNormal)
								{
									window.WindowState = XlWindowState.xlNormal;
								}
								else
								{
									if (WindowUtils.IsWindowMaximizedAPI(windowHandle))
									{
										uint winLong = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE).ToInt64() & ~(uint)WinStyles.WS_MAXIMIZE;
										WinAPI.SetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE, (IntPtr)winLong);
									}

									if (WindowUtils.IsWindowMinimizedAPI(windowHandle))
									{
										uint winLong = (uint)WinAPI.GetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE).ToInt64() & ~(uint)WinStyles.WS_MINIMIZE;
										WinAPI.SetWindowLongCheckUnicode(windowHandle, ObroVik.NativeMethods.Constants.GWL_STYLE, (IntPtr)winLong);
									}
								}
							}
						}
					}
				}

				// Activates the master workbook after both windows have been laid out.
				adxWorkbookUtils.ActivateIfNotActive((Microsoft.Office.Interop.Excel.Workbook)workbook);
			}
		}
		#endregion
	}
}
