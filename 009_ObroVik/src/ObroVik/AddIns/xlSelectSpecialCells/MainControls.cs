using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlSelectSpecialCells.Localization;
using Statistic = AddIns.Templates.Statistic.Statistic;

namespace ObroVik.AddIns.xlSelectSpecialCells
{
    /// <summary>
    /// The pane's controls: the range, and three ways to select cells in it — by type (blanks,
    /// comments, conditional formats, constants, formulas), by value (a SelectMethod rule on
    /// numbers, text or dates) and by format (the FormatMethods the active cell's format is
    /// compared on). Each Select button runs behind the licence check; the choices are kept in adxRegistry.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MainControls : UserControl
    {
        static readonly XlCellType[] types = { XlCellType.xlCellTypeBlanks, XlCellType.xlCellTypeComments, XlCellType.xlCellTypeAllFormatConditions, XlCellType.xlCellTypeConstants, XlCellType.xlCellTypeFormulas };
        static readonly XlSpecialCellsValue[] kinds = { XlSpecialCellsValue.xlNumbers, XlSpecialCellsValue.xlTextValues, XlSpecialCellsValue.xlLogical, XlSpecialCellsValue.xlErrors };
        static readonly FormatMethods[] formats = { FormatMethods.FontColor, FormatMethods.CellColor, FormatMethods.Bold, FormatMethods.Italic, FormatMethods.Underline };

        internal readonly TaskPaneTemplate mainTemplate = new TaskPaneTemplate { Dock = DockStyle.Fill };
        internal readonly TextBox textRange = new TextBox { Width = 220 };
        internal readonly ComboBox comboTypes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        internal readonly CheckBox[] checkKinds = { new CheckBox { Text = ui.ceNumbers }, new CheckBox { Text = ui.ceText }, new CheckBox { Text = ui.ceLogicals }, new CheckBox { Text = ui.ceErrors } };
        internal readonly RadioButton[] radioValueTypes = { new RadioButton { Text = ui.radioGroupVarTypeValues }, new RadioButton { Text = ui.radioGroupVarTypeText }, new RadioButton { Text = ui.radioGroupVarTypeDates } };
        internal readonly ComboBox comboMethods = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        internal readonly TextBox textValue1 = new TextBox { Width = 100 }, textValue2 = new TextBox { Width = 100 };
        readonly Label labelBefore = new Label { AutoSize = true }, labelAfter = new Label { AutoSize = true };
        internal readonly CheckBox[] checkFormats = { new CheckBox { Text = ui.cbFontColor }, new CheckBox { Text = ui.cbCellColor }, new CheckBox { Text = ui.cbBold }, new CheckBox { Text = ui.cbItalic }, new CheckBox { Text = ui.cbUnderline } };
        internal readonly Label labelResult = new Label { AutoSize = true };
        readonly adxRegistry reg = new adxRegistry();

        public MainControls(SelectSpecialCellsTaskPane pane)
        {
            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            comboTypes.Items.AddRange(new object[] { ui.comboBoxContainingBlanks, ui.comboBoxContainingComments, ui.comboBoxContainingConditionalFormats, ui.comboBoxContainingConstants, ui.comboBoxContainingFormulas });
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            flow.Controls.Add(new Label { Text = ui.lbSelectRange, AutoSize = true });
            flow.Controls.Add(textRange);
            flow.Controls.Add(new Label { Text = ui.lConditionText, AutoSize = true });
            flow.Controls.Add(comboTypes);
            flow.Controls.AddRange(checkKinds);
            flow.Controls.Add(newButton(ui.RibbonButtonSelectSpecialCells, 0));
            flow.Controls.Add(new Label { Text = ui.lCondition, AutoSize = true });
            flow.Controls.AddRange(radioValueTypes);
            flow.Controls.Add(comboMethods);
            flow.Controls.Add(labelBefore);
            flow.Controls.Add(textValue1);
            flow.Controls.Add(labelAfter);
            flow.Controls.Add(textValue2);
            flow.Controls.Add(newButton(ui.ButtonSelectSpecialCellsValues, 1));
            flow.Controls.AddRange(checkFormats);
            flow.Controls.Add(newButton(ui.ButtonSelectSpecialCellsFormat, 2));
            flow.Controls.Add(labelResult);
            mainTemplate.InnerPanel.Controls.Add(flow);
            Controls.Add(mainTemplate);
            comboTypes.SelectedIndexChanged += (s, e) => { foreach (CheckBox c in checkKinds) c.Enabled = comboTypes.SelectedIndex >= 3; };
            foreach (RadioButton r in radioValueTypes)
                r.CheckedChanged += (s, e) => { if (((RadioButton)s).Checked) fillMethods(); };
            comboMethods.SelectedIndexChanged += (s, e) =>
            {
                SelectMethod m = comboMethods.SelectedItem as SelectMethod;
                labelBefore.Text = m?.TextBefore;
                labelAfter.Text = m?.TextAfter;
                textValue1.Visible = m != null && m.ToVisible;
                labelAfter.Visible = textValue2.Visible = m != null && m.ToVisible && m.TextAfter.Length > 0;
            };
        }

        Button newButton(string text, int section)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                if (new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance()))
                    DoSelect(section);
            };
            return button;
        }

        /// <summary>The value rules: the text rules (contain, begin, end) only for text; the range rules take two values, maximum, minimum and uniques none.</summary>
        internal static List<SelectMethod> GetMethods(bool text)
        {
            var list = new List<SelectMethod>();
            foreach (ValuesMethods m in Enum.GetValues(typeof(ValuesMethods)))
            {
                bool onlyForText = m >= ValuesMethods.Contain, two = m == ValuesMethods.IntheRange || m == ValuesMethods.Outoftherange;
                if (!onlyForText || text)
                    list.Add(new SelectMethod(m, ui.ResourceManager.GetString("ValuesMethods" + m, ui.Culture), two ? ui.LabelFrom : "", two ? ui.LabelTo : "",
                        m < ValuesMethods.Maximum || onlyForText, onlyForText));
            }
            return list;
        }

        void fillMethods()
        {
            SelectMethod current = comboMethods.SelectedItem as SelectMethod;
            comboMethods.Items.Clear();
            comboMethods.Items.AddRange(GetMethods(ValuesType == 1).ToArray());
            int index = current == null ? -1 : comboMethods.Items.IndexOf(current);
            comboMethods.SelectedIndex = index < 0 ? 0 : index;
        }

        int ValuesType { get { return Array.FindIndex(radioValueTypes, r => r.Checked); } }

        static int mask<T>(CheckBox[] boxes, T[] values)
        {
            int result = 0;
            for (int i = 0; i < boxes.Length; i++)
                if (boxes[i].Checked) result |= Convert.ToInt32(values[i]);
            return result;
        }

        /// <summary>The selection's region (a single cell stands for its current region) and the saved choices.</summary>
        public void RestoreFormSettingsAsync()
        {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(restoreFormSettings));
            else
                restoreFormSettings();
        }

        void restoreFormSettings()
        {
            comboTypes.SelectedIndex = Math.Min(Math.Max(reg.TypesIndex, 0), comboTypes.Items.Count - 1);
            for (int i = 0; i < kinds.Length; i++) checkKinds[i].Checked = (reg.SpecialTypes & (int)kinds[i]) != 0;
            for (int i = 0; i < formats.Length; i++) checkFormats[i].Checked = (reg.FormatMethods & (int)formats[i]) != 0;
            radioValueTypes[Math.Min(Math.Max(reg.ValuesType, 0), 2)].Checked = true;
            fillMethods();
            int index = comboMethods.Items.IndexOf(new SelectMethod((ValuesMethods)reg.ValuesMethod, "", "", "", false, false));
            if (index >= 0) comboMethods.SelectedIndex = index;
            ResetSelection(true);
        }

        /// <summary>The range box takes the selection; with expand, a single cell becomes its current region.</summary>
        public void ResetSelection(bool expand)
        {
            Range selection = adxExcelUtils.Application?.excelApp.Selection as Range;
            if (selection == null) return;
            if (expand && adxRangeUtils.IsSingleCellRange(selection))
                selection = selection.CurrentRegion;
            textRange.Text = adxRangeUtils.GetLocalAddress(selection);
        }

        public void NeedCreateHandle()
        {
            if (!IsHandleCreated)
                CreateHandle();
        }

        /// <summary>The Select button of a section (0 types, 1 values, 2 format): finds the cells in the range, selects them and shows their count; "no cells found" leaves the selection as it was.</summary>
        internal int DoSelect(int section)
        {
            Range range = adxRangeUtils.RangeByAddressLocal(textRange.Text);
            if (range == null)
            {
                Messages.ShowWarning(AddinImages.select_special_cells_all_16_64, messages.RangeError, strings.ProductNameShort);
                return 0;
            }
            Range found;
            if (section == 0)
            {
                reg.TypesIndex = comboTypes.SelectedIndex;
                reg.SpecialTypes = mask(checkKinds, kinds);
                found = FindByType(range, reg.TypesIndex, reg.SpecialTypes);
            }
            else if (section == 1)
            {
                SelectMethod method = (SelectMethod)comboMethods.SelectedItem;
                reg.ValuesType = ValuesType;
                reg.ValuesMethod = (int)method.Method;
                found = FindByValue(range, method, ValuesType, textValue1.Text, textValue2.Text);
            }
            else
            {
                reg.FormatMethods = mask(checkFormats, formats);
                found = FindByFormat(range, adxExcelUtils.Application.excelApp.ActiveCell, reg.FormatMethods);
            }
            if (found == null)
            {
                labelResult.Text = "";
                Messages.ShowWarning(AddinImages.select_special_cells_all_16_64, messages.NoCellsFound, strings.ProductNameShort);
                return 0;
            }
            found.Select();
            int count = 0;
            foreach (Range area in found.Areas)
                count += (int)adxRangeUtils.CellsCount(area);
            labelResult.Text = messages.SelectedCellsCountText.Replace("@", count.ToString());
            return count;
        }

        /// <summary>Cells of a type; for constants and formulas only the kinds of value in specialTypes (XlSpecialCellsValue bits), none when no kind is chosen.</summary>
        internal static Range FindByType(Range range, int typeIndex, int specialTypes)
        {
            XlCellType type = types[typeIndex];
            bool byKind = type == XlCellType.xlCellTypeConstants || type == XlCellType.xlCellTypeFormulas;
            if (byKind && specialTypes == 0)
                return null;
            return adxRangeUtils.SpecialCells(range, type, byKind ? (object)specialTypes : null);
        }

        /// <summary>
        /// Cells whose value meets the rule. valuesType: 0 numbers, 1 text, 2 dates; only cells holding
        /// that kind of value count, and the values typed are read the same way (a value that cannot be read matches nothing).
        /// Text compares without case; maximum and minimum are of the cells counted, uniques the values that stand once.
        /// </summary>
        internal static Range FindByValue(Range range, SelectMethod method, int valuesType, string text1, string text2)
        {
            var cells = new List<Range>();
            var keys = new List<object>();
            foreach (Range cell in used(range).Cells)
            {
                object key = read(valuesType == 2 ? cell.get_Value(Type.Missing) : cell.Value2, valuesType);
                if (key == null) continue;
                cells.Add(cell);
                keys.Add(key);
            }
            object v1 = parse(text1, valuesType), v2 = parse(text2, valuesType);
            string s1 = text1 ?? "";
            Range result = null;
            for (int i = 0; i < cells.Count; i++)
            {
                object x = keys[i];
                string s = x as string;
                bool ok;
                switch (method.Method)
                {
                    case ValuesMethods.Equal: ok = v1 != null && compare(x, v1) == 0; break;
                    case ValuesMethods.NotEqual: ok = v1 != null && compare(x, v1) != 0; break;
                    case ValuesMethods.Greater: ok = v1 != null && compare(x, v1) > 0; break;
                    case ValuesMethods.Less: ok = v1 != null && compare(x, v1) < 0; break;
                    case ValuesMethods.IntheRange: ok = v1 != null && v2 != null && compare(x, v1) >= 0 && compare(x, v2) <= 0; break;
                    case ValuesMethods.Outoftherange: ok = v1 != null && v2 != null && (compare(x, v1) < 0 || compare(x, v2) > 0); break;
                    case ValuesMethods.Maximum: ok = keys.TrueForAll(k => compare(x, k) >= 0); break;
                    case ValuesMethods.Minimum: ok = keys.TrueForAll(k => compare(x, k) <= 0); break;
                    case ValuesMethods.Uniques: ok = keys.FindAll(k => compare(x, k) == 0).Count == 1; break;
                    case ValuesMethods.Contain: ok = s != null && s.IndexOf(s1, StringComparison.CurrentCultureIgnoreCase) >= 0; break;
                    case ValuesMethods.NotContain: ok = s != null && s.IndexOf(s1, StringComparison.CurrentCultureIgnoreCase) < 0; break;
                    case ValuesMethods.BeginWith: ok = s != null && s.StartsWith(s1, StringComparison.CurrentCultureIgnoreCase); break;
                    default: ok = s != null && s.EndsWith(s1, StringComparison.CurrentCultureIgnoreCase); break;
                }
                if (ok)
                    result = result == null ? cells[i] : adxExcelUtils.Application.Union(result, cells[i]);
            }
            return result;
        }

        static Range used(Range range)
        {
            Range usedRange = ((_Worksheet)range.Worksheet).UsedRange;
            return adxExcelUtils.Application.Intersect(range, usedRange) ?? range;
        }

        static object read(object value, int valuesType)
        {
            if (valuesType == 1) return value is string && ((string)value).Length > 0 ? value : null;
            if (valuesType == 2) return value is DateTime ? (object)((DateTime)value).ToOADate() : null;
            return value is double ? value : null;
        }

        static object parse(string text, int valuesType)
        {
            double d;
            DateTime date;
            if (valuesType == 1) return string.IsNullOrEmpty(text) ? null : text;
            if (valuesType == 2) return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? (object)date.ToOADate() : null;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d) ? (object)d : null;
        }

        static int compare(object a, object b)
        {
            return a is string ? string.Compare((string)a, (string)b, StringComparison.CurrentCultureIgnoreCase) : ((double)a).CompareTo((double)b);
        }

        /// <summary>Cells whose format equals the sample cell's on every FormatMethods bit given; none when no bit is given.</summary>
        internal static Range FindByFormat(Range range, Range sample, int formatMethods)
        {
            if (formatMethods == 0 || sample == null)
                return null;
            string wanted = formatKey(sample, formatMethods);
            Range result = null;
            foreach (Range cell in used(range).Cells)
                if (formatKey(cell, formatMethods) == wanted)
                    result = result == null ? cell : adxExcelUtils.Application.Union(result, cell);
            return result;
        }

        static string formatKey(Range cell, int formatMethods)
        {
            string key = "";
            if ((formatMethods & (int)FormatMethods.FontColor) != 0) key += Convert.ToDouble(cell.Font.Color) + "|";
            if ((formatMethods & (int)FormatMethods.CellColor) != 0) key += Convert.ToDouble(cell.Interior.Color) + "|";
            if ((formatMethods & (int)FormatMethods.Bold) != 0) key += Convert.ToBoolean(cell.Font.Bold) + "|";
            if ((formatMethods & (int)FormatMethods.Italic) != 0) key += Convert.ToBoolean(cell.Font.Italic) + "|";
            if ((formatMethods & (int)FormatMethods.Underline) != 0) key += Convert.ToInt32(cell.Font.Underline) + "|";
            return key;
        }
    }
}
