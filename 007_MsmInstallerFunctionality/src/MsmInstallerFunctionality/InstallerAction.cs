namespace MsmInstallerFunctionality
{
    /// <summary>
    /// The setup action Main derives from its first two arguments.
    /// </summary>
    internal enum InstallerAction
    {
        Install,
        Uninstall,
        Modify
    }
}
