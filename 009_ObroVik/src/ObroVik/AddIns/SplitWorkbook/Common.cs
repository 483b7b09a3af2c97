/*
 * Checks a destination folder for split output and cleans up file names. CheckFolder rejects a
 * blank or missing path, then tests whether the folder is writable by creating a temporary file in
 * it. On either failure it shows one localized warning and returns false. The name helpers replace
 * each character from an invalid-character set with Consts.replacementChar and report whether
 * anything changed, and the NewBookInfo overload stores that result in FileNameFixed.
 */
using System;
using System.IO;

namespace ObroVik.AddIns.SplitWorkbook
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class Common
    {
        public static bool CheckFolder(string targetFolder)
        {
            AddinManager.Logger.AddMessage("DestinationTab.CheckFolder");
            bool ret = true;

            // A blank path also fails Directory.Exists, so both flags can be true at once; each is
            // logged, but only one warning is shown.
            bool invalidInput = String.IsNullOrWhiteSpace(targetFolder);
            bool folderExists = Directory.Exists(targetFolder);

            //trying to create file(in the folder). If we fail to do so, it is not writable
            if (invalidInput || !folderExists)
            {
                if (invalidInput)
                {
                    AddinManager.Logger.AddMessage("DestinationTab.CheckFolder invalidInput ShowWarning");
                }
                if (!folderExists)
                {
                    AddinManager.Logger.AddMessage("DestinationTab.CheckFolder folderExists == false ShowWarning");
                }

                ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.split_workbook, Localization.messages.TabDestination_FolderPathError, Localization.ui.WizardName);
                ret = false;
            }
            else if (!IsDirectoryWritable(targetFolder))
            {
                AddinManager.Logger.AddMessage("DestinationTab.CheckFolder IsDirectoryWritable == false ShowWarning");
                ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.split_workbook, Localization.messages.TabDestination_CantCreateFilesError, Localization.ui.WizardName);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Returns true only if a randomly named file can be created in dirPath. Any exception
        /// counts as "not writable" unless throwIfFails asks for it to be rethrown.
        /// </summary>
        private static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                // Buffer size 1 and DeleteOnClose mean nothing is written and the probe file is
                // removed when the using block disposes it.
                using (var fs = File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                    //it should delete file on close anyway
                }
                return true;
            }
            catch
            {
                if (throwIfFails)
                {
                    throw;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Writes the cleaned name back into newBook and records whether it had to be changed.
        /// </summary>
        public static void ensureFileNameIsValid(NewBookInfo newBook)
        {
            bool isFileNameFixed = false;
            newBook.filename = Common.ensureFileNameIsValid(newBook.filename, ref isFileNameFixed);
            newBook.FileNameFixed = isFileNameFixed;
        }

        /// <param name="isFileNameFixed">
        /// ref значение мы используем для вывода оповещения. если было переименование - уведомим пользователя.
        /// </param>
        internal static string ensureFileNameIsValid(string name, ref bool isFileNameFixed)
        {
            char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
            isFileNameFixed = ensureNameIsValidInternal(ref name, invalidFileNameChars);
            return name;
        }

        /// <summary>
        /// Проверяет является ли строка валидной
        /// </summary>
        /// <param name="theString">Проверяемое выражение</param>
        /// <param name="invalidChars">Массив не допустимых символов</param>
        /// <returns>Исправлялась ли строка</returns>
        internal static bool ensureNameIsValidInternal(ref string theString, char[] invalidChars)
        {
            bool isFixed = false;
            // Searches the original string rather than sb, which is safe because replacement never
            // changes the length, so indexes match. For example, "a:b?c" with ':' and '?' invalid
            // gives index 1, then 3, and both become Consts.replacementChar.
            int ix = theString.IndexOfAny(invalidChars);
            if (ix >= 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(theString);
                while (ix >= 0)
                {
                    sb[ix] = Consts.replacementChar;
                    isFixed = true;
                    // Resuming at ix + 1 moves the scan past the character just replaced, so each
                    // position is visited at most once.
                    ix = theString.IndexOfAny(invalidChars, ix + 1);
                }
                theString = sb.ToString();
            }
            return isFixed;
        }

        /// <summary>
        /// Unlike the file-name version, this discards the "was fixed" flag and returns only the
        /// cleaned path.
        /// </summary>
        internal string ensureFilePathIsValid(string path)
        {
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            ensureNameIsValidInternal(ref path, invalidPathChars);
            return path;
        }
    }
}
