using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AdxHelper
{
	public delegate void AsyncHandler(object param);

	/// <summary>
	/// Runs callbacks later on the thread that posts them, after the given delay in milliseconds.
	/// The name only labels a callback. With UseThreadPool, or posted from a thread without windows (a worker,
	/// whose timer no message loop would tick), the callbacks run on a pool thread instead.
	/// </summary>
	[ComVisible(false)]
	public class AsyncDispatcher : IDisposable
	{
		readonly List<Timer> timers = new List<Timer>();
		public bool UseThreadPool { get; set; }

		public void PostCallback(AsyncHandler callback, object param = null, int delay = 0) { PostCallback(null, callback, param, delay); }

		public void PostCallback(int id, AsyncHandler callback, object param = null, int delay = 0) { PostCallback(id.ToString(), callback, param, delay); }

		public void PostCallback(string name, AsyncHandler callback, object param = null, int delay = 0)
		{
			if (UseThreadPool || !(System.Threading.SynchronizationContext.Current is WindowsFormsSynchronizationContext))
			{
				System.Threading.ThreadPool.QueueUserWorkItem(_ => { System.Threading.Thread.Sleep(delay); callback(param); });
				return;
			}
			Timer timer = new Timer { Interval = Math.Max(1, delay) };
			timer.Tick += (s, e) =>
			{
				Stop(timer);
				callback(param);
			};
			timers.Add(timer);
			timer.Start();
		}

		void Stop(Timer timer)
		{
			timer.Stop();
			timer.Dispose();
			timers.Remove(timer);
		}

		public void Dispose()
		{
			foreach (Timer t in timers.ToArray()) Stop(t);
		}
	}
}
