/*
 * A settings object stored as XML that names the add-in assembly, the paths kept during removal
 * and the shared files to copy.
 */
using System;
using System.Collections.Generic;

namespace MsmInstallerFunctionality
{
    [Serializable] 
    public class InstallerSettings
    {
        public string AddinAssemblyName = "";
        public List<string> ExceptDirectories = new List<string>();
        public List<string> ExceptFiles = new List<string>();
        public List<string> CommonAssemblies = new List<string>();
    }
}
