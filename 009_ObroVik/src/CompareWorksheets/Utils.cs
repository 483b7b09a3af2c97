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
	}
}
