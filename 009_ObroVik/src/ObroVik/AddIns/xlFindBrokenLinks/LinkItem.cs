/*
 * Models one link found in a workbook, whether a formula reference to another workbook, a cell
 * hyperlink to a sheet location, or a hyperlink to a file or mail address, and records its target
 * as directory, workbook, sheet and cell. Each constructor parses its input, fills in the current
 * workbook for same-workbook cell links, snapshots the target with saveOld and then classifies it
 * with GetValidation. A caller may edit the Referense properties and then call ApplyChanges.
 * ApplyChanges rewrites the formula or hyperlink in Excel through ExcelHelper and either makes the
 * edit the new baseline or restores the snapshot. GetPath and GetShortPath build reference text
 * from either the current values or the snapshot.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.IO;
using ObroVik.AddIns.Styles;
namespace ObroVik.AddIns.xlFindBrokenLinks
{
    [ComVisible(false)]
    internal class LinkItem
    {
        internal LinkType LinkType { get; private set; }
        internal string SheetName { get; private set; }
        internal string CellAddress;
        internal int Occurrence { get; private set; }
        internal bool ComplexLink { get; private set; }
        internal bool IsShape { get; private set; }

        /// <summary>
        /// The Referense properties are the editable target; ApplyChanges compares them with the
        /// private old values below to decide whether anything must be written.
        /// </summary>
        internal string ReferenseWorkBook { get; set; }
        internal string ReferenseDir { get; set; }
        internal string ReferenseSheet { get; set; }
        internal string ReferenseCell { get; set; }
        internal string LinkParameters { get; set; }
        /// <summary>
        /// Holds the directory part as it appears in the original link text, so changeLinkPath can
        /// swap that exact text for the new directory.
        /// </summary>
        internal string InitialDir { get; private set; }
        internal LinkState State { get; private set; }
        internal int Tag {get; set; }
        /// <summary>
        /// Snapshot of the target as last read or applied; saveOld refreshes it, restoreOld copies
        /// it back, and GetPath(true) and GetShortPath(true) read it.
        /// </summary>
        private string oldReferenseCell = string.Empty;
        private string oldReferenseSheet = string.Empty;
        private string oldReferenseWorkBook = string.Empty;
        private string oldReferenseDir = string.Empty;

        public LinkItem(string refDirectory, string refFileName, string refSheetName, string refCell,
            string cellAddress, string sheetName, int occurrence, bool complexLink,
            _Workbook workbookObj, LinkType linkType)
        {
            LinkType = linkType;
            State = LinkState.Valid;
            InitialDir = ReferenseDir = refDirectory;
            ReferenseWorkBook = refFileName;
            // Surrounding quotes are removed so comparisons and rebuilt references don't double
            // them: "'My Sheet'" becomes "My Sheet".
            ReferenseSheet = string.IsNullOrEmpty(refSheetName) ? refSheetName :
                refSheetName.Trim(new char[] { '\'' });
            ReferenseCell = refCell;
            CellAddress = cellAddress;
            SheetName = sheetName;
            Occurrence = occurrence;
            ComplexLink = complexLink;
            // A cell link with no workbook points into the current workbook, so its name and
            // folder are taken from FullName: "C:\Docs\Book.xlsx" has its last separator at index
            // 7, giving "Book.xlsx" and "C:\Docs\". With no separator the whole name is the
            // workbook and the directory is empty.
            if (LinkType == LinkType.xlLinkToCell && 
                string.IsNullOrEmpty(ReferenseWorkBook))
            {
                string fullName = workbookObj.FullName;
                int index = fullName.LastIndexOfAny(new[] { '\\', '/' });
                ReferenseWorkBook = index >= 0 ? fullName.Substring(index + 1) : fullName;
                ReferenseDir = index > 0 ? fullName.Substring(0, index + 1) : string.Empty;
            }

            // The snapshot is taken before validation so that a later HasChanged compares against
            // the values as constructed.
            saveOld();
            GetValidation(workbookObj);
        }

        public LinkItem(Hyperlink hl, string cellAddress, string sheetName, 
            bool isShape, _Workbook workbookObj)
        {
            IsShape = isShape;

            // xlAll marks the hyperlink as not yet classified; one that has neither an address nor
            // a sub-address keeps it, and GetValidation reports it as NotSupported.
            LinkType = LinkType.xlAll;
            string path = string.Empty;
            if (hl.Address != null)
            {
                LinkType = LinkType.xlLinkToFile;

                // When a sub-address is present, the hyperlink's Name is parsed instead of its
                // Address.
                string address = (hl.SubAddress == null) ? hl.Address : hl.Name;
                // Text after the first '?' is kept separately and dropped from the path:
                // "a.xlsx?x=1" gives LinkParameters "x=1" and address "a.xlsx".
                int iQuestion = address.IndexOf('?');
                if (iQuestion >= 0)
                {
                    if (iQuestion < address.Length)
                        LinkParameters = address.Substring(iQuestion + 1);
                    address = address.Substring(0, iQuestion);
                }

                string scheme = Utils.GetUriScheme(address, workbookObj);
                path = Utils.GetAbsolutePath(address, workbookObj);

                ReferenseWorkBook = string.Empty;
                InitialDir = string.Empty;
                if (!string.IsNullOrEmpty(path))
                {
                    ReferenseDir = Utils.GetDirectoryName(path);
                    ReferenseWorkBook = Utils.GetFileName(path);
                    // InitialDir is taken from the unresolved address text, not from the absolute
                    // path, because changeLinkPath replaces it inside hl.Address.
                    InitialDir = Utils.GetDirectoryName(address);
                }

                // A mailto link keeps its whole address in ReferenseDir, which is the field
                // GetFullString returns for e-mail links.
                if (scheme == Uri.UriSchemeMailto)
                {
                    LinkType = LinkType.xlLinkToEmail;
                    ReferenseDir = address;
                    ReferenseWorkBook = string.Empty;
                }
            }

            if (LinkType == LinkType.xlAll)
            {
                string address = hl.SubAddress;
                if (address != null)
                {
                    LinkType = LinkType.xlLinkToCell;
                    // "'Sheet 2'!B5" splits into sheet "Sheet 2" and cell "B5"; without '!' the
                    // whole sub-address is treated as the cell, which checkNameExists may also
                    // match as a defined name.
                    int iMark = address.IndexOf('!');
                    if (iMark >= 0)
                    {
                        ReferenseSheet = address.Substring(0, iMark).Trim(new char[] { '\'' });
                        ReferenseCell = address.Substring(iMark + 1);
                    }
                    else
                        ReferenseCell = address;
                }
            }

            CellAddress = cellAddress;
            SheetName = sheetName;
            Occurrence = 1;
            ComplexLink = false;
            if (LinkType == LinkType.xlLinkToCell &&
                string.IsNullOrEmpty(ReferenseWorkBook))
            {
                string fullName = workbookObj.FullName;
                int index = fullName.LastIndexOfAny(new[] { '\\', '/' });
                ReferenseWorkBook = index >= 0 ? fullName.Substring(index + 1) : fullName;
                ReferenseDir = index > 0 ? fullName.Substring(0, index + 1) : string.Empty;
                InitialDir = ReferenseDir;
            }
            saveOld();

            GetValidation(workbookObj);
        }

        
        /// <summary>
        /// Re-derives State from the current target fields, and ApplyChanges calls it again after a
        /// successful edit. Formula references are checked for file and then sheet, cell links for
        /// a sheet or a defined name, and file links for a file or folder. Any other type is
        /// NotSupported.
        /// </summary>
        public LinkState GetValidation(_Workbook workbookObj)
        {
            State = LinkState.Valid;
            switch (LinkType)
            {
                case LinkType.xlReference:
                    // The disk check is skipped when ExcelCache reports the workbook as open, and
                    // the sheet is checked only if the file passed.
                    if (!ExcelCache.IsWorkbookOpen(GetDirWithFileName()))
                        State = checkFileExists(false);
                    if (State == LinkState.Valid && !checkSheetExists(workbookObj))
                        State = LinkState.WrongSheet;
                    break;

                case LinkType.xlLinkToCell:
                    if (!(checkSheetExists(workbookObj) || checkNameExists(workbookObj)))
                        State = LinkState.WrongSheet;
                    break;

                case LinkType.xlLinkToFile:
                    State = string.IsNullOrEmpty(ReferenseDir) ? LinkState.WrongFile : checkFileExists(true);
                    break;

                default:
                    State = LinkState.NotSupported;
                    break;
            }
            return State;
        }

        /// <summary>
        /// Both link types ask ExcelCache about the sheet in the target workbook, differing only in
        /// the final flag. A null sheet counts as missing, and any other link type passes.
        /// </summary>
        private bool checkSheetExists(_Workbook book)
        {
            switch (LinkType)
            {
                case LinkType.xlReference:
                    return (ReferenseSheet != null) ? 
                        ExcelCache.CheckSheetExists(ReferenseSheet.Trim(new char[] { '\'' }), GetDirWithFileName(), false) : 
                        false;

                case LinkType.xlLinkToCell:
                    return (ReferenseSheet != null) ?
                        ExcelCache.CheckSheetExists(ReferenseSheet.Trim(new char[] { '\'' }), GetDirWithFileName(), true) :
                        false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Any exception from the Names lookup is treated as "no such name"; a found Name is
        /// released as soon as its existence is known.
        /// </summary>
        private bool checkNameExists(_Workbook book)
        {
            bool exists = false;
            Name name = null;
            try
            {
                name = book.Names.Item(ReferenseCell);
                if (name != null)
                {
                    exists = true;
                    Marshal.ReleaseComObject(name);
                }
            }
            catch (Exception) { }
            return exists;
        }

        /// <summary>
        /// Checks run in order: an http-prefixed directory is NotSupported, a named directory that
        /// doesn't exist is WrongDir, an empty combined path is WrongFile. Otherwise the path must
        /// be an existing file, or also a folder when checkForDirectory is set.
        /// </summary>
        private LinkState checkFileExists(bool checkForDirectory)
        {
            if (ReferenseDir != null && 
                ReferenseDir.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                return LinkState.NotSupported;

            if (!string.IsNullOrEmpty(ReferenseDir) && !Directory.Exists(ReferenseDir))
                return LinkState.WrongDir;

            string path = GetDirWithFileName();
            if (string.IsNullOrEmpty(path))
                return LinkState.WrongFile;

            bool exists = File.Exists(path);
            if (!exists & checkForDirectory)
                exists = Directory.Exists(path);

            return exists ? LinkState.Valid : LinkState.WrongFile;
        }
        
        private void saveOld()
        {
            oldReferenseDir = ReferenseDir;
            oldReferenseSheet = ReferenseSheet;
            oldReferenseWorkBook = ReferenseWorkBook;
            oldReferenseCell = ReferenseCell;
        }

        private void restoreOld()
        {
            ReferenseDir = oldReferenseDir;
            ReferenseWorkBook = oldReferenseWorkBook;
            ReferenseSheet = oldReferenseSheet;
            ReferenseCell = oldReferenseCell;
        }

        /// <summary>
        /// With prev true the snapshot is used, otherwise the current values. Example: dir
        /// "C:\Docs\", book "B.xlsx", sheet "S1", cell "A1" gives "'C:\Docs\[B.xlsx]S1'!A1"; with
        /// no workbook it gives "'S1'!A1".
        /// </summary>
        internal string GetPath(bool prev)
        {
            if (prev)
            {
                if (!string.IsNullOrEmpty(oldReferenseWorkBook))
                    return string.Format("'{0}[{1}]{2}'!{3}", oldReferenseDir, oldReferenseWorkBook, oldReferenseSheet,
                        oldReferenseCell);
                else
                    return string.Format("'{0}'!{1}", oldReferenseSheet, oldReferenseCell);
            }
            else
            {
                if (!string.IsNullOrEmpty(ReferenseWorkBook))
                    return string.Format("'{0}[{1}]{2}'!{3}", ReferenseDir, ReferenseWorkBook, ReferenseSheet,
                        ReferenseCell);
                else
                    return string.Format("'{0}'!{1}", ReferenseSheet, ReferenseCell);
            }
        }

        /// <summary>
        /// Same as GetPath without the directory, e.g. "'[B.xlsx]S1'!A1".
        /// </summary>
        internal string GetShortPath(bool prev)
        {
            if (prev)
            {
                if (!string.IsNullOrEmpty(oldReferenseWorkBook))
                    return string.Format("'[{0}]{1}'!{2}", oldReferenseWorkBook, oldReferenseSheet,
                        oldReferenseCell);
                else
                    return string.Format("'{0}'!{1}", oldReferenseSheet, oldReferenseCell);
            }
            else
            {
                if (!string.IsNullOrEmpty(ReferenseWorkBook))
                    return string.Format("'[{0}]{1}'!{2}", ReferenseWorkBook, ReferenseSheet,
                        ReferenseCell);
                else
                    return string.Format("'{0}'!{1}", ReferenseSheet, ReferenseCell);
            }
        }
        
        /// <summary>
        /// E-mail links share the unknown-type image; any other type returns null.
        /// </summary>
        public SpriteSet GetStateImage()
        {
            switch (LinkType)
            {
                case LinkType.xlReference:
                    return DPIImages.LinkTypeReference;
                case LinkType.xlLinkToFile:
                    return DPIImages.LinkTypeFile;
                case LinkType.xlLinkToCell:
                    return DPIImages.LinkTypeSheet;
                case LinkType.xlLinkToEmail:
                    return DPIImages.LinkTypeUnknown;
                case LinkType.xlAll:
                    return DPIImages.LinkTypeAll;
            }
            return null;
        }

        /// <summary>
        /// E-mail links return only ReferenseDir, because that is where the second constructor
        /// stores the mail address.
        /// </summary>
        public string GetFullString()
        {
            switch (LinkType)
            {
                case LinkType.xlLinkToFile:
                    return ReferenseDir + ReferenseWorkBook;
                case LinkType.xlLinkToCell:
                    return ReferenseSheet + "!" + ReferenseCell;
                case LinkType.xlLinkToEmail:
                    return ReferenseDir;
                default:
                    return ReferenseDir + "[" + ReferenseWorkBook + "]" + ReferenseSheet + "!" + ReferenseCell;
            }
        }

        public string GetDirWithFileName()
        {
            // The workbook name is percent-decoded before joining, so "My%20Book.xlsx" in
            // "C:\Docs\" gives "C:\Docs\My Book.xlsx".
            return ReferenseDir + Uri.UnescapeDataString(ReferenseWorkBook);
        }

        /// <summary>
        /// Only formula references, cell links and file links can be written. For any other type,
        /// or when nothing differs from the snapshot, ret stays false and the edit is discarded.
        /// After a successful write the new values become the baseline and State is recomputed.
        /// </summary>
        public bool ApplyChanges(_Workbook workbookObj)
        {
            bool ret = false;
            if (HasChanged())
            {
                switch (LinkType)
                {
                    case LinkType.xlReference:
                        ret = changeReference(workbookObj);
                        break;
                    case LinkType.xlLinkToCell:
                        ret = changeLinkSheet(workbookObj);
                        break;
                    case LinkType.xlLinkToFile:
                        ret = changeLinkPath(workbookObj);
                        break;
                }
            }
            if (ret)
            {
                saveOld();
                GetValidation(workbookObj);
            }
            else
                RevertChanges();
               
            return ret;
        }

        public void RevertChanges()
        {
            restoreOld();
        }

        /// <summary>
        /// Comparison ignores case, so changing only the letter case of a directory or sheet does
        /// not count as a change.
        /// </summary>
        internal bool HasChanged()
        {
            return string.Compare(oldReferenseDir, ReferenseDir, true) != 0 ||
                string.Compare(oldReferenseWorkBook, ReferenseWorkBook, true) != 0 ||
                string.Compare(oldReferenseSheet, ReferenseSheet, true) != 0 ||
                string.Compare(oldReferenseCell, ReferenseCell, true) != 0;
        }

        private bool changeReference(_Workbook workbookObj)
        {
            bool changed = false;
            // Alerts are turned off while the formula is rewritten and restored in the finally
            // block even if GetRange throws.
            bool prevDisplayAlerts = workbookObj.Application.DisplayAlerts;
            ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.DisplayAlerts = false;
            try
            {
                ExcelHelper.GetRange(workbookObj, SheetName, CellAddress,
                    (sheet, range) =>
                    {
                        string formula = (range.Formula == null) ?
                            null : range.Formula.ToString();
                        string oldFormula = formula;
                        // When the old workbook is open, its references in the formula are matched
                        // in their short form without the directory; otherwise the full path form
                        // is matched.
                        bool workbookIsOpen = ExcelCache.IsWorkbookOpen(oldReferenseDir + oldReferenseWorkBook);
                        string refNew = GetPath(false);
                        string refOld = workbookIsOpen ? GetShortPath(true) : GetPath(true);
                        // Regex metacharacters in the old reference are backslash-escaped, and
                        // each quote becomes "'*" so the pattern matches the reference whether or
                        // not it is quoted.
                        string refOldEscaped = markEscapes.Replace(refOld, (match) =>
                        {
                            return (match.Value == "'") ? "'*" : @"\" + match.Value;
                        });

                        formula = Regex.Replace(formula, refOldEscaped, refNew);
                        if (formula != null && string.Compare(formula, oldFormula, true) != 0)
                        {
                            try
                            {
                                range.Formula = formula;
                                // The formula is read back so that the change is judged by what
                                // Excel stored. A rejected write is logged and counts as no change.
                                formula = range.Formula.ToString();
                            }
                            catch(Exception exc)
                            {
                                Common.adxUtils.WriteLine("@@@changeCellValue error: " + exc.Message);
                                formula = oldFormula;
                            }
                            // The comparison ignores case, so a rewrite that Excel stores
                            // differing only in case is not reported as a change.
                            changed = string.Compare(formula, oldFormula, true) != 0;
                        }
                    });
            }
            finally
            {
                workbookObj.Application.DisplayAlerts = prevDisplayAlerts;
            }
            return changed;
        }

        /// <summary>
        /// Matches one character that is special in a regex or is a quote; changeReference uses it
        /// to build a literal pattern from a reference.
        /// </summary>
        private static Regex markEscapes = new Regex(@"([\\\[\]\(\)\{\}\?\^\$\'])");

        /// <summary>
        /// The sub-address is rebuilt from the new sheet and cell. Every occurrence of the old sheet
        /// name in the display text is replaced as plain text. Any hyperlink visited counts as changed.
        /// </summary>
        private bool changeLinkSheet(_Workbook workbookObj)
        {
            bool changed = false;
            ExcelHelper.GetRange(workbookObj, SheetName, CellAddress,
                (sheet, range) =>
                {
                    ExcelHelper.GetHyperlink(range, (hl, r) =>
                    {
                        string hlStr = hl.SubAddress;
                        // With no sheet the sub-address is just the cell text; otherwise it is
                        // rebuilt as "'Sheet'!Cell".
                        if (hlStr != null)
                            hl.SubAddress = string.IsNullOrEmpty(ReferenseSheet) ? ReferenseCell :
                                string.Format("'{0}'!{1}", ReferenseSheet, ReferenseCell);
                        hlStr = hl.TextToDisplay;
                        // The old sheet name must be non-empty here because String.Replace throws
                        // on an empty search value.
                        if (hlStr != null && !string.IsNullOrEmpty(oldReferenseSheet))
                            hl.TextToDisplay = hlStr.Replace(oldReferenseSheet, ReferenseSheet);
                        changed = true;
                    });
                });
            return changed;
        }

        /// <summary>
        /// Rewrites the directory inside each hyperlink's address. With InitialDir empty, the new
        /// directory is prefixed to the file name. Example: InitialDir "old\" and ReferenseDir
        /// "new\" turn "old\a.xlsx" into "new\a.xlsx".
        /// </summary>
        private bool changeLinkPath(_Workbook workbookObj)
        {
            bool changed = false;
            ExcelHelper.GetRange(workbookObj, SheetName, CellAddress,
                (sheet, range) =>
                {
                    ExcelHelper.GetHyperlink(range, (hl, r) =>
                    {
                        string address = hl.Address;
                        if (address != null)
                            hl.Address = string.IsNullOrEmpty(InitialDir) ? (ReferenseDir + Path.GetFileName(address)) :
                                address.Replace(InitialDir, ReferenseDir);
                        string hlStr = hl.TextToDisplay;
                        // Display text is rewritten only when it equals the old address, ignoring
                        // case, so custom captions are left alone.
                        if (hlStr != null && string.Compare(hlStr, address, true) == 0)
                            hl.TextToDisplay = string.IsNullOrEmpty(InitialDir) ? (ReferenseDir + Path.GetFileName(address)) :
                                hlStr.Replace(InitialDir, ReferenseDir);
                        changed = true;
                        // InitialDir is reset to the directory now in the address so that a later
                        // edit replaces the right text.
                        InitialDir = Utils.GetDirectoryName(hl.Address);
                    });
                });
            return changed;
        }
    }
}
