using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    /// <summary>The dialogs that pick a new link target: a workbook file, a folder or a sheet.</summary>
    internal static class DialogHelper
    {
        public static string GetExcelFilesFilter()
        {
            // Label and pattern pairs separated by "|"; the second pair matches every file.
            return "Excel (*.xlsx;*.xlsm;*.xlsb;*.xls)|*.xlsx;*.xlsm;*.xlsb;*.xls|*.*|*.*";
        }

        public static bool CallDialogSelectSheet(string fileName, List<string> sheetNames, ref string sheetName)
        {
            using (DialogSelectSheet dlg = new DialogSelectSheet(sheetNames, DPIImages.LinkTypeSheet))
            {
                // OK with no sheet chosen counts as a cancel; on false, sheetName keeps its value.
                if (dlg.ShowDialogEx(null, null) != DialogResult.OK || string.IsNullOrEmpty(dlg.Result))
                    return false;
                sheetName = dlg.Result;
                return true;
            }
        }

        public static bool CallDialogSelectDirectory(string path, Action<string> action)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = path })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                // The action runs only after OK.
                action(dlg.SelectedPath);
                return true;
            }
        }

        public static bool CallDialogSelectFile(string path, string filter, Action<string, FileInfo> action)
        {
            // The current path is split so the dialog opens in its folder with its file name
            // filled in.
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = filter, FileName = Utils.GetFileName(path), InitialDirectory = Utils.GetDirectoryName(path) })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                action(dlg.FileName, new FileInfo(dlg.FileName));
                return true;
            }
        }
    }
}
