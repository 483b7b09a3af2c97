// Stand-in for the Windows shell opening a page, a mail or a folder (Process.Start with shell execute of a file that
// is not a program). Mono 6.8 here throws "Cannot find the specified file" for an address, a mailto: or a folder: it
// means to hand such a file to xdg-open but returns before it does. Compiled into the suite, 002 and 004, this class
// takes the place of System's Process for their code (a type declared in the compilation wins over an imported one):
// a shell start of a file that is not a program (.exe), or of explorer.exe with a folder, hands the file (the
// folder) to xdg-open, which starts the browser named by $BROWSER; every other start and member is System's Process.
extern alias system;
using System.IO;

namespace System.Diagnostics
{
	internal class Process : system::System.Diagnostics.Process
	{
		public new bool Start()
		{
			string file = StartInfo.FileName;
			if (StartInfo.UseShellExecute && Path.GetFileName(file).Equals("explorer.exe", StringComparison.OrdinalIgnoreCase))
				file = StartInfo.Arguments.Trim('"');
			else if (!StartInfo.UseShellExecute || file.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
				return base.Start();
			system::System.Diagnostics.Process.Start(new ProcessStartInfo("xdg-open", "\"" + file + "\"") { UseShellExecute = false }).Dispose();
			return false;
		}

		// As the shell's start, no process (null) when the file went to the program that opens it.
		public static new Process Start(ProcessStartInfo startInfo) { Process p = new Process { StartInfo = startInfo }; return p.Start() ? p : null; }
		public static new Process Start(string fileName) => Start(new ProcessStartInfo(fileName));
		public static new Process Start(string fileName, string arguments) => Start(new ProcessStartInfo(fileName, arguments));
	}
}
