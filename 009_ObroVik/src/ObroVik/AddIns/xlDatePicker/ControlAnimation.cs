/*
 * Runs a timed animation over a GraphicControl, starting from a copy of the control's current
 * image. Start sets a tick-count window, registers the animation with the control's owner and
 * hooks OnDraw to the control's DrawAnimation event. The owner then calls Update, which reports
 * false once the window has passed. Complete calls End, which unhooks drawing, disposes the copy,
 * raises AnimationEnd and clears the control.
 */
using ObroVik.AddIns.Styles.Animation;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace ObroVik.AddIns.xlDatePicker
{
	#region ControlAnimation

	class ControlAnimation : IAnimation
	{
		public bool IsActive {get; private set;}
		public object Tag { get; set; }
		private IGraphicControl owner;
		protected GraphicControl control;
		protected Image image;

		internal int CurrentTime
		{
			get { return Environment.TickCount - startTime; }
		}
		private int startTime;
		private int endTime;
		protected int duration;
		public event Action<ControlAnimation> AnimationEnd;
		public GraphicControl Control
		{
			get { return control; }
		}

		public ControlAnimation(GraphicControl control)
		{
			owner = control.Owner;
			var bitmap = control.GetImage();
			// The copy belongs to the animation, so End can dispose it without touching the
			// control's own image.
			if (bitmap != null)
				image = bitmap.Clone() as Image;
			this.control = control;
		}
		protected virtual void OnDraw(PaintArgs e)
		{
		}
		public void Start(int duration)
		{
			this.duration = duration;
			startTime = Environment.TickCount;
			endTime = startTime + duration;
			// Without a control and owner, the animation stays inactive and is never registered.
			if (control != null && owner != null)
			{
				IsActive = true;
				owner.AddAnimation(this);
				control.DrawAnimation += OnDraw;
			}
		}
		public void Stop()
		{
			IsActive = false;
		}
		bool IAnimation.Update()
		{
			var time = CurrentTime;
			// A negative elapsed time, such as after the tick count wraps, also ends the
			// animation.
			if (Environment.TickCount > endTime || time < 0)
			{
				IsActive = false;
				return false;
			}
			return true;
		}
		void IAnimation.Complete()
		{
			End();
		}
		protected virtual void End()
		{
			IsActive = false;
			if (control != null)
				control.DrawAnimation -= OnDraw;
			if (image != null)
			{
				image.Dispose();
				image = null;
			}
			if (AnimationEnd != null)
				AnimationEnd(this);
			// Cleared only after AnimationEnd, so handlers can still read Control.
			control = null;
		}
	}
	#endregion
}
