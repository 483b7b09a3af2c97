/*
 * Removes or adds add-in registrations under the Excel Addins registry key, or cleans up registry
 * keys and folders left after an uninstall, depending on the command-line arguments. Main reads
 * the first argument. Three prefixed forms act on the 32-bit and 64-bit registry views under HKLM
 * or HKCU. Any other argument list is read as one HKCU registry path followed by folder paths.
 * Every branch swallows its exceptions, so the process never reports failure.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Linq;

namespace AddInsUninstallClearReg {
	static class Program {
		/// <summary>
		/// Office version subkey names under HKCU Software\Microsoft\Office that
		/// RemoveXlamAddinFromRegistry searches; version keys not listed here are skipped.
		/// </summary>
		public const string EXCEL_2007_RegKey = "12.0";
		public const string EXCEL_2010_RegKey = "14.0";
		public const string EXCEL_2013_RegKey = "15.0";
		public const string EXCEL_2016_RegKey = "16.0";

		[STAThread]
		static void Main(string[] args)
		{
			// Each argument is traced before dispatch, so the log shows exactly what the
			// uninstaller passed in.
			Trace.WriteLine("@@@ clearreg");
			foreach (var item in args)
			{
				Trace.WriteLine("@@@ clearreg: " + item);
			}
			// With no arguments nothing is changed; only the marker line above is traced.
			if (args.Length > 0)
			{
				try
				{
					// Each switch carries its key name directly after the colon, for example
					// "/RemovePerUserHostRegistration:My.Addin".
					const string paramRemovePerMachineHostRegistration = "/RemovePerMachineHostRegistration:";
					const string paramAddPerUserHostRegistration = "/AddPerUserHostRegistration:";
					const string paramRemovePerUserHostRegistration = "/RemovePerUserHostRegistration:";

					// IndexOf(...) == 0 with ordinal comparison means the argument must start with
					// the prefix in exactly this case; "/removepermachinehostregistration:x" falls
					// through to the generic branch.
					if (args.Length == 1 && args[0].ToString().IndexOf(paramRemovePerMachineHostRegistration, StringComparison.Ordinal) == 0)
					{
						try
						{
							// The prefix sits at index 0, so start and length are both measured
							// from the prefix length: for
							// "/RemovePerMachineHostRegistration:My.Addin" the prefix is 34
							// characters and keyName becomes "My.Addin".
							string keyName = args[0].ToString().Substring(args[0].ToString().IndexOf(paramRemovePerMachineHostRegistration, StringComparison.Ordinal) + paramRemovePerMachineHostRegistration.Length, args[0].ToString().Length - paramRemovePerMachineHostRegistration.Length);
							Trace.WriteLine("@@@ RemovePerMachineHostRegistration: " + keyName);
							// A bare prefix with nothing after the colon yields an empty name, and
							// then nothing is touched.
							if (keyName.Length > 0)
							{
								// ReadWriteSubTree is needed for the DeleteSubKey call below.
								// Writing under HKLM usually requires elevation, and any exception
								// jumps to the empty catch, which also skips the 64-bit view.
								RegistryKey registryKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).
									OpenSubKey("Software\\Microsoft\\Office\\Excel\\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree);
								if (registryKey32 != null)
								{
									Trace.WriteLine("@@@ RemovePerMachineHostRegistration registryKey32");
									if (keyName.Length > 0)
									{
                                        string[] names = registryKey32.GetSubKeyNames();
                                        foreach (var item in names)
                                        {
                                            Trace.WriteLine("@@@ RemovePerMachineHostRegistration key: " + item);
                                        }
                                        // DeleteSubKey throws when the key is absent. Checking
                                        // first keeps a miss in the 32-bit view from skipping the
                                        // 64-bit view through the catch. The match ignores case, as
                                        // registry key names do.
                                        if (names.Contains(keyName, StringComparer.OrdinalIgnoreCase))
                                        {
                                            Trace.WriteLine("@@@ RemovePerMachineHostRegistration remove");
                                            registryKey32.DeleteSubKey(keyName);
                                        }
									}
								}
								// The same Addins path is checked again in the 64-bit view, so a
								// registration written under either view is removed.
								RegistryKey registryKey64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).
									OpenSubKey("Software\\Microsoft\\Office\\Excel\\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree);
								if (registryKey64 != null)
								{
									Trace.WriteLine("@@@ RemovePerMachineHostRegistration registryKey64");
									if (keyName.Length > 0)
									{
                                        string[] names = registryKey64.GetSubKeyNames();
                                        foreach (var item in names)
                                        {
                                            Trace.WriteLine("@@@ RemovePerMachineHostRegistration key: " + item);
                                        }
                                        if (names.Contains(keyName, StringComparer.OrdinalIgnoreCase))
                                        {
                                            Trace.WriteLine("@@@ RemovePerMachineHostRegistration remove");
                                            registryKey64.DeleteSubKey(keyName);
                                        }
									}
								}
							}
						}
						catch
						{
						}
					}
					else if (args.Length == 1 && args[0].ToString().IndexOf(paramAddPerUserHostRegistration, StringComparison.Ordinal) == 0)
					{
						// The whole argument is traced here before parsing, unlike the two remove
						// branches.
						Trace.WriteLine("@@@ " + paramAddPerUserHostRegistration + "=" + args[0].ToString());
						try
						{
							// The key name is parsed the same way as in the per-machine branch,
							// using this prefix's length.
							string keyName = args[0].ToString().Substring(args[0].ToString().IndexOf(paramAddPerUserHostRegistration, StringComparison.Ordinal) + paramAddPerUserHostRegistration.Length, args[0].ToString().Length - paramAddPerUserHostRegistration.Length);
							Trace.WriteLine("@@@ AddPerUserHostRegistration: " + keyName);
							if (keyName.Length > 0)
							{
								// Per-user registration is written only into views where the
								// Addins key already exists; it is opened, not created.
								RegistryKey registryKey32 = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).
									OpenSubKey("Software\\Microsoft\\Office\\Excel\\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree);
								if (registryKey32 != null)
								{
									if (keyName.Length > 0)
									{
										// CreateSubKey opens the subkey if it is already present,
										// so running this twice overwrites the same values rather
										// than failing.
										RegistryKey registryKey = registryKey32.CreateSubKey(keyName);
										if (registryKey != null)
										{
											Trace.WriteLine("@@@ AddPerUserHostRegistration set values");
											registryKey.SetValue("ADXStartMode", "FIRSTSTART");
											registryKey.SetValue("CommandLineSafe", 0);
											registryKey.SetValue("Description", "Collection of tools to automate Excel tasks");
											registryKey.SetValue("FriendlyName", "Ixnenex.com Ultimate Suite for Microsoft Excel");
											// Office reads LoadBehavior 3 as "load at startup", so
											// the add-in is connected the next time the host
											// starts.
											registryKey.SetValue("LoadBehavior", 0x0000_0003);
										}
									}
								}
								// The same values are repeated in the 64-bit view; an exception in
								// the 32-bit part skips this part through the catch.
								RegistryKey registryKey64 = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64).
									OpenSubKey("Software\\Microsoft\\Office\\Excel\\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree);
								if (registryKey64 != null)
								{
									if (keyName.Length > 0)
									{
										RegistryKey registryKey = registryKey64.CreateSubKey(keyName);
										if (registryKey != null)
										{
											registryKey.SetValue("ADXStartMode", "FIRSTSTART");
											registryKey.SetValue("CommandLineSafe", 0);
											registryKey.SetValue("Description", "Collection of tools to automate Excel tasks");
											registryKey.SetValue("FriendlyName", "Ixnenex.com Ultimate Suite for Microsoft Excel");
											registryKey.SetValue("LoadBehavior", 0x0000_0003);
										}
									}
								}
							}
						}
						catch
						{
						}
					}
					else if (args.Length == 1 && args[0].ToString().IndexOf(paramRemovePerUserHostRegistration, StringComparison.Ordinal) == 0)
					{
						try
						{
							// The per-user removal mirrors the per-machine branch but works under
							// HKCU, so it usually needs no elevation.
							string keyName = args[0].ToString().Substring(args[0].ToString().IndexOf(paramRemovePerUserHostRegistration, StringComparison.Ordinal) + paramRemovePerUserHostRegistration.Length, args[0].ToString().Length - paramRemovePerUserHostRegistration.Length);
							Trace.WriteLine("@@@ RemovePerUserHostRegistration: " + keyName);
							if (keyName.Length > 0)
							{
								RegistryKey registryKey32 = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).
									OpenSubKey("Software\\Microsoft\\Office\\Excel\\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree);
								if (registryKey32 != null)
								{
									Trace.WriteLine("@@@ RemovePerUserHostRegistration registryKey32");
									if (keyName.Length > 0)
									{
										string[] names = registryKey32.GetSubKeyNames();
										foreach (var item in names)
										{
											Trace.WriteLine("@@@ RemovePerUserHostRegistration key: " + item);
										}
										if (names.Contains(keyName, StringComparer.OrdinalIgnoreCase))
										{
											Trace.WriteLine("@@@ RemovePerUserHostRegistration remove");
											registryKey32.DeleteSubKey(keyName);
										}
									}
								}
								RegistryKey registryKey64 = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64).
									OpenSubKey("Software\\Microsoft\\Office\\Excel\\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree);
								if (registryKey64 != null)
								{
									Trace.WriteLine("@@@ RemovePerUserHostRegistration registryKey64");
									if (keyName.Length > 0)
									{
										string[] names = registryKey64.GetSubKeyNames();
										foreach (var item in names)
										{
											Trace.WriteLine("@@@ RemovePerUserHostRegistration key: " + item);
										}
										if (names.Contains(keyName, StringComparer.OrdinalIgnoreCase))
										{
											Trace.WriteLine("@@@ RemovePerUserHostRegistration remove");
											registryKey64.DeleteSubKey(keyName);
										}
									}
								}
							}
						}
						catch
						{
						}
					}
					else if (args.Length >= 1)
					{
						// The generic form is: args[0] is a registry path relative to HKCU, and
						// every later argument is a folder to delete.
						Trace.WriteLine("@@@ AddInsUninstallClearReg Key=[" + args[0] + "]");
						// The key at args[0] is deleted along with any parent keys this leaves
						// empty, up to but not including Software.
						clearRegistryWithEmptySubTree(args[0]);
						if (args.Length >= 2)
						{
							// Folders are processed in argument order. A failure in one folder is
							// caught inside clearFolder, so the loop goes on to the next.
							for (int i = 1; i < args.Length; i++) clearFolder(args[i]);
						}
						// The workbook add-in is removed from Excel's Options values for every
						// known Office version, whatever the arguments were.
						RemoveXlamAddinFromRegistry("IxnenexSuiteForExcel.xlam");
					}
					else
					{
						Trace.WriteLine("@@@ AddInsUninstallClearReg");
						clearRegistry();
					}
				}
				catch
				{

				}
			}
		}

		/// <summary>
		/// Walks the Office version keys under HKCU and, for each listed version, removes Options
		/// values that reference addinFileName. Errors are traced, not thrown.
		/// </summary>
		static void RemoveXlamAddinFromRegistry(string addinFileName)
		{
			try
			{
				// The chain opens read-only keys; writes happen only on the Options key opened
				// later in FindAndDeleteXlamAddin.
				RegistryKey registryKeyMicrosoft = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Microsoft").OpenSubKey("Office");
				if (registryKeyMicrosoft != null)
				{
					string[] subkeyNames = registryKeyMicrosoft.GetSubKeyNames();
					RegistryKey registryKeyOfficeVersion = null;
					foreach (string item in subkeyNames)
					{
						// Only the four listed version names open a key. Any other subkey, such as
						// "Common", leaves registryKeyOfficeVersion null.
						switch (item)
						{
							case EXCEL_2007_RegKey:
								registryKeyOfficeVersion = registryKeyMicrosoft.OpenSubKey(EXCEL_2007_RegKey);
								break;
							case EXCEL_2010_RegKey:
								registryKeyOfficeVersion = registryKeyMicrosoft.OpenSubKey(EXCEL_2010_RegKey);
								break;
							case EXCEL_2013_RegKey:
								registryKeyOfficeVersion = registryKeyMicrosoft.OpenSubKey(EXCEL_2013_RegKey);
								break;
							case EXCEL_2016_RegKey:
								registryKeyOfficeVersion = registryKeyMicrosoft.OpenSubKey(EXCEL_2016_RegKey);
								break;
						}
						// The variable is reset to null after each use, so a following non-version
						// subkey does not process the previous version key a second time.
						if (registryKeyOfficeVersion != null)
						{
							FindAndDeleteXlamAddin(registryKeyOfficeVersion, addinFileName);
							registryKeyOfficeVersion.Close();
							registryKeyOfficeVersion = null;
						}
					}
					registryKeyMicrosoft.Close();
					registryKeyMicrosoft = null;
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLine("@@@ DeinstallXlamAddin " + exc.Message);
			}
		}
		/// <summary>
		/// Deletes every string value under &lt;version&gt;\Excel\Options whose data contains
		/// addinFileName. An empty name throws, and the caller's catch traces that.
		/// </summary>
		static void FindAndDeleteXlamAddin(RegistryKey officeVersionRegKey, string addinFileName)
		{
			if (officeVersionRegKey == null) throw new ArgumentNullException(nameof(officeVersionRegKey));
			if (addinFileName.Length == 0) throw new ArgumentNullException(nameof(addinFileName));
			try
			{
				RegistryKey registryKeyExcel = officeVersionRegKey.OpenSubKey("Excel");
				if (registryKeyExcel != null)
				{
					// Options is opened writable (true) because values are deleted from it.
					// Excel\Options missing for a version just means nothing to do.
					RegistryKey registryKeyOptions = registryKeyExcel.OpenSubKey("Options", true);
					if (registryKeyOptions != null)
					{
						// GetValueNames returns a snapshot array, so deleting values inside the
						// loop does not disturb the iteration.
						string[] valueNames = registryKeyOptions.GetValueNames();
						foreach (string item in valueNames)
						{
							object v = registryKeyOptions.GetValue(item);
							if (v is string)
							{
								// Contains is ordinal and case-sensitive, and it matches anywhere
								// in the data. A value holding a full path such as C:\x\Name.xlam
								// also matches "Name.xlam".
								if (v.ToString().Contains(addinFileName))
								{
									registryKeyOptions.DeleteValue(item);
								}
							}
						}
						registryKeyOptions.Close();
						registryKeyOptions = null;
					}
					registryKeyExcel.Close();
					registryKeyExcel = null;
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLine("@@@ FindAndDeleteXlamAddin " + exc.Message);
			}
		}
		/// <summary>
		/// Expands two placeholders, deletes the folder recursively, and then removes its parent
		/// only if that parent is now completely empty.
		/// </summary>
		static void clearFolder(string folderPath)
		{
			try
			{
				// Replace is case-sensitive, so only the exact lowercase "%appdata%" and
				// "%localappdata%" are expanded.
				folderPath = folderPath.Replace("%appdata%", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
				folderPath = folderPath.Replace("%localappdata%", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
				// A folder that does not exist is not an error; the parent check below still runs.
				if (System.IO.Directory.Exists(folderPath))
					System.IO.Directory.Delete(folderPath, true);
				try
				{
					// For "%appdata%\Vendor\Tool", this step removes "Vendor" once "Tool" is gone,
					// provided Vendor holds no other files or folders. Delete(false) refuses a
					// non-empty directory.
					System.IO.DirectoryInfo parent = System.IO.Directory.GetParent(folderPath);
					if (parent.GetFiles().Length == 0 &&
						parent.GetDirectories().Length == 0)
					{
						parent.Delete(false);
					}
				}
				catch (Exception exc)
				{
					// Parent failures are traced but do not undo the folder deletion above.
					Trace.WriteLine("clearFolder Error: " + exc.Message);
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Cleans each listed per-user settings key and the parent keys it leaves empty, one path
		/// at a time.
		/// </summary>
		static void clearRegistry()
		{
			try
			{
				Trace.WriteLine("@@@ ClearRegistry");
				var paths = new string[] {
				"Software\\Ixnenex\\UserSettings\\Ixnenex Ultimate Suite for Microsoft Excel",
				"Software\\Ixnenex\\UserSettings\\Cell Cleaner for Excel",
				"Software\\Ixnenex\\UserSettings\\Combine Rows Wizard for Excel",
				"Software\\Ixnenex\\UserSettings\\Duplicate Remover for Excel",
				"Software\\Ixnenex\\UserSettings\\ExcelFindAndReplace",
				"Software\\Ixnenex\\UserSettings\\Fuzzy Duplicate Finder for Excel",
				"Software\\Ixnenex\\UserSettings\\Measurement Units Converter",
				"Software\\Ixnenex\\UserSettings\\Merge Cells for Microsoft Excel",
				"Software\\Ixnenex\\UserSettings\\Merge Tables Wizard for Excel",
				"Software\\Ixnenex\\UserSettings\\Quick Tools for Excel",
				"Software\\Ixnenex\\UserSettings\\Random Generator for Excel",
				"Software\\Ixnenex\\UserSettings\\Random Sorter for Excel",
				"Software\\Ixnenex\\UserSettings\\Split Names for Excel",
				"Software\\Ixnenex\\UserSettings\\Comments Manager for Excel",
				"Software\\Ixnenex\\UserSettings\\Consolidate Worksheets Wizard for Excel",
				"Software\\Ixnenex\\UserSettings\\Extract Data for Excel",
				"Software\\Ixnenex\\UserSettings\\Fill Blank Cells for Excel",
				"Software\\Ixnenex\\UserSettings\\Find Broken Links for Excel",
				"Software\\Ixnenex\\UserSettings\\Select Special Cells for Excel",
				"Software\\Ixnenex\\UserSettings\\Split Table Wizard for Microsoft Excel",
				"Software\\Ixnenex\\UserSettings\\Workbook Manager",
				};

				// Each path is handled independently, and clearRegistryWithEmptySubTree swallows
				// its own errors, so one failing path does not stop the rest.
				foreach (string rpath in paths)
				{
					clearRegistryWithEmptySubTree(rpath);
				}

				var names = new string[] {
					"Software\\Microsoft\\Office\\Excel\\AddIns\\adxxlFindAndReplace.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\SplitTableExcel.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\XLCombineRows.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlCommentsManager.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\XLConsolidate.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlDataManager.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\XLDupRemover.NET.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlFillBlankCells.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlFindBrokenLinks.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlFuzzyDuplicateFinder.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlMergeCellsWizard.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\XLMergeTables.NET.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlQuickTools.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlRandomFill2011.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlRandomSortNet.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\XLRowExtractor.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlSelectSpecialCells.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\XLSplitNamesNET.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlValuesConverter.AddinModule",
					"Software\\Microsoft\\Office\\Excel\\AddIns\\xlWorkbookManager.AddinModule",
				};

				foreach (string keyName in names)
				{
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLine("@@@ ClearRegistry error: " + exc.Message);
			}
		}
		/// <summary>
		/// Deletes the whole HKCU key tree at ARegistryPath only when the key itself has no
		/// LoadBehavior value. A missing key, or any error, leaves the registry unchanged.
		/// </summary>
		static void ClearRegistry(string ARegistryPath)
		{
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'RegistryKey.DeleteSubKeyTree(String)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
			try
			{
				RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (registryKey != null)
				{
					object obj = registryKey.GetValue("LoadBehavior");
					// Delete only entries without a LoadBehavior value
					if (obj == null)
					{
						Registry.CurrentUser.DeleteSubKeyTree(ARegistryPath);
						Trace.WriteLine("@@@ DeleteSubKeyTree " + ARegistryPath);
					}
				}
			}
			catch
			{
			}
#pragma warning restore CA1416 // This call site is reachable on all platforms. 'RegistryKey.DeleteSubKeyTree(String)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
		}

		/// <summary>
		/// Deletes the HKCU key at sourceRegistryPath together with its whole subtree. It then
		/// walks up the path and deletes each parent that has become empty, stopping at the first
		/// parent that still has subkeys or values, or at "Software".
		/// </summary>
		static void clearRegistryWithEmptySubTree(string sourceRegistryPath)
		{
			try
			{
				// The path is split on the registry separator '\'. Each rebuilt prefix keeps a
				// trailing separator.
				string[] aSourceRegistryPath = sourceRegistryPath.Split('\\');
				// i runs from the deepest component to the first. For "Software\A\B" the prefixes
				// are "Software\A\B\", then "Software\A\", then "Software\".
				for (int i = aSourceRegistryPath.Length - 1; i >= 0; i--)
				{
					string ss = string.Empty;
					for (int j = 0; j <= i; j++)
					{
						ss += aSourceRegistryPath[j] + '\\';
					}
					// The walk stops on "Software\" in any letter case, so that top-level key is
					// never deleted.
					if (ss.ToUpper().CompareTo("SOFTWARE\\") == 0)
					{
						break;
					}

					// The key is opened writable only to test for existence and to read its
					// contents; the deletion itself goes through Registry.CurrentUser.
					RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ss, true);
					if (subKey != null)
					{
						// Deep element
						if (i < (aSourceRegistryPath.Length - 1))
						{
							// Has child items
							if (subKey.GetSubKeyNames().Length > 0)
							{
								Trace.WriteLine("@@@ ClearRegistry skip delete key (has subkeys): " + ss);
								break;
							}
							// Has value items
							if (subKey.GetValueNames().Length > 0)
							{
								Trace.WriteLine("@@@ ClearRegistry skip delete key (has values): " + ss);
								break;
							}
						}
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'RegistryKey.DeleteSubKeyTree(String)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
						// For the deepest element, the check above is skipped, so its whole tree
						// is deleted even if it holds subkeys and values. A parent reaches this
						// line only when empty.
						Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(ss);
#pragma warning restore CA1416 // This call site is reachable on all platforms. 'RegistryKey.DeleteSubKeyTree(String)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
						Trace.WriteLine("@@@ ClearRegistry: " + ss);
					}
					else
					{
						// A missing key does not stop the walk. If the leaf is already gone, its
						// parents are still checked and deleted when empty.
						Trace.WriteLine("@@@ ClearRegistry key is null: " + ss);
					}
				}
			}
			catch
			{
			}
		}
	}
}
