using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Utility methods
    /// </summary>
    [ComVisible(false)]
    public static partial class adxUtils
    {
        /// <summary>
        /// Add-in Express core diagnostics
        /// </summary>
        /// <param name="s">The string to send to trace output</param>
        /// <param name="category">The category of the event</param>
        public static void WriteLine(string s, string category = null)
        {
            // Trace output is written only when debugging was turned on by Initialize.
            if (!IsDebug)
                return;
            if (category == null)
                Trace.WriteLine(s);
            else
                Trace.WriteLine(s, category);
        }

        /// <summary>
        /// The method detects whether the IsDebug property is confiugred using a registry key
        /// </summary>
        /// <param name="userSettingsRegistryName">
        /// The name of the UX Express registry key
        /// </param>
        public static void Initialize(string userSettingsRegistryName)
        {
            // Starts from the current value so a missing key or empty name keeps the earlier
            // setting.
            var isDebug = IsDebug;

            if (!string.IsNullOrEmpty(userSettingsRegistryName))
            {
                using (Microsoft.Win32.RegistryKey registryKey = adxRegistry.OpenSubKey(
                    Microsoft.Win32.Registry.CurrentUser,
                    adxRegSettings.GetOptionsRegistryKey(userSettingsRegistryName),
                    false,
                    adxRegistry.RegWow64Options.None))
                {
                    if (registryKey != null)
                        isDebug = registryKey.GetValue("Debug", "").ToString() == "1";
                }

                if (isDebug)
                    Trace.WriteLine("O.IsDebug=" + isDebug);
            }
            IsDebug = isDebug;
        }

        public static bool IsDebug { get; private set; }
    }
}
