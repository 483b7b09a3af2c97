/*
 * Adds a ribbon group or ribbon menu to Excel that selects every cell matching the active cell by
 * displayed fill color, by value, or both, and keeps the chosen search area and match options in
 * Options.Instance. A click reads the single active cell into an ExecuteParams, picks one scan
 * method from the saved search area, and runs it through ProgressForm with screen updating off.
 * Each scan walks used ranges cell by cell, collects matching addresses in a length-limited
 * string, folds full strings into a union range, and selects the result on the scanned sheet.
 * Afterwards the screen, calculation mode and starting sheet are restored.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSelectByColor.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.NativeMethods;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using _Excel = Microsoft.Office.Interop.Excel;
using IRibbonControl = ObroVik.MSO.IRibbonControl;
using Statistic = AddIns.Templates.Statistic;
using Microsoft.CSharp;


namespace ObroVik.AddIns.xlSelectByColor {
	internal partial class AddinManager : IModule {
		/// <summary>
		/// Host add-in module; ribbon controls are created against its container, and its
		/// HostApplication is the Excel instance checked at startup.
		/// </summary>
		private ObroVik.MSO.ADXAddinModule module;
		private ObroVik.MSO.ADXRibbonDropDown searchAreaRibbonDropDown;
		private ObroVik.MSO.ADXRibbonItem dropDownSelectionItem;
		private ObroVik.MSO.ADXRibbonItem dropDownCurrentColumnItem;
		private ObroVik.MSO.ADXRibbonItem dropDownActiveSheetItem;
		private ObroVik.MSO.ADXRibbonItem dropDownActiveBookItem;
		private ObroVik.MSO.ADXRibbonItem dropDownAllBooksItem;
		private ObroVik.MSO.ADXRibbonCheckBox searchByColorCheckBox;
		private ObroVik.MSO.ADXRibbonCheckBox searchByValueCheckBox;
		private ObroVik.MSO.ADXRibbonButton searchRibbonButton;
		private ObroVik.MSO.ADXRibbonGroup ribbonGroup;
		private ObroVik.MSO.ADXRibbonTab ribbonTab;
		private ObroVik.MSO.ADXRibbonMenu ribbonMenu;
		private ObroVik.MSO.ADXRibbonButton ribbonButtonSelect1;
		private ObroVik.MSO.ADXRibbonButton ribbonButtonSelect2;
		private ObroVik.MSO.ADXRibbonButton ribbonButtonSelect3;
		/// <summary>
		/// Set by whichever of GetRibbonGroup or GetRibbonBox builds its controls first; once it is
		/// true both methods do nothing, so after one layout is built the other call is ignored.
		/// </summary>
		private bool ribbonCreated;
		/// <summary>
		/// Excel application events handed over by the main module and exposed through the Events
		/// property.
		/// </summary>
		private ADXExcelAppEvents events;

		/// <summary>
		/// Registers this instance with EnableButtonsManager and hooks the host's initialization
		/// and startup-complete events; no ribbon control exists yet at this point, which is why
		/// enableRibbon checks every control field for null.
		/// </summary>
		internal AddinManager(IMainModule mainModule)
		{
			EnableButtonsManager.Add(this);
			this.events = mainModule.GetEvents();
			this.module = mainModule.Instance;

			module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
			module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
		}
		
		/// <summary>
		/// Forwards the enable or disable request to the ribbon controls this module owns.
		/// </summary>
		void ObroVik.AddIns.Common.IModule.EnableButtons(bool enable) {
			enableRibbon(enable);
		}

		/// <summary>
		/// Enabling first makes the tab, group and search controls visible if they were hidden,
		/// then sets Enabled on each created control; disabling only clears Enabled and leaves
		/// visibility as it is. Each field is null-checked because the method can run before the
		/// ribbon is built, and only one of the two layouts (group or menu) is ever created by this
		/// class.
		/// </summary>
		private void enableRibbon(bool enabled) {
			if (enabled) {
                if (ribbonTab != null && !ribbonTab.Visible) {                      
					ribbonTab.Visible = true;                
				}
                if (ribbonGroup != null && !ribbonGroup.Visible) {                      
					ribbonGroup.Visible = true;                
				}

                if (searchAreaRibbonDropDown != null && !searchAreaRibbonDropDown.Visible) {                       
					searchAreaRibbonDropDown.Visible = true;                
				}                      
                if (searchByColorCheckBox != null && !searchByColorCheckBox.Visible) {                       
					searchByColorCheckBox.Visible = true;                
				}                      
                if (searchByValueCheckBox != null && !searchByValueCheckBox.Visible) {                       
					searchByValueCheckBox.Visible = true;                
				}                      
                if (searchRibbonButton != null && !searchRibbonButton.Visible) {                       
					searchRibbonButton.Visible = true;                
				}            
			}
			if (searchAreaRibbonDropDown != null) {
				searchAreaRibbonDropDown.Enabled = enabled;
			}
			if (searchByColorCheckBox != null) {
				searchByColorCheckBox.Enabled = enabled;
			}
			if (searchByValueCheckBox != null) {
				searchByValueCheckBox.Enabled = enabled;
			}
			if (searchRibbonButton != null) {
				searchRibbonButton.Enabled = enabled;
			}
			
			if (ribbonMenu != null) { 
				ribbonMenu = null;  
			}
			if (ribbonButtonSelect1 != null) {
				ribbonButtonSelect1.Enabled = enabled;
			}
			if (ribbonButtonSelect2 != null) {
				ribbonButtonSelect2.Enabled = enabled;
			}
			if (ribbonButtonSelect3 != null) {
				ribbonButtonSelect3.Enabled = enabled;
			}
		}

		/// <summary>
		/// Returns at the first failed check: user control of Excel, then the open-workbook launch
		/// condition; if the active Excel window handle comes back as zero it calls
		/// GetActiveWindow.
		/// </summary>
		private void runWizard(bool searchSingletable, bool quickForm) {
			if (!LaunchConditions.IsUserControlWhenRibbonClick(strings.ProductNameShort)) return;

			if (LaunchConditions.Check(AddinImages.select_all_16_64, strings.ProductNameShort, 
				LaunchConditions.lcKind.WordbookOpened) == LaunchConditions.CheckResult.Abort) {
				return;
			}

			if (adxExcelUtils.GetActiveWindowHandle(module.HostApplication as _Excel.Application) == IntPtr.Zero) { 
				WinAPI.GetActiveWindow();
			}
		}

		/// <summary>
		/// Entry point for the group's Select button. Protection and launch checks come first, then
		/// the single active cell supplies the color, value and prefix character to match, then the
		/// scan method chosen by Options.Instance.SearchArea runs under a progress dialog. If
		/// Selection is not a Range, executeParams stays null and nothing is scanned.
		/// </summary>
		private void doSelectByColor() {
			_Excel.Worksheet worksheet = adxExcelUtils.Application.ActiveSheet as _Excel.Worksheet;
			// The sheet reference is released in finally whether or not the protection check
			// returns early.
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

			// Selection is the reference cell; a multi-cell selection is refused with a warning
			// because all match values come from one cell.
			Range firstCell = adxExcelUtils.Application.Selection as Range;

			long cellsCount = adxRangeUtils.CellsCount(firstCell);
			if (firstCell != null && cellsCount > 1) {
				Messages.ShowWarning(AddinImages.select_all_16_64, messages.msgSelectOnlyOneCell, strings.ProductNameShort);
				return;
			}

			ExecuteParams executeParams = null;

			if (firstCell != null) {
				int indexColor = 0;
				int color = 0;

				object displayFormat = null;
				_Excel.Interior interior = null;
				// Above version 12 the color is read from DisplayFormat.Interior through
				// late-bound reflection, which reports the color as shown, including conditional
				// formatting; older versions read the Interior of the selection's first cell.
				if ((int)adxExcelUtils.Application.appVersion > 12) {
					displayFormat = firstCell.GetType().InvokeMember("DisplayFormat", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, firstCell, new object[] { });
					interior = (Interior)displayFormat.GetType().InvokeMember("Interior", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, displayFormat, new object[] { });
				} else {
					Range firstCells = adxRangeUtils.GetCells(firstCell, 1, 1);
					if (firstCells != null) {
						interior = firstCells.Interior;
						adxUtils.ReleaseComObject<Range>(firstCells);
					}
				}
				// Both the color index and the RGB color are captured, and the scan methods
				// compare the RGB Color; the finally releases the interior and the DisplayFormat
				// object even if a conversion throws.
				try {
					indexColor = Convert.ToInt32(interior.ColorIndex);
					color = Convert.ToInt32(interior.Color);
				} finally {
					if (displayFormat != null) {
						Marshal.ReleaseComObject(displayFormat);
					}
					if (interior != null) {
						Marshal.ReleaseComObject(interior);
					}
				}
				// PrefixCharacter is usually empty; it becomes Char.MinValue so that cells with
				// and without a leading apostrophe can be told apart when matching by value.
				string cellPrefixCharacter = Convert.ToString(firstCell.PrefixCharacter);

				// The ByColor and ByValue switches come from the ribbon check boxes through
				// Options.Instance, and Value2 is stored as text so that numbers and strings are
				// compared as strings.
				executeParams = new ExecuteParams(
				   adxExcelUtils.Application.appVersion,
				   indexColor,
				   color,
				   Convert.ToString(firstCell.Value2),
				   String.IsNullOrEmpty(cellPrefixCharacter) ? Char.MinValue : Convert.ToChar(cellPrefixCharacter),
				   Options.Instance.ByColor,
				   Options.Instance.ByValue);
				// Released only after Value2 and PrefixCharacter have been read from it.
				adxUtils.ReleaseComObject<Range>(firstCell);
			}

			if (executeParams != null) {
				ProgressMethod method = null;
				// Each branch compares the saved search area with one drop-down item id, and each
				// item field is null-checked because a layout may not have created it. Selection
				// and current-column modes reshape the Excel selection here, before the scan,
				// since their scan methods read Selection.
				if (dropDownSelectionItem != null && Options.Instance.SearchArea == dropDownSelectionItem.Id) {
					method = new ProgressMethod(this.scanSelection);
					// Cancelling the range prompt aborts the whole command.
					if (!getSelectionFromUser()) {
						return;
					}
				}

				if (dropDownCurrentColumnItem != null && Options.Instance.SearchArea == dropDownCurrentColumnItem.Id) {
					method = new ProgressMethod(this.scanCurrentColumn);
					selectCurrentColumn();
				}

				if (dropDownActiveSheetItem != null && Options.Instance.SearchArea == dropDownActiveSheetItem.Id) {
					method = new ProgressMethod(this.scanActiveSheet);
				}

				if (dropDownActiveBookItem != null && Options.Instance.SearchArea == dropDownActiveBookItem.Id) {
					method = new ProgressMethod(this.scanActiveBook);
				}

				if (dropDownAllBooksItem != null && Options.Instance.SearchArea == dropDownAllBooksItem.Id) {
					method = new ProgressMethod(this.scanAllBooks);
				}

				// A search area id that matches no item falls back to the active sheet, and both
				// the saved option and the drop-down are updated to agree.
				if (method == null) {
					Options.Instance.SearchArea = dropDownActiveSheetItem.Id;
					method = new ProgressMethod(this.scanActiveSheet);
					searchAreaRibbonDropDown.SelectedItemId = dropDownActiveSheetItem.Id;
				}

				// The starting sheet is remembered because the sheet, book and all-books scans
				// activate other sheets; it is reactivated in the finally.
				_Excel._Worksheet activeSheet = adxExcelUtils.Application.ActiveSheet as _Excel._Worksheet;
				// Screen updating is turned off for the scan and the calculation mode is saved so
				// the finally can restore both after success, cancel or exception.
				adxExcelUtils.Application.ScreenUpdating = false;
				XlCalculation calculation = adxExcelUtils.Application.Calculation;
				try {
					if (method == null) {
						throw new Exception("Search area is not defined.");
					}

					// Runs the scan method through the progress form with executeParams as
					// DataObj; any result other than OK is reported as the add-in stopping,
					// otherwise the SelectedCellsCount incremented by the scan is shown.
					DialogResult dialogResult = ProgressForm.DialogExecuteThread(method, true, executeParams, strings.ProductNameShort);
					// Usage is counted once per run whatever the dialog result.
					Statistic.Statistic.Increase(Statistic.Addin.SelectByColor, Statistic.IncreaseType.UseFeature);
					if (dialogResult != DialogResult.OK) {
						Messages.ShowWarning(AddinImages.select_all_16_64, Templates.Localization.messages.WarningAddInStopped, strings.ProductNameShort);
						return;
					}
					Messages.ShowInformation(AddinImages.select_all_16_64, string.Format(messages.msgCellsHaveBeenSelected, executeParams.SelectedCellsCount), strings.ProductNameShort, "");
				} finally {
					adxExcelUtils.Application.ScreenUpdating = true;

					adxExcelUtils.Application.Calculation = calculation;

					// Reactivation errors are logged and swallowed, since an exception thrown
					// inside a finally would replace any exception already leaving the try block.
					try {
						if (activeSheet != null) {
							try {
								activeSheet.Activate();
							} finally {
								adxUtils.ReleaseComObject<_Excel._Worksheet>(activeSheet);
							}
						}
					} catch (Exception ex) {
						AddinManager.Logger.AddException("doSelectByColor()", ex);
					}
				}
			}
		}

		/// <summary>
		/// Prompts for a range with Application.InputBox type 8, which returns a Range, or a
		/// non-Range value on cancel. The chosen range is clipped to its sheet's UsedRange and
		/// selected. Returns true whenever a Range came back, even if the clip was empty or
		/// selecting failed (those errors are only logged); returns false on cancel, when the
		/// current selection is not a Range, or when the prompt itself throws.
		/// </summary>
		private bool getSelectionFromUser() {
			object rangeObject = null;
			try {
				Range range = adxExcelUtils.Application.Selection as Range;
				if (range != null) {
					string currentAddress = adxRangeUtils.GetLocalAddress(range);
					// The current selection's local address is the default answer; the two 100
					// arguments place the box on screen.
					rangeObject = adxExcelUtils.Application.InputBox(messages.msgPromptSelectionRange, strings.ProductNameShort, currentAddress, 100, 100, Type.Missing, Type.Missing, 8);
					if (rangeObject != null && rangeObject is Range) {
						Range inputRange = rangeObject as Range;
						try {
							_Excel._Worksheet sheet = (rangeObject as Range).Parent as _Excel._Worksheet;
							if (sheet != null) {
								Range sheetUsedRange = sheet.UsedRange;
								if (sheetUsedRange != null) {
									// Intersect gives null when the input lies wholly outside the
									// used range, and then the selection is left unchanged.
									Range toSelectRange = adxExcelUtils.Application.Intersect(sheetUsedRange, inputRange);
									if (toSelectRange != null) {
										toSelectRange.Select();
										adxUtils.ReleaseComObject<Range>(toSelectRange);
									}
									adxUtils.ReleaseComObject<Range>(sheetUsedRange);
								}
								adxUtils.ReleaseComObject<_Worksheet>(sheet);
							}
						} catch (Exception ex) {
							Logger.AddException("getSelectionFromUser(0)", ex);
							adxUtils.WriteLine("@@@ 0 " + ex.Message);
						}
						Marshal.ReleaseComObject(rangeObject);
						return true;

					} else {
						adxUtils.ReleaseComObject<Range>(range);
					}
				}
			} catch (Exception ex) {
				Logger.AddException("getSelectionFromUser(1)", ex);
				adxUtils.WriteLine("@@@ 1 " + ex.Message);
			}
			return false;
		}

		/// <summary>
		/// Replaces the selection with the part of the active cell's entire column that lies inside
		/// the sheet's UsedRange, so scanCurrentColumn visits only used rows. Example: active cell
		/// C5 with used range A1:F40 gives C1:C40. Failures are logged and the selection stays as
		/// it was.
		/// </summary>
		private void selectCurrentColumn() {
			try {
				Range firstCell = adxExcelUtils.Application.Selection as Range;
				if (firstCell != null) {
					try {
						_Excel._Worksheet sheet = firstCell.Parent as _Excel._Worksheet;
						if (sheet != null) {
							Range sheetUsedRange = sheet.UsedRange;
							if (sheetUsedRange != null) {
								Range toSelectRange = adxExcelUtils.Application.Intersect(sheet.UsedRange, firstCell.EntireColumn);
								if (toSelectRange != null) {
									toSelectRange.Select();
									adxUtils.ReleaseComObject<Range>(toSelectRange);
								}
								adxUtils.ReleaseComObject<Range>(sheetUsedRange);
							}

							adxUtils.ReleaseComObject<_Worksheet>(sheet);
						}
					} catch (Exception ex) {
						Logger.AddException("selectCurrentColumn(0)", ex);
					}
					adxUtils.ReleaseComObject<Range>(firstCell);
				}
			} catch (Exception ex) {
				Logger.AddException("selectCurrentColumn(0)", ex);
			}
		}

		/// <summary>
		/// Scans whatever is selected when the progress form runs it, which getSelectionFromUser
		/// prepared beforehand.
		/// </summary>
		private void scanSelection(ProgressValueArgs e) {
			ExecuteParams param = e.DataObj as ExecuteParams;
			_Excel._Worksheet activeSheet = adxExcelUtils.Application.ActiveSheet as _Excel._Worksheet;
			if (activeSheet != null) {
				Range selection = adxExcelUtils.Application.Selection as Range;
				if (selection != null) {
					scanRangeAndChangeSelection(param, e, activeSheet, selection);
					adxUtils.ReleaseComObject<Range>(selection);
				}
				adxUtils.ReleaseComObject<_Worksheet>(activeSheet);
			}
		}

		/// <summary>
		/// Same steps as scanSelection; the column restriction comes from selectCurrentColumn
		/// having changed the selection before the dialog started.
		/// </summary>
		private void scanCurrentColumn(ProgressValueArgs e) {
			ExecuteParams param = e.DataObj as ExecuteParams;
			_Excel._Worksheet activeSheet = adxExcelUtils.Application.ActiveSheet as _Excel._Worksheet;
			if (activeSheet != null) {
				Range selection = adxExcelUtils.Application.Selection as Range;
				if (selection != null) {
					scanRangeAndChangeSelection(param, e, activeSheet, selection);
					adxUtils.ReleaseComObject<Range>(selection);
				}
				adxUtils.ReleaseComObject<_Worksheet>(activeSheet);
			}
		}

		/// <summary>
		/// Activates the sheet before scanning because the final Select on the matches needs it to
		/// be active; only UsedRange is walked, so cells outside it are never visited.
		/// </summary>
		private void scanActiveSheet(ProgressValueArgs e) {
			ExecuteParams param = e.DataObj as ExecuteParams;
			_Excel._Worksheet activeSheet = adxExcelUtils.Application.ActiveSheet as _Excel._Worksheet;
			if (activeSheet != null) {
				activeSheet.Activate();

				Range activeSheetUsedRange = activeSheet.UsedRange;
				if (activeSheetUsedRange != null) {
					scanRangeAndChangeSelection(param, e, activeSheet, activeSheetUsedRange);
					adxUtils.ReleaseComObject<Range>(activeSheetUsedRange);
				}

				adxUtils.ReleaseComObject<_Worksheet>(activeSheet);
			}
		}

		/// <summary>
		/// Active-sheet scan that takes ExecuteParamsForCollection, which adds font-color matching,
		/// and hands it to the matching collection scan method.
		/// </summary>
		private void scanActiveSheetForCollection(ProgressValueArgs e) {
			ExecuteParamsForCollection param = e.DataObj as ExecuteParamsForCollection;
			_Excel._Worksheet activeSheet = adxExcelUtils.Application.ActiveSheet as _Excel._Worksheet;
			if (activeSheet != null) {
				activeSheet.Activate();

				Range activeSheetUsedRange = activeSheet.UsedRange;
				if (activeSheetUsedRange != null) {
					scanRangeAndChangeSelectionForCollection(param, e, activeSheet, activeSheetUsedRange);
					adxUtils.ReleaseComObject<Range>(activeSheetUsedRange);
				}

				adxUtils.ReleaseComObject<_Worksheet>(activeSheet);
			}
		}


		/// <summary>
		/// Scans every worksheet of the active workbook in index order (COM collections start at
		/// 1), activating each so its matches can be selected on it; each sheet keeps its own
		/// selection of matches. Cancellation is checked before each sheet.
		/// </summary>
		private void scanActiveBook(ProgressValueArgs e) {
			ExecuteParams param = e.DataObj as ExecuteParams;
			Workbook activeBook = adxExcelUtils.Application.ActiveWorkbook;
			if (activeBook != null) {
				Sheets sheets = activeBook.Worksheets;
				if (sheets != null) {
					_Worksheet sheet = null;
					for (int k = 1; k <= sheets.Count; k++) {
						if (e.Cancel) {
							break;
						}
						sheet = sheets[k] as _Worksheet;
						if (sheet != null) {
							sheet.Activate();
							Range sheetUsedRange = sheet.UsedRange;
							if (sheetUsedRange != null) {
								scanRangeAndChangeSelection(param, e, sheet, sheetUsedRange);
								adxUtils.ReleaseComObject<Range>(sheetUsedRange);
							}
							adxUtils.ReleaseComObject<_Worksheet>(sheet);
						}
					}
					adxUtils.ReleaseComObject<Sheets>(sheets);
				}
				adxUtils.ReleaseComObject<Workbook>(activeBook);
			}
		}

		/// <summary>
		/// Scans every worksheet of every open workbook. Each book's active sheet is read before
		/// its sheets are activated one by one and is reactivated after that book's pass, so each
		/// book goes back to the sheet it showed. Cancellation is checked before each book and each
		/// sheet.
		/// </summary>
		private void scanAllBooks(ProgressValueArgs e) {
			ExecuteParams param = e.DataObj as ExecuteParams;
			Workbooks books = adxExcelUtils.Application.Workbooks;
			if (books != null) {
				Workbook book = null;
				for (int i = 1; i <= books.Count; i++) {
					if (e.Cancel) {
						break;
					}
					book = books[i];

					_Worksheet activeSheet = book.ActiveSheet as _Worksheet;

					if (book != null) {
						Sheets sheets = book.Worksheets;
						if (sheets != null) {
							_Worksheet sheet = null;
							for (int k = 1; k <= sheets.Count; k++) {
								if (e.Cancel) {
									break;
								}
								sheet = sheets[k] as _Worksheet;
								if (sheet != null) {
									sheet.Activate();
									Range sheetUsedRange = sheet.UsedRange;
									if (sheetUsedRange != null) {
										scanRangeAndChangeSelection(param, e, sheet, sheetUsedRange);
										adxUtils.ReleaseComObject<Range>(sheetUsedRange);
									}
									adxUtils.ReleaseComObject<_Worksheet>(sheet);
								}
							}
							adxUtils.ReleaseComObject<Sheets>(sheets);
						}
						adxUtils.ReleaseComObject<Workbook>(book);
					}

					if (activeSheet != null) {
						activeSheet.Activate();
						adxUtils.ReleaseComObject<_Worksheet>(activeSheet);
					}
				}
				adxUtils.ReleaseComObject<Workbooks>(books);
			}
		}

		/// <summary>
		/// Core scan. Each area of dataRange is walked row by row and column by column. Visible
		/// matching cells are counted in param.SelectedCellsCount and their addresses joined with
		/// param.ListSeparator in cellsToSelect; when the next address would push that string past
		/// the limit, the string becomes a Range merged into selection by Union. The leftover
		/// string is merged after the loops and the result is selected, so the worksheet must be
		/// the active sheet.
		/// </summary>
		private void scanRangeAndChangeSelection(ExecuteParams param, ProgressValueArgs e, _Worksheet worksheet, Range dataRange) {
			Range selection = null;
			// A multi-area range, such as a selection of A1:A5 and C1:C5, yields two areas scanned
			// in turn.
			Areas areas = dataRange.Areas;
			int areasCount = areas.Count;
			string cellsToSelect = string.Empty;
			for (int area = 1; area <= areasCount; area++) {
				adxUtils.WriteLine("@@@ area " + area);
				// Dimensions are read once per area and the Rows and Columns wrappers released at
				// once; each cell is then reached by its row and column offset inside the area.
				Range areaRows = areas[area];
				Range areaRowsRows = areaRows.Rows;
				int areaRowsRowsCount = areaRowsRows.Count;
				Range areaRowsColumns = areaRows.Columns;
				int areaRowsColumnsCount = areaRowsColumns.Count;
				adxUtils.ReleaseComObject<Range>(areaRowsRows);
				adxUtils.ReleaseComObject<Range>(areaRowsColumns);

				// Progress restarts for each area, with that area's cell count as maximum.
				// Example: a 100-row by 5-column area gives MaxValue 500.
				int cellsCount = areaRowsRowsCount * areaRowsColumnsCount;
				e.MaxValue = cellsCount;
				e.Text = string.Format(messages.msgProgressSheet, worksheet.Name);
				e.position = 0;
				int scannedCellCount = 0;
				int reportProgress = 1;

				bool userCanceled = false;
				for (int row = 1; row <= areaRowsRowsCount; row++) {
					adxUtils.WriteLine("@@@ row " + row);
					for (int column = 1; column <= areaRowsColumnsCount; column++) {
						adxUtils.WriteLine("@@@ column " + column);
						scannedCellCount++;
						// Each cell and its row are new COM objects; the finally releases them
						// whether the cell matches, is skipped or throws.
						Range cells = adxRangeUtils.GetCells(areaRows, row, column);
						Range firstRow = adxRangeUtils.GetRows(cells, 1);
						try {
							// Cells in hidden rows are skipped but still counted toward progress.
							bool b_hidden = (bool)((object)firstRow.Hidden);
							adxUtils.ReleaseComObject<Range>(firstRow);
							firstRow = null;
							if (b_hidden == false) {
								object displayFormat = null;
								_Excel.Interior interior = null;
								// As in doSelectByColor, versions above 12 read the displayed
								// interior through DisplayFormat so conditional formatting counts;
								// a reflection failure is logged and rethrown, which ends the
								// scan.
								if ((int)param.Version > 12) {
									try {
										displayFormat = cells.GetType().InvokeMember("DisplayFormat", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, cells, new object[] { });
									} catch (Exception ex) {
										Logger.AddException("scanRangeAndChangeSelection(0)", ex);
										adxUtils.WriteLine("@@@ DisplayFormat exception: " + ex.Message);
										throw;
									}
									try {
										interior = (_Excel.Interior)displayFormat.GetType().InvokeMember("Interior", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, displayFormat, new object[] { });
									} catch (Exception ex) {
										Logger.AddException("scanRangeAndChangeSelection(1)", ex);
										adxUtils.WriteLine("@@@ Interior exception: " + ex.Message);
										throw;
									}
								} else {
									interior = cells.Interior;
								}
								try {
									string cellPrefixCharacter = Convert.ToString(cells.PrefixCharacter);
									char charPrefixCharacter = String.IsNullOrEmpty(cellPrefixCharacter) ? Char.MinValue : Convert.ToChar(cellPrefixCharacter);
									// A switched-off criterion always passes. Color compares the
									// RGB value with the reference; value compares Value2 text
									// case-insensitively in the invariant culture and also
									// requires the same prefix character. Example: a reference
									// cell '123 (text with apostrophe) does not match the number
									// 123, since both give "123" but the prefixes differ. With
									// both options off, every visible cell matches.
									if ((!param.FindByColor || (param.FindByColor && Convert.ToInt32(interior.Color) == param.Color))
										&& (!param.FindByValue || (param.FindByValue && String.Compare(Convert.ToString(cells.Value2), param.Value, StringComparison.InvariantCultureIgnoreCase) == 0
											&& (charPrefixCharacter == param.PrefixCharacter)))) {
										param.SelectedCellsCount++;
										adxUtils.WriteLine("@@@ equal");
										// The first match starts the list without a separator.
										if (cellsToSelect.Length == 0) {
											cellsToSelect = adxRangeUtils.GetLocalAddress(cells);
										} else {
											// Keeps the joined list under 254 characters in A1
											// style and 230 otherwise, counting one character for
											// the separator. Example in A1 style: a 240-character
											// list plus 1 plus a 5-character address is 246, so it
											// is appended; a 250-character list gives 256 and is
											// flushed instead.
											if (cellsToSelect.Length
												+ 1 // param.ListSeparator
												+ cells.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Length
												< (adxExcelUtils.Application.ReferenceStyle == XlReferenceStyle.xlA1 ? 254 : 230)) {
												string cellAddress = adxRangeUtils.GetLocalAddress(cells);
												adxUtils.WriteLine("@@@ cellAddress = " + cellAddress);
												cellsToSelect = cellsToSelect + param.ListSeparator + cellAddress;
											} else {
												// Flush: the full list becomes a Range that either
												// starts selection or is unioned into it, with the
												// replaced ranges released; the list then restarts
												// with the current cell's address so this match is
												// kept.
												if (selection == null) {
													try {
														selection = RangeByAddress(cellsToSelect);
													} catch (Exception ex) {
														Logger.AddException("scanRangeAndChangeSelection(2)", ex);
														adxUtils.WriteLine("@@@ Range by address exception: " + ex.Message);
														throw;
													}
												} else {
													Range rangeByAddress = null;
													try {
														rangeByAddress = RangeByAddress(cellsToSelect);
													} catch (Exception ex) {
														Logger.AddException("scanRangeAndChangeSelection(3)", ex);
														adxUtils.WriteLine("@@@ Range by address exception: " + ex.Message);
														throw;
													}
													Range union = adxExcelUtils.Application.Union(selection, rangeByAddress);
													adxUtils.ReleaseComObject<Range>(selection);
													adxUtils.ReleaseComObject<Range>(rangeByAddress);
													selection = union;
												}
												cellsToSelect = adxRangeUtils.GetLocalAddress(cells);
											}
										}
									} else {
										adxUtils.WriteLine("@@@ not equal");
									}
								} finally {
									if (displayFormat != null) {
										Marshal.ReleaseComObject(displayFormat);
									}
									if (interior != null) {
										Marshal.ReleaseComObject(interior);
									}
								}
							}
							//
							// user progress control logic
							//
							if ((scannedCellCount * 100 / cellsCount) > reportProgress) {
								// Reached when the scanned share passes reportProgress percent, so
								// the form is updated about once per percent. Example: with 500
								// cells, cell 10 gives 1000 / 500 = 2 > 1, so it reports and the
								// threshold becomes 2; the next report comes at cell 15. Cancel is
								// read only here.
								reportProgress++;
								e.UpdatePosition(scannedCellCount);
								userCanceled = e.Cancel;
							}
							// A cancel ends the column loop here and the row loop below, finishing
							// the scan of this area; matches found so far are still selected.
							if (userCanceled) {
								break;
							}
						} finally {
							if (cells != null) {
								Marshal.ReleaseComObject(cells);
							}
							if (firstRow != null) {
								Marshal.ReleaseComObject(firstRow);
							}
						}
					}
					if (userCanceled) {
						break;
					}
				}
			}
			// Merges whatever is still pending after the last area, so matches that never reached
			// the length limit are selected too.
			if (cellsToSelect.Length > 0) {
				if (selection == null) {
					selection = RangeByAddress(cellsToSelect);
				} else {
					Range rangeByAddress = RangeByAddress(cellsToSelect);
					Range union = adxExcelUtils.Application.Union(selection, rangeByAddress);
					adxUtils.ReleaseComObject<Range>(selection);
					adxUtils.ReleaseComObject<Range>(rangeByAddress);
					selection = union;
					cellsToSelect = string.Empty;
				}
			}
			// When no cell matched, nothing is selected and the existing selection stays.
			if (selection != null) {
				selection.Select();
				adxUtils.ReleaseComObject<Range>(selection);
			}
		}

		/// <summary>
		/// Font.Color can come back as null or DBNull when no single color applies; Convert.ToInt32
		/// throws on DBNull and returns 0 for null, which would equal black, so both are treated as
		/// empty.
		/// </summary>
		private bool isEmptyColor(object color)
		{
			if (color == null)
			{
				return true;
			}
			if (color is DBNull)
				{
				return true;
			}
			return false;
		}


		/// <summary>
		/// Counterpart of scanRangeAndChangeSelection that can also match the displayed font color.
		/// The same row-by-row walk, hidden-row skip, address-length limit, union flush and
		/// progress reporting apply; only the match test and the extra Font object differ.
		/// </summary>
		private void scanRangeAndChangeSelectionForCollection(ExecuteParamsForCollection param, ProgressValueArgs e, _Worksheet worksheet, Range dataRange)
		{
			Range selection = null;
			Areas areas = dataRange.Areas;
			int areasCount = areas.Count;
			string cellsToSelect = string.Empty;
			for (int area = 1; area <= areasCount; area++)
			{
				adxUtils.WriteLine("@@@ area " + area);
				Range areaRows = areas[area];
				Range areaRowsRows = areaRows.Rows;
				int areaRowsRowsCount = areaRowsRows.Count;
				Range areaRowsColumns = areaRows.Columns;
				int areaRowsColumnsCount = areaRowsColumns.Count;
				adxUtils.ReleaseComObject<Range>(areaRowsRows);
				adxUtils.ReleaseComObject<Range>(areaRowsColumns);

				int cellsCount = areaRowsRowsCount * areaRowsColumnsCount;
				e.MaxValue = cellsCount;
				e.Text = string.Format(messages.msgProgressSheet, worksheet.Name);
				e.position = 0;
				int scannedCellCount = 0;
				int reportProgress = 1;

				bool userCanceled = false;
				for (int row = 1; row <= areaRowsRowsCount; row++)
				{
					adxUtils.WriteLine("@@@ row " + row);
					for (int column = 1; column <= areaRowsColumnsCount; column++)
					{
						adxUtils.WriteLine("@@@ column " + column);
						scannedCellCount++;
						Range cells = adxRangeUtils.GetCells(areaRows, row, column);
						Range firstRow = adxRangeUtils.GetRows(cells, 1);
						try
						{
							bool b_hidden = (bool)((object)firstRow.Hidden);
							adxUtils.ReleaseComObject<Range>(firstRow);
							firstRow = null;
							if (b_hidden == false)
							{
								object displayFormat = null;
								_Excel.Interior interior = null;
								_Excel.Font font = null;
								// Font is read from DisplayFormat alongside Interior for the same
								// reason as the fill color; each lookup failure is logged with its
								// own tag and rethrown.
								if ((int)param.Version > 12)
								{
									try
									{
										displayFormat = cells.GetType().InvokeMember("DisplayFormat", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, cells, new object[] { });
									}
									catch (Exception ex)
									{
										Logger.AddException("scanRangeAndChangeSelectionForCollection(0)", ex);
										adxUtils.WriteLine("@@@ DisplayFormat exception: " + ex.Message);
										throw;
									}
									try
									{
										interior = (_Excel.Interior)displayFormat.GetType().InvokeMember("Interior", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, displayFormat, new object[] { });
									}
									catch (Exception ex)
									{
										Logger.AddException("scanRangeAndChangeSelectionForCollection(1)", ex);
										adxUtils.WriteLine("@@@ Interior exception: " + ex.Message);
										throw;
									}

									try
									{
										font = (_Excel.Font)displayFormat.GetType().InvokeMember("Font", BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public, null, displayFormat, new object[] { });
									}
									catch (Exception ex)
									{
										Logger.AddException("scanRangeAndChangeSelectionForCollection(2)", ex);
										adxUtils.WriteLine("@@@ Font exception: " + ex.Message);
										throw;
									}
								}
								else
								{
									interior = cells.Interior;
									font = cells.Font;
								}
								try
								{
									string cellPrefixCharacter = Convert.ToString(cells.PrefixCharacter);
									char charPrefixCharacter = String.IsNullOrEmpty(cellPrefixCharacter) ? Char.MinValue : Convert.ToChar(cellPrefixCharacter);
									// Background, font color and value are separate criteria, each
									// passing when switched off. Font color matches only when the
									// cell has one color, checked by isEmptyColor, and it equals
									// ColorFont. Example: background and font color on with value
									// off selects cells whose fill equals Color and whose text
									// color equals ColorFont.
									if ((!param.FindByBackground || (param.FindByBackground && Convert.ToInt32(interior.Color) == param.Color))
										&& (!param.FindByFontColor || (param.FindByFontColor && !isEmptyColor(font.Color) && Convert.ToInt32(font.Color) == param.ColorFont))

										&& (!param.FindByValue || (param.FindByValue && String.Compare(Convert.ToString(cells.Value2), param.Value, StringComparison.InvariantCultureIgnoreCase) == 0
												&& (charPrefixCharacter == param.PrefixCharacter))))
									{
										param.SelectedCellsCount++;
										adxUtils.WriteLine("@@@ equal");
										if (cellsToSelect.Length == 0)
										{
											cellsToSelect = adxRangeUtils.GetLocalAddress(cells);
										}
										else
										{
											if (cellsToSelect.Length
												+ 1 // param.ListSeparator
												+ cells.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Length
												< (adxExcelUtils.Application.ReferenceStyle == XlReferenceStyle.xlA1 ? 254 : 230))
											{
												string cellAddress = adxRangeUtils.GetLocalAddress(cells);
												adxUtils.WriteLine("@@@ cellAddress = " + cellAddress);
												cellsToSelect = cellsToSelect + param.ListSeparator + cellAddress;
											}
											else
											{
												if (selection == null)
												{
													try
													{
														selection = RangeByAddress(cellsToSelect);
													}
													catch (Exception ex)
													{
														Logger.AddException("scanRangeAndChangeSelectionForCollection(3)", ex);
														adxUtils.WriteLine("@@@ Range by address exception: " + ex.Message);
														throw;
													}
												}
												else
												{
													Range rangeByAddress = null;
													try
													{
														rangeByAddress = RangeByAddress(cellsToSelect);
													}
													catch (Exception ex)
													{
														Logger.AddException("scanRangeAndChangeSelectionForCollection(4)", ex);
														adxUtils.WriteLine("@@@ Range by address exception: " + ex.Message);
														throw;
													}
													Range union = adxExcelUtils.Application.Union(selection, rangeByAddress);
													adxUtils.ReleaseComObject<Range>(selection);
													adxUtils.ReleaseComObject<Range>(rangeByAddress);
													selection = union;
												}
												cellsToSelect = adxRangeUtils.GetLocalAddress(cells);
											}
										}
									}
									else
									{
										adxUtils.WriteLine("@@@ not equal");
									}
								}
								finally
								{
									if (displayFormat != null)
									{
										Marshal.ReleaseComObject(displayFormat);
									}
									if (interior != null)
									{
										Marshal.ReleaseComObject(interior);
									}
									// Font is released in the same finally as the interior and
									// DisplayFormat objects.
									if (font != null)
									{
										Marshal.ReleaseComObject(font);
									}
								}
							}
							//
							// user progress control logic
							//
							if ((scannedCellCount * 100 / cellsCount) > reportProgress)
							{
								reportProgress++;
								e.UpdatePosition(scannedCellCount);
								userCanceled = e.Cancel;
							}

							if (userCanceled)
							{
								break;
							}
						}
						finally
						{
							if (cells != null)
							{
								Marshal.ReleaseComObject(cells);
							}
							if (firstRow != null)
							{
								Marshal.ReleaseComObject(firstRow);
							}
						}
					}
					if (userCanceled)
					{
						break;
					}
				}
			}
			if (cellsToSelect.Length > 0)
			{
				if (selection == null)
				{
					selection = RangeByAddress(cellsToSelect);
				}
				else
				{
					Range rangeByAddress = RangeByAddress(cellsToSelect);
					Range union = adxExcelUtils.Application.Union(selection, rangeByAddress);
					adxUtils.ReleaseComObject<Range>(selection);
					adxUtils.ReleaseComObject<Range>(rangeByAddress);
					selection = union;
					cellsToSelect = string.Empty;
				}
			}
			if (selection != null)
			{
				selection.Select();
				adxUtils.ReleaseComObject<Range>(selection);
			}
		}

		/// <summary>
		/// Resolves an address list in the application's current reference style: the A1 helper
		/// when Excel uses A1, the local-address helper otherwise.
		/// </summary>
		internal static Range RangeByAddress(string rangeAddress) {
			Range result = null;
			if (adxExcelUtils.Application.ReferenceStyle == XlReferenceStyle.xlA1) {
				result = adxRangeUtils.RangeByAddressA1(rangeAddress);
			} else {
				result = adxRangeUtils.GetRangeByAddressLocal(rangeAddress);
			}
			return result;
		}
		
		/// <summary>
		/// Gets the object's IUnknown pointer, releases the extra reference GetIUnknownForObject
		/// added, and wraps the pointer as a managed object again; null input returns null.
		/// </summary>
		internal static object NewRefObj(object Obj) {
			if (Obj != null) {
				IntPtr pUnk = Marshal.GetIUnknownForObject(Obj);
				Marshal.Release(pUnk);
				return Marshal.GetObjectForIUnknown(pUnk);
			}
			return null;
		}

		internal ADXExcelAppEvents Events {
			get {
				return events;
			}
		}

		/// <summary>
		/// Registry key for this add-in's options, built from the product name and the user
		/// settings registry name.
		/// </summary>
		public static string OptionsKey {
			get {
				return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
			}
		}

		/// <summary>
		/// Returns true as written, so the non-collection branches in the startup handlers are not
		/// taken.
		/// </summary>
		internal static bool IsCollection {
			get {
				return true;
			}
		}

		internal static bool IsBusinessVersion {
			get {
				return false;
			}
		}


		internal static bool IsAutoBackupEnabled {
			get {
				return false;
			}
		}

		/// <summary>
		/// Created on first access with the product name and the executing assembly's version, then
		/// reused.
		/// </summary>
		private static Logger logger;
		public static Logger Logger {
			get {
				if (logger == null) {
					logger = new Logger(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
				}
				return logger;
			}
		}

		/// <summary>
		/// Returns at once unless the main module reports user control; adxExcelUtils
		/// initialization and the switch to Excel's culture run only when IsCollection is false.
		/// </summary>
		private void onModule_AddinInitialize(object sender, EventArgs e) {
			if (!(module as IMainModule).GetUserControl()) {
				return;
			}
			
			if (!IsCollection) {
				adxExcelUtils.Initialize(module.HostApplication as _Excel.Application, module, null);
				ExcelHelper.SetCurrentCultureToExcelCulture();
			}
		}

		/// <summary>
		/// After the user-control check, shows the unsupported-version message only for a
		/// non-collection build running in Excel 2003 or earlier while the user controls Excel.
		/// </summary>
		private void onModule_AddinStartupComplete(object sender, EventArgs e) {

			if (!(module as IMainModule).GetUserControl()) {
				return;
			}
			_Excel.Application excel = module.HostApplication as _Excel.Application;
			if (excel != null && excel.UserControl) {
				if (!IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.Excel_2003_and_earlier) {
					Messages.ShowMessage(AddinImages.select_all_16_64, Consts.msgNotSupportedVersion, strings.ProductNameShort);
					return;
				}
			}
		}

		/// <summary>
		/// Keeps the tab for enableRibbon, builds a shared group with a fixed id on the workbook
		/// ribbon, shortens the tab caption when DPIUtils asks for short names, then fills the
		/// group through GetRibbonGroup, whose id check matches the id set here.
		/// </summary>
		public void GetRibbonTab(ADXRibbonTab tab) {
			this.ribbonTab = tab;

            ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup);
            ribbonGroup.Caption = ui.selectByColorRibbonGroupCaption;
            ribbonGroup.ScreenTip = ui.selectByColorRibbonGroupCaption;
            ribbonGroup.Shared = true;
            ribbonGroup.Id = "TabIxnenex_GroupSelectBy";
            ribbonGroup.ImageTransparentColor = Color.Transparent;
            ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;

			if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
			{
				tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
			}

            ribbonGroup.Glyph = AddinImages.select_by_value_color_group;
            GetRibbonGroup(ribbonGroup);
        }

    public void GetRibbonGroup(ADXRibbonGroup group) {
      // Builds once, and only for the group id set in GetRibbonTab, so calls for other groups are
      // ignored.
      if (!ribbonCreated && group != null && group.Id == "TabIxnenex_GroupSelectBy") {
        searchAreaRibbonDropDown = new ADXRibbonDropDown(module.GetContainer());
        group.Controls.Add(searchAreaRibbonDropDown);
        searchAreaRibbonDropDown.Id = "TabIxnenex_GroupSelectBy_SearchAreaRibbonDropDown";
        searchAreaRibbonDropDown.ScreenTip = strings.ProductName;
        searchAreaRibbonDropDown.SuperTip = ui.searchAreaRibbonDropDownScreenTip;
        searchAreaRibbonDropDown.Ribbons = ADXRibbons.msrExcelWorkbook;        
		searchAreaRibbonDropDown.ShowCaption = false;
        dropDownActiveSheetItem = new ADXRibbonItem(module.GetContainer());
        dropDownActiveSheetItem.Caption = ui.dropDownActiveSheetItemCaption;
        dropDownActiveSheetItem.Id = "TabIxnenex_GroupSelectBy_SearchAreaRibbonDropDown.DropDownActiveSheetItem";
        dropDownActiveSheetItem.ScreenTip = strings.ProductName;
        dropDownActiveSheetItem.SuperTip = ui.dropDownActiveSheetItemCaption;
        searchAreaRibbonDropDown.Items.Add(dropDownActiveSheetItem);

        dropDownActiveBookItem = new ADXRibbonItem(module.GetContainer());
        dropDownActiveBookItem.Caption = ui.dropDownActiveBookItemCaption;
        dropDownActiveBookItem.Id = "TabIxnenex_GroupSelectBy_SearchAreaRibbonDropDown.DropDownActiveBookItem";
        dropDownActiveBookItem.ScreenTip = strings.ProductName;
        dropDownActiveBookItem.SuperTip = ui.dropDownActiveBookItemCaption;
        searchAreaRibbonDropDown.Items.Add(dropDownActiveBookItem);
        dropDownAllBooksItem = new ADXRibbonItem(module.GetContainer());
        dropDownAllBooksItem.Caption = ui.dropDownAllBooksItemCaption;
        dropDownAllBooksItem.Id = "TabIxnenex_GroupSelectBy_SearchAreaRibbonDropDown.DropDownAllBooksItem";
        dropDownAllBooksItem.ScreenTip = strings.ProductName;
        dropDownAllBooksItem.SuperTip = ui.dropDownAllBooksItemCaption;
        searchAreaRibbonDropDown.Items.Add(dropDownAllBooksItem);

        // An empty saved search area, or one that is none of the three item ids, is reset to the
        // active sheet, so the stored value names an item in this drop-down from here on.
        if (Options.Instance.SearchArea.Length == 0) {
        	Options.Instance.SearchArea = dropDownActiveSheetItem.Id;
        }

        if (Options.Instance.SearchArea == dropDownActiveSheetItem.Id) {
        	searchAreaRibbonDropDown.SelectedItemId = dropDownActiveSheetItem.Id;
        } else if (Options.Instance.SearchArea == dropDownActiveBookItem.Id) {
        	searchAreaRibbonDropDown.SelectedItemId = dropDownActiveBookItem.Id;
        } else if (Options.Instance.SearchArea == dropDownAllBooksItem.Id) {
        	searchAreaRibbonDropDown.SelectedItemId = dropDownAllBooksItem.Id;
        } else {
        	searchAreaRibbonDropDown.SelectedItemId = dropDownActiveSheetItem.Id;
        	Options.Instance.SearchArea = dropDownActiveSheetItem.Id;
        }
        // Each handler writes the change straight back to Options.Instance, which doSelectByColor
        // reads at click time.
        searchAreaRibbonDropDown.OnAction += new ObroVik.MSO.ADXRibbonOnActionSelected_EventHandler(this.onSearchAreaRibbonDropDown_Action);

				searchByValueCheckBox = new ADXRibbonCheckBox(module.GetContainer());
				group.Controls.Add(searchByValueCheckBox);
                searchByValueCheckBox.Caption = ui.searchByValueCheckBoxCaption;
				searchByValueCheckBox.Id = "TabIxnenex_GroupSelectBy_SearchByValueCheckBox";
				// The check boxes start from the saved ByValue and ByColor options.
				searchByValueCheckBox.Pressed = Options.Instance.ByValue;
				searchByValueCheckBox.ScreenTip = strings.ProductName;
				searchByValueCheckBox.SuperTip = ui.searchByValueCheckBoxScreenTip;
				searchByValueCheckBox.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onSearchByValueCheckBox_Click);

				searchByColorCheckBox = new ADXRibbonCheckBox(module.GetContainer());
				group.Controls.Add(searchByColorCheckBox);
                searchByColorCheckBox.Caption = ui.searchByColorCheckBoxCaption;
				searchByColorCheckBox.Id = "TabIxnenex_GroupSelectBy_SearchByColorCheckBox";
				searchByColorCheckBox.Pressed = Options.Instance.ByColor;
				searchByColorCheckBox.ScreenTip = strings.ProductName;
				searchByColorCheckBox.SuperTip = ui.searchByColorCheckBoxScreenTip;
				searchByColorCheckBox.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onSearchByColorCheckBox_Click);

				searchRibbonButton = new ADXRibbonButton(module.GetContainer());
				group.Controls.Add(searchRibbonButton);
				searchRibbonButton.Caption = ui.selectButtonCaption;
				searchRibbonButton.Visible = true;
				searchRibbonButton.Id = "TabIxnenex_GroupSelectBy_SelectButton";
				searchRibbonButton.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
				// Ampersands in the product name are doubled so they display as literal characters
				// instead of being read as access-key markers.
				searchRibbonButton.ScreenTip = strings.ProductNameShort.Replace("&", "&&");
				searchRibbonButton.SuperTip = ui.searchRibbonButtonScreenTip;
				searchRibbonButton.ImageTransparentColor = Color.Transparent;
				searchRibbonButton.Glyph = AddinImages.select_all_16_64;
				searchRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
				// Wired to the same handler as the menu buttons; its id is none of the menu ids,
				// so it takes the default branch.
				searchRibbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onSelectByColorRibbonButton_Click);
				ribbonCreated = true;
			}
		}

		public void GetRibbonBox(ADXRibbonBox box) {
			// Alternative layout: a large menu in the box with this id, holding three buttons for
			// same value, same background and same font color. It is built only if the group
			// layout has not been built, and it sets ribbonCreated so the group is then skipped.
			if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupSearch_BoxSelect") {
				ribbonMenu = new ADXRibbonMenu(module.GetContainer());
				box.Controls.Add(ribbonMenu);
				ribbonMenu.Id = "TabIxnenexTools_GroupSearch_MenuSelect";
				ribbonMenu.ItemSize = ADXRibbonXItemSize.RibbonItemSizeLarge;
				ribbonMenu.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
				ribbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
				ribbonMenu.Glyph = AddinImages.select_all_16_64;
				ribbonMenu.Caption = ui.selectButtonCaptionR2017;
				ribbonMenu.ScreenTip = ui.ribbonMenuScreenTip;
				ribbonMenu.SuperTip = ui.ribbonMenuSuperTip;
				ribbonMenu.KeyTip = "SBV";
				ribbonButtonSelect1 = new ADXRibbonButton(module.GetContainer());
				ribbonMenu.Controls.Add(ribbonButtonSelect1);
				ribbonButtonSelect1.Caption = ui.ribbonButtonSelect1Caption;
				ribbonButtonSelect1.Id = "TabIxnenexTools_GroupSearch_MenuSelect_ButtonSelectSameValue";
				ribbonButtonSelect1.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
				ribbonButtonSelect1.ScreenTip = ui.ribbonMenuScreenTip;
				ribbonButtonSelect1.SuperTip = ui.ribbonButtonSelect1SuperTip;
				ribbonButtonSelect1.Ribbons = ADXRibbons.msrExcelWorkbook;
				ribbonButtonSelect1.Glyph = AddinImages.all_cells_with_the_same_value_all_16_64;
				ribbonButtonSelect1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onSelectByColorRibbonButton_Click);
				ribbonButtonSelect2 = new ADXRibbonButton(module.GetContainer());
				ribbonMenu.Controls.Add(ribbonButtonSelect2);
				ribbonButtonSelect2.Caption = ui.ribbonButtonSelect2Caption;
				ribbonButtonSelect2.Id = "TabIxnenexTools_GroupSearch_MenuSelect_ButtonSelectSameBackground";
				ribbonButtonSelect2.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
				ribbonButtonSelect2.ScreenTip = ui.ribbonMenuScreenTip;
				ribbonButtonSelect2.SuperTip = ui.ribbonButtonSelect2SuperTip;
				ribbonButtonSelect2.Ribbons = ADXRibbons.msrExcelWorkbook;
				ribbonButtonSelect2.Glyph = AddinImages.all_cells_with_the_same_background_all_16_64;
				ribbonButtonSelect2.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onSelectByColorRibbonButton_Click);
				ribbonButtonSelect3 = new ADXRibbonButton(module.GetContainer());
				ribbonMenu.Controls.Add(ribbonButtonSelect3);
				ribbonButtonSelect3.Caption = ui.ribbonButtonSelect3Caption;
				ribbonButtonSelect3.Id = "TabIxnenexTools_GroupSearch_MenuSelect_ButtonSelectSameFontColor";
				ribbonButtonSelect3.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
				ribbonButtonSelect3.ScreenTip = ui.ribbonMenuScreenTip;
				ribbonButtonSelect3.SuperTip = ui.ribbonButtonSelect3SuperTip;
				ribbonButtonSelect3.Ribbons = ADXRibbons.msrExcelWorkbook;
				ribbonButtonSelect3.Glyph = AddinImages.all_cells_with_the_same_font_color_all_16_64;
				ribbonButtonSelect3.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onSelectByColorRibbonButton_Click);
				ribbonCreated = true;
			}
		}
		public void PopulateRibbonContextMenus(ADXAddinModule addinModule) {
		}

		public void Undo(string operationId) 
		{ 
		}

		/// <summary>
		/// Stores the drop-down's SelectedItemId, not the selectedId argument, as the search area.
		/// </summary>
		private void onSearchAreaRibbonDropDown_Action(object sender, IRibbonControl Control, string selectedId, int selectedIndex) {
			Options.Instance.SearchArea = searchAreaRibbonDropDown.SelectedItemId;
    }

		/// <summary>
		/// The box's Pressed state is stored, so the next run picks up the new setting.
		/// </summary>
		private void onSearchByValueCheckBox_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
        Options.Instance.ByValue = searchByValueCheckBox.Pressed;
    }

		private void onSearchByColorCheckBox_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
			Options.Instance.ByColor = searchByColorCheckBox.Pressed;
		}

		private void onSelectByColorRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
			// Dispatches on the clicked control's id: each menu button passes its SelectMetod to
			// doSelectByColor, and any other id, such as the group's Select button, runs the
			// version without arguments.
			switch (control.Id) {
				case "TabIxnenexTools_GroupSearch_MenuSelect_ButtonSelectSameValue":
					doSelectByColor(SelectMetod.Value);
					break;
				case "TabIxnenexTools_GroupSearch_MenuSelect_ButtonSelectSameFontColor":
					doSelectByColor(SelectMetod.FontColor);
					break;
				case "TabIxnenexTools_GroupSearch_MenuSelect_ButtonSelectSameBackground":
					doSelectByColor(SelectMetod.Background);
					break;
				default:
					doSelectByColor();
					break;
			}
		}
	}
}
