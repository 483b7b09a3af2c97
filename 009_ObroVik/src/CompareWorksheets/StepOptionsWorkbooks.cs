/*
 * Wizard step for comparing two workbooks, where the user picks comparison options and how
 * differences are marked. The wizard constructor stores the owning wizard, sets the localized
 * texts, copies the wizard's Options into the controls and only then subscribes change handlers,
 * so each later user edit writes straight back into owner.Options. InitializeControls shows the
 * first prepared sheet's workbook name for each side and checks every prepared worksheet's used
 * range against the column limit. If any worksheet reaches it, the status-column option is
 * unchecked and disabled and an info icon is shown. Each Excel worksheet and range obtained for
 * the check is released through Marshal.ReleaseComObject once it has been checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ixnenex.Common.Partners;
using ObroVik.MSO;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    public class StepOptionsWorkbooks : StepBase
    {
        /// <summary>
        /// Set only by the two-argument constructor; with the parameterless one it stays null and
        /// no handlers are wired, so that instance's controls are not bound to any options.
        /// </summary>
        private CompareTwoWorkbooks owner;

        /// <summary>
        /// Builds the controls with their designer defaults only: no localized texts, no values
        /// from Options and no change handlers.
        /// </summary>
        public StepOptionsWorkbooks()
        {
            InitializeComponent();
        }

        public StepOptionsWorkbooks(CompareTwoWorkbooks wizard, bool isPreviousStepSkipped)
            : base(true, 2, 2)
        {
            owner = wizard;
            ID = 3;
            InitializeComponent();

            SetRedIconVisible(false);

            applyLanguage();
            // Must run after InitializeComponent, because it reads and subscribes to the controls
            // that method creates.
            initialize();
        }

        private void applyLanguage()
        {
            HeaderText = CompareWorksheets.Localization.ui.stepOptionsHeader;

            cbSettingsShowDiffInFormulas.Text = CompareWorksheets.Localization.ui.stepOptionsShowDiffInFormulas;
            cbSettingsShowDiffInFormat.Text = CompareWorksheets.Localization.ui.stepOptionsShowDiffInFormat;
            cbSettingsIgnoreHidden.Text = CompareWorksheets.Localization.ui.stepOptionsIgnoreHidden;
            cbSettingsIgnoreEmpty.Text = CompareWorksheets.Localization.ui.stepOptionsIgnoreEmpty;
            cbSettingsIgnoreSpaces.Text = CompareWorksheets.Localization.ui.stepOptionsIgnoreSpaces;

            cbSettingsStatusColumn.Text = CompareWorksheets.Localization.ui.stepOptionsStatusColumn;
            cbSettingsStatusColumnOnly.Text = CompareWorksheets.Localization.ui.stepOptionsStatusColumnOnly;

            labelMarkDifferenceUsing.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsing;

            rbBottomBorder.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingBottomBorder;
            rbBackgroundColor.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingBackgroundColor;
            rbFontColor.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingFontColor;

            // The three info icons share one sprite through a chained assignment, evaluated right
            // to left.
            pictureBoxFontColor.ImageSprite = pictureBoxFormatting.ImageSprite = pictureBoxAddColumnFailed.ImageSprite = DPISprites.I_blue;

            ObroVik.AddIns.AdxControls.Utils.SetTooltip(pictureBoxFormatting, CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingFormattingToolTip);
            ObroVik.AddIns.AdxControls.Utils.SetTooltip(pictureBoxFontColor, CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingFontColorToolTip);

            labelMarkDifferenceByColors.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceByColors;
            // Both "exists only in" rows use the same localized prefix; the workbook names beside
            // them are separate labels.
            labelColor1.Text = labelColor2.Text = CompareWorksheets.Localization.ui.stepOptionsRowsExistIn;
            labelColor1and2.Text = CompareWorksheets.Localization.ui.stepOptionsRowsDifferentIn;
            labelAnd.Text = CompareWorksheets.Localization.ui.stepOptionsRowsDifferentInAnd;

            labelSheet1Name.Text = CompareWorksheets.Localization.ui.labelWorkbook1Name;
            labelSheet2Name.Text = CompareWorksheets.Localization.ui.labelWorkbook2Name;

            ObroVik.AddIns.AdxControls.Utils.SetTooltip(pictureBoxAddColumnFailed, CompareWorksheets.Localization.ui.stepOptionsColumnFailedToolTip);
        }

        private void initialize()
        {
            cbSettingsShowDiffInFormulas.Checked = owner.Options.ShowDiffInFormulas;
            cbSettingsShowDiffInFormat.Checked = owner.Options.ShowDiffInFormatting;
            cbSettingsIgnoreHidden.Checked = owner.Options.IgnoreHidden;
            cbSettingsIgnoreEmpty.Checked = owner.Options.IgnoreEmpty;
            cbSettingsIgnoreSpaces.Checked = owner.Options.IgnoreLeadTrailSpaces;

            // A MarkMode other than the three listed leaves the radios as the designer set them,
            // with Background color checked.
            switch (owner.Options.MarkMode)
            {
                case MarkModes.BottomBorder:
                    rbBottomBorder.Checked = true;
                    break;
                case MarkModes.FontColor:
                    rbFontColor.Checked = true;
                    break;
                case MarkModes.BackgroundColor:
                    rbBackgroundColor.Checked = true;
                    break;
            }

            // These values replace the designer's default picker colors; no ColorChanged handler
            // is attached yet, so Options is not written back here.
            colorPicker1.Color = owner.Options.Color1.Color;
            colorPicker2.Color = owner.Options.Color2.Color;
            colorPicker3.Color = owner.Options.Color3.Color;

            // Handlers are attached only after every control holds its value from Options, so
            // loading the page causes no writes into Options.
            cbSettingsShowDiffInFormulas.CheckedChanged += cbSettingsShowDiffInFormulas_CheckedChanged;
            cbSettingsShowDiffInFormat.CheckedChanged += cbSettingsShowDiffInFormat_CheckedChanged;
            cbSettingsIgnoreHidden.CheckedChanged += cbSettingsIgnoreHidden_CheckedChanged;
            cbSettingsIgnoreEmpty.CheckedChanged += cbSettingsIgnoreEmptyColumns_CheckedChanged;
            cbSettingsIgnoreSpaces.CheckedChanged += cbSettingsIgnoreSpaces_CheckedChanged;

            rbBottomBorder.CheckedChanged += CommonRadioButton_CheckedChanged;
            rbFontColor.CheckedChanged += CommonRadioButton_CheckedChanged;
            rbBackgroundColor.CheckedChanged += CommonRadioButton_CheckedChanged;

            cbSettingsStatusColumn.CheckedChanged += cbSettingsStatusColumn_CheckedChanged;
            cbSettingsStatusColumnOnly.CheckedChanged += cbSettingsStatusColumnOnly_CheckedChanged;
            colorPicker1.ColorChanged += colorPicker1_ColorChanged;
            colorPicker2.ColorChanged += colorPicker2_ColorChanged;
            colorPicker3.ColorChanged += colorPicker3_ColorChanged;
        }

        /// <summary>
        /// Assumes both SheetsInfoPrepared lists have at least one entry, because index 0 is read
        /// without a check. The main workbook's sheets are scanned before the lookup workbook's.
        /// The first worksheet over the limit ends the scan with the status column disabled. If
        /// none is over, the icon is hidden and the checkbox re-enabled, so calling this again
        /// after the data changes resets the state.
        /// </summary>
        internal override void InitializeControls()
        {
            labelSheet1Text.Text = owner.EnumWorkbookInfoMain.SheetsInfoPrepared[0].WorkbookName;
            labelSheet2Text.Text = owner.EnumWorkbookInfoLookup.SheetsInfoPrepared[0].WorkbookName;

            Excel._Worksheet wks = null;
            for (int j = 0; j < owner.EnumWorkbookInfoMain.SheetsInfoPrepared.Count; ++j)
            {
                // An entry without a RangeWrapper yields null through the ?. operator and is
                // skipped.
                wks = owner.EnumWorkbookInfoMain.SheetsInfoPrepared[j].RangeWrapper?.GetWorksheet();
                if (wks != null)
                {
                    try
                    {
                        if (CheckMaxColumnsFailed(wks)) return;
                    }
                    finally
                    {
                        // The finally block also runs when CheckMaxColumnsFailed returns true, so
                        // the worksheet is released before the early return.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wks);
                    }
                }
            }

            for (int j = 0; j < owner.EnumWorkbookInfoLookup.SheetsInfoPrepared.Count; ++j)
            {
                wks = owner.EnumWorkbookInfoLookup.SheetsInfoPrepared[j].RangeWrapper?.GetWorksheet();
                if (wks != null)
                {
                    try
                    {
                        if (CheckMaxColumnsFailed(wks)) return;
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wks);
                    }
                }
            }

            // Reached only when no worksheet in either workbook hit the column limit.
            pictureBoxAddColumnFailed.Visible = false;
            cbSettingsStatusColumn.Enabled = true;
        }

        private void cbSettingsShowDiffInFormulas_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.ShowDiffInFormulas = cbSettingsShowDiffInFormulas.Checked;
        }

        private void cbSettingsShowDiffInFormat_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.ShowDiffInFormatting = cbSettingsShowDiffInFormat.Checked;
        }

        private void cbSettingsIgnoreHidden_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.IgnoreHidden = cbSettingsIgnoreHidden.Checked;
        }

        private void cbSettingsIgnoreEmptyColumns_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.IgnoreEmpty = cbSettingsIgnoreEmpty.Checked;
        }

        private void cbSettingsIgnoreSpaces_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.IgnoreLeadTrailSpaces = cbSettingsIgnoreSpaces.Checked;
        }

        private void CommonRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The designer gives the radios the Tags "0" (Bottom border), "1" (Font color) and "2"
            // (Background color), so each Tag must equal its MarkModes numeric value. A sender
            // that is not a Control, or has no Tag, leaves MarkMode unchanged.
            var rb = sender as Control;
            if (rb != null && rb.Tag != null)
            {
                int tIt = Convert.ToInt32(rb.Tag);
                owner.Options.MarkMode = (MarkModes)tIt;
            }
        }

        private void cbSettingsStatusColumn_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbSettingsStatusColumnOnly_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each change stores a new StatusColor rather than editing the existing one. Pickers 1 and
        /// 2 (rows found in only one workbook) are labelled Unique, and picker 3 is labelled
        /// Different.
        /// </summary>
        private void colorPicker1_ColorChanged(object sender, EventArgs e)
        {
            owner.Options.Color1 = new StatusColor { Color = colorPicker1.Color, Label = StatusColor.Unique };
        }

        private void colorPicker2_ColorChanged(object sender, EventArgs e)
        {
            owner.Options.Color2 = new StatusColor { Color = colorPicker2.Color, Label = StatusColor.Unique };
        }

        private void colorPicker3_ColorChanged(object sender, EventArgs e)
        {
            owner.Options.Color3 = new StatusColor { Color = colorPicker3.Color, Label = StatusColor.Different };
        }

        /// <summary>
        /// Returns true and changes the UI only when the used range reaches the limit; otherwise it
        /// returns false and touches nothing. Column plus column count is one more than the last
        /// used column. For example, a used range starting in column 3 and spanning 10 columns
        /// gives 13, while its last column is 12. So the test fails once the column after the used
        /// range would be at or past Consts.MaxColumnsCount.
        /// </summary>
        private bool CheckMaxColumnsFailed(Excel._Worksheet wks)
        {
            // UsedRange returns a new COM Range reference, which the finally block below releases
            // whether or not the limit was hit.
            Excel.Range rng = wks.UsedRange;
            if (rng != null)
            {
                try
                {
                    if (rng.Column + ObroVik.AddIns.XL.adxRangeUtils.ColumnsCount(rng) >= Consts.MaxColumnsCount)
                    {
                        pictureBoxAddColumnFailed.Visible = true;

                        // The checkbox is unchecked before it is disabled, so a hidden true value
                        // cannot stay selected once the option is blocked.
                        cbSettingsStatusColumn.Checked = false;
                        cbSettingsStatusColumn.Enabled = false;

                        return true;
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
                }
            }

            return false;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelColor1and2 = new ObroVik.AddIns.AdxControls.Label();
            this.labelColor2 = new ObroVik.AddIns.AdxControls.Label();
            this.labelColor1 = new ObroVik.AddIns.AdxControls.Label();
            this.colorPicker3 = new ObroVik.AddIns.AdxControls.ColorPicker();
            this.colorPicker2 = new ObroVik.AddIns.AdxControls.ColorPicker();
            this.colorPicker1 = new ObroVik.AddIns.AdxControls.ColorPicker();
            this.cbSettingsStatusColumnOnly = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbSettingsStatusColumn = new ObroVik.AddIns.AdxControls.CheckBox();
            this.rbBackgroundColor = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbFontColor = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbBottomBorder = new ObroVik.AddIns.AdxControls.RadioButton();
            this.cbSettingsIgnoreHidden = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbSettingsShowDiffInFormat = new ObroVik.AddIns.AdxControls.CheckBox();
            this.cbSettingsIgnoreEmpty = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelMarkDifferenceUsing = new ObroVik.AddIns.AdxControls.Label();
            this.pictureBoxFontColor = new ObroVik.AddIns.AdxControls.PictureBox();
            this.tooltip = new ObroVik.AddIns.AdxControls.Tooltip();
            this.labelMarkDifferenceByColors = new ObroVik.AddIns.AdxControls.Label();
            this.panelColor1 = new ObroVik.AddIns.AdxControls.Panel();
            this.labelSheet1 = new ObroVik.AddIns.AdxControls.Label();
            this.panelColor2 = new ObroVik.AddIns.AdxControls.Panel();
            this.labelSheet2 = new ObroVik.AddIns.AdxControls.Label();
            this.panelColor3 = new ObroVik.AddIns.AdxControls.Panel();
            this.labelSheet1_2 = new ObroVik.AddIns.AdxControls.Label();
            this.labelAnd = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet2_2 = new ObroVik.AddIns.AdxControls.Label();
            this.cbSettingsShowDiffInFormulas = new ObroVik.AddIns.AdxControls.CheckBox();
            this.tableLayoutPanel1 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelSheet2Text = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet2Name = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet1Name = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet1Text = new ObroVik.AddIns.AdxControls.Label();
            this.pictureBoxFormatting = new ObroVik.AddIns.AdxControls.PictureBox();
            this.pictureBoxAddColumnFailed = new ObroVik.AddIns.AdxControls.PictureBox();
            this.cbSettingsIgnoreSpaces = new ObroVik.AddIns.AdxControls.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFontColor)).BeginInit();
            this.panelColor1.SuspendLayout();
            this.panelColor2.SuspendLayout();
            this.panelColor3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFormatting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddColumnFailed)).BeginInit();
            this.SuspendLayout();
            // 
            // labelColor1and2
            // 
            this.labelColor1and2.AutoSize = true;
            this.labelColor1and2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelColor1and2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelColor1and2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelColor1and2.Location = new System.Drawing.Point(0, 0);
            this.labelColor1and2.Name = "labelColor1and2";
            this.labelColor1and2.Size = new System.Drawing.Size(89, 15);
            this.labelColor1and2.TabIndex = 0;
            this.labelColor1and2.Text = "Cells different in ";
            // 
            // labelColor2
            // 
            this.labelColor2.AutoSize = true;
            this.labelColor2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelColor2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelColor2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelColor2.Location = new System.Drawing.Point(0, 0);
            this.labelColor2.Name = "labelColor2";
            this.labelColor2.Size = new System.Drawing.Size(121, 15);
            this.labelColor2.TabIndex = 0;
            this.labelColor2.Text = "Rows that exist only in ";
            // 
            // labelColor1
            // 
            this.labelColor1.AutoSize = true;
            this.labelColor1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelColor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelColor1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelColor1.Location = new System.Drawing.Point(0, 0);
            this.labelColor1.Name = "labelColor1";
            this.labelColor1.Size = new System.Drawing.Size(121, 15);
            this.labelColor1.TabIndex = 0;
            this.labelColor1.Text = "Rows that exist only in ";
            // 
            // colorPicker3
            // 
            this.colorPicker3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(176)))), ((int)(((byte)(101)))));
            this.colorPicker3.Location = new System.Drawing.Point(284, 290);
            this.colorPicker3.Name = "colorPicker3";
            this.colorPicker3.RGBString = "110, 176, 101";
            this.colorPicker3.Size = new System.Drawing.Size(78, 24);
            this.colorPicker3.TabIndex = 14;
            this.colorPicker3.Text = "colorPicker3";
            this.colorPicker3.UseDefaultStyle = true;
            // 
            // colorPicker2
            // 
            this.colorPicker2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(99)))), ((int)(((byte)(68)))));
            this.colorPicker2.Location = new System.Drawing.Point(284, 260);
            this.colorPicker2.Name = "colorPicker2";
            this.colorPicker2.RGBString = "216, 99, 68";
            this.colorPicker2.Size = new System.Drawing.Size(78, 24);
            this.colorPicker2.TabIndex = 13;
            this.colorPicker2.Text = "colorPicker2";
            this.colorPicker2.UseDefaultStyle = true;
            // 
            // colorPicker1
            // 
            this.colorPicker1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(130)))), ((int)(((byte)(184)))));
            this.colorPicker1.Location = new System.Drawing.Point(284, 230);
            this.colorPicker1.Name = "colorPicker1";
            this.colorPicker1.RGBString = "77, 130, 184";
            this.colorPicker1.Size = new System.Drawing.Size(78, 24);
            this.colorPicker1.TabIndex = 12;
            this.colorPicker1.Text = "colorPicker1";
            this.colorPicker1.UseDefaultStyle = true;
            // 
            // cbSettingsStatusColumnOnly
            // 
            this.cbSettingsStatusColumnOnly.AutoSize = true;
            this.cbSettingsStatusColumnOnly.Location = new System.Drawing.Point(31, 148);
            this.cbSettingsStatusColumnOnly.Name = "cbSettingsStatusColumnOnly";
            this.cbSettingsStatusColumnOnly.Size = new System.Drawing.Size(198, 19);
            this.cbSettingsStatusColumnOnly.TabIndex = 3;
            this.cbSettingsStatusColumnOnly.Text = "Mark with the status column only";
            this.cbSettingsStatusColumnOnly.UseDefaultStyle = true;
            this.cbSettingsStatusColumnOnly.UseVisualStyleBackColor = true;
            this.cbSettingsStatusColumnOnly.Visible = false;
            // 
            // cbSettingsStatusColumn
            // 
            this.cbSettingsStatusColumn.AutoSize = true;
            this.cbSettingsStatusColumn.Checked = true;
            this.cbSettingsStatusColumn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSettingsStatusColumn.Location = new System.Drawing.Point(18, 124);
            this.cbSettingsStatusColumn.Name = "cbSettingsStatusColumn";
            this.cbSettingsStatusColumn.Size = new System.Drawing.Size(130, 19);
            this.cbSettingsStatusColumn.TabIndex = 2;
            this.cbSettingsStatusColumn.Text = "Add a status column";
            this.cbSettingsStatusColumn.UseDefaultStyle = true;
            this.cbSettingsStatusColumn.UseVisualStyleBackColor = true;
            this.cbSettingsStatusColumn.Visible = false;
            // 
            // rbBackgroundColor
            // 
            this.rbBackgroundColor.AutoSize = true;
            this.rbBackgroundColor.Checked = true;
            this.rbBackgroundColor.Location = new System.Drawing.Point(18, 226);
            this.rbBackgroundColor.Name = "rbBackgroundColor";
            this.rbBackgroundColor.Size = new System.Drawing.Size(115, 19);
            this.rbBackgroundColor.TabIndex = 8;
            this.rbBackgroundColor.TabStop = true;
            this.rbBackgroundColor.Tag = "2";
            this.rbBackgroundColor.Text = "Background color";
            this.rbBackgroundColor.UseDefaultStyle = true;
            this.rbBackgroundColor.UseVisualStyleBackColor = true;
            // 
            // rbFontColor
            // 
            this.rbFontColor.AutoSize = true;
            this.rbFontColor.Location = new System.Drawing.Point(18, 274);
            this.rbFontColor.Name = "rbFontColor";
            this.rbFontColor.Size = new System.Drawing.Size(75, 19);
            this.rbFontColor.TabIndex = 10;
            this.rbFontColor.Tag = "1";
            this.rbFontColor.Text = "Font color";
            this.rbFontColor.UseDefaultStyle = true;
            this.rbFontColor.UseVisualStyleBackColor = true;
            // 
            // rbBottomBorder
            // 
            this.rbBottomBorder.AutoSize = true;
            this.rbBottomBorder.Location = new System.Drawing.Point(18, 250);
            this.rbBottomBorder.Name = "rbBottomBorder";
            this.rbBottomBorder.Size = new System.Drawing.Size(99, 19);
            this.rbBottomBorder.TabIndex = 9;
            this.rbBottomBorder.Tag = "0";
            this.rbBottomBorder.Text = "Bottom border";
            this.rbBottomBorder.UseDefaultStyle = true;
            this.rbBottomBorder.UseVisualStyleBackColor = true;
            // 
            // cbSettingsIgnoreHidden
            // 
            this.cbSettingsIgnoreHidden.AutoSize = true;
            this.cbSettingsIgnoreHidden.Checked = true;
            this.cbSettingsIgnoreHidden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSettingsIgnoreHidden.Location = new System.Drawing.Point(284, 76);
            this.cbSettingsIgnoreHidden.Name = "cbSettingsIgnoreHidden";
            this.cbSettingsIgnoreHidden.Size = new System.Drawing.Size(174, 19);
            this.cbSettingsIgnoreHidden.TabIndex = 4;
            this.cbSettingsIgnoreHidden.Text = "Ignore hidden rows/columns";
            this.cbSettingsIgnoreHidden.UseDefaultStyle = true;
            this.cbSettingsIgnoreHidden.UseVisualStyleBackColor = true;
            // 
            // cbSettingsShowDiffInFormat
            // 
            this.cbSettingsShowDiffInFormat.AutoSize = true;
            this.cbSettingsShowDiffInFormat.Location = new System.Drawing.Point(18, 100);
            this.cbSettingsShowDiffInFormat.Name = "cbSettingsShowDiffInFormat";
            this.cbSettingsShowDiffInFormat.Size = new System.Drawing.Size(184, 19);
            this.cbSettingsShowDiffInFormat.TabIndex = 1;
            this.cbSettingsShowDiffInFormat.Text = "Show differences in formatting";
            this.cbSettingsShowDiffInFormat.UseDefaultStyle = true;
            this.cbSettingsShowDiffInFormat.UseVisualStyleBackColor = true;
            // 
            // cbSettingsIgnoreEmpty
            // 
            this.cbSettingsIgnoreEmpty.AutoSize = true;
            this.cbSettingsIgnoreEmpty.Location = new System.Drawing.Point(284, 100);
            this.cbSettingsIgnoreEmpty.Name = "cbSettingsIgnoreEmpty";
            this.cbSettingsIgnoreEmpty.Size = new System.Drawing.Size(171, 19);
            this.cbSettingsIgnoreEmpty.TabIndex = 5;
            this.cbSettingsIgnoreEmpty.Text = "Ignore empty rows/columns";
            this.cbSettingsIgnoreEmpty.UseDefaultStyle = true;
            this.cbSettingsIgnoreEmpty.UseVisualStyleBackColor = true;
            // 
            // labelMarkDifferenceUsing
            // 
            this.labelMarkDifferenceUsing.AutoSize = true;
            this.labelMarkDifferenceUsing.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelMarkDifferenceUsing.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelMarkDifferenceUsing.Location = new System.Drawing.Point(18, 204);
            this.labelMarkDifferenceUsing.Name = "labelMarkDifferenceUsing";
            this.labelMarkDifferenceUsing.Size = new System.Drawing.Size(117, 15);
            this.labelMarkDifferenceUsing.TabIndex = 7;
            this.labelMarkDifferenceUsing.Text = "Mark differences with:";
            // 
            // pictureBoxFontColor
            // 
            this.pictureBoxFontColor.Image = AddinImages.i_blue_16;
            this.pictureBoxFontColor.Location = new System.Drawing.Point(94, 276);
            this.pictureBoxFontColor.Name = "pictureBoxFontColor";
            this.pictureBoxFontColor.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxFontColor.TabIndex = 2;
            this.pictureBoxFontColor.TabStop = false;
            // 
            // tooltip
            // 
            this.tooltip.Image = null;
            this.tooltip.OwnerDraw = true;
            this.tooltip.ShowAlways = true;
            this.tooltip.ShowTopLeft = false;
            this.tooltip.UseAnimation = false;
            this.tooltip.UseDefaultStyle = true;
            // 
            // labelMarkDifferenceByColors
            // 
            this.labelMarkDifferenceByColors.AutoSize = true;
            this.labelMarkDifferenceByColors.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelMarkDifferenceByColors.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelMarkDifferenceByColors.Location = new System.Drawing.Point(284, 204);
            this.labelMarkDifferenceByColors.Name = "labelMarkDifferenceByColors";
            this.labelMarkDifferenceByColors.Size = new System.Drawing.Size(147, 15);
            this.labelMarkDifferenceByColors.TabIndex = 11;
            this.labelMarkDifferenceByColors.Text = "Mark differences with color:";
            // 
            // panelColor1
            // 
            this.panelColor1.AutoSize = true;
            this.panelColor1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelColor1.Controls.Add(this.labelColor1);
            this.panelColor1.Controls.Add(this.labelSheet1);
            this.panelColor1.Location = new System.Drawing.Point(368, 234);
            this.panelColor1.Name = "panelColor1";
            this.panelColor1.PanelType = ObroVik.AddIns.AdxControls.PanelType.Content;
            this.panelColor1.Size = new System.Drawing.Size(164, 15);
            this.panelColor1.TabIndex = 19;
            this.panelColor1.TabStop = false;
            // 
            // labelSheet1
            // 
            this.labelSheet1.AutoSize = true;
            this.labelSheet1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelSheet1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Semibold;
            this.labelSheet1.Location = new System.Drawing.Point(121, 0);
            this.labelSheet1.Name = "labelSheet1";
            this.labelSheet1.Size = new System.Drawing.Size(43, 15);
            this.labelSheet1.TabIndex = 1;
            this.labelSheet1.Text = "Book1";
            // 
            // panelColor2
            // 
            this.panelColor2.AutoSize = true;
            this.panelColor2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelColor2.Controls.Add(this.labelColor2);
            this.panelColor2.Controls.Add(this.labelSheet2);
            this.panelColor2.Location = new System.Drawing.Point(368, 264);
            this.panelColor2.Name = "panelColor2";
            this.panelColor2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Content;
            this.panelColor2.Size = new System.Drawing.Size(164, 15);
            this.panelColor2.TabIndex = 20;
            this.panelColor2.TabStop = false;
            // 
            // labelSheet2
            // 
            this.labelSheet2.AutoSize = true;
            this.labelSheet2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelSheet2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Semibold;
            this.labelSheet2.Location = new System.Drawing.Point(121, 0);
            this.labelSheet2.Name = "labelSheet2";
            this.labelSheet2.Size = new System.Drawing.Size(43, 15);
            this.labelSheet2.TabIndex = 1;
            this.labelSheet2.Text = "Book2";
            // 
            // panelColor3
            // 
            this.panelColor3.AutoSize = true;
            this.panelColor3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelColor3.Controls.Add(this.labelColor1and2);
            this.panelColor3.Controls.Add(this.labelSheet1_2);
            this.panelColor3.Controls.Add(this.labelAnd);
            this.panelColor3.Controls.Add(this.labelSheet2_2);
            this.panelColor3.Location = new System.Drawing.Point(368, 294);
            this.panelColor3.Name = "panelColor3";
            this.panelColor3.PanelType = ObroVik.AddIns.AdxControls.PanelType.Content;
            this.panelColor3.Size = new System.Drawing.Size(201, 15);
            this.panelColor3.TabIndex = 21;
            this.panelColor3.TabStop = false;
            // 
            // labelSheet1_2
            // 
            this.labelSheet1_2.AutoSize = true;
            this.labelSheet1_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1_2.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelSheet1_2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Semibold;
            this.labelSheet1_2.Location = new System.Drawing.Point(89, 0);
            this.labelSheet1_2.Name = "labelSheet1_2";
            this.labelSheet1_2.Size = new System.Drawing.Size(43, 15);
            this.labelSheet1_2.TabIndex = 1;
            this.labelSheet1_2.Text = "Book1";
            // 
            // labelAnd
            // 
            this.labelAnd.AutoSize = true;
            this.labelAnd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelAnd.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelAnd.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelAnd.Location = new System.Drawing.Point(132, 0);
            this.labelAnd.Name = "labelAnd";
            this.labelAnd.Size = new System.Drawing.Size(26, 15);
            this.labelAnd.TabIndex = 2;
            this.labelAnd.Text = "and  ";
            // 
            // labelSheet2_2
            // 
            this.labelSheet2_2.AutoSize = true;
            this.labelSheet2_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2_2.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelSheet2_2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Semibold;
            this.labelSheet2_2.Location = new System.Drawing.Point(158, 0);
            this.labelSheet2_2.Name = "labelSheet2_2";
            this.labelSheet2_2.Size = new System.Drawing.Size(43, 15);
            this.labelSheet2_2.TabIndex = 3;
            this.labelSheet2_2.Text = "Book2";
            // 
            // cbSettingsShowDiffInFormulas
            // 
            this.cbSettingsShowDiffInFormulas.AutoSize = true;
            this.cbSettingsShowDiffInFormulas.Location = new System.Drawing.Point(18, 76);
            this.cbSettingsShowDiffInFormulas.Name = "cbSettingsShowDiffInFormulas";
            this.cbSettingsShowDiffInFormulas.Size = new System.Drawing.Size(174, 19);
            this.cbSettingsShowDiffInFormulas.TabIndex = 0;
            this.cbSettingsShowDiffInFormulas.Text = "Show differences in formulas";
            this.cbSettingsShowDiffInFormulas.UseDefaultStyle = true;
            this.cbSettingsShowDiffInFormulas.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelSheet2Text, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelSheet2Name, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelSheet1Name, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelSheet1Text, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(18, 355);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(564, 62);
            this.tableLayoutPanel1.TabIndex = 22;
            // 
            // labelSheet2Text
            // 
            this.labelSheet2Text.AutoEllipsis = true;
            this.labelSheet2Text.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSheet2Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelSheet2Text.Location = new System.Drawing.Point(39, 32);
            this.labelSheet2Text.Name = "labelSheet2Text";
            this.labelSheet2Text.Size = new System.Drawing.Size(522, 30);
            this.labelSheet2Text.TabIndex = 3;
            this.labelSheet2Text.Text = "{0}";
            // 
            // labelSheet2Name
            // 
            this.labelSheet2Name.AutoSize = true;
            this.labelSheet2Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelSheet2Name.Location = new System.Drawing.Point(0, 32);
            this.labelSheet2Name.Margin = new System.Windows.Forms.Padding(0);
            this.labelSheet2Name.Name = "labelSheet2Name";
            this.labelSheet2Name.Size = new System.Drawing.Size(36, 15);
            this.labelSheet2Name.TabIndex = 2;
            this.labelSheet2Name.Text = "Book2:";
            // 
            // labelSheet1Name
            // 
            this.labelSheet1Name.AutoSize = true;
            this.labelSheet1Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelSheet1Name.Location = new System.Drawing.Point(0, 0);
            this.labelSheet1Name.Margin = new System.Windows.Forms.Padding(0);
            this.labelSheet1Name.Name = "labelSheet1Name";
            this.labelSheet1Name.Size = new System.Drawing.Size(36, 15);
            this.labelSheet1Name.TabIndex = 0;
            this.labelSheet1Name.Text = "Book1:";
            // 
            // labelSheet1Text
            // 
            this.labelSheet1Text.AutoEllipsis = true;
            this.labelSheet1Text.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSheet1Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.labelSheet1Text.Location = new System.Drawing.Point(39, 0);
            this.labelSheet1Text.Name = "labelSheet1Text";
            this.labelSheet1Text.Size = new System.Drawing.Size(522, 30);
            this.labelSheet1Text.TabIndex = 1;
            this.labelSheet1Text.Text = "{0}";
            // 
            // pictureBoxFormatting
            // 
            this.pictureBoxFormatting.Image = AddinImages.i_blue_16;
            this.pictureBoxFormatting.Location = new System.Drawing.Point(202, 102);
            this.pictureBoxFormatting.Name = "pictureBoxFormatting";
            this.pictureBoxFormatting.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxFormatting.TabIndex = 23;
            this.pictureBoxFormatting.TabStop = false;
            // 
            // pictureBoxAddColumnFailed
            // 
            this.pictureBoxAddColumnFailed.Image = AddinImages.i_blue_16;
            this.pictureBoxAddColumnFailed.Location = new System.Drawing.Point(152, 126);
            this.pictureBoxAddColumnFailed.Name = "pictureBoxAddColumnFailed";
            this.pictureBoxAddColumnFailed.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxAddColumnFailed.TabIndex = 24;
            this.pictureBoxAddColumnFailed.TabStop = false;
            this.pictureBoxAddColumnFailed.Visible = false;
            // 
            // cbSettingsIgnoreSpaces
            // 
            this.cbSettingsIgnoreSpaces.AutoSize = true;
            this.cbSettingsIgnoreSpaces.Location = new System.Drawing.Point(284, 124);
            this.cbSettingsIgnoreSpaces.Name = "cbSettingsIgnoreSpaces";
            this.cbSettingsIgnoreSpaces.Size = new System.Drawing.Size(177, 19);
            this.cbSettingsIgnoreSpaces.TabIndex = 6;
            this.cbSettingsIgnoreSpaces.Text = "Ignore leading/trailing spaces";
            this.cbSettingsIgnoreSpaces.UseDefaultStyle = true;
            this.cbSettingsIgnoreSpaces.UseVisualStyleBackColor = true;
            // 
            // StepOptionsWorkbooks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.cbSettingsIgnoreSpaces);
            this.Controls.Add(this.pictureBoxAddColumnFailed);
            this.Controls.Add(this.pictureBoxFormatting);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.cbSettingsShowDiffInFormulas);
            this.Controls.Add(this.panelColor3);
            this.Controls.Add(this.panelColor2);
            this.Controls.Add(this.panelColor1);
            this.Controls.Add(this.labelMarkDifferenceByColors);
            this.Controls.Add(this.colorPicker3);
            this.Controls.Add(this.rbFontColor);
            this.Controls.Add(this.colorPicker2);
            this.Controls.Add(this.pictureBoxFontColor);
            this.Controls.Add(this.colorPicker1);
            this.Controls.Add(this.rbBackgroundColor);
            this.Controls.Add(this.labelMarkDifferenceUsing);
            this.Controls.Add(this.rbBottomBorder);
            this.Controls.Add(this.cbSettingsIgnoreEmpty);
            this.Controls.Add(this.cbSettingsStatusColumnOnly);
            this.Controls.Add(this.cbSettingsStatusColumn);
            this.Controls.Add(this.cbSettingsIgnoreHidden);
            this.Controls.Add(this.cbSettingsShowDiffInFormat);
            this.Name = "StepOptionsWorkbooks";
            this.Controls.SetChildIndex(this.cbSettingsShowDiffInFormat, 0);
            this.Controls.SetChildIndex(this.cbSettingsIgnoreHidden, 0);
            this.Controls.SetChildIndex(this.cbSettingsStatusColumn, 0);
            this.Controls.SetChildIndex(this.cbSettingsStatusColumnOnly, 0);
            this.Controls.SetChildIndex(this.cbSettingsIgnoreEmpty, 0);
            this.Controls.SetChildIndex(this.rbBottomBorder, 0);
            this.Controls.SetChildIndex(this.labelMarkDifferenceUsing, 0);
            this.Controls.SetChildIndex(this.rbBackgroundColor, 0);
            this.Controls.SetChildIndex(this.colorPicker1, 0);
            this.Controls.SetChildIndex(this.pictureBoxFontColor, 0);
            this.Controls.SetChildIndex(this.colorPicker2, 0);
            this.Controls.SetChildIndex(this.rbFontColor, 0);
            this.Controls.SetChildIndex(this.colorPicker3, 0);
            this.Controls.SetChildIndex(this.labelMarkDifferenceByColors, 0);
            this.Controls.SetChildIndex(this.panelColor1, 0);
            this.Controls.SetChildIndex(this.panelColor2, 0);
            this.Controls.SetChildIndex(this.panelColor3, 0);
            this.Controls.SetChildIndex(this.cbSettingsShowDiffInFormulas, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.pictureBoxFormatting, 0);
            this.Controls.SetChildIndex(this.pictureBoxAddColumnFailed, 0);
            this.Controls.SetChildIndex(this.cbSettingsIgnoreSpaces, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFontColor)).EndInit();
            this.panelColor1.ResumeLayout(false);
            this.panelColor1.PerformLayout();
            this.panelColor2.ResumeLayout(false);
            this.panelColor2.PerformLayout();
            this.panelColor3.ResumeLayout(false);
            this.panelColor3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFormatting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddColumnFailed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The designer colors are only defaults; initialize overwrites all three with the values
        /// from Options.
        /// </summary>
        private ObroVik.AddIns.AdxControls.ColorPicker colorPicker3;
        private ObroVik.AddIns.AdxControls.ColorPicker colorPicker2;
        private ObroVik.AddIns.AdxControls.ColorPicker colorPicker1;
        private ObroVik.AddIns.AdxControls.Label labelColor1and2;
        private ObroVik.AddIns.AdxControls.Label labelColor2;
        private ObroVik.AddIns.AdxControls.Label labelColor1;
        private ObroVik.AddIns.AdxControls.CheckBox cbSettingsStatusColumnOnly;
        /// <summary>
        /// The designer sets it checked and hidden; CheckMaxColumnsFailed may uncheck and disable
        /// it, and InitializeControls re-enables it when no worksheet is too wide.
        /// </summary>
        private ObroVik.AddIns.AdxControls.CheckBox cbSettingsStatusColumn;
        /// <summary>
        /// The Tag strings on these three radios are parsed into MarkModes by
        /// CommonRadioButton_CheckedChanged.
        /// </summary>
        private ObroVik.AddIns.AdxControls.RadioButton rbBackgroundColor;
        private ObroVik.AddIns.AdxControls.RadioButton rbFontColor;
        private ObroVik.AddIns.AdxControls.RadioButton rbBottomBorder;
        private ObroVik.AddIns.AdxControls.CheckBox cbSettingsIgnoreHidden;
        private ObroVik.AddIns.AdxControls.CheckBox cbSettingsShowDiffInFormat;
        private ObroVik.AddIns.AdxControls.CheckBox cbSettingsIgnoreEmpty;
        private ObroVik.AddIns.AdxControls.Label labelMarkDifferenceUsing;
        private ObroVik.AddIns.AdxControls.PictureBox pictureBoxFontColor;
        private ObroVik.AddIns.AdxControls.Tooltip tooltip;
        private ObroVik.AddIns.AdxControls.Label labelMarkDifferenceByColors;
        private ObroVik.AddIns.AdxControls.Panel panelColor1;
        private ObroVik.AddIns.AdxControls.Label labelSheet1;
        private ObroVik.AddIns.AdxControls.Panel panelColor2;
        private ObroVik.AddIns.AdxControls.Label labelSheet2;
        private ObroVik.AddIns.AdxControls.Panel panelColor3;
        private ObroVik.AddIns.AdxControls.Label labelSheet1_2;
        private ObroVik.AddIns.AdxControls.Label labelAnd;
        private ObroVik.AddIns.AdxControls.Label labelSheet2_2;
        private ObroVik.AddIns.AdxControls.CheckBox cbSettingsShowDiffInFormulas;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel tableLayoutPanel1;
        private ObroVik.AddIns.AdxControls.Label labelSheet2Text;
        private ObroVik.AddIns.AdxControls.Label labelSheet2Name;
        private ObroVik.AddIns.AdxControls.Label labelSheet1Name;
        private ObroVik.AddIns.AdxControls.Label labelSheet1Text;
        private ObroVik.AddIns.AdxControls.PictureBox pictureBoxFormatting;
        /// <summary>
        /// Hidden by the designer; shown only while a prepared worksheet's used range reaches the
        /// column limit, with its tooltip set in applyLanguage.
        /// </summary>
        private ObroVik.AddIns.AdxControls.PictureBox pictureBoxAddColumnFailed;
        private ObroVik.AddIns.AdxControls.CheckBox cbSettingsIgnoreSpaces;
    }
}
