/*
 * Adds a date picker to Excel that can be turned on and off, and opens it for the active cell. The
 * constructor hooks the host module's initialize, startup-complete and finalize events. At startup
 * the code retries until Excel is under user control, then calls EnablePicker, which creates the
 * smart tag controller and shows the buttons; disabling disposes the controller and hides them.
 * Clicks on the ribbon toggle, the context menus or a smart tag are queued through the
 * AsyncDispatcher and reach DoShowPicker, which opens a modal dialog. While that dialog is open,
 * each DateSelected event writes the date into the active cell, and Cancel or DateRestored writes
 * back the cell snapshot taken before the dialog opened.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using AdxHelper;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlDatePicker.Localization;
using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.Extensions;
using ObroVik.NativeMethods;
using Application = Microsoft.Office.Interop.Excel.Application;
using Rectangle = System.Drawing.Rectangle;
using ctsl = _TalraRen.Localization;
using sl = ObroVik.AddIns.xlDatePicker.Localization.strings;
using ml = ObroVik.AddIns.xlDatePicker.Localization.messages;
using ul = ObroVik.AddIns.xlDatePicker.Localization.ui;


namespace ObroVik.AddIns.xlDatePicker
{
	internal partial class AddinManager : IModule
	{
		/// <summary>
		/// Set once GetRibbonBox has filled the matching box, so later calls for that box add no
		/// second set of controls.
		/// </summary>
		private bool ribbonCreated;
		/// <summary>
		/// Limits the "picker is now active" message to one showing per session; the persisted
		/// Options.PickerEnabledInfo decides whether it shows at all.
		/// </summary>
		private bool pickerEnabledInfo;
		/// <summary>
		/// Runs every deferred callback posted through PostCallback; OnAddinFinalize disposes it
		/// and sets it to null.
		/// </summary>
		private AsyncDispatcher asyncDispatcher;
		/// <summary>
		/// Non-null only between an enabling EnablePicker call and the next disable or finalize;
		/// DoShowPicker turns its Enabled flag off while the dialog is open.
		/// </summary>
		private xlSmartTagController smartTagController;
		/// <summary>
		/// Snapshot of the active cell taken when the dialog opens; RestoreDate writes it back.
		/// </summary>
		private ExcelHelper.CellWrapper sourceCellObj;

		private ImageList imageList;
		private ADXRibbonButton ribbonMenuButton;
		private ADXCommandBarButton contextMenuButton;

		private ADXRibbonButton ribbonButton;
		private ADXRibbonSplitButton splitButton;
		private ADXRibbonMenu splitButtonMenu;
		private ADXRibbonButton buttonToday;
		private ADXRibbonButton buttonLastUsedDate;
		private ADXRibbonContextMenu ribbonContextMenu;

		private ADXRibbonMenuSeparator adxRibbonMenuSeparator1;

		private ADXAddinModule module;
		private ADXExcelAppEvents xlEvents;
		internal static AddinManager Instance;
		internal _Application ExcelApp => adxExcelUtils.Application.excelApp;

		/// <summary>
		/// Fixed flags. Because IsCollection is true, LaunchConditionsCheck refuses Excel 2007 and
		/// the ribbon toggle runs its thread-info check in collection mode.
		/// </summary>
		internal static bool IsCollection { get { return true;} }
		internal static bool IsBusinessVersion { get { return false;} }
		internal static bool IsAutoBackupEnabled { get { return false;} }

		internal DateTime SelectedDate { get; private set; }
		internal DateTime LastUsedDate { get; private set; }

		public static string OptionsKey
		{
			get { return adxRegSettings.GetOptionsRegistryKey(sl.ProductName, ctsl.strings.UserSettingsRegistryName); }
		}
		/// <summary>
		/// Fetches the pane item registered for DatePickerPane and passes a lambda that docks it on
		/// the right, blocks drag-drop and the hidden state, and gives it a close button.
		/// </summary>
		internal ADXExcelTaskPanesCollectionItem TaskPaneItem
		{
			get
			{
				return ObroVik.AddIns.Common.XlTaskPanesManager.GetItem(typeof(DatePickerPane), item =>
				{
					item.AllowedDropPositions = ADXExcelAllowedDropPositions.Bottom | ADXExcelAllowedDropPositions.Left;
					item.IsDragDropAllowed = false;
					item.IsHiddenStateAllowed = false;
					item.Position = ADXExcelTaskPanePosition.Right;
					item.RegionBorder = ADXRegionBorderStyle.adxRegionBorderStyleNone;
					item.RestoreFromMinimizedState = true;
					item.CloseButton = true;
					item.SplitterSize = 6;
				});
			}
		}

		/// <summary>
		/// Retry budget for TryToStartPicker; OnAddinStartupComplete resets it to 3 before the
		/// first try.
		/// </summary>
		private int attempts = 3;
		internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule)
		{
			Instance = this;
			// All three resource sets use the add-in culture, so strings, messages and UI captions
			// come out in the same language.
			sl.Culture = adxAddinUtils.AddinCulture;
			ml.Culture = adxAddinUtils.AddinCulture;
			ul.Culture = adxAddinUtils.AddinCulture;
			EnableButtonsManager.Add(this);
			module = mainModule.Instance;
			xlEvents = mainModule.GetEvents();
			// These three lifecycle handlers drive everything else; the dispatcher is created here
			// so PostCallback works from the first event.
			module.AddinInitialize += OnAddinInitialize;
			module.AddinStartupComplete += OnAddinStartupComplete;
			module.AddinFinalize += OnAddinFinalize;
			asyncDispatcher = new AsyncDispatcher();
		}

		private void OnAddinInitialize(object sender, EventArgs e)
		{
			// When GetUserControl returns false, culture setup and the command bar menu are
			// skipped.
			if (!(module as IMainModule).GetUserControl())
				return;
			Utils.CurrentCulture = adxExcelUtils.Application.SystemStartupCulture;
			// Hosts with major version 12 or lower get the command bar "Cell" menu; later hosts
			// use the ribbon context menu built in PopulateRibbonContextMenus.
			if (module.HostMajorVersion <= 12)
			{
				CreateContextMenu();
			}
		}

		private void OnAddinStartupComplete(object sender, EventArgs e)
		{
			// Restores the persisted state: a previously enabled picker is started again,
			// otherwise the controls are hidden.
			if (Options.Instance.PickerEnabled)
			{
				attempts = 3;
				TryToStartPicker();
			}
			else
			{
				EnablePicker(false, false);
			}
		}

		private void OnAddinFinalize(object sender, EventArgs e)
		{
			// If the Excel wrapper is already gone, nothing is disposed.
			if (adxExcelUtils.Application == null)
				return;

			if (asyncDispatcher != null)
				asyncDispatcher.Dispose();
			asyncDispatcher = null;

			if (smartTagController != null)
				smartTagController.Dispose();
			smartTagController = null;

			Utils.UIAutomation = null;
		}

		private void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
		{
			if (ribbonButton != null)
			{
				// Pressed already holds the new toggle state. On a press, a failed thread-info
				// check unpresses the button and returns before Options is written, so the stored
				// setting is left unchanged.
				if (ribbonButton.Pressed)
				{
					var checker = new AdxThreadInfoCheck(IsCollection);
					if (checker.Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()) == false)
					{
						ribbonButton.Pressed = false;
						return;
					}

					// The enable runs 10 units later with force set, so a newly created controller
					// processes the active cell at once. The info message is shown only if a
					// controller actually exists afterwards.
					PostCallback(param =>
						{
							EnablePicker(true, true, true);
							if (smartTagController != null)
								DoPickerEnabledInfo();
						}, null, 10);
				}
				else
				{
					EnablePicker(false, false);
				}
				// Persisted right away, even though the enable itself runs later from the queue.
				Options.Instance.PickerEnabled = ribbonButton.Pressed;
			}
		}

		private void OnSmartTagClicked(object sender, EventArgs e)
		{
			// The tag's own context, which holds the window handle, address and rectangle, is
			// handed to the dialog.
			var st = sender as SmartTag;
			if (st != null)
				PostCallback(param => DoShowPicker(param as SmartTagContext), st.Context, 5);
		}

		private void TryToStartPicker()
		{
			// Post-decrement: with attempts at 3, the calls that see 3, 2 and 1 go on and the
			// fourth returns, so there are at most three tries.
			if (attempts-- <= 0)
				return;

			// While Excel is not under user control, the next try is posted with a delay of 1000
			// instead of starting now.
			if (adxExcelUtils.Application.excelApp.UserControl == false)
			{
				PostCallback(param =>
					{
						TryToStartPicker();
					}, null, 1000);
				return;
			}

			StartPicker();
		}

		private void StartPicker()
		{
			// UserControl is checked again here because StartPicker tests it itself.
			if (adxExcelUtils.Application.excelApp.UserControl)
			{
				using (var ti = new AdxThreadInfo(Consts.GetThreadInfoProperties(), (RoamingProfile)null))
				{
					// The picker is enabled if the version is both registered and activated, or if
					// at least one trial day is left. The enable is posted with checkProtection
					// false; every other outcome disables.
					if (ti.RegisteredVersion && ti.ActivatedVersion || ti.TrialDays >= 1)
					{
						PostCallback(param =>
							{
								EnablePicker(true, false);
							}, null, 10);
						return;
					}

					EnablePicker(false, false);
				}
			}
			else
			{
				EnablePicker(false, false);
			}
		}

		
		/// <summary>
		/// On enable, a failed launch check returns before any control changes. A controller is
		/// created only if none exists, so force and checkProtection take effect only at creation.
		/// The usage statistic rises on every enable that passes the check.
		/// </summary>
		private void EnablePicker(bool enable, bool checkProtection, bool force = false)
		{
			if (enable)
			{
				if (!LaunchConditionsCheck())
					return;
				if (ribbonButton != null)
					ribbonButton.Pressed = true;

				if (ribbonMenuButton != null)
					ribbonMenuButton.Visible = true;
				if (splitButton != null)
					splitButton.Visible = true;
				if (contextMenuButton != null)
					contextMenuButton.Visible = true;

				if (smartTagController == null)
				{
					smartTagController = new xlSmartTagController(module as IMainModule, CellValue.IsDate);
					smartTagController.SmartTagClicked += OnSmartTagClicked;
					if (force)
					{
						smartTagController.ProcessActiveCell(true);
					}
					if (checkProtection)
					{
						var checker = new AdxThreadInfoCheck(true);
						checker.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Automatic,
							DisplayModeParameters.Instance, true);
					}

				}

				global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.DatePicker,
					global::AddIns.Templates.Statistic.IncreaseType.Used);
			}
			else
			{
				// The disable path runs no checks, so it always disposes the controller and hides
				// the controls.
				if (smartTagController != null)
					smartTagController.Dispose();
				smartTagController = null;
				if (ribbonButton != null)
					ribbonButton.Pressed = false;

				if (ribbonMenuButton != null)
					ribbonMenuButton.Visible = false;
				if (splitButton != null)
					splitButton.Visible = false;
				if (contextMenuButton != null)
					contextMenuButton.Visible = false;
			}
		}

		private bool LaunchConditionsCheck()
		{
			// Under Excel 2007 a warning is shown and false is returned, so EnablePicker leaves
			// everything as it was.
			if (IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.Excel2007)
			{
				string ver = "2021.2.0";
				Messages.ShowWarning(Images.date_picker_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat,sl.ProductNameShort, ver),sl.ProductNameShort);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sets Enabled on the ribbon buttons. The smart tags follow the global
		/// DisableIxnenexRibbon flag. The command bar button is hidden when that flag is set;
		/// otherwise it is visible only while a controller exists and is enabled.
		/// </summary>
		public void EnableButtons(bool enable)
		{
			if (ribbonButton != null)
				ribbonButton.Enabled = enable;

			if (ribbonMenuButton != null)
				ribbonMenuButton.Enabled = enable;
			if (splitButton != null)
				splitButton.Enabled = enable;
			if (smartTagController != null)
				smartTagController.Enabled = !EnableButtonsManager.DisableIxnenexRibbon;

			if (contextMenuButton != null)
			{
				if (EnableButtonsManager.DisableIxnenexRibbon)
				{
					contextMenuButton.Visible = false;
					return;
				}
				contextMenuButton.Visible = smartTagController != null && smartTagController.Enabled;
			}
		}

		/// <summary>
		/// Callers pass delays of 5, 10 and 1000; the param object is handed on to the callback
		/// unchanged.
		/// </summary>
		public void PostCallback(AsyncHandler callback, object param, int delay = 0)
		{
			asyncDispatcher.PostCallback(callback, param, delay);
		}
		
		/// <summary>
		/// Works out the active cell's screen rectangle. It does this only when the sheet window
		/// handle is non-zero and its root window is the active window, so nothing opens for a
		/// background window.
		/// </summary>
		private void DoShowPicker()
		{
			var xlApp = ExcelApp;
			xlApp.GetActiveContext((window, pane, cell) =>
				{
					cell.GetRangeBoundsInPoints((left, top, width, height) =>
					{
						var handle = xlApp.GetSheetWindowHandle(window, module.HostMajorVersion);
						var windowHandle = WinAPI.GetAncestor(handle, WinAPI.GetAncestorFlags.GetRoot);
						if (handle != IntPtr.Zero && windowHandle == WinAPI.GetActiveWindow())
						{
							DPIAwareAPI.SetThreadDPIContext(windowHandle);
							var rect = Rectangle.Empty;
							// Turns the zoom percentage into a factor; a zoom of 125 becomes 1.25.
							var windowZoom = Convert.ToSingle((double) window.Zoom/100);

							var dpi = DPIAwareAPI.GetDpiForWindow(windowHandle);
							// On host 16 or later, when the window DPI differs from the system
							// DPI, the rectangle comes from UI Automation using the address
							// without "$" (so "$B$3" becomes "B3").
							if (module.HostMajorVersion >= 16 && dpi != DPIAwareAPI.GetDpiForSystem())
							{
								rect = Utils.GetAutomationCellRect(cell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Replace("$", string.Empty));
							}
							else
							{
								// Otherwise the pane's screen offset of the cell's top-left is
								// combined with the size scaled by the zoom; for example, 48 pt at
								// zoom 125 gives 60 pt before PointsToPixels converts it at the
								// window's DPI.
								var point = pane.GetScreenOffset((int) Math.Round(left), (int) Math.Round(top));

								rect = Rectangle.Round(new RectangleF(point.X, point.Y, (width * windowZoom).PointsToPixels(dpi),
										(height * windowZoom).PointsToPixels(dpi)));
							}

							var context = new SmartTagContext(handle, cell.get_AddressLocal(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing), rect, 1f);
							DoShowPicker(context);
						}
					});
				});
		}
		
		/// <summary>
		/// A null context does nothing. The workbook's Date1904 flag is read first, so every later
		/// date conversion follows that workbook's date system. Smart tags are switched off while
		/// the dialog is modal; finally turns them back on and restores the cursor.
		/// </summary>
		private void DoShowPicker(SmartTagContext context)
		{
			if (context != null)
			{
				var oldCursor = ExcelApp?.Cursor ?? XlMousePointer.xlDefault;
				ExcelApp.GetActiveWorkbook((book) =>
					{
						Options.Instance.Date1904 = book.Date1904;
					});
				smartTagController.Enabled = false;

				try
				{
					var readOnly = false;
					var datePicker = new DatePickerWizard();
					// The handlers are attached only while the dialog is open, so its live date
					// events write into the active cell only during that time.
					CalendarSyncEvents.Instance.DateSelected += OnDateSelected;
					CalendarSyncEvents.Instance.DateRestored += OnDateRestored;
					(module.HostApplication as _Application).GetActiveCell((cell) =>
					{
						// The protection result only marks the dialog title as read-only. The
						// snapshot is taken before any date is written, so a restore brings back
						// the original value.
						readOnly = CheckIsProtected(cell);
						sourceCellObj = new ExcelHelper.CellWrapper(cell);
						// A DateTime cell value is converted by GetDateFrom using the 1904 flag;
						// any other value makes the dialog start on today.
						if (sourceCellObj.CellValue is DateTime)
							datePicker.DateFromCell = ExcelHelper.GetDateFrom((DateTime)sourceCellObj.CellValue, Options.Instance.Date1904);
						else
							datePicker.DateFromCell = DateTime.Today;
					});
					if (readOnly)
						datePicker.Text = string.Format("{0} ({1})", datePicker.Text, sl.ReadOnly);
					SelectedDate = datePicker.DateFromCell;
					// Cancel writes the original snapshot back, undoing any dates that
					// DateSelected wrote while the dialog was open.
					if (datePicker.ShowDialogEx(context) == DialogResult.Cancel)
						RestoreDate();
					CalendarSyncEvents.Instance.DateRestored -= OnDateRestored;
					CalendarSyncEvents.Instance.DateSelected -= OnDateSelected;
					datePicker.Dispose();
				}
				catch (Exception ex)
				{
					Messages.ShowError(Images.date_picker_all_16_64, ex.Message, sl.ProductNameShort);
				}
				finally
				{
					smartTagController.Enabled = true;
					if (ExcelApp != null)
						ExcelApp.Cursor = oldCursor;
				}
			}
		}

		private void DoPickerEnabledInfo()
		{
			// Shown only while the persisted option is true. Ticking the box and pressing OK turns
			// the option off; the session flag is set whatever the result.
			if (!pickerEnabledInfo && Options.Instance.PickerEnabledInfo)
			{
				bool doNotShowAgain = false;
				if (Messages.ShowInformation(
					Images.date_picker_all_16_64,
					ml.DatePickerIsNowActive,
					sl.ProductNameShort,
					MessageBoxButtons.OK,
					ObroVik.AddIns.Templates.Localization.ui.DoNotShowThisMessageAgain,
					ref doNotShowAgain, "") == DialogResult.OK)
				{
					Options.Instance.PickerEnabledInfo = !doNotShowAgain;
				}
				pickerEnabledInfo = true;
			}
		}

		/// <summary>
		/// Writes the snapshot into whichever cell is active now. If there is no snapshot, nothing
		/// is written; the cursor is saved and restored around the write.
		/// </summary>
		private void RestoreDate()
		{
			var oldCursor = ExcelApp.Cursor;
			ExcelApp.GetActiveCell(cell =>
			{
				if (sourceCellObj != null)
					sourceCellObj.SetValue(cell);
			});
			ExcelApp.Cursor = oldCursor;
		}

		private void OnDateRestored(object sender, DateTime selectedDate)
		{
			RestoreDate();
			SelectedDate = selectedDate;
		}

		/// <summary>
		/// Converts the date for the workbook's date system and writes it to the active cell. It
		/// then updates SelectedDate, LastUsedDate, the persisted option and the last-used button.
		/// The "d-MMM-yyyy" format gives the day without a leading zero, the abbreviated month and
		/// a four-digit year.
		/// </summary>
		private void OnDateSelected(object sender, DateTime date)
		{
			var oldCursor = ExcelApp.Cursor;
			ExcelApp.GetActiveCell(cell =>
			{
				var cellObj = new ExcelHelper.CellWrapper(ExcelHelper.GetDateTo(date, Options.Instance.Date1904), null);
				cellObj.SetValue(cell);
			});
			ExcelApp.Cursor = oldCursor;

			SelectedDate = date;
			LastUsedDate = date;
			Options.Instance.LastUsedDate = date;
			if (buttonLastUsedDate != null)
			{
				buttonLastUsedDate.Caption = LastUsedDate.ToString("d-MMM-yyyy");
				buttonLastUsedDate.ScreenTip = LastUsedDate.ToString("d-MMM-yyyy");
			}
		}
		
		private void OnRibbonMenuButtonClick(object sender, IRibbonControl control, bool pressed)
		{
			showTaskpane();
		}

		/// <summary>
		/// Gates run in order: the general launch check, the thread-info check dialog, the
		/// user-control check, then a refusal on Excel 2007 whatever IsCollection holds. Only after
		/// all of them is the pane shown, and only if it is not already visible; errors while
		/// showing it are logged, not displayed.
		/// </summary>
		private void showTaskpane()
		{
			Logger.Instance.AddMessage("DatePicker showTaskpane");
			if (!LaunchConditions.CheckBeforeStartAnyAddin(Images.date_picker_all_16_64, sl.ProductName))
				return;

			var checker = new AdxThreadInfoCheck(true);
			checker.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Automatic,
				DisplayModeParameters.Instance, true);
			if (!LaunchConditions.IsUserControlWhenRibbonClick(sl.ProductName))
				return;

			if (adxExcelUtils.Application.appVersion == ExcelVersion.Excel2007)
			{
				string ver = "2021.2.0";
				Messages.ShowWarning(Images.date_picker_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, sl.ProductName, ver), sl.ProductName);
				return;
			}

			if (!(TaskPaneItem.TaskPaneInstance is DatePickerPane taskpane) || !taskpane.Visible)
			{
				Logger.Instance.AddMessage("Ixnenex: DatePicker before show taskpane");
				try
				{
					XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
					Logger.Instance.AddMessage("Ixnenex: DatePicker after show TaskPane");
				}
				catch (Exception e)
				{
					Logger.Instance.AddException("Ixnenex: DatePicker taskpane  error: ", e);
				}
			}
		}

		/// <summary>
		/// Builds the command bar "Cell" menu with one icon-and-caption button. Its image list
		/// holds one DPI-scaled 16-pixel icon. EnablePicker later toggles this button's visibility.
		/// </summary>
		public void CreateContextMenu()
		{
			imageList = new ImageList(module.GetContainer());
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.ImageSize = new Size(Utils.GetDPISize(16), Utils.GetDPISize(16));
			imageList.Images.Add(DpiImages.SmartTag);

			contextMenuButton = new ADXCommandBarButton(module.GetContainer());
			contextMenuButton.Caption = ul.contextMenuSelectDate;
			contextMenuButton.ControlTag = "9eef8c37-97aa-4788-8560-f3326feb9a51"; // guid
			contextMenuButton.ImageTransparentColor = Color.Magenta;
			contextMenuButton.ImageList = imageList;
			contextMenuButton.Image = 0;
			contextMenuButton.Temporary = true;
			contextMenuButton.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			contextMenuButton.Click += OnCommandBarMenuButtonClick;
			contextMenuButton.UpdateCounter = 1;

			var adxContextMenu = new ADXContextMenu(module.GetContainer());
			adxContextMenu.CommandBarName = "Cell";
			adxContextMenu.CommandBarTag = "df166c57-9489-4b2a-9283-67f3ef5cf217"; // guid
			adxContextMenu.Controls.Add(contextMenuButton);

			adxContextMenu.SupportedApp = ADXOfficeHostApp.ohaExcel;
			adxContextMenu.SupportedApps = ADXOfficeHostApp.ohaExcel;
			adxContextMenu.Temporary = true;
			adxContextMenu.UseForRibbon = true;
			adxContextMenu.UpdateCounter = 1;
		}

		/// <summary>
		/// Does nothing while the global ribbon flag is set; otherwise opens the dialog at the
		/// active cell after a delay of 5.
		/// </summary>
		private void OnRibbonMenuButtonOnClick(object sender, IRibbonControl control, bool pressed)
		{
			if (!EnableButtonsManager.DisableIxnenexRibbon)
			{
				PostCallback(param => DoShowPicker(), null, 5);
			}
		}

		private void OnCommandBarMenuButtonClick(object sender)
		{
			if (!EnableButtonsManager.DisableIxnenexRibbon)
			{
				PostCallback(param => DoShowPicker(), null, 5);
			}
		}

		public void Undo(string operationId)
		{}
		
		/// <summary>
		/// Adds a shared group to the tab and uses the short tab caption when the window calls for
		/// short names. GetRibbonGroup then fills the group with the toggle button.
		/// </summary>
		public void GetRibbonTab(ADXRibbonTab tab)
		{
			var group = new ADXRibbonGroup(tab.Container);
			tab.Controls.Add(group);
			group.Shared = true;

			if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
				tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;

			group.ImageTransparentColor = Color.Transparent;
			group.Ribbons = ADXRibbons.msrExcelWorkbook;
            
			group.Caption = ul.ribbonGroupCaption;
			group.ScreenTip = ul.ribbonGroupCaption;
			group.Id = "TabIxnenexToolbox_Calculate";
			group.Ribbons = ADXRibbons.msrExcelWorkbook;
			group.Glyph = DpiImages.DatePickerLarge;
			GetRibbonGroup(group);
		}

		/// <summary>
		/// Acts only for the box with id "TabIxnenexTools_GroupDateTime_Box1" and only once. It
		/// adds both the command hook and the toggle button.
		/// </summary>
		public void GetRibbonBox(ADXRibbonBox box)
		{
			if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupDateTime_Box1")
			{
				CreateRibbonCommand(box.Container);
				CreateRibbonControls(box.Controls, box.Container);
				ribbonCreated = true;
			}
		}

		private ADXRibbonCommand ribbonCommand;
		/// <summary>
		/// Hooks the built-in command whose IdMso is NewCommentLegacy, so running that command
		/// passes through RibbonCommand2_OnAction.
		/// </summary>
		private void CreateRibbonCommand(IContainer container)
		{
			ribbonCommand = new ADXRibbonCommand(container);
			ribbonCommand.Id = "adxRibbonCommand_1b3cfd0994ef4475a2e42de43011ee06";
			ribbonCommand.IdMso = "NewCommentLegacy";
			ribbonCommand.Ribbons = ADXRibbons.msrExcelWorkbook;
			ribbonCommand.OnAction += RibbonCommand2_OnAction;
		}
		
		/// <summary>
		/// Blocks further smart tags and hides the one on screen when the hooked command runs; this
		/// handler never clears PreventShow.
		/// </summary>
		private void RibbonCommand2_OnAction(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e)
		{
			if (smartTagController != null)
			{
				smartTagController.PreventShow = true;
				smartTagController.HideSmartTag();
			}
		}

		public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
		{
			// Loaded first because the last-used button's caption is built from it below.
			LastUsedDate = Options.Instance.LastUsedDate;

			ribbonMenuButton = new ADXRibbonButton(addinModule.GetContainer());
			ribbonMenuButton.Caption = ul.contextMenuSelectDate;
			ribbonMenuButton.ScreenTip = ul.contextMenuSelectDate;
			ribbonMenuButton.Id = "Ixnenex.DatePickerMenuButton";
			ribbonMenuButton.ImageTransparentColor = Color.Transparent;
			ribbonMenuButton.Glyph = Images.date_picker_smart_tag_all;
			ribbonMenuButton.OnClick += OnRibbonMenuButtonOnClick;
			ribbonMenuButton.Ribbons = ADXRibbons.msrExcelWorkbook;
			ribbonMenuButton.Visible = false;
			ribbonMenuButton = null;
			
			// Today and last-used write a date straight into the active cell without opening the
			// dialog; a click on the split button's main part opens the dialog.
			buttonToday = new ADXRibbonButton(addinModule.GetContainer());
			buttonToday.Caption = ul.Today;
			buttonToday.ScreenTip = ul.Today;
			buttonToday.Id = "Ixnenex.DatePickerContextMenuSplitButton.Menu.buttonToday";
			buttonToday.ImageTransparentColor = Color.Transparent;
			buttonToday.OnClick += ButtonToday_OnClick;
			buttonToday.Ribbons = ADXRibbons.msrExcelWorkbook;
			
			buttonLastUsedDate = new ADXRibbonButton(addinModule.GetContainer());
			buttonLastUsedDate.Caption = LastUsedDate.ToString("d-MMM-yyyy");
			buttonLastUsedDate.ScreenTip = LastUsedDate.ToString("d-MMM-yyyy");
			buttonLastUsedDate.Id = "Ixnenex.DatePickerContextMenuSplitButton.Menu.buttonLastUsedDate";
			buttonLastUsedDate.ImageTransparentColor = Color.Transparent;
			buttonLastUsedDate.OnClick += ButtonLastUsedDate_OnClick;
			buttonLastUsedDate.Ribbons = ADXRibbons.msrExcelWorkbook;

			splitButtonMenu = new ADXRibbonMenu(addinModule.GetContainer());
			// Caption holds today's date as text at the moment the menu is built.
			splitButtonMenu.Caption = DateTime.Today.ToString();
			splitButtonMenu.ScreenTip = ul.contextMenuSelectDate;
			splitButtonMenu.Controls.Add(buttonToday);
			splitButtonMenu.Controls.Add(buttonLastUsedDate);
			splitButtonMenu.Id = "Ixnenex.DatePickerContextMenuSplitButton.Menu";
			splitButtonMenu.ImageTransparentColor = Color.Transparent;
			splitButtonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
			
			
			splitButton = new ADXRibbonSplitButton(addinModule.GetContainer());
			splitButton.Caption = ul.contextMenuSelectDate;
			splitButton.Controls.Add(splitButtonMenu);
			splitButton.Id = "Ixnenex.DatePickerContextMenuSplitButton";
			splitButton.ImageTransparentColor = Color.Transparent;
			splitButton.Glyph = Images.date_picker_smart_tag_all;
			splitButton.OnClick += OnRibbonMenuButtonOnClick;	
			splitButton.Ribbons = ADXRibbons.msrExcelWorkbook;
			// Hidden until EnablePicker makes it visible.
			splitButton.Visible = false;

			adxRibbonMenuSeparator1 = new ADXRibbonMenuSeparator(addinModule.GetContainer());
			adxRibbonMenuSeparator1.Id = "Ixnenex.DatePickerContextMenuSeparator";
			adxRibbonMenuSeparator1.Ribbons = ADXRibbons.msrExcelWorkbook;
			
			ribbonContextMenu = new ADXRibbonContextMenu(addinModule.GetContainer());
			// Attaches the split button and a separator to both the cell and the list-range
			// context menus.
			ribbonContextMenu.ContextMenuNames.AddRange(new[] { "Excel.ContextMenuCell", "Excel.ContextMenuListRange" });
			ribbonContextMenu.Controls.Add(splitButton);
			ribbonContextMenu.Controls.Add(adxRibbonMenuSeparator1);
			ribbonContextMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
		}

		/// <summary>
		///  Context Menu splitbutton
		/// </summary>
		private void ButtonLastUsedDate_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			// Writes LastUsedDate, converted for the workbook's date system, into the active cell
			// and keeps the cursor as it was.
			var oldCursor = ExcelApp.Cursor;
			ExcelApp.GetActiveCell(cell =>
			{
				var cellObj = new ExcelHelper.CellWrapper(ExcelHelper.GetDateTo(LastUsedDate, Options.Instance.Date1904), null);
				cellObj.SetValue(cell);
			});
			ExcelApp.Cursor = oldCursor;
		}

		/// <summary>
		///  Context Menu splitbutton
		/// </summary>
		private void ButtonToday_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			// Same as the last-used button, but writes today's date.
			var oldCursor = ExcelApp.Cursor;
			ExcelApp.GetActiveCell(cell =>
			{
				var cellObj = new ExcelHelper.CellWrapper(ExcelHelper.GetDateTo(DateTime.Today, Options.Instance.Date1904), null);
				cellObj.SetValue(cell);
			});
			ExcelApp.Cursor = oldCursor;
		}

		public void GetRibbonGroup(ADXRibbonGroup group)
		{
			CreateRibbonControls(group.Controls, group.Container);
		}

		/// <summary>
		/// Called from both GetRibbonGroup and GetRibbonBox; each call replaces the ribbonButton
		/// field, so only the latest button is driven by EnablePicker and EnableButtons. It starts
		/// unpressed, and an enabling EnablePicker call presses it.
		/// </summary>
		private void CreateRibbonControls(ADXRibbonControlCollection controls, IContainer container)
		{
			ribbonButton = new ADXRibbonButton(container);
			controls.Add(ribbonButton);

			ribbonButton.Caption = ul.ribbonButtonCaption;
			ribbonButton.Visible = true;
			ribbonButton.Id = "TabIxnenex_DatePicker";
			ribbonButton.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
			ribbonButton.ScreenTip = ul.ribbonButtonScreenTip;
			ribbonButton.SuperTip = ul.ribbonButtonSuperTip;
			ribbonButton.ImageTransparentColor = Color.Transparent;
			ribbonButton.ToggleButton = true;
			ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;

			ribbonButton.Pressed = false;
			ribbonButton.OnClick += OnRibbonButtonClick;
			ribbonButton.Glyph = Images.date_picker_all_16_64;
			ribbonButton.KeyTip = "DTP";
		}
	}
}
