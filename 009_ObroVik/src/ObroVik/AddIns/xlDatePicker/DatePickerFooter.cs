/*
 * Bottom panel whose only custom drawing is a one-pixel light gray rule along its top edge,
 * painted after the base paint. Its Text is set to its own type name.
 */
namespace ObroVik.AddIns.xlDatePicker
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class DatePickerFooter : ObroVik.AddIns.AdxControls.BottomPanel
	{
		#region Designer code
		private System.ComponentModel.IContainer components;
		#endregion

		public DatePickerFooter() : base()
		{
			this.InitializeComponent();
			this.Text = this.GetType().Name;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var pen = new Pen(Color.FromArgb(217, 217, 217));
			e.Graphics.DrawLine(pen, 0, 0, this.Width, 0);
			pen.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				this.components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DatePickerFooter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "DatePickerFooter";
			this.Size = new System.Drawing.Size(312, 72);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
