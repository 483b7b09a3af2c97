using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>Runs OnAction once the delay has passed since the last DoAction, so requests close together run once.</summary>
	internal class DeferredTimer : IDisposable
	{
		private Timer timer;
		internal object Owner { get; private set; }
		internal Action OnAction { get; set; }

		public DeferredTimer(int delay, object owner)
		{
			Owner = owner;
			timer = new Timer { Interval = delay };
			timer.Tick += (s, e) =>
			{
				timer.Stop();
				OnAction?.Invoke();
			};
		}

		public void DoAction()
		{
			timer.Stop();
			timer.Start();
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
