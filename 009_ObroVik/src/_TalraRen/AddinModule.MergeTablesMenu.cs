namespace _TalraRen
{
    public partial class AddinModule
    {
        /// <summary>The ribbon menu of the merge tools: Merge Tables makes it in its box, and other tools (Auto Replace) add their buttons to it.</summary>
        internal ObroVik.MSO.ADXRibbonMenu MergeTablesRibbonMenu { get; set; }
    }
}
