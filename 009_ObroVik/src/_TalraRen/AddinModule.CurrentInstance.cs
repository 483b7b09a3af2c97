namespace _TalraRen
{
    public partial class AddinModule
    {
        /// <summary>The suite's module the host loaded (Extract Data's classes take it by this name).</summary>
        internal static new AddinModule CurrentInstance { get { return ObroVik.MSO.ADXAddinModule.CurrentInstance as AddinModule; } }
    }
}
