/*
 * Wizard page where the user picks what happens to the found cells: clear all, clear contents,
 * clear formats, highlight with a color, or select them. A dictionary pairs each ResultAction with
 * its radio button. The constructor uses it to check the saved action, and the shared
 * CheckedChanged handler uses it in reverse to write the choice to the Options singleton at once,
 * as the color picker does for the highlight color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using ObroVik.AddIns.XLFindDuplicates.Localization;

namespace ObroVik.AddIns.XLFindDuplicates
{
    /// <summary>
    /// Choose what to do with dublicates tab
    /// </summary>
    public class SelectActionTab : CustomTab
    {
        /// <summary>
        /// Maps each result action to its radio button; it is filled after InitializeComponent has
        /// created the buttons.
        /// </summary>
        private Dictionary<ResultAction, ObroVik.AddIns.AdxControls.RadioButton> selectActionChecks;

        public readonly FDCWizard Owner;

        internal SelectActionTab(FDCWizard wizard)
        {
            this.Owner = wizard;
            this.InitializeComponent();

            this.ID = 4;
            this.stepsPainter.LineStep = this.ID;

            this.selectActionChecks = new Dictionary<ResultAction, ObroVik.AddIns.AdxControls.RadioButton>();
            this.selectActionChecks.Add(ResultAction.ClearAll, this.rbClearAll);
            this.selectActionChecks.Add(ResultAction.ClearContents, this.rbClearContents);
            this.selectActionChecks.Add(ResultAction.ClearFormat, this.rbClearFormat);
            this.selectActionChecks.Add(ResultAction.HiglightCells, this.rbHighlightCells);
            this.selectActionChecks.Add(ResultAction.SelectCells, this.rbSelectCells);

            AdxControls.RadioButton rbCheck;
            // The dictionary must be filled before any button is checked here, because checking
            // one fires the handler that looks the button up in it. If the saved action has no
            // entry, the designer default, Clear all, stays checked.
            if (this.selectActionChecks.TryGetValue(Options.Instance.ResultAction, out rbCheck))
            {
                rbCheck.Checked = true;
            }

            this.colorPickerHiglightColor.Color = Options.Instance.HighlightColor;
            this.applyLanguage();
        }

        private void applyLanguage()
        {
            this.wizardStepControl.CaptionText = ui.txtSpecifyWhatToDo;
            this.wizardStepControl.StepText = string.Empty;
            AdxControls.Utils.SetTooltip(this.infoTipActionSelect, messages.msgUseOptionWhenExcelLimitNumberOfSelectedCells);
            AdxControls.Utils.SetTooltip(this.infoTipHighlightCells, messages.msgThisOptionMayNotEffectWhenConditionalFormating);
        }

        /// <summary>
        /// Up from Select cells and Down from Highlight cells jump straight between those two
        /// buttons, passing over the color picker that lies between them in tab order (TabIndex 7,
        /// 8, 10). Returning true marks the key as handled; every other key goes to the base
        /// handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                    if (ActiveControl == rbSelectCells)
                    {
                        this.rbHighlightCells.Focus();
                        return true;
                    }
                    break;
                case Keys.Down:
                    if (ActiveControl == rbHighlightCells)
                    {
                        this.rbSelectCells.Focus();
                        return true;
                    }
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        #region Events

        /// <summary>
        /// All five buttons share this handler. Events from a button being unchecked are ignored,
        /// and the newly checked button is found by value in the dictionary to get its action.
        /// </summary>
        private void rbResultActionCheckedChanged(object sender, EventArgs e)
        {
            var rb = sender as AdxControls.RadioButton;
            {
                if (rb.Checked)
                {
                    Options.Instance.ResultAction = this.selectActionChecks.FirstOrDefault(c => c.Value == rb).Key;
                }
            }
        }

        private void colorPickerHiglightColor_ColorChanged(object sender, EventArgs e)
        {
            Options.Instance.HighlightColor = this.colorPickerHiglightColor.Color;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private AdxControls.ColorPicker colorPickerHiglightColor;
        private AdxControls.RadioButton rbHighlightCells;
        private AdxControls.RadioButton rbSelectCells;
        private AdxControls.RadioButton rbClearAll;
        private AdxControls.Label lbClearAll;
        private AdxControls.Label lbClearContents;
        private AdxControls.RadioButton rbClearContents;
        private AdxControls.Label lbClearFormat;
        private AdxControls.RadioButton rbClearFormat;
        private AdxControls.Label lbHighlightCells;
        private AdxControls.Label label1;
        private AdxControls.InfoTip infoTipActionSelect;
        private AdxControls.InfoTip infoTipHighlightCells;

        /// <summary>
        /// Each SetChildIndex(x, 0) brings that control to the front, so the last call wins and the
        /// color picker ends on top of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.colorPickerHiglightColor = new AdxControls.ColorPicker();
            this.rbHighlightCells = new AdxControls.RadioButton();
            this.rbSelectCells = new AdxControls.RadioButton();
            this.rbClearAll = new AdxControls.RadioButton();
            this.lbClearAll = new AdxControls.Label();
            this.lbClearContents = new AdxControls.Label();
            this.rbClearContents = new AdxControls.RadioButton();
            this.lbClearFormat = new AdxControls.Label();
            this.rbClearFormat = new AdxControls.RadioButton();
            this.lbHighlightCells = new AdxControls.Label();
            this.label1 = new AdxControls.Label();
            this.infoTipActionSelect = new AdxControls.InfoTip();
            this.infoTipHighlightCells = new AdxControls.InfoTip();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.Size = new System.Drawing.Size(563, 28);
            this.wizardStepControl.TabIndex = 0;
            // 
            // colorPicker
            // 
            this.colorPickerHiglightColor.BackColor = Color.White;
            this.colorPickerHiglightColor.Color = System.Drawing.Color.Empty;
            this.colorPickerHiglightColor.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colorPickerHiglightColor.Location = new System.Drawing.Point(307, 238);
            this.colorPickerHiglightColor.Name = "colorPickerHiglightColor";
            this.colorPickerHiglightColor.RGBString = "";
            this.colorPickerHiglightColor.Size = new System.Drawing.Size(64, 24);
            this.colorPickerHiglightColor.TabIndex = 8;
            this.colorPickerHiglightColor.UseDefaultStyle = true;
            this.colorPickerHiglightColor.ColorChanged += new System.EventHandler(this.colorPickerHiglightColor_ColorChanged);
            // 
            // rbHighlightCells
            // 
            this.rbHighlightCells.AutoSize = true;
            this.rbHighlightCells.Location = new System.Drawing.Point(127, 242);
            this.rbHighlightCells.Name = "rbHighlightCells";
            this.rbHighlightCells.Size = new System.Drawing.Size(153, 19);
            this.rbHighlightCells.TabIndex = 7;
            this.rbHighlightCells.Text = "Highlight cells with color";
            this.rbHighlightCells.UseDefaultStyle = true;
            this.rbHighlightCells.CheckedChanged += new System.EventHandler(this.rbResultActionCheckedChanged);
            // 
            // rbSelectCells
            // 
            this.rbSelectCells.AutoSize = true;
            this.rbSelectCells.Location = new System.Drawing.Point(127, 290);
            this.rbSelectCells.Name = "rbSelectCells";
            this.rbSelectCells.Size = new System.Drawing.Size(78, 19);
            this.rbSelectCells.TabIndex = 10;
            this.rbSelectCells.Text = "Select cells";
            this.rbSelectCells.UseDefaultStyle = true;
            this.rbSelectCells.CheckedChanged += new System.EventHandler(this.rbResultActionCheckedChanged);
            // 
            // rbClearAll
            // 
            this.rbClearAll.AutoSize = true;
            this.rbClearAll.Checked = true;
            this.rbClearAll.Location = new System.Drawing.Point(127, 98);
            this.rbClearAll.Name = "rbClearAll";
            this.rbClearAll.Size = new System.Drawing.Size(63, 19);
            this.rbClearAll.TabIndex = 1;
            this.rbClearAll.TabStop = true;
            this.rbClearAll.Text = "Clear all";
            this.rbClearAll.UseDefaultStyle = true;
            this.rbClearAll.CheckedChanged += new System.EventHandler(this.rbResultActionCheckedChanged);
            // 
            // lbClearAll
            // 
            this.lbClearAll.AutoSize = true;
            this.lbClearAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbClearAll.LabelType = AdxControls.LabelType.ExplanatoryText;
            this.lbClearAll.Location = new System.Drawing.Point(144, 118);
            this.lbClearAll.Name = "lbClearAll";
            this.lbClearAll.Size = new System.Drawing.Size(287, 15);
            this.lbClearAll.TabIndex = 2;
            this.lbClearAll.Text = "All contents, formatting and comments will be cleared";
            // 
            // lbClearContents
            // 
            this.lbClearContents.AutoSize = true;
            this.lbClearContents.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbClearContents.LabelType = AdxControls.LabelType.ExplanatoryText;
            this.lbClearContents.Location = new System.Drawing.Point(144, 166);
            this.lbClearContents.Name = "lbClearContents";
            this.lbClearContents.Size = new System.Drawing.Size(102, 15);
            this.lbClearContents.TabIndex = 4;
            this.lbClearContents.Text = "Clear only contents";
            // 
            // rbClearContents
            // 
            this.rbClearContents.AutoSize = true;
            this.rbClearContents.Location = new System.Drawing.Point(127, 146);
            this.rbClearContents.Name = "rbClearContents";
            this.rbClearContents.Size = new System.Drawing.Size(97, 19);
            this.rbClearContents.TabIndex = 3;
            this.rbClearContents.Text = "Clear contents";
            this.rbClearContents.UseDefaultStyle = true;
            this.rbClearContents.CheckedChanged += new System.EventHandler(this.rbResultActionCheckedChanged);
            // 
            // lbClearFormat
            // 
            this.lbClearFormat.AutoSize = true;
            this.lbClearFormat.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbClearFormat.LabelType = AdxControls.LabelType.ExplanatoryText;
            this.lbClearFormat.Location = new System.Drawing.Point(144, 214);
            this.lbClearFormat.Name = "lbClearFormat";
            this.lbClearFormat.Size = new System.Drawing.Size(113, 15);
            this.lbClearFormat.TabIndex = 6;
            this.lbClearFormat.Text = "Clear only formatting";
            // 
            // rbClearFormat
            // 
            this.rbClearFormat.AutoSize = true;
            this.rbClearFormat.Location = new System.Drawing.Point(127, 194);
            this.rbClearFormat.Name = "rbClearFormat";
            this.rbClearFormat.Size = new System.Drawing.Size(92, 19);
            this.rbClearFormat.TabIndex = 5;
            this.rbClearFormat.Text = "Clear formats";
            this.rbClearFormat.UseDefaultStyle = true;
            this.rbClearFormat.CheckedChanged += new System.EventHandler(this.rbResultActionCheckedChanged);
            // 
            // lbHighlightCells
            // 
            this.lbHighlightCells.AutoSize = true;
            this.lbHighlightCells.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbHighlightCells.LabelType = AdxControls.LabelType.ExplanatoryText;
            this.lbHighlightCells.Location = new System.Drawing.Point(144, 262);
            this.lbHighlightCells.Name = "lbHighlightCells";
            this.lbHighlightCells.Size = new System.Drawing.Size(214, 15);
            this.lbHighlightCells.TabIndex = 9;
            this.lbHighlightCells.Text = "Mark found cells with the specified color";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.label1.LabelType = AdxControls.LabelType.ExplanatoryText;
            this.label1.Location = new System.Drawing.Point(144, 310);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 15);
            this.label1.TabIndex = 11;
            this.label1.Text = "Select all found cells";
            // 
            // infoTipActionSelect
            // 
            this.infoTipActionSelect.AutoSize = true;
            this.infoTipActionSelect.InfoTipType = AdxControls.InfoTipType.Info;
            this.infoTipActionSelect.Location = new System.Drawing.Point(207, 292);
            this.infoTipActionSelect.Name = "infoTipActionSelect";
            this.infoTipActionSelect.ShowTopLeft = false;
            this.infoTipActionSelect.Size = new System.Drawing.Size(16, 16);
            this.infoTipActionSelect.TabIndex = 58;
            this.infoTipActionSelect.TabStop = false;
            // 
            // infoTipHighlightCells
            // 
            this.infoTipHighlightCells.AutoSize = true;
            this.infoTipHighlightCells.InfoTipType = AdxControls.InfoTipType.Info;
            this.infoTipHighlightCells.Location = new System.Drawing.Point(281, 244);
            this.infoTipHighlightCells.Name = "infoTipHighlightCells";
            this.infoTipHighlightCells.ShowTopLeft = false;
            this.infoTipHighlightCells.Size = new System.Drawing.Size(16, 16);
            this.infoTipHighlightCells.TabIndex = 59;
            this.infoTipHighlightCells.TabStop = false;
            // 
            // SelectActionTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.Controls.Add(this.colorPickerHiglightColor);
            this.Controls.Add(this.infoTipActionSelect);
            this.Controls.Add(this.infoTipHighlightCells);
            this.Controls.Add(this.rbSelectCells);
            this.Controls.Add(this.rbHighlightCells);
            this.Controls.Add(this.rbClearFormat);
            this.Controls.Add(this.rbClearContents);
            this.Controls.Add(this.rbClearAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbHighlightCells);
            this.Controls.Add(this.lbClearFormat);
            this.Controls.Add(this.lbClearContents);
            this.Controls.Add(this.lbClearAll);
            this.ID = 4;
            this.Name = "SelectActionTab";
            this.Size = new System.Drawing.Size(600, 360);
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.Controls.SetChildIndex(this.lbClearAll, 0);
            this.Controls.SetChildIndex(this.lbClearContents, 0);
            this.Controls.SetChildIndex(this.lbClearFormat, 0);
            this.Controls.SetChildIndex(this.lbHighlightCells, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.rbClearAll, 0);
            this.Controls.SetChildIndex(this.rbClearContents, 0);
            this.Controls.SetChildIndex(this.rbClearFormat, 0);
            this.Controls.SetChildIndex(this.rbHighlightCells, 0);
            this.Controls.SetChildIndex(this.rbSelectCells, 0);
            this.Controls.SetChildIndex(this.infoTipHighlightCells, 0);
            this.Controls.SetChildIndex(this.infoTipActionSelect, 0);
            this.Controls.SetChildIndex(this.colorPickerHiglightColor, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
