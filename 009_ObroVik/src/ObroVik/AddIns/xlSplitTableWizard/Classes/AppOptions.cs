using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlSplitTableWizard.Classes
{
	/// <summary>The wizard's settings kept in the registry: loaded on construction, written by Save.</summary>
	[ComVisible(false)]
	public class AppOptions
	{
		public bool ByKeyColumns { get; set; }
		public int RowsPerSegment { get; set; }
		/// <summary>Rows per part within the key values; the sign keeps the check box (above zero: on).</summary>
		public int KeyRowsPerSegment { get; set; }
		public bool TrimSpaces { get; set; }
		/// <summary>The trim check box as it stands on the page (TrimSpaces is the saved choice).</summary>
		public bool TrimSpacesCurrent { get; set; }
		public bool CopyFormats { get; set; }
		public bool DoNotBreakKeyValues { get; set; }
		public bool OpenFolder { get; set; }

		public AppOptions()
		{
			string key = AddinManager.OptionsKey;
			ByKeyColumns = adxRegSettings.RegGetBoolValue(key, "ByKeyColumns", true);
			RowsPerSegment = adxRegSettings.RegGetIntValue(key, "RowsPerSegment", 10);
			KeyRowsPerSegment = adxRegSettings.RegGetIntValue(key, "KeyRowsPerSegment", 0);
			TrimSpaces = TrimSpacesCurrent = adxRegSettings.RegGetBoolValue(key, "TrimSpaces", false);
			CopyFormats = adxRegSettings.RegGetBoolValue(key, "CopyFormats", true);
			DoNotBreakKeyValues = adxRegSettings.RegGetBoolValue(key, "DoNotBreakKeyValues", false);
			OpenFolder = adxRegSettings.RegGetBoolValue(key, "OpenFolder", false);
		}

		public void Save()
		{
			string key = AddinManager.OptionsKey;
			adxRegSettings.RegSetBoolValue(key, "ByKeyColumns", ByKeyColumns);
			adxRegSettings.RegSetIntValue(key, "RowsPerSegment", RowsPerSegment);
			adxRegSettings.RegSetIntValue(key, "KeyRowsPerSegment", KeyRowsPerSegment);
			adxRegSettings.RegSetBoolValue(key, "TrimSpaces", TrimSpaces);
			adxRegSettings.RegSetBoolValue(key, "CopyFormats", CopyFormats);
			adxRegSettings.RegSetBoolValue(key, "DoNotBreakKeyValues", DoNotBreakKeyValues);
			adxRegSettings.RegSetBoolValue(key, "OpenFolder", OpenFolder);
		}
	}

	[ComVisible(false)]
	public class EDRETooManyKeyColumnsWarning : ObroVik.AddIns.XL.EAdxExcelAddinWarning
	{
		public EDRETooManyKeyColumnsWarning(string message) : base(message) { }
	}

	/// <summary>Shows the operation's progress on the wizard's progress bar.</summary>
	[ComVisible(false)]
	public class ProgressBarInetrfaceAdapter
	{
		private readonly System.Windows.Forms.ProgressBar bar;
		public ProgressBarInetrfaceAdapter(System.Windows.Forms.ProgressBar bar) { this.bar = bar; }

		/// <summary>Position out of max; nothing once the bar is gone.</summary>
		public void SetProgress(int position, int max)
		{
			if (max > 0) Post(() => { bar.Maximum = max; bar.Value = System.Math.Min(position, max); });
		}

		/// <summary>Runs the action on the wizard's thread (the operation runs on the progress window's); nothing once the bar is gone (the wizard closed).</summary>
		public void Post(System.Action action)
		{
			if (bar.IsDisposed || !bar.IsHandleCreated) return;
			if (bar.InvokeRequired) bar.BeginInvoke(action); else action();
		}
	}
}
