/*
 * Checks for and starts MSI-based updates through the running add-in module returned by
 * ADXAddinModule.CurrentInstance, and tells that module's updater whether automatic updates are
 * on. IsUpdateAvailable and StartUpdate both ask CheckForMSIUpdates with the current assembly
 * version, and treat a non-empty returned URL as "a newer version exists". StartUpdate then picks
 * a manual MSI launch or the module's automatic update, depending on network deployment and the
 * caller's flag. The public static fields ProductUpdatesUrl, TempPath, ManualUpdateStarted and
 * NewVersionAvailable are shared state that callers can read or preset. DeletePriorDownloader
 * fills TempPath, which StartUpdate then reuses.
 */
using System;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Net.Cache;
using System.Reflection;
using System.Net;

namespace _TalraRen
{
    public static class Updater
    {
        /// <summary>
        /// Set to true just before either launch call in StartUpdate, and never reset to false
        /// here.
        /// </summary>
        public static bool ManualUpdateStarted = false;
        /// <summary>
        /// Set only by IsUpdateAvailable on a positive check. A later failed or negative check
        /// leaves it true.
        /// </summary>
        public static bool NewVersionAvailable = false;

        /// <summary>
        /// WM_USER is the Windows base for private message IDs (0x400 = 1024), so
        /// MSG_UPDATE_AVAILABLE_UPDATER is 1024 + 215 = 1239.
        /// </summary>
        public const int WM_USER = 0x400;
        public const int MSG_UPDATE_AVAILABLE_UPDATER = WM_USER + 215;
        public const int MSG_NEWVERSION_AVAILABLE_DOWNLOADER = WM_USER + 218;
        public const int MSG_REMOVE_UPDATE_BUTTON = WM_USER + 217;

        static string downloaderFile = "excel-ultimate-suite-loader.exe";

        /// <summary>
        /// Read again on every access rather than cached, so each call works with whatever module
        /// instance is current at that moment.
        /// </summary>
        public static ADXAddinModule CurrentModule
        {
            get { return ADXAddinModule.CurrentInstance; }
        }

        /// <summary>
        /// When left empty, every update check falls back to the URL in the localized strings
        /// resource.
        /// </summary>
        public static string ProductUpdatesUrl = string.Empty;
        public static string TempPath = string.Empty;

        public static string downloaderTempPath
        {
            get
            {
                string tempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp");
                if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);
                return Path.Combine(tempPath, Localization.strings.ProductDownloaderFileName);
            }
        }

        static String getCurrentVersion()
        {
            Version ver = CurrentModule.GetType().Assembly.GetName().Version;

            String major = ver.Major.ToString();
            String x = String.Format("{0}.{1}.{2}.{3}", major.Substring(major.Length - 2), ver.Minor.ToString(), ver.Build.ToString(), ver.Revision.ToString());
            return x;
        }

        /// <summary>
        /// Any exception from version lookup or the check is swallowed, so startup continues even
        /// without a connection or module.
        /// </summary>
        public static void Init()
        {
            try
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Updater.Init");
                checkForUpdatesAsync(getCurrentVersion());
            }
            catch (System.Exception )
            {
                // probably no connection exist
            }

        }

        /// <summary>
        /// Returns true only when DownloadFile completes. Any exception yields false, and a
        /// partially written file may remain.
        /// </summary>
        static bool downloadFile(string url, string destFile)
        {
            // Deletes a stale copy first. A failed delete is ignored, and DownloadFile then
            // attempts to overwrite it.
            if (File.Exists(destFile))
            {
                try { File.Delete(destFile); }
                catch (System.Exception) { }
            }

            WebClient client = null;
            try
            {

                client = new WebClient();
                // NoCacheNoStore makes the request bypass local caches, so a cached older
                // installer is never reused.
                client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                client.DownloadFile(url, destFile);
                return true;
            }
            catch (System.Exception ) { }
            finally
            {
                if (client != null)
                    client.Dispose();
                client = null;
            }
            return false;
        }

        static void startDownloader(string currentVersion)
        {
            Thread t = new Thread(() =>
            {
                try
                {
                    if (!File.Exists(downloaderTempPath))
                    {
                        ADXClickTwiceVersionInfo newVersionInfo;
                        string updateUrl = CurrentModule.CheckForMSIUpdates(Localization.strings.ProductUpdatesUrl, currentVersion, "0", out newVersionInfo);
                        if (!String.IsNullOrEmpty(updateUrl))
                            downloadFile(updateUrl, downloaderTempPath);
                    }

                    if (File.Exists(downloaderTempPath))
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo(downloaderTempPath);
                        startInfo.WindowStyle = ProcessWindowStyle.Normal;
                        Process process = Process.Start(startInfo);
                        process.WaitForInputIdle();
                    }

                }
                catch (System.Exception)
                {
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }


        static void checkForUpdatesAsync(string currentVersion)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ skip checkForUpdatesAsync");
        }

        /// <summary>
        /// Chooses ProductUpdatesUrl when it is non-empty, otherwise the resource URL, and compares
        /// against getCurrentVersion(). Exceptions are logged and reported as false, so "no update"
        /// and "check failed" look the same to callers.
        /// </summary>
        public static bool IsUpdateAvailable()
        {
            try
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ IsUpdateAvailable ...");

                ADXClickTwiceVersionInfo newVersionInfo;
                String updateUrl = CurrentModule.CheckForMSIUpdates(
                    ProductUpdatesUrl.Length > 0
                    ? ProductUpdatesUrl
                    : Localization.strings.ProductUpdatesUrl, getCurrentVersion(), "0", out newVersionInfo);
                
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ IsUpdateAvailable updateUrl: " + updateUrl);
                if (!String.IsNullOrEmpty(updateUrl))
                {
                    Updater.NewVersionAvailable = true;
                    return true;
                }
            }
            catch (Exception exc)
            {
                ObroVik.AddIns.Common.Logger.Instance.AddException("IsUpdateAvailable", exc);
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ IsUpdateAvailable Error: " + exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Sends the module's updater a table with "disable" = "true", but only for
        /// network-deployed MSI installs. The reply object is ignored, and failures are swallowed
        /// silently.
        /// </summary>
        public static void Disable()
        {
            try
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Updater.Disable");
                if (CurrentModule.IsMSINetworkDeployed())
                {
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Updater.Disable Send disable");
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();
                    ht.Add("disable", "true");
                    Object obj;
                    CurrentModule.SendDataToUpdater(ht, out obj);
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Mirror of Disable, sending the string "false" rather than a boolean under the same
        /// "disable" key.
        /// </summary>
        public static void Enable()
        {
            try
            {
                if (CurrentModule.IsMSINetworkDeployed())
                {
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();
                    ht.Add("disable", "false");
                    Object obj;
                    CurrentModule.SendDataToUpdater(ht, out obj);
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Runs its lookup only while TempPath is empty, so after the first successful lookup later
        /// calls do nothing. Unlike StartUpdate, it keeps the Downloads path in TempPath even when
        /// that folder doesn't exist. StartUpdate then skips its own lookup and passes that path on
        /// unchanged.
        /// </summary>
        public static void DeletePriorDownloader()
        {
            if (TempPath.Length == 0)
            {
                try
                {
                    TempPath = ObroVik.AddIns.Common.KnownFolders.GetPath(ObroVik.AddIns.Common.KnownFolder.Downloads);
                    if (TempPath.Length > 0 && Directory.Exists(TempPath))
                    {
                        string downloaderPath = Path.Combine(TempPath, downloaderFile);
                        if (File.Exists(downloaderPath))
                        {
                            File.Delete(downloaderPath);
                        }
                    }
                }
                catch
                {
                    // Ignore errors in accessing known folders or deleting
                }
            }
        }

        /// <summary>
        /// Takes the manual path when the caller cancels automatic updating or the install isn't
        /// network-deployed. Otherwise it hands the found version to the module's automatic
        /// updater. Both branches launch nothing when CheckForMSIUpdates returns an empty URL.
        /// </summary>
        public static void StartUpdate(bool cancelAutoUpdate, bool runUpdateAsAdministrator)
        {
            try
            {
                if (cancelAutoUpdate || !CurrentModule.IsMSINetworkDeployed())
                {
                    if (TempPath.Length == 0)
                    {
                        try
                        {
                            TempPath = ObroVik.AddIns.Common.KnownFolders.GetPath(ObroVik.AddIns.Common.KnownFolder.Downloads);
                            // A missing Downloads folder is turned back into an empty TempPath, so
                            // LaunchMSIUpdates receives "" instead of a path that doesn't exist.
                            if (TempPath.Length > 0 && !Directory.Exists(TempPath))
                            {
                                TempPath = string.Empty;
                            }
                        }
                        catch
                        {
                            // Ignore
                        }
                    }

                    ADXClickTwiceVersionInfo newVersionInfo;
                    String updateUrl = CurrentModule.CheckForMSIUpdates(
                        ProductUpdatesUrl.Length > 0
                        ? ProductUpdatesUrl
                        : Localization.strings.ProductUpdatesUrl, getCurrentVersion(), "0", out newVersionInfo);

                    if (!String.IsNullOrEmpty(updateUrl))
                    {
                        // Automatic updates are switched off before the manual MSI launch, so the
                        // two update routes don't run for the same version.
                        CurrentModule.DisableAutomaticUpdates();
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ LaunchMSIUpdates " + updateUrl);
                        ManualUpdateStarted = true;
                        // The installer UI flags are ORed together: basic UI, no Cancel button,
                        // and a closing dialog. The proxy argument is null.
                        CurrentModule.LaunchMSIUpdates(updateUrl, TempPath, (System.Net.IWebProxy)null, false,
                            ADXMsiInstallerUILevels.msiUILevelBasic | ADXMsiInstallerUILevels.msiUILevelHideCancel | ADXMsiInstallerUILevels.msiUILevelEndDialog,
                            runUpdateAsAdministrator);

                    }
                }
                else
                {
                    ADXClickTwiceVersionInfo newVersionInfo;
                    String updateUrl = CurrentModule.CheckForMSIUpdates(
                        ProductUpdatesUrl.Length > 0
                        ? ProductUpdatesUrl
                        : Localization.strings.ProductUpdatesUrl, getCurrentVersion(), "0", out newVersionInfo);
                    
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ after CheckForMSIUpdates " + updateUrl);
                    if (!String.IsNullOrEmpty(updateUrl))
                    {
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ LaunchAutomaticUpdate " + updateUrl);
                        ManualUpdateStarted = true;

                        // newVersionInfo comes from the CheckForMSIUpdates call just above and is
                        // passed through unchanged to LaunchAutomaticUpdate.
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ before LaunchAutomaticUpdate newVersionInfo: " + newVersionInfo.InstallationUrl);
                        CurrentModule.LaunchAutomaticUpdate(updateUrl, newVersionInfo);
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors from either branch are logged and written to the trace output, and are
                // not rethrown to the caller.
                ObroVik.AddIns.Common.Logger.Instance.AddException("StartUpdate", exc);
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ StartUpdate Error: " + exc.Message);
            }

        }
    }
}
