/*
 * Rewrites a tab-separated table file in place. Its non-blank lines are trimmed and kept, two rows
 * are appended, and a temporary copy then replaces the original. Main uses this on the Property
 * table that it exports from an .msi before importing the table back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WindowsInstaller;

namespace MsmInstallerFunctionality
{
    class PatchUtils
    {
        /// <summary>
        /// A missing patchFile is a no-op. Otherwise lines "A&lt;TAB&gt;1" and a blank line become
        /// "A&lt;TAB&gt;1", "REGISTRATIONNAME&lt;TAB&gt;name" and "REGISTRATIONKEY&lt;TAB&gt;key".
        /// </summary>
        public static void EditPathFile(string patchFile, string RegistrationName, string RegistrationKey)
        {
            char tab = Convert.ToChar(9);
            FileStream sourceStream = null;
            FileStream destinationStream = null;
            StreamReader sr = null;
            StreamWriter sw = null;

            if (File.Exists(patchFile))
            {
                sourceStream = new FileStream(patchFile, FileMode.Open, FileAccess.Read);
                string fileName = Path.GetFileName(patchFile);
                // The temporary file sits beside the original with "tmp" added in front of the
                // name: "D:\x\PropertyTable.idt" becomes "D:\x\tmpPropertyTable.idt".
                fileName = Path.GetDirectoryName(patchFile) + @"\tmp" + fileName;
                destinationStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                if (sourceStream != null && destinationStream != null)
                {
                    string strFileContent = "";
                    string strLine = "";
                    bool bAppend = false;

                    sr = new StreamReader(sourceStream);
                    sw = new StreamWriter(destinationStream);

                    if (sr != null && sw != null)
                    {
                        sr.BaseStream.Seek(0, SeekOrigin.Begin);
                        while (sr.Peek() > -1)
                        {
                            strLine = sr.ReadLine();
                            if (strLine != null) strLine = strLine.Trim();
                            if (strLine.Trim() != String.Empty)
                            {
                                strFileContent += strLine;
                                strFileContent += sw.NewLine;
                            }
                        }
                        strFileContent += "REGISTRATIONNAME" + tab + RegistrationName;
                        strFileContent += sw.NewLine;
                        strFileContent += "REGISTRATIONKEY" + tab + RegistrationKey;
                        strFileContent += sw.NewLine;
                        // The content is never empty here, because the two rows were just added,
                        // so the copy-back below runs whenever the reader and writer exist.
                        if (strFileContent != String.Empty)
                        {
                            sw.Write(strFileContent);
                            bAppend = true;
                        }
                        sr.Close();
                        sw.Close();
                    }
                    sourceStream.Close();
                    destinationStream.Close();
                    // Both streams are closed before the temporary file is copied over the
                    // original. A failed delete leaves the temporary file behind without notice.
                    if (bAppend)
                    {
                        File.Copy(fileName, patchFile, true);
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
    }
}
