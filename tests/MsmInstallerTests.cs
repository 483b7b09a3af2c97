extern alias corlib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
	/// <summary>Runs a program on its own Xvfb display (MONO_IOMAP=all) and closes every window it opens, i.e. its message boxes, until it exits.</summary>
	static class WithBoxes
	{
		/// <summary>
		/// Mirrors Xlib's XClientMessageEvent field for field; serial, display, window, the atom
		/// and the five data longs are C longs or pointers, so IntPtr keeps the 64-bit layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct XClientMessageEvent { public int type; public IntPtr serial; public int send_event; public IntPtr display, window, message_type; public int format; public IntPtr l0, l1, l2, l3, l4; }
		[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
		[DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr d);
		[DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr d);
		[DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr d, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
		[DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
		[DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr d, IntPtr w, bool propagate, IntPtr mask, ref XClientMessageEvent e);
		[DllImport("libX11.so.6")] static extern int XFlush(IntPtr d);
		[DllImport("libX11.so.6")] static extern int XFree(IntPtr p);

		/// <summary>Returns the exit code, the output and the number of windows closed.</summary>
		internal static (int Code, string Output, int Windows) Exe(string home, string exe, params string[] args)
		{
			// -displayfd 1 lets Xvfb pick a free display number and write it to its stdout, so
			// parallel tests never ask for the same display.
			var xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			// The line arrives only once the server has chosen its number, so XOpenDisplay below
			// has a server to connect to.
			string display = ":" + xvfb.StandardOutput.ReadLine();
			IntPtr d = XOpenDisplay(display);
			var seen = new HashSet<IntPtr>();
			try
			{
				// The program runs on a pool thread so this thread can keep closing its windows
				// until the task ends.
				var run = Task.Run(() => Run.Exe(exe, psi =>
				{
					psi.EnvironmentVariables["DISPLAY"] = display;
					psi.EnvironmentVariables["HOME"] = home;
					psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
					// Makes Mono map Windows-style paths (backslashes, letter case) onto the real
					// files.
					psi.EnvironmentVariables["MONO_IOMAP"] = "all";
					// Trace and Debug output goes to stdout, so it ends up in Output, where the
					// tests look for the "@@@" lines.
					psi.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
				}, args));
				// Polls every 300 ms; a window that outlives one round simply gets the close
				// request again.
				while (!run.Wait(300))
				{
					// Only the root's direct children are asked, i.e. the top-level windows; with
					// no window manager the boxes sit right there.
					XQueryTree(d, XDefaultRootWindow(d), out _, out _, out IntPtr children, out int n);
					for (int i = 0; i < n; i++)
					{
						// Type 33 is the X ClientMessage event; format 32 makes the data longs,
						// and WM_PROTOCOLS with WM_DELETE_WINDOW is the ICCCM close request a
						// window manager's close button sends.
						var e = new XClientMessageEvent { type = 33, window = corlib::System.Runtime.InteropServices.Marshal.ReadIntPtr(children, i * IntPtr.Size), format = 32,
							message_type = XInternAtom(d, "WM_PROTOCOLS", false), l0 = XInternAtom(d, "WM_DELETE_WINDOW", false) };
						// An empty mask with no propagation delivers the event to the client that
						// created the window.
						XSendEvent(d, e.window, false, IntPtr.Zero, ref e);
						// A set, so a window seen in several rounds counts once; Windows is the
						// number of distinct top-level windows.
						seen.Add(e.window);
					}
					// XQueryTree hands back a list that must go to XFree, and a null pointer when
					// there are no children.
					if (children != IntPtr.Zero) XFree(children);
					// XSendEvent only queues; the flush gets the requests to the server before the
					// next wait.
					XFlush(d);
				}
				// The wait has already succeeded, so Result does not block; it rethrows if Run.Exe
				// failed.
				return (run.Result.Code, run.Result.Output, seen.Count);
			}
			finally
			{
				// The display connection is closed before the server it points at is killed.
				XCloseDisplay(d);
				xvfb.Kill();
			}
		}
	}

	public class MsmInstallerTests : MonoTry
	{
		const string Exe = "MsmInstallerFunctionality.exe";
		/// <summary>
		/// Tab-separated exported-table layout: column names, column types, table name and key
		/// column, then the rows.
		/// </summary>
		const string Property = "Property\tValue\r\ns72\tl0\r\nProperty\tProperty\r\nProductName\tCell Tools\r\n";
		const string Feature = "Feature\tTitle\r\ns38\tL64\r\nFeature\tFeature\r\nMain\tMain feature\r\n";

		string Msi(string tables)
		{
			Directory.CreateDirectory(Path.Combine(Home, "pkg"));
			File.WriteAllText(Path.Combine(Home, "pkg", "setup.msi"), tables);
			return Path.Combine(Home, "pkg");
		}

		[Fact]
		public void PatchWritesTheRegistrationRowsIntoThePropertyTable()
		{
			// Two tables in one file, separated by a blank line.
			string pkg = Msi(Property + "\r\n" + Feature);
			var (code, output, windows) = WithBoxes.Exe(Home, Exe, pkg, "Jane Roe", "KEY-123");
			Assert.Equal(new[] { "setup.msi" }, Array.ConvertAll(Directory.GetFiles(pkg), Path.GetFileName));
			// The two rows are appended after the existing Property rows, before the blank line,
			// and the Feature table is left as it was.
			Assert.Equal(Property + "REGISTRATIONNAME\tJane Roe\r\nREGISTRATIONKEY\tKEY-123\r\n\r\n" + Feature, File.ReadAllText(Path.Combine(pkg, "setup.msi")));
			Assert.Contains("@@@  MsmInstaller: ***", output);
			// The key is shown masked in the trace and never in clear.
			Assert.DoesNotContain("KEY-123", output);
			Assert.Equal(0, windows);
		}

		[Fact]
		public void PatchOfADatabaseWithoutPropertyTableShowsTheExportErrorAndChangesNothing()
		{
			string pkg = Msi(Feature);
			// With no Property table the error appears as a box, and the file stays byte for byte
			// the same.
			var (code, output, windows) = WithBoxes.Exe(Home, Exe, pkg, "Jane Roe");
			Assert.NotEqual(0, windows);
			Assert.Equal(Feature, File.ReadAllText(Path.Combine(pkg, "setup.msi")));
		}

		[Fact]
		public void OneArgumentRemovesTheCommonAssembliesFolder()
		{
			Directory.CreateDirectory(Path.Combine(Home, "Common Assemblies", "x86"));
			File.WriteAllText(Path.Combine(Home, "Common Assemblies", "x86", "Shared.dll"), "x");
			Directory.CreateDirectory(Path.Combine(Home, "AddIn"));
			// With a single argument only "Common Assemblies" below that folder goes; sibling
			// folders stay.
			WithBoxes.Exe(Home, Exe, Home);
			Assert.False(Directory.Exists(Path.Combine(Home, "Common Assemblies")));
			Assert.True(Directory.Exists(Path.Combine(Home, "AddIn")));
		}

		/// <summary>Install and modify copy the common assemblies, uninstall removes the files but the installer (MsiInstaller.exe); the remove flag turns each round.</summary>
		[Theory]
		[InlineData("1", "0", "0", true)]
		[InlineData("0", "1", "0", true)]
		[InlineData("0", "0", "1", true)]
		[InlineData("0", "0", "0", false)]
		[InlineData("1", "0", "1", false)]
		public void SixArgumentsCopyOrRemoveTheAddinFiles(string install, string modify, string remove, bool copies)
		{
			string prog = Path.Combine(Home, "prog"), addin = Path.Combine(prog, "CellTools");
			Directory.CreateDirectory(Path.Combine(prog, "Common Assemblies"));
			Directory.CreateDirectory(Path.Combine(addin, "keep"));
			Directory.CreateDirectory(Path.Combine(addin, "lib"));
			File.WriteAllText(Path.Combine(prog, "Common Assemblies", "Shared.dll"), "x");
			File.WriteAllText(Path.Combine(addin, "keep", "user.cfg"), "x");
			File.WriteAllText(Path.Combine(addin, "lib", "CellTools.dll"), "x");
			File.WriteAllText(Path.Combine(addin, "MsiInstaller.exe"), "x");
			// Directory.GetFiles gives "<target>\/name" here, so the kept file is named that way.
			File.WriteAllText(Path.Combine(addin, "settings.xml"), "<InstallerSettings><AddinAssemblyName>CellTools.dll</AddinAssemblyName>"
				+ "<ExceptDirectories><string>" + addin + "\\/keep</string></ExceptDirectories><ExceptFiles><string>" + addin + "\\/settings.xml</string></ExceptFiles>"
				+ "<CommonAssemblies><string>Shared.dll</string></CommonAssemblies></InstallerSettings>");
			var (code, output, windows) = WithBoxes.Exe(Home, Exe, install, modify, remove, "/src/CellTools", "settings.xml", prog + "/");
			Assert.Equal(0, code);
			// Every one of these runs shows at least one window.
			Assert.NotEqual(0, windows);
			Assert.Equal(copies, File.Exists(Path.Combine(addin, "Shared.dll")));
			Assert.Equal(copies, Directory.Exists(Path.Combine(addin, "lib")));
			// The excepted folder, the excepted file and MsiInstaller.exe survive in every case,
			// copy or remove.
			Assert.True(File.Exists(Path.Combine(addin, "keep", "user.cfg")));
			Assert.True(File.Exists(Path.Combine(addin, "settings.xml")));
			Assert.True(File.Exists(Path.Combine(addin, "MsiInstaller.exe")));
		}

		[Fact]
		public void SixArgumentsWithoutSettingsFileDoNothing()
		{
			Directory.CreateDirectory(Path.Combine(Home, "prog", "CellTools"));
			File.WriteAllText(Path.Combine(Home, "prog", "CellTools", "CellTools.dll"), "x");
			var (code, output, windows) = WithBoxes.Exe(Home, Exe, "0", "0", "0", "/src/CellTools", "settings.xml", Path.Combine(Home, "prog") + "/");
			// Without a settings file no box appears and nothing is removed.
			Assert.Equal(0, windows);
			Assert.True(File.Exists(Path.Combine(Home, "prog", "CellTools", "CellTools.dll")));
		}

		[Fact]
		public void UnknownArgumentCountShowsAnErrorAndChangesNothing()
		{
			string pkg = Msi(Property);
			// Four arguments match no mode: a box appears, no trace lines are written and the
			// package stays unchanged.
			var (code, output, windows) = WithBoxes.Exe(Home, Exe, pkg, "a", "b", "c");
			Assert.NotEqual(0, windows);
			Assert.DoesNotContain("@@@", output);
			Assert.Equal(Property, File.ReadAllText(Path.Combine(pkg, "setup.msi")));
		}
	}
}
