using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Draws a wizard page's step marks in the page's header: one numbered circle per step, the current one filled,
	/// the steps before it ticked off, a line between them; with skippable, the steps after the current one are dashed.
	/// </summary>
	[ComVisible(false)]
	public partial class StepsPainter
	{
		Control owner;
		readonly int quantityStep;
		readonly bool skippable;
		int diameter, gap, margin;

		public int LineStep { get; set; }

		public StepsPainter(Control owner, int currentStep, int quantityStep, bool skippable)
		{
			this.owner = owner;
			LineStep = currentStep;
			this.quantityStep = quantityStep;
			this.skippable = skippable;
			UpdateDPI();
		}

		public void UpdateDPI()
		{
			diameter = DPIUtils.GetDPISize(22, DPIUtils.DPI);
			gap = DPIUtils.GetDPISize(14, DPIUtils.DPI);
			margin = DPIUtils.GetDPISize(16, DPIUtils.DPI);
		}

		public void OnPaint(PaintEventArgs e)
		{
			if (quantityStep <= 0) return;
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			int x = owner.ClientSize.Width - margin - quantityStep * diameter - (quantityStep - 1) * gap, y = margin;
			using (Pen line = new Pen(SystemColors.Highlight))
			using (Pen dash = new Pen(SystemColors.GrayText) { DashStyle = DashStyle.Dash })
			using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
			using (Font font = new Font(owner.Font, FontStyle.Bold))
				for (int step = 1; step <= quantityStep; step++, x += diameter + gap)
				{
					Rectangle r = new Rectangle(x, y, diameter, diameter);
					Pen pen = step > LineStep && skippable ? dash : line;
					if (step > 1) g.DrawLine(pen, x - gap, y + diameter / 2, x, y + diameter / 2);
					if (step == LineStep) g.FillEllipse(SystemBrushes.Highlight, r);
					g.DrawEllipse(pen, r);
					g.DrawString(step < LineStep ? "\u2713" : step.ToString(), font,
						step == LineStep ? SystemBrushes.HighlightText : SystemBrushes.ControlText, r, center);
				}
		}
	}

	/// <summary>
	/// Holds one host object at a time for a using block: Wrap releases the one held before, Dispose the last one.
	/// </summary>
	[ComVisible(false)]
	public sealed class COMWrapperRetainer<T> : IDisposable where T : class
	{
		public T Resource { get; private set; }

		public COMWrapperRetainer(T resource) { Resource = resource; }

		public T Wrap(T resource)
		{
			if (Resource != null && !ReferenceEquals(Resource, resource)) Marshal.ReleaseComObject(Resource);
			return Resource = resource;
		}

		public void Dispose() { Wrap(null); }
	}
}
