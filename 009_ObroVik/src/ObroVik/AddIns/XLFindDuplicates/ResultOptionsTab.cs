/*
 * Builds the wizard step where the user picks how duplicate cells are compared and how the table
 * is read, and mirrors each choice into the shared Options.Instance settings. The constructor
 * creates the controls, copies the stored settings into them, then applies localized captions and
 * tooltips. Each control's change handler writes its new state straight back to Options.Instance,
 * so there is no separate save step. The four "same ..." boxes are a group routed through
 * checkBoxChanged, which will not let the last checked one be cleared.
 */
using System;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.XLFindDuplicates
{
    public class ResultOptionsTab : CustomTab
    {
        public readonly FDCWizard Owner;

        /// <summary>
        /// The four match-criteria boxes that checkBoxChanged counts; the other boxes are outside
        /// this group and may all be cleared.
        /// </summary>
        private List<AdxControls.CheckBox> checkBoxes;
        /// <summary>
        /// Re-entry guard for checkBoxChanged, set while a group change is handled so the event
        /// raised by its own reverting assignment is ignored.
        /// </summary>
        private bool cbChanging

            ;

        internal ResultOptionsTab(FDCWizard wizard)
        {
            Owner = wizard;

            // Must run first: it creates the controls the list below holds and wires their change
            // handlers.
            InitializeComponent();
            ID = 3;
            stepsPainter.LineStep = ID;

            checkBoxes = new List<AdxControls.CheckBox>();
            checkBoxes.Add(cbSameValues);
            checkBoxes.Add(cbSameFormulas);
            checkBoxes.Add(cbSameColor);
            checkBoxes.Add(cbSameFontColor);

            cbSameValues.Checked = Options.Instance.SameValues;
            cbSameFormulas.Checked = Options.Instance.SameFormulas;
            cbSameColor.Checked = Options.Instance.SameColor;
            cbSameFontColor.Checked = Options.Instance.SameFontColor;

            // When all four stored flags are false, no box is checked, so Same values is forced
            // on; its handler is already wired, so that choice also reaches Options.SameValues.
            if (checkBoxes.Count(cb => cb.Checked) <= 0)
            {
                cbSameValues.Checked = true;
            }

            cbCaseSensitive.Checked = Options.Instance.CaseSensitive;
            // The control shows only yes or no here: a stored HeaderRows of 3 appears as 1, and 0
            // stays 0.
            cbHasHeaderRow.RowsCount = (Options.Instance.HeaderRows > 0) ? 1 : 0;

            cbSkipEmptyCells.Checked = Options.Instance.SkipEmptyCells;
            cbIgnoreExtraSpaces.Checked = Options.Instance.IgnoreExtraSpaces;

            applyLanguage();
        }

        private void applyLanguage()
        {
            wizardStepControl.CaptionText = Localization.ui.txtSelectOptions;
            wizardStepControl.StepText = string.Empty;

            // Each color tooltip joins two localized messages on separate lines with CRLF.
            AdxControls.Utils.SetTooltip(infoTipSameColor, string.Format("{0}\r\n{1}", Localization.messages.msgDefaultBackColorIsIgnored, Localization.messages.msgSlowWhenUseConditionalFormating));
            AdxControls.Utils.SetTooltip(infoTipSameFontColor, string.Format("{0}\r\n{1}", Localization.messages.msgDefaultFontColorIsIgnored, Localization.messages.msgSlowWhenUseConditionalFormating));

            AdxControls.Utils.SetTooltip(infoTipSkipEmptyCells, Localization.messages.msgSkipCellsHaveNoValuesAndFormulas);
        }

        /// <summary>
        /// Runs action for a group box unless that would leave no box checked. Example: with only
        /// Same values checked, clearing it counts zero checked boxes, sets it back to true and
        /// returns without calling action, so Options.SameValues stays true; the event raised by
        /// that reset finds cbChanging set and does nothing. The finally block clears the flag on
        /// both paths.
        /// </summary>
        private void checkBoxChanged(AdxControls.CheckBox cb, Action<AdxControls.CheckBox> action)
        {
            if (!cbChanging)
            {
                cbChanging = true;

                try
                {
                    if (!cb.Checked)
                    {
                        if (checkBoxes.Count(c => c.Checked) <= 0)
                        {
                            cb.Checked = true;
                            return;
                        }
                    }

                    action.Invoke(cb);
                }
                finally
                {
                    cbChanging = false;
                }
            }
        }

        private void cbSameValues_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxChanged(cbSameValues, cb => Options.Instance.SameValues = cb.Checked);
        }

        private void cbSameFormulas_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxChanged(cbSameFormulas, cb => Options.Instance.SameFormulas = cb.Checked);
        }

        private void cbSameColor_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxChanged(cbSameColor, cb => Options.Instance.SameColor = cb.Checked);
        }

        private void cbSameFontColor_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxChanged(cbSameFontColor, cb => Options.Instance.SameFontColor = cb.Checked);
        }

        private void cbHasHeaderRow_RowsCountChanged(object sender, EventArgs e)
        {
            // Stores the raw count, unlike the constructor, which collapses any positive stored
            // value to 1.
            Options.Instance.HeaderRows = cbHasHeaderRow.RowsCount; 
        }

        private void cbCaseSensitive_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.CaseSensitive = cbCaseSensitive.Checked;
        }

        private void cbSkipEmptyCells_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.SkipEmptyCells = cbSkipEmptyCells.Checked;
        }

        private void cbIgnoreExtraSpaces_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.IgnoreExtraSpaces = cbIgnoreExtraSpaces.Checked;
        }

        #region Designer generated code

        private IContainer components;

        private AdxControls.CheckBox cbSameValues;
        private AdxControls.CheckBox cbSameFormulas;
        private AdxControls.CheckBox cbSameColor;
        private AdxControls.CheckBox cbSameFontColor;
        internal AdxControls.CheckBoxHeaderRows cbHasHeaderRow;
        private AdxControls.CheckBox cbCaseSensitive;
        private AdxControls.CheckBox cbSkipEmptyCells;
        private AdxControls.CheckBox cbIgnoreExtraSpaces;
        private AdxControls.LineSeparator lineSeparator1;
        private AdxControls.InfoTip infoTipSameColor;
        private AdxControls.InfoTip infoTipSameFontColor;
        private AdxControls.InfoTip infoTipSkipEmptyCells;

        protected override void Dispose(bool disposing)
        {
            // components stays null unless something assigns it, and InitializeComponent here does
            // not.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbSameValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbSameFormulas = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbSameColor = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbSameFontColor = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbHasHeaderRow = new ObroVik.AddIns.AdxControls.CheckBoxHeaderRows();
            this.cbCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbSkipEmptyCells = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbIgnoreExtraSpaces = new ObroVik.AddIns.AdxControls.CheckBox();
            this.lineSeparator1 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.infoTipSameColor = new ObroVik.AddIns.AdxControls.InfoTip();
            this.infoTipSameFontColor = new ObroVik.AddIns.AdxControls.InfoTip();
            this.infoTipSkipEmptyCells = new ObroVik.AddIns.AdxControls.InfoTip();
            this.SuspendLayout();
            // 
            // cbSameValues
            // 
            this.cbSameValues.AutoSize = true;
            this.cbSameValues.Location = new System.Drawing.Point(127, 81);
            this.cbSameValues.Name = "cbSameValues";
            this.cbSameValues.Size = new System.Drawing.Size(86, 19);
            this.cbSameValues.TabIndex = 23;
            this.cbSameValues.Text = "Same values";
            this.cbSameValues.UseDefaultStyle = true;
            this.cbSameValues.UseVisualStyleBackColor = true;
            this.cbSameValues.CheckedChanged += new System.EventHandler(this.cbSameValues_CheckedChanged);
            // 
            // cbSameFormulas
            // 
            this.cbSameFormulas.AutoSize = true;
            this.cbSameFormulas.Location = new System.Drawing.Point(127, 108);
            this.cbSameFormulas.Name = "cbSameFormulas";
            this.cbSameFormulas.Size = new System.Drawing.Size(100, 19);
            this.cbSameFormulas.TabIndex = 24;
            this.cbSameFormulas.Text = "Same formulas";
            this.cbSameFormulas.UseDefaultStyle = true;
            this.cbSameFormulas.UseVisualStyleBackColor = true;
            this.cbSameFormulas.CheckedChanged += new System.EventHandler(this.cbSameFormulas_CheckedChanged);
            // 
            // cbSameColor
            // 
            this.cbSameColor.AutoSize = true;
            this.cbSameColor.Location = new System.Drawing.Point(127, 135);
            this.cbSameColor.Name = "cbSameColor";
            this.cbSameColor.Size = new System.Drawing.Size(117, 19);
            this.cbSameColor.TabIndex = 25;
            this.cbSameColor.Text = "Same background";
            this.cbSameColor.UseDefaultStyle = true;
            this.cbSameColor.UseVisualStyleBackColor = true;
            this.cbSameColor.CheckedChanged += new System.EventHandler(this.cbSameColor_CheckedChanged);
            // 
            // cbSameFontColor
            // 
            this.cbSameFontColor.AutoSize = true;
            this.cbSameFontColor.Location = new System.Drawing.Point(127, 162);
            this.cbSameFontColor.Name = "cbSameFontColor";
            this.cbSameFontColor.Size = new System.Drawing.Size(105, 19);
            this.cbSameFontColor.TabIndex = 26;
            this.cbSameFontColor.Text = "Same font color";
            this.cbSameFontColor.UseDefaultStyle = true;
            this.cbSameFontColor.UseVisualStyleBackColor = true;
            this.cbSameFontColor.CheckedChanged += new System.EventHandler(this.cbSameFontColor_CheckedChanged);
            // 
            // cbHasHeaderRow
            // 
            this.cbHasHeaderRow.Location = new System.Drawing.Point(127, 218);
            this.cbHasHeaderRow.MaxRowsCount = 2147483647;
            this.cbHasHeaderRow.Name = "cbHasHeaderRow";
            this.cbHasHeaderRow.RowsCount = 0;
            this.cbHasHeaderRow.Size = new System.Drawing.Size(163, 24);
            this.cbHasHeaderRow.TabIndex = 27;
            this.cbHasHeaderRow.TableName = null;
            this.cbHasHeaderRow.Text = "&My table has headers";
            this.cbHasHeaderRow.RowsCountChanged += new System.EventHandler(this.cbHasHeaderRow_RowsCountChanged);
            // 
            // cbCaseSensitive
            // 
            this.cbCaseSensitive.AutoSize = true;
            this.cbCaseSensitive.Location = new System.Drawing.Point(127, 247);
            this.cbCaseSensitive.Name = "cbCaseSensitive";
            this.cbCaseSensitive.Size = new System.Drawing.Size(133, 19);
            this.cbCaseSensitive.TabIndex = 28;
            this.cbCaseSensitive.Text = "Case-sensitive match";
            this.cbCaseSensitive.UseDefaultStyle = true;
            this.cbCaseSensitive.UseVisualStyleBackColor = true;
            this.cbCaseSensitive.CheckedChanged += new System.EventHandler(this.cbCaseSensitive_CheckedChanged);
            // 
            // cbSkipEmptyCells
            // 
            this.cbSkipEmptyCells.AutoSize = true;
            this.cbSkipEmptyCells.Location = new System.Drawing.Point(127, 274);
            this.cbSkipEmptyCells.Name = "cbSkipEmptyCells";
            this.cbSkipEmptyCells.Size = new System.Drawing.Size(106, 19);
            this.cbSkipEmptyCells.TabIndex = 29;
            this.cbSkipEmptyCells.Text = "Skip empty cells";
            this.cbSkipEmptyCells.UseDefaultStyle = true;
            this.cbSkipEmptyCells.UseVisualStyleBackColor = true;
            this.cbSkipEmptyCells.CheckedChanged += new System.EventHandler(this.cbSkipEmptyCells_CheckedChanged);
            // 
            // cbIgnoreExtraSpaces
            // 
            this.cbIgnoreExtraSpaces.AutoSize = true;
            this.cbIgnoreExtraSpaces.Location = new System.Drawing.Point(126, 301);
            this.cbIgnoreExtraSpaces.Name = "cbIgnoreExtraSpaces";
            this.cbIgnoreExtraSpaces.Size = new System.Drawing.Size(122, 19);
            this.cbIgnoreExtraSpaces.TabIndex = 30;
            this.cbIgnoreExtraSpaces.Text = "Ignore extra spaces";
            this.cbIgnoreExtraSpaces.UseDefaultStyle = true;
            this.cbIgnoreExtraSpaces.UseVisualStyleBackColor = true;
            this.cbIgnoreExtraSpaces.CheckedChanged += new System.EventHandler(this.cbIgnoreExtraSpaces_CheckedChanged);
            // 
            // lineSeparator1
            // 
            this.lineSeparator1.Location = new System.Drawing.Point(69, 196);
            this.lineSeparator1.Name = "lineSeparator1";
            this.lineSeparator1.Size = new System.Drawing.Size(273, 14);
            this.lineSeparator1.TabIndex = 31;
            this.lineSeparator1.TabStop = false;
            this.lineSeparator1.Text = "lineSeparator1";
            this.lineSeparator1.UseDefaultStyle = true;
            // 
            // infoTipSameColor
            // 
            this.infoTipSameColor.AutoSize = true;
            this.infoTipSameColor.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.None;
            this.infoTipSameColor.Location = new System.Drawing.Point(245, 137);
            this.infoTipSameColor.Name = "infoTipSameColor";
            this.infoTipSameColor.ShowTopLeft = false;
            this.infoTipSameColor.Size = new System.Drawing.Size(16, 16);
            this.infoTipSameColor.TabIndex = 56;
            this.infoTipSameColor.TabStop = false;
            // 
            // infoTipSameFontColor
            // 
            this.infoTipSameFontColor.AutoSize = true;
            this.infoTipSameFontColor.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.None;
            this.infoTipSameFontColor.Location = new System.Drawing.Point(233, 164);
            this.infoTipSameFontColor.Name = "infoTipSameFontColor";
            this.infoTipSameFontColor.ShowTopLeft = false;
            this.infoTipSameFontColor.Size = new System.Drawing.Size(16, 16);
            this.infoTipSameFontColor.TabIndex = 57;
            this.infoTipSameFontColor.TabStop = false;
            // 
            // infoTipSkipEmptyCells
            // 
            this.infoTipSkipEmptyCells.AutoSize = true;
            this.infoTipSkipEmptyCells.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.None;
            this.infoTipSkipEmptyCells.Location = new System.Drawing.Point(234, 276);
            this.infoTipSkipEmptyCells.Name = "infoTipSkipEmptyCells";
            this.infoTipSkipEmptyCells.ShowTopLeft = false;
            this.infoTipSkipEmptyCells.Size = new System.Drawing.Size(16, 16);
            this.infoTipSkipEmptyCells.TabIndex = 58;
            this.infoTipSkipEmptyCells.TabStop = false;
            // 
            // ResultOptionsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.Controls.Add(this.infoTipSkipEmptyCells);
            this.Controls.Add(this.infoTipSameFontColor);
            this.Controls.Add(this.infoTipSameColor);
            this.Controls.Add(this.lineSeparator1);
            this.Controls.Add(this.cbIgnoreExtraSpaces);
            this.Controls.Add(this.cbSkipEmptyCells);
            this.Controls.Add(this.cbCaseSensitive);
            this.Controls.Add(this.cbHasHeaderRow);
            this.Controls.Add(this.cbSameFontColor);
            this.Controls.Add(this.cbSameColor);
            this.Controls.Add(this.cbSameFormulas);
            this.Controls.Add(this.cbSameValues);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ID = 3;
            this.Name = "ResultOptionsTab";
            this.Size = new System.Drawing.Size(600, 360);
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.Controls.SetChildIndex(this.cbSameValues, 0);
            this.Controls.SetChildIndex(this.cbSameFormulas, 0);
            this.Controls.SetChildIndex(this.cbSameColor, 0);
            this.Controls.SetChildIndex(this.cbSameFontColor, 0);
            this.Controls.SetChildIndex(this.cbHasHeaderRow, 0);
            this.Controls.SetChildIndex(this.cbCaseSensitive, 0);
            this.Controls.SetChildIndex(this.cbSkipEmptyCells, 0);
            this.Controls.SetChildIndex(this.cbIgnoreExtraSpaces, 0);
            this.Controls.SetChildIndex(this.lineSeparator1, 0);
            this.Controls.SetChildIndex(this.infoTipSameColor, 0);
            this.Controls.SetChildIndex(this.infoTipSameFontColor, 0);
            this.Controls.SetChildIndex(this.infoTipSkipEmptyCells, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
