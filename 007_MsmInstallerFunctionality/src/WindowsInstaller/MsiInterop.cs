using System;
using System.Runtime.InteropServices;

namespace WindowsInstaller
{
    /// <summary>
    /// Windows Installer (msi.dll) calls used by the program.
    /// </summary>
    internal static class MsiInterop
    {
        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        internal static extern MsiError MsiOpenDatabase(string szDatabasePath, MsiDbPersistMode szPersist, out IntPtr phDatabase);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        internal static extern MsiError MsiDatabaseExport(IntPtr hDatabase, string szTableName, string szFolderPath, string szFileName);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        internal static extern MsiError MsiDatabaseImport(IntPtr hDatabase, string szFolderPath, string szFileName);

        [DllImport("msi.dll")]
        internal static extern MsiError MsiDatabaseCommit(IntPtr hDatabase);

        [DllImport("msi.dll")]
        internal static extern MsiError MsiCloseHandle(IntPtr hAny);
    }

    /// <summary>
    /// Persistence modes of MsiOpenDatabase (the MSIDBOPEN_* values passed as szPersist).
    /// </summary>
    internal enum MsiDbPersistMode
    {
        ReadOnly = 0,
        Transact = 1,
        Direct = 2,
        Create = 3,
        CreateDirect = 4
    }

    /// <summary>
    /// Return codes of the Windows Installer functions.
    /// </summary>
    internal enum MsiError
    {
        NoError = 0,
        InvalidHandle = 6,
        OpenFailed = 110,
        BadPathName = 161,
        FunctionFailed = 1627,
        InvalidTable = 1628
    }
}
