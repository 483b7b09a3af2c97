using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CompareWorksheets
{
	/// <summary>Helpers of the compare tool: backup file names, old backups, tooltips.</summary>
	internal static class Utils
	{
		/// <summary>A name in the backup folder that no earlier backup has: the book's name with the time of the backup.</summary>
		internal static string GenerateBackupFileName(string workbookFullName, string backupDirectory)
		{
			string name = Path.GetFileNameWithoutExtension(workbookFullName) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
			string ext = Path.GetExtension(workbookFullName);
			string path = Path.Combine(backupDirectory, name + ext);
			for (int i = 1; File.Exists(path); i++)
				path = Path.Combine(backupDirectory, name + "_" + i + ext);
			return path;
		}

		/// <summary>Deletes the files of the folder older than the given days; a folder that does not exist is left alone.</summary>
		internal static void DeleteFilesByDate(string directory, int days)
		{
			if (!Directory.Exists(directory))
				return;
			DateTime limit = DateTime.Now.AddDays(-days);
			foreach (string file in Directory.GetFiles(directory))
			{
				try
				{
					if (File.GetLastWriteTime(file) < limit)
						File.Delete(file);
				}
				catch (IOException) { }
				catch (UnauthorizedAccessException) { }
			}
		}

		internal static void SetTooltip(Control control, string text) => ObroVik.AddIns.AdxControls.Utils.SetTooltip(control, text);

		internal static Image CloneImage(Image image, params Color[] fromTo) => ObroVik.AddIns.AdxControls.Utils.CloneImage(image, fromTo);

		/// <summary>A host object that is not there.</summary>
		internal static bool IsNull(this object o) => o == null;

		/// <summary>Shows a common dialog (folder, file) under the given DPI awareness of the thread; the stand-in host has one.</summary>
		internal static DialogResult ShowDialogEx(this CommonDialog dialog, ObroVik.NativeMethods.DPIAwareAPI.DPIAwarenessContext context) => dialog.ShowDialog();

		/// <summary>Lets the user pick the range of a sheet (the range given first), or grows it to its current region.</summary>
		internal static void PickRange(ObroVik.AddIns.Controllers.RangeWrapper wrapper, bool expand)
		{
			if (wrapper == null)
				return;
			if (expand)
			{
				wrapper.Expand(new ObroVik.AddIns.Controllers.SelectRangeOptions(), true);
				return;
			}
			Microsoft.Office.Interop.Excel.Range range = ObroVik.AddIns.XL.SelectRangeDialog.Show(wrapper.GetRange(), Localization.ui.excelRibbonButtonCaption, Localization.strings.ProductNameShort, IntPtr.Zero, ObroVik.AddIns.XL.SelectRangeDialog.Options.LocalAddress);
			if (range != null)
				wrapper.Set(range);
		}
	}

	/// <summary>A window given by its handle, as the owner of a dialog.</summary>
	internal class Win32WindowAdapter : IWin32Window
	{
		internal Win32WindowAdapter(IntPtr handle) { Handle = handle; }
		public IntPtr Handle { get; }
	}

	/// <summary>What the check of a range's limits found; an empty message when the range is within them.</summary>
	internal class CheckLimitationsEventArgs : EventArgs
	{
		public string ResultMessage { get; set; }
	}
}
