using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.Templates.CustomControls
{
	/// <summary>The header of a wizard step: "Step 1 of 3" and the step's caption, with a tooltip on the caption.</summary>
	public class WizardStepControl : UserControl
	{
		private readonly System.Windows.Forms.Label labelStep = new System.Windows.Forms.Label { AutoSize = true, Location = new Point(12, 10) };
		private readonly System.Windows.Forms.Label labelCaption = new System.Windows.Forms.Label { AutoSize = true, Location = new Point(12, 30) };
		protected InfoTip advControlCaptionToolTip = new InfoTip { Visible = false };

		public WizardStepControl()
		{
			labelCaption.Font = new Font(Font, FontStyle.Bold);
			advControlCaptionToolTip.BindControl = labelCaption;
			Controls.AddRange(new Control[] { labelStep, labelCaption, advControlCaptionToolTip });
			Size = new Size(500, 56);
		}

		public string StepText { get { return labelStep.Text; } set { labelStep.Text = value; } }
		public string CaptionText { get { return labelCaption.Text; } set { labelCaption.Text = value; } }
		public bool CaptionToolTipVisible { get { return advControlCaptionToolTip.Visible; } set { advControlCaptionToolTip.Visible = value; } }
		public string CaptionSuperToolTipText { get { return advControlCaptionToolTip.Text; } set { advControlCaptionToolTip.Text = value; } }
		public Image CaptionSuperToolTipImage { get { return advControlCaptionToolTip.SuperTipImage; } set { advControlCaptionToolTip.SuperTipImage = value; } }
		public SpriteSet CaptionSuperToolTipImageSprite { get { return advControlCaptionToolTip.SuperTipImageSprite; } set { advControlCaptionToolTip.SuperTipImageSprite = value; } }
		public PanelType PanelType { get; set; }
	}

	/// <summary>The wizards' navigation button (Back, Next, Finish, Cancel).</summary>
	public class CustomButton : AdxControls.Button { }

	/// <summary>A text box for a range address with a button that takes the range selected in Excel.</summary>
	public class SelectRangeButtonEdit : AdxControls.TextBox
	{
		public event EventHandler ButtonClick;

		public bool AllowOnlyNumbers { get; set; }
		public bool AutoResetErrorMode { get; set; }
		public bool CheckRangeAddress { get; set; }
		public bool EnableEvents { get; set; } = true;
		public bool ErrorFrame { get; set; }
		public bool SelectRange { get; set; }
		public bool ShowButtonsOnlyFocused { get; set; }

		/// <summary>The address in the box; with CheckRangeAddress an address that names no range shows as an error.</summary>
		public string RangeAddress
		{
			get { return Text; }
			set { Text = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (AutoResetErrorMode) ErrorMode = TextBoxErrorMode.None;
			if (CheckRangeAddress && Text.Length > 0 && RangeWrapper.GetRangeByAddress(Text) == null) ErrorMode = TextBoxErrorMode.Highlight;
			if (AllowOnlyNumbers && Text.Length > 0 && !int.TryParse(Text, out int n)) ErrorMode = TextBoxErrorMode.Highlight;
			if (EnableEvents) base.OnTextChanged(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (ButtonClick != null) ButtonClick(this, e);
		}
	}
}
