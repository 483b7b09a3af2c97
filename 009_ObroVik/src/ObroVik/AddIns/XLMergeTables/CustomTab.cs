using System;
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>
	/// A step of the Merge Tables wizard: the step header and painter, the DPI it is drawn at, and what the wizard asks
	/// of every step (Initialize, Validate, Skip, the tab it came from).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false), ToolboxItem(false)]
	public class CustomTab : UserControl
	{
		public ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
		protected StepsPainter stepsPainter;
		/// <summary>Set to drop the next pending focus request once.</summary>
		protected bool doNotSetFocus;
		private int dpi = -1;

		public CustomTab() : this(null) { }

		internal CustomTab(MtwWizard wizard)
		{
			wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
			SuspendLayout();
			wizardStepControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			wizardStepControl.Location = new System.Drawing.Point(18, 17);
			wizardStepControl.Size = new System.Drawing.Size(564, 28);
			wizardStepControl.CaptionToolTipVisible = false;
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(wizardStepControl);
			Size = new System.Drawing.Size(604, 436);
			ResumeLayout(false);
			SetStyle(ControlStyles.ResizeRedraw, true);
			stepsPainter = new StepsPainter(this, 0, 6, true);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DPI
		{
			get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
			set
			{
				if (dpi != value)
				{
					dpi = value;
					OnDPIChanged();
					Invalidate();
				}
			}
		}

		/// <summary>The step number (1 to 6); the header shows it.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ID { get; set; }

		internal CustomTab PrevTab { get; set; }

		/// <summary>Shows the step header: "Step n of 6" and the step's caption.</summary>
		protected void SetCaption(string caption)
		{
			wizardStepControl.StepText = string.Format(ui.CaptionStep, ID, 6);
			wizardStepControl.CaptionText = caption;
		}

		protected virtual void OnDPIChanged() { }
		internal virtual void Initialize() { }
		internal virtual bool Validate() { return true; }
		internal virtual void SetRangeAddress(string address) { }
		public virtual bool Skip() { return false; }

		// The lookup column editors of the steps' tables: the steps hand their table's events on here.
		protected virtual void onTable_AfterEditorHide(object sender, EventArgs e) { }
		protected virtual void onTable_BeforeEditorShown(object sender, EventArgs e) { }
		protected virtual void onTable_NodeValueChanging(object sender, EventArgs e) { }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!DesignMode && stepsPainter != null)
				stepsPainter.OnPaint(e);
		}
	}
}
