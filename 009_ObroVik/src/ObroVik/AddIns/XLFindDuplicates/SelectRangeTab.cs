/*
 * Wizard page where the user names the table to search and chooses whether to back up the
 * worksheet first. The backup checkbox is loaded from the Options singleton and writes back to it
 * on every change. Validate fetches the range from the owner's range controller. It rejects the
 * range, with a warning, when it is missing, is a single cell or contains merged cells.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLFindDuplicates.Localization;
using ObroVik.AddIns.XLFindDuplicates.Properties;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLFindDuplicates
{
    /// <summary>
    /// Choose range tab
    /// </summary>
    public class SelectRangeTab : CustomTab
    {
        public readonly FDCWizard Owner;

        #region WindowsForms controls event handling

        internal SelectRangeTab(FDCWizard wizard)
        {
            this.Owner = wizard;
            this.InitializeComponent();

            this.ID = 1;
            this.stepsPainter.LineStep = this.ID;

            this.checkBoxBackup.Checked = Options.Instance.BackupSheet;

            this.applyLanguage();
        }

        #endregion

        #region Methods

        private void applyLanguage()
        {
            this.wizardStepControl.CaptionText = ui.txtSelectRangeToFind;
            this.wizardStepControl.StepText = string.Empty;
            this.labelSelectTable.Text = ui.txtSelectYourTable;
        }

        /// <summary>
        /// A null range ends the check at once, with nothing to release, and the merge check runs
        /// only for multi-cell ranges. Whatever the outcome, a non-null range is released as a COM
        /// object before returning.
        /// </summary>
        internal override bool Validate()
        {
            bool isValidate = true;

            Range range = Owner.selectRangeControllerItem.GetRange();
            if (range == null)
            {
                Messages.ShowWarning(Images.remove_duplicate_cells, messages.msgSelectValidRange, strings.ProductNameShort);
                return false;
            }

            if (adxRangeUtils.IsSingleCellRange(range))
            {
                Messages.ShowWarning(Images.remove_duplicate_cells, messages.msgSingleCellWarning, strings.ProductNameShort);
                isValidate = false;
            }
            else
            {
                // Excel gives a bool when a range is wholly merged or wholly unmerged, but not for
                // a mix, so a failed cast is read as containing merged cells. For example, A1:B2
                // with only A1:B1 merged goes through the catch and gets the warning.
                object o = range.MergeCells;
                bool containMerge = false;
                try
                {
                    containMerge = (bool)o;
                }
                catch (Exception)
                {
                    containMerge = true;
                }
                if (containMerge)
                {
                    Messages.ShowWarning(Images.remove_duplicate_cells, messages.msgRangeContainsMergedCells, strings.ProductNameShort);
                    isValidate = false;
                }
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            return isValidate;
        }

        #endregion

        #region Events

        private void onParentChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxBackup_SettingsChanged(object sender, EventArgs e)
        {
            Options.Instance.BackupSheet = this.checkBoxBackup.Checked;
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
        private ObroVik.AddIns.AdxControls.Panel panelGroup;
        private ObroVik.AddIns.AdxControls.Label labelProcessFilteredOnly;
        private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
        private ObroVik.AddIns.AdxControls.Label labelSelectTable;
        public ObroVik.AddIns.AdxControls.TextBox textBoxRange;

        /// <summary>
        /// Because each SetChildIndex(x, 0) moves its control to the front, the final call leaves
        /// the wizard step control on top of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelGroup = new ObroVik.AddIns.AdxControls.Panel();
            this.labelProcessFilteredOnly = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.labelSelectTable = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.panelGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.TabIndex = 0;
            // 
            // panelGroup
            // 
            this.panelGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelGroup.Controls.Add(this.labelProcessFilteredOnly);
            this.panelGroup.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panelGroup.ForeColor = System.Drawing.Color.Gray;
            this.panelGroup.Location = new System.Drawing.Point(127, 224);
            this.panelGroup.Name = "panelGroup";
            this.panelGroup.PanelType = ObroVik.AddIns.AdxControls.PanelType.RoundedRectangle;
            this.panelGroup.Size = new System.Drawing.Size(350, 71);
            this.panelGroup.TabIndex = 10;
            // 
            // labelProcessFilteredOnly
            // 
            this.labelProcessFilteredOnly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelProcessFilteredOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProcessFilteredOnly.LabelType = ObroVik.AddIns.AdxControls.LabelType.ExplanatoryText;
            this.labelProcessFilteredOnly.Location = new System.Drawing.Point(0, 0);
            this.labelProcessFilteredOnly.Name = "labelProcessFilteredOnly";
            this.labelProcessFilteredOnly.Padding = new System.Windows.Forms.Padding(6, 18, 6, 0);
            this.labelProcessFilteredOnly.Size = new System.Drawing.Size(350, 71);
            this.labelProcessFilteredOnly.TabIndex = 0;
            this.labelProcessFilteredOnly.Text = "Only visible cells of your table will be processed. If you want to have all cells" +
    " processed, please close this wizard, clear the filter in your table and try aga" +
    "in.";
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Worksheets;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = false;
            this.checkBoxBackup.Location = new System.Drawing.Point(127, 185);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(163, 19);
            this.checkBoxBackup.TabIndex = 3;
            this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.checkBoxBackup_SettingsChanged);
            // 
            // labelSelectTable
            // 
            this.labelSelectTable.AutoSize = true;
            this.labelSelectTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectTable.LabelType = ObroVik.AddIns.AdxControls.LabelType.Information;
            this.labelSelectTable.Location = new System.Drawing.Point(127, 117);
            this.labelSelectTable.Name = "labelSelectTable";
            this.labelSelectTable.Size = new System.Drawing.Size(87, 15);
            this.labelSelectTable.TabIndex = 1;
            this.labelSelectTable.Text = "Select your table";
            // 
            // textBoxRange
            // 
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.AutoScroll = false;
            this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxRange.Location = new System.Drawing.Point(127, 142);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShortcutsEnabled = true;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(350, 24);
            this.textBoxRange.TabIndex = 2;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // SelectRangeTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.Controls.Add(this.panelGroup);
            this.Controls.Add(this.checkBoxBackup);
            this.Controls.Add(this.labelSelectTable);
            this.Controls.Add(this.textBoxRange);
            this.ID = 1;
            this.Name = "SelectRangeTab";
            this.Size = new System.Drawing.Size(600, 360);
            this.ParentChanged += new System.EventHandler(this.onParentChanged);
            this.Controls.SetChildIndex(this.textBoxRange, 0);
            this.Controls.SetChildIndex(this.labelSelectTable, 0);
            this.Controls.SetChildIndex(this.checkBoxBackup, 0);
            this.Controls.SetChildIndex(this.panelGroup, 0);
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.panelGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
