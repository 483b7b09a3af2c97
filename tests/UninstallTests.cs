using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	public class UninstallTests
	{
		const string Addins = "Software\\Microsoft\\Office\\Excel\\Addins";

		[Fact]
		public void UninstallSurveyOpensThePageOfTheAddinAndVersion()
		{
			using (var home = new Home())
			{
				// The script appends its first argument to pages.txt under $HOME, which is where
				// the assertion reads the opened page from.
				File.WriteAllText(Path.Combine(home.Home, "browser.sh"), "#!/bin/sh\necho \"$1\" >> \"$HOME/pages.txt\"\n");
				Process.Start("chmod", "+x \"" + Path.Combine(home.Home, "browser.sh") + "\"").WaitForExit();
				MonoTry.Run(home.Home, "UnInstallConsoleApplication.exe", out _, "CellTools", "2.5");
				string pages = Path.Combine(home.Home, "pages.txt");
				// The page is written by another process, so this polls up to 50 × 100 ms = 5 s
				// before reading.
				for (int i = 0; i < 50 && !File.Exists(pages); i++) System.Threading.Thread.Sleep(100);
				// Trim drops the newline that echo adds. The version arrives wrapped in single
				// quotes as '2.5'.
				Assert.Equal("http://www.addin-vendor.example/uninstall.php?addin=CellTools&version='2.5'", File.ReadAllText(pages).Trim());
			}
		}

		class Home : MonoTry { }

		[Fact]
		public void UninstallSurveyWithoutVersionFails()
		{
			var (code, output) = Run.Exe("UnInstallConsoleApplication.exe", "CellTools");
			Assert.NotEqual(0, code);
			Assert.Contains("IndexOutOfRangeException", output);
		}

		[Fact]
		public void PerUserHostRegistrationIsAddedAndRemoved()
		{
			string name = "Test.AddinModule." + Guid.NewGuid().ToString("N");
			Registry.CurrentUser.CreateSubKey(Addins).Close();
			Run.Exe("AddInsUninstallClearReg.exe", "/AddPerUserHostRegistration:" + name);
			using (var key = Registry.CurrentUser.OpenSubKey(Addins + "\\" + name))
			{
				Assert.Equal("FIRSTSTART", key.GetValue("ADXStartMode"));
				Assert.Equal(3, key.GetValue("LoadBehavior"));
			}
			Run.Exe("AddInsUninstallClearReg.exe", "/RemovePerUserHostRegistration:" + name);
			Assert.Null(Registry.CurrentUser.OpenSubKey(Addins + "\\" + name));
		}

		[Fact]
		public void PerMachineHostRegistrationIsRemoved()
		{
			string name = "Test.AddinModule." + Guid.NewGuid().ToString("N");
			Registry.LocalMachine.CreateSubKey(Addins + "\\" + name).Close();
			Run.Exe("AddInsUninstallClearReg.exe", "/RemovePerMachineHostRegistration:" + name);
			Assert.Null(Registry.LocalMachine.OpenSubKey(Addins + "\\" + name));
		}

		[Fact]
		public void SettingsKeyIsClearedUpToTheFirstParentThatIsNotEmpty()
		{
			string root = "Software\\clearregtest" + Guid.NewGuid().ToString("N");
			// Keep holds a value, so root is not empty and the clearing has to stop below it.
			using (var k = Registry.CurrentUser.CreateSubKey(root + "\\Keep")) k.SetValue("v", 1);
			Registry.CurrentUser.CreateSubKey(root + "\\Settings\\Tool").Close();
			string folder = Path.Combine(Path.GetTempPath(), "clearreg" + Guid.NewGuid().ToString("N"), "Tool");
			Directory.CreateDirectory(Path.Combine(folder, "sub"));

			Run.Exe("AddInsUninstallClearReg.exe", root + "\\Settings\\Tool", folder);

			Assert.Null(Registry.CurrentUser.OpenSubKey(root + "\\Settings"));
			Assert.NotNull(Registry.CurrentUser.OpenSubKey(root + "\\Keep"));
			// The folder goes along with its sub directory, and so does its parent, which held
			// nothing else.
			Assert.False(Directory.Exists(Path.GetDirectoryName(folder)));
			Registry.CurrentUser.DeleteSubKeyTree(root);
		}

		[Fact]
		public void WithoutArgumentsNothingIsCleared()
		{
			string key = "Software\\Ixnenex\\UserSettings\\Workbook Manager";
			Registry.CurrentUser.CreateSubKey(key).Close();
			// With no arguments nothing is cleared, not even this fixed key.
			Run.Exe("AddInsUninstallClearReg.exe");
			Assert.NotNull(Registry.CurrentUser.OpenSubKey(key));
			Registry.CurrentUser.DeleteSubKeyTree(key);
		}
	}
}
