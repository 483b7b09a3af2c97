// The suite compiles a Process of its own (stubs/Shell/ShellProcess.cs), which the tests see: theirs is System's.
extern alias system;
global using Process = system::System.Diagnostics.Process;
using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
	/// <summary>Starts a program of the project under Mono, as the README's commands do.</summary>
	static class Run
	{
		public static string Path(string file) => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

		public static (int Code, string Output) Exe(string exe, params string[] args) => Exe(exe, null, args);

		public static (int Code, string Output) Exe(string exe, Action<ProcessStartInfo> setup, params string[] args)
		{
			var info = new ProcessStartInfo("mono", "\"" + Path(exe) + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
			{
				UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = System.IO.Path.GetTempPath()
			};
			setup?.Invoke(info);
			using (var p = Process.Start(info))
			{
				var err = p.StandardError.ReadToEndAsync();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return (p.ExitCode, output + err.Result);
			}
		}

		/// <summary>Sets $BROWSER, which xdg-open starts, to a script that records what it is given; gives what it got once it has count.</summary>
		public static Func<int, string[]> Browser()
		{
			string dir = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "browser" + Guid.NewGuid().ToString("N"))).FullName, pages = dir + "/pages.txt";
			File.WriteAllText(dir + "/browser.sh", "#!/bin/sh\necho \"$1\" >> \"" + pages + "\"\n");
			Process.Start("chmod", "+x \"" + dir + "/browser.sh\"").WaitForExit();
			Environment.SetEnvironmentVariable("BROWSER", dir + "/browser.sh");
			return count =>
			{
				for (int i = 0; i < 100 && (!File.Exists(pages) || File.ReadAllLines(pages).Length < count); i++) System.Threading.Thread.Sleep(100);
				return File.Exists(pages) ? File.ReadAllLines(pages) : new string[0];
			};
		}
	}
}
