/*
 * Fills the cells of a chosen Excel range with random integers, reals, dates, TRUE/FALSE or YES/NO
 * text, items from an Excel custom list, or generated strings. registryLoad copies saved settings
 * into the pane's controls. showRangeSelectDialog and doSelectRangeButtonClick let the user pick a
 * range through Excel's InputBox. fillRange reads the RandomKind from the progress arguments and
 * walks each area of the chosen range. For each area it calls generateValues, which relies on the
 * generate* helpers appending to the shared valuesList, and then writes the area one column at a
 * time as a two-dimensional array. Booleans and strings are built cell by cell inside fillRange
 * instead of through valuesList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.XL;
using ObroVik.MSO;

using ObroVik.AddIns.xlRandomFill;
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;
using WinAPI = ObroVik.NativeMethods.WinAPI;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;

/// <summary>
/// Selects the generator in fillRange, which casts it from e.DataObj; only the Integer, Real, Date
/// and Custom kinds take a unique-values setting there.
/// </summary>
public enum RandomKind
{
    RandomBoolean,
    RandomInteger,
    RandomReal,
    RandomDate,
    RandomCustom,
    RandomString
}


namespace ObroVik.AddIns.xlRandomFill {
    public partial class TaskPaneRandomFill : ADXExcelTaskPane, ICommonTaskPane {
        /// <summary>
        /// Copies each setting stored on a new adxRegistry into the matching control: integer, real
        /// and date bounds, the weekend/workday filters, the unique flags, which sections are
        /// expanded, and the string options.
        /// </summary>
        void registryLoad ()
        {
            adxRegistry reg = new adxRegistry();
            spinnerFromInt.Value = reg.fromInt;
            spinnerToInt.Value = reg.toInt;
            // The registry holds the real bounds as floating-point values, while the spinners take
            // decimal, hence the casts.
            spinnerToReal.Value = (decimal)reg.toFloat;
            spinnerFromReal.Value = (decimal)reg.fromFloat;
            dateFrom.Value = reg.fromDate;
            dateTo.Value = reg.toDate;

            checkBoxWeekend.Checked = reg.isWeekend;
            checkBoxWorkday.Checked = reg.isWorkday;
            checkBoxUniqueValuesInt.Checked = reg.isUniqueValuesInteger;
            checkBoxUniqueValuesCustomList.Checked = reg.isUniqueValuesCustom;
            checkBoxUniqueValuesReal.Checked = reg.isUniqueValuesReal;
            checkBoxUniqueValuesDate.Checked = reg.isUniqueValuesDate;
            checkBoxUniqueValuesBool.Checked = reg.isUniqueValuesBool;

            expandablePanelnteger.Expanded = reg.IntegerContainer;
            expandablePanelReal.Expanded = reg.RealContainer;
            expandablePanelDate.Expanded = reg.DateContainer;
            expandablePanelBoolean.Expanded = reg.BooleanContainer;
            expandablePanelCustom.Expanded = reg.CustomListContainer;
            expandablePanelString.Expanded = reg.StringsContainer;
            checkBoxAZ.Checked = reg.chbAZ;
            checkBoxAZShift.Checked = reg.chbAZ_Shift;

            radioLength.Checked  = reg.rbLength;
            radioMask.Checked = reg.rbMask;

            spinnerLength.Value = reg.edLengthValue;
            comboBoxMask.Text = reg.edMaskValue;
            // The mask history is replaced only when a stored list exists; when the list is null,
            // the combo keeps whatever items it already holds.
            if (reg.edMaskList != null) {
                comboBoxMask.Items.Clear();
                comboBoxMask.Items.AddRange(reg.edMaskList);
            }

            // The character-set items are loaded before its Text is assigned, so the saved value
            // is set against the restored history.
            if (reg.edCustomCharSetList != null) {
                comboBoxCustomCharSet.Items.Clear();
                comboBoxCustomCharSet.Items.AddRange(reg.edCustomCharSetList);
            }
            comboBoxCustomCharSet.Text = reg.edCustomCharSetValue;

            checkBoxCustom.Checked = reg.chbCustom;
            checkBoxHexadecimal.Checked = reg.chbHexadecimal;
            checkBoxDigits.Checked = reg.chbDigits;
            checkBoxSpace.Checked = reg.chbSpace;
            checkBoxSymbol.Checked = reg.chbSymbol;

            // fillRange writes "FALSE"/"TRUE" when this index is 0 and "NO"/"YES" for any other
            // index.
            comboBoxBoolean.SelectedIndex = reg.comboBoxEdit1Index;
        }

        /// <summary>
        /// Produces the Left and Top values handed to InputBox. R starts from the screen rectangle
        /// of the XLDESK child window when one is found; otherwise Left and Right are zero and the
        /// other fields keep what the caller passed.
        /// </summary>
        void calcPosition(Control Ctrl, ref ObroVik.NativeMethods.WinAPI.RECT R) {
            R.Left = 0; 
            R.Right = 0;

            float pixelPerPoint_Vert = 0;
            float pixelPerPoint_Hor = 0;

            IntPtr hSheet = WinAPI.FindWindowEx(Handle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (hSheet != IntPtr.Zero)
                WinAPI.GetWindowRect(hSheet, out R);

            // The screen device context supplies the logical DPI per axis, which is divided by 72
            // points per inch; try/finally releases the DC even if GetDeviceCaps throws.
            IntPtr hDC = WinAPI.GetDC(IntPtr.Zero);
            try {
                pixelPerPoint_Vert = WinAPI.GetDeviceCaps(hDC, WinAPI.DeviceCap.LOGPIXELSY) / 72;
                pixelPerPoint_Hor = WinAPI.GetDeviceCaps(hDC, WinAPI.DeviceCap.LOGPIXELSX) / 72;
            }
            finally { WinAPI.ReleaseDC(IntPtr.Zero, hDC); }

            // Left and Top are taken from the control's client offset relative to the window
            // rectangle, plus the control's height and 5 for Top, reduced modulo the
            // pixels-per-point value.
            R.Left = (Ctrl.ClientRectangle.X - R.Left) % (int)pixelPerPoint_Hor;
            R.Top = (Ctrl.ClientRectangle.Y - R.Top + Ctrl.Height + 5) % (int)pixelPerPoint_Vert;
        }

        /// <summary>
        /// Returns true with aRangeAddress set when the user confirms a range, and false when the
        /// dialog is cancelled. It throws when the current region cannot be read or when InputBox
        /// returns anything else.
        /// </summary>
        bool showRangeSelectDialog(ref string aRangeAddress, Control aUnderControl, string aMessageText, bool aExternalAddress, bool aSelectCurrentRegion) {
            bool result = true;

            // The current selection, expanded by AutoExpandRange_DataManager, becomes the default
            // address shown in the dialog. A selection that is not a Range is only released.
            if (aSelectCurrentRegion) {
                object oSelection = ExcelApp.Selection;
                if (oSelection is Microsoft.Office.Interop.Excel.Range) {
                    Microsoft.Office.Interop.Excel.Range crRange = oSelection as Microsoft.Office.Interop.Excel.Range;
                    Microsoft.Office.Interop.Excel.Range wkRange = null;
                    {
                        try {
                            wkRange = adxRangeUtils.AutoExpandRange_DataManager(crRange);
                            aRangeAddress = wkRange.GetLocalAddress(true, false);
                        }
                        catch (Exception e) { 
                            AddinManager.Logger.AddException("showRangeSelectDialog()", e);
                            throw new Exception(Templates.Localization.messages.ProtectedSheet);
                        }
                        finally {
                            adxUtils.ReleaseComObject(wkRange);
                            adxUtils.ReleaseComObject(crRange);
                        }
                    }
                }
                else
                    adxUtils.ReleaseComObject(oSelection);
            }

            WinAPI.RECT R = new WinAPI.RECT();
            calcPosition(aUnderControl, ref R);

            // The focused window is saved so focus can return to it afterwards. The pane stays
            // disabled while the modal InputBox is open, and the finally block re-enables it even
            // if InputBox throws.
            IntPtr HWND = WinAPI.GetFocus();
            this.Enabled = false;
            object Value1 = null;
            try {
                // Type 8 asks Excel's Application.InputBox for a cell reference, returned as a
                // Range object.
                Value1 = ExcelApp.InputBox(
                    (object)aMessageText, //Prompt
                    (object)Localization.strings.ProductNameShort, //Title
                    (object)aRangeAddress, //Default
                    (object)R.Left, //Left;
                    (object)R.Top, //Top;
                    Type.Missing, //HelpFile;
                    Type.Missing, //HelpContextID;
                    (object)8 //Type
                    );
            } finally { 
                this.Enabled = true;
                WinAPI.SetFocus(HWND);
            }

            // On OK a Range comes back; on Cancel the result is the Boolean False. Any other
            // result is treated as a failure.
            if (Value1 is Microsoft.Office.Interop.Excel.Range) {
                Microsoft.Office.Interop.Excel.Range rangeRes = Value1 as Microsoft.Office.Interop.Excel.Range;
                if (rangeRes != null) {
                    try {
                        // A range with no cells yields an empty address but still counts as a
                        // confirmed choice, so true is returned.
                        if (rangeRes.CellsCount() == 0) {
                            aRangeAddress = "";
                            return result;
                        }

                        aRangeAddress = rangeRes.GetLocalAddress();
                    } finally {
                        if (rangeRes != null) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeRes);
                        }
                    }
                }
            }
            else if (Value1 is bool && !((bool)Value1)) {
                result = false;
            } else
                throw new Exception(Templates.Localization.messages.WarningInputBoxFailed);

            return result;
        }

        /// <summary>
        /// Returns true only after the user confirms a range and RangeTextParser selects it. A
        /// cancel returns false, and any exception is logged and also returns false.
        /// </summary>
        bool doSelectRangeButtonClick() {
            bool result = false;
            string aRangeAddress = editRangeControl.Text;
            string aMessageText = string.Empty;
            // rangeCustomList switches the prompt to the custom-list wording; it is cleared only
            // after a confirmed selection, so a cancel keeps the custom-list prompt for the next
            // click.
            if (rangeCustomList)
                aMessageText = "Select the cells you want to add to the new custom list, maximum 400 cells. \r\n"
                    + " Besides cells in text format, you can add cells containing numbers and dates.";
            else
                aMessageText = ObroVik.AddIns.xlRandomFill.Localization.messages.InputBox;

            // Both flags are fixed to true, so every click starts from the expanded current region
            // of the selection.
            bool aExternalAddress = true, aSelectCurrentRegion = true;
            try {
                if (showRangeSelectDialog(ref aRangeAddress, editRangeControl, aMessageText, aExternalAddress, aSelectCurrentRegion)) {
                    try {
                        AddinManager.Getinstance().enableTaskPane = true;
                        (new RangeTextParser(aRangeAddress)).SelectRange();
                        result = true;
                    } finally { rangeCustomList = false; }
                }
            } catch (Exception exception) {
                AddinManager.Logger.AddException("doSelectRangeButtonClick()", exception);
            }

            return result;
        }

        /// <summary>
        /// Shuffles in place, walking from the last index down to 1 and swapping each element with
        /// the one at rnd.Next(i). Lists of zero or one element are left as they are.
        /// </summary>
        private static void shuffleList<T>(List<T> list, MersenneTwister rnd) {
            for (int i = list.Count - 1; i > 0; i--) {
                int j = rnd.Next(i);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }

        /// <summary>
        /// Appends cellCount integers between min and max to valuesList; the bounds may be given in
        /// either order.
        /// </summary>
        void generateInteger(int min, int max, int cellCount, bool unique, ObroVik.AddIns.Templates.ProgressValueArgs e) {
            // Equal bounds produce cellCount copies of that value without using the generator,
            // whatever the unique flag says.
            if (max == min) {
                for (int j = 0; j < cellCount; j++) {
                    valuesList.Add(min);
                }
                return;
            }

            MersenneTwister rnd = new MersenneTwister((int)System.DateTime.Now.Ticks);
            int MinInt, MaxInt, nAllCount;
            MinInt = min;
            MaxInt = max;
            if (min > max) {
                MinInt = max;
                MaxInt = min;
            }
            // The count is inclusive: bounds 3 and 7 give 5 possible values.
            nAllCount = MaxInt - MinInt + 1;

            // Unique output cannot exceed the number of distinct values; asking for 8 unique
            // values in 1..5 yields 5, and fillRange leaves the remaining cells' array slots null.
            if (unique) {
                if (cellCount > nAllCount)
                    cellCount = nAllCount;
            }

            // A wide range relative to the request uses repeated random draws, while a narrow one
            // enumerates every value and shuffles. For example, 1..100 for 10 cells gives 99 > 20,
            // so values are drawn; 1..15 for 10 cells gives 14 ≤ 20, so the list is used.
            if (MaxInt - MinInt > cellCount * 2) {
                BinarySearchTree<int> tr = new BinarySearchTree<int>();
                int nC = 0,
                    nI;

                while (valuesList.Count < cellCount || nC > 1000) {
                    nI = rnd.Next(MinInt, MaxInt);
                    if (unique) {
                        // The tree's Add result decides whether a draw is new; nC counts
                        // consecutive repeats and is reset after each accepted value.
                        if (tr.Add(nI)) {
                            valuesList.Add(nI);
                            nC = 0;
                        }
                        else
                            nC++;
                    } else
                        valuesList.Add(nI);

                    // Cancelling stops the loop at once, so valuesList can end up shorter than
                    // cellCount.
                    if (e.Cancel)
                        break;
                }

            } else {
                // Holds every integer from MinInt to MaxInt; a cancel during the build leaves only
                // the values added so far.
                List<int> lst = new List<int>(MaxInt - MinInt + 1);
                int i, n;
                for (i = MinInt; i <= MaxInt; i++) {
                    lst.Add(i);
                    if (e.Cancel)
                        break;
                }
                // The list is put in random order.
                shuffleList(lst, rnd);

                // Unique output is the first cellCount entries of the shuffled list, which cannot
                // repeat because every integer appears in it once.
                if (unique) {
                    for (i = 0; i < cellCount; i++)
                        valuesList.Add(lst[i]);
                    return;
                }

                // Non-unique output picks random positions in the shuffled list, so values may
                // repeat.
                while (valuesList.Count < cellCount) {
                    n = rnd.Next(lst.Count - 1);
                    valuesList.Add(lst[n]);
                }
            }

        }

        /// <summary>
        /// Appends cellCount uniformly drawn doubles. Equal bounds give cellCount copies of
        /// MinValue.
        /// </summary>
        void generateFloat(double MinValue, double MaxValue, int cellCount, bool unique, ObroVik.AddIns.Templates.ProgressValueArgs e) {
            if (MaxValue - MinValue == 0) {
                for (int i = 0; i < cellCount; i++)
                    valuesList.Add(MinValue);
                return;
            }

            MersenneTwister rnd = new MersenneTwister((int)System.DateTime.Now.Ticks);

            double val = 0;

            BinarySearchTree<double> tr = new BinarySearchTree<double>();

            while (valuesList.Count < cellCount) {
                // Reversed bounds also work because the span is then negative. For example, Min
                // 10, Max 5 and a draw of 0.2 give 10 + 0.2 × (−5) = 9.
                val = MinValue + rnd.NextDouble() * (MaxValue - MinValue);
                // Uniqueness rejects only exactly equal doubles through the tree; a rejected draw
                // does not add to the count, so the loop simply draws again.
                if (unique) {
                    if (tr.Add(val))
                        valuesList.Add(val);
                } else
                    valuesList.Add(val);

                if (e.Cancel)
                    break;
            }

        }

        /// <summary>
        /// Returns true for Saturday and Sunday when CheckedWeekend is set, and for Monday through
        /// Friday when CheckedWorkday is set. With both flags false, no date passes.
        /// </summary>
        bool checkDayOfWeek(DateTime Value, bool CheckedWeekend, bool CheckedWorkday) {
            bool result = false;

            switch (Value.DayOfWeek) {
                case DayOfWeek.Sunday:
                    if (CheckedWeekend)
                        result = true;
                    break;
                case DayOfWeek.Monday: if (CheckedWorkday) result = true; break;
                case DayOfWeek.Tuesday: if (CheckedWorkday) result = true; break;
                case DayOfWeek.Thursday: if (CheckedWorkday) result = true; break;
                case DayOfWeek.Wednesday: if (CheckedWorkday) result = true; break;
                case DayOfWeek.Friday: if (CheckedWorkday) result = true; break;
                case DayOfWeek.Saturday: if (CheckedWeekend) result = true; break;
            }

            return result;
        }

        /// <summary>
        /// Orders the two dates, then tests each day from the earlier to the later one, both
        /// included, and returns true at the first weekend day when checkWeekend is set, or at the
        /// first workday when it is not. For example, a Monday-to-Friday range with checkWeekend
        /// set returns false.
        /// </summary>
        bool checkGenerateDate(DateTime minValue, DateTime maxValue, bool checkWeekend) {
            bool result = false;
            DateTime dtMin = minValue, dtMax = maxValue;

            if (minValue > maxValue) {
                dtMin = maxValue;
                dtMax = minValue;
            }

            // Days counts whole days only, so a span of 5 days and some hours tests 6 dates.
            int count = dtMax.Subtract(dtMin).Days;

            DateTime t = dtMin;
            for (int i = 0; i <= count; i++) {
                if (checkDayOfWeek(t, checkWeekend, !checkWeekend))
                    return true;
                t = t.AddDays(1);
            }
            return result;
        }

        /// <summary>
        /// Appends cellCount dates between the two bounds, given in either order, keeping only the
        /// days that pass the weekend/workday check boxes.
        /// </summary>
        void generateDate2(DateTime min, DateTime max, int cellCount, bool unique, ObroVik.AddIns.Templates.ProgressValueArgs e) {
            MersenneTwister rndSort = new MersenneTwister((int)System.DateTime.Now.Ticks);

            DateTime MinDate = min;
            DateTime MaxDate = max;

            if (min > max) {
                MinDate = max;
                MaxDate = min;
            }

            // The day count is inclusive: the 1st to the 10th of a month gives 10 days.
            int nDays = MaxDate.Subtract(MinDate).Days + 1;

            DateTime dt = MinDate;

            if (unique) {
                if (cellCount > nDays)
                    cellCount = nDays;
            }

            // A short period relative to the request enumerates the qualifying days and shuffles
            // them; a long period draws random dates. For example, 10 days for 8 cells gives 10 ≤
            // 16, so the days are enumerated.
            if (nDays <= cellCount * 2) {
                List<DateTime> lst = new List<DateTime>(nDays);
                // Days that fail the filter are skipped, so lst can be shorter than nDays.
                for (int i = 0; i < nDays; i++) {
                    if (checkDayOfWeek(dt, checkBoxWeekend.Checked, checkBoxWorkday.Checked))
                        lst.Add(dt);
                    dt = dt.AddDays(1);
                    if (e.Cancel)
                        break;
                }

                shuffleList(lst, rndSort);

                // Takes shuffled days in order and stops when lst runs out, or at the first day
                // whose calendar date is already in valuesList. That check scans valuesList
                // linearly for each candidate.
                if (unique) {
                    int i = 0;
                    while (i < cellCount) {
                        if (i >= lst.Count)
                            return;

                        DateTime dt2 = lst[i].Date;
                        bool findDate = false;

                        foreach (DateTime dtVal in valuesList) {
                            if (dtVal.Date == dt2) {
                                findDate = true;
                                break;
                            }
                        }

                        if (findDate)
                            break;

                        valuesList.Add(lst[i]);
                        i++;
                    }
                } else {
                    // Non-unique output picks random entries of the filtered list, so dates may
                    // repeat.
                    while (valuesList.Count < cellCount) {
                        int n = rndSort.Next(lst.Count - 1);
                        valuesList.Add(lst[n]);
                    }
                }

            } else {
                // Each random date comes from rndRangeDate on OLE Automation date numbers, so it
                // can carry a time-of-day part. Uniqueness is judged on the calendar date only.
                // The loop ends after more than 1000 consecutive duplicate draws; draws rejected
                // by the day filter do not count toward that limit.
                BinarySearchTree<DateTime> tr = new BinarySearchTree<DateTime>();
                int nC = 0;
                MersenneTwister rnd = new MersenneTwister((int)System.DateTime.Now.Ticks);
                while (valuesList.Count < cellCount && nC <= 1000) {
                    dt = DateTime.FromOADate(rndRangeDate(MinDate.ToOADate(), MaxDate.ToOADate(), rnd));
                    if (checkDayOfWeek(dt, checkBoxWeekend.Checked, checkBoxWorkday.Checked)) {
                        if (unique) {
                            if (tr.Add(dt.Date)) {
                                valuesList.Add(dt);
                                nC = 0;
                            }
                            else
                                nC++;
                        } else
                            valuesList.Add(dt);
                    }

                    if (e.Cancel)
                        break;
                }

            }

        }

        /// <summary>
        /// Returns a random OLE Automation date value between the two bounds, given in either
        /// order. It adds the lower bound's integer part, a random whole-day offset and a
        /// fractional part, and redraws until the result falls inside the bounds. For example,
        /// bounds 45000.5 and 45002.25 give 45000 + rnd.Next(3) + fraction, and a result such as
        /// 45002.7 is redrawn.
        /// </summary>
        double rndRangeDate(double AFrom, double ATo, MersenneTwister rnd) {
            double res = AFrom;
            // Equal bounds return that value without drawing.
            if (AFrom == ATo)
                return AFrom;

            if (AFrom > ATo) {

                res = rnd.Next(Convert.ToInt32(Math.Truncate(AFrom)) - Convert.ToInt32(Math.Truncate(ATo)) + 1) + Convert.ToInt32(Math.Truncate(ATo)) + rnd.NextDoublePositive();
                while (res < ATo || res > AFrom)
                    res = rnd.Next(Convert.ToInt32(Math.Truncate(AFrom)) - Convert.ToInt32(Math.Truncate(ATo)) + 1) + Convert.ToInt32(Math.Truncate(ATo)) + rnd.NextDoublePositive();

            } else {

                res = rnd.Next(Convert.ToInt32(Math.Truncate(ATo)) - Convert.ToInt32(Math.Truncate(AFrom)) + 1) + Convert.ToInt32(Math.Truncate(AFrom)) + rnd.NextDoublePositive();
                while (res > ATo || res < AFrom)
                    res = rnd.Next(Convert.ToInt32(Math.Truncate(ATo)) - Convert.ToInt32(Math.Truncate(AFrom)) + 1) + Convert.ToInt32(Math.Truncate(AFrom)) + rnd.NextDoublePositive();

            }

            return res;
        }

        /// <summary>
        /// Rebuilds treeCustomList from Excel's custom lists, then focuses a node and collapses the
        /// tree. When parent is true, nodeID is looked up in the ID column; otherwise it is a child
        /// index under the last top-level node.
        /// </summary>
        void getCustomListContent(int nodeID, bool parent) {
            treeCustomList.BeginLoadNodes();
            try {
                TableNode nodeFocused = null;

                treeCustomList.Nodes.Clear();
                int nID = 0;
                // Excel numbers custom lists from 1. A list that cannot be read is logged and left
                // out of the tree.
                for (int i = 1; i <= ExcelApp.CustomListCount; i++) {
                    System.Array lst = null;
                    try {
                        lst = ExcelApp.GetCustomListContents(i) as System.Array;
                    } catch (Exception exception) {
                        AddinManager.Logger.AddException("getCustomListContent()", exception);
                        lst = null;
                    }

                    string nodeText = string.Empty;

                    if (lst != null) {
                        // Each list becomes a parent node with one child per item. IDs are
                        // numbered across all lists, children first, so a parent's ID is its last
                        // child's ID plus one. For example, a list A, B, C gives children 0, 1, 2
                        // and a parent with ID 3 named "A, B, C".
                        TableNode nodeParent = treeCustomList.Nodes.Add();
                        foreach (object o in lst) {
                            TableNode node = nodeParent.Nodes.Add(o.ToString());
                            node.SetValue(tableColumnName, o.ToString());
                            node.SetValue(tableColumnID, nID++);

                            if (nodeText == string.Empty)
                                nodeText = o.ToString();
                            else
                                nodeText += ", " + o.ToString();
                        }
                        nodeParent.SetValue(tableColumnName, nodeText);
                        nodeParent.SetValue(tableColumnID, nID++);
                    }
                }

                if (parent)
                    nodeFocused = treeCustomList.FindNode(tableColumnID, nodeID);
                else
                    nodeFocused = treeCustomList.LastNode.Nodes[nodeID];

                // The button states are updated only when a node was found to focus.
                if (nodeFocused != null) {
                    nodeFocused.Focused = true;
                    setButtonsState(nodeFocused);
                }

                treeCustomList.CollapseAll();
            } finally { treeCustomList.EndLoadNodes(); }
        }

        /// <summary>
        /// Collects the non-null values of the children of the first focused top-level node,
        /// shuffles them, and appends them to valuesList. If no top-level node is focused, nothing
        /// is added.
        /// </summary>
        void generateCustomList(bool unique, int cellCount) {
            MersenneTwister rnd = new MersenneTwister((int)System.DateTime.Now.Ticks);
            List<string> lst = new List<string>();
            for (int i = 0; i < treeCustomList.Nodes.Count; i++) {
                TableNode node = treeCustomList.Nodes[i];
                if (node.Focused)
                {
                    for (int j = 0; j < node.Nodes.Count; j++) {
                        object o = node.Nodes[j].GetValue(0);
                        if (o != null)
                            lst.Add(o.ToString());
                    }
                    break;
                }
            }

            shuffleList(lst, rnd);

            // Unique output appends every item once, however many cells were requested, so a list
            // longer than the area fills past cellCount.
            if (unique)
                for (int i = 0; i < lst.Count; i++)
                    valuesList.Add(lst[i]);
            else {
                int n;
                // Non-unique output draws random items until cellCount is reached. An empty list
                // adds nothing.
                while (lst.Count > 0 && valuesList.Count < cellCount) {
                    n = rnd.Next(lst.Count - 1);
                    valuesList.Add(lst[n]);
                }
            }
        }

        /// <summary>
        /// Puts the current mask and character-set texts at the front of their histories when they
        /// are not already present. When an item must be added and the list holds more than 10
        /// items, the last one is dropped first, so a list of 11 stays at 11.
        /// </summary>
        void storeStringComboItems() {
            if (comboBoxMask.Items.IndexOf(comboBoxMask.Text) == -1) {
                if (comboBoxMask.Items.Count > 10)
                    comboBoxMask.Items.RemoveAt(comboBoxMask.Items.Count - 1);
                comboBoxMask.Items.Insert(0, comboBoxMask.Text);
            }

            if (comboBoxCustomCharSet.Items.IndexOf(comboBoxCustomCharSet.Text) == -1) {
                if (comboBoxCustomCharSet.Items.Count > 10)
                    comboBoxCustomCharSet.Items.RemoveAt(comboBoxCustomCharSet.Items.Count - 1);
                comboBoxCustomCharSet.Items.Insert(0, comboBoxCustomCharSet.Text);
            }
        }

        /// <summary>
        /// Joins the ticked character sets in a fixed order. Duplicates are kept, so ticking both
        /// digits and hexadecimal lists 0–9 twice and makes digits more likely to be picked.
        /// </summary>
        string generateBaseString() {
            string BaseString = string.Empty;
            if (checkBoxAZ.Checked)
                BaseString += "qwertyuiopasdfghjklzxcvbnm";
            if (checkBoxAZShift.Checked)
                BaseString += "QWERTYUIOPASDFGHJKLZXCVBNM";
            if (checkBoxSymbol.Checked)
                BaseString += "~`!@#$%^&*()_-+|\\{[}]:;\"<,>.?/=";
            if (checkBoxSpace.Checked)
                BaseString += " ";
            if (checkBoxDigits.Checked)
                BaseString += "0123456789";
            if (checkBoxCustom.Checked)
                BaseString += comboBoxCustomCharSet.Text;
            if (checkBoxHexadecimal.Checked)
                BaseString += "1234567890ABCDEF";

            return BaseString;
        }

        /// <summary>
        /// Disables the active window for the whole run and re-enables it in the outer finally
        /// block. It then switches off screen updating, fills every area of the range held by
        /// selectRangeControllerItem1, and restores everything even on cancel or error.
        /// </summary>
        void fillRange(ObroVik.AddIns.Templates.ProgressValueArgs e) {
            IntPtr activeWindow = WinAPI.GetActiveWindow();
            WinAPI.EnableWindow(activeWindow, false);
            try {
                e.MaxValue = 100;
                e.Text = ObroVik.AddIns.xlRandomFill.Localization.messages.ProgBarCaptionFill;
                e.UpdatePosition(0);

                RandomKind kind = (RandomKind)e.DataObj;
                var mersenneTwister = new MersenneTwister((int)System.DateTime.Now.Ticks);

                ExcelApp.ScreenUpdating = false;
                Microsoft.Office.Interop.Excel.Range rangSelected = null,
                    rang = null;
                Microsoft.Office.Interop.Excel.Areas areas = null;
                int ii = 0;
                try {
                    rangSelected = this.selectRangeControllerItem1.GetDataRange();

                    //Проверяем наличие Areas
                    areas = rangSelected.Areas;
                    rangSelected.Select();

                    // The progress scale is reset from 100 to 1000 steps for the cell loop.
                    e.MaxValue = Convert.ToInt32(1000);
                    e.UpdatePosition(0);
                    int count = 0,
                        step = 0;
                    // Progress advances about once per thousandth of the cells. For example,
                    // 25,000 cells give a step of 25, and fewer than 1000 cells give a step of 1.
                    step = (int)(rangSelected.CellsCount() / 1000);

                    if (step <= 0)
                        step = 1;

                    int BooleanDataKind = comboBoxBoolean.SelectedIndex;
                    // Boolean and string fills take no unique flag, so uniKind stays false for
                    // them.
                    bool uniKind = false;
                    switch (kind) {
                        case RandomKind.RandomInteger: uniKind = checkBoxUniqueValuesInt.Checked; break;
                        case RandomKind.RandomReal: uniKind = checkBoxUniqueValuesReal.Checked; break;
                        case RandomKind.RandomDate: uniKind = checkBoxUniqueValuesDate.Checked; break;
                        case RandomKind.RandomCustom: uniKind = checkBoxUniqueValuesCustomList.Checked; break;
                    }

                    // Each area gets its own generateValues call sized to its cell count, so
                    // uniqueness and value counts apply area by area.
                    for (int ir = 1; ir <= areas.Count; ir++) {
                        rang = areas[ir];
                        generateValues(kind, Convert.ToInt32(rang.CellsCount()), uniKind, e);
                        ii = this.valuesList.Count;

                        //Кол-во строк и столбцов в выделенной области
                        int rangeRowsCount = rang.RowsCount(),
                            rangeColsCount = rang.ColumnsCount();

                        int FromInpStrLen = Convert.ToInt32(spinnerLength.Value);

                        for (int iCol = 1; iCol <= rangeColsCount; iCol++) {
                            // A rows × 1 array matches the shape of one column of the area, so a
                            // single Value assignment writes the whole column.
                            object[,] arrStorage = new object[rang.RowsCount(), 1];
                            for (int iRow = 1; iRow <= rangeRowsCount; iRow++) {
                                // A cancel returns at once; columns already written stay in the
                                // sheet, and the finally blocks restore screen updating and
                                // release the COM objects.
                                if (e.Cancel)
                                    return;

                                count++;
                                if (count >= step) {
                                    count = 0;
                                    e.UpdatePosition();
                                }

                                // valuesList is consumed column by column. For example, with 3
                                // rows, column 2, row 1 uses index 3.
                                int index = (iCol - 1) * rangeRowsCount + iRow - 1;

                                switch (kind) {
                                    case RandomKind.RandomInteger:
                                    case RandomKind.RandomReal:
                                    case RandomKind.RandomDate:
                                    case RandomKind.RandomCustom:
                                        // Cells beyond the values produced, for example after a
                                        // unique cap or a cancel, keep a null slot in the column
                                        // array.
                                        if (index >= this.valuesList.Count)
                                            continue;

                                        arrStorage[iRow - 1, 0] = valuesList[index];
                                        break;
                                    case RandomKind.RandomBoolean:
                                        // Next(0, 100) % 2 gives 0 or 1, and that choice picks the
                                        // false or the true word.
                                        ii = mersenneTwister.Next(0, 100) % 2;
                                        if (ii == 0)
                                            arrStorage[iRow - 1, 0] = BooleanDataKind == 0 ? "FALSE" : "NO";
                                        else
                                            arrStorage[iRow - 1, 0] = BooleanDataKind == 0 ? "TRUE" : "YES";
                                        break;
                                    case RandomKind.RandomString:
                                        string genStr = "";
                                        //генерация строки
                                        string BaseString = generateBaseString();

                                        // With no character set ticked, the user is warned and the
                                        // fill stops; the finally blocks still run.
                                        if (BaseString.Length == 0) {
                                            Messages.ShowWarning(AddinImages.random_generator_all_16_64, Localization.messages.msgEmptyString, Localization.strings.ProductNameShort);
                                            return;
                                        }

                                        // In mask mode each "?" is replaced in turn by a random
                                        // character from the set, and every other mask character
                                        // is kept. For example, "AB-??" may become "AB-k7".
                                        if (radioMask.Checked) {
                                            genStr = comboBoxMask.Text;
                                            //Генерация по маске
                                            ii = mersenneTwister.Next(0, BaseString.Length - 1);
                                            while (genStr.IndexOf("?") >= 0) {
                                                int startIndex = genStr.IndexOf("?");
                                                genStr = genStr.Remove(startIndex, 1);
                                                genStr = genStr.Insert(startIndex, BaseString[ii].ToString());
                                                ii = mersenneTwister.Next(0, BaseString.Length - 1);
                                            }
                                            arrStorage[iRow - 1, 0] = genStr;
                                            break;
                                        }

                                        // In length mode random characters are appended until the
                                        // spinner length is reached. A leading "=" is prefixed
                                        // with an apostrophe, and that apostrophe counts toward
                                        // the length. For example, length 4 with a first pick of
                                        // "=" gives something like "'=ab".
                                        while (genStr.Length < FromInpStrLen) {
                                            ii = mersenneTwister.Next(0, BaseString.Length - 1);
                                            if (genStr.Length == 0) {
                                                if (BaseString[ii].ToString() == "=") {
                                                    genStr += "'" + BaseString[ii].ToString();
                                                    continue;
                                                }
                                            }

                                            genStr += BaseString[ii].ToString();
                                        }
                                        arrStorage[iRow - 1, 0] = genStr;
                                        break;
                                }
                            }
                            // The area's Columns collection is indexed to get column iCol, and
                            // then released right away.
                            Microsoft.Office.Interop.Excel.Range oldRang = rang.Columns;
                            Microsoft.Office.Interop.Excel.Range xlFormulaColumn = oldRang[iCol, Type.Missing] as Microsoft.Office.Interop.Excel.Range;

                            adxUtils.ReleaseComObject(oldRang);

                            if (xlFormulaColumn != null) {
                                switch (kind) {
                                    // Dates get the short date format after writing; strings are
                                    // set to text format "@" before writing so their values stay
                                    // text.
                                    case RandomKind.RandomDate:
                                        xlFormulaColumn.Value = arrStorage;
                                        xlFormulaColumn.NumberFormat = adxExcelUtils.Application.GetExcelShortDateFormat();
                                        break;
                                    case RandomKind.RandomInteger:
                                    case RandomKind.RandomReal:
                                    case RandomKind.RandomBoolean:
                                    case RandomKind.RandomCustom:
                                        xlFormulaColumn.Value = arrStorage;
                                        break;
                                    case RandomKind.RandomString:
                                        xlFormulaColumn.NumberFormat = "@";
                                        xlFormulaColumn.Value = arrStorage;
                                        break;
                                }

                                Marshal.ReleaseComObject(xlFormulaColumn);
                            }

                        }
                    }

                } finally {
                    // Screen updating is restored and generateStringEnabled runs whether the fill
                    // finished, was cancelled or failed.
                    ExcelApp.ScreenUpdating = true;
                    this.generateStringEnabled();
                    if (rangSelected != null)
                        Marshal.ReleaseComObject(rangSelected);

                    if (rang != null)
                        Marshal.ReleaseComObject(rang);

                    if (areas != null)
                        Marshal.ReleaseComObject(areas);
                }
            } catch (Exception exception) {
                // Any error during the fill is logged and reported to the user with the
                // protected-range warning.
                AddinManager.Logger.AddException("fillRange()", exception);
                Messages.ShowWarning(AddinImages.random_generator_all_16_64, Localization.messages.msgWarningProtectedRange, Localization.strings.ProductNameShort);
            } finally { WinAPI.EnableWindow(activeWindow, true); }
        }
    }


}
