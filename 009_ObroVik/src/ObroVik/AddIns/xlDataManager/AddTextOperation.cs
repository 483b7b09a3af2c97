namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The settings of one Add text run, read by the AddText panel's processValue.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class AddTextOperation
    {
        internal enum AddPosition { AtTheBeggining, AtTheEnd, BeforeText, AfterText, AfterChar }
        internal enum AddCharDirection { FromTheBeginning, FromTheEnd }

        public string Text, BeforeText, AfterText;
        public AddPosition Position;
        public int AfterCharNumber;
        public AddCharDirection AfterCharDirection;
        public bool ProcessTextCellsOnly, SkipBlanks, CaseSensitive;
    }
}
