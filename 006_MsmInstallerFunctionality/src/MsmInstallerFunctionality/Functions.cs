/*
 * Helpers behind the installer's command-line actions: reading and writing an InstallerSettings
 * object as XML, deleting a directory tree while keeping listed files and folders, copying listed
 * files from a sibling "Common Assemblies" folder, and running two registration executables hidden
 * while waiting for each to finish. Program.Main calls them in a fixed order: copy, run the
 * loader, then run adxregistrator.exe when installing, and the reverse when removing. Several
 * methods build paths by appending a file name straight onto TargetPath, so callers pass a
 * directory that already ends with a backslash. Failures are never thrown to the caller: they are
 * either swallowed or shown in an error message box.
 */
namespace MsmInstallerFunctionality
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for Functions.
    /// </summary>
    internal static class Functions
    {
        /// <summary>
        /// Save settings to the xmlFile
        /// </summary>
        /// <param name="SettingsToSave"></param>
        /// <param name="XmlFileName"></param>
        internal static void SaveSettings(InstallerSettings SettingsToSave, String XmlFileName)
        {
            // A null settings object writes nothing and creates no file.
            if (SettingsToSave != null)
            {
                try
                {
                    // FileMode.Create makes a new file or truncates an existing one, and any
                    // exception from opening or serializing is swallowed, so the caller gets no
                    // sign of failure.
                    FileStream fs = new FileStream(XmlFileName, FileMode.Create);
                    if (fs != null)
                    {
                        System.Xml.Serialization.XmlSerializer xs =
                          new System.Xml.Serialization.XmlSerializer(typeof(InstallerSettings));
                        if (xs != null)
                        {
                            // XmlSerializer writes the public fields of InstallerSettings as XML
                            // elements, so the file's layout follows those four fields.
                            xs.Serialize(fs, SettingsToSave);
                            fs.Close();
                            fs = null;
                            xs = null;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Restore settings from the xmlFile
        /// </summary>
        /// <param name="XmlFileName"></param>
        /// <returns></returns>
        internal static InstallerSettings RestoreSettings(String XmlFileName)
        {
            // Starts as an empty settings object, which is replaced by the deserialized one when
            // reading succeeds.
            InstallerSettings RestoredSettings = new InstallerSettings();
            try
            {
                // FileMode.Open throws when the file is missing, and that is handled by the catch
                // below.
                FileStream fs = new FileStream(XmlFileName, FileMode.Open);
                if (fs != null)
                {
                    System.Xml.Serialization.XmlSerializer xs =
                      new System.Xml.Serialization.XmlSerializer(typeof(InstallerSettings));
                    if (xs != null)
                    {
                        RestoredSettings = (InstallerSettings)xs.Deserialize(fs);
                        fs.Close();
                        fs = null;
                        xs = null;
                    }
                }
            }
            catch
            {
                // A missing file, a denied open or XML that does not match InstallerSettings all
                // give null, and Main treats null as a reason to stop.
                return null;
            }
            return RestoredSettings;
        }

        /// <summary>
        /// Get full path of an AdxRegistrator.exe file
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <returns></returns>
        internal static String GetRegistratorFullPath(String TargetPath)
        {
            // No separator is added, so "C:\Addin\ " trims to "C:\Addin\" and gives
            // "C:\Addin\adxregistrator.exe", while "C:\Addin" would give
            // "C:\Addinadxregistrator.exe".
            return TargetPath.Trim() + "adxregistrator.exe";
        }

        /// <summary>
        /// Check if the directory is empty
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <returns></returns>
        internal static Boolean IsDirectoryEmpty(String TargetPath)
        {
            DirectoryInfo drInfo = new DirectoryInfo(TargetPath);
            // GetFileSystemInfos counts both files and subdirectories, so a folder that holds only
            // an empty subfolder is not empty. It throws if the directory does not exist.
            if (drInfo.GetFileSystemInfos().Length == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remove all files from directory
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <param name="ExceptFiles"></param>
        internal static void RemoveAllFilesFromDirectory(String TargetPath, List<String> ExceptFiles)
        {
            String fileName;
            // A directory that does not exist is a no-op rather than an error.
            if (Directory.Exists(TargetPath))
            {
                String[] directoryFiles = Directory.GetFiles(TargetPath);
                foreach (String f in directoryFiles)
                {
                    // ExceptFiles is matched against full paths from GetFiles. The
                    // "MsiInstaller.exe" check is against the file name alone. Delete failures
                    // are ignored.
                    if (ExceptFiles.Contains(f) == false && Path.GetFileName(f).CompareTo(@"MsiInstaller.exe") != 0)
                    {
                        fileName = f;
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove all files and subFolders
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <param name="ExceptDirectories"></param>
        /// <param name="ExceptFiles"></param>
        internal static void RemoveAllFilesAndFolders(String TargetPath, List<String> ExceptDirectories,
                                               List<String> ExceptFiles)
        {
            try
            {
                if (Directory.Exists(TargetPath))
                {
                    // Exclusion is an exact, case-sensitive string match against paths as
                    // GetDirectories spells them. An excluded directory keeps its whole subtree,
                    // and its ancestors survive because they never become empty.
                    if (ExceptDirectories.Contains(TargetPath) == true)
                    {
                        return;
                    }
                    // Files go first, then each subfolder is handled recursively, and only then is
                    // this directory deleted if nothing is left. A kept file or folder anywhere
                    // below therefore keeps every directory above it.
                    RemoveAllFilesFromDirectory(TargetPath, ExceptFiles);

                    String[] directoryFolders = Directory.GetDirectories(TargetPath);
                    foreach (String d in directoryFolders)
                    {
                        // Each recursive call has its own catch, so a failure in one subfolder
                        // shows its own message and the loop goes on to the next sibling.
                        RemoveAllFilesAndFolders(d, ExceptDirectories, ExceptFiles);
                        continue;
                    }
                    if (IsDirectoryEmpty(TargetPath) == true)
                    {
                        // Directory.Delete without the recursive flag only succeeds on an empty
                        // directory, which is why the emptiness check comes first.
                        Directory.Delete(TargetPath);
                    }
                }
            }
            catch
            {
                MessageBox.Show("Can't remove directories from " + TargetPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copy all neccessary file from x3264 Assemblies
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <param name="FilesToCopy"></param>
        internal static void CopyFilesFromCommonAssemblies(String TargetPath, List<String> FilesToCopy)
        {
            if (Directory.Exists(TargetPath))
            {
                // With TargetPath "C:\Root\Addin\" this builds "C:\Root\Addin\..\Common
                // Assemblies", which resolves to "C:\Root\Common Assemblies". That only works when
                // TargetPath ends with a backslash.
                String commonAssembliesDirectory = (TargetPath.Trim() + "..").Trim() + @"\Common Assemblies";
                if (Directory.Exists(commonAssembliesDirectory))
                {
                    String sourcePath;
                    foreach (String f in FilesToCopy)
                    {
                        try
                        {
                            sourcePath = Path.Combine(commonAssembliesDirectory, f);
                            String desPath = Path.Combine(TargetPath, f);
                            // A listed file missing from the source is skipped silently, and an
                            // existing copy at the destination is overwritten.
                            if (File.Exists(sourcePath))
                            {
                                File.Copy(sourcePath, desPath, true);

                            }

                        }
                        catch
                        {
                            // A failure on one file shows a message but does not stop the loop
                            // over the rest.
                            MessageBox.Show("Can't copy file name " + f + " to " + TargetPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Can't find common assemblies directory for " + TargetPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Register assembly
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <param name="AssemblyName"></param>
        /// <param name="RegisterUnregister"></param>
        internal static void RegisterAssembly(String TargetPath, String AssemblyName, Boolean RegisterUnregister)
        {
            // The presence of this HKLM key, first in the native view and then under Wow6432Node,
            // selects "/privileges=admin". If neither view has it, "/privileges=user" is passed.
            String officeKey = @"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot\Virtual";

            String registratorPath = GetRegistratorFullPath(TargetPath);
            if (File.Exists(registratorPath))
            {
                Process p = null;
                p = null;
                String registrationCommand = RegisterUnregister ? "install" : "uninstall";
                try
                {
                    p = new Process();
                    // The path is quoted so that a folder name with spaces stays one program path.
                    p.StartInfo.FileName = "\"" + registratorPath + "\"";
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    // OpenSubKey returns null when the key is absent. The key is used only as a
                    // presence test and is not kept.
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(officeKey, false) != null)
                    {
                        // For AssemblyName "X.dll" and installing, the arguments become
                        // "/install=X.dll" "/privileges=admin".
                        p.StartInfo.Arguments = "\"/" + registrationCommand + "=" + AssemblyName + "\"" +
                                                " \"/privileges=admin\"";
                    }
                    else
                    {
                        officeKey = @"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot\Virtual";
                        if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(officeKey, false) != null)
                        {
                            p.StartInfo.Arguments = "\"/" + registrationCommand + "=" + AssemblyName + "\"" +
                                                    " \"/privileges=admin\"";
                        }
                        else
                        {
                            p.StartInfo.Arguments = "\"/" + registrationCommand + "=" + AssemblyName + "\"" +
                                                        " \"/privileges=user\"";
                        }
                    }
                    p.Start();
                    // Blocks until the registrator exits, so the next step in Main runs only after
                    // registration has finished. The exit code is not checked.
                    p.WaitForExit();
                }
                catch
                {
                    MessageBox.Show("Can't register " + AssemblyName, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs whether Start succeeded or threw, releasing the Process object in both
                    // cases.
                    if (p != null)
                    {
                        p.Close();
                        p.Dispose();
                        p = null;
                    }
                }
            }
            else
            {
                // Shown when the registrator is not in TargetPath, for example after its folder
                // has already been deleted.
                MessageBox.Show("Can't find adxregistrator.exe for " + AssemblyName, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Register IxneNexLoader
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <param name="RegisterUnregister"></param>
        internal static void RegisterIxneNexLoader(String TargetPath, Boolean RegisterUnregister)
        {
            // As with adxregistrator.exe, the name is appended directly, so TargetPath must end
            // with a backslash.
            String sandCastleManagerPath = TargetPath.Trim() + "IxnenexLoader.exe";
            if (File.Exists(sandCastleManagerPath))
            {
                Process p = null;
                p = null;
                // Gives the single argument "/REGSERVER" when registering and "/UNREGSERVER" when
                // unregistering.
                String registrationCommand = RegisterUnregister ? "REGSERVER" : "UNREGSERVER";
                try
                {
                    p = new Process();
                    p.StartInfo.FileName = "\"" + sandCastleManagerPath + "\"";
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p.StartInfo.Arguments = "\"/" + registrationCommand + "\"";
                    p.Start();
                    // Waits for the loader to exit, so Main's later registration or deletion does
                    // not overlap with it.
                    p.WaitForExit();
                }
                catch
                {
                    MessageBox.Show("Can't register " + sandCastleManagerPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (p != null)
                    {
                        p.Close();
                        p.Dispose();
                        p = null;
                    }
                }
            }
            else
            {
                // Shown when IxnenexLoader.exe is not found in TargetPath.
                MessageBox.Show("Can't find abloader for " + TargetPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
