namespace ObroVik.AddIns.Common
{
    using Microsoft.Win32;

    /// <summary>
    /// Registry access used by adxUtils.
    /// </summary>
    public static class adxRegistry
    {
        public enum RegWow64Options
        {
            None
        }

        /// <summary>
        /// Opens path under root in the default view (None); null when the key is missing.
        /// </summary>
        public static RegistryKey OpenSubKey(RegistryKey root, string path, bool writable, RegWow64Options options)
        {
            return root.OpenSubKey(path, writable);
        }
    }
}
