namespace ObroVik.AddIns.Common
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Writes dated lines to %AppData%\Ixnenex\Log\{productName}.log; a disabled logger writes nothing.
    /// The latest logger made is Instance.
    /// </summary>
    [ComVisible(false)]
    public class Logger : ILogger
    {
        /// <summary>
        /// Static, so every Logger instance shares one lock, and appends from two loggers in one
        /// process never interleave.
        /// </summary>
        private static readonly object sync = new object();
        private readonly string path;
        private readonly string header;
        private readonly bool enabled;

        public static Logger Instance { get; private set; }

        public Logger(string productName, string version, bool isCollection, bool enabled, bool isBusinessVersion = false)
        {
            path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnenex", "Log", productName + ".log");
            header = productName + " " + version + (isCollection ? " suite" : "") + (isBusinessVersion ? " business" : "");
            this.enabled = enabled;
            // The last logger constructed replaces Instance; earlier ones stay usable by whoever
            // holds them.
            Instance = this;
        }

        public void AddMessage(string message)
        {
            Write(message);
        }

        public void AddException(string methodName, Exception ex)
        {
            Write(methodName + ": " + ex);
        }

        private void Write(string text)
        {
            // Checked before the directory is created, so a disabled logger never touches the
            // disk.
            if (!enabled)
                return;
            try
            {
                lock (sync)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // The "s" format gives sortable local time with no zone.
                    File.AppendAllText(path, DateTime.Now.ToString("s") + " [" + header + "] " + text + Environment.NewLine);
                }
            }
            catch (IOException)
            {
                // A log that cannot be written never stops the caller.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
