/*
 * Rewrites a tab-separated text file in place, such as the Property table that Program exports
 * from an MSI database before importing it back. Each line is trimmed and blank lines are dropped,
 * then two rows are appended: REGISTRATIONNAME and REGISTRATIONKEY, each followed by a tab and the
 * given value. The whole result is built in memory, written to a temporary "tmp"-prefixed file in
 * the same folder, copied over the original, and the temporary file is then deleted.
 */
namespace MsmInstallerFunctionality
{
    using System;
    using System.IO;

    class PatchUtils
    {
        public static void EditPathFile(String patchFile, String RegistrationName, String RegistrationKey) 
        {
            char tab = Convert.ToChar(9);
            FileStream fin = null;
            FileStream fout = null;
            StreamReader sr = null;
            StreamWriter sw = null;
            // A patch file that does not exist is left alone, and no temporary file is created.
            if (File.Exists(patchFile))
            {
                fin = new FileStream(patchFile, FileMode.Open, FileAccess.Read);
                String filename = Path.GetFileName(patchFile);
                // For "C:\t\PropertyTable.idt" the temporary file is "C:\t\tmpPropertyTable.idt",
                // and an existing file of that name is overwritten.
                String newpatchFile = Path.GetDirectoryName(patchFile) + @"\tmp" + filename;
                fout = new FileStream(newpatchFile, FileMode.Create, FileAccess.Write);
                if (fin != null && fout != null)
                {
                    String s = "";
                    String line = "";
                    Boolean written = false;
                    sr = new StreamReader(fin);
                    sw = new StreamWriter(fout);
                    if (sr != null && sw != null)
                    {
                        sr.BaseStream.Seek(0, SeekOrigin.Begin);
                        while (sr.Peek() > -1)
                        {
                            line = sr.ReadLine();
                            if (line != null) line = line.Trim();
                            if (line.Trim() != String.Empty)
                            {
                                // Every kept line ends with the writer's NewLine, which is
                                // Environment.NewLine unless changed, so the output's line endings
                                // can differ from the input's.
                                s = s + line;
                                s = s + sw.NewLine;
                            }
                        }
                        // Existing lines are not searched, so these two rows are always added at
                        // the end, after whatever the file already holds.
                        s = s + "REGISTRATIONNAME" + tab + RegistrationName;
                        s = s + sw.NewLine;
                        s = s + "REGISTRATIONKEY" + tab + RegistrationKey;
                        s = s + sw.NewLine;

                        // Two rows have just been appended, so s is never empty here, and written
                        // becomes true whenever both streams were opened.
                        if (s != String.Empty)
                        { 
                             sw.Write(s);
                             written = true;
                        }
                        sr.Close();
                        sw.Close();
                    }
                    fin.Close();
                    // Both files are closed before the copy so that the original can be
                    // overwritten and the temporary file holds all written text.
                    fout.Close();
                    if (written)
                    {
                        // Overwrites the original with the edited text. A failed delete of the
                        // temporary file is ignored.
                        File.Copy(newpatchFile, patchFile, true);
                        try
                        {
                            File.Delete(newpatchFile);
                        }
                        catch { }
                    }
                }
            }
        }
    }
}
