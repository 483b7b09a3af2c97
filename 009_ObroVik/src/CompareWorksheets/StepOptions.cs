/*
 * Builds a wizard step where the user sets sheet comparison options and keeps them in step with
 * the owner wizard's Options object. The wizard constructor creates the controls, applies
 * localized texts, then copies each option into its control. Event handlers are attached only
 * after that copy, and from then on every user change writes straight back into owner.Options.
 * InitializeControls fills in the two sheet captions and disables the status-column option when
 * either sheet has no room for an extra column. The status-column checkbox also turns its two
 * dependent checkboxes on and off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CompareWorksheets.Localization;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
	/// <summary>
	/// Wizard step with the comparison options.
	/// </summary>
	public class StepOptions : StepBase
	{
		/// <summary>
		/// The wizard whose Options object every control here reads from and writes to; only the
		/// wizard constructor sets it.
		/// </summary>
		private CompareTwoSheets owner;
		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.AdxControls.ColorPicker colorPicker3;
		private ObroVik.AddIns.AdxControls.ColorPicker colorPicker2;
		private ObroVik.AddIns.AdxControls.ColorPicker colorPicker1;
		private ObroVik.AddIns.AdxControls.Label labelColor1and2;
		private ObroVik.AddIns.AdxControls.Label labelColor2;
		private ObroVik.AddIns.AdxControls.Label labelColor1;
		private ObroVik.AddIns.AdxControls.CheckBox cbSettingsStatusColumnOnly;
		private ObroVik.AddIns.AdxControls.CheckBox cbSettingsStatusColumn;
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
		private ObroVik.AddIns.AdxControls.PictureBox pictureBoxAddColumnFailed;
		private ObroVik.AddIns.AdxControls.CheckBox cbSettingsIgnoreSpaces;
		private ObroVik.AddIns.AdxControls.CheckBox cbSettingsAddStatusLabels;

		/// <summary>
		/// Builds the controls only: no localized text, no option values and no event handlers.
		/// </summary>
		public StepOptions()
		{
			InitializeComponent();
		}
		/// <summary>
		/// InitializeComponent has to run before applyLanguage and initialize, because both use
		/// controls that it creates.
		/// </summary>
		public StepOptions(CompareTwoSheets wizard, bool isPreviousStepSkipped)
			: base(true, 4, 4)
		{
			this.owner = wizard;
			ID = 5;

			// This call is required by the Windows Form Designer.
			InitializeComponent();
			
			applyLanguage();
			initialize();
		}

		/// <summary>
		/// Updates UI after localization applied
		/// </summary>
		private void applyLanguage()
		{
			this.HeaderText = ui.stepOptionsHeader;

			cbSettingsShowDiffInFormulas.Text = ui.stepOptionsShowDiffInFormulas;
			cbSettingsShowDiffInFormat.Text = ui.stepOptionsShowDiffInFormat;
			cbSettingsIgnoreHidden.Text = ui.stepOptionsIgnoreHidden;
			cbSettingsIgnoreEmpty.Text = ui.stepOptionsIgnoreEmpty;
			cbSettingsIgnoreSpaces.Text = ui.stepOptionsIgnoreSpaces;
			cbSettingsStatusColumn.Text = ui.stepOptionsStatusColumn;
			cbSettingsStatusColumnOnly.Text = ui.stepOptionsStatusColumnOnly;
			cbSettingsAddStatusLabels.Text = ui.stepOptionsAddStatusLabels;

			labelMarkDifferenceUsing.Text = ui.stepOptionsMarkDifferenceUsing;
			rbBottomBorder.Text = ui.stepOptionsMarkDifferenceUsingBottomBorder;
			rbBackgroundColor.Text = ui.stepOptionsMarkDifferenceUsingBackgroundColor;
			rbFontColor.Text = ui.stepOptionsMarkDifferenceUsingFontColor;

			// The chained assignment gives all three info icons the same sprite, in place of the
			// designer's fixed-size image.
			pictureBoxFontColor.ImageSprite = pictureBoxFormatting.ImageSprite = pictureBoxAddColumnFailed.ImageSprite =
				DPISprites.I_blue;
			Utils.SetTooltip(pictureBoxFormatting, ui.stepOptionsMarkDifferenceUsingFormattingToolTip);
			Utils.SetTooltip(pictureBoxFontColor, ui.stepOptionsMarkDifferenceUsingFontColorToolTip);

			labelMarkDifferenceByColors.Text = ui.stepOptionsMarkDifferenceByColors;
			// Both rows labels get the same text; the bold sheet label beside each one, inside its
			// panel, shows which sheet is meant.
			labelColor1.Text = ui.stepOptionsRowsExistIn;
			labelColor2.Text = ui.stepOptionsRowsExistIn;
			labelColor1and2.Text = ui.stepOptionsRowsDifferentIn;
			labelAnd.Text = ui.stepOptionsRowsDifferentInAnd;

			Utils.SetTooltip(pictureBoxAddColumnFailed, ui.stepOptionsColumnFailedToolTip);
		}

		/// <summary> 
		/// Initializes components
		/// </summary>
		private void initialize()
		{
			cbSettingsShowDiffInFormulas.Checked = owner.Options.ShowDiffInFormulas;
			cbSettingsShowDiffInFormat.Checked = owner.Options.ShowDiffInFormatting;
			cbSettingsIgnoreHidden.Checked = owner.Options.IgnoreHidden;
			cbSettingsIgnoreEmpty.Checked = owner.Options.IgnoreEmpty;
			cbSettingsIgnoreSpaces.Checked = owner.Options.IgnoreLeadTrailSpaces;

			// Any MarkMode other than these three leaves the designer's default selection,
			// background color.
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
				default:
					break;
			}

			cbSettingsStatusColumn.Checked = owner.Options.AddStatusColumn;
			// With no status column, the dependent options are cleared and disabled, which matches
			// what cbSettingsStatusColumn_CheckedChanged does when the user unchecks it.
			if (!cbSettingsStatusColumn.Checked)
			{
				cbSettingsStatusColumnOnly.Checked = false;
				cbSettingsStatusColumnOnly.Enabled = false;
				cbSettingsAddStatusLabels.Enabled = false;
			}
			else
			{
				cbSettingsStatusColumnOnly.Enabled = true;
				cbSettingsStatusColumnOnly.Checked = owner.Options.MarkRowsWithStatusColumnOnly;
				cbSettingsAddStatusLabels.Checked = owner.Options.AddStatusLabel;
			}

			colorPicker1.Color = owner.Options.Color1.Color;
			colorPicker2.Color = owner.Options.Color2.Color;
			colorPicker3.Color = owner.Options.Color3.Color;

			// The handlers are attached only after every value above is loaded, so loading the
			// controls does not write back into Options.
			cbSettingsShowDiffInFormulas.CheckedChanged += new EventHandler(cbSettingsShowDiffInFormulas_CheckedChanged);
			cbSettingsShowDiffInFormat.CheckedChanged += new EventHandler(cbSettingsShowDiffInFormat_CheckedChanged);
			cbSettingsIgnoreHidden.CheckedChanged += new EventHandler(cbSettingsIgnoreHidden_CheckedChanged);
			cbSettingsIgnoreEmpty.CheckedChanged += new EventHandler(cbSettingsIgnoreEmptyColumns_CheckedChanged);
			cbSettingsIgnoreSpaces.CheckedChanged += new EventHandler(cbSettingsIgnoreSpaces_CheckedChanged);

			rbBottomBorder.CheckedChanged += new EventHandler(CommonRadioButton_CheckedChanged);
			rbFontColor.CheckedChanged += new EventHandler(CommonRadioButton_CheckedChanged);
			rbBackgroundColor.CheckedChanged += new EventHandler(CommonRadioButton_CheckedChanged);

			cbSettingsStatusColumn.CheckedChanged += new EventHandler(cbSettingsStatusColumn_CheckedChanged);
			cbSettingsStatusColumnOnly.CheckedChanged += new EventHandler(cbSettingsStatusColumnOnly_CheckedChanged);
			cbSettingsAddStatusLabels.CheckedChanged += new EventHandler(cbAddTextLabelsToStatusColumn_CheckedChanged);

			colorPicker1.ColorChanged += new EventHandler(colorPicker1_ColorChanged);
			colorPicker2.ColorChanged += new EventHandler(colorPicker2_ColorChanged);
			colorPicker3.ColorChanged += new EventHandler(colorPicker3_ColorChanged);
		}

		/// <summary>
		/// Shows each sheet as "[workbook]sheet", for example "[Book1.xlsx]Sheet1", then checks the
		/// column limit on sheet 1 and sheet 2 in turn. A failing sheet returns early, which skips
		/// the re-enable at the end, so the status column stays disabled and the warning icon stays
		/// visible.
		/// </summary>
		internal override void InitializeControls()
		{
			labelSheet1Text.Text = "[" + owner.Workbook1Info.WorkbookName + "]" + owner.Workbook1Info.Sheet;
			labelSheet2Text.Text = "[" + owner.Workbook2Info.WorkbookName + "]" + owner.Workbook2Info.Sheet;
			// When RangeWrapper is null the check for that sheet is skipped, and that counts as
			// passing.
			var wks = owner.Workbook1Info.RangeWrapper?.GetWorksheet();
			if (wks != null)
			{
				try
				{
					if (CheckMaxColumnsFailed(wks))
						return;
				}
				finally
				{
					// The worksheet COM reference is released in finally, so it is freed whether
					// the check returns, passes or throws.
					Marshal.ReleaseComObject(wks);
				}
			}
			
			wks = owner.Workbook2Info.RangeWrapper?.GetWorksheet();
			if (wks != null)
			{
				try
				{
					if (CheckMaxColumnsFailed(wks))
						return;
				}
				finally
				{
					Marshal.ReleaseComObject(wks);
				}
			}
			
			// Reached only when neither sheet fails. It re-enables the checkbox but does not
			// re-check it if an earlier failure had cleared it.
			pictureBoxAddColumnFailed.Visible = false;
			cbSettingsStatusColumn.Enabled = true;
		}

		#region event handlers
		private void cbSettingsShowDiffInFormulas_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.ShowDiffInFormulas = cbSettingsShowDiffInFormulas.Checked;
		}
		private void cbSettingsShowDiffInFormat_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.ShowDiffInFormatting = cbSettingsShowDiffInFormat.Checked;
		}

		private void cbSettingsIgnoreHidden_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.IgnoreHidden = cbSettingsIgnoreHidden.Checked;
		}
		private void cbSettingsIgnoreEmptyColumns_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.IgnoreEmpty = cbSettingsIgnoreEmpty.Checked;
		}
		private void cbSettingsIgnoreSpaces_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.IgnoreLeadTrailSpaces = cbSettingsIgnoreSpaces.Checked;
		}

		/// <summary>
		/// All three radio buttons share this handler. It does not look at Checked, and takes the
		/// mode from the designer Tag strings "0", "1" and "2" (bottom border, font color,
		/// background color) cast to MarkModes. A control with no Tag changes nothing.
		/// </summary>
		private void CommonRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			var rb = sender as System.Windows.Forms.Control;
			if (rb != null && rb.Tag != null)
			{
				int tag = Convert.ToInt32(rb.Tag);
				owner.Options.MarkMode = (MarkModes)tag;
			}
		}
		/// <summary>
		/// Unchecking the status column also unchecks both dependent boxes, which raises their own
		/// handlers. Those handlers write false into MarkRowsWithStatusColumnOnly and
		/// AddStatusLabel.
		/// </summary>
		private void cbSettingsStatusColumn_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.AddStatusColumn = cbSettingsStatusColumn.Checked;
			if (cbSettingsStatusColumn.Checked)
			{
				cbSettingsStatusColumnOnly.Enabled = true;
				cbSettingsAddStatusLabels.Enabled = true;
			}
			else
			{
				cbSettingsStatusColumnOnly.Checked = false;
				cbSettingsStatusColumnOnly.Enabled = false;
				cbSettingsAddStatusLabels.Checked = false;
				cbSettingsAddStatusLabels.Enabled = false;
			}
		}
		private void cbSettingsStatusColumnOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			owner.Options.MarkRowsWithStatusColumnOnly = cbSettingsStatusColumnOnly.Checked;

		}
		private void cbAddTextLabelsToStatusColumn_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.AddStatusLabel = cbSettingsAddStatusLabels.Checked;
		}
		private void colorPicker1_ColorChanged(object sender, EventArgs e)
		{
			this.owner.Options.Color1.Color = this.colorPicker1.Color;
		}
		private void colorPicker2_ColorChanged(object sender, EventArgs e)
		{
			this.owner.Options.Color2.Color = this.colorPicker2.Color;
		}
		private void colorPicker3_ColorChanged(object sender, EventArgs e)
		{
			this.owner.Options.Color3.Color = this.colorPicker3.Color;
		}
		#endregion event handlers
		
		/// <summary>
		/// Returns true and disables the status-column option when the column just after the
		/// sheet's used range reaches Consts.MaxColumnsCount. Because Checked is set to false,
		/// cbSettingsStatusColumn_CheckedChanged also runs, which stores AddStatusColumn = false.
		/// </summary>
		private bool CheckMaxColumnsFailed(_Worksheet wks)
		{
			var usedRange = wks.UsedRange;
			if (usedRange != null)
			{
				try
				{
					// Column plus count gives the first column after the used range. For example,
					// a used range of C1:J10 gives 3 + 8 = 11, which is column K, where a status
					// column would go.
					double total = usedRange.Column + adxRangeUtils.ColumnsCount(usedRange);
					if (total >= Consts.MaxColumnsCount)
					{
						pictureBoxAddColumnFailed.Visible = true;
						cbSettingsStatusColumn.Checked = false;
						cbSettingsStatusColumn.Enabled = false;
						return true;
					}
				}
				finally
				{
					// The UsedRange COM object is released in finally, even when the method
					// returns true early.
					Marshal.ReleaseComObject(usedRange);
				}
			}
			return false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on explicit disposal; a call with disposing
			// false goes straight to the base class.
			if (disposing && components != null)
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
			this.cbSettingsAddStatusLabels = new ObroVik.AddIns.AdxControls.CheckBox();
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
			this.labelColor1and2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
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
			this.labelColor2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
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
			this.labelColor1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelColor1.Location = new System.Drawing.Point(0, 0);
			this.labelColor1.Name = "labelColor1";
			this.labelColor1.Size = new System.Drawing.Size(121, 15);
			this.labelColor1.TabIndex = 0;
			this.labelColor1.Text = "Rows that exist only in ";
			// 
			// colorPicker3
			// 
			this.colorPicker3.Color = System.Drawing.Color.FromArgb(110, 176, 101);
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
			this.colorPicker2.Color = System.Drawing.Color.FromArgb(216, 99, 68);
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
			this.colorPicker1.Color = System.Drawing.Color.FromArgb(77, 130, 184);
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
			this.labelMarkDifferenceUsing.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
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
			this.labelMarkDifferenceByColors.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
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
			this.panelColor1.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
			this.panelColor1.Size = new System.Drawing.Size(168, 15);
			this.panelColor1.TabIndex = 19;
			this.panelColor1.TabStop = false;
			// 
			// labelSheet1
			// 
			this.labelSheet1.AutoSize = true;
			this.labelSheet1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSheet1.Dock = System.Windows.Forms.DockStyle.Right;
			this.labelSheet1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
			this.labelSheet1.Location = new System.Drawing.Point(121, 0);
			this.labelSheet1.Name = "labelSheet1";
			this.labelSheet1.Size = new System.Drawing.Size(47, 15);
			this.labelSheet1.TabIndex = 1;
			this.labelSheet1.Text = "Sheet1";
			// 
			// panelColor2
			// 
			this.panelColor2.AutoSize = true;
			this.panelColor2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelColor2.Controls.Add(this.labelColor2);
			this.panelColor2.Controls.Add(this.labelSheet2);
			this.panelColor2.Location = new System.Drawing.Point(368, 264);
			this.panelColor2.Name = "panelColor2";
			this.panelColor2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
			this.panelColor2.Size = new System.Drawing.Size(168, 15);
			this.panelColor2.TabIndex = 20;
			this.panelColor2.TabStop = false;
			// 
			// labelSheet2
			// 
			this.labelSheet2.AutoSize = true;
			this.labelSheet2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSheet2.Dock = System.Windows.Forms.DockStyle.Right;
			this.labelSheet2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
			this.labelSheet2.Location = new System.Drawing.Point(121, 0);
			this.labelSheet2.Name = "labelSheet2";
			this.labelSheet2.Size = new System.Drawing.Size(47, 15);
			this.labelSheet2.TabIndex = 1;
			this.labelSheet2.Text = "Sheet2";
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
			this.panelColor3.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
			this.panelColor3.Size = new System.Drawing.Size(209, 15);
			this.panelColor3.TabIndex = 21;
			this.panelColor3.TabStop = false;
			// 
			// labelSheet1_2
			// 
			this.labelSheet1_2.AutoSize = true;
			this.labelSheet1_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSheet1_2.Dock = System.Windows.Forms.DockStyle.Right;
			this.labelSheet1_2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
			this.labelSheet1_2.Location = new System.Drawing.Point(89, 0);
			this.labelSheet1_2.Name = "labelSheet1_2";
			this.labelSheet1_2.Size = new System.Drawing.Size(47, 15);
			this.labelSheet1_2.TabIndex = 1;
			this.labelSheet1_2.Text = "Sheet1";
			// 
			// labelAnd
			// 
			this.labelAnd.AutoSize = true;
			this.labelAnd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelAnd.Dock = System.Windows.Forms.DockStyle.Right;
			this.labelAnd.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelAnd.Location = new System.Drawing.Point(136, 0);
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
			this.labelSheet2_2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
			this.labelSheet2_2.Location = new System.Drawing.Point(162, 0);
			this.labelSheet2_2.Name = "labelSheet2_2";
			this.labelSheet2_2.Size = new System.Drawing.Size(47, 15);
			this.labelSheet2_2.TabIndex = 3;
			this.labelSheet2_2.Text = "Sheet2";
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
			this.labelSheet2Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
			this.labelSheet2Text.Location = new System.Drawing.Point(41, 32);
			this.labelSheet2Text.Name = "labelSheet2Text";
			this.labelSheet2Text.Size = new System.Drawing.Size(520, 30);
			this.labelSheet2Text.TabIndex = 3;
			this.labelSheet2Text.Text = "{0}";
			// 
			// labelSheet2Name
			// 
			this.labelSheet2Name.AutoSize = true;
			this.labelSheet2Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSheet2Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
			this.labelSheet2Name.Location = new System.Drawing.Point(0, 32);
			this.labelSheet2Name.Margin = new System.Windows.Forms.Padding(0);
			this.labelSheet2Name.Name = "labelSheet2Name";
			this.labelSheet2Name.Size = new System.Drawing.Size(38, 15);
			this.labelSheet2Name.TabIndex = 2;
			this.labelSheet2Name.Text = "Sheet2:";
			// 
			// labelSheet1Name
			// 
			this.labelSheet1Name.AutoSize = true;
			this.labelSheet1Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSheet1Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
			this.labelSheet1Name.Location = new System.Drawing.Point(0, 0);
			this.labelSheet1Name.Margin = new System.Windows.Forms.Padding(0);
			this.labelSheet1Name.Name = "labelSheet1Name";
			this.labelSheet1Name.Size = new System.Drawing.Size(38, 15);
			this.labelSheet1Name.TabIndex = 0;
			this.labelSheet1Name.Text = "Sheet1:";
			// 
			// labelSheet1Text
			// 
			this.labelSheet1Text.AutoEllipsis = true;
			this.labelSheet1Text.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSheet1Text.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelSheet1Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
			this.labelSheet1Text.Location = new System.Drawing.Point(41, 0);
			this.labelSheet1Text.Name = "labelSheet1Text";
			this.labelSheet1Text.Size = new System.Drawing.Size(520, 30);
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
			// cbSettingsAddStatusLabels
			// 
			this.cbSettingsAddStatusLabels.AutoSize = true;
			this.cbSettingsAddStatusLabels.Location = new System.Drawing.Point(31, 172);
			this.cbSettingsAddStatusLabels.Name = "cbSettingsAddStatusLabels";
			this.cbSettingsAddStatusLabels.Size = new System.Drawing.Size(198, 19);
			this.cbSettingsAddStatusLabels.TabIndex = 4;
			this.cbSettingsAddStatusLabels.Text = "#Add text labels to status column";
			this.cbSettingsAddStatusLabels.UseDefaultStyle = true;
			this.cbSettingsAddStatusLabels.UseVisualStyleBackColor = true;
			// 
			// StepOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.cbSettingsAddStatusLabels);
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
			this.Name = "StepOptions";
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
			this.Controls.SetChildIndex(this.cbSettingsAddStatusLabels, 0);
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
	}
};
