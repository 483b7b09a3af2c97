namespace SyteRen
{
    /// <summary>
    /// Parsed by name from the command line, so renaming a member changes the accepted argument.
    /// </summary>
    public enum AddinCommandName
    {
        UltimateSuite,
        UltimateSuiteBusiness
    }
}
