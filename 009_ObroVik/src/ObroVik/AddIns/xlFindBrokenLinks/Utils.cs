using System;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    /// <summary>Path parts as the links keep them: a folder ends with its separator, so folder + file name is the path.</summary>
    internal static class Utils
    {
        public static void GetFileParts(string path, Action<string, string> action)
        {
            action(GetDirectoryName(path), GetFileName(path));
        }

        public static string GetDirectoryName(string path)
        {
            int index = path == null ? -1 : path.LastIndexOfAny(new[] { '\\', '/' });
            return index >= 0 ? path.Substring(0, index + 1) : string.Empty;
        }

        public static string GetFileName(string path)
        {
            int index = path == null ? -1 : path.LastIndexOfAny(new[] { '\\', '/' });
            return index >= 0 ? path.Substring(index + 1) : path ?? string.Empty;
        }

        /// <summary>The hyperlink's target: a local path for a file, else the escaped address; null when it doesn't resolve.</summary>
        public static string GetAbsolutePath(string address, _Workbook workbook)
        {
            string fromBase;
            Uri uri = adxHyperlinkUtils.GetDestinationUri(address, workbook, out fromBase);
            return uri == null ? null : uri.IsFile ? uri.LocalPath : uri.AbsoluteUri;
        }

        public static string GetUriScheme(string address, _Workbook workbook)
        {
            string fromBase;
            Uri uri = adxHyperlinkUtils.GetDestinationUri(address, workbook, out fromBase);
            return uri == null ? string.Empty : uri.Scheme;
        }
    }
}
