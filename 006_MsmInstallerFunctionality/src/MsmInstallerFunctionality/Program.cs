/*
 * Command-line entry point that chooses its action by argument count. One argument deletes the
 * "Common Assemblies" folder under that path. Six arguments install, modify or uninstall an
 * add-in, using settings read from XML and the Functions helpers. Two or three arguments write a
 * user name and key into the Property table of the first .msi in a folder, through Windows
 * Installer export, edit, import and commit. Any other count shows an error, and failures are
 * reported through message boxes or trace output instead of an exit code.
 */
namespace MsmInstallerFunctionality
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using WindowsInstaller;

    internal static class Program
    {
        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                // Only 1, 2, 3 or 6 arguments are accepted.
                if (args.Length != 6 && args.Length != 1 && args.Length != 3 && args.Length != 2)
                {
                    MessageBox.Show("Unknown arguments", "Add-ins Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                foreach (string debugString in args)
                {
                    // With three arguments the third is the registration key, and it is traced as
                    // "***". The match is by value, so any argument equal to it is masked too.
                    Trace.WriteLine("@@@  MsmInstaller: " + (args.Length == 3 && debugString == args[2] ? "***" : debugString));
                }

                if (args.Length == 1)
                {
                    // "C:\Root " becomes "C:\Root\Common Assemblies". The exclusion lists are
                    // empty, so the whole tree is removed.
                    Functions.RemoveAllFilesAndFolders(args[0].Trim() + "\\Common Assemblies", new List<string>(),
                                                       new List<string>());
                    return;
                }
            }
            catch (Exception e)
            {
                // An exception here is only shown, and the program then exits.
                MessageBox.Show("!!! " + e.Message);
                return;
            }

            // Only the six-argument form reaches this point with actionUISequence true, since one
            // argument has already returned and other counts were rejected.
            var actionUISequence = true;
            if (args.Length == 3 || args.Length == 2)
            {
                actionUISequence = false;
            }

            if (actionUISequence)
            {
                // args[0] equal to 1 selects Install, otherwise Uninstall. args[1] equal to "1"
                // then overrides either choice, so "0 1 ..." gives Modify.
                var action = InstallerAction.Uninstall;

                if (Convert.ToInt32(args[0]) == 1)
                {
                    action = InstallerAction.Install;
                }

                if (args[1] == "1")
                {
                    action = InstallerAction.Modify;
                }

                var remove = false;

                // args[2] equal to "1" reverses each action below: Install or Modify then
                // unregisters and deletes, while Uninstall copies and registers again.
                if (args[2] == "1")
                {
                    remove = true;
                }

                var targetPath = args[3].Trim();
                var assemblyName = args[4].Trim();
                var assemblyConfigFileLocationTemp = args[5].Trim();
                var dInfo = new DirectoryInfo(targetPath);
                // With targetPath "C:\Prog\MyAddin" and args[5] "D:\Cfg\", this gives
                // "D:\Cfg\MyAddin\". The trailing backslash is what Functions needs when it
                // appends file names, and args[5] must already end with one.
                var assemblyConfigFileLocation = assemblyConfigFileLocationTemp + dInfo.Name + @"\";

                var fileName = assemblyConfigFileLocation + assemblyName;
                // The settings file is named by args[4] inside that folder. If it is missing or
                // unreadable, the program exits without a message.
                var settingsToSave = Functions.RestoreSettings(fileName);
                if (settingsToSave == null)
                {
                    return;
                }

                if (action == InstallerAction.Install || action == InstallerAction.Modify)
                {
                    if (remove == false)
                    {
                        // Common assemblies are copied before the two registration tools run, so
                        // the files they register are already in place.
                        Functions.CopyFilesFromCommonAssemblies(assemblyConfigFileLocation, settingsToSave.CommonAssemblies);
                        Functions.RegisterIxneNexLoader(assemblyConfigFileLocation, true);
                        Functions.RegisterAssembly(assemblyConfigFileLocation, settingsToSave.AddinAssemblyName, true);
                    }
                    else
                    {
                        // Both tools run before deletion because they are launched from the folder
                        // that is about to be removed.
                        Functions.RegisterIxneNexLoader(assemblyConfigFileLocation, false);
                        Functions.RegisterAssembly(assemblyConfigFileLocation, settingsToSave.AddinAssemblyName, false);
                        Functions.RemoveAllFilesAndFolders(assemblyConfigFileLocation, settingsToSave.ExceptDirectories,
                                                           settingsToSave.ExceptFiles);
                    }
                }
                else
                {
                    if (remove == false)
                    {
                        Functions.RegisterIxneNexLoader(assemblyConfigFileLocation, false);
                        Functions.RegisterAssembly(assemblyConfigFileLocation, settingsToSave.AddinAssemblyName, false);
                        Functions.RemoveAllFilesAndFolders(assemblyConfigFileLocation, settingsToSave.ExceptDirectories,
                                                           settingsToSave.ExceptFiles);

                        // These are the current user's Start menu and Programs folders.
                        string startMenusDir = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                        string startProgramsDir = Environment.GetFolderPath(Environment.SpecialFolder.Programs);

                        // An empty Start menu path skips the shortcut cleanup.
                        if (startMenusDir.Equals(string.Empty))
                        {
                            return;
                        }

                        var dInfo2 = new DirectoryInfo(targetPath);
                        // The shortcut folders are named after the last segment of targetPath
                        // under a fixed subfolder, and both are removed entirely.
                        string menusFolder = startMenusDir.Trim() + "\\Add-in Express\\" + dInfo2.Name;
                        string programsMenuFolder = startProgramsDir.Trim() + "\\Add-in Express\\" + dInfo2.Name;
                        Functions.RemoveAllFilesAndFolders(menusFolder, new List<string>(), new List<string>());
                        Functions.RemoveAllFilesAndFolders(programsMenuFolder, new List<string>(), new List<string>());
                    }
                    else
                    {
                        Functions.CopyFilesFromCommonAssemblies(assemblyConfigFileLocation, settingsToSave.CommonAssemblies);
                        Functions.RegisterIxneNexLoader(assemblyConfigFileLocation, true);
                        Functions.RegisterAssembly(assemblyConfigFileLocation, settingsToSave.AddinAssemblyName, true);
                    }
                }
            }
            else
            {
                if (args.Length == 3 || args.Length == 2)
                {
                    string targetDir = string.Empty;
                    string userName = args[1].Trim();
                    // With two arguments the registration key stays empty.
                    string registrationKey = args.Length > 2 ? args[2].Trim() : string.Empty;
                    // An empty args[0] leaves targetDir empty, Directory.Exists then returns
                    // false, and the error message below is shown.
                    if (args[0] != null && args[0] != string.Empty)
                    {
                        targetDir = args[0].Trim();
                    }

                    if (args[1] != null && args[1] != string.Empty)
                    {
                        userName = args[1].Trim();
                    }

                    if (args.Length > 2 && args[2] != null && args[2] != string.Empty)
                    {
                        registrationKey = args[2].Trim();
                    }

                    if (Directory.Exists(targetDir))
                    {
                        string targetMsiFile = string.Empty;
                        foreach (string file in Directory.GetFiles(targetDir))
                        {
                            // Takes the first match in the order GetFiles returns. The EndsWith
                            // test is case-sensitive, so a name ending in ".MSI" is not matched.
                            if (file.EndsWith(".msi"))
                            {
                                targetMsiFile = file;
                                break;
                            }
                        }

                        // A folder with no .msi file ends the program without a message.
                        if (targetMsiFile != null && targetMsiFile != string.Empty)
                        {
                            Trace.WriteLine("@@@  MsmInstaller TargetMsiFile: " + targetMsiFile);

                            IntPtr dbhandle = IntPtr.Zero;

                            dbhandle = IntPtr.Zero;

                            MsiError error;
                            // In Transact mode, changes reach the file only through
                            // MsiDatabaseCommit. Closing the handle without committing discards
                            // them.
                            if ((error = MsiInterop.MsiOpenDatabase(targetMsiFile, MsiDbPersistMode.Transact, out dbhandle)) == MsiError.Success)
                            {
                                // Writes the Property table into targetDir as PropertyTable.idt,
                                // which is the text file PatchUtils edits.
                                if ((error = MsiInterop.MsiDatabaseExport(dbhandle, "Property", targetDir, "PropertyTable.idt")) == MsiError.Success)
                                {
                                    PatchUtils.EditPathFile(Path.Combine(targetDir, "PropertyTable.idt"), userName, registrationKey);
                                    // Reads the edited file back into the open database.
                                    MsiError resI = MsiInterop.MsiDatabaseImport(dbhandle, targetDir, "PropertyTable.idt");
                                    Trace.WriteLine("@@@  MsmInstaller msierror: " + resI);

                                    // The temporary file is removed before the import result is
                                    // checked, so it is cleaned up whether or not the import
                                    // succeeded.
                                    if (File.Exists(Path.Combine(targetDir, "PropertyTable.idt")))
                                    {
                                        Trace.WriteLine("@@@  MsmInstaller Exists PropertyTable.idt");
                                        try
                                        {
                                            File.Delete(Path.Combine(targetDir, "PropertyTable.idt"));
                                        }
                                        catch
                                        {
                                            MessageBox.Show("ERROR: Can't remove temporary files");
                                        }
                                    }

                                    if (resI != MsiError.Success)
                                    {
                                        MessageBox.Show("ERROR: " + resI.ToString());

                                        return;
                                    }
                                    // The commit makes the imported rows part of the .msi file on
                                    // disk.
                                    resI = MsiInterop.MsiDatabaseCommit(dbhandle);
                                    if (resI != MsiError.Success)
                                    {
                                        MessageBox.Show("ERROR: " + resI.ToString());

                                        return;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("ERROR: Export error to PropertyTable");

                                    return;
                                }

                                // Reached only after a successful export, import and commit.
                                MsiInterop.MsiCloseHandle(dbhandle);
                                Trace.WriteLine("@@@  MsmInstaller MsiCloseHandle");
                            }
                            else
                            {
                                Trace.WriteLine("@@@  MsmInstaller could not open database: " + targetMsiFile);

                                return;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("ERORR: Target path doesn't Exists", "Add-ins Installer", MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                    }
                }

                return;
            }
        }
    }

    /// <summary>
    /// Settings shape read by RestoreSettings and written by SaveSettings: each public field maps
    /// to an XML element of the same name. The fields start empty, so elements missing from the
    /// file leave an empty name or empty lists rather than null.
    /// </summary>
    [System.Serializable()]
    public class InstallerSettings
    {
        public System.String AddinAssemblyName = "";
        public System.Collections.Generic.List<String> ExceptDirectories = new System.Collections.Generic.List<String>();
        public System.Collections.Generic.List<String> ExceptFiles = new System.Collections.Generic.List<String>();
        public System.Collections.Generic.List<String> CommonAssemblies = new System.Collections.Generic.List<String>();
    }
}
