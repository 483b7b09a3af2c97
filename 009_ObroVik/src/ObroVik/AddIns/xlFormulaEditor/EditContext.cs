namespace ObroVik.AddIns.xlFormulaEditor
{
    /// <summary>
    /// The cell the editor edits: its address as shown (e.g. B2) and as a reference that reaches it from any sheet
    /// (e.g. 'My Sheet'!$B$2), and whether the editor's text differs from the cell.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class EditContext
    {
        public string CellAddress { get; }
        public string CellReference { get; }
        public bool Changed { get; set; }

        public EditContext(string cellAddress, string cellReference)
        {
            CellAddress = cellAddress;
            CellReference = cellReference;
        }

        /// <summary>A sheet-qualified reference as the edited cell's formula names it: without the sheet when it is the cell's own.</summary>
        public string GetRelatedRef(string reference)
        {
            int i = reference.LastIndexOf('!'), j = CellReference.LastIndexOf('!');
            if (i >= 0 && j >= 0 && string.Equals(reference.Substring(0, i), CellReference.Substring(0, j), System.StringComparison.OrdinalIgnoreCase))
                return reference.Substring(i + 1);
            return reference;
        }
    }

    /// <summary>A cell's content and number format before the editor wrote it (one-step undo).</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class BackupContext
    {
        public string CellReference { get; }
        public string Content { get; }
        public string NumberFormat { get; }

        public BackupContext(string cellReference, string content, string numberFormat)
        {
            CellReference = cellReference;
            Content = content;
            NumberFormat = numberFormat;
        }
    }
}
