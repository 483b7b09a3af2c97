using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.MultiMergeTables
{
    public partial class SelectAnotherTablesTab
    {
        /// <summary>What a sheet's table range is checked for before it can take part: a range, not the whole sheet.</summary>
        private static readonly LaunchConditions.lcKind[] checkConditions = {
            LaunchConditions.lcKind.MergeTablesConsiderRangeError, LaunchConditions.lcKind.MergeTablesSelectFullWorksheetConsiderRangeError };
    }
}
