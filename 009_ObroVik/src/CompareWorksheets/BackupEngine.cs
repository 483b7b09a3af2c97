/*
 * Copies one or two files to backup destinations on worker threads and reports progress through
 * window messages. The constructor creates a hidden window and registers a message ID. Each worker
 * posts that message to the window with its thread ID in WParam and either a percent in LParam or
 * 500 when it ends. WndProc runs on the thread that created the window; it updates the shared
 * RunMethodArgs.Position and notifies the parent window once every started copy has ended. Start
 * must follow the seven-argument constructor, because only that constructor builds the per-thread
 * data the workers read.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ObroVik.NativeMethods;
using System.Threading;
using System.IO;

namespace CompareWorksheets
{
    class BackupEngine : NativeWindow, IDisposable
    {
        public BackupEngine(string source1, string dest1, string source2, string dest2)
        {
            CreateParams cp = new CreateParams { Caption = string.Empty }; // a caption, which Mono's window system needs
            CreateHandle(cp);
            if (!String.IsNullOrEmpty(source1) && !String.IsNullOrEmpty(source2))
            {
                // Two workers run only when both sources are given and differ; with equal sources
                // only the first copy runs.
                _2ThreadMode = (source1 != source2);
            }
            _source1 = source1;
            _destination1 = dest1;
            _source2 = source2;
            _destination2 = dest2;
            // Every instance registers the same string, so all instances and their workers share
            // one message ID.
            _windowsMessageID = ObroVik.NativeMethods.WinAPI.RegisterWindowMessage(BackupMessageStr);
        }

        public BackupEngine(string source1, string dest1, string source2, string dest2, IntPtr windowHandle, uint messageID, RunMethodArgs e)
            : this(source1, dest1, source2, dest2)
        {
            // WindowHandle is this engine's own hidden window, not the parent's, so workers report
            // here and WndProc forwards to the parent.
            _threadData1 = new ThreadData()
            {
                ID = 1,
                Source = source1,
                Destination = dest1,
                WindowHandle = this.Handle,
                Args = e,
                Error = null
            };
            _threadData2 = new ThreadData()
            {
                ID = 2,
                Source = source2,
                Destination = dest2,
                WindowHandle = this.Handle,
                Args = e,
                Error = null
            };
            _windowHandle = windowHandle;
            _parentMessageID = messageID;
            _args = e;
        }

        public void Dispose()
        {
            if (!_isDisposed)
            {
                _isDisposed = true;
                // Workers are stopped before the window is destroyed, so a worker still copying
                // stops at its next chunk instead of posting to a window that is gone.
                Abort();
                try { DestroyHandle(); } catch (InvalidCastException) { ReleaseHandle(); } // Mono's window system destroys only controls' windows: this one is let go
                _windowHandle = IntPtr.Zero;
                _args = null;
                _threadData1 = null;
                _threadData2 = null;
            }
        }

        public Exception Error1
        {
            get
            {
                if (_threadData1 == null)
                {
                    return null;
                }
                return _threadData1.Error;
            }
        }

        public Exception Error2
        {
            get
            {
                if (_threadData2 == null)
                {
                    return null;
                }
                return _threadData2.Error;
            }
        }

        public RunMethodArgs Args
        {
            get
            {
                return _args;
            }
        }

        /// <summary>
        /// Each thread gets its own ThreadData, so the two copies share only the window and the
        /// RunMethodArgs.
        /// </summary>
        public void Start()
        {
            _thread1 = new Thread(new ParameterizedThreadStart(OnThreadStart));
            _thread1.Start(_threadData1);

            if (_2ThreadMode)
            {
                _thread2 = new Thread(new ParameterizedThreadStart(OnThreadStart));
                _thread2.Start(_threadData2);
            }
        }

        /// <summary>
        /// For each live worker, the method sets its flag, waits up to 100 ms for a clean exit at a
        /// chunk boundary, and only then calls Thread.Abort. In both cases the worker's finally
        /// block deletes the partial destination file.
        /// </summary>
        public void Abort()
        {
            if (_thread1 != null)
            {
                if (_thread1.IsAlive)
                {
                    Interlocked.Exchange(ref _threadData1.aborted, 1);
                    _thread1.Join(100);
                    if (_thread1.IsAlive)
                    {
                        _thread1.Abort();
                    }
                }
                _thread1 = null;
            }

            if (_thread2 != null)
            {
                if (_thread2.IsAlive)
                {
                    Interlocked.Exchange(ref _threadData2.aborted, 1);
                    _thread2.Join(100);
                    if (_thread2.IsAlive)
                    {
                        _thread2.Abort();
                    }
                }
                _thread2 = null;
            }
        }

        /// <summary>
        /// Copies each source over its destination synchronously with overwrite, on the calling
        /// thread, with no progress messages.
        /// </summary>
        public void Restore()
        {
            File.Copy(_source1, _destination1, true);
            if (_2ThreadMode)
            {
                File.Copy(_source2, _destination2, true);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so messages other than the registered one keep their
            // default handling.
            base.WndProc(ref m);

            if (m.Msg == _windowsMessageID)
            {
                // 500 marks a finished worker; a percent never exceeds 100, so it cannot be
                // mistaken for this marker.
                if (m.LParam == new IntPtr(500))
                {
                    if (_threadData1 != null && m.WParam == new IntPtr(this._threadData1.ID))
                    {
                        this._thread1 = null;
                    }

                    if (_threadData2 != null && m.WParam == new IntPtr(this._threadData2.ID))
                    {
                        this._thread2 = null;
                    }

                    // In two-thread mode, the parent gets its (1, 1) message only when the second
                    // of the two workers reports.
                    if (_2ThreadMode)
                    {
                        if (_thread1 == null && _thread2 == null)
                        {
                            ObroVik.NativeMethods.WinAPI.PostMessageCheckUnicode(this._windowHandle, (int)_parentMessageID, new IntPtr(1), new IntPtr(1));
                            return;
                        }
                    }
                    else if (this._thread1 == null)
                    {
                        ObroVik.NativeMethods.WinAPI.PostMessageCheckUnicode(this._windowHandle, (int)_parentMessageID, new IntPtr(1), new IntPtr(1));
                        return;
                    }
                }
                else
                {
                    if (_threadData1 != null && m.WParam == new IntPtr(this._threadData1.ID))
                    {
                        this._percent1 = m.LParam.ToInt32();
                    }

                    if (_threadData2 != null && m.WParam == new IntPtr(this._threadData2.ID))
                    {
                        this._percent2 = m.LParam.ToInt32();
                    }

                    if (this._args != null)
                    {
                        if (_2ThreadMode)
                        {
                            // Each worker's share counts equally, for example 40 and 80 percent
                            // give 60 as integer division.
                            this._args.Position = (this._percent1 + this._percent2) / 2;
                        }
                        else
                        {
                            this._args.Position = this._percent1;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs on a worker thread, copying in chunks of bufSize bytes. After each chunk it checks
        /// for cancellation and abort, then posts progress. Any ending (done, cancelled, aborted or
        /// failed) goes through the finally block, which posts 500.
        /// </summary>
        private void OnThreadStart(object obj)
        {
            ThreadData t = obj as ThreadData;
            if (t == null)
            {
                return;
            }

            try
            {
                byte[] buf = new byte[bufSize];

                using (FileStream fsRead = new FileStream(t.Source, FileMode.Open, FileAccess.Read))
                {
                    long filesize = fsRead.Length;

                    using (FileStream fsWrite = new FileStream(t.Destination, FileMode.Create, FileAccess.Write))
                    {
                        long readBytes = 0;
                        int bytes = 0;

                        while ((bytes = fsRead.Read(buf, 0, buf.Length)) > 0)
                        {
                            readBytes = readBytes + bytes;
                            // The integer division truncates: a 3.5 MiB file gives 28 after the
                            // first 1 MiB chunk and 100 after the last. An empty file never enters
                            // the loop, so it never divides by zero.
                            int progress = Convert.ToInt32(readBytes * 100 / filesize);
                            fsWrite.Write(buf, 0, bytes);

                            // Both checks come after the write, so the chunk just read is on disk
                            // before the copy stops; the finally block then deletes it.
                            if (t.Args.Cancel)
                            {
                                return;
                            }

                            if (Interlocked.Read(ref t.aborted) > 0)
                            {
                                return;
                            }

                            ObroVik.NativeMethods.WinAPI.PostMessageCheckUnicode(t.WindowHandle, (int)_windowsMessageID, new IntPtr(t.ID), new IntPtr(progress));
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception exc)
            {
                // The error is kept for Error1 or Error2 instead of being rethrown, since nothing
                // on this thread could catch it.
                t.Error = exc;
                return;
            }
            finally
            {
                // A partial copy is removed after a cancel, failure or abort. Any error from the
                // delete is ignored, so the completion message below is still posted.
                if (t.Args.Cancel || t.Error != null || t.aborted > 0)
                {
                    try
                    {
                        File.Delete(t.Destination);
                    }
                    catch
                    {
                    }
                }
                ObroVik.NativeMethods.WinAPI.PostMessageCheckUnicode(t.WindowHandle, (int)_windowsMessageID, new IntPtr(t.ID), new IntPtr(500));
            }
        }

        private class ThreadData
        {
            public int ID { get; set; }
            public string Source { get; set; }
            public string Destination { get; set; }
            /// <summary>
            /// A public field rather than a property, because Interlocked.Exchange and
            /// Interlocked.Read need it by ref.
            /// </summary>
            public long aborted = 0;
            public RunMethodArgs Args { get; set; }
            public Exception Error { get; set; }
            public IntPtr WindowHandle = IntPtr.Zero;
        }

        /// <summary>
        /// 1,048,576 bytes per read and write.
        /// </summary>
        private const int bufSize = (int)1024 * 1024;
        private uint _windowsMessageID;
        private const string BackupMessageStr = "AB_WM_BACKUP_MSG";
        private bool _isDisposed;
        private bool _2ThreadMode;

        private IntPtr _windowHandle = IntPtr.Zero;
        private int _percent1;
        private int _percent2;
        private uint _parentMessageID;
        private RunMethodArgs _args;

        private string _source1 = string.Empty;
        private string _destination1 = string.Empty;
        private Thread _thread1;
        private ThreadData _threadData1;

        private string _source2 = string.Empty;
        private string _destination2 = string.Empty;
        private Thread _thread2;
        private ThreadData _threadData2;
    }
}
