namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Names the registry keys that hold the settings of a product of the suite.
    /// </summary>
    public static class adxRegSettings
    {
        /// <summary>
        /// Example: "Ixnenex Ultimate Suite for Microsoft Excel" gives
        /// "Software\Ixnenex\UserSettings\Ixnenex Ultimate Suite for Microsoft Excel\Options".
        /// </summary>
        public static string GetOptionsRegistryKey(string userSettingsRegistryName)
        {
            return @"Software\Ixnenex\UserSettings\" + userSettingsRegistryName + @"\Options";
        }

        /// <summary>
        /// The key of one product under the suite's settings: "...\UserSettings\{suite}\{product}\Options";
        /// without a suite name the product stands alone.
        /// </summary>
        public static string GetOptionsRegistryKey(string productName, string userSettingsRegistryName)
        {
            // Example: product "P" with suite "S" gives
            // "Software\Ixnenex\UserSettings\S\P\Options"; a null or empty suite gives
            // "...\UserSettings\P\Options".
            return GetOptionsRegistryKey(string.IsNullOrEmpty(userSettingsRegistryName) ? productName : userSettingsRegistryName + @"\" + productName);
        }

        // Values under HKEY_CURRENT_USER\{key}; a missing key, value or a value of another kind gives the default.
        static object RegGet(string key, string name)
        {
            // Any exception, including denied access, reads as a missing value.
            try { using (var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key)) return k == null ? null : k.GetValue(name); }
            catch (System.Exception) { return null; }
        }

        static void RegSet(string key, string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            // CreateSubKey creates every missing key on the path; a failed write is dropped so
            // saving a setting never stops the caller.
            try { using (var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key)) k.SetValue(name, value, kind); }
            catch (System.Exception) { }
        }

        /// <summary>
        /// A value stored as another kind, such as a DWORD, is not a string and yields the default.
        /// </summary>
        public static string RegGetStringValue(string key, string name, string defaultValue) { return RegGet(key, name) as string ?? defaultValue; }
        /// <summary>
        /// Null is stored as an empty string, so reading it back gives "" rather than the default.
        /// </summary>
        public static void RegSetStringValue(string key, string name, string value) { RegSet(key, name, value ?? string.Empty, Microsoft.Win32.RegistryValueKind.String); }
        public static string[] RegGetStringsValue(string key, string name, string[] defaultValue) { return RegGet(key, name) as string[] ?? defaultValue; }
        public static void RegSetStringsValue(string key, string name, string[] value) { RegSet(key, name, value ?? new string[0], Microsoft.Win32.RegistryValueKind.MultiString); }
        /// <summary>
        /// Only DWORD values come back boxed as int; a QWORD comes back as long and yields the
        /// default.
        /// </summary>
        public static int RegGetIntValue(string key, string name, int defaultValue) { object v = RegGet(key, name); return v is int ? (int)v : defaultValue; }
        public static void RegSetIntValue(string key, string name, int value) { RegSet(key, name, value, Microsoft.Win32.RegistryValueKind.DWord); }
        /// <summary>
        /// Any nonzero value reads as true; the default is turned into 1 or 0 before the read.
        /// </summary>
        public static bool RegGetBoolValue(string key, string name, bool defaultValue) { return RegGetIntValue(key, name, defaultValue ? 1 : 0) != 0; }
        public static void RegSetBoolValue(string key, string name, bool value) { RegSetIntValue(key, name, value ? 1 : 0); }

        public static decimal RegGetDecimalValue(string key, string name, decimal defaultValue)
        {
            decimal d;
            // Stored as invariant text, so "1.5" reads the same under any culture; a missing value
            // gives null, TryParse fails, and the default is returned.
            return decimal.TryParse(RegGetStringValue(key, name, null), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : defaultValue;
        }

        public static void RegSetDecimalValue(string key, string name, decimal value) { RegSetStringValue(key, name, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public static System.DateTime RegGetDateTimeValue(string key, string name, System.DateTime defaultValue)
        {
            long l;
            // Stored as the ToBinary long in text, which keeps the DateTime Kind.
            return long.TryParse(RegGetStringValue(key, name, null), out l) ? System.DateTime.FromBinary(l) : defaultValue;
        }

        public static void RegSetDateTimeValue(string key, string name, System.DateTime value) { RegSetStringValue(key, name, value.ToBinary().ToString()); }

        public static void RegDeleteValue(string key, string name)
        {
            // The false argument means a missing value does not throw; a missing key is skipped.
            try { using (var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, true)) if (k != null) k.DeleteValue(name, false); }
            catch (System.Exception) { }
        }
    }
}
