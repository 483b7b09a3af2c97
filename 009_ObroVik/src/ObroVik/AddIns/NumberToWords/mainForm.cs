/*
 * Turns a picked number cell into spelled-out words in the top-left cell of the Excel selection,
 * with a live preview in the dialog. The constructor fills the option combos and loads saved
 * settings. Every range pick or option change rebuilds the shared context and runs fillFormula in
 * preview mode. OK runs execute: it checks the license state, validates the pick and saves
 * settings. It then either writes a call to the spelling worksheet function into the target cell
 * or writes that call's evaluated result, with Excel calculation set to manual during the write.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using AddIns.Templates.Statistic;
using AdxHelper;
using ObroVik.AddIns.NumberToWords.Localization;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.AdxControls;
using System.Drawing;
using System.Collections.Generic;

namespace ObroVik.AddIns.NumberToWords {
	   
	[System.Runtime.InteropServices.ComVisible(false)]
	public class mainForm : FloatingForm {
		/// <summary>
		/// Per-run snapshot of the dialog's choices. The param fields start at defaults and are
		/// overwritten only by ParseSelectionFormula, one per argument position of a parsed call.
		/// </summary>
		private class ExecutionContext
		{
			public RangeWrapper Selection;
			public RangeWrapper ValueCell;
			public CurrencyOptions Currency;
			public LetterCaseOptions LetterCase;
			public DecimalOptions Decimal;
			public bool IncludeZeroCents;
			public bool InsertAsFormula;
			public bool IsError;
			public string selectionFormula = string.Empty;
			public string param0_address = string.Empty;
			public string param1_currency = "USD";
			public int param2_letterCaseOption = 3;
			public int param3_decimalOption = 1;
			public bool param4_includeZerroCents = false;
		}

		#region Variables
		/// <summary>
		/// Settings store created in registryLoad, so registryLoad must run before registrySave or
		/// any other use of Reg; the constructor does this.
		/// </summary>
		private adxRegistry Reg;
		/// <summary>
		/// Backing field for destinationCell.
		/// </summary>
		private object _destCell = null;
		/// <summary>
		/// Stays false until the first range pick. Until then the option handlers only refresh
		/// control states, so no preview runs while the constructor is still setting combo indexes
		/// and no value cell exists.
		/// </summary>
		private bool wasInitialized = false;
		
		/// <summary>
		/// Built lazily by GetCurrentContext and reused for the form's lifetime; its Selection is
		/// captured only when it is first created.
		/// </summary>
		private ExecutionContext context = null;

		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
		private AdxControls.Panel panelMain;
		private AdxControls.TextBox textBoxRange;
		private AdxControls.CheckBox checkBoxInsertAsFormula;
		private AdxControls.Label labelSelectRange;
		private AdxControls.LineSeparator lineTop;
		private AdxControls.LineSeparator lineCenter;
		private AdxControls.Label labelDirection;
		private AdxControls.ComboBox comboBoxDecimalOptions;
		private AdxControls.Label labelDecimalOptions;
		private AdxControls.ComboBox comboBoxLetterCase;
		private AdxControls.Label labelLetterCase;
		private AdxControls.ComboBox comboBoxCurrency;
		internal SelectRangeController selectRangeController;
		private SelectRangeControllerItem selectRangeControllerItem;
		private AdxControls.Label labelFormulaResult;
		private AdxControls.LineSeparator calcLineSeparatorBottomRight;
		private AdxControls.RichTextBox textBoxResult;
		private AdxControls.LineSeparator calcLineSeparatorBottomLeft;
		private AdxControls.CheckBox checkBoxIncludeZeroCents;
		private AdxControls.Label labelCalculatedRange;
		private AdxControls.Label labelResultTo;

		/// <summary>
		/// Assigning a new value first releases the COM object held before, so this property owns
		/// whatever is stored in it.
		/// </summary>
		private object destinationCell
		{
			get { return _destCell; }
			set
			{
				if (_destCell != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(_destCell);
				}

				_destCell = value;
			}
		}
		
		/// <summary>
		/// Host application of the add-in cast to Excel's application; yields null if the host is
		/// not Excel.
		/// </summary>
		internal Microsoft.Office.Interop.Excel._Application ExcelApp {
			get { return AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application; }
		}
		#endregion

		/// <summary>
		/// The order matters here: applyLanguage must fill the combo items before registryLoad sets
		/// their SelectedIndex from saved values.
		/// </summary>
		internal mainForm()
		{
			InitializeComponent();

			textBoxResult.Text = "";
			textBoxResult.Font = StyleSet.Instance.Label.GetFont(ControlState.Normal, DPI);
			textBoxResult.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			textBoxResult.ForeColor = Consts.TextColor;
			
			SetBlack(textBoxResult);
			
			this.SelectionManager.Enabled = true;
			this.EnableDock = false;
			this.Flat = false;
			this.ShowInTaskbar = true;
			
			mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
			
			this.applyLanguage();
			// Called directly while wasInitialized is false, so it only syncs the enabled state of
			// the zero-cents checkbox.
			on_CheckBoxDirection_SelectedIndexChanged(comboBoxCurrency, null);
			this.registryLoad();
			UpdateControls();

			//Enable Escape key to cancell the dialog
			this.CancelButton = this.mainTemplate.ButtonCancel;
			this.AcceptButton = this.mainTemplate.ButtonOK;

			this.mainTemplate.BottomPanel.AdxHelpClick += on_MainTemplate_AdxHelpClick;
			ObroVik.AddIns.Common.DPIUtils.DecreaseFontSize4XP(this);
		}
		
		/// <summary>
		/// This and the following colour properties are computed on each read; their setters
		/// discard the value.
		/// </summary>
		public static System.Drawing.Color BlackTextColor
		{
			get { return System.Drawing.Color.FromArgb(50, 50, 50); }
			set { }
		}
		
		public static System.Drawing.Color ErrorTextColor
		{
			get { return System.Drawing.Color.FromArgb(0xF35847); }
			set { }
		}
		
		public static System.Drawing.Color TextColor
		{
			get { return System.Drawing.Color.FromArgb(0x6D6D6D); }
			set { }
		}
		
		public static System.Drawing.Color FuncTextColor
		{
			get { return System.Drawing.Color.FromArgb(0x6EB065); }
			set { }
		}
		
		/// <summary>
		/// Recolours only the first line of the rich text box; empty text is skipped because Lines
		/// would have no first entry.
		/// </summary>
		public static void SetBlack(AdxControls.RichTextBox rtb)
		{
			if (rtb.Text.Length > 0)
			{
				int first = rtb.Lines[0].Length;
				rtb.Select(0, first);
				rtb.SelectionColor = mainForm.BlackTextColor;
				rtb.DeselectAll();
			}
		}
		
		public static void SetRed(AdxControls.RichTextBox rtb)
		{
			if (rtb.Text.Length > 0)
			{
				int first = rtb.Lines[0].Length;
				rtb.Select(0, first);
				rtb.SelectionColor = mainForm.ErrorTextColor;
				rtb.DeselectAll();
			}
		}

		#region Task Methods
		/// <summary>
		/// Index defaults 1 and 3 match the decimal and letter-case defaults in ExecutionContext;
		/// registryLoad may later replace them with saved indexes.
		/// </summary>
		private void applyLanguage()
		{
			this.Text = Localization.strings.ProductNameShort;
			this.Name = Localization.strings.ProductNameShort;

			this.mainTemplate.TextOkButton = ui.ButtonOK;
			this.checkBoxInsertAsFormula.Text = ui.checkBoxInsertAsFormula;
			this.checkBoxIncludeZeroCents.Text = ui.checkBoxIncludeZeroCents;
			this.labelSelectRange.Text = ui.LabelSelectRange;
			this.labelLetterCase.Text = ui.labelLetterCase;
			this.labelDecimalOptions.Text = ui.labelDecimalOptions;
			this.labelDirection.Text = ui.labelCurrency;
			this.comboBoxCurrency.Items.AddRange(CurrencyOptions.parameters);
			this.comboBoxDecimalOptions.Items.AddRange(DecimalOptions.parameters);
			this.comboBoxDecimalOptions.SelectedIndex = 1;
			this.comboBoxLetterCase.Items.AddRange(LetterCaseOptions.parameters);
			this.comboBoxLetterCase.SelectedIndex = 3;
			this.selectRangeControllerItem.SelectRangeTooltip = ui.SelectRangeToolTip;
		}
		
		/// <summary>
		/// Persists the current combo indexes, both checkboxes and the form position, so the next
		/// dialog opens with the same choices.
		/// </summary>
		private void registrySave() {
			Reg.currencyIndex	   = comboBoxCurrency.SelectedIndex;
			Reg.letterCaseIndex	   = comboBoxLetterCase.SelectedIndex;
			Reg.letterDecimalIndex = comboBoxDecimalOptions.SelectedIndex;
			Reg.IncludeZerroCents  = checkBoxIncludeZeroCents.Checked;
			Reg.InsertAsFormula    = checkBoxInsertAsFormula.Checked;
			//Save the form location
			Reg.mainFormLocationX = this.Location.X;
			Reg.mainFormLocationY = this.Location.Y;
		}

		private void registryLoad() {
			Reg = new adxRegistry();
			comboBoxCurrency.SelectedIndex		   = Reg.currencyIndex;
			comboBoxLetterCase.SelectedIndex	   = Reg.letterCaseIndex;
			comboBoxDecimalOptions.SelectedIndex   = Reg.letterDecimalIndex;
			checkBoxIncludeZeroCents.Checked	   = Reg.IncludeZerroCents;
			checkBoxInsertAsFormula.Checked 	   = Reg.InsertAsFormula;
		}

		/// <summary>
		/// Runs on OK. The steps are: license check, range validation, settings save, context
		/// rebuild, an optional one-time notice, then the write to the target cell.
		/// </summary>
		private void execute() {
			using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null))
			{
				// Without activation and with no trial days left, a warning is shown and nothing
				// is written.
				if (!threadInfo.ActivatedVersion && !(threadInfo.TrialDays > 0))
				{
					Messages.ShowWarning(AddinImages.number_to_words_all_16_64, Templates.Localization.messages.TrialExpired, Localization.strings.ProductNameShort);
					return;
				}
			}

			RangeWrapper selectionRangeWrapper = selectRangeControllerItem.SelectedRange;
			Microsoft.Office.Interop.Excel.Range tempRange = selectionRangeWrapper != null ? selectionRangeWrapper.GetRange() : null;

			if (tempRange == null)
			{
				Messages.ShowWarning(AddinImages.number_to_words_all_16_64, Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShort);
				// DialogResult None keeps the dialog open so the user can pick another range.
				DialogResult = DialogResult.None;
				return;
			}
			// This range was only a probe for validity, so it is released at once.
			System.Runtime.InteropServices.Marshal.ReleaseComObject(tempRange);
			tempRange = null;

			// Settings are saved before the write, so the choices persist even if the write later
			// throws.
			registrySave();
			GetCurrentContext();

			// The formula notice appears until the user ticks its do-not-show option; that choice
			// is stored back into the settings.
			if (context.InsertAsFormula && !Reg.InsertAsFormulaWarningSkippedByUser)
			{
				bool skipWarn = Reg.InsertAsFormulaWarningSkippedByUser;
				Messages.ShowInformation(AddinImages.number_to_words_all_16_64, messages.msgResultIsCustomUDF1, Localization.strings.ProductNameShort, MessageBoxButtons.OK, Templates.Localization.ui.DoNotShowThisMessageAgain, ref skipWarn, "");
				Reg.InsertAsFormulaWarningSkippedByUser = skipWarn;
			}

			tempRange = context.Selection.GetRange();
			if (tempRange != null)
			{
				if (context.Selection != null)
				{
					selectRangeController.Enabled = false;

					// Calculation is switched to manual during the write. The finally block
					// restores the previous mode, re-enables range picking, reselects the target
					// and sets DialogResult to OK even when fillFormula throws; the exception
					// still propagates.
					XlCalculation oldCalculationMode = ExcelApp.Calculation;
					ExcelApp.Calculation = XlCalculation.xlCalculationManual;
					try
					{
						fillFormula(context, false);
					}
					finally
					{
						selectRangeController.Enabled = true;

						context.Selection.Select(false);
						ExcelApp.Calculation = oldCalculationMode;
						adxExcelUtils.ReleaseMemory();

						DialogResult = DialogResult.OK;
					}
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(tempRange);
			}
		}
		
		/// <summary>
		/// Returns the shared context after refreshing it from the form. The target cell is fixed
		/// on the first call as the top-left cell of Excel's selection: a selection of B2:D5 gives
		/// B2. Each call resets the error flag and parsed formula, re-reads the value cell as the
		/// top-left cell of the picked range and copies the current option choices.
		/// </summary>
		private ExecutionContext GetCurrentContext()
		{
			if (context == null)
			{
				context = new ExecutionContext();
				
				Microsoft.Office.Interop.Excel.Range tempRange = ((adxExcelUtils.Application.excelApp.Selection) as Range);
				Microsoft.Office.Interop.Excel.Range rangeCell = ObroVik.AddIns.XL.adxRangeUtils.GetCells(tempRange, 1, 1);
				context.Selection = new RangeWrapper(rangeCell, false);

				System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeCell);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(tempRange);

				// Shows the target address in quotes, for example "B2", next to the "result will
				// be placed to" caption.
				labelCalculatedRange.Text = String.Format("\"{0}\"", context.Selection.LocalAddress);
			}
			
			context.IsError = false;
			context.selectionFormula = string.Empty;
			
			Microsoft.Office.Interop.Excel.Range tempValueCellRange = selectRangeControllerItem.SelectedRange.GetRange();
			Microsoft.Office.Interop.Excel.Range rangeValueCell = ObroVik.AddIns.XL.adxRangeUtils.GetCells(tempValueCellRange, 1, 1);
			context.ValueCell = new RangeWrapper(rangeValueCell, false);
			
			System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeValueCell);
			System.Runtime.InteropServices.Marshal.ReleaseComObject(tempValueCellRange);

			context.Currency	  = comboBoxCurrency.Items[comboBoxCurrency.SelectedIndex] as CurrencyOptions;
			context.LetterCase	  = comboBoxLetterCase.Items[comboBoxLetterCase.SelectedIndex] as LetterCaseOptions;
			context.Decimal		  = comboBoxDecimalOptions.Items[comboBoxDecimalOptions.SelectedIndex] as DecimalOptions;
			// Zero cents are requested only when a currency other than the first list entry is
			// chosen and the box is ticked.
			context.IncludeZeroCents = checkBoxIncludeZeroCentsEnabled && checkBoxIncludeZeroCents.Checked;
			context.InsertAsFormula	 = checkBoxInsertAsFormula.Checked;

			return context;
		}
		
		/// <summary>
		/// Reads an existing call to the spelling function back into the dialog. The function name
		/// is matched case-insensitively. The first regex captures the text between the first
		/// opening and the last closing parenthesis. The second splits that text on commas but
		/// keeps a nested call such as ROUND(A1,2) as one argument. For NAME(A1,"USD",3,1,FALSE),
		/// the arguments are A1, "USD", 3, 1 and FALSE; positions past the fifth are ignored.
		/// </summary>
		private void ParseSelectionFormula(string formula) 
		{
			if(formula.ToUpper().Contains(ui.numberToWordsFuncName.ToUpper()))
			{
				this.context.selectionFormula = formula;

				Regex strRegex = new Regex(@"\b[^()]+\((.*)\)$");
				Match alphaMatch = strRegex.Match(this.context.selectionFormula);
				String parametersString = alphaMatch.Groups[1].Value;

				Regex tmpParameters = new Regex(@"([^,]+\(.+?\))|([^,]+)");
				MatchCollection matches = tmpParameters.Matches(parametersString);
				foreach (var m in matches)
				{
					adxUtils.WriteLine("@@@Param: " + m, null);
				}


				for (int i = 0; i < matches.Count; i++)
				{
					Match m = matches[i];
					switch (i)
					{
						case 0:
							this.context.param0_address = Convert.ToString(m);
							continue;
						case 1:
							// The currency argument is evaluated by Excel, so the quoted literal
							// "USD" becomes the plain text USD.
							this.context.param1_currency = Convert.ToString(mainForm.Evaluate(m.ToString()));
							continue;
						case 2:
							try
							{
								this.context.param2_letterCaseOption = Convert.ToInt32(m);
							}
							catch
							{
								// If direct conversion of the match throws, the argument text is
								// evaluated by Excel and that result is converted instead.
								this.context.param2_letterCaseOption = Convert.ToInt32(mainForm.Evaluate(m.ToString()));
							}
							continue;
						case 3:
							try
							{
								this.context.param3_decimalOption = Convert.ToInt32(m);
							}
							catch
							{
								this.context.param3_decimalOption = Convert.ToInt32(mainForm.Evaluate(m.ToString()));
							}
							continue;
						case 4:
							// The flag is true only when the evaluated argument reads TRUE in any
							// letter case.
							this.context.param4_includeZerroCents = (Convert.ToString(mainForm.Evaluate(m.ToString())).ToUpper() == "TRUE" ? 1 : 0) == 1;
							continue;
						default:
							continue;
					}
				}

				// Pushes the parsed values into the controls, then re-points the range picker at
				// the parsed address and reselects the target cell.
				this.comboBoxCurrency.Text = this.context.param1_currency;
				this.comboBoxLetterCase.SelectedIndex = this.context.param2_letterCaseOption;
				this.comboBoxDecimalOptions.SelectedIndex = this.context.param3_decimalOption;
				this.selectRangeControllerItem.SetAddress(this.context.param0_address, false, true, false);
				this.context.Selection.Select(false);
			}
		}
		
		private bool createBackup(Microsoft.Office.Interop.Excel.Range range, ref string backupSheetName)
		{
			return true;
		}

		/// <summary>
		/// Evaluates a formula string through Excel and returns text. Any exception from the
		/// evaluation yields "#VALUE!". A Range result yields its Value2 as a string, and the range
		/// is released. Any other result goes through CheckEvaluateResultError.
		/// </summary>
		public static string Evaluate(string formula)
		{
			string f = formula;
			object tmpResult = null;
			try
			{
				tmpResult = adxExcelUtils.Evaluate(f);
			}
			catch (System.Exception)
			{
				return "#VALUE!";
			}

			if (tmpResult is Microsoft.Office.Interop.Excel.Range)
			{
				string s = System.Convert.ToString((tmpResult as Microsoft.Office.Interop.Excel.Range).Value2);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(tmpResult);
				return s;
			}
			else if (tmpResult is int && System.Convert.ToInt32(tmpResult) == -2146826273)
			{
				return CheckEvaluateResultError(tmpResult);
			}
			tmpResult.ToString();

			return CheckEvaluateResultError(tmpResult);
		}

		/// <summary>
		/// Maps the two integer error codes tested here to "#NUM!" and "#VALUE!". Any other value,
		/// integer or not, is returned via ToString.
		/// </summary>
		public static string CheckEvaluateResultError(object tmpResult)
		{
			string val;
			if (tmpResult is int)
			{
				if (System.Convert.ToInt32(tmpResult) == -2146826252)
				{
					val = "#NUM!";
				}
				else if (System.Convert.ToInt32(tmpResult) == -2146826273)
				{
					val = "#VALUE!";
				}
				else
				{
					val = tmpResult.ToString();
				}
			}
			else
			{
				val = tmpResult.ToString();
			}
			return val;
		}

		/// <summary>
		/// Builds the function call that points at the value cell, relative to the target cell, in
		/// both R1C1 and A1 notation. In preview mode it only shows the evaluated result. Otherwise
		/// it writes either the formula itself or its evaluated value into the target cell. On any
		/// failure it marks the context as an error, logs the exception and rethrows.
		/// </summary>
		private void fillFormula(ExecutionContext context, bool preview)
		{
			try
			{
				SetRed(textBoxResult);
				if (context != null)
				{
					if (context.Currency.Text == "NONE")
					{
						// With the NONE currency the zero-cents argument is forced to FALSE,
						// whatever the checkbox shows.
						context.IncludeZeroCents = false;
					}

					Microsoft.Office.Interop.Excel.Range srcRange = context.Selection.GetRange();
					Microsoft.Office.Interop.Excel.Range valueCellRange = context.ValueCell.GetRange();
					// Both addresses are computed against srcRange, with absoluteness taken from
					// the picker's AddressOptions.
					string rangeAddressR1C1 = ObroVik.AddIns.XL.adxRangeUtils.AddressR1C1(valueCellRange, this.selectRangeControllerItem.AddressOptions.Absolute, this.selectRangeControllerItem.AddressOptions.Absolute, false, srcRange);
					string rangeAddressA1 = ObroVik.AddIns.XL.adxRangeUtils.AddressA1(valueCellRange, this.selectRangeControllerItem.AddressOptions.Absolute, this.selectRangeControllerItem.AddressOptions.Absolute, false, srcRange);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(valueCellRange);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(srcRange);

					string formulaR1C1 = buildFormula(context, rangeAddressR1C1);
					string formulaA1 = buildFormula(context, rangeAddressA1);
                    
					// A non-empty test formula from the settings replaces only the R1C1 text.
					// A1-style evaluation still uses the built formula.
					if (Reg.testformula.Length > 0)
					{
						formulaR1C1 = Reg.testformula;
					}

					if (!string.IsNullOrEmpty(formulaR1C1))
					{
						if (preview)
						{
							// The formula is evaluated in the notation that matches the workbook's
							// current reference style.
							if (adxExcelUtils.Application.excelApp.ReferenceStyle == XlReferenceStyle.xlA1)
							{
								object tmpResult = ObroVik.AddIns.XL.adxExcelUtils.Evaluate(formulaA1);
								textBoxResult.Text = ObroVik.AddIns.NumberToWords.SpellerConsts.CheckEvaluateResultError(tmpResult);
							}
							else
							{

								object tmpResult = ObroVik.AddIns.XL.adxExcelUtils.Evaluate(formulaR1C1);
								textBoxResult.Text = ObroVik.AddIns.NumberToWords.SpellerConsts.CheckEvaluateResultError(tmpResult);
							}
						}
						else if (context.InsertAsFormula)
						{
							AddinManager.Logger.AddMessage("Ixnenex.formulaR1C1=" + formulaR1C1);
							adxUtils.WriteLine("@@@Ixnenex.formulaR1C1=" + formulaR1C1, null);
							srcRange = context.Selection.GetRange();
							// The number format is reset to General before the formula is written
							// into the target cell.
							srcRange.NumberFormat = "General";
							srcRange.FormulaR1C1 = "=" + formulaR1C1;
							System.Runtime.InteropServices.Marshal.ReleaseComObject(srcRange);
						}
						else
						{
							AddinManager.Logger.AddMessage("Ixnenex.Evaluate=" + formulaA1);
							adxUtils.WriteLine("@@@Ixnenex.Evaluate=" + formulaA1, null);
							object tmpResult = null;
							if (adxExcelUtils.Application.excelApp.ReferenceStyle == XlReferenceStyle.xlA1)
							{
								tmpResult = ObroVik.AddIns.XL.adxExcelUtils.Evaluate(formulaA1);
								textBoxResult.Text = ObroVik.AddIns.NumberToWords.SpellerConsts.CheckEvaluateResultError(tmpResult);
							}
							else
							{
								tmpResult = ObroVik.AddIns.XL.adxExcelUtils.Evaluate(formulaR1C1);
								textBoxResult.Text = ObroVik.AddIns.NumberToWords.SpellerConsts.CheckEvaluateResultError(tmpResult);
							}

							srcRange = context.Selection.GetRange();
							// The raw evaluation result is written as the cell value, so the cell
							// holds plain text rather than a formula.
							srcRange.Value2 = tmpResult;
							System.Runtime.InteropServices.Marshal.ReleaseComObject(srcRange);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				SetRed(textBoxResult);
				context.IsError = true;
				Logger.Instance.AddException("xlMergeCellsWizard.mainForm.mergeCells", ex);
				throw ex;
			}
		}
		
		/// <summary>
		/// Produces NAME(address,"currency",letterCase,decimal,flag), where NAME is the localized
		/// function name. For value cell B4, currency EUR, VbaIndex values 3 and 1 and zero cents
		/// on, the result is NAME(B4,"EUR",3,1,TRUE). The currency text is inserted between quotes
		/// unchanged.
		/// </summary>
		private string buildFormula(ExecutionContext context, string rangeAddress)
		{
			string currencyValue = context.Currency.Text;
			
			return String.Format(ui.numberToWordsFuncName + "({0},\"{1}\",{2},{3},{4})", 
													 rangeAddress,
													 currencyValue, 
													 context.LetterCase.VbaIndex,
													 context.Decimal.VbaIndex,
													 context.IncludeZeroCents.ToString().ToUpper());
		}
		#endregion
		
		#region Form Events
		/// <summary>
		/// OK is enabled only for an activated copy or one with trial days left; execute repeats
		/// the same check.
		/// </summary>
		private void on_FormLoad(object sender, System.EventArgs e) {
			using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null))
			{
				mainTemplate.EnableOkButton = threadInfo.ActivatedVersion || (threadInfo.TrialDays > 0);
			}
		}

		private void on_FormShown(object sender, System.EventArgs e) {
			mainTemplate.ButtonOK.Focus();
			// Runs the license check in warning mode once the dialog is visible.
			new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.WarningMode, DisplayModeParameters.Instance, true);
		}

		/// <summary>
		/// On cancel, the controller restores the range that was selected before the dialog opened.
		/// </summary>
		private void on_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			if (this.DialogResult == DialogResult.Cancel) {
				this.selectRangeController.RestoreStartRange();
			}
		}
		
		/// <summary>
		/// Rescales the controls for the new DPI; layout is suspended around this and always
		/// resumed.
		/// </summary>
		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			base.OnDPIChanged(dpi, dpiFactor);
			
			try
			{
				base.SuspendLayout();

				this.ResetDPI(dpi, dpiFactor, true, false);

				this.changeImages();
			}
			finally
			{
				base.ResumeLayout();
			}
		}

		/// <summary>
		/// Reapplies the label font to the result box for the form's DPI.
		/// </summary>
		private void changeImages()
		{
			var dpi = this.DPI > 0 ? this.DPI : ObroVik.AddIns.Common.DPIUtils.DPI;

			if (this.textBoxResult != null)
			{
				this.textBoxResult.Font = StyleSet.Instance.Label.GetFont(ControlState.Normal, DPI);
			}
		}

		private void on_ButtonOK_Click(object sender, System.EventArgs e) {
			ObroVik.AddIns.Common.CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.NumberToWords);
			this.execute();
		}
		
		private void on_ButtonCancel_Click(object sender, System.EventArgs e) {
			this.Close();
		}
		
		private void on_FormClosing(object sender, FormClosingEventArgs  e) {
		}
		
		/// <summary>
		/// Wired to the currency combo. Before the first range pick it only updates control states;
		/// after that it also rebuilds the context and refreshes the preview.
		/// </summary>
		private void on_CheckBoxDirection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (wasInitialized)
			{
				this.GetCurrentContext();
				this.fillFormula(context, true);
				UpdateControls();
			}
			else
			{
				UpdateControls();
			}
		}

		/// <summary>
		/// True for any currency other than the first list entry.
		/// </summary>
		private bool checkBoxIncludeZeroCentsEnabled
		{
			get { return comboBoxCurrency.SelectedIndex > 0; }
		}

		private void UpdateControls()
		{
			checkBoxIncludeZeroCents.Enabled = checkBoxIncludeZeroCentsEnabled;
		}

		private void on_MainTemplate_AdxHelpClick(object sender, System.EventArgs e)
		{
			adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, string.Empty);
		}

		/// <summary>
		/// Runs on every range pick and marks the form as initialized. The context is built before
		/// SetNumberFormatCurrency, because that method writes context.Currency. Changing the combo
		/// index there also fires the currency handler, which previews again.
		/// </summary>
		private void on_SelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
		{
			wasInitialized = true;
			this.GetCurrentContext();
			this.SetNumberFormatCurrency(e);
			this.fillFormula(context, true);
			UpdateControls();
		}

		/// <summary>
		/// Derives a currency option from the picked cell's number format. The option's VbaIndex is
		/// used as the combo position. Any exception leaves the current currency unchanged, and the
		/// range is released in every case.
		/// </summary>
		private void SetNumberFormatCurrency(AddressChangedEventArgs e)
		{
			Microsoft.Office.Interop.Excel.Range currentRange = e.Item.GetRange();
			try
			{
				var curOpt = CurrencyOptions.GetCurrencyOption(ObroVik.AddIns.NumberToWords.Speller.getCurrencyByNumberFormat(currentRange.NumberFormat.ToString(), String.Empty));
				if (curOpt != null)
				{
					context.Currency = curOpt;
					comboBoxCurrency.SelectedIndex = curOpt.VbaIndex;
				}
			}
			catch
			{
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(currentRange);
			}
		}

		/// <summary>
		/// Refreshes the preview after a letter-case change, but only once a range has been picked.
		/// </summary>
		private void comboBoxLetterCase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (wasInitialized)
			{
				this.GetCurrentContext();
				this.fillFormula(context, true);
			}
		}

		/// <summary>
		/// Same as the letter-case handler, for the decimal option.
		/// </summary>
		private void comboBoxDecimalOptions_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (wasInitialized)
			{
				this.GetCurrentContext();
				this.fillFormula(context, true);
			}
		}

		/// <summary>
		/// Same as the letter-case handler, for the zero-cents checkbox.
		/// </summary>
		private void checkBoxIncludeZeroCents_CheckedChanged(object sender, EventArgs e)
		{
			if (wasInitialized)
			{
				this.GetCurrentContext();
				this.fillFormula(context, true);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes the designer container, which also owns the range controller and its item.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring. The range picker allows one cell in one column and
		/// validates as the text changes. The combo and checkbox change events it wires up feed the
		/// preview handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
			this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
			this.panelMain = new AdxControls.Panel();
			this.comboBoxDecimalOptions = new AdxControls.ComboBox();
			this.labelDecimalOptions = new AdxControls.Label();
			this.comboBoxLetterCase = new AdxControls.ComboBox();
			this.labelDirection = new AdxControls.Label();
			this.labelLetterCase = new AdxControls.Label();
			this.comboBoxCurrency = new AdxControls.ComboBox();
			this.lineCenter = new AdxControls.LineSeparator();
			this.lineTop = new AdxControls.LineSeparator();
			this.labelSelectRange = new AdxControls.Label();
			this.textBoxRange = new AdxControls.TextBox();
			this.checkBoxInsertAsFormula = new AdxControls.CheckBox();
			this.textBoxResult = new AdxControls.RichTextBox();
			this.calcLineSeparatorBottomLeft = new AdxControls.LineSeparator();
			this.calcLineSeparatorBottomRight = new AdxControls.LineSeparator();
			this.labelFormulaResult = new AdxControls.Label();
			this.checkBoxIncludeZeroCents = new AdxControls.CheckBox();
			this.labelResultTo = new AdxControls.Label();
			this.labelCalculatedRange = new AdxControls.Label();
			this.selectRangeController = new SelectRangeController(this.components);
			this.selectRangeControllerItem = new SelectRangeControllerItem(this.components);
			this.mainTemplate.InnerPanel.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTemplate
			// 
			this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
			this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
			this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 357);
			this.mainTemplate.BottomPanel.Name = "panelControl";
			this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
			this.mainTemplate.BottomPanel.ShowAboutButton = true;
			this.mainTemplate.BottomPanel.ShowActivateButton = true;
			this.mainTemplate.BottomPanel.ShowBarMenu = true;
			this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
			this.mainTemplate.BottomPanel.ShowF1Button = true;
			this.mainTemplate.BottomPanel.ShowHelpButton = true;
			this.mainTemplate.BottomPanel.ShowHomeButton = false;
			this.mainTemplate.BottomPanel.ShowLogoButton = false;
			this.mainTemplate.BottomPanel.ShowNoticeButton = false;
			this.mainTemplate.BottomPanel.ShowOptionsButton = false;
			this.mainTemplate.BottomPanel.ShowSupportButton = true;
			this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(374, 51);
			this.mainTemplate.BottomPanel.TabIndex = 5;
			this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
			this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.EnableOkButton = true;
			this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
			this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(4);
			this.mainTemplate.InnerPanel.Name = "Panel";
			this.mainTemplate.InnerPanel.PanelType = AdxControls.PanelType.Inner;
			this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(374, 357);
			this.mainTemplate.InnerPanel.TabIndex = 14;
			this.mainTemplate.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.Margin = new System.Windows.Forms.Padding(4);
			this.mainTemplate.Name = "mainTemplate";
			this.mainTemplate.ShowAboutButton = true;
			this.mainTemplate.ShowActivateButton = true;
			this.mainTemplate.ShowBarMenu = true;
			this.mainTemplate.ShowCancelButton = true;
			this.mainTemplate.ShowHelpButton = true;
			this.mainTemplate.ShowLogoButton = false;
			this.mainTemplate.ShowNoticeButton = false;
			this.mainTemplate.ShowOptionsButton = false;
			this.mainTemplate.ShowSupportButton = true;
			this.mainTemplate.Size = new System.Drawing.Size(374, 408);
			this.mainTemplate.TabIndex = 0;
			this.mainTemplate.Tag = "https://www.vendor.example/purchase/index.php?r1=purchase&r2=mcw&r3=nag";
			this.mainTemplate.TextOkButton = "Spell";
			this.mainTemplate.ThreadInfoProperties = null;
			this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_ButtonOK_Click);
			this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_ButtonCancel_Click);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.comboBoxDecimalOptions);
			this.panelMain.Controls.Add(this.labelDecimalOptions);
			this.panelMain.Controls.Add(this.comboBoxLetterCase);
			this.panelMain.Controls.Add(this.labelDirection);
			this.panelMain.Controls.Add(this.labelLetterCase);
			this.panelMain.Controls.Add(this.comboBoxCurrency);
			this.panelMain.Controls.Add(this.lineCenter);
			this.panelMain.Controls.Add(this.lineTop);
			this.panelMain.Controls.Add(this.labelSelectRange);
			this.panelMain.Controls.Add(this.textBoxRange);
			this.panelMain.Controls.Add(this.checkBoxInsertAsFormula);
			this.panelMain.Controls.Add(this.textBoxResult);
			this.panelMain.Controls.Add(this.calcLineSeparatorBottomLeft);
			this.panelMain.Controls.Add(this.calcLineSeparatorBottomRight);
			this.panelMain.Controls.Add(this.labelFormulaResult);
			this.panelMain.Controls.Add(this.checkBoxIncludeZeroCents);
			this.panelMain.Controls.Add(this.labelResultTo);
			this.panelMain.Controls.Add(this.labelCalculatedRange);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Margin = new System.Windows.Forms.Padding(0);
			this.panelMain.Name = "panelMain";
			this.panelMain.PanelType = AdxControls.PanelType.Main;
			this.panelMain.Size = new System.Drawing.Size(374, 357);
			this.panelMain.TabIndex = 2;
			// 
			// comboBoxDecimalOptions
			// 
			this.comboBoxDecimalOptions.AllowOnlyNumbers = false;
			this.comboBoxDecimalOptions.AllowPopupWhenTextChanged = true;
			this.comboBoxDecimalOptions.AutoResetErrorMode = true;
			this.comboBoxDecimalOptions.DescriptionWidthPercent = 65;
			this.comboBoxDecimalOptions.ErrorMode = AdxControls.TextBoxErrorMode.None;
			this.comboBoxDecimalOptions.IsDropDown = true;
			this.comboBoxDecimalOptions.IsSymbolsTyping = false;
			this.comboBoxDecimalOptions.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxDecimalOptions.Items")));
			this.comboBoxDecimalOptions.Location = new System.Drawing.Point(133, 161);
			this.comboBoxDecimalOptions.MaxLength = 32767;
			this.comboBoxDecimalOptions.MaxPopupItemsCount = 10;
			this.comboBoxDecimalOptions.Name = "comboBoxDecimalOptions";
			this.comboBoxDecimalOptions.PasswordChar = '\0';
			this.comboBoxDecimalOptions.Placeholder = null;
			this.comboBoxDecimalOptions.SelectedIndex = -1;
			this.comboBoxDecimalOptions.ShowDropButton = true;
			this.comboBoxDecimalOptions.Size = new System.Drawing.Size(224, 24);
			this.comboBoxDecimalOptions.TabIndex = 2;
			this.comboBoxDecimalOptions.UseDefaultStyle = true;
			this.comboBoxDecimalOptions.Value = "";
			this.comboBoxDecimalOptions.SelectedIndexChanged += new System.EventHandler(this.comboBoxDecimalOptions_SelectedIndexChanged);
			// 
			// labelDecimalOptions
			// 
			this.labelDecimalOptions.AutoSize = true;
			this.labelDecimalOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelDecimalOptions.LabelType = AdxControls.LabelType.Normal;
			this.labelDecimalOptions.Location = new System.Drawing.Point(18, 165);
			this.labelDecimalOptions.Name = "labelDecimalOptions";
			this.labelDecimalOptions.Size = new System.Drawing.Size(89, 15);
			this.labelDecimalOptions.TabIndex = 154;
			this.labelDecimalOptions.Text = "Decimal options:";
			// 
			// comboBoxLetterCase
			// 
			this.comboBoxLetterCase.AllowOnlyNumbers = false;
			this.comboBoxLetterCase.AllowPopupWhenTextChanged = true;
			this.comboBoxLetterCase.AutoResetErrorMode = true;
			this.comboBoxLetterCase.DescriptionWidthPercent = 65;
			this.comboBoxLetterCase.ErrorMode = AdxControls.TextBoxErrorMode.None;
			this.comboBoxLetterCase.IsDropDown = true;
			this.comboBoxLetterCase.IsSymbolsTyping = false;
			this.comboBoxLetterCase.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxLetterCase.Items")));
			this.comboBoxLetterCase.Location = new System.Drawing.Point(133, 125);
			this.comboBoxLetterCase.MaxLength = 32767;
			this.comboBoxLetterCase.MaxPopupItemsCount = 10;
			this.comboBoxLetterCase.Name = "comboBoxLetterCase";
			this.comboBoxLetterCase.PasswordChar = '\0';
			this.comboBoxLetterCase.Placeholder = null;
			this.comboBoxLetterCase.SelectedIndex = -1;
			this.comboBoxLetterCase.ShowDropButton = true;
			this.comboBoxLetterCase.Size = new System.Drawing.Size(224, 24);
			this.comboBoxLetterCase.TabIndex = 3;
			this.comboBoxLetterCase.UseDefaultStyle = true;
			this.comboBoxLetterCase.Value = "";
			this.comboBoxLetterCase.SelectedIndexChanged += new System.EventHandler(this.comboBoxLetterCase_SelectedIndexChanged);
			// 
			// labelDirection
			// 
			this.labelDirection.AutoSize = true;
			this.labelDirection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelDirection.LabelType = AdxControls.LabelType.Normal;
			this.labelDirection.Location = new System.Drawing.Point(18, 93);
			this.labelDirection.Name = "labelDirection";
			this.labelDirection.Size = new System.Drawing.Size(51, 15);
			this.labelDirection.TabIndex = 152;
			this.labelDirection.Text = "Currency:";
			// 
			// labelLetterCase
			// 
			this.labelLetterCase.AutoSize = true;
			this.labelLetterCase.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelLetterCase.LabelType = AdxControls.LabelType.Normal;
			this.labelLetterCase.Location = new System.Drawing.Point(18, 129);
			this.labelLetterCase.Name = "labelLetterCase";
			this.labelLetterCase.Size = new System.Drawing.Size(61, 15);
			this.labelLetterCase.TabIndex = 153;
			this.labelLetterCase.Text = "Letter Case:";
			// 
			// comboBoxCurrency
			// 
			this.comboBoxCurrency.AllowOnlyNumbers = false;
			this.comboBoxCurrency.AllowPopupWhenTextChanged = true;
			this.comboBoxCurrency.AutoResetErrorMode = true;
			this.comboBoxCurrency.DescriptionWidthPercent = 65;
			this.comboBoxCurrency.ErrorMode = AdxControls.TextBoxErrorMode.None;
			this.comboBoxCurrency.IsDropDown = true;
			this.comboBoxCurrency.IsSymbolsTyping = false;
			this.comboBoxCurrency.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxCurrency.Items")));
			this.comboBoxCurrency.Location = new System.Drawing.Point(133, 89);
			this.comboBoxCurrency.MaxLength = 32767;
			this.comboBoxCurrency.MaxPopupItemsCount = 10;
			this.comboBoxCurrency.Name = "comboBoxCurrency";
			this.comboBoxCurrency.PasswordChar = '\0';
			this.comboBoxCurrency.Placeholder = null;
			this.comboBoxCurrency.SelectedIndex = -1;
			this.comboBoxCurrency.ShowDropButton = true;
			this.comboBoxCurrency.Size = new System.Drawing.Size(224, 24);
			this.comboBoxCurrency.TabIndex = 1;
			this.comboBoxCurrency.UseDefaultStyle = true;
			this.comboBoxCurrency.Value = "";
			this.comboBoxCurrency.SelectedIndexChanged += new System.EventHandler(this.on_CheckBoxDirection_SelectedIndexChanged);
			// 
			// lineCenter
			// 
			this.lineCenter.Location = new System.Drawing.Point(12, 197);
			this.lineCenter.Name = "lineCenter";
			this.lineCenter.Size = new System.Drawing.Size(350, 1);
			this.lineCenter.TabIndex = 13;
			this.lineCenter.TabStop = false;
			this.lineCenter.UseDefaultStyle = true;
			this.lineCenter.Visible = false;
			// 
			// lineTop
			// 
			this.lineTop.Location = new System.Drawing.Point(6, 72);
			this.lineTop.Name = "lineTop";
			this.lineTop.Size = new System.Drawing.Size(362, 1);
			this.lineTop.TabIndex = 12;
			this.lineTop.TabStop = false;
			this.lineTop.UseDefaultStyle = true;
			// 
			// labelSelectRange
			// 
			this.labelSelectRange.AutoSize = true;
			this.labelSelectRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectRange.LabelType = AdxControls.LabelType.Normal;
			this.labelSelectRange.Location = new System.Drawing.Point(18, 24);
			this.labelSelectRange.Name = "labelSelectRange";
			this.labelSelectRange.Size = new System.Drawing.Size(106, 15);
			this.labelSelectRange.TabIndex = 8;
			this.labelSelectRange.Text = "Select your number:";
			// 
			// textBoxRange
			// 
			this.textBoxRange.AllowOnlyNumbers = false;
			this.textBoxRange.AutoResetErrorMode = true;
			this.textBoxRange.AutoScroll = false;
			this.textBoxRange.ErrorMode = AdxControls.TextBoxErrorMode.None;
			this.textBoxRange.Location = new System.Drawing.Point(133, 20);
			this.textBoxRange.MaxLength = 32767;
			this.textBoxRange.Multiline = false;
			this.textBoxRange.Name = "textBoxRange";
			this.textBoxRange.NullValue = null;
			this.textBoxRange.PasswordChar = '\0';
			this.textBoxRange.Placeholder = null;
			this.textBoxRange.ReadOnly = false;
			this.textBoxRange.ShortcutsEnabled = true;
			this.textBoxRange.ShowButtonsOnlyFocused = false;
			this.textBoxRange.Size = new System.Drawing.Size(224, 24);
			this.textBoxRange.TabIndex = 0;
			this.textBoxRange.UseDefaultStyle = true;
			// 
			// checkBoxInsertAsFormula
			// 
			this.checkBoxInsertAsFormula.AutoSize = true;
			this.checkBoxInsertAsFormula.Location = new System.Drawing.Point(17, 233);
			this.checkBoxInsertAsFormula.Name = "checkBoxInsertAsFormula";
			this.checkBoxInsertAsFormula.Size = new System.Drawing.Size(141, 19);
			this.checkBoxInsertAsFormula.TabIndex = 4;
			this.checkBoxInsertAsFormula.Text = "Insert result as formula";
			this.checkBoxInsertAsFormula.UseDefaultStyle = true;
			// 
			// textBoxResult
			// 
			this.textBoxResult.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxResult.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxResult.Location = new System.Drawing.Point(17, 286);
			this.textBoxResult.Name = "textBoxResult";
			this.textBoxResult.ReadOnly = true;
			this.textBoxResult.Size = new System.Drawing.Size(340, 62);
			this.textBoxResult.TabIndex = 25;
			this.textBoxResult.Text = "";
			// 
			// calcLineSeparatorBottomLeft
			// 
			this.calcLineSeparatorBottomLeft.Location = new System.Drawing.Point(6, 270);
			this.calcLineSeparatorBottomLeft.Name = "calcLineSeparatorBottomLeft";
			this.calcLineSeparatorBottomLeft.Size = new System.Drawing.Size(130, 1);
			this.calcLineSeparatorBottomLeft.TabIndex = 22;
			this.calcLineSeparatorBottomLeft.TabStop = false;
			this.calcLineSeparatorBottomLeft.UseDefaultStyle = true;
			// 
			// calcLineSeparatorBottomRight
			// 
			this.calcLineSeparatorBottomRight.Location = new System.Drawing.Point(240, 270);
			this.calcLineSeparatorBottomRight.Name = "calcLineSeparatorBottomRight";
			this.calcLineSeparatorBottomRight.Size = new System.Drawing.Size(130, 1);
			this.calcLineSeparatorBottomRight.TabIndex = 24;
			this.calcLineSeparatorBottomRight.TabStop = false;
			this.calcLineSeparatorBottomRight.UseDefaultStyle = true;
			// 
			// labelFormulaResult
			// 
			this.labelFormulaResult.AutoSize = true;
			this.labelFormulaResult.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelFormulaResult.LabelType = AdxControls.LabelType.Caption;
			this.labelFormulaResult.Location = new System.Drawing.Point(152, 262);
			this.labelFormulaResult.Name = "labelFormulaResult";
			this.labelFormulaResult.Size = new System.Drawing.Size(76, 15);
			this.labelFormulaResult.TabIndex = 23;
			this.labelFormulaResult.Text = "Formula result";
			// 
			// checkBoxIncludeZeroCents
			// 
			this.checkBoxIncludeZeroCents.AutoSize = true;
			this.checkBoxIncludeZeroCents.Location = new System.Drawing.Point(17, 204);
			this.checkBoxIncludeZeroCents.Name = "checkBoxIncludeZeroCents";
			this.checkBoxIncludeZeroCents.Size = new System.Drawing.Size(116, 19);
			this.checkBoxIncludeZeroCents.TabIndex = 4;
			this.checkBoxIncludeZeroCents.Text = "Include zero cents";
			this.checkBoxIncludeZeroCents.UseDefaultStyle = true;
			this.checkBoxIncludeZeroCents.CheckedChanged += new System.EventHandler(this.checkBoxIncludeZeroCents_CheckedChanged);
			// 
			// labelResultTo
			// 
			this.labelResultTo.AutoSize = true;
			this.labelResultTo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelResultTo.LabelType = AdxControls.LabelType.Caption;
			this.labelResultTo.Location = new System.Drawing.Point(134, 49);
			this.labelResultTo.Margin = new System.Windows.Forms.Padding(0);
			this.labelResultTo.Name = "labelResultTo";
			this.labelResultTo.Size = new System.Drawing.Size(121, 15);
			this.labelResultTo.TabIndex = 191;
			this.labelResultTo.Text = "result will be placed to:";
			// 
			// labelCalculatedRange
			// 
			this.labelCalculatedRange.AutoSize = true;
			this.labelCalculatedRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelCalculatedRange.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.labelCalculatedRange.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33);
			this.labelCalculatedRange.LabelType = AdxControls.LabelType.Normal;
			this.labelCalculatedRange.Location = new System.Drawing.Point(260, 49);
			this.labelCalculatedRange.Name = "labelCalculatedRange";
			this.labelCalculatedRange.Size = new System.Drawing.Size(24, 15);
			this.labelCalculatedRange.TabIndex = 193;
			this.labelCalculatedRange.TabStop = true;
			this.labelCalculatedRange.Text = "\"A1\"";
			// 
			// selectRangeController
			// 
			this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
			this.selectRangeController.Items.Add(this.selectRangeControllerItem);
			this.selectRangeController.MessagesTitle = null;
			this.selectRangeController.ParentForm = this;
			this.selectRangeController.ItemAddressChanged += new AddressChangedEventHandler(this.on_SelectRangeController_ItemAddressChanged);
			// 
			// selectRangeControllerItem
			// 
			this.selectRangeControllerItem.AddressOptions.Absolute = false;
			this.selectRangeControllerItem.AddressOptions.External = false;
			this.selectRangeControllerItem.AddressOptions.ShowBookName = true;
			this.selectRangeControllerItem.ExternalAddressOptions.Absolute = false;
			this.selectRangeControllerItem.ExternalAddressOptions.External = true;
			this.selectRangeControllerItem.ExternalAddressOptions.ShowBookName = true;
			this.selectRangeControllerItem.ExternalSheetAddressOptions.Absolute = false;
			this.selectRangeControllerItem.ExternalSheetAddressOptions.External = true;
			this.selectRangeControllerItem.ExternalSheetAddressOptions.ShowBookName = false;
			this.selectRangeControllerItem.IsInitial = false;
			this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
			this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
			this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = false;
			this.selectRangeControllerItem.SelectOptions.AutoExpand = false;
			this.selectRangeControllerItem.SelectOptions.AutoSelect = false;
			this.selectRangeControllerItem.SelectOptions.CropAfterSelect = false;
			this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
			this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = true;
			this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
			this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
			this.selectRangeControllerItem.SelectOptions.OneCell = true;
			this.selectRangeControllerItem.SelectOptions.OneColumn = true;
			this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
			this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
			this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
			this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
			this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = true;
			this.selectRangeControllerItem.SelectRangeIfDialogCancelled = true;
			this.selectRangeControllerItem.SelectRangeOnFocus = false;
			this.selectRangeControllerItem.ShowButtonsOnlyFocused = false;
			this.selectRangeControllerItem.ShowExpandRangeButton = false;
			this.selectRangeControllerItem.ShowSelectRangeButton = true;
			this.selectRangeControllerItem.ValidateOnTextChanged = true;
			this.selectRangeControllerItem.ValidateOptions.AllowDates = false;
			this.selectRangeControllerItem.ValidateOptions.AllowedFunctions = new string[0];
			this.selectRangeControllerItem.ValidateOptions.AllowFunctions = false;
			this.selectRangeControllerItem.ValidateOptions.AllowIntegers = true;
			this.selectRangeControllerItem.ValidateOptions.Enabled = true;
			this.selectRangeControllerItem.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
			this.selectRangeControllerItem.ValidateOptions.MaxIntegerValue = int.MaxValue;
			this.selectRangeControllerItem.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
			// 
			// mainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(374, 408);
			this.Controls.Add(this.mainTemplate);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "mainForm";
			this.Text = "mainForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
			this.Load += new System.EventHandler(this.on_FormLoad);
			this.Shown += new System.EventHandler(this.on_FormShown);
			this.mainTemplate.InnerPanel.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
