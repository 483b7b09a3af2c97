/*
 * Holds the picker's easing curves and three animations: a generic value animation, a
 * scale-and-fade of a control's picture, and a blink. Start stamps Environment.TickCount and
 * registers the animation with its owner through AddAnimation. Update reports whether the
 * animation is still running, measured against that stamp. Complete marks it inactive and,
 * depending on the type, raises OnEnd or restores the control's visibility.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>Easing curves: value at time t of a move from b by c over duration d.</summary>
	internal sealed class EaseFunction
	{
		internal static readonly Func<double, double, double, double, double> LinearTween = (t, b, c, d) => c * t / d + b;
		internal static readonly Func<double, double, double, double, double> EaseInOutQuad = (t, b, c, d) =>
		{
			// Time is counted in half-durations, so the first half accelerates and the second
			// decelerates. At t = d/2, t becomes 1, the second branch gives -c/2*(0-1)+b = b+c/2;
			// at t = d it gives b+c.
			t /= d / 2;
			if (t < 1) return c / 2 * t * t + b;
			t--;
			return -c / 2 * (t * (t - 2) - 1) + b;
		};
	}

	internal class CustomAnimationEventArgs<T> : EventArgs
	{
		public CustomAnimation<T> Animation { get; private set; }
		public CustomAnimationEventArgs(CustomAnimation<T> animation) { Animation = animation; }
	}

	/// <summary>A value that runs from StartValue to EndValue over Duration ms; OnUpdate each frame, OnEnd once.</summary>
	internal class CustomAnimation<T> : IAnimation
	{
		private IGraphicControl owner;
		private int startTime;
		public Func<double, double, double, double, double> EaseFunc { get; set; }
		public event CustomAnimationHandler<T> OnUpdate;
		public event CustomAnimationHandler<T> OnEnd;
		public bool IsActive { get; private set; }
		public int TickTime { get; set; }
		public int Duration { get; private set; }
		public T StartValue { get; private set; }
		public T EndValue { get; private set; }
		/// <summary>
		/// Capped at Duration, so a finished animation reports exactly its length, never more.
		/// </summary>
		public int CurrentTime { get { return Math.Min(Environment.TickCount - startTime, Duration); } }

		public CustomAnimation(IGraphicControl owner)
		{
			this.owner = owner;
			EaseFunc = EaseFunction.LinearTween;
		}

		public void Start(IGraphicControl owner, int duration, T startValue, T endValue)
		{
			// A null owner keeps the one given to the constructor, which must then be non-null for
			// AddAnimation.
			this.owner = owner ?? this.owner;
			Duration = duration;
			StartValue = startValue;
			EndValue = endValue;
			startTime = TickTime = Environment.TickCount;
			IsActive = true;
			this.owner.AddAnimation(this);
		}

		/// <summary>A running animation goes on to a new end value, with the time passed since TickTime added.</summary>
		public void UpdateParam(int addTime, Func<T, T> endValue)
		{
			// startTime is left unchanged, so the run goes on from its current point toward the
			// new end value instead of restarting.
			EndValue = endValue(EndValue);
			Duration += addTime;
		}

		public bool Update()
		{
			// Once Duration has elapsed, or after Complete, this returns false without raising
			// OnUpdate for that last call.
			if (!IsActive || Environment.TickCount - startTime >= Duration)
			{
				IsActive = false;
				return false;
			}
			OnUpdate?.Invoke(new CustomAnimationEventArgs<T>(this));
			return true;
		}

		public void Complete()
		{
			IsActive = false;
			OnEnd?.Invoke(new CustomAnimationEventArgs<T>(this));
		}
	}

	/// <summary>Draws the control's picture scaled and faded from one size and opacity to another.</summary>
	class FadeAnimation : ControlAnimation
	{
		private float scaleFrom, scaleTo, opacityFrom, opacityTo;

		public FadeAnimation(GraphicControl control, float scaleFrom, float scaleTo, float opacityFrom, float opacityTo) : base(control)
		{
			this.scaleFrom = scaleFrom;
			this.scaleTo = scaleTo;
			this.opacityFrom = opacityFrom;
			this.opacityTo = opacityTo;
		}

		protected override void OnDraw(PaintArgs e)
		{
			if (image == null || control == null) return;
			// p is the elapsed fraction, clamped to 0..1; a zero duration draws the end state. For
			// example, 150 of 300 ms gives p = 0.5, and scaling from 0.8 to 1 gives 0.9.
			float p = duration > 0 ? Math.Max(0, Math.Min(1f, CurrentTime / (float)duration)) : 1f;
			float scale = scaleFrom + (scaleTo - scaleFrom) * p;
			var rect = control.Bounds;
			// Moves the control's bounds into coordinates relative to the clip origin that the
			// graphics draws in.
			rect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
			var size = new Size((int)Math.Round(image.Width * scale), (int)Math.Round(image.Height * scale));
			// Centres the scaled picture in the control's bounds, so it grows or shrinks around
			// the middle.
			var target = new Rectangle(rect.Left + (rect.Width - size.Width) / 2, rect.Top + (rect.Height - size.Height) / 2, size.Width, size.Height);
			using (var attributes = new ImageAttributes())
			{
				// Matrix33 scales alpha; e.Opacity is a percentage, hence the division by 100. For
				// example, a fade from 0 to 1 at p = 0.5 with e.Opacity 100 gives 0.5.
				attributes.SetColorMatrix(new ColorMatrix { Matrix33 = (opacityFrom + (opacityTo - opacityFrom) * p) * e.Opacity / 100f });
				e.Graphics.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}

	/// <summary>Blinks a control (shows and hides it) for a while, then leaves it shown.</summary>
	class FlickAnimation : IAnimation
	{
		private const int Blinks = 5;
		private IGraphicControl owner;
		private GraphicControl control;
		private int startTime, duration;
		public Func<double, double, double, double, double> EaseFunc { get; set; }
		public bool IsActive { get; private set; }

		public FlickAnimation(IGraphicControl owner)
		{
			this.owner = owner;
			EaseFunc = EaseFunction.LinearTween;
		}

		public void Start(int duration, GraphicControl control)
		{
			this.duration = duration;
			this.control = control;
			startTime = Environment.TickCount;
			IsActive = true;
			owner.AddAnimation(this);
		}

		public bool Update()
		{
			// With the linear curve and 1000 ms, the count runs 0 to 10 and each step lasts 100
			// ms, giving five hidden phases.
			int t = Environment.TickCount - startTime;
			if (t >= duration || control == null)
			{
				IsActive = false;
				return false;
			}
			// Even steps of the eased count show the control, odd ones hide it.
			control.Visible = (int)EaseFunc(t, 0, 2 * Blinks, duration) % 2 == 0;
			control.CanvasChanged();
			return true;
		}

		public void Complete()
		{
			IsActive = false;
			// Shows the control again even if the blink stopped on a hidden step.
			if (control != null)
			{
				control.Visible = true;
				control.CanvasChanged();
			}
		}
	}
}
