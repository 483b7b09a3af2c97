/*
 * Runs callbacks after a delay on the thread that owns a hidden message window. PostCallback
 * stores the callback under a new ID. It then starts a thread that sleeps for the delay and posts
 * a registered window message carrying that ID. WndProc receives the message on the window's
 * thread, and ExecuteCallback looks up the ID, runs the callback and drops it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.NativeMethods;
using System.Threading;
using System.Linq;

namespace ObroVik.AddIns.XLMergeTables {
	[ComVisible(false)]
	internal class AsyncProc {
		internal string Name { get; private set; }
		internal AsyncHandler Action { get; private set; }
		internal object Param { get; private set; }
		internal int ID { get; private set; }
		internal AsyncProc(string name,  AsyncHandler action, object param, int id) {
			Name = name;
			ID = id;
			Action = action;
			Param = param;
		}
	}

	[ComVisible(false)]
	internal class AsyncDispatcher : NativeWindow {
		private List<AsyncProc> asyncCallBacks;
		private IntPtr thisHandle = IntPtr.Zero;
		private UInt32 messageID;
		private int procID = 1;
		internal AsyncDispatcher() {
			var create = new CreateParams { Caption = string.Empty }; // a caption, which Mono's window system needs
			CreateHandle(create);
			// Kept in a field so the worker thread can post to the window without reading the
			// Handle property off the window's thread.
			thisHandle = Handle;
			asyncCallBacks = new List<AsyncProc>();
			// Win32 returns the same message number for the same string, so the ID is stable while
			// the process runs.
			messageID = WinAPI.RegisterWindowMessage("WM_MTWASYNCCOMMAND");
		}

		internal void Dispose() {
			try { DestroyHandle(); } catch (InvalidCastException) { ReleaseHandle(); } // Mono's window system destroys only controls' windows: this one is let go
		}

		/// <summary>
		/// An ID that is not in the list, such as one already run, is ignored. Removal happens only
		/// after the action returns.
		/// </summary>
		private void ExecuteCallback(int id) {
			var item = asyncCallBacks.FirstOrDefault((ap) => ap.ID == id);
			if (item != null) {
				item.Action(item.Param);
				asyncCallBacks.Remove(item);
			}
		}

		protected override void WndProc(ref Message m) {
			base.WndProc(ref m);
			if (m.Msg == messageID)
				ExecuteCallback(m.WParam.ToInt32());
		}

		internal void PostCallback(string name, AsyncHandler callback, object param, int delay) {
			asyncCallBacks.Add(new AsyncProc(name, callback, param, procID));
			var thread = new Thread((p) => {
				Thread.Sleep(delay);
				var id = (int)p;
				WinAPI.PostMessage(thisHandle, (int)messageID, (IntPtr)id, IntPtr.Zero);
			});
			thread.Start(procID);
			// IDs run from 1 to int.MaxValue - 1, then wrap back to 1.
			if (++procID >= int.MaxValue)
				procID = 1;
		}
	}
}
