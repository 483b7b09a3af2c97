/*
 * Backs the extract-rows wizard's column page and its extract step. FillTreeListColumns reads the
 * visible cells of the chosen range into the shared l2c object, builds its column list, and
 * mirrors that list into the tblDisplayColumns tree and the two column combo boxes. Checkbox edits
 * in the tree, the header checkbox and the select/clear buttons all end in
 * RefreshItemsCountLabels, which enables Next only while a column is ticked. StartExtract copies
 * every control's state into l2c through GetControlsData, runs l2c.Execute with Excel screen
 * updating off and a progress callback attached, and then persists the choices. Saved column
 * settings are reapplied only when the remembered range address matches the current one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace ObroVik.AddIns.XLExtractRows.Forms
{
    partial class Wizard : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Builds the multi-line summary for lblSingleRangeKeyColumns from control captions:
        /// region, split mode, its sub-option, destination, and a comma-joined options line. With
        /// only the headers and auto-fit boxes ticked the last line reads "Options: &lt;headers
        /// text&gt;, &lt;auto-fit text&gt;"; with none ticked it reads "Options: ".
        /// </summary>
        private void FillSettingsText()
        {
            string stReturn = string.Empty;

            stReturn = "Region: '" + edFirstRange.Text + "'\r\n";

            string stRow, stOptions;

            if (chLevel1_Group.Checked)
            {
                //column
                stRow = chLevel1_Group.Text + " '" + comboGroup.Text + "'";
                // In group mode the combo box names the grouping column, and the one-or-many
                // choice comes from whichever level-2 group option is checked.
                if (chLevel2_GroupOne.Checked)
                    stOptions = chLevel2_GroupOne.Text;
                else
                    stOptions = chLevel2_GroupMulti.Text;
            }
            else
            {
                //row
                stRow = chLevel1_Row.Text;
                // In row mode only the multi option names a column, the one chosen in comboName.
                if (chLevel2_RowOne.Checked)
                    stOptions = chLevel2_RowOne.Text;
                else
                    stOptions = chLevel2_RowMulti.Text + " named by '" + comboName.Text + "'";
            }

            stReturn += stRow + "\r\n" + stOptions + "\r\n";

            if (chDestBookNew.Checked)
                stRow = chDestBookNew.Text;
            else
                stRow = chDestBookCurrent.Text;

            stReturn += "Destination: " + stRow + "\r\n";

            // Reset so the options list starts empty; each separator is added only when something
            // already precedes it.
            stOptions = string.Empty;
            if (checkShowHeaders.Checked)
                stOptions = checkShowHeaders.Text;
            if (checkAutoFit.Checked)
            {
                if (stOptions != string.Empty)
                    stOptions += ", ";

                stOptions += checkAutoFit.Text;
            }
            // Skip-empty counts only while its checkbox is visible, the same test GetControlsData
            // applies.
            if (checkSkipEmpty.Visible && checkSkipEmpty.Checked)
            {
                if (stOptions != string.Empty)
                    stOptions += ", ";

                stOptions += checkSkipEmpty.Text;
            }
            stReturn += "Options: " + stOptions;


            lblSingleRangeKeyColumns.Text = stReturn;
        }

        #region Toolbox Form Controls

        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (AdxThreadInfo ati = new AdxThreadInfo())
            {
                // Shows the about form over the current tab, then refreshes the info panels from
                // the same thread-info object before it is disposed.
                ati.ShowAboutForm(pcMain.SelectedTabPage);
                UpdateInfoPanelsState(ati);
            }
        }

        private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowHelp();
        }

        private void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (AdxThreadInfo ati = new AdxThreadInfo())
            {
                // Hands the string from GenerateSupportMail to the shell to open.
                System.Diagnostics.Process.Start(ati.GenerateSupportMail());
            }
        }

        private void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActivateProduct();
        }
        #endregion

        /// <summary>
        /// Persists choices in two places. The six flags go through AppOptions.Save. The range
        /// address, header row count, switched-off columns and chosen column go into
        /// AdxAddin.OptionsTemp, and FillTreeListColumns reads them back only for the same range
        /// address.
        /// </summary>
        protected void SaveFormOptions()
        {
            AppOptions Temp = new AppOptions();
            Temp.boGroup = l2c.boGroup;
            Temp.boShowNames = l2c.boShowColNames;
            Temp.boSkipEmptyCells = l2c.boSkipEmptyCells;
            Temp.boAutoFitColumns = l2c.boAutoFitColumns;
            Temp.boToSameWorkbook = l2c.boToSameWorkbook;
            Temp.boToMultipleSheets = l2c.boToMultipleSheets;

            Temp.Save();

            AdxAddin.OptionsTemp.stRangeAddress = BaseRangeAddress;
            AdxAddin.OptionsTemp.inHeaderRows = l2c.inHeaderRows;
            AdxAddin.OptionsTemp.SaveListColumnsOff(l2c.SourceColumns);
            AdxAddin.OptionsTemp.SetColumnIndex(l2c.SourceColumns, l2c.inColumnIndex);
        }

        /// <summary>
        /// Restores only the six flags kept by AppOptions; column-level state is applied later in
        /// FillTreeListColumns.
        /// </summary>
        protected void LoadFormOptions()
        {
            AppOptions Temp = new AppOptions();
            Temp.Load();

            l2c.boGroup = Temp.boGroup;
            l2c.boShowColNames = Temp.boShowNames;
            l2c.boSkipEmptyCells = Temp.boSkipEmptyCells;
            l2c.boAutoFitColumns = Temp.boAutoFitColumns;
            l2c.boToSameWorkbook = Temp.boToSameWorkbook;
            l2c.boToMultipleSheets = Temp.boToMultipleSheets;
        }

        private void FillTreeListColumns()
        {
            tblDisplayColumns.Nodes.Clear();
            try
            {
                rangeExtractRows = this.GetBaseDataRange();

                // An all-empty range closes the wizard with Cancel before l2c is given a source
                // range.
                if (ObroVik.AddIns.Common.XL.adxRangeUtils.IsEmptyValuesRange(rangeExtractRows))
                {
                    ObroVik.AddIns.Common.Messages.ShowWarning("The Extract Data cannot process the selected range.\nPlease, make sure the selection contains any data and try again.", "Extract Data");
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                //range to extract on sheet
                l2c.rangeSource = rangeExtractRows.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible, System.Reflection.Missing.Value);

                // GetHeaders yields 1 or 0 from the headers checkbox.
                l2c.inHeaderRows = GetHeaders();

                //create a new list of source range columns and fill it
                l2c.InitColumnsList();

                //fill Columns structure's key fields from temporary variable
                if (AdxAddin.OptionsTemp.stRangeAddress == BaseRangeAddress)
                {
                    // Saved switched-off columns are loaded only when the remembered address
                    // equals BaseRangeAddress, so settings from a different range are not applied.
                    AdxAddin.OptionsTemp.LoadListColumnsOff(l2c.SourceColumns);

                    // inColumnIndex is kept 1-based. Here GetColumnIndex's result gets 1 added,
                    // FillColumnNames4ComboBox subtracts 1 to get a combo index, and
                    // GetControlsData adds 1 to SelectedIndex.
                    if (AdxAddin.OptionsTemp.stColumn != null)
                        l2c.inColumnIndex = AdxAddin.OptionsTemp.GetColumnIndex(l2c.SourceColumns) + 1;  //variable to combo box index
                }

                // The tree is filled before the count is refreshed, because the count reads the
                // tree's checkbox cells.
                FillColumnNames();

                RefreshItemsCountLabels();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns "" for null so the empty-name checks and tree cells never receive null.
        /// </summary>
        private string Object2String(Object obj)
        {
            if (obj == null)
                return "";
            else
                return obj.ToString();
        }

        #region Fill TreeList Columns

        /// <summary>
        /// Rebuilds the tree from l2c.SourceColumns, one root node per column in list order, then
        /// refills both combo boxes from the same list.
        /// </summary>
        private void FillColumnNames()
        {
            tblDisplayColumns.BeginUnboundLoad();
            try
            {
                tblDisplayColumns.Nodes.Clear();

                string stColumnFormat;
                // Columns without a header name get a generated caption, parenthesised when
                // headers are on to show the header cell was blank. For example, an stColumn of
                // "C" gives "Column C" or "(Column C)".
                if (l2c.inHeaderRows == 0)
                    stColumnFormat = "Column {0}";
                else
                    stColumnFormat = "(Column {0})";

                for (int i = 0; i <= l2c.SourceColumns.Count - 1; i++)
                {
                    string stName = Object2String(l2c.SourceColumns[i].stName);
                    // if no name (No headers) then name = Column [column name]
                    if (stName == "")
                        stName = string.Format(stColumnFormat, l2c.SourceColumns[i].stColumn);

                    // Node values follow the tree's column order: use flag, display name,
                    // first-row value. A parent of -1 makes each node a root node.
                    // SetUse4SourceColumns relies on this append order.
                    tblDisplayColumns.AppendNode(new object[] { l2c.SourceColumns[i].boUse, stName, Object2String(l2c.SourceColumns[i].stFirstRowValue) }, -1);
                }
            }
            finally
            {
                // The finally block keeps the tree from staying in load mode if building an entry
                // throws.
                tblDisplayColumns.EndUnboundLoad();
            }

            FillColumnNames4ComboBox(comboGroup);
            FillColumnNames4ComboBox(comboName);
        }

        #endregion

        /// <summary>
        /// Zero ticked columns disables Next; one or more enables it.
        /// </summary>
        private void RefreshItemsCountLabels()
        {
            int KeyColumnsSSR_CheckedCount = GetKeyColumnsSSR_CheckedCount();
            btnNext.Enabled = (KeyColumnsSSR_CheckedCount > 0);
            lblSelectedCount.Text = KeyColumnsSSR_CheckedCount.ToString();
        }

        private int GetKeyColumnsSSR_CheckedCount()
        {
            int result = 0;
            for (int i = 0; i <= tblDisplayColumns.Nodes.Count - 1; i++)
            {
                // The cast expects every checkbox cell to hold a bool, as FillColumnNames and
                // SetAllKeyColumnsCheckedState store it.
                if ((bool)(tblDisplayColumns.Nodes[i].GetValue(CheckboxColumn)))
                    result++;
            }
            return result;
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // One handler serves both buttons, told apart by sender.
            if (sender == btnSelectAll)
                SetAllKeyColumnsCheckedState(true);
            else if (sender == btnClearAll)
                SetAllKeyColumnsCheckedState(false);
        }

        private void SetAllKeyColumnsCheckedState(bool AChecked)
        {
            // The updates are batched inside Begin/EndUnboundLoad, and the count refresh runs
            // afterwards so it sees the final values.
            tblDisplayColumns.BeginUnboundLoad();
            for (int i = 0; i <= tblDisplayColumns.Nodes.Count - 1; i++)
            {
                tblDisplayColumns.Nodes[i].SetValue(CheckboxColumn, AChecked);
            }
            tblDisplayColumns.EndUnboundLoad();
            RefreshItemsCountLabels();
        }

        /// <summary>
        /// Flips the stored flag itself from the node's current value, then refreshes the count so
        /// the label and Next button follow each click.
        /// </summary>
        private void tblDisplayColumns_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column == CheckboxColumn)
            {
                if (e.Node != null)
                {
                    bool val = !(bool)(e.Node.GetValue(CheckboxColumn));
                    e.Node.SetValue(CheckboxColumn, val);
                    RefreshItemsCountLabels();
                }
            }
        }

        private void ProgressBarStepPerform()
        {
            // Update repaints the bar at once instead of waiting for the message loop.
            pbSearch.PerformStep();
            pbSearch.Update();
        }

        private void StartExtract()
        {
            bool boError = false;

            // Controls are read first so l2c holds the final settings before the progress range
            // and Execute use them.
            GetControlsData();

            pbSearch.Properties.Step = 1;
            pbSearch.Properties.PercentView = true;
            pbSearch.Properties.Minimum = 0;
            // There is one progress step per inSkipProgressBarChange rows, using integer division.
            // For example, 1000 source rows with a skip of 10 give a maximum of 100.
            pbSearch.Properties.Maximum = l2c.inSourceRows / l2c.inSkipProgressBarChange;

            // l2c calls ProgressBarStepPerform back during Execute and is given the wizard form.
            // Both are detached after Execute returns.
            l2c.ProgressBarStepProc = ProgressBarStepPerform;
            l2c.hwndWizard = System.Windows.Forms.Form.FromHandle(Handle);
            // Screen updating stays off for the whole run and is turned back on only after the
            // starting selection is restored.
            AdxAddin.ExcelApp.ScreenUpdating = false;
            l2c.Execute(out boError);
            this.RestoreBackStartingSelection();
            AdxAddin.ExcelApp.ScreenUpdating = true;
            l2c.ProgressBarStepProc = null;
            l2c.hwndWizard = null;

            // Options are saved whether or not Execute reported an error. l2c is released only on
            // success, so after an error it stays in place.
            SaveFormOptions();
            if (!boError)
                l2c = null;
        }

        /// <summary>
        /// Activates the source sheet, then the sheet that was active after extraction, so the user
        /// ends on that sheet. Both COM references are released in finally even if activation
        /// throws.
        /// </summary>
        private void RestoreBackStartingSelection()
        {
            Microsoft.Office.Interop.Excel.Worksheet currentSheet = null;
            Microsoft.Office.Interop.Excel.Worksheet sourceSheet = null;
            try
            {
                currentSheet = (Microsoft.Office.Interop.Excel.Worksheet)ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ActiveSheet;
                sourceSheet = StartingRange.Worksheet;
                ObroVik.AddIns.Common.XL.adxWorksheetUtils.Activate(sourceSheet);
                ObroVik.AddIns.Common.XL.adxWorksheetUtils.Activate(currentSheet);
            }
            finally
            {
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(currentSheet);
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(sourceSheet);
            }
        }

        private void checkHeaders_Changed(object sender, EventArgs e)
        {
            // Tick flags are copied from the tree into SourceColumns before FillColumnNames
            // rebuilds the nodes from them; otherwise ticks made so far would be lost.
            l2c.inHeaderRows = GetHeaders();

            SetUse4SourceColumns();

            FillColumnNames();

            // The range selection is refreshed only once a source range exists.
            if (l2c.rangeSource != null)
                SelectRahgeWithoutHeaders();
        }

        /// <summary>
        /// The checkbox shows whether header rows exist, and it is locked when boHasTableHeader is
        /// set.
        /// </summary>
        private void SetHeaders(int inHeaderRows)
        {
            if (inHeaderRows == 0)
                checkHeaders.EditValue = false;
            else
                checkHeaders.EditValue = true;

            checkHeaders.Enabled = !boHasTableHeader;
        }

        private int GetHeaders()
        {
            if (checkHeaders.Checked == true)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Uses the same naming rule as FillColumnNames. The current selection is captured before
        /// Clear and reapplied afterwards.
        /// </summary>
        private void FillColumnNames4ComboBox(ComboBoxEdit cbx)
        {
            string stColumnFormat;
            if (l2c.inHeaderRows == 0)
                stColumnFormat = "Column {0}";
            else
                stColumnFormat = "(Column {0})";

            int inIndex = cbx.SelectedIndex;

            cbx.Properties.Items.Clear();

            for (int i = 0; i <= l2c.SourceColumns.Count - 1; i++)
            {
                string stName = Object2String(l2c.SourceColumns[i].stName);
                // if no name (No headers) then name = Column [column name]
                if (stName == "")
                    stName = string.Format(stColumnFormat, l2c.SourceColumns[i].stColumn);

                cbx.Properties.Items.Add(stName);
            }

            // An index of -1 means a first fill: use the remembered column if one was saved,
            // otherwise the first item.
            if (inIndex < 0)
            {
                if (AdxAddin.OptionsTemp.stColumn == null)
                    cbx.SelectedIndex = 0;
                else
                    cbx.SelectedIndex = l2c.inColumnIndex - 1;
            }
            else
                cbx.SelectedIndex = inIndex;
        }

        /// <summary>
        /// Uses each node's Id as the index into SourceColumns, so Ids must match the list
        /// positions appended by FillColumnNames.
        /// </summary>
        private void SetUse4SourceColumns()
        {
            foreach (TreeListNode tn in tblDisplayColumns.Nodes)
                l2c.SourceColumns[tn.Id].boUse = (bool)(tn.GetValue(CheckboxColumn));
        }

        /// <summary>
        /// Copies every control's state into l2c ahead of Execute.
        /// </summary>
        private void GetControlsData()
        {
            SetUse4SourceColumns();

            l2c.inHeaderRows = (bool)checkHeaders.EditValue ? 1 : 0;

            l2c.boGroup = (bool)chLevel1_Group.EditValue;
            // Group mode always takes the column from comboGroup. Row mode sets it only for the
            // multi option; otherwise the previous value stays.
            if (l2c.boGroup)
            {
                l2c.inColumnIndex = comboGroup.SelectedIndex + 1;
                l2c.boToMultipleSheets = chLevel2_GroupMulti.Checked;
            }
            else
            {
                l2c.boToMultipleSheets = chLevel2_RowMulti.Checked;
                if (chLevel2_RowMulti.Checked)
                    l2c.inColumnIndex = comboName.SelectedIndex + 1;
            }

            l2c.boToSameWorkbook = chDestBookCurrent.Checked;
            // The destination choice is also kept on the form in boResultToSameWorkbook.
            boResultToSameWorkbook = chDestBookCurrent.Checked;

            l2c.boShowColNames = checkShowHeaders.Checked;
            l2c.boSkipEmptyCells = checkSkipEmpty.Visible && checkSkipEmpty.Checked;
            l2c.boAutoFitColumns = checkAutoFit.Checked;
        }

        /// <summary>
        /// Counts non-hidden rows and returns true as soon as inRows of them are found. With five
        /// rows, rows 2 and 4 hidden and inRows 3, it returns true at row 5. An inRows of zero or
        /// less never counts down to zero, so the result is false.
        /// </summary>
        public bool IsRangeHasVisibleRows(Microsoft.Office.Interop.Excel.Range range, int inRows)
        {
            foreach (Microsoft.Office.Interop.Excel.Range r in range.Rows)
            {
                if ((bool)r.EntireRow.Hidden == false)
                {
                    inRows--;
                    if (inRows == 0)
                        return true;
                }
            }

            return false;
        }

        private void chLevel1_Group_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the group checkbox's new value on to SetActions4Groups.
            SetActions4Groups((bool)(sender as CheckEdit).EditValue);
        }

        #region "Dpi aware code"
        private int GetSizeFromDpiInt(int BaseSize)
        {
            // This overload creates its own Graphics and disposes it after measuring.
            Graphics g = CreateGraphics();
            int res = GetSizeFromDpiInt(g, BaseSize);
            g.Dispose();
            return res;
        }
        private int GetSizeFromDpiInt(Graphics g, int BaseSize)
        {
            // Scales a 96-DPI size by the horizontal DPI. Convert.ToInt32 rounds to nearest with
            // ties to even, so a size of 2 gives 3 at 144 DPI but 2 at 120 DPI (from 2.5).
            float dpi = BaseSize * (g.DpiX / 96);
            return Convert.ToInt32(dpi);
        }
        private void SetDpiScaling()
        {
            Graphics g = CreateGraphics();
            // Both buttons are moved right by the DPI-scaled equivalent of 2 pixels.
            btnSelectAll.Location = new Point(btnSelectAll.Left + GetSizeFromDpiInt(g, 2), btnSelectAll.Top);
            btnClearAll.Location = new Point(btnClearAll.Left + GetSizeFromDpiInt(g, 2), btnClearAll.Top);
            g.Dispose();
        }
        #endregion

        #region EmbeddedCheckBox in header
        private void tblDisplayColumns_CustomDrawColumnHeader(object sender, DevExpress.XtraTreeList.CustomDrawColumnHeaderEventArgs e)
        {
            if (e.Column == CheckboxColumn)
            {
                // The header checkbox is a 12x12 box inset 3 pixels plus
                // headerCheckEditLocationOffset. MouseUp recomputes the same rectangle, so the two
                // must stay equal.
                int offset = 3;
                Rectangle newCheckEditBounds = new Rectangle(e.Bounds.Left + offset + headerCheckEditLocationOffset.X, e.Bounds.Top + offset + headerCheckEditLocationOffset.Y, 12, 12);
                ColumnInfo info = (ColumnInfo)e.ObjectArgs;

                // A caption starting within 15 pixels of the left is shifted 15 pixels right so it
                // does not sit under the box.
                if (info.CaptionRect.Left < 15)
                    info.CaptionRect = new Rectangle(new Point(info.CaptionRect.Left + 15, info.CaptionRect.Top), info.CaptionRect.Size);
                e.Painter.DrawObject(info);

                DrawHeaderCheckBox(e.Graphics, headerCheckEdit, newCheckEditBounds, Get_IsAllChecked());
                // Setting Handled stops the default header painting from drawing over the
                // checkbox.
                e.Handled = true;
            }
        }
        protected void DrawHeaderCheckBox(Graphics g, RepositoryItemCheckEdit edit, Rectangle r, bool Checked)
        {
            // Paints a check box straight from the repository item without creating an editor
            // control. The temporary GraphicsCache is disposed after drawing.
            DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo vi = edit.CreateViewInfo() as DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo;
            DevExpress.XtraEditors.Drawing.CheckEditPainter painter = edit.CreatePainter() as DevExpress.XtraEditors.Drawing.CheckEditPainter;
            vi.EditValue = Checked;
            vi.Bounds = r;
            vi.CalcViewInfo(g);
            DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs args = new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(vi, new GraphicsCache(g), r);
            painter.Draw(args);
            args.Cache.Dispose();
        }
        private static bool IsAllChecked_Deprecated(TreeListNodes nodes, DevExpress.XtraTreeList.Columns.TreeListColumn columnWithCheckbox)
        {
            foreach (TreeListNode node in nodes)
            {
                if (!(bool)node.GetValue(columnWithCheckbox))
                    return false;
            }
            return true;
        }

        bool Get_IsAllChecked()
        {
            // The header box shows checked only when every row is ticked.
            return ObroVik.AddIns.Common.HeaderCheckBoxUtils.IsAllChecked(tblDisplayColumns.Nodes, CheckboxColumn);
        }
        private void tblDisplayColumns_MouseUp(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            Point pt = new Point(e.X, e.Y);
            TreeListHitInfo tNode = tree.CalcHitInfo(pt);
            // Reacts only to clicks on the checkbox column's header, and only inside the box's
            // rectangle.
            if (tNode.Column == CheckboxColumn && tNode.HitInfoType == HitInfoType.Column)
            {
                ColumnInfo info = tree.ViewInfo.ColumnsInfo[tNode.Column];
                int offset = 3;
                Rectangle r = info.Bounds;
                Rectangle newCheckEditBounds = new Rectangle(r.Left + offset + headerCheckEditLocationOffset.X, info.Bounds.Top + offset + headerCheckEditLocationOffset.Y, 12, 12);

                if (newCheckEditBounds.Contains(pt))
                    EmbeddedCheckBoxChecked(tree);
            }
        }
        void EmbeddedCheckBoxChecked(DevExpress.XtraTreeList.TreeList tree)
        {
            // If all columns are ticked, all are cleared; otherwise, including a partly ticked
            // list, all are ticked.
            SetAllKeyColumnsCheckedState(!Get_IsAllChecked());
        }
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is TreeList)
            {
                TreeList tree = (TreeList)e.SelectedControl;
                TreeListHitInfo hi = tree.CalcHitInfo(e.ControlMousePosition);
                if (hi.HitInfoType == HitInfoType.Column && hi.Column == CheckboxColumn)
                {
                    object o = new TreeListCellToolTipInfo(hi.Node, hi.Column, null);
                    // The tooltip text follows the current all-checked state.
                    string info = Get_IsAllChecked() ? "Clear this checkbox to unselect all columns." : "Tick this checkbox to select all columns.";
                    e.Info = new ToolTipControlInfo(o, info);
                }
            }
        }
        private void repositoryItemCheckEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // Commits the in-place checkbox value to the tree as soon as it changes.
            tblDisplayColumns.PostEditor();
        }
        #endregion
        private void Wizard_Shown(object sender, EventArgs e)
        {
        }
        private void Wizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Resets the owner set for this form once it closes.
            ObroVik.AddIns.Common.XL.adxExcelUtils.ResetFormOwner(this);
        }
    }
}
