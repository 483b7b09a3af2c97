/*
 * Opens an uninstall web page for the add-in and version given as command-line arguments.
 */
using System.Diagnostics;

	namespace _UnInstallConsoleApplication
	{
		internal class Program
		{
			private static void Main(string[] args)
			{
				// Needs two arguments, otherwise IndexOutOfRangeException; the version is wrapped
				// in single quotes.
				Process.Start("http://www.addin-vendor.example/uninstall.php?addin=" + args[0] + "&version='" + args[1] + "'");
			}
		}//End class
	}
