/*
 * Holds the data model for splitting a source workbook into new workbooks: descriptors for
 * destination sheets and books, shared action settings, and a result tally. NewSheetInfo and
 * NewBookInfo read the source workbook from ActionProcess.Instance.ActionData.WorkbookInfo when
 * constructed, so that chain must already be populated. OneDriveAPI maps a SharePoint or live.net
 * workbook URL to one local synced file. It does this by joining the URL's tail with OneDrive
 * folders read from the registry. It then asks the sync client, found in the Running Object Table,
 * for that file's status through a late-bound GetDetailedItemStatus call. FileTester decides
 * whether a file is locked by trying to open it exclusively.
 */
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.SplitWorkbook
{
    /// <summary>
    /// Defines information about the destination sheet
    /// </summary>
    [ComVisible(false)]
    internal class NewSheetInfo
    {
        /// <summary>
        /// Holds the adjusted name: at most 31 characters, with square brackets turned into
        /// parentheses.
        /// </summary>
        public string SheetName { get; internal set; }
        /// <summary>Determines whether the sheet is selected to be copied</summary>
        public bool Included { get; internal set; }
        /// <summary>Link to the source sheet</summary>
        public SheetInfo Parent { get; private set; }

        /// <summary>
        /// Example: "Sales [East]" becomes "Sales (East)". Parent is looked up with the adjusted
        /// name, so a source sheet whose real name was cut or changed gets a null Parent.
        /// </summary>
        internal NewSheetInfo(string sheetName)
        {
            // Truncation comes before replacement; since the replacement keeps the length, the
            // result still fits Excel's 31-character sheet-name limit. A null name skips both
            // steps.
            if (sheetName != null && sheetName.Length > 31)
                sheetName = sheetName.Substring(0, 31);
            if (!String.IsNullOrEmpty(sheetName))
                sheetName = sheetName.Replace("[", "(").Replace("]", ")");

            SheetName = sheetName;
            // The match ignores case, and the first matching source sheet wins. With a null name,
            // only a source sheet whose SheetName is also null would compare equal.
            Parent = ActionProcess.Instance.ActionData.WorkbookInfo.Sheets.FirstOrDefault(s => String.Compare(s.SheetName, sheetName, true) == 0);
        }
    }

    /// <summary>
    /// Defines a destination workbook
    /// </summary>
    internal class NewBookInfo
    {
        /// <summary>
        /// Unknown marks a book whose save mode is still undecided; SetSaveMode only replaces it
        /// unless forced.
        /// </summary>
        public enum SaveModes
        {
            Skip = 0,
            Overwrite = 1,
            AutoRename = 2,
            Unknown = 3
        };

        /// <summary>
        /// This static counter is shared by every instance and is never reset in this code, so IDs
        /// keep rising for the life of the process.
        /// </summary>
        private static int NewBookCount = 0;

        public int    ID               { get; private set; }

        public List<NewSheetInfo> Sheets   { get; internal set; }

	    /// <summary>Determines defined file name for the workbook</summary>
	    public string filename           { get; internal set; }
        /// <summary>Determines file extension for the workbook file</summary>
        public string extension          { get; internal set; }
        /// <summary>Determines how to save the workbook</summary>
        public SaveModes SaveMode        { get; private set; } = SaveModes.Unknown;
        /// <summary>Determines whether the file name is predefined and should not be changed</summary>
        public bool   FileNameFixed      { get; internal set; }
        /// <summary>Determines numeric index that is added to the file name</summary>
        public int    FileNameIndex      { get; internal set; }
        /// <summary>Determines whether the file has already existed on the disk</summary>
        public bool   HasExistingFile    { get; internal set; }
        /// <summary>Determines whether the workbook has been already opened</summary>
        public bool   HasOpenWorkbook    { get; internal set; }
        /// <summary>Determines whether the workbook is selected for export</summary>
        public bool   Included           { get; internal set; }
        /// <summary>Link to the parent workbook</summary>
        public WorkbookInfo Parent       { get; private set; }
        public string ExtraInfo          { get; internal set; } = null;

        public NewBookInfo(string defaultName)
        {
            // Post-increment gives the first book ID 0, the next ID 1, and so on.
            ID = NewBookCount++;
            filename = defaultName;
            Parent = ActionProcess.Instance.ActionData.WorkbookInfo;
            // The extension is stored without a leading dot.
            extension       = "xlsx";
            Sheets         = new List<NewSheetInfo>();
        }

        /// <summary>
        /// Empties the sheet list only. The class does not implement IDisposable, so this runs only
        /// when a caller invokes it by name.
        /// </summary>
        public void Dispose()
        {
            Sheets.Clear();
        }

        /// <summary>
        /// At least one flag must be true, or an ArgumentException is thrown. The first decision
        /// sticks unless force is set, and precedence is rename, then overwrite, then skip.
        /// Example: SetSaveMode(false, true) gives Overwrite; a later SetSaveMode(true) leaves
        /// Overwrite in place; SetSaveMode(true, force: true) switches to AutoRename.
        /// </summary>
        internal void SetSaveMode(bool isRename, bool isOverwrite = false, bool isSkip = false, bool force = false)
        {
            if (!isRename && !isOverwrite && !isSkip)
                throw new ArgumentException();

            // The argument check runs before this early return, so an all-false call throws even
            // when the mode is already set.
            if (SaveMode != SaveModes.Unknown && !force)
                return;

            if (isRename)
                SaveMode = SaveModes.AutoRename;
            else if (isOverwrite)
                SaveMode = SaveModes.Overwrite;
            else if (isSkip)
                SaveMode = SaveModes.Skip;
        }
    }

    /// <summary>
    /// The main class, uses singleton pattern
    /// </summary>
    [ComVisible(false)]
    internal class ActionData
    {
        /// <summary>
        /// Information about the source workbook
        /// </summary>
        public WorkbookInfo    WorkbookInfo { get; internal set; }
        /// <summary>
        /// Information about destination workbooks
        /// </summary>
        internal List<NewBookInfo> NewBooks { get; set; }
        public string TargetFolder { get; set; }
        public bool   ConfirmAction { get; internal set; }
        /// <summary>
        /// These settings are public fields, not properties, with defaults of 0 and false.
        /// </summary>
        public int ChunkSize = 0;
        public bool AutoRename = false;
        public bool AutoOpen = false;

        /// <summary>
        /// NewBooks is left null by this constructor and has to be assigned before it is used.
        /// </summary>
        public ActionData(WorkbookInfo workbookInfo)
        {
            if (workbookInfo == null)
                throw new ArgumentNullException("workbookInfo");
            WorkbookInfo = workbookInfo;
        }

        /// <summary>
        /// The null check makes repeated calls harmless. After Clear, constructing a NewSheetInfo
        /// or NewBookInfo would find a null WorkbookInfo. NewBooks is not touched here.
        /// </summary>
        public void Clear()
        {
            if (WorkbookInfo != null)
            {
                WorkbookInfo.Dispose();
                WorkbookInfo = null;
            }
        }
    }

    [ComVisible(false)]
    internal sealed class ActionResult
    {
        /// <summary>
        /// Holds a COM Range. The setter releases the previous runtime callable wrapper before
        /// storing the new value, so assigning null releases the current range.
        /// </summary>
        private Range destinationRange;
        public Range DestinationRange {
            get {
                return destinationRange;
            }
            set {
                if (destinationRange != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(destinationRange);
                destinationRange = value;
            }
        }
        public int SourceSheetsCount { get; set; }
        public int ProcessedSheetsCount { get; set; }
        public int CreatedWorkbooksCount { get; set; }
        public string Path { get; internal set; }

        /// <summary>
        /// Releases the range and zeroes two counters; CreatedWorkbooksCount and Path keep their
        /// values.
        /// </summary>
        public void Clear() {
            DestinationRange = null;
            SourceSheetsCount = 0;
            ProcessedSheetsCount = 0;
        }
    }

    internal class OneDriveAPI
    {
        /// <summary>
        /// "{0}" is replaced with "Business1" or "Personal", and the result is compared exactly
        /// against ROT moniker display names.
        /// </summary>
        private const string rotObjectName = "!{0}-Monikers::FileSyncClient";

        /// <summary>
        /// Tries to find a local file name that corresponds to OneDrive path passed in <paramref name="workbookFullName"/>
        /// </summary>
        /// <param name="workbookFullName">OneDrive path</param>
        /// <param name="foundCount">
        /// Determines how many local files were found that correspond the OneDrive path passed in <paramref name="workbookFullName"/>
        /// </param>
        /// <returns>
        /// If <paramref name="foundCount"/> is 1, the local path is returned. 
        /// Otherwise, it returns an empty string.
        /// </returns>
        internal static string getOneDriveLocalFileName(string workbookFullName, out int foundCount)
        {
            foundCount = 0;
            List<string> lstFoundFiles = new List<string>();
            string localPath = string.Empty;
            string remainingPath = string.Empty;
            List<string> lstFolders = null;
            List<PathHelper> lstPathHelpers;

            // For a SharePoint URL, the main folder comes from the OneDrive value under
            // Environment, and the extra folders come from the Business1 tenants.
            if (isOneDriveBusiness(workbookFullName, out remainingPath))
            {
                localPath = ObroVik.AddIns.Common.RegistryHelper.GetRegistryValue("Environment", "OneDrive", "").ToString();
                lstFolders = getTenantFolders("Business1");
                //Exclude the known OneDrive path
                int idx = lstFolders.FindIndex(x => x.ToLower() == localPath.ToLower());
                if (idx >= 0)
                    lstFolders.RemoveAt(idx);
            }
            else if (isOneDrivePersonal(workbookFullName, out remainingPath))
            {
                localPath = ObroVik.AddIns.Common.RegistryHelper.GetRegistryValue("Environment", "OneDriveConsumer", "").ToString();
                lstFolders = getTenantFolders("Personal");
                //Exclude the known OneDrive path
                int idx = lstFolders.FindIndex(x => x.ToLower() == localPath.ToLower());
                if (idx >= 0)
                    lstFolders.RemoveAt(idx);
            }

            // If neither URL form matched, localPath is empty and the method returns an empty
            // string with foundCount 0.
            if (!string.IsNullOrEmpty(localPath) && lstFolders != null)
            {
                string localFileName = string.Empty;
                try
                {
                    // Path.Combine throws on illegal path characters; the error is swallowed, and
                    // the empty name then fails File.Exists.
                    localFileName = Path.Combine(localPath, remainingPath);
                }
                catch { }
                if (File.Exists(localFileName))
                {
                    localPath = localFileName;
                    lstFoundFiles.Add(localFileName);
                    foundCount++;
                }

                lstPathHelpers = new List<PathHelper>();
                //Hybrid setup - Check whether the LocalFolder is part of the file path
                if (remainingPath.Contains("\\"))
                {
                    var splittedPath = remainingPath.Split('\\');

                    for (int i = 0; i < splittedPath.Length - 1; i++)
                        lstPathHelpers.Add(new PathHelper()
                        {
                            LocalFolderSuffix = splittedPath[i],
                            RemainingPath = string.Join("\\", splittedPath, i + 1, splittedPath.Length - i - 1)
                        });
                }
                else
                {
                    // A bare file name is combined directly with each tenant folder, with no
                    // suffix test.
                    lstPathHelpers.Add(new PathHelper()
                    {
                        LocalFolderSuffix = "",
                        RemainingPath = remainingPath
                    });
                }

                // Every tenant folder is tried with every pair, and each combination that names an
                // existing file adds to foundCount.
                foreach (var folder in lstFolders)
                {
                    for (int i = 0; i < lstPathHelpers.Count; i++)
                    {
                        string localFolderSuffix = lstPathHelpers[i].LocalFolderSuffix;
                        string remainingPath2 = lstPathHelpers[i].RemainingPath;

                        localFileName = string.Empty;
                        if (!string.IsNullOrEmpty(localFolderSuffix))
                        {
                            //We don't have a way to know what is the correct path in hybrid mode. There is a simple test that is evaluated
                            //to determine whether the repeated path part is a local path. 
                            if (folder.ToLower().EndsWith(localFolderSuffix.ToLower()))
                            {
                                try
                                {
                                    localFileName = Path.Combine(folder, remainingPath2);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            try
                            {
                                localFileName = Path.Combine(folder, remainingPath2);
                            }
                            catch { }
                        }

                        if (!string.IsNullOrEmpty(localFileName) && File.Exists(localFileName))
                        {
                            localPath = localFileName;
                            lstFoundFiles.Add(localFileName);
                            foundCount++;
                        }
                    }
                }

                //canceling in case of multiple occurances
                if (!string.IsNullOrEmpty(localPath) && foundCount == 1)
                    return localPath;
            }
            return string.Empty;
        }
        /// <summary>
        /// Checks a local path rather than a URL. It returns the input unchanged when it begins,
        /// ignoring case, with any Business1 tenant folder, then checks the Personal folders the
        /// same way; otherwise it returns an empty string.
        /// </summary>
        internal static string getOneDriveLocalFileName2(string workbookFullName)
        {
            List<string> lstFolders;

            lstFolders = OneDriveAPI.getTenantFolders("Business1");
            if (lstFolders != null && lstFolders.Count > 0)
            {
                foreach (string folder in lstFolders)
                {
                    if (!string.IsNullOrEmpty(folder) && workbookFullName.ToLower().StartsWith(folder.ToLower()))
                    {
                        return workbookFullName;
                    }
                }
            }

            lstFolders = OneDriveAPI.getTenantFolders("Personal");
            if (lstFolders != null && lstFolders.Count > 0)
            {
                foreach (string folder in lstFolders)
                {
                    if (!string.IsNullOrEmpty(folder) && workbookFullName.ToLower().StartsWith(folder.ToLower()))
                    {
                        return workbookFullName;
                    }
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Reads HKCU\SOFTWARE\Microsoft\OneDrive\Accounts\&lt;type&gt;\Tenants and keeps only
        /// entries that exist as directories. Registry errors are swallowed, so the result may be
        /// empty but is never null.
        /// </summary>
        private static List<string> getTenantFolders(string oneDriveType)
        {
            List<string> lstFolders = new List<string>();
            string registryKey = "SOFTWARE\\Microsoft\\OneDrive\\Accounts\\" + oneDriveType + "\\Tenants";
            Microsoft.Win32.RegistryKey rr1 = null;
            
            try
            {
                rr1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKey);
                if (rr1 != null)
                {
                    var tenantGUIDs = rr1.GetSubKeyNames();
                    foreach (var tenantGUID in tenantGUIDs)
                    {
                        Microsoft.Win32.RegistryKey rr2 = null;
                        try
                        { 
                            // Each tenant subkey is reopened from CurrentUser with the full path,
                            // then closed after use; a failure in one tenant does not stop the
                            // others.
                            rr2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKey + "\\" + tenantGUID);
                            if (rr2 != null)
                            {
                                var values = rr2.GetValueNames();
                                foreach (var val in values)
                                {
                                    // The value names, not the value data, are treated as folder
                                    // paths.
                                    if (Directory.Exists(val))
                                        lstFolders.Add(val);
                                }
                            }
                        }
                        catch { }
                        if (rr2 != null)
                        {
                            try
                            {
                                rr2.Close();
                                rr2.Dispose();
                            }
                            catch { }
                        }
                    }
                }

                return lstFolders;
            }
            catch { }
            finally
            {
                if (rr1 != null)
                {
                    try
                    {
                        rr1.Close();
                        rr1.Dispose();
                    }
                    catch { }
                }
            }

            return lstFolders;
        }
        private static bool isOneDriveBusiness(string workbookFullName, out string path)
        {
            path = string.Empty;
            try
            {
                // A string the Uri constructor rejects throws, and the catch returns false. A
                // local drive path parses with an empty host, so it also returns false.
                Uri uri = new Uri(workbookFullName);
                if (uri.Host.ToLower().EndsWith(".sharepoint.com"))
                {
                    var arrSegments = workbookFullName.Split('/');
                    if (arrSegments.Length >= 7)
                    {
                        for (int i = 6; i < arrSegments.Length; i++)
                            path += "\\" + Uri.UnescapeDataString(arrSegments[i]);
                        // The loop always runs at least once, so path starts with a backslash,
                        // which is stripped here.
                        if (path.StartsWith("\\"))
                            path = path.Substring(1);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Local-path counterpart of the URL test: true when the path starts, ignoring case, with a
        /// Business1 tenant folder.
        /// </summary>
        private static bool isOneDriveBusiness2(string workbookFullName)
        {
            List<string> lstFolders = OneDriveAPI.getTenantFolders("Business1");
            if (lstFolders != null && lstFolders.Count > 0)
            {
                foreach (string folder in lstFolders)
                {
                    if (!string.IsNullOrEmpty(folder) && workbookFullName.ToLower().StartsWith(folder.ToLower()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        private static bool isOneDrivePersonal(string workbookFullName, out string path)
        {
            path = string.Empty;
            try
            {
                Uri uri = new Uri(workbookFullName);
                if (uri.Host.ToLower().EndsWith(".live.net"))
                {
                    var arrSegments = workbookFullName.Split('/');
                    if (arrSegments.Length >= 5)
                    {
                        for (int i = 4; i < arrSegments.Length; i++)
                            path += "\\" + Uri.UnescapeDataString(arrSegments[i]);
                        if (path.StartsWith("\\"))
                            path = path.Substring(1);

                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same prefix test as the Business version, but against the Personal tenant folders.
        /// </summary>
        private static bool isOneDrivePersonal2(string workbookFullName)
        {
            List<string> lstFolders = OneDriveAPI.getTenantFolders("Personal");
            if (lstFolders != null && lstFolders.Count > 0)
            {
                foreach (string folder in lstFolders)
                {
                    if (!string.IsNullOrEmpty(folder) && workbookFullName.ToLower().StartsWith(folder.ToLower()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the local file exists, a matching sync client is found in the
        /// ROT, and the status call returns something other than -1. Business is tested before
        /// Personal, by URL or by local prefix. The parsed path from the URL tests is discarded.
        /// </summary>
        internal static bool checkFileSyncClientAPI(string fullWorkbookName, string localFileName)
        {
            bool status = false;
            
            if (!string.IsNullOrEmpty(localFileName) && File.Exists(localFileName))
            {
                string pathFake = string.Empty;
                object monikerClient = null;
                if (OneDriveAPI.isOneDriveBusiness(fullWorkbookName, out pathFake) || OneDriveAPI.isOneDriveBusiness2(fullWorkbookName))
                {
                    monikerClient = getObjectFromROT(OneDriveAPI.rotObjectName.Replace("{0}", "Business1"));
                }
                else if (OneDriveAPI.isOneDrivePersonal(fullWorkbookName, out pathFake) || OneDriveAPI.isOneDrivePersonal2(fullWorkbookName))
                {
                    monikerClient = getObjectFromROT(OneDriveAPI.rotObjectName.Replace("{0}", "Personal"));
                }
                if (monikerClient != null)
                {
                    status = testGetStatusMethod(monikerClient, localFileName);

                    //Release resources
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(monikerClient);
                }
            }
            
            return status;
        }
        /// <summary>
        /// Follows the same route as checkFileSyncClientAPI but returns the raw status. It returns
        /// -1 when the file is missing, no client is found, or the call fails.
        /// </summary>
        internal static int checkFileSyncClientAPIFileStatus(string fullWorkbookName, string localFileName)
        {
            int iFileSyncStatus = -1;

            if (!string.IsNullOrEmpty(localFileName) && File.Exists(localFileName))
            {
                string pathFake = string.Empty;
                object monikerClient = null;
                if (OneDriveAPI.isOneDriveBusiness(fullWorkbookName, out pathFake) || OneDriveAPI.isOneDriveBusiness2(fullWorkbookName))
                {
                    monikerClient = getObjectFromROT(OneDriveAPI.rotObjectName.Replace("{0}", "Business1"));
                }
                else if (OneDriveAPI.isOneDrivePersonal(fullWorkbookName, out pathFake) || OneDriveAPI.isOneDrivePersonal2(fullWorkbookName))
                {
                    monikerClient = getObjectFromROT(OneDriveAPI.rotObjectName.Replace("{0}", "Personal"));
                }
                if (monikerClient != null)
                {
                    iFileSyncStatus = executeGetStatusMethod(monikerClient, localFileName);

                    //Release resources
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(monikerClient);
                }
            }

            return iFileSyncStatus;
        }

        private static bool testGetStatusMethod(object client, string localFileName)
        {
            if (executeGetStatusMethod(client, localFileName) == -1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Calls the method by name through late binding. The modifier marks arguments 1 to 3 as
        /// by-reference, so the COM call writes its outputs back into args, and args[2] is then
        /// read as the status.
        /// </summary>
        private static int executeGetStatusMethod(object client, string localFileName)
        {
            //FILE_SYNC_DETAIL_VIEW.FDV_SYNC_HINTS = 3u
            int inputFlags = 3;
            int status = 0;
            uint syncState = 0u;
            
            object[] args = new object[4] { localFileName, inputFlags, status, syncState };

            ParameterModifier modifier = new ParameterModifier(4);
            modifier[0] = false;
            modifier[1] = true;
            modifier[2] = true;
            modifier[3] = true;
            
            ParameterModifier[] parModifier = new ParameterModifier[] { modifier };

            try
            {
                client.GetType().InvokeMember(
                    "GetDetailedItemStatus", 
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod,
                    null, client, args, parModifier, null, null);
                // A binding or COM failure is swallowed, so -1 is returned.
                if (args[2] != null)
                {
                    status = Convert.ToInt32(args[2]);
                    return status;
                }
            }
            catch {}

            return -1;
        }

        /// <summary>
        /// Walks the Running Object Table one moniker at a time while Next returns 0. Each display
        /// name is read with a fresh bind context, and the first object whose name matches exactly,
        /// with case, is returned. Any failure, or no match, gives null.
        /// </summary>
        private static object getObjectFromROT(string displayName)
        {
            IRunningObjectTable rot;
            IEnumMoniker enumMoniker;
            
            // A null fetched-count pointer is accepted by IEnumMoniker.Next when only one item is
            // requested.
            IntPtr pNumFetched = System.IntPtr.Zero;
            
            IMoniker[] monikers = new IMoniker[1];
            
            try
            {
                WinAPI.GetRunningObjectTable(0, out rot);
                rot.EnumRunning(out enumMoniker);
                enumMoniker.Reset();
                
                while (enumMoniker.Next(1, monikers, pNumFetched) == 0)
                {
                    IBindCtx bindCtx;
                    string monikerDisplayName = string.Empty;
                    
                    WinAPI.CreateBindCtx(0, out bindCtx);
                    try { 
                        // If GetDisplayName fails, the name stays empty and cannot equal the
                        // non-empty name being searched for.
                        monikers[0].GetDisplayName(bindCtx, null, out monikerDisplayName);
                    }
                    catch { }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(bindCtx);
                    if (displayName == monikerDisplayName)
                    {
                        object obj;
                        rot.GetObject(monikers[0], out obj);
                        return obj;
                    }
                }
            }
            catch { }
            return null;
        }


        /// <summary>
        /// Pairs a folder-name suffix, to be matched against tenant folders, with the rest of the
        /// path that follows it.
        /// </summary>
        private class PathHelper
        {
            public string LocalFolderSuffix;
            public string RemainingPath;
            public PathHelper()
            {
                LocalFolderSuffix = string.Empty;
                RemainingPath = string.Empty;

            }
        }
    }

    internal static class FileTester
    {
        // Determines whether a file is currently locked by another process.
        public static bool IsFileLocked(string fileName)
        {
            bool isLocked = true;
            FileStream stream = null;

            try
            {
                var flocked = false;
                stream = GetStream(fileName, FileAccess.ReadWrite, out flocked);
                if (stream != null)
                    stream.Dispose();
                isLocked = flocked;
            }
            catch (Exception)
            {
                
            }

            return isLocked;
        }

        private static FileStream GetStream(string fileName, FileAccess fileAccess, out bool isLocked)
        {
            FileStream stream = null;

            try
            {
                stream = File.Open(fileName, FileMode.Open, fileAccess, FileShare.None);
                isLocked = false;
            }
            catch (IOException ex)
            {
                // Only IOException is caught here; any other exception reaches the catch in
                // IsFileLocked.
                isLocked = isFileLocked(ex);
            }

            return stream;
        }

        private static bool isFileLocked(IOException exception)
        {
            // The low 16 bits of the HRESULT hold the Win32 code; for example, 0x80070020 masks to
            // 32. The codes 32 and 33 are the sharing-violation and lock-violation errors.
            int errorCode = Marshal.GetHRForException(exception) & ((1 << 16) - 1);
            return errorCode == 32 || errorCode == 33;
        }
    }
}
