using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using AutoBackupActions = ObroVik.AddIns.AdxControls.AutoBackupActions;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common
{
	public delegate void AutoBackupSettingsChanged();

	/// <summary>A saved copy of a workbook, made before a tool changed it.</summary>
	public class BackupCopy
	{
		public string Path { get; private set; }
		public DateTime CreationTime { get; private set; }
		/// <summary>The tool's operation the copy was made before.</summary>
		public string Operation { get; private set; }

		/// <summary>
		/// File names are a timestamp, then '_', then the operation. The timestamp holds no '_', so
		/// the first '_' splits them. A name without '_' gives an empty operation.
		/// </summary>
		internal BackupCopy(string path)
		{
			Path = path;
			CreationTime = AutoBackup.GetCreationTime(new FileInfo(path));
			string name = System.IO.Path.GetFileNameWithoutExtension(path);
			int i = name.IndexOf('_');
			Operation = i < 0 ? string.Empty : name.Substring(i + 1);
		}

		public string GetOperationCaption() { return Operation; }
		public string GetCreationTimeCaption() { return AutoBackup.GetCreationTimeCaption(CreationTime); }
		/// <summary>
		/// The id is derived from the file name only, so within a run the same copy gets the same
		/// id each time it is listed.
		/// </summary>
		public string GetButtonID() { return "backup_" + System.IO.Path.GetFileNameWithoutExtension(Path).GetHashCode().ToString("x8"); }
		public bool CheckButtonID(string id) { return id == GetButtonID(); }
		/// <summary>The id of the workbook the copy belongs to (its folder).</summary>
		public string ID { get { return System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(Path)); } }
		public void Open() { AutoBackup.OpenWorkbook(Path, false); }
	}

	/// <summary>
	/// Backup copies of workbooks: before a tool changes a workbook its copy is saved in the backup folder,
	/// one subfolder per original workbook (named by the workbook's id, with the original's path beside the copies);
	/// a copy opened later can be restored into its original.
	/// </summary>
	public static class AutoBackup
	{
		public static class Settings
		{
			public static bool Enabled = true;
			/// <summary>
			/// This is a per-user folder. Init replaces it with the stored one when there is one.
			/// </summary>
			public static string Folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ixnenex", "AutoBackup");
			/// <summary>Copies kept per workbook; older ones are deleted.</summary>
			public static int MaxCopies = 20;
		}

		public const AutoBackupActions DefaultAutoBackupAction = AutoBackupActions.Ask;
		public const string ThereIsNoBackupsButtonID = "adxAutoBackupThereIsNoBackups", RestoreLastBackupButtonID = "adxAutoBackupRestoreLast", OpenBackupFolderButtonID = "adxAutoBackupOpenFolder";
		const string OriginalFile = "original.txt";

		public static AutoBackupSettingsChanged OnAutoBackupSettingsChanged;
		public static bool Enabled { get { return Settings.Enabled; } }
		public static bool EnableRestoreCommand { get { return Settings.Enabled; } }
		/// <summary>Set while a restore replaces a workbook.</summary>
		public static bool RestoreTransaction { get; private set; }

		static string optionsKey;
		// Workbooks backed up within the running operation (one copy each), and books that stopped being copies.
		static readonly HashSet<string> ownerOperation = new HashSet<string>(StringComparer.OrdinalIgnoreCase), detached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Each setting is read from the key with its present value as the default, so a missing
		/// entry keeps the built-in value.
		/// </summary>
		public static void Init(string key)
		{
			optionsKey = key;
			Settings.Enabled = adxRegSettings.RegGetBoolValue(key, "AutoBackupEnabled", Settings.Enabled);
			Settings.Folder = adxRegSettings.RegGetStringValue(key, "AutoBackupFolder", Settings.Folder);
			Settings.MaxCopies = adxRegSettings.RegGetIntValue(key, "AutoBackupMaxCopies", Settings.MaxCopies);
		}

		public static void SaveSettings()
		{
			// Without Init there is no key. Nothing is stored, but listeners still hear of the
			// change.
			if (optionsKey != null)
			{
				adxRegSettings.RegSetBoolValue(optionsKey, "AutoBackupEnabled", Settings.Enabled);
				adxRegSettings.RegSetStringValue(optionsKey, "AutoBackupFolder", Settings.Folder);
				adxRegSettings.RegSetIntValue(optionsKey, "AutoBackupMaxCopies", Settings.MaxCopies);
			}
			if (OnAutoBackupSettingsChanged != null) OnAutoBackupSettingsChanged();
		}

		/// <summary>
		/// The folder is created if needed, so callers can write into it at once.
		/// </summary>
		public static string GetBackupFolder() { Directory.CreateDirectory(Settings.Folder); return Settings.Folder; }

		static Excel._Application App { get { return adxExcelUtils.Application.excelApp; } }
		static Excel._Workbook ActiveBook { get { return App.ActiveWorkbook; } }

		/// <summary>The id of a workbook: a hash of its full name, so the same file always gets the same folder.</summary>
		public static string GetFileId(Excel._Workbook workbook)
		{
			if (workbook == null) return null;
			using (var md5 = MD5.Create())
				return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(workbook.FullName.ToLowerInvariant())).Take(8).Select(b => b.ToString("x2")));
		}

		public static bool IsBackupWorkbook(Excel._Workbook workbook)
		{
			string id, original;
			return IsBackupWorkbook(workbook, out id, out original);
		}

		/// <summary>A workbook is a backup copy when its file lies in a workbook's folder of the backup folder.</summary>
		public static bool IsBackupWorkbook(Excel._Workbook workbook, out string backupId, out string originalFilePath)
		{
			backupId = originalFilePath = null;
			// The detached check comes first, so a copy marked detached counts as an ordinary
			// workbook while its name stays the same.
			if (workbook == null || detached.Contains(workbook.FullName)) return false;
			string dir = Path.GetDirectoryName(Path.GetFullPath(workbook.FullName));
			string originalInfo = Path.Combine(dir, OriginalFile);
			// Both sides are full paths with no trailing separator, so a Folder given as relative
			// or ending in a separator still matches. original.txt must lie beside the file.
			if (!string.Equals(Path.GetDirectoryName(dir), Path.GetFullPath(Settings.Folder).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase) || !File.Exists(originalInfo))
				return false;
			backupId = Path.GetFileName(dir);
			// This is the original's path as SaveCopy wrote it, with surrounding white space
			// trimmed.
			originalFilePath = File.ReadAllText(originalInfo).Trim();
			return true;
		}

		public static string GetBackupId() { return GetBackupId(ActiveBook); }

		/// <summary>The id whose copies belong to the workbook: its original's when it is a copy, else its own.</summary>
		public static string GetBackupId(Excel._Workbook workbook)
		{
			string id, original;
			return IsBackupWorkbook(workbook, out id, out original) ? id : GetFileId(workbook);
		}

		public static string GetBackupIdIfBookIsNotBackup() { return GetBackupIdIfBookIsNotBackup(ActiveBook); }
		/// <summary>
		/// The result is null both for no workbook and for a copy.
		/// </summary>
		public static string GetBackupIdIfBookIsNotBackup(Excel._Workbook workbook) { return workbook == null || IsBackupWorkbook(workbook) ? null : GetFileId(workbook); }

		public static string GetOriginalFileName()
		{
			string id, original;
			return IsBackupWorkbook(ActiveBook, out id, out original) ? original : null;
		}

		/// <summary>
		/// This only marks the book in memory. The file and original.txt stay, and the mark lasts
		/// for the rest of the process.
		/// </summary>
		public static void DeleteBackupIdProperty() { if (ActiveBook != null) detached.Add(ActiveBook.FullName); }
		public static void DeleteOriginalFileNameProperty() { DeleteBackupIdProperty(); }

		/// <summary>The copies of a workbook, newest first; without all, only the newest.</summary>
		public static List<BackupCopy> GetBackupCopies(string backupId, bool all)
		{
			// A null or empty id gives an empty list, as does a folder not yet made.
			string dir = string.IsNullOrEmpty(backupId) ? null : Path.Combine(Settings.Folder, backupId);
			if (dir == null || !Directory.Exists(dir)) return new List<BackupCopy>();
			var copies = Directory.GetFiles(dir).Where(f => Path.GetFileName(f) != OriginalFile).Select(f => new BackupCopy(f))
				.OrderByDescending(c => Path.GetFileName(c.Path), StringComparer.Ordinal).ToList();
			return all ? copies : copies.Take(1).ToList();
		}

		public static bool ExistsBackupCopies(string backupId) { return GetBackupCopies(backupId, false).Count > 0; }

		/// <summary>
		/// MinValue stands for a file that no longer exists.
		/// </summary>
		public static DateTime GetCreationTime(FileInfo fileInfo) { return fileInfo.Exists ? fileInfo.LastWriteTime : DateTime.MinValue; }

		/// <summary>"Today, 14:05", "Yesterday, 09:30", else the date and time.</summary>
		public static string GetCreationTimeCaption(DateTime time)
		{
			if (time.Date == DateTime.Today) return "Today, " + time.ToString("HH:mm");
			if (time.Date == DateTime.Today.AddDays(-1)) return "Yesterday, " + time.ToString("HH:mm");
			// "g" is the current culture's short date and short time.
			return time.ToString("g");
		}

		public static bool CreateBackup(IWin32Window owner, string operation, object icon, string productName) { return CreateBackup(owner, operation, ActiveBook, icon, productName, false, false); }
		public static bool CreateBackup(IWin32Window owner, string operation, Excel._Worksheet sheet, object icon, string productName) { return CreateBackup(owner, operation, sheet == null ? null : (Excel._Workbook)sheet.Parent, icon, productName, false, false); }
		public static bool CreateBackup(IWin32Window owner, string operation, Excel.Worksheet sheet, object icon, string productName) { return CreateBackup(owner, operation, (Excel._Worksheet)sheet, icon, productName); }

		/// <summary>
		/// Saves a copy of the workbook before the operation changes it (once per workbook and operation, see ClearBackupOwnerOperation).
		/// False when the copy failed and the user chose not to go on.
		/// </summary>
		public static bool CreateBackup(IWin32Window owner, string operation, Excel._Workbook workbook, object icon, string productName, bool isRestore, bool silent)
		{
			// In these cases no copy is needed, and the tool goes on.
			if (!Settings.Enabled || workbook == null || IsBackupWorkbook(workbook)) return true;
			string id = GetFileId(workbook);
			// Add returns false for an id already copied in this operation. The id is recorded
			// before saving, so a failed save is not tried again until ClearBackupOwnerOperation.
			if (!ownerOperation.Add(id)) return true;
			BackupCopy copy;
			if (SaveCopy(workbook, operation, out copy)) return true;
			// A silent failure stops the tool; otherwise the user decides. An icon that is not an
			// Image is passed as null.
			return !silent && Messages.ShowWarning(owner, icon as Image, "The backup copy of \"" + workbook.Name + "\" could not be saved. Continue without a backup?", productName, MessageBoxButtons.YesNo) == DialogResult.Yes;
		}

		static bool SaveCopy(Excel._Workbook workbook, string operation, out BackupCopy copy)
		{
			copy = null;
			try
			{
				string dir = Path.Combine(GetBackupFolder(), GetFileId(workbook));
				Directory.CreateDirectory(dir);
				// The file is rewritten on every copy, because IsBackupWorkbook needs it to
				// recognize a copy.
				File.WriteAllText(Path.Combine(dir, OriginalFile), workbook.FullName);
				// Characters not allowed in file names become spaces, and a null operation gives
				// an empty part.
				string op = new string((operation ?? string.Empty).Select(c => Path.GetInvalidFileNameChars().Contains(c) ? ' ' : c).ToArray()).Trim();
				string ext = Path.GetExtension(workbook.Name);
				// The millisecond timestamp keeps names distinct and sortable. SaveCopyAs keeps
				// the workbook's own format, so the extension is the workbook's, or .xlsx when it
				// has none.
				string file = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "_" + op + (ext.Length > 0 ? ext : ".xlsx"));
				workbook.SaveCopyAs(file);
				copy = new BackupCopy(file);
				// The new copy sorts first and is kept, and everything beyond MaxCopies is
				// deleted. At least one copy stays even when MaxCopies is 0 or less. With
				// MaxCopies 20 and 21 copies, the oldest goes.
				foreach (var old in GetBackupCopies(Path.GetFileName(dir), true).Skip(Math.Max(1, Settings.MaxCopies))) File.Delete(old.Path);
				return true;
			}
			catch (Exception x) when (x is IOException || x is UnauthorizedAccessException || x is System.Runtime.InteropServices.COMException)
			{
				Logger.Instance?.AddException("AutoBackup.SaveCopy", x);
				return false;
			}
		}

		/// <summary>Ends the operation: the next CreateBackup copies its workbook again.</summary>
		public static void ClearBackupOwnerOperation() { ownerOperation.Clear(); }

		public static Excel.Workbook GetOpenedOriginalWorkbook(string backupId)
		{
			foreach (Excel.Workbook wb in App.Workbooks)
				if (!IsBackupWorkbook(wb) && GetFileId(wb) == backupId) return wb;
			return null;
		}

		public static bool IsOriginalWorkBookOpen(string backupId) { return GetOpenedOriginalWorkbook(backupId) != null; }

		public static bool TryActivateOriginalWorkbook(string backupId)
		{
			var wb = GetOpenedOriginalWorkbook(backupId);
			if (wb != null) wb.Activate();
			return wb != null;
		}

		public static Excel.Workbook OpenWorkbook(string path, bool readOnly) { return App.Workbooks.Open(path, ReadOnly: readOnly); }

		/// <summary>
		/// Replaces the original with the file: the original's present state is first saved as a new copy (newBackup),
		/// then the original is closed, overwritten and opened again.
		/// </summary>
		public static bool RestoreFromFile(Excel.Workbook original, string fromPath, out BackupCopy newBackup)
		{
			newBackup = null;
			string path = original.FullName;
			// A book never saved has no rooted path to overwrite. Its present state is saved
			// first, directly through SaveCopy, so this happens even with backups off. If that
			// save fails, nothing is touched.
			if (!File.Exists(fromPath) || !Path.IsPathRooted(path) || !SaveCopy(original, "Restore", out newBackup)) return false;
			// The flag is set for the close, copy and reopen, and the finally block resets it on
			// every exit.
			RestoreTransaction = true;
			try
			{
				// Unsaved changes are dropped here; the copy just made holds them.
				original.Close(false);
				File.Copy(fromPath, path, true);
				OpenWorkbook(path, false);
				return true;
			}
			catch (IOException x) { Logger.Instance?.AddException("AutoBackup.RestoreFromFile", x); return false; }
			finally { RestoreTransaction = false; }
		}

		/// <summary>Restores the open (unchanged) copy into its original; Cancel when the original file is gone.</summary>
		public static DialogResult RestoreWorkbook(Excel.Workbook backupBook, out BackupCopy restoreCopy)
		{
			restoreCopy = null;
			string id, original;
			// Abort means the book is not a copy.
			if (!IsBackupWorkbook(backupBook, out id, out original)) return DialogResult.Abort;
			// The original is opened from its path when it is not open. The result is Cancel when
			// it is neither open nor on disk.
			var opened = GetOpenedOriginalWorkbook(id) ?? (File.Exists(original) ? OpenWorkbook(original, false) : null);
			if (opened == null) { ShowYouShouldOpenOriginalWorkbookToRestoreItMessage(); return DialogResult.Cancel; }
			// The path is read before Close, because the closed book can no longer be asked for
			// it.
			string from = backupBook.FullName;
			backupBook.Close(false);
			return RestoreFromFile(opened, from, out restoreCopy) ? DialogResult.OK : DialogResult.Abort;
		}

		/// <summary>Restores the active workbook from its newest copy, when the user agrees.</summary>
		public static void RestoreLastBackup()
		{
			var book = ActiveBook as Excel.Workbook;
			// For a copy, or with no active book, the id is null, so the user is told there are no
			// copies.
			var last = GetBackupCopies(GetBackupIdIfBookIsNotBackup(book), false).FirstOrDefault();
			BackupCopy newBackup;
			if (last == null) ShowMessage("There are no backup copies of this workbook.", MessageBoxIcon.Information);
			else if (ShowDoYouWantToRestoreQuestion())
			{
				if (RestoreFromFile(book, last.Path, out newBackup)) ShowAfterRestoreMessage(newBackup);
				else ShowIsNotRestoredMessage();
			}
		}

		static DialogResult ShowMessage(string text, MessageBoxIcon icon, MessageBoxButtons buttons = MessageBoxButtons.OK)
		{
			return MessageBox.Show(text, "AutoBackup", buttons, icon);
		}

		public static bool ShowDoYouWantToRestoreQuestion() { return ShowMessage("The workbook will be replaced with the backup copy. Restore it?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes; }
		public static bool ShowDoYouWantToRestoreModifiedQuestion() { return ShowMessage("The backup copy has changed since it was opened. Restore the original workbook from it?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes; }
		public static void ShowAfterRestoreMessage(BackupCopy newBackup) { ShowMessage("The workbook is restored. Its previous state is kept as a backup copy" + (newBackup != null ? " of " + newBackup.GetCreationTimeCaption() : string.Empty) + ".", MessageBoxIcon.Information); }
		public static void ShowIsNotRestoredMessage() { ShowMessage("The workbook could not be restored.", MessageBoxIcon.Warning); }
		public static void ShowYouShouldOpenOriginalWorkbookToRestoreItMessage() { ShowMessage("Open the original workbook to restore it from this copy.", MessageBoxIcon.Information); }
		public static void ShowYouCouldNotRestoreUnsavedWorkbookMessage() { ShowMessage("Save the workbook before you restore it.", MessageBoxIcon.Information); }
		public static void PleaseSelectBackupCopyThatYouWantRestore() { ShowMessage("Please select the backup copy that you want to restore.", MessageBoxIcon.Information); }
		public static void ShowThereIsFileWithSameNameMessage(string name) { ShowMessage("There is already a file named \"" + name + "\".", MessageBoxIcon.Warning); }
		public static void ShowFileOpenedFromNetworkPleaseOpenFromHardDriveOrSaveAsMessage(string path) { ShowMessage("\"" + path + "\" is opened from the network. Open it from a local drive or save it there first.", MessageBoxIcon.Warning); }
		public static void ShowFileOpenedFromNetworkPleaseOpenFromHardDriveAlsoYouCanSaveAsMessage(string path) { ShowFileOpenedFromNetworkPleaseOpenFromHardDriveOrSaveAsMessage(path); }

		/// <summary>Asked when the user turns backups off: Yes keeps them on.</summary>
		public static DialogResult ShowNotice(AdxThreadInfoProperties properties)
		{
			return MessageBox.Show("Backup copies let you undo the changes the tools make. Keep them turned on?", properties != null ? properties.ProductName : "AutoBackup", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>The backup settings: on/off, folder, copies kept.</summary>
		public static void ShowSettings(Image icon, string productName)
		{
			using (var form = new Form { Text = productName, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(420, 130) })
			{
				var enabled = new CheckBox { Text = "Create backup copies", Checked = Settings.Enabled, Location = new Point(12, 12), AutoSize = true };
				var folder = new TextBox { Text = Settings.Folder, Location = new Point(12, 42), Width = 396 };
				// The box starts at 1, so a stored MaxCopies below 1 shows as 1.
				var copies = new NumericUpDown { Minimum = 1, Maximum = 1000, Value = Math.Max(1, Settings.MaxCopies), Location = new Point(12, 72), Width = 60 };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 98) };
				var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 98) };
				form.Controls.AddRange(new Control[] { enabled, folder, copies, ok, cancel });
				form.AcceptButton = ok; form.CancelButton = cancel;
				// Cancel leaves every setting as it was.
				if (form.ShowDialog() != DialogResult.OK) return;
				Settings.Enabled = enabled.Checked;
				// An empty folder field keeps the present folder.
				if (folder.Text.Trim().Length > 0) Settings.Folder = folder.Text.Trim();
				Settings.MaxCopies = (int)copies.Value;
				SaveSettings();
			}
		}
	}
}
