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
	}
}
