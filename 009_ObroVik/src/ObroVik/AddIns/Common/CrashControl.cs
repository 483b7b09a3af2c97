/*
 * MarkAddin writes a registry value named after an add-in, and ClearAddinMarker deletes it. Both
 * work under the options key for the crash settings, so a value still present when
 * CheckCrashedAddins runs is reported as a crash. CheckCrashedAddins walks every Addin enum value,
 * logs each leftover marker, raises its crash statistic and removes it. The exception is DedupePE,
 * whose marker is rewritten to a skip value instead. The static lastMarkedAddin remembers the most
 * recent marker, so ClearLastAddinMarker can remove it without knowing which add-in set it. The
 * enum value Addin.Addin stands for no marker.
 */
namespace ObroVik.AddIns.Common
{
    using System;

    public static class CrashControl
    {
        /// <summary>
        /// Empty means the version has not been read yet; the Version getter fills it on first use
        /// and afterwards returns the cached string.
        /// </summary>
        private static string _version = String.Empty;

        /// <summary>
        ///   return add-in version string
        /// </summary>
        public static string Version
        {
            get
            {
                if (_version.Length == 0)
                {
                    _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }

                return _version;
            }
        }

        /// <summary>
        /// Same as the two-argument overload with an empty suffix, so the stored text ends with the
        /// add-in name followed by a trailing space.
        /// </summary>
        public static void MarkAddin(global::AddIns.Templates.Statistic.Addin addin)
        {
            MarkAddin(addin, String.Empty);
        }

        /// <summary>
        /// Most recently marked add-in, with Addin.Addin as the sentinel for none. The mark methods
        /// set it only after the registry write succeeded. ClearAddinMarker resets it to the
        /// sentinel whichever add-in it cleared.
        /// </summary>
        public static global::AddIns.Templates.Statistic.Addin lastMarkedAddin = global::AddIns.Templates.Statistic.Addin.Addin;

        public static void MarkAddin(global::AddIns.Templates.Statistic.Addin addin, string additionalInfo)
        {
            adxUtils.WriteLine("@@@ Ixnenex CrashControl MarkAddin " + addin.ToString());

            try
            {
                string key = adxRegSettings.GetOptionsRegistryKey(_TalraRen.Localization.strings.CrashRegistryName, _TalraRen.Localization.strings.UserSettingsRegistryName);

                string name = addin.ToString();
                //set registry value for the marked add-in
                string value = String.Format("{0} - (Ver:{1}) {2} {3}", DateTime.Now.ToString("G"), Version, addin.ToString(), additionalInfo);

                //set crash marker
                adxRegSettings.RegSetStringValue(key, name, value);
                lastMarkedAddin = addin;
            }
            catch (System.Exception ex)
            {
                Logger.Instance.AddException("MarkAddin", ex);
                Logger.Instance.AddMessage("addin=" + addin.ToString());
            }
        }

        /// <summary>
        /// Marker text that CheckCrashedAddins treats as already reported: a value equal to it is
        /// neither logged nor counted.
        /// </summary>
        private static string SkipLogMarker = "SkipLog";
        /// <summary>
        /// Overwrites the add-in's marker with SkipLogMarker instead of deleting it, so the value
        /// stays in the registry but later scans pass over it. It also records addin as
        /// lastMarkedAddin, so a following ClearLastAddinMarker would delete it.
        /// </summary>
        private static void MarkAddinAsSkipLog(global::AddIns.Templates.Statistic.Addin addin)
        {
            try
            {
                string key = adxRegSettings.GetOptionsRegistryKey(_TalraRen.Localization.strings.CrashRegistryName, _TalraRen.Localization.strings.UserSettingsRegistryName);

                string name = addin.ToString();
                //set registry value for the marked add-in
                string value = SkipLogMarker;

                //set crash marker
                adxRegSettings.RegSetStringValue(key, name, value);
                lastMarkedAddin = addin;
            }
            catch (System.Exception ex)
            {
                Logger.Instance.AddException("MarkAddinAsSkipLog", ex);
                Logger.Instance.AddMessage("addin=" + addin.ToString());
            }
        }

        /// <summary>
        /// Reads the stored marker text, passing string.Empty as the default for a missing value.
        /// Without a try block here, a registry exception propagates to CheckCrashedAddins.
        /// </summary>
        private static string GetCrashedAddinInfo(global::AddIns.Templates.Statistic.Addin addin)
        {
            string key = adxRegSettings.GetOptionsRegistryKey(_TalraRen.Localization.strings.CrashRegistryName, _TalraRen.Localization.strings.UserSettingsRegistryName);

            string name = addin.ToString();
            string value = String.Format("{0} - {1}", DateTime.Now.ToString("G"), addin.ToString());

            return adxRegSettings.RegGetStringValue(key, name, string.Empty);
        }

        /// <summary>
        /// Removes only the marker recorded by the last successful mark. With the sentinel set it
        /// does nothing, so repeated calls after one clear are no-ops.
        /// </summary>
        public static void ClearLastAddinMarker()
        {
            if (lastMarkedAddin != global::AddIns.Templates.Statistic.Addin.Addin)
            {
                CrashControl.ClearAddinMarker(lastMarkedAddin);
                lastMarkedAddin = global::AddIns.Templates.Statistic.Addin.Addin;
            }
        }

        /// <summary>
        /// Deletes the value and resets lastMarkedAddin to the sentinel. If the delete throws, the
        /// failure is logged and lastMarkedAddin keeps its value.
        /// </summary>
        public static void ClearAddinMarker(global::AddIns.Templates.Statistic.Addin addin)
        {

            // clear crash marker
            adxUtils.WriteLine("@@@ Ixnenex CrashControl ClearAddinMarker " + addin.ToString());

            try
            {
                string key = adxRegSettings.GetOptionsRegistryKey(_TalraRen.Localization.strings.CrashRegistryName, _TalraRen.Localization.strings.UserSettingsRegistryName);

                string name = addin.ToString();

                //clear crash marker
                adxRegSettings.RegDeleteValue(key, name);
                lastMarkedAddin = global::AddIns.Templates.Statistic.Addin.Addin;
            }
            catch (System.Exception ex)
            {
                Logger.Instance.AddException("ClearAddinMarker", ex);
                Logger.Instance.AddMessage("addin=" + addin.ToString());
            }
        }

        /// <summary>
        /// The separate crashLogger receives one 'Crash: ...' line per leftover marker. Because the
        /// try wraps the whole loop, an exception for one enum value stops the scan for all
        /// remaining values.
        /// </summary>
        public static void CheckCrashedAddins(Logger crashLogger)
        {
            try
            {
                foreach (global::AddIns.Templates.Statistic.Addin addin in Enum.GetValues(typeof(global::AddIns.Templates.Statistic.Addin)))
                {
                    string crashInfo = GetCrashedAddinInfo(addin);

                    // Empty means no marker and SkipLog means a DedupePE marker reported on an
                    // earlier scan; any other text counts as a crash.
                    if (crashInfo.Length > 0 && crashInfo != SkipLogMarker)
                    {
                        crashLogger.AddMessage("Crash: " + crashInfo);

                        //if PE does not work, the PE crash marker will be ignored so clean up the next time 
                        if (addin == global::AddIns.Templates.Statistic.Addin.DedupePE)
                        {
                            MarkAddinAsSkipLog(addin);
                        }

                        // The crash is counted before the marker is removed. If Increase throws,
                        // the outer catch ends the scan and the marker survives to be reported on
                        // the next check.
                        global::AddIns.Templates.Statistic.Statistic.Increase(addin, global::AddIns.Templates.Statistic.IncreaseType.Crash);

                        // reset chrash marker
                        if (addin != global::AddIns.Templates.Statistic.Addin.DedupePE)
                        {
                            ClearAddinMarker(addin);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Instance.AddException("CheckCrashedAddins", ex);
            }
        }
    }
}
