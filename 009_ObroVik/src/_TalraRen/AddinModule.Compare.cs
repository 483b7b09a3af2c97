namespace _TalraRen
{
    public partial class AddinModule
    {
        /// <summary>The ribbon menu that holds the compare tool's buttons (the tool makes it when it adds them).</summary>
        internal ObroVik.MSO.ADXRibbonMenu CompareRibbonMenu { get; set; }
    }
}
