using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.Common
{
	public static class adxAddinUtils
	{
		/// <summary>The culture of the add-in's texts: Excel's user interface language, else the thread's.</summary>
		public static CultureInfo AddinCulture { get { return adxExcelUtils.Application != null ? adxExcelUtils.Application.excelCulture : CultureInfo.CurrentUICulture; } }
	}

	public static class adxHtmlHelp
	{
		/// <summary>Opens a help page in the browser, telling it the Office version ("2016", ...) when there is one.</summary>
		public static void ShowHelpWithHostVersion(string url, string hostVersion = "")
		{
			if (string.IsNullOrEmpty(url)) return;
			if (!string.IsNullOrEmpty(hostVersion)) url += (url.Contains("?") ? "&" : "?") + "office=" + Uri.EscapeDataString(hostVersion);
			try { Process.Start(url); }
			catch (Exception x) { Logger.Instance?.AddException("ShowHelpWithHostVersion", x); }
		}
	}

	public enum KnownFolder { Downloads }

	public static class KnownFolders
	{
		/// <summary>The user's folder of that kind; empty when the user has no profile folder.</summary>
		public static string GetPath(KnownFolder folder)
		{
			string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			return profile.Length == 0 ? string.Empty : Path.Combine(profile, folder.ToString());
		}
	}

	public static partial class adxUtils
	{
		/// <summary>Tooltips of a pane show even while Excel, not the pane, is the active window.</summary>
		public static void Fix9728ToShowToolTip(Control control)
		{
			foreach (var f in control.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
				if (typeof(ToolTip).IsAssignableFrom(f.FieldType))
				{
					var tip = (ToolTip)f.GetValue(control);
					if (tip != null) tip.ShowAlways = true;
				}
		}
	}
}
