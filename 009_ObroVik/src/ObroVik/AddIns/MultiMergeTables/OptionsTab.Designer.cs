using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables
{
    partial class OptionsTab
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsTab));
            this.checkBoxSetBackColor = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxUpdateIfContainsData = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxUpdateOnlyEmpty = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxAddStatus = new ObroVik.AddIns.AdxControls.CheckBox();
            this.radioAddDuplicateRowsToNext = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioAddDuplicateRowsToEnd = new ObroVik.AddIns.AdxControls.RadioButton();
            this.checkBoxAddDuplicateRows = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxAddNewRows = new ObroVik.AddIns.AdxControls.CheckBox();
            this.colorPickerUpdatedValues = new ObroVik.AddIns.AdxControls.ColorPicker();
            this.labelHighlight = new ObroVik.AddIns.AdxControls.Label();
            this.labelUpdate = new ObroVik.AddIns.AdxControls.Label();
            this.labelAdd = new ObroVik.AddIns.AdxControls.Label();
            this.infoTipNonMatching = new ObroVik.AddIns.AdxControls.InfoTip();
            this.infoTipDuplicateEnd = new ObroVik.AddIns.AdxControls.InfoTip();
            this.infoTipDuplicateInsert = new ObroVik.AddIns.AdxControls.InfoTip();
            this.checkBoxSetBackColorAdditional = new ObroVik.AddIns.AdxControls.CheckBox();
            this.colorPickerAdditionalRows = new ObroVik.AddIns.AdxControls.ColorPicker();
            this.infoBox1 = new ObroVik.AddIns.AdxControls.PictureBox();
            this.infoLabel = new ObroVik.AddIns.AdxControls.Label();
            ((System.ComponentModel.ISupportInitialize)(this.infoBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.StepText = " ";
            this.wizardStepControl.TabIndex = 45;
            // 
            // checkBoxSetBackColor
            // 
            this.checkBoxSetBackColor.AutoSize = true;
            this.checkBoxSetBackColor.Location = new System.Drawing.Point(108, 380);
            this.checkBoxSetBackColor.Name = "checkBoxSetBackColor";
            this.checkBoxSetBackColor.Size = new System.Drawing.Size(225, 19);
            this.checkBoxSetBackColor.TabIndex = 53;
            this.checkBoxSetBackColor.Text = "Set background color for updated cells";
            this.checkBoxSetBackColor.UseDefaultStyle = true;
            this.checkBoxSetBackColor.CheckedChanged += new System.EventHandler(this.onCheckBoxSetBackColor_CheckedChanged);
            // 
            // checkBoxUpdateIfContainsData
            // 
            this.checkBoxUpdateIfContainsData.AutoSize = true;
            this.checkBoxUpdateIfContainsData.Location = new System.Drawing.Point(108, 320);
            this.checkBoxUpdateIfContainsData.Name = "checkBoxUpdateIfContainsData";
            this.checkBoxUpdateIfContainsData.Size = new System.Drawing.Size(312, 19);
            this.checkBoxUpdateIfContainsData.TabIndex = 52;
            this.checkBoxUpdateIfContainsData.Text = "Update only if cells from the Lookup Table contain data";
            this.checkBoxUpdateIfContainsData.UseDefaultStyle = true;
            this.checkBoxUpdateIfContainsData.CheckedChanged += new System.EventHandler(this.onCheckBoxUpdateIfContainsData_CheckedChanged);
            // 
            // checkBoxUpdateOnlyEmpty
            // 
            this.checkBoxUpdateOnlyEmpty.AutoSize = true;
            this.checkBoxUpdateOnlyEmpty.Location = new System.Drawing.Point(108, 296);
            this.checkBoxUpdateOnlyEmpty.Name = "checkBoxUpdateOnlyEmpty";
            this.checkBoxUpdateOnlyEmpty.Size = new System.Drawing.Size(289, 19);
            this.checkBoxUpdateOnlyEmpty.TabIndex = 51;
            this.checkBoxUpdateOnlyEmpty.Text = "Update only empty and new cells in the Main Table";
            this.checkBoxUpdateOnlyEmpty.UseDefaultStyle = true;
            this.checkBoxUpdateOnlyEmpty.CheckedChanged += new System.EventHandler(this.onCheckBoxUpdateOnlyEmpty_CheckedChanged);
            // 
            // checkBoxAddStatus
            // 
            this.checkBoxAddStatus.AutoSize = true;
            this.checkBoxAddStatus.Location = new System.Drawing.Point(108, 236);
            this.checkBoxAddStatus.Name = "checkBoxAddStatus";
            this.checkBoxAddStatus.Size = new System.Drawing.Size(141, 19);
            this.checkBoxAddStatus.TabIndex = 50;
            this.checkBoxAddStatus.Text = "Add the status column";
            this.checkBoxAddStatus.UseDefaultStyle = true;
            this.checkBoxAddStatus.CheckedChanged += new System.EventHandler(this.onCheckBoxAddStatus_CheckedChanged);
            // 
            // radioAddDuplicateRowsToNext
            // 
            this.radioAddDuplicateRowsToNext.AutoSize = true;
            this.radioAddDuplicateRowsToNext.Location = new System.Drawing.Point(125, 184);
            this.radioAddDuplicateRowsToNext.Name = "radioAddDuplicateRowsToNext";
            this.radioAddDuplicateRowsToNext.Size = new System.Drawing.Size(219, 19);
            this.radioAddDuplicateRowsToNext.TabIndex = 49;
            this.radioAddDuplicateRowsToNext.Text = "After the row with the same key value";
            this.radioAddDuplicateRowsToNext.UseDefaultStyle = true;
            this.radioAddDuplicateRowsToNext.CheckedChanged += new System.EventHandler(this.onRadioAddDuplicateRowsToNext_CheckedChanged);
            // 
            // radioAddDuplicateRowsToEnd
            // 
            this.radioAddDuplicateRowsToEnd.AutoSize = true;
            this.radioAddDuplicateRowsToEnd.Location = new System.Drawing.Point(125, 160);
            this.radioAddDuplicateRowsToEnd.Name = "radioAddDuplicateRowsToEnd";
            this.radioAddDuplicateRowsToEnd.Size = new System.Drawing.Size(169, 19);
            this.radioAddDuplicateRowsToEnd.TabIndex = 48;
            this.radioAddDuplicateRowsToEnd.Text = "At the end of the main table";
            this.radioAddDuplicateRowsToEnd.UseDefaultStyle = true;
            this.radioAddDuplicateRowsToEnd.CheckedChanged += new System.EventHandler(this.onRadioAddDuplicateRowsToEnd_CheckedChanged);
            // 
            // checkBoxAddDuplicateRows
            // 
            this.checkBoxAddDuplicateRows.AutoSize = true;
            this.checkBoxAddDuplicateRows.Location = new System.Drawing.Point(108, 136);
            this.checkBoxAddDuplicateRows.Name = "checkBoxAddDuplicateRows";
            this.checkBoxAddDuplicateRows.Size = new System.Drawing.Size(191, 19);
            this.checkBoxAddDuplicateRows.TabIndex = 47;
            this.checkBoxAddDuplicateRows.Text = "Insert additional matching rows:";
            this.checkBoxAddDuplicateRows.UseDefaultStyle = true;
            this.checkBoxAddDuplicateRows.CheckedChanged += new System.EventHandler(this.onCheckBoxAddDuplicateRows_CheckedChanged);
            // 
            // checkBoxAddNewRows
            // 
            this.checkBoxAddNewRows.AutoSize = true;
            this.checkBoxAddNewRows.Location = new System.Drawing.Point(108, 112);
            this.checkBoxAddNewRows.Name = "checkBoxAddNewRows";
            this.checkBoxAddNewRows.Size = new System.Drawing.Size(301, 19);
            this.checkBoxAddNewRows.TabIndex = 46;
            this.checkBoxAddNewRows.Text = "Add non-matching rows to the end of the main table";
            this.checkBoxAddNewRows.UseDefaultStyle = true;
            this.checkBoxAddNewRows.CheckedChanged += new System.EventHandler(this.onCheckBoxAddNewRows_CheckedChanged);
            // 
            // colorPickerUpdatedValues
            // 
            this.colorPickerUpdatedValues.Color = System.Drawing.Color.SkyBlue;
            this.colorPickerUpdatedValues.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colorPickerUpdatedValues.Location = new System.Drawing.Point(354, 378);
            this.colorPickerUpdatedValues.Name = "colorPickerUpdatedValues";
            this.colorPickerUpdatedValues.RGBString = "135, 206, 235";
            this.colorPickerUpdatedValues.Size = new System.Drawing.Size(86, 24);
            this.colorPickerUpdatedValues.TabIndex = 54;
            this.colorPickerUpdatedValues.UseDefaultStyle = true;
            this.colorPickerUpdatedValues.ColorChanged += new System.EventHandler(this.onColorPickerUpdatedValues_ColorChanged);
            // 
            // labelHighlight
            // 
            this.labelHighlight.AutoSize = true;
            this.labelHighlight.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelHighlight.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelHighlight.Location = new System.Drawing.Point(91, 356);
            this.labelHighlight.Name = "labelHighlight";
            this.labelHighlight.Size = new System.Drawing.Size(76, 15);
            this.labelHighlight.TabIndex = 30;
            this.labelHighlight.Text = "Highlight cells";
            // 
            // labelUpdate
            // 
            this.labelUpdate.AutoSize = true;
            this.labelUpdate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelUpdate.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelUpdate.Location = new System.Drawing.Point(91, 272);
            this.labelUpdate.Name = "labelUpdate";
            this.labelUpdate.Size = new System.Drawing.Size(64, 15);
            this.labelUpdate.TabIndex = 27;
            this.labelUpdate.Text = "Update cells";
            // 
            // labelAdd
            // 
            this.labelAdd.AutoSize = true;
            this.labelAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelAdd.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelAdd.Location = new System.Drawing.Point(91, 86);
            this.labelAdd.Name = "labelAdd";
            this.labelAdd.Size = new System.Drawing.Size(122, 15);
            this.labelAdd.TabIndex = 21;
            this.labelAdd.Text = "Add rows and columns";
            // 
            // infoTipNonMatching
            // 
            this.infoTipNonMatching.AutoSize = true;
            this.infoTipNonMatching.BindControl = this.checkBoxAddNewRows;
            this.infoTipNonMatching.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Symbol;
            this.infoTipNonMatching.Location = new System.Drawing.Point(409, 114);
            this.infoTipNonMatching.Name = "infoTipNonMatching";
            this.infoTipNonMatching.ShowTopLeft = false;
            this.infoTipNonMatching.Size = new System.Drawing.Size(16, 16);
            this.infoTipNonMatching.SuperTipImage = ((System.Drawing.Image)(resources.GetObject("infoTipNonMatching.SuperTipImage")));
            this.infoTipNonMatching.TabIndex = 54;
            this.infoTipNonMatching.TabStop = false;
            // 
            // infoTipDuplicateEnd
            // 
            this.infoTipDuplicateEnd.AutoSize = true;
            this.infoTipDuplicateEnd.BindControl = this.radioAddDuplicateRowsToEnd;
            this.infoTipDuplicateEnd.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Symbol;
            this.infoTipDuplicateEnd.Location = new System.Drawing.Point(294, 162);
            this.infoTipDuplicateEnd.Name = "infoTipDuplicateEnd";
            this.infoTipDuplicateEnd.ShowTopLeft = false;
            this.infoTipDuplicateEnd.Size = new System.Drawing.Size(16, 16);
            this.infoTipDuplicateEnd.SuperTipImage = ((System.Drawing.Image)(resources.GetObject("infoTipDuplicateEnd.SuperTipImage")));
            this.infoTipDuplicateEnd.TabIndex = 55;
            this.infoTipDuplicateEnd.TabStop = false;
            // 
            // infoTipDuplicateInsert
            // 
            this.infoTipDuplicateInsert.AutoSize = true;
            this.infoTipDuplicateInsert.BindControl = this.radioAddDuplicateRowsToNext;
            this.infoTipDuplicateInsert.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Symbol;
            this.infoTipDuplicateInsert.Location = new System.Drawing.Point(344, 186);
            this.infoTipDuplicateInsert.Name = "infoTipDuplicateInsert";
            this.infoTipDuplicateInsert.ShowTopLeft = false;
            this.infoTipDuplicateInsert.Size = new System.Drawing.Size(16, 16);
            this.infoTipDuplicateInsert.SuperTipImage = ((System.Drawing.Image)(resources.GetObject("infoTipDuplicateInsert.SuperTipImage")));
            this.infoTipDuplicateInsert.TabIndex = 56;
            this.infoTipDuplicateInsert.TabStop = false;
            // 
            // checkBoxSetBackColorAdditional
            // 
            this.checkBoxSetBackColorAdditional.AutoSize = true;
            this.checkBoxSetBackColorAdditional.Location = new System.Drawing.Point(108, 211);
            this.checkBoxSetBackColorAdditional.Name = "checkBoxSetBackColorAdditional";
            this.checkBoxSetBackColorAdditional.Size = new System.Drawing.Size(231, 19);
            this.checkBoxSetBackColorAdditional.TabIndex = 57;
            this.checkBoxSetBackColorAdditional.Text = "Set background color for all added rows";
            this.checkBoxSetBackColorAdditional.UseDefaultStyle = true;
            this.checkBoxSetBackColorAdditional.CheckedChanged += new System.EventHandler(this.onCheckBoxSetBackColorAdditional_CheckedChanged);
            // 
            // colorPickerAdditionalRows
            // 
            this.colorPickerAdditionalRows.Color = System.Drawing.Color.SkyBlue;
            this.colorPickerAdditionalRows.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colorPickerAdditionalRows.Location = new System.Drawing.Point(354, 209);
            this.colorPickerAdditionalRows.Name = "colorPickerAdditionalRows";
            this.colorPickerAdditionalRows.RGBString = "135, 206, 235";
            this.colorPickerAdditionalRows.Size = new System.Drawing.Size(86, 24);
            this.colorPickerAdditionalRows.TabIndex = 58;
            this.colorPickerAdditionalRows.UseDefaultStyle = true;
            this.colorPickerAdditionalRows.ColorChanged += new System.EventHandler(this.onColorPickerAdditionalRows_ColorChanged);
            // 
            // infoBox1
            // 
            this.infoBox1.Location = new System.Drawing.Point(94, 429);
            this.infoBox1.Name = "infoBox1";
            this.infoBox1.Size = new System.Drawing.Size(16, 16);
            this.infoBox1.TabIndex = 59;
            this.infoBox1.TabStop = false;
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.infoLabel.ForeColor = System.Drawing.Color.Gray;
            this.infoLabel.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.infoLabel.Location = new System.Drawing.Point(116, 430);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(349, 15);
            this.infoLabel.TabIndex = 60;
            this.infoLabel.Text = "The add-in doesn\'t transfer cells formatting from the lookup table.";
            // 
            // OptionsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.infoBox1);
            this.Controls.Add(this.checkBoxSetBackColorAdditional);
            this.Controls.Add(this.colorPickerAdditionalRows);
            this.Controls.Add(this.infoTipDuplicateInsert);
            this.Controls.Add(this.infoTipDuplicateEnd);
            this.Controls.Add(this.infoTipNonMatching);
            this.Controls.Add(this.checkBoxSetBackColor);
            this.Controls.Add(this.checkBoxUpdateIfContainsData);
            this.Controls.Add(this.checkBoxUpdateOnlyEmpty);
            this.Controls.Add(this.checkBoxAddStatus);
            this.Controls.Add(this.radioAddDuplicateRowsToNext);
            this.Controls.Add(this.radioAddDuplicateRowsToEnd);
            this.Controls.Add(this.checkBoxAddDuplicateRows);
            this.Controls.Add(this.checkBoxAddNewRows);
            this.Controls.Add(this.colorPickerUpdatedValues);
            this.Controls.Add(this.labelHighlight);
            this.Controls.Add(this.labelUpdate);
            this.Controls.Add(this.labelAdd);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "OptionsTab";
            this.Size = new System.Drawing.Size(604, 469);
            this.ParentChanged += new System.EventHandler(this.on_ParentChanged);
            this.Controls.SetChildIndex(this.labelAdd, 0);
            this.Controls.SetChildIndex(this.labelUpdate, 0);
            this.Controls.SetChildIndex(this.labelHighlight, 0);
            this.Controls.SetChildIndex(this.colorPickerUpdatedValues, 0);
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.Controls.SetChildIndex(this.checkBoxAddNewRows, 0);
            this.Controls.SetChildIndex(this.checkBoxAddDuplicateRows, 0);
            this.Controls.SetChildIndex(this.radioAddDuplicateRowsToEnd, 0);
            this.Controls.SetChildIndex(this.radioAddDuplicateRowsToNext, 0);
            this.Controls.SetChildIndex(this.checkBoxAddStatus, 0);
            this.Controls.SetChildIndex(this.checkBoxUpdateOnlyEmpty, 0);
            this.Controls.SetChildIndex(this.checkBoxUpdateIfContainsData, 0);
            this.Controls.SetChildIndex(this.checkBoxSetBackColor, 0);
            this.Controls.SetChildIndex(this.infoTipNonMatching, 0);
            this.Controls.SetChildIndex(this.infoTipDuplicateEnd, 0);
            this.Controls.SetChildIndex(this.infoTipDuplicateInsert, 0);
            this.Controls.SetChildIndex(this.colorPickerAdditionalRows, 0);
            this.Controls.SetChildIndex(this.checkBoxSetBackColorAdditional, 0);
            this.Controls.SetChildIndex(this.infoBox1, 0);
            this.Controls.SetChildIndex(this.infoLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.infoBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ObroVik.AddIns.AdxControls.Label labelAdd;
        private ObroVik.AddIns.AdxControls.Label labelUpdate;
        private ObroVik.AddIns.AdxControls.Label labelHighlight;
        private ObroVik.AddIns.AdxControls.ColorPicker colorPickerUpdatedValues;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxAddNewRows;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxAddDuplicateRows;
        private ObroVik.AddIns.AdxControls.RadioButton radioAddDuplicateRowsToEnd;
        private ObroVik.AddIns.AdxControls.RadioButton radioAddDuplicateRowsToNext;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxAddStatus;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUpdateOnlyEmpty;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUpdateIfContainsData;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSetBackColor;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipNonMatching;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipDuplicateEnd;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipDuplicateInsert;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSetBackColorAdditional;
        private ObroVik.AddIns.AdxControls.ColorPicker colorPickerAdditionalRows;
        private ObroVik.AddIns.AdxControls.PictureBox infoBox1;
        private ObroVik.AddIns.AdxControls.Label infoLabel;
    }
}
