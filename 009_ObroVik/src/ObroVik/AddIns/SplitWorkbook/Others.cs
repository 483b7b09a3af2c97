/*
 * Provides a generic value holder and DeferredTimer, a debouncer. Each DoAction call restarts a
 * quiet period, and once a full interval passes with no new call, a background thread posts a
 * message to a hidden native window. That window's WndProc then runs the stored callback on the
 * thread that created the window. The window is created in the constructor and must be released
 * through Dispose.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ObroVik.AddIns.SplitWorkbook
{
    /// <summary>
    /// A mutable holder for one value of type T that can be passed around by reference.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Wrapper<T>
    {
        internal T Value { get; set; }
    }

    /// <summary>
    /// https://stackoverflow.com/a/301928/2953519
    /// </summary>
    class DeferredTimer : NativeWindow
    {
        /// <summary>
        /// The background thread that waits out the delay; stopped marks when it has finished so
        /// DoAction can start a new one.
        /// </summary>
        Thread thread;
        int counter;
        int interval;
        bool stopped;

        IntPtr thisHandle = IntPtr.Zero;
        int msgID = 0x431;
        int actionCmd = 16;

        internal System.Action Action { get; set; }   // Option 1: no argument
        internal System.Action<object> ActionParam { get; set; }    // Option 2: one parameter
        internal object Arg0 { get; set; }    // Argument value 1 from caller.

        public DeferredTimer(int delay, System.Action action)
        {
            interval = delay;

            CreateParams cp = new CreateParams { Caption = string.Empty }; // a caption, which Mono's window system needs
            // Creates the hidden window that receives the posted message, so the callback runs on
            // this window's thread instead of the background thread.
            CreateHandle(cp);
            thisHandle = this.Handle;
            Action = action;
            ActionParam = null;
            Arg0 = null;
        }

        public DeferredTimer(int delay, System.Action<object> actionParam)
        {
            interval = delay;

            CreateParams cp = new CreateParams { Caption = string.Empty }; // a caption, which Mono's window system needs
            CreateHandle(cp);
            thisHandle = this.Handle;
            Action = null;
            ActionParam = actionParam;
            Arg0 = null;
        }

        public void Dispose()
        {
            try { DestroyHandle(); } catch (InvalidCastException) { ReleaseHandle(); } // Mono's window system destroys only controls' windows: this one is let go
        }

        protected override void WndProc(ref Message m)
        {
            // Only this message ID with this WParam command triggers the callback; every other
            // message goes to the base handler.
            if(m.Msg == msgID)
            {
                if ((int)m.WParam == actionCmd)
                {
                    // Whatever we are supposed to do...
                    Action?.Invoke();
                    ActionParam?.Invoke(Arg0);
                }
            }
            base.WndProc (ref m);
        }

        public void DoAction(object arg0 = null)
        {
            // The latest argument wins, because the callback reads Arg0 only when it finally
            // fires.
            Arg0 = arg0;

            // Setting counter to 1 tells a running thread to wait one more interval. With a delay
            // of 300 ms and calls at 0, 100 and 200 ms, the first sleep ends at 300 with counter
            // at 1, so the thread sleeps again and posts at about 600 ms.
            Interlocked.Exchange(ref counter, 1);

            // A new thread starts only if none exists or the last one has finished; otherwise the
            // counter reset above extends the running wait.
            if (thread == null || stopped)
            {
                stopped = false;
                thread = new Thread(() =>
                {
                    while (counter > 0)
                    {
                        Interlocked.Exchange(ref counter, 0);
                        Thread.Sleep(interval);
                    }
                    ObroVik.NativeMethods.WinAPI.PostMessage(thisHandle, msgID, new IntPtr(actionCmd), IntPtr.Zero);
                    stopped = true;
                });
                thread.Start();
            }
        }
    }
}
