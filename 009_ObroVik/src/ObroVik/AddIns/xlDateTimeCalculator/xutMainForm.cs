/*
 * Drives the interactive side of the date and time calculator's floating form: a drop-down
 * calendar for date editors, option checkboxes and format combos, tab switching, and the copy
 * menus of the result box. A click on a drop button goes through OpenPopup and openCalendar, which
 * host a CalendarPopupPanel in a ToolStripDropDown under the editor held in parentEdit. Picking a
 * date writes it into that editor, closes the drop-down and recalculates. Closing runs
 * popupClosed, which clears PopupOpened and stamps popupClosedTime; the button handler reads that
 * stamp. Option handlers store each choice in reg, then rebuild the combo lists, update the
 * return-as checkbox and call writeFormula, in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    public partial class xutMainForm : AdxHelper.FloatingForm
    {
        [System.ComponentModel.Category("Custom")]
        public event EventHandler ValueChanged;
        [System.ComponentModel.Category("Custom")]
        public event AdxControls.ValueChangingEventHandler ValueChanging;
        [System.ComponentModel.Category("Custom")]
        public event EventHandler PopupClosed;

        /// <summary>
        /// True while the calendar drop-down is shown. The setter mirrors the value onto the
        /// Pressed look of parentEdit's first button and repaints the form, so parentEdit must be
        /// set before it is assigned.
        /// </summary>
        public bool PopupOpened
        {
            get { return this.popupOpened; }
            set
            {
                // The button is read again on every assignment, so the pressed state follows
                // whichever editor parentEdit holds at that moment.
                dropButton = parentEdit.Buttons[0];
                this.popupOpened = value;

                if (dropButton != null )
                    dropButton.Pressed = this.popupOpened;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Finds the editor from focus: the focused control's Parent, cast to AdxControls.TextBox.
        /// parentEdit becomes null when that parent is not such a text box.
        /// </summary>
        public void OpenPopup()
        {
            parentEdit = this.getFocusControl().Parent as AdxControls.TextBox;
            this.OpenPopup(null);
        }

        /// <summary>
        /// The list argument is not read; the call goes straight to openCalendar, which uses the
        /// current parentEdit.
        /// </summary>
        public void OpenPopup(List<object> filteredItems)
        {
            this.openCalendar();
        }

        /// <summary>
        /// Closing the drop-down raises its Closed event, which leads to popupClosed; that handler,
        /// not this method, sets PopupOpened back to false.
        /// </summary>
        private void closePopup()
        {
            if (!PopupOpened)
                return;

            if (calendarDropPopup != null)
                { calendarDropPopup.Close(); }
        }

        // open calendar
        private void openCalendar()
        {
            // Acts as a toggle: a second call while the calendar is shown closes it instead of
            // building a new one.
            if (PopupOpened)
            {
                this.closePopup();
                return;
            }

            // Set before the panel is built so the drop button shows as pressed while the popup
            // opens.
            this.PopupOpened = true;

            calendarPopupPanel = new AdxControls.CalendarPopupPanel();
            calendarPopupPanel.DPI = DPI;
            calendarPopupPanel.DPIFactor = DPIFactor;
            calendarPopupPanel.MinDate = Consts.ExcelMinDate.AddDays(1); // workaround for VS bug. can render an error if current date = 1/1/1900
            calendarPopupPanel.MaxDate = Consts.ExcelMaxDate;
            calendarPopupPanel.Size = calendarPopupPanel.CalenderPreferredSize;
            // A picked date goes to onPopupSelectedDateChanged; a close request from the panel
            // goes to onPopupPanelNeedToClose.
            calendarPopupPanel.OnSelectedDateChanged += new EventHandler(onPopupSelectedDateChanged);
            calendarPopupPanel.OnNeedToClose += new EventHandler(onPopupPanelNeedToClose);

            calendarDropPopup = new ToolStripDropDown();
            calendarDropPopup.Closed += new ToolStripDropDownClosedEventHandler(onPopupClosed);
            calendarDropPopup.Margin = Padding.Empty;
            calendarDropPopup.Padding = Padding.Empty;
            calendarDropPopup.DropShadowEnabled = true;

            this.calendarPopupHost = new ToolStripControlHost(calendarPopupPanel);
            this.calendarPopupHost.Margin = Padding.Empty;
            this.calendarPopupHost.Padding = Padding.Empty;
            // AutoSize is off so the host keeps exactly the panel's preferred size instead of
            // resizing to its content.
            this.calendarPopupHost.AutoSize = false;
            this.calendarPopupHost.Size = calendarPopupPanel.Size;
            calendarDropPopup.Items.Add(this.calendarPopupHost);
            // Suppresses onPopupSelectedDateChanged while the initial date is assigned. If that
            // assignment raises OnSelectedDateChanged, the handler returns early instead of
            // writing the date back and closing the popup at once.
            this.raiseSelectedDateChanged = false;

            // The editor text is parsed with Consts.ExcelCulture when Tools.IsDate accepts it;
            // otherwise the calendar starts on the current date and time.
            if (Tools.IsDate(parentEdit.Text))
                { calendarPopupPanel.SelectedDate = Convert.ToDateTime(parentEdit.Text, Consts.ExcelCulture); }
            else
                { calendarPopupPanel.SelectedDate = DateTime.Now; }

            this.raiseSelectedDateChanged = true;

            calendarDropPopup.Opened += this.onCalendarDropPopup_Opened;

            // The popup is right-aligned with the editor and placed just under it. Example: an
            // editor 200 wide and a panel 250 wide give x = 200 − 250 = −50 in editor coordinates,
            // so both right edges line up.
            Point screenLoc = parentEdit.PointToScreen(new Point(parentEdit.Width - calendarPopupPanel.Size.Width, parentEdit.Height));
            calendarDropPopup.Show(screenLoc);
            calendarPopupPanel.Focus();
        }

        /// <summary>
        /// Applies the same right-aligned position again once the drop-down is shown, using the
        /// editor's current screen position.
        /// </summary>
        private void onCalendarDropPopup_Opened(object sender, EventArgs e)
        {
            calendarDropPopup.Location =
                parentEdit.PointToScreen(
                    new Point(parentEdit.Width - calendarPopupPanel.Size.Width, parentEdit.Height));
        }

        // change form fields
        private void onPopupSelectedDateChanged(object sender, EventArgs e)
        {
            // Returns early during the programmatic assignment in openCalendar, and also when no
            // panel exists.
            if (!this.raiseSelectedDateChanged) { return; }
            if (this.calendarPopupPanel == null) { return; }

            object selectedDate = this.calendarPopupPanel.SelectedDate;
            // Subscribers of ValueChanging get the previous value and the picked date, and can
            // cancel the change.
            var ev = new AdxControls.ValueChangingEventArgs(oldValue, selectedDate);
            if (this.ValueChanging != null)
                this.ValueChanging(this, ev);

            // A cancelled change returns before anything is written, and the popup stays open.
            if (ev.Cancel)
                return;

            if (ev.NewValue != selectedDate)
            {
                selectedDate = ev.NewValue;
            }

            // The picked date is written as ShortDateFormat text into the range item bound to
            // parentEdit. This happens before setValue below, which reads parentEdit.Text and so
            // gets the new formatted date.
            SelectRangeControllerItem item = getSrcItemFromEditor(parentEdit);
            if (item != null)
            {
                item.SetText(calendarPopupPanel.SelectedDate.ToString(Consts.ShortDateFormat), true);
            }
            // A date picked from the calendar marks the value as a plain date and clears any
            // start-date format that was stored earlier.
            CalcData.DateFormat = Consts.ShortDateFormat;
            CurrentFormat = DateTimeFormat.Date;

            CalcData.StartDateFormat = string.Empty;
            StartFormat = DateTimeFormat.None;

            if (this.ValueChanged != null)
                this.ValueChanged(this, EventArgs.Empty);

            // Closes with reason ItemClicked, which raises Closed and leads to popupClosed. The
            // value is then stored with an empty address and the result is recalculated.
            calendarDropPopup.Close(ToolStripDropDownCloseReason.ItemClicked);
            setValue(item, string.Empty, parentEdit.Text);
            this.doCalculate(item);
        }

        /// <summary>
        /// Closes the drop-down when the panel asks to be closed; the rest of the cleanup happens
        /// in popupClosed through the Closed event.
        /// </summary>
        private void onPopupPanelNeedToClose(object sender, EventArgs e)
        {
            if (calendarDropPopup != null)
            {
                calendarDropPopup.Close();
            }
        }

        private void onPopupClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.popupClosed();
        }

        /// <summary>
        /// The finally block runs even when a cancelled panel returns early. PopupOpened is
        /// cleared, the close time is stored and PopupClosed is raised in every case; focus goes
        /// back to the form only when the panel was not cancelled.
        /// </summary>
        private void popupClosed()
        {

            try
            {
                if (this.calendarPopupPanel.Cancelled)
                    return;

                this.Focus();
            }
            finally
            {
                this.PopupOpened = false;
                // The drop-button handler compares this time with the current time to ignore a
                // click that arrives right after the popup has closed.
                this.popupClosedTime = DateTime.Now;

                if (this.PopupClosed != null)
                    this.PopupClosed(this, EventArgs.Empty);
            }
        }

        // elements events
        private void checkBoxCommonPluralLabels_CheckedChanged(object sender, EventArgs e)
        {
            // The choice is stored in reg and pushed to DiffDataItems before fillComboBox, so the
            // rebuilt list uses the new plural-label setting.
            reg.diffCommonPluralLabels = this.checkBoxCommonPluralLabels.Checked;
            DiffDataItems.CommonPluralLabels = this.reg.diffCommonPluralLabels;
            this.fillComboBox(
                this.checkBoxAddTextLabels.Checked,
                this.checkBoxNegativeResult.Checked,
                this.checkBoxShowZeroDiff.Checked,
                this.checkBoxCommonPluralLabels.Checked,
                false);
            this.writeFormula();
        }

        private void checkBoxCommonPluralLabelsAge_CheckedChanged(object sender, EventArgs e)
        {
            // Same sequence as the Difference version, applied to the Age settings, AgeDataItems
            // and the age combo.
            reg.ageCommonPluralLabels = this.checkBoxCommonPluralLabelsAge.Checked;
            AgeDataItems.CommonPluralLabels = this.reg.ageCommonPluralLabels;
            this.fillComboBoxAge(
                this.checkBoxAddTextAge.Checked,
                this.checkBoxShowZeroAge.Checked,
                this.checkBoxCommonPluralLabelsAge.Checked,
                false);
            this.writeFormula();
        }

        /// <summary>
        /// Copies the date from the editor of the operation in activeOperation into the date
        /// editors of the other tabs. The error look of those editors is also copied: it becomes
        /// Error when the source value is "#VALUE!" and Valid otherwise.
        /// </summary>
        private void onMainTabControl_TabChanged(object sender, EventArgs e)
        {
            AdxControls.TextBoxErrorMode mode = AdxControls.TextBoxErrorMode.Error;

            switch (this.activeOperation)
            {
                case Operation.Difference:
                    mode = DiffData.Date1.Value == "#VALUE!" ? AdxControls.TextBoxErrorMode.Error : AdxControls.TextBoxErrorMode.Valid;
                    this.srcItemDateOfBirth.SetText(this.textBoxDate1.Text, true);
                    this.textBoxDateOfBirth.ErrorMode = mode;
                    this.srcItemRange.SetText(this.textBoxDate1.Text, true);
                    this.textBoxSelectRange.ErrorMode = mode;
                    break;
                case Operation.Age:
                    mode = AgeData.Date1.Value == "#VALUE!" ? AdxControls.TextBoxErrorMode.Error : AdxControls.TextBoxErrorMode.Valid;
                    this.srcItemDate1.SetText(this.textBoxDateOfBirth.Text, true);
                    this.textBoxDate1.ErrorMode = mode;
                    this.srcItemRange.SetText(this.textBoxDateOfBirth.Text, true);
                    this.textBoxSelectRange.ErrorMode = mode;
                    break;
                // Any other operation takes its date from textBoxSelectRange and checks
                // CalcData.StartDate instead.
                default:
                    mode = CalcData.StartDate.Value == "#VALUE!" ? AdxControls.TextBoxErrorMode.Error : AdxControls.TextBoxErrorMode.Valid;
                    this.srcItemDateOfBirth.SetText(this.textBoxSelectRange.Text, true);
                    this.textBoxDateOfBirth.ErrorMode = mode;
                    this.srcItemDate1.SetText(this.textBoxSelectRange.Text, true);
                    this.textBoxDate1.ErrorMode = mode;
                    break;
            }

            // The flag passed is true only when the tab change did not come from the keyboard.
            this.setFormPropsByActiveTab(!mainTabControl.KeyboardChange);
        }

        /// <summary>
        /// Clicking the drop button while the calendar is open first closes the drop-down, and
        /// popupClosed stamps popupClosedTime. A click event that comes within 100 ms of that close
        /// is treated as the same click, so the calendar is not reopened.
        /// </summary>
        private void onButtonDateTime_Click(object sender, System.EventArgs e)
        {
            //did we just close our popup?
            if ((DateTime.Now - this.popupClosedTime).TotalMilliseconds <= 100)
                return;

            if (!PopupOpened)
            {
                this.OpenPopup();
            }
            else
            {
                this.closePopup();
            }
        }

        private void onTextBoxWithDate_Leave(object sender, System.EventArgs e)
        {
            // An editor left empty gets a placeholder built from the short date format in lower
            // case. For example, a format of "MM/dd/yyyy" is shown as "mm/dd/yyyy".
            if ((sender as Control).Text == string.Empty)
            {
                (sender as AdxControls.TextBox).Placeholder = string.Format(Localization.messages.msgStartDatePalcehldr, Consts.ShortDateFormat.ToLower());
            }
        }

        private void onTextBoxWithDate_GotFocus(object sender, System.EventArgs e)
        {
            // Stores the editor that most recently got focus in activeEdit.
            this.activeEdit = sender as Control;
        }

        /// <summary>
        /// The link-label click handlers and the Space-key handlers below do the same thing: they
        /// switch the time fields on or off and store that choice in reg.calcShowTimeFields.
        /// </summary>
        private void onShowTimeLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            setTimeFieldsState(true);
            reg.calcShowTimeFields = true;
        }

        private void onHideTimeLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            setTimeFieldsState(false);
            reg.calcShowTimeFields = false;
        }

        private void onShowTimeLinkLabel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                setTimeFieldsState(true);
                reg.calcShowTimeFields = true;
            }
        }

        private void onHideTimeLinkLabel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                setTimeFieldsState(false);
                reg.calcShowTimeFields = false;
            }
        }

        /// <summary>
        /// A left click opens the result menu only when some text is selected. A right click is
        /// left to onTextBoxResult_MouseUp, which opens the menu whether or not text is selected.
        /// </summary>
        private void onTextBoxResult_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The Copy item is enabled only when text is selected, and it is updated before either
            // button is handled.
            bool enable = this.textBoxResult.SelectionLength > 0;
            this.copyMenuItem.Enabled = enable;

            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    if (!enable)
                        return;

                    this.resultContextMenu.DPI = DPI;
                    this.resultContextMenu.DPIFactor = DPIFactor;

                    // The click position is scaled with DPIUtils.GetDPISize using the form's DPI
                    // before the menu is shown at that point.
                    this.resultContextMenu.Show(sender as Control,
                        new Point(
                            ObroVik.AddIns.Common.DPIUtils.GetDPISize(e.X, DPI),
                            ObroVik.AddIns.Common.DPIUtils.GetDPISize(e.Y, DPI)));
                    break;
                case System.Windows.Forms.MouseButtons.Right:
                    break;
            }
        }

        /// <summary>
        /// Opens the result menu on right-button release; the Copy item is enabled or disabled
        /// depending on whether text is selected.
        /// </summary>
        private void onTextBoxResult_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
                return;

            bool enable = this.textBoxResult.SelectionLength > 0;
            this.copyMenuItem.Enabled = enable;
            this.resultContextMenu.DPI = DPI;
            this.resultContextMenu.DPIFactor = DPIFactor;

            this.resultContextMenu.Show(sender as Control,
                new Point(
                    ObroVik.AddIns.Common.DPIUtils.GetDPISize(e.X, DPI),
                    ObroVik.AddIns.Common.DPIUtils.GetDPISize(e.Y, DPI)));
        }

        
        private void onCheckBoxShowZeroDiff_CheckedChanged(object sender, System.EventArgs e)
        {
            // The return-as checkbox is updated before the combo is rebuilt and the formula
            // rewritten. The same order is used by the other Difference and Age option handlers.
            this.setReturnAsCheckbox();
            reg.diffShowZeroCheck = this.checkBoxShowZeroDiff.Checked;
            this.fillComboBox(
                this.checkBoxAddTextLabels.Checked,
                this.checkBoxNegativeResult.Checked,
                this.checkBoxShowZeroDiff.Checked,
                this.checkBoxCommonPluralLabels.Checked,
                false);
            this.writeFormula();
        }

        private void onCheckBoxAddTextLabels_CheckedChanged(object sender, System.EventArgs e)
        {
            setReturnAsCheckbox();
            reg.diffAddTextCheck = this.checkBoxAddTextLabels.Checked;
            this.fillComboBox(
                this.checkBoxAddTextLabels.Checked,
                this.checkBoxNegativeResult.Checked,
                this.checkBoxShowZeroDiff.Checked,
                this.checkBoxCommonPluralLabels.Checked,
                false);
            this.writeFormula();
        }

        /// <summary>
        /// Decides whether the result can be returned as a number or elapsed time. Text formats
        /// disable and clear checkBoxReturnAs; other formats enable it again and restore the user's
        /// earlier choice. Add and Subtract leave the checkbox unchanged.
        /// </summary>
        private void setReturnAsCheckbox()
        {
            if (this.activeOperation == Operation.Add || activeOperation == Operation.Subtract)
                return;

            bool isTextEnabled = false;
            bool isNumberEnabled = false;
            bool isTextInFormat = false;

            if (activeOperation == Operation.Age)
            {
                int index = comboBoxAge.SelectedIndex;
                // Reads the flags for the format chosen in the age combo; the combo index is used
                // as an index into AgeDataItems.Formats.
                isTextInFormat = AgeDataItems.StringEnum.IsTextFormat(AgeDataItems.Formats[index]);
                isNumberEnabled = AgeDataItems.StringEnum.IsNumberFormat(AgeDataItems.Formats[index]);
                isTextEnabled = AgeDataItems.StringEnum.IsElapsedTimeFormat(AgeDataItems.Formats[index]);

                // Added text labels or shown zero values make the age result text, whatever format
                // is chosen.
                if (this.checkBoxAddTextAge.Checked || this.checkBoxShowZeroAge.Checked)
                {
                    isTextEnabled = false;
                    isTextInFormat = true;
                }
            }
            else if (activeOperation == Operation.Difference)
            {
                int index = comboBoxDifference.SelectedIndex;
                // The checked format is the actual one after excluding years and months, so
                // excluding parts can change which flags apply.
                var fItem = DiffDataItems.StringEnum.GetActualFormat(
                            DiffDataItems.Formats[index], 
                            this.checkBoxExcludeYears.Checked, 
                            this.checkBoxExcludeMonths.Checked);
                isTextInFormat = DiffDataItems.StringEnum.IsTextFormat(fItem);
                isNumberEnabled = DiffDataItems.StringEnum.IsNumberFormat(fItem);
                isTextEnabled = DiffDataItems.StringEnum.IsElapsedTimeFormat(fItem);

                // Text labels always make the result text. An elapsed-time format becomes text
                // when negative results or zero values are also shown.
                if (this.checkBoxAddTextLabels.Checked || 
                    (isTextEnabled && 
                        (this.checkBoxNegativeResult.Checked || this.checkBoxShowZeroDiff.Checked)))
                {
                    isTextInFormat = true;
                }
            }

            // Elapsed-time formats change the checkbox caption to the elapsed-time text and show
            // the info tip; all other formats use the number caption.
            if (isTextEnabled)
            {
                this.infoTipReturnAs.Visible = true;
                this.checkBoxReturnAs.Text = Localization.ui.frmcbReturnAsElapsedTimeText;
            }
            else
            {
                this.infoTipReturnAs.Visible = false;
                this.checkBoxReturnAs.Text = Localization.ui.frmcbReturnAsNumberText;
            }


            if (isTextInFormat)
            {
                // The earlier state is saved only when the checkbox goes from enabled to disabled.
                // A second call while it is already disabled skips this, so currentReturnAsChecked
                // keeps the user's choice rather than the forced false.
                if (this.checkBoxReturnAs.Enabled)
                {
                    this.currentReturnAsChecked = this.checkBoxReturnAs.Checked;
                    // itsMe is true only while this method changes Checked itself.
                    this.itsMe = true;
                    this.checkBoxReturnAs.Checked = false;
                    this.itsMe = false;
                    this.checkBoxReturnAs.Enabled = false;
                }
            }
            else
            {
                // Re-enabling puts back the value saved when the checkbox was disabled.
                if (!this.checkBoxReturnAs.Enabled)
                {
                    this.checkBoxReturnAs.Enabled = true;
                    this.itsMe = true;
                    this.checkBoxReturnAs.Checked = this.currentReturnAsChecked;
                    this.itsMe = false;
                }
            }
        }

        private void onCheckBoxNegativeResult_CheckedChanged(object sender, System.EventArgs e)
        {
            this.setReturnAsCheckbox();
            reg.diffNegativeResultCheck = this.checkBoxNegativeResult.Checked;
            this.fillComboBox(
                this.checkBoxAddTextLabels.Checked,
                this.checkBoxNegativeResult.Checked,
                this.checkBoxShowZeroDiff.Checked,
                this.checkBoxCommonPluralLabels.Checked,
                false);
            this.writeFormula();
        }

        private void onComboBoxDifference_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Nothing is done while the list is empty or has no selection (index -1), for example
            // while fillComboBox is rebuilding it.
            if (this.comboBoxDifference.Items.Count == 0)
                return;
            if (comboBoxDifference.SelectedIndex == -1)
                return;

            this.setCheckByComboValue(this.comboBoxDifference.SelectedIndex);
            // The selected item's description becomes the Difference result label.
            DiffData.Result = (this.comboBoxDifference.Value as FormulaItems).Description;
            this.setReturnAsCheckbox();
            this.writeFormula();
        }

        /// <summary>
        /// Arrow keys that move the combo selection run the same refresh as a selection change.
        /// </summary>
        private void onComboBoxDifference_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up || e.KeyCode == System.Windows.Forms.Keys.Down ||
                e.KeyCode == System.Windows.Forms.Keys.Left || e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                if (this.comboBoxDifference.Items.Count == 0)
                    return;
                if (this.comboBoxDifference.SelectedIndex == -1)
                    return;

                this.setCheckByComboValue(this.comboBoxDifference.SelectedIndex);
                this.setReturnAsCheckbox();
                this.writeFormula();
            }
        }

        private void onComboBoxAge_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxAge.Items.Count == 0)
                return;
            if (this.comboBoxAge.SelectedIndex == -1)
                return;

            // The age combo index is stored in reg before the return-as checkbox and formula are
            // updated.
            this.reg.ageComboIndex = this.comboBoxAge.SelectedIndex;
            this.setReturnAsCheckbox();
            this.writeFormula();
        }

        /// <summary>
        /// Arrow-key selection in the age combo runs the same refresh and stores the index in reg
        /// as well.
        /// </summary>
        private void onComboBoxAge_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up || e.KeyCode == System.Windows.Forms.Keys.Down || 
                e.KeyCode == System.Windows.Forms.Keys.Left || e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                if (this.comboBoxAge.Items.Count == 0)
                    return;
                if (this.comboBoxAge.SelectedIndex == -1)
                    return;

                this.reg.ageComboIndex = this.comboBoxAge.SelectedIndex;
                this.setReturnAsCheckbox();
                this.writeFormula();
            }
        }

        private void onCheckBoxAddTextAge_CheckedChanged(object sender, System.EventArgs e)
        {
            this.setReturnAsCheckbox();
            reg.ageAddTextCheck = this.checkBoxAddTextAge.Checked;
            this.fillComboBoxAge(
                this.checkBoxAddTextAge.Checked,
                this.checkBoxShowZeroAge.Checked,
                this.checkBoxCommonPluralLabelsAge.Checked,
                false);
            this.writeFormula();
        }

        private void onCheckBoxShowZeroAge_CheckedChanged(object sender, System.EventArgs e)
        {
            this.setReturnAsCheckbox();
            reg.ageShowZeroCheck = this.checkBoxShowZeroAge.Checked;
            this.fillComboBoxAge(
                this.checkBoxAddTextAge.Checked,
                this.checkBoxShowZeroAge.Checked,
                this.checkBoxCommonPluralLabelsAge.Checked,
                false);
            this.writeFormula();
        }

        private void onRadioButtonToday_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the radio button being checked reacts; the one being unchecked returns here.
            if (!this.radioButtonToday.Checked)
                return;

            this.textBoxSpecific.Enabled = false;
            // Today is stored as the formula "=TODAY()" with no cell address, and the
            // specific-date editor is disabled.
            this.setValue(this.srcItemSpecificDate, string.Empty, "=TODAY()");
            
            this.calculate();
            this.writeFormula();
        }

        /// <summary>
        /// Turns the specific-date editor on and stores its value in one of four ways. Empty text
        /// uses Tools.excelMinLocalDate; invalid text keeps the text as the address and uses
        /// "#VALUE!" as the value; a selected range uses its full address with no literal value;
        /// any other valid text is used as a literal value.
        /// </summary>
        private void onRadioButtonSpecific_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.radioButtonSpecific.Checked)
                return;
            
            if (!this.textBoxSpecific.Enabled)
                this.textBoxSpecific.Enabled = true;

            if (string.IsNullOrEmpty(this.srcItemSpecificDate.RangeEditor.Text))
            {
                setValue(this.srcItemSpecificDate, string.Empty, Tools.excelMinLocalDate);
            }
            else if (!this.srcItemSpecificDate.Valid)
            {
                setValue(this.srcItemSpecificDate, this.srcItemSpecificDate.RangeEditor.Text, "#VALUE!");
            }
            else if (this.srcItemSpecificDate.SelectedType == Controllers.SelectRangeContentType.Range)
            {
                setValue(this.srcItemSpecificDate, this.srcItemSpecificDate.SelectedRange.FullAddress, string.Empty);
            }
            else
                setValue(this.srcItemSpecificDate, string.Empty, this.srcItemSpecificDate.RangeEditor.Text);

            this.calculate();
            this.writeFormula();

            // Focus is moved into the editor only when it is still empty, so the user can type a
            // date.
            if (string.IsNullOrEmpty(this.textBoxSpecific.Text))
            { this.srcItemSpecificDate.SetFocusAsync(); }
        }

        private void onCopyAllMenuItem_Click(object sender, System.EventArgs e)
        {
            string copy = this.textBoxResult.Text;
            if (string.IsNullOrEmpty(copy))
                return;

            // Only the first character is tested: a result that starts with "=" is the formula,
            // and the last character is dropped when copied. An empty result copies nothing.
            if (copy.Substring(0, 1) == "=")
            {
                System.Windows.Forms.Clipboard.SetText(copy.Substring(0, copy.Length - 1));
            }
            else
            {
                // Only the first "\n" gets a "\r" before it. For example, "2 days\nto go" becomes
                // "2 days\r\nto go", while any later line breaks stay as they are.
                int i = copy.IndexOf("\n");
                if (i != -1)
                    copy = copy.Insert(i, "\r");

                System.Windows.Forms.Clipboard.SetText(copy);
            }
        }

        private void onCopyResultMenuItem_Click(object sender, System.EventArgs e)
        {
            string copy = this.textBoxResult.Text;
            if (string.IsNullOrEmpty(copy))
                return;

            // A formula result is copied without its first and last characters. For example,
            // "=ABCD" copies "ABCD" minus its last character, which is "ABC". Other results copy
            // only their first line.
            if (copy.Substring(0, 1) == "=")
            {
                System.Windows.Forms.Clipboard.SetText(copy.Substring(1, copy.Length - 2));
            }
            else
            {
                System.Windows.Forms.Clipboard.SetText(this.textBoxResult.Lines[0]);
            }
        }

        /// <summary>
        /// Copies the selected text, with the same "\r" added before its first line break as in
        /// Copy All.
        /// </summary>
        private void onCopyMenuItem_Click(object sender, System.EventArgs e)
        {
            string copy = this.textBoxResult.SelectedText;

            int i = copy.IndexOf("\n");
            if (i != -1)
                copy = copy.Insert(i, "\r");

            System.Windows.Forms.Clipboard.SetText(copy);
        }

        /// <summary>
        /// Reloads the sheet and workbook, resets both date items from the current selection, and
        /// rebuilds the Difference combo with the current option checkboxes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.UpdateSheetAndWorkbook();

            this.srcItemDate1.ResetFromSelection();
            this.srcItemDate2.ResetFromSelection();
            fillComboBox(this.checkBoxAddTextLabels.Checked,
                this.checkBoxNegativeResult.Checked,
                this.checkBoxShowZeroDiff.Checked,
                this.checkBoxCommonPluralLabels.Checked, false);
        }

        private void xutMainForm_Load(object sender, EventArgs e)
        {
            ApplySelectRange();
        }

        /// <summary>
        /// To apply select range if data exists.
        /// </summary>
        private void ApplySelectRange()
        {
            if (this.textBoxDate1.Text.Length > 0)
            {
                this.onSelectRangeController_AddressChanged(this, new ObroVik.AddIns.Controllers.AddressChangedEventArgs(string.Empty, DiffData.Date1.Adress, srcItemDate1));
            }

            if (this.textBoxDate2.Text.Length > 0)
            {
                this.onSelectRangeController_AddressChanged(this, new ObroVik.AddIns.Controllers.AddressChangedEventArgs(string.Empty, DiffData.Date2.Adress, srcItemDate2));
            }
        }

        /// <summary>
        /// Disposes the designer component container only on an explicit dispose, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
