/*
 * Runs callbacks later on the thread that owns a hidden native window. PostCallback stores an
 * AsyncProc under a new id and starts a short-lived thread. That thread sleeps for the delay, then
 * posts a registered window message with the id in WParam. WndProc, driven by that window's
 * message loop, finds the id, calls the action with its stored parameter and removes the entry, so
 * each posted callback runs at most once.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;

namespace  ObroVik.AddIns.xlSelectByColor {
    [ComVisible(false)]
    internal class AsyncProc {
        internal string Name { get; private set; }
        internal AsyncHandler Action { get; private set; }
        internal Object Param { get; private set; }
        internal int ID { get; private set; }

        internal AsyncProc(string name, AsyncHandler action, Object param, int id) {
            this.Name = name;
            this.ID = id;
            this.Action = action;
            this.Param = param;
        }
    }

    [ComVisible(false)]
    internal class AsyncDispatcher : NativeWindow {
        private IntPtr thisHandle = IntPtr.Zero;
        private List<AsyncProc> asyncCallBacks;
        /// <summary>
        /// Comes from RegisterWindowMessage, which gives the same id for the same string, so
        /// WndProc only acts on messages carrying this id.
        /// </summary>
        private uint messageID;
        private int procID = 1;

        internal AsyncDispatcher() {
            var cp = new CreateParams();
            this.CreateHandle(cp);
            this.thisHandle = this.Handle;
            this.asyncCallBacks = new List<AsyncProc>();
            this.messageID = NativeMethods.WinAPI.RegisterWindowMessage("WM_CRWASYNCCOMMAND");
        }

        internal void Dispose() {
            try { this.DestroyHandle(); } catch (InvalidCastException) { this.ReleaseHandle(); } // Mono's window system destroys only controls' windows: this one is let go
        }

        /// <summary>
        /// An id with no entry, for example one that has already run, is skipped.
        /// </summary>
        private void ExecuteCallback(int id) {
            var aCb = this.asyncCallBacks.FirstOrDefault(ap => ap.ID == id);
            if (aCb != null) {
                // The action runs before the entry is removed, so the entry is still listed while
                // the action is executing.
                aCb.Action(aCb.Param);
                this.asyncCallBacks.Remove(aCb);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != (int)this.messageID) return;
            this.ExecuteCallback(m.WParam.ToInt32());
        }

        internal void PostCallback(string name, AsyncHandler callback, object param, int delay) {
            this.asyncCallBacks.Add(new AsyncProc(name, callback, param, this.procID));
            // The id goes in as the thread's start argument, so the thread posts the id from this
            // call and not the procID value after the increment below.
            new Thread(p => {
                Thread.Sleep(delay);
                var id = (int)p;
                NativeMethods.WinAPI.PostMessage(this.thisHandle, (int)this.messageID, new IntPtr(id), IntPtr.Zero);
            }).Start(this.procID);
            // Ids wrap to 1 before they reach int.MaxValue, so they stay positive and survive the
            // WParam-to-int conversion in WndProc.
            if (++this.procID >= int.MaxValue) this.procID = 1;
        }
    }
}
