// Stand-in for the Windows shell opening a web page (Process.Start of a URL, ShellExecute).
// Mono 6.8 here cannot shell-execute a URL (it throws "Cannot find the specified file"), so the
// program's Process resolves to this class: it hands the page to xdg-open, which starts the
// browser named by $BROWSER.
namespace MsgSpecialOfferNET
{
    using System.Diagnostics;

    internal class Process
    {
        public ProcessStartInfo StartInfo = new ProcessStartInfo();

        public bool Start()
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo("xdg-open", "\"" + StartInfo.FileName + "\"") { UseShellExecute = false });
            return true;
        }

        public static Process Start(string url)
        {
            Process process = new Process();
            process.StartInfo.FileName = url;
            process.Start();
            return process;
        }
    }
}
