using System;
using System.IO;

namespace ObroVik.AddIns.xlFormulaEditor
{
    internal static class Utils
    {
        /// <summary>The folder under the user's local application data, made when missing.</summary>
        public static string GetUserDataLocation(params string[] folders)
        {
            return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.Combine(folders))).FullName;
        }

        /// <summary>The folder under the temporary folder, made when missing.</summary>
        public static string GetTempFolder(string[] folders)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.Combine(folders))).FullName;
        }
    }
}
