/*
 * Shows the batch comparison options as check boxes, mark-mode radio buttons and a color picker,
 * and keeps them in step with the owning wizard's Options object. The wizard-taking constructor
 * builds the controls, sets localized texts, copies the current Options values into the controls
 * and only then wires change handlers, so loading never writes back. After that each handler
 * copies one control's value into Options. The three radio buttons share one handler that turns
 * the sender's Tag into a MarkModes value.
 */
namespace CompareWorksheets
{
	public class StepOptionsBatch : StepBase
	{
		/// <summary>
		/// The wizard whose Options object is read at start and written by every change handler;
		/// set only by the wizard-taking constructor.
		/// </summary>
		private CompareMultipleSheets owner;

		private System.ComponentModel.IContainer components;

		private ObroVik.AddIns.AdxControls.ColorPicker colorPicker3;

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

		private ObroVik.AddIns.AdxControls.CheckBox cbSettingsShowDiffInFormulas;

		private ObroVik.AddIns.AdxControls.PictureBox pictureBoxFormatting;

		private ObroVik.AddIns.AdxControls.CheckBox cbSettingsIgnoreSpaces;

		/// <summary>
		/// Builds the controls only; owner stays null and no options are loaded or handlers wired.
		/// </summary>
		public StepOptionsBatch()
		{
			InitializeComponent();
		}

		public StepOptionsBatch(CompareMultipleSheets wizard)
			: base(true, 2, 2)
		{
			owner = wizard;
			ID = 3;
			// Controls must exist before applyLanguage and initialize touch them, so this call
			// comes first.
			InitializeComponent();
			SetRedIconVisible(value: false);
			applyLanguage();
			initialize();
		}

		private void applyLanguage()
		{
			HeaderText = CompareWorksheets.Localization.ui.stepOptionsHeaderBatch;
			cbSettingsShowDiffInFormulas.Text = CompareWorksheets.Localization.ui.stepOptionsShowDiffInFormulas;
			cbSettingsShowDiffInFormat.Text = CompareWorksheets.Localization.ui.stepOptionsShowDiffInFormat;
			cbSettingsIgnoreHidden.Text = CompareWorksheets.Localization.ui.stepOptionsIgnoreHidden;
			cbSettingsIgnoreEmpty.Text = CompareWorksheets.Localization.ui.stepOptionsIgnoreEmpty;
			cbSettingsIgnoreSpaces.Text = CompareWorksheets.Localization.ui.stepOptionsIgnoreSpaces;
			labelMarkDifferenceUsing.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsing;
			rbBottomBorder.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingBottomBorder;
			rbBackgroundColor.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingBackgroundColor;
			rbFontColor.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingFontColor;
			// Both info icons get the same sprite, replacing the image set in InitializeComponent.
			pictureBoxFontColor.ImageSprite = pictureBoxFormatting.ImageSprite = DPISprites.I_blue;
			ObroVik.AddIns.AdxControls.Utils.SetTooltip(pictureBoxFormatting, CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingFormattingToolTip);
			ObroVik.AddIns.AdxControls.Utils.SetTooltip(pictureBoxFontColor, CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceUsingFontColorToolTip);
			labelMarkDifferenceByColors.Text = CompareWorksheets.Localization.ui.stepOptionsMarkDifferenceByColors;
		}

		private void initialize()
		{
			// Values are copied in before the handlers below are attached, so these assignments
			// raise CheckedChanged with no handler and leave Options untouched.
			cbSettingsShowDiffInFormulas.Checked = owner.Options.ShowDiffInFormulas;
			cbSettingsShowDiffInFormat.Checked = owner.Options.ShowDiffInFormatting;
			cbSettingsIgnoreHidden.Checked = owner.Options.IgnoreHidden;
			cbSettingsIgnoreEmpty.Checked = owner.Options.IgnoreEmpty;
			cbSettingsIgnoreSpaces.Checked = owner.Options.IgnoreLeadTrailSpaces;
			// A MarkMode other than these three cases checks nothing here, leaving the
			// background-color button checked as set in InitializeComponent.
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
			// Only the color is shown; the label is set again as Different when the picker
			// changes.
			colorPicker3.Color = owner.Options.Color3.Color;
			cbSettingsShowDiffInFormulas.CheckedChanged += new System.EventHandler(cbSettingsShowDiffInFormulas_CheckedChanged);
			cbSettingsShowDiffInFormat.CheckedChanged += new System.EventHandler(cbSettingsShowDiffInFormat_CheckedChanged);
			cbSettingsIgnoreHidden.CheckedChanged += new System.EventHandler(cbSettingsIgnoreHidden_CheckedChanged);
			cbSettingsIgnoreEmpty.CheckedChanged += new System.EventHandler(cbSettingsIgnoreEmptyColumns_CheckedChanged);
			cbSettingsIgnoreSpaces.CheckedChanged += new System.EventHandler(cbSettingsIgnoreSpaces_CheckedChanged);
			rbBottomBorder.CheckedChanged += new System.EventHandler(CommonRadioButton_CheckedChanged);
			rbFontColor.CheckedChanged += new System.EventHandler(CommonRadioButton_CheckedChanged);
			rbBackgroundColor.CheckedChanged += new System.EventHandler(CommonRadioButton_CheckedChanged);
			colorPicker3.ColorChanged += new System.EventHandler(colorPicker3_ColorChanged);
		}

		/// <summary>
		/// Nothing to refresh here; controls are loaded once from Options in initialize.
		/// </summary>
		internal override void InitializeControls()
		{
		}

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

		private void CommonRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reads the mode from the sender's Tag rather than from which button fired, so one
			// handler serves all three buttons; a control with no Tag is ignored.
			if (sender is System.Windows.Forms.Control { Tag: not null } control)
			{
				// Tags are set in InitializeComponent as strings; for example rbFontColor's Tag
				// "1" converts to 1 and is cast to MarkModes, so editing a Tag changes the stored
				// mode.
				int num = System.Convert.ToInt32(control.Tag);
				owner.Options.MarkMode = (MarkModes)num;
			}
		}

		private void colorPicker3_ColorChanged(object sender, System.EventArgs e)
		{
			// A new StatusColor replaces Color3 each time, always labeled Different whatever label
			// it had before.
			owner.Options.Color3 = new StatusColor
			{
				Color = colorPicker3.Color,
				Label = StatusColor.Different
			};
		}

		protected override void Dispose(bool disposing)
		{
			// components is disposed only on explicit disposal, not from a finalizer, and only if
			// it was created.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and places every control with default English texts and states that
		/// applyLanguage and initialize then overwrite; the Tag strings on the radio buttons here
		/// are what CommonRadioButton_CheckedChanged converts into a mark mode.
		/// </summary>
		private void InitializeComponent()
		{
			this.colorPicker3 = new ObroVik.AddIns.AdxControls.ColorPicker();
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
			this.cbSettingsShowDiffInFormulas = new ObroVik.AddIns.AdxControls.CheckBox();
			this.pictureBoxFormatting = new ObroVik.AddIns.AdxControls.PictureBox();
			this.cbSettingsIgnoreSpaces = new ObroVik.AddIns.AdxControls.CheckBox();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxFontColor).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxFormatting).BeginInit();
			base.SuspendLayout();
			this.colorPicker3.Color = System.Drawing.Color.FromArgb(110, 176, 101);
			this.colorPicker3.Location = new System.Drawing.Point(284, 205);
			this.colorPicker3.Name = "colorPicker3";
			this.colorPicker3.Size = new System.Drawing.Size(178, 24);
			this.colorPicker3.TabIndex = 10;
			this.colorPicker3.Text = "colorPicker3";
			this.colorPicker3.UseDefaultStyle = true;
			this.rbBackgroundColor.AutoSize = true;
			this.rbBackgroundColor.Checked = true;
			this.rbBackgroundColor.Location = new System.Drawing.Point(18, 201);
			this.rbBackgroundColor.Name = "rbBackgroundColor";
			this.rbBackgroundColor.Size = new System.Drawing.Size(115, 19);
			this.rbBackgroundColor.TabIndex = 6;
			this.rbBackgroundColor.TabStop = true;
			this.rbBackgroundColor.Tag = "2";
			this.rbBackgroundColor.Text = "Background color";
			this.rbBackgroundColor.UseDefaultStyle = true;
			this.rbBackgroundColor.UseVisualStyleBackColor = true;
			this.rbFontColor.AutoSize = true;
			this.rbFontColor.Location = new System.Drawing.Point(18, 249);
			this.rbFontColor.Name = "rbFontColor";
			this.rbFontColor.Size = new System.Drawing.Size(75, 19);
			this.rbFontColor.TabIndex = 8;
			this.rbFontColor.Tag = "1";
			this.rbFontColor.Text = "Font color";
			this.rbFontColor.UseDefaultStyle = true;
			this.rbFontColor.UseVisualStyleBackColor = true;
			this.rbBottomBorder.AutoSize = true;
			this.rbBottomBorder.Location = new System.Drawing.Point(18, 225);
			this.rbBottomBorder.Name = "rbBottomBorder";
			this.rbBottomBorder.Size = new System.Drawing.Size(99, 19);
			this.rbBottomBorder.TabIndex = 7;
			this.rbBottomBorder.Tag = "0";
			this.rbBottomBorder.Text = "Bottom border";
			this.rbBottomBorder.UseDefaultStyle = true;
			this.rbBottomBorder.UseVisualStyleBackColor = true;
			this.cbSettingsIgnoreHidden.AutoSize = true;
			this.cbSettingsIgnoreHidden.Checked = true;
			this.cbSettingsIgnoreHidden.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSettingsIgnoreHidden.Location = new System.Drawing.Point(284, 76);
			this.cbSettingsIgnoreHidden.Name = "cbSettingsIgnoreHidden";
			this.cbSettingsIgnoreHidden.Size = new System.Drawing.Size(174, 19);
			this.cbSettingsIgnoreHidden.TabIndex = 2;
			this.cbSettingsIgnoreHidden.Text = "Ignore hidden rows/columns";
			this.cbSettingsIgnoreHidden.UseDefaultStyle = true;
			this.cbSettingsIgnoreHidden.UseVisualStyleBackColor = true;
			this.cbSettingsShowDiffInFormat.AutoSize = true;
			this.cbSettingsShowDiffInFormat.Location = new System.Drawing.Point(18, 100);
			this.cbSettingsShowDiffInFormat.Name = "cbSettingsShowDiffInFormat";
			this.cbSettingsShowDiffInFormat.Size = new System.Drawing.Size(184, 19);
			this.cbSettingsShowDiffInFormat.TabIndex = 1;
			this.cbSettingsShowDiffInFormat.Text = "Show differences in formatting";
			this.cbSettingsShowDiffInFormat.UseDefaultStyle = true;
			this.cbSettingsShowDiffInFormat.UseVisualStyleBackColor = true;
			this.cbSettingsIgnoreEmpty.AutoSize = true;
			this.cbSettingsIgnoreEmpty.Location = new System.Drawing.Point(284, 100);
			this.cbSettingsIgnoreEmpty.Name = "cbSettingsIgnoreEmpty";
			this.cbSettingsIgnoreEmpty.Size = new System.Drawing.Size(171, 19);
			this.cbSettingsIgnoreEmpty.TabIndex = 3;
			this.cbSettingsIgnoreEmpty.Text = "Ignore empty rows/columns";
			this.cbSettingsIgnoreEmpty.UseDefaultStyle = true;
			this.cbSettingsIgnoreEmpty.UseVisualStyleBackColor = true;
			this.labelMarkDifferenceUsing.AutoSize = true;
			this.labelMarkDifferenceUsing.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelMarkDifferenceUsing.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
			this.labelMarkDifferenceUsing.Location = new System.Drawing.Point(18, 179);
			this.labelMarkDifferenceUsing.Name = "labelMarkDifferenceUsing";
			this.labelMarkDifferenceUsing.Size = new System.Drawing.Size(117, 15);
			this.labelMarkDifferenceUsing.TabIndex = 5;
			this.labelMarkDifferenceUsing.Text = "Mark differences with:";
			this.pictureBoxFontColor.Image = AddinImages.i_blue_16;
			this.pictureBoxFontColor.Location = new System.Drawing.Point(94, 251);
			this.pictureBoxFontColor.Name = "pictureBoxFontColor";
			this.pictureBoxFontColor.Size = new System.Drawing.Size(16, 16);
			this.pictureBoxFontColor.TabIndex = 2;
			this.pictureBoxFontColor.TabStop = false;
			this.tooltip.Image = null;
			this.tooltip.OwnerDraw = true;
			this.tooltip.ShowAlways = true;
			this.tooltip.ShowTopLeft = false;
			this.tooltip.UseAnimation = false;
			this.tooltip.UseDefaultStyle = true;
			this.labelMarkDifferenceByColors.AutoSize = true;
			this.labelMarkDifferenceByColors.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelMarkDifferenceByColors.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
			this.labelMarkDifferenceByColors.Location = new System.Drawing.Point(284, 179);
			this.labelMarkDifferenceByColors.Name = "labelMarkDifferenceByColors";
			this.labelMarkDifferenceByColors.Size = new System.Drawing.Size(147, 15);
			this.labelMarkDifferenceByColors.TabIndex = 9;
			this.labelMarkDifferenceByColors.Text = "Mark differences with color:";
			this.cbSettingsShowDiffInFormulas.AutoSize = true;
			this.cbSettingsShowDiffInFormulas.Location = new System.Drawing.Point(18, 76);
			this.cbSettingsShowDiffInFormulas.Name = "cbSettingsShowDiffInFormulas";
			this.cbSettingsShowDiffInFormulas.Size = new System.Drawing.Size(174, 19);
			this.cbSettingsShowDiffInFormulas.TabIndex = 0;
			this.cbSettingsShowDiffInFormulas.Text = "Show differences in formulas";
			this.cbSettingsShowDiffInFormulas.UseDefaultStyle = true;
			this.cbSettingsShowDiffInFormulas.UseVisualStyleBackColor = true;
			this.pictureBoxFormatting.Image = AddinImages.i_blue_16;
			this.pictureBoxFormatting.Location = new System.Drawing.Point(202, 102);
			this.pictureBoxFormatting.Name = "pictureBoxFormatting";
			this.pictureBoxFormatting.Size = new System.Drawing.Size(16, 16);
			this.pictureBoxFormatting.TabIndex = 23;
			this.pictureBoxFormatting.TabStop = false;
			this.cbSettingsIgnoreSpaces.AutoSize = true;
			this.cbSettingsIgnoreSpaces.Location = new System.Drawing.Point(284, 124);
			this.cbSettingsIgnoreSpaces.Name = "cbSettingsIgnoreSpaces";
			this.cbSettingsIgnoreSpaces.Size = new System.Drawing.Size(177, 19);
			this.cbSettingsIgnoreSpaces.TabIndex = 4;
			this.cbSettingsIgnoreSpaces.Text = "Ignore leading/trailing spaces";
			this.cbSettingsIgnoreSpaces.UseDefaultStyle = true;
			this.cbSettingsIgnoreSpaces.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.Controls.Add(this.cbSettingsIgnoreSpaces);
			base.Controls.Add(this.pictureBoxFormatting);
			base.Controls.Add(this.cbSettingsShowDiffInFormulas);
			base.Controls.Add(this.labelMarkDifferenceByColors);
			base.Controls.Add(this.colorPicker3);
			base.Controls.Add(this.rbFontColor);
			base.Controls.Add(this.pictureBoxFontColor);
			base.Controls.Add(this.rbBackgroundColor);
			base.Controls.Add(this.labelMarkDifferenceUsing);
			base.Controls.Add(this.rbBottomBorder);
			base.Controls.Add(this.cbSettingsIgnoreEmpty);
			base.Controls.Add(this.cbSettingsIgnoreHidden);
			base.Controls.Add(this.cbSettingsShowDiffInFormat);
			base.Name = "StepOptionsBatch";
			base.Controls.SetChildIndex(this.cbSettingsShowDiffInFormat, 0);
			base.Controls.SetChildIndex(this.cbSettingsIgnoreHidden, 0);
			base.Controls.SetChildIndex(this.cbSettingsIgnoreEmpty, 0);
			base.Controls.SetChildIndex(this.rbBottomBorder, 0);
			base.Controls.SetChildIndex(this.labelMarkDifferenceUsing, 0);
			base.Controls.SetChildIndex(this.rbBackgroundColor, 0);
			base.Controls.SetChildIndex(this.pictureBoxFontColor, 0);
			base.Controls.SetChildIndex(this.rbFontColor, 0);
			base.Controls.SetChildIndex(this.colorPicker3, 0);
			base.Controls.SetChildIndex(this.labelMarkDifferenceByColors, 0);
			base.Controls.SetChildIndex(this.cbSettingsShowDiffInFormulas, 0);
			base.Controls.SetChildIndex(this.pictureBoxFormatting, 0);
			base.Controls.SetChildIndex(this.cbSettingsIgnoreSpaces, 0);
			((System.ComponentModel.ISupportInitialize)this.pictureBoxFontColor).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxFormatting).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
