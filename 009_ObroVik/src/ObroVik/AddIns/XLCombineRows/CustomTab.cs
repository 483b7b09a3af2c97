using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLCombineRows
{
	/// <summary>A page of the Combine Rows wizard: its kind, its step number (ID) and the step indicator.</summary>
	[ToolboxItem(false)]
	[ComVisible(false)]
	public class CustomTab : UserControl
	{
		protected crwWizard owner;
		protected StepsPainter stepsPainter;

		public CustomTab()
		{
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Size = new Size(574, 436);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public CustomTab(bool headerLineVisible, int headerLineStep, int steps) : this()
		{
			stepsPainter = new StepsPainter(this, headerLineStep, steps, headerLineVisible);
		}

		private int dpi = -1;
		/// <summary>Until a value is given, the system DPI.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DPI
		{
			get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
			set { if (dpi == value) return; dpi = value; if (stepsPainter != null) stepsPainter.UpdateDPI(); Invalidate(); }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float DPIFactor { get; set; } = 1F;

		public int ID { get; set; }
		public TabKind TabKindID { get; set; }
		public virtual string StepCaptionText { get { return null; } }

		protected void UpdateDPI() { if (stepsPainter != null) stepsPainter.UpdateDPI(); Invalidate(); }

		internal virtual void Initialize() { }
		internal virtual bool Validate() { return true; }
		internal virtual bool IsPopupActive() { return false; }
		internal virtual string ButttonNextText() { return Localization.ui.btnNext; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!DesignMode && stepsPainter != null)
				stepsPainter.OnPaint(e);
		}
	}
}
