using ObroVik.MSO;

namespace _TalraRen
{
    public partial class AddinModule
    {
        /// <summary>
        /// The Remove Duplicates menu of the Dedupe group: Duplicate Remover's manager creates it, the other dedupe tools add their buttons to it.
        /// </summary>
        internal ADXRibbonMenu RemoveDuplicatesRibbonMenu { get; set; }
    }
}
