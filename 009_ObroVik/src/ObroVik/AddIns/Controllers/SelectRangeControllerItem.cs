using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// One range editor of a form: the text it holds is checked against the address rules of the
	/// options, and the range it names is kept in SelectedRange.
	/// </summary>
	public class SelectRangeControllerItem : Component
	{
		private Control rangeEditor, headerEditor;
		private bool updating;

		public SelectRangeControllerItem() { }
		public SelectRangeControllerItem(IContainer container) : this() { if (container != null) container.Add(this); }

		[Browsable(false)] public SelectRangeController ParentController { get; internal set; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public SelectRangeAddressOptions AddressOptions { get; } = new SelectRangeAddressOptions();
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public SelectRangeAddressOptions ExternalSheetAddressOptions { get; } = new SelectRangeAddressOptions { External = true };
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public SelectRangeAddressOptions ExternalAddressOptions { get; } = new SelectRangeAddressOptions { External = true, ShowBookName = true };
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public SelectRangeOptions SelectOptions { get; } = new SelectRangeOptions();
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public SelectRangeValidateOptions ValidateOptions { get; } = new SelectRangeValidateOptions();

		public bool IsInitial { get; set; }
		public bool SelectRangeIfDialogCancelled { get; set; }
		public bool SelectRangeOnFocus { get; set; }
		public bool ShowButtonsOnlyFocused { get; set; }
		public bool ShowExpandRangeButton { get; set; }
		public bool ShowSelectRangeButton { get; set; }
		public bool ValidateOnTextChanged { get; set; } = true;
		public SpriteSet SelectRangeImageSprite { get; set; }
		public string SelectRangeTooltip { get; set; }
		public string ExpandRangeTooltip { get; set; }

		/// <summary>The range the editor names; empty when its text names none.</summary>
		[Browsable(false)] public RangeWrapper SelectedRange { get; internal set; } = new RangeWrapper();
		[Browsable(false)] public SelectRangeContentType SelectedType { get; private set; }
		[Browsable(false)] public bool Valid { get; private set; }
		[Browsable(false)] public string Text { get { return rangeEditor != null ? rangeEditor.Text : SelectedRange.FullAddress; } }

		/// <summary>The text box that shows the address.</summary>
		public Control RangeEditor
		{
			get { return rangeEditor; }
			set
			{
				if (rangeEditor != null) { rangeEditor.TextChanged -= OnEditorTextChanged; rangeEditor.Enter -= OnEditorEnter; }
				rangeEditor = value;
				if (rangeEditor != null) { rangeEditor.TextChanged += OnEditorTextChanged; rangeEditor.Enter += OnEditorEnter; }
			}
		}

		/// <summary>The check box that tells whether the range has a header row (CheckBoxHeaderRows: how many).</summary>
		public Control HeaderEditor
		{
			get { return headerEditor; }
			set
			{
				if (headerEditor is CheckBox) ((CheckBox)headerEditor).CheckedChanged -= OnHeaderChanged;
				headerEditor = value;
				if (headerEditor is CheckBox) ((CheckBox)headerEditor).CheckedChanged += OnHeaderChanged;
				OnHeaderChanged(this, EventArgs.Empty);
			}
		}

		public bool HasHeader { get { return HeaderRowsCount > 0; } }

		int HeaderRowsCount
		{
			get
			{
				var rows = headerEditor as AdxControls.CheckBoxHeaderRows;
				if (rows != null) return rows.Checked ? Math.Max(1, rows.RowsCount) : 0;
				var check = headerEditor as CheckBox;
				return check != null ? (check.Checked ? 1 : 0) : SelectedRange.HeaderRowsCount;
			}
		}

		void OnHeaderChanged(object sender, EventArgs e)
		{
			if (headerEditor == null) return;
			SelectedRange.HeaderRowsCount = HeaderRowsCount;
			// The controller hears of it once the item holds a range (a wizard hooks its handlers up before it has one).
			if (ParentController != null && !SelectedRange.IsEmpty()) ParentController.OnHeaderRowsCountChanged(new HeaderRowsCountChangedEventArgs(SelectedRange.HeaderRowsCount, this));
		}

		void OnEditorTextChanged(object sender, EventArgs e)
		{
			if (!updating && ValidateOnTextChanged) ApplyText(rangeEditor.Text, true);
		}

		void OnEditorEnter(object sender, EventArgs e)
		{
			if (SelectRangeOnFocus && Valid && SelectedType == SelectRangeContentType.Range) SelectedRange.Select(false);
		}

		/// <summary>
		/// The address rules: an empty text is no range; a whole number or a date counts when the
		/// validate options allow them; otherwise the text must name a range of an open workbook, in one
		/// area unless multiple areas are allowed, one cell / one column when asked, on the active sheet or
		/// workbook when asked.
		/// </summary>
		public SelectRangeContentType Validate(string text, out Excel.Range range)
		{
			range = null;
			text = (text ?? string.Empty).Trim();
			if (text.Length == 0) return SelectRangeContentType.None;
			int number;
			if (ValidateOptions.AllowIntegers && int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number))
				return number <= ValidateOptions.MaxIntegerValue ? SelectRangeContentType.Integer : SelectRangeContentType.None;
			DateTime date;
			if (ValidateOptions.AllowDates && !Regex.IsMatch(text, "[A-Za-z]{1,3}[0-9]") && DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
				return date >= ValidateOptions.MinDate && date <= ValidateOptions.MaxDate ? SelectRangeContentType.Date : SelectRangeContentType.None;
			if (ValidateOptions.AllowFunctions && text.StartsWith("="))
			{
				Match m = Regex.Match(text, @"^=\s*([A-Za-z][\w.]*)\s*\(");
				if (m.Success && (ValidateOptions.AllowedFunctions.Length == 0 || Array.Exists(ValidateOptions.AllowedFunctions, f => string.Equals(f, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))))
					return SelectRangeContentType.Function;
			}
			range = RangeWrapper.GetRangeByAddress(text);
			if (range == null) return SelectRangeContentType.None;
			if (!SelectOptions.AllowMultiareas && range.Areas.Count > 1) return SelectRangeContentType.None;
			if (SelectOptions.OneCell && adxRangeUtils.AllAreasCellCount(range) > 1) return SelectRangeContentType.None;
			foreach (Excel.Range area in range.Areas)
				if ((SelectOptions.OneColumn && area.Columns.Count > 1) || (SelectOptions.TwoColumns && area.Columns.Count != 2))
					return SelectRangeContentType.None;
			Excel._Worksheet sheet = (Excel._Worksheet)range.Worksheet;
			Excel._Application app = adxExcelUtils.Application.excelApp;
			if (SelectOptions.OnlyCurrentWorkbook && ((Excel._Workbook)sheet.Parent).Name != app.ActiveWorkbook.Name) return SelectRangeContentType.None;
			if (SelectOptions.OnlyCurrentSheet && !adxRangeUtils.IsInSameWorksheet(range, app.ActiveCell)) return SelectRangeContentType.None;
			return SelectRangeContentType.Range;
		}

		/// <summary>Takes a typed text: checks it, keeps its range and raises the controller's events.</summary>
		bool ApplyText(string text, bool raiseEvents)
		{
			string oldAddress = SelectedRange.FullAddress;
			Excel.Range range;
			SelectRangeContentType type = Validate(text, out range);
			string newAddress = range == null ? string.Empty : RangeWrapper.GetRangeAddress(range);
			if (raiseEvents && ParentController != null && newAddress != oldAddress
				&& !ParentController.OnAddressChanging(new AddressChangingEventArgs(oldAddress, newAddress, this)))
				return false;
			SelectedType = type;
			Valid = type != SelectRangeContentType.None;
			SelectedRange.Set(range);
			SelectedRange.HeaderRowsCount = HeaderRowsCount;
			if (rangeEditor is AdxControls.TextBox)
				((AdxControls.TextBox)rangeEditor).ErrorMode = Valid || string.IsNullOrWhiteSpace(text) ? AdxControls.TextBoxErrorMode.None : AdxControls.TextBoxErrorMode.Highlight;
			if (ParentController != null)
			{
				ParentController.OnAfterValidate(this);
				if (raiseEvents && newAddress != oldAddress) ParentController.OnAddressChanged(new AddressChangedEventArgs(oldAddress, newAddress, this));
			}
			return Valid;
		}

		void ShowText(string text)
		{
			if (rangeEditor == null) return;
			updating = true;
			try { rangeEditor.Text = text; }
			finally { updating = false; }
		}

		/// <summary>The address as this item writes it: without the sheet on the active sheet, with the book when in another workbook.</summary>
		public string FormatAddress(Excel.Range range)
		{
			var wrapper = new RangeWrapper(range, false);
			Excel._Application app = adxExcelUtils.Application.excelApp;
			SelectRangeAddressOptions options = wrapper.BookName != app.ActiveWorkbook.Name ? ExternalAddressOptions
				: adxRangeUtils.IsInSameWorksheet(range, app.ActiveCell) ? AddressOptions : ExternalSheetAddressOptions;
			return wrapper.GetAddress(options);
		}

		public void SetText(string text, bool raiseEvents)
		{
			ShowText(text);
			ApplyText(text, raiseEvents);
		}

		public bool SetRange(Excel.Range range, bool raiseEvents)
		{
			if (range != null && SelectOptions.AutoExpand && adxRangeUtils.IsSingleCellRange(range)) range = adxRangeUtils.ExpandRange(range, true);
			string text = range == null ? string.Empty : FormatAddress(range);
			ShowText(text);
			return ApplyText(text, raiseEvents);
		}

		public bool SetAddress(string address, bool select, bool raiseEvents, bool crop = false)
		{
			Excel.Range range = RangeWrapper.GetRangeByAddress(address);
			if (range == null) { SetText(address, raiseEvents); return false; }
			bool valid = SetRange(range, raiseEvents);
			if (crop) Crop();
			if (select && valid) SelectedRange.Select(false);
			return valid;
		}

		/// <summary>Takes the range again from the selection, under the current options (one column, crop to used data).</summary>
		public void Reset() { ResetFromSelection(); }
		/// <summary>Takes the address (without one, the table around the active cell) as a typed address: the controller hears of it.</summary>
		public void Reset(string address) { if (address == null) SetRange(ExcelAutoSelect.GetTableRange(), true); else SetAddress(address, false, true, false); }

		public void ResetFromSelection()
		{
			Excel.Range selection = adxRangeUtils.GetSelectionRange();
			if (selection != null && SelectOptions.CropUsedDataRange && !adxRangeUtils.IsSingleCellRange(selection))
				selection = adxRangeUtils.GetUsedDataRange(selection, false) ?? (SelectOptions.NullNotIntersectedUsedRange ? null : selection);
			SetRange(selection, true);
		}

		public bool IsEmptyRange()
		{
			Excel.Range range = GetRange();
			return range == null || adxRangeUtils.IsEmptyValuesRange(range);
		}

		/// <summary>Cuts the range down to the used range of its sheet.</summary>
		public void Crop()
		{
			Excel.Range range = SelectedRange.GetRange();
			if (range == null) return;
			Excel.Range used = adxRangeUtils.GetUsedDataRange(range, false);
			if (used != null) SetRange(used, true);
		}

		public void Expand()
		{
			Excel.Range range = SelectedRange.GetRange();
			if (range == null) return;
			SetRange(SelectOptions.ExpandIntoSheetUsedRange ? ((Excel._Worksheet)range.Worksheet).UsedRange : adxRangeUtils.ExpandRange(range, true), true);
		}

		public Excel.Range GetRange() { return Valid ? SelectedRange.GetRange(SelectOptions) : null; }
		public Excel.Range GetDataRange() { return Valid ? SelectedRange.GetDataRange(SelectOptions) : null; }
		public Excel.Range GetHeaderRange() { return Valid ? SelectedRange.GetHeaderRange() : null; }
		public System.Collections.Generic.List<ColumnData> GetColumnsData() { return SelectedRange.GetColumnsData(true, SelectOptions); }

		public void SetFocusAsync()
		{
			if (rangeEditor == null || !rangeEditor.IsHandleCreated) return;
			rangeEditor.BeginInvoke(new Action(() => rangeEditor.Focus()));
		}
	}
}
