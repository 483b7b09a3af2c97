/*
 * Helpers that act on an installed add-in folder: they load and save XML settings, copy files from
 * a sibling "Common Assemblies" folder, run registration executables hidden and wait for them, and
 * delete a folder tree while keeping listed paths. Failures are swallowed or shown in message
 * boxes instead of thrown, so callers always carry on with their next step. The path helpers
 * append names straight onto TargetPath, so it must already end with a backslash.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Win32;
using WindowsInstaller;

namespace MsmInstallerFunctionality
{
    static class Functions
    {
        /// <summary>
        /// Writes the settings as XML and replaces any existing file, because FileMode.Create is
        /// used. A null settings object writes nothing, and any I/O or serialization error is
        /// swallowed, so the caller cannot tell that saving failed.
        /// </summary>
        internal static void SaveSettings(InstallerSettings SettingsToSave, string XmlFileName)
        {
            if (SettingsToSave != null)
            {
                try
                {
                    FileStream subStream = new FileStream(XmlFileName, FileMode.Create);
                    if (subStream != null)
                    {
                        XmlSerializer s = new XmlSerializer(typeof(InstallerSettings));
                        if (s != null)
                        {
                            s.Serialize(subStream, SettingsToSave);
                            subStream.Close();
                            subStream = null;
                            s = null;
                        }
                    }
                }
                catch
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Reads back settings in the format SaveSettings writes. Any failure, such as a missing
        /// file or XML that does not match InstallerSettings, returns null instead of throwing;
        /// Main treats null as a reason to stop.
        /// </summary>
        internal static InstallerSettings RestoreSettings(string XmlFileName)
        {
            InstallerSettings LoadedSettings = new InstallerSettings();
            try
            {
                FileStream subReadStream = new FileStream(XmlFileName, FileMode.Open);
                if (subReadStream != null)
                {
                    XmlSerializer s = new XmlSerializer(typeof(InstallerSettings));
                    if (s != null)
                    {
                        LoadedSettings = (InstallerSettings)s.Deserialize(subReadStream);
                        subReadStream.Close();
                        subReadStream = null;
                        s = null;
                    }
                }
            }
            catch
            {
                return null;
            }
            return LoadedSettings;
        }

        internal static string GetRegistratorFullPath(string TargetPath)
        {
            // The name is appended with no separator: "D:\Apps\MyAddin\" gives
            // "D:\Apps\MyAddin\adxregistrator.exe", but "D:\Apps\MyAddin" would give
            // "D:\Apps\MyAddinadxregistrator.exe".
            return TargetPath.Trim() + "adxregistrator.exe";
        }

        internal static bool IsDirectoryEmpty(string TargetPath)
        {
            DirectoryInfo dirInf = new DirectoryInfo(TargetPath);
            // The count covers both files and subfolders, so a folder holding only an empty
            // subfolder is not empty.
            if (dirInf.GetFileSystemInfos().Length == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only files directly in TargetPath are deleted. ExceptFiles entries are matched by exact
        /// string against the full paths that Directory.GetFiles returns.
        /// </summary>
        internal static void RemoveAllFilesFromDirectory(string TargetPath, List<string> ExceptFiles)
        {
            if (Directory.Exists(TargetPath))
            {
                string[] FileList = Directory.GetFiles(TargetPath);
                foreach (string FileName in FileList)
                {
                    // MsiInstaller.exe is kept in every folder, whatever ExceptFiles holds, and it
                    // is matched by file name only.
                    if (!ExceptFiles.Contains(FileName) && Path.GetFileName(FileName).CompareTo("MsiInstaller.exe") != 0)
                    {
                        try
                        {
                            // A file that cannot be deleted is skipped without notice, and it then
                            // keeps its folder from being removed.
                            File.Delete(FileName);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removal is depth-first: files go first, then each subfolder recursively, and the folder
        /// is deleted only once it is empty. Any kept file therefore keeps all its ancestors;
        /// keeping "D:\A\b\x.dll" leaves both D:\A\b and D:\A in place.
        /// </summary>
        internal static void RemoveAllFilesAndFolders(string TargetPath, List<string> ExceptDirectories, List<string> ExceptFiles)
        {
            try
            {
                if (Directory.Exists(TargetPath))
                {
                    // An excluded directory is matched by exact path string and is skipped
                    // together with everything beneath it.
                    if (ExceptDirectories.Contains(TargetPath))
                        return;
                    RemoveAllFilesFromDirectory(TargetPath, ExceptFiles);
                    string[] DirList = Directory.GetDirectories(TargetPath);
                    foreach (string DirPath in DirList)
                    {
                        RemoveAllFilesAndFolders(DirPath, ExceptDirectories, ExceptFiles);
                    }
                    if (IsDirectoryEmpty(TargetPath))
                    {
                        Directory.Delete(TargetPath);
                    }
                }
            }
            catch
            {
                // Each recursive call has its own catch, so an error in one subfolder shows a
                // message while the parent's loop goes on with the remaining subfolders.
                MessageBox.Show("Can't remove directories from " + TargetPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        internal static void CopyFilesFromCommonAssemblies(string TargetPath, List<string> FilesToCopy)
        {
            if (Directory.Exists(TargetPath))
            {
                // With TargetPath "D:\Apps\MyAddin\" this builds "D:\Apps\MyAddin\..\Common
                // Assemblies", which is the sibling folder D:\Apps\Common Assemblies.
                string CommonAssemblies = TargetPath.Trim() + "..";
                CommonAssemblies = CommonAssemblies.Trim() + "\\Common Assemblies";
                if (Directory.Exists(CommonAssemblies))
                {
                    foreach (string FileName in FilesToCopy)
                    {
                        try
                        {
                            string FilePathSource = Path.Combine(CommonAssemblies, FileName);
                            string FilePathDestination = Path.Combine(TargetPath, FileName);
                            // A listed name that is missing from the source folder is skipped
                            // silently. An existing copy in TargetPath is overwritten.
                            if (File.Exists(FilePathSource))
                                File.Copy(FilePathSource, FilePathDestination, true);
                        }
                        catch
                        {
                            MessageBox.Show("Can't copy file name " + FileName + " to " + TargetPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Runs adxregistrator.exe from TargetPath in a hidden window, passing "/install=" or
        /// "/uninstall=" with the assembly name, and blocks until the process exits.
        /// </summary>
        internal static void RegisterAssembly(string TargetPath, string AssemblyName, bool RegisterUnregister)
        {
            RegistryKey OfficeIndicator = null;
            String branch1 = "SOFTWARE\\Microsoft\\Office\\14.0\\Common\\InstallRoot\\Virtual";
            String branch2 = "SOFTWARE\\Wow6432Node\\Microsoft\\Office\\14.0\\Common\\InstallRoot\\Virtual";
            string RegistratorFullPath = GetRegistratorFullPath(TargetPath);
            if (File.Exists(RegistratorFullPath))
            {
                Process registratorProcess = null;
                registratorProcess = null;
                string RegistrationMode = RegisterUnregister ? "install" : "uninstall";
                try
                {
                    registratorProcess = new Process();
                    registratorProcess.StartInfo.FileName = "\"" + RegistratorFullPath + "\"";
                    registratorProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // If either registry key exists under HKLM, directly or under Wow6432Node, the
                    // registrator gets "/privileges=admin"; otherwise it gets "/privileges=user".
                    // For example, unregistering "Addin.dll" with neither key present passes
                    // "/uninstall=Addin.dll" "/privileges=user", each part quoted.
                    OfficeIndicator = Registry.LocalMachine.OpenSubKey(branch1, false);
                    if (OfficeIndicator != null)
                        registratorProcess.StartInfo.Arguments = "\"/" + RegistrationMode + "=" + AssemblyName + "\" \"/privileges=admin\"";
                    else
                    {
                        OfficeIndicator = Registry.LocalMachine.OpenSubKey(branch2, false);
                        if (OfficeIndicator != null)
                            registratorProcess.StartInfo.Arguments = "\"/" + RegistrationMode + "=" + AssemblyName + "\" \"/privileges=admin\"";
                        else
                            registratorProcess.StartInfo.Arguments = "\"/" + RegistrationMode + "=" + AssemblyName + "\" \"/privileges=user\"";
                    }
                    registratorProcess.Start();
                    // Waiting keeps the steps in Main in sequence, so files are not deleted while
                    // the tool is still running.
                    registratorProcess.WaitForExit();
                }
                catch
                {
                    MessageBox.Show("Can't register " + AssemblyName, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (registratorProcess != null)
                    {
                        registratorProcess.Close();
                        registratorProcess.Dispose();
                        registratorProcess = null;
                    }
                }
            }
            else
            {
                MessageBox.Show("Can't find adxregistrator.exe for " + AssemblyName, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }


        /// <summary>
        /// Runs IxnenexLoader.exe from TargetPath with /REGSERVER or /UNREGSERVER and waits for it
        /// to exit.
        /// </summary>
        internal static void RegisterIxneNexLoader(string TargetPath, bool RegisterUnregister)
        {
            // This follows the same concatenation rule as GetRegistratorFullPath, so TargetPath
            // must already end with a backslash.
            string AbLoaderFullPath = TargetPath.Trim() + "IxnenexLoader.exe";
            if (System.IO.File.Exists(AbLoaderFullPath))
            {
                Process registratorProcess = null;
                registratorProcess = null;
                string RegistrationMode = RegisterUnregister ? "REGSERVER" : "UNREGSERVER";
                try
                {
                    registratorProcess = new Process();
                    registratorProcess.StartInfo.FileName = "\"" + AbLoaderFullPath + "\"";
                    registratorProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    registratorProcess.StartInfo.Arguments = "\"/" + RegistrationMode + "\"";
                    registratorProcess.Start();
                    registratorProcess.WaitForExit();
                }
                catch
                {
                    MessageBox.Show("Can't register " + AbLoaderFullPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (registratorProcess != null)
                    {
                        registratorProcess.Close();
                        registratorProcess.Dispose();
                        registratorProcess = null;
                    }
                }
            }
            else
            {
                MessageBox.Show("Can't find abloader for " + TargetPath, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


    }
}
