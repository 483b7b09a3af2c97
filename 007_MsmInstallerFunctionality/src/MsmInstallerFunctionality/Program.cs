/*
 * Command-line entry point in which the number of arguments selects the job. One argument deletes
 * the "Common Assemblies" folder under that path. Two or three arguments write a registration name
 * and key into the Property table of the first .msi in a folder, through export, edit, import and
 * commit. Six arguments load settings from the installed add-in folder, then register the add-in
 * or unregister it and remove its files, depending on the action and the admin flag.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using WindowsInstaller;

namespace MsmInstallerFunctionality
{
    static class Program
    {
        [System.STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Only 1, 2, 3 or 6 arguments are accepted. Any other count shows an error and
                // exits.
                if (args.Length != 6 && args.Length != 1 && args.Length != 3 && args.Length != 2)
                {
                    MessageBox.Show("Unknown arguments", "Add-ins Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                foreach (String s in args)
                {
                    // From 006: with three arguments the registration key is traced as "***".
                    Trace.WriteLine("@@@  MsmInstaller: " + (args.Length == 3 && s == args[2] ? "***" : s));
                }
                // One argument: the "Common Assemblies" subfolder under that path is removed
                // recursively with nothing excepted.
                if (args.Length == 1)
                {
                    Functions.RemoveAllFilesAndFolders(args[0].Trim() + @"\Common Assemblies", new List<string>(), new List<string>());
                    return;
                }
            }
            catch (Exception e)
            {
                // Errors in argument checking are reported and stop execution; the branches
                // below do not run.
                MessageBox.Show("!!! " + e.Message);
                return;
            }
            // Two or three arguments: the folder holding the .msi, the registration name, and an
            // optional key that is empty when only two arguments are given.
            if (args.Length == 3 || args.Length == 2)
            {
                String DbName = "";
                String AssName = args[1].Trim();
                String PubId = args.Length > 2 ? args[2].Trim() : "";
                // An empty first argument leaves DbName empty, so the Directory.Exists check fails
                // and the error box below is shown.
                if (args[0] != null && args[0] != String.Empty) DbName = args[0].Trim();
                if (args[1] != null && args[1] != String.Empty) AssName = args[1].Trim();
                if (args.Length > 2 && args[2] != null && args[2] != String.Empty) PubId = args[2].Trim();

                if (System.IO.Directory.Exists(DbName) == true)
                {
                        String PatchName = String.Empty;
                        String[] Files = System.IO.Directory.GetFiles(DbName);
                        // Only the first file whose path ends in ".msi" is patched. If no file
                        // matches, PatchName stays empty and the program ends without a message.
                        foreach (String i in Files)
                        {
                            if (i.EndsWith(".msi"))
                            {
                                PatchName = i;
                                break;
                            }
                        }
                        if (PatchName != null && PatchName != String.Empty)
                        {
                            Trace.WriteLine("@@@  MsmInstaller TargetMsiFile: " + PatchName);
                            IntPtr h = System.IntPtr.Zero;
                            h = System.IntPtr.Zero;


                            // The database opens in transacted mode, so the imported table reaches
                            // the file only through MsiDatabaseCommit below.
                            if (MsiInterop.MsiOpenDatabase(PatchName, MsiDbPersistMode.Transact, out h) == MsiError.NoError)
                            {


                                // The Property table is exported as PropertyTable.idt into the
                                // same folder, so it can be edited as text and imported back.
                                if (MsiInterop.MsiDatabaseExport(h, "Property", DbName, "PropertyTable.idt") == MsiError.NoError)
                                {
                                    PatchUtils.EditPathFile(System.IO.Path.Combine(DbName, "PropertyTable.idt"), AssName, PubId);


                                    // The import replaces the Property table in the open database
                                    // with the contents of the edited file.
                                    MsiError msierror = MsiInterop.MsiDatabaseImport(h, DbName, "PropertyTable.idt");

                                    Trace.WriteLine("@@@  MsmInstaller msierror: " + msierror);

                                    // The temporary .idt file is removed before the import result
                                    // is checked, so it is cleaned up on failure as well.
                                    if (File.Exists(System.IO.Path.Combine(DbName, "PropertyTable.idt")))
                                    {
                                        Trace.WriteLine("@@@  MsmInstaller Exists PropertyTable.idt");
                                        try
                                        {
                                            File.Delete(System.IO.Path.Combine(DbName, "PropertyTable.idt"));
                                        }
                                        catch
                                        {
                                            MessageBox.Show("ERROR: Can't remove temporary files");
                                        }
                                    }



                                    if (msierror != MsiError.NoError)
                                    {
                                        MessageBox.Show("ERROR: " + msierror.ToString());
                                        return;
                                    }

                                    msierror = MsiInterop.MsiDatabaseCommit(h);
                                    if (msierror != MsiError.NoError)
                                    {
                                        MessageBox.Show("ERROR: " + msierror.ToString());
                                        return;
                                    }


                                }
                                else
                                {
                                    MessageBox.Show("ERROR: Export error to PropertyTable");
                                    return;
                                }

                                MsiInterop.MsiCloseHandle(h);
                                Trace.WriteLine("@@@  MsmInstaller MsiCloseHandle");
                            }
                            else
                            {
                                Trace.WriteLine("@@@  MsmInstaller could not open database: " + PatchName);
                            }
                        }
                }
                else
                {
                    MessageBox.Show("ERORR: Target path doesn't Exists", "Add-ins Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return;
            }
            // install action - 1, u - 0
            InstallerAction InstallAction = InstallerAction.Uninstall;
            // With six arguments, args[0] "1" means install and any other number means uninstall;
            // args[1] "1" then overrides either to Modify.
            if (Convert.ToInt32(args[0]) == 1)
                InstallAction = InstallerAction.Install;
            //modify action 1, u - 0
            if (args[1] == "1")
                InstallAction = InstallerAction.Modify;
            // 1 - admin, 0 - non admin
            Boolean AdminPrivileges = false;
            if (args[2] == "1") // admin privilieges
                AdminPrivileges = true;
            // original path of the add-in directory
            string OriginalPath = args[3].Trim();
            // name of the settings file
            string ConfigFile = args[4].Trim();
            string NativeTargetDirectory = args[5].Trim();
            string TargetDirectory = OriginalPath;
            DirectoryInfo dirInf = new DirectoryInfo(TargetDirectory);
            // NativeTargetDirectory plus the last segment of OriginalPath gives the installed
            // folder. OriginalPath "C:\Src\MyAddin" with "D:\Apps\" gives "D:\Apps\MyAddin\". The
            // trailing backslash added here is what the Functions helpers rely on.
            TargetDirectory = NativeTargetDirectory + dirInf.Name + "\\";
            string ConfigFullPath = TargetDirectory + ConfigFile;
            InstallerSettings LoadedSettings = null;
            LoadedSettings = Functions.RestoreSettings(ConfigFullPath);
            // Missing or unreadable settings end the run silently, with no registration and no
            // removal.
            if (LoadedSettings == null) return;
            // The admin flag swaps the work. For install or modify, a non-admin run copies the
            // shared files and registers, while an admin run unregisters and deletes. For
            // uninstall the two are reversed, and only the non-admin uninstall also clears the
            // Start Menu folders.
            if (InstallAction == InstallerAction.Install || InstallAction == InstallerAction.Modify)
            {
                if (!AdminPrivileges)
                {
                    // The shared assemblies are copied before registration so they are already
                    // present when the registrator runs.
                    Functions.CopyFilesFromCommonAssemblies(TargetDirectory, LoadedSettings.CommonAssemblies);
                    Functions.RegisterIxneNexLoader(TargetDirectory, true);
                    Functions.RegisterAssembly(TargetDirectory, LoadedSettings.AddinAssemblyName, true);
                }
                else
                {
                    // Unregistering runs before deletion because both executables live in
                    // TargetDirectory and would be gone afterwards.
                    Functions.RegisterIxneNexLoader(TargetDirectory, false);
                    Functions.RegisterAssembly(TargetDirectory, LoadedSettings.AddinAssemblyName, false);
                    Functions.RemoveAllFilesAndFolders(TargetDirectory, LoadedSettings.ExceptDirectories, LoadedSettings.ExceptFiles);
                }
            }
            else
            {
                if (!AdminPrivileges)
                {
                    Functions.RegisterIxneNexLoader(TargetDirectory, false);
                    Functions.RegisterAssembly(TargetDirectory, LoadedSettings.AddinAssemblyName, false);
                    Functions.RemoveAllFilesAndFolders(TargetDirectory, LoadedSettings.ExceptDirectories, LoadedSettings.ExceptFiles);
                    string AbleStartMenuPath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                    string AbleProgramsPath = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
                    if(AbleStartMenuPath != null && AbleStartMenuPath != String.Empty)
                    {
                        DirectoryInfo d = new DirectoryInfo(OriginalPath);
                        // The shortcut folders are found by the last segment of OriginalPath under
                        // a fixed subfolder of the Start Menu and Programs folders, and they are
                        // removed with no exceptions.
                        string TargetProgramData = AbleStartMenuPath.Trim() + "\\Add-in Express\\" + d.Name;
                        string TargetPrograms = AbleProgramsPath.Trim() + "\\Add-in Express\\" + d.Name;
                        Functions.RemoveAllFilesAndFolders(TargetProgramData, new List<string>(), new List<string>());
                        Functions.RemoveAllFilesAndFolders(TargetPrograms, new List<string>(), new List<string>());
                    }
                }
                else
                {
                    Functions.CopyFilesFromCommonAssemblies(TargetDirectory, LoadedSettings.CommonAssemblies);
                    Functions.RegisterIxneNexLoader(TargetDirectory, true);
                    Functions.RegisterAssembly(TargetDirectory, LoadedSettings.AddinAssemblyName, true);
                }
            }
        }
    }
}
