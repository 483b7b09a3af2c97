using System;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    /// <summary>
    /// The rest of the wizard: its state, the values read from the editors and the formula of the
    /// active tab, written to the target cell by Insert.
    /// </summary>
    public partial class xutMainForm
    {
        private adxRegistry reg = new adxRegistry();
        private Operation activeOperation = Operation.Add;
        private AdxControls.TextBox parentEdit;
        private AdxControls.Button dropButton;
        private AdxControls.CalendarPopupPanel calendarPopupPanel;
        private ToolStripDropDown calendarDropPopup;
        private ToolStripControlHost calendarPopupHost;
        private bool popupOpened, raiseSelectedDateChanged, itsMe, currentReturnAsChecked;
        private DateTime popupClosedTime = DateTime.MinValue;
        private object oldValue;
        private Control activeEdit;
        private readonly string workAddress;

        internal string CurrentSheetName { get; set; }
        internal string CurrentBookName { get; set; }
        /// <summary>The formula the wizard built for the active tab.</summary>
        internal string ResultFormula { get; private set; }

        public xutMainForm(string workAddress, object formula, object format, bool isParsable)
        {
            this.workAddress = workAddress;
            // A parsed formula keeps the data it filled in; otherwise the three data sets start
            // fresh.
            if (!isParsable) { CalcData.Init(); DiffData.Init(); AgeData.Init(); }
            InitializeComponent();
            // A new age ends today, as the Today option shows.
            if (!isParsable && this.radioButtonToday.Checked) AgeData.Date2 = new CellData(Consts.FUNC_TODAY);
            CalcData.DateFormat = Consts.ShortDateFormat;
            this.checkBoxAddTextLabels.Checked = reg.diffAddTextCheck;
            this.checkBoxNegativeResult.Checked = reg.diffNegativeResultCheck;
            this.checkBoxShowZeroDiff.Checked = reg.diffShowZeroCheck;
            this.checkBoxCommonPluralLabels.Checked = reg.diffCommonPluralLabels;
            this.checkBoxAddTextAge.Checked = reg.ageAddTextCheck;
            this.checkBoxShowZeroAge.Checked = reg.ageShowZeroCheck;
            this.checkBoxCommonPluralLabelsAge.Checked = reg.ageCommonPluralLabels;
            // With init set, the combos take their saved indexes instead of the current selection.
            fillComboBox(checkBoxAddTextLabels.Checked, checkBoxNegativeResult.Checked, checkBoxShowZeroDiff.Checked, checkBoxCommonPluralLabels.Checked, true);
            fillComboBoxAge(checkBoxAddTextAge.Checked, checkBoxShowZeroAge.Checked, checkBoxCommonPluralLabelsAge.Checked, true);
            setTimeFieldsState(reg.calcShowTimeFields);
            int tab = reg.activeTabIndex;
            // The parsed operation picks the tab: Add 0, Subtract 1, Age 3, anything else 2
            // (difference).
            if (isParsable)
                tab = Parse.StartOperation == Parse.Operations.Subtract ? 1 : Parse.StartOperation == Parse.Operations.Age ? 3
                    : Parse.StartOperation == Parse.Operations.Add ? 0 : 2;
            // Clamped, so a stored index of 7 opens tab 3 and -1 opens tab 0.
            this.mainTabControl.ActiveTabIndex = Math.Max(0, Math.Min(tab, 3));
            setFormPropsByActiveTab(false);
            // Hooked last, so setting the boxes, combos and tab above does not fire their
            // handlers.
            hookEvents();
        }

        /// <summary>The controls' events go to the form's handlers (InitializeComponent hooks only the dialog, controller and form events).</summary>
        private void hookEvents()
        {
            this.mainTabControl.TabChanged += onMainTabControl_TabChanged;
            this.radioButtonToday.CheckedChanged += onRadioButtonToday_CheckedChanged;
            this.radioButtonSpecific.CheckedChanged += onRadioButtonSpecific_CheckedChanged;
            this.checkBoxAddTextLabels.CheckedChanged += onCheckBoxAddTextLabels_CheckedChanged;
            this.checkBoxNegativeResult.CheckedChanged += onCheckBoxNegativeResult_CheckedChanged;
            this.checkBoxShowZeroDiff.CheckedChanged += onCheckBoxShowZeroDiff_CheckedChanged;
            this.checkBoxCommonPluralLabels.CheckedChanged += checkBoxCommonPluralLabels_CheckedChanged;
            this.checkBoxAddTextAge.CheckedChanged += onCheckBoxAddTextAge_CheckedChanged;
            this.checkBoxShowZeroAge.CheckedChanged += onCheckBoxShowZeroAge_CheckedChanged;
            this.checkBoxCommonPluralLabelsAge.CheckedChanged += checkBoxCommonPluralLabelsAge_CheckedChanged;
            this.comboBoxDifference.SelectedIndexChanged += onComboBoxDifference_SelectedIndexChanged;
            this.comboBoxDifference.KeyUp += onComboBoxDifference_KeyUp;
            this.comboBoxAge.SelectedIndexChanged += onComboBoxAge_SelectedIndexChanged;
            this.comboBoxAge.KeyUp += onComboBoxAge_KeyUp;
            this.showTimeLinkLabel.LinkClicked += onShowTimeLinkLabel_LinkClicked;
            this.showTimeLinkLabel.KeyUp += onShowTimeLinkLabel_KeyUp;
            this.hideTimeLinkLabel.LinkClicked += onHideTimeLinkLabel_LinkClicked;
            this.hideTimeLinkLabel.KeyUp += onHideTimeLinkLabel_KeyUp;
            this.textBoxResult.MouseClick += onTextBoxResult_MouseClick;
            this.textBoxResult.MouseUp += onTextBoxResult_MouseUp;
            this.copyMenuItem.Click += onCopyMenuItem_Click;
            this.copyAllMenuItem.Click += onCopyAllMenuItem_Click;
            this.copyResultMenuItem.Click += onCopyResultMenuItem_Click;
            // All date buttons share one click handler.
            foreach (AdxControls.Button b in new[] { buttonDateTime, buttonDate1, buttonDate2, buttonDateOfBirth, buttonSpecificDate })
                b.Click += onButtonDateTime_Click;
            // The range editor shares the date editors' focus handlers.
            foreach (Control box in new Control[] { textBoxSelectRange, textBoxDate1, textBoxDate2, textBoxDateOfBirth, textBoxSpecific })
            {
                box.GotFocus += onTextBoxWithDate_GotFocus;
                box.Leave += onTextBoxWithDate_Leave;
            }
        }

        internal void UpdateSheetAndWorkbook()
        {
            CalcData.BookName = CurrentBookName;
            CalcData.SheetName = CurrentSheetName;
        }

        private Control getFocusControl()
        {
            // Walks nested containers down to the innermost focused control, falling back to
            // activeEdit when the form has none.
            Control c = this.ActiveControl;
            while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null)
                c = ((ContainerControl)c).ActiveControl;
            return c ?? activeEdit;
        }

        private SelectRangeControllerItem getSrcItemFromEditor(Control editor)
        {
            // Null when the editor belongs to no item.
            foreach (SelectRangeControllerItem item in this.selectRangeController.Items)
                if (item.RangeEditor == editor) return item;
            return null;
        }

        private ValueDataType getDataType(SelectRangeControllerItem item)
        {
            if (item == srcItemSpecificDate) return ValueDataType.SpecificDate;
            if (item == srcItemYears) return ValueDataType.Years;
            if (item == srcItemMonths) return ValueDataType.Months;
            if (item == srcItemWeeks) return ValueDataType.Weeks;
            if (item == srcItemDays) return ValueDataType.Days;
            if (item == srcItemHours) return ValueDataType.Hours;
            if (item == srcItemMinutes) return ValueDataType.Minutes;
            if (item == srcItemSeconds) return ValueDataType.Seconds;
            if (item == srcItemDate1) return ValueDataType.Date1;
            if (item == srcItemDate2) return ValueDataType.Date2;
            if (item == srcItemDateOfBirth) return ValueDataType.DateOfBirth;
            // Any item not listed above, such as the range item, counts as Range.
            return ValueDataType.Range;
        }

        /// <summary>
        /// Stores one editor's value: a cell address (its value read from the sheet) or a typed
        /// value; the specific date of the Age tab is the second date of the age.
        /// </summary>
        private void setValue(SelectRangeControllerItem item, string address, string value)
        {
            if (item == null) return;
            // An empty address means a typed value; otherwise the value is read from the cell at
            // that address.
            CellData data = string.IsNullOrEmpty(address)
                ? new CellData(value)
                : new CellData(true, address, Tools.ValueByRange(item, address), Tools.GetAdresDataFromRange(address));
            ValueDataType type = getDataType(item);
            // The specific date feeds only the age data, never CalcData.
            if (type == ValueDataType.SpecificDate) { AgeData.Date2 = data; return; }
            CalcData.Set(type, data);
            // The dates and the range are shared with the difference and age data.
            if (type == ValueDataType.Date1 || type == ValueDataType.Date2 || type == ValueDataType.DateOfBirth || type == ValueDataType.Range)
            {
                DiffData.Set(type, data);
                AgeData.Set(type, data);
            }
        }

        private void setValueFromEditor(SelectRangeControllerItem item)
        {
            string text = item.RangeEditor == null ? string.Empty : item.RangeEditor.Text.Trim();
            if (item.Valid && item.SelectedType == SelectRangeContentType.Range)
                setValue(item, item.SelectedRange.FullAddress, string.Empty);
            else if (text.Length == 0)
                setValue(item, string.Empty, getDataType(item) <= ValueDataType.Seconds && getDataType(item) >= ValueDataType.Years ? "0" : "-1");
            else
            {
                Excel.Range range;
                // Text the editor rejects is stored as "#VALUE!".
                setValue(item, string.Empty, item.Validate(text, out range) != SelectRangeContentType.None ? text : "#VALUE!");
            }
        }

        /// <summary>Reads the editors of the active tab again.</summary>
        private void calculate()
        {
            UpdateSheetAndWorkbook();
            foreach (SelectRangeControllerItem item in this.selectRangeController.Items)
            {
                ValueDataType type = getDataType(item);
                // Only the active tab's editors are read. On Age the specific date counts only
                // while Specific is chosen, so with Today the stored second date is kept.
                bool onTab = activeOperation == Operation.Difference ? type == ValueDataType.Date1 || type == ValueDataType.Date2
                    : activeOperation == Operation.Age ? type == ValueDataType.DateOfBirth || (type == ValueDataType.SpecificDate && this.radioButtonSpecific.Checked)
                    : type == ValueDataType.Range || (type >= ValueDataType.Years && type <= ValueDataType.Seconds);
                if (onTab)
                    setValueFromEditor(item);
            }
        }

        private void doCalculate(SelectRangeControllerItem item)
        {
            if (item != null) setValueFromEditor(item);
            writeFormula();
        }

        /// <summary>Builds the formula of the active tab and shows it in the result box.</summary>
        private void writeFormula()
        {
            string formula = string.Empty;
            switch (activeOperation)
            {
                case Operation.Add:
                case Operation.Subtract:
                    // Add and Subtract share CalcData; only the sign differs.
                    CalcData.Sign = activeOperation == Operation.Add ? "+" : "-";
                    if (!CalcData.IsInCorrect) formula = CalcData.Formula();
                    break;
                case Operation.Difference:
                    // No format chosen (index -1) or incorrect data leaves the formula empty.
                    if (!DiffData.IsInCorrect && comboBoxDifference.SelectedIndex >= 0)
                        formula = "=" + DiffData.Formula(comboBoxDifference.SelectedIndex, checkBoxShowZeroDiff.Checked, checkBoxExcludeYears.Checked,
                            checkBoxExcludeMonths.Checked, checkBoxNegativeResult.Checked, checkBoxAddTextLabels.Checked, false, true);
                    break;
                case Operation.Age:
                    // A birth date of "-1" comes from an empty editor and gives no formula.
                    if (!Tools.IsIncorrect(AgeData.Date1) && AgeData.Date1.Value != "-1" && comboBoxAge.SelectedIndex >= 0)
                        formula = "=" + AgeData.Formula(comboBoxAge.SelectedIndex, checkBoxShowZeroAge.Checked, checkBoxAddTextAge.Checked);
                    break;
            }
            // An empty formula is what Insert takes as incorrect data.
            ResultFormula = formula;
            this.textBoxResult.Text = formula;
        }

        private void fillComboBox(bool addText, bool negative, bool showZero, bool commonPlural, bool init)
        {
            // Refills keep the current choice; an index out of range, including -1, falls back to
            // 0.
            int index = init ? reg.diffDifferenceInComboIndex : comboBoxDifference.SelectedIndex;
            DiffDataItems.CommonPluralLabels = commonPlural;
            comboBoxDifference.Items.Clear();
            foreach (DiffDataItems.EnumFormats f in DiffDataItems.Formats)
                comboBoxDifference.Items.Add(new FormulaItems(DiffDataItems.StringEnum.GetStringValue(f), DiffDataItems.StringEnum.GetStringValue(f)));
            comboBoxDifference.SelectedIndex = index >= 0 && index < comboBoxDifference.Items.Count ? index : 0;
        }

        private void fillComboBoxAge(bool addText, bool showZero, bool commonPlural, bool init)
        {
            int index = init ? reg.ageComboIndex : comboBoxAge.SelectedIndex;
            AgeDataItems.CommonPluralLabels = commonPlural;
            comboBoxAge.Items.Clear();
            foreach (AgeDataItems.EnumFormats f in AgeDataItems.Formats)
                comboBoxAge.Items.Add(new FormulaItems(AgeDataItems.StringEnum.GetStringValue(f), AgeDataItems.StringEnum.GetStringValue(f)));
            comboBoxAge.SelectedIndex = index >= 0 && index < comboBoxAge.Items.Count ? index : 0;
        }

        private void setCheckByComboValue(int index)
        {
            reg.diffDifferenceInComboIndex = index;
        }

        /// <summary>Tabs: 0 add, 1 subtract, 2 difference, 3 age; each shows its own panel.</summary>
        private void setFormPropsByActiveTab(bool focus)
        {
            int tab = this.mainTabControl.ActiveTabIndex;
            // Any other index is Add.
            activeOperation = tab == 1 ? Operation.Subtract : tab == 2 ? Operation.Difference : tab == 3 ? Operation.Age : Operation.Add;
            reg.activeTabIndex = tab;
            // Add and Subtract share one panel.
            this.panelCalculate.Visible = tab < 2;
            this.panelDifference.Visible = tab == 2;
            this.panelAge.Visible = tab == 3;
            setReturnAsCheckbox();
            // The editors are read again before the formula is built, since each tab reads
            // different ones.
            calculate();
            writeFormula();
        }

        private void setTimeFieldsState(bool show)
        {
            this.textBoxHours.Visible = this.textBoxMinutes.Visible = this.textBoxSeconds.Visible = show;
            this.showTimeLinkLabel.Visible = !show;
            this.hideTimeLinkLabel.Visible = show;
        }

        private void onSelectRangeController_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            doCalculate(e.Item);
        }

        private void onSelectRangeController_AfterValidate(object sender, ValidateEventArgs e)
        {
            doCalculate(e.Item);
        }

        /// <summary>Insert: the formula goes into the target cell and the form closes with OK.</summary>
        internal void onButtonInsert_Click(object sender, EventArgs e)
        {
            // Reads the editors again instead of trusting the formula last shown.
            calculate();
            writeFormula();
            if (string.IsNullOrEmpty(ResultFormula))
            {
                Messages.ShowWarning(null, Localization.messages.msgIncorrectData, Localization.strings.ProductNameShort);
                return;
            }
            Excel.Range cell = adxRangeUtils.GetRangeByAddressLocal(workAddress);
            cell.Formula = ResultFormula;
            // Only add and subtract set a format: time gives "h:mm:ss", date and time gives the
            // short date format plus " h:mm".
            if (activeOperation == Operation.Add || activeOperation == Operation.Subtract)
                cell.NumberFormat = CurrentFormat == DateTimeFormat.Time ? "h:mm:ss" : CurrentFormat == DateTimeFormat.DateTime ? CalcData.DateFormat + " h:mm" : CalcData.DateFormat;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void on_Shown(object sender, EventArgs e)
        {
            this.srcItemRange.SetFocusAsync();
        }

        private void on_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The calendar popup is closed with the form.
            closePopup();
        }
    }
}
