// Stand-in for the Windows shell opening a web page (Process.Start of a URL, ShellExecute).
// Mono 6.8 here cannot shell-execute a URL (it throws "Cannot find the specified file"). This class
// stands in the global namespace, so the programs that link it (002, 004) resolve `Process` to it
// before System.Diagnostics.Process: it hands the page to xdg-open, which starts the browser named
// by $BROWSER.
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
