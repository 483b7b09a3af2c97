/*
 * Entry point: a check-launch mode argument exits at once; otherwise the main form parses the
 * arguments and, on success, has a batch or interactive start message queued before its message
 * loop runs.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Security.Principal;
using System.Security.Policy;
using System.Security.Permissions;
using Aspose.Cells;
namespace MakeDiffs
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm form;

            foreach (String arg in args)
            {
                // The prefix must sit at index 0, quotes are stripped and case is ignored, so
                // /MODE="checklaunch" also matches.
                if ((arg.IndexOf("/mode=", StringComparison.OrdinalIgnoreCase) == 0) &&
                    arg.Substring("/mode=".Length).Replace("\"", String.Empty).ToLower().Equals(Utilities.MakeDifsModes.CheckLaunch.ToString().ToLower(), StringComparison.OrdinalIgnoreCase)
                )
                {
                    return;
                }
            }
            form = new MainForm(args);
            if (form.ParseArgs(args))
            {
                if (MainForm.Options.Mode == Utilities.MakeDifsModes.Batch)
                {                    
                    // PostMessage only queues the message, so the form handles it after
                    // Application.Run starts pumping.
                    Utilities.PostMessage(form.Handle , 21026, IntPtr.Zero, IntPtr.Zero);
                }
                else
                {
                    Utilities.PostMessage(form.Handle , 21025, IntPtr.Zero, IntPtr.Zero);
                }
                Application.Run(form);             
            }
        }
    }
}
