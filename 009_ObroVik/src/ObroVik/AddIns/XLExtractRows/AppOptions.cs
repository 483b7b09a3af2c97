/*
 * Keeps six on/off settings for extracting rows and persists them in the current user's registry
 * hive. The constructor sets each property from Defaults, then calls Load, which overwrites them
 * with stored values when the options key exists. Save writes all six back, creating the key path
 * if needed. Callers change the properties between construction and Save.
 */
using System;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLExtractRows
{
    class AppOptions
    {
        private static class Defaults
        {
            public const bool boGroup = true;
            public const bool boShowNames = true;
            public const bool boSkipEmptyCells = false;
            public const bool boAutoFitColumns = true;
            public const bool boToSameWorkbook = false;
            public const bool boToMultipleSheets = true;
        }

        private static readonly RegistryKey RootKey = Registry.CurrentUser;
        public const string CollectionKey = "Ultimate Suite for Microsoft Excel";
        /// <summary>
        /// Load and Save share this path under HKEY_CURRENT_USER, so changing it leaves earlier
        /// saved settings unread.
        /// </summary>
        private const string OptionsKey = @"Software\Add-in Express\" + CollectionKey + @"\Extract Data for Excel\Options";

        public AppOptions()
        {
            boGroup = Defaults.boGroup;
            boShowNames = Defaults.boShowNames;
            boSkipEmptyCells = Defaults.boSkipEmptyCells;
            boAutoFitColumns = Defaults.boAutoFitColumns;
            boToSameWorkbook = Defaults.boToSameWorkbook;
            boToMultipleSheets = Defaults.boToMultipleSheets;

            // Defaults are assigned first, so a missing key leaves every property at its default.
            Load();
        }

        internal bool boGroup { get; set; }
        internal bool boShowNames { get; set; }
        internal bool boSkipEmptyCells { get; set; }
        internal bool boAutoFitColumns { get; set; }
        internal bool boToSameWorkbook { get; set; }
        internal bool boToMultipleSheets { get; set; }

        public void Load()
        {
            // The key is opened read-only, and OpenSubKey returns null when it is absent, which
            // the check below turns into keeping the current values.
            using (RegistryKey key = RootKey.OpenSubKey(OptionsKey, false))
            {
                if (key != null)
                {
                    // A missing value falls back to its default. Convert.ToBoolean turns a stored
                    // DWORD 0 into false and any other number into true. A string value other than
                    // True or False throws FormatException.
                    boGroup = Convert.ToBoolean(key.GetValue("Group", Defaults.boGroup));
                    boShowNames = Convert.ToBoolean(key.GetValue("ShowNames", Defaults.boShowNames));
                    boSkipEmptyCells = Convert.ToBoolean(key.GetValue("SkipEmptyCells", Defaults.boSkipEmptyCells));
                    boAutoFitColumns = Convert.ToBoolean(key.GetValue("AutoFitColumns", Defaults.boAutoFitColumns));
                    boToSameWorkbook = Convert.ToBoolean(key.GetValue("ToSameWorkbook", Defaults.boToSameWorkbook));
                    boToMultipleSheets = Convert.ToBoolean(key.GetValue("ToMultipleSheets", Defaults.boToMultipleSheets));
                }//if (key != null)
            }//using
        }

        public void Save()
        {
            // CreateSubKey opens the key, or creates every missing level of the path, with write
            // access.
            using (RegistryKey key = RootKey.CreateSubKey(OptionsKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                if (key != null)
                {
                    // SetValue with DWord stores true as 1 and false as 0, which Load reads back
                    // through Convert.ToBoolean.
                    key.SetValue("Group", boGroup, RegistryValueKind.DWord);
                    key.SetValue("ShowNames", boShowNames, RegistryValueKind.DWord);
                    key.SetValue("SkipEmptyCells", boSkipEmptyCells, RegistryValueKind.DWord);
                    key.SetValue("AutoFitColumns", boAutoFitColumns, RegistryValueKind.DWord);
                    key.SetValue("ToSameWorkbook", boToSameWorkbook, RegistryValueKind.DWord);
                    key.SetValue("ToMultipleSheets", boToMultipleSheets, RegistryValueKind.DWord);
                }//if (key != null)
            }//using
        }
    }//class
}
