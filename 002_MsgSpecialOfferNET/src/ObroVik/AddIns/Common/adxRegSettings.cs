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
    }
}
